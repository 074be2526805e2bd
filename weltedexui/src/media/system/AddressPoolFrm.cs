/*
 * Shows the address pool entries of an LDAP directory in a list view, with context-menu commands
 * to add, open, delete and refresh them. The constructor stores the server node, builds the
 * controls and attaches the context menu; then levelControl removes that menu for monitor-level
 * users. LoadAddressPoolList fills numbered rows, and each MnmItem keeps the LDAP entry it came
 * from. The properties dialog and the delete command both work from that stored entry. Most errors
 * are shown in a message box and passed with the server node to Common.Main.TimeoutRestart.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Text;

using weltedex.share;
using weltedex.comm;
using XPTable;
using System.Collections.Generic;

using weltedex.ldap;
using weltedex.share.control;
using weltedex.ui.services;


namespace weltedex.ui.media.system
{
    /// <summary>
    /// Summary description for AddressPoolFrm.
    /// </summary>
    public class AddressPoolFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
    {
    	
    	#region INSTANCE VARIABLE
    	
        /// <summary>
        /// Source of everything server-related: DS is cast to DServer for LDAP access and the user
        /// level, and Forms is cast to DsForm when the control closes.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Direction of the last column sort. It is shared by all columns, so it toggles whichever
        /// column is clicked. It starts as None, so the first click sorts descending.
        /// </summary>
        private SortOrder m_oSorting;
        #endregion

        #region CRITICAL SECTION
        #endregion

        #region CONSTRUCTOR AND DESTRUCTOR
        #region CONSTRUCTOR
        public AddressPoolFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            initComponent(); 

            // The menu is attached here rather than in InitializeComponent, and levelControl must
            // run after this line so it can clear the menu again.
            lvAddressPool.ContextMenu = cmAddressPool;
            m_oSorting = SortOrder.None;
            levelControl();
        }
        #endregion
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// A monitor-level user loses both context menus, so add, delete and properties cannot be
        /// reached by right-click. Double-clicking a row still opens the properties dialog, because
        /// that handler is not touched here.
        /// </summary>
        public void levelControl()
        {
            DServer oServer = (DServer)(m_oServerNode.DS);
            if (oServer.Level == UserLevel.ulMonitor)
            {
                lvAddressPool.ContextMenu = null;
                lvAddressPool.ContextMenuStrip = null;
            }
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Clears the list and reloads every cmocAddressPool entry found under the address-pool
        /// search base. A NullReferenceException is only logged; any other exception is also shown
        /// to the user and passed to TimeoutRestart.
        /// </summary>
        public void LoadAddressPoolList()
        {
            try
            {
                string sAddrPoolName = "";
                string sAddrPoolDesc = "";
                lvAddressPool.Items.Clear();

                ArrayList listAddrPool = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocAddressPool)", weltedex.comm.Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL));
                for (int i = 0; i < listAddrPool.Count; i++)
                {
                    CLdapEntry addrPool = (CLdapEntry)listAddrPool[i];
                    String[] subItem = new String[3];
                    //set name
                    sAddrPoolDesc = "";
                    // The description is reset on each pass, so an entry without a description
                    // shows an empty cell rather than the previous entry's text.
                    sAddrPoolName = ((CAttribute)addrPool.Attributes["cn"]).Value;
                    if (addrPool.Attributes.ContainsKey("description"))
                    {
                        sAddrPoolDesc = ((CAttribute)addrPool.Attributes["description"]).Value;
                    }
                    // The No. column is the 1-based position in the search result, not a stored
                    // value. For three entries the rows read "1", "2" and "3", and these numbers
                    // move with their rows when sorted.
                    subItem[0] = (i + 1).ToString();
                    subItem[1] = sAddrPoolName;
                    subItem[2] = sAddrPoolDesc;

                    // The item keeps the whole entry; double-click and delete read its DN and its
                    // cn and cmatTag attributes from here.
                    MnmItem mnmItem = new MnmItem(subItem, addrPool);
                    lvAddressPool.Items.Add(mnmItem);
                }
            }
            catch (NullReferenceException Ex)
            {
                weltedex.debug.DebugView.Debug.println(Ex.ToString());
            }
            catch (Exception Ex)
            {
                weltedex.debug.DebugView.Debug.println(Ex.ToString());
                MessageBox.Show(this, Ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, Ex.Message); 
            }
        }
        #endregion

        #region EVENTS
        #region OTHER EVENTS
        /// <summary>
        /// Builds a new comparer for the clicked column on each click. Column 0 compares
        /// numerically, so "10" sorts after "9". For example, a first click on Name sorts
        /// descending and a second sorts ascending. A third click, on No., then sorts descending,
        /// because the direction state is shared.
        /// </summary>
        private void lvAddressPool_ColumnClick(Object sender, ColumnClickEventArgs e)
        {

            ListViewItemComparer oSorter = new ListViewItemComparer(e.Column);

            if (e.Column == 0)
            {
                oSorter.bNumeric = true;
            }

            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    oSorter.SortingType = SortOrder.Descending;
                    lvAddressPool.ListViewItemSorter = oSorter;
                    lvAddressPool.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    oSorter.SortingType = SortOrder.Ascending;
                    lvAddressPool.ListViewItemSorter = oSorter;
                    lvAddressPool.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }
        }

        /// <summary>
        /// Also handles the Properties menu item. It opens a modal properties dialog for the DN of
        /// the first selected row, and the finally block restores the cursor even when an error
        /// occurs.
        /// </summary>
        private void lvAddressPool_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                MnmItem mnmItem = (MnmItem)lvAddressPool.SelectedItems[0];
                weltedex.ui.media.system.Prop.AddressPoolPropertiesFrm dlg = new weltedex.ui.media.system.Prop.AddressPoolPropertiesFrm(this, m_oServerNode, mnmItem.Entry.getDn());
                dlg.ShowDialog(this);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(this, Ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, Ex.Message); 
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// A right-click on a row enables every menu item. A right-click on empty space disables
        /// only Delete and Properties and leaves Add and Refresh as they were. The state persists
        /// until the next right-click.
        /// </summary>
        private void lvAddressPool_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MnmItem mnmItem = (MnmItem)lvAddressPool.GetItemAt(e.X, e.Y);
                if (null != mnmItem)
                {
                    for (int i = 0; i < cmAddressPool.MenuItems.Count; i++)
                    {
                        cmAddressPool.MenuItems[i].Enabled = true;
                    }
                }
                else
                {
                    miRemove.Enabled = false;
                    miProperties.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Tells the owning DsForm to drop its reference to this control once it closes.
        /// </summary>
        private void AddressPoolFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (null != m_oServerNode)
                ((DsForm)(m_oServerNode.Forms)).RemoveAddressPoolFrm();
        }
        #region SHORTCUT MENU CLICK EVENTS
        /// <summary>
        /// Opens the properties dialog without a DN, the form used for creating a new pool. This
        /// method does not reload the list itself.
        /// </summary>
        public void AddAddressPool()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                weltedex.ui.media.system.Prop.AddressPoolPropertiesFrm dlg = new weltedex.ui.media.system.Prop.AddressPoolPropertiesFrm(this, m_oServerNode);
                dlg.ShowDialog(this);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(this, Ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, Ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        private void miAdd_Click(object sender, EventArgs e)
        {
            AddAddressPool();
        }

        /// <summary>
        /// Deletes each selected pool after one overall confirmation. A pool whose cn is "default"
        /// is skipped with a message. A pool still referenced by addresses needs extra
        /// confirmation, and those addresses are moved to pool id "1" before the pool entry is
        /// deleted.
        /// </summary>
        private void miRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to delete address pool?", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Set once the user answers OK in the multi-selection dialog; after that,
                    // later in-use pools are deleted without asking again.
                    bool bCheckOne = false;
                    int nSelectedCount = lvAddressPool.SelectedItems.Count;
                    // Walks the selection from last to first, so removing row i from SelectedItems
                    // leaves the lower indices still valid.
                    for (int i = nSelectedCount-1; i >= 0; i--)
                    {
                        MnmItem mnmItem = (MnmItem)lvAddressPool.SelectedItems[i];

                        string sPoolId = ((CAttribute)mnmItem.Entry.Attributes["cmatTag"]).Value;
                        string sPoolName = ((CAttribute)mnmItem.Entry.Attributes["cn"]).Value;

                        if (sPoolName.CompareTo("default") == 0)
                        {
                            MessageBox.Show(this, "Default Address Pool cannot delete.", "Confirm", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            continue;
                        }
                        // True when at least one cmocAddress entry has cmatAddrPoolId equal to
                        // this pool's cmatTag.
                        if (IsPreferenceInuse(sPoolId))
                        {
                            DialogResult res;
                            if (!bCheckOne)
                            {
                                if (nSelectedCount > 1)
                                {
                                    AddressRemoveFrm aDlg = new AddressRemoveFrm();
                                    aDlg.Message = "Address pool already included. Do you want to delete address pool?";
                                    res = aDlg.ShowDialog(this);
                                }
                                else
                                {
                                    res = MessageBox.Show(this, "Address pool already included. Do you want to delete address pool?", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                }

                                // OK means apply to this pool and all later ones. No skips only
                                // this pool. Cancel stops the loop, leaving the remaining pools
                                // untouched. A Yes from the single-item message box falls through
                                // to the deletion below.
                                if (res == DialogResult.OK)
                                {
                                    bCheckOne = true;
                                    res = DialogResult.Yes;
                                }
                                else if (res == DialogResult.No)
                                {
                                    continue;
                                }
                                else if (res == DialogResult.Cancel)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                res = DialogResult.Yes;
                            }

                            // Any reply other than Yes returns from the whole method. The
                            // remaining selected pools are then left as they are, and the
                            // last-modified update is skipped for this one.
                            if (res == DialogResult.Yes)
                            {
                                if (null != mnmItem)
                                {
                                    //cmatAddrPoolId search (default value is 1)
                                    string filter = "(&(cmatAddrPoolId=" + EscapeLdapFilterValue(sPoolId) + ")(objectClass=cmocAddress))";

                                    // Repeats the search done by IsPreferenceInuse to get the
                                    // actual address entries that need moving.
                                    ArrayList addressPoolList = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory(filter, weltedex.comm.Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));

                                    CLdapEntry addrPool;
                                    Hashtable addrList = new Hashtable();
                                    // One attribute map is reused for every address. For example,
                                    // for a pool tagged "5" with two addresses, both get
                                    // cmatAddrPoolId "1" before the pool entry is deleted.
                                    addrList.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", "1", false));

                                    for (int j = 0; j < addressPoolList.Count; j++)
                                    {
                                        addrPool = (CLdapEntry)addressPoolList[j];
                                        // set cmatAddrPoolId tag to default value
                                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(addrPool.getDn(), addrList);
                                    }

                                    ((DServer)(m_oServerNode.DS)).Ldap.deleteEntry(mnmItem.Entry.getDn());
                                }
                                else
                                    return;
                            }
                            else
                                return;
                        }
                        else
                        {
                            if (null != mnmItem)
                                ((DServer)(m_oServerNode.DS)).Ldap.deleteEntry(mnmItem.Entry.getDn());
                            else
                                return;
                        }
                        // Runs once for each deleted pool. Skipped pools, those that hit continue,
                        // never reach this line.
                        Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));
                        // Removes the row only after the directory delete succeeded, so a failed
                        // delete leaves the row in place.
                        lvAddressPool.SelectedItems[i].Remove();
                    }
                }
                catch (Exception Ex)
                {
                    // Pools deleted before the failure stay deleted and their rows stay removed;
                    // the rest keep their rows.
                    MessageBox.Show(this, Ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, Ex.Message); 
                }
            }
        }

        /// <summary>
        /// Returns true as soon as the search finds any address using the id. Search errors are
        /// rethrown, so miRemove_Click's handler reports them.
        /// </summary>
        private bool IsPreferenceInuse(string sId)
        {
            try
            {
                //cmatAddrPoolId search (default value is 1)
                string filter = "(&(cmatAddrPoolId=" + EscapeLdapFilterValue(sId) + ")(objectClass=cmocAddress))";

                ArrayList addressPoolList = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory(filter, weltedex.comm.Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));

                if (addressPoolList.Count > 0)
                    return true;

                return false;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Replaces the LDAP filter special characters backslash, asterisk, parentheses and NUL
        /// with a backslash and two hex digits, so "a*(b" becomes "a\2a\28b". Each character is
        /// handled once, so the escaping cannot double up. A null value is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string sValue)
        {
            if (null == sValue)
                return sValue;

            StringBuilder sb = new StringBuilder();
            foreach (char c in sValue)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reloads from the directory; it is also bound to F5 through the menu item's shortcut.
        /// </summary>
        private void miRefresh_Click(object sender, EventArgs e)
        {
            LoadAddressPoolList();
        }

        #endregion
        #endregion
        #region PUBLIC METHODS
        /// <summary>
        /// Gives callers direct access to the list view, for example to read its items or
        /// selection.
        /// </summary>
        public weltedex.share.control.CListView GetLvControl()
        {
            return lvAddressPool;
        }
        #endregion
        #endregion




        #region INITIALIZE COMPONENT

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only disposes the designer container when called from Dispose(); the base class
            // handles the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private weltedex.share.control.CListView lvAddressPool;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDescription;
        private System.Windows.Forms.ContextMenu cmAddressPool;
        private System.Windows.Forms.MenuItem miAdd;
        private System.Windows.Forms.MenuItem miRemove;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem miRefresh;
        private System.Windows.Forms.MenuItem miProperties;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Because Sorting is Ascending and no custom sorter is set yet, rows start in ascending
        /// text order of the No. column. After the first column click, the sorter stored on the
        /// list also orders rows added by later reloads. The Properties item reuses the
        /// double-click handler, and the "-" item is a separator.
        /// </summary>
        private void InitializeComponent()
        { 
            this.lvAddressPool = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmAddressPool = new System.Windows.Forms.ContextMenu();
            this.miAdd = new System.Windows.Forms.MenuItem();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lvAddressPool
            // 
            this.lvAddressPool.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvAddressPool.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvAddressPool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAddressPool.FullRowSelect = true;
            this.lvAddressPool.GridLines = true;
            this.lvAddressPool.Location = new System.Drawing.Point(0, 0);
            this.lvAddressPool.Name = "lvAddressPool";
            this.lvAddressPool.Size = new System.Drawing.Size(575, 318);
            this.lvAddressPool.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvAddressPool.TabIndex = 4;
            this.lvAddressPool.UseCompatibleStateImageBehavior = false;
            this.lvAddressPool.View = System.Windows.Forms.View.Details;
            this.lvAddressPool.DoubleClick += new System.EventHandler(this.lvAddressPool_DoubleClick);
            this.lvAddressPool.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvAddressPool_ColumnClick);
            this.lvAddressPool.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvAddressPool_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Address Pool Name";
            this.chName.Width = 170;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 340;
            // 
            // cmAddressPool
            // 
            this.cmAddressPool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdd,
            this.miRemove,
            this.menuItem3,
            this.miRefresh,
            this.miProperties});
            // 
            // miAdd
            // 
            this.miAdd.Index = 0;
            this.miAdd.Text = "Add Address Pool";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miRemove
            // 
            this.miRemove.Index = 1;
            this.miRemove.Text = "Delete";
            this.miRemove.Click += new System.EventHandler(this.miRemove_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 3;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Index = 4;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvAddressPool_DoubleClick);
            // 
            // AddressPoolFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 318);
            this.Controls.Add(this.lvAddressPool);
            this.Controls.SetChildIndex(this.lvAddressPool, 0);
            this.Name = "AddressPoolFrm";
            this.Text = "Address Pool";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sets the same title as the designer code and runs right after InitializeComponent in the
        /// constructor.
        /// </summary>
        private void initComponent()
        {
            this.Text = "Address Pool";
        }
        #endregion INITIALIZE COMPONENT
    }
}
