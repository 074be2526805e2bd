/*
 * Reads and edits directory (LDAP) entries for the UI. It fills combo boxes with device pools,
 * models, profiles and net domains, reads status and id attributes, looks up server addresses and
 * connection settings, and removes device and server entries along with the references other
 * entries hold to them. Most removal methods follow one order: build an OrganizationEntryCounter
 * for the parent DN, strip the removed id from '&'- or '/'-separated list attributes, delete
 * linked profile entries, tell SscpConnector or the call managers over HTTP, delete the device
 * entry, then call UpdateCountInfo. The class keeps no state of its own; everything goes through
 * the CManager or the DServer hung on a MenuNode.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;
using weltedex.debug;
using http;

namespace weltedex.comm
{
	/// <summary>
	/// Has only static members, so it holds no state between calls; each method reaches the
	/// directory through the CManager or MenuNode it is given.
	/// </summary>
	public class DeviceFactory
	{
	    /// <summary>
	    /// Maps a ModelType to the numeric model-type code used in directory filters. Any value
	    /// without a case, such as mtCallManager, falls through and returns 1.
	    /// </summary>
	    public static int getModelTypeId(ModelType oType)
		{
            // Default result for enum values that no case below handles.
            int typeId = 1;

            switch(oType)
            {
                case ModelType.mtMedia:
                    typeId = Common.MEDIA;
                    break;

                case ModelType.mtPresence:
                    typeId = Common.PRESENCE;
                    break;

                case ModelType.mtUms:
                    typeId = Common.UMS;
                    break;

                case ModelType.mtMcu:
                    typeId = Common.MCU;
                    break;

                case ModelType.mtRtpProxy:
                    typeId = Common.RTPPROXY;
                    break;

                case ModelType.mtRecording:
                    typeId = Common.RECORDING;
                    break;

                case ModelType.mtIvr:
                    typeId = Common.IVR;
                    break;

                case ModelType.mtTranscoding:
                    typeId = Common.TRANSCODING;
                    break;
            }

            return typeId;
        }

	    /// <summary>
	    /// Returns true when some device entry anywhere under PATH_DEVICES has an IP attribute
	    /// equal to sIpAddr. Any exception, including a failed search or a DS that is not a
	    /// DServer, is swallowed and gives false, so callers cannot tell a failure from "not in
	    /// use".
	    /// </summary>
	    public static bool isInuseTerminal(MenuNode oServerNode,
            string sIpAddr)
        {
            try
            {
                string szFilter = "(&("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICEENTRY+")("+Common.CISCO_IP+"="+sIpAddr+"))";
                // searchAllDirectory is used here rather than searchDirectory, so the search
                // covers everything beneath PATH_DEVICES.
                ArrayList alPool = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(szFilter, Common.PATH_DEVICES);
                if(alPool.Count > 0)
                {
                    return true;
                }
            }
            catch(Exception e)
            {}

            return false;
        }

        /// <summary>
        /// Finds the first tag at or after nDeviceId that is not used as cmatTag by either a CM
        /// profile or a conference resource. Example: with tags 5 and 6 taken in either tree and 7
        /// free, a call with 5 recurses to 6, then 7, and returns 7. Each taken id costs one more
        /// recursion level and two more searches.
        /// </summary>
        public static int CheckDeviceProfileID(CManager oLdap,int nDeviceId)
		{
			string szFilter = "(cmatTag="+nDeviceId.ToString()+")";
			ArrayList alCmProfile = oLdap.searchDirectory(szFilter, Common.PATH_CM_PROFILES);
			ArrayList alCorsProfile = oLdap.searchDirectory(szFilter, Common.PATH_CONFERENCE_RESOURCE);

			// An id counts as free only when both trees return no entry with that tag.
			if(alCmProfile.Count == 0 && alCorsProfile.Count == 0)
			{
				return nDeviceId;
			}

			// The prefix increment passes nDeviceId + 1 into the next attempt.
			return CheckDeviceProfileID(oLdap,++nDeviceId);
		}

		/// <summary>
		/// Fills the combo with every device pool entry, each as a ListObject holding its numeric
		/// TAG, its common name and the entry itself. After sorting it selects the pool whose id is
		/// 1, if there is one.
		/// </summary>
		public static void loadDevicePoolCombo(CManager oLdap, ref CComboBox oCombo)
		{
			// The clear runs before the try, so the combo is emptied even when the search fails.
			oCombo.Items.Clear();
			try
			{
				ArrayList alDevicePool = oLdap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICEPOOL+")", Common.PATH_DEVICE_POOL);
				
				for(int i = 0; i < alDevicePool.Count; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alDevicePool[i];
					// A pool without a TAG or with a non-numeric TAG throws here or in int.Parse.
					// The catch below then ends the loop, and the pools added before it stay in
					// the combo.
					string modelT = ((CAttribute)entryInfo.Attributes[Common.TAG]).Value;
					string modelName = ((CAttribute)entryInfo.Attributes[Common.COMMON_NAME]).Value;
					oCombo.Items.Add(new weltedex.share.ListObject(int.Parse(modelT),modelName, entryInfo));
				}
				// Sorting is turned on before the id search, so the index found below points into
				// the sorted order.
				oCombo.Sorted = true;
				// The item is found by id rather than by position because sorting has moved the
				// items; if no item has id 1, the selection is left alone.
				for (int i = 0; i < oCombo.Items.Count; i++)
				{
					weltedex.share.ListObject item = oCombo.Items[i] as weltedex.share.ListObject;

					if((item != null) && (item.GetId() == 1))
					{
						oCombo.SelectedIndex = i;
						break;
					}
				}
			}
			catch(Exception e)
			{
                DebugView.Debug.println(e.ToString());
          	}
		}

		/// <summary>
		/// Fills the combo with device models of the given model type, keyed by DN, then selects
		/// the first sorted entry. Any failure is logged and the combo keeps what was added before
		/// the failure.
		/// </summary>
		public static void loadDeviceModelCombo(CManager oLdap, ref CComboBox oCombo, int nModelType)
		{
			try
			{
				oCombo.Items.Clear();
				string szFilter = "";

				switch(nModelType)
				{
					// Ip Phone InCldue CIPC,PA
					case Common.IP_PHONE:
						// IP_PHONE widens the filter with an OR so that models tagged CIPC are
						// listed too: (&(class=model)(|(modelT=IP_PHONE)(modelT=CIPC))).
						szFilter = "(&("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICEMODEL+")(|("+Common.CISCO_MODELT+"="+nModelType+")("+Common.CISCO_MODELT+"="+Common.CIPC+")"+"))";
						break;

					default:
						// Every other type matches only its own model-type value.
						szFilter = "(&("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICEMODEL+")("+Common.CISCO_MODELT+"="+nModelType+"))";
						break;
				}
				ArrayList alDeviceModel = oLdap.searchDirectory(szFilter, Common.PATH_DEVICE_MODEL);
				
				for(int i = 0; i < alDeviceModel.Count; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alDeviceModel[i];
					string modelName = ((CAttribute)entryInfo.Attributes[Common.COMMON_NAME]).Value;
					// Items carry the entry DN as their key, unlike the pool and profile combos,
					// which use the numeric TAG.
					oCombo.Items.Add(new weltedex.share.ListObject(entryInfo.getDn(), modelName, entryInfo));
				}
				oCombo.Sorted = true;
				// The first item after sorting is selected, rather than an item with a particular
				// id.
				oCombo.SelectedIndex = 0;
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		/// <summary>
		/// Fills the combo with device models whose model type is one of six server kinds: call
		/// manager, MCU, presence, media, UMS and RTP proxy. Recording, IVR and transcoding models
		/// are not part of this filter.
		/// </summary>
		public static void loadServerModelCombo(CManager oLdap, ref CComboBox oCombo)
		{
			try
			{
				oCombo.Items.Clear();
				// The filter is built in pieces: this opens "(&(class)(|", each following line
				// adds one "(modelT=X)" term, and the "))" below closes the OR and the AND.
				string szFilter = "(&("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICEMODEL+")(|";
				szFilter +=	"("+Common.CISCO_MODELT+"="+Common.CALL_MANAGER+")";
				szFilter +=	"("+Common.CISCO_MODELT+"="+Common.MCU+")";
                szFilter +=	"("+Common.CISCO_MODELT+"="+Common.PRESENCE+")";
                szFilter +=	"("+Common.CISCO_MODELT+"="+Common.MEDIA+")";
                szFilter +=	"("+Common.CISCO_MODELT+"="+Common.UMS+")";
                szFilter +=	"("+Common.CISCO_MODELT+"="+Common.RTPPROXY+")";

                szFilter += "))";
				// The search covers only PATH_DEVICE_MODEL, the same base the device-model combo
				// uses.
				ArrayList alDeviceModel = oLdap.searchDirectory(szFilter, Common.PATH_DEVICE_MODEL);
				
				for(int i = 0; i < alDeviceModel.Count; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alDeviceModel[i];
					string modelName = ((CAttribute)entryInfo.Attributes[Common.COMMON_NAME]).Value;
					oCombo.Items.Add(new weltedex.share.ListObject(entryInfo.getDn(), modelName, entryInfo));
				}
				oCombo.Sorted = true;
				oCombo.SelectedIndex = 0;
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		/// <summary>
		/// Works like loadDevicePoolCombo, but over device profile entries under PATH_DEVPROFILE:
		/// items keyed by numeric TAG, sorted, and the item with id 1 selected when present.
		/// </summary>
		public static void loadDeviceProfileCombo(CManager oLdap, ref CComboBox oCombo)
		{
			try
			{
				oCombo.Items.Clear();
				ArrayList alDevProfile = oLdap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVPROFILE+")", Common.PATH_DEVPROFILE);
				
				for(int i = 0; i < alDevProfile.Count; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alDevProfile[i];
					string modelT = ((CAttribute)entryInfo.Attributes[Common.TAG]).Value;
					string modelName = ((CAttribute)entryInfo.Attributes[Common.COMMON_NAME]).Value;
					// A missing or non-numeric TAG ends the loop through the catch, and the items
					// added so far stay.
					oCombo.Items.Add(new weltedex.share.ListObject(int.Parse(modelT),modelName, entryInfo));
				}
				oCombo.Sorted = true;
				for(int i = 0; i < oCombo.Items.Count; i++)
				{
					weltedex.share.ListObject item = oCombo.Items[i] as weltedex.share.ListObject;

					if((item != null) && (item.GetId() == 1))
					{
						oCombo.SelectedIndex = i;
						break;
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		/// <summary>
		/// Single-combo form: wraps the combo in a one-element array and hands it to the array
		/// overload, so both forms fill combos the same way.
		/// </summary>
		public static void loadNetDomainCombo(CManager oLdap, string sDn, ref CComboBox oCombo)
		{
			CComboBox[] oBox = new CComboBox[]{oCombo};
			loadNetDomainCombo(oLdap, sDn, ref oBox);
		}
		/// <summary>
		/// Reads the entry at sDn once and fills every combo in the array with the same list of net
		/// domains. Each value of the net-domain attribute is parsed by CAttributeToken into named
		/// parts. Values with a "name" part become items keyed by their "ip" part, with "ip6"
		/// stored through SetData. Each combo is sorted, and its first item is selected if it has
		/// any.
		/// </summary>
		public static void loadNetDomainCombo(CManager oLdap, string sDn, ref CComboBox[] oCombo)
		{
			try
			{
				// One read serves all combos, so every combo gets the same items.
				Hashtable hsNode = oLdap.getProperty(sDn);
				for(int x = 0; x < oCombo.Length; x++)
				{
					oCombo[x].Items.Clear();
					// If the entry has no net-domain attribute, each combo is only cleared and
					// left empty.
					if(hsNode.ContainsKey(Common.CISCO_NETDOMAIN))
					{
						ArrayList alDomain = ((CAttribute)hsNode[Common.CISCO_NETDOMAIN]).getValues();
						for(int i = 0 ; i < alDomain.Count ; i++)
						{
							// Missing "ip" or "ip6" parts leave the matching variable as "", so an
							// item can have an empty key or empty data.
							CAttributeToken oTokens = new CAttributeToken(alDomain[i].ToString());
							string sIp = "";
							string sIp6 = "";

							if(oTokens.Name.ContainsKey("ip"))
							{
								sIp = oTokens.Name["ip"].ToString();
							}

							if(oTokens.Name.ContainsKey("ip6"))
							{
								sIp6 = oTokens.Name["ip6"].ToString();
							}
							// Values without a "name" part are skipped even if they carry
							// addresses.
							if(oTokens.Name.ContainsKey("name"))
							{
							    string sName= oTokens.Name["name"].ToString();
							    weltedex.share.ListObject oData = new weltedex.share.ListObject(sIp, sName);
							    oData.SetData(sIp6);
							    oCombo[x].Items.Add(oData);
							}
						}
					}
					oCombo[x].Sorted = true;
					// Selection is guarded by the count, so an empty combo gets no selected index.
					if(oCombo[x].Items.Count > 0)
					{
						oCombo[x].SelectedIndex=0;
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		/// <summary>
		/// Reports DEVICE_STATE_INSERVICE if any terminal linked from a network-domain entry under
		/// the CM profile DN is in service, and DEVICE_STATE_ON otherwise. No other state is
		/// returned. Each network-domain entry points to a terminal
		/// "cmatTag=&lt;id&gt;,PATH_CM_TERMINAL", whose TERMINAL_STATE is read and compared.
		/// </summary>
		public static int getCmDeviceStatus(CManager oLdap, string sCmProfileDn)
		{
			// Stays DEVICE_STATE_ON unless an in-service terminal is found; an exception part-way
			// keeps whatever value had been reached.
			int nState = Common.DEVICE_STATE_ON;
			try
			{
				// The search is rooted at the profile's own DN, so only network-domain entries
				// beneath that profile count.
				ArrayList alDevice = (ArrayList)oLdap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.CISCO_NETWORKDOMAIN+")", sCmProfileDn);
				for(int i = 0 ; i < alDevice.Count ; i++)
				{
					CLdapEntry node = (CLdapEntry)alDevice[i];
					if(node.Attributes.ContainsKey(Common.CM_TERMINAL_ID))
					{
						string deviceId = ((CAttribute)node.Attributes[Common.CM_TERMINAL_ID]).Value;
						Hashtable nodeInfo = oLdap.getProperty("cmatTag="+deviceId+","+Common.PATH_CM_TERMINAL);

						if(nodeInfo.ContainsKey(Common.TERMINAL_STATE))
						{
							// Only the in-service value is stored, so one terminal in service
							// decides the result whatever states the others report.
							int state = int.Parse(((CAttribute)nodeInfo[Common.TERMINAL_STATE]).Value);	
							if(state == Common.DEVICE_STATE_INSERVICE)
							{
								nState = state;
							}
						}
					}
					else if(node.Attributes.ContainsKey(Common.CM_TERMINAL_6ID))
					{
						// Reached only when an entry has no CM_TERMINAL_ID, so an entry carrying
						// both ids is judged through CM_TERMINAL_ID alone.
						string id = ((CAttribute)node.Attributes[Common.CM_TERMINAL_6ID]).Value;
						Hashtable nodeInfo = oLdap.getProperty("cmatTag="+id+","+Common.PATH_CM_TERMINAL);
						if(nodeInfo.ContainsKey(Common.TERMINAL_STATE))
						{
							int state = int.Parse(((CAttribute)nodeInfo[Common.TERMINAL_STATE]).Value);
							if(state == Common.DEVICE_STATE_INSERVICE)
							{
								nState = state;
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
			return nState;
		}

		/// <summary>
		/// Returns the APAT_STATUS attribute of sProfileDn as a number. A missing attribute, an
		/// unreadable entry or a non-numeric value all give DEVICE_STATE_ON, and the exception
		/// cases are logged.
		/// </summary>
		public static int getServerStatus(CManager oLdap, string sProfileDn)
		{
			try
			{
				Hashtable nodeInfo = oLdap.getProperty(sProfileDn);
				if(nodeInfo.ContainsKey(Common.APAT_STATUS))
				{
					return int.Parse(((CAttribute)nodeInfo[Common.APAT_STATUS]).Value);
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
            
			return Common.DEVICE_STATE_ON;
		}

		/// <summary>
		/// Returns the numeric TAG of sProfileDn, or 0 when the tag is missing, the read fails or
		/// the value does not parse. Failures are not logged.
		/// </summary>
		public static int getProfileId(CManager oLdap, string sProfileDn)
		{
			try
			{
				Hashtable nodeInfo = oLdap.getProperty(sProfileDn);
				if(nodeInfo.ContainsKey(Common.TAG))
				{
					return int.Parse(((CAttribute)nodeInfo[Common.TAG]).Value);
				}
			}
			catch(Exception e)
			{
			}
            
			return 0;
		}

	    public static ArrayList GetNetworkDomainList(DServer oServer, string sCmHost)
		{
		    ArrayList alNetworkDomain = new ArrayList();
			try
			{
				string szFilter = "";
				// The filter requires both the call-manager APAT model type and the device-entry
				// object class.
				szFilter =	"(&(" + Common.APAT_MODELT + "=" + Common.CALL_MANAGER +")(" + Common.OBJECT_CLASS + "=" + Common.CISCO_DEVICEENTRY + "))";
				ArrayList alDevices = oServer.Ldap.searchAllDirectory(szFilter, Common.PATH_DEVICES);
				for(int i = 0 ; i < alDevices.Count ; i++)
				{
					CLdapEntry entry = (CLdapEntry)alDevices[i];
					// Reset for each device, so one local device does not mark the next one as
					// local.
					bool bLocal = false;
					// check is the device is in use
					if(entry.Attributes.ContainsKey(Common.CISCO_NETDOMAIN))
					{
						ArrayList alDomain = ((CAttribute)entry.Attributes[Common.CISCO_NETDOMAIN]).getValues();
						for(int j = 0 ; j < alDomain.Count ; j++)
						{
							CAttributeToken oTokens = new CAttributeToken(alDomain[j].ToString());
							// IPv4 parts are compared as plain strings, so the address text must
							// match exactly.
							if(oTokens.Name.ContainsKey("ip")&&oTokens.Name["ip"].ToString().CompareTo(sCmHost)==0)
							{
								bLocal = true;
							}
							// For IPv6, both sides are expanded first, so two spellings that
							// expandIpv6Addr turns into the same text count as a match.
							if(oTokens.Name.ContainsKey("ip6")&&Common.expandIpv6Addr(oTokens.Name["ip6"].ToString()).CompareTo(Common.expandIpv6Addr(sCmHost))==0)
							{
								bLocal = true;
							}
						}
					}
					if(bLocal)
					{
                        // The same value list is walked a second time to collect names; a value
                        // without a "name" part adds nothing.
                        ArrayList alDomain = ((CAttribute)entry.Attributes[Common.CISCO_NETDOMAIN]).getValues();
                        for(int j = 0 ; j < alDomain.Count ; j++)
                        {
                            CAttributeToken oTokens = new CAttributeToken(alDomain[j].ToString());
                            if(oTokens.Name.ContainsKey("name"))
                            {
                                alNetworkDomain.Add(new weltedex.share.ListObject(oTokens.Name["name"].ToString(),oTokens.Name["name"].ToString()));
                            }
                        }
					}
				}
			}
			catch(Exception e)
			{
				// Unlike most lookups here, this method passes failures up to the caller instead
				// of logging them.
				throw e;
			}
			return alNetworkDomain;
		}

		/// <summary>
		/// Deletes the terminal device entry at sDn and cleans up the terminals it references. For
		/// each DN in CM_TERMINAL_REF, it unlinks that terminal's tag from each phone-number entry
		/// in its CM_DEVICE_ADDRESS, sends a reset notice, and deletes the terminal. A failure on
		/// one terminal is logged and the loop moves to the next one. Failures in the outer steps
		/// go to the caller.
		/// </summary>
		public static bool RemoveDevice(MenuNode oServerNode,
			string sDn)
		{
			 try
			 {
				 
				 // The counter is built before anything is deleted and is given the parent DN, the
				 // text after the first comma: "cmatTag=12,ou=dev,o=x" gives "ou=dev,o=x". A DN
				 // with no comma gives IndexOf -1 and so the whole DN.
				 OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, sDn.Substring(sDn.IndexOf(',')+1));
				 Hashtable nodeInfo = ((DServer)oServerNode.DS).Ldap.getProperty(sDn);
				// Without CM_TERMINAL_REF only the device entry itself is deleted.
				if(nodeInfo.ContainsKey(Common.CM_TERMINAL_REF))
				{
					
					ArrayList terminalRefs = ((CAttribute)nodeInfo[Common.CM_TERMINAL_REF]).getValues();
					for(int i = 0 ; i < terminalRefs.Count ; i++)
					{
						string szDn = (string) terminalRefs[i];
						try
						{
							// Each terminal has its own try, so one missing or broken terminal
							// does not stop the others from being removed.
							Hashtable terminalInfo = ((DServer)oServerNode.DS).Ldap.getProperty(szDn);

							// remove the terminal id from registed address
							if(terminalInfo.ContainsKey(Common.CM_DEVICE_ADDRESS))
							{
								// Each value is a phone-number id; the number's DN is built as
								// "cmatTag=<id>,PATH_PHONE_NUM".
								ArrayList regAddr = ((CAttribute)terminalInfo[Common.CM_DEVICE_ADDRESS]).getValues();
								// The terminal's tag is read without a presence check; a terminal
								// that has addresses but no cmatTag throws into the per-terminal
								// catch and is not deleted.
								string tid = ((CAttribute)terminalInfo["cmatTag"]).Value;
								for(int j = 0 ; j < regAddr.Count ; j++)
								{
									string sAddressId = (string) regAddr[j];
									string szRegDn = "cmatTag="+sAddressId+","+Common.PATH_PHONE_NUM;
									try
									{
										((DServer)oServerNode.DS).Ldap.removeOneProperty(szRegDn, Common.CM_TERMINAL_ID, tid);
										// After this terminal is unlinked, the number keeps its
										// REGFLAG TRUE value only if some terminal still linked to
										// it has REGFLAG TRUE itself.
										Boolean bSkip = false;
										ArrayList ids = ((DServer)oServerNode.DS).Ldap.getProperty(szRegDn, Common.CM_TERMINAL_ID);
										for(int k = 0 ; k < ids.Count ; k ++)
										{
										    // Remaining terminal ids are looked up under
										    // PATH_TERMINAL, not PATH_CM_TERMINAL.
										    string szTerminalDn = "cmatTag=" + ids[k].ToString() + "," + Common.PATH_TERMINAL;
											ArrayList regRef = ((DServer)oServerNode.DS).Ldap.getProperty(szTerminalDn, Common.CM_DEVICE_REGFLAG);
											// The flag counts only when its first value equals
											// Common.TRUE as text; one such terminal is enough to
											// keep the number's flag.
											if(regRef.Count > 0 && regRef[0].ToString().CompareTo(Common.TRUE.ToString())==0)
											{
												bSkip = true;
												break;
											}
										}
										// Removes only the TRUE value of the flag from the number
										// entry, and only when no other linked terminal is
										// flagged.
										if(bSkip==false)
										{

										    ((DServer)oServerNode.DS).Ldap.removeOneProperty(szRegDn, Common.CM_DEVICE_REGFLAG, Common.TRUE.ToString());

										}
									}
									catch(Exception e)
									{
										DebugView.Debug.println(e.ToString());
                                        
									}
								}

							}
							string szRef = "";
							string sRegCm = "0";
							string sPoolId = "";
	
							// Remove the ip phone
							int nTerminalT = Common.PHONE;
							// szRef stays "" when the terminal has no cmatTag, and that empty tag
							// is what IpPhoneResetNotify then receives.
							if(terminalInfo.ContainsKey("cmatTag"))
							{
								szRef = ((CAttribute)terminalInfo["cmatTag"]).Value;
							}
							if(terminalInfo.ContainsKey(Common.TERMINAL_TYPE))
							{
								nTerminalT = int.Parse(((CAttribute)terminalInfo[Common.TERMINAL_TYPE]).Value);
							}
							if(terminalInfo.ContainsKey(Common.CM_DEVICE_REG_CM))
							{
								sRegCm = ((CAttribute)terminalInfo[Common.CM_DEVICE_REG_CM]).Value;
							}
							if(terminalInfo.ContainsKey(Common.CM_DEVICEPOOL_ID))
							{
								sPoolId = ((CAttribute)terminalInfo[Common.CM_DEVICEPOOL_ID]).Value;
							}
							// The reset notice goes out before the terminal entry is deleted.
							Common.IpPhoneResetNotify(oServerNode, szRef);
							((DServer)oServerNode.DS).Ldap.deleteEntry((string)terminalRefs[i]);
						}
						catch(Exception e)
                        {
							// The failing terminal DN is logged with the exception so the loop can
							// go on to the next reference.
							DebugView.Debug.println("err dn=" + terminalRefs[i]+"\r\n"+e.ToString());
                        }
					}
				}
				((DServer)oServerNode.DS).Ldap.deleteEntry(sDn);
				// Counts are refreshed only after the device entry itself has been deleted.
				counter.UpdateCountInfo();
				return true;
			 }
			 catch(Exception e)
			 {
				throw e;
			 }
		}

		/// <summary>
		/// Deletes an auto-upgrade server entry and the single entry its CM_TERMINAL_REF points to.
		/// A failure in that first step is only logged, so the server entry is still deleted. The
		/// counter uses GetParentsDnText of the entry DN and two false flags.
		/// </summary>
		public static bool RemoveAutoUpgradeServer(MenuNode oServerNode, CLdapEntry oEntry)
		{
			try
			{
				try
				{
					Hashtable terminals = ((DServer)oServerNode.DS).Ldap.getProperty(oEntry.getDn());
					if( terminals.ContainsKey (Common.CM_TERMINAL_REF))
					{

						// Only the first value of CM_TERMINAL_REF is used.
						string path = ((CAttribute)terminals[Common.CM_TERMINAL_REF]).Value;
						// A reference equal to PATH_DEVICES itself is not deleted, so the devices
						// container stays in place.
						if(path.CompareTo(Common.PATH_DEVICES) != 0)
						{
						    ((DServer)oServerNode.DS).Ldap.deleteEntry (path);
						}

					}
				}
				catch(Exception e)
				{
					DebugView.Debug.println(e.Message);
				}
				OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, Common.GetParentsDnText(oEntry.getDn()), false, false);
				((DServer)oServerNode.DS).Ldap.deleteEntry(oEntry.getDn());
				counter.UpdateCountInfo();
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Only deletes the entry at sDeviceDn and refreshes counts for its parent DN; no other
		/// entries or servers are touched.
		/// </summary>
		public static bool RemoveBroadcastingServer(MenuNode oServerNode, string sDeviceDn)
		{
			try
			{
				OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, sDeviceDn.Substring(sDeviceDn.IndexOf(',')+1), false, false);
				((DServer)oServerNode.DS).Ldap.deleteEntry(sDeviceDn);
				counter.UpdateCountInfo();
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

        /// <summary>
        /// Removes a UMS server. Its RDN value is taken out of the '&amp;'-separated UMS_UMSLIST of
        /// every UMS mail cluster entry, SscpConnector is told to drop the host, and then the entry
        /// is deleted. Example: list "3&amp;7&amp;9" with RDN "7" becomes "3&amp;9". A list that
        /// was only "7" is written back as an empty value rather than having the attribute removed.
        /// </summary>
        public static bool RemoveUMSServer(MenuNode oServerNode, string sDeviceDn)
		{
			try
			{
				OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, sDeviceDn.Substring(sDeviceDn.IndexOf(',')+1), false, false);
				// The value compared against the list tokens is derived from the device's own DN,
				// not read from an attribute.
				string sRdn = Common.GetParsedRdnValue(Common.GetRdnText(sDeviceDn));
				ArrayList alUmss = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.UMS_MAIL_CLUSTER+")", Common.PATH_UMS_PREFERENCE);
				for(int i = 0 ; i < alUmss.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alUmss[i];
					if(entryInfo.Attributes.ContainsKey(Common.UMS_UMSLIST))
					{
						string sProfileId = ((CAttribute)entryInfo.Attributes[Common.UMS_UMSLIST]).Value;
						// A per-cluster try follows, so one failed update is logged and the other
						// clusters are still processed.
						string[] sTokens = sProfileId.Split('&');
						try
						{
							bool bFind = false;
							// The StringBuilder rebuilds the list without the removed token,
							// adding '&' only between kept tokens so there is no leading or
							// trailing separator.
							StringBuilder sTemp = new StringBuilder();
							for(int j = 0 ; j < sTokens.Length ; j++)
							{
								if(sTokens[j].CompareTo(sRdn)==0)
								{
									bFind = true;
									continue;
								}
								if(sTemp.Length>0)
								{
									sTemp.Append("&");
								}
								sTemp.Append(sTokens[j]);
							}
							// An entry is written only when the token was actually present, so
							// clusters that never listed this server are left untouched.
							if(bFind)
							{
								Hashtable oHash = new Hashtable();
								oHash.Add(Common.UMS_UMSLIST, sTemp.ToString());
								((DServer)oServerNode.DS).Ldap.setProperty(entryInfo.getDn(), oHash);
							}
						}
						catch(Exception e)
						{
							DebugView.Debug.println(e.ToString());
						}
					}
				}

				Hashtable oTerminalInfo = ((DServer)oServerNode.DS).Ldap.getProperty(sDeviceDn);
				// SscpConnector is told only when the device has an IP attribute; an entry without
				// one is still deleted.
				if(oTerminalInfo.ContainsKey(Common.CISCO_IP))
				{
					string sHost = ((CAttribute)oTerminalInfo[Common.CISCO_IP]).Value;
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtUms, sHost);
				}
				((DServer)oServerNode.DS).Ldap.deleteEntry(sDeviceDn);
				counter.UpdateCountInfo();
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Same sequence as RemoveUMSServer, applied to MEDIA_MSLIST on media cluster entries under
		/// PATH_MEDIA_PREFERENCE, with mtMedia passed to SscpConnector.
		/// </summary>
		public static bool RemoveMediaServer(MenuNode oServerNode, string sDeviceDn)
		{
			try
			{
				OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, sDeviceDn.Substring(sDeviceDn.IndexOf(',')+1), false, false);
				// Example: MEDIA_MSLIST "2&4" with RDN "4" is written as "2"; a list of only "4"
				// is written as an empty value.
				string sRdn = Common.GetParsedRdnValue(Common.GetRdnText(sDeviceDn));
				ArrayList alMedias = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.MEDIA_CLUSTER+")", Common.PATH_MEDIA_PREFERENCE);
				for(int i = 0 ; i < alMedias.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alMedias[i];
					if(entryInfo.Attributes.ContainsKey(Common.MEDIA_MSLIST))
					{
						string sProfileId = ((CAttribute)entryInfo.Attributes[Common.MEDIA_MSLIST]).Value;
						string[] sTokens = sProfileId.Split('&');
						try
						{
							bool bFind = false;
							StringBuilder sTemp = new StringBuilder();
							for(int j = 0 ; j < sTokens.Length ; j++)
							{
								if(sTokens[j].CompareTo(sRdn)==0)
								{
									bFind = true;
									continue;
								}
								if(sTemp.Length>0)
								{
									sTemp.Append("&");
								}
								sTemp.Append(sTokens[j]);
							}
							if(bFind)
							{
								Hashtable oHash = new Hashtable();
								oHash.Add(Common.MEDIA_MSLIST, sTemp.ToString());
								((DServer)oServerNode.DS).Ldap.setProperty(entryInfo.getDn(), oHash);
							}
						}
						catch(Exception e)
						{
							DebugView.Debug.println(e.ToString());
						}
					}
				}

				// The device's own entry is read only after the cluster lists are cleaned, to get
				// the host for SscpConnector.
				Hashtable oTerminalInfo = ((DServer)oServerNode.DS).Ldap.getProperty(sDeviceDn);
				if(oTerminalInfo.ContainsKey(Common.CISCO_IP))
				{
					string sHost = ((CAttribute)oTerminalInfo[Common.CISCO_IP]).Value;
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtMedia, sHost);
				}
				((DServer)oServerNode.DS).Ldap.deleteEntry(sDeviceDn);
				counter.UpdateCountInfo();
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Same sequence as RemoveUMSServer, applied to PRESENCE_PREFLIST on presence preference
		/// profiles under PATH_PS_PREFERENCE, with mtPresence passed to SscpConnector.
		/// </summary>
		public static bool RemovePresenceServer(MenuNode oServerNode, string sDeviceDn)
		{
			try
			{
				OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, sDeviceDn.Substring(sDeviceDn.IndexOf(',')+1), false, false);
				string sRdn = Common.GetParsedRdnValue(Common.GetRdnText(sDeviceDn));
				// Every preference profile is fetched, and the match is made in code on the split
				// token list rather than in the filter.
				ArrayList alPresences = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.PRESENCE_PREFPROFILE+")", Common.PATH_PS_PREFERENCE);
				for(int i = 0 ; i < alPresences.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alPresences[i];
					if(entryInfo.Attributes.ContainsKey(Common.PRESENCE_PREFLIST))
					{
						string sProfileId = ((CAttribute)entryInfo.Attributes[Common.PRESENCE_PREFLIST]).Value;
						string[] sTokens = sProfileId.Split('&');
						try
						{
							bool bFind = false;
							StringBuilder sTemp = new StringBuilder();
							for(int j = 0 ; j < sTokens.Length ; j++)
							{
								if(sTokens[j].CompareTo(sRdn)==0)
								{
									bFind = true;
									continue;
								}
								if(sTemp.Length>0)
								{
									sTemp.Append("&");
								}
								sTemp.Append(sTokens[j]);
							}
							if(bFind)
							{
								Hashtable oHash = new Hashtable();
								oHash.Add(Common.PRESENCE_PREFLIST, sTemp.ToString());
								((DServer)oServerNode.DS).Ldap.setProperty(entryInfo.getDn(), oHash);
							}
						}
						catch(Exception e)
						{
							DebugView.Debug.println(e.ToString());
						}
					}
				}
				Hashtable oTerminalInfo = ((DServer)oServerNode.DS).Ldap.getProperty(sDeviceDn);
				if(oTerminalInfo.ContainsKey(Common.CISCO_IP))
				{
					string sHost = ((CAttribute)oTerminalInfo[Common.CISCO_IP]).Value;
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtPresence, sHost);
				}

				((DServer)oServerNode.DS).Ldap.deleteEntry(sDeviceDn);
				counter.UpdateCountInfo();
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Removes a call-manager device by DN. Through the profile its CM_TERMINAL_REF points to,
		/// it collects the linked terminal ids, drops the profile id from gatekeeper preference
		/// lists, deletes the terminals, the profile and the device, refreshes the CM profile
		/// modification stamp, sends a gatekeeper-remove notice per terminal, and removes the hosts
		/// from the event panel. When the device has no CM_TERMINAL_REF, nothing is deleted and
		/// true is still returned.
		/// </summary>
		public static bool removeCM(MenuNode oServerNode, string sDeviceDn)
		{
            // Declared outside the try so the finally block can refresh counts whether the method
            // returns or throws.
            OrganizationEntryCounter counter = null;
            try
            {
                counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, sDeviceDn.Substring(sDeviceDn.IndexOf(',')+1), false, false);
                Hashtable info = ((DServer)oServerNode.DS).Ldap.getProperty(sDeviceDn);
                if(info.ContainsKey(Common.CM_TERMINAL_REF))
                {
                    string szRef = ((CAttribute)info[Common.CM_TERMINAL_REF]).Value;
                    // The profile id is the RDN value of the referenced profile DN; it is the
                    // token looked for in the GK_CM_LIST values.
                    string szCmProfileId = Common.GetRdnValue(szRef);
                    ArrayList alIdList = new ArrayList();
                    // Terminal ids come from the network-domain entries under the profile; each
                    // entry may add both a CM_TERMINAL_ID and a CM_TERMINAL_6ID.
                    ArrayList alDomains = ((DServer)oServerNode.DS).Ldap.searchDirectory("(" + Common.OBJECT_CLASS + "=" + Common.CISCO_NETWORKDOMAIN + ")", szRef);
                    for (int i = 0; i < alDomains.Count; i++)
                    {
                        CLdapEntry domainEntry = (CLdapEntry)alDomains[i];
                        if (domainEntry.Attributes.ContainsKey(Common.CM_TERMINAL_ID))
                        {
                            alIdList.Add(((CAttribute)domainEntry.Attributes[Common.CM_TERMINAL_ID]).Value);
                        }
                        if (domainEntry.Attributes.ContainsKey(Common.CM_TERMINAL_6ID))
                        {
                            alIdList.Add(((CAttribute)domainEntry.Attributes[Common.CM_TERMINAL_6ID]).Value);
                        }
                    }
                    // Check the call manager in use
                    ArrayList entries = Common.GetCmProfileHostAndPort(oServerNode, szCmProfileId);
                    // Host and port entries for the profile are fetched before the profile is
                    // deleted, since they are needed for the event-panel cleanup at the end.
                    if (isCallManagerInuse(((DServer)oServerNode.DS).Ldap, szCmProfileId))
                    {
                        // Only preference profiles that have GK_CM_LIST at all are fetched; the id
                        // itself is matched below on the '&'-split tokens.
                        string szFilter = "(&(" + Common.GK_CM_LIST + "=*)(" + Common.OBJECT_CLASS + "=" + Common.CM_PREF_PROFILE + "))";
                        ArrayList alPreferences = ((DServer)oServerNode.DS).Ldap.searchDirectory(szFilter, Common.PATH_PREFERENCE_PROFILES);

                        for (int i = 0; i < alPreferences.Count; i++)
                        {
                            CLdapEntry entryInfo = (CLdapEntry)alPreferences[i];
                            string sProfileId = ((CAttribute)entryInfo.Attributes["cmatTag"]).Value;
                            string sCallManager = ((CAttribute)entryInfo.Attributes[Common.GK_CM_LIST]).Value;
                            string[] sTokens = sCallManager.Split('&');
                            for (int j = 0; j < sTokens.Length; j++)
                            {
                                if (sTokens[j].CompareTo(szCmProfileId) == 0)
                                {
                                    // When the profile id is the only token, the whole preference
                                    // entry is deleted and its id is taken out of device pools.
                                    // Example: "4" with id 4 deletes the entry, while "4&8" is
                                    // rewritten to "8".
                                    if (sTokens.Length == 1)
                                    {
                                        ((DServer)oServerNode.DS).Ldap.deleteEntry(entryInfo.getDn());
                                        removeCmPreferenceRef(((DServer)oServerNode.DS).Ldap, sProfileId);
                                        // The break ends the token scan for this entry; in the
                                        // multi-token case the rebuild loop below has already
                                        // skipped every copy of the id.
                                        break;
                                    }
                                    // The rebuilt list joins the kept tokens with '&' and never
                                    // starts or ends with a separator.
                                    StringBuilder sTemp = new StringBuilder();

                                    for (int k = 0; k < sTokens.Length; k++)
                                    {
                                        if (sTokens[k].CompareTo(szCmProfileId) == 0)
                                        {
                                            continue;
                                        }
                                        if (sTemp.Length != 0)
                                        {
                                            sTemp.Append("&");
                                        }
                                        sTemp.Append(sTokens[k]);
                                    }
                                    Hashtable oHashSet = new Hashtable();
                                    oHashSet.Add(Common.GK_CM_LIST, new CAttribute(Common.GK_CM_LIST, sTemp.ToString(), false));
                                    ((DServer)oServerNode.DS).Ldap.setPropertyMultiValue(entryInfo.getDn(), oHashSet);
                                    break;
                                }
                            }
                        }
                    }
                    // Each terminal delete has its own empty catch, so one missing terminal does
                    // not stop the others.
                    for (int i = 0; i < alIdList.Count; i++)
                    {
                        try
                        {
                            ((DServer)oServerNode.DS).Ldap.deleteEntry("cmatTag=" + alIdList[i].ToString() + "," + Common.PATH_CM_TERMINAL);
                        }
                        catch (Exception e)
                        { }
                    }

                    // Failures deleting the profile are ignored, so the device entry below is
                    // still deleted.
                    try
                    {
                        ((DServer)oServerNode.DS).Ldap.deleteEntry(szRef, true);
                    }
                    catch (Exception e)
                    {

                    }

                    // The device entry is deleted after its profile and terminals; a failure here
                    // is also ignored.
                    try
                    {
                        ((DServer)oServerNode.DS).Ldap.deleteEntry(sDeviceDn, true);
                    }
                    catch (Exception e)
                    {

                    }

                    // The CM profile tree's modification stamp is refreshed once, after all
                    // deletions.
                    Common.UpdateLastModAttr(((DServer)oServerNode.DS).Ldap, Common.PATH_CM_PROFILES);
                    if (alIdList != null && alIdList.Count > 0)
                    {
                        for (int i = 0; i < alIdList.Count; i++)
                        {
                            try
                            {
                                // One gatekeeper-remove path per collected terminal id,
                                // "/configure/call-manager/gatekeeper/remove/<id>"; a failed
                                // notice is logged and the rest still go out.
                                Common.SendCallManagerNotify(oServerNode, "/configure/call-manager/gatekeeper/remove/" + alIdList[i].ToString());
                            }
                            catch (Exception e)
                            {
                                DebugView.Debug.println(e.ToString());
                            }
                        }
                    }
                    for (int i = 0; i < entries.Count; i++)
                    {
                        string szHost = entries[i].ToString();
                        string[] szHosts = szHost.Split('&');
                        // Each host entry is '&'-separated, and only its first part is used.
                        // Entries with one part, or runs without a main window (Common.Main null),
                        // are skipped.
                        if (szHosts.Length > 1 && Common.Main != null)
                        {
                            Common.Main.getEventPanel().RemoveXmlDevice(szHosts[0]);
                        }
                    }
                }
                // Reached whether or not the profile branch ran.
                return true;
			}
			catch(Exception e)
            {
				// Errors are logged and then passed on; the finally block still refreshes counts.
				DebugView.Debug.println(e.ToString());
				throw e;
            }
            finally
            {
                if(counter != null)
                {
                    counter.UpdateCountInfo();
                }
            }

		}

		/// <summary>
		/// Returns true as soon as any gatekeeper preference profile lists sCmProfileId as one of
		/// its '&amp;'-separated GK_CM_LIST tokens. Search failures are passed to the caller.
		/// </summary>
		private static bool isCallManagerInuse(CManager oLdap, string sCmProfileId)
		{
			try
			{
				// The "=*" term guarantees each returned entry has GK_CM_LIST, so it is read below
				// without a presence check.
				string szFilter = "(&("+Common.GK_CM_LIST+"=*)("+Common.OBJECT_CLASS+"="+Common.CM_PREF_PROFILE+"))";
				ArrayList alPreferences = (ArrayList)oLdap.searchDirectory(szFilter, Common.PATH_PREFERENCE_PROFILES);

				for(int i = 0 ; i < alPreferences.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alPreferences[i];
					string sCallManager = ((CAttribute)entryInfo.Attributes[Common.GK_CM_LIST]).Value;
					string[] sTokens = sCallManager.Split('&');
					for(int j = 0 ; j < sTokens.Length ; j++)
					{
						// Tokens must match exactly; "4" does not match "14" because the list is
						// split rather than searched for a substring.
						if(sCmProfileId.CompareTo(sTokens[j])==0)
						{
							DebugView.Debug.println(DebugView.DEBUG, "IsCallManagerInuse(): cluster profile Inuse..");
							return true;
						}
					}
				}
			}
			catch(Exception e)
            {
				throw e;
            }
            return false;
		}

		/// <summary>
		/// Removes the value sPreferenceId from GK_PREFERENCE_ID on every device pool that holds
		/// it. A failure on one pool is ignored; a failed search is logged.
		/// </summary>
		private static void removeCmPreferenceRef(CManager oLdap, string sPreferenceId)
		{
			try
			{
				// The filter matches pools holding this preference id among their GK_PREFERENCE_ID
				// values, so only those pools are changed.
				string szFilter = "(&("+Common.GK_PREFERENCE_ID+"="+sPreferenceId+")("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICEPOOL+"))";
				ArrayList alPreferences = oLdap.searchDirectory(szFilter, Common.PATH_DEVICE_POOL);

				for(int i = 0 ; i < alPreferences.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alPreferences[i];
					try
					{
						// removeOneProperty takes out only the given value, so other preference
						// ids on the same pool stay.
						oLdap.removeOneProperty(entryInfo.getDn(), Common.GK_PREFERENCE_ID, sPreferenceId);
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

		/// <summary>
		/// Removes a trunk entry and every route reference to its terminal tag. In order: route
		/// patterns listed in the terminal's CM_DEVICE_ADDRESS (only those of type ROUTE),
		/// CM_ROUTETRUNK_ID on DN patterns, matching segments of CM_ROUTE_TRUNKID on DN patterns,
		/// matching ids in routing group CM_TRUNKLIST, then the terminal and the trunk entry. Any
		/// failure outside the per-address loop goes to the caller, and counts are then not
		/// refreshed.
		/// </summary>
		public static bool RemoveTrunk(MenuNode oServerNode, CLdapEntry oEntry)
		{
			try
			{
				OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, oEntry.getDn().Substring(oEntry.getDn().IndexOf(',')+1));
				// CM_TERMINAL_REF is read without a presence check; an entry without it throws
				// here before anything is deleted.
				string sRef = ((CAttribute)oEntry.Attributes[Common.CM_TERMINAL_REF]).Value;
				Hashtable terminalInfo = ((DServer)oServerNode.DS).Ldap.getProperty(sRef);
				// This cmatTag value is the trunk id that is searched for and stripped from all
				// route data below.
				string sRouteTrunkTagId = ((CAttribute)terminalInfo["cmatTag"]).Value;
				if(terminalInfo.ContainsKey(Common.CM_DEVICE_ADDRESS))
				{
					ArrayList alAddressId = ((CAttribute)terminalInfo[Common.CM_DEVICE_ADDRESS]).getValues();
					for(int i = 0 ; i < alAddressId.Count ; i++)
					{
						try
						{
							// Each address id names a route pattern entry
							// "cmatTag=<id>,PATH_ROUTE_PATTERN".
							string szDn = "cmatTag=" + alAddressId[i] + "," + Common.PATH_ROUTE_PATTERN;
							Hashtable address = ((DServer)oServerNode.DS).Ldap.getProperty(szDn);
							int nRouteType = Common.ROUTE;
							// A pattern without ROUTE_ADDRESS_TYPE throws here into the catch and
							// is kept; the initial assignment above is overwritten before it is
							// used.
							nRouteType = int.Parse(((CAttribute)address[Common.ROUTE_ADDRESS_TYPE]).Value);
							// Only plain ROUTE patterns are deleted; DN patterns survive and are
							// cleaned by the steps below instead.
							if (nRouteType == Common.ROUTE)
							{
								((DServer)oServerNode.DS).Ldap.deleteEntry(szDn);
							}
						}
						catch(Exception e)
						{
							DebugView.Debug.println(e.ToString());
						}
					}
				}

				// Remove All Dn Pattern Route Pattern
				string filter = "(&("
						+Common.CM_ROUTETRUNK_ID+"="+sRouteTrunkTagId+")("
						+Common.ROUTE_ADDRESS_TYPE+"="+Common.DNPATTERN+")("
						+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTEADDRESS+"))";

				// DN patterns bound to this trunk through CM_ROUTETRUNK_ID keep their entry but
				// lose that attribute.
				ArrayList alAddresses = ((DServer)oServerNode.DS).Ldap.searchDirectory(filter, Common.PATH_ROUTE_PATTERN);
				for(int i = 0 ; i < alAddresses.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alAddresses[i];
					ArrayList attributes = new ArrayList();
					attributes.Add(Common.CM_ROUTETRUNK_ID);
					((DServer)oServerNode.DS).Ldap.removeProperties(entryInfo.getDn(),attributes);
				}

				// Remove Trunk Ids in Route pattern
				filter = "(&("
					+Common.CM_ROUTE_TRUNKID+"=*)("
					+Common.ROUTE_ADDRESS_TYPE+"="+Common.DNPATTERN+")("
					+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTEADDRESS+"))";

				// The second pass looks at every DN pattern that has CM_ROUTE_TRUNKID, whatever
				// trunk it names, and filters the segments in code.
				alAddresses = ((DServer)oServerNode.DS).Ldap.searchDirectory(filter, Common.PATH_ROUTE_PATTERN);
				for(int i = 0 ; i < alAddresses.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alAddresses[i];
					if(entryInfo.Attributes.ContainsKey(Common.CM_ROUTE_TRUNKID))
					{
						string sTrunkId = ((CAttribute)entryInfo.Attributes[Common.CM_ROUTE_TRUNKID]).Value;
						// The value is '/'-separated segments, each an '&'-separated list of
						// key=value pairs. Example: "id=5&w=1/id=9&w=2" with trunk 5 becomes
						// "id=9&w=2".
						string[] sTrunks = sTrunkId.Split('/');
						string sTempTrunk = "";
						bool bFind = false;
						for(int j = 0 ; j < sTrunks.Length ; j++)
						{
							CAttributeTokenizer oToken = new CAttributeTokenizer(sTrunks[j], "&");
							// The segment is compared through the value GetKeyByValue("id", "=")
							// returns for it; segments whose result differs from the trunk id are
							// kept unchanged.
							string id = oToken.GetKeyByValue("id","=");
							if(id.CompareTo(sRouteTrunkTagId)!=0)
							{
								if(sTempTrunk.Length>0)
								{
									sTempTrunk = sTempTrunk + "/";
								}
								sTempTrunk = sTempTrunk + sTrunks[j];
							}
							else
							{
								bFind = true;
							}
						}
						if(bFind)
						{
							// When every segment is removed, the attribute is deleted rather than
							// written as an empty string.
							if(sTempTrunk.CompareTo("")==0)
							{
								ArrayList attributes = new ArrayList();
								attributes.Add(Common.CM_ROUTE_TRUNKID);
								((DServer)oServerNode.DS).Ldap.removeProperties(entryInfo.getDn(),attributes);
							}
							else
							{
								Hashtable oHash = new Hashtable();
								oHash.Add(Common.CM_ROUTE_TRUNKID, new CAttribute(Common.CM_ROUTE_TRUNKID, sTempTrunk, false));
								((DServer)oServerNode.DS).Ldap.setPropertyMultiValue(entryInfo.getDn(), oHash);
							}
						}
					}
				}

				// Remove Trunk Ids in Route Group
				ArrayList alRoutingGroups = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTINGGROUP+")", Common.PATH_ROUTING_GROUP);
				// Routing groups are fetched in full and each CM_TRUNKLIST is filtered in code.
				for(int i = 0 ; i < alRoutingGroups.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alRoutingGroups[i];
					if(entryInfo.Attributes.ContainsKey(Common.CM_TRUNKLIST))
					{
						string sTrunkId = ((CAttribute)entryInfo.Attributes[Common.CM_TRUNKLIST]).Value;
						// Here the '/'-separated parts are bare trunk ids. Example: "3/5/8" with
						// trunk 5 becomes "3/8", and a list of only "5" has the attribute removed.
						string[] sTrunks = sTrunkId.Split('/');
						string sTempTrunk = "";
						bool bFind = false;
						for(int j = 0 ; j < sTrunks.Length ; j++)
						{
							if(sTrunks[j].CompareTo(sRouteTrunkTagId)!=0)
							{
								if(sTempTrunk.Length>0)
								{
									sTempTrunk = sTempTrunk + "/";
								}
								sTempTrunk = sTempTrunk + sTrunks[j];
							}
							else
							{
								bFind = true;
							}
						}
						if(bFind)
						{
							if(sTempTrunk.CompareTo("")==0)
							{
								ArrayList attributes = new ArrayList();
								attributes.Add(Common.CM_TRUNKLIST);
								((DServer)oServerNode.DS).Ldap.removeProperties(entryInfo.getDn(),attributes);
							}
							else
							{
								Hashtable oHash = new Hashtable();
								oHash.Add(Common.CM_TRUNKLIST, new CAttribute(Common.CM_TRUNKLIST, sTempTrunk, false));
								((DServer)oServerNode.DS).Ldap.setPropertyMultiValue(entryInfo.getDn(), oHash);
							}
						}
					}
				}
				((DServer)oServerNode.DS).Ldap.deleteEntry(sRef);
				((DServer)oServerNode.DS).Ldap.deleteEntry(oEntry.getDn());
				// Reached only when no step above threw, and only after both the terminal and the
				// trunk entry are gone.
				counter.UpdateCountInfo();
			}
			catch(Exception e)
			{
				throw e;
			}
			return true;
		}

		/// <summary>
		/// Removes a gatekeeper entry. It unlinks its terminal from registered addresses, sends a
		/// gatekeeper-remove command to every call-manager host, cleans the same route data as
		/// RemoveTrunk, deletes the terminal and then the entry. A directory result of
		/// NO_SUCH_OBJECT is tolerated at both the inner and the outer level, and the method then
		/// returns true. HTTP failures raise a warning dialog per host and do not stop the removal.
		/// </summary>
		public static bool RemoveGatekeeper(MenuNode oServerNode, CLdapEntry oEntry)
		{
			// Taken before the try so both the inner and the outer steps use the same DServer.
			DServer oDserver = (DServer)oServerNode.DS;
			try
			{
				OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, oEntry.getDn().Substring(oEntry.getDn().IndexOf(',')+1));
				string sRouteTrunkTagId = "";
				// Without CM_TERMINAL_REF the HTTP and route cleanup are skipped and only the
				// gatekeeper entry is deleted.
				if(oEntry.Attributes.ContainsKey(Common.CM_TERMINAL_REF))
				{
					string sRef = ((CAttribute)oEntry.Attributes[Common.CM_TERMINAL_REF]).Value;
					// The trunk id is the parsed RDN value of the terminal DN, and it is what both
					// the remove command and the route cleanup use.
					sRouteTrunkTagId = Common.GetParsedRdnValue(Common.GetRdnText(sRef));
					Hashtable terminalInfo = ((DServer)oServerNode.DS).Ldap.getProperty(sRef);
					// remove the terminal id from registed address
					if(terminalInfo.ContainsKey(Common.CM_DEVICE_REGADDR))
					{

						// Each registered-address value is itself a DN; only the value equal to
						// sRef is removed from its CM_TERMINAL_REF, and a failure goes to Trace.
						ArrayList alRegAddress = ((CAttribute)terminalInfo[Common.CM_DEVICE_REGADDR]).getValues();
						for(int i = 0 ; i < alRegAddress.Count ; i++)
						{
							try
							{
								((DServer)oServerNode.DS).Ldap.removeOneProperty(alRegAddress[i].ToString(), Common.CM_TERMINAL_REF, sRef);
							}
							catch(Exception e)
							{
								System.Diagnostics.Trace.WriteLine(e.ToString());
							}
						}
					}

					// An empty id would build a command for no gatekeeper, so the HTTP step needs
					// a non-empty RDN value.
					if(sRouteTrunkTagId.Length >0)
					{

						// Delete network gatekeeper
						ArrayList alProxyList = Common.GetCallManagerAllHost(oServerNode);

						// Reset for every host in the loop, so a "FALSE" on one host does not
						// carry over to the next.
						bool IsHttps = true;
						for(int i = 0 ; i < alProxyList.Count ; i++)
						{
							// Each host string is '&'-separated: [0] host, [1] port, [2] and [3]
							// passed on to CSocketMgr, and an optional [4]. A string with fewer
							// than four parts throws into the catch below and shows the warning.
							string [] sProxySettings = alProxyList[i].ToString().Split('&');
							IsHttps = true;
							try
							{
								if (sProxySettings.Length >4 && sProxySettings[4].CompareTo("FALSE")==0)
								{
									IsHttps= false;
								}
								CSocketMgr socket = new CSocketMgr(sProxySettings[0], int.Parse(sProxySettings[1]), IsHttps, sProxySettings[2], sProxySettings[3]);
								ArrayList alResult = socket.SendHttpCli("/configure/call-manager/gatekeeper/remove/"+sRouteTrunkTagId);
								// The command counts as successful only when the first returned
								// line is "1"; anything else shows a warning and the loop goes on.
								if(((string)alResult[0]).CompareTo("1") !=0)
								{
									string szMessage = "Gatekeeper delete failed! please confirm call manager IP ["+sProxySettings[0]+"]";
									MessageBox.Show(szMessage, "Error" , MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
							catch(Exception e)
							{
								string szMessage = e.Message+"\r\nGatekeeper delete failed! please confirm call manager IP ["+sProxySettings[0]+"]";
								MessageBox.Show(szMessage, "Error" , MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}	
						}
					}

					// The route cleanup and terminal delete share one try, so a NO_SUCH_OBJECT
					// here skips the remaining steps but still lets the gatekeeper entry be
					// deleted.
					try
					{
						// Remove All Dn Pattern Route Pattern
						string filter = "(&("
							+Common.CM_ROUTETRUNK_ID+"="+sRouteTrunkTagId+")("
							+Common.ROUTE_ADDRESS_TYPE+"="+Common.DNPATTERN+")("
							+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTEADDRESS+"))";

						// Same three-step route cleanup as RemoveTrunk: drop CM_ROUTETRUNK_ID from
						// DN patterns bound to this trunk.
						ArrayList alAddresses = oDserver.Ldap.searchDirectory(filter, Common.PATH_ROUTE_PATTERN);
						for(int i = 0 ; i < alAddresses.Count ; i++)
						{
							CLdapEntry entryInfo = (CLdapEntry)alAddresses[i];
							ArrayList attributes = new ArrayList();
							attributes.Add(Common.CM_ROUTETRUNK_ID);
							oDserver.Ldap.removeProperties(entryInfo.getDn(),attributes);
						}

						// Remove Trunk Ids in Route pattern
						filter = "(&("
							+Common.CM_ROUTE_TRUNKID+"=*)("
							+Common.ROUTE_ADDRESS_TYPE+"="+Common.DNPATTERN+")("
							+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTEADDRESS+"))";

						// Then filter the '/'-separated CM_ROUTE_TRUNKID segments by their id,
						// removing the attribute when nothing remains.
						alAddresses = oDserver.Ldap.searchDirectory(filter, Common.PATH_ROUTE_PATTERN);
						for(int i = 0 ; i < alAddresses.Count ; i++)
						{
							CLdapEntry entryInfo = (CLdapEntry)alAddresses[i];
							if(entryInfo.Attributes.ContainsKey(Common.CM_ROUTE_TRUNKID))
							{
								string sTrunkId = ((CAttribute)entryInfo.Attributes[Common.CM_ROUTE_TRUNKID]).Value;
								string[] sTrunks = sTrunkId.Split('/');
								string sTempTrunk = "";
								bool bFind = false;
								for(int j = 0 ; j < sTrunks.Length ; j++)
								{
									CAttributeTokenizer oToken = new CAttributeTokenizer(sTrunks[j], "&");
									string id = oToken.GetKeyByValue("id","=");
									if(id.CompareTo(sRouteTrunkTagId)!=0)
									{
										if(sTempTrunk.Length>0)
										{
											sTempTrunk = sTempTrunk + "/";
										}
										sTempTrunk = sTempTrunk + sTrunks[j];
									}
									else
									{
										bFind = true;
									}
								}
								if(bFind)
								{
									if(sTempTrunk.CompareTo("")==0)
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.CM_ROUTE_TRUNKID);
										oDserver.Ldap.removeProperties(entryInfo.getDn(),attributes);
									}
									else
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.CM_ROUTE_TRUNKID, new CAttribute(Common.CM_ROUTE_TRUNKID, sTempTrunk, false));
										oDserver.Ldap.setPropertyMultiValue(entryInfo.getDn(), oHash);
									}
								}
							}
						}

						// Remove Trunk Ids in Route Group
						ArrayList alRoutingGroups = oDserver.Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTINGGROUP+")", Common.PATH_ROUTING_GROUP);
						// Finally strip the bare trunk id from routing-group CM_TRUNKLIST values,
						// removing the attribute when the list ends up empty.
						for(int i = 0 ; i < alRoutingGroups.Count ; i++)
						{
							CLdapEntry entryInfo = (CLdapEntry)alRoutingGroups[i];
							if(entryInfo.Attributes.ContainsKey(Common.CM_TRUNKLIST))
							{
								string sTrunkId = ((CAttribute)entryInfo.Attributes[Common.CM_TRUNKLIST]).Value;
								string[] sTrunks = sTrunkId.Split('/');
								string sTempTrunk = "";
								bool bFind = false;
								for(int j = 0 ; j < sTrunks.Length ; j++)
								{
									if(sTrunks[j].CompareTo(sRouteTrunkTagId)!=0)
									{
										if(sTempTrunk.Length>0)
										{
											sTempTrunk = sTempTrunk + "/";
										}
										sTempTrunk = sTempTrunk + sTrunks[j];
									}
									else
									{
										bFind = true;
									}
								}
								if(bFind)
								{
									if(sTempTrunk.CompareTo("")==0)
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.CM_TRUNKLIST);
										oDserver.Ldap.removeProperties(entryInfo.getDn(),attributes);
									}
									else
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.CM_TRUNKLIST, new CAttribute(Common.CM_TRUNKLIST, sTempTrunk, false));
										oDserver.Ldap.setPropertyMultiValue(entryInfo.getDn(), oHash);
									}
								}
							}
						}
						// The terminal is deleted only after every reference to its id has been
						// cleaned.
						oDserver.Ldap.deleteEntry(sRef);
					}
					catch(Exception e)
					{
						DebugView.Debug.println(e.ToString());
						// The exception message must equal this exact text to be tolerated; any
						// other error goes to the outer catch.
						if(e.Message.CompareTo("Error code [32] -> NO_SUCH_OBJECT")!=0)
						{
							throw e;
						}
					}
				}
				// Reached after the inner block even when it ended with NO_SUCH_OBJECT.
				oDserver.Ldap.deleteEntry(oEntry.getDn());
				counter.UpdateCountInfo();
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
				// A NO_SUCH_OBJECT at this level skips UpdateCountInfo and still returns true.
				if(e.Message.CompareTo("Error code [32] -> NO_SUCH_OBJECT")!=0)
				{
					throw e;
				}
			}
			return true;
		}

		/// <summary>
		/// Removes a proxy server entry. It sends the gatekeeper-remove command to each
		/// call-manager host first, then rewrites each registered address to drop this trunk from
		/// CM_DEVICE_REGINFO and CM_TERMINAL_REF, runs the same route cleanup as RemoveTrunk, and
		/// deletes the terminal and the entry. NO_SUCH_OBJECT is tolerated the same way as in
		/// RemoveGatekeeper.
		/// </summary>
		public static bool RemoveProxyServer(MenuNode oServerNode, CLdapEntry oEntry)
		{
			try
			{
				OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, oEntry.getDn().Substring(oEntry.getDn().IndexOf(',')+1));
				DServer oDserver = (DServer)oServerNode.DS;
				string sRouteTrunkTagId = "";
				if(oEntry.Attributes.ContainsKey(Common.CM_TERMINAL_REF))
				{
					string sRef = ((CAttribute)oEntry.Attributes[Common.CM_TERMINAL_REF]).Value;
					// The trunk id comes from the RDN of the referenced terminal DN and is used
					// both in the HTTP path and as the key dropped from registration info.
					sRouteTrunkTagId = Common.GetParsedRdnValue(Common.GetRdnText(sRef));

					bool IsHttps = true;
					ArrayList alProxyList = Common.GetCallManagerAllHost(oServerNode);
					// Host strings use the same '&'-separated layout as in RemoveGatekeeper; a
					// failure on one host shows a warning and the loop goes on.
					for(int i = 0 ; i < alProxyList.Count ; i++)
					{
						string [] sProxySettings = alProxyList[i].ToString().Split('&');
						IsHttps = true;
						try
						{
							if (sProxySettings.Length >4 && sProxySettings[4].CompareTo("FALSE")==0)
							{
								IsHttps= false;
							}
							CSocketMgr socket = new CSocketMgr(sProxySettings[0], int.Parse(sProxySettings[1]), IsHttps, sProxySettings[2], sProxySettings[3]);
							ArrayList alResult = socket.SendHttpCli("/configure/call-manager/gatekeeper/remove/"+sRouteTrunkTagId);
							if(((string)alResult[0]).CompareTo("1") !=0)
							{
								MessageBox.Show("ProxyServer delete failed! please confirm call manager IP ["+sProxySettings[0]+"]", "Error" , MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						catch(Exception e)
						{
							string szMessage = e.Message+"\r\nProxy server delete failed! please confirm call manager IP ["+sProxySettings[0]+"]";
							MessageBox.Show(szMessage, "Error" , MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}


					// Directory cleanup starts only after all HTTP attempts have finished,
					// whatever their results.
					try
					{
						Hashtable terminalInfo = oDserver.Ldap.getProperty(sRef);
						if(terminalInfo.ContainsKey(Common.CM_DEVICE_REGADDR))
						{

							// Each value is the DN of a registered-address entry, which is read
							// and rewritten on its own.
							ArrayList alRegAddress = ((CAttribute)terminalInfo[Common.CM_DEVICE_REGADDR]).getValues();
							for(int i = 0 ; i < alRegAddress.Count ; i++)
							{
								StringBuilder sDelete = new StringBuilder();

								Hashtable oHashSet = new Hashtable();
								Hashtable registedInfo = oDserver.Ldap.getProperty(alRegAddress[i].ToString());
								// CM_DEVICE_REGINFO holds '&'-separated key=value pairs keyed by
								// trunk id. Example: "5=a&9=b" with trunk 5 is rebuilt as "9=b".
								if(registedInfo.ContainsKey(Common.CM_DEVICE_REGINFO))
								{

									string sRegInfos = "";
									sRegInfos = ((CAttribute)registedInfo[Common.CM_DEVICE_REGINFO]).Value;
									CAttributeTokenizer oTokens = new CAttributeTokenizer(sRegInfos, "&");
									ArrayList alTokens= oTokens.GetArrayTokens("=");

									for(int j = 0 ; j < alTokens.Count ; j++)
									{
										ListObject item = (ListObject)alTokens[j];
										// Pairs whose key differs from the trunk id are copied
										// back as key=item text, each followed by '&'.
										if(item.GetKey().CompareTo(sRouteTrunkTagId)!=0)
										{
											sDelete.Append(item.GetKey()); sDelete.Append("="); sDelete.Append(item.ToString()); sDelete.Append("&");
										}
									}
								}
								Hashtable oHash = new Hashtable();
								ArrayList alRegTerminals = new ArrayList();

								// The rebuilt CM_TERMINAL_REF holds every reference except sRef,
								// and it is only written when at least one other reference
								// remains.
								if(registedInfo.ContainsKey(Common.CM_TERMINAL_REF))
								{
									ArrayList alReg = ((CAttribute)registedInfo[Common.CM_TERMINAL_REF]).getValues();
									for(int j = 0 ; j < alReg.Count ; j++)
									{
										if(alReg[j].ToString().CompareTo(sRef)!=0)
										{
											alRegTerminals.Add(alReg[j].ToString());
										}
									}
									if(alRegTerminals.Count > 0)
									{
										oHash.Add(Common.CM_TERMINAL_REF, new CAttribute(Common.CM_TERMINAL_REF, alRegTerminals, false));
									}
								}

								string sTempStr = "";
								if(sDelete.Length>0)
								{
									// Drops the trailing '&' left by the rebuild loop.
									sTempStr = sDelete.ToString().Substring(0,sDelete.Length-1);
								}
								ArrayList attributes = new ArrayList();
								try
								{
									// A non-empty rebuild is queued with the other changes; an
									// empty one removes the attribute at once. Any failure in this
									// block is logged and the loop moves to the next address.
									if(sTempStr.CompareTo("") != 0)
									{
										attributes.Add(sTempStr);
										oHash.Add(Common.CM_DEVICE_REGINFO, new CAttribute(Common.CM_DEVICE_REGINFO, attributes, false));
									}
									else
									{

										attributes.Add(Common.CM_DEVICE_REGINFO);
										oDserver.Ldap.removeProperties(alRegAddress[i].ToString(), attributes);
									}
									// Both attributes go out in one setPropertyMultiValue call
									// when either was queued.
									if(oHash.Count > 0)
									{
										oDserver.Ldap.setPropertyMultiValue(alRegAddress[i].ToString(), oHash);
									}
								}
								catch(Exception e)
								{
								    DebugView.Debug.println(e.ToString());
								}
							}
						}
						// Remove All Dn Pattern Route Pattern
						string filter = "(&("
							+Common.CM_ROUTETRUNK_ID+"="+sRouteTrunkTagId+")("
							+Common.ROUTE_ADDRESS_TYPE+"="+Common.DNPATTERN+")("
							+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTEADDRESS+"))";

						// From here on the route cleanup matches RemoveTrunk step for step, using
						// the trunk id from the terminal DN.
						ArrayList alAddresses = oDserver.Ldap.searchDirectory(filter, Common.PATH_ROUTE_PATTERN);
						for(int i = 0 ; i < alAddresses.Count ; i++)
						{
							CLdapEntry entryInfo = (CLdapEntry)alAddresses[i];
							ArrayList attributes = new ArrayList();
							attributes.Add(Common.CM_ROUTETRUNK_ID);
							oDserver.Ldap.removeProperties(entryInfo.getDn(),attributes);
						}

						// Remove Trunk Ids in Route pattern
						filter = "(&("
							+Common.CM_ROUTE_TRUNKID+"=*)("
							+Common.ROUTE_ADDRESS_TYPE+"="+Common.DNPATTERN+")("
							+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTEADDRESS+"))";

						alAddresses = oDserver.Ldap.searchDirectory(filter, Common.PATH_ROUTE_PATTERN);
						for(int i = 0 ; i < alAddresses.Count ; i++)
						{
							CLdapEntry entryInfo = (CLdapEntry)alAddresses[i];
							if(entryInfo.Attributes.ContainsKey(Common.CM_ROUTE_TRUNKID))
							{
								string sTrunkId = ((CAttribute)entryInfo.Attributes[Common.CM_ROUTE_TRUNKID]).Value;
								string[] sTrunks = sTrunkId.Split('/');
								string sTempTrunk = "";
								bool bFind = false;
								for(int j = 0 ; j < sTrunks.Length ; j++)
								{
									CAttributeTokenizer oToken = new CAttributeTokenizer(sTrunks[j], "&");
									string id = oToken.GetKeyByValue("id","=");
									if(id.CompareTo(sRouteTrunkTagId)!=0)
									{
										if(sTempTrunk.Length>0)
										{
											sTempTrunk = sTempTrunk + "/";
										}
										sTempTrunk = sTempTrunk + sTrunks[j];
									}
									else
									{
										bFind = true;
									}
								}
								if(bFind)
								{
									if(sTempTrunk.CompareTo("")==0)
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.CM_ROUTE_TRUNKID);
										oDserver.Ldap.removeProperties(entryInfo.getDn(),attributes);
									}
									else
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.CM_ROUTE_TRUNKID, new CAttribute(Common.CM_ROUTE_TRUNKID, sTempTrunk, false));
										oDserver.Ldap.setPropertyMultiValue(entryInfo.getDn(), oHash);
									}
								}
							}
						}

						// Remove Trunk Ids in Route Group
						ArrayList alRoutingGroups = oDserver.Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.CISCO_ROUTINGGROUP+")", Common.PATH_ROUTING_GROUP);
						for(int i = 0 ; i < alRoutingGroups.Count ; i++)
						{
							CLdapEntry entryInfo = (CLdapEntry)alRoutingGroups[i];
							if(entryInfo.Attributes.ContainsKey(Common.CM_TRUNKLIST))
							{
								string sTrunkId = ((CAttribute)entryInfo.Attributes[Common.CM_TRUNKLIST]).Value;
								string[] sTrunks = sTrunkId.Split('/');
								string sTempTrunk = "";
								bool bFind = false;
								for(int j = 0 ; j < sTrunks.Length ; j++)
								{
									if(sTrunks[j].CompareTo(sRouteTrunkTagId)!=0)
									{
										if(sTempTrunk.Length>0)
										{
											sTempTrunk = sTempTrunk + "/";
										}
										sTempTrunk = sTempTrunk + sTrunks[j];
									}
									else
									{
										bFind = true;
									}
								}
								if(bFind)
								{
									if(sTempTrunk.CompareTo("")==0)
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.CM_TRUNKLIST);
										oDserver.Ldap.removeProperties(entryInfo.getDn(),attributes);
									}
									else
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.CM_TRUNKLIST, new CAttribute(Common.CM_TRUNKLIST, sTempTrunk, false));
										oDserver.Ldap.setPropertyMultiValue(entryInfo.getDn(), oHash);
									}
								}
							}
						}
						// The terminal entry is deleted last within the inner block.
						oDserver.Ldap.deleteEntry(sRef);
					}
					catch(Exception e)
					{
						// Here a NO_SUCH_OBJECT is tolerated without logging, unlike in
						// RemoveGatekeeper.
						if(e.Message.CompareTo("Error code [32] -> NO_SUCH_OBJECT")!=0)
						{
							throw e;
						}
					}
				}
				// The proxy entry is deleted even when the inner block stopped on NO_SUCH_OBJECT.
				oDserver.Ldap.deleteEntry(oEntry.getDn());
				counter.UpdateCountInfo();
			}
			catch(Exception e)
			{
				if(e.Message.CompareTo("Error code [32] -> NO_SUCH_OBJECT")!=0)
				{
					throw e;
				}
			}
			return true;
		}

		/// <summary>
		/// Removes an MCU device using the entry passed in, without reading it again. It deletes
		/// the first referenced conference resource, deletes the device, refreshes counts, and only
		/// then tells SscpConnector to drop the host. NO_SUCH_OBJECT at either level is tolerated
		/// and gives true.
		/// </summary>
		public static bool RemoveMCUDevice(MenuNode oServerNode, CLdapEntry oDeviceEntry)
		{
            try
            {
                OrganizationEntryCounter counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal,OperationMode.omDelete, oDeviceEntry.getDn().Substring(oDeviceEntry.getDn().IndexOf(',') + 1), false, false);
                string sHost = "";
                // The host stays "" when the entry has no IP attribute, and that empty host is
                // still passed to removeSvr.
                if(oDeviceEntry.Attributes.ContainsKey(Common.CISCO_IP))
                {
                    sHost = ((CAttribute)oDeviceEntry.Attributes[Common.CISCO_IP]).Value;
                }
                if(oDeviceEntry.Attributes.ContainsKey(Common.CONFERENCE_RESOURCEREF))
                {
                    ArrayList entries = ((CAttribute)oDeviceEntry.Attributes[Common.CONFERENCE_RESOURCEREF]).getValues();
                    // Only the first CONFERENCE_RESOURCEREF value is deleted.
                    string szProfileRef = (string)entries[0];
                    string szDn = szProfileRef;
                    try
                    {
                        ((DServer)oServerNode.DS).Ldap.deleteEntry(szDn);
                    }
                    catch(Exception e)
                    {
                        // A missing resource entry is tolerated so the device itself can still be
                        // deleted.
                        if (e.Message.CompareTo("Error code [32] -> NO_SUCH_OBJECT") != 0)
                        {
                            throw e;
                        }
                    }
                }

                ((DServer)oServerNode.DS).Ldap.deleteEntry(oDeviceEntry.getDn());
                // Counts are refreshed before SscpConnector is told; if the directory delete
                // throws, neither step runs.
                counter.UpdateCountInfo();
                ((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtMcu, sHost);
            }
            catch(Exception e)
            {
                if (e.Message.CompareTo("Error code [32] -> NO_SUCH_OBJECT") != 0)
                {
                    throw e;
                }
                // A tolerated NO_SUCH_OBJECT skips the count refresh and SscpConnector, and still
                // reports success.
                return true;
            }
			return true;
		}

		/// <summary>
		/// Call-manager part of removeServer, working from the device's attributes already read. It
		/// gathers terminal ids from the profile's '&amp;'-separated CM_DEVICE_ID, drops the
		/// profile id from gatekeeper preference lists, deletes the terminals and the profile, and
		/// removes the hosts from the event panel. It neither deletes the device entry nor sends
		/// notices, and every failure is logged rather than thrown.
		/// </summary>
		private static void removeCM(MenuNode oServerNode,  Hashtable oServerHash)
		{
			ArrayList removeIds = new ArrayList();
            try
            {
                // Nothing is done unless the device carries CM_PROFILE_REF.
                if(oServerHash.ContainsKey(Common.CM_PROFILE_REF))
                {
                    string szRef = ((CAttribute)oServerHash[Common.CM_PROFILE_REF]).Value;
                    // The profile id is the RDN value of the profile DN and is the token matched
                    // in GK_CM_LIST.
                    string szCmProfileId = Common.GetRdnValue(szRef);
                    try
                    {
                        Hashtable info = ((DServer)oServerNode.DS).Ldap.getProperty(szRef);
                        // A profile that cannot be read leaves the id list empty, and the
                        // remaining cleanup still runs.
                        if(info.ContainsKey(Common.CM_DEVICE_ID))
                        {
                            string sList		= ((CAttribute)info[Common.CM_DEVICE_ID]).Value;
                            // Example: CM_DEVICE_ID "11&12" gives terminals 11 and 12 to delete.
                            string[] sIds		= sList.Split('&');
                            for(int i = 0 ; i < sIds.Length ; i++)
                            {
                                removeIds.Add(sIds[i].ToString());
                            }
                        }
                    }
                    catch(Exception e)
                    { }
                    // Check the call manager in use
                    ArrayList entries = Common.GetCmProfileHostAndPort(oServerNode, ((CAttribute)oServerHash[Common.TAG]).Value);
                    // Delete all gatekeeper ref 
                    if(isCallManagerInuse(((DServer)oServerNode.DS).Ldap, szCmProfileId))
                    {
                        // Host and port lookup uses the device's own TAG; a device without TAG
                        // throws before this point into the outer catch, and the cleanup stops
                        // there. The preference-list cleanup that follows is the same as in the
                        // public removeCM.
                        string szFilter = "(&("+Common.GK_CM_LIST+"=*)("+Common.OBJECT_CLASS+"="+Common.CM_PREF_PROFILE+"))";
                        ArrayList alPreferences = ((DServer)oServerNode.DS).Ldap.searchDirectory(szFilter, Common.PATH_PREFERENCE_PROFILES);

                        for(int i = 0 ; i < alPreferences.Count ; i++)
                        {
                            CLdapEntry entryInfo = (CLdapEntry)alPreferences[i];
                            string sProfileId = ((CAttribute)entryInfo.Attributes["cmatTag"]).Value;
                            string sCallManager = ((CAttribute)entryInfo.Attributes[Common.GK_CM_LIST]).Value;
                            string[] sTokens = sCallManager.Split('&');
                            for(int j = 0 ; j < sTokens.Length ; j++)
                            {
                                if(sTokens[j].CompareTo(szCmProfileId)==0)
                                {
                                    // A list of only this profile id deletes the whole preference
                                    // entry and unlinks it from device pools; otherwise the id is
                                    // removed from the list.
                                    if(sTokens.Length == 1)
                                    {
                                        ((DServer)oServerNode.DS).Ldap.deleteEntry(entryInfo.getDn());
                                        removeCmPreferenceRef(((DServer)oServerNode.DS).Ldap,sProfileId);
                                        break;
                                    }
                                    StringBuilder sTemp = new StringBuilder();

                                    for(int k = 0 ; k < sTokens.Length ; k++)
                                    {
                                        if(sTokens[k].CompareTo(szCmProfileId)==0)
                                        {
                                            continue;
                                        }
                                        if(sTemp.Length != 0)
                                        {
                                            sTemp.Append("&");
                                        }
                                        sTemp.Append(sTokens[k]);
                                    }
                                    Hashtable oHash = new Hashtable();
                                    oHash.Add(Common.GK_CM_LIST, new CAttribute(Common.GK_CM_LIST, sTemp.ToString(), false));
                                    ((DServer)oServerNode.DS).Ldap.setPropertyMultiValue(entryInfo.getDn(), oHash);
                                    break;
                                }
                            }
                        }
                    }
                    // Terminal deletes ignore errors one by one, so a missing id does not block
                    // the rest.
                    for(int i = 0 ; i < removeIds.Count ; i++)
                    {
                        try
                        {
                            ((DServer)oServerNode.DS).Ldap.deleteEntry("cmatTag="+removeIds[i].ToString()+","+Common.PATH_CM_TERMINAL);
                        }
                        catch(Exception e)
                        {}
                    }
                    // The profile is deleted after its terminals; a failure here is ignored.
                    try
                    {
                        ((DServer)oServerNode.DS).Ldap.deleteEntry(szRef, true);
                    }
                    catch(Exception e){}

                    // As in the public removeCM, only host strings with at least two '&' parts,
                    // and only when a main window exists, are removed from the event panel.
                    for(int i=0;i< entries.Count;i++)
                    {
                        string szHost = entries[i].ToString();
                        string[] szHosts = szHost.Split('&');
                        if(szHosts.Length>1 && Common.Main != null)
                        {
                            Common.Main.getEventPanel().RemoveXmlDevice(szHosts[0]);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                DebugView.Debug.println(e.ToString());
            }
        }
		/// <summary>
		/// MCU part of removeServer: deletes the conference resource named by the device's
		/// CONFERENCE_RESOURCEREF and logs any failure.
		/// </summary>
		private static void removeMcu(MenuNode oServerNode, Hashtable oServerHash)
		{
			try
			{
				if(oServerHash.ContainsKey(Common.CONFERENCE_RESOURCEREF))
				{
					string szRef = ((CAttribute)oServerHash[Common.CONFERENCE_RESOURCEREF]).Value;
					((DServer)oServerNode.DS).Ldap.deleteEntry(szRef);
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		/// <summary>
		/// Presence part of removeServer. It deletes the presence profile, ignoring failure so the
		/// list cleanup still runs, then takes the profile id out of every PRESENCE_PREFLIST.
		/// Example: "2&amp;5" without 5 becomes "2", and a list of only "5" has the attribute
		/// removed.
		/// </summary>
		private static void removePs(MenuNode oServerNode, Hashtable oServerHash)
		{
			try
			{
				if(oServerHash.ContainsKey(Common.PRESENCE_REF))
				{
					string szRef = ((CAttribute)oServerHash[Common.PRESENCE_REF]).Value;
					try
					{
						((DServer)oServerNode.DS).Ldap.deleteEntry(szRef);
					}
					catch(Exception e)
					{
					}
					// The id is the RDN value of the profile DN, obtained with GetRdnValue rather
					// than the GetParsedRdnValue path the public remove methods use.
					string sProfileId = Common.GetRdnValue(szRef);
					ArrayList alPresences = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.PRESENCE_PREFPROFILE+")", Common.PATH_PS_PREFERENCE);
					for(int i = 0 ; i < alPresences.Count ; i++)
					{
						CLdapEntry entryInfo = (CLdapEntry)alPresences[i];
						if(entryInfo.Attributes.ContainsKey(Common.PRESENCE_PREFLIST))
						{
							string sProfileIds = ((CAttribute)entryInfo.Attributes[Common.PRESENCE_PREFLIST]).Value;
							string[] szProfileIds = sProfileIds.Split('&');
							try
							{
								bool bFind = false;
								StringBuilder sTemp = new StringBuilder();
								for(int j = 0 ; j < szProfileIds.Length ; j++)
								{
									if(szProfileIds[j].CompareTo(sProfileId)==0)
									{
										bFind = true;
										continue;
									}
									if(sTemp.Length>0)
									{
										sTemp.Append("&");
									}
									sTemp.Append(szProfileIds[j]);
								}
								// Entries whose list did not contain the id are left untouched.
								if(bFind)
								{
									// An emptied list is removed instead of being written back as
									// an empty string, unlike RemovePresenceServer.
									if(sTemp.Length>0)
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.PRESENCE_PREFLIST, sTemp.ToString());
										((DServer)oServerNode.DS).Ldap.setProperty(entryInfo.getDn(), oHash);
									}
									else
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.PRESENCE_PREFLIST);
										((DServer)oServerNode.DS).Ldap.removeProperties(entryInfo.getDn(), attributes);
									}
								}
							}
							catch(Exception e)
							{
								DebugView.Debug.println(e.ToString());
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		/// <summary>
		/// Media part of removeServer: deletes the MEDIA_REF profile and strips its id from
		/// MEDIA_MSLIST on media clusters, removing the attribute when the list becomes empty.
		/// </summary>
		private static void removeMedia(MenuNode oServerNode, Hashtable oServerHash)
		{
			try
			{
				if(oServerHash.ContainsKey(Common.MEDIA_REF))
				{
					string szRef = ((CAttribute)oServerHash[Common.MEDIA_REF]).Value;
					try
					{
						((DServer)oServerNode.DS).Ldap.deleteEntry(szRef);
					}
					catch(Exception e)
					{
					}
					// Example: MEDIA_MSLIST "1&3&6" with profile id 3 becomes "1&6".
					string sProfileId = Common.GetRdnValue(szRef);
					ArrayList alMedias = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.MEDIA_CLUSTER+")", Common.PATH_MEDIA_PREFERENCE);
					for(int i = 0 ; i < alMedias.Count ; i++)
					{
						CLdapEntry entryInfo = (CLdapEntry)alMedias[i];
						if(entryInfo.Attributes.ContainsKey(Common.MEDIA_MSLIST))
						{
							string sMSIds = ((CAttribute)entryInfo.Attributes[Common.MEDIA_MSLIST]).Value;
							string[] szProfileIds = sMSIds.Split('&');
							try
							{
								bool bFind = false;
								StringBuilder sTemp = new StringBuilder();
								for(int j = 0 ; j < szProfileIds.Length ; j++)
								{
									if(szProfileIds[j].CompareTo(sProfileId)==0)
									{
										bFind = true;
										continue;
									}
									if(sTemp.Length>0)
									{
										sTemp.Append("&");
									}
									sTemp.Append(szProfileIds[j]);
								}
								// Each cluster has its own try, so a failed update is logged and
								// the next cluster is still processed.
								if(bFind)
								{
									if(sTemp.Length>0)
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.MEDIA_MSLIST, sTemp.ToString());
										((DServer)oServerNode.DS).Ldap.setProperty(entryInfo.getDn(), oHash);
									}
									else
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.MEDIA_MSLIST);
										((DServer)oServerNode.DS).Ldap.removeProperties(entryInfo.getDn(), attributes);
									}
								}
							}
							catch(Exception e)
							{
								DebugView.Debug.println(e.ToString());
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}

		/// <summary>
		/// UMS part of removeServer: deletes the UMSPROFILE entry and strips its id from
		/// UMS_UMSLIST on UMS mail clusters, removing the attribute when the list becomes empty.
		/// </summary>
		private static void removeUms(MenuNode oServerNode, Hashtable oServerHash)
		{
			try
			{
				if(oServerHash.ContainsKey(Common.UMSPROFILE))
				{
					string szRef = ((CAttribute)oServerHash[Common.UMSPROFILE]).Value;
					try
					{
						((DServer)oServerNode.DS).Ldap.deleteEntry(szRef);
					}
					catch(Exception e)
					{
					}
					// The profile delete above ignores errors, so list cleanup still runs when the
					// profile is already gone.
					string sProfileId = Common.GetRdnValue(szRef);
					ArrayList alUmss = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.UMS_MAIL_CLUSTER+")", Common.PATH_UMS_PREFERENCE);
					for(int i = 0 ; i < alUmss.Count ; i++)
					{
						CLdapEntry entryInfo = (CLdapEntry)alUmss[i];
						if(entryInfo.Attributes.ContainsKey(Common.UMS_UMSLIST))
						{
							string sProfileIds = ((CAttribute)entryInfo.Attributes[Common.UMS_UMSLIST]).Value;
							string[] szProfileIds = sProfileIds.Split('&');
							try
							{
								bool bFind = false;
								StringBuilder sTemp = new StringBuilder();
								for(int j = 0 ; j < szProfileIds.Length ; j++)
								{
									if(szProfileIds[j].CompareTo(sProfileId)==0)
									{
										bFind = true;
										continue;
									}
									if(sTemp.Length>0)
									{
										sTemp.Append("&");
									}
									sTemp.Append(szProfileIds[j]);
								}
								if(bFind)
								{
									if(sTemp.Length>0)
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.UMS_UMSLIST, sTemp.ToString());
										((DServer)oServerNode.DS).Ldap.setProperty(entryInfo.getDn(), oHash);
									}
									else
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.UMS_UMSLIST);
										((DServer)oServerNode.DS).Ldap.removeProperties(entryInfo.getDn(), attributes);
									}
								}
							}
							catch(Exception e)
							{
								DebugView.Debug.println(e.ToString());
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		
		/// <summary>
		/// RTP proxy part of removeServer: deletes the entry named by RTPPROXY_PROFILEREF and logs
		/// any failure; no list cleanup is done for this type.
		/// </summary>
		private static void removeRtpProxy(MenuNode oServerNode, Hashtable oServerHash)
		{
			try
			{
				if(oServerHash.ContainsKey(Common.RTPPROXY_PROFILEREF))
				{
					string szRef = ((CAttribute)oServerHash[Common.RTPPROXY_PROFILEREF]).Value;
					((DServer)oServerNode.DS).Ldap.deleteEntry(szRef);
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		
		
		/// <summary>
		/// Recording part of removeServer: deletes the CM_RECORDING_REF profile and strips its id
		/// from CM_RECORDING_LIST on recording profiles under PATH_RECORDING_PREFERENCE.
		/// </summary>
		private static void removeRecording(MenuNode oServerNode, Hashtable oServerHash)
		{
			try
			{
				if(oServerHash.ContainsKey(Common.CM_RECORDING_REF))
				{
					string szRef = ((CAttribute)oServerHash[Common.CM_RECORDING_REF]).Value;
					try
					{
						((DServer)oServerNode.DS).Ldap.deleteEntry(szRef);
					}
					catch(Exception e)
					{
					}
					// Example: CM_RECORDING_LIST "8" with profile id 8 is removed entirely rather
					// than written as "".
					string sProfileId = Common.GetRdnValue(szRef);
					ArrayList alRecordings = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.CM_RECORDING_PROFILE+")", Common.PATH_RECORDING_PREFERENCE);
					for(int i = 0 ; i < alRecordings.Count ; i++)
					{
						CLdapEntry entryInfo = (CLdapEntry)alRecordings[i];
						if(entryInfo.Attributes.ContainsKey(Common.CM_RECORDING_LIST))
						{
							string sProfileIds = ((CAttribute)entryInfo.Attributes[Common.CM_RECORDING_LIST]).Value;
							string[] szProfileIds = sProfileIds.Split('&');
							try
							{
								bool bFind = false;
								StringBuilder sTemp = new StringBuilder();
								for(int j = 0 ; j < szProfileIds.Length ; j++)
								{
									if(szProfileIds[j].CompareTo(sProfileId)==0)
									{
										bFind = true;
										continue;
									}
									if(sTemp.Length>0)
									{
										sTemp.Append("&");
									}
									sTemp.Append(szProfileIds[j]);
								}
								if(bFind)
								{
									if(sTemp.Length>0)
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.CM_RECORDING_LIST, sTemp.ToString());
										((DServer)oServerNode.DS).Ldap.setProperty(entryInfo.getDn(), oHash);
									}
									else
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.CM_RECORDING_LIST);
										((DServer)oServerNode.DS).Ldap.removeProperties(entryInfo.getDn(), attributes);
									}
								}
							}
							catch(Exception e)
							{
								DebugView.Debug.println(e.ToString());
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}

		/// <summary>
		/// IVR part of removeServer: deletes the IVRPROFILE entry and strips its id from IVR_LIST
		/// on IVR cluster profiles under PATH_IVR_CLUSTER.
		/// </summary>
		private static void removeIVR(MenuNode oServerNode, Hashtable oServerHash)
		{
			try
			{
				if(oServerHash.ContainsKey(Common.IVRPROFILE))
				{
					string szRef = ((CAttribute)oServerHash[Common.IVRPROFILE]).Value;
					try
					{
						((DServer)oServerNode.DS).Ldap.deleteEntry(szRef);
					}
					catch(Exception e)
					{
					}
					// The same '&' rebuild is used: "4&7" without 7 becomes "4", and an emptied
					// list is removed.
					string sProfileId = Common.GetRdnValue(szRef);
					ArrayList alIvr = ((DServer)oServerNode.DS).Ldap.searchDirectory("("+Common.OBJECT_CLASS+"="+Common.IVRCLUSTERPROFILE+")", Common.PATH_IVR_CLUSTER);
					for(int i = 0 ; i < alIvr.Count ; i++)
					{
						CLdapEntry entryInfo = (CLdapEntry)alIvr[i];
						if(entryInfo.Attributes.ContainsKey(Common.IVR_LIST))
						{
							string sProfileIds = ((CAttribute)entryInfo.Attributes[Common.IVR_LIST]).Value;
							string[] szProfileIds = sProfileIds.Split('&');
							try
							{
								bool bFind = false;
								StringBuilder sTemp = new StringBuilder();
								for(int j = 0 ; j < szProfileIds.Length ; j++)
								{
									if(szProfileIds[j].CompareTo(sProfileId)==0)
									{
										bFind = true;
										continue;
									}
									if(sTemp.Length>0)
									{
										sTemp.Append("&");
									}
									sTemp.Append(szProfileIds[j]);
								}
								if(bFind)
								{
									if(sTemp.Length>0)
									{
										Hashtable oHash = new Hashtable();
										oHash.Add(Common.IVR_LIST, sTemp.ToString());
										((DServer)oServerNode.DS).Ldap.setProperty(entryInfo.getDn(), oHash);
									}
									else
									{
										ArrayList attributes = new ArrayList();
										attributes.Add(Common.IVR_LIST);
										((DServer)oServerNode.DS).Ldap.removeProperties(entryInfo.getDn(), attributes);
									}
								}
							}
							catch(Exception e)
							{
								DebugView.Debug.println(e.ToString());
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
		
		/// <summary>
		/// Removes a server device that may carry several profile references. For each reference
		/// present, in the order CM, MCU, presence, media, UMS, RTP proxy, recording, IVR, it runs
		/// the matching private remover and tells SscpConnector to drop the host for that model
		/// type; then it deletes the device entry. Errors are logged, counts are refreshed in the
		/// finally block, and true is returned. No branch exists for transcoding.
		/// </summary>
		public static bool removeServer(MenuNode oServerNode, string sDeviceDn)
		{
            
            // Declared outside the try so the finally block can use it.
            OrganizationEntryCounter counter = null;
			try
			{
			
				// As elsewhere, the parent DN for the counter is the text after the first comma.
				counter = new OrganizationEntryCounter(oServerNode, Function.fTerminal, OperationMode.omDelete, sDeviceDn.Substring(sDeviceDn.IndexOf(',')+1), false, false);
				Hashtable oInfo = ((DServer)oServerNode.DS).Ldap.getProperty(sDeviceDn);
				string host = "";
				// The host is the IP attribute, else the IP6 attribute, else "". The same host
				// goes to every removeSvr call below.
				if (oInfo.ContainsKey(Common.CISCO_IP))
				{
					host = ((CAttribute) oInfo[Common.CISCO_IP]).Value;

				}
				else if (oInfo.ContainsKey(Common.CISCO_IP6))
				{
					host = ((CAttribute) oInfo[Common.CISCO_IP6]).Value;
				}
				// The checks are independent ifs, so a device with both a CM and a media reference
				// is removed from both.
				if(oInfo.ContainsKey(Common.CM_PROFILE_REF))
				{
					removeCM(oServerNode, oInfo);
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtCallManager,host);
				}
				if(oInfo.ContainsKey(Common.CONFERENCE_RESOURCEREF))
				{
					removeMcu(oServerNode, oInfo);
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtMcu,host);
				}
				if(oInfo.ContainsKey(Common.PRESENCE_REF))
				{
					removePs(oServerNode, oInfo);
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtPresence,host);
				}
				if(oInfo.ContainsKey(Common.MEDIA_REF))
				{
					removeMedia(oServerNode, oInfo);
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtMedia,host);
				}
				if(oInfo.ContainsKey(Common.UMSPROFILE))
				{
					removeUms(oServerNode, oInfo);
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtUms,host);
				}
				if(oInfo.ContainsKey(Common.RTPPROXY_PROFILEREF))
				{
					removeRtpProxy(oServerNode, oInfo);
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtRtpProxy,host);
				}
				if(oInfo.ContainsKey(Common.CM_RECORDING_REF))
				{
					removeRecording(oServerNode, oInfo);
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtRecording,host);
				}
				// Each private remover catches its own errors, so a failed profile cleanup still
				// lets removeSvr and the final delete run.
				if(oInfo.ContainsKey(Common.IVRPROFILE))
				{
					removeIVR(oServerNode, oInfo);
					((DServer)oServerNode.DS).SscpConnector.removeSvr(ModelType.mtIvr,host);
				}
				((DServer)oServerNode.DS).Ldap.deleteEntry(sDeviceDn);
			}
			catch(Exception e)
			{
				// A failure here, for example a failed device delete, is logged only, and the
				// method still returns true.
				DebugView.Debug.println(e.ToString());
                
			}
            finally
            {
                // Runs on every path, after the device entry has been deleted or after the error
                // was logged.
                counter.UpdateCountInfo();
            }
			return true;
		}
		/// <summary>
		/// Builds a RegServers record of which server model types exist in the directory. Every
		/// model-type value of every matching device is passed to setRegAllServer, and values of
		/// devices not bound to this DServer's Host are also passed to setRegRemoteServer. Example:
		/// a device with types {CALL_MANAGER, MEDIA} whose net domain has ip equal to Host gives
		/// two setRegAllServer calls and no remote call. On failure the partly filled record is
		/// returned.
		/// </summary>
		public static RegServers getRegServers(MenuNode oServerNode)
		{
		    RegServers	oRet = new RegServers();
			try
			{

				string szFilter = "";
				// The OR lists nine server model types, including recording, IVR and transcoding,
				// which the server-model combo does not list.
				szFilter =	"(&(" + Common.OBJECT_CLASS + "=" + Common.CISCO_DEVICE + ")(|(" + Common.CISCO_MODELT + "=" + Common.CALL_MANAGER + ")("
                                                                                             + Common.CISCO_MODELT + "=" + Common.MCU + ")("
                                                                                             + Common.CISCO_MODELT + "=" + Common.PRESENCE + ")("
                                                                                             + Common.CISCO_MODELT + "=" + Common.MEDIA + ")("
                                                                                             + Common.CISCO_MODELT + "=" + Common.UMS + ")("
                                                                                             + Common.CISCO_MODELT + "=" + Common.RECORDING + ")("
                                                                                             + Common.CISCO_MODELT + "=" + Common.IVR + ")("
                                                                                             + Common.CISCO_MODELT + "=" + Common.TRANSCODING + ")("
                                                                                             + Common.CISCO_MODELT + "=" + Common.RTPPROXY + ")))";
				ArrayList alDevices = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(szFilter, Common.PATH_DEVICES);
				for(int i = 0 ; i < alDevices.Count ; i++)
				{
					CLdapEntry entry = (CLdapEntry)alDevices[i];
					bool bLocal = false;
					// check is the device is in use
					if(entry.Attributes.ContainsKey(Common.CISCO_NETDOMAIN))
					{
						// The local check uses the host this DServer is connected to.
						string szHost = ((DServer)oServerNode.DS).Host;
						ArrayList alDomain = ((CAttribute)entry.Attributes[Common.CISCO_NETDOMAIN]).getValues();
						for(int j = 0 ; j < alDomain.Count ; j++)
						{
							CAttributeToken oTokens = new CAttributeToken(alDomain[j].ToString());
							// One net-domain address equal to the host, by exact text for "ip" or
							// after expandIpv6Addr for "ip6", marks the device local and ends the
							// scan.
							if(oTokens.Name.ContainsKey("ip")&&oTokens.Name["ip"].ToString().CompareTo(szHost)==0)
							{
								bLocal = true;
								break;
							}
							if(oTokens.Name.ContainsKey("ip6")&&Common.expandIpv6Addr(oTokens.Name["ip6"].ToString()).CompareTo(Common.expandIpv6Addr(szHost))==0)
							{
								bLocal = true;
								break;
							}
						}
					}
					// The filter requires a model-type value, so the attribute is read without a
					// check; a device may carry several values, and each one is registered.
					ArrayList alModelT = ((CAttribute)entry.Attributes[Common.CISCO_MODELT]).getValues();
					for(int j =0 ; j < alModelT.Count ;j++)
					{
						oRet.setRegAllServer(int.Parse(alModelT[j].ToString()));
					}
					// Only register not local device
					if(bLocal == false)
					{

						// Only devices with no address matching the host are also registered as
						// remote.
						for(int j =0 ; j < alModelT.Count ;j++)
						{
							oRet.setRegRemoteServer(int.Parse(alModelT[j].ToString()));
						}
					}
				}
			}
			catch(Exception e)
			{
                DebugView.Debug.println(e.ToString());
			}
			return oRet;
		}
		
		public static string[] getServerIps(CManager oLdap, string sIpAddr)
		{
		    ArrayList alDevice = new ArrayList();
			try
			{
				string szFilter = "(&("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICE+")("+Common.CISCO_NETDOMAIN+"=*="+sIpAddr+"*))";
				ArrayList alDevices = oLdap.searchAllDirectory(szFilter, Common.PATH_DEVICES);
				// When several devices match, only the first one returned is used.
				if(alDevices.Count > 0)
				{
					CLdapEntry entry = (CLdapEntry)alDevices[0];
					ArrayList alDomain = ((CAttribute)entry.Attributes[Common.CISCO_NETDOMAIN]).getValues();
					for(int j = 0 ; j < alDomain.Count ; j++)
					{
						CAttributeToken oTokens = new CAttributeToken(alDomain[j].ToString());
						// Parts that are empty or only whitespace are skipped; the kept addresses
						// are added untrimmed, "ip" before "ip6" for each net domain.
						if(oTokens.Name.ContainsKey("ip") && oTokens.Name["ip"].ToString().Trim().Length > 0)
						{
							alDevice.Add(oTokens.Name["ip"].ToString());
						}
						if(oTokens.Name.ContainsKey("ip6") && oTokens.Name["ip6"].ToString().Trim().Length > 0)
						{
							alDevice.Add(oTokens.Name["ip6"].ToString());
						}
					}
				}
			}
			catch(Exception e)
			{
                DebugView.Debug.println(e.ToString());
			}
			// The result is a plain string array; the order follows the net-domain values.
			return (string [])alDevice.ToArray(typeof(string));
		}
	    /// <summary>
	    /// Single-address form that wraps the address in a one-element array and delegates.
	    /// </summary>
	    public static string getDeviceId(CManager oLdap, int nModelType, string sIpAddr)
	    {
	        return getDeviceId(oLdap, nModelType, new string[]{sIpAddr});
	    }

        public static string getDeviceId(CManager oLdap, int nModelType, string[] sIpAddr)
        {
            string sDeviceId = "0";
            try
            {
                StringBuilder query = new StringBuilder();
                query.Append("(&("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICE+")(|");
                // Each address is tried against both attributes, so a caller need not know whether
                // it is IPv4 or IPv6.
                for(int i = 0 ; i < sIpAddr.Length ; i++)
                {
                    query.Append("("+Common.CISCO_IP+"="+sIpAddr[i]+")");
                    query.Append("("+Common.CISCO_IP6+"="+sIpAddr[i]+")");
                }
                // Closes the OR and adds the model-type term inside the outer AND.
                query.Append(")("+Common.CISCO_MODELT+"="+nModelType.ToString()+"))");
                ArrayList alProfiles = oLdap.searchAllDirectory(query.ToString(), Common.PATH_DEVICES);
                // Only the first match is used; the search order decides between several matches.
                if(alProfiles.Count > 0)
                {
                    CLdapEntry entryInfo = (CLdapEntry)alProfiles[0];
                    if(entryInfo.Attributes.ContainsKey(Common.TAG))
                    {
                        sDeviceId = ((CAttribute)entryInfo.Attributes[Common.TAG]).Value;
                    }
                }
            }
            catch(Exception e)
            {
                DebugView.Debug.println(e.ToString());
            }
            return sDeviceId;
        }

        /// <summary>
        /// Returns the cmatTag of the first terminal under PATH_TRUNK_TERMINAL whose CM_TERMINAL_IP
        /// equals sHost, or "0" when there is none or the search fails.
        /// </summary>
        public static string getTrunkTerminalId(CManager oLdap, string sHost)
        {
            string szId = "0";
            try
            {
                // The host must equal the stored CM_TERMINAL_IP text exactly; no IPv6 expansion is
                // done here.
                string szFilter = "(&("+Common.OBJECT_CLASS+"="+Common.CM_TERMINAL+")("+Common.CM_TERMINAL_IP+"="+sHost+"))";
                ArrayList alTerminals = oLdap.searchDirectory(szFilter, Common.PATH_TRUNK_TERMINAL);
                if(alTerminals.Count > 0)
                {
                    CLdapEntry entryInfo = (CLdapEntry)alTerminals[0];
                    if(entryInfo.Attributes.ContainsKey("cmatTag"))
                    {
                        szId = ((CAttribute)entryInfo.Attributes["cmatTag"]).Value;
                    }
                }
            }
            catch(Exception e)
            {
                DebugView.Debug.println(e.ToString());
            }
            return szId;
        }
		/// <summary>
		/// Maps IVR profile ids to the addresses of the devices that own them. It builds an OR of
		/// TAG terms, reads each matching profile's IVRPROFILE_OWNER DN, and takes that device's IP
		/// attribute, else its IP6 attribute. Owners with neither are skipped, and a failure on one
		/// profile is logged while the rest go on. Two profiles with the same owner add that
		/// address twice.
		/// </summary>
		public static string[] getIvrIpAddr(MenuNode oServerNode,  string[] sProfileIds)
		{
		    ArrayList alAddrList = new ArrayList();
			StringBuilder query = new StringBuilder();
			// The query is built outside the try; ["3","5"] becomes (|(tag=3)(tag=5)).
			query.Append("(|");
			for(int i = 0 ; i < sProfileIds.Length ; i ++)
			{
				query.Append("("+Common.TAG+"="+sProfileIds[i]+")");
			}
			query.Append(")");
			try
			{
				// The search runs only under PATH_IVR_PROFILE, so ids of other profile kinds find
				// nothing.
				ArrayList alProfiles = ((DServer)oServerNode.DS).Ldap.searchDirectory(query.ToString(),Common.PATH_IVR_PROFILE);
				for(int i = 0 ; i < alProfiles.Count ; i++)
				{
					CLdapEntry entryInfo = (CLdapEntry)alProfiles[i];
					if(entryInfo.Attributes.ContainsKey(Common.IVRPROFILE_OWNER))
					{
						try
						{
							string szOwnerRef = ((CAttribute)entryInfo.Attributes[Common.IVRPROFILE_OWNER]).Value;
							Hashtable deviceInfo = ((DServer)oServerNode.DS).Ldap.getProperty(szOwnerRef);
							string szHost = "";
							// IP wins over IP6 when a device has both.
							if(deviceInfo.ContainsKey(Common.CISCO_IP))
							{
								szHost = ((CAttribute)deviceInfo[Common.CISCO_IP]).Value;
							}
							else if(deviceInfo.ContainsKey(Common.CISCO_IP6))
							{
								szHost = ((CAttribute)deviceInfo[Common.CISCO_IP6]).Value;
							}
							if(szHost.CompareTo("")!=0)
							{
								alAddrList.Add(szHost);
							}
						}
						catch(Exception e)
						{
						    DebugView.Debug.println(e.ToString());
						}	
					}
				}
			}
			catch(Exception e)
			{
                DebugView.Debug.println(e.ToString());
			}	
			// The order follows the search results, not the order of sProfileIds.
			return (string[])alAddrList.ToArray(typeof(string));
		}
		

		public static Hashtable getServerConnectInfo(MenuNode oServerNode, string[] sIpAddrs)
		{
		    Hashtable hsConnectInfo = new Hashtable();
		    try
			{
                StringBuilder query = new StringBuilder();
                query.Append("(&("+Common.OBJECT_CLASS+"="+Common.CISCO_DEVICE+")");
                // Each address adds its own "(|(ip=a)(ip6=a))" term inside the outer AND, so all
                // terms must hold at once.
                for(int i = 0 ; i < sIpAddrs.Length ; i++)
                {
                    query.Append("(|("+Common.CISCO_IP+"="+sIpAddrs[i]+")("+Common.CISCO_IP6+"="+sIpAddrs[i]+"))");
                }
                query.Append(")");
                // searchAllDirectory covers the whole PATH_DEVICES subtree.
                ArrayList alProfiles = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(query.ToString(),Common.PATH_DEVICES);
		        for(int i = 0 ; i < alProfiles.Count ; i++)	
				{
					CLdapEntry entryInfo = (CLdapEntry)alProfiles[i];
					// Devices without APAT_PROPERTY get no entry in the table.
					if(entryInfo.Attributes.ContainsKey(Common.APAT_PROPERTY))
					{
						string sIp = "";
						// As in the other lookups, IP wins over IP6 for the key.
						if(entryInfo.Attributes.ContainsKey(Common.CISCO_IP))
						{
							sIp = ((CAttribute)entryInfo.Attributes[Common.CISCO_IP]).Value;
						}
						else if(entryInfo.Attributes.ContainsKey(Common.CISCO_IP6))
						{
							sIp = ((CAttribute)entryInfo.Attributes[Common.CISCO_IP6]).Value;
						}
						// Devices with neither address attribute are skipped, so the table never
						// gets an empty key.
						if(sIp.CompareTo("")!=0)
						{
							string szStrInfo = ((CAttribute)entryInfo.Attributes[Common.APAT_PROPERTY]).Value;
							CAttributeToken oTokens = new CAttributeToken(szStrInfo);
							ConnectInfo oConnectInfo = new ConnectInfo();
							// Each part is read only when present; a missing part leaves the
							// ConnectInfo default for that field.
							if(oTokens.Name.ContainsKey(Common.HTTP_ID))
							{
								oConnectInfo.HttpId =  oTokens.Name[Common.HTTP_ID].ToString();
							}
							if(oTokens.Name.ContainsKey(Common.HTTP_PWD))
							{
								oConnectInfo.HttpPassword =  oTokens.Name[Common.HTTP_PWD].ToString();
							}
							if(oTokens.Name.ContainsKey(Common.HTTP_PORT))
							{
								// A non-numeric port throws here into the outer catch, which ends
								// the loop and returns the entries added so far.
								oConnectInfo.HttpPort =  int.Parse(oTokens.Name[Common.HTTP_PORT].ToString());
							}
                            if (oTokens.Name.ContainsKey(Common.HTTP_AUTH))
                            {
                                // Auth is off only when the upper-cased value equals STR_FALSE, so
                                // "false" and "FALSE" both disable it and any other text enables
                                // it.
                                if (oTokens.Name[Common.HTTP_AUTH].ToString().ToUpper().CompareTo(Common.STR_FALSE) == 0)
                                {
                                    oConnectInfo.HttpAuth = false;
                                }
                                else
                                {
                                    oConnectInfo.HttpAuth = true;
                                }
                            }
							if(oTokens.Name.ContainsKey(Common.FTP_CTRL_PORT))
							{
								oConnectInfo.FtpCtrlPort =  int.Parse(oTokens.Name[Common.FTP_CTRL_PORT].ToString());
							}
							if(oTokens.Name.ContainsKey(Common.FTP_PASSIVE))
							{
								// Passive mode follows the same rule: only a value equal to
								// STR_FALSE after upper-casing turns it off.
								if(oTokens.Name[Common.FTP_PASSIVE].ToString().ToUpper().CompareTo(Common.STR_FALSE)==0)
								{
									oConnectInfo.Passive = false;
								}
								else
								{
									oConnectInfo.Passive = true;
								}
							}
							oConnectInfo.Host = sIp;
							// Hashtable.Add throws on a key already present, so a second device
							// with the same address ends the loop through the catch and the first
							// device's info is kept.
							hsConnectInfo.Add(sIp, oConnectInfo);
						}
					}
				}
			}
			catch(Exception e)
			{
                DebugView.Debug.println(e.ToString());
			}
		    // Returns the table built so far, which is empty when nothing matched or the search
		    // failed.
		    return hsConnectInfo;
		}
	}
}
