/*
 * Lists AAR groups from LDAP and handles adding, editing and deleting them. The list is loaded in
 * the constructor and on Refresh; add and properties open AARGroupPropertiesFrm with this form as
 * owner. Deletion asks first, then for each selected group removes its cmatTag value from every
 * address's cmatAARId, deletes the group entry, updates the last-modified markers and renumbers
 * the rows. Monitor-level users get no context menu.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.comm;
using weltedex.share.control;
using weltedex.share;
using weltedex.ui.services.cm.dialplan.prop;

namespace weltedex.ui.services.cm.dialplan
{
	/// <summary>
	/// Lists the AAR groups (cmocAAR under Common.PATH_AAR); add, delete and properties go through
	/// AARGroupPropertiesFrm. Deleting a group that addresses still name in cmatAARId strips that
	/// value from them first.
	/// </summary>
	public class AARGroupFrm : ContentControl, IUserLevel
	{
		private SortOrder m_oSorting = SortOrder.None;
		private MenuNode m_oServerNode;
		private ColumnHeader chNo;
		private ColumnHeader chGroupName;
		private ColumnHeader chPrefix;
		private ColumnHeader chDescription;
		private ContextMenu cmAARGroup;
		private MenuItem miAdd;
		private MenuItem miRemove;
		private MenuItem menuItem4;
		private MenuItem miRefresh;
		private MenuItem miProperties;
		private CListView lvAARGroup;
		private System.ComponentModel.Container components = null;

		public AARGroupFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			this.Text = "AAR Group";
			levelControl();
			LoadAARGroupList();
		}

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
		private void InitializeComponent()
		{
			this.lvAARGroup = new CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chGroupName = new System.Windows.Forms.ColumnHeader();
			this.chPrefix = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmAARGroup = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvAARGroup
			// 
			this.lvAARGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvAARGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNo,
			this.chGroupName,
			this.chPrefix,
			this.chDescription});
			this.lvAARGroup.ContextMenu = this.cmAARGroup;
			this.lvAARGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAARGroup.FullRowSelect = true;
			this.lvAARGroup.GridLines = true;
			this.lvAARGroup.Location = new System.Drawing.Point(0, 0);
			this.lvAARGroup.Name = "lvAARGroup";
			this.lvAARGroup.Size = new System.Drawing.Size(632, 437);
			this.lvAARGroup.TabIndex = 7;
			this.lvAARGroup.View = System.Windows.Forms.View.Details;
			this.lvAARGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvAARGroup_MouseDown);
			this.lvAARGroup.DoubleClick += new System.EventHandler(this.miProperties_Click);
			this.lvAARGroup.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvAARGroup_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chGroupName
			// 
			this.chGroupName.Text = "AAR Group Name";
			this.chGroupName.Width = 180;
			// 
			// chPrefix
			// 
			this.chPrefix.Text = "Prefix";
			this.chPrefix.Width = 100;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 250;
			// 
			// cmAARGroup
			// 
			this.cmAARGroup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miAdd,
			this.miRemove,
			this.menuItem4,
			this.miRefresh,
			this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add AAR Group";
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
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// AARGroupFrm
			// 
			this.ClientSize = new System.Drawing.Size(632, 437);
			this.Controls.Add(this.lvAARGroup);
			this.Controls.SetChildIndex(this.lvAARGroup, 0);
			this.Name = "AARGroupFrm";
			this.Text = "AAR Group";
			this.ResumeLayout(false);

		}
		#endregion

		public void levelControl()
		{
			// Only the menus are removed; double-clicking a row still opens the properties dialog.
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvAARGroup.ContextMenu = null;
				lvAARGroup.ContextMenuStrip = null;
			}
		}

		public void LoadAARGroupList()
		{
			lvAARGroup.Items.Clear();
			ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocAAR)", Common.PATH_AAR);
			for (int i = 0; i < oList.Count; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oList[i];
				// Column 0 is a 1-based row number, not a stored value; missing attributes give
				// empty cells.
				string[] sItem = { (i + 1).ToString(), "", "", "" };
				if (oEntry.Attributes.ContainsKey("cn")) sItem[1] = ((CAttribute)oEntry.Attributes["cn"]).Value;
				if (oEntry.Attributes.ContainsKey("cmatPrefix")) sItem[2] = ((CAttribute)oEntry.Attributes["cmatPrefix"]).Value;
				if (oEntry.Attributes.ContainsKey("description")) sItem[3] = ((CAttribute)oEntry.Attributes["description"]).Value;
				// MnmItem keeps the LDAP entry, so delete and properties can later read its DN and
				// cmatTag.
				lvAARGroup.Items.Add(new MnmItem(sItem, oEntry));
			}
		}

		public void AddAARGroup()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// The dialog gets this form as owner.
				AARGroupPropertiesFrm oFrm = new AARGroupPropertiesFrm(this, m_oServerNode);
				oFrm.ShowDialog(this);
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

		public ListView GetListControl()
		{
			return lvAARGroup;
		}

		private void UpdateOrderNumber()
		{
			for (int i = 0; i < lvAARGroup.Items.Count; i++)
				lvAARGroup.Items[i].Text = (i + 1).ToString();
		}

		private void lvAARGroup_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Column 0 holds numbers, so it is compared numerically, e.g. 10 after 9 rather than
			// after 1.
			ListViewItemComparer oComparer = new ListViewItemComparer(e.Column);
			if (e.Column == 0)
				oComparer.bNumeric = true;
			// Starting from None the first click sorts descending, then each click flips the
			// order; the row numbers move with their rows and are not renumbered.
			m_oSorting = (m_oSorting == SortOrder.Descending) ? SortOrder.Ascending : SortOrder.Descending;
			oComparer.SortingType = m_oSorting;
			lvAARGroup.ListViewItemSorter = oComparer;
			lvAARGroup.Sort();
		}

		private void lvAARGroup_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// A right click on empty space disables the item commands, so they only apply to a
				// row under the pointer.
				bool bOnItem = lvAARGroup.GetItemAt(e.X, e.Y) != null;
				miRemove.Enabled = bOnItem;
				miProperties.Enabled = bOnItem;
			}
		}

		private void miAdd_Click(object sender, EventArgs e)
		{
			AddAARGroup();
		}

		private void miProperties_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				MnmItem oItem = (MnmItem)lvAARGroup.SelectedItems[0];
				AARGroupPropertiesFrm oFrm = new AARGroupPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
				oFrm.ShowDialog(this);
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

		private void miRefresh_Click(object sender, EventArgs e)
		{
			LoadAARGroupList();
		}

		/// <summary>
		/// Same flow as the other group lists: an in-use group asks (AddressRemoveFrm when several
		/// are selected: OK = yes to all, No = skip, Cancel = stop), then the addresses lose the
		/// cmatAARId value and the entry goes.
		/// </summary>
		private void miRemove_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, "Are you sure you want to delete this AAR group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				bool bRemoveAll = false;
				int nSelSize = lvAARGroup.SelectedItems.Count;
				// Goes from the last selected item to the first, so removing item i never shifts
				// the indices still to be visited.
				for (int i = nSelSize - 1; i >= 0; i--)
				{
					MnmItem oItem = (MnmItem)lvAARGroup.SelectedItems[i];
					string sId = ((CAttribute)oItem.Entry.Attributes["cmatTag"]).Value;
					// Only addresses naming this group's cmatTag matter; the id is escaped before
					// it goes into the filter.
					ArrayList oAddresses = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(cmatAARId=" + Common.EscapeLdapFilterValue(sId) + ")(objectClass=cmocAddress))", Common.PATH_ADDRESSES);
					if (oAddresses.Count > 0 && !bRemoveAll)
					{
						DialogResult dlgRes;
						// One selected group asks Yes or No; several use AddressRemoveFrm, whose
						// OK answers all later in-use groups as well.
						if (nSelSize > 1)
						{
							AddressRemoveFrm frm = new AddressRemoveFrm();
							frm.Message = "AAR group already included. Do you want to delete this AAR group?";
							dlgRes = frm.ShowDialog(this);
						}
						else dlgRes = MessageBox.Show(this, "AAR group already included. Do you want to delete this AAR group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

						// Yes falls through and deletes; Cancel, also returned when the dialog is
						// closed, stops the loop and keeps the groups already deleted.
						if (dlgRes == DialogResult.OK) bRemoveAll = true;
						else if (dlgRes == DialogResult.No) continue;
						else if (dlgRes == DialogResult.Cancel) break;
					}
					for (int j = 0; j < oAddresses.Count; j++)
						((DServer)m_oServerNode.DS).Ldap.removeOneProperty(((CLdapEntry)oAddresses[j]).getDn(), "cmatAARId", sId);
					// The address marker is touched once per group, after all of its addresses are
					// changed.
					if (oAddresses.Count > 0)
						Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);

					((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_AAR);
					lvAARGroup.SelectedItems[i].Remove();
				}
				// Renumbers from 1 so the No. column has no gaps after removals.
				UpdateOrderNumber();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
