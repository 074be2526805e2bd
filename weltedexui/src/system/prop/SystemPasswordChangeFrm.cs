/*
 * Lets the user set a new root password on a server through a modal dialog, using CLI commands
 * sent over the server node's default SSCP connection. The constructor subscribes to that
 * connection's OnSscpReceived event. The Ok button validates both fields and then sends the
 * command batch asynchronously, showing a wait cursor. The reply arrives later in the receive
 * handler, which restores the cursor, reports any error and closes the dialog when the update
 * succeeds. Closing the form removes the subscription, so the handler only runs while the dialog
 * is open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.sscp.manager;
using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.comm;
using weltedex.share;

namespace weltedex.ui.system.prop
{
	/// <summary>
	/// Summary description for SystemPasswordProperties.
	/// </summary>
	public class SystemPasswordChangeFrm : System.Windows.Forms.Form
	{
		#region Component Designer generated code		
		private weltedex.share.control.CTextBox tbNewPwd;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbConfirmPwd;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnEdit;
		/// <summary>
		/// Server node whose DS is cast to DServer to reach the SSCP connection; the constructor,
		/// the send step, the handler and the close step all rely on it.
		/// </summary>
		private MenuNode m_oServerNode;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The handler is attached to a shared connection, so it also sees results for commands
		/// sent by other code while this dialog is open.
		/// </summary>
		public SystemPasswordChangeFrm(MenuNode oServerNode)
		{
            InitializeComponent();
			m_oServerNode = oServerNode;
			((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.OnSscpReceived += new SscpReceivedHandler(CmDefSscpConnection_OnSscpReceived);
		}

		/// <summary>
		/// Runs for every SSCP message on the connection. Only command id 1700, a CLI result, is
		/// acted on, and any exception is only written to the debug view.
		/// </summary>
		private void CmDefSscpConnection_OnSscpReceived( int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp )
		{
			try
			{
				switch( nCommandId )
				{
					case 1700:	// CLI result
                        SscpCliResult oCliResult = (SscpCliResult)arg;
						
						// Clears the wait cursor set in btnEdit_Click, whether the result is an
						// error or a success.
						this.Cursor = Cursors.Default;

						if( oCliResult.ResultId != (int)SscpResultCode.SUCCESS_RESULT_CODE )
						{
							MessageBox.Show(this, oCliResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						
                        // Picks out the reply to this dialog's own batch by checking that the
                        // echoed CLI contains both "con t" and "username root". Any other CLI
                        // result passes through with no action.
                        if (oCliResult.Cli.IndexOf("con t") != -1 && oCliResult.Cli.IndexOf("username root") != -1)
                        {
                            // Success is recognised only by this text prefix. Any other text is
                            // shown as an error, and the form stays open so the user can retry.
                            if (oCliResult.ResultText.StartsWith("% Update username."))
                            {
                                ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show username-http");

                                // Closing raises FormClosed, which unsubscribes the handler. The
                                // reply to the follow-up "show username-http" query is not handled
                                // here.
                                Close();
                            }
                            else
                                MessageBox.Show(this, oCliResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

						break;
				}
			}catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());				
			}
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbNewPwd = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbConfirmPwd = new weltedex.share.control.CTextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbNewPwd
            // 
            this.tbNewPwd.Location = new System.Drawing.Point(132, 27);
            this.tbNewPwd.Name = "tbNewPwd";
            this.tbNewPwd.PasswordChar = '*';
            this.tbNewPwd.Size = new System.Drawing.Size(157, 20);
            this.tbNewPwd.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "New Password";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Confirm Password";
            // 
            // tbConfirmPwd
            // 
            this.tbConfirmPwd.Location = new System.Drawing.Point(132, 53);
            this.tbConfirmPwd.Name = "tbConfirmPwd";
            this.tbConfirmPwd.PasswordChar = '*';
            this.tbConfirmPwd.Size = new System.Drawing.Size(157, 20);
            this.tbConfirmPwd.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(163, 102);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(82, 102);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "Ok";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // SystemPasswordChangeFrm
            // 
            this.AcceptButton = this.btnEdit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 145);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.tbConfirmPwd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbNewPwd);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemPasswordChangeFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change System Password";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemPasswordChangeFrm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
            // The checks run in order: both fields filled, both equal, no whitespace or control
            // characters, and a change made. Only the confirm text is scanned, because it already
            // equals the new password. For example, "ab c" in both boxes passes the first two
            // checks and fails the third.
            if (tbNewPwd.Text.Length == 0 || tbConfirmPwd.Text.Length == 0)
            {
                tbNewPwd.Focus();
                MessageBox.Show(this, "Please enter to system password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (tbNewPwd.Text.CompareTo(tbConfirmPwd.Text) != 0)
            {
                tbNewPwd.Focus();
                MessageBox.Show(this, "Password does not match the confirm password. Enter the password again.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (ContainsInvalidCliChar(tbConfirmPwd.Text))
            {
                tbNewPwd.Focus();
                MessageBox.Show(this, "Password must not contain spaces or control characters.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (Common.isChangedControl(this) == false)
            {
                Close();
            }
            else
            {
                // The password is placed directly inside a CLI line, which is why spaces and
                // control characters are rejected above.
                string[] sCmds =
                    {
                        "con t",
                        "username root password 7 " + tbConfirmPwd.Text + " administrator",
                        "end",
                        "write"
                    };

                try
                {
                    // The wait cursor stays until the handler receives the result. It is reset
                    // here only when sending throws.
                    this.Cursor = Cursors.WaitCursor;
                    ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli(sCmds);

                }
                catch (Exception oEx)
                {
                    DebugView.Debug.println(oEx.ToString());
                    Cursor = Cursors.Default;
                }
            }

		}

        /// <summary>
        /// Returns true at the first whitespace or control character. Null and empty strings return
        /// false; empty input is already caught by the first check.
        /// </summary>
        private static bool ContainsInvalidCliChar(string sValue)
        {
            if (sValue == null)
                return false;

            foreach (char c in sValue)
            {
                if (char.IsWhiteSpace(c) || char.IsControl(c))
                    return true;
            }
            return false;
        }

        private void SystemPasswordChangeFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The unsubscribe step is skipped if there is no node or no connection. Removing a
            // fresh delegate instance still works, because delegates compare equal by target and
            // method.
            if (m_oServerNode != null && ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection != null)
            {
                ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.OnSscpReceived -= new SscpReceivedHandler(CmDefSscpConnection_OnSscpReceived);
            }
        }
    }
}
