/*
 * Shows the cluster entries (objectClass umocMailCluster) found under the UMS preference base DN
 * in a list view, one row each with a running number, cn and optional description. The context
 * menu adds a cluster or opens the properties of the selected one, both through
 * UMSClusterPropertiesFrm; it also deletes the selected clusters and reloads the list. Deleting a
 * cluster first checks whether address pools or UMS profiles reference its umatTag through
 * cmatUMSClusterId. If they do, it asks for confirmation, strips those references and then deletes
 * the entry. The constructor must build the controls before it assigns the menu and applies
 * levelControl, and m_oSorting carries the sort direction from one column click to the next.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.services;

namespace weltedex.ui.ums.system
{
    public class UMSClusterFrm : ContentControl, IUserLevel
    {
        #region Variable Declaration
        private System.ComponentModel.IContainer components = null;
        private CListView lvUMSPref;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDescription;
        private System.Windows.Forms.ContextMenu cmPreference;
        private System.Windows.Forms.MenuItem miAdd;
        private System.Windows.Forms.MenuItem miRemove;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem miRefresh;
        private System.Windows.Forms.MenuItem miProperties;
        /// <summary>
        /// Server node behind this view: its DS, cast to DServer, supplies the Ldap connection and
        /// the user Level, and the node itself is passed to dialogs and to TimeoutRestart.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Direction applied by the last column click; it is shared by all columns rather than kept
        /// per column.
        /// </summary>
        private SortOrder m_oSorting;
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvUMSPref = new CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmPreference = new System.Windows.Forms.ContextMenu();
            this.miAdd = new System.Windows.Forms.MenuItem();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();

            this.lvUMSPref.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvUMSPref.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chNo, this.chName, this.chDescription });
            this.lvUMSPref.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvUMSPref.FullRowSelect = true;
            this.lvUMSPref.GridLines = true;
            this.lvUMSPref.Location = new System.Drawing.Point(0, 0);
            this.lvUMSPref.Name = "lvUMSPref";
            this.lvUMSPref.Size = new System.Drawing.Size(605, 334);
            this.lvUMSPref.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvUMSPref.TabIndex = 6;
            this.lvUMSPref.UseCompatibleStateImageBehavior = false;
            this.lvUMSPref.View = System.Windows.Forms.View.Details;
            this.lvUMSPref.DoubleClick += new System.EventHandler(this.lvUMSPref_DoubleClick);
            this.lvUMSPref.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvUMSPref_ColumnClick);
            this.lvUMSPref.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvUMSPref_MouseDown);
            //
            // chNo
            //
            this.chNo.Text = "No.";
            this.chNo.Width = 40;

            // chName
            //
            this.chName.Text = "Cluster Name";
            this.chName.Width = 170;

            // chDescription
            //
            this.chDescription.Text = "Description";
            this.chDescription.Width = 340;

            // cmPreference
            //
            this.cmPreference.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.miAdd, this.miRemove, this.menuItem3, this.miRefresh, this.miProperties });

            // miAdd
            //
            this.miAdd.Index = 0;
            this.miAdd.Text = "Add Unified Messaging Cluster";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);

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

            // miProperties
            //
            this.miProperties.Index = 4;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvUMSPref_DoubleClick);
            //
            // UMSClusterFrm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 334);
            this.Controls.Add(this.lvUMSPref);
            this.Controls.SetChildIndex(this.lvUMSPref, 0);
            this.Name = "UMSClusterFrm";
            this.Text = "Unified Messaging Server Cluster";
            this.ResumeLayout(false);
        }

        // InitComponent()
        private void initComponent()
        {
            this.Text = "Unified Messaging Server Cluster";
        } // InitComponent()
        #endregion

        #region Constructor 

        public UMSClusterFrm(MenuNode oServerNode)
        {
            // Must run first: cmPreference and lvUMSPref are created here, and the assignment and
            // levelControl below would otherwise see null fields.
            InitializeComponent(); // DO it 1st
            m_oServerNode = oServerNode;
            initComponent();
            // Starting at None makes the first header click behave as if the list were ascending,
            // so it sorts descending.
            m_oSorting = SortOrder.None;
            this.ContextMenu = cmPreference;
            // Runs after the menu assignment so a monitor-level user also loses the ContextMenu
            // just set.
            this.levelControl();
        }

        #endregion
        /// <summary>
        /// Monitor users lose both context menu kinds on the list view. The form-level ContextMenu
        /// set in the constructor is cleared as well.
        /// </summary>
        public void levelControl()
        {
            // 假如是 Monitor User, 取消所有的 popup menu
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                this.lvUMSPref.ContextMenu = null;
                this.lvUMSPref.ContextMenuStrip = null;
                this.ContextMenu = null;
            }
        }

        #region Public Methods
        public void LoadUMSPreferenceList()
        {
            try
            {
                string sName = "";
                string sDescription = "";

                // Cleared first so that a refresh replaces the rows instead of appending
                // duplicates.
                this.lvUMSPref.Items.Clear();

                // Rows follow the order in which searchDirectory returns entries; the running
                // number reflects that order, not any later sort.
                ArrayList arrEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=umocMailCluster)", Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE));

                for (int i = 0; i < arrEntries.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)arrEntries[i];
                    string[] subItems = new string[3];

                    // Reset for each entry so an entry without a description does not show the
                    // previous entry's text.
                    sDescription = "";

                    sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    if (oEntry.Attributes.ContainsKey("description"))
                    {
                        sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;
                    } // if
                    // Example: the third returned entry gets "3" in the No. column.
                    subItems[0] = (i + 1).ToString();
                    subItems[1] = sName;
                    subItems[2] = sDescription;
                    // The item keeps the whole LDAP entry, so later handlers can read its DN and
                    // umatTag without searching again.
                    MnmItem item = new MnmItem(subItems, oEntry);
                    this.lvUMSPref.Items.Add(item);
                } // for
            }
            catch (NullReferenceException ex)
            {
                // A NullReferenceException is only logged: the rows added so far stay in the list
                // and the user sees nothing.
                DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                DebugView.Debug.println(ex.ToString());
                // Any other failure is shown to the user and handed to TimeoutRestart with the
                // server node.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            } // catch
        } // LoadUMSPreferenceList
        #endregion

        #region Event Handler
        private void lvUMSPref_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            ListViewItemComparer sort = new ListViewItemComparer(e.Column);

            if (e.Column == 0)
            {
                // Column 0 holds the running number, so its comparer gets bNumeric set.
                sort.bNumeric = true;
            }

            // Toggles using the shared state. Example: clicking Name sorts it descending, and then
            // clicking Description sorts that column ascending.
            switch (this.m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    sort.SortingType = SortOrder.Descending;
                    this.lvUMSPref.ListViewItemSorter = sort;
                    this.lvUMSPref.Sort();
                    this.m_oSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    sort.SortingType = SortOrder.Ascending;
                    this.lvUMSPref.ListViewItemSorter = sort;
                    this.lvUMSPref.Sort();
                    this.m_oSorting = SortOrder.Ascending;
                    break;
            } // switch
        }

        private void lvUMSPref_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // With no selected row, indexing SelectedItems throws; the catch below then shows
                // the message and calls TimeoutRestart.
                MnmItem oItem = (MnmItem)lvUMSPref.SelectedItems[0];
                // Passing the selected entry's DN opens the dialog for that existing cluster; the
                // dialog is modal.
                prop.UMSClusterPropertiesFrm OFrm = new weltedex.ui.ums.system.prop.UMSClusterPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
                OFrm.ShowDialog(this);
            }
                catch (Exception oExcp)
                {
                    MessageBox.Show(this,
                        oExcp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Common.Main.TimeoutRestart(m_oServerNode, oExcp.Message);
                } // CATCH
                finally
                {
                    // In finally so the wait cursor is reset whether the dialog succeeds or
                    // throws.
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
        }

        private void lvUMSPref_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // GetItemAt returns null when the click lands on empty space rather than on a row.
                MnmItem oItem = (MnmItem)this.lvUMSPref.GetItemAt(e.X, e.Y);
                if (oItem != null)
                {
                    // Every menu entry, including the separator, is re-enabled when a row is under
                    // the pointer.
                    for (int i = 0; i < this.cmPreference.MenuItems.Count; i++)
                    {
                        this.cmPreference.MenuItems[i].Enabled = true;
                    } // for
                } // if
                else
                {
                    // Only Delete and Properties are disabled; Add and Refresh keep whatever state
                    // they had.
                    this.miRemove.Enabled = false;
                    this.miProperties.Enabled = false;
                } // else
            } // if
        }

        private void UMSPreferenceFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Tells the owning DsForm to drop this view, but only when a server node was given.
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveUMSClusterFrm();
            }
        }
        #endregion

        #region Context Menu Event Handler
        public void AddMsPreference()
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Calling the dialog without a DN opens it for a new cluster.
                prop.UMSClusterPropertiesFrm OFrm = new prop.UMSClusterPropertiesFrm(this, m_oServerNode);
                OFrm.ShowDialog(this);
            }
            catch (Exception oExcp)
            {
                MessageBox.Show(this,
                    oExcp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Common.Main.TimeoutRestart(m_oServerNode, oExcp.Message);
            } // CATCH
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void miAdd_Click(object sender, System.EventArgs e)
        {
            AddMsPreference();
        }

        private void miRemove_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(this,
                "Do you want to delete cluster?", "Confirm",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    bool bFlag = false;
                    // Captured before the loop because each pass removes or deselects one item,
                    // which shrinks SelectedItems.
                    int selectedCount = this.lvUMSPref.SelectedItems.Count;

                    // Runs selectedCount passes, and each pass handles SelectedItems[0]. Example:
                    // with three rows selected, the first row of the current selection is handled
                    // three times over as the rows are removed one by one.
                    for (int i = selectedCount - 1; i >= 0; i--)
                    {
                        #region Remove
                        MnmItem oItem = (MnmItem)lvUMSPref.SelectedItems[0];
                        // The umatTag value is the id that address pools and profiles store in
                        // cmatUMSClusterId.
                        string szUMSClusterId = ((CAttribute)oItem.Entry.Attributes["umatTag"]).Value;
                        if (this.IsPreferenceInuse(szUMSClusterId) == true)
                        {
                            DialogResult oAnswer;
                            // bFlag is set once the user answers OK in the multi-selection dialog;
                            // from then on, every in-use cluster is deleted without asking again.
                            if (bFlag == false)
                            {
                                // With several rows selected, AddressRemoveFrm is used, and its OK
                                // means "delete all in-use clusters"; a single row gets a plain
                                // Yes/No box.
                                if (selectedCount > 1)
                                {
                                    AddressRemoveFrm oFrm = new AddressRemoveFrm();
                                    oFrm.Message = "Cluster already included. Do you want to delete Unified Messaging Server cluster?";
                                    oAnswer = oFrm.ShowDialog(this);
                                }
                                else
                                {
                                    oAnswer = MessageBox.Show(this,
                                        "Cluster already included. Do you want to delete Unified Messaging Server cluster?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }
                                // OK becomes Yes and sets bFlag. No deselects the row so the next
                                // pass moves on to the following selected row. Cancel leaves the
                                // loop, and the remaining rows stay untouched.
                                if (oAnswer == DialogResult.OK)
                                {
                                    bFlag = true;
                                    oAnswer = DialogResult.Yes;
                                }
                                else if (oAnswer == DialogResult.No)
                                {
                                    oItem.Selected = false;
                                    continue;
                                }
                                else if (oAnswer == DialogResult.Cancel)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                oAnswer = DialogResult.Yes;
                            }

                            // Any other answer ends the whole operation, and clusters already
                            // deleted stay deleted.
                            if (oAnswer == DialogResult.Yes)
                            {
                                if (oItem != null)
                                {
                                    // The cluster id is removed from every address pool that
                                    // references it, then from every entry under the profiles
                                    // base, and only then is the cluster entry itself deleted.
                                    String sFilter = "(&(cmatUMSClusterId=" + EscapeFilterValue(szUMSClusterId) + ")(objectClass=cmocAddressPool))";
                                    ArrayList arrEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL));

                                    for (int j = 0; j < arrEntries.Count; j++)
                                    {
                                        CLdapEntry oEntry = (CLdapEntry)arrEntries[j];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatUMSClusterId", szUMSClusterId);
                                    }

                                    sFilter = "(cmatUMSClusterId=" + EscapeFilterValue(szUMSClusterId) + ")";
                                    arrEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_UMS_PROFILES));
                                    for (int j = 0; j < arrEntries.Count; j++)
                                    {
                                        CLdapEntry oEntry = (CLdapEntry)arrEntries[j];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatUMSClusterId", szUMSClusterId);
                                    }
                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                                } // if
                                else
                                {
                                    return;
                                }
                            } // if
                            else
                            {
                                return;
                            }
                        } // if
                        else
                        {
                            if (oItem != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                            } // if
                            else
                            {
                                return;
                            }
                        } // else

                        // Updates the last-modified attribute on the UMS preference base after
                        // each cluster is deleted.
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE));

                        // The row just deleted is still the first selected item, so it is taken
                        // out of the list here.
                        this.lvUMSPref.SelectedItems[0].Remove();
                        #endregion
                    } // for

                } // TRY
                catch (Exception oExcp)
                {
                    // An exception stops the loop; deletions already made in the directory remain.
                    MessageBox.Show(this,
                        oExcp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Common.Main.TimeoutRestart(m_oServerNode, oExcp.Message);
                } // CATCH
            } // if
        }

        /// <summary>
        /// Returns true as soon as any address pool, or any entry under the profiles base, carries
        /// this cluster id; address pools are checked first.
        /// </summary>
        private bool IsPreferenceInuse(string sId)
        {
            try
            {
                String sFilter = "(&(cmatUMSClusterId=" + EscapeFilterValue(sId) + ")(objectClass=cmocAddressPool))";
                ArrayList arrEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL));
                if (arrEntries.Count > 0)
                {
                    return true;
                }
                sFilter = "(cmatUMSClusterId=" + EscapeFilterValue(sId) + ")";
                arrEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_UMS_PROFILES));
                if (arrEntries.Count > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>
        /// Escapes LDAP filter special characters as backslash plus hex code. The backslash is
        /// replaced first so that the backslashes added by the later replacements are not escaped
        /// again. Example: a*(b becomes a\2a\28b. A null value is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string sValue)
        {
            if (sValue == null)
            {
                return sValue;
            }
            return sValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        private void miRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads the whole list from the directory and renumbers the rows from 1.
            LoadUMSPreferenceList();
        }
        #endregion

        public CListView GetLvControl()
        {
            // Gives callers direct access to the list view, for example to read its items or
            // selection.
            return this.lvUMSPref;
        } // GetLvControl()
    }
}
