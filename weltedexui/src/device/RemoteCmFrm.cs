/*
 * Lists remote call manager device entries read from the server node's LDAP directory and lets the
 * user add, delete, inspect, telnet to or launch SMM against them. The server node passed to the
 * constructor supplies both the directory connection and the owning DsForm, which is told when
 * this window closes. LoadRemoteCmList rebuilds the list view, and each row is an MnmItem carrying
 * its source LDAP entry. The context-menu handlers act on that entry: they delete it, open
 * properties for its full path, or read its attributes to build a command line. The right-click
 * handler enables or disables menu items before the menu shows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using weltedex.ui.device.prop;

namespace weltedex.ui.device
{
	public class RemoteCmFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Current sort direction shared by all columns, so clicking any header flips it; it starts
		/// as None, so the first click sorts descending.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oSorting;
		private System.Windows.Forms.ColumnHeader chDeviceName;
		private System.Windows.Forms.ColumnHeader chModelName;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chIPAddress;
		private System.Windows.Forms.ColumnHeader chDevicePool;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ContextMenu cmRemoteCm;
		private System.Windows.Forms.MenuItem miAdd;
		private System.Windows.Forms.MenuItem miDelete;
		private System.Windows.Forms.MenuItem miSplit;
		private System.Windows.Forms.MenuItem miTelnet;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.MenuItem miConnectSmm;
		private CListView lvRemoteCm;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Source of the LDAP connection (through its DS cast to DServer) and of the DsForm
		/// notified on close; every handler assumes it is set.
		/// </summary>
		private MenuNode m_oServerNode = null;

		public RemoteCmFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			
			InitializeComponent();

			this.Text += " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('(') );	
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Context-menu order follows the Index values, so Connect SMM (index 4) sits between
		/// Telnet and Refresh; Properties reuses the double-click handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RemoteCmFrm));
			this.lvRemoteCm = new CListView();
			this.chDeviceName = new System.Windows.Forms.ColumnHeader();
			this.chModelName = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chIPAddress = new System.Windows.Forms.ColumnHeader();
			this.chDevicePool = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.cmRemoteCm = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.miSplit = new System.Windows.Forms.MenuItem();
			this.miTelnet = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.miConnectSmm = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvRemoteCm
			// 
			this.lvRemoteCm.AllowDrop = true;
			this.lvRemoteCm.BackColor = System.Drawing.SystemColors.Window;
			this.lvRemoteCm.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvRemoteCm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chDeviceName,
																						 this.chModelName,
																						 this.chStatus,
																						 this.chIPAddress,
																						 this.chDevicePool,
																						 this.chDescription});
			this.lvRemoteCm.ContextMenu = this.cmRemoteCm;
			this.lvRemoteCm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRemoteCm.FullRowSelect = true;
			this.lvRemoteCm.GridLines = true;
			this.lvRemoteCm.Location = new System.Drawing.Point(0, 0);
			this.lvRemoteCm.Name = "lvRemoteCm";
			this.lvRemoteCm.Size = new System.Drawing.Size(712, 421);
			this.lvRemoteCm.SmallImageList = this.imageList;
			this.lvRemoteCm.TabIndex = 6;
			this.lvRemoteCm.View = System.Windows.Forms.View.Details;
			this.lvRemoteCm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvRemoteCm_MouseDown);
			this.lvRemoteCm.DoubleClick += new System.EventHandler(this.lvRemoteCm_DoubleClick);
			this.lvRemoteCm.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvRemoteCm_ColumnClick);
			// 
			// chDeviceName
			// 
			this.chDeviceName.Text = "Device Name";
			this.chDeviceName.Width = 110;
			// 
			// chModelName
			// 
			this.chModelName.Text = "Model";
			this.chModelName.Width = 86;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 85;
			// 
			// chIPAddress
			// 
			this.chIPAddress.Text = "IP Address";
			this.chIPAddress.Width = 100;
			// 
			// chDevicePool
			// 
			this.chDevicePool.Text = "Device Pool";
			this.chDevicePool.Width = 90;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 201;
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cmRemoteCm
			// 
			this.cmRemoteCm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miAdd,
																					   this.miDelete,
																					   this.miSplit,
																					   this.miTelnet,
																					   this.miConnectSmm,
																					   this.miRefresh,
																					   this.menuItem2,
																					   this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Remote Call Manager";
			this.miAdd.Click += new System.EventHandler(this.miAdd_Click);

			// 
			// miDelete
			// 
			this.miDelete.Index = 1;
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miSplit
			// 
			this.miSplit.Index = 2;
			this.miSplit.Text = "-";
			// 
			// miTelnet
			// 
			this.miTelnet.Index = 3;
			this.miTelnet.Text = "Telnet";
			this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 5;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "-";
			// 
			// miProperties
			// 
			this.miProperties.Index = 7;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.lvRemoteCm_DoubleClick);
			// 
			// miConnectSmm
			// 
			this.miConnectSmm.Index = 4;
			this.miConnectSmm.Text = "Connect SMM";
			this.miConnectSmm.Click += new System.EventHandler(this.miConnectSmm_Click);
			// 
			// RemoteCmFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(712, 421);
			this.Controls.Add(this.lvRemoteCm);
			this.Name = "RemoteCmFrm";
			this.Text = "Remote Call Managers";
			this.Closed += new System.EventHandler(this.RemoteCmFrm_Closed);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Tells the DsForm behind the server node to drop its reference to this window.
		/// </summary>
		private void RemoteCmFrm_Closed(object sender, System.EventArgs e)
		{
			if (m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveRemoteCmFrm();
			}
		}

		/// <summary>
		/// Clears the list first, so if the search throws, the rows added before the error stay and
		/// the user is sent through TimeoutRestart.
		/// </summary>
		public void LoadRemoteCmList()
		{
			try
			{
				string sFilter = "";
				
				string sModel = "";
				string sIpAddress = "";
				string sDescription = "";
				string sDevicePoolName = "";

				int nRegState;

				lvRemoteCm.Items.Clear();

				// Maps device pool ids to names; it is fetched once and reused for every entry.
				Hashtable oHashDevicePoolId =Common.GetDevicePoolList(((DServer)m_oServerNode.DS).Ldap);

				// Evaluates to (&(objectClass=apocDevice)(apatModelT=1)) under the devices search
				// base.
				sFilter = "(&" 
							+ "(objectClass=apocDevice)" 
							+ "(apatModelT=" + 1 + ")" 
							+ ")" ;
				
				ArrayList arrayList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));
				for(int i = 0 ; i < arrayList.Count; i++)
				{
					CLdapEntry oCurrentLdapEntry = (CLdapEntry)arrayList[i];
					
					nRegState = 100;
					
					// These are reset for each entry, so a missing attribute gives an empty
					// cell.
					sIpAddress = "";
					sDescription = "";
					sModel = "";
					sDevicePoolName = "";
					if( oCurrentLdapEntry.Attributes.ContainsKey("description")) 
					{
						sDescription = ((CAttribute)oCurrentLdapEntry.Attributes["description"]).Value;
					}

					if( oCurrentLdapEntry.Attributes.ContainsKey("apatModel")) 
					{
						string sModelDn = ((CAttribute)oCurrentLdapEntry.Attributes["apatModel"]).Value;
						sModel = Common.GetParsedRdnValue(Common.GetRdnText(sModelDn));
					}
					
					if( oCurrentLdapEntry.Attributes.ContainsKey("apatIpAddress")) 
					{
						sIpAddress = ((CAttribute)oCurrentLdapEntry.Attributes["apatIpAddress"]).Value;
					}
					
					// A pool id with no match in the map shows "default", while an entry without
					// the attribute keeps an empty cell.
					if( oCurrentLdapEntry.Attributes.ContainsKey("apatDevicePoolId")) 
					{
						string sDevicePoolId = ((CAttribute)oCurrentLdapEntry.Attributes["apatDevicePoolId"]).Value;
			
						if (oHashDevicePoolId.ContainsKey(sDevicePoolId))
						{
							sDevicePoolName = oHashDevicePoolId[sDevicePoolId].ToString();
						}
						else
						{
							sDevicePoolName = "default";
						}
					}
					
					// Cell order must match the column headers: name, model, status, IP, pool,
					// description; the status text always comes from the fixed nRegState.
					string[] saData = new string[6];
					saData[0] = ((CAttribute)oCurrentLdapEntry.Attributes["cn"]).Value;
					saData[1] = sModel;
					saData[2] = Common.GetTerminalStateString(nRegState);
					saData[3] = sIpAddress;
					saData[4] = sDevicePoolName;
					saData[5] = sDescription;
					MnmItem lvItem = new MnmItem(saData, oCurrentLdapEntry);
					lvItem.ImageIndex = 0;
					lvRemoteCm.Items.Add(lvItem);
				}
			}
			catch (Exception oException)
			{
				Trace.WriteLineIf(Common.DEBUG_EXCEPTION, oException.ToString());
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Hand);
				Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
			}
		}

		/// <summary>
		/// A new comparer is built for the clicked column each time, and the direction alternates
		/// from m_oSorting regardless of which column was clicked before.
		/// </summary>
		private void lvRemoteCm_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Create a comparer.
			ListViewItemComparer oSorter = new ListViewItemComparer(e.Column);
				
			// Set the ListViewItemSorter property
			switch (m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					oSorter.SortingType = SortOrder.Descending;
					lvRemoteCm.ListViewItemSorter = oSorter;
					lvRemoteCm.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oSorter.SortingType = SortOrder.Ascending;
					lvRemoteCm.ListViewItemSorter = oSorter;
					lvRemoteCm.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		/// <summary>
		/// Also handles the Properties menu item; it opens a modal properties dialog for the first
		/// selected entry's full path and restores the cursor in finally.
		/// </summary>
		private void lvRemoteCm_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				MnmItem oSelectedItem = (MnmItem)lvRemoteCm.SelectedItems[0];
				if (oSelectedItem != null)
				{
					RemoteCmPropertiesFrm oRemoteCmPropertiesFrm = new RemoteCmPropertiesFrm(this, m_oServerNode, oSelectedItem.Entry.getFullPath());
					oRemoteCmPropertiesFrm.ShowDialog(this);
				}
			}
			catch (Exception oException)
			{
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Hand);
				Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Updates menu enablement on right-click, before the context menu is shown.
		/// </summary>
		private void lvRemoteCm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				MnmItem oListViewItem = (MnmItem)lvRemoteCm.GetItemAt(e.X, e.Y);
				// did they click on an item?
				if(oListViewItem != null)
				{
					//make everything enabled 
					int j;
					// Enabling every item first undoes any disabling left over from an earlier
					// click on empty space.
					for(j = 0; j < cmRemoteCm.MenuItems.Count; j++)
					{
						cmRemoteCm.MenuItems[j].Enabled = true;
					}
					
					// Subitem 3 is the IP Address column; a blank or whitespace-only address
					// disables both Telnet and Connect SMM.
					string sTelnetDestination = oListViewItem.SubItems[3].Text;
					
					if (sTelnetDestination.Trim().Length > 0)
					{
						miTelnet.Enabled = true;
						miConnectSmm.Enabled = true;
					} 
					else
					{
						miTelnet.Enabled = false;
						miConnectSmm.Enabled = false;
					}
				}
				// if they didn't click on an item change the menu accordingly 
				else
				{
					// Add and Refresh keep their state here, so they stay usable without a
					// selection.
					miDelete.Enabled = false;
					miProperties.Enabled = false;
					miTelnet.Enabled = false;
					miConnectSmm.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Opens the properties dialog without an entry path, which is the add form of the
		/// constructor; errors only show a message.
		/// </summary>
		private void miAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				RemoteCmPropertiesFrm oRemoteCmPropertiesFrm = new RemoteCmPropertiesFrm(this, m_oServerNode);
				oRemoteCmPropertiesFrm.ShowDialog(this);
			}
			catch (Exception oException)
			{
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Hand);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void miDelete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, "Do you want to delete remote call-manager?", "Confirm", MessageBoxButtons.YesNo,  MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					// Each removal shrinks SelectedItems, which ends the loop; if a delete throws,
					// entries already deleted stay removed and the failing one stays listed.
					while(lvRemoteCm.SelectedItems.Count > 0)
					{
						MnmItem oMnmItem = (MnmItem)lvRemoteCm.SelectedItems[0];
						((DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getFullPath());
						lvRemoteCm.Items.Remove(oMnmItem);
					}
				}
				catch (Exception oException)
				{
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION, oException.ToString());
					MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Hand);
					Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
				}
			}
		}

		/// <summary>
		/// Starts the platform telnet client with the IP Address cell text as its only argument.
		/// </summary>
		private void miTelnet_Click(object sender, System.EventArgs e)
		{
			MnmItem oSelectedItem = (MnmItem)lvRemoteCm.SelectedItems[0];
			
			if (oSelectedItem != null)
			{
				string sTelnetDestination = oSelectedItem.SubItems[3].Text;
				
				ProcessStartInfo p = new ProcessStartInfo("telnet.exe");
				p.UseShellExecute = true;
				p.Arguments = sTelnetDestination;
				Process.Start(p);
			}
		}

		/// <summary>
		/// Reads the IP from the entry's apatIpAddress attribute rather than the list cell; with no
		/// such attribute nothing is launched.
		/// </summary>
		private void miConnectSmm_Click(object sender, System.EventArgs e)
		{
			MnmItem oSelectedItem = (MnmItem)lvRemoteCm.SelectedItems[0];
			
			if (oSelectedItem != null)
			{
				try
				{
					if( oSelectedItem.Entry.Attributes.ContainsKey("apatIpAddress")) 
					{
						string sIpAddress = ((CAttribute)oSelectedItem.Entry.Attributes["apatIpAddress"]).Value;
				
						string sLdapId = "";
						string sLdapPwd = "";
						string sLdapPort = "";
						
						// Keys absent from apatProps stay empty, which leaves consecutive spaces
						// in the argument string.
						if( oSelectedItem.Entry.Attributes.ContainsKey("apatProps")) 
						{
							string sApatProps = ((CAttribute)oSelectedItem.Entry.Attributes["apatProps"]).Value;

							CAttributeToken oAttributeToken = new CAttributeToken(sApatProps);
							if(oAttributeToken.Name.ContainsKey("ldap.id"))
							{
								sLdapId = oAttributeToken.Name["ldap.id"].ToString();
							}
						
							if(oAttributeToken.Name.ContainsKey("ldap.pwd"))
							{
								sLdapPwd = oAttributeToken.Name["ldap.pwd"].ToString();
							}

							if(oAttributeToken.Name.ContainsKey("ldap.port"))
							{
								sLdapPort = oAttributeToken.Name["ldap.port"].ToString();
							}
						}

						ProcessStartInfo p = new ProcessStartInfo(System.IO.Path.Combine(Common.SMM_FOLDER, "smm.exe"));
						p.UseShellExecute = true;
						// Arguments are passed positionally as id, password, IP, port and a fixed
						// base DN.
						p.Arguments = sLdapId + " " + sLdapPwd + " " + sIpAddress + " " + sLdapPort + " dc=minetor,dc=com" ;
						Process.Start(p);
					}
				}
				catch (Exception oException)
				{
					Trace.WriteLine(oException.ToString());
					MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Hand);
				}
			}
		}

		/// <summary>
		/// Reloads the whole list; this item is also bound to F5.
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadRemoteCmList();
		}

		/// <summary>
		/// Exposes the list view so other code can read or change its rows.
		/// </summary>
		public ListView GetLvControl()
		{
			return this.lvRemoteCm;
		}
	}
}
