/*
 * Reads and changes whether the device's SNMP server is on and which port it uses. On load a show
 * query is sent. Its reply, moved onto the UI thread, sets the check box and port box and disables
 * Apply. Editing either control enables Apply again. Apply checks the port, then sends one batch
 * that enters configuration mode, adds a command only for each control that changed, leaves, and
 * saves. The reply to that batch is recognised by its command text, and on success the controls'
 * changed state is reset.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using weltedex.share.control;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace selmerex.ui
{
    /// <summary>
    /// The device's SNMP agent: on/off and its UDP port, read with "show application service snmp"
    /// and applied the way the console's service screen does (SystemServiceFrm).
    /// </summary>
    public class SnmpPage : ContentControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private weltedex.share.control.CCheckBox ckSnmp;
        private System.Windows.Forms.Label label2;
        private weltedex.share.control.CTextBox tbSnmpPort;
        private System.Windows.Forms.Button btnApply;

        /// <summary>
        /// Every handler subscribed to this provider sees every reply, so OnSscpReceived filters
        /// replies by their command text.
        /// </summary>
        private SscpCmProvider m_oProvider = null;
        private System.ComponentModel.IContainer components = null;

        public SnmpPage(SscpCmProvider oProvider)
        {
            InitializeComponent();
            m_oProvider = oProvider;

            this.Text = "Advanced > SNMP";
            m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
        }

        /// <summary>
        /// The query goes out once the page has its window, so that the reply is handed to the UI
        /// thread.
        /// </summary>
        private void SnmpPage_Load(object sender, EventArgs e)
        {
            try
            {
                // A failure here is only logged, so the check box and port box keep their initial
                // contents.
                m_oProvider.beginSendCli("show application service snmp");
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        private void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            if (this.InvokeRequired == true)
            {
                SscpReceivedHandler d = new SscpReceivedHandler(OnSscpReceived);
                // Controls may only be touched on their own thread; BeginInvoke queues the call
                // there when the event is raised elsewhere.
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
                        // Only replies whose command text contains "snmp" are handled; the
                        // branches below tell the show query from the apply batch.
                        if (oResult.Cli.IndexOf("snmp") == -1) break;
                        this.Cursor = Cursors.Default;
                        if (oResult.ResultId != 0)
                        {
                            MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (oResult.Cli.IndexOf("show application service snmp") != -1)
                        {
                            // "enable" or "disable", then the port.
                            oResult.parseHtmlFormat();
                            // Anything other than exactly two values is logged, and the controls
                            // are left unchanged.
                            if (oResult.BodyValues == null || oResult.BodyValues.Length != 2)
                            {
                                Debug.println("CLI result format error! : " + oResult.ToString());
                                return;
                            }
                            // The comparison ignores case, so {"Enable", "161"} checks the box and
                            // puts "161" in the port box. Any other first value, such as
                            // "disable", clears the box.
                            ckSnmp.Checked = (oResult.BodyValues[0].ToLower().CompareTo("enable") == 0);
                            tbSnmpPort.Text = oResult.BodyValues[1];
                            // Setting Checked and Text above fires the handlers that enable Apply,
                            // so Apply is disabled again once the loaded values are in place.
                            btnApply.Enabled = false;
                        }
                        else if (oResult.Cli.IndexOf("con t") != -1)
                        {
                            // Reached for the apply batch, since its command text contains "con
                            // t". Success is recognised only by reply text that starts with
                            // "Building"; any other text is shown as an error.
                            if (oResult.ResultText.StartsWith("Building"))
                            {
                                // Resets the changed state that isChanged and isChangedControl
                                // test, so a later Apply sends only edits made after this save.
                                Common.resetChangedControls(this);
                                btnApply.Enabled = false;
                            }
                            else
                            {
                                MessageBox.Show(this, oResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Also wired to ckSnmp.CheckedChanged, so an edit to either control enables Apply.
        /// </summary>
        private void tbSnmpPort_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            int nPort;
            // The port must be non-empty and parse as an int. The trimmed text, not the parsed
            // number, is what gets sent.
            if (tbSnmpPort.Text.Trim().Length == 0)
            {
                tbSnmpPort.Focus();
                MessageBox.Show(this, "Please enter to SNMP port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!int.TryParse(tbSnmpPort.Text.Trim(), out nPort))
            {
                tbSnmpPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a SNMP port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // If no control reports a change, Apply is disabled and nothing is sent.
            if (!Common.isChangedControl(this))
            {
                btnApply.Enabled = false;
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Unticking the box and setting the port to 162 gives {"con t", "no snmp server",
                // "snmp port 162", "end", "write"}; an unchanged control adds no line.
                ArrayList cliList = new ArrayList();
                cliList.Add("con t");
                if (ckSnmp.isChanged())
                {
                    cliList.Add(ckSnmp.Checked ? "snmp server" : "no snmp server");
                }
                if (tbSnmpPort.isChanged())
                {
                    cliList.Add("snmp port " + tbSnmpPort.Text.Trim());
                }
                cliList.Add("end");
                cliList.Add("write");
                // The whole list goes out in one call, and a single reply for it is handled in
                // OnSscpReceived.
                m_oProvider.beginSendCli((string[])cliList.ToArray(typeof(string)));
            }
            catch (Exception ex)
            {
                // Only a matching reply resets the cursor otherwise, so it is reset here when
                // sending fails.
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
            this.ckSnmp = new weltedex.share.control.CCheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSnmpPort = new weltedex.share.control.CTextBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "SNMP";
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
            // ckSnmp
            // 
            this.ckSnmp.AutoSize = true;
            this.ckSnmp.Location = new System.Drawing.Point(39, 80);
            this.ckSnmp.Name = "ckSnmp";
            this.ckSnmp.Size = new System.Drawing.Size(92, 17);
            this.ckSnmp.TabIndex = 3;
            this.ckSnmp.Text = "SNMP Server";
            this.ckSnmp.UseVisualStyleBackColor = true;
            this.ckSnmp.CheckedChanged += new System.EventHandler(this.tbSnmpPort_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(56, 109);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Port";
            // 
            // tbSnmpPort
            // 
            this.tbSnmpPort.Location = new System.Drawing.Point(120, 106);
            this.tbSnmpPort.Name = "tbSnmpPort";
            this.tbSnmpPort.Size = new System.Drawing.Size(100, 20);
            this.tbSnmpPort.TabIndex = 5;
            this.tbSnmpPort.TextChanged += new System.EventHandler(this.tbSnmpPort_TextChanged);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(471, 150);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 25);
            this.btnApply.TabIndex = 6;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // SnmpPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ckSnmp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbSnmpPort);
            this.Controls.Add(this.btnApply);
            this.Name = "SnmpPage";
            this.Size = new System.Drawing.Size(564, 418);
            this.Load += new System.EventHandler(this.SnmpPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
