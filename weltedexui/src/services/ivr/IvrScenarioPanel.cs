/*
 * A Windows Forms panel that lists IVR scenarios gathered from one or more servers and lets the
 * user refresh or delete them. The constructor gets one SSCP provider per address, subscribes to
 * its replies and sends the "show ivr scenario http" CLI command. Replies are moved onto the UI
 * thread, and their XML is turned into one row per scenario name. updateIvrScenarioNumber then
 * fills the number column from LDAP entries. Deleting a scenario removes its LDAP entries, edits
 * each server's project.lst over FTP, and sends CLI commands to remove and reload the scenario.
 */
namespace weltedex.ui.services.ivr
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	
	using static weltedex.debug.DebugView;
	using weltedex.share;
	using weltedex.comm;
	using weltedex.sscp.manager;
	using weltedex.ldap;
	using weltedex.sscp.provider;
	
	public class IvrScenarioPanel : System.Windows.Forms.UserControl, weltedex.comm.IUserLevel
	{
		private weltedex.share.control.CListView lvScenario;
		private System.Windows.Forms.ColumnHeader chServiceName;
		private System.Windows.Forms.ColumnHeader chPhoneNumber;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ContextMenuStrip cmsScenario;
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
		private System.Windows.Forms.ToolStripMenuItem miDeleteScenario;
		private MenuNode m_oServerNode;
		
		/// <summary>
		/// One provider per entry of m_sIpAddr, at the same index; a slot stays null when getting
		/// the connection failed, and Dispose and Refresh skip those slots.
		/// </summary>
		private SscpIvrProvider[] m_oProviders;
		private string[] m_sIpAddr;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvScenario = new weltedex.share.control.CListView();
			this.chServiceName = new System.Windows.Forms.ColumnHeader();
			this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmsScenario = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.miDeleteScenario = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsScenario.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvScenario
			// 
			this.lvScenario.AllowDrop = true;
			this.lvScenario.BackColor = System.Drawing.SystemColors.Window;
			this.lvScenario.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvScenario.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chServiceName,
																						 this.chPhoneNumber,
																						 this.chDescription});
			this.lvScenario.ContextMenuStrip = this.cmsScenario;
			this.lvScenario.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvScenario.FullRowSelect = true;
			this.lvScenario.GridLines = true;
			this.lvScenario.IsSubItemNotChanged = false;
			this.lvScenario.Location = new System.Drawing.Point(0, 0);
			this.lvScenario.Name = "lvScenario";
			this.lvScenario.Size = new System.Drawing.Size(638, 378);
			this.lvScenario.TabIndex = 6;
			this.lvScenario.UseCompatibleStateImageBehavior = false;
			this.lvScenario.View = System.Windows.Forms.View.Details;
			// 
			// chServiceName
			// 
			this.chServiceName.Text = "Scenario Name";
			this.chServiceName.Width = 150;
			// 
			// chPhoneNumber
			// 
			this.chPhoneNumber.Text = "Scenario Number";
			this.chPhoneNumber.Width = 120;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 200;
			// 
			// cmsScenario
			// 
			this.cmsScenario.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			                                                                          	this.miRefresh,
			                                                                          	this.miDeleteScenario});
			this.cmsScenario.Name = "cmsScenario";
			this.cmsScenario.Size = new System.Drawing.Size(159, 48);
			// 
			// miRefresh
			// 
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.Size = new System.Drawing.Size(158, 22);
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// miDeleteScenario
			// 
			this.miDeleteScenario.Name = "miDeleteScenario";
			this.miDeleteScenario.Size = new System.Drawing.Size(158, 22);
			this.miDeleteScenario.Text = "Delete Scenario";
			this.miDeleteScenario.Click += new System.EventHandler(this.miDeleteScenario_Click);
			// 
			// IvrScenarioPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.lvScenario);
			this.Name = "IvrScenarioPanel";
			this.Size = new System.Drawing.Size(638, 378);
			this.cmsScenario.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private System.ComponentModel.IContainer components = null;
			        private string m_sClusterId = "";
		public IvrScenarioPanel(MenuNode oServerNode, string[] sIpAddr, string sClusterId) 
		{
			m_oServerNode = oServerNode;
			m_sClusterId = sClusterId;
			m_sIpAddr = sIpAddr;
			
			InitializeComponent();
			// The array is sized before the loop so that index i always matches sIpAddr[i].
			m_oProviders = new SscpIvrProvider[sIpAddr.Length];
			
			lvScenario.Items.Clear();
						
			for (int i = 0; i < sIpAddr.Length; i++) {
				// Each address has its own try, so one failing server leaves its slot null while
				// the others still load.
				try {
					m_oProviders[i] = ((DServer)m_oServerNode.DS).SscpConnector.getIvrSscpConnection(sIpAddr[i]);
					// The handler is subscribed before the command is sent, so it is already in
					// place when the reply comes back.
					m_oProviders[i].OnSscpReceived += new SscpReceivedHandler(IvrScenarioPanel_OnSscpReceived);
					
					m_oProviders[i].beginSendCli("show ivr scenario http");
				} catch (Exception exp) {
					Debug.println(exp.ToString());
				}
			}
			// This runs after InitializeComponent because it clears the context menu that
			// InitializeComponent attaches.
			levelControl();
		}

		protected override void Dispose(bool disposing)
		{
			// Unsubscribing stops the providers from calling into this panel once it is disposed.
			for (int i = 0; i < m_oProviders.Length; i++) {
				if (m_oProviders[i] != null) {
					m_oProviders[i].OnSscpReceived -= new SscpReceivedHandler(IvrScenarioPanel_OnSscpReceived);
				}
			}
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region IUserLevel 멤버

		public void levelControl() {
			// Monitor-level users lose both context menus, so they can neither refresh nor delete.
			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor) {
				lvScenario.ContextMenu = null;
				lvScenario.ContextMenuStrip = null;
			}
		}

		#endregion
		
		private void IvrScenarioPanel_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp) {
			// Replies may arrive on a non-UI thread; BeginInvoke queues the work onto the UI
			// thread without blocking the caller.
			if (this.InvokeRequired) {
				SscpReceivedHandler recvCallback = new SscpReceivedHandler(OnSscpReceived);
				BeginInvoke(recvCallback, new object[] {nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp});
			} else {
				OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
			}
		}
		
		private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp) {
			try {
				switch (nCommandId) {
					case (int)Cmds.SSCP_CLI: {
							SscpCliResult cliResult = (SscpCliResult)arg;
							
							this.Cursor = Cursors.Default;
							// On a failed result an error box is shown and the method returns, so
							// that server adds no rows.
							if (cliResult.ResultId != (int)SscpResultCode.SUCCESS_RESULT_CODE) {
						        MessageBox.Show(this, cliResult.ResultName, "Error", 
						            MessageBoxButtons.OK, MessageBoxIcon.Error);
						        return;
							}
							
							// show ivr scenario
							if (cliResult.Cli.IndexOf("show ivr scenario http") != -1) {
								
								try {
									XmlDocument xmlDoc = new XmlDocument();
									xmlDoc.LoadXml(cliResult.ResultText);
									
									// If a scenario lacks name, path or desc, reading Value
									// throws; the catch below then skips the rest of this reply
									// and the number update.
									XmlNodeList aList = xmlDoc.GetElementsByTagName("scenario");
									for (int i = 0; i < aList.Count; i++) {
										XmlNode xNode = (XmlNode)aList[i];
										
										XmlAttribute attName = (XmlAttribute)xNode.Attributes.GetNamedItem("name");
										XmlAttribute attPath = (XmlAttribute)xNode.Attributes.GetNamedItem("path");
										XmlAttribute attDesc = (XmlAttribute)xNode.Attributes.GetNamedItem("desc");
										
										// Names already listed are skipped, so a scenario present
										// on several servers adds only one row; its path comes
										// from the first server that reported it.
										if (!isRegScenario(attName.Value)) { 										
											// Columns are name, number and description; slot 1
											// stays empty here because updateIvrScenarioNumber
											// fills it.
											string[] saValue = new String[3];
											
											saValue[0] = attName.Value;
											saValue[2] = attDesc.Value;
											
											MnmItem oInfoItem = new MnmItem(saValue);
											// The path is kept as the item Id; the delete command
											// later uses it as the directory to remove and the
											// scenario to reload.
											oInfoItem.Id = attPath.Value;
											lvScenario.Items.Add(oInfoItem);
										}
									}
									// This runs after each server's reply, so numbers are
									// recomputed over all rows every time.
									updateIvrScenarioNumber();
								} catch (Exception exp) {
									Debug.println(exp.ToString());	
								}
							}
							break;
						}
				}
			} catch (Exception exp) {
				Debug.println(exp.ToString());
			}	
		}
		
		/// <summary>
		/// String.CompareTo compares by the current culture, not ordinally; isRegScenario and
		/// getScenarioItem both match on the first column text.
		/// </summary>
		private bool isRegScenario(string sName) {
			for(int i = 0; i < lvScenario.Items.Count;i++) {
				MnmItem oItem = (MnmItem)lvScenario.Items[i];
				if (oItem.Text.CompareTo(sName) == 0) {
					return true;
				}
			}
			return false;			
		}
		
		private MnmItem getScenarioItem(string sName) {
			for(int i = 0; i < lvScenario.Items.Count;i++) {
				MnmItem oItem = (MnmItem)lvScenario.Items[i];
				if (oItem.Text.CompareTo(sName) == 0) {
					return oItem;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Escapes LDAP filter special characters, with the backslash first so that the backslashes
		/// added later are not escaped again; for example "a*b" becomes "a\2ab", and null becomes
		/// "".
		/// </summary>
		private static string escapeLdapFilterValue(string sValue) {
			if (sValue == null) {
				return "";
			}
			return sValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}
		
		private void updateIvrScenarioNumber() {
			for(int i = 0; i < lvScenario.Items.Count;i++) {
				MnmItem oItem = (MnmItem)lvScenario.Items[i];
				// Clearing the column first keeps repeated calls from appending the same numbers
				// twice.
				oItem.SubItems[1].Text = "";
			}
			
			// Selects interpreter service entries whose profile id equals this panel's cluster id.
			string filter = "(&(cmatIvrServiceName=interpreter)(cmatPrefProfileId="+ escapeLdapFilterValue(m_sClusterId) +"))";
			
			try {
				ArrayList ids = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter,Common.PATH_SERVICE);
				for (int i = 0; i < ids.Count; i++) {
					CLdapEntry info = (CLdapEntry)ids[i];
					
					try {
						// An entry without cmatAddressString throws here and is skipped alone,
						// because the try is per entry.
						string sInterpreterNo = ((CAttribute)info.Attributes["cmatAddressString"]).Value;
						if (info.Attributes.ContainsKey("cmatProps")) {
						    string cmatProps = ((weltedex.ldap.CAttribute)(info.Attributes["cmatProps"])).Value;
						    CAttributeToken oProps = new CAttributeToken(cmatProps);
						    
						    // The scen.name property links an entry to a row; several entries for
						    // one scenario are joined, e.g. "1000, 1001".
						    if (oProps.Name.ContainsKey("scen.name")) {
						    	string sScenarioName = oProps.Name["scen.name"].ToString();
						    	MnmItem oItem = getScenarioItem(sScenarioName);
						    	if (oItem != null) {
						    		if (oItem.SubItems[1].Text.Length > 0) {
						    			oItem.SubItems[1].Text += ", ";
						    		}
						    		oItem.SubItems[1].Text += sInterpreterNo;
						    	}
						    }
						}						
					}catch (Exception exp) {
						Debug.println(exp.ToString());	
					}
				}
			}catch (Exception exp) {
				Debug.println(exp.ToString());	
			}
		}

		/// <summary>
		/// Rows are cleared at once and come back asynchronously through OnSscpReceived.
		/// </summary>
		void miRefresh_Click(object sender, System.EventArgs e)
		{
			lvScenario.Items.Clear();
			for (int i = 0; i < m_oProviders.Length; i++) {
				if (m_oProviders[i] != null) {
					try {
						m_oProviders[i].beginSendCli("show ivr scenario http");
					} catch (Exception exp) {
						Debug.println(exp.ToString());
					}
				}
			}			
		}

		
		void miDeleteScenario_Click(object sender, System.EventArgs e)
		{
			if (lvScenario.SelectedItems.Count == 0)
	        {
	            return;
	        }
			
			 if (
				MessageBox.Show(this, "Do you want to delete IVR scenario?", "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
				== DialogResult.Cancel)	{
					return;
				}
			
			// First pass: deletes every LDAP entry whose cmatProps contains "scen.name=" followed
			// by the scenario name; a failed delete of one entry is ignored.
			for (int i = 0; i < lvScenario.SelectedItems.Count; i++) {
				MnmItem item = lvScenario.SelectedItems[i] as MnmItem;
				if(item != null)
				{
					string filter = "(&(cmatIvrServiceName=interpreter)(cmatPrefProfileId="+ escapeLdapFilterValue(m_sClusterId) +")(cmatProps=*scen.name="+ escapeLdapFilterValue(item.Text) +"*))";
					
					try {
						ArrayList ids = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter,Common.PATH_SERVICE);
						for (int j = 0; j < ids.Count; j++) {
							CLdapEntry info = (CLdapEntry)ids[j];

							try {
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(info.getDn());
							}catch (Exception) {}
						}
					}catch (Exception exp) {
						Debug.println(exp.ToString());
					}
				}
			}
			// Connection details keyed by host, looked up per provider below.
			Hashtable connInfoList = DeviceFactory.getServerConnectInfo(m_oServerNode, m_sIpAddr);
			
			// Each pass handles the first selected row and removes it at the end, which drops it
			// from SelectedItems and moves the loop on.
			while(lvScenario.SelectedItems.Count > 0)
			{
				MnmItem item = lvScenario.SelectedItems[0] as MnmItem;
				if(item != null)
				{
					for(int i = 0; i < m_oProviders.Length;i++) {
						FtpClient ftpClient = null;
						try {
							if (connInfoList.ContainsKey(m_oProviders[i].Host)) {
									
								ConnectInfo connInfo = connInfoList[m_oProviders[i].Host] as ConnectInfo;
								if (connInfo != null) {
									// One local file is reused for every server: downloaded,
									// edited, then uploaded back.
									string projectFile = System.IO.Path.Combine(Common.SMM_FOLDER, "project.lst");
									
									// create Ftp client instance
									ftpClient = new FtpClient(connInfo.Host, connInfo.HttpId, connInfo.HttpPassword, 3000, connInfo.FtpCtrlPort);
									ftpClient.Passive = connInfo.Passive;
									ftpClient.Connect();

									ftpClient.ChangeDir("/hd/scenario");
									ftpClient.Download("project.lst", projectFile);
									removeScenarioInList(projectFile, item.Text);
									
									// The file is uploaded back only when it exists after the
									// download and edit.
									if (System.IO.File.Exists(projectFile))
										ftpClient.Upload(projectFile);
								}
							}	
						    // These commands are sent even when there is no FTP info for this
						    // host.
						    string[] cmd = new string[] {"con t", "rm-rf /hd/scenario/" + item.Id,
						    	"ivr scenario reload " + item.Id};
							m_oProviders[i].beginSendCli(cmd);
						} catch (Exception exp) {
							Debug.println(exp.ToString());
						} finally {
							if (ftpClient != null)
								ftpClient.Close();
						}
					}
					// The row is removed after all servers have been tried, even if some of them
					// failed.
					lvScenario.Items.Remove(item);
				}
			}
		}
		
		/// <summary>
		/// Removes only the first project element whose name matches, then saves the file in place;
		/// a missing file is left alone and errors are only logged.
		/// </summary>
		private void removeScenarioInList(string sFileName, string sScenarioName)
		{
			try {
					if (System.IO.File.Exists(sFileName)) {
						XmlDocument xmlDoc = new XmlDocument();
						xmlDoc.Load(sFileName);
						
						XmlNodeList aList = xmlDoc.GetElementsByTagName("project");
						for (int i = 0; i < aList.Count; i++) {
							XmlNode xNode = (XmlNode)aList[i];
							XmlAttribute attName = xNode.Attributes.GetNamedItem("name") as XmlAttribute;
							if (attName != null && attName.Value.CompareTo(sScenarioName) == 0) {
								xNode.ParentNode.RemoveChild(xNode);
								break;
							}
						}
						xmlDoc.Save(sFileName);
					}
			} catch (Exception exp) {
				Debug.println(exp.ToString());
			}
		}
	}
}
