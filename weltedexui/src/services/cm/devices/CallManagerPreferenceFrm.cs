/*
 * Shows the call manager preference profiles read from the directory in a list, and lets the user
 * add, open, delete and re-sort them from a context menu. Each row is an MnmItem that keeps its
 * directory entry, and the open and delete handlers later read the DN and the cmatTag id from it.
 * Deleting looks for device pools that reference the id, removes that reference from each, deletes
 * the profile, updates a last-modified attribute and sends a notify path. The constructor does not
 * fill the list, so a caller must run LoadCmPreferenceList. Most failures show a message and pass
 * the server node to TimeoutRestart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.debug;

namespace weltedex.ui.services.cm.devices
{
	/// <summary>
	/// Summary description for CallManagerPreferenceFrm.
	/// </summary>
	public class CallManagerPreferenceFrm : ContentControl, IUserLevel
	{
		/// <summary>
		/// The DS of this node is cast to DServer to reach the Ldap connection and the user Level.
		/// The node is also handed to the properties dialogs and to TimeoutRestart.
		/// </summary>
		private MenuNode m_oServerNode;
		private CListView lvPreference;
		private ColumnHeader chNo;
		private ColumnHeader chName;
		private ColumnHeader chDescription;
		private ContextMenu cmPreference;
		private MenuItem miAdd;
		private MenuItem miRemove;
		private MenuItem menuItem3;
		private MenuItem miRefresh;
		private MenuItem miProperties;

		/// <summary>
		/// Holds the direction of the last sort. All columns share it, so a click on a new column
		/// flips whatever direction was used before.
		/// </summary>
		private SortOrder m_oSorting;
		private System.ComponentModel.Container components = null;

		public CallManagerPreferenceFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();

			// levelControl must come after InitializeComponent. If it ran first,
			// InitializeComponent would attach the context menu again.
			initComponent();
			levelControl();
			// Starting at None makes the first column click sort in descending order.
			m_oSorting = SortOrder.None;
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.lvPreference = new weltedex.share.control.CListView();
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
            // 
            // lvPreference
            // 
            this.lvPreference.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPreference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvPreference.ContextMenu = this.cmPreference;
            this.lvPreference.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreference.FullRowSelect = true;
            this.lvPreference.GridLines = true;
            this.lvPreference.Location = new System.Drawing.Point(0, 0);
            this.lvPreference.Name = "lvPreference";
            this.lvPreference.Size = new System.Drawing.Size(696, 485);
            this.lvPreference.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPreference.TabIndex = 6;
            this.lvPreference.View = System.Windows.Forms.View.Details;
            this.lvPreference.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvPreference_MouseDown);
            this.lvPreference.DoubleClick += new System.EventHandler(this.lvPreference_DoubleClick);
            this.lvPreference.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPreference_ColumnClick);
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
            // cmPreference
            // 
            this.cmPreference.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdd,
            this.miRemove,
            this.menuItem3,
            this.miRefresh,
            this.miProperties});
            // 
            // miAdd
            // 
            this.miAdd.Index = 0;
            this.miAdd.Text = "Add Call Manager Preference";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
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
            // 
            // miProperties
            // 
            this.miProperties.Index = 4;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvPreference_DoubleClick);
            // 
            // CallManagerPreferenceFrm
            // 
            this.ClientSize = new System.Drawing.Size(696, 485);
            this.Controls.Add(this.lvPreference);
            this.Controls.SetChildIndex(this.lvPreference, 0);
            this.Name = "CallManagerPreferenceFrm";
            this.Text = "Call Manager Preference";
            this.ResumeLayout(false);

		}
		#endregion

		#region initComponent
		private void initComponent()
		{
			this.Text = "Call Manager Preference";
		}
		#endregion

		#region levelControl
		public void levelControl()
		{
			// Monitor-level users lose both context menus, so they cannot add, delete or open
			// properties from the menu.
			if( ((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor )
			{
				lvPreference.ContextMenu = null;
				lvPreference.ContextMenuStrip = null;
			}
		}
		#endregion

		#region LoadCmPreferenceList
		public void LoadCmPreferenceList()
		{
			try
			{
				lvPreference.Items.Clear();

                // The search returns every cmocPrefProfile entry under the preference profiles
                // path.
                ArrayList al = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPrefProfile)", Common.PATH_PREFERENCE_PROFILES);
				for( int i = 0; i < al.Count; i++ )
				{
					CLdapEntry oEntry = (CLdapEntry)al[i];
					// When an entry has no cn or description attribute, that column shows an empty
					// string.
					string sName = "";
					string sDescription = "";
					if( oEntry.Attributes.ContainsKey("cn") )
						sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					if( oEntry.Attributes.ContainsKey("description") )
						sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;

					// The number column counts rows in load order starting at 1, so the third
					// entry shows "3".
					string[] saDetails = new string[]{ (i+1).ToString("0"), sName, sDescription };
					MnmItem oItem = new MnmItem( saDetails, oEntry );
					lvPreference.Items.Add( oItem );
				}				
			}
			catch( NullReferenceException ex )
			{
				// A NullReferenceException is only logged. Any other exception also shows a dialog
				// and calls TimeoutRestart.
				weltedex.debug.DebugView.Debug.println( ex.ToString() );
			}
			catch( Exception ex )
			{
				weltedex.debug.DebugView.Debug.println( ex.ToString() );
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Common.Main.TimeoutRestart( m_oServerNode, ex.Message );
			}
		}
		#endregion

		#region lvPreference_ColumnClick
		private void lvPreference_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewItemComparer oCompare = new ListViewItemComparer( e.Column );
			// Column 0 holds numbers, so it is compared numerically and "10" sorts after "9"
			// rather than before it.
			if( e.Column == 0 ) oCompare.bNumeric = true;

			// None or Ascending switches to Descending, and Descending switches to Ascending.
			switch( m_oSorting )
			{
				case SortOrder.None:
				case SortOrder.Ascending:
				{
					oCompare.SortingType = SortOrder.Descending;
					lvPreference.ListViewItemSorter = oCompare;
					lvPreference.Sort();
					m_oSorting = SortOrder.Descending;
				}	
					break;
				case SortOrder.Descending:
				{
					oCompare.SortingType = SortOrder.Ascending;
					lvPreference.ListViewItemSorter = oCompare;
					lvPreference.Sort();
					m_oSorting = SortOrder.Ascending;
				}
					break;
			}
		}
		#endregion

		#region lvPreference_DoubleClick
		private void lvPreference_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// With nothing selected, indexing SelectedItems throws. The catch below then shows
				// the message and calls TimeoutRestart.
				MnmItem oItem = (MnmItem)lvPreference.SelectedItems[0];

				// Opening the dialog with a DN edits an existing profile. AddCmPreference opens
				// the same dialog without a DN. The Properties menu item also runs this handler.
				prop.PreferenceProfilePropertiesFrm frm = new prop.PreferenceProfilePropertiesFrm( this, m_oServerNode, oItem.Entry.getDn() );
				frm.ShowDialog( this );
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				Common.Main.TimeoutRestart( m_oServerNode, ex.Message );
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion

		#region lvPreference_MouseDown
		private void lvPreference_MouseDown(object sender, MouseEventArgs e)
		{
			// A right-click on a row enables every menu item. A right-click on empty space
			// disables only Delete and Properties.
			if( e.Button == MouseButtons.Right )
			{
				MnmItem oItem = (MnmItem)lvPreference.GetItemAt(e.X, e.Y);
				if( oItem != null )
				{
					for( int i = 0; i < cmPreference.MenuItems.Count; i++ )
						cmPreference.MenuItems[i].Enabled = true;
				}
				else
				{
					miRemove.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}
		#endregion

		#region CallManagerPreferenceFrm_Closed
		private void CallManagerPreferenceFrm_Closed(object sender, System.EventArgs e)
		{
			// This only runs when a server node is set; it calls RemovePreferenceProfileFrm on the
			// node's Forms cast to DsForm.
			if( m_oServerNode!=null)
				((DsForm)m_oServerNode.Forms).RemovePreferenceProfileFrm();
		}
		#endregion

		#region AddCmPreference
		public void AddCmPreference()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				prop.PreferenceProfilePropertiesFrm frm = new prop.PreferenceProfilePropertiesFrm( this, m_oServerNode );
				frm.ShowDialog(this);
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				Common.Main.TimeoutRestart( m_oServerNode, ex.Message );
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion

		#region miAdd_Click
		private void miAdd_Click(object sender, System.EventArgs e)
		{
			AddCmPreference();
		}
		#endregion

		#region miRemove_Click
		private void miRemove_Click(object sender, System.EventArgs e)
		{
			// A single confirmation covers the whole selection before any per-item prompts.
			if( MessageBox.Show( this, "Do you want to delete preference?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
			{
				try
				{
					bool bConfirmAll = false;
					int iSelected = lvPreference.SelectedItems.Count;
					// The loop runs backwards because oItem.Remove() shrinks SelectedItems. Going
					// forward would skip items.
					for( int i = iSelected - 1; i >= 0; i-- )
					{
						MnmItem oItem = (MnmItem)lvPreference.SelectedItems[i];
					
						// The cmatTag value is the id used both for the device pool search and for
						// the notify path.
						string sId = ((CAttribute)oItem.Entry.Attributes["cmatTag"]).Value;

						DialogResult rResult;
						if(IsPreferenceInuse( sId ))
						{
							if( !bConfirmAll)
							{
								// With several items selected, AddressRemoveFrm is shown and its
								// OK means yes for this and every later in-use item. With one
								// item, a plain Yes/No box is shown.
								if(iSelected > 1)
								{
									AddressRemoveFrm oFrm = new AddressRemoveFrm();
									oFrm.Message = "Preference already included. Do you want to delete call manager preference?";
									rResult = oFrm.ShowDialog( this );
								}
								else
								{
									rResult = MessageBox.Show( this, "Preference already included. Do you want to delete call manager preferece?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question );
								}

								// OK sets bConfirmAll and counts as Yes. No skips only this item.
								// Cancel ends the loop, and profiles already deleted stay deleted.
								if( rResult == DialogResult.OK )
								{
									bConfirmAll = true;
									rResult = DialogResult.Yes;
								}
								else if( rResult == DialogResult.No )
									continue;
								else if( rResult == DialogResult.Cancel )
									break;
							}
							else
							{
								rResult = DialogResult.Yes;
							}

							if( rResult == DialogResult.Yes )
							{
								if( oItem != null )
								{
									// This uses the same filter as IsPreferenceInuse. Only this id
									// is removed from each pool's cmatPrefProfileId, and only then
									// is the profile entry deleted.
									string sFilter = "(&(cmatPrefProfileId="+EscapeLdapFilter(sId)+")(|(objectClass=cmocDevicePool)(objectClass=apocDevicePool)))";
									ArrayList al = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory( sFilter, Common.PATH_DEVICE_POOL );
									for( int j = 0; j < al.Count; j++ )
									{
										CLdapEntry oEntry = (CLdapEntry)al[j];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatPrefProfileId", sId);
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
							if( oItem != null )
							{
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
							}
							else
								return;
						}

                        // This runs after each profile is deleted: the last-modified attribute is
                        // updated, then the row is removed, then the notify is sent.
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_PREFERENCE_PROFILES);
						oItem.Remove();

						try
						{
							// A failed notify only shows a warning. The deletion stands and the
							// loop goes on.
							Common.SendCallManagerNotify( m_oServerNode, "/configure/call-manager/preference/update/"+sId );
						}
						catch( Exception ex )
						{
							MessageBox.Show( this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
						}
					}
				}
				catch( Exception ex )
				{
					// Any directory failure stops the remaining deletions. Items deleted before it
					// stay deleted.
					MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					Common.Main.TimeoutRestart( m_oServerNode, ex.Message );
				}
			}
		}
		#endregion

		#region IsPreferenceInuse
		/// <summary>
		/// Returns true when at least one cmocDevicePool or apocDevicePool under the device pool
		/// path lists this id in cmatPrefProfileId. Exceptions are rethrown to the caller.
		/// </summary>
		private bool IsPreferenceInuse( string sId )
		{
			try
			{
				string sFilter = "(&(cmatPrefProfileId="+EscapeLdapFilter(sId)+")(|(objectClass=cmocDevicePool)(objectClass=apocDevicePool)))";
				ArrayList al = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory( sFilter, Common.PATH_DEVICE_POOL );
				if( al.Count > 0 )
					return true;
				else
					return false;
			}
			catch( Exception ex )
			{
				throw ex;
			}
		}
		#endregion

		#region EscapeLdapFilter
		/// <summary>
		/// Turns the five filter-special characters into backslash hex escapes, so "a*b" becomes
		/// "a\2ab" and cannot act as a wildcard. A null value returns an empty string.
		/// </summary>
		private static string EscapeLdapFilter( string sValue )
		{
			if( sValue == null )
				return "";

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach( char c in sValue )
			{
				switch( c )
				{
					case '\\': sb.Append( "\\5c" ); break;
					case '*': sb.Append( "\\2a" ); break;
					case '(': sb.Append( "\\28" ); break;
					case ')': sb.Append( "\\29" ); break;
					case '\0': sb.Append( "\\00" ); break;
					default: sb.Append( c ); break;
				}
			}
			return sb.ToString();
		}
		#endregion

		#region miRefresh_Click
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadCmPreferenceList();
		}
		#endregion

		#region LVControl
		/// <summary>
		/// Gives callers direct access to the list view.
		/// </summary>
		public CListView GetLvControl()
		{
			return lvPreference;
		}
		#endregion
	}
}
