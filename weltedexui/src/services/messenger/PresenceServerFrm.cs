/*
 * Lists presence-server devices read from LDAP in a sortable list view and offers Telnet, Refresh
 * and Properties on a right-click menu. The constructor stores the server node, builds the
 * controls and then applies the user level, which can remove that menu. LoadPsServerList clears
 * the list, reads device entries and device pools through the node's LDAP connection, and fills
 * one row per entry. The menu handlers and the double-click read the selected row's IP address
 * cell and its LDAP entry.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using weltedex.share;
using weltedex.ldap;
using weltedex.comm;
using weltedex.ui.device.prop;
using weltedex.debug;
using weltedex.share.control;

namespace weltedex.ui.services.messenger
{
    public class PresenceServerFrm : ContentControl, IUserLevel
    {
        private CListView lvServer;
        private ColumnHeader chDeviceName;
        private ColumnHeader chModelName;
        private ColumnHeader chStatus;
        private ColumnHeader chIPAddress;
        private ColumnHeader chDevicePool;
        private ColumnHeader chDescription;
        private ImageList imgServer;

        /// <summary>
        /// Holds the direction of the last sort for the whole list, not for each column, so
        /// clicking a different column still flips the direction set by the previous click.
        /// </summary>
        System.Windows.Forms.SortOrder m_oSorting;
        /// <summary>
        /// Node whose DS supplies the LDAP connection and user level and whose Forms owner is told
        /// when the form closes; each LDAP call here goes through it.
        /// </summary>
        private MenuNode m_oServerNode = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip cmsServer;
        private System.Windows.Forms.ToolStripMenuItem miRefresh;
        private System.Windows.Forms.ToolStripMenuItem miTelnet;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem miProperties;

        /// <summary>
        /// The node is stored before anything else because levelControl reads it, and levelControl
        /// runs after InitializeComponent because the designer code attaches the context menu that
        /// levelControl may remove.
        /// </summary>
        public PresenceServerFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;

            InitializeComponent();

            initComponent();
            levelControl();
        }

        #region IUserLevel 멤버

        /// <summary>
        /// For monitor-level users both context menu properties are cleared, so Telnet, Refresh and
        /// Properties cannot be reached by right-click; double-click still opens Properties because
        /// it is wired separately.
        /// </summary>
        public void levelControl()
        {
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                this.lvServer.ContextMenu = null;
                this.lvServer.ContextMenuStrip = null;
            }
        }

        #endregion

        /// <summary>
        /// Asks the node's form holder to drop this form when it closes; nothing happens if no node
        /// was given.
        /// </summary>
        private void PresenceServerFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemovePresenceServerFrm();
            }
        }

        /// <summary>
        /// Rebuilds the list from LDAP; rows stay in directory order until a column is clicked, and
        /// the device pool table is read once per load rather than once per entry.
        /// </summary>
        public void LoadPsServerList()
        {
            try
            {
                string sFilter = "";
                string sModel = "";
                string sIP = "";
                string sDevicePool = "";
                string sDescription = "";

                this.lvServer.Items.Clear();

                Hashtable htDevicePools = Common.GetDevicePoolList(((DServer)m_oServerNode.DS).Ldap);

                // Matches device-class entries whose model type attribute equals 11; the search
                // covers the devices path.
                sFilter = "(&(apatModelT=" + 11 + ")(objectClass=apocDevice))";
                ArrayList entryList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);

                for (int i = 0; i < entryList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry entry = entryList[i] as weltedex.ldap.CLdapEntry;

                    int nInter = 100;   // 라우터 인터페이스가 없다.(PresenceServer)
                    int nIndex = 0;

                    // IP, description, model and device pool are reset per entry, so an entry
                    // lacking an attribute shows a blank value.
                    sIP = "";
                    sDescription = "";
                    sModel = "";
                    sDevicePool = "";

                    if (entry.Attributes.ContainsKey("description"))
                        sDescription = ((CAttribute)entry.Attributes["description"]).Value;

                    // The model text comes from the apatModel value through GetRdnText and
                    // GetParsedRdnValue; with no such attribute the Model cell stays blank.
                    if (entry.Attributes.ContainsKey("apatModel"))  //for old presence dump file
                    {
                        if (nIndex == 9)
                            sModel = Common.GetModelTypeString(nIndex);
                        else
                        {
                            string sModelType = ((CAttribute)entry.Attributes["apatModel"]).Value;
                            string sTxModel = Common.GetRdnText(sModelType);
                            string sParsedTxModel = Common.GetParsedRdnValue(sTxModel);
                            sModel = sParsedTxModel;
                        }
                    }

                    // The IPv4 address wins when both are present; the IPv6 address is used only
                    // when the IPv4 attribute is absent.
                    if (entry.Attributes.ContainsKey("apatIpAddress"))
                        sIP = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                    else if (entry.Attributes.ContainsKey("apatIp6Address"))
                        sIP = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;

                    // An entry without a pool id shows a blank pool, while a pool id missing from
                    // the lookup table shows "default".
                    if (entry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        string sdnData = ((CAttribute)entry.Attributes["apatDevicePoolId"]).Value;

                        if (htDevicePools.ContainsKey(sdnData))
                            sDevicePool = htDevicePools[sdnData].ToString();
                        else
                            sDevicePool = "default";
                    }

                    // Status stays "Unknown" when the entry has no profile reference; otherwise
                    // the referenced profile is read and only the exact text FALSE in
                    // apatServiceEnable gives the disabled state, any other value or a missing
                    // attribute asks GetServerStatus using this row's IP.
                    string sStatus = "Unknown";
                    if (entry.Attributes.ContainsKey("psatProfileRef"))
                    {
                        string sProfileRef = ((CAttribute)entry.Attributes["psatProfileRef"]).Value;
                        Hashtable htAttributes = ((DServer)m_oServerNode.DS).Ldap.getProperty(sProfileRef);
                        if (htAttributes.ContainsKey("apatServiceEnable"))
                        {
                            if (((CAttribute)htAttributes["apatServiceEnable"]).Value.CompareTo("FALSE") == 0)
                                sStatus = Common.GetServerStateString(Common.SERVER_STATE_DISABLE);
                            else
                                sStatus = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_PRESENCE_SERVER, sIP);
                        }
                        else
                        {
                            sStatus = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_PRESENCE_SERVER, sIP);
                        }
                    }

                    // Cell order must match the column headers; the menu code reads the IP address
                    // from index 3.
                    string[] sStr = new string[6];
                    // A missing cn makes the load stop at this entry through the catch blocks
                    // below, keeping the rows already added.
                    sStr[0] = ((CAttribute)entry.Attributes["cn"]).Value;
                    sStr[1] = sModel;
                    sStr[2] = sStatus;
                    sStr[3] = sIP;
                    sStr[4] = sDevicePool;
                    sStr[5] = sDescription;

                    // The item keeps the LDAP entry so Properties can later open it by its DN.
                    MnmItem item = new MnmItem(sStr, entry);
                    item.Type = nIndex;
                    item.ImageIndex = 0;

                    this.lvServer.Items.Add(item);
                }
            }
            catch (NullReferenceException nfe)
            {
                // A null reference is only logged, with no message box or restart, and the rows
                // added before it remain.
                DebugView.Debug.println(nfe.ToString());
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());

                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Any other failure is shown to the user and then passed to TimeoutRestart with
                // the node and message.
                Common.Main.TimeoutRestart(m_oServerNode, e.Message);
            }
        }

        /// <summary>
        /// Toggles the order on each click: starting from None, the first click sorts descending,
        /// the second ascending, the third descending again.
        /// </summary>
        private void lvServer_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer comparer = new ListViewItemComparer(e.Column);
            switch (m_oSorting)
            {
                case System.Windows.Forms.SortOrder.Ascending:
                case System.Windows.Forms.SortOrder.None:
                    comparer.SortingType = System.Windows.Forms.SortOrder.Descending;
                    this.lvServer.ListViewItemSorter = comparer;
                    this.lvServer.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Descending;
                    break;

                case System.Windows.Forms.SortOrder.Descending:
                    comparer.SortingType = System.Windows.Forms.SortOrder.Ascending;
                    this.lvServer.ListViewItemSorter = comparer;
                    this.lvServer.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Ascending;
                    break;
            }
        }

        /// <summary>
        /// Sets menu item states before the context menu opens on a right-click; this handler never
        /// disables Refresh.
        /// </summary>
        private void lvServer_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MnmItem oItem = (MnmItem)this.lvServer.GetItemAt(e.X, e.Y);
                if (oItem != null)
                {
                    for (int i = 0; i < this.cmsServer.Items.Count; i++)
                        this.cmsServer.Items[i].Enabled = true;

                    // Telnet is enabled only when the IP Address cell has non-blank text; the
                    // address itself is validated later at click time.
                    string strProg = oItem.SubItems[3].Text;

                    if (strProg.Trim().Length > 0)
                        this.miTelnet.Enabled = true;
                    else
                        this.miTelnet.Enabled = false;
                }
                else
                {
                    // Right-clicking empty space disables only Properties and Telnet, leaving
                    // Refresh usable.
                    this.miProperties.Enabled = false;
                    this.miTelnet.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens telnet.exe on the selected row's IP address.
        /// </summary>
        private void miTelnet_Click(object sender, EventArgs e)
        {
            MnmItem oItem = (MnmItem)this.lvServer.SelectedItems[0];
            if (oItem != null)
            {
                string sIp = oItem.SubItems[3].Text;
                System.Net.IPAddress oAddress;
                // Text that does not parse as an IP address makes the click do nothing; for a
                // valid one the parsed address's own text, not the raw cell, is passed as the
                // argument.
                if (sIp == null || !System.Net.IPAddress.TryParse(sIp.Trim(), out oAddress))
                    return;
                try
                {
                    System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo("telnet.exe");
                    procInfo.UseShellExecute = true;
                    procInfo.Arguments = oAddress.ToString();
                    System.Diagnostics.Process.Start(procInfo);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void miRefresh_Click(object sender, EventArgs e)
        {
            LoadPsServerList();
        }

        /// <summary>
        /// Shared by the Properties menu item and list double-click; shows a modal properties
        /// dialog for the first selected row's DN.
        /// </summary>
        private void miProperties_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                MnmItem oItem = (MnmItem)this.lvServer.SelectedItems[0];
                ServerPropertiesFrm dlg = new ServerPropertiesFrm(m_oServerNode, oItem.Entry.getDn(), ModelType.mtPresence);
                dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                // Failures are shown and passed to TimeoutRestart, and the finally block restores
                // the cursor in every case.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresenceServerFrm));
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
            this.lvServer.Size = new System.Drawing.Size(596, 403);
            this.lvServer.SmallImageList = this.imgServer;
            this.lvServer.TabIndex = 6;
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
            // PresenceServerFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvServer);
            this.Name = "PresenceServerFrm";
            this.Size = new System.Drawing.Size(596, 429);
            this.Controls.SetChildIndex(this.lvServer, 0);
            this.cmsServer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Sets the control's Text after the designer code runs so this title replaces any value
        /// set there.
        /// </summary>
        private void initComponent()
        {
            //Node Name
            this.Text = "Presence Server";
        }
    }
}
