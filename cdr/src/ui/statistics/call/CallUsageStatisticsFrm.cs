/*
 * Sums call_duration per hour of one day or per day of one month for one server node and shows the
 * result as a bar chart, a table and a total row, optionally filtered by calling and called
 * location ids or by calling and called terminal ids. LoadStatistics stores the date, starts
 * Execute on a background thread and holds the window with a modal progress dialog. Execute reads
 * and writes controls only through OnWindowThread. On SQLite it first downloads and loads the day
 * logs through Common.CDR; on Postgres it queries Common.DM. It then fills the rows, chart and
 * total, and finally closes the dialog and raises the update-ended event. The report button writes
 * an HTML file from the last successful load's labels, names and table, plus an exported chart
 * bitmap.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using weltedex.share;
using cdr.comm;
using weltedex.share.control;
using cdr.ui.statistics.call.report;

using Npgsql;

using ChartFX.WinForms;

using XPTable.Models;
using XPTable.Renderers;
using System.Threading;
using System.Runtime.CompilerServices;
using static weltedex.debug.DebugView;
using DServer = weltedex.comm.DServer;
using LoadingProgressDlg = weltedex.ui.statistics.LoadingProgressDlg;
using System.Data.Common;
using System.Data.SQLite;

namespace cdr.ui.statistics.call
{
    /// <summary>
    /// Window that charts and tabulates the summed call_duration per hour of one day (mode 0) or
    /// per day of one month (mode 1). The query runs on a background thread while a modal progress
    /// dialog blocks the window.
    /// </summary>
    public class CallUsageStatisticsFrm : Form
    {
        private Panel pnlTop;
        private Chart chart;
        private GroupBox gbViewMode;
        private CDateTimePicker dtpDate;
        private CComboBox cbMode;
        private Panel pnlStatistics;
        private CTable tStatistics;
        private Label lbDateTime;
        /// <summary>
        /// One column model is shared by tStatistics and tTotal, so the Total row's two cells line
        /// up under the Time and Call Usage columns.
        /// </summary>
        private ColumnModel cmStatistics;
        private TextColumn tcTime;
        private TextColumn tcDuration;
        private TableModel tmStatistics;
        private GroupBox gbTarget;
        private Label label3;
        private CTextBox tbFrom;
        private Label label4;
        private CTextBox tbTo;
        /// <summary>
        /// Holds a single row built by the designer, with "Total" in cell 0. Execute writes the sum
        /// into Rows[0].Cells[1], and generationReport reads it from there.
        /// </summary>
        private CTable tTotal;
        private TableModel tmTotal;
        private Splitter splitter1;
        private GroupBox groupBox1;
        private CRadioButton rbDevice;
        private CRadioButton rbLocation;
        private CImgButton btnStatistics;
        private CImgButton btnReport;
        private CImgButton btnNext;
        private CImgButton btnPrev;
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Supplies the DServer whose CM.Host limits every query by node_ip. Its Text gives the
        /// window title, and it is passed to the selection dialogs and to downloadCdrFiles.
        /// </summary>
        private MenuNode m_oServerNode = null;

        /// <summary>
        /// Backing delegate of m_oUpdateEnded. Execute's finally block invokes this field directly
        /// rather than through the event, so the constructor's subscription must be in place before
        /// any load starts.
        /// </summary>
        private OnUpdateEnded m_oUpdateEndedHandler;
        /// <summary>
        /// The add and remove accessors are synchronized because the handler is invoked from the
        /// worker thread.
        /// </summary>
        private event OnUpdateEnded m_oUpdateEnded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_oUpdateEndedHandler += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_oUpdateEndedHandler -= value;
            }
        }

        /// <summary>
        /// The string "0" means no location filter. The value must stay parseable as an integer.
        /// </summary>
        private string m_sFromLocationId = "0";
        /// <summary>
        /// Same rule as m_sFromLocationId, for the called side (called_loc_id).
        /// </summary>
        private string m_sToLocationId = "0";

        /// <summary>
        /// Terminal ids for the device filter. An empty list means &lt;ALL&gt;.
        /// </summary>
        private ArrayList m_oFromTerminalId = new ArrayList();
        /// <summary>
        /// Filters called_terminal_id. It is passed by ref to DeviceSelectFrm, so the dialog may
        /// edit the list or replace it with another one.
        /// </summary>
        private ArrayList m_oToTerminalId = new ArrayList();

        /// <summary>
        /// Copies of the From/To box texts, taken at the end of a successful load. The report uses
        /// these rather than the live boxes, which the user may have changed since.
        /// </summary>
        private string m_sFromName = "<ALL>";
        private string m_sToName = "<ALL>";

        /// <summary>
        /// Date the worker thread queries. It is set before the thread starts so Execute does not
        /// read the picker.
        /// </summary>
        private DateTime oDateTime = DateTime.Now;

        /// <summary>
        /// A fresh dialog is created by each LoadStatistics call. Execute closes it from the worker
        /// by posting Close to the dialog's own thread.
        /// </summary>
        private LoadingProgressDlg m_oProgress = null;
        /// <summary>
        /// Set on the UI thread before the worker starts and cleared by the worker once it has
        /// posted the close request. LoadStatistics checks it after Start to decide whether to show
        /// the dialog at all.
        /// </summary>
        private bool m_bSearching = false;

        /// <summary>
        /// m_oServerNode is assigned before initComponent, because initComponent reads the node's
        /// Text to build the title.
        /// </summary>
        public CallUsageStatisticsFrm(MenuNode oServerNode)
        {
            //
            // Windows 폼 디자이너 지원에 필요합니다.
            //
            m_oServerNode = oServerNode;
            InitializeComponent();
            initComponent();

            // initCombo selects the first item, so a new window starts in daily mode.
            initCombo();

            // Replaces the fixed value the designer put into the picker.
            dtpDate.Value = DateTime.Now;
            this.lbDateTime.Text = "";

            GradientHeaderRenderer renderer = new GradientHeaderRenderer();
            tStatistics.HeaderRenderer = renderer;
            renderer.Font = new Font("Microsoft Sans Serif", 8);

            // Both delegates are wired before the form is shown. The first load runs from the
            // Shown handler, and Execute's finally block calls the update-ended handler
            // unconditionally.
            m_oUpdateEnded += new OnUpdateEnded(Form_OnUpdateEnded);
            m_oInvokeUpdateEnded += new OnUpdateEnded(Form_OnInvokeUpdateEnded);

            // With SQLite only device filtering is offered, so device mode is forced here.
            if (Common.DBt == DatabaseType.dtSQLite)
            {
                rbLocation.Enabled = false;
                rbDevice.Checked = true;
            }
        }

        public CallUsageStatisticsFrm(MenuNode oServerNode, CallDirection oCallDirection, string sLocationName, string sLocationId)
            : this(oServerNode)
        {
            // Setting Checked fires rbLocation_CheckedChanged, which resets the ids and texts to
            // <ALL>. The values assigned after it therefore have to come last.
            rbLocation.Checked = true;
            m_sFromLocationId = "0";
            m_sToLocationId = "0";
            this.tbTo.Text = "<ALL>";
            this.tbFrom.Text = "<ALL>";
            // Inbound presets only the To (called) side and outbound only the From (calling) side.
            // Any other direction leaves both sides at <ALL>.
            if (oCallDirection == CallDirection.cdInbound)
            {
                this.tbTo.Text = sLocationName;
                m_sToLocationId = sLocationId;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                this.tbFrom.Text = sLocationName;
                m_sFromLocationId = sLocationId;
            }
        }

        public CallUsageStatisticsFrm(MenuNode oServerNode, CallDirection oCallDirection, string sDeviceName, ArrayList oTerminalIds)
            : this(oServerNode)
        {
            // Checking the device button also fires rbLocation_CheckedChanged, which clears both
            // terminal lists. The caller's list is only stored after that.
            rbDevice.Checked = true;
            m_oFromTerminalId.Clear();
            m_oToTerminalId.Clear();
            this.tbTo.Text = "<ALL>";
            this.tbFrom.Text = "<ALL>";
            // Same direction rule as the location constructor: inbound fills To and outbound fills
            // From.
            if (oCallDirection == CallDirection.cdInbound)
            {
                this.tbTo.Text = sDeviceName;
                // The caller's list is kept as the same object, not a copy. Later Clear calls and
                // DeviceSelectFrm edits therefore act on the list that was passed in.
                m_oToTerminalId = oTerminalIds;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                this.tbFrom.Text = sDeviceName;
                m_oFromTerminalId = oTerminalIds;
            }
        }

        /// <summary>
        /// Execute calls this from the worker thread, where InvokeRequired is true. A call made on
        /// the UI thread does nothing here.
        /// </summary>
        private void Form_OnUpdateEnded()
        {
            // Raised from the worker thread, so the work is marshalled to the UI thread.
            // Form_OnInvokeUpdateEnded then re-enables scrolling there.
            if (this.InvokeRequired)
            {
                BeginInvoke(m_oInvokeUpdateEnded);
            }
        }

        /// <summary>
        /// Delegate posted by Form_OnUpdateEnded with BeginInvoke. The post does not wait, so the
        /// worker goes on to restore the cursor and close the dialog without waiting.
        /// </summary>
        private OnUpdateEnded m_oInvokeUpdateEnded;
        private void Form_OnInvokeUpdateEnded()
        {
            tStatistics.Scrollable = true;
        }

        /// <summary>
        /// Invoke is synchronous, so the worker blocks until the delegate has run on the UI thread.
        /// Execute relies on this: for example, oObj is set inside the first delegate and read
        /// right after it returns.
        /// </summary>
        private void OnWindowThread(MethodInvoker oWork)
        {
            if (this.InvokeRequired)
                this.Invoke(oWork);
            else
                oWork();
        }

        /// <summary>
        /// 사용되고 있는 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 폼 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            XPTable.Models.Row row1 = new XPTable.Models.Row();
            XPTable.Models.Cell cell1 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle1 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell2 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle2 = new XPTable.Models.CellStyle();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder2 = new XPTable.Models.DataSourceColumnBinder();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallUsageStatisticsFrm));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnReport = new weltedex.share.CImgButton();
            this.btnStatistics = new weltedex.share.CImgButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbDevice = new weltedex.share.control.CRadioButton();
            this.rbLocation = new weltedex.share.control.CRadioButton();
            this.gbTarget = new System.Windows.Forms.GroupBox();
            this.tbTo = new weltedex.share.control.CTextBox();
            this.tbFrom = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gbViewMode = new System.Windows.Forms.GroupBox();
            this.dtpDate = new weltedex.share.control.CDateTimePicker();
            this.cbMode = new weltedex.share.control.CComboBox();
            this.chart = new ChartFX.WinForms.Chart();
            this.pnlStatistics = new System.Windows.Forms.Panel();
            this.btnNext = new weltedex.share.CImgButton();
            this.btnPrev = new weltedex.share.CImgButton();
            this.tTotal = new weltedex.share.control.CTable();
            this.cmStatistics = new XPTable.Models.ColumnModel();
            this.tcTime = new XPTable.Models.TextColumn();
            this.tcDuration = new XPTable.Models.TextColumn();
            this.tmTotal = new XPTable.Models.TableModel();
            this.lbDateTime = new System.Windows.Forms.Label();
            this.tStatistics = new weltedex.share.control.CTable();
            this.tmStatistics = new XPTable.Models.TableModel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTop.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbTarget.SuspendLayout();
            this.gbViewMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.pnlStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tStatistics)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTop.Controls.Add(this.btnReport);
            this.pnlTop.Controls.Add(this.btnStatistics);
            this.pnlTop.Controls.Add(this.groupBox1);
            this.pnlTop.Controls.Add(this.gbTarget);
            this.pnlTop.Controls.Add(this.gbViewMode);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(768, 80);
            this.pnlTop.TabIndex = 0;
            // 
            // btnReport
            // 
            this.btnReport.AutoSize = true;
            this.btnReport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReport.NormalImage = global::cdr.Properties.Resources.Report_normal;
            this.btnReport.Location = new System.Drawing.Point(631, 9);
            this.btnReport.ClickImage = global::cdr.Properties.Resources.Report_click;
            this.btnReport.HoverImage = global::cdr.Properties.Resources.Report_hover;
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(60, 65);
            this.btnReport.TabIndex = 8;
            this.btnReport.ToolTipText = "Report..";
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnStatistics
            // 
            this.btnStatistics.AutoSize = true;
            this.btnStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStatistics.NormalImage = global::cdr.Properties.Resources.Statistic_normal;
            this.btnStatistics.Location = new System.Drawing.Point(565, 9);
            this.btnStatistics.ClickImage = global::cdr.Properties.Resources.Statistic_click;
            this.btnStatistics.HoverImage = global::cdr.Properties.Resources.Statistic_hover;
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.Size = new System.Drawing.Size(60, 65);
            this.btnStatistics.TabIndex = 7;
            this.btnStatistics.ToolTipText = "Statistics..";
            this.btnStatistics.Click += new System.EventHandler(this.btnStatistics_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDevice);
            this.groupBox1.Controls.Add(this.rbLocation);
            this.groupBox1.Location = new System.Drawing.Point(216, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(112, 63);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Category";
            // 
            // rbDevice
            // 
            this.rbDevice.AutoSize = true;
            this.rbDevice.Location = new System.Drawing.Point(18, 38);
            this.rbDevice.Name = "rbDevice";
            this.rbDevice.Size = new System.Drawing.Size(59, 17);
            this.rbDevice.TabIndex = 1;
            this.rbDevice.Text = "Device";
            this.rbDevice.UseVisualStyleBackColor = true;
            this.rbDevice.CheckedChanged += new System.EventHandler(this.rbLocation_CheckedChanged);
            // 
            // rbLocation
            // 
            this.rbLocation.AutoSize = true;
            this.rbLocation.Checked = true;
            this.rbLocation.Location = new System.Drawing.Point(18, 19);
            this.rbLocation.Name = "rbLocation";
            this.rbLocation.Size = new System.Drawing.Size(66, 17);
            this.rbLocation.TabIndex = 0;
            this.rbLocation.TabStop = true;
            this.rbLocation.Text = "Location";
            this.rbLocation.UseVisualStyleBackColor = true;
            this.rbLocation.CheckedChanged += new System.EventHandler(this.rbLocation_CheckedChanged);
            // 
            // gbTarget
            // 
            this.gbTarget.Controls.Add(this.tbTo);
            this.gbTarget.Controls.Add(this.tbFrom);
            this.gbTarget.Controls.Add(this.label4);
            this.gbTarget.Controls.Add(this.label3);
            this.gbTarget.Location = new System.Drawing.Point(342, 8);
            this.gbTarget.Name = "gbTarget";
            this.gbTarget.Size = new System.Drawing.Size(212, 63);
            this.gbTarget.TabIndex = 3;
            this.gbTarget.TabStop = false;
            this.gbTarget.Text = "Location";
            // 
            // tbTo
            // 
            this.tbTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tbTo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbTo.Location = new System.Drawing.Point(110, 31);
            this.tbTo.Name = "tbTo";
            this.tbTo.ReadOnly = true;
            this.tbTo.Size = new System.Drawing.Size(86, 20);
            this.tbTo.TabIndex = 3;
            this.tbTo.Text = "<ALL>";
            this.tbTo.Click += new System.EventHandler(this.tpTo_Click);
            // 
            // tbFrom
            // 
            this.tbFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tbFrom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbFrom.Location = new System.Drawing.Point(18, 31);
            this.tbFrom.Name = "tbFrom";
            this.tbFrom.ReadOnly = true;
            this.tbFrom.Size = new System.Drawing.Size(86, 20);
            this.tbFrom.TabIndex = 0;
            this.tbFrom.Text = "<ALL>";
            this.tbFrom.Click += new System.EventHandler(this.tbFrom_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(107, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "To";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "From";
            // 
            // gbViewMode
            // 
            this.gbViewMode.Controls.Add(this.dtpDate);
            this.gbViewMode.Controls.Add(this.cbMode);
            this.gbViewMode.Location = new System.Drawing.Point(10, 8);
            this.gbViewMode.Name = "gbViewMode";
            this.gbViewMode.Size = new System.Drawing.Size(192, 62);
            this.gbViewMode.TabIndex = 0;
            this.gbViewMode.TabStop = false;
            this.gbViewMode.Text = "View Mode";
            // 
            // dtpDate
            // 
            this.dtpDate.CustomFormat = "yyyy-MM-dd";
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDate.Location = new System.Drawing.Point(97, 25);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(79, 20);
            this.dtpDate.TabIndex = 1;
            this.dtpDate.Value = new System.DateTime(2008, 7, 1, 11, 48, 26, 554);
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(15, 25);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(75, 21);
            this.cbMode.TabIndex = 0;
            // 
            // chart
            // 
            this.chart.AllSeries.Gallery = ChartFX.WinForms.Gallery.Bar;
            this.chart.AxisX.LabelsFormat.CustomFormat = "0";
            this.chart.AxisX.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Number;
            this.chart.AxisX.Max = 1D;
            this.chart.AxisX.Min = 1D;
            this.chart.AxisX.Title.Text = "daily";
            this.chart.AxisY.Title.Text = "second";
            ChartFX.WinForms.Adornments.GradientBackground gradientBackground1 = new ChartFX.WinForms.Adornments.GradientBackground();
            gradientBackground1.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(243)))));
            this.chart.Background = gradientBackground1;
            this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.Simple, System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(125)))), ((int)(((byte)(138))))));
            this.chart.Dock = System.Windows.Forms.DockStyle.Top;
            this.chart.Location = new System.Drawing.Point(0, 80);
            this.chart.Name = "chart";
            this.chart.Palette = "Nature.Adventure";
            this.chart.RandomData.Series = 1;
            ChartFX.WinForms.SeriesAttributes seriesAttributes1 = new ChartFX.WinForms.SeriesAttributes();
            seriesAttributes1.PointAttributes.BarShape = ChartFX.WinForms.BarShape.Bar;
            seriesAttributes1.PointAttributes.FillMode = ChartFX.WinForms.FillMode.Solid;
            seriesAttributes1.PointAttributes.Line.Style = System.Drawing.Drawing2D.DashStyle.Solid;
            seriesAttributes1.PointAttributes.MarkerShape = ChartFX.WinForms.MarkerShape.None;
            seriesAttributes1.PointAttributes.PointLabels.Alignment = System.Drawing.StringAlignment.Center;
            seriesAttributes1.PointAttributes.PointLabels.BorderWidth = ((short)(1));
            seriesAttributes1.PointAttributes.PointLabels.LineAlignment = System.Drawing.StringAlignment.Near;
            seriesAttributes1.PointAttributes.PointLabels.Visible = false;
            seriesAttributes1.PointAttributes.Text = "Call Usage";
            this.chart.Series.AddRange(new ChartFX.WinForms.SeriesAttributes[] {
            seriesAttributes1});
            this.chart.Size = new System.Drawing.Size(768, 222);
            this.chart.TabIndex = 1;
            ChartFX.WinForms.TitleDockable titleDockable1 = new ChartFX.WinForms.TitleDockable();
            titleDockable1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleDockable1.Text = "Call Usage Statistics";
            this.chart.Titles.AddRange(new ChartFX.WinForms.TitleDockable[] {
            titleDockable1});
            this.chart.View3D.Depth = 40;
            this.chart.View3D.Enabled = true;
            // 
            // pnlStatistics
            // 
            this.pnlStatistics.BackColor = System.Drawing.SystemColors.Control;
            this.pnlStatistics.Controls.Add(this.btnNext);
            this.pnlStatistics.Controls.Add(this.btnPrev);
            this.pnlStatistics.Controls.Add(this.tTotal);
            this.pnlStatistics.Controls.Add(this.lbDateTime);
            this.pnlStatistics.Controls.Add(this.tStatistics);
            this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatistics.Location = new System.Drawing.Point(0, 305);
            this.pnlStatistics.Name = "pnlStatistics";
            this.pnlStatistics.Size = new System.Drawing.Size(768, 233);
            this.pnlStatistics.TabIndex = 2;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.NormalImage = global::cdr.Properties.Resources.우_normal;
            this.btnNext.Location = new System.Drawing.Point(700, 8);
            this.btnNext.ClickImage = global::cdr.Properties.Resources.우_click;
            this.btnNext.HoverImage = global::cdr.Properties.Resources.우_hover;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(57, 27);
            this.btnNext.TabIndex = 7;
            this.btnNext.ToolTipText = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.NormalImage = global::cdr.Properties.Resources.좌_normal;
            this.btnPrev.Location = new System.Drawing.Point(10, 8);
            this.btnPrev.ClickImage = global::cdr.Properties.Resources.좌_click;
            this.btnPrev.HoverImage = global::cdr.Properties.Resources.좌_hover;
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(57, 27);
            this.btnPrev.TabIndex = 6;
            this.btnPrev.ToolTipText = "Previous";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // tTotal
            // 
            this.tTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tTotal.ColumnModel = this.cmStatistics;
            this.tTotal.DataMember = null;
            this.tTotal.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tTotal.GridLines = XPTable.Models.GridLines.Both;
            this.tTotal.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tTotal.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tTotal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.tTotal.Location = new System.Drawing.Point(10, 200);
            this.tTotal.Name = "tTotal";
            this.tTotal.NoItemsText = "";
            this.tTotal.Scrollable = false;
            this.tTotal.SelectionBackColor = System.Drawing.Color.Gainsboro;
            this.tTotal.SelectionForeColor = System.Drawing.Color.Black;
            this.tTotal.Size = new System.Drawing.Size(747, 21);
            this.tTotal.TabIndex = 5;
            this.tTotal.TableModel = this.tmTotal;
            this.tTotal.Text = "table2";
            // 
            // cmStatistics
            // 
            this.cmStatistics.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcTime,
            this.tcDuration});
            // 
            // tcTime
            // 
            this.tcTime.Editable = false;
            this.tcTime.Sortable = false;
            this.tcTime.Text = "Time";
            this.tcTime.Width = 200;
            // 
            // tcDuration
            // 
            this.tcDuration.Editable = false;
            this.tcDuration.Sortable = false;
            this.tcDuration.Text = "Call Usage (sec)";
            this.tcDuration.Width = 500;
            // 
            // tmTotal
            // 
            this.tmTotal.RowHeight = 19;
            cell1.BackColor = System.Drawing.SystemColors.Control;
            cellStyle1.BackColor = System.Drawing.SystemColors.Control;
            cellStyle1.Font = null;
            cellStyle1.ForeColor = System.Drawing.Color.Empty;
            cellStyle1.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle1.WordWrap = false;
            cell1.CellStyle = cellStyle1;
            cell1.Editable = false;
            cell1.Text = "Total";
            cell1.WordWrap = false;
            cellStyle2.BackColor = System.Drawing.Color.Empty;
            cellStyle2.Font = null;
            cellStyle2.ForeColor = System.Drawing.Color.Empty;
            cellStyle2.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle2.WordWrap = false;
            cell2.CellStyle = cellStyle2;
            cell2.Editable = false;
            cell2.WordWrap = false;
            row1.Cells.AddRange(new XPTable.Models.Cell[] {
            cell1,
            cell2});
            row1.ChildIndex = 0;
            row1.Editable = false;
            row1.ExpandSubRows = true;
            row1.Height = 19;
            this.tmTotal.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
            // 
            // lbDateTime
            // 
            this.lbDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDateTime.BackColor = System.Drawing.Color.Transparent;
            this.lbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDateTime.Location = new System.Drawing.Point(67, 8);
            this.lbDateTime.Name = "lbDateTime";
            this.lbDateTime.Size = new System.Drawing.Size(641, 27);
            this.lbDateTime.TabIndex = 4;
            this.lbDateTime.Text = "2007-05-16";
            this.lbDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tStatistics
            // 
            this.tStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tStatistics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tStatistics.ColumnModel = this.cmStatistics;
            this.tStatistics.DataMember = null;
            this.tStatistics.DataSourceColumnBinder = dataSourceColumnBinder2;
            this.tStatistics.FullRowSelect = true;
            this.tStatistics.GridLines = XPTable.Models.GridLines.Both;
            this.tStatistics.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tStatistics.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tStatistics.Location = new System.Drawing.Point(10, 41);
            this.tStatistics.Name = "tStatistics";
            this.tStatistics.NoItemsText = "";
            this.tStatistics.Size = new System.Drawing.Size(747, 153);
            this.tStatistics.TabIndex = 0;
            this.tStatistics.TableModel = this.tmStatistics;
            this.tStatistics.Text = "table1";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 302);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(768, 3);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // CallUsageStatisticsFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 538);
            this.Controls.Add(this.pnlStatistics);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CallUsageStatisticsFrm";
            this.Shown += new System.EventHandler(this.CallUsageStatisticsFrm_Shown);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbTarget.ResumeLayout(false);
            this.gbTarget.PerformLayout();
            this.gbViewMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.pnlStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tStatistics)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void initComponent()
        {
            this.Text = "Call Usage Statistics";
            // Overrides the scaling base the designer set through AutoScaleDimensions.
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);

            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CallUsageStatisticsFrm_FormClosed);
            // The server node text must contain '('. LastIndexOf returns -1 otherwise, and
            // Substring would throw.
            this.Text += " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
        }

        private void CallUsageStatisticsFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Item ids 0 and 1 select daily and monthly mode in Execute and InitTableData.
        /// </summary>
        private void initCombo()
        {
            // Clearing first keeps a repeated call from adding the two modes twice. Execute,
            // InitTableData and the Prev/Next buttons compare the selected ListObject's GetId with
            // Common.VM_DAILY and VM_MONTHLY.
            cbMode.Items.Clear();
            cbMode.Items.Add(new ListObject(Common.VM_DAILY, "Daily"));
            cbMode.Items.Add(new ListObject(Common.VM_MONTHLY, "Monthly"));
            cbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// The From box is handed to the selection dialog by ref, and the dialog sets its text. In
        /// location mode the box's Tag becomes the calling-side location id after the dialog
        /// closes; a null Tag keeps the previous id. In device mode the dialog works on
        /// m_oFromTerminalId directly.
        /// </summary>
        private void tbFrom_Click(object sender, EventArgs e)
        {
            if (this.rbLocation.Checked)
            {
                prop.LocationSelectFrm frm = new prop.LocationSelectFrm(ref this.tbFrom, m_oServerNode);
                frm.ShowDialog(this);
                if (this.tbFrom.Tag != null)
                {
                    m_sFromLocationId = this.tbFrom.Tag.ToString();
                }
            }
            else if (this.rbDevice.Checked)
            {
                prop.DeviceSelectFrm frm = new prop.DeviceSelectFrm(ref this.tbFrom, ref m_oFromTerminalId, m_oServerNode);
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Mirror of tbFrom_Click for the called side, filling m_sToLocationId or m_oToTerminalId.
        /// </summary>
        private void tpTo_Click(object sender, EventArgs e)
        {
            if (this.rbLocation.Checked)
            {
                prop.LocationSelectFrm frm = new prop.LocationSelectFrm(ref this.tbTo, m_oServerNode);
                frm.ShowDialog(this);
                if (this.tbTo.Tag != null)
                {
                    m_sToLocationId = this.tbTo.Tag.ToString();
                }
            }
            else if (this.rbDevice.Checked)
            {
                prop.DeviceSelectFrm frm = new prop.DeviceSelectFrm(ref this.tbTo, ref m_oToTerminalId, m_oServerNode);
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Rebuilds the table with a "0" duration in every row, so slots with no calls still show
        /// zero. Mode 0 gives 24 hour rows and mode 1 gives 31 day rows.
        /// </summary>
        private void InitTableData(int nType)
        {
            // Rows from the previous mode are removed first, so switching from monthly (31 rows)
            // to daily leaves exactly 24.
            this.tStatistics.TableModel.Rows.Clear();

            if (nType == Common.VM_DAILY)
            {
                for (int i = 0; i < 24; i++)
                {
                    // Hour labels are not zero-padded, for example "7:00". They also become the
                    // chart's X-axis labels.
                    string[] arr = { i + ":00", "0" };
                    Row r = new Row(arr);
                    this.tStatistics.TableModel.Rows.Add(r);
                }
            }
            else
            {
                for (int i = 0; i < 31; i++)
                {
                    // Always 31 rows whatever the month's length. In a 30-day month, row 31 stays
                    // "0" because the query filters on call_month.
                    string[] arr = { (i + 1).ToString(), "0" };
                    Row r = new Row(arr);
                    this.tStatistics.TableModel.Rows.Add(r);
                }
            }
        }

        /// <summary>
        /// Entry point for the Statistics, Prev and Next buttons and for the first display. Every
        /// call builds a new worker thread and a new progress dialog.
        /// </summary>
        public void LoadStatistics(DateTime oDateTime)
        {
            // Loading goes ahead for SQLite, or for Postgres only when a database manager exists.
            // Otherwise the user can reconnect, or the window closes.
            if (Common.DBt != DatabaseType.dtPostgres || Common.DM != null)
            {
                m_bSearching = true;
                this.oDateTime = oDateTime;
                // The dialog's handle exists before the worker starts, so the worker's close request
                // waits in its queue until ShowDialog runs.
                m_oProgress = new LoadingProgressDlg();
                IntPtr hProgress = m_oProgress.Handle;
                // Execute runs on a background thread so the modal progress dialog below can be
                // shown. Execute's finally block closes that dialog and resets m_bSearching.
                Thread t = new Thread(new ThreadStart(Execute));
                // A background thread does not keep the process alive if the window and
                // application close while a query is still running.
                t.IsBackground = true;
                t.Name = "Call Usage Statistics Execute";
                t.Start();

                // If Execute has already finished and cleared the flag, no dialog is opened.
                if (m_bSearching)
                {
                    m_oProgress.ShowDialog(this);
                }
            }
            else
            {
                DialogResult result = MessageBox.Show(this, "Database server '" + Common.DB_HOST + ":" + Common.DB_PORT + "' is down or unavailable. Reconnect database server?", "Reconnect", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                {
                    // After reinitialising, no load is started here. The user has to ask again,
                    // and the next call re-checks Common.DM.
                    Common.InitDB();
                }
                else
                {
                    this.Close();
                }
            }
        }

        private void ClearChart()
        {
            try
            {
                // Failures while resetting the chart are only logged, so a refresh still goes on.
                chart.Data.Points = 0;
                chart.AxisY.ResetScale();
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Worker-thread body. The reader is typed as object because it is an Npgsql or SQLite
        /// reader depending on Common.DBt, and the finally block casts it back the same way to
        /// close it.
        /// </summary>
        private void Execute()
        {
            ListObject oObj = null;
            OnWindowThread(delegate
            {
            oObj = (ListObject)cbMode.SelectedItem;

            // Point count goes to zero and the Y scale is reset, so an aborted load leaves an
            // empty chart instead of the previous data.
            ClearChart();
            // Scrolling stays off while rows are rebuilt and refilled. It is turned back on
            // through the update-ended event.
            tStatistics.Scrollable = false;

            InitTableData(oObj.GetId());
            });

            // Added up inside the final UI delegate from the table cells, not from the reader.
            double dTotal = 0;

            // Holds a Postgres extract field name or a SQLite strftime format, depending on the
            // database type. It is spliced into the SELECT below.
            string strHour = "";
            string strHourWhere = "";
            string strSQL = "";

            string strTmpSQL = "";
            
            object reader = null;
            try
            {
            // Only the SQLite store is filled from the call manager's logs before each query.
            // Postgres already holds the rows.
            if (Common.DBt == DatabaseType.dtSQLite)
            {
                ArrayList oFilenames = new ArrayList();
                if (oObj.GetId() == Common.VM_DAILY)
                {
                    // One log file per day, named by date in the cdr-yyyyMMdd.log form.
                    oFilenames.Add("cdr-" + oDateTime.ToString("yyyyMMdd") + ".log");
                }
                else if (oObj.GetId() == Common.VM_MONTHLY)
                {
                    // Starting at day 1 and adding days means that, for a month with fewer than 31
                    // days, the last names belong to the following month. Those files are loaded
                    // too but fall outside the call_month filter.
                    DateTime dtt = new DateTime(oDateTime.Year, oDateTime.Month, 1);
                    // Always produces 31 file names for consecutive days, starting at the 1st of
                    // the selected month.
                    for (int mm = 0; mm < 31; mm++)
                    {
                        if (mm > 0)
                        {
                            dtt = dtt.AddDays(1);
                        }
                        oFilenames.Add("cdr-" + dtt.ToString("yyyyMMdd") + ".log");
                    }
                }

                // The download returns the local paths of the files it fetched. Days for which the
                // call manager has no log are left out rather than failing the load.
                ArrayList newList = Common.CDR.downloadCdrFiles((string[])oFilenames.ToArray(typeof(string)), m_oServerNode);
                // Only files actually returned by the download are inserted into the local SQLite
                // store. An empty result skips the insert.
                if (newList.Count > 0)
                {
                    // insertCDR deletes each file's day for this node before inserting, so
                    // reloading the same day does not double the totals.
                    Common.CDR.insertCDR(newList);
                }
            }

            if (oObj.GetId() == Common.VM_DAILY)
            {
                if (Common.DBt == DatabaseType.dtPostgres)
                {
                    // extract(hour ...) yields 0..23, which maps straight to the 24 daily rows.
                    strHour = "hour";
                }
                else
                {
                    // strftime '%H' yields two-digit text from "00" to "23".
                    strHour = "%H";
                }
                strHourWhere = " where " + 
                    "call_year=" + oDateTime.Year + 
                    " and call_month=" + oDateTime.Month + 
                    " and call_day=" + oDateTime.Day;
            }
            else
            {
                if (Common.DBt == DatabaseType.dtPostgres)
                {
                    // extract(day ...) yields 1..31, which is shifted down to row indexes later.
                    strHour = "day";
                } 
                else
                {
                    // strftime '%d' yields the two-digit day of month, "01" to "31".
                    strHour = "%d";
                }
                strHourWhere = " where " + 
                    "call_year=" + oDateTime.Year + 
                    " and call_month=" + oDateTime.Month;
            }
            if (Common.DBt == DatabaseType.dtPostgres)
            {
                // Every variant groups and orders by the alias hour_domain, and the readers below
                // fetch the columns hour_domain and total by name.
                strTmpSQL = "SELECT extract(" + strHour + " from call_datetime) as hour_domain, sum(call_duration) as total ";
            }
            else if (Common.DBt == DatabaseType.dtSQLite)
            {
                strTmpSQL = "SELECT strftime('" + strHour + "', call_datetime) as hour_domain, sum(call_duration) as total ";
            }
            // Every query is limited to the current server's host. Apostrophes are doubled so the
            // host can sit inside a quoted SQL literal, and a null host becomes an empty string.
            strHourWhere += " and node_ip='" + ((m_oServerNode.DS as DServer).CM.Host ?? "").Replace("'", "''") + "'";
            // Base query without a category filter. It stays in force whenever the chosen category
            // has <ALL> on both sides.
            strSQL = strTmpSQL + " from \"T_Call_Info\" " + strHourWhere + " group by hour_domain  order by hour_domain asc ";
            if (this.rbLocation.Checked)
            {
                // A location id of "0" (or below) means "<ALL>" for that side. When both sides are
                // <ALL>, the base query built above is kept without any location filter. Both ids
                // must parse as integers.
                if (System.Int32.Parse(m_sFromLocationId) > 0 && System.Int32.Parse(m_sToLocationId) > 0)
                {
                    // The Int32.Parse calls in the conditions run before the ids are spliced in as
                    // text. Non-numeric text therefore throws and ends up in the catch below
                    // rather than in the SQL.
                    strSQL = strTmpSQL + " from \"T_Call_Info\" " + strHourWhere + " and " +
                        "calling_loc_id = " + m_sFromLocationId + " and " +
                        "called_loc_id=" + m_sToLocationId + " group by hour_domain  order by hour_domain asc ";
                }
                else if (System.Int32.Parse(m_sFromLocationId) <= 0 && System.Int32.Parse(m_sToLocationId) > 0)
                {
                    // Only the To side is set: filter on called_loc_id alone.
                    strSQL = strTmpSQL + " from \"T_Call_Info\" " + strHourWhere + " and " +
                        "called_loc_id = " + m_sToLocationId + " group by hour_domain  order by hour_domain asc ";
                }
                else if (System.Int32.Parse(m_sFromLocationId) > 0 && System.Int32.Parse(m_sToLocationId) <= 0)
                {
                    // Only the From side is set: filter on calling_loc_id alone.
                    strSQL = strTmpSQL + " from \"T_Call_Info\" " + strHourWhere + " and " +
                        "calling_loc_id = " + m_sFromLocationId + " group by hour_domain  order by hour_domain asc ";
                }
            }
            else if (this.rbDevice.Checked)
            {
                StringBuilder sbFromWhereIn = new StringBuilder();
                StringBuilder sbToWhereIn = new StringBuilder();

                // Within one side the terminal ids are joined with OR. The From and To groups are
                // then joined to each other with AND. A side is appended only when its list is
                // non-empty, which keeps "()" out of the SQL.
                sbFromWhereIn.Append(" and ").Append("(");
                for (int i = 0; i < m_oFromTerminalId.Count; i++)
                {
                    if (i > 0) sbFromWhereIn.Append(" or ");
                    // For example, ids 3 and 7 give " and (calling_terminal_id=3 or
                    // calling_terminal_id=7)". Each id is written with ToString.
                    sbFromWhereIn.Append("calling_terminal_id=").Append(m_oFromTerminalId[i].ToString());
                }
                sbFromWhereIn.Append(")");

                sbToWhereIn.Append(" and ").Append("(");
                for (int i = 0; i < m_oToTerminalId.Count; i++)
                {
                    if (i > 0) sbToWhereIn.Append(" or ");
                    sbToWhereIn.Append("called_terminal_id=").Append(m_oToTerminalId[i].ToString());
                }
                sbToWhereIn.Append(")");

                // When both terminal lists are empty, none of these branches apply and the
                // unfiltered base query stays in place.
                if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count > 0)
                {
                    // Both lists are non-empty, so a row must match one From id and one To id.
                    strSQL = strTmpSQL + " from \"T_Call_Info\" " + strHourWhere + sbFromWhereIn.ToString() + sbToWhereIn.ToString() + " group by hour_domain  order by hour_domain asc ";
                }
                else if (m_oFromTerminalId.Count == 0 && m_oToTerminalId.Count > 0)
                {
                    strSQL = strTmpSQL + " from \"T_Call_Info\" " + strHourWhere + sbToWhereIn.ToString() + " group by hour_domain  order by hour_domain asc ";
                }
                else if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count == 0)
                {
                    strSQL = strTmpSQL + " from \"T_Call_Info\" " + strHourWhere + sbFromWhereIn.ToString() + " group by hour_domain  order by hour_domain asc ";
                }
            }
            // The wait cursor is set before the query runs and restored in the finally block, on
            // success or failure.
            OnWindowThread(delegate { Cursor = Cursors.WaitCursor; });

                // The reader is opened on the worker but read inside a UI delegate. The worker
                // waits in Invoke until every row has been copied into the table.
                if (Common.DBt == DatabaseType.dtPostgres)
                {
                    reader = Common.DM.ExecuteReader(strSQL);
                    OnWindowThread(delegate
                    {
                    while (((NpgsqlDataReader)reader).Read())
                    {
                        int hour = int.Parse(((NpgsqlDataReader)reader)["hour_domain"].ToString());
                        // In monthly mode the database returns day 1..31, and row index 0..30
                        // holds days 1..31. For example, day 5 maps to row 4. Hour values 0..23
                        // map directly to rows.
                        if (oObj.GetId() == Common.VM_MONTHLY && hour > 0) hour--;
                        Row row = tStatistics.TableModel.Rows[hour];
                        if(row != null)
                        {
                            row.Cells[1].Text = ((NpgsqlDataReader)reader)["total"].ToString();
                        }
                    }
                    });
                }
                else if (Common.DBt == DatabaseType.dtSQLite)
                {
                    // Common.CDR.ExecuteReader leaves closing to the caller, which the finally
                    // block does.
                    reader = Common.CDR.ExecuteReader(strSQL);
                    OnWindowThread(delegate
                    {
                    while (((SQLiteDataReader)reader).Read())
                    {
                        // SQLite strftime returns zero-padded text such as "07", which int.Parse
                        // reads as 7. Postgres extract returns a number, so both paths end up with
                        // the same integer.
                        int hour = int.Parse(((SQLiteDataReader)reader)["hour_domain"].ToString());
                        if (oObj.GetId() == Common.VM_MONTHLY && hour > 0) hour--;
                        Row row = tStatistics.TableModel.Rows[hour];
                        if (row != null)
                        {
                            row.Cells[1].Text = ((SQLiteDataReader)reader)["total"].ToString();
                        }
                    }
                    });
                }

                // Chart, total, labels and saved names are all refreshed in one UI-thread pass
                // over the table rows.
                OnWindowThread(delegate
                {
                int idx = 0;
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    Row row = tStatistics.TableModel.Rows[i];
                    int value = 0;
                    // A cell left empty counts as 0 in both the chart and the total.
                    if (row.Cells[1].Text.CompareTo("") != 0)
                    {
                        value = int.Parse(row.Cells[1].Text);
                    }
                    // Chart point idx mirrors table row idx. For example, row 4 in monthly mode is
                    // day 5.
                    chart.Data.Y[0, idx] = value;
                    // Each X label repeats the row's Time cell, so daily points read "0:00" to
                    // "23:00" and monthly points read "1" to "31".
                    chart.AxisX.Labels[idx] = row.Cells[0].Text;
                    dTotal += value;
                    idx++;
                }
                // The total is the sum of all row values. For example, rows of 120 and 30 seconds
                // give a total of 150.
                this.tTotal.TableModel.Rows[0].Cells[1].Text = dTotal.ToString();
                // The title uses the live box texts, which are the filters this load ran with.
                chart.Titles[0].Text = "Call Usage Statistics  " + this.tbFrom.Text + " to " + this.tbTo.Text;

                // The point count is set after the data is filled so that all rows appear.
                // ClearChart had set it to 0.
                chart.Data.Points = idx;

                if (oObj.GetId() == Common.VM_DAILY)
                {
                    tcTime.Text = "Hour";
                    chart.AxisX.Title.Text = "Hour";
                    // The label shows the picker's yyyy-MM-dd text in daily mode and only year and
                    // month in monthly mode. The report's DateTime line copies this label.
                    lbDateTime.Text = this.dtpDate.Text;
                }
                else
                {
                    tcTime.Text = "Day";
                    chart.AxisX.Title.Text = "Day";
                    lbDateTime.Text = this.dtpDate.Value.ToString("yyyy-MM");
                }

                // Names are saved only after a successful load, so the report shows the filters
                // that match the displayed data.
                m_sFromName = this.tbFrom.Text;
                m_sToName = this.tbTo.Text;
                });
            }
            catch (Exception e)
            {
                // The failing SQL is logged with the exception, and the user sees only the
                // message. Both the query and the read share this handler.
                Debug.println(e.ToString() + "\r\n" + strSQL);
                OnWindowThread(delegate { MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop); });
            }
            finally
            {
                // The reader was typed by Common.DBt when it was opened, so the same test picks
                // the right cast to close it.
                if (reader != null)
                {
                    if (Common.DBt == DatabaseType.dtPostgres)
                    {
                        ((NpgsqlDataReader)reader).Close();
                    }
                    else
                    {
                        ((SQLiteDataReader)reader).Close();
                    }
                }

                // Always invoked, even after a failed query. This lets the table scroll again
                // after Execute turned scrolling off.
                this.m_oUpdateEndedHandler();

                // Runs after the update-ended handler, and again through Invoke, because the
                // worker cannot touch the form's cursor directly.
                OnWindowThread(delegate { this.Cursor = Cursors.Default; });

                if (m_oProgress != null)
                {
                    // Close is posted to the thread that owns the dialog. The flag is cleared
                    // after the post, so LoadStatistics either sees it cleared and skips
                    // ShowDialog, or shows the dialog and the queued close then ends it.
                    m_oProgress.BeginInvoke(new MethodInvoker(m_oProgress.Close));
                    m_bSearching = false;
                }
            }
        }

        private void btnStatistics_Click(object sender, EventArgs e)
        {
            LoadStatistics(dtpDate.Value);
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            // generationReport writes the HTML file and returns its path. The viewer is opened
            // modeless, owned by this window.
            try
            {
                StatisticsReportViewer report = new StatisticsReportViewer(generationReport());
                report.Show(this);
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            ListObject oObj = (ListObject)cbMode.SelectedItem;
            if (oObj.GetId() == Common.VM_DAILY)
            {
                // Daily mode steps one day back. Monthly mode steps one calendar month back, and
                // AddMonths clamps the day, so Mar 31 becomes Feb 28 or 29.
                dtpDate.Value = dtpDate.Value.Subtract(TimeSpan.FromDays(1));
            }
            else
            {
                dtpDate.Value = dtpDate.Value.AddMonths(-1);
            }
            // Each step triggers a full reload for the new date, including a fresh log download on
            // SQLite.
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// Mirror of Prev: one day forward, or one calendar month forward with AddMonths clamping
        /// the day. For example, the 31st becomes the 30th in a 30-day month.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            ListObject oObj = (ListObject)cbMode.SelectedItem;
            if (oObj.GetId() == Common.VM_DAILY)
            {
                dtpDate.Value = dtpDate.Value.AddDays(1);
            }
            else
            {
                dtpDate.Value = dtpDate.Value.AddMonths(1);
            }
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// Builds the report from what is on screen: the chart image, the date label, the saved
        /// From/To names, the table rows and the total. Running it before any load therefore
        /// reports the initial empty state.
        /// </summary>
        private string generationReport()
        {
            // The window is switched to normal state at width 655 so the exported chart bitmap
            // fits the 645-pixel report table. The old state and width are restored right after
            // the export.
            FormWindowState foreWindowState = this.WindowState;
            this.WindowState = FormWindowState.Normal;
            int foreWidth = this.Width;
            this.Width = 655;
            if (!Directory.Exists(Common.REPORT_FOLDER))
            {
                Directory.CreateDirectory(Common.REPORT_FOLDER);
            }
            // The chart image is written into REPORT_FOLDER. The HTML refers to it by the relative
            // name chart.bmp.
            chart.Export(FileFormat.Bitmap, Path.Combine(Common.REPORT_FOLDER, "chart.bmp"));
            this.WindowState = foreWindowState;
            this.Width = foreWidth;

            StreamWriter sw = null;
            try
            {
                // append is false, so each report overwrites the previous HTML file at the same
                // fixed path.
                sw = new StreamWriter(Common.REPORT_HTML_FILENAME, false);
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");
                sw.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> ");
                sw.WriteLine("<title>Call Usage Statistics Report</title>");
                sw.WriteLine("</head>");
                sw.WriteLine("<body>");
                sw.WriteLine("<table border=\"0\" width=\"645\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td width=\"66%\" colspan=\"2\"><font face=\"Arial\" size=\"4\"><b>Call Usage " );
                sw.WriteLine("		Statistics Report</b></font></td>");
                sw.WriteLine("		<td width=\"33%\">");
                // The logo is written as an absolute path, while the chart uses a relative name
                // resolved next to the HTML file.
                sw.WriteLine("		<img border=\"0\" src=\"" + Common.AbsolutePath(Common.REPORT_LOGO_FILENAME) + "\" align=\"right\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"27\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">DateTime</font></b></td>");
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + lbDateTime.Text + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">From</font></b></td>");
                // Device and location names pass through RemoveTag before they go into the HTML.
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + Common.RemoveTag(m_sFromName) + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">To</font></b></td>");
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + Common.RemoveTag(m_sToName) + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"18\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td colspan=\"3\">");
                sw.WriteLine("		<img border=\"0\" src=\"chart.bmp\" ></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"19\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"43\" colspan=\"3\">");
                sw.WriteLine("		<table border=\"1\" width=\"100%\" bordercolorlight=\"#808080\" cellspacing=\"0\" cellpadding=\"2\" style=\"border-collapse: collapse\">");
                sw.WriteLine("			<tr>");
                sw.WriteLine("				<td width=\"154\" bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\">");
                // The first header follows the current mode, "Hour" or "Day", as set by the last
                // load.
                sw.WriteLine("				<font face=\"Arial\" style=\"font-size: 9pt\" color=\"#FFFFFF\">" + tcTime.Text + "</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\">");
                sw.WriteLine("				<font face=\"Arial\" style=\"font-size: 9pt\" color=\"#FFFFFF\">Call Usage (second)</font></td>");
                sw.WriteLine("			</tr>");
                // One HTML row per table row: 24 in daily mode and 31 in monthly mode, with the
                // same texts as the on-screen cells.
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    Row row = tStatistics.TableModel.Rows[i];
                    sw.WriteLine("			<tr>");
                    sw.WriteLine("				<td width=\"154\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[0].Text + "</font></td>");
                    sw.WriteLine("				<td><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[1].Text + "</font></td>");
                    sw.WriteLine("			</tr>");
                }
                sw.WriteLine("			<tr>");
                sw.WriteLine("				<td width=\"154\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">Total</font></td>");
                sw.WriteLine("				<td bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[1].Text + "</font></td>");
                sw.WriteLine("			</tr>");
                sw.WriteLine("		</table>");
                sw.WriteLine("		</td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td colspan=\"3\" height=\"31\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td colspan=\"3\" height=\"28\">");
                // DateTime.Now.ToString uses the current culture's format, so the stamp's layout
                // follows the machine's settings.
                sw.WriteLine("      <p align=\"right\"><font face=\"Arial\" size=\"2\">Print Time : " + DateTime.Now.ToString() + "</font></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("</table>");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                if (sw != null)
                {
                    // The writer is closed in finally, so the file handle is released even when a
                    // write fails midway.
                    sw.Close();
                    sw.Dispose();
                }
            }

            // The file name is returned even if writing failed, because errors are only logged and
            // shown here.
            return Common.REPORT_HTML_FILENAME;
        }

        /// <summary>
        /// Switching category resets both sides to &lt;ALL&gt;. Location ids and terminal lists are
        /// never mixed between the two modes.
        /// </summary>
        private void rbLocation_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons are wired to this handler, so one switch fires it twice: once for
            // the button being unchecked and once for the one being checked. It branches only on
            // rbLocation.Checked, so both calls perform the same reset.
            if (this.rbLocation.Checked)
            {
                this.gbTarget.Text = "Location";
                m_sFromLocationId = "0";
                m_sToLocationId = "0";
                this.tbFrom.Text = "<ALL>";
                this.tbTo.Text = "<ALL>";
            }
            else
            {
                this.gbTarget.Text = "Device";
                m_oFromTerminalId.Clear();
                m_oToTerminalId.Clear();
                this.tbFrom.Text = "<ALL>";
                this.tbTo.Text = "<ALL>";
            }
        }

        /// <summary>
        /// Fires once, after the constructors (including the preset overloads) have set the
        /// filters, so the first load already uses them.
        /// </summary>
        private void CallUsageStatisticsFrm_Shown(object sender, EventArgs e)
        {
            // The first load always uses the current date. dtpDate is set to now in the
            // constructor as well.
            LoadStatistics(DateTime.Now);
        }
    }
}
