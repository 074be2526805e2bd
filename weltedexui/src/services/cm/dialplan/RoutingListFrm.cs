/*
 * A Windows Forms pane that lists a server's routing-list entries from its LDAP directory in three
 * columns: row number, cn and description. It also offers a right-click menu to add, delete,
 * refresh and open properties. The server menu node given to the constructor supplies both the
 * user level and the directory connection, through its DS cast to DServer. Adding and editing open
 * a modal RoutingListPropertiesFrm that is handed this form. Deleting a list that address entries
 * still reference first strips those addresses' routing-list and trunk attributes, then deletes
 * the list entry. Failures in these actions show the message and call Common.Main.TimeoutRestart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using weltedex.ui.services.cm.dialplan.prop;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.services.cm.dialplan
{
	/// <summary>
	/// Lists the routing lists of a server.
	/// </summary>
	public class RoutingListFrm : ContentControl, IUserLevel
	{
        /// <summary>
        /// Its DS is cast to DServer for the directory and user level, and its Forms is cast to
        /// DsForm on close; levelControl reads it in the constructor, so it cannot be null there.
        /// </summary>
        MenuNode m_oServerNode = null;
        /// <summary>
        /// Last direction applied by a column click; None and Ascending both make the next click
        /// sort descending.
        /// </summary>
        private SortOrder m_oSorting = SortOrder.None;

		private CListView lvRoutingList;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.ColumnHeader chName;
        private ColumnHeader chDescription;
		private ContextMenu cmRoutingList;
        private MenuItem miAdd;
        private MenuItem miRemove;
        private MenuItem menuItem3;
        private MenuItem miRefresh;
        private MenuItem miProperties;
        private System.ComponentModel.Container components = null;

		public RoutingListFrm(MenuNode oServerNode)
		{
            // Stored before anything else because levelControl, run at the end of the constructor,
            // dereferences it.
            m_oServerNode = oServerNode;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            initComponent();

            m_oSorting = SortOrder.None;

            // Must follow InitializeComponent, which is where the context menu it may remove is
            // attached.
            levelControl();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lvRoutingList = new CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmRoutingList = new System.Windows.Forms.ContextMenu();
            this.miAdd = new System.Windows.Forms.MenuItem();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lvRoutingList
            // 
            this.lvRoutingList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvRoutingList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvRoutingList.ContextMenu = this.cmRoutingList;
            this.lvRoutingList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRoutingList.FullRowSelect = true;
            this.lvRoutingList.GridLines = true;
            this.lvRoutingList.Location = new System.Drawing.Point(0, 0);
            this.lvRoutingList.Name = "lvRoutingList";
            this.lvRoutingList.Size = new System.Drawing.Size(672, 437);
            this.lvRoutingList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvRoutingList.TabIndex = 5;
            this.lvRoutingList.View = System.Windows.Forms.View.Details;
            this.lvRoutingList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvRoutingList_MouseDown);
            this.lvRoutingList.DoubleClick += new System.EventHandler(this.lvRoutingList_DoubleClick);
            this.lvRoutingList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvRoutingList_ColumnClick);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Routing List Name";
            this.chName.Width = 185;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 357;
            // 
            // cmRoutingList
            // 
            this.cmRoutingList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdd,
            this.miRemove,
            this.menuItem3,
            this.miRefresh,
            this.miProperties});
            // 
            // miAdd
            // 
            this.miAdd.Index = 0;
            this.miAdd.Text = "Add Routing List";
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
            this.miProperties.Click += new System.EventHandler(this.lvRoutingList_DoubleClick);
            // 
            // RoutingListFrm
            // 
            this.ClientSize = new System.Drawing.Size(672, 437);
            this.Controls.Add(this.lvRoutingList);
            this.Controls.SetChildIndex(this.lvRoutingList, 0);
            this.Name = "RoutingListFrm";
            this.Text = "Routing List";
            this.ResumeLayout(false);

        }
		#endregion
        
        private void initComponent()
        {
            this.Text = "Routing List";
        }

		/// <summary>
		/// Monitor-level users lose the right-click menu, so add, delete, refresh and properties
		/// are unreachable that way; double-click still opens properties.
		/// </summary>
		public void levelControl()
		{
            if( ((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor )
			{
                lvRoutingList.ContextMenu = null;
                lvRoutingList.ContextMenuStrip = null;
			}
		}

        /// <summary>
        /// Tells the server node's form registry to drop this routing list form; nothing happens
        /// when no node was given.
        /// </summary>
        private void RoutingListFrm_Closed(object sender, EventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveRoutingListFrm();
            }
        }

        /// <summary>
        /// Rows are rebuilt from a search for cmocRoutingList entries under PATH_ROUTING_LIST,
        /// numbered from 1 in result order. Each MnmItem keeps its CLdapEntry so the handlers can
        /// reach the DN and the cmatTag attribute.
        /// </summary>
        public void LoadRoutingList()
        {
            try
            {
                lvRoutingList.Items.Clear();

                ArrayList listResults = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocRoutingList)", Common.PATH_ROUTING_LIST);
                for (int i = 0; i < listResults.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)listResults[i];

                    string[] loItem = new string[3];
                    loItem[0] = (i + 1).ToString();
                    loItem[1] = ((CAttribute)entry.Attributes["cn"]).Value;
                    // An entry without a description leaves the third cell null.
                    if (entry.Attributes.ContainsKey("description"))
                    {
                        loItem[2] = ((CAttribute)entry.Attributes["description"]).Value;
                    }

                    MnmItem item = new MnmItem(loItem, entry);
                    lvRoutingList.Items.Add(item);
                }
            }
            catch (NullReferenceException ex)
            {
                // An entry without cn throws here, which ends the loop with the rows already added
                // kept on screen.
                DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                // Other failures are logged and passed up; miRefresh_Click does not catch them.
                DebugView.Debug.println(ex.ToString());
                throw ex;
            }
        }

        private void lvRoutingList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // A new comparer is built for the clicked column each time; column 0 compares as
            // numbers, so "10" follows "9" instead of "1".
            ListViewItemComparer lvicomp = new ListViewItemComparer(e.Column);
            if (e.Column == 0) 
            {
                lvicomp.bNumeric = true;
            }
            // One direction is shared by all columns: after construction the first click sorts
            // descending and the second ascending, and clicking a different column just continues
            // the toggle.
            switch( m_oSorting )
            {
                case System.Windows.Forms.SortOrder.None:
                case System.Windows.Forms.SortOrder.Ascending:
                    lvicomp.SortingType = System.Windows.Forms.SortOrder.Descending;
                    lvRoutingList.ListViewItemSorter = lvicomp;
                    lvRoutingList.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Descending;
                    break;
                case System.Windows.Forms.SortOrder.Descending:
                    lvicomp.SortingType = System.Windows.Forms.SortOrder.Ascending;
                    lvRoutingList.ListViewItemSorter = lvicomp;
                    lvRoutingList.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Ascending;
                    break;
            }
        }

        /// <summary>
        /// Also bound to the Properties menu item. It opens the dialog on the first selected row's
        /// DN; with nothing selected, SelectedItems[0] throws and the catch reports it.
        /// </summary>
        private void lvRoutingList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                MnmItem item = (MnmItem)lvRoutingList.SelectedItems[0];

                RoutingListPropertiesFrm frmRoutingListProperties = new RoutingListPropertiesFrm(this, m_oServerNode, item.Entry.getDn());
                frmRoutingListProperties.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                // Restored in finally so the wait cursor never outlives the dialog or an error.
                Cursor = Cursors.Default;
            }
        }
        
        /// <summary>
        /// A right-click on a row enables every menu item; on empty space only Delete and
        /// Properties are disabled, and they stay so until a later right-click lands on a row.
        /// </summary>
        private void lvRoutingList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MnmItem item = (MnmItem)lvRoutingList.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    for (int i = 0; i < cmRoutingList.MenuItems.Count; i++)
                    {
                        cmRoutingList.MenuItems[i].Enabled = true;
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
        /// Same dialog as editing but without a DN, so it opens empty for a new entry.
        /// </summary>
        public void AddRoutingList()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                RoutingListPropertiesFrm frmRoutingListProperties = new RoutingListPropertiesFrm(this, m_oServerNode);
                frmRoutingListProperties.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        private void miAdd_Click(object sender, EventArgs e)
        {
            AddRoutingList();
        }
        /// <summary>
        /// Runs exactly as many passes as rows were selected at the start, each working on
        /// SelectedItems[0]. An in-use list needs a second answer: with several rows selected
        /// AddressRemoveFrm is shown, otherwise a Yes/No box.
        /// </summary>
        private void miRemove_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(this, "Do you want to delete routing list?", "Confirm",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    bool b_YesToAll = false;
                    int iSelectCount = lvRoutingList.SelectedItems.Count;
                    for (int i = iSelectCount - 1; i >= 0; i--)
                    {
                        MnmItem item = (MnmItem)lvRoutingList.SelectedItems[0];

                        // cmatTag is the ID that address entries store in cmatRoutingListId; a row
                        // without it throws, and the catch below ends the remaining deletions.
                        string sID = ((CAttribute)(item.Entry.Attributes["cmatTag"])).Value;
                        if (IsRoutingListInuse(sID))
                        {
                            DialogResult result;

                            if (!b_YesToAll)
                            {
                                if (iSelectCount > 1)
                                {
                                    AddressRemoveFrm frm = new AddressRemoveFrm();
                                    frm.Message = "Routing list already included. Do you want to delete routing list?";
                                    result = frm.ShowDialog(this);
                                }
                                else
                                {
                                    result = MessageBox.Show(this, "Routing list already included. Do you want to delete routing list?", "Confirm",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                // OK means yes to all later in-use lists as well, and is turned
                                // into Yes so the delete path below runs.
                                if (result == DialogResult.OK)
                                {
                                    b_YesToAll = true;
                                    result = DialogResult.Yes;
                                }
                                else if (result == DialogResult.No)
                                {
                                    // The item stays in the list and its entry is left in the
                                    // directory. It is deselected so the next pass fetches the
                                    // next selected item.
                                    item.Selected = false;
                                    continue;
                                }
                                else if (result == DialogResult.Cancel)
                                {
                                    // Lists deleted in earlier passes stay deleted and their rows
                                    // are already gone.
                                    break;
                                }
                            }
                            else
                            {
                                result = DialogResult.Yes;
                            }

                            if (result == DialogResult.Yes)
                            {
                                if (item != null)
                                {
                                    // Same filter as IsRoutingListInuse; each matching address has
                                    // both cmatRoutingListId and cmatRouteTrunks removed before
                                    // the list entry itself is deleted.
                                    string sFilter = "(&(cmatRoutingListId=" + EscapeLdapFilterValue(sID) + ")(objectClass=cmocAddress))";
                                    ArrayList searchResultRMRs = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_ROUTE_PATTERN);
                                    for (int j = 0; j < searchResultRMRs.Count; j++)
                                    {
                                        CLdapEntry routePatternEntry = (CLdapEntry)searchResultRMRs[j];
                                        ArrayList arrayAttribute = new ArrayList();
                                        arrayAttribute.Add("cmatRoutingListId");
                                        arrayAttribute.Add("cmatRouteTrunks");
                                        ((DServer)m_oServerNode.DS).Ldap.removeProperties(routePatternEntry.getDn(), arrayAttribute);
                                    }
                                    // The addresses' last-modified mark is touched once per list,
                                    // and only if at least one address was changed.
                                    if(searchResultRMRs.Count>0)
                                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);

                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // Any answer other than Yes ends the whole deletion here without
                                // removing the current row.
                                return;
                            }
                        }
                        else
                        {
                            //delete without prompt
                            if (item != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                            }
                            else
                            {
                                return;
                            }
                        }

                        // Touched after every deletion, whether or not the list was in use.
                        weltedex.comm.Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_ROUTING_LIST);
                        // Removing the first selected item is what moves the loop on. A pass that
                        // skips through continue deselects its item instead, so the next pass
                        // reads the next one.
                        lvRoutingList.SelectedItems[0].Remove();
                    }
                }
                catch (System.Exception ex)
                {
                    // The current row stays in the view even if its entry was already deleted
                    // before the failure.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                }
            }
        }
        private void miRefresh_Click(object sender, EventArgs e)
        {
            LoadRoutingList();
        }

        /// <summary>
        /// Hands out the list view itself, so callers can read or change its rows directly.
        /// </summary>
        public CListView GetListControl()
        {
            return lvRoutingList;
        }

        /// <summary>
        /// True when at least one cmocAddress entry under PATH_ROUTE_PATTERN, searched with
        /// searchAllDirectory, has cmatRoutingListId equal to sId. A null sId yields the filter
        /// "(cmatRoutingListId=)" because concatenating null adds nothing.
        /// </summary>
        private bool IsRoutingListInuse(string sId)
        {
            try
            {
                string sFilter = "(&(cmatRoutingListId=" + EscapeLdapFilterValue(sId) + ")(objectClass=cmocAddress))";
                ArrayList searchResults = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_ROUTE_PATTERN);
                if (searchResults.Count > 0)
                {
                    DebugView.Debug.println(DebugView.DEBUG, "IsRoutingPattern()..");
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Replaces the five characters special in LDAP filter values with a backslash and two hex
        /// digits in a single pass, so nothing is escaped twice. For example "a*(b)" becomes
        /// "a\2a\28b\29". Null or empty input comes back unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
            {
                return sValue;
            }

            StringBuilder sb = new StringBuilder(sValue.Length);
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
    }
}
