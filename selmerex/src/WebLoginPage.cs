/*
 * Logs in to an IP-PBX from a page that sits in a parent container. Login needs a non-empty id. It
 * then opens and binds an SSCP session to the port above SSCP_PORT and proves the id and password
 * with an FTP login to the device. After that it raises the shared user level and swaps itself in
 * the parent for a WebMainPage that takes over the session. On any failure it disposes the
 * session, keeps the page and shows the error.
 */
using System;
using System.Windows.Forms;

using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.share;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace selmerex {
	/// <summary>
	/// The web manager's login. It opens the SSCP session to the IP-PBX the way the console's
	/// Connector does, checks the id and password against the device's account (its FTP service,
	/// which the upgrade page then uses with the same login) and puts a WebMainPage in its place.
	/// </summary>
	public class WebLoginPage : UserControl {

		/// <summary>
		/// The call manager's SSCP port; the session goes to the port above it (the console's Connector).
		/// </summary>
		private const int SSCP_PORT = 5061;

		/// <summary>
		/// The container whose Controls collection the login page swaps for the main page.
		/// </summary>
		private Control	m_oParent	= null;
		private string	m_sHost		= "";

		private System.Windows.Forms.Panel pnlLogin;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.Label lbHost;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbId;
		private System.Windows.Forms.TextBox tbPwd;
		private System.Windows.Forms.Button btnLogin;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// oParent is the container the pages live in; sHost is the IP-PBX's address.
		/// </summary>
		public WebLoginPage(Control oParent, string sHost) {
			InitializeComponent();

			m_oParent = oParent;
			m_sHost = sHost;
			lbHost.Text = "IP-PBX " + m_sHost;
			updateLoginPos();
		}

		/// <summary>
		/// Keeps the login box in the middle of the page.
		/// </summary>
		private void updateLoginPos() {
			// Integer division centres the box; with the designer sizes (868 - 380) / 2 = 244 and
			// (547 - 200) / 2 = 173.
			pnlLogin.Left = (this.Width - pnlLogin.Width) / 2;
			pnlLogin.Top = (this.Height - pnlLogin.Height) / 2;
		}

		private void btnLogin_Click(object sender, EventArgs e) {
			// Only the id is required, so an empty password still goes on to the FTP login.
			if ( tbId.Text.Length == 0 ) {
				tbId.Focus();
				MessageBox.Show(this, "Please enter to login id.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			SscpCmProvider oProvider = null;
			this.Cursor = Cursors.WaitCursor;
			try {
				// With SSCP_PORT 5061 the session goes to port 5062.
				oProvider = new SscpCmProvider(m_sHost, SSCP_PORT+1);
				oProvider.connect();
				// Both binding calls use the local host and run in this order before any CLI is
				// sent.
				oProvider.beginBinding(http.CMessageConstant.GetLocalHost());
				oProvider.binding(http.CMessageConstant.GetLocalHost());
				Debug.println(DebugView.DEBUG, "[session] WebLoginPage.binding ok! (" + m_sHost + ":" + (SSCP_PORT+1) + ")");

				// A failed account check throws, so USER_LEVEL is raised only after a good login.
				checkAccount(oProvider);
				// the device's own account may change its settings (Common.isChangedControl refuses a monitor)
				weltedex.comm.Common.USER_LEVEL = weltedex.comm.UserLevel.ulAdmin;

				// The provider goes to WebMainPage and is not disposed here on success, so the
				// main page owns it from then on.
				WebMainPage oPage = new WebMainPage(m_sHost, oProvider);
				oPage.LoginId = tbId.Text;
				oPage.LoginPassword = tbPwd.Text;
				oPage.Dock = DockStyle.Fill;
				oPage.Name = "webMain";

				// The page takes itself out of the parent before it disposes itself, and the
				// cursor is left as it is because the control is gone.
				m_oParent.Controls.Remove(this);
				m_oParent.Controls.Add(oPage);
				Dispose();
			}
			catch ( Exception ex ) {
				// Disposing here keeps a failed login from leaving an open session.
				if ( oProvider != null ) oProvider.Dispose();
				Debug.println(ex.ToString());
				this.Cursor = Cursors.Default;
				MessageBox.Show(this, "Login failed : " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Logs in to the device's FTP service, on the control port the device reports, with the
		/// id and password given; a wrong login throws.
		/// </summary>
		private void checkAccount(SscpCmProvider oProvider) {
			SscpCliResult oResult = (SscpCliResult)oProvider.sendCli("show application service ftp");
			oResult.parseHtmlFormat();
			// The reply must hold exactly three body values, and the second one is read as the FTP
			// control port.
			if ( oResult.ResultId != 0 || oResult.BodyValues == null || oResult.BodyValues.Length != 3 ) {
				throw new Exception("The device did not report its FTP service. " + oResult.ResultName);
			}

			FtpClient oFtp = new FtpClient();
			oFtp.Host = m_sHost;
			// A port that is not a number throws a FormatException, which btnLogin_Click reports
			// as a failed login.
			oFtp.Port = int.Parse(oResult.BodyValues[1]);
			oFtp.Username = tbId.Text;
			oFtp.Password = tbPwd.Text;
			oFtp.Timeout = 10;
			// A successful Connect counts as proof of the account, and the connection is closed at
			// once.
			oFtp.Connect();
			oFtp.Close();
		}

		/// <summary>
		/// The designer wires this handler to both text boxes, so Enter in either one starts the
		/// login, with null event arguments.
		/// </summary>
		private void tbId_KeyDown(object sender, KeyEventArgs e) {
			if ( e.KeyData == Keys.Return ) {
				btnLogin_Click(btnLogin, null);
			}
		}

		private void WebLoginPage_Resize(object sender, EventArgs e) {
			updateLoginPos();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.pnlLogin = new System.Windows.Forms.Panel();
			this.lbTitle = new System.Windows.Forms.Label();
			this.lbHost = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbId = new System.Windows.Forms.TextBox();
			this.tbPwd = new System.Windows.Forms.TextBox();
			this.btnLogin = new System.Windows.Forms.Button();
			this.pnlLogin.SuspendLayout();
			this.SuspendLayout();
			//
			// pnlLogin
			//
			this.pnlLogin.BackColor = System.Drawing.SystemColors.Control;
			this.pnlLogin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlLogin.Controls.Add(this.lbTitle);
			this.pnlLogin.Controls.Add(this.lbHost);
			this.pnlLogin.Controls.Add(this.label1);
			this.pnlLogin.Controls.Add(this.tbId);
			this.pnlLogin.Controls.Add(this.label2);
			this.pnlLogin.Controls.Add(this.tbPwd);
			this.pnlLogin.Controls.Add(this.btnLogin);
			this.pnlLogin.Location = new System.Drawing.Point(245, 150);
			this.pnlLogin.Name = "pnlLogin";
			this.pnlLogin.Size = new System.Drawing.Size(380, 200);
			this.pnlLogin.TabIndex = 0;
			//
			// lbTitle
			//
			this.lbTitle.BackColor = System.Drawing.Color.MidnightBlue;
			this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbTitle.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle.ForeColor = System.Drawing.Color.White;
			this.lbTitle.Location = new System.Drawing.Point(0, 0);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(378, 29);
			this.lbTitle.TabIndex = 0;
			this.lbTitle.Text = "Web Manager Login";
			this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// lbHost
			//
			this.lbHost.AutoSize = true;
			this.lbHost.Location = new System.Drawing.Point(40, 45);
			this.lbHost.Name = "lbHost";
			this.lbHost.Size = new System.Drawing.Size(40, 13);
			this.lbHost.TabIndex = 1;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(40, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(18, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "ID";
			//
			// tbId
			//
			this.tbId.Location = new System.Drawing.Point(140, 77);
			this.tbId.Name = "tbId";
			this.tbId.Size = new System.Drawing.Size(190, 20);
			this.tbId.TabIndex = 3;
			this.tbId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbId_KeyDown);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(40, 110);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Password";
			//
			// tbPwd
			//
			this.tbPwd.Location = new System.Drawing.Point(140, 107);
			this.tbPwd.Name = "tbPwd";
			this.tbPwd.PasswordChar = '*';
			this.tbPwd.Size = new System.Drawing.Size(190, 20);
			this.tbPwd.TabIndex = 5;
			this.tbPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbId_KeyDown);
			//
			// btnLogin
			//
			this.btnLogin.Location = new System.Drawing.Point(255, 150);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(75, 25);
			this.btnLogin.TabIndex = 6;
			this.btnLogin.Text = "Login";
			this.btnLogin.UseVisualStyleBackColor = true;
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			//
			// WebLoginPage
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(199)))), ((int)(((byte)(203)))));
			this.Controls.Add(this.pnlLogin);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "WebLoginPage";
			this.Size = new System.Drawing.Size(868, 547);
			this.Resize += new System.EventHandler(this.WebLoginPage_Resize);
			this.pnlLogin.ResumeLayout(false);
			this.pnlLogin.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
