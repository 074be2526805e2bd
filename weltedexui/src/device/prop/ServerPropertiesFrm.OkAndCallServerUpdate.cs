/*
 * Saves the server properties dialog to the directory. The OK handler validates the form, gathers
 * each changed field into a Hashtable of CAttribute values keyed by LDAP attribute name, and then
 * either creates a new device entry (add mode) or changes the existing entry at m_sDeviceDn.
 * Before that device write it calls the profile update method for whichever role tab is present
 * and whose profile DN field is non-empty. Each profile method builds its own table, writes it to
 * its profile DN and may send CLI command sequences over SSCP connections. m_oContentType is
 * passed to every isUpdateAttribute check, and in add mode m_sMcuProfileDn is filled from the
 * newly created profile before updateMcuProfile runs.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.session;
using weltedex.sscp.provider;
using weltedex.ui;
using weltedex.ldap;
using static weltedex.debug.DebugView;
using weltedex.debug;
using ListViewEmbeddedControls;

namespace weltedex.ui.device.prop
{
	public partial class ServerPropertiesFrm : Form
	{
		/// <summary>
		/// Sequence: validate, stop early if nothing changed, collect device attributes, update
		/// role profiles, write the device entry, rebuild the SSCP connector if interfaces changed,
		/// and close. Any exception leaves the dialog open with an error box.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				// On failed validation the dialog stays open and nothing is written.
				if (!isValidate())
					return;
				// When no control changed, the dialog closes without any directory write.
				if (!Common.isChangedControl(this))
				{
					Close();
					return;
				}
				// apply information
				Cursor = Cursors.WaitCursor;
				// Keys are attribute names. Hashtable.Add throws ArgumentException on a duplicate
				// key, so each attribute may be added only once per save; a duplicate would land
				// in the catch below.
				Hashtable hash = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, this.tbServerName))
				{
					hash.Add(@"cn", new CAttribute(@"cn", this.tbServerName.Text));
				}
				if (Common.isUpdateAttribute(m_oContentType, this.tbDescription))
				{
					// An empty description becomes a delete of the attribute only in modify mode;
					// in add mode nothing is added, so the new entry has no description.
					if (this.tbDescription.Text.Length > 0)
					{
					    hash.Add(@"description", new CAttribute(@"description", this.tbDescription.Text));
					}
					else if (m_oContentType == ContentType.ctModify)
					{
						hash.Add(@"description", new CAttribute(@"description", LdapModificationType.amtDelete));
					}
				}
				if (Common.isUpdateAttribute(m_oContentType, this.cbDevicePool))
				{
					ListObject o = (ListObject) this.cbDevicePool.SelectedItem;
					// With no pool selected, apatDevicePoolId is left out.
					if (o !=null)
					{
						hash.Add(@"apatDevicePoolId", new CAttribute(@"apatDevicePoolId", o.GetId().ToString()));
					}
				}

				// The tab chain stops at the first role tab found, so at most one text box
				// supplies apatSigPort. Which tab is present decides which port field is saved.
				if (tcServer.TabPages.Contains(tpCm))
				{
					if (Common.isUpdateAttribute(m_oContentType, this.tbSscpPort))
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbSscpPort.Text));
					}
				} else if (tcServer.TabPages.Contains(tpMcu)) {
					if (Common.isUpdateAttribute(m_oContentType, this.tbMcuSignalingPort)) 
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbMcuSignalingPort.Text));
					}
				} else if (tcServer.TabPages.Contains(tpPresence)) {
					if (Common.isUpdateAttribute(m_oContentType, this.tbPsSignalingPort)) 
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbPsSignalingPort.Text));
					}
				} else if (tcServer.TabPages.Contains(tpMedia)) {
					if (Common.isUpdateAttribute(m_oContentType, this.tbMediaSignalingPort)) 
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbMediaSignalingPort.Text));
					}
				} else if (tcServer.TabPages.Contains(tpUms)) {
					if (Common.isUpdateAttribute(m_oContentType, this.tbUmsSignalingPort)) 
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbUmsSignalingPort.Text));
					}
				} else if (tcServer.TabPages.Contains(tpRtpProxy)) {
					if (Common.isUpdateAttribute(m_oContentType, this.tbRtpProxySignalingPort)) 
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbRtpProxySignalingPort.Text));
					}
				} else if (tcServer.TabPages.Contains(tpRecording)) {
					if (Common.isUpdateAttribute(m_oContentType, this.tbRecordingSigPort)) 
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbRecordingSigPort.Text));
					}
				} else if (tcServer.TabPages.Contains(tpIvr)) {
					if (Common.isUpdateAttribute(m_oContentType, this.tbIvrSigPort)) 
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbIvrSigPort.Text));
					}
				} else if (tcServer.TabPages.Contains(tpTranscoding)) {
					if (Common.isUpdateAttribute(m_oContentType, this.tbTransSigPort)) 
					{
						hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbTransSigPort.Text));
					}
				}

				// The interface rows are grouped by the name in column 0, producing one query
				// string per name for the multi-valued apatNetDomain.
				if (Common.isUpdateAttribute(m_oContentType, this.lvInterface))
				{	// data of lvInterface has changed.
					// Maps a name to the string built so far for it.
					Hashtable domainHash = new Hashtable();
					// Stays empty unless some row has its client connection box checked; then it
					// holds that row's address and address type.
					string sClusterIp = "";
					int nClusterIpType = 0;
					
					for(int i=0; i<lvInterface.Items.Count; i++) 
					{
						// SubItems[0] holds the name, SubItems[1] the address. Type selects the
						// IPv4 keys (ip, term.id) or the IPv6 keys (ip6, term6.id), and Id
						// supplies the terminal id.
						MnmItem node = (MnmItem)lvInterface.Items[i];
						StringBuilder sb = new StringBuilder();

						// A later row with an already seen name appends its keys to that name's
						// string. For example, rows "d1, a4, id 5, IPv4" and "d1, a6, id 6, IPv6"
						// give "name=d1&ip=a4&term.id=5&ip6=a6&term6.id=6".
						if (domainHash.ContainsKey(node.SubItems[0].Text))
						{
							sb.Append((string)domainHash[node.SubItems[0].Text]);
							if (node.Type == Common.IP_IPv4)
							{
								sb.Append("&ip=").Append(node.SubItems[1].Text);
								sb.Append("&term.id=").Append(node.Id);
							}
							else
							{
								sb.Append("&ip6=").Append(node.SubItems[1].Text);
								sb.Append("&term6.id=").Append(node.Id);
							}
							// client conn default
							weltedex.share.control.CCheckBox ckClientConn = this.lvInterface.GetEmbeddedControl(3,i) as weltedex.share.control.CCheckBox;
							// server conn default
							weltedex.share.control.CCheckBox ckSscpConn = this.lvInterface.GetEmbeddedControl(4,i) as weltedex.share.control.CCheckBox;
							if (ckClientConn != null && ckClientConn.Checked)
							{
								if (node.Type == Common.IP_IPv4)
								{
									sb.Append("&conn.def=TRUE");
								} else {
									sb.Append("&conn6.def=TRUE");
								}
								// Each checked row overwrites the cluster address, so the last
								// checked row in list order wins.
								sClusterIp = node.SubItems[1].Text;
								nClusterIpType = node.Type;
							}

							if (ckSscpConn != null && ckSscpConn.Checked) 
							{
								if (node.Type == Common.IP_IPv4)
								{
									sb.Append("&svr.conn.def=TRUE");
								} else {
									sb.Append("&svr.conn6.def=TRUE");
								}
							}
							// Remove followed by Add replaces the value, because Add on an
							// existing key would throw.
							domainHash.Remove(node.SubItems[0].Text);
							domainHash.Add(node.SubItems[0].Text, sb.ToString());
						}
						else 
						{
							// The first row for a name opens its string with name=.
							sb.Append("name=").Append(node.SubItems[0].Text);
							if (node.Type == Common.IP_IPv4)
							{
								sb.Append("&ip=").Append(node.SubItems[1].Text);
								sb.Append("&term.id=").Append(node.Id);
							}
							else 
							{
								sb.Append("&ip6=").Append(node.SubItems[1].Text);
								sb.Append("&term6.id=").Append(node.Id);
							}

							// client conn default
							weltedex.share.control.CCheckBox ckClientConn = this.lvInterface.GetEmbeddedControl(3,i) as weltedex.share.control.CCheckBox;
							// server conn default
							weltedex.share.control.CCheckBox ckSscpConn = this.lvInterface.GetEmbeddedControl(4,i) as weltedex.share.control.CCheckBox;
							if (ckClientConn != null && ckClientConn.Checked)
							{
								if (node.Type == Common.IP_IPv4)
								{
									sb.Append("&conn.def=TRUE");
								} else {
									sb.Append("&conn6.def=TRUE");
								}
								sClusterIp = node.SubItems[1].Text;
								nClusterIpType = node.Type;
							}

							if (ckSscpConn != null && ckSscpConn.Checked) 
							{
								if (node.Type == Common.IP_IPv4)
								{
									sb.Append("&svr.conn.def=TRUE");
								} else {
									sb.Append("&svr.conn6.def=TRUE");
								}
							}
							domainHash.Add(node.SubItems[0].Text, sb.ToString());
						}
					}

					// Hashtable enumeration order is not defined, so the values in apatNetDomain
					// need not follow the row order of the list.
					ArrayList list = new ArrayList();
					IDictionaryEnumerator e2 = domainHash.GetEnumerator();
					while (e2.MoveNext())
					{
						list.Add(e2.Value.ToString());
					}
					// With no rows, no apatNetDomain attribute is written.
					if (list.Count > 0)
					{
						hash.Add("apatNetDomain", new CAttribute("apatNetDomain", list));
					}

					// The cluster address is written to the attribute for its family, and the
					// other family's attribute is deleted, so only one of the two holds it.
					if (sClusterIp.CompareTo("") != 0) 
					{
						// Two separate checks: a Type matching neither IPv4 nor IPv6 writes
						// neither attribute.
						if (nClusterIpType == Common.IP_IPv4)
						{
							hash.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", sClusterIp));
							hash.Add("apatIp6Address", new weltedex.ldap.CAttribute("apatIp6Address", LdapModificationType.amtDelete));
						} 
						
						if (nClusterIpType == Common.IP_IPv6) 
						{
							hash.Add("apatIp6Address", new weltedex.ldap.CAttribute("apatIp6Address", sClusterIp));
							hash.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", LdapModificationType.amtDelete));
						}
					}
				}

				// apatProps
				if (Common.isUpdateAttribute(m_oContentType, this.tbUserId, this.tbUserPwd, this.tbHttpPort, this.ckHttpAuth, this.tbFtpCtrlPort, this.ckFtpPassiveMode))
				{
					// The whole apatProps string is rebuilt from all six controls when any one
					// changed, with check boxes written as TRUE or FALSE. Example: port 80, id a,
					// pwd b, auth on, ftp 21, passive off gives
					// "http.port=80&http.id=a&http.pwd=b&http.auth=TRUE&ftp.ctrl.port=21&ftp.passive=FALSE".
					StringBuilder sb = new StringBuilder();
					sb.Append("http.port=").Append(this.tbHttpPort.Text);
					sb.Append("&http.id=").Append(this.tbUserId.Text);
					sb.Append("&http.pwd=").Append(this.tbUserPwd.Text);
					if (this.ckHttpAuth.Checked) 
					{
						sb.Append("&http.auth=").Append("TRUE");
					}
					else 
					{
						sb.Append("&http.auth=").Append("FALSE");
					}

					sb.Append("&ftp.ctrl.port=").Append(this.tbFtpCtrlPort.Text);
					if (this.ckFtpPassiveMode.Checked) 
					{
						sb.Append("&ftp.passive=").Append("TRUE");
					}
					else 
					{
						sb.Append("&ftp.passive=").Append("FALSE");
					}
					hash.Add("apatProps", new CAttribute("apatProps", sb.ToString()));
				}

				// call manager profile
				if (tcServer.TabPages.Contains(tpCm) && m_sCmProfileDn.CompareTo("") != 0)
				{
					// Profiles are written before the device entry. Each profile method catches
					// and reports its own errors, so a failed profile update does not stop the
					// device write below.
					updateCmProfile();
				}

				// mcu profile
				if (tcServer.TabPages.Contains(tpMcu) && m_sMcuProfileDn.CompareTo("") != 0)
				{
					updateMcuProfile();
				}

				if (tcServer.TabPages.Contains(tpPresence) && m_sPsProfileDn.CompareTo("") != 0)
				{
					updatePresenceProfile();
				}

				if (tcServer.TabPages.Contains(tpMedia) && m_sMediaProfileDn.CompareTo("") != 0)
				{
					updateMediaProfile();
				}

				if (tcServer.TabPages.Contains(tpUms) && m_sUmsProfileDn.CompareTo("") != 0)
				{
					updateUmsProfile();
				}

				if (tcServer.TabPages.Contains(tpRtpProxy) && m_sRtpProxyProfileDn.CompareTo("") != 0)
				{
					updateRtpProxyProfile();
				}
				if (tcServer.TabPages.Contains(tpRecording) && m_sRecordingProfileDn.CompareTo("") != 0)
				{
					updateRecordingProfile();
				}

				if (tcServer.TabPages.Contains(tpIvr) && m_sIvrProfileDn.CompareTo("") != 0)
				{
					updateIvrProfile();
				}

				if (tcServer.TabPages.Contains(tpTranscoding) && m_sTransProfileDn.CompareTo("") != 0)
				{
					updateTranscodingProfile();
				}

				// In add mode, the device and its conference profile are created here, and hash
				// supplies the new device's attributes.
				if (m_oContentType == ContentType.ctAdd)
				{
					// The counter gives the highest existing device tag; the new tag is one more.
					// Example: MaxId 12 gives device tag "13" and profile tag "400013".
					weltedex.ui.search.OrganizationEntryCounter oCounter = new weltedex.ui.search.OrganizationEntryCounter(m_oServerNode, weltedex.ui.search.Function.fTerminal, weltedex.ui.search.OperationMode.omAdd, Common.PATH_DEVICES, false, false);
					string sTag = (oCounter.MaxId + 1).ToString();
					hash.Add("apatTag", new CAttribute("apatTag", sTag));
					// The model type is fixed to MCU in add mode, matching the MCU profile created
					// below.
					hash.Add("apatModelT", new CAttribute("apatModelT", Common.AP_MODEL_MCU.ToString()));
					if (m_sModelDn.CompareTo("") != 0)
					{
						hash.Add("apatModel", new CAttribute("apatModel", m_sModelDn));
					}
					// MCU profile tag: the data upgrade's MCU_TAG (400000) plus the device tag
					string sProfileTag = (400000 + int.Parse(sTag)).ToString();
					Hashtable oProfile = new Hashtable();
					oProfile.Add("apatTag", new CAttribute("apatTag", sProfileTag));
					// The profile's apatOwner names the device DN and the device's
					// confatProfileRef names the profile DN, so each entry points at the other.
					oProfile.Add("apatOwner", new CAttribute("apatOwner", "apatTag=" + sTag + "," + Common.PATH_DEVICES));
					hash.Add("confatProfileRef", new CAttribute("confatProfileRef", "apatTag=" + sProfileTag + "," + Common.PATH_CONFERENCE_RESOURCE));
					((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_DEVICES, "apatTag", sTag, new string[] {"apocDevice", "confocDevice"}, hash);
					// The device entry is created first, then the profile. The returned DN is kept
					// in m_sMcuProfileDn so that updateMcuProfile writes to the new profile.
					m_sMcuProfileDn = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_CONFERENCE_RESOURCE, "apatTag", sProfileTag, new string[] {"apocProfile", "confocMcuProfile"}, oProfile).getDn();
					updateMcuProfile();
					// The count information is updated only after both entries exist.
					oCounter.UpdateCountInfo();
				}
				else
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sDeviceDn, hash);
				}
				// After an interface change, the SSCP connector is disposed and replaced with one
				// built from the server node after the write.
				if (Common.isUpdateAttribute(m_oContentType, this.lvInterface))
				{
					((DServer)m_oServerNode.DS).SscpConnector.Dispose();
					((DServer)m_oServerNode.DS).SscpConnector = new SscpServerConnector(m_oServerNode);
				}
				// Reached only when every step above returned without throwing.
				Close();
			}
			catch (Exception ex)
			{
				// Entries already written before the failure are not rolled back.
				DebugView.Debug.println(ex.ToString());
				// The message box is owned by this form, and the form stays open so the user can
				// retry.
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on every exit, including the early returns above.
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Updates the call manager profile at m_sCmProfileDn. It writes the changed attribute
		/// groups, copies a changed device pool onto each listed terminal, sends gatekeeper CLI
		/// commands when cluster membership changed, and offers a reboot when the language changed.
		/// </summary>
		private void updateCmProfile()
		{
			try 
			{
				Hashtable hash = new Hashtable();

                // Each group attribute is rebuilt in full from all of its controls whenever any
                // one of them changed.
                if (   Common.isUpdateAttribute(m_oContentType
                     , this.tbMaxRecentCallCount
                     , this.ckOffNetTransfer
                     , this.cbCacMode, this.ckSaveRecentCall
                    )
                   )
                {
				    StringBuilder sb = new StringBuilder();
				    sb.Append("max.recent.call=").Append(this.tbMaxRecentCallCount.Text);
				    if (this.ckOffNetTransfer.Checked) 
				    {
					    sb.Append("&enable.offnet.transfer=TRUE");
				    }
				    else
                    {
					    sb.Append("&enable.offnet.transfer=FALSE");
				    }

				    // SelectedItem is dereferenced without a null check. With no selection, the
				    // outer catch reports the failure and nothing is written to the profile.
				    ListObject cacMode = (ListObject) this.cbCacMode.SelectedItem;
				    sb.Append("&cac.mode=").Append(cacMode.GetKey());
				    if (this.ckSaveRecentCall.Checked) 
				    {
					    sb.Append("&recent.call.save=TRUE");
				    }
				    else
                    {
					    sb.Append("&recent.call.save=FALSE");
				    }
				    hash.Add("cmatProps", new CAttribute("cmatProps", sb.ToString()));
                }

                // Dial timeouts are stored together as one query string in cmatTimeoutInfo.
                if (Common.isUpdateAttribute(m_oContentType, this.tbInitialDigitTimeout, this.tbInterDigitTimout, this.tbSecondInterDigitTimeout, this.tbNumberOfDigit))
                {
					StringBuilder sb = new StringBuilder();
					sb.Append("init.digit=").Append(this.tbInitialDigitTimeout.Text);
					sb.Append("&inter.digit=").Append(this.tbInterDigitTimout.Text);
					sb.Append("&inter.digit2=").Append(this.tbSecondInterDigitTimeout.Text);
					sb.Append("&inter.digit.len=").Append(this.tbNumberOfDigit.Text);
					hash.Add("cmatTimeoutInfo", new CAttribute("cmatTimeoutInfo", sb.ToString()));
                }

                if (Common.isUpdateAttribute(m_oContentType, this.ckForceNatSupport, this.tbInviteExpireTimeout, this.tbMinimumSessionExpire, this.tbRegisterExpireTimeout, this.tbRetryCount, this.tbRetryTimeout, this.cbResponseType, this.cbSdpType))
                {
				    StringBuilder sb = new StringBuilder();
				    if (this.ckForceNatSupport.Checked) 
				    {
					    sb.Append("nat.support=").Append("TRUE");
				    }
				    else
                    {
					    sb.Append("nat.support=").Append("FALSE");
				    }
				    sb.Append("&invite.exp.timeout=").Append(this.tbInviteExpireTimeout.Text);
				    sb.Append("&min.se=").Append(this.tbMinimumSessionExpire.Text);
				    sb.Append("&reg.exp.timeout=").Append(this.tbRegisterExpireTimeout.Text);
				    sb.Append("&retry.count=").Append(this.tbRetryCount.Text);
				    sb.Append("&retry.timeout=").Append(this.tbRetryTimeout.Text);
				    // The response type is stored by key, but the SDP type below is stored by
				    // numeric id.
				    ListObject response = (ListObject) this.cbResponseType.SelectedItem;
				    sb.Append("&response=").Append(response.GetKey());
				    ListObject sdpType = (ListObject) this.cbSdpType.SelectedItem;
				    sb.Append("&res.sdp.type=").Append(sdpType.GetId().ToString());
					hash.Add("apatSipSrvConf", new CAttribute("apatSipSrvConf", sb.ToString()));
                }

                if (Common.isUpdateAttribute(m_oContentType, this.tbSscpKeepAliveTimeout, this.tbSscpRetryCount, this.tbSscpRetryTimeout, this.tbSscpPacketSize))
                {
					StringBuilder sb = new StringBuilder();
					sb.Append("keepalive.timeout=").Append(this.tbSscpKeepAliveTimeout.Text);
					sb.Append("&retry.count=").Append(this.tbSscpRetryCount.Text);
					sb.Append("&retry.timeout=").Append(this.tbSscpRetryTimeout.Text);
					sb.Append("&packet.size=").Append(this.tbSscpPacketSize.Text);

					hash.Add("apatSscpSrvConf", new CAttribute("apatSscpSrvConf", sb.ToString()));
                }

                // The port is also rewritten when only the device pool changed.
                if (Common.isUpdateAttribute(m_oContentType, this.tbSscpPort) || this.cbDevicePool.isChanged())
                {
					hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbSscpPort.Text));
                }

                if (Common.isUpdateAttribute(m_oContentType, this.m_oDistinctiveRing))
                {
					// BellString serializes the distinctive ring settings held by
					// m_oDistinctiveRing.
					hash.Add("cmatBellSet", new CAttribute("cmatBellSet", this.m_oDistinctiveRing.BellString));
                }

                if (Common.isUpdateAttribute(m_oContentType, this.cbPresentation))
                {
					ListObject o = (ListObject) this.cbPresentation.SelectedItem;
					if (o != null)
					{
						hash.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", o.GetKey()));
					}
                }

                if (Common.isUpdateAttribute(m_oContentType, this.cbLanguage))
                {
					ListObject o = (ListObject) this.cbLanguage.SelectedItem;
					// There is no null check here, unlike cbPresentation; with no selection the
					// outer catch handles it.
					hash.Add("cmatDefaultLang", new CAttribute("cmatDefaultLang", o.GetKey()));
                }

                if (Common.isUpdateAttribute(m_oContentType, this.ckJoinCmCluster))
                {
					if (ckJoinCmCluster.Checked) 
					{
						hash.Add("apatServiceEnable", new CAttribute("apatServiceEnable", "TRUE"));
					}
					else
					{
						hash.Add("apatServiceEnable", new CAttribute("apatServiceEnable", "FALSE"));
					}
                }

				// Skips the directory call when no group changed.
				if (hash.Count > 0)
				{
					((DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCmProfileDn, hash);
				}

				// change device pool
				if (this.cbDevicePool.isChanged()) 
				{
					// A pool change is copied to each terminal listed in the profile's
					// cmatTerminalIdList, read back after the write above.
					ListObject o = (ListObject) this.cbDevicePool.SelectedItem;
					if (o!=null) 
					{
						Hashtable terminalHash = new Hashtable();
						terminalHash.Add("apatDevicePoolId", o.GetId().ToString());
						Hashtable attrs = ((DServer) m_oServerNode.DS).Ldap.getProperty(m_sCmProfileDn);
						if (attrs.ContainsKey("cmatTerminalIdList")) 
						{
							string list = ((CAttribute)attrs["cmatTerminalIdList"]).Value;
							// The list is '&'-separated. For example, "3&7" updates cmatTag=3 and
							// cmatTag=7 under Common.PATH_CM_TERMINAL.
							string[] terminals = list.Split(new char[1]{'&'});
							for (int i = 0; i < terminals.Length; i++) 
							{
								// Errors are logged per terminal, so one failing terminal does not
								// stop the rest.
								try 
								{
									string dn = "cmatTag="+terminals[i]+","+Common.PATH_CM_TERMINAL;
									((DServer) m_oServerNode.DS).Ldap.setProperty(dn, terminalHash);
								}
								catch (Exception ex) 
								{
									DebugView.Debug.println(ex.ToString());
								}
							}
						}
					}
				}

                // A cluster toggle sends an update or remove gatekeeper command for every terminal
                // over every call manager SSCP connection.
                if (this.ckJoinCmCluster.isChanged())
                {
					Hashtable attrs = ((DServer) m_oServerNode.DS).Ldap.getProperty(m_sCmProfileDn);
					if (attrs.ContainsKey("cmatTerminalIdList")) 
					{
						string list = ((CAttribute)attrs["cmatTerminalIdList"]).Value;
						string[] terminals = list.Split(new char[1]{'&'});
						
						// send cli
						try 
						{
							// A single try covers all connections, so the first exception skips
							// the remaining sends and is only logged.
							SscpCmProvider[] cm = ((DServer) m_oServerNode.DS).SscpConnector.getCmSscpConnections();
							for(int j=0; j<cm.Length; j++) 
							{
								for (int i = 0; i < terminals.Length; i++)
								{
									if (ckJoinCmCluster.Checked) 
									{
										string[] clis = new string[] {"con t", "call-manager gatekeeper update " + terminals[i], "end"};
										cm[j].beginSendCli(clis);
									} 
									else 
									{
										string[] clis = new string[] {"con t", "call-manager gatekeeper remove " + terminals[i], "end"};
										cm[j].beginSendCli(clis);
									}
								}
							}
						} 
						catch (Exception ex) 
						{
							DebugView.Debug.println(ex.ToString());
						}
					}
                }

				// send notify for language changed
				SscpCmProvider cm2 = ((DServer) m_oServerNode.DS).SscpConnector.getCmSscpConnection(getDefHost());
				// The reboot prompt appears only when the language changed and a call manager
				// connection exists for getDefHost().
				if (cm2 != null && this.cbLanguage.isChanged()) 
				{
					DialogResult result = MessageBox.Show(this, "Do you want to reboot call manager to apply the changes?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.Yes)
					{
						try 
						{
							string[] clis = new string[] {"con t", "reboot", "end"};
							((SscpProvider)cm2).beginSendCli(clis);
							// Shown once beginSendCli returns without throwing.
							MessageBox.Show(this, "Reboot system ok!", "Reboot", MessageBoxButtons.OK, MessageBoxIcon.Information);
						} 
						catch (Exception ex) 
						{
							MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			} 
			catch (Exception e) 
			{
				// Exceptions are shown but not rethrown, so that btnOk_Click still writes the device
				// entry and closes.
				DebugView.Debug.println(e.ToString());
				// Reports the failure with the call manager caption.
				MessageBox.Show(this, "Call Manager update failed! : " + e.Message, "Call Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Updates the MCU profile at m_sMcuProfileDn. In add mode btnOk_Click sets that field
		/// before calling here.
		/// </summary>
		private void updateMcuProfile()
		{
			try 
			{
				Hashtable hash = new Hashtable();
                // As in the call manager profile, a device pool change alone also rewrites the
                // port.
                if (Common.isUpdateAttribute(m_oContentType, this.tbMcuSignalingPort) || this.cbDevicePool.isChanged())
                {
					hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbMcuSignalingPort.Text));
                }

                if (Common.isUpdateAttribute(m_oContentType, this.ckEnableMcuService))
                {
					string v = "FALSE";
					if (this.ckEnableMcuService.Checked)
						v = "TRUE";
					hash.Add("apatServiceEnable", new weltedex.ldap.CAttribute("apatServiceEnable", v));
                }

				// Skips the write when nothing changed.
				if (hash.Count > 0)
				{
					((DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sMcuProfileDn, hash);
				}

				// if service enable was changed
				if (this.ckEnableMcuService.isChanged())
				{
					// Service changes are announced to the call manager connections, not to the
					// MCU, naming the profile by Common.GetRdnValue of its DN.
					SscpCmProvider[] pps = ((DServer) m_oServerNode.DS).SscpConnector.getCmSscpConnections();
					for (int i=0; i<pps.Length; i++) 
					{
						string[] clis;
						if (this.ckEnableMcuService.Checked) 
						{
							clis = new string[] {"con t", "call-manager server mcu update "+Common.GetRdnValue(m_sMcuProfileDn), "end"};
							pps[i].beginSendCli(clis);
						} 
						else 
						{
							clis = new string[] {"con t", "call-manager server mcu remove "+Common.GetRdnValue(m_sMcuProfileDn), "end"};
							pps[i].beginSendCli(clis);
						}
					}
				}
			} 
			catch (Exception ex) 
			{
				DebugView.Debug.println(ex.ToString());
				// Reported without rethrowing, so btnOk_Click goes on to its remaining steps.
				MessageBox.Show(this, "MCU update failed! : " + ex.Message, "MCU", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Updates the presence profile at m_sPsProfileDn and tells presence servers about a change
		/// in service state.
		/// </summary>
		private void updatePresenceProfile()
		{
			try 
			{
				Hashtable hash = new Hashtable();
                // A device pool change alone also rewrites the signaling port.
                if (Common.isUpdateAttribute(m_oContentType, this.tbPsSignalingPort) || this.cbDevicePool.isChanged())
                {
					hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", this.tbPsSignalingPort.Text));
                }

                // Unlike the MCU method, the CLI commands are sent inside this branch, before the
                // directory write below, and go to presence connections.
                if (Common.isUpdateAttribute(m_oContentType, this.ckEnablePsService))
                {
					string v = "FALSE";
					if (this.ckEnablePsService.Checked)
						v = "TRUE";
					hash.Add("apatServiceEnable", new weltedex.ldap.CAttribute("apatServiceEnable", v));

					SscpPresenceProvider[] pps = ((DServer) m_oServerNode.DS).SscpConnector.getPsSscpConnections();
					for (int i=0; i<pps.Length; i++) 
					{
						string[] clis = new string[3];
						if (this.ckEnablePsService.Checked) 
						{
							clis[0] = "con t";
							clis[1] = "presence";
							clis[2] = "service enable";
						}
						else
						{
							clis[0] = "con t";
							clis[1] = "presence";
							clis[2] = "service disable";
						}
						// Each connection's send is wrapped on its own, so one failure is logged
						// and the remaining servers still receive the command.
						try 
						{
							pps[i].beginSendCli(clis);
						} 
						catch (Exception ex) 
						{
							DebugView.Debug.println("PS Notify: "+ex.Message);
						}
					}
                }

				// Skips the write when nothing changed.
				if (hash.Count > 0)
				{
					((DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sPsProfileDn, hash);
				}
			} 
			catch (Exception ex) 
			{
				// Errors are shown but not rethrown, so the dialog still closes.
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, "Presence Server update failed! : " + ex.Message, "Presence Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
