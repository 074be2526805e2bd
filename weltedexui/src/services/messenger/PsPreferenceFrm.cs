/*
 * Shows the presence server preference profiles stored in LDAP in a list view and lets the user
 * add, edit, delete and re-sort them. LoadPresenceServerPreferenceList fills the list, and each
 * row keeps its LDAP entry so the edit and delete handlers can read its DN and attributes. Delete
 * first strips the preference id from any presence group that references it, then deletes the
 * entry, and only then removes the row. Every LDAP call goes through the server node's DS cast to
 * DServer, and most failures end in a message box plus TimeoutRestart on that node.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using weltedex.ldap;
using weltedex.ui.services.messenger.prop;
using weltedex.comm;
using weltedex.debug;
using weltedex.share.control;

namespace weltedex.ui.services.messenger
{
	public class PsPreferenceFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{
		/// <summary>
		/// Server node used for everything: its DS gives the LDAP connection and user level, and
		/// its Forms holder is notified on close.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		/// <summary>
		/// A single sort direction shared by all columns, so the next click on any column flips
		/// whatever the last click set.
		/// </summary>
		private SortOrder m_oSorting;
		private weltedex.share.control.CListView lvPreference;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ContextMenuStrip cmsPsPreference;
		private System.Windows.Forms.ToolStripMenuItem miAddPresenceServerPreference;
		private ToolStripMenuItem miDelete;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem miRefresh;
		private ToolStripMenuItem miProperties;
		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run before levelControl, because levelControl touches
		/// lvPreference. The list is not loaded here; LoadPresenceServerPreferenceList fills it.
		/// </summary>
		public PsPreferenceFrm(weltedex.share.MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			this.initComponent();
			m_oSorting = SortOrder.None;
			this.levelControl();
		}
		public void levelControl() 
		{
			// Monitor-level users get no context menu at all, so they cannot add, delete, refresh
			// or open properties from the list.
			if ( ((weltedex.comm.DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor ) 
			{
				lvPreference.ContextMenu = null;
				lvPreference.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// The list is cleared before the search, so a repeated call rebuilds it rather than adding
		/// to it. The No. column is the 1-based position in the search result, and a missing cn or
		/// description shows as an empty cell.
		/// </summary>
		public void LoadPresenceServerPreferenceList() 
		{
			try 
			{
				ListViewItem item;
				lvPreference.Items.Clear();

				
				ArrayList arrayList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=msocPsPrefProfile)", Common.PATH_PS_PREFERENCE);		

				for (int i = 0; i < arrayList.Count; i++) 
				{
					CLdapEntry entry = (CLdapEntry) arrayList[i];
					
					string sName= "";
					string sDesc = ""; 

					if( entry.Attributes.ContainsKey( "cn" ))
						sName = ((CAttribute) entry.Attributes[ "cn" ]).Value ;
					if( entry.Attributes.ContainsKey( "description" ))
						sDesc = ((CAttribute) entry.Attributes[ "description" ]).Value;
					
					// Item create.
					item = new weltedex.share.MnmItem( new string[] {
						(i+1).ToString(),
						sName,
						sDesc 
					}, entry );

					lvPreference.Items.Add( item );
				}
			} 
			catch(System.NullReferenceException nullErr)
			{
				weltedex.debug.DebugView.Debug.println(nullErr.ToString());
			}
			catch(Exception err) 
			{
				DebugView.Debug.println(err.ToString());
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
			} 
		}

		/// <summary>
		/// Column 0 is compared as a number, so "10" sorts after "9" instead of before "2".
		/// Starting from None, the first click sorts Descending and each later click flips the
		/// direction.
		/// </summary>
		private void lvPreference_ColumnClick(object sender, ColumnClickEventArgs e) 
		{
			weltedex.comm.ListViewItemComparer cmp = new weltedex.comm.ListViewItemComparer( e.Column );
			if(e.Column == 0 ) cmp.bNumeric = true;

			switch( m_oSorting ) {
				case SortOrder.None :
				case SortOrder.Ascending :
					cmp.SortingType = SortOrder.Descending;
					lvPreference.ListViewItemSorter = cmp;
					lvPreference.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending : 
					cmp.SortingType = SortOrder.Ascending;
					lvPreference.ListViewItemSorter = cmp;
					lvPreference.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}
		
		/// <summary>
		/// Also serves as the Properties menu handler. It opens the editor for the first selected
		/// row's DN. With no selection the index throws, which ends in the catch below.
		/// </summary>
		private void lvPreference_DoubleClick(object sender, System.EventArgs e) 
		{
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				weltedex.share.MnmItem item = (weltedex.share.MnmItem) lvPreference.SelectedItems[0];

				PsPreferencePropertiesFrm frm = new PsPreferencePropertiesFrm(this,  m_oServerNode, item.Entry.getDn() );
				frm.ShowDialog(this);
			}
			catch(Exception err)
			{
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
			}
			finally 
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Right-clicking a row enables every menu item. Right-clicking blank space disables only
		/// Delete and Properties, and they stay disabled until a row is right-clicked again.
		/// </summary>
		private void lvPreference_MouseDown(object sender, MouseEventArgs e)
		{
			//  If the user right-clicks the ListView control, display the popup menu.
			if(e.Button == MouseButtons.Right)
			{
				// Determine if clicked item
				weltedex.share.MnmItem item = (weltedex.share.MnmItem) lvPreference.GetItemAt( e.X, e.Y );

				if(item != null) // clicked item 
				{
					for(int i=0; i< cmsPsPreference.Items.Count; i++)
						cmsPsPreference.Items[i].Enabled = true;
				} 
				else  // clicked just blank.
				{
					miDelete.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}


		public System.Windows.Forms.ListView GetLvControl()
		{
			return lvPreference;
		}
		/// <summary>
		/// Opens the properties dialog without a DN, which is how a new preference is created
		/// rather than an existing one edited.
		/// </summary>
		public void AddPsPreference()
		{
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				PsPreferencePropertiesFrm frm = new PsPreferencePropertiesFrm(this, m_oServerNode);
				frm.ShowDialog(this);
			}
			catch(Exception err)
			{
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
			}
			finally 
			{
				this.Cursor = Cursors.Default;
			}
		
		}

		private void miAddPresenceServerPreference_Click(object sender, System.EventArgs e)
		{
			AddPsPreference();
		}

		/// <summary>
		/// The loop runs once per originally selected row but always takes SelectedItems[0]. Each
		/// pass either removes that row or deselects it, so the next selected row moves to index 0.
		/// </summary>
		private void miDelete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, "Do you want to delete preference?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) 
			{
				try 
				{
					bool bNoButtonClicked = false;
					int nSelectedCount = lvPreference.SelectedItems.Count;
					int i;
					for (i = nSelectedCount - 1; i >= 0; i--)
					{
						weltedex.share.MnmItem tempItem = (weltedex.share.MnmItem) lvPreference.SelectedItems[0];
						// The msatTag value is the preference id that presence groups store in
						// msatPsPrefProfileId.
						string sPresenceGroupID = ((weltedex.ldap.CAttribute)tempItem.Entry.Attributes["msatTag"]).Value;
						if (IsPreferenceInuse(sPresenceGroupID))
						{
							DialogResult boolDelete;
							if (!bNoButtonClicked)
							{
								// With several rows selected, AddressRemoveFrm is shown instead of
								// a Yes/No box. Its OK result applies to this row and every later
								// in-use row.
								if (nSelectedCount > 1) // Selected item number Greate evely 2.
								{
									AddressRemoveFrm frmAdd = new AddressRemoveFrm();
									frmAdd.Message = "Preference already included. Do you want to delete presence server preference?";

									boolDelete = frmAdd.ShowDialog(this);
								}
								else // selected item number if one time.
								{
									boolDelete = MessageBox.Show(this, "Preference already included. Do you want to delete presence server preferece?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								}

								// OK sets bNoButtonClicked, so later in-use rows skip the prompt
								// and take the Yes path at the else branch below.
								if (boolDelete == DialogResult.OK)
								{
									bNoButtonClicked = true;
									boolDelete = DialogResult.Yes;
								}
								else if (boolDelete == DialogResult.No)
								{
									// Deselecting keeps this row out of index 0 for the next pass.
									// The continue skips the row removal at the end of the loop.
									tempItem.Selected = false;
									continue;
								}
								else if (boolDelete == DialogResult.Cancel)
								{
									// Cancel stops the loop. Rows already deleted stay deleted;
									// the rest stay selected.
									break;
								}
							}
							else
							{
								boolDelete = DialogResult.Yes;
							}

							if (boolDelete == DialogResult.Yes)
							{
								if (tempItem != null)
								{
									// Remove the preference reference from the presence groups
									string sFilter = "(&(msatPsPrefProfileId=" + EscapeLdapFilterValue(sPresenceGroupID) + ")(objectClass=msocPresGroup))";
									// Each referencing presence group loses this id before the
									// preference entry itself is deleted.
									ArrayList list = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_PRESENCE_GROUPS);
									for (int k = 0; k < list.Count; k++)
									{
										CLdapEntry entry = (CLdapEntry) list[k];
										((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(entry.getDn(), "msatPsPrefProfileId", sPresenceGroupID);
									}
					
									// Delete the selected preference LDAP entry
									((weltedex.comm.DServer)m_oServerNode.DS).Ldap.deleteEntry( tempItem.Entry.getDn() );	
								} else return;
							} else return;
						}
						else
						{
							if (tempItem != null)
							{
								((weltedex.comm.DServer)m_oServerNode.DS).Ldap.deleteEntry( tempItem.Entry.getDn() );
							} else return;
						}

						// LIstView에서 선택 지우기
						lvPreference.SelectedItems[0].Remove();
					}
				} 
				catch(Exception err) 
				{
					MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
				} 
			}
		}

		/// <summary>
		/// Uses the same presence-group filter as the delete path. Any group found means the
		/// preference is in use, and search errors propagate to the caller.
		/// </summary>
		private bool IsPreferenceInuse(string sId)
		{
			try
			{
				string sFilter = "(&(msatPsPrefProfileId=" + EscapeLdapFilterValue(sId) + ")(objectClass=msocPresGroup))";
				ArrayList list = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_PRESENCE_GROUPS);
				if (list.Count > 0)
					return true;

				return false;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Escapes the LDAP filter special characters as backslash plus hex, so "a*(b" becomes
		/// "a\2a\28b" and cannot change the filter's structure. A null input is returned as null.
		/// </summary>
		private static string EscapeLdapFilterValue(string sValue)
		{
			if (sValue == null)
				return sValue;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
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

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadPresenceServerPreferenceList();
		}

		/// <summary>
		/// Tells the server node's DsForm to drop its reference to this control.
		/// </summary>
		private void PsPreferenceFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_oServerNode != null)
			{
				((weltedex.comm.DsForm)m_oServerNode.Forms).RemovePsPreferenceFrm();
			}
		}
		#region Component Designer generated code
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

		/// <summary>
		/// The Properties item reuses lvPreference_DoubleClick, so double-clicking a row and
		/// choosing Properties open the same editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.lvPreference = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsPsPreference = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAddPresenceServerPreference = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPsPreference.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvPreference
            // 
            this.lvPreference.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPreference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvPreference.ContextMenuStrip = this.cmsPsPreference;
            this.lvPreference.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreference.FullRowSelect = true;
            this.lvPreference.GridLines = true;
            this.lvPreference.IsSubItemNotChanged = false;
            this.lvPreference.Location = new System.Drawing.Point(0, 26);
            this.lvPreference.Name = "lvPreference";
            this.lvPreference.Size = new System.Drawing.Size(596, 376);
            this.lvPreference.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPreference.TabIndex = 6;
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
            this.chName.Text = "Preference Name";
            this.chName.Width = 170;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 340;
            // 
            // cmsPsPreference
            // 
            this.cmsPsPreference.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmsPsPreference.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddPresenceServerPreference,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsPsPreference.Name = "cmsPsPreference";
            this.cmsPsPreference.Size = new System.Drawing.Size(252, 98);
            // 
            // miAddPresenceServerPreference
            // 
            this.miAddPresenceServerPreference.Name = "miAddPresenceServerPreference";
            this.miAddPresenceServerPreference.Size = new System.Drawing.Size(251, 22);
            this.miAddPresenceServerPreference.Text = "Add Presence Server Preference";
            this.miAddPresenceServerPreference.Click += new System.EventHandler(this.miAddPresenceServerPreference_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(251, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(248, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(251, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(251, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvPreference_DoubleClick);
            // 
            // PsPreferenceFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvPreference);
            this.Name = "PsPreferenceFrm";
            this.Size = new System.Drawing.Size(596, 402);
            this.Controls.SetChildIndex(this.lvPreference, 0);
            this.cmsPsPreference.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets the title text after the designer setup has run.
		/// </summary>
		private void initComponent()
		{
			this.Text = "Presence Server Preference"; 		
		}
	}
}
