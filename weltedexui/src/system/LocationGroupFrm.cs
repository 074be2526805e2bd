/*
 * Shows the location groups stored in the LDAP directory as a numbered list and lets the user add,
 * edit, delete and re-sort them. LoadLocationGroupList fills the list from a directory search and
 * wraps each entry in an MnmItem. The menu handlers and the double-click handler read that entry
 * back to get its DN and attributes. Deleting a group that locations still reference first removes
 * the group id from those locations. The constructor only builds the controls and applies the user
 * level, so the list stays empty until LoadLocationGroupList is called.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.services;
using weltedex.ui.system.prop;

namespace weltedex.ui.system
{
    /// <summary>
    /// Summary description for LocationGroupFrm.
    /// </summary>
    public class LocationGroupFrm : ContentControl, IUserLevel
    {
        /// <summary>
        /// Every row is an MnmItem added by LoadLocationGroupList, and the handlers below rely on
        /// that when they cast selected or clicked rows.
        /// </summary>
        private CListView lvLocationGroup;
        private ColumnHeader chNo;
        private ColumnHeader chName;
        private ColumnHeader chDescription;
        private ContextMenuStrip cmsLocationGroup;
        private ToolStripMenuItem miAddLocationGroup;
        private ToolStripMenuItem miDelete;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem miRefresh;
        private ToolStripMenuItem miProperties;
        /// <summary>
        /// Supplies the DServer (through DS) for the user level and LDAP access, and the Forms
        /// registry that the close handler uses.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Last direction applied by a column click, kept as one value for all columns; None until
        /// the first click.
        /// </summary>
        private SortOrder m_oSorting;
        /// <summary>
        /// Owns the context menu strip, which was created with this container, so Dispose releases
        /// the menu along with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructor Destructor......
        /// <summary>
        /// Disposing the container also disposes the context menu strip it owns.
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

        #region Component Designer generated code
        /// <summary>
        /// Besides building the layout, this wires the list's double-click, column-click and
        /// right-button events. The Properties menu item reuses the double-click handler, so both
        /// open the same dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvLocationGroup = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsLocationGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAddLocationGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsLocationGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvLocationGroup
            // 
            this.lvLocationGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvLocationGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvLocationGroup.ContextMenuStrip = this.cmsLocationGroup;
            this.lvLocationGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLocationGroup.FullRowSelect = true;
            this.lvLocationGroup.GridLines = true;
            this.lvLocationGroup.Location = new System.Drawing.Point(0, 0);
            this.lvLocationGroup.Name = "lvLocationGroup";
            this.lvLocationGroup.Size = new System.Drawing.Size(647, 442);
            this.lvLocationGroup.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvLocationGroup.TabIndex = 6;
            this.lvLocationGroup.UseCompatibleStateImageBehavior = false;
            this.lvLocationGroup.View = System.Windows.Forms.View.Details;
            this.lvLocationGroup.DoubleClick += new System.EventHandler(this.lvLocationGroup_DoubleClick);
            this.lvLocationGroup.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvLocationGroup_ColumnClick);
            this.lvLocationGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvLocationGroup_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Location Group Name";
            this.chName.Width = 170;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 340;
            // 
            // cmsLocationGroup
            // 
            this.cmsLocationGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddLocationGroup,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsLocationGroup.Name = "cmsLocationGroup";
            this.cmsLocationGroup.Size = new System.Drawing.Size(189, 98);
            // 
            // miAddLocationGroup
            // 
            this.miAddLocationGroup.Name = "miAddLocationGroup";
            this.miAddLocationGroup.Size = new System.Drawing.Size(188, 22);
            this.miAddLocationGroup.Text = "Add Location Group";
            this.miAddLocationGroup.Click += new System.EventHandler(this.miAddLocationGroup_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(188, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(185, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(188, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(188, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvLocationGroup_DoubleClick);
            // 
            // LocationGroupFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(647, 442);
            this.Controls.Add(this.lvLocationGroup);
            this.Controls.SetChildIndex(this.lvLocationGroup, 0);
            this.Name = "LocationGroupFrm";
            this.Text = "Location Group";
            this.cmsLocationGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sets the same caption the designer code already sets.
        /// </summary>
        private void initComponent()
        {
            this.Text = "Location Group";
        }

        #endregion
        /// <summary>
        /// The server node is stored before anything else because levelControl reads it, and
        /// levelControl has to run after InitializeComponent has created the list whose menus it
        /// removes.
        /// </summary>
        public LocationGroupFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
            InitializeComponent();
            initComponent();
            // The designer gives the list Ascending sorting, but this field starts at None, so the
            // first column click sorts descending.
            m_oSorting = SortOrder.None;
            levelControl();
        }
        #endregion

        #region IUserLevel Members
        public void levelControl()
        {
            // Monitor users lose both context menus, so add, delete and properties are unreachable
            // from the list.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                lvLocationGroup.ContextMenu = null;
                lvLocationGroup.ContextMenuStrip = null;
            }
        }

        
        #endregion

        #region Process......
        /// <summary>
        /// Can be called again at any time, for example from Refresh. Any rows added or removed
        /// locally are replaced by what the directory returns.
        /// </summary>
        public void LoadLocationGroupList()
        {
            try
            {
                String sCn = "";
                String sDescription = "";

                // The list is cleared before the search, so a failed search leaves it empty rather
                // than stale.
                lvLocationGroup.Items.Clear();
                // Rows are rebuilt from the directory on every call; numbering follows search
                // order, not name.
                ArrayList ar = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocLocationGroup)", Common.PATH_LOCATION_GROUP);

                for (int i = 0; i < ar.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)ar[i];
                    String[] sItems = new String[3];
                    sDescription = "";
                    // Every entry is assumed to carry "cn"; a missing one throws
                    // NullReferenceException, which the handler below logs without telling the
                    // user and leaves the list partly filled.
                    sCn = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    // Description is optional. Without it the third column shows an empty string.
                    if (oEntry.Attributes.ContainsKey("description"))
                    {
                        sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;
                    }
                    // Numbers start at 1, so the third entry found gets "3".
                    sItems[0] = (i + 1).ToString();
                    sItems[1] = sCn;
                    sItems[2] = sDescription;

                    // The item keeps the directory entry so that delete and properties can later
                    // get its DN and its apatTag attribute.
                    MnmItem oItem = new MnmItem(sItems, oEntry);
                    lvLocationGroup.Items.Add(oItem);
                }

            }
            catch (NullReferenceException ex)
            {
                Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                // Other failures, such as a failed search, are both logged and shown. Rows added
                // before the failure stay in the list.
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Events......
        /// <summary>
        /// Tells the server node's form registry to drop its reference to this panel when a server
        /// node is present.
        /// </summary>
        private void LocationGroupFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveLocationGroupFrm();
            }
        }

        /// <summary>
        /// A new comparer is built on every click, bound to the clicked column index.
        /// </summary>
        private void lvLocationGroup_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Column 0 holds row numbers as text, so it is compared numerically to put 10 after 9.
            ListViewItemComparer oCompare = new ListViewItemComparer(e.Column);

            if (e.Column == 0)
            {
                oCompare.bNumeric = true;
            }
            // One sort state covers all columns, so clicking a new column flips the direction left
            // by the previous one instead of starting ascending.
            switch (m_oSorting)
            {
                // None and Ascending both lead to descending. Clicks therefore alternate
                // descending, ascending, descending, whichever column is clicked.
                case SortOrder.None:
                case SortOrder.Ascending:
                    oCompare.SortingType = SortOrder.Descending;
                    lvLocationGroup.ListViewItemSorter = oCompare;
                    lvLocationGroup.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    oCompare.SortingType = SortOrder.Ascending;
                    lvLocationGroup.ListViewItemSorter = oCompare;
                    lvLocationGroup.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }

        }


        #region Location Group List......
        private void lvLocationGroup_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Throws when nothing is selected, for instance when Properties is chosen without
                // a selection; the catch below then shows the message and calls TimeoutRestart.
                MnmItem oItem = (MnmItem)lvLocationGroup.SelectedItems[0];
                // Passes the selected entry's DN, unlike AddLocationGroup, which opens the same
                // dialog without one.
                LocationGroupPropertiesFrm oLocationGroupPropertiesFrm = new LocationGroupPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
                oLocationGroupPropertiesFrm.ShowDialog(this);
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

        #endregion

        #region Popup Menu......
        private void lvLocationGroup_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // GetItemAt returns null when the click is outside any row.
                MnmItem item = (MnmItem)lvLocationGroup.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    // Right-clicking a row re-enables every menu entry; right-clicking empty space
                    // disables only Delete and Properties.
                    for (int i = 0; i < cmsLocationGroup.Items.Count; i++)
                    {
                        cmsLocationGroup.Items[i].Enabled = true;
                    }
                }
                else
                {
                    // These stay disabled until the next right-click lands on a row.
                    miDelete.Enabled = false;
                    miProperties.Enabled = false;
                }
            }

        }


        #endregion

        #region Get List Control......
        /// <summary>
        /// Returns the live control itself, so callers that add or remove rows change what this
        /// panel shows.
        /// </summary>
        public ListView GetLvControl()
        {
            return lvLocationGroup;
        }

        #endregion

        #region Location Group events......

        public void AddLocationGroup()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // No DN is passed here, unlike the properties path.
                LocationGroupPropertiesFrm oLocationGroupPropertiesFrm = new LocationGroupPropertiesFrm(this, m_oServerNode);
                oLocationGroupPropertiesFrm.ShowDialog(this);

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void miAddLocationGroup_Click(object sender, EventArgs e)
        {
            AddLocationGroup();
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            // This one confirmation covers the whole selection. Groups still in use get a second
            // prompt below.
            if (MessageBox.Show(this, "Do you want to delete location group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Set once the user chooses "apply to all" and kept for the rest of the loop.
                    bool bForceRemove = false;
                    // The count is taken once before any removal, because removing rows shrinks
                    // SelectedItems.
                    int iN = lvLocationGroup.SelectedItems.Count;

                    // Walks the selection backwards because each handled item is removed from
                    // SelectedItems at the end of the pass; with two selected, index 1 is removed
                    // first, so index 0 still holds the other item.
                    for (int i = iN - 1; i >= 0; i--)
                    {
                        MnmItem item = (MnmItem)lvLocationGroup.SelectedItems[i];
                        // The apatTag value is the group id that locations reference in
                        // apatLocationGroupId.
                        string sLocGrpId = ((CAttribute)item.Entry.Attributes["apatTag"]).Value;

                        if (IsLocationGroupInuse(sLocGrpId))
                        {
                            DialogResult result;

                            // Once the user picks OK ("apply to all") in the multi-item dialog,
                            // later in-use groups are deleted without asking again.
                            if (!bForceRemove)
                            {
                                // With several groups selected the custom dialog is used, since it
                                // can return OK. The standard Yes/No box for a single group never
                                // returns OK, so the force flag can only be set here.
                                if (iN > 1)
                                {
                                    AddressRemoveFrm oFrm = new AddressRemoveFrm();
                                    oFrm.Message = "Location already included. Do you want to delete location group?";
                                    result = oFrm.ShowDialog(this);
                                }
                                else
                                {
                                    result = MessageBox.Show(this, "Location already included. Do you want to delete location group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }
                                // OK comes only from AddressRemoveFrm; No skips this group and
                                // keeps it selected, and Cancel stops with the remaining groups
                                // untouched.
                                if (result == DialogResult.OK)
                                {
                                    bForceRemove = true;
                                    // OK is turned into Yes so that it goes through the same
                                    // delete path as a single Yes.
                                    result = DialogResult.Yes;
                                }
                                else if (result == DialogResult.No)
                                {
                                    // Skipping also skips the row removal at the end. The row
                                    // stays selected, and the lower indices still to be visited
                                    // are unchanged.
                                    continue;
                                }
                                else if (result == DialogResult.Cancel)
                                {
                                    // Stops the loop. Groups with higher indices have already been
                                    // deleted and stay deleted.
                                    break;
                                }
                            }
                            else
                            {
                                // After "apply to all", later in-use groups are treated as
                                // confirmed without showing a dialog.
                                result = DialogResult.Yes;
                            }

                            if (result == DialogResult.Yes)
                            {
                                if (item != null)
                                {
                                    // Builds the same filter IsLocationGroupInuse uses, so it
                                    // finds exactly the locations that made the group count as in
                                    // use.
                                    string sFilter = "(&(objectClass=apocLocation)(apatLocationGroupId=" + sLocGrpId + "))";
                                    // Each linked location has the group id removed first so no
                                    // location keeps pointing at a deleted group.
                                    ArrayList aLocList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_LOCATIONS);
                                    // Each location returned by the search loses the
                                    // apatLocationGroupId value equal to this group's id before
                                    // the group entry itself is deleted.
                                    for (int iLoc = 0; iLoc < aLocList.Count; iLoc++)
                                    {
                                        CLdapEntry oEntry = (CLdapEntry)aLocList[iLoc];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "apatLocationGroupId", sLocGrpId);
                                    }
                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                                }
                                else return;
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            // Groups that no location references are deleted straight away,
                            // covered by the first confirmation only.
                            if (item != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                            }
                            else return;
                        }
                        //update last modified date time.
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_LOCATIONS);

                        // Removing by index is valid only because iteration runs from the highest
                        // index down.
                        lvLocationGroup.SelectedItems[i].Remove();
                    }

                }
                catch (Exception ex)
                {
                    // Any directory failure stops the loop; groups already deleted stay removed
                    // from both the directory and the list.
                    MessageBox.Show(ex.Message);
                    // Deletions and row removals done before the failure are not rolled back.
                    Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole list from the directory through LoadLocationGroupList.
        /// </summary>
        private void miRefresh_Click(object sender, EventArgs e)
        {
            LoadLocationGroupList();
        }


        #endregion

        #region Utility......
        /// <summary>
        /// True when at least one location under the locations path references the id. The id is
        /// placed in the filter unescaped.
        /// </summary>
        private bool IsLocationGroupInuse(string sId)
        {
            try
            {
                // The search covers the locations path with searchAllDirectory, the same call the
                // delete loop uses to unlink the locations.
                string sFilter = "(&(objectClass=apocLocation)(apatLocationGroupId=" + sId + "))";
                ArrayList aList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_LOCATIONS);

                // One matching location is enough to count the group as in use.
                if (aList.Count > 0)
                {
                    return true;
                }

                return false;

            }
            catch (Exception ex)
            {
                // Errors reach the caller. In miDelete_Click they end the delete loop through its
                // catch.
                throw ex;
            }
        }


        #endregion	

        #endregion
    }
}
