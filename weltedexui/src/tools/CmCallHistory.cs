/*
 * Fetches call detail records for a date range on a background thread and shows them grouped by
 * date in the parent CallHistoryFrm's tree list. search starts Execute, which shows a progress
 * dialog. When the range has changed, Execute downloads one daily cdr log file per day from the
 * server and inserts the records into the CdrManager's local database. It then queries that SQLite
 * database using the range, filter and limit taken from the parent form, and builds one bold
 * parent row per date with that day's calls beneath it. Work that touches form windows is passed
 * to the UI thread through Invoke or BeginInvoke.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using cdr.db;
using static weltedex.debug.DebugView;

namespace weltedex.ui.tools
{
	public class CSummaryInfo
	{
		public int nId;
		public string sInitTime;
		public string sEstablishTime;
		public string sDisconnectTime;
		public int nDuration;
		public string sCallingNum = "";
		public string sCalledNum = "";
		public string sDate = string.Empty;
		public object tag;
		public int nCompletion;
		public int nInternal;
		public bool bIsConfig;
	}

	//-----------------------------------------
	// Remote CdrMonitor에서 제공하는 Call History을 CallHistoryFrm에 보여준다.
	//-----------------------------------------
	public class RemoteCMCallLogFinder : IDisposable
	{
		/// <summary>
		/// Parameterless delegate used to run createDlg, hideDlg and loadLocalDBCallHistory on the
		/// parent form's thread.
		/// </summary>
		private delegate void InvokeHandler();
		private CallHistoryFrm	m_oParent = null;
		private CdrManager		m_oMgr = null;
		private Thread			m_oProcess = null;
		/// <summary>
		/// Maps the first ten characters of call_datetime to that day's group row, so each day gets
		/// exactly one parent row. It is cleared before every reload.
		/// </summary>
		private Hashtable		m_oDateGroupHash = new Hashtable();
		/// <summary>
		/// Set by search and reset in the finally block of loadLocalDBCallHistory. When it is
		/// false, Execute skips the download and only queries the local database.
		/// </summary>
		private bool			m_bDateTimeChanged = false;

		public RemoteCMCallLogFinder(CallHistoryFrm oParent)
		{
			m_oParent = oParent;
			m_oMgr = new CdrManager();
		}

		//-----------------------------------------
		// Remote CM 서버로부터 콜 로그 목록을 가져온다.
		//-----------------------------------------
		public void search(bool bDateTimeChanged)
		{
			m_bDateTimeChanged = bDateTimeChanged;
			// Each call starts a new thread, and the field keeps only the latest one, which is the
			// thread Dispose can abort.
			m_oProcess = new Thread(new ThreadStart(this.Execute));
			m_oProcess.IsBackground = true;
			m_oProcess.Name = "RemoteCM Process";
			m_oProcess.Start();
		}

		/// <summary>
		/// Disposes the CdrManager, aborts the search thread if it is still running, and empties
		/// the date groups.
		/// </summary>
		public void Dispose()
		{
			if(m_oMgr != null)
				m_oMgr.Dispose();
			if(m_oProcess != null && m_oProcess.IsAlive)
				m_oProcess.Abort();			
			m_oDateGroupHash.Clear();	
	
			GC.SuppressFinalize(this);
		}

		private void createDlg()
		{
			m_oMgr.getProgrssDlg().clear();
			m_oMgr.getProgrssDlg().Show(m_oParent);			
		}

		private void hideDlg()
		{
			m_oMgr.getProgrssDlg().Visible = false;
		}

		private void Execute()
		{
			try
			{
				m_oParent.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// createDlg shows a window owned by the parent, so it is run on the form's thread
				// when called from this worker.
				if(m_oParent.InvokeRequired)
					m_oParent.Invoke(new InvokeHandler(createDlg));
				else
					createDlg();	

				if (m_bDateTimeChanged == true) {

					ArrayList			files = new ArrayList();
					DateTime date = m_oParent.StartDateTime;
					// Builds one file name per day from StartDateTime to EndDateTime inclusive;
					// days 1 to 3 give three names ending in 01.log, 02.log and 03.log. The loop
					// stops when the short date strings match, and the final day is added after
					// it.
					while (date.ToShortDateString().CompareTo(m_oParent.EndDateTime.ToShortDateString()) != 0) {
						files.Add("cdr-" + date.ToString("yyyyMMdd") + ".log");
						date = date.AddDays(1);
					}
					files.Add("cdr-" + date.ToString("yyyyMMdd")+ ".log");
				
					Debug.println("servernode -> " + m_oParent.ServerNode.Text);

					// Downloads those files using the server node's host, port and credentials.
					// insertCDR runs only if at least one record came back.
					ArrayList list = m_oMgr.downloadCdrFiles((string[])files.ToArray(typeof(string)),
															((weltedex.comm.DServer)m_oParent.ServerNode.DS).Host, 
															((weltedex.comm.DServer)m_oParent.ServerNode.DS).Port.ToString(), 
															((weltedex.comm.DServer)m_oParent.ServerNode.DS).UserId, 
															((weltedex.comm.DServer)m_oParent.ServerNode.DS).Password);
					
					if (list.Count > 0)
						m_oMgr.insertCDR(list);
				}

				// From the worker thread, this queues the list load with BeginInvoke instead of
				// waiting for it to finish.
				loadInvokeHistory();
				if(m_oMgr.getProgrssDlg() != null) {
					// When the list is still empty, the thread waits one second before hiding the
					// progress dialog.
					if (m_oParent.getListControl().Items.Count == 0)
						System.Threading.Thread.Sleep(1000);
					// on the form's thread, after createDlg above has shown it
					m_oParent.Invoke(new InvokeHandler(hideDlg));
				}

				MessageBox.Show(m_oParent, "Search completed!",
							"Completed", 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Information);
			}
			catch(Exception exp)
			{
				Debug.println("[cdr] RemoteCMCallLogFinder.Execute() : " + exp.ToString());
				MessageBox.Show(m_oParent, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
			finally
			{
				m_oParent.Cursor = Cursors.Default;				
			}
		}

		private void loadInvokeHistory()
		{
			if(m_oParent.InvokeRequired)
				m_oParent.BeginInvoke(new InvokeHandler(this.loadLocalDBCallHistory));
			else
				loadLocalDBCallHistory();
		}

		/// <summary>
		/// remote cm의 경우에 데이터베이스에서 콜 로그 목록을 가져와서 화면에 출력시켜준다.
		/// </summary>
		private void loadLocalDBCallHistory()
		{		
			// Clearing both the group table and the list makes every load a full rebuild.
			m_oDateGroupHash.Clear();
			m_oParent.getListControl().Items.Clear();

			if(m_oMgr.getProgrssDlg() != null) {
				m_oMgr.getProgrssDlg().MainText = "Loading CDR log...";
				m_oMgr.getProgrssDlg().SubText="";
			}

			// Selects rows whose call_datetime lies between the parent's start and end, formatted
			// as yyyy-MM-dd HH:mm:ss. It then appends the parent's filter text and caps the row
			// count with LIMIT.
			System.String sql = "SELECT * FROM t_Call_Info WHERE call_datetime >= '"
									+ m_oParent.StartDateTime.ToString("yyyy-MM-dd HH:mm:ss")
									+ "'  and call_datetime <= '"
									+ m_oParent.EndDateTime.ToString("yyyy-MM-dd HH:mm:ss")
									+ "' "							
									+ m_oParent.getQueryFilterString()
									+ " LIMIT "
									+ m_oParent.getLimitCount().ToString();
				
			Debug.println("[cdr] query -> " + sql);
			Debug.println("[cdr] query start -> " + DateTime.Now.ToString("hh:mm:ss"));
			System.Data.SQLite.SQLiteDataReader reader = null;
			try
			{
				// Twelve subitems follow the call_datetime text of each row, and columns 2 and 3
				// are always left empty.
				string[] subitems = new string[12];
				reader = m_oMgr.ExecuteReader(sql);
				m_oParent.getListControl().BeginUpdate();
				Debug.println("[cdr] query end -> " + DateTime.Now.ToString("hh:mm:ss"));
				while(reader.Read())
				{
					subitems[0] = reader["call_id"].ToString();
					subitems[1] = getCdrCallTypeText(reader["call_type"].ToString());
					subitems[2] = "";
					subitems[3] = "";
					subitems[4] = reader["calling_party_num"].ToString();
					subitems[5] = reader["calling_ip"].ToString();
					subitems[6] = reader["calling_party_user"].ToString();
					subitems[7] = reader["called_party_num"].ToString();
					subitems[8] = reader["called_ip"].ToString();
					subitems[9] = reader["called_party_user"].ToString();
					subitems[10] = reader["call_duration"].ToString();
					subitems[11] = reader["disconnect_time"].ToString();
		
					// Call rows use image index 1, while date group rows use index 0.
					TreeListViewItem item = new TreeListViewItem(reader["call_datetime"].ToString(), 1);
					item.SubItems.AddRange(subitems);

					// The first call of a day creates and registers the bold date row, and later
					// calls of that day are added under it.
					string sDate = reader["call_datetime"].ToString().Substring(0, 10);
					if (m_oDateGroupHash.ContainsKey(sDate)) {
						((TreeListViewItem)m_oDateGroupHash[sDate]).Items.Add(item);
					} else {
						TreeListViewItem dateItem = new TreeListViewItem(sDate, 0);
						dateItem.Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
						m_oDateGroupHash.Add(sDate, dateItem);
						m_oParent.getListControl().Items.Add(dateItem);
						dateItem.Items.Add(item);
					}
				}
				m_oParent.getListControl().ExpandAll();
			}
			catch(Exception exp)
			{
				Debug.println(exp.ToString());
				MessageBox.Show(m_oParent, exp.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
			finally
			{	
				// EndUpdate runs even when the query fails, so the list repaints. The reader is
				// closed only if ExecuteReader returned one.
				m_oParent.getListControl().EndUpdate();
				m_bDateTimeChanged = false;
				if(reader != null)
				{
					reader.Close();
					reader.Dispose();
				}
			}
			Debug.println("[cdr] list update end -> " + DateTime.Now.ToString("hh:mm:ss"));
		}

		private string getCdrCallTypeText(string sType)
		{
			// Maps the call_type text to a label; any value not listed, including an empty one,
			// shows as Unknown.
			switch(sType)
			{
				case "3":
					return "Call Park";
				case "4":
					return "Conference";
				case "5":
					return "Call Forward";
				case "10":
					return "Transfer";
				case "12":
					return "Device";
				case "16":
					return "Pickup";
				case "19":
					return "Redirection";
				default:
					return "Unknown";
			}
		}

					
	}
}
