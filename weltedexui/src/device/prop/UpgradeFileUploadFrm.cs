/*
 * Uploads one firmware image by FTP and then records the new version, the upload time and the file
 * name in a model row of the owner's table. The owner form supplies the host and the URL path
 * tokens, and the caller supplies the login, port, passive flag and server type. On Upload, the
 * handler connects, walks or creates one folder per non-blank URL path token and then the model's
 * folder, and puts the file there. It fills the row only after the transfer and disconnect
 * succeed, so a failed upload leaves the row as it was.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.share;

namespace weltedex.ui.device.prop
{
	/// <summary>
	/// Uploads a firmware image of one device model to the auto-upgrade server by FTP, into the
	/// folder of the server URL's path plus the model name (the folder the owner removes with
	/// "/configure/rm-rf/"), and writes the version, the upload time and the file name into the
	/// model's row of the owner's table.
	/// </summary>
	public class UpgradeFileUploadFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner dialog, asked on each upload for the IPv4 host, the IPv6 host and the URL tokens.
		/// </summary>
		private AutoUpgradeServerPropertiesFrm m_oFrame;
		/// <summary>
		/// Row being updated: cell 0 holds the model name (also the last folder), cell 1 the
		/// version and cell 2 the upload time.
		/// </summary>
		private CModelRow m_oRow;
		private string m_sUserId;
		private string m_sPassword;
		private int m_nPort;
		private bool m_bPassive;
		/// <summary>
		/// Compared with ST_MINETOR to decide whether the upload starts from "/hd".
		/// </summary>
		private int m_nServerType;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbModel;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbVersion;
		private System.Windows.Forms.Label label3;
		private weltedex.share.control.CTextBox tbFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.ProgressBar pbUpload;
		private System.Windows.Forms.Button btnUpload;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <param name="nServerType">AutoUpgradeServerPropertiesFrm.ST_MINETOR or ST_GENERAL</param>
		public UpgradeFileUploadFrm(AutoUpgradeServerPropertiesFrm oFrame, CModelRow oRow, string sUserId, string sPassword, int nPort, bool bPassive, int nServerType)
		{
			m_oFrame = oFrame;
			m_oRow = oRow;
			m_sUserId = sUserId;
			m_sPassword = sPassword;
			m_nPort = nPort;
			m_bPassive = bPassive;
			m_nServerType = nServerType;

			InitializeComponent();

			// The version box starts with the row's current version, so a re-upload can keep it
			// unchanged.
			this.lbModel.Text = m_oRow.Cells[0].Text;
			this.tbVersion.Text = m_oRow.Cells[1].Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lbModel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbVersion = new weltedex.share.control.CTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbFile = new weltedex.share.control.CTextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.pbUpload = new System.Windows.Forms.ProgressBar();
			this.btnUpload = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Model";
			// 
			// lbModel
			// 
			this.lbModel.Location = new System.Drawing.Point(104, 16);
			this.lbModel.Name = "lbModel";
			this.lbModel.Size = new System.Drawing.Size(240, 16);
			this.lbModel.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Version";
			// 
			// tbVersion
			// 
			this.tbVersion.Location = new System.Drawing.Point(104, 40);
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.Size = new System.Drawing.Size(120, 21);
			this.tbVersion.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Image File";
			// 
			// tbFile
			// 
			this.tbFile.Location = new System.Drawing.Point(104, 68);
			this.tbFile.Name = "tbFile";
			this.tbFile.ReadOnly = true;
			this.tbFile.Size = new System.Drawing.Size(208, 21);
			this.tbFile.TabIndex = 5;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(316, 67);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(28, 23);
			this.btnBrowse.TabIndex = 6;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// pbUpload
			// 
			this.pbUpload.Location = new System.Drawing.Point(16, 104);
			this.pbUpload.Name = "pbUpload";
			this.pbUpload.Size = new System.Drawing.Size(328, 16);
			this.pbUpload.TabIndex = 7;
			// 
			// btnUpload
			// 
			this.btnUpload.Location = new System.Drawing.Point(188, 132);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.TabIndex = 8;
			this.btnUpload.Text = "Upload";
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(270, 132);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			// 
			// UpgradeFileUploadFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 166);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbModel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbVersion);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbFile);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.pbUpload);
			this.Controls.Add(this.btnUpload);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpgradeFileUploadFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Upload Upgrade File";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Cancelling the picker leaves the previous path; this is the only place that fills the
		/// read-only file box.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog oDialog = new OpenFileDialog();
			oDialog.Filter = "All files (*.*)|*.*";
			if(oDialog.ShowDialog(this) == DialogResult.OK)
				this.tbFile.Text = oDialog.FileName;
		}

		/// <summary>
		/// Goes into sDir below the current folder, making it first when the server answers 550.
		/// </summary>
		private void EnterDir(FtpClient oFtp, string sDir)
		{
			// A reply of "550" means the folder could not be entered, so it is created and entered
			// again. Any other reply is taken as already inside it.
			if(oFtp.SendCmd("CWD " + sDir, "").CompareTo("550") == 0)
			{
				oFtp.SendCmd("MKD " + sDir, "2");
				oFtp.SendCmd("CWD " + sDir, "2");
			}
		}

		private void btnUpload_Click(object sender, System.EventArgs e)
		{
			if(this.tbVersion.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "Please enter to version.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbVersion.Focus();
				return;
			}
			// Also catches an empty box or a file deleted after it was picked.
			if(!File.Exists(this.tbFile.Text))
			{
				MessageBox.Show(this, "Select the image file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The IPv4 host wins; the IPv6 host is used only when the first is empty.
			string sHost = m_oFrame.GetHost();
			if(sHost.Length == 0)
				sHost = m_oFrame.GetHost6();
			if(sHost.Length == 0)
			{
				MessageBox.Show(this, "Please enter to server URL.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			FtpClient oFtp = new FtpClient();
			oFtp.Host = sHost;
			oFtp.Port = m_nPort;
			oFtp.Username = m_sUserId;
			oFtp.Password = m_sPassword;
			oFtp.Passive = m_bPassive;
			// Progress events drive the bar while Put runs.
			oFtp.OnProgressEvent += new FtpProgressHandler(oFtp_OnProgressEvent);
			try
			{
				this.Cursor = Cursors.WaitCursor;
				oFtp.Connect();

				// The IP-PBX keeps the images on its hard disk; a general web server gets them in
				// the FTP user's own folder.
				if(m_nServerType == AutoUpgradeServerPropertiesFrm.ST_MINETOR)
					oFtp.ChangeDir("/hd");

				// Index 0 of the URL token is the host; the rest is the path the devices ask.
				string[] sUrl = m_oFrame.GetUrlToken();
				// A null token array or one holding only the host goes straight to the model
				// folder. For ["host", "fw", " ", "img"] it enters fw, skips the blank token, then
				// enters img.
				for(int i = 1; sUrl != null && i < sUrl.Length; i++)
				{
					if(sUrl[i].Trim().Length > 0)
						EnterDir(oFtp, sUrl[i].Trim());
				}
				// The model folder is always the deepest level, below the URL path.
				EnterDir(oFtp, m_oRow.Cells[0].Text);

				string sFileName = Path.GetFileName(this.tbFile.Text);
				// The file keeps only its bare name on the server, and the same name is stored in
				// the row.
				oFtp.Put(this.tbFile.Text, sFileName, false);
				oFtp.Disconnect(true);

				// Reached only when connect, every folder step, Put and Disconnect all succeed.
				m_oRow.Cells[1].Text = this.tbVersion.Text.Trim();
				m_oRow.Cells[2].Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				m_oRow.Filename = sFileName;

				MessageBox.Show(this, "Upload completed.", "Upload", MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.DialogResult = DialogResult.OK;
				Close();
			}
			catch(Exception ex)
			{
				// Any failure is logged and shown, and the connection is cleaned up. The dialog
				// stays open with the row untouched, so the user can retry.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				oFtp.cleanup();
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void oFtp_OnProgressEvent(FtpProgressEvent e)
		{
			// A zero total is skipped to avoid dividing by zero. For 512 of 2048 bytes the bar
			// shows 512*100/2048 = 25, and the long arithmetic plus the clamp keep large files
			// within 0..100.
			if(e.RecvTotalByte > 0)
				this.pbUpload.Value = (int)Math.Min(100L, (long)e.RecvByte * 100 / e.RecvTotalByte);
			// Repaints at once instead of waiting for the message loop.
			this.pbUpload.Refresh();
		}
	}
}
