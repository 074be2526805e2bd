/*
 * Polls one host for its list of active calls and shows them in a table, copying each call into a
 * combined table on the owning form. The panel's constructor starts a background thread that runs
 * ActiveCallProcess.Execute, which fetches the list through CSocketMgr and posts it to the UI
 * thread with BeginInvoke and the panel's delegate. ReceivedActiveCallMessage merges each list
 * into both tables in three steps: it clears every row's Updated flag, then updates or adds one
 * row per call, then removes any row still left unflagged. When a poll fails, the panel clears
 * this host's rows, marks the tab and the status panel, rebuilds the connection, and waits ten
 * seconds before the next poll instead of the normal interval.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using XPTable.Models;

using weltedex.share.control;
using weltedex.comm;
using weltedex.ui;
using http;

namespace weltedex.ui.tools {
	/// <summary>
	/// ActiveCallPanel에 대한 요약 설명입니다.
	/// </summary>
	public class ActiveCallPanel : System.Windows.Forms.UserControl {
		/// <summary>
		/// Owning form, which holds the combined table and the status bar; its status panels are
		/// found by searching their text for this host.
		/// </summary>
		public ActiveCallFrm m_oActiveCallFrm;
		private string m_sHost;
		private int m_nCtrlPort;
		private Thread  m_oActiveCallThread = null;
		private ActiveCallProcess m_oActiveCallProcess = null;
		public ActiveCallDelegate m_oActiveCallDelegate;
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
		public System.Windows.Forms.ImageList imageList;
		private XPTable.Models.ImageColumn icCallingNumber;
		private XPTable.Models.ImageColumn icCalledNumber;
		private System.ComponentModel.IContainer components;
		private string m_sHttpId = "root";
		private string m_sHttpPwd = "<HTTP_PASSWORD>";
		private bool m_bHttpAuth = true;
		public ActiveCallPanel(ActiveCallFrm oParent, string sCmHost, int nCtrlPort, string sHttpId, string sHttpPwd, string sHttpAuth) {
			m_oActiveCallFrm = oParent;
			m_sHost = sCmHost;
			m_nCtrlPort = nCtrlPort;
			m_sHttpId = sHttpId;
			m_sHttpPwd = sHttpPwd;
			// HTTP authentication is turned off only by the exact text "FALSE". Any other value,
			// including "false", leaves it on.
			if(sHttpAuth.CompareTo("FALSE") == 0) {
				m_bHttpAuth = false;
			}

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// These are set after InitializeComponent, so the header renderer and fonts replace
			// the ones the designer assigned.
			XPTable.Renderers.GradientHeaderRenderer gr = new XPTable.Renderers.GradientHeaderRenderer();
			taActiveCall.HeaderRenderer = gr;
			gr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f);
			taActiveCall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f);
			
			// The delegate is created before the thread starts, because the worker reads
			// m_oActiveCallDelegate every time it posts a result.
			m_oActiveCallDelegate = new ActiveCallDelegate(ReceivedActiveCallMessage);

			try {
				// ActiveCallProcess reads imageList in its constructor, so it can only be created
				// after InitializeComponent. If setup fails here, the error is shown and the panel
				// stays up without polling.
				m_oActiveCallProcess = new ActiveCallProcess(this, sCmHost, nCtrlPort, m_sHttpId, m_sHttpPwd, m_bHttpAuth);
				m_oActiveCallThread = new Thread(new ThreadStart(m_oActiveCallProcess.Execute));
				m_oActiveCallThread.IsBackground = true;
				m_oActiveCallThread.Name = "ActiveCall";
				m_oActiveCallThread.Priority = ThreadPriority.BelowNormal;
				m_oActiveCallThread.Start();
			} catch(Exception e) {
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        #region IDispose
        /// <summary>
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The worker is stopped only while its thread is alive: the thread is aborted first,
            // then its socket is disposed.
            if (m_oActiveCallThread != null && m_oActiveCallThread.IsAlive) {
                Trace.WriteLineIf(Common.DEBUG_OPERATION, "## Dispose (" + m_sHost + ")");
                m_oActiveCallThread.Abort();
                m_oActiveCallProcess.Disconnect();
            }
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

		#region 컴포넌트 디자이너에서 생성한 코드 
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent() {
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
			this.tModel = new XPTable.Models.TableModel();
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
			this.taActiveCall.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.taActiveCall.FullRowSelect = true;
			this.taActiveCall.GridLines = XPTable.Models.GridLines.Both;
			this.taActiveCall.GridLineStyle = XPTable.Models.GridLineStyle.Dotted;
			this.taActiveCall.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.taActiveCall.Location = new System.Drawing.Point(0, 0);
			this.taActiveCall.Name = "taActiveCall";
			this.taActiveCall.NoItemsText = "";
			this.taActiveCall.SelectionBackColor = System.Drawing.Color.LightYellow;
			this.taActiveCall.SelectionForeColor = System.Drawing.Color.Black;
			this.taActiveCall.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.taActiveCall.Size = new System.Drawing.Size(824, 416);
			this.taActiveCall.TabIndex = 3;
			this.taActiveCall.TableModel = this.tModel;
			this.taActiveCall.MouseDown += new System.Windows.Forms.MouseEventHandler(this.taActiveCall_MouseDown);
			this.taActiveCall.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.taActiveCall_SelectionChanged);
			this.taActiveCall.MouseMove += new System.Windows.Forms.MouseEventHandler(this.taActiveCall_MouseMove);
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
																		 this.tcCalledPartyName});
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
			// ActiveCallPanel
			// 
			this.Controls.Add(this.taActiveCall);
			this.Name = "ActiveCallPanel";
			this.Size = new System.Drawing.Size(824, 416);
			((System.ComponentModel.ISupportInitialize)(this.taActiveCall)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Also used as the lock object while a call list is merged into the tables.
		/// </summary>
		public CTable GetActiveCallLvControl() {
			return taActiveCall;
		}

		/// <summary>
		/// Linear search that parses each row's Id as an int and compares it to the call ID. Every
		/// Id is written from CallId.ToString() in this file, so the parse matches the call IDs
		/// stored there.
		/// </summary>
		public RowItem GetActiveCallItem(int nCallId) {
			for(int i = 0; i < taActiveCall.RowCount; i++) {
				RowItem oRowItem = (RowItem)taActiveCall.TableModel.Rows[i];
				if(oRowItem != null && int.Parse(oRowItem.Id) == nCallId) {
					return (RowItem)taActiveCall.TableModel.Rows[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Mark phase: a row counts as current only if a later merge sets its Updated flag back to
		/// 1.
		/// </summary>
		public void ClearUpdateActiveCall() {
			for(int i = 0; i < taActiveCall.RowCount; i++) {
				RowItem oRowItem = (RowItem)taActiveCall.TableModel.Rows[i];
				oRowItem.Updated = 0;
			}
		}

		/// <summary>
		/// Walks backwards so a removal does not shift rows that have not been visited yet.
		/// Example: rows 0, 1, 2 with only row 1 unflagged; row 2 is kept, row 1 is removed, and
		/// row 0 keeps its index.
		/// </summary>
		public void RemoveNotUpdateActiveCall() {
			for(int i = taActiveCall.RowCount - 1; i >= 0; i--) {
				RowItem oRowItem = (RowItem)taActiveCall.TableModel.Rows[i];
				if(oRowItem.Updated == 0)
					taActiveCall.TableModel.Rows.Remove(oRowItem);
			}
		}

		/// <summary>
		/// Each drop opens its own CSocketMgr, separate from the poller's. A null result means
		/// success, and the row is removed at once without waiting for the next poll. With no
		/// selection, SelectedItems[0] throws and the catch shows the error.
		/// </summary>
		private void miDropActiveCall_Click(object sender, System.EventArgs e) {
			if(MessageBox.Show(this, "Do you want to drop active call?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes) {
				CSocketMgr oSocketMgr = new CSocketMgr(m_sHost, m_nCtrlPort, m_bHttpAuth, m_sHttpId, m_sHttpPwd);
				try {
					RowItem row = (RowItem)taActiveCall.SelectedItems[0];
					String result = oSocketMgr.DropActiveCall(row.Id.ToString());
					if(result == null)	{
						taActiveCall.TableModel.Rows.Remove(row);
					}	else {
						MessageBox.Show(this, "Active call drop failed! : "+result, "Drop", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				} catch (Exception oException) {
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION, oException.ToString());
					MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}				
			}
		}

		/// <summary>
		/// Puts the cursor back to the default arrow on every mouse move over the table.
		/// </summary>
		private void taActiveCall_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(taActiveCall.Cursor != Cursors.Default)
				taActiveCall.Cursor = Cursors.Default;
		}

		/// <summary>
		/// When nothing is selected, indexing NewSelectedIndicies throws and the exception is
		/// ignored, so oRowItem stays null and the drop item is disabled.
		/// </summary>
		private void taActiveCall_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e) {
			RowItem oRowItem = null;
			try { 
				oRowItem = (RowItem)taActiveCall.TableModel.Rows[e.NewSelectedIndicies[0]];
			} catch(Exception) {
			}
			if(oRowItem != null) {
				miDropActiveCall.Enabled = true;
			} else {
				miDropActiveCall.Enabled = false;
			}	
		}

		/// <summary>
		/// Runs on the UI thread through BeginInvoke. Tab image 0 marks the host as reachable. A
		/// null list leaves the status text unchanged.
		/// </summary>
		private void ReceivedActiveCallMessage(ArrayList oActiveCallList) {
			TabPage tp = (TabPage)this.Parent;
			tp.ImageIndex = 0;
			foreach(StatusBarPanel oPanel in m_oActiveCallFrm.sbActiveCall.Panels) {
				if(oPanel.Text.IndexOf(m_sHost) != -1) {
					if(oActiveCallList != null) {
						oPanel.Text = m_sHost + " (Ok) - Total Calls : " + oActiveCallList.Count;
					}
					break;
				}
			}

			if(oActiveCallList != null) {
				// Both tables are marked before the loop, so rows that exist only in the combined
				// table are swept the same way.
				this.ClearUpdateActiveCall();
				m_oActiveCallFrm.ClearUpdateActiveCall(m_sHost);
				for(int i = 0; i < oActiveCallList.Count; i++) {
					CActiveCall oActiveCall = (CActiveCall)oActiveCallList[i];
					// Looking up the row and then updating or adding it happen under one lock on
					// the table, so the pair runs as a single step.
					lock(GetActiveCallLvControl()) {
						RowItem oRowItem = GetActiveCallItem(oActiveCall.CallId);
						if(oRowItem != null) {
							oRowItem.Cells[0].Text = oActiveCall.CallId.ToString();
							oRowItem.Cells[1].Text = oActiveCall.EstablishedTime;
							// Line breaks are removed from the raw duration before
							// Common.GetSecToFormat formats it.
							oRowItem.Cells[2].Text = Common.GetSecToFormat(oActiveCall.Duration.Replace("\r\n", ""));
							oRowItem.Cells[3].Text = oActiveCall.CallingPartyNumber;
							oRowItem.Cells[4].Text = oActiveCall.CallingPartyName;
							oRowItem.Cells[5].Text = oActiveCall.CalledPartyNumber;
							oRowItem.Cells[6].Text = oActiveCall.CalledPartyName;
							oRowItem.Id = oActiveCall.CallId.ToString();
							oRowItem.Updated = 1;
						} else {
							// Cell order follows cModel: ID, time, duration, calling number,
							// calling name, called number, called name. Images 0, 1 and 2 go into
							// the three image columns.
							Cell[] cells = new Cell[7];
							cells[0] = new Cell(oActiveCall.CallId.ToString(), imageList.Images[0]);
							cells[1] = new Cell(oActiveCall.EstablishedTime);
							cells[2] = new Cell(Common.GetSecToFormat(oActiveCall.Duration.Replace("\r\n", "")));
							cells[3] = new Cell(oActiveCall.CallingPartyNumber, imageList.Images[1]);
							cells[4] = new Cell(oActiveCall.CallingPartyName);
							cells[5] = new Cell(oActiveCall.CalledPartyNumber, imageList.Images[2]);
							cells[6] = new Cell(oActiveCall.CalledPartyName);
							RowItem oNewRow = new RowItem(cells);
							oNewRow.Id = oActiveCall.CallId.ToString();
							oNewRow.Updated = 1;
							GetActiveCallLvControl().TableModel.Rows.Add(oNewRow);
						}
						oRowItem = null;
						// In the combined table, cell 0 holds the host. Each value therefore sits
						// one cell to the right of its place in this panel; for example, the
						// duration goes to cell 3 instead of cell 2.
						oRowItem = m_oActiveCallFrm.GetActiveCallItem(m_sHost, oActiveCall.CallId);
						if(oRowItem != null) {
							oRowItem.Cells[1].Text = oActiveCall.CallId.ToString();
							oRowItem.Cells[2].Text = oActiveCall.EstablishedTime;
							oRowItem.Cells[3].Text = Common.GetSecToFormat(oActiveCall.Duration.Replace("\r\n", ""));
							oRowItem.Cells[4].Text = oActiveCall.CallingPartyNumber;
							oRowItem.Cells[5].Text = oActiveCall.CallingPartyName;
							oRowItem.Cells[6].Text = oActiveCall.CalledPartyNumber;
							oRowItem.Cells[7].Text = oActiveCall.CalledPartyName;
							oRowItem.Id = oActiveCall.CallId.ToString();
							oRowItem.Updated = 1;
						} else {
							Cell[] cells = new Cell[8];
							cells[0] = new Cell(m_sHost, imageList.Images[0]);
							cells[1] = new Cell(oActiveCall.CallId.ToString());
							cells[2] = new Cell(oActiveCall.EstablishedTime);
							cells[3] = new Cell(Common.GetSecToFormat(oActiveCall.Duration.Replace("\r\n", "")));
							cells[4] = new Cell(oActiveCall.CallingPartyNumber, imageList.Images[1]);
							cells[5] = new Cell(oActiveCall.CallingPartyName);
							cells[6] = new Cell(oActiveCall.CalledPartyNumber, imageList.Images[2]);
							cells[7] = new Cell(oActiveCall.CalledPartyName);
							RowItem oNewRow = new RowItem(cells);
							oNewRow.Id = oActiveCall.CallId.ToString();
							oNewRow.Updated = 1;
							m_oActiveCallFrm.GetActiveCallLvControl().TableModel.Rows.Add(oNewRow);
						}
					}
				}
				// Sweep phase: removes calls that were not in this poll from both tables.
				this.RemoveNotUpdateActiveCall();
				m_oActiveCallFrm.RemoveNotUpdateActiveCall(m_sHost);
			} else {
				// A null list empties this panel and removes the host's calls from the combined
				// table, but only if this panel has rows.
				if(GetActiveCallLvControl().RowCount > 0) {
					GetActiveCallLvControl().TableModel.Rows.Clear();
					m_oActiveCallFrm.RemoveActiveCall(m_sHost);
				}
			}
		}

		/// <summary>
		/// A right-click with no selection disables the drop item before the context menu opens.
		/// Otherwise the item's state comes from SelectionChanged.
		/// </summary>
		private void taActiveCall_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(e.Button == MouseButtons.Right) {
				if(taActiveCall.SelectedItems.Length == 0) {
					miDropActiveCall.Enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Polling loop for one host. It runs on the panel's background thread and sends every result
	/// back through the panel.
	/// </summary>
	public class ActiveCallProcess {
		private CSocketMgr m_oSocket;
		private ActiveCallPanel m_oFrame;
		private string m_sHost;
		private int m_nPort;
		private int m_nExceptCount = 0;

		private Image m_imgCall;
		private Image m_imgCalling;
		private Image m_imgCalled;
		private string m_sHttpId = "root";
		private string m_sHttpPwd = "<HTTP_PASSWORD>";
		private bool m_bHttpAuth = true;
		public ActiveCallProcess(ActiveCallPanel oParent, string sHost, int nPort, string sHttpId, string sHttpPwd, bool bAuth) {
			m_oFrame = oParent;
			m_sHost = sHost;
			m_nPort = nPort;
			m_sHttpId = sHttpId;
			m_sHttpPwd = sHttpPwd;
			m_bHttpAuth = bAuth;
			m_imgCall   = m_oFrame.imageList.Images[0];
			m_imgCalling= m_oFrame.imageList.Images[1];
			m_imgCalled = m_oFrame.imageList.Images[2];
		}

		/// <summary>
		/// Called from the panel's Dispose after the thread is aborted.
		/// </summary>
		public void Disconnect() {
			if(m_oSocket != null)
				m_oSocket.Dispose();
		}

		public void Execute() {
			int nCnt = 0;
			try {
				// If this constructor throws, m_oSocket stays null. The first GetActiveCallList
				// call then throws, which sends the loop into the catch path that reconnects.
				m_oSocket = new CSocketMgr(m_sHost, m_nPort, 4096, 5000, m_bHttpAuth, m_sHttpId, m_sHttpPwd);
			} catch(Exception ex) {
				Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.ToString());
			}
			while(true) {
				try {
					ArrayList oActiveCallList = m_oSocket.GetActiveCallList();
					Trace.WriteLineIf(Common.DEBUG_ACTIVE_CALL, "# [" + m_sHost + "] Active call alive >>>" + (nCnt++));
					// BeginInvoke posts the work without waiting, so the UI update does not delay
					// this thread.
					if(m_oFrame.InvokeRequired) {
						m_oFrame.BeginInvoke((MethodInvoker)delegate {
							TabPage tp = (TabPage)m_oFrame.Parent;
							if(tp != null) tp.ImageIndex = 0;
						});
					}
					// Resetting the count makes the next sleep use the normal interval.
					m_nExceptCount = 0;
					if(m_oFrame.InvokeRequired) {
						m_oFrame.BeginInvoke(m_oFrame.m_oActiveCallDelegate, new Object[] { oActiveCallList });
					}
				//예외처리
				} catch(Exception oException) {
					// Tab image 1 marks the host as failed. The rows and status text are changed
					// inside the UI-thread callback.
					if(m_oFrame.InvokeRequired) {
						m_oFrame.BeginInvoke((MethodInvoker)delegate {
							TabPage tp = (TabPage)m_oFrame.Parent;
							if(tp != null) tp.ImageIndex = 1;
							// A failed poll clears this host's rows from its own and the combined table,
							// and marks this host's status panel as failed.
							m_oFrame.GetActiveCallLvControl().TableModel.Rows.Clear();
							m_oFrame.m_oActiveCallFrm.RemoveActiveCall(m_sHost);
							foreach(StatusBarPanel oPanel in m_oFrame.m_oActiveCallFrm.sbActiveCall.Panels) {
								if(oPanel.Text.IndexOf(m_sHost) != -1) {
									oPanel.Text = m_sHost + " (Connect fail)";
									break;
								}
							}
						});
					}

					// The old socket is disposed only if IsActiveSocket reports it active. The new
					// connection uses 10000 where the first one used 5000.
					if(m_oSocket != null && m_oSocket.IsActiveSocket()) {
						m_oSocket.Dispose();
						m_oSocket = null;
					}
					try {
						m_oSocket = new CSocketMgr(m_sHost, m_nPort, 4096, 10000, m_bHttpAuth, m_sHttpId, m_sHttpPwd);
					} catch(Exception ex) {
						Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.StackTrace.ToString());
					}
					System.Diagnostics.Trace.WriteLineIf(Common.DEBUG_EXCEPTION, oException.StackTrace.ToString());
					m_nExceptCount++;
				}
				// After a failure the loop waits 10 s. After a success it waits
				// Common.ACTIVE_CALL_INTERVAL seconds; for example, an interval of 3 gives 3000
				// ms.
				if(m_nExceptCount > 0) {
					Thread.Sleep(10000);
				} else {
					Thread.Sleep(Common.ACTIVE_CALL_INTERVAL*1000);
				}
			}
		}
	}
}
