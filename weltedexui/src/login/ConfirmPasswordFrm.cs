/*
 * Asks for the password a second time. OK closes with DialogResult.OK only when the typed text
 * matches the constructor's string exactly, case included; otherwise it warns and stays open for
 * another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.ui.login
{
	public class ConfirmPasswordFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CTextBox tbConfirmPassword;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private string m_sPassword;

		public ConfirmPasswordFrm(string sPassword)
		{
			InitializeComponent();
			m_sPassword = sPassword;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tbConfirmPassword = new weltedex.share.control.CTextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(121, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Confirm Password";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbConfirmPassword
			// 
			this.tbConfirmPassword.Location = new System.Drawing.Point(139, 16);
			this.tbConfirmPassword.Name = "tbConfirmPassword";
			this.tbConfirmPassword.PasswordChar = '*';
			this.tbConfirmPassword.Size = new System.Drawing.Size(128, 21);
			this.tbConfirmPassword.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(111, 52);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// ConfirmPasswordFrm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(285, 88);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbConfirmPassword);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmPasswordFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Confirm Password";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (! m_sPassword.Equals(tbConfirmPassword.Text))
			{
				System.Windows.Forms.MessageBox.Show("Password does not match the confirm password. Enter the password again.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
