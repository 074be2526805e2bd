/*
 * Shows the MCU profiles found in the directory as a sortable details list, one row per profile,
 * with a right-click menu offering Telnet, Refresh and Properties. loadMcuProfileList queries the
 * server node's LDAP connection and looks up each profile's owner entry for name, model, address
 * and description. It works out a status for each profile and adds an MnmItem that keeps the LDAP
 * entry together with the row text. The menu and double-click handlers read that entry, or the IP
 * sub-item, back from the selected row. Column clicks flip the sort direction kept in
 * m_oMCUSorting, which the constructor sets to None after the controls are built.
 */
namespace weltedex.ui.services.conference
{
    using weltedex.comm;
    using static weltedex.debug.DebugView;
    using weltedex.debug;
    using weltedex.ldap;
    using weltedex.share;
    using weltedex.share.control;
    using weltedex.ui.device.prop;
    using weltedex.ui.services.conference.prop;
    using ListViewEmbeddedControls;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class ConferenceMcuListFrm : ContentControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Direction of the last sort; the next column click reverses it, whichever column is
        /// clicked.
        /// </summary>
        private SortOrder m_oMCUSorting;
        /// <summary>
        /// Supplies the directory server (DS) and the form registry (Forms) used for lookups,
        /// status queries and dialogs.
        /// </summary>
        private MenuNode m_oServerNode;
        private McuPropertiesFrm m_McuPropertiesFrm;

        private ColumnHeader m_ColMcuName;
        private ColumnHeader m_ColMcuIp;
        private ColumnHeader m_ColDesc;
        private CListView m_lvMCU;
        private ContextMenu m_cmMCU;
        private MenuItem m_cmiProperties;
        private ColumnHeader m_ColNumber;
        private ColumnHeader m_ColMcuType;
        private MenuItem miRefresh;
        private ColumnHeader chStatus;
        private MenuItem miTelnet;
        private MenuItem menuItem1;

        /// <summary>
        /// loadMcuProfileList and both properties dialogs dereference this node with no null check;
        /// only the Closed handler tests it.
        /// </summary>
        public ConferenceMcuListFrm(MenuNode oServerNode)
        {
            this.m_oServerNode = oServerNode;
            this.InitializeComponent();
            this.initComponent();
            this.m_oMCUSorting = SortOrder.None;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The six columns are added in the order No., name, model, IP, status and description, and
        /// each sub-item index must match the same slot of arrColumns in loadMcuProfileList.
        /// Double-click is wired to the same handler as the Properties menu item.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lvMCU = new CListView();
            this.m_ColNumber = new ColumnHeader();
            this.m_ColMcuName = new ColumnHeader();
            this.m_ColMcuType = new ColumnHeader();
            this.m_ColMcuIp = new ColumnHeader();
            this.chStatus = new ColumnHeader();
            this.m_ColDesc = new ColumnHeader();
            this.m_cmMCU = new ContextMenu();
            this.miRefresh = new MenuItem();
            this.m_cmiProperties = new MenuItem();
            this.miTelnet = new MenuItem();
            this.menuItem1 = new MenuItem();
            base.SuspendLayout();
            this.m_lvMCU.BackColor = SystemColors.Window;
            this.m_lvMCU.BorderStyle = BorderStyle.None;
            this.m_lvMCU.Columns.AddRange(new ColumnHeader[] { this.m_ColNumber, this.m_ColMcuName, this.m_ColMcuType, this.m_ColMcuIp, this.chStatus, this.m_ColDesc });
            this.m_lvMCU.Dock = DockStyle.Fill;
            this.m_lvMCU.FullRowSelect = true;
            this.m_lvMCU.GridLines = true;
            this.m_lvMCU.IsSubItemNotChanged = false;
            this.m_lvMCU.Location = new Point(0, 0x1a);
            this.m_lvMCU.Name = "m_lvMCU";
            this.m_lvMCU.Size = new Size(0x2a0, 0x17b);
            this.m_lvMCU.TabIndex = 0;
            this.m_lvMCU.UseCompatibleStateImageBehavior = false;
            this.m_lvMCU.View = View.Details;
            this.m_lvMCU.DoubleClick += new EventHandler(this.m_cmiProperties_Click);
            this.m_lvMCU.ColumnClick += new ColumnClickEventHandler(this.m_lvMCU_ColumnClick);
            this.m_lvMCU.MouseDown += new MouseEventHandler(this.m_lvMCU_MouseDown);
            this.m_ColNumber.Text = "No.";
            this.m_ColNumber.Width = 40;
            this.m_ColMcuName.Text = "MCU Name";
            this.m_ColMcuName.Width = 0x85;
            this.m_ColMcuType.Text = "MCU Model";
            this.m_ColMcuType.Width = 90;
            this.m_ColMcuIp.Text = "MCU IP";
            this.m_ColMcuIp.Width = 150;
            this.chStatus.Text = "Status";
            this.chStatus.Width = 80;
            this.m_ColDesc.Text = "Description";
            this.m_ColDesc.Width = 190;
            this.m_cmMCU.MenuItems.AddRange(new MenuItem[] { this.miTelnet, this.miRefresh, this.menuItem1, this.m_cmiProperties });
            this.miRefresh.Index = 1;
            this.miRefresh.Shortcut = Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new EventHandler(this.miRefresh_Click);
            this.m_cmiProperties.Index = 3;
            this.m_cmiProperties.Text = "Properties";
            this.m_cmiProperties.Click += new EventHandler(this.m_cmiProperties_Click);
            this.miTelnet.Index = 0;
            this.miTelnet.Text = "Telnet";
            this.miTelnet.Click += new EventHandler(this.miTelnet_Click);
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            base.Controls.Add(this.m_lvMCU);
            base.Name = "ConferenceMcuListFrm";
            base.Size = new Size(0x2a0, 0x195);
            base.Controls.SetChildIndex(this.m_lvMCU, 0);
            base.ResumeLayout(false);
        }

        private void initComponent()
        {
            this.Text = "MCUs";
        }

        /// <summary>
        /// Rewrites the No. column from nIndex to the end so that row i shows i+1; with five rows
        /// and nIndex 2, rows 2 to 4 become "3", "4" and "5".
        /// </summary>
        private void UpdateOrderNumber(int nIndex)
        {
            for (int i = nIndex; i < this.m_lvMCU.Items.Count; i++)
            {
                this.m_lvMCU.Items[i].Text = (i + 1).ToString();
            }
        }

        public void loadMcuProfileList()
        {
            try
            {
                // Clearing first makes Refresh replace the rows instead of appending duplicates.
                this.m_lvMCU.Items.Clear();
                ArrayList list = ((DServer) this.m_oServerNode.DS).Ldap.searchDirectory("(objectClass=confocMcuProfile)", Common.PATH_CONFERENCE_RESOURCE);
                // Six slots, one per column, filled anew for every entry.
                string[] arrColumns = new string[6];
                for (int i = 0; i < list.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry) list[i];
                    string sName = "";
                    string sModel = "";
                    string sDesc = "";
                    string sIpAddress = "";
                    // Row numbers follow the order of the search result, starting at 1.
                    int nRow = i + 1;
                    // A profile without an owner keeps an empty name, model, IP and description,
                    // and its status is queried with an empty address.
                    if (oEntry.Attributes.ContainsKey("apatOwner"))
                    {
                        string key = ((CAttribute) oEntry.Attributes["apatOwner"]).Value;
                        Hashtable oOwner = ((DServer) this.m_oServerNode.DS).Ldap.getProperty(key);
                        // cn and apatModel are read without ContainsKey; a missing one yields a
                        // null cast whose .Value throws NullReferenceException, which ends the
                        // whole load with only the earlier rows added.
                        sName = ((CAttribute) oOwner["cn"]).Value;
                        sModel = Common.GetParsedRdnValue(Common.GetRdnText(((CAttribute) oOwner["apatModel"]).Value));
                        if (oOwner.ContainsKey("description"))
                        {
                            sDesc = ((CAttribute) oOwner["description"]).Value;
                        }
                        // First present attribute wins: cmatUserInputIp, then apatIpAddress, then
                        // apatIp6Address.
                        if (oOwner.ContainsKey("cmatUserInputIp"))
                        {
                            sIpAddress = ((CAttribute) oOwner["cmatUserInputIp"]).Value;
                        }
                        else if (oOwner.ContainsKey("apatIpAddress"))
                        {
                            sIpAddress = ((CAttribute) oOwner["apatIpAddress"]).Value;
                        }
                        else if (oOwner.ContainsKey("apatIp6Address"))
                        {
                            sIpAddress = ((CAttribute) oOwner["apatIp6Address"]).Value;
                        }
                    }
                    string serverStatus = "Unknown";
                    // Only an apatServiceEnable value of exactly "FALSE" (case-sensitive) marks
                    // the profile disabled; any other value, or no attribute at all, queries the
                    // live status by IP.
                    if (oEntry.Attributes.ContainsKey("apatServiceEnable"))
                    {
                        if (((CAttribute) oEntry.Attributes["apatServiceEnable"]).Value.CompareTo("FALSE") == 0)
                        {
                            serverStatus = Common.GetServerStateString(Common.SERVER_STATE_DISABLE);
                        }
                        else
                        {
                            serverStatus = Common.GetServerStatus(this.m_oServerNode, Common.AP_MODEL_MCU, sIpAddress);
                        }
                    }
                    else
                    {
                        serverStatus = Common.GetServerStatus(this.m_oServerNode, Common.AP_MODEL_MCU, sIpAddress);
                    }
                    oEntry.m_nEntryType = 4;
                    arrColumns[0] = nRow.ToString();
                    arrColumns[1] = sName;
                    arrColumns[2] = sModel;
                    arrColumns[3] = sIpAddress;
                    arrColumns[4] = serverStatus;
                    arrColumns[5] = sDesc;
                    this.addMCU(arrColumns, oEntry);
                }
            }
            catch (NullReferenceException exception)
            {
                // Logs the null dereference and abandons the remaining entries, leaving the rows
                // already added; any other exception goes up to the caller.
                DebugView.Debug.println(exception.ToString());
            }
            catch (Exception exception2)
            {
                throw exception2;
            }
        }

        /// <summary>
        /// Callers pass six strings in column order; the stored entry is what the Properties
        /// handler reads back later.
        /// </summary>
        public void addMCU(string[] aMcuProp, CLdapEntry oEntry)
        {
            MnmItem item = new MnmItem(aMcuProp, oEntry);
            this.m_lvMCU.Items.Add(item);
        }

        public System.Windows.Forms.ListView GetListControl()
        {
            return this.m_lvMCU;
        }

        /// <summary>
        /// Unregisters this list from the server node's form registry, skipped when there is no
        /// node.
        /// </summary>
        private void ConferenceMcuListFrm_Closed(object sender, EventArgs e)
        {
            if (this.m_oServerNode != null)
            {
                ((DsForm) this.m_oServerNode.Forms).RemoveConferenceMcuListFrm();
            }
        }

        /// <summary>
        /// A right-click always attaches the menu, but Properties is enabled only when the click
        /// lands on a row; Telnet and Refresh stay enabled, and Telnet returns early when nothing
        /// is selected.
        /// </summary>
        private void m_lvMCU_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListViewItem itemAt = this.m_lvMCU.GetItemAt(e.X, e.Y);
                if (itemAt != null)
                {
                    this.m_lvMCU.ContextMenu = this.m_cmMCU;
                    this.m_cmiProperties.Enabled = true;
                }
                else
                {
                    this.m_lvMCU.ContextMenu = this.m_cmMCU;
                    this.m_cmiProperties.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Shared by double-click and the Properties menu item, and acts only on the first selected
        /// row. Any failure shows the message and passes it to TimeoutRestart, and the finally
        /// block restores the cursor on every path.
        /// </summary>
        private void m_cmiProperties_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (this.m_lvMCU.SelectedItems.Count > 0)
                {
                    CLdapEntry entry = ((MnmItem) this.m_lvMCU.SelectedItems[0]).Entry;
                    // A row with "apatOwner" opens its owner device; a row without one opens
                    // the profile itself.
                    if ((entry != null) && entry.Attributes.ContainsKey("apatOwner"))
                    {
                        string eDN = ((CAttribute) entry.Attributes["apatOwner"]).Value;
                        new ServerPropertiesFrm(this.m_oServerNode, eDN, ModelType.mtMcu).ShowDialog(this);
                    }
                    else if (entry != null)
                    {
                        // Only rows without an owner reach this branch, which keeps the dialog in
                        // a field.
                        this.m_McuPropertiesFrm = new McuPropertiesFrm(this, this.m_oServerNode, entry.getDn());
                        this.m_McuPropertiesFrm.ShowDialog(this);
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                Common.Main.TimeoutRestart(this.m_oServerNode, exception.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Column 0 holds row numbers, so its comparer is flagged bNumeric.
        /// </summary>
        private void m_lvMCU_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer comparer = new ListViewItemComparer(e.Column);
            if (e.Column == 0)
            {
                comparer.bNumeric = true;
            }
            // The direction is shared by all columns: the first click on any column sorts
            // descending and the next ascending, so clicking name and then IP sorts names
            // descending and then IPs ascending.
            switch (this.m_oMCUSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    comparer.SortingType = SortOrder.Descending;
                    this.m_lvMCU.ListViewItemSorter = comparer;
                    this.m_lvMCU.Sort();
                    this.m_oMCUSorting = SortOrder.Descending;
                    break;

                case SortOrder.Descending:
                    comparer.SortingType = SortOrder.Ascending;
                    this.m_lvMCU.ListViewItemSorter = comparer;
                    this.m_lvMCU.Sort();
                    this.m_oMCUSorting = SortOrder.Ascending;
                    break;
            }
        }

        private void miRefresh_Click(object sender, EventArgs e)
        {
            this.loadMcuProfileList();
        }

        /// <summary>
        /// Opens telnet to the IP shown in the first selected row.
        /// </summary>
        private void miTelnet_Click(object sender, EventArgs e)
        {
            if (this.m_lvMCU.SelectedItems.Count == 0)
            {
                return;
            }
            MnmItem item = (MnmItem) this.m_lvMCU.SelectedItems[0];
            if (item != null)
            {
                // Sub-item 3 is the MCU IP column, filled from arrColumns[3] in loadMcuProfileList.
                // Reordering the columns or that array would make telnet target the wrong text.
                string text = item.SubItems[3].Text;
                try
                {
                    ProcessStartInfo info1 = new ProcessStartInfo("telnet.exe");
                    info1.UseShellExecute = true;
                    // Removes embedded quotes and wraps the text in quotes so it reaches telnet as
                    // one argument; a null text becomes an empty quoted pair.
                    info1.Arguments = "\"" + (text ?? "").Replace("\"", "") + "\"";
                    Process.Start(info1);
                }
                catch (Exception exception)
                {
                    // A failure to start the process is reported in an error box instead of
                    // propagating.
                    MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
    }
}
