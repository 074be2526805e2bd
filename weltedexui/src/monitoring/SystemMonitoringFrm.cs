/*
 * Builds a monitoring view for one category of managed servers by reading device entries from the
 * directory server's LDAP store and giving each device its own tab. The constructor sets the title
 * and then calls loadDeviceList, which builds an LDAP filter from the category and searches the
 * devices path. For each entry it works out an address and HTTP settings, then adds a tab with a
 * SystemMonitoringPanel and starts that panel with the matching init call. A centred status label
 * covers the tabs until at least one device has loaded. On close, the owning DsForm is told to
 * drop its reference for the categories it tracks.
 */
using System;
using System.Windows.Forms;
using weltedex.share;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using System.Collections;

namespace weltedex.ui.monitoring
{
    public class SystemMonitoringFrm : weltedex.share.control.ContentControl
    {
        private System.ComponentModel.IContainer components = null;
        private TabControl tcSystem;
        private ImageList imgTab;
        private Label lbStatus;

        /// <summary>
        /// Node for the connected directory server; its DS gives the LDAP connection and host, and
        /// its Forms gives the owning DsForm. It may be null, and then no search runs.
        /// </summary>
        MenuNode m_oServerNode = null;
        /// <summary>
        /// Chooses the title, the LDAP filter, how panels are started and which DsForm removal runs
        /// on close.
        /// </summary>
        MonitoringCategory m_oCategory = MonitoringCategory.mcCallManager;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label and the tab control fill the same area. Because lbStatus gets child index 0
        /// last, it is drawn in front of the tabs and hides them until loadDeviceList hides it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemMonitoringFrm));
            this.tcSystem = new System.Windows.Forms.TabControl();
            this.imgTab = new System.Windows.Forms.ImageList(this.components);
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tcSystem
            // 
            this.tcSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcSystem.ImageList = this.imgTab;
            this.tcSystem.Location = new System.Drawing.Point(0, 26);
            this.tcSystem.Name = "tcSystem";
            this.tcSystem.SelectedIndex = 0;
            this.tcSystem.Size = new System.Drawing.Size(764, 611);
            this.tcSystem.TabIndex = 0;
            // 
            // imgTab
            // 
            this.imgTab.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTab.ImageStream")));
            this.imgTab.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTab.Images.SetKeyName(0, "");
            this.imgTab.Images.SetKeyName(1, "");
            this.imgTab.Images.SetKeyName(2, "");
            // 
            // lbStatus
            // 
            this.lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbStatus.Location = new System.Drawing.Point(0, 26);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(764, 611);
            this.lbStatus.TabIndex = 4;
            this.lbStatus.Text = "Server is not exist!";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SystemMonitoringFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.tcSystem);
            this.Name = "SystemMonitoringFrm";
            this.Size = new System.Drawing.Size(764, 637);
            this.Controls.SetChildIndex(this.tcSystem, 0);
            this.Controls.SetChildIndex(this.lbStatus, 0);
            this.ResumeLayout(false);
        }

        private void initComponent()
        {
            this.Text = "System Monitoring ";
        }

        /// <summary>
        /// The order matters: InitializeComponent creates the controls that loadDeviceList fills,
        /// and initComponent's default title is then replaced by the category title. Categories
        /// with no title branch keep the default text.
        /// </summary>
        public SystemMonitoringFrm(MenuNode oServerNode, MonitoringCategory oCategory)
        {
            m_oServerNode = oServerNode;
            m_oCategory = oCategory;

            this.InitializeComponent();
            this.initComponent();

            // With no server node, only a message box is shown; the label stays visible over an
            // empty tab control.
            if (m_oServerNode != null)
            {
                if (m_oCategory == MonitoringCategory.mcCallManager)
                {
                    this.Text = "System Monitoring - Call Managers";
                }
                else if (m_oCategory == MonitoringCategory.mcMCU)
                {
                    this.Text = "System Monitoring - MCUs";
                }
                else if (m_oCategory == MonitoringCategory.mcPresence)
                {
                    this.Text = "System Monitoring - Presence Servers";
                }
                else if (m_oCategory == MonitoringCategory.mcMedia)
                {
                    this.Text = "System Monitoring - Media Servers";
                }
                else if (m_oCategory == MonitoringCategory.mcUMS)
                {
                    this.Text = "System Monitoring - Unified Messaging Servers";
                }
                else if (m_oCategory == MonitoringCategory.mcRecording)
                {
                    this.Text = "System Monitornig - Recording Servers";
                }
                else if (m_oCategory == MonitoringCategory.mcGlobal)
                {
                    this.Text = "System Monitoring";
                }

                loadDeviceList();
            }
            else
            {
                MessageBox.Show("Directory server not connected.", "Message",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Runs one LDAP search and turns each result into a tab. Errors on a single entry are
        /// logged and that entry is skipped. Errors outside the loop, such as a failed search, end
        /// the load and show a message box.
        /// </summary>
        private void loadDeviceList()
        {
            try
            {
                string strFilter = "";
                // The global category searches for call manager devices but builds its panels with
                // the global constructor further down.
                if (m_oCategory == MonitoringCategory.mcCallManager || m_oCategory == MonitoringCategory.mcGlobal)
                {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmCallManager + "))";
                }
                else if (m_oCategory == MonitoringCategory.mcMCU)
                {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmMCU + "))";
                }
                else if (m_oCategory == MonitoringCategory.mcPresence)
                {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmPrsnS + "))";
                }
                else if (m_oCategory == MonitoringCategory.mcMedia)
                {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmMedaS + "))";
                }
                else if (m_oCategory == MonitoringCategory.mcUMS)
                {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmUMS + "))";
                }
                else if (m_oCategory == MonitoringCategory.mcRtpProxy)
                {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmRtpPxy + "))";
                }
                else if (m_oCategory == MonitoringCategory.mcRecording)
                {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmRec + "))";
                }
                else if (m_oCategory == MonitoringCategory.mcIvr) {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmIvr + "))";
                }
                else if (m_oCategory == MonitoringCategory.mcTranscoding) {
                    strFilter = "(&(objectClass=apocDevice)(apatModelT=" + (int)DeviceModel.dmTranscod + "))";
                }

                // If no category branch matched, strFilter is still empty when the search is
                // called.
                ArrayList oConferenceEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(
                    strFilter, Common.PATH_DEVICES);

                // The result index names and orders the tabs and panels. It also moves past
                // skipped or failed entries, so tab names can have gaps, for example oTab0 and
                // oTab2.
                int i = 0;

                while (i < oConferenceEntries.Count)
                {
                    try
                    {
                        // Any missing attribute, bad cast or parse failure below throws. The inner
                        // catch then drops only this entry.
                        CLdapEntry oEntry = (CLdapEntry)oConferenceEntries[i];
                        int tag = int.Parse(((CAttribute)oEntry.Attributes["apatTag"]).Value);
                        string strKey = ((CAttribute)oEntry.Attributes["cn"]).Value;
                        string strIP = "";
                        // The IPv4 attribute is preferred, and the IPv6 one is used only when it
                        // is absent. Either may be replaced later by a default connection token.
                        if (oEntry.Attributes.ContainsKey("apatIpAddress"))
                        {
                            strIP = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
                        }
                        else if (oEntry.Attributes.ContainsKey("apatIp6Address"))
                        {
                            strIP = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
                        }

                        //check don't this server ip
                        bool bIsServerIp = false;
                        // bIsServerIp becomes true when any domain token's ip or ip6 matches this
                        // host. For call managers it decides whether the entry is kept and is
                        // passed to the panel.
                        string strServerIP = ((DServer)m_oServerNode.DS).Host;

                        if (oEntry.Attributes.ContainsKey("apatNetDomain"))
                        {
                            //check domain value
                            ArrayList arrDomains = ((CAttribute)oEntry.Attributes["apatNetDomain"]).getValues();
                            for (int iDomainCount = 0; iDomainCount < arrDomains.Count; iDomainCount++)
                            {
                                CAttributeToken oToken = new CAttributeToken(
                                    arrDomains[iDomainCount].ToString());

                                if (oToken.Name.ContainsKey("ip") && 
                                    oToken.Name["ip"].ToString().CompareTo(strServerIP) == 0)
                                {
                                    bIsServerIp = true;
                                }

                                // Both addresses go through Common.expandIpv6Addr before the exact
                                // comparison, so the same address written two ways is normalised
                                // the same way first.
                                if (oToken.Name.ContainsKey("ip6") && 
                                    Common.expandIpv6Addr(oToken.Name["ip6"].ToString()).CompareTo(
                                    Common.expandIpv6Addr(strServerIP)) == 0)
                                {
                                    bIsServerIp = true;
                                }

                                // The flag is upper-cased, so "true" and "True" also match. Over
                                // several tokens, the last default one wins.
                                if (oToken.Name.ContainsKey("conn.def"))
                                {
                                    string strConnDef = oToken.Name["conn.def"].ToString().ToUpper();
                                    if (strConnDef.CompareTo("TRUE") == 0 && oToken.Name.ContainsKey("ip"))
                                    {
                                        strIP = oToken.Name["ip"].ToString();
                                    }
                                }

                                // This runs after the IPv4 check on the same token, so when both
                                // flags are TRUE the ip6 value replaces the ip value.
                                if (oToken.Name.ContainsKey("conn6.def"))
                                {
                                    string strConnDef = oToken.Name["conn6.def"].ToString().ToUpper();
                                    if (strConnDef.CompareTo("TRUE") == 0 && oToken.Name.ContainsKey("ip6"))
                                    {
                                        strIP = oToken.Name["ip6"].ToString();
                                    }
                                }
                            }

                            // Applies only to call managers that have apatNetDomain. The entry is
                            // kept if any token matched the host or the chosen address equals the
                            // host string. Entries without the attribute are always kept.
                            if (m_oCategory == MonitoringCategory.mcCallManager)
                            {
                                if (!bIsServerIp && strIP.CompareTo(strServerIP) != 0)
                                {
                                    // The index must be advanced before continue, because the
                                    // normal increment sits at the bottom of the loop.
                                    i++;
                                    continue;
                                }
                            }
                        }

                        // HTTP connection values used when apatProps is missing or lacks a key.
                        // Only initPanel uses them; media and UMS panels ignore them.
                        string strHttpPort = "80";
                        string strHttpUsrName = "root";
                        string strHttpPwd = "router";
                        string strHttpAuth = "TRUE";

                        if (oEntry.Attributes.ContainsKey("apatProps"))
                        {
                            string strProps = ((CAttribute)oEntry.Attributes["apatProps"]).Value;
                            CAttributeToken oProps = new CAttributeToken(strProps);

                            if (oProps.Name.ContainsKey("http.port"))
                            {
                                strHttpPort = oProps.Name["http.port"].ToString();
                            }

                            if (oProps.Name.ContainsKey("http.id"))
                            {
                                strHttpUsrName = oProps.Name["http.id"].ToString();
                            }

                            if (oProps.Name.ContainsKey("http.pwd"))
                            {
                                strHttpPwd = oProps.Name["http.pwd"].ToString();
                            }

                            if (oProps.Name.ContainsKey("http.auth"))
                            {
                                strHttpAuth = oProps.Name["http.auth"].ToString();
                            }
                        }

                        TabPage oTab = new TabPage(strKey + " (" + strIP + ")");
                        oTab.Name = "oTab" + i.ToString();
                        oTab.TabIndex = i;
                        oTab.ImageIndex = 0;

                        SystemMonitoringPanel oPanel = null;

                        // Global panels are built without the server-IP flag; all other categories
                        // pass bIsServerIp.
                        if (m_oCategory == MonitoringCategory.mcGlobal)
                        {
                            oPanel = new SystemMonitoringPanel(m_oServerNode, m_oCategory);
                        }
                        else
                        {
                            oPanel = new SystemMonitoringPanel(m_oServerNode, m_oCategory, bIsServerIp);
                        }

                        oPanel.Dock = DockStyle.Fill;
                        oPanel.Location = new System.Drawing.Point(0, 0);
                        oPanel.Name = "oPanel" + i.ToString();
                        // Panel tab indexes start at 20, so the panel for entry 3 gets 23.
                        oPanel.TabIndex = i + 20;

                        // The panel is added to its tab before the init call below, so it already
                        // has a parent when it starts.
                        oTab.Controls.Add(oPanel);
                        tcSystem.Controls.Add(oTab);
                        oTab.ResumeLayout(false);

                        // Media servers connect on a signalling port, 5041 by default. It is
                        // replaced by apatSigPort from the entry referenced by mdatProfileRef when
                        // that entry has one. A port that does not parse throws, and the entry is
                        // skipped after its tab was already added.
                        if (m_oCategory == MonitoringCategory.mcMedia)
                        {
                            int iSigPort = 5041;

                            if (oEntry.Attributes.ContainsKey("mdatProfileRef"))
                            {
                                string strProfileMDN = ((CAttribute)oEntry.
                                    Attributes["mdatProfileRef"]).Value;
                                Hashtable oSource = ((DServer)m_oServerNode.DS).Ldap.getProperty(strProfileMDN);
                                if (oSource.ContainsKey("apatSigPort"))
                                {
                                    iSigPort = int.Parse(((CAttribute)oSource["apatSigPort"]).Value);
                                }
                            }

                            oPanel.initMediaServerPanel(strIP, iSigPort);
                        }
                        else if (m_oCategory == MonitoringCategory.mcUMS)
                        {
                            // Same lookup as for media servers, with a default of 5101 and the
                            // umatProfileRef reference.
                            int iSigPort = 5101;

                            if (oEntry.Attributes.ContainsKey("umatProfileRef"))
                            {
                                string strProfileUMDN = ((CAttribute)oEntry.
                                    Attributes["umatProfileRef"]).Value;
                                Hashtable oSource = ((DServer)m_oServerNode.DS).Ldap.getProperty(strProfileUMDN);
                                if (oSource.ContainsKey("apatSigPort"))
                                {
                                    iSigPort = int.Parse(((CAttribute)oSource["apatSigPort"]).Value);
                                }
                            }

                            oPanel.initUMSPanel(strIP, iSigPort);
                        }
                        else
                        {
                            oPanel.initPanel(strIP, strHttpPort, strHttpUsrName,
                                strHttpPwd, strHttpAuth);
                        }

                        // Hidden once any entry reaches this point. If every entry fails or is
                        // filtered out, the "Server is not exist!" text stays over the empty tabs.
                        lbStatus.Visible = false;
                    }
                    catch (Exception e)
                    {
                        // Logs the entry failure and carries on with the next result.
                        Debug.println(e.ToString());
                    }

                    i++;
                }
            }
            catch (Exception oError)
            {
                // Reached when the search itself or the casts before the loop fail.
                MessageBox.Show(this, oError.Message, "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Tells the owning DsForm to release this form, with a different removal call for each
        /// category. Global, RTP proxy, recording, IVR and transcoding make no call here.
        /// </summary>
        private void SystemMonitoringFrm_FormClosed(object sender, 
            FormClosedEventArgs e)
        {
            if (m_oCategory == MonitoringCategory.mcCallManager)
            {
                ((DsForm)m_oServerNode.Forms).RemoveSystemMonitoringFrm();
            }
            else if (m_oCategory == MonitoringCategory.mcMCU)
            {
                ((DsForm)m_oServerNode.Forms).RemoveMcuSystemMonitoringFrm();
            }
            else if (m_oCategory == MonitoringCategory.mcPresence)
            {
                ((DsForm)m_oServerNode.Forms).RemovePsSystemMonitoringFrm();
            }
            else if (m_oCategory == MonitoringCategory.mcMedia)
            {
                ((DsForm)m_oServerNode.Forms).RemoveMediaSystemMonitoringFrm();
            }
            else if (m_oCategory == MonitoringCategory.mcUMS)
            {
                ((DsForm)m_oServerNode.Forms).RemoveUMSSystemMonitoringFrm();
            }
        }
    }
}
