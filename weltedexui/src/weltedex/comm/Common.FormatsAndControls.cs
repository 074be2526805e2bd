/*
 * Provides static helpers for an administration UI. Presence-group helpers read and rewrite
 * directory attributes on user and presence-group entries through the server node's Ldap object.
 * The utility helpers turn IP addresses, seconds, codec and rate codes, and port types into
 * display text. The video-layout helpers fill the shared LayoutHash table once and then scan it by
 * party count and image index. The control helpers walk a form's control tree to find, test and
 * reset IDataModel change flags.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Net;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.debug;
using weltedex.ldap;

namespace weltedex.comm
{
	/// <summary>
	/// Summary description for Common.
	/// </summary>
	public partial class Common
	{
		#region Presence Code

		/// <summary>
		/// Copies the department's presence group id onto every msocUser entry below sOuDn, writing
		/// only to users whose current value differs. The group id lookup runs before the try
		/// block, so its exceptions reach the caller, and the search limit is not yet disabled at
		/// that point.
		/// </summary>
		public static void updatePresGroupId(MenuNode oServerNode, string sOuDn)
		{
			// 해당 부서에 Presence Group이 설정되어 있으면 가져온다.
			string sPresGroupId = Common.GetPresenceGroupId(oServerNode, sOuDn);

			// The finally block turns the search limit back on whether the loop finishes or
			// throws, so later searches elsewhere are limited again.
			try
			{
				((DServer)oServerNode.DS).Ldap.SearchLimitEnable(false);

				// 부서에 포함된 모든 사용자를 가져온다.
				ArrayList aUserList = ((DServer)oServerNode.DS).Ldap.searchAllDirectory("(objectClass=msocUser)", sOuDn);
				for(int i=0; i<aUserList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)aUserList[i];

					// A user without the attribute counts as having an empty id, so an empty
					// department id leaves such users untouched.
					string sCurId = "";
					if(oEntry.Attributes.ContainsKey("msatPresGroupId"))
					{
						sCurId = ((CAttribute)oEntry.Attributes["msatPresGroupId"]).Value;
					}

					// 부서에 설정되어 있는 값과 다르면 바꾼다.
					if(sPresGroupId.CompareTo(sCurId) != 0)
					{
						Hashtable attrTable = new Hashtable();
						attrTable.Add("msatPresGroupId",sPresGroupId);

						try
						{
							// An empty department id removes the user's current value rather than
							// writing an empty string. A non-empty id replaces it through
							// setProperty.
							if( sPresGroupId.CompareTo("")==0 )
							{
								((DServer)oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "msatPresGroupId", sCurId);
							}
							else
							{
								((DServer)oServerNode.DS).Ldap.setProperty(oEntry.getDn(), attrTable);
							}
						}
						catch(Exception e)
						{
							// A failed write for one user is only traced, so the loop goes on to
							// the remaining users.
							Trace.WriteLine(e.ToString());
						}
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			finally
			{
				((DServer)oServerNode.DS).Ldap.SearchLimitEnable(true);
			}
		}

		/// <summary>
		/// Moves presence-group boundaries from one organization to another. Every msocPresGroup
		/// entry under PATH_PRESENCE_GROUPS whose display or monitoring org reference equals
		/// sSrcOuDn is repointed to sDestOuDn.
		/// </summary>
		public static void updatePresGroupBoundaryOrg(MenuNode oServerNode, string sSrcOuDn, string sDestOuDn)
		{
			try
			{
				// PresGroup의 Boundary 설정된 Organization을 변경한다.
				ArrayList aPresGroupList = ((DServer)oServerNode.DS).Ldap.searchDirectory("(objectClass=msocPresGroup)", PATH_PRESENCE_GROUPS );
				for (int i=0; i<aPresGroupList.Count; i++)
				{
					CLdapEntry pEntry = (CLdapEntry)aPresGroupList[i];
					Hashtable oHash = new Hashtable();
					
					// Display Org가 설정된 경우.
					if(pEntry.Attributes.ContainsKey("msatDisplayOrgRef"))
					{
						string sDisplayOrg = ((CAttribute)pEntry.Attributes["msatDisplayOrgRef"]).Value;
						// The reference must match sSrcOuDn exactly under CompareTo, so a DN that
						// differs only in letter case or spacing is left as it is.
						if(sDisplayOrg.CompareTo(sSrcOuDn) == 0)
						{
							oHash.Add("msatDisplayOrgRef",new CAttribute("msatDisplayOrgRef",sDestOuDn, false));
						}
					}
					
					// Monitering Org가 설정된 경우.
					if(pEntry.Attributes.ContainsKey("msatMonitoringOrgRef"))
					{
						string sMonieringOrg = ((CAttribute)pEntry.Attributes["msatMonitoringOrgRef"]).Value;
						if(sMonieringOrg.CompareTo(sSrcOuDn) == 0)
						{
							oHash.Add("msatMonitoringOrgRef",new CAttribute("msatMonitoringOrgRef",sDestOuDn, false));
						}
					}
					
					// Each group is written once, with both attributes in one call, and only if at
					// least one reference matched. A failed write is ignored and the next group is
					// processed.
					try
					{
						if(oHash.Count > 0)
						{
							((DServer)oServerNode.DS).Ldap.setPropertyMultiValue(pEntry.getDn(), oHash);
						}
					}
					catch(Exception e)
					{
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		#endregion  // Presence Code End

		#region 유틸

		/// <summary>
		/// Returns the organization's display name. It prefers the "st" attribute and falls back to
		/// "ou". If the entry has neither, the null cast throws, which is caught, and "" is
		/// returned.
		/// </summary>
		public static string getOrgName(MenuNode oServerNode, string sOrgDn)
		{
			try
			{
				Hashtable oProperty = ((DServer)oServerNode.DS).Ldap.getProperty(sOrgDn);
                if (oProperty.ContainsKey("st"))
				{
					return ((CAttribute)oProperty["st"]).Value;
				}
				return ((CAttribute)oProperty["ou"]).Value;
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return "";
		}

		/// <summary>
		/// 동작은 하지만 성능에 문제가 있음.
		/// </summary>
		public static string getNatIpAddr(string sIpAddr, string sNetMask)
		{
			try
			{
				long lIP = IPAddress.Parse(sIpAddr).Address;
				long lMask = IPAddress.Parse(sNetMask).Address;
			
				long lResult = lIP & lMask;
				return new IPAddress(lResult).ToString();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		public static string getNatNetmask(string sNetMask)
		{
			try
			{
				IPAddress oMask = IPAddress.Parse(sNetMask);

				byte[] oBytes = oMask.GetAddressBytes();
				byte[] oResult = new byte[oBytes.Length];
				for(int i=0; i<oBytes.Length; i++)
				{
					oResult[i] = (byte)~oBytes[i];
				}

				return new IPAddress(oResult).ToString();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Adds the seconds to DateTime's minimum value and prints only the time of day. For
		/// example, "3725" gives 01:02:05, while 90000 (25 hours) wraps to 01:00:00. Unparsable
		/// input is logged and gives "00:00:00".
		/// </summary>
		public static string GetSecToFormat(string sSec)
		{
			try
			{
				DateTime oDate = new DateTime();
				oDate = oDate.AddSeconds(double.Parse(sSec));
				return oDate.ToString("HH:mm:ss");
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return "00:00:00";
		}

		public static double IPAddressToNumber(string IPaddress) 
		{ // ip address to number
			int i;
			string [] arrDec;
			double num=0;
			if ( IPaddress == "" ) return 0;
			arrDec = IPaddress.Split('.');
			for( i = arrDec.Length-1 ; i >= 0 ; --i )
			{
				num += int.Parse(arrDec[i])%256 * Math.Pow(256,(3-i));
			}
			return num;
		}

		/// <summary>
		/// Drops the first RDN to get the parent DN. For example, "cn=user1,ou=sales,o=corp" gives
		/// "ou=sales,o=corp". With no comma, IndexOf gives -1, so the whole string comes back.
		/// </summary>
		public static string GetOrgDn(string sDn)
		{
			return sDn.Substring(sDn.IndexOf(',')+1);
		}
		#endregion 

		#region Video Layout

		/// <summary>
		/// Clearing LayoutHash first lets this be called again without Add throwing on duplicate
		/// codes. Each item holds a layout code, a party number and an image index, and the two
		/// lookups below search on that pair.
		/// </summary>
		public static void InitVideoLayoutList()
		{
			LayoutHash.Clear();
			LayoutHash.Add("A1_A", new VideoLayoutItem("A1_A",	2,	0));
			LayoutHash.Add("A2_A", new VideoLayoutItem("A2_A",	3,	0));
			LayoutHash.Add("A2_B", new VideoLayoutItem("A2_B",	3,	1));
			LayoutHash.Add("A2_C", new VideoLayoutItem("A2_C",	3,	2));
			LayoutHash.Add("S4", new VideoLayoutItem("S4", 4, 0));
			LayoutHash.Add("A3_A", new VideoLayoutItem("A3_A", 4, 1));
			LayoutHash.Add("A3_B", new VideoLayoutItem("A3_B", 4, 2));
			LayoutHash.Add("A3_C", new VideoLayoutItem("A3_C", 4, 3));
			LayoutHash.Add("A4_A", new VideoLayoutItem("A4_A",	5,	0));
			LayoutHash.Add("A4_B", new VideoLayoutItem("A4_B",	5,	1));
			LayoutHash.Add("A5_A", new VideoLayoutItem("A5_A",	6,	0));
			LayoutHash.Add("A5_B", new VideoLayoutItem("A5_B",	6,	1));
			LayoutHash.Add("A6_A", new VideoLayoutItem("A6_A",	7,	0));
			LayoutHash.Add("A6_B", new VideoLayoutItem("A6_B",	7,	1));
			LayoutHash.Add("A7_A", new VideoLayoutItem("A7_A",	8,	0));
			LayoutHash.Add("S9", new VideoLayoutItem("S9", 9, 0));
			LayoutHash.Add("A8_A", new VideoLayoutItem("A8_A", 9, 1));
			LayoutHash.Add("A8_B", new VideoLayoutItem("A8_B", 9, 2));
			LayoutHash.Add("A9_A", new VideoLayoutItem("A9_A", 10, 0));
			LayoutHash.Add("A9_B", new VideoLayoutItem("A9_B", 10, 1));
			LayoutHash.Add("A11_A", new VideoLayoutItem("A11_A",12, 0));
			LayoutHash.Add("A12_A", new VideoLayoutItem("A12_A",13, 0));
			LayoutHash.Add("S16", new VideoLayoutItem("S16", 16, 0));
			LayoutHash.Add("A16_A", new VideoLayoutItem("A16_A",17, 0));
			LayoutHash.Add("A20_A", new VideoLayoutItem("A20_A",VOIP_CODEC_G7221_24,0));
			LayoutHash.Add("S25", new VideoLayoutItem("S25", 25, 0));
			LayoutHash.Add("A28_A", new VideoLayoutItem("A28_A",29, 0));
			LayoutHash.Add("S36", new VideoLayoutItem("S36", 36, 0));
			LayoutHash.Add("A48_A", new VideoLayoutItem("A48_A",49, 0));
			LayoutHash.Add("S64", new VideoLayoutItem("S64", CONFAT_TR_4096K, 0));
		}

		/// <summary>
		/// Scans every layout for the first one with the given party number and image index. For
		/// example, (4, 1) gives "A3_A". Hashtable enumeration order is not defined, so if two
		/// items share a pair, either may be returned. With no match, the result falls back to
		/// "A2_A".
		/// </summary>
		public static string GetVideoLayoutString(int nPartyNum, int nImageIndex)
		{
			IDictionaryEnumerator enumerator = LayoutHash.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				VideoLayoutItem item = (VideoLayoutItem)enumerator.Value;
				if ( item.PartyNumber == nPartyNum && item.ImageIndex == nImageIndex )
				{
					return item.LayoutCode;
				}
			}
			return "A2_A";
		}

		/// <summary>
		/// Uses the same pair scan as GetVideoLayoutString, but returns null instead of a default
		/// when nothing matches, so callers must check for null.
		/// </summary>
		public static VideoLayoutItem GetVideoLayoutItem(int nPartyNum, int nImageIndex)
		{
			IDictionaryEnumerator enumerator = LayoutHash.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				VideoLayoutItem item = (VideoLayoutItem)enumerator.Value;
				if ( item.PartyNumber == nPartyNum && item.ImageIndex == nImageIndex )
				{
					return item;
				}
			}
			return null;
		}

		#endregion Video Layout End

		#region Text

		/// <summary>
		/// Swaps angle brackets for spaces instead of deleting tags, so the text inside stays. For
		/// example, "&lt;b&gt;x&lt;/b&gt;" becomes " b x /b ".
		/// </summary>
		public static string RemoveTag(string sText)
		{
			return sText.Replace('<',' ').Replace('>',' ');
		}

		public static string AbsolutePath(string sPath)
		{
			// A path that starts with '.' is joined to the startup folder with a separator. An
			// empty string throws IndexOutOfRangeException.
			if (sPath[0].CompareTo('.')==0)
			{
				string sAbsolutePath = System.IO.Path.Combine(Application.StartupPath, sPath);
				return sAbsolutePath;
			}

			// Any path that does not start with '.', including other relative paths, comes back
			// unchanged.
			return sPath;
		}

		/// <summary>
		/// Builds a new Rijndael SymmCrypto on each call and passes it the same key argument as
		/// EncryptText, so text produced by one is valid input for the other.
		/// </summary>
		public static string DecryptText(string sText)
		{
			SymmCrypto oCrypto = new SymmCrypto(SymmCrypto.SymmProvEnum.Rijndael);
			return oCrypto.Decrypting(sText, "PLACEHOLDER_CRYPTO_KEY");
		}

		public static string EncryptText(string sText)
		{
			SymmCrypto oCrypto = new SymmCrypto(SymmCrypto.SymmProvEnum.Rijndael);
			return oCrypto.Encrypting(sText, "PLACEHOLDER_CRYPTO_KEY");
		}
		
		#endregion Text Eng 

		#region MEDIA 정보

		/// <summary>
		/// Parses the code with int.Parse, so non-numeric input throws FormatException instead of
		/// reaching the default. The numbering here differs from GetAudioCodecString, so the two
		/// cannot be swapped.
		/// </summary>
		public static string GetAudioCodecText(string sCode)
		{
			switch(int.Parse(sCode))
			{
				case 1 :
					return "G.711A";
				case 5 :
					return "G.711U";
				case 2 :
					return "G.723";
				case 3 :
					return "G.726";
				case 4 :
					return "G.729";
				case 6 :
					return "G.722";
				case 7 :
					return "G.722.1";
				case 8 :
					return "G.728";
				default :
					return UNKNOWN_MODEL_TYPE;
			}
		}

		/// <summary>
		/// The code values here are the same ones GetVideoPictureSizeText branches on: 1 selects
		/// the MPEG4 table and 3 selects the H.264 table.
		/// </summary>
		public static string GetVideoCodecText(string sCode)
		{
			switch(int.Parse(sCode))
			{
				case 2 :
					return "H.263";
				case 3 :
					return "H.264";
				case 1 :		// MPEG4
					return "MPEG4";
				case 4 :		// H.263+
					return "H.263+";
				default :
					return UNKNOWN_MODEL_TYPE;
			}
		}

		/// <summary>
		/// Each listed code is a multiple of 64 kbit/s. For example, 6 gives 6*64 = 384K. Codes
		/// without a case, such as 3, return UNKNOWN_MODEL_TYPE.
		/// </summary>
		public static string GetVideoTargetRateText(string sCode)
		{
			switch(int.Parse(sCode))
			{
				case 1 :
					return "64K";
				case 2 :
					return "128K";
				case 4 :
					return "256K";
				case 6 :
					return "384K";
				case 8 :
					return "512K";
				case 12 :
					return "768K";
				case 16 :
					return "1024K";
				case 24 :
					return "1536K";
				case 32 :
					return "2048K";
				case 48 :
					return "3072K";
				case 64 :
					return "4096K";
			}
			return UNKNOWN_MODEL_TYPE;
		}

		/// <summary>
		/// The picture-size code means different things depending on the codec. For example, code 1
		/// is "HVGA" under MPEG4 (1) and H.264 (3) but "CIF" for every other codec. Any unmatched
		/// code falls through to UNKNOWN_MODEL_TYPE.
		/// </summary>
		public static string GetVideoPictureSizeText(string sVideoCodecCode, string sCode)
		{
			// MPEG4
			if (int.Parse(sVideoCodecCode) == 1)
			{
				switch(int.Parse(sCode))
				{
					case 3 :
						return "QSIF";
					case 7 :
						return "QSIF";
					case 0 :
						return "QVGA";
					case 6 :
						return "SIF";
					case 1 :
						return "HVGA";
					case 5 :
						return "640x360";
					case 2 :
						return "VGA";
					case 4 :
						return "VGA";
					case 8 :
						return "720p";
				}
			}
			else if (int.Parse(sVideoCodecCode) == 3)
			{
				switch(int.Parse(sCode))
				{
					case 0 :
						return "QVGA";
					case 1 :
						return "HVGA";
					case 2 :
						return "VGA";
					case 3 :
						return "QSIF";
					case 4 :
						return "VGA";
					case 8 :
						return "720p";
					case 6 :
						return "SIF";
					case 7 :
						return "QSIF";
					case 9 :
						return "QCIF";
					case 10 :
						return "CIF";
					case 11 :
						return "4CIF";
				}
			}
            else
            {
                switch (int.Parse(sCode))
                {
                    case 0:
                        return "QCIF";
                    case 1:
                        return "CIF";
                    case 2:
                        return "4CIF";
                }
            }

			return UNKNOWN_MODEL_TYPE;
		}

		/// <summary>
		/// Uses a different numbering from GetAudioCodecText and returns "" instead of
		/// UNKNOWN_MODEL_TYPE for an unknown value.
		/// </summary>
		public static string GetAudioCodecString(int nCodecT)
		{
			switch(nCodecT)
			{
				case 0:
					return "G711U";
				case 2:
					return "G721";
				case 4:
					return "G7231";
				case 8:
					return "G711A";
				case 9:
					return "G722";
				case 12:
					return "G723";
				case 15:
					return "G728_16";
				case 18:
					return "G729";
				default:
					return "";
			}
		}

		/// <summary>
		/// Returns the lower-case codec name for an audio file. Values without a case give "".
		/// </summary>
		public static string GetAudioFileCodecString(int nCodecT)
		{
			switch(nCodecT)
			{
				case 1:
					return "pcm";
				case 0:
					return "g711a";
				case 4:
					return "g729";
				default:
					return "";
			}
		}

		/// <summary>
		/// Only 34, 98 and 99 are mapped. Every other value gives an empty string.
		/// </summary>
		public static string GetVideoCodecString(int nCodecT)
		{
			switch(nCodecT)
			{
				case 34:
					return "H263";
				case 98:
					return "MP4V_ES";
				case 99:
					return "H264";			
				default:
					return "";
			}
		}

		#endregion

		#region 명령 입력

		/// <summary>
		/// Matches only the exact lower-case "t" or "f". Anything else, including "T", returns "",
		/// and null throws.
		/// </summary>
		public static string GetUMSLeavingStatus(string sIsStatus)
		{
			if ( sIsStatus.CompareTo("t") == 0)
			{
				return "Leaving";
			}
			else if ( sIsStatus.CompareTo("f") == 0)
			{
				return "Retrieving";
			}

			return "";
		}
		#endregion 입력 End

		#region TIME 관리

		/// <summary>
		/// Reads the local UTC offset at midnight today and returns only its whole-hour part. A
		/// +05:30 zone gives 5, and zones west of UTC give negative values.
		/// </summary>
		public static int GetUtcToCurrentTimeGap()
		{
			TimeZone oTimeZone  = TimeZone.CurrentTimeZone;
			TimeSpan oGap = oTimeZone.GetUtcOffset( new System.DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day) );

			return oGap.Hours ;
		}

		#endregion 리스팅 관련

		#region LdapData

		/// <summary>
		/// Builds the entry DN as tag=id,path. For example, ("cn", "user1", "uid", "ou=people")
		/// reads "cn=user1,ou=people". Returns "" when the entry lacks sAttr.
		/// </summary>
		public static string LoadNameForProperty(CManager oLdap, string sTag, string sId, string sAttr, string sPath)
		{
			Hashtable oHash = oLdap.getProperty(sTag + "=" + sId + "," + sPath);
			if (oHash.ContainsKey(sAttr))
			{
				return ((CAttribute)oHash[sAttr]).Value;
			}

			return "";
		}
		#endregion Ldap 관련 End

		/// <summary>
		/// 리스트 생성 속도가 느림(사용자가 2000명정도 되면 사용이 가능할 수 있으나, 
		/// 검색 속도룰 위한 데이터로 사용하려면 하나의 값을 가져올 수 있도록 Searching을 추가해야 함.
		/// </summary>
		public static Hashtable LoadIDToHashtable(CManager oLdap, string sSearchString, string sDn, string sCnName, string sTagName)
		{
			//  이 구문은 런타임 시간을 측정하기 위해서 추가하였습니다
			DateTime startTime = DateTime.Now;
			// Maps each entry's sCnName value to its sTagName value. A missing attribute counts as
			// "". On duplicate keys the first entry found is kept, so all entries without sCnName
			// share the single "" key.
			Hashtable oHash = new Hashtable();

			// The search limit is off only for this one search and is turned back on before the
			// loop runs.
			oLdap.SearchLimitEnable(false);
			ArrayList oList = oLdap.searchDirectory( sSearchString, sDn );
			oLdap.SearchLimitEnable(true);

			for(int i=0; i<oList.Count; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oList[i];

				string sTagValue = "";
				string sCnValue = "";
				if(oEntry.Attributes.ContainsKey(sCnName))
				{
					sCnValue = ((CAttribute)oEntry.Attributes[sCnName]).Value;
				}
				if(oEntry.Attributes.ContainsKey(sTagName))
				{
					sTagValue = ((CAttribute)oEntry.Attributes[sTagName]).Value;
				}

				if (!oHash.ContainsKey(sCnValue))
				{
					oHash.Add(sCnValue, sTagValue);
				}
			}

			DateTime endTime = DateTime.Now;
			TimeSpan time = endTime - startTime;
			return oHash;
		}

		#region xml Text convert

		public static string convXmlToTextValue(string sText)
		{
			// "&amp;" is decoded first, so "&amp;lt;" becomes "&lt;" instead of "<".
			return sText.Replace("&amp;","&").Replace("&lt;","<").Replace("&gt;",">").Replace("&quot;","\"").Replace("&apos;","'");
		}

		/// <summary>
		/// Replacing "&amp;" first keeps the entities added by the later replacements from being
		/// escaped a second time. For example, "a&lt;b" becomes "a&amp;lt;b", not "a&amp;amp;lt;b".
		/// </summary>
		public static string convTextToXmlValue(string sText)
		{
			return sText.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;").Replace("'","&apos;");
		}
		
		#endregion 

		#region Control Access

		/// <summary>
		/// Walks the control tree breadth-first with a queue of child collections. The result holds
		/// every descendant level by level and never includes parentControl itself.
		/// </summary>
		public static Control[] GetAllControls(Control parentControl)
		{
			ArrayList aControlList = new ArrayList();
			Queue controlQueue = new Queue();
			controlQueue.Enqueue(parentControl.Controls);  
			while (controlQueue.Count > 0) 
			{
				Control.ControlCollection controls = (Control.ControlCollection)controlQueue.Dequeue();
				if (controls == null || controls.Count == 0) 
				{
					continue;
				}
				foreach (Control control in controls)
				{
					aControlList.Add(control);
					controlQueue.Enqueue(control.Controls);
				}
			}

			return (Control[])aControlList.ToArray( typeof(Control) );
		}

		/// <summary>
		/// Form내의 IDataModel Control에서 값이 변경되었는지...
		/// </summary>
		public static bool isChangedControl(Control oForm)
		{
			// Stops at the first changed IDataModel control. For a monitor-level user it shows an
			// access-denied warning and returns false, so such users never get true.
			Control[] oControls = GetAllControls(oForm);
			for(int i=0; i<oControls.Length; i++)
			{
				if (oControls[i] is IDataModel)
				{
					bool bChanged = ((IDataModel)oControls[i]).isChanged();
					if (bChanged) 
					{
						if (USER_LEVEL == UserLevel.ulMonitor)
						{
							MessageBox.Show(oForm,"Cannot add or modify properties : Access is denied.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}

						Trace.WriteLine("# changed...");
						Trace.WriteLine(">> 변경된 Control : " + oControls[i].Name );
						return true;
					}
				}
			}
			Trace.WriteLine("# no changed...");
			return false;
		}

		/// <summary>
		/// Form 내의 IDataModel Control에서 특정 Control만 제외하고 변경되었는지...
		/// </summary>
		public static bool isChangedControlOnly(Control oForm, Control[] oControls)
		{
			// 현재 Form 의 모든 Control을 가져온다.
			Control[] allControls = GetAllControls(oForm);
			// A control passes if it is unchanged or if it is one of the allowed oControls. The
			// first changed IDataModel control outside that list makes the result false.
			for(int i=0; i < allControls.Length; i++)
			{
				// 해당 Control 이 있는 경우 찾는다.
				if (allControls[i] is IDataModel)
				{
					bool bChanged = ((IDataModel)allControls[i]).isChanged();
					bool isOk = false;
					for(int j = 0; j < oControls.Length; j++)
					{
						if ( bChanged && allControls[i].Equals(oControls[j]) ) // 변경되었고, 특정 Control 인 경우
						{
							isOk = true;
						}
						else if( !bChanged ) // 변경되지 않은 경우
						{
							isOk = true;
						} 
					}
					if( !isOk )  // 특정 Control 이 아니고 변경된 경우
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Changed Property를 clear함
		/// </summary>
		public static void resetChangedControls(Control oControl)
		{
			// 현재 Form 의 모든 Control을 가져온다.
			Control[] allControls = GetAllControls(oControl);

			// Only descendants are reset, because GetAllControls leaves out the control passed in.
			for(int i=0; i < allControls.Length; i++)
			{
				// 해당 Control 이 있는 경우 찾는다.
				if (allControls[i] is IDataModel)
				{
					((IDataModel)allControls[i]).resetChanged();
				}
			}
		}

		/// <summary>
		/// 추가/수정시 컨텐츠를 업데이트 해야하나?
		/// 추가인 경우는 항상 "true"이고, 수정인 경우는 속성이 변경된 경우에만
		/// 업데이트 하도록 한다.
		/// - <div>이 Control을 수정해야하나?</div>
		/// </summary>
		public static bool isUpdateAttribute(ContentType oContentType, IDataModel oControl)
		{
			// 추가동작시나 수정인 경우 고유한 속성이 변경되면
			// Update 해야 한다.
			if( (oContentType == ContentType.ctAdd)  ||
				(oContentType == ContentType.ctModify) && 
				oControl.isChanged() )
			{
				// Because && binds tighter than ||, an add always returns true, and a modify
				// returns true only when this control reports a change.
				return true;
			}

			return false;
		}

		/// <summary>
		/// 추가/수정시 컨텐츠를 업데이트 해야하나?
		/// 추가인 경우는 항상 "true"이고, 수정인 경우는 속성이 변경된 경우에만
		/// 업데이트 하도록 한다.
		/// - <div>이 Control들을 수정해야하나?</div>
		/// </summary>
		public static bool isUpdateAttribute(ContentType oContentType, params IDataModel[] oControls)
		{
			// 추가동작시 항상 수정해야 한다. 
			if( (oContentType == ContentType.ctAdd) )
			{
				return true;
			}
			
			// 수정인 경우 속성이 변경된 경우에만 수정이 필요하다.
			for(int i=0; i<oControls.Length; i++)
			{
				// Any content type other than ctAdd reaches this loop, not just ctModify. It
				// returns true as soon as one control reports a change. With no controls passed,
				// it returns false.
				if(oControls[i].isChanged())
				{
					return true;
				}
			}

			return false;
		}
		#endregion


		#region Port Type

        /// <summary>
        /// Port type Text를 return 한다.
        /// </summary>
        /// <param name="sPortType">FXS or FXO</param>
        public static string getVoicePortTypeText(string sPortType)
        {
            // The comparison uses the upper-cased text, so "fxs" gives "Phone(FXS)". Unknown types
            // come back upper-cased, so "bri" gives "BRI".
            string sCompPortType = sPortType.ToUpper();
            if (sCompPortType.CompareTo("FXS") == 0)
            {
                return "Phone(FXS)";
            }
            else if (sCompPortType.CompareTo("FXO") == 0)
            {
                return "Line(FXO)";
            }
            else if (sCompPortType.CompareTo("E1") == 0)
            {
                return "Line(E1)";
            }
            else if (sCompPortType.CompareTo("T1") == 0)
            {
                return "Line(T1)";
            }

            return sCompPortType;
        }

		#endregion
	}
}
