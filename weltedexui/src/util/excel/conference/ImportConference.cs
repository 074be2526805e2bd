/*
 * Reads the "conference", "media class" and "schedule" sheets of an Excel workbook and turns each
 * data row into directory entries through the server node's LDAP connection. Each import reads row
 * 1 as column headers, walks rows 2 onward, gathers the row's cells into a Hashtable of CAttribute
 * values keyed by attribute name, and creates one entry under a cmatTag. That tag comes from
 * getUid and counts up as rows are written. Conference rows also create a linked address entry and
 * may create a per-room media class. Names in cells are turned into tags through lookup tables
 * kept on the form, so a name resolves only if its entry already exists when the table is loaded.
 */
using System;
using System.Collections;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using System.Diagnostics;

using weltedex.comm;
using weltedex.ldap;
using weltedex.ui.search;
using weltedex.share;

namespace weltedex.ui.util.excel.conference
{
	/// <summary>
	/// Conference Excel Import Class
	/// </summary>
	public class ImportConference
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ImportConference(MenuNode oServerNode)
		{
			// Every directory call below goes through this node's DS cast to DServer.
			m_oServerNode = oServerNode;
		}

		/// <summary>
		/// Import Conference
		/// </summary>
		/// <param name="oWB">Workbook</param>
		public void importConference(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			// Any exception not caught around a single entry ends here: the rest of the sheet is
			// skipped, but entries already created stay in the directory.
			try {
			Trace.WriteLine("###### ImportConference Start");

			// The partition and media class lookup tables used while reading rows are read and
			// stored through this field.
			m_oFrm = oFrm;

			Excel.Worksheet oWS = null;

			try	{
				oWS = (Excel.Worksheet)oWB.Worksheets[CONFERENCE_ROOMS];
			}
			catch (Exception)	{
				// A workbook without this sheet makes the indexer throw, and the import returns
				// with no message and no progress update.
				return;
			}

			int nRow = oWS.UsedRange.Rows.Count;
			int nCol = oWS.UsedRange.Columns.Count;
			// The column name from nCol - 1 is the last header column, so every row range below
			// spans the same columns as the header.
			string strEndHeader = ExcelCommon.getExcelHeader(nCol - 1);
			Excel.Range oRngHeader = (Excel.Range)oWS.get_Range("A1", strEndHeader+"1");
			Array arrHeader = (Array)oRngHeader.Cells.Value2;

			// Header text is matched exactly against the switch labels below, so column order does
			// not matter but spelling and case do.
			string[] strArrHeader = ExcelCommon.ConvertToStringArray(arrHeader);
			
			// The first new room tag comes from the existing conference rooms; later rows take
			// _strNextTag, which is raised after each room is created.
			string _strTag = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_ROOMS),"(cmatTag=*)","cmatTag");

			OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
			// Address tags come from the address counter: the first new one is MaxId + 1, so MaxId
			// 40 gives 41.
			string _strAddressTag =  Convert.ToString(oCounter.MaxId + 1);
			string _strNextTag = _strTag, _strNextAddressTag = _strAddressTag;
			int nAddressTotal = oCounter.TotalCount;

			// Next free tag for per-room media classes; it moves up only when one is actually
			// created.
			string strMediaClassTag = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_MEDIA_CLASS),"(cmatTag=*)","cmatTag");

			bool bOrderFlag = false;
			string strConfigName = "";
			string strAddressString = "";
			string strConferenceType = "";
			string strPartition = "";
			string strPartitionTag = "";
			string strPartitionId = "";
			string strDefaultDevTag = "";
			string strTemplatePartition = "";
			string strTemplateAddress = "";
			string strPartyRealtime = "";
			string strMediaType = "";
			string[] strArrChair = null;
			string[] strArrUserAddress = null;
			string[] strArrPartyAddressPartition = null;
			string[] strArrParticipant = null;
			string[] strVAPort = null;
			StringBuilder strAudioMediaInfo = new StringBuilder();
			Hashtable htShareMediaClassInfo = new Hashtable();

			// The partition table is cached on the form and loaded only when empty, so several
			// imports in one session share it. The media class table is reloaded each time.
			if (m_oFrm.htPartition.Count == 0)
				m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");
			m_oFrm.htMediaClass = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=confocMediaClass)", Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_MEDIA_CLASS), "cn", "cmatTag");

			// Row 1 is the header, so data runs from row 2 to the last used row, nRow.
			for (int i=2; i<=nRow; i++)	{
				Excel.Range oRngData = (Excel.Range)oWS.get_Range("A"+Convert.ToString(i), strEndHeader+Convert.ToString(i));
				Array arrValue = (Array)oRngData.Cells.Value2;

				// The value array lines up index for index with strArrHeader, since both ranges
				// start at column A and end at strEndHeader.
				string[] strArrValue = ExcelCommon.ConvertToStringArray(arrValue);

				Hashtable htConferenceNodeInfo = new Hashtable();
				Hashtable htAddressNodeInfo = new Hashtable();
				StringBuilder strPartyInfo = new StringBuilder();
				StringBuilder strSessionInfo = new StringBuilder();
				StringBuilder strVAudioInfo = new StringBuilder();
				StringBuilder strPropsInfo = new StringBuilder();
				ArrayList arrVAudioInfo = new ArrayList();
				ArrayList arrParticipants = new ArrayList();
				string delDefaultPartyAddr, delDefaultPartyPartition, delDefaultPartyAddrPartition;
				bOrderFlag = false;
				// Each row starts from the next free room and address tags; a TagId or
				// ConfAddressId cell outside add mode replaces them.
				_strTag = _strNextTag;
				_strAddressTag = _strNextAddressTag;
				strConfigName = "";
				strAddressString = "";
				strConferenceType = "";
				strPartition = "";
				strPartitionTag = "";
				strPartitionId = "";
				strDefaultDevTag = "";
				strTemplatePartition = "";
				strTemplateAddress = "";
				strPartyRealtime = "";
				strMediaType = "";
				strArrChair = null;
				strArrUserAddress = null;
				strArrPartyAddressPartition = null;
				strArrParticipant = null;
				strVAPort = null;
				delDefaultPartyAddr = "";
				delDefaultPartyPartition = "";
				delDefaultPartyAddrPartition = "";

				// These two holders are declared outside the loop, so they are emptied here to
				// keep one row's media settings out of the next.
				strAudioMediaInfo.Remove(0, strAudioMediaInfo.Length);
				htShareMediaClassInfo.Clear();

				// Blank cells and unknown headers are skipped. A header repeated for a column that
				// adds to a Hashtable, such as Name or Desc, throws on the second Add, and the
				// outer catch ends the import.
				for (int j=0; j<strArrHeader.Length; j++)	{
					if (strArrValue[j] != "")	{
						switch (strArrHeader[j])	{
							case "TagId":
								if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)		{
									bOrderFlag = true;
									_strTag = strArrValue[j];
								}
								break;
							case "ConfAddressId":
								if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)		{
									_strAddressTag = strArrValue[j];
	
								}
								break;
							case "Name":
								strConfigName = strArrValue[j];
								htConferenceNodeInfo.Add("cn", new CAttribute("cn",strConfigName, true));
								break;
							case "Desc":
								string strDescription = strArrValue[j];
								htConferenceNodeInfo.Add("description", new CAttribute("description",strDescription, true));
								break;
							case "Number":
								strAddressString = strArrValue[j];
								htAddressNodeInfo.Add("cmatAddressString", new CAttribute("cmatAddressString", strAddressString, true));
								break;								
							case "Type":
								strConferenceType = strArrValue[j];
								break;							
							case "Partition":
								strPartition = strArrValue[j];
								// A partition name not in the table leaves strPartitionTag empty,
								// so the address gets no cmatPartitionId.
								if (m_oFrm.htPartition.ContainsKey(strPartition))
									strPartitionTag = (string)m_oFrm.htPartition[strPartition];
								
								if (strPartitionTag != "")
									htAddressNodeInfo.Add("cmatPartitionId", new CAttribute("cmatPartitionId", strPartitionTag, true));
								break;
							case "MediaType":
								// Session keys are joined with "&" in column order, and this key
								// has none in front. A MediaType cell followed by MaxParty 8 gives
								// "media.type=<id>&max.party=8".
								strSessionInfo.Append("media.type="+ExcelCommon.getIdFromMediaType(strArrValue[j]));
								break;
							case "AudioCodec":
								// The codec and video rate cells build the per-room media class
								// string. Audio codec carries no leading "&", so it is meant to
								// come first.
								strAudioMediaInfo.Append("audio.codec="+ExcelCommon.getIdFromAudioCodec(strArrValue[j]));
								break;
							case "VideoCodec":
								strAudioMediaInfo.Append("&video.codec="+ExcelCommon.getIdFromVideoCodec(strArrValue[j]));
								break;
							case "VideoTargetRate":
								strAudioMediaInfo.Append("&video.target.rate="+strArrValue[j]);
								break;
							case "VideoFrameRate":
								strAudioMediaInfo.Append("&video.frame.rate="+strArrValue[j]);
								break;
							case "VideoPictureSize":
								strAudioMediaInfo.Append("&video.picture.size="+strArrValue[j]);
								break;
							case "CloseOnChairOut":
								strSessionInfo.Append("&chair.out.close="+ strArrValue[j].ToUpper());
								break;
							case "Participants":
								// A value with "&" holds one or more preformatted participants,
								// separated by "/".
								if ( ! (strArrValue[j].IndexOf("&") == -1) )	{
									if ( ! (strArrValue[j].IndexOf("/") == -1 ) )	{
										strArrParticipant = strArrValue[j].Split('/');							
									} else {
										strArrParticipant = new string[1];
										strArrParticipant[0] = strArrValue[j];
									}
								} else {
									// Without "&", the cell is a "/"-separated list of
									// comma-separated chair records, parsed after the column loop.
									strPartyRealtime = strArrValue[j];
									if ( ! (strArrValue[j].IndexOf("/") == -1 ) )	{
										strArrChair = strArrValue[j].Split('/');
									} else {
										strArrChair = new string[1];
										strArrChair[0] = strPartyRealtime;
									}
								}
								break;
							case "VideoEndTargetRate":
								// ModMediaOffer-End Rate
								strPartyInfo.Append("video.e.target.rate=" + strArrValue[j]);
								break;
							case "VideoEndFrameRate":
								// ModMediaOffer-End FrameRate
								strPartyInfo.Append("&video.e.frame.rate=" + strArrValue[j]);
								break;
							case "VideoEndPictureSize":
								// ModMediaOffer-End PictureSize
								strPartyInfo.Append("&video.e.picture.size=" + strArrValue[j]);
								break;
							case "VideoDynCtrl":
								strPartyInfo.Append("&video.e.dyn.ctrl=" + strArrValue[j].ToUpper());
								break;
							case "VideoType":
								strSessionInfo.Append("&video.type="+ strArrValue[j]);
								break;
							case "VideoConfLayout":
								strSessionInfo.Append("&video.conf.layout=" + strArrValue[j]);
								break;
							case "SecretRoom":
								strSessionInfo.Append("&secret.room=" + strArrValue[j]);
								break;
							case "SecretPasswd":
								strSessionInfo.Append("&secret.pass=" + strArrValue[j]);
								break;
							case "MaxParty":
								strSessionInfo.Append("&max.party=" + strArrValue[j]);
								break;
							case "AddressPartition":
								string[] strTempPartition = null;
								// Partition names are split by "/", and position q lines up with
								// the q-th chair record. "P1//P3" gives [tag of P1, null, tag of
								// P3], and the null slot makes that record search without a
								// partition. An unknown name gets null from the table, and
								// ToString then throws.
								strTempPartition = strArrValue[j].Split('/');
								
								// A lone "/" splits into two empty names, so no array is made and
								// every record searches without a partition.
								if(strArrValue[j] != "/")
									strArrPartyAddressPartition = new string[strTempPartition.Length];
								
								for(int q=0; q<strTempPartition.Length; q++) {
									if(strTempPartition[q] != "") {
										strArrPartyAddressPartition[q] = m_oFrm.htPartition[strTempPartition[q]].ToString();
									}
								}
								break;
							case "LayoutMode":
								strSessionInfo.Append("&layout.mode="+ strArrValue[j]);
								break;
							case "LayoutType":
								strSessionInfo.Append("&layout.type=" + strArrValue[j]);
								break;
							case "ArrangeMode":
								strSessionInfo.Append("&layout.arrange=" + strArrValue[j]);
								break;
							case "FloorFullScreenSymetric":
								strSessionInfo.Append("&floor.full.sym=" + strArrValue[j].ToUpper());
								break;
							case "FloorFullScreenAsymmetric":
								strSessionInfo.Append("&floor.full.asym=" + strArrValue[j].ToUpper());
								break;
							case "MicOffMute":
								strSessionInfo.Append("&invisible.mute=" + strArrValue[j].ToUpper());
								break;
							case "BorderEnable":
								strSessionInfo.Append("&border.enable=" + strArrValue[j].ToUpper() );
								break;
							case "FloorEnable":
								strSessionInfo.Append("&floor.enable=" + strArrValue[j].ToUpper());
								break;
							case "BackgroundEnable":
								strSessionInfo.Append("&bg.border.enable="+ strArrValue[j].ToUpper());
								break;
							case "BorderColor.Y":
								strSessionInfo.Append("&border.color.y="+ strArrValue[j]);
								break;
							case "BorderColor.CR":
								strSessionInfo.Append("&border.color.cr="+ strArrValue[j]);
								break;
							case "BorderColor.CB":
								strSessionInfo.Append("&border.color.cb="+ strArrValue[j]);
								break;
							case "FloorColor.Y":
								strSessionInfo.Append("&floor.color.y="+ strArrValue[j]);
								break;
							case "FloorColor.CR":
								strSessionInfo.Append("&floor.color.cr="+ strArrValue[j]);
								break;
							case "FloorColor.CB":
								strSessionInfo.Append("&floor.color.cb="+ strArrValue[j]);
								break;
							case "BackgroundColor.Y":
								strSessionInfo.Append("&bg.color.y="+ strArrValue[j]);
								break;
							case "BackgroundColor.CR":
								strSessionInfo.Append("&bg.color.cr="+ strArrValue[j]);
								break;
							case "BackgroundColor.CB":
								strSessionInfo.Append("&bg.color.cb="+ strArrValue[j]);
								break;
							case "DisplayNameEnable":
								strSessionInfo.Append("&dis.name.enable="+ strArrValue[j].ToUpper());
								break;
							case "DisplayNameLayout":
								strSessionInfo.Append("&dis.name.pos="+ strArrValue[j]);
								break;
							case "FloorAssignMode":
								strSessionInfo.Append("&floor.assign.mode="+ strArrValue[j]);
								break;
							case "DisplayNameSize":
								// This key takes a leading "&" when other settings come before it.
								strSessionInfo.Append((strSessionInfo.Length > 0 ? "&" : "") + "dis.name.size="+ strArrValue[j]);
								break;
							case "UserClass":
								strTemplatePartition = strArrValue[j];
								break;
							case "PartiMediaType":
								strTemplateAddress = strArrValue[j];
								break;
							case "Position":
								string strPosition = strArrValue[j];
								break;
							case "DisplayName":
								string strDisplayName = strArrValue[j];
								break;
							case "VirtualAudienceInfo":
								// Each "/"-separated record is
								// "device,mediaType,audioPort,videoPort". "Dev1,3,5000,5002"
								// becomes "dev.ref=apatTag^$<tag of
								// Dev1>,ou^$devices,dc^$minetor,dc^$com&media.type=3&audio.port=5000&video.port=5002".
								// A record with fewer than four parts throws on indexing.
								if ( ! (strArrValue[j].IndexOf("/") == -1) ) {
									strVAPort = strArrValue[j].Split('/');
									for(int k=0; k<strVAPort.Length; k++){
										// Cleared for each record, so every list item holds
										// exactly one device.
										strVAudioInfo.Remove(0, strVAudioInfo.Length);
										string[] arrAudioInfo = strVAPort[k].Split(',');
										string strDevice = GetDeviceId(arrAudioInfo[0]);
										string strDevMediaType = arrAudioInfo[1];
										string strAudioPort = arrAudioInfo[2];
										string strVideoPort = arrAudioInfo[3];
										strVAudioInfo.Append("dev.ref=apatTag^$" + strDevice + ",ou^$devices,dc^$minetor,dc^$com" + "&media.type=" + strDevMediaType + "&audio.port=" + strAudioPort + "&video.port=" + strVideoPort);

										if(strVAudioInfo.Length > 0)
											arrVAudioInfo.Add(strVAudioInfo.ToString());
									}
									// The attribute gets the whole list, with one string per
									// record.
									htConferenceNodeInfo.Add("confatVitualAudienceInfo", new CAttribute("confatVitualAudienceInfo", arrVAudioInfo, false));									
								} else {
									string[] strVAudioPortArr = strArrValue[j].Split(',');
									string strDevice = GetDeviceId(strVAudioPortArr[0]);
									string strDevMediaType = strVAudioPortArr[1];
									string strAudioPort = strVAudioPortArr[2];
									string strVideoPort = strVAudioPortArr[3];
									strVAudioInfo.Append("dev.ref=apatTag^$" + strDevice + ",ou^$devices,dc^$minetor,dc^$com" + "&media.type=" + strDevMediaType + "&audio.port=" + strAudioPort + "&video.port=" + strVideoPort);
									if(strVAudioInfo.Length > 0)
									{
										arrVAudioInfo.Add(strVAudioInfo.ToString());
										htConferenceNodeInfo.Add("confatVitualAudienceInfo", new CAttribute("confatVitualAudienceInfo", arrVAudioInfo, false));
									}
								}
								break;
							
							// Media Class Setting
							case "MediaClass":
								strMediaType = strArrValue[j];
								// The media class name must be in the table loaded at the start;
								// an unknown name throws. The id set here is replaced if the row
								// also creates its own media class.
								string strMediaClasss = m_oFrm.htMediaClass[strMediaType].ToString();
								htConferenceNodeInfo.Add("confatMediaClassId", new CAttribute("confatMediaClassId", strMediaClasss, false));

								break;
							case "CallPriority":
								strDefaultDevTag = strArrValue[j];
								htConferenceNodeInfo.Add("cmatCallPriority", new CAttribute("cmatCallPriority", strDefaultDevTag, false));
								
								break;
							case "EncryptionMode":
								delDefaultPartyAddr = strArrValue[j];
								strSessionInfo.Append("&encrypt.mode=" + strArrValue[j]);
								break;
							case "AllowNoneSecurityCall":
								strSessionInfo.Append("&allow.none.sec.call=" + strArrValue[j].ToUpper());
								break;
							case "SecondaryMediaClass":
								string strPartyAddress1 = strArrValue[j];
								// Secondary and third media classes are named in the sheet and
								// stored as tags in cmatProps, joined with "&".
								string strMediaClass1 = m_oFrm.htMediaClass[strPartyAddress1].ToString();
								strPropsInfo.Append((strPropsInfo.Length > 0 ? "&" : "") + "secondary.mclass.id=" + strMediaClass1);
								break;
							case "ThirdMediaClass":
								string strPartyAddress2 = strArrValue[j];
								string strMediaClass2 = m_oFrm.htMediaClass[strPartyAddress2].ToString();
								strPropsInfo.Append((strPropsInfo.Length > 0 ? "&" : "") + "third.mclass.id=" + strMediaClass2);
								break;
							case "SpeakMode":
								delDefaultPartyPartition = strArrValue[j];
								strSessionInfo.Append("&speak.mode=" + delDefaultPartyPartition);
								break;
							case "VoiceSwitching":
								delDefaultPartyAddrPartition = strArrValue[j];
								strSessionInfo.Append("&voice.switching=" + delDefaultPartyAddrPartition);
								break;
						}	// switch End
					}
				}
				
				// Preformatted participants are stored as given, with no directory lookup.
				if (strArrParticipant != null) {
					for (int m=0; m<strArrParticipant.Length; m++) {
						string strPartyInfoTemp = strArrParticipant[m];
						arrParticipants.Add(strPartyInfoTemp);
					}
					if(arrParticipants.Count > 0)
						htConferenceNodeInfo.Add("confatParticipantInfo", new CAttribute("confatParticipantInfo", arrParticipants, true));
				}else if ( strArrChair != null) {
					// Records without a comma are skipped. The first part is the kind and the
					// second is the number, and only record 0 gets class 1 in the short form.
					for(int k=0; k<strArrChair.Length; k++) {
						if(strArrChair[k].IndexOf(",") == -1)
							continue;

						strArrUserAddress = strArrChair[k].Split(',');
						ArrayList arrTempAddress = null;
						CLdapEntry arrEntry = null;
						string strPartiAddress = "";
						// An "External" record gets an empty addr.id with no lookup. Any other
						// record is searched by number, and also by partition when its slot in the
						// partition list holds a tag.
						if(strArrUserAddress[0].CompareTo("External") == 0) {
							strPartiAddress = "";
						}
						else if (strArrPartyAddressPartition == null || k >= strArrPartyAddressPartition.Length || strArrPartyAddressPartition[k] == null) {
							arrTempAddress = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(objectClass=cmocAddress)(cmatAddressString="+EscapeLdapFilterValue(strArrUserAddress[1])+"))", Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
						}
						else {
							string strSearch = "(&(cmatPartitionId="+EscapeLdapFilterValue(strArrPartyAddressPartition[k])+")(cmatAddressString="+EscapeLdapFilterValue(strArrUserAddress[1])+")(objectClass=CMOCADDRESS))";
							arrTempAddress = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strSearch, Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
						}
						
						// With no match, addr.id stays empty, but the record is still added.
						if (arrTempAddress != null && arrTempAddress.Count > 0)
						{
							arrEntry = (CLdapEntry)arrTempAddress[0];
							strPartiAddress = ((CAttribute)arrEntry.Attributes["cmatTag"]).Value;
						}
						
						if(strArrUserAddress.Length < 4)	{ 
							if(k == 0) {
								// "User,1001" at record 0 gives
								// "addr.id=<tag>&addrNum=1001&class=1&media.type=3&seat.pos=-1&display.name=".
								arrParticipants.Add("addr.id=" + strPartiAddress + "&addrNum=" + strArrUserAddress[1] + "&class=1" + "&media.type=3" + "&seat.pos=-1" + "&display.name=");
							} else {
								arrParticipants.Add("addr.id=" + strPartiAddress + "&addrNum=" + strArrUserAddress[1] + "&class=4" + "&media.type=3" + "&seat.pos=-1" + "&display.name=");								
							}
						} else {
							// Six parts give class, media type, seat position and display name,
							// with the media class taken from the running shared media class tag.
							// A seventh part names a media class, which is looked up by name.
							// Five parts lack the display name and four the seat position too;
							// they take the short form's empty name and -1.
							if( strArrUserAddress.Length < 6) {
								string[] strArrFullAddress = { "", "", "", "", "-1", "" };
								strArrUserAddress.CopyTo(strArrFullAddress, 0);
								strArrUserAddress = strArrFullAddress;
							}
							if( strArrUserAddress.Length == 6) {
								arrParticipants.Add("addr.id=" + strPartiAddress + "&addrNum=" + strArrUserAddress[1] + "&class=" + strArrUserAddress[2] + "&media.type=" + strArrUserAddress[3] + "&seat.pos=" + strArrUserAddress[4] + "&display.name=" + strArrUserAddress[5] + "&media.class=" + strMediaClassTag);
							} else {
								// Parts after the seventh are ignored, and an unknown media class
								// name throws.
								string strMediaClass = m_oFrm.htMediaClass[strArrUserAddress[6]].ToString();
								arrParticipants.Add("addr.id=" + strPartiAddress + "&addrNum=" + strArrUserAddress[1] + "&class=" + strArrUserAddress[2] + "&media.type=" + strArrUserAddress[3] + "&seat.pos=" + strArrUserAddress[4] + "&display.name=" + strArrUserAddress[5] + "&media.class=" + strMediaClass);
							}
						}
					}		

					if(arrParticipants.Count > 0)
						htConferenceNodeInfo.Add("confatParticipantInfo", new CAttribute("confatParticipantInfo", arrParticipants, true));	
				} else {
					// Reached only when the row sets neither kind of participant list.
					ArrayList arrTempAddress = null;
					CLdapEntry arrEntry = null;

					string strPartiAddress = "";

					if(strArrPartyAddressPartition == null) {					
						arrTempAddress = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(objectClass=cmocAddress)(cmatAddressString="+EscapeLdapFilterValue(strPartyRealtime)+"))", Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
					}
					else 	{
						string strSearch = "(&(cmatPartitionId="+EscapeLdapFilterValue(strArrPartyAddressPartition[0])+")(cmatAddressString="+EscapeLdapFilterValue(strPartyRealtime)+")(objectClass=CMOCADDRESS))";
						arrTempAddress = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strSearch, Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
					}
				
					if(arrTempAddress.Count > 0) {
						arrEntry = (CLdapEntry)arrTempAddress[0];
						strPartiAddress = ((CAttribute)arrEntry.Attributes["cmatTag"]).Value;

						arrParticipants.Add("addrNum="+strPartyRealtime+"&addr.id="+strPartiAddress);						
					}

					if(arrParticipants.Count > 0)
						htConferenceNodeInfo.Add("confatParticipantInfo", new CAttribute("confatParticipantInfo", arrParticipants, true));
				}

				// The room and its address both carry the same conference type id.
				int iTemppConferenceType = ExcelCommon.getIdFromConferenceType(strConferenceType);
				htConferenceNodeInfo.Add("cmatConferenceT", new CAttribute("cmatConferenceT", iTemppConferenceType.ToString(), true));			
				htAddressNodeInfo.Add("cmatConferenceT", new CAttribute("cmatConferenceT", iTemppConferenceType.ToString(), true));
				
				// These attributes are written only when at least one of their cells was filled.
				if(strPropsInfo.Length > 0)
					htConferenceNodeInfo.Add("cmatProps", new CAttribute("cmatProps", strPropsInfo.ToString(), true));				

				if (strPartyInfo.Length > 0)
					htConferenceNodeInfo.Add("confatPartyInfo", new CAttribute("confatPartyInfo", strPartyInfo.ToString(), true));

				if (strSessionInfo.Length > 0)
					htConferenceNodeInfo.Add("confatSessionInfo", new CAttribute("confatSessionInfo", strSessionInfo.ToString(),true));

				// Any codec or video rate cell makes a per-room media class named after the room
				// with "_MediaClass" appended. It takes the next media class tag, and once created
				// that tag becomes the room's media class, replacing a MediaClass cell. A
				// CallPriority cell is kept.
				if (strAudioMediaInfo.Length > 0)	{
					htShareMediaClassInfo.Add("cn", new CAttribute("cn", strConfigName+"_MediaClass", true));
					htShareMediaClassInfo.Add("confatPartyInfo", new CAttribute("confatPartyInfo", strAudioMediaInfo.ToString(), false));
					htShareMediaClassInfo.Add("cmatTag", new CAttribute("cmatTag", strMediaClassTag, true));

					// With no CallPriority cell, priority "3" is set.
					if (!htConferenceNodeInfo.ContainsKey("cmatCallPriority"))
						htConferenceNodeInfo.Add("cmatCallPriority", new CAttribute("cmatCallPriority", "3", false));

					CLdapEntry oMediaClassEntry = null;

					try	{
						// The media class is created before the room, so the tag the room points
						// to already exists. If creation fails, the stack trace is shown, the tag
						// is not moved up, and the room keeps whatever MediaClass cell it had.
						oMediaClassEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_MEDIA_CLASS), "cmatTag", strMediaClassTag, "confocMediaClass", htShareMediaClassInfo);
						htConferenceNodeInfo["confatMediaClassId"] = new CAttribute("confatMediaClassId", strMediaClassTag, false);
						strMediaClassTag = Convert.ToString(int.Parse(strMediaClassTag)+1);
					}
					catch (Exception ex)	{
						System.Windows.Forms.MessageBox.Show(ex.StackTrace);
					}
				}

				// The "Ad-Hoc Defaults" row updates the existing room of that name instead of
				// creating one: no tags are used, no address is made, and cn is dropped so the
				// name is not rewritten. If no such room exists, the row writes nothing. An error
				// in this update is not caught per row and ends the import.
				if (strConfigName.CompareTo(CONFERENCE_DEFAULT) == 0)	{
					ArrayList arrDefEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(objectClass=cmocConference)(cn="+strConfigName+"))", Common.PATH_CONFERENCE_ROOMS);
					if (arrDefEntry.Count > 0)	{
						CLdapEntry oEntry = (CLdapEntry)arrDefEntry[0];
						string strDn = oEntry.getDn();
						htConferenceNodeInfo.Remove("cn");
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(strDn, htConferenceNodeInfo);
					}
				}
				else	{
					try {
						// The two entries point at each other: the address names the room's DN as
						// owner, and the room records the address tag and number.
						htConferenceNodeInfo.Add("cmatTag", new CAttribute("cmatTag", _strTag, true));						
						string strOwner = "cmatTag=" + _strTag + "," + Common.PATH_CONFERENCE_ROOMS;
						htAddressNodeInfo.Add("cmatOwner", new CAttribute("cmatOwner", strOwner, true));
						htAddressNodeInfo.Add("cmatTag", new CAttribute("cmatTag", _strAddressTag, true));
						htConferenceNodeInfo.Add("cmatConfAddressId", new CAttribute("cmatConfAddressId", _strAddressTag, true));
						htConferenceNodeInfo.Add("cmatConfAddressString", new CAttribute("cmatConfAddressString", strAddressString, true));

						CLdapEntry oConfigEntry = null;
						// The room is created first. If that throws, the address is not created
						// and neither tag moves. If only the address fails, the room tag moves but
						// the address tag and count do not.
						oConfigEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_ROOMS), "cmatTag", _strTag, "cmocConference", htConferenceNodeInfo);
						// A row's own TagId outside add mode may lie above the generated tags, so a
						// row without one takes the tag above every room tag written so far.
						{
							int t = int.Parse(_strTag);
							t++;
							// With next tag 10, a row with TagId 50 sets next to 51; a later row
							// with TagId 5 leaves it at max(51, 6) = 51.
							_strNextTag = Convert.ToString(Math.Max(int.Parse(_strNextTag), t));
						}

						oConfigEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_ADDRESS), "cmatTag", _strAddressTag, "cmocConfAddress", htAddressNodeInfo);
						// Same rule for the address tag, which a ConfAddressId sets.
						{
							int t = int.Parse(_strAddressTag);
							t++;
							_strNextAddressTag = Convert.ToString(Math.Max(int.Parse(_strNextAddressTag), t));
						}
						// Counts only rooms whose room and address entries were both created.
						nAddressTotal++;
					}
					catch (Exception e)	{
						oFrm.ExceptionMessageBox(e);
					}
				}

				// Reports row i - 1 of nRow - 1 data rows, with the room name.
				oFrm.updateProgress("Set", CONFERENCE_ROOMS, nRow-1, i-1, strConfigName);
			}

			if (oCounter != null)	{
				// The next address tag ends one past the highest tag written; UpdateCountInfo
				// adds one to both figures, so 2 and 1 are taken off here.
				// Example: MaxId 40 gives first tag 41; after two rooms _strNextAddressTag is 43,
				// MaxId is set to 41 and stored as 42, the highest tag written.
				oCounter.MaxId = int.Parse(_strNextAddressTag) - 2;
				// nAddressTotal starts at TotalCount and grows by one per created room. This
				// counter updates the tag only, so the total is not written.
				oCounter.TotalCount = nAddressTotal - 1;
				oCounter.UpdateCountInfo();
			}

			oFrm.updateCategoryProgress("Import", "Call");			
			Trace.WriteLine("###### ImportConference End");
			}
			catch (Exception ex)	{
				Trace.WriteLine(ex.ToString());
				oFrm.ExceptionMessageBox(ex);
			}
		}

		/// <summary>
		/// Import Conference Media Class
		/// </summary>
		/// <param name="oWB">Workbook</param>
		/// <param name="oFrm">ExcelExportImport</param>
		public void importMediaClass(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			try {
			Trace.WriteLine("###### ImportMediaClass Start");

			m_oFrm = oFrm;

			Excel.Worksheet oWS = null;

			try	{
				// A workbook without a "media class" sheet returns quietly.
				oWS = (Excel.Worksheet)oWB.Worksheets["media class"];
			}
			catch (Exception)	{
				return;
			}

			int nRow = oWS.UsedRange.Rows.Count;
			int nCol = oWS.UsedRange.Columns.Count;
			string strEndHeader = ExcelCommon.getExcelHeader(nCol - 1);
			Excel.Range oRngHeader = (Excel.Range)oWS.get_Range("A1", strEndHeader+"1");
			Array arrHeader = (Array)oRngHeader.Cells.Value2;

			string[] strArrHeader = ExcelCommon.ConvertToStringArray(arrHeader);
			// The first new media class tag comes from the existing media classes, as for rooms.
			string _strTag = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_MEDIA_CLASS), "(cmatTag=*)", "cmatTag");
			string _strNextTag = _strTag;

			bool bOrderFlag = false;
			string strTemplateMediaClass = "";
			string strTemplateDescription = "";
			string strTemplatePartyInfo = "";
			Hashtable htMediaClassInfo = new Hashtable();

			for (int i=2; i<=nRow; i++)	{
				Excel.Range oRngData = (Excel.Range)oWS.get_Range("A"+Convert.ToString(i), strEndHeader+Convert.ToString(i));
				Array arrValue = (Array)oRngData.Cells.Value2;

				string[] strArrValue = ExcelCommon.ConvertToStringArray(arrValue);
				bOrderFlag = false;
				_strTag = _strNextTag;
				strTemplateMediaClass = "";
				strTemplateDescription = "";
				strTemplatePartyInfo = "";

				// Declared outside the loop and cleared per row, so no attribute leaks between
				// rows.
				htMediaClassInfo.Clear();

				// PartyInfo is stored as written, unlike per-room classes, which are built from
				// codec cells.
				for (int j=0; j<strArrHeader.Length; j++)	{
					if (strArrValue[j] != "")	{
						switch (strArrHeader[j])	{
							case "TagId":
								if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)		{
									bOrderFlag = true;
									_strTag = strArrValue[j];
								}
								break;
							case "MediaClass":
								strTemplateMediaClass = strArrValue[j];
								htMediaClassInfo.Add("cn", new CAttribute("cn", strTemplateMediaClass, true));
								break;
							case "Desc":
								strTemplateDescription = strArrValue[j];
								htMediaClassInfo.Add("description", new CAttribute("description", strTemplateDescription, false));
								break;
							case "PartyInfo":
				                strTemplatePartyInfo = strArrValue[j];
				                htMediaClassInfo.Add("confatPartyInfo", new CAttribute("confatPartyInfo", strTemplatePartyInfo, false));
								break;
						}
					}
				}

				CLdapEntry oEntry = null;

				// A row named "default" updates the existing media class found by name, without
				// its cn, and uses no tag; if none is found, nothing is written.
				if (strTemplateMediaClass.CompareTo(DEFAUT) == 0)	{
					ArrayList arrDefEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(objectClass=confocMediaClass)(cn="+strTemplateMediaClass+"))", Common.PATH_MEDIA_CLASS);
					if (arrDefEntry.Count > 0)	{
						CLdapEntry oCEntry = (CLdapEntry)arrDefEntry[0];
						string strDn = oCEntry.getDn();
						htMediaClassInfo.Remove("cn");
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(strDn, htMediaClassInfo);
					}
				}
				else	{
					try {
						htMediaClassInfo.Add("cmatTag", new CAttribute("cmatTag",_strTag, true));
						oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_MEDIA_CLASS), "cmatTag", _strTag, "confocMediaClass", htMediaClassInfo);
						// In add mode, or when the row had no TagId, the next tag becomes this tag
						// + 1. A row with its own TagId leaves the running value alone, so with
						// start 7 and a row at TagId 20, the next row gets 7. A failed create also
						// leaves the value unchanged.
						if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || bOrderFlag == false)	{
							int t = int.Parse(_strTag);
							t++;
							_strTag = _strNextTag = Convert.ToString(t);
						}
					}
					catch (Exception e)	{
						// A failed row shows its stack trace, and the import goes on with the next
						// row.
						System.Windows.Forms.MessageBox.Show(e.StackTrace);
					}
				}

				oFrm.updateProgress("Set", "media class", nRow-1, i-1, strTemplateMediaClass);
			}

			oFrm.updateCategoryProgress("Import", "Call");
			Trace.WriteLine("###### ImportMediaClass End");
			}
			catch (Exception ex)	{
				Trace.WriteLine(ex.ToString());
				oFrm.ExceptionMessageBox(ex);
			}
		}

		/// <summary>
		/// Import Schedule
		/// </summary>
		/// <param name="oWB">Workbook</param>
		/// <param name="oFrm">ExcelExportImport</param>
		public void importSchedule(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			try {
			Trace.WriteLine("###### ImportSchedule Start");

			m_oFrm = oFrm;

			Excel.Worksheet oWS = null;

			try	{
				// A workbook without a "schedule" sheet returns quietly.
				oWS = (Excel.Worksheet)oWB.Worksheets["schedule"];
			}
			catch (Exception)	{
				return;
			}

			int nRow = oWS.UsedRange.Rows.Count;
			int nCol = oWS.UsedRange.Columns.Count;
			string strEndHeader = ExcelCommon.getExcelHeader(nCol - 1);
			Excel.Range oRngHeader = (Excel.Range)oWS.get_Range("A1", strEndHeader+"1");
			Array arrHeader = (Array)oRngHeader.Cells.Value2;
									
			string[] strArrHeader = ExcelCommon.ConvertToStringArray(arrHeader);
			// Schedule tags start from the existing schedules and count up in the same way as
			// media class tags.
			string _strTag = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_SCHEDULE), "(cmatTag=*)", "cmatTag");
			string _strNextTag = _strTag;

			bool bOrderFlag = false;
			string strTemplateSchedule = "";
			string strTemplateDescription = "";
			string strTemplateConfRoomTag = "";
			string strTemplateRoomId = "";
			string strTemplateStartDatetime = "";
			string strTemplateDuration = "";
			string strTemplateRecurrenceEnable = "";
			string strTemplateRecurrenceInfo = "";
			string strTemplateEnable = "";

			Hashtable htScheduleInfo = new Hashtable();

			// The room table is reloaded so rooms imported earlier in this session are found.
				m_oFrm.htConferenceRoom = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocConference)", Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_ROOMS), "cn", "cmatTag");			
	
			for (int i=2; i<=nRow; i++)	{
				Excel.Range oRngData = (Excel.Range)oWS.get_Range("A"+Convert.ToString(i), strEndHeader+Convert.ToString(i));
				Array arrValue = (Array)oRngData.Cells.Value2;

				string[] strArrValue = ExcelCommon.ConvertToStringArray(arrValue);

				bOrderFlag = false;
				_strTag = _strNextTag;
				strTemplateSchedule = "";
				strTemplateDescription = "";
				strTemplateRoomId = "";
				strTemplateStartDatetime = "";
				strTemplateDuration = "";
				strTemplateRecurrenceEnable = "";
				strTemplateRecurrenceInfo = "";
				strTemplateEnable = "";
				
				// The Hashtable is shared across rows, so it is cleared before each one.
				htScheduleInfo.Clear();

				for (int j=0; j<strArrHeader.Length; j++)	{
					if (strArrValue[j] != "")	{
						switch (strArrHeader[j])	{
							case "TagId":
								if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)		{
									bOrderFlag = true;
									_strTag = strArrValue[j];
								}
								break;
							case "Schedule":
								strTemplateSchedule = strArrValue[j];
								htScheduleInfo.Add("cn", new CAttribute("cn", strTemplateSchedule, true));
								break;
							case "Desc":
								strTemplateDescription = strArrValue[j];
								htScheduleInfo.Add("description", new CAttribute("description", strTemplateDescription, false));
								break;
							case "ConferenceRoom":
								strTemplateConfRoomTag = strArrValue[j];
								// Schedules refer to rooms by name, and an unknown name throws and
								// ends the import.
								strTemplateRoomId = m_oFrm.htConferenceRoom[strTemplateConfRoomTag].ToString();
								htScheduleInfo.Add("confatConfRoomId",	new CAttribute("confatConfRoomId",strTemplateRoomId, false));
								break;
							case "StartDateTime":
								strTemplateStartDatetime = strArrValue[j];
								htScheduleInfo.Add("confatStartDatetime", new CAttribute("confatStartDatetime", strTemplateStartDatetime, true));
								break;
							case "Duration":
								strTemplateDuration = strArrValue[j];
								htScheduleInfo.Add("confatDuration", new CAttribute("confatDuration", strTemplateDuration,false));
								break;
							case "ScheduleRecurrenceEnable":
								// The enable flags are upper-cased before being stored.
								strTemplateRecurrenceEnable = strArrValue[j].ToUpper();
								htScheduleInfo.Add("confatRecurrenceEnable", new CAttribute("confatRecurrenceEnable", strTemplateRecurrenceEnable, false));
								break;
							case "RecurrenceInfo":
								strTemplateRecurrenceInfo = strArrValue[j];
								htScheduleInfo.Add("confatRecurrenceInfo", new CAttribute("confatRecurrenceInfo", strTemplateRecurrenceInfo, true));
								break;
							case "EnableSchedule":
								strTemplateEnable = strArrValue[j].ToUpper();
								htScheduleInfo.Add("cmatEnable", new CAttribute("cmatEnable", strTemplateEnable, false));
								break;
						}
					}
				}

				// Every schedule row creates an entry; unlike the other sheets, no name is treated
				// as an update.
				htScheduleInfo.Add("cmatTag", new CAttribute("cmatTag",_strTag, true));
				CLdapEntry oEntry = null;

				try {
					oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_SCHEDULE), "cmatTag", _strTag, "confocSchedule", htScheduleInfo);
					// Same tag rule as media classes: only a row without its own TagId, or any row
					// in add mode, moves the counter.
					if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || bOrderFlag == false)	{
						int t = int.Parse(_strTag);
						t++;
						_strTag = _strNextTag = Convert.ToString(t);
					}
				}
				catch (Exception e)	{
					// A failed row shows its stack trace, and the loop goes on.
					System.Windows.Forms.MessageBox.Show(e.StackTrace);
				}

				oFrm.updateProgress("Set", "schedule" , nRow-1, i-1, strTemplateSchedule);
			}

			oFrm.updateCategoryProgress("Import", "Call");			
			Trace.WriteLine("###### ImportSchedule End");
			}
			catch (Exception ex)	{
				Trace.WriteLine(ex.ToString());
				oFrm.ExceptionMessageBox(ex);
			}
		}

		#region

		/// <summary>
		/// 접근을 위한 Device TagId 값을 구한다.
		/// </summary>
		/// <param name="sDevName">deviceName</param>
		/// <returns>device tag id</returns>
		private string GetDeviceId(string sDevName)
		{
			// The device is found by cn anywhere under the devices path. No match makes
			// arrDevice[0] throw, which ends the conference import. A match without apatTag
			// returns "", which leaves dev.ref with an empty tag.
			string strSearchFilter = "(&(cn="+EscapeLdapFilterValue(sDevName)+")(objectClass=apocDevice))";
			ArrayList arrDevice = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strSearchFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));
			CLdapEntry oDevNode = (CLdapEntry)arrDevice[0];
			string sDevId = "";
			if(oDevNode.Attributes.ContainsKey("apatTag")) {
				sDevId = ((CAttribute)oDevNode.Attributes["apatTag"]).Value;
			}
			return sDevId;
		}

		/// <summary>
		/// Escapes a value for use inside an LDAP search filter.
		/// </summary>
		/// <param name="sValue">filter value</param>
		/// <returns>escaped value</returns>
		private static string EscapeLdapFilterValue(string sValue)
		{
			// Null comes back as null, and an empty string as empty.
			if (sValue == null)
				return sValue;

			StringBuilder sbEscaped = new StringBuilder();
			// Backslash, "*", "(", ")" and NUL each become a backslash and two hex digits, and
			// other characters pass through, so "a*(b)" becomes "a\2a\28b\29".
			foreach (char c in sValue) {
				switch (c) {
					case '\\':
						sbEscaped.Append("\\5c");
						break;
					case '*':
						sbEscaped.Append("\\2a");
						break;
					case '(':
						sbEscaped.Append("\\28");
						break;
					case ')':
						sbEscaped.Append("\\29");
						break;
					case '\0':
						sbEscaped.Append("\\00");
						break;
					default:
						sbEscaped.Append(c);
						break;
				}
			}
			return sbEscaped.ToString();
		}
		#endregion

		#region

		/// <summary>
		/// Constant value : about conference rooms
		/// </summary>
		public const string CONFERENCE_ROOMS = "conference";

		/// <summary>
		/// Constant value : about MCU
		/// </summary>
		public const string MCUS = "mcu";

		/// <summary>
		/// Constant value : Ad-Hoc Conference Default
		/// </summary>
		public const string CONFERENCE_DEFAULT = "Ad-Hoc Defaults";

		/// <summary>
		/// Constant value : Default value
		/// </summary>
		public const string DEFAUT = "default";

		#endregion

		#region

		/// <summary>
		/// Set once by the constructor; its DS, cast to DServer, supplies the LDAP connection for
		/// every lookup and create.
		/// </summary>
		private MenuNode m_oServerNode = null;
		
		/// <summary>
		/// Set at the start of each import; it holds the lookup tables and receives progress and
		/// error reports.
		/// </summary>
		private ExcelExportImport m_oFrm;
		
		#endregion
	}
}
