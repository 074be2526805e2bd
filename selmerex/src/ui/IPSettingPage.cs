/*
 * Reads a network device's WAN and LAN settings through CLI queries sent by a provider, shows them
 * on one page, and writes edits back as a single batch of CLI commands. The constructor subscribes
 * to the provider's replies and sends one query; the reply to that query sets the interface prefix
 * and sends eight follow-up queries, whose replies are routed by their command text to fill the
 * controls. Any edit enables Apply, and btnApply_Click checks the input, then builds the batch
 * from the stored WAN mode and from which controls report a change. The reply to that batch clears
 * the change marks and records the new WAN mode, so later saves tear down the right mode.
 * m_sIfName and m_nWanInterface are the state shared between reading and saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using weltedex.share.control;
using weltedex.comm;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using static weltedex.debug.DebugView;


namespace selmerex.ui
{
    /// <summary>
    /// A settings page whose designer layout comes from InitializeComponent. Its runtime state is
    /// the provider reference, the interface prefix and the recorded WAN mode, all below the
    /// designer fields.
    /// </summary>
    public class IPSettingPage : ContentControl
    {
        /// <summary>
        /// Disposed together with the page, and only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order of steps matters. Controls come first, then the window handle, then the reply
        /// subscription, and the first query goes out last. If the query were sent before the
        /// handler was attached, a quick reply could be raised with nothing listening, and the page
        /// would stay empty.
        /// </summary>
        public IPSettingPage(SscpCmProvider oProvider)
        {
            InitializeComponent();
            // The replies to the query sent below are handed to the UI thread through this
            // window, so it exists before the query goes out; without it a reply was handled on
            // the provider's thread while the page's text boxes were being made.
            CreateHandle();

            // The page keeps this provider for every query and for the Apply batch. Dispose only
            // detaches the handler and never disposes the provider, so another owner is
            // responsible for it.
            m_oProvider = oProvider;            
			m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);

            loadNetworkInfo();

            this.Text = "Basic > IP Setting";
        }

        /// <summary>
        /// The handler is detached outside the disposing check, so it is removed on both dispose
        /// paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_oProvider != null)
            {
                // The handler is removed so the provider does not keep calling into a disposed
                // page. Removal with a new delegate works because delegates compare by target and
                // method.
                m_oProvider.OnSscpReceived -= new SscpReceivedHandler(m_oProvider_OnSscpReceived);
            }

            // Designer components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbDhcp = new weltedex.share.control.CRadioButton();
            this.rbStatic = new weltedex.share.control.CRadioButton();
            this.rbPPPoE = new weltedex.share.control.CRadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tbIpAddr = new weltedex.share.control.CTextBox();
            this.tbSubnetMask = new weltedex.share.control.CTextBox();
            this.tbGateway = new weltedex.share.control.CTextBox();
            this.tbDnsPrimary = new weltedex.share.control.CTextBox();
            this.tbDnsSecondary = new weltedex.share.control.CTextBox();
            this.tbPassword = new weltedex.share.control.CTextBox();
            this.tbUserId = new weltedex.share.control.CTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbLanSubnetMask = new weltedex.share.control.CTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbLanIpAddr = new weltedex.share.control.CTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.rbDhcpOn = new weltedex.share.control.CRadioButton();
            this.rbDhcpOff = new weltedex.share.control.CRadioButton();
            this.tbDhcpRange1 = new weltedex.share.control.CTextBox();
            this.tbDhcpRange2 = new weltedex.share.control.CTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.pnlStatic = new System.Windows.Forms.Panel();
            this.pnlPPPoE = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.pnlStatic.SuspendLayout();
            this.pnlPPPoE.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "WAN";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.SteelBlue;
            this.panel1.Location = new System.Drawing.Point(21, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(531, 2);
            this.panel1.TabIndex = 3;
            // 
            // rbDhcp
            // 
            this.rbDhcp.AutoSize = true;
            this.rbDhcp.Checked = true;
            this.rbDhcp.Location = new System.Drawing.Point(39, 80);
            this.rbDhcp.Name = "rbDhcp";
            this.rbDhcp.Size = new System.Drawing.Size(232, 17);
            this.rbDhcp.TabIndex = 4;
            this.rbDhcp.TabStop = true;
            this.rbDhcp.Text = "DHCP (Dynamic IP) - Cable Modem, VDSL..";
            this.rbDhcp.UseVisualStyleBackColor = true;
            this.rbDhcp.CheckedChanged += new System.EventHandler(this.rbDhcp_CheckedChanged);
            // 
            // rbStatic
            // 
            this.rbStatic.AutoSize = true;
            this.rbStatic.Location = new System.Drawing.Point(39, 104);
            this.rbStatic.Name = "rbStatic";
            this.rbStatic.Size = new System.Drawing.Size(112, 17);
            this.rbStatic.TabIndex = 4;
            this.rbStatic.TabStop = true;
            this.rbStatic.Text = "STATIC (Static IP)";
            this.rbStatic.UseVisualStyleBackColor = true;
            this.rbStatic.CheckedChanged += new System.EventHandler(this.rbDhcp_CheckedChanged);
            // 
            // rbPPPoE
            // 
            this.rbPPPoE.AutoSize = true;
            this.rbPPPoE.Location = new System.Drawing.Point(39, 272);
            this.rbPPPoE.Name = "rbPPPoE";
            this.rbPPPoE.Size = new System.Drawing.Size(96, 17);
            this.rbPPPoE.TabIndex = 4;
            this.rbPPPoE.TabStop = true;
            this.rbPPPoE.Text = "PPPoE (ADSL)";
            this.rbPPPoE.UseVisualStyleBackColor = true;
            this.rbPPPoE.CheckedChanged += new System.EventHandler(this.rbDhcp_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-3, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "IP Address";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-3, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Subnet Mask";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(-3, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Gateway";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(-3, 79);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "DNS Primary";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(-3, 102);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "DNS Secondary";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(-2, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Password";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(-2, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "User ID";
            // 
            // tbIpAddr
            // 
            this.tbIpAddr.Location = new System.Drawing.Point(88, 1);
            this.tbIpAddr.Name = "tbIpAddr";
            this.tbIpAddr.Size = new System.Drawing.Size(175, 20);
            this.tbIpAddr.TabIndex = 5;
            this.tbIpAddr.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // tbSubnetMask
            // 
            this.tbSubnetMask.Location = new System.Drawing.Point(88, 25);
            this.tbSubnetMask.Name = "tbSubnetMask";
            this.tbSubnetMask.Size = new System.Drawing.Size(175, 20);
            this.tbSubnetMask.TabIndex = 5;
            this.tbSubnetMask.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // tbGateway
            // 
            this.tbGateway.Location = new System.Drawing.Point(88, 49);
            this.tbGateway.Name = "tbGateway";
            this.tbGateway.Size = new System.Drawing.Size(175, 20);
            this.tbGateway.TabIndex = 5;
            this.tbGateway.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // tbDnsPrimary
            // 
            this.tbDnsPrimary.Location = new System.Drawing.Point(88, 75);
            this.tbDnsPrimary.Name = "tbDnsPrimary";
            this.tbDnsPrimary.Size = new System.Drawing.Size(175, 20);
            this.tbDnsPrimary.TabIndex = 5;
            this.tbDnsPrimary.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // tbDnsSecondary
            // 
            this.tbDnsSecondary.Location = new System.Drawing.Point(88, 99);
            this.tbDnsSecondary.Name = "tbDnsSecondary";
            this.tbDnsSecondary.Size = new System.Drawing.Size(175, 20);
            this.tbDnsSecondary.TabIndex = 5;
            this.tbDnsSecondary.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(87, 29);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(175, 20);
            this.tbPassword.TabIndex = 5;
            this.tbPassword.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // tbUserId
            // 
            this.tbUserId.Location = new System.Drawing.Point(87, 3);
            this.tbUserId.Name = "tbUserId";
            this.tbUserId.Size = new System.Drawing.Size(175, 20);
            this.tbUserId.TabIndex = 5;
            this.tbUserId.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.SteelBlue;
            this.panel2.Location = new System.Drawing.Point(22, 378);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(531, 2);
            this.panel2.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(19, 360);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(37, 15);
            this.label10.TabIndex = 2;
            this.label10.Text = "LAN ";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(77, 423);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(70, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "Subnet Mask";
            // 
            // tbLanSubnetMask
            // 
            this.tbLanSubnetMask.Location = new System.Drawing.Point(168, 420);
            this.tbLanSubnetMask.Name = "tbLanSubnetMask";
            this.tbLanSubnetMask.Size = new System.Drawing.Size(175, 20);
            this.tbLanSubnetMask.TabIndex = 5;
            this.tbLanSubnetMask.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(77, 399);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(58, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "IP Address";
            // 
            // tbLanIpAddr
            // 
            this.tbLanIpAddr.Location = new System.Drawing.Point(168, 396);
            this.tbLanIpAddr.Name = "tbLanIpAddr";
            this.tbLanIpAddr.Size = new System.Drawing.Size(175, 20);
            this.tbLanIpAddr.TabIndex = 5;
            this.tbLanIpAddr.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(77, 486);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "DHCP Range";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(77, 462);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(71, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "DHCP Server";
            // 
            // rbDhcpOn
            // 
            this.rbDhcpOn.AutoSize = true;
            this.rbDhcpOn.Location = new System.Drawing.Point(7, 5);
            this.rbDhcpOn.Name = "rbDhcpOn";
            this.rbDhcpOn.Size = new System.Drawing.Size(39, 17);
            this.rbDhcpOn.TabIndex = 4;
            this.rbDhcpOn.Text = "On";
            this.rbDhcpOn.UseVisualStyleBackColor = true;
            this.rbDhcpOn.CheckedChanged += new System.EventHandler(this.rbDhcp_CheckedChanged);
            // 
            // rbDhcpOff
            // 
            this.rbDhcpOff.AutoSize = true;
            this.rbDhcpOff.Checked = true;
            this.rbDhcpOff.Location = new System.Drawing.Point(80, 5);
            this.rbDhcpOff.Name = "rbDhcpOff";
            this.rbDhcpOff.Size = new System.Drawing.Size(39, 17);
            this.rbDhcpOff.TabIndex = 4;
            this.rbDhcpOff.TabStop = true;
            this.rbDhcpOff.Text = "Off";
            this.rbDhcpOff.UseVisualStyleBackColor = true;
            this.rbDhcpOff.CheckedChanged += new System.EventHandler(this.rbDhcp_CheckedChanged);
            // 
            // tbDhcpRange1
            // 
            this.tbDhcpRange1.Location = new System.Drawing.Point(168, 483);
            this.tbDhcpRange1.Name = "tbDhcpRange1";
            this.tbDhcpRange1.Size = new System.Drawing.Size(79, 20);
            this.tbDhcpRange1.TabIndex = 5;
            this.tbDhcpRange1.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // tbDhcpRange2
            // 
            this.tbDhcpRange2.Location = new System.Drawing.Point(264, 483);
            this.tbDhcpRange2.Name = "tbDhcpRange2";
            this.tbDhcpRange2.Size = new System.Drawing.Size(79, 20);
            this.tbDhcpRange2.TabIndex = 5;
            this.tbDhcpRange2.TextChanged += new System.EventHandler(this.tbIpAddr_TextChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbDhcpOff);
            this.panel3.Controls.Add(this.rbDhcpOn);
            this.panel3.Location = new System.Drawing.Point(162, 456);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(143, 29);
            this.panel3.TabIndex = 6;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(250, 488);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(14, 13);
            this.label16.TabIndex = 2;
            this.label16.Text = "~";
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BackColor = System.Drawing.Color.SteelBlue;
            this.panel4.Location = new System.Drawing.Point(22, 543);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(531, 2);
            this.panel4.TabIndex = 3;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(476, 552);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(76, 25);
            this.btnApply.TabIndex = 7;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // pnlStatic
            // 
            this.pnlStatic.Controls.Add(this.label2);
            this.pnlStatic.Controls.Add(this.label6);
            this.pnlStatic.Controls.Add(this.label5);
            this.pnlStatic.Controls.Add(this.label4);
            this.pnlStatic.Controls.Add(this.label3);
            this.pnlStatic.Controls.Add(this.tbIpAddr);
            this.pnlStatic.Controls.Add(this.tbDnsSecondary);
            this.pnlStatic.Controls.Add(this.tbDnsPrimary);
            this.pnlStatic.Controls.Add(this.tbGateway);
            this.pnlStatic.Controls.Add(this.tbSubnetMask);
            this.pnlStatic.Enabled = false;
            this.pnlStatic.Location = new System.Drawing.Point(79, 127);
            this.pnlStatic.Name = "pnlStatic";
            this.pnlStatic.Size = new System.Drawing.Size(280, 125);
            this.pnlStatic.TabIndex = 8;
            // 
            // pnlPPPoE
            // 
            this.pnlPPPoE.Controls.Add(this.tbUserId);
            this.pnlPPPoE.Controls.Add(this.label8);
            this.pnlPPPoE.Controls.Add(this.label9);
            this.pnlPPPoE.Controls.Add(this.tbPassword);
            this.pnlPPPoE.Enabled = false;
            this.pnlPPPoE.Location = new System.Drawing.Point(79, 294);
            this.pnlPPPoE.Name = "pnlPPPoE";
            this.pnlPPPoE.Size = new System.Drawing.Size(280, 55);
            this.pnlPPPoE.TabIndex = 9;
            // 
            // IPSettingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlPPPoE);
            this.Controls.Add(this.pnlStatic);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tbDhcpRange1);
            this.Controls.Add(this.tbDhcpRange2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.tbLanIpAddr);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.tbLanSubnetMask);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.rbDhcp);
            this.Controls.Add(this.rbStatic);
            this.Controls.Add(this.rbPPPoE);
            this.Name = "IPSettingPage";
            this.Size = new System.Drawing.Size(574, 622);
            this.Controls.SetChildIndex(this.rbPPPoE, 0);
            this.Controls.SetChildIndex(this.rbStatic, 0);
            this.Controls.SetChildIndex(this.rbDhcp, 0);
            this.Controls.SetChildIndex(this.label14, 0);
            this.Controls.SetChildIndex(this.label16, 0);
            this.Controls.SetChildIndex(this.label15, 0);
            this.Controls.SetChildIndex(this.label12, 0);
            this.Controls.SetChildIndex(this.panel4, 0);
            this.Controls.SetChildIndex(this.tbLanSubnetMask, 0);
            this.Controls.SetChildIndex(this.label13, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.tbLanIpAddr, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbDhcpRange2, 0);
            this.Controls.SetChildIndex(this.tbDhcpRange1, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.pnlStatic, 0);
            this.Controls.SetChildIndex(this.pnlPPPoE, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pnlStatic.ResumeLayout(false);
            this.pnlStatic.PerformLayout();
            this.pnlPPPoE.ResumeLayout(false);
            this.pnlPPPoE.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// rbDhcp, rbStatic and rbPPPoE sit directly on the page and form one radio group, so at
        /// most one WAN mode is checked at a time.
        /// </summary>
        private weltedex.share.control.CRadioButton rbDhcp;
        private weltedex.share.control.CRadioButton rbStatic;
        private weltedex.share.control.CRadioButton rbPPPoE;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private weltedex.share.control.CTextBox tbIpAddr;
        private weltedex.share.control.CTextBox tbSubnetMask;
        private weltedex.share.control.CTextBox tbGateway;
        private weltedex.share.control.CTextBox tbDnsPrimary;
        private weltedex.share.control.CTextBox tbDnsSecondary;
        private weltedex.share.control.CTextBox tbPassword;
        private weltedex.share.control.CTextBox tbUserId;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private weltedex.share.control.CTextBox tbLanSubnetMask;
        private System.Windows.Forms.Label label13;
        private weltedex.share.control.CTextBox tbLanIpAddr;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private weltedex.share.control.CRadioButton rbDhcpOn;
        private weltedex.share.control.CRadioButton rbDhcpOff;
        /// <summary>
        /// tbDhcpRange1 and tbDhcpRange2 hold the start and end of the pool. They are read from and
        /// written to the "range a b" form of the DHCP pool command.
        /// </summary>
        private weltedex.share.control.CTextBox tbDhcpRange1;
        private weltedex.share.control.CTextBox tbDhcpRange2;
        /// <summary>
        /// panel3 holds the On and Off buttons. Because they are in a different container from the
        /// WAN buttons, they form a separate radio group, and checking one of them does not uncheck
        /// the WAN mode.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnApply;
        /// <summary>
        /// pnlStatic groups the five static-mode fields. It starts disabled and is enabled only
        /// while rbStatic is checked.
        /// </summary>
        private System.Windows.Forms.Panel pnlStatic;
        /// <summary>
        /// pnlPPPoE groups the user and password fields. It is enabled only while rbPPPoE is
        /// checked.
        /// </summary>
        private System.Windows.Forms.Panel pnlPPPoE;

        /// <summary>
        /// Set once in the constructor. Every query and the Apply batch go through it, and its
        /// replies come back through m_oProvider_OnSscpReceived.
        /// </summary>
        private SscpCmProvider m_oProvider = null;
        /// <summary>
        /// Interface name prefix used in every "in ... 0/0" and "in ... 0/1" command. It stays "fa"
        /// until the ethernet-name reply sets it to "fa" or "gi".
        /// </summary>
        private string m_sIfName = "fa";
        /// <summary>
        /// Holds the WAN mode the device had when it was last read or saved: 0 is static, 1 is
        /// PPPoE and 2 is DHCP. btnApply_Click compares it with the selected radio button to decide
        /// which old mode to tear down first.
        /// </summary>
        private int m_nWanInterface = 0;

        #region pubilc functions
        /// <summary>
        /// Shared by all five radio buttons. Setting Checked from device replies also runs this,
        /// which enables Apply.
        /// </summary>
        private void rbDhcp_CheckedChanged(object sender, EventArgs e)
        {
            // One click fires CheckedChanged on the newly checked button and on the one being
            // cleared, so this runs twice. Each run recomputes every state from the current
            // Checked values, so the result is the same.
            pnlPPPoE.Enabled = rbPPPoE.Checked;
            pnlStatic.Enabled = rbStatic.Checked;
            btnApply.Enabled = true;

            // The range boxes are editable only while the DHCP server is set to On.
            tbDhcpRange1.Enabled = (rbDhcpOn.Checked) ? true : false;
            tbDhcpRange2.Enabled = (rbDhcpOn.Checked) ? true : false;
        }
        /// <summary>
        /// Only the first query is sent here. The remaining eight are chained from its reply in
        /// OnSscpReceived. If sending fails, the error is shown, nothing retries, and the page
        /// stays at its designer defaults.
        /// </summary>
        private void loadNetworkInfo() 
        {
            try
            {
                m_oProvider.beginSendCli("show interface ethernet-name");
            }
            catch (Exception err)
            {
                Debug.println(err.ToString());
                MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region event handler

        /// <summary>
        /// InvokeRequired is true when the provider raises the event on its own thread. BeginInvoke
        /// queues the call without waiting, so the provider's thread is not blocked by UI work.
        /// </summary>
        private void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            // Replies arrive on the provider's thread. They are marshalled to the UI thread with
            // BeginInvoke before any control is touched.
            if (this.InvokeRequired)
            {
				SscpReceivedHandler load = new SscpReceivedHandler(OnSscpReceived);
				this.BeginInvoke(load, new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp});
            }
            else
            {
                // When the event is already raised on the UI thread, the reply is handled at once.
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);                
            }
        }

        /// <summary>
        /// Only SSCP_CLI replies are handled, and any other command id falls through to default.
        /// Every CLI reply, whether from a query or from the Apply batch, comes through here and is
        /// told apart by its command text.
        /// </summary>
        private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                switch (nCommandId)
                {
                    case (int)Cmds.SSCP_CLI:
                        {
                            // If arg is not an SscpCliResult, the cast throws and the catch at the
                            // end only logs it.
                            SscpCliResult rr = (SscpCliResult)arg;
                            // Any control reply, including an error, restores the normal cursor
                            // set by Apply.
                            this.Cursor = Cursors.Default;
                            // A failed reply stops here, before any control changes. If the
                            // ethernet-name query fails, the eight follow-up queries are never
                            // sent and the page stays unfilled.
                            if (rr.ResultId != 0)
                            {
                                MessageBox.Show(this, rr.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // The branches below match the command text by substring, so their
                            // order matters. "0/0 ip address-ppp-auth" must be tested before "0/0
                            // ip address-ppp", both before "0/0 ip address-dhcp", and plain "0/0
                            // ip address" last, since it is a prefix of all three. The same holds
                            // for "0/1 ip address-dhcp-pool" before "0/1 ip address". Reordering
                            // them would send a reply to the wrong branch.
                            if (rr.Cli.IndexOf("show interface ethernet-name") != -1)
                            {
                                // The reply is parsed first so that BodyValues can be read.
                                rr.parseHtmlFormat();
                                if (rr.BodyValues != null && 
                                    rr.BodyValues.Length >= 1 && 
                                    rr.BodyValues[0].IndexOf("FastEthernet") != -1)
                                {
                                    m_sIfName = "fa";
                                }
                                else
                                {
                                    // Any reply whose first value does not contain "FastEthernet"
                                    // selects "gi". This includes an empty or missing body.
                                    m_sIfName = "gi";
                                }

                                // All follow-up queries are sent only after the interface prefix
                                // is known, because each of them embeds m_sIfName.
                                m_oProvider.beginSendCli("show in " + m_sIfName + " 0/0 ip address");
                                // The queries are sent back to back, and each reply is routed by
                                // its own text, so arrival order does not affect routing. The
                                // PPPoE, DHCP and static branches can each check a WAN radio
                                // button, though, and the reply handled last decides which one
                                // stays checked.
                                m_oProvider.beginSendCli("show in " + m_sIfName + " 0/0 ip address-ppp");
                                m_oProvider.beginSendCli("show in " + m_sIfName + " 0/0 ip address-dhcp");
                                m_oProvider.beginSendCli("show in " + m_sIfName + " 0/0 ip address-ppp-auth");
                                m_oProvider.beginSendCli("show in " + m_sIfName + " 0/1 ip address");
                                m_oProvider.beginSendCli("show in " + m_sIfName + " 0/1 ip address-dhcp-pool");
                                m_oProvider.beginSendCli("show ip route static-table");
                                m_oProvider.beginSendCli("show application service dns");
                            }
                            else if (rr.Cli.IndexOf("0/0 ip address-ppp-auth") != -1)
                            {
                                rr.parseHtmlFormat();
                                if (rr.BodyValues != null && rr.BodyValues.Length >= 1)
                                {
                                    switch (rr.BodyValues[0])
                                    {
                                        // The chap and pap cases do the same thing. For example,
                                        // BodyValues {"pap", "user1", "pw1"} puts "user1" in the
                                        // user box and "pw1" in the password box.
                                        case "chap":
                                            // Credentials are filled only when the reply has
                                            // exactly mode, user and password. Any other mode or
                                            // count leaves the boxes untouched.
                                            if (rr.BodyValues.Length == 3)
                                            {
                                                tbUserId.Text = rr.BodyValues[1];
                                                tbPassword.Text = rr.BodyValues[2];
                                            }
                                            break;
                                        case "pap":
                                            if (rr.BodyValues.Length == 3)
                                            {
                                                tbUserId.Text = rr.BodyValues[1];
                                                tbPassword.Text = rr.BodyValues[2];
                                            }
                                            break;
                                    }
                                }
                            }
                            else if (rr.Cli.IndexOf("0/0 ip address-ppp") != -1)
                            {
                                // Only the presence of "enable" in the text is checked,
                                // case-insensitively. A reply without it leaves the current
                                // selection as it is.
                                if (rr.ResultText.ToLower().IndexOf("enable") != -1)
                                {
                                    // The WAN mode read from the device is recorded so that Apply
                                    // knows which mode to tear down.
                                    rbPPPoE.Checked = true;
                                    m_nWanInterface = 1;
                                }
                            }
                            else if (rr.Cli.IndexOf("0/0 ip address-dhcp") != -1)
                            {
                                if (rr.ResultText.ToLower().IndexOf("enable") != -1)
                                {
                                    rbDhcp.Checked = true;
                                    m_nWanInterface = 2;
                                }
                            }
                            else if (rr.Cli.IndexOf("0/0 ip address") != -1)
                            {
                                // The static branch does not write m_nWanInterface. Its default of
                                // 0 already means static until a PPPoE or DHCP reply changes it.
                                rr.parseHtmlFormat();
                                // Two or more values, address and mask, are what select static
                                // mode.
                                if (rr.BodyValues != null && rr.BodyValues.Length >= 2)
                                {
                                    rbStatic.Checked = true;

                                    tbIpAddr.Text = rr.BodyValues[0];
                                    tbSubnetMask.Text = rr.BodyValues[1];
                                }
                            }
                            else if (rr.Cli.IndexOf("0/1 ip address-dhcp-pool") != -1)
                            {
                                if (rr.ResultText.Length > 0)
                                {
                                    string[] ss = rr.ResultText.Split(' ');
                                    if (ss.Length > 0 && ss[0].ToLower().CompareTo("enable") == 0)
                                    {
                                        rbDhcpOn.Checked = true;

                                        if (ss.Length > 2)
                                        {
                                            tbDhcpRange1.Text = ss[1];
                                            tbDhcpRange2.Text = ss[2];
                                        }
                                    }
                                    else
                                    {
                                        rbDhcpOff.Checked = true;
                                    }
                                }
                            }
                            else if (rr.Cli.IndexOf("0/1 ip address") != -1)
                            {
                                rr.parseHtmlFormat();
                                if (rr.BodyValues != null && rr.BodyValues.Length >= 2)
                                {
                                    tbLanIpAddr.Text = rr.BodyValues[0];
                                    tbLanSubnetMask.Text = rr.BodyValues[1];
                                }
                            }
                            else if (rr.Cli.IndexOf("ip route static-table") != -1)
                            {
                                rr.parseHtmlFormat();
                                for (int i = 0; i < rr.BodyMultiValue.Count; i++)
                                {
                                    string[] bodyV = (string[])rr.BodyMultiValue[i];
                                    if (bodyV.Length >= 3 && bodyV[0].CompareTo("0.0.0.0") == 0)
                                    {
                                        tbGateway.Text = bodyV[2];
                                        break;
                                    }
                                }
                            }
                            else if (rr.Cli.IndexOf("application service dns") != -1)
                            {
                                rr.parseHtmlFormat();
                                // The row index, not the row's content, decides which box is
                                // filled.
                                for (int i = 0; i < rr.BodyMultiValue.Count; i++)
                                {
                                    string[] bodyV = (string[])rr.BodyMultiValue[i];
                                    // Rows 1 and 2 fill the primary and secondary DNS boxes. Row 0
                                    // and any rows after 2 are not read.
                                    if (bodyV.Length >= 2 && i == 1)
                                    {
                                        tbDnsPrimary.Text = bodyV[1];
                                    }
                                    else if (bodyV.Length >= 2 && i == 2)
                                    {
                                        tbDnsSecondary.Text = bodyV[1];
                                    }
                                }
                            }
                            else if (rr.Cli.IndexOf("con t") != -1 &&
                                        rr.Cli.IndexOf("in "+m_sIfName+" 0/0") != -1)
                            {
                                // A reply starting with "Building" is taken as proof that the
                                // batch, ending in "write", succeeded. Only then are the change
                                // marks cleared and the stored WAN mode updated to the current
                                // selection. Any other reply leaves both as they were, so the next
                                // Apply still tears down the old mode.
                                if (rr.ResultText.StartsWith("Building"))
                                {
                                    Common.resetChangedControls(this);
                                    btnApply.Enabled = false;

                                    this.resetInterfaceId();
                                }
                                else
                                {
                                    MessageBox.Show(this, rr.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception err)
            {
                // Errors while handling a reply are only logged, so a malformed reply leaves the
                // page partly filled without a message.
                Debug.println(err.ToString());
            }
        }
        #endregion

        #region control event handler
        /// <summary>
        /// This syncs the stored WAN mode to the selection after a successful save. If no radio
        /// button is checked, the old value is kept.
        /// </summary>
        private void resetInterfaceId()
        {
            // The three WAN buttons share one radio group, so at most one branch applies. The
            // order only matters when none is checked.
            if (rbStatic.Checked)
            {
                m_nWanInterface = 0;
            }
            else if (rbPPPoE.Checked)
            {
                m_nWanInterface = 1;
            }
            else if (rbDhcp.Checked)
            {
                m_nWanInterface = 2;
            }
        }

        /// <summary>
        /// Shared by all eleven text boxes. Apply is only enabled here, and btnApply_Click checks
        /// again whether anything really changed.
        /// </summary>
        private void tbIpAddr_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Only emptiness is checked here; the format of addresses is not validated. Static mode
        /// needs both address and mask, PPPoE needs user and password, and DHCP On needs both range
        /// ends.
        /// </summary>
        private bool isValide() 
        {
            // The first failing check wins. Focus always goes to the IP box, so with an address
            // present but an empty mask, focus still lands on tbIpAddr.
            if (rbStatic.Checked &&
                    (tbIpAddr.Text.Length == 0 || tbSubnetMask.Text.Length == 0))
            {
                tbIpAddr.Focus();
                MessageBox.Show(this, "Please enter to ip address or netmask.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (rbPPPoE.Checked)
            {
                if (tbUserId.Text.Length == 0)
                {
                    tbUserId.Focus();
                    MessageBox.Show(this, "Please enter to PPPoE username.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (tbPassword.Text.Length == 0)
                {
                    tbPassword.Focus();
                    MessageBox.Show(this, "Please enter to PPPoE password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            if (rbDhcpOn.Checked)
            {
                if (tbDhcpRange1.Text.Length == 0 ||
                        tbDhcpRange2.Text.Length == 0)
                {
                    tbDhcpRange1.Focus();
                    MessageBox.Show(this, "Please enter to DHCP range value.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }            

            return true;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Validation runs before the change check, so an invalid field is reported even when
            // nothing was edited.
            if (!this.isValide()) return;

            // A page with no changed controls sends nothing. The button is just disabled again.
            if (!Common.isChangedControl(this))
            {
                btnApply.Enabled = false;
                return;
            }

            // The wait cursor is cleared by the batch's reply in OnSscpReceived or by the catch
            // below.
            this.Cursor = Cursors.WaitCursor;
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            try
            {
                // "con t" and "in <prefix> 0/0" open every batch. Besides entering the WAN
                // interface, they are the text OnSscpReceived matches to recognize this batch's
                // reply.
                al.Add("con t");
                al.Add("in "+m_sIfName+" 0/0");

                // The device's previous WAN mode must be removed before the new one is configured.
                // Only the mode recorded in m_nWanInterface is undone, and only when the selection
                // differs from it.
                if (m_nWanInterface == 0 && !rbStatic.Checked)
                {
                    al.Add("no ip address");
                }
                else if (m_nWanInterface == 1 && !rbPPPoE.Checked)
                {
                    // Example: the device was read in PPPoE mode (1) and the user picks DHCP. The
                    // batch becomes "con t", "in fa 0/0", these four teardown lines, "ip address
                    // dhcp", "exit", any route, DNS or LAN lines, then "end" and "write".
                    al.Add("no encapsulation");
                    al.Add("no pppoe-client local-interface");
                    al.Add("no pppoe enable");
                    al.Add("no ppp authentication");
                }
                else if (m_nWanInterface == 2 && !rbDhcp.Checked)
                {
                    al.Add("no ip address dhcp");
                }

                // add commands by wan interface setting
                if (rbStatic.Checked)
                {
                    // The address commands depend only on the two boxes' change marks. Switching
                    // from DHCP to static with unchanged boxes sends "no ip address dhcp" and no
                    // new address.
                    if (tbIpAddr.isChanged() || tbSubnetMask.isChanged())
                    {
                        if (tbIpAddr.Text.Length == 0 || tbSubnetMask.Text.Length == 0)
                        {
                            al.Add("no ip address");
                        }
                        else
                        {
                            // The old address is removed before the new one is set, so the
                            // interface does not keep both.
                            al.Add("no ip address");
                            al.Add("ip address " + tbIpAddr.Text + " " + tbSubnetMask.Text);
                        }
                    }
                }
                else if (rbPPPoE.Checked)
                {                                                            
                    // These lines are sent in full whenever PPPoE is selected and the batch goes
                    // out, even if PPPoE was already active. Authentication is always written as
                    // pap, even when a chap mode was read.
                    al.Add("pppoe enable");
                    al.Add("pppoe-client local-interface");
                    al.Add("encapsulation ppp");
                    al.Add("ppp ipcp default-router");
                    al.Add("ppp authentication pap callin");
                    // User name and password are placed into the command text as typed.
                    al.Add("ppp pap sent-username " + tbUserId.Text +
                            " password " + tbPassword.Text);
                }
                else if (rbDhcp.Checked)
                {
                    // Like the PPPoE lines, this is re-sent on every save while DHCP is selected.
                    al.Add("ip address dhcp");
                }

                // This leaves the 0/0 interface context before the route and DNS commands that
                // follow.
                al.Add("exit");
                

                // The default route is replaced rather than added. The route to the old gateway
                // (BeforeText) is deleted first, so the device does not end up with two default
                // routes. An empty old or new value skips that half.
                if (tbGateway.isChanged())
                {
                    if (tbGateway.BeforeText.Trim().Length > 0)
                    {
                        al.Add("no ip route 0.0.0.0 0.0.0.0 " + tbGateway.BeforeText);
                    }

                    if (tbGateway.Text.Trim().Length > 0)
                    {
                        al.Add("ip route 0.0.0.0 0.0.0.0 " + tbGateway.Text);
                    }
                }

                // The same remove-then-add pattern keeps each DNS server slot from accumulating
                // entries. Clearing the box only removes the old server.
                if (tbDnsPrimary.isChanged())
                {
                    if (tbDnsPrimary.BeforeText.Trim().Length > 0)
                    {
                        al.Add("no dns name-server " + tbDnsPrimary.BeforeText);
                    }

                    if (tbDnsPrimary.Text.Trim().Length > 0)
                    {
                        al.Add("dns name-server " + tbDnsPrimary.Text);
                    }
                }

                // The secondary server follows the same rule on its own. An edit to one box never
                // touches the other server.
                if (tbDnsSecondary.isChanged())
                {
                    if (tbDnsSecondary.BeforeText.Trim().Length > 0)
                    {
                        al.Add("no dns name-server " + tbDnsSecondary.BeforeText);
                    }

                    if (tbDnsSecondary.Text.Trim().Length > 0)
                    {
                        al.Add("dns name-server " + tbDnsSecondary.Text);
                    }
                }

                if (tbLanIpAddr.isChanged() || tbLanSubnetMask.isChanged())
                {
                    // The LAN address is replaced the same way. Clearing either box leaves the LAN
                    // interface with no address.
                    al.Add("in "+m_sIfName+" 0/1");
                    al.Add("no ip address");
                    if (tbLanIpAddr.Text.Length > 0 && tbLanSubnetMask.Text.Length > 0)
                    {
                        al.Add("ip address " + tbLanIpAddr.Text + " " + tbLanSubnetMask.Text);
                    }
                }

                // Changing On to Off marks both radio buttons as changed. The Off case then sends
                // only "no dhcp" and the enter and delete pair for the pool, which leaves no pool
                // configured.
                if (rbDhcpOn.isChanged() ||
                            rbDhcpOff.isChanged() ||
                            tbDhcpRange1.isChanged() ||
                            tbDhcpRange2.isChanged())
                {
                    // The pool is entered and then deleted so it is always rebuilt from scratch.
                    // It is recreated only when the server is switched on.
                    al.Add("no dhcp");
                    al.Add("ip dhcp pool default");
                    al.Add("no ip dhcp pool default");

                    if (rbDhcpOn.Checked)
                    {
                        al.Add("ip dhcp pool default");
                        // The pool network is derived from the LAN address and mask as currently
                        // shown in the boxes, even when those boxes were not changed.
                        al.Add("network " + Common.getNatIpAddr(tbLanIpAddr.Text, tbLanSubnetMask.Text) + " " + tbLanSubnetMask.Text);
                        al.Add("range " + tbDhcpRange1.Text + " " + tbDhcpRange2.Text);
                        // The LAN address is handed to pool clients as their router.
                        al.Add("routers " + tbLanIpAddr.Text);
                        al.Add("dhcp server");
                    }                   
                }

                // "end" leaves configuration mode and "write" saves. The "Building" check in
                // OnSscpReceived relies on this batch reaching the save step.
                al.Add("end");
                al.Add("write");

                // The whole list goes out as one array. Its single reply returns through
                // OnSscpReceived to the "con t" branch, which clears the wait cursor.
                m_oProvider.beginSendCli((string[])al.ToArray(typeof(string)));
            }
            catch (Exception err)
            {
                // The cursor is restored here because a batch that failed to send produces no
                // reply to restore it.
                this.Cursor = Cursors.Default;
                Debug.println(err.ToString());
                MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
