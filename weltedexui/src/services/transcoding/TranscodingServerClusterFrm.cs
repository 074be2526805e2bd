/*
 * Shows the transcoding server cluster entries stored in the directory as a sortable list and lets
 * the user add, open, refresh or delete them. The constructor stores the server node, builds the
 * controls, removes the context menu for monitor-level users and then loads the rows with an LDAP
 * search under the cluster path. Each row is an MnmItem that carries its CLdapEntry, so the
 * double-click, Properties and Delete handlers read the DN and attributes from the selected rows
 * instead of searching again. Before a cluster is deleted, the code checks whether any transcoding
 * profile refers to the cluster's apatTag value. If one does, it asks the user, then detaches
 * those profiles and removes the entry.
 */
namespace weltedex.ui.services.transcoding
{
    using weltedex.comm;
    using static weltedex.debug.DebugView;
    using weltedex.debug;
    using weltedex.ldap;
    using weltedex.share;
    using weltedex.share.control;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using weltedex.ui.services.transcoding.prop;

    public class TranscodingServerClusterFrm : weltedex.share.control.ContentControl, IUserLevel
    {
        private weltedex.share.control.CListView lvPreference;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDescription;
        /// <summary>
        /// Node of the server this list belongs to. Its DS is cast to DServer to reach the LDAP
        /// connection and the user level, and its Forms is cast to DsForm when the form closes.
        /// </summary>
        private MenuNode m_oServerNode;
		/// <summary>
		/// Sort direction of the last column click, flipped by lvPreference_ColumnClick. The
		/// constructor sets it to None even though the designer sets the list view to Ascending, so
		/// the first click always sorts descending.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oSorting;
        private ContextMenuStrip cmsPreference;
        private ToolStripMenuItem miAdd;
        private ToolStripMenuItem miDelete;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem miRefresh;
        private ToolStripMenuItem miProperties;
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer container, which owns the context menu strip created with it,
		/// before the base class disposes the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.lvPreference = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsPreference = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPreference.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvPreference
            // 
            this.lvPreference.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPreference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvPreference.ContextMenuStrip = this.cmsPreference;
            this.lvPreference.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreference.FullRowSelect = true;
            this.lvPreference.GridLines = true;
            this.lvPreference.IsSubItemNotChanged = false;
            this.lvPreference.Location = new System.Drawing.Point(0, 26);
            this.lvPreference.Name = "lvPreference";
            this.lvPreference.Size = new System.Drawing.Size(658, 441);
            this.lvPreference.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPreference.TabIndex = 9;
            this.lvPreference.UseCompatibleStateImageBehavior = false;
            this.lvPreference.View = System.Windows.Forms.View.Details;
            this.lvPreference.DoubleClick += new System.EventHandler(this.lvPreference_DoubleClick);
            this.lvPreference.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPreference_ColumnClick);
            this.lvPreference.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvPreference_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Cluster Name";
            this.chName.Width = 170;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 340;
            // 
            // cmsPreference
            // 
            this.cmsPreference.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmsPreference.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsPreference.Name = "cmsPsPreference";
            this.cmsPreference.Size = new System.Drawing.Size(246, 120);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new System.Drawing.Size(245, 22);
            this.miAdd.Text = "Add Transcoding Server Cluster";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(245, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(242, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(245, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(245, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.DoubleClick += new System.EventHandler(this.miProperties_DoubleClick);
            this.miProperties.Click += new System.EventHandler(this.lvPreference_DoubleClick);
            // 
            // TranscodingServerClusterFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvPreference);
            this.Name = "TranscodingServerClusterFrm";
            this.Controls.SetChildIndex(this.lvPreference, 0);
            this.cmsPreference.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public void initComponent()
        {
            this.Text = "Transcoding Server Cluster";
        }

		public TranscodingServerClusterFrm(MenuNode oServerNode)
		{
            // The node must be stored before levelControl and loadPreference run, because both
            // dereference it.
            m_oServerNode = oServerNode;

            InitializeComponent();
            initComponent();

            m_oSorting = System.Windows.Forms.SortOrder.None;

            // load preference
            levelControl();
			loadPreference();
		}

        /// <summary>
        /// For a monitor-level user both context menu properties are cleared, so right-clicking
        /// shows nothing and Add, Delete, Refresh and Properties cannot be reached. Double-clicking
        /// a row still opens the properties dialog. Any other level keeps the designer's menu.
        /// </summary>
        public void levelControl()
        {
            DServer d = (DServer)m_oServerNode.DS;
            if (d.Level == UserLevel.ulMonitor)
            {
                this.lvPreference.ContextMenu = null;
                this.lvPreference.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: it clears it, searches for apocPreference objects under
        /// the transcoding cluster path and adds one row per entry. A NullReferenceException is
        /// only logged. Any other exception is logged and also shown in an error box. In both cases
        /// the rows added before the failure stay in the list.
        /// </summary>
        public void loadPreference()
        {
            try
            {
                lvPreference.Items.Clear();

                // search preference
                IList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocPreference)", Common.PATH_TRANSCODING_CLUSTER);

                // Row numbers are 1-based positions in the search result, so the first entry gets
                // "1". They are set only at load time and are not renumbered after a sort or a
                // delete.
                for (int i = 0; i < oList.Count; ++i)
                {
                    CLdapEntry oEntry = (CLdapEntry)oList[i];

                    // get value
                    string sName = "";
                    string sDescription = "";

                    // A missing cn or description attribute leaves that cell as an empty string
                    // instead of failing the row.
                    if (oEntry.Attributes.ContainsKey("cn"))
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    if (oEntry.Attributes.ContainsKey("description"))
                        sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;

                    string[] szData = new string[] { (i + 1).ToString(), sName, sDescription };
                    // The entry is kept on the item so later handlers can get its DN and apatTag
                    // without another search.
                    MnmItem item = new MnmItem(szData, oEntry);

                    lvPreference.Items.Add(item);
                }
            }
            catch (System.NullReferenceException e)
            {
                DebugView.Debug.println(e.ToString());
                return;
            }
            catch (System.Exception E)
            {
                DebugView.Debug.println(E.ToString());
                MessageBox.Show(this, E.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Each click builds a new comparer for the clicked column and flips the direction stored
        /// in m_oSorting, whichever column was clicked before. Both None and Ascending lead to
        /// Descending, and Descending leads to Ascending.
        /// </summary>
        private void lvPreference_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {          
            ListViewItemComparer oCompare = new ListViewItemComparer(e.Column);

            // Column 0 holds the row numbers, and only that column gets bNumeric set.
            if (e.Column == 0)
            {
                oCompare.bNumeric = true;
            }

            switch (m_oSorting)
            {
                case SortOrder.Ascending:
                    oCompare.SortingType = System.Windows.Forms.SortOrder.Descending;
                    lvPreference.ListViewItemSorter = oCompare;
                    lvPreference.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    oCompare.SortingType = System.Windows.Forms.SortOrder.Ascending;
                    lvPreference.ListViewItemSorter = oCompare;
                    lvPreference.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Ascending;
                    break;
                case SortOrder.None:
                    oCompare.SortingType = System.Windows.Forms.SortOrder.Descending;
                    lvPreference.ListViewItemSorter = oCompare;
                    lvPreference.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Descending;
                    break;
            }
        }

        /// <summary>
        /// Also handles the Click of the Properties menu item. It takes the first selected row and
        /// opens the properties dialog modally for that row's DN. With nothing selected, indexing
        /// SelectedItems throws, and the message appears in a warning box. The finally block resets
        /// the wait cursor whether or not the dialog opened.
        /// </summary>
        private void lvPreference_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                MnmItem oItem = (MnmItem)lvPreference.SelectedItems[0];

                TranscodingServerClusterPropertiesFrm oForm = new TranscodingServerClusterPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
                oForm.ShowDialog(this);
            }
            catch (System.Exception E)
            {
                MessageBox.Show(this, E.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Right-clicking a row enables every menu entry. Right-clicking empty space disables only
        /// Delete and Properties, so Add and Refresh keep whatever state they had.
        /// </summary>
        private void lvPreference_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MnmItem oItem = (MnmItem)lvPreference.GetItemAt(e.X, e.Y);
                if (oItem != null)
                {
                    for (int i = 0; i < cmsPreference.Items.Count; ++i)
                    {
                        cmsPreference.Items[i].Enabled = true;
                    }
                }
                else
                {
                    miDelete.Enabled = false;
                    miProperties.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Returns the list view itself, so callers work on the same items that are shown.
        /// </summary>
        public System.Windows.Forms.ListView GetLvControl()
        {
            return this.lvPreference;
        }

        /// <summary>
        /// When the form closes, tells the owning DsForm to drop this form. This step is skipped if
        /// no server node was given.
        /// </summary>
        private void TranscodingServerClusterFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveTranscodingServerClusterFrm();
            }
        }

        /// <summary>
        /// Opens the properties dialog through the constructor that takes no DN. The list is not
        /// reloaded in this method.
        /// </summary>
        private void miAdd_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                TranscodingServerClusterPropertiesFrm oForm = new TranscodingServerClusterPropertiesFrm(this, m_oServerNode);
                oForm.ShowDialog(this);
            }
            catch (System.Exception E)
            {
                MessageBox.Show(this, E.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs only after the user confirms the first prompt. A selected cluster that no profile
        /// refers to is deleted at once. An in-use cluster brings up a second prompt, unless an
        /// earlier OK already answered for all of them. Any exception shows a warning and passes
        /// the node and message to TimeoutRestart.
        /// </summary>
        private void miDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to delete preference?", "Confirm",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Set when the user answers OK in the multi-row prompt. After that, later in-use
                // clusters are deleted without asking again.
                bool bContinue = false;
                try
                {
                    // Counted before any row is removed, so the choice of prompt depends on the
                    // original selection size, not on how many rows remain.
                    int nSelectedCount = lvPreference.SelectedItems.Count;
                    // Walks from the last selected row to the first, so removing a row from
                    // SelectedItems does not shift the indexes still to visit.
                    for (int i = lvPreference.SelectedItems.Count - 1; i >= 0; i--)
                    {
                        MnmItem item = (MnmItem)lvPreference.SelectedItems[i];
                        // apatTag is the id that profiles store in cmatPrefProfileId. Both
                        // IsPreferenceInuse and the detach step below search by it.
                        string sId = ((CAttribute)item.Entry.Attributes["apatTag"]).Value;
                        if (!IsPreferenceInuse(sId))
                        {
                            if (item != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            DialogResult ret;
                            if (bContinue == false)
                            {
                                // With several rows selected, AddressRemoveFrm is shown, and its
                                // OK answer applies to all remaining in-use rows. With a single
                                // row, a plain Yes/No box is used.
                                if (nSelectedCount > 1)
                                {
                                    // add the confirm two functions
                                    AddressRemoveFrm frm = new AddressRemoveFrm(); // init the after operate frm
                                    frm.Message = "Cluster already included. Do you want to delete Transcoding server cluster?";
                                    ret = frm.ShowDialog(this);
                                }
                                else
                                {
                                    ret = MessageBox.Show(this, "Cluster already included. Do you want to delete Transcoding server cluster?", "Confirm",
                                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                if (ret == System.Windows.Forms.DialogResult.OK)
                                {
                                    bContinue = true;
                                    ret = System.Windows.Forms.DialogResult.Yes;
                                }
                                else if (ret == System.Windows.Forms.DialogResult.No)
                                {
                                    // Skips this row without deleting it. Because continue
                                    // bypasses the Remove at the end of the loop, the row also
                                    // stays in the list.
                                    continue;
                                }
                                else if (ret == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    // Cancel stops the whole loop. Rows already handled stay
                                    // deleted, and the rest stay selected.
                                    break;
                                }
                            }
                            else
                            {
                                ret = System.Windows.Forms.DialogResult.Yes;
                            }

                            if (ret == System.Windows.Forms.DialogResult.Yes)
                            {
                                if (item != null)
                                {
                                    //delete pref_profile
                                    string sFilter = "(cmatPrefProfileId=" + sId + ")";
                                    IList lstProfileList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRANSCODING_PROFILE);
                                    for (int j = 0; j < lstProfileList.Count; j++)
                                    {
                                        CLdapEntry profile = (CLdapEntry)lstProfileList[j];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(profile.getDn(), "cmatPrefProfileId", sId);
                                    }
                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        // A row leaves the list only after its directory entry has been deleted.
                        // The break and continue paths skip this line, so the list matches the
                        // directory without a reload.
                        lvPreference.SelectedItems[i].Remove();
                    }
                }
                catch (System.Exception E)
                {
                    MessageBox.Show(this, E.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    Common.Main.TimeoutRestart(m_oServerNode, E.Message);
                }
            }
        }

        /// <summary>
        /// Returns true when at least one entry under the transcoding profile path has
        /// cmatPrefProfileId equal to sId. Search failures are thrown on to the handler in
        /// miDelete_Click.
        /// </summary>
        private bool IsPreferenceInuse(string sId)
        {
            try
            {
                string sFilter = "(cmatPrefProfileId=" + sId + ")";
                IList lstProfileList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRANSCODING_PROFILE);
                if(lstProfileList.Count>0)
                {
                    return (true);
                }
                return (false);
            }
            catch(Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// Reloads every row from the directory, which also renumbers the rows from 1.
        /// </summary>
        private void miRefresh_Click(object sender, EventArgs e)
        {
            this.loadPreference();
        }

        private void miProperties_DoubleClick(object sender, EventArgs e)
        {

        }

    }
}
