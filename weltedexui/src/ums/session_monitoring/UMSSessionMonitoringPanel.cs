/*
 * Lists a server's live UMS media sessions in a table and keeps the list current by polling.
 * initUMSPanel starts a background thread in UMSRun that first gets and subscribes a UMS provider
 * for the host, then asks for session info about every six seconds. Replies reach
 * SSCPSessionEvent, which passes GetMediaSessionInfo results to Event_SSCP_GetMediaSessionInfo.
 * That method collects result pages in m_oTotalMessageBoxList and, on the last page, has
 * LoadUMSSession build the rows on the UI thread and empty the list. m_oProvider and the page list
 * are shared by the poller, the thread raising the provider event and the UI thread, and Dispose
 * stops the poller before unsubscribing.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using XPTable;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Editors;
using System.Threading;

using static weltedex.debug.DebugView;
using weltedex.comm;
using weltedex.ui;
using weltedex.ui.ums;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.share;

namespace weltedex.ui.ums.session_monitoring
{
    /// <summary>
    /// UMSSessionMonitoringPanel에 대한 요약 설명입니다.
    /// </summary>
    public class UMSSessionMonitoringPanel : System.Windows.Forms.UserControl
    {
        #region Depend controls...[tbgload]

        private weltedex.share.control.CTable tUMS;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.StatusStrip statusStrip;
        private MRG.Controls.UI.LoadingCircleToolStripMenuItem loadingCircleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripStatusLabel lbStatus;
        /// <summary>
        /// The table's model. Its Rows are cleared on each successful reply and refilled by
        /// MakeUMSItem.
        /// </summary>
        private XPTable.Models.TableModel tmUMS;
        /// <summary>
        /// Its ten columns are in the same order as cells[0] to cells[9] in MakeUMSItem, so adding
        /// or moving a column means changing that array as well.
        /// </summary>
        private XPTable.Models.ColumnModel cmUMS;
        private XPTable.Models.TextColumn textColumn1;
        private XPTable.Models.TextColumn textColumn2;
        private XPTable.Models.TextColumn textColumn3;
        private XPTable.Models.ImageColumn imageColumn1;
        private XPTable.Models.TextColumn textColumn4;
        private XPTable.Models.ImageColumn imageColumn2;
        private XPTable.Models.TextColumn textColumn5;
        private XPTable.Models.TextColumn textColumn7;
        private XPTable.Models.TextColumn textColumn8;
        private XPTable.Models.TextColumn textColumn9;

        #endregion

        #region Class Initial...[ UMSSessionMonitoringPanel()]

        /// <summary> 필요한 디자이너 변수입니다. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Its DS supplies the SscpConnector that UMSRun gets the UMS provider from.
        /// </summary>
        private MenuNode m_oServerNode = null;
		
		/// <summary>
		/// Set by initUMSPanel. UMSRun uses the host to look up the provider, and the port appears
		/// only in status text.
		/// </summary>
		private string m_sHost = "";
		private int m_nPort = 0;
		private int m_nSscpPort = 5101;
		/// <summary>
		/// The polling thread, or null when none is running.
		/// </summary>
		private Thread m_oProcess = null;

		/// <summary>
		/// A null value tells UMSRun to fetch and subscribe a provider on its next pass. It is set
		/// by the poller, cleared after a failure and read in Dispose.
		/// </summary>
		public SscpProvider m_oProvider = null;
        
        //동일 TimeStamp 가진 SscpPage 메시지 List
		ArrayList m_oTotalMessageBoxList = new ArrayList();       
        
        private int m_nStatusRefreshCount = 0;

        /// <summary>
        /// Only stores the node. Polling does not start until initUMSPanel is called.
        /// </summary>
        public UMSSessionMonitoringPanel( MenuNode oServerNode)
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();
            m_oServerNode = oServerNode;
        }

        /// <summary>
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The poller is stopped before the handler is removed, so the thread can no longer set
            // m_oProvider to a freshly subscribed provider after this point.
            stopProcess();
            if (m_oProvider != null)
                m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Lays out a title bar docked at the top, the table filling the rest and a status strip.
        /// lbStatus keeps its placeholder text until the poller first writes to it.
        /// </summary>
        private void InitializeComponent()
		{
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.tUMS = new weltedex.share.control.CTable();
            this.cmUMS = new XPTable.Models.ColumnModel();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.textColumn2 = new XPTable.Models.TextColumn();
            this.textColumn3 = new XPTable.Models.TextColumn();
            this.imageColumn1 = new XPTable.Models.ImageColumn();
            this.textColumn4 = new XPTable.Models.TextColumn();
            this.imageColumn2 = new XPTable.Models.ImageColumn();
            this.textColumn5 = new XPTable.Models.TextColumn();
            this.textColumn7 = new XPTable.Models.TextColumn();
            this.textColumn8 = new XPTable.Models.TextColumn();
            this.textColumn9 = new XPTable.Models.TextColumn();
            this.tmUMS = new XPTable.Models.TableModel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.loadingCircleToolStripMenuItem1 = new MRG.Controls.UI.LoadingCircleToolStripMenuItem();
            this.lbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.tUMS)).BeginInit();
            this.panel5.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tUMS
            // 
            this.tUMS.ColumnModel = this.cmUMS;
            this.tUMS.CustomEditKey = System.Windows.Forms.Keys.K;
            this.tUMS.DataMember = null;
            this.tUMS.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tUMS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tUMS.EditStartAction = XPTable.Editors.EditStartAction.SingleClick;
            this.tUMS.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tUMS.FullRowSelect = true;
            this.tUMS.GridLines = XPTable.Models.GridLines.Both;
            this.tUMS.GridLineStyle = XPTable.Models.GridLineStyle.Dotted;
            this.tUMS.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tUMS.Location = new System.Drawing.Point(0, 23);
            this.tUMS.Name = "tUMS";
            this.tUMS.NoItemsText = "";
            this.tUMS.SelectionBackColor = System.Drawing.Color.SteelBlue;
            this.tUMS.SelectionForeColor = System.Drawing.Color.White;
            this.tUMS.SelectionStyle = XPTable.Models.SelectionStyle.ListView;
            this.tUMS.Size = new System.Drawing.Size(939, 503);
            this.tUMS.TabIndex = 30;
            this.tUMS.TableModel = this.tmUMS;
            this.tUMS.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            // 
            // cmUMS
            // 
            this.cmUMS.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn1,
            this.textColumn2,
            this.textColumn3,
            this.imageColumn1,
            this.textColumn4,
            this.imageColumn2,
            this.textColumn5,
            this.textColumn7,
            this.textColumn8,
            this.textColumn9});
            // 
            // textColumn1
            // 
            this.textColumn1.Text = "No.";
            this.textColumn1.Width = 30;
            // 
            // textColumn2
            // 
            this.textColumn2.Text = "Call Manager";
            this.textColumn2.Width = 90;
            // 
            // textColumn3
            // 
            this.textColumn3.Text = "Calling Address";
            this.textColumn3.Width = 100;
            // 
            // imageColumn1
            // 
            this.imageColumn1.Text = "Calling User";
            this.imageColumn1.Width = 85;
            // 
            // textColumn4
            // 
            this.textColumn4.Text = "Called Address";
            this.textColumn4.Width = 100;
            // 
            // imageColumn2
            // 
            this.imageColumn2.Text = "Called User";
            this.imageColumn2.Width = 85;
            // 
            // textColumn5
            // 
            this.textColumn5.Text = "Start Time";
            this.textColumn5.Width = 120;
            // 
            // textColumn7
            // 
            this.textColumn7.Text = "Audio Codec";
            // 
            // textColumn8
            // 
            this.textColumn8.Text = "Video Codec";
            // 
            // textColumn9
            // 
            this.textColumn9.Text = "Status";
            this.textColumn9.Width = 100;
            // 
            // tmUMS
            // 
            this.tmUMS.RowHeight = 17;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.MidnightBlue;
            this.panel5.BackgroundImage = Properties.Resources.PanelBackgroundImage;
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.label7);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(939, 23);
            this.panel5.TabIndex = 29;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(6, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 17);
            this.label7.TabIndex = 0;
            this.label7.Text = "UMS Session";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadingCircleToolStripMenuItem1,
            this.lbStatus});
            this.statusStrip.Location = new System.Drawing.Point(0, 498);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
            this.statusStrip.Size = new System.Drawing.Size(939, 28);
            this.statusStrip.TabIndex = 31;
            this.statusStrip.Text = "statusStrip1";
            // 
            // loadingCircleToolStripMenuItem1
            // 
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.AccessibleName = "loadingCircleToolStripMenuItem1";
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Active = true;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Color = System.Drawing.Color.DarkGray;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.InnerCircleRadius = 6;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Location = new System.Drawing.Point(1, 2);
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Name = "loadingCircleToolStripMenuItem1";
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.NumberSpoke = 9;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.OuterCircleRadius = 7;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.RotationSpeed = 100;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Size = new System.Drawing.Size(22, 26);
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.SpokeThickness = 4;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.TabIndex = 1;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Text = "loadingCircleToolStripMenuItem1";
            this.loadingCircleToolStripMenuItem1.Name = "loadingCircleToolStripMenuItem1";
            this.loadingCircleToolStripMenuItem1.Size = new System.Drawing.Size(22, 26);
            this.loadingCircleToolStripMenuItem1.Text = "loadingCircleToolStripMenuItem1";
            // 
            // lbStatus
            // 
            this.lbStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lbStatus.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Padding = new System.Windows.Forms.Padding(2);
            this.lbStatus.Size = new System.Drawing.Size(131, 23);
            this.lbStatus.Text = "127.0.0.1 Connected.";
            // 
            // UMSSessionMonitoringPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.tUMS);
            this.Controls.Add(this.panel5);
            this.Name = "UMSSessionMonitoringPanel";
            this.Size = new System.Drawing.Size(939, 526);
            ((System.ComponentModel.ISupportInitialize)(this.tUMS)).EndInit();
            this.panel5.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Private Functions	

		/// <summary>
		/// Forwards the text to the debug view under the SSCP debug category.
		/// </summary>
		private void OnSscpDebugMessageReceived(string sMessage)
		{
			weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG_SSCP, sMessage);
		}
		
		/// <summary>
		/// Receives every event the provider raises and acts only on SSCP_GetMediaSessionInfo. Any
		/// exception is traced and then rethrown to whoever raised the event.
		/// </summary>
		public void SSCPSessionEvent(int cmd, int cmdType, UInt32 target, 
			object requestMsg, object arg, string sSessionIp)
		{
			try
			{
				// The enum cast is used only for the trace output. A value with no named member
				// prints as its number.
				Cmds tcmd = (Cmds)cmd;
				Trace.WriteLine("===========================================================================================");
				Trace.WriteLine("===== Session Event cmd[" + cmd + "]["+tcmd.ToString()+"] cmdType[" + cmdType + "] target[" + target + "]");
				Trace.WriteLine("===========================================================================================");
				
				// Only messages aimed at the session target belong to this panel. Anything else is
				// traced and ignored.
				if( target != 0 )
				{
					Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
					return;
				}
				
				// A reply without a request message is dropped without any trace.
				if( requestMsg == null )
					return;

				// Any command other than this one passes through with no action.
				switch( cmd )
				{
					case (int)Cmds.SSCP_GetMediaSessionInfo:
                        Event_SSCP_GetMediaSessionInfo(arg, sSessionIp);
						break;
				}
			}
			catch( Exception e )
			{
				// The stack is written before the rethrow, because throw e restarts the
				// exception's stack trace at this line.
				Trace.WriteLine( e.StackTrace );
				throw e;
			}
		}
		#endregion


        #region UMS Paging Handler
        /// <summary>
        /// Has the same signature as LoadUMSSession, so it can be queued with BeginInvoke and an
        /// object array of arguments.
        /// </summary>
        delegate void MessageBoxPagingHandeler(ArrayList oMessageBoxPagingList, string sServerIp);

        public void Event_SSCP_GetMediaSessionInfo(object argument, string sSessionIp)
        {
            // The as cast gives null both for a null argument and for any other result type, and
            // either case is ignored.
            SSCPGetMediaSessionInfo oResult = argument as SSCPGetMediaSessionInfo;
            if (oResult == null)
            {
                Trace.WriteLine("인자값없음! 이벤트 무시");
                return;
            }

            // Only a zero ResultId counts as success. Any other value is logged, and that page is
            // dropped without touching the pages already collected.
            if (oResult.ResultId == 0)
            {
                //Clear List
                this.BeginInvoke(new MethodInvoker(delegate { tUMS.TableModel.Rows.Clear(); }));

                //합페이징된 현재/최대 페이지수 일치화 확인 및 List Update
                if (oResult.CurrentPage == oResult.TotalPage)
                {
                    // Pages collect in arrival order until one reports CurrentPage equal to
                    // TotalPage, and that page triggers the redraw. With TotalPage 3, pages 1 and
                    // 2 are only stored and page 3 renders all three.
                    m_oTotalMessageBoxList.Add(oResult);

                    // The row clear was queued earlier than this call, and BeginInvoke runs queued
                    // calls in order, so the table is emptied before LoadUMSSession refills it.
                    MessageBoxPagingHandeler d = new MessageBoxPagingHandeler(LoadUMSSession);
                    Object[] oParameterArray = new Object[2];
                    oParameterArray[0] = m_oTotalMessageBoxList;
                    oParameterArray[1] = sSessionIp;
                    // BeginInvoke queues the rendering on the UI thread and returns at once. The
                    // list goes by reference, so LoadUMSSession empties the same list this method
                    // fills.
                    this.BeginInvoke(d, oParameterArray);
                }
                else
                {
                    // A page before the last is only stored. Rendering waits for the page whose
                    // CurrentPage equals TotalPage.
                    m_oTotalMessageBoxList.Add(oResult);
                }

                Trace.WriteLine("SSCP GetMediaSessionInfo 성공! resultCode[" + oResult.ResultId + "]");
            }
            else
            {
                // After a failure no clear is queued, so the table keeps the rows from the last
                // successful load.
                Trace.WriteLine("SSCP GetMediaSessionInfo 실패! resultCode[" + oResult.ResultId + "]");
            }
        }

        /// <summary>
        /// Row numbers run on across pages: 4 sessions on page 1 and 3 on page 2 give rows 1 to 7.
        /// Clearing the list afterwards starts the next poll with no leftover pages.
        /// </summary>
        private void LoadUMSSession(ArrayList oMessageBoxPagingList, string sServerIp)
        {
            // Counts rows across every page, so numbering does not restart with each page.
            int nNum = 0;

            for (int i = 0; i < oMessageBoxPagingList.Count; i++)
            {
                // Every entry was added by Event_SSCP_GetMediaSessionInfo, and each UMSList entry
                // is read as a SessionClass.
                SSCPGetMediaSessionInfo oUmsSessionData = (SSCPGetMediaSessionInfo)oMessageBoxPagingList[i];
                for (int j = 0; j < oUmsSessionData.UMSList.Count; j++)
                {
                    nNum = nNum + 1;
                    SessionClass oEquipSessionInfo = (SessionClass)oUmsSessionData.UMSList[j];

                    MakeUMSItem( nNum, oEquipSessionInfo );
                }
            }
            m_oTotalMessageBoxList.Clear();
        }

        #endregion

        #region UMS Session Info
        private delegate void UMSUpdateMediaSessionHandler(int nNum, SessionClass oUMSSessionInfo);

        private void MakeUMSItem(int nNum, SessionClass oMediaSessionInfo)
        {
            // Drops the IPv4-mapped IPv6 prefix so only the dotted IPv4 part is shown. This
            // rewrites IpAddress on the session object itself.
            if( oMediaSessionInfo.IpAddress.StartsWith("::ffff:") )
                oMediaSessionInfo.IpAddress = oMediaSessionInfo.IpAddress.Replace("::ffff:", "");
						
            // Scrolling is switched off while each single row is added and is switched back on
            // right after.
            tUMS.Scrollable = false;
            // Ten cells, one per column in cmUMS order, from No. to Status.
            Cell[] cells = new Cell[10];
            CellStyle cellStyle = new CellStyle();
            cellStyle.Padding = new CellPadding(10, 0, 0, 0);

            cells[0] = new Cell(nNum.ToString());
            cells[1] = new Cell( oMediaSessionInfo.IpAddress);
			cells[2] = new Cell(oMediaSessionInfo.SrcAddress);
			cells[3] = new Cell(oMediaSessionInfo.SrcUser);
			cells[4] = new Cell(oMediaSessionInfo.DestAddress);
			cells[5] = new Cell(oMediaSessionInfo.DestUser);
			// The Common helpers turn the raw start time, codec and leaving-status values into
			// display text.
			cells[6] = new Cell(Common.ConvertIntegerToDateTime(oMediaSessionInfo.StartTime));
			cells[7] = new Cell(Common.GetAudioCodecString(oMediaSessionInfo.AudioCodec));
			cells[8] = new Cell(Common.GetVideoCodecString(oMediaSessionInfo.VideoCodec));
			cells[9] = new Cell(Common.GetUMSLeavingStatus(oMediaSessionInfo.LeavingStatus));
			
            // create a row and add it to the table model
            RowItem row = new RowItem(cells);
            // Runs on the UI thread, because LoadUMSSession is only reached through BeginInvoke.
            tUMS.TableModel.Rows.Add(row);
            tUMS.Scrollable = true;
        }
        #endregion

        #region [ UMS Process control ]

		/// <summary>
		/// Any running poller is aborted before a new one starts, so each panel polls one host at a
		/// time.
		/// </summary>
		public void initUMSPanel( string sServerIp, int nPort)
		{
			// The new thread reads these fields, so they are stored before it starts.
			m_sHost = sServerIp;
			m_nPort = nPort;

			try
			{
				stopProcess();
				m_oProcess = new Thread(new ThreadStart(UMSRun));
				// As a background thread it does not keep the process running once the application
				// exits.
				m_oProcess.IsBackground = true;
				m_oProcess.Name = "System Monitoring";
				m_oProcess.Start();
			}
			catch (Exception exp)
			{
				// Only a failure to start the thread lands here. Errors during polling are handled
				// inside UMSRun.
				lbStatus.Text = "(" + m_sHost + ":" + m_nPort.ToString() + ") " + exp.Message;
				MessageBox.Show(this, lbStatus.Text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Can be called when nothing runs. Abort raises ThreadAbortException inside UMSRun, which
		/// ends its loop.
		/// </summary>
		public void stopProcess()
		{
			if (m_oProcess != null)
			{
				// Abort returns without waiting for the thread to end. The reference is cleared at
				// once, so a second call does nothing.
				m_oProcess.Abort();
				m_oProcess = null;
			}
		}

		/// <summary>
		/// The first pass only obtains and subscribes a provider, and requests begin on the next
		/// pass. Each cycle sleeps 5 s and then 1 s, so polling runs about every 6 seconds.
		/// </summary>
		private void UMSRun()
		{
			while (true)
			{
				try
				{
					try
					{
						// The panel reports its health through the ImageIndex of the TabPage that
						// holds it.
						TabPage tab = (TabPage)this.Parent;
						SscpUmsProvider oProvider = null;
						if (m_oProvider  == null)
						{
							// The provider is looked up by host on the server node's connector.
							oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(m_sHost);
							oProvider.m_oSyncSscpSession.m_nSSSCPSessionType = 1;
							oProvider.m_oAsyncSscpSession.m_nSSSCPSessionType = 1;
							if (oProvider != null)
							{
								// The handler is attached before the provider is stored, so it is
								// in place before the first request goes out on the next pass.
								oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
								m_oProvider = oProvider;
							}
							else
								throw new Exception("UMS session not found!");
						}
						else
						{
							oProvider = (SscpUmsProvider)m_oProvider;
							// Image 0 marks the tab as healthy on every request sent. The outer
							// handler sets image 1 on failure.
							this.BeginInvoke(new MethodInvoker(delegate { tab.ImageIndex = 0; }));
							// The reply arrives later through SSCPSessionEvent and not as a return
							// value.
							oProvider.SscpReqGetUMSSessionInfo(0, 0);
						}

						Thread.Sleep(5000);
					}
					catch (Exception)
					{
						throw;
					}
					// Reached after every pass that did not throw, including the first pass, which
					// only subscribes.
					this.BeginInvoke(new MethodInvoker(delegate { lbStatus.Text = "(" + m_sHost + ":" + m_nPort.ToString() + ") Connected ok!"; }));
				}
				catch (ThreadAbortException ) { break; /*Abort Exp Ignore*/ }
				catch (Exception exp)
				{
					// Any failure, such as a missing provider or a failed request, ends up here
					// and resets the connection state.
					TabPage tab = (TabPage)this.Parent;
					if (tab != null)
					{
						// Clearing the provider makes the next pass fetch and subscribe a provider
						// again, so its handler is detached first.
						if (m_oProvider != null)
							m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
						m_oProvider = null;
						try
						{
							// BeginInvoke throws InvalidOperationException when the control has no
							// window handle, for example before it is shown or after it is
							// destroyed, and that exception is ignored.
							this.BeginInvoke(new MethodInvoker(delegate
							{
								lbStatus.Text = "(" + m_sHost + ":" + m_nPort.ToString() + ") " + exp.Message;
								tab.ImageIndex = 1;
							}));
						}
						catch (InvalidOperationException)
						{
						}
					}
					weltedex.debug.DebugView.Debug.println(exp.ToString());
					// Together with the sleep below, a failed pass waits 6 seconds before it
					// retries.
					Thread.Sleep(5000);
				}
				// Ends every cycle, whether it succeeded or failed.
				Thread.Sleep(1000);
			}
		}

        #endregion

    }

}
