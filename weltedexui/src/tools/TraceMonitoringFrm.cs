/*
 * Shows live call records and signalling messages taken from a syslog feed, for one server node.
 * The constructor subscribes to the syslog manager of the main frame's event panel; each entry is
 * posted to the UI thread, kept only if it is PRI 142 or 143 and passes the optional filter list,
 * and is then turned into a row of a capped list that scrolls itself to the newest row. A
 * double-click on a signalling row shows its full message in a bottom text pane. Two context menus
 * share the list: a column menu that hides or shows columns by width, and an item menu (Clear,
 * Detail Message) swapped in on mouse-down and swapped back by a one-second timer. Closing the
 * form unsubscribes from the manager and tells the server node's form object to drop it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using weltedex.share;
using weltedex.share.control;
using weltedex.syslog;
using weltedex.comm;

namespace weltedex.ui.tools
{
	/// <summary>
	/// Summary description for TraceMonitoring.
	/// </summary>
	public class TraceMonitoringFrm : System.Windows.Forms.Form, ISysLogReceiver
	{
		/// <summary>
		/// Compared with the first word of the second line of a PRI 143 message to decide what the
		/// Call Type / Method column shows.
		/// </summary>
		const string SIP_HEAD_MSG	= "SIP/2.0";
		/// <summary>
		/// A first word equal to this XML opening gives the fixed label SSCP in that column
		/// instead.
		/// </summary>
		const string SIP_HEAD_SSCP	= "<?xml";

		/// <summary>
		/// Win32 scroll message and its bottom code, passed to EventModel.SendMessage after each
		/// insert so the list shows its newest row.
		/// </summary>
		const uint WM_VSCROLL		= 0x0115;
		const int SB_BOTTOM			= 7;

		/// <summary>
		/// The main frame supplies the event panel whose syslog manager is subscribed in the
		/// constructor and unsubscribed on close.
		/// </summary>
		private MainFrm			m_oFrame			= null;
		/// <summary>
		/// Its Text provides the title suffix, and its Forms object is told when this form closes.
		/// </summary>
		private MenuNode		m_oServerNode		= null;
		/// <summary>
		/// Holds the exact handler instance registered with the manager. A new SyslogEventHandler
		/// wrapped around this same instance compares equal to the one added, which is what lets
		/// the -= in the Closed handler remove it.
		/// </summary>
		private Defeat			m_oSyslogUnit		= null;
        /// <summary>
        /// List of ListObject filters; GetId picks the match kind and ToString gives the text to
        /// match. Null or empty means no filtering.
        /// </summary>
        private ArrayList       m_oFilterList		= null;
		/// <summary>
		/// Non-null only while a column-menu restore is pending, so repeated mouse-downs within the
		/// second do not start extra timers.
		/// </summary>
		private Timer			m_oPopupTimer		= null;

		//Delegation
		private ReceivedAsyncDelegate			m_oReceivedAsyncDelegate	= null;

		/// <summary>
		/// The order of these headers in lvTrace.Columns fixes which aVals slot fills which column.
		/// Several headers carry two labels because call records and signalling rows share the same
		/// columns.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chCallStateCause;
		private System.Windows.Forms.ColumnHeader chCalling;
		private System.Windows.Forms.ColumnHeader chCallState;
		private System.Windows.Forms.ColumnHeader chDatetime;
		private System.Windows.Forms.ColumnHeader chCallType;
		private System.Windows.Forms.ColumnHeader chCallingAddressType;
		private System.Windows.Forms.ColumnHeader chCallingPartyUsername;
		private System.Windows.Forms.ColumnHeader chCalled;
		/// <summary>
		/// Each row is a ClogItem that keeps its PRI, its syslog entry and, for signalling rows,
		/// the full message text.
		/// </summary>
		public weltedex.share.control.CListView lvTrace;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Bottom pane for the full text of a signalling row; hidden at start and kept in step with
		/// the miDetail check mark.
		/// </summary>
		public CTextBox tbDebug;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Button btnFilter;
		/// <summary>
		/// While checked, incoming entries are discarded, not held back.
		/// </summary>
		private CCheckBox ckPause;
		private System.Windows.Forms.ColumnHeader chCallingIP;
		private System.Windows.Forms.ColumnHeader chCallingTerminalIdentifier;
		private System.Windows.Forms.ColumnHeader chCallingTerminalType;
		private System.Windows.Forms.ColumnHeader chCalledTerminalType;
		private System.Windows.Forms.ColumnHeader chCalledIP;
		private System.Windows.Forms.ColumnHeader chCalledTerminalIdentifier;
		private System.Windows.Forms.ColumnHeader chOriginalCalledPartyNumber;
		private System.Windows.Forms.ColumnHeader chCalledAddressType;
		private System.Windows.Forms.ColumnHeader chCalledPartyUsername;
		/// <summary>
		/// Column menu: the unchecked items are exactly those whose columns the designer sets to
		/// width 0, so check marks and widths start in agreement.
		/// </summary>
		private System.Windows.Forms.ContextMenu cmTraceColumn;
		private System.Windows.Forms.MenuItem miDateTime;
		private System.Windows.Forms.MenuItem miCallType;
		private System.Windows.Forms.MenuItem miCallState;
		private System.Windows.Forms.MenuItem miCallStateCause;
		private System.Windows.Forms.MenuItem miCalling;
		private System.Windows.Forms.MenuItem miCallingAddressType;
		private System.Windows.Forms.MenuItem miCallingTerminalIdentifier;
		private System.Windows.Forms.MenuItem miCallingTerminalType;
		private System.Windows.Forms.MenuItem miCallingIP;
		private System.Windows.Forms.MenuItem miCallingPartyUsername;
		private System.Windows.Forms.MenuItem miCalled;
		private System.Windows.Forms.MenuItem miOriginalCalledPartyNumber;
		private System.Windows.Forms.MenuItem miCalledAddressType;
		private System.Windows.Forms.MenuItem miCalledTerminalIdentifier;
		private System.Windows.Forms.MenuItem miCalledTerminalType;
		private System.Windows.Forms.MenuItem miCalledIP;
		private System.Windows.Forms.MenuItem miCalledPartyUsername;
		private System.Windows.Forms.ColumnHeader chCallId;
		private System.Windows.Forms.MenuItem miCallId;
		/// <summary>
		/// Item menu with Clear and Detail Message, shown only through the mouse-down swap.
		/// </summary>
		private System.Windows.Forms.ContextMenu cmTrace;
		private System.Windows.Forms.MenuItem miClear;
		private System.Windows.Forms.MenuItem miDetail;
		private System.ComponentModel.Container components = null;

		public TraceMonitoringFrm(MainFrm oFrame, MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_oFrame		= oFrame;
			m_oServerNode	= oServerNode;
			m_oFilterList	= null;
            m_oPopupTimer   = null;

			// If the panel has no syslog manager, nothing is subscribed and the list stays empty.
			if(m_oFrame.getEventPanel().GetSyslogManager() != null)
			{
				// The assignment inside the expression stores the handler in m_oSyslogUnit at the
				// same time as it is registered.
				m_oFrame.getEventPanel().GetSyslogManager().SyslogReceived += new SyslogEventHandler(m_oSyslogUnit = new Defeat(this.ReceivedLogMessage));
			}

			// Created once and reused for every BeginInvoke, not rebuilt per entry.
			m_oReceivedAsyncDelegate	= new ReceivedAsyncDelegate(this.ReceivedAsyncLogMessage);

			// This assumes the node text contains '('. Without it, LastIndexOf returns -1 and
			// Substring throws.
			this.Text	+= " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base call runs whether or not disposing is true, so the form's own handles are
			// released in both paths.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TraceMonitoringFrm));
            this.chCallStateCause = new System.Windows.Forms.ColumnHeader();
            this.chCalling = new System.Windows.Forms.ColumnHeader();
            this.chCallState = new System.Windows.Forms.ColumnHeader();
            this.chDatetime = new System.Windows.Forms.ColumnHeader();
            this.chCallType = new System.Windows.Forms.ColumnHeader();
            this.chCallingAddressType = new System.Windows.Forms.ColumnHeader();
            this.chCallingPartyUsername = new System.Windows.Forms.ColumnHeader();
            this.chCalled = new System.Windows.Forms.ColumnHeader();
            this.chCallingIP = new System.Windows.Forms.ColumnHeader();
            this.chCallingTerminalIdentifier = new System.Windows.Forms.ColumnHeader();
            this.chCallingTerminalType = new System.Windows.Forms.ColumnHeader();
            this.chCalledTerminalType = new System.Windows.Forms.ColumnHeader();
            this.chCalledIP = new System.Windows.Forms.ColumnHeader();
            this.chCalledTerminalIdentifier = new System.Windows.Forms.ColumnHeader();
            this.chOriginalCalledPartyNumber = new System.Windows.Forms.ColumnHeader();
            this.chCalledAddressType = new System.Windows.Forms.ColumnHeader();
            this.chCalledPartyUsername = new System.Windows.Forms.ColumnHeader();
            this.lvTrace = new weltedex.share.control.CListView();
            this.chCallId = new System.Windows.Forms.ColumnHeader();
            this.cmTraceColumn = new System.Windows.Forms.ContextMenu();
            this.miDateTime = new System.Windows.Forms.MenuItem();
            this.miCallId = new System.Windows.Forms.MenuItem();
            this.miCallType = new System.Windows.Forms.MenuItem();
            this.miCallState = new System.Windows.Forms.MenuItem();
            this.miCallStateCause = new System.Windows.Forms.MenuItem();
            this.miCalling = new System.Windows.Forms.MenuItem();
            this.miCallingAddressType = new System.Windows.Forms.MenuItem();
            this.miCallingTerminalIdentifier = new System.Windows.Forms.MenuItem();
            this.miCallingTerminalType = new System.Windows.Forms.MenuItem();
            this.miCallingIP = new System.Windows.Forms.MenuItem();
            this.miCallingPartyUsername = new System.Windows.Forms.MenuItem();
            this.miOriginalCalledPartyNumber = new System.Windows.Forms.MenuItem();
            this.miCalled = new System.Windows.Forms.MenuItem();
            this.miCalledAddressType = new System.Windows.Forms.MenuItem();
            this.miCalledTerminalIdentifier = new System.Windows.Forms.MenuItem();
            this.miCalledTerminalType = new System.Windows.Forms.MenuItem();
            this.miCalledIP = new System.Windows.Forms.MenuItem();
            this.miCalledPartyUsername = new System.Windows.Forms.MenuItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tbDebug = new weltedex.share.control.CTextBox();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.ckPause = new weltedex.share.control.CCheckBox();
            this.btnFilter = new System.Windows.Forms.Button();
            this.cmTrace = new System.Windows.Forms.ContextMenu();
            this.miClear = new System.Windows.Forms.MenuItem();
            this.miDetail = new System.Windows.Forms.MenuItem();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // chCallStateCause
            // 
            this.chCallStateCause.Text = "Call State Cause / IP";
            this.chCallStateCause.Width = 101;
            // 
            // chCalling
            // 
            this.chCalling.Text = "Calling Party Number / Port";
            this.chCalling.Width = 105;
            // 
            // chCallState
            // 
            this.chCallState.Text = "Call State / Direction";
            this.chCallState.Width = 82;
            // 
            // chDatetime
            // 
            this.chDatetime.Text = "Datetime";
            this.chDatetime.Width = 100;
            // 
            // chCallType
            // 
            this.chCallType.Text = "Call Type / Method";
            this.chCallType.Width = 84;
            // 
            // chCallingAddressType
            // 
            this.chCallingAddressType.Text = "Address Type / From Address";
            this.chCallingAddressType.Width = 0;
            // 
            // chCallingPartyUsername
            // 
            this.chCallingPartyUsername.Text = "Calling Party User Name";
            // 
            // chCalled
            // 
            this.chCalled.Text = "Called Party Number";
            // 
            // chCallingIP
            // 
            this.chCallingIP.Text = "IP Address";
            // 
            // chCallingTerminalIdentifier
            // 
            this.chCallingTerminalIdentifier.Text = "Terminal Identifier / To Address";
            this.chCallingTerminalIdentifier.Width = 0;
            // 
            // chCallingTerminalType
            // 
            this.chCallingTerminalType.Text = "Terminal Type ";
            this.chCallingTerminalType.Width = 0;
            // 
            // chCalledTerminalType
            // 
            this.chCalledTerminalType.Text = "Terminal Type";
            this.chCalledTerminalType.Width = 0;
            // 
            // chCalledIP
            // 
            this.chCalledIP.Text = "IP Address";
            // 
            // chCalledTerminalIdentifier
            // 
            this.chCalledTerminalIdentifier.Text = "Terminal Identifier";
            this.chCalledTerminalIdentifier.Width = 0;
            // 
            // chOriginalCalledPartyNumber
            // 
            this.chOriginalCalledPartyNumber.Text = "Original Called Party Number";
            this.chOriginalCalledPartyNumber.Width = 0;
            // 
            // chCalledAddressType
            // 
            this.chCalledAddressType.Text = "Address Type";
            this.chCalledAddressType.Width = 0;
            // 
            // chCalledPartyUsername
            // 
            this.chCalledPartyUsername.Text = "Called Party User Name";
            // 
            // lvTrace
            // 
            this.lvTrace.BackColor = System.Drawing.SystemColors.Window;
            this.lvTrace.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvTrace.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDatetime,
            this.chCallId,
            this.chCallType,
            this.chCallState,
            this.chCallStateCause,
            this.chCalling,
            this.chCallingAddressType,
            this.chCallingTerminalIdentifier,
            this.chCallingTerminalType,
            this.chCallingIP,
            this.chCallingPartyUsername,
            this.chOriginalCalledPartyNumber,
            this.chCalled,
            this.chCalledAddressType,
            this.chCalledTerminalIdentifier,
            this.chCalledTerminalType,
            this.chCalledIP,
            this.chCalledPartyUsername});
            this.lvTrace.ContextMenu = this.cmTraceColumn;
            this.lvTrace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTrace.ForeColor = System.Drawing.Color.Black;
            this.lvTrace.FullRowSelect = true;
            this.lvTrace.GridLines = true;
            this.lvTrace.Location = new System.Drawing.Point(0, 32);
            this.lvTrace.Name = "lvTrace";
            this.lvTrace.Size = new System.Drawing.Size(912, 242);
            this.lvTrace.TabIndex = 15;
            this.lvTrace.View = System.Windows.Forms.View.Details;
            this.lvTrace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTrace_MouseDown);
            this.lvTrace.DoubleClick += new System.EventHandler(this.lvTrace_DoubleClick);
            // 
            // chCallId
            // 
            this.chCallId.Text = "Call Id / Protocol Type";
            this.chCallId.Width = 64;
            // 
            // cmTraceColumn
            // 
            this.cmTraceColumn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDateTime,
            this.miCallId,
            this.miCallType,
            this.miCallState,
            this.miCallStateCause,
            this.miCalling,
            this.miCallingAddressType,
            this.miCallingTerminalIdentifier,
            this.miCallingTerminalType,
            this.miCallingIP,
            this.miCallingPartyUsername,
            this.miOriginalCalledPartyNumber,
            this.miCalled,
            this.miCalledAddressType,
            this.miCalledTerminalIdentifier,
            this.miCalledTerminalType,
            this.miCalledIP,
            this.miCalledPartyUsername});
            // 
            // miDateTime
            // 
            this.miDateTime.Checked = true;
            this.miDateTime.Index = 0;
            this.miDateTime.Text = "Datetime";
            this.miDateTime.Click += new System.EventHandler(this.miDateTime_Click);
            // 
            // miCallId
            // 
            this.miCallId.Checked = true;
            this.miCallId.Index = 1;
            this.miCallId.Text = "Call Id";
            this.miCallId.Click += new System.EventHandler(this.miCallId_Click);
            // 
            // miCallType
            // 
            this.miCallType.Checked = true;
            this.miCallType.Index = 2;
            this.miCallType.Text = "Call Type";
            this.miCallType.Click += new System.EventHandler(this.miCallType_Click);
            // 
            // miCallState
            // 
            this.miCallState.Checked = true;
            this.miCallState.Index = 3;
            this.miCallState.Text = "Call State";
            this.miCallState.Click += new System.EventHandler(this.miCallState_Click);
            // 
            // miCallStateCause
            // 
            this.miCallStateCause.Checked = true;
            this.miCallStateCause.Index = 4;
            this.miCallStateCause.Text = "Call State Cause";
            this.miCallStateCause.Click += new System.EventHandler(this.miCallStateCause_Click);
            // 
            // miCalling
            // 
            this.miCalling.Checked = true;
            this.miCalling.Index = 5;
            this.miCalling.Text = "Calling Party Number";
            this.miCalling.Click += new System.EventHandler(this.miCalling_Click);
            // 
            // miCallingAddressType
            // 
            this.miCallingAddressType.Index = 6;
            this.miCallingAddressType.Text = "Calling Address Type";
            this.miCallingAddressType.Click += new System.EventHandler(this.miCallingAddressType_Click);
            // 
            // miCallingTerminalIdentifier
            // 
            this.miCallingTerminalIdentifier.Index = 7;
            this.miCallingTerminalIdentifier.Text = "Calling Terminal Identifier";
            this.miCallingTerminalIdentifier.Click += new System.EventHandler(this.miCallingTerminalIdentifier_Click);
            // 
            // miCallingTerminalType
            // 
            this.miCallingTerminalType.Index = 8;
            this.miCallingTerminalType.Text = "Calling Terminal Type";
            this.miCallingTerminalType.Click += new System.EventHandler(this.miCallingTerminalType_Click);
            // 
            // miCallingIP
            // 
            this.miCallingIP.Checked = true;
            this.miCallingIP.Index = 9;
            this.miCallingIP.Text = "Calling IP Address";
            this.miCallingIP.Click += new System.EventHandler(this.miCallingIP_Click);
            // 
            // miCallingPartyUsername
            // 
            this.miCallingPartyUsername.Checked = true;
            this.miCallingPartyUsername.Index = 10;
            this.miCallingPartyUsername.Text = "Calling Party Username";
            this.miCallingPartyUsername.Click += new System.EventHandler(this.miCallingPartyUsername_Click);
            // 
            // miOriginalCalledPartyNumber
            // 
            this.miOriginalCalledPartyNumber.Index = 11;
            this.miOriginalCalledPartyNumber.Text = "Original Called Party Number";
            this.miOriginalCalledPartyNumber.Click += new System.EventHandler(this.miOriginalCalledPartyNumber_Click);
            // 
            // miCalled
            // 
            this.miCalled.Checked = true;
            this.miCalled.Index = 12;
            this.miCalled.Text = "Called Party Number";
            this.miCalled.Click += new System.EventHandler(this.miCalled_Click);
            // 
            // miCalledAddressType
            // 
            this.miCalledAddressType.Index = 13;
            this.miCalledAddressType.Text = "Called Address Type";
            this.miCalledAddressType.Click += new System.EventHandler(this.miCalledAddressType_Click);
            // 
            // miCalledTerminalIdentifier
            // 
            this.miCalledTerminalIdentifier.Index = 14;
            this.miCalledTerminalIdentifier.Text = "Called Terminal Identifier";
            this.miCalledTerminalIdentifier.Click += new System.EventHandler(this.miCalledTerminalIdentifier_Click);
            // 
            // miCalledTerminalType
            // 
            this.miCalledTerminalType.Index = 15;
            this.miCalledTerminalType.Text = "Called Terminal Type";
            this.miCalledTerminalType.Click += new System.EventHandler(this.miCalledTerminalType_Click);
            // 
            // miCalledIP
            // 
            this.miCalledIP.Checked = true;
            this.miCalledIP.Index = 16;
            this.miCalledIP.Text = "Called IP Address";
            this.miCalledIP.Click += new System.EventHandler(this.miCalledIP_Click);
            // 
            // miCalledPartyUsername
            // 
            this.miCalledPartyUsername.Checked = true;
            this.miCalledPartyUsername.Index = 17;
            this.miCalledPartyUsername.Text = "Called Party Username";
            this.miCalledPartyUsername.Click += new System.EventHandler(this.miCalledPartyUsername_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 274);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(912, 3);
            this.splitter1.TabIndex = 14;
            this.splitter1.TabStop = false;
            // 
            // tbDebug
            // 
            this.tbDebug.BackColor = System.Drawing.Color.Gainsboro;
            this.tbDebug.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDebug.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbDebug.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbDebug.Location = new System.Drawing.Point(0, 277);
            this.tbDebug.Multiline = true;
            this.tbDebug.Name = "tbDebug";
            this.tbDebug.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbDebug.Size = new System.Drawing.Size(912, 232);
            this.tbDebug.TabIndex = 13;
            this.tbDebug.Text = "";
            this.tbDebug.Visible = false;
            this.tbDebug.WordWrap = false;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.ckPause);
            this.pnlTop.Controls.Add(this.btnFilter);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(912, 32);
            this.pnlTop.TabIndex = 12;
            // 
            // ckPause
            // 
            this.ckPause.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ckPause.Location = new System.Drawing.Point(99, 5);
            this.ckPause.Name = "ckPause";
            this.ckPause.TabIndex = 13;
            this.ckPause.Text = "Pause";
            // 
            // btnFilter
            // 
            this.btnFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnFilter.Image")));
            this.btnFilter.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnFilter.Location = new System.Drawing.Point(8, 3);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(72, 26);
            this.btnFilter.TabIndex = 12;
            this.btnFilter.Text = "   Filter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // cmTrace
            // 
            this.cmTrace.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miClear,
            this.miDetail});
            // 
            // miClear
            // 
            this.miClear.Index = 0;
            this.miClear.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.miClear.Text = "Clear";
            this.miClear.Click += new System.EventHandler(this.miClear_Click);
            // 
            // miDetail
            // 
            this.miDetail.Index = 1;
            this.miDetail.Text = "Detail Message";
            this.miDetail.Click += new System.EventHandler(this.miDetail_Click);
            // 
            // TraceMonitoringFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(912, 509);
            this.Controls.Add(this.lvTrace);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tbDebug);
            this.Controls.Add(this.pnlTop);
            this.Name = "TraceMonitoringFrm";
            this.Text = "Trace Monitoring";
            this.Closed += new System.EventHandler(this.TraceMonitoringFrm_Closed);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Received log message to view
        /// </summary>
        /// <param name="oSyslog">CSyslog object</param>
        public void ReceivedLogMessage(CSyslog oSyslog)
	    {        
    		
          // When called on the UI thread itself, nothing happens, so entries are shown only when
          // they arrive from another thread.
          if(lvTrace.InvokeRequired)
          {
                // BeginInvoke posts the call and returns at once, so the syslog thread does not
                // wait for the list to update; ReceivedAsyncLogMessage then runs on the UI thread
                // that owns lvTrace.
                lvTrace.BeginInvoke(m_oReceivedAsyncDelegate, new object [] {oSyslog});
          }
		}

		/// <summary>
		/// Runs on the UI thread. It checks the PRI, pause and filter, builds a string array for
		/// the columns, adds a ClogItem, trims the oldest row past the cap and scrolls to the
		/// bottom.
		/// </summary>
		public void ReceivedAsyncLogMessage(CSyslog oSyslog)
		{
		    // Guards against a post that arrives after these references are gone.
		    if(m_oFrame == null || lvTrace == null)
			{
                return;
			}

            // Only PRI 142 (call records) and 143 (signalling messages) are shown. Entries flagged
            // IsLogging, and everything that arrives while Pause is checked, are dropped for good
            // rather than queued.
            if(!oSyslog.IsLogging && !ckPause.Checked && (oSyslog.PRI == 143 || oSyslog.PRI == 142))
            {
                // There are 19 slots: slot 0 holds the timestamp and slot k+1 holds content value
                // k. This matches the 18 columns plus one spare, because a ListViewItem built from
                // more strings than columns keeps the extra subitems.
                string[] aVals = new string[19];
                // Slot 0 is the Datetime column for both kinds of entry.
                aVals[0] = oSyslog.TimeStamp;

                // Stays null if the entry passes the outer check but fails the filter, so the
                // trim-and-scroll step below is skipped.
                ClogItem oListItem = null;

                // True once any filter matches or when there is no filter at all.
                bool bFilter = false;

                // A null or empty filter list lets every entry through. Otherwise an entry is
                // shown only if at least one filter matches (OR), and the first match ends the
                // loop.
                if(m_oFilterList == null || m_oFilterList.Count == 0)
                {
                    bFilter = true;
                }
                else
                {
                    for(int i = 0; i < m_oFilterList.Count; i++)
                    {
                        // Every element must be a ListObject, or the cast throws; no handler
                        // surrounds this loop.
                        ListObject oFilter = (ListObject) m_oFilterList[i];

                        // Id 1 compares whole field values, and which fields it compares depends
                        // on the PRI.
                        if(oFilter.GetId() == 1)
                        {
                            if(oSyslog.PRI == 142)
                            {
                                if(oSyslog.ContentValues != null)
                                {
                                    // For a call record, values 4, 10 and 11 land in the Calling
                                    // Party Number, Original Called Party Number and Called Party
                                    // Number columns.
                                    string[] arrVals = oSyslog.ContentValues;
                                    // Indexes 4, 10 and 11 are read; index 11 only when it
                                    // exists, because no exception handler surrounds this filter
                                    // loop.
                                    if(arrVals.Length > 10)
                                    {
                                        // CompareTo is culture-sensitive and compares whole
                                        // values. A value that is only part of a field does not
                                        // match here, unlike the substring test used for filters 2
                                        // and 4.
                                        if((arrVals[ 4].CompareTo(oFilter.ToString()) == 0)
                                           || (arrVals[10].CompareTo(oFilter.ToString()) == 0)
                                           || (arrVals.Length > 11 && arrVals[11].CompareTo(oFilter.ToString()) == 0))
                                        {
                                            bFilter = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if(oSyslog.PRI == 143)
                            {
                                if(oSyslog.ContentValues != null)
                                {
                                    // For a signalling row, values 5 and 6 land in the columns
                                    // labelled From Address and To Address.
                                    string[] arrVals = oSyslog.ContentValues;
                                    // The same pattern appears here: indexes 5 and 6 are read,
                                    // index 6 only when it exists.
                                    if(arrVals.Length > 5)
                                    {
                                        if((arrVals[5].CompareTo(oFilter.ToString()) == 0)
                                           || (arrVals.Length > 6 && arrVals[6].CompareTo(oFilter.ToString()) == 0))
                                        {
                                            bFilter = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if(oFilter.GetId() == 2)
                        {
                            // Filters with Id 2 and 4 both do a substring search over the raw
                            // Content. Content is assumed non-null. A filter Id not tested here
                            // never matches.
                            if(oSyslog.Content.IndexOf(oFilter.ToString()) != -1)
                            {
                                bFilter = true;
                                break;
                            }
                        }
                        else if(oFilter.GetId() == 4)
                        {
                            if(oSyslog.Content.IndexOf(oFilter.ToString()) != -1)
                            {
                                bFilter = true;
                                break;
                            }
                        }
                    }
                }

                // This method runs on the UI thread through BeginInvoke, so the lock mainly pairs
                // with the one in miClear_Click.
                lock(lvTrace)
                {
                    // A filtered-out entry still passed the PRI check, but no row is built and
                    // oListItem stays null.
                    if(bFilter)
                    {
                        if(oSyslog.PRI == 142)
                        {
                            try
                            {
                                // With null ContentValues, the row is added with only the
                                // timestamp filled.
                                if(oSyslog.ContentValues != null)
                                {
                                    string[] arrVals = oSyslog.ContentValues;
                                    // With fewer than 18 values the later slots stay null and
                                    // their columns show empty.
                                    for(int i = 0; i < arrVals.Length; i++)
                                    {
                                        // The value at i is written to aVals[i + 1], so every
                                        // column is shifted one to the right of the timestamp.
                                        // Value 1 becomes Call Type, value 3 becomes Call State
                                        // Cause, and so on.
                                        if(i == 0) aVals[i + 1] = arrVals[i];
                                        else if(i == 1)
                                        {
                                            // int.Parse throws on a non-numeric code. The catch
                                            // then leaves this column and all later ones empty,
                                            // but the row is still added with whatever was filled
                                            // in.
                                            aVals[i + 1] = CSyslog.GetCallTypeString(int.Parse(arrVals[i]));                                            
                                        }
                                        else if(i == 2)
                                        {
                                            // Value 2 becomes the Call State column through the
                                            // same kind of code-to-text lookup.
                                            aVals[i + 1] = CSyslog.GetCallStateString(int.Parse(arrVals[i]));
                                        }
                                        else if(i == 3)
                                        {
                                            // Value 3 becomes the Call State Cause column.
                                            aVals[i + 1] = CSyslog.GetCallStateCauseString(int.Parse(arrVals[i]));
                                        }
                                        else if(i == 5 || i == 12)
                                        {
                                            // Values 5 and 12 land in the Calling and Called
                                            // Address Type columns, aVals[6] and aVals[13].
                                            aVals[i + 1] = CSyslog.GetAddressTypeString(int.Parse(arrVals[i]));
                                        }
                                        else if(i == 7 || i == 14)
                                        {
                                            // Values 7 and 14 land in the Calling and Called
                                            // Terminal Type columns, aVals[8] and aVals[15].
                                            aVals[i + 1] = CSyslog.GetTerminalTypeString(int.Parse(arrVals[i]));
                                        }
                                        else
                                        {
                                            // This guard stops a record with more than 18 values
                                            // from writing past aVals[18]. Coded fields 1 to 3, 5,
                                            // 7, 12 and 14 are not guarded, so they never reach
                                            // index 18 anyway.
                                            if(i < aVals.Length - 1)
                                                aVals[i + 1] = arrVals[i].Replace("\r\n", " ");
                                        }
                                    }
                                }
                            
                            }
                            catch(System.Exception ex)
                            {
                                // The exception is written only when Common.DEBUG_EXCEPTION is
                                // true; otherwise it is dropped without trace.
                                Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.ToString());
                            }

                            // Call records are added with Id 0. Only PRI 143 rows carry a parsed
                            // Id and EtcMessage.
                            oListItem = new ClogItem(aVals, 0, oSyslog.PRI, oSyslog);
                            // The item is added even if parsing stopped partway, so a bad record
                            // still appears as a partial row.
                            lvTrace.Items.Add(oListItem);
                        }
                        else if(oSyslog.PRI == 143)
                        {
                            // Stays 0 if value 1 is missing or fails to parse.
                            int nId = 0;

                            // Stays empty if there is no value 7, so a double-click on such a row
                            // shows an empty pane.
                            string strEtcMessage = "";
                            try
                            {
                                if(oSyslog.ContentValues != null)
                                {
                                    string[] arrVals = oSyslog.ContentValues;
                                    for(int i=0; i < arrVals.Length; i++)
                                    {
                                        switch(i)
                                        {
                                            // Value 0 fills the column whose second label is
                                            // Protocol Type.
                                            case 0 :                                         
                                                aVals[i + 1] = arrVals[i].Replace("\r\n", " "); break;
                                            case 1 :                                         
                                                // Value 1 is a numeric id stored on the item, not in
                                                // a column, so aVals[2] is left free for the method
                                                // text taken from value 7.
                                                nId = int.Parse(arrVals[i]); break;
                                            // Value 7 is the full message text. It is kept whole
                                            // for the detail pane and never written to its own
                                            // column slot, aVals[8].
                                            case 7 :                                         
                                                // Kept with its line breaks, unlike the column
                                                // values, so the detail pane shows the message as
                                                // sent.
                                                strEtcMessage = arrVals[i];
                                                // The text is split on CR, and the second piece is
                                                // treated as the first header line. For example,
                                                // with "x\r\nSIP/2.0 200 OK\r\n", tVals[1] is
                                                // "\nSIP/2.0 200 OK", and the "\n" is stripped
                                                // before comparing.
                                                string[] tVals = strEtcMessage.Split('\r');
                                                // A message with no CR yields one piece, and the
                                                // Method column is left empty.
                                                if(tVals.Length > 1) 
                                                {
                                                    string[] sVals = tVals[1].Split(' ');
                                                    // For a SIP status line, every word after "SIP/2.0"
                                                    // is appended, each followed by a space. "SIP/2.0
                                                    // 200 OK" gives "200 OK ".
                                                    if(sVals[0].Replace("\n", "").CompareTo(SIP_HEAD_MSG) == 0)
                                                    {
                                                        for(int j = 1; j < sVals.Length; j++)
                                                        {
                                                            // aVals[2] starts as null, and string concatenation
                                                            // treats null as empty, so the first word is not
                                                            // preceded by anything.
                                                            aVals[2] += sVals[j] + " ";
                                                        }
                                                    }
                                                    else if(sVals[0].Replace("\n", "").CompareTo(SIP_HEAD_SSCP) == 0)
                                                    {
                                                        // Any other words on that line are ignored for this
                                                        // label.
                                                        aVals[2] = "SSCP";
                                                    }
                                                    else
                                                    {
                                                        // For any other first word, such as a request
                                                        // method, that word alone is shown.
                                                        aVals[2] = sVals[0].Replace("\n", "");
                                                    }
                                                }
                                                
												// Value 7 never reaches the default branch, so
												// aVals[8] stays empty for signalling rows.
												break;
                                            // Values 2, 3 and 4 fill the columns whose second
                                            // labels are Direction, IP and Port, and CRLF pairs
                                            // become spaces.
                                            default :
                                                // Values past 18 would overflow aVals here. The
                                                // resulting IndexOutOfRangeException is caught, so
                                                // the row is added with the columns filled so far.
                                                aVals[i + 1] = arrVals[i].Replace("\r\n", " "); break;
                                        }
                                    }
                                }            
                            }
                            catch(System.Exception ex)
                            {
                                Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.ToString());
                            }

                            // Unlike call records, the item carries the parsed id.
                            oListItem = new ClogItem(aVals, nId, oSyslog.PRI, oSyslog);
                            // Read back by lvTrace_DoubleClick for the detail pane.
                            oListItem.EtcMessage = strEtcMessage;
                            // Added inside the same lock that miClear_Click takes.
                            lvTrace.Items.Add(oListItem);
                            // The colour is set after the item is added, and it marks signalling
                            // rows apart from call records.
                            oListItem.ForeColor = Color.Brown;
                        }

                        // Runs for both PRI kinds once an item was built in this call.
                        if(oListItem != null && lvTrace != null)
                        {
                            try
                            {
                                // At most one item is removed per added row, so the list stays at
                                // TRACE_MONITOR_MAX_LINE + 1 items, provided it never starts above
                                // that.
                                if(lvTrace.Items.Count > Common.TRACE_MONITOR_MAX_LINE)
                                {
                                    // Index 0 is the oldest row, because rows are only ever
                                    // appended at the end.
                                    lvTrace.Items.RemoveAt(0);
                                }

                                // SB_BOTTOM in WM_VSCROLL scrolls the list to the newest row after
                                // every insert.
                                EventModel.SendMessage(lvTrace.Handle, WM_VSCROLL, (IntPtr) SB_BOTTOM, IntPtr.Zero);
                            }
                            catch(System.ObjectDisposedException){}
                            catch(System.Exception ex)
                            {
                                Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.ToString());
                            }
                        }
                    }
                }
            }
            oSyslog = null;
		}

		/// <summary>
		/// Handles the form's Closed event. It undoes the subscription and tells the server node's
		/// form object that this monitor is gone.
		/// </summary>
		private void TraceMonitoringFrm_Closed(object sender, System.EventArgs e)
		{
            // The syslog unit must be removed so that the manager stops calling into a closed
            // form.
            if (m_oFrame.getEventPanel().GetSyslogManager() != null)
            {
                m_oFrame.getEventPanel().GetSyslogManager().SyslogReceived -= new SyslogEventHandler(m_oSyslogUnit);
            }

			// Forms must be a DsForm, or the cast throws an InvalidCastException.
			if(m_oServerNode != null)
			{
				((DsForm) m_oServerNode.Forms).RemoveTraceMonitoringFrm();
			}
		}

		/// <summary>
		/// Loads the full text of the selected signalling row into the bottom pane and makes the
		/// pane visible.
		/// </summary>
		private void lvTrace_DoubleClick(object sender, System.EventArgs e)
		{
			// Cleared first, so the pane never keeps the text of an earlier row.
			tbDebug.Clear();

			try
			{
				// With no selection, SelectedItems[0] throws, which the catch absorbs. The pane
				// has already been cleared by that point.
				ClogItem oItem = (ClogItem) lvTrace.SelectedItems[0];
				// Only signalling rows have an EtcMessage. A double-click on a call record just
				// clears the pane.
				if(oItem != null && oItem.PRI == 143)
				{
					// Setting both the pane and the check mark keeps miDetail_Click's toggle in
					// step with what is on screen.
					tbDebug.Visible		= true;
					miDetail.Checked	= true;
					tbDebug.Text		= oItem.EtcMessage;
				}
			}
			catch(System.Exception ex)
			{
				Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.ToString());
			}
		}

		/// <summary>
		/// Replaces the filter list used by ReceivedAsyncLogMessage; passing null or an empty list
		/// turns filtering off.
		/// </summary>
		public void SetFilterList(ArrayList oFilterList)
		{
			// The list is kept by reference and read on every incoming entry, so changes the
			// filter dialog makes to it take effect right away.
			m_oFilterList = oFilterList;
		}

		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			// The dialog gets this form and the current list reference, which may be null.
			weltedex.ui.events.prop.TraceFilterFrm oFrm = new weltedex.ui.events.prop.TraceFilterFrm(this, m_oFilterList);
			// ShowDialog is modal, so this handler does not return until the dialog closes.
			oFrm.ShowDialog(this);
		}

		/// <summary>
		/// Hides a column by setting its width to 0 rather than removing it. The column stays in
		/// lvTrace.Columns, so the subitem indexes that the aVals slots rely on do not shift.
		/// </summary>
		private void SetColumnVisible(MenuItem oItem, ColumnHeader oHeader)
		{
			if(oItem.Checked)
			{
				oItem.Checked = false;
				// A width of 0 matches how the designer hides columns at start.
				oHeader.Width = 0;
			}
			else
			{
				oItem.Checked = true;
				// A shown column always gets width 100, whatever its designer width was.
				oHeader.Width = 100;
			}
		}

		/// <summary>
		/// Each handler below passes the menu item and the column at the same position in their
		/// lists to SetColumnVisible.
		/// </summary>
		private void miDateTime_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miDateTime, chDatetime);
		}

		private void miCallType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallType, chCallType);
		}

		private void miCallState_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallState, chCallState);
		}

		private void miCallStateCause_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallStateCause, chCallStateCause);
		}

		private void miCalling_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCalling, chCalling);
		}

		private void miCallingAddressType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallingAddressType, chCallingAddressType);
		}

		private void miCallingTerminalIdentifier_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallingTerminalIdentifier, chCallingTerminalIdentifier);
		}

		private void miCallingTerminalType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallingTerminalType, chCallingTerminalType);
		}

		private void miCallingIP_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallingIP, chCallingIP);
		}

		private void miCallingPartyUsername_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallingPartyUsername, chCallingPartyUsername);
		}

		private void miCalled_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCalled, chCalled);
		}

		private void miOriginalCalledPartyNumber_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miOriginalCalledPartyNumber, chOriginalCalledPartyNumber);
		}

		private void miCalledAddressType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCalledAddressType, chCalledAddressType);
		}

		private void miCalledTerminalIdentifier_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCalledTerminalIdentifier, chCalledTerminalIdentifier);
		}

		private void miCalledTerminalType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCalledTerminalType, chCalledTerminalType);
		}

		private void miCalledIP_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCalledIP, chCalledIP);
		}

		private void miCalledPartyUsername_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCalledPartyUsername, chCalledPartyUsername);
		}

		/// <summary>
		/// This handler toggles the Call Id / Protocol Type column, which sits second in both the
		/// menu and the list.
		/// </summary>
		private void miCallId_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible(miCallId, chCallId);
		}

		/// <summary>
		/// Tick handler of the popup timer. It runs on the UI thread because this is a Windows
		/// Forms timer, so it can set ContextMenu directly.
		/// </summary>
		private void PopupTimerEvent(Object myObject, EventArgs myEventArgs)
		{
			// Puts back the column menu after the one-second window.
			lvTrace.ContextMenu = cmTraceColumn;

			// Stopping it makes this a one-shot restore; without Stop, the tick would repeat every
			// second.
			m_oPopupTimer.Stop();
			// Setting the field to null lets the next mouse-down start a new timer. The stopped
			// timer is never disposed.
			m_oPopupTimer = null;
		}


		/// <summary>
		/// Every mouse-down switches to the Clear/Detail menu. One second after the first press,
		/// the timer puts back the column menu. A right-click on an empty area within that second
		/// therefore still shows Clear/Detail.
		/// </summary>
		private void lvTrace_MouseDown(object sender, MouseEventArgs e)
		{
			//Popup메뉴가 플릭커링 되는 현상을 막기위해서 타이머로 관리 한다. 
			if(m_oPopupTimer == null)
			{
				lvTrace.ContextMenu = null;
				// The only Timer type in scope is the Windows Forms one, whose Tick is raised on
				// the UI thread.
				m_oPopupTimer = new Timer();
				m_oPopupTimer.Tick += new EventHandler(this.PopupTimerEvent);
				// The interval is 1000 ms, which is the window during which the item menu stays in
				// place.
				m_oPopupTimer.Interval = 1000;
				m_oPopupTimer.Start();
			}

			// Runs on every press, including presses while a timer is pending, so the item menu
			// stays set until the timer fires.
			lvTrace.ContextMenu = cmTrace;
		}

		/// <summary>
		/// Removes every row; new entries keep arriving afterwards and the cap starts counting from
		/// zero.
		/// </summary>
		private void miClear_Click(object sender, System.EventArgs e)
		{
			// Pairs with the lock in ReceivedAsyncLogMessage, so a clear and an insert never run
			// inside each other.
			lock(lvTrace)
			{
				lvTrace.Items.Clear();
			}
		}

		/// <summary>
		/// Toggles the bottom pane. The check mark is read as the pane's visibility, which
		/// lvTrace_DoubleClick also keeps in step.
		/// </summary>
		private void miDetail_Click(object sender, System.EventArgs e)
		{
			if(miDetail.Checked)
			{
				tbDebug.Visible		= false;
				miDetail.Checked	= false;
			}
			else
			{
				tbDebug.Visible		= true;
				miDetail.Checked	= true;
			}
		}
	}
}
