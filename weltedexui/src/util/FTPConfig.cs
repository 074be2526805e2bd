/*
 * Edits the FTP server, port, user ID, password and passive flag for the converter's upload. The
 * constructor preloads the fields from the server node's connection info. OK checks the fields and
 * writes them into the converter, and Cancel closes without changing it.
 */
using System;
using System.Windows.Forms;
using weltedex.share;
using weltedex.comm;
using weltedex.share.control;

namespace weltedex.ui.util
{
	/// <summary>
	/// FTP settings of the announcement upload: filled from the call manager of the server node,
	/// OK hands them to the converter's m_sFtpIp, m_nFtpPort, m_sFtpId, m_sFtpPwd and m_bPassive.
	/// </summary>
	public class FTPConfig : System.Windows.Forms.Form
	{
		private PCMConverter m_oConverter;

		private System.Windows.Forms.Label lbIp;
		private System.Windows.Forms.Label lbPort;
		private System.Windows.Forms.Label lbId;
		private System.Windows.Forms.Label lbPwd;
		private CTextBox tbIp;
		private CTextBox tbPort;
		private CTextBox tbId;
		private CTextBox tbPwd;
		private System.Windows.Forms.CheckBox ckPassive;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public FTPConfig(PCMConverter oConverter, MenuNode oServerNode)
		{
			InitializeComponent();
			m_oConverter = oConverter;

			// The server node's data source must be a DServer, because its ConnectInfo supplies
			// every starting value of the dialog.
			ConnectInfo oCM = ((DServer)oServerNode.DS).CM;
			tbIp.Text = oCM.Host;
			tbPort.Text = oCM.FtpCtrlPort.ToString();
			tbId.Text = oCM.FtpId;
			tbPwd.Text = oCM.FtpPassword;
			ckPassive.Checked = oCM.Passive;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lbIp = new System.Windows.Forms.Label();
			this.lbPort = new System.Windows.Forms.Label();
			this.lbId = new System.Windows.Forms.Label();
			this.lbPwd = new System.Windows.Forms.Label();
			this.tbIp = new CTextBox();
			this.tbPort = new CTextBox();
			this.tbId = new CTextBox();
			this.tbPwd = new CTextBox();
			this.ckPassive = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labels
			// 
			this.lbIp.Location = new System.Drawing.Point(16, 16);
			this.lbIp.Size = new System.Drawing.Size(80, 20);
			this.lbIp.Text = "FTP Server";
			this.lbPort.Location = new System.Drawing.Point(16, 44);
			this.lbPort.Size = new System.Drawing.Size(80, 20);
			this.lbPort.Text = "Port";
			this.lbId.Location = new System.Drawing.Point(16, 72);
			this.lbId.Size = new System.Drawing.Size(80, 20);
			this.lbId.Text = "User ID";
			this.lbPwd.Location = new System.Drawing.Point(16, 100);
			this.lbPwd.Size = new System.Drawing.Size(80, 20);
			this.lbPwd.Text = "Password";
			// 
			// tbIp
			// 
			this.tbIp.Location = new System.Drawing.Point(104, 14);
			this.tbIp.Name = "tbIp";
			this.tbIp.Size = new System.Drawing.Size(168, 21);
			this.tbIp.TabIndex = 0;
			// 
			// tbPort
			// 
			this.tbPort.Location = new System.Drawing.Point(104, 42);
			this.tbPort.Name = "tbPort";
			this.tbPort.Size = new System.Drawing.Size(64, 21);
			this.tbPort.TabIndex = 1;
			// 
			// tbId
			// 
			this.tbId.Location = new System.Drawing.Point(104, 70);
			this.tbId.Name = "tbId";
			this.tbId.Size = new System.Drawing.Size(168, 21);
			this.tbId.TabIndex = 2;
			// 
			// tbPwd
			// 
			this.tbPwd.Location = new System.Drawing.Point(104, 98);
			this.tbPwd.Name = "tbPwd";
			this.tbPwd.PasswordChar = '*';
			this.tbPwd.Size = new System.Drawing.Size(168, 21);
			this.tbPwd.TabIndex = 3;
			// 
			// ckPassive
			// 
			this.ckPassive.Location = new System.Drawing.Point(104, 126);
			this.ckPassive.Name = "ckPassive";
			this.ckPassive.Size = new System.Drawing.Size(168, 20);
			this.ckPassive.TabIndex = 4;
			this.ckPassive.Text = "Passive mode";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(116, 156);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(197, 156);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// FTPConfig
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(288, 188);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lbIp, this.tbIp, this.lbPort, this.tbPort,
																		  this.lbId, this.tbId, this.lbPwd, this.tbPwd,
																		  this.ckPassive, this.btnOk, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FTPConfig";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FTP Configuration";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			int nPort;
			// Only the host and port are checked. A blank host, or a port that does not parse as
			// an integer (such as "21a" or ""), keeps the dialog open. Any integer passes,
			// including 0 or a negative one.
			if (tbIp.Text.Trim().Length == 0 || !int.TryParse(tbPort.Text.Trim(), out nPort))
			{
				MessageBox.Show(this, "Enter the FTP server and its port.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// The host is trimmed, but the user ID and password are stored exactly as typed.
			m_oConverter.m_sFtpIp = tbIp.Text.Trim();
			m_oConverter.m_nFtpPort = nPort;
			m_oConverter.m_sFtpId = tbId.Text;
			m_oConverter.m_sFtpPwd = tbPwd.Text;
			m_oConverter.m_bPassive = ckPassive.Checked;
			// Setting DialogResult closes the modal dialog. The converter fields are already
			// written by this point.
			this.DialogResult = DialogResult.OK;
		}
	}
}
