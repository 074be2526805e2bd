/*
 * Fills the server properties form from directory entries and opens the control connection for the
 * service tab that is shown. Each load method takes an entry's DN, reads that entry's attribute
 * table through the server node's Ldap.getProperty, and copies values into text boxes, check
 * boxes, combo boxes and list views. Multi-key attributes are split with CAttributeToken. Several
 * loaders also record the entry's apatTag in m_oStatusTypeList under a number per service.
 * initSscpConnection picks an SSCP provider from the tab pages present and hooks OnSscpReceived,
 * and loadLicenseInfo sends a CLI command over that provider, so it needs initSscpConnection to
 * have run first. Each load method catches its own exceptions and writes them to the debug view.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.ui.component;


namespace weltedex.ui.device.prop
{
    public partial class ServerPropertiesFrm : System.Windows.Forms.Form
    {
        #region loadCmProfile
        /// <summary>
        /// Reads the CM entry and fills the CM tab. All steps run in order inside one try block, so
        /// an exception stops loading at that point: controls filled earlier keep their new values,
        /// and later ones keep whatever they held before.
        /// </summary>
        private void loadCmProfile(string sDn)
        {
            try
            {
                // The DServer cast throws InvalidCastException if the node's DS is some other
                // type; the catch below logs it and no control changes.
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                // Every attribute and token key is checked before use. A missing one leaves its
                // control untouched rather than clearing it.
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbSscpPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }
                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue1 = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    // The value is upper-cased first, so "true", "True" and "TRUE" all check the
                    // box; any other value, including an empty one, unchecks it. ckJoinCmCluster
                    // must be set here because the status block at the end reads it.
                    if (sValue1.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckJoinCmCluster.Checked = true;
                    }
                    else
                    {
                        ckJoinCmCluster.Checked = false;
                    }
                }
                if (oAttr.ContainsKey("cmatTimeoutInfo"))
                {
                    string sValue = ((CAttribute)oAttr["cmatTimeoutInfo"]).Value;
                    // CAttributeToken splits one attribute value into named parameters reached
                    // through its Name table. The four timeouts are copied as text and are not
                    // checked to be numbers.
                    CAttributeToken oToken = new CAttributeToken(sValue);

                    if (oToken.Name.ContainsKey("init.digit"))
                    {
                        tbInitialDigitTimeout.Text = oToken.Name["init.digit"].ToString();
                    }
                    if (oToken.Name.ContainsKey("inter.digit"))
                    {
                        tbInterDigitTimout.Text = oToken.Name["inter.digit"].ToString();
                    }
                    if (oToken.Name.ContainsKey("inter.digit2"))
                    {
                        tbSecondInterDigitTimeout.Text = oToken.Name["inter.digit2"].ToString();
                    }
                    if (oToken.Name.ContainsKey("inter.digit.len"))
                    {
                        tbNumberOfDigit.Text = oToken.Name["inter.digit.len"].ToString();
                    }
                }
                if (oAttr.ContainsKey("apatSipSrvConf"))
                {
                    string sValue = ((CAttribute)oAttr["apatSipSrvConf"]).Value;
                    CAttributeToken oToken = new CAttributeToken(sValue);

                    if (oToken.Name.ContainsKey("nat.support"))
                    {
                        string sParam = oToken.Name["nat.support"].ToString();
                        // Unlike apatServiceEnable, this match is case-sensitive, so "true"
                        // unchecks the box. enable.offnet.transfer below follows the same rule.
                        if (sParam.CompareTo("TRUE") == 0)
                        {
                            ckForceNatSupport.Checked = true;
                        }
                        else
                        {
                            ckForceNatSupport.Checked = false;
                        }
                    }
                    if (oToken.Name.ContainsKey("invite.exp.timeout"))
                    {
                        tbInviteExpireTimeout.Text = oToken.Name["invite.exp.timeout"].ToString();
                    }
                    if (oToken.Name.ContainsKey("min.se"))
                    {
                        tbMinimumSessionExpire.Text = oToken.Name["min.se"].ToString();
                    }
                    if (oToken.Name.ContainsKey("reg.exp.timeout"))
                    {
                        tbRegisterExpireTimeout.Text = oToken.Name["reg.exp.timeout"].ToString();
                    }
                    if (oToken.Name.ContainsKey("retry.count"))
                    {
                        tbRetryCount.Text = oToken.Name["retry.count"].ToString();
                    }
                    if (oToken.Name.ContainsKey("retry.timeout"))
                    {
                        tbRetryTimeout.Text = oToken.Name["retry.timeout"].ToString();
                    }
                    if (oToken.Name.ContainsKey("response"))
                    {
                        string sParam = oToken.Name["response"].ToString();
                        // Selects the first combo item whose key equals the value exactly. If no
                        // item matches, the loop ends and the current selection stays as it was.
                        for (int i = 0; i < cbResponseType.Items.Count; i++)
                        {
                            ListObject item = (ListObject)cbResponseType.Items[i];
                            if (item.GetKey().CompareTo(sParam) == 0)
                            {
                                cbResponseType.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    if (oToken.Name.ContainsKey("res.sdp.type"))
                    {
                        string sParam = oToken.Name["res.sdp.type"].ToString();
                        for (int i = 0; i < cbSdpType.Items.Count; i++)
                        {
                            ListObject item = (ListObject)cbSdpType.Items[i];
                            // Here the match is on the item's integer id, so the value is parsed
                            // once for each item. A non-numeric value throws FormatException on
                            // the first item and jumps to the catch, which skips everything after
                            // it, including the status label. With an empty combo, no parse
                            // happens.
                            if (item.GetId() == int.Parse(sParam))
                            {
                                cbSdpType.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
                if (oAttr.ContainsKey("apatSscpSrvConf"))
                {
                    string sValue = ((CAttribute)oAttr["apatSscpSrvConf"]).Value;
                    CAttributeToken oToken = new CAttributeToken(sValue);

                    // These keys share names with the SIP keys above (retry.count, retry.timeout).
                    // They come from apatSscpSrvConf, so they fill the separate tbSscp text boxes.
                    if (oToken.Name.ContainsKey("keepalive.timeout"))
                    {
                        tbSscpKeepAliveTimeout.Text = oToken.Name["keepalive.timeout"].ToString();
                    }
                    if (oToken.Name.ContainsKey("retry.count"))
                    {
                        tbSscpRetryCount.Text = oToken.Name["retry.count"].ToString();
                    }
                    if (oToken.Name.ContainsKey("retry.timeout"))
                    {
                        tbSscpRetryTimeout.Text = oToken.Name["retry.timeout"].ToString();
                    }
                    if (oToken.Name.ContainsKey("packet.size"))
                    {
                        tbSscpPacketSize.Text = oToken.Name["packet.size"].ToString();
                    }
                }
                if (oAttr.ContainsKey("cmatProps"))
                {
                    string sValue = ((CAttribute)oAttr["cmatProps"]).Value;
                    CAttributeToken oToken = new CAttributeToken(sValue);

                    if (oToken.Name.ContainsKey("max.recent.call"))
                    {
                        tbMaxRecentCallCount.Text = oToken.Name["max.recent.call"].ToString();
                    }
                    if (oToken.Name.ContainsKey("enable.offnet.transfer"))
                    {
                        string sParam = oToken.Name["enable.offnet.transfer"].ToString();
                        if (sParam.CompareTo("TRUE") == 0)
                        {
                            ckOffNetTransfer.Checked = true;
                        }
                        else
                        {
                            ckOffNetTransfer.Checked = false;
                        }
                    }
                    if (oToken.Name.ContainsKey("cac.mode"))
                    {
                        string sParam = oToken.Name["cac.mode"].ToString();
                        for (int i = 0; i < cbCacMode.Items.Count; i++)
                        {
                            ListObject item = (ListObject)cbCacMode.Items[i];
                            if (item.GetKey().CompareTo(sParam) == 0)
                            {
                                cbCacMode.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    if (oToken.Name.ContainsKey("recent.call.save"))
                    {
                        string sParam = oToken.Name["recent.call.save"].ToString();
                        // Only an exact "FALSE" or "TRUE" changes this box; any other value, such
                        // as "false", leaves it as it was. The other check boxes instead uncheck
                        // on any value that is not TRUE.
                        if (sParam.CompareTo("FALSE") == 0)
                        {
                            ckSaveRecentCall.Checked = false;
                        }
                        else if (sParam.CompareTo("TRUE") == 0)
                        {
                            ckSaveRecentCall.Checked = true;
                        }
                    }
                }
                if (oAttr.ContainsKey("cmatDefaultLang"))
                {
                    // cmatDefaultLang is a single value matched directly against the combo keys;
                    // an unknown language leaves the selection unchanged.
                    string sObjean = ((CAttribute)oAttr["cmatDefaultLang"]).Value;
                    for (int i = 0; i < cbLanguage.Items.Count; i++)
                    {
                        ListObject item = (ListObject)cbLanguage.Items[i];
                        if (item.GetKey().CompareTo(sObjean) == 0)
                        {
                            cbLanguage.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (oAttr.ContainsKey("cmatBellSet"))
                {
                    string sObjean = ((CAttribute)oAttr["cmatBellSet"]).Value;
                    // The raw bell string is handed to m_oDistinctiveRing without being parsed
                    // here.
                    m_oDistinctiveRing.BellString = sObjean;
                }
                if (oAttr.ContainsKey("cmatCIDShowT"))
                {
                    string sObjean = ((CAttribute)oAttr["cmatCIDShowT"]).Value;
                    for (int i = 0; i < cbPresentation.Items.Count; i++)
                    {
                        ListObject item = (ListObject)cbPresentation.Items[i];
                        if (item.GetKey().CompareTo(sObjean) == 0)
                        {
                            cbPresentation.SelectedIndex = i;
                            break;
                        }
                    }
                }
                // Contains and ContainsKey behave the same on a Hashtable. The check-box test
                // comes first, so a cleared ckJoinCmCluster shows (Disabled) even when the status
                // is 1. Only an enabled service has its status parsed: 1 gives (In Service), and
                // any other number gives (Out of Service).
                if (oAttr.Contains("apatSscpStatus"))
                {
                    string sStatus = ((CAttribute)oAttr["apatSscpStatus"]).Value;
                    if (!ckJoinCmCluster.Checked)
                    {
                        lbCmStatus.Text = "(Disabled)";
                        lbCmStatus.ForeColor = Color.Gray;
                    }
                    else if (int.Parse(sStatus) == 1)
                    {
                        lbCmStatus.Text = "(In Service)";
                        lbCmStatus.ForeColor = Color.Blue;
                    }
                    else
                    {
                        lbCmStatus.Text = "(Out of Service)";
                        lbCmStatus.ForeColor = Color.Red;
                    }
                }
                else
                {
                    // A missing status attribute shows (Unknown) even for a disabled service,
                    // since this branch does not look at the check box.
                    lbCmStatus.Text = "(Unknown)";
                    lbCmStatus.ForeColor = Color.Gray;
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }
        #endregion

        #region loadMcuProfile
        /// <summary>
        /// Reads the MCU entry: signaling port, enable flag and tag. Any exception is logged and
        /// stops the remaining steps.
        /// </summary>
        private void loadMcuProfile(string sDn)
        {
            try
            {
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbMcuSignalingPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }

                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckEnableMcuService.Checked = true;
                    }
                    else
                    {
                        ckEnableMcuService.Checked = false;
                    }
                }
                if (oAttr.ContainsKey("apatTag"))
                {
                    string sObjean = ((CAttribute)oAttr["apatTag"]).Value;
                    // The first loader to record a tag keeps its number, and later loaders with
                    // the same tag leave it in place. The MCU loader uses 1. The media, UMS,
                    // recording, IVR and RTP proxy loaders use 2, 3, 4, 5 and 6.
                    if (!m_oStatusTypeList.ContainsKey(sObjean))
                    {
                        m_oStatusTypeList.Add(sObjean, 1);
                    }
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }
        #endregion

        #region loadPsProfile
        /// <summary>
        /// Reads the presence server entry: port, enable flag and status. It records no tag.
        /// </summary>
        private void loadPsProfile(string sDn)
        {
            try
            {
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbPsSignalingPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }

                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckEnablePsService.Checked = true;
                    }
                    else
                    {
                        ckEnablePsService.Checked = false;
                    }
                }
                // This follows the same order as the CM tab: ckEnablePsService, set just above,
                // decides (Disabled) before the status number is parsed.
                if (oAttr.Contains("apatSscpStatus"))
                {
                    string sStatus = ((CAttribute)oAttr["apatSscpStatus"]).Value;
                    if (!ckEnablePsService.Checked)
                    {
                        lbPresenceStatus.Text = "(Disabled)";
                        lbPresenceStatus.ForeColor = Color.Gray;
                    }
                    else if (int.Parse(sStatus) == 1)
                    {
                        lbPresenceStatus.Text = "(In Service)";
                        lbPresenceStatus.ForeColor = Color.Blue;
                    }
                    else
                    {
                        lbPresenceStatus.Text = "(Out of Service)";
                        lbPresenceStatus.ForeColor = Color.Red;
                    }
                }
                else
                {
                    lbPresenceStatus.Text = "(Unknown)";
                    lbPresenceStatus.ForeColor = Color.Gray;
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }
        #endregion

        #region loadMediaProfile
        /// <summary>
        /// Reads the media entry; apart from the controls it fills and its tag number 2, it matches
        /// the MCU loader.
        /// </summary>
        private void loadMediaProfile(string sDn)
        {
            try
            {
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbMediaSignalingPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }
                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckEnableMediaService.Checked = true;
                    }
                    else
                    {
                        ckEnableMediaService.Checked = false;
                    }
                }
                if (oAttr.ContainsKey("apatTag"))
                {
                    string sObjean = ((CAttribute)oAttr["apatTag"]).Value;
                    if (!m_oStatusTypeList.ContainsKey(sObjean))
                    {
                        m_oStatusTypeList.Add(sObjean, 2);
                    }
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }
        #endregion

        #region loadUmsProfile
        /// <summary>
        /// Reads the UMS entry, including the three SMTP fields taken out of the apatProps token.
        /// </summary>
        private void loadUmsProfile(string sDn)
        {
            try
            {
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbUmsSignalingPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }
                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckEnableUmsService.Checked = true;
                    }
                    else
                    {
                        ckEnableUmsService.Checked = false;
                    }
                }
                if (oAttr.ContainsKey("apatProps"))
                {
                    string sValue = ((CAttribute)oAttr["apatProps"]).Value;
                    CAttributeToken oToken = new CAttributeToken(sValue);
                    string[] arrExclude = { "smtp.ip", "smtp.port", "email.account" };
                    // The three SMTP keys are shown in their own text boxes. m_sUmsOldProps
                    // receives whatever GetExcludePropsText returns for the token with those keys
                    // left out, so the other UMS properties are held as text apart from the edited
                    // ones. It is set before the lookups below.
                    m_sUmsOldProps = oToken.GetExcludePropsText(arrExclude);

                    if (oToken.Name.ContainsKey("smtp.ip"))
                    {
                        tbSmtpHost.Text = oToken.Name["smtp.ip"].ToString();
                    }
                    if (oToken.Name.ContainsKey("smtp.port"))
                    {
                        tbSmtpPort.Text = oToken.Name["smtp.port"].ToString();
                    }
                    if (oToken.Name.ContainsKey("email.account"))
                    {
                        tbSmtpEmail.Text = oToken.Name["email.account"].ToString();
                    }
                }
                if (oAttr.ContainsKey("apatTag"))
                {
                    string sObjean = ((CAttribute)oAttr["apatTag"]).Value;
                    if (!m_oStatusTypeList.ContainsKey(sObjean))
                    {
                        m_oStatusTypeList.Add(sObjean, 3);
                    }
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }
        #endregion

        #region loadRtpProxyProfile
        /// <summary>
        /// Reads the RTP proxy entry: port, enable flag, timeouts, the list of network domains
        /// split by IP version, and the tag.
        /// </summary>
        private void loadRtpProxyProfile(string sDn)
        {
            try
            {
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbRtpProxySignalingPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }
                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckEnableRtpProxyService.Checked = true;
                    }
                    else
                    {
                        ckEnableRtpProxyService.Checked = false;
                    }
                }
                if (oAttr.ContainsKey("rpatProps"))
                {
                    string sValue = ((CAttribute)oAttr["rpatProps"]).Value;
                    CAttributeToken oToken = new CAttributeToken(sValue);

                    if (oToken.Name.ContainsKey("idle.timeout"))
                    {
                        tbIdleTimeout.Text = oToken.Name["idle.timeout"].ToString();
                    }
                    if (oToken.Name.ContainsKey("pkt.loss.count"))
                    {
                        // int.Parse throws on non-numeric text. NumericUpDown.Value throws
                        // ArgumentOutOfRangeException if the count lies outside the control's
                        // Minimum to Maximum. Either error jumps to the catch, so the net-domain
                        // lists and the tag below are not loaded.
                        nudPktLossEventCnt.Value = int.Parse(oToken.Name["pkt.loss.count"].ToString());
                    }
                }
                if (oAttr.ContainsKey("rpatNetDomainConf"))
                {
                    // rpatNetDomainConf can hold several values. getValues returns them all, and
                    // each one becomes at most one row.
                    ArrayList arr = ((CAttribute)oAttr["rpatNetDomainConf"]).getValues();
                    for (int i = 0; i < arr.Count; i++)
                    {
                        CAttributeToken token = new CAttributeToken(arr[i].ToString());
                        // The three columns are name, port range and dscp. A missing key leaves
                        // its slot null.
                        string[] sSubitems = new string[3];
                        if (token.Name.ContainsKey("name"))
                        {
                            sSubitems[0] = token.Name["name"].ToString();
                        }
                        // Example: min 10000 and max 20000 give "10000 ~ 20000". Only max 20000
                        // gives " ~ 20000", only min 10000 gives "10000", and neither gives an
                        // empty string.
                        string sRange = "";
                        if (token.Name.ContainsKey("min.port.range"))
                        {
                            sRange = token.Name["min.port.range"].ToString();
                        }
                        if (token.Name.ContainsKey("max.port.range"))
                        {
                            sRange += " ~ " + token.Name["max.port.range"].ToString();
                        }
                        sSubitems[1] = sRange;
                        if (token.Name.ContainsKey("dscp"))
                        {
                            sSubitems[2] = token.Name["dscp"].ToString();
                        }
                        // A domain with no ip.ver key is skipped and appears in neither list.
                        if (token.Name.ContainsKey("ip.ver"))
                        {
                            string sIpVer = token.Name["ip.ver"].ToString();
                            MnmItem item = new MnmItem(sSubitems);
                            // The item's Id keeps the whole raw value string, not just the name.
                            item.Id = arr[i].ToString();
                            // Only an ip.ver equal to Common.IP_IPv6 goes to the IPv6 list; every
                            // other number goes to IPv4, and a non-numeric one throws and ends the
                            // load. Rows are appended to what the lists already hold, since
                            // nothing here clears them.
                            if (int.Parse(sIpVer) == Common.IP_IPv6)
                            {
                                lvRtpProxyIPv6.Items.Add(item);
                            }
                            else
                            {
                                lvRtpProxyIPv4.Items.Add(item);
                            }
                        }
                    }
                }
                if (oAttr.ContainsKey("apatTag"))
                {
                    string sObjean = ((CAttribute)oAttr["apatTag"]).Value;
                    if (!m_oStatusTypeList.ContainsKey(sObjean))
                    {
                        m_oStatusTypeList.Add(sObjean, 6);
                    }
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Reads the recording entry: port, enable flag and tag number 4.
        /// </summary>
        private void loadRecordingProfile(string sDn)
        {
            try
            {
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbRecordingSigPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }

                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckRecordingService.Checked = true;
                    }
                    else
                    {
                        ckRecordingService.Checked = false;
                    }
                }
                if (oAttr.ContainsKey("apatTag"))
                {
                    string sObjean = ((CAttribute)oAttr["apatTag"]).Value;
                    if (!m_oStatusTypeList.ContainsKey(sObjean))
                    {
                        m_oStatusTypeList.Add(sObjean, 4);
                    }
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }

        /// <summary>
        /// Reads the IVR entry: port, enable flag and tag number 5.
        /// </summary>
        private void loadIvrProfile(string sDn)
        {
            try
            {
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbIvrSigPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }

                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckIvrService.Checked = true;
                    }
                    else
                    {
                        ckIvrService.Checked = false;
                    }
                }
                if (oAttr.ContainsKey("apatTag"))
                {
                    string sObjean = ((CAttribute)oAttr["apatTag"]).Value;
                    if (!m_oStatusTypeList.ContainsKey(sObjean))
                    {
                        m_oStatusTypeList.Add(sObjean, 5);
                    }
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }


        /// <summary>
        /// Reads the transcoding entry: port, enable flag and service status.
        /// </summary>
        private void loadTranscodingProfile(string sDn)
        {
            try
            {
                Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
                if (oAttr.ContainsKey("apatSigPort"))
                {
                    tbTransSigPort.Text = ((CAttribute)oAttr["apatSigPort"]).Value;
                }

                if (oAttr.ContainsKey("apatServiceEnable"))
                {
                    string sValue = ((CAttribute)oAttr["apatServiceEnable"]).Value;
                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckTranscodingService.Checked = true;
                    }
                    else
                    {
                        ckTranscodingService.Checked = false;
                    }
                }
                // Unlike the CM and presence tabs, this status is shown without looking at
                // ckTranscodingService, so a disabled service with status 1 still reads (In
                // Service).
                if (oAttr.Contains("apatSscpStatus"))
                {
                    string sStatus = ((CAttribute)oAttr["apatSscpStatus"]).Value;
                    if (int.Parse(sStatus) == 1)
                    {
                        lbTransStatus.Text = "(In Service)";
                        lbTransStatus.ForeColor = Color.Blue;
                    }
                    else
                    {
                        lbTransStatus.Text = "(Out of Service)";
                        lbTransStatus.ForeColor = Color.Red;
                    }
                }
                else
                {
                    lbTransStatus.Text = "(Unknown)";
                    lbTransStatus.ForeColor = Color.Gray;
                }
            }
            catch (Exception exp)
            {
                DebugView.Debug.println(exp.ToString());
            }
        }

        /// <summary>
        /// Chooses one SSCP provider for the default host by testing tab pages in a fixed order:
        /// CM, MCU, presence, media, UMS, RTP proxy, recording, IVR, transcoding. Only the first
        /// tab found counts, so a form holding both the CM and MCU tabs gets the CM connection.
        /// </summary>
        private void initSscpConnection()
        {
            // The same host string goes to whichever connector getter is chosen, and to the log
            // line if no provider results.
            string defHost = getDefHost();
            if (tcServer.TabPages.Contains(tpCm))
            {
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnection(defHost);
            }
            else if (tcServer.TabPages.Contains(tpMcu))
            {
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getMcuSscpConnection(defHost);
            }
            else if (tcServer.TabPages.Contains(tpPresence))
            {
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getPsSscpConnection(defHost);
            }
            else if (tcServer.TabPages.Contains(tpMedia))
            {
                // The media tab uses the connector's getRbtSscpConnection.
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnection(defHost);
            }
            else if (tcServer.TabPages.Contains(tpUms))
            {
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(defHost);
            }
            else if (tcServer.TabPages.Contains(tpRtpProxy))
            {
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRtpProxySscpConnection(defHost);
            }
            else if (tcServer.TabPages.Contains(tpRecording))
            {
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRecSscpConnection(defHost);
            }
            else if (tcServer.TabPages.Contains(tpIvr))
            {
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getIvrSscpConnection(defHost);
            }
            else if (tcServer.TabPages.Contains(tpTranscoding))
            {
                m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getTranscodingSscpConnection(defHost);
            }
            // If no listed tab is present, m_oProvider is not assigned here and keeps any earlier
            // value. Each call that ends with a provider adds another OnSscpReceived subscription,
            // so two calls on the same provider run the handler twice per message.
            if (m_oProvider != null)
            {
                m_oProvider.OnSscpReceived += new SscpReceivedHandler(OnSscpReceived);
            }
            else
            {
                DebugView.Debug.println("[debug] session not found! (" + defHost + ")");
            }

        }

        /// <summary>
        /// Sends the license CLI command through m_oProvider, so initSscpConnection must have set
        /// the provider first. Nothing here reads a reply, and defHost is used only in the log
        /// message.
        /// </summary>
        private void loadLicenseInfo()
        {
            try
            {
                string defHost = getDefHost();
                if (m_oProvider != null)
                {
                    m_oProvider.beginSendCli("show system license xml");
                }
                else
                {
                    DebugView.Debug.println("[debug] session not found! (" + defHost + ")");
                }
            }
            catch (Exception ex)
            {
                DebugView.Debug.println(ex.ToString());
            }
        }
    }
}
