/*
 * Edits the event settings of one device element from an XML event document. The host comes from
 * the element's "ip" attribute, and the logging level and per-category event filter come from its
 * "eventloglevel" and "eventprofile" children. When a data manager is present for a non-CM source
 * type, a per-category logging filter is also read from the T_EVENT_CONFIG row keyed by that host.
 * Both filters are list views with the same 19 category rows in the same order, and each row
 * carries an embedded severity combo that is enabled only while the row is checked. The
 * constructor must build the rows, then the combos, then load, because loading selects rows and
 * combos by index. On Ok, the filters are written back as "key=id" pairs joined by "&"; the
 * database row is inserted or updated only if its text changed, and then the parent frame is
 * refreshed and the whole event document saved.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Xml;

using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.tools.prop
{
    /// <summary>
    /// EventSourcePropertiesFrm에 대한 요약 설명입니다.
    /// </summary>
    public class EventSourcePropertiesFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Values of m_iContentType: CT_ADD makes btnOk_Click insert a new T_EVENT_CONFIG row, and
        /// CT_MODIFY makes it update the row found for the host.
        /// </summary>
        public const int CT_ADD = 0;
        public const int CT_MODIFY = 1;

        /// <summary>
        /// Chosen in LoadEventTraceInfo from whether a row for the host exists; left at its default
        /// of 0, the CT_ADD value, when the database part is skipped or throws before it is set.
        /// </summary>
        private int m_iContentType;
        /// <summary>
        /// Parent window; btnOk_Click calls back into it after saving, to reload its source list
        /// and update its source type controls.
        /// </summary>
        private EventConfigurationFrm                   m_oFrame;
        /// <summary>
        /// Device element of the event document, held by reference, so btnOk_Click changes the
        /// caller's document itself; those edits reach disk only through the document save in
        /// btnOk_Click.
        /// </summary>
        private XmlNode                                 m_oDeviceNode;
        private MenuNode                                m_oServerNode;
        private System.Windows.Forms.Label label22;
        private weltedex.share.control.CComboBox cbEventLoggingLevel;
        /// <summary>
        /// Filter written into the device XML; its rows and those of m_lvLoggingFilter share the
        /// indexes 0 to 18.
        /// </summary>
        private weltedex.share.control.CListView m_lvEventFilter;
        /// <summary>
        /// Filter stored in the database log_info column; the user can reach it only while its tab
        /// is kept.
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
        private CCheckBox ckEventFilterSelectAll;
        private CCheckBox ckEventLoggingSelectAll;
        private Label label2;
        private Label label3;
        private Panel pnlText;
        private CTextBox textBox1;
        private Button btnDefaultsFilter;
        private Button btnDefaultsLogging;
        /// <summary>
        /// Starts empty, so with no database row and no logging rows checked the rebuilt text is
        /// also empty and btnOk_Click writes nothing; checking only sscp at Warning gives
        /// "sscp=132", which differs and is saved.
        /// </summary>
        private string m_sOldEventLoggingFilter = "";
        /// <summary>
        /// InitializeComponent never assigns this container, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// oNode is the device element, edited in place when Ok is pressed, and oFrame is refreshed
        /// after saving.
        /// </summary>
        public EventSourcePropertiesFrm(EventConfigurationFrm oFrame, XmlNode oNode, MenuNode oServerNode)
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            m_oFrame        = oFrame;
            // The server node is stored as well; the constructor itself only keeps these three
            // references and leaves all reading to LoadEventTraceInfo.
            m_oDeviceNode   = oNode;
            m_oServerNode   = oServerNode;
            // Builds the controls, including ten placeholder rows per list that initCategoryList
            // clears and replaces with 19.
            InitializeComponent();
            // The category rows must exist before the severity combos are embedded, and both
            // before LoadEventTraceInfo selects rows by index.
            initCategoryList();
            // Embeds one severity combo per row; it needs the 19 rows to exist already because
            // each combo is placed and later found by row index.
            createEventSeverityCombo();
            // Fills the level combo and selects Debug as the fallback before any saved level is
            // matched.
            initEventLoggingLevelCombo();

            // Runs last so the defaults set above (Warning or Informational per row, Debug for the
            // level) stay in place for anything the saved data does not mention.
            LoadEventTraceInfo();
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only when called through Dispose(); on the finalizer
            // path just the base class cleanup runs.
            if( disposing )
            {
                if (components != null) 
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
            System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem("CCTL");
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
            this.cbEventLoggingLevel.Size = new System.Drawing.Size(310, 20);
            this.cbEventLoggingLevel.TabIndex = 16;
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
            this.tcEvent.Size = new System.Drawing.Size(454, 243);
            this.tcEvent.TabIndex = 15;
            // 
            // tpEventFilter
            // 
            this.tpEventFilter.Controls.Add(this.btnDefaultsFilter);
            this.tpEventFilter.Controls.Add(this.label2);
            this.tpEventFilter.Controls.Add(this.ckEventFilterSelectAll);
            this.tpEventFilter.Controls.Add(this.m_lvEventFilter);
            this.tpEventFilter.Location = new System.Drawing.Point(4, 21);
            this.tpEventFilter.Name = "tpEventFilter";
            this.tpEventFilter.Size = new System.Drawing.Size(446, 218);
            this.tpEventFilter.TabIndex = 0;
            this.tpEventFilter.Text = "Event Filter";
            // 
            // btnDefaultsFilter
            // 
            this.btnDefaultsFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefaultsFilter.Location = new System.Drawing.Point(325, 29);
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
            this.label2.Text = "* Event filter apply to source. (Device)";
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
            listViewItem.StateImageIndex = 0;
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
            listViewItem,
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
            this.m_lvEventFilter.Size = new System.Drawing.Size(430, 155);
            this.m_lvEventFilter.TabIndex = 12;
            this.m_lvEventFilter.UseCompatibleStateImageBehavior = false;
            this.m_lvEventFilter.View = System.Windows.Forms.View.Details;
            this.m_lvEventFilter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_lvEventFilter_ItemCheck);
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
            this.tpEventLoggingFilter.Controls.Add(this.btnDefaultsLogging);
            this.tpEventLoggingFilter.Controls.Add(this.label3);
            this.tpEventLoggingFilter.Controls.Add(this.ckEventLoggingSelectAll);
            this.tpEventLoggingFilter.Controls.Add(this.m_lvLoggingFilter);
            this.tpEventLoggingFilter.Location = new System.Drawing.Point(4, 21);
            this.tpEventLoggingFilter.Name = "tpEventLoggingFilter";
            this.tpEventLoggingFilter.Size = new System.Drawing.Size(446, 218);
            this.tpEventLoggingFilter.TabIndex = 1;
            this.tpEventLoggingFilter.Text = "Event Logging Filter";
            this.tpEventLoggingFilter.Visible = false;
            // 
            // btnDefaultsLogging
            // 
            this.btnDefaultsLogging.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefaultsLogging.Location = new System.Drawing.Point(325, 29);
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
            this.m_lvLoggingFilter.Size = new System.Drawing.Size(430, 155);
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
            this.tbHost.Size = new System.Drawing.Size(310, 21);
            this.tbHost.TabIndex = 19;
            this.tbHost.Text = "127.0.0.1";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(247, 475);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.Location = new System.Drawing.Point(167, 475);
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
            this.pnlText.Size = new System.Drawing.Size(438, 112);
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
            this.textBox1.Size = new System.Drawing.Size(434, 108);
            this.textBox1.TabIndex = 39;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            this.textBox1.WordWrap = false;
            // 
            // EventSourcePropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(488, 509);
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
            this.tpEventLoggingFilter.ResumeLayout(false);
            this.pnlText.ResumeLayout(false);
            this.pnlText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Replaces the items built by the designer with the 19 category rows; the order here fixes
        /// the row indexes that the loading code passes to the select methods.
        /// </summary>
        private void initCategoryList()
        {
            // Entry i describes the category added as row i below, so the descriptions and the Add
            // calls must stay aligned.
            string[] sDescriptions  = {
                                          "smart service control protocol module",
                                          "directory client module",
                                          "media service module",
                                          "pbx application module",
                                          "call agent server module",
                                          "call control core module",
                                          "common library module",
                                          "protocol module",
                                          "sdp message parser module",
                                          "external service module",
                                          "unit test module",
                                          "test framework module",
                                          "user framework module",
                                          "utility module",
                                          "xml parser module",
									      "ivr service module ",
                                          "call trace log module" ,
                                          "presence log module" ,
                                          "CDR log module"                                            
                                      };

            // Clearing first drops the designer items so the indexes start at 0.
            m_lvEventFilter.Items.Clear();
            ListViewItem oItem = null;
            // The row text is the category key, which is also the key written into both filter
            // strings and compared with "clog" elsewhere.
            oItem = m_lvEventFilter.Items.Add("sscp");
            // Empty placeholder for column 1, where createEventSeverityCombo later embeds the
            // severity combo.
            oItem.SubItems.Add("");
            // Column 2 shows the description.
            oItem.SubItems.Add(sDescriptions[0]);
            oItem = m_lvEventFilter.Items.Add("ldap");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[1]);
            oItem = m_lvEventFilter.Items.Add("medi");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[2]);
            oItem = m_lvEventFilter.Items.Add("xapp");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[3]);
            oItem = m_lvEventFilter.Items.Add("apsr");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[4]);
            oItem = m_lvEventFilter.Items.Add("cctl");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[5]);
            oItem = m_lvEventFilter.Items.Add("comn");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[6]);
            oItem = m_lvEventFilter.Items.Add("prot");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[7]);
            oItem = m_lvEventFilter.Items.Add("sdpm");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[8]);
            oItem = m_lvEventFilter.Items.Add("srvc");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[9]);
            oItem = m_lvEventFilter.Items.Add("test");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[10]);
            oItem = m_lvEventFilter.Items.Add("tefr");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[11]);
            oItem = m_lvEventFilter.Items.Add("user");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[12]);
            oItem = m_lvEventFilter.Items.Add("util");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[13]);
            oItem = m_lvEventFilter.Items.Add("xmlp");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[14]);
            oItem = m_lvEventFilter.Items.Add("xivr");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[15]);
            // Row 16; it is the only category whose combo gets the two-entry Informational/Debug
            // list, and the only one Restore Defaults leaves checked.
            oItem = m_lvEventFilter.Items.Add("clog");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[16]);
            oItem = m_lvEventFilter.Items.Add("pres");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[17]);
            // Row 18 is the last; LoadEventTraceInfo passes 18 for this key.
            oItem = m_lvEventFilter.Items.Add("xcdr");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[18]);
	
            // The logging list is rebuilt with the same 19 keys in the same order, so one set of
            // row indexes addresses both lists.
            m_lvLoggingFilter.Items.Clear();
            oItem = m_lvLoggingFilter.Items.Add("sscp");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[0]);
            oItem = m_lvLoggingFilter.Items.Add("ldap");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[1]);
            oItem = m_lvLoggingFilter.Items.Add("medi");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[2]);
            oItem = m_lvLoggingFilter.Items.Add("xapp");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[3]);
            oItem = m_lvLoggingFilter.Items.Add("apsr");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[4]);
            oItem = m_lvLoggingFilter.Items.Add("cctl");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[5]);
            oItem = m_lvLoggingFilter.Items.Add("comn");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[6]);
            oItem = m_lvLoggingFilter.Items.Add("prot");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[7]);
            oItem = m_lvLoggingFilter.Items.Add("sdpm");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[8]);
            oItem = m_lvLoggingFilter.Items.Add("srvc");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[9]);
            oItem = m_lvLoggingFilter.Items.Add("test");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[10]);
            oItem = m_lvLoggingFilter.Items.Add("tefr");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[11]);
            oItem = m_lvLoggingFilter.Items.Add("user");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[12]);
            oItem = m_lvLoggingFilter.Items.Add("util");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[13]);
            oItem = m_lvLoggingFilter.Items.Add("xmlp");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[14]);
            oItem = m_lvLoggingFilter.Items.Add("xivr");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[15]);
            oItem = m_lvLoggingFilter.Items.Add("clog");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[16]);
            oItem = m_lvLoggingFilter.Items.Add("pres");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[17]);
            oItem = m_lvLoggingFilter.Items.Add("xcdr");
            oItem.SubItems.Add("");
            oItem.SubItems.Add(sDescriptions[18]);
        }

        /// <summary>
        /// Keys "0" to "7" are stored as text in the eventloglevel node, and Debug at index 7 is
        /// the default when none is saved.
        /// </summary>
        private void initEventLoggingLevelCombo()
        {
            // Each entry pairs a text key with its label; the key, not the index, is what
            // btnOk_Click writes and LoadEventTraceInfo matches.
            cbEventLoggingLevel.Items.Add(new ListObject("0", "Emergency - System unusable"));
            cbEventLoggingLevel.Items.Add(new ListObject("1", "Alert - Immediate action needed"));
            cbEventLoggingLevel.Items.Add(new ListObject("2", "Critical - Critical condition"));
            cbEventLoggingLevel.Items.Add(new ListObject("3", "Error - Error condition"));
            cbEventLoggingLevel.Items.Add(new ListObject("4", "Warning - Warning condition"));
            cbEventLoggingLevel.Items.Add(new ListObject("5", "Notice - Normal, but significant, condition"));
            cbEventLoggingLevel.Items.Add(new ListObject("6", "Informational - Informational messages only"));
            cbEventLoggingLevel.Items.Add(new ListObject("7", "Debug - debug-level messages"));
            // LoadEventTraceInfo replaces this selection only if the device has a saved level
            // equal to one of the keys.
            cbEventLoggingLevel.SelectedIndex = 7;
            
        }

        /// <summary>
        /// Adds a severity combo in column 1 of each row of both lists; the combos start disabled
        /// and are enabled only while their row is checked.
        /// </summary>
        private void createEventSeverityCombo()
        {
            ListViewItem oItem = null;
            ComboBox cbCategory = null;
            // One new combo per row, so each row keeps its own selection and enabled state.
            foreach (object obj in m_lvEventFilter.Items)
            {
                oItem = (ListViewItem)obj;
                cbCategory = new ComboBox();
                // The "clog" row offers only Informational (142) and Debug (143); every other row
                // offers the seven general levels and starts on Warning (132).
                if (oItem.Text.CompareTo("clog") != 0)
                {
                    // The numeric id of the selected entry, read with GetId, is the value written
                    // after "=" in both filter strings and the one the select methods search for.
                    cbCategory.Items.Add(new ListObject(128, "Emergency"));
                    cbCategory.Items.Add(new ListObject(131, "Error"));
                    cbCategory.Items.Add(new ListObject(132, "Warning"));
                    cbCategory.Items.Add(new ListObject(134, "Informational"));
                    cbCategory.Items.Add(new ListObject(135, "Debug"));
                    cbCategory.Items.Add(new ListObject(1351, "Fine"));
                    cbCategory.Items.Add(new ListObject(1352, "Finest"));
                    cbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    cbCategory.SelectedIndex = 2;
                    // Disabled until the row is checked; the ItemCheck handlers and the select
                    // methods enable it.
                    cbCategory.Enabled = false;
                }
                else
                {
                    // Only these two ids exist for clog, so a saved id from the general list, such
                    // as 132, matches nothing here and Informational stays selected.
                    cbCategory.Items.Add(new ListObject(142, "Informational"));
                    cbCategory.Items.Add(new ListObject(143, "Debug"));
                    cbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    cbCategory.SelectedIndex = 0;
                    cbCategory.Enabled = false;
                }

                // The combo is looked up later by column 1 and the row index, so rows must not be
                // reordered after this.
                m_lvEventFilter.AddEmbeddedControl(cbCategory, 1, oItem.Index);
            }

            // Same construction for the logging list, giving it combos with identical ids and
            // defaults.
            foreach (object obj in m_lvLoggingFilter.Items)
            {
                oItem = (ListViewItem)obj;
                cbCategory = new ComboBox();
                if (oItem.Text.CompareTo("clog") != 0)
                {
                    cbCategory.Items.Add(new ListObject(128, "Emergency"));
                    cbCategory.Items.Add(new ListObject(131, "Error"));
                    cbCategory.Items.Add(new ListObject(132, "Warning"));
                    cbCategory.Items.Add(new ListObject(134, "Informational"));
                    cbCategory.Items.Add(new ListObject(135, "Debug"));
                    cbCategory.Items.Add(new ListObject(1351, "Fine"));
                    cbCategory.Items.Add(new ListObject(1352, "Finest"));

                    cbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    cbCategory.SelectedIndex = 2;
                    cbCategory.Enabled = false;
                }
                else
                {
                    cbCategory.Items.Add(new ListObject(142, "Informational"));
                    cbCategory.Items.Add(new ListObject(143, "Debug"));
                    cbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    cbCategory.SelectedIndex = 0;
                    cbCategory.Enabled = false;
                }

                // Embedded at column 1 of the row's own index, the address that every later
                // GetEmbeddedControl(1, i) call uses.
                m_lvLoggingFilter.AddEmbeddedControl(cbCategory, 1, oItem.Index);
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a single-quoted SQL string; null becomes
        /// empty.
        /// </summary>
        private static string EscapeSqlLiteral(string sValue)
        {
            // For example, O'Brien becomes O''Brien.
            return (sValue == null) ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Fills the controls from saved data, once, from the constructor. An exception from the
        /// XML part, or one rethrown by selectEventCategory, reaches the outer catch. That catch
        /// only traces it when DEBUG_EXCEPTION is set, so later settings keep their defaults and
        /// the tab check and database part below do not run.
        /// </summary>
        private void LoadEventTraceInfo()
        {
            XmlAttribute        oAttribute  = null;
            XmlNode             eventNode   = null;
            XmlNode             logNode     = null;
            try
            {
                oAttribute = (XmlAttribute) m_oDeviceNode.Attributes.GetNamedItem("ip");
                if(null != oAttribute)
                {
                    tbHost.Text = oAttribute.Value;
                }

                // With no children the level stays Debug and every event filter row stays
                // unchecked.
                if(m_oDeviceNode.HasChildNodes)
                {
                    eventNode   = null;
                    logNode     = null;
                    for(int i = 0 ; i < m_oDeviceNode.ChildNodes.Count ; i++)
                    {
                        // When a tag appears more than once, the last one wins.
                        XmlNode oNode = m_oDeviceNode.ChildNodes[i];
                        if(oNode.Name.CompareTo("eventloglevel") == 0)
                        {
                            logNode     = oNode;
                        }
                        else if(oNode.Name.CompareTo("eventprofile") == 0)
                        {
                            eventNode   = oNode;
                        }
                    }

                    if (null != eventNode)
                    {
                        string eventText = eventNode.InnerText;
                        // An empty profile leaves every row unchecked with default severities; a
                        // non-numeric value makes int.Parse throw, which the outer catch only
                        // traces.
                        if (eventText.CompareTo("") != 0)
                        {
                            // The profile has the form btnOk_Click writes, such as
                            // "sscp=132&clog=143": pairs separated by "&", with each key separated
                            // from its severity id by "=".
                            weltedex.comm.CAttributeTokenizer oTokenizer = new weltedex.comm.CAttributeTokenizer(eventText, "&");
                            // Only a non-empty result for a key checks its row below; the keys
                            // match the row texts added in initCategoryList.
                            string priSscp = oTokenizer.GetKeyByValue("sscp", "=");
                            string priLdap = oTokenizer.GetKeyByValue("ldap", "=");
                            string priMedi = oTokenizer.GetKeyByValue("medi", "=");
                            string priXapp = oTokenizer.GetKeyByValue("xapp", "=");
                            string priApsr = oTokenizer.GetKeyByValue("apsr", "=");
                            string priCctl = oTokenizer.GetKeyByValue("cctl", "=");
                            string priComn = oTokenizer.GetKeyByValue("comn", "=");
                            string priProt = oTokenizer.GetKeyByValue("prot", "=");
                            string priSdpm = oTokenizer.GetKeyByValue("sdpm", "=");
                            string priSrvc = oTokenizer.GetKeyByValue("srvc", "=");
                            string priTest = oTokenizer.GetKeyByValue("test", "=");
                            string priTefr = oTokenizer.GetKeyByValue("tefr", "=");
                            string priUser = oTokenizer.GetKeyByValue("user", "=");
                            string priUtil = oTokenizer.GetKeyByValue("util", "=");
                            string priXmlp = oTokenizer.GetKeyByValue("xmlp", "=");
                            string priXivr = oTokenizer.GetKeyByValue("xivr", "=");
                            string priClog = oTokenizer.GetKeyByValue("clog", "=");
                            string priPres = oTokenizer.GetKeyByValue("pres", "=");
                            string priXcdr = oTokenizer.GetKeyByValue("xcdr", "=");

                            // The row indexes 0 to 18 follow the order items were added in
                            // initCategoryList; reordering either list without the other selects
                            // the wrong row.
                            if (priSscp.CompareTo("") != 0) selectEventCategory(int.Parse(priSscp), 0);
                            if (priLdap.CompareTo("") != 0) selectEventCategory(int.Parse(priLdap), 1);
                            if (priMedi.CompareTo("") != 0) selectEventCategory(int.Parse(priMedi), 2);
                            if (priXapp.CompareTo("") != 0) selectEventCategory(int.Parse(priXapp), 3);
                            if (priApsr.CompareTo("") != 0) selectEventCategory(int.Parse(priApsr), 4);
                            if (priCctl.CompareTo("") != 0) selectEventCategory(int.Parse(priCctl), 5);
                            if (priComn.CompareTo("") != 0) selectEventCategory(int.Parse(priComn), 6);
                            if (priProt.CompareTo("") != 0) selectEventCategory(int.Parse(priProt), 7);
                            if (priSdpm.CompareTo("") != 0) selectEventCategory(int.Parse(priSdpm), 8);
                            if (priSrvc.CompareTo("") != 0) selectEventCategory(int.Parse(priSrvc), 9);
                            if (priTest.CompareTo("") != 0) selectEventCategory(int.Parse(priTest), 10);
                            if (priTefr.CompareTo("") != 0) selectEventCategory(int.Parse(priTefr), 11);
                            if (priUser.CompareTo("") != 0) selectEventCategory(int.Parse(priUser), 12);
                            if (priUtil.CompareTo("") != 0) selectEventCategory(int.Parse(priUtil), 13);
                            if (priXmlp.CompareTo("") != 0) selectEventCategory(int.Parse(priXmlp), 14);
                            if (priXivr.CompareTo("") != 0) selectEventCategory(int.Parse(priXivr), 15);
                            if (priClog.CompareTo("") != 0) selectEventCategory(int.Parse(priClog), 16);
                            if (priPres.CompareTo("") != 0) selectEventCategory(int.Parse(priPres), 17);
                            if (priXcdr.CompareTo("") != 0) selectEventCategory(int.Parse(priXcdr), 18);

                        }
                    }
                    // Read independently of the profile, so either node may be present without the
                    // other.
                    if (null != logNode)
                    {
                        string logText = logNode.InnerText;

                        if (logText.CompareTo("") != 0)
                        {
                            // Compared with the combo keys as text, so "4" selects Warning while
                            // "04" or " 4" matches nothing.
                            for (int i = 0; i < cbEventLoggingLevel.Items.Count; i++)
                            {

                                ListObject logOption = (ListObject)cbEventLoggingLevel.Items[i];
                                // The level is matched as text against the keys "0" to "7"; an
                                // unknown value leaves the default Debug selection.
                                if (logOption.GetKey().CompareTo(logText) == 0)
                                {
                                  
                                     cbEventLoggingLevel.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                }


               // Type 0 or no data manager means no database to read or write, so the logging
               // filter tab is removed and btnOk_Click skips the database part under the same
               // test.
               if (weltedex.comm.Common.EVENT_SOURCE_TYPE == weltedex.comm.Common.EVENT_SOURCE_T_CM || weltedex.comm.Common.DM == null)
                {
                    if (weltedex.comm.Common.EVENT_SOURCE_TYPE == weltedex.comm.Common.EVENT_SOURCE_T_CM)
                        System.Diagnostics.Trace.WriteLine("type이 cm이다..");
                    else
                        System.Diagnostics.Trace.WriteLine("DM이 null 이다..");
                    // The list itself keeps its rows and defaults; only the tab that shows it is
                    // removed, and btnOk_Click reads the list only in its database branch.
                    tcEvent.TabPages.Remove(tpEventLoggingFilter);
                }
                else
                {
                    // Null until the query returns, so finally closes it only if it was opened.
                    Npgsql.NpgsqlDataReader nr = null;

                    try
                    {
                        // Uses the host read from the "ip" attribute above, so this lookup must
                        // come after that assignment; quotes are doubled because the value is
                        // spliced into the SQL text.
                        string        sSql = "select * from \"T_EVENT_CONFIG\" where device_ip='" + EscapeSqlLiteral(tbHost.Text) + "'";
                        nr = weltedex.comm.Common.DM.ExecuteReader(sSql);
                      
                        // Only the first matching row is used; with none, the dialog switches to
                        // insert mode for saving.
                        if (nr.Read())
                        {
                            // log_info holds the logging filter in the same "key=id&key=id" form
                            // that btnOk_Click builds.
                            string        sLineSp = nr["log_info"].ToString();
                            weltedex.comm.CAttributeToken     at;
                            
                            // Keys absent from the token leave their rows unchecked; a value that
                            // is not an integer makes int.Parse throw into the catch below, so the
                            // remaining keys are not applied.
                            at = new weltedex.comm.CAttributeToken(sLineSp);
                            if(at.Name.ContainsKey("sscp")){ selectLoggingCategory(int.Parse(at.Name["sscp"].ToString()), 0); }
                            if (at.Name.ContainsKey("ldap")) { selectLoggingCategory(int.Parse(at.Name["ldap"].ToString()), 1); }
                            if (at.Name.ContainsKey("medi")) { selectLoggingCategory(int.Parse(at.Name["medi"].ToString()), 2); }
                            if (at.Name.ContainsKey("xapp")) { selectLoggingCategory(int.Parse(at.Name["xapp"].ToString()), 3); }
                            if (at.Name.ContainsKey("apsr")) { selectLoggingCategory(int.Parse(at.Name["apsr"].ToString()), 4); }
                            if (at.Name.ContainsKey("cctl")) { selectLoggingCategory(int.Parse(at.Name["cctl"].ToString()), 5); }
                            if (at.Name.ContainsKey("comn")) { selectLoggingCategory(int.Parse(at.Name["comn"].ToString()), 6); }
                            if (at.Name.ContainsKey("prot")) { selectLoggingCategory(int.Parse(at.Name["prot"].ToString()), 7); }
                            if (at.Name.ContainsKey("sdpm")) { selectLoggingCategory(int.Parse(at.Name["sdpm"].ToString()), 8); }
                            if (at.Name.ContainsKey("srvc")) { selectLoggingCategory(int.Parse(at.Name["srvc"].ToString()), 9); }
                            if (at.Name.ContainsKey("test")) { selectLoggingCategory(int.Parse(at.Name["test"].ToString()), 10); }
                            if (at.Name.ContainsKey("tefr")) { selectLoggingCategory(int.Parse(at.Name["tefr"].ToString()), 11); }
                            if (at.Name.ContainsKey("user")) { selectLoggingCategory(int.Parse(at.Name["user"].ToString()), 12); }
                            if (at.Name.ContainsKey("util")) { selectLoggingCategory(int.Parse(at.Name["util"].ToString()), 13); }
                            if (at.Name.ContainsKey("xmlp")) { selectLoggingCategory(int.Parse(at.Name["xmlp"].ToString()), 14); }
                            if (at.Name.ContainsKey("xivr")) { selectLoggingCategory(int.Parse(at.Name["xivr"].ToString()), 15); }
                            if (at.Name.ContainsKey("clog")) { selectLoggingCategory(int.Parse(at.Name["clog"].ToString()), 16); }
                            if (at.Name.ContainsKey("pres")) { selectLoggingCategory(int.Parse(at.Name["pres"].ToString()), 17); }
                            if (at.Name.ContainsKey("xcdr")) { selectLoggingCategory(int.Parse(at.Name["xcdr"].ToString()), 18); }
    
                                
                            // Kept for comparison in btnOk_Click so an unchanged filter is not
                            // written back.
                            m_sOldEventLoggingFilter  = sLineSp;
                            // Marks that a row for this host exists, so Ok updates that row rather
                            // than inserting.
                            m_iContentType = CT_MODIFY;
                        }
                        else
                        {
                            m_iContentType = CT_ADD;
                        }
                    }
                    catch(Exception oException)
                    {
                        // A database error here shows a message but leaves the content type unset,
                        // which btnOk_Click then treats as an insert.
                        System.Windows.Forms.MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        if (nr != null)
                            nr.Close();
                    }

                }

              
            }
            catch(Exception oException)
            {
                // Only traced, and only when DEBUG_EXCEPTION is set; the dialog still opens with
                // whatever was loaded before the error.
                Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, oException.ToString());
            }
        }

       

        /// <summary>
        /// Checks row nRowIndex of the event filter list and selects the combo entry whose id
        /// equals nPRI. For example, (143, 16) checks the clog row and selects its second entry,
        /// Debug; (142, 0) checks the sscp row but finds no 142 among its ids, so Warning stays.
        /// </summary>
        private void selectEventCategory(int nPRI, int nRowIndex)
        {
            try
            {
                // Checking the row raises ItemCheck, which enables the combo; the combo is also
                // enabled below so the result holds either way.
                m_lvEventFilter.Items[nRowIndex].Checked = true;
                // The as cast yields null when the cell holds no ComboBox, and then only the check
                // is applied.
                ComboBox oCategoryCombo = m_lvEventFilter.GetEmbeddedControl(1, nRowIndex) as ComboBox;
                if (null != oCategoryCombo)
                {
                    oCategoryCombo.Enabled = true;
                    // If nPRI matches no entry, the combo keeps its default selection while the
                    // row stays checked.
                    for (int i = 0; i < oCategoryCombo.Items.Count; i++)
                    {
                        ListObject oLogLevel = (ListObject)oCategoryCombo.Items[i];
                        if (oLogLevel.GetId() == nPRI)
                        {
                            oCategoryCombo.SelectedIndex = i;
                            break;
                        }
                    }
                } 
            }
            catch (Exception oException)
            {

                // Rethrowing this way resets the stack trace; the caller's outer catch only traces
                // it, so a bad row index stops the rest of the loading.
                throw oException;
            }
           
        }

        /// <summary>
        /// Counterpart of selectEventCategory for the logging list, called only from the database
        /// part of LoadEventTraceInfo; for example, (135, 5) checks the cctl row and selects Debug,
        /// its fifth entry.
        /// </summary>
        private void selectLoggingCategory(int nPRI, int nRowIndex)
        {
            try
            {
                // An index past the 19 rows throws here, which the caller's handler reports.
                m_lvLoggingFilter.Items[nRowIndex].Checked = true;
                ComboBox oCategoryCombo = m_lvLoggingFilter.GetEmbeddedControl(1, nRowIndex) as ComboBox;
                if (null != oCategoryCombo)
                {
                    oCategoryCombo.Enabled = true;
                    for (int i = 0; i < oCategoryCombo.Items.Count; i++)
                    {
                        ListObject oLogLevel = (ListObject)oCategoryCombo.Items[i];
                        if (oLogLevel.GetId() == nPRI)
                        {
                            oCategoryCombo.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception oException)
            {

                // A rethrown error reaches the inner catch in LoadEventTraceInfo, shown to the
                // user, and the remaining categories after it are not selected.
                throw oException;
            }

        }

        /// <summary>
        /// Keeps each event filter combo's enabled state in step with its row's check box, whether
        /// the row is checked by the user or by Checked set in code.
        /// </summary>
        private void m_lvEventFilter_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
		    // ItemCheck fires before the check state changes, so CurrentValue is the old state: a
		    // row going from checked to unchecked disables its severity combo, and any other
		    // change enables it.
		    if(e.CurrentValue == CheckState.Checked)
		    {
                ComboBox oCategoryCombo = m_lvEventFilter.GetEmbeddedControl(1, e.Index) as ComboBox;
                if (null != oCategoryCombo)
                {
                    oCategoryCombo.Enabled = false;
                }
		    }
		    else
		    {
                ComboBox oCategoryCombo = m_lvEventFilter.GetEmbeddedControl(1, e.Index) as ComboBox;
                if (null != oCategoryCombo)
                {
                    oCategoryCombo.Enabled = true;
                }
		    }
        }

        /// <summary>
        /// Same rule as m_lvEventFilter_ItemCheck, applied to the logging list.
        /// </summary>
        private void m_lvLoggingFilter_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // CurrentValue is the state before the change, so leaving Checked disables the combo
            // and becoming checked enables it.
            if (e.CurrentValue == CheckState.Checked)
            {
                ComboBox oCategoryCombo = m_lvLoggingFilter.GetEmbeddedControl(1, e.Index) as ComboBox;
                if (null != oCategoryCombo)
                {
                    oCategoryCombo.Enabled = false;
                }
            }
            else
            {
                ComboBox oCategoryCombo = m_lvLoggingFilter.GetEmbeddedControl(1, e.Index) as ComboBox;
                if (null != oCategoryCombo)
                {
                    oCategoryCombo.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns true when the host box has text; otherwise shows a warning, calls Focus on the
        /// box and returns false, so btnOk_Click does nothing.
        /// </summary>
        private bool IsValidate()
        {
            // The host box is disabled and filled from the "ip" attribute or its designer text, so
            // this check fails only if both are empty.
            if (tbHost.Text.Length   == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please enter event source host!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                tbHost.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the dialog in this order: validate, write the level and profile into the device
        /// node, write the logging filter to the database if it changed, refresh the parent, save
        /// the event document, close. An exception from any step except the database write skips
        /// the rest, shows a message and leaves the dialog open. Edits already made to the
        /// in-memory nodes are kept.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try 
            {
                // On a failed check nothing is written and the dialog stays open.
                if (IsValidate())
                {
                    // Restored in finally, on success or error.
                    this.Cursor = Cursors.WaitCursor;

                    XmlNode oEventNode  = null;
                    XmlNode oLogNode    = null;

                    // Finds the nodes again rather than reusing those found at load; as there, a
                    // repeated tag means the last one is the one written.
                    for(int i = 0 ; i < m_oDeviceNode.ChildNodes.Count ; i++)
                    {
                        XmlNode oNode = m_oDeviceNode.ChildNodes[i];
                        if(oNode.Name.CompareTo("eventloglevel") == 0)
                        {
                            oLogNode = oNode;
                        }
                        else if(oNode.Name.CompareTo("eventprofile") == 0)
                        {
                            oEventNode = oNode;
                        }
                    }

                    // The level and profile nodes are only updated when they already exist under
                    // the device node; none are created, so a device without them keeps no setting
                    // for them.
                    if(null != oLogNode)
                    {
                        // SelectedItem is not null here because the drop-down list was given index
                        // 7 at start; for Warning the key "4" is stored.
                        ListObject oProfile = (ListObject)cbEventLoggingLevel.SelectedItem;
                        oLogNode.InnerText = oProfile.GetKey();
                    }

                    if(null != oEventNode)
                    {
                        string sEventFilter = "";

                        // Rows are visited in index order, so the string lists keys in the
                        // initCategoryList order, with sscp before clog.
                        for(int i = 0 ; i < m_lvEventFilter.Items.Count ; i++)
                        {
                            // Unchecked rows add nothing, so on the next load they read back as
                            // unchecked with their default severity.
                            if(m_lvEventFilter.Items[i].Checked)
                            {                        
                                ComboBox oCategoryCombo = m_lvEventFilter.GetEmbeddedControl(1, i) as ComboBox;
                                if (null != oCategoryCombo)
                                {
                                    // The severity combo always has a selected item, since it is a
                                    // drop-down list given a starting index when created, so GetId
                                    // is not called on null here.
                                    ListObject    oEventSeverity = (ListObject) oCategoryCombo.SelectedItem;
                                    // Each checked row adds "name=severityId&"; unchecked rows are
                                    // left out entirely rather than written with a level.
                                    sEventFilter        = sEventFilter + m_lvEventFilter.Items[i].Text + "=" + oEventSeverity.GetId() + "&";
                                } 
                            }                        
                        }

                        if (sEventFilter.CompareTo("") != 0)
                        {
                            // Drops the trailing "&" appended after the last pair, so for example
                            // "sscp=132&cctl=135&" is stored as "sscp=132&cctl=135".
                            oEventNode.InnerText = sEventFilter.Substring(0, sEventFilter.Length - 1);
                        }
                        else
                        {
                            // With no row checked the profile becomes empty text, which
                            // LoadEventTraceInfo reads back as every row unchecked.
                            oEventNode.InnerText = "";
                        }
                    }

                    // The same condition under which the logging filter tab was kept at load;
                    // otherwise the logging list is not read and nothing is written to the
                    // database.
                    if (weltedex.comm.Common.EVENT_SOURCE_TYPE == weltedex.comm.Common.EVENT_SOURCE_T_EM && weltedex.comm.Common.DM != null)
                    {
                        // With sscp at Warning and clog at Debug checked, this builds
                        // "sscp=132&clog=143", the form LoadEventTraceInfo parses.
                        StringBuilder tmpbuf = new StringBuilder();
                        for (int i = 0; i < m_lvLoggingFilter.Items.Count; i++)
                        {
                            if (m_lvLoggingFilter.Items[i].Checked)
                            {
                                ComboBox oCategoryCombo = m_lvLoggingFilter.GetEmbeddedControl(1, i) as ComboBox;
                                if (null != oCategoryCombo)
                                {
                                    ListObject oEventSeverity = (ListObject)oCategoryCombo.SelectedItem;
                                    // The separator is added before each pair after the first, so
                                    // no trailing "&" needs trimming here, unlike the event filter
                                    // built above.
                                    if (tmpbuf.Length > 0) tmpbuf.Append("&");
                                    // Example: with only cctl at Error checked the text is
                                    // "cctl=131"; with xcdr also checked at Finest it becomes
                                    // "cctl=131&xcdr=1352".
                                    tmpbuf.Append(m_lvLoggingFilter.Items[i].Text).Append("=").Append(oEventSeverity.GetId());
                                }
                            }
                        }

                        // Skips the database write when the rebuilt string equals the one read at
                        // load, so the key order and separator format must match what
                        // LoadEventTraceInfo stored, or an unchanged filter is written again.
                        if (String.Compare(m_sOldEventLoggingFilter, tmpbuf.ToString()) != 0)
                        {
                            try
                            {
                                string sSql = "";
                                if (m_iContentType == CT_ADD)
                                {
                                    sSql = "insert into \"T_EVENT_CONFIG\" (device_ip, log_info) values('" + EscapeSqlLiteral(tbHost.Text) + "', '" + EscapeSqlLiteral(tmpbuf.ToString()) + "')";
                                }
                                else
                                {
                                    // Only CT_MODIFY, set when a row for this host was found at
                                    // load, takes the update path; CT_ADD or the field's initial
                                    // value of zero, which equals CT_ADD, inserts a new row
                                    // instead.
                                    sSql = "update \"T_EVENT_CONFIG\" set log_info='" + EscapeSqlLiteral(tmpbuf.ToString()) + "' where device_ip='" + EscapeSqlLiteral(tbHost.Text) + "'";
                                }
                                // A failed insert or update is only traced; the XML is still saved
                                // and the dialog still closes.
                                weltedex.comm.Common.DM.ExecuteNonQuery(sSql);
                            }
                            catch (Exception oException)
                            {
                                Trace.WriteLine(oException.ToString());
                            }
                        
                        }
                    }
                    

                    // Runs after the XML node edits so the parent frame's source list reflects the
                    // new values.
                    m_oFrame.getEventSourceList();

                    // The whole event document is saved to the startup folder, so edits made to
                    // the device node above only reach disk through this call.
                    weltedex.comm.Common.Main.getEventPanel().GetEventDocument().Save( Application.StartupPath + weltedex.comm.Common.EVENT_SOURCE_FILENAME);
                    
                    // Reached only after the document save; an exception before this leaves the
                    // parent's source type controls as they were.
                    m_oFrame.SetSourceTypeEnable();
                    // Closes only on success; on error the catch below keeps the dialog open for
                    // another try.
                    Close();
                }
            }
            catch(Exception oException)
            {
                Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, oException.ToString());
                System.Windows.Forms.MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies the select-all box state to every event filter row, so unchecking it also
        /// unchecks rows the user had checked one by one.
        /// </summary>
        private void ckEventFilterSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            for (int i = 0; i < m_lvEventFilter.Items.Count; i++)
            {
                // Setting Checked on each item raises ItemCheck, which enables or disables each
                // row's combo to match.
                m_lvEventFilter.Items[i].Checked = ckEventFilterSelectAll.Checked;
            }
        }

        /// <summary>
        /// Same as ckEventFilterSelectAll_CheckedChanged, for the logging list.
        /// </summary>
        private void ckEventLoggingSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            for (int i = 0; i < m_lvLoggingFilter.Items.Count; i++)
            {
                m_lvLoggingFilter.Items[i].Checked = ckEventLoggingSelectAll.Checked;
            }
        }

        /// <summary>
        /// Resets the event filter list to its defaults on screen; the device node keeps its saved
        /// profile until Ok is pressed.
        /// </summary>
        private void btnDefaultsFilter_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < m_lvEventFilter.Items.Count; i++)
            {
                ListViewItem oItem = m_lvEventFilter.Items[i];

                // Restore Defaults leaves only "clog" checked at its first severity,
                // Informational; the other rows are unchecked and keep their combo values.
                if (oItem.SubItems[0].Text.CompareTo("clog") == 0)
                {
                    // Checking the row raises ItemCheck, which enables its combo before the
                    // selection is set below.
                    oItem.Checked = true;
                    // A direct cast rather than as: it expects the combo that
                    // createEventSeverityCombo embedded at column 1 of this row, and throws if the
                    // cell holds any other control.
                    ComboBox cbCategory = (ComboBox)m_lvEventFilter.GetEmbeddedControl(1, i);
                    // Index 0 of the clog combo is id 142.
                    cbCategory.SelectedIndex = 0;

                }
                else
                {
                    // Unchecking disables the row's combo through ItemCheck but keeps its
                    // selection, so checking the row again brings back the previous severity.
                    oItem.Checked = false;
                }
            }
        }

        /// <summary>
        /// Resets the logging list the same way; the database row changes only if Ok finds the
        /// rebuilt text differs from the text loaded.
        /// </summary>
        private void btnDefaultsLogging_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < m_lvLoggingFilter.Items.Count; i++)
            {
                ListViewItem oItem = m_lvLoggingFilter.Items[i];

                // Same defaults as the event filter tab: only "clog" checked, at Informational.
                if (oItem.SubItems[0].Text.CompareTo("clog") == 0)
                {
                    oItem.Checked = true;
                    ComboBox cbCategory = (ComboBox)m_lvLoggingFilter.GetEmbeddedControl(1, i);
                    cbCategory.SelectedIndex = 0;

                }
                else
                {
                    oItem.Checked = false;
                }
            }
        }
    }
}
