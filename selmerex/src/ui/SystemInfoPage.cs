using System;
using System.Windows.Forms;

using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace selmerex.ui
{
    /// <summary>
    /// The home page: what the device reports about itself (model, version, load, calls).
    /// Nothing on it is editable.
    /// </summary>
    public class SystemInfoPage : ContentControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbSystemType;
        private System.Windows.Forms.TextBox tbDeviceType;
        private System.Windows.Forms.TextBox tbVersion;
        private System.Windows.Forms.TextBox tbCpu;
        private System.Windows.Forms.TextBox tbMemory;
        private System.Windows.Forms.TextBox tbCalls;
        private System.Windows.Forms.TextBox tbTerminals;

        private SscpCmProvider m_oProvider = null;
        private System.ComponentModel.IContainer components = null;

        public SystemInfoPage(SscpCmProvider oProvider)
        {
            InitializeComponent();
            m_oProvider = oProvider;

            this.Text = "Home > System Information";
            m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
        }

        /// <summary>
        /// The queries go out once the page has its window, so that their replies are handed to
        /// the UI thread.
        /// </summary>
        private void SystemInfoPage_Load(object sender, EventArgs e)
        {
            try
            {
                m_oProvider.beginSendCli("show system system-type");
                m_oProvider.beginSendCli("show system device-type");
                m_oProvider.beginSendCli("show system apos-info");
                m_oProvider.beginSendCli("show utilize current cpu-memory");
                m_oProvider.beginSendCli("show call-manager call count http");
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
                        // Only this page's queries are handled; WebMainPage reports its own.
                        if (oResult.Cli.IndexOf("show system system-type") == -1 &&
                            oResult.Cli.IndexOf("show system device-type") == -1 &&
                            oResult.Cli.IndexOf("show system apos-info") == -1 &&
                            oResult.Cli.IndexOf("show utilize current cpu-memory") == -1 &&
                            oResult.Cli.IndexOf("show call-manager call count http") == -1) break;
                        if (oResult.ResultId != 0)
                        {
                            MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (oResult.Cli.IndexOf("show system system-type") != -1)
                        {
                            tbSystemType.Text = oResult.ResultText.Trim();
                        }
                        else if (oResult.Cli.IndexOf("show system device-type") != -1)
                        {
                            tbDeviceType.Text = oResult.ResultText.Trim();
                        }
                        else if (oResult.Cli.IndexOf("show system apos-info") != -1)
                        {
                            tbVersion.Text = oResult.ResultText.Trim();
                        }
                        else if (oResult.Cli.IndexOf("show utilize current cpu-memory") != -1)
                        {
                            // CPU percent, then "total used free" in MB.
                            oResult.parseHtmlFormat();
                            if (oResult.BodyValues != null && oResult.BodyValues.Length >= 2)
                            {
                                string[] sMem = oResult.BodyValues[1].Split(' ');
                                tbCpu.Text = oResult.BodyValues[0] + " %";
                                if (sMem.Length >= 3) tbMemory.Text = sMem[1] + " / " + sMem[0] + " MB";
                            }
                        }
                        else if (oResult.Cli.IndexOf("show call-manager call count http") != -1)
                        {
                            // Calls, max calls, terminals, max terminals.
                            oResult.parseHtmlFormat();
                            if (oResult.BodyValues != null && oResult.BodyValues.Length == 4)
                            {
                                tbCalls.Text = oResult.BodyValues[0] + " / " + oResult.BodyValues[1];
                                tbTerminals.Text = oResult.BodyValues[2] + " / " + oResult.BodyValues[3];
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

        protected override void Dispose(bool disposing)
        {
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
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbSystemType = new System.Windows.Forms.TextBox();
            this.tbDeviceType = new System.Windows.Forms.TextBox();
            this.tbVersion = new System.Windows.Forms.TextBox();
            this.tbCpu = new System.Windows.Forms.TextBox();
            this.tbMemory = new System.Windows.Forms.TextBox();
            this.tbCalls = new System.Windows.Forms.TextBox();
            this.tbTerminals = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "System";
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
            this.label2.Text = "System Type";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(36, 109);
            this.label3.Name = "label3";
            this.label3.Text = "Device Type";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(36, 135);
            this.label4.Name = "label4";
            this.label4.Text = "Software Version";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 161);
            this.label5.Name = "label5";
            this.label5.Text = "CPU";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(36, 187);
            this.label6.Name = "label6";
            this.label6.Text = "Memory (used / total)";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(36, 213);
            this.label7.Name = "label7";
            this.label7.Text = "Calls (active / max)";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(36, 239);
            this.label8.Name = "label8";
            this.label8.Text = "Terminals (registered / max)";
            // 
            // tbSystemType
            // 
            this.tbSystemType.Location = new System.Drawing.Point(200, 80);
            this.tbSystemType.Name = "tbSystemType";
            this.tbSystemType.ReadOnly = true;
            this.tbSystemType.Size = new System.Drawing.Size(200, 20);
            this.tbSystemType.TabIndex = 3;
            // 
            // tbDeviceType
            // 
            this.tbDeviceType.Location = new System.Drawing.Point(200, 106);
            this.tbDeviceType.Name = "tbDeviceType";
            this.tbDeviceType.ReadOnly = true;
            this.tbDeviceType.Size = new System.Drawing.Size(200, 20);
            this.tbDeviceType.TabIndex = 4;
            // 
            // tbVersion
            // 
            this.tbVersion.Location = new System.Drawing.Point(200, 132);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(200, 20);
            this.tbVersion.TabIndex = 5;
            // 
            // tbCpu
            // 
            this.tbCpu.Location = new System.Drawing.Point(200, 158);
            this.tbCpu.Name = "tbCpu";
            this.tbCpu.ReadOnly = true;
            this.tbCpu.Size = new System.Drawing.Size(200, 20);
            this.tbCpu.TabIndex = 6;
            // 
            // tbMemory
            // 
            this.tbMemory.Location = new System.Drawing.Point(200, 184);
            this.tbMemory.Name = "tbMemory";
            this.tbMemory.ReadOnly = true;
            this.tbMemory.Size = new System.Drawing.Size(200, 20);
            this.tbMemory.TabIndex = 7;
            // 
            // tbCalls
            // 
            this.tbCalls.Location = new System.Drawing.Point(200, 210);
            this.tbCalls.Name = "tbCalls";
            this.tbCalls.ReadOnly = true;
            this.tbCalls.Size = new System.Drawing.Size(200, 20);
            this.tbCalls.TabIndex = 8;
            // 
            // tbTerminals
            // 
            this.tbTerminals.Location = new System.Drawing.Point(200, 236);
            this.tbTerminals.Name = "tbTerminals";
            this.tbTerminals.ReadOnly = true;
            this.tbTerminals.Size = new System.Drawing.Size(200, 20);
            this.tbTerminals.TabIndex = 9;
            // 
            // SystemInfoPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbSystemType);
            this.Controls.Add(this.tbDeviceType);
            this.Controls.Add(this.tbVersion);
            this.Controls.Add(this.tbCpu);
            this.Controls.Add(this.tbMemory);
            this.Controls.Add(this.tbCalls);
            this.Controls.Add(this.tbTerminals);
            this.Name = "SystemInfoPage";
            this.Size = new System.Drawing.Size(564, 418);
            this.Load += new System.EventHandler(this.SystemInfoPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
