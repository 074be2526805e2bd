/*
 * Lists pickup-group entries from an LDAP directory in a sortable list view and lets users add,
 * edit, delete and refresh them from a context menu. LoadPickupGroupList first builds a partition
 * tag-to-name table, then adds one row per pickup group, keeping each directory entry inside an
 * MnmItem so the menu handlers can reach its DN. Delete checks whether any address entry still
 * refers to the group's tag; if so, it asks first and strips that reference from each address
 * before removing the group. Add and Properties open PickupGroupPropertiesFrm modally, and handler
 * errors are shown and passed to Common.Main.TimeoutRestart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ui;
using weltedex.share;
using static weltedex.debug.DebugView;
using weltedex.ldap;

namespace weltedex.ui.services.cm.feature
{
    public class PickupGroupFrm : weltedex.share.control.ContentControl, IUserLevel
    {
        #region Private Variables

        /// <summary>
        /// Direction of the last sort done by a column click. It starts as None, so the first click
        /// sorts descending.
        /// </summary>
        private System.Windows.Forms.SortOrder m_oPickupGroupSorting;
        /// <summary>
        /// Server menu node. Its DS is cast to DServer for every directory call and for the
        /// user-level check, and its Forms is cast to DsForm on close.
        /// </summary>
        private MenuNode m_oServerNode;
        private System.Windows.Forms.ContextMenu cmPickupGroup;
        private System.Windows.Forms.MenuItem miAddPickupGroup;
        private System.Windows.Forms.MenuItem miRemovePickupGroup;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem miPropertiesPickupGroup;
        private System.Windows.Forms.ColumnHeader chPickupGroupName;
        private System.Windows.Forms.ColumnHeader chDescription;
        private share.control.CListView m_lvPickupGroup;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.MenuItem miRefresh;
        private System.Windows.Forms.ColumnHeader chPickupNumber;
        private System.Windows.Forms.ColumnHeader chPartition;
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor
        /// <summary>
        /// The node must be stored before levelControl runs, because that method reads the node's
        /// user level. levelControl must also run after InitializeComponent, since it detaches the
        /// context menu that InitializeComponent attaches.
        /// </summary>
        public PickupGroupFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;

            InitializeComponent();
            initComponent();
            m_oPickupGroupSorting = SortOrder.None;

            levelControl();
        }
        #endregion

        #region Initialization Code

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

        private void InitializeComponent()
        {
            this.cmPickupGroup = new System.Windows.Forms.ContextMenu();
            this.miAddPickupGroup = new System.Windows.Forms.MenuItem();
            this.miRemovePickupGroup = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miPropertiesPickupGroup = new System.Windows.Forms.MenuItem();
            this.m_lvPickupGroup = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chPickupGroupName = new System.Windows.Forms.ColumnHeader();
            this.chPickupNumber = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.chPartition = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // cmPickupGroup
            // 
            this.cmPickupGroup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddPickupGroup,
            this.miRemovePickupGroup,
            this.menuItem4,
            this.miRefresh,
            this.miPropertiesPickupGroup});
            // 
            // miAddPickupGroup
            // 
            this.miAddPickupGroup.Index = 0;
            this.miAddPickupGroup.Text = "Add Pickup Group";
            this.miAddPickupGroup.Click += new System.EventHandler(this.miAddPickupGroup_Click);
            // 
            // miRemovePickupGroup
            // 
            this.miRemovePickupGroup.Index = 1;
            this.miRemovePickupGroup.Text = "Delete";
            this.miRemovePickupGroup.Click += new System.EventHandler(this.miRemovePickupGroup_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 3;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miPropertiesPickupGroup
            // 
            this.miPropertiesPickupGroup.Index = 4;
            this.miPropertiesPickupGroup.Text = "Properties";
            this.miPropertiesPickupGroup.Click += new System.EventHandler(this.miPropertiesPickupGroup_Click);
            // 
            // m_lvPickupGroup
            // 
            this.m_lvPickupGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_lvPickupGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chPickupGroupName,
            this.chPickupNumber,
            this.chPartition,
            this.chDescription});
            this.m_lvPickupGroup.ContextMenu = this.cmPickupGroup;
            this.m_lvPickupGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvPickupGroup.FullRowSelect = true;
            this.m_lvPickupGroup.GridLines = true;
            this.m_lvPickupGroup.Location = new System.Drawing.Point(0, 0);
            this.m_lvPickupGroup.Name = "m_lvPickupGroup";
            this.m_lvPickupGroup.Size = new System.Drawing.Size(696, 437);
            this.m_lvPickupGroup.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_lvPickupGroup.TabIndex = 6;
            this.m_lvPickupGroup.View = System.Windows.Forms.View.Details;
            this.m_lvPickupGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvPickupGroup_MouseDown);
            this.m_lvPickupGroup.DoubleClick += new System.EventHandler(this.m_lvPickupGroup_DoubleClick);
            this.m_lvPickupGroup.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvPickupGroup_ColumnClick);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chPickupGroupName
            // 
            this.chPickupGroupName.Text = "Pickup Group Name";
            this.chPickupGroupName.Width = 150;
            // 
            // chPickupNumber
            // 
            this.chPickupNumber.Text = "Pickup Number";
            this.chPickupNumber.Width = 150;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 200;
            // 
            // chPartition
            // 
            this.chPartition.Text = "Partition";
            this.chPartition.Width = 150;
            // 
            // PickupGroupFrm
            // 
            this.ClientSize = new System.Drawing.Size(696, 437);
            this.Controls.Add(this.m_lvPickupGroup);
            this.Name = "PickupGroupFrm";
            this.Text = "Pickup Group";
            this.Controls.SetChildIndex(this.m_lvPickupGroup, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #region Form Initialize

        private void initComponent()
        {
            this.Text = "Pickup Group";
        }
        #endregion

        #region User Level

        /// <summary>
        /// For monitor-level users, removes both the classic and the strip context menu, so Add,
        /// Delete, Refresh and Properties can't be reached by right-click. Double-click still opens
        /// the properties dialog.
        /// </summary>
        public void levelControl()
        {
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                m_lvPickupGroup.ContextMenu = null;
                m_lvPickupGroup.ContextMenuStrip = null;

            }
        }

        #endregion
        /// <summary>
        /// Rewrites the "No." column from nIndex to the end as 1-based positions. For example,
        /// after the second of four rows is deleted, the remaining rows at indexes 0..2 read 1, 2,
        /// 3. The numbers follow the current display order, so after a sort they are reassigned in
        /// sorted order.
        /// </summary>
        private void UpdateOrderNumber(int nIndex)
        {
            for (int i = nIndex; i < m_lvPickupGroup.Items.Count; i++)
            {
                int nNewNumber = i + 1;
                m_lvPickupGroup.Items[i].Text = nNewNumber.ToString();
            }
        }

        public void AddPickupGroup()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // No DN is passed here, unlike the Properties and double-click paths, so the
                // dialog opens without an existing entry. The finally block restores the cursor
                // even if the dialog throws.
                prop.PickupGroupPropertiesFrm oEditFrm = new prop.PickupGroupPropertiesFrm(this, m_oServerNode);
                oEditFrm.Text = "Add Pickup Group";
                oEditFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #region menu event

        private void miAddPickupGroup_Click(object sender, System.EventArgs e)
        {
            AddPickupGroup();
        }

        private void miRemovePickupGroup_Click(object sender, System.EventArgs e)
        {
            // A single confirmation covers every selected row. The per-group in-use prompts below
            // come after it.
            if (MessageBox.Show(this, "Are you sure you want to delete this pickup group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            try
            {
                // Set once the user answers OK in the multi-item dialog. After that, every later
                // in-use group is deleted without asking again.
                bool bForceDelete = false;
                int nSelected = m_lvPickupGroup.SelectedItems.Count;
                // Walks the selection from last to first, because each deletion removes
                // SelectedItems[i] and shrinks the selected collection. Going backwards keeps the
                // lower indexes pointing at the same rows. Skipped rows stay selected, which
                // doesn't disturb the lower indexes either.
                for (int i = nSelected - 1; i >= 0; i--)
                {
                    MnmItem oSelectedItem = (MnmItem)m_lvPickupGroup.SelectedItems[i];
                    // Reads the group's current properties from the directory by DN. cmatTag is
                    // the value that address entries store in cmatPickupGroupId, and cn is only
                    // used in the prompts.
                    Hashtable entryProperties = ((DServer)m_oServerNode.DS).Ldap.getProperty(oSelectedItem.Entry.getDn());
                    string strTag = ((CAttribute)entryProperties["cmatTag"]).Value;
                    string strCn = ((CAttribute)entryProperties["cn"]).Value;

                    if (IsPickupGroupInuse(strTag))
                    {
                        DialogResult ret;
                        if (!bForceDelete)
                        {
                            // With several rows selected, AddressRemoveFrm is shown and its OK
                            // result means "delete this and all remaining in-use groups". With one
                            // row, a Yes/No box is used instead.
                            if (nSelected > 1)
                            {
                                ui.services.AddressRemoveFrm oAddDlg = new ui.services.AddressRemoveFrm();
                                oAddDlg.Message = "Pickup group " + strCn + " already included. Do you want to delete this pickup group?";
                                ret = oAddDlg.ShowDialog(this);
                            }
                            else
                            {
                                ret = MessageBox.Show(this, "Pickup group " + strCn + " already included. Do you want to delete this pickup group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            }

                            // Results are handled as follows: OK turns on bForceDelete and joins
                            // the Yes path, No skips only this group, and Cancel leaves the loop
                            // but still renumbers. Any other result returns from the handler
                            // without renumbering.
                            if (ret == DialogResult.OK)
                            {
                                bForceDelete = true;
                                ret = DialogResult.Yes;
                            }
                            else if (ret == DialogResult.No)
                            {
                                continue;
                            }
                            else if (ret == DialogResult.Cancel)
                            {
                                break;
                            }

                        }
                        else
                        {
                            ret = DialogResult.Yes;
                        }

                        if (ret == DialogResult.Yes)
                        {
                            if (oSelectedItem != null)
                            {
                                // Before an in-use group is deleted, each address entry under
                                // PATH_PHONE_NUM carrying its tag has that one cmatPickupGroupId
                                // value removed, so no address keeps a reference to the deleted
                                // group. The tag is escaped before it goes into the filter.
                                string strQuery = "(&(cmatPickupGroupId=" + EscapeLdapFilterValue(strTag) + ")(objectClass=cmocAddress))";
                                ArrayList entries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strQuery, Common.PATH_PHONE_NUM);
                                for (int j = 0; j < entries.Count; j++)
                                {
                                    CLdapEntry newEntry = (CLdapEntry)entries[j];
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(newEntry.getDn(), "cmatPickupGroupId", strTag);
                                }
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oSelectedItem.Entry.getDn());
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (oSelectedItem != null)
                        {
                            ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oSelectedItem.Entry.getDn());
                        }
                        else
                        {
                            return;
                        }
                    }

                    // Runs after both the in-use and the unused delete paths, updating the
                    // last-modified attribute under PATH_ADDRESSES before the row leaves the list.
                    Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
                    m_lvPickupGroup.SelectedItems[i].Remove();
                }

                // Runs once after the loop, including after a Cancel break, but not after an early
                // return or an exception.
                UpdateOrderNumber(0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }

            return;
        }

        private void miPropertiesPickupGroup_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Acts only on the first selected row. If nothing is selected, the index throws
                // and the catch below shows the message.
                MnmItem pItem = (MnmItem)m_lvPickupGroup.SelectedItems[0];
                weltedex.ui.services.cm.feature.prop.PickupGroupPropertiesFrm cmFrm = new ui.services.cm.feature.prop.PickupGroupPropertiesFrm(this, m_oServerNode, pItem.Entry.getDn());
                cmFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void m_lvPickupGroup_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click on a row enables every menu item. A right-click on empty space
                // disables only Delete and Properties, leaving Add and Refresh usable.
                MnmItem pItem = (MnmItem)m_lvPickupGroup.GetItemAt(e.X, e.Y);
                if (pItem != null)
                {
                    for (int i = 0; i < cmPickupGroup.MenuItems.Count; i++)
                    {
                        cmPickupGroup.MenuItems[i].Enabled = true;
                    }
                }
                else
                {
                    miRemovePickupGroup.Enabled = false;
                    miPropertiesPickupGroup.Enabled = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the list view control itself, so callers work on the same rows this form shows.
        /// </summary>
        public ListView GetListControl()
        {
            return m_lvPickupGroup;
        }


        /// <summary>
        /// Works in two passes. The partition table is filled first, so the Partition column can be
        /// resolved from each group's cmatPartitionId. The list is cleared only after that, which
        /// means a failed partition search leaves the old rows in place.
        /// </summary>
        public void LoadPickupGroupList()
        {
            try
            {
                //Load Partition
                Hashtable PartitionList = new Hashtable();

                ArrayList entriesP = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);

                for (int i = 0; i < entriesP.Count; i++)
                {
                    CLdapEntry newEntryP = (CLdapEntry)entriesP[i];

                    string partitionTag = "";
                    string partitionName = "";

                    try
                    {
                        // A partition with no tag or no cn is stored under an empty string. A
                        // repeated tag makes Hashtable.Add throw; the throw is logged per entry,
                        // so the first name is kept and loading continues.
                        if (newEntryP.Attributes.ContainsKey("cmatTag"))
                        {
                            partitionTag = ((CAttribute)newEntryP.Attributes["cmatTag"]).Value;
                        }

                        if (newEntryP.Attributes.ContainsKey("cn"))
                        {
                            partitionName = ((CAttribute)newEntryP.Attributes["cn"]).Value;
                        }

                        PartitionList.Add(partitionTag, partitionName);

                    }
                    catch (Exception ePartition)
                    {
                        weltedex.debug.DebugView.Debug.println(ePartition.ToString());
                    }
                }

                //Load Pickup Group
                string partitionId = "";

                m_lvPickupGroup.Items.Clear();


                ArrayList entries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPickupGroup)", Common.PATH_PICKUPGROUPS);
	     
                // The pickup-group entries are read from PATH_PICKUPGROUPS; each one becomes a
                // single row, numbered by its position in the search result.
                for ( int i = 0 ; i < entries.Count ; i++ )
                {	   
                    CLdapEntry newEntry = (CLdapEntry)entries[i];

                    partitionId = "";

                    if (newEntry.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        partitionId = ((CAttribute)newEntry.Attributes["cmatPartitionId"]).Value;
                    }
                    
                    // Columns are No., name, pickup number (from cmatAddressString), partition,
                    // and description. cn and cmatAddressString are read without a presence check.
                    // An entry lacking one raises NullReferenceException, which the outer catch
                    // logs, ending the load with only the rows added so far.
                    string[] items = {
						(i+1).ToString(),
						((CAttribute)newEntry.Attributes["cn"]).Value,
                        ((CAttribute)newEntry.Attributes["cmatAddressString"]).Value,
						"",
						""};

                    if (partitionId.CompareTo("") != 0)
                    {
                        try
                        {
                            // A partition id missing from the table gives null, so ToString
                            // throws. The throw is caught here and the Partition cell stays empty.
                            items[3] = PartitionList[partitionId].ToString();
                        }
                        catch (Exception ex)
                        {
                            weltedex.debug.DebugView.Debug.println(ex.ToString());
                        }
                    }

                    if (newEntry.Attributes.ContainsKey("description"))
                    {
                        items[4] = ((CAttribute)newEntry.Attributes["description"]).Value;
                    }

                    // The entry travels with the row; the delete, properties and double-click
                    // handlers cast rows back to MnmItem to get its DN.
                    MnmItem oItem = new MnmItem(items, newEntry);
                    m_lvPickupGroup.Items.Add(oItem);
                }				
            }
            catch (NullReferenceException ex)
            {
                // A NullReferenceException ends the load quietly. Every other exception goes back
                // to the caller, such as miRefresh_Click, which shows it.
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                return;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void PickupGroupFrm_Closed(object sender, System.EventArgs e)
        {
            if (m_oServerNode != null)
                ((DsForm)m_oServerNode.Forms).RemovePickupGroupFrm();
        }

        /// <summary>
        /// Returns true when at least one address entry under PATH_PHONE_NUM has cmatPickupGroupId
        /// equal to sId. Search errors are rethrown to the delete handler's catch.
        /// </summary>
        private bool IsPickupGroupInuse(string sId)
        {
            try
            {
                string sFilter = "(&(cmatPickupGroupId=" + EscapeLdapFilterValue(sId) + ")(objectClass=cmocAddress))";

                ArrayList entries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_PHONE_NUM);
                if (entries.Count > 0)
                {
                    Debug.println(weltedex.debug.DebugView.DEBUG, "IsPickupGroupInuse(): address Inuse..");
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces backslash, asterisk, both parentheses and NUL with a backslash and two hex
        /// digits, so a tag can't alter the filter's structure. For example, "a*(b)" becomes
        /// "a\2a\28b\29". Null is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string sValue)
        {
            if (sValue == null)
                return sValue;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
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
        /// Does the same as the Properties menu item: it opens the first selected row's entry by
        /// DN.
        /// </summary>
        private void m_lvPickupGroup_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                MnmItem pItem = (MnmItem)m_lvPickupGroup.SelectedItems[0];
                weltedex.ui.services.cm.feature.prop.PickupGroupPropertiesFrm cmFrm = new ui.services.cm.feature.prop.PickupGroupPropertiesFrm(this, m_oServerNode, pItem.Entry.getDn());
                cmFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void m_lvPickupGroup_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A new comparer is built for the clicked column on every click. Column 0 is compared
            // as numbers, so "10" sorts after "9" rather than before "2".
            ListViewItemComparer listSorter = new ListViewItemComparer(e.Column);
            if (e.Column == 0)
            {
                listSorter.bNumeric = true;
            }

            // One field holds the direction for all columns, so the direction alternates across
            // columns. For example, clicking Name sorts descending, and clicking Partition next
            // sorts ascending.
            switch (m_oPickupGroupSorting)
            {
                // Any unexpected stored value is treated like None or Ascending, so the sort falls
                // back to descending.
                default:
                case SortOrder.None:
                case SortOrder.Ascending:
                    listSorter.SortingType = SortOrder.Descending;
                    m_lvPickupGroup.ListViewItemSorter = listSorter;
                    m_lvPickupGroup.Sort();
                    m_oPickupGroupSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    listSorter.SortingType = SortOrder.Ascending;
                    m_lvPickupGroup.ListViewItemSorter = listSorter;
                    m_lvPickupGroup.Sort();
                    m_oPickupGroupSorting = SortOrder.Ascending;
                    break;
            }
        }

        private void miRefresh_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Reached from the menu item or the F5 shortcut. It reloads all rows from the
                // directory, and load errors other than NullReferenceException arrive in this
                // catch.
                LoadPickupGroupList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
        }


    }
}
