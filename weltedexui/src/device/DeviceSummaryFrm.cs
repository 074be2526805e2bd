/*
 * Builds a two-pane view of the device entries stored under the devices path in LDAP. The upper
 * pane has one row per organization with counts per category (CM, server, trunk, terminal) and a
 * one-row totals table; the lower pane lists the devices behind a chosen cell. The constructor
 * loads everything once: organizations become SummaryItem rows indexed by DN in m_oOrgHash, each
 * device is filed into a category collection of its parent organization's row, then every row
 * recounts and updateTotal sums the rows. Double-clicks and context menus fill the device list,
 * launch telnet or ping, open property dialogs, or ask the PollingProcess to ping and read the
 * results when a single shared timer fires.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using weltedex.ldap;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.ui.device.prop;

namespace weltedex.ui.device
{
	/// <summary>
	/// A content control that both loads its data and owns the PollingProcess tied to the same
	/// server node, so the instance must be closed or disposed to stop polling.
	/// </summary>
	public class DeviceSummaryFrm : weltedex.share.control.ContentControl
	{
		private System.Windows.Forms.SplitContainer splitContainer1;
		/// <summary>
		/// One-row totals table. It shares cmSummary with tSummary, so its cell indexes match the
		/// summary columns (0 Organization through 6 Total).
		/// </summary>
		private weltedex.share.control.CTable tSummaryTot;
		private XPTable.Models.TableModel tmSummaryTot;
		/// <summary>
		/// Per-organization summary table. Its rows are the SummaryItem objects created in
		/// loadDeviceList, and getTable hands it out.
		/// </summary>
		private weltedex.share.control.CTable tSummary;
		private XPTable.Models.ColumnModel cmSummary;
		private XPTable.Models.TableModel tmSummary;
		/// <summary>
		/// Device list for the chosen summary cell. Its rows are DeviceItem objects that also sit
		/// in the SummaryItem category collections.
		/// </summary>
		private weltedex.share.control.CTable tDevice;
		private XPTable.Models.ImageColumn tcOrg;
		private XPTable.Models.TextColumn tcSubOrg;
		private XPTable.Models.TextColumn tcCm;
		private XPTable.Models.TextColumn tcServer;
		private XPTable.Models.TextColumn tcTrunk;
		private XPTable.Models.TextColumn tcTerminal;
		private XPTable.Models.TextColumn tcTotal;
		private XPTable.Models.ColumnModel cmDevice;
		private XPTable.Models.TextColumn tcNo;
		private XPTable.Models.ImageColumn tcDeviceName;
		private XPTable.Models.TextColumn tcModel;
		private XPTable.Models.TextColumn tcStatus;
		private XPTable.Models.TextColumn tcIpAddr;
		private XPTable.Models.TextColumn tcDevOrg;
		private XPTable.Models.TextColumn tcDescription;
		private XPTable.Models.TableModel tmDevice;
		/// <summary>
		/// Icons loaded from the resource stream. loadDeviceList and the device switch pick them by
		/// position, so reordering the list changes which icon each category shows.
		/// </summary>
		private System.Windows.Forms.ImageList imgDevice;
		private XPTable.Models.TextColumn tcKeepAlive;
		private System.Windows.Forms.ContextMenuStrip cmsDevices;
		private System.Windows.Forms.ToolStripMenuItem miTelnet;
		private System.Windows.Forms.ToolStripMenuItem miPing;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
		private System.Windows.Forms.ToolStripMenuItem miProperties;
		private System.Windows.Forms.ContextMenuStrip cmsSummary;
		private System.Windows.Forms.ToolStripMenuItem miSummaryRefresh;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbDeviceTitle;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Polling and the components container are released only on the explicit dispose path.
			// On the finalizer path only the base class runs.
			if( disposing )
			{
				// Polling is stopped before the container disposes the menus, timers and image
				// list that the rest of the control uses.
				closePing();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder7 = new XPTable.Models.DataSourceColumnBinder();
			XPTable.Models.Row row7 = new XPTable.Models.Row();
			XPTable.Models.Cell cell74 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle2 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell75 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle3 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell76 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle4 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell77 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle5 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell78 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle6 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell80 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle7 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell81 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle8 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell82 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle9 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell83 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle10 = new XPTable.Models.CellStyle();
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder8 = new XPTable.Models.DataSourceColumnBinder();
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder9 = new XPTable.Models.DataSourceColumnBinder();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceSummaryFrm));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.label1 = new System.Windows.Forms.Label();
			this.tSummaryTot = new weltedex.share.control.CTable();
			this.cmSummary = new XPTable.Models.ColumnModel();
			this.tcOrg = new XPTable.Models.ImageColumn();
			this.tcSubOrg = new XPTable.Models.TextColumn();
			this.tcCm = new XPTable.Models.TextColumn();
			this.tcServer = new XPTable.Models.TextColumn();
			this.tcTrunk = new XPTable.Models.TextColumn();
			this.tcTerminal = new XPTable.Models.TextColumn();
			this.tcTotal = new XPTable.Models.TextColumn();
			this.tmSummaryTot = new XPTable.Models.TableModel();
			this.tSummary = new weltedex.share.control.CTable();
			this.cmsSummary = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miSummaryRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.tmSummary = new XPTable.Models.TableModel();
			this.lbDeviceTitle = new System.Windows.Forms.Label();
			this.tDevice = new weltedex.share.control.CTable();
			this.cmDevice = new XPTable.Models.ColumnModel();
			this.tcNo = new XPTable.Models.TextColumn();
			this.tcDeviceName = new XPTable.Models.ImageColumn();
			this.tcModel = new XPTable.Models.TextColumn();
			this.tcStatus = new XPTable.Models.TextColumn();
			this.tcIpAddr = new XPTable.Models.TextColumn();
			this.tcKeepAlive = new XPTable.Models.TextColumn();
			this.tcDevOrg = new XPTable.Models.TextColumn();
			this.tcDescription = new XPTable.Models.TextColumn();
			this.cmsDevices = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miTelnet = new System.Windows.Forms.ToolStripMenuItem();
			this.miPing = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.tmDevice = new XPTable.Models.TableModel();
			this.imgDevice = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tSummaryTot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tSummary)).BeginInit();
			this.cmsSummary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tDevice)).BeginInit();
			this.cmsDevices.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 26);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.label1);
			this.splitContainer1.Panel1.Controls.Add(this.tSummaryTot);
			this.splitContainer1.Panel1.Controls.Add(this.tSummary);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.lbDeviceTitle);
			this.splitContainer1.Panel2.Controls.Add(this.tDevice);
			this.splitContainer1.Size = new System.Drawing.Size(722, 457);
			this.splitContainer1.SplitterDistance = 281;
			this.splitContainer1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(612, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(101, 13);
			this.label1.TabIndex = 21;
			this.label1.Text = "(Down / Up / Total)";
			// 
			// tSummaryTot
			// 
			this.tSummaryTot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tSummaryTot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tSummaryTot.ColumnModel = this.cmSummary;
			this.tSummaryTot.DataMember = null;
			this.tSummaryTot.DataSourceColumnBinder = dataSourceColumnBinder7;
			this.tSummaryTot.GridLines = ((XPTable.Models.GridLines)((XPTable.Models.GridLines.Vertical | XPTable.Models.GridLines.Horizontal)));
			this.tSummaryTot.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.tSummaryTot.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tSummaryTot.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.tSummaryTot.Location = new System.Drawing.Point(10, 258);
			this.tSummaryTot.Name = "tSummaryTot";
			this.tSummaryTot.NoItemsText = "";
			this.tSummaryTot.Scrollable = false;
			this.tSummaryTot.SelectionBackColor = System.Drawing.Color.LightBlue;
			this.tSummaryTot.SelectionForeColor = System.Drawing.Color.Black;
			this.tSummaryTot.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.tSummaryTot.Size = new System.Drawing.Size(702, 21);
			this.tSummaryTot.TabIndex = 20;
			this.tSummaryTot.TableModel = this.tmSummaryTot;
			this.tSummaryTot.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.tSummaryTot.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.tSummaryTot_CellDoubleClick);
			// 
			// cmSummary
			// 
			this.cmSummary.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcOrg,
            this.tcSubOrg,
            this.tcCm,
            this.tcServer,
            this.tcTrunk,
            this.tcTerminal,
            this.tcTotal});
			// 
			// tcOrg
			// 
			this.tcOrg.Text = "Organization";
			this.tcOrg.Width = 200;
			// 
			// tcSubOrg
			// 
			this.tcSubOrg.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcSubOrg.Editable = false;
			this.tcSubOrg.Text = "Sub Organization";
			this.tcSubOrg.Width = 100;
			// 
			// tcCm
			// 
			this.tcCm.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcCm.Editable = false;
			this.tcCm.Text = "Call Manager";
			this.tcCm.Width = 80;
			// 
			// tcServer
			// 
			this.tcServer.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcServer.Editable = false;
			this.tcServer.Text = "Server";
			// 
			// tcTrunk
			// 
			this.tcTrunk.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcTrunk.Editable = false;
			this.tcTrunk.Text = "Trunk";
			// 
			// tcTerminal
			// 
			this.tcTerminal.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcTerminal.Editable = false;
			this.tcTerminal.Text = "Terminal";
			// 
			// tcTotal
			// 
			this.tcTotal.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcTotal.Editable = false;
			this.tcTotal.Text = "Total";
			// 
			// tmSummaryTot
			// 
			this.tmSummaryTot.RowHeight = 19;
			cell74.BackColor = System.Drawing.SystemColors.ScrollBar;
			cellStyle2.BackColor = System.Drawing.SystemColors.ScrollBar;
			cellStyle2.Font = null;
			cellStyle2.ForeColor = System.Drawing.Color.Empty;
			cellStyle2.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle2.WordWrap = false;
			cell74.CellStyle = cellStyle2;
			cell74.Editable = false;
			cell74.Image = global::Properties.Resources.add1;
			cell74.Text = "Total";
			cell74.WordWrap = false;
			cell75.BackColor = System.Drawing.SystemColors.Window;
			cellStyle3.BackColor = System.Drawing.SystemColors.Window;
			cellStyle3.Font = null;
			cellStyle3.ForeColor = System.Drawing.Color.Empty;
			cellStyle3.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle3.WordWrap = false;
			cell75.CellStyle = cellStyle3;
			cell75.Editable = false;
			cell75.WordWrap = false;
			cell76.BackColor = System.Drawing.SystemColors.Window;
			cellStyle4.BackColor = System.Drawing.SystemColors.Window;
			cellStyle4.Font = null;
			cellStyle4.ForeColor = System.Drawing.Color.Empty;
			cellStyle4.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle4.WordWrap = false;
			cell76.CellStyle = cellStyle4;
			cell76.Editable = false;
			cell76.WordWrap = false;
			cell77.BackColor = System.Drawing.SystemColors.Window;
			cellStyle5.BackColor = System.Drawing.SystemColors.Window;
			cellStyle5.Font = null;
			cellStyle5.ForeColor = System.Drawing.Color.Empty;
			cellStyle5.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle5.WordWrap = false;
			cell77.CellStyle = cellStyle5;
			cell77.Editable = false;
			cell77.WordWrap = false;
			cell78.BackColor = System.Drawing.SystemColors.Window;
			cellStyle6.BackColor = System.Drawing.SystemColors.Window;
			cellStyle6.Font = null;
			cellStyle6.ForeColor = System.Drawing.Color.Empty;
			cellStyle6.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle6.WordWrap = false;
			cell78.CellStyle = cellStyle6;
			cell78.Editable = false;
			cell78.WordWrap = false;
			cell80.BackColor = System.Drawing.SystemColors.Window;
			cellStyle7.BackColor = System.Drawing.SystemColors.Window;
			cellStyle7.Font = null;
			cellStyle7.ForeColor = System.Drawing.Color.Empty;
			cellStyle7.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle7.WordWrap = false;
			cell80.CellStyle = cellStyle7;
			cell80.Editable = false;
			cell80.WordWrap = false;
			cell81.BackColor = System.Drawing.SystemColors.Window;
			cellStyle8.BackColor = System.Drawing.SystemColors.Window;
			cellStyle8.Font = null;
			cellStyle8.ForeColor = System.Drawing.Color.Empty;
			cellStyle8.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle8.WordWrap = false;
			cell81.CellStyle = cellStyle8;
			cell81.Editable = false;
			cell81.WordWrap = false;
			cell82.BackColor = System.Drawing.SystemColors.Window;
			cellStyle9.BackColor = System.Drawing.SystemColors.Window;
			cellStyle9.Font = null;
			cellStyle9.ForeColor = System.Drawing.Color.Empty;
			cellStyle9.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle9.WordWrap = false;
			cell82.CellStyle = cellStyle9;
			cell82.Editable = false;
			cell82.WordWrap = false;
			cell83.BackColor = System.Drawing.SystemColors.Window;
			cellStyle10.BackColor = System.Drawing.SystemColors.Window;
			cellStyle10.Font = null;
			cellStyle10.ForeColor = System.Drawing.Color.Red;
			cellStyle10.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle10.WordWrap = false;
			cell83.CellStyle = cellStyle10;
			cell83.Editable = false;
			cell83.ForeColor = System.Drawing.Color.Red;
			cell83.Text = "";
			cell83.WordWrap = false;
			row7.Cells.AddRange(new XPTable.Models.Cell[] {
            cell74,
            cell75,
            cell76,
            cell77,
            cell78,
            cell80,
            cell81,
            cell82,
            cell83});
			row7.ChildIndex = 0;
			row7.ExpandSubRows = true;
			row7.Height = 19;
			this.tmSummaryTot.Rows.AddRange(new XPTable.Models.Row[] {
            row7});
			// 
			// tSummary
			// 
			this.tSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tSummary.ColumnModel = this.cmSummary;
			this.tSummary.ContextMenuStrip = this.cmsSummary;
			this.tSummary.DataMember = null;
			this.tSummary.DataSourceColumnBinder = dataSourceColumnBinder8;
			this.tSummary.GridLines = ((XPTable.Models.GridLines)((XPTable.Models.GridLines.Vertical | XPTable.Models.GridLines.Horizontal)));
			this.tSummary.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.tSummary.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tSummary.Location = new System.Drawing.Point(10, 29);
			this.tSummary.Name = "tSummary";
			this.tSummary.NoItemsText = "";
			this.tSummary.SelectionBackColor = System.Drawing.Color.LightBlue;
			this.tSummary.SelectionForeColor = System.Drawing.Color.Black;
			this.tSummary.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.tSummary.Size = new System.Drawing.Size(702, 230);
			this.tSummary.TabIndex = 19;
			this.tSummary.TableModel = this.tmSummary;
			this.tSummary.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.tSummary.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.tSummary_CellDoubleClick);
			this.tSummary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tSummary_MouseDown);
			// 
			// cmsSummary
			// 
			this.cmsSummary.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.cmsSummary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSummaryRefresh});
			this.cmsSummary.Name = "cmsSummary";
			this.cmsSummary.Size = new System.Drawing.Size(120, 26);
			// 
			// miSummaryRefresh
			// 
			this.miSummaryRefresh.Name = "miSummaryRefresh";
			this.miSummaryRefresh.Size = new System.Drawing.Size(119, 22);
			this.miSummaryRefresh.Text = "Refresh";
			this.miSummaryRefresh.Click += new System.EventHandler(this.miSummaryRefresh_Click);
			// 
			// tmSummary
			// 
			this.tmSummary.RowHeight = 18;
			// 
			// lbDeviceTitle
			// 
			this.lbDeviceTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbDeviceTitle.BackColor = System.Drawing.Color.SteelBlue;
			this.lbDeviceTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbDeviceTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbDeviceTitle.ForeColor = System.Drawing.Color.White;
			this.lbDeviceTitle.Location = new System.Drawing.Point(10, 9);
			this.lbDeviceTitle.Name = "lbDeviceTitle";
			this.lbDeviceTitle.Size = new System.Drawing.Size(702, 18);
			this.lbDeviceTitle.TabIndex = 20;
			this.lbDeviceTitle.Text = "Device";
			// 
			// tDevice
			// 
			this.tDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tDevice.ColumnModel = this.cmDevice;
			this.tDevice.ContextMenuStrip = this.cmsDevices;
			this.tDevice.DataMember = null;
			this.tDevice.DataSourceColumnBinder = dataSourceColumnBinder9;
			this.tDevice.FullRowSelect = true;
			this.tDevice.GridLines = ((XPTable.Models.GridLines)((XPTable.Models.GridLines.Vertical | XPTable.Models.GridLines.Horizontal)));
			this.tDevice.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.tDevice.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tDevice.Location = new System.Drawing.Point(10, 26);
			this.tDevice.Name = "tDevice";
			this.tDevice.NoItemsText = "";
			this.tDevice.SelectionBackColor = System.Drawing.Color.LightBlue;
			this.tDevice.SelectionForeColor = System.Drawing.Color.Black;
			this.tDevice.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.tDevice.Size = new System.Drawing.Size(702, 137);
			this.tDevice.TabIndex = 19;
			this.tDevice.TableModel = this.tmDevice;
			this.tDevice.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.tDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tDevice_MouseDown);
			this.tDevice.DoubleClick += new System.EventHandler(this.tDevice_DoubleClick);
			// 
			// cmDevice
			// 
			this.cmDevice.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcNo,
            this.tcDeviceName,
            this.tcModel,
            this.tcStatus,
            this.tcIpAddr,
            this.tcKeepAlive,
            this.tcDevOrg,
            this.tcDescription});
			// 
			// tcNo
			// 
			this.tcNo.Editable = false;
			this.tcNo.Text = "No.";
			this.tcNo.Width = 40;
			// 
			// tcDeviceName
			// 
			this.tcDeviceName.Text = "Device Name";
			this.tcDeviceName.Width = 100;
			// 
			// tcModel
			// 
			this.tcModel.Editable = false;
			this.tcModel.Text = "Model";
			// 
			// tcStatus
			// 
			this.tcStatus.Editable = false;
			this.tcStatus.Text = "Status";
			this.tcStatus.Visible = false;
			// 
			// tcIpAddr
			// 
			this.tcIpAddr.Editable = false;
			this.tcIpAddr.Text = "IP Address";
			this.tcIpAddr.Width = 90;
			// 
			// tcKeepAlive
			// 
			this.tcKeepAlive.Text = "Keep Alive";
			this.tcKeepAlive.Width = 70;
			// 
			// tcDevOrg
			// 
			this.tcDevOrg.Editable = false;
			this.tcDevOrg.Text = "Organization";
			this.tcDevOrg.Width = 120;
			// 
			// tcDescription
			// 
			this.tcDescription.Editable = false;
			this.tcDescription.Text = "Description";
			this.tcDescription.Width = 100;
			// 
			// cmsDevices
			// 
			this.cmsDevices.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.cmsDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTelnet,
            this.miPing,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
			this.cmsDevices.Name = "cmsDevices";
			this.cmsDevices.Size = new System.Drawing.Size(134, 98);
			// 
			// miTelnet
			// 
			this.miTelnet.Name = "miTelnet";
			this.miTelnet.Size = new System.Drawing.Size(133, 22);
			this.miTelnet.Text = "Telnet";
			this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
			// 
			// miPing
			// 
			this.miPing.Name = "miPing";
			this.miPing.Size = new System.Drawing.Size(133, 22);
			this.miPing.Text = "Ping";
			this.miPing.Click += new System.EventHandler(this.miPing_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(130, 6);
			// 
			// miRefresh
			// 
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.Size = new System.Drawing.Size(133, 22);
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Size = new System.Drawing.Size(133, 22);
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.tDevice_DoubleClick);
			// 
			// tmDevice
			// 
			this.tmDevice.RowHeight = 16;
			// 
			// imgDevice
			// 
			this.imgDevice.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgDevice.ImageStream")));
			this.imgDevice.TransparentColor = System.Drawing.Color.Transparent;
			this.imgDevice.Images.SetKeyName(0, "");
			this.imgDevice.Images.SetKeyName(1, "");
			this.imgDevice.Images.SetKeyName(2, "");
			this.imgDevice.Images.SetKeyName(3, "");
			this.imgDevice.Images.SetKeyName(4, "");
			this.imgDevice.Images.SetKeyName(5, "Device-profile.gif");
			// 
			// DeviceSummaryFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "DeviceSummaryFrm";
			this.Size = new System.Drawing.Size(722, 483);
			this.Controls.SetChildIndex(this.splitContainer1, 0);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tSummaryTot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tSummary)).EndInit();
			this.cmsSummary.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tDevice)).EndInit();
			this.cmsDevices.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Sets the control's Text after the designer setup. The constructor calls it right after
		/// InitializeComponent.
		/// </summary>
		private void initComponent()
		{
			this.Text = "Device Summary";
		}

		#endregion

		/// <summary>
		/// Server node given to the constructor. Its DS supplies the LDAP connection and
		/// preferences, and its Forms holds the list this view is removed from when closed.
		/// </summary>
		private MenuNode m_oServerNode = null;
		/// <summary>
		/// Maps an organization DN string to its SummaryItem row. Devices find their row through it
		/// by the parent DN of their own entry.
		/// </summary>
		private Hashtable m_oOrgHash = new Hashtable();
		/// <summary>
		/// Created at the end of the constructor. It is null until then, which is why closePing
		/// checks it.
		/// </summary>
		private PollingProcess m_oPolling = null;
		/// <summary>
		/// Row that SummaryRefresh_TimerEvent recounts. It is set each time a summary refresh
		/// starts.
		/// </summary>
		private SummaryItem m_oSelectedSummaryItem = null;
		/// <summary>
		/// Device whose keep-alive DeviceRefresh_TimerEvent redraws. It is set each time a device
		/// refresh starts.
		/// </summary>
		private DeviceItem m_oSelectedDevItem = null;
		/// <summary>
		/// Single pending-refresh timer shared by both refresh menus. It is non-null only between a
		/// refresh request and its tick.
		/// </summary>
		private Timer m_oRequestTimer = null;

		/// <summary>
		/// Loading runs synchronously inside the constructor, so LDAP errors show up as a message
		/// box while the control is being built.
		/// </summary>
		public DeviceSummaryFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			// The tables must exist before loadDeviceList fills them. Polling is created
			// afterwards, once the rows it works on are in place.
			InitializeComponent();
			initComponent();

			loadDeviceList();

			m_oPolling = new PollingProcess(this, oServerNode);
		}

		/// <summary>
		/// Checks whether sDestOrgDn is a direct child of sSrcOrgDn. The sub-organization loop uses
		/// it to count children.
		/// </summary>
		private bool isSubOrg(string sSrcOrgDn, string sDestOrgDn)
		{
			// Exact DN comparison: true only when the parent of sDestOrgDn is sSrcOrgDn itself.
			string sParentDn = weltedex.comm.Common.GetOrgDn(sDestOrgDn);
			// CompareTo returns zero only when both strings are equal under the current culture's
			// comparison.
			if (sSrcOrgDn.CompareTo(sParentDn) == 0)
				return true;

			return false;
		}

		/// <summary>
		/// Fills tSummary from LDAP in four stages: organizations, sub-organization counts, devices
		/// filed by category, then a recount and the totals row. The stages must run in this order,
		/// because each one reads what the one before it produced.
		/// </summary>
		private void loadDeviceList()
		{
			try
			{
				// The cursor is restored in the finally block, so it resets even when a search
				// throws.
				this.Cursor = Cursors.WaitCursor;

				((weltedex.comm.DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);

				/* Add Organizations */
				string sFilter = "(&(objectClass=cmocUnit)(!(ou=bell))(!(ou=devicepool)))";
				// Organizations are cmocUnit entries under PATH_DEVICES, except those with ou bell
				// or devicepool, as the filter above shows. Their devices later find no row.
				ArrayList arrOrgs = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
				
				int nRow;
				CLdapEntry oEntry;

				for (nRow = 0; nRow < arrOrgs.Count; nRow++)
				{
					oEntry = (CLdapEntry)arrOrgs[nRow];
					// The row remembers its organization DN. The sub-organization loop reads it
					// back through OrgDn.
					SummaryItem oSItem = new SummaryItem(oEntry.getDn());
					// The image list order matters here: index 0 is the organization icon and
					// indexes 1 to 5 are the device icons used below.
					oSItem.Cells[0].Image = imgDevice.Images[0];
					// The first column shows the DN turned into a path, not the raw DN. addDevice
					// copies this text into each device's Organization cell.
					oSItem.Cells[0].Text = weltedex.comm.Common.getOrgDnToPath(oEntry.getDn());

					// If the same DN appears twice, only the first row goes into the hash and
					// receives devices. The later row is still added to the table and stays empty.
					if (!m_oOrgHash.ContainsKey(oEntry.getDn()))
					{
						m_oOrgHash.Add(oEntry.getDn(), oSItem);
					}

					// Every organization row is added to the table, including duplicates that were
					// kept out of the hash.
					tSummary.TableModel.Rows.Add(oSItem);
				}

				/* Add Sub Organizations */
				int nSubCount = 0;
				SummaryItem oSrcSItem = null;
				SummaryItem oDstSItem = null;
				// Every row is compared with every other row, so the cost is n² in the number of
				// organizations. A row counts only if its parent DN equals this row's DN, so only
				// direct children count and grandchildren do not.
				for (nRow = 0; nRow < tSummary.TableModel.Rows.Count; nRow++)
				{
					// This method is the only place that adds rows to tSummary, and it adds only
					// SummaryItem objects, so the cast does not give null in this loop.
					oSrcSItem = tSummary.TableModel.Rows[nRow] as SummaryItem;
					nSubCount = 0;

					for (int i = 0; i < tSummary.TableModel.Rows.Count; i++)
					{
						oDstSItem = tSummary.TableModel.Rows[i] as SummaryItem;
						// A row never counts itself as its own child.
						if (oSrcSItem.OrgDn.CompareTo(oDstSItem.OrgDn) != 0
							&& isSubOrg(oSrcSItem.OrgDn, oDstSItem.OrgDn))
							nSubCount++;
					}
					// The count is stored as text. updateTotal parses it back when it sums the
					// column.
					oSrcSItem.SubOrgCount = nSubCount.ToString();
				}

				/* Add CM, Gatekeeper, Proxy, Gateway */
				sFilter = "(|(objectClass=apocDevice)(objectClass=cmocDevice))";
				// Devices are entries with either object class under the same devices path. Their
				// category is chosen later from apatModelT, not from the object class.
				ArrayList arrDevices = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);

				// Writes the number of device entries found to the DEBUG_PING debug channel.
				Debug.println(DEBUG_PING, "[icmp] 장비 검색 갯수 : " + arrDevices.Count);

				for (nRow = 0; nRow < arrDevices.Count; nRow++)
				{
					oEntry = (CLdapEntry)arrDevices[nRow];
					// Each device has its own try block, so one bad entry skips only that device.
					// A bad entry is one missing apatTag, apatModelT or cmatTerminalRef, or one
					// whose model type is not a number.
					try
					{
						// The parent DN of the device entry is the key used to find its
						// organization row in m_oOrgHash.
						string sDevOrg = weltedex.comm.Common.GetOrgDn(oEntry.getDn());
						string sName = "";
						string sDescription = "";
						string sModel = "";
						string sIpAddr = "";
						// "0" is the default status for types that have no referenced terminal
						// entry.
						string sTerminalStatus = "0";    // CM 장비는 단말 상태가 없음.
						// Index lookups on Attributes return null for a missing key, so reading
						// Value here throws, and the catch below skips the device.
						string sKeepAlive = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
						int nModelType = Int32.Parse(((CAttribute)oEntry.Attributes["apatModelT"]).Value);

						if (oEntry.Attributes.ContainsKey("cn"))
							sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

						if (oEntry.Attributes.ContainsKey("description"))
							sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;

						if (oEntry.Attributes.ContainsKey("apatModel"))
						{
							string sModelDn = ((CAttribute)oEntry.Attributes["apatModel"]).Value;
							sModel = weltedex.comm.Common.GetParsedRdnValue(weltedex.comm.Common.GetRdnText(sModelDn));
						}

						// This first switch decides only where the IP address and terminal status
						// come from. The second switch below decides icon and category.
						switch (nModelType)
						{
							case weltedex.comm.Common.DT_GATEWAY:
							case weltedex.comm.Common.DT_MG_GATEWAY:
							case weltedex.comm.Common.DT_ATS_GATEWAY:
							case weltedex.comm.Common.DT_ATSMG_GATEWAY:
								// All four gateway types read apatIpAddress only. If it is
								// missing, the IP stays empty and telnet, ping and refresh stay
								// disabled for that device.
								if (oEntry.Attributes.ContainsKey("apatIpAddress"))
									sIpAddr = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
								break;

							case weltedex.comm.Common.DT_GATEKEEPER:
							case weltedex.comm.Common.DT_PROXY_SERVER:
                            case weltedex.comm.Common.DT_BELL_GATEWAY:
								// These types read their IP and state from the referenced terminal
								// entry. If getProperty returns null, the IP stays empty and the
								// status stays "0".
								string sTerminalDn = ((CAttribute)oEntry.Attributes["cmatTerminalRef"]).Value;
								// One extra LDAP lookup is made per device of these three types,
								// so the load time grows with their number.
								Hashtable htTerminalProp = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sTerminalDn);
								// arrTemp is just a second name for the same Hashtable, and both
								// null checks below use it.
								Hashtable arrTemp = htTerminalProp;
								if (arrTemp != null && arrTemp.ContainsKey("cmatUserInputIp"))
								{
									sIpAddr = ((CAttribute)arrTemp["cmatUserInputIp"]).Value;
								}
								if (arrTemp != null && arrTemp.ContainsKey("cmatTerminalState"))
								{
									sTerminalStatus = ((CAttribute)arrTemp["cmatTerminalState"]).Value;
								}
								
								break;

							default:
								// Type 2 uses the user-entered IP. All other types prefer the IPv4
								// attribute and fall back to IPv6 only when IPv4 is missing.
								if (nModelType == 2)
								{
									if (oEntry.Attributes.ContainsKey("cmatUserInputIp"))
										sIpAddr = ((CAttribute)oEntry.Attributes["cmatUserInputIp"]).Value;
								}
								else
								{
									if (oEntry.Attributes.ContainsKey("apatIpAddress"))
									{
										sIpAddr = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
									}
									else if (oEntry.Attributes.ContainsKey("apatIp6Address"))
									{
										sIpAddr = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
									}
								}
								break;
						}

						// The row stays null unless the device's parent DN was hashed as an
						// organization.
						SummaryItem oSItem = null;
						// A device whose organization DN is not in the hash (for example, a device
						// in an excluded ou) is left out of every count.
						if (m_oOrgHash.ContainsKey(sDevOrg))
							oSItem = m_oOrgHash[sDevOrg] as SummaryItem;

						if (oSItem != null)
						{
							// The keep-alive tag is given at construction. Name, model, status,
							// IP, description and model type are set on the following lines.
							DeviceItem oItem = new DeviceItem(oEntry.getDn(), sKeepAlive);
							oItem.Name = sName;
		                    oItem.Model = sModel;
							oItem.Status = sTerminalStatus;
		                    oItem.IpAddr = sIpAddr;
		                    oItem.Description = sDescription;
							oItem.ModelType = nModelType;

							// Icons and categories by model type: plain and MG gateways use icon 1
							// as terminals, ATS gateways use icon 2 as terminals, gatekeepers use
							// icon 3 and proxies use icon 4 as trunks, and CMs use icon 5.
							switch (nModelType)
							{
							    case weltedex.comm.Common.DT_GATEWAY:
							    case weltedex.comm.Common.DT_MG_GATEWAY:
									oItem.Cells[1].Image = imgDevice.Images[1];
							        oSItem.addTerminal(oItem);
							        break;

							    case weltedex.comm.Common.DT_ATS_GATEWAY:
							    case weltedex.comm.Common.DT_ATSMG_GATEWAY:
									oItem.Cells[1].Image = imgDevice.Images[2];
							        oSItem.addTerminal(oItem);
							        break;

							    case weltedex.comm.Common.DT_GATEKEEPER:
							        oItem.Cells[1].Image = imgDevice.Images[3];
							        oSItem.addTrunk(oItem);
							        break;

							    case weltedex.comm.Common.DT_PROXY_SERVER:
							        oItem.Cells[1].Image = imgDevice.Images[4];
							        oSItem.addTrunk(oItem);
							        break;

                                // This type uses the same icon as the ATS gateways but is counted
                                // as a trunk, not a terminal.
                                case weltedex.comm.Common.DT_BELL_GATEWAY:
                                    oItem.Cells[1].Image = imgDevice.Images[2];
                                    oSItem.addTrunk(oItem);
                                    break;

							    case weltedex.comm.Common.DT_CM:
									oItem.Cells[1].Image = imgDevice.Images[5];
							        oSItem.addCallManager(oItem);
							        break;

							    // Any model type not listed above is counted as a server.
							    default:
									oItem.Cells[1].Image = imgDevice.Images[5];
							        oSItem.addServer(oItem);
							        break;
							}
						}

					}
					catch (Exception e)
					{
						// Only the failing device is logged. Loading goes on with the next entry
						// and no message is shown.
						Debug.println(e.ToString());
					}
				}

				// Updates are batched so the table repaints once after every row has recomputed
				// its counts.
				tSummary.BeginUpdate();

				// update is called on every row, including rows whose collections stayed empty.
				for (nRow = 0; nRow < tSummary.TableModel.Rows.Count; nRow++)
				{
					oSrcSItem = tSummary.TableModel.Rows[nRow] as SummaryItem;
					if (oSrcSItem != null)
						oSrcSItem.update();
				}

				tSummary.EndUpdate();

				// This must run after the rows update, because the totals are summed from each
				// row's collections.
				updateTotal();
			}
			catch (Exception e)
			{
				// Any exception outside the per-device block, such as a failed organization
				// search, stops the rest of the load, is logged, and is shown to the user.
				Debug.println(e.ToString());
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				((weltedex.comm.DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);

				// The finally block also turns the search limit back on after it was turned off
				// for these full-directory searches.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Recomputes the totals row from scratch on every call by summing all SummaryItem rows. It
		/// keeps no running totals between calls.
		/// </summary>
		public void updateTotal()
		{
			int nSubTotal = 0;
			int nCm = 0;
			int nServer = 0;
			int nTrunk = 0;
			int nTerminal = 0;
			int nTotal = 0;
			int nCmRsp = 0;
			int nServerRsp = 0;
			int nTrunkRsp = 0;
			int nTerminalRsp = 0;

			// Rows that are not SummaryItem objects are skipped by the null check below.
			for (int nRow = 0; nRow < tSummary.TableModel.Rows.Count; nRow++)
			{
				SummaryItem oSrcSItem = tSummary.TableModel.Rows[nRow] as SummaryItem;
				if (oSrcSItem != null)
				{
					// SubOrgCount is stored as text, so it is parsed here. loadDeviceList always
					// sets it from an int, which keeps the parse valid.
					nSubTotal += Int32.Parse(oSrcSItem.SubOrgCount);
					nCm += oSrcSItem.CMs.Count;
					nServer += oSrcSItem.Servers.Count;
					nTrunk += oSrcSItem.Trunks.Count;
					nTerminal += oSrcSItem.Terminals.Count;
					// nTotal comes from each row's own getTotalCount, not from adding the four
					// counters above.
					nTotal += oSrcSItem.getTotalCount();

					nCmRsp += oSrcSItem.getDevRspCount(oSrcSItem.CMs);
					nServerRsp += oSrcSItem.getDevRspCount(oSrcSItem.Servers);
					nTrunkRsp += oSrcSItem.getDevRspCount(oSrcSItem.Trunks);
					nTerminalRsp += oSrcSItem.getDevRspCount(oSrcSItem.Terminals);
				}
			}

			// The overall Up value is the sum of the four category reply counts. It lines up with
			// nTotal only while getTotalCount covers the same four categories.
			int nTotalRsp = nCmRsp + nServerRsp + nTrunkRsp + nTerminalRsp;
			// Cell 1 is the Sub Organization column. It shows only the summed count, with no
			// Down/Up split.
			tSummaryTot.TableModel.Rows[0].Cells[1].Text = nSubTotal.ToString();
			// Each cell is written as Down/Up/Total, matching the "(Down / Up / Total)" label.
			// Down is derived rather than counted, so 10 CMs with 7 replies gives "3/7/10".
			tSummaryTot.TableModel.Rows[0].Cells[2].Text = (nCm - nCmRsp) + "/" + nCmRsp + "/" + nCm;
			tSummaryTot.TableModel.Rows[0].Cells[3].Text = (nServer - nServerRsp) + "/" + nServerRsp + "/" + nServer;
			tSummaryTot.TableModel.Rows[0].Cells[4].Text = (nTrunk - nTrunkRsp) + "/" + nTrunkRsp + "/" + nTrunk;
			tSummaryTot.TableModel.Rows[0].Cells[5].Text = (nTerminal - nTerminalRsp) + "/" + nTerminalRsp + "/" + nTerminal;
			tSummaryTot.TableModel.Rows[0].Cells[6].Text = (nTotal - nTotalRsp) + "/" + nTotalRsp + "/" + nTotal;

			// Colours go through the same SummaryItem helper as the per-organization rows, so the
			// totals row follows the same rule.
			tSummaryTot.TableModel.Rows[0].Cells[2].ForeColor = SummaryItem.getCellColor(nCmRsp, nCm);
			tSummaryTot.TableModel.Rows[0].Cells[3].ForeColor = SummaryItem.getCellColor(nServerRsp, nServer);
			tSummaryTot.TableModel.Rows[0].Cells[4].ForeColor = SummaryItem.getCellColor(nTrunkRsp, nTrunk);
			tSummaryTot.TableModel.Rows[0].Cells[5].ForeColor = SummaryItem.getCellColor(nTerminalRsp, nTerminal);
			tSummaryTot.TableModel.Rows[0].Cells[6].ForeColor = SummaryItem.getCellColor(nTotalRsp, nTotal);
		}

        /// <summary>
        /// Handles the FormClosing event signature and reads StartupAutomaticPoll from the server's
        /// preferences to decide whether to cancel the close.
        /// </summary>
        private void DeviceSummaryFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When polling starts automatically, closing only hides the view, so the polling
            // process and its data stay alive.
            if (((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupAutomaticPoll)
            {
                // Cancelling the close keeps the control and its tables alive. Only Visible
                // changes.
                e.Cancel = true;
                this.Visible = false;
            }
        }

		/// <summary>
		/// After this runs, the server's forms no longer hold this summary view.
		/// </summary>
		private void DeviceSummaryFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Polling stops before the view is removed from the server's form list.
			closePing();

			((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveDevSummaryFrm();
		}

		/// <summary>
		/// Does nothing when no polling process exists. Close is called on every call otherwise.
		/// </summary>
		public void closePing()
		{
			if (m_oPolling != null)
			{
				m_oPolling.Close();
			}
		}

		/// <summary>
		/// Appends one category of a summary row to tDevice without clearing it first. Callers
		/// clear the table beforehand, so they can append several categories or several rows in
		/// turn.
		/// </summary>
		private void addDevice(SummaryItem oItem, int nColumn)
		{
			IDictionaryEnumerator enumerator = null;
			// These case values are cmSummary column indexes: 2 CM, 3 Server, 4 Trunk, 5 Terminal.
			// Any other column adds nothing.
			switch (nColumn)
			{
				case 2:
					enumerator = oItem.CMs.GetEnumerator();
					break;
				case 3:
					enumerator = oItem.Servers.GetEnumerator();
					break;
				case 4:
					enumerator = oItem.Trunks.GetEnumerator();
					break;
				case 5:
					enumerator = oItem.Terminals.GetEnumerator();
					break;
			}

			if (enumerator != null)
			{
				while (enumerator.MoveNext())
				{
					// The collections are read through IDictionaryEnumerator, so the device is the
					// entry's Value, not its key.
					DeviceItem oDevice = enumerator.Value as DeviceItem;
					// Numbering continues from the current row count. When several categories are
					// added in a row, they are numbered 1..n without restarting.
					oDevice.Cells[0].Text = (tDevice.TableModel.Rows.Count + 1).ToString();
					// Cell 6 is the Organization column of cmDevice.
					oDevice.Cells[6].Text = oItem.Cells[0].Text;
					// The keep-alive cell is refreshed from the device's current state each time
					// the device is listed.
					oDevice.updateKeepAlive();

					// The DeviceItem itself becomes the row. Its No. and Organization cells are
					// rewritten whenever it is listed again.
					tDevice.TableModel.Rows.Add(oDevice);
				}
			}
		}

		/// <summary>
		/// The clicked row and column decide what the lower list shows.
		/// </summary>
		private void tSummary_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			loadSummaryToDevice(e.Row, e.Column);
		}

		/// <summary>
		/// Replaces the device list with the devices behind one summary cell. The refresh menu also
		/// calls it to show the devices being re-polled.
		/// </summary>
		private void loadSummaryToDevice(int nRow, int nColumn)
		{
			// If the row is not a SummaryItem, nothing happens and the current device list stays
			// as it is.
			SummaryItem oItem = tSummary.TableModel.Rows[nRow] as SummaryItem;
			if (oItem != null)
			{
				// The list is cleared before the wait cursor and the try block, so an error while
				// adding leaves it partly filled.
				tDevice.TableModel.Rows.Clear();
             
                try
                {
                    this.Cursor = Cursors.WaitCursor;

				    switch (nColumn)
				    {
						case 2: //CM
						case 3: //Server
						case 4: //Trunk
                        case 5: //Terminal
                            // The title joins the column header and the organization path. For
                            // example, a Trunk cell gives "Trunk (path)", where path is the row's
                            // first cell text.
                            lbDeviceTitle.Text = tSummary.ColumnModel.Columns[nColumn].Text + " (" + oItem.Cells[0].Text + ")";
							addDevice(oItem, nColumn);
							break;

                        // Columns 0, 1 and 6 all list every category of the row.
                        default:    //Total
                            lbDeviceTitle.Text = "Total" + " (" + oItem.Cells[0].Text + ")";
							addDevice(oItem, 2); //CM
							addDevice(oItem, 3); //Server
							addDevice(oItem, 4); //Trunk
							addDevice(oItem, 5); //Terminal
							break;
				    }
                }
                catch (Exception e)
                {
                    Debug.println(e.ToString());
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
			}
		}

		/// <summary>
		/// Lists devices from every organization row for the clicked totals column. Columns 2 to 5
		/// pick one category, and any other column lists all four.
		/// </summary>
		private void tSummaryTot_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
		{

            // The totals table has a single row, so this only checks that the click selected it.
            // The loop then collects devices from every organization.
            if (tSummaryTot.SelectedItems.Length > 0)
            {
                XPTable.Models.Row oRow = tSummaryTot.SelectedItems[0];

                // Rows are added in summary-row order, and the No. column keeps counting across
                // organizations, because addDevice numbers from the current row count.
                tDevice.TableModel.Rows.Clear();

                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    for (int i = 0; i < tSummary.TableModel.Rows.Count; i++)
                    {
                        SummaryItem oItem = tSummary.TableModel.Rows[i] as SummaryItem;
                        if (oItem != null)
                        {
                            switch (e.Column)
                            {
                                case 2: //CM
                                case 3: //Server
                                case 4: //Trunk
                                case 5: //Terminal
                                    // The same title is written on each pass of the loop, so it
                                    // ends up being the same text.
                                    lbDeviceTitle.Text = tSummary.ColumnModel.Columns[e.Column].Text + " ( " + "All" + " )";
                                    addDevice(oItem, e.Column);
                                    break;

                                default:
                                    lbDeviceTitle.Text = "Total" + " ( " + "All" + " )";
                                    addDevice(oItem, 2); //CM
                                    addDevice(oItem, 3); //Server
                                    addDevice(oItem, 4); //Trunk
                                    addDevice(oItem, 5); //Terminal
                                    break;
                            }
                        }
                    }
                }
                catch (Exception e2)
                {
                    Debug.println(e2.ToString());
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
		}

		/// <summary>
		/// Also handles the Properties menu item, which InitializeComponent wires to this method,
		/// so both open the same dialog for the selected device.
		/// </summary>
		private void tDevice_DoubleClick(object sender, EventArgs e)
		{
			if (tDevice.SelectedItems.Length > 0)
			{
				// This direct cast throws if the selected row is not a DeviceItem. tDevice rows
				// are filled only by addDevice, which adds DeviceItem objects.
				DeviceItem oDevice = (DeviceItem)tDevice.SelectedItems[0];

                // The property dialog is chosen by model type. Any type not matched falls through
                // to the generic device dialog.
                if (oDevice.ModelType == weltedex.comm.Common.DT_MCD_SERVER)
                { 
                    //AUTO UPGRADE SERVER Properties
                    AutoUpgradeServerPropertiesFrm oFrm = new AutoUpgradeServerPropertiesFrm(null, m_oServerNode, oDevice.Dn);
                    // Each dialog is modal and owned by this control. The selected device's DN is
                    // what tells the dialog which entry to load.
                    oFrm.ShowDialog(this);
                }
                else if (oDevice.ModelType == weltedex.comm.Common.DT_BROADCAST_SERVER)
                {
                    BroadcastingServerPropertiesFrm oFrm = new BroadcastingServerPropertiesFrm(null, m_oServerNode, oDevice.Dn);
                    oFrm.ShowDialog(this);
                }
                else if (oDevice.ModelType == weltedex.comm.Common.DT_BELL_GATEWAY)
                {
                    TrunkGatewayPropertiesFrm oFrm = new TrunkGatewayPropertiesFrm(null, m_oServerNode, oDevice.Dn);
                    oFrm.ShowDialog(this);
                }
                else if (oDevice.ModelType == weltedex.comm.Common.DT_GATEKEEPER)
				{
					GatekeeperPropertiesFrm oFrm = new GatekeeperPropertiesFrm(null, m_oServerNode, oDevice.Dn);
					oFrm.ShowDialog(this);
				}
				else if (oDevice.ModelType == weltedex.comm.Common.DT_PROXY_SERVER)
				{
					ProxyServerPropertiesFrm oFrm = new ProxyServerPropertiesFrm(null, m_oServerNode, oDevice.Dn);
					oFrm.ShowDialog(this);
				}
				else if (oDevice.ModelType == weltedex.comm.Common.DT_CM 
                    || oDevice.ModelType == 11 || oDevice.ModelType == 2 || oDevice.ModelType == 12 || oDevice.ModelType == 13
                    || oDevice.ModelType == 14 || oDevice.ModelType == 15 || oDevice.ModelType == 16)
                {
					// DT_CM and the model type numbers listed in the condition above all open the
					// server dialog, which is built without the leading null argument the other
					// dialogs take.
					ServerPropertiesFrm oFrm = new ServerPropertiesFrm(m_oServerNode, oDevice.Dn);
					oFrm.ShowDialog(this);
				}
				else 
				{
					// The generic dialog gets an empty string as its last argument.
					DevicePropertiesFrm oFrm = new DevicePropertiesFrm(null, m_oServerNode, oDevice.Dn, "");
					oFrm.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// This returns the summary table, not the device table.
		/// </summary>
		public weltedex.share.control.CTable getTable()
		{
			// Callers get the same table instance, not a copy.
			return tSummary;
		}

		private void tDevice_MouseDown(object sender, MouseEventArgs e)
		{
			// Menu state is set on right mouse down, before the context menu opens, so it reflects
			// the selection at that moment.
			if (e.Button == MouseButtons.Right)
			{
				// Everything starts disabled, so a click with no selection leaves the whole menu
				// greyed out.
				miTelnet.Enabled = false;
				miPing.Enabled = false;
				miRefresh.Enabled = false;
				miProperties.Enabled = false;
				
				if (tDevice.SelectedItems.Length > 0)
				{
					DeviceItem oDevice = tDevice.SelectedItems[0] as DeviceItem;
					if(oDevice != null)
						miProperties.Enabled = true;

					// Telnet, ping and refresh are enabled only when the device has an IP address;
					// properties need only a device.
					if (oDevice != null && oDevice.IpAddr.CompareTo("") != 0)
					{
						miTelnet.Enabled = true;
						miPing.Enabled = true;
						miRefresh.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Runs for every mouse button, not just right clicks, and resets the refresh item each
		/// time.
		/// </summary>
		private void tSummary_MouseDown(object sender, MouseEventArgs e)
		{
			// Refresh is enabled only when a summary row is selected at the time of the click.
			miSummaryRefresh.Enabled = false;

			if (tSummary.SelectedItems.Length > 0)
			{
				miSummaryRefresh.Enabled = true;
			}
		}

		/// <summary>
		/// Launches the system telnet client on the selected device's address taken from its IP
		/// Address cell.
		/// </summary>
		private void miTelnet_Click(object sender, EventArgs e)
		{
			if (tDevice.SelectedItems.Length > 0)
			{
				// The inner check repeats the outer one, so the selection is tested twice before
				// the cast.
				if (tDevice.SelectedItems.Length > 0)
				{
					DeviceItem oDevice = (DeviceItem)tDevice.SelectedItems[0];
					// Cell 4 is the IP Address column.
					string sIpAddr = oDevice.Cells[4].Text;
					// CheckHostName returns Unknown for text that is neither a host name nor an IP
					// address, so that text never reaches the command line.
					if (sIpAddr.CompareTo("") != 0 && Uri.CheckHostName(sIpAddr) != UriHostNameType.Unknown)
					{
						try
						{
							// The executable is found by the shell through the normal path search.
							// If it cannot be started, Process.Start throws and the error is
							// shown.
							string sCmd = "telnet.exe";
							System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo(sCmd);
							start.UseShellExecute = true;
                            // The address is the only argument, so telnet uses its default port.
                            start.Arguments = sIpAddr;
							System.Diagnostics.Process.Start(start);
						}
						catch (Exception ex)
						{
							MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						MessageBox.Show(this, "IP Address is not found!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		/// <summary>
		/// Opens a ping window for the selected device. The address is read from its IP Address
		/// cell, as in telnet.
		/// </summary>
		private void miPing_Click(object sender, EventArgs e)
		{
			if (tDevice.SelectedItems.Length > 0)
			{
				if (tDevice.SelectedItems.Length > 0)
				{
					DeviceItem oDevice = (DeviceItem)tDevice.SelectedItems[0];
					// The text comes from the cell, not from the IpAddr property that
					// tDevice_MouseDown checks.
					string sIpAddr = oDevice.Cells[4].Text;
					if (sIpAddr.CompareTo("") != 0 && Uri.CheckHostName(sIpAddr) != UriHostNameType.Unknown)
					{
						//IPv6
						string sCmd = "ping.exe";
						// A colon means an IPv6 address, so the IPv6 ping tool is used.
						if (sIpAddr.IndexOf(":") != -1)
							sCmd = "ping6.exe";

						try
						{
							System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo(sCmd);
							start.UseShellExecute = true;
							start.Arguments = sIpAddr;
							System.Diagnostics.Process.Start(start);
						}
						catch (Exception ex)
						{
							// A launch failure here is shown as a warning, not as an error like
							// the telnet launch.
							MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					else
					{
						MessageBox.Show(this, "IP Address is not found!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		/// <summary>
		/// Sends a single ping for the selected device and redraws its keep-alive cell when the
		/// timer fires.
		/// </summary>
		private void miRefresh_Click(object sender, EventArgs e)
		{
			if (tDevice.SelectedItems.Length > 0)
			{
				DeviceItem oDevice = tDevice.SelectedItems[0] as DeviceItem;
				// A non-null m_oRequestTimer means a refresh is still waiting. That refresh can be
				// a device refresh or a summary refresh, and a second request is ignored until the
				// tick handler sets the field back to null.
				if (oDevice != null && m_oRequestTimer == null)
				{
					this.Cursor = Cursors.WaitCursor;
					
					// The flag is cleared before the ping so that updateKeepAlive shows only the
					// reply to this request and not an earlier one.
					oDevice.IsIcmpReceived = false;
					// The ping goes to the IpAddr property. Whether a reply arrives is read later
					// from the device's IsIcmpReceived state.
					m_oPolling.ping(oDevice.IpAddr);
					
					// The device is saved for DeviceRefresh_TimerEvent, which redraws only this
					// device.
					m_oSelectedDevItem = oDevice;
					m_oRequestTimer = new Timer();
					// The tick handler runs on the UI thread, because this is a Windows Forms
					// timer.
					m_oRequestTimer.Tick += new EventHandler(this.DeviceRefresh_TimerEvent);
					// PollTimeout is in seconds and Timer.Interval is in milliseconds, so a
					// PollTimeout of 5 gives 5000 ms. The keep-alive is read once, when this timer
					// fires, so a reply that arrives later is not shown.
					m_oRequestTimer.Interval = ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollTimeout * 1000;
					m_oRequestTimer.Start();
				}
			}
		}

		/// <summary>
		/// Re-pings one category, or all four, of the selected summary row, then recounts that row
		/// when the timer fires.
		/// </summary>
		private void miSummaryRefresh_Click(object sender, EventArgs e)
		{
			if (tSummary.SelectedItems.Length > 0)
			{
				SummaryItem oItem = tSummary.SelectedItems[0] as SummaryItem;
				if (oItem != null)
				{
                    // This needs a selected cell, because the cell's column decides which category
                    // is refreshed. It also needs no refresh already pending, since
                    // m_oRequestTimer is shared with the device refresh.
                    if (oItem.SelectedItems.Length > 0 && m_oRequestTimer == null)
                    {
                        this.Cursor = Cursors.WaitCursor;

                        // The first selected cell of the row chooses the category. Its Index is
                        // compared with the SS_ constants below.
                        XPTable.Models.Cell oCell = oItem.SelectedItems[0];
                        switch (oCell.Index)
                        {
                            case weltedex.comm.Common.SS_CM:
                                {
                                    oItem.clearIcmpFlag(DeviceCategory.dcCm);
                                    // A single-category request starts its count at 0. The
                                    // returned value is not used.
                                    m_oPolling.requestPing(oItem.CMs, 0);
                                }
                                break;
                            case weltedex.comm.Common.SS_SERVER:
                                {
                                    oItem.clearIcmpFlag(DeviceCategory.dcServer);
                                    m_oPolling.requestPing(oItem.Servers, 0);
                                }
                                break;
                            case weltedex.comm.Common.SS_TRUNK:
                                {
                                    oItem.clearIcmpFlag(DeviceCategory.dcTrunk);
                                    m_oPolling.requestPing(oItem.Trunks, 0);
                                }
                                break;
                            case weltedex.comm.Common.SS_TERMINAL:
                                {
                                    oItem.clearIcmpFlag(DeviceCategory.dcTerminal);
                                    m_oPolling.requestPing(oItem.Terminals, 0);
                                }
                                break;
                            default:
                                {
                                    // Each requestPing call gets the count returned by the
                                    // previous one. All four categories therefore share one
                                    // running value that starts at 0, instead of each starting
                                    // again from 0.
                                    int nTick = 0;
                                    // Flags are cleared for dcServers and dcTerminal before any
                                    // ping goes out, so stale replies do not count toward the new
                                    // totals.
                                    oItem.clearIcmpFlag(DeviceCategory.dcServers);
                                    oItem.clearIcmpFlag(DeviceCategory.dcTerminal);
                                    nTick = m_oPolling.requestPing(oItem.CMs, nTick);
                                    nTick = m_oPolling.requestPing(oItem.Servers, nTick);
                                    nTick = m_oPolling.requestPing(oItem.Trunks, nTick);
                                    nTick = m_oPolling.requestPing(oItem.Terminals, nTick);
                                }
                                break;
                        }

                        // The lower list is rebuilt for the same row and column, so it shows the
                        // devices being re-polled.
                        loadSummaryToDevice(oItem.Index, oCell.Index);

                        // The row is saved for SummaryRefresh_TimerEvent, which recounts only this
                        // row.
                        m_oSelectedSummaryItem = oItem;
                        m_oRequestTimer = new Timer();
                        m_oRequestTimer.Tick += new EventHandler(this.SummaryRefresh_TimerEvent);
                        // Seconds are converted to milliseconds, as in the device refresh. The
                        // summary row recounts once, when the timer fires.
                        m_oRequestTimer.Interval = ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollTimeout * 1000;
                        m_oRequestTimer.Start();
                    }
				}
			}
		}

		/// <summary>
		/// Ends a device refresh. It redraws the saved device, restores the cursor, and releases
		/// the shared timer.
		/// </summary>
		private void DeviceRefresh_TimerEvent(object sender, EventArgs e)
		{
			if (m_oSelectedDevItem != null)
			{
				// The keep-alive is redrawn whether or not a reply came in. A missing reply shows
				// as the cleared flag.
				m_oSelectedDevItem.updateKeepAlive();
			}

			this.Cursor = Cursors.Default;
			// The timer is stopped, disposed and set to null, which reopens both refresh menus.
			// Skipping any of these leaves refresh blocked or the timer firing again.
			m_oRequestTimer.Stop();
			m_oRequestTimer.Dispose();
			m_oRequestTimer = null;
		}

		/// <summary>
		/// Ends a summary refresh. It recounts the saved row, restores the cursor, and releases the
		/// shared timer in the same way as the device refresh.
		/// </summary>
		private void SummaryRefresh_TimerEvent(object sender, EventArgs e)
		{
			if (m_oSelectedSummaryItem != null)
			{
				// update recounts only this row's cells from its collections.
				m_oSelectedSummaryItem.update();
			}

			this.Cursor = Cursors.Default;
			// Stopping, disposing and nulling the timer here lets the next device or summary
			// refresh start.
			m_oRequestTimer.Stop();
			m_oRequestTimer.Dispose();
			m_oRequestTimer = null;
		}
	}
}
