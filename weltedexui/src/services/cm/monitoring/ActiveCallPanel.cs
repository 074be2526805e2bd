/*
 * Shows the calls active on one host in a table kept current by a background poller. The
 * constructor starts ActiveCallProcess.Execute on a below-normal background thread; each cycle
 * fetches the list through CSocketMgr and posts it to the UI thread through m_oActiveCallDelegate,
 * which runs ReceivedActiveCallMessage. That handler mirrors the list into this table and into the
 * parent ActiveCallFrm's table by marking rows stale, updating or adding each call by ID, then
 * removing stale rows. A failed poll clears both tables, marks the host failed in the status bar,
 * rebuilds the socket and retries after ten seconds.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.debug;
using http;
using XPTable.Events;
using XPTable.Models;
using weltedex.ui.services.cm.monitoring;
using weltedex.ui.monitoring;


namespace weltedex.ui.services.cm.monitoring
{
    /// <summary>
    /// ActiveCallPanel에 대한 요약 설명입니다.
    /// </summary>

    public class ActiveCallPanel : System.Windows.Forms.UserControl, weltedex.comm.IUserLevel
    {
        #region Member Variable Definitions

        /// <summary>
        /// Poll thread and the loop it runs; Dispose aborts the thread and then closes the loop's
        /// socket.
        /// </summary>
        private System.Threading.Thread			m_oActiveCallThread				= null;
        private ActiveCallProcess				m_oActiveCallProcess			= null;
        /// <summary>
        /// Parent form holding the combined table and the status bar; ReceivedActiveCallMessage and
        /// the poller's error path both update it, keyed by m_sHost.
        /// </summary>
        public  ActiveCallFrm					m_oActiveCallFrm;
        private string							m_sHost;
        private int								m_nCtrlPort;
        /// <summary>
        /// Bound to ReceivedActiveCallMessage in the constructor; the poller passes it to
        /// BeginInvoke so the handler runs on the UI thread.
        /// </summary>
        public  ActiveCallDelegate				m_oActiveCallDelegate;
        private System.Windows.Forms.ContextMenu m_cmActiveCall;
        private System.Windows.Forms.MenuItem miDropActiveCall;
        private weltedex.share.control.CTable taActiveCall;
        private XPTable.Models.ColumnModel cModel;
        private XPTable.Models.TableModel tModel;
        private XPTable.Models.ImageColumn icCallId;
        private XPTable.Models.TextColumn tcTime;
        private XPTable.Models.TextColumn tcDuration;
        private XPTable.Models.TextColumn tcCallingPartyName;
        private XPTable.Models.TextColumn tcCalledPartyName;
        /// <summary>
        /// Public because ActiveCallProcess reads its first three images; index 0 marks the call
        /// ID, 1 the calling number and 2 the called number in new rows.
        /// </summary>
        public System.Windows.Forms.ImageList imageList;

        private string							m_sHttpId			= "root";
        private string							m_sHttpPwd			= "PASSWORD_PLACEHOLDER";
        private bool							m_bHttpAuth			= true;
        private XPTable.Models.ImageColumn icCallingNumber;
        private XPTable.Models.ImageColumn icCalledNumber;
        private XPTable.Models.TextColumn tcAudioCodec;
        private XPTable.Models.TextColumn tcVideoCodec;
        private XPTable.Models.ImageColumn tcRecording;
        private IContainer components;
        #endregion

        public ActiveCallPanel(ActiveCallFrm oParent, string sCmHost, int nCtrlPort, string sHttpId, string sHttpPwd, string sHttpAuth) 
        {
            m_oActiveCallFrm			= oParent;
            m_sHost						= sCmHost;
            m_nCtrlPort					= nCtrlPort;

            m_sHttpId					= sHttpId;
            m_sHttpPwd					= sHttpPwd;
            // Only the exact, case-sensitive string "FALSE" turns HTTP authentication off; any
            // other value, such as "false", leaves it on.
            if(sHttpAuth.CompareTo("FALSE") == 0)
                m_bHttpAuth				= false;

            //
            // Windows Form Designer에 필요한 필수 호출입니다.
            //
            InitializeComponent();
            // The header renderer and 8-point fonts replace what InitializeComponent set, so they
            // must come after it.
            XPTable.Renderers.GradientHeaderRenderer ghr = new XPTable.Renderers.GradientHeaderRenderer();
            taActiveCall.HeaderRenderer						= ghr;
            ghr.Font										= new System.Drawing.Font("Microsoft Sans Serif", (float)8.0);
            taActiveCall.Font								= new System.Drawing.Font("Microsoft Sans Serif", (float)8.0);

            // Created before the thread starts, since the first poll may post through it at once.
            m_oActiveCallDelegate		= new ActiveCallDelegate(ReceivedActiveCallMessage);
            try 
            {
                // ActiveCallProcess's constructor reads imageList, which exists only after
                // InitializeComponent has run above.
                m_oActiveCallProcess	= new ActiveCallProcess( this, sCmHost, nCtrlPort, m_sHttpId, m_sHttpPwd, m_bHttpAuth );
                m_oActiveCallThread		= new Thread (new ThreadStart (m_oActiveCallProcess.Execute));
                m_oActiveCallThread.IsBackground	= true;
                m_oActiveCallThread.Name	= "ActiveCall";
                m_oActiveCallThread.Priority = System.Threading.ThreadPriority.BelowNormal;
                CreateHandle();	// the poll thread posts through BeginInvoke, which needs this panel's window even while its tab is hidden
                m_oActiveCallThread.Start();
            } 
            catch(Exception eException) 
            {
                // A failure here leaves the panel without a poller; the panel still finishes
                // building and levelControl still runs.
                MessageBox.Show(this, eException.Message, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            levelControl();
        }

        protected override void Dispose( bool disposing )
        {
            // Stops the poller before the base dispose: the thread is aborted first and only then
            // is its socket disposed through Disconnect.
            if(m_oActiveCallThread != null && m_oActiveCallThread.IsAlive)
            {
                DebugView.Debug.println(DebugView.DEBUG, "## Dispose ("+m_sHost+")");
                m_oActiveCallThread.Abort();
                m_oActiveCallProcess.Disconnect();
            }

            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer에서 생성한 코드
        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveCallPanel));
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.m_cmActiveCall = new System.Windows.Forms.ContextMenu();
            this.miDropActiveCall = new System.Windows.Forms.MenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.taActiveCall = new weltedex.share.control.CTable();
            this.cModel = new XPTable.Models.ColumnModel();
            this.icCallId = new XPTable.Models.ImageColumn();
            this.tcTime = new XPTable.Models.TextColumn();
            this.tcDuration = new XPTable.Models.TextColumn();
            this.icCallingNumber = new XPTable.Models.ImageColumn();
            this.tcCallingPartyName = new XPTable.Models.TextColumn();
            this.icCalledNumber = new XPTable.Models.ImageColumn();
            this.tcCalledPartyName = new XPTable.Models.TextColumn();
            this.tcAudioCodec = new XPTable.Models.TextColumn();
            this.tcVideoCodec = new XPTable.Models.TextColumn();
            this.tModel = new XPTable.Models.TableModel();
            this.tcRecording = new XPTable.Models.ImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.taActiveCall)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cmActiveCall
            // 
            this.m_cmActiveCall.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDropActiveCall});
            // 
            // miDropActiveCall
            // 
            this.miDropActiveCall.Index = 0;
            this.miDropActiveCall.Text = "Drop Active Call";
            this.miDropActiveCall.Click += new System.EventHandler(this.miDropActiveCall_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            // 
            // taActiveCall
            // 
            this.taActiveCall.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.taActiveCall.ColumnModel = this.cModel;
            this.taActiveCall.ContextMenu = this.m_cmActiveCall;
            this.taActiveCall.DataMember = null;
            this.taActiveCall.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.taActiveCall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taActiveCall.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.taActiveCall.FullRowSelect = true;
            this.taActiveCall.GridLines = XPTable.Models.GridLines.Both;
            this.taActiveCall.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.taActiveCall.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.taActiveCall.Location = new System.Drawing.Point(0, 0);
            this.taActiveCall.Name = "taActiveCall";
            this.taActiveCall.NoItemsText = "";
            this.taActiveCall.SelectionBackColor = System.Drawing.Color.LightYellow;
            this.taActiveCall.SelectionForeColor = System.Drawing.Color.Black;
            this.taActiveCall.SelectionStyle = XPTable.Models.SelectionStyle.ListView;
            this.taActiveCall.Size = new System.Drawing.Size(824, 416);
            this.taActiveCall.TabIndex = 3;
            this.taActiveCall.TableModel = this.tModel;
            this.taActiveCall.MouseMove += new System.Windows.Forms.MouseEventHandler(this.taActiveCall_MouseMove);
            this.taActiveCall.MouseDown += new System.Windows.Forms.MouseEventHandler(this.taActiveCall_MouseDown);
            this.taActiveCall.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.taActiveCall_SelectionChanged);
            // 
            // cModel
            // 
            this.cModel.Columns.AddRange(new XPTable.Models.Column[] {
            this.icCallId,
            this.tcTime,
            this.tcDuration,
            this.icCallingNumber,
            this.tcCallingPartyName,
            this.icCalledNumber,
            this.tcCalledPartyName,
            this.tcAudioCodec,
            this.tcVideoCodec,
            this.tcRecording});
            this.cModel.HeaderHeight = 18;
            // 
            // icCallId
            // 
            this.icCallId.Text = "Call ID";
            this.icCallId.Width = 50;
            // 
            // tcTime
            // 
            this.tcTime.Editable = false;
            this.tcTime.Text = "Established Time";
            this.tcTime.Width = 110;
            // 
            // tcDuration
            // 
            this.tcDuration.Editable = false;
            this.tcDuration.Text = "Duration";
            this.tcDuration.Width = 95;
            // 
            // icCallingNumber
            // 
            this.icCallingNumber.Text = "Calling Party Number";
            this.icCallingNumber.Width = 100;
            // 
            // tcCallingPartyName
            // 
            this.tcCallingPartyName.Editable = false;
            this.tcCallingPartyName.Text = "Calling Party Name";
            this.tcCallingPartyName.Width = 130;
            // 
            // icCalledNumber
            // 
            this.icCalledNumber.Text = "Called Party Number";
            this.icCalledNumber.Width = 100;
            // 
            // tcCalledPartyName
            // 
            this.tcCalledPartyName.Editable = false;
            this.tcCalledPartyName.Text = "Called Party Name";
            this.tcCalledPartyName.Width = 130;
            // 
            // tcAudioCodec
            // 
            this.tcAudioCodec.Editable = false;
            this.tcAudioCodec.Text = "Audio Codec";
            // 
            // tcVideoCodec
            // 
            this.tcVideoCodec.Editable = false;
            this.tcVideoCodec.Text = "Video Codec";
            // 
            // tcRecording
            // 
            this.tcRecording.Text = "Recording";
            // 
            // ActiveCallPanel
            // 
            this.Controls.Add(this.taActiveCall);
            this.Name = "ActiveCallPanel";
            this.Size = new System.Drawing.Size(824, 416);
            ((System.ComponentModel.ISupportInitialize)(this.taActiveCall)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region 초기화 - 모니터사용자 체크
        /// <summary>
        /// Monitor-level users lose the context menu, and with it the only way to drop a call from
        /// this panel.
        /// </summary>
        public void levelControl()
        {
            if(comm.Common.USER_LEVEL == weltedex.comm.UserLevel.ulMonitor)
            {
                taActiveCall.ContextMenu = null;
                taActiveCall.ContextMenuStrip = null;
            }
        }
        #endregion

        #region 처리를 위해 LvControl, Item Get & Update Processing
        public weltedex.share.control.CTable GetActiveCallLvControl()
        {
            return taActiveCall;
        }

        /// <summary>
        /// Linear scan that returns the first row whose Id parses to nCallId, or null. Ids set in
        /// ReceivedActiveCallMessage come from CallId.ToString(), so they parse back to the same
        /// number.
        /// </summary>
        public RowItem GetActiveCallItem(int nCallId)
        {
            for(int i = 0; i < taActiveCall.RowCount; i++)
            {
                RowItem oItem	= (RowItem)taActiveCall.TableModel.Rows[i];
                if(oItem != null && int.Parse(oItem.Id) == nCallId)
					return (RowItem)taActiveCall.TableModel.Rows[i];
            }
            return null;
        }

        /// <summary>
        /// Drops the selected call over its own short-lived CSocketMgr connection, separate from
        /// the poller's socket.
        /// </summary>
        private void miDropActiveCall_Click(object sender, EventArgs e)
        {
            if(MessageBox.Show(this, "Do you want to drop active call?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                CSocketMgr oSocket = new CSocketMgr(m_sHost, m_nCtrlPort, m_bHttpAuth, m_sHttpId, m_sHttpPwd);
                try
                {
                    // With nothing selected this index throws, and the catch below reports it.
                    RowItem item = (RowItem) taActiveCall.SelectedItems[0];
                    string msg = oSocket.DropActiveCall( ""+item.Id);
                    // DropActiveCall returns null on success and an error text otherwise; on
                    // success only this panel's row is removed here, and the form's table is not
                    // touched.
                    if( msg == null)
                    {
                        taActiveCall.TableModel.Rows.Remove(item);
                    }
                    else
                        MessageBox.Show(this, "Active call drop failed! : "+msg, "Drop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        
                }
                catch(Exception exception)
                {
                    DebugView.Debug.println( exception.ToString() );
                    MessageBox.Show(this, exception.Message, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region Call List event 처리
        /// <summary>
        /// Puts back the default cursor whenever the pointer moves over the table and finds another
        /// one set.
        /// </summary>
        private void taActiveCall_MouseMove(object sender, MouseEventArgs e)
        {
            if (taActiveCall.Cursor != Cursors.Default)
                taActiveCall.Cursor	= Cursors.Default;
        }

        /// <summary>
        /// Enables Drop only while a row is newly selected; an empty selection makes the index
        /// throw, the catch leaves item null and the menu is disabled.
        /// </summary>
        private void taActiveCall_SelectionChanged(object sender, SelectionEventArgs e)
        {
            RowItem item = null;
            try
            {
                item = (RowItem) taActiveCall.TableModel.Rows[e.NewSelectedIndicies[0]];
            }
            catch(Exception){}
            if( item != null)
            {
                miDropActiveCall.Enabled = true;
            }
            else
            {
                miDropActiveCall.Enabled = false;
            }
        }
        #endregion

        #region Socket으로 부터 Received된 ActiveCallList 처리
        /// <summary>
        /// Runs on the UI thread through m_oActiveCallDelegate. A non-null list is merged by mark
        /// and sweep: with rows for calls 7 and 9 and a list of 9 and 12, the clear step sets 7 and
        /// 9 to 0, call 9 is rewritten and set to 1, call 12 is added with 1, and the sweep removes
        /// 7. A null list empties this table and the host's rows in the form.
        /// </summary>
        private void ReceivedActiveCallMessage(ArrayList oActiveCallList)
        {
            // Assumes the panel sits directly on a TabPage; icon 0 is the same one the poller sets
            // after a good poll.
            TabPage t	= (TabPage)this.Parent;	t.ImageIndex	= 0;
            IEnumerator enumPanels = m_oActiveCallFrm.sbActiveCall.Panels.GetEnumerator();
            StatusBarPanel panel;
            while(enumPanels.MoveNext())
            {
                panel = (StatusBarPanel) enumPanels.Current;
                // The status panel is found by a substring match on the host; the first match gets
                // the call count and the loop stops. A null list leaves its text unchanged.
                if (panel.Text.IndexOf(m_sHost) != -1)
                {
                    if(oActiveCallList != null)
                        panel.Text	= m_sHost + " (Ok) - Total Calls : "+oActiveCallList.Count.ToString();
                    break;
                }
            }

            if(oActiveCallList != null)
            {
                // Both tables are marked stale before the loop; without this, rows flagged on the
                // previous poll would keep Updated at 1 and ended calls would never be swept.
                ClearUpdateActiveCall();
                m_oActiveCallFrm.ClearUpdateActiveCall(m_sHost);
				DebugView.Debug.println( "count => " + oActiveCallList.Count );
                for(int i = 0; i < oActiveCallList.Count; i++)
                {
                    CActiveCall oActiveCall = (CActiveCall)oActiveCallList[i];
                    // The lock is taken on the table control itself, serialising this update with
                    // any other code that locks the same object.
                    lock(GetActiveCallLvControl())
                    {
                        RowItem item = GetActiveCallItem(oActiveCall.CallId);
                        if(item != null)
                        {
                            item.Cells[0].Text		= oActiveCall.CallId.ToString();
                            item.Cells[1].Text		= oActiveCall.EstablishedTime;
                            // Line breaks are stripped from the duration before
                            // Common.GetSecToFormat formats it.
                            item.Cells[2].Text		= Common.GetSecToFormat(oActiveCall.Duration.Replace("\r\n", ""));
                            item.Cells[3].Text		= oActiveCall.CallingPartyNumber;
                            item.Cells[4].Text		= oActiveCall.CallingPartyName;
                            item.Cells[5].Text		= oActiveCall.CalledPartyNumber;
                            item.Cells[6].Text		= oActiveCall.CalledPartyName;
                            item.Cells[7].Text		= oActiveCall.AudioCodec;
                            item.Cells[8].Text		= oActiveCall.VideoCodec;
                            item.Cells[9].Text		= "";
                            // A recording call shows Properties.Resources.no in the last column;
                            // otherwise the image is cleared, so a call that stopped recording
                            // loses it.
                            if(oActiveCall.Recording)
                            {
                                item.Cells[9].Image	= (Image) Properties.Resources.no;
                            }
                            else
                            {
                                item.Cells[9].Image	= null;
                            }
                            item.Id					= oActiveCall.CallId.ToString();
                            item.Updated			= 1;
                        }
                        else
                        {
                            Cell[] oCell				= {
                                                          new Cell(oActiveCall.CallId.ToString(), imageList.Images[0]),
                                                          new Cell(oActiveCall.EstablishedTime),
                                                          new Cell(Common.GetSecToFormat(oActiveCall.Duration.Replace("\r\n", ""))),
                                                          new Cell(oActiveCall.CallingPartyNumber, imageList.Images[1]),
                                                          new Cell(oActiveCall.CallingPartyName),
                                                          new Cell(oActiveCall.CalledPartyNumber, imageList.Images[2]),
                                                          new Cell(oActiveCall.CalledPartyName),
                                                          new Cell(oActiveCall.AudioCodec),
														  new Cell(oActiveCall.VideoCodec),
                                                          oActiveCall.Recording == true ? new Cell(	"", (Image)  global::Properties.Resources.no) : new Cell("")
                                                      };

                            RowItem oRowItem			= new RowItem(oCell);
                            oRowItem.Id					= oActiveCall.CallId.ToString();
                            oRowItem.Updated			= 1;
                            GetActiveCallLvControl().TableModel.Rows.Add(oRowItem);
                        }

                        item	= null;
                        // The form's table holds all hosts, so its lookup is keyed by host and
                        // call ID; its rows put the host in cell 0, which shifts every field one
                        // cell right, with recording at cell 10.
                        item	= m_oActiveCallFrm.GetActiveCallItem(m_sHost, oActiveCall.CallId);
                        if(item != null)
                        {
                            item.Cells[1].Text		= oActiveCall.CallId.ToString();
                            item.Cells[2].Text		= oActiveCall.EstablishedTime;
                            item.Cells[3].Text		= Common.GetSecToFormat(oActiveCall.Duration.Replace("\r\n", ""));
                            item.Cells[4].Text		= oActiveCall.CallingPartyNumber;
                            item.Cells[5].Text		= oActiveCall.CallingPartyName;
                            item.Cells[6].Text		= oActiveCall.CalledPartyNumber;
                            item.Cells[7].Text		= oActiveCall.CalledPartyName;
                            item.Cells[8].Text		= oActiveCall.AudioCodec;
                            item.Cells[9].Text		= oActiveCall.VideoCodec;
                            item.Cells[10].Text		= "";
                            if(oActiveCall.Recording)
                            {
                                item.Cells[10].Image	= (Image) Properties.Resources.no;
                            }
                            else
                            {
                                item.Cells[10].Image	= null;
                            }
                            item.Id					= oActiveCall.CallId.ToString();
                            item.Updated			= 1;
                        }
                        else
                        {
                            Cell[] oCell				= {
                                                          new Cell(m_sHost, imageList.Images[0]),
                                                          new Cell(oActiveCall.CallId.ToString()),
                                                          new Cell(oActiveCall.EstablishedTime),
                                                          new Cell(Common.GetSecToFormat(oActiveCall.Duration.Replace("\r\n", ""))),
                                                          new Cell(oActiveCall.CallingPartyNumber, imageList.Images[1]),
                                                          new Cell(oActiveCall.CallingPartyName),
                                                          new Cell(oActiveCall.CalledPartyNumber, imageList.Images[2]),
                                                          new Cell(oActiveCall.CalledPartyName),
                                                          new Cell(oActiveCall.AudioCodec),
														  new Cell(oActiveCall.VideoCodec),
                                                          oActiveCall.Recording == true ? new Cell(	"", (Image)  global::Properties.Resources.no) : new Cell("")
                                                      };

                            RowItem oRowItem			= new RowItem(oCell);
                            oRowItem.Id					= oActiveCall.CallId.ToString();
                            oRowItem.Updated			= 1;
                            m_oActiveCallFrm.GetActiveCallLvControl().TableModel.Rows.Add(oRowItem);
                        }
                    }
                }
                // In this table any row still at 0 was absent from the list and is removed; the
                // form is asked to do the same for this host.
                RemoveNotUpdateActiveCall();
                m_oActiveCallFrm.RemoveNotUpdateActiveCall(m_sHost);
            }
            else
            {
                // An empty table is left alone, so repeated null lists do not keep calling
                // RemoveActiveCall on the form.
                if(GetActiveCallLvControl().RowCount > 0)
                {
                    GetActiveCallLvControl().TableModel.Rows.Clear();
                    m_oActiveCallFrm.RemoveActiveCall(m_sHost);
                }
            }
        }

        /// <summary>
        /// First half of the mark and sweep: sets Updated to 0 on every row of this table.
        /// </summary>
        public void ClearUpdateActiveCall()
        {
            for(int i = 0; i < taActiveCall.RowCount; i ++)
            {
                RowItem item	= (RowItem) taActiveCall.TableModel.Rows[i];
                item.Updated	= 0;
            }
        }

        public void RemoveNotUpdateActiveCall()
        {
            // Walks backwards so removing a row does not shift the rows still to be checked.
            for(int i = taActiveCall.RowCount - 1; i >= 0; i --)
            {
                RowItem item	= (RowItem) taActiveCall.TableModel.Rows[i];
                if(item.Updated == 0)
                {
                    taActiveCall.TableModel.Rows.Remove(item);
                }
            }
        }
        #endregion

        /// <summary>
        /// A right click with nothing selected disables Drop, so the context menu appears with it
        /// greyed out.
        /// </summary>
        private void taActiveCall_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if(this.taActiveCall.SelectedItems.Length == 0)
                {
                    this.miDropActiveCall.Enabled	= false;
                }
            }
        }
    }

    /// <summary>
    /// Polling loop for one host: owns the CSocketMgr that fetches the call list and reports each
    /// result or failure back to the ActiveCallPanel through BeginInvoke.
    /// </summary>
    public class ActiveCallProcess
    {
        #region Define Variable
        private CSocketMgr					m_oSocket;
        private ActiveCallPanel				m_oFrame;
        private string						m_sHost;
        private int							m_nPort;

        /// <summary>
        /// Failures since the last good poll; any value above zero switches the wait from the
        /// configured interval to ten seconds.
        /// </summary>
        private int							m_nExceptCount	= 0;
        #endregion

        private Image						m_imgCall;
        private Image						m_imgCalling;
        private Image						m_imgCalled;

        private string						m_sHttpId			= "root";
        private string						m_sHttpPwd			= "PASSWORD_PLACEHOLDER";
        private bool						m_bHttpAuth			= true;

        public ActiveCallProcess( ActiveCallPanel oParent,String sHost, 
                                int nPort, string sHttpId, string sHttpPwd, bool bAuth)
        {
            m_oFrame				= oParent;
            m_sHost					= sHost;
            m_nPort					= nPort;
            m_sHttpId				= sHttpId;
            m_sHttpPwd				= sHttpPwd;
            m_bHttpAuth				= bAuth;

            m_imgCall				= m_oFrame.imageList.Images[0];
            m_imgCalling			= m_oFrame.imageList.Images[1];
            m_imgCalled				= m_oFrame.imageList.Images[2];
        }

        #region Description Disconnect(), Execute() Method
        /// <summary>
        /// Disposes the current socket if there is one; the panel's Dispose calls it after aborting
        /// the thread.
        /// </summary>
        public void Disconnect()
        {
            if(m_oSocket != null)
            {
                m_oSocket.Dispose();
            }
        }

        public void Execute()
        {
            int nCount		= 0;

            try
            {
                // If this throws, m_oSocket stays null, the first GetActiveCallList then throws
                // too, and the loop falls into its reconnect branch.
                m_oSocket	= new CSocketMgr( m_sHost, m_nPort, 4096, 5000, m_bHttpAuth, m_sHttpId, m_sHttpPwd);
            }
            catch(Exception e)
            {
                DebugView.Debug.println(e.ToString());
            }

            try
            {
                while(true)
                {
                    try
                    {
                        ArrayList oList		= m_oSocket.GetActiveCallList();
                        // The handle made in the panel's constructor makes InvokeRequired true on
                        // this thread; were it false, the result of this cycle would not be
                        // posted.
                        if(m_oFrame.InvokeRequired)
                        {
                            m_oFrame.BeginInvoke((MethodInvoker)delegate
                            {
                                TabPage t			= (TabPage)m_oFrame.Parent;
                                if(t != null)	t.ImageIndex		= 0;
                            });
                        }
                        m_nExceptCount		= 0;

                        if(m_oFrame.InvokeRequired)
                        {
                            m_oFrame.BeginInvoke(m_oFrame.m_oActiveCallDelegate, new object[]{oList});
                        }
                    } 
                    catch(Exception e)
                    {
                        // Failure path: on the UI thread the tab icon turns to 1, this host's rows
                        // are cleared in both tables and its status panel reads Connect fail.
                        if(m_oFrame.InvokeRequired)
                        {
                            m_oFrame.BeginInvoke((MethodInvoker)delegate
                            {
                                TabPage t		= (TabPage)m_oFrame.Parent;
                                if(t != null)	t.ImageIndex	= 1;

                                m_oFrame.GetActiveCallLvControl().TableModel.Rows.Clear();
                                m_oFrame.m_oActiveCallFrm.RemoveActiveCall(m_sHost);

                                IEnumerator enumPanels = m_oFrame.m_oActiveCallFrm.sbActiveCall.Panels.GetEnumerator();
                                StatusBarPanel panel;
                                while(enumPanels.MoveNext())
                                {
                                    panel = (StatusBarPanel) enumPanels.Current;
                                    if (panel.Text.IndexOf(m_sHost) != -1)
                                    {
                                        panel.Text	= m_sHost + " (Connect fail)"; break;
                                    }
                                }
                            });
                        }

                        // Only a socket reporting itself active is disposed and cleared before the
                        // new CSocketMgr is built.
                        if(m_oSocket != null && m_oSocket.IsActiveSocket())
                        {
                            m_oSocket.Dispose();
                            m_oSocket = null;
                        }
                        try
                        {
                            m_oSocket	= new CSocketMgr( m_sHost, m_nPort, 4096, 10000, m_bHttpAuth, m_sHttpId, m_sHttpPwd);
                        }
                        catch(Exception exe)
                        {
                            DebugView.Debug.println( exe.StackTrace.ToString() );
                        }
                        DebugView.Debug.println( e.ToString() );
                        m_nExceptCount++;
                    }
                    // For example, with ACTIVE_CALL_INTERVAL at 3 a good poll sleeps 3000 ms,
                    // while any failure sleeps 10000 ms until a poll succeeds and resets the
                    // count.
                    if(m_nExceptCount > 0)
                    {
                        Thread.Sleep(10000);
                    }
                    else
                        Thread.Sleep(Common.ACTIVE_CALL_INTERVAL * 1000);
                }
            }
            catch(ThreadAbortException)
            {
                // do nothing
            }
        }		
        #endregion
    }
}
