/*
 * Loads call-log records into a two-level tree list, with one bold row per day and one child row
 * per record. The records come from one of three sources: log files picked on this PC, a
 * PostgreSQL call table reached through Common.DM, or a call manager searched by
 * RemoteCMCallLogFinder. The Load button opens CallFilterFrm and, on OK, runs the chosen loader.
 * Local records go through FilterPass, which applies the shared date range and the filter lists
 * filled by AddFilter. Every load ends by rebuilding the per-call summary tree from the detail
 * tree. The Excel export reads both trees back, either as a full dump or grouped by the
 * CFilterInfo entries in m_AlPattern.
 */
namespace weltedex.ui.tools
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using weltedex.share;
	using weltedex.share.control;
	using weltedex.comm;
	using weltedex.io;
	using weltedex.ui.tools.prop;
	using System.Reflection;
	using System.Text;
	using System.IO;
	using Npgsql;

	using System.Diagnostics;
	using Excel = Microsoft.Office.Interop.Excel;

	/// <summary>
	/// Holds one loaded data set at a time. Every load path clears m_oDateGroup and the detail list
	/// before refilling them, and the summary list is always rebuilt from the detail list, never
	/// read from a source directly.
	/// </summary>
	public class CallHistoryFrm : weltedex.share.control.ContentControl
	{
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Display names for the filter kinds. setFilterKind turns a KIND_CODE value into one of
		/// these for the Excel group labels, and the load handler compares m_searchTypeDuration
		/// with KIND_TEXT_DURATION.
		/// </summary>
		public const string KIND_TEXT_PHONE = "Phone Number";
		public const string KIND_TEXT_IP = "IP Address";
		public const string KIND_TEXT_MAC = "Mac Address";
		public const string KIND_TEXT_USER_NAME = "User Name";
		public const string KIND_TEXT_CALL_ID = "Call Id";
		public const string KIND_TEXT_CALL_STATE = "Call State";
		public const string KIND_TEXT_DURATION = "Duration";
		public const string KIND_TEXT_CALL_PATTERN = "Call Pattern";

		/// <summary>
		/// Kind codes accepted by AddFilter; each one routes a value into its own filter list. A
		/// code outside 1–8 is ignored by AddFilter's switch.
		/// </summary>
		public const int KIND_CODE_PHONE = 1;
		public const int KIND_CODE_IP = 2;
		public const int KIND_CODE_MAC = 3;
		public const int KIND_CODE_USER_NAME = 4;
		public const int KIND_CODE_CALL_ID = 5;
		public const int KIND_CODE_CALL_STATE = 6;
		public const int KIND_CODE_DURATION = 7;
		public const int KIND_CODE_CALL_PATTERN = 8;
		
		/// <summary>
		/// Owning frame; used only to call InitDB when the database manager is missing.
		/// </summary>
		private MainFrm m_oframe;
		/// <summary>
		/// Server node whose DS is cast to DServer for LDAP lookups and for the call-manager host
		/// used in the SQL query.
		/// </summary>
		private MenuNode m_oServerNode;
		
		// 조회조건.
		private DateTime m_oStartDateTime;
		/// <summary>
		/// Inclusive date range. InitFilter sets it to the current day; it is used by
		/// TimeFilterPass, FileFilterPass, the SQL query and the Excel header lines.
		/// </summary>
		private DateTime m_oEndDateTime;
		
		// 상세조건.
		private ArrayList m_oPhoneAddressFilters;
		/// <summary>
		/// Filter lists, one per kind. Local filtering parses each entry with callSplit and
		/// database filtering parses it with CAttributeToken, so an entry looks like
		/// "calling-A&amp;called-B", "calling-A", "called-B" or a bare value.
		/// </summary>
		private ArrayList m_oIPAddressFilters;
		private ArrayList m_oMacAddressFilters;
		private ArrayList m_oUserNameFilters;
		private ArrayList m_oCallIdFilters;
		private ArrayList m_oCallStateFilters;
		private ArrayList m_oCallDurationFilters;
		private ArrayList m_oCallPatternsFilters;
		
		// 데이터 원본.
		private string[] m_aLogFiles;

		private SortOrder m_enSummarySortOrder;
		
		/// <summary>
		/// Maps a "yyyy-MM-dd" key to its day row in m_lvCallHistory. It must be cleared whenever
		/// that list is cleared; otherwise new records are attached to day rows that are no longer
		/// shown.
		/// </summary>
		private Hashtable m_oDateGroup;

		private System.Windows.Forms.ContextMenu m_cmCallHistory;
		private System.Windows.Forms.MenuItem m_cmiCallHistoryProp;
		private Panel m_pnlCallHistoryControl;

		private CRadioButton rbRemoteDB;
		private CRadioButton rbLocalLog;
		private GroupBox groupBox1;
		private Button m_btnLoad;
		private OpenFileDialog openLogFileDialog;
		private Button btExport;
		/// <summary>
		/// Excel interop objects created by initExcel for one export; oRng is reused only to set
		/// number formats on single cells.
		/// </summary>
		public Excel.Application oXL;
		public Excel.Workbook oWB;
		public Excel.Range oRng;
		public Excel.Worksheet CallHistorySheet;
		public Excel.Worksheet SummarySheet;
		private CComboBox cbMode;
		private GroupBox gbViewMode;
		private TreeListView m_lvSummary;
		private System.Windows.Forms.ColumnHeader m_sumCallId;
		private System.Windows.Forms.ColumnHeader m_sumDuration;
		private System.Windows.Forms.ColumnHeader m_sumInitiated;
		private System.Windows.Forms.ColumnHeader m_sumCallingNumber;
		private System.Windows.Forms.ColumnHeader m_sumEstablished;
		private System.Windows.Forms.ColumnHeader m_sumDisconnected;
		/// <summary>
		/// Duration token of the most recent record added by AddCallHistoryToGroup.
		/// </summary>
		private string sDuration;

		/// <summary>
		/// Filter description written into the "Filter :" line of the export. btExport_Click treats
		/// null, empty or "No Filter." as "no filter" and dumps everything through exportExcel.
		/// </summary>
		public StringBuilder m_Filters;
		/// <summary>
		/// Call IDs collected by CallTraceInfoFilterPass when a duration filter matches while
		/// bIsTrue is false. LoadLocalCallHistory hands them to RetryFilter at the end of a file.
		/// </summary>
		private System.Collections.ArrayList m_DurationFilter;
		/// <summary>
		/// While false, duration matches record their call ID in m_DurationFilter. The load handler
		/// sets it when the chosen search type is not Duration, and RetryFilter sets it so the
		/// second pass collects nothing.
		/// </summary>
		private bool bIsTrue = false;
		private bool bIsTrue2 = false;
		public int m_searchTypeSelectedIndex = 0;
		private System.Windows.Forms.ColumnHeader m_sumCalledNumber;
		private TreeListView m_lvCallHistory;
		private System.Windows.Forms.ColumnHeader m_ColDate;
		private System.Windows.Forms.ColumnHeader m_ColCallID;
		private System.Windows.Forms.ColumnHeader m_ColCallT;
		private System.Windows.Forms.ColumnHeader m_ColState;
		private System.Windows.Forms.ColumnHeader m_ColStateCause;
		private System.Windows.Forms.ColumnHeader m_ColCallingNum;
		private System.Windows.Forms.ColumnHeader m_ColCallingIP;
		private System.Windows.Forms.ColumnHeader m_ColCallingUser;
		private System.Windows.Forms.ColumnHeader m_ColCalledNum;
		private System.Windows.Forms.ColumnHeader m_ColCalledIP;
		private System.Windows.Forms.ColumnHeader m_ColCalledUser;
		private System.Windows.Forms.ColumnHeader m_ColDuration;
		/// <summary>
		/// Chosen search type text. The load handler calls Equals on it after the filter dialog
		/// returns OK, so it must be set by then.
		/// </summary>
		public string m_searchTypeDuration;
		/// <summary>
		/// CFilterInfo entries that drive the grouped Excel export; btExport_Click sorts them into
		/// buckets by nKind.
		/// </summary>
		public ArrayList m_AlPattern;
		/// <summary>
		/// Created on the first Call Manager load and reused for every later one.
		/// </summary>
		private RemoteCMCallLogFinder m_oRemoteCmFinder = null;
		/// <summary>
		/// EXCEL process list. getExcelId fills arlProcessID from it before Excel is started, so
		/// killExcel can stop only the processes that appeared afterwards.
		/// </summary>
		private Process[] excelProcess;
		private bool m_bDateTimeChanged = false;
		/// <summary>
		/// Set by AddFilter and cleared by InitFilter. FilterPass consults CallTraceInfoFilterPass
		/// only while this is true.
		/// </summary>
		private bool m_bIsCallFilterEnable = false;
		/// <summary>
		/// FilterPass rejects every record whose PRI differs from this value.
		/// </summary>
		private int PRI_CALL = 142;
		private GroupBox groupBox3;
		private CCheckBox cbCompletionCall;
		private CCheckBox cbInCompletionCall;
		private GroupBox groupBox4;
		private CCheckBox cbInternalCall;
		private CCheckBox cbExternalCall;
		private CRadioButton rbRemoteCM;
		private ColumnHeader m_ColDisconnectTime;
		/// <summary>
		/// Row limit between 0 and 10000, 1000 by default; exposed through getLimitCount.
		/// </summary>
		private NumericUpDown nudLimit;
		private Label label1;
		private ArrayList arlProcessID;
		/// <summary>
		/// Starts at zero and is incremented only in the branch that requires it to be non-zero, so
		/// setDateTimeFilterChanged always stores true.
		/// </summary>
		private int m_nChangedCount = 0;


		public CallHistoryFrm(MainFrm oframe, MenuNode oServerNode)
		{
			// The server node must be set before the constructor ends, because loadSummaryList at
			// the bottom queries its directory.
			m_oframe = oframe;
			m_oServerNode = oServerNode;
			
			//
			// Windows Form Designer support
			//
			InitializeComponent();
			
			initComponent();
			
			// The lists are created before InitFilter, which calls Clear on each of them.
			m_oPhoneAddressFilters = new ArrayList();
			m_oIPAddressFilters = new ArrayList();
			m_oMacAddressFilters = new ArrayList();
			m_oUserNameFilters = new ArrayList();
			m_oCallIdFilters = new ArrayList();
			m_oCallStateFilters = new ArrayList();
			m_oCallDurationFilters = new ArrayList();
			this.m_DurationFilter = new ArrayList();
			m_oCallPatternsFilters = new ArrayList();

			InitFilter();
			
			m_oDateGroup = new Hashtable();

			// Checking this radio button fires rbLocalLog_CheckedChanged, which sets the column
			// widths and resets the view-mode combo to Detail.
			rbLocalLog.Checked = true;
			cbMode.SelectedIndex = 0;
			m_lvCallHistory.Visible = true;
			m_AlPattern = new ArrayList();


			// The Event Manager source is offered only when the event source type is the EM type.
			if(Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_T_EM)
			{
				rbRemoteDB.Enabled = true;
			}
			else
			{
				rbRemoteDB.Enabled = false;
			}

			// With an empty detail list this adds no call rows, but it still runs the trunk LDAP
			// queries. A failure there is shown in a message box instead of stopping construction.
			loadSummaryList();
		}
		
		/// <summary>
		/// Disposes only the designer container. The Excel objects are not touched here; an export
		/// ends by killing the EXCEL processes it started.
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
		
		/// <summary>
		/// Designer layout: a top panel docked over two fill-docked tree lists that share the same
		/// area, only one of them visible at a time. All four charge and completion checkboxes
		/// share one handler, and so do the three source radio buttons. The Disconnect Time column
		/// starts at width 0.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallHistoryFrm));
			System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.m_cmCallHistory = new System.Windows.Forms.ContextMenu();
			this.m_cmiCallHistoryProp = new System.Windows.Forms.MenuItem();
			this.m_pnlCallHistoryControl = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.nudLimit = new System.Windows.Forms.NumericUpDown();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cbExternalCall = new weltedex.share.control.CCheckBox();
			this.cbInternalCall = new weltedex.share.control.CCheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbInCompletionCall = new weltedex.share.control.CCheckBox();
			this.cbCompletionCall = new weltedex.share.control.CCheckBox();
			this.gbViewMode = new System.Windows.Forms.GroupBox();
			this.cbMode = new weltedex.share.control.CComboBox();
			this.btExport = new System.Windows.Forms.Button();
			this.m_btnLoad = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbRemoteCM = new weltedex.share.control.CRadioButton();
			this.rbLocalLog = new weltedex.share.control.CRadioButton();
			this.rbRemoteDB = new weltedex.share.control.CRadioButton();
			this.openLogFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.m_lvSummary = new System.Windows.Forms.TreeListView();
			this.m_sumCallId = new System.Windows.Forms.ColumnHeader();
			this.m_sumCallingNumber = new System.Windows.Forms.ColumnHeader();
			this.m_sumCalledNumber = new System.Windows.Forms.ColumnHeader();
			this.m_sumInitiated = new System.Windows.Forms.ColumnHeader();
			this.m_sumEstablished = new System.Windows.Forms.ColumnHeader();
			this.m_sumDisconnected = new System.Windows.Forms.ColumnHeader();
			this.m_sumDuration = new System.Windows.Forms.ColumnHeader();
			this.m_lvCallHistory = new System.Windows.Forms.TreeListView();
			this.m_ColDate = new System.Windows.Forms.ColumnHeader();
			this.m_ColCallID = new System.Windows.Forms.ColumnHeader();
			this.m_ColCallT = new System.Windows.Forms.ColumnHeader();
			this.m_ColState = new System.Windows.Forms.ColumnHeader();
			this.m_ColStateCause = new System.Windows.Forms.ColumnHeader();
			this.m_ColCallingNum = new System.Windows.Forms.ColumnHeader();
			this.m_ColCallingIP = new System.Windows.Forms.ColumnHeader();
			this.m_ColCallingUser = new System.Windows.Forms.ColumnHeader();
			this.m_ColCalledNum = new System.Windows.Forms.ColumnHeader();
			this.m_ColCalledIP = new System.Windows.Forms.ColumnHeader();
			this.m_ColCalledUser = new System.Windows.Forms.ColumnHeader();
			this.m_ColDuration = new System.Windows.Forms.ColumnHeader();
			this.m_ColDisconnectTime = new System.Windows.Forms.ColumnHeader();
			this.m_pnlCallHistoryControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLimit)).BeginInit();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.gbViewMode.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// m_cmCallHistory
			// 
			this.m_cmCallHistory.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_cmiCallHistoryProp});
			// 
			// m_cmiCallHistoryProp
			// 
			this.m_cmiCallHistoryProp.Index = 0;
			this.m_cmiCallHistoryProp.Text = "Properties";
			this.m_cmiCallHistoryProp.Click += new System.EventHandler(this.m_cmiCallHistoryProp_Click);
			// 
			// m_pnlCallHistoryControl
			// 
			this.m_pnlCallHistoryControl.Controls.Add(this.label1);
			this.m_pnlCallHistoryControl.Controls.Add(this.nudLimit);
			this.m_pnlCallHistoryControl.Controls.Add(this.groupBox4);
			this.m_pnlCallHistoryControl.Controls.Add(this.groupBox3);
			this.m_pnlCallHistoryControl.Controls.Add(this.gbViewMode);
			this.m_pnlCallHistoryControl.Controls.Add(this.btExport);
			this.m_pnlCallHistoryControl.Controls.Add(this.m_btnLoad);
			this.m_pnlCallHistoryControl.Controls.Add(this.groupBox1);
			this.m_pnlCallHistoryControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pnlCallHistoryControl.Location = new System.Drawing.Point(0, 0);
			this.m_pnlCallHistoryControl.Name = "m_pnlCallHistoryControl";
			this.m_pnlCallHistoryControl.Size = new System.Drawing.Size(752, 104);
			this.m_pnlCallHistoryControl.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 71);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(28, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Limit";
			// 
			// nudLimit
			// 
			this.nudLimit.Location = new System.Drawing.Point(46, 68);
			this.nudLimit.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.nudLimit.Name = "nudLimit";
			this.nudLimit.Size = new System.Drawing.Size(82, 20);
			this.nudLimit.TabIndex = 10;
			this.nudLimit.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cbExternalCall);
			this.groupBox4.Controls.Add(this.cbInternalCall);
			this.groupBox4.Location = new System.Drawing.Point(434, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(125, 80);
			this.groupBox4.TabIndex = 9;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Charge";
			// 
			// cbExternalCall
			// 
			this.cbExternalCall.AutoSize = true;
			this.cbExternalCall.Checked = true;
			this.cbExternalCall.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbExternalCall.Location = new System.Drawing.Point(16, 48);
			this.cbExternalCall.Name = "cbExternalCall";
			this.cbExternalCall.Size = new System.Drawing.Size(60, 17);
			this.cbExternalCall.TabIndex = 1;
			this.cbExternalCall.Text = "Charge";
			this.cbExternalCall.CheckedChanged += new System.EventHandler(this.cbCompletionCall_CheckedChanged);
			// 
			// cbInternalCall
			// 
			this.cbInternalCall.AutoSize = true;
			this.cbInternalCall.Checked = true;
			this.cbInternalCall.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbInternalCall.Location = new System.Drawing.Point(16, 24);
			this.cbInternalCall.Name = "cbInternalCall";
			this.cbInternalCall.Size = new System.Drawing.Size(83, 17);
			this.cbInternalCall.TabIndex = 0;
			this.cbInternalCall.Text = "Free charge";
			this.cbInternalCall.CheckedChanged += new System.EventHandler(this.cbCompletionCall_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbInCompletionCall);
			this.groupBox3.Controls.Add(this.cbCompletionCall);
			this.groupBox3.Location = new System.Drawing.Point(298, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(121, 80);
			this.groupBox3.TabIndex = 8;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Call Type";
			// 
			// cbInCompletionCall
			// 
			this.cbInCompletionCall.AutoSize = true;
			this.cbInCompletionCall.Checked = true;
			this.cbInCompletionCall.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbInCompletionCall.Location = new System.Drawing.Point(16, 48);
			this.cbInCompletionCall.Name = "cbInCompletionCall";
			this.cbInCompletionCall.Size = new System.Drawing.Size(86, 17);
			this.cbInCompletionCall.TabIndex = 1;
			this.cbInCompletionCall.Text = "Incompletion";
			this.cbInCompletionCall.CheckedChanged += new System.EventHandler(this.cbCompletionCall_CheckedChanged);
			// 
			// cbCompletionCall
			// 
			this.cbCompletionCall.AutoSize = true;
			this.cbCompletionCall.Checked = true;
			this.cbCompletionCall.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbCompletionCall.Location = new System.Drawing.Point(16, 24);
			this.cbCompletionCall.Name = "cbCompletionCall";
			this.cbCompletionCall.Size = new System.Drawing.Size(78, 17);
			this.cbCompletionCall.TabIndex = 0;
			this.cbCompletionCall.Text = "Completion";
			this.cbCompletionCall.CheckedChanged += new System.EventHandler(this.cbCompletionCall_CheckedChanged);
			// 
			// gbViewMode
			// 
			this.gbViewMode.Controls.Add(this.cbMode);
			this.gbViewMode.Location = new System.Drawing.Point(15, 8);
			this.gbViewMode.Name = "gbViewMode";
			this.gbViewMode.Size = new System.Drawing.Size(113, 54);
			this.gbViewMode.TabIndex = 7;
			this.gbViewMode.TabStop = false;
			this.gbViewMode.Text = "View Mode";
			// 
			// cbMode
			// 
			this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMode.Items.AddRange(new object[] {
            "Detail ",
            "Summary"});
			this.cbMode.Location = new System.Drawing.Point(16, 20);
			this.cbMode.Name = "cbMode";
			this.cbMode.Size = new System.Drawing.Size(80, 21);
			this.cbMode.TabIndex = 6;
			this.cbMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
			// 
			// btExport
			// 
			this.btExport.Location = new System.Drawing.Point(572, 53);
			this.btExport.Name = "btExport";
			this.btExport.Size = new System.Drawing.Size(92, 34);
			this.btExport.TabIndex = 5;
			this.btExport.Text = "Excel Export";
			this.btExport.Click += new System.EventHandler(this.btExport_Click);
			// 
			// m_btnLoad
			// 
			this.m_btnLoad.Location = new System.Drawing.Point(572, 14);
			this.m_btnLoad.Name = "m_btnLoad";
			this.m_btnLoad.Size = new System.Drawing.Size(92, 34);
			this.m_btnLoad.TabIndex = 4;
			this.m_btnLoad.Text = "Load";
			this.m_btnLoad.Click += new System.EventHandler(this.m_btnLoad_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbRemoteCM);
			this.groupBox1.Controls.Add(this.rbLocalLog);
			this.groupBox1.Controls.Add(this.rbRemoteDB);
			this.groupBox1.Location = new System.Drawing.Point(144, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(138, 80);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Call Log Source";
			// 
			// rbRemoteCM
			// 
			this.rbRemoteCM.AutoSize = true;
			this.rbRemoteCM.Location = new System.Drawing.Point(16, 37);
			this.rbRemoteCM.Name = "rbRemoteCM";
			this.rbRemoteCM.Size = new System.Drawing.Size(87, 17);
			this.rbRemoteCM.TabIndex = 2;
			this.rbRemoteCM.Text = "Call Manager";
			this.rbRemoteCM.CheckedChanged += new System.EventHandler(this.rbLocalLog_CheckedChanged);
			// 
			// rbLocalLog
			// 
			this.rbLocalLog.AutoSize = true;
			this.rbLocalLog.Location = new System.Drawing.Point(16, 19);
			this.rbLocalLog.Name = "rbLocalLog";
			this.rbLocalLog.Size = new System.Drawing.Size(39, 17);
			this.rbLocalLog.TabIndex = 1;
			this.rbLocalLog.Text = "PC";
			this.rbLocalLog.CheckedChanged += new System.EventHandler(this.rbLocalLog_CheckedChanged);
			// 
			// rbRemoteDB
			// 
			this.rbRemoteDB.AutoSize = true;
			this.rbRemoteDB.Location = new System.Drawing.Point(16, 55);
			this.rbRemoteDB.Name = "rbRemoteDB";
			this.rbRemoteDB.Size = new System.Drawing.Size(98, 17);
			this.rbRemoteDB.TabIndex = 3;
			this.rbRemoteDB.Text = "Event Manager";
			this.rbRemoteDB.CheckedChanged += new System.EventHandler(this.rbLocalLog_CheckedChanged);
			// 
			// openLogFileDialog
			// 
			this.openLogFileDialog.Filter = "log files (*.log)|*.log";
			this.openLogFileDialog.Multiselect = true;
			this.openLogFileDialog.RestoreDirectory = true;
			// 
			// m_lvSummary
			// 
			this.m_lvSummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_sumCallId,
            this.m_sumCallingNumber,
            this.m_sumCalledNumber,
            this.m_sumInitiated,
            this.m_sumEstablished,
            this.m_sumDisconnected,
            this.m_sumDuration});
			treeListViewItemCollectionComparer2.Column = 0;
			treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.m_lvSummary.Comparer = treeListViewItemCollectionComparer2;
			this.m_lvSummary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvSummary.GridLines = true;
			this.m_lvSummary.Location = new System.Drawing.Point(0, 0);
			this.m_lvSummary.MultiSelect = false;
			this.m_lvSummary.Name = "m_lvSummary";
			this.m_lvSummary.PlusMinusLineColor = System.Drawing.Color.Transparent;
			this.m_lvSummary.Size = new System.Drawing.Size(752, 466);
			this.m_lvSummary.SmallImageList = this.imageList1;
			this.m_lvSummary.TabIndex = 4;
			this.m_lvSummary.UseCompatibleStateImageBehavior = false;
			// 
			// m_sumCallId
			// 
			this.m_sumCallId.Text = "Date/Call ID";
			this.m_sumCallId.Width = 105;
			// 
			// m_sumCallingNumber
			// 
			this.m_sumCallingNumber.Text = "Calling Num";
			this.m_sumCallingNumber.Width = 110;
			// 
			// m_sumCalledNumber
			// 
			this.m_sumCalledNumber.Text = "Called Num";
			this.m_sumCalledNumber.Width = 119;
			// 
			// m_sumInitiated
			// 
			this.m_sumInitiated.Text = "Initiated Time";
			this.m_sumInitiated.Width = 114;
			// 
			// m_sumEstablished
			// 
			this.m_sumEstablished.Text = "Established Time";
			this.m_sumEstablished.Width = 114;
			// 
			// m_sumDisconnected
			// 
			this.m_sumDisconnected.Text = "Disconnected Time";
			this.m_sumDisconnected.Width = 147;
			// 
			// m_sumDuration
			// 
			this.m_sumDuration.Text = "Call Duration";
			this.m_sumDuration.Width = 113;
			// 
			// m_lvCallHistory
			// 
			this.m_lvCallHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColDate,
            this.m_ColCallID,
            this.m_ColCallT,
            this.m_ColState,
            this.m_ColStateCause,
            this.m_ColCallingNum,
            this.m_ColCallingIP,
            this.m_ColCallingUser,
            this.m_ColCalledNum,
            this.m_ColCalledIP,
            this.m_ColCalledUser,
            this.m_ColDuration,
            this.m_ColDisconnectTime});
			treeListViewItemCollectionComparer1.Column = 0;
			treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.m_lvCallHistory.Comparer = treeListViewItemCollectionComparer1;
			this.m_lvCallHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvCallHistory.GridLines = true;
			this.m_lvCallHistory.Location = new System.Drawing.Point(0, 0);
			this.m_lvCallHistory.MultiSelect = false;
			this.m_lvCallHistory.Name = "m_lvCallHistory";
			this.m_lvCallHistory.PlusMinusLineColor = System.Drawing.Color.Transparent;
			this.m_lvCallHistory.Size = new System.Drawing.Size(752, 466);
			this.m_lvCallHistory.SmallImageList = this.imageList1;
			this.m_lvCallHistory.Sorting = System.Windows.Forms.SortOrder.None;
			this.m_lvCallHistory.TabIndex = 5;
			this.m_lvCallHistory.UseCompatibleStateImageBehavior = false;
			this.m_lvCallHistory.Visible = false;
			// 
			// m_ColDate
			// 
			this.m_ColDate.Text = "Date/Time";
			this.m_ColDate.Width = 110;
			// 
			// m_ColCallID
			// 
			this.m_ColCallID.Text = "Call ID";
			this.m_ColCallID.Width = 55;
			// 
			// m_ColCallT
			// 
			this.m_ColCallT.Text = "Call Type";
			this.m_ColCallT.Width = 90;
			// 
			// m_ColState
			// 
			this.m_ColState.Text = "Call State";
			this.m_ColState.Width = 90;
			// 
			// m_ColStateCause
			// 
			this.m_ColStateCause.Text = "State Cause";
			this.m_ColStateCause.Width = 90;
			// 
			// m_ColCallingNum
			// 
			this.m_ColCallingNum.Text = "Calling Number";
			this.m_ColCallingNum.Width = 100;
			// 
			// m_ColCallingIP
			// 
			this.m_ColCallingIP.Text = "Calling IP";
			this.m_ColCallingIP.Width = 100;
			// 
			// m_ColCallingUser
			// 
			this.m_ColCallingUser.Text = "Calling User";
			this.m_ColCallingUser.Width = 80;
			// 
			// m_ColCalledNum
			// 
			this.m_ColCalledNum.Text = "Called Number";
			this.m_ColCalledNum.Width = 100;
			// 
			// m_ColCalledIP
			// 
			this.m_ColCalledIP.Text = "Called IP";
			this.m_ColCalledIP.Width = 100;
			// 
			// m_ColCalledUser
			// 
			this.m_ColCalledUser.Text = "Called User";
			this.m_ColCalledUser.Width = 80;
			// 
			// m_ColDuration
			// 
			this.m_ColDuration.Text = "Duration";
			this.m_ColDuration.Width = 80;
			// 
			// m_ColDisconnectTime
			// 
			this.m_ColDisconnectTime.Text = "Disconnect Time";
			this.m_ColDisconnectTime.Width = 0;
			// 
			// CallHistoryFrm
			// 
			this.Controls.Add(this.m_pnlCallHistoryControl);
			this.Controls.Add(this.m_lvCallHistory);
			this.Controls.Add(this.m_lvSummary);
			this.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.Name = "CallHistoryFrm";
			this.Size = new System.Drawing.Size(752, 466);
			this.Load += new System.EventHandler(this.CallHistoryFrm_Load);
			this.Controls.SetChildIndex(this.m_pnlCallHistoryControl, 0);
			this.Controls.SetChildIndex(this.m_lvSummary, 0);
			this.Controls.SetChildIndex(this.m_lvCallHistory, 0);
			this.m_pnlCallHistoryControl.ResumeLayout(false);
			this.m_pnlCallHistoryControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLimit)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.gbViewMode.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Sets the text shown for this content control.
		/// </summary>
		private void initComponent()
		{
			this.Text = "Call History";
		}

		public System.DateTime StartTime {
			get { return m_oStartDateTime; }
		}

		public System.DateTime EndTime {
			get { return m_oEndDateTime; }
		}
		
		/// <summary>
		/// Each property returns the live list, so a caller that adds to it changes what the next
		/// load filters by.
		/// </summary>
		public ArrayList PhoneAddressFilter {
			get { return m_oPhoneAddressFilters; }
		}
		
		public ArrayList IPAddressFilter {
			get { return m_oIPAddressFilters; }
		}
		
		public ArrayList MacAddressFilter {
			get { return m_oMacAddressFilters; }
		}
		
		public ArrayList UserNameFilter {
			get { return m_oUserNameFilters; }
		}
		
		public ArrayList CallIdFilter {
			get { return m_oCallIdFilters; }
		}
		
		public ArrayList CallStateFilter {
			get { return m_oCallStateFilters; }
		}
		
		public ArrayList CallDurationFilter {
			get { return m_oCallDurationFilters; }
		}

		public ArrayList CallPattenFilter {
			get { return m_oCallPatternsFilters; }
		}

		/***************************
		  * Load local call history
		***************************/


		public void LoadLocalCallHistory()
		{			
			// Splits each file into records at backslash characters and parses each record as a
			// CSyslog with "LOG " in front. Records that pass FilterPass are added to the day
			// groups. BeginUpdate stops repainting until the finally block calls EndUpdate.
			m_lvCallHistory.BeginUpdate();
			try
			{
				for (int j = 0; j < m_aLogFiles.Length; j++)
				{
					// FileShare.ReadWrite lets a file be read while another process still has it
					// open for writing.
					FileStream fileStream = new FileStream(m_aLogFiles[j], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					if(fileStream != null)
					{
						// The stream is decoded as UTF-8 and read one character at a time; -1
						// marks its end.
						StreamReader streamReader = new StreamReader(fileStream, System.Text.Encoding.UTF8);
						StringBuilder recordBuffer = new StringBuilder();
						int ch = 0;
						weltedex.syslog.CSyslog oSyslogData = null;
						string time = "";
						// A record ends at a backslash or at the end of the file; the backslash
						// itself is never added to the buffer.
						while(true)
						{
							ch = streamReader.Read();
							if (ch == -1)
							{
								try 
								{
									if(recordBuffer.Length > 0)
									{
										// Doubled carriage returns are collapsed to a single CRLF
										// before the record is parsed.
										recordBuffer = recordBuffer.Replace("\r\r\n","\r\n");
										try  
										{
											oSyslogData = new weltedex.syslog.CSyslog("LOG " + recordBuffer.ToString()); 
										}
										catch(Exception ex)
										{
											// Cancel aborts the whole load; the return still runs
											// the outer finally, so the summary is rebuilt from
											// whatever was added so far.
											string strMessage = "Data Loading Failed!\r\n\r\n"
												+ " Data) " + recordBuffer.ToString() + "\n";
											weltedex.debug.DebugView.Debug.println(ex.StackTrace.ToString());
											if(MessageBox.Show(this, strMessage, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
												return;
										}
										// ConvertTime's text is what TimeFilterPass splits, and it
										// must yield exactly six numeric fields.
										time = Common.ConvertTime(oSyslogData.AposTimeStamp);

										if (this.FilterPass(time, oSyslogData.PRI, oSyslogData.ContentValues))  
										{
											AddCallHistoryToGroup(oSyslogData);
										}

										// Runs only after a file's last record. A non-empty first
										// entry means the duration filter collected call IDs;
										// RetryFilter turns them into call-ID filters and reloads
										// every file, and return ends this pass. In the nested
										// pass bIsTrue is true, so nothing is collected, the list
										// stays empty, and indexing it throws; the catch below
										// turns that into the normal end-of-file break.
										if(!this.m_DurationFilter[0].Equals(""))
										{											
											RetryFilter();
											return;
										}
										
										recordBuffer.Remove(0, recordBuffer.Length);
									}
								}
								catch(Exception)
								{
									// Any failure while finishing the last record ends reading of
									// this file, and the loop moves on to the next file.
									break;
								}
								break;
							}
							else
							{
								char ch1 = (char) ch;
								// A backslash closes the record collected so far; an empty buffer,
								// as with two backslashes in a row, is skipped.
								if (ch1.CompareTo('\\') == 0)
								{
									if(recordBuffer.Length > 0)
									{
										recordBuffer = recordBuffer.Replace("\r\r\n","\r\n");
										try  
										{
											oSyslogData = new weltedex.syslog.CSyslog("LOG " + recordBuffer.ToString()); 
										}
										catch(Exception ex)
										{
											string strMessage = "Data Loading Failed!\r\n\r\n"
												+ " Data) " + recordBuffer.ToString() + "\n";
											weltedex.debug.DebugView.Debug.println(ex.StackTrace.ToString());
											if(MessageBox.Show(this, strMessage, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
												return;
											// After OK, the unreadable record is discarded and
											// reading resumes with the next one.
											recordBuffer.Remove(0, recordBuffer.Length);
											continue;
										}
										time = Common.ConvertTime(oSyslogData.AposTimeStamp);

										if (this.FilterPass(time, oSyslogData.PRI, oSyslogData.ContentValues))  
										{
											AddCallHistoryToGroup(oSyslogData);
										}
										
										recordBuffer.Remove(0, recordBuffer.Length);
									}
								}
								else
								{
									recordBuffer.Append(ch1);
								}
							}
						}

						// Closing the reader also closes its FileStream.
						streamReader.Close();
					}
				}
			}
			catch(Exception e)
			{
				// The error is logged and rethrown to m_btnLoad_Click, which shows it in a message
				// box.
				weltedex.debug.DebugView.Debug.println(e.StackTrace.ToString());
				throw e;
			}
			finally
			{
				// Always runs, including on cancel or error, so the summary always matches what
				// the detail list holds.
				m_lvSummary.Items.Clear();
				loadSummaryList();
				m_lvCallHistory.EndUpdate();
			}
		}



		/// <summary>
		/// Builds one CSummaryInfo per distinct (day row text, call ID) pair in the detail tree.
		/// For example, call 12 with Initiated at 10:00:01, Established at 10:00:05 and
		/// Disconnected at 10:01:00 with duration 55 becomes one entry with those three times and
		/// nDuration 55. Call IDs must parse as integers; otherwise the exception reaches
		/// loadSummaryList's catch.
		/// </summary>
		private ArrayList makeSummaryList()
		{
			ArrayList alSortedList = new ArrayList();

			TreeListViewItem oTLVSummaryItem = null;
			TreeListViewItem oTLVChildItem = null;

			CSummaryInfo oSummaryInfo = null;

			// First pass: each top-level item is a day row and its children are the records; a
			// pair is added only the first time it is seen, which keeps first-seen order.
			for (int i = 0; i < m_lvCallHistory.Items.Count; i++)
			{
				oTLVSummaryItem = (TreeListViewItem)m_lvCallHistory.Items[i];
				
				for (int j = 0; j < oTLVSummaryItem.Items.Count; j++)
				{
					oTLVChildItem = (TreeListViewItem)oTLVSummaryItem.Items[j];

					bool isFind = false;
					CSummaryInfo oTempInfo=null;
					for (int k = 0; k < alSortedList.Count; k++)
					{
						oTempInfo = (CSummaryInfo)alSortedList[k];
						// compared as numbers, as below: a record read back from a saved log keeps spaces around its id
						if (Int32.Parse(oTLVChildItem.SubItems[1].Text) == oTempInfo.nId && oTLVSummaryItem.Text.Equals(oTempInfo.sDate))
						{
							isFind = true;
							break;
						}
					}

					if (!isFind)
					{
						oSummaryInfo = new CSummaryInfo();
						oSummaryInfo.nId = Int32.Parse((((TreeListViewItem)oTLVSummaryItem.Items[j]).SubItems[1].Text));
						oSummaryInfo.sDate = oTLVSummaryItem.Text;

						alSortedList.Add(oSummaryInfo);
					}
				}
			}
			
			// Second pass: for each pair, every child with the same day and call ID fills in the
			// fields. A later row of the same state overwrites an earlier one.
			for (int i = 0; i < m_lvCallHistory.Items.Count; i++)
			{
				oTLVSummaryItem = (TreeListViewItem)m_lvCallHistory.Items[i];

				foreach (CSummaryInfo oCSumInfo in alSortedList)
				{
					//date가 같으면
					if (oCSumInfo.sDate.Equals(oTLVSummaryItem.Text))
					{
						for (int j = 0; j < oTLVSummaryItem.Items.Count; j++)
						{
							oTLVChildItem = (TreeListViewItem)oTLVSummaryItem.Items[j];
							//id가 같으면
							if (oCSumInfo.nId == Int32.Parse((((TreeListViewItem)oTLVSummaryItem.Items[j]).SubItems[1].Text)))
							{
								// The numbers are taken from the first matching row that supplies
								// them; only an empty or single-space value counts as missing.
								if (oCSumInfo.sCallingNum == "" || oCSumInfo.sCallingNum == " ")
									oCSumInfo.sCallingNum = oTLVChildItem.SubItems[5].Text;

								if (oCSumInfo.sCalledNum == "" || oCSumInfo.sCalledNum == " ")
									oCSumInfo.sCalledNum = oTLVChildItem.SubItems[8].Text;


								// State text must exactly match what GetCallStateString produced.
								// A row whose state stayed a raw token, because the conversion
								// failed, sets no time.
								if (oTLVChildItem.SubItems[3].Text.Equals("Initiated"))
								{

									oCSumInfo.sInitTime = oTLVChildItem.SubItems[0].Text;
								}
								else if (oTLVChildItem.SubItems[3].Text.Equals("Established"))
								{

									oCSumInfo.sEstablishTime = oTLVChildItem.SubItems[0].Text;
								}
								else if (oTLVChildItem.SubItems[3].Text.Equals("Disconnected"))
								{

									oCSumInfo.sDisconnectTime = oTLVChildItem.SubItems[0].Text;
									// Only the Disconnected row carries the duration; SubItems[11]
									// is the duration column in both the local and the database
									// row layouts.
									oCSumInfo.nDuration = Int32.Parse(oTLVChildItem.SubItems[11].Text);
					
								}
							}
						}
					}
				}
			}



			return alSortedList;
		}
		
		/// <summary>
		/// Collects the address strings of four directory searches (address type 5 under the
		/// phone-number path, and type 4 attendant, vmail and interpreter services under the
		/// service path) into a table keyed and valued by the string. Duplicates across searches
		/// are kept once.
		/// </summary>
		private Hashtable searchAddress()
		{
			Hashtable htPhoneNumbers = new Hashtable();
			string sQuery = "";
			//**<1> ATTENDENT
			sQuery = "(&(cmatAddressT=5)(objectClass=cmocAddress))";

			// DS must be a DServer; the cast throws otherwise.
			ArrayList objArr = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sQuery, Common.PATH_PHONE_NUM);

			for (int i = 0; i<objArr.Count; i++)
			{
				weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)objArr[i];
				if (oLdapEntry.Attributes.ContainsKey("cmatAddressString"))
				{
					string strTemp = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cmatAddressString"]).Value;
					if (!htPhoneNumbers.ContainsKey(strTemp))
						htPhoneNumbers.Add(strTemp, strTemp);
				}
			}
			

			//** <2.2> IVR SERVICE - attendent
			sQuery = "(&(cmatAddressT=4)(cmatIvrServiceName=attendant)(objectClass=cmocAddress))";
			ArrayList objArr1 = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sQuery, Common.PATH_SERVICE);

			for (int i = 0; i<objArr1.Count; i++)
			{
				weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)objArr1[i];
				if (oLdapEntry.Attributes.ContainsKey("cmatAddressString"))
				{
					string strTemp = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cmatAddressString"]).Value;
					if (!htPhoneNumbers.ContainsKey(strTemp))
						htPhoneNumbers.Add(strTemp, strTemp);
				}
			}

			//** <2.3> IVR SERVICE - Vmail
			sQuery = "(&(cmatAddressT=4)(cmatIvrServiceName=vmail)(objectClass=cmocAddress))";
			ArrayList objArr2  =((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sQuery, Common.PATH_SERVICE);
			
			for (int i = 0; i<objArr2.Count; i++)
			{
				weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)objArr2[i];
				if (oLdapEntry.Attributes.ContainsKey("cmatAddressString"))
				{
					string strTemp = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cmatAddressString"]).Value;

					if (!htPhoneNumbers.ContainsKey(strTemp))
						htPhoneNumbers.Add(strTemp, strTemp);
				}

			}

			//** <2.4> IVR SERVICE - interpreter
			sQuery = "(&(cmatAddressT=4)(cmatIvrServiceName=interpreter)(objectClass=cmocAddress))";
			ArrayList objArr3 =((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sQuery, Common.PATH_SERVICE);

			for (int i = 0; i<objArr3.Count; i++)
			{
				weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)objArr3[i];
				if (oLdapEntry.Attributes.ContainsKey("cmatAddressString"))
				{
					string strTemp = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cmatAddressString"]).Value;
					if (!htPhoneNumbers.ContainsKey(strTemp))
						htPhoneNumbers.Add(strTemp, strTemp);
				}
			}
		return htPhoneNumbers;
		}//end searchAddress()

		/// <summary>
		/// Builds a summary row whose columns follow m_lvSummary's column order and attaches it
		/// under the day row whose text equals sDate. If no such day row exists, the row is dropped
		/// without notice.
		/// </summary>
		private void insertTreeListViewItem(CSummaryInfo oSummaryInfo)
		{
			TreeListViewItem oItem = new TreeListViewItem(oSummaryInfo.nId.ToString(), 1);
			oItem.SubItems.Add(oSummaryInfo.sCallingNum);
			oItem.SubItems.Add(oSummaryInfo.sCalledNum);
			oItem.SubItems.Add(oSummaryInfo.sInitTime);
			oItem.SubItems.Add(oSummaryInfo.sEstablishTime);
			oItem.SubItems.Add(oSummaryInfo.sDisconnectTime);	
			oItem.SubItems.Add(oSummaryInfo.nDuration.ToString());
			
			foreach (TreeListViewItem parentItem in m_lvSummary.Items)
			{
				if (parentItem.Text.Equals(oSummaryInfo.sDate))
				{
					parentItem.Items.Add(oItem);
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the summary tree. It derives the call list, marks each call completed or not
		/// and internal or external, mirrors the day rows from the detail tree, and then inserts
		/// the calls allowed by the four Call Type and Charge checkboxes.
		/// </summary>
		private void loadSummaryList()
		{
			try
			{
				// 호 리스트.
				ArrayList arrUserData = makeSummaryList();

				//트렁크넘버에대응되는 전화번호 패턴 해쉬화.
				string sTrunkQuery = "(&(cmatIsExtDev=TRUE)(cmatTerminalT=1)(objectClass=cmocTerminal))";

				// External trunk terminals. Each terminal's cmatTag is used as a trunk ID to fetch
				// the route-pattern addresses (type 6) routed to it.
				ArrayList alTrunks = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sTrunkQuery, Common.PATH_TRUNK_TERMINAL);
				Hashtable htTrunkPatternHashtable = new Hashtable();
				for (int i = 0; i < alTrunks.Count; i++)
				{
					weltedex.ldap.CLdapEntry oNewLdapEntry = (weltedex.ldap.CLdapEntry)alTrunks[i];
					if (oNewLdapEntry.Attributes.ContainsKey("cmatTag"))
					{
						string sTid = ((weltedex.ldap.CAttribute)oNewLdapEntry.Attributes["cmatTag"]).Value;
						string sQuery = "(&(cmatAddressT=6)(cmatTrunkId=" + sTid + "))";
						ArrayList alObjArr1 = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sQuery, Common.PATH_ROUTE_PATTERN);
						for (int j = 0; j < alObjArr1.Count; j++)
						{
							weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)alObjArr1[j];
							if (oLdapEntry.Attributes.ContainsKey("cmatAddressString"))
							{
								string sPattern = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cmatAddressString"]).Value;
								// Assigning through the indexer keeps one copy of each pattern
								// without throwing on duplicates.
								htTrunkPatternHashtable[sPattern] = sPattern;
							}
						}
					}
				}

				// Call Cmpletion 계산.
				for (int i = 0; i < arrUserData.Count; i++)
				{
					CSummaryInfo oSummInfo = (CSummaryInfo)arrUserData[i];
					// A call counts as completed (1) when makeSummaryList recorded an Established
					// time for it; otherwise it gets 2.
					if (oSummInfo.sEstablishTime != null)
					{
						oSummInfo.nCompletion = 1;
					}
					else
					{
						oSummInfo.nCompletion = 2;
					}
					
					// Internal/External Calling 계산.
					oSummInfo.nInternal = 1;
					// Calls default to internal (1). An empty called number skips matching and
					// stays internal.
					if (oSummInfo.sCalledNum.CompareTo("") != 0)
					{
						// Only the first character of the called number is matched against each
						// trunk pattern. For example, "0212345" is tested as "0"; a staticMatch
						// result of 1, 2 or 3 for any pattern makes the call external (2).
						string sCalledNum = oSummInfo.sCalledNum[0].ToString();

						foreach (DictionaryEntry oEntry in htTrunkPatternHashtable)
						{
							int result = Common.staticMatch(sCalledNum, oEntry.Value.ToString());
							if (result == 1 || result == 2 || result == 3)		
							{
								oSummInfo.nInternal = 2;						// 2: external calling
								break;
							}
						}
					}
				}

				TreeListViewItem oTmpItem = null;
				TreeListViewItem oListItem = null;
				
				// One summary day row is made per detail day row, so insertTreeListViewItem finds
				// exactly one parent per date.
				for (int i = 0; i < m_lvCallHistory.Items.Count; i++)
				{
					oTmpItem = (TreeListViewItem)m_lvCallHistory.Items[i];
					oListItem = new TreeListViewItem(oTmpItem.Text, 0);
					oListItem.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
					m_lvSummary.Items.Add(oListItem);
				}

				// Controls
				foreach (object objData in arrUserData)
				{
					CSummaryInfo oSummInfo = (CSummaryInfo)objData;

					// Each checkbox group filters one flag: Completion alone keeps nCompletion 1,
					// Incompletion alone keeps 2, Free charge alone keeps nInternal 1, Charge
					// alone keeps 2, and both boxes of a group keep either value. If both boxes of
					// a group are cleared, no branch matches and the summary shows only day rows.
					if (cbCompletionCall.Checked && cbInCompletionCall.Checked && cbInternalCall.Checked && cbExternalCall.Checked)
					{
						insertTreeListViewItem(oSummInfo);
					}
					else if (cbCompletionCall.Checked && cbInCompletionCall.Checked && cbInternalCall.Checked && !cbExternalCall.Checked)
					{
						if (oSummInfo.nInternal == 1)
						{
							insertTreeListViewItem(oSummInfo);
						}
					}
					else if (cbCompletionCall.Checked && cbInCompletionCall.Checked && !cbInternalCall.Checked && cbExternalCall.Checked)
					{
						if (oSummInfo.nInternal == 2)
						{
							insertTreeListViewItem(oSummInfo);
						}
					}
					else if (cbCompletionCall.Checked && !cbInCompletionCall.Checked && cbInternalCall.Checked && cbExternalCall.Checked)
					{
						if (oSummInfo.nCompletion == 1)
						{
							insertTreeListViewItem(oSummInfo);
						}
					}
					else if (!cbCompletionCall.Checked && cbInCompletionCall.Checked && cbInternalCall.Checked && cbExternalCall.Checked)
					{
						if (oSummInfo.nCompletion == 2)
						{
							insertTreeListViewItem(oSummInfo);
						}
					}
					else if (cbCompletionCall.Checked && !cbInCompletionCall.Checked && cbInternalCall.Checked && !cbExternalCall.Checked)
					{
						if (oSummInfo.nCompletion == 1 && oSummInfo.nInternal==1)
						{
							insertTreeListViewItem(oSummInfo);
						}
					}
					else if (cbCompletionCall.Checked && !cbInCompletionCall.Checked && !cbInternalCall.Checked && cbExternalCall.Checked)
					{
						if (oSummInfo.nCompletion == 1 && oSummInfo.nInternal==2)
						{
							insertTreeListViewItem(oSummInfo);
						}
					}
					else if (!cbCompletionCall.Checked && cbInCompletionCall.Checked && cbInternalCall.Checked && !cbExternalCall.Checked)
					{
						if (oSummInfo.nCompletion == 2 && oSummInfo.nInternal==1)
						{
							insertTreeListViewItem(oSummInfo);
						}
					}
					else if (!cbCompletionCall.Checked && cbInCompletionCall.Checked && !cbInternalCall.Checked && cbExternalCall.Checked)
					{
						if (oSummInfo.nCompletion == 2 && oSummInfo.nInternal==2)
						{
							insertTreeListViewItem(oSummInfo);
						}
					}

				}			
			}
			catch (Exception e)
			{
				// Any failure, such as a directory error or a non-numeric call ID, shows the stack
				// trace and leaves the summary partly filled.
				MessageBox.Show(e.StackTrace + "/" + e.ToString());
			}
		}

		private void AddCallHistoryToGroup(weltedex.syslog.CSyslog oSyslogData)
		{
			try
			{
				// Records with PRI -1 are not listed.
				if (oSyslogData.PRI == -1) 
				{
					return;
				}

				// The day key comes from the record's timestamp, and the child row's text is the
				// time of day from that same timestamp.
				string strDate = Common.TimestampToDateTime(oSyslogData.AposTimeStamp).ToString("yyyy-MM-dd");
				// Token layout relied on below: 0 call ID, 1 type, 2 state, 3 cause, 4 calling
				// number, 8 calling IP, 9 calling user, 11 called number, 15 called IP, 16 called
				// user, 17 duration. Fewer than 18 tokens throws, and the error is logged and
				// rethrown.
				string[] contentTokens = oSyslogData.ContentValues;

				TreeListViewItem oListItem = new TreeListViewItem(Common.TimestampToDateTime(oSyslogData.AposTimeStamp).ToString("HH:mm:ss"), 1);
				oListItem.SubItems.Add(contentTokens[0]);									// Call ID.
				
				try
				{
					// Numeric codes are shown as text; a token that does not parse as an integer
					// is shown as it is.
					oListItem.SubItems.Add(weltedex.syslog.CSyslog.GetCallTypeString(Int32.Parse(contentTokens[1])));		// Call Type.
				}
				catch(Exception e)
				{
					oListItem.SubItems.Add(contentTokens[1]);
				}

				try
				{
					oListItem.SubItems.Add(weltedex.syslog.CSyslog.GetCallStateString(Int32.Parse(contentTokens[2])));	// Call state (Initiated, Proceed, Alerting, Established, Failed, Disconnected, Held, Parking, Waiting)
				}
				catch (Exception e)
				{
					oListItem.SubItems.Add(contentTokens[2]);
				}

				try
				{
					oListItem.SubItems.Add(weltedex.syslog.CSyslog.GetCallStateCauseString(Int32.Parse(contentTokens[3])));// Call state cause
				}
				catch(Exception e)
				{
					oListItem.SubItems.Add(contentTokens[3]);
				}

				oListItem.SubItems.Add(contentTokens[4]);									// Calling party number

				oListItem.SubItems.Add(contentTokens[8]);									// Calling IP
				oListItem.SubItems.Add(contentTokens[9]);									// Calling User

				oListItem.SubItems.Add(contentTokens[11]);									// Called party number
				oListItem.SubItems.Add(contentTokens[15]);									// Called IP
				oListItem.SubItems.Add(contentTokens[16]);									// Called User
				sDuration = contentTokens[17];												// Call Duration
				oListItem.SubItems.Add(sDuration);						
				// The full token array is kept on the row so the properties dialog can show every
				// field.
				oListItem.Tag = contentTokens;

				// A new date first gets a day row, which is registered in m_oDateGroup and added
				// to the list before the record is attached to it.
				if (m_oDateGroup.Contains(strDate))
				{
					((TreeListViewItem)m_oDateGroup[strDate]).Items.Add(oListItem);
				}
				else
				{
					TreeListViewItem oParentItem = new TreeListViewItem(strDate, 0);
					oParentItem.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
					m_oDateGroup.Add(strDate, oParentItem);
					m_lvCallHistory.Items.Add(oParentItem);
					oParentItem.Items.Add(oListItem);
				}

                

			}
			catch(Exception e)
			{
				weltedex.debug.DebugView.Debug.println(e.StackTrace.ToString());
				throw e;
			}
        }

		/// <summary>
		/// 고급 조건을 초기화 한다.
		/// </summary>
		public void InitFilter()
		{
			// Turns off the call filter, resets the range to the whole current day (00:00:00 to
			// 23:59:59 local time), and empties every filter list. The string round trip yields
			// the same values as today's midnight and one second before the next midnight.
			m_bIsCallFilterEnable = false;
			
			string strFromDateTime = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString("00") + "-" + DateTime.Now.Day.ToString("00") + " 00:00:00";
			string strToDateTime = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString("00") + "-" + DateTime.Now.Day.ToString("00") + " 23:59:59";

			m_oStartDateTime = DateTime.ParseExact(strFromDateTime, "yyyy-MM-dd HH:mm:ss", new System.Globalization.DateTimeFormatInfo());
			m_oEndDateTime = DateTime.ParseExact(strToDateTime, "yyyy-MM-dd HH:mm:ss", new System.Globalization.DateTimeFormatInfo());
			
			m_oPhoneAddressFilters.Clear();
			m_oIPAddressFilters.Clear();
			m_oMacAddressFilters.Clear();
			m_oUserNameFilters.Clear();
			m_oCallIdFilters.Clear();
			m_oCallStateFilters.Clear();
			m_oCallDurationFilters.Clear();
			m_oCallPatternsFilters.Clear();
		}
		
		public void AddFilter(int nKind, string sSearchValue)
		{
			// Adds the value to the list for its kind; an unknown code adds nothing.
			switch(nKind) {
				case KIND_CODE_PHONE: 
					m_oPhoneAddressFilters.Add(sSearchValue);
					break;
				
				case KIND_CODE_IP:
					m_oIPAddressFilters.Add(sSearchValue);
					break;
				
				case KIND_CODE_MAC:
					m_oMacAddressFilters.Add(sSearchValue);
					break;
				
				case KIND_CODE_USER_NAME:
					m_oUserNameFilters.Add(sSearchValue);
					break;
				
				case KIND_CODE_CALL_ID:
					m_oCallIdFilters.Add(sSearchValue);
					break;

				case KIND_CODE_CALL_STATE:
					// Numeric state codes are stored as names, and getQueryFilterString converts
					// them back with getCallStateCode. For example, "3" is stored as "Established"
					// and sent as call_state='3'. A value outside "0"–"8" is stored as given.
					if(sSearchValue.Equals("0"))
					{
						sSearchValue = "Initiated";
					}
					else if(sSearchValue.Equals("1"))
					{
						sSearchValue = "Proceed";
					}
					else if(sSearchValue.Equals("2"))
					{
						sSearchValue = "Alerting";
					}
					else if(sSearchValue.Equals("3"))
					{
						sSearchValue = "Established";
					}
					else if(sSearchValue.Equals("4"))
					{
						sSearchValue = "Failed";
					}
					else if(sSearchValue.Equals("5"))
					{
						sSearchValue = "Disconnected";
					}
					else if(sSearchValue.Equals("6"))
					{
						sSearchValue = "Held";
					}
					else if(sSearchValue.Equals("7"))
					{
						sSearchValue = "Parking";
					}
					else if(sSearchValue.Equals("8"))
					{
						sSearchValue = "Waiting";
					}
					m_oCallStateFilters.Add(sSearchValue);
					break;
				
				case KIND_CODE_DURATION:
					m_oCallDurationFilters.Add(sSearchValue);
					break;
				
				case KIND_CODE_CALL_PATTERN:
					m_oCallPatternsFilters.Add(sSearchValue);
					break;
			}
			// Any call, even with an unknown kind, enables the call filter, after which FilterPass
			// needs at least one matching entry.
			m_bIsCallFilterEnable = true;
		}
		
		/// <summary>
		/// 조회조건을 설정한다.
		/// </summary>
		public void SetDateTimeFilter(DateTime oStartDateTime, DateTime oEndDateTime)
		{
			// Not checked for order; if the start is after the end, TimeFilterPass rejects every
			// record.
			m_oStartDateTime = oStartDateTime;
			m_oEndDateTime = oEndDateTime;
		}
		
		public bool FilterPass(string sTime, int nPri, string[] sContentValues)
		{
			// A record passes only if it has the call PRI, lies inside the date range, and, once
			// any filter has been added, matches at least one filter entry.
			if (nPri == PRI_CALL)
			{
				bool blnPass = TimeFilterPass(sTime);
				bool blnCallFilterPass = true;
				
				if (m_bIsCallFilterEnable)
				{
					blnCallFilterPass = CallTraceInfoFilterPass(sContentValues);
				}
				
				return (blnPass && blnCallFilterPass);
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Reads the file name's first three '-' or '.' separated tokens as year, month and day. It
		/// passes when that whole day overlaps the current range. Only '\' separates directories
		/// here, and a non-numeric token throws.
		/// </summary>
		private bool FileFilterPass(string sLogFilePath)
		{
			try
			{
				string[] slogFileNameToken = sLogFilePath.Split('\\');
				int len = slogFileNameToken.Length;
				string fileName = slogFileNameToken[(len-1)];

				string seps = "-.";
				char[] chseps = seps.ToCharArray();
				bool result1 = true;
				bool result2 = true;
				string[] fileNameToken = fileName.Split(chseps);
				int logYearIndex = Int32.Parse(fileNameToken[0]);
				int logMonthIndex = Int32.Parse(fileNameToken[1]);
				int logDayIndex = Int32.Parse(fileNameToken[2]);
				DateTime logEndDate = new DateTime(logYearIndex, logMonthIndex, logDayIndex, 23, 59, 59);
				DateTime logStartDate = new DateTime(logYearIndex, logMonthIndex, logDayIndex, 00, 00, 00);

				if(logEndDate < m_oStartDateTime)
				{
					result1 = false;
				}

				if(logStartDate > m_oEndDateTime)
				{
					result2 = false;
				}
				return (result1 && result2);
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		
		private bool TimeFilterPass(string sTimeToken)
		{
			// "/" too: Common.ConvertTime's "yyyy/MM/dd" writes the culture's date separator
			string seps = ":-/ ";
			char[] chseps = seps.ToCharArray();
			string[] splitsTemporary = sTimeToken.Split(chseps);
			if (splitsTemporary.Length == 6)
			{
				int nYear = Int32.Parse(splitsTemporary[0]);
				int nMonth = Int32.Parse(splitsTemporary[1]);
				int nDay = Int32.Parse(splitsTemporary[2]);
				int nHour = Int32.Parse(splitsTemporary[3]);
				int nMin = Int32.Parse(splitsTemporary[4]);
				int nSecond = Int32.Parse(splitsTemporary[5]);
				
				DateTime dtTempTime = new DateTime(nYear, nMonth, nDay, nHour, nMin, nSecond);
				// Both ends are inclusive. With the default range, a record at 23:59:59 of the
				// current day passes and one a second later fails.
				if ((dtTempTime > m_oEndDateTime) || (dtTempTime < m_oStartDateTime))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Entries are OR-ed: a single matching entry in any list is enough. Matching is by
		/// substring (IndexOf), so a value of "12" also matches "123". An entry whose searched
		/// value is empty matches every record, because IndexOf of an empty string is 0. callSplit
		/// reports through the static CallFilter fields, so both are cleared before each entry.
		/// </summary>
		private bool CallTraceInfoFilterPass(string[] aCallInfoValues)
		{
			bool isFiltered = false;
			
			for(int i=0;i<m_oPhoneAddressFilters.Count;i++)
			{
				CallFilter.sCalling = "";
				CallFilter.sCalled = "";

				callSplit((string)m_oPhoneAddressFilters[i]);
				// With both sides given, the calling and called numbers (tokens 4 and 11) must
				// both contain their values. With one side given, only that side is tested.
				if(CallFilter.sCalling != "" && CallFilter.sCalled != "")
				{
					if(aCallInfoValues[4].IndexOf(CallFilter.sCalling) >= 0 && aCallInfoValues[11].IndexOf(CallFilter.sCalled) >= 0)
					{
						isFiltered = true;
					}
				}
				
				if(CallFilter.sCalling == "")
				{
					if(aCallInfoValues[11].IndexOf(CallFilter.sCalled) >= 0) 
						isFiltered = true;
				}
				
				if(CallFilter.sCalled == "")
				{
					if(aCallInfoValues[4].IndexOf (CallFilter.sCalling) >= 0) 
						isFiltered = true;
				}
			}
			

			// Same rule on the calling and called IPs, tokens 8 and 15.
			for(int i=0;i<m_oIPAddressFilters.Count;i++)
			{
				CallFilter.sCalling = "";
				CallFilter.sCalled = "";

				callSplit((string)m_oIPAddressFilters[i]);
				if(CallFilter.sCalling != "" && CallFilter.sCalled != "")
				{
					if(aCallInfoValues[8].IndexOf(CallFilter.sCalling) >= 0 && aCallInfoValues[15].IndexOf(CallFilter.sCalled) >= 0)
					{
						isFiltered = true;
					}
				}
				
				if(CallFilter.sCalling == "")
				{
					if(aCallInfoValues[15].IndexOf(CallFilter.sCalled) >= 0) 
						isFiltered = true;
				}
				
				if(CallFilter.sCalled == "")
				{
					if(aCallInfoValues[8].IndexOf(CallFilter.sCalling) >= 0) 
						isFiltered = true;
				}
			}

			// Same rule on tokens 6 and 13.
			for(int i=0;i<m_oMacAddressFilters.Count;i++)
			{
				CallFilter.sCalling = "";
				CallFilter.sCalled = "";

				callSplit((string)m_oMacAddressFilters[i]);
				if(CallFilter.sCalling != "" && CallFilter.sCalled != "")
				{
					if(aCallInfoValues[6].IndexOf(CallFilter.sCalling) >= 0 && aCallInfoValues[13].IndexOf(CallFilter.sCalled) >= 0)
					{
						isFiltered = true;
					}
				}
				
				if(CallFilter.sCalling == "")
				{
					if(aCallInfoValues[13].IndexOf(CallFilter.sCalled) >= 0) 
						isFiltered = true;
				}
				
				if(CallFilter.sCalled == "")
				{
					if(aCallInfoValues[6].IndexOf(CallFilter.sCalling) >= 0) 
						isFiltered = true;
				}
			}
			
			// Same rule on the calling and called user names, tokens 9 and 16.
			for(int i=0;i<m_oUserNameFilters.Count;i++)
			{
				CallFilter.sCalling = "";
				CallFilter.sCalled = "";

				callSplit((string)m_oUserNameFilters[i]);
				if(CallFilter.sCalling != "" && CallFilter.sCalled != "")
				{
					if(aCallInfoValues[9].IndexOf(CallFilter.sCalling) >= 0 && aCallInfoValues[16].IndexOf(CallFilter.sCalled) >= 0)
					{
						isFiltered = true;
					}
				}
				
				if(CallFilter.sCalling == "")
				{
					if(aCallInfoValues[16].IndexOf(CallFilter.sCalled) >= 0) 
						isFiltered = true;
				}
				
				if(CallFilter.sCalled == "")
				{
					if(aCallInfoValues[9].IndexOf(CallFilter.sCalling) >= 0) 
						isFiltered = true;
				}
			}
			
			for(int i=0;i<m_oCallIdFilters.Count;i++)
			{
				CallFilter.sCalling = "";
				CallFilter.sCalled = "";
				callSplit((string)m_oCallIdFilters[i]);
				
				// The value is searched in token 0, the call ID, or in token 5.
				if(aCallInfoValues[0].IndexOf(CallFilter.sCalling) >= 0 || aCallInfoValues[5].IndexOf(CallFilter.sCalling) >= 0)
				{
					isFiltered = true;
				}
			}
			
			for(int i=0;i<m_oCallStateFilters.Count;i++)
			{
				CallFilter.sCalling = "";
				CallFilter.sCalled = "";
				
				callSplit((string)m_oCallStateFilters[i]);
				// The state name set by AddFilter is searched in token 2 or in token 5.
				if(aCallInfoValues[2].IndexOf(CallFilter.sCalling) >= 0 || aCallInfoValues[5].IndexOf(CallFilter.sCalling) >= 0)
				{
					isFiltered = true;
				}
			}
			
			for(int i=0;i<m_oCallDurationFilters.Count;i++)
			{
				CallFilter.sCalling = "";
				CallFilter.sCalled = "";
				callSplit ((string)m_oCallDurationFilters[i]);
				
				// A blank duration belongs to a call that has not disconnected. This returns at
				// once with the result so far, so the remaining duration entries and the pattern
				// entries are not checked for this record.
				if(aCallInfoValues[17].Equals(" ")) // Diconnected 되지않은 Call은 Duration 이 0으로 표시 되므로 0으로 비교하지 않고 공백을 비교.
				{			
					return isFiltered;
				}
				else
				{
					// Strictly greater: with a threshold of "30", a duration of 31 passes and 30
					// does not. While bIsTrue is false, the call ID is also collected for
					// RetryFilter.
					if (Int32.Parse(aCallInfoValues[17]) > Convert.ToInt32(CallFilter.sCalling))
					{
						if(!bIsTrue)
						{
							m_DurationFilter.Add(aCallInfoValues[0]);
						}
						isFiltered = true;
					}
				}
			}
			
			for(int i=0;i<m_oCallPatternsFilters.Count;i++)
			{
				CallFilter.sCalling = "";
				CallFilter.sCalled = ""; 
				
				callSplit((string)m_oCallPatternsFilters[i]);
				// Pattern entries match called numbers that start with the value. For example,
				// entry "p-02" gives "02", which matches a called number of "0212". The first
				// match stops the loop.
				if(aCallInfoValues[11].StartsWith(CallFilter.sCalling))
				{
					isFiltered = true;
					break;
				}
			}
			return isFiltered;
		}

		/// <summary>
		/// Splits a filter entry into CallFilter.sCalling and sCalled. With '&amp;', the text after
		/// the first '-' of each half is taken in order, whatever the half's name. Without '&amp;',
		/// "called-X" sets sCalled, any other "name-X" sets sCalling, and a value with no '-'
		/// becomes sCalling whole. Only the text between the first and second '-' is kept, so
		/// "calling-aa-bb" yields "aa".
		/// </summary>
		private void callSplit(string sCallValue)
		{
			string seps = "&";
			char[] chsep = seps.ToCharArray();
			char[] chsep2 = "-".ToCharArray();
			string[] addressTokens = sCallValue.Split(chsep);
			string[] filterType = sCallValue.Split(chsep2);
			
			if (addressTokens.Length > 1)
			{		
				string[] splitCalling = addressTokens[0].Split(chsep2);
				string[] splitCalled = addressTokens[1].Split(chsep2);

				CallFilter.sCalling = splitCalling[1];
				CallFilter.sCalled = splitCalled[1];
			}
			else
			{
				if (filterType.Length > 1)
				{
					if (filterType[0].Equals("calling"))
					{
						CallFilter.sCalling = filterType[1];
					}
					else if (filterType[0].Equals("called"))
					{
						CallFilter.sCalled = filterType[1];
					}
					else
					{
						CallFilter.sCalling = filterType[1];
					}
				}
				else
				{
					CallFilter.sCalling = sCallValue;
				}
			}
		}

		//날짜에 0을 붙임 
		public static string ConvertFormalDate(string sDateToken)
		{
			string seps = "-";
			char[] chseps = seps.ToCharArray();
			string[] splitsTemporary = sDateToken.Split(chseps);
			StringBuilder strDateValue = new StringBuilder();

			if (splitsTemporary.Length == 3)
			{
				int nMonth = Int32.Parse(splitsTemporary[1]);
				int nDay = Int32.Parse(splitsTemporary[2]);

				if (nMonth < 10)
				{
					if (splitsTemporary[1].IndexOf("0") < 0)
					{
						splitsTemporary[1] = "0" + splitsTemporary[1];
					}
				}

				if (nDay < 10)
				{
					if (splitsTemporary[2].IndexOf("0") < 0)
					{
						splitsTemporary[2] = "0" + splitsTemporary[2];
					}
				}
			}
							
			for(int i=0; i<splitsTemporary.Length; i++)
			{
				if(strDateValue.Length > 0)
				{
					strDateValue.Append('-');
				}
				strDateValue.Append(splitsTemporary[i]);
			}
			return strDateValue.ToString();
		}

		private void m_lvCallHistory_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Only a leaf row, which is a record and not a day row, opens the dialog. Its
				// title joins the day row's date with the row's time, and the row's Tag supplies
				// the fields.
				if (m_lvCallHistory.SelectedItems.Count > 0)
				{
					TreeListViewItem oTreeListViewItem = m_lvCallHistory.SelectedItems[0];
					if (oTreeListViewItem.ChildrenCount == 0)
					{
						// 상세 Dialog 호출.
						CallHistoryPropertiesFrm oCallHistoryPropertiesFrm = new CallHistoryPropertiesFrm(this, oTreeListViewItem.Parent.Text + " " + oTreeListViewItem.Text, (string[])oTreeListViewItem.Tag);
						oCallHistoryPropertiesFrm.ShowDialog();
					}
				}
			}
			catch (Exception oException)
			{
				MessageBox.Show(this, oException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
			}
		}

		private void m_cmiCallHistoryProp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same action as a double-click, reached from the context menu.
				if (m_lvCallHistory.SelectedItems.Count > 0)
				{
					TreeListViewItem oTreeListViewItem = m_lvCallHistory.SelectedItems[0];
					if (oTreeListViewItem.ChildrenCount == 0)
					{
						// 상세 Dialog 호출.
						CallHistoryPropertiesFrm oCallHistoryPropertiesFrm = new CallHistoryPropertiesFrm(this, oTreeListViewItem.Parent.Text + " " + oTreeListViewItem.Text, (string[])oTreeListViewItem.Tag);
						oCallHistoryPropertiesFrm.ShowDialog();
					}
				}
			}
			catch (Exception oException)
			{
				MessageBox.Show(this, oException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
			}
		}

		private void m_lvCallHistory_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right-click selects the row under the pointer and enables Properties only for a
			// record row. A click on empty space disables it.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				TreeListViewItem oTreeListViewItem = m_lvCallHistory.GetItemAt(e.X, e.Y);
				if (oTreeListViewItem != null)
				{
					oTreeListViewItem.Selected = true;
					if (oTreeListViewItem.ChildrenCount == 0)	
					{
						this.m_cmiCallHistoryProp.Enabled = true;
					}
					else
					{
						this.m_cmiCallHistoryProp.Enabled = false;
					}
				}
				else
				{
					this.m_cmiCallHistoryProp.Enabled = false;
				}
			}
		}
		
		private string getCallStateCode(string sCallStateText)
		{
			// Inverse of AddFilter's state mapping; an unknown name gives "0".
			switch (sCallStateText)
			{
				case "Initiated" :
					return "0";

				case "Proceed" :
					return "1";

				case "Alerting" :
					return "2";

				case "Established" :
					return "3";

				case "Failed" :
					return "4";

				case "Disconnected" :
					return "5";

				case "Held" :
					return "6";

				case "Parking" :
					return "7";

				case "Waiting" :
					return "8";

				default :
					return "0";
			}
		}

		private static string escapeSqlValue(string sValue)
		{
			// Null becomes an empty string, and each single quote is doubled so the value stays
			// inside its quoted SQL literal, e.g. a'b becomes a''b.
			if (sValue == null)
				return "";
			return sValue.Replace("'", "''");
		}

		public string getQueryFilterString()
		{
			// Builds extra WHERE conditions for the database load, all joined with " or " and
			// wrapped as " and (...)"; with no filters it returns "". For example, the phone entry
			// "calling-100&called-200" gives " and ( calling_party_num='100' or
			// called_party_num='200')". Unlike local filtering, the two sides of one entry are
			// OR-ed here, and values must match exactly.
			StringBuilder sbQueryFilter = new StringBuilder();
			
			for (int i = 0; i < m_oPhoneAddressFilters.Count; i++)
			{
				CAttributeToken oToken = new CAttributeToken(m_oPhoneAddressFilters[i].ToString());
				// After parse, Name holds the "calling" and "called" parts of an entry such as
				// "calling-A&called-B".
				oToken.parse('&', '-');
				
				if (oToken.Name.ContainsKey("calling")) 
				{
					if (sbQueryFilter.Length > 0) 
					{
						sbQueryFilter.Append(" or ");
					}

					sbQueryFilter.Append(" calling_party_num='");
					sbQueryFilter.Append(escapeSqlValue(oToken.Name["calling"].ToString()));
					sbQueryFilter.Append("'");
				}
				
				if (oToken.Name.ContainsKey("called"))
				{
					if (sbQueryFilter.Length > 0) 
					{
						sbQueryFilter.Append(" or ");
					}

					sbQueryFilter.Append(" called_party_num='");
					sbQueryFilter.Append(escapeSqlValue(oToken.Name["called"].ToString()));
					sbQueryFilter.Append("'");
				}				
			}

			for (int i = 0; i < m_oIPAddressFilters.Count; i++)
			{
				CAttributeToken oToken = new CAttributeToken(m_oIPAddressFilters[i].ToString());
				oToken.parse('&', '-');
				
				if (oToken.Name.ContainsKey("calling"))
				{
					if (sbQueryFilter.Length > 0)
					{
						sbQueryFilter.Append(" or ");
					}	
					
					sbQueryFilter.Append(" calling_ip='");
					sbQueryFilter.Append(escapeSqlValue(oToken.Name["calling"].ToString()));
					sbQueryFilter.Append("'");
				}
				
				if (oToken.Name.ContainsKey("called"))
				{
					if (sbQueryFilter.Length > 0)
					{
						sbQueryFilter.Append(" or ");
					}	
					
					sbQueryFilter.Append(" called_ip='");
					sbQueryFilter.Append(escapeSqlValue(oToken.Name["called"].ToString()));
					sbQueryFilter.Append("'");
				}	
			}

			for (int i = 0; i < m_oUserNameFilters.Count; i++)
			{
				CAttributeToken oToken = new CAttributeToken(m_oUserNameFilters[i].ToString());
				oToken.parse('&', '-');
				
				if (oToken.Name.ContainsKey("calling")) 
				{
					if (sbQueryFilter.Length > 0)
					{
						sbQueryFilter.Append(" or ");
					}

					sbQueryFilter.Append(" calling_party_user='");
					sbQueryFilter.Append(escapeSqlValue(oToken.Name["calling"].ToString()));
					sbQueryFilter.Append("'");
				}
				
				if (oToken.Name.ContainsKey("called")) 
				{
					if (sbQueryFilter.Length > 0) 
						sbQueryFilter.Append(" or ");

					sbQueryFilter.Append(" called_party_user='");
					sbQueryFilter.Append(escapeSqlValue(oToken.Name["called"].ToString()));
					sbQueryFilter.Append("'");
				}
			}

			for (int i = 0; i < m_oCallIdFilters.Count; i++)
			{
				if (sbQueryFilter.Length > 0) 
				{
					sbQueryFilter.Append(" or ");
				}

				sbQueryFilter.Append(" call_id='");
				sbQueryFilter.Append(escapeSqlValue(m_oCallIdFilters[i].ToString()));
				sbQueryFilter.Append("'");
			}

			for (int i = 0; i < m_oCallStateFilters.Count; i++)
			{
				if (sbQueryFilter.Length > 0)
				{
					sbQueryFilter.Append(" or ");
				}
				sbQueryFilter.Append(" call_state='");
				// Stored state names are turned back into numeric codes for the call_state column.
				sbQueryFilter.Append(getCallStateCode(m_oCallStateFilters[i].ToString()));
				sbQueryFilter.Append("'");
			}

			for (int i = 0; i < m_oCallDurationFilters.Count; i++)
			{
				if (sbQueryFilter.Length > 0)
				{
					sbQueryFilter.Append(" or ");
				}

				long nDuration;
				// A value that does not parse leaves 0, which makes the condition call_duration >=
				// 0.
				Int64.TryParse(m_oCallDurationFilters[i].ToString(), out nDuration);
				sbQueryFilter.Append(" call_duration >= ");
				sbQueryFilter.Append(nDuration.ToString());
			}

			for (int i = 0; i < m_oCallPatternsFilters.Count; i++)
			{
				string[] splitsVlaue = m_oCallPatternsFilters[i].ToString().Split('-');
				// Only entries with exactly one '-' are used, and the part after it becomes a
				// prefix match.
				if (splitsVlaue.Length == 2)
				{
					if (sbQueryFilter.Length > 0)
					{
						sbQueryFilter.Append(" or ");
					}

					sbQueryFilter.Append(" called_party_num like '");
					sbQueryFilter.Append(escapeSqlValue(splitsVlaue[1]));	// Pattern그리드에 value에 해당하는것만 골라 기입한다.
					sbQueryFilter.Append("%'");
				}
			}
			
			if (sbQueryFilter.Length > 0)
				return " and (" + sbQueryFilter.ToString() + ")";
			else
				return "";
		}

		private void loadRemoteCallHistory()
		{
			// Clears the previous data first, so the lists stay empty if the query later fails.
			m_oDateGroup.Clear();
			m_lvCallHistory.Items.Clear();

			// Without a database manager the user may ask to reconnect. After InitDB the load
			// carries on, and a manager that is still missing fails inside the try below.
			if (Common.DM == null)
			{
				DialogResult dataResult =
					MessageBox.Show(this,
					"Database server '" + Common.DB_HOST +":"+ Common.DB_PORT + "' is down or unavailable. Reconnect database server?",
					"Reconnect",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning);
				if (dataResult == DialogResult.OK)
				{
					m_oframe.InitDB();
				}
				else
				{
					return;
				}
			}

			// Selects the rows inside the inclusive date range for this server's call-manager
			// host, plus any filter conditions.
			string tempQuery = "select * from \"T_Call_Info\" where call_datetime >= '" + m_oStartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'  and call_datetime <= '" + m_oEndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'  and node_ip = '" + escapeSqlValue(((DServer)m_oServerNode.DS).CM.Host) + "'" + getQueryFilterString();

			
			NpgsqlDataReader reader = null;
			try
			{
				// One array is reused for every row; AddRange copies its strings into new
				// subitems, so earlier rows are not affected.
				string[] lineValues = new string[11];

				#region 트리
				reader = Common.DM.ExecuteReader(tempQuery);

				while (reader.Read())
				{
					
					lineValues[0] = reader["call_id"].ToString();																		// Call ID.
					lineValues[1] = weltedex.syslog.CSyslog.GetCallTypeString(int.Parse(reader["call_type"].ToString()));						// Call Type.
					lineValues[2] = weltedex.syslog.CSyslog.GetCallStateString(int.Parse(reader["call_state"].ToString()));						// Call state (Initiated, Proceed, Alerting, Established, Failed, Disconnected, Held, Parking, Waiting)
					lineValues[3] = weltedex.syslog.CSyslog.GetCallStateCauseString(int.Parse(reader["call_state_cause"].ToString()));	// Call state cause
					
					lineValues[4] = reader["calling_party_num"].ToString();																// Calling party number.
					lineValues[5] = reader["calling_ip"].ToString();																	// Calling IP.
					lineValues[6] = reader["calling_party_user"].ToString();															// Calling User.
					lineValues[7] = reader["called_party_num"].ToString();																// Called party number.
					lineValues[8] = reader["called_ip"].ToString();																		// Called IP.
					lineValues[9] = reader["called_party_user"].ToString();															// Called User.
					
					lineValues[10] = reader["call_duration"].ToString();
					// The row text is the call_datetime string, and its first ten characters serve
					// as the day key. This assumes the text starts with the date in that form.
					TreeListViewItem rootItem = new TreeListViewItem(reader["call_datetime"].ToString(), 1);
					rootItem.SubItems.AddRange(lineValues);
					
					string strDate = reader["call_datetime"].ToString().Substring(0, 10);

					if (m_oDateGroup.ContainsKey(strDate))
					{
						((TreeListViewItem)m_oDateGroup[strDate]).Items.Add(rootItem);
					}
					else
					{
						TreeListViewItem oParentItem = new TreeListViewItem(strDate, 0);
						oParentItem.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
						m_oDateGroup.Add(strDate, oParentItem);
						m_lvCallHistory.Items.Add(oParentItem);
						oParentItem.Items.Add(rootItem);
					}
				}

				// Call History List Expand.
				m_lvCallHistory.ExpandAll();

				#endregion
			}
			catch (Exception exception)
			{
				// A query or read failure is logged and shown; the rows read before it stay in the
				// list.
				weltedex.debug.DebugView.Debug.println(exception.ToString());
				MessageBox.Show(this, exception.Message, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
			}
			finally
			{
				// The summary is rebuilt from whatever rows were loaded, and the reader is closed
				// whether or not the load succeeded.
				loadSummaryList();
				if(reader != null)
					reader.Close();
			}
		}

		private void m_btnLoad_Click(object sender, System.EventArgs e)
		{
            try 
            {
                // Both flags are reset so a new load collects duration call IDs again unless the
                // chosen search type says otherwise.
                bIsTrue = false;
                bIsTrue2 = false;
				CallFilterFrm oCallFilterFrm = new CallFilterFrm(this, m_oServerNode);
				
				if(rbLocalLog.Checked)
				{
					IniReader reader = new IniReader(Common.SMM_INI_FILENAME);
					// Start folder: a "log" folder under the current directory, created if
					// missing. A non-empty LogDirectory entry in the INI file's General section
					// replaces it.
					string sFolderPath = Path.Combine(Directory.GetCurrentDirectory(), "log");
					string sIniPath = "";
					if (!Directory.Exists(sFolderPath))
					{
						Directory.CreateDirectory(sFolderPath);
					}
					if(File.Exists(Common.SMM_INI_FILENAME))
					{
						sIniPath = reader.ReadString("General" ,"LogDirectory");

						if (sIniPath.Length > 0)
						{
							sFolderPath = sIniPath;
						}
					}

					openLogFileDialog.InitialDirectory = sFolderPath;

					if (openLogFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						this.Cursor = Cursors.WaitCursor;
						// 트리맵, 파일들 다 초기화 시키킴. 
						m_oDateGroup.Clear();
						// Old data is cleared only after the user confirms a file choice.
						m_lvCallHistory.Items.Clear();

						m_aLogFiles = openLogFileDialog.FileNames;
						// File names are sorted so the first and last give the date span. Each
						// name's text before '_', or before ".log", must be in yyyy-MM-dd form, or
						// ParseExact throws and the error is shown.
						ArrayList arrResultList = getDatetimeFromFile(m_aLogFiles);
						
						DateTime strFromDate = new DateTime();
						DateTime strToDate = new DateTime();

						string strFileDate = "";
						
						string strToDateTime = "";
						
						if(arrResultList.Count == 1)
						{
							string caseOne = (string)arrResultList[0];

							string caseOneFileName = getDateFormatFromFileName(caseOne);
							strFileDate = caseOneFileName;
							strToDateTime = caseOneFileName;
						}
						else
						{
							string first = (string)arrResultList[0];
							string end = (string)arrResultList[arrResultList.Count -1];
							
							string firstFileName = getDateFormatFromFileName(first);
							string endFileName = getDateFormatFromFileName(end);

							strFileDate = firstFileName;
							strToDateTime = endFileName;
						}
						
						// The span covers whole days, from 00:00:00 of the first file's date to
						// 23:59:59 of the last file's date.
						strFileDate = strFileDate + " 00:00:00";
						strToDateTime = strToDateTime + " 23:59:59";
						
						strFromDate = DateTime.ParseExact(strFileDate, "yyyy-MM-dd HH:mm:ss", new System.Globalization.DateTimeFormatInfo());
						strToDate = DateTime.ParseExact(strToDateTime, "yyyy-MM-dd HH:mm:ss", new System.Globalization.DateTimeFormatInfo());

						oCallFilterFrm.setSearchDate(strFromDate, strToDate);

						if(File.Exists(Common.SMM_INI_FILENAME))
						{
							// The folder of the first chosen file becomes the next start folder,
							// but only when the INI file already exists.
							reader.Write("General", "LogDirectory", Common.GetDirectoryPathFromFilePath(m_aLogFiles[0]));
						}
						
						if (oCallFilterFrm.ShowDialog(this) == DialogResult.OK)
						{
							// Unless Duration is the chosen search type, setting bIsTrue stops
							// duration matches from collecting call IDs, so no retry pass happens.
							if(!this.m_searchTypeDuration.Equals(KIND_TEXT_DURATION))
							{
								bIsTrue = true;
								bIsTrue2 = true;
							}
							m_lvSummary.Items.Clear();
							m_lvCallHistory.Items.Clear();
							LoadLocalCallHistory();
						}
					}
				}
				else if(rbRemoteDB.Checked || rbRemoteCM.Checked)
				{
					// Cancel leaves the current data untouched; the finally block still resets the
					// cursor.
					if (oCallFilterFrm.ShowDialog(this) == DialogResult.OK)
					{
						if(!this.m_searchTypeDuration.Equals(KIND_TEXT_DURATION))
						{
							bIsTrue = true;
							bIsTrue2 = true;
						}
						m_lvSummary.Items.Clear();
						m_lvCallHistory.Items.Clear();
					}
					else
					{
						return;
					}

					this.Cursor = Cursors.WaitCursor;
					m_oDateGroup.Clear();
					
					if (rbRemoteCM.Checked)
					{
						if (m_oRemoteCmFinder == null)
						{
							m_oRemoteCmFinder = new RemoteCMCallLogFinder(this);
						}
						// The finder is created once and reused; it receives the current
						// date-changed flag.
						m_oRemoteCmFinder.search(this.m_bDateTimeChanged);
					}
					else if (rbRemoteDB.Checked)
					{
						loadRemoteCallHistory();
					}
				}
			}
			catch (Exception err)
			{
				weltedex.debug.DebugView.Debug.println(err.ToString());
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				// Runs on every path, including errors and early returns.
				this.Cursor = Cursors.Default;				
			}
		}

		public void setDateTimeFilterChanged(bool bChanged)
		{
			if (this.m_nChangedCount == 0)
			{
				this.m_bDateTimeChanged = true;
			}
			else
			{
				this.m_bDateTimeChanged = bChanged;
				this.m_nChangedCount ++;
			}
		}

		private void CallHistoryFrm_Closed(object sender, System.EventArgs e)
		{
			// Tells the server node's form holder to drop this window when a node is present.
			if (m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveCallHistoryFrm();
			}
		}

		//엑셀 저장 메소드 
		private void btExport_Click(object sender, System.EventArgs e)
		{
			// Without data, export stops with a message. Without a real filter description,
			// everything is dumped through exportExcel. Otherwise rows are written grouped by the
			// CFilterInfo entries in m_AlPattern: a header row 6, data from row 7 tracked by next,
			// and count lines added at the top afterwards.
			try
			{
				string strFileName = "";

				int next = 7;
				int count = 0;

				if (m_lvCallHistory.Items.Count < 1) 
				{
					MessageBox.Show("Call history does not exist, please load data.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				if(m_Filters == null || m_Filters.Length < 1 || m_Filters.ToString().Equals("No Filter."))
				{
					if(m_Filters == null) m_Filters = new StringBuilder();
					if(m_Filters.Length < 1) m_Filters.Append("No Filter.");
					exportExcel();
					return;
				}

				SaveFileDialog SaveFileDialog = new SaveFileDialog();

				SaveFileDialog.InitialDirectory = Common.SMM_FOLDER;
				SaveFileDialog.FileName = "CallHistory.xls";
				SaveFileDialog.Filter = "Excel Files|*.xls|All files|*.*" ;
				SaveFileDialog.FilterIndex = 1 ;
				SaveFileDialog.RestoreDirectory = true ;
				SaveFileDialog.ShowHelp = false;
				
				if(SaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
				{
					this.Cursor = Cursors.WaitCursor;
					strFileName = SaveFileDialog.FileName;
					
					initExcel();
					
					// The active sheet is replaced at once by "Sheet1". The export relies on the
					// new workbook containing sheets named Sheet1 and Sheet2.
					this.CallHistorySheet = (Excel.Worksheet)oWB.ActiveSheet;
					this.CallHistorySheet = (Excel.Worksheet)oWB.Worksheets["Sheet1"];

					CallHistorySheet.Cells[6,1] = KIND_TEXT_CALL_PATTERN;
					CallHistorySheet.Cells[6,2] = "DateTime";
					CallHistorySheet.Cells[6,3] = "CallId";
					CallHistorySheet.Cells[6,4] = "CallType";

					// Header columns depend on the source: PC logs have 13 columns (A–M) with
					// state and cause, other sources have 12 (A–L) ending with DisconnectTime.
					if (rbLocalLog.Checked)
					{
						CallHistorySheet.Cells[6,5] = "CallState";
						CallHistorySheet.Cells[6,6] = "StateCause";
						CallHistorySheet.Cells[6,7] = "CallingNumber";
						CallHistorySheet.Cells[6,8] = "CallingIp";
						CallHistorySheet.Cells[6,9] = "CallingUser";
						CallHistorySheet.Cells[6,10] = "CalledNumber";
						CallHistorySheet.Cells[6,11] = "CalledIp";
						CallHistorySheet.Cells[6,12] = "CalledUser";
						CallHistorySheet.Cells[6,13] = "Duration";
					
						CallHistorySheet.get_Range("A6", "M6").Font.Bold = true;
					}
					else
					{
						CallHistorySheet.Cells[6,5] = "CallingNumber";
						CallHistorySheet.Cells[6,6] = "CallingIp";
						CallHistorySheet.Cells[6,7] = "CallingUser";
						CallHistorySheet.Cells[6,8] = "CalledNumber";
						CallHistorySheet.Cells[6,9] = "CalledIp";
						CallHistorySheet.Cells[6,10] = "CalledUser";
						CallHistorySheet.Cells[6,11] = "Duration";
						CallHistorySheet.Cells[6,12] = "DisconnectTime";

						CallHistorySheet.get_Range("A6", "L6").Font.Bold = true;
					}
						

					
					CallHistorySheet.Name = "Detail";
					
					ArrayList alcalpattern = new ArrayList();
					ArrayList alcalcallingnum = new ArrayList();
					ArrayList alcalcallednum = new ArrayList();
					ArrayList alcalcallstate = new ArrayList();
					ArrayList alcalcallid = new ArrayList();
					ArrayList alcalunknown = new ArrayList();
					ArrayList alcalduration = new ArrayList();
					ArrayList alcalip = new ArrayList();

					// Entries are bucketed by nKind. The buckets for kinds 1, 2, 4, 5, 6 and 8 are
					// used in the detail sheet, and 1, 5, 7 and 8 in the summary sheet.
					for (int i = 0; i < m_AlPattern.Count; i++)
					{
						CFilterInfo tempCPInfo = (CFilterInfo)m_AlPattern[i];
						if (tempCPInfo.nKind == 1)
						{
							alcalpattern.Add(m_AlPattern[i]);
						}
						else if (tempCPInfo.nKind == 2)
						{
							alcalcallingnum.Add(m_AlPattern[i]);
						}
						else if (tempCPInfo.nKind == 3)
						{
							alcalcallednum.Add(m_AlPattern[i]);
						}
						else if (tempCPInfo.nKind == 4)
						{
							alcalunknown.Add(m_AlPattern[i]);
						}
						else if (tempCPInfo.nKind == 5)
						{
							alcalcallid.Add(m_AlPattern[i]);
						}
						else if (tempCPInfo.nKind == 6)
						{
							alcalcallstate.Add(m_AlPattern[i]);
						}
						else if (tempCPInfo.nKind == 7)
						{
							alcalduration.Add(m_AlPattern[i]);
						}
						else if (tempCPInfo.nKind == 8)
						{
							alcalip.Add(m_AlPattern[i]);
						}
					}
					// For each day row and each filter entry, the record rows are scanned in
					// separate passes. A row that meets more than one pass's test is written once
					// per pass, and each write adds to count.
					foreach (TreeListViewItem oTreeListViewItem in m_lvCallHistory.Items)
					{
						string strDate = oTreeListViewItem.SubItems[0].Text;
						TreeListViewItemCollection oTreeListViewItemCollection = oTreeListViewItem.Items;
						
						// Kind-1 entries compare the calling number (index 5), then the called
						// number (index 8), then both, by exact equality.
						for(int i = 0; i < alcalpattern.Count; i++)
						{
							CFilterInfo oCallPatternFilter = (CFilterInfo)alcalpattern[i];
							bool bIsFirst = false;
							bool bIsHeader = false;
							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalling.Length > 0)
								{
									if(strArrValue[5].Equals(oCallPatternFilter.sCalling))
									{
										if(!bIsHeader)
										{
											// Column A gets the "kind:description" label only on
											// the first row a pass writes.
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}

							bIsFirst = false;
							bIsHeader = false;
							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalled.Length > 0)
								{
									if(strArrValue[8].Equals(oCallPatternFilter.sCalled))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}

							bIsFirst = false;
							bIsHeader = false;
							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalling.Length > 0 && oCallPatternFilter.sCalled.Length > 0)
								{
									if(strArrValue[5].Equals(oCallPatternFilter.sCalling) && strArrValue[8].Equals(oCallPatternFilter.sCalled))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}
						}

						// Kind-2 entries compare indexes 6 and 9, the calling and called IPs.
						for(int i = 0; i < alcalcallingnum.Count; i++)
						{
							CFilterInfo oCallPatternFilter = (CFilterInfo)alcalcallingnum[i];
							bool bIsFirst = false;
							bool bIsHeader = false;

							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalling.Length > 0)
								{
									if(strArrValue[6].Equals(oCallPatternFilter.sCalling))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}

							bIsFirst = false;
							bIsHeader = false;
							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalled.Length > 0)
								{
									if(strArrValue[9].Equals(oCallPatternFilter.sCalled))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}

							bIsFirst = false;
							bIsHeader = false;
							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalling.Length > 0 && oCallPatternFilter.sCalled.Length > 0)
								{
									if(strArrValue[6].Equals(oCallPatternFilter.sCalling) && strArrValue[9].Equals(oCallPatternFilter.sCalled))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}
						}

						// Kind-4 entries compare indexes 7 and 10, the calling and called user
						// names.
						for(int i = 0; i < alcalunknown.Count; i++)
						{
							CFilterInfo oCallPatternFilter = (CFilterInfo)alcalunknown[i];
							bool bIsFirst = false;
							bool bIsHeader = false;

							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalling.Length > 0)
								{
									if(strArrValue[7].Equals(oCallPatternFilter.sCalling))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}

							bIsFirst = false;
							bIsHeader = false;
							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalled.Length > 0)
								{
									if(strArrValue[10].Equals(oCallPatternFilter.sCalled))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}

							bIsFirst = false;
							bIsHeader = false;
							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalling.Length > 0 && oCallPatternFilter.sCalled.Length > 0)
								{
									if(strArrValue[7].Equals(oCallPatternFilter.sCalling) && strArrValue[10].Equals(oCallPatternFilter.sCalled))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}
						}

						// Kind-5 entries compare the call ID (index 1) exactly.
						for(int i = 0; i < alcalcallid.Count; i++)
						{
							CFilterInfo oCallPatternFilter = (CFilterInfo)alcalcallid[i];
							bool bIsFirst = false;
							bool bIsHeader = false;

							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sCalling.Length > 0)
								{
									if(strArrValue[1].Equals(oCallPatternFilter.sCalling))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}
						}

						// Kind-6 entries compare the state text (index 3) with sValue.
						for(int i = 0; i < alcalcallstate.Count; i++)
						{
							CFilterInfo oCallPatternFilter = (CFilterInfo)alcalcallstate[i];
							bool bIsFirst = false;
							bool bIsHeader = false;

							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sValue.Length > 0)
								{
									if(strArrValue[3].Equals(oCallPatternFilter.sValue))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}

						}

						// Kind-8 entries keep called numbers (index 8) that start with sValue.
						for(int i = 0; i < alcalip.Count; i++)
						{
							CFilterInfo oCallPatternFilter = (CFilterInfo)alcalip[i];
							bool bIsFirst = false;
							bool bIsHeader = false;
							
							foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
							{
								string[] strArrValue = getDetailListView(oTreeListViewChildItem);
								
								if(oCallPatternFilter.sValue.Length > 0)
								{
									if(strArrValue[8].StartsWith(oCallPatternFilter.sValue))
									{
										if(!bIsHeader)
										{
											bIsFirst = true;
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
											bIsFirst = false;
											bIsHeader = true;
										}
										else
										{
											next = setDetailExcelCell(CallHistorySheet, next, oCallPatternFilter, strArrValue, bIsFirst, strDate);
											count++;
										}
									}
								}
							}
						}
					}
					
					// The header lines are written after the data so the output count is known.
					CallHistorySheet.Cells[1, 1] = "Output Date : " + System.DateTime.Now.ToString();		// The date time 
					CallHistorySheet.Cells[2, 1] = "Output Count : " + count.ToString();
					CallHistorySheet.Cells[3, 1] = "Filter : " + m_Filters.ToString();
					CallHistorySheet.Cells[4, 1] = "Date Filter : " + m_oStartDateTime.ToString() + " ~ " + m_oEndDateTime.ToString();
					CallHistorySheet.get_Range("A1", System.Reflection.Missing.Value).Font.Bold = true;
					CallHistorySheet.get_Range("A2", System.Reflection.Missing.Value).Font.Bold = true;
					CallHistorySheet.get_Range("A3", System.Reflection.Missing.Value).Font.Bold = true;
					CallHistorySheet.get_Range("A4", System.Reflection.Missing.Value).Font.Bold = true;

					
					// The summary sheet uses rows 1–5 for header lines and row 7 for column
					// titles, so its data starts at row 8.
					next = 8;
					count = 0;

					// A summary sheet is written only for the PC-log source.
					if (rbLocalLog.Checked)
					{
						this.SummarySheet = (Excel.Worksheet)oWB.Worksheets["Sheet2"];
						
						SummarySheet.Cells[7,1] = KIND_TEXT_CALL_PATTERN;
						SummarySheet.Cells[7,2] = "CallId";
						SummarySheet.Cells[7,3] = "Calling Number";
						SummarySheet.Cells[7,4] = "Called Number";
						SummarySheet.Cells[7,5] = "Initiated Time";
						SummarySheet.Cells[7,6] = "Established Time";
						SummarySheet.Cells[7,7] = "Disconnected Time";
						SummarySheet.Cells[7,8] = "Call Duration";
					
						SummarySheet.Name = "Summary";
					
					
						// Summary passes use getSummaryListView's order: kind 1 compares the
						// calling and called numbers (indexes 1 and 2), kind 5 the call ID (0),
						// kind 7 the duration (6) exactly, and kind 8 keeps called numbers
						// starting with sValue.
						foreach (TreeListViewItem oTreeListViewItem in m_lvSummary.Items)
						{
							string strDate = oTreeListViewItem.SubItems[0].Text;
							TreeListViewItemCollection oTreeListViewItemCollection = oTreeListViewItem.Items;
						
							for(int i = 0; i < alcalpattern.Count; i++)
							{
								CFilterInfo oCallPatternFilter = (CFilterInfo)alcalpattern[i];
								bool bIsFirst = false;
								bool bIsHeader = false;
								foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
								{
									string[] strArrValue = getSummaryListView(oTreeListViewChildItem);
								
									if(oCallPatternFilter.sCalling.Length > 0)
									{
										if(strArrValue[1].Equals(oCallPatternFilter.sCalling))
										{
											if(!bIsHeader)
											{
												bIsFirst = true;
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
												bIsFirst = false;
												bIsHeader = true;
											}
											else
											{
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
											}
										}
									}
								}

								bIsFirst = false;
								bIsHeader = false;
								foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
								{
									string[] strArrValue = getSummaryListView(oTreeListViewChildItem);
								
									if(oCallPatternFilter.sCalled.Length > 0)
									{
										if(strArrValue[2].Equals(oCallPatternFilter.sCalled))
										{
											if(!bIsHeader)
											{
												bIsFirst = true;
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
												bIsFirst = false;
												bIsHeader = true;
											}
											else
											{
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
											}
										}
									}
								}

								bIsFirst = false;
								bIsHeader = false;
								foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
								{
									string[] strArrValue = getSummaryListView(oTreeListViewChildItem);
								
									if(oCallPatternFilter.sCalling.Length > 0 && oCallPatternFilter.sCalled.Length > 0)
									{
										if(strArrValue[1].Equals(oCallPatternFilter.sCalling) && strArrValue[2].Equals(oCallPatternFilter.sCalled))
										{
											if(!bIsHeader)
											{
												bIsFirst = true;
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
												bIsFirst = false;
												bIsHeader = true;
											}
											else
											{
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
											}
										}
									}
								}
							}


							for(int i = 0; i < alcalcallid.Count; i++)
							{
								CFilterInfo oCallPatternFilter = (CFilterInfo)alcalcallid[i];
								bool bIsFirst = false;
								bool bIsHeader = false;

								foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
								{
									string[] strArrValue = getSummaryListView(oTreeListViewChildItem);
								
									if(oCallPatternFilter.sCalling.Length > 0)
									{
										if(strArrValue[0].Equals(oCallPatternFilter.sCalling))
										{
											if(!bIsHeader)
											{
												bIsFirst = true;
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
												bIsFirst = false;
												bIsHeader = true;
											}
											else
											{
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
											}
										}
									}
								}
							}

							for(int i = 0; i < alcalduration.Count; i++)
							{
								CFilterInfo oCallPatternFilter = (CFilterInfo)alcalduration[i];
								bool bIsFirst = false;
								bool bIsHeader = false;

								foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
								{
									string[] strArrValue = getSummaryListView(oTreeListViewChildItem);
								
									if(oCallPatternFilter.sValue.Length > 0)
									{
										if(strArrValue[6].Equals(oCallPatternFilter.sValue))
										{
											if(!bIsHeader)
											{
												bIsFirst = true;
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
												bIsFirst = false;
												bIsHeader = true;
											}
											else
											{
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
											}
										}
									}
								}
							}

							for(int i = 0; i < alcalip.Count; i++)
							{
								CFilterInfo oCallPatternFilter = (CFilterInfo)alcalip[i];
								bool bIsFirst = false;
								bool bIsHeader = false;

								foreach(TreeListViewItem oTreeListViewChildItem in oTreeListViewItemCollection)
								{
									string[] strArrValue = getSummaryListView(oTreeListViewChildItem);
								
									if(oCallPatternFilter.sValue.Length > 0)
									{
										if(strArrValue[2].StartsWith(oCallPatternFilter.sValue))
										{
											if(!bIsHeader)
											{
												bIsFirst = true;
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
												bIsFirst = false;
												bIsHeader = true;
											}
											else
											{
												next = setSummaryExcelCell(SummarySheet, next, oCallPatternFilter, strArrValue, bIsFirst);
												count++;
											}
										}
									}
								}
							}
						}

						// Lists the checked boxes joined by " & "; with all four checked this
						// gives "Completion Call & InCompletion Call & Internal Call & External
						// Call".
						StringBuilder sbCallFilter = new StringBuilder();

						if (cbCompletionCall.Checked)
						{
							if (sbCallFilter.Length > 0)
								sbCallFilter.Append(" & ");

							sbCallFilter.Append("Completion Call");
						}

						if (cbInCompletionCall.Checked)
						{
							if (sbCallFilter.Length > 0)
								sbCallFilter.Append(" & ");

							sbCallFilter.Append("InCompletion Call");
						}

						if (cbInternalCall.Checked)
						{
							if (sbCallFilter.Length > 0)
								sbCallFilter.Append(" & ");

							sbCallFilter.Append("Internal Call");
						}

						if (cbExternalCall.Checked)
						{
							if (sbCallFilter.Length > 0)
								sbCallFilter.Append(" & ");

							sbCallFilter.Append("External Call");
						}
					
						SummarySheet.Cells[1, 1] = "Output Date : " + System.DateTime.Now.ToString();		// The date time 
						SummarySheet.Cells[2, 1] = "Output Count : " + count.ToString();
						SummarySheet.Cells[3, 1] = "Filter : " + m_Filters.ToString();
						SummarySheet.Cells[4, 1] = "Date Filter : " + m_oStartDateTime.ToString() + " ~ " + m_oEndDateTime.ToString();
						SummarySheet.Cells[5, 1] = "Call Filter : " + sbCallFilter.ToString();
						SummarySheet.get_Range("A1", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A2", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A3", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A4", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A5", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A7", "H7").Font.Bold = true;
						
					}
				
					// The workbook is closed without saving again, and every EXCEL process whose
					// ID was not in the snapshot taken by initExcel is then killed.
					oWB.SaveAs(strFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
					oWB.Close(false, Type.Missing, Type.Missing);
					this.Cursor = Cursors.Default;
					killExcel();
					MessageBox.Show("Call History Successfully Exported!!!", "Data Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exception) 
			{
				// Export errors are only logged; the EXCEL processes started for this export are
				// still killed.
				weltedex.debug.DebugView.Debug.println(exception.StackTrace + exception.Message);
				killExcel();
			}
		}

		private int setSummaryExcelCell(Excel.Worksheet sheet, int nNext, CFilterInfo oFilter, string[] strValue, bool bIsFirst)
		{
			// Writes one summary row at row nNext and returns the next free row. Numbers get a
			// leading apostrophe so Excel keeps them as text, leading zeros included.
			string sKind = setFilterKind(oFilter.nKind);

			if (bIsFirst)
			{
				sheet.Cells[nNext, 1] = sKind + ":" + oFilter.sDesc;
			}

			sheet.Cells[nNext, 2] = strValue[0].ToString(); // CallId
			sheet.Cells[nNext, 3] = "'" + strValue[1]; // Calling Number
			sheet.Cells[nNext, 4] = "'" + strValue[2];// Called Number
			sheet.Cells[nNext, 5] = strValue[3];// InitTime
			sheet.Cells[nNext, 6] = strValue[4];// ConnectedTime
			sheet.Cells[nNext, 7] = strValue[5];// EndTime
			sheet.Cells[nNext, 8] = strValue[6];// Duration

			nNext++;

			return nNext;
		}

		// Detail 정보를 Excel에 넣는 함수.
		private int setDetailExcelCell(	Excel.Worksheet sheet,
										int nNext,					// 다음 쓸 Cell의 번호.
										CFilterInfo oFilter,		// 필터 인포.
										string[] strValue,			// call-log의 서브아이템들.
										bool bIsFirst,
										string sDate)
		{
			// Writes one detail row at row nNext and returns nNext + 1. Column B joins the day
			// row's date with the row's time and is formatted as a date and time.
			string sKind = setFilterKind(oFilter.nKind);

			if (bIsFirst) {
				sheet.Cells[nNext, 1] = sKind + ":" + oFilter.sDesc;			// 필터 명.
			}

			sheet.Cells[nNext, 2] = sDate + " " + strValue[0].ToString();		// Date/Time
			oRng = (Excel.Range)CallHistorySheet.Cells[nNext, 2];
			oRng.NumberFormat = "YYYY/MM/DD h:mm:ss";
			sheet.Cells[nNext, 3] = strValue[1];		// Call ID


			// PC-log rows fill columns 4–13 from indexes 2–11. Other sources write indexes 4–12
			// into columns 4–12, with the disconnect time in column 12.
			if (rbLocalLog.Checked)
			{
				sheet.Cells[nNext, 4] = strValue[2];	// Call Type

				sheet.Cells[nNext, 5] = strValue[3];	// Call State
					
				sheet.Cells[nNext, 6] = strValue[4];	// Call State Cause

				sheet.Cells[nNext, 7] = "'" + strValue[5];	// Calling Number
				
				sheet.Cells[nNext, 8] = strValue[6];	// Calling IP
					
				sheet.Cells[nNext, 9] = strValue[7];	// Calling User Name
				
				sheet.Cells[nNext, 10] = "'" + strValue[8];		// Called Number
				
				sheet.Cells[nNext, 11] = strValue[9];		// Called IP

				sheet.Cells[nNext, 12] = strValue[10];		// Called User Name

				sheet.Cells[nNext, 13] = strValue[11];		// Call Duration
			}
			else
			{
				sheet.Cells[nNext, 4] = strValue[4];
				
				sheet.Cells[nNext, 5] = strValue[5];
				
				sheet.Cells[nNext, 6] = strValue[6];
					
				sheet.Cells[nNext, 7] = "'" + strValue[7];
				
				sheet.Cells[nNext, 8] = strValue[8];
				
				sheet.Cells[nNext, 9] = strValue[9];

				sheet.Cells[nNext, 10] = "'" + strValue[10];

				sheet.Cells[nNext, 11] = strValue[11];

				sheet.Cells[nNext, 12] = strValue[12];		// Disconnect Time

				oRng = (Excel.Range)CallHistorySheet.Cells[nNext, 12];
				oRng.NumberFormat = "YYYY/MM/DD h:mm:ss";
			}

			nNext++;

			return nNext;
		}

		// 필터의 타입을 구별해서, 해당 스트링 출력.
		private string setFilterKind(int nKind)
		{
			// Turns a kind code into its display name. An unknown code gives "", so the label
			// becomes ":description".
			string result = "";
			if (nKind == KIND_CODE_PHONE)
			{
				result = KIND_TEXT_PHONE;
			}
			else if (nKind == KIND_CODE_IP)
			{
				result = KIND_TEXT_IP;
			}
			else if (nKind == KIND_CODE_MAC)
			{
				result = KIND_TEXT_MAC;
			}
			else if (nKind == KIND_CODE_USER_NAME)
			{
				result = KIND_TEXT_USER_NAME;
			}
			else if (nKind == KIND_CODE_CALL_ID)
			{
				result = KIND_TEXT_CALL_ID;
			}
			else if (nKind == KIND_CODE_CALL_STATE)
			{
				result = KIND_TEXT_CALL_STATE;
			}
			else if (nKind == KIND_CODE_DURATION)
			{
				result = KIND_TEXT_DURATION;

			}
			else if (nKind == KIND_CODE_CALL_PATTERN)
			{
				result = KIND_TEXT_CALL_PATTERN;
			}
			return result;
		}

		// Detail tree를  toSring 형태로 배열 SubItems 리턴.
		private string[] getDetailListView(TreeListViewItem oItem)
		{
			// Copies subitems 0–11 of a record row. Index 12, the disconnect time, is read only
			// for the Call Manager source; otherwise result[12] stays null. Any failure is shown
			// and null is returned.
			try
			{
				string[] result = null;
				result = new string[13];
				result[0] = oItem.SubItems[0].Text;
				result[1] = oItem.SubItems[1].Text;
				result[2] = oItem.SubItems[2].Text;
				result[3] = oItem.SubItems[3].Text;	
				result[4] = oItem.SubItems[4].Text;					
				result[5] = oItem.SubItems[5].Text;
				result[6] = oItem.SubItems[6].Text;			
				result[7] = oItem.SubItems[7].Text;
				result[8] = oItem.SubItems[8].Text;						
				result[9] = oItem.SubItems[9].Text;
				result[10] = oItem.SubItems[10].Text;						
				result[11] = oItem.SubItems[11].Text;	

				if (rbRemoteCM.Checked)
				{
					result[12] = oItem.SubItems[12].Text;						
				}
				
				return result;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				return null;
			}

		}

		// Summary tree를 toString 형태로 배열 SubItems 리턴.
		private string[] getSummaryListView(TreeListViewItem oItem)
		{
			// Copies the seven summary columns in m_lvSummary's column order.
			string[] result = new string[7];
			result[0] = oItem.SubItems[0].Text;
			result[1] = oItem.SubItems[1].Text;
			result[2] = oItem.SubItems[2].Text;
			result[3] = oItem.SubItems[3].Text;	
			result[4] = oItem.SubItems[4].Text;					
			result[5] = oItem.SubItems[5].Text;
			result[6] = oItem.SubItems[6].Text;			

			return result;
		}
		//엑셀 저장하면서 코어 엑셀로 안엶 
		private void initExcel()
		{
			// The snapshot must be taken before Excel is started, so the new process is not in it
			// and killExcel can find it.
			getExcelId();
			oXL = new Excel.ApplicationClass();
			oWB = (Excel.Workbook)(oXL.Workbooks.Add(Missing.Value));
		}

		//프로세스id로 엑셀 확인
		private void getExcelId()
		{
			// Records the IDs of the EXCEL processes already running.
			excelProcess = Process.GetProcessesByName("EXCEL");
			arlProcessID = new ArrayList();

			for (int i = 0; i< excelProcess.Length; i++)
			{
				arlProcessID.Add(excelProcess[i].Id);
			}
		}

		//엑셀 쏴죽이가 
		private void killExcel()
		{
			// Kills every EXCEL process whose ID was not in the last snapshot.
			excelProcess = Process.GetProcessesByName("EXCEL");
			
			for (int i = 0; i< excelProcess.Length; i++)
			{
				if (!arlProcessID.Contains(excelProcess[i].Id))
					excelProcess[i].Kill();
			}
		}		

		// 필터가 없이 그대로 전체 로딩이 될 경우에는 루프를 할 필요가 없기 때문에 별도로 생성. 
		private void exportExcel()
		{
			// Writes every row of both trees without grouping. Detail data starts at row 7 and
			// summary data at row 8, and the summary sheet is written only for the PC-log source.
			try
			{
				string strFileName = "";
				SaveFileDialog SaveFileDialog = new SaveFileDialog();

				SaveFileDialog.InitialDirectory = Common.SMM_FOLDER;
				SaveFileDialog.FileName = "CallHistory.xls";
				SaveFileDialog.Filter = "Excel Files|*.xls|All files|*.*" ;
				SaveFileDialog.FilterIndex = 1 ;
				SaveFileDialog.RestoreDirectory = true ;
				SaveFileDialog.ShowHelp = false;
				
				if(SaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
				{
					this.Cursor = Cursors.WaitCursor;
					strFileName = SaveFileDialog.FileName;
					
					initExcel();
					
					this.CallHistorySheet = (Excel.Worksheet)oWB.ActiveSheet;					this.CallHistorySheet = (Excel.Worksheet)oWB.Worksheets["Sheet1"];

					if(m_Filters.Length < 1)
					{
						m_Filters.Append("No Filter.");
					}
				
					TreeListViewItem tempTreeLog = null;
					TreeListViewItem tempItem = null;
					int exportItemsNums = 0;
				
					if (rbLocalLog.Checked)
					{
						this.SummarySheet = (Excel.Worksheet)oWB.Worksheets["Sheet2"];

						SummarySheet.Cells[7,1] = "CallId";
						SummarySheet.Cells[7,2] = "Calling Number";
						SummarySheet.Cells[7,3] = "Called Number";
						SummarySheet.Cells[7,4] = "Initiated Time";
						SummarySheet.Cells[7,5] = "Established Time";
						SummarySheet.Cells[7,6] = "Disconnected Time";
						SummarySheet.Cells[7,7] = "Call Duration";

						SummarySheet.get_Range("A1", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A2", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A3", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A4", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A5", System.Reflection.Missing.Value).Font.Bold = true;
						SummarySheet.get_Range("A7", "G7").Font.Bold = true;
						SummarySheet.Name = "Summary";

	
						ArrayList alcallingnum = new ArrayList();
						ArrayList alcallednum = new ArrayList();
						ArrayList alinitTime = new ArrayList();
						ArrayList alestablishTime = new ArrayList();
						ArrayList aldisconnectTime = new ArrayList();
						ArrayList alduration = new ArrayList();
						ArrayList alcallid = new ArrayList();
					
						// Day rows are walked from last to first, and the column lists keep
						// growing across day rows. Each day row therefore rewrites all rows
						// collected so far, and the sheet ends with the last day's calls at row 8.
						for (int i = ((TreeListView)m_lvSummary).Items.Count-1; i >= 0; i--)
						{
							tempTreeLog = m_lvSummary.Items[i];
							for (int k = 0; k < tempTreeLog.Items.Count; k++)
							{
								exportItemsNums++;
								tempItem = tempTreeLog.Items[k];
								alcallid.Add(tempItem.SubItems[0].Text);
								alcallingnum.Add(tempItem.SubItems[1].Text);
								alcallednum.Add(tempItem.SubItems[2].Text);
								alinitTime.Add(tempItem.SubItems[3].Text);
								alestablishTime.Add(tempItem.SubItems[4].Text);
								aldisconnectTime.Add(tempItem.SubItems[5].Text);
								alduration.Add(tempItem.SubItems[6].Text);
							}
						

							for (int j = 0; j < alcallid.Count; j++)
							{
								((Excel.Worksheet)SummarySheet).Cells[j+8,1] = (string)alcallid[j];
							}

							for (int j = 0; j < alcallingnum.Count; j++)
							{
								((Excel.Worksheet)SummarySheet).Cells[j+8,2] = "'"+(string)alcallingnum[j];
							}

							for (int j = 0; j < alcallednum.Count; j++)
							{
								((Excel.Worksheet)SummarySheet).Cells[j+8,3] = "'"+(string)alcallednum[j];
							}

							for (int j = 0; j < alinitTime.Count; j++)
							{
								((Excel.Worksheet)SummarySheet).Cells[j+8,4] = (string)alinitTime[j];
							}

							for (int j = 0; j < alestablishTime.Count; j++)
							{
								((Excel.Worksheet)SummarySheet).Cells[j+8,5] = (string)alestablishTime[j];
							}

							for (int j = 0; j < aldisconnectTime.Count; j++)
							{
								((Excel.Worksheet)SummarySheet).Cells[j+8,6] = (string)aldisconnectTime[j];
							}

							for (int j = 0; j < alduration.Count; j++)
							{
								((Excel.Worksheet)SummarySheet).Cells[j+8,7] = (string)alduration[j];
							}
						}

						StringBuilder sbCallFilter = new StringBuilder();

						if (cbCompletionCall.Checked)
						{
							if (sbCallFilter.Length > 0)
								sbCallFilter.Append(" & ");

							sbCallFilter.Append("Completion Call");
						}

						if (cbInCompletionCall.Checked)
						{
							if (sbCallFilter.Length > 0)
								sbCallFilter.Append(" & ");

							sbCallFilter.Append("InCompletion Call");
						}

						if (cbInternalCall.Checked)
						{
							if (sbCallFilter.Length > 0)
								sbCallFilter.Append(" & ");

							sbCallFilter.Append("Internal Call");
						}

						if (cbExternalCall.Checked)
						{
							if (sbCallFilter.Length > 0)
								sbCallFilter.Append(" & ");

							sbCallFilter.Append("External Call");
						}
					
						((Excel.Worksheet)SummarySheet).Cells[1, 1] = "Output Date : " + System.DateTime.Now.ToString();		// The date time 
						((Excel.Worksheet)SummarySheet).Cells[2, 1] = "Output Count : " + exportItemsNums.ToString();
						((Excel.Worksheet)SummarySheet).Cells[3, 1] = "Filter : " + m_Filters.ToString();
						((Excel.Worksheet)SummarySheet).Cells[4, 1] = "Date Filter : " + m_oStartDateTime.ToString() + " ~ " + m_oEndDateTime.ToString();
						((Excel.Worksheet)SummarySheet).Cells[5, 1] = "Call Filter : " + sbCallFilter.ToString();
					}// end summary excel

					if(m_Filters.Length < 1)
					{
						m_Filters.Append("No Filter.");
					}

					CallHistorySheet.Cells[6,1] = "DateTime";

					CallHistorySheet.Cells[6,2] = "CallId";
					CallHistorySheet.Cells[6,3] = "CallType";

					if (rbLocalLog.Checked)
					{
						CallHistorySheet.Cells[6,4] = "CallState";

						CallHistorySheet.Cells[6,5] = "StateCause";
						CallHistorySheet.Cells[6,6] = "CallingNumber";

						CallHistorySheet.Cells[6,7] = "CallingIp";
						CallHistorySheet.Cells[6,8] = "CallingUser";

						CallHistorySheet.Cells[6,9] = "CalledNumber";

						CallHistorySheet.Cells[6,10] = "CalledIp";
						CallHistorySheet.Cells[6,11] = "CalledUser";

						CallHistorySheet.Cells[6,12] = "Duration";

						CallHistorySheet.get_Range("A6", "L6").Font.Bold = true;
					}
					else
					{
						CallHistorySheet.Cells[6,4] = "CallingNumber";

						CallHistorySheet.Cells[6,5] = "CallingIp";
						CallHistorySheet.Cells[6,6] = "CallingUser";

						CallHistorySheet.Cells[6,7] = "CalledNumber";

						CallHistorySheet.Cells[6,8] = "CalledIp";
						CallHistorySheet.Cells[6,9] = "CalledUser";

						CallHistorySheet.Cells[6,10] = "Duration";
						CallHistorySheet.Cells[6,11] = "DisconnectTime";

						CallHistorySheet.get_Range("A6", "K6").Font.Bold = true;
					}
					
					CallHistorySheet.get_Range("A1", System.Reflection.Missing.Value).Font.Bold = true;
					CallHistorySheet.get_Range("A2", System.Reflection.Missing.Value).Font.Bold = true;
					CallHistorySheet.get_Range("A3", System.Reflection.Missing.Value).Font.Bold = true;
					CallHistorySheet.get_Range("A4", System.Reflection.Missing.Value).Font.Bold = true;

					CallHistorySheet.Name = "Detail";

					ArrayList alDate = new ArrayList();
					ArrayList alcall = new ArrayList();
					ArrayList alstate = new ArrayList();
					ArrayList alcause = new ArrayList();					
					ArrayList alcnum = new ArrayList();
					ArrayList alcIP = new ArrayList();
					ArrayList alcUser = new ArrayList();
					ArrayList alccnum = new ArrayList();
					ArrayList alcIP2 = new ArrayList();
					ArrayList alcUser2 = new ArrayList();
					ArrayList alcdura = new ArrayList();
					ArrayList alcdiscon = new ArrayList();
					//리모트에서만 적용
					ArrayList alillegFilter = new ArrayList();

					exportItemsNums = 0;
					// Same walk as the summary. The list names are offset from their contents:
					// alstate holds the call type (SubItems[2]), alcause the state, alcnum the
					// cause, and alcIP the calling number (SubItems[5]), which is why alcIP gets
					// the text prefix.
					for (int i = ((TreeListView)m_lvCallHistory).Items.Count-1; i >= 0; i--)
					{
						tempTreeLog = m_lvCallHistory.Items[i];
						for (int k = 0; k < tempTreeLog.Items.Count; k++)
						{
							exportItemsNums++;
							tempItem = tempTreeLog.Items[k];
							alDate.Add(tempTreeLog.Text + " " + tempItem.Text);
							alcall.Add(tempItem.SubItems[1].Text);
							alstate.Add(tempItem.SubItems[2].Text);
							alcause.Add(tempItem.SubItems[3].Text);
							alcnum.Add(tempItem.SubItems[4].Text);
							alcIP.Add(tempItem.SubItems[5].Text);
							alcUser.Add(tempItem.SubItems[6].Text);
							alccnum.Add(tempItem.SubItems[7].Text);
							alcIP2.Add(tempItem.SubItems[8].Text);
							alcUser2.Add(tempItem.SubItems[9].Text);
							alcdura.Add(tempItem.SubItems[10].Text);
							alcdiscon.Add(tempItem.SubItems[11].Text);
							
							if(rbRemoteCM.Checked)
							{
								alillegFilter.Add(tempItem.SubItems[12].Text);
							}
						}

						

						for (int j = 0; j < alDate.Count; j++)
						{
							((Excel.Worksheet)CallHistorySheet).Cells[j+7,1] = (string)alDate[j];
							oRng = (Excel.Range)CallHistorySheet.Cells[j + 7, 1];
							oRng.NumberFormat = "YYYY/MM/DD h:mm:ss";
						}

						for (int j = 0; j < alcall.Count; j++)
						{
							((Excel.Worksheet)CallHistorySheet).Cells[j+7,2] = (string)alcall[j];
						}

						for (int j = 0; j < alstate.Count; j++)
						{
							((Excel.Worksheet)CallHistorySheet).Cells[j+7,3] = (string)alstate[j];
						}

						// PC-log columns: 4 state, 5 cause, 6 calling number, 7 calling IP, 8
						// calling user, 9 called number, 10 called IP, 11 called user, 12
						// duration. Other sources skip the state and cause and write the
						// disconnect time last.
						if (rbLocalLog.Checked)
						{
							for (int j = 0; j < alcause.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,4] = (string)alcause[j];
							}

							for (int j = 0; j < alcnum.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,5] = (string)alcnum[j];
							}

							for (int j = 0; j < alcIP.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,6] = "'" + (string)alcIP[j];
							}

							for (int j = 0; j < alcUser.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,7] = (string)alcUser[j];
							}

							for (int j = 0; j < alccnum.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,8] = (string)alccnum[j];
							}

							for (int j = 0; j < alcIP2.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,9] = "'" + (string)alcIP2[j];
							}

							for (int j = 0; j < alcUser2.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,10] = (string)alcUser2[j];
							}

							for (int j = 0; j < alcdura.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,11] = (string)alcdura[j];
							}

							for (int j = 0; j < alcdiscon.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,12] = (string)alcdiscon[j];
							}
						}
						else
						{
							for (int j = 0; j < alcIP.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,4] = "'" + (string)alcIP[j];
							}

							for (int j = 0; j < alcUser.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,5] = (string)alcUser[j];
							}

							for (int j = 0; j < alccnum.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,6] = (string)alccnum[j];
							}

							for (int j = 0; j < alcIP2.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,7] = "'" + (string)alcIP2[j];
							}

							for (int j = 0; j < alcUser2.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,8] = (string)alcUser2[j];
							}

							for (int j = 0; j < alcdura.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,9] = (string)alcdura[j];
							}

							for (int j = 0; j < alcdiscon.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,10] = (string)alcdiscon[j];
							}

							for (int j = 0; j < alillegFilter.Count; j++)
							{
								((Excel.Worksheet)CallHistorySheet).Cells[j+7,11] = "'" + (string)alillegFilter[j];

							}
						}
					}
					
					((Excel.Worksheet)CallHistorySheet).Cells[1, 1] = "Output Date : " + System.DateTime.Now.ToString();		// The date time 
					((Excel.Worksheet)CallHistorySheet).Cells[2, 1] = "Output Count : " + exportItemsNums.ToString();
					((Excel.Worksheet)CallHistorySheet).Cells[3, 1] = "Filter : " + m_Filters.ToString();
					((Excel.Worksheet)CallHistorySheet).Cells[4, 1] = "Date Filter : " + m_oStartDateTime.ToString() + " ~ " + m_oEndDateTime.ToString();
					
					oWB.SaveAs(strFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
					oWB.Close(false, Type.Missing, Type.Missing);
					this.Cursor = Cursors.Default;
					killExcel();
					MessageBox.Show("Call History Successfully Exported!!!", "Data Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					// Cancel disposes the dialog and leaves without starting Excel.
					SaveFileDialog.Dispose();
					SaveFileDialog = null;
					return;
				}

				if(SaveFileDialog != null)
				{
					SaveFileDialog.Dispose();
					SaveFileDialog = null;
				}
			}
			catch (Exception exception) 
			{
				// Export errors are shown with their stack trace.
				MessageBox.Show(exception.StackTrace + "/" + exception.ToString());
			}
		}

		// comboBox, 콜로그 서머리, 디테일 virewAbleCompo 여부.
		private void cbMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 1 shows the summary and enables the Call Type and Charge groups; the detail
			// view disables them, because those checkboxes only affect the summary.
			if (((ComboBox)sender).SelectedIndex == 1)
			{
				m_lvSummary.Visible = true;
				m_lvCallHistory.Visible = false;
				this.groupBox3.Enabled = true;
				this.groupBox4.Enabled = true;

				//summary 출력시 call filter을 2개 enable시킴. 
			}

			else
			{
				m_lvCallHistory.Visible = true;
				m_lvSummary.Visible = false;
				this.groupBox3.Enabled = false;
				this.groupBox4.Enabled = false;

				//call filter 비활성화 
			}
		}

		/// <summary>
		/// Second pass for a duration search. Each collected call ID becomes a call-ID filter, so
		/// every record of those calls is shown. For example, with a threshold of 30, call 7's
		/// Disconnected row with duration 45 adds "7"; the reload then keeps call 7's Initiated and
		/// Established rows too, and substring matching also keeps IDs such as 17.
		/// </summary>
		private void RetryFilter()
		{
			this.m_lvCallHistory.Items.Clear();
			this.m_lvSummary.Items.Clear();

			string strValue = "";
			int nIntType = 0;

			for (int i = 0; i < m_DurationFilter.Count; i++)
			{
				strValue = m_DurationFilter[i].ToString();
				// 5 is KIND_CODE_CALL_ID.
				nIntType = 5;

				AddFilter(nIntType, strValue);
			}
			
			// Stops the reload from collecting call IDs again. Call-ID entries are checked before
			// the duration loop, so rows with a blank duration still pass for matching calls.
			bIsTrue = true;
			m_DurationFilter.Clear();
			m_oDateGroup.Clear();

			IniReader reader = new IniReader(Common.SMM_INI_FILENAME);
			string sFolderPath = Path.Combine(Directory.GetCurrentDirectory(), "log");
			string sIniPath = "";
			if (!Directory.Exists(sFolderPath))
			{
				Directory.CreateDirectory(sFolderPath);
			}
			if (File.Exists(Common.SMM_INI_FILENAME))
			{
				sIniPath = reader.ReadString("General", "LogDirectory");

				if (sIniPath.Length > 0)
				{
					sFolderPath = sIniPath;
				}
			}

			m_oDateGroup.Clear();
			// Reloads the same files the open dialog returned last time.
			m_aLogFiles = openLogFileDialog.FileNames;

			if(File.Exists(Common.SMM_INI_FILENAME))
			{
				reader.Write("General", "LogDirectory", Common.GetDirectoryPathFromFilePath(m_aLogFiles[0]));
			}

			// After the reload, every call-ID filter is cleared, including any the user had added.
			LoadLocalCallHistory();
			m_oCallIdFilters.Clear();
			bIsTrue2 = true;
		}

		private void CallHistoryFrm_Load(object sender, System.EventArgs e)
		{
		}
		
		/* 시간별, 파일 필터에 대한 메소드들. */
		
		// 파일 이름으로 시간을 가져와서 분류하는 함수.
		private ArrayList getDatetimeFromFile(string[] aFileList)
		{
			// Keeps only the file names, without directories, sorted with FileListComparer.
			ArrayList arrFileDatetime = new ArrayList();
			string slogFileNameToken = "";

			foreach(string sLogFilePath in aFileList)
			{
				slogFileNameToken = Path.GetFileName(sLogFilePath);
				arrFileDatetime.Add(slogFileNameToken);
			}

			FileListComparer comparer = new FileListComparer();
			arrFileDatetime.Sort(comparer);
			return arrFileDatetime;
		}

		private string getDateFormatFromFileName(string sFileName)
		{
			// Returns the text before the first '_', or before ".log" when there is no '_'. For
			// example, "name_3.log" and "name.log" both give "name". A name with neither throws
			// ArgumentOutOfRangeException.
			int index = sFileName.IndexOf("_");

			string sResult = "";

			if(index != -1)
			{
				sResult = sFileName.Substring(0, index);
			}
			else
			{
				int index2 = sFileName.IndexOf(".log");
				sResult = sFileName.Substring(0, index2);
			}
			return sResult;
		}

		private void cbCompletionCall_CheckedChanged(object sender, System.EventArgs e)
		{
			// Shared by all four Call Type and Charge checkboxes. Each change rebuilds the
			// summary, which also repeats the trunk directory queries.
			this.m_lvSummary.Items.Clear();
			loadSummaryList();
		}

		// Remote, Local.
		private void rbLocalLog_CheckedChanged(object sender, System.EventArgs e)
		{
			// Fires for the button being cleared as well as for the one being checked. Call
			// Manager hides the state columns, shows the disconnect time, and locks the view on
			// Detail; the other sources do the reverse and allow the view to change.
			if (rbRemoteCM.Checked)
			{
				m_ColState.Width = 0;
				m_ColStateCause.Width = 0;
				m_ColDisconnectTime.Width = 100;

				this.cbMode.SelectedIndex = 0;
				gbViewMode.Enabled = false;
			}
			else
			{
				m_ColState.Width = 100;
				m_ColStateCause.Width = 100;
				m_ColDisconnectTime.Width = 0;
				this.cbMode.SelectedIndex = 0;
				gbViewMode.Enabled = true;
			}		
		}

		public bool isRemoteCm()
		{
			return rbRemoteCM.Checked;
		}

		#region Accessors
		public DateTime StartDateTime
		{
			get { return this.m_oStartDateTime; }
		}

		public DateTime EndDateTime
		{
			get { return this.m_oEndDateTime; }
		}

		public MenuNode ServerNode
		{
			get { return this.m_oServerNode; }
		}

		public TreeListView getListControl()
		{
			return this.m_lvCallHistory;
		}

		public int getLimitCount()
		{
			// The control's value is a decimal between 0 and 10000, so the conversion to int loses
			// nothing.
			return (int)this.nudLimit.Value;
		}
		#endregion
	}
}
