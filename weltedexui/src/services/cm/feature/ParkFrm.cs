/*
 * A WinForms view that lists park address entries read over LDAP from the server node given to the
 * constructor, with a context menu to add, delete, refresh and edit them. LoadParkList first
 * builds a map from partition tag to partition name, then adds one row per park address entry,
 * resolving the entry's partition id through that map. Each row keeps its LDAP entry, so delete
 * and properties can act on its DN. Adding and editing go through a modal ParkPropertiesFrm that
 * receives this form and the server node, and failures in menu actions are shown in a message box
 * and passed to Common.Main.TimeoutRestart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using static weltedex.debug.DebugView;
using weltedex.comm;

namespace weltedex.ui.services.cm.feature
{
	public class ParkFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{
		/// <summary>
		/// Direction last applied by a header click; it starts at None, so the first click on any
		/// column sorts descending.
		/// </summary>
		private SortOrder m_oParkSorting;
		private weltedex.share.MenuNode	m_oServerNode;
		private System.Windows.Forms.ContextMenu cmPark;
		private System.Windows.Forms.MenuItem miAddPark;
		private System.Windows.Forms.MenuItem miRemovePark;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem miPropertiesPark;
		private System.Windows.Forms.ColumnHeader chParkDescription;
		private weltedex.share.control.CListView m_lvPark;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chParkNumber;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.ColumnHeader chPartition;

		public ParkFrm(weltedex.share.MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			
			InitializeComponent();
			// Must run after InitializeComponent, because levelControl removes the context menu
			// that InitializeComponent attaches.
			initComponent();

			m_oParkSorting = SortOrder.None;

			levelControl();
		}

		#region Windows Form Designer generated code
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
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
            this.cmPark = new System.Windows.Forms.ContextMenu();
            this.miAddPark = new System.Windows.Forms.MenuItem();
            this.miRemovePark = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miPropertiesPark = new System.Windows.Forms.MenuItem();
            this.m_lvPark = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chParkNumber = new System.Windows.Forms.ColumnHeader();
            this.chParkDescription = new System.Windows.Forms.ColumnHeader();
            this.chPartition = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // cmPark
            // 
            this.cmPark.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddPark,
            this.miRemovePark,
            this.menuItem5,
            this.miRefresh,
            this.miPropertiesPark});
            // 
            // miAddPark
            // 
            this.miAddPark.Index = 0;
            this.miAddPark.Text = "Add Park";
            this.miAddPark.Click += new System.EventHandler(this.miAddPark_Click);
            // 
            // miRemovePark
            // 
            this.miRemovePark.Index = 1;
            this.miRemovePark.Text = "Delete";
            this.miRemovePark.Click += new System.EventHandler(this.miRemovePark_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 2;
            this.menuItem5.Text = "-";
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 3;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miPropertiesPark
            // 
            this.miPropertiesPark.Index = 4;
            this.miPropertiesPark.Text = "Properties";
            this.miPropertiesPark.Click += new System.EventHandler(this.miPropertiesPark_Click);
            // 
            // m_lvPark
            // 
            this.m_lvPark.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_lvPark.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chParkNumber,
            this.chPartition,
            this.chParkDescription});
            this.m_lvPark.ContextMenu = this.cmPark;
            this.m_lvPark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvPark.FullRowSelect = true;
            this.m_lvPark.GridLines = true;
            this.m_lvPark.Location = new System.Drawing.Point(0, 0);
            this.m_lvPark.Name = "m_lvPark";
            this.m_lvPark.Size = new System.Drawing.Size(672, 413);
            this.m_lvPark.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_lvPark.TabIndex = 7;
            this.m_lvPark.View = System.Windows.Forms.View.Details;
            this.m_lvPark.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvPark_MouseDown);
            this.m_lvPark.DoubleClick += new System.EventHandler(this.m_lvPark_DoubleClick);
            this.m_lvPark.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvPark_ColumnClick);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chParkNumber
            // 
            this.chParkNumber.Text = "Park Number";
            this.chParkNumber.Width = 150;
            // 
            // chParkDescription
            // 
            this.chParkDescription.Text = "Description";
            this.chParkDescription.Width = 200;
            // 
            // chPartition
            // 
            this.chPartition.Text = "Partition";
            this.chPartition.Width = 150;
            // 
            // ParkFrm
            // 
            this.ClientSize = new System.Drawing.Size(672, 413);
            this.Controls.Add(this.m_lvPark);
            this.Controls.SetChildIndex(this.m_lvPark, 0);
            this.Name = "ParkFrm";
            this.Text = "Park Address Pool";
            this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Park Address Pool";
		}

		public void levelControl()
		{
			// Monitor-level users lose both context menus, so add, delete and refresh through the
			// menu are gone; double-click still opens the properties dialog.
			if (((weltedex.comm.DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				m_lvPark.ContextMenu = null;
				m_lvPark.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Writes 1-based positions into the No. column from nIndex to the end; with three rows
		/// left after a delete, UpdateOrderNumber(0) writes 1, 2, 3.
		/// </summary>
		private void UpdateOrderNumber(int nIndex)
		{
			for (int i=nIndex;i<m_lvPark.Items.Count;i++)
			{
				m_lvPark.Items[i].Text = (i+1).ToString();
			}
		}
		private void ParkFrm_Closed(object sender, System.EventArgs e)
		{
			// When there is a server node, its form holder is told to drop this form.
			if (m_oServerNode!=null)
			{
				((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveParkFrm();
			}
		}


		
		private void m_lvPark_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// GetItemAt returns null when the click lands on empty space below the rows.
				weltedex.share.MnmItem item =(weltedex.share.MnmItem) m_lvPark.GetItemAt(e.X,e.Y);

				// A right-click on a row re-enables every menu item; on blank space only Delete
				// and Properties are disabled, and these states hold until the next right-click.
				if ( item != null)
				{
					for (int i = 0 ; i < cmPark.MenuItems.Count ; i++)
					{
						cmPark.MenuItems[i].Enabled = true;
					}
				}
				else
				{
					miRemovePark.Enabled = false;
					miPropertiesPark.Enabled = false;
				}
				
			}
		}

		public void AddParkAddress()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Built without a DN, so the dialog works on a new entry; the wait cursor is reset
				// in finally even if creation or display throws.
				weltedex.ui.services.cm.feature.prop.ParkPropertiesFrm parkPropertiesFrm = 
					new weltedex.ui.services.cm.feature.prop.ParkPropertiesFrm(this,m_oServerNode);
				parkPropertiesFrm.Text = "Add Park";
				parkPropertiesFrm.ShowDialog(this);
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
		private void miAddPark_Click(object sender, System.EventArgs e)
		{
			AddParkAddress();
		}

		private void miRemovePark_Click(object sender, System.EventArgs e)
		{
			DialogResult confirmDialog = MessageBox.Show(this,"Are you sure you want to delete this park?","Confirm",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question);

			if (confirmDialog == DialogResult.Yes)
			{
				try
				{
					// Each pass deletes and removes SelectedItems[0], so the selection shrinks
					// until it is empty; if a delete throws, the loop stops, the rest stay listed
					// and renumbering is skipped.
					while (m_lvPark.SelectedItems.Count != 0)
					{
						weltedex.share.MnmItem item = (weltedex.share.MnmItem) m_lvPark.SelectedItems[0];
						if (item!=null)
						{
							((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
							// The last-modified attribute under the addresses path is updated once
							// per deleted entry.
							Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap,Common.PATH_ADDRESSES);
							m_lvPark.SelectedItems[0].Remove();
						}
					}
					// Renumbers from the top, because the deleted rows may have been anywhere in
					// the list.
					UpdateOrderNumber(0);
				}
				catch (Exception ex)
				{
                    MessageBox.Show(ex.Message);
                    Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
				}
			}
		}

		private void miPropertiesPark_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// With nothing selected this index throws, and the catch below reports it.
				weltedex.share.MnmItem item = (weltedex.share.MnmItem) m_lvPark.SelectedItems[0];

				weltedex.ui.services.cm.feature.prop.ParkPropertiesFrm parkPropertiesFrm = 
					new weltedex.ui.services.cm.feature.prop.ParkPropertiesFrm(this,m_oServerNode,item.Entry.getDn());
				parkPropertiesFrm.ShowDialog(this);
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

		
		/// <summary>
		/// Hands callers the list view itself rather than a copy of its rows.
		/// </summary>
		public ListView GetListControl()
		{
			return m_lvPark;
		}

		
		public void LoadParkList()
		{

            Hashtable partitionHT;
            ArrayList partitionSearch;
            try
            {
                partitionHT = new Hashtable();
                partitionSearch = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)",Common.PATH_PARTITIONS);

                for (int i = 0 ; i < partitionSearch.Count ; i++)
                {
                    // Missing cmatTag or cn attributes leave empty strings, so partitions without
                    // a tag share the key "".
                    string tag = "";
                    string partitionName = "";

                    weltedex.ldap.CLdapEntry ldapEntry = (weltedex.ldap.CLdapEntry) partitionSearch[i];
                    try
                    {
                        if (ldapEntry.Attributes.ContainsKey("cmatTag"))
                        {
                            tag = ((weltedex.ldap.CAttribute) ldapEntry.Attributes["cmatTag"]).Value;
                        }

                        if (ldapEntry.Attributes.ContainsKey("cn"))
                        {
                            partitionName = ((weltedex.ldap.CAttribute) ldapEntry.Attributes["cn"]).Value;

                        }
                        // Hashtable.Add throws on a duplicate tag; the catch logs it and keeps the
                        // first partition stored under that tag.
                        partitionHT.Add(tag,partitionName);

                    }
                    catch (Exception ex)
                    {
                        Debug.println(ex.ToString());
                    }
                }


                String partitionId = "";

                // Clearing happens only after the partition search has succeeded, so a failed
                // search leaves the old rows in place.
                m_lvPark.Items.Clear();

                //search park
                String parkString = "(&(cmatAddressT=" + 7 + ")(objectClass=cmocAddress))";

                // Selects address entries with cmatAddressT equal to 7 under the park pool path.
                ArrayList parkSearch = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(parkString,Common.PATH_PARK_POOL);
                for (int i = 0 ; i < parkSearch.Count ; i++)
                {	
                    weltedex.ldap.CLdapEntry ldapEntry = (weltedex.ldap.CLdapEntry) parkSearch[i];
                    partitionId = "";
                    if (ldapEntry.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        partitionId = ((weltedex.ldap.CAttribute) ldapEntry.Attributes["cmatPartitionId"]).Value;
                    }

                    // Cell order matches the column order No., Park Number, Partition,
                    // Description; cells not set stay null.
                    string[] parkTelDetails = new string[4];
                    parkTelDetails[0] = (i+1).ToString();

                    //park number
                    parkTelDetails[1] = ((weltedex.ldap.CAttribute) ldapEntry.Attributes["cmatAddressString"]).Value;

                    //partition
                    if (partitionId.CompareTo("") != 0)
                    {
                        try
                        {
                            // An id missing from the map gives null, so ToString throws; the catch
                            // logs it and the Partition cell stays empty.
                            parkTelDetails[2] = partitionHT[partitionId].ToString();
                        }
                        catch (Exception ex)
                        {
                            Debug.println(ex.ToString());
                        }
                    }

                    //description
                    if (ldapEntry.Attributes.ContainsKey("description"))
                    {
                        parkTelDetails[3] = ((weltedex.ldap.CAttribute) ldapEntry.Attributes["description"]).Value;
                    }


                    // The row keeps the LDAP entry, which delete and properties later read for its
                    // DN.
                    weltedex.share.MnmItem _parkListItem = new weltedex.share.MnmItem(parkTelDetails,ldapEntry);

                    m_lvPark.Items.Add(_parkListItem);

                }
            }
            catch (System.NullReferenceException nre)
            {
                //service probably disconnected, cannot do anything about it.
                Debug.println(nre.ToString());
            }
            catch (Exception ex)
            {
                // Any failure other than a null reference reaches the caller, for example
                // miRefresh_Click, which shows it.
                throw ex;
            }

		}

		private void m_lvPark_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				weltedex.share.MnmItem item = (weltedex.share.MnmItem) m_lvPark.SelectedItems[0];

				weltedex.ui.services.cm.feature.prop.ParkPropertiesFrm parkPropertiesFrm = 
					new weltedex.ui.services.cm.feature.prop.ParkPropertiesFrm(this,m_oServerNode,item.Entry.getDn());
				parkPropertiesFrm.ShowDialog(this);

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

		private void m_lvPark_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Column 0 holds row numbers, so it is compared numerically, which puts "10" after "9"
			// rather than after "1".
			weltedex.comm.ListViewItemComparer _lvwItemComparer = new weltedex.comm.ListViewItemComparer(e.Column);

			if (e.Column ==0 ) //number
			{
				_lvwItemComparer.bNumeric = true;
			}

			// The direction flips on every click whatever the column, so clicking column 1 and
			// then column 3 sorts descending and then ascending.
			switch (m_oParkSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					_lvwItemComparer.SortingType = SortOrder.Descending;
					m_lvPark.ListViewItemSorter = _lvwItemComparer;
					m_lvPark.Sort();
					m_oParkSorting = SortOrder.Descending;
					break;

				case SortOrder.Descending:
					_lvwItemComparer.SortingType = SortOrder.Ascending;
					m_lvPark.ListViewItemSorter = _lvwItemComparer;
					m_lvPark.Sort();
					m_oParkSorting = SortOrder.Ascending;
					break;
			}		
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Also reached with F5; exceptions rethrown by LoadParkList are handled here.
				LoadParkList();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
    }
}
