/*
 * Edits one attendant-queue directory entry. The constructors fill the partition and address-pool
 * combos, a phone-number lookup and the user picker, and for an existing entry they copy its
 * attributes into three tabs. btnOk_Click checks the form through IsValid and builds a Hashtable
 * of CAttribute changes. It then creates or updates the entry and adds or removes the
 * back-references stored on member users. When a mailbox must be created or updated,
 * SSCPCreateMessageBox sends requests to messaging servers. The form then stays open until
 * SscpReceived has counted a final reply from each session, and failures collected per session are
 * shown by LoadFailMessageBox. m_oContentType, m_sCurrentPath and m_sTag carry the add-or-modify
 * state across repeated Ok presses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.ui.media.system.Prop;
using weltedex.ui.search;
using weltedex.ui.services.cm.dialplan;
using weltedex.ui.services.cm.dialplan.prop;
using weltedex.ui.ums.service;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace weltedex.ui.services.cm.feature.prop
{
    /// <summary>
    /// The form closes in one of two places. btnOk_Click closes it when no mailbox request went
    /// out, and SscpReceived closes it after the last server reply when one did.
    /// </summary>
    public class AttendantQueuePropertiesFrm : Form
    {
        private TabControl tabControl;
        private TabPage tpGeneral;
        private TabPage tpPhoneUser;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// Item id -1 stands for no pool. The selected item's ToString text is also collected into
        /// m_oAddressPoolList, which is used to find messaging servers.
        /// </summary>
        private CComboBox cbAddressPool;
        /// <summary>
        /// Item id -1 stands for no partition. Its isChanged() result drives the duplicate lookup
        /// in IsValid, and it also triggers a mailbox update request in btnOk_Click.
        /// </summary>
        private CComboBox cbPartition;
        private Label label4;
        private CTextBox tbDescription;
        private Label label3;
        private Label label2;
        /// <summary>
        /// IsValid compares BeforeText with Text to tell whether the number was edited in modify
        /// mode.
        /// </summary>
        private CTextBox tbQueueNumber;
        private Label label1;
        /// <summary>
        /// The range is 10 to 86400 seconds with a default of 100, set in InitializeComponent. It
        /// is saved as max.hold.time.
        /// </summary>
        private CNumericUpDown nudMaxHoldTime;
        /// <summary>
        /// The range is 1 to 1024 with a default of 1024. It is saved as queue.size.
        /// </summary>
        private CNumericUpDown nudQueueSize;
        private LinkLabel llAddressPool;
        private LinkLabel llPartition;
        private Label label6;
        private Label label5;
        private GroupBox groupBox1;
        private Label label7;
        private Label label10;
        private Label label9;
        private CComboBox cbExpiredMode;
        private CTextBox tbRedirectNum;
        private Label label8;
        /// <summary>
        /// SelectedList holds the member users in call order, each keyed by DN. Its NewItems and
        /// RemoveItems drive the back-reference updates after a save.
        /// </summary>
        private weltedex.ui.component.RegListBox m_oRegListBox;
        private CTextBox tbName;
        private Label label11;
        private GroupBox groupBox2;
        private Label label13;
        private CComboBox cbQueueFullMode;
        private CTextBox tbQueueRedirectNum;
        private Label label15;
        /// <summary>
        /// Saved as auto.dist with the value 1 or 0. Its CheckedChanged handler enables the
        /// distribution mode combo.
        /// </summary>
        private CCheckBox ckbAutoCallDistribution;
        private CComboBox cbAutoCallDistributionMode;
        private GroupBox groupBox3;
        private Label label12;
        private RibbonStyle.RibbonMenuButton btnDown;
        private RibbonStyle.RibbonMenuButton btnUp;
        private TabPage tpUMS;
        /// <summary>
        /// Enabled only while ckbCreateMessageBox is checked. It is saved as is.mailbox_enable.
        /// </summary>
        private CCheckBox ckbEnableMessageBox;
        /// <summary>
        /// In modify mode it is checked and disabled when the entry already has umatMailPath.
        /// btnOk_Click reads that state as a request to update the mailbox, not create it.
        /// </summary>
        private CCheckBox ckbCreateMessageBox;
        private GroupBox gbMessageBox;
        private GroupBox gbMailMediaType;
        private CRadioButton rbVideo;
        private CRadioButton rbAudio;
        private GroupBox gbEmailNotification;
        private CCheckBox ckbDeleteNotification;
        private CCheckBox ckbAttackMediaFile;
        private CCheckBox ckbEmailNotification;
        private GroupBox gbOverQuota;
        private CRadioButton rbBlockNewMail;
        private CRadioButton rbDeleteOldMail;
        /// <summary>
        /// Shown in MB with a default of "30". btnOk_Click parses it as an integer and stores the
        /// value in KB.
        /// </summary>
        private CTextBox tbHDDQuota;
        private Label lbHDDQuota;
        private CTextBox tbVideoLengthMax;
        private Label label18;
        private CTextBox tbVideoLengthMin;
        private Label lbVideoLength;
        private CTextBox tbAudioLengthMax;
        private Label label20;
        private CTextBox tbAudioLengthMin;
        private Label lbAudioLength;
        /// <summary>
        /// Gates every personal mailbox control through its CheckedChanged handler. It is saved
        /// separately as umatUsePersonal.
        /// </summary>
        private CCheckBox ckbUsePersonalConfiguration;
        private Label label14;
        /// <summary>
        /// Limited to 4 characters and masked. IsValid requires exactly four digits.
        /// </summary>
        private CTextBox tbPinNumber;
        private Label lbPinNumber;
        private CTextBox tbEmail;
        private Label lbEmail;
        private GroupBox gbHttpNotification;
        private CCheckBox ckbHttpNotification;
        /// <summary>
        /// Its Enabled state follows ckbHttpNotification, inside gbHttpNotification, whose Enabled
        /// state follows ckbUsePersonalConfiguration. Both must be on before the URL, ID and
        /// password can be edited.
        /// </summary>
        private Panel pnlHttpNotification;
        private Label label16;
        private Label label17;
        private Label label19;
        private CTextBox tbHttpId;
        private CTextBox tbHttpPassword;
        private Label label21;
        private Label label22;
        private CTextBox tbServerURL;
        private Label label23;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Can be null. When it is set, its list view gets a new row after a create, or has its
        /// selected row rewritten after a modify.
        /// </summary>
        private AttendantQueueFrm m_oParent;
        /// <summary>
        /// Its DS, cast to DServer, supplies the Ldap object used for every directory read and
        /// write in this form.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Starts as ctAdd. It becomes ctModify in the edit constructor, or after a successful
        /// create in btnOk_Click.
        /// </summary>
        private ContentType m_oContentType = ContentType.ctAdd;
        /// <summary>
        /// DN of the entry being edited. It stays empty in add mode until the create returns the
        /// new entry's DN.
        /// </summary>
        private string m_sCurrentPath = "";
        /// <summary>
        /// The entry's cmatTag value. It is written to each added member as cmatAddressId and is
        /// sent as the address id in mailbox requests.
        /// </summary>
        private string m_sTag = "";

        private SSCPPSProvider m_oPSProvider;

        /// <summary>
        /// Set to true once a mailbox request has gone out, so btnOk_Click leaves closing to
        /// SscpReceived.
        /// </summary>
        private bool m_bSSCPSend = false;

        /// <summary>
        /// Maps a session IP to its SscpUmsProvider. Its Count is the number of final replies
        /// SscpReceived waits for.
        /// </summary>
        private Hashtable m_oUMSSessionHash = null;

        /// <summary>
        /// AttendantQueue에 설정된 AddressPool List
        /// </summary>
        private Hashtable m_oAddressPoolList = new Hashtable();

        /// <summary>
        /// 메시지박스 정보를 처리하기 위한 Hashtable
        /// </summary>
        private Hashtable m_oMessageBoxHash = new Hashtable();

        /// <summary>
        /// 처음에 정의한 AddressPool의 개수와 실제 응답한 AddressPool의 개수를 구할 때 사용
        /// </summary>
        private int m_nClusterSeq = 0;

        /// <summary>
        /// mailbox 생성인지 수정인지 판단하는 카운트
        /// </summary>
        private int m_nOperateCount = 0;

        /// <summary>
        /// 전화번호와 이름/성 정보를 갖는 Hashtable
        /// </summary>
        private Hashtable m_oAddressHash;

        /// <summary>
        /// Releases the components container when disposing, and then lets the base Form release
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three tabs and sets the starting states that the handlers then keep in step.
        /// The redirect fields, the distribution mode combo and every personal mailbox control
        /// start disabled. Email notification, attach, HTTP notification and enable mailbox start
        /// checked. Event handlers are attached here, so the selections and checks the constructors
        /// make later also run those handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ckbAutoCallDistribution = new weltedex.share.control.CCheckBox();
            this.cbAutoCallDistributionMode = new weltedex.share.control.CComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbQueueFullMode = new weltedex.share.control.CComboBox();
            this.tbQueueRedirectNum = new weltedex.share.control.CTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.nudQueueSize = new weltedex.share.control.CNumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.tbName = new weltedex.share.control.CTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nudMaxHoldTime = new weltedex.share.control.CNumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cbExpiredMode = new weltedex.share.control.CComboBox();
            this.tbRedirectNum = new weltedex.share.control.CTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.llAddressPool = new System.Windows.Forms.LinkLabel();
            this.llPartition = new System.Windows.Forms.LinkLabel();
            this.cbAddressPool = new weltedex.share.control.CComboBox();
            this.cbPartition = new weltedex.share.control.CComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbQueueNumber = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tpPhoneUser = new System.Windows.Forms.TabPage();
            this.btnDown = new RibbonStyle.RibbonMenuButton();
            this.btnUp = new RibbonStyle.RibbonMenuButton();
            this.m_oRegListBox = new weltedex.ui.component.RegListBox();
            this.tpUMS = new System.Windows.Forms.TabPage();
            this.tbEmail = new weltedex.share.control.CTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbPinNumber = new weltedex.share.control.CTextBox();
            this.lbEmail = new System.Windows.Forms.Label();
            this.lbPinNumber = new System.Windows.Forms.Label();
            this.ckbEnableMessageBox = new weltedex.share.control.CCheckBox();
            this.ckbCreateMessageBox = new weltedex.share.control.CCheckBox();
            this.gbMessageBox = new System.Windows.Forms.GroupBox();
            this.gbHttpNotification = new System.Windows.Forms.GroupBox();
            this.pnlHttpNotification = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tbHttpId = new weltedex.share.control.CTextBox();
            this.tbHttpPassword = new weltedex.share.control.CTextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.tbServerURL = new weltedex.share.control.CTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.ckbHttpNotification = new weltedex.share.control.CCheckBox();
            this.gbMailMediaType = new System.Windows.Forms.GroupBox();
            this.rbVideo = new weltedex.share.control.CRadioButton();
            this.rbAudio = new weltedex.share.control.CRadioButton();
            this.gbEmailNotification = new System.Windows.Forms.GroupBox();
            this.ckbDeleteNotification = new weltedex.share.control.CCheckBox();
            this.ckbAttackMediaFile = new weltedex.share.control.CCheckBox();
            this.ckbEmailNotification = new weltedex.share.control.CCheckBox();
            this.gbOverQuota = new System.Windows.Forms.GroupBox();
            this.rbBlockNewMail = new weltedex.share.control.CRadioButton();
            this.rbDeleteOldMail = new weltedex.share.control.CRadioButton();
            this.tbHDDQuota = new weltedex.share.control.CTextBox();
            this.lbHDDQuota = new System.Windows.Forms.Label();
            this.tbVideoLengthMax = new weltedex.share.control.CTextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tbVideoLengthMin = new weltedex.share.control.CTextBox();
            this.lbVideoLength = new System.Windows.Forms.Label();
            this.tbAudioLengthMax = new weltedex.share.control.CTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tbAudioLengthMin = new weltedex.share.control.CTextBox();
            this.lbAudioLength = new System.Windows.Forms.Label();
            this.ckbUsePersonalConfiguration = new weltedex.share.control.CCheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudQueueSize)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxHoldTime)).BeginInit();
            this.tpPhoneUser.SuspendLayout();
            this.tpUMS.SuspendLayout();
            this.gbMessageBox.SuspendLayout();
            this.gbHttpNotification.SuspendLayout();
            this.pnlHttpNotification.SuspendLayout();
            this.gbMailMediaType.SuspendLayout();
            this.gbEmailNotification.SuspendLayout();
            this.gbOverQuota.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tpGeneral);
            this.tabControl.Controls.Add(this.tpPhoneUser);
            this.tabControl.Controls.Add(this.tpUMS);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(455, 539);
            this.tabControl.TabIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.groupBox3);
            this.tpGeneral.Controls.Add(this.groupBox2);
            this.tpGeneral.Controls.Add(this.tbName);
            this.tpGeneral.Controls.Add(this.label11);
            this.tpGeneral.Controls.Add(this.groupBox1);
            this.tpGeneral.Controls.Add(this.llAddressPool);
            this.tpGeneral.Controls.Add(this.llPartition);
            this.tpGeneral.Controls.Add(this.cbAddressPool);
            this.tpGeneral.Controls.Add(this.cbPartition);
            this.tpGeneral.Controls.Add(this.label4);
            this.tpGeneral.Controls.Add(this.tbDescription);
            this.tpGeneral.Controls.Add(this.label3);
            this.tpGeneral.Controls.Add(this.label2);
            this.tpGeneral.Controls.Add(this.tbQueueNumber);
            this.tpGeneral.Controls.Add(this.label1);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(447, 513);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.ckbAutoCallDistribution);
            this.groupBox3.Controls.Add(this.cbAutoCallDistributionMode);
            this.groupBox3.Location = new System.Drawing.Point(29, 415);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(384, 54);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "      Call Distribution";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 25);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(159, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Automatic Call Distribution Mode";
            // 
            // ckbAutoCallDistribution
            // 
            this.ckbAutoCallDistribution.AutoSize = true;
            this.ckbAutoCallDistribution.Location = new System.Drawing.Point(8, 0);
            this.ckbAutoCallDistribution.Name = "ckbAutoCallDistribution";
            this.ckbAutoCallDistribution.Size = new System.Drawing.Size(15, 14);
            this.ckbAutoCallDistribution.TabIndex = 14;
            this.ckbAutoCallDistribution.UseVisualStyleBackColor = true;
            this.ckbAutoCallDistribution.CheckedChanged += new System.EventHandler(this.ckbAutoCallDistribution_CheckedChanged);
            // 
            // cbAutoCallDistributionMode
            // 
            this.cbAutoCallDistributionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAutoCallDistributionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAutoCallDistributionMode.Enabled = false;
            this.cbAutoCallDistributionMode.FormattingEnabled = true;
            this.cbAutoCallDistributionMode.Location = new System.Drawing.Point(195, 21);
            this.cbAutoCallDistributionMode.Name = "cbAutoCallDistributionMode";
            this.cbAutoCallDistributionMode.Size = new System.Drawing.Size(174, 21);
            this.cbAutoCallDistributionMode.TabIndex = 16;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.cbQueueFullMode);
            this.groupBox2.Controls.Add(this.tbQueueRedirectNum);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.nudQueueSize);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Location = new System.Drawing.Point(29, 182);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(384, 105);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Queue Policy";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(17, 48);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Queue Fulled Mode";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Queue Size";
            // 
            // cbQueueFullMode
            // 
            this.cbQueueFullMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbQueueFullMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbQueueFullMode.FormattingEnabled = true;
            this.cbQueueFullMode.Location = new System.Drawing.Point(195, 45);
            this.cbQueueFullMode.Name = "cbQueueFullMode";
            this.cbQueueFullMode.Size = new System.Drawing.Size(173, 21);
            this.cbQueueFullMode.TabIndex = 2;
            this.cbQueueFullMode.SelectedIndexChanged += new System.EventHandler(this.cbQueueFullMode_SelectedIndexChanged);
            // 
            // tbQueueRedirectNum
            // 
            this.tbQueueRedirectNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbQueueRedirectNum.Enabled = false;
            this.tbQueueRedirectNum.Location = new System.Drawing.Point(195, 72);
            this.tbQueueRedirectNum.Name = "tbQueueRedirectNum";
            this.tbQueueRedirectNum.Size = new System.Drawing.Size(173, 20);
            this.tbQueueRedirectNum.TabIndex = 1;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(17, 75);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(135, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Redirection Target Number";
            // 
            // nudQueueSize
            // 
            this.nudQueueSize.Location = new System.Drawing.Point(195, 19);
            this.nudQueueSize.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.nudQueueSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudQueueSize.Name = "nudQueueSize";
            this.nudQueueSize.Size = new System.Drawing.Size(68, 20);
            this.nudQueueSize.TabIndex = 10;
            this.nudQueueSize.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(269, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(52, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "<1-1024>";
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(140, 53);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(273, 20);
            this.tbName.TabIndex = 13;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(29, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(35, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "Name";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.nudMaxHoldTime);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.cbExpiredMode);
            this.groupBox1.Controls.Add(this.tbRedirectNum);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Location = new System.Drawing.Point(29, 296);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 108);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Hold Time Policy";
            // 
            // nudMaxHoldTime
            // 
            this.nudMaxHoldTime.Location = new System.Drawing.Point(195, 20);
            this.nudMaxHoldTime.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.nudMaxHoldTime.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudMaxHoldTime.Name = "nudMaxHoldTime";
            this.nudMaxHoldTime.Size = new System.Drawing.Size(68, 20);
            this.nudMaxHoldTime.TabIndex = 10;
            this.nudMaxHoldTime.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(78, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Max Hold Time";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(17, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(123, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Hold Time Expired Mode";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(270, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(84, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "<10-86400 sec>";
            // 
            // cbExpiredMode
            // 
            this.cbExpiredMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbExpiredMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExpiredMode.FormattingEnabled = true;
            this.cbExpiredMode.Location = new System.Drawing.Point(195, 45);
            this.cbExpiredMode.Name = "cbExpiredMode";
            this.cbExpiredMode.Size = new System.Drawing.Size(173, 21);
            this.cbExpiredMode.TabIndex = 2;
            this.cbExpiredMode.SelectedIndexChanged += new System.EventHandler(this.cbExpiredMode_SelectedIndexChanged);
            // 
            // tbRedirectNum
            // 
            this.tbRedirectNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRedirectNum.Enabled = false;
            this.tbRedirectNum.Location = new System.Drawing.Point(195, 72);
            this.tbRedirectNum.Name = "tbRedirectNum";
            this.tbRedirectNum.Size = new System.Drawing.Size(173, 20);
            this.tbRedirectNum.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 75);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(135, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Redirection Target Number";
            // 
            // llAddressPool
            // 
            this.llAddressPool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llAddressPool.AutoSize = true;
            this.llAddressPool.Location = new System.Drawing.Point(392, 147);
            this.llAddressPool.Name = "llAddressPool";
            this.llAddressPool.Size = new System.Drawing.Size(25, 13);
            this.llAddressPool.TabIndex = 9;
            this.llAddressPool.TabStop = true;
            this.llAddressPool.Text = "Edit";
            this.llAddressPool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAddressPool_LinkClicked);
            // 
            // llPartition
            // 
            this.llPartition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llPartition.AutoSize = true;
            this.llPartition.Location = new System.Drawing.Point(392, 120);
            this.llPartition.Name = "llPartition";
            this.llPartition.Size = new System.Drawing.Size(25, 13);
            this.llPartition.TabIndex = 8;
            this.llPartition.TabStop = true;
            this.llPartition.Text = "Edit";
            this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
            // 
            // cbAddressPool
            // 
            this.cbAddressPool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAddressPool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAddressPool.FormattingEnabled = true;
            this.cbAddressPool.Location = new System.Drawing.Point(140, 144);
            this.cbAddressPool.Name = "cbAddressPool";
            this.cbAddressPool.Size = new System.Drawing.Size(248, 21);
            this.cbAddressPool.TabIndex = 2;
            this.cbAddressPool.SelectedIndexChanged += new System.EventHandler(this.cbAddressPool_SelectedIndexChanged);
            // 
            // cbPartition
            // 
            this.cbPartition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartition.FormattingEnabled = true;
            this.cbPartition.Location = new System.Drawing.Point(140, 117);
            this.cbPartition.Name = "cbPartition";
            this.cbPartition.Size = new System.Drawing.Size(248, 21);
            this.cbPartition.TabIndex = 2;
            this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 147);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Address Pool";
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescription.Location = new System.Drawing.Point(140, 80);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(273, 20);
            this.tbDescription.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Partition";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Description";
            // 
            // tbQueueNumber
            // 
            this.tbQueueNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbQueueNumber.Location = new System.Drawing.Point(140, 28);
            this.tbQueueNumber.Name = "tbQueueNumber";
            this.tbQueueNumber.Size = new System.Drawing.Size(273, 20);
            this.tbQueueNumber.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Queue Number";
            // 
            // tpPhoneUser
            // 
            this.tpPhoneUser.Controls.Add(this.btnDown);
            this.tpPhoneUser.Controls.Add(this.btnUp);
            this.tpPhoneUser.Controls.Add(this.m_oRegListBox);
            this.tpPhoneUser.Location = new System.Drawing.Point(4, 22);
            this.tpPhoneUser.Name = "tpPhoneUser";
            this.tpPhoneUser.Padding = new System.Windows.Forms.Padding(3);
            this.tpPhoneUser.Size = new System.Drawing.Size(447, 513);
            this.tpPhoneUser.TabIndex = 1;
            this.tpPhoneUser.Text = "Phone User";
            this.tpPhoneUser.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnDown.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnDown.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDown.FadingSpeed = 20;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnDown.Image = Properties.Resources.down;
            this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.btnDown.ImageOffset = 2;
            this.btnDown.IsPressed = false;
            this.btnDown.KeepPress = false;
            this.btnDown.Location = new System.Drawing.Point(374, 10);
            this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
            this.btnDown.Name = "btnDown";
            this.btnDown.Radius = 8;
            this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnDown.Size = new System.Drawing.Size(22, 22);
            this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnDown.SplitDistance = 0;
            this.btnDown.TabIndex = 49;
            this.btnDown.Title = "";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnUp.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnUp.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUp.FadingSpeed = 20;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnUp.Image = Properties.Resources.go_up;
            this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.btnUp.ImageOffset = 2;
            this.btnUp.IsPressed = false;
            this.btnUp.KeepPress = false;
            this.btnUp.Location = new System.Drawing.Point(350, 10);
            this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Radius = 8;
            this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnUp.Size = new System.Drawing.Size(22, 22);
            this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnUp.SplitDistance = 0;
            this.btnUp.TabIndex = 48;
            this.btnUp.Title = "";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // m_oRegListBox
            // 
            this.m_oRegListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_oRegListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_oRegListBox.Location = new System.Drawing.Point(21, 34);
            this.m_oRegListBox.Name = "m_oRegListBox";
            this.m_oRegListBox.Size = new System.Drawing.Size(375, 426);
            this.m_oRegListBox.TabIndex = 0;
            this.m_oRegListBox.Title = " Phone Users";
            this.m_oRegListBox.Type = weltedex.ui.component.ListBoxType.lbtUser;
            // 
            // tpUMS
            // 
            this.tpUMS.Controls.Add(this.tbEmail);
            this.tpUMS.Controls.Add(this.label14);
            this.tpUMS.Controls.Add(this.tbPinNumber);
            this.tpUMS.Controls.Add(this.lbEmail);
            this.tpUMS.Controls.Add(this.lbPinNumber);
            this.tpUMS.Controls.Add(this.ckbEnableMessageBox);
            this.tpUMS.Controls.Add(this.ckbCreateMessageBox);
            this.tpUMS.Controls.Add(this.gbMessageBox);
            this.tpUMS.Location = new System.Drawing.Point(4, 22);
            this.tpUMS.Name = "tpUMS";
            this.tpUMS.Size = new System.Drawing.Size(447, 513);
            this.tpUMS.TabIndex = 2;
            this.tpUMS.Text = "Unified Message";
            this.tpUMS.UseVisualStyleBackColor = true;
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEmail.Location = new System.Drawing.Point(231, 43);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(186, 20);
            this.tbEmail.TabIndex = 33;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(329, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 13);
            this.label14.TabIndex = 32;
            this.label14.Text = "(4 Digits Number)";
            // 
            // tbPinNumber
            // 
            this.tbPinNumber.Location = new System.Drawing.Point(231, 19);
            this.tbPinNumber.MaxLength = 4;
            this.tbPinNumber.Name = "tbPinNumber";
            this.tbPinNumber.PasswordChar = '*';
            this.tbPinNumber.Size = new System.Drawing.Size(78, 20);
            this.tbPinNumber.TabIndex = 35;
            // 
            // lbEmail
            // 
            this.lbEmail.Location = new System.Drawing.Point(21, 43);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(100, 23);
            this.lbEmail.TabIndex = 34;
            this.lbEmail.Text = "E-Mail Address";
            // 
            // lbPinNumber
            // 
            this.lbPinNumber.Location = new System.Drawing.Point(21, 20);
            this.lbPinNumber.Name = "lbPinNumber";
            this.lbPinNumber.Size = new System.Drawing.Size(144, 23);
            this.lbPinNumber.TabIndex = 31;
            this.lbPinNumber.Text = "Unified Message Password";
            // 
            // ckbEnableMessageBox
            // 
            this.ckbEnableMessageBox.AutoSize = true;
            this.ckbEnableMessageBox.Checked = true;
            this.ckbEnableMessageBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbEnableMessageBox.Location = new System.Drawing.Point(181, 483);
            this.ckbEnableMessageBox.Name = "ckbEnableMessageBox";
            this.ckbEnableMessageBox.Size = new System.Drawing.Size(126, 17);
            this.ckbEnableMessageBox.TabIndex = 30;
            this.ckbEnableMessageBox.Text = "Enable Message Box";
            this.ckbEnableMessageBox.UseVisualStyleBackColor = true;
            // 
            // ckbCreateMessageBox
            // 
            this.ckbCreateMessageBox.AutoSize = true;
            this.ckbCreateMessageBox.Location = new System.Drawing.Point(14, 483);
            this.ckbCreateMessageBox.Name = "ckbCreateMessageBox";
            this.ckbCreateMessageBox.Size = new System.Drawing.Size(124, 17);
            this.ckbCreateMessageBox.TabIndex = 29;
            this.ckbCreateMessageBox.Text = "Create Message Box";
            this.ckbCreateMessageBox.UseVisualStyleBackColor = true;
            this.ckbCreateMessageBox.CheckedChanged += new System.EventHandler(this.ckbCreateMessageBox_CheckedChanged);
            // 
            // gbMessageBox
            // 
            this.gbMessageBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMessageBox.Controls.Add(this.gbHttpNotification);
            this.gbMessageBox.Controls.Add(this.gbMailMediaType);
            this.gbMessageBox.Controls.Add(this.gbEmailNotification);
            this.gbMessageBox.Controls.Add(this.gbOverQuota);
            this.gbMessageBox.Controls.Add(this.tbHDDQuota);
            this.gbMessageBox.Controls.Add(this.lbHDDQuota);
            this.gbMessageBox.Controls.Add(this.tbVideoLengthMax);
            this.gbMessageBox.Controls.Add(this.label18);
            this.gbMessageBox.Controls.Add(this.tbVideoLengthMin);
            this.gbMessageBox.Controls.Add(this.lbVideoLength);
            this.gbMessageBox.Controls.Add(this.tbAudioLengthMax);
            this.gbMessageBox.Controls.Add(this.label20);
            this.gbMessageBox.Controls.Add(this.tbAudioLengthMin);
            this.gbMessageBox.Controls.Add(this.lbAudioLength);
            this.gbMessageBox.Controls.Add(this.ckbUsePersonalConfiguration);
            this.gbMessageBox.Location = new System.Drawing.Point(14, 69);
            this.gbMessageBox.Name = "gbMessageBox";
            this.gbMessageBox.Size = new System.Drawing.Size(419, 402);
            this.gbMessageBox.TabIndex = 28;
            this.gbMessageBox.TabStop = false;
            this.gbMessageBox.Text = "       Use Personal Configuration";
            // 
            // gbHttpNotification
            // 
            this.gbHttpNotification.Controls.Add(this.pnlHttpNotification);
            this.gbHttpNotification.Controls.Add(this.ckbHttpNotification);
            this.gbHttpNotification.Enabled = false;
            this.gbHttpNotification.Location = new System.Drawing.Point(18, 256);
            this.gbHttpNotification.Name = "gbHttpNotification";
            this.gbHttpNotification.Size = new System.Drawing.Size(385, 132);
            this.gbHttpNotification.TabIndex = 38;
            this.gbHttpNotification.TabStop = false;
            this.gbHttpNotification.Text = "     Enable Http Notification";
            // 
            // pnlHttpNotification
            // 
            this.pnlHttpNotification.Controls.Add(this.label16);
            this.pnlHttpNotification.Controls.Add(this.label17);
            this.pnlHttpNotification.Controls.Add(this.label19);
            this.pnlHttpNotification.Controls.Add(this.tbHttpId);
            this.pnlHttpNotification.Controls.Add(this.tbHttpPassword);
            this.pnlHttpNotification.Controls.Add(this.label21);
            this.pnlHttpNotification.Controls.Add(this.label22);
            this.pnlHttpNotification.Controls.Add(this.tbServerURL);
            this.pnlHttpNotification.Controls.Add(this.label23);
            this.pnlHttpNotification.Location = new System.Drawing.Point(9, 16);
            this.pnlHttpNotification.Name = "pnlHttpNotification";
            this.pnlHttpNotification.Size = new System.Drawing.Size(358, 108);
            this.pnlHttpNotification.TabIndex = 41;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(98, 31);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(225, 13);
            this.label16.TabIndex = 39;
            this.label16.Text = "ex) http://172.16.1.10/UMS/notify&&";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 9);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(84, 23);
            this.label17.TabIndex = 34;
            this.label17.Text = "Server URL";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(240, 58);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(50, 13);
            this.label19.TabIndex = 36;
            this.label19.Text = "(optional)";
            // 
            // tbHttpId
            // 
            this.tbHttpId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHttpId.Location = new System.Drawing.Point(100, 54);
            this.tbHttpId.Name = "tbHttpId";
            this.tbHttpId.Size = new System.Drawing.Size(134, 20);
            this.tbHttpId.TabIndex = 35;
            // 
            // tbHttpPassword
            // 
            this.tbHttpPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHttpPassword.Location = new System.Drawing.Point(100, 80);
            this.tbHttpPassword.Name = "tbHttpPassword";
            this.tbHttpPassword.PasswordChar = '*';
            this.tbHttpPassword.Size = new System.Drawing.Size(134, 20);
            this.tbHttpPassword.TabIndex = 37;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(240, 84);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(50, 13);
            this.label21.TabIndex = 36;
            this.label21.Text = "(optional)";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 57);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(84, 23);
            this.label22.TabIndex = 36;
            this.label22.Text = "ID";
            // 
            // tbServerURL
            // 
            this.tbServerURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServerURL.Location = new System.Drawing.Point(100, 6);
            this.tbServerURL.Name = "tbServerURL";
            this.tbServerURL.Size = new System.Drawing.Size(246, 20);
            this.tbServerURL.TabIndex = 33;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(8, 83);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(84, 23);
            this.label23.TabIndex = 38;
            this.label23.Text = "Password";
            // 
            // ckbHttpNotification
            // 
            this.ckbHttpNotification.AutoSize = true;
            this.ckbHttpNotification.Checked = true;
            this.ckbHttpNotification.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbHttpNotification.Location = new System.Drawing.Point(9, 0);
            this.ckbHttpNotification.Name = "ckbHttpNotification";
            this.ckbHttpNotification.Size = new System.Drawing.Size(15, 14);
            this.ckbHttpNotification.TabIndex = 0;
            this.ckbHttpNotification.UseVisualStyleBackColor = true;
            this.ckbHttpNotification.CheckedChanged += new System.EventHandler(this.ckbHttpNotification_CheckedChanged);
            // 
            // gbMailMediaType
            // 
            this.gbMailMediaType.Controls.Add(this.rbVideo);
            this.gbMailMediaType.Controls.Add(this.rbAudio);
            this.gbMailMediaType.Enabled = false;
            this.gbMailMediaType.Location = new System.Drawing.Point(18, 103);
            this.gbMailMediaType.Name = "gbMailMediaType";
            this.gbMailMediaType.Size = new System.Drawing.Size(179, 63);
            this.gbMailMediaType.TabIndex = 37;
            this.gbMailMediaType.TabStop = false;
            this.gbMailMediaType.Text = "Received Message Media Type";
            // 
            // rbVideo
            // 
            this.rbVideo.AutoSize = true;
            this.rbVideo.Enabled = false;
            this.rbVideo.Location = new System.Drawing.Point(18, 39);
            this.rbVideo.Name = "rbVideo";
            this.rbVideo.Size = new System.Drawing.Size(91, 17);
            this.rbVideo.TabIndex = 1;
            this.rbVideo.TabStop = true;
            this.rbVideo.Text = "Audio + Video";
            this.rbVideo.UseVisualStyleBackColor = true;
            // 
            // rbAudio
            // 
            this.rbAudio.AutoSize = true;
            this.rbAudio.Checked = true;
            this.rbAudio.Location = new System.Drawing.Point(18, 17);
            this.rbAudio.Name = "rbAudio";
            this.rbAudio.Size = new System.Drawing.Size(52, 17);
            this.rbAudio.TabIndex = 0;
            this.rbAudio.TabStop = true;
            this.rbAudio.Text = "Audio";
            this.rbAudio.UseVisualStyleBackColor = true;
            // 
            // gbEmailNotification
            // 
            this.gbEmailNotification.Controls.Add(this.ckbDeleteNotification);
            this.gbEmailNotification.Controls.Add(this.ckbAttackMediaFile);
            this.gbEmailNotification.Controls.Add(this.ckbEmailNotification);
            this.gbEmailNotification.Enabled = false;
            this.gbEmailNotification.Location = new System.Drawing.Point(18, 177);
            this.gbEmailNotification.Name = "gbEmailNotification";
            this.gbEmailNotification.Size = new System.Drawing.Size(385, 68);
            this.gbEmailNotification.TabIndex = 37;
            this.gbEmailNotification.TabStop = false;
            this.gbEmailNotification.Text = "     Enable Email Notification";
            // 
            // ckbDeleteNotification
            // 
            this.ckbDeleteNotification.AutoSize = true;
            this.ckbDeleteNotification.Location = new System.Drawing.Point(18, 42);
            this.ckbDeleteNotification.Name = "ckbDeleteNotification";
            this.ckbDeleteNotification.Size = new System.Drawing.Size(185, 17);
            this.ckbDeleteNotification.TabIndex = 2;
            this.ckbDeleteNotification.Text = "Delete File After Email Notification";
            this.ckbDeleteNotification.UseVisualStyleBackColor = true;
            // 
            // ckbAttackMediaFile
            // 
            this.ckbAttackMediaFile.AutoSize = true;
            this.ckbAttackMediaFile.Checked = true;
            this.ckbAttackMediaFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbAttackMediaFile.Location = new System.Drawing.Point(18, 20);
            this.ckbAttackMediaFile.Name = "ckbAttackMediaFile";
            this.ckbAttackMediaFile.Size = new System.Drawing.Size(120, 17);
            this.ckbAttackMediaFile.TabIndex = 1;
            this.ckbAttackMediaFile.Text = "Attach File To Email";
            this.ckbAttackMediaFile.UseVisualStyleBackColor = true;
            this.ckbAttackMediaFile.CheckedChanged += new System.EventHandler(this.ckbAttackMediaFile_CheckedChanged);
            // 
            // ckbEmailNotification
            // 
            this.ckbEmailNotification.AutoSize = true;
            this.ckbEmailNotification.Checked = true;
            this.ckbEmailNotification.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbEmailNotification.Location = new System.Drawing.Point(9, 0);
            this.ckbEmailNotification.Name = "ckbEmailNotification";
            this.ckbEmailNotification.Size = new System.Drawing.Size(15, 14);
            this.ckbEmailNotification.TabIndex = 0;
            this.ckbEmailNotification.UseVisualStyleBackColor = true;
            this.ckbEmailNotification.CheckedChanged += new System.EventHandler(this.ckbEmailNotification_CheckedChanged);
            // 
            // gbOverQuota
            // 
            this.gbOverQuota.Controls.Add(this.rbBlockNewMail);
            this.gbOverQuota.Controls.Add(this.rbDeleteOldMail);
            this.gbOverQuota.Enabled = false;
            this.gbOverQuota.Location = new System.Drawing.Point(217, 103);
            this.gbOverQuota.Name = "gbOverQuota";
            this.gbOverQuota.Size = new System.Drawing.Size(186, 63);
            this.gbOverQuota.TabIndex = 36;
            this.gbOverQuota.TabStop = false;
            this.gbOverQuota.Text = "Over HDD Quota";
            // 
            // rbBlockNewMail
            // 
            this.rbBlockNewMail.AutoSize = true;
            this.rbBlockNewMail.Location = new System.Drawing.Point(12, 39);
            this.rbBlockNewMail.Name = "rbBlockNewMail";
            this.rbBlockNewMail.Size = new System.Drawing.Size(123, 17);
            this.rbBlockNewMail.TabIndex = 1;
            this.rbBlockNewMail.TabStop = true;
            this.rbBlockNewMail.Text = "Block New Message";
            this.rbBlockNewMail.UseVisualStyleBackColor = true;
            // 
            // rbDeleteOldMail
            // 
            this.rbDeleteOldMail.AutoSize = true;
            this.rbDeleteOldMail.Checked = true;
            this.rbDeleteOldMail.Location = new System.Drawing.Point(12, 17);
            this.rbDeleteOldMail.Name = "rbDeleteOldMail";
            this.rbDeleteOldMail.Size = new System.Drawing.Size(121, 17);
            this.rbDeleteOldMail.TabIndex = 0;
            this.rbDeleteOldMail.TabStop = true;
            this.rbDeleteOldMail.Text = "Delete Old Message";
            this.rbDeleteOldMail.UseVisualStyleBackColor = true;
            // 
            // tbHDDQuota
            // 
            this.tbHDDQuota.Enabled = false;
            this.tbHDDQuota.Location = new System.Drawing.Point(217, 72);
            this.tbHDDQuota.Name = "tbHDDQuota";
            this.tbHDDQuota.Size = new System.Drawing.Size(186, 20);
            this.tbHDDQuota.TabIndex = 35;
            this.tbHDDQuota.Text = "30";
            // 
            // lbHDDQuota
            // 
            this.lbHDDQuota.AutoSize = true;
            this.lbHDDQuota.Enabled = false;
            this.lbHDDQuota.Location = new System.Drawing.Point(15, 77);
            this.lbHDDQuota.Name = "lbHDDQuota";
            this.lbHDDQuota.Size = new System.Drawing.Size(85, 13);
            this.lbHDDQuota.TabIndex = 34;
            this.lbHDDQuota.Text = "HDD Quota(MB)";
            // 
            // tbVideoLengthMax
            // 
            this.tbVideoLengthMax.Enabled = false;
            this.tbVideoLengthMax.Location = new System.Drawing.Point(322, 45);
            this.tbVideoLengthMax.Name = "tbVideoLengthMax";
            this.tbVideoLengthMax.Size = new System.Drawing.Size(81, 20);
            this.tbVideoLengthMax.TabIndex = 33;
            this.tbVideoLengthMax.Text = "60";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Enabled = false;
            this.label18.Location = new System.Drawing.Point(302, 51);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(14, 13);
            this.label18.TabIndex = 32;
            this.label18.Text = "~";
            // 
            // tbVideoLengthMin
            // 
            this.tbVideoLengthMin.Enabled = false;
            this.tbVideoLengthMin.Location = new System.Drawing.Point(217, 45);
            this.tbVideoLengthMin.Name = "tbVideoLengthMin";
            this.tbVideoLengthMin.Size = new System.Drawing.Size(78, 20);
            this.tbVideoLengthMin.TabIndex = 31;
            this.tbVideoLengthMin.Text = "3";
            // 
            // lbVideoLength
            // 
            this.lbVideoLength.AutoSize = true;
            this.lbVideoLength.Enabled = false;
            this.lbVideoLength.Location = new System.Drawing.Point(15, 50);
            this.lbVideoLength.Name = "lbVideoLength";
            this.lbVideoLength.Size = new System.Drawing.Size(162, 13);
            this.lbVideoLength.TabIndex = 30;
            this.lbVideoLength.Text = "Video Message Length(seconds)";
            // 
            // tbAudioLengthMax
            // 
            this.tbAudioLengthMax.Enabled = false;
            this.tbAudioLengthMax.Location = new System.Drawing.Point(322, 18);
            this.tbAudioLengthMax.Name = "tbAudioLengthMax";
            this.tbAudioLengthMax.Size = new System.Drawing.Size(81, 20);
            this.tbAudioLengthMax.TabIndex = 29;
            this.tbAudioLengthMax.Text = "60";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Enabled = false;
            this.label20.Location = new System.Drawing.Point(302, 24);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(14, 13);
            this.label20.TabIndex = 28;
            this.label20.Text = "~";
            // 
            // tbAudioLengthMin
            // 
            this.tbAudioLengthMin.Enabled = false;
            this.tbAudioLengthMin.Location = new System.Drawing.Point(217, 18);
            this.tbAudioLengthMin.Name = "tbAudioLengthMin";
            this.tbAudioLengthMin.Size = new System.Drawing.Size(78, 20);
            this.tbAudioLengthMin.TabIndex = 27;
            this.tbAudioLengthMin.Text = "3";
            // 
            // lbAudioLength
            // 
            this.lbAudioLength.AutoSize = true;
            this.lbAudioLength.Enabled = false;
            this.lbAudioLength.Location = new System.Drawing.Point(15, 24);
            this.lbAudioLength.Name = "lbAudioLength";
            this.lbAudioLength.Size = new System.Drawing.Size(162, 13);
            this.lbAudioLength.TabIndex = 26;
            this.lbAudioLength.Text = "Audio Message Length(seconds)";
            // 
            // ckbUsePersonalConfiguration
            // 
            this.ckbUsePersonalConfiguration.AutoSize = true;
            this.ckbUsePersonalConfiguration.Location = new System.Drawing.Point(12, 1);
            this.ckbUsePersonalConfiguration.Name = "ckbUsePersonalConfiguration";
            this.ckbUsePersonalConfiguration.Size = new System.Drawing.Size(15, 14);
            this.ckbUsePersonalConfiguration.TabIndex = 25;
            this.ckbUsePersonalConfiguration.UseVisualStyleBackColor = true;
            this.ckbUsePersonalConfiguration.CheckedChanged += new System.EventHandler(this.ckbUsePersonalConfiguration_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(311, 557);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(392, 557);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AttendantQueuePropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(479, 592);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "AttendantQueuePropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Attendant Queue Properties";
            this.tabControl.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudQueueSize)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxHoldTime)).EndInit();
            this.tpPhoneUser.ResumeLayout(false);
            this.tpUMS.ResumeLayout(false);
            this.tpUMS.PerformLayout();
            this.gbMessageBox.ResumeLayout(false);
            this.gbMessageBox.PerformLayout();
            this.gbHttpNotification.ResumeLayout(false);
            this.gbHttpNotification.PerformLayout();
            this.pnlHttpNotification.ResumeLayout(false);
            this.pnlHttpNotification.PerformLayout();
            this.gbMailMediaType.ResumeLayout(false);
            this.gbMailMediaType.PerformLayout();
            this.gbEmailNotification.ResumeLayout(false);
            this.gbEmailNotification.PerformLayout();
            this.gbOverQuota.ResumeLayout(false);
            this.gbOverQuota.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Opens the dialog in add mode. It fills the partition and pool combos and the phone
        /// number lookup from the server's directory, then sets up the mode combos and the user
        /// picker. The edit constructor chains here first.
        /// </summary>
        public AttendantQueuePropertiesFrm(AttendantQueueFrm oParent, MenuNode oServerNode)
        {
            // 폼 초기화
            InitializeComponent();

            // The parent may be null. btnOk_Click checks for that before touching its list.
            m_oParent = oParent;
            m_oServerNode = oServerNode;

            // The combo handlers are already attached, so any selection these loaders make runs
            // cbPartition_SelectedIndexChanged or cbAddressPool_SelectedIndexChanged and sets the
            // Edit links.
            CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);
            CmDataFactory.loadAddressPoolCombo(((DServer)m_oServerNode.DS).Ldap, ref cbAddressPool);
            // Lookup from phone number to name, used only when LoadFailMessageBox passes it to
            // FailMessageBoxFrm.
            m_oAddressHash = Common.GetPhoneNumberHash(((DServer)m_oServerNode.DS).Ldap);

            // Must run before the edit constructor's body, which selects stored ids from these
            // items.
            initCombo();

            // Fills the user picker from the same server node.
            m_oRegListBox.initBox(m_oServerNode);

            // The edit constructor overwrites this title after chaining here.
            Text = "Add a New Attendant Queue";
            // Single selection is needed for the up and down buttons, which move one member at a
            // time.
            m_oRegListBox.SelectedList.SelectionMode = SelectionMode.One;
        }

        /// <summary>
        /// Opens an existing queue for editing. Missing optional attributes keep the defaults set
        /// by the first constructor. Any parse or lookup failure stops loading partway and shows an
        /// error, leaving the rest of the form at its defaults.
        /// </summary>
        public AttendantQueuePropertiesFrm(AttendantQueueFrm oParent, MenuNode oServerNode, string sPath)
            : this(oParent, oServerNode)
        {
            // Sorting is turned off so the member list keeps the stored call order.
            m_oRegListBox.SelectedList.Sorted = false;

            // This DN is the target of setPropertyMultiValue in btnOk_Click.
            m_sCurrentPath = sPath;
            // From here on, IsValid and btnOk_Click apply the modify rules: they send only changed
            // attributes, and they delete attributes that were cleared.
            m_oContentType = ContentType.ctModify;
            Text = "Attendant Queue Properties";

            // Modify
            try
            {
                // Maps attribute name to CAttribute. Only cmatTag and cmatAddressString are read
                // without a ContainsKey check; every other attribute is optional.
                Hashtable container = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

                // Tag
                m_sTag = ((CAttribute)container["cmatTag"]).Value;

                // queue number (com.call_address.addr_string)
                tbQueueNumber.Text = ((CAttribute)container["cmatAddressString"]).Value;

                // description
                if (container.ContainsKey("description"))
                    tbDescription.Text = ((CAttribute)container["description"]).Value;

                // com.call_address.partition_id
                if (container.ContainsKey("cmatPartitionId"))
                {
                    // The stored id is parsed again on each loop pass. Text that is not a number
                    // throws to the outer catch.
                    string value = ((CAttribute)container["cmatPartitionId"]).Value;
                    for (int i = 0; i < cbPartition.Items.Count; i++)
                    {
                        ListObject item = (ListObject)cbPartition.Items[i];
                        // The stored partition id is matched against the combo item ids. If
                        // nothing matches, the selection is left unchanged.
                        if (item.GetId() == Int32.Parse(value))
                        {
                            cbPartition.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // com.call_address.address_pool_id
                if (container.ContainsKey("cmatAddrPoolId"))
                {
                    // Matches the same way as the partition: the first item whose id equals the
                    // stored id is selected, and if none matches the loader's selection is kept.
                    string value = ((CAttribute)container["cmatAddrPoolId"]).Value;
                    for (int i = 0; i < cbAddressPool.Items.Count; i++)
                    {
                        ListObject item = (ListObject)cbAddressPool.Items[i];
                        if (item.GetId() == Int32.Parse(value))
                        {
                            cbAddressPool.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // com.call_addresn.props
                if (container.ContainsKey("cmatProps"))
                {
                    string sProps = ((CAttribute)container["cmatProps"]).Value;
                    // Parses the key=value string that btnOk_Click builds. Its Name table is
                    // queried once per key, and a missing key keeps the control's default.
                    CAttributeToken oAttributes = new CAttributeToken(sProps);

                    if (oAttributes.Name.ContainsKey("name"))
                        tbName.Text = oAttributes.Name["name"].ToString();

                    // The stored number must lie within the control's range of 1 to 1024.
                    if (oAttributes.Name.ContainsKey("queue.size"))
                        nudQueueSize.Value = (Decimal)Int32.Parse(oAttributes.Name["queue.size"].ToString());

                    if (oAttributes.Name.ContainsKey("queue.full.mode"))
                    {
                        // Selecting id 2 here runs cbQueueFullMode_SelectedIndexChanged, which
                        // enables tbQueueRedirectNum before its text is filled in below.
                        int value = Int32.Parse(oAttributes.Name["queue.full.mode"].ToString());
                        for (int i = 0; i < cbQueueFullMode.Items.Count; i++)
                        {
                            ListObject item = (ListObject)cbQueueFullMode.Items[i];
                            if (item.GetId() == value)
                            {
                                cbQueueFullMode.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    if (oAttributes.Name.ContainsKey("queue.redirect.num"))
                        tbQueueRedirectNum.Text = oAttributes.Name["queue.redirect.num"].ToString();

                    // The stored number must lie within the control's range of 10 to 86400.
                    if (oAttributes.Name.ContainsKey("max.hold.time"))
                        nudMaxHoldTime.Value = (Decimal)Int32.Parse(oAttributes.Name["max.hold.time"].ToString());

                    if (oAttributes.Name.ContainsKey("hold.time.exp.mode"))
                    {
                        // Selecting id 2 runs cbExpiredMode_SelectedIndexChanged, which enables
                        // tbRedirectNum.
                        int value = Int32.Parse(oAttributes.Name["hold.time.exp.mode"].ToString());
                        for (int i = 0; i < cbExpiredMode.Items.Count; i++)
                        {
                            ListObject item = (ListObject)cbExpiredMode.Items[i];
                            if (item.GetId() == value)
                            {
                                cbExpiredMode.SelectedIndex = i;
                                break;
                            }
                        }
                    }

                    if (oAttributes.Name.ContainsKey("redirect.num"))
                        tbRedirectNum.Text = oAttributes.Name["redirect.num"].ToString();

                    //auto.dist->Auto Call Distribution
                    if (oAttributes.Name.ContainsKey("auto.dist"))
                    {
                        // Only the exact text "1" checks the box, and any other value unchecks it.
                        // Checking it runs the handler that enables the distribution mode combo.
                        if (oAttributes.Name["auto.dist"].ToString().CompareTo("1") == 0)
                            ckbAutoCallDistribution.Checked = true;
                        else
                            ckbAutoCallDistribution.Checked = false;
                    }

                    //auto.dist.mode
                    if (oAttributes.Name.ContainsKey("auto.dist.mode"))
                    {
                        // Expected ids are 1 to 3, as added by initCombo. Any other id leaves
                        // Longest Idle Time selected.
                        int value = Int32.Parse(oAttributes.Name["auto.dist.mode"].ToString());
                        for (int i = 0; i < cbAutoCallDistributionMode.Items.Count; i++)
                        {
                            ListObject item = (ListObject)cbAutoCallDistributionMode.Items[i];
                            if (item.GetId() == value)
                            {
                                cbAutoCallDistributionMode.SelectedIndex = i;
                                break;
                            }
                        }
                    }

                    //pin_number -> Unified Message Password
                    if (oAttributes.Name.ContainsKey("pin_number"))
                        tbPinNumber.Text = oAttributes.Name["pin_number"].ToString();

                    //email -> Email
                    if (oAttributes.Name.ContainsKey("email"))
                        tbEmail.Text = oAttributes.Name["email"].ToString();
                }

                //messagebox uma_mailbox
                if (container.ContainsKey("umatMailPath"))
                {
                    // An existing umatMailPath means the mailbox exists. Locking the box checked
                    // makes btnOk_Click send an update request (type 2) instead of a create
                    // request.
                    ckbCreateMessageBox.Checked = true;
                    ckbCreateMessageBox.Enabled = false;
                    ckbEnableMessageBox.Enabled = true;
                }
                else
                {
                    // With no mailbox yet, the user may tick the box to have btnOk_Click request
                    // its creation.
                    ckbCreateMessageBox.Checked = false;
                    ckbCreateMessageBox.Enabled = true;
                    ckbEnableMessageBox.Enabled = false;
                }

                //umatUsePersonal
                if (container.ContainsKey("umatUsePersonal"))
                {
                    // The value 1 checks the box. That runs the handler that enables all personal
                    // mailbox controls; any other value leaves them disabled.
                    if (Int32.Parse(((CAttribute)container["umatUsePersonal"]).Value) == 1)
                        ckbUsePersonalConfiguration.Checked = true;
                    else
                        ckbUsePersonalConfiguration.Checked = false;
                }

                //umatProps
                if (container.ContainsKey("umatProps"))
                {
                    // Parsed the same way as cmatProps, using the keys that btnOk_Click writes
                    // into umatProps.
                    string sProps = ((CAttribute)container["umatProps"]).Value;
                    CAttributeToken oAttributes = new CAttributeToken(sProps);

                    if (oAttributes.Name.ContainsKey("audio_length_min"))
                        tbAudioLengthMin.Text = oAttributes.Name["audio_length_min"].ToString();

                    if (oAttributes.Name.ContainsKey("audio_length_max"))
                        tbAudioLengthMax.Text = oAttributes.Name["audio_length_max"].ToString();

                    if (oAttributes.Name.ContainsKey("video_length_min"))
                        tbVideoLengthMin.Text = oAttributes.Name["video_length_min"].ToString();

                    if (oAttributes.Name.ContainsKey("video_length_max"))
                        tbVideoLengthMax.Text = oAttributes.Name["video_length_max"].ToString();

                    if (oAttributes.Name.ContainsKey("http_url"))
                        tbServerURL.Text = oAttributes.Name["http_url"].ToString();

                    if (oAttributes.Name.ContainsKey("http_id"))
                        tbHttpId.Text = oAttributes.Name["http_id"].ToString();

                    if (oAttributes.Name.ContainsKey("http_pwd"))
                        tbHttpPassword.Text = oAttributes.Name["http_pwd"].ToString();

                    if (oAttributes.Name.ContainsKey("quota"))
                    {
                        // The stored KB value goes back to MB by integer division. For example,
                        // 30720 gives 30 and 1500 gives 1, so any remainder is dropped.
                        int nQuota_KB = Convert.ToInt32(oAttributes.Name["quota"].ToString()) / 1024;
                        tbHDDQuota.Text = nQuota_KB.ToString();
                    }

                    if (oAttributes.Name.ContainsKey("over_quota"))
                    {
                        // 0 selects Delete Old Message and any other value selects Block New
                        // Message.
                        if (Int32.Parse(oAttributes.Name["over_quota"].ToString()) == 0)
                            rbDeleteOldMail.Checked = true;
                        else
                            rbBlockNewMail.Checked = true;
                    }

                    if (oAttributes.Name.ContainsKey("is.notification"))
                    {
                        // Unchecking here runs ckbEmailNotification_CheckedChanged, which disables
                        // the attach and delete boxes.
                        if (Int32.Parse(oAttributes.Name["is.notification"].ToString()) == 1)
                            ckbEmailNotification.Checked = true;
                        else
                            ckbEmailNotification.Checked = false;
                    }

                    if (oAttributes.Name.ContainsKey("is.attach"))
                    {
                        if (Int32.Parse(oAttributes.Name["is.attach"].ToString()) == 1)
                            ckbAttackMediaFile.Checked = true;
                        else
                            ckbAttackMediaFile.Checked = false;
                    }

                    if (oAttributes.Name.ContainsKey("is.delete"))
                    {
                        if (Int32.Parse(oAttributes.Name["is.delete"].ToString()) == 1)
                            ckbDeleteNotification.Checked = true;
                        else
                            ckbDeleteNotification.Checked = false;
                    }

                    if (oAttributes.Name.ContainsKey("is.mailbox_enable"))
                    {
                        if (Int32.Parse(oAttributes.Name["is.mailbox_enable"].ToString()) == 1)
                            ckbEnableMessageBox.Checked = true;
                        else
                            ckbEnableMessageBox.Checked = false;
                    }

                    if (oAttributes.Name.ContainsKey("mail_media_type"))
                    {
                        // 1 selects Audio, and every other value selects Audio + Video.
                        if (Int32.Parse(oAttributes.Name["mail_media_type"].ToString()) == 1)
                            rbAudio.Checked = true;
                        else
                            rbVideo.Checked = true;
                    }

                    if (oAttributes.Name.ContainsKey("http_notification"))
                    {
                        if (Int32.Parse(oAttributes.Name["http_notification"].ToString()) == 1)
                            ckbHttpNotification.Checked = true;
                        else
                            ckbHttpNotification.Checked = false;
                    }
                }

                // ap.address_to_phone_user_cn
                if (container.ContainsKey("apatUserSeq") || container.ContainsKey("apatUserRef"))
                {
                    // When apatUserSeq exists, users are listed in its '&'-separated cn order,
                    // each matched to a DN by cn. This costs one directory read per cn per DN.
                    // Without it, users follow the apatUserRef order. Both branches assume
                    // apatUserRef exists whenever apatUserSeq does.
                    string[] seq = null;
                    if (container.ContainsKey("apatUserSeq"))
                    {
                        string value = ((CAttribute)container["apatUserSeq"]).Value;
                        // For example, "100&200" gives the cns "100" and "200", in that order.
                        seq = value.Split('&');
                    }
                    // The DNs here become the ListObject keys, which btnOk_Click later writes back
                    // as apatUserRef.
                    ArrayList dns = ((CAttribute)container["apatUserRef"]).getValues();

                    if (seq != null)
                    {
                        // For each cn in order, the DNs are scanned until one has a matching cn. A
                        // cn with no matching DN adds nothing, and a DN whose cn is not in the
                        // sequence is never listed.
                        for (int i = 0; i < seq.Length; i++)
                        {
                            string cn = seq[i].ToString();

                            for (int j = 0; j < dns.Count; j++)
                            {
                                try
                                {
                                    Hashtable user = ((DServer)m_oServerNode.DS).Ldap.getProperty(dns[j].ToString());
                                    string cns = "";
                                    string name = "";

                                    // The cn is shown in parentheses after the name.
                                    if (user.ContainsKey("cn"))
                                        cns = "(" + ((CAttribute)user["cn"]).Value + ")";

                                    // Throws when the user has no cn. The catch logs it and moves
                                    // to the next DN.
                                    if (((CAttribute)user["cn"]).Value.CompareTo(cn) == 0)
                                    {
                                        // The display text is "sn givenName (cn)". For example, sn
                                        // A, givenName B and cn 100 give "A B (100)".
                                        if (user.ContainsKey("sn"))
                                        {
                                            name = ((CAttribute)user["sn"]).Value;
                                            name += " ";
                                        }
                                        if (user.ContainsKey("givenName"))
                                            name += ((CAttribute)user["givenName"]).Value;

                                        DebugView.Debug.println("####### " + dns[j].ToString() + "," + name + " " + cns);
                                        // The DN is the key, and btnOk_Click uses it as the
                                        // member's identity.
                                        ListObject item = new ListObject(dns[j].ToString(), name + " " + cns);
                                        m_oRegListBox.SelectedList.Items.Add(item);
                                        break;
                                    }
                                }
                                catch (Exception e)
                                {
                                    DebugView.Debug.println("apatUserRef -> " + dns[j].ToString() + " : " + e.Message);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a sequence, members follow the stored apatUserRef order. A DN
                        // that cannot be read is logged and skipped.
                        for (int i = 0; i < dns.Count; i++)
                        {
                            try
                            {
                                Hashtable user = ((DServer)m_oServerNode.DS).Ldap.getProperty(dns[i].ToString());
                                string cns = "";
                                string name = "";

                                if (user.ContainsKey("cn"))
                                    cns = "(" + ((CAttribute)user["cn"]).Value + ")";

                                if (user.ContainsKey("sn"))
                                {
                                    name = ((CAttribute)user["sn"]).Value;
                                    name += " ";
                                }
                                if (user.ContainsKey("givenName"))
                                    name += ((CAttribute)user["givenName"]).Value;

                                ListObject item = new ListObject(dns[i].ToString(), name + " " + cns);
                                m_oRegListBox.SelectedList.Items.Add(item);
                            }
                            catch (Exception e)
                            {
                                DebugView.Debug.println("apatUserRef -> " + dns[i].ToString() + " : " + e.Message);
                            }
                        }
                    }
                }

                // Debug output only: it lists the DN of every loaded member.
                for (int i = 0; i < m_oRegListBox.SelectedList.Items.Count; i++)
                {
                    ListObject item = (ListObject)m_oRegListBox.SelectedList.Items[i];
                    DebugView.Debug.println("@@@@@@@@@@ Dn -> " + item.GetKey());
                }
                // Marks the loaded members as the baseline, so later NewItems and RemoveItems
                // reflect only what the user changes.
                m_oRegListBox.SelectedList.addedItems();
            }
            catch (Exception ex)
            {
                // After the error box the constructor returns normally. The form stays usable,
                // with whatever was loaded before the failure.
                DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The ids shown here are the values written to and read from cmatProps: 1 is Announcement
        /// and 2 is Redirect for both queue-full and hold-time expiry. Distribution modes are 1 to
        /// 3.
        /// </summary>
        private void initCombo()
        {
            // Clearing first keeps the items from being duplicated. Setting SelectedIndex to 0
            // runs the mode handlers, so both redirect fields start disabled under Announcement.
            cbExpiredMode.Items.Clear();
            cbExpiredMode.Items.Add(new ListObject(1, "Announcement"));
            cbExpiredMode.Items.Add(new ListObject(2, "Redirect"));
            cbExpiredMode.SelectedIndex = 0;

            cbQueueFullMode.Items.Clear();
            cbQueueFullMode.Items.Add(new ListObject(1, "Announcement"));
            cbQueueFullMode.Items.Add(new ListObject(2, "Redirect"));
            cbQueueFullMode.SelectedIndex = 0;

            cbAutoCallDistributionMode.Items.Clear();
            cbAutoCallDistributionMode.Items.Add(new ListObject(1, "Longest Idle Time"));
            cbAutoCallDistributionMode.Items.Add(new ListObject(2, "Preference"));
            cbAutoCallDistributionMode.Items.Add(new ListObject(3, "Sequential"));
            // The combo itself stays disabled until ckbAutoCallDistribution is checked.
            cbAutoCallDistributionMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Runs when initCombo selects index 0, when the edit constructor restores
        /// hold.time.exp.mode, and on user changes.
        /// </summary>
        private void cbExpiredMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject mode = (ListObject)cbExpiredMode.SelectedItem;
            // Id 2 (Redirect) enables the redirect target field. The queue-full handler below
            // follows the same rule.
            if (mode.GetId() == 2)
            {
                tbRedirectNum.Enabled = true;
            }
            else
            {
                tbRedirectNum.Enabled = false;
            }
        }

        /// <summary>
        /// Also runs when loadPartitionCombo or the edit constructor changes the selection, which
        /// keeps the Edit link in step from the start.
        /// </summary>
        private void cbPartition_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject pt = (ListObject)cbPartition.SelectedItem;
            // Id -1 is the "none" entry, and the Edit link works only for a real partition.
            if (pt.GetId() != -1) { llPartition.Enabled = true; }
            else llPartition.Enabled = false;
        }

        /// <summary>
        /// Id -1 is the no-pool entry. The Edit link is enabled only for a real pool.
        /// </summary>
        private void cbAddressPool_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject ap = (ListObject)cbAddressPool.SelectedItem;
            if (ap.GetId() != -1) { llAddressPool.Enabled = true; }
            else llAddressPool.Enabled = false;
        }

        private void llPartition_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject obj = (ListObject)cbPartition.SelectedItem;

            // The link is already disabled for id -1, but the check is repeated here before the
            // item's Entry is used.
            if (obj.GetId() != -1)
            {
                // The partition dialog is opened without a parent list, so edits made there are
                // not reflected in this combo.
                PartitionPropertiesFrm oPartitionPropertiesFrm = new PartitionPropertiesFrm(null, m_oServerNode, obj.Entry.getDn());
                // Shown modally, owned by this form.
                oPartitionPropertiesFrm.ShowDialog(this);
            }
        }

        private void llAddressPool_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject ap = (ListObject)cbAddressPool.SelectedItem;

            if (ap.GetId() != -1)
            {
                // As with the partition link, no parent list is passed, so edits made in the pool
                // dialog do not refresh this combo.
                AddressPoolPropertiesFrm oAddressPoolPropertiesFrm = new AddressPoolPropertiesFrm(null, m_oServerNode, ap.Entry.getDn());
                oAddressPoolPropertiesFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Validates the form in display order, focusing the bad field and returning false on the
        /// first failure. The duplicate lookup runs before the checks, and its result is used only
        /// after them. On modify it runs only when the number or the partition changed, otherwise
        /// the result stays arNotDuplicate.
        /// </summary>
        private bool IsValid()
        {
            try
            {
                // Stays at this value when the lookup is skipped, so neither duplicate branch
                // below can fire.
                AddressResult ar = AddressResult.arNotDuplicate;
                string sPartition = "";

                // Index 0 is treated as "no partition", so an empty partition string is passed to
                // the duplicate lookup.
                if (cbPartition.SelectedIndex > 0)
                {
                    // The partition's numeric id is passed as text. For example, id 3 becomes "3".
                    sPartition = ((ListObject)cbPartition.SelectedItem).GetId().ToString();
                }

                if (m_oContentType == ContentType.ctAdd
                    || (m_oContentType == ContentType.ctModify && (tbQueueNumber.BeforeText.CompareTo(tbQueueNumber.Text) != 0 || cbPartition.isChanged())))
                {
                    // The result is later compared with arDuplicateInPartition, which blocks the
                    // save, and with arDuplicate, which may ask the user to confirm.
                    ar = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbQueueNumber.Text, sPartition);
                }

                // The name is checked first, so it is the first field focused when several are
                // wrong.
                if (tbName.Text.Length == 0)
                {
                    tabControl.SelectedTab = tpGeneral;
                    tbName.Focus();
                    MessageBox.Show(this, "Please enter to attendant queue name.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (tbQueueNumber.Text.Length == 0)
                {
                    tabControl.SelectedTab = tpGeneral;
                    tbQueueNumber.Focus();
                    MessageBox.Show(this, "Please enter to attendant queue number.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // Rejects any number that Common.IsPatternChar(1, ...) refuses.
                if (!Common.IsPatternChar(1, tbQueueNumber.Text))
                {
                    tabControl.SelectedTab = tpGeneral;
                    tbQueueNumber.Focus();
                    MessageBox.Show(this, "Pattern Format Error! (" + tbQueueNumber.Text + ")", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // The 4-digit PIN is required on every save, even without a mailbox. That makes
                // the emptiness check inside the mailbox branch unreachable.
                if (!Regex.IsMatch(tbPinNumber.Text, @"^\d{4}$"))
                {
                    tbPinNumber.Focus();
                    MessageBox.Show(this, "Please enter to unified message password.(4 digits number)", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                if (ckbCreateMessageBox.Checked)
                {
                    if (tbPinNumber.Text.Length == 0)
                    {
                        tabControl.SelectedTab = tpUMS;
                        tbPinNumber.Focus();
                        MessageBox.Show(this, "Please enter to ums password.", "Warning",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // Also required in modify mode when a mailbox exists, because the constructor
                    // leaves ckbCreateMessageBox checked in that case.
                    if (tbEmail.Text.Length == 0)
                    {
                        tabControl.SelectedTab = tpUMS;
                        tbEmail.Focus();
                        MessageBox.Show(this, "Please enter to email address.", "Warning",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                if (ckbUsePersonalConfiguration.Checked)
                {
                    if (ckbHttpNotification.Checked)
                    {
                        // When HTTP notification is on, a missing ID or password only switches
                        // tabs. Only an empty URL blocks the save.
                        if (tbServerURL.Text.Length == 0
                            || tbHttpId.Text.Length == 0
                            || tbHttpPassword.Text.Length == 0)
                        {
                            tabControl.SelectedTab = tpUMS;
                        }

                        if (tbServerURL.Text.Length == 0)
                        {
                            MessageBox.Show(this, "Please enter to http url.", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }

                // On add, a number already used in the same partition always blocks the save.
                if (m_oContentType == ContentType.ctAdd && ar == AddressResult.arDuplicateInPartition)
                {
                    MessageBox.Show(this, "Already registered attendant queue number (" + tbQueueNumber.Text + ").", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // A number already used in another partition is allowed after the user confirms,
                // and only when Common.DISPLAY_WARNING_ADDRESS_DUPLICATE is set.
                if (m_oContentType == ContentType.ctAdd && ar == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
                {
                    if (MessageBox.Show(this, "Already registered attendant queue number (" + tbQueueNumber.Text + ") in other partition.\r\nDo you want to add hunt number?", "Confirm",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;
                }

                // Repeats the same changed test that gated the lookup, so an unchanged entry can
                // never be blocked here.
                if (m_oContentType == ContentType.ctModify && (tbQueueNumber.BeforeText.CompareTo(tbQueueNumber.Text) != 0 || cbPartition.isChanged()) && ar == AddressResult.arDuplicateInPartition)
                {
                    MessageBox.Show(this, "Already registered attendant queue number (" + tbQueueNumber.Text + ").", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // Unlike the block above, this confirmation depends only on a changed number. A
                // change of partition alone does not ask.
                if (m_oContentType == ContentType.ctModify && tbQueueNumber.BeforeText.CompareTo(tbQueueNumber.Text) != 0 && ar == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
                {
                    if (MessageBox.Show(this, "Already registered attendant queue number (" + tbQueueNumber.Text + ") in other partition.\r\nDo you want to add attendant queue number?", "Confirm",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;
                }

                // The Redirect mode (id 2) needs a target number.
                ListObject expiredLo = (ListObject)cbExpiredMode.SelectedItem;
                if (expiredLo.GetId() == 2 && tbRedirectNum.Text.Length == 0)
                {
                    tabControl.SelectedTab = tpGeneral;
                    tbRedirectNum.Focus();
                    MessageBox.Show(this, "Please enter to redirection target number.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // The redirect number is pattern-checked even when the expired mode is
                // Announcement and the field is disabled.
                if (!Common.IsPatternChar(1, tbRedirectNum.Text))
                {
                    tabControl.SelectedTab = tpGeneral;
                    tbRedirectNum.Focus();
                    MessageBox.Show(this, "Pattern Format Error! (" + tbRedirectNum.Text + ")", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Any exception, such as one from the duplicate lookup, reaches the catch in
                // btnOk_Click, which logs it and shows an Error box.
                throw e;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block below restores the cursor, even when the form stays open
                // waiting for mailbox replies.
                Cursor = Cursors.WaitCursor;
                if (IsValid())
                {
                    // If no control changed since load, nothing is written and the dialog simply
                    // closes.
                    if (!Common.isChangedControl(this))
                    {
                        Close();
                        return;
                    }

                    // Holds attribute name to CAttribute. On add it carries every initial
                    // attribute; on modify it carries only changed or deleted ones.
                    Hashtable container = new Hashtable();

                    if (m_oContentType == ContentType.ctAdd)
                    {
                        // A new entry gets a fixed address type value of "10". It is set only on
                        // add and never sent on modify.
                        container.Add("cmatAddressT", new CAttribute("cmatAddressT", "10"));
                    }

                    // Common.isUpdateAttribute decides, for this mode and control, whether the
                    // attribute goes into the container.
                    if (Common.isUpdateAttribute(m_oContentType, tbQueueNumber))
                        container.Add("cmatAddressString", new CAttribute("cmatAddressString", tbQueueNumber.Text));

                    if (Common.isUpdateAttribute(m_oContentType, tbDescription))
                    {
                        // An empty description is left out on add. On modify it is sent as an
                        // amtDelete, so the stored value is removed.
                        if (tbDescription.Text.CompareTo("") != 0)
                            container.Add("description", new CAttribute("description", tbDescription.Text));
                        else if (m_oContentType == ContentType.ctModify)
                            container.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
                    }

                    // partition
                    ListObject oPartition = (ListObject)cbPartition.SelectedItem;

                    if (Common.isUpdateAttribute(m_oContentType, cbPartition))
                    {
                        // The no-partition entry (-1) works the same way: it is left out on add
                        // and deleted on modify.
                        if (oPartition.GetId() != -1)
                            container.Add("cmatPartitionId", new CAttribute("cmatPartitionId", oPartition.GetId().ToString()));
                        else if (m_oContentType == ContentType.ctModify)
                            container.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
                    }

                    // address pool
                    ListObject oAddressPool = (ListObject)cbAddressPool.SelectedItem;

                    if (Common.isUpdateAttribute(m_oContentType, cbAddressPool))
                    {
                        if (oAddressPool.GetId() != -1)
                            container.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", oAddressPool.GetId().ToString()));
                        else if (m_oContentType == ContentType.ctModify)
                            container.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", LdapModificationType.amtDelete));
                    }

                    // Records the selected address pool, by its ToString text, so that
                    // SSCPCreateMessageBox can find the messaging servers for it. Duplicates are
                    // skipped. The list is cleared only after every server replies with success.
                    if (cbAddressPool.SelectedIndex >= 0)
                    {
                        // Appending "" uses the item's ToString text as the key. The SelectedIndex
                        // check above ensures the item is not null.
                        string key = oAddressPool + "";

                        if (!m_oAddressPoolList.ContainsKey(key))
                        {
                            m_oAddressPoolList.Add(key, key);
                        }
                    }

                    // Queue settings are serialized as one "key=value&key=value" string. The keys
                    // must match the ones the constructor reads back through CAttributeToken.
                    // Values are appended raw, so a value containing '&' would split into extra
                    // pairs. cmatProps is written only when one of the listed controls changed.
                    StringBuilder sbProps = new StringBuilder();
                    // For example, name Sales with size 10 starts the string as
                    // "name=Sales&queue.size=10&queue.full.mode=1...". The Decimal values are
                    // appended as their plain text.
                    sbProps.Append("name=").Append(tbName.Text);
                    sbProps.Append("&queue.size=").Append(nudQueueSize.Value);
                    ListObject oQueueFullMode = (ListObject)cbQueueFullMode.SelectedItem;
                    sbProps.Append("&queue.full.mode=").Append(oQueueFullMode.GetId());
                    sbProps.Append("&queue.redirect.num=").Append(tbQueueRedirectNum.Text);
                    sbProps.Append("&max.hold.time=").Append(nudMaxHoldTime.Value);

                    ListObject oExpiredMode = (ListObject)cbExpiredMode.SelectedItem;
                    sbProps.Append("&hold.time.exp.mode=").Append(oExpiredMode.GetId());

                    sbProps.Append("&redirect.num=").Append(tbRedirectNum.Text);
                    // Written as 1 or 0, which matches the constructor's test for "1".
                    if (ckbAutoCallDistribution.Checked)
                        sbProps.Append("&auto.dist=").Append("1");
                    else
                        sbProps.Append("&auto.dist=").Append("0");

                    ListObject oAutoCallDistributionMode = (ListObject)cbAutoCallDistributionMode.SelectedItem;
                    sbProps.Append("&auto.dist.mode=").Append(oAutoCallDistributionMode.GetId());

                    // The PIN and email are stored in cmatProps alongside the queue settings.
                    sbProps.Append("&pin_number=" + tbPinNumber.Text);
                    sbProps.Append("&email=" + tbEmail.Text);

                    // When any one listed control changed, the whole cmatProps string is rebuilt
                    // and sent, replacing the stored one.
                    if (Common.isUpdateAttribute(m_oContentType, tbName, nudQueueSize, nudMaxHoldTime, cbExpiredMode, tbRedirectNum, cbQueueFullMode, tbQueueRedirectNum, ckbAutoCallDistribution, cbAutoCallDistributionMode, tbPinNumber, tbEmail))
                        container.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString()));

                    //messagebox uma_mailbox
                    //umatProps
                    if (Common.isUpdateAttribute(m_oContentType, ckbUsePersonalConfiguration))
                    {
                        // Sent as "1" or "0", which matches the constructor's Int32.Parse test for
                        // 1.
                        if (ckbUsePersonalConfiguration.Checked)
                            container.Add("umatUsePersonal", new CAttribute("umatUsePersonal", "1", false));
                        else
                            container.Add("umatUsePersonal", new CAttribute("umatUsePersonal", "0", false));
                    }

                    StringBuilder sbUMSProps = new StringBuilder();
                    // Every key below matches a key that the constructor reads from umatProps.
                    sbUMSProps.Append("audio_length_min=" + tbAudioLengthMin.Text);
                    sbUMSProps.Append("&audio_length_max=" + tbAudioLengthMax.Text);
                    sbUMSProps.Append("&video_length_min=" + tbVideoLengthMin.Text);
                    sbUMSProps.Append("&video_length_max=" + tbVideoLengthMax.Text);
                    sbUMSProps.Append("&http_url=" + tbServerURL.Text);
                    sbUMSProps.Append("&http_id=" + tbHttpId.Text);
                    sbUMSProps.Append("&http_pwd=" + tbHttpPassword.Text);
                    if (ckbHttpNotification.Checked)
                        sbUMSProps.Append("&http_notification=1");
                    else
                        sbUMSProps.Append("&http_notification=0");

                    // The form shows MB and the string stores KB: 30 MB is written as 30720. The
                    // constructor divides by 1024 to reverse this. Non-numeric text throws here,
                    // and the outer catch then shows an error.
                    int nHDDQuota_KB = (Int32.Parse(tbHDDQuota.Text) * 1024);
                    sbUMSProps.Append("&quota=" + nHDDQuota_KB.ToString());
                    // over_quota is left out when neither radio button is checked.
                    if (rbDeleteOldMail.Checked)
                        sbUMSProps.Append("&over_quota=0");
                    else if (rbBlockNewMail.Checked)
                        sbUMSProps.Append("&over_quota=1");

                    if (ckbEmailNotification.Checked)
                        sbUMSProps.Append("&is.notification=1");
                    else
                        sbUMSProps.Append("&is.notification=0");

                    if (ckbAttackMediaFile.Checked)
                        sbUMSProps.Append("&is.attach=1");
                    else
                        sbUMSProps.Append("&is.attach=0");

                    if (ckbDeleteNotification.Checked)
                        sbUMSProps.Append("&is.delete=1");
                    else
                        sbUMSProps.Append("&is.delete=0");

                    if (ckbEnableMessageBox.Checked)
                        sbUMSProps.Append("&is.mailbox_enable=1");
                    else
                        sbUMSProps.Append("&is.mailbox_enable=0");

                    // mail_media_type 1 means audio and 2 means audio plus video. The constructor
                    // treats any value other than 1 as video.
                    if (rbAudio.Checked)
                        sbUMSProps.Append("&mail_media_type=1");
                    else
                        sbUMSProps.Append("&mail_media_type=2");

                    // A change to any one of these controls rewrites the whole umatProps string.
                    if (Common.isUpdateAttribute(m_oContentType, tbAudioLengthMin, tbAudioLengthMax, tbVideoLengthMax, tbVideoLengthMin, tbHDDQuota, rbDeleteOldMail, rbBlockNewMail, rbAudio, ckbEmailNotification, ckbAttackMediaFile, ckbDeleteNotification, ckbEnableMessageBox, tbServerURL, tbHttpId, tbHttpPassword, ckbHttpNotification))
                    {
                        if (sbUMSProps.Length > 0)
                            container.Add("umatProps", new CAttribute("umatProps", sbUMSProps.ToString(), false));
                    }

                    // Phone User
                    if (Common.isUpdateAttribute(m_oContentType, m_oRegListBox.SelectedList))
                    {
                        // The member DNs go to apatUserRef, and their RDN values are joined with
                        // '&' into apatUserSeq in list order. That string is what preserves the
                        // member order the constructor restores.
                        ArrayList list = new ArrayList();
                        // For example, two members with RDN values 100 and 200 give "100&200".
                        StringBuilder regUser = new StringBuilder();
                        for (int i = 0; i < m_oRegListBox.SelectedList.Items.Count; i++)
                        {
                            ListObject item = (ListObject)m_oRegListBox.SelectedList.Items[i];

                            list.Add(item.GetKey());

                            // The RDN value comes from Common.GetRdnValue on the member DN. The
                            // constructor matches it against each user's cn.
                            string cn = Common.GetRdnValue(item.GetKey());

                            if (regUser.Length == 0)
                                regUser.Append(cn);
                            else
                                regUser.Append("&" + cn);
                        }
                        // An empty member list leaves both attributes out on add and deletes both
                        // on modify.
                        if (list.Count > 0)
                            container.Add("apatUserRef", new CAttribute("apatUserRef", list));
                        else if (m_oContentType == ContentType.ctModify)
                            container.Add("apatUserRef", new CAttribute("apatUserRef", LdapModificationType.amtDelete));

                        if (list.Count > 0)
                            container.Add("apatUserSeq", new CAttribute("apatUserSeq", regUser.ToString()));
                        else if (m_oContentType == ContentType.ctModify)
                            container.Add("apatUserSeq", new CAttribute("apatUserSeq", LdapModificationType.amtDelete));
                    }

                    // The new tag is the highest existing address id plus one, and it also becomes
                    // the RDN value. After creation the form switches to modify mode, so a later
                    // Ok updates this entry instead of creating another.
                    if (m_oContentType == ContentType.ctAdd)
                    {
                        // Counts the existing address entries under PATH_ADDRESSES to find the
                        // highest id.
                        OrganizationEntryCounter oc = new OrganizationEntryCounter(m_oServerNode,
                            Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);

                        // For example, a MaxId of 41 gives the tag "42".
                        string sValue = (oc.MaxId + 1) + "";

                        container.Add("cmatTag", new CAttribute("cmatTag", sValue, true));
                        string[] objectClass = new string[3] { "cmocAddress", "mdocMediaAddr", "umocMailAddr" };
                        // Creates the entry under PATH_ATTENDANT_QUEUE, with cmatTag as the naming
                        // attribute and the three object classes above. The returned entry
                        // supplies the new DN.
                        CLdapEntry item = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_ATTENDANT_QUEUE, "cmatTag", sValue, objectClass, container);
                        // Updates the counter's stored count once the entry exists.
                        oc.UpdateCountInfo();

                        m_oContentType = ContentType.ctModify;
                        m_sCurrentPath = item.getDn();
                        m_sTag = sValue;

                        if (m_oParent != null)
                        {
                            // The six columns are row number, name, number, partition, pool and
                            // description.
                            string[] result = new string[6];
                            // The new list row is numbered by count plus one. Partition and pool
                            // columns stay null when none is selected.
                            result[0] = (m_oParent.GetLvControl().Items.Count + 1) + "";
                            result[1] = tbName.Text; ;
                            result[2] = tbQueueNumber.Text;

                            if (oPartition.GetId() != -1)
                            {
                                result[3] = cbPartition.Text;
                            }
                            if (oAddressPool.GetId() != -1)
                            {
                                result[4] = cbAddressPool.Text;
                            }
                            result[5] = tbDescription.Text;

                            // The row keeps the created entry along with its column texts.
                            m_oParent.GetLvControl().Items.Add(new MnmItem(result, item));
                        }
                    }
                    else if (m_oContentType == ContentType.ctModify)
                    {
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, container);

                        if (m_oParent != null)
                        {
                            // Assumes the parent list still has the edited row selected. If
                            // nothing is selected, SelectedItems[0] throws.
                            MnmItem item = (MnmItem)m_oParent.GetLvControl().SelectedItems[0];
                            // Columns 1 to 5 follow the same layout as the row added on create.
                            // Column 0, the row number, is left unchanged.
                            item.SubItems[1].Text = tbName.Text;
                            item.SubItems[2].Text = tbQueueNumber.Text;

                            if (oPartition.GetId() == -1)
                                item.SubItems[3].Text = "";
                            else
                                item.SubItems[3].Text = cbPartition.Text;

                            if (oAddressPool.GetId() == -1)
                                item.SubItems[4].Text = "";
                            else
                                item.SubItems[4].Text = cbAddressPool.Text;

                            item.SubItems[5].Text = tbDescription.Text;
                        }
                    }

                    // The container is reused for the member back-references. Each added user gets
                    // this queue's tag and number, and each removed user loses them. The save
                    // above must have run first so that m_sTag holds the new tag on an add.
                    container.Clear();
                    // m_sTag is the loaded tag on modify, or the tag just created on add.
                    container.Add("cmatAddressId", new CAttribute("cmatAddressId", m_sTag));
                    // The key is "cmatAddressString" but the attribute name is
                    // "cmatAqAddressString", and the removal below uses the attribute name.
                    container.Add("cmatAddressString", new CAttribute("cmatAqAddressString", tbQueueNumber.Text));

                    // 추가된 사용자에 대해 ap.user_seq 갱신
                    for (int i = 0; i < m_oRegListBox.SelectedList.NewItems.Count; i++)
                    {
                        // A failure on one member is ignored, and the loop goes on to the next
                        // member.
                        ListObject item = (ListObject)m_oRegListBox.SelectedList.NewItems[i];
                        try
                        {
                            ((DServer)m_oServerNode.DS).Ldap.addProperty(item.GetKey(), container);
                        }
                        catch (Exception) { }
                    }
                    // 삭제된 사용자에 대해 ap.user_seq 삭제
                    for (int i = 0; i < m_oRegListBox.SelectedList.RemoveItems.Count; i++)
                    {
                        // Removes only the values for this queue's tag and number, so a user's
                        // links to other queues remain.
                        ListObject item = (ListObject)m_oRegListBox.SelectedList.RemoveItems[i];
                        try
                        {
                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(item.GetKey(), "cmatAddressId", m_sTag);
                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(item.GetKey(), "cmatAqAddressString", tbQueueNumber.Text);
                        }
                        catch (Exception ex)
                        {
                            DebugView.Debug.println(ex.ToString());
                        }
                    }

                    try
                    {
                        //Message Box생성[맨처음에 생성할 때]
                        if (ckbCreateMessageBox.Checked && ckbCreateMessageBox.Enabled)
                        {
                            // Creation (type 1) is requested when the box is ticked and still
                            // enabled, which means no mailbox existed at load.
                            SSCPCreateMessageBox(m_sTag, 1);
                        }
                        //Message Box생성[맨처음 수정할때]
                        else if ((ckbCreateMessageBox.Checked && ckbCreateMessageBox.Enabled == false) || cbPartition.isChanged())
                        {
                            // An update (type 2) is requested when a mailbox already existed or
                            // when the partition changed, even if no mailbox box is ticked.
                            SSCPCreateMessageBox(m_sTag, 2);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A request failure shows a warning. If no request had gone out, the form
                        // then closes below.
                        MessageBox.Show(this, ex.Message, "Warning",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // When a request was sent, closing is left to the reply handler.
                    if (m_bSSCPSend == false)
                    {
                        // No request went out, so the form closes here after the save.
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during validation or saving leaves the form open so the user can
                // retry.
                DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Asks every messaging server tied to the collected address pools to operate on this
        /// queue's mailbox. nMsgType 1 requests creation and 2 requests an update; any other value
        /// sends nothing but still sets m_bSSCPSend. Exceptions are rethrown to btnOk_Click, which
        /// shows them as a warning.
        /// </summary>
        private void SSCPCreateMessageBox(string sAddressTag, int nMsgType)
        {
            try
            {
                //처음생성시에 AddressPool을 찾았지만 못찾앗을 경우에도 m_oUMSSessionHash을 생성해서 보낸다.
                m_oUMSSessionHash = Common.GetUMSSessionForAddressPoolName(m_oServerNode, m_oAddressPoolList);

                // If no server was found, nothing is sent and m_bSSCPSend keeps its value.
                if (m_oUMSSessionHash.Count > 0)
                {
                    foreach (DictionaryEntry e in m_oUMSSessionHash)
                    {
                        // Each key is a session IP. SscpReceived later uses it to group failures
                        // per server.
                        string sSessionIp = e.Key.ToString();
                        SscpUmsProvider umsProvider = (SscpUmsProvider)e.Value;
                        // A handler is added on every call, so pressing Ok repeatedly attaches
                        // SSCPSessionEvent to the same provider more than once.
                        umsProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
                        // Each request carries a single address id, the tag of this queue.
                        ArrayList alAddressID = new ArrayList();
                        alAddressID.Add(sAddressTag);

                        // Once any request goes out, btnOk_Click leaves the form open, and the
                        // reply handler SscpReceived closes it. If the hash is empty this stays
                        // false and the form closes at once.
                        m_bSSCPSend = true;

                        if (nMsgType == 1) //생성
                        {
                            // Sends the create request (operation 1) for this one address id.
                            umsProvider.SscpReqOperateMailBox(1, alAddressID, 0);
                        }
                        else if (nMsgType == 2) //수정
                        {
                            // Sends the update request (operation 2) for this one address id.
                            umsProvider.SscpReqOperateMailBox(2, alAddressID, 0);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Passes the failure on to btnOk_Click, which shows it as a warning.
                throw e;
            }
        }

        /// <summary>
        /// Filters replies before dispatching them. Messages not addressed to target 0, or
        /// with no request message, are ignored. Only SSCP_OPERATE_MAILBOX replies reach the
        /// mailbox handler.
        /// </summary>
        public void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
        {
            try
            {
                // The cast is used only to log the command name.
                Cmds command = (Cmds)cmd;
                System.Diagnostics.Trace.WriteLine("===========================================================================================");
                System.Diagnostics.Trace.WriteLine("===== Session Event cmd[" + cmd + "][" + command.ToString() + "] cmdType[" + cmdType + "] target[" + target + "]");
                System.Diagnostics.Trace.WriteLine("===========================================================================================");
                // Only replies addressed to target 0 are handled; any other target is logged and
                // dropped.
                if (target != 0)
                {
                    System.Diagnostics.Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
                    return;
                }
                if (requestMsg == null)
                {
                    return;
                }
                // The session IP is passed on unchanged, so replies can be tallied per server.
                switch (cmd)
                {
                    case (int)Cmds.SSCP_OperateMailBox:
                        Event_SSCP_OperateMailBox(arg, sSessionIp);
                        break;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.StackTrace);
                throw e;
            }
        }

        #region EVENT THREAD SAFE

        /// <summary>
        /// Reply events arrive off the UI thread and are marshalled with BeginInvoke. When the call
        /// already comes in on the UI thread, nothing is done.
        /// </summary>
        public void Event_SSCP_OperateMailBox(object argument, string sSessionIp)
        {
            // BeginInvoke queues SscpReceived with the argument and session IP in that order, and
            // returns without waiting for it to run.
            if (this.InvokeRequired)
            {
                SscpReceivedInvokeHandler handler = new SscpReceivedInvokeHandler(SscpReceived);
                object[] args = new object[2] { argument, sSessionIp };
                this.BeginInvoke(handler, args);
            }
        }
        #endregion EVENT THREAD SAFE

        /// <summary>
        /// Runs on the UI thread once per mailbox reply. m_nClusterSeq counts replies until it
        /// equals the number of sessions asked. With two servers, the first reply sets it to 1 and
        /// the second to 2, which matches Count, so the counter and pool list reset. The form
        /// closes once every session has sent its final reply.
        /// </summary>
        private void SscpReceived(object arg, string sSessionIp)
        {
            // An argument of any other type gives null here and is ignored.
            SSCPOperateMailBox operateMailbox = arg as SSCPOperateMailBox;

            if (operateMailbox == null)
            {
                System.Diagnostics.Trace.WriteLine("인자값없음! 이벤트 무시");
                return;
            }

            bool bAllReplied = false;
            // ResultId 0 marks a successful reply. A success counts at once as that session's
            // final answer.
            if (operateMailbox.ResultId == 0) //정상
            {

                // Success path: the counter advances, and only when every session has answered are
                // the counter and the collected address pool list cleared.
                m_nClusterSeq++;

                if (m_nClusterSeq == m_oUMSSessionHash.Count)
                {
                    m_nClusterSeq = 0;
                    m_oAddressPoolList.Clear();
                    // If earlier replies recorded failures, they are shown before the form closes.
                    if (m_oMessageBoxHash.Count > 0) LoadFailMessageBox(operateMailbox);
                    bAllReplied = true;
                }

                System.Diagnostics.Trace.WriteLine("SSCP Operate MessageBox 성공! resultCode[" + operateMailbox.ResultId + "]");
            }
            else //실패
            {
                //페이지가 1개이거나 마지막 페이지가 올경우
                if (operateMailbox.CurrentPage == operateMailbox.TotalPage)
                {
                    // On the last page of a failed reply, the address id is added to that
                    // session's failure list and the reply counts toward m_nClusterSeq.
                    if (!m_oMessageBoxHash.ContainsKey(sSessionIp))
                    {
                        ArrayList sFailMsgBoxNo = new ArrayList();
                        sFailMsgBoxNo.Add(operateMailbox.AddressId + "");
                        m_oMessageBoxHash.Add(sSessionIp, sFailMsgBoxNo);
                    }
                    else
                    {
                        ArrayList sFailMsgBoxNo = (ArrayList)m_oMessageBoxHash[sSessionIp];
                        sFailMsgBoxNo.Add(operateMailbox.AddressId + "");
                    }

                    m_nClusterSeq++;

                    if (m_nClusterSeq == m_oUMSSessionHash.Count)
                    {
                        m_nClusterSeq = 0;
                        LoadFailMessageBox(operateMailbox);
                        bAllReplied = true;
                    }
                }
                else //마지막 페이지가 아닐경우
                {
                    // Earlier pages only record the failed id and do not count. For example, with
                    // TotalPage 3, pages 1 and 2 record, and page 3 records and counts.
                    if (!m_oMessageBoxHash.ContainsKey(sSessionIp))
                    {
                        ArrayList sFailMsgBoxNo = new ArrayList();
                        sFailMsgBoxNo.Add(operateMailbox.AddressId + "");
                        m_oMessageBoxHash.Add(sSessionIp, sFailMsgBoxNo);
                    }
                    else
                    {
                        ArrayList sFailMsgBoxNo = (ArrayList)m_oMessageBoxHash[sSessionIp];
                        sFailMsgBoxNo.Add(operateMailbox.AddressId + "");
                    }
                }

                System.Diagnostics.Trace.WriteLine("SSCP Operate MessageBox 실패! resultCode[" + operateMailbox.ResultId + "]");
            }

            if (bAllReplied)
            {
                // Restores the cursor that btnOk_Click set, then closes once every session has
                // answered.
                Cursor = Cursors.Default;
                Close();
            }
        }

        /// <summary>
        /// Shows the collected failures per session and then resets the operate count.
        /// m_oMessageBoxHash is not cleared here, so its entries build up for the life of this
        /// form.
        /// </summary>
        private void LoadFailMessageBox(SSCPOperateMailBox oSSCPOperateMailBox)
        {
            // Passes the per-session failure lists, the phone-number lookup and the last reply to
            // FailMessageBoxFrm.
            FailMessageBoxFrm oFailMessageBoxFrm = new FailMessageBoxFrm(m_oServerNode, m_oMessageBoxHash, m_oAddressHash, oSSCPOperateMailBox, m_nOperateCount);
            // Shown modally without an owner, before the counter is reset.
            oFailMessageBoxFrm.ShowDialog();

            m_nOperateCount = 0;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // Swaps the selected member with the one above it. Member order is saved through
            // apatUserSeq.
            if (m_oRegListBox.SelectedList.SelectedIndex > 0)
            {
                int idx = m_oRegListBox.SelectedList.SelectedIndex;
                ListObject obj = (ListObject)m_oRegListBox.SelectedList.SelectedItem;
                // obj holds the selected item before its slot is overwritten. For example, [A, B,
                // C] with B selected becomes [B, A, C], and index 0 is then selected.
                m_oRegListBox.SelectedList.Items[idx] = m_oRegListBox.SelectedList.Items[idx - 1];
                m_oRegListBox.SelectedList.Items[idx - 1] = obj;
                // The selection is cleared and then set again so that it follows the moved item.
                m_oRegListBox.SelectedList.ClearSelected();
                m_oRegListBox.SelectedList.SelectedIndex = idx - 1;
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // The upper bound keeps the last item from being moved past the end.
            if (m_oRegListBox.SelectedList.SelectedIndex >= 0
                && m_oRegListBox.SelectedList.SelectedIndex < m_oRegListBox.SelectedList.Items.Count - 1)
            {
                int idx = m_oRegListBox.SelectedList.SelectedIndex;
                ListObject obj = (ListObject)m_oRegListBox.SelectedList.SelectedItem;
                // For example, [A, B, C] with B selected becomes [A, C, B], and index 2 is then
                // selected.
                m_oRegListBox.SelectedList.Items[idx] = m_oRegListBox.SelectedList.Items[idx + 1];
                m_oRegListBox.SelectedList.Items[idx + 1] = obj;
                m_oRegListBox.SelectedList.ClearSelected();
                m_oRegListBox.SelectedList.SelectedIndex = idx + 1;
            }
        }

        private void cbQueueFullMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject mode = (ListObject)cbQueueFullMode.SelectedItem;
            // Id 2 (Redirect) enables the queue-full redirect field; Announcement disables it.
            if (mode.GetId() == 2)
            {
                tbQueueRedirectNum.Enabled = true;
            }
            else
            {
                tbQueueRedirectNum.Enabled = false;
            }
        }

        private void ckbAutoCallDistribution_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when the edit constructor restores auto.dist.
            if (ckbAutoCallDistribution.Checked)
            {
                cbAutoCallDistributionMode.Enabled = true;
            }
            else
            {
                cbAutoCallDistributionMode.Enabled = false;
            }
        }

        /// <summary>
        /// The personal mailbox settings can be edited only when personal configuration is on. All
        /// of them are still written by btnOk_Click either way.
        /// </summary>
        private void ckbUsePersonalConfiguration_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbUsePersonalConfiguration.Checked)
            {
                lbAudioLength.Enabled = true;
                lbVideoLength.Enabled = true;
                lbHDDQuota.Enabled = true;

                tbAudioLengthMin.Enabled = true;
                tbAudioLengthMax.Enabled = true;
                tbVideoLengthMin.Enabled = true;
                tbVideoLengthMax.Enabled = true;
                tbHDDQuota.Enabled = true;

                gbOverQuota.Enabled = true;
                gbEmailNotification.Enabled = true;
                gbMailMediaType.Enabled = true;
                gbHttpNotification.Enabled = true;
            }
            else
            {
                lbAudioLength.Enabled = false;
                lbVideoLength.Enabled = false;
                lbHDDQuota.Enabled = false;

                tbAudioLengthMin.Enabled = false;
                tbAudioLengthMax.Enabled = false;
                tbVideoLengthMin.Enabled = false;
                tbVideoLengthMax.Enabled = false;
                tbHDDQuota.Enabled = false;

                gbOverQuota.Enabled = false;
                gbEmailNotification.Enabled = false;
                gbMailMediaType.Enabled = false;
                gbHttpNotification.Enabled = false;
            }
        }

        private void ckbEmailNotification_CheckedChanged(object sender, EventArgs e)
        {
            // Both boxes are enabled or disabled together here, whatever the attach state is.
            if (ckbEmailNotification.Checked)
            {
                ckbAttackMediaFile.Enabled = true;
                ckbDeleteNotification.Enabled = true;
            }
            else
            {
                ckbAttackMediaFile.Enabled = false;
                ckbDeleteNotification.Enabled = false;
            }
        }

        private void ckbCreateMessageBox_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when the edit constructor sets the box from umatMailPath, which keeps
            // ckbEnableMessageBox in step.
            if (ckbCreateMessageBox.Checked)
            {
                ckbEnableMessageBox.Enabled = true;
            }
            else
            {
                ckbEnableMessageBox.Enabled = false;
            }
        }

        /// <summary>
        /// Deleting the file after notification is offered only while attaching is on. Turning
        /// email notification back on enables both without re-checking attach.
        /// </summary>
        private void ckbAttackMediaFile_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbAttackMediaFile.Checked)
            {
                ckbDeleteNotification.Enabled = true;
            }
            else
            {
                ckbDeleteNotification.Enabled = false;
            }
        }

        private void ckbHttpNotification_CheckedChanged(object sender, EventArgs e)
        {
            // The panel can be edited only while gbHttpNotification is also enabled by personal
            // configuration.
            if (ckbHttpNotification.Checked)
            {
                pnlHttpNotification.Enabled = true;
            }
            else
            {
                pnlHttpNotification.Enabled = false;
            }
        }
    }
}
