/*
 * Shows the IVR server devices found in the LDAP directory as rows in a list view, and offers
 * Telnet, Refresh (F5) and Properties actions on the rows. The constructor stores the server node
 * first, because every later step reads the DServer behind it. It then builds the controls, strips
 * the context menu for monitor-level users and fills the list. Row columns are fixed by the order
 * of the column headers, so the IP address is always sub-item 3. The Telnet menu item and the
 * mouse-down handler both read the IP address from there.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.device.prop;
using weltedex.comm;

namespace weltedex.ui.services.ivr
{
	#region Class IvrServerFrm
	/// <summary>
	/// IVR SERVER WINDOW
	/// </summary>
	public class IvrServerFrm : ContentControl, IUserLevel
	{

		//--------------------------------------------------------|
        //              SERVER NODE FOR CONFIGURATION            |
        //------------------------------------------------------||
        private MenuNode m_oServerNode = null;

        //-------------------------------------------------------||
        //               SORTING VARIABLE                         ||
        //-------------------------------------------------------||
        private SortOrder m_oSorting = SortOrder.None;

		private System.Windows.Forms.ColumnHeader chDeviceName;
		private System.Windows.Forms.ColumnHeader chModelName;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chIPAddress;
		private ContextMenuStrip cmsServer;
		private IContainer components = null;
        private weltedex.share.control.CListView lvServer;
        private ColumnHeader chDevicePool;
        private ColumnHeader chDescription;
        private ImageList imgServer;
        private ToolStripMenuItem miTelnet;
        private ToolStripMenuItem miRefresh;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem miProperties;

		/// <summary>
		/// levelControl must follow InitializeComponent, since it clears the context menu strip
		/// that InitializeComponent assigns to lvServer.
		/// </summary>
		public IvrServerFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;		
			InitializeComponent();

			initComponent();
			
			levelControl();

			loadIvrServerList();
		}


		#region IUserLevel members
		/// <summary>
		/// For a monitor-level user, lvServer loses both menu properties, so right-click shows no
		/// Telnet, Refresh or Properties. Double-click still opens Properties, because it is wired
		/// to the same handler.
		/// </summary>
		public void levelControl()
		{
			if (((DServer) m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				this.lvServer.ContextMenu = null;
				this.lvServer.ContextMenuStrip = null;
			}
		}

		#endregion
		#region IvrServerFrm_FormClosed
		/// <summary>
		/// Asks the node's form holder to drop its reference to this window when it closes.
		/// </summary>
		private void IvrServerFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_oServerNode != null)
			{				
				((DsForm) m_oServerNode.Forms).RemoveIvrServerFrm();
			}	
		}

		#endregion
		//------------------------------------------|
		//      LOAD DATA INTO LISTVIEW             |
		//------------------------------------------|
		private void loadIvrServerList()
		{
			// The list is cleared before the search, so a failure part-way leaves only the rows
			// added before it. A NullReferenceException is only logged. Any other exception is
			// logged and also shown in an error box.
			try
			{
				/** Variables */
				string sFilter = "";
				string sModelName = "";
				string sServerStatus = "";
				string sIPAddress = "";
				string sId = "";
				string sDesc = "";
				string sDevicePool = "";

				// Clear all items
				this.lvServer.Items.Clear();

				//Get device pool list
				Hashtable htDevicePool = Common.GetDevicePoolList(((DServer) m_oServerNode.DS).Ldap);

				/**Get IVR server in LDAP */				
				sFilter = "(&" + 
					"(apatModelT=" + 16 + ")" +
					"(objectClass=apocDevice))";

                // Searches the devices path for entries matching both the model-type value and the
                // device object class.
                ArrayList alSso = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);
				for (int i=0; i<alSso.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)alSso[i];
					int nType = 0; //ServerType
					sIPAddress = "";
					sDesc = "";
					sModelName = "";
					sDevicePool = "";

					// DESCRIPTION
					if (entry.Attributes.ContainsKey("description"))
					{
						sDesc = ((CAttribute)entry.Attributes["description"]).Value;
					}

					//MODEL NAME
					if (entry.Attributes.ContainsKey("apatModel"))
					{
						// sId is not reset per entry, but sModelName is, so an entry without
						// apatModel shows an empty Model cell.
						sId = ((CAttribute)entry.Attributes["apatModel"]).Value;
                        sModelName = Common.GetParsedRdnValue(Common.GetRdnText(sId));
					}

					// IP ADDRESS
					if (entry.Attributes.ContainsKey("apatIpAddress"))
					{
						// The IPv4 attribute wins when both are present; the IPv6 one is used only
						// as a fallback.
						sIPAddress = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
					}
					else if (entry.Attributes.ContainsKey("apatIp6Address"))
					{
						sIPAddress = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
					}

					//Device Pool
					if (entry.Attributes.ContainsKey("apatDevicePoolId"))
					{
						string sDevicePoolKey = ((CAttribute)entry.Attributes["apatDevicePoolId"]).Value;
						
						// An entry that has no pool attribute shows an empty cell. A pool id
						// missing from the lookup table shows "default".
						if (htDevicePool.ContainsKey(sDevicePoolKey))
						{
							sDevicePool = htDevicePool[sDevicePoolKey].ToString();
						}
						else
						{
							sDevicePool = "default";
						}
					}
					
					// Stays "Unknown" when the entry has no ivratProfileRef, because no state
					// lookup is made then.
					sServerStatus = "Unknown"; //INIT
					
					//STATE: Enable/disable (R7.0)
					if (entry.Attributes.ContainsKey("ivratProfileRef"))
					{
						Hashtable htProperty = null;
						string sRef = ((CAttribute)entry.Attributes["ivratProfileRef"]).Value;

						//Get entry
						htProperty = ((DServer) m_oServerNode.DS).Ldap.getProperty(sRef);

						if (htProperty.ContainsKey("apatServiceEnable"))
						{
							// This is a case-sensitive comparison, so only the exact text FALSE
							// marks the service disabled. Any other value, or a missing attribute,
							// falls through to the live status query for the IP.
							if (((CAttribute)htProperty["apatServiceEnable"]).Value.CompareTo("FALSE")== 0)
							{
								sServerStatus = Common.GetServerStateString(Common.SERVER_STATE_DISABLE);
							}
							else
							{
								sServerStatus = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_IVR_SERVER, sIPAddress);
							}
						}
						else
						{
							sServerStatus = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_IVR_SERVER, sIPAddress);
						}

					}

					// The order here must match the column headers, because other handlers read
					// the IP address back from index 3.
					string[] sDeviceList = {((CAttribute)entry.Attributes["cn"]).Value, 
											  sModelName, 
											  sServerStatus, 
											  sIPAddress,
											  sDevicePool,
                                              sDesc};

					MnmItem item = new MnmItem(sDeviceList, entry);
					item.Type = nType;
					item.ImageIndex = 0;

					this.lvServer.Items.Add(item);
				}
			}
			catch(NullReferenceException e)
			{
				weltedex.debug.DebugView.Debug.println(e.ToString());
			}
			catch(Exception e)
			{
				weltedex.debug.DebugView.Debug.println(e.ToString());
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 			
		}

		#region lvServer_ColumnClick
		/// <summary>
		/// The direction toggles from the last click on any column. For example, clicking column 0
		/// sorts it descending. Clicking column 2 next then sorts ascending, even though column 2
		/// was never sorted before.
		/// </summary>
		private void lvServer_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Create Comparer.
			ListViewItemComparer oComparer = new ListViewItemComparer(e.Column);

			// Sotring order 
			switch (m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					oComparer.SortingType = SortOrder.Descending;
					lvServer.ListViewItemSorter = oComparer;
					lvServer.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oComparer.SortingType = SortOrder.Ascending;
					lvServer.ListViewItemSorter = oComparer;
					lvServer.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}			
		}

		#endregion

		private void lvServer_MouseDown(object sender, MouseEventArgs e)
		{			
			if (e.Button == MouseButtons.Right)
			{
				// GetItemAt returns null when the click falls on empty space or a header area, and
				// the else branch handles that case.
				MnmItem item = (MnmItem)this.lvServer.GetItemAt(e.X, e.Y);	
			
				// When clicked location is in ListView
				if (item != null)
				{
					int i = 0;
					
					// Re-enables every menu entry first, because an earlier click on empty space
					// may have left them disabled.
					for (i = 0; i < cmsServer.Items.Count; i++)
					{
						cmsServer.Items[i].Enabled = true;
					}

					//USE: BASIC Model
					string sIP = item.SubItems[3].Text;

					// A blank or whitespace-only IP cell disables Telnet, since there is nothing
					// to pass to telnet.exe.
					if (sIP.Trim().Length > 0)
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
					// Refresh is not touched here, so it stays usable when no row is under the
					// cursor.
					this.miProperties.Enabled = false;
					this.miTelnet.Enabled = false;
				}
			}
		}

		private void miTelnet_Click(object sender, EventArgs e)
		{
			// Get selected item
            MnmItem item = (MnmItem)this.lvServer.SelectedItems[0];
            
			if(item!= null)
			{
				string sIPAddress = item.SubItems[3].Text;
                
				//Execute telnet
				try
				{
                    // Runs telnet.exe through the shell with the row's IP address as its only
                    // argument. A failed launch is reported in an error box.
                    ProcessStartInfo psi = new ProcessStartInfo("telnet.exe");
                    psi.UseShellExecute = true;
                    psi.Arguments = sIPAddress;

                    Process.Start(psi);
				}
				catch (Exception e1)
				{
					MessageBox.Show(this, e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			this.loadIvrServerList();
		}

        /// <summary>
        /// Also wired to lvServer.DoubleClick. The selected entry's DN opens a modal dialog for the
        /// IVR model type. With no selected row the indexer throws, and its message appears in the
        /// error box.
        /// </summary>
        private void miProperties_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Get selected item
                MnmItem item = (MnmItem)this.lvServer.SelectedItems[0];

                // Property Form
                ServerPropertiesFrm ipff = new ServerPropertiesFrm(m_oServerNode, item.Entry.getDn(),ModelType.mtIvr);
                ipff.ShowDialog(this);
            }
            catch (Exception e1)
            {
                MessageBox.Show(this, e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The cursor is restored in finally, so it resets after an error as well as after
                // the dialog closes.
                this.Cursor = Cursors.Default;
            }
        }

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
		/// Sets up the six columns, the context menu of Telnet, Refresh (F5), a separator and
		/// Properties, and the single-image list. It also wires DoubleClick, ColumnClick and
		/// MouseDown.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IvrServerFrm));
            this.lvServer = new weltedex.share.control.CListView();
            this.chDeviceName = new System.Windows.Forms.ColumnHeader();
            this.chModelName = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chIPAddress = new System.Windows.Forms.ColumnHeader();
            this.chDevicePool = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsServer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miTelnet = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.imgServer = new System.Windows.Forms.ImageList(this.components);
            this.cmsServer.SuspendLayout();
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
            this.lvServer.ContextMenuStrip = this.cmsServer;
            this.lvServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvServer.FullRowSelect = true;
            this.lvServer.GridLines = true;
            this.lvServer.IsSubItemNotChanged = false;
            this.lvServer.LargeImageList = this.imgServer;
            this.lvServer.Location = new System.Drawing.Point(0, 26);
            this.lvServer.Name = "lvServer";
            this.lvServer.Size = new System.Drawing.Size(658, 441);
            this.lvServer.SmallImageList = this.imgServer;
            this.lvServer.TabIndex = 9;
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
            // cmsServer
            // 
            this.cmsServer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTelnet,
            this.miRefresh,
            this.toolStripMenuItem2,
            this.miProperties});
            this.cmsServer.Name = "cmsServer";
            this.cmsServer.Size = new System.Drawing.Size(153, 98);
            // 
            // miTelnet
            // 
            this.miTelnet.Name = "miTelnet";
            this.miTelnet.Size = new System.Drawing.Size(152, 22);
            this.miTelnet.Text = "Telnet";
            this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.miRefresh.Size = new System.Drawing.Size(152, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(152, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // imgServer
            // 
            this.imgServer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgServer.ImageStream")));
            this.imgServer.TransparentColor = System.Drawing.Color.Transparent;
            this.imgServer.Images.SetKeyName(0, "");
            // 
            // IvrServerFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvServer);
            this.Name = "IvrServerFrm";
            this.Controls.SetChildIndex(this.lvServer, 0);
            this.cmsServer.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#region initComponent
		/// <summary>
		/// Sets the window title after the designer setup has run.
		/// </summary>
		public void initComponent()
		{
			// Insert code required on object creation below this point.
			this.Text = "IVR Server";
		}

		#endregion

	}

	#endregion

}
