/*
 * Wizard page for the system's address, HTTP port, authentication flag and login. The fields are
 * filled from Common's shared settings and written back on Next. Next then validates the port and
 * tries the HTTP connection under a wait cursor. Only when it connects does it initialise the
 * model data and open a fresh FTPLDAPInformationFrm. That page immediately tries the FTP and LDAP
 * logins with the values stored here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ui.comm;

namespace weltedex.ui.server
{
	/// <summary>
	/// 서버 정보를 입력받는 폼: the system's address, HTTP port and login. Next reads the system's FTP, model and
	/// LDAP settings over its HTTP CLI (Common.ConnectHttpServer).
	/// </summary>
	public class ServerPropsFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Form m_oBackFrm;
		private weltedex.ui.control.WizardBottom wizardBottom1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.Label lbHost;
		private System.Windows.Forms.TextBox tbHost;
		private System.Windows.Forms.Label lbPort;
		private System.Windows.Forms.TextBox tbPort;
		private System.Windows.Forms.CheckBox cbAuth;
		private System.Windows.Forms.Label lbId;
		private System.Windows.Forms.TextBox tbId;
		private System.Windows.Forms.Label lbPassword;
		private System.Windows.Forms.TextBox tbPassword;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ServerPropsFrm(System.Windows.Forms.Form oBackFrm)
		{
			InitializeComponent();

			m_oBackFrm = oBackFrm;
			this.Text += " " + Common.FULL_VERSION;
			wizardBottom1.OnClickNextButtonEvent += new weltedex.ui.control.NextButtonEventHandler(wizardBottom1_OnClickNextButtonEvent);
			wizardBottom1.OnClickBackButtonEvent += new weltedex.ui.control.BackButtonEventHandler(wizardBottom1_OnClickBackButtonEvent);
			wizardBottom1.OnClickCancelButtonEvent += new weltedex.ui.control.CancelButtonEventHandler(wizardBottom1_OnClickCancelButtonEvent);
			// Prefilled from the shared settings, so returning to this page shows the values
			// entered last time.
			tbHost.Text = Common.SERVER_HOST;
			tbPort.Text = Common.HTTP_PORT.ToString();
			cbAuth.Checked = Common.AUTHENTICATION;
			tbId.Text = Common.ID;
			tbPassword.Text = Common.PASSWORD;
		}

		private void wizardBottom1_OnClickNextButtonEvent()
		{
			// The host is stored before the port is checked, so it is kept even when the port is
			// rejected.
			Common.SERVER_HOST = tbHost.Text.Trim();
			// TryParse writes straight into Common.HTTP_PORT; for text such as "80a" it stores 0
			// and the page stays open after the message.
			if (int.TryParse(tbPort.Text.Trim(), out Common.HTTP_PORT) == false)
			{
				MessageBox.Show(this, "The HTTP port must be a number.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Common.AUTHENTICATION = cbAuth.Checked;
			// Unlike the host and port, the ID and password are stored as typed, without trimming.
			Common.ID = tbId.Text;
			Common.PASSWORD = tbPassword.Text;

			this.Cursor = Cursors.WaitCursor;
			// Blocks the UI thread until the connection attempt ends, so the wait cursor is set
			// around it.
			bool bConnected = Common.ConnectHttpServer();
			this.Cursor = Cursors.Default;
			if (bConnected == false)
			{
				MessageBox.Show(this, "Can't connect to the system on '" + Common.SERVER_HOST + ":" + Common.HTTP_PORT + "'.",
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The directory layout follows the model type that ConnectHttpServer found.
			Common.prvInitModelData();

			// Any earlier FTP/LDAP page is disposed; the new one's constructor checks the logins
			// with the settings just saved.
			if (MForm.m_oFTPLDAPInformationFrm != null)
				MForm.m_oFTPLDAPInformationFrm.Dispose();
			MForm.m_oFTPLDAPInformationFrm = new FTPLDAPInformationFrm(this);
			MForm.m_oFTPLDAPInformationFrm.Show();
			this.Hide();
		}

		private void wizardBottom1_OnClickBackButtonEvent()
		{
			m_oBackFrm.Show();
			this.Hide();
		}

		/// <summary>
		/// Cancel ends the run on CompleteFrm, which shows "Canceled" and disposes this page on closing.
		/// </summary>
		private void wizardBottom1_OnClickCancelButtonEvent()
		{
			Common.RESULT_PROCESS = (int)ResultProcess.CANCEL;
			new CompleteFrm(this).Show();
			this.Hide();
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.lbTitle = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.lbHost = new System.Windows.Forms.Label();
			this.tbHost = new System.Windows.Forms.TextBox();
			this.lbPort = new System.Windows.Forms.Label();
			this.tbPort = new System.Windows.Forms.TextBox();
			this.cbAuth = new System.Windows.Forms.CheckBox();
			this.lbId = new System.Windows.Forms.Label();
			this.tbId = new System.Windows.Forms.TextBox();
			this.lbPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.wizardBottom1 = new weltedex.ui.control.WizardBottom();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Window;
			this.panel2.Controls.Add(this.lbTitle);
			this.panel2.Controls.Add(this.lbDescription);
			this.panel2.Controls.Add(this.lbHost);
			this.panel2.Controls.Add(this.tbHost);
			this.panel2.Controls.Add(this.lbPort);
			this.panel2.Controls.Add(this.tbPort);
			this.panel2.Controls.Add(this.cbAuth);
			this.panel2.Controls.Add(this.lbId);
			this.panel2.Controls.Add(this.tbId);
			this.panel2.Controls.Add(this.lbPassword);
			this.panel2.Controls.Add(this.tbPassword);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(216, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(367, 337);
			this.panel2.TabIndex = 10;
			// 
			// lbTitle
			// 
			this.lbTitle.AutoSize = true;
			this.lbTitle.BackColor = System.Drawing.Color.Transparent;
			this.lbTitle.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lbTitle.ForeColor = System.Drawing.Color.Black;
			this.lbTitle.Location = new System.Drawing.Point(18, 39);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(67, 12);
			this.lbTitle.TabIndex = 11;
			this.lbTitle.Text = "Server Properties";
			// 
			// lbDescription
			// 
			this.lbDescription.BackColor = System.Drawing.SystemColors.Window;
			this.lbDescription.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lbDescription.Location = new System.Drawing.Point(18, 63);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(339, 56);
			this.lbDescription.TabIndex = 10;
			this.lbDescription.Text = "Enter the address and HTTP port of the system and the login of its HTTP CLI and FTP service.";
			// 
			// lbHost
			// 
			this.lbHost.AutoSize = true;
			this.lbHost.Location = new System.Drawing.Point(18, 143);
			this.lbHost.Size = new System.Drawing.Size(96, 12);
			this.lbHost.Text = "Server IP";
			this.lbHost.Name = "lbHost";
			this.lbHost.TabIndex = 0;
			// 
			// tbHost
			// 
			this.tbHost.Location = new System.Drawing.Point(120, 140);
			this.tbHost.Size = new System.Drawing.Size(200, 21);
			this.tbHost.Name = "tbHost";
			this.tbHost.TabIndex = 1;
			// 
			// lbPort
			// 
			this.lbPort.AutoSize = true;
			this.lbPort.Location = new System.Drawing.Point(18, 173);
			this.lbPort.Size = new System.Drawing.Size(96, 12);
			this.lbPort.Text = "HTTP port";
			this.lbPort.Name = "lbPort";
			this.lbPort.TabIndex = 2;
			// 
			// tbPort
			// 
			this.tbPort.Location = new System.Drawing.Point(120, 170);
			this.tbPort.Size = new System.Drawing.Size(60, 21);
			this.tbPort.Name = "tbPort";
			this.tbPort.TabIndex = 3;
			// 
			// cbAuth
			// 
			this.cbAuth.Location = new System.Drawing.Point(120, 196);
			this.cbAuth.Size = new System.Drawing.Size(200, 20);
			this.cbAuth.Text = "HTTP authentication";
			this.cbAuth.Name = "cbAuth";
			this.cbAuth.TabIndex = 4;
			// 
			// lbId
			// 
			this.lbId.AutoSize = true;
			this.lbId.Location = new System.Drawing.Point(18, 229);
			this.lbId.Size = new System.Drawing.Size(96, 12);
			this.lbId.Text = "ID";
			this.lbId.Name = "lbId";
			this.lbId.TabIndex = 5;
			// 
			// tbId
			// 
			this.tbId.Location = new System.Drawing.Point(120, 226);
			this.tbId.Size = new System.Drawing.Size(200, 21);
			this.tbId.Name = "tbId";
			this.tbId.TabIndex = 6;
			// 
			// lbPassword
			// 
			this.lbPassword.AutoSize = true;
			this.lbPassword.Location = new System.Drawing.Point(18, 259);
			this.lbPassword.Size = new System.Drawing.Size(96, 12);
			this.lbPassword.Text = "Password";
			this.lbPassword.Name = "lbPassword";
			this.lbPassword.TabIndex = 7;
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(120, 256);
			this.tbPassword.Size = new System.Drawing.Size(200, 21);
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.TabIndex = 8;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(216, 337);
			this.panel1.TabIndex = 9;
			// 
			// wizardBottom1
			// 
			this.wizardBottom1.APOSVersion = "8.47";
			this.wizardBottom1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.wizardBottom1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.wizardBottom1.Location = new System.Drawing.Point(0, 337);
			this.wizardBottom1.Name = "wizardBottom1";
			this.wizardBottom1.Size = new System.Drawing.Size(583, 54);
			this.wizardBottom1.SMMVersion = "3.6";
			this.wizardBottom1.TabIndex = 8;
			// 
			// ServerPropsFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(583, 391);
			this.ControlBox = false;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.wizardBottom1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ServerPropsFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IPNext System Maintenance Tool";
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
