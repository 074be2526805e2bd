/*
 * Keeps counters on LDAP container entries for users, devices, terminals, addresses, locations and
 * malicious-call filters: apatTotalCount, apatEntryCount and apatCurrentMaxId. The loading
 * constructors read these values for the chosen Function and mark each container by setting
 * apatIsUpdateFlag to TRUE. If a container's flag is already TRUE, Retry polls it; if the flag is
 * missing, Synchronize recounts the container from the directory. After the caller adds or removes
 * an entry, UpdateCountInfo or UpdateTerminalOnlyCount writes the adjusted values and sets the
 * flag back to FALSE, so the load and the update belong in that order on one instance. Search
 * limits are switched off around each batch of LDAP work and switched back on in finally blocks.
 */
using System;
using System.Collections;

using weltedex.ldap;
using weltedex.ui;
using weltedex.debug;

namespace weltedex.ui.search
{
	/// <summary>
	/// OrganizationCounter에 대한 요약 설명입니다.
	/// </summary>
	public class OrganizationEntryCounter
	{
		/// <summary>
		/// Every LDAP call in this class goes through this node's DS, cast to comm.DServer at each
		/// use.
		/// </summary>
		private share.MenuNode m_oServerNode;

		/// <summary>
		/// Add raises the counts and the max id by one in UpdateCountInfo; any other mode lowers
		/// the counts by one and writes no max id.
		/// </summary>
		private OperationMode enOperationMode = OperationMode.omAdd;
		/// <summary>
		/// Picks the container family that every method works on. A value outside the five handled
		/// ones makes load, sync and update write nothing.
		/// </summary>
		private Function enFunction = Function.fUser; ///< 사용자단말 , 단말 관리에 사용된다. 사용자단말 인지 단말인지 구별요 

		/// <summary>
		/// Compared with the function's root path. If equal, the root also carries the entry count;
		/// otherwise this OU gets its own entry count and lock flag. It must be non-null, because
		/// CompareTo is called on it.
		/// </summary>
		private string m_sOrgDn = "";		///< 기존에 존재하는 조직Ou의 DN을 저장한다.

		/// <summary>
		/// Read from the root's apatTotalCount; for users and devices Synchronize counts every
		/// entry the subtree search returns.
		/// </summary>
		private int m_nTotalCount = 0;
		/// <summary>
		/// Starts as the root's apatEntryCount and is replaced by the OU's own value when m_sOrgDn
		/// is not the root.
		/// </summary>
		private int m_nEntryCount = 0;
		/// <summary>
		/// Highest tag recorded on the root; on add, UpdateCountInfo stores this plus one.
		/// </summary>
		private int m_nCurrentMaxId = 0;
		/// <summary>
		/// Highest cmatTag under the terminals container, loaded only when adding with
		/// m_bTerminalUpdate set.
		/// </summary>
		private int m_nTerminalMaxId = 0;
		/// <summary>
		/// When true, address, location and malicious updates write only the max id and the flag,
		/// and leave apatTotalCount as stored.
		/// </summary>
		private bool m_bTagIdUpdateOnly = false;
		/// <summary>
		/// When false, the terminals container is neither locked during load nor written by
		/// UpdateCountInfo.
		/// </summary>
		private bool m_bTerminalUpdate = true;

		/// <summary>
		/// Reads nothing from LDAP and sets no flag: counters stay 0, the mode stays omAdd and
		/// m_sOrgDn stays empty.
		/// </summary>
		public OrganizationEntryCounter(share.MenuNode oServerNode, Function oFunc)
		{
			enFunction = oFunc;
			m_oServerNode= oServerNode;
		}

		/// <summary>
		/// 조직 추가 : 조직 사용자 단말 , 사용자단말, 단말 추가 등..
		/// </summary>
		/// <param name="oFunc">사용자 단말 , 단말 </param>
		/// <param name="oOperMode"> 추가 삭제 이동, 동기화</param>
		/// <param name="sOrgDn">동작 원본조직</param>
		public OrganizationEntryCounter(share.MenuNode oServerNode, Function oFunc, OperationMode oOperMode,string sOrgDn): this(oServerNode, oFunc, oOperMode, sOrgDn, false){}

		/// <summary>
		/// Defaults IsTerminalUpdate to true, so a terminal add also locks and updates the
		/// terminals container.
		/// </summary>
		public OrganizationEntryCounter(share.MenuNode oServerNode, Function oFunc, OperationMode oOperMode,string sOrgDn, bool IsTagIdUpdateOnly): this(oServerNode, oFunc, oOperMode, sOrgDn, IsTagIdUpdateOnly, true) {}
            
		/// <summary>
		/// Loads the counters at once and leaves every container it touched flagged TRUE. Load
		/// errors propagate to the caller after search limits are re-enabled.
		/// </summary>
		public OrganizationEntryCounter(share.MenuNode oServerNode, Function oFunc, OperationMode oOperMode, string sOrgDn, bool IsTagIdUpdateOnly, bool IsTerminalUpdate)
		{
			m_oServerNode = oServerNode;

			enFunction = oFunc;
			enOperationMode = oOperMode;
			m_sOrgDn = sOrgDn;
			m_bTagIdUpdateOnly = IsTagIdUpdateOnly;
			m_bTerminalUpdate = IsTerminalUpdate;

			try
			{
                (m_oServerNode.DS as comm.DServer).Ldap.SearchLimitEnable(false);
                LoadOu();
			}
			catch(Exception oExp)
			{
				throw oExp;
			}
			finally
			{
                (m_oServerNode.DS as comm.DServer).Ldap.SearchLimitEnable(true);
			}
		}

		/// <summary>
		/// Only changes where later writes go. Counters loaded from the previous OU are not reread,
		/// and the new OU is not flagged.
		/// </summary>
		public void SetOuDn(string sOrgDn)
		{
			m_sOrgDn = sOrgDn;
		}

		/// <summary>
		/// 첫 호출시 Count 로딩
		/// </summary>
		private void LoadOu()
		{
			try
			{
				// An unlisted Function loads nothing, so all counters stay at their current
				// values.
				if(enFunction == Function.fUser)
				{
					SearchUser();
				}
				else if(enFunction == Function.fTerminal)
				{
					SearchTerminal();
				}
				else if(enFunction == Function.fAddress)
				{
					SearchAddress();
				}
				else if(enFunction == Function.fLocation)
				{
					SearchLocation();
				}
				else if(enFunction == Function.fMalicious)
				{
					SearchMalicious();
				}
			}
			catch(Exception oExp)
			{
				throw oExp;
			}
		}

		/// <summary>
		/// Writes apatIsUpdateFlag TRUE on sDn. A failed write is only logged, so loading continues
		/// without the marker.
		/// </summary>
		private void SetLockOrg(string sDn)
		{
			try
			{
				Hashtable oAttrs = new Hashtable();
				oAttrs.Add("apatIsUpdateFlag", "TRUE");
                (m_oServerNode.DS as comm.DServer).Ldap.setProperty(sDn, oAttrs);
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
			}
		}

		/// <summary>
		/// Reads sDn's flag up to three times and sleeps one second after each read that does not
		/// return FALSE, so it waits about three seconds at most. If the flag was last seen with
		/// any value other than FALSE, it recounts with Synchronize and does not set the flag. If
		/// FALSE appears, or the attribute is never present, it sets the flag through SetLockOrg.
		/// </summary>
		private void Retry(string sDn)
		{
			int count =0;
			bool bFlag = false;
			try
			{
				while(count<3)
				{
                    Hashtable oAttrs = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(sDn);
					if(oAttrs.ContainsKey("apatIsUpdateFlag"))
					{
						string sValue = ((CAttribute)oAttrs["apatIsUpdateFlag"]).Value;
						if(sValue.CompareTo("FALSE")==0)
						{
							bFlag = false;
							break;
						}
						else
						{
							bFlag = true;
						}
					}

					count++;
					System.Threading.Thread.Sleep(1000);
				}

				if(bFlag)
				{
					Synchronize(sDn);
				}
				else
				{
					SetLockOrg(sDn);
				}
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
				// The loaders also log and rethrow, so the error reaches the constructor's caller.
				throw oExp;
			}
		}

		/// <summary>
		/// Recounts container sDn from the directory, writes the results with setPropertyMultiValue
		/// and copies them into the fields; enFunction and the root that sDn matches decide which
		/// counters are computed. Any exception, including int.Parse on a missing or non-numeric
		/// tag, is logged and swallowed, and the fields keep their earlier values. apatIsUpdateFlag
		/// is never touched here.
		/// </summary>
		private void Synchronize(string sDn)
		{
			try
			{
				Hashtable attrs = new Hashtable();
				if(enFunction == Function.fUser)
				{				
					// At the users root, the total is every cmocUser returned. The entry count
					// covers only entries whose parent DN, the text after the first comma, equals
					// the root. Example: cn=a,<root> counts in both; cn=b,ou=x,<root> counts only
					// in the total.
					if(comm.Common.PATH_USERS.CompareTo(sDn) == 0)
					{
						//하위 ou 포함 검색
						int nEntryCount = 0;
                        ArrayList oEntries = (m_oServerNode.DS as comm.DServer).Ldap.searchAllDirectory("(objectClass=cmocUser)", comm.Common.PATH_USERS);

						for(int i =0;i<oEntries.Count;i++)
						{
							CLdapEntry oEntry = (CLdapEntry)oEntries[i];
							string sDn1 = oEntry.getDn().Substring(oEntry.getDn().IndexOf(',')+1);
							if(sDn1.CompareTo(sDn)==0)
							{
								nEntryCount++;
							}
						}

						attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", oEntries.Count.ToString(), false));
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", nEntryCount.ToString(), false));

                        (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(sDn, attrs);
						m_nTotalCount = oEntries.Count;
						m_nEntryCount = nEntryCount;
					}
					else
					{
						// For an OU whose DN contains PATH_USERS, only apatEntryCount is written,
						// taken from the size of the searchDirectory result. DNs outside users
						// change nothing.
						if(sDn.IndexOf(comm.Common.PATH_USERS) != -1)
						{
                            ArrayList oEntries = (m_oServerNode.DS as comm.DServer).Ldap.searchDirectory("(objectClass=cmocUser)", sDn);
							attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", oEntries.Count.ToString(), false));

                            (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(sDn, attrs);
							m_nEntryCount = oEntries.Count;
						}
					}
				}
				else if(enFunction == Function.fTerminal)
				{
					// True when sDn is a leading part of PATH_DEVICES, which includes sDn equal to
					// it. Recomputes the total, the direct entry count and the highest apatTag
					// across both device object classes.
					if(comm.Common.PATH_DEVICES.IndexOf(sDn) == 0)
					{
						int nEntryCount = 0;
						int nTotalCount = 0;
						int nMaxId = 0;

                        ArrayList oDevices = (m_oServerNode.DS as comm.DServer).Ldap.searchAllDirectory("(|(objectClass=apocDevice)(objectClass=cmocDevice))", comm.Common.PATH_DEVICES);

						for(int i =0;i<oDevices.Count;i++)
						{
							CLdapEntry oEntry = (CLdapEntry)oDevices[i];
							string sDn1 = oEntry.getDn().Substring(oEntry.getDn().IndexOf(',')+1);
							if(sDn1.CompareTo(sDn)==0)
							{
								nEntryCount++;
							}
							nTotalCount++;
							// Each device needs a numeric apatTag; one missing or bad value ends
							// the whole recount in the catch.
							int nTag = int.Parse(((CAttribute)(oEntry.Attributes["apatTag"])).Value);
							if(nTag > nMaxId)
							{
								nMaxId = nTag;
							}
						}

						attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nMaxId.ToString(), false));
						attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", nEntryCount.ToString(), false));

                        (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(sDn, attrs);
						m_nCurrentMaxId = nMaxId;
						m_nTotalCount = nTotalCount;
						m_nEntryCount = nEntryCount;
					}
					else
					{
						// A device OU gets only apatEntryCount, counted from apocDevice entries.
						if(sDn.IndexOf(comm.Common.PATH_DEVICES) != -1)
						{
                            ArrayList oDevices = (m_oServerNode.DS as comm.DServer).Ldap.searchDirectory("(objectClass=apocDevice)", sDn);
							attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", oDevices.Count.ToString(), false));

                            (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(sDn, attrs);
							m_nEntryCount = oDevices.Count;
						}
						else
						{
							// The terminals container keeps no counts, only apatCurrentMaxId,
							// which is the highest cmatTag and is mirrored in m_nTerminalMaxId.
							if(comm.Common.PATH_TERMINALS.CompareTo(sDn) == 0)
							{
								int nMaxId = 0;
                                ArrayList oEntries = (m_oServerNode.DS as comm.DServer).Ldap.searchAllDirectory("(objectClass=cmocTerminal)", sDn);
								for(int i =0;i<oEntries.Count;i++)
								{
									CLdapEntry oEntry = (CLdapEntry)oEntries[i];
									int nTag = int.Parse(((CAttribute)(oEntry.Attributes["cmatTag"])).Value);
									if(nTag > nMaxId)
									{
										nMaxId = nTag;
									}
								}
								attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nMaxId.ToString(), false));

                                (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(sDn, attrs);
								m_nTerminalMaxId = nMaxId;
							}
						}
					}
				}
				else if(enFunction == Function.fAddress)
				{
					int nMaxId = 0;
					int nTotalCount =0;

                    // The total counts only entries whose cmatAddressT parses to 5, while the max
                    // id covers every entry with a cmatTag. Example: tags 3, 9, 4 with types 5, 1,
                    // 5 give a total of 2 and a max of 9.
                    ArrayList addresss = (m_oServerNode.DS as comm.DServer).Ldap.searchAllDirectory("(&(objectClass=*)(cmatTag=*))", sDn);

					for(int i = 0;i<addresss.Count;i++)
					{
						CLdapEntry oEntry = (CLdapEntry)addresss[i];

						if(oEntry.Attributes.ContainsKey("cmatAddressT"))
						{
							int nType = int.Parse(((CAttribute)oEntry.Attributes["cmatAddressT"]).Value);
							if(nType == 5)
							{
								nTotalCount++;
							}
						}
						int nTag = int.Parse(((CAttribute)(oEntry.Attributes["cmatTag"])).Value);
						if(nTag > nMaxId)
						{
							nMaxId = nTag;
						}
					}
					attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nMaxId.ToString(), false));
					attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));

                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(sDn, attrs);
					m_nCurrentMaxId = nMaxId;
					m_nTotalCount = nTotalCount;
				}
				else if(enFunction == Function.fLocation)
				{
					int nMaxId = 0;
					int nTotalCount = 0;

                    // Every apocLocation entry from searchDirectory counts toward the total, and
                    // the max id is the largest apatTag among them.
                    ArrayList oLocations = (m_oServerNode.DS as comm.DServer).Ldap.searchDirectory("(objectClass=apocLocation)", sDn);

					for(int i = 0;i<oLocations.Count;i++)
					{
						CLdapEntry oEntry = (CLdapEntry)oLocations[i];

						nTotalCount++;

						int nTag = int.Parse(((CAttribute)(oEntry.Attributes["apatTag"])).Value);
						if(nTag > nMaxId)
						{
							nMaxId = nTag;
						}
					}

					attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nMaxId.ToString(), false));
					attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));

                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(sDn, attrs);
					m_nCurrentMaxId = nMaxId;
					m_nTotalCount = nTotalCount;
				}
				else if(enFunction == Function.fMalicious)
				{
					int nMaxId = 0;
					int nTotalCount = 0;

                    // Numbers are searched under each filter entry and summed, so filters holding
                    // 3 and 2 numbers give a total of 5. The max id is the highest cmatTag among
                    // all the numbers.
                    ArrayList oFilters = (m_oServerNode.DS as comm.DServer).Ldap.searchDirectory("(objectClass=cmocMaliciousCallFilter)", sDn);
					for(int i = 0;i<oFilters.Count;i++)
					{
						CLdapEntry oEntry = (CLdapEntry)oFilters[i];

                        ArrayList oNumbers = (m_oServerNode.DS as comm.DServer).Ldap.searchDirectory("(objectClass=cmocMaliciousNumber)", oEntry.getDn());
						for(int j =0;j<oNumbers.Count;j++)
						{
							CLdapEntry oEntryNumber = (CLdapEntry)oNumbers[j];
							nTotalCount++;

							int nTag = int.Parse(((CAttribute)(oEntryNumber.Attributes["cmatTag"])).Value);
							if(nTag > nMaxId)
							{
								nMaxId = nTag;
							}
						}
					}

					attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nMaxId.ToString(), false));
					attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));

                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(sDn, attrs);
					m_nCurrentMaxId = nMaxId;
					m_nTotalCount = nTotalCount;
				}
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
			}
		}

		/// <summary>
		/// 사용자 카운터 검색
		/// </summary>
		private void SearchUser()
		{
			try
			{
                // Loads the total and entry counts from the users root, then locks it. A TRUE flag
                // goes through Retry; a missing flag triggers Synchronize and then SetLockOrg;
                // FALSE goes straight to SetLockOrg.
                Hashtable attrsUser = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(comm.Common.PATH_USERS);

				// A missing attribute leaves the field unchanged, which is zero on a new instance.
				if(attrsUser.ContainsKey("apatTotalCount"))
				{
					m_nTotalCount = int.Parse(((CAttribute)attrsUser["apatTotalCount"]).Value);
				}

				if(attrsUser.ContainsKey("apatEntryCount"))
				{
					m_nEntryCount = int.Parse(((CAttribute)attrsUser["apatEntryCount"]).Value);
				}

				bool bRetryFlag = false;
				if(attrsUser.ContainsKey("apatIsUpdateFlag"))
				{
					string sValue = ((CAttribute)attrsUser["apatIsUpdateFlag"]).Value;
					if(sValue.CompareTo("TRUE") == 0)
					{
						bRetryFlag = true;
					}
				}
				else
				{
					//count/max 정보가 없는 경우 Total Synch처리
					Synchronize(comm.Common.PATH_USERS);
				}

				if(bRetryFlag)
				{//최대 3초간 시간지연후 count refresh를 시도한다.
					Retry(comm.Common.PATH_USERS);
				}
				else
				{//최대 3초 시간지연후 lock시도 안되면 lock
					SetLockOrg(comm.Common.PATH_USERS);
				}

				bRetryFlag = false;
				// If the org OU is not the root, its own entry count replaces the root's, and the
				// OU is locked the same way.
				if(m_sOrgDn.CompareTo(comm.Common.PATH_USERS) != 0)
				{
                    Hashtable attrsOu = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(m_sOrgDn);
					if(attrsOu.ContainsKey("apatEntryCount"))
					{
						m_nEntryCount = int.Parse(((CAttribute)attrsOu["apatEntryCount"]).Value);
					}
			
					if(attrsOu.ContainsKey("apatIsUpdateFlag"))
					{
						string sValue = ((CAttribute)attrsOu["apatIsUpdateFlag"]).Value;
						if(sValue.CompareTo("TRUE") == 0)
						{
							bRetryFlag = true;
						}
					}
					else
					{
						Synchronize(m_sOrgDn);
					}

					if(bRetryFlag)
					{
						Retry(m_sOrgDn);
					}
					else
					{
						SetLockOrg(m_sOrgDn);
					}
				}
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
				throw oExp;
			}
		}

		private void SearchTerminal()
		{
			try
			{
                // Follows the same lock sequence as users, on the devices root, and also reads
                // apatCurrentMaxId.
                Hashtable attrsUser = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(comm.Common.PATH_DEVICES);

				if(attrsUser.ContainsKey("apatTotalCount"))
				{
					m_nTotalCount = int.Parse(((CAttribute)attrsUser["apatTotalCount"]).Value);
				}

				if(attrsUser.ContainsKey("apatEntryCount"))
				{
					m_nEntryCount = int.Parse(((CAttribute)attrsUser["apatEntryCount"]).Value);
				}

				if(attrsUser.ContainsKey("apatCurrentMaxId"))//사용자에 존재하는 max Id
				{
					m_nCurrentMaxId = int.Parse(((CAttribute)attrsUser["apatCurrentMaxId"]).Value);
				}

				bool bRetryFlag = false;
				if(attrsUser.ContainsKey("apatIsUpdateFlag"))
				{
					string sValue = ((CAttribute)attrsUser["apatIsUpdateFlag"]).Value;
					if(sValue.CompareTo("TRUE") == 0)
					{
						bRetryFlag = true;
					}
				}
				else
				{
					//count/max 정보가 없는 경우 Total Synch처리
					Synchronize(comm.Common.PATH_DEVICES);
				}

				if(bRetryFlag)
				{//최대 3초간 시간지연후 count refresh를 시도한다.
					Retry(comm.Common.PATH_DEVICES);
				}
				else
				{//최대 3초 시간지연후 lock시도 안되면 lock
					SetLockOrg(comm.Common.PATH_DEVICES);
				}

				bRetryFlag = false;
				if(m_sOrgDn.CompareTo(comm.Common.PATH_DEVICES) != 0)
				{
                    Hashtable attrsOu = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(m_sOrgDn);
					if(attrsOu.ContainsKey("apatEntryCount"))
					{
						m_nEntryCount = int.Parse(((CAttribute)attrsOu["apatEntryCount"]).Value);
					}

					if(attrsOu.ContainsKey("apatIsUpdateFlag"))
					{
						string sValue = ((CAttribute)attrsOu["apatIsUpdateFlag"]).Value;
						if(sValue.CompareTo("TRUE") == 0)
						{
							bRetryFlag = true;
						}
					}
					else
					{
						Synchronize(m_sOrgDn);
					}

					if(bRetryFlag)
					{
						Retry(m_sOrgDn);
					}
					else
					{
						SetLockOrg(m_sOrgDn);
					}
				}

				// Loads and locks the terminals container only when adding with m_bTerminalUpdate
				// set, the same condition UpdateCountInfo uses to write it.
				if(enOperationMode == OperationMode.omAdd && m_bTerminalUpdate)
				{
					bRetryFlag = false;
                    Hashtable attrsTer = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(comm.Common.PATH_TERMINALS);
	
					if(attrsTer.ContainsKey("apatCurrentMaxId"))
					{
						m_nTerminalMaxId = int.Parse(((CAttribute)attrsTer["apatCurrentMaxId"]).Value);
					}
		
					if(attrsTer.ContainsKey("apatIsUpdateFlag"))
					{
						string sValue = ((CAttribute)attrsTer["apatIsUpdateFlag"]).Value;
						if(sValue.CompareTo("TRUE") == 0)
						{
							bRetryFlag = true;
						}
					}
					else
					{
						Synchronize(comm.Common.PATH_TERMINALS);
					}

					if(bRetryFlag)//최대 3초간 시간지연후 count refresh를 시도한다.
					{
						Retry(comm.Common.PATH_TERMINALS);
					}
					else//최대 3초 시간지연후 lock시도 안되면 lock
					{
						SetLockOrg(comm.Common.PATH_TERMINALS);
					}
				}
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
				throw oExp;
			}
		}

		private void SearchAddress()
		{
			try
			{
                // Addresses keep only a total and a max id on the root. There is no per-OU step,
                // so m_sOrgDn is not used here.
                Hashtable attrsUser = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(comm.Common.PATH_ADDRESSES);

				if(attrsUser.ContainsKey("apatTotalCount"))
				{
					m_nTotalCount = int.Parse(((CAttribute)attrsUser["apatTotalCount"]).Value);
				}

				if(attrsUser.ContainsKey("apatCurrentMaxId"))
				{
					m_nCurrentMaxId = int.Parse(((CAttribute)attrsUser["apatCurrentMaxId"]).Value);
				}

				bool bRetryFlag = false;
				if(attrsUser.ContainsKey("apatIsUpdateFlag"))
				{
					string sValue = ((CAttribute)attrsUser["apatIsUpdateFlag"]).Value;
					if(sValue.CompareTo("TRUE") == 0)
					{
						bRetryFlag = true;
					}
				}
				else
				{
					//count/max 정보가 없는 경우 Total Synch처리
					Synchronize(comm.Common.PATH_ADDRESSES);
				}

				if(bRetryFlag)
				{//최대 3초간 시간지연후 count refresh를 시도한다.
					Retry(comm.Common.PATH_ADDRESSES);
				}
				else
				{//최대 3초 시간지연후 lock시도 안되면 lock
					SetLockOrg(comm.Common.PATH_ADDRESSES);
				}
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
				throw oExp;
			}
		}

		/// <summary>
		/// Releases the locks of a terminal-add load without changing any count. It sets the flag
		/// to FALSE on the devices root and the org OU, and writes m_nTerminalMaxId with FALSE on
		/// the terminals container. It does nothing for other functions or modes, and errors are
		/// only logged.
		/// </summary>
		public void UpdateTerminalOnlyCount()
		{
			try
			{
				Hashtable attrs = new Hashtable();

				if(enFunction == Function.fTerminal && enOperationMode == OperationMode.omAdd)
				{
					attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(comm.Common.PATH_DEVICES, attrs);

					// The org OU is handled on its own only when it is not the root, as in the
					// loaders.
					if(m_sOrgDn.CompareTo(comm.Common.PATH_DEVICES) != 0)
					{
						attrs.Clear();
						attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                        (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(m_sOrgDn, attrs);
					}

					attrs.Clear();
					attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", m_nTerminalMaxId.ToString(), false));
					attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(comm.Common.PATH_TERMINALS, attrs);
				}
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
			}
		}

		private void SearchMalicious()
		{
			try
			{
                // Follows the same load-and-lock sequence as addresses, on the
                // malicious-call-filter root.
                Hashtable attrsUser = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(comm.Common.PATH_MALICIOUS_CALL_FILTER);

				if(attrsUser.ContainsKey("apatTotalCount"))
				{
					m_nTotalCount = int.Parse(((CAttribute)attrsUser["apatTotalCount"]).Value);
				}

				if(attrsUser.ContainsKey("apatCurrentMaxId"))
				{
					m_nCurrentMaxId = int.Parse(((CAttribute)attrsUser["apatCurrentMaxId"]).Value);
				}

				bool bRetryFlag = false;
				if(attrsUser.ContainsKey("apatIsUpdateFlag"))
				{
					string sValue = ((CAttribute)attrsUser["apatIsUpdateFlag"]).Value;
					if(sValue.CompareTo("TRUE") == 0)
					{
						bRetryFlag = true;
					}
				}
				else
				{
					//count/max 정보가 없는 경우 Total Synch처리
					Synchronize(comm.Common.PATH_MALICIOUS_CALL_FILTER);
				}

				if(bRetryFlag)
				{//최대 3초간 시간지연후 count refresh를 시도한다.
					Retry(comm.Common.PATH_MALICIOUS_CALL_FILTER);
				}
				else
				{//최대 3초 시간지연후 lock시도 안되면 lock
					SetLockOrg(comm.Common.PATH_MALICIOUS_CALL_FILTER);
				}
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
				throw oExp;
			}
		}
		private void SearchLocation()
		{
			try
			{
                // Follows the same load-and-lock sequence as addresses, on the locations root.
                Hashtable attrsUser = (m_oServerNode.DS as comm.DServer).Ldap.getProperty(comm.Common.PATH_LOCATIONS);

				if(attrsUser.ContainsKey("apatTotalCount"))
				{
					m_nTotalCount = int.Parse(((CAttribute)attrsUser["apatTotalCount"]).Value);
				}

                if (attrsUser.ContainsKey("apatCurrentMaxId"))
                {
                    m_nCurrentMaxId = int.Parse(((CAttribute)attrsUser["apatCurrentMaxId"]).Value);
                }

				bool bRetryFlag = false;
				if(attrsUser.ContainsKey("apatIsUpdateFlag"))
				{
					string sValue = ((CAttribute)attrsUser["apatIsUpdateFlag"]).Value;
					if(sValue.CompareTo("TRUE") == 0)
					{
						bRetryFlag = true;
					}
				}
				else
				{
					//count/max 정보가 없는 경우 Total Synch처리
					Synchronize(comm.Common.PATH_LOCATIONS);
				}

				if(bRetryFlag)
				{//최대 3초간 시간지연후 count refresh를 시도한다.
					Retry(comm.Common.PATH_LOCATIONS);
				}
				else
				{//최대 3초 시간지연후 lock시도 안되면 lock
					SetLockOrg(comm.Common.PATH_LOCATIONS);
				}
			}
			catch(Exception oExp)
			{
				// This loader logs through Trace rather than DebugView before rethrowing.
				System.Diagnostics.Trace.WriteLine(oExp.ToString());
				throw oExp;
			}
		}

		/// <summary>
		/// Writes the counters adjusted by one from the loaded fields, without rereading them, and
		/// sets the flag to FALSE on each container the load locked. Example on add: total 10,
		/// entry 4, max 57 become 11, 5, 58. In other modes the counts become 9 and 3 and no max id
		/// is written. Errors are only logged, so a failure before a write leaves that container
		/// flagged TRUE.
		/// </summary>
		public void UpdateCountInfo()
		{
			try
			{
                (m_oServerNode.DS as comm.DServer).Ldap.SearchLimitEnable(false);
				int nTotalCount = 0;
				int nEntryCount = 0;
				int nUpdateMaxId = 0;
				int nUpdateTerMaxId = 0;

				if(enOperationMode == OperationMode.omAdd)
				{
					nTotalCount = m_nTotalCount + 1;
					nEntryCount = m_nEntryCount + 1;
					nUpdateMaxId = m_nCurrentMaxId + 1;
					// The terminal max id is not raised here; the stored value is whatever
					// TerminalMaxId holds at this point.
					nUpdateTerMaxId = 	m_nTerminalMaxId;
			
				}
				else
				{
					nTotalCount = m_nTotalCount - 1;
					nEntryCount = m_nEntryCount - 1;
				}

				Hashtable attrs = new Hashtable();
				if(enFunction == Function.fUser)
				{
					attrs.Clear();
					attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));
					// The entry count goes to the root only when the org is the root; otherwise it
					// goes to the OU below.
					if(comm.Common.PATH_USERS.CompareTo(m_sOrgDn) == 0)
					{
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", nEntryCount.ToString(), false));
					}
					attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(comm.Common.PATH_USERS, attrs);

					if(m_sOrgDn.CompareTo(comm.Common.PATH_USERS) != 0)
					{
						attrs.Clear();
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", nEntryCount.ToString(), false));
						attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                        (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(m_sOrgDn, attrs);
					}
				}
				else if(enFunction == Function.fTerminal)
				{
					attrs.Clear();
					if(enOperationMode == OperationMode.omAdd)
					{
						attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nUpdateMaxId.ToString(), false));
					}
					attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));
					if(comm.Common.PATH_DEVICES.CompareTo(m_sOrgDn) == 0)
					{
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", nEntryCount.ToString(), false));
					}
					attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(comm.Common.PATH_DEVICES, attrs);

					if(m_sOrgDn.CompareTo(comm.Common.PATH_DEVICES) != 0)
					{
						attrs.Clear();
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", nEntryCount.ToString(), false));
						attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                        (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(m_sOrgDn, attrs);
					}

					// Writes the terminals container under the same condition that locked it
					// during load.
					if(enOperationMode == OperationMode.omAdd && m_bTerminalUpdate)
					{
						attrs.Clear();
						attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nUpdateTerMaxId.ToString(), false));
						attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                        (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(comm.Common.PATH_TERMINALS, attrs);
					}
				}
				else if(enFunction == Function.fAddress)
				{
					attrs.Clear();
					if(enOperationMode == OperationMode.omAdd)
					{
						attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nUpdateMaxId.ToString(), false));
					}

					// With m_bTagIdUpdateOnly set, only the max id (on add) and the flag are
					// written.
					if(!m_bTagIdUpdateOnly)
					{
						attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));
					}
					attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(comm.Common.PATH_ADDRESSES, attrs);
				}
				else if(enFunction == Function.fLocation)
				{
					attrs.Clear();
					if(enOperationMode == OperationMode.omAdd)
					{
						attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nUpdateMaxId.ToString(), false));
					}

					if(!m_bTagIdUpdateOnly)
					{
						attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));
					}
					attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(comm.Common.PATH_LOCATIONS, attrs);
				}
				else if(enFunction == Function.fMalicious)
				{
					attrs.Clear();
					if(enOperationMode == OperationMode.omAdd)
					{
						attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nUpdateMaxId.ToString(), false));
					}

					if(!m_bTagIdUpdateOnly)
					{
						attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));
					}
					attrs.Add("apatIsUpdateFlag", new CAttribute("apatIsUpdateFlag", "FALSE", false));
                    (m_oServerNode.DS as comm.DServer).Ldap.setPropertyMultiValue(comm.Common.PATH_MALICIOUS_CALL_FILTER, attrs);
				}
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
			}
			finally
			{
                (m_oServerNode.DS as comm.DServer).Ldap.SearchLimitEnable(true);
			}
		}

		/// <summary>
		/// Adjusts direct entry counts after an entry has moved. The source OU is the text after
		/// the first comma of sSrcEntryDn, so the pre-move DN is required. The source count is
		/// lowered by one and the destination's raised by one; a missing attribute counts as 0, so
		/// the source gets 0 and the destination gets 1. Totals and flags are not touched, and
		/// errors are only logged.
		/// </summary>
		public static void UpdateEntryCountAfterMove(CManager oLdap, string sSrcEntryDn, string sDestOuDn)
		{
			try
			{
				oLdap.SearchLimitEnable(false);
				string sSrcOuDn = sSrcEntryDn.Substring(sSrcEntryDn.IndexOf(',')+1);
				Hashtable attrs = oLdap.getProperty(sSrcOuDn);
				int nEntryCount = 0;
				if(attrs.ContainsKey("apatEntryCount"))
				{
					nEntryCount = int.Parse(((CAttribute)attrs["apatEntryCount"]).Value);
					nEntryCount--;
				}
				attrs.Clear();
				// Writes plain strings through setProperty, unlike the CAttribute values given to
				// setPropertyMultiValue elsewhere.
				attrs.Add("apatEntryCount", nEntryCount.ToString());
				oLdap.setProperty(sSrcOuDn, attrs);
				Hashtable attrs1 = oLdap.getProperty(sDestOuDn);
				nEntryCount = 0;
				if(attrs1.ContainsKey("apatEntryCount"))
				{
					nEntryCount = int.Parse(((CAttribute)attrs1["apatEntryCount"]).Value);
				}
				nEntryCount++;
				attrs1.Clear();
				attrs1.Add("apatEntryCount", nEntryCount.ToString());
				oLdap.setProperty(sDestOuDn, attrs1);
			}
			catch(Exception oExp)
			{
				DebugView.Debug.println(oExp.ToString());
			}
			finally
			{
				oLdap.SearchLimitEnable(true);
			}
		}

		/// <summary>
		/// 서버 조직구조 카운터값 동기화
		/// </summary>
		public void SyncAll()
		{
			// Recounts every cmocUnit returned under the users root. For terminals it skips the
			// devicepool and bell OUs and then recounts the terminals container. It neither reads
			// nor changes lock flags. There is no catch, so search errors propagate after limits
			// are restored, while each Synchronize swallows its own.
			try
			{
                (m_oServerNode.DS as comm.DServer).Ldap.SearchLimitEnable(false);
				if(enFunction == Function.fUser)
				{
                    ArrayList oRoot = (m_oServerNode.DS as comm.DServer).Ldap.searchAllDirectory("(objectClass=cmocUnit)", comm.Common.PATH_USERS);
					for(int i= 0;i<oRoot.Count;i++)
					{
						CLdapEntry oEntry = (CLdapEntry)oRoot[i];
						Synchronize(oEntry.getDn());
					}
				}
				else if(enFunction == Function.fTerminal)
				{
					string sCommand = "(&(objectClass=cmocUnit)(!(ou=devicepool))(!(ou=bell)))";
                    ArrayList oRoot = (m_oServerNode.DS as comm.DServer).Ldap.searchAllDirectory(sCommand, comm.Common.PATH_DEVICES);
					for(int i= 0;i<oRoot.Count;i++)
					{
						CLdapEntry oEntry = (CLdapEntry)oRoot[i];
						Synchronize(oEntry.getDn());
					}

					Synchronize(comm.Common.PATH_TERMINALS);
				}
				else if(enFunction == Function.fAddress)
				{
					Synchronize(comm.Common.PATH_ADDRESSES);
				}
				else if(enFunction == Function.fLocation)
				{
					Synchronize(comm.Common.PATH_LOCATIONS);
				}
				else if(enFunction== Function.fMalicious)
				{
					Synchronize(comm.Common.PATH_MALICIOUS_CALL_FILTER);
				}
			}
			finally
			{
                (m_oServerNode.DS as comm.DServer).Ldap.SearchLimitEnable(true);
			}
		}

		/// <summary>
		/// The setters change only the in-memory value; nothing is stored until UpdateCountInfo
		/// runs.
		/// </summary>
		public int TotalCount
		{
			get{return m_nTotalCount;}
			set{m_nTotalCount = value;}
		}

		public int EntryCount
		{
			get{return m_nEntryCount;}
			set{m_nEntryCount = value;}
		}

		public int MaxId
		{
			get{return m_nCurrentMaxId;}
			set{m_nCurrentMaxId= value;}
		}

		/// <summary>
		/// Written unchanged to the terminals container by UpdateCountInfo and
		/// UpdateTerminalOnlyCount.
		/// </summary>
		public int TerminalMaxId
		{
			get{return m_nTerminalMaxId;}
			set{m_nTerminalMaxId =value;}
		}

		/// <summary>
		/// Returns 0; no counter backs it.
		/// </summary>
		public int UserProfMaxId
		{
			get{return 0;}
		}

		public int MessengerProfMaxId
		{
			get{return 0;}
		}
	}
}
