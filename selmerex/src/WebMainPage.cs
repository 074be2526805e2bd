/*
 * Hosts the main management view shown after login: a tree menu and a read-only text box on the
 * left, and a content panel on the right. The constructor subscribes to the provider's reply and
 * debug events, builds the menu, shows the system-info page and sends two CLI queries. Their
 * replies arrive on the provider's side and are moved onto the UI thread before OnSscpReceived
 * fills the text box or the LDAP fields. Menu clicks swap the content page through showContent,
 * open a separate window or log out. The one provider is handed to every page built here and is
 * disposed along with this control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Data;
using System.Windows.Forms;

using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.share;
using weltedex.comm;
using weltedex.sscp;
using weltedex.sscp.provider;
using weltedex.sscp.manager;

using selmerex.ui;

namespace selmerex {
	public class WebMainPage : UserControl {
		
		/// <summary>
		/// Shared with every page and window this control creates, and disposed in Dispose.
		/// </summary>
		private SscpCmProvider		m_oProvider = null;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.Label lbHome;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Label lbTitle;
		private SystemInfoPage systemInfoPage1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem miDebug;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TreeView tvMenu;
		private System.Windows.Forms.TextBox tbSystemSubInfo;
		
		/// <summary>
		/// Stored on each MenuNode through SetNodeType and read back in tvMenu_MouseDown, so the
		/// values must stay distinct. The four group types (1 to 4) have no case there, so clicking
		/// a group node does nothing.
		/// </summary>
		private const int NT_BASIC		= 1;
		private const int NT_IPPBX		= 2;
		private const int NT_ADVANCED	= 3;
		private const int NT_MISC		= 4;
		private const int NT_IP_SETTING	= 5;
		private const int NT_GAIN		= 6;
		private const int NT_SNMP		= 7;
		private const int NT_UPGRADE	= 8;
		private const int NT_BACKUP_RESTORE = 9;
		private const int NT_SAVE_REBOOT= 10;
		private const int NT_SMM        = 11;
		private const int NT_LOGGING_HISTORY  = 12;
		private const int NT_LOGOUT		= 13;

		/// <summary>
		/// Passed to the login page on logout, so the same host is offered again.
		/// </summary>
		private string	m_sHost			= "127.0.0.1";
		private string	m_sLoginId		= "root";
		private string	m_sLoginPwd		= "YOUR_LOGIN_PASSWORD";
		/// <summary>
		/// These defaults stay in place until parseLdapInfo overwrites them from the device's
		/// reply. Other code can read or replace them through the LDAP properties.
		/// </summary>
		private string	m_sLdapPort		= "389";
		private string	m_sLdapId		= "Manager";
		private string	m_sLdapPwd		= "YOUR_LDAP_PASSWORD";
		
		private System.ComponentModel.IContainer components = null;
		
		public WebMainPage(string sHost, SscpCmProvider oProvider) {
			InitializeComponent();
			// The replies to the queries sent below are handed to the UI thread through this
			// window, so it exists before they go out; without it a reply was handled on the
			// provider's thread while the window was being made.
			CreateHandle();
			
			m_sHost = sHost;
			m_oProvider = oProvider;
			m_oProvider.OnSscpDebugMessageReceived += new SscpDebugHandler(m_oProvider_OnSscpDebugMessageReceived);
			m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
			
			initTreeMenu();
			
			loadSystemInfoPanel();
			loadSystemSubInfo();
			
			Version oVer = new Version(this.ProductVersion);
			lbTitle.Text += " " + String.Format("ver {0}.{1}.{2}", oVer.Major, oVer.Minor, oVer.Build);
		}

		/// <summary>
		/// When called off the UI thread, BeginInvoke queues the call and returns at once, so the
		/// provider's thread is not held while the UI updates.
		/// </summary>
		private void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp) {
			if ( InvokeRequired ) {
				SscpReceivedHandler response = new SscpReceivedHandler(OnSscpReceived);
				this.BeginInvoke(response, new object[]{nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp});
			} else {
				OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
			}
		}
		/// <summary>
		/// Only CLI results are handled, and every other command id falls through. Any exception is
		/// written to the debug log and never shown to the user.
		/// </summary>
		private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp) {
			
			try {
				switch ( nCommandId ) {
					case (int)Cmds.SSCP_CLI:
						SscpCliResult oResult = (SscpCliResult)arg;
						// The cursor is reset before the error check, so a failed command still
						// leaves the default cursor. Only this page's own two queries are reported
						// here; a page reports the failures of the commands it sent.
						Cursor = Cursors.Default;
						if ( oResult.ResultId != 0 && (oResult.Cli.IndexOf("show system kt sub") != -1 || oResult.Cli.IndexOf("show application service ldap") != -1) ) {
							MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						// Replies are told apart by a substring of the command text, not by a
						// request id. The two replies may arrive in either order.
						if ( oResult.Cli.IndexOf("show system kt sub") != -1 ) {
							tbSystemSubInfo.Text = oResult.ResultText;
						}
						else if ( oResult.Cli.IndexOf("show application service ldap") != -1 ) {
							parseLdapInfo(oResult);
						}
						break;
				}
			}
			catch ( Exception ex ) {
				Debug.println(ex.ToString());
			}
		}
		
		private void m_oProvider_OnSscpDebugMessageReceived(string sMessage) {
			Debug.println(DebugView.DEBUG_SSCP, sMessage);
		}
		
		/// <summary>
		/// Added directly rather than through showContent, since at this point the panel holds only
		/// the hidden menu strip.
		/// </summary>
		private void loadSystemInfoPanel() {
			SystemInfoPage oPage = new SystemInfoPage(m_oProvider);
			
			oPage.BackColor = System.Drawing.SystemColors.Control;
			oPage.Dock = DockStyle.Fill;
			oPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			oPage.Location = new System.Drawing.Point(0, 0);
			oPage.Name = "oPage";
			oPage.Size = new System.Drawing.Size(588, 515);
			oPage.TabIndex = 0;
			pnlContent.Controls.Add(oPage);
		}
		/// <summary>
		/// The box is cleared first so old text does not linger until the reply arrives. If the
		/// first send throws, the second query is never sent.
		/// </summary>
		private void loadSystemSubInfo() {
			try {
				tbSystemSubInfo.Clear();
				m_oProvider.beginSendCli("show system kt sub");
				m_oProvider.beginSendCli("show application service ldap");
			}
			catch ( Exception ex ) {
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		/// <summary>
		/// Once parsed, index 0 is ignored, index 1 is the port, index 2 goes through GetRdnValue
		/// to give the id, and index 3 is the password. With fewer than two values nothing changes.
		/// With exactly two values only the port is updated.
		/// </summary>
		private void parseLdapInfo(SscpCliResult oResult) {
			oResult.parseHtmlFormat();
			if ( oResult.BodyValues == null || oResult.BodyValues.Length < 2 ) return;
				
			m_sLdapPort = oResult.BodyValues[1];
			if ( oResult.BodyValues.Length > 2 ) {
				string sValue = oResult.BodyValues[2];
				m_sLdapId = Common.GetRdnValue(sValue);
			}
			if ( oResult.BodyValues.Length > 3 ) {
				m_sLdapPwd = oResult.BodyValues[3];
			}
		}
		
		/// <summary>
		/// Clearing first makes a rebuild start from an empty tree. Group nodes use images 0 and 1
		/// for their normal and selected states, while leaf nodes use one image for both.
		/// </summary>
		private void initTreeMenu() {
			tvMenu.Nodes.Clear();
			MenuNode oBasicNode		= new MenuNode("Basic", 0, 1);
			MenuNode oIpPbxNode		= new MenuNode("IP-PBX", 0, 1);
			MenuNode oAdvancedNode	= new MenuNode("Advanced", 0, 1);
			MenuNode oMiscNode		= new MenuNode("Misc", 0, 1);
			
			oBasicNode.SetNodeType(NT_BASIC);
			oIpPbxNode.SetNodeType(NT_IPPBX);
			oAdvancedNode.SetNodeType(NT_ADVANCED);
			oMiscNode.SetNodeType(NT_MISC);
			
			MenuNode oIpSettingNode	= new MenuNode("IP Setting", 2, 2);
			oIpSettingNode.SetNodeType(NT_IP_SETTING);
			oBasicNode.Nodes.Add(oIpSettingNode);

			MenuNode oSmmNode		= new MenuNode("IP-PBX Manager", 3, 3);
			oSmmNode.SetNodeType(NT_SMM);
			oIpPbxNode.Nodes.Add(oSmmNode);
			
			MenuNode oGainNode		= new MenuNode("Gain", 4, 4);
			MenuNode oSnmpNode		= new MenuNode("SNMP", 5, 5);
			oGainNode.SetNodeType(NT_GAIN);
			oSnmpNode.SetNodeType(NT_SNMP);
			oAdvancedNode.Nodes.Add(oGainNode);
			oAdvancedNode.Nodes.Add(oSnmpNode);
			
			MenuNode oLoggingHistoryNode	= new MenuNode("Logging History", 9, 9);
			MenuNode oUpgradeNode			= new MenuNode("Upgrade", 6, 6);
			MenuNode oBackupNode			= new MenuNode("Backup / Restore", 7, 7);
			MenuNode oSaveRebootNode		= new MenuNode("Save / Reboot", 8, 8);
			oLoggingHistoryNode.SetNodeType(NT_LOGGING_HISTORY);
			oUpgradeNode.SetNodeType(NT_UPGRADE);
			oBackupNode.SetNodeType(NT_BACKUP_RESTORE);
			oSaveRebootNode.SetNodeType(NT_SAVE_REBOOT);
			oMiscNode.Nodes.Add(oLoggingHistoryNode);
			oMiscNode.Nodes.Add(oUpgradeNode);
			oMiscNode.Nodes.Add(oBackupNode);
			oMiscNode.Nodes.Add(oSaveRebootNode);
			
			MenuNode oLogoutNode			= new MenuNode("Logout", 10, 10);
			oLogoutNode.SetNodeType(NT_LOGOUT);

			tvMenu.Nodes.Add(oBasicNode);
			tvMenu.Nodes.Add(oIpPbxNode);
			tvMenu.Nodes.Add(oAdvancedNode);
			tvMenu.Nodes.Add(oMiscNode);
			tvMenu.Nodes.Add(oLogoutNode);
			tvMenu.ExpandAll();
		}
		
		/// <summary>
		/// Only the new page is added, so the pages shown this way replace one another rather than
		/// stacking up.
		/// </summary>
		private void showContent(Control oUserControl) {
			// This loop runs backwards because disposing a child also removes it from the
			// collection, which would shift forward indexes. The hidden designer menu strip held
			// in this panel stays, so that its Debug shortcut keeps working.
			for ( int i = pnlContent.Controls.Count - 1; i >= 0; i-- ) {
				if ( pnlContent.Controls[i] != menuStrip1 ) pnlContent.Controls[i].Dispose();
			}
			
			oUserControl.Dock = DockStyle.Fill;
			pnlContent.Controls.Add(oUserControl);
		}

		/// <summary>
		/// Handled on MouseDown rather than on a change of selection, so clicking the node that is
		/// already selected opens its page again. GetNodeAt returns null over empty space, and the
		/// "as" cast gives null for any node that is not a MenuNode.
		/// </summary>
		private void tvMenu_MouseDown(object sender, MouseEventArgs e) {
			if ( e.Button == MouseButtons.Left ) {
				MenuNode oNode = tvMenu.GetNodeAt(e.X, e.Y) as MenuNode;
				if ( oNode == null ) return;
				
				// The finally block restores the cursor even when a page's constructor throws. The
				// exception itself still propagates out of the handler.
				Cursor = Cursors.WaitCursor;
				try {
					switch ( oNode.GetNodeType() ) {
						case NT_SMM:
							// Opened as a window owned by this control; the content panel is left
							// as it was.
							IpPbxFrm oFrm = new IpPbxFrm(this);
							oFrm.Show(this);
							break;
						case NT_IP_SETTING:
							IPSettingPage oIpSettingPage = new IPSettingPage(m_oProvider);
							showContent(oIpSettingPage);
							break;
						case NT_GAIN:
							GainPage oGainPage = new GainPage(m_oProvider);
							showContent(oGainPage);
							break;
						case NT_SNMP:
							SnmpPage oSnmpPage = new SnmpPage(m_oProvider);
							showContent(oSnmpPage);
							break;
						case NT_UPGRADE:
							UpgradePage oUpgradePage = new UpgradePage(this);
							showContent(oUpgradePage);
							break;
						case NT_BACKUP_RESTORE:
							BackupRestorePage oBackupPage = new BackupRestorePage(this);
							showContent(oBackupPage);
							break;
						case NT_SAVE_REBOOT:
							SaveRebootPage oSaveRebootPage = new SaveRebootPage(m_oProvider);
							showContent(oSaveRebootPage);
							break;
						case NT_LOGGING_HISTORY:
							LoggingHistoryPage oLoggingHisPage = new LoggingHistoryPage(m_oProvider);
							showContent(oLoggingHisPage);
							break;
						case NT_LOGOUT:
							logout();
							break;
					}
				}
				finally {
					Cursor = Cursors.Default;
				}
			}
		}
		/// <summary>
		/// The login page is built on this control's parent before the parent's controls are
		/// cleared. Clearing them detaches this control, so the parent is kept in a local variable
		/// first.
		/// </summary>
		private void logout() {
			if ( MessageBox.Show(this, "Do you want to web-based manager logout?", "logout", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK ) {
				
				WebLoginPage oPage = new WebLoginPage(this.Parent, m_sHost);
				oPage.Cursor = System.Windows.Forms.Cursors.Default;
				oPage.Dock = System.Windows.Forms.DockStyle.Fill;
				oPage.Location = new System.Drawing.Point(0, 0);
				oPage.Name = "webLogin";
				oPage.Size = new System.Drawing.Size(868, 547);
				oPage.TabIndex = 0;

				Control control = this.Parent;
				control.Controls.Clear();
				control.Controls.Add(oPage);
				// Disposing here also disposes the provider, through the override below.
				Dispose();
			}
		}
		
		/// <summary>
		/// Replaces the content with a fresh system-info page and resends both queries, so the
		/// sub-info text is refreshed.
		/// </summary>
		private void lbHome_Click(object sender, EventArgs e) {
			SystemInfoPage oPage = new SystemInfoPage(m_oProvider);
			showContent(oPage);
			loadSystemSubInfo();
		}
		
		/// <summary>
		/// Exposed for the pages and windows that are given this control instead of the provider.
		/// </summary>
		public string getHost() {
			return m_sHost;
		}
		public SscpCmProvider getProvider() {
			return m_oProvider;
		}

		private void miDebug_Click(object sender, EventArgs e) {
			DebugView.showDebug();
		}
		
		public string LoginId {
			get { return m_sLoginId; }
			set { m_sLoginId = value; }
		}
		public string LoginPassword {
			get { return m_sLoginPwd; }
			set { m_sLoginPwd = value; }
		}
		public string LdapPort {
			get { return m_sLdapPort; }
			set { m_sLdapPort = value; }
		}
		public string LdapId {
			get { return m_sLdapId; }
			set { m_sLdapId = value; }
		}
		public string LdapPwd {
			get { return m_sLdapPwd; }
			set { m_sLdapPwd = value; }
		}
		
		/// <summary>
		/// The provider is disposed whether or not disposing is true, and before the designer
		/// components are released.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( m_oProvider != null ) {
				m_oProvider.Dispose();
				Debug.println("Contoso_WEB main dispose()..");
			}
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// menuStrip1 sits inside pnlContent and is hidden, but miDebug's shortcut keys still open
		/// the debug view; showContent skips it for that reason.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebMainPage));
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tvMenu = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lbHome = new System.Windows.Forms.Label();
			this.tbSystemSubInfo = new System.Windows.Forms.TextBox();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.miDebug = new System.Windows.Forms.ToolStripMenuItem();
			this.lbTitle = new System.Windows.Forms.Label();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.pnlContent.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			//
			// splitContainer
			//
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			//
			// splitContainer.Panel1
			//
			this.splitContainer.Panel1.Controls.Add(this.splitContainer1);
			//
			// splitContainer.Panel2
			//
			this.splitContainer.Panel2.Controls.Add(this.pnlContent);
			this.splitContainer.Panel2.Controls.Add(this.lbTitle);
			this.splitContainer.Size = new System.Drawing.Size(790, 544);
			this.splitContainer.SplitterDistance = 199;
			this.splitContainer.SplitterWidth = 3;
			this.splitContainer.TabIndex = 0;
			//
			// splitContainer1
			//
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			//
			// splitContainer1.Panel1
			//
			this.splitContainer1.Panel1.Controls.Add(this.tvMenu);
			this.splitContainer1.Panel1.Controls.Add(this.lbHome);
			//
			// splitContainer1.Panel2
			//
			this.splitContainer1.Panel2.Controls.Add(this.tbSystemSubInfo);
			this.splitContainer1.Size = new System.Drawing.Size(199, 544);
			this.splitContainer1.SplitterDistance = 317;
			this.splitContainer1.TabIndex = 2;
			//
			// tvMenu
			//
			this.tvMenu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvMenu.ImageIndex = 0;
			this.tvMenu.ImageList = this.imageList1;
			this.tvMenu.Location = new System.Drawing.Point(0, 29);
			this.tvMenu.Name = "tvMenu";
			this.tvMenu.SelectedImageIndex = 0;
			this.tvMenu.Size = new System.Drawing.Size(199, 288);
			this.tvMenu.TabIndex = 2;
			this.tvMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvMenu_MouseDown);
			//
			// imageList1
			//
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "item_root1.gif");
			this.imageList1.Images.SetKeyName(1, "item_open1.gif");
			this.imageList1.Images.SetKeyName(2, "web.gif");
			this.imageList1.Images.SetKeyName(3, "odbc.ico");
			this.imageList1.Images.SetKeyName(4, "bar_mode_selected.gif");
			this.imageList1.Images.SetKeyName(5, "change.gif");
			this.imageList1.Images.SetKeyName(6, "execute_sequence.ico");
			this.imageList1.Images.SetKeyName(7, "history.gif");
			this.imageList1.Images.SetKeyName(8, "saveas_edit.gif");
			this.imageList1.Images.SetKeyName(9, "inputValue.gif");
			this.imageList1.Images.SetKeyName(10, "close.gif");
			//
			// lbHome
			//
			this.lbHome.BackColor = System.Drawing.Color.MidnightBlue;
			this.lbHome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbHome.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lbHome.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbHome.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbHome.ForeColor = System.Drawing.Color.White;
			this.lbHome.Image = ((System.Drawing.Image)(resources.GetObject("lbHome.Image")));
			this.lbHome.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbHome.Location = new System.Drawing.Point(0, 0);
			this.lbHome.Name = "lbHome";
			this.lbHome.Size = new System.Drawing.Size(199, 29);
			this.lbHome.TabIndex = 0;
			this.lbHome.Text = "Home";
			this.lbHome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbHome.Click += new System.EventHandler(this.lbHome_Click);
			//
			// tbSystemSubInfo
			//
			this.tbSystemSubInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.tbSystemSubInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbSystemSubInfo.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbSystemSubInfo.ForeColor = System.Drawing.Color.Black;
			this.tbSystemSubInfo.Location = new System.Drawing.Point(0, 0);
			this.tbSystemSubInfo.Multiline = true;
			this.tbSystemSubInfo.Name = "tbSystemSubInfo";
			this.tbSystemSubInfo.ReadOnly = true;
			this.tbSystemSubInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbSystemSubInfo.Size = new System.Drawing.Size(199, 223);
			this.tbSystemSubInfo.TabIndex = 2;
			this.tbSystemSubInfo.Text = resources.GetString("tbSystemSubInfo.Text");
			//
			// pnlContent
			//
			this.pnlContent.Controls.Add(this.menuStrip1);
			this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContent.Location = new System.Drawing.Point(0, 29);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new System.Drawing.Size(588, 515);
			this.pnlContent.TabIndex = 2;
			//
			// menuStrip1
			//
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.miDebug});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(588, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			this.menuStrip1.Visible = false;
			//
			// miDebug
			//
			this.miDebug.Name = "miDebug";
			this.miDebug.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
							| System.Windows.Forms.Keys.Back)
							| System.Windows.Forms.Keys.Space)
							| System.Windows.Forms.Keys.Control)));
			this.miDebug.Size = new System.Drawing.Size(55, 20);
			this.miDebug.Text = "Debug";
			this.miDebug.Click += new System.EventHandler(this.miDebug_Click);
			//
			// lbTitle
			//
			this.lbTitle.BackColor = System.Drawing.Color.MidnightBlue;
			this.lbTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbTitle.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle.ForeColor = System.Drawing.Color.White;
			this.lbTitle.Location = new System.Drawing.Point(0, 0);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(588, 29);
			this.lbTitle.TabIndex = 1;
			this.lbTitle.Text = "Welcome to the Web Manager for Contoso IP-PBX";
			this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// WebMainPage
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "WebMainPage";
			this.Size = new System.Drawing.Size(790, 544);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.pnlContent.ResumeLayout(false);
			this.pnlContent.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}	
}
