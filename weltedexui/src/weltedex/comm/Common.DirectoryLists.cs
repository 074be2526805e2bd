/*
 * Static helpers on the partial Common class that read and change directory entries through
 * CManager searches. They return the results as Hashtables or ArrayLists keyed by tag, cn or DN,
 * and add small string helpers for dial patterns, domains, file paths and base64. The removal
 * methods walk a subtree depth first, deleting children before their container, and unlink users
 * from groups and phone numbers before sending presence notices through SendPsNotify. The polling
 * helpers query a daemon status once a second, through an HTTP CLI socket or an SSCP provider,
 * until it matches or a counter runs out. The list readers handle failure in two ways: some
 * rethrow, and others log through DebugView and return what they built so far.
 */
using System;
using System.Collections;
using System.Text;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.search;
using weltedex.debug;

namespace weltedex.comm
{
	/// <summary>
	/// Common에 대한 요약 설명입니다.
	/// </summary>
	public partial class Common
	{
		/// <summary>
		/// Accepts a dial-pattern style string. Before any '.', only digits, '*', '#', '!', 'A' to
		/// 'D' and '%' followed by two digits are allowed; once a '.' is seen, only further dots or
		/// a final 'T' are accepted. Examples: "12*#" and "12.T" give true, while "12.3" and "T5"
		/// give false. An empty string skips both loops and returns true.
		/// </summary>
		public static bool IsExpandedValidString(string sPattern)
		{
			// Set to 1 by the first '.'. Every digit, symbol or '%' group after that point makes
			// the method return false.
			int m_isDot = 0;
			try
			{
				// 숫자 or # 이면.
				for(int i=0; i<sPattern.Length; i++)
				{
					// The inner while advances i itself and runs to the end of the string, so the
					// outer for loop makes a single pass. Each branch must either advance i or
					// return, otherwise this loop would never end.
					while(sPattern.Length>i)
					{
						if ((sPattern[i] >= (char)0x30 && sPattern[i] <= (char)0x39) || sPattern[i] == '*' || sPattern[i] == '#')
						{
							// A digit or symbol after the dot is rejected, so "1.2" fails while
							// "1." passes.
							if(m_isDot == 1) return false;
							else i++;
						}
						else if(sPattern[i] == '!' || (sPattern[i] >= 'A' && sPattern[i] <= 'D'))
						{
							if(m_isDot == 1) return false;
							else i++;
						}
						else if(sPattern[i] == '.')
						{
							// dot이 하나인지 확인해야 한다.
							m_isDot = 1;
							// 한자리 더 증가시킴.
							i++;
						}
						else if(sPattern[i] == 'T')
						{
							// T가 마지막에 붙어야 한다.
							if(sPattern.Length == i + 1) return true;
							else return false;
						}
						else if(sPattern[i] == '%')
						{
							// '%' groups are accepted only before the dot.
							if(m_isDot == 1) return false;
							
							// 2자리 체크해야 된다. (mac address)
							if(i + 2 >= sPattern.Length) return false;

							// Both following characters must be digits and not both '0'. "%05"
							// advances i by 3 and continues, while "%00" or "%5x" returns false.
							// The length check above keeps i+2 in range, so "%1" at the end
							// returns false instead of throwing.
							if((sPattern[i+1] >= '0' && sPattern[i+1] <= '9') && 
								(sPattern[i+2] >= '0' && sPattern[i+2] <= '9')
								&& (sPattern[i+1] != '0' || sPattern[i+2] != '0'))
								i = i + 3;
							else return false;
						}
						else
							return false;
					}
				}
			}
			catch(Exception e)
			{
				// A null pattern fails on Length inside the try and ends up here; the stack trace
				// is logged and the same exception is rethrown to the caller.
				DebugView.Debug.println(e.StackTrace.ToString());
				throw e;
			}
			return true;
		}
		
		/// <summary>
		/// Returns true when at least one entry under PATH_TERMINAL has a uid equal to the given
		/// id. The id is escaped so that filter characters in it match literally instead of
		/// changing the filter.
		/// </summary>
		public static bool IsInUseTerminalUserId(CManager oLdap,string sUserId)
		{
			try
			{
				string sFilter = "(uid="+EscapeLdapFilterValue(sUserId)+")";
                ArrayList oResults = oLdap.searchDirectory(sFilter, PATH_TERMINAL);
                if(oResults.Count>0)
					return true;
				else
					return false;
			}
			catch(Exception e)
			{
				throw e;
			}
        }		
		/// <summary>
		/// Polls the slapd status command through the HTTP CLI once a second until its first result
		/// line equals sType followed by a newline. i counts milliseconds waited: the check sees 0,
		/// 1000 and so on, and gives up at 121000. That allows at most 122 queries and 121
		/// one-second sleeps, about two minutes, before false is returned, and the calling thread
		/// is blocked the whole time.
		/// </summary>
		public static bool CheckSlapdStatus(http.CSocketMgr oSocket, String sType)
		{
			try
			{
				ArrayList oResult = null;
				String sResult = "";
				String sStatus = sType+"\n";
				int i = 0;
				do
				{
					oResult = oSocket.SendHttpCli("/configure/ldap//slapd-stat");
					// If the command returns no lines, sResult keeps the previous reply (empty at
					// first), so an empty answer counts as a mismatch and the loop waits again.
					if(oResult.Count>0) sResult = (String)oResult[0];
					if(sResult.CompareTo(sStatus) == 0) 
					{
						return true;
					}
					else
					{
						if(i>120000) return false;
						i += 1000;
						System.Threading.Thread.Sleep(1000);
					}
				}while(true);
			}
			catch(Exception e)
			{						
				throw e;
			}
		}

		/// <summary>
		/// Sends "con t", "ldap", "slapd-stat" through the SSCP provider and waits for the first
		/// result text to be "1". The same millisecond counter stops after the check at 31000,
		/// giving at most 32 queries and 31 seconds of sleeping before false is returned.
		/// </summary>
		public static bool isSlapdStarted(weltedex.sscp.provider.SscpProvider oProvider)
		{
			try
			{
				// Starts as "0" so that an empty ResultText on the first try reads as not started;
				// later empty replies keep the last value.
				string strResult = "0";
				int i=0;
				do{
                    string[] strCommand = new string[] { "con t","ldap","slapd-stat" };
                    weltedex.sscp.manager.SscpCliResult oResult = (weltedex.sscp.manager.SscpCliResult)oProvider.sendCli(strCommand);
					if(oResult.ResultText.Length>0) strResult = oResult.ResultText[0].ToString();
					if(strResult.CompareTo("1") == 0) {
						return true;
					}
					else
					{
						if(i>30000) return false;
						i += 1000;
						System.Threading.Thread.Sleep(1000);
					}
				}while(true);
			}
			catch(Exception e)
			{						
				throw e;
			}
		}

		/// <summary>
		/// Mirror of isSlapdStarted that waits for "0" instead of "1", with the same 32-query
		/// limit. strResult starts at "1" so an empty reply reads as still running.
		/// </summary>
		public static bool isSlapdStopped(weltedex.sscp.provider.SscpProvider oProvider)
		{
			try
			{
				string strResult = "1";
				int i=0;
				do{
					string[] strCommand = new string[3] {"con t","ldap","slapd-stat"};
					weltedex.sscp.manager.SscpCliResult oResult = (weltedex.sscp.manager.SscpCliResult)oProvider.sendCli(strCommand); 
					if(oResult.ResultText.Length>0) strResult = oResult.ResultText[0].ToString();
					if(strResult.CompareTo("0") == 0) 
					{
						return true;
					}
					else
					{
						if(i>30000) return false;
						i += 1000;
						System.Threading.Thread.Sleep(1000);
					}
				}while(true);
			}
			catch(Exception e)
			{						
				throw e;
			}
		}

		/// <summary>
		/// Same polling as CheckSlapdStatus against the slurpd-stat command, with the same
		/// two-minute limit and the newline appended to sType before comparing.
		/// </summary>
		public static bool CheckSlurpdStatus(http.CSocketMgr oSocket, String sType)
		{
			try
			{
				ArrayList oResult = null;
				String sResult = "";
				String sStatus = sType+"\n";
				int i = 0;
				do
				{
					oResult = oSocket.SendHttpCli("/configure/ldap//slurpd-stat");
					if(oResult.Count>0) sResult = (String)oResult[0];
					if(sResult.CompareTo(sStatus) == 0) 
					{
						return true;
					}
					else
					{
						if(i>120000) return false;
						i += 1000;
						System.Threading.Thread.Sleep(1000);
					}
				}while(true);
			}
			catch(Exception e)
			{						
				throw e;
			}
		}
		
		// 만약에 dc=minetor,dc=com 였다면, minetor.com을 리턴
		public static string GetDomainFromLdapDomain(string sLdapDomain)
		{
			string[] aryInformation;
			StringBuilder sDomain = new StringBuilder();
			aryInformation = sLdapDomain.Split(',');
			for(int i = 0 ; i < aryInformation.Length ; i++)
			{
				if(sDomain.Length > 0)
				{
					sDomain.Append('.');
				}
				// Each comma-separated component contributes the text after its first '=', and the
				// parts are joined with dots, so "dc=a,dc=b" becomes "a.b". A component without
				// '=', including an empty input, makes index 1 throw IndexOutOfRangeException,
				// which is not caught here.
				sDomain.Append(aryInformation[i].Split('=')[1]);
			}
			
			return sDomain.ToString();
		}
		
		// uid=admin1,dc=examplecom 와 같은 도메인 패스를 인자로 넘겨주면, examplecom을 파싱하여 없으면 minetor 을 리턴.
		public static string GetDomainName(string sDomainDn)
		{
			string[] aryInformation, temp;
			// Only the first component is read, so "uid=admin1,dc=examplecom" yields "admin1".
			// Split always returns at least one element, so the fixed fallback name is returned
			// only when that first component has no '='.
			aryInformation = sDomainDn.Split(',');
			if(aryInformation.Length>0)
			{
				temp = aryInformation[0].Split('=');
				if(temp.Length>1)
				{
					return temp[1];
				}
			}
            return "minetor";
		}
		// Function		: GetDirectoryPathFromFilePath
		public static string GetDirectoryPathFromFilePath(string sFilePath)
		{
            string[] aryInformation;
			StringBuilder sDirectoryPath = new StringBuilder();

			// Splits on backslash and rejoins every segment but the last. "C:\a\b.txt" gives
			// "C:\a", a name with no backslash gives "", and "C:\a\" gives "C:\a".
			aryInformation = sFilePath.Split('\\');
			for(int i = 0 ; i < aryInformation.Length - 1 ; i++)
			{
				if(i > 0)
				{
					sDirectoryPath.Append('\\');
				}
				sDirectoryPath.Append(aryInformation[i]);
			}

			return sDirectoryPath.ToString();
		}

		/// <summary>
		/// Builds a cn to "sn givenName" table for every cmocUser under PATH_USERS. An entry with
		/// only givenName gets a leading space, and one without cn is stored under "" (once).
		/// </summary>
		public static Hashtable GetUserList(CManager oLdap)
		{
			Hashtable oUserList = new Hashtable();
			try
			{
                ArrayList oResults = oLdap.searchAllDirectory("(objectClass=cmocUser)", PATH_USERS);

				String sUserName="";
				String sFullName="";
				for(int i = 0 ; i < oResults.Count ; i++)
				{
                    CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					if(oLdapEntry.Attributes.ContainsKey("cn"))
					{
						sUserName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					}
					if(oLdapEntry.Attributes.ContainsKey("sn"))
					{
						sFullName = ((CAttribute)oLdapEntry.Attributes["sn"]).Value;
					}
					if(oLdapEntry.Attributes.ContainsKey("givenName"))
					{
						// givenName(이름)이 sn에 있는 성 뒤에 온다.
						sFullName += " ";
						sFullName += ((CAttribute)oLdapEntry.Attributes["givenName"]).Value;
					}
					// A second user with the same cn makes Add throw. The exception is swallowed,
					// so the first entry seen keeps the key and the scan goes on.
					try
					{
						oUserList.Add(sUserName, sFullName);
					}
					catch(Exception) {}
					// Reset so values from this entry cannot carry into the next one, which might
					// lack cn, sn or givenName.
					sUserName = "";
					sFullName = "";
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return oUserList;
		}
		/// <summary>
		/// Keys each user entry by its DN. Duplicate DNs are dropped silently, and a failed search
		/// is only logged, so callers get an empty or partial table instead of an exception.
		/// </summary>
		public static Hashtable GetUserEntryList(CManager oLdap)
		{
			Hashtable oUserList = new Hashtable();
			try
			{
                ArrayList oResults = oLdap.searchAllDirectory("(objectClass=cmocUser)", PATH_USERS);

				for(int i = 0 ; i < oResults.Count ; i++)
				{
                    CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					try
					{
						oUserList.Add(oLdapEntry.getDn(), oLdapEntry);
					}
					catch(Exception) {}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return oUserList;
		}

		//AD2000 할 때 DAS에서 username이 오면 RPS에서 전달 받은 cn값(20060119)
		public static Hashtable GetUserEntryListForCn(CManager oLdap)
		{
			Hashtable oUserList = new Hashtable();
			try
			{
				// Declared outside the loop and not reset, so an entry without cn is offered under
				// the previous entry's cn. Add then throws on that duplicate and the entry is
				// skipped; for the first entry, it is stored under "".
				string sUserName = "";
				ArrayList oResults = oLdap.searchAllDirectory("(objectClass=cmocUser)", PATH_USERS);
				
				for(int i = 0 ; i < oResults.Count ; i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					try
					{
						if(oLdapEntry.Attributes.ContainsKey("cn"))
						{
							sUserName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
						}

						oUserList.Add(sUserName, oLdapEntry);
					}
					catch(Exception) {}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return oUserList;
		}

		public static Hashtable GetDeviceEntryList(CManager oLdap)
		{
			Hashtable oDeviceList = new Hashtable();
			try
			{
				// Builds
				// "(&(|(objectClass=cmocDevice)(objectClass=apocDevice))(|(apatModelT=a)(apatModelT=b)(apatModelT=c)(apatModelT=d)))",
				// with the four model numbers taken from the ModelType values below.
				StringBuilder sFilter = new StringBuilder();
                // AD200 단말
                sFilter.Append("(&");
				sFilter.Append("(|(objectClass=cmocDevice)(objectClass=apocDevice))");          
                sFilter.Append("(|(apatModelT=" + (int)ModelType.ipSeries);
                sFilter.Append(")(apatModelT=" + (int)ModelType.cmIpVoice);
                sFilter.Append(")(apatModelT=" + (int)ModelType.AD300PST);
                sFilter.Append(")(apatModelT=" + (int)ModelType.AD200AST + "))");
                sFilter.Append(")");
                
                ArrayList oResults = oLdap.searchAllDirectory(sFilter.ToString(), PATH_DEVICES);
                for(int i = 0 ; i < oResults.Count ; i++)
				{
                    CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					// Every value of cmatTerminalRef becomes its own key pointing at the same
					// device entry, so a device with two terminal refs appears twice. Any
					// exception here, including a repeated ref, is not caught per entry: it ends
					// the whole scan, and the partially filled table is returned after logging.
					ArrayList oTerminalRefValues = ((CAttribute)oLdapEntry.Attributes["cmatTerminalRef"]).getValues();
					for(int j=0;j<oTerminalRefValues.Count;j++)
						oDeviceList.Add(oTerminalRefValues[j].ToString(), oLdapEntry);
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return oDeviceList;
		}
		
		public static Hashtable GetTerminalEntryList(CManager oLdap)
		{
			Hashtable oTerminalList = new Hashtable();
			try
			{
				// Matches cmocTerminal entries whose cmatTerminalT is one of four terminal types.
				// Results are keyed by DN, and as in GetDeviceEntryList, any failure stops the
				// scan and returns what was collected.
				StringBuilder sFilter = new StringBuilder();
				// ad200 단말 등록 22900
                sFilter.Append("(&");
				sFilter.Append("(objectClass=cmocTerminal)");
				sFilter.Append("(|(cmatTerminalT=" + (int)TerminalType.SIP);
				sFilter.Append(")(cmatTerminalT=" + (int)TerminalType.VOICE_SIP_FXS);
				sFilter.Append(")(cmatTerminalT=" + (int)TerminalType.VOICE_SIP_FXO);
				sFilter.Append(")(cmatTerminalT=" + (int)TerminalType.TRUNK + "))");    
                sFilter.Append(")");
                ArrayList oResults = oLdap.searchDirectory(sFilter.ToString(), PATH_TERMINAL);
                
                for(int i = 0 ; i < oResults.Count ; i++)
				{
                    CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					oTerminalList.Add(oLdapEntry.getDn(), oLdapEntry);
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return oTerminalList;
		}
		
		public static Hashtable GetCallClassList(CManager oLdap)
		{
			Hashtable oCallClassList = new Hashtable();
			try
			{
				ArrayList oResults = oLdap.searchAllDirectory("(objectClass=cmocCallClass)", PATH_CALLCLASSES);
                String sCode = "";
				String sName = "";
				for(int i = 0 ; i < oResults.Count ; i++)
				{
                    CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
						
					if(oLdapEntry.Attributes.ContainsKey("cmatTag"))
					{
						sCode = ((CAttribute)oLdapEntry.Attributes["cmatTag"]).Value;
					}
					if(oLdapEntry.Attributes.ContainsKey("cn"))
					{
						sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					}

					// Entries without a cmatTag, or with an empty one, are skipped. A duplicate
					// tag makes Add throw, and since this method rethrows, the caller gets the
					// exception and no table.
					if(sCode.CompareTo("") != 0)
					{
						oCallClassList.Add(sCode, sName);
					}

					sCode = "";
					sName = "";
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return oCallClassList;
		}
		 
		/// <summary>
		/// Deletes a user in a fixed order: unlink from groups, unlink from phone numbers, delete
		/// the entry, recount, then notify presence. Any exception outside the per-group and
		/// per-number catches stops the sequence and is rethrown, so later steps may not run.
		/// </summary>
		public static void RemoveUserEntry(MenuNode oServerNode, CLdapEntry oUserEntry)
		{
			try
			{
				string sUserDn = oUserEntry.getDn();

				// The counter is created before anything is deleted, with the parent DN taken
				// after the first comma, so "uid=1111,ou=users,dc=x" gives "ou=users,dc=x".
				OrganizationEntryCounter oCounter = new OrganizationEntryCounter(oServerNode, Function.fUser, OperationMode.omDelete, sUserDn.Substring(sUserDn.IndexOf(',')+1));

				// Group이 유저를 member로 가지고있는지 여부를 체크한다.
				String sFilter = "(&(member="+EscapeLdapFilterValue(oUserEntry.getDn())+")(objectClass=groupOfNames))";
                // Group membership is removed before the user entry is deleted so that
                // groupOfNames entries do not keep a member value for a DN that no longer exists.
                // A failure on one group is logged, and the remaining groups are still processed.
                ArrayList oResults = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(sFilter, PATH_USERS);
                for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oGroupEntry = (CLdapEntry)oResults[i];
					try
					{
						// Group에서 해당 사용자를 삭제한다.
						((DServer)oServerNode.DS).Ldap.removeOneProperty(oGroupEntry.getDn(), "member", oUserEntry.getDn());
					}
					catch(Exception e)
					{
						DebugView.Debug.println(e.ToString());
					}
				}
				
				// cn is read without a ContainsKey check; its value is the one removed from
				// cmatuid on each phone number entry.
				String sUIValue = ((CAttribute)oUserEntry.Attributes["cn"]).Value;
				if(oUserEntry.Attributes.ContainsKey("cmatAddressId"))
				{
					// For each address id, the phone number entry's DN is "cmatTag=<id>," followed
					// by PATH_PHONE_NUM. Both the cmatuid and apatUserRef links to this user are
					// removed, and a failure on one number is traced and skipped.
					ArrayList oPhoneIDs = ((CAttribute)oUserEntry.Attributes["cmatAddressId"]).getValues();
					for(int i=0;i<oPhoneIDs.Count;i++)
					{
						try
						{
							((DServer)oServerNode.DS).Ldap.removeOneProperty("cmatTag="+ oPhoneIDs[i].ToString() + "," + PATH_PHONE_NUM, "cmatuid", sUIValue);
							((DServer)oServerNode.DS).Ldap.removeOneProperty("cmatTag="+ oPhoneIDs[i].ToString() + "," + PATH_PHONE_NUM, "apatUserRef", oUserEntry.getDn());
						}
						catch(Exception e)
						{
							System.Diagnostics.Trace.WriteLine(e.ToString());
						}
					}
				}

				((DServer)oServerNode.DS).Ldap.deleteEntry(oUserEntry.getDn());

				// Runs after deleteEntry so the recount sees the user already gone.
				oCounter.UpdateCountInfo();
			
				// The address-book notice carries the deleted user's DN. A second notice for the
				// presence group is sent only if the entry had msatPresGroupId.
				SendPsNotify(oServerNode, "/configure/presence//address-book/update/" + oUserEntry.getDn());//uid=1111,ou=users,dc=minetor,dc=com
				// uid=1111,ou=users,dc=minetor,dc=com의 엔트리에 presence group이 설정만 되어 잇을 경우 상태를 변경시킨 후 RPS에 통보한다.
				if(oUserEntry.Attributes.ContainsKey("msatPresGroupId"))
				{
					string strPresGroupId = ((CAttribute)oUserEntry.Attributes["msatPresGroupId"]).Value;
					SendPsNotify(oServerNode, "/configure/presence//presencegroup/update/" + strPresGroupId);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		
		// UMS의 User 일 경우에 사용
		public static void RemoveOuGroupEntrys(MenuNode oServerNode, string sFullPath)
		{
			try
			{
                // Lists the entries found under sFullPath and removes each by type. Users go
                // through RemoveUserEntry, devices through the DeviceFactory call matching their
                // model type, and OU or group entries by recursing into them. The container itself
                // is deleted only after all its children are handled, since an LDAP entry that
                // still has children cannot be deleted.
                ArrayList oResults = ((DServer)oServerNode.DS).Ldap.searchDirectory("(objectClass=*)", sFullPath);
                for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];				
					if(oLdapEntry.getEntryType() == EntryType.USER)
					{
						RemoveUserEntry(oServerNode, oLdapEntry);
					}
					else if(oLdapEntry.getEntryType() == EntryType.DEVICE)
					{
						// apatModelT is parsed as an integer and cast to ModelType. A missing or
						// non-numeric value throws and aborts the whole removal, with the
						// exception rethrown.
						ModelType type = (ModelType)Int32.Parse(((CAttribute)oLdapEntry.Attributes["apatModelT"]).Value);
						if(type == ModelType.TRUNK)
						{
							DeviceFactory.RemoveTrunk(oServerNode, oLdapEntry);
						}
						else if(type == ModelType.GATEKEEPER)
						{
							DeviceFactory.RemoveGatekeeper(oServerNode, oLdapEntry);
						}
                        else if(type == ModelType.MEDIASERVER)
                        {
                            DeviceFactory.RemoveProxyServer(oServerNode, oLdapEntry);
                        }
                        else if(type == ModelType.FTPSERVER)
                        {
                            DeviceFactory.RemoveAutoUpgradeServer(oServerNode, oLdapEntry);
                        }
                        else if (type == ModelType.BROADCASTINGSERVER)
                        {
                            DeviceFactory.RemoveBroadcastingServer(oServerNode, oLdapEntry.getDn());
                        }
						else if( type == ModelType.TAPIGW || type == ModelType.SOFTSWITCH || type == ModelType.RPS || type == ModelType.DAS
							|| type == ModelType.CM || type == ModelType.CCS || type == ModelType.AMS || type == ModelType.UMS)
						{
							// The listed server model types share removeServer. Every other model,
							// including numbers that match no case above, falls through to
							// RemoveDevice.
							DeviceFactory.removeServer(oServerNode, oLdapEntry.getDn());
						}
						else
							DeviceFactory.RemoveDevice(oServerNode, oLdapEntry.getDn());
					}
					else if(oLdapEntry.getEntryType() == EntryType.OU)
					{
						RemoveOuGroupEntrys(oServerNode, oLdapEntry.getDn());
					}
					else if(oLdapEntry.getEntryType() == EntryType.GROUP)
					{
						RemoveOuGroupEntrys(oServerNode, oLdapEntry.getDn());
					}
				}
				((DServer)oServerNode.DS).Ldap.deleteEntry(sFullPath);
				//AD2000 - PresenceGroup 설정삭제
				try
				{
					// The presence notices are sent only when the deleted path contains the users
					// subtree string tested here. The group id returned by the lookup is used only
					// when it is non-empty.
					if(sFullPath.IndexOf("ou=users,dc=minetor,dc=com") != -1)
					{
						string strDnPath = GetDnFromPath(sFullPath);
						SendPsNotify(oServerNode, "/configure/presence//address-book/update/" + strDnPath);
						string strOUpresGroupID = GetPresenceGroupId(oServerNode, strDnPath);
						if(strOUpresGroupID.CompareTo("") != 0)
						{
							SendPsNotify(oServerNode, "/configure/presence//presencegroup/update/" + strOUpresGroupID);
						}
					}
				}
				catch(Exception e)
				{
					throw e;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		// UMS의 User, Device 에 Voice Authentication등록된 Data를 삭제
		public static void RemoveUmsUserOuEntrys(ref StringBuilder oPhoneIdList, ref int m_nOperateCount, MenuNode oServerNode, string sFullPath)
		{
			try
			{
                // Same depth-first walk as RemoveOuGroupEntrys but limited to users and OUs. Other
                // entry types under the path are not removed by this method before the container
                // delete is attempted.
                ArrayList oResults = ((DServer)oServerNode.DS).Ldap.searchDirectory("(objectClass=*)", sFullPath);
                for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];				
					if(oLdapEntry.getEntryType() == EntryType.USER)
					{
						// UMS Voice Authentication kill phone number 등록
						if(oLdapEntry.Attributes.ContainsKey("cmatAddressId"))
						{
							ArrayList oValues = ((CAttribute)oLdapEntry.Attributes["cmatAddressId"]).getValues();
							for(int j=0;j<oValues.Count;j++)
							{
								// Both ref parameters accumulate across the recursive calls. For
								// example, two users with ids 10, 11 and 12 leave oPhoneIdList as
								// "10,11,12" and raise m_nOperateCount by 3, on top of whatever
								// the caller passed in.
								m_nOperateCount = m_nOperateCount + 1;
								if(oPhoneIdList.Length > 0)
								{
									oPhoneIdList.Append(",");
								}
								oPhoneIdList.Append(oValues[j].ToString());
							}
						}
		
						RemoveUserEntry(oServerNode, oLdapEntry);
					}
					else if(oLdapEntry.getEntryType() == EntryType.OU)
					{
						RemoveUmsUserOuEntrys(ref oPhoneIdList, ref m_nOperateCount, oServerNode, oLdapEntry.getDn());
					}
				}
				((DServer)oServerNode.DS).Ldap.deleteEntry(sFullPath);
				//AD2000 - PresenceGroup 설정삭제
				try
				{
					if(sFullPath.IndexOf("ou=users,dc=minetor,dc=com") != -1)
					{
						string strDnPath = GetDnFromPath(sFullPath);
						SendPsNotify(oServerNode, "/configure/presence//address-book/update/" + strDnPath);
						string strOUpresGroupID = GetPresenceGroupId(oServerNode, strDnPath);
						if(strOUpresGroupID.CompareTo("") != 0)
						{
							SendPsNotify(oServerNode, "/configure/presence//presencegroup/update/" + strOUpresGroupID);
						}
					}
				}
				catch(Exception e)
				{
					throw e;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		public static void RemoveDefaultAdHoc(CManager oLdap)
		{
			try
			{
                String sFilter = "(&(cmatConferenceT=" + (int)ConferenceType.AD_HOC + ")(objectClass=cmocConference))";
				// Only the first ad-hoc conference found is deleted, and with no match nothing
				// happens. Errors are logged and rethrown.
				ArrayList oResults = oLdap.searchDirectory(sFilter , PATH_CONFERENCE_ROOMS);
				if(oResults.Count > 0)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[0];
					oLdap.deleteEntry(oLdapEntry.getDn());
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
				throw e;
			}
		}

		public static String GetFileName(String sFilePath)
		{
			// Returns the text after the last backslash. "C:\a\b.txt" gives "b.txt", a string
			// without backslashes is returned whole, and a trailing backslash gives "".
			String[] sResult = sFilePath.Split('\\');
			return sResult[sResult.Length-1];
		}

		public string base64Encode(string data)
		{
			try
			{
				byte[] encData_byte = new byte[data.Length];
				// Encodes the UTF-8 bytes of the string, so "hi" becomes "aGk=". Unlike the other
				// helpers, this method and base64Decode are instance members.
				encData_byte = System.Text.Encoding.UTF8.GetBytes(data);
				string encodedData = Convert.ToBase64String(encData_byte);
				return encodedData;
			}
			catch(Exception e)
			{
				// Failures are rethrown as a plain Exception whose message is the prefix joined
				// directly to the original message; the original exception is not kept as an inner
				// exception.
				throw new Exception("Error in base64Encode" + e.Message);
			}
		}

		public string base64Decode(string data)
		{
			try
			{
				System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
				System.Text.Decoder utf8Decode = encoder.GetDecoder();

				// Input that is not valid base64 throws FormatException here and ends up wrapped
				// below. The bytes are then counted and converted as UTF-8, so "aGk=" returns
				// "hi".
				byte[] todecode_byte = Convert.FromBase64String(data);
				int charCount = utf8Decode.GetCharCount(todecode_byte,0,todecode_byte.Length);
				char[] decoded_char = new char[charCount];
				utf8Decode.GetChars(todecode_byte,0,todecode_byte.Length,decoded_char,0);
				string result = new String(decoded_char);
				return result;
			}
			catch(Exception e)
			{
				throw new Exception("Error in base64Decode" + e.Message);
			}
		}

		public static Hashtable GetCmProfileList(CManager oLdap)
		{
			try
			{
				Hashtable oCmProfileList = new Hashtable();
                // Maps apatTag to cn for device entries with apatModelT=1 under PATH_DEVICES, and
                // GetAllCmTerminalList uses this table to name each terminal's owner. A missing
                // attribute or duplicate tag throws and is rethrown.
                ArrayList oResults = oLdap.searchAllDirectory("(&(apatModelT=1)(objectClass=cmocDevice))", PATH_DEVICES);
				string sTag = "";
				string sValue="";
				for(int i=0;i<oResults.Count;i++)
				{
                    CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					sTag = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
					sValue = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					oCmProfileList.Add(sTag, sValue);
				}
				return oCmProfileList;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		public static Hashtable GetAllCmTerminalList(CManager oLdap)
		{
			try
			{
				Hashtable oCmProfileList = GetCmProfileList(oLdap);
				Hashtable oCmTerminalList = new Hashtable();

                // Result keys are the terminals' cmatTag values; a duplicate tag throws and is
                // rethrown.
                string sFilter = "(&(cmatTerminalT=" + (int)TerminalType.CM_KEEPALIVE + ")(objectClass=cmocTerminal))";
                ArrayList oResults = oLdap.searchDirectory(sFilter, PATH_CM_TERMINAL);
				string sTag=""; 
				string sValue="";
				for(int i=0;i<oResults.Count;i++)
				{
					sTag=""; 
					sValue="";
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					sTag = ((CAttribute)oLdapEntry.Attributes["cmatTag"]).Value;
					if(oLdapEntry.Attributes.ContainsKey("cmatOwner"))
					{
						string sOwner = ((CAttribute)oLdapEntry.Attributes["cmatOwner"]).Value;
						// The owner DN is reduced to its RDN value by GetRdnText and
						// GetParsedRdnValue, and that value is looked up among the profile tags.
						// Terminals with no owner or an owner not in the table map to "".
						string sOwnerRef = GetParsedRdnValue(GetRdnText(sOwner));
						if(oCmProfileList.ContainsKey(sOwnerRef))
							sValue = oCmProfileList[sOwnerRef].ToString();
					}
					oCmTerminalList.Add(sTag, sValue);
				}

				return oCmTerminalList;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		public static ArrayList GetCmTerminalDnList(CManager oLdap, string sCmProfileDn)
		{
			ArrayList oCmTerminalDnList = new ArrayList();
			try
			{
				// The profile DN is escaped before going into the cmatOwner filter, so parentheses
				// or '*' in the DN match literally.
				string sFilter = "(&(cmatTerminalT=" + (int)TerminalType.CM_KEEPALIVE + ")(cmatOwner="+EscapeLdapFilterValue(sCmProfileDn)+")(objectClass=cmocTerminal))";
                ArrayList oResults = oLdap.searchDirectory(sFilter, PATH_CM_TERMINAL);
				for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					oCmTerminalDnList.Add(oLdapEntry.getDn());
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return oCmTerminalDnList;
		}

		public static string GetCmKeepaliveTerminalDn(CManager oLdap, string sCmProfileDn)
		{
			string sCmKeepaliveTerminalDn = "";
			try
			{
				// Adds cmatUseKeepAlive=TRUE to the same filter. Only the first match is returned,
				// and "" means none was found.
				string sFilter = "(&(cmatTerminalT=" + (int)TerminalType.CM_KEEPALIVE + ")(cmatOwner="+EscapeLdapFilterValue(sCmProfileDn)+")(cmatUseKeepAlive=TRUE)(objectClass=cmocTerminal))";
                ArrayList oResults = oLdap.searchDirectory(sFilter, PATH_CM_TERMINAL);
				if(oResults.Count>0)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[0];
					sCmKeepaliveTerminalDn = oLdapEntry.getDn();
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return sCmKeepaliveTerminalDn;
		}
		public static Hashtable GetDevicePoolList(CManager oLdap)
		{
			Hashtable oDevicePoolList = new Hashtable();
			try
			{
                ArrayList oResults = oLdap.searchDirectory("(objectClass=cmocDevicePool)", PATH_DEVICE_POOL);
				for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					// Keyed by apatTag, and errors, including a pool missing apatTag or cn, are
					// rethrown. GetDevicePoolArrayList reads the same entries into ListObject
					// pairs but only logs errors.
					string sTag = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
					string sValue = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					oDevicePoolList.Add(sTag, sValue);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return oDevicePoolList;
		}

		public static ArrayList GetDevicePoolArrayList(CManager oLdap)
		{
			ArrayList sDevicePoolList = new ArrayList();
			try
			{
                ArrayList oResults = oLdap.searchDirectory("(objectClass=cmocDevicePool)", PATH_DEVICE_POOL);
				for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					string sTag = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
					string sValue = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					// Keeps search order and repeated tags, unlike the Hashtable version. On
					// error, the list built so far is returned.
					sDevicePoolList.Add(new ListObject(sTag, sValue));
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return sDevicePoolList;
		}

		public static ArrayList GetLocationList(CManager oLdap)
		{
			ArrayList oLocationArrayList = new ArrayList();
			try
			{
                ArrayList oResults = oLdap.searchDirectory("(objectClass=apocLocation)", PATH_LOCATIONS);
				for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					// Same tag and name pairing for locations; a failure ends the loop and returns
					// the partial list.
					string sTag = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
					string sValue = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					oLocationArrayList.Add(new ListObject(sTag, sValue));
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return oLocationArrayList;
		}

		public static ArrayList GetDeviceProfileList(CManager oLdap)
		{
			ArrayList oDeviceProfileList = new ArrayList();
			try
			{
                ArrayList oResults = oLdap.searchDirectory("(objectClass=apocDevProfile)", PATH_DEVPROFILE);
				for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					// Same pairing for device profiles; any failure is logged and the partial list
					// is returned.
					string sTag = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
					string sValue = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					oDeviceProfileList.Add(new ListObject(sTag, sValue));
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return oDeviceProfileList;
		}

		public static ArrayList GetTerminalModelList(CManager oLdap)
		{
			ArrayList oModelList = new ArrayList();
			try
			{
                //AD200단말 추가
                ArrayList oResults = oLdap.searchDirectory("(&(|(apatModelT=" + ((int)ModelType.ipSeries).ToString() + ")(apatModelT=" + ((int)ModelType.cmIpVoice).ToString() + ")(apatModelT=" + ((int)ModelType.AD300PST).ToString() + ")(apatModelT=" + ((int)ModelType.AD200AST).ToString() + "))(objectClass=apocModel))", PATH_DEVICE_MODEL);
				// Models are matched on the same four apatModelT values as GetDeviceEntryList, and
				// each ListObject uses the model's DN as its tag instead of apatTag.
				for(int i=0;i<oResults.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
					string sTag = oLdapEntry.getDn();
					string sValue = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					oModelList.Add(new ListObject(sTag, sValue));
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return oModelList;
		}

		public static Hashtable GetAddressPoolList(CManager oLdap)
		{
			Hashtable oAddressPoolList = new Hashtable();
            // The search sits outside any try, so a failed search propagates to the caller.
            // Per-entry failures, such as a repeated cmatTag or a second entry without one (stored
            // as ""), are logged and that entry is skipped.
            ArrayList oResults = oLdap.searchDirectory("(objectClass=cmocAddressPool)", PATH_MEDIA_ADDRESSPOOL);
			for(int i=0;i<oResults.Count;i++)
			{
				CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
				string sID = "";
				string sName = "";
				try
				{
					if(oLdapEntry.Attributes.ContainsKey("cmatTag"))
					{
						sID = ((CAttribute)oLdapEntry.Attributes["cmatTag"]).Value;
					}
					if(oLdapEntry.Attributes.ContainsKey("cn"))
					{
						sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					}
					oAddressPoolList.Add(sID, sName);
				}
				catch(Exception e)
				{
					DebugView.Debug.println(e.ToString());
				}
			}
			return oAddressPoolList;
		}

		public static Hashtable GetPhoneNumberHash(CManager oLdap)
		{
			Hashtable phoneHash = new Hashtable();
			// Maps each address's cmatTag to its cmatAddressString with the same per-entry
			// handling: a repeated tag is logged and skipped, keeping the first, while a failed
			// search propagates.
			ArrayList oResults = oLdap.searchDirectory("(objectClass=cmocAddress)", PATH_ADDRESSES);
			for(int i=0;i<oResults.Count;i++)
			{
				CLdapEntry oLdapEntry = (CLdapEntry)oResults[i];
				string sID = "";
				string sName = "";
				try
				{
					if(oLdapEntry.Attributes.ContainsKey("cmatTag"))
					{
						sID = ((CAttribute)oLdapEntry.Attributes["cmatTag"]).Value;
					}
					if(oLdapEntry.Attributes.ContainsKey("cmatAddressString"))
					{
						sName = ((CAttribute)oLdapEntry.Attributes["cmatAddressString"]).Value;
					}
					phoneHash.Add(sID, sName);
				}
				catch(Exception e)
				{
					DebugView.Debug.println(e.ToString());
				}
			}
			return phoneHash;
		}

	}
}
