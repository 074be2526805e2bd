using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using XPTable.Models;
using XPTable.Editors;
using XPTable.Events;

using weltedex.share.control;


namespace weltedex.ui.services.conference.prop
{
	public partial class ConferencePropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds every tab with layout suspended until all children are added. The video group
		/// starts disabled. Priority ranges 0–7 (default 3, zero highest); participants range 1–16.
		/// </summary>
		private void InitializeComponent()
		{
			XPTable.Models.DataSourceColumnBinder b = new XPTable.Models.DataSourceColumnBinder();
			XPTable.Models.DataSourceColumnBinder e = new XPTable.Models.DataSourceColumnBinder();
			this.tcConference = new System.Windows.Forms.TabControl();
			this.tpSettings = new System.Windows.Forms.TabPage();
			this.llThirdMediaClass = new System.Windows.Forms.LinkLabel();
			this.cbThirdMediaClass = new weltedex.share.control.CComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.llSecondMediaClass = new System.Windows.Forms.LinkLabel();
			this.cbSecondMediaClass = new weltedex.share.control.CComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cbSpeakMode = new weltedex.share.control.CComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbEncryptionMode = new weltedex.share.control.CComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.nudPriority = new weltedex.share.control.CNumericUpDown();
			this.gbSecretRoom = new System.Windows.Forms.GroupBox();
			this.lbPasswordDesc = new System.Windows.Forms.Label();
			this.tbRoomPassword = new weltedex.share.control.CTextBox();
			this.lbRoomPassword = new System.Windows.Forms.Label();
			this.llMediaClass = new System.Windows.Forms.LinkLabel();
			this.llPartition = new System.Windows.Forms.LinkLabel();
			this.label21 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.lbMaxParty = new System.Windows.Forms.Label();
			this.udMaxParty = new weltedex.share.control.CNumericUpDown();
			this.ckSecretRoom = new weltedex.share.control.CCheckBox();
			this.cbMediaClass = new weltedex.share.control.CComboBox();
			this.label22 = new System.Windows.Forms.Label();
			this.cbPartition = new weltedex.share.control.CComboBox();
			this.lbPartition = new System.Windows.Forms.Label();
			this.ckAllowNoneSecCall = new weltedex.share.control.CCheckBox();
			this.ckVoiceSwitching = new weltedex.share.control.CCheckBox();
			this.ckClose = new weltedex.share.control.CCheckBox();
			this.cbMediaType = new weltedex.share.control.CComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cbConferenceType = new weltedex.share.control.CComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.tbConferenceAddress = new weltedex.share.control.CTextBox();
			this.lbConferenceNumber = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbConferenceName = new weltedex.share.control.CTextBox();
			this.gbVideo = new System.Windows.Forms.GroupBox();
			this.tcVideo = new System.Windows.Forms.TabControl();
			this.tpEndPoint = new System.Windows.Forms.TabPage();
			this.groupEndPoint = new System.Windows.Forms.GroupBox();
			this.cbDynamicControl = new weltedex.share.control.CComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.m_cbEndFrameRate = new weltedex.share.control.CComboBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.cbEndPictureSize = new weltedex.share.control.CComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.cbEndTargetRate = new weltedex.share.control.CComboBox();
			this.m_ckEndPoint = new weltedex.share.control.CCheckBox();
			this.tpLayout = new System.Windows.Forms.TabPage();
			this.gbFloorAssignMode = new System.Windows.Forms.GroupBox();
			this.rbFloorRequest = new weltedex.share.control.CRadioButton();
			this.rbFloorRelease = new weltedex.share.control.CRadioButton();
			this.gbVideoLayout = new System.Windows.Forms.GroupBox();
			this.cbPartyNum = new weltedex.share.control.CComboBox();
			this.pnlLayout = new System.Windows.Forms.Panel();
			this.pbVideoLayout = new System.Windows.Forms.PictureBox();
			this.cmVideoLayout = new System.Windows.Forms.ContextMenu();
			this.miVideoLayoutClear = new System.Windows.Forms.MenuItem();
			this.miClearAll = new System.Windows.Forms.MenuItem();
			this.gbColor = new System.Windows.Forms.GroupBox();
			this.pnlBackColor = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.pnlEmptyColor = new System.Windows.Forms.Panel();
			this.ckEmptyLineColor = new weltedex.share.control.CCheckBox();
			this.pnlFloorColor = new System.Windows.Forms.Panel();
			this.ckFloorLineColor = new weltedex.share.control.CCheckBox();
			this.pnlBorderColor = new System.Windows.Forms.Panel();
			this.ckBorderLineColor = new weltedex.share.control.CCheckBox();
			this.gbDisplayPartyName = new System.Windows.Forms.GroupBox();
			this.cbDisplayNameSize = new weltedex.share.control.CComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.cbDisplayNameLayout = new weltedex.share.control.CComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cbArrangeMode = new weltedex.share.control.CComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.ckMicOff = new weltedex.share.control.CCheckBox();
			this.cbLayoutMode = new weltedex.share.control.CComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.gbFloorFullScreen = new System.Windows.Forms.GroupBox();
			this.ckAsymmetric = new weltedex.share.control.CCheckBox();
			this.ckSymmetric = new weltedex.share.control.CCheckBox();
			this.ckDisplayPartyName = new weltedex.share.control.CCheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tpParticipants = new System.Windows.Forms.TabPage();
			this.pnlPartyCenter = new System.Windows.Forms.Panel();
			this.pnlRight = new System.Windows.Forms.Panel();
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.tParticipants = new weltedex.share.control.CTable();
			this.cmParticipant = new XPTable.Models.ColumnModel();
			this.tcNumber = new XPTable.Models.TextColumn();
			this.tcPartition = new XPTable.Models.TextColumn();
			this.tcUserName = new XPTable.Models.TextColumn();
			this.tcType = new XPTable.Models.TextColumn();
			this.tcUserClass = new XPTable.Models.ComboBoxColumn();
			this.tcMediaType = new XPTable.Models.ComboBoxColumn();
			this.tcPosition = new XPTable.Models.ImageColumn();
			this.tcDisplayName = new XPTable.Models.TextColumn();
			this.tcMediaClass = new XPTable.Models.ComboBoxColumn();
			this.cmPhoneNumber = new System.Windows.Forms.ContextMenu();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.tmParticipant = new XPTable.Models.TableModel();
			this.label10 = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlLeft = new System.Windows.Forms.Panel();
			this.m_KeyInDesc = new System.Windows.Forms.Label();
			this.m_btnAdd = new System.Windows.Forms.Button();
			this.label18 = new System.Windows.Forms.Label();
			this.m_tbUserPhoneAddress = new weltedex.share.control.CTextBox();
			this.m_lvUsers = new weltedex.share.control.CListView();
			this.chAddress = new System.Windows.Forms.ColumnHeader();
			this.chPartition = new System.Windows.Forms.ColumnHeader();
			this.chUserName = new System.Windows.Forms.ColumnHeader();
			this.pnlPartyTop = new System.Windows.Forms.Panel();
			this.m_oFilterBox = new weltedex.ui.search.FilterBox();
			this.tpVirtual = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnAddAudience = new RibbonStyle.RibbonMenuButton();
			this.btnDeleteAudience = new RibbonStyle.RibbonMenuButton();
			this.tAudiences = new weltedex.share.control.CTable();
			this.cmAudience = new XPTable.Models.ColumnModel();
			this.tcName = new XPTable.Models.TextColumn();
			this.tcIpAddress = new XPTable.Models.TextColumn();
			this.tcBcMediaType = new XPTable.Models.ComboBoxColumn();
			this.tcAudioPort = new XPTable.Models.TextColumn();
			this.tcVideoPort = new XPTable.Models.TextColumn();
			this.tmAudience = new XPTable.Models.TableModel();
			this.lbSelectedBroadcastingServer = new System.Windows.Forms.Label();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lbBroadcastingServer = new System.Windows.Forms.Label();
			this.lvBroadcasting = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.m_oStartTime = new weltedex.share.control.CDateTimePicker();
			this.tcConference.SuspendLayout();
			this.tpSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPriority)).BeginInit();
			this.gbSecretRoom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udMaxParty)).BeginInit();
			this.gbVideo.SuspendLayout();
			this.tcVideo.SuspendLayout();
			this.tpEndPoint.SuspendLayout();
			this.groupEndPoint.SuspendLayout();
			this.tpLayout.SuspendLayout();
			this.gbFloorAssignMode.SuspendLayout();
			this.gbVideoLayout.SuspendLayout();
			this.pnlLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbVideoLayout)).BeginInit();
			this.gbColor.SuspendLayout();
			this.gbDisplayPartyName.SuspendLayout();
			this.gbFloorFullScreen.SuspendLayout();
			this.tpParticipants.SuspendLayout();
			this.pnlPartyCenter.SuspendLayout();
			this.pnlRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tParticipants)).BeginInit();
			this.pnlLeft.SuspendLayout();
			this.pnlPartyTop.SuspendLayout();
			this.tpVirtual.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tAudiences)).BeginInit();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// tcConference
			//
			this.tcConference.Controls.Add(this.tpSettings);
			this.tcConference.Controls.Add(this.tpParticipants);
			this.tcConference.Controls.Add(this.tpVirtual);
			this.tcConference.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcConference.Location = new System.Drawing.Point(0, 0);
			this.tcConference.Name = "tcConference";
			this.tcConference.SelectedIndex = 0;
			this.tcConference.Size = new System.Drawing.Size(802, 547);
			this.tcConference.TabIndex = 3;
			//
			// tpSettings
			//
			this.tpSettings.BackColor = System.Drawing.SystemColors.Control;
			this.tpSettings.Controls.Add(this.llThirdMediaClass);
			this.tpSettings.Controls.Add(this.cbThirdMediaClass);
			this.tpSettings.Controls.Add(this.label5);
			this.tpSettings.Controls.Add(this.llSecondMediaClass);
			this.tpSettings.Controls.Add(this.cbSecondMediaClass);
			this.tpSettings.Controls.Add(this.label4);
			this.tpSettings.Controls.Add(this.cbSpeakMode);
			this.tpSettings.Controls.Add(this.label7);
			this.tpSettings.Controls.Add(this.cbEncryptionMode);
			this.tpSettings.Controls.Add(this.label3);
			this.tpSettings.Controls.Add(this.nudPriority);
			this.tpSettings.Controls.Add(this.gbSecretRoom);
			this.tpSettings.Controls.Add(this.llMediaClass);
			this.tpSettings.Controls.Add(this.llPartition);
			this.tpSettings.Controls.Add(this.label21);
			this.tpSettings.Controls.Add(this.label20);
			this.tpSettings.Controls.Add(this.lbMaxParty);
			this.tpSettings.Controls.Add(this.udMaxParty);
			this.tpSettings.Controls.Add(this.ckSecretRoom);
			this.tpSettings.Controls.Add(this.cbMediaClass);
			this.tpSettings.Controls.Add(this.label22);
			this.tpSettings.Controls.Add(this.cbPartition);
			this.tpSettings.Controls.Add(this.lbPartition);
			this.tpSettings.Controls.Add(this.ckAllowNoneSecCall);
			this.tpSettings.Controls.Add(this.ckVoiceSwitching);
			this.tpSettings.Controls.Add(this.ckClose);
			this.tpSettings.Controls.Add(this.cbMediaType);
			this.tpSettings.Controls.Add(this.label6);
			this.tpSettings.Controls.Add(this.cbConferenceType);
			this.tpSettings.Controls.Add(this.label13);
			this.tpSettings.Controls.Add(this.tbConferenceAddress);
			this.tpSettings.Controls.Add(this.lbConferenceNumber);
			this.tpSettings.Controls.Add(this.tbDescription);
			this.tpSettings.Controls.Add(this.label9);
			this.tpSettings.Controls.Add(this.tbConferenceName);
			this.tpSettings.Controls.Add(this.gbVideo);
			this.tpSettings.Controls.Add(this.label1);
			this.tpSettings.Location = new System.Drawing.Point(4, 22);
			this.tpSettings.Name = "tpSettings";
			this.tpSettings.Size = new System.Drawing.Size(794, 521);
			this.tpSettings.TabIndex = 0;
			this.tpSettings.Text = "General";
			//
			// llThirdMediaClass
			//
			this.llThirdMediaClass.AutoSize = true;
			this.llThirdMediaClass.Location = new System.Drawing.Point(330, 240);
			this.llThirdMediaClass.Name = "llThirdMediaClass";
			this.llThirdMediaClass.Size = new System.Drawing.Size(26, 12);
			this.llThirdMediaClass.TabIndex = 38;
			this.llThirdMediaClass.TabStop = true;
			this.llThirdMediaClass.Text = "Edit";
			this.llThirdMediaClass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llThirdMediaClass_LinkClicked);
			//
			// cbThirdMediaClass
			//
			this.cbThirdMediaClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbThirdMediaClass.Location = new System.Drawing.Point(170, 235);
			this.cbThirdMediaClass.Name = "cbThirdMediaClass";
			this.cbThirdMediaClass.Size = new System.Drawing.Size(152, 20);
			this.cbThirdMediaClass.TabIndex = 13;
			this.cbThirdMediaClass.SelectedIndexChanged += new System.EventHandler(this.cbThirdMediaClass_SelectedIndexChanged);
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 239);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(110, 12);
			this.label5.TabIndex = 37;
			this.label5.Text = "Third Media Class";
			//
			// llSecondMediaClass
			//
			this.llSecondMediaClass.AutoSize = true;
			this.llSecondMediaClass.Location = new System.Drawing.Point(330, 218);
			this.llSecondMediaClass.Name = "llSecondMediaClass";
			this.llSecondMediaClass.Size = new System.Drawing.Size(26, 12);
			this.llSecondMediaClass.TabIndex = 35;
			this.llSecondMediaClass.TabStop = true;
			this.llSecondMediaClass.Text = "Edit";
			this.llSecondMediaClass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llSecondMediaClass_LinkClicked);
			//
			// cbSecondMediaClass
			//
			this.cbSecondMediaClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSecondMediaClass.Location = new System.Drawing.Point(170, 210);
			this.cbSecondMediaClass.Name = "cbSecondMediaClass";
			this.cbSecondMediaClass.Size = new System.Drawing.Size(152, 20);
			this.cbSecondMediaClass.TabIndex = 12;
			this.cbSecondMediaClass.SelectedIndexChanged += new System.EventHandler(this.cbSecondMediaClass_SelectedIndexChanged);
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 215);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(142, 12);
			this.label4.TabIndex = 34;
			this.label4.Text = "Secondary Media Class";
			//
			// cbSpeakMode
			//
			this.cbSpeakMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSpeakMode.Location = new System.Drawing.Point(170, 320);
			this.cbSpeakMode.Name = "cbSpeakMode";
			this.cbSpeakMode.Size = new System.Drawing.Size(184, 20);
			this.cbSpeakMode.TabIndex = 17;
			//
			// label7
			//
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(24, 325);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(93, 12);
			this.label7.TabIndex = 32;
			this.label7.Text = "Speaking Mode";
			//
			// cbEncryptionMode
			//
			this.cbEncryptionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEncryptionMode.Location = new System.Drawing.Point(170, 344);
			this.cbEncryptionMode.Name = "cbEncryptionMode";
			this.cbEncryptionMode.Size = new System.Drawing.Size(184, 20);
			this.cbEncryptionMode.TabIndex = 18;
			this.cbEncryptionMode.SelectedIndexChanged += new System.EventHandler(this.cbEncryptionMode_SelectedIndexChanged);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 349);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(101, 12);
			this.label3.TabIndex = 32;
			this.label3.Text = "Encryption Mode";
			//
			// nudPriority
			//
			this.nudPriority.Location = new System.Drawing.Point(170, 295);
			this.nudPriority.Maximum = new System.Decimal(new int[] {
			7,
			0,
			0,
			0});
			this.nudPriority.Name = "nudPriority";
			this.nudPriority.Size = new System.Drawing.Size(53, 21);
			this.nudPriority.TabIndex = 16;
			this.nudPriority.Value = new System.Decimal(new int[] {
			3,
			0,
			0,
			0});
			//
			// gbSecretRoom
			//
			this.gbSecretRoom.Controls.Add(this.lbPasswordDesc);
			this.gbSecretRoom.Controls.Add(this.tbRoomPassword);
			this.gbSecretRoom.Controls.Add(this.lbRoomPassword);
			this.gbSecretRoom.Location = new System.Drawing.Point(24, 460);
			this.gbSecretRoom.Name = "gbSecretRoom";
			this.gbSecretRoom.Size = new System.Drawing.Size(330, 48);
			this.gbSecretRoom.TabIndex = 24;
			this.gbSecretRoom.TabStop = false;
			//
			// lbPasswordDesc
			//
			this.lbPasswordDesc.AutoSize = true;
			this.lbPasswordDesc.Location = new System.Drawing.Point(216, 21);
			this.lbPasswordDesc.Name = "lbPasswordDesc";
			this.lbPasswordDesc.Size = new System.Drawing.Size(48, 12);
			this.lbPasswordDesc.TabIndex = 24;
			this.lbPasswordDesc.Text = "(4 digit)";
			//
			// tbRoomPassword
			//
			this.tbRoomPassword.Location = new System.Drawing.Point(144, 16);
			this.tbRoomPassword.MaxLength = 4;
			this.tbRoomPassword.Name = "tbRoomPassword";
			this.tbRoomPassword.PasswordChar = '*';
			this.tbRoomPassword.Size = new System.Drawing.Size(64, 21);
			this.tbRoomPassword.TabIndex = 12;
			//
			// lbRoomPassword
			//
			this.lbRoomPassword.AutoSize = true;
			this.lbRoomPassword.Location = new System.Drawing.Point(24, 21);
			this.lbRoomPassword.Name = "lbRoomPassword";
			this.lbRoomPassword.Size = new System.Drawing.Size(99, 12);
			this.lbRoomPassword.TabIndex = 21;
			this.lbRoomPassword.Text = "Room Password";
			//
			// llMediaClass
			//
			this.llMediaClass.AutoSize = true;
			this.llMediaClass.Location = new System.Drawing.Point(330, 192);
			this.llMediaClass.Name = "llMediaClass";
			this.llMediaClass.Size = new System.Drawing.Size(26, 12);
			this.llMediaClass.TabIndex = 27;
			this.llMediaClass.TabStop = true;
			this.llMediaClass.Text = "Edit";
			this.llMediaClass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llMediaClass_LinkClicked);
			//
			// llPartition
			//
			this.llPartition.AutoSize = true;
			this.llPartition.Location = new System.Drawing.Point(330, 168);
			this.llPartition.Name = "llPartition";
			this.llPartition.Size = new System.Drawing.Size(26, 12);
			this.llPartition.TabIndex = 27;
			this.llPartition.TabStop = true;
			this.llPartition.Text = "Edit";
			this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
			//
			// label21
			//
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(229, 300);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(125, 12);
			this.label21.TabIndex = 23;
			this.label21.Text = "(Zero is high priority)";
			//
			// label20
			//
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(24, 300);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(113, 12);
			this.label20.TabIndex = 23;
			this.label20.Text = "Conference Priority";
			//
			// lbMaxParty
			//
			this.lbMaxParty.AutoSize = true;
			this.lbMaxParty.Location = new System.Drawing.Point(24, 275);
			this.lbMaxParty.Name = "lbMaxParty";
			this.lbMaxParty.Size = new System.Drawing.Size(97, 12);
			this.lbMaxParty.TabIndex = 23;
			this.lbMaxParty.Text = "Max Participant ";
			//
			// udMaxParty
			//
			this.udMaxParty.Location = new System.Drawing.Point(170, 270);
			this.udMaxParty.Maximum = new System.Decimal(new int[] {
			16,
			0,
			0,
			0});
			this.udMaxParty.Minimum = new System.Decimal(new int[] {
			1,
			0,
			0,
			0});
			this.udMaxParty.Name = "udMaxParty";
			this.udMaxParty.Size = new System.Drawing.Size(184, 21);
			this.udMaxParty.TabIndex = 15;
			this.udMaxParty.Value = new System.Decimal(new int[] {
			16,
			0,
			0,
			0});
			//
			// ckSecretRoom
			//
			this.ckSecretRoom.Location = new System.Drawing.Point(24, 440);
			this.ckSecretRoom.Name = "ckSecretRoom";
			this.ckSecretRoom.Size = new System.Drawing.Size(104, 24);
			this.ckSecretRoom.TabIndex = 23;
			this.ckSecretRoom.Text = "Secret Room";
			this.ckSecretRoom.CheckedChanged += new System.EventHandler(this.ckSecretRoom_CheckedChanged);
			//
			// cbMediaClass
			//
			this.cbMediaClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMediaClass.Location = new System.Drawing.Point(170, 184);
			this.cbMediaClass.Name = "cbMediaClass";
			this.cbMediaClass.Size = new System.Drawing.Size(152, 20);
			this.cbMediaClass.TabIndex = 11;
			this.cbMediaClass.SelectedIndexChanged += new System.EventHandler(this.cbMediaClass_SelectedIndexChanged);
			//
			// label22
			//
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(24, 190);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(77, 12);
			this.label22.TabIndex = 20;
			this.label22.Text = "Media Class";
			//
			// cbPartition
			//
			this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartition.Location = new System.Drawing.Point(170, 160);
			this.cbPartition.Name = "cbPartition";
			this.cbPartition.Size = new System.Drawing.Size(152, 20);
			this.cbPartition.TabIndex = 10;
			this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
			//
			// lbPartition
			//
			this.lbPartition.AutoSize = true;
			this.lbPartition.Location = new System.Drawing.Point(24, 166);
			this.lbPartition.Name = "lbPartition";
			this.lbPartition.Size = new System.Drawing.Size(50, 12);
			this.lbPartition.TabIndex = 20;
			this.lbPartition.Text = "Partition";
			//
			// ckAllowNoneSecCall
			//
			this.ckAllowNoneSecCall.Location = new System.Drawing.Point(24, 377);
			this.ckAllowNoneSecCall.Name = "ckAllowNoneSecCall";
			this.ckAllowNoneSecCall.Size = new System.Drawing.Size(184, 24);
			this.ckAllowNoneSecCall.TabIndex = 20;
			this.ckAllowNoneSecCall.Text = "Allow None Security Call";
			//
			// ckVoiceSwitching
			//
			this.ckVoiceSwitching.Location = new System.Drawing.Point(24, 419);
			this.ckVoiceSwitching.Name = "ckVoiceSwitching";
			this.ckVoiceSwitching.Size = new System.Drawing.Size(184, 24);
			this.ckVoiceSwitching.TabIndex = 2;
			this.ckVoiceSwitching.Text = "Enable Voice Switching";
			this.ckVoiceSwitching.CheckedChanged += new System.EventHandler(this.ckVoiceSwitching_CheckedChanged);
			//
			// ckClose
			//
			this.ckClose.Checked = true;
			this.ckClose.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckClose.Location = new System.Drawing.Point(24, 398);
			this.ckClose.Name = "ckClose";
			this.ckClose.Size = new System.Drawing.Size(144, 24);
			this.ckClose.TabIndex = 2;
			this.ckClose.Text = "Close on Chair Out";
			//
			// cbMediaType
			//
			this.cbMediaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMediaType.Location = new System.Drawing.Point(170, 127);
			this.cbMediaType.Name = "cbMediaType";
			this.cbMediaType.Size = new System.Drawing.Size(184, 20);
			this.cbMediaType.TabIndex = 5;
			this.cbMediaType.SelectedIndexChanged += new System.EventHandler(this.cbMediaType_SelectedIndexChanged);
			//
			// label6
			//
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(24, 133);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(73, 12);
			this.label6.TabIndex = 17;
			this.label6.Text = "Media Type";
			//
			// cbConferenceType
			//
			this.cbConferenceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbConferenceType.Location = new System.Drawing.Point(170, 104);
			this.cbConferenceType.Name = "cbConferenceType";
			this.cbConferenceType.Size = new System.Drawing.Size(184, 20);
			this.cbConferenceType.TabIndex = 4;
			this.cbConferenceType.SelectedIndexChanged += new System.EventHandler(this.cbConferenceType_SelectedIndexChanged);
			//
			// label13
			//
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(24, 110);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(103, 12);
			this.label13.TabIndex = 17;
			this.label13.Text = "Conference Type";
			//
			// tbConferenceAddress
			//
			this.tbConferenceAddress.Location = new System.Drawing.Point(170, 80);
			this.tbConferenceAddress.Name = "tbConferenceAddress";
			this.tbConferenceAddress.Size = new System.Drawing.Size(184, 21);
			this.tbConferenceAddress.TabIndex = 3;
			//
			// lbConferenceNumber
			//
			this.lbConferenceNumber.AutoSize = true;
			this.lbConferenceNumber.Location = new System.Drawing.Point(24, 86);
			this.lbConferenceNumber.Name = "lbConferenceNumber";
			this.lbConferenceNumber.Size = new System.Drawing.Size(119, 12);
			this.lbConferenceNumber.TabIndex = 15;
			this.lbConferenceNumber.Text = "Conference Number";
			//
			// tbDescription
			//
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(170, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(598, 21);
			this.tbDescription.TabIndex = 2;
			//
			// label9
			//
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(24, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(68, 12);
			this.label9.TabIndex = 13;
			this.label9.Text = "Description";
			//
			// tbConferenceName
			//
			this.tbConferenceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbConferenceName.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.tbConferenceName.Location = new System.Drawing.Point(170, 16);
			this.tbConferenceName.Name = "tbConferenceName";
			this.tbConferenceName.Size = new System.Drawing.Size(598, 21);
			this.tbConferenceName.TabIndex = 0;
			//
			// gbVideo
			//
			this.gbVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbVideo.Controls.Add(this.tcVideo);
			this.gbVideo.Enabled = false;
			this.gbVideo.Location = new System.Drawing.Point(376, 72);
			this.gbVideo.Name = "gbVideo";
			this.gbVideo.Size = new System.Drawing.Size(392, 435);
			this.gbVideo.TabIndex = 30;
			this.gbVideo.TabStop = false;
			this.gbVideo.Text = " Video ";
			//
			// tcVideo
			//
			this.tcVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tcVideo.Controls.Add(this.tpEndPoint);
			this.tcVideo.Controls.Add(this.tpLayout);
			this.tcVideo.Location = new System.Drawing.Point(8, 16);
			this.tcVideo.Name = "tcVideo";
			this.tcVideo.SelectedIndex = 0;
			this.tcVideo.Size = new System.Drawing.Size(376, 411);
			this.tcVideo.TabIndex = 22;
			//
			// tpEndPoint
			//
			this.tpEndPoint.Controls.Add(this.groupEndPoint);
			this.tpEndPoint.Controls.Add(this.m_ckEndPoint);
			this.tpEndPoint.Location = new System.Drawing.Point(4, 22);
			this.tpEndPoint.Name = "tpEndPoint";
			this.tpEndPoint.Size = new System.Drawing.Size(368, 385);
			this.tpEndPoint.TabIndex = 1;
			this.tpEndPoint.Text = "Terminal";
			//
			// groupEndPoint
			//
			this.groupEndPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupEndPoint.Controls.Add(this.cbDynamicControl);
			this.groupEndPoint.Controls.Add(this.label17);
			this.groupEndPoint.Controls.Add(this.m_cbEndFrameRate);
			this.groupEndPoint.Controls.Add(this.label16);
			this.groupEndPoint.Controls.Add(this.label15);
			this.groupEndPoint.Controls.Add(this.cbEndPictureSize);
			this.groupEndPoint.Controls.Add(this.label14);
			this.groupEndPoint.Controls.Add(this.cbEndTargetRate);
			this.groupEndPoint.Enabled = false;
			this.groupEndPoint.Location = new System.Drawing.Point(24, 32);
			this.groupEndPoint.Name = "groupEndPoint";
			this.groupEndPoint.Size = new System.Drawing.Size(320, 330);
			this.groupEndPoint.TabIndex = 22;
			this.groupEndPoint.TabStop = false;
			//
			// cbDynamicControl
			//
			this.cbDynamicControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbDynamicControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDynamicControl.Location = new System.Drawing.Point(152, 96);
			this.cbDynamicControl.Name = "cbDynamicControl";
			this.cbDynamicControl.Size = new System.Drawing.Size(144, 20);
			this.cbDynamicControl.TabIndex = 25;
			//
			// label17
			//
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(16, 99);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(127, 12);
			this.label17.TabIndex = 24;
			this.label17.Text = "Dynamic Picture Size";
			//
			// m_cbEndFrameRate
			//
			this.m_cbEndFrameRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_cbEndFrameRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbEndFrameRate.Location = new System.Drawing.Point(152, 48);
			this.m_cbEndFrameRate.Name = "m_cbEndFrameRate";
			this.m_cbEndFrameRate.Size = new System.Drawing.Size(144, 20);
			this.m_cbEndFrameRate.TabIndex = 23;
			//
			// label16
			//
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(16, 51);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(70, 12);
			this.label16.TabIndex = 22;
			this.label16.Text = "Frame Rate";
			//
			// label15
			//
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(16, 75);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(73, 12);
			this.label15.TabIndex = 20;
			this.label15.Text = "Picture Size";
			//
			// cbEndPictureSize
			//
			this.cbEndPictureSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbEndPictureSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEndPictureSize.Location = new System.Drawing.Point(152, 72);
			this.cbEndPictureSize.Name = "cbEndPictureSize";
			this.cbEndPictureSize.Size = new System.Drawing.Size(144, 20);
			this.cbEndPictureSize.TabIndex = 21;
			//
			// label14
			//
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(16, 27);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(70, 12);
			this.label14.TabIndex = 18;
			this.label14.Text = "Target Rate";
			//
			// cbEndTargetRate
			//
			this.cbEndTargetRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbEndTargetRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEndTargetRate.Location = new System.Drawing.Point(152, 24);
			this.cbEndTargetRate.Name = "cbEndTargetRate";
			this.cbEndTargetRate.Size = new System.Drawing.Size(144, 20);
			this.cbEndTargetRate.TabIndex = 19;
			//
			// m_ckEndPoint
			//
			this.m_ckEndPoint.Location = new System.Drawing.Point(24, 14);
			this.m_ckEndPoint.Name = "m_ckEndPoint";
			this.m_ckEndPoint.Size = new System.Drawing.Size(232, 24);
			this.m_ckEndPoint.TabIndex = 0;
			this.m_ckEndPoint.Text = "Apply below settings to terminal";
			this.m_ckEndPoint.CheckedChanged += new System.EventHandler(this.m_ckEndPoint_CheckedChanged);
			//
			// tpLayout
			//
			this.tpLayout.Controls.Add(this.gbFloorAssignMode);
			this.tpLayout.Controls.Add(this.gbVideoLayout);
			this.tpLayout.Controls.Add(this.gbColor);
			this.tpLayout.Controls.Add(this.gbDisplayPartyName);
			this.tpLayout.Controls.Add(this.cbArrangeMode);
			this.tpLayout.Controls.Add(this.label12);
			this.tpLayout.Controls.Add(this.ckMicOff);
			this.tpLayout.Controls.Add(this.cbLayoutMode);
			this.tpLayout.Controls.Add(this.label2);
			this.tpLayout.Controls.Add(this.gbFloorFullScreen);
			this.tpLayout.Controls.Add(this.ckDisplayPartyName);
			this.tpLayout.Location = new System.Drawing.Point(4, 22);
			this.tpLayout.Name = "tpLayout";
			this.tpLayout.Size = new System.Drawing.Size(368, 385);
			this.tpLayout.TabIndex = 2;
			this.tpLayout.Text = "Layout";
			//
			// gbFloorAssignMode
			//
			this.gbFloorAssignMode.Controls.Add(this.rbFloorRequest);
			this.gbFloorAssignMode.Controls.Add(this.rbFloorRelease);
			this.gbFloorAssignMode.Location = new System.Drawing.Point(24, 152);
			this.gbFloorAssignMode.Name = "gbFloorAssignMode";
			this.gbFloorAssignMode.Size = new System.Drawing.Size(144, 88);
			this.gbFloorAssignMode.TabIndex = 15;
			this.gbFloorAssignMode.TabStop = false;
			this.gbFloorAssignMode.Text = "Floor Assign Mode";
			//
			// rbFloorRequest
			//
			this.rbFloorRequest.Location = new System.Drawing.Point(16, 48);
			this.rbFloorRequest.Name = "rbFloorRequest";
			this.rbFloorRequest.Size = new System.Drawing.Size(112, 24);
			this.rbFloorRequest.TabIndex = 1;
			this.rbFloorRequest.Text = "On Request";
			//
			// rbFloorRelease
			//
			this.rbFloorRelease.Checked = true;
			this.rbFloorRelease.Location = new System.Drawing.Point(16, 24);
			this.rbFloorRelease.Name = "rbFloorRelease";
			this.rbFloorRelease.Size = new System.Drawing.Size(112, 24);
			this.rbFloorRelease.TabIndex = 0;
			this.rbFloorRelease.TabStop = true;
			this.rbFloorRelease.Text = "After Release";
			//
			// gbVideoLayout
			//
			this.gbVideoLayout.Controls.Add(this.cbPartyNum);
			this.gbVideoLayout.Controls.Add(this.pnlLayout);
			this.gbVideoLayout.Location = new System.Drawing.Point(24, 72);
			this.gbVideoLayout.Name = "gbVideoLayout";
			this.gbVideoLayout.Size = new System.Drawing.Size(144, 72);
			this.gbVideoLayout.TabIndex = 9;
			this.gbVideoLayout.TabStop = false;
			this.gbVideoLayout.Text = "Video Layout";
			//
			// cbPartyNum
			//
			this.cbPartyNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartyNum.Location = new System.Drawing.Point(16, 24);
			this.cbPartyNum.Name = "cbPartyNum";
			this.cbPartyNum.Size = new System.Drawing.Size(46, 20);
			this.cbPartyNum.TabIndex = 16;
			this.cbPartyNum.SelectedIndexChanged += new System.EventHandler(this.cbPartyNum_SelectedIndexChanged);
			//
			// pnlLayout
			//
			this.pnlLayout.BackColor = System.Drawing.Color.White;
			this.pnlLayout.Controls.Add(this.pbVideoLayout);
			this.pnlLayout.Location = new System.Drawing.Point(72, 23);
			this.pnlLayout.Name = "pnlLayout";
			this.pnlLayout.Size = new System.Drawing.Size(36, 36);
			this.pnlLayout.TabIndex = 15;
			//
			// pbVideoLayout
			//
			this.pbVideoLayout.BackColor = System.Drawing.Color.White;
			this.pbVideoLayout.ContextMenu = this.cmVideoLayout;
			this.pbVideoLayout.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbVideoLayout.Location = new System.Drawing.Point(2, 2);
			this.pbVideoLayout.Name = "pbVideoLayout";
			this.pbVideoLayout.Size = new System.Drawing.Size(32, 32);
			this.pbVideoLayout.TabIndex = 14;
			this.pbVideoLayout.TabStop = false;
			this.pbVideoLayout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbVideoLayout_MouseDown);
			//
			// cmVideoLayout
			//
			this.cmVideoLayout.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miVideoLayoutClear,
			this.miClearAll});
			this.cmVideoLayout.Popup += new System.EventHandler(this.cmVideoLayout_Popup);
			//
			// miVideoLayoutClear
			//
			this.miVideoLayoutClear.Index = 0;
			this.miVideoLayoutClear.Text = "Clear";
			this.miVideoLayoutClear.Click += new System.EventHandler(this.miVideoLayoutClear_Click);
			//
			// miClearAll
			//
			this.miClearAll.Index = 1;
			this.miClearAll.Text = "Clear All";
			this.miClearAll.Click += new System.EventHandler(this.miClearAll_Click);
			//
			// gbColor
			//
			this.gbColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbColor.Controls.Add(this.pnlBackColor);
			this.gbColor.Controls.Add(this.label8);
			this.gbColor.Controls.Add(this.pnlEmptyColor);
			this.gbColor.Controls.Add(this.ckEmptyLineColor);
			this.gbColor.Controls.Add(this.pnlFloorColor);
			this.gbColor.Controls.Add(this.ckFloorLineColor);
			this.gbColor.Controls.Add(this.pnlBorderColor);
			this.gbColor.Controls.Add(this.ckBorderLineColor);
			this.gbColor.Location = new System.Drawing.Point(24, 248);
			this.gbColor.Name = "gbColor";
			this.gbColor.Size = new System.Drawing.Size(320, 88);
			this.gbColor.TabIndex = 13;
			this.gbColor.TabStop = false;
			this.gbColor.Text = "Color";
			//
			// pnlBackColor
			//
			this.pnlBackColor.BackColor = System.Drawing.Color.Black;
			this.pnlBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pnlBackColor.Location = new System.Drawing.Point(256, 19);
			this.pnlBackColor.Name = "pnlBackColor";
			this.pnlBackColor.Size = new System.Drawing.Size(16, 16);
			this.pnlBackColor.TabIndex = 8;
			this.pnlBackColor.Click += new System.EventHandler(this.pnlBackColor_Click);
			//
			// label8
			//
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(168, 21);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 12);
			this.label8.TabIndex = 7;
			this.label8.Text = "Background";
			//
			// pnlEmptyColor
			//
			this.pnlEmptyColor.BackColor = System.Drawing.Color.Blue;
			this.pnlEmptyColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlEmptyColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pnlEmptyColor.Location = new System.Drawing.Point(136, 58);
			this.pnlEmptyColor.Name = "pnlEmptyColor";
			this.pnlEmptyColor.Size = new System.Drawing.Size(16, 16);
			this.pnlEmptyColor.TabIndex = 6;
			this.pnlEmptyColor.Click += new System.EventHandler(this.pnlEmptyColor_Click);
			//
			// ckEmptyLineColor
			//
			this.ckEmptyLineColor.Location = new System.Drawing.Point(16, 56);
			this.ckEmptyLineColor.Name = "ckEmptyLineColor";
			this.ckEmptyLineColor.Size = new System.Drawing.Size(122, 24);
			this.ckEmptyLineColor.TabIndex = 5;
			this.ckEmptyLineColor.Text = "Background Line";
			//
			// pnlFloorColor
			//
			this.pnlFloorColor.BackColor = System.Drawing.Color.White;
			this.pnlFloorColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlFloorColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pnlFloorColor.Location = new System.Drawing.Point(136, 38);
			this.pnlFloorColor.Name = "pnlFloorColor";
			this.pnlFloorColor.Size = new System.Drawing.Size(16, 16);
			this.pnlFloorColor.TabIndex = 4;
			this.pnlFloorColor.Click += new System.EventHandler(this.pnlFloorColor_Click);
			//
			// ckFloorLineColor
			//
			this.ckFloorLineColor.Location = new System.Drawing.Point(16, 36);
			this.ckFloorLineColor.Name = "ckFloorLineColor";
			this.ckFloorLineColor.Size = new System.Drawing.Size(88, 24);
			this.ckFloorLineColor.TabIndex = 3;
			this.ckFloorLineColor.Text = "Floor Line";
			//
			// pnlBorderColor
			//
			this.pnlBorderColor.BackColor = System.Drawing.Color.Black;
			this.pnlBorderColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBorderColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pnlBorderColor.Location = new System.Drawing.Point(136, 18);
			this.pnlBorderColor.Name = "pnlBorderColor";
			this.pnlBorderColor.Size = new System.Drawing.Size(16, 16);
			this.pnlBorderColor.TabIndex = 1;
			this.pnlBorderColor.Click += new System.EventHandler(this.pnlBorderColor_Click);
			//
			// ckBorderLineColor
			//
			this.ckBorderLineColor.Location = new System.Drawing.Point(16, 16);
			this.ckBorderLineColor.Name = "ckBorderLineColor";
			this.ckBorderLineColor.Size = new System.Drawing.Size(96, 24);
			this.ckBorderLineColor.TabIndex = 2;
			this.ckBorderLineColor.Text = "Border Line";
			//
			// gbDisplayPartyName
			//
			this.gbDisplayPartyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbDisplayPartyName.Controls.Add(this.cbDisplayNameSize);
			this.gbDisplayPartyName.Controls.Add(this.label19);
			this.gbDisplayPartyName.Controls.Add(this.cbDisplayNameLayout);
			this.gbDisplayPartyName.Controls.Add(this.label11);
			this.gbDisplayPartyName.Enabled = false;
			this.gbDisplayPartyName.Location = new System.Drawing.Point(184, 169);
			this.gbDisplayPartyName.Name = "gbDisplayPartyName";
			this.gbDisplayPartyName.Size = new System.Drawing.Size(160, 71);
			this.gbDisplayPartyName.TabIndex = 12;
			this.gbDisplayPartyName.TabStop = false;
			//
			// cbDisplayNameSize
			//
			this.cbDisplayNameSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDisplayNameSize.Location = new System.Drawing.Point(64, 40);
			this.cbDisplayNameSize.Name = "cbDisplayNameSize";
			this.cbDisplayNameSize.Size = new System.Drawing.Size(88, 20);
			this.cbDisplayNameSize.TabIndex = 9;
			//
			// label19
			//
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(14, 45);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(30, 12);
			this.label19.TabIndex = 8;
			this.label19.Text = "Size";
			//
			// cbDisplayNameLayout
			//
			this.cbDisplayNameLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDisplayNameLayout.Location = new System.Drawing.Point(64, 16);
			this.cbDisplayNameLayout.Name = "cbDisplayNameLayout";
			this.cbDisplayNameLayout.Size = new System.Drawing.Size(88, 20);
			this.cbDisplayNameLayout.TabIndex = 5;
			//
			// label11
			//
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(14, 21);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(43, 12);
			this.label11.TabIndex = 4;
			this.label11.Text = "Layout";
			//
			// cbArrangeMode
			//
			this.cbArrangeMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbArrangeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbArrangeMode.Location = new System.Drawing.Point(128, 40);
			this.cbArrangeMode.Name = "cbArrangeMode";
			this.cbArrangeMode.Size = new System.Drawing.Size(216, 20);
			this.cbArrangeMode.TabIndex = 8;
			this.cbArrangeMode.SelectedIndexChanged += new System.EventHandler(this.cbArrangeMode_SelectedIndexChanged);
			//
			// label12
			//
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(24, 45);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(85, 12);
			this.label12.TabIndex = 7;
			this.label12.Text = "Arrange Mode";
			//
			// ckMicOff
			//
			this.ckMicOff.Location = new System.Drawing.Point(24, 336);
			this.ckMicOff.Name = "ckMicOff";
			this.ckMicOff.Size = new System.Drawing.Size(208, 24);
			this.ckMicOff.TabIndex = 14;
			this.ckMicOff.Text = "Mic Off of Invisible Participant";
			this.ckMicOff.Visible = false;
			//
			// cbLayoutMode
			//
			this.cbLayoutMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbLayoutMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLayoutMode.Location = new System.Drawing.Point(128, 16);
			this.cbLayoutMode.Name = "cbLayoutMode";
			this.cbLayoutMode.Size = new System.Drawing.Size(216, 20);
			this.cbLayoutMode.TabIndex = 2;
			this.cbLayoutMode.SelectedIndexChanged += new System.EventHandler(this.cbLayoutMode_SelectedIndexChanged);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 12);
			this.label2.TabIndex = 1;
			this.label2.Text = "Layout Mode";
			//
			// gbFloorFullScreen
			//
			this.gbFloorFullScreen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbFloorFullScreen.Controls.Add(this.ckAsymmetric);
			this.gbFloorFullScreen.Controls.Add(this.ckSymmetric);
			this.gbFloorFullScreen.Location = new System.Drawing.Point(184, 72);
			this.gbFloorFullScreen.Name = "gbFloorFullScreen";
			this.gbFloorFullScreen.Size = new System.Drawing.Size(160, 72);
			this.gbFloorFullScreen.TabIndex = 10;
			this.gbFloorFullScreen.TabStop = false;
			this.gbFloorFullScreen.Text = "Floor to Full Screen";
			//
			// ckAsymmetric
			//
			this.ckAsymmetric.Location = new System.Drawing.Point(24, 40);
			this.ckAsymmetric.Name = "ckAsymmetric";
			this.ckAsymmetric.Size = new System.Drawing.Size(96, 24);
			this.ckAsymmetric.TabIndex = 1;
			this.ckAsymmetric.Text = "Asymmetric";
			//
			// ckSymmetric
			//
			this.ckSymmetric.Checked = true;
			this.ckSymmetric.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckSymmetric.Location = new System.Drawing.Point(24, 16);
			this.ckSymmetric.Name = "ckSymmetric";
			this.ckSymmetric.Size = new System.Drawing.Size(96, 24);
			this.ckSymmetric.TabIndex = 0;
			this.ckSymmetric.Text = "Symmetric";
			//
			// ckDisplayPartyName
			//
			this.ckDisplayPartyName.Location = new System.Drawing.Point(184, 150);
			this.ckDisplayPartyName.Name = "ckDisplayPartyName";
			this.ckDisplayPartyName.Size = new System.Drawing.Size(176, 27);
			this.ckDisplayPartyName.TabIndex = 11;
			this.ckDisplayPartyName.Text = "Display Participant Name";
			this.ckDisplayPartyName.CheckedChanged += new System.EventHandler(this.ckDisplayPartyName_CheckedChanged);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "Conference Name";
			//
			// tpParticipants
			//
			this.tpParticipants.Controls.Add(this.pnlPartyCenter);
			this.tpParticipants.Controls.Add(this.pnlPartyTop);
			this.tpParticipants.Location = new System.Drawing.Point(4, 22);
			this.tpParticipants.Name = "tpParticipants";
			this.tpParticipants.Size = new System.Drawing.Size(794, 521);
			this.tpParticipants.TabIndex = 1;
			this.tpParticipants.Text = "Participants";
			//
			// pnlPartyCenter
			//
			this.pnlPartyCenter.Controls.Add(this.pnlRight);
			this.pnlPartyCenter.Controls.Add(this.splitter1);
			this.pnlPartyCenter.Controls.Add(this.pnlLeft);
			this.pnlPartyCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPartyCenter.Location = new System.Drawing.Point(0, 88);
			this.pnlPartyCenter.Name = "pnlPartyCenter";
			this.pnlPartyCenter.Size = new System.Drawing.Size(794, 433);
			this.pnlPartyCenter.TabIndex = 20;
			//
			// pnlRight
			//
			this.pnlRight.Controls.Add(this.btnAdd);
			this.pnlRight.Controls.Add(this.btnDelete);
			this.pnlRight.Controls.Add(this.tParticipants);
			this.pnlRight.Controls.Add(this.label10);
			this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlRight.Location = new System.Drawing.Point(221, 0);
			this.pnlRight.Name = "pnlRight";
			this.pnlRight.Size = new System.Drawing.Size(573, 433);
			this.pnlRight.TabIndex = 19;
			//
			// btnAdd
			//
			this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnAdd.BackColor = System.Drawing.Color.Transparent;
			this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
			this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
			this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
			this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
			this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
			this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAdd.FadingSpeed = 20;
			this.btnAdd.FlatAppearance.BorderSize = 0;
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnAdd.Image = Properties.Resources.forward;
			this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(2, 156);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 43;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			//
			// btnDelete
			//
			this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
			this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
			this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
			this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
			this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.FadingSpeed = 20;
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDelete.Image = Properties.Resources.back;
			this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(2, 179);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 42;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			//
			// tParticipants
			//
			this.tParticipants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tParticipants.BorderColor = System.Drawing.Color.Black;
			this.tParticipants.ColumnModel = this.cmParticipant;
			this.tParticipants.ContextMenu = this.cmPhoneNumber;
			this.tParticipants.DataMember = null;
			this.tParticipants.DataSourceColumnBinder = b;
			this.tParticipants.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tParticipants.GridLines = XPTable.Models.GridLines.Rows;
			this.tParticipants.GridLineStyle = XPTable.Models.GridLineStyle.Dash;
			this.tParticipants.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tParticipants.Location = new System.Drawing.Point(28, 32);
			this.tParticipants.MultiSelect = true;
			this.tParticipants.Name = "tParticipants";
			this.tParticipants.NoItemsText = "";
			this.tParticipants.SelectionBackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
			this.tParticipants.SelectionForeColor = System.Drawing.Color.Black;
			this.tParticipants.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.tParticipants.Size = new System.Drawing.Size(530, 387);
			this.tParticipants.TabIndex = 15;
			this.tParticipants.TableModel = this.tmParticipant;
			this.tParticipants.Text = "table1";
			this.tParticipants.UnfocusedBorderColor = System.Drawing.Color.Black;
			this.tParticipants.CellMouseEnter += new XPTable.Events.CellMouseEventHandler(this.tParticipants_CellMouseEnter);
			this.tParticipants.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tParticipants_MouseDown);
			this.tParticipants.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.tParticipants_SelectionChanged);
			this.tParticipants.CellMouseDown += new XPTable.Events.CellMouseEventHandler(this.tParticipants_CellMouseDown);
			//
			// cmParticipant
			//
			this.cmParticipant.Columns.AddRange(new XPTable.Models.Column[] {
			this.tcNumber,
			this.tcPartition,
			this.tcUserName,
			this.tcType,
			this.tcUserClass,
			this.tcMediaType,
			this.tcPosition,
			this.tcDisplayName,
			this.tcMediaClass});
			this.cmParticipant.HeaderHeight = 16;
			//
			// tcNumber
			//
			this.tcNumber.Text = "Number";
			this.tcNumber.Width = 65;
			//
			// tcPartition
			//
			this.tcPartition.Text = "Partition";
			this.tcPartition.Width = 60;
			//
			// tcUserName
			//
			this.tcUserName.Text = "User";
			this.tcUserName.Width = 60;
			//
			// tcType
			//
			this.tcType.Text = "Type";
			this.tcType.Width = 50;
			//
			// tcUserClass
			//
			this.tcUserClass.Text = "User Class";
			//
			// tcMediaType
			//
			this.tcMediaType.Text = "Media Type";
			this.tcMediaType.Width = 67;
			//
			// tcPosition
			//
			this.tcPosition.Text = "Position";
			this.tcPosition.Width = 50;
			//
			// tcDisplayName
			//
			this.tcDisplayName.Text = "Display Name";
			this.tcDisplayName.Width = 80;
			//
			// tcMediaClass
			//
			this.tcMediaClass.Text = "Media Class";
			//
			// cmPhoneNumber
			//
			this.cmPhoneNumber.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miProperties});
			//
			// miProperties
			//
			this.miProperties.Index = 0;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			//
			// tmParticipant
			//
			this.tmParticipant.RowHeight = 28;
			//
			// label10
			//
			this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label10.ForeColor = System.Drawing.Color.White;
			this.label10.Location = new System.Drawing.Point(28, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(530, 16);
			this.label10.TabIndex = 14;
			this.label10.Text = "Conference Participants";
			//
			// splitter1
			//
			this.splitter1.Location = new System.Drawing.Point(218, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 433);
			this.splitter1.TabIndex = 18;
			this.splitter1.TabStop = false;
			//
			// pnlLeft
			//
			this.pnlLeft.Controls.Add(this.m_KeyInDesc);
			this.pnlLeft.Controls.Add(this.m_btnAdd);
			this.pnlLeft.Controls.Add(this.label18);
			this.pnlLeft.Controls.Add(this.m_tbUserPhoneAddress);
			this.pnlLeft.Controls.Add(this.m_lvUsers);
			this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pnlLeft.Location = new System.Drawing.Point(0, 0);
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.Size = new System.Drawing.Size(218, 433);
			this.pnlLeft.TabIndex = 16;
			//
			// m_KeyInDesc
			//
			this.m_KeyInDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_KeyInDesc.AutoSize = true;
			this.m_KeyInDesc.Location = new System.Drawing.Point(16, 345);
			this.m_KeyInDesc.Name = "m_KeyInDesc";
			this.m_KeyInDesc.Size = new System.Drawing.Size(147, 13);
			this.m_KeyInDesc.TabIndex = 12;
			this.m_KeyInDesc.Text = "Enter External Phone Number";
			//
			// m_btnAdd
			//
			this.m_btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnAdd.Location = new System.Drawing.Point(138, 393);
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.Size = new System.Drawing.Size(72, 24);
			this.m_btnAdd.TabIndex = 11;
			this.m_btnAdd.Text = "Add";
			this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
			//
			// label18
			//
			this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.label18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.label18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label18.ForeColor = System.Drawing.Color.White;
			this.label18.Location = new System.Drawing.Point(16, 16);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(199, 16);
			this.label18.TabIndex = 13;
			this.label18.Text = "Phone Number";
			//
			// m_tbUserPhoneAddress
			//
			this.m_tbUserPhoneAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tbUserPhoneAddress.Location = new System.Drawing.Point(16, 361);
			this.m_tbUserPhoneAddress.Name = "m_tbUserPhoneAddress";
			this.m_tbUserPhoneAddress.Size = new System.Drawing.Size(194, 20);
			this.m_tbUserPhoneAddress.TabIndex = 10;
			//
			// m_lvUsers
			//
			this.m_lvUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chAddress,
			this.chPartition,
			this.chUserName});
			this.m_lvUsers.ContextMenu = this.cmPhoneNumber;
			this.m_lvUsers.FullRowSelect = true;
			this.m_lvUsers.GridLines = true;
			this.m_lvUsers.IsSubItemNotChanged = false;
			this.m_lvUsers.Location = new System.Drawing.Point(16, 32);
			this.m_lvUsers.Name = "m_lvUsers";
			this.m_lvUsers.Size = new System.Drawing.Size(199, 307);
			this.m_lvUsers.TabIndex = 8;
			this.m_lvUsers.UseCompatibleStateImageBehavior = false;
			this.m_lvUsers.View = System.Windows.Forms.View.Details;
			this.m_lvUsers.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			this.m_lvUsers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvUsers_ColumnClick);
			this.m_lvUsers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvUsers_MouseDown);
			//
			// chAddress
			//
			this.chAddress.Text = "Number";
			//
			// chPartition
			//
			this.chPartition.Text = "Partition";
			//
			// chUserName
			//
			this.chUserName.Text = "User";
			//
			// pnlPartyTop
			//
			this.pnlPartyTop.Controls.Add(this.m_oFilterBox);
			this.pnlPartyTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlPartyTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pnlPartyTop.Location = new System.Drawing.Point(0, 0);
			this.pnlPartyTop.Name = "pnlPartyTop";
			this.pnlPartyTop.Size = new System.Drawing.Size(794, 88);
			this.pnlPartyTop.TabIndex = 19;
			//
			// m_oFilterBox
			//
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(760, 80);
			this.m_oFilterBox.TabIndex = 0;
			this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			//
			// tpVirtual
			//
			this.tpVirtual.Controls.Add(this.panel2);
			this.tpVirtual.Controls.Add(this.splitter2);
			this.tpVirtual.Controls.Add(this.panel3);
			this.tpVirtual.Location = new System.Drawing.Point(4, 22);
			this.tpVirtual.Name = "tpVirtual";
			this.tpVirtual.Size = new System.Drawing.Size(794, 521);
			this.tpVirtual.TabIndex = 2;
			this.tpVirtual.Text = "Virtual Audience";
			//
			// panel2
			//
			this.panel2.Controls.Add(this.btnAddAudience);
			this.panel2.Controls.Add(this.btnDeleteAudience);
			this.panel2.Controls.Add(this.tAudiences);
			this.panel2.Controls.Add(this.lbSelectedBroadcastingServer);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(331, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(463, 521);
			this.panel2.TabIndex = 21;
			//
			// btnAddAudience
			//
			this.btnAddAudience.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnAddAudience.BackColor = System.Drawing.Color.Transparent;
			this.btnAddAudience.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
			this.btnAddAudience.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
			this.btnAddAudience.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
			this.btnAddAudience.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
			this.btnAddAudience.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btnAddAudience.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
			this.btnAddAudience.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddAudience.FadingSpeed = 20;
			this.btnAddAudience.FlatAppearance.BorderSize = 0;
			this.btnAddAudience.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddAudience.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAddAudience.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAddAudience.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnAddAudience.Image = Properties.Resources.forward;
			this.btnAddAudience.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnAddAudience.ImageOffset = 2;
			this.btnAddAudience.IsPressed = false;
			this.btnAddAudience.KeepPress = false;
			this.btnAddAudience.Location = new System.Drawing.Point(2, 212);
			this.btnAddAudience.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAddAudience.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAddAudience.Name = "btnAddAudience";
			this.btnAddAudience.Radius = 8;
			this.btnAddAudience.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
			this.btnAddAudience.Size = new System.Drawing.Size(22, 22);
			this.btnAddAudience.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
			this.btnAddAudience.SplitDistance = 0;
			this.btnAddAudience.TabIndex = 43;
			this.btnAddAudience.Title = "";
			this.btnAddAudience.UseVisualStyleBackColor = true;
			this.btnAddAudience.Click += new System.EventHandler(this.btnAddAudience_Click);
			//
			// btnDeleteAudience
			//
			this.btnDeleteAudience.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnDeleteAudience.BackColor = System.Drawing.Color.Transparent;
			this.btnDeleteAudience.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
			this.btnDeleteAudience.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
			this.btnDeleteAudience.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
			this.btnDeleteAudience.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
			this.btnDeleteAudience.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btnDeleteAudience.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
			this.btnDeleteAudience.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDeleteAudience.FadingSpeed = 20;
			this.btnDeleteAudience.FlatAppearance.BorderSize = 0;
			this.btnDeleteAudience.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDeleteAudience.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDeleteAudience.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDeleteAudience.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDeleteAudience.Image = Properties.Resources.back;
			this.btnDeleteAudience.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnDeleteAudience.ImageOffset = 2;
			this.btnDeleteAudience.IsPressed = false;
			this.btnDeleteAudience.KeepPress = false;
			this.btnDeleteAudience.Location = new System.Drawing.Point(2, 235);
			this.btnDeleteAudience.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDeleteAudience.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDeleteAudience.Name = "btnDeleteAudience";
			this.btnDeleteAudience.Radius = 8;
			this.btnDeleteAudience.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
			this.btnDeleteAudience.Size = new System.Drawing.Size(22, 22);
			this.btnDeleteAudience.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
			this.btnDeleteAudience.SplitDistance = 0;
			this.btnDeleteAudience.TabIndex = 42;
			this.btnDeleteAudience.Title = "";
			this.btnDeleteAudience.UseVisualStyleBackColor = true;
			this.btnDeleteAudience.Click += new System.EventHandler(this.btnDeleteAudience_Click);
			//
			// tAudiences
			//
			this.tAudiences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tAudiences.BorderColor = System.Drawing.Color.Black;
			this.tAudiences.ColumnModel = this.cmAudience;
			this.tAudiences.DataMember = null;
			this.tAudiences.DataSourceColumnBinder = e;
			this.tAudiences.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tAudiences.GridLines = XPTable.Models.GridLines.Rows;
			this.tAudiences.GridLineStyle = XPTable.Models.GridLineStyle.Dash;
			this.tAudiences.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tAudiences.Location = new System.Drawing.Point(32, 32);
			this.tAudiences.Name = "tAudiences";
			this.tAudiences.NoItemsText = "";
			this.tAudiences.SelectionBackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
			this.tAudiences.SelectionForeColor = System.Drawing.Color.Black;
			this.tAudiences.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.tAudiences.Size = new System.Drawing.Size(416, 475);
			this.tAudiences.TabIndex = 15;
			this.tAudiences.TableModel = this.tmAudience;
			this.tAudiences.Text = "table1";
			this.tAudiences.UnfocusedBorderColor = System.Drawing.Color.Black;
			//
			// cmAudience
			//
			this.cmAudience.Columns.AddRange(new XPTable.Models.Column[] {
			this.tcName,
			this.tcIpAddress,
			this.tcBcMediaType,
			this.tcAudioPort,
			this.tcVideoPort});
			this.cmAudience.HeaderHeight = 16;
			//
			// tcName
			//
			this.tcName.Editable = false;
			this.tcName.Text = "Name";
			this.tcName.Width = 90;
			//
			// tcIpAddress
			//
			this.tcIpAddress.Editable = false;
			this.tcIpAddress.Text = "IP Address";
			this.tcIpAddress.Width = 90;
			//
			// tcBcMediaType
			//
			this.tcBcMediaType.Text = "Media Type";
			this.tcBcMediaType.Width = 70;
			//
			// tcAudioPort
			//
			this.tcAudioPort.Text = "Audio Port";
			this.tcAudioPort.Width = 70;
			//
			// tcVideoPort
			//
			this.tcVideoPort.Text = "Video Port";
			this.tcVideoPort.Width = 70;
			//
			// lbSelectedBroadcastingServer
			//
			this.lbSelectedBroadcastingServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lbSelectedBroadcastingServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.lbSelectedBroadcastingServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbSelectedBroadcastingServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbSelectedBroadcastingServer.ForeColor = System.Drawing.Color.White;
			this.lbSelectedBroadcastingServer.Location = new System.Drawing.Point(32, 16);
			this.lbSelectedBroadcastingServer.Name = "lbSelectedBroadcastingServer";
			this.lbSelectedBroadcastingServer.Size = new System.Drawing.Size(416, 16);
			this.lbSelectedBroadcastingServer.TabIndex = 14;
			this.lbSelectedBroadcastingServer.Text = "Conference Audiences";
			//
			// splitter2
			//
			this.splitter2.Location = new System.Drawing.Point(328, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 521);
			this.splitter2.TabIndex = 20;
			this.splitter2.TabStop = false;
			//
			// panel3
			//
			this.panel3.Controls.Add(this.lbBroadcastingServer);
			this.panel3.Controls.Add(this.lvBroadcasting);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(328, 521);
			this.panel3.TabIndex = 19;
			//
			// lbBroadcastingServer
			//
			this.lbBroadcastingServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lbBroadcastingServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.lbBroadcastingServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbBroadcastingServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbBroadcastingServer.ForeColor = System.Drawing.Color.White;
			this.lbBroadcastingServer.Location = new System.Drawing.Point(16, 16);
			this.lbBroadcastingServer.Name = "lbBroadcastingServer";
			this.lbBroadcastingServer.Size = new System.Drawing.Size(304, 16);
			this.lbBroadcastingServer.TabIndex = 13;
			this.lbBroadcastingServer.Text = "Broadcasting Server";
			//
			// lvBroadcasting
			//
			this.lvBroadcasting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvBroadcasting.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3});
			this.lvBroadcasting.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lvBroadcasting.FullRowSelect = true;
			this.lvBroadcasting.GridLines = true;
			this.lvBroadcasting.IsSubItemNotChanged = false;
			this.lvBroadcasting.Location = new System.Drawing.Point(16, 32);
			this.lvBroadcasting.Name = "lvBroadcasting";
			this.lvBroadcasting.Size = new System.Drawing.Size(304, 475);
			this.lvBroadcasting.TabIndex = 8;
			this.lvBroadcasting.UseCompatibleStateImageBehavior = false;
			this.lvBroadcasting.View = System.Windows.Forms.View.Details;
			this.lvBroadcasting.DoubleClick += new System.EventHandler(this.btnAddAudience_Click);
			//
			// columnHeader1
			//
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 94;
			//
			// columnHeader2
			//
			this.columnHeader2.Text = "IP";
			this.columnHeader2.Width = 97;
			//
			// columnHeader3
			//
			this.columnHeader3.Text = "Description";
			this.columnHeader3.Width = 88;
			//
			// panel1
			//
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 547);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(802, 48);
			this.panel1.TabIndex = 4;
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(715, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			// btnOk
			//
			this.btnOk.Location = new System.Drawing.Point(635, 13);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			//
			// m_oStartTime
			//
			this.m_oStartTime.Location = new System.Drawing.Point(312, 72);
			this.m_oStartTime.Name = "m_oStartTime";
			this.m_oStartTime.Size = new System.Drawing.Size(160, 21);
			this.m_oStartTime.TabIndex = 9;
			this.m_oStartTime.Value = new System.DateTime(2008, 4, 4, 11, 25, 30, 669);
			//
			// ConferencePropertiesFrm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(802, 595);
			this.Controls.Add(this.tcConference);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConferencePropertiesFrm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Conference Properties";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ConferencePropertiesFrm_Closing);
			this.tcConference.ResumeLayout(false);
			this.tpSettings.ResumeLayout(false);
			this.tpSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPriority)).EndInit();
			this.gbSecretRoom.ResumeLayout(false);
			this.gbSecretRoom.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udMaxParty)).EndInit();
			this.gbVideo.ResumeLayout(false);
			this.tcVideo.ResumeLayout(false);
			this.tpEndPoint.ResumeLayout(false);
			this.groupEndPoint.ResumeLayout(false);
			this.groupEndPoint.PerformLayout();
			this.tpLayout.ResumeLayout(false);
			this.tpLayout.PerformLayout();
			this.gbFloorAssignMode.ResumeLayout(false);
			this.gbVideoLayout.ResumeLayout(false);
			this.pnlLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbVideoLayout)).EndInit();
			this.gbColor.ResumeLayout(false);
			this.gbColor.PerformLayout();
			this.gbDisplayPartyName.ResumeLayout(false);
			this.gbDisplayPartyName.PerformLayout();
			this.gbFloorFullScreen.ResumeLayout(false);
			this.tpParticipants.ResumeLayout(false);
			this.pnlPartyCenter.ResumeLayout(false);
			this.pnlRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tParticipants)).EndInit();
			this.pnlLeft.ResumeLayout(false);
			this.pnlLeft.PerformLayout();
			this.pnlPartyTop.ResumeLayout(false);
			this.tpVirtual.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tAudiences)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
