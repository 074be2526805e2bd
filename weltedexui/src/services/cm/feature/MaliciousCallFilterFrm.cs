/*
 * Shows the malicious call filter entries stored in the server's LDAP directory as a numbered list
 * and lets the user add, edit, delete and refresh them. The constructor builds the controls,
 * strips the context menu for monitor-level users, then loads the list. Each row keeps its LDAP
 * entry, which is later used to delete it or open it. Add and Properties open a modal properties
 * dialog that receives this panel. Delete first clears the filter's ID from any terminal that
 * references it, then removes the entry, renumbers the rows and re-syncs the entry counters.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using weltedex.ldap;
using weltedex.share;
using static weltedex.debug.DebugView;
using weltedex.comm;
using weltedex.ui.search;
using weltedex.ui.services.cm.feature.prop;

namespace weltedex.ui.services.cm.feature
{
    public class MaliciousCallFilterFrm : weltedex.share.control.ContentControl, IUserLevel
    {
        /// <summary>
        /// Server node whose DS, cast to DServer, supplies the LDAP connection and the user level;
        /// its Forms holder is told when this panel closes.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Direction used by the last column-click sort. It is shared by all columns and starts at
        /// None, so the first click on any column sorts descending.
        /// </summary>
        private SortOrder m_oSorting;

        private ContextMenuStrip cmsMalicious;
        private ToolStripMenuItem miAdd;
        private ToolStripMenuItem miDelete;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem miRefresh;
        private ToolStripMenuItem miProperties;
        private weltedex.share.control.CListView lvMalicious;
        private ColumnHeader chNo;
        private ColumnHeader chName;
        private ColumnHeader chPartitionAccessList;
        private ColumnHeader chDescription;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The node is stored before InitializeComponent so that levelControl and the first load,
        /// which both use it, can run after the controls exist.
        /// </summary>
        public MaliciousCallFilterFrm(MenuNode oServerNode)
        {
            this.m_oServerNode = oServerNode;
            InitializeComponent();
            initComponent();
            this.m_oSorting = SortOrder.None;
            levelControl();
            loadMaliciousCallFilter();
        }

        /// <summary>
        /// For monitor-level users, both menu properties are cleared so that right-click offers no
        /// add, delete or edit actions.
        /// </summary>
        public void levelControl()
        {
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                lvMalicious.ContextMenu = null;
                lvMalicious.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Rebuilds the whole list from the directory. It is called by the constructor and by
        /// Refresh.
        /// </summary>
        public void loadMaliciousCallFilter()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                lvMalicious.Items.Clear();

                // Map from call class ID to display name, used to fill the third column, which is
                // headed "Partition Access List".
                Hashtable hashCallClass = Common.GetCallClassList(((DServer)m_oServerNode.DS).Ldap);

                ArrayList aryLdapEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocMaliciousCallFilter)", Common.PATH_MALICIOUS_CALL_FILTER);
                for (int i = 0; i < aryLdapEntry.Count; i++)
                {
                    CLdapEntry oLdapEntry = (CLdapEntry)aryLdapEntry[i];
                    // A missing attribute leaves its empty default, so every entry found still
                    // gets a row.
                    string sName = "";
                    string sDesc = "";
                    string sCallClassID = "";
                    string sCallClassName = "";

                    if (oLdapEntry.Attributes.ContainsKey("cn")) sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("description")) sDesc = ((CAttribute)oLdapEntry.Attributes["description"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("cmatCallClassId"))
                    {
                        sCallClassID = ((CAttribute)oLdapEntry.Attributes["cmatCallClassId"]).Value;
                        // An ID that is not in the map leaves the column blank instead of showing
                        // the raw ID.
                        if (hashCallClass.ContainsKey(sCallClassID))
                        {
                            sCallClassName = hashCallClass[sCallClassID].ToString();
                        }
                    }

                    // Row numbers are 1-based in search order, for example the third entry
                    // returned gets "3". The entry is kept on the item for Delete and Properties.
                    MnmItem oItem = new MnmItem(new string[] { (i + 1).ToString(), sName, sCallClassName, sDesc }, oLdapEntry);
                    lvMalicious.Items.Add(oItem);
                }
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A new comparer is built for the clicked column on every click.
        /// </summary>
        private void lvMalicious_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer listViewItemComparer = new ListViewItemComparer(e.Column);
            // Column 0 holds row numbers, so it is compared numerically and "10" sorts after "9"
            // instead of before "2".
            if (e.Column == 0)
            {
                listViewItemComparer.bNumeric = true;
            }

            // Direction toggles regardless of which column is clicked: None or Ascending gives
            // Descending, and Descending gives Ascending.
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    listViewItemComparer.SortingType = SortOrder.Descending;
                    lvMalicious.ListViewItemSorter = listViewItemComparer;
                    lvMalicious.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;

                case SortOrder.Descending:
                    listViewItemComparer.SortingType = SortOrder.Ascending;
                    lvMalicious.ListViewItemSorter = listViewItemComparer;
                    lvMalicious.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }
        }

        /// <summary>
        /// On right-click over a row, every menu entry is enabled. Over empty space, only Delete
        /// and Properties are disabled, because they need a selected row.
        /// </summary>
        private void lvMalicious_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MnmItem itemTemp = (MnmItem)lvMalicious.GetItemAt(e.X, e.Y);
                if (itemTemp != null)
                {
                    for (int i = 0; i < cmsMalicious.Items.Count; i++)
                    {
                        cmsMalicious.Items[i].Enabled = true;
                    }
                }
                else
                {
                    miDelete.Enabled = false;
                    miProperties.Enabled = false;
                }
            }
        }

        public ListView GetLvControl()
        {
            return lvMalicious;
        }

        /// <summary>
        /// Tells the server node's form holder to drop its reference to this panel.
        /// </summary>
        private void MaliciousCallFilterFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveMaliciousCallFilterFrm();
            }
        }

        /// <summary>
        /// Opens the properties dialog in add mode. The list is not reloaded here.
        /// </summary>
        private void miAdd_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                MaliciousCallFilterPropertiesFrm frm = new MaliciousCallFilterPropertiesFrm(this, m_oServerNode, ContentType.ctAdd);
                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Deletes every selected filter after one confirmation, asking again for each filter that
        /// terminals still reference.
        /// </summary>
        private void miDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to delete malicious call filter?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    bool bAll = false;
                    int nCountTotal = lvMalicious.SelectedItems.Count;
                    // Walks the selection from the last index down, so removing row j does not
                    // shift the indexes of rows not yet visited.
                    for (int j = nCountTotal - 1; j >= 0; j--)
                    {
                        MnmItem selectedItem = (MnmItem)lvMalicious.SelectedItems[j];

                        string Id = ((CAttribute)selectedItem.Entry.Attributes["cmatTag"]).Value;
                        string Name = selectedItem.SubItems[1].Text;
                        // With several rows selected, the custom dialog's OK means yes to all
                        // remaining bound filters, No skips this one, and Cancel stops the loop.
                        // With one row selected, a Yes/No box is used instead.
                        if (IsBindMaliciousCallFilter(Id))
                        {
                            DialogResult dr;
                            if (!bAll)
                            {
                                if (nCountTotal > 1)
                                {
                                    AddressRemoveFrm frm = new AddressRemoveFrm();
                                    frm.Message = "Device already included. Do you want to delete malicious call filter?";
                                    dr = frm.ShowDialog(this);
                                }
                                else
                                {
                                    dr = MessageBox.Show(this, "Device already included. Do you want to delete malicious call filter?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                if (dr == DialogResult.OK)
                                {
                                    bAll = true;
                                    dr = DialogResult.Yes;
                                }
                                else if (dr == DialogResult.No)
                                {
                                    continue;
                                }
                                else if (dr == DialogResult.Cancel)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                dr = DialogResult.Yes;
                            }

                            // A result other than Yes returns at once, skipping renumbering and
                            // counter sync. A Cancel break still runs both.
                            if (dr == DialogResult.Yes)
                            {
                                if (selectedItem != null)
                                {
                                    // Removes this filter's ID from every referencing terminal.
                                    // Failures are logged per terminal and do not stop the entry's
                                    // deletion.
                                    string sFilter = "(&(cmatMaliciousCallFilterId=" + EscapeFilterValue(Id) + ")(objectClass=cmocTerminal))";
                                    ArrayList aryDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRUNK_TERMINAL);
                                    for (int i = 0; i < aryDevices.Count; i++)
                                    {
                                        CLdapEntry oEntry = (CLdapEntry)aryDevices[i];

                                        try
                                        {
                                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatMaliciousCallFilterId", Id);
                                        }
                                        catch (Exception ex)
                                        {
                                            Debug.println(ex.Message);
                                        }
                                    }

                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(selectedItem.Entry.getDn());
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
                            // Unreferenced filters are deleted directly.
                            if (selectedItem != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(selectedItem.Entry.getDn(), true);
                            }
                            else
                            {
                                return;
                            }
                        }
                        ((MnmItem)lvMalicious.SelectedItems[j]).Remove();
                    }

                    // Renumbers from the top because deleted rows leave gaps, for example 1, 2, 3
                    // with row 2 deleted becomes 1, 2.
                    UpdateOrderNumber(0);

                    // Tests the selection count, not the number actually deleted, so the sync also
                    // runs when every bound filter was skipped.
                    if (nCountTotal > 0)
                    {
                        OrganizationEntryCounter oec = new OrganizationEntryCounter(m_oServerNode, Function.fMalicious);
                        oec.SyncAll();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Rewrites column 0 from nIndex to the end with 1-based display positions, so after a sort
        /// the numbers follow the current order.
        /// </summary>
        private void UpdateOrderNumber(int nIndex)
        {
            for (int i = nIndex; i < lvMalicious.Items.Count; i++)
            {
                int nNumber = i + 1;
                lvMalicious.Items[i].Text = nNumber.ToString();
            }
        }

        private void miRefresh_Click(object sender, EventArgs e)
        {
            loadMaliciousCallFilter();
        }

        /// <summary>
        /// Also wired to the list's double-click. It opens the first selected row in modify mode.
        /// With nothing selected, the index throws and the error is shown as a warning.
        /// </summary>
        private void miProperties_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                MnmItem Item = (MnmItem)lvMalicious.SelectedItems[0];
                string dn = Item.Entry.getDn();
                MaliciousCallFilterPropertiesFrm frm = new MaliciousCallFilterPropertiesFrm(this, m_oServerNode, ContentType.ctModify, dn);
                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns true when at least one terminal entry under the trunk terminal path carries this
        /// ID in cmatMaliciousCallFilterId. Search errors propagate to the caller.
        /// </summary>
        private bool IsBindMaliciousCallFilter(string sId)
        {
            try
            {
                string sFilter = "(&(cmatMaliciousCallFilterId=" + EscapeFilterValue(sId) + ")(objectClass=cmocTerminal))";
                ArrayList aryDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRUNK_TERMINAL);
                if (aryDevices.Count > 0) return true;

                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Escapes the LDAP filter metacharacters (backslash, asterisk, both parentheses, NUL) as
        /// backslash plus two hex digits, so the ID matches literally. For example "a(b*" becomes
        /// "a\28b\2a". Each input character is handled once, so inserted backslashes are never
        /// escaped again. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string sValue)
        {
            if (string.IsNullOrEmpty(sValue)) return sValue;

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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu and a four-column details list that fills the panel, and wires
        /// the click, double-click, column-click and mouse-down handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsMalicious = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.lvMalicious = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chPartitionAccessList = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsMalicious.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsMalicious
            // 
            this.cmsMalicious.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmsMalicious.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsMalicious.Name = "cmsPsPreference";
            this.cmsMalicious.Size = new System.Drawing.Size(206, 120);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new System.Drawing.Size(205, 22);
            this.miAdd.Text = "Add Malicious Call Filter";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(205, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(202, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(205, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(205, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // lvMalicious
            // 
            this.lvMalicious.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvMalicious.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chPartitionAccessList,
            this.chDescription});
            this.lvMalicious.ContextMenuStrip = this.cmsMalicious;
            this.lvMalicious.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMalicious.FullRowSelect = true;
            this.lvMalicious.GridLines = true;
            this.lvMalicious.IsSubItemNotChanged = false;
            this.lvMalicious.Location = new System.Drawing.Point(0, 26);
            this.lvMalicious.Name = "lvMalicious";
            this.lvMalicious.Size = new System.Drawing.Size(591, 463);
            this.lvMalicious.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvMalicious.TabIndex = 12;
            this.lvMalicious.UseCompatibleStateImageBehavior = false;
            this.lvMalicious.View = System.Windows.Forms.View.Details;
            this.lvMalicious.DoubleClick += new System.EventHandler(this.miProperties_Click);
            this.lvMalicious.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvMalicious_ColumnClick);
            this.lvMalicious.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvMalicious_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Malicious Call Filter Name";
            this.chName.Width = 158;
            // 
            // chPartitionAccessList
            // 
            this.chPartitionAccessList.Text = "Partition Access List";
            this.chPartitionAccessList.Width = 127;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 195;
            // 
            // MaliciousCallFilterFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvMalicious);
            this.Name = "MaliciousCallFilterFrm";
            this.Size = new System.Drawing.Size(591, 489);
            this.Controls.SetChildIndex(this.lvMalicious, 0);
            this.cmsMalicious.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sets the panel title. It runs after InitializeComponent in the constructor.
        /// </summary>
        public void initComponent()
        {
            this.Text = "Malicious Call Filter";
        }
    }
}
