/*
 * Edits the event settings of one device element in the shared event XML document and, when a
 * database manager is present, the per-module logging filter row for that host in a database
 * table. The constructor builds two identical module lists, embeds a severity combo in column 1 of
 * each row, fills the level combo and then loads current values from the element's eventprofile
 * and eventloglevel children and from the database. Row position is the shared key: the loaders,
 * the builders in apply and the embedded combos all address a module by the same index. Ok and
 * Apply both run apply, which rewrites the element's text, writes the database row when its text
 * changed, has the parent frame rebuild its list and saves the document to the event source file.
 * Apply also calls the parent's own apply and keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.share.control;
using NpgsqlTypes;
using Npgsql;
using System.Xml;

namespace weltedex.ui.events.prop
{
	/// <summary>
	/// Dialog for one event source (a device XML node): per-module event filter and severity, the
	/// overall log level, and, when a database is in use, the per-module logging filter stored in
	/// the "T_EVENT_CONFIG" table.
	/// </summary>
	public class EventSourcePropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Tells apply whether the database row for this host must be inserted or updated. The
		/// field starts at 0, which is CT_ADD, so it stays "add" if the lookup never ran or failed.
		/// </summary>
		public const int CT_ADD = 0;
		/// <summary>
		/// Set once a row for the host is known to exist, either found by LoadEventTraceInfo or
		/// written by apply. Later applies in the same dialog then update that row instead of
		/// inserting again.
		/// </summary>
		public const int CT_MODIFY = 1;

		/// <summary>
		/// Holds CT_ADD or CT_MODIFY. Only apply reads it, to choose between an insert and an
		/// update statement.
		/// </summary>
		private int m_iContentType;

		/// <summary>
		/// Stays false until the mouse first enters the event filter list. Checks and selections
		/// made in code while loading therefore do not enable Apply; only ones made after the user
		/// reaches the list do.
		/// </summary>
		private bool bChangeChecked = false;
		
		private Label label22;
		private weltedex.share.control.CComboBox cbEventLoggingLevel;
        /// <summary>
        /// Rows for the source-side event profile. Each row's severity lives in a ComboBox embedded
        /// at column 1, which is found again through GetEmbeddedControl(1, row).
        /// </summary>
        private weltedex.share.control.CListView m_lvEventFilter;
		/// <summary>
		/// Holds the same module rows for the database logging filter. If its tab is removed at
		/// load, the rows still exist but cannot be reached by the user.
		/// </summary>
		private weltedex.share.control.CListView m_lvLoggingFilter;
		private System.Windows.Forms.ColumnHeader chCategory;
		private System.Windows.Forms.ColumnHeader chSeverity;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private Label label1;
		private Button btnCancel;
		private Button btnOk;
		private TabPage tpEventFilter;
		private TabPage tpEventLoggingFilter;
		private TabControl tcEvent;
		private CTextBox tbHost;
		/// <summary>
		/// Parent dialog. apply clears and sets its ApplyChecked flag around getEventSourceList and
		/// may call SetSourceTypeEnable; btnApply_Click also calls its apply.
		/// </summary>
		private EventConfigurationFrm			m_oFrame;
		/// <summary>
		/// Device element whose ip attribute and eventloglevel and eventprofile children are read
		/// at load. apply rewrites those children in place, so the edits go straight into the
		/// shared document that is saved afterwards.
		/// </summary>
		private System.Xml.XmlNode				m_oDeviceNode;
		private MenuNode						m_oServerNode;
		private CCheckBox ckEventFilterSelectAll;
		private CCheckBox ckEventLoggingSelectAll;
		private Label label2;
		private Label label3;
		private Panel pnlText;
		private CTextBox textBox1;
		private Button btnDefaultsFilter;
		private Button btnDefaultsLogging;
		/// <summary>
		/// Starts disabled in the designer. User changes enable it once bChangeChecked is set, and
		/// btnApply_Click disables it again.
		/// </summary>
		private Button btnApply;
		private Label label4;
		private ComboBox cbSeverity;
		private Label label5;
		private ComboBox cbLoggingSeverity;
		
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// The log_info text read from the database. apply compares the newly built string with it
        /// and skips the database write when they are equal.
        /// </summary>
        private string m_sOldEventLoggingFilter = "";

		/// <summary>
		/// oNode is read without a null check, in LoadEventTraceInfo and again in apply. At load, a
		/// failure only reaches the debug log.
		/// </summary>
		public EventSourcePropertiesFrm(EventConfigurationFrm oFrame, System.Xml.XmlNode oNode, MenuNode oServerNode)
		{
			m_oFrame = oFrame;
			this.m_oDeviceNode = oNode;
			this.m_oServerNode = oServerNode;

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			this.InitializeComponent();

			// The order matters. initCategoryList fills the rows, createEventSeverityCombo
			// attaches one combo per existing row, and LoadEventTraceInfo then checks rows and
			// selects in those combos. Running them in another order leaves rows without combos or
			// loads values into nothing.
			initCategoryList();
			createEventSeverityCombo();
			// Selecting the default level here raises cbSeverityCombo_SelectedIndexChanged, which
			// is attached in InitializeComponent. It does nothing yet because bChangeChecked is
			// still false.
			this.initEventLoggingLevelCombo();
			// Checking rows here raises ItemCheck, which enables each loaded row's combo. It also
			// raises ItemChecked, which leaves Apply disabled because the mouse has not yet
			// entered the list.
			this.LoadEventTraceInfo();
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("CCTL");
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("TEST");
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("XAPP");
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("PROT");
			System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("MSVC");
			System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("SMSG");
			System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("APSR");
			System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("LDAP");
			System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("ACCP");
			System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("CONF");
			System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("CCTL");
			System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("TEST");
			System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("XAPP");
			System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("PROT");
			System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("MSVC");
			System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem("SMSG");
			System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem("APSR");
			System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem("LDAP");
			System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem("ACCP");
			System.Windows.Forms.ListViewItem listViewItem20 = new System.Windows.Forms.ListViewItem("CONF");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventSourcePropertiesFrm));
			this.label22 = new System.Windows.Forms.Label();
			this.cbEventLoggingLevel = new weltedex.share.control.CComboBox();
			this.tcEvent = new System.Windows.Forms.TabControl();
			this.tpEventFilter = new System.Windows.Forms.TabPage();
			this.label4 = new System.Windows.Forms.Label();
			this.cbSeverity = new System.Windows.Forms.ComboBox();
			this.btnDefaultsFilter = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.ckEventFilterSelectAll = new weltedex.share.control.CCheckBox();
			this.m_lvEventFilter = new weltedex.share.control.CListView();
			this.chCategory = new System.Windows.Forms.ColumnHeader();
			this.chSeverity = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.tpEventLoggingFilter = new System.Windows.Forms.TabPage();
			this.btnDefaultsLogging = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.ckEventLoggingSelectAll = new weltedex.share.control.CCheckBox();
			this.m_lvLoggingFilter = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.tbHost = new weltedex.share.control.CTextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlText = new System.Windows.Forms.Panel();
			this.textBox1 = new weltedex.share.control.CTextBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.cbLoggingSeverity = new System.Windows.Forms.ComboBox();
			this.tcEvent.SuspendLayout();
			this.tpEventFilter.SuspendLayout();
			this.tpEventLoggingFilter.SuspendLayout();
			this.pnlText.SuspendLayout();
			this.SuspendLayout();
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(24, 52);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(120, 23);
			this.label22.TabIndex = 17;
			this.label22.Text = "Event logging level";
			// 
			// cbEventLoggingLevel
			// 
			this.cbEventLoggingLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbEventLoggingLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEventLoggingLevel.Location = new System.Drawing.Point(152, 48);
			this.cbEventLoggingLevel.Name = "cbEventLoggingLevel";
			this.cbEventLoggingLevel.Size = new System.Drawing.Size(387, 20);
			this.cbEventLoggingLevel.TabIndex = 16;
			this.cbEventLoggingLevel.SelectedIndexChanged += new System.EventHandler(this.cbSeverityCombo_SelectedIndexChanged);
			// 
			// tcEvent
			// 
			this.tcEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcEvent.Controls.Add(this.tpEventFilter);
			this.tcEvent.Controls.Add(this.tpEventLoggingFilter);
			this.tcEvent.Location = new System.Drawing.Point(16, 216);
			this.tcEvent.Name = "tcEvent";
			this.tcEvent.SelectedIndex = 0;
			this.tcEvent.Size = new System.Drawing.Size(531, 244);
			this.tcEvent.TabIndex = 15;
			// 
			// tpEventFilter
			// 
			this.tpEventFilter.Controls.Add(this.label4);
			this.tpEventFilter.Controls.Add(this.cbSeverity);
			this.tpEventFilter.Controls.Add(this.btnDefaultsFilter);
			this.tpEventFilter.Controls.Add(this.label2);
			this.tpEventFilter.Controls.Add(this.ckEventFilterSelectAll);
			this.tpEventFilter.Controls.Add(this.m_lvEventFilter);
			this.tpEventFilter.Location = new System.Drawing.Point(4, 22);
			this.tpEventFilter.Name = "tpEventFilter";
			this.tpEventFilter.Size = new System.Drawing.Size(523, 218);
			this.tpEventFilter.TabIndex = 0;
			this.tpEventFilter.Text = "Event Filter";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(221, 36);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 12);
			this.label4.TabIndex = 18;
			this.label4.Text = "Severity";
			// 
			// cbSeverity
			// 
			this.cbSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSeverity.FormattingEnabled = true;
			this.cbSeverity.Location = new System.Drawing.Point(282, 31);
			this.cbSeverity.Name = "cbSeverity";
			this.cbSeverity.Size = new System.Drawing.Size(112, 20);
			this.cbSeverity.TabIndex = 17;
			this.cbSeverity.SelectedIndexChanged += new System.EventHandler(this.cbSeverity_SelectedIndexChanged);
			// 
			// btnDefaultsFilter
			// 
			this.btnDefaultsFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDefaultsFilter.Location = new System.Drawing.Point(403, 29);
			this.btnDefaultsFilter.Name = "btnDefaultsFilter";
			this.btnDefaultsFilter.Size = new System.Drawing.Size(112, 23);
			this.btnDefaultsFilter.TabIndex = 16;
			this.btnDefaultsFilter.Text = "Restore Defaults";
			this.btnDefaultsFilter.Click += new System.EventHandler(this.btnDefaultsFilter_Click);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.Blue;
			this.label2.Location = new System.Drawing.Point(8, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(296, 16);
			this.label2.TabIndex = 15;
			this.label2.Text = "* Event filter apply to source. (Call Manager)";
			// 
			// ckEventFilterSelectAll
			// 
			this.ckEventFilterSelectAll.Location = new System.Drawing.Point(8, 32);
			this.ckEventFilterSelectAll.Name = "ckEventFilterSelectAll";
			this.ckEventFilterSelectAll.Size = new System.Drawing.Size(192, 24);
			this.ckEventFilterSelectAll.TabIndex = 14;
			this.ckEventFilterSelectAll.Text = "Select / Deselect All";
			this.ckEventFilterSelectAll.CheckedChanged += new System.EventHandler(this.ckEventFilterSelectAll_CheckedChanged);
			// 
			// m_lvEventFilter
			// 
			this.m_lvEventFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lvEventFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_lvEventFilter.CheckBoxes = true;
			this.m_lvEventFilter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chCategory,
            this.chSeverity,
            this.columnHeader3});
			this.m_lvEventFilter.GridLines = true;
			listViewItem1.StateImageIndex = 0;
			listViewItem2.StateImageIndex = 0;
			listViewItem3.StateImageIndex = 0;
			listViewItem4.StateImageIndex = 0;
			listViewItem5.StateImageIndex = 0;
			listViewItem6.StateImageIndex = 0;
			listViewItem7.StateImageIndex = 0;
			listViewItem8.StateImageIndex = 0;
			listViewItem9.StateImageIndex = 0;
			listViewItem10.StateImageIndex = 0;
			this.m_lvEventFilter.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10});
			this.m_lvEventFilter.Location = new System.Drawing.Point(8, 56);
			this.m_lvEventFilter.MultiSelect = false;
			this.m_lvEventFilter.Name = "m_lvEventFilter";
			this.m_lvEventFilter.Size = new System.Drawing.Size(507, 155);
			this.m_lvEventFilter.TabIndex = 12;
			this.m_lvEventFilter.UseCompatibleStateImageBehavior = false;
			this.m_lvEventFilter.View = System.Windows.Forms.View.Details;
			this.m_lvEventFilter.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_lvEventFilter_ItemChecked);
			this.m_lvEventFilter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_lvEventFilter_ItemCheck);
			this.m_lvEventFilter.MouseEnter += new System.EventHandler(this.m_lvEventFilter_MouseEnter);
			// 
			// chCategory
			// 
			this.chCategory.Text = "Category";
			this.chCategory.Width = 65;
			// 
			// chSeverity
			// 
			this.chSeverity.Text = "Severity";
			this.chSeverity.Width = 90;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Description";
			this.columnHeader3.Width = 230;
			// 
			// tpEventLoggingFilter
			// 
			this.tpEventLoggingFilter.Controls.Add(this.label5);
			this.tpEventLoggingFilter.Controls.Add(this.cbLoggingSeverity);
			this.tpEventLoggingFilter.Controls.Add(this.btnDefaultsLogging);
			this.tpEventLoggingFilter.Controls.Add(this.label3);
			this.tpEventLoggingFilter.Controls.Add(this.ckEventLoggingSelectAll);
			this.tpEventLoggingFilter.Controls.Add(this.m_lvLoggingFilter);
			this.tpEventLoggingFilter.Location = new System.Drawing.Point(4, 22);
			this.tpEventLoggingFilter.Name = "tpEventLoggingFilter";
			this.tpEventLoggingFilter.Size = new System.Drawing.Size(523, 218);
			this.tpEventLoggingFilter.TabIndex = 1;
			this.tpEventLoggingFilter.Text = "Event Logging Filter";
			this.tpEventLoggingFilter.Visible = false;
			// 
			// btnDefaultsLogging
			// 
			this.btnDefaultsLogging.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDefaultsLogging.Location = new System.Drawing.Point(403, 29);
			this.btnDefaultsLogging.Name = "btnDefaultsLogging";
			this.btnDefaultsLogging.Size = new System.Drawing.Size(112, 23);
			this.btnDefaultsLogging.TabIndex = 17;
			this.btnDefaultsLogging.Text = "Restore Defaults";
			this.btnDefaultsLogging.Click += new System.EventHandler(this.btnDefaultsLogging_Click);
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.Color.Blue;
			this.label3.Location = new System.Drawing.Point(8, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(296, 16);
			this.label3.TabIndex = 16;
			this.label3.Text = "* Event filter apply to logging. (Event Manager)";
			// 
			// ckEventLoggingSelectAll
			// 
			this.ckEventLoggingSelectAll.Location = new System.Drawing.Point(8, 32);
			this.ckEventLoggingSelectAll.Name = "ckEventLoggingSelectAll";
			this.ckEventLoggingSelectAll.Size = new System.Drawing.Size(192, 24);
			this.ckEventLoggingSelectAll.TabIndex = 15;
			this.ckEventLoggingSelectAll.Text = "Select / Deselect All";
			this.ckEventLoggingSelectAll.CheckedChanged += new System.EventHandler(this.ckEventLoggingSelectAll_CheckedChanged);
			// 
			// m_lvLoggingFilter
			// 
			this.m_lvLoggingFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lvLoggingFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_lvLoggingFilter.CheckBoxes = true;
			this.m_lvLoggingFilter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4});
			this.m_lvLoggingFilter.GridLines = true;
			listViewItem11.StateImageIndex = 0;
			listViewItem12.StateImageIndex = 0;
			listViewItem13.StateImageIndex = 0;
			listViewItem14.StateImageIndex = 0;
			listViewItem15.StateImageIndex = 0;
			listViewItem16.StateImageIndex = 0;
			listViewItem17.StateImageIndex = 0;
			listViewItem18.StateImageIndex = 0;
			listViewItem19.StateImageIndex = 0;
			listViewItem20.StateImageIndex = 0;
			this.m_lvLoggingFilter.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem11,
            listViewItem12,
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18,
            listViewItem19,
            listViewItem20});
			this.m_lvLoggingFilter.Location = new System.Drawing.Point(8, 56);
			this.m_lvLoggingFilter.MultiSelect = false;
			this.m_lvLoggingFilter.Name = "m_lvLoggingFilter";
			this.m_lvLoggingFilter.Size = new System.Drawing.Size(507, 155);
			this.m_lvLoggingFilter.TabIndex = 12;
			this.m_lvLoggingFilter.UseCompatibleStateImageBehavior = false;
			this.m_lvLoggingFilter.View = System.Windows.Forms.View.Details;
			this.m_lvLoggingFilter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_lvLoggingFilter_ItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Category";
			this.columnHeader1.Width = 65;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Severity";
			this.columnHeader2.Width = 90;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Description";
			this.columnHeader4.Width = 230;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 18;
			this.label1.Text = "Event Source Host";
			// 
			// tbHost
			// 
			this.tbHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbHost.Enabled = false;
			this.tbHost.Location = new System.Drawing.Point(152, 24);
			this.tbHost.Name = "tbHost";
			this.tbHost.Size = new System.Drawing.Size(387, 21);
			this.tbHost.TabIndex = 19;
			this.tbHost.Text = "127.0.0.1";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(390, 475);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 23;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(310, 475);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 22;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// pnlText
			// 
			this.pnlText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlText.Controls.Add(this.textBox1);
			this.pnlText.Location = new System.Drawing.Point(24, 80);
			this.pnlText.Name = "pnlText";
			this.pnlText.Size = new System.Drawing.Size(515, 112);
			this.pnlText.TabIndex = 39;
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.Window;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(511, 108);
			this.textBox1.TabIndex = 39;
			this.textBox1.Text = resources.GetString("textBox1.Text");
			this.textBox1.WordWrap = false;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Enabled = false;
			this.btnApply.Location = new System.Drawing.Point(471, 475);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 40;
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(223, 36);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(50, 12);
			this.label5.TabIndex = 20;
			this.label5.Text = "Severity";
			// 
			// cbLoggingSeverity
			// 
			this.cbLoggingSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLoggingSeverity.FormattingEnabled = true;
			this.cbLoggingSeverity.Location = new System.Drawing.Point(280, 31);
			this.cbLoggingSeverity.Name = "cbLoggingSeverity";
			this.cbLoggingSeverity.Size = new System.Drawing.Size(112, 20);
			this.cbLoggingSeverity.TabIndex = 19;
			this.cbLoggingSeverity.SelectedIndexChanged += new System.EventHandler(this.cbLoggingSeverity_SelectedIndexChanged);
			// 
			// EventSourcePropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(565, 510);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.pnlText);
			this.Controls.Add(this.tbHost);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.cbEventLoggingLevel);
			this.Controls.Add(this.tcEvent);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "EventSourcePropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Event Source Properties";
			this.tcEvent.ResumeLayout(false);
			this.tpEventFilter.ResumeLayout(false);
			this.tpEventFilter.PerformLayout();
			this.tpEventLoggingFilter.ResumeLayout(false);
			this.tpEventLoggingFilter.PerformLayout();
			this.pnlText.ResumeLayout(false);
			this.pnlText.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		/// <summary>
		/// Replaces the designer's sample rows with the real module list, in the same order in both
		/// lists. Row index is the link to the loaders: LoadEventTraceInfo uses index 0 for "sscp"
		/// through 18 for "xcdr". Inserting or reordering a row here means changing those indices
		/// too. Column 1 stays empty because a severity combo is embedded over it.
		/// </summary>
		private void initCategoryList()
		{
			// Indexed by position, so entry n must describe the nth row added below.
			string[] category = new string[]{"smart service control protocol module", "directory client module", 
												"media service module", "pbx application module", 
												"call agent server module", "call control core module", 
												"common library module", "protocol module", "sdp message parser module", 
												"external service module", "unit test module", "test framework module", 
												"user framework module", "utility module", "xml parser module",
												"ivr service module ",
												"call trace log module", "presence log module",	"CDR log module"};
			
			// Each row gets three cells: the module code as item text, an empty Severity cell, and
			// the description from the array.
			ListViewItem oItem;
            // Clearing removes the designer's ten sample rows, so the nineteen rows added below
            // start at index 0.
            this.m_lvEventFilter.Items.Clear();
			oItem = this.m_lvEventFilter.Items.Add("sscp");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[0]);
			oItem = this.m_lvEventFilter.Items.Add("ldap");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[1]);
			oItem = this.m_lvEventFilter.Items.Add("medi");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[2]);
			oItem = this.m_lvEventFilter.Items.Add("xapp");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[3]);
			oItem = this.m_lvEventFilter.Items.Add("apsr");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[4]);
			oItem = this.m_lvEventFilter.Items.Add("cctl");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[5]);
			oItem = this.m_lvEventFilter.Items.Add("comn");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[6]);
			oItem = this.m_lvEventFilter.Items.Add("prot");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[7]);
			oItem = this.m_lvEventFilter.Items.Add("sdpm");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[8]);
			oItem = this.m_lvEventFilter.Items.Add("srvc");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[9]);
			oItem = this.m_lvEventFilter.Items.Add("test");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[10]);
			oItem = this.m_lvEventFilter.Items.Add("tefr");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[11]);
			oItem = this.m_lvEventFilter.Items.Add("user");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[12]);
			oItem = this.m_lvEventFilter.Items.Add("util");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[13]);
			oItem = this.m_lvEventFilter.Items.Add("xmlp");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[14]);
			oItem = this.m_lvEventFilter.Items.Add("xivr");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[15]);

			// The last three rows, clog, pres and xcdr, take indices 16 to 18.
			// createEventSeverityCombo gives clog a two-level combo and gives every other row
			// seven levels.
			oItem = this.m_lvEventFilter.Items.Add("clog");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[16]);
			oItem = this.m_lvEventFilter.Items.Add("pres");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[17]);
			oItem = this.m_lvEventFilter.Items.Add("xcdr");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[18]);

			// The logging list repeats the same nineteen rows in the same order, so a row index
			// names the same module on both tabs.
			this.m_lvLoggingFilter.Items.Clear();
			oItem = this.m_lvLoggingFilter.Items.Add("sscp");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[0]);
			oItem = this.m_lvLoggingFilter.Items.Add("ldap");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[1]);
			oItem = this.m_lvLoggingFilter.Items.Add("medi");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[2]);
			oItem = this.m_lvLoggingFilter.Items.Add("xapp");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[3]);
			oItem = this.m_lvLoggingFilter.Items.Add("apsr");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[4]);
			oItem = this.m_lvLoggingFilter.Items.Add("cctl");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[5]);
			oItem = this.m_lvLoggingFilter.Items.Add("comn");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[6]);
			oItem = this.m_lvLoggingFilter.Items.Add("prot");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[7]);
			oItem = this.m_lvLoggingFilter.Items.Add("sdpm");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[8]);
			oItem = this.m_lvLoggingFilter.Items.Add("srvc");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[9]);
			oItem = this.m_lvLoggingFilter.Items.Add("test");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[10]);
			oItem = this.m_lvLoggingFilter.Items.Add("tefr");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[11]);
			oItem = this.m_lvLoggingFilter.Items.Add("user");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[12]);
			oItem = this.m_lvLoggingFilter.Items.Add("util");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[13]);
			oItem = this.m_lvLoggingFilter.Items.Add("xmlp");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[14]);
			oItem = this.m_lvLoggingFilter.Items.Add("xivr");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[15]);
			
			oItem = this.m_lvLoggingFilter.Items.Add("clog");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[16]);
			oItem = this.m_lvLoggingFilter.Items.Add("pres");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[17]);
			oItem = this.m_lvLoggingFilter.Items.Add("xcdr");
			oItem.SubItems.Add("");
			oItem.SubItems.Add(category[18]);
		}

		//	이벤트 로깅 레벨 초기화
		private void initEventLoggingLevelCombo()
		{
            // The key is the level number as text ("0" to "7"). LoadEventTraceInfo matches the
            // eventloglevel node text against it, and apply writes it back.
            this.cbEventLoggingLevel.Items.Add(new weltedex.share.ListObject("0", "Emergency - System unusable"));
            this.cbEventLoggingLevel.Items.Add(new weltedex.share.ListObject("1", "Alert - Immediate action needed"));
            this.cbEventLoggingLevel.Items.Add(new weltedex.share.ListObject("2", "Critical - Critical condition"));
            this.cbEventLoggingLevel.Items.Add(new weltedex.share.ListObject("3", "Error - Error condition"));
            this.cbEventLoggingLevel.Items.Add(new weltedex.share.ListObject("4", "Warning - Warning condition"));
            this.cbEventLoggingLevel.Items.Add(new weltedex.share.ListObject("5", "Notice - Normal, but significant, condition"));
            this.cbEventLoggingLevel.Items.Add(new weltedex.share.ListObject("6", "Informational - Informational messages only"));
            this.cbEventLoggingLevel.Items.Add(new weltedex.share.ListObject("7", "Debug - debug-level messages"));
            // Index 7 (Debug) is the default when the file gives no level or an unknown one.
            this.cbEventLoggingLevel.SelectedIndex=7;
		}

		//	심각도 초기화
		private void createEventSeverityCombo()
		{
			// Rows are matched by their text. Only the row whose text is exactly "clog" gets the
			// two-level combo; every other row gets the seven levels.
			ListViewItem oItem;
            foreach (ListViewItem itm in this.m_lvEventFilter.Items)
			{
				oItem = (ListViewItem) itm;
				// A fresh ComboBox is made for each row. It is reached later only through the
				// list's embedded-control lookup by column and row.
				ComboBox cbGrid = new ComboBox();
				if(oItem.Text.CompareTo("clog") != 0)
				{
					cbGrid.Items.Add(new weltedex.share.ListObject(128, "Emergency"));
					cbGrid.Items.Add(new weltedex.share.ListObject(131, "Error"));
					cbGrid.Items.Add(new weltedex.share.ListObject(132, "Warning"));
					cbGrid.Items.Add(new weltedex.share.ListObject(134, "Informational"));
					cbGrid.Items.Add(new weltedex.share.ListObject(135, "Debug"));
					cbGrid.Items.Add(new weltedex.share.ListObject(1351, "Fine"));
					cbGrid.Items.Add(new weltedex.share.ListObject(1352, "Finest"));
					// DropDownList limits the selection to the listed items. Because an index is
					// also set, apply can cast SelectedItem to ListObject for a checked row.
					cbGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					// Index 2 is Warning (132), the default for unchecked rows. btnDefaultsFilter
					// restores the same index.
					cbGrid.SelectedIndex = 2;
					// The combo stays disabled until its row is checked. ItemCheck and the select
					// routines enable it.
					cbGrid.Enabled = false;
				}
				else
				{
					cbGrid.Items.Add(new weltedex.share.ListObject(142, "Informational"));
					cbGrid.Items.Add(new weltedex.share.ListObject(143, "Debug"));
					cbGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					// The "clog" row starts on Informational (142).
					cbGrid.SelectedIndex = 0;
					cbGrid.Enabled = false;
				}
				// The handler is attached after the default index is set, so building the combos
				// never reaches Apply. Logging rows share this handler, so their changes enable
				// Apply only after the mouse has entered the event filter list.
				cbGrid.SelectedIndexChanged += new EventHandler(this.cbSeverityCombo_SelectedIndexChanged);
				// Column 1 is the empty Severity cell made by initCategoryList, and the combo is
				// placed over it for this row's index.
				this.m_lvEventFilter.AddEmbeddedControl(cbGrid, 1, oItem.Index);
			}
            // The logging list gets its own combos built the same way, so the two lists never
            // share a control.
            foreach (ListViewItem itm in this.m_lvLoggingFilter.Items)
			{
				oItem = (ListViewItem) itm;
				ComboBox cbGrid = new ComboBox();
				if(oItem.Text.CompareTo("clog") != 0)
				{
					cbGrid.Items.Add(new weltedex.share.ListObject(128, "Emergency"));
					cbGrid.Items.Add(new weltedex.share.ListObject(131, "Error"));
					cbGrid.Items.Add(new weltedex.share.ListObject(132, "Warning"));
					cbGrid.Items.Add(new weltedex.share.ListObject(134, "Informational"));
					cbGrid.Items.Add(new weltedex.share.ListObject(135, "Debug"));
					cbGrid.Items.Add(new weltedex.share.ListObject(1351, "Fine"));
					cbGrid.Items.Add(new weltedex.share.ListObject(1352, "Finest"));					
					cbGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					cbGrid.SelectedIndex = 2;
					cbGrid.Enabled = false;
				}
				else
				{
					cbGrid.Items.Add(new weltedex.share.ListObject(142, "Informational"));
					cbGrid.Items.Add(new weltedex.share.ListObject(143, "Debug"));
					cbGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					cbGrid.SelectedIndex = 0;
					cbGrid.Enabled = false;
				}
				cbGrid.SelectedIndexChanged += new EventHandler(this.cbSeverityCombo_SelectedIndexChanged);
				this.m_lvLoggingFilter.AddEmbeddedControl(cbGrid, 1, oItem.Index);
			}

			// Bulk severity pickers. Their items follow the same order as the seven-level row
			// combos, so a selected index can be copied straight across.
			this.cbSeverity.Items.Add(new weltedex.share.ListObject(128, "Emergency"));
			this.cbSeverity.Items.Add(new weltedex.share.ListObject(131, "Error"));
			this.cbSeverity.Items.Add(new weltedex.share.ListObject(132, "Warning"));
			this.cbSeverity.Items.Add(new weltedex.share.ListObject(134, "Informational"));
			this.cbSeverity.Items.Add(new weltedex.share.ListObject(135, "Debug"));
			this.cbSeverity.Items.Add(new weltedex.share.ListObject(1351, "Fine"));
			this.cbSeverity.Items.Add(new weltedex.share.ListObject(1352, "Finest"));
			this.cbSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// Both pickers start on Warning (index 2), matching the rows. Their handlers are
			// attached in InitializeComponent, so this selection runs
			// cbSeverity_SelectedIndexChanged, but no row is checked yet and nothing is copied.
			this.cbSeverity.SelectedIndex = 2;

			this.cbLoggingSeverity.Items.Add(new weltedex.share.ListObject(128, "Emergency"));
			this.cbLoggingSeverity.Items.Add(new weltedex.share.ListObject(131, "Error"));
			this.cbLoggingSeverity.Items.Add(new weltedex.share.ListObject(132, "Warning"));
			this.cbLoggingSeverity.Items.Add(new weltedex.share.ListObject(134, "Informational"));
			this.cbLoggingSeverity.Items.Add(new weltedex.share.ListObject(135, "Debug"));
			this.cbLoggingSeverity.Items.Add(new weltedex.share.ListObject(1351, "Fine"));
			this.cbLoggingSeverity.Items.Add(new weltedex.share.ListObject(1352, "Finest"));
			this.cbLoggingSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// Same default for the logging picker. Its handler finds no checked logging row at
			// this point either.
			this.cbLoggingSeverity.SelectedIndex = 2;
		}

		/// <summary>
		/// Shared by the level combo and every embedded row combo on both tabs. Selections made
		/// while loading fall through because bChangeChecked is still false.
		/// </summary>
		private void cbSeverityCombo_SelectedIndexChanged(object sender, EventArgs e) 
		{
            if (bChangeChecked)
            {
                this.btnApply.Enabled = true;
            }
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal; null becomes "".
		/// Example: O'Hara -&gt; O''Hara.
		/// </summary>
		private static string EscapeSql(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		//	현재 설정 불러오기
		private void LoadEventTraceInfo()
		{
			// Failures below, such as a non-numeric id in the profile, land in the outer catch and
			// go only to the debug log. Anything loaded before the failure stays, and the database
			// section is skipped.
			try
			{
				XmlAttribute oIPAttr;
				// The "ip" attribute, when present, replaces the designer's placeholder host. The
				// host is then used as the database key.
				oIPAttr = (XmlAttribute) this.m_oDeviceNode.Attributes.GetNamedItem("ip");
				if(oIPAttr != null)
				{
					this.tbHost.Text = oIPAttr.Value;
				}
				// An element with no children leaves every row unchecked on its default and the
				// level on Debug. The database section below still runs.
				if(this.m_oDeviceNode.HasChildNodes)
				{
					// If the node has more than one eventloglevel or eventprofile child, the last
					// one wins.
					XmlNode oChildNode = null, oLogNode = null;
					for(int j=0;j<this.m_oDeviceNode.ChildNodes.Count;j++)
					{
						XmlNode oNode = this.m_oDeviceNode.ChildNodes[j];
						if(oNode.Name.CompareTo("eventloglevel")==0)
						{
							oLogNode = oNode;
						}
						else if(oNode.Name.CompareTo("eventprofile")==0)
						{
							oChildNode = oNode;
						}
					}
					if(oChildNode != null)
					{
						// The eventprofile text has the form "module=id&module=id", for example
						// "sscp=132&clog=142". Modules that are absent stay unchecked with their
						// default severity.
						string sEventFilters = oChildNode.InnerText;
						if(sEventFilters.CompareTo("") != 0)
						{							
							// Each GetKeyByValue call takes a module name and the "=" separator. A
							// result of "" is treated below as "module not listed".
							weltedex.comm.CAttributeTokenizer oTok = new weltedex.comm.CAttributeTokenizer(sEventFilters, "&");							
							string sSscp = oTok.GetKeyByValue("sscp", "=");
							string sLdap = oTok.GetKeyByValue("ldap", "=");
							string sMedi = oTok.GetKeyByValue("medi", "=");
							string sXapp = oTok.GetKeyByValue("xapp", "=");
							string sApsr =  oTok.GetKeyByValue("apsr", "=");
							string sCctl =  oTok.GetKeyByValue("cctl", "=");
							string sComn =  oTok.GetKeyByValue("comn", "=");
							string sProt =  oTok.GetKeyByValue("prot", "=");
							string sSdpm =  oTok.GetKeyByValue("sdpm", "=");
							string sSrvc =  oTok.GetKeyByValue("srvc", "=");
							string sTest =  oTok.GetKeyByValue("test", "=");
							string sTefr =  oTok.GetKeyByValue("tefr", "=");
							string sUser =  oTok.GetKeyByValue("user", "=");
							string sUtil =  oTok.GetKeyByValue("util", "=");
							string sXmlp =  oTok.GetKeyByValue("xmlp", "=");
							string sXivr =  oTok.GetKeyByValue("xivr", "=");

							string sClog =  oTok.GetKeyByValue("clog", "=");
							string sPres =  oTok.GetKeyByValue("pres", "=");
							string sXcdr =  oTok.GetKeyByValue("xcdr", "=");
							
							// The row indices 0 to 18 follow initCategoryList's order. For
							// example, "sscp=132" calls selectEventCategory(132, 0), which checks
							// row 0 and selects index 2 (Warning). Int32.Parse throws on text that
							// is not a whole number, which ends loading through the outer catch.
							if(sSscp.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sSscp), 0);
							if(sLdap.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sLdap), 1);
							if(sMedi.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sMedi), 2);
							if(sXapp.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sXapp), 3);
							if(sApsr.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sApsr), 4);
							if(sCctl.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sCctl), 5);
							if(sComn.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sComn), 6);
							if(sProt.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sProt), 7);
							if(sSdpm.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sSdpm), 8);
							if(sSrvc.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sSrvc), 9);
							if(sTest.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sTest), 10);
							if(sTefr.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sTefr), 11);
							if(sUser.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sUser), 12);
							if(sUtil.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sUtil), 13);
							if(sXmlp.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sXmlp), 14);
							if(sXivr.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sXivr), 15);

							// clog is row 16, and its combo only carries 142 and 143. A profile
							// value such as clog=132 still checks the row but keeps Informational
							// selected.
							if(sClog.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sClog), 16);
							if(sPres.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sPres), 17);
							if(sXcdr.CompareTo("") != 0) this.selectEventCategory(Int32.Parse(sXcdr), 18);
						}
					}
					if(oLogNode != null)
					{
						// The text is compared as a plain string with the keys "0" to "7". For
						// example, " 3" or "03" matches nothing, and the Debug default stays.
						string sPriority = oLogNode.InnerText;
						if(sPriority.CompareTo("") != 0)
						{
							for(int i=0; i<this.cbEventLoggingLevel.Items.Count; i++)
							{
								weltedex.share.ListObject priority = (ListObject)this.cbEventLoggingLevel.Items[i];
								if(priority.GetKey().CompareTo(sPriority) == 0)
								{
									this.cbEventLoggingLevel.SelectedIndex = i;
									break;
								}
							}
						}
					}
				}

				#region 로그 저장 설정
				// The logging tab is shown only when the source type is not 0 and a database
				// manager exists. apply writes to the database only under the matching test (type
				// 1 and DM set).
				if(weltedex.comm.Common.EVENT_SOURCE_TYPE == weltedex.comm.Common.EVENT_SOURCE_T_CM || weltedex.comm.Common.DM == null)
				{
					if(weltedex.comm.Common.EVENT_SOURCE_TYPE == weltedex.comm.Common.EVENT_SOURCE_T_CM)
					{
						Debug.println("type이 cm이다..");
					}
					else
					{
						Debug.println("DM이 null 이다..");
					}
					// Removing the page hides its controls only. The logging rows stay in
					// m_lvLoggingFilter, and apply reads them only when its own source-type and DM
					// test passes.
					this.tcEvent.TabPages.Remove(this.tpEventLoggingFilter);
				}
				else
				{
					// The reader is closed in finally, even when parsing a value throws.
					NpgsqlDataReader dr = null;
					try 
					{  
						// At most one row is expected per device_ip; only the first row read is
						// used.
						string strSql = "select * from \"T_EVENT_CONFIG\" where device_ip='"+EscapeSql(this.tbHost.Text)+"'";
						// The log_info column is expected to hold the same "name=id&name=id" text
						// that apply builds.
						dr = weltedex.comm.Common.DM.ExecuteReader(strSql);
						if(dr.Read())
						{
							string sLog_info = dr["log_info"].ToString();
							// The parsed token's Name member is indexed by module name below. A
							// key that is not present leaves that row unchecked on its default.
							weltedex.comm.CAttributeToken oTok = new weltedex.comm.CAttributeToken(sLog_info);
							if(oTok.Name.ContainsKey("sscp"))
							{
								// Each present key checks the logging row at the matching index
								// and selects the item whose id equals the parsed number. For
								// example, sscp=131 selects Error on row 0.
								this.selectLoggingCategory(Int32.Parse((oTok.Name["sscp"]).ToString()), 0);
							}
							if(oTok.Name.ContainsKey("ldap"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["ldap"]).ToString()), 1);
							}
							if(oTok.Name.ContainsKey("medi"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["medi"]).ToString()), 2);
							}
							if(oTok.Name.ContainsKey("xapp"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["xapp"]).ToString()), 3);
							}
							if(oTok.Name.ContainsKey("apsr"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["apsr"]).ToString()), 4);
							}
							if(oTok.Name.ContainsKey("cctl"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["cctl"]).ToString()), 5);
							}
							if(oTok.Name.ContainsKey("comn"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["comn"]).ToString()), 6);
							}
							if(oTok.Name.ContainsKey("prot"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["prot"]).ToString()), 7);
							}
							if(oTok.Name.ContainsKey("sdpm"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["sdpm"]).ToString()), 8);
							}
							if(oTok.Name.ContainsKey("srvc"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["srvc"]).ToString()), 9);
							}
							if(oTok.Name.ContainsKey("test"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["test"]).ToString()), 10);
							}
							if(oTok.Name.ContainsKey("tefr"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["tefr"]).ToString()), 11);
							}
							if(oTok.Name.ContainsKey("user"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["user"]).ToString()), 12);
							}
							if(oTok.Name.ContainsKey("util"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["util"]).ToString()), 13);
							}
							if(oTok.Name.ContainsKey("xmlp"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["xmlp"]).ToString()), 14);
							}
							if(oTok.Name.ContainsKey("xivr"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["xivr"]).ToString()), 15);
							}
							if(oTok.Name.ContainsKey("clog"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["clog"]).ToString()), 16);
							}
							if(oTok.Name.ContainsKey("pres"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["pres"]).ToString()), 17);
							}
							if(oTok.Name.ContainsKey("xcdr"))
							{
								this.selectLoggingCategory(Int32.Parse((oTok.Name["xcdr"]).ToString()), 18);
							}

							// A parse failure above jumps to the catch below, so this field and
							// m_iContentType then keep their initial values ("" and add).
							this.m_sOldEventLoggingFilter = sLog_info;
							// A row exists, so apply will run an update rather than an insert.
							this.m_iContentType = CT_MODIFY;
						}
						else
						{
							// No row exists for this host, so apply's first write for it will be
							// an insert.
							this.m_iContentType = CT_ADD;
						}
					}
					catch (Exception ex) 
					{
						// The error is shown to the user, the reader is still closed, and
						// construction carries on, so the dialog still opens.
						MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					finally
					{
						if(dr != null) dr.Close();
					}
				}
				#endregion

			}
			catch(Exception ex)
			{
				/*	DEBUG	*/Debug.println(ex.ToString());
			}

		}

		/// <summary>
		/// Checks the row and selects the severity whose id equals nPRI. If no item has that id,
		/// the row is still checked and enabled but keeps its previous selection. An out-of-range
		/// row index throws to the caller.
		/// </summary>
		private void selectEventCategory(int nPRI, int nRowIndex)
		{
			try
			{
                // Setting Checked raises ItemCheck only when the state actually changes. Enabling
                // the combo below also covers a row that was already checked.
                this.m_lvEventFilter.Items[nRowIndex].Checked = true;
				ComboBox cbGrid = this.m_lvEventFilter.GetEmbeddedControl(1, nRowIndex) as ComboBox;
				if (cbGrid != null) 
				{
					cbGrid.Enabled = true;
					// This is a linear search by id, and the first match wins. Changing the index
					// raises SelectedIndexChanged, which is inert until bChangeChecked is set.
					for(int i=0;i<cbGrid.Items.Count;i++)
					{
						weltedex.share.ListObject oItem = (weltedex.share.ListObject) cbGrid.Items[i];
						if(oItem.GetId() == nPRI)
						{
							cbGrid.SelectedIndex = i;
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// Follows the same steps as selectEventCategory, but on the logging list. Its callers pass
		/// ids parsed from the database text.
		/// </summary>
		private void selectLoggingCategory(int nPRI, int nRowIndex)
		{
			try
			{
                this.m_lvLoggingFilter.Items[nRowIndex].Checked = true;
				ComboBox cbGrid = this.m_lvLoggingFilter.GetEmbeddedControl(1, nRowIndex) as ComboBox;
				if (cbGrid != null) 
				{
					cbGrid.Enabled = true;
					for(int i=0;i<cbGrid.Items.Count;i++)
					{
						weltedex.share.ListObject oItem = (weltedex.share.ListObject) cbGrid.Items[i];
						if(oItem.GetId() == nPRI)
						{
                            cbGrid.SelectedIndex = i;
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
        /// <summary>
        /// ItemCheck fires before the state changes, so CurrentValue is the old state. A row that
        /// was Checked is being unchecked, so its combo is disabled, and the reverse also holds.
        /// </summary>
        private void m_lvEventFilter_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if(e.CurrentValue == CheckState.Checked)
			{
				ComboBox cbGrid = this.m_lvEventFilter.GetEmbeddedControl(1, e.Index) as ComboBox;
				if (cbGrid != null) 
				{
					cbGrid.Enabled = false;
				}
			}
			else
			{
				ComboBox cbGrid = this.m_lvEventFilter.GetEmbeddedControl(1, e.Index) as ComboBox;
				if (cbGrid != null) 
				{
					cbGrid.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Mirrors m_lvEventFilter_ItemCheck for the logging rows. This list has no ItemChecked
		/// handler, so checking a logging row does not by itself enable Apply.
		/// </summary>
		private void m_lvLoggingFilter_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if(e.CurrentValue == CheckState.Checked)
			{
				ComboBox cbGrid = this.m_lvLoggingFilter.GetEmbeddedControl(1, e.Index) as ComboBox;
				if (cbGrid != null) 
				{
					cbGrid.Enabled = false;
				}
			}
			else
			{
				ComboBox cbGrid = this.m_lvLoggingFilter.GetEmbeddedControl(1, e.Index) as ComboBox;
				if (cbGrid != null) 
				{
					cbGrid.Enabled = true;
				}
			}
		}

		//	입력한 호스트 체크
		private bool IsValidate()
		{
			// Only emptiness is checked. tbHost is disabled in the designer, so its text comes
			// from the ip attribute or the designer's default text.
			if(this.tbHost.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter event source host!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbHost.Focus();
				return false;
			}
            return true;
		}

		//	이벤트 설정
		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // Ok saves and closes. Unlike Apply, it does not call the parent's own apply.
            this.apply(true);
		}

		/// <summary>
		/// Writes the dialog into the device XML node, writes the logging filter to the database
		/// when one is in use, refreshes the parent list and saves the event file. bCloseDialog is
		/// false when called from Apply, which keeps the dialog open. The eventloglevel and
		/// eventprofile nodes are only updated if they already exist; none are created.
		/// </summary>
		private void apply(bool bCloseDialog)
		{
			try
			{
				// With an empty host nothing is written and the dialog stays open. The cursor is
				// still reset in finally.
				if(this.IsValidate())
				{
					this.Cursor = Cursors.WaitCursor;

					XmlNode oChildNode = null, oLogNode = null;
					// This is the same child search as in LoadEventTraceInfo, so when children
					// repeat, the one read at load is the one written back.
					for(int j=0;j<this.m_oDeviceNode.ChildNodes.Count;j++)
					{
						XmlNode oNode = this.m_oDeviceNode.ChildNodes[j];
						if(oNode.Name.CompareTo("eventloglevel")==0)
						{
							oLogNode = oNode;
						}
						else if(oNode.Name.CompareTo("eventprofile")==0)
						{
							oChildNode = oNode;
						}
					}
					if(oLogNode != null)
					{
						weltedex.share.ListObject oItem = (weltedex.share.ListObject) this.cbEventLoggingLevel.SelectedItem;
						// The key is the level number as text, for example "4" for Warning. The
						// combo has had a selection since construction, so SelectedItem is set.
						oLogNode.InnerText = oItem.GetKey();
					}
					if(oChildNode != null)
					{
						// Each checked row adds "name=id&". The trailing '&' is trimmed below, for
						// example "sscp=132&clog=142&" -> "sscp=132&clog=142". With no rows
						// checked, the profile becomes empty.
						string sEventFilter = "";
                        for (int i = 0; i < this.m_lvEventFilter.Items.Count; i++ )
						{
                            if (this.m_lvEventFilter.Items[i].Checked)
							{
								ComboBox cbGrid = this.m_lvEventFilter.GetEmbeddedControl(1, i) as ComboBox;
								if (cbGrid != null) 
								{
									weltedex.share.ListObject oItem = (weltedex.share.ListObject) cbGrid.SelectedItem;
                                    // GetId gives the numeric id, for example 132 for a row left
                                    // on Warning, so this step appends "sscp=132&".
                                    sEventFilter += this.m_lvEventFilter.Items[i].Text + "=" + oItem.GetId() + "&";
								}
							}
						}
						if(sEventFilter.CompareTo("") != 0)
						{
							oChildNode.InnerText = sEventFilter.Substring(0, sEventFilter.Length-1);
						}
						else
						{
							oChildNode.InnerText = "";
						}
					}

					#region 데이타베이스 저장 정보
					if(weltedex.comm.Common.EVENT_SOURCE_TYPE == weltedex.comm.Common.EVENT_SOURCE_T_EM && weltedex.comm.Common.DM != null)
					{
						StringBuilder oResultStr = new StringBuilder();
                        for (int i = 0; i < this.m_lvLoggingFilter.Items.Count; i++)
						{
                            if (this.m_lvLoggingFilter.Items[i].Checked)
							{
								ComboBox cbGrid = this.m_lvLoggingFilter.GetEmbeddedControl(1, i) as ComboBox;
								if (cbGrid != null) 
								{
									weltedex.share.ListObject oItem = (weltedex.share.ListObject) cbGrid.SelectedItem;
									// Here the separator goes before each entry after the first,
									// so no trimming is needed. The resulting format matches what
									// LoadEventTraceInfo parses and what m_sOldEventLoggingFilter
									// holds, which keeps the comparison below exact.
									if(oResultStr.Length > 0)
									{
										oResultStr.Append("&");
									}
                                    oResultStr.Append(this.m_lvLoggingFilter.Items[i].Text).Append("=").Append(oItem.GetId());
								}
							}
						}
						
						// Unchanged text means no database round trip. A failed insert or update
						// is only written to the debug log, and the rest of apply still runs.
						if(this.m_sOldEventLoggingFilter.CompareTo(oResultStr.ToString()) != 0)
						{	//	같지 않으면 수정한다.
							// When no row is stored and nothing is checked, both texts are "", so
							// no insert runs and the host still has no row afterwards. For
							// example, a stored "sscp=132" with every row now unchecked becomes an
							// update to an empty log_info.
							try 
							{
								string strSql = "";
								// After a successful write the type flips to modify, so a second
								// Apply in the same dialog updates the row it has just inserted.
								if(this.m_iContentType == CT_ADD)
								{
									strSql = "insert into \"T_EVENT_CONFIG\" (device_ip, log_info) values('"+EscapeSql(this.tbHost.Text)+"', '"+EscapeSql(oResultStr.ToString())+"')";
								}
								else
								{
									strSql = "update \"T_EVENT_CONFIG\" set log_info='"+EscapeSql(oResultStr.ToString())+"' where device_ip='"+EscapeSql(this.tbHost.Text)+"'";
								}
								// If this throws, m_sOldEventLoggingFilter and m_iContentType keep
								// their old values, so the next apply tries the same kind of
								// statement again.
								weltedex.comm.Common.DM.ExecuteNonQuery(strSql);
								this.m_sOldEventLoggingFilter = oResultStr.ToString();
								this.m_iContentType = CT_MODIFY;
							}
							catch (Exception ex) 
							{
								/*	DEBUG	*/Debug.println(ex.ToString());
							}
						}
					}
					#endregion

					// ApplyChecked is cleared while the parent rebuilds its source list and set
					// again afterwards. This brackets the refresh on the parent side.
					this.m_oFrame.ApplyChecked = false;
					// This runs after the edits above, so the rebuilt list reflects them. If it
					// throws, the save below is skipped, ApplyChecked stays false and the outer
					// catch reports the error.
					this.m_oFrame.getEventSourceList();
					this.m_oFrame.ApplyChecked = true;

                    // The shared event document is saved after the node edits above, so this
                    // dialog's changes go into the event configuration file.
                    weltedex.comm.Common.Main.getEventPanel().GetEventDocument().Save(weltedex.comm.Common.EVENT_SOURCE_FILENAME);
					
					// Only on Ok, and only when Apply was still enabled (that is, user changes are
					// not yet applied), does the parent update its source type controls.
					if(this.btnApply.Enabled && bCloseDialog)
					{
						this.m_oFrame.SetSourceTypeEnable();						
					}

                    if (bCloseDialog)
                    {
                        // The dialog closes only on Ok. An exception earlier keeps it open with
                        // the error shown.
                        this.Close();
                    }
				}
			}
			catch (Exception ex) 
			{
				/*	DEBUG	*/Debug.println(ex.ToString());
				// Errors from the XML edits, the parent refresh or the file save land here.
				// Database write errors do not, because they are caught above.
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;	//커서 == default	
			}
		}

		/// <summary>
		/// Setting Checked row by row raises ItemCheck for each row, so the combos follow the box.
		/// Apply is enabled through ItemChecked only if the mouse has already entered the list.
		/// </summary>
		private void ckEventFilterSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			for (int i=0; i<this.m_lvEventFilter.Items.Count; i++)
			{
				this.m_lvEventFilter.Items[i].Checked = this.ckEventFilterSelectAll.Checked;
			}
		}

		/// <summary>
		/// Logging rows have no ItemChecked handler, so this changes the rows and their combos
		/// without enabling Apply.
		/// </summary>
		private void ckEventLoggingSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			for (int i=0; i<this.m_lvLoggingFilter.Items.Count; i++)
			{
				this.m_lvLoggingFilter.Items[i].Checked = this.ckEventLoggingSelectAll.Checked;
			}
		}

        /// <summary>
        /// Restores the defaults: the "clog" row is checked on its first level (Informational), and
        /// every other row is unchecked on Warning (index 2). Indexing by item count guards the
        /// two-item combo.
        /// </summary>
        private void btnDefaultsFilter_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.m_lvEventFilter.Items.Count; i++)
            {
                ListViewItem oItem = this.m_lvEventFilter.Items[i];
                // SubItems[0] is the item's own text, so this matches the module code set by
                // initCategoryList.
                if (oItem.SubItems[0].Text.CompareTo("clog") == 0)
                {	//	로그파일 기록
                    oItem.Checked = true;
                    // This is a direct cast, because createEventSeverityCombo gave every row a
                    // ComboBox. A row without one would throw here.
                    ComboBox comboBox = (ComboBox)this.m_lvEventFilter.GetEmbeddedControl(1, i);
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    oItem.Checked = false;
                    ComboBox comboBox = (ComboBox)this.m_lvEventFilter.GetEmbeddedControl(1, i);
                    if (comboBox.Items.Count > 2)
                    {
                        comboBox.SelectedIndex = 2;
                    }
                    else
                    {
                        comboBox.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same defaults to the logging rows: clog is checked on Informational, and the
        /// rest are unchecked on Warning.
        /// </summary>
        private void btnDefaultsLogging_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.m_lvLoggingFilter.Items.Count; i++)
            {
                ListViewItem oItem = this.m_lvLoggingFilter.Items[i];
                if (oItem.SubItems[0].Text.CompareTo("clog") == 0)
                {	//	로그파일 기록
                    oItem.Checked = true;
                    ComboBox comboBox = (ComboBox)this.m_lvLoggingFilter.GetEmbeddedControl(1, i);
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    oItem.Checked = false;
                    ComboBox comboBox = (ComboBox)this.m_lvLoggingFilter.GetEmbeddedControl(1, i);
                    if (comboBox.Items.Count > 2)
                    {
                        comboBox.SelectedIndex = 2;
                    }
                    else
                    {
                        comboBox.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// The flag is set on the first entry and nothing in this class clears it, so later checks
        /// and selections made in code also enable Apply.
        /// </summary>
        private void m_lvEventFilter_MouseEnter(object sender, EventArgs e)
        {
            this.bChangeChecked = true;
        }

        /// <summary>
        /// Fires after a row's state has changed, including changes from the select-all box and the
        /// defaults button once the flag is set.
        /// </summary>
        private void m_lvEventFilter_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (bChangeChecked)
            {
                this.btnApply.Enabled = true;
            }
        }

        /// <summary>
        /// Copies the bulk severity to every checked row. Rows whose combo has fewer items than the
        /// picker (the two-level "clog" row) are skipped, because the same index would mean a
        /// different level or be out of range.
        /// </summary>
        private void cbSeverity_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < this.m_lvEventFilter.Items.Count; i++)
            {
                ListViewItem lvItem = this.m_lvEventFilter.Items[i];
                if (!lvItem.Checked)
                {
                    continue;
                }

                ComboBox comboBox = this.m_lvEventFilter.GetEmbeddedControl(1, i) as ComboBox;
                if (comboBox != null && comboBox.Items.Count >= this.cbSeverity.Items.Count)
                {
                    // Changing the row combo raises cbSeverityCombo_SelectedIndexChanged, which is
                    // how a bulk change enables Apply. For example, picking Debug (index 4) sets
                    // every checked seven-level row to id 135.
                    comboBox.SelectedIndex = this.cbSeverity.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Does the same copy for the logging tab, and skips the two-level clog row for the same
        /// reason.
        /// </summary>
        private void cbLoggingSeverity_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < this.m_lvLoggingFilter.Items.Count; i++)
            {
                ListViewItem lvItem = this.m_lvLoggingFilter.Items[i];
                if (!lvItem.Checked)
                {
                    continue;
                }

                ComboBox comboBox = this.m_lvLoggingFilter.GetEmbeddedControl(1, i) as ComboBox;
                if (comboBox != null && comboBox.Items.Count >= this.cbLoggingSeverity.Items.Count)
                {
                    comboBox.SelectedIndex = this.cbLoggingSeverity.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Saves without closing, then lets the parent frame apply its own settings. Apply is
        /// disabled again afterwards until the next user change.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // apply(false) leaves the dialog open. It catches its own errors and returns
                // normally, so the parent's apply below still runs and Apply is still disabled.
                this.apply(false);
                this.Cursor = Cursors.WaitCursor;
                // Runs the parent dialog's own apply step. If it throws, the disable line below is
                // skipped and Apply stays enabled; only the cursor is reset in finally.
                this.m_oFrame.apply();
                this.btnApply.Enabled = false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

	}
}
