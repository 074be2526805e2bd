/*
 * Shows LDAP directory entries under a fixed root DN in a list view and lets the user browse, add,
 * edit and delete them through one server node's LDAP connection. LoadCommonDirectoryList clears
 * and refills the list for one DN and records that DN in m_sCurrentDn, which Refresh, the Add and
 * Properties dialogs and parent navigation all reuse. Double-clicking a type 1 entry descends into
 * it, while the "..." row or Backspace climbs to the parent DN. Delete removes the selected
 * entries and then updates a modification attribute on the root, and column clicks flip one shared
 * sort direction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.messenger
{
	public class PublicCommonDirectoryFrm : ContentControl, IUserLevel
	{
		/// <summary>
		/// Starts as SortOrder.None, so the first column click sorts descending.
		/// </summary>
		private SortOrder m_oSorting;
		private MenuItem miAddUser;
		private MenuItem miAddOrg;
		private MenuItem menuItem3;
		private MenuItem miDelete;
		private MenuItem miProperties;
		private MenuItem miRefresh;
		private ContextMenu cmMenu;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chUserType;
		private System.Windows.Forms.ColumnHeader chDescription;
		private CListView lvPublicCommonDir;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Supplies the DServer, cast from DS, that provides both the LDAP connection and the user
		/// level checked in levelControl.
		/// </summary>
		private MenuNode m_oServerNode = null;

		/// <summary>
		/// The DN whose children are currently listed; it is passed to the Add dialogs as the
		/// parent for new entries.
		/// </summary>
		private string m_sCurrentDn = "";

		public PublicCommonDirectoryFrm ( MenuNode oServerNode )
		{
			m_oServerNode = oServerNode;			

			InitializeComponent ();
			initComponent ();

			// The list opens at the root, so no "..." row is shown at first.
			LoadCommonDirectoryList ( Common.PATH_MESSENGER_OUT_COMMON );
			
			levelControl ();			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PublicCommonDirectoryFrm));
			this.cmMenu = new System.Windows.Forms.ContextMenu();
			this.miAddUser = new System.Windows.Forms.MenuItem();
			this.miAddOrg = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.lvPublicCommonDir = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chUserType = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// cmMenu
			// 
			this.cmMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miAddUser,
																				   this.miAddOrg,
																				   this.menuItem3,
																				   this.miRefresh,
																				   this.miDelete,
																				   this.miProperties});
			// 
			// miAddUser
			// 
			this.miAddUser.Index = 0;
			this.miAddUser.Text = "Add User";
			this.miAddUser.Click += new System.EventHandler(this.miAddUser_Click);
			// 
			// miAddOrg
			// 
			this.miAddOrg.Index = 1;
			this.miAddOrg.Text = "Add Organization";
			this.miAddOrg.Click += new System.EventHandler(this.miAddOrg_Click);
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
			// miDelete
			// 
			this.miDelete.Index = 4;
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miProperties
			// 
			this.miProperties.Index = 5;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// imgList
			// 
			this.imgList.ImageSize = new System.Drawing.Size(16, 16);
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lvPublicCommonDir
			// 
			this.lvPublicCommonDir.AllowDrop = true;
			this.lvPublicCommonDir.BackColor = System.Drawing.SystemColors.Window;
			this.lvPublicCommonDir.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvPublicCommonDir.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.chName,
																								this.chUserType,
																								this.chDescription});
			this.lvPublicCommonDir.ContextMenu = this.cmMenu;
			this.lvPublicCommonDir.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPublicCommonDir.FullRowSelect = true;
			this.lvPublicCommonDir.GridLines = true;
			this.lvPublicCommonDir.LargeImageList = this.imgList;
			this.lvPublicCommonDir.Location = new System.Drawing.Point(0, 0);
			this.lvPublicCommonDir.Name = "lvPublicCommonDir";
			this.lvPublicCommonDir.Size = new System.Drawing.Size(712, 453);
			this.lvPublicCommonDir.SmallImageList = this.imgList;
			this.lvPublicCommonDir.TabIndex = 5;
			this.lvPublicCommonDir.View = System.Windows.Forms.View.Details;
			this.lvPublicCommonDir.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvPublicCommonDir_KeyDown);
			this.lvPublicCommonDir.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvPublicCommonDir_MouseDown);
			this.lvPublicCommonDir.DoubleClick += new System.EventHandler(this.lvPublicCommonDir_DoubleClick);
			this.lvPublicCommonDir.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPublicCommonDir_ColumnClick);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 200;
			// 
			// chUserType
			// 
			this.chUserType.Text = "Type";
			this.chUserType.Width = 120;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 200;
			// 
			// PublicCommonDirectoryFrm
			// 
			this.ClientSize = new System.Drawing.Size(712, 453);
			this.Controls.Add(this.lvPublicCommonDir);
			this.Controls.SetChildIndex(this.lvPublicCommonDir, 0);
			this.Name = "PublicCommonDirectoryFrm";
			this.Text = "Public Common Directory";
			this.ResumeLayout(false);

		}
		#endregion
		private void initComponent ()
		{
			this.Text = "Public Common Directory";
		}
		public void levelControl ()
		{
			// Monitor-level users lose the context menu, so Add, Delete and Properties become
			// unreachable by right-click, while double-click browsing and Backspace still work.
			if ( ((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor )
			{
				lvPublicCommonDir.ContextMenu = null;
				lvPublicCommonDir.ContextMenuStrip = null;
			}
		}
		private void PublicCommonDirectoryFrm_Closed(object sender, System.EventArgs e)
		{
			if ( m_oServerNode != null )
			{
				((DsForm)m_oServerNode.Forms).RemovePublicCommonDirectroy ();
			}
		}
		/// <summary>
		/// Returns the live list view, so callers can change the rows shown here.
		/// </summary>
		public CListView GetList ()
		{
			return lvPublicCommonDir;			
		}
		private void LoadCommonDirectoryList ( string sCurrentDn )
		{
			CLdapEntry oEntry;

			string sName;

			string sDescription;

			int nEntryType;

			MnmItem oItem;
			
			try
			{
				lvPublicCommonDir.Items.Clear ();

				// The current DN is stored before the search, so it changes even if loading fails
				// partway.
				m_sCurrentDn = sCurrentDn;

				// Only DNs that differ from the root get a "..." row; its null entry is what the
				// double-click handler takes to mean "go to parent".
				if ( sCurrentDn.CompareTo ( Common.PATH_MESSENGER_OUT_COMMON ) != 0 )
				{
					oItem = new MnmItem ( "...", null );

					lvPublicCommonDir.Items.Add ( oItem );
				}

				ArrayList oListCdlapEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory ( "(objectClass=*)", sCurrentDn );

				for ( int i = 0; i < oListCdlapEntry.Count; ++ i )
				{
					oEntry = (CLdapEntry)oListCdlapEntry[i];

					sName = "";

					sDescription = "";

					nEntryType = 0;
					
					// Type 0 entries take their name from "sn" and are left blank without it;
					// entries of other types keep an empty name and nEntryType 0.
					if ( oEntry.getEntryType () == 0 )
					{
						if ( oEntry.Attributes.ContainsKey ( "sn" ) )
						{
							sName = ((CAttribute)oEntry.Attributes[ "sn" ]).Value;
						}

						nEntryType = 0;
					}
					else if ( oEntry.getEntryType () == 1 )
					{
						// Type 1 entries prefer "st" and fall back to "ou"; if both are absent the
						// lookup throws a NullReferenceException, which ends up in the catch
						// below.
						if ( oEntry.Attributes.ContainsKey ( "st" ) )
						{
							sName = ((CAttribute)oEntry.Attributes[ "st" ]).Value;
						}
						else
						{
							sName = ((CAttribute)oEntry.Attributes[ "ou" ]).Value;
						}

						nEntryType = 1;
					}

					if ( oEntry.Attributes.ContainsKey ( "description" ) )
					{
						sDescription = ((CAttribute)oEntry.Attributes[ "description" ]).Value;
					}
					
					// The three strings fill the Name, Type and Description columns in that order.
					oItem = new MnmItem ( new string[]{ sName, Common.GetUserTypeString ( oEntry.getEntryType () ), sDescription }, nEntryType, oEntry );

					lvPublicCommonDir.Items.Add ( oItem );
				}
			}
			catch ( NullReferenceException nr )
			{
				// A NullReferenceException is only logged, so the list keeps whatever rows were
				// added before it.
				Debug.println ( nr.ToString () );
			}
			catch ( Exception e )
			{
				throw e;
			}
		}
		#region events
		private void miAddUser_Click(object sender, System.EventArgs e)
		{
			weltedex.ui.services.messenger.prop.PublicUserPropertiesFrm oPublicUserPropertiesFrm = new weltedex.ui.services.messenger.prop.PublicUserPropertiesFrm ( this, m_oServerNode, m_sCurrentDn );

			oPublicUserPropertiesFrm.ShowDialog ( this );
		}
		private void miAddOrg_Click(object sender, System.EventArgs e)
		{
			weltedex.ui.services.messenger.prop.PublicOrganizationPropertiesFrm oPublicOrganizationPropertiesFrm = new weltedex.ui.services.messenger.prop.PublicOrganizationPropertiesFrm ( this, m_oServerNode, m_sCurrentDn );

			oPublicOrganizationPropertiesFrm.ShowDialog ( this );
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the DN currently shown, so the user stays at the same level of the tree.
			LoadCommonDirectoryList ( this.m_sCurrentDn );
		}

		private void miDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( MessageBox.Show ( this, "Are you sure you want to delete this entry?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					// Each pass takes the first selected row. Removing that row from the list, or
					// deselecting it, is what shrinks SelectedItems and lets the loop advance.
					while ( lvPublicCommonDir.SelectedItems.Count > 0 )
					{
						MnmItem oItem = (MnmItem)lvPublicCommonDir.SelectedItems[0];

						if ( oItem != null )
						{
							// Type 1 entries are removed through Common.RemoveOuGroupEntrys, and
							// type 0 entries with a single deleteEntry call.
							if ( oItem.Entry.getEntryType () == 1 )
							{
								Common.RemoveOuGroupEntrys ( m_oServerNode, oItem.Entry.getDn () );

								lvPublicCommonDir.Items.Remove ( oItem );
							}
							else if ( oItem.Entry.getEntryType () == 0 )
							{								
								((DServer)m_oServerNode.DS).Ldap.deleteEntry ( oItem.Entry.getDn () );

								lvPublicCommonDir.Items.Remove ( oItem );
							}
							else
							{
								// Deselecting an entry of any other type drops it from
								// SelectedItems, so the loop can end without deleting it.
								oItem.Selected = false;
							}
						}
					}

					// Runs once after the loop, even when no entry was deleted.
					Common.UpdateLastModAttr ( ((DServer)m_oServerNode.DS).Ldap, Common.PATH_MESSENGER_OUT_COMMON );
				}
			}
			catch ( Exception ex )
			{
				// An exception stops the loop: rows already deleted stay removed, and the root
				// attribute update is skipped.
				Debug.println ( ex.ToString () );

				MessageBox.Show ( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			if ( lvPublicCommonDir.SelectedItems.Count > 0 )
			{
				MnmItem oItem = (MnmItem)lvPublicCommonDir.SelectedItems[0];

				if ( oItem != null )
				{
					// The "..." row has no entry, so there are no properties to show.
					if ( oItem.Entry == null )
					{
						return;
					}

					// Type 0 opens the user dialog, and every other type opens the organization
					// dialog.
					if ( oItem.Entry.getEntryType () == 0 )
					{
						weltedex.ui.services.messenger.prop.PublicUserPropertiesFrm oPublicUserPropertiesFrm = new weltedex.ui.services.messenger.prop.PublicUserPropertiesFrm ( this, m_oServerNode, m_sCurrentDn, oItem.Entry.getDn () );

						oPublicUserPropertiesFrm.ShowDialog ( this );
					}
					else
					{
						weltedex.ui.services.messenger.prop.PublicOrganizationPropertiesFrm oPublicOrganizationPropertiesFrm = new weltedex.ui.services.messenger.prop.PublicOrganizationPropertiesFrm ( this, m_oServerNode, m_sCurrentDn, oItem.Entry.getDn () );
					
						oPublicOrganizationPropertiesFrm.ShowDialog ( this );
					}
				}
			}
		}

		private void lvPublicCommonDir_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if ( lvPublicCommonDir.SelectedItems.Count > 0 )
				{
					MnmItem oItem = (MnmItem)lvPublicCommonDir.SelectedItems[0];

					// A null entry marks the "..." row; the list reloads at the parent of the
					// current DN.
					if ( oItem.Entry == null )
					{
						LoadCommonDirectoryList ( Common.GetParentsDnText ( m_sCurrentDn ) );
					}
					else if ( oItem.Entry.getEntryType () == 0 )
					{
						weltedex.ui.services.messenger.prop.PublicUserPropertiesFrm oPublicUserPropertiesFrm = new weltedex.ui.services.messenger.prop.PublicUserPropertiesFrm ( this, m_oServerNode, m_sCurrentDn, oItem.Entry.getDn () );

						oPublicUserPropertiesFrm.ShowDialog ( this );
					}
					else if  ( oItem.Entry.getEntryType () == 1 )
					{						
						// A type 1 entry's own DN becomes the current DN, so its children replace
						// the list. Types other than 0 and 1 do nothing.
						LoadCommonDirectoryList (  oItem.Entry.getDn ()  );			
					}
				}
			}
			catch ( Exception ex )
			{
				Debug.println ( ex.ToString () );

				MessageBox.Show ( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void lvPublicCommonDir_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Back )
			{
				// Backspace at the root does nothing, matching the absence of a "..." row there.
				if ( m_sCurrentDn.CompareTo ( Common.PATH_MESSENGER_OUT_COMMON ) != 0 )
				{
					LoadCommonDirectoryList ( Common.GetParentsDnText ( m_sCurrentDn ) );
				}
			}
		}

		private void lvPublicCommonDir_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Right )
			{
				// GetItemAt returns null when the click is on empty space.
				MnmItem oMnmItem = (MnmItem)lvPublicCommonDir.GetItemAt ( e.X, e.Y );

				if ( oMnmItem != null )
				{				
					// Earlier right-clicks may have disabled items, so each click on a row first
					// re-enables them all.
					for ( int i = 0; i < cmMenu.MenuItems.Count; ++ i )
					{
						cmMenu.MenuItems[i].Enabled = true;
					}					

					if ( oMnmItem.Entry == null )
					{
						miDelete.Enabled = false;

						miProperties.Enabled = false;
					}
				}
				else
				{
					// On empty space, Add and Refresh keep their previous state and only Delete
					// and Properties are turned off.
					miDelete.Enabled = false;

					miProperties.Enabled = false;
				}
			}
		}
		#endregion

		#region Sorting
		private void lvPublicCommonDir_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// A new comparer is built for the clicked column on each click.
			ListViewItemComparer oListViewItemComparer = new ListViewItemComparer ( e.Column );

			// One direction is shared by all columns. For example, clicking Name sorts it
			// descending, and a later click on Type sorts Type ascending rather than starting over
			// at descending.
			switch ( m_oSorting )
			{
				case SortOrder.None:
				case SortOrder.Ascending:

					oListViewItemComparer.SortingType  = SortOrder.Descending;

					lvPublicCommonDir.ListViewItemSorter = oListViewItemComparer;

					lvPublicCommonDir.Sort ();

					m_oSorting = SortOrder.Descending;
					
					break;

				case SortOrder.Descending:

					oListViewItemComparer.SortingType = SortOrder.Ascending;

					lvPublicCommonDir.ListViewItemSorter = oListViewItemComparer;

					lvPublicCommonDir.Sort ();

					m_oSorting = SortOrder.Ascending;

					break;
			}
		}
		#endregion
	}
}
