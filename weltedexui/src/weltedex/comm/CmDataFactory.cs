/*
 * Reads directory entries through the LDAP manager and turns them into data for the UI. It builds
 * connection settings for call-manager devices, sorted and de-duplicated by host. It fills combo
 * boxes for access rules, call filters, call classes, AAR groups, address pools, partitions, and
 * pickup, park, recording and location groups. It also looks up single tags by address, pattern,
 * server id or preference id, and builds a tag-to-name table of call classes. Every method is
 * static and runs its own search, so no state carries over between calls. Combo loaders and
 * lookups log errors and return a fallback, while the device method rethrows.
 */
using System;
using System.Collections;
using System.Text;

using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;

using weltedex.ldap;

namespace weltedex.comm
{
	public class CmDataFactory
	{
        /// <summary>
        /// Builds one ConnectInfo per matching device entry, then collapses entries that share a
        /// host so that the first one found wins. Returns the result ordered by host; a null or
        /// empty search result gives an empty array.
        /// </summary>
        public static ConnectInfo[] getDefCmConnectInfos(MenuNode oServerNode) {
            ArrayList oList = new ArrayList();
            try {
                // Matches only device entries whose apatModelT is 1; the whole directory under the
                // devices path is searched, not a single level.
                string sQuery = "(&(apatModelT=1)(objectClass=cmocDevice))";
                // The server node's DS must be a DServer, otherwise the cast throws inside the try
                // and the exception is logged and rethrown.
                ArrayList oResList = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(sQuery, Common.PATH_DEVICES);
                if (oResList != null && oResList.Count > 0) {
                    for (int ii=0; ii<oResList.Count; ii++) {
                        // Defaults are declared inside the loop so each entry starts from the same
                        // values, and settings from one device never leak into the next.
                        string sHttpPort = "80";
                        string sHttpId = "root";
                        string sHttpPassword = "router";
                        bool bHttpAuth = true;
                        string sFtpCtrlPort = "21";
                        bool bPassive = true;
                        string sSscpPort = "5061";

                        CLdapEntry oEntry = (CLdapEntry)oResList[ii];
                        // A present apatSigPort replaces the SSCP port default as raw text; it is
                        // only checked as a number at the int.Parse below.
                        if (oEntry.Attributes.ContainsKey("apatSigPort")) {
                            sSscpPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;
                        }
                        if (oEntry.Attributes.ContainsKey("apatProps")) {
                            string sPropVal = ((CAttribute)oEntry.Attributes["apatProps"]).Value;
                            // apatProps holds a packed property string; CAttributeToken splits it
                            // and exposes the pairs through its Name map, which the checks below
                            // read by key.
                            CAttributeToken oToken = new CAttributeToken(sPropVal);

                            // An empty http.port is treated like a missing one and keeps the
                            // default; the same rule applies to http.id and ftp.ctrl.port.
                            if (oToken.Name.ContainsKey("http.port") && oToken.Name["http.port"].ToString().CompareTo("")!=0) {
                                sHttpPort = oToken.Name["http.port"].ToString();
                            }
                            if (oToken.Name.ContainsKey("http.id") && oToken.Name["http.id"].ToString().CompareTo("")!=0) {
                                sHttpId = oToken.Name["http.id"].ToString();
                            }
                            // Unlike the port and id, the password has no emptiness check, so an
                            // empty http.pwd value does replace the default with an empty
                            // password.
                            if (oToken.Name.ContainsKey("http.pwd")) {
                                sHttpPassword = oToken.Name["http.pwd"].ToString();
                            }
                            // A present http.auth turns authentication on only for the exact text
                            // TRUE; any other value, including lowercase true, turns it off. An
                            // absent key leaves it on.
                            if (oToken.Name.ContainsKey("http.auth")) {
                                string sHttpAuth = oToken.Name["http.auth"].ToString();
                                if (sHttpAuth.CompareTo("TRUE")==0) {
                                    bHttpAuth = true;
                                }else{
                                    bHttpAuth = false;
                                }
                            }

                            if (oToken.Name.ContainsKey("ftp.ctrl.port") && oToken.Name["ftp.ctrl.port"].ToString().CompareTo("")!=0) {
                                sFtpCtrlPort = oToken.Name["ftp.ctrl.port"].ToString();
                            }
                            // The test is the reverse of http.auth: only the exact text FALSE
                            // disables passive mode, and every other present value, or no key,
                            // keeps it on.
                            if (oToken.Name.ContainsKey("ftp.passive")) {
                                string sPassive = oToken.Name["ftp.passive"].ToString();
                                if (sPassive.CompareTo("FALSE")==0) {
                                    bPassive = false;
                                }else{
                                    bPassive = true;
                                }
                            }
                        }

                        // Host selection runs over every apatNetDomain value. The first value
                        // carrying ip or ip6 becomes the fallback host, and a value flagged as the
                        // default connection overrides it and stops the scan.
                        string sMonAddr = "";
                        if (oEntry.Attributes.ContainsKey("apatNetDomain")) {
                            ArrayList oAddrs = ((CAttribute)oEntry.Attributes["apatNetDomain"]).getValues();
                            for (int jj=0; jj<oAddrs.Count; jj++) {
                                CAttributeToken oToken = new CAttributeToken(oAddrs[jj].ToString());

                                // The fallback is set only while sMonAddr is still empty. Within
                                // one value ip is checked before ip6, so a value with both keys
                                // contributes its ip.
                                if (oToken.Name.ContainsKey("ip") && sMonAddr.CompareTo("")==0) {
                                    sMonAddr = oToken.Name["ip"].ToString();
                                }
                                if (oToken.Name.ContainsKey("ip6") && sMonAddr.CompareTo("")==0) {
                                    sMonAddr = oToken.Name["ip6"].ToString();
                                }
                                // The default flag is compared case-insensitively after ToUpper.
                                // For example, if value one has ip A, and value two has ip B with
                                // conn.def true, the host ends as B and later values are not read.
                                if (oToken.Name.ContainsKey("ip") && oToken.Name.ContainsKey("conn.def") && oToken.Name["conn.def"].ToString().ToUpper().CompareTo("TRUE")==0) {
                                    sMonAddr = oToken.Name["ip"].ToString();
                                    break;
                                }
                                if (oToken.Name.ContainsKey("ip6") && oToken.Name.ContainsKey("conn6.def") && oToken.Name["conn6.def"].ToString().ToUpper().CompareTo("TRUE")==0) {
                                    sMonAddr = oToken.Name["ip6"].ToString();
                                    break;
                                }
                            }
                        }

                        // Host stays empty when no apatNetDomain value has ip or ip6; all such
                        // devices then share the empty key in the de-duplication below.
                        ConnectInfo oInfo = new ConnectInfo();
                        oInfo.Host = sMonAddr;
                        // The port texts are parsed only here; a non-numeric port from apatProps
                        // or apatSigPort throws FormatException, which aborts the whole method,
                        // not just this device.
                        oInfo.HttpPort = int.Parse(sHttpPort);
                        oInfo.HttpId = sHttpId;
                        oInfo.HttpPassword = sHttpPassword;
                        oInfo.HttpAuth = bHttpAuth;
                        oInfo.Passive = bPassive;
                        oInfo.FtpCtrlPort = int.Parse(sFtpCtrlPort);
                        // FTP credentials are not read from their own properties; they copy the
                        // HTTP id and password chosen above.
                        oInfo.FtpId = sHttpId;
                        oInfo.FtpPassword = sHttpPassword;
                        oInfo.SscpPort = int.Parse(sSscpPort);
                        oList.Add(oInfo);
                    }
                }
            }catch(Exception e) {
                // The stack trace is logged and the exception is passed on, so callers get either
                // a complete list or an exception, never a partial array.
                Debug.println(e.StackTrace.ToString());
                throw e;
            }

            // SortedList keyed by Host both removes duplicate hosts and orders the result by host
            // text using the default string comparer; the ContainsKey guard keeps the first entry
            // and avoids the exception Add would throw on a repeat key.
            SortedList oListTmp = new SortedList();
            for (int ii=0; ii<oList.Count; ii++) {
                ConnectInfo oInfo = (ConnectInfo)oList[ii];
                if (!oListTmp.ContainsKey(oInfo.Host)) {
                    oListTmp.Add(oInfo.Host, oInfo);
                }
            }
            ArrayList oListRes = new ArrayList();
            // Enumerating a SortedList yields its entries in key order, which is why the final
            // array comes out sorted by host.
            foreach (DictionaryEntry oItem in oListTmp) {
                ConnectInfo oInfo = (ConnectInfo)oItem.Value;
                oListRes.Add(oInfo);
            }

            return (ConnectInfo[])oListRes.ToArray(typeof(ConnectInfo));
        }

		/// <summary>
		/// Fills the combo with inbound access rules under an "N/A" entry with id -1, ordered by
		/// numeric cmatTag. The same pattern is repeated, with a different object class and path,
		/// by the other load*Combo methods except loadAddressPoolCombo.
		/// </summary>
		public static void loadInboundAccessRuleCombo(CManager oLdap, ref CComboBox oCombo) {
			try {
				oCombo.Items.Clear();
                // The placeholder goes in first so it always sits at index 0, which the
                // SelectedIndex = 0 at the end relies on to preselect "N/A".
                oCombo.Items.Add(new ListObject(-1, "N/A"));

                // Keying the SortedList by the parsed int orders entries numerically, so tag 10
                // follows 9 rather than 1. A second entry with the same tag makes Add throw, and
                // the catch then leaves the combo holding only "N/A" with no selection set.
                SortedList oSLIAR = new SortedList();
				ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocAccessRule)", Common.PATH_INBOUND_ACCESS_RULES);
				for (int i = 0; i < arRes.Count; i++) {
					CLdapEntry objEntry = (CLdapEntry)arRes[i];
					// A cmatTag that is not a whole number throws FormatException, which also ends
					// loading with only the placeholder added.
					int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
					oSLIAR.Add(v, objEntry);
				}

                for (int i = 0; i < oSLIAR.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLIAR.GetByIndex(i);
                    // The id is recovered from the stored int key via text and back, so it equals
                    // the tag parsed above; the entry itself is attached so callers can read other
                    // attributes of the chosen item.
                    ListObject aListItem = new ListObject(Int32.Parse(oSLIAR.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
                    oCombo.Items.Add(aListItem);
                }
                
				// Reached only when every entry loaded; on any exception the selection is left as
				// it was after Clear.
				oCombo.SelectedIndex = 0;
			}catch(Exception e) {
				Debug.println(e.ToString());
			}
		}

        /// <summary>
        /// Same numeric-tag ordering and "N/A" placeholder, applied to malicious-call-filter
        /// entries.
        /// </summary>
        public static void loadMaliciousCallFilterCombo(CManager oLdap, ref CComboBox oCombo) {
            try {
                oCombo.Items.Clear();
                oCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLMCF = new SortedList();
                ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocMaliciousCallFilter)", Common.PATH_MALICIOUS_CALL_FILTER);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
                    oSLMCF.Add(v, objEntry);
                }

                for (int i = 0; i < oSLMCF.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLMCF.GetByIndex(i);
                    ListObject aListItem = new ListObject(Int32.Parse(oSLMCF.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
                    oCombo.Items.Add(aListItem);
                }
                
                oCombo.SelectedIndex = 0;
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
        }

		/// <summary>
		/// Loads call-class entries; this single-combo overload and the two-combo overload below
		/// run the same search.
		/// </summary>
		public static void loadPartitionAccessListCombo(CManager oLdap, ref CComboBox oPalCombo) {
			try {

				oPalCombo.Items.Clear();
                oPalCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLPAL = new SortedList();
                ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocCallClass)", Common.PATH_CALLCLASSES);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
                    oSLPAL.Add(v, objEntry);
                }

                for (int i = 0; i < oSLPAL.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLPAL.GetByIndex(i);
                    ListObject aListItem = new ListObject(Int32.Parse(oSLPAL.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
                    oPalCombo.Items.Add(aListItem);
                }

				oPalCombo.SelectedIndex = 0;
			}catch(Exception e) {
				Debug.println(e.ToString());
			}
		}

        /// <summary>
        /// Fills two combos from one search so both show identical call-class lists, each with its
        /// own "N/A" placeholder at index 0.
        /// </summary>
        public static void loadPartitionAccessListCombo(CManager oLdap, ref CComboBox oPalCombo, ref CComboBox oAarCombo) {
            try {

                oPalCombo.Items.Clear();
                oPalCombo.Items.Add(new ListObject(-1, "N/A"));
                oAarCombo.Items.Clear();
                oAarCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLPAL = new SortedList();
                ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocCallClass)", Common.PATH_CALLCLASSES);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
                    oSLPAL.Add(v, objEntry);
                }

                for (int i = 0; i < oSLPAL.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLPAL.GetByIndex(i);
                    ListObject aListItem = new ListObject(Int32.Parse(oSLPAL.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);

                    oPalCombo.Items.Add(aListItem);
                    // The same ListObject instance is added to both combos; the lists share item
                    // objects, not copies.
                    oAarCombo.Items.Add(aListItem);
                }

                oPalCombo.SelectedIndex = 0;
                oAarCombo.SelectedIndex = 0;
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Loads AAR entries with the shared "N/A" plus numeric-tag-order pattern.
        /// </summary>
        public static void loadAARGroupCombo(CManager oLdap, ref CComboBox oCombo) {
            try {
                oCombo.Items.Clear();
                oCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLAAR = new SortedList();
                ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocAAR)", Common.PATH_AAR);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
                    oSLAAR.Add(v, objEntry);
                }

                for (int i = 0; i < oSLAAR.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLAAR.GetByIndex(i);
                    ListObject aListItem = new ListObject(Int32.Parse(oSLAAR.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
                    oCombo.Items.Add(aListItem);
                }

                oCombo.SelectedIndex = 0;
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Unlike the other loaders, this one adds no "N/A" entry, does not use a SortedList, and
        /// preselects the pool whose tag is 1 instead of index 0.
        /// </summary>
        public static void loadAddressPoolCombo(CManager oLdap, ref CComboBox oCombo) {
            try {

                oCombo.Items.Clear();

                // Entries are added in search order, so duplicate tags are accepted here rather
                // than aborting the load.
                ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocAddressPool)", Common.PATH_MEDIA_ADDRESSPOOL);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    // A non-numeric cmatTag still throws FormatException, which stops the load
                    // with only the pools added so far.
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);

                    ListObject aListItem = new ListObject(v, ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
                    oCombo.Items.Add(aListItem);
                }

                // Ordering comes from the combo's own Sorted setting applied after all adds, not
                // from tag order.
                oCombo.Sorted = true;
                // The scan runs after sorting so the index it selects matches the sorted position.
                // If no pool has tag 1, no item is explicitly selected.
                for (int i = 0; i < oCombo.Items.Count; i++) {
                    ListObject objTmp = (ListObject)oCombo.Items[i];
                    if (objTmp != null && objTmp.GetId() == 1) {
                        oCombo.SelectedIndex = i;
                        break;
                    }
                }
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
        }

		/// <summary>
		/// Loads partition entries under "N/A", ordered by numeric cmatTag.
		/// </summary>
		public static void loadPartitionCombo(CManager oLdap, ref CComboBox oCombo) {
			try {
				oCombo.Items.Clear();
                oCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLDP = new SortedList();
                ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
                    oSLDP.Add(v, objEntry);
                }

                for (int i = 0; i < oSLDP.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLDP.GetByIndex(i);
                    ListObject aListItem = new ListObject(Int32.Parse(oSLDP.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
                    oCombo.Items.Add(aListItem);
                }

				oCombo.SelectedIndex = 0;
			}catch(Exception e) {
				Debug.println(e.ToString());
			}
		}

        /// <summary>
        /// Two-combo variant for partitions: one search fills both boxes with the same shared item
        /// objects and preselects "N/A" in each.
        /// </summary>
        public static void loadPartitionCombo(CManager oLdap, ref CComboBox oCombo, ref CComboBox oCombo2) {
            try {

                oCombo.Items.Clear();
                oCombo.Items.Add(new ListObject(-1, "N/A"));
                oCombo2.Items.Clear();
                oCombo2.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLDP = new SortedList();
                ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
                    oSLDP.Add(v, objEntry);
                }

                for (int i = 0; i < oSLDP.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLDP.GetByIndex(i);
                    ListObject aListItem = new ListObject(Int32.Parse(oSLDP.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);

                    oCombo.Items.Add(aListItem);
                    oCombo2.Items.Add(aListItem);
                }

                oCombo.SelectedIndex = 0;
                oCombo2.SelectedIndex = 0;
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
        }
		/// <summary>
		/// Loads pickup-group entries with the "N/A" placeholder and numeric-tag ordering.
		/// </summary>
		public static void loadPickupGroupCombo(CManager oLdap, ref CComboBox oCombo) {
			try {
				oCombo.Items.Clear();
                oCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLPGG = new SortedList();
				ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocPickupGroup)", Common.PATH_PICKUPGROUPS);
				for (int i = 0; i < arRes.Count; i++) {
					CLdapEntry objEntry = (CLdapEntry)arRes[i];
					int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
					oSLPGG.Add(v, objEntry);
				}

				for (int i = 0; i < oSLPGG.Count; i++) {
					CLdapEntry objEntry = (CLdapEntry)oSLPGG.GetByIndex(i);
					ListObject aListItem = new ListObject(Int32.Parse(oSLPGG.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
					oCombo.Items.Add(aListItem);
				}

				oCombo.SelectedIndex = 0;
			}catch(Exception e) {
				Debug.println(e.ToString());
			}
		}

		/// <summary>
		/// Loads park-group entries with the "N/A" placeholder and numeric-tag ordering.
		/// </summary>
		public static void loadParkGroupCombo(CManager oLdap, ref CComboBox oCombo) {
			try {
				oCombo.Items.Clear();
                oCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLPKG = new SortedList();
				ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocParkGroup)", Common.PATH_PARKGROUPS);
				for (int i = 0; i < arRes.Count; i++) {
					CLdapEntry objEntry = (CLdapEntry)arRes[i];
					int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
					oSLPKG.Add(v, objEntry);
				}

				for (int i = 0; i < oSLPKG.Count; i++) {
					CLdapEntry objEntry = (CLdapEntry)oSLPKG.GetByIndex(i);
					ListObject aListItem = new ListObject(Int32.Parse(oSLPKG.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
					oCombo.Items.Add(aListItem);
				}

				oCombo.SelectedIndex = 0;
			}catch(Exception e) {
				Debug.println(e.ToString());
			}
		}

        /// <summary>
        /// Loads recording-group entries, whose object class has the recoc prefix, but their tags
        /// are still read from cmatTag.
        /// </summary>
        public static void loadRecordingGroupCombo(CManager oLdap, ref CComboBox oCombo) {
            try {
                oCombo.Items.Clear();
                oCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLRGG = new SortedList();
                ArrayList arRes = oLdap.searchDirectory("(objectClass=recocRecordingGroup)", Common.PATH_RECORDING_GROUP);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["cmatTag"]).Value);
                    oSLRGG.Add(v, objEntry);
                }

                for (int i = 0; i < oSLRGG.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLRGG.GetByIndex(i);
                    ListObject aListItem = new ListObject(Int32.Parse(oSLRGG.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
                    oCombo.Items.Add(aListItem);
                }

                oCombo.SelectedIndex = 0;
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Loads location groups; their tag and object class use the apat/apoc prefixes instead of
        /// the cmat/cmoc names used above.
        /// </summary>
        public static void loadLocationGroupCombo(CManager oLdap, ref CComboBox oCombo) {
            try {
                oCombo.Items.Clear();
                oCombo.Items.Add(new ListObject(-1, "N/A"));

                SortedList oSLLCG = new SortedList();
                ArrayList arRes = oLdap.searchDirectory("(objectClass=apocLocationGroup)", Common.PATH_LOCATION_GROUP);
                for (int i = 0; i < arRes.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[i];
                    // Reads apatTag; reading cmatTag here would find no such attribute on
                    // location-group entries.
                    int v = Int32.Parse(((CAttribute)objEntry.Attributes["apatTag"]).Value);
                    oSLLCG.Add(v, objEntry);
                }

                for (int i = 0; i < oSLLCG.Count; i++) {
                    CLdapEntry objEntry = (CLdapEntry)oSLLCG.GetByIndex(i);
                    ListObject aListItem = new ListObject(Int32.Parse(oSLLCG.GetKey(i).ToString()), ((CAttribute)objEntry.Attributes["cn"]).Value, objEntry);
                    oCombo.Items.Add(aListItem);
                }

                oCombo.SelectedIndex = 0;
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
        }

        #region 각종 아이디 조회 - getPhoneAddressId, getRoutingPatternId, getPresencePrefId, getMediaClusterId, getUmsClusterId, getPresenceGroupId
        /// <summary>
        /// Escapes the characters that carry meaning in an LDAP search filter value, as defined for
        /// string filters. For example, "5*(1)" becomes "5\2a\281\29", so the value is matched
        /// literally instead of acting as a wildcard or closing the filter early.
        /// </summary>
        private static string escapeFilterValue(string sValue) {
            // A null value becomes an empty string so the filter can still be built.
            if (sValue == null) {
                return "";
            }
            StringBuilder oBuilder = new StringBuilder();
            foreach (char c in sValue) {
                switch (c) {
                    // The backslash is escaped as well, because it introduces the escape sequences
                    // themselves; other characters pass through unchanged.
                    case '\\': oBuilder.Append("\\5c"); break;
                    case '*': oBuilder.Append("\\2a"); break;
                    case '(': oBuilder.Append("\\28"); break;
                    case ')': oBuilder.Append("\\29"); break;
                    case '\0': oBuilder.Append("\\00"); break;
                    default: oBuilder.Append(c); break;
                }
            }
            return oBuilder.ToString();
        }

        /// <summary>
        /// Finds the address entry whose address string equals the given number and returns its
        /// cmatTag as text.
        /// </summary>
        public static string getPhoneAddressId(CManager oLdap, string sPhoneNumber) {
            // "0" is the result for no match, for a match without cmatTag, and for any failure;
            // callers must treat it as "not found".
            string sTag = "0";
            try {
                string sQuery = "(&(objectClass=cmocAddress)(cmatAddressString="+escapeFilterValue(sPhoneNumber)+"))";
                ArrayList arRes = oLdap.searchDirectory(sQuery, Common.PATH_PHONE_NUM);
                // With several matches, only the first in the order the search returns is used.
                if (arRes.Count>0) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[0];
                    if (objEntry.Attributes.ContainsKey("cmatTag")) {
                        sTag = ((CAttribute)objEntry.Attributes["cmatTag"]).Value;
                    }
                }
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
            return sTag;
        }
        
        /// <summary>
        /// Same lookup as getPhoneAddressId, but restricted to address entries of type 6 under the
        /// route-pattern path.
        /// </summary>
        public static string getRoutingPatternId(CManager oLdap, string sPattern) {
            string sTag = "0";
            try {
                string sQuery = "(&(objectClass=cmocAddress)(cmatAddressT=6)(cmatAddressString="+escapeFilterValue(sPattern)+"))";
                ArrayList arRes = oLdap.searchDirectory(sQuery, Common.PATH_ROUTE_PATTERN);

                if (arRes.Count>0) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[0];
                    if (objEntry.Attributes.ContainsKey("cmatTag")) {
                        sTag = ((CAttribute)objEntry.Attributes["cmatTag"]).Value;
                    }
                }
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
            return sTag;
        }
        
        /// <summary>
        /// Scans every presence preference profile for one whose msatPsPrefList contains the server
        /// id, and returns that profile's msatTag.
        /// </summary>
        public static string getPresencePrefId(CManager oLdap, string sServerId) {
            string sTag = "0";
            try {
                string sQuery = "(objectClass=msocPsPrefProfile)";
                ArrayList arRes = oLdap.searchDirectory(sQuery, Common.PATH_PS_PREFERENCE);
                for (int ii=0; ii<arRes.Count; ii++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[ii];
                    if (objEntry.Attributes.ContainsKey("msatPsPrefList")) {
                        string sServers = ((CAttribute)objEntry.Attributes["msatPsPrefList"]).Value;
                        // The list is '&'-separated and compared as whole tokens, so "3&17"
                        // matches server "17" but not "7".
                        string[] pServerIds = sServers.Split(new char[]{'&'});
                        for (int jj=0; jj<pServerIds.Length; jj++) {
                            // The first profile in search order that lists the server wins, and
                            // the method returns at once.
                            if (pServerIds[jj].CompareTo(sServerId)==0) {
                                sTag = ((CAttribute)objEntry.Attributes["msatTag"]).Value;
                                return sTag;
                            }
                        }
                    }
                }
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
            return sTag;
        }
        
        /// <summary>
        /// Same whole-token scan as getPresencePrefId, over media clusters, using mdatMSList for
        /// membership and mdatTag for the result.
        /// </summary>
        public static string getMediaClusterId(CManager oLdap, string sServerId) {
            string sTag = "0";
            try {
                string sQuery = "(objectClass=mdocMediaCluster)";
                ArrayList arRes = oLdap.searchDirectory(sQuery, Common.PATH_MEDIA_PREFERENCE);
                for (int ii=0; ii<arRes.Count; ii++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[ii];
                    if (objEntry.Attributes.ContainsKey("mdatMSList")) {
                        string sServers = ((CAttribute)objEntry.Attributes["mdatMSList"]).Value;
                        string[] pServerIds = sServers.Split(new char[]{'&'});
                        for (int jj=0; jj<pServerIds.Length; jj++) {
                            if (pServerIds[jj].CompareTo(sServerId)==0) {
                                sTag = ((CAttribute)objEntry.Attributes["mdatTag"]).Value;
                                return sTag;
                            }
                        }
                    }
                }
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
            return sTag;
        }

        /// <summary>
        /// Same whole-token scan over mail clusters, using umatUMSList for membership and umatTag
        /// for the result.
        /// </summary>
        public static string getUmsClusterId(CManager oLdap, string sServerId) {
            string sTag = "0";
            try {
                string sQuery = "(objectClass=umocMailCluster)";
                ArrayList arRes = oLdap.searchDirectory(sQuery, Common.PATH_UMS_PREFERENCE);
                for (int ii=0; ii<arRes.Count; ii++) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[ii];
                    if (objEntry.Attributes.ContainsKey("umatUMSList")) {
                        string sServers = ((CAttribute)objEntry.Attributes["umatUMSList"]).Value;
                        string[] pServerIds = sServers.Split(new char[]{'&'});
                        for (int jj=0; jj<pServerIds.Length; jj++) {
                            if (pServerIds[jj].CompareTo(sServerId)==0) {
                                sTag = ((CAttribute)objEntry.Attributes["umatTag"]).Value;
                                return sTag;
                            }
                        }
                    }
                }
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
            return sTag;
        }
        /// <summary>
        /// Finds the first presence group bound to the given preference profile id and returns its
        /// msatTag, or "0" when none is found or the lookup fails.
        /// </summary>
        public static string getPresenceGroupId(CManager oLdap, string sPreferenceId) {
            string sTag = "0";
            try {
                string sQuery = "(&(objectClass=msocPresGroup)(msatPsPrefProfileId="+escapeFilterValue(sPreferenceId)+"))";
                ArrayList arRes = oLdap.searchDirectory(sQuery, Common.PATH_PRESENCE_GROUPS);
                if (arRes.Count>0) {
                    CLdapEntry objEntry = (CLdapEntry)arRes[0];
                    // No ContainsKey check is made before reading msatTag here, unlike the address
                    // lookups above.
                    sTag = ((CAttribute)objEntry.Attributes["msatTag"]).Value;
                }
            }catch(Exception e) {
                Debug.println(e.ToString());
            }
            return sTag;
        }
        #endregion

		#region Hash - getPartitionAccessListHash
		/// <summary>
		/// Maps each call class's cmatTag text to its cn. The map is empty when the search finds
		/// nothing, and partial when an error stops the loop.
		/// </summary>
		public static Hashtable getPartitionAccessListHash(CManager oLdap) {
			Hashtable objHash = new Hashtable();

			try {
				ArrayList arRes = oLdap.searchDirectory("(objectClass=cmocCallClass)", Common.PATH_CALLCLASSES);
				for (int i = 0; i < arRes.Count; i++) {
					CLdapEntry objEntry = (CLdapEntry)arRes[i];
					// Keys are kept as the raw text rather than parsed ints, so callers must look
					// them up with the same text form of the tag.
					string sTag = ((CAttribute)objEntry.Attributes["cmatTag"]).Value;
					string sCn = ((CAttribute)objEntry.Attributes["cn"]).Value;
					// A repeated tag keeps the first cn seen instead of throwing, unlike the combo
					// loaders' SortedList.Add.
					if (!objHash.ContainsKey(sTag)) {
						objHash.Add(sTag, sCn);
					}
				}
			}catch(Exception e) {
				Debug.println(e.ToString());
			}
			return objHash;
		}
		#endregion
	}
}
