/*
 * Shows live call-trace records from a syslog manager in a list view. The manager's event is
 * handed to the list view's UI thread. There each PRI 142 or 143 record is filtered, turned into a
 * 19-slot row and appended to a list that is capped and scrolled to the bottom. PRI 142 fields go
 * through CSyslog code-to-text lookups. PRI 143 rows keep the full message, which a hidden bottom
 * text box shows on double-click or through the Detail menu item. A column menu toggles column
 * widths, and a mouse press swaps in a row menu for one second by way of a timer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.syslog;
using ListViewEmbeddedControls;

namespace weltedex.ui.events
{
	/// <summary>
	/// TraceMonitoringFrm에 대한 요약 설명입니다.
	/// </summary>
	public class TraceMonitoringFrm : ContentControl, ISysLogReceiver
	{
		/// <summary>
		/// Matched against the first word of a PRI 143 message's second line; a match fills the
		/// Method slot from the words that follow it.
		/// </summary>
		private static string SIP_HEAD_MSG = "SIP/2.0";
		/// <summary>
		/// A second line whose first word equals this text makes the Method slot read "SSCP".
		/// </summary>
		private static string SIP_HEAD_SSCP = "<?xml";

		/// <summary>
		/// Supplies the syslog manager used for subscribing and unsubscribing; the constructor
		/// dereferences it, so it must not be null.
		/// </summary>
		private EventMonitoringPanel m_oFrame = null;
		
		/// <summary>
		/// On close its Forms object is cast to DsForm and told to remove this panel; when null,
		/// that step is skipped.
		/// </summary>
		private MenuNode m_oServerNode = null;

		/// <summary>
		/// ListObject filters checked per record in ReceivedAsyncLogMessage; null or empty shows
		/// every record.
		/// </summary>
		private ArrayList m_oFilterList = null;

		/// <summary>
		/// Non-null only while the row menu is active; PopupTimerEvent stops it and resets it to
		/// null.
		/// </summary>
		private Timer m_oPopupTimer = null;
		private System.Windows.Forms.Splitter splitter1;
		public weltedex.share.control.CTextBox tbDebug;
		private ContextMenu cmTraceColumn;
		private MenuItem miDateTime;
		private MenuItem miCallType;
		private MenuItem miCallState;
		private MenuItem miCallStateCause;
		private MenuItem miCalling;
		private MenuItem miCallingAddressType;
		private MenuItem miCallingTerminalIdentifier;
		private MenuItem miCallingTerminalType;
		private MenuItem miCallingIP;
		private MenuItem miCallingPartyUsername;
		private MenuItem miCalled;
		private MenuItem miOriginalCalledPartyNumber;
		private MenuItem miCalledAddressType;
		private MenuItem miCalledTerminalIdentifier;
		private MenuItem miCalledTerminalType;
		private MenuItem miCalledIP;
		private MenuItem miCalledPartyUsername;
		private MenuItem miCallId;
		private ContextMenu cmTrace;
		private MenuItem miClear;
		private MenuItem miDetail;
		private Panel pnlTop;
		private CCheckBox ckPause;
		private Button btnFilter;
		/// <summary>
		/// Besides showing rows, this list view is the lock object shared by row adding and
		/// clearing.
		/// </summary>
		public CListView lvTrace;
		private ColumnHeader chDatetime;
		private ColumnHeader chCallId;
		private ColumnHeader chCallType;
		private ColumnHeader chCallState;
		private ColumnHeader chCallStateCause;
		private ColumnHeader chCalling;
		private ColumnHeader chCallingAddressType;
		private ColumnHeader chCallingTerminalIdentifier;
		private ColumnHeader chCallingTerminalType;
		private ColumnHeader chCallingIP;
		private ColumnHeader chCallingPartyUsername;
		private ColumnHeader chOriginalCalledPartyNumber;
		private ColumnHeader chCalled;
		private ColumnHeader chCalledAddressType;
		private ColumnHeader chCalledTerminalIdentifier;
		private ColumnHeader chCalledTerminalType;
		private ColumnHeader chCalledIP;
		private ColumnHeader chCalledPartyUsername;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// The syslog handler is attached only after InitializeComponent, so lvTrace exists before
        /// any record can arrive; with no syslog manager, no rows ever appear.
        /// </summary>
        public TraceMonitoringFrm( EventMonitoringPanel oFrame, MenuNode oServerNode):base()
		{	
			m_oFrame = oFrame;
			m_oServerNode = oServerNode;
			

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			// Sets the same title the designer code already assigned.
			initComponent();
			if(m_oFrame.GetSyslogManager()!=null)
			{
				m_oFrame.GetSyslogManager().SyslogReceived += new SyslogEventHandler(ReceivedLogMessage);
			}
		}

		#region Windows 폼 디자이너에서 생성한 코드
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

		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceMonitoringFrm));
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
			this.cmTrace = new System.Windows.Forms.ContextMenu();
			this.miClear = new System.Windows.Forms.MenuItem();
			this.miDetail = new System.Windows.Forms.MenuItem();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.ckPause = new weltedex.share.control.CCheckBox();
			this.btnFilter = new System.Windows.Forms.Button();
			this.lvTrace = new weltedex.share.control.CListView();
			this.chDatetime = new System.Windows.Forms.ColumnHeader();
			this.chCallId = new System.Windows.Forms.ColumnHeader();
			this.chCallType = new System.Windows.Forms.ColumnHeader();
			this.chCallState = new System.Windows.Forms.ColumnHeader();
			this.chCallStateCause = new System.Windows.Forms.ColumnHeader();
			this.chCalling = new System.Windows.Forms.ColumnHeader();
			this.chCallingAddressType = new System.Windows.Forms.ColumnHeader();
			this.chCallingTerminalIdentifier = new System.Windows.Forms.ColumnHeader();
			this.chCallingTerminalType = new System.Windows.Forms.ColumnHeader();
			this.chCallingIP = new System.Windows.Forms.ColumnHeader();
			this.chCallingPartyUsername = new System.Windows.Forms.ColumnHeader();
			this.chOriginalCalledPartyNumber = new System.Windows.Forms.ColumnHeader();
			this.chCalled = new System.Windows.Forms.ColumnHeader();
			this.chCalledAddressType = new System.Windows.Forms.ColumnHeader();
			this.chCalledTerminalIdentifier = new System.Windows.Forms.ColumnHeader();
			this.chCalledTerminalType = new System.Windows.Forms.ColumnHeader();
			this.chCalledIP = new System.Windows.Forms.ColumnHeader();
			this.chCalledPartyUsername = new System.Windows.Forms.ColumnHeader();
			this.pnlTop.SuspendLayout();
			this.SuspendLayout();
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
			this.tbDebug.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbDebug.Location = new System.Drawing.Point(0, 277);
			this.tbDebug.Multiline = true;
			this.tbDebug.Name = "tbDebug";
			this.tbDebug.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbDebug.Size = new System.Drawing.Size(912, 232);
			this.tbDebug.TabIndex = 13;
			this.tbDebug.Visible = false;
			this.tbDebug.WordWrap = false;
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
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.ckPause);
			this.pnlTop.Controls.Add(this.btnFilter);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 25);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(912, 32);
			this.pnlTop.TabIndex = 16;
			// 
			// ckPause
			// 
			this.ckPause.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ckPause.Location = new System.Drawing.Point(99, 5);
			this.ckPause.Name = "ckPause";
			this.ckPause.Size = new System.Drawing.Size(104, 24);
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
			this.lvTrace.Location = new System.Drawing.Point(0, 57);
			this.lvTrace.Name = "lvTrace";
			this.lvTrace.Size = new System.Drawing.Size(912, 217);
			this.lvTrace.TabIndex = 17;
			this.lvTrace.UseCompatibleStateImageBehavior = false;
			this.lvTrace.View = System.Windows.Forms.View.Details;
			this.lvTrace.DoubleClick += new System.EventHandler(this.lvTrace_DoubleClick);
			this.lvTrace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTrace_MouseDown);
			// 
			// chDatetime
			// 
			this.chDatetime.Text = "Datetime";
			this.chDatetime.Width = 100;
			// 
			// chCallId
			// 
			this.chCallId.Text = "Call Id / Protocol Type";
			this.chCallId.Width = 64;
			// 
			// chCallType
			// 
			this.chCallType.Text = "Call Type / Method";
			this.chCallType.Width = 84;
			// 
			// chCallState
			// 
			this.chCallState.Text = "Call State / Direction";
			this.chCallState.Width = 82;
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
			// chCallingAddressType
			// 
			this.chCallingAddressType.Text = "Address Type / From Address";
			this.chCallingAddressType.Width = 0;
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
			// chCallingIP
			// 
			this.chCallingIP.Text = "IP Address";
			// 
			// chCallingPartyUsername
			// 
			this.chCallingPartyUsername.Text = "Calling Party User Name";
			// 
			// chOriginalCalledPartyNumber
			// 
			this.chOriginalCalledPartyNumber.Text = "Original Called Party Number";
			this.chOriginalCalledPartyNumber.Width = 0;
			// 
			// chCalled
			// 
			this.chCalled.Text = "Called Party Number";
			// 
			// chCalledAddressType
			// 
			this.chCalledAddressType.Text = "Address Type";
			this.chCalledAddressType.Width = 0;
			// 
			// chCalledTerminalIdentifier
			// 
			this.chCalledTerminalIdentifier.Text = "Terminal Identifier";
			this.chCalledTerminalIdentifier.Width = 0;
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
			// chCalledPartyUsername
			// 
			this.chCalledPartyUsername.Text = "Called Party User Name";
			// 
			// TraceMonitoringFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.Controls.Add(this.lvTrace);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.tbDebug);
			this.Name = "TraceMonitoringFrm";
			this.Text = "Trace Monitoring";
			this.Size = new System.Drawing.Size(912, 509);
			this.Controls.SetChildIndex(this.tbDebug, 0);
			this.Controls.SetChildIndex(this.splitter1, 0);
			this.Controls.SetChildIndex(this.pnlTop, 0);
			this.Controls.SetChildIndex(this.lvTrace, 0);
			this.pnlTop.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Trace Monitoring";
		}
		/// <summary>
		/// Passes ReceivedAsyncLogMessage through a ReceivedAsyncDelegate, so that delegate must
		/// take exactly one CSyslog argument.
		/// </summary>
		public void ReceivedLogMessage(CSyslog oSyslog)
		{
			// lvTrace 갱신
			if (this.lvTrace.InvokeRequired) 
			{
				// Only calls from a non-UI thread are handled here; BeginInvoke queues the record
				// onto the list view's thread without blocking the syslog sender.
				this.lvTrace.BeginInvoke(new ReceivedAsyncDelegate(this.ReceivedAsyncLogMessage),new object[]{oSyslog});					
			}
		}
		/// <summary>
		/// Runs on the list view's thread. It checks state, filters, builds the row's slots, adds
		/// the row under the lock, then trims and scrolls. Records flagged IsLogging are ignored.
		/// </summary>
		public void ReceivedAsyncLogMessage(CSyslog oSyslog)
		{
			if(m_oFrame == null || lvTrace == null)
				return;

			// While Pause is checked, records are dropped rather than buffered, so they never
			// appear after unpausing.
			if(!oSyslog.IsLogging && !ckPause.Checked )
			{
				// Any other PRI value is dropped without a row or a log entry.
				if( oSyslog.PRI == 143 || oSyslog.PRI == 142 ) 
				{ 
					// Slot 0 holds the timestamp and slots 1 to 18 line up with the 18 list
					// columns, so content[i] lands in slot i+1. For example, content[1] fills slot
					// 2, the Call Type column.
					string[] keyArray = new string [ 19 ];

					// Both record kinds put the timestamp in the Datetime column.
					keyArray[0] = oSyslog.TimeStamp;
					ClogItem clogItem = null;

					bool isVisible = false;

					// An empty or unset filter list shows every record; otherwise a record is
					// shown only if at least one filter matches.
					if( m_oFilterList == null || m_oFilterList.Count == 0 )
					{
						isVisible = true;
					}
					else
					{
						for(int i = 0; i < m_oFilterList.Count; i++ )
						{
							// Each entry must be a ListObject; any other type throws
							// InvalidCastException here, and nothing in this method catches it.
							ListObject lstObject = (ListObject )( m_oFilterList[i] );
							// Filter id 1 compares whole fields exactly: fields 4, 10 and 11 for
							// PRI 142, and fields 5 and 6 for PRI 143. Ids 2 and 4 look for a
							// substring anywhere in Content. Any other id never matches.
							if(lstObject.GetId() == 1 )
							{
								if( oSyslog.PRI == 142 )
								{
									if (oSyslog.ContentValues != null)
									{
										String[] content = oSyslog.ContentValues;
										// For example, with exactly 11 fields, fields 4 and 10 are
										// compared and the Length > 11 guard skips field 11; with
										// 10 or fewer fields, this filter cannot match.
										if( content.Length > 10 && 
											( content[ 4 ].CompareTo( lstObject.ToString() ) == 0
											|| content[ 10 ].CompareTo( lstObject.ToString() ) == 0
											|| content.Length > 11 && content[ 11 ].CompareTo( lstObject.ToString() ) == 0
											))
										{
											isVisible = true;
											break;
										}
									}
								}
								else if( oSyslog.PRI == 143 )
								{
									if(oSyslog.ContentValues != null)
									{
										String[] content = oSyslog.ContentValues;
										// With exactly 6 fields only field 5 is compared; 5 or
										// fewer fields never match.
										if( content.Length > 5 && 
											( content[ 5 ].CompareTo( lstObject.ToString() ) == 0
											|| content.Length > 6 && content[ 6 ].CompareTo( lstObject.ToString() ) == 0
											))
										{
											isVisible = true;
											break;
										}
									}
								}
							}
							else if(lstObject.GetId() == 2 )
							{
								// IndexOf with a string argument is case-sensitive, so "invite"
								// will not find "INVITE".
								if( oSyslog.Content.IndexOf( lstObject.ToString() ) != -1 )
								{
									isVisible = true;
									break;
								}
							}
							else if(lstObject.GetId() == 4 )
							{
								if( oSyslog.Content.IndexOf( lstObject.ToString() ) != -1 )
								{
									isVisible = true;
									break;
								}
							}
						}
					}
					// Clearing the list takes the same lock, so a clear and an add are never
					// interleaved.
					lock(lvTrace) 
					{
						// A record that fails every filter leaves no trace in the list.
						if(isVisible )
						{
							if( oSyslog.PRI == 142 )
							{
								// A parse failure stops filling at that field, but the row is
								// still added with the slots filled so far and nulls after them.
								try
								{
									if(oSyslog.ContentValues != null)
									{
										String[] content = oSyslog.ContentValues;
										// Only the generic branch checks i < 18; fields from 18 on
										// are skipped there, so a 20-field record fills at most
										// slots 1 to 18.
										for(int i = 0; i < content.Length; i++ )
										{
											// Numeric codes are turned into text here; fields 5
											// and 12 are address types, and fields 7 and 14 are
											// terminal types.
											if(i==0)
											{
												// Field 0 is copied verbatim, unlike the generic
												// branch, which folds "\r\n" into a space.
												keyArray[i +1] = content[i];
											}
											else if(i==1)
											{
												// int.Parse throws FormatException on text that is
												// not an integer and OverflowException when the
												// value does not fit an int; either one jumps to the
												// catch below.
												keyArray[i +1] = CSyslog.GetCallTypeString( int.Parse( content[i] ) );
											}
											else if(i==2)
											{
												keyArray[i +1] = CSyslog.GetCallStateString( int.Parse( content[i] ) );
											}
											else if(i==3)
											{
												keyArray[i +1] = CSyslog.GetCallStateCauseString( int.Parse( content[i] ) );
											}
											else if(i==5 || i==12)
											{
												keyArray[i +1] = CSyslog.GetAddressTypeString( int.Parse( content[i] ) );
											}
											else if(i==7 || i==14)
											{
												keyArray[i +1] = CSyslog.GetTerminalTypeString( int.Parse( content[i] ) );
											}
											else if( i < keyArray.Length -1 )
											{
												keyArray[i +1] = content[i].Replace("\r\n"," ");
											}
										}
									}
								}
								catch( Exception e )
								{
									// The error goes only to the debug view; the user just sees a
									// partly blank row.
									weltedex.debug.DebugView.Debug.println(e.ToString());
								}
								// PRI 142 rows always carry index 0; only PRI 143 rows supply one
								// from field 1.
								clogItem = new ClogItem( keyArray , 0, oSyslog.PRI, oSyslog );
								lvTrace.Items.Add( clogItem );
							}
							else if( oSyslog.PRI == 143 )
							{
								// Stays 0 when field 1 is missing or fails to parse.
								int index = 0;
								// Stays empty when the record has fewer than 8 fields, so the
								// detail pane would show nothing.
								String message = "";
								try
								{
									if(oSyslog.ContentValues != null)
									{
										String[] content = oSyslog.ContentValues;
										for(int i = 0; i < content.Length; i++ )
										{
											switch( i )
											{
												case 0: keyArray[i +1] = content[i].Replace("\r\n"," "); break;
												// Field 1 is kept as the item index rather than
												// shown, so slot 2 stays free for the method text
												// set in case 7.
												case 1: index = int.Parse( content[i] ); break;
												// The full message is kept for the detail pane. Slot
												// 2 is taken from the first word of the second
												// '\r'-separated line, after stripping '\n'. For
												// example, if lines[1] is "\nSIP/2.0 200 OK", slot 2
												// becomes "200 OK " (with the trailing space). A
												// line starting with "<?xml" gives "SSCP"; any other
												// first word is used as is. Slot 8 is left empty for
												// these rows.
												case 7:
													message = content[i];
													string[] lines = message.Split( '\r');
													if( lines.Length > 1 )
													{
														// Split always returns at least one element, so
														// headerMsg[0] exists even for an empty line.
														string[] headerMsg = lines[1].Split(' ');
														if(headerMsg[0].Replace("\n","").CompareTo(SIP_HEAD_MSG ) == 0 )
														{
															for( int j = 1; j < headerMsg.Length; j++ )
															{
																// keyArray[2] starts as null, and concatenating onto
																// null yields just the appended text.
																keyArray[ 2 ] += headerMsg[j] + " ";
															}
														}
														else if(headerMsg[0].Replace("\n","").CompareTo(SIP_HEAD_SSCP ) == 0 )
														{
															keyArray[ 2 ] = "SSCP";
														}
														else
														{
															keyArray[ 2 ] = headerMsg[0].Replace("\n","");
														}
														headerMsg = null;
													}
													lines = null;
													break;
												default: keyArray[i +1] = content[i].Replace("\r\n"," "); break;
											}
										}
									}
								}
								catch( Exception e )
								{
									weltedex.debug.DebugView.Debug.println(e.ToString());
								}								

								// The raw message is attached after construction so a double-click
								// can show it in tbDebug.
								clogItem = new ClogItem( keyArray , index, oSyslog.PRI, oSyslog );
								// EtcMessage is what lvTrace_DoubleClick later copies into
								// tbDebug.
								clogItem.EtcMessage = message;
								lvTrace.Items.Add( clogItem );
								// Brown text sets PRI 143 rows apart from the black PRI 142 rows.
								clogItem.ForeColor = Color.Brown;
							}
							
							// The trim and scroll run only after a row was actually added in this
							// call.
							if( clogItem != null && this.lvTrace != null)
							{
								try
								{
									// Each added row removes at most one row from the top, so the
									// count settles at TRACE_MONITOR_MAX_LINE.
									if(this.lvTrace.Items.Count > Common.TRACE_MONITOR_MAX_LINE )
									{
										// For example, with a cap of 500, adding the 501st row
										// makes the count 501, which is over the cap, and the
										// oldest row at index 0 is removed.
										this.lvTrace.Items.RemoveAt(0);
									}
									// View를 맨 아래로 Auto Scroll 시킨다.
									EventModel.SendMessage( this.lvTrace.Handle, EventModel.WM_VSCROLL, (IntPtr)EventModel.SB_BOTTOM, IntPtr.Zero );
								}
								catch(ObjectDisposedException)
								{
									/* 정상 동작 중에 이 사셩이 발생할 수 있기때문에, 아무 처리도 하지 않는다. */					
								}
								catch( Exception e )
								{
									weltedex.debug.DebugView.Debug.println(e.ToString());
								}
							}
						}
					}
				}
			}

			// Only the local parameter is cleared; the caller's reference and the row's stored
			// reference are unaffected.
			oSyslog = null;
		}
        
		/// <summary>
		/// The handler is removed with a new delegate; delegates with the same target and method
		/// compare equal, so this detaches the one added in the constructor.
		/// </summary>
		private void TraceMonitoringFrm_Closed(object sender, System.EventArgs e)
		{
			// Removing the handler stops further records from reaching this panel.
			if(m_oFrame.GetSyslogManager()!=null)
			{
				m_oFrame.GetSyslogManager().SyslogReceived -= new SyslogEventHandler(ReceivedLogMessage);
			}
			// The cast to DsForm throws InvalidCastException if Forms holds another type.
			if(m_oServerNode!=null)
			{
				((DsForm)m_oServerNode.Forms).RemoveTraceMonitoringFrm();
			}
		}

		/// <summary>
		/// With several rows selected, only the first selected row is used.
		/// </summary>
		private void lvTrace_DoubleClick(object sender, System.EventArgs e)
		{
			this.tbDebug.Clear( );
			try
			{
				// SelectedItems[0] throws when nothing is selected; that case ends up in the catch
				// below. Only PRI 143 rows open the detail pane, and tbDebug has already been
				// cleared either way.
				ClogItem listItem = (ClogItem)this.lvTrace.SelectedItems[0];
				if( listItem != null)
				{
					if( listItem.PRI == 143 )
					{
						this.tbDebug.Visible = true;
						this.miDetail.Checked = true;
						// Replaces the whole text, so only one message is shown at a time.
						this.tbDebug.Text = listItem.EtcMessage;
					}
				}
			}
			catch( Exception e1 )
			{
				weltedex.debug.DebugView.Debug.println(e1.ToString());
			}		
		}
		/// <summary>
		/// Stores the caller's list itself, not a copy. Changes made to it later apply from the
		/// next record on, and rows already shown are never filtered again.
		/// </summary>
		public void SetFilterList( ArrayList oFilterList)
		{
			m_oFilterList = oFilterList;
		}
		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			// The dialog gets this panel and the current filter list; ShowDialog keeps it modal
			// with this panel as owner.
			weltedex.ui.events.prop.TraceFilterFrm filterFrm = new weltedex.ui.events.prop.TraceFilterFrm( this, m_oFilterList );
			filterFrm.ShowDialog(this);
		}
		
		/// <summary>
		/// Showing a column always restores a width of 100, not its designer width. Hiding it sets
		/// the width to 0 so the column stays in place and the item slot indices stay aligned.
		/// </summary>
		private void SetColumnVisible(MenuItem oItem, ColumnHeader oHeader )
		{
			// The menu item's check mark is the only record of visibility. For example, Calling IP
			// starts checked with its default width, the first click hides it at width 0, and the
			// second shows it again at width 100.
			if( oItem.Checked)
			{
				oItem.Checked = false;
				oHeader.Width = 0;
			}
			else
			{
				oItem.Checked = true;
				oHeader.Width = 100;
			}
		}
		

		/// <summary>
		/// Each handler below pairs a menu item with the column at the same position. The menu and
		/// the column list have the same 18 entries in the same order.
		/// </summary>
		private void miDateTime_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miDateTime, chDatetime );
		}

		private void miCallType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallType, chCallType );
		}

		private void miCallState_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallState, chCallState );
		}

		private void miCallStateCause_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallStateCause, chCallStateCause );
		}

		private void miCalling_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCalling, chCalling );
		}

		private void miCallingAddressType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallingAddressType, chCallingAddressType );
		}

		private void miCallingTerminalIdentifier_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallingTerminalIdentifier, chCallingTerminalIdentifier );
		}

		private void miCallingTerminalType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallingTerminalType, chCallingTerminalType );
		}

		private void miCallingIP_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallingIP, chCallingIP );
		}

		private void miCallingPartyUsername_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallingPartyUsername, chCallingPartyUsername );
		}

		private void miCalled_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCalled, chCalled );
		}

		private void miOriginalCalledPartyNumber_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miOriginalCalledPartyNumber, chOriginalCalledPartyNumber );		
		}

		private void miCalledAddressType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCalledAddressType, chCalledAddressType );
		}

		private void miCalledTerminalIdentifier_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCalledTerminalIdentifier, chCalledTerminalIdentifier );
		}

		private void miCalledTerminalType_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCalledTerminalType, chCalledTerminalType );
		}

		private void miCalledIP_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCalledIP, chCalledIP );
		}

		private void miCalledPartyUsername_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCalledPartyUsername, chCalledPartyUsername );
		}

		/// <summary>
		/// Call Id is second in both the menu and the column list, though its handler comes last
		/// here.
		/// </summary>
		private void miCallId_Click(object sender, System.EventArgs e)
		{
			SetColumnVisible( miCallId, chCallId );
		}

		/// <summary>
		/// A Windows Forms Timer raises Tick on the UI thread, so changing the menu here needs no
		/// Invoke.
		/// </summary>
		private void PopupTimerEvent( Object myObject, EventArgs myEventArgs )
		{
			// The timer is stopped and dropped, so the next mouse press creates a fresh one.
			lvTrace.ContextMenu = cmTraceColumn;
			m_oPopupTimer.Stop( );
			m_oPopupTimer = null;
		}

		/// <summary>
		/// A mouse press switches the list to the row menu (Clear / Detail). A one-second UI-thread
		/// timer then puts the column menu back, so a right-click shortly after a press gets the
		/// row menu, and a later one gets the column menu.
		/// </summary>
		private void lvTrace_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only one timer runs at a time; repeated presses within the second do not extend it.
			if(m_oPopupTimer==null)
			{
				lvTrace.ContextMenu = null;
				m_oPopupTimer = new Timer();
				m_oPopupTimer.Tick += new EventHandler(PopupTimerEvent);
				// Interval is in milliseconds, so the row menu stays active for one second after
				// the first press.
				m_oPopupTimer.Interval = 1000;
				m_oPopupTimer.Start();
			}
			// Runs on every press, even while a timer is already running, so the row menu is
			// always the one set right after a click.
			lvTrace.ContextMenu = cmTrace;
		}

		/// <summary>
		/// Also reached through the Del shortcut. Holding the lock keeps a clear from running in
		/// the middle of a row being added and trimmed.
		/// </summary>
		private void miClear_Click(object sender, System.EventArgs e)
		{
			lock(lvTrace) 
			{	
				lvTrace.Items.Clear();
			}
		}

		/// <summary>
		/// Toggles the detail pane; double-clicking a PRI 143 row also opens it and sets this
		/// check.
		/// </summary>
		private void miDetail_Click(object sender, System.EventArgs e)
		{
			// Hiding the pane keeps its text, so showing it again brings back the last message
			// viewed.
			if(miDetail.Checked)
			{
				this.tbDebug.Visible = false;
				miDetail.Checked = false;
			}
			else
			{
				this.tbDebug.Visible = true;
				miDetail.Checked = true;
			}
		}
	}
}
