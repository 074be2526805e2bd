/*
 * Lists the call manager devices of one directory server in a sortable list view, with actions to
 * delete, enable, disable, telnet to, refresh and inspect them. LoadCallManagerList queries the
 * directory through the server node's DServer, builds one row per entry, and keeps each LDAP entry
 * on its row so later actions can get its DN. Enable and disable send a CLI command over a socket
 * to the host given by the device's profile, may write a terminal state back to the directory, and
 * then reload the list. Right-click enablement, the user level, and the column-click sort
 * direction all act on the same list and context menu.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.debug;
using System.Diagnostics;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.device.prop;
using http;
using weltedex.share.control;

namespace weltedex.ui.services.cm.devices
{
	/// <summary>
	/// Fulfils IUserLevel through levelControl, which strips the context menu for monitor-level
	/// users.
	/// </summary>
	public class CallManagerDevicesFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		/// <summary>
		/// Last direction applied by a column click; it is shared by all columns rather than kept
		/// per column.
		/// </summary>
		private SortOrder					m_oCallManagersSorting;
		private MainFrm						m_frame;
		/// <summary>
		/// Supplies the DServer (LDAP access, user level, IP version) and the form registry that
		/// every action uses.
		/// </summary>
		private MenuNode					m_oServerNode;
		private System.Windows.Forms.ColumnHeader chAddressName;
		private System.Windows.Forms.ColumnHeader chAddrIpAddress;
		private System.Windows.Forms.ColumnHeader chAddrDescription;
        private MenuItem miProperties;
		private weltedex.share.control.CListView m_lvCallManagers;
		private System.Windows.Forms.ContextMenu pmCallManagers;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miTelnet;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.MenuItem miActivate;
		private System.Windows.Forms.MenuItem miInactivate;
		private System.Windows.Forms.MenuItem menuItem4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run before levelControl, because levelControl clears the menus
		/// that InitializeComponent attaches to the list.
		/// </summary>
		public CallManagerDevicesFrm(MainFrm frame, MenuNode oServerNode)
		{
			m_frame = frame;
			m_oServerNode = oServerNode;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			initComponent();
			levelControl();

			// Starting at None makes the first header click sort descending.
			m_oCallManagersSorting = SortOrder.None;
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_lvCallManagers = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chAddressName = new System.Windows.Forms.ColumnHeader();
            this.chAddrIpAddress = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chAddrDescription = new System.Windows.Forms.ColumnHeader();
            this.pmCallManagers = new System.Windows.Forms.ContextMenu();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miActivate = new System.Windows.Forms.MenuItem();
            this.miInactivate = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miTelnet = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // m_lvCallManagers
            // 
            this.m_lvCallManagers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_lvCallManagers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chAddressName,
            this.chAddrIpAddress,
            this.chStatus,
            this.chAddrDescription});
            this.m_lvCallManagers.ContextMenu = this.pmCallManagers;
            this.m_lvCallManagers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvCallManagers.FullRowSelect = true;
            this.m_lvCallManagers.GridLines = true;
            this.m_lvCallManagers.IsSubItemNotChanged = false;
            this.m_lvCallManagers.Location = new System.Drawing.Point(0, 26);
            this.m_lvCallManagers.Name = "m_lvCallManagers";
            this.m_lvCallManagers.Size = new System.Drawing.Size(664, 371);
            this.m_lvCallManagers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_lvCallManagers.TabIndex = 4;
            this.m_lvCallManagers.UseCompatibleStateImageBehavior = false;
            this.m_lvCallManagers.View = System.Windows.Forms.View.Details;
            this.m_lvCallManagers.DoubleClick += new System.EventHandler(this.miProperties_Click);
            this.m_lvCallManagers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvCallManagers_ColumnClick);
            this.m_lvCallManagers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvCallManagers_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No";
            this.chNo.Width = 40;
            // 
            // chAddressName
            // 
            this.chAddressName.Text = "Call Manager Name";
            this.chAddressName.Width = 150;
            // 
            // chAddrIpAddress
            // 
            this.chAddrIpAddress.Text = "IP Address";
            this.chAddrIpAddress.Width = 150;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 100;
            // 
            // chAddrDescription
            // 
            this.chAddrDescription.Text = "Description";
            this.chAddrDescription.Width = 200;
            // 
            // pmCallManagers
            // 
            this.pmCallManagers.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miRemove,
            this.menuItem1,
            this.miActivate,
            this.miInactivate,
            this.menuItem4,
            this.miTelnet,
            this.miRefresh,
            this.miProperties});
            // 
            // miRemove
            // 
            this.miRemove.Index = 0;
            this.miRemove.Text = "Delete";
            this.miRemove.Click += new System.EventHandler(this.miRemove_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // miActivate
            // 
            this.miActivate.Index = 2;
            this.miActivate.Text = "Enable Service";
            this.miActivate.Click += new System.EventHandler(this.miActivate_Click);
            // 
            // miInactivate
            // 
            this.miInactivate.Index = 3;
            this.miInactivate.Text = "Disable Service";
            this.miInactivate.Click += new System.EventHandler(this.miInactivate_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            this.menuItem4.Text = "-";
            // 
            // miTelnet
            // 
            this.miTelnet.Index = 5;
            this.miTelnet.Text = "Telnet";
            this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 6;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Index = 7;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // CallManagerDevicesFrm
            // 
            this.Controls.Add(this.m_lvCallManagers);
            this.Name = "CallManagerDevicesFrm";
            this.Size = new System.Drawing.Size(664, 397);
            this.Controls.SetChildIndex(this.m_lvCallManagers, 0);
            this.ResumeLayout(false);

		}
		#endregion

		//------------------------------------------------------------
		//						initComponent
		//------------------------------------------------------------
		private void initComponent()
		{
			this.Text							= "Call Manager Cluster";
		}


		//------------------------------------------------------------
		//							levelControl
		//------------------------------------------------------------
		public void levelControl()
		{
			// Monitor users lose every context menu action, but double-click still opens
			// properties because that handler is wired to the list itself.
			if( ((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor )
			{
				m_lvCallManagers.ContextMenu 			= null;
				m_lvCallManagers.ContextMenuStrip		= null;				
			}
		}

		//------------------------------------------------------------
		//                      LoadCallManagerList
		//------------------------------------------------------------
		public void LoadCallManagerList()
		{
			try
			{
				// Rows are rebuilt from scratch on every load, so a refresh drops any selection
				// and any manual sort.
				m_lvCallManagers.Items.Clear();
				// Matches device entries under the devices path whose model attribute equals 1.
				string			strSearchFilter	= "(&(objectClass=cmocDevice)(apatModelT=1))";
				ArrayList		entries			= ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strSearchFilter, Common.PATH_DEVICES);
				for(int i=0; i<entries.Count; i++)
				{
					CLdapEntry		entry		=  (CLdapEntry)entries[i];

					System.Text.StringBuilder oStringBuild		= new System.Text.StringBuilder();

					// The IP column joins, with ", ", every address in apatNetDomain that fits the
					// server's IP version. For example, two values that each carry an "ip" token
					// on an IPv4 server give "a, b", and their "ip6" tokens are ignored.
					if( entry.Attributes.ContainsKey("apatNetDomain") )
					{
						ArrayList	arr			= ((CAttribute)entry.Attributes["apatNetDomain"]).getValues();

						for(int x=0; x<arr.Count; x++)
						{
							CAttributeToken		oAttrToken		= new CAttributeToken(arr[x].ToString());
							if( oAttrToken.Name.ContainsKey("ip") && ((DServer)m_oServerNode.DS).IpVersion == DServer.IP_IPv4 )
							{
								if( oStringBuild.Length > 0 )
									oStringBuild.Append(", ");

								oStringBuild.Append(oAttrToken.Name["ip"].ToString());
							}

							if( oAttrToken.Name.ContainsKey("ip6") && ((DServer)m_oServerNode.DS).IpVersion == DServer.IP_IPv6 )
							{
								if( oStringBuild.Length > 0 )
									oStringBuild.Append(", ");
									
								oStringBuild.Append(oAttrToken.Name["ip6"].ToString());
							}
						}
					}

					// The status stays "Unknown" when the entry has no profile reference, or when
					// it has one but no apatIpAddress to query.
					string		strDef		= "Unknown";
					if( entry.Attributes.ContainsKey("cmatCmProfileRef") )
					{
						string		strDn	= ((CAttribute)entry.Attributes["cmatCmProfileRef"]).Value;
						Hashtable	ht		= ((DServer)m_oServerNode.DS).Ldap.getProperty(strDn);
						if( ht.ContainsKey("apatServiceEnable") )
						{
							// Only the exact value FALSE marks the profile disabled; any other
							// value falls through to a live status query by IP.
							if( ((CAttribute)ht["apatServiceEnable"]).Value.CompareTo("FALSE") == 0 )
							{
								strDef		= Common.GetServerStateString(Common.SERVER_STATE_DISABLE);
							}
							else
							{
								if( entry.Attributes.ContainsKey("apatIpAddress") )
								{
									string		strIpAddress		= ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
									strDef		= Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_CM, strIpAddress);
								}
							}
						}
						else
						{
							if( entry.Attributes.ContainsKey("apatIpAddress") )
							{
								string		strIpAddress		= ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
								strDef		= Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_CM, strIpAddress);
							}
						}
					}

					// Column order is No, name, IPs, status, description. The description slot
					// stays null when the entry has none.
					string[] arrSubItem		= {(i+1).ToString(),
												((CAttribute)entry.Attributes["cn"]).Value,
												oStringBuild.ToString(),
												strDef,
												null};
					if( entry.Attributes.ContainsKey("description") )
					{
						arrSubItem[4]	= ((CAttribute)entry.Attributes["description"]).Value;
					}

					// MnmItem carries the LDAP entry so that delete, properties, enable and
					// disable can reach its DN and attributes.
					MnmItem			item			= new MnmItem(arrSubItem, entry);
				
					m_lvCallManagers.Items.Add(item);
				}

				// Sorting by IP changes the row order, so the numbering set during the loop is
				// rewritten there.
				SortingCMIpAddress();
				
			}
			catch (NullReferenceException e)
			{
				DebugView.Debug.println(e.ToString());
			}
			catch (System.Exception e)
			{
				throw e;
			}
		}

		//------------------------------------------------------------
		//							Sorting
		//------------------------------------------------------------
		private void SortingCMIpAddress()
		{
			// The comparer sorts on column 2, the IP text, as a string in ascending order.
			ListViewItemComparer			lvic			= new ListViewItemComparer( 2 );

			lvic.SortingType			= SortOrder.Ascending;
			m_lvCallManagers.ListViewItemSorter			= lvic;
			m_lvCallManagers.Sort();

			// Renumbers after the sort so that No matches the display order; row 0 gets "1".
			for(int i=0; i<m_lvCallManagers.Items.Count; i++)
			{
				MnmItem		oMnmItem	= (MnmItem)m_lvCallManagers.Items[i];
				oMnmItem.SubItems[0].Text		= (i+1).ToString();
			}
		}

		//----------------------------------------------------------------
		//                          UpdateOrderNumber
		//----------------------------------------------------------------
		private void UpdateOrderNumber(int nIndex)
		{
			// Rewrites No from nIndex to the end. With five rows and nIndex 2, rows 2 to 4 become
			// "3" to "5"; earlier rows keep their text.
			for(int i=nIndex; i<m_lvCallManagers.Items.Count; i++)
			{
				m_lvCallManagers.Items[i].Text = (i+1).ToString();
			}
		}

		//------------------------------------------------------------
		//							miRemove_Click
		//------------------------------------------------------------
		private void miRemove_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show(this, "Are you sure you want to delete this call manager?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
			{
				try
				{
					// Always takes the first selected item, because removing it shifts the next
					// selected item to index 0. The loop stops at the first device the server
					// refuses to remove, leaving it and any later ones selected.
					while(m_lvCallManagers.SelectedItems.Count != 0)
					{
						MnmItem			oItem		= (MnmItem)m_lvCallManagers.SelectedItems[0];
						bool			bResult		= DeviceFactory.removeServer(m_oServerNode, oItem.Entry.getDn());
						if( bResult == true )
						{
							m_lvCallManagers.SelectedItems[0].Remove();
						}
						else
						{
							break;
						}
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		//------------------------------------------------------------
		//							miProperties_Click
		//------------------------------------------------------------
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
                // Opens a modal properties dialog for the first selected device's DN. This runs
                // from both the menu and a double-click.
                Cursor = Cursors.WaitCursor;

                MnmItem oMnmItem = (MnmItem)m_lvCallManagers.SelectedItems[0];
                ServerPropertiesFrm cSubscriberFrm = new ServerPropertiesFrm(m_oServerNode, oMnmItem.Entry.getDn(), ModelType.mtCallManager);
                cSubscriberFrm.ShowDialog(this);
			}
			catch(Exception ex)
			{
                System.Windows.Forms.MessageBox.Show(ex.Message);
                // Every failure, including opening with nothing selected, is passed with its
                // message to the main window's TimeoutRestart for this server node.
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                // Restores the cursor on every path, including after the dialog closes normally.
                Cursor = Cursors.Default;
            }
		}

		//------------------------------------------------------------
		//					CallManagerDevicesFrm_Closed
		//------------------------------------------------------------
		private void CallManagerDevicesFrm_Closed(object sender, System.EventArgs e)
		{
			// Tells the server node's form registry to drop this view; nothing is done when no
			// node was given.
			if( m_oServerNode != null )
				((DsForm)m_oServerNode.Forms).RemoveCallManagersFrm();
		}

		//------------------------------------------------------------
		//							m_lvCallManagers_MouseDown
		//------------------------------------------------------------
		private void m_lvCallManagers_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only right-clicks change enablement, so a menu opened by keyboard keeps whatever
			// state the last right-click left.
			if(e.Button == MouseButtons.Right)
			{
				MnmItem		oMnmItem		= (MnmItem)m_lvCallManagers.GetItemAt(e.X, e.Y);
				if(oMnmItem != null)
				{
					for(int i=0; i<pmCallManagers.MenuItems.Count; i++)
					{
						pmCallManagers.MenuItems[i].Enabled = true;
					}

					// Enables everything, then greys out whichever of enable or disable matches
					// the current status. A row showing exactly "In service" can only be disabled,
					// and any other status can only be enabled.
					if( oMnmItem.SubItems[3].Text.CompareTo("In service") == 0 )
					{
						miActivate.Enabled		= false;
					}
					else
					{
						miInactivate.Enabled	= false;
					}
				}
				else
				{
					// Over empty space only Refresh remains usable, along with the separators.
					miRemove.Enabled			= false;
					miProperties.Enabled		= false;
					miTelnet.Enabled			= false;

					miActivate.Enabled			= false;
					miInactivate.Enabled		= false;
				}
			}
		}

		//---------------------------------------------------------
		//					GetListControl
		//---------------------------------------------------------
		public ListView GetListControl()
		{
			return m_lvCallManagers;
		}

		//------------------------------------------------------------
		//						Sorting
		//------------------------------------------------------------
		private void m_lvCallManagers_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Column 0 compares numerically, so "10" sorts after "9" rather than after "1".
			ListViewItemComparer			oListViewItemComparer		= new ListViewItemComparer(e.Column);
				
			if (e.Column == 0)
				oListViewItemComparer.bNumeric = true;

			// Direction toggles on every click regardless of which column was clicked. Clicking
			// column 1 (descending) and then column 3 sorts column 3 ascending.
			switch(m_oCallManagersSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					oListViewItemComparer.SortingType	= SortOrder.Descending;
					m_lvCallManagers.ListViewItemSorter				= oListViewItemComparer;
					m_lvCallManagers.Sort();
					m_oCallManagersSorting							= SortOrder.Descending;
					break;

				case SortOrder.Descending:
					oListViewItemComparer.SortingType	= SortOrder.Ascending;
					m_lvCallManagers.ListViewItemSorter				= oListViewItemComparer;
					m_lvCallManagers.Sort();
					m_oCallManagersSorting							= SortOrder.Ascending;
					break;
			}
		}

		//-------------------------------------------------------------
		//                          miTelnet_Click
		//-------------------------------------------------------------
		private void miTelnet_Click(object sender, System.EventArgs e)
		{
			MnmItem		oMnmItem	= (MnmItem)m_lvCallManagers.SelectedItems[0];
			if( oMnmItem != null )
			{
				// Each comma-separated address in the IP column starts its own telnet.exe through
				// the shell, so "a, b" opens two windows.
				string		strIpAddress	= oMnmItem.SubItems[2].Text;
				string[]	strArrIpAddress	= strIpAddress.Split(new Char [] {','});
				try
				{
					for(int i=0; i<strArrIpAddress.Length; i++)
					{
						ProcessStartInfo	psiTelnet		= new ProcessStartInfo("telnet.exe");
						psiTelnet.UseShellExecute	= true;
						psiTelnet.Arguments			= strArrIpAddress[i];
						Process.Start(psiTelnet);
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		//------------------------------------------------------------
		//							miRefresh_Click
		//------------------------------------------------------------
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A failed reload is only logged, so the list may be left empty or partial without
				// any message.
				LoadCallManagerList();
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
		}

		//------------------------------------------------------------
		//							miActivate_Click
		//------------------------------------------------------------
		private void miActivate_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cancel aborts before any network or directory work; OK continues.
				if( MessageBox.Show(this, "Do you want to enable service the Call Manager?", "Activate", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel )
				{
					return;
				}

				MnmItem	oMnmItem			= (MnmItem)m_lvCallManagers.SelectedItems[0];
				if( oMnmItem != null )
				{
					if( oMnmItem.Entry != null )
					{
						string			strTag			= ((CAttribute)oMnmItem.Entry.Attributes["apatTag"]).Value;
						// Looks up connection data for the device's profile by its apatTag. An
						// empty result ends the handler silently, with no message or reload.
						ArrayList		oArrayList		= Common.GetCmProfileHostAndPort(m_oServerNode, strTag);
						if( oArrayList.Count > 0 )
						{
							// The first result is split on '&'. Field 0 is the host, field 1 the
							// port (parsed as an integer), and fields 2 and 3 go to CSocketMgr
							// unchanged. An optional fifth field equal to FALSE turns the secure
							// flag off.
							string[]		strConnInfo		= oArrayList[0].ToString().Split(new Char [] {'&'});
							bool			bUseSecure		= true;
							CSocketMgr		oSocketMgr		= null;

							try
							{
								if( strConnInfo.Length > 4 && strConnInfo[4].CompareTo("FALSE") == 0)
								{
									bUseSecure				= false;
								}
								oSocketMgr					= new CSocketMgr(strConnInfo[0] , Int32.Parse(strConnInfo[1]) , 1024, 5000, bUseSecure, strConnInfo[2] , strConnInfo[3]);
								// Sends the CLI path that enables the call manager, then reads
								// only the first reply line.
								ArrayList	oRetMsg			= oSocketMgr.SendTcpCli("/configure/no/call-manager/shutdown");
								if( oRetMsg != null && oRetMsg.Count > 0)
								{					
									string[]	strRetMsg	= new string[2];
									// The character at index 8 is treated as a result code and the
									// text from index 13 onward as its message. A line shorter
									// than 14 characters throws here and is reported as a failure.
									strRetMsg[0]	= ((string)oRetMsg[0]).Substring(8,1);
									strRetMsg[1]	= ((string)oRetMsg[0]).Substring(13);
									// Code "2" turns the reply text into an error. Code "3" also
									// counts as success, but first marks the device's keepalive
									// terminal disabled in the directory.
									if( strRetMsg[0].CompareTo("2") == 0 )
									{
										throw new Exception(strRetMsg[1]);
									}
									else if( strRetMsg[0].CompareTo("3") == 0 )
									{
										Hashtable	oTemp	= new Hashtable();
										oTemp.Add("cmatTerminalState" , new CAttribute("cmatTerminalState", Common.TERMINAL_STATE_DISABLE.ToString(), false));
																	
										string	strTerminalDn	= Common.GetCmKeepaliveTerminalDn(((DServer)m_oServerNode.DS).Ldap, oMnmItem.Entry.getDn());
										// The terminal update is skipped when no keepalive
										// terminal DN is found. A failed directory write is only
										// logged, so the enable still reports success.
										if( strTerminalDn.CompareTo("") != 0 )
										{
											try
											{
												((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(strTerminalDn, oTemp);
											}
											catch(Exception exLdap)
											{
												DebugView.Debug.println(exLdap.ToString());
											}
										}
									}
								}
							}
							catch (Exception ex)
							{
								DebugView.Debug.println(ex.ToString());
								// Wraps any failure with the host in brackets. For example, reply
								// code "2" with text x becomes "[host] x" followed by the
								// enable-failed line, which the outer handler then shows.
								throw new Exception("[" + strConnInfo[0] + "] " + ex.Message + "\r\nCall Manager enable service failed!\r\n");
							}
							finally 
							{
								// The socket is disposed on success and on failure alike, before
								// the message box appears.
								if ( oSocketMgr  != null)
								{
									oSocketMgr.Dispose();
									oSocketMgr = null;
								}
							}

							// Success is reported and the list reloaded for every reply code other
							// than "2", and also when there is no reply at all.
							MessageBox.Show(this, "Call Manager successfully service enabled!", "Activate", MessageBoxButtons.OK, MessageBoxIcon.Information);
							LoadCallManagerList();
						}
					}
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//------------------------------------------------------------
		//						miInactivate_Click
		//------------------------------------------------------------
		private void miInactivate_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Mirrors miActivate_Click step for step, except that it sends the shutdown
				// command without "no" and writes the out-of-service terminal state.
				if( MessageBox.Show(this, "Do you want to disable service the Call Manager?", "Inactivate", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel )
				{
					return;
				}

				MnmItem	oMnmItem			= (MnmItem)m_lvCallManagers.SelectedItems[0];
				if( oMnmItem != null )
				{
					if( oMnmItem.Entry != null )
					{
						string			strTag			= ((CAttribute)oMnmItem.Entry.Attributes["apatTag"]).Value;
						ArrayList		oArrayList		= Common.GetCmProfileHostAndPort(m_oServerNode, strTag);
						if( oArrayList.Count > 0 )
						{
							string[]		strConnInfo		= oArrayList[0].ToString().Split(new Char [] {'&'});
							bool			bUseSecure		= true;
							CSocketMgr		oSocketMgr		= null;

							try
							{
								if( strConnInfo.Length > 4 && strConnInfo[4].CompareTo("FALSE") == 0)
								{
									bUseSecure				= false;
								}
													
								oSocketMgr					= new CSocketMgr(strConnInfo[0] , Int32.Parse(strConnInfo[1]) , 1024, 5000, bUseSecure, strConnInfo[2] , strConnInfo[3]);
								// Same connection fields as for enable. Only the first reply line
								// is examined.
								ArrayList	oRetMsg			= oSocketMgr.SendTcpCli("/configure/call-manager/shutdown");
								if( oRetMsg != null && oRetMsg.Count > 0 )
								{
									string[]	strRetMsg	= new string[2];
									strRetMsg[0]	= ((string)oRetMsg[0]).Substring(8,1);
									strRetMsg[1]	= ((string)oRetMsg[0]).Substring(13);
									// Code "2" fails with the reply text. Code "3" updates the
									// keepalive terminal to out of service before success is
									// reported.
									if( strRetMsg[0].CompareTo("2") == 0 )
									{
										throw new Exception(strRetMsg[1]);
									}
									else if( strRetMsg[0].CompareTo("3") == 0 )
									{
										Hashtable	oTemp	= new Hashtable();
										oTemp.Add("cmatTerminalState" , new CAttribute("cmatTerminalState", Common.TERMINAL_STATE_OUT_OF_SERVICE.ToString(), false));
																		
										string	strTerminalDn	= Common.GetCmKeepaliveTerminalDn(((DServer)m_oServerNode.DS).Ldap, oMnmItem.Entry.getDn());
										// An empty DN skips the directory write, and a write error
										// is only logged.
										if( strTerminalDn.CompareTo("") != 0 )
										{
											try
											{
												((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(strTerminalDn, oTemp);
											}
											catch(Exception exLdap)
											{
												DebugView.Debug.println(exLdap.ToString());
											}
										}
									}
								}
							}
							catch (Exception ex)
							{
								DebugView.Debug.println(ex.ToString());
								// The host and the disable-failed line are added to the message
								// before the outer handler shows it.
								throw new Exception("[" + strConnInfo[0] + "] " + ex.Message + "\r\nCall Manager disable service failed!\r\n");
							}
							finally 
							{
								if ( oSocketMgr  != null)
								{
									oSocketMgr.Dispose();
									oSocketMgr = null;
								}
							}

							// Any reply other than code "2" ends here, with a success box and a
							// full reload of the list.
							MessageBox.Show(this, "Call Manager successfully service disabled!", "Activate", MessageBoxButtons.OK, MessageBoxIcon.Information);
							LoadCallManagerList();
						}
					}
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
    }
}
