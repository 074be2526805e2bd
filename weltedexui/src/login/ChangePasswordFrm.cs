/*
 * Shows a modal dialog that takes a new password twice and, on OK, applies it either locally or to
 * a directory server. The type passed to the constructor picks the path. ptLocal writes the output
 * of Common.EncryptText to the General/Password key of the INI file. Any other type sets the
 * userPassword attribute of the server node's user over LDAP, updates the cached password, and
 * sends CLI batches to each CM connection through updateCm. Only the two-argument constructor sets
 * the server node that the server path reads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using weltedex.comm;
using static weltedex.debug.DebugView;

namespace weltedex.ui.login
{
	/// <summary>
	/// Summary description for ChangePasswordFrm.
	/// </summary>
	public class ChangePasswordFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox3;
        private weltedex.share.control.CTextBox tbConfirmPassword;
		private System.Windows.Forms.Label label4;
        private weltedex.share.control.CTextBox tbNewPassword;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private ChangePasswordType m_oType = ChangePasswordType.ptLocal;
		/// <summary>
		/// Stays null with the one-argument constructor; updateCm then returns without sending
		/// anything.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;

		public ChangePasswordFrm(ChangePasswordType oType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_oType = oType;
			this.Text = "Change Manager Password..";
		}

		/// <summary>
		/// Chains to the one-argument constructor first, so layout and type are set before the
		/// title is replaced.
		/// </summary>
		public ChangePasswordFrm(weltedex.share.MenuNode oServerNode, ChangePasswordType oType) : this(oType)
		{
			m_oServerNode = oServerNode;
			this.Text = "Change System Password..";
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbConfirmPassword = new weltedex.share.control.CTextBox();
			this.label4 = new System.Windows.Forms.Label();
            this.tbNewPassword = new weltedex.share.control.CTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tbConfirmPassword);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.tbNewPassword);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Location = new System.Drawing.Point(14, 12);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(284, 90);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			// 
			// tbConfirmPassword
			// 
			this.tbConfirmPassword.Location = new System.Drawing.Point(133, 52);
			this.tbConfirmPassword.Name = "tbConfirmPassword";
			this.tbConfirmPassword.PasswordChar = '*';
			this.tbConfirmPassword.Size = new System.Drawing.Size(128, 21);
			this.tbConfirmPassword.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(18, 50);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(121, 23);
			this.label4.TabIndex = 6;
			this.label4.Text = "Confirm Password";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNewPassword
			// 
			this.tbNewPassword.Location = new System.Drawing.Point(133, 25);
			this.tbNewPassword.Name = "tbNewPassword";
			this.tbNewPassword.PasswordChar = '*';
			this.tbNewPassword.Size = new System.Drawing.Size(128, 21);
			this.tbNewPassword.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(18, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(109, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "New Password";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(154, 113);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(73, 113);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// ChangePasswordFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(315, 152);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupBox3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangePasswordFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Change Local Password";
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Empty entries are rejected here, before the match check, so two blank fields never
			// count as a match.
			if (tbNewPassword.Text.Length == 0 || tbConfirmPassword.Text.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Please Input Password.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (! tbNewPassword.Text.Equals(tbConfirmPassword.Text))
			{
				System.Windows.Forms.MessageBox.Show("Password does not match the confirm password. Enter the password again.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			try
			{
				if (m_oType == ChangePasswordType.ptLocal) 
				{
					weltedex.io.IniReader oIni = new weltedex.io.IniReader(weltedex.comm.Common.SMM_INI_FILENAME);
					oIni.Write("General", "Password", weltedex.comm.Common.EncryptText(tbNewPassword.Text));
					System.Windows.Forms.MessageBox.Show("Manager password changed!");
				}
				else 
				{
					Hashtable htAttrs = new System.Collections.Hashtable();
					htAttrs.Add("userPassword", new weltedex.ldap.CAttribute("userPassword", tbConfirmPassword.Text, false));
					// With user id root this gives "cn=root," followed by
					// Common.PATH_BUILTIN_USER.
					string sDN = "cn=" + ((weltedex.comm.DServer)m_oServerNode.DS).UserId + "," + Common.PATH_BUILTIN_USER;
					((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sDN, htAttrs);
					((weltedex.comm.DServer)m_oServerNode.DS).Password = tbConfirmPassword.Text;

					// When the user is root, the new password is also sent to the CM connections.
					// The role word comes from Level: ulOperator gives operator, ulMonitor gives
					// user, and any other level keeps administrator.
					if ( ((weltedex.comm.DServer)m_oServerNode.DS).UserId.CompareTo("root") == 0 )
					{
						string sType = "administrator";
                        switch (((weltedex.comm.DServer)m_oServerNode.DS).Level)
                        {
                            case weltedex.comm.UserLevel.ulOperator:
                                sType = "operator";
                                break;
                            case weltedex.comm.UserLevel.ulMonitor:
                                sType = "user";
                                break;
                        }
						string[] asCmCli = new string[]  {"con t" , "user root password " + tbConfirmPassword.Text + " " + sType, "write"};
						updateCm(asCmCli);
					}

					// Sent for every user, after the root update, as its own batch.
					string[] asLdapClientCli = new string[] {"con t", "ldapclient", "admin reload"};
					updateCm(asLdapClientCli);

					System.Windows.Forms.MessageBox.Show("System password changed!");
				}
				// Reached only when no step threw; on an exception the dialog stays open with the
				// message so the user can retry.
				Close();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error");
			}
		}

		/// <summary>
		/// Sends one command batch to each CM connection of the server; a failure on one connection
		/// is logged and the rest still receive it.
		/// </summary>
		private void updateCm(string[] sCli)
		{
			try 
			{
				if (m_oServerNode == null) return;

				weltedex.sscp.provider.SscpCmProvider[] oProviders = ((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnections();
				for (int i=0; i<oProviders.Length; i++) 
				{
					try
					{
						oProviders[i].beginSendCli(sCli);
					}
					catch (System.Exception de)
					{
						weltedex.debug.DebugView.Debug.println(de.ToString());
					}
				}
			}
			catch (Exception e) 
			{
				throw e;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
