/*
 * Shows the server devices stored in the LDAP directory of the server node passed to the
 * constructor as a sortable list, with a context menu to add, edit, delete or open a telnet
 * session to them. LoadServerList rebuilds every row from one directory search, and each add, edit
 * or refresh handler calls it afterwards so the list matches the directory. Each row is an MnmItem
 * that keeps its LDAP entry and model type, which the delete and properties handlers use to choose
 * the matching factory call or dialog. When the form closes, it tells the node's DsForm to release
 * it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using weltedex.share.control;

namespace weltedex.ui.device
{
	/// <summary>
	/// List of servers stored in the directory.
	/// </summary>
	public class ServerListFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sort direction of the last column click, shared by all columns; it starts as None, so
		/// the first click on any column sorts descending.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oSorting;
		private System.Windows.Forms.ColumnHeader chDeviceName;
		private System.Windows.Forms.ColumnHeader chModelName;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chIPAddress;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ImageList imageListServer;
		/// <summary>
		/// Source of the directory connection (DS), the owning form (Forms) and the title text;
		/// every handler depends on it.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;
		private System.Windows.Forms.ContextMenu cmServers;
		private System.Windows.Forms.MenuItem miAddServer;
		private System.Windows.Forms.MenuItem miDelete;
		private System.Windows.Forms.MenuItem miSplit;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem miProperties;
		private weltedex.share.control.CListView lvServer;
		private System.Windows.Forms.MenuItem miAddAutoUpgradeServer;
		private System.Windows.Forms.MenuItem miTelnet;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.ColumnHeader chDevicePool;
		private System.Windows.Forms.MenuItem miAddBroadcastingServer;
		private System.Windows.Forms.MenuItem miPresenceServer;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// <param name="oServerNode">Server node</param>
		/// </summary>
		public ServerListFrm(
			weltedex.share.MenuNode oServerNode)
		{
			// Stored before InitializeComponent so the title line below can use it.
			m_oServerNode = oServerNode;

			InitializeComponent();

			// The node text is cut at its last '(', so a node titled "Main (3)" gives the caption
			// "Servers - Main ". Text without a '(' makes Substring throw here.
			this.Text = this.Text + " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerListFrm));
			this.lvServer = new weltedex.share.control.CListView();
			this.chDeviceName = new System.Windows.Forms.ColumnHeader();
			this.chModelName = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chIPAddress = new System.Windows.Forms.ColumnHeader();
			this.chDevicePool = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmServers = new System.Windows.Forms.ContextMenu();
			this.miAddServer = new System.Windows.Forms.MenuItem();
			this.miAddAutoUpgradeServer = new System.Windows.Forms.MenuItem();
			this.miAddBroadcastingServer = new System.Windows.Forms.MenuItem();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.miSplit = new System.Windows.Forms.MenuItem();
			this.miTelnet = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.imageListServer = new System.Windows.Forms.ImageList(this.components);
			this.miPresenceServer = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvServer
			// 
			this.lvServer.AllowDrop = true;
			this.lvServer.BackColor = System.Drawing.SystemColors.Window;
			this.lvServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvServer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chDeviceName,
																					   this.chModelName,
																					   this.chStatus,
																					   this.chIPAddress,
																					   this.chDevicePool,
																					   this.chDescription});
			this.lvServer.ContextMenu = this.cmServers;
			this.lvServer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvServer.FullRowSelect = true;
			this.lvServer.GridLines = true;
			this.lvServer.Location = new System.Drawing.Point(0, 0);
			this.lvServer.Name = "lvServer";
			this.lvServer.Size = new System.Drawing.Size(728, 381);
			this.lvServer.SmallImageList = this.imageListServer;
			this.lvServer.TabIndex = 5;
			this.lvServer.UseCompatibleStateImageBehavior = false;
			this.lvServer.View = System.Windows.Forms.View.Details;
			this.lvServer.DoubleClick += new System.EventHandler(this.miProperties_Click);
			this.lvServer.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvServer_ColumnClick);
			this.lvServer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvServer_MouseDown);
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
			this.chDescription.Width = 200;
			// 
			// cmServers
			// 
			this.cmServers.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miAddServer,
																					  this.miAddAutoUpgradeServer,
																					  this.miAddBroadcastingServer,
																					  this.miPresenceServer,
																					  this.miDelete,
																					  this.miSplit,
																					  this.miTelnet,
																					  this.miRefresh,
																					  this.menuItem2,
																					  this.miProperties});
			// 
			// miAddServer
			// 
			this.miAddServer.Index = 0;
			this.miAddServer.Text = "Add MCU Server";
			this.miAddServer.Click += new System.EventHandler(this.miAddServer_Click);
			// 
			// miAddAutoUpgradeServer
			// 
			this.miAddAutoUpgradeServer.Index = 1;
			this.miAddAutoUpgradeServer.Text = "Add Auto-Upgrade Server";
			this.miAddAutoUpgradeServer.Click += new System.EventHandler(this.miAddAutoUpgradeServer_Click);
			// 
			// miAddBroadcastingServer
			// 
			this.miAddBroadcastingServer.Index = 2;
			this.miAddBroadcastingServer.Text = "Add Broadcasting Server";
			this.miAddBroadcastingServer.Click += new System.EventHandler(this.miAddBroadcastingServer_Click);
			// 
			// miDelete
			// 
			this.miDelete.Index = 4;
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miSplit
			// 
			this.miSplit.Index = 5;
			this.miSplit.Text = "-";
			// 
			// miTelnet
			// 
			this.miTelnet.Index = 6;
			this.miTelnet.Text = "Telnet";
			this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 7;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 8;
			this.menuItem2.Text = "-";
			// 
			// miProperties
			// 
			this.miProperties.Index = 9;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// imageListServer
			// 
			this.imageListServer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListServer.ImageStream")));
			this.imageListServer.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListServer.Images.SetKeyName(0, "");
			// 
			// miPresenceServer
			// 
			this.miPresenceServer.Index = 3;
			this.miPresenceServer.Text = "Add Presence Server";
			this.miPresenceServer.Click += new System.EventHandler(this.miPresenceServer_Click);
			// 
			// ServerListFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(728, 381);
			this.Controls.Add(this.lvServer);
			this.Name = "ServerListFrm";
			this.Text = "Servers";
			this.Closed += new System.EventHandler(this.ServerListFrm_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Triggers when this form is closed
		/// </summary>
		private void ServerListFrm_Closed(object sender, System.EventArgs e)
		{
			// Lets the owning DsForm drop its reference to this list once the window has closed.
			if (m_oServerNode!=null)
			{
				((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveServerListFrm();
			}
		}

		/// <summary>
		/// Load server list
		/// </summary>
		public void LoadServerList()
		{
			// Any failure in the search or in reading an entry aborts the whole load. Rows are
			// cleared first, so the list stays empty after a failed load.
			try 
			{

				string strStatus = "";
				string strModel = "";
				string strIP = "";
				string strDescription = "";
				string strDevicePool = "";

				lvServer.Items.Clear();

				// Maps device pool DNs to display names for the pool column; it is fetched once
				// per load, not once per entry.
				Hashtable htPoolList = weltedex.comm.Common.GetDevicePoolList(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);

				// LDAP filter that matches entries whose model type is MCU, broadcasting, presence
				// or auto-upgrade and whose objectClass is one of the three device classes. Both
				// conditions must hold.
				strStatus = "(&(|(apatModelT=" + (weltedex.comm.Common.AP_MODEL_MCU).ToString() + ")"+
					"(apatModelT=" + (weltedex.comm.Common.AP_MODEL_BROADCASTING_SERVER).ToString() + ")" +
					"(apatModelT=" + (weltedex.comm.Common.AP_MODEL_PRESENCE_SERVER).ToString() + ")" +
					"(apatModelT=" + (weltedex.comm.Common.AP_MODEL_AUTO_UPGRADE_SERVER).ToString() + "))" +
					"(|(objectClass=cmocDevice)" +
					"(objectClass=apocDevice)" +
					"(objectClass=confocDevice)))";

				// Searches under the devices path; each result is a CLdapEntry whose attributes
				// are read by name below.
				ArrayList results = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strStatus, weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_DEVICES));
				for(int index = 0;index < results.Count;index ++)
				{
					weltedex.ldap.CLdapEntry  oEntry =(weltedex.ldap.CLdapEntry)results[index];

					// Column values are reset for each entry so a value from the previous entry
					// never carries over into a row that lacks that attribute.
					int status = weltedex.comm.Common.TERMINAL_STATE_OUT_OF_SERVICE;
					int modelType = 0;
					strModel = "";
					strIP = "";
					strDescription = "";
					strDevicePool = "";
					// A non-numeric model type makes int.Parse throw and ends the load through the
					// catch below. An absent model type leaves 0, which matches none of the delete
					// or properties branches except the generic dialog.
					if (oEntry.Attributes.ContainsKey("apatModelT"))
					{
						modelType = int.Parse(((weltedex.ldap.CAttribute)oEntry.Attributes["apatModelT"]).Value);
					}
					if (oEntry.Attributes.ContainsKey("description"))
					{
						strDescription = ((weltedex.ldap.CAttribute)oEntry.Attributes["description"]).Value;
					}
					// The model column is filled only when apatModel exists. For auto-upgrade
					// servers it shows the type name; for the others it shows the value of the
					// first RDN of the model DN.
					if (oEntry.Attributes.ContainsKey("apatModel"))
					{
						if (modelType == weltedex.comm.Common.AP_MODEL_AUTO_UPGRADE_SERVER)
						{
							strModel = weltedex.comm.Common.GetModelTypeString(modelType);
						}
						else
						{
							string modelDn = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatModel"]).Value;
							strModel = weltedex.comm.Common.GetParsedRdnValue(weltedex.comm.Common.GetRdnText(modelDn));
						}
					}
					
					//MCU Server
					if (modelType == weltedex.comm.Common.AP_MODEL_MCU)
					{
						// MCU servers take their address only from cmatUserInputIp. Other servers
						// use apatIpAddress first and fall back to the "user.input.ip" token in
						// apatProps when an IPv6 address is present.
						if (oEntry.Attributes.ContainsKey("cmatUserInputIp"))
						{
							strIP = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatUserInputIp"]).Value;
						}
					}
					// Non MCU Server
					else
					{
						if (oEntry.Attributes.ContainsKey("apatIpAddress"))
						{
							strIP = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
						}
						else if (oEntry.Attributes.ContainsKey("apatIp6Address") && oEntry.Attributes.ContainsKey("apatProps"))
						{
							string props = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatProps"]).Value;
							weltedex.comm.CAttributeToken oToken = new weltedex.comm.CAttributeToken(props);
							if (oToken.Name.ContainsKey("user.input.ip"))
							{
								strIP = oToken.Name["user.input.ip"].ToString();
							}
						}
					}

					// A pool DN missing from the pool table shows as "default"; an entry with no
					// pool attribute leaves the column empty.
					if(oEntry.Attributes.ContainsKey("apatDevicePoolId"))
					{
						string devicePoolDn = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatDevicePoolId"]).Value;
						if (htPoolList.ContainsKey(devicePoolDn))
						{
							strDevicePool = htPoolList[devicePoolDn].ToString();
						}
						else
						{
							strDevicePool = "default";
						}
					}

                    // The order here fixes the column order. The telnet code reads the IP at
                    // sub-item index 3, so the IP must stay fourth. The cn attribute is read
                    // without a presence check.
                    string[] stItem = {((weltedex.ldap.CAttribute)oEntry.Attributes["cn"]).Value,
										  strModel,
										  weltedex.comm.Common.GetTerminalStateString(status),
										  strIP,
										  strDevicePool,
										  strDescription};

					// The row keeps its LDAP entry and model type for the delete and properties
					// handlers.
					weltedex.share.MnmItem lItem = new weltedex.share.MnmItem(stItem, oEntry);
					lItem.Type = modelType;
					lItem.ImageIndex = 0;
					lvServer.Items.Add(lItem);
						
				}

			}
			catch(Exception err) 
			{
                // TimeoutRestart receives the node and the error text after the user has seen the
                // message.
                System.Diagnostics.Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, err.ToString());
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
			}
		}

		private void lvServer_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The comparer compares the clicked column's text. The direction flips from the last
			// stored direction, whichever column was clicked before.
			weltedex.comm.ListViewItemComparer lSorter = new weltedex.comm.ListViewItemComparer( e.Column);

			// Example: None → descending, then ascending, then descending again on each later
			// click.
			switch (m_oSorting)
			{
				case SortOrder.None :
				case SortOrder.Ascending :
					lSorter.SortingType = SortOrder.Descending;
					lvServer.ListViewItemSorter = lSorter;
					lvServer.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending :
					lSorter.SortingType = SortOrder.Ascending;
					lvServer.ListViewItemSorter = lSorter;
					lvServer.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}

		}

		/// <summary>
		/// Triggered when this list is clicked
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void lvServer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only right clicks change menu state, and they do so before the context menu opens.
			if (e.Button == MouseButtons.Right)
			{
				weltedex.share.MnmItem lItem =(weltedex.share.MnmItem)lvServer.GetItemAt(e.X, e.Y);
				if (lItem != null)
				{
					// unlock all menu items
					for (int index = 0; index < cmServers.MenuItems.Count; index ++)
					{
						// Every item, separators included, is re-enabled each time a row is hit,
						// which undoes any disabling from an earlier click on empty space.
						cmServers.MenuItems[index].Enabled = true;
					}

					// telnet
					string sIPAddress = lItem.SubItems[3].Text;
					// Telnet is offered only when the row's IP column (sub-item 3) holds something
					// besides whitespace.
					if (sIPAddress.Trim().Length > 0)
					{
						miTelnet.Enabled = true;
					}
					else
					{
						miTelnet.Enabled = false;
					}
				}
				else
				{
					// lock item
					miDelete.Enabled = false;
					// Clicking empty space turns off the items that need a row. The add and
					// refresh items keep whatever state they already had.
					miProperties.Enabled = false;
					miTelnet.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Triggered when "Add" button is clicked
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void miAddServer_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// The wait cursor is restored in finally on both success and failure.
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// The same dialog class is used for editing in miProperties_Click, where it is
				// given an entry path.
				weltedex.ui.device.prop.ServerPropertiesFrm frmProperties = new weltedex.ui.device.prop.ServerPropertiesFrm(m_oServerNode, weltedex.comm.ContentType.ctAdd);
				// The dialog is modal, so the reload below runs only after it closes, whether or
				// not anything was saved.
				frmProperties.ShowDialog(this);
				LoadServerList();
			}
			catch (Exception err) 
			{
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally 
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Triggered when "Add Auto-upgrade Server" menu item is clicked
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void miAddAutoUpgradeServer_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// A null first argument and no path open the dialog in add mode. The properties
				// handler passes an entry path to edit instead.
				weltedex.ui.device.prop.AutoUpgradeServerPropertiesFrm frmProperties = new weltedex.ui.device.prop.AutoUpgradeServerPropertiesFrm(null, m_oServerNode);
				frmProperties.ShowDialog(this);
				LoadServerList();
			}
			catch (Exception err) 
			{
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
			}
			finally 
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Triggered when "Add Broadcasting Server" menu item is clicked
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void miAddBroadcastingServer_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Same add pattern as for auto-upgrade servers: a modal dialog, then a full
				// reload.
				weltedex.ui.device.prop.BroadcastingServerPropertiesFrm frmProperties = new weltedex.ui.device.prop.BroadcastingServerPropertiesFrm(null, m_oServerNode);
				frmProperties.ShowDialog(this);
				LoadServerList();
			}
			catch (Exception err) 
			{
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
            }
			finally 
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Triggered when "Add Presence Server" menu item is clicked
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void miPresenceServer_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// This dialog receives the list form itself, and no reload follows here.
				weltedex.ui.device.prop.PresenceServerPropertiesFrm frmProperties = new weltedex.ui.device.prop.PresenceServerPropertiesFrm(this, m_oServerNode);
				frmProperties.ShowDialog(this);
			}
			catch (Exception err) 
			{
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
            }
			finally 
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Triggered when "Delete" button is clicked
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void miDelete_Click(object sender, System.EventArgs e)
		{
			// One confirmation covers all selected rows.
			if (MessageBox.Show(this, "Do you want to delete server?",
				"Confirm", 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try 
				{
					// Removing a row from Items also drops it from SelectedItems, so the loop
					// always takes index 0 and stops when the selection is empty. A row of any
					// other model type returns at once, which leaves it and the rows after it
					// selected and in the list.
					while(lvServer.SelectedItems.Count > 0) 
					{
						weltedex.share.MnmItem lItem =(weltedex.share.MnmItem)lvServer.SelectedItems[0];
						//MCU Server
						if (lItem.Type == weltedex.comm.Common.AP_MODEL_MCU)
						{
								//1.delete MCU Server
							weltedex.comm.DeviceFactory.RemoveMCUDevice(m_oServerNode, lItem.Entry);

							//2. send notify
							if (lItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
							{
								string mcuDn = ((weltedex.ldap.CAttribute)lItem.Entry.Attributes["cmatTerminalRef"]).Value;
								try 
								{
									string id = weltedex.comm.Common.GetParsedRdnValue(weltedex.comm.Common.GetRdnText(mcuDn));
									// The notify path ends with the RDN value of the terminal
									// reference DN. A failure here is only traced, so the row is
									// still removed after the MCU entry is deleted.
									weltedex.comm.Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/server/mcu/remove/" + id);
								}
								catch(Exception err)
								{
                                    // Traced only when DEBUG_EXCEPTION is set; the delete loop
                                    // then continues.
                                    Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, err.ToString());
								}
							}
						}
						//Auto-Upgraded Server
						else if (lItem.Type == weltedex.comm.Common.AP_MODEL_AUTO_UPGRADE_SERVER)
						{
							weltedex.comm.DeviceFactory.RemoveAutoUpgradeServer(m_oServerNode, lItem.Entry);
						}
						//Braodcasting Server
						else if (lItem.Type == weltedex.comm.Common.AP_MODEL_BROADCASTING_SERVER)
						{
							weltedex.comm.DeviceFactory.RemoveBroadcastingServer(m_oServerNode, lItem.Entry.getDn());
						}
						//Presence Server
						else if (lItem.Type == weltedex.comm.Common.AP_MODEL_PRESENCE_SERVER)
						{
							weltedex.comm.DeviceFactory.RemovePresenceServer(m_oServerNode, lItem.Entry.getDn());
						}
                        else
                        {
                            //unknown type, do nothing
                            return;
                        }

						//3 remove
						lvServer.Items.Remove(lItem);
					}
				}
				catch(Exception err) 
				{
                    // An error stops the loop. Rows removed before the error stay removed, and the
                    // rest stay selected.
                    System.Diagnostics.Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, err.ToString());
					MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
                }
			}
		}

		/// <summary>
		/// Triggered when "Refresh" button is clicked
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			// Reached from the menu item or its F5 shortcut.
			LoadServerList();
		}

		/// <summary>
		/// Triggered when "Properties" button is clicked
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Also wired to the list's double click. With no selected row this index throws,
				// and the catch below reports it.
				weltedex.share.MnmItem lItem =(weltedex.share.MnmItem)lvServer.SelectedItems[0];
				//Auto-Upgraded device server
				if (lItem.Type == weltedex.comm.Common.AP_MODEL_AUTO_UPGRADE_SERVER)
				{
					weltedex.ui.device.prop.AutoUpgradeServerPropertiesFrm frmProperties = new weltedex.ui.device.prop.AutoUpgradeServerPropertiesFrm(null, m_oServerNode, lItem.Entry.getFullPath());
					frmProperties.ShowDialog(this);
				}
				//Braodcasting eserver
				else if (lItem.Type == weltedex.comm.Common.AP_MODEL_BROADCASTING_SERVER)
				{
					weltedex.ui.device.prop.BroadcastingServerPropertiesFrm frmProperties = new weltedex.ui.device.prop.BroadcastingServerPropertiesFrm(null, m_oServerNode, lItem.Entry.getFullPath());
					frmProperties.ShowDialog(this);
				}
				//Presence server
				else if (lItem.Type == weltedex.comm.Common.AP_MODEL_PRESENCE_SERVER)
				{
					weltedex.ui.device.prop.PresenceServerPropertiesFrm frmProperties = new weltedex.ui.device.prop.PresenceServerPropertiesFrm(this, m_oServerNode, lItem.Entry.getFullPath());
					frmProperties.ShowDialog(this);
				}
				// APC device server AND TP Server
				else
				{
					// Any other model type, including MCU and unrecognised types, opens the
					// general server dialog for the entry's path.
					weltedex.ui.device.prop.ServerPropertiesFrm frmProperties = new weltedex.ui.device.prop.ServerPropertiesFrm(m_oServerNode, lItem.Entry.getFullPath());
					frmProperties.ShowDialog(this);
				}
				// Reloads after every dialog so edits appear in the list.
				LoadServerList();
			}
			catch (Exception err) 
			{
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
			}
			finally 
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
		/// <summary>
		/// Get the ListView control
		/// </summary>
		/// <returns>ListView</returns>
		public ListView GetLvControl()
		{
			// Gives outside code direct access to the list control, for example to read or change
			// its rows.
			return lvServer;
		}

		/// <summary>
		/// Telnet
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void miTelnet_Click(object sender, System.EventArgs e)
		{
			weltedex.share.MnmItem lItem =(weltedex.share.MnmItem)lvServer.SelectedItems[0];

			if (lItem != null)
			{
				// Column 3 is the IP column filled by LoadServerList.
				string sIPAddress = lItem.SubItems[3].Text.Trim();
				if (Uri.CheckHostName(sIPAddress) == UriHostNameType.Unknown)
				{
					return;
				}

				// Shell execution starts the system telnet client with the host as its only
				// argument. The process is not tracked after it starts.
				ProcessStartInfo processInfo = new ProcessStartInfo("telnet.exe");
				processInfo.UseShellExecute = true;
				processInfo.Arguments = sIPAddress;
				Process.Start(processInfo);
			}
		}

	}
}
