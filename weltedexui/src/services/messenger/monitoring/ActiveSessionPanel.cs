/*
 * Shows two self-refreshing grids of per-group presence session counts for one server, one on the
 * Messenger tab and one on the IP-Phone tab. Each grid has its own background thread that polls an
 * HTTP CLI command while its tab is selected. Each poll matches reply records to existing rows by
 * group id through a hashtable, fills a one-row totals table beneath the grid, drops rows the
 * reply no longer contains and renumbers the rest. Double-clicking a count cell opens a detail
 * window that is reused across clicks, while the group name cell opens a properties dialog.
 * Context-menu items collect the ids of groups with old data and hand them to an updater dialog.
 */
using System;
using System.Threading;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;

using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.share;
using weltedex.share.control;

using http;

using weltedex.ui.services.messenger.prop;

namespace weltedex.ui.services.messenger.monitoring
{
	public partial class ActiveSessionPanel : System.Windows.Forms.UserControl
	{
		#region Members

		/// <summary>
		/// Grid column indexes, also used as indexes into each reply record, since record[k] is
		/// written to cell k. Record[0] is the group id used as the row key and record[1] is the
		/// group name.
		/// </summary>
		private const int COL_LOGIN = 2;
		private const int COL_ON_LINE = 3;
		private const int COL_AWAY = 4;
		private const int COL_WORKING = 5;
		private const int COL_ABSENCE = 6;
		private const int COL_CONFERENCE = 7;
		private const int COL_LATEST_DIR = 8;
		private const int COL_OLD_DIR = 9;

		/// <summary>
		/// Column indexes for the IP-phone grid, used the same way on the phone reply records.
		/// </summary>
		private const int COL_PS_GROUP = 1;
		private const int COL_PH_LOGIN = 2;
		private const int COL_LATEST_PF = 3;
		private const int COL_OLD_PF = 4;
		private const int COL_LOCAL_PF = 5;
		
		private PresenceSessionMonitoringFrm m_oFrame = null;
		/// <summary>
		/// Passed to PresenceGroupPropertiesFrm when a group name cell is double-clicked.
		/// </summary>
		private MenuNode m_oServerNode = null;

		/// <summary>
		/// Connection settings are kept as strings and parsed each time a CSocketMgr is built. The
		/// port goes through Int32.Parse and the auth flag through bool.Parse, so "8080" and "true"
		/// or "False" are accepted, but anything else throws at construction.
		/// </summary>
		private string m_sHttpHost = "";
		private string m_sHttpPort = "";
		private string m_sHttpId = "";
		private string m_sHttpPwd = "";
		private string m_sHttpAuth = "";

		/// <summary>
		/// One polling thread per tab. Both are background threads and Dispose aborts them.
		/// </summary>
		private Thread m_oMessengerSessThread = null;
		private Thread m_oIpPhoneSessThread = null;

		/// <summary>
		/// Maps a group id (record[0]) to its RowItem in the matching grid, so a refresh updates
		/// that row in place instead of adding a duplicate. It must stay in step with the table
		/// rows: the sweep removes entries from both, and the error path clears both.
		/// </summary>
		private Hashtable m_oMessengerRowHash = new Hashtable();
		private Hashtable m_oIpPhoneRowHash = new Hashtable();

		/// <summary>
		/// Detail windows are created on the first double-click of a count cell and then reused.
		/// RemoveMessengerFrm and RemovePhoneFrm reset them to null so the next double-click builds
		/// a new one.
		/// </summary>
		private MessengerSessionMonitoringFrm m_oMessengerSessionFrm = null;
		private PhoneSessionMonitoringFrm m_oPhoneSessionFrm = null;

		//Delegate for invoke.
		private SessionInvokeHandler OnSessionInvokeReceived;

		#endregion Members

		#region Control Members

		private XPTable.Models.ColumnModel cmMessenger;
		private XPTable.Models.ColumnModel cmPhone;
		private XPTable.Models.TableModel tmMessenger;
		private XPTable.Models.TableModel tmPhone;
		private XPTable.Models.TextColumn tcNo;
		private XPTable.Models.TextColumn tcGroupName;
		private XPTable.Models.TextColumn tcLoginSessions;
		private XPTable.Models.TextColumn tcOnLine;
		private XPTable.Models.TextColumn tcAway;

		private XPTable.Models.TextColumn tcNo_p;
		private XPTable.Models.TextColumn tcSessId_p;
		private XPTable.Models.TextColumn tcLoginSessions_p;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel lbStatus;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpMessenger;
		private CTable tMessenger;
		private System.Windows.Forms.TabPage tpIpPhone;
		private XPTable.Models.TextColumn tcWorking;
		private XPTable.Models.TextColumn tcAbsence;
		private XPTable.Models.TextColumn tcConference;
		private XPTable.Models.TextColumn tcLatest;
		private XPTable.Models.TextColumn tcOld;
		private XPTable.Models.ColumnModel cmMessengerTotal;
		private XPTable.Models.TextColumn tcLatestProfile;
		private XPTable.Models.TextColumn tcOldProfile;
		private XPTable.Models.TextColumn tcLocalProfile;
		private CTable tIpPhone;
		private CTable table2;
		private CTable table1;
		private XPTable.Models.TableModel tmMessengerTotal;
		private XPTable.Models.ColumnModel cmPhoneTotal;
		private XPTable.Models.TableModel tmPhoneTotal;
		private XPTable.Models.TextColumn textColumn7;
		private XPTable.Models.TextColumn textColumn8;
		private XPTable.Models.TextColumn textColumn9;
		private XPTable.Models.TextColumn textColumn1;
		private XPTable.Models.TextColumn textColumn2;
		private XPTable.Models.TextColumn textColumn3;
		private XPTable.Models.TextColumn textColumn4;
		private XPTable.Models.TextColumn textColumn5;
		private XPTable.Models.TextColumn textColumn6;
		private XPTable.Models.TextColumn textColumn10;
		private XPTable.Models.TextColumn textColumn11;
		private XPTable.Models.TextColumn textColumn12;
		private XPTable.Models.TextColumn textColumn13;
		private XPTable.Models.TextColumn textColumn14;
		private System.Windows.Forms.ContextMenuStrip cmsMessenger;
		private System.Windows.Forms.ToolStripMenuItem miAllUpdateDir;
		private System.Windows.Forms.ContextMenuStrip cmsPhone;
		private System.Windows.Forms.ToolStripMenuItem miAllUpdateProfile;
		private MRG.Controls.UI.LoadingCircleToolStripMenuItem loadingCircleToolStripMenuItem1;

		#endregion Control Members

		#region Constructors
		
		public ActiveSessionPanel(
			  PresenceSessionMonitoringFrm oFrame
			, MenuNode oServerNode
			, string sHttpHost
			, string sHttpPort	 
			, string sHttpId
			, string sHttpPwd
			, string sHttpAuth
			)
		{
			// Must run first, because it creates the tables that the following lines restyle.
			InitializeComponent();

			this.m_oFrame = oFrame;
			this.m_oServerNode = oServerNode;			

			this.m_sHttpHost = sHttpHost;
			this.m_sHttpPort = sHttpPort;
			this.m_sHttpId = sHttpId;
			this.m_sHttpPwd = sHttpPwd;
			this.m_sHttpAuth = sHttpAuth;

			// Set the headerrenderer of the table to be the gradient header renderer
			GradientHeaderRenderer headerRenderer = new GradientHeaderRenderer();
			// A single gradient renderer is shared by both main grids.
			this.tIpPhone.HeaderRenderer = headerRenderer;
			this.tMessenger.HeaderRenderer = headerRenderer;

			// Replaces the designer font on both main grids and their headers. The total tables
			// keep the designer font.
			Font fBasic = new Font("Microsoft Sans Serif", 8);
			headerRenderer.Font = fBasic;
			this.tIpPhone.Font = fBasic;
			this.tMessenger.Font = fBasic;

			// The handler turns scrolling back on after each refresh, which switches it off.
			this.OnSessionInvokeReceived += new SessionInvokeHandler(this.Session_OnSessionInvokeReceived);

			// Polling starts last, after every field is set, because both threads read the host
			// settings and the tables at once.
			this.createSessionThread();
		}

		#endregion Constructors
		
		#region Control Event Handlers
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The polling threads are stopped here, before the designer components are disposed.
			if (m_oMessengerSessThread != null
				&& m_oMessengerSessThread.IsAlive)
			{
				m_oMessengerSessThread.Abort();
			}

			if (m_oIpPhoneSessThread != null
				&& m_oIpPhoneSessThread.IsAlive)
			{
				m_oIpPhoneSessThread.Abort();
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

		#endregion Control Event Handlers

		#region Public Functions

		#endregion Public Functions
		
		#region Private Functions

		/// <summary>
		/// Each thread runs its own loop and checks the selected tab, so only the visible tab's
		/// data is fetched.
		/// </summary>
		private void createSessionThread()
		{
			this.m_oMessengerSessThread = new Thread(
									new ThreadStart(this.executeMessengerSummary)
									);

			this.m_oMessengerSessThread.IsBackground = true;
			this.m_oMessengerSessThread.Name = "Presence Session Monitoring - Messenger";
			this.m_oMessengerSessThread.Start();

			this.m_oIpPhoneSessThread = new Thread(
				new ThreadStart(this.executeIpPhoneSummary)
				);

			this.m_oIpPhoneSessThread.IsBackground = true;
			this.m_oIpPhoneSessThread.Name = "Presence Session Monitoring - IP-Phone";
			this.m_oIpPhoneSessThread.Start();
		}

		#region Delegate Event Handlers

		/// <summary>
		/// Invoked on the UI thread through BeginInvoke after a refresh has been queued. It
		/// re-enables scrolling on the grid that the refresh turned off.
		/// </summary>
		private void Session_OnSessionInvokeReceived(CTable tSession)
		{
			tSession.Scrollable = true;
		}		

		#endregion Delegate Event Handlers

		/// <summary>
		/// Polling loop for the Messenger tab. One CSocketMgr is built up front and reused by every
		/// poll. If building it throws, only the debug log records the error.
		/// </summary>
		private void executeMessengerSummary()
		{			
			CSocketMgr csm = null;
			
			try
			{
				csm = new CSocketMgr(m_sHttpHost,
					Int32.Parse(m_sHttpPort),
					bool.Parse(m_sHttpAuth),
					m_sHttpId,
					m_sHttpPwd);
			}
			catch (Exception e)
			{
				Debug.println(DebugView.DEBUG_EXCEPTION, e.ToString());
			}

			// The loop never returns on its own. It ends through Abort in Dispose or when the
			// process exits, since the thread is a background thread.
			while (true)
			{

				// While another tab is shown, the loop checks once a second rather than waiting
				// the full poll interval. Switching to this tab therefore brings fresh data within
				// about a second.
				if (tabControl1.SelectedTab != tpMessenger)
				{
					Thread.Sleep(1000);
					continue;
				}

				try
				{

					// Each BodyMultiValue element is a string[] record: the group id, the group
					// name, then eight counts in grid column order.
					CliResult oResult = csm.SendCli("/exec/show/presence-server/presencegroup/messenger/summary/http");

					// The host tab shows image 0 after a successful poll and image 1 in the catch
					// branch. A null Parent is skipped, and the cast expects the panel to sit on a
					// TabPage.
					TabPage parent = (TabPage)this.Parent;
					if (parent != null)
					{
						parent.ImageIndex = 0;
					}

					// Mark-and-sweep: every row is marked stale here, each record found below
					// marks its row fresh, and removeNotUpdateToSession later drops rows still
					// stale. Groups missing from this reply therefore disappear; moving the clear
					// after the loop would delete every row. The rows change on the window's
					// thread.
					MethodInvoker oRows = delegate
					{
					clearUpdatedToSession(this.tMessenger);
					// Scrolling stays off while rows are rebuilt. Session_OnSessionInvokeReceived
					// turns it back on.
					tMessenger.Scrollable = false;
					
					// These hold sums of each count column over the records in this reply, for
					// display in the totals row.
					int iSumOnLine = 0;
					int iSumLogin = 0;
					int iSumAway = 0;
					int iSumWorking = 0;
					int iSumAbsence = 0;
					int iSumConference = 0;
					int iSumLatestDir = 0;
					int iSumOldDir = 0;
					
					for (int i = 0; i < oResult.BodyMultiValue.Count; i++)
					{
						string[] record = (string[])oResult.BodyMultiValue[i];
						
						// Each record has its own try block, so a short or malformed record is
						// logged and the remaining records are still processed. If an existing
						// row's record has fewer than ten fields, the cell writes throw before
						// Updated is set. That row then stays stale and the sweep removes it.
						lock(this)
						{
							try
							{
								if (m_oMessengerRowHash.ContainsKey(record[0]))
								{
									RowItem row = (RowItem)m_oMessengerRowHash[record[0]];
									// This number is provisional; initRowsNumber rewrites column 0
									// after the sweep.
									row.Cells[0].Text = Convert.ToString(row.Index);
									row.Cells[COL_LOGIN].Text = record[2];
									row.Cells[COL_ON_LINE].Text = record[3];
									row.Cells[COL_AWAY].Text = record[4];
									row.Cells[COL_WORKING].Text = record[5];
									row.Cells[COL_ABSENCE].Text = record[6];
									row.Cells[COL_CONFERENCE].Text = record[7];
									row.Cells[COL_LATEST_DIR].Text = record[8];
									row.Cells[COL_OLD_DIR].Text = record[9];
									row.Id = record[0];
									row.Updated = 1;
								}
								else
								{
									Cell[] rows = new Cell[10];

									// Provisional number for a new row: with 4 rows present it
									// shows "5". initRowsNumber rewrites it later.
									rows[0] = new Cell((this.tMessenger.TableModel.Rows.Count + 1).ToString());
									rows[1] = new Cell(record[1]);
									rows[2] = new Cell(record[2]);
									rows[3] = new Cell(record[3]);
									rows[4] = new Cell(record[4]);
									rows[5] = new Cell(record[5]);
									rows[6] = new Cell(record[6]);
									rows[7] = new Cell(record[7]);
									rows[8] = new Cell(record[8]);
									rows[9] = new Cell(record[9]);

									// These colours match the totals row cells set in the
									// designer: yellow for logins, orange for status counts, grey
									// for the two directory columns, and red text for the
									// old-directory count.
									rows[COL_LOGIN].BackColor = Color.FromArgb(255, 255, 192);
									rows[3].BackColor = Color.FromArgb(255, 224, 192);
									rows[4].BackColor = Color.FromArgb(255, 224, 192);
									rows[5].BackColor = Color.FromArgb(255, 224, 192);
									rows[6].BackColor = Color.FromArgb(255, 224, 192);
									rows[7].BackColor = Color.FromArgb(255, 224, 192);
									rows[8].BackColor = Color.FromArgb(224, 224, 224);
									rows[9].BackColor = Color.FromArgb(224, 224, 224);

									rows[9].ForeColor = Color.Red;

									RowItem row = new RowItem(rows);
									row.Id = record[0];
									row.Updated = 1;
									this.tMessenger.TableModel.Rows.Add(row);

									// If a later record in the same reply repeats this id, it
									// finds this entry and updates the row instead of adding one.
									// Its counts are still added to the sums again.
									m_oMessengerRowHash.Add(record[0], row);
								}

								//total row
								if (!record[COL_LOGIN].Equals(""))
								{
									// An empty field counts as zero. A non-numeric field throws
									// into the per-record catch, so that record's later sums are
									// skipped. For example, with login "3", on-line "" and away
									// "x", 3 is added, on-line is skipped, and away throws.
									iSumLogin += Int32.Parse(record[COL_LOGIN]);
								}
								if (!record[COL_ON_LINE].Equals(""))
								{
									iSumOnLine += Int32.Parse(record[COL_ON_LINE]);
								}
								if (!record[COL_AWAY].Equals(""))
								{
									iSumAway += Int32.Parse(record[COL_AWAY]);
								}
								if (!record[COL_WORKING].Equals(""))
								{
									iSumWorking += Int32.Parse(record[COL_WORKING]);
								}
								if (!record[COL_ABSENCE].Equals(""))
								{	
									iSumAbsence += Int32.Parse(record[COL_ABSENCE]);
								}
								if (!record[COL_CONFERENCE].Equals(""))
								{	
									iSumConference += Int32.Parse(record[COL_CONFERENCE]);
								}
								if (!record[COL_LATEST_DIR].Equals(""))
								{	
									iSumLatestDir += Int32.Parse(record[COL_LATEST_DIR]);
								}
								if (!record[COL_OLD_DIR].Equals(""))
								{	
									iSumOldDir += Int32.Parse(record[COL_OLD_DIR]);
								}
							}
							catch(Exception e)
							{
								Debug.println(DebugView.DEBUG_EXCEPTION, e.ToString());
							}
						}	
					}		
		
					//update total row
					this.tmMessengerTotal.Rows[0].Cells[1].Text = iSumLogin.ToString();
					// The totals table has no number column. Its first cell, "Total", is 170 wide,
					// matching No. (40) plus group name (130). Total cells 1 to 8 therefore sit
					// under grid columns 2 to 9.
					this.tmMessengerTotal.Rows[0].Cells[2].Text = iSumOnLine.ToString();
					this.tmMessengerTotal.Rows[0].Cells[3].Text = iSumAway.ToString();
					this.tmMessengerTotal.Rows[0].Cells[4].Text = iSumWorking.ToString();
					this.tmMessengerTotal.Rows[0].Cells[5].Text = iSumAbsence.ToString();
					this.tmMessengerTotal.Rows[0].Cells[6].Text = iSumConference.ToString();
					this.tmMessengerTotal.Rows[0].Cells[7].Text = iSumLatestDir.ToString();
					this.tmMessengerTotal.Rows[0].Cells[8].Text = iSumOldDir.ToString();
					
					// Sweep step: rows left unmarked by this reply are removed from both the grid
					// and the hashtable.
					removeNotUpdateToSession(this.tMessenger);
					
					// Renumbering runs after removal, so numbers stay 1..n with no gaps.
					initRowsNumber(this.tMessenger);
					};
					// Invoke blocks the polling thread until the rebuild finishes on the UI
					// thread. The next poll therefore cannot start while this reply is still being
					// applied.
					if (this.InvokeRequired)
						this.Invoke(oRows);
					else
						oRows();
					
					// Queued after the rebuild has completed, so scrolling comes back only once
					// the rows are final.
					if (this.InvokeRequired)
					{
						this.BeginInvoke(this.OnSessionInvokeReceived, new object[] { tMessenger });
					}

					// The status label is set only on this success path. The catch branch writes
					// the error message instead.
					lbStatus.Text = m_sHttpHost + " : " + "Connected ok! ";
				}
				catch (Exception e)
				{
					// On any failure the tab shows image 1, and the grid rows and hashtable are
					// emptied together. The next successful poll then rebuilds every row from
					// scratch with the map still matching the rows.
					TabPage parent = (TabPage)this.Parent;
					if (parent != null)
					{
						parent.ImageIndex = 1;
					}

					MethodInvoker oClear = delegate
					{
					this.tMessenger.TableModel.Rows.Clear();
					m_oMessengerRowHash.Clear();
					};
					if (this.InvokeRequired)
						this.Invoke(oClear);
					else
						oClear();

					lbStatus.Text = m_sHttpHost + " : " + e.Message;
					Debug.println(DebugView.DEBUG_EXCEPTION, e.ToString());
				}
				
				// Waits Common.PRES_SESS_INTERVAL seconds between polls, after failures as well,
				// so retries follow the same pace.
				Thread.Sleep(Common.PRES_SESS_INTERVAL * 1000);
			}
			
		}

		/// <summary>
		/// Polling loop for the IP-Phone tab, following the same steps as the Messenger loop with
		/// six columns and four sums. Here the tab check sits inside the try block, and a
		/// successful poll does not update the status label.
		/// </summary>
		private void executeIpPhoneSummary()
		{			
			CSocketMgr csm = null;
			
			try
			{
				csm = new CSocketMgr(m_sHttpHost,
					Int32.Parse(m_sHttpPort),
					bool.Parse(m_sHttpAuth),
					m_sHttpId,
					m_sHttpPwd);
			}
			catch (Exception e)
			{
				Debug.println(DebugView.DEBUG_EXCEPTION, e.ToString());
			}

			while (true)
			{
				try
				{
					if (tabControl1.SelectedTab != tpIpPhone)
					{
						Thread.Sleep(1000);
						continue;
					}

					// Records hold the group id, the group name, then login, latest-profile,
					// old-profile and local-profile counts.
					CliResult oResult = csm.SendCli("/exec/show/presence-server/presencegroup/address-client/summary/http");

					TabPage parent = (TabPage)this.Parent;
					if (parent != null)
					{
						parent.ImageIndex = 0;
					}

					MethodInvoker oRows = delegate
					{
					clearUpdatedToSession(this.tIpPhone);
					tIpPhone.Scrollable = false;

					int iSumPhoneLatest = 0;
					int iSumPhoneOld = 0;
					int iSumPhoneFlash = 0;
					int iSumPhoneLogin = 0;
					
					for (int i = 0; i < oResult.BodyMultiValue.Count; i++)
					{
						string[] record = (string[])oResult.BodyMultiValue[i];
						
						lock(this)
						{
							try
							{
								if (m_oIpPhoneRowHash.ContainsKey(record[0]))
								{
									RowItem row = (RowItem)m_oIpPhoneRowHash[record[0]];
									// Uses the record's position in the reply, which
									// initRowsNumber later overwrites anyway.
									row.Cells[0].Text = Convert.ToString(i + 1);
									row.Cells[COL_PH_LOGIN].Text = record[2];
									row.Cells[COL_LATEST_PF].Text = record[3];
									row.Cells[COL_OLD_PF].Text = record[4];
									row.Cells[COL_LOCAL_PF].Text = record[5];
									row.Updated = 1;
								}
								else
								{
									Cell[] rows = new Cell[6];

									rows[0] = new Cell(Convert.ToString(i + 1));
									rows[1] = new Cell(record[1]);
									rows[2] = new Cell(record[2]);
									rows[3] = new Cell(record[3]);
									rows[4] = new Cell(record[4]);
									rows[5] = new Cell(record[5]);

									rows[COL_PH_LOGIN].BackColor = Color.FromArgb(255, 255, 192);
									rows[3].BackColor = Color.FromArgb(255, 224, 192);
									rows[4].BackColor = Color.FromArgb(255, 224, 192);
									rows[5].BackColor = Color.FromArgb(255, 224, 192);

									rows[5].ForeColor = Color.Red;

									RowItem row = new RowItem(rows);
									row.Id = record[0];
									row.Updated = 1;
									this.tIpPhone.TableModel.Rows.Add(row);

									m_oIpPhoneRowHash.Add(record[0], row);
								}

								//total row
								if (!record[COL_PH_LOGIN].Equals(""))
								{
									// The local-profile column's sum goes into iSumPhoneFlash.
									// Total cells 1 to 4 sit under grid columns 2 to 5, because
									// the first total cell is 200 wide, matching No. (50) plus
									// group name (150).
									iSumPhoneLogin += Int32.Parse(record[2]);
								}
								if (!record[COL_LATEST_PF].Equals(""))
								{
									iSumPhoneLatest += Int32.Parse(record[3]);
								}
								if (!record[COL_OLD_PF].Equals(""))
								{
									iSumPhoneOld += Int32.Parse(record[4]);
								}
								if (!record[COL_LOCAL_PF].Equals(""))
								{
									iSumPhoneFlash += Int32.Parse(record[5]);
								}
							}
							catch(Exception e)
							{
								Debug.println(DebugView.DEBUG_EXCEPTION, e.ToString());
							}
						}
					}		
		
					//update total row
					this.tmPhoneTotal.Rows[0].Cells[1].Text = iSumPhoneLogin.ToString();
					this.tmPhoneTotal.Rows[0].Cells[2].Text = iSumPhoneLatest.ToString();
					this.tmPhoneTotal.Rows[0].Cells[3].Text = iSumPhoneOld.ToString();
					this.tmPhoneTotal.Rows[0].Cells[4].Text = iSumPhoneFlash.ToString();

					// Same sweep and renumbering as the Messenger refresh.
					removeNotUpdateToSession(this.tIpPhone);

					initRowsNumber(this.tIpPhone);
					};
					if (this.InvokeRequired)
						this.Invoke(oRows);
					else
						oRows();

					if (this.InvokeRequired)
					{
						this.BeginInvoke(this.OnSessionInvokeReceived, new object[] { tIpPhone });
					}

				}
				catch (Exception e)
				{
					TabPage parent = (TabPage)this.Parent;
					if (parent != null)
					{
						parent.ImageIndex = 1;
					}
					
					MethodInvoker oClear = delegate
					{
					this.tIpPhone.TableModel.Rows.Clear();
					m_oIpPhoneRowHash.Clear();
					};
					if (this.InvokeRequired)
						this.Invoke(oClear);
					else
						oClear();
					
					lbStatus.Text = m_sHttpHost + " : " + e.Message;
					Debug.println(DebugView.DEBUG_EXCEPTION, e.ToString());
				}

				Thread.Sleep(Common.PRES_SESS_INTERVAL * 1000);
			}			
		
		}

		/// <summary>
		/// Writes each row's 1-based position into column 0. BeginUpdate and EndUpdate group the
		/// changes into one repaint.
		/// </summary>
		private void initRowsNumber(CTable tSession)
		{
			tSession.BeginUpdate();

			for (int i = 0; i < tSession.TableModel.Rows.Count; i++)
			{
				RowItem row = (RowItem)tSession.TableModel.Rows[i];
				row.Cells[0].Text = Convert.ToString(i + 1);
			}

			tSession.EndUpdate();
		}

		/// <summary>
		/// First half of the mark-and-sweep: marks every row stale before a reply is applied.
		/// </summary>
		private void clearUpdatedToSession(CTable tSession)
		{
			for (int ri = 0; ri < tSession.TableModel.Rows.Count; ri++)
			{						
				RowItem row = (RowItem)tSession.TableModel.Rows[ri];
				row.Updated = 0;
			}
		}

		/// <summary>
		/// Stale rows are collected first and removed afterwards, because removing rows while
		/// indexing forward would skip the row after each removal.
		/// </summary>
		private void removeNotUpdateToSession(CTable tSession)
		{
			ArrayList arrTemp = new ArrayList();

			for (int ri = 0; ri < tSession.TableModel.Rows.Count; ri++)
			{
				RowItem row = (RowItem)tSession.TableModel.Rows[ri];
				if (row.Updated == 0)
				{	
					arrTemp.Add(row);
				}				
			}

			for (int ri = 0; ri < arrTemp.Count; ri++)
			{						
				RowItem row = (RowItem)arrTemp[ri];

				// The matching hashtable is chosen by table identity; any table other than
				// tMessenger is treated as the phone grid.
				if (tSession.Equals(this.tMessenger))
				{
					if (m_oMessengerRowHash.ContainsKey(row.Id))
					{
						m_oMessengerRowHash.Remove(row.Id);
					}
				}
				else
				{
					if (m_oIpPhoneRowHash.ContainsKey(row.Id))
					{
						m_oIpPhoneRowHash.Remove(row.Id);
					}
				}

				tSession.TableModel.Rows.Remove(row);
			}
		}

		#endregion Private Functions
		
		/////////////////////////////////////////////////////////////////////////
		// Public Function
		/////////////////////////////////////////////////////////////////////////
		
		public void RemoveMessengerFrm()
		{
			// Lets the next double-click create a new messenger window instead of reusing this
			// reference.
			this.m_oMessengerSessionFrm = null;
		}
		
		public void RemovePhoneFrm()
		{
			this.m_oPhoneSessionFrm = null;
		}
		
		#region Private Functions

		/// <summary>
		/// Ignores the right button and cells that are blank or "0", so no window opens for an
		/// empty count. Column 1 opens the group dialog, and columns 2 to 9 map to a status filter.
		/// Column 0 and any other column do nothing.
		/// </summary>
		private void tMessenger_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			
			//if right click
			if (e.Button == MouseButtons.Right)
			{
				return;
			}
				
			if (e.Cell.Text.Trim().Equals("") 
				|| e.Cell.Text.Trim().Equals("0")
				)
			{
				return;
			}

			bool isGroup = false;
			string status = "";
			switch(e.Column)
			{
				case 1:	//psgroup
					isGroup = true;
					break;
				case 2:
					status = "all";
					break;
				case 3:
					status = "online";
					break;					
				case 4:
					status = "away";
					break;
				case 5:
					status = "working";
					break;
				case 6:
					status = "absence";
					break;
				case 7:
					status = "conference";
					break;
				case 8:
					status = "latestdirectory";
					break;
				case 9:
					status = "olddirectory";
					break;
				default:
					return;
			}

			// A row that is not a RowItem is skipped, because its Id is needed below.
			RowItem row = this.tMessenger.TableModel.Rows[e.Row] as RowItem;
			if (row == null)
			{
				return;
			}
			
			if (isGroup)
			{
				// Prefixes the group id to the groups path. For example, id "g1" gives
				// "msatTag=g1," followed by Common.PATH_PRESENCE_GROUPS.
				string sDiskPath = "msatTag="+row.Id+"," + Common.PATH_PRESENCE_GROUPS;

				PresenceGroupPropertiesFrm dialog 
								= new PresenceGroupPropertiesFrm(null, this.m_oServerNode, sDiskPath);				
				
				// Modal; the handler waits here until the dialog closes.
				dialog.ShowDialog(this);
				
			}
			else
			{
			
				// Created and shown only once, owned by this control. Later double-clicks just
				// retarget it through its title and setPresenceSessionInfo.
				if (m_oMessengerSessionFrm == null)
				{
					//frame create
					this.m_oMessengerSessionFrm = new MessengerSessionMonitoringFrm(
						  this
						, m_sHttpHost
						, m_sHttpPort
						, m_sHttpId
						, m_sHttpPwd
						, m_sHttpAuth
						);

					this.m_oMessengerSessionFrm.Show(this);
					
					this.m_oMessengerSessionFrm.Activate();
				}

				// Built from the group name cell and the clicked column header, for example
				// "Messenger Session Monitoring - Sales [Away]".
				this.m_oMessengerSessionFrm.Text = "Messenger Session Monitoring - "
					+ row.Cells[1].Text +" [" + e.Table.ColumnModel.Columns[e.Column].Text + "]";

				this.m_oMessengerSessionFrm.setPresenceSessionInfo(
					  row.Id
					, status
				    );


			}

		}
		
		/// <summary>
		/// Works like the Messenger handler, with columns 3 to 5 mapped to the three profile
		/// filters.
		/// </summary>
		private void tIpPhone_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			//if right click
			if (e.Button == MouseButtons.Right)
			{
				return;
			}
				
			if (e.Cell.Text.Trim().Equals("") 
				|| e.Cell.Text.Trim().Equals("0")
				)
			{
				return;
			}

			bool isGroup = false;
			string status = "";
			switch(e.Column)
			{
				case 1:	//psgroup
					isGroup = true;
					break;
				case 2:
					status = "all";
					break;
				case 3:
					status = "latestprofile";
					break;
				case 4:
					status = "oldprofile";
					break;															
				case 5:
					status = "localprofile";
					break;
				default:
					return;
			}

			RowItem row = this.tIpPhone.TableModel.Rows[e.Row] as RowItem;
			if (row == null)
			{
				return;
			}
			
			if (isGroup)
			{
				string sDiskPath = "msatTag="+row.Id+"," + Common.PATH_PRESENCE_GROUPS;

				PresenceGroupPropertiesFrm dialog 
					= new PresenceGroupPropertiesFrm(null, this.m_oServerNode, sDiskPath);				
				
				dialog.ShowDialog(this);
				
			}
			else
			{
				// Reused the same way as the Messenger window until RemovePhoneFrm clears it.
				if (m_oPhoneSessionFrm == null)
				{
					//frame create
					this.m_oPhoneSessionFrm = new PhoneSessionMonitoringFrm(
						  this
						, m_sHttpHost
						, m_sHttpPort
						, m_sHttpId
						, m_sHttpPwd
						, m_sHttpAuth
						);

					this.m_oPhoneSessionFrm.Show(this);
					
					this.m_oPhoneSessionFrm.Activate();
				}

				this.m_oPhoneSessionFrm.Text = "IP-Phone Session Monitoring - "
					+ row.Cells[1].Text +" [" + e.Table.ColumnModel.Columns[e.Column].Text + "]";

				this.m_oPhoneSessionFrm.setPresenceSessionInfo(
					  row.Id
					, status
					);
			}
			
		}

		#endregion Private Functions

		/// <summary>
		/// Runs on the UI thread with a wait cursor and opens a fresh connection for each click.
		/// The first field of each record in the reply is collected as an id. The ids are joined
		/// with "&amp;" and split back into an array for the updater dialog.
		/// </summary>
		private void miAllUpdateDir_Click(object sender, EventArgs e)
		{
			CSocketMgr csm = null;
			StringBuilder sbId = new StringBuilder();
						
			try
			{
				this.Cursor = Cursors.WaitCursor;

				csm = new CSocketMgr(m_sHttpHost,
					  Int32.Parse(m_sHttpPort)
					, bool.Parse(m_sHttpAuth)
					, m_sHttpId
					, m_sHttpPwd);

				CliResult oResult = csm.SendCli("/exec/show/presence-server/presencegroup/messenger/0/olddirectory/http");
				for (int i = 0; i < oResult.BodyMultiValue.Count; i++)
				{
					string[] record = (string[])oResult.BodyMultiValue[i];

					try
					{
						// The separator is added only between ids, so three ids give "a&b&c" and
						// split into three entries.
						if (sbId.Length > 0)
						{
							sbId.Append("&");
						}
						sbId.Append(record[0]);
					}
					catch(Exception e1)
					{
						Debug.println(DebugView.DEBUG_EXCEPTION, e1.ToString());
					}
				}

				// An empty reply shows a message box instead of opening the updater.
				if (sbId.Length > 0)
				{
					PresenceUpdaterDlg dlg = new PresenceUpdaterDlg(
						UpdateMode.umDirectory
						, sbId.ToString().Split('&')
						, this.m_sHttpHost
						, this.m_sHttpPort
						, this.m_sHttpId
						, this.m_sHttpPwd
						, this.m_sHttpAuth
						);

					dlg.Show(this);
				}
				else
				{
                    MessageBox.Show(this, "No result old data!", "No result", MessageBoxButtons.OK, MessageBoxIcon.Hand);    
				}
			}
			catch(Exception e2)
			{
				// Any failure, from parsing the port to the CLI call, ends here with an error box.
				// The finally block then restores the cursor.
				Debug.println(DebugView.DEBUG_EXCEPTION, e2.ToString());

				MessageBox.Show(this
					, e2.Message
					, "Error"
					, MessageBoxButtons.OK
					, MessageBoxIcon.Hand);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Same flow as miAllUpdateDir_Click, but it queries old-profile groups and opens the
		/// updater in umSpeedButton mode.
		/// </summary>
		private void miAllUpdateProfile_Click(object sender, EventArgs e)
		{
			CSocketMgr csm = null;
			StringBuilder sbId = new StringBuilder();
						
			try
			{
				this.Cursor = Cursors.WaitCursor;

				csm = new CSocketMgr(m_sHttpHost,
					Int32.Parse(m_sHttpPort)
					, bool.Parse(m_sHttpAuth)
					, m_sHttpId
					, m_sHttpPwd);

				CliResult oResult = csm.SendCli("/exec/show/presence-server/presencegroup/address-client/0/oldprofile/http");
				for (int i = 0; i < oResult.BodyMultiValue.Count; i++)
				{
					string[] record = (string[])oResult.BodyMultiValue[i];

					try
					{
						if (sbId.Length > 0)
						{
							sbId.Append("&");
						}
						sbId.Append(record[0]);
					}
					catch(Exception e1)
					{
						Debug.println(DebugView.DEBUG_EXCEPTION, e1.ToString());
					}
				}
				
				if (sbId.Length > 0)
				{
					PresenceUpdaterDlg dlg = new PresenceUpdaterDlg(
						UpdateMode.umSpeedButton
						, sbId.ToString().Split('&')
						, this.m_sHttpHost
						, this.m_sHttpPort
						, this.m_sHttpId
						, this.m_sHttpPwd
						, this.m_sHttpAuth
						);

					dlg.Show(this);
				}
				else
				{
                    MessageBox.Show(this, "No result old data!", "No result", MessageBoxButtons.OK, MessageBoxIcon.Hand);  
				}
			}
			catch(Exception e2)
			{
				Debug.println(DebugView.DEBUG_EXCEPTION, e2.ToString());

				MessageBox.Show(this
					, e2.Message
					, "Error"
					, MessageBoxButtons.OK
					, MessageBoxIcon.Hand);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
	}
}
