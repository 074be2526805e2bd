/*
 * Backs up and restores the device configuration through the SSCP provider that the main page
 * shares. Both buttons send CLI batches with beginSendCli and return at once. The reply arrives
 * later through OnSscpReceived, which is moved onto the UI thread and then handled by matching the
 * echoed CLI text. Backup stores the target file before it sends "show run", because the reply
 * handler writes to that file. Restore turns the file into one "con t" … "end", "write" batch. The
 * page subscribes in its constructor and unsubscribes in Dispose.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace selmerex.ui
{
    /// <summary>
    /// Backup writes the device's running configuration ("show run") to a local file; restore
    /// sends such a file back as one configuration batch and saves it.
    /// </summary>
    public class BackupRestorePage : ContentControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnBackup;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.Label lbStatus;

        private WebMainPage m_oMain = null;
        /// <summary>
        /// The main page's session, which is shared with other pages and outlives this one.
        /// </summary>
        private SscpCmProvider m_oProvider = null;
        /// <summary>
        /// The file the next "show run" reply is written to.
        /// </summary>
        private string m_sBackupFile = "";
        private System.ComponentModel.IContainer components = null;

        public BackupRestorePage(WebMainPage oMain)
        {
            InitializeComponent();
            m_oMain = oMain;
            m_oProvider = oMain.getProvider();

            this.Text = "Misc > Backup / Restore";
            // Every subscriber on the shared provider receives every reply, so OnSscpReceived must
            // filter out replies to other pages.
            m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
        }

        private void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            // The event may be raised off the UI thread; BeginInvoke queues the handling on the UI
            // thread without waiting for it.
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
                        // Only this page's batches are handled: a Cli of exactly "show run"
                        // followed by CRLF, or a Cli that starts with "con t" followed by CRLF.
                        // The match depends on the echoed Cli carrying CRLF after each command.
                        if (oResult.Cli.CompareTo("show run\r\n") != 0 && !oResult.Cli.StartsWith("con t\r\n")) break;
                        // The cursor set by send is restored on both the error path and the
                        // success path of this page's replies.
                        this.Cursor = Cursors.Default;
                        if (oResult.ResultId != 0)
                        {
                            MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (oResult.Cli.StartsWith("show run"))
                        {
                            // Removing CR leaves LF line ends, so "hostname x\r\n" is saved as
                            // "hostname x\n"; ReadAllLines splits either form on restore.
                            File.WriteAllText(m_sBackupFile, oResult.ResultText.Replace("\r", ""));
                            lbStatus.Text = "The configuration is backed up to " + m_sBackupFile + ".";
                        }
                        else if (oResult.ResultText.IndexOf("Building") != -1)
                        {
                            lbStatus.Text = "The configuration is restored and saved.";
                        }
                        else
                        {
                            MessageBox.Show(this, oResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // This also catches a failed File.WriteAllText, such as a path that cannot be
                // written.
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            SaveFileDialog oDlg = new SaveFileDialog();
            oDlg.Title = "Backup";
            // The suggested name is the host plus ".cfg", for example "10.0.0.1.cfg".
            oDlg.FileName = m_oMain.getHost() + ".cfg";
            oDlg.Filter = "Configuration (*.cfg)|*.cfg|All files (*.*)|*.*";
            if (oDlg.ShowDialog(this) == DialogResult.OK)
            {
                // This must be set before sending, because the reply handler writes to it.
                m_sBackupFile = oDlg.FileName;
                send(new string[] { "show run" });
            }
            oDlg.Dispose();
        }

        /// <summary>
        /// Lines of the file that start with a blank belong to the mode opened by the line above
        /// them; "exit" goes back to the top level before the next unindented line.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            OpenFileDialog oDlg = new OpenFileDialog();
            oDlg.Title = "Restore";
            oDlg.Filter = "Configuration (*.cfg)|*.cfg|All files (*.*)|*.*";
            DialogResult oRet = oDlg.ShowDialog(this);
            // The file name is read before the dialog is disposed.
            string sFile = oDlg.FileName;
            oDlg.Dispose();
            if (oRet != DialogResult.OK) return;
            if (MessageBox.Show(this, "Do you want to restore the configuration from " + Path.GetFileName(sFile) + "?", "Restore", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;

            try
            {
                ArrayList cliList = new ArrayList();
                // For the lines "interface a", " ip x" and "hostname b", the batch becomes "con
                // t", "interface a", "ip x", "exit", "hostname b", "end", "write".
                bool bInMode = false;
                cliList.Add("con t");
                foreach (string sLine in File.ReadAllLines(sFile))
                {
                    // Blank lines are skipped and do not close an open mode.
                    if (sLine.Trim().Length == 0) continue;
                    // Only a leading space marks a line as belonging to a mode, so a tab-indented
                    // line is treated as top-level.
                    if (sLine.StartsWith(" "))
                    {
                        bInMode = true;
                    }
                    else if (bInMode)
                    {
                        cliList.Add("exit");
                        bInMode = false;
                    }
                    // Indentation is trimmed before the line is sent.
                    cliList.Add(sLine.Trim());
                }
                // A trailing indented block gets no "exit", because "end" follows it directly.
                cliList.Add("end");
                cliList.Add("write");
                // The whole file goes as a single batch, so a single reply reports the outcome.
                send((string[])cliList.ToArray(typeof(string)));
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void send(string[] sCli)
        {
            this.Cursor = Cursors.WaitCursor;
            // Clears the previous result so that a stale message cannot be mistaken for the new
            // one.
            lbStatus.Text = "";
            try
            {
                m_oProvider.beginSendCli(sCli);
            }
            catch (Exception ex)
            {
                // The cursor is reset here only if sending fails; otherwise the reply handler
                // resets it.
                this.Cursor = Cursors.Default;
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the longer-lived provider from calling into a disposed page.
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
            this.btnBackup = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.btnRestore = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Backup";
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
            this.label2.Text = "Save the system configuration to a file on this computer.";
            // 
            // btnBackup
            // 
            this.btnBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackup.Location = new System.Drawing.Point(471, 105);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(75, 25);
            this.btnBackup.TabIndex = 4;
            this.btnBackup.Text = "Backup";
            this.btnBackup.UseVisualStyleBackColor = true;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(14, 150);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 15);
            this.label3.TabIndex = 5;
            this.label3.Text = "Restore";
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
            this.label4.Text = "Apply a saved configuration file to the system and save it.";
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.Location = new System.Drawing.Point(471, 210);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(75, 25);
            this.btnRestore.TabIndex = 8;
            this.btnRestore.Text = "Restore";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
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
            // BackupRestorePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.lbStatus);
            this.Name = "BackupRestorePage";
            this.Size = new System.Drawing.Size(564, 418);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
