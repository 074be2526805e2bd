/*
 * Polls the conference server for its conference list every SESSION_REPORT_INTERVAL seconds, in a
 * loop that never ends, and merges the list into the panel's session table. Each pass fetches the
 * list, marks the tab icon and the status bar as connected, and then runs the table merge on the
 * window's thread. The merge clears the Updated flags, updates or adds a row for each conference
 * ID and removes the rows left untouched. OnSessionReceived is raised after each successful merge.
 * On any failure both tables are emptied, the status shows a connect failure and a failure counter
 * grows.
 */
using System;
using System.Collections;
using weltedex.comm;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.conference.process
{
	/// <summary>
	/// SessionProcess에 대한 요약 설명입니다.
	/// </summary>
	public class SessionProcess
	{
		private ActiveConferencePanel	m_pnlFrame;
		private http.CSocketMgr         m_oSocket;
		/// <summary>
		/// Backing delegate for OnSessionReceived; it is called directly after each merge.
		/// </summary>
		private SessionReceivedHandler	p;
		/// <summary>
		/// Adding and removing handlers lock on this, the same lock held around each row merge.
		/// </summary>
		public event SessionReceivedHandler OnSessionReceived
		{
			add
			{
				lock(this)
				{
					p += value;
				}
			}
			remove
			{
				lock(this)
				{
					p -= value;
				}
			}
		}
		/// <summary>
		/// Counts the polling passes that failed.
		/// </summary>
		private int             m_nExceptCount = 0;
		public  bool		m_bSessionFlag = true;
		/// <summary>
		/// These defaults are replaced in the constructor by the panel's host, port, HTTP
		/// credentials and auth flag.
		/// </summary>
		private string          m_sMcuHost = "127.0.0.1";
		private int             m_nMcuCtrlPort = 80;
		private string          m_sHttpId = "root";
		private string          m_sHttpPwd = "router";
		private bool            m_bAuth = true;
		
		public SessionProcess(ActiveConferencePanel oFrame)
		{
			m_pnlFrame = oFrame;

			m_sMcuHost       = m_pnlFrame.Host;
			m_nMcuCtrlPort   = m_pnlFrame.CtrlPort;
			m_sHttpId        = m_pnlFrame.HttpId;
			m_sHttpPwd       = m_pnlFrame.HttpPwd;
			m_bAuth          = m_pnlFrame.HttpAuth;
		}
		
		public void Execute()
		{
			int			i;
			ArrayList	oList;

			try
			{
				// The socket is made once; if that throws, the loop still runs and each pass goes
				// to the catch block.
				m_oSocket = new http.CSocketMgr(m_sMcuHost, m_nMcuCtrlPort, m_bAuth, m_sHttpId, m_sHttpPwd);
			}
			catch(Exception ex1)
			{
				Debug.println(ex1.ToString());
			}
			while(true)
			{
				try
				{
					oList = m_oSocket.getConfList();

					System.Windows.Forms.TabPage tabPage = (System.Windows.Forms.TabPage) m_pnlFrame.Parent;
					
					// Tab icon index 0 marks a successful pass, and 1 a failed one.
					OnWindow(delegate { tabPage.ImageIndex = 0; });
					System.Collections.IEnumerator oItem = m_pnlFrame.m_oFrame.sbConference.Panels.GetEnumerator();
					while (oItem.MoveNext()) 
					{
						System.Windows.Forms.StatusBarPanel oPanel = (System.Windows.Forms.StatusBarPanel) oItem.Current;

						// The status panel is found by its text containing the host; the rewritten
						// text still contains it, so later passes find it again.
						if(oPanel.Text.IndexOf(m_sMcuHost) != -1)
						{
							OnWindow(delegate { oPanel.Text = m_sMcuHost + " (Ok)"; });
							break;
						}  
					}

					// Marking rows as not updated has to come before the merge. Rows that are not
					// touched by this pass are then removed by RemoveNotUpdateSession. The rows
					// change on the window's thread.
					System.Windows.Forms.MethodInvoker oMerge = delegate
					{
					m_pnlFrame.ClearUpdatedSession();
					((XPTable.Models.Table)m_pnlFrame.GetSessionListControl()).Scrollable = false;
					if(oList != null)
					{
						for(int j=0; j < oList.Count; j++)
						{
							http.CConfList oInfo = (http.CConfList) oList[j];

							lock(this)
							{
								// Rows are matched by conference ID: a match is updated in place,
								// and otherwise a new row is built.
								comm.RowItem tmpItem = (RowItem)m_pnlFrame.GetSessionListItem(oInfo.sConfId);
								if(tmpItem != null)
								{
									tmpItem.Cells[0].Text = oInfo.sConfName;
									tmpItem.Cells[1].Text = this.GetConferenceNumber(oInfo.sConfNumber);
									tmpItem.Cells[2].Text = comm.Common.GetConferenceStateString(oInfo.nConfState);
									tmpItem.Cells[3].Text = comm.Common.GetConferenceTypeString(oInfo.nConfKind);
									tmpItem.Cells[4].Text = oInfo.sStartTime;
									tmpItem.Cells[5].Text = comm.Common.GetSecToFormat(oInfo.Duration);
									tmpItem.Cells[6].Text = comm.Common.GetConferenceMediaTypeString(oInfo.nConfType);
									tmpItem.Cells[7].Text = comm.Common.GetConferenceFloorFullScrString(oInfo.FloorToFullScreen);
									tmpItem.Cells[8].Text = comm.Common.GetConferenceLayoutModeString(oInfo.LayoutMode);
									tmpItem.Cells[9].Text = comm.Common.GetConferenceArrangeModeString(oInfo.ArrangeMode);
									// The layout image is the one at the same index as the layout
									// code; if no code matches, the old image stays.
									for (i = 0; i < comm.Common.LayoutCode.Length; i++)
									{
										if (comm.Common.LayoutCode[i].CompareTo(oInfo.VideoLayout) == 0)
										{
											tmpItem.Cells[10].Image = comm.Common.ImgResource.imgVideoLayout.Images[i];
											break;
										}
									}
									tmpItem.Cells[11].Text = oInfo.nNumOfMember.ToString();
									tmpItem.CallId = oInfo.CallId;
									tmpItem.Id = oInfo.sConfId;
									tmpItem.Status		= oInfo.nConfState;	/* NONE(0),WAIT(1),START(3),TERM(4) */
									tmpItem.Type		= oInfo.nConfKind;	/* NONE(0),SCHEDULED(1),ONGOING(2) */
									// Marks the row as seen so RemoveNotUpdateSession keeps it.
									tmpItem.Updated		= 1;
									tmpItem.MediaType	= (byte)oInfo.nConfType;	/* AUDIO(0),AUDIO/VIDEO(1),AUDIO/VIDEO/T128(2),AUDIO/T128(3) */
									tmpItem.FloorToFullScreen = (byte)oInfo.FloorToFullScreen; /* ON(1),OFF(0) */
									tmpItem.LayoutMode		= (byte)oInfo.LayoutMode;	/* USER(1),AUTO(2) */
									tmpItem.ArrangeMode		= (byte)oInfo.ArrangeMode;	/* ADVANCE(1),STANDARD(2),PRESENTATION(3) */
									tmpItem.VideoLayout		= oInfo.VideoLayout;	/* Video Layout */
								}
								else
								{
									XPTable.Models.Table	oTable = (XPTable.Models.Table)m_pnlFrame.GetSessionListControl();
									// Twelve cells, in the same column order as the update path
									// above.
									XPTable.Models.Cell[]	arrCell = new XPTable.Models.Cell[12];
									
									//Conference 이미지 가져오기.
									System.Drawing.Image oImage = null;
									if(oInfo.IsSecret)
									{
										//Secret
										oImage = m_pnlFrame.imgConferenceImageList.Images[7];
									}
									else
									{
										oImage = m_pnlFrame.imgConferenceImageList.Images[6];
									}
									arrCell[0] = new XPTable.Models.Cell(oInfo.sConfName, oImage);
									arrCell[1] = new XPTable.Models.Cell(this.GetConferenceNumber(oInfo.sConfNumber));
									arrCell[2] = new XPTable.Models.Cell(comm.Common.GetConferenceStateString(oInfo.nConfState));
									if(oInfo.nConfKind == 2)
									{
										oImage = m_pnlFrame.imgConferenceImageList.Images[8];
									}
									else if(oInfo.nConfKind == 1)
									{
										oImage = m_pnlFrame.imgConferenceImageList.Images[9];
									}
									else
									{
										oImage = m_pnlFrame.imgConferenceImageList.Images[10];
									}
									arrCell[3] = new XPTable.Models.Cell(comm.Common.GetConferenceTypeString(oInfo.nConfKind), oImage);
									arrCell[4] = new XPTable.Models.Cell(oInfo.sStartTime);
									arrCell[5] = new XPTable.Models.Cell(comm.Common.GetSecToFormat(oInfo.Duration));
									if(oInfo.nConfType == 1)
									{
										oImage = m_pnlFrame.imgConferenceImageList.Images[4];
									}
									else
									{
										oImage = m_pnlFrame.imgConferenceImageList.Images[5];
									}
									arrCell[6] = new XPTable.Models.Cell(comm.Common.GetConferenceMediaTypeString(oInfo.nConfType), oImage);
									arrCell[7] = new XPTable.Models.Cell(comm.Common.GetConferenceFloorFullScrString(oInfo.FloorToFullScreen));
									arrCell[8] = new XPTable.Models.Cell(comm.Common.GetConferenceLayoutModeString(oInfo.LayoutMode));
									arrCell[9] = new XPTable.Models.Cell(comm.Common.GetConferenceArrangeModeString(oInfo.ArrangeMode));
									XPTable.Models.CellStyle	style = new XPTable.Models.CellStyle();
									style.Padding = new XPTable.Models.CellPadding(10, 0, 0, 0);
									for (i = 0; i < comm.Common.LayoutCode.Length; i++)
									{
										if (comm.Common.LayoutCode[i].CompareTo(oInfo.VideoLayout) == 0)
										{
											arrCell[10] = new XPTable.Models.Cell("", comm.Common.ImgResource.imgVideoLayout.Images[i], style);
											break;
										}
									}
									// An unknown layout code still gets a cell, with no image.
									if (arrCell[10]==null)
									{
										arrCell[10] = new XPTable.Models.Cell("", (System.Drawing.Image)null, style);
									}
									arrCell[11] = new XPTable.Models.Cell(oInfo.nNumOfMember.ToString());
																		
									comm.RowItem newItem = new RowItem(arrCell);
									newItem.CallId		= oInfo.CallId;
									newItem.Id			= oInfo.sConfId;
									newItem.Status		= oInfo.nConfState;	/* NONE(0),WAIT(1),START(3),TERM(4) */
									newItem.Type		= oInfo.nConfKind;	/* NONE(0),SCHEDULED(1),ONGOING(2) */
									newItem.Updated		= 1;
									newItem.MediaType		= (byte)oInfo.nConfType;	/* AUDIO(0),AUDIO/VIDEO(1),AUDIO/VIDEO/T128(2),AUDIO/T128(3) */
									newItem.FloorToFullScreen	= (byte)oInfo.FloorToFullScreen; /* ON(1),OFF(0) */
									newItem.LayoutMode		= (byte)oInfo.LayoutMode;	/* USER(1),AUTO(2) */
									newItem.ArrangeMode		= (byte)oInfo.ArrangeMode;	/* ADVANCE(1),STANDARD(2),PRESENTATION(3) */
									newItem.VideoLayout		= oInfo.VideoLayout;	/* Video Layout */
									oTable.TableModel.Rows.Add(newItem);
								}
								
							}
						}						
					}
					
					m_pnlFrame.RemoveNotUpdateSession();
					};
					// Invoke waits for the merge, so subscribers run only after the table has
					// changed.
					if(m_pnlFrame.m_oFrame.InvokeRequired)
						m_pnlFrame.m_oFrame.Invoke(oMerge);
					else
						oMerge();
					
					// Subscribers are called on the polling thread, not the window's thread.
					p();
				}
				catch(Exception ex)
				{
					System.Windows.Forms.TabPage tabPage = (System.Windows.Forms.TabPage) m_pnlFrame.Parent;

					if(tabPage != null)
					{
						OnWindow(delegate { tabPage.ImageIndex = 1; });
					}
					// Both tables are emptied so that no rows from the last good pass stay on
					// screen.
					OnWindow(delegate {
						((XPTable.Models.Table)m_pnlFrame.GetSessionListControl()).TableModel.Rows.Clear();
						((XPTable.Models.Table)m_pnlFrame.GetPartyListControl()).TableModel.Rows.Clear();
					});

					System.Collections.IEnumerator oItem = m_pnlFrame.m_oFrame.sbConference.Panels.GetEnumerator();
					while (oItem.MoveNext()) 
					{
						System.Windows.Forms.StatusBarPanel oPanel = (System.Windows.Forms.StatusBarPanel) oItem.Current;
						if(oPanel.Text.IndexOf(m_sMcuHost) != -1)
						{
							OnWindow(delegate { oPanel.Text = m_sMcuHost + " (Connect fail)"; });
							break;
						}
					}
					Debug.println(ex.ToString());
					m_nExceptCount ++;
				}
				// The interval is in seconds and is waited after every pass, whether it succeeded
				// or failed.
				System.Threading.Thread.Sleep(comm.Common.SESSION_REPORT_INTERVAL * 1000);
			} // end of while
		}

		// The tab's icon and the status bar change on the window's thread, once the conference window has its handle.
		private void OnWindow(System.Windows.Forms.MethodInvoker oChange)
		{
			// BeginInvoke does not wait, so the change can apply after the code that follows the
			// call.
			if(m_pnlFrame.m_oFrame.InvokeRequired)
				m_pnlFrame.m_oFrame.BeginInvoke(oChange);
			else
				oChange();
		}

		private string GetConferenceNumber(string sNumber)
		{
			// Only the exact string "-1" becomes "N/A"; any other value, including an empty one,
			// is returned as it is.
			if(sNumber.CompareTo("-1") == 0)
			{
				return "N/A";
			}
			return sNumber;
		}
	}
}
