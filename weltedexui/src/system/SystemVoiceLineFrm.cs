/*
 * Shows and edits a device's voice settings: line ports, E1 trunks, digit map entries, fax
 * options, SIP servers and the VoIP interface. The constructor subscribes to the device
 * connection's receive event and then queues a series of "show" CLI commands through
 * loadVoiceLine. Each reply is moved onto the UI thread and routed by OnSscpReceived to an XML
 * parser that fills a list or a group of controls. The parsers also set shared fields (interface
 * prefix, ports per slot, default VoIP tag) that later tag math and Apply depend on. Editable
 * controls turn on Apply, which sends one or two CLI batches built only from changed controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ListViewEmbeddedControls;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace weltedex.ui.system
{
	/// <summary>
	/// SystemVoiceLineFrm에 대한 요약 설명입니다.
	/// </summary>
	public class SystemVoiceLineFrm : ContentControl
	{
		/// <summary>
		/// Base for both line and trunk tags. getVoicePortTag and getVoiceTrunkPortTag both add
		/// their offsets to this value.
		/// </summary>
		private const int WEB_MGMT_POTS_PEER_BASE = 100;
		private const int WEB_MGMT_POTS_PEER_MAX = 400;
		/// <summary>
		/// Lowest value getVoiceVoipTag starts from, so a new digit map tag is at least one above
		/// it.
		/// </summary>
		private const int WEB_MGMT_VOIP_PEER_BASE = 1000;
		private const int WEB_MGMT_VOIP_PEER_MAX = 1100;

		/// <summary>
		/// Ports per slot, used as the slot stride in getVoicePortTag. It is a field rather than a
		/// constant because parseVoiceMaxPortInfo overwrites it from the device reply.
		/// </summary>
		private int VOIP_SLOT_PORT_MAX = 4;
		/// <summary>
		/// PRI ports per slot, used as the slot stride in getVoiceTrunkPortTag. Nothing in this
		/// class changes it.
		/// </summary>
		private int VOIP_SLOT_PRI_MAX = 2;

		/// <summary>
		/// Replaced by the tag of the digit map entry whose pattern is "T" when parseVoiceVoipInfo
		/// finds one. Otherwise it keeps 1000.
		/// </summary>
		private int m_nDefaultVoipTag = 1000;
		/// <summary>
		/// Prefix used when Apply builds "voip-interface ip" commands. It is "fa" until the
		/// ethernet-name reply sets it to "fa" or "gi".
		/// </summary>
		private string m_sIfName = "fa";

		private System.Windows.Forms.Button btnLineEdit;
		private CListView lvLine;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;

		/// <summary>
		/// Its DS is cast to DServer wherever the code needs the SSCP connection or the directory
		/// (Ldap).
		/// </summary>
		private MenuNode m_oServerNode;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnAdd;
		private CListView lvDigitMap;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.GroupBox groupBox3;
		private CComboBox cbFaxRate;
		private CComboBox cbFaxProtocol;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox gbSipServer;
		private CNumericUpDown nudSecondaryPref;
		private CTextBox tbSecondaryPort;
		private CNumericUpDown nudPrimarySipPref;
		private CTextBox tbSecondarySipServer;
		private CTextBox tbPrimarySipPort;
		private CTextBox tbPrimarySipServer;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Direction of the last column-click sort. It is read and flipped by lvLine_ColumnClick.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oSorting;
		private CRadioButton rbGateway;
		private CRadioButton rbE164;
		private System.Windows.Forms.Label label7;
		private CRadioButton rbNoRegister;
		private System.Windows.Forms.TabControl tcVoiceLine;
		private System.Windows.Forms.TabPage tpLine;
		private System.Windows.Forms.TabPage tpTrunk;
		private System.Windows.Forms.Button btnTrunkEdit;
		private CListView lvTrunk;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private CCheckBox ckSipForcedReg;
		private System.Windows.Forms.GroupBox gbVoipInf;
		private CRadioButton rbVoipInfFa1;
		private CRadioButton rbVoipInfFa0;

		/// <summary>
		/// InitializeComponent must run first, because initCombo fills controls it creates.
		/// m_oServerNode must be stored before the try block, because that block dereferences it.
		/// </summary>
		public SystemVoiceLineFrm(MenuNode oServerNode)
		{
			

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			m_oServerNode = oServerNode;
			

			this.Text = "Voice Line";
			// The handler is hooked before loading so that no reply to loadVoiceLine is missed.
			// Dispose unhooks it again. If this block throws, the form still opens but stays
			// empty.
			try
			{
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).OnSscpReceived += new SscpReceivedHandler(CmDefSscpConnection_OnSscpReceived);
				initCombo();
				loadVoiceLine();
			}
			catch(Exception ex)
			{
				// Failures here are only logged, with no message box. A missing connection
				// therefore leaves a blank form and no visible error.
				Debug.println(ex.ToString());
			}

			// Because the sort state starts at None, the first column click on either list sorts
			// descending.
			m_oSorting = SortOrder.None;
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// This runs whether or not disposing is set, so the provider no longer holds a
			// reference to this form after it closes.
			if(m_oServerNode != null && ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection != null)
			{
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).OnSscpReceived -= new SscpReceivedHandler(CmDefSscpConnection_OnSscpReceived);
			}

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메소드입니다. 
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnLineEdit = new System.Windows.Forms.Button();
			this.lvLine = new CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lvDigitMap = new CListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbFaxRate = new CComboBox();
			this.cbFaxProtocol = new CComboBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.gbSipServer = new System.Windows.Forms.GroupBox();
			this.rbGateway = new CRadioButton();
			this.rbNoRegister = new CRadioButton();
			this.rbE164 = new CRadioButton();
			this.nudSecondaryPref = new CNumericUpDown();
			this.tbSecondaryPort = new CTextBox();
			this.nudPrimarySipPref = new CNumericUpDown();
			this.tbSecondarySipServer = new CTextBox();
			this.tbPrimarySipPort = new CTextBox();
			this.tbPrimarySipServer = new CTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.tcVoiceLine = new System.Windows.Forms.TabControl();
			this.tpLine = new System.Windows.Forms.TabPage();
			this.tpTrunk = new System.Windows.Forms.TabPage();
			this.btnTrunkEdit = new System.Windows.Forms.Button();
			this.lvTrunk = new CListView();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.ckSipForcedReg = new CCheckBox();
			this.gbVoipInf = new System.Windows.Forms.GroupBox();
			this.rbVoipInfFa0 = new CRadioButton();
			this.rbVoipInfFa1 = new CRadioButton();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.gbSipServer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudSecondaryPref)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPrimarySipPref)).BeginInit();
			this.tcVoiceLine.SuspendLayout();
			this.tpLine.SuspendLayout();
			this.tpTrunk.SuspendLayout();
			this.gbVoipInf.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnLineEdit
			// 
			this.btnLineEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLineEdit.Location = new System.Drawing.Point(560, 170);
			this.btnLineEdit.Name = "btnLineEdit";
			this.btnLineEdit.Size = new System.Drawing.Size(73, 25);
			this.btnLineEdit.TabIndex = 1;
			this.btnLineEdit.Text = "Edit";
			this.btnLineEdit.UseVisualStyleBackColor = true;
			this.btnLineEdit.Click += new System.EventHandler(this.btnLineEdit_Click);
			// 
			// lvLine
			// 
			this.lvLine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvLine.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
			this.lvLine.FullRowSelect = true;
			this.lvLine.GridLines = true;
			this.lvLine.IsSubItemNotChanged = false;
			this.lvLine.Location = new System.Drawing.Point(9, 10);
			this.lvLine.MultiSelect = false;
			this.lvLine.Name = "lvLine";
			this.lvLine.Size = new System.Drawing.Size(624, 154);
			this.lvLine.TabIndex = 0;
			this.lvLine.UseCompatibleStateImageBehavior = false;
			this.lvLine.View = System.Windows.Forms.View.Details;
			this.lvLine.DoubleClick += new System.EventHandler(this.btnLineEdit_Click);
			this.lvLine.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvLine_ColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Port";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Type";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Destination-Pattern";
			this.columnHeader3.Width = 150;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Caller ID";
			this.columnHeader4.Width = 100;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Input Gain";
			this.columnHeader5.Width = 100;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Output Gain";
			this.columnHeader6.Width = 100;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.btnDelete);
			this.groupBox2.Controls.Add(this.btnEdit);
			this.groupBox2.Controls.Add(this.btnAdd);
			this.groupBox2.Controls.Add(this.lvDigitMap);
			this.groupBox2.Location = new System.Drawing.Point(16, 288);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(255, 221);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Digit Map";
			this.groupBox2.UseCompatibleTextRendering = true;
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(152, 176);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(64, 25);
			this.btnDelete.TabIndex = 1;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(82, 176);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(64, 25);
			this.btnEdit.TabIndex = 1;
			this.btnEdit.Text = "Edit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(13, 176);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 25);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lvDigitMap
			// 
			this.lvDigitMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvDigitMap.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7});
			this.lvDigitMap.FullRowSelect = true;
			this.lvDigitMap.GridLines = true;
			this.lvDigitMap.IsSubItemNotChanged = false;
			this.lvDigitMap.Location = new System.Drawing.Point(13, 22);
			this.lvDigitMap.MultiSelect = false;
			this.lvDigitMap.Name = "lvDigitMap";
			this.lvDigitMap.Size = new System.Drawing.Size(228, 148);
			this.lvDigitMap.TabIndex = 0;
			this.lvDigitMap.UseCompatibleStateImageBehavior = false;
			this.lvDigitMap.View = System.Windows.Forms.View.Details;
			this.lvDigitMap.DoubleClick += new System.EventHandler(this.btnEdit_Click);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Destination-Pattern";
			this.columnHeader7.Width = 200;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.cbFaxRate);
			this.groupBox3.Controls.Add(this.cbFaxProtocol);
			this.groupBox3.Location = new System.Drawing.Point(429, 418);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(235, 91);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "VoIP Service";
			this.groupBox3.UseCompatibleTextRendering = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 53);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Fax Rate";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(14, 27);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Fax Protocol";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(186, 54);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "bps";
			// 
			// cbFaxRate
			// 
			this.cbFaxRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFaxRate.FormattingEnabled = true;
			this.cbFaxRate.Location = new System.Drawing.Point(88, 50);
			this.cbFaxRate.Name = "cbFaxRate";
			this.cbFaxRate.Size = new System.Drawing.Size(95, 21);
			this.cbFaxRate.TabIndex = 3;
			this.cbFaxRate.SelectedIndexChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// cbFaxProtocol
			// 
			this.cbFaxProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFaxProtocol.FormattingEnabled = true;
			this.cbFaxProtocol.Location = new System.Drawing.Point(88, 24);
			this.cbFaxProtocol.Name = "cbFaxProtocol";
			this.cbFaxProtocol.Size = new System.Drawing.Size(119, 21);
			this.cbFaxProtocol.TabIndex = 3;
			this.cbFaxProtocol.SelectedIndexChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Enabled = false;
			this.btnApply.Location = new System.Drawing.Point(585, 515);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(79, 25);
			this.btnApply.TabIndex = 1;
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// gbSipServer
			// 
			this.gbSipServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbSipServer.Controls.Add(this.rbGateway);
			this.gbSipServer.Controls.Add(this.rbNoRegister);
			this.gbSipServer.Controls.Add(this.rbE164);
			this.gbSipServer.Controls.Add(this.nudSecondaryPref);
			this.gbSipServer.Controls.Add(this.tbSecondaryPort);
			this.gbSipServer.Controls.Add(this.nudPrimarySipPref);
			this.gbSipServer.Controls.Add(this.tbSecondarySipServer);
			this.gbSipServer.Controls.Add(this.tbPrimarySipPort);
			this.gbSipServer.Controls.Add(this.tbPrimarySipServer);
			this.gbSipServer.Controls.Add(this.label6);
			this.gbSipServer.Controls.Add(this.label4);
			this.gbSipServer.Controls.Add(this.label7);
			this.gbSipServer.Controls.Add(this.label5);
			this.gbSipServer.Enabled = false;
			this.gbSipServer.Location = new System.Drawing.Point(287, 288);
			this.gbSipServer.Name = "gbSipServer";
			this.gbSipServer.Size = new System.Drawing.Size(377, 124);
			this.gbSipServer.TabIndex = 3;
			this.gbSipServer.TabStop = false;
			this.gbSipServer.UseCompatibleTextRendering = true;
			// 
			// rbGateway
			// 
			this.rbGateway.AutoSize = true;
			this.rbGateway.Location = new System.Drawing.Point(223, 92);
			this.rbGateway.Name = "rbGateway";
			this.rbGateway.Size = new System.Drawing.Size(67, 17);
			this.rbGateway.TabIndex = 7;
			this.rbGateway.Text = "Gateway";
			this.rbGateway.UseVisualStyleBackColor = true;
			this.rbGateway.CheckedChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// rbNoRegister
			// 
			this.rbNoRegister.AutoSize = true;
			this.rbNoRegister.Checked = true;
			this.rbNoRegister.Location = new System.Drawing.Point(113, 92);
			this.rbNoRegister.Name = "rbNoRegister";
			this.rbNoRegister.Size = new System.Drawing.Size(51, 17);
			this.rbNoRegister.TabIndex = 7;
			this.rbNoRegister.TabStop = true;
			this.rbNoRegister.Text = "None";
			this.rbNoRegister.UseVisualStyleBackColor = true;
			this.rbNoRegister.CheckedChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// rbE164
			// 
			this.rbE164.AutoSize = true;
			this.rbE164.Location = new System.Drawing.Point(168, 92);
			this.rbE164.Name = "rbE164";
			this.rbE164.Size = new System.Drawing.Size(50, 17);
			this.rbE164.TabIndex = 7;
			this.rbE164.Text = "E164";
			this.rbE164.UseVisualStyleBackColor = true;
			this.rbE164.CheckedChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// nudSecondaryPref
			// 
			this.nudSecondaryPref.Location = new System.Drawing.Point(260, 65);
			this.nudSecondaryPref.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
			this.nudSecondaryPref.Name = "nudSecondaryPref";
			this.nudSecondaryPref.Size = new System.Drawing.Size(89, 20);
			this.nudSecondaryPref.TabIndex = 6;
			this.nudSecondaryPref.Value = new decimal(new int[] {
            128,
            0,
            0,
            0});
			this.nudSecondaryPref.ValueChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// tbSecondaryPort
			// 
			this.tbSecondaryPort.Location = new System.Drawing.Point(198, 65);
			this.tbSecondaryPort.Name = "tbSecondaryPort";
			this.tbSecondaryPort.Size = new System.Drawing.Size(56, 20);
			this.tbSecondaryPort.TabIndex = 5;
			this.tbSecondaryPort.Text = "5060";
			this.tbSecondaryPort.TextChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// nudPrimarySipPref
			// 
			this.nudPrimarySipPref.Location = new System.Drawing.Point(260, 42);
			this.nudPrimarySipPref.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
			this.nudPrimarySipPref.Name = "nudPrimarySipPref";
			this.nudPrimarySipPref.Size = new System.Drawing.Size(89, 20);
			this.nudPrimarySipPref.TabIndex = 3;
			this.nudPrimarySipPref.Value = new decimal(new int[] {
            128,
            0,
            0,
            0});
			this.nudPrimarySipPref.ValueChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// tbSecondarySipServer
			// 
			this.tbSecondarySipServer.Location = new System.Drawing.Point(27, 65);
			this.tbSecondarySipServer.Name = "tbSecondarySipServer";
			this.tbSecondarySipServer.Size = new System.Drawing.Size(165, 20);
			this.tbSecondarySipServer.TabIndex = 4;
			this.tbSecondarySipServer.TextChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// tbPrimarySipPort
			// 
			this.tbPrimarySipPort.Location = new System.Drawing.Point(198, 42);
			this.tbPrimarySipPort.Name = "tbPrimarySipPort";
			this.tbPrimarySipPort.Size = new System.Drawing.Size(56, 20);
			this.tbPrimarySipPort.TabIndex = 2;
			this.tbPrimarySipPort.Text = "5060";
			this.tbPrimarySipPort.TextChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// tbPrimarySipServer
			// 
			this.tbPrimarySipServer.Location = new System.Drawing.Point(27, 42);
			this.tbPrimarySipServer.Name = "tbPrimarySipServer";
			this.tbPrimarySipServer.Size = new System.Drawing.Size(165, 20);
			this.tbPrimarySipServer.TabIndex = 1;
			this.tbPrimarySipServer.TextChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(257, 26);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(59, 13);
			this.label6.TabIndex = 5;
			this.label6.Text = "Preference";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(195, 26);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(26, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "Port";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(24, 94);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(76, 13);
			this.label7.TabIndex = 5;
			this.label7.Text = "Register Mode";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 26);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(83, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "SIP Server Host";
			// 
			// tcVoiceLine
			// 
			this.tcVoiceLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcVoiceLine.Controls.Add(this.tpLine);
			this.tcVoiceLine.Controls.Add(this.tpTrunk);
			this.tcVoiceLine.Location = new System.Drawing.Point(16, 40);
			this.tcVoiceLine.Name = "tcVoiceLine";
			this.tcVoiceLine.SelectedIndex = 0;
			this.tcVoiceLine.Size = new System.Drawing.Size(652, 230);
			this.tcVoiceLine.TabIndex = 5;
			// 
			// tpLine
			// 
			this.tpLine.Controls.Add(this.btnLineEdit);
			this.tpLine.Controls.Add(this.lvLine);
			this.tpLine.Location = new System.Drawing.Point(4, 22);
			this.tpLine.Name = "tpLine";
			this.tpLine.Padding = new System.Windows.Forms.Padding(3);
			this.tpLine.Size = new System.Drawing.Size(644, 204);
			this.tpLine.TabIndex = 0;
			this.tpLine.Text = "Line";
			this.tpLine.UseVisualStyleBackColor = true;
			// 
			// tpTrunk
			// 
			this.tpTrunk.Controls.Add(this.btnTrunkEdit);
			this.tpTrunk.Controls.Add(this.lvTrunk);
			this.tpTrunk.Location = new System.Drawing.Point(4, 22);
			this.tpTrunk.Name = "tpTrunk";
			this.tpTrunk.Padding = new System.Windows.Forms.Padding(3);
			this.tpTrunk.Size = new System.Drawing.Size(644, 204);
			this.tpTrunk.TabIndex = 1;
			this.tpTrunk.Text = "Trunk";
			this.tpTrunk.UseVisualStyleBackColor = true;
			// 
			// btnTrunkEdit
			// 
			this.btnTrunkEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTrunkEdit.Location = new System.Drawing.Point(561, 164);
			this.btnTrunkEdit.Name = "btnTrunkEdit";
			this.btnTrunkEdit.Size = new System.Drawing.Size(73, 25);
			this.btnTrunkEdit.TabIndex = 3;
			this.btnTrunkEdit.Text = "Edit";
			this.btnTrunkEdit.UseVisualStyleBackColor = true;
			this.btnTrunkEdit.Click += new System.EventHandler(this.btnTrunkEdit_Click);
			// 
			// lvTrunk
			// 
			this.lvTrunk.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvTrunk.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
			this.lvTrunk.FullRowSelect = true;
			this.lvTrunk.GridLines = true;
			this.lvTrunk.IsSubItemNotChanged = false;
			this.lvTrunk.Location = new System.Drawing.Point(10, 9);
			this.lvTrunk.MultiSelect = false;
			this.lvTrunk.Name = "lvTrunk";
			this.lvTrunk.Size = new System.Drawing.Size(624, 149);
			this.lvTrunk.TabIndex = 2;
			this.lvTrunk.UseCompatibleStateImageBehavior = false;
			this.lvTrunk.View = System.Windows.Forms.View.Details;
			this.lvTrunk.DoubleClick += new System.EventHandler(this.btnTrunkEdit_Click);
			this.lvTrunk.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvLine_ColumnClick);
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Port";
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Type";
			this.columnHeader9.Width = 80;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Clock Source";
			this.columnHeader10.Width = 150;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Signaling Type";
			this.columnHeader11.Width = 150;
			// 
			// ckSipForcedReg
			// 
			this.ckSipForcedReg.AutoSize = true;
			this.ckSipForcedReg.Location = new System.Drawing.Point(300, 287);
			this.ckSipForcedReg.Name = "ckSipForcedReg";
			this.ckSipForcedReg.Size = new System.Drawing.Size(118, 17);
			this.ckSipForcedReg.TabIndex = 6;
			this.ckSipForcedReg.Text = "Forced Registration";
			this.ckSipForcedReg.UseVisualStyleBackColor = true;
			this.ckSipForcedReg.CheckedChanged += new System.EventHandler(this.ckSipForcedReg_CheckedChanged);
			// 
			// gbVoipInf
			// 
			this.gbVoipInf.Controls.Add(this.rbVoipInfFa1);
			this.gbVoipInf.Controls.Add(this.rbVoipInfFa0);
			this.gbVoipInf.Location = new System.Drawing.Point(287, 418);
			this.gbVoipInf.Name = "gbVoipInf";
			this.gbVoipInf.Size = new System.Drawing.Size(131, 91);
			this.gbVoipInf.TabIndex = 7;
			this.gbVoipInf.TabStop = false;
			this.gbVoipInf.Text = "VoIP Interface";
			// 
			// rbVoipInfFa0
			// 
			this.rbVoipInfFa0.AutoSize = true;
			this.rbVoipInfFa0.Checked = true;
			this.rbVoipInfFa0.Location = new System.Drawing.Point(13, 27);
			this.rbVoipInfFa0.Name = "rbVoipInfFa0";
			this.rbVoipInfFa0.Size = new System.Drawing.Size(105, 17);
			this.rbVoipInfFa0.TabIndex = 7;
			this.rbVoipInfFa0.TabStop = true;
			this.rbVoipInfFa0.Text = "FastEthernet 0/0";
			this.rbVoipInfFa0.UseVisualStyleBackColor = true;
			this.rbVoipInfFa0.CheckedChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// rbVoipInfFa1
			// 
			this.rbVoipInfFa1.AutoSize = true;
			this.rbVoipInfFa1.Location = new System.Drawing.Point(13, 53);
			this.rbVoipInfFa1.Name = "rbVoipInfFa1";
			this.rbVoipInfFa1.Size = new System.Drawing.Size(105, 17);
			this.rbVoipInfFa1.TabIndex = 7;
			this.rbVoipInfFa1.Text = "FastEthernet 0/1";
			this.rbVoipInfFa1.UseVisualStyleBackColor = true;
			this.rbVoipInfFa1.CheckedChanged += new System.EventHandler(this.cbFaxProtocol_SelectedIndexChanged);
			// 
			// SystemVoiceLineFrm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.gbVoipInf);
			this.Controls.Add(this.ckSipForcedReg);
			this.Controls.Add(this.tcVoiceLine);
			this.Controls.Add(this.gbSipServer);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnApply);
			this.Name = "SystemVoiceLineFrm";
			this.Size = new System.Drawing.Size(686, 555);
			this.Controls.SetChildIndex(this.btnApply, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox3, 0);
			this.Controls.SetChildIndex(this.gbSipServer, 0);
			this.Controls.SetChildIndex(this.tcVoiceLine, 0);
			this.Controls.SetChildIndex(this.ckSipForcedReg, 0);
			this.Controls.SetChildIndex(this.gbVoipInf, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.gbSipServer.ResumeLayout(false);
			this.gbSipServer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudSecondaryPref)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPrimarySipPref)).EndInit();
			this.tcVoiceLine.ResumeLayout(false);
			this.tpLine.ResumeLayout(false);
			this.tpTrunk.ResumeLayout(false);
			this.gbVoipInf.ResumeLayout(false);
			this.gbVoipInf.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Fills both fax combos with ListObject items. The key is the text sent to the device and
		/// the second value is what the user sees. The defaults select index 2 (bypass) and index 3
		/// (9600) until parseVoiceServiceInfo matches a device value.
		/// </summary>
		public void initCombo()
		{
			cbFaxProtocol.Items.Clear();
			cbFaxProtocol.Items.Add(new ListObject("inband-t38","Inband-T38 protocol"));
			cbFaxProtocol.Items.Add(new ListObject("t38","T38 protocol"));
			cbFaxProtocol.Items.Add(new ListObject("bypass","bypass mode"));
			cbFaxProtocol.SelectedIndex = 2;

			cbFaxRate.Items.Clear();
			cbFaxRate.Items.Add(new ListObject("2400","2400"));
			cbFaxRate.Items.Add(new ListObject("4800","4800"));
			cbFaxRate.Items.Add(new ListObject("7200","7200"));
			cbFaxRate.Items.Add(new ListObject("9600","9600"));
			cbFaxRate.Items.Add(new ListObject("12000","12000"));
			cbFaxRate.Items.Add(new ListObject("14400","14400"));
			cbFaxRate.Items.Add(new ListObject("disable","Disable"));
			cbFaxRate.SelectedIndex = 3;
		}

		/// <summary>
		/// Queues eight show commands. Replies are matched by their command text in OnSscpReceived,
		/// so each reply reaches its parser whatever order replies come in. If one send throws, the
		/// commands after it are not sent and an error box is shown.
		/// </summary>
		private void loadVoiceLine()
		{
			try
			{
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show interface ethernet-name");
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show web max-port");
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show web voice port");
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show web voice voip");
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show web voice service");
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show web sip-server");
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show web trunk-equip-info");
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show voip-interface config");
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Entry point for every reply on the connection, from the moment the constructor
		/// subscribes until Dispose unsubscribes.
		/// </summary>
		private void CmDefSscpConnection_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, Object nRequestMsg, Object arg, string sSessionIp)
		{
			if(this.InvokeRequired == true)
			{
				// Replies can arrive on a non-UI thread. BeginInvoke moves the work onto the UI
				// thread before any control is touched.
				BeginInvoke(new SscpReceivedHandler(OnSscpReceived), new object[]{nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp});
			}
			else
			{
				OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
			}
		}

		/// <summary>
		/// Only command id 1700 is handled; replies with any other id are ignored. An exception
		/// from any parser ends up in the catch at the bottom and is only logged.
		/// </summary>
		private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, Object nRequestMsg, Object arg, string sSessionIp)
		{
			try
			{
				switch(nCommandId)
				{
					case 1700:	//SSCP_COMMAND_CLI
						SscpCliResult scr = (SscpCliResult)arg;
						// Every CLI reply, success or failure, restores the normal cursor. This is
						// what ends the wait cursor set by btnApply_Click.
						this.Cursor = Cursors.Default;
						if(scr.ResultId != (int)SscpResultCode.SUCCESS_RESULT_CODE)
						{
							// On a failed result only ResultName is shown; no parser runs, so that
							// section of the form keeps its earlier contents.
							MessageBox.Show(this, scr.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else
						{
							// Replies are matched by substring. Each check compares against the
							// reply's CLI text, so a command whose text contains another one's
							// text would go to the first matching branch. The "voice service voip"
							// branch handles the reply to the Apply batch, because that batch
							// contains that line.
							if(scr.Cli.IndexOf("show interface ethernet-name") != -1)
							{
								// parseHtmlFormat is called before BodyValues is read. The other
								// branches read ResultText directly.
								scr.parseHtmlFormat();
								// If the first body value names FastEthernet, interface commands
								// use "fa". Anything else, including an empty reply, uses "gi".
								if(scr.BodyValues != null && scr.BodyValues.Length >= 1 && scr.BodyValues[0].IndexOf("FastEthernet") != -1)
								{
									m_sIfName = "fa";
								}
								else
								{
									m_sIfName = "gi";
								}
							}
							else
							if(scr.Cli.IndexOf("show web voice port") != -1)
							{
								// parseVoicePortInfo clears and rebuilds lvLine, then the list is
								// sorted ascending so rows appear in a fixed order after each
								// load.
								parseVoicePortInfo(scr.ResultText);

								lvLine.Sorting = SortOrder.Ascending;
								lvLine.Sort();
							}
							else
							if(scr.Cli.IndexOf("show web voice voip") != -1)
							{
								parseVoiceVoipInfo(scr.ResultText);
							}
							else
							if(scr.Cli.IndexOf("show web voice service") != -1)
							{
								parseVoiceServiceInfo(scr.ResultText);
							}
							else
							if(scr.Cli.IndexOf("show web max-port") != -1)
							{
								// Sets VOIP_SLOT_PORT_MAX. Line tags made by parseVoicePortInfo
								// use whatever value the field holds when the port reply is
								// handled.
								parseVoiceMaxPortInfo(scr.ResultText);
							}
							else
							if(scr.Cli.IndexOf("show web sip-server") != -1)
							{
								parseSipServerInfo(scr.ResultText);
							}
							else
							if(scr.Cli.IndexOf("show web trunk-equip-info") != -1)
							{
								// Like the line list, the trunk list is rebuilt and then sorted
								// ascending.
								parseE1TrunkInfo(scr.ResultText);
								lvTrunk.Sorting = SortOrder.Ascending;
								lvTrunk.Sort();
							}
							else
							if(scr.Cli.IndexOf("voice service voip") != -1)
							{
								// A reply starting with "Building" or an empty reply counts as
								// success. Success disables Apply and clears the changed flags, so
								// unchanged controls are not sent again.
								if(scr.ResultText.StartsWith("Building") == true || scr.ResultText.Trim().CompareTo("") == 0)
								{
									btnApply.Enabled = false;
									Common.resetChangedControls(this);
								}
								else
								{
									MessageBox.Show(this, scr.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
							else	//VoIP Interface
							if(scr.Cli.IndexOf("show voip-interface config") != -1)
							{
								bool bTokenError = false;
								// The reply is split into lines. A line with three words whose
								// last word contains "0/1" selects the second interface and stops
								// the scan. Any other line of three or more words selects the
								// first interface. A non-blank line of one or two words is only
								// logged.
								string[] sTokens = scr.ResultText.Replace("\r","").Replace("\n","&").Split('&');
								// Split never returns an empty array, so this flag is set only by
								// the loop below.
								if(sTokens.Length == 0)
								{
									bTokenError = true;
								}
								for(int i=0; i<sTokens.Length; i++)
								{
									string[] sParams = sTokens[i].Split(' ');
									if(sParams.Length > 2)
									{
										// Selecting the second interface also needs the middle
										// word to be exactly "ip". A line of four or more words
										// always selects the first interface, and a later matching
										// line can still switch the choice to the second.
										if(sParams[1].CompareTo("ip") == 0 && sParams.Length == 3 && sParams[2].IndexOf("0/1") != -1)
										{
											rbVoipInfFa1.Checked = true;
											break;
										}
										rbVoipInfFa0.Checked = true;
									}
									else
									if(sTokens[i].Trim().CompareTo("") != 0)
									{
										bTokenError = true;
									}
								}
								if(bTokenError == true)
								{
									Debug.println("[sscp] show voip-interface config -> token length error! (" + scr.ResultText + ")");
								}
							}
						}
						break;
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
			}
		}

		public string getVoicePortTag(int nSlotNum, int nPortNum)
		{
			// Line tag is base + slot * ports-per-slot + port. With 4 ports per slot, slot 1 port
			// 2 gives 100 + 4 + 2 = 106. The ports-per-slot value comes from "show web max-port",
			// so tags computed before that reply arrives use the default of 4.
			return (WEB_MGMT_POTS_PEER_BASE + nSlotNum * VOIP_SLOT_PORT_MAX + nPortNum).ToString();
		}

		public string getVoiceTrunkPortTag(int nSlotNum, int nPortNum, int nGroupNum)
		{
			// Trunk tag is base + slot * PRI-max * 10 + port * 10 + group. With a PRI max of 2,
			// slot 1 port 1 group 3 gives 100 + 20 + 10 + 3 = 133. A group number of 10 or more
			// would run into the next port's tags.
			return (WEB_MGMT_POTS_PEER_BASE + nSlotNum * VOIP_SLOT_PRI_MAX * 10 + nPortNum * 10 + nGroupNum).ToString();
		}

		/// <summary>
		/// Scans the digit map list for the highest numeric tag.
		/// </summary>
		public int getVoiceVoipTag()
		{
			//duplicated tag range
			int nLastTagId = WEB_MGMT_VOIP_PEER_BASE;
			// Rows that are not VPortItem are skipped by the as-cast and null check.
			for(int i=0; i<lvDigitMap.Items.Count; i++)
			{
				VPortItem vpItem = lvDigitMap.Items[i] as VPortItem;
				if(vpItem != null && int.Parse(vpItem.TagId) > nLastTagId)
				{
					nLastTagId = int.Parse(vpItem.TagId);
				}
			}
			// The next digit map tag is one above the highest tag in the list, and never below
			// 1001. With tags 1001 and 1005 present it returns 1006. Gaps left by deleted entries
			// are not reused. A non-numeric TagId throws FormatException to the caller.
			return ++nLastTagId;
		}

		/// <summary>
		/// Rebuilds lvLine from the "voice-port" elements of the reply, one row per element. The
		/// list is cleared first, so an error partway through leaves only the rows added before it.
		/// A missing slot or port attribute throws when the label is built and stops the load.
		/// </summary>
		private void parseVoicePortInfo(string sResult)
		{
			try
			{
				lvLine.Items.Clear();
				System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
				// With no resolver, LoadXml fetches no external DTDs or entities.
				xd.XmlResolver = null;
				xd.LoadXml(sResult);
				System.Xml.XmlNodeList xnlPort = xd.GetElementsByTagName("voice-port");
				for(int i=0; i<xnlPort.Count; i++)
				{
					System.Xml.XmlNode xn = xnlPort.Item(i);
					System.Xml.XmlAttribute xaSlot_num = (System.Xml.XmlAttribute)xn.Attributes.GetNamedItem("slot");
					System.Xml.XmlAttribute xaPort_num = (System.Xml.XmlAttribute)xn.Attributes.GetNamedItem("port");
					System.Xml.XmlAttribute xaGroup_num = (System.Xml.XmlAttribute)xn.Attributes.GetNamedItem("group");	//T1/E1 Trunk
					// Six cells, matching the six lvLine columns: port label, type, destination
					// pattern, caller id, input gain and output gain.
					string[] portItems = new string[6];
					// Ports with a non-empty group attribute are T1/E1 trunk groups and are shown
					// as slot/port:group.
					if(xaGroup_num != null && xaGroup_num.Value.CompareTo("") != 0)	//T1/E1 Trunk
					{
						// Example: slot 1, port 0, group 2 gives the label "1/0:2". Without a
						// group it would be "1/0".
						portItems[0] = xaSlot_num.Value + "/" + xaPort_num.Value + ":" + xaGroup_num.Value;
					}
					else
					{
						portItems[0] = xaSlot_num.Value + "/" + xaPort_num.Value;
					}
					VPortItem vpItem = new VPortItem(portItems, xaSlot_num.Value, xaPort_num.Value);

					//1 port -> 4 dialpeers
					if(xaGroup_num != null && xaGroup_num.Value.CompareTo("") != 0)
					{
						vpItem.GroupNum = xaGroup_num.Value;
					}

					//parse child node
					for(int j=0; j<xn.ChildNodes.Count; j++)
					{
						System.Xml.XmlNode voicePortChild = xn.ChildNodes.Item(j);
						switch(voicePortChild.Name)
						{
							case "type":
								// The cell shows the display text from
								// Common.getVoicePortTypeText, while Type keeps the raw value in
								// upper case for the tag choice below.
								vpItem.SubItems[1].Text = Common.getVoicePortTypeText(voicePortChild.InnerText);
								vpItem.Type = voicePortChild.InnerText.ToUpper();
								break;
							case "destination-pattern":
								vpItem.SubItems[2].Text = voicePortChild.InnerText;
								vpItem.DestinationPattern = voicePortChild.InnerText;
								break;
							case "caller-id":
								vpItem.SubItems[3].Text = voicePortChild.InnerText;
								vpItem.CallerId = voicePortChild.InnerText;
								break;
							// Caller-id type, PLAR digits, user name, password, preference and
							// hunt stop are kept on the item only and are not shown in any column.
							// Unknown child elements are ignored.
							case "caller-id-type":
								vpItem.CallerIdType = voicePortChild.InnerText;
								break;
							case "input-gain":
								vpItem.SubItems[4].Text = voicePortChild.InnerText;
								vpItem.InputGain = voicePortChild.InnerText;
								break;
							case "output-gain":
								vpItem.SubItems[5].Text = voicePortChild.InnerText;
								vpItem.OutputGain = voicePortChild.InnerText;
								break;
							case "connection-plar":
								vpItem.PlarDigit = voicePortChild.InnerText;
								break;
							case "user-name":
								vpItem.UserName = voicePortChild.InnerText;
								break;
							case "user-password":
								vpItem.UserPassword = voicePortChild.InnerText;
								break;
							case "preference":
								vpItem.Preference = voicePortChild.InnerText;
								break;
							case "huntstop":
								vpItem.HuntStop = voicePortChild.InnerText;
								break;
						}
					}
					// Type is upper-cased when parsed, so "e1" and "t1" also take the trunk tag
					// formula. Type is only set if a type child exists. A trunk with no group
					// attribute makes int.Parse throw, and the rest of the list is then left
					// unloaded.
					if(vpItem.Type.CompareTo("E1") == 0 || vpItem.Type.CompareTo("T1") == 0)	//T1/E1 Trunk
					{
						vpItem.TagId = getVoiceTrunkPortTag(int.Parse(vpItem.Slot), int.Parse(vpItem.Port), int.Parse(vpItem.GroupNum));
					}
					else
					{
						// Example with the default of 4 ports per slot: slot 0 port 3 gives tag
						// 103.
						vpItem.TagId = getVoicePortTag(int.Parse(vpItem.Slot), int.Parse(vpItem.Port));
					}
					lvLine.Items.Add(vpItem);
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Rebuilds lvTrunk from "e1-info" elements as plain ListViewItems, so trunk rows carry no
		/// VPortItem data. A missing slot or port attribute throws and stops the load.
		/// </summary>
		private void parseE1TrunkInfo(string sResult)
		{
			try
			{
				lvTrunk.Items.Clear();
				System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
				xd.XmlResolver = null;
				xd.LoadXml(sResult);
				System.Xml.XmlNodeList xnlE1 = xd.GetElementsByTagName("e1-info");
				for(int i=0; i<xnlE1.Count; i++)
				{
					System.Xml.XmlNode xn = xnlE1.Item(i);
					System.Xml.XmlAttribute xaSlot_num = (System.Xml.XmlAttribute)xn.Attributes.GetNamedItem("slot");
					System.Xml.XmlAttribute xaPort_num = (System.Xml.XmlAttribute)xn.Attributes.GetNamedItem("port");
					System.Xml.XmlAttribute xaSigType = (System.Xml.XmlAttribute)xn.Attributes.GetNamedItem("sig-type");
					System.Xml.XmlAttribute xaClockSource = (System.Xml.XmlAttribute)xn.Attributes.GetNamedItem("clock-source");
					string[] trunkItems = new string[4];
					trunkItems[0] = xaSlot_num.Value + "/" + xaPort_num.Value;
					// Every row is labelled E1, because only e1-info elements are read.
					trunkItems[1] = "E1";
					// A missing clock-source or sig-type attribute leaves that entry of trunkItems
					// null.
					if(xaClockSource != null)
					{
						trunkItems[2] = xaClockSource.Value;
					}
					if(xaSigType != null)
					{
						trunkItems[3] = xaSigType.Value;
					}
					ListViewItem lvi = new ListViewItem(trunkItems);
					lvTrunk.Items.Add(lvi);
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Rebuilds lvDigitMap from "voice-voip" elements, using a single column for the
		/// destination pattern. A missing tag attribute throws and stops the load.
		/// </summary>
		private void parseVoiceVoipInfo(string sResult)
		{
			try
			{
				lvDigitMap.Items.Clear();
				System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
				xd.XmlResolver = null;
				xd.LoadXml(sResult);
				System.Xml.XmlNodeList xnlPort = xd.GetElementsByTagName("voice-voip");
				for(int i=0; i<xnlPort.Count; i++)
				{
					System.Xml.XmlNode xn = xnlPort.Item(i);
					System.Xml.XmlAttribute xaTag = (System.Xml.XmlAttribute)xn.Attributes.GetNamedItem("tag");
					string[] dialPeerItems = new string[1];
					VPortItem vpItem = new VPortItem(dialPeerItems, xaTag.Value);

					// The tag is what getVoiceVoipTag compares and what btnDelete_Click puts into
					// "no dial-peer voice <tag> voip".
					vpItem.TagId = xaTag.Value;

					//parse child node
					for(int j=0; j<xn.ChildNodes.Count; j++)
					{
						System.Xml.XmlNode voicePortChild = xn.ChildNodes.Item(j);
						switch(voicePortChild.Name)
						{
							case "destination-pattern":
								vpItem.SubItems[0].Text = voicePortChild.InnerText;
								vpItem.DestinationPattern = voicePortChild.InnerText;
								break;
						}
					}
					// An entry whose pattern is "T" is not listed. Its tag is kept as the default
					// VoIP tag. If that tag is not a number, the previous value of 1000 stays.
					if(vpItem.Text.ToUpper().CompareTo("T") != 0)
					{
						lvDigitMap.Items.Add(vpItem);
					}
					else	//DefaultVoipTag
					{
						try
						{
							m_nDefaultVoipTag = int.Parse(vpItem.TagId);
						}
						catch(Exception)
						{
						}
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Reads only the first "voice-service-information" element. Its fax-protocol and fax-rate
		/// children select the combo item whose key equals the text exactly.
		/// </summary>
		private void parseVoiceServiceInfo(string sResult)
		{
			try
			{
				System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
				xd.XmlResolver = null;
				xd.LoadXml(sResult);
				System.Xml.XmlNodeList xnlPort = xd.GetElementsByTagName("voice-service-information");
				if(xnlPort.Count > 0)
				{
					System.Xml.XmlNode xn = xnlPort.Item(0);
					//parse child node
					for(int j=0; j<xn.ChildNodes.Count; j++)
					{
						System.Xml.XmlNode voicePortChild = xn.ChildNodes.Item(j);
						switch(voicePortChild.Name)
						{
							case "fax-protocol":
								// If the device value matches no key, the selection set in
								// initCombo stays.
								for(int i=0; i<cbFaxProtocol.Items.Count; i++)
								{
									ListObject lo = (ListObject)cbFaxProtocol.Items[i];
									if(lo.GetKey().CompareTo(voicePortChild.InnerText) == 0)
									{
										cbFaxProtocol.SelectedIndex = i;
										break;
									}
								}
								break;
							// Example: a fax-rate of "14400" selects index 5. A value such as
							// "14.4k" matches nothing and leaves the current selection.
							case "fax-rate":
								for(int i=0; i<cbFaxRate.Items.Count; i++)
								{
									ListObject lo = (ListObject)cbFaxRate.Items[i];
									if(lo.GetKey().CompareTo(voicePortChild.InnerText) == 0)
									{
										cbFaxRate.SelectedIndex = i;
										break;
									}
								}
								break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Only the first "voice-max-port-information" element is read.
		/// </summary>
		private void parseVoiceMaxPortInfo(string sResult)
		{
			try
			{
				System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
				xd.XmlResolver = null;
				xd.LoadXml(sResult);
				System.Xml.XmlNodeList xnlPort = xd.GetElementsByTagName("voice-max-port-information");
				if(xnlPort.Count > 0)
				{
					System.Xml.XmlNode xn = xnlPort.Item(0);
					//parse child node
					for(int j=0; j<xn.ChildNodes.Count; j++)
					{
						System.Xml.XmlNode voiceMaxPortChild = xn.ChildNodes.Item(j);
						switch(voiceMaxPortChild.Name)
						{
							case "port":
								// This changes the slot stride used by getVoicePortTag.
								VOIP_SLOT_PORT_MAX = int.Parse(voiceMaxPortChild.InnerText);
								break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
			}
		}

		private void parseSipServerInfo(string sResult)
		{
			// This parser has no try block, so XML or number errors reach the catch in
			// OnSscpReceived. Fields parsed before the error stay filled.
			System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
			xd.XmlResolver = null;
			xd.LoadXml(sResult);
			System.Xml.XmlNodeList xnlPort = xd.GetElementsByTagName("sip-server-information");
			// Counts "server" elements seen so far, so the first goes to the primary fields and
			// the second to the secondary fields.
			int cnt = 0;
			if(xnlPort.Count > 0)
			{
				System.Xml.XmlNode xn = xnlPort.Item(0);
				//parse child node
				for(int j=0; j<xn.ChildNodes.Count; j++)
				{
					System.Xml.XmlNode voiceMaxPortChild = xn.ChildNodes.Item(j);
					switch(voiceMaxPortChild.Name)
					{
						case "server":
							// The first server element fills the primary fields, the second fills
							// the secondary fields, and any further ones are ignored.
							if(cnt == 0)
							{
								for(int i=0; i<voiceMaxPortChild.ChildNodes.Count; i++)
								{
									System.Xml.XmlNode xNode = voiceMaxPortChild.ChildNodes.Item(i);
									if(xNode.Name.CompareTo("ip-addr") == 0)
									{
										tbPrimarySipServer.Text = xNode.InnerText;
									}
									else
									if(xNode.Name.CompareTo("port") == 0)
									{
										tbPrimarySipPort.Text = xNode.InnerText;
									}
									else
									if(xNode.Name.CompareTo("priority") == 0)
									{
										// NumericUpDown throws if the priority is outside 0 to
										// 254.
										nudPrimarySipPref.Value = int.Parse(xNode.InnerText);
									}
								}
							}
							if(cnt == 1)
							{
								for(int i=0; i<voiceMaxPortChild.ChildNodes.Count; i++)
								{
									System.Xml.XmlNode xNode = voiceMaxPortChild.ChildNodes.Item(i);
									if(xNode.Name.CompareTo("ip-addr") == 0)
									{
										tbSecondarySipServer.Text = xNode.InnerText;
									}
									else
									if(xNode.Name.CompareTo("port") == 0)
									{
										tbSecondaryPort.Text = xNode.InnerText;
									}
									else
									if(xNode.Name.CompareTo("priority") == 0)
									{
										nudSecondaryPref.Value = int.Parse(xNode.InnerText);
									}
								}
							}
							cnt++;
							break;

						// Matching is case-insensitive, so "E164" and "e164" both select the E164
						// button.
						case "register-option":
							string sRegOpt = voiceMaxPortChild.InnerText;
							if(sRegOpt.ToLower().CompareTo("e164") == 0)
							{
								rbE164.Checked = true;
							}
							else
							if(sRegOpt.ToLower().CompareTo("gateway") == 0)
							{
								rbGateway.Checked = true;
							}
							else
							{
								// Any register option other than e164 or gateway is shown as None.
								rbNoRegister.Checked = true;
							}
							break;
						case "forced-registration":	//forced registration
							string sForcedReg = voiceMaxPortChild.InnerText;
							// Only "enable" (any case) checks the box. Changing Checked raises
							// CheckedChanged, so ckSipForcedReg_CheckedChanged runs and the SIP
							// server group is enabled or disabled to match the device.
							if(sForcedReg.ToLower().CompareTo("enable") == 0)
							{
								ckSipForcedReg.Checked = true;
							}
							else
							{
								ckSipForcedReg.Checked = false;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Also runs on a double-click of lvLine. Rows that are not VPortItem are ignored.
		/// </summary>
		private void btnLineEdit_Click(object sender, System.EventArgs e)
		{
			if(lvLine.SelectedItems.Count == 0)
			{
				return;
			}

			VPortItem vpItem = lvLine.SelectedItems[0] as VPortItem;

			if(vpItem != null)
			{
				prop.SystemVoiceLinePropertiesFrm frm = new prop.SystemVoiceLinePropertiesFrm(this, m_oServerNode, vpItem);
				// ShowDialog blocks until the dialog closes. This method does not reload the list
				// afterward.
				frm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Also runs on a double-click of lvTrunk. The dialog receives the plain trunk row.
		/// </summary>
		private void btnTrunkEdit_Click(object sender, System.EventArgs e)
		{
			if(lvTrunk.SelectedItems.Count == 0)
			{
				return;
			}

			ListViewItem vpItem = lvTrunk.SelectedItems[0];

			if(vpItem != null)
			{
				prop.SystemTrunkPropertiesFrm frm = new prop.SystemTrunkPropertiesFrm(this, m_oServerNode, vpItem);
				frm.ShowDialog(this);
			}
		}

		/// <summary>
		/// The dialog gets no item, which separates adding from editing.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			prop.SystemDigitMapPropertiesFrm frm = new prop.SystemDigitMapPropertiesFrm(this, m_oServerNode);
			frm.ShowDialog(this);
		}

		/// <summary>
		/// Also runs on a double-click of lvDigitMap.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if(lvDigitMap.SelectedItems.Count == 0)
			{
				return;
			}

			VPortItem vpItem = lvDigitMap.SelectedItems[0] as VPortItem;

			if(vpItem != null)
			{
				prop.SystemDigitMapPropertiesFrm frm = new prop.SystemDigitMapPropertiesFrm(this, m_oServerNode, vpItem);
				frm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Asks for confirmation, then clears the routing links for the entry's pattern in the
		/// directory, and then removes the dial peer on the device.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(lvDigitMap.SelectedItems.Count == 0)
			{
				return;
			}
			if(MessageBox.Show(this, "Do you want delete to digit map?",
				"Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				VPortItem vpItem = lvDigitMap.SelectedItems[0] as VPortItem;

				if(vpItem != null)
				{
					try
					{
						DServer ds = (DServer)m_oServerNode.DS;
						
						//remove route pattern
						string sTagId = CmDataFactory.getRoutingPatternId(ds.Ldap, vpItem.DestinationPattern);
						// A returned id of "0" means no routing pattern is attached, so there is
						// nothing to remove in the directory.
						if(sTagId.CompareTo("0") != 0)
						{
							System.Collections.ArrayList deleteList = new System.Collections.ArrayList();
							deleteList.Add("cmatTrunkId");
							deleteList.Add("cmatRoutingListId");
							deleteList.Add("cmatRouteTrunks");
							// Only these three attributes are removed from the entry
							// "cmatTag=<id>," + PATH_ROUTE_PATTERN. The entry itself stays.
							ds.Ldap.removeProperties("cmatTag=" + sTagId + "," + Common.PATH_ROUTE_PATTERN, deleteList);
						}

						//delete digit map
						string[] sSendCli =
							new string[]{
										"con t",
										"no dial-peer voice " + vpItem.TagId + " voip",
										"end",
										"write"
										};
						// With no connection nothing is sent to the device, but the row is still
						// removed below.
						if(ds.SscpConnector.CmDefSscpConnection != null)
						{
							((SscpProvider)(ds.SscpConnector.CmDefSscpConnection)).beginSendCli(sSendCli);
						}
						// The row is removed without waiting for the device's reply.
						lvDigitMap.Items.Remove(vpItem);
					}
					catch(Exception ex)
					{
						// An exception before the Remove call keeps the row in the list.
						Debug.println(ex.ToString());
						MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Builds the first batch from changed controls only. A second batch follows when the SIP
		/// server list has to be rebuilt.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if(Common.isChangedControl(this))
			{
				this.Cursor = Cursors.WaitCursor;
				System.Collections.ArrayList alSendingCli = new System.Collections.ArrayList();
				alSendingCli.Add("con t");
				// Because the batch contains "voice service voip", its reply goes to the matching
				// branch in OnSscpReceived, which disables Apply and resets the changed flags on
				// success.
				alSendingCli.Add("voice service voip");
                //Fax
                if (cbFaxProtocol.isChanged())
                {
                    ListObject lo = (ListObject)cbFaxProtocol.SelectedItem;
                    alSendingCli.Add("fax protocol " + lo.GetKey());
                }
                if (cbFaxRate.isChanged())
                {
                    ListObject lo = (ListObject)cbFaxRate.SelectedItem;
                    alSendingCli.Add("fax rate " + lo.GetKey());
                }
				//VoIP Interface
				if(rbVoipInfFa0.isChanged() || rbVoipInfFa1.isChanged())
				{
					// The old interface binding is removed before the new one is added. Example:
					// second interface checked and prefix "gi" sends "voip-interface ip gi 0/1".
					alSendingCli.Add("no voip-interface ip");
					if(rbVoipInfFa0.Checked == true)
					{
						alSendingCli.Add("voip-interface ip " + m_sIfName + " 0/0");
					}
					else
					{
						alSendingCli.Add("voip-interface ip " + m_sIfName + " 0/1");
					}
				}

				// "sip-ua" is always sent, even when no SIP option changed.
				alSendingCli.Add("sip-ua");
				if(isSipServerOptChanged() == true)
				{
					// With forced registration checked, registration is cleared here and fully
					// rebuilt in lastCli. With it unchecked, forced registration is turned off.
					if(ckSipForcedReg.Checked == true)	//forced registration
					{
						alSendingCli.Add("no register");
					}
					else
					{
						alSendingCli.Add("no forced-registration");
					}
				}

				// When SIP options changed but forced registration is off, the batch is left open
				// with no "end". A separate "write" is sent after a pause instead.
				if(isSipServerOptChanged() == false || ckSipForcedReg.Checked == true)
				{
					alSendingCli.Add("end");
					alSendingCli.Add("write");
				}


				System.Collections.ArrayList lastCli = new System.Collections.ArrayList();
				// With forced registration, the server list is rebuilt in a second batch.
				// Registration is cleared, all servers are removed, servers are re-added, and then
				// the register mode is set.
				if(isSipServerOptChanged() == true && ckSipForcedReg.Checked == true)	//forced registration
				{
					lastCli.Add("con t");
					lastCli.Add("sip-ua");
					lastCli.Add("no register");
					lastCli.Add("no sip-server all");
					lastCli.Add("forced-registration");
					string sPort;
					// An empty port field falls back to 5060. An empty host skips that server.
					if(tbPrimarySipServer.Text.Length > 0)	//default value
					{
						// Example: host filled, port field empty and preference 128 produce
						// "sip-server <host> 5060 128".
						sPort = "5060";
						if(tbPrimarySipPort.Text.Length != 0)
						{
							sPort = tbPrimarySipPort.Text;
						}
						lastCli.Add("sip-server " + tbPrimarySipServer.Text + " " + sPort + " " + nudPrimarySipPref.Value.ToString());
					}
					if(tbSecondarySipServer.Text.Length > 0) //default value
					{
						sPort = "5060";
						if(tbSecondaryPort.Text.Length != 0)
						{
							sPort = tbSecondaryPort.Text;
						}
						lastCli.Add("sip-server " + tbSecondarySipServer.Text + " " + sPort + " " + nudSecondaryPref.Value.ToString());
					}
					// The register mode is added after the server lines, so it applies to the list
					// just rebuilt.
					if(rbNoRegister.Checked == true)
					{
						lastCli.Add("no register");
					}
					else
					if(rbE164.Checked == true)
					{
						lastCli.Add("register e164");
					}
					else
					{
						lastCli.Add("register gateway");
					}
					lastCli.Add("end");
					lastCli.Add("write");
				}

				// Sleep runs on the calling thread and delays the next send by the stated time.
				// The first batch is queued before either pause.
				try
				{
					if(((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection != null)
					{
						((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli((string[])alSendingCli.ToArray(typeof(System.String)));
						if(isSipServerOptChanged() == true && ckSipForcedReg.Checked == false)	//forced registration
						{
							//sleep 4 sec
							System.Threading.Thread.Sleep(4 * 1000);
							((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("write");
						}
						if(lastCli.Count > 0)
						{
							//sleep 800ms
							System.Threading.Thread.Sleep(800);
							((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli((string[])lastCli.ToArray(typeof(System.String)));
						}
					}
				}
				catch(System.Exception ex2)
				{
					MessageBox.Show(this, ex2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// The cursor is reset here only on an exception. Otherwise it stays a wait
					// cursor until a CLI reply arrives.
					this.Cursor = Cursors.Default;
				}
			}
			else
			{
				// If nothing is marked as changed, Apply just turns itself off.
				btnApply.Enabled = false;
			}
		}

		/// <summary>
		/// True if any of the ten SIP-related controls reports a change, including the three
		/// register-mode radio buttons and the forced-registration box.
		/// </summary>
		public bool isSipServerOptChanged()
		{
			if(ckSipForcedReg.isChanged() ||	//forced registration
				tbPrimarySipPort.isChanged() || tbPrimarySipServer.isChanged() ||
				tbSecondaryPort.isChanged() || tbSecondarySipServer.isChanged() ||
				nudPrimarySipPref.isChanged() || nudSecondaryPref.isChanged() ||
				rbE164.isChanged() || rbGateway.isChanged() || rbNoRegister.isChanged())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Public accessor for the current forced-registration checkbox state.
		/// </summary>
		public bool isForcedReg()
		{
			return ckSipForcedReg.Checked;	//forced registration
		}

		/// <summary>
		/// Returns the register mode as device text. "None" yields an empty string.
		/// </summary>
		public string getSipSvrRegText()
		{
			if(rbE164.Checked == true)
			{
				return "e164";
			}
			else
			if(rbGateway.Checked == true)
			{
				return "gateway";
			}
			return "";
		}

		/// <summary>
		/// Every editable control uses this handler to enable Apply.
		/// </summary>
		private void cbFaxProtocol_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Returns the live list control itself, so callers that change it change what the form
		/// shows.
		/// </summary>
		public CListView getDigitMapList()
		{
			return lvDigitMap;
		}

		public CListView getLineList()
		{
			return lvLine;
		}

		/// <summary>
		/// Both lvLine and lvTrunk use this handler. A new comparer is built for the clicked column
		/// each time.
		/// </summary>
		private void lvLine_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer lvwItemComparer = new ListViewItemComparer(e.Column);
			// m_oSorting is shared by both lists, so a click on one list flips the direction for
			// the other as well.
			switch(m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					// Example: with the state at None or Ascending, a click sorts descending. The
					// next click sorts ascending.
					lvwItemComparer.SortingType = SortOrder.Descending;
					((ListView)sender).ListViewItemSorter = lvwItemComparer;
					((ListView)sender).Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					lvwItemComparer.SortingType = SortOrder.Ascending;
					((ListView)sender).ListViewItemSorter = lvwItemComparer;
					((ListView)sender).Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		public bool isDuplicateLinePattern(string sPattern)
		{
			int nDupCount = 0;
			for(int i=0; i<lvLine.Items.Count; i++)
			{
				VPortItem vpItem = lvLine.Items[i] as VPortItem;
				// This dereferences vpItem before its null check, so a row that is not a VPortItem
				// throws here.
				Debug.println("dest.pattern -> " + vpItem.DestinationPattern + " : " + sPattern);
				// The comparison is exact and case-sensitive, so "9T" and "9t" count as different
				// patterns.
				if(vpItem != null && vpItem.DestinationPattern.CompareTo(sPattern) == 0)
				{
					nDupCount++;
				}
			}

			// The count includes the item being edited, so more than one match means there is a
			// duplicate.
			if(nDupCount > 1)
			{
				return true;
			}
			return false;
		}

		private void ckSipForcedReg_CheckedChanged(object sender, EventArgs e)
		{
			// SIP server fields can be edited only while forced registration is checked.
			gbSipServer.Enabled = ckSipForcedReg.Checked;
			// Toggling the box alone counts as a change and enables Apply.
			btnApply.Enabled = true;
		}
	}
}
