using System;
using System.Collections;
using System.Data.SQLite;
using System.IO;
using System.Text;
using cdr.comm;
using weltedex.share;
using static weltedex.debug.DebugView;
using DServer = weltedex.comm.DServer;
using ConnectInfo = weltedex.comm.ConnectInfo;
using LoadingProgressDlg = weltedex.ui.statistics.LoadingProgressDlg;

namespace cdr.db
{
	/// <summary>
	/// Call records kept in a local SQLite file (Common.CDR_FOLDER/cdr.db, table T_Call_Info with
	/// the columns of the PostgreSQL table). The call manager writes one log per day,
	/// /hd/cdr/cdr-yyyyMMdd.log, one call per line as "column=value&amp;column=value..." with the
	/// table's column names (call_datetime as "yyyy-MM-dd HH:mm:ss"); downloadCdrFiles fetches the
	/// logs over FTP into Common.CDR_TMP_FOLDER and insertCDR loads them, one day replacing the
	/// rows it had before. node_ip is the host the logs came from.
	/// </summary>
	public class CdrManager
	{
		private const string CDR_REMOTE_FOLDER = "/hd/cdr";

		/// <summary>
		/// Columns a log line may set; call_year, call_month, call_day and node_ip are filled here.
		/// </summary>
		private static readonly string[] LOG_COLUMNS = { "call_id", "call_type", "call_state", "call_datetime", "call_duration",
			"call_state_cause", "calling_party_num", "calling_ip", "calling_party_user", "calling_terminal_id", "calling_loc_id",
			"called_party_num", "called_ip", "called_party_user", "called_terminal_id", "called_loc_id", "disconnect_time" };

		private SQLiteConnection m_oConnection;
		private string m_sNodeIp = "";
		private LoadingProgressDlg m_oProgress = null;

		public CdrManager()
		{
			if (!Directory.Exists(Common.CDR_FOLDER))
			{
				Directory.CreateDirectory(Common.CDR_FOLDER);
			}
			m_oConnection = new SQLiteConnection("Data Source=" + Path.Combine(Common.CDR_FOLDER, "cdr.db") + ";Version=3;");
			m_oConnection.Open();

			SQLiteCommand oCommand = new SQLiteCommand("CREATE TABLE IF NOT EXISTS T_Call_Info (call_id integer, call_type integer, call_state integer, " +
				"call_datetime text, call_year integer, call_month integer, call_day integer, call_duration integer, call_state_cause integer, " +
				"node_ip text, calling_loc_id integer, called_loc_id integer, calling_terminal_id integer, called_terminal_id integer, " +
				"calling_party_num text, calling_ip text, calling_party_user text, called_party_num text, called_ip text, called_party_user text, " +
				"disconnect_time text)", m_oConnection);
			oCommand.ExecuteNonQuery();
			oCommand.Dispose();
		}

		/// <summary>
		/// Query connection, like DBManager.Connection.
		/// </summary>
		public SQLiteConnection Connection
		{
			get { return m_oConnection; }
		}

		/// <summary>
		/// Logs the statistics forms ask for: the call manager is the node's own (DS.CM.Host); its
		/// FTP port and login come from its device entry in the directory (Common.getDefCmConnectInfos),
		/// else from DS.CM. Returns the local paths of the files that were downloaded; a day the
		/// call manager has no log for is skipped.
		/// </summary>
		public ArrayList downloadCdrFiles(string[] sFileNames, MenuNode oServerNode)
		{
			ConnectInfo oCm = ((DServer)oServerNode.DS).CM;
			ConnectInfo[] aCm = Common.getDefCmConnectInfos(oServerNode);
			for (int i = 0; i < aCm.Length; i++)
			{
				if (aCm[i].Host.CompareTo(oCm.Host) == 0)
				{
					oCm = aCm[i];
				}
			}

			ArrayList oFiles = new ArrayList();
			weltedex.share.FtpClient ftp = null;
			try
			{
				ftp = new weltedex.share.FtpClient(oCm.Host, oCm.FtpId, oCm.FtpPassword, 30, oCm.FtpCtrlPort);
				ftp.Passive = oCm.Passive;
				ftp.ChangeDir(CDR_REMOTE_FOLDER);
				if (!Directory.Exists(Common.CDR_TMP_FOLDER))
				{
					Directory.CreateDirectory(Common.CDR_TMP_FOLDER);
				}
				m_sNodeIp = oCm.Host;

				for (int i = 0; i < sFileNames.Length; i++)
				{
					string sLocalFile = Path.Combine(Common.CDR_TMP_FOLDER, sFileNames[i]);
					try
					{
						ftp.Download(sFileNames[i], sLocalFile);
						oFiles.Add(sLocalFile);
					}
					catch (Exception e)
					{
						Debug.println("[cdr] " + sFileNames[i] + " : " + e.Message);
					}
				}
			}
			finally
			{
				if (ftp != null)
				{
					ftp.Close();
				}
			}
			return oFiles;
		}

		/// <summary>
		/// The call history's form: binds to the directory at sHost:sPort as sUserId to find the
		/// call manager, then downloads as above.
		/// </summary>
		public ArrayList downloadCdrFiles(string[] sFileNames, string sHost, string sPort, string sUserId, string sPassword)
		{
			MenuNode oServerNode = new MenuNode("CDR (" + sHost + ")");
			DServer oDs = new DServer();
			oDs.CM = new ConnectInfo();
			oDs.CM.Host = sHost;
			oDs.Host = sHost;
			oDs.Port = int.Parse(sPort);
			oDs.UserId = sUserId;
			oDs.Password = sPassword;
			oDs.Connect();
			oServerNode.DS = oDs;
			try
			{
				return downloadCdrFiles(sFileNames, oServerNode);
			}
			finally
			{
				oDs.Disconnect();
			}
		}

		/// <summary>
		/// Loads downloaded logs (cdr-yyyyMMdd.log): each file's day is deleted for the node and
		/// its lines inserted, in one transaction per file. Lines without call_datetime are skipped.
		/// </summary>
		public void insertCDR(ArrayList oFiles)
		{
			for (int i = 0; i < oFiles.Count; i++)
			{
				string sFile = oFiles[i].ToString();
				DateTime oDay = DateTime.ParseExact(Path.GetFileNameWithoutExtension(sFile).Substring(4), "yyyyMMdd", null);

				SQLiteTransaction oTransaction = m_oConnection.BeginTransaction();
				try
				{
					SQLiteCommand oDelete = new SQLiteCommand("DELETE FROM T_Call_Info WHERE node_ip=@node_ip AND call_year=@year AND call_month=@month AND call_day=@day", m_oConnection, oTransaction);
					oDelete.Parameters.AddWithValue("@node_ip", m_sNodeIp);
					oDelete.Parameters.AddWithValue("@year", oDay.Year);
					oDelete.Parameters.AddWithValue("@month", oDay.Month);
					oDelete.Parameters.AddWithValue("@day", oDay.Day);
					oDelete.ExecuteNonQuery();

					string[] sLines = File.ReadAllLines(sFile, Encoding.UTF8);
					for (int j = 0; j < sLines.Length; j++)
					{
						CAttributeToken oCall = new CAttributeToken(sLines[j].Trim());
						if (!oCall.Name.ContainsKey("call_datetime"))
						{
							continue;
						}
						DateTime oTime = DateTime.ParseExact(oCall.Name["call_datetime"].ToString(), "yyyy-MM-dd HH:mm:ss", null);

						SQLiteCommand oInsert = new SQLiteCommand(m_oConnection);
						oInsert.Transaction = oTransaction;
						StringBuilder sbColumns = new StringBuilder("node_ip, call_year, call_month, call_day");
						StringBuilder sbValues = new StringBuilder("@node_ip, @call_year, @call_month, @call_day");
						oInsert.Parameters.AddWithValue("@node_ip", m_sNodeIp);
						oInsert.Parameters.AddWithValue("@call_year", oTime.Year);
						oInsert.Parameters.AddWithValue("@call_month", oTime.Month);
						oInsert.Parameters.AddWithValue("@call_day", oTime.Day);
						for (int k = 0; k < LOG_COLUMNS.Length; k++)
						{
							if (oCall.Name.ContainsKey(LOG_COLUMNS[k]))
							{
								sbColumns.Append(", ").Append(LOG_COLUMNS[k]);
								sbValues.Append(", @").Append(LOG_COLUMNS[k]);
								oInsert.Parameters.AddWithValue("@" + LOG_COLUMNS[k], oCall.Name[LOG_COLUMNS[k]].ToString());
							}
						}
						oInsert.CommandText = "INSERT INTO T_Call_Info (" + sbColumns.ToString() + ") VALUES (" + sbValues.ToString() + ")";
						oInsert.ExecuteNonQuery();
						oInsert.Dispose();
					}
					oTransaction.Commit();
				}
				catch (Exception e)
				{
					oTransaction.Rollback();
					Debug.println("[cdr] insertCDR " + sFile + " : " + e.ToString());
					throw;
				}
			}
		}

		/// <summary>
		/// The caller closes the reader.
		/// </summary>
		public SQLiteDataReader ExecuteReader(string sQuery)
		{
			SQLiteCommand oCommand = new SQLiteCommand(sQuery, m_oConnection);
			return oCommand.ExecuteReader();
		}

		public LoadingProgressDlg getProgrssDlg()
		{
			if (m_oProgress == null)
			{
				m_oProgress = new LoadingProgressDlg();
			}
			return m_oProgress;
		}

		public void Dispose()
		{
			if (m_oProgress != null)
			{
				m_oProgress.Close();
			}
			if (m_oConnection != null)
			{
				m_oConnection.Close();
				m_oConnection.Dispose();
			}
		}
	}
}
