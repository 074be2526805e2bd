/*
 * Lists park group entries read from the server's LDAP directory in a details list view and lets
 * the user add, open, delete and re-sort them. The server node passed to the constructor supplies
 * the directory connection, the user level and the owning form set, and every directory call goes
 * through it. Deletion first detaches the group from any address entries that reference it, then
 * deletes the group entry and updates the last-modified attribute. Any handler that fails shows
 * the message and passes it to Common.Main.TimeoutRestart together with the server node.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.comm;
using weltedex.share.control;
using weltedex.share;
using weltedex.ui.services.cm.feature.prop;

namespace weltedex.ui.services.cm.feature
{
	/// <summary>
	/// Summary description for ParkGroupFrm.
	/// </summary>
	public class ParkGroupFrm : ContentControl, IUserLevel
	{
        /// <summary>
        /// Direction of the last column-click sort, shared by all columns; it starts as None so
        /// that the first click sorts descending.
        /// </summary>
        private SortOrder m_oParkGroupSorting;
        /// <summary>
        /// Server node whose DS is cast to DServer for the user level and the Ldap directory
        /// access, and whose Forms is cast to DsForm when the form closes.
        /// </summary>
        private MenuNode m_oServerNode;
        private ColumnHeader chNo;
        private ColumnHeader chParkGroupName;
        private ColumnHeader chDescription;
        private ContextMenu cmParkGroup;
        private MenuItem miAdd;
        private MenuItem miRemove;
        /// <summary>
        /// Separator item in the context menu, since its text is "-".
        /// </summary>
        private MenuItem menuItem4;
        private MenuItem miProperties;
        private CListView lvParkGroup;
        private MenuItem miRefresh;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run before levelControl, because the designer code assigns the
		/// context menu that levelControl may take away again.
		/// </summary>
		public ParkGroupFrm(MenuNode oServerNode)
		{
            m_oServerNode = oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            initComponent();
            m_oParkGroupSorting = SortOrder.None;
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
            this.lvParkGroup = new CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chParkGroupName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmParkGroup = new System.Windows.Forms.ContextMenu();
            this.miAdd = new System.Windows.Forms.MenuItem();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lvParkGroup
            // 
            this.lvParkGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvParkGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chParkGroupName,
            this.chDescription});
            this.lvParkGroup.ContextMenu = this.cmParkGroup;
            this.lvParkGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvParkGroup.FullRowSelect = true;
            this.lvParkGroup.GridLines = true;
            this.lvParkGroup.Location = new System.Drawing.Point(0, 0);
            this.lvParkGroup.Name = "lvParkGroup";
            this.lvParkGroup.Size = new System.Drawing.Size(632, 437);
            this.lvParkGroup.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvParkGroup.TabIndex = 7;
            this.lvParkGroup.View = System.Windows.Forms.View.Details;
            this.lvParkGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvParkGroup_MouseDown);
            this.lvParkGroup.DoubleClick += new System.EventHandler(this.lvParkGroup_DoubleClick);
            this.lvParkGroup.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvParkGroup_ColumnClick);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chParkGroupName
            // 
            this.chParkGroupName.Text = "Park Group Name";
            this.chParkGroupName.Width = 200;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 300;
            // 
            // cmParkGroup
            // 
            this.cmParkGroup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdd,
            this.miRemove,
            this.menuItem4,
            this.miRefresh,
            this.miProperties});
            // 
            // miAdd
            // 
            this.miAdd.Index = 0;
            this.miAdd.Text = "Add Park Group";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miRemove
            // 
            this.miRemove.Index = 1;
            this.miRemove.Text = "Delete";
            this.miRemove.Click += new System.EventHandler(this.miRemove_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // miProperties
            // 
            this.miProperties.Index = 4;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 3;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // ParkGroupFrm
            // 
            this.ClientSize = new System.Drawing.Size(632, 437);
            this.Controls.Add(this.lvParkGroup);
            this.Controls.SetChildIndex(this.lvParkGroup, 0);
            this.Name = "ParkGroupFrm";
            this.Text = "Park Group";
            this.ResumeLayout(false);

        }
		#endregion



        private void initComponent()
        {
            this.Text = "Park Group";
        }

        /// <summary>
        /// Monitor-level users lose both kinds of context menu, so add, delete, refresh and
        /// properties are not offered from the menu; double-click still opens the properties dialog
        /// because it has no level check.
        /// </summary>
        public void levelControl()
        {            
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {                
                lvParkGroup.ContextMenu = null;
                lvParkGroup.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch with one row per cmocParkGroup entry under the park
        /// groups path. Each row has a 1-based number, the cn and the optional description, and it
        /// keeps the LDAP entry so that later handlers can read its DN.
        /// </summary>
        public void LoadParkGroupList()
        {
            try
            {
                lvParkGroup.Items.Clear();

                ArrayList oParkGroupList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocParkGroup)", Common.PATH_PARKGROUPS);
                // Rows are numbered in search order, so three results show as 1, 2 and 3 whatever
                // order the list view then sorts them into.
                for (int i = 0; i < oParkGroupList.Count; i++)
                {
                    CLdapEntry oParkGroup = (CLdapEntry)oParkGroupList[i];
                    String[] sItem = new String[3];
                    sItem[0] = (i + 1).ToString();
                    sItem[1] = ((CAttribute)oParkGroup.Attributes["cn"]).Value;

                    // Without a description attribute the third column stays null and the row
                    // shows an empty cell.
                    if (oParkGroup.Attributes.ContainsKey("description"))
                        sItem[2] = ((CAttribute)oParkGroup.Attributes["description"]).Value;

                    MnmItem oItem = new MnmItem(sItem,oParkGroup);
                    lvParkGroup.Items.Add(oItem);
                }
            }
            catch (NullReferenceException e)
            {
                // A NullReferenceException, for example from an entry with no cn, is only logged;
                // rows added before it stay in the list and the rest of the results are not shown.
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
            catch (Exception ex)
            {
                // Every other exception reaches the caller, such as miRefresh_Click, which reports
                // it.
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites the number column from nIndex to the end so that it counts 1, 2, 3 in the
        /// current display order; after two of five rows are deleted, calling it with 0 renumbers
        /// the remaining three as 1, 2 and 3.
        /// </summary>
        private void UpdateOrderNumber(int nIndex)
        {
            for (int i = nIndex; i < lvParkGroup.Items.Count; i++)
            {
                lvParkGroup.Items[i].Text = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Each click flips the direction stored from the previous click, even when a different
        /// column is clicked: Name sorts descending, and then No sorts ascending.
        /// </summary>
        private void lvParkGroup_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer myCompare = new ListViewItemComparer(e.Column);

            // If sort by 'No' column, then set value of bNumeric to true.
            if (e.Column == 0)
            {
                // The number column is compared as numbers, so 10 sorts after 9 rather than after
                // 1.
                myCompare.bNumeric = true;
            }

            // Perform the sort with these new sort options.
            switch (m_oParkGroupSorting)
            {
                case SortOrder.Ascending:
                case SortOrder.None:
                    myCompare.SortingType = SortOrder.Descending;
                    lvParkGroup.ListViewItemSorter = myCompare;
                    lvParkGroup.Sort();
                    m_oParkGroupSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    myCompare.SortingType = SortOrder.Ascending;
                    lvParkGroup.ListViewItemSorter = myCompare;
                    lvParkGroup.Sort();
                    m_oParkGroupSorting = SortOrder.Ascending;
                    break;
            }
        }

        /// <summary>
        /// With no row selected, SelectedItems[0] throws, and the catch block shows that error like
        /// any other.
        /// </summary>
        private void lvParkGroup_DoubleClick(object sender, EventArgs e)
        {            
            try
            {
                // Change the cursor to the WaitCursor while your form is initialized.
                this.Cursor = Cursors.WaitCursor;

                MnmItem oSelectedItem = (MnmItem)lvParkGroup.SelectedItems[0];
                ParkGroupPropertiesFrm oParkGroupPropertiesFrm = new ParkGroupPropertiesFrm(this, m_oServerNode, oSelectedItem.Entry.getDn());
                oParkGroupPropertiesFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                // Reset pointer cursor            
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A right-click on a row enables every menu item. A right-click on empty space disables
        /// Delete and Properties, which stay disabled until the next right-click on a row.
        /// </summary>
        private void lvParkGroup_MouseDown(object sender, MouseEventArgs e)
        {            
            if (e.Button == MouseButtons.Right)
            {
                MnmItem oCurrentItem = (MnmItem)lvParkGroup.GetItemAt(e.X, e.Y);
                if (oCurrentItem != null)
                {
                    for (int i = 0; i < cmParkGroup.MenuItems.Count; i++)
                    {
                        cmParkGroup.MenuItems[i].Enabled = true;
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
        /// Tells the server's DsForm to drop its park group form when this form closes, provided a
        /// server node was given.
        /// </summary>
        private void ParkGroupFrm_Closed(object sender, EventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveParkGroupFrm();
            }
        }

        /// <summary>
        /// Escapes the characters that have special meaning in an LDAP search filter as a backslash
        /// and two hex digits, so that a value such as "a(b*" becomes "a\28b\2a" and is matched
        /// literally. A null value is returned unchanged.
        /// </summary>
        private static String EscapeFilterValue(String sValue)
        {
            if (sValue == null)
                return sValue;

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

        /// <summary>
        /// A park group counts as in use when at least one cmocAddress entry under the phone number
        /// path has a cmatParkGroupId equal to the given id.
        /// </summary>
        private bool IsParkGroupInuse(String sId)
        {
            try
            {
                String sFilter;

                sFilter = "(&(cmatParkGroupId=" + EscapeFilterValue(sId) + ")(objectClass=cmocAddress))";

                ArrayList oParkGroupList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_PHONE_NUM);
                if (oParkGroupList.Count > 0)
                {
                    weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG,"IsParkGroupInuse(): address Inuse..");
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
        /// Opens the properties dialog without a DN and titled "Add Park Group".
        /// </summary>
        public void AddParkGroup()
        {
            try
            {
                // Change the cursor to the WaitCursor while your form is initialized.
                this.Cursor = Cursors.WaitCursor;
                ParkGroupPropertiesFrm oParkGroupPropertiesFrm = new ParkGroupPropertiesFrm(this, m_oServerNode);
                oParkGroupPropertiesFrm.Text = "Add Park Group";
                oParkGroupPropertiesFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                // Reset pointer cursor
                this.Cursor = Cursors.Default;
            }
        }

        private void miAdd_Click(object sender, EventArgs e)
        {        
            AddParkGroup();
        }

        /// <summary>
        /// Handles every selected row after a single confirmation, walking from the last selected
        /// row to the first so that removing SelectedItems[i] does not shift the rows still to be
        /// handled.
        /// </summary>
        private void miRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you want to delete this park group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Set once the user confirms deletion of in-use groups for all remaining rows;
                    // after that, later in-use groups are deleted without asking again.
                    bool bRemoveAll = false;

                    int nSelSize = lvParkGroup.SelectedItems.Count;

                    for (int i = (nSelSize - 1); i >= 0; i--)
                    {
                        MnmItem oItem = (MnmItem)lvParkGroup.SelectedItems[i];
                        System.Collections.Hashtable oList = ((DServer)m_oServerNode.DS).Ldap.getProperty(oItem.Entry.getDn());

                        // The group's cmatTag value is the id that address entries hold in
                        // cmatParkGroupId.
                        string id = ((CAttribute)oList["cmatTag"]).Value;
                        string name = ((CAttribute)oList["cn"]).Value;

                        if (IsParkGroupInuse(id))
                        {
                            DialogResult dlgRes;

                            if (!bRemoveAll)
                            {
                                // With several rows selected, AddressRemoveFrm can return OK to
                                // apply the answer to all rows; a single row gets a plain Yes/No
                                // box.
                                if (nSelSize > 1)
                                {
                                    AddressRemoveFrm frm = new AddressRemoveFrm();
                                    frm.Message = "Park group already included. Do you want to delete this park group?";
                                    dlgRes = frm.ShowDialog(this);
                                }
                                else dlgRes = MessageBox.Show(this, "Park group already included. Do you want to delete this park group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                // OK means delete this row and all later in-use rows; No skips
                                // only this row; Cancel stops the loop, but the rows deleted so
                                // far are still renumbered.
                                if (dlgRes == DialogResult.OK)
                                {
                                    bRemoveAll = true;
                                    dlgRes = DialogResult.Yes;
                                }
                                else
                                {
                                    if (dlgRes == DialogResult.No) continue;
                                    else if (dlgRes == DialogResult.Cancel) break;
                                }
                            }
                            else dlgRes = DialogResult.Yes;

                            if (dlgRes == DialogResult.Yes)
                            {
                                if (oItem != null)
                                {
                                    String sFilter = "(&(cmatParkGroupId=" + EscapeFilterValue(id) + ")(objectClass=cmocAddress))";

                                    ArrayList oParkGroupList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_PHONE_NUM);

                                    // Removes only this group's id from each referencing address,
                                    // so the address entries themselves are kept.
                                    for (int l = 0; l < oParkGroupList.Count; l++)
                                    {
                                        CLdapEntry oEntry = (CLdapEntry)oParkGroupList[l];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatParkGroupId", id);
                                    }

                                    // The address path's last-modified attribute is updated once
                                    // per group, and only if an address was changed.
                                    if (oParkGroupList.Count > 0)
                                    {
                                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
                                    }

                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                                }
                                else
                                    return;
                            }
                            else
                                return;
                        }
                        else
                        {
                            if (oItem != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                            }
                            else
                                return;
                        }

                        // Runs after each deleted group, before its row is removed from the list.
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_PARKGROUPS);

                        lvParkGroup.SelectedItems[i].Remove();
                    }

                    // Renumbers all remaining rows once the loop ends; the return statements above
                    // leave the method without renumbering.
                    UpdateOrderNumber(0);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                }
            }
        }

        /// <summary>
        /// Like a double-click, opens the properties dialog for the first selected row's DN.
        /// </summary>
        private void miProperties_Click(object sender, EventArgs e)
        {           
            try
            {
                // Change the cursor to the WaitCursor while your form is initialized.
                this.Cursor = Cursors.WaitCursor;

                MnmItem oSelectedItem = (MnmItem)lvParkGroup.SelectedItems[0];
                ParkGroupPropertiesFrm oParkGroupPropertiesFrm = new ParkGroupPropertiesFrm(this, m_oServerNode, oSelectedItem.Entry.getDn());
                oParkGroupPropertiesFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                // Reset pointer cursor            
                this.Cursor = Cursors.Default;                
            }
        }

        /// <summary>
        /// Gives other code direct access to the park group list view.
        /// </summary>
        public CListView GetListControl()
        {
            return lvParkGroup;
        }

        /// <summary>
        /// Reloads the whole list from the directory; this is the handler for the Refresh item and
        /// its F5 shortcut.
        /// </summary>
        private void miRefresh_Click(object sender, System.EventArgs e)
        {
            try
            {
                LoadParkGroupList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
        }

	}
}
