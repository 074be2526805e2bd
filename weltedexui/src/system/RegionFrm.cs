/*
 * Shows the region entries of an LDAP directory in a three-column list and lets the user add,
 * delete, refresh and open them through a context menu. LoadRegionList fills the list, and each
 * row wraps its directory entry so that later handlers can read its DN and apatTag. Add and
 * Properties open RegionPropertiesFrm in add or modify mode. Delete first detaches the region from
 * device pools and removes its codec policies, then deletes the region entry. The server node
 * supplies the directory connection and the user level used for all of this.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.ui.services;
using weltedex.ui.system.prop;

namespace weltedex.ui.system
{
	/// <summary>
	/// Region list view.
	/// </summary>
	public class RegionFrm : ContentControl, IUserLevel
	{
		/// <summary>
		/// Its DS is cast to DServer for directory access and the user level, and its Forms is cast
		/// to DsForm when this form closes.
		/// </summary>
		private MenuNode		m_oServerNode;

		/// <summary>
		/// Holds the last direction used by a column click and starts as None. It is one value
		/// shared by every column.
		/// </summary>
		private SortOrder		m_oSorting;

		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;
		private weltedex.share.control.CListView lvRegion;
		private System.Windows.Forms.ContextMenu cmRegion;
		private System.Windows.Forms.MenuItem miAdd;
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public RegionFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialize component
			initComponent();

			// Init Sorting
			m_oSorting = System.Windows.Forms.SortOrder.None;

			// Level Mode Control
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
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvRegion = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmRegion = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// lvRegion
			// 
			this.lvRegion.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvRegion.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chNo,
																					   this.chName,
																					   this.chDescription});
			this.lvRegion.ContextMenu = this.cmRegion;
			this.lvRegion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRegion.FullRowSelect = true;
			this.lvRegion.GridLines = true;
			this.lvRegion.Location = new System.Drawing.Point(0, 0);
			this.lvRegion.Name = "lvRegion";
			this.lvRegion.Size = new System.Drawing.Size(712, 445);
			this.lvRegion.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvRegion.TabIndex = 4;
			this.lvRegion.View = System.Windows.Forms.View.Details;
			this.lvRegion.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvRegion_MouseDown);
			this.lvRegion.DoubleClick += new System.EventHandler(this.lvRegion_DoubleClick);
			this.lvRegion.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvRegion_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chName
			// 
			this.chName.Text = "Region Name";
			this.chName.Width = 170;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 340;
			// 
			// cmRegion
			// 
			this.cmRegion.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.miAdd,
																					 this.miRemove,
																					 this.menuItem3,
																					 this.miRefresh,
																					 this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Region";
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
			this.miProperties.Click += new System.EventHandler(this.lvRegion_DoubleClick);
			// 
			// RegionFrm
			// 
			this.ClientSize = new System.Drawing.Size(712, 445);
			this.Controls.Add(this.lvRegion);
			this.Controls.SetChildIndex(this.lvRegion, 0);
			this.Name = "RegionFrm";
			this.Text = "Region";
			this.ResumeLayout(false);

		}
		#endregion
		private void initComponent()
		{
			Text = "Region";
		}

		/// <summary>
		/// Restricts controls by user level
		/// </summary>
		public void levelControl()
		{
			// Monitor-level users lose the context menu, so add, delete and refresh are not
			// offered. The double-click handler stays wired, so properties can still be opened.
			if ( ((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor  )
			{
				lvRegion.ContextMenu		= null;
				lvRegion.ContextMenuStrip	= null;

			}
		}
		/// <summary>
		/// Region List Load
		/// </summary>
		public void LoadRegionList()
		{
			try
			{
				string					name		= "";
				string					description = "";
				CLdapEntry				entry		= null;

				// Clearing first lets Refresh reload the list without duplicating rows.
				lvRegion.Items.Clear();

				ArrayList aryRegionList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocRegion)", Common.PATH_REGIONS);
				
				for(int i = 0; i < aryRegionList.Count; ++i)
				{
					entry = (CLdapEntry)aryRegionList[i];
					
					string[] items		= new string[3];
					description			= "";
					// The region name comes from cn, while description is optional and stays empty
					// when absent.
					name = ((CAttribute)entry.Attributes["cn"]).Value;

					if ( entry.Attributes.ContainsKey("description") )
						description		= ((CAttribute)entry.Attributes["description"]).Value;

					// The No. column is the 1-based load position, not the region id; the third
					// entry found shows "3".
					items[0]				= (i + 1).ToString();
					items[1]				= name;
					items[2]				= description;

					// Keeping the entry on the item lets the double-click, right-click and delete
					// handlers reach its DN and apatTag.
					MnmItem listitem	= new MnmItem(items, entry);					
					
					lvRegion.Items.Add(listitem);
				}
			}
			catch(System.NullReferenceException e)
			{
				// The catch sits outside the loop, so entries after a failing one are not added.
				// Null-reference failures are only logged, while other errors also show a message
				// box.
				Debug.println( e.ToString() );
			}
			catch(Exception e)
			{
				Debug.println( e.ToString() );
				MessageBox.Show(this, e.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void RegionFrm_Closed(object sender, EventArgs e)
		{
			if ( m_oServerNode  != null ) 
				((DsForm)m_oServerNode.Forms).RemoveRegionFrm();
		}

		/// <summary>
		/// Each click flips the shared direction, so clicking another column continues the toggle.
		/// For example, Name sorts descending and a following No. click sorts ascending.
		/// </summary>
		private void lvRegion_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Get Comparer
			ListViewItemComparer sorter = new ListViewItemComparer(e.Column);
			// No. holds numbers, so the comparer is told to compare them numerically.
			if( e.Column == 0 ) sorter.bNumeric = true;

			switch ( m_oSorting )
			{
				// None and Ascending both lead to a descending sort, so the first click on any
				// column sorts descending.
				case System.Windows.Forms.SortOrder.None:
				case System.Windows.Forms.SortOrder.Ascending:
					sorter.SortingType = SortOrder.Descending;					

					lvRegion.ListViewItemSorter = sorter;	
					lvRegion.Sort();
					m_oSorting = System.Windows.Forms.SortOrder.Descending;
					break;
				case System.Windows.Forms.SortOrder.Descending:
					sorter.SortingType = SortOrder.Ascending;
					lvRegion.ListViewItemSorter = sorter;
					lvRegion.Sort();
					m_oSorting = System.Windows.Forms.SortOrder.Ascending;
					break;
			}
		}

		/// <summary>
		/// Serves both double-click and the Properties menu item, and opens the first selected
		/// region in modify mode as a modal dialog.
		/// </summary>
		private void lvRegion_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{								
				this.Cursor = Cursors.WaitCursor;
				MnmItem item	= (MnmItem)lvRegion.SelectedItems[0];
			
				RegionPropertiesFrm oRegionPropertiesFrm = new weltedex.ui.system.prop.RegionPropertiesFrm(this, m_oServerNode, item.Entry.getDn(), ContentType.ctModify);			
				oRegionPropertiesFrm.ShowDialog(this);
			}
			catch(Exception ex)
			{
				// Any failure, including having nothing selected, is shown and then handed to
				// TimeoutRestart with the server node.
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}	
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void lvRegion_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Right )
			{
				MnmItem oMnmItem = (MnmItem)lvRegion.GetItemAt(e.X, e.Y);
				if ( oMnmItem != null )
				{
					// apatTag is read as an integer region id, and ids of 1 or less cannot be
					// deleted. A tag of "1" disables Delete, while "2" leaves it enabled.
					int nRegionId = Int32.Parse(((CAttribute)oMnmItem.Entry.Attributes["apatTag"]).Value);								

					// Re-enable every item first, because an earlier right-click may have disabled
					// some.
					for ( int i = 0; i < cmRegion.MenuItems.Count; i++ )
					{
						cmRegion.MenuItems[i].Enabled = true;
					}

					if( nRegionId <= 1)
						miRemove.Enabled = false;
				}
				else
				{
					// Clicking empty space disables Delete and Properties, while Add and Refresh
					// keep their previous state.
					miRemove.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}

		public ListView GetLvControl()
		{
			return lvRegion;
		}

		public void AddRegion()
		{
			try
			{								
				this.Cursor = Cursors.WaitCursor;

				// Add mode passes no DN, unlike the modify call in the double-click handler.
				RegionPropertiesFrm oRegionPropertiesFrm = new weltedex.ui.system.prop.RegionPropertiesFrm(this, m_oServerNode, ContentType.ctAdd);			
				oRegionPropertiesFrm.ShowDialog(this);			
										
			}
			catch (System.Exception ee)
			{
				MessageBox.Show(this,ee.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
				Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void miAdd_Click(object sender, System.EventArgs e)
		{
			AddRegion();
		}

		private void miRemove_Click(object sender, System.EventArgs e)
		{
			if ( MessageBox.Show(this,"Do you want to delete region?", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == 
				DialogResult.Yes )
			{					
				try
				{
					// Becomes true once the multi-item dialog returns OK; from then on, later
					// in-use regions are deleted without asking again.
					bool	bInuseDevicePool		= false;
					int nSelectedItemsCount = lvRegion.SelectedItems.Count;
					// Walking from the last selected item to the first means that removing
					// SelectedItems[i] does not shift the indexes still to be visited.
					for ( int i = nSelectedItemsCount-1; i >= 0; i-- )
					{	
						MnmItem oMnmItem = (MnmItem)lvRegion.SelectedItems[i];
						string sId = ((CAttribute)oMnmItem.Entry.Attributes["apatTag"]).Value;
						DialogResult oResult;
						if ( this.IsRegionInuse(sId) )
						{
							if (!bInuseDevicePool)
							{																
								// With several items selected, AddressRemoveFrm is shown, whose OK
								// means apply to all. A single item gets a plain Yes/No box.
								if( nSelectedItemsCount > 1)
								{
									AddressRemoveFrm oAddressRemoveFrm	= new AddressRemoveFrm();
									oAddressRemoveFrm.Message			= "Region already included. Do you want to delete region?";										
									oResult = oAddressRemoveFrm.ShowDialog(this);
								}
								else
								{
									oResult	= MessageBox.Show(this,"Region already included. Do you want to delete region?", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
								}

								// OK sets the apply-to-all flag and proceeds, No skips only this
								// region, and Cancel stops the loop. Yes from the single-item box
								// falls through to the delete.
								if( oResult == DialogResult.OK )
								{
									bInuseDevicePool	= true;
									oResult				= DialogResult.Yes;
								}
								else if( oResult == DialogResult.No )
									continue;
								else if( oResult == DialogResult.Cancel )
									break;
							}
							else
								oResult = DialogResult.Yes;

							if( oResult == DialogResult.Yes)
							{
								if ( oMnmItem != null )
								{
									//Ldap Object Delete
									string filter;
									ArrayList aryDevicePoolList;

									// Delete Region in Device Pool
									filter = "(&(|(objectClass=cmocDevicePool)(objectClass=apocDevicePool))(apatRegionId="+ sId +"))";		
									aryDevicePoolList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICE_POOL);
									for ( int z = 0; z < aryDevicePoolList.Count; ++z )
									{
										CLdapEntry oDevicePool = (CLdapEntry)aryDevicePoolList[z];
										((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oDevicePool.getDn(), "apatRegionId", sId);
									}

									//Delete policy object
									filter = "(&(apatRegionId=" + sId + ")(objectClass=cmocRCodecPolicy))";
									ArrayList arrCodecPolicy = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.PATH_RCODEC_POLICY);										
									for ( int z = 0; z < arrCodecPolicy.Count; ++z )
									{
										CLdapEntry oCodecPolicy = (CLdapEntry)arrCodecPolicy[z];
										((DServer)m_oServerNode.DS).Ldap.deleteEntry(oCodecPolicy.getDn());
									}
										

									// Delete Region
									((DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());	
								}
								else
									return;
							}
							else
								return;
						}
						else
						{
							// A region that no pool uses needs only its codec policies and its own
							// entry removed.
							if ( oMnmItem != null )
							{
								//Ldap Object Delete
								string filter;
								//Delete policy object
								filter = "(&(apatRegionId=" + sId + ")(objectClass=cmocRCodecPolicy))";
								ArrayList arrCodecPolicy = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.PATH_RCODEC_POLICY);										
								for ( int z = 0; z < arrCodecPolicy.Count; ++z )
								{
									CLdapEntry oCodecPolicy = (CLdapEntry)arrCodecPolicy[z];
									((DServer)m_oServerNode.DS).Ldap.deleteEntry(oCodecPolicy.getDn());
								}
																	
								// Delete Region
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());	
							}
							else
								return;
						}

						// Runs once per deleted region and marks the regions subtree as modified.
						Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_REGIONS);	

						lvRegion.SelectedItems[i].Remove();

					}
				}							
				catch(Exception ee)
				{
					// An error stops the loop, and regions already deleted stay deleted.
					MessageBox.Show(ee.Message);
					Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
				}								
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadRegionList();
		}

		/// <summary>
		/// Returns true when at least one device pool of either object class has apatRegionId equal
		/// to sId, for example any pool tagged "3" for region "3". Errors are passed to the caller.
		/// </summary>
		private bool IsRegionInuse(string sId)
		{
			try
			{
				string filter = "(&(|(objectClass=apocDevicePool)(objectClass=cmocDevicePool))(apatRegionId="+ sId +"))";

				ArrayList aryDevicePoolList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICE_POOL);
				if( aryDevicePoolList.Count > 0 )
					return true;

				return false;

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

	}
}
