using LoadingProgressDlg = weltedex.ui.statistics.LoadingProgressDlg;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Collections;
using System;
using System.Drawing;
using XPTable.Events;
using XPTable.Models;
using System.Collections.Generic;

namespace cdr.ui.statistics.call
{
    partial class InCompletionCallStatisticsFrm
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
            ChartFX.WinForms.SeriesAttributes seriesAttributes1 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes2 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes3 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes4 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes5 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes6 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes7 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.TitleDockable titleDockable1 = new ChartFX.WinForms.TitleDockable();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            XPTable.Models.Row row1 = new XPTable.Models.Row();
            XPTable.Models.Cell cell1 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle1 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell2 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle2 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell3 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle3 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell4 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle4 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell5 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle5 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell6 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle6 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell7 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle7 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell8 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle8 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell9 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle9 = new XPTable.Models.CellStyle();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder2 = new XPTable.Models.DataSourceColumnBinder();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InCompletionCallStatisticsFrm));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnReport = new weltedex.share.CImgButton();
            this.btnStatistics = new weltedex.share.CImgButton();
            this.gbCategory = new System.Windows.Forms.GroupBox();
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
            this.lbDateTime = new System.Windows.Forms.Label();
            this.btnPrev = new weltedex.share.CImgButton();
            this.tTotal = new weltedex.share.control.CTable();
            this.cmStatistics = new XPTable.Models.ColumnModel();
            this.tcTime = new XPTable.Models.TextColumn();
            this.tcInCompletionCall = new XPTable.Models.TextColumn();
            this.tcNoAnswer = new XPTable.Models.TextColumn();
            this.tcBusy = new XPTable.Models.TextColumn();
            this.tcNotAllowed = new XPTable.Models.TextColumn();
            this.tcDestination = new XPTable.Models.TextColumn();
            this.tcBusyTrunk = new XPTable.Models.TextColumn();
            this.tcCallCanceled = new XPTable.Models.TextColumn();
            this.tcOthers = new XPTable.Models.TextColumn();
            this.tmTotal = new XPTable.Models.TableModel();
            this.tStatistics = new weltedex.share.control.CTable();
            this.tmStatistics = new XPTable.Models.TableModel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTop.SuspendLayout();
            this.gbCategory.SuspendLayout();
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
            this.pnlTop.Controls.Add(this.btnReport);
            this.pnlTop.Controls.Add(this.btnStatistics);
            this.pnlTop.Controls.Add(this.gbCategory);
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
            this.btnReport.ClickImage = global::cdr.Properties.Resources.Report_click;
            this.btnReport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReport.HoverImage = global::cdr.Properties.Resources.Report_hover;
            this.btnReport.Location = new System.Drawing.Point(634, 9);
            this.btnReport.Name = "btnReport";
            this.btnReport.NormalImage = global::cdr.Properties.Resources.Report_normal;
            this.btnReport.Size = new System.Drawing.Size(60, 65);
            this.btnReport.TabIndex = 10;
            this.btnReport.ToolTipText = "Report..";
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnStatistics
            // 
            this.btnStatistics.AutoSize = true;
            this.btnStatistics.ClickImage = global::cdr.Properties.Resources.Statistic_click;
            this.btnStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStatistics.HoverImage = global::cdr.Properties.Resources.Statistic_hover;
            this.btnStatistics.Location = new System.Drawing.Point(568, 9);
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.NormalImage = global::cdr.Properties.Resources.Statistic_normal;
            this.btnStatistics.Size = new System.Drawing.Size(60, 65);
            this.btnStatistics.TabIndex = 9;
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
            this.gbCategory.TabIndex = 7;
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
            // gbTarget
            // 
            this.gbTarget.Controls.Add(this.tbTo);
            this.gbTarget.Controls.Add(this.tbFrom);
            this.gbTarget.Controls.Add(this.label4);
            this.gbTarget.Controls.Add(this.label3);
            this.gbTarget.Location = new System.Drawing.Point(339, 7);
            this.gbTarget.Name = "gbTarget";
            this.gbTarget.Size = new System.Drawing.Size(213, 64);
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
            this.dtpDate.Size = new System.Drawing.Size(79, 20);
            this.dtpDate.TabIndex = 1;
            this.dtpDate.Value = new System.DateTime(2008, 7, 1, 11, 57, 9, 397);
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
            this.chart.AxisX.Max = 1;
            this.chart.AxisX.Min = 1;
            this.chart.AxisX.Title.Text = "daily";
            this.chart.AxisY.Title.Text = "Number of InCompletion Call";
            this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.Color, System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(125)))), ((int)(((byte)(138))))));
            this.chart.Dock = System.Windows.Forms.DockStyle.Top;
            this.chart.LegendBox.PlotAreaOnly = false;
            this.chart.Location = new System.Drawing.Point(0, 80);
            this.chart.Name = "chart";
            this.chart.Palette = "Nature.Adventure";
            this.chart.RandomData.Series = 7;
            seriesAttributes1.BarShape = ChartFX.WinForms.BarShape.VericalCone;
            seriesAttributes1.FillMode = ChartFX.WinForms.FillMode.WholeLimit;
            seriesAttributes1.Line.Style = System.Drawing.Drawing2D.DashStyle.Solid;
            seriesAttributes1.MarkerShape = ChartFX.WinForms.MarkerShape.Bubble;
            seriesAttributes1.PointLabels.Alignment = System.Drawing.StringAlignment.Center;
            seriesAttributes1.Text = "No Answer";
            seriesAttributes2.FillMode = ChartFX.WinForms.FillMode.WholeLimit;
            seriesAttributes2.Stacked = true;
            seriesAttributes2.Text = "Busy";
            seriesAttributes3.FillMode = ChartFX.WinForms.FillMode.WholeLimit;
            seriesAttributes3.Stacked = true;
            seriesAttributes3.Text = "Not Allowed";
            seriesAttributes4.FillMode = ChartFX.WinForms.FillMode.WholeLimit;
            seriesAttributes4.Stacked = true;
            seriesAttributes4.Text = "Destination not Obtainable";
            seriesAttributes5.FillMode = ChartFX.WinForms.FillMode.WholeLimit;
            seriesAttributes5.Stacked = true;
            seriesAttributes5.Text = "Trunks busy";
            seriesAttributes6.FillMode = ChartFX.WinForms.FillMode.WholeLimit;
            seriesAttributes6.Stacked = true;
            seriesAttributes6.Text = "Call Cancelled";
            seriesAttributes7.BarShape = ChartFX.WinForms.BarShape.VericalCone;
            seriesAttributes7.FillMode = ChartFX.WinForms.FillMode.WholeLimit;
            seriesAttributes7.Stacked = true;
            seriesAttributes7.Text = "Others";
            this.chart.Series.AddRange(new ChartFX.WinForms.SeriesAttributes[] {
            seriesAttributes1,
            seriesAttributes2,
            seriesAttributes3,
            seriesAttributes4,
            seriesAttributes5,
            seriesAttributes6,
            seriesAttributes7});
            this.chart.Size = new System.Drawing.Size(768, 242);
            this.chart.TabIndex = 1;
            titleDockable1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleDockable1.Text = "InCompletion Call Statistics";
            this.chart.Titles.AddRange(new ChartFX.WinForms.TitleDockable[] {
            titleDockable1});
            this.chart.View3D.Depth = 40;
            this.chart.View3D.Enabled = true;
            // 
            // pnlStatistics
            // 
            this.pnlStatistics.Controls.Add(this.btnNext);
            this.pnlStatistics.Controls.Add(this.lbDateTime);
            this.pnlStatistics.Controls.Add(this.btnPrev);
            this.pnlStatistics.Controls.Add(this.tTotal);
            this.pnlStatistics.Controls.Add(this.tStatistics);
            this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatistics.Location = new System.Drawing.Point(0, 325);
            this.pnlStatistics.Name = "pnlStatistics";
            this.pnlStatistics.Size = new System.Drawing.Size(768, 213);
            this.pnlStatistics.TabIndex = 2;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.ClickImage = global::cdr.Properties.Resources.우_click;
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.HoverImage = global::cdr.Properties.Resources.우_hover;
            this.btnNext.Location = new System.Drawing.Point(700, 9);
            this.btnNext.Name = "btnNext";
            this.btnNext.NormalImage = global::cdr.Properties.Resources.우_normal;
            this.btnNext.Size = new System.Drawing.Size(57, 27);
            this.btnNext.TabIndex = 9;
            this.btnNext.ToolTipText = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lbDateTime
            // 
            this.lbDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDateTime.BackColor = System.Drawing.Color.Transparent;
            this.lbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDateTime.Location = new System.Drawing.Point(73, 9);
            this.lbDateTime.Name = "lbDateTime";
            this.lbDateTime.Size = new System.Drawing.Size(621, 27);
            this.lbDateTime.TabIndex = 10;
            this.lbDateTime.Text = "2007-05-16";
            this.lbDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPrev
            // 
            this.btnPrev.ClickImage = global::cdr.Properties.Resources.좌_click;
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.HoverImage = global::cdr.Properties.Resources.좌_hover;
            this.btnPrev.Location = new System.Drawing.Point(10, 9);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.NormalImage = global::cdr.Properties.Resources.좌_normal;
            this.btnPrev.Size = new System.Drawing.Size(57, 27);
            this.btnPrev.TabIndex = 8;
            this.btnPrev.ToolTipText = "Previous";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // tTotal
            // 
            this.tTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tTotal.BorderColor = System.Drawing.Color.Black;
            this.tTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tTotal.ColumnModel = this.cmStatistics;
            this.tTotal.DataMember = null;
            this.tTotal.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tTotal.GridLines = XPTable.Models.GridLines.Both;
            this.tTotal.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tTotal.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tTotal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.tTotal.Location = new System.Drawing.Point(10, 180);
            this.tTotal.Name = "tTotal";
            this.tTotal.NoItemsText = "";
            this.tTotal.Scrollable = false;
            this.tTotal.SelectionBackColor = System.Drawing.Color.Gainsboro;
            this.tTotal.SelectionForeColor = System.Drawing.Color.Black;
            this.tTotal.Size = new System.Drawing.Size(747, 21);
            this.tTotal.TabIndex = 5;
            this.tTotal.TableModel = this.tmTotal;
            this.tTotal.Text = "table2";
            this.tTotal.UnfocusedBorderColor = System.Drawing.Color.Black;
            // 
            // cmStatistics
            // 
            this.cmStatistics.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcTime,
            this.tcInCompletionCall,
            this.tcNoAnswer,
            this.tcBusy,
            this.tcNotAllowed,
            this.tcDestination,
            this.tcBusyTrunk,
            this.tcCallCanceled,
            this.tcOthers});
            this.cmStatistics.HeaderHeight = 30;
            // 
            // tcTime
            // 
            this.tcTime.Editable = false;
            this.tcTime.Sortable = false;
            this.tcTime.Text = "Time";
            this.tcTime.Width = 100;
            // 
            // tcInCompletionCall
            // 
            this.tcInCompletionCall.Editable = false;
            this.tcInCompletionCall.Sortable = false;
            this.tcInCompletionCall.Text = "Number of InCompletion Call";
            // 
            // tcNoAnswer
            // 
            this.tcNoAnswer.Editable = false;
            this.tcNoAnswer.Sortable = false;
            this.tcNoAnswer.Text = "No Answer";
            // 
            // tcBusy
            // 
            this.tcBusy.Editable = false;
            this.tcBusy.Sortable = false;
            this.tcBusy.Text = "Busy";
            // 
            // tcNotAllowed
            // 
            this.tcNotAllowed.Editable = false;
            this.tcNotAllowed.Sortable = false;
            this.tcNotAllowed.Text = "Not Allowed";
            // 
            // tcDestination
            // 
            this.tcDestination.Editable = false;
            this.tcDestination.Sortable = false;
            this.tcDestination.Text = "Destination not Obtainable";
            // 
            // tcBusyTrunk
            // 
            this.tcBusyTrunk.Editable = false;
            this.tcBusyTrunk.Sortable = false;
            this.tcBusyTrunk.Text = "Trunks Busy";
            // 
            // tcCallCanceled
            // 
            this.tcCallCanceled.Editable = false;
            this.tcCallCanceled.Sortable = false;
            this.tcCallCanceled.Text = "Call Cancelled";
            // 
            // tcOthers
            // 
            this.tcOthers.Editable = false;
            this.tcOthers.Sortable = false;
            this.tcOthers.Text = "Others";
            // 
            // tmTotal
            // 
            this.tmTotal.RowHeight = 19;
            cellStyle1.BackColor = System.Drawing.Color.Empty;
            cellStyle1.Font = null;
            cellStyle1.ForeColor = System.Drawing.Color.Empty;
            cellStyle1.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle1.WordWrap = false;
            cell1.CellStyle = cellStyle1;
            cell1.Editable = false;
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
            cell3.Editable = false;
            cell3.WordWrap = false;
            cellStyle4.BackColor = System.Drawing.Color.Empty;
            cellStyle4.Font = null;
            cellStyle4.ForeColor = System.Drawing.Color.Empty;
            cellStyle4.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle4.WordWrap = false;
            cell4.CellStyle = cellStyle4;
            cell4.Editable = false;
            cell4.WordWrap = false;
            cellStyle5.BackColor = System.Drawing.Color.Empty;
            cellStyle5.Font = null;
            cellStyle5.ForeColor = System.Drawing.Color.Empty;
            cellStyle5.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle5.WordWrap = false;
            cell5.CellStyle = cellStyle5;
            cell5.Editable = false;
            cell5.WordWrap = false;
            cellStyle6.BackColor = System.Drawing.Color.Empty;
            cellStyle6.Font = null;
            cellStyle6.ForeColor = System.Drawing.Color.Empty;
            cellStyle6.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle6.WordWrap = false;
            cell6.CellStyle = cellStyle6;
            cell6.Editable = false;
            cell6.WordWrap = false;
            cellStyle7.BackColor = System.Drawing.Color.Empty;
            cellStyle7.Font = null;
            cellStyle7.ForeColor = System.Drawing.Color.Empty;
            cellStyle7.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle7.WordWrap = false;
            cell7.CellStyle = cellStyle7;
            cell7.Editable = false;
            cell7.WordWrap = false;
            cellStyle8.BackColor = System.Drawing.Color.Empty;
            cellStyle8.Font = null;
            cellStyle8.ForeColor = System.Drawing.Color.Empty;
            cellStyle8.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle8.WordWrap = false;
            cell8.CellStyle = cellStyle8;
            cell8.Editable = false;
            cell8.WordWrap = false;
            cellStyle9.BackColor = System.Drawing.Color.Empty;
            cellStyle9.Font = null;
            cellStyle9.ForeColor = System.Drawing.Color.Empty;
            cellStyle9.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cellStyle9.WordWrap = false;
            cell9.CellStyle = cellStyle9;
            cell9.Editable = false;
            cell9.WordWrap = false;
            row1.Cells.AddRange(new XPTable.Models.Cell[] {
            cell1,
            cell2,
            cell3,
            cell4,
            cell5,
            cell6,
            cell7,
            cell8,
            cell9});
            row1.ChildIndex = 0;
            row1.ExpandSubRows = true;
            row1.Height = 19;
            this.tmTotal.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
            // 
            // tStatistics
            // 
            this.tStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tStatistics.BorderColor = System.Drawing.Color.Black;
            this.tStatistics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tStatistics.ColumnModel = this.cmStatistics;
            this.tStatistics.DataMember = null;
            this.tStatistics.DataSourceColumnBinder = dataSourceColumnBinder2;
            this.tStatistics.FullRowSelect = true;
            this.tStatistics.GridLines = XPTable.Models.GridLines.Both;
            this.tStatistics.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tStatistics.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tStatistics.Location = new System.Drawing.Point(10, 41);
            this.tStatistics.Name = "tStatistics";
            this.tStatistics.NoItemsText = "";
            this.tStatistics.Size = new System.Drawing.Size(747, 133);
            this.tStatistics.TabIndex = 0;
            this.tStatistics.TableModel = this.tmStatistics;
            this.tStatistics.Text = "table1";
            this.tStatistics.UnfocusedBorderColor = System.Drawing.Color.Black;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 322);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(768, 3);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // InCompletionCallStatisticsFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(768, 538);
            this.Controls.Add(this.pnlStatistics);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InCompletionCallStatisticsFrm";
            this.Shown += new System.EventHandler(this.InCompletionCallStatisticsFrm_Shown);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.gbCategory.ResumeLayout(false);
            this.gbCategory.PerformLayout();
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

        private void initComponent()
        {
            this.Text = "InCompletion Call Statistics";
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.FormClosed += new FormClosedEventHandler(InCompletionCallStatisticsFrm_FormClosed);
            this.Text = this.Text + " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
        }

        #endregion

        private ChartFX.WinForms.Chart chart;

        private System.Windows.Forms.GroupBox gbViewMode;
        private weltedex.share.control.CComboBox cbMode;
        private weltedex.share.control.CDateTimePicker dtpDate;
        private System.Windows.Forms.Panel pnlTop;

        private string m_sFromLocationId = "0";
        private string m_sToLocationId = "0";

        private ArrayList m_oFromTerminalId = new ArrayList();
        private ArrayList m_oToTerminalId = new ArrayList();

        private System.Windows.Forms.Panel pnlStatistics;
        private weltedex.share.control.CTable tStatistics;
        private XPTable.Models.ColumnModel cmStatistics;
        private XPTable.Models.TextColumn tcTime;
        private XPTable.Models.TextColumn tcNoAnswer;
        private XPTable.Models.TableModel tmStatistics;

        private string m_sFromName = "<ALL>";
        private string m_sToName = "<ALL>";

        private System.Windows.Forms.GroupBox gbTarget;
        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CTextBox tbFrom;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CTextBox tbTo;
        private weltedex.share.control.CTable tTotal;
        private XPTable.Models.TableModel tmTotal;
        private XPTable.Models.TextColumn tcBusy;
        private XPTable.Models.TextColumn tcNotAllowed;
        private XPTable.Models.TextColumn tcDestination;
        private XPTable.Models.TextColumn tcBusyTrunk;
        private XPTable.Models.TextColumn tcCallCanceled;
        private XPTable.Models.TextColumn tcOthers;
        private XPTable.Models.TextColumn tcInCompletionCall;
        private DateTime oDateTime = DateTime.Now;
        private System.Windows.Forms.Splitter splitter1;
        private LoadingProgressDlg m_oProgress = null;
        private bool m_bSearching = false;
        private System.Windows.Forms.GroupBox gbCategory;
        private weltedex.share.control.CRadioButton rbDevice;
        private weltedex.share.control.CRadioButton rbLocation;
        private weltedex.share.MenuNode m_oServerNode;
        private weltedex.share.CImgButton btnReport;
        private weltedex.share.CImgButton btnStatistics;
        private weltedex.share.CImgButton btnNext;
        private weltedex.share.CImgButton btnPrev;
        private Label lbDateTime;

    }
}
