/*
 * Collects an LDIF file path and an import mode for one directory server, then passes them with
 * the stored connection values to a ProgressDialog that runs the import. The constructor only
 * keeps the host, port, ID and password it is given and shows the host and port in the title.
 * Nothing is contacted until Import is pressed. While the progress dialog runs modally over the
 * parent frame, this dialog stays hidden, and it closes itself with OK once that run returns.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.share;
using weltedex.ui.directory;
using weltedex.ui.directory.prop;

namespace weltedex.ui.util
{
	/// <summary>
	/// Picks the LDIF file to import into one smart directory and how to import it (update and
	/// add, remove all then add, or add only), then runs the import in a ProgressDialog.
	/// </summary>
	public class LdifImportOpenDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner of the progress dialog, which runs modally over this frame.
		/// </summary>
		private SmartDirectoryClusterFrm m_oParent;
		private MenuNode m_oServerNode;
		/// <summary>
		/// Directory connection values, handed unchanged to ProgressDialog; the port stays a string
		/// throughout.
		/// </summary>
		private string m_sDirHost;
		private string m_sDirPort;
		private string m_sDirId;
		private string m_sDirPassword;

		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CTextBox tbFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.GroupBox gbMode;
		private System.Windows.Forms.RadioButton rbUpdateAdd;
		private System.Windows.Forms.RadioButton rbRemoveAdd;
		private System.Windows.Forms.RadioButton rbAddOnly;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public LdifImportOpenDialog(SmartDirectoryClusterFrm oParent, MenuNode oServerNode, string sDirHost, string sDirPort, string sDirId, string sDirPassword)
		{
			m_oParent = oParent;
			m_oServerNode = oServerNode;
			m_sDirHost = sDirHost;
			m_sDirPort = sDirPort;
			m_sDirId = sDirId;
			m_sDirPassword = sDirPassword;

			InitializeComponent();
			// Set after InitializeComponent, which assigns the plain "Ldif Import" caption and
			// would otherwise overwrite this one.
			this.Text = "Ldif Import (" + m_sDirHost + ":" + m_sDirPort + ")";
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
			this.tbFile = new weltedex.share.control.CTextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.gbMode = new System.Windows.Forms.GroupBox();
			this.rbUpdateAdd = new System.Windows.Forms.RadioButton();
			this.rbRemoveAdd = new System.Windows.Forms.RadioButton();
			this.rbAddOnly = new System.Windows.Forms.RadioButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbMode.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Ldif File";
			// 
			// tbFile
			// 
			this.tbFile.Location = new System.Drawing.Point(88, 16);
			this.tbFile.Name = "tbFile";
			this.tbFile.Size = new System.Drawing.Size(232, 21);
			this.tbFile.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(324, 15);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(28, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// gbMode
			// 
			this.gbMode.Controls.Add(this.rbUpdateAdd);
			this.gbMode.Controls.Add(this.rbRemoveAdd);
			this.gbMode.Controls.Add(this.rbAddOnly);
			this.gbMode.Location = new System.Drawing.Point(16, 48);
			this.gbMode.Name = "gbMode";
			this.gbMode.Size = new System.Drawing.Size(336, 96);
			this.gbMode.TabIndex = 3;
			this.gbMode.TabStop = false;
			this.gbMode.Text = "Import Mode";
			// 
			// rbUpdateAdd
			// 
			this.rbUpdateAdd.Checked = true;
			this.rbUpdateAdd.Location = new System.Drawing.Point(16, 20);
			this.rbUpdateAdd.Name = "rbUpdateAdd";
			this.rbUpdateAdd.Size = new System.Drawing.Size(300, 20);
			this.rbUpdateAdd.TabIndex = 0;
			this.rbUpdateAdd.TabStop = true;
			this.rbUpdateAdd.Text = "Update existing entries and add new ones";
			// 
			// rbRemoveAdd
			// 
			this.rbRemoveAdd.Location = new System.Drawing.Point(16, 44);
			this.rbRemoveAdd.Name = "rbRemoveAdd";
			this.rbRemoveAdd.Size = new System.Drawing.Size(300, 20);
			this.rbRemoveAdd.TabIndex = 1;
			this.rbRemoveAdd.Text = "Remove all entries, then add";
			// 
			// rbAddOnly
			// 
			this.rbAddOnly.Location = new System.Drawing.Point(16, 68);
			this.rbAddOnly.Name = "rbAddOnly";
			this.rbAddOnly.Size = new System.Drawing.Size(300, 20);
			this.rbAddOnly.TabIndex = 2;
			this.rbAddOnly.Text = "Add new entries only";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(196, 156);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Import";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(278, 156);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// LdifImportOpenDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 190);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbFile);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.gbMode);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LdifImportOpenDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ldif Import";
			this.gbMode.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog objOFD = new OpenFileDialog();
			objOFD.Filter = "Ldif files (*.ldif)|*.ldif";
			objOFD.FilterIndex = 0;
			// RestoreDirectory puts the process's current directory back after browsing, so
			// picking a file does not change where relative paths resolve.
			objOFD.RestoreDirectory = true;
			if(objOFD.ShowDialog(this) == DialogResult.OK)
				this.tbFile.Text = objOFD.FileName;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// File.Exists is false for an empty or malformed path as well as for a missing file,
			// so each of these shows the warning and keeps the dialog open.
			if(!File.Exists(this.tbFile.Text))
			{
				MessageBox.Show(this, "Select the ldif file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Update-and-add is the default and matches the button the designer checks. The three
			// buttons share one group box, so exactly one of them is checked.
			int nImportType = InstallProcess.LDIF_IMPORT_UPDATE_ADD;
			if(this.rbRemoveAdd.Checked)
				nImportType = InstallProcess.LDIF_IMPORT_REMOVE_ADD;
			else if(this.rbAddOnly.Checked)
				nImportType = InstallProcess.LDIF_IMPORT_ADD_ONLY;

			// The import talks LDAP only; the control port is InstallProcess's default (80).
			ProgressDialog dlg = new ProgressDialog(m_oParent, m_oServerNode, m_sDirHost, m_sDirPort, m_sDirId, m_sDirPassword,
				this.tbFile.Text, ProgressDialog.PT_LDIF_IMPORT, nImportType, "80", "", "");
			// Hidden first so that only the progress dialog is visible during the import. The OK
			// result and Close take effect only after ShowDialog returns.
			this.Hide();
			dlg.ShowDialog(m_oParent);
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
