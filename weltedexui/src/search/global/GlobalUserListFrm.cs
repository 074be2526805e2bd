/*
 * Searches the directory connection held by a server node for user entries and shows each match as
 * a row with name, organization path, ID, phone numbers and description. The embedded filter box
 * raises the filter event that starts each search, and the list is rebuilt from nothing every
 * time. Each row keeps its directory entry, which the delete and properties handlers read back.
 * Connections at the ulMonitor level lose the right-click menu, and column clicks re-sort through
 * one shared comparer that flips direction on each click.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.share;
using weltedex.comm;
using weltedex.ldap;

namespace weltedex.ui.search.global
{
	/// <summary>
	/// Summary description for GlobalUserListFrm.
	/// </summary>
	public class GlobalUserListFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		/// <summary>
		/// Its DS, cast to DServer, supplies both the Ldap connection and the Level used here, so
		/// it must be set before levelControl and InitFilter run.
		/// </summary>
		private MenuNode m_oServerNode;
		
		/// <summary>
		/// Kept for the life of the control so that SortingType carries over from one column click
		/// to the next.
		/// </summary>
		private ListViewItemComparer m_oComparer = new ListViewItemComparer();
		private System.Windows.Forms.StatusBar sbUser;
		private System.Windows.Forms.StatusBarPanel pnlSearchCount;
		private weltedex.share.control.CListView lvUser;
		private System.Windows.Forms.ColumnHeader colUserName;
		private System.Windows.Forms.ColumnHeader colDescription;
		private System.Windows.Forms.ColumnHeader colOrganization;
		private System.Windows.Forms.ColumnHeader colID;
		private System.Windows.Forms.StatusBarPanel pnlTotal;
		private System.Windows.Forms.StatusBarPanel pnlResult;
		private System.Windows.Forms.ColumnHeader colPhoneNumber;
		private System.Windows.Forms.ContextMenu cmUser;
		private System.Windows.Forms.MenuItem miDelete;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.Panel pnlTop;
		
		private System.ComponentModel.Container components = null;

		private FilterBox m_oFilterBox;

		public GlobalUserListFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeComponent must run first, because levelControl touches lvUser and
			// InitFilter uses the filter box it creates.
			initComponent();
			levelControl();

			m_oFilterBox.InitFilter( m_oServerNode, 0);
			// The total is read once, at construction, and is not refreshed after deletes.
			this.pnlTotal.Text = "Total Users : " + weltedex.comm.Common.GetUserTotalCount( ((DServer)m_oServerNode.DS).Ldap).ToString();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlTop = new System.Windows.Forms.Panel();
			this.m_oFilterBox = new FilterBox();
			this.sbUser = new System.Windows.Forms.StatusBar();
			this.pnlTotal = new System.Windows.Forms.StatusBarPanel();
			this.pnlSearchCount = new System.Windows.Forms.StatusBarPanel();
			this.pnlResult = new System.Windows.Forms.StatusBarPanel();
			this.lvUser = new weltedex.share.control.CListView();
			this.colUserName = new System.Windows.Forms.ColumnHeader();
			this.colOrganization = new System.Windows.Forms.ColumnHeader();
			this.colID = new System.Windows.Forms.ColumnHeader();
			this.colPhoneNumber = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.cmUser = new System.Windows.Forms.ContextMenu();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.pnlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlSearchCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlResult)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(m_oFilterBox);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 25);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(792, 96);
			this.pnlTop.TabIndex = 0;
			// 
			// m_oFilterBox
			// 
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(760, 80);
			this.m_oFilterBox.TabIndex = 0;
			this.m_oFilterBox.OnFilterEvent += new FilterEventHandler(m_oFilterBox_OnFilterEvent);
			// 
			// sbUser
			// 
			this.sbUser.Location = new System.Drawing.Point(0, 487);
			this.sbUser.Name = "sbUser";
			this.sbUser.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					  this.pnlTotal,
																					  this.pnlSearchCount,
																					  this.pnlResult});
			this.sbUser.ShowPanels = true;
			this.sbUser.Size = new System.Drawing.Size(792, 22);
			this.sbUser.TabIndex = 4;
			// 
			// pnlTotal
			// 
			this.pnlTotal.Name = "pnlTotal";
			this.pnlTotal.Text = "Total Users : 0";
			this.pnlTotal.Width = 150;
			// 
			// pnlSearchCount
			// 
			this.pnlSearchCount.Name = "pnlSearchCount";
			this.pnlSearchCount.Text = "Search Results : 0";
			this.pnlSearchCount.Width = 150;
			// 
			// pnlResult
			// 
			this.pnlResult.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.pnlResult.Name = "pnlResult";
			this.pnlResult.Width = 475;
			// 
			// lvUser
			// 
			this.lvUser.AllowDrop = true;
			this.lvUser.BackColor = System.Drawing.SystemColors.Window;
			this.lvUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.colUserName,
																					 this.colOrganization,
																					 this.colID,
																					 this.colPhoneNumber,
																					 this.colDescription});
			this.lvUser.ContextMenu = this.cmUser;
			this.lvUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvUser.FullRowSelect = true;
			this.lvUser.GridLines = true;
			this.lvUser.Location = new System.Drawing.Point(0, 121);
			this.lvUser.Name = "lvUser";
			this.lvUser.Size = new System.Drawing.Size(792, 366);
			this.lvUser.TabIndex = 5;
			this.lvUser.UseCompatibleStateImageBehavior = false;
			this.lvUser.View = System.Windows.Forms.View.Details;
			this.lvUser.DoubleClick += new System.EventHandler(this.miProperties_Click);
			this.lvUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvUser_ColumnClick);
			this.lvUser.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvUser_MouseDown);
			// 
			// colUserName
			// 
			this.colUserName.Text = "Name";
			this.colUserName.Width = 160;
			// 
			// colOrganization
			// 
			this.colOrganization.Text = "Organization";
			this.colOrganization.Width = 150;
			// 
			// colID
			// 
			this.colID.Text = "User ID";
			this.colID.Width = 110;
			// 
			// colPhoneNumber
			// 
			this.colPhoneNumber.Text = "Phone Number";
			this.colPhoneNumber.Width = 120;
			// 
			// colDescription
			// 
			this.colDescription.Text = "Description";
			this.colDescription.Width = 200;
			// 
			// cmUser
			// 
			this.cmUser.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miDelete,
																				   this.miProperties});
			// 
			// miDelete
			// 
			this.miDelete.Index = 0;
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miProperties
			// 
			this.miProperties.Index = 1;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// GlobalUserListFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7, 12);
			this.Controls.Add(this.lvUser);
			this.Controls.Add(this.sbUser);
			this.Controls.Add(this.pnlTop);
			this.Name = "GlobalUserListFrm";
			this.Size = new System.Drawing.Size(792, 509);
			this.Controls.SetChildIndex(this.pnlTop, 0);
			this.Controls.SetChildIndex(this.sbUser, 0);
			this.Controls.SetChildIndex(this.lvUser, 0);
			this.pnlTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pnlTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlSearchCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlResult)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IUserLevel Members
		
		private void initComponent()
		{			
			this.Text = "Search - Phone Users" ;
		}

		public void levelControl()
		{
			if ( ((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor )
			{
				// Both menu properties are cleared to remove the right-click menu, but
				// double-click is still wired to miProperties_Click.
				lvUser.ContextMenu = null;
				lvUser.ContextMenuStrip = null;
			}
		}

		#endregion
		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			// Clearing first means a failed search shows only the rows added before the exception.
			this.lvUser.Items.Clear();
			this.pnlResult.Text = "";
			
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// One buffer is reused for every row; indices 0 to 4 follow the column order name,
				// organization, ID, phone, description.
				string[] aColumnString = new string[ this.lvUser.Columns.Count];
				ArrayList aResult = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(e.Filter, Common.PATH_USERS);

				for( int i=0; i < aResult.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)aResult[i];
					// sn and cn are read without the presence check used for description and
					// phone, so an entry lacking them fails into the catch block and ends the
					// loop.
					aColumnString[0] = ((CAttribute)entry.Attributes["sn"]).Value;
					aColumnString[1] = Common.GetOrganizationPathText( entry.getDn());
					aColumnString[2] = ((CAttribute)entry.Attributes["cn"]).Value;
					
					if ( entry.Attributes.ContainsKey("description"))
					{
						aColumnString[4] = ((CAttribute)entry.Attributes["description"]).Value;
					}
					else
					{
						aColumnString[4] = "";
					}

					if ( entry.Attributes.ContainsKey("cmatAddressString") )
					{
						ArrayList array = ((CAttribute)entry.Attributes["cmatAddressString"]).getValues() ;

						string phonenumber = "";
						// Multiple values are joined with commas; for example, values "100" and
						// "200" give "100,200".
						for( int j=0; j < array.Count; j++)
						{
							if(j > 0) phonenumber += ",";
							phonenumber += array[j];
						}
						aColumnString[3] = phonenumber;
					}
					else
					{
						aColumnString[3] = "";
					}

					MnmItem oItem = new MnmItem(aColumnString, entry);
					this.lvUser.Items.Add(oItem);
				}
			}
			catch(System.Exception error)
			{
				weltedex.debug.DebugView.Debug.println( error.ToString());
				this.pnlResult.Text = " " + error.Message;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
			// Set outside the try block so the count reflects whatever rows exist, even after an
			// error.
			this.pnlSearchCount.Text = "Search Results : " + this.lvUser.Items.Count.ToString();
		}

		private void miDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( this.lvUser.SelectedItems.Count == 0 ) return;
				
				if (MessageBox.Show(this, "Are you sure you want to delete user?", "Delete Entry", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ) 
				{
					this.Cursor = Cursors.WaitCursor;

					// Index 0 is taken each pass because removing an item shrinks SelectedItems;
					// if RemoveUserEntry throws, the remaining rows stay and UpdateLastModAttr is
					// skipped.
					while(this.lvUser.SelectedItems.Count != 0)
					{
						MnmItem oItem = (MnmItem)this.lvUser.SelectedItems[0];
						weltedex.comm.Common.RemoveUserEntry( m_oServerNode, oItem.Entry);
						this.lvUser.SelectedItems[0].Remove();
					}
					Common.UpdateLastModAttr( ((DServer)m_oServerNode.DS).Ldap, Common.PATH_USERS);
				}
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning );
				// After any failure, the node and message are handed to TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, error.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Only the first selected row is opened, and the dialog is given that entry's DN.
				if( lvUser.SelectedItems.Count > 0 )
				{
					MnmItem oItem = (MnmItem)lvUser.SelectedItems[0];
					weltedex.ui.user.UserPropertiesFrm frm = new weltedex.ui.user.UserPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
					frm.Text = "User Properties";
					frm.ShowDialog(this);						
				}
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning );
				Common.Main.TimeoutRestart(m_oServerNode, error.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		
		private void lvUser_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// GetItemAt returns null over empty space, which leaves every menu item disabled;
				// both are re-enabled only when the click lands on a row.
				MnmItem clickedListItem = (MnmItem) this.lvUser.GetItemAt(e.X, e.Y);

				for (int i=0; i<cmUser.MenuItems.Count; i++)
					cmUser.MenuItems[i].Enabled = false;

				if (clickedListItem != null)
				{
					miDelete.Enabled = true;
					miProperties.Enabled = true;
				}
				
			}
		}			

		private void lvUser_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			m_oComparer.Column = e.Column;
			m_oComparer.bNumeric = false;
			// The direction flips on every click, whichever column it is, so switching columns
			// starts from the opposite of the previous column's order.
			if ( m_oComparer.SortingType == System.Windows.Forms.SortOrder.Ascending )
				m_oComparer.SortingType = System.Windows.Forms.SortOrder.Descending;
			else
				m_oComparer.SortingType = System.Windows.Forms.SortOrder.Ascending;
			// Set the ListViewItemSorter property to the shared ListViewItemComparer
			// object.
			((weltedex.share.control.CListView)sender).ListViewItemSorter = m_oComparer;
			// Call the sort method to manually sort.
			((weltedex.share.control.CListView)sender).Sort();
						
		}
	}
}
