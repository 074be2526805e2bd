/*
 * Shows every speed-button profile of one server node in a list view and lets the user delete or
 * reload them from a context menu. LoadSpeedButtonProfileList builds the rows from an LDAP search
 * and keeps each entry on its row, so the delete handler can later read that entry's msatTag and
 * DN. Deleting runs over the current selection, clears references from presence groups, then
 * removes the entry and renumbers the rows. A monitor-level user gets no context menu, and header
 * clicks re-sort the rows in place.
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

namespace weltedex.ui.services.messenger
{
	/// <summary>
	/// Lists the speed-button profiles (msocSpeedButtonProfile under Common.PATH_BUTTON_PROFILE,
	/// made by the messenger Excel import): name, the msatSpeedButtonInfo values joined by '/', and
	/// description. Deleting a profile that presence groups still name in msatSpeedButtonProfileId
	/// strips that value from them first.
	/// </summary>
	public class SpeedButtonProfileFrm : ContentControl, IUserLevel
	{
		/// <summary>
		/// Shared by all columns and flipped on every header click; starting from None, the first
		/// click sorts descending.
		/// </summary>
		private SortOrder m_oSorting = SortOrder.None;
		private MenuNode m_oServerNode;
		private ColumnHeader chNo;
		private ColumnHeader chName;
		private ColumnHeader chButtons;
		private ColumnHeader chDescription;
		private ContextMenu cmProfile;
		private MenuItem miRemove;
		private MenuItem menuItem4;
		private MenuItem miRefresh;
		private CListView lvProfile;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// levelControl and the load both use lvProfile, so they run after InitializeComponent; the
		/// node's DS must be a DServer or the casts in them throw.
		/// </summary>
		public SpeedButtonProfileFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			this.Text = "Speed Button Profile";
			levelControl();
			LoadSpeedButtonProfileList();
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
			this.lvProfile = new CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chButtons = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmProfile = new System.Windows.Forms.ContextMenu();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvProfile
			// 
			this.lvProfile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvProfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNo,
			this.chName,
			this.chButtons,
			this.chDescription});
			this.lvProfile.ContextMenu = this.cmProfile;
			this.lvProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvProfile.FullRowSelect = true;
			this.lvProfile.GridLines = true;
			this.lvProfile.Location = new System.Drawing.Point(0, 0);
			this.lvProfile.Name = "lvProfile";
			this.lvProfile.Size = new System.Drawing.Size(632, 437);
			this.lvProfile.TabIndex = 7;
			this.lvProfile.View = System.Windows.Forms.View.Details;
			this.lvProfile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvProfile_MouseDown);
			this.lvProfile.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvProfile_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chName
			// 
			this.chName.Text = "Profile Name";
			this.chName.Width = 180;
			// 
			// chButtons
			// 
			this.chButtons.Text = "Speed Buttons";
			this.chButtons.Width = 100;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 250;
			// 
			// cmProfile
			// 
			this.cmProfile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miRemove,
			this.menuItem4,
			this.miRefresh});
			// 
			// miRemove
			// 
			this.miRemove.Index = 0;
			this.miRemove.Text = "Delete";
			this.miRemove.Click += new System.EventHandler(this.miRemove_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "-";
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 2;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// SpeedButtonProfileFrm
			// 
			this.ClientSize = new System.Drawing.Size(632, 437);
			this.Controls.Add(this.lvProfile);
			this.Controls.SetChildIndex(this.lvProfile, 0);
			this.Name = "SpeedButtonProfileFrm";
			this.Text = "Speed Button Profile";
			this.ResumeLayout(false);

		}
		#endregion

		public void levelControl()
		{
			// Only the monitor level loses the menu, which leaves that user with no right-click
			// Delete or Refresh.
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvProfile.ContextMenu = null;
				lvProfile.ContextMenuStrip = null;
			}
		}

		public void LoadSpeedButtonProfileList()
		{
			// Rows are rebuilt from scratch, so numbering restarts at 1 in the order the search
			// returns entries.
			lvProfile.Items.Clear();
			ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=msocSpeedButtonProfile)", Common.PATH_BUTTON_PROFILE);
			for (int i = 0; i < oList.Count; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oList[i];
				// A missing cn or description leaves an empty cell rather than skipping the entry.
				string[] sItem = { (i + 1).ToString(), "", "", "" };
				if (oEntry.Attributes.ContainsKey("cn")) sItem[1] = ((CAttribute)oEntry.Attributes["cn"]).Value;
				// The attribute is multi-valued: values A, B and C show as A/B/C.
				if (oEntry.Attributes.ContainsKey("msatSpeedButtonInfo"))
					sItem[2] = String.Join("/", (string[])((CAttribute)oEntry.Attributes["msatSpeedButtonInfo"]).getValues().ToArray(typeof(string)));
				if (oEntry.Attributes.ContainsKey("description")) sItem[3] = ((CAttribute)oEntry.Attributes["description"]).Value;
				// The row keeps oEntry so miRemove_Click can read msatTag and the DN from it.
				lvProfile.Items.Add(new MnmItem(sItem, oEntry));
			}
		}

		public ListView GetListControl()
		{
			return lvProfile;
		}

		/// <summary>
		/// Closes gaps in the No. column after deletions: rows 1, 2, 3 with row 2 deleted become 1,
		/// 2.
		/// </summary>
		private void UpdateOrderNumber()
		{
			for (int i = 0; i < lvProfile.Items.Count; i++)
				lvProfile.Items[i].Text = (i + 1).ToString();
		}

		private void lvProfile_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Column 0 holds numbers as text, so it is compared numerically to keep 10 after 9.
			ListViewItemComparer oComparer = new ListViewItemComparer(e.Column);
			if (e.Column == 0)
				oComparer.bNumeric = true;
			m_oSorting = (m_oSorting == SortOrder.Descending) ? SortOrder.Ascending : SortOrder.Descending;
			oComparer.SortingType = m_oSorting;
			lvProfile.ListViewItemSorter = oComparer;
			lvProfile.Sort();
		}

		private void lvProfile_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Delete is offered only when the right-click lands on a row, but it then acts on
				// the whole selection, not just the clicked row.
				miRemove.Enabled = lvProfile.GetItemAt(e.X, e.Y) != null;
			}
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			LoadSpeedButtonProfileList();
		}

		/// <summary>
		/// Same flow as the other profile lists: an in-use profile asks (AddressRemoveFrm when
		/// several are selected: OK = yes to all, No = skip, Cancel = stop), then the presence
		/// groups lose the msatSpeedButtonProfileId value and the entry goes.
		/// </summary>
		private void miRemove_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, "Are you sure you want to delete this speed button profile?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				bool bRemoveAll = false;
				int nSelSize = lvProfile.SelectedItems.Count;
				// Walks the selection backwards so removing row i leaves the indexes still to be
				// visited unchanged.
				for (int i = nSelSize - 1; i >= 0; i--)
				{
					MnmItem oItem = (MnmItem)lvProfile.SelectedItems[i];
					string sId = ((CAttribute)oItem.Entry.Attributes["msatTag"]).Value;
					// Escaping sId keeps characters such as parentheses or '*' from changing the
					// filter's meaning.
					ArrayList oGroups = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(msatSpeedButtonProfileId=" + Common.EscapeLdapFilterValue(sId) + ")(objectClass=msocPresGroup))", Common.PATH_PRESENCE_GROUPS);
					// Once bRemoveAll is set, later in-use profiles are deleted without asking; a
					// profile no group names is never asked about.
					if (oGroups.Count > 0 && !bRemoveAll)
					{
						DialogResult dlgRes;
						if (nSelSize > 1)
						{
							AddressRemoveFrm frm = new AddressRemoveFrm();
							frm.Message = "Profile already included. Do you want to delete speed button profile?";
							dlgRes = frm.ShowDialog(this);
						}
						else dlgRes = MessageBox.Show(this, "Profile already included. Do you want to delete speed button profile?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

						// Any other result, such as Yes from the single-item box, falls through to
						// the delete below; Cancel keeps the profiles already deleted in this
						// loop.
						if (dlgRes == DialogResult.OK) bRemoveAll = true;
						else if (dlgRes == DialogResult.No) continue;
						else if (dlgRes == DialogResult.Cancel) break;
					}
					// References are stripped before the entry is deleted, so no group is left
					// naming a profile that no longer exists.
					for (int j = 0; j < oGroups.Count; j++)
						((DServer)m_oServerNode.DS).Ldap.removeOneProperty(((CLdapEntry)oGroups[j]).getDn(), "msatSpeedButtonProfileId", sId);

					((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
					lvProfile.SelectedItems[i].Remove();
				}
				// Also runs after a break, because the rows removed so far are already gone from
				// the list.
				UpdateOrderNumber();
			}
			catch (Exception ex)
			{
				// Any failure stops the loop where it is and skips renumbering; the message also
				// goes to Common.Main.TimeoutRestart along with this server node.
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
