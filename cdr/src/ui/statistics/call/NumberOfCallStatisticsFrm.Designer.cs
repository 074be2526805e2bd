namespace cdr.ui.statistics.call
{
    partial class NumberOfCallStatisticsFrm 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder2 = new XPTable.Models.DataSourceColumnBinder();
            XPTable.Models.Row row1 = new XPTable.Models.Row();
            XPTable.Models.Cell cell1 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle1 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell2 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle2 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell3 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle3 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell4 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle4 = new XPTable.Models.CellStyle();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            ChartFX.WinForms.SeriesAttributes seriesAttributes3 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes4 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.TitleDockable titleDockable1 = new ChartFX.WinForms.TitleDockable();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberOfCallStatisticsFrm));
            this.tcTime = new XPTable.Models.TextColumn();
            this.pnlStatistics = new System.Windows.Forms.Panel();
            this.btnNext = new weltedex.share.CImgButton();
            this.lbDateTime = new System.Windows.Forms.Label();
            this.btnPrev = new weltedex.share.CImgButton();
            this.tTotal = new weltedex.share.control.CTable();
            this.cmStatistics = new XPTable.Models.ColumnModel();
            this.tcNumberOfCall = new XPTable.Models.TextColumn();
            this.tcCompletionCall = new XPTable.Models.TextColumn();
            this.tcInCompletionCall = new XPTable.Models.TextColumn();
            this.tmTotal = new XPTable.Models.TableModel();
            this.tStatistics = new weltedex.share.control.CTable();
            this.tmStatistics = new XPTable.Models.TableModel();
            this.chart = new ChartFX.WinForms.Chart();
            this.gbTarget = new System.Windows.Forms.GroupBox();
            this.tbTo = new weltedex.share.control.CTextBox();
            this.tbFrom = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnReport = new weltedex.share.CImgButton();
            this.btnStatistics = new weltedex.share.CImgButton();
            this.gbCategory = new System.Windows.Forms.GroupBox();
            this.rbDevice = new weltedex.share.control.CRadioButton();
            this.rbLocation = new weltedex.share.control.CRadioButton();
            this.gbViewMode = new System.Windows.Forms.GroupBox();
            this.dtpDate = new weltedex.share.control.CDateTimePicker();
            this.cbMode = new weltedex.share.control.CComboBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.gbTarget.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.gbCategory.SuspendLayout();
            this.gbViewMode.SuspendLayout();
            this.SuspendLayout();
            //
            // tcTime
            //
            this.tcTime.Editable = false;
            this.tcTime.Sortable = false;
            this.tcTime.Text = "Time";
            this.tcTime.Width = 150;
            //
            // pnlStatistics
            //
            this.pnlStatistics.Controls.Add(this.btnNext);
            this.pnlStatistics.Controls.Add(this.lbDateTime);
            this.pnlStatistics.Controls.Add(this.btnPrev);
            this.pnlStatistics.Controls.Add(this.tTotal);
            this.pnlStatistics.Controls.Add(this.tStatistics);
            this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatistics.Location = new System.Drawing.Point(0, 305);
            this.pnlStatistics.Name = "pnlStatistics";
            this.pnlStatistics.Size = new System.Drawing.Size(806, 252);
            this.pnlStatistics.TabIndex = 5;
            //
            // btnNext
            //
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.ClickImage = global::cdr.Properties.Resources.우_click;
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.HoverImage = global::cdr.Properties.Resources.우_hover;
            this.btnNext.Location = new System.Drawing.Point(738, 9);
            this.btnNext.Name = "btnNext";
            this.btnNext.NormalImage = global::cdr.Properties.Resources.우_normal;
            this.btnNext.Size = new System.Drawing.Size(57, 27);
            this.btnNext.TabIndex = 12;
            this.btnNext.ToolTipText = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            //
            // lbDateTime
            //
            this.lbDateTime.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDateTime.BackColor = System.Drawing.Color.Transparent;
            this.lbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lbDateTime.Location = new System.Drawing.Point(73, 10);
            this.lbDateTime.Name = "lbDateTime";
            this.lbDateTime.Size = new System.Drawing.Size(667, 27);
            this.lbDateTime.TabIndex = 13;
            this.lbDateTime.Text = "2007-05-16";
            this.lbDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // btnPrev
            //
            this.btnPrev.ClickImage = global::cdr.Properties.Resources.좌_click;
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.HoverImage = global::cdr.Properties.Resources.좌_hover;
            this.btnPrev.Location = new System.Drawing.Point(10, 8);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.NormalImage = global::cdr.Properties.Resources.좌_normal;
            this.btnPrev.Size = new System.Drawing.Size(57, 27);
            this.btnPrev.TabIndex = 11;
            this.btnPrev.ToolTipText = "Previous";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            //
            // tTotal
            //
            this.tTotal.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tTotal.BorderColor = System.Drawing.Color.Black;
            this.tTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tTotal.ColumnModel = this.cmStatistics;
            this.tTotal.DataMember = null;
            this.tTotal.DataSourceColumnBinder = dataSourceColumnBinder2;
            this.tTotal.GridLines = XPTable.Models.GridLines.Both;
            this.tTotal.GridLineStyle = XPTable.Models.GridLineStyle.Solid;
            this.tTotal.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (129)));
            this.tTotal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.tTotal.Location = new System.Drawing.Point(10, 219);
            this.tTotal.Name = "tTotal";
            this.tTotal.NoItemsText = "";
            this.tTotal.Scrollable = false;
            this.tTotal.SelectionBackColor = System.Drawing.Color.Gainsboro;
            this.tTotal.SelectionForeColor = System.Drawing.Color.Black;
            this.tTotal.Size = new System.Drawing.Size(785, 21);
            this.tTotal.TabIndex = 5;
            this.tTotal.TableModel = this.tmTotal;
            this.tTotal.Text = "table2";
            this.tTotal.UnfocusedBorderColor = System.Drawing.Color.Black;
            //
            // cmStatistics
            //
            this.cmStatistics.Columns.AddRange(new XPTable.Models.Column[] {
                                                    this.tcTime,
                                                    this.tcNumberOfCall,
                                                    this.tcCompletionCall,
                                                    this.tcInCompletionCall});
            //
            // tcNumberOfCall
            //
            this.tcNumberOfCall.Editable = false;
            this.tcNumberOfCall.Sortable = false;
            this.tcNumberOfCall.Text = "Number of Call";
            this.tcNumberOfCall.Width = 180;
            //
            // tcCompletionCall
            //
            this.tcCompletionCall.Editable = false;
            this.tcCompletionCall.Sortable = false;
            this.tcCompletionCall.Text = "Completion Call";
            this.tcCompletionCall.Width = 180;
            //
            // tcInCompletionCall
            //
            this.tcInCompletionCall.Editable = false;
            this.tcInCompletionCall.Sortable = false;
            this.tcInCompletionCall.Text = "InCompletion Call";
            this.tcInCompletionCall.Width = 180;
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
            cellStyle3.BackColor = System.Drawing.Color.Empty;
            cellStyle3.Font = null;
            cellStyle3.ForeColor = System.Drawing.Color.Empty;
            cellStyle3.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle3.WordWrap = false;
            cell3.CellStyle = cellStyle3;
            cell3.WordWrap = false;
            cellStyle4.BackColor = System.Drawing.Color.Empty;
            cellStyle4.Font = null;
            cellStyle4.ForeColor = System.Drawing.Color.Empty;
            cellStyle4.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle4.WordWrap = false;
            cell4.CellStyle = cellStyle4;
            cell4.WordWrap = false;
            row1.Cells.AddRange(new XPTable.Models.Cell[] {
                                    cell1,
                                    cell2,
                                    cell3,
                                    cell4});
            row1.ChildIndex = 0;
            row1.Editable = false;
            row1.ExpandSubRows = true;
            row1.Height = 19;
            this.tmTotal.Rows.AddRange(new XPTable.Models.Row[] {
                                           row1});
            //
            // tStatistics
            //
            this.tStatistics.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tStatistics.BorderColor = System.Drawing.Color.Black;
            this.tStatistics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tStatistics.ColumnModel = this.cmStatistics;
            this.tStatistics.DataMember = null;
            this.tStatistics.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tStatistics.FullRowSelect = true;
            this.tStatistics.GridLines = XPTable.Models.GridLines.Both;
            this.tStatistics.GridLineStyle = XPTable.Models.GridLineStyle.Solid;
            this.tStatistics.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.tStatistics.Location = new System.Drawing.Point(10, 41);
            this.tStatistics.Name = "tStatistics";
            this.tStatistics.NoItemsText = "";
            this.tStatistics.Size = new System.Drawing.Size(785, 172);
            this.tStatistics.TabIndex = 0;
            this.tStatistics.TableModel = this.tmStatistics;
            this.tStatistics.Text = "table1";
            this.tStatistics.UnfocusedBorderColor = System.Drawing.Color.Black;
            //
            // chart
            //
            this.chart.AllSeries.Gallery = ChartFX.WinForms.Gallery.Bar;
            this.chart.AxisX.LabelsFormat.CustomFormat = "0";
            this.chart.AxisX.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Number;
            this.chart.AxisX.Max = ((double)(1));
            this.chart.AxisX.Min = ((double)(1));
            this.chart.AxisX.Title.Text = "daily";
            this.chart.AxisY.Title.Text = "Number of Call";
            this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.Etched, System.Drawing.Color.FromArgb(((int) (((byte) (109)))), ((int) (((byte) (125)))), ((int) (((byte) (138)))))
            );
            this.chart.Dock = System.Windows.Forms.DockStyle.Top;
            this.chart.Location = new System.Drawing.Point(0, 80);
            this.chart.Name = "chart";
            this.chart.Palette = "Nature.Adventure";
            this.chart.RandomData.Series = 2;
            seriesAttributes3.AlternateColor = System.Drawing.Color.SkyBlue;
            seriesAttributes3.Color = System.Drawing.Color.SkyBlue;
            seriesAttributes3.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes3.Stacked = true;
            seriesAttributes3.Text = "Completion Call";
            seriesAttributes4.AlternateColor = System.Drawing.Color.LightSalmon;
            seriesAttributes4.BarShape = ChartFX.WinForms.BarShape.Rectangle;
            seriesAttributes4.Color = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (128)))), ((int) (((byte) (0)))));
            seriesAttributes4.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes4.MarkerShape = ChartFX.WinForms.MarkerShape.IBar;
            seriesAttributes4.Pattern = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            seriesAttributes4.Stacked = true;
            seriesAttributes4.Text = "InCompletion Call";
            this.chart.Series.AddRange(new ChartFX.WinForms.SeriesAttributes[] {
                                           seriesAttributes3,
                                           seriesAttributes4});
            this.chart.Size = new System.Drawing.Size(806, 222);
            this.chart.TabIndex = 4;
            titleDockable1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            titleDockable1.Text = "Number of Call Statistics";
            this.chart.Titles.AddRange(new ChartFX.WinForms.TitleDockable[] {
                                           titleDockable1});
            this.chart.View3D.Depth = 40;
            this.chart.View3D.Enabled = true;
            //
            // gbTarget
            //
            this.gbTarget.Controls.Add(this.tbTo);
            this.gbTarget.Controls.Add(this.tbFrom);
            this.gbTarget.Controls.Add(this.label4);
            this.gbTarget.Controls.Add(this.label3);
            this.gbTarget.Location = new System.Drawing.Point(341, 7);
            this.gbTarget.Name = "gbTarget";
            this.gbTarget.Size = new System.Drawing.Size(216, 63);
            this.gbTarget.TabIndex = 3;
            this.gbTarget.TabStop = false;
            this.gbTarget.Text = "Location";
            //
            // tbTo
            //
            this.tbTo.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (224)))), ((int) (((byte) (224)))), ((int) (((byte) (224)))));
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
            this.tbFrom.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (224)))), ((int) (((byte) (224)))), ((int) (((byte) (224)))));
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
            // pnlTop
            //
            this.pnlTop.Controls.Add(this.btnReport);
            this.pnlTop.Controls.Add(this.btnStatistics);
            this.pnlTop.Controls.Add(this.gbCategory);
            this.pnlTop.Controls.Add(this.gbTarget);
            this.pnlTop.Controls.Add(this.gbViewMode);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(806, 80);
            this.pnlTop.TabIndex = 3;
            //
            // btnReport
            //
            this.btnReport.AutoSize = true;
            this.btnReport.ClickImage = global::cdr.Properties.Resources.Report_click;
            this.btnReport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReport.HoverImage = global::cdr.Properties.Resources.Report_hover;
            this.btnReport.Location = new System.Drawing.Point(638, 9);
            this.btnReport.Name = "btnReport";
            this.btnReport.NormalImage = global::cdr.Properties.Resources.Report_normal;
            this.btnReport.Size = new System.Drawing.Size(60, 65);
            this.btnReport.TabIndex = 12;
            this.btnReport.ToolTipText = "Report..";
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            //
            // btnStatistics
            //
            this.btnStatistics.AutoSize = true;
            this.btnStatistics.ClickImage = global::cdr.Properties.Resources.Statistic_click;
            this.btnStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStatistics.HoverImage = global::cdr.Properties.Resources.Statistic_hover;
            this.btnStatistics.Location = new System.Drawing.Point(572, 9);
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.NormalImage = global::cdr.Properties.Resources.Statistic_normal;
            this.btnStatistics.Size = new System.Drawing.Size(60, 65);
            this.btnStatistics.TabIndex = 11;
            this.btnStatistics.ToolTipText = "Statistics..";
            this.btnStatistics.Click += new System.EventHandler(this.btnStatistics_Click);
            //
            // gbCategory
            //
            this.gbCategory.Controls.Add(this.rbDevice);
            this.gbCategory.Controls.Add(this.rbLocation);
            this.gbCategory.Location = new System.Drawing.Point(215, 7);
            this.gbCategory.Name = "gbCategory";
            this.gbCategory.Size = new System.Drawing.Size(112, 63);
            this.gbCategory.TabIndex = 8;
            this.gbCategory.TabStop = false;
            this.gbCategory.Text = "Category";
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
            // gbViewMode
            //
            this.gbViewMode.Controls.Add(this.dtpDate);
            this.gbViewMode.Controls.Add(this.cbMode);
            this.gbViewMode.Location = new System.Drawing.Point(10, 7);
            this.gbViewMode.Name = "gbViewMode";
            this.gbViewMode.Size = new System.Drawing.Size(192, 63);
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
            this.dtpDate.Size = new System.Drawing.Size(78, 20);
            this.dtpDate.TabIndex = 1;
            this.dtpDate.Value = new System.DateTime(2008, 7, 1, 13, 16, 36, 540);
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
            // splitter1
            //
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 302);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(806, 3);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            //
            // NumberOfCallStatisticsFrm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(806, 557);
            this.Controls.Add(this.pnlStatistics);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "NumberOfCallStatisticsFrm";
            this.Shown += new System.EventHandler(this.NumberOfCallStatisticsFrm_Shown);
            this.pnlStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.gbTarget.ResumeLayout(false);
            this.gbTarget.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.gbCategory.ResumeLayout(false);
            this.gbCategory.PerformLayout();
            this.gbViewMode.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
