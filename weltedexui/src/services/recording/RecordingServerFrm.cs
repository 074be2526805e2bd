/*
 * Shows the recording servers stored in the directory as a list view, and lets the user open
 * telnet to a server, refresh the list, open its properties, or send a replication-log delete
 * command. The constructor fills the list once from LDAP, and the Refresh menu item (F5) rebuilds
 * it the same way. Each row keeps its LDAP entry in an MnmItem, and its IP column (sub-item 3) is
 * reused by the telnet and delete handlers. Deleting replication logs is asynchronous: commands go
 * out through SSCP providers, and replies arrive in oProvider_OnSscpReceived. That handler counts
 * the replies against the sends, collects the failures in shared fields, and resets them once all
 * replies are in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ldap;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.recording
{
	public class RecordingServerFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		#region attribute
		private System.Windows.Forms.ContextMenuStrip cmsServer;
		private System.Windows.Forms.ToolStripMenuItem miTelnet;
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem miProperties;
		private System.Windows.Forms.ImageList imgServer;
		private weltedex.share.control.CListView lvServer;
		private System.Windows.Forms.ColumnHeader chDeviceName;
		private System.Windows.Forms.ColumnHeader chModelName;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chIPAddress;
		private System.Windows.Forms.ColumnHeader chDevicePool;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ToolStripMenuItem miDeleteRepLog;

		private IContainer components = null;

		/// <summary>
		/// Supplies the server context for every operation: DS gives the LDAP connection, the user
		/// level and the SSCP connector, and Forms is the owner told when this view closes.
		/// </summary>
		private MenuNode m_oServerNode = null;
		
		/// <summary>
		/// Last sort direction applied, shared by all columns; it starts as None, so the first
		/// click on any column sorts descending.
		/// </summary>
		private SortOrder m_oSorting;

		// Delete replication log
		private int m_nSendClusterCount = 0;
		/// <summary>
		/// Number of delete commands sent and replies received in the current round. When the two
		/// are equal, the round is complete and the summary is shown.
		/// </summary>
		private int m_nRecvClusterCount = 0;
		private Hashtable m_oServerHash = new Hashtable();
		/// <summary>
		/// Providers this view has subscribed to, kept so the OnSscpReceived handler can be
		/// detached from each of them when a round ends or fails.
		/// </summary>
		private ArrayList m_oProviders = new ArrayList();
		/// <summary>
		/// Gathers one "[Replication Server : ip]" line for each failed result in the current
		/// round, and is emptied on reset.
		/// </summary>
		private StringBuilder oSbFailMessage = new StringBuilder();

		/// <summary>
		///  Disable를 비정상적으로 종료한 경우를 대비하기 위함.
		/// </summary>
		private bool m_bIsDisable = false;
		#endregion

		#region override
		/// <summary>
		/// 사용하고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingServerFrm));
            this.cmsServer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miTelnet = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteRepLog = new System.Windows.Forms.ToolStripMenuItem();
            this.imgServer = new System.Windows.Forms.ImageList(this.components);
            this.lvServer = new weltedex.share.control.CListView();
            this.chDeviceName = new System.Windows.Forms.ColumnHeader();
            this.chModelName = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chIPAddress = new System.Windows.Forms.ColumnHeader();
            this.chDevicePool = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsServer.SuspendLayout();
            this.SuspendLayout();

            this.cmsServer.Items.AddRange(
                        new System.Windows.Forms.ToolStripItem[] {
                        this.miTelnet,
                        this.miRefresh,
                        this.toolStripMenuItem2,
                        this.miProperties,
                        this.miDeleteRepLog});
            this.cmsServer.Name = "cmsServer";
            this.cmsServer.Size = new System.Drawing.Size(203, 120);
            // 
            // miTelnet
            // 
            this.miTelnet.Name = "miTelnet";
            this.miTelnet.Size = new System.Drawing.Size(202, 22);
            this.miTelnet.Text = "Telnet";
            this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.miRefresh.Size = new System.Drawing.Size(202, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(199, 6);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(202, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // miDeleteRepLog
            // 
            this.miDeleteRepLog.Name = "miDeleteRepLog";
            this.miDeleteRepLog.Size = new System.Drawing.Size(202, 22);
            this.miDeleteRepLog.Text = "Delete Replication Log";
            this.miDeleteRepLog.Click += new System.EventHandler(this.miDeleteRepLog_Click);
            this.miDeleteRepLog.Visible = false;
            // 
            // imgServer
            // 
            this.imgServer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgServer.ImageStream")));
            this.imgServer.TransparentColor = System.Drawing.Color.Transparent;
            this.imgServer.Images.SetKeyName(0, "");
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
            this.lvServer.MultiSelect = false;
            this.lvServer.Name = "lvServer";
            this.lvServer.Size = new System.Drawing.Size(580, 374);
            this.lvServer.SmallImageList = this.imgServer;
            this.lvServer.TabIndex = 8;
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

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvServer);
            this.Name = "RecordingServerFrm";
            this.Size = new System.Drawing.Size(580, 400);
            this.Controls.SetChildIndex(this.lvServer, 0);
            this.cmsServer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
        
        public void initComponent() {
            this.Text = "Recording Server";
        }
		
		#region Initialize Constructors & Destructors
		/// <summary>
		/// Order matters here: InitializeComponent creates the context menu that levelControl may
		/// strip, and lvServer must exist before loadRecordingList fills it.
		/// </summary>
		public RecordingServerFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();
			initComponent();
			levelControl();
			loadRecordingList();
		}
		#endregion

		#region Method for AccessControl
		public void levelControl()
		{
			// Monitor-level users lose both the legacy menu and the strip, so no right-click
			// action is reachable for them. Double-click still opens properties.
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvServer.ContextMenu = null;
				lvServer.ContextMenuStrip = null;
			}
		}
		#endregion

		#region Event for FormClosed
		private void RecordingServerFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Tells the owning form to drop its reference to this view.
			if (m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveRecordingServerFrm();								
			}
		}
		#endregion

		#region EventHandler
		/// <summary>
		/// Rebuilds the whole list from LDAP. A NullReferenceException aborts the loop with only a
		/// debug line, which can leave the list partly filled; any other exception is also shown to
		/// the user.
		/// </summary>
		private void loadRecordingList()
		{					
			try
			{
				string sFilter = "";
                string sModel = "";
                string sIPAddress = "", sDescription = "";
                string sDevicePool = "";
                string DevicePoolId;

                lvServer.Items.Clear();

                // Maps device pool ids to display names, used below to resolve each entry's pool.
                Hashtable devicePools = Common.GetDevicePoolList(((DServer)m_oServerNode.DS).Ldap);

                //Retreive Server list
                sFilter = "(&(apatModelT=" + Common.AP_MODEL_RECORDING_SERVER.ToString() + ")(objectClass=apocDevice))";
                // Example filter when the model constant is 5:
                // (&(apatModelT=5)(objectClass=apocDevice)), searched under the devices path.
                ArrayList arrEntrys = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);

                for (int i = 0; i < arrEntrys.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)arrEntrys[i];

                    int nImageIndex = 100;
                    int nModelIndex = 0;
                    
                    // These are reset for each entry, so a missing attribute leaves an empty cell
                    // rather than the previous server's value.
                    sIPAddress = "";
                    sDescription = "";
                    sModel = "";
                    sDevicePool = "";

                    if (entry.Attributes.ContainsKey("description"))
                    {
                        sDescription = ((CAttribute)entry.Attributes["description"]).Value;
                    }

                    if (entry.Attributes.ContainsKey("apatModel"))
                    {
                        if (nModelIndex == 9)
                        {
                            sModel = Common.GetModelTypeString(nModelIndex);
                        }
                        else
                        {
                            // The model attribute holds an RDN, which is parsed down to its
                            // display value.
                            string sRdn = ((CAttribute)entry.Attributes["apatModel"]).Value;
                            sModel = Common.GetParsedRdnValue(Common.GetRdnText(sRdn));
                        }
                    }
                    // The IPv4 address wins when present; the IPv6 address is used only as a
                    // fallback.
                    if (entry.Attributes.ContainsKey("apatIpAddress"))
                        sIPAddress = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                    else if (entry.Attributes.ContainsKey("apatIp6Address"))
                        sIPAddress = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;

                    // Entries without a pool id show an empty pool. A pool id that is missing from
                    // the map shows "default".
                    if (entry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        DevicePoolId = ((CAttribute)entry.Attributes["apatDevicePoolId"]).Value;
                        if (devicePools.ContainsKey(DevicePoolId))
                        {
                            sDevicePool = devicePools[DevicePoolId].ToString();
                        }
                        else
                        {
                            sDevicePool = "default";
                        }
                    }

                    string strState = "Unknown";
                    // Without a profile reference the state stays "Unknown". With one, the profile
                    // entry is read: apatServiceEnable equal to exactly "FALSE" gives the disabled
                    // text, and anything else, or no such attribute, asks for the live status by
                    // IP.
                    if (entry.Attributes.ContainsKey("recatProfileRef"))
                    {
                        string DN = ((CAttribute)entry.Attributes["recatProfileRef"]).Value;
                        Hashtable hashRSVCO = ((DServer)m_oServerNode.DS).Ldap.getProperty(DN);
                        if (hashRSVCO.ContainsKey("apatServiceEnable"))
                        {
                            if (((CAttribute)hashRSVCO["apatServiceEnable"]).Value.CompareTo("FALSE") == 0)
                            {
                                strState = Common.GetServerStateString((int)Common.SERVER_STATE.SS_DISABLE);   // Disable
                            }
                            else
                            {
                                strState = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_RECORDING_SERVER, sIPAddress);
                            }
                        }
                        else
                        {
                            strState = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_RECORDING_SERVER, sIPAddress);
                        }
                    }

                    // Column order here must match the headers; later code reads index 3 as the IP
                    // address.
                    string[] strItem = new string[] {
					((CAttribute)entry.Attributes["cn"]).Value,
					sModel,
					strState,
					sIPAddress,
                    sDevicePool,
                    sDescription};
                    MnmItem item = new MnmItem(strItem, entry);
                    item.Type = nModelIndex;
                    item.ImageIndex = 0;
                    lvServer.Items.Add(item);
                }
			}
			catch (NullReferenceException ignored)
			{
				Debug.println(ignored.ToString());
			}
			catch (Exception exception)
			{
				Debug.println(exception.ToString());
				MessageBox.Show(this, exception.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The direction alternates on each click regardless of column. For example: the first
		/// click on Status gives descending, a click on Model then gives ascending, and the next
		/// click gives descending again.
		/// </summary>
		private void lvServer_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer oItemComparer = new ListViewItemComparer(e.Column);

			switch (m_oSorting)
			{
				case SortOrder.None:				
				case SortOrder.Ascending:
					oItemComparer.SortingType = SortOrder.Descending;

					lvServer.ListViewItemSorter = oItemComparer;
					lvServer.Sort();
					m_oSorting = SortOrder.Descending;
					break;

				case SortOrder.Descending:
					oItemComparer.SortingType = SortOrder.Ascending;

					lvServer.ListViewItemSorter = oItemComparer;
					lvServer.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		private void lvServer_MouseDown(object sender, MouseEventArgs e)
		{
			// Only right-clicks adjust the menu. Hitting a row re-enables every item and then
			// gates Telnet on a non-blank IP. Hitting empty space disables Properties, Telnet and
			// Delete, which stay disabled until a row is right-clicked.
			if (e.Button == MouseButtons.Right)
			{
				MnmItem item = (MnmItem)lvServer.GetItemAt(e.X, e.Y);
				if (item != null)
				{
					//menu item mode change
					for(int i = 0; i < cmsServer.Items.Count; i++)
					{
						cmsServer.Items[i].Enabled = true;
					}

					string illustrate = item.SubItems[3].Text;

					if (illustrate.Trim().Length > 0)
					{
						// Success
						miTelnet.Enabled = true;
					}
					else
					{
						miTelnet.Enabled = false;
					}
				}
				else
				{
					miProperties.Enabled = false;
					miTelnet.Enabled = false;
					miDeleteRepLog.Enabled = false;
				}
			}
		}

		private void miTelnet_Click(object sender, System.EventArgs e)
		{
			MnmItem item = (MnmItem)lvServer.SelectedItems[0];
			if (item != null)
			{
				string illustrate = item.SubItems[3].Text;
				try
				{
					System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo(@"telnet.exe");
					processStartInfo.UseShellExecute = true;
					processStartInfo.Arguments = "\"" + illustrate.Replace("\"", "") + "\"";
					System.Diagnostics.Process.Start(processStartInfo);
				}
				catch (Exception ignored)
				{
					MessageBox.Show(this, ignored.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			loadRecordingList();
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The wait cursor covers building the properties dialog, and finally restores it
				// even when that fails.
				this.Cursor = Cursors.WaitCursor;
				
				MnmItem oItem = (MnmItem)lvServer.SelectedItems[0];
				weltedex.ui.device.prop.ServerPropertiesFrm frmServerProperties = new weltedex.ui.device.prop.ServerPropertiesFrm(m_oServerNode, oItem.Entry.getDn(), ModelType.mtRecording);
				frmServerProperties.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				// After showing the error, a failure also triggers the main window's timeout
				// restart with the same message.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		
		private void miDeleteRepLog_Click(object sender, EventArgs e)
		{
			// cli를 보낼때
			if (lvServer.SelectedItems.Count > 0)
			{
				// Each selected row's provider is subscribed before its connection is checked, so
				// a failing provider is also in m_oProviders and gets detached by the cleanup loop
				// below.
				for (int i = 0; i < lvServer.SelectedItems.Count; i++)
				{
					MnmItem oItem = (MnmItem)lvServer.SelectedItems[i];
					string sSessionIp = oItem.SubItems[3].Text;
					SscpRecordingProvider oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRecSscpConnection(sSessionIp);
					if (oProvider != null)
					{
						oProvider.OnSscpReceived += new SscpReceivedHandler(oProvider_OnSscpReceived);
						m_oProviders.Add(oProvider);
					}
					if (oProvider != null && oProvider.isConnected())
					{
						// The send count rises only for connected providers, matching the number
						// of replies to wait for.
						m_nSendClusterCount++;
						oProvider.beginSendCli("replication del logfile xml");
					}
					else
					{
						// On the first unreachable server the round is abandoned. The count is
						// zeroed, every handler added so far is detached, and the loop stops.
						// Commands already sent are then no longer counted.
						m_nSendClusterCount = 0;
						for (int j = 0; j < m_oProviders.Count; j++)
						{
							SscpRecordingProvider oAttached = (SscpRecordingProvider)m_oProviders[j];
							oAttached.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
						}
						m_oProviders.Clear();
						MessageBox.Show(this, "Can't connect " + "recording" + " server.", "Message", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Runs once for each SSCP reply from any subscribed provider. Only command id 1700 with
		/// the delete CLI text is handled here; any exception, such as a bad cast or malformed XML,
		/// is only logged.
		/// </summary>
		private void oProvider_OnSscpReceived(int nCommandId, int nCommandType, System.UInt32 nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			try
			{
				switch (nCommandId)
				{
					case 1700:
						SscpCliResult oCliResult = (SscpCliResult)arg;
						this.Cursor = Cursors.Default;
						if (oCliResult.Cli.IndexOf("replication del logfile xml") != -1)
						{
							m_nRecvClusterCount++;

							// A server that does not know the command ends the whole round at once
							// with the same reset as a normal completion.
							if (oCliResult.ResultText.Contains("Unknown command"))
							{
								MessageBox.Show(this, "Not exist " + "replication" + " function in internal server.", "Message", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);

								m_oServerHash.Clear();
								oSbFailMessage.Remove(0, oSbFailMessage.Length);
								m_nSendClusterCount = 0;
								m_nRecvClusterCount = 0;

								for (int i = 0; i < m_oProviders.Count; i++)
								{
									SscpRecordingProvider oProvider = (SscpRecordingProvider)m_oProviders[i];
									oProvider.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
								}
								m_oProviders.Clear();
							}
							else
							{
								XmlDocument oXmlResult = new XmlDocument();
								// With a null resolver, XmlDocument does not fetch external DTDs
								// or entities while parsing the reply.
								oXmlResult.XmlResolver = null;
								oXmlResult.LoadXml(oCliResult.ResultText);
								XmlNodeList oXmlResultList = oXmlResult.GetElementsByTagName("Result");
								for (int i = 0; i < oXmlResultList.Count; i++)
								{
									XmlNode oXmlResultChild = oXmlResultList.Item(i);
									XmlAttribute oResultAttr = (XmlAttribute)oXmlResultChild.Attributes.GetNamedItem("name");
									string sResult = oResultAttr.Value;
									// A Result whose name attribute is "success" adds nothing. Any
									// other value appends this reply's server IP to the failure
									// text, on a new line after the first.
									if (sResult.CompareTo("success") == 0) { }
									else
									{
										if (oSbFailMessage.Length == 0)
										{
											oSbFailMessage.Append("[Replication Server : " + sSessionIp + "]");
										}
										else
										{
											oSbFailMessage.Append("\r\n[Replication Server : " + sSessionIp + "]");
										}
									}

									// This check runs after each Result element. With two servers
									// sent, the first reply makes the counts 1 and 2, so nothing
									// is shown; the second makes them 2 and 2, so the summary
									// appears and all round state is reset.
									if (m_nSendClusterCount == m_nRecvClusterCount)
									{
										if (oSbFailMessage.Length == 0)
										{
											MessageBox.Show(this, "Delete replication log successfully.", "Message", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											MessageBox.Show(this, "Failed delete replication log." + "\r\n" + oSbFailMessage.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
										}

										m_oServerHash.Clear();
										oSbFailMessage.Remove(0, oSbFailMessage.Length);
										m_nSendClusterCount = 0;
										m_nRecvClusterCount = 0;

										for (int j = 0; j < m_oProviders.Count; j++)
										{
											SscpRecordingProvider oProvider = (SscpRecordingProvider)m_oProviders[j];
											oProvider.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
										}
										m_oProviders.Clear();
									}
								}
							}

						}
						break;
				}
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
			}
		}
		#endregion
	}
}
