/*
 * Loads a device's service settings (telnet, HTTP, FTP, SNMP, NTP, syslog, dynamic DNS, LDAP and
 * CDR) over CLI commands on the server node's default SSCP connection, and writes edits back to it
 * as one command batch. The constructor attaches a reply handler and queues "show" queries. Each
 * reply is marshalled to the UI thread, matched by its command text and passed to a per-service
 * parser that fills the controls. Every edit enables Apply through shared change handlers.
 * btnApply_Click validates the fields, builds commands only for controls whose isChanged reports a
 * change, mirrors connection settings into directory entries, and may restart LDAP and reboot.
 * m_sIfName carries the interface prefix from the load phase to the apply phase.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using weltedex.sscp.manager;
using static weltedex.debug.DebugView;

namespace weltedex.ui.system
{
	/// <summary>
	/// <b> Service </b>
	/// </summary>
	public class SystemServiceFrm : share.control.ContentControl
	{
		/// <summary>
		/// Each service except LDAP and CDR has a group box with a blank caption, plus a checkbox
		/// placed on the panel at the group box's own top-left corner. The checkbox switches the
		/// group box's Enabled state, so the box never disables its own checkbox.
		/// </summary>
		private System.Windows.Forms.GroupBox gbHttp;
		private weltedex.share.control.CCheckBox ckHttpAuth;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CTextBox tbHttpPort;
		private weltedex.share.control.CCheckBox ckHttp;
		private System.Windows.Forms.GroupBox gbLdap;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private weltedex.share.control.CTextBox tbLdapPort;
		private System.Windows.Forms.GroupBox gbTelnet;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private weltedex.share.control.CTextBox tbTelnetPort;
		private weltedex.share.control.CCheckBox ckTelnet;
		private System.Windows.Forms.GroupBox gbFtp;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private weltedex.share.control.CTextBox tbFtpCtrlPort;
		private weltedex.share.control.CCheckBox ckFtp;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private weltedex.share.control.CTextBox tbFtpDataPort;
		private System.Windows.Forms.GroupBox gbNtp;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label13;
		private weltedex.share.control.CTextBox tbNtpInterval;
		private System.Windows.Forms.Label label14;
		private weltedex.share.control.CTextBox tbSecondaryNtp;
		private weltedex.share.control.CTextBox tbPrimaryNtp;
		private weltedex.share.control.CCheckBox ckNtp;
		private System.Windows.Forms.GroupBox gbSyslog;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private weltedex.share.control.CCheckBox ckSyslog;
		private weltedex.share.control.CComboBox cbLogLevel;
		private System.Windows.Forms.Label label20;
		private weltedex.share.control.CTextBox tbSecondaryLogPort;
		private weltedex.share.control.CTextBox tbPrimaryLogPort;
		private weltedex.share.control.CTextBox tbSecondaryLogServer;
		private weltedex.share.control.CTextBox tbPrimaryLogServer;
		private System.Windows.Forms.GroupBox gbDynDns;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private weltedex.share.control.CTextBox tbDynDnsLifeTime;
		private System.Windows.Forms.Label label25;
		private weltedex.share.control.CTextBox tbDynDnsHostName;
		private weltedex.share.control.CTextBox tbDynDnsServer;
		private weltedex.share.control.CCheckBox ckDynDns;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label22;
		private weltedex.share.control.CTextBox tbDynDnsPassword;
		private weltedex.share.control.CTextBox tbDynDnsUserName;
		private System.Windows.Forms.GroupBox gbSnmp;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private weltedex.share.control.CTextBox tbSnmpPort;
		private weltedex.share.control.CCheckBox ckSnmp;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbLdapUserId;
		private weltedex.share.control.CTextBox tbLdapPwd;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CTextBox tbCdrLocalDays;
		private System.Windows.Forms.Label label32;
		private weltedex.share.control.CCheckBox ckCdrLocal;
		private weltedex.share.control.CCheckBox ckCdrRadius;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Panel pnlCdrLocal;
		/// <summary>
		/// Node whose DS is cast to DServer to reach the SSCP connection, the connection host and
		/// the directory client. It is set once in the constructor and is read by loading,
		/// applying, the directory update and Dispose.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;

		/// <summary>
		/// Detaches the reply handler before the controls go away, so later replies are no longer
		/// routed to this panel. The cast chain must match the one used to attach the handler in
		/// the constructor, or the removal has no effect.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (m_oServerNode != null && ((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection != null) {
				( (weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection ).OnSscpReceived -= new SscpReceivedHandler( CmDefSscpConnection_OnSscpReceived );
			}
			// Owned components are disposed only on an explicit Dispose call, not on the finalizer
			// path, where disposing is false.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the control tree and sets the field defaults: ports 80, 389, 23, 21, 20, 514, 514
		/// and 161, with the CDR days panel disabled. Every text box, the log level combo and the
		/// RADIUS checkbox route their change events to tbLdapPort_TextChanged. The service
		/// checkboxes and the HTTP auth checkbox route theirs to ckLdap_CheckedChanged. Each
		/// SetChildIndex call brings a control to the front in turn, which leaves the service
		/// checkboxes and Apply drawn above the group boxes that they overlap.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbHttp = new System.Windows.Forms.GroupBox();
			this.ckHttpAuth = new weltedex.share.control.CCheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbHttpPort = new weltedex.share.control.CTextBox();
			this.ckHttp = new weltedex.share.control.CCheckBox();
			this.gbLdap = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbLdapPort = new weltedex.share.control.CTextBox();
			this.tbLdapUserId = new weltedex.share.control.CTextBox();
			this.tbLdapPwd = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.gbTelnet = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.tbTelnetPort = new weltedex.share.control.CTextBox();
			this.ckTelnet = new weltedex.share.control.CCheckBox();
			this.gbFtp = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.tbFtpDataPort = new weltedex.share.control.CTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.tbFtpCtrlPort = new weltedex.share.control.CTextBox();
			this.ckFtp = new weltedex.share.control.CCheckBox();
			this.gbNtp = new System.Windows.Forms.GroupBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.tbNtpInterval = new weltedex.share.control.CTextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.tbSecondaryNtp = new weltedex.share.control.CTextBox();
			this.tbPrimaryNtp = new weltedex.share.control.CTextBox();
			this.ckNtp = new weltedex.share.control.CCheckBox();
			this.gbSyslog = new System.Windows.Forms.GroupBox();
			this.cbLogLevel = new weltedex.share.control.CComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.tbSecondaryLogPort = new weltedex.share.control.CTextBox();
			this.tbPrimaryLogPort = new weltedex.share.control.CTextBox();
			this.tbSecondaryLogServer = new weltedex.share.control.CTextBox();
			this.tbPrimaryLogServer = new weltedex.share.control.CTextBox();
			this.ckSyslog = new weltedex.share.control.CCheckBox();
			this.gbDynDns = new System.Windows.Forms.GroupBox();
			this.label21 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.tbDynDnsLifeTime = new weltedex.share.control.CTextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.tbDynDnsPassword = new weltedex.share.control.CTextBox();
			this.tbDynDnsUserName = new weltedex.share.control.CTextBox();
			this.tbDynDnsHostName = new weltedex.share.control.CTextBox();
			this.tbDynDnsServer = new weltedex.share.control.CTextBox();
			this.ckDynDns = new weltedex.share.control.CCheckBox();
			this.gbSnmp = new System.Windows.Forms.GroupBox();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.tbSnmpPort = new weltedex.share.control.CTextBox();
			this.ckSnmp = new weltedex.share.control.CCheckBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pnlCdrLocal = new System.Windows.Forms.Panel();
			this.tbCdrLocalDays = new weltedex.share.control.CTextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.ckCdrLocal = new weltedex.share.control.CCheckBox();
			this.ckCdrRadius = new weltedex.share.control.CCheckBox();
			this.gbHttp.SuspendLayout();
			this.gbLdap.SuspendLayout();
			this.gbTelnet.SuspendLayout();
			this.gbFtp.SuspendLayout();
			this.gbNtp.SuspendLayout();
			this.gbSyslog.SuspendLayout();
			this.gbDynDns.SuspendLayout();
			this.gbSnmp.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pnlCdrLocal.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbHttp
			// 
			this.gbHttp.Controls.Add(this.ckHttpAuth);
			this.gbHttp.Controls.Add(this.label3);
			this.gbHttp.Controls.Add(this.label4);
			this.gbHttp.Controls.Add(this.tbHttpPort);
			this.gbHttp.Location = new System.Drawing.Point(17, 116);
			this.gbHttp.Name = "gbHttp";
			this.gbHttp.Size = new System.Drawing.Size(311, 84);
			this.gbHttp.TabIndex = 5;
			this.gbHttp.TabStop = false;
			this.gbHttp.Text = "               ";
			// 
			// ckHttpAuth
			// 
			this.ckHttpAuth.AutoSize = true;
			this.ckHttpAuth.Location = new System.Drawing.Point(26, 53);
			this.ckHttpAuth.Name = "ckHttpAuth";
			this.ckHttpAuth.Size = new System.Drawing.Size(94, 17);
			this.ckHttpAuth.TabIndex = 5;
			this.ckHttpAuth.Text = "Authentication";
			this.ckHttpAuth.UseVisualStyleBackColor = true;
			this.ckHttpAuth.CheckedChanged += new System.EventHandler(this.ckLdap_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(162, 30);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(117, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "<1-65535> (default: 80)";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(23, 30);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "Server Port";
			// 
			// tbHttpPort
			// 
			this.tbHttpPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbHttpPort.Location = new System.Drawing.Point(106, 27);
			this.tbHttpPort.Name = "tbHttpPort";
			this.tbHttpPort.Size = new System.Drawing.Size(50, 20);
			this.tbHttpPort.TabIndex = 4;
			this.tbHttpPort.Text = "80";
			this.tbHttpPort.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// ckHttp
			// 
			this.ckHttp.AutoSize = true;
			this.ckHttp.Location = new System.Drawing.Point(30, 116);
			this.ckHttp.Name = "ckHttp";
			this.ckHttp.Size = new System.Drawing.Size(55, 17);
			this.ckHttp.TabIndex = 4;
			this.ckHttp.Text = "HTTP";
			this.ckHttp.UseVisualStyleBackColor = true;
			this.ckHttp.CheckedChanged += new System.EventHandler(this.ckLdap_CheckedChanged);
			// 
			// gbLdap
			// 
			this.gbLdap.Controls.Add(this.label5);
			this.gbLdap.Controls.Add(this.label6);
			this.gbLdap.Controls.Add(this.label2);
			this.gbLdap.Controls.Add(this.tbLdapPort);
			this.gbLdap.Controls.Add(this.tbLdapUserId);
			this.gbLdap.Controls.Add(this.tbLdapPwd);
			this.gbLdap.Controls.Add(this.label1);
			this.gbLdap.Location = new System.Drawing.Point(346, 335);
			this.gbLdap.Name = "gbLdap";
			this.gbLdap.Size = new System.Drawing.Size(320, 109);
			this.gbLdap.TabIndex = 1;
			this.gbLdap.TabStop = false;
			this.gbLdap.Text = "LDAP";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(162, 30);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(123, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "<1-65535> (default: 389)";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(23, 30);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 13);
			this.label6.TabIndex = 3;
			this.label6.Text = "Server Port";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(23, 78);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Password";
			// 
			// tbLdapPort
			// 
			this.tbLdapPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbLdapPort.Location = new System.Drawing.Point(106, 27);
			this.tbLdapPort.Name = "tbLdapPort";
			this.tbLdapPort.Size = new System.Drawing.Size(50, 20);
			this.tbLdapPort.TabIndex = 4;
			this.tbLdapPort.Text = "389";
			this.tbLdapPort.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbLdapUserId
			// 
			this.tbLdapUserId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbLdapUserId.Location = new System.Drawing.Point(106, 51);
			this.tbLdapUserId.Name = "tbLdapUserId";
			this.tbLdapUserId.Size = new System.Drawing.Size(176, 20);
			this.tbLdapUserId.TabIndex = 5;
			this.tbLdapUserId.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbLdapPwd
			// 
			this.tbLdapPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbLdapPwd.Location = new System.Drawing.Point(106, 75);
			this.tbLdapPwd.Name = "tbLdapPwd";
			this.tbLdapPwd.PasswordChar = '*';
			this.tbLdapPwd.Size = new System.Drawing.Size(176, 20);
			this.tbLdapPwd.TabIndex = 6;
			this.tbLdapPwd.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(23, 54);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "User ID";
			// 
			// gbTelnet
			// 
			this.gbTelnet.Controls.Add(this.label7);
			this.gbTelnet.Controls.Add(this.label8);
			this.gbTelnet.Controls.Add(this.tbTelnetPort);
			this.gbTelnet.Location = new System.Drawing.Point(17, 42);
			this.gbTelnet.Name = "gbTelnet";
			this.gbTelnet.Size = new System.Drawing.Size(311, 68);
			this.gbTelnet.TabIndex = 3;
			this.gbTelnet.TabStop = false;
			this.gbTelnet.Text = "               ";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(162, 30);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(117, 13);
			this.label7.TabIndex = 5;
			this.label7.Text = "<1-65535> (default: 23)";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(23, 30);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(60, 13);
			this.label8.TabIndex = 3;
			this.label8.Text = "Server Port";
			// 
			// tbTelnetPort
			// 
			this.tbTelnetPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbTelnetPort.Location = new System.Drawing.Point(106, 27);
			this.tbTelnetPort.Name = "tbTelnetPort";
			this.tbTelnetPort.Size = new System.Drawing.Size(50, 20);
			this.tbTelnetPort.TabIndex = 4;
			this.tbTelnetPort.Text = "23";
			this.tbTelnetPort.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// ckTelnet
			// 
			this.ckTelnet.AutoSize = true;
			this.ckTelnet.Location = new System.Drawing.Point(30, 42);
			this.ckTelnet.Name = "ckTelnet";
			this.ckTelnet.Size = new System.Drawing.Size(68, 17);
			this.ckTelnet.TabIndex = 2;
			this.ckTelnet.Text = "TELNET";
			this.ckTelnet.UseVisualStyleBackColor = true;
			this.ckTelnet.CheckedChanged += new System.EventHandler(this.ckLdap_CheckedChanged);
			// 
			// gbFtp
			// 
			this.gbFtp.Controls.Add(this.label12);
			this.gbFtp.Controls.Add(this.label11);
			this.gbFtp.Controls.Add(this.label9);
			this.gbFtp.Controls.Add(this.tbFtpDataPort);
			this.gbFtp.Controls.Add(this.label10);
			this.gbFtp.Controls.Add(this.tbFtpCtrlPort);
			this.gbFtp.Location = new System.Drawing.Point(346, 116);
			this.gbFtp.Name = "gbFtp";
			this.gbFtp.Size = new System.Drawing.Size(320, 84);
			this.gbFtp.TabIndex = 7;
			this.gbFtp.TabStop = false;
			this.gbFtp.Text = "               ";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(162, 52);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(117, 13);
			this.label12.TabIndex = 5;
			this.label12.Text = "<1-65535> (default: 20)";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(23, 52);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(52, 13);
			this.label11.TabIndex = 3;
			this.label11.Text = "Data Port";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(162, 30);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(117, 13);
			this.label9.TabIndex = 5;
			this.label9.Text = "<1-65535> (default: 21)";
			// 
			// tbFtpDataPort
			// 
			this.tbFtpDataPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbFtpDataPort.Location = new System.Drawing.Point(106, 49);
			this.tbFtpDataPort.Name = "tbFtpDataPort";
			this.tbFtpDataPort.Size = new System.Drawing.Size(50, 20);
			this.tbFtpDataPort.TabIndex = 5;
			this.tbFtpDataPort.Text = "20";
			this.tbFtpDataPort.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(23, 30);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(62, 13);
			this.label10.TabIndex = 3;
			this.label10.Text = "Control Port";
			// 
			// tbFtpCtrlPort
			// 
			this.tbFtpCtrlPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbFtpCtrlPort.Location = new System.Drawing.Point(106, 27);
			this.tbFtpCtrlPort.Name = "tbFtpCtrlPort";
			this.tbFtpCtrlPort.Size = new System.Drawing.Size(50, 20);
			this.tbFtpCtrlPort.TabIndex = 4;
			this.tbFtpCtrlPort.Text = "21";
			this.tbFtpCtrlPort.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// ckFtp
			// 
			this.ckFtp.AutoSize = true;
			this.ckFtp.Location = new System.Drawing.Point(359, 116);
			this.ckFtp.Name = "ckFtp";
			this.ckFtp.Size = new System.Drawing.Size(46, 17);
			this.ckFtp.TabIndex = 6;
			this.ckFtp.Text = "FTP";
			this.ckFtp.UseVisualStyleBackColor = true;
			this.ckFtp.CheckedChanged += new System.EventHandler(this.ckLdap_CheckedChanged);
			// 
			// gbNtp
			// 
			this.gbNtp.Controls.Add(this.label19);
			this.gbNtp.Controls.Add(this.label17);
			this.gbNtp.Controls.Add(this.label18);
			this.gbNtp.Controls.Add(this.label13);
			this.gbNtp.Controls.Add(this.tbNtpInterval);
			this.gbNtp.Controls.Add(this.label14);
			this.gbNtp.Controls.Add(this.tbSecondaryNtp);
			this.gbNtp.Controls.Add(this.tbPrimaryNtp);
			this.gbNtp.Location = new System.Drawing.Point(17, 207);
			this.gbNtp.Name = "gbNtp";
			this.gbNtp.Size = new System.Drawing.Size(311, 135);
			this.gbNtp.TabIndex = 9;
			this.gbNtp.TabStop = false;
			this.gbNtp.Text = "               ";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(146, 94);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(159, 26);
			this.label19.TabIndex = 3;
			this.label19.Text = "NTP time resynchronize interval, in hour (default 24 hours)";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(157, 73);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(114, 13);
			this.label17.TabIndex = 3;
			this.label17.Text = "(Hostname or A.B.C.D)";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(23, 98);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(42, 13);
			this.label18.TabIndex = 3;
			this.label18.Text = "Interval";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(23, 54);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(117, 13);
			this.label13.TabIndex = 3;
			this.label13.Text = "Secondary NTP Server";
			// 
			// tbNtpInterval
			// 
			this.tbNtpInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbNtpInterval.Location = new System.Drawing.Point(91, 95);
			this.tbNtpInterval.Name = "tbNtpInterval";
			this.tbNtpInterval.Size = new System.Drawing.Size(49, 20);
			this.tbNtpInterval.TabIndex = 6;
			this.tbNtpInterval.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(23, 30);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(100, 13);
			this.label14.TabIndex = 3;
			this.label14.Text = "Primary NTP Server";
			// 
			// tbSecondaryNtp
			// 
			this.tbSecondaryNtp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbSecondaryNtp.Location = new System.Drawing.Point(157, 51);
			this.tbSecondaryNtp.Name = "tbSecondaryNtp";
			this.tbSecondaryNtp.Size = new System.Drawing.Size(122, 20);
			this.tbSecondaryNtp.TabIndex = 5;
			this.tbSecondaryNtp.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbPrimaryNtp
			// 
			this.tbPrimaryNtp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbPrimaryNtp.Location = new System.Drawing.Point(157, 27);
			this.tbPrimaryNtp.Name = "tbPrimaryNtp";
			this.tbPrimaryNtp.Size = new System.Drawing.Size(122, 20);
			this.tbPrimaryNtp.TabIndex = 4;
			this.tbPrimaryNtp.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// ckNtp
			// 
			this.ckNtp.AutoSize = true;
			this.ckNtp.Location = new System.Drawing.Point(30, 207);
			this.ckNtp.Name = "ckNtp";
			this.ckNtp.Size = new System.Drawing.Size(48, 17);
			this.ckNtp.TabIndex = 8;
			this.ckNtp.Text = "NTP";
			this.ckNtp.UseVisualStyleBackColor = true;
			this.ckNtp.CheckedChanged += new System.EventHandler(this.ckLdap_CheckedChanged);
			// 
			// gbSyslog
			// 
			this.gbSyslog.Controls.Add(this.cbLogLevel);
			this.gbSyslog.Controls.Add(this.label15);
			this.gbSyslog.Controls.Add(this.label20);
			this.gbSyslog.Controls.Add(this.label16);
			this.gbSyslog.Controls.Add(this.tbSecondaryLogPort);
			this.gbSyslog.Controls.Add(this.tbPrimaryLogPort);
			this.gbSyslog.Controls.Add(this.tbSecondaryLogServer);
			this.gbSyslog.Controls.Add(this.tbPrimaryLogServer);
			this.gbSyslog.Location = new System.Drawing.Point(346, 206);
			this.gbSyslog.Name = "gbSyslog";
			this.gbSyslog.Size = new System.Drawing.Size(320, 121);
			this.gbSyslog.TabIndex = 11;
			this.gbSyslog.TabStop = false;
			this.gbSyslog.Text = "               ";
			// 
			// cbLogLevel
			// 
			this.cbLogLevel.FormattingEnabled = true;
			this.cbLogLevel.Location = new System.Drawing.Point(106, 25);
			this.cbLogLevel.Name = "cbLogLevel";
			this.cbLogLevel.Size = new System.Drawing.Size(121, 21);
			this.cbLogLevel.TabIndex = 1;
			this.cbLogLevel.SelectedIndexChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(97, 97);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(208, 13);
			this.label15.TabIndex = 5;
			this.label15.Text = "Log Server Address and Port (default: 514)";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(23, 53);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(59, 13);
			this.label20.TabIndex = 3;
			this.label20.Text = "Log Server";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(23, 29);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(54, 13);
			this.label16.TabIndex = 3;
			this.label16.Text = "Log Level";
			// 
			// tbSecondaryLogPort
			// 
			this.tbSecondaryLogPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbSecondaryLogPort.Location = new System.Drawing.Point(233, 72);
			this.tbSecondaryLogPort.Name = "tbSecondaryLogPort";
			this.tbSecondaryLogPort.Size = new System.Drawing.Size(49, 20);
			this.tbSecondaryLogPort.TabIndex = 5;
			this.tbSecondaryLogPort.Text = "514";
			this.tbSecondaryLogPort.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbPrimaryLogPort
			// 
			this.tbPrimaryLogPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbPrimaryLogPort.Location = new System.Drawing.Point(233, 49);
			this.tbPrimaryLogPort.Name = "tbPrimaryLogPort";
			this.tbPrimaryLogPort.Size = new System.Drawing.Size(49, 20);
			this.tbPrimaryLogPort.TabIndex = 3;
			this.tbPrimaryLogPort.Text = "514";
			this.tbPrimaryLogPort.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbSecondaryLogServer
			// 
			this.tbSecondaryLogServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbSecondaryLogServer.Location = new System.Drawing.Point(105, 72);
			this.tbSecondaryLogServer.Name = "tbSecondaryLogServer";
			this.tbSecondaryLogServer.Size = new System.Drawing.Size(122, 20);
			this.tbSecondaryLogServer.TabIndex = 4;
			this.tbSecondaryLogServer.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbPrimaryLogServer
			// 
			this.tbPrimaryLogServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbPrimaryLogServer.Location = new System.Drawing.Point(106, 49);
			this.tbPrimaryLogServer.Name = "tbPrimaryLogServer";
			this.tbPrimaryLogServer.Size = new System.Drawing.Size(122, 20);
			this.tbPrimaryLogServer.TabIndex = 2;
			this.tbPrimaryLogServer.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// ckSyslog
			// 
			this.ckSyslog.AutoSize = true;
			this.ckSyslog.Location = new System.Drawing.Point(359, 206);
			this.ckSyslog.Name = "ckSyslog";
			this.ckSyslog.Size = new System.Drawing.Size(57, 17);
			this.ckSyslog.TabIndex = 10;
			this.ckSyslog.Text = "Syslog";
			this.ckSyslog.UseVisualStyleBackColor = true;
			this.ckSyslog.CheckedChanged += new System.EventHandler(this.ckLdap_CheckedChanged);
			// 
			// gbDynDns
			// 
			this.gbDynDns.Controls.Add(this.label21);
			this.gbDynDns.Controls.Add(this.label23);
			this.gbDynDns.Controls.Add(this.label26);
			this.gbDynDns.Controls.Add(this.label24);
			this.gbDynDns.Controls.Add(this.tbDynDnsLifeTime);
			this.gbDynDns.Controls.Add(this.label22);
			this.gbDynDns.Controls.Add(this.label25);
			this.gbDynDns.Controls.Add(this.tbDynDnsPassword);
			this.gbDynDns.Controls.Add(this.tbDynDnsUserName);
			this.gbDynDns.Controls.Add(this.tbDynDnsHostName);
			this.gbDynDns.Controls.Add(this.tbDynDnsServer);
			this.gbDynDns.Location = new System.Drawing.Point(17, 348);
			this.gbDynDns.Name = "gbDynDns";
			this.gbDynDns.Size = new System.Drawing.Size(311, 212);
			this.gbDynDns.TabIndex = 13;
			this.gbDynDns.TabStop = false;
			this.gbDynDns.Text = "               ";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(162, 130);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(99, 13);
			this.label21.TabIndex = 3;
			this.label21.Text = "(in days, default 27)";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(23, 130);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(50, 13);
			this.label23.TabIndex = 3;
			this.label23.Text = "Life Time";
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(23, 101);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(53, 13);
			this.label26.TabIndex = 3;
			this.label26.Text = "Password";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(23, 52);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(60, 13);
			this.label24.TabIndex = 3;
			this.label24.Text = "Host Name";
			// 
			// tbDynDnsLifeTime
			// 
			this.tbDynDnsLifeTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbDynDnsLifeTime.Location = new System.Drawing.Point(91, 127);
			this.tbDynDnsLifeTime.Name = "tbDynDnsLifeTime";
			this.tbDynDnsLifeTime.Size = new System.Drawing.Size(65, 20);
			this.tbDynDnsLifeTime.TabIndex = 5;
			this.tbDynDnsLifeTime.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(23, 79);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(60, 13);
			this.label22.TabIndex = 3;
			this.label22.Text = "User Name";
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(23, 30);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(108, 13);
			this.label25.TabIndex = 3;
			this.label25.Text = "Dynamic DNS Server";
			// 
			// tbDynDnsPassword
			// 
			this.tbDynDnsPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbDynDnsPassword.Location = new System.Drawing.Point(157, 98);
			this.tbDynDnsPassword.Name = "tbDynDnsPassword";
			this.tbDynDnsPassword.PasswordChar = '*';
			this.tbDynDnsPassword.Size = new System.Drawing.Size(122, 20);
			this.tbDynDnsPassword.TabIndex = 4;
			this.tbDynDnsPassword.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbDynDnsUserName
			// 
			this.tbDynDnsUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbDynDnsUserName.Location = new System.Drawing.Point(157, 76);
			this.tbDynDnsUserName.Name = "tbDynDnsUserName";
			this.tbDynDnsUserName.Size = new System.Drawing.Size(122, 20);
			this.tbDynDnsUserName.TabIndex = 3;
			this.tbDynDnsUserName.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbDynDnsHostName
			// 
			this.tbDynDnsHostName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbDynDnsHostName.Location = new System.Drawing.Point(157, 49);
			this.tbDynDnsHostName.Name = "tbDynDnsHostName";
			this.tbDynDnsHostName.Size = new System.Drawing.Size(122, 20);
			this.tbDynDnsHostName.TabIndex = 2;
			this.tbDynDnsHostName.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// tbDynDnsServer
			// 
			this.tbDynDnsServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbDynDnsServer.Location = new System.Drawing.Point(157, 27);
			this.tbDynDnsServer.Name = "tbDynDnsServer";
			this.tbDynDnsServer.Size = new System.Drawing.Size(122, 20);
			this.tbDynDnsServer.TabIndex = 1;
			this.tbDynDnsServer.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// ckDynDns
			// 
			this.ckDynDns.AutoSize = true;
			this.ckDynDns.Location = new System.Drawing.Point(30, 348);
			this.ckDynDns.Name = "ckDynDns";
			this.ckDynDns.Size = new System.Drawing.Size(93, 17);
			this.ckDynDns.TabIndex = 12;
			this.ckDynDns.Text = "Dynamic DNS";
			this.ckDynDns.UseVisualStyleBackColor = true;
			this.ckDynDns.CheckedChanged += new System.EventHandler(this.ckLdap_CheckedChanged);
			// 
			// gbSnmp
			// 
			this.gbSnmp.Controls.Add(this.label27);
			this.gbSnmp.Controls.Add(this.label28);
			this.gbSnmp.Controls.Add(this.tbSnmpPort);
			this.gbSnmp.Location = new System.Drawing.Point(346, 42);
			this.gbSnmp.Name = "gbSnmp";
			this.gbSnmp.Size = new System.Drawing.Size(320, 68);
			this.gbSnmp.TabIndex = 15;
			this.gbSnmp.TabStop = false;
			this.gbSnmp.Text = "               ";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(162, 30);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(123, 13);
			this.label27.TabIndex = 5;
			this.label27.Text = "<1-65535> (default: 161)";
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(23, 30);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(60, 13);
			this.label28.TabIndex = 3;
			this.label28.Text = "Server Port";
			// 
			// tbSnmpPort
			// 
			this.tbSnmpPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbSnmpPort.Location = new System.Drawing.Point(106, 27);
			this.tbSnmpPort.Name = "tbSnmpPort";
			this.tbSnmpPort.Size = new System.Drawing.Size(50, 20);
			this.tbSnmpPort.TabIndex = 1;
			this.tbSnmpPort.Text = "161";
			this.tbSnmpPort.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// ckSnmp
			// 
			this.ckSnmp.AutoSize = true;
			this.ckSnmp.Location = new System.Drawing.Point(359, 42);
			this.ckSnmp.Name = "ckSnmp";
			this.ckSnmp.Size = new System.Drawing.Size(57, 17);
			this.ckSnmp.TabIndex = 14;
			this.ckSnmp.Text = "SNMP";
			this.ckSnmp.UseVisualStyleBackColor = true;
			this.ckSnmp.CheckedChanged += new System.EventHandler(this.ckLdap_CheckedChanged);
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(18, 566);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 50;
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pnlCdrLocal);
			this.groupBox1.Controls.Add(this.ckCdrLocal);
			this.groupBox1.Controls.Add(this.ckCdrRadius);
			this.groupBox1.Location = new System.Drawing.Point(346, 452);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 108);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "CDR (Call Detail Records)";
			// 
			// pnlCdrLocal
			// 
			this.pnlCdrLocal.Controls.Add(this.tbCdrLocalDays);
			this.pnlCdrLocal.Controls.Add(this.label32);
			this.pnlCdrLocal.Controls.Add(this.label29);
			this.pnlCdrLocal.Enabled = false;
			this.pnlCdrLocal.Location = new System.Drawing.Point(43, 67);
			this.pnlCdrLocal.Name = "pnlCdrLocal";
			this.pnlCdrLocal.Size = new System.Drawing.Size(262, 32);
			this.pnlCdrLocal.TabIndex = 13;
			// 
			// tbCdrLocalDays
			// 
			this.tbCdrLocalDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tbCdrLocalDays.Location = new System.Drawing.Point(62, 5);
			this.tbCdrLocalDays.Name = "tbCdrLocalDays";
			this.tbCdrLocalDays.Size = new System.Drawing.Size(51, 20);
			this.tbCdrLocalDays.TabIndex = 5;
			this.tbCdrLocalDays.TextChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(-1, 8);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(31, 13);
			this.label32.TabIndex = 3;
			this.label32.Text = "Days";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(119, 8);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(126, 13);
			this.label29.TabIndex = 3;
			this.label29.Text = "<1-365>  Number of days";
			// 
			// ckCdrLocal
			// 
			this.ckCdrLocal.AutoSize = true;
			this.ckCdrLocal.Location = new System.Drawing.Point(26, 49);
			this.ckCdrLocal.Name = "ckCdrLocal";
			this.ckCdrLocal.Size = new System.Drawing.Size(111, 17);
			this.ckCdrLocal.TabIndex = 12;
			this.ckCdrLocal.Text = "CDR local logging";
			this.ckCdrLocal.UseVisualStyleBackColor = true;
			this.ckCdrLocal.CheckedChanged += new System.EventHandler(this.ckCdrLocal_CheckedChanged);
			// 
			// ckCdrRadius
			// 
			this.ckCdrRadius.AutoSize = true;
			this.ckCdrRadius.Location = new System.Drawing.Point(26, 26);
			this.ckCdrRadius.Name = "ckCdrRadius";
			this.ckCdrRadius.Size = new System.Drawing.Size(117, 17);
			this.ckCdrRadius.TabIndex = 12;
			this.ckCdrRadius.Text = "CDR over RADIUS";
			this.ckCdrRadius.UseVisualStyleBackColor = true;
			this.ckCdrRadius.CheckedChanged += new System.EventHandler(this.tbLdapPort_TextChanged);
			// 
			// SystemServiceFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.ckFtp);
			this.Controls.Add(this.ckSyslog);
			this.Controls.Add(this.ckDynDns);
			this.Controls.Add(this.ckNtp);
			this.Controls.Add(this.ckHttp);
			this.Controls.Add(this.ckTelnet);
			this.Controls.Add(this.ckSnmp);
			this.Controls.Add(this.gbSyslog);
			this.Controls.Add(this.gbDynDns);
			this.Controls.Add(this.gbNtp);
			this.Controls.Add(this.gbFtp);
			this.Controls.Add(this.gbHttp);
			this.Controls.Add(this.gbSnmp);
			this.Controls.Add(this.gbTelnet);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbLdap);
			this.Name = "SystemServiceFrm";
			this.Size = new System.Drawing.Size(684, 625);
			this.Controls.SetChildIndex(this.gbLdap, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.gbTelnet, 0);
			this.Controls.SetChildIndex(this.gbSnmp, 0);
			this.Controls.SetChildIndex(this.gbHttp, 0);
			this.Controls.SetChildIndex(this.gbFtp, 0);
			this.Controls.SetChildIndex(this.gbNtp, 0);
			this.Controls.SetChildIndex(this.gbDynDns, 0);
			this.Controls.SetChildIndex(this.gbSyslog, 0);
			this.Controls.SetChildIndex(this.ckSnmp, 0);
			this.Controls.SetChildIndex(this.ckTelnet, 0);
			this.Controls.SetChildIndex(this.ckHttp, 0);
			this.Controls.SetChildIndex(this.ckNtp, 0);
			this.Controls.SetChildIndex(this.ckDynDns, 0);
			this.Controls.SetChildIndex(this.ckSyslog, 0);
			this.Controls.SetChildIndex(this.ckFtp, 0);
			this.Controls.SetChildIndex(this.btnApply, 0);
			this.gbHttp.ResumeLayout(false);
			this.gbHttp.PerformLayout();
			this.gbLdap.ResumeLayout(false);
			this.gbLdap.PerformLayout();
			this.gbTelnet.ResumeLayout(false);
			this.gbTelnet.PerformLayout();
			this.gbFtp.ResumeLayout(false);
			this.gbFtp.PerformLayout();
			this.gbNtp.ResumeLayout(false);
			this.gbNtp.PerformLayout();
			this.gbSyslog.ResumeLayout(false);
			this.gbSyslog.PerformLayout();
			this.gbDynDns.ResumeLayout(false);
			this.gbDynDns.PerformLayout();
			this.gbSnmp.ResumeLayout(false);
			this.gbSnmp.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.pnlCdrLocal.ResumeLayout(false);
			this.pnlCdrLocal.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Interface prefix used in the "in &lt;prefix&gt; 0/0" command when DynDNS is switched on
		/// or off. It starts as "fa" and changes only when the ethernet-name reply arrives, so an
		/// apply made before that reply uses "fa".
		/// </summary>
		string m_sIfName = "fa";
		
		/// <summary>
		/// Expects oServerNode.DS to be a DServer whose connector has a default connection. Any
		/// exception here, including a failed cast, is only written to the debug log, and the form
		/// keeps its designer defaults.
		/// </summary>
		public SystemServiceFrm(weltedex.share.MenuNode oServerNode)
		{
			InitializeComponent();
			// Must be stored before the subscription and loadServiceInfo, because both reach the
			// connection through this node.
			m_oServerNode = oServerNode;

			this.Text = "Service";
			try {
				// The combo has to be filled before any syslog reply arrives, so that
				// parseSyslogInfo has entries to match the device level against.
				initCombo();

				// Each group box's enabled state has to follow its checkbox before the device
				// values come in. The checkbox events fired later while parsing keep the two in
				// step.
				ckLdap_CheckedChanged(ckDynDns, null);
				ckLdap_CheckedChanged(ckFtp, null);
				ckLdap_CheckedChanged(ckHttp, null);
				ckLdap_CheckedChanged(ckNtp, null);
				ckLdap_CheckedChanged(ckSnmp, null);
				ckLdap_CheckedChanged(ckSyslog, null);
				// Each of these calls also sets btnApply.Enabled to true, so Apply starts out
				// enabled before any reply comes in.
				ckLdap_CheckedChanged(ckTelnet, null);

				( (weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection ).OnSscpReceived += new SscpReceivedHandler( CmDefSscpConnection_OnSscpReceived );
				// Only queues the queries. The fields are filled in later by OnSscpReceived, one
				// reply at a time and in any order.
				loadServiceInfo();

			} catch (Exception ex) {
				// Unlike loadServiceInfo, this path shows no message box, so a failed setup is
				// visible only in the debug log.
				Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Ids 0 to 7 are added in order, so each item's index equals its id. parseSyslogInfo
		/// matches the device level by id text, and btnApply_Click sends the id of the selected
		/// item. Clearing first keeps a repeated call from duplicating entries.
		/// </summary>
		private void initCombo()
		{
			cbLogLevel.Items.Clear();
			cbLogLevel.Items.Add( new weltedex.share.ListObject(0, "emergency") );
			cbLogLevel.Items.Add( new weltedex.share.ListObject(1, "alert") );
			cbLogLevel.Items.Add( new weltedex.share.ListObject(2, "critical") );
			cbLogLevel.Items.Add( new weltedex.share.ListObject(3, "error") );
			cbLogLevel.Items.Add( new weltedex.share.ListObject(4, "warning") );
			cbLogLevel.Items.Add( new weltedex.share.ListObject(5, "notice") );
			cbLogLevel.Items.Add( new weltedex.share.ListObject(6, "informational") );
			cbLogLevel.Items.Add( new weltedex.share.ListObject(7, "debug") );
			// Index 3 selects "error" until the syslog reply sets the device's real level.
			cbLogLevel.SelectedIndex = 3; // error
		}

		/// <summary>
		/// beginSendCli returns without waiting for the device, so this method only queues ten
		/// queries. Each reply is recognised later in OnSscpReceived by the command text it
		/// carries.
		/// </summary>
		private void loadServiceInfo()
		{
			try {
				//
				//  Begin get interface information
				//
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show interface ethernet-name");

				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show application service ftp");
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show application service http");
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show application service ldap");
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show application service ntp");
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show application service snmp");
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show application service telnet");
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show application service syslog");
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show application service ddns");
				((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli("show call-manager cdr xml");
			}
			catch (Exception ex) {
				// An exception from any send also skips all the queries after it in the list, so
				// some fields may keep their designer defaults.
				Debug.println(ex.ToString());
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Has the same parameters as SscpReceivedHandler, so it can be attached to OnSscpReceived
		/// and can pass the arguments through unchanged.
		/// </summary>
		private void CmDefSscpConnection_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			// The calling thread is not the thread that the form was created on.
			if (this.InvokeRequired) {
				// Replies can arrive on a connection thread, so they are marshalled to the UI
				// thread before any control is touched.
				SscpReceivedHandler d = new SscpReceivedHandler(OnSscpReceived);
				// BeginInvoke posts the call and returns at once, so the connection thread does
				// not wait for the form to update.
				this.BeginInvoke( d, new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp } );
			} else {
				OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
			}
		}

		/// <summary>
		/// The switch has a single case, so every command id other than 1700 is ignored. Any
		/// exception thrown while parsing, including a failed cast of arg, is caught at the end and
		/// only logged.
		/// </summary>
		private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			try {
				switch (nCommandId) {
					case 1700 : // CLI result
						SscpCliResult oResult = (SscpCliResult)arg;
						// This ends the wait cursor that btnApply_Click sets, for any CLI reply,
						// including error replies.
						this.Cursor = Cursors.Default;

						// Any non-zero result code shows the device's error text and stops
						// handling of that reply.
						if (oResult.ResultId != 0) {
							MessageBox.Show( this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
							return;
						}

						// Replies are told apart by the command text they answer. The specific
						// "show" checks must come before the loose keyword test below, because
						// "show application service http" also contains "http".
						if (oResult.Cli.IndexOf("show interface ethernet-name") != -1) { // show interface ethernet-name
							oResult.parseHtmlFormat();
							// If the first body value does not mention FastEthernet, including
							// when it is missing, the interface prefix is assumed to be "gi".
							if (oResult.BodyValues != null && oResult.BodyValues.Length >= 1 && oResult.BodyValues[0].IndexOf("FastEthernet") != -1) {
								m_sIfName = "fa";
							} else {
								m_sIfName = "gi";
							}
						} else if (oResult.Cli.IndexOf("show application service ftp") != -1) { // show application service ftp
							parseFtpInfo(oResult);
						} else if (oResult.Cli.IndexOf("show application service http") != -1) { // show application service http
							parseHttpInfo(oResult);
						} else if (oResult.Cli.IndexOf("show application service ldap") != -1) { // show application service ldap
							parseLdapInfo(oResult);
						} else if (oResult.Cli.IndexOf("show application service ntp") != -1) { // show application service ntp
							parseNtpInfo(oResult);
						} else if (oResult.Cli.IndexOf("show application service snmp") != -1) { // show application service snmp
							parseSnmpInfo(oResult);
						} else if (oResult.Cli.IndexOf("show application service telnet") != -1) { // show application service telnet
							parseTelnetInfo(oResult);
						} else if (oResult.Cli.IndexOf("show application service syslog") != -1) { // show application service syslog
							parseSyslogInfo(oResult);
						} else if (oResult.Cli.IndexOf("show application service ddns") != -1) { // show application service ddns
							parseDynDnsInfo(oResult);
						} else if (oResult.Cli.IndexOf("show call-manager cdr xml") != -1) { // show call-manager cdr xml
							parseCdrInfo(oResult);
						} else if (oResult.Cli.IndexOf("telnet") != -1
							|| oResult.Cli.IndexOf("http") != -1
							|| oResult.Cli.IndexOf("ftp") != -1
							|| oResult.Cli.IndexOf("logging") != -1
							|| oResult.Cli.IndexOf("snmp") != -1
							|| oResult.Cli.IndexOf("ldap") != -1
							|| oResult.Cli.IndexOf("ntpdate") != -1
							|| oResult.Cli.IndexOf("dyndns") != -1
							) {
							// A reply to an apply batch that starts with "Building" counts as a
							// successful write, so the change flags are reset and Apply is
							// disabled. Any other non-empty text is shown as an error.
							if (oResult.ResultText.StartsWith("Building")) {
								weltedex.comm.Common.resetChangedControls(this);
								btnApply.Enabled = false;
							} else if (oResult.ResultText.CompareTo("") != 0) {
								MessageBox.Show( this, oResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
							}
						}
						// A reply whose command text matches no branch gets no handling here
						// beyond the cursor reset.
						break;
				}
			} catch (Exception ex) {
				Debug.println( ex.ToString() );
			}
		}

		/// <summary>
		/// Expects the values in this order: state, control port, data port. The state counts as on
		/// only when it equals "enable" ignoring case; any other text unchecks the box.
		/// </summary>
		private void parseFtpInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			oResult.parseHtmlFormat();
			// FTP, SNMP, telnet, NTP, syslog and DynDNS require an exact value count and leave the
			// form untouched if it differs. HTTP and LDAP accept extra values.
			if (oResult.BodyValues == null || oResult.BodyValues.Length != 3) {
				Debug.println("CLI result format error! : " + oResult.ToString());
				return;
			}

			if (oResult.BodyValues[0].ToLower().CompareTo("enable") == 0) {
				ckFtp.Checked = true;
			} else {
				ckFtp.Checked = false;
			}
			tbFtpCtrlPort.Text = oResult.BodyValues[1];
			tbFtpDataPort.Text = oResult.BodyValues[2];
		}

		/// <summary>
		/// Expects state, port and auth mode. HTTP auth is turned on only when the third value
		/// equals "auth" ignoring case, and any values after the third are ignored.
		/// </summary>
		private void parseHttpInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			oResult.parseHtmlFormat();
			if (oResult.BodyValues == null || oResult.BodyValues.Length<3) {
				Debug.println("CLI result format error! : " + oResult.ToString());
				return;
			}

			if (oResult.BodyValues[0].ToLower().CompareTo("enable") == 0) {
				ckHttp.Checked = true;
			} else {
				ckHttp.Checked = false;
			}
			tbHttpPort.Text = oResult.BodyValues[1];
			if (oResult.BodyValues[2].ToLower().CompareTo("auth") == 0) {
				ckHttpAuth.Checked = true;
			} else {
				ckHttpAuth.Checked = false;
			}
		}

		/// <summary>
		/// Needs at least state and port. The user id and password are filled only when a third or
		/// fourth value exists, so a shorter reply leaves those fields as they were.
		/// </summary>
		private void parseLdapInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			oResult.parseHtmlFormat();
			if (oResult.BodyValues == null || oResult.BodyValues.Length<2) {
				Debug.println("CLI result format error! : " + oResult.ToString());
				return;
			}

			// Value 0 is not used for LDAP, since the form has no LDAP on/off checkbox.
			tbLdapPort.Text = oResult.BodyValues[1];
			if (oResult.BodyValues.Length >2) {
				String sRootDn = oResult.BodyValues[2];
				// Only the value of the first RDN is shown, matching the "cn=" form that the apply
				// step writes back.
				tbLdapUserId.Text = weltedex.comm.Common.GetRdnValue(sRootDn);
			}
			if (oResult.BodyValues.Length > 3) {
				tbLdapPwd.Text = oResult.BodyValues[3];
			}
		}

		/// <summary>
		/// Expects exactly two values, state and port, in that order.
		/// </summary>
		private void parseSnmpInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			oResult.parseHtmlFormat();
			if (oResult.BodyValues == null || oResult.BodyValues.Length != 2) {
				Debug.println("CLI result format error! : " + oResult.ToString());
				return;
			}

			if (oResult.BodyValues[0].ToLower().CompareTo("enable") == 0) {
				ckSnmp.Checked = true;
			} else {
				ckSnmp.Checked = false;
			}
			tbSnmpPort.Text = oResult.BodyValues[1];
		}

		/// <summary>
		/// Same layout as SNMP: exactly two values, the state and then the telnet port.
		/// </summary>
		private void parseTelnetInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			oResult.parseHtmlFormat();
			if (oResult.BodyValues == null || oResult.BodyValues.Length != 2) {
				Debug.println("CLI result format error! : " + oResult.ToString());
				return;
			}

			if (oResult.BodyValues[0].ToLower().CompareTo("enable") == 0) {
				ckTelnet.Checked = true;
			} else {
				ckTelnet.Checked = false;
			}
			tbTelnetPort.Text = oResult.BodyValues[1];
		}

		/// <summary>
		/// The single values give the state and the resync interval, while the server addresses
		/// come from the row table. The row table is read before the format check but is used only
		/// after it passes.
		/// </summary>
		private void parseNtpInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			oResult.parseHtmlFormat();
			ArrayList oRowList = oResult.BodyMultiValue;
			if (oResult.BodyValues == null || oResult.BodyValues.Length != 2) {
				Debug.println("CLI result format error! : " + oResult.ToString());
				return;
			}

			if (oResult.BodyValues[0].ToLower().CompareTo("enable") == 0) {
				ckNtp.Checked = true;
			} else {
				ckNtp.Checked = false;
			}
			tbNtpInterval.Text = oResult.BodyValues[1];
			// Row 0 is skipped, and only rows 1 and 2 with exactly two cells are used. The server
			// is the second cell.
			for(int nRowIdx=1; nRowIdx < oRowList.Count; nRowIdx++) {
				string[] sRowValues = (string[])oRowList[nRowIdx];
				if (nRowIdx == 1 && sRowValues.Length == 2) {
					tbPrimaryNtp.Text = sRowValues[1];
				} else if (nRowIdx == 2 && sRowValues.Length == 2) {
					tbSecondaryNtp.Text = sRowValues[1];
				}
			}
		}

		/// <summary>
		/// The single values hold the state and the numeric level id. Rows 1 and 2 of the
		/// multi-value table hold the log hosts.
		/// </summary>
		private void parseSyslogInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			oResult.parseHtmlFormat();
			ArrayList oRowList = oResult.BodyMultiValue;
			if (oResult.BodyValues == null || oResult.BodyValues.Length != 2) {
				Debug.println("CLI result format error! : " + oResult.ToString());
				return;
			}

			if (oResult.BodyValues[0].ToLower().CompareTo("enable") == 0) {
				ckSyslog.Checked = true;
			} else {
				ckSyslog.Checked = false;
			}
			// Worked example: a reply level of "4" matches the item whose GetId() is 4, so index
			// 4, "warning", is selected.
			for(int i=0; i<cbLogLevel.Items.Count; i++) {
				weltedex.share.ListObject oLog = (weltedex.share.ListObject)cbLogLevel.Items[i];
				// The device level is matched by its numeric id as text; if no entry matches, the
				// previous selection stays.
				if (oLog.GetId().ToString().CompareTo(oResult.BodyValues[1]) == 0) {
					cbLogLevel.SelectedIndex = i;
					break;
				}
			}

			for(int nRowIdx=1; nRowIdx < oRowList.Count; nRowIdx++) {
				string[] sRowValues = (string[])oRowList[nRowIdx];
				if (nRowIdx == 1 && sRowValues.Length == 2) {
					// Unlike NTP, syslog rows hold the server in cell 0 and the port in cell 1.
					tbPrimaryLogServer.Text = sRowValues[0];
					tbPrimaryLogPort.Text = sRowValues[1];
				} else if (nRowIdx == 2 && sRowValues.Length == 2) {
					tbSecondaryLogServer.Text = sRowValues[0];
					tbSecondaryLogPort.Text = sRowValues[1];
				}
			}
		}

		/// <summary>
		/// Expects exactly six values in this order: state, server, host name, user name, password
		/// and lifetime. Each text value is copied unchanged into its field.
		/// </summary>
		private void parseDynDnsInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			oResult.parseHtmlFormat();
			if (oResult.BodyValues == null || oResult.BodyValues.Length != 6) {
				Debug.println("CLI result format error! : " + oResult.ToString());
				return;
			}

			if (oResult.BodyValues[0].ToLower().CompareTo("enable") == 0) {
				ckDynDns.Checked = true;
			} else {
				ckDynDns.Checked = false;
			}
			tbDynDnsServer.Text = oResult.BodyValues[1];
			tbDynDnsHostName.Text = oResult.BodyValues[2];
			tbDynDnsUserName.Text = oResult.BodyValues[3];
			tbDynDnsPassword.Text = oResult.BodyValues[4];
			tbDynDnsLifeTime.Text = oResult.BodyValues[5];
		}

		/// <summary>
		/// Unlike the other parsers, this one reads ResultText as XML and does not call
		/// parseHtmlFormat. Only the first local-cdr and the first radius-cdr element are read. A
		/// missing element leaves its controls unchanged. A malformed document throws from LoadXml
		/// and is only logged.
		/// </summary>
		private void parseCdrInfo(weltedex.sscp.manager.SscpCliResult oResult)
		{
			try {
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				// With the resolver cleared, no external entities or DTDs in the device reply are
				// fetched.
				doc.XmlResolver = null;
				doc.LoadXml(oResult.ResultText);
				System.Xml.XmlNodeList n = doc.GetElementsByTagName("local-cdr");
				if (n != null && n.Count > 0) {
					System.Xml.XmlNode root = n.Item(0);
					for(int i=0; i<root.ChildNodes.Count; i++) {
						System.Xml.XmlNode nChild = root.ChildNodes[i];
						// Child elements other than enable and days are skipped.
						switch(nChild.Name) {
							case "enable":
								// Only the text "1" turns the checkbox on; any other value leaves
								// it off.
								ckCdrLocal.Checked = false;
								if (nChild.InnerText.CompareTo("1") == 0) {
									ckCdrLocal.Checked = true;
								}
								break;
							case "days":
								// The days text is copied unchanged; the 1-365 range is checked
								// only when applying.
								tbCdrLocalDays.Text = nChild.InnerText;
								break;
						}
					}
				}
				n = doc.GetElementsByTagName("radius-cdr");
				if (n != null && n.Count > 0) {
					System.Xml.XmlNode root = n.Item(0);
					for(int i=0; i<root.ChildNodes.Count; i++) {
						System.Xml.XmlNode nChild = root.ChildNodes[i];
						// In radius-cdr only the enable child is read, with the same "1"-only rule
						// as local CDR.
						if (nChild.Name.CompareTo("enable") == 0) {
							ckCdrRadius.Checked = false;
							if (nChild.InnerText.CompareTo("1") == 0) {
								ckCdrRadius.Checked = true;
							}
						}
					}
				}
			} catch (Exception ex) {
				Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Matches the sender against each service checkbox to find its group box. The sender type
		/// test lets the constructor call this with a null EventArgs.
		/// </summary>
		private void ckLdap_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is weltedex.share.control.CCheckBox) {
				if( ((weltedex.share.control.CCheckBox)sender).Equals( ckDynDns ) ) {
					gbDynDns.Enabled = ckDynDns.Checked;
				} else if( ((weltedex.share.control.CCheckBox)sender).Equals( ckFtp ) ) {
					gbFtp.Enabled = ckFtp.Checked;
				} else if( ((weltedex.share.control.CCheckBox)sender).Equals( ckHttp ) ) {
					gbHttp.Enabled = ckHttp.Checked;
				} else if( ((weltedex.share.control.CCheckBox)sender).Equals( ckNtp ) ) {
					gbNtp.Enabled = ckNtp.Checked;
				} else if( ((weltedex.share.control.CCheckBox)sender).Equals( ckSnmp ) ) {
					gbSnmp.Enabled = ckSnmp.Checked;
				} else if( ((weltedex.share.control.CCheckBox)sender).Equals( ckSyslog ) ) {
					gbSyslog.Enabled = ckSyslog.Checked;
				} else if( ((weltedex.share.control.CCheckBox)sender).Equals( ckTelnet ) ) {
					gbTelnet.Enabled = ckTelnet.Checked;
				}
			}
			// The same handler serves every service checkbox and the HTTP auth checkbox. Any
			// toggle re-enables Apply, even when the sender matches none of the branches.
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Checks the fields in a fixed order and stops at the first failure, focusing that field
		/// and showing a warning. It returns true only when every rule passes. Fields that belong
		/// to unchecked services are skipped. An empty value gets its own message before the
		/// numeric test. CDR days is the only field given a numeric range here.
		/// </summary>
		private bool isValide()
		{
			// The LDAP fields are checked whether or not anything else is enabled, so an empty
			// LDAP user id or password blocks every apply.
			if ( tbLdapPort.Text.Length == 0 ) {
				tbLdapPort.Focus();
				MessageBox.Show( this, "Please enter to LDAP port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ! weltedex.comm.Common.IsNumeric( tbLdapPort.Text ) ) {
				tbLdapPort.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a LDAP port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( tbLdapUserId.Text.Length == 0 ) {
				tbLdapUserId.Focus();
				MessageBox.Show( this, "Please enter to LDAP user id.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( tbLdapPwd.Text.Length == 0 ) {
				tbLdapPwd.Focus();
				MessageBox.Show( this, "Please enter to LDAP user password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			// Telnet, HTTP and SNMP each need a non-empty numeric port, but only while their
			// checkbox is on.
			if ( ckTelnet.Checked && tbTelnetPort.Text.Length == 0 ) {
				tbTelnetPort.Focus();
				MessageBox.Show( this, "Please enter to TELNET port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckTelnet.Checked && !weltedex.comm.Common.IsNumeric( tbTelnetPort.Text ) ) {
				tbTelnetPort.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a TELNET port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			if ( ckHttp.Checked && tbHttpPort.Text.Length == 0 ) {
				tbHttpPort.Focus();
				MessageBox.Show( this, "Please enter to HTTP port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckHttp.Checked && !weltedex.comm.Common.IsNumeric( tbHttpPort.Text ) ) {
				tbHttpPort.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a HTTP port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			if ( ckFtp.Checked && tbFtpCtrlPort.Text.Length == 0 ) {
				tbFtpCtrlPort.Focus();
				MessageBox.Show( this, "Please enter to FTP control port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckFtp.Checked && !weltedex.comm.Common.IsNumeric( tbFtpCtrlPort.Text ) ) {
				tbFtpCtrlPort.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a FTP control port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			// An empty FTP data port is allowed through here, but the port command then sends it
			// as an empty value.
			if ( ckFtp.Checked && tbFtpDataPort.Text.Length > 0 && !weltedex.comm.Common.IsNumeric( tbFtpDataPort.Text ) ) {
				tbFtpDataPort.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a FTP data port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			if ( ckSnmp.Checked && tbSnmpPort.Text.Length == 0 ) {
				tbSnmpPort.Focus();
				MessageBox.Show( this, "Please enter to SNMP port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckSnmp.Checked && !weltedex.comm.Common.IsNumeric( tbSnmpPort.Text ) ) {
				tbSnmpPort.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a SNMP port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			if ( ckCdrLocal.Checked && tbCdrLocalDays.Text.Length == 0 ) {
				tbCdrLocalDays.Focus();
				MessageBox.Show( this, "Please enter to CDR days value.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckCdrLocal.Checked && !weltedex.comm.Common.IsNumeric( tbCdrLocalDays.Text ) ) {
				tbCdrLocalDays.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a CDR days!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			// The parse here cannot fail, because the numeric check above has already passed for
			// the same checked state.
			if ( ckCdrLocal.Checked && (int.Parse(tbCdrLocalDays.Text)<1 || int.Parse(tbCdrLocalDays.Text)>365) ) {
				tbCdrLocalDays.Focus();
				MessageBox.Show( this, "Invalid CDR local days value! (1-365)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			if ( ckNtp.Checked && tbNtpInterval.Text.Length == 0 ) {
				tbNtpInterval.Focus();
				MessageBox.Show( this, "Please enter to NTP interval.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckNtp.Checked && !weltedex.comm.Common.IsNumeric( tbNtpInterval.Text ) ) {
				tbNtpInterval.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a NTP interval!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			// A syslog port is checked only when its server is filled in, because an empty server
			// means that host is removed.
			if ( ckSyslog.Checked && tbPrimaryLogServer.Text.Length > 0 && tbPrimaryLogPort.Text.Length == 0 ) {
				tbPrimaryLogPort.Focus();
				MessageBox.Show( this, "Please enter to syslog prmiary port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckSyslog.Checked && tbPrimaryLogServer.Text.Length > 0 && !weltedex.comm.Common.IsNumeric( tbPrimaryLogPort.Text ) ) {
				tbPrimaryLogPort.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a syslog primary port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckSyslog.Checked && tbSecondaryLogServer.Text.Length > 0 && tbSecondaryLogPort.Text.Length == 0 ) {
				tbSecondaryLogPort.Focus();
				MessageBox.Show( this, "Please enter to syslog secondary port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckSyslog.Checked && tbSecondaryLogServer.Text.Length > 0 && !weltedex.comm.Common.IsNumeric( tbSecondaryLogPort.Text ) ) {
				tbSecondaryLogPort.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a syslog secondary port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			// An empty lifetime is allowed; the apply step turns it into "no domain-lifetime".
			if ( ckDynDns.Checked && tbDynDnsLifeTime.Text.Length != 0 && !weltedex.comm.Common.IsNumeric( tbDynDnsLifeTime.Text ) ) {
				tbDynDnsLifeTime.Focus();
				MessageBox.Show( this, "Only a numeric value permitted in a DynDNS life time!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			// With DynDNS on, the server, host name, user name and password must all be filled in;
			// only the lifetime may be left empty.
			if ( ckDynDns.Checked && tbDynDnsServer.Text.Length == 0 ) {
				tbDynDnsServer.Focus();
				MessageBox.Show( this, "Please enter to DynDNS servername.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckDynDns.Checked && tbDynDnsHostName.Text.Length == 0 ) {
				tbDynDnsHostName.Focus();
				MessageBox.Show( this, "Please enter to DynDNS hostname.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckDynDns.Checked && tbDynDnsUserName.Text.Length == 0 ) {
				tbDynDnsUserName.Focus();
				MessageBox.Show( this, "Please enter to DynDNS username.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( ckDynDns.Checked && tbDynDnsPassword.Text.Length == 0 ) {
				tbDynDnsPassword.Focus();
				MessageBox.Show( this, "Please enter to DynDNS password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Steps in order: validate, stop if nothing changed, build the command list, update the
		/// directory entries, then, for an LDAP port change, restart LDAP, send the batch and
		/// reboot. Otherwise the batch is simply sent. Each feature adds lines only for the
		/// controls whose isChanged is true.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			// Holds the IsValidIPAddress result, which decides between the "ip" and "ipv6" forms
			// for log hosts and NTP servers.
			int nRet;
			if ( ! isValide() ) {
				return;
			}
			// If nothing changed since the last successful load or apply, Apply is just disabled
			// and no commands are sent.
			if ( ! weltedex.comm.Common.isChangedControl(this) ) {
				btnApply.Enabled = false;
				return;
			}

			// The wait cursor stays until OnSscpReceived handles a CLI reply, or until the cancel
			// or error path below resets it.
			this.Cursor = Cursors.WaitCursor;

			ArrayList oCliList = new ArrayList();
			// Every command batch starts in configuration mode; the feature blocks below that
			// enter a sub-mode each end with "exit" so the next block starts from the top level
			// again.
			oCliList.Add("con t");
			// The on or off line is sent only when the checkbox itself changed, and the port line
			// is separate. Enabling telnet and changing the port to 2323 therefore adds "telnet
			// server" and "telnet port 2323".
			if (ckTelnet.isChanged()) {
				if (ckTelnet.Checked) {
					oCliList.Add("telnet server");
				} else {
					oCliList.Add("no telnet server");
				}
			}
			if (tbTelnetPort.isChanged()) {
				oCliList.Add("telnet port " + tbTelnetPort.Text);
			}

			if (ckHttp.isChanged()) {
				if (ckHttp.Checked) {
					oCliList.Add("http server");
				} else {
					oCliList.Add("no http server");
				}
			}
			if (tbHttpPort.isChanged()) {
				oCliList.Add("http port " + tbHttpPort.Text);
			}
			if (ckHttpAuth.isChanged()) {
				if (ckHttpAuth.Checked) {
					oCliList.Add("http auth");
				} else {
					oCliList.Add("no http auth");
				}
			}

			if (ckFtp.isChanged()) {
				if (ckFtp.Checked) {
					oCliList.Add("ftp server");
				} else {
					oCliList.Add("no ftp server");
				}
			}
			// Both FTP ports go into one command when either one changes. Worked example: 21 and
			// 20 give "ftp port control 21 data 20".
			if (tbFtpCtrlPort.isChanged() || tbFtpDataPort.isChanged()) {
				oCliList.Add("ftp port control " + tbFtpCtrlPort.Text + " data " + tbFtpDataPort.Text);
			}

			if (ckSnmp.isChanged()) {
				if (ckSnmp.Checked) {
					oCliList.Add("snmp server");
				} else {
					oCliList.Add("no snmp server");
				}
			}
			if (tbSnmpPort.isChanged()) {
				oCliList.Add("snmp port " + tbSnmpPort.Text);
			}

			//
			// Syslog
			//
			if (ckSyslog.isChanged()) {
				if (ckSyslog.Checked) {
					oCliList.Add("logging on");
				} else {
					oCliList.Add("no logging on");
				}
			}
			// The selected item's id is sent, not its name. Worked example: "warning" gives
			// "logging event 4".
			if (cbLogLevel.isChanged()) {
				weltedex.share.ListObject oLog = (weltedex.share.ListObject)cbLogLevel.SelectedItem;
				oCliList.Add("logging event " + oLog.GetId());
			}
			if (tbPrimaryLogServer.isChanged() || tbPrimaryLogPort.isChanged() || tbSecondaryLogServer.isChanged() || tbSecondaryLogPort.isChanged()) {
				// Both log hosts are cleared and written again whenever any one of the four fields
				// changes, so a single edit can never leave a stale second host behind. An empty
				// server field simply drops that host.
				oCliList.Add("no logging host ser");
				if (tbPrimaryLogServer.Text.Length > 0) {
					// Anything that is not reported as IPv4, including a host name, is sent with
					// the ipv6 keyword.
					nRet = weltedex.comm.Common.IsValidIPAddress( tbPrimaryLogServer.Text );
					// Worked example: an IPv4 primary server A.B.C.D with port 514 gives "logging
					// host ser ip A.B.C.D 514".
					if (nRet == comm.Common.IP_IPv4) {
						oCliList.Add("logging host ser ip " + tbPrimaryLogServer.Text + " " + tbPrimaryLogPort.Text);
					} else {
						oCliList.Add("logging host ser ipv6 " + tbPrimaryLogServer.Text + " " + tbPrimaryLogPort.Text);
					}
				}
				if (tbSecondaryLogServer.Text.Length > 0) {
					nRet = weltedex.comm.Common.IsValidIPAddress( tbSecondaryLogServer.Text );
					if (nRet == comm.Common.IP_IPv4) {
						oCliList.Add("logging host ser ip " + tbSecondaryLogServer.Text + " " + tbSecondaryLogPort.Text);
					} else {
						oCliList.Add("logging host ser ipv6 " + tbSecondaryLogServer.Text + " " + tbSecondaryLogPort.Text);
					}
				}
			}

			// The block is entered if any of the three LDAP fields changed, and inside it each
			// line is added only for its own field.
			if (tbLdapPort.isChanged() || tbLdapPwd.isChanged() || tbLdapUserId.isChanged()) {
				oCliList.Add("ldap");
				if (tbLdapUserId.isChanged()) {
					// Only the user id is taken from the form; the rest of the root DN is fixed
					// text.
					oCliList.Add("rootdn cn=" + tbLdapUserId.Text + ",dc=example,dc=com");
				}
				if (tbLdapPwd.isChanged()) {
					oCliList.Add("rootpw " + tbLdapPwd.Text);
				}
				if (tbLdapPort.isChanged()) {
					// A port change also moves the local LDAP client to the new port on the
					// loopback address.
					oCliList.Add("notification 5389");
					oCliList.Add("ldapclient");
					oCliList.Add("host 127.0.0.1 " + tbLdapPort.Text);
				}
				oCliList.Add("exit");
			}

			//
			// DynamicDNS.
			//
			bool bUsedDynDns = false;
			// bUsedDynDns records that "dyndns default" has already been added by this toggle.
			if (ckDynDns.isChanged()) {
				if (ckDynDns.Checked) {
					oCliList.Add("dyndns default");
					bUsedDynDns = true;
				} else {
					oCliList.Add("no dyndns");
				}
			}
			// The DynDNS sub-mode is entered whenever the service is enabled, so that field edits
			// have a context. bUsedDynDns stops the enter command from being sent twice when the
			// checkbox itself changed.
			if (ckDynDns.Checked) {
				if (!bUsedDynDns) {
					oCliList.Add("dyndns default");
				}
				if (tbDynDnsServer.isChanged()) {
					oCliList.Add("servername " + tbDynDnsServer.Text);
				}
				if (tbDynDnsHostName.isChanged()) {
					oCliList.Add("hostname " + tbDynDnsHostName.Text);
				}
				// The user name and password are always sent together, so a change to either one
				// resends both.
				if (tbDynDnsUserName.isChanged() || tbDynDnsPassword.isChanged()) {
					oCliList.Add("authentication username " + tbDynDnsUserName.Text + " password " + tbDynDnsPassword.Text);
				}
				// Worked example: clearing the lifetime adds "no domain-lifetime " with a trailing
				// space, and "27" adds "domain-lifetime 27". An unchanged lifetime adds nothing.
				if (tbDynDnsLifeTime.isChanged() && tbDynDnsLifeTime.Text.CompareTo("") == 0) {
					oCliList.Add("no domain-lifetime ");
				} else if (tbDynDnsLifeTime.isChanged() && tbDynDnsLifeTime.Text.CompareTo("") != 0) {
					oCliList.Add("domain-lifetime " + tbDynDnsLifeTime.Text);
				}
				oCliList.Add("exit");
			}
			// Turning DynDNS on or off also has to be applied on the first Ethernet interface.
			// m_sIfName picks the "fa" or "gi" prefix from the interface query made at load time.
			if (ckDynDns.isChanged()) {
				// Worked example: with m_sIfName "gi", this adds "in gi 0/0".
				oCliList.Add("in " + m_sIfName + " 0/0");
				if (ckDynDns.Checked) {
					oCliList.Add("ip dyndns default");
				} else {
					oCliList.Add("no ip dyndns");
				}
				oCliList.Add("exit");
			}

			//
			// NTP.
			//
			bool bUsedNtp = false;
			// bUsedNtp plays the same role for "script ntpdate default" that bUsedDynDns plays for
			// DynDNS.
			if (ckNtp.isChanged()) {
				if (ckNtp.Checked) {
					oCliList.Add("script ntpdate default");
					bUsedNtp = true;
				} else {
					oCliList.Add("no script ntpdate default");
				}
			}
			// The same pattern as DynDNS: the script sub-mode is entered once, and a server change
			// first clears both servers with "no server" and then adds back those that are not
			// empty.
			if (ckNtp.Checked) {
				if (!bUsedNtp) {
					oCliList.Add("script ntpdate default");
				}
				if (tbNtpInterval.isChanged()) {
					// The interval field is in hours, as the form's label says; the trailing 0 is
					// sent unchanged with it.
					oCliList.Add("resynchronize " + tbNtpInterval.Text + " 0");
				}
				if (tbPrimaryNtp.isChanged() || tbSecondaryNtp.isChanged()) {
					oCliList.Add("no server");
					if (tbPrimaryNtp.Text.CompareTo("") != 0) {
						nRet = weltedex.comm.Common.IsValidIPAddress( tbPrimaryNtp.Text );
						if (nRet == comm.Common.IP_IPv4) {
							oCliList.Add("server ip " + tbPrimaryNtp.Text);
						} else {
							oCliList.Add("server ipv6 " + tbPrimaryNtp.Text);
						}
					}
					if (tbSecondaryNtp.Text.CompareTo("") != 0) {
						nRet = weltedex.comm.Common.IsValidIPAddress( tbSecondaryNtp.Text );
						if (nRet == comm.Common.IP_IPv4) {
							oCliList.Add("server ip " + tbSecondaryNtp.Text);
						} else {
							oCliList.Add("server ipv6 " + tbSecondaryNtp.Text);
						}
					}
				}
				oCliList.Add("exit");
			}

			//
			// CDR.
			//
			if (ckCdrRadius.isChanged()) {
				if (ckCdrRadius.Checked) {
					oCliList.Add("call-manager cdr radius on");
				} else {
					oCliList.Add("no call-manager cdr radius on");
				}
			}
			if (ckCdrLocal.isChanged()) {
				if (ckCdrLocal.Checked) {
					oCliList.Add("call-manager cdr local on");
				} else {
					oCliList.Add("no call-manager cdr local on");
				}
			}
			// While local CDR is on, isValide rejects an empty days field, so the "no ... days"
			// form is reached only with local logging off.
			if (tbCdrLocalDays.isChanged()) {
				if (tbCdrLocalDays.Text.Length == 0) {
					oCliList.Add("no call-manager cdr local days");
				} else {
					oCliList.Add("call-manager cdr local days " + tbCdrLocalDays.Text);
				}
			}

			// "end" leaves configuration mode, and "write" then saves the result.
			oCliList.Add("end");
			oCliList.Add("write");
			// With an LDAP port change the directory entries are updated only once the reboot
			// prompt is accepted, before slapd is restarted on the new port.
			if ( ! tbLdapPort.isChanged() ) {
				// This runs before any command is sent, so the directory entries get the new
				// values even if a later send fails.
				updateConnectionInfo();
			}

			try {
				// for LDAP port changed..
				if (tbLdapPort.isChanged()) {
					// Cancelling resets the cursor and returns before anything is sent. Since
					// updateConnectionInfo was skipped above for a port change, the directory
					// entries also stay unchanged.
					if (MessageBox.Show( this, "Do you want to reboot system to apply the changes?", "Apply", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.OK) {
						updateConnectionInfo();
						// If there is no default connection, the LDAP restart is skipped. The main
						// batch send below checks for null in the same way.
						if (((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection != null) {
							// The service is stopped first and checked before it is restarted on
							// the new port. If the stop check fails, the exception skips both the
							// main command list and the reboot.
							string[] arrCliList = new string[] { "con t", "ldap", "no notification", "no slapd" };
							((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli( arrCliList );
							if ( ! weltedex.comm.Common.isSlapdStopped( ((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection ) ) {
								throw( new Exception("LDAP stop(no slapd) faild!") );
							}
							// Worked example: a port of 10389 sends "slapd 10389" inside the ldap
							// sub-mode.
							string[] arrLdapList = new string[] { "con t", "ldap", "slapd " + tbLdapPort.Text };
							((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli( arrLdapList );
							if ( ! weltedex.comm.Common.isSlapdStarted( ((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection ) ) {
								throw( new Exception("LDAP start(slapd) faild!") );
							}
						}
					} else {
						this.Cursor = Cursors.Default;
						return;
					}
				}

				// All changes go out as one batch that opens with "con t" and closes with "end"
				// and "write", so the device saves the configuration in the same pass.
				if (((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection != null) {
					((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli( (string[])oCliList.ToArray( typeof(String) ) );
				}

				// System reboot for LDAP port changed..
				if (tbLdapPort.isChanged()) {
					// Sent after the main batch, which is only queued, so the batch is ordered
					// ahead of the reboot on the same connection. The application then exits
					// because the connection will drop.
					((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection.beginSendCli( "reboot" );
					MessageBox.Show( this, "System rebooting..\r\nShut down the SMM application before reconnect.", "Rebooting", MessageBoxButtons.OK, MessageBoxIcon.Information );
					// The application closes right after the user dismisses the reboot notice.
					comm.Common.Main.Exit();
				}
			} catch (Exception ex) {
				// Any failure in this block, including the two slapd checks, is shown to the user.
				// If it happened before the main batch was sent, none of the batch goes out.
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Shared change handler that only enables Apply. Deciding what actually changed is left to
		/// isChanged in btnApply_Click.
		/// </summary>
		private void tbLdapPort_TextChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Also sets btnApply.Enabled, because ckCdrLocal uses this handler instead of the shared
		/// one.
		/// </summary>
		private void ckCdrLocal_CheckedChanged(object sender, System.EventArgs e)
		{
			// The days field can be edited only while local CDR logging is on, but its value is
			// still sent whenever it changes.
			pnlCdrLocal.Enabled = ckCdrLocal.Checked;
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Copies the current HTTP, FTP and LDAP connection settings into the directory entries for
		/// this device through the node's Ldap client. There are two separate searches, one under
		/// PATH_DEVICES and one under PATH_GLOBAL, each in its own try, so a failure in the first
		/// still lets the second run. Every failure is only logged.
		/// </summary>
		private void updateConnectionInfo()
		{
			string sDeviceIp, sDn, sFilter;
			ArrayList oSearchResult;
			Hashtable oAttributes;

			// Only these four fields are stored in the directory entries, so nothing is rewritten
			// unless one of them changed; when one did, every stored value is rewritten from the
			// current text, changed or not.
			if ( tbHttpPort.isChanged() || ckHttpAuth.isChanged() || tbFtpCtrlPort.isChanged() || tbLdapPort.isChanged() ) {
				// The host string is placed unchanged into both search filters.
				sDeviceIp = ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host;

				// local structured device
				try {
					// Matches the device by either its IPv4 or IPv6 address attribute, because the
					// host string may be either form; only the first match is updated.
					sFilter = "(&(objectClass=apocDevice)(|(apatIpAddress=" + sDeviceIp + ")(apatIp6Address=" + sDeviceIp + "))(apatModelT=1))";
					oSearchResult = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory( sFilter, comm.Common.PATH_DEVICES );
					// With no match, nothing is written for the device entry.
					if ( oSearchResult.Count > 0 ) {
						weltedex.ldap.CLdapEntry oEntry = (ldap.CLdapEntry)oSearchResult[0];
						// If the entry has no apatProps, sProps stays empty and the new value
						// holds only the keys written below.
						string sProps = "";
						if ( oEntry.Attributes.ContainsKey( "apatProps" ) ) {
							string sPropsValue = ((ldap.CAttribute)oEntry.Attributes["apatProps"]).Value;
							weltedex.comm.CAttributeToken oToken = new weltedex.comm.CAttributeToken( sPropsValue );
							// These keys are stripped from the existing property string and then
							// appended again with current values, so each key appears once.
							// Example: "a=1&http.port=80" with port 8080 becomes
							// "a=1&http.port=8080&http.auth=FALSE&ftp.ctrl.port=21".
							string[] arrExclude = new string[] { "http.port", "http.auth", "ftp.ctrl.port" };
							sProps = oToken.GetExcludePropsText( arrExclude );
						}
						StringBuilder sbValue = new StringBuilder();
						// The separator is added only when other properties survived, so an entry
						// with no earlier properties does not start with "&".
						if ( sProps.Length > 0 ) {
							sbValue.Append("&");
						}
						sbValue.Append( "http.port=" ).Append( tbHttpPort.Text );
						if ( ckHttpAuth.Checked ) {
							sbValue.Append( "&http.auth=TRUE" );
						} else {
							sbValue.Append( "&http.auth=FALSE" );
						}
						sbValue.Append( "&ftp.ctrl.port=" ).Append( tbFtpCtrlPort.Text );
						oAttributes = new Hashtable();
						oAttributes.Add( "apatProps", new ldap.CAttribute( "apatProps", sProps + sbValue.ToString() ) );
						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( oEntry.getDn(), oAttributes );
						Debug.println("[ldap] local system connection info(apatProps) changed.. -> " + oEntry.getDn());
					}
				} catch ( Exception ex ) {
					Debug.println( ex.ToString() );
				}

				// global structured device
				try {
					// Unlike the device search, this matches only the IPv4 attribute and updates
					// every matching directory entry, not just the first.
					sFilter = "(&(objectClass=apocDirectory)(apatIpAddress=" + sDeviceIp + "))";
					oSearchResult = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory( sFilter, comm.Common.PATH_GLOBAL );
					for(int i=0; i<oSearchResult.Count; i++) {
						weltedex.ldap.CLdapEntry oEntry = (ldap.CLdapEntry)oSearchResult[i];
						string sProps = "";
						if ( oEntry.Attributes.ContainsKey( "apatProps" ) ) {
							string sPropsValue = ((ldap.CAttribute)oEntry.Attributes["apatProps"]).Value;
							weltedex.comm.CAttributeToken oToken = new weltedex.comm.CAttributeToken( sPropsValue );
							// The excluded key names differ from the ones written below only in
							// order; all four are removed and written again so none is duplicated.
							string[] arrExclude = new string[] { "dir.id", "dir.pwd", "ftp.port", "ctrl.port" };
							sProps = oToken.GetExcludePropsText( arrExclude );
						}
						StringBuilder sbValue = new StringBuilder();
						if ( sProps.Length > 0 ) {
							sbValue.Append("&");
						}
						// Worked example: surviving props "x=1", user "u1", password "p", HTTP
						// port 80 and FTP port 21 give
						// "x=1&dir.id=u1&dir.pwd=p&ctrl.port=80&ftp.port=21".
						sbValue.Append( "dir.id=" ).Append( tbLdapUserId.Text );
						sbValue.Append( "&dir.pwd=" ).Append( tbLdapPwd.Text );
						// The control port stored here is taken from the HTTP port field.
						sbValue.Append( "&ctrl.port=" ).Append( tbHttpPort.Text );
						sbValue.Append( "&ftp.port=" ).Append( tbFtpCtrlPort.Text );
						oAttributes = new Hashtable();
						// The directory port goes into its own attribute rather than into the
						// property string.
						oAttributes.Add( "apatDirPort", new ldap.CAttribute( "apatDirPort", tbLdapPort.Text ) ); // Ldap ctrl port
						oAttributes.Add( "apatProps", new ldap.CAttribute( "apatProps", sProps + sbValue.ToString() ) );
						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( oEntry.getDn(), oAttributes );
						Debug.println("[ldap] local system connection info(apatProps) changed.. -> " + oEntry.getDn());
					}
				} catch ( Exception ex ) {
					Debug.println( ex.ToString() );
				}

			}
		}

	}
}
