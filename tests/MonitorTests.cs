/*
 * Drives the console's alarm, event, monitoring, statistics and call-history forms against the
 * local directory, database and log files. Login builds a node from settings files found by
 * walking up from the test folder. Tests either feed a form data directly, through private
 * handlers called by reflection, or through files and database rows they create. They then read
 * the form's private lists or tables. Shared static settings such as the event log folder are
 * swapped and restored, and everything created is deleted afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using weltedex.comm;
using weltedex.share;
using weltedex.ui.alarm;
using weltedex.ui.events;
using weltedex.ui.monitoring;
using weltedex.ui.statistics.call;
using weltedex.ui.tools;
using SystemMonitoringFrm = weltedex.ui.monitoring.SystemMonitoringFrm;

// The console's alarm, event, monitoring, statistics and call-history screens against the local
// servers of scripts/servers.sh (slapd, PostgreSQL, stubs/pbxd), under Xvfb.
public class MonitorTests
{
	const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;

	static string Setting(string sFile, string sXPath)
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", sFile))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", sFile));
		return oDoc.SelectSingleNode(sXPath).InnerText;
	}

	static MenuNode Login()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		DServer oDs = new DServer();
		oDs.Host = Setting("ldap-servers.xml", "/smm/ldap-server/ip");
		oDs.Port = int.Parse(Setting("ldap-servers.xml", "/smm/ldap-server/port"));
		oDs.UserId = Setting("ldap-servers.xml", "/smm/ldap-server/username");
		oDs.Password = Setting("ldap-servers.xml", "/smm/ldap-server/password");
		oDs.Connect();
		// ConnectInfo's host is set to the directory host; the monitoring tab name is built from
		// that host.
		oDs.CM = new ConnectInfo();
		oDs.CM.Host = oDs.Host;
		MenuNode oNode = new MenuNode("PBX (" + oDs.Host + ")");
		oNode.DS = oDs;
		return oNode;
	}

	// a device's SSCP alarm notification (1701), as the providers hand it to the list
	static void Alarm(CurrentAlarmListFrm oFrm, string sLevel, string sModule, string sSub)
	{
		XmlDocument oDoc = new XmlDocument();
		oDoc.LoadXml("<Notify><Alarm t='1797170000' mi='" + sModule + "' si='" + sSub + "' l='" + sLevel + "' d='Alarm : test' /></Notify>");
		typeof(CurrentAlarmListFrm).GetMethod("OnSscpReceived", F).Invoke(oFrm, new object[] { 1701, 2, 0u, null,
			new weltedex.sscp.manager.AlarmResult("Alarm", oDoc.DocumentElement), "127.0.0.1" });
	}

	// the list's level is its most severe alarm; a recovery alarm (disk rising, 3:3) clears the disk fault (3:2)
	[Fact]
	public void AlarmListKeepsTheMostSevereLevelAndClearsARecoveredFault()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		oDs.SscpConnector = new weltedex.session.SscpServerConnector(oNode);
		try
		{
			CurrentAlarmListFrm oFrm = new CurrentAlarmListFrm(oNode);
			Alarm(oFrm, "5", "4", "1");
			// The sent l values map to list levels, so l=5 reads back as 3 and l=1 as 1. The lower
			// number wins as more severe: after the l=1 alarm the level drops to 1.
			Assert.Equal(3, oFrm.getCurrentAlarmLevel());
			Alarm(oFrm, "1", "3", "2");
			Assert.Equal(1, oFrm.getCurrentAlarmLevel());
			// The 3:3 alarm removes the 3:2 fault, so the level returns to 3. The table keeps two
			// rows, where three alarms had been sent.
			Alarm(oFrm, "6", "3", "3");
			Assert.Equal(3, oFrm.getCurrentAlarmLevel());
			Assert.Equal(2, ((XPTable.Models.Table)typeof(CurrentAlarmListFrm).GetField("lvAlarm", F).GetValue(oFrm)).TableModel.Rows.Count);
		}
		finally
		{
			oDs.SscpConnector.Dispose();
			oDs.Disconnect();
		}
	}

	// the event monitor's saved log (one record per "\"): fault history lists the records at or above the fault level
	[Fact]
	public void FaultHistoryListsTheSavedFaults()
	{
		MenuNode oNode = Login();
		string sOld = Common.EVENT_LOG_FOLDER;
		// The form reads logs from Common.EVENT_LOG_FOLDER, so it points at a fresh temp folder
		// and is restored in finally.
		Common.EVENT_LOG_FOLDER = Path.Combine(Path.GetTempPath(), "evlog" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Common.EVENT_LOG_FOLDER);
		try
		{
			DateTime t = DateTime.Now.AddMinutes(-1);
			string sLog = "";
			foreach (string sPri in new string[] { "131", "134", "130" })
				sLog += "\\" + t.ToString("yyyy-MM-dd HH:mm:ss") + " pbx <" + sPri + ">" + t.ToString("MMM dd HH:mm:ss") + " pbx 1 1797170000 1 apcm 1.0 sys 1 1 0 <0> <0> xx event " + sPri + "\r\n";
			File.WriteAllText(Path.Combine(Common.EVENT_LOG_FOLDER, t.ToString("yyyy-MM-dd") + "_1.log"), sLog);
			// With the fault level at 131, records 131 and 130 are listed and 134 is left out.
			// They appear in file order, as Error, then Critical.
			Common.FAULT_LEVEL = 131;
			ListView lvFault = (ListView)typeof(FaultHistoryFrm).GetField("lvFault", F).GetValue(new FaultHistoryFrm(oNode));
			Assert.Equal(2, lvFault.Items.Count);
			Assert.Equal("Error", lvFault.Items[0].SubItems[2].Text);
			Assert.Equal("Critical", lvFault.Items[1].SubItems[2].Text);
		}
		finally
		{
			Directory.Delete(Common.EVENT_LOG_FOLDER, true);
			Common.EVENT_LOG_FOLDER = sOld;
			((DServer)oNode.DS).Disconnect();
		}
	}

	// old-log deletion: a log whose day lies more than the interval back goes, a newer one stays
	[Fact]
	public void LogDeletionRemovesLogsOlderThanTheInterval()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		string sOld = Common.EVENT_LOG_FOLDER, sDir = Path.Combine(Path.GetTempPath(), "evdel" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sDir);
		string sOldLog = Path.Combine(sDir, DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd") + "_1.log");
		string sNewLog = Path.Combine(sDir, DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "_1.log");
		File.WriteAllText(sOldLog, "x");
		File.WriteAllText(sNewLog, "x");
		Common.EVENT_LOG_FOLDER = sDir;
		Common.LOG_DELETE_DAYS_INTERVAL = 3;
		// Constructing LogDeleteProc starts the deletion. The test polls up to 50 times, 100 ms
		// apart, for the five-day-old log to vanish, since the deletion may finish after the
		// constructor returns.
		new LogDeleteProc();
		for (int i = 0; i < 50 && File.Exists(sOldLog); i++) Thread.Sleep(100);
		// The folder is restored before the asserts so a failure does not leave it changed.
		Common.EVENT_LOG_FOLDER = sOld;
		Assert.False(File.Exists(sOldLog));
		Assert.True(File.Exists(sNewLog));
		Directory.Delete(sDir, true);
	}

	// the call-manager category opens one tab per call manager of the directory host
	[Fact]
	public void CallManagerMonitoringOpensATabForTheCallManager()
	{
		MenuNode oNode = Login();
		SystemMonitoringFrm oFrm = new SystemMonitoringFrm(oNode, MonitoringCategory.mcCallManager);
		try
		{
			System.Collections.Generic.List<string> oTabs = new System.Collections.Generic.List<string>();
			foreach (TabPage oTab in ((TabControl)typeof(SystemMonitoringFrm).GetField("tcSystem", F).GetValue(oFrm)).TabPages)
				oTabs.Add(oTab.Text);
			// The tab name is the call manager's name with the directory host in brackets.
			Assert.Contains("pbx (127.0.0.1)", oTabs);
		}
		finally
		{
			oFrm.Dispose();
			((DServer)oNode.DS).Disconnect();
		}
	}

	// Statistics > Call Usage: the button's load (worker thread under a modal progress dialog) sums the hour's calls
	[Fact]
	public void CallUsageStatisticsSumsTheHoursCalls()
	{
		const string NODE = "v6-usage-test";
		Common.DM = new weltedex.db.DBManager(Setting("cdr/cdr.xml", "/cdr-connection-info/database/@host"), int.Parse(Setting("cdr/cdr.xml", "/cdr-connection-info/database/@port")),
			Setting("cdr/cdr.xml", "/cdr-connection-info/database/@user"), Setting("cdr/cdr.xml", "/cdr-connection-info/database/@pwd"), "CDR");
		// Rows for this node are cleared before the insert so a failed earlier run cannot change
		// the sums.
		Common.DM.ExecuteNonQuery("DELETE FROM \"T_Call_Info\" WHERE node_ip='" + NODE + "'");
		// The two 09:xx calls, of 30 and 45, fall in hour 9 and the 11:00 call of 60 in hour 11;
		// hour 10 has none.
		foreach (string sCall in new string[] { "1,'2020-03-02 09:10:00',30", "2,'2020-03-02 09:50:00',45", "3,'2020-03-02 11:00:00',60" })
			Common.DM.ExecuteNonQuery("INSERT INTO \"T_Call_Info\" (call_id, call_datetime, call_duration, call_year, call_month, call_day, node_ip) VALUES (" + sCall + ",2020,3,2,'" + NODE + "')");
		string s9 = null, s11 = null;
		Exception oError = null;
		// The form runs on its own STA thread because its load raises a modal progress dialog. Any
		// exception is kept in oError and asserted afterwards.
		Thread t = new Thread(delegate ()
		{
			try
			{
				MenuNode oNode = new MenuNode("PBX (" + NODE + ")");
				DServer oDs = new DServer();
				oDs.CM = new ConnectInfo();
				oDs.CM.Host = NODE;
				oNode.DS = oDs;
				CallUsageStatisticsFrm oFrm = new CallUsageStatisticsFrm(null, oNode);
				IntPtr h = oFrm.Handle;
				oFrm.LoadStatistics(new DateTime(2020, 3, 2));
				XPTable.Models.Table oTable = (XPTable.Models.Table)typeof(CallUsageStatisticsFrm).GetField("tStatistics", F).GetValue(oFrm);
				s9 = oTable.TableModel.Rows[9].Cells[1].Text;
				s11 = oTable.TableModel.Rows[11].Cells[1].Text;
			}
			catch (Exception e) { oError = e; }
		});
		t.SetApartmentState(ApartmentState.STA);
		// As a background thread, a dialog that never closes cannot keep the test process alive
		// after Join gives up.
		t.IsBackground = true;
		t.Start();
		bool bDone = t.Join(60000);
		// The rows are removed before any assert, so they go even when the test fails.
		Common.DM.ExecuteNonQuery("DELETE FROM \"T_Call_Info\" WHERE node_ip='" + NODE + "'");
		Assert.True(bDone, "the statistics did not load (the progress dialog stayed open)");
		Assert.Null(oError);
		// Table rows are indexed by hour: row 9 sums 30 and 45 to 75, and row 11 holds 60.
		Assert.Equal("75", s9);
		Assert.Equal("60", s11);
	}

	// Call History from the PC's saved event log: the records of one call make one summary row
	[Fact]
	public void CallHistorySummaryJoinsTheRecordsOfOneCall()
	{
		MenuNode oNode = Login();
		string sFile = Path.Combine(Path.GetTempPath(), DateTime.Now.ToString("yyyy-MM-dd") + "_" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".log");
		try
		{
			long nNow = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
			string sLog = "";
			foreach (string sState in new string[] { "Initiated", "Established", "Disconnected" })
				sLog += "\\" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " pbx <142>Jan 01 00:00:00 pbx 1 " + nNow + " 1 apcm 1.0 clog 1 1 0 <0> <0> xx   7001|Normal call|"
					+ sState + "|Normal|2001|MediaAddress|x|PhoneTerminal|127.0.0.1|u1|x|3001|MediaAddress|x|PhoneTerminal|127.0.0.2|u2|42 |\r\n";
			File.WriteAllText(sFile, sLog);
			CallHistoryFrm oFrm = new CallHistoryFrm(null, oNode);
			// The form reads only the files in m_aLogFiles, so it is pointed at this one temp log.
			typeof(CallHistoryFrm).GetField("m_aLogFiles", F).SetValue(oFrm, new string[] { sFile });
			oFrm.LoadLocalCallHistory();
			ArrayList oSummary = (ArrayList)typeof(CallHistoryFrm).GetMethod("makeSummaryList", F).Invoke(oFrm, null);
			Assert.Equal(1, oSummary.Count);
		}
		finally
		{
			File.Delete(sFile);
			((DServer)oNode.DS).Disconnect();
		}
	}

	// the disk bar of a server's status panel sums partitions given in gigabytes, fractional or whole, with those in megabytes
	[Fact]
	public void ServerStatusDiskBarCountsGigabytePartitions()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		weltedex.ui.alarm.component.ServerStatusPanel oPanel = new weltedex.ui.alarm.component.ServerStatusPanel();
		typeof(weltedex.ui.alarm.component.ServerStatusPanel).GetMethod("parseDiskInfo", F).Invoke(oPanel, new object[] {
			"<disk><partition mounted=\"/\"><total>3.8G</total><used>2.8G</used><avail>1.0G</avail><use%>74%</use%></partition>"
			+ "<partition mounted=\"/dev\"><total>123M</total><used>0</used><avail>123M</avail><use%>0%</use%></partition>"
			+ "<partition mounted=\"/data\"><total>9G</total><used>3.7G</used><avail>5.3G</avail><use%>42%</use%></partition></disk>" });
		object oBar = typeof(weltedex.ui.alarm.component.ServerStatusPanel).GetField("pbDisk", F).GetValue(oPanel);
		// Gigabytes become megabytes at 1024 each, with the fraction dropped: 3.8G is 3891, 9G is
		// 9216, and 123M is added as is.
		Assert.Equal(3891 + 123 + 9216, oBar.GetType().GetProperty("Maximum").GetValue(oBar));
		// Used space is converted the same way: 2.8G is 2867 and 3.7G is 3788, while the 0 adds
		// nothing.
		Assert.Equal(2867 + 3788, oBar.GetType().GetProperty("Value").GetValue(oBar));
	}
}
