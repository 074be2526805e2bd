/*
 * Lists the recording preference entries in a server node's LDAP directory and lets the user add,
 * open, refresh and delete them from a context menu. loadPreference fills the list view with
 * numbered rows, each an MnmItem that keeps its LDAP entry so later handlers can reach its DN and
 * its apatTag. Add and Properties open RecordingPreferencePropertiesFrm as a modal dialog and pass
 * this control along. Delete first strips the preference's id from the recording groups and
 * profiles that reference it, then removes the entry and then its row. Users at monitor level get
 * no context menu.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.recording
{
	#region class RecordingServerClusterFrm
	/// <summary>
	/// Summary description for RecordingServerClusterFrm.
	/// </summary>
	public class RecordingServerClusterFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{
		/// <summary>
		/// Node giving the DServer (LDAP connection and user level) and the DsForm this control is
		/// registered in.
		/// </summary>
		private MenuNode		m_oServerNode;
		/// <summary>
		/// Direction of the last column sort, shared by all columns, so clicking a different column
		/// still flips the previous direction.
		/// </summary>
		private SortOrder		m_oSorting;
		private System.Windows.Forms.ContextMenuStrip cmsPreference;
		private System.Windows.Forms.ToolStripMenuItem miAddPreference;
		private System.Windows.Forms.ToolStripMenuItem miDelete;
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
		private System.Windows.Forms.ToolStripMenuItem miProperties;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private weltedex.share.control.CListView lvPreference;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.ComponentModel.IContainer components = null;

		public RecordingServerClusterFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			initComponent();

			// for sorting.
			m_oSorting = SortOrder.None;
			// The user level is checked once, at construction; a level change afterwards does not
			// update the menu.
			this.levelControl();
            this.loadPreference();
		}

		/// <summary>
		/// At monitor level both menu properties are cleared so a right-click shows nothing, but
		/// double-clicking a row still opens the properties dialog; other levels keep the
		/// designer's menu.
		/// </summary>
		public void levelControl()
		{
			if (((DServer) m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvPreference.ContextMenu = null;
				lvPreference.ContextMenuStrip = null;
			}
		}

		// clustering device preference structor
        public void loadPreference()
        {
            try
            {
                // clear list
                lvPreference.Items.Clear();

                // get information
                ArrayList arrPreferences = ((DServer) m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocPreference)", Common.PATH_RECORDING_PREFERENCE);
                // Rows are numbered 1 to n in search order; the number is for display only and is
                // not stored in the entry.
                for (int i = 0; i < arrPreferences.Count; ++i)
                {
                    CLdapEntry oEntry = (CLdapEntry) arrPreferences[i];

                    // name.
                    string sName = "";
                    // A missing cn or description leaves that cell empty instead of failing the
                    // row.
                    if (oEntry.Attributes.ContainsKey("cn")) // common name.
                    {
                        sName = ((CAttribute) oEntry.Attributes["cn"]).Value;
                    }

                    // description.
                    string sDescription = "";
                    if (oEntry.Attributes.ContainsKey("description")) // description.
                    {
                        sDescription = ((CAttribute) oEntry.Attributes["description"]).Value;
                    }

                    // add a list item.
                    string[] arrPstItem = new string[3];
                    arrPstItem[0] = (i + 1).ToString();
                    arrPstItem[1] = sName;
                    arrPstItem[2] = sDescription;
                    // The item keeps the entry so delete and properties can later read its DN and
                    // apatTag.
                    MnmItem item = new MnmItem(arrPstItem, oEntry);
                    lvPreference.Items.Add(item);
                }
            }
            catch (NullReferenceException ex)
            {
                Debug.println(ex.ToString());
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return;
        }

		#region EVENT HANDLER
		private void lvPreference_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer oSorter = new ListViewItemComparer(e.Column);

            // for number sorting.
            if (e.Column == 0)
            {
                // Column 0 holds the row numbers, so it is flagged for numeric comparison.
                oSorter.bNumeric = true;
            }

			// decide a sorting type.
			switch (m_oSorting)
			{
				// None and Ascending both lead to Descending, so the first click sorts descending
				// and later clicks alternate: None, then Descending, then Ascending, then
				// Descending.
				case	SortOrder.None:
				case	SortOrder.Ascending:
					oSorter.SortingType	= System.Windows.Forms.SortOrder.Descending;
					lvPreference.ListViewItemSorter = oSorter;
					lvPreference.Sort();
					m_oSorting = System.Windows.Forms.SortOrder.Descending;
					break;
				case	SortOrder.Descending:
					oSorter.SortingType	= System.Windows.Forms.SortOrder.Ascending;
					lvPreference.ListViewItemSorter = oSorter;
					lvPreference.Sort();
					m_oSorting = System.Windows.Forms.SortOrder.Ascending;
					break;
			}
		}

		/// <summary>
		/// Opens the properties dialog for the first selected row. This is also the Properties menu
		/// item's handler, so with nothing selected the indexing throws and the catch shows the
		/// message as a warning.
		/// </summary>
		private void lvPreference_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				MnmItem item = (MnmItem) lvPreference.SelectedItems[0];

				ui.services.recording.prop.RecordingPreferencePropertiesFrm fm = new ui.services.recording.prop.RecordingPreferencePropertiesFrm(this, m_oServerNode, item.Entry.getDn());
				fm.ShowDialog(this);
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// A right-click on empty space disables Delete and Properties, and a right-click on a row
		/// enables every menu item again; Add and Refresh are never disabled.
		/// </summary>
		private void lvPreference_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// context menu.
			if (e.Button == MouseButtons.Right)
			{
				MnmItem item = (MnmItem) lvPreference.GetItemAt(e.X, e.Y);

				if (item == null)
				{
					miDelete.Enabled = false;
					miProperties.Enabled = false;
				}
				else
				{
					for (int i = 0; i < cmsPreference.Items.Count; ++i)
						cmsPreference.Items[i].Enabled = true;
				}
			}
		}

		public ListView GetLvControl()
		{
			return lvPreference;
		}

		/// <summary>
		/// Tells the node's DsForm to drop this form; nothing happens when no node was given.
		/// </summary>
		private void RecordingServerClusterFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// set null to preference form in menunode's dsform.
			if (m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveRecordingPreferenceFrm();
			}
		
		}


		private void miAddPreference_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// The constructor without a DN opens the dialog for a new preference.
				ui.services.recording.prop.RecordingPreferencePropertiesFrm fm = new ui.services.recording.prop.RecordingPreferencePropertiesFrm(this, m_oServerNode);
				fm.ShowDialog(this);
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The loop runs once per row selected at the start but always takes SelectedItems[0],
		/// because each handled row leaves the selection, either by removal or by being deselected.
		/// Trace with three in-use rows selected: the first prompt uses AddressRemoveFrm. OK marks
		/// all remaining in-use rows as confirmed and deletes the three without asking again. No
		/// deselects that row and asks about the next. Cancel stops the loop and leaves the rest.
		/// </summary>
		private void miDelete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, "Do you want to delete preference?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{	
				try 
				{
					bool bDeleteInuseConfirm = false;

                    int listCntToDel = lvPreference.SelectedItems.Count;
                    for (int jj = listCntToDel - 1; 0 <= jj; jj--)
                    {
                        MnmItem item = (MnmItem)lvPreference.SelectedItems[0];
                        // apatTag is the id that groups and profiles reference through
                        // cmatPrefProfileId.
                        string sId = ((CAttribute)item.Entry.Attributes["apatTag"]).Value;
                        if (IsPreferenceInuse(sId))
                        {
                            DialogResult nResult;
                            if (false == bDeleteInuseConfirm)
                            {
                                // With several rows the AddressRemoveFrm answer can confirm all
                                // the rest through OK, while the single-row MessageBox gives only
                                // Yes or No and so covers just this row.
                                if (listCntToDel > 1)
                                {
                                    AddressRemoveFrm frm = new AddressRemoveFrm();
                                    frm.Message = "Preference already included. Do you want to delete recording server preference?";
                                    nResult = frm.ShowDialog(this);
                                }
                                else
                                    nResult = MessageBox.Show(this, "Preference already included. Do you want to delete recording server preferece?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                if (nResult == DialogResult.OK)
                                {
                                    bDeleteInuseConfirm = true;
                                    nResult = DialogResult.Yes;
                                }
                                else if (nResult == DialogResult.No)
                                {
                                    // Deselecting moves the next selected row to index 0 for the
                                    // following pass.
                                    item.Selected = false;
                                    continue;
                                }
                                else if (nResult == DialogResult.Cancel)
                                    break;
                            }
                            else
                                nResult = DialogResult.Yes;

                            // Any answer other than Yes that reaches here ends the whole deletion,
                            // leaving the remaining rows selected.
                            if (nResult == DialogResult.Yes)
                            {
                                if (item != null)
                                {
                                    // NpwGroup
                                    string filter = "(&(cmatPrefProfileId=" + EscapeFilterValue(sId) + ")(objectClass=recocRecordingGroup))";
                                    // References are removed before the entry itself, so no group
                                    // or profile is left pointing at a deleted preference.
                                    ArrayList arrGroup = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_RECORDING_GROUP);

                                    for (int i = 0; i < arrGroup.Count; ++i)
                                    {
                                        CLdapEntry srcEntry = (CLdapEntry)arrGroup[i];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(srcEntry.getDn(), "cmatPrefProfileId", sId);
                                    }

                                    // NpwProfile
                                    string filter2 = "(cmatPrefProfileId=" + EscapeFilterValue(sId) + ")";
                                    ArrayList arrProfile = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter2, Common.PATH_RECORDING_PROFILE);

                                    for (int i = 0; i < arrProfile.Count; ++i)
                                    {
                                        CLdapEntry srcEntry = (CLdapEntry)arrProfile[i];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(srcEntry.getDn(), "cmatPrefProfileId", sId);
                                    }

                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                                }
                                else
                                    return;
                            }
                            else
                                return;
                        }
                        else
                        {
                            // Remove on NPW
                            if (item != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                            }
                            else
                                return;
                        }
                        // Remove on CONSOLE
                        lvPreference.SelectedItems[0].Remove();
                    }
				}
				catch (Exception exception)
				{
					// The error is shown and then passed with the node to
					// Common.Main.TimeoutRestart; rows deleted before the failure are already
					// gone.
					MessageBox.Show(this, exception.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					Common.Main.TimeoutRestart(this.m_oServerNode, exception.Message);
				}		
			}
		}

		/// <summary>
		/// Returns true if any recording group or any profile under the profile path carries the
		/// id. Groups are checked first, so the profile search is skipped when a group matches.
		/// Errors reach the caller, which is miDelete_Click's catch.
		/// </summary>
		private bool IsPreferenceInuse(string sId)
		{
			try
			{
                string filter = "(&(cmatPrefProfileId=" + EscapeFilterValue(sId) + ")(objectClass=recocRecordingGroup))";
                ArrayList arrGroup = ((DServer) m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_RECORDING_GROUP);
				if (arrGroup.Count > 0)
					return true;

                string filter2 = "(cmatPrefProfileId=" + EscapeFilterValue(sId) + ")";
                ArrayList arrProfile = ((DServer) m_oServerNode.DS).Ldap.searchDirectory(filter2, Common.PATH_RECORDING_PROFILE);
				if (arrProfile.Count > 0)
					return true;

				return false;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		// escapes the special characters of an ldap filter value.
		private static string EscapeFilterValue(string sValue)
		{
			// Null is returned unchanged, and concatenating it into a filter yields an empty
			// value.
			if (sValue == null)
				return sValue;
			// The backslash is replaced first so the backslashes added by the later escapes are
			// not escaped again; for example a(b* becomes a\28b\2a.
			return sValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the list from the directory and renumbers the rows from 1.
			loadPreference();
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// The container owns the context menu strip created in InitializeComponent, so
					// disposing it releases the menu too.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmsPreference = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miAddPreference = new System.Windows.Forms.ToolStripMenuItem();
			this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.lvPreference = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmsPreference.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmsPreference
			// 
			this.cmsPreference.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.cmsPreference.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddPreference,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
			this.cmsPreference.Name = "cmsPsPreference";
			this.cmsPreference.Size = new System.Drawing.Size(159, 120);
			// 
			// miAddPreference
			// 
			this.miAddPreference.Name = "miAddPreference";
			this.miAddPreference.Size = new System.Drawing.Size(158, 22);
			this.miAddPreference.Text = "Add Preference";
			this.miAddPreference.Click += new System.EventHandler(this.miAddPreference_Click);
			// 
			// miDelete
			// 
			this.miDelete.Name = "miDelete";
			this.miDelete.Size = new System.Drawing.Size(158, 22);
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(155, 6);
			// 
			// miRefresh
			// 
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.Size = new System.Drawing.Size(158, 22);
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Size = new System.Drawing.Size(158, 22);
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.lvPreference_DoubleClick);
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
			this.lvPreference.Size = new System.Drawing.Size(599, 374);
			this.lvPreference.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvPreference.TabIndex = 8;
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
			// RecordingServerClusterFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lvPreference);
			this.Name = "RecordingServerClusterFrm";
			this.Size = new System.Drawing.Size(599, 400);
			this.Controls.SetChildIndex(this.lvPreference, 0);
			this.cmsPreference.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region ADD
		/// <summary>  
		/// 컨트롤들의 초기설정
		/// </summary>
		public void initComponent()
		{
			// Caption text for this control.
			this.Text		= "Recording Server Cluster";
		}
		#endregion
	}
	#endregion
}
