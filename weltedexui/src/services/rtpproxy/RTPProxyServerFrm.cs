/*
 * Lists RTP proxy server devices read from the LDAP directory of the given server node, one row
 * per device showing name, model, status, IP address, device pool and description. The constructor
 * builds the controls, sets the title, strips the context menus for monitor-level users and then
 * loads the list; Refresh (F5) reloads it. Each row's status comes from the device's profile
 * entry: disabled when service enable is FALSE, in service when its props mark it LOCAL, and
 * otherwise asked of Common.GetServerStatus by IP. A right click enables menu items for the row
 * under the pointer. Telnet starts telnet.exe against the row's IP, and Properties, also bound to
 * double-click, opens a dialog for the selected entry's DN.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.device.prop;
using weltedex.debug;

namespace weltedex.ui.services.rtpproxy
{
    /// <summary>
    /// Summary description for RTPProxyServerFrm.
    /// </summary>
    public class RTPProxyServerFrm : ContentControl, IUserLevel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region init Component

        public void initComponent()
        {
            this.Text = "RTP Proxy Server";
        }

        #endregion

        #region constructor and destructor

        /// <summary>
        /// Node shared by every method: its DS is cast to DServer for the user level and LDAP
        /// access, and its Forms to DsForm.
        /// </summary>
        private MenuNode m_oServerNode = null;
        /// <summary>
        /// Direction of the last sort, shared by all columns; it starts as SortOrder.None, so the
        /// first click on any column sorts descending.
        /// </summary>
        private SortOrder m_oSorting;

        /// <summary>
        /// InitializeComponent has to run first, because levelControl and loadRTPProxyServerList
        /// both use lvServer, which it creates.
        /// </summary>
        public RTPProxyServerFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;

            InitializeComponent();
            initComponent();
            levelControl();

            loadRTPProxyServerList();
        }

        #endregion

        #region user level control

        public void levelControl()
        {
            // Removing both menus hides Telnet, Refresh and Properties on right-click, but
            // DoubleClick is still wired to miProperties_Click.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                this.lvServer.ContextMenu = null;
                this.lvServer.ContextMenuStrip = null;
            }
        }

        #endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region load RTPProxy Server list

        private void loadRTPProxyServerList()
        {
            try
            {
                string filter = "";
                string model = "";
                string deviceName = "";
                string ip = "";
                string desc = "";
                string devicePool = "";
                // Clearing first makes a refresh replace the rows instead of appending duplicates.
                lvServer.Items.Clear();

                //Build the device pool name list
                Hashtable h = Common.GetDevicePoolList(((DServer)m_oServerNode.DS).Ldap);

                //Build the search filter
                filter = "(&(apatModelT=" + 14 + ")(objectClass=apocDevice))";

                //Retrieve the list of RTP proxy servers
                ArrayList servers = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICES);
                // Every entry returned by the search becomes one row, even when most of its
                // attributes are missing.
                for (int i = 0; i < servers.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)servers[i];

                    // Nothing changes type, so every item gets Type 0.
                    int type = 0;
                    // These locals are reset on each pass so a missing attribute shows empty
                    // instead of the previous device's value.
                    ip = "";
                    string[] rss = new string[6];
                    desc = "";
                    model = "";
                    devicePool = "";

                    if (entry.Attributes.ContainsKey("description"))
                    {
                        desc = ((CAttribute)entry.Attributes["description"]).Value;
                    }

                    //get model name and type
                    if (entry.Attributes.ContainsKey("apatModel"))
                    {
                        deviceName = ((CAttribute)entry.Attributes["apatModel"]).Value;
                        // The apatModel value is treated as a DN; its RDN text is parsed to get
                        // the displayed model name.
                        model = Common.GetParsedRdnValue(Common.GetRdnText(deviceName));
                    }

                    //get IP address
                    if (entry.Attributes.ContainsKey("apatIpAddress"))
                    {
                        // An IPv4 address wins; the IPv6 attribute is read only when no IPv4
                        // attribute exists.
                        ip = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                    }
                    else if (entry.Attributes.ContainsKey("apatIp6Address"))
                    {
                        ip = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                    }

                    //check device pool
                    if (entry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        devicePool = ((CAttribute)entry.Attributes["apatDevicePoolId"]).Value;
                        // The table from GetDevicePoolList maps pool ids to names, so an id found
                        // there shows its name. An unknown id shows "default", and an entry with
                        // no pool attribute leaves the column empty.
                        if (h.ContainsKey(devicePool))
                        {
                            devicePool = h[devicePool].ToString();
                        }
                        else
                        {
                            devicePool = "default";
                        }
                    }

                    // The status stays "Unknown" when the entry has no profile reference, or when
                    // the profile has no apatProps and is not disabled.
                    string status = "Unknown";
                    if (entry.Attributes.ContainsKey("rpatProfileRef"))
                    {
                        string profile = ((CAttribute)entry.Attributes["rpatProfileRef"]).Value;

                        //get profile
                        Hashtable p = ((DServer)m_oServerNode.DS).Ldap.getProperty(profile);
                        // For example, apatServiceEnable "TRUE" with props containing
                        // "svr.type=LOCAL" gives in-service. The same flag with other props
                        // queries the live status, and "FALSE" gives disabled whatever the props
                        // say.
                        if (p.ContainsKey("apatServiceEnable"))
                        {
                            //Disabled
                            if (((CAttribute)p["apatServiceEnable"]).Value.CompareTo("FALSE") == 0)
                            {
                                status = Common.GetServerStateString((int)Common.SERVER_STATE.SS_DISABLE);
                            }
                            else
                            {
                                if (p.ContainsKey("apatProps"))
                                {
                                    // This is a substring test, so "svr.type=LOCAL" anywhere in
                                    // the props string counts as local.
                                    if (((CAttribute)p["apatProps"]).Value.Contains("svr.type=LOCAL") == true)
                                    {
                                        status = Common.GetServerStateString((int)Common.SERVER_STATE.SS_IN_SERVICE);
                                    }
                                    else
                                    {
                                        // The remote query is made with whatever IP was found
                                        // above, which can be empty.
                                        status = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_RTP_PROXY, ip);
                                    }
                                }
                            }
                        }
                        //check LOCAL server
                        else
                        {
                            if (p.ContainsKey("apatProps"))
                            {
                                if (((CAttribute)p["apatProps"]).Value.Contains("svr.type=LOCAL") == true)
                                {
                                    status = Common.GetServerStateString((int)Common.SERVER_STATE.SS_IN_SERVICE);
                                }
                                else
                                {
                                    status = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_RTP_PROXY, ip);
                                }
                            }
                        }
                    }

                    // The cn attribute is read with no ContainsKey check. If it is missing, .Value
                    // throws; the catch below only logs that, and rows already added stay while
                    // later entries are skipped.
                    rss[0] = ((CAttribute)entry.Attributes["cn"]).Value;
                    // The order of rss matches the columns built in InitializeComponent, so index
                    // 3 is the IP address that the menu handlers read.
                    rss[1] = model;
                    rss[2] = status;
                    rss[3] = ip;
                    rss[4] = devicePool;
                    rss[5] = desc;

                    // The item keeps the LDAP entry so miProperties_Click can get its DN later.
                    MnmItem li = new MnmItem(rss, entry);
                    li.Type = type;
                    li.ImageIndex = 0;
                    lvServer.Items.Add(li);
                }

            }
            catch (NullReferenceException ex)
            {
                // Null references are only logged; other exceptions are also shown to the user in
                // a dialog.
                DebugView.Debug.println(ex.ToString());
            }
            catch (System.Exception ex)
            {
                DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        private void RTPProxyServerFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)this.m_oServerNode.Forms).RemoveRTPProxyServerFrm();
            }
        }

        /// <summary>
        /// A new comparer for the clicked column is installed on every click.
        /// </summary>
        private void lvServer_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer comparer = new ListViewItemComparer(e.Column);
            // The direction flips on each click no matter which column is clicked. Sorting column
            // A descending and then clicking column B sorts B ascending.
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    comparer.SortingType = SortOrder.Descending;
                    lvServer.ListViewItemSorter = comparer;
                    lvServer.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;

                case SortOrder.Descending:
                    comparer.SortingType = SortOrder.Ascending;
                    lvServer.ListViewItemSorter = comparer;
                    lvServer.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }

        }

        private void lvServer_MouseDown(object sender, MouseEventArgs e)
        {
            // Only right clicks change menu state, just before the context menu opens.
            if (e.Button == MouseButtons.Right)
            {
                MnmItem item = (MnmItem)lvServer.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    int i;
                    // All items are enabled first, and Telnet is then narrowed by whether the row
                    // has an IP.
                    for (i = 0; i < cmsServer.Items.Count; i++)
                    {
                        this.cmsServer.Items[i].Enabled = true;
                    }
                    string s = item.SubItems[3].Text; // Ip address
                    // Telnet is enabled only when the IP column holds non-blank text.
                    if (s.Trim().Length > 0)
                    {
                        miTelnet.Enabled = true;
                    }
                    else
                    {
                        miTelnet.Enabled = false;
                    }
                }
                else
                {
                    // A click on empty space disables Properties and Telnet; Refresh keeps its
                    // current state.
                    miProperties.Enabled = false;
                    miTelnet.Enabled = false;
                }
            }
        }

        private void miTelnet_Click(object sender, EventArgs e)
        {
            MnmItem item = (MnmItem)this.lvServer.SelectedItems[0];
            if (item != null)
            {
                string s = item.SubItems[3].Text; // Ip address
                try
                {
                    // With UseShellExecute true, telnet.exe is found through the shell; the row's
                    // IP text is its only argument.
                    ProcessStartInfo startInfo = new ProcessStartInfo("telnet.exe");
                    startInfo.UseShellExecute = true;
                    startInfo.Arguments = s;
                    Process.Start(startInfo);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        private weltedex.share.control.CListView lvServer;
        private System.Windows.Forms.ColumnHeader chDeviceName;
        private System.Windows.Forms.ColumnHeader chModelName;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chIPAddress;
        private System.Windows.Forms.ColumnHeader chDevicePool;
        private System.Windows.Forms.ColumnHeader chDescription;
        private System.Windows.Forms.ImageList imgServer;
        private System.Windows.Forms.ContextMenuStrip cmsServer;
        private System.Windows.Forms.ToolStripMenuItem miTelnet;
        private System.Windows.Forms.ToolStripMenuItem miRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem miProperties;

        private void miRefresh_Click(object sender, EventArgs e)
        {
            // Reloading also re-runs the status lookups for every device.
            loadRTPProxyServerList();
        }

        private void miProperties_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is restored in the finally block, even when opening the dialog
                // fails.
                this.Cursor = Cursors.WaitCursor;
                MnmItem item = (MnmItem)this.lvServer.SelectedItems[0];
                // The dialog is given the entry's DN and the RTP proxy model type so it shows that
                // device's properties.
                ServerPropertiesFrm frm = new ServerPropertiesFrm(m_oServerNode, item.Entry.getDn(), ModelType.mtRTPProxy);
                frm.ShowDialog(this);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTPProxyServerFrm));
            this.lvServer = new weltedex.share.control.CListView();
            this.chDeviceName = new System.Windows.Forms.ColumnHeader();
            this.chModelName = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chIPAddress = new System.Windows.Forms.ColumnHeader();
            this.chDevicePool = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsServer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miTelnet = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.imgServer = new System.Windows.Forms.ImageList(this.components);
            this.cmsServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvServer
            // 
            this.lvServer.AllowDrop = true;
            this.lvServer.BackColor = System.Drawing.SystemColors.Window;
            this.lvServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvServer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDeviceName,
            this.chModelName,
            this.chStatus,
            this.chIPAddress,
            this.chDevicePool,
            this.chDescription});
            this.lvServer.ContextMenuStrip = this.cmsServer;
            this.lvServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvServer.FullRowSelect = true;
            this.lvServer.GridLines = true;
            this.lvServer.IsSubItemNotChanged = false;
            this.lvServer.Location = new System.Drawing.Point(0, 26);
            this.lvServer.Name = "lvServer";
            this.lvServer.Size = new System.Drawing.Size(658, 441);
            this.lvServer.SmallImageList = this.imgServer;
            this.lvServer.TabIndex = 10;
            this.lvServer.UseCompatibleStateImageBehavior = false;
            this.lvServer.View = System.Windows.Forms.View.Details;
            this.lvServer.DoubleClick += new System.EventHandler(this.miProperties_Click);
            this.lvServer.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvServer_ColumnClick);
            this.lvServer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvServer_MouseDown);
            // 
            // chDeviceName
            // 
            this.chDeviceName.Text = "Device Name";
            this.chDeviceName.Width = 110;
            // 
            // chModelName
            // 
            this.chModelName.Text = "Model";
            this.chModelName.Width = 86;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 85;
            // 
            // chIPAddress
            // 
            this.chIPAddress.Text = "IP Address";
            this.chIPAddress.Width = 100;
            // 
            // chDevicePool
            // 
            this.chDevicePool.Text = "Device Pool";
            this.chDevicePool.Width = 90;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 200;
            // 
            // cmsServer
            // 
            this.cmsServer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTelnet,
            this.miRefresh,
            this.toolStripMenuItem2,
            this.miProperties});
            this.cmsServer.Name = "cmsServer";
            this.cmsServer.Size = new System.Drawing.Size(153, 98);
            // 
            // miTelnet
            // 
            this.miTelnet.Name = "miTelnet";
            this.miTelnet.Size = new System.Drawing.Size(152, 22);
            this.miTelnet.Text = "Telnet";
            this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.miRefresh.Size = new System.Drawing.Size(152, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(152, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // imgServer
            // 
            this.imgServer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgServer.ImageStream")));
            this.imgServer.TransparentColor = System.Drawing.Color.Transparent;
            this.imgServer.Images.SetKeyName(0, "");
            // 
            // RTPProxyServerFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvServer);
            this.Name = "RTPProxyServerFrm";
            this.Controls.SetChildIndex(this.lvServer, 0);
            this.cmsServer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
