/*
 * Shows the recording groups found in the server node's LDAP directory as a numbered list of name
 * and description, and manages them from a context menu. The constructor stores the server node,
 * builds the controls, applies the user level and then loads the list; Refresh reruns the same
 * load. Add and Properties open a properties dialog, and double-clicking a row also opens
 * Properties. When a group being deleted is still referenced by address entries, its id is first
 * removed from each of those entries and then the group entry is deleted. A single sort direction
 * flag, shared by all columns, flips on each column click.
 */
using System;
using System.Text;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ui.services.recording.prop;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.recording
{
	public class RecordingGroupFrm : ContentControl, IUserLevel
	{
		#region Variables

		#region System variables
		private ContextMenuStrip cmsGroup;
		private ToolStripMenuItem miAdd;
		private ToolStripMenuItem miDelete;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem miRefresh;
		private ToolStripMenuItem miProperties;
		private CListView lvGroup;
		private ColumnHeader chNo;
		private ColumnHeader chName;
		private ColumnHeader chDescription;

		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Private variables
		private MenuNode m_oServerNode = null;
		/// <summary>
		/// The direction of the last column sort, shared by all columns, so clicking a different
		/// column still flips the direction.
		/// </summary>
		private SortOrder m_oSorting = SortOrder.None;
				
		#endregion

		#endregion

		#region System codes

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.cmsGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.lvGroup = new weltedex.share.control.CListView();
            this.chNo = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chDescription = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.cmsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsGroup
            // 
            this.cmsGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmsGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsGroup.Name = "cmsPsPreference";
            this.cmsGroup.Size = new System.Drawing.Size(193, 98);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new System.Drawing.Size(192, 22);
            this.miAdd.Text = "Add Recording Group";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(192, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(189, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(192, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(192, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // lvGroup
            // 
            this.lvGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvGroup.ContextMenuStrip = this.cmsGroup;
            this.lvGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvGroup.FullRowSelect = true;
            this.lvGroup.GridLines = true;
            this.lvGroup.IsSubItemNotChanged = false;
            this.lvGroup.Location = new System.Drawing.Point(0, 26);
            this.lvGroup.Name = "lvGroup";
            this.lvGroup.Size = new System.Drawing.Size(616, 351);
            this.lvGroup.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvGroup.TabIndex = 10;
            this.lvGroup.UseCompatibleStateImageBehavior = false;
            this.lvGroup.View = System.Windows.Forms.View.Details;
            this.lvGroup.DoubleClick += new System.EventHandler(this.miProperties_Click);
            this.lvGroup.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvGroup_ColumnClick);
            this.lvGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvGroup_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Group Name";
            this.chName.Width = 200;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 300;
            // 
            // RecordingGroupFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lvGroup);
            this.Name = "RecordingGroupFrm";
            this.Size = new System.Drawing.Size(616, 377);
            this.Controls.SetChildIndex(this.lvGroup, 0);
            this.cmsGroup.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		public void initComponent()
		{
			this.Text = "Recording Group";
		}
		#endregion
		
		#region Constructors and Destructor

		/// <summary>
		/// the Default constructor of RecordingGroupFrm class
		/// </summary>
		public RecordingGroupFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();
			initComponent();
			
			m_oSorting = SortOrder.None;

			// Both calls read m_oServerNode.DS, so the node must be assigned first; a null node
			// makes levelControl throw out of the constructor.
			levelControl();
			loadRecordingGroups();
		}



		#endregion
		
		#region public Methods

		public void levelControl()
		{
			DServer doServer = (DServer) m_oServerNode.DS;
			// Monitor-level users lose the whole right-click menu, but double-click still opens
			// Properties.
			if (doServer.Level == UserLevel.ulMonitor) {
				lvGroup.ContextMenu = null;
				lvGroup.ContextMenuStrip = null;
			}
		}

		public void loadRecordingGroups()
		{
			try { 
				this.Cursor = Cursors.WaitCursor;

				// The list is cleared before the search, so if the search fails the list stays
				// empty behind the error box.
				lvGroup.Items.Clear(); 
				System.Collections.ArrayList results = (System.Collections.ArrayList)((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=recocRecordingGroup)", Common.PATH_RECORDING_GROUP);

				for (int i = 0; i < results.Count; i++) {
					CLdapEntry entry = (CLdapEntry)results[i];
					string sGroupName = "";
					string sDesc = "";

					if (entry.Attributes.ContainsKey("cn")) {
						sGroupName = ((CAttribute)entry.Attributes["cn"]).Value;
					}

					if (entry.Attributes.ContainsKey("description")) {
						sDesc = ((CAttribute)entry.Attributes["description"]).Value;
					}

					string[] sSubItem = new string[3];
					// No. is the 1-based position in the search result, so the third entry gets
					// "3"; it is renumbered on every reload.
					sSubItem[0] = (i + 1).ToString();
					sSubItem[1] = sGroupName;
					sSubItem[2] = sDesc;

					// The item keeps its LDAP entry so that delete and properties can read its
					// attributes and DN later.
					MnmItem item = new MnmItem(sSubItem, entry);
					lvGroup.Items.Add(item);
				}
			} catch (Exception ex) {
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		private void lvGroup_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewItemComparer oComparer = new ListViewItemComparer(e.Column);

			// Column 0 holds numbers as text, so numeric comparison is needed to put "10" after
			// "9" rather than after "1".
			if(e.Column == 0) {
				oComparer.bNumeric = true;
			}

			// From None or Ascending the next sort is Descending, and from Descending it is
			// Ascending, so repeated clicks alternate.
			switch (m_oSorting) {
				case SortOrder.None:
				case SortOrder.Ascending:
					oComparer.SortingType = SortOrder.Descending;
					lvGroup.ListViewItemSorter = oComparer;
					lvGroup.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oComparer.SortingType = SortOrder.Ascending;
					lvGroup.ListViewItemSorter = oComparer;
					lvGroup.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		private void lvGroup_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) {
				// Right-clicking a row enables every menu item. Right-clicking blank space
				// disables only Delete and Properties, which stay disabled until a row is
				// right-clicked again.
				MnmItem oItem = (MnmItem)lvGroup.GetItemAt(e.X, e.Y);
				if (oItem != null) {
					for (int i = 0; i < cmsGroup.Items.Count; i++) {
						cmsGroup.Items[i].Enabled = true;
					}
				} else {
					miDelete.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}

		public ListView GetLvControl()
		{
			return this.lvGroup;
		}

		private void RecordingGroupFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_oServerNode != null) {
				((DsForm)m_oServerNode.Forms).RemoveRecordingGroupFrm();
			}
		}

		#endregion

		#region Event Codes

		private void miAdd_Click(object sender, EventArgs e)
		{
			try {
				this.Cursor = Cursors.WaitCursor;
				RecordingGroupPropertiesFrm frmGroupProp = new RecordingGroupPropertiesFrm(this, m_oServerNode);
				frmGroupProp.ShowDialog(this);

			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		private void miDelete_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show(this, "Do you want to delete recording group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes) {
				try {
					bool bAllDelete = false;
					int iSelectedCount = lvGroup.SelectedItems.Count;
					// Walking the selection from last to first lets the item at index i be removed
					// without shifting the indexes still to visit.
					for (int i = iSelectedCount - 1; i >= 0; i--) { 
						MnmItem item = (MnmItem) lvGroup.SelectedItems[i];
						// The cmatTag value is the group id that address entries refer to; if it
						// is missing, the cast throws and the catch below ends the loop.
						string sId = ((CAttribute) item.Entry.Attributes["cmatTag"]).Value;

						if (this.IsBindRecordingGroup(sId)) {
							// With several rows selected, an OK from AddressRemoveFrm deletes this
							// group and every later bound group without asking again. No skips
							// only this row and Cancel stops the loop. With one row selected, the
							// Yes/No box can only delete or skip.
							if (!bAllDelete) {
								if (iSelectedCount > 1) {
									AddressRemoveFrm frm = new AddressRemoveFrm();
									frm.Message = "Group already included. Do you want to delete recording group?";
									result = frm.ShowDialog(this);
								} else {
									result = MessageBox.Show(this, "Group already included. Do you want to delete recording group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								}

								if (result == DialogResult.OK) {
									bAllDelete = true;
									result = DialogResult.Yes;
								} else if (result == DialogResult.No) {
									continue;
								} else if (result == DialogResult.Cancel) {
									break;
								}
							} else {
								result = DialogResult.Yes;
							}

							if (result == DialogResult.Yes) {
								if (item != null) {
									// Each address entry loses this group id before the group
									// entry itself is deleted, so no address is left pointing at a
									// missing group.
									string sFilter = "(&(recatRecordingGroupId=" + EscapeLdapFilterValue(sId) + ")(objectClass=cmocAddress))";
									System.Collections.ArrayList results = (System.Collections.ArrayList)((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_PHONE_NUM);
									for (int j = 0; j < results.Count; j++) {
										CLdapEntry entry = (CLdapEntry)results[j];
										((DServer)m_oServerNode.DS).Ldap.removeOneProperty(entry.getDn(), "recatRecordingGroupId", sId);
									}

									((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
								} else {
									return;
								}
							} else {
								return;
							}
						} else {
							if (item != null) {
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
							}
							else {
								return;
							}
						}

						// Only deleted rows reach this line, so skipped rows stay selected. An
						// exception stops the loop, and groups already deleted remain deleted.
						lvGroup.SelectedItems[i].Remove();
					}
				} catch (Exception ex) {
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			loadRecordingGroups();
		}

		private void miProperties_Click(object sender, EventArgs e)
		{
			try {
				this.Cursor = Cursors.WaitCursor;
				// With nothing selected, index 0 throws and the catch reports it.
				MnmItem oItem = (MnmItem)lvGroup.SelectedItems[0];

				// Unlike Add, the dialog gets the selected entry's DN.
				RecordingGroupPropertiesFrm frmGroupProp = new RecordingGroupPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
				frmGroupProp.ShowDialog(this);

			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		private bool IsBindRecordingGroup(string sId)
		{
			try {
				string sFilter = "(&(recatRecordingGroupId=" + EscapeLdapFilterValue(sId) + ")(objectClass=cmocAddress))";
				System.Collections.ArrayList results = (System.Collections.ArrayList)((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_PHONE_NUM);
				// One matching address entry is enough to count the group as bound.
				if (results.Count > 0) {
					return true;
				} else {
					return false;
				}
			} catch (Exception ex) {
				throw ex;
			}
		} 

		/// <summary>
		/// Replaces the filter's special characters with backslash-hex escapes, so "a*(b" becomes
		/// "a\2a\28b" and the id cannot change the filter's structure; null or empty input is
		/// returned unchanged.
		/// </summary>
		private static string EscapeLdapFilterValue(string sValue)
		{
			if (string.IsNullOrEmpty(sValue)) {
				return sValue;
			}

			StringBuilder sb = new StringBuilder(sValue.Length);
			foreach (char c in sValue) {
				switch (c) {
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

		#endregion
	}
}
