using System;
using Npgsql;
using System.Drawing;
using System.Windows.Forms;
using weltedex.share.control;
using weltedex.share;

namespace weltedex.ui.device.prop
{
    public partial class ServerPropertiesFrm : Form
    {
        /// <summary>
        /// Lays out the tabbed dialog; lvRtpProxyIPv6 double-click reuses the IPv4 list's handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tcServer = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.tcGeneral = new System.Windows.Forms.TabControl();
            this.tpNetworkDomain = new System.Windows.Forms.TabPage();
            this.lvInterface = new weltedex.share.control.CListView();
            this.chNetDomain = new System.Windows.Forms.ColumnHeader();
            this.chIpAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.chCmDefault = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.cmsInterface = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miInfProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tpConnection = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ckFtpPassiveMode = new weltedex.share.control.CCheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbFtpCtrlPort = new weltedex.share.control.CTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ckHttpAuth = new weltedex.share.control.CCheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbHttpPort = new weltedex.share.control.CTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbUserPwd = new weltedex.share.control.CTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbUserId = new weltedex.share.control.CTextBox();
            this.tpLicense = new System.Windows.Forms.TabPage();
            this.btnLicenseRefresh = new System.Windows.Forms.Button();
            this.btnDownloadLicense = new System.Windows.Forms.Button();
            this.btnUploadLicense = new System.Windows.Forms.Button();
            this.lvLicense = new weltedex.share.control.CListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.llDevicePool = new System.Windows.Forms.LinkLabel();
            this.cbDevicePool = new weltedex.share.control.CComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbVersion = new weltedex.share.control.CTextBox();
            this.tbModel = new weltedex.share.control.CTextBox();
            this.tbMacAddress = new weltedex.share.control.CTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbServerName = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tpCm = new System.Windows.Forms.TabPage();
            this.tcCM = new System.Windows.Forms.TabControl();
            this.tpOptions = new System.Windows.Forms.TabPage();
            this.lbCmStatus = new System.Windows.Forms.Label();
            this.cbLanguage = new weltedex.share.control.CComboBox();
            this.label42 = new System.Windows.Forms.Label();
            this.ckJoinCmCluster = new weltedex.share.control.CCheckBox();
            this.ckSaveRecentCall = new weltedex.share.control.CCheckBox();
            this.m_oDistinctiveRing = new weltedex.ui.component.SetDistinctiveRing();
            this.ckOffNetTransfer = new weltedex.share.control.CCheckBox();
            this.tbMaxRecentCallCount = new weltedex.share.control.CTextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.cbPresentation = new weltedex.share.control.CComboBox();
            this.lbPresentation = new System.Windows.Forms.Label();
            this.gbTimer = new System.Windows.Forms.GroupBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.tbNumberOfDigit = new weltedex.share.control.CTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbInitialDigitTimeout = new weltedex.share.control.CTextBox();
            this.tbInterDigitTimout = new weltedex.share.control.CTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.tbSecondInterDigitTimeout = new weltedex.share.control.CTextBox();
            this.cbCacMode = new weltedex.share.control.CComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.tpSscp = new System.Windows.Forms.TabPage();
            this.label54 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.tbSscpPort = new weltedex.share.control.CTextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.tbSscpPacketSize = new weltedex.share.control.CTextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.tbSscpRetryTimeout = new weltedex.share.control.CTextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.tbSscpRetryCount = new weltedex.share.control.CTextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.tbSscpKeepAliveTimeout = new weltedex.share.control.CTextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.tpSip = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label46 = new System.Windows.Forms.Label();
            this.cbSdpType = new weltedex.share.control.CComboBox();
            this.cbResponseType = new weltedex.share.control.CComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.ckForceNatSupport = new weltedex.share.control.CCheckBox();
            this.label31 = new System.Windows.Forms.Label();
            this.tbRegisterExpireTimeout = new weltedex.share.control.CTextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tbMinimumSessionExpire = new weltedex.share.control.CTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.tbRetryTimeout = new weltedex.share.control.CTextBox();
            this.tbInviteExpireTimeout = new weltedex.share.control.CTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.tbRetryCount = new weltedex.share.control.CTextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.tpMcu = new System.Windows.Forms.TabPage();
            this.lbMcuStatus = new System.Windows.Forms.Label();
            this.ckEnableMcuService = new weltedex.share.control.CCheckBox();
            this.tbMcuSignalingPort = new weltedex.share.control.CTextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tpPresence = new System.Windows.Forms.TabPage();
            this.lbPresenceStatus = new System.Windows.Forms.Label();
            this.ckEnablePsService = new weltedex.share.control.CCheckBox();
            this.tbPsSignalingPort = new weltedex.share.control.CTextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.tpMedia = new System.Windows.Forms.TabPage();
            this.lbMediaStatus = new System.Windows.Forms.Label();
            this.ckEnableMediaService = new weltedex.share.control.CCheckBox();
            this.tbMediaSignalingPort = new weltedex.share.control.CTextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.tpUms = new System.Windows.Forms.TabPage();
            this.lbUmsStatus = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbSmtpEmail = new weltedex.share.control.CTextBox();
            this.tbSmtpPort = new weltedex.share.control.CTextBox();
            this.label58 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.tbSmtpHost = new weltedex.share.control.CTextBox();
            this.ckEnableUmsService = new weltedex.share.control.CCheckBox();
            this.tbUmsSignalingPort = new weltedex.share.control.CTextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.tpRtpProxy = new System.Windows.Forms.TabPage();
            this.lbRTPProxyStatus = new System.Windows.Forms.Label();
            this.nudPktLossEventCnt = new weltedex.share.control.CNumericUpDown();
            this.label45 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.tbRtpProxySignalingPort = new weltedex.share.control.CTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.ckEnableRtpProxyService = new weltedex.share.control.CCheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tcRtpProxy = new System.Windows.Forms.TabControl();
            this.tpIpv4 = new System.Windows.Forms.TabPage();
            this.btnAddIpv4 = new System.Windows.Forms.Button();
            this.btnDeleteIpv4 = new System.Windows.Forms.Button();
            this.lvRtpProxyIPv4 = new weltedex.share.control.CListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.tpIpv6 = new System.Windows.Forms.TabPage();
            this.btnAddIpv6 = new System.Windows.Forms.Button();
            this.btnDeleteIpv6 = new System.Windows.Forms.Button();
            this.lvRtpProxyIPv6 = new weltedex.share.control.CListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.label62 = new System.Windows.Forms.Label();
            this.tbIdleTimeout = new weltedex.share.control.CTextBox();
            this.label63 = new System.Windows.Forms.Label();
            this.tpRecording = new System.Windows.Forms.TabPage();
            this.lbRecordingStatus = new System.Windows.Forms.Label();
            this.ckRecordingService = new weltedex.share.control.CCheckBox();
            this.tbRecordingSigPort = new weltedex.share.control.CTextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.tpIvr = new System.Windows.Forms.TabPage();
            this.lbIvrStatus = new System.Windows.Forms.Label();
            this.ckIvrService = new weltedex.share.control.CCheckBox();
            this.tbIvrSigPort = new weltedex.share.control.CTextBox();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.tpTranscoding = new System.Windows.Forms.TabPage();
            this.lbTransStatus = new System.Windows.Forms.Label();
            this.ckTranscodingService = new weltedex.share.control.CCheckBox();
            this.tbTransSigPort = new weltedex.share.control.CTextBox();
            this.label67 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.tpStatus = new System.Windows.Forms.TabPage();
            this.lvClients = new weltedex.share.control.CListView();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.label70 = new System.Windows.Forms.Label();
            this.lvServers = new weltedex.share.control.CListView();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.label69 = new System.Windows.Forms.Label();
            this.lvInternals = new weltedex.share.control.CListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.label64 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tcServer.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.tcGeneral.SuspendLayout();
            this.tpNetworkDomain.SuspendLayout();
            this.cmsInterface.SuspendLayout();
            this.tpConnection.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tpLicense.SuspendLayout();
            this.tpCm.SuspendLayout();
            this.tcCM.SuspendLayout();
            this.tpOptions.SuspendLayout();
            this.gbTimer.SuspendLayout();
            this.tpSscp.SuspendLayout();
            this.tpSip.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tpMcu.SuspendLayout();
            this.tpPresence.SuspendLayout();
            this.tpMedia.SuspendLayout();
            this.tpUms.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tpRtpProxy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPktLossEventCnt)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.tcRtpProxy.SuspendLayout();
            this.tpIpv4.SuspendLayout();
            this.tpIpv6.SuspendLayout();
            this.tpRecording.SuspendLayout();
            this.tpIvr.SuspendLayout();
            this.tpTranscoding.SuspendLayout();
            this.tpStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcServer
            // 
            this.tcServer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcServer.Controls.Add(this.tpGeneral);
            this.tcServer.Controls.Add(this.tpCm);
            this.tcServer.Controls.Add(this.tpMcu);
            this.tcServer.Controls.Add(this.tpPresence);
            this.tcServer.Controls.Add(this.tpMedia);
            this.tcServer.Controls.Add(this.tpUms);
            this.tcServer.Controls.Add(this.tpRtpProxy);
            this.tcServer.Controls.Add(this.tpRecording);
            this.tcServer.Controls.Add(this.tpIvr);
            this.tcServer.Controls.Add(this.tpTranscoding);
            this.tcServer.Controls.Add(this.tpStatus);
            this.tcServer.Location = new System.Drawing.Point(9, 13);
            this.tcServer.Name = "tcServer";
            this.tcServer.SelectedIndex = 0;
            this.tcServer.Size = new System.Drawing.Size(411, 520);
            this.tcServer.TabIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.tcGeneral);
            this.tpGeneral.Controls.Add(this.llDevicePool);
            this.tpGeneral.Controls.Add(this.cbDevicePool);
            this.tpGeneral.Controls.Add(this.label4);
            this.tpGeneral.Controls.Add(this.tbVersion);
            this.tpGeneral.Controls.Add(this.tbModel);
            this.tpGeneral.Controls.Add(this.tbMacAddress);
            this.tpGeneral.Controls.Add(this.label6);
            this.tpGeneral.Controls.Add(this.tbDescription);
            this.tpGeneral.Controls.Add(this.label5);
            this.tpGeneral.Controls.Add(this.label3);
            this.tpGeneral.Controls.Add(this.label2);
            this.tpGeneral.Controls.Add(this.tbServerName);
            this.tpGeneral.Controls.Add(this.label1);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(403, 494);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // tcGeneral
            // 
            this.tcGeneral.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcGeneral.Controls.Add(this.tpNetworkDomain);
            this.tcGeneral.Controls.Add(this.tpConnection);
            this.tcGeneral.Controls.Add(this.tpLicense);
            this.tcGeneral.Location = new System.Drawing.Point(28, 204);
            this.tcGeneral.Name = "tcGeneral";
            this.tcGeneral.SelectedIndex = 0;
            this.tcGeneral.Size = new System.Drawing.Size(342, 266);
            this.tcGeneral.TabIndex = 10;
            // 
            // tpNetworkDomain
            // 
            this.tpNetworkDomain.Controls.Add(this.lvInterface);
            this.tpNetworkDomain.Location = new System.Drawing.Point(4, 22);
            this.tpNetworkDomain.Name = "tpNetworkDomain";
            this.tpNetworkDomain.Padding = new System.Windows.Forms.Padding(3);
            this.tpNetworkDomain.Size = new System.Drawing.Size(334, 240);
            this.tpNetworkDomain.TabIndex = 0;
            this.tpNetworkDomain.Text = "Network Domain";
            this.tpNetworkDomain.UseVisualStyleBackColor = true;
            // 
            // lvInterface
            // 
            this.lvInterface.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvInterface.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvInterface.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.chNetDomain,
                this.chIpAddress,
                this.columnHeader1,
                this.chCmDefault,
                this.columnHeader4});
            this.lvInterface.ContextMenuStrip = this.cmsInterface;
            this.lvInterface.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvInterface.FullRowSelect = true;
            this.lvInterface.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvInterface.IsSubItemNotChanged = false;
            this.lvInterface.Location = new System.Drawing.Point(6, 6);
            this.lvInterface.Name = "lvInterface";
            this.lvInterface.Size = new System.Drawing.Size(322, 228);
            this.lvInterface.TabIndex = 2;
            this.lvInterface.UseCompatibleStateImageBehavior = false;
            this.lvInterface.View = System.Windows.Forms.View.Details;
            // 
            // chNetDomain
            // 
            this.chNetDomain.Text = "Network Domain";
            this.chNetDomain.Width = 80;
            // 
            // chIpAddress
            // 
            this.chIpAddress.Text = "IP Address";
            this.chIpAddress.Width = 80;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Version";
            this.columnHeader1.Width = 48;
            // 
            // chCmDefault
            // 
            this.chCmDefault.Text = "SMM Connection";
            this.chCmDefault.Width = 56;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Server Connection";
            this.columnHeader4.Width = 63;
            // 
            // cmsInterface
            // 
            this.cmsInterface.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.miInfProperties});
            this.cmsInterface.Name = "cmsInterface";
            this.cmsInterface.Size = new System.Drawing.Size(128, 26);
            // 
            // miInfProperties
            // 
            this.miInfProperties.Name = "miInfProperties";
            this.miInfProperties.Size = new System.Drawing.Size(127, 22);
            this.miInfProperties.Text = "Properties";
            this.miInfProperties.Click += new System.EventHandler(this.miInfProperties_Click);
            // 
            // tpConnection
            // 
            this.tpConnection.Controls.Add(this.groupBox3);
            this.tpConnection.Controls.Add(this.groupBox2);
            this.tpConnection.Controls.Add(this.groupBox1);
            this.tpConnection.Location = new System.Drawing.Point(4, 22);
            this.tpConnection.Name = "tpConnection";
            this.tpConnection.Padding = new System.Windows.Forms.Padding(3);
            this.tpConnection.Size = new System.Drawing.Size(334, 240);
            this.tpConnection.TabIndex = 1;
            this.tpConnection.Text = "Connection";
            this.tpConnection.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.ckFtpPassiveMode);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.tbFtpCtrlPort);
            this.groupBox3.Location = new System.Drawing.Point(180, 105);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(137, 90);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "FTP";
            // 
            // ckFtpPassiveMode
            // 
            this.ckFtpPassiveMode.AutoSize = true;
            this.ckFtpPassiveMode.Location = new System.Drawing.Point(20, 55);
            this.ckFtpPassiveMode.Name = "ckFtpPassiveMode";
            this.ckFtpPassiveMode.Size = new System.Drawing.Size(93, 17);
            this.ckFtpPassiveMode.TabIndex = 2;
            this.ckFtpPassiveMode.Text = "Passive Mode";
            this.ckFtpPassiveMode.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 29);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(62, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Control Port";
            // 
            // tbFtpCtrlPort
            // 
            this.tbFtpCtrlPort.Location = new System.Drawing.Point(88, 26);
            this.tbFtpCtrlPort.Name = "tbFtpCtrlPort";
            this.tbFtpCtrlPort.Size = new System.Drawing.Size(37, 20);
            this.tbFtpCtrlPort.TabIndex = 1;
            this.tbFtpCtrlPort.Text = "21";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ckHttpAuth);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.tbHttpPort);
            this.groupBox2.Location = new System.Drawing.Point(16, 105);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(146, 90);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "HTTP";
            // 
            // ckHttpAuth
            // 
            this.ckHttpAuth.AutoSize = true;
            this.ckHttpAuth.Location = new System.Drawing.Point(23, 55);
            this.ckHttpAuth.Name = "ckHttpAuth";
            this.ckHttpAuth.Size = new System.Drawing.Size(94, 17);
            this.ckHttpAuth.TabIndex = 2;
            this.ckHttpAuth.Text = "Authentication";
            this.ckHttpAuth.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(20, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(26, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Port";
            // 
            // tbHttpPort
            // 
            this.tbHttpPort.Location = new System.Drawing.Point(76, 26);
            this.tbHttpPort.Name = "tbHttpPort";
            this.tbHttpPort.Size = new System.Drawing.Size(49, 20);
            this.tbHttpPort.TabIndex = 1;
            this.tbHttpPort.Text = "80";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.tbUserPwd);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.tbUserId);
            this.groupBox1.Location = new System.Drawing.Point(16, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(301, 83);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Account Information";
            // 
            // tbUserPwd
            // 
            this.tbUserPwd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbUserPwd.Location = new System.Drawing.Point(122, 48);
            this.tbUserPwd.Name = "tbUserPwd";
            this.tbUserPwd.PasswordChar = '*';
            this.tbUserPwd.Size = new System.Drawing.Size(150, 20);
            this.tbUserPwd.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(23, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "User ID";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(23, 50);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "User Password";
            // 
            // tbUserId
            // 
            this.tbUserId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbUserId.Location = new System.Drawing.Point(122, 22);
            this.tbUserId.Name = "tbUserId";
            this.tbUserId.Size = new System.Drawing.Size(150, 20);
            this.tbUserId.TabIndex = 1;
            // 
            // tpLicense
            // 
            this.tpLicense.Controls.Add(this.btnLicenseRefresh);
            this.tpLicense.Controls.Add(this.btnDownloadLicense);
            this.tpLicense.Controls.Add(this.btnUploadLicense);
            this.tpLicense.Controls.Add(this.lvLicense);
            this.tpLicense.Location = new System.Drawing.Point(4, 22);
            this.tpLicense.Name = "tpLicense";
            this.tpLicense.Padding = new System.Windows.Forms.Padding(3);
            this.tpLicense.Size = new System.Drawing.Size(334, 240);
            this.tpLicense.TabIndex = 2;
            this.tpLicense.Text = "License";
            this.tpLicense.UseVisualStyleBackColor = true;
            // 
            // btnLicenseRefresh
            // 
            this.btnLicenseRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnLicenseRefresh.Location = new System.Drawing.Point(260, 207);
            this.btnLicenseRefresh.Name = "btnLicenseRefresh";
            this.btnLicenseRefresh.Size = new System.Drawing.Size(68, 25);
            this.btnLicenseRefresh.TabIndex = 1;
            this.btnLicenseRefresh.Text = "Refresh";
            this.btnLicenseRefresh.UseVisualStyleBackColor = true;
            this.btnLicenseRefresh.Visible = false;
            this.btnLicenseRefresh.Click += new System.EventHandler(this.btnLicenseRefresh_Click);
            // 
            // btnDownloadLicense
            // 
            this.btnDownloadLicense.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDownloadLicense.Location = new System.Drawing.Point(108, 207);
            this.btnDownloadLicense.Name = "btnDownloadLicense";
            this.btnDownloadLicense.Size = new System.Drawing.Size(107, 25);
            this.btnDownloadLicense.TabIndex = 1;
            this.btnDownloadLicense.Text = "Download License";
            this.btnDownloadLicense.UseVisualStyleBackColor = true;
            this.btnDownloadLicense.Click += new System.EventHandler(this.btnDownloadLicense_Click);
            // 
            // btnUploadLicense
            // 
            this.btnUploadLicense.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnUploadLicense.Location = new System.Drawing.Point(6, 207);
            this.btnUploadLicense.Name = "btnUploadLicense";
            this.btnUploadLicense.Size = new System.Drawing.Size(96, 25);
            this.btnUploadLicense.TabIndex = 1;
            this.btnUploadLicense.Text = "Upload License";
            this.btnUploadLicense.UseVisualStyleBackColor = true;
            this.btnUploadLicense.Click += new System.EventHandler(this.btnUploadLicense_Click);
            // 
            // lvLicense
            // 
            this.lvLicense.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvLicense.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvLicense.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader2,
                this.columnHeader3,
                this.columnHeader5});
            this.lvLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvLicense.FullRowSelect = true;
            this.lvLicense.GridLines = true;
            this.lvLicense.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvLicense.IsSubItemNotChanged = false;
            this.lvLicense.Location = new System.Drawing.Point(6, 6);
            this.lvLicense.Name = "lvLicense";
            this.lvLicense.Size = new System.Drawing.Size(322, 195);
            this.lvLicense.TabIndex = 3;
            this.lvLicense.UseCompatibleStateImageBehavior = false;
            this.lvLicense.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Service Name";
            this.columnHeader2.Width = 90;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "License";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Value";
            // 
            // llDevicePool
            // 
            this.llDevicePool.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.llDevicePool.AutoSize = true;
            this.llDevicePool.Location = new System.Drawing.Point(338, 117);
            this.llDevicePool.Name = "llDevicePool";
            this.llDevicePool.Size = new System.Drawing.Size(25, 13);
            this.llDevicePool.TabIndex = 3;
            this.llDevicePool.TabStop = true;
            this.llDevicePool.Text = "Edit";
            this.llDevicePool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDevicePool_LinkClicked);
            // 
            // cbDevicePool
            // 
            this.cbDevicePool.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevicePool.FormattingEnabled = true;
            this.cbDevicePool.Location = new System.Drawing.Point(124, 114);
            this.cbDevicePool.Name = "cbDevicePool";
            this.cbDevicePool.Size = new System.Drawing.Size(208, 21);
            this.cbDevicePool.TabIndex = 4;
            this.cbDevicePool.SelectedIndexChanged += new System.EventHandler(this.cbDevicePool_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Device Pool";
            // 
            // tbVersion
            // 
            this.tbVersion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbVersion.Location = new System.Drawing.Point(124, 167);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(246, 20);
            this.tbVersion.TabIndex = 6;
            // 
            // tbModel
            // 
            this.tbModel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbModel.Location = new System.Drawing.Point(124, 88);
            this.tbModel.Name = "tbModel";
            this.tbModel.ReadOnly = true;
            this.tbModel.Size = new System.Drawing.Size(246, 20);
            this.tbModel.TabIndex = 3;
            // 
            // tbMacAddress
            // 
            this.tbMacAddress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbMacAddress.Location = new System.Drawing.Point(124, 141);
            this.tbMacAddress.Name = "tbMacAddress";
            this.tbMacAddress.ReadOnly = true;
            this.tbMacAddress.Size = new System.Drawing.Size(246, 20);
            this.tbMacAddress.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(25, 169);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "OS Version";
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbDescription.Location = new System.Drawing.Point(124, 51);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(246, 20);
            this.tbDescription.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(25, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "MAC Address";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(25, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Device Model";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Description";
            // 
            // tbServerName
            // 
            this.tbServerName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbServerName.Location = new System.Drawing.Point(124, 25);
            this.tbServerName.Name = "tbServerName";
            this.tbServerName.Size = new System.Drawing.Size(246, 20);
            this.tbServerName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // tpCm
            // 
            this.tpCm.Controls.Add(this.tcCM);
            this.tpCm.Location = new System.Drawing.Point(4, 22);
            this.tpCm.Name = "tpCm";
            this.tpCm.Padding = new System.Windows.Forms.Padding(3);
            this.tpCm.Size = new System.Drawing.Size(403, 494);
            this.tpCm.TabIndex = 1;
            this.tpCm.Text = "Call Manager";
            this.tpCm.UseVisualStyleBackColor = true;
            // 
            // tcCM
            // 
            this.tcCM.Controls.Add(this.tpOptions);
            this.tcCM.Controls.Add(this.tpSscp);
            this.tcCM.Controls.Add(this.tpSip);
            this.tcCM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcCM.Location = new System.Drawing.Point(3, 3);
            this.tcCM.Multiline = true;
            this.tcCM.Name = "tcCM";
            this.tcCM.SelectedIndex = 0;
            this.tcCM.Size = new System.Drawing.Size(397, 488);
            this.tcCM.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tcCM.TabIndex = 3;
            // 
            // tpOptions
            // 
            this.tpOptions.Controls.Add(this.lbCmStatus);
            this.tpOptions.Controls.Add(this.cbLanguage);
            this.tpOptions.Controls.Add(this.label42);
            this.tpOptions.Controls.Add(this.ckJoinCmCluster);
            this.tpOptions.Controls.Add(this.ckSaveRecentCall);
            this.tpOptions.Controls.Add(this.m_oDistinctiveRing);
            this.tpOptions.Controls.Add(this.ckOffNetTransfer);
            this.tpOptions.Controls.Add(this.tbMaxRecentCallCount);
            this.tpOptions.Controls.Add(this.label30);
            this.tpOptions.Controls.Add(this.cbPresentation);
            this.tpOptions.Controls.Add(this.lbPresentation);
            this.tpOptions.Controls.Add(this.gbTimer);
            this.tpOptions.Controls.Add(this.cbCacMode);
            this.tpOptions.Controls.Add(this.label17);
            this.tpOptions.Location = new System.Drawing.Point(4, 22);
            this.tpOptions.Name = "tpOptions";
            this.tpOptions.Size = new System.Drawing.Size(389, 462);
            this.tpOptions.TabIndex = 4;
            this.tpOptions.Text = "Options";
            this.tpOptions.UseVisualStyleBackColor = true;
            // 
            // lbCmStatus
            // 
            this.lbCmStatus.AutoSize = true;
            this.lbCmStatus.ForeColor = System.Drawing.Color.Black;
            this.lbCmStatus.Location = new System.Drawing.Point(189, 430);
            this.lbCmStatus.Name = "lbCmStatus";
            this.lbCmStatus.Size = new System.Drawing.Size(59, 13);
            this.lbCmStatus.TabIndex = 29;
            this.lbCmStatus.Text = "(Unknown)";
            this.lbCmStatus.Visible = false;
            // 
            // cbLanguage
            // 
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.Location = new System.Drawing.Point(192, 371);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(160, 21);
            this.cbLanguage.TabIndex = 12;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(23, 373);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(55, 13);
            this.label42.TabIndex = 28;
            this.label42.Text = "Language";
            // 
            // ckJoinCmCluster
            // 
            this.ckJoinCmCluster.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ckJoinCmCluster.Location = new System.Drawing.Point(27, 426);
            this.ckJoinCmCluster.Name = "ckJoinCmCluster";
            this.ckJoinCmCluster.Size = new System.Drawing.Size(186, 24);
            this.ckJoinCmCluster.TabIndex = 14;
            this.ckJoinCmCluster.Text = "Join to Call Manager Cluster";
            // 
            // ckSaveRecentCall
            // 
            this.ckSaveRecentCall.Location = new System.Drawing.Point(192, 403);
            this.ckSaveRecentCall.Name = "ckSaveRecentCall";
            this.ckSaveRecentCall.Size = new System.Drawing.Size(136, 24);
            this.ckSaveRecentCall.TabIndex = 15;
            this.ckSaveRecentCall.Text = "Save Recent Call";
            // 
            // m_oDistinctiveRing
            // 
            this.m_oDistinctiveRing.BellString = "internal.forwarded=0&external.forwarded=0&internal=0&external=0";
            this.m_oDistinctiveRing.ExternalForwardRingId = "0";
            this.m_oDistinctiveRing.ExternalRingId = "0";
            this.m_oDistinctiveRing.InternalForwardedRingId = "0";
            this.m_oDistinctiveRing.InternalRingId = "0";
            this.m_oDistinctiveRing.Location = new System.Drawing.Point(24, 152);
            this.m_oDistinctiveRing.Name = "m_oDistinctiveRing";
            this.m_oDistinctiveRing.Size = new System.Drawing.Size(344, 136);
            this.m_oDistinctiveRing.TabIndex = 12;
            // 
            // ckOffNetTransfer
            // 
            this.ckOffNetTransfer.Location = new System.Drawing.Point(27, 403);
            this.ckOffNetTransfer.Name = "ckOffNetTransfer";
            this.ckOffNetTransfer.Size = new System.Drawing.Size(128, 24);
            this.ckOffNetTransfer.TabIndex = 13;
            this.ckOffNetTransfer.Text = "Off-net Transfer";
            // 
            // tbMaxRecentCallCount
            // 
            this.tbMaxRecentCallCount.Location = new System.Drawing.Point(192, 320);
            this.tbMaxRecentCallCount.Name = "tbMaxRecentCallCount";
            this.tbMaxRecentCallCount.Size = new System.Drawing.Size(160, 20);
            this.tbMaxRecentCallCount.TabIndex = 10;
            this.tbMaxRecentCallCount.Text = "200";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(24, 325);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(119, 13);
            this.label30.TabIndex = 9;
            this.label30.Text = "Max. Recent Call Count";
            // 
            // cbPresentation
            // 
            this.cbPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPresentation.Location = new System.Drawing.Point(192, 296);
            this.cbPresentation.Name = "cbPresentation";
            this.cbPresentation.Size = new System.Drawing.Size(160, 21);
            this.cbPresentation.TabIndex = 8;
            // 
            // lbPresentation
            // 
            this.lbPresentation.AutoSize = true;
            this.lbPresentation.Location = new System.Drawing.Point(24, 300);
            this.lbPresentation.Name = "lbPresentation";
            this.lbPresentation.Size = new System.Drawing.Size(127, 13);
            this.lbPresentation.TabIndex = 7;
            this.lbPresentation.Text = "Calling Party Presentation";
            // 
            // gbTimer
            // 
            this.gbTimer.Controls.Add(this.label52);
            this.gbTimer.Controls.Add(this.label51);
            this.gbTimer.Controls.Add(this.tbNumberOfDigit);
            this.gbTimer.Controls.Add(this.label11);
            this.gbTimer.Controls.Add(this.label12);
            this.gbTimer.Controls.Add(this.tbInitialDigitTimeout);
            this.gbTimer.Controls.Add(this.tbInterDigitTimout);
            this.gbTimer.Controls.Add(this.label13);
            this.gbTimer.Controls.Add(this.label14);
            this.gbTimer.Controls.Add(this.label49);
            this.gbTimer.Controls.Add(this.label50);
            this.gbTimer.Controls.Add(this.tbSecondInterDigitTimeout);
            this.gbTimer.Location = new System.Drawing.Point(24, 16);
            this.gbTimer.Name = "gbTimer";
            this.gbTimer.Size = new System.Drawing.Size(344, 128);
            this.gbTimer.TabIndex = 5;
            this.gbTimer.TabStop = false;
            this.gbTimer.Text = " Timer ";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(232, 96);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(40, 13);
            this.label52.TabIndex = 11;
            this.label52.Text = "(1-100)";
            // 
            // label51
            // 
            this.label51.Location = new System.Drawing.Point(16, 91);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(152, 27);
            this.label51.TabIndex = 9;
            this.label51.Text = "Number of Digit (First Inter Digit Timeout)";
            // 
            // tbNumberOfDigit
            // 
            this.tbNumberOfDigit.Location = new System.Drawing.Point(184, 88);
            this.tbNumberOfDigit.Name = "tbNumberOfDigit";
            this.tbNumberOfDigit.Size = new System.Drawing.Size(48, 20);
            this.tbNumberOfDigit.TabIndex = 3;
            this.tbNumberOfDigit.Text = "4";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(232, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(89, 13);
            this.label11.TabIndex = 5;
            this.label11.Text = "(1000-100000ms)";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(232, 48);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(89, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "(1000-100000ms)";
            // 
            // tbInitialDigitTimeout
            // 
            this.tbInitialDigitTimeout.Location = new System.Drawing.Point(184, 16);
            this.tbInitialDigitTimeout.Name = "tbInitialDigitTimeout";
            this.tbInitialDigitTimeout.Size = new System.Drawing.Size(48, 20);
            this.tbInitialDigitTimeout.TabIndex = 0;
            this.tbInitialDigitTimeout.Text = "15000";
            // 
            // tbInterDigitTimout
            // 
            this.tbInterDigitTimout.Location = new System.Drawing.Point(184, 40);
            this.tbInterDigitTimout.Name = "tbInterDigitTimout";
            this.tbInterDigitTimout.Size = new System.Drawing.Size(48, 20);
            this.tbInterDigitTimout.TabIndex = 1;
            this.tbInterDigitTimout.Text = "3000";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 24);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 13);
            this.label13.TabIndex = 1;
            this.label13.Text = "Initial Digit Timeout";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(16, 48);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(115, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "First Inter Digit Timeout";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(16, 72);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(133, 13);
            this.label49.TabIndex = 0;
            this.label49.Text = "Second Inter Digit Timeout";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(232, 72);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(89, 13);
            this.label50.TabIndex = 4;
            this.label50.Text = "(1000-100000ms)";
            // 
            // tbSecondInterDigitTimeout
            // 
            this.tbSecondInterDigitTimeout.Location = new System.Drawing.Point(184, 64);
            this.tbSecondInterDigitTimeout.Name = "tbSecondInterDigitTimeout";
            this.tbSecondInterDigitTimeout.Size = new System.Drawing.Size(48, 20);
            this.tbSecondInterDigitTimeout.TabIndex = 2;
            this.tbSecondInterDigitTimeout.Text = "5000";
            // 
            // cbCacMode
            // 
            this.cbCacMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCacMode.Location = new System.Drawing.Point(192, 344);
            this.cbCacMode.Name = "cbCacMode";
            this.cbCacMode.Size = new System.Drawing.Size(160, 21);
            this.cbCacMode.TabIndex = 11;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(24, 349);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(58, 13);
            this.label17.TabIndex = 7;
            this.label17.Text = "CAC Mode";
            // 
            // tpSscp
            // 
            this.tpSscp.Controls.Add(this.label54);
            this.tpSscp.Controls.Add(this.label40);
            this.tpSscp.Controls.Add(this.tbSscpPort);
            this.tpSscp.Controls.Add(this.label53);
            this.tpSscp.Controls.Add(this.tbSscpPacketSize);
            this.tpSscp.Controls.Add(this.label41);
            this.tpSscp.Controls.Add(this.label38);
            this.tpSscp.Controls.Add(this.tbSscpRetryTimeout);
            this.tpSscp.Controls.Add(this.label39);
            this.tpSscp.Controls.Add(this.label36);
            this.tpSscp.Controls.Add(this.tbSscpRetryCount);
            this.tpSscp.Controls.Add(this.label37);
            this.tpSscp.Controls.Add(this.label34);
            this.tpSscp.Controls.Add(this.tbSscpKeepAliveTimeout);
            this.tpSscp.Controls.Add(this.label35);
            this.tpSscp.Location = new System.Drawing.Point(4, 22);
            this.tpSscp.Name = "tpSscp";
            this.tpSscp.Size = new System.Drawing.Size(385, 462);
            this.tpSscp.TabIndex = 6;
            this.tpSscp.Text = "SSCP";
            this.tpSscp.UseVisualStyleBackColor = true;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(240, 120);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(75, 13);
            this.label54.TabIndex = 26;
            this.label54.Text = "(default: 5060)";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(240, 96);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(58, 13);
            this.label40.TabIndex = 26;
            this.label40.Text = "(800-1472)";
            // 
            // tbSscpPort
            // 
            this.tbSscpPort.Location = new System.Drawing.Point(160, 113);
            this.tbSscpPort.Name = "tbSscpPort";
            this.tbSscpPort.Size = new System.Drawing.Size(72, 20);
            this.tbSscpPort.TabIndex = 4;
            this.tbSscpPort.Text = "5060";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(24, 120);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(72, 13);
            this.label53.TabIndex = 24;
            this.label53.Text = "Signaling Port";
            // 
            // tbSscpPacketSize
            // 
            this.tbSscpPacketSize.Location = new System.Drawing.Point(160, 88);
            this.tbSscpPacketSize.Name = "tbSscpPacketSize";
            this.tbSscpPacketSize.Size = new System.Drawing.Size(72, 20);
            this.tbSscpPacketSize.TabIndex = 3;
            this.tbSscpPacketSize.Text = "1472";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(24, 96);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(64, 13);
            this.label41.TabIndex = 24;
            this.label41.Text = "Packet Size";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(240, 72);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(110, 13);
            this.label38.TabIndex = 23;
            this.label38.Text = "(1000-1000000 msec)";
            // 
            // tbSscpRetryTimeout
            // 
            this.tbSscpRetryTimeout.Location = new System.Drawing.Point(160, 64);
            this.tbSscpRetryTimeout.Name = "tbSscpRetryTimeout";
            this.tbSscpRetryTimeout.Size = new System.Drawing.Size(72, 20);
            this.tbSscpRetryTimeout.TabIndex = 2;
            this.tbSscpRetryTimeout.Text = "5000";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(24, 72);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(73, 13);
            this.label39.TabIndex = 21;
            this.label39.Text = "Retry Timeout";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(240, 48);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(34, 13);
            this.label36.TabIndex = 20;
            this.label36.Text = "(1-10)";
            // 
            // tbSscpRetryCount
            // 
            this.tbSscpRetryCount.Location = new System.Drawing.Point(160, 40);
            this.tbSscpRetryCount.Name = "tbSscpRetryCount";
            this.tbSscpRetryCount.Size = new System.Drawing.Size(72, 20);
            this.tbSscpRetryCount.TabIndex = 1;
            this.tbSscpRetryCount.Text = "3";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(24, 48);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(63, 13);
            this.label37.TabIndex = 18;
            this.label37.Text = "Retry Count";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(240, 24);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(78, 13);
            this.label34.TabIndex = 17;
            this.label34.Text = "(10-86400 sec)";
            // 
            // tbSscpKeepAliveTimeout
            // 
            this.tbSscpKeepAliveTimeout.Location = new System.Drawing.Point(160, 16);
            this.tbSscpKeepAliveTimeout.Name = "tbSscpKeepAliveTimeout";
            this.tbSscpKeepAliveTimeout.Size = new System.Drawing.Size(72, 20);
            this.tbSscpKeepAliveTimeout.TabIndex = 0;
            this.tbSscpKeepAliveTimeout.Text = "30";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(24, 24);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(96, 13);
            this.label35.TabIndex = 15;
            this.label35.Text = "KeepAlive Timeout";
            // 
            // tpSip
            // 
            this.tpSip.Controls.Add(this.groupBox5);
            this.tpSip.Controls.Add(this.ckForceNatSupport);
            this.tpSip.Controls.Add(this.label31);
            this.tpSip.Controls.Add(this.tbRegisterExpireTimeout);
            this.tpSip.Controls.Add(this.label32);
            this.tpSip.Controls.Add(this.label19);
            this.tpSip.Controls.Add(this.tbMinimumSessionExpire);
            this.tpSip.Controls.Add(this.label20);
            this.tpSip.Controls.Add(this.label23);
            this.tpSip.Controls.Add(this.label24);
            this.tpSip.Controls.Add(this.label25);
            this.tpSip.Controls.Add(this.tbRetryTimeout);
            this.tpSip.Controls.Add(this.tbInviteExpireTimeout);
            this.tpSip.Controls.Add(this.label26);
            this.tpSip.Controls.Add(this.label27);
            this.tpSip.Controls.Add(this.tbRetryCount);
            this.tpSip.Controls.Add(this.label29);
            this.tpSip.Location = new System.Drawing.Point(4, 22);
            this.tpSip.Name = "tpSip";
            this.tpSip.Size = new System.Drawing.Size(385, 462);
            this.tpSip.TabIndex = 2;
            this.tpSip.Text = "SIP";
            this.tpSip.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label46);
            this.groupBox5.Controls.Add(this.cbSdpType);
            this.groupBox5.Controls.Add(this.cbResponseType);
            this.groupBox5.Controls.Add(this.label33);
            this.groupBox5.Location = new System.Drawing.Point(24, 144);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(328, 88);
            this.groupBox5.TabIndex = 19;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Response";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(24, 53);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(56, 13);
            this.label46.TabIndex = 19;
            this.label46.Text = "SDP Type";
            // 
            // cbSdpType
            // 
            this.cbSdpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSdpType.Location = new System.Drawing.Point(160, 48);
            this.cbSdpType.Name = "cbSdpType";
            this.cbSdpType.Size = new System.Drawing.Size(144, 21);
            this.cbSdpType.TabIndex = 8;
            // 
            // cbResponseType
            // 
            this.cbResponseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbResponseType.Location = new System.Drawing.Point(160, 24);
            this.cbResponseType.Name = "cbResponseType";
            this.cbResponseType.Size = new System.Drawing.Size(144, 21);
            this.cbResponseType.TabIndex = 7;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(24, 29);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(82, 13);
            this.label33.TabIndex = 18;
            this.label33.Text = "Response Type";
            // 
            // ckForceNatSupport
            // 
            this.ckForceNatSupport.Location = new System.Drawing.Point(24, 240);
            this.ckForceNatSupport.Name = "ckForceNatSupport";
            this.ckForceNatSupport.Size = new System.Drawing.Size(144, 24);
            this.ckForceNatSupport.TabIndex = 9;
            this.ckForceNatSupport.Text = "Force NAT Traversal";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(256, 96);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(72, 13);
            this.label31.TabIndex = 17;
            this.label31.Text = "(0-86400 sec)";
            // 
            // tbRegisterExpireTimeout
            // 
            this.tbRegisterExpireTimeout.Location = new System.Drawing.Point(184, 88);
            this.tbRegisterExpireTimeout.Name = "tbRegisterExpireTimeout";
            this.tbRegisterExpireTimeout.Size = new System.Drawing.Size(64, 20);
            this.tbRegisterExpireTimeout.TabIndex = 5;
            this.tbRegisterExpireTimeout.Text = "0";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(24, 93);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(119, 13);
            this.label32.TabIndex = 15;
            this.label32.Text = "Register Expire Timeout";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(256, 120);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(78, 13);
            this.label19.TabIndex = 14;
            this.label19.Text = "(30-86400 sec)";
            // 
            // tbMinimumSessionExpire
            // 
            this.tbMinimumSessionExpire.Location = new System.Drawing.Point(184, 112);
            this.tbMinimumSessionExpire.Name = "tbMinimumSessionExpire";
            this.tbMinimumSessionExpire.Size = new System.Drawing.Size(64, 20);
            this.tbMinimumSessionExpire.TabIndex = 6;
            this.tbMinimumSessionExpire.Text = "1800";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(24, 117);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(120, 13);
            this.label20.TabIndex = 12;
            this.label20.Text = "Minimum Session Expire";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(256, 48);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(86, 13);
            this.label23.TabIndex = 8;
            this.label23.Text = "(100-4000 msec)";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(256, 72);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(60, 13);
            this.label24.TabIndex = 7;
            this.label24.Text = "(5-600 sec)";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(256, 24);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(34, 13);
            this.label25.TabIndex = 6;
            this.label25.Text = "(1-10)";
            // 
            // tbRetryTimeout
            // 
            this.tbRetryTimeout.Location = new System.Drawing.Point(184, 40);
            this.tbRetryTimeout.Name = "tbRetryTimeout";
            this.tbRetryTimeout.Size = new System.Drawing.Size(64, 20);
            this.tbRetryTimeout.TabIndex = 3;
            this.tbRetryTimeout.Text = "500";
            // 
            // tbInviteExpireTimeout
            // 
            this.tbInviteExpireTimeout.Location = new System.Drawing.Point(184, 64);
            this.tbInviteExpireTimeout.Name = "tbInviteExpireTimeout";
            this.tbInviteExpireTimeout.Size = new System.Drawing.Size(64, 20);
            this.tbInviteExpireTimeout.TabIndex = 4;
            this.tbInviteExpireTimeout.Text = "180";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(24, 45);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(73, 13);
            this.label26.TabIndex = 3;
            this.label26.Text = "Retry Timeout";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(24, 69);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(106, 13);
            this.label27.TabIndex = 2;
            this.label27.Text = "Invite Expire Timeout";
            // 
            // tbRetryCount
            // 
            this.tbRetryCount.Location = new System.Drawing.Point(184, 16);
            this.tbRetryCount.Name = "tbRetryCount";
            this.tbRetryCount.Size = new System.Drawing.Size(64, 20);
            this.tbRetryCount.TabIndex = 2;
            this.tbRetryCount.Text = "5";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(24, 21);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(63, 13);
            this.label29.TabIndex = 0;
            this.label29.Text = "Retry Count";
            // 
            // tpMcu
            // 
            this.tpMcu.Controls.Add(this.lbMcuStatus);
            this.tpMcu.Controls.Add(this.ckEnableMcuService);
            this.tpMcu.Controls.Add(this.tbMcuSignalingPort);
            this.tpMcu.Controls.Add(this.label18);
            this.tpMcu.Controls.Add(this.label15);
            this.tpMcu.Location = new System.Drawing.Point(4, 22);
            this.tpMcu.Name = "tpMcu";
            this.tpMcu.Padding = new System.Windows.Forms.Padding(3);
            this.tpMcu.Size = new System.Drawing.Size(403, 494);
            this.tpMcu.TabIndex = 2;
            this.tpMcu.Text = "MCU";
            this.tpMcu.UseVisualStyleBackColor = true;
            // 
            // lbMcuStatus
            // 
            this.lbMcuStatus.AutoSize = true;
            this.lbMcuStatus.ForeColor = System.Drawing.Color.Black;
            this.lbMcuStatus.Location = new System.Drawing.Point(156, 84);
            this.lbMcuStatus.Name = "lbMcuStatus";
            this.lbMcuStatus.Size = new System.Drawing.Size(59, 13);
            this.lbMcuStatus.TabIndex = 16;
            this.lbMcuStatus.Text = "(Unknown)";
            this.lbMcuStatus.Visible = false;
            // 
            // ckEnableMcuService
            // 
            this.ckEnableMcuService.Location = new System.Drawing.Point(29, 80);
            this.ckEnableMcuService.Name = "ckEnableMcuService";
            this.ckEnableMcuService.Size = new System.Drawing.Size(134, 24);
            this.ckEnableMcuService.TabIndex = 15;
            this.ckEnableMcuService.Text = "Enable MCU Service";
            // 
            // tbMcuSignalingPort
            // 
            this.tbMcuSignalingPort.Location = new System.Drawing.Point(149, 35);
            this.tbMcuSignalingPort.Name = "tbMcuSignalingPort";
            this.tbMcuSignalingPort.Size = new System.Drawing.Size(118, 20);
            this.tbMcuSignalingPort.TabIndex = 14;
            this.tbMcuSignalingPort.Text = "5081";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(273, 39);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(75, 13);
            this.label18.TabIndex = 13;
            this.label18.Text = "(default: 5081)";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(26, 38);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(103, 13);
            this.label15.TabIndex = 13;
            this.label15.Text = "SSCP Signaling Port";
            // 
            // tpPresence
            // 
            this.tpPresence.Controls.Add(this.lbPresenceStatus);
            this.tpPresence.Controls.Add(this.ckEnablePsService);
            this.tpPresence.Controls.Add(this.tbPsSignalingPort);
            this.tpPresence.Controls.Add(this.label21);
            this.tpPresence.Controls.Add(this.label22);
            this.tpPresence.Location = new System.Drawing.Point(4, 22);
            this.tpPresence.Name = "tpPresence";
            this.tpPresence.Padding = new System.Windows.Forms.Padding(3);
            this.tpPresence.Size = new System.Drawing.Size(403, 494);
            this.tpPresence.TabIndex = 3;
            this.tpPresence.Text = "Presence";
            this.tpPresence.UseVisualStyleBackColor = true;
            // 
            // lbPresenceStatus
            // 
            this.lbPresenceStatus.AutoSize = true;
            this.lbPresenceStatus.ForeColor = System.Drawing.Color.Black;
            this.lbPresenceStatus.Location = new System.Drawing.Point(180, 85);
            this.lbPresenceStatus.Name = "lbPresenceStatus";
            this.lbPresenceStatus.Size = new System.Drawing.Size(59, 13);
            this.lbPresenceStatus.TabIndex = 23;
            this.lbPresenceStatus.Text = "(Unknown)";
            this.lbPresenceStatus.Visible = false;
            // 
            // ckEnablePsService
            // 
            this.ckEnablePsService.Location = new System.Drawing.Point(32, 81);
            this.ckEnablePsService.Name = "ckEnablePsService";
            this.ckEnablePsService.Size = new System.Drawing.Size(190, 24);
            this.ckEnablePsService.TabIndex = 21;
            this.ckEnablePsService.Text = "Enable Presence Service";
            // 
            // tbPsSignalingPort
            // 
            this.tbPsSignalingPort.Location = new System.Drawing.Point(152, 36);
            this.tbPsSignalingPort.Name = "tbPsSignalingPort";
            this.tbPsSignalingPort.Size = new System.Drawing.Size(118, 20);
            this.tbPsSignalingPort.TabIndex = 20;
            this.tbPsSignalingPort.Text = "5051";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(276, 40);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(75, 13);
            this.label21.TabIndex = 19;
            this.label21.Text = "(default: 5051)";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(29, 39);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(103, 13);
            this.label22.TabIndex = 18;
            this.label22.Text = "SSCP Signaling Port";
            // 
            // tpMedia
            // 
            this.tpMedia.Controls.Add(this.lbMediaStatus);
            this.tpMedia.Controls.Add(this.ckEnableMediaService);
            this.tpMedia.Controls.Add(this.tbMediaSignalingPort);
            this.tpMedia.Controls.Add(this.label43);
            this.tpMedia.Controls.Add(this.label44);
            this.tpMedia.Location = new System.Drawing.Point(4, 22);
            this.tpMedia.Name = "tpMedia";
            this.tpMedia.Padding = new System.Windows.Forms.Padding(3);
            this.tpMedia.Size = new System.Drawing.Size(403, 494);
            this.tpMedia.TabIndex = 4;
            this.tpMedia.Text = "Media";
            this.tpMedia.UseVisualStyleBackColor = true;
            // 
            // lbMediaStatus
            // 
            this.lbMediaStatus.AutoSize = true;
            this.lbMediaStatus.ForeColor = System.Drawing.Color.Black;
            this.lbMediaStatus.Location = new System.Drawing.Point(167, 79);
            this.lbMediaStatus.Name = "lbMediaStatus";
            this.lbMediaStatus.Size = new System.Drawing.Size(59, 13);
            this.lbMediaStatus.TabIndex = 22;
            this.lbMediaStatus.Text = "(Unknown)";
            this.lbMediaStatus.Visible = false;
            // 
            // ckEnableMediaService
            // 
            this.ckEnableMediaService.Location = new System.Drawing.Point(32, 75);
            this.ckEnableMediaService.Name = "ckEnableMediaService";
            this.ckEnableMediaService.Size = new System.Drawing.Size(173, 24);
            this.ckEnableMediaService.TabIndex = 21;
            this.ckEnableMediaService.Text = "Enable Media Service";
            // 
            // tbMediaSignalingPort
            // 
            this.tbMediaSignalingPort.Location = new System.Drawing.Point(152, 30);
            this.tbMediaSignalingPort.Name = "tbMediaSignalingPort";
            this.tbMediaSignalingPort.Size = new System.Drawing.Size(118, 20);
            this.tbMediaSignalingPort.TabIndex = 20;
            this.tbMediaSignalingPort.Text = "5041";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(276, 34);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(75, 13);
            this.label43.TabIndex = 19;
            this.label43.Text = "(default: 5041)";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(29, 33);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(103, 13);
            this.label44.TabIndex = 18;
            this.label44.Text = "SSCP Signaling Port";
            // 
            // tpUms
            // 
            this.tpUms.Controls.Add(this.lbUmsStatus);
            this.tpUms.Controls.Add(this.groupBox4);
            this.tpUms.Controls.Add(this.ckEnableUmsService);
            this.tpUms.Controls.Add(this.tbUmsSignalingPort);
            this.tpUms.Controls.Add(this.label47);
            this.tpUms.Controls.Add(this.label48);
            this.tpUms.Location = new System.Drawing.Point(4, 22);
            this.tpUms.Name = "tpUms";
            this.tpUms.Padding = new System.Windows.Forms.Padding(3);
            this.tpUms.Size = new System.Drawing.Size(403, 494);
            this.tpUms.TabIndex = 5;
            this.tpUms.Text = "UMS";
            this.tpUms.UseVisualStyleBackColor = true;
            // 
            // lbUmsStatus
            // 
            this.lbUmsStatus.AutoSize = true;
            this.lbUmsStatus.ForeColor = System.Drawing.Color.Black;
            this.lbUmsStatus.Location = new System.Drawing.Point(161, 221);
            this.lbUmsStatus.Name = "lbUmsStatus";
            this.lbUmsStatus.Size = new System.Drawing.Size(59, 13);
            this.lbUmsStatus.TabIndex = 23;
            this.lbUmsStatus.Text = "(Unknown)";
            this.lbUmsStatus.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox4.Controls.Add(this.tbSmtpEmail);
            this.groupBox4.Controls.Add(this.tbSmtpPort);
            this.groupBox4.Controls.Add(this.label58);
            this.groupBox4.Controls.Add(this.label56);
            this.groupBox4.Controls.Add(this.label59);
            this.groupBox4.Controls.Add(this.label57);
            this.groupBox4.Controls.Add(this.tbSmtpHost);
            this.groupBox4.Location = new System.Drawing.Point(31, 67);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(342, 132);
            this.groupBox4.TabIndex = 22;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "SMTP Server";
            // 
            // tbSmtpEmail
            // 
            this.tbSmtpEmail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbSmtpEmail.Location = new System.Drawing.Point(122, 92);
            this.tbSmtpEmail.Name = "tbSmtpEmail";
            this.tbSmtpEmail.Size = new System.Drawing.Size(191, 20);
            this.tbSmtpEmail.TabIndex = 1;
            // 
            // tbSmtpPort
            // 
            this.tbSmtpPort.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbSmtpPort.Location = new System.Drawing.Point(122, 65);
            this.tbSmtpPort.Name = "tbSmtpPort";
            this.tbSmtpPort.Size = new System.Drawing.Size(92, 20);
            this.tbSmtpPort.TabIndex = 1;
            this.tbSmtpPort.Text = "25";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(23, 94);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(75, 13);
            this.label58.TabIndex = 0;
            this.label58.Text = "Email Account";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(23, 24);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(60, 13);
            this.label56.TabIndex = 0;
            this.label56.Text = "Host Name";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(119, 45);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(143, 13);
            this.label59.TabIndex = 0;
            this.label59.Text = "ex) mail.example or 127.0.0.1";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(23, 68);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(26, 13);
            this.label57.TabIndex = 0;
            this.label57.Text = "Port";
            // 
            // tbSmtpHost
            // 
            this.tbSmtpHost.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbSmtpHost.Location = new System.Drawing.Point(122, 22);
            this.tbSmtpHost.Name = "tbSmtpHost";
            this.tbSmtpHost.Size = new System.Drawing.Size(191, 20);
            this.tbSmtpHost.TabIndex = 1;
            // 
            // ckEnableUmsService
            // 
            this.ckEnableUmsService.Location = new System.Drawing.Point(31, 217);
            this.ckEnableUmsService.Name = "ckEnableUmsService";
            this.ckEnableUmsService.Size = new System.Drawing.Size(128, 24);
            this.ckEnableUmsService.TabIndex = 21;
            this.ckEnableUmsService.Text = "Enable UMS Service";
            // 
            // tbUmsSignalingPort
            // 
            this.tbUmsSignalingPort.Location = new System.Drawing.Point(151, 25);
            this.tbUmsSignalingPort.Name = "tbUmsSignalingPort";
            this.tbUmsSignalingPort.Size = new System.Drawing.Size(118, 20);
            this.tbUmsSignalingPort.TabIndex = 20;
            this.tbUmsSignalingPort.Text = "5101";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(275, 29);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(75, 13);
            this.label47.TabIndex = 19;
            this.label47.Text = "(default: 5101)";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(28, 28);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(103, 13);
            this.label48.TabIndex = 18;
            this.label48.Text = "SSCP Signaling Port";
            // 
            // tpRtpProxy
            // 
            this.tpRtpProxy.Controls.Add(this.lbRTPProxyStatus);
            this.tpRtpProxy.Controls.Add(this.nudPktLossEventCnt);
            this.tpRtpProxy.Controls.Add(this.label45);
            this.tpRtpProxy.Controls.Add(this.label61);
            this.tpRtpProxy.Controls.Add(this.tbRtpProxySignalingPort);
            this.tpRtpProxy.Controls.Add(this.label16);
            this.tpRtpProxy.Controls.Add(this.label28);
            this.tpRtpProxy.Controls.Add(this.ckEnableRtpProxyService);
            this.tpRtpProxy.Controls.Add(this.groupBox6);
            this.tpRtpProxy.Controls.Add(this.label62);
            this.tpRtpProxy.Controls.Add(this.tbIdleTimeout);
            this.tpRtpProxy.Controls.Add(this.label63);
            this.tpRtpProxy.Location = new System.Drawing.Point(4, 22);
            this.tpRtpProxy.Name = "tpRtpProxy";
            this.tpRtpProxy.Padding = new System.Windows.Forms.Padding(3);
            this.tpRtpProxy.Size = new System.Drawing.Size(403, 494);
            this.tpRtpProxy.TabIndex = 6;
            this.tpRtpProxy.Text = "RTP Proxy";
            this.tpRtpProxy.UseVisualStyleBackColor = true;
            // 
            // lbRTPProxyStatus
            // 
            this.lbRTPProxyStatus.AutoSize = true;
            this.lbRTPProxyStatus.ForeColor = System.Drawing.Color.Black;
            this.lbRTPProxyStatus.Location = new System.Drawing.Point(185, 398);
            this.lbRTPProxyStatus.Name = "lbRTPProxyStatus";
            this.lbRTPProxyStatus.Size = new System.Drawing.Size(59, 13);
            this.lbRTPProxyStatus.TabIndex = 32;
            this.lbRTPProxyStatus.Text = "(Unknown)";
            this.lbRTPProxyStatus.Visible = false;
            // 
            // nudPktLossEventCnt
            // 
            this.nudPktLossEventCnt.Location = new System.Drawing.Point(164, 82);
            this.nudPktLossEventCnt.Maximum = new decimal(new int[] {
                65535,
                0,
                0,
                0});
            this.nudPktLossEventCnt.Name = "nudPktLossEventCnt";
            this.nudPktLossEventCnt.Size = new System.Drawing.Size(81, 20);
            this.nudPktLossEventCnt.TabIndex = 2;
            this.nudPktLossEventCnt.Value = new decimal(new int[] {
                0,
                0,
                0,
                0});
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(251, 84);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(102, 13);
            this.label45.TabIndex = 31;
            this.label45.Text = "(0-65535, default: 0)";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(30, 84);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(128, 13);
            this.label61.TabIndex = 30;
            this.label61.Text = "Packet Loss Event Count";
            // 
            // tbRtpProxySignalingPort
            // 
            this.tbRtpProxySignalingPort.Location = new System.Drawing.Point(164, 30);
            this.tbRtpProxySignalingPort.Name = "tbRtpProxySignalingPort";
            this.tbRtpProxySignalingPort.Size = new System.Drawing.Size(81, 20);
            this.tbRtpProxySignalingPort.TabIndex = 0;
            this.tbRtpProxySignalingPort.Text = "5091";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(254, 33);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(75, 13);
            this.label16.TabIndex = 28;
            this.label16.Text = "(default: 5091)";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(30, 33);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(103, 13);
            this.label28.TabIndex = 27;
            this.label28.Text = "SSCP Signaling Port";
            // 
            // ckEnableRtpProxyService
            // 
            this.ckEnableRtpProxyService.AutoSize = true;
            this.ckEnableRtpProxyService.Location = new System.Drawing.Point(27, 397);
            this.ckEnableRtpProxyService.Name = "ckEnableRtpProxyService";
            this.ckEnableRtpProxyService.Size = new System.Drawing.Size(152, 17);
            this.ckEnableRtpProxyService.TabIndex = 26;
            this.ckEnableRtpProxyService.Text = "Enable RTP Proxy Service";
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox6.Controls.Add(this.tcRtpProxy);
            this.groupBox6.Location = new System.Drawing.Point(27, 127);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(349, 242);
            this.groupBox6.TabIndex = 10;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Network Domain";
            // 
            // tcRtpProxy
            // 
            this.tcRtpProxy.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcRtpProxy.Controls.Add(this.tpIpv4);
            this.tcRtpProxy.Controls.Add(this.tpIpv6);
            this.tcRtpProxy.Location = new System.Drawing.Point(11, 19);
            this.tcRtpProxy.Name = "tcRtpProxy";
            this.tcRtpProxy.SelectedIndex = 0;
            this.tcRtpProxy.Size = new System.Drawing.Size(331, 217);
            this.tcRtpProxy.TabIndex = 0;
            // 
            // tpIpv4
            // 
            this.tpIpv4.Controls.Add(this.btnAddIpv4);
            this.tpIpv4.Controls.Add(this.btnDeleteIpv4);
            this.tpIpv4.Controls.Add(this.lvRtpProxyIPv4);
            this.tpIpv4.Location = new System.Drawing.Point(4, 22);
            this.tpIpv4.Name = "tpIpv4";
            this.tpIpv4.Padding = new System.Windows.Forms.Padding(3);
            this.tpIpv4.Size = new System.Drawing.Size(323, 191);
            this.tpIpv4.TabIndex = 0;
            this.tpIpv4.Text = "IPv4";
            this.tpIpv4.UseVisualStyleBackColor = true;
            // 
            // btnAddIpv4
            // 
            this.btnAddIpv4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnAddIpv4.Location = new System.Drawing.Point(6, 160);
            this.btnAddIpv4.Name = "btnAddIpv4";
            this.btnAddIpv4.Size = new System.Drawing.Size(75, 25);
            this.btnAddIpv4.TabIndex = 1;
            this.btnAddIpv4.Text = "Add";
            this.btnAddIpv4.UseVisualStyleBackColor = true;
            this.btnAddIpv4.Click += new System.EventHandler(this.btnAddIpv4_Click);
            // 
            // btnDeleteIpv4
            // 
            this.btnDeleteIpv4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDeleteIpv4.Location = new System.Drawing.Point(83, 160);
            this.btnDeleteIpv4.Name = "btnDeleteIpv4";
            this.btnDeleteIpv4.Size = new System.Drawing.Size(75, 25);
            this.btnDeleteIpv4.TabIndex = 1;
            this.btnDeleteIpv4.Text = "Delete";
            this.btnDeleteIpv4.UseVisualStyleBackColor = true;
            this.btnDeleteIpv4.Click += new System.EventHandler(this.btnDeleteIpv4_Click);
            // 
            // lvRtpProxyIPv4
            // 
            this.lvRtpProxyIPv4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvRtpProxyIPv4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvRtpProxyIPv4.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader6,
                this.columnHeader8,
                this.columnHeader12});
            this.lvRtpProxyIPv4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvRtpProxyIPv4.FullRowSelect = true;
            this.lvRtpProxyIPv4.GridLines = true;
            this.lvRtpProxyIPv4.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvRtpProxyIPv4.IsSubItemNotChanged = false;
            this.lvRtpProxyIPv4.Location = new System.Drawing.Point(6, 6);
            this.lvRtpProxyIPv4.Name = "lvRtpProxyIPv4";
            this.lvRtpProxyIPv4.Size = new System.Drawing.Size(311, 149);
            this.lvRtpProxyIPv4.TabIndex = 3;
            this.lvRtpProxyIPv4.UseCompatibleStateImageBehavior = false;
            this.lvRtpProxyIPv4.View = System.Windows.Forms.View.Details;
            this.lvRtpProxyIPv4.DoubleClick += new System.EventHandler(this.lvRtpProxyIPv4_DoubleClick);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Network Domain";
            this.columnHeader6.Width = 100;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Port Range";
            this.columnHeader8.Width = 100;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "DSCP";
            // 
            // tpIpv6
            // 
            this.tpIpv6.Controls.Add(this.btnAddIpv6);
            this.tpIpv6.Controls.Add(this.btnDeleteIpv6);
            this.tpIpv6.Controls.Add(this.lvRtpProxyIPv6);
            this.tpIpv6.Location = new System.Drawing.Point(4, 22);
            this.tpIpv6.Name = "tpIpv6";
            this.tpIpv6.Padding = new System.Windows.Forms.Padding(3);
            this.tpIpv6.Size = new System.Drawing.Size(365, 191);
            this.tpIpv6.TabIndex = 1;
            this.tpIpv6.Text = "IPv6";
            this.tpIpv6.UseVisualStyleBackColor = true;
            // 
            // btnAddIpv6
            // 
            this.btnAddIpv6.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnAddIpv6.Location = new System.Drawing.Point(6, 160);
            this.btnAddIpv6.Name = "btnAddIpv6";
            this.btnAddIpv6.Size = new System.Drawing.Size(75, 25);
            this.btnAddIpv6.TabIndex = 5;
            this.btnAddIpv6.Text = "Add";
            this.btnAddIpv6.UseVisualStyleBackColor = true;
            this.btnAddIpv6.Click += new System.EventHandler(this.btnAddIpv6_Click);
            // 
            // btnDeleteIpv6
            // 
            this.btnDeleteIpv6.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDeleteIpv6.Location = new System.Drawing.Point(83, 160);
            this.btnDeleteIpv6.Name = "btnDeleteIpv6";
            this.btnDeleteIpv6.Size = new System.Drawing.Size(75, 25);
            this.btnDeleteIpv6.TabIndex = 4;
            this.btnDeleteIpv6.Text = "Delete";
            this.btnDeleteIpv6.UseVisualStyleBackColor = true;
            this.btnDeleteIpv6.Click += new System.EventHandler(this.btnDeleteIpv6_Click);
            // 
            // lvRtpProxyIPv6
            // 
            this.lvRtpProxyIPv6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvRtpProxyIPv6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvRtpProxyIPv6.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader9,
                this.columnHeader11,
                this.columnHeader7});
            this.lvRtpProxyIPv6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvRtpProxyIPv6.FullRowSelect = true;
            this.lvRtpProxyIPv6.GridLines = true;
            this.lvRtpProxyIPv6.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvRtpProxyIPv6.IsSubItemNotChanged = false;
            this.lvRtpProxyIPv6.Location = new System.Drawing.Point(6, 6);
            this.lvRtpProxyIPv6.Name = "lvRtpProxyIPv6";
            this.lvRtpProxyIPv6.Size = new System.Drawing.Size(353, 149);
            this.lvRtpProxyIPv6.TabIndex = 6;
            this.lvRtpProxyIPv6.UseCompatibleStateImageBehavior = false;
            this.lvRtpProxyIPv6.View = System.Windows.Forms.View.Details;
            this.lvRtpProxyIPv6.DoubleClick += new System.EventHandler(this.lvRtpProxyIPv4_DoubleClick);
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Network Domain";
            this.columnHeader9.Width = 100;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Port Range";
            this.columnHeader11.Width = 100;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "DSCP";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(251, 59);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(125, 13);
            this.label62.TabIndex = 24;
            this.label62.Text = "(0-7200, default: 600sec)";
            // 
            // tbIdleTimeout
            // 
            this.tbIdleTimeout.Location = new System.Drawing.Point(164, 56);
            this.tbIdleTimeout.Name = "tbIdleTimeout";
            this.tbIdleTimeout.Size = new System.Drawing.Size(81, 20);
            this.tbIdleTimeout.TabIndex = 1;
            this.tbIdleTimeout.Text = "60";
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(30, 59);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(65, 13);
            this.label63.TabIndex = 23;
            this.label63.Text = "Idle Timeout";
            // 
            // tpRecording
            // 
            this.tpRecording.Controls.Add(this.lbRecordingStatus);
            this.tpRecording.Controls.Add(this.ckRecordingService);
            this.tpRecording.Controls.Add(this.tbRecordingSigPort);
            this.tpRecording.Controls.Add(this.label55);
            this.tpRecording.Controls.Add(this.label60);
            this.tpRecording.Location = new System.Drawing.Point(4, 22);
            this.tpRecording.Name = "tpRecording";
            this.tpRecording.Padding = new System.Windows.Forms.Padding(3);
            this.tpRecording.Size = new System.Drawing.Size(403, 494);
            this.tpRecording.TabIndex = 7;
            this.tpRecording.Text = "Recording";
            this.tpRecording.UseVisualStyleBackColor = true;
            // 
            // lbRecordingStatus
            // 
            this.lbRecordingStatus.AutoSize = true;
            this.lbRecordingStatus.ForeColor = System.Drawing.Color.Black;
            this.lbRecordingStatus.Location = new System.Drawing.Point(187, 73);
            this.lbRecordingStatus.Name = "lbRecordingStatus";
            this.lbRecordingStatus.Size = new System.Drawing.Size(59, 13);
            this.lbRecordingStatus.TabIndex = 27;
            this.lbRecordingStatus.Text = "(Unknown)";
            this.lbRecordingStatus.Visible = false;
            // 
            // ckRecordingService
            // 
            this.ckRecordingService.AutoSize = true;
            this.ckRecordingService.Location = new System.Drawing.Point(36, 72);
            this.ckRecordingService.Name = "ckRecordingService";
            this.ckRecordingService.Size = new System.Drawing.Size(150, 17);
            this.ckRecordingService.TabIndex = 26;
            this.ckRecordingService.Text = "Enable Recording Service";
            // 
            // tbRecordingSigPort
            // 
            this.tbRecordingSigPort.Location = new System.Drawing.Point(156, 27);
            this.tbRecordingSigPort.Name = "tbRecordingSigPort";
            this.tbRecordingSigPort.Size = new System.Drawing.Size(118, 20);
            this.tbRecordingSigPort.TabIndex = 25;
            this.tbRecordingSigPort.Text = "5031";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(280, 31);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(75, 13);
            this.label55.TabIndex = 24;
            this.label55.Text = "(default: 5031)";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(33, 30);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(103, 13);
            this.label60.TabIndex = 23;
            this.label60.Text = "SSCP Signaling Port";
            // 
            // tpIvr
            // 
            this.tpIvr.Controls.Add(this.lbIvrStatus);
            this.tpIvr.Controls.Add(this.ckIvrService);
            this.tpIvr.Controls.Add(this.tbIvrSigPort);
            this.tpIvr.Controls.Add(this.label65);
            this.tpIvr.Controls.Add(this.label66);
            this.tpIvr.Location = new System.Drawing.Point(4, 22);
            this.tpIvr.Name = "tpIvr";
            this.tpIvr.Padding = new System.Windows.Forms.Padding(3);
            this.tpIvr.Size = new System.Drawing.Size(403, 494);
            this.tpIvr.TabIndex = 8;
            this.tpIvr.Text = "IVR";
            this.tpIvr.UseVisualStyleBackColor = true;
            // 
            // lbIvrStatus
            // 
            this.lbIvrStatus.AutoSize = true;
            this.lbIvrStatus.ForeColor = System.Drawing.Color.Black;
            this.lbIvrStatus.Location = new System.Drawing.Point(174, 74);
            this.lbIvrStatus.Name = "lbIvrStatus";
            this.lbIvrStatus.Size = new System.Drawing.Size(59, 13);
            this.lbIvrStatus.TabIndex = 32;
            this.lbIvrStatus.Text = "(Unknown)";
            this.lbIvrStatus.Visible = false;
            // 
            // ckIvrService
            // 
            this.ckIvrService.AutoSize = true;
            this.ckIvrService.Location = new System.Drawing.Point(36, 73);
            this.ckIvrService.Name = "ckIvrService";
            this.ckIvrService.Size = new System.Drawing.Size(119, 17);
            this.ckIvrService.TabIndex = 31;
            this.ckIvrService.Text = "Enable IVR Service";
            // 
            // tbIvrSigPort
            // 
            this.tbIvrSigPort.Location = new System.Drawing.Point(156, 28);
            this.tbIvrSigPort.Name = "tbIvrSigPort";
            this.tbIvrSigPort.Size = new System.Drawing.Size(118, 20);
            this.tbIvrSigPort.TabIndex = 30;
            this.tbIvrSigPort.Text = "5021";
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(280, 32);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(75, 13);
            this.label65.TabIndex = 29;
            this.label65.Text = "(default: 5021)";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(33, 31);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(103, 13);
            this.label66.TabIndex = 28;
            this.label66.Text = "SSCP Signaling Port";
            // 
            // tpTranscoding
            // 
            this.tpTranscoding.Controls.Add(this.lbTransStatus);
            this.tpTranscoding.Controls.Add(this.ckTranscodingService);
            this.tpTranscoding.Controls.Add(this.tbTransSigPort);
            this.tpTranscoding.Controls.Add(this.label67);
            this.tpTranscoding.Controls.Add(this.label68);
            this.tpTranscoding.Location = new System.Drawing.Point(4, 22);
            this.tpTranscoding.Name = "tpTranscoding";
            this.tpTranscoding.Size = new System.Drawing.Size(403, 494);
            this.tpTranscoding.TabIndex = 9;
            this.tpTranscoding.Text = "Transcoding";
            this.tpTranscoding.UseVisualStyleBackColor = true;
            // 
            // lbTransStatus
            // 
            this.lbTransStatus.AutoSize = true;
            this.lbTransStatus.ForeColor = System.Drawing.Color.Black;
            this.lbTransStatus.Location = new System.Drawing.Point(200, 74);
            this.lbTransStatus.Name = "lbTransStatus";
            this.lbTransStatus.Size = new System.Drawing.Size(59, 13);
            this.lbTransStatus.TabIndex = 37;
            this.lbTransStatus.Text = "(Unknown)";
            this.lbTransStatus.Visible = false;
            // 
            // ckTranscodingService
            // 
            this.ckTranscodingService.AutoSize = true;
            this.ckTranscodingService.Location = new System.Drawing.Point(36, 73);
            this.ckTranscodingService.Name = "ckTranscodingService";
            this.ckTranscodingService.Size = new System.Drawing.Size(160, 17);
            this.ckTranscodingService.TabIndex = 36;
            this.ckTranscodingService.Text = "Enable Transcoding Service";
            // 
            // tbTransSigPort
            // 
            this.tbTransSigPort.Location = new System.Drawing.Point(156, 28);
            this.tbTransSigPort.Name = "tbTransSigPort";
            this.tbTransSigPort.Size = new System.Drawing.Size(118, 20);
            this.tbTransSigPort.TabIndex = 35;
            this.tbTransSigPort.Text = "5011";
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(280, 32);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(75, 13);
            this.label67.TabIndex = 34;
            this.label67.Text = "(default: 5011)";
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(33, 31);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(103, 13);
            this.label68.TabIndex = 33;
            this.label68.Text = "SSCP Signaling Port";
            // 
            // tpStatus
            // 
            this.tpStatus.Controls.Add(this.lvClients);
            this.tpStatus.Controls.Add(this.label70);
            this.tpStatus.Controls.Add(this.lvServers);
            this.tpStatus.Controls.Add(this.label69);
            this.tpStatus.Controls.Add(this.lvInternals);
            this.tpStatus.Controls.Add(this.label64);
            this.tpStatus.Location = new System.Drawing.Point(4, 22);
            this.tpStatus.Name = "tpStatus";
            this.tpStatus.Size = new System.Drawing.Size(403, 494);
            this.tpStatus.TabIndex = 10;
            this.tpStatus.Text = "SSCP Connections";
            this.tpStatus.UseVisualStyleBackColor = true;
            // 
            // lvClients
            // 
            this.lvClients.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvClients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader16,
                this.columnHeader17,
                this.columnHeader26,
                this.columnHeader27,
                this.columnHeader28,
                this.columnHeader29});
            this.lvClients.FullRowSelect = true;
            this.lvClients.GridLines = true;
            this.lvClients.IsSubItemNotChanged = false;
            this.lvClients.Location = new System.Drawing.Point(13, 348);
            this.lvClients.Name = "lvClients";
            this.lvClients.Size = new System.Drawing.Size(372, 123);
            this.lvClients.TabIndex = 63;
            this.lvClients.UseCompatibleStateImageBehavior = false;
            this.lvClients.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "No.";
            this.columnHeader16.Width = 32;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Server";
            this.columnHeader17.Width = 80;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "IP";
            this.columnHeader26.Width = 70;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "Port";
            this.columnHeader27.Width = 50;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "Status";
            this.columnHeader28.Width = 70;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "Protocol";
            // 
            // label70
            // 
            this.label70.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label70.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label70.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label70.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label70.ForeColor = System.Drawing.Color.White;
            this.label70.Location = new System.Drawing.Point(13, 332);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(372, 25);
            this.label70.TabIndex = 62;
            this.label70.Text = "Clients";
            // 
            // lvServers
            // 
            this.lvServers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvServers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader14,
                this.columnHeader15,
                this.columnHeader22,
                this.columnHeader23,
                this.columnHeader24,
                this.columnHeader25});
            this.lvServers.FullRowSelect = true;
            this.lvServers.GridLines = true;
            this.lvServers.IsSubItemNotChanged = false;
            this.lvServers.Location = new System.Drawing.Point(13, 193);
            this.lvServers.Name = "lvServers";
            this.lvServers.Size = new System.Drawing.Size(372, 123);
            this.lvServers.TabIndex = 61;
            this.lvServers.UseCompatibleStateImageBehavior = false;
            this.lvServers.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "No.";
            this.columnHeader14.Width = 32;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Server";
            this.columnHeader15.Width = 80;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "IP";
            this.columnHeader22.Width = 70;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "Port";
            this.columnHeader23.Width = 50;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "Status";
            this.columnHeader24.Width = 70;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "Protocol";
            // 
            // label69
            // 
            this.label69.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label69.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label69.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label69.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label69.ForeColor = System.Drawing.Color.White;
            this.label69.Location = new System.Drawing.Point(13, 177);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(372, 16);
            this.label69.TabIndex = 60;
            this.label69.Text = "Servers";
            // 
            // lvInternals
            // 
            this.lvInternals.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvInternals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader10,
                this.columnHeader13,
                this.columnHeader18,
                this.columnHeader19,
                this.columnHeader20,
                this.columnHeader21});
            this.lvInternals.FullRowSelect = true;
            this.lvInternals.GridLines = true;
            this.lvInternals.IsSubItemNotChanged = false;
            this.lvInternals.Location = new System.Drawing.Point(13, 39);
            this.lvInternals.Name = "lvInternals";
            this.lvInternals.Size = new System.Drawing.Size(372, 123);
            this.lvInternals.TabIndex = 59;
            this.lvInternals.UseCompatibleStateImageBehavior = false;
            this.lvInternals.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "No.";
            this.columnHeader10.Width = 32;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Server";
            this.columnHeader13.Width = 80;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "IP";
            this.columnHeader18.Width = 70;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Port";
            this.columnHeader19.Width = 50;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Status";
            this.columnHeader20.Width = 70;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Protocol";
            // 
            // label64
            // 
            this.label64.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label64.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.label64.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label64.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label64.ForeColor = System.Drawing.Color.White;
            this.label64.Location = new System.Drawing.Point(13, 23);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(372, 16);
            this.label64.TabIndex = 58;
            this.label64.Text = "Internals";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(262, 539);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(343, 539);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ServerPropertiesFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(432, 577);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tcServer);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerPropertiesFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Server Properties";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ServerPropertiesFrm_FormClosed);
            this.tcServer.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            this.tcGeneral.ResumeLayout(false);
            this.tpNetworkDomain.ResumeLayout(false);
            this.cmsInterface.ResumeLayout(false);
            this.tpConnection.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tpLicense.ResumeLayout(false);
            this.tpCm.ResumeLayout(false);
            this.tcCM.ResumeLayout(false);
            this.tpOptions.ResumeLayout(false);
            this.tpOptions.PerformLayout();
            this.gbTimer.ResumeLayout(false);
            this.gbTimer.PerformLayout();
            this.tpSscp.ResumeLayout(false);
            this.tpSscp.PerformLayout();
            this.tpSip.ResumeLayout(false);
            this.tpSip.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tpMcu.ResumeLayout(false);
            this.tpMcu.PerformLayout();
            this.tpPresence.ResumeLayout(false);
            this.tpPresence.PerformLayout();
            this.tpMedia.ResumeLayout(false);
            this.tpMedia.PerformLayout();
            this.tpUms.ResumeLayout(false);
            this.tpUms.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tpRtpProxy.ResumeLayout(false);
            this.tpRtpProxy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPktLossEventCnt)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.tcRtpProxy.ResumeLayout(false);
            this.tpIpv4.ResumeLayout(false);
            this.tpIpv6.ResumeLayout(false);
            this.tpRecording.ResumeLayout(false);
            this.tpRecording.PerformLayout();
            this.tpIvr.ResumeLayout(false);
            this.tpIvr.PerformLayout();
            this.tpTranscoding.ResumeLayout(false);
            this.tpTranscoding.PerformLayout();
            this.tpStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
