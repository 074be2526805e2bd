/*
 * Lists routing groups from LDAP and handles adding, editing and deleting them. Each load fetches
 * the trunk table once and turns every group's cmatTrunkList into trunk names for the Trunks
 * column. Deleting a group first finds the routing lists whose cmatRoutingGroupList mentions its
 * gid, works out each list's new value with RemoveGroupSegment, asks if any list would change, and
 * then writes those lists, deletes the group and renumbers the rows. Monitor-level users get no
 * context menu.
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
	/// Lists the routing groups (cmocRoutingGroup under Common.PATH_ROUTING_GROUP); add, delete and
	/// properties go through RoutingGroupPropertiesFrm. Deleting a group that routing lists still
	/// name in cmatRoutingGroupList ("gid=n&amp;..." segments joined by '/') drops that segment first.
	/// </summary>
	public class RoutingGroupFrm : ContentControl, IUserLevel
	{
		private SortOrder m_oSorting = SortOrder.None;
		private MenuNode m_oServerNode;
		private ColumnHeader chNo;
		private ColumnHeader chGroupName;
		private ColumnHeader chTrunk;
		private ColumnHeader chDescription;
		private ContextMenu cmRoutingGroup;
		private MenuItem miAdd;
		private MenuItem miRemove;
		private MenuItem menuItem4;
		private MenuItem miRefresh;
		private MenuItem miProperties;
		private CListView lvRoutingGroup;
		private System.ComponentModel.Container components = null;

		public RoutingGroupFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			this.Text = "Routing Group";
			levelControl();
			LoadRoutingGroupList();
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
			this.lvRoutingGroup = new CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chGroupName = new System.Windows.Forms.ColumnHeader();
			this.chTrunk = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmRoutingGroup = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvRoutingGroup
			// 
			this.lvRoutingGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvRoutingGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNo,
			this.chGroupName,
			this.chTrunk,
			this.chDescription});
			this.lvRoutingGroup.ContextMenu = this.cmRoutingGroup;
			this.lvRoutingGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRoutingGroup.FullRowSelect = true;
			this.lvRoutingGroup.GridLines = true;
			this.lvRoutingGroup.Location = new System.Drawing.Point(0, 0);
			this.lvRoutingGroup.Name = "lvRoutingGroup";
			this.lvRoutingGroup.Size = new System.Drawing.Size(632, 437);
			this.lvRoutingGroup.TabIndex = 7;
			this.lvRoutingGroup.View = System.Windows.Forms.View.Details;
			this.lvRoutingGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvRoutingGroup_MouseDown);
			this.lvRoutingGroup.DoubleClick += new System.EventHandler(this.miProperties_Click);
			this.lvRoutingGroup.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvRoutingGroup_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chGroupName
			// 
			this.chGroupName.Text = "Routing Group Name";
			this.chGroupName.Width = 180;
			// 
			// chTrunk
			// 
			this.chTrunk.Text = "Trunks";
			this.chTrunk.Width = 100;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 250;
			// 
			// cmRoutingGroup
			// 
			this.cmRoutingGroup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miAdd,
			this.miRemove,
			this.menuItem4,
			this.miRefresh,
			this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Routing Group";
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
			// RoutingGroupFrm
			// 
			this.ClientSize = new System.Drawing.Size(632, 437);
			this.Controls.Add(this.lvRoutingGroup);
			this.Controls.SetChildIndex(this.lvRoutingGroup, 0);
			this.Name = "RoutingGroupFrm";
			this.Text = "Routing Group";
			this.ResumeLayout(false);

		}
		#endregion

		public void levelControl()
		{
			// Only the menus are removed; double-clicking a row still opens the properties dialog.
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvRoutingGroup.ContextMenu = null;
				lvRoutingGroup.ContextMenuStrip = null;
			}
		}

		public void LoadRoutingGroupList()
		{
			lvRoutingGroup.Items.Clear();
			// Read once per load and shared by every row, instead of one lookup per group.
			Hashtable oTrunkHash = RoutingGroupPropertiesFrm.GetTrunkHash(((DServer)m_oServerNode.DS).Ldap);
			ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocRoutingGroup)", Common.PATH_ROUTING_GROUP);
			for (int i = 0; i < oList.Count; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oList[i];
				// Column 0 is a 1-based row number; missing attributes give empty cells.
				string[] sItem = { (i + 1).ToString(), "", "", "" };
				if (oEntry.Attributes.ContainsKey("cn")) sItem[1] = ((CAttribute)oEntry.Attributes["cn"]).Value;
				if (oEntry.Attributes.ContainsKey("cmatTrunkList")) sItem[2] = RoutingGroupPropertiesFrm.GetTrunkNames(oTrunkHash, ((CAttribute)oEntry.Attributes["cmatTrunkList"]).Value);
				if (oEntry.Attributes.ContainsKey("description")) sItem[3] = ((CAttribute)oEntry.Attributes["description"]).Value;
				lvRoutingGroup.Items.Add(new MnmItem(sItem, oEntry));
			}
		}

		public void AddRoutingGroup()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				RoutingGroupPropertiesFrm oFrm = new RoutingGroupPropertiesFrm(this, m_oServerNode);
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
			return lvRoutingGroup;
		}

		private void UpdateOrderNumber()
		{
			for (int i = 0; i < lvRoutingGroup.Items.Count; i++)
				lvRoutingGroup.Items[i].Text = (i + 1).ToString();
		}

		private void lvRoutingGroup_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewItemComparer oComparer = new ListViewItemComparer(e.Column);
			if (e.Column == 0)
				oComparer.bNumeric = true;
			// Starting from None the first click sorts descending, then each click flips the
			// order.
			m_oSorting = (m_oSorting == SortOrder.Descending) ? SortOrder.Ascending : SortOrder.Descending;
			oComparer.SortingType = m_oSorting;
			lvRoutingGroup.ListViewItemSorter = oComparer;
			lvRoutingGroup.Sort();
		}

		private void lvRoutingGroup_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// A right click on empty space disables the item commands.
				bool bOnItem = lvRoutingGroup.GetItemAt(e.X, e.Y) != null;
				miRemove.Enabled = bOnItem;
				miProperties.Enabled = bOnItem;
			}
		}

		private void miAdd_Click(object sender, EventArgs e)
		{
			AddRoutingGroup();
		}

		private void miProperties_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				MnmItem oItem = (MnmItem)lvRoutingGroup.SelectedItems[0];
				RoutingGroupPropertiesFrm oFrm = new RoutingGroupPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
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
			LoadRoutingGroupList();
		}

		/// <summary>
		/// Same flow as the other group lists: an in-use group asks (AddressRemoveFrm when several
		/// are selected: OK = yes to all, No = skip, Cancel = stop), then the routing lists lose the
		/// group's segment and the entry goes.
		/// </summary>
		private void miRemove_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, "Are you sure you want to delete this routing group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				bool bRemoveAll = false;
				int nSelSize = lvRoutingGroup.SelectedItems.Count;
				// Goes from the last selected item to the first, so removing item i never shifts
				// the indices still to be visited.
				for (int i = nSelSize - 1; i >= 0; i--)
				{
					MnmItem oItem = (MnmItem)lvRoutingGroup.SelectedItems[i];
					string sId = ((CAttribute)oItem.Entry.Attributes["cmatTag"]).Value;
					// This substring match also finds lists that only contain a longer id, such as
					// gid=10 for id 1; RemoveGroupSegment compares whole gids, so those lists come
					// back unchanged and are not counted.
					ArrayList oLists = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(cmatRoutingGroupList=*gid=" + Common.EscapeLdapFilterValue(sId) + "*)(objectClass=cmocRoutingList))", Common.PATH_ROUTING_LIST);
					ArrayList oUsers = new ArrayList();
					for (int j = 0; j < oLists.Count; j++)
					{
						CLdapEntry oList = (CLdapEntry)oLists[j];
						string sOld = ((CAttribute)oList.Attributes["cmatRoutingGroupList"]).Value;
						string sNew = RemoveGroupSegment(sOld, sId);
						if (sNew != sOld)
						{
							// Only the in-memory copy changes here; nothing is written until the
							// user has agreed.
							oList.Attributes["cmatRoutingGroupList"] = new CAttribute("cmatRoutingGroupList", sNew, false);
							oUsers.Add(oList);
						}
					}
					// An in-use group asks only while Yes to All has not been chosen; a group no
					// list mentions is deleted without this question.
					if (oUsers.Count > 0 && !bRemoveAll)
					{
						DialogResult dlgRes;
						if (nSelSize > 1)
						{
							AddressRemoveFrm frm = new AddressRemoveFrm();
							frm.Message = "Routing group already included. Do you want to delete this routing group?";
							dlgRes = frm.ShowDialog(this);
						}
						else dlgRes = MessageBox.Show(this, "Routing group already included. Do you want to delete this routing group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

						// OK sets bRemoveAll for all later groups; No skips this group, leaving
						// its lists unwritten; Cancel, also returned when the dialog is closed,
						// stops the loop and keeps the groups already deleted.
						if (dlgRes == DialogResult.OK) bRemoveAll = true;
						else if (dlgRes == DialogResult.No) continue;
						else if (dlgRes == DialogResult.Cancel) break;
					}
					for (int j = 0; j < oUsers.Count; j++)
					{
						CLdapEntry oList = (CLdapEntry)oUsers[j];
						Hashtable oHash = new Hashtable();
						string sNew = ((CAttribute)oList.Attributes["cmatRoutingGroupList"]).Value;
						// A list left with no segments loses the attribute instead of being given
						// an empty value.
						if (sNew.Length > 0)
							oHash.Add("cmatRoutingGroupList", new CAttribute("cmatRoutingGroupList", sNew, false));
						else
							oHash.Add("cmatRoutingGroupList", new CAttribute("cmatRoutingGroupList", LdapModificationType.amtDelete));
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oList.getDn(), oHash);
					}
					if (oUsers.Count > 0)
						Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ROUTING_LIST);

					((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
					// Runs after the entry is deleted, so the routing-group marker follows every
					// removal.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ROUTING_GROUP);
					lvRoutingGroup.SelectedItems[i].Remove();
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

		/// <summary>
		/// Drops every '/'-separated segment whose gid is sId, e.g. ("gid=1&amp;calling=2/gid=3", "1") gives "gid=3".
		/// </summary>
		public static string RemoveGroupSegment(string sGroupList, string sId)
		{
			StringBuilder sb = new StringBuilder();
			// Empty segments are skipped, so a value containing "//" comes back shorter even when
			// sId is absent.
			string[] arr = sGroupList.Split('/');
			for (int i = 0; i < arr.Length; i++)
			{
				if (arr[i].Length == 0)
					continue;
				CAttributeToken oToken = new CAttributeToken(arr[i]);
				// Segments without a gid key are kept; a match needs the whole gid to equal sId,
				// e.g. "gid=10" is kept for id "1".
				if (oToken.Name.ContainsKey("gid") && oToken.Name["gid"].ToString() == sId)
					continue;
				// A slash goes only between kept segments, so the result never starts or ends with
				// one.
				if (sb.Length > 0)
					sb.Append("/");
				sb.Append(arr[i]);
			}
			return sb.ToString();
		}
	}
}
