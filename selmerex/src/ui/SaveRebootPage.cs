/*
 * Sends the save and reboot commands to the device and reports their outcome on the page. Each
 * button hands its command to send, which sets a wait cursor, clears the status line and starts
 * the CLI call. The reply comes back on the provider's receive event and is moved onto the UI
 * thread. It is then matched by its exact command text before the cursor is reset and the status
 * line or an error box is filled in. Reboot asks for confirmation before anything is sent. The
 * handler is attached in the constructor and detached in Dispose.
 */
using System;
using System.Windows.Forms;

using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace selmerex.ui
{
    /// <summary>
    /// Saves the running configuration ("write") and restarts the device ("reboot").
    /// </summary>
    public class SaveRebootPage : ContentControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnReboot;
        private System.Windows.Forms.Label lbStatus;

        /// <summary>
        /// Every handler subscribed to this provider sees every reply, so OnSscpReceived keeps only
        /// the two commands this page sends.
        /// </summary>
        private SscpCmProvider m_oProvider = null;
        private System.ComponentModel.IContainer components = null;

        public SaveRebootPage(SscpCmProvider oProvider)
        {
            InitializeComponent();
            m_oProvider = oProvider;

            this.Text = "Misc > Save / Reboot";
            m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
        }

        private void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            // The event may be raised off the UI thread; BeginInvoke queues the work onto the
            // thread that owns the controls, without blocking the raiser.
            if (this.InvokeRequired == true)
            {
                SscpReceivedHandler d = new SscpReceivedHandler(OnSscpReceived);
                this.BeginInvoke(d, nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
            else
            {
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
        }

        private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                switch (nCommandId)
                {
                    case (int)Cmds.SSCP_CLI:
                        SscpCliResult oResult = (SscpCliResult)arg;
                        // Matches only when Cli is exactly "write\r\n" or "reboot\r\n"; any other
                        // command text, even one that contains write, is ignored.
                        if (oResult.Cli.CompareTo("write\r\n") != 0 && oResult.Cli.CompareTo("reboot\r\n") != 0) break;
                        this.Cursor = Cursors.Default;
                        // A nonzero ResultId means the command failed. ResultName is shown and the
                        // status line stays blank, as send left it.
                        if (oResult.ResultId != 0)
                        {
                            MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (oResult.Cli.StartsWith("write"))
                        {
                            // A save counts as done only when the reply text starts with
                            // "Building"; any other text is shown as an error.
                            if (oResult.ResultText.StartsWith("Building")) lbStatus.Text = "The configuration is saved.";
                            else MessageBox.Show(this, oResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // The device restarts and drops this session; log in again once it is up.
                            lbStatus.Text = "System rebooting.. Log out, and log in again once the system is up.";
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            send("write");
        }

        private void btnReboot_Click(object sender, EventArgs e)
        {
            // Only OK sends the command; Cancel leaves the page as it was.
            if (MessageBox.Show(this, "Do you want to reboot the system?\r\nUnsaved changes are lost.", "Reboot", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                send("reboot");
            }
        }

        private void send(string sCli)
        {
            this.Cursor = Cursors.WaitCursor;
            // Clearing the status first keeps an earlier message from being read as the result of
            // this command.
            lbStatus.Text = "";
            try
            {
                m_oProvider.beginSendCli(sCli);
            }
            catch (Exception ex)
            {
                // A matching reply is the only other place the cursor is reset, so it is reset
                // here when sending fails.
                this.Cursor = Cursors.Default;
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removal matches the earlier subscription by target and method, so a new delegate
            // instance still detaches it.
            if (m_oProvider != null) m_oProvider.OnSscpReceived -= new SscpReceivedHandler(m_oProvider_OnSscpReceived);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.btnReboot = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Save";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.SteelBlue;
            this.panel1.Location = new System.Drawing.Point(15, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(531, 2);
            this.panel1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(300, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Save the running configuration, so that it is kept at the next start.";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(471, 105);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(14, 150);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 15);
            this.label3.TabIndex = 5;
            this.label3.Text = "Reboot";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.SteelBlue;
            this.panel2.Location = new System.Drawing.Point(15, 168);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(531, 2);
            this.panel2.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(36, 188);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(300, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Restart the system. Changes that are not saved are lost.";
            // 
            // btnReboot
            // 
            this.btnReboot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReboot.Location = new System.Drawing.Point(471, 210);
            this.btnReboot.Name = "btnReboot";
            this.btnReboot.Size = new System.Drawing.Size(75, 25);
            this.btnReboot.TabIndex = 8;
            this.btnReboot.Text = "Reboot";
            this.btnReboot.UseVisualStyleBackColor = true;
            this.btnReboot.Click += new System.EventHandler(this.btnReboot_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.ForeColor = System.Drawing.Color.SteelBlue;
            this.lbStatus.Location = new System.Drawing.Point(36, 260);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(0, 13);
            this.lbStatus.TabIndex = 9;
            // 
            // SaveRebootPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnReboot);
            this.Controls.Add(this.lbStatus);
            this.Name = "SaveRebootPage";
            this.Size = new System.Drawing.Size(564, 418);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
