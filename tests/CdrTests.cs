using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using Xunit;
using cdr.comm;
using cdr.db;
using cdr.ui.statistics.call;
using weltedex.share;
using XPTable.Models;

// The four cdr.exe reports through each form's own loading code (Execute, as its worker thread
// runs it) against the PostgreSQL of scripts/servers.sh (settings/cdr/cdr.xml), on call records
// inserted here under their own node address; call usage also on SQLite, from the call manager's log.
public class CdrTests : IDisposable
{
	const string NODE = "cdr-test";

	public CdrTests()
	{
		weltedex.debug.DebugView.initDebug();
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "cdr", "cdr.xml"))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", "cdr", "cdr.xml"));
		XmlElement oDb = (XmlElement)oDoc.SelectSingleNode("/cdr-connection-info/database");
		Common.DBt = DatabaseType.dtPostgres;
		Common.DM = new DBManager(oDb.GetAttribute("host"), int.Parse(oDb.GetAttribute("port")), oDb.GetAttribute("user"), oDb.GetAttribute("pwd"), "CDR");
		Common.DM.ExecuteNonQuery("DELETE FROM \"T_Call_Info\" WHERE node_ip='" + NODE + "'");
		// id, time, duration, cause (900 normal, 203 busy, 214 no answer, 102 cancelled), locations and terminals from/to
		string[] aCalls = { "1,2020-02-10 09:10:00,60,900,1,2,11,12", "2,2020-02-10 09:40:00,30,900,1,2,11,13",
			"3,2020-02-10 10:05:00,0,203,2,1,12,11", "4,2020-02-10 10:30:00,0,214,1,2,13,12", "5,2020-02-10 14:00:00,120,900,2,2,12,13",
			"6,2020-02-05 11:00:00,45,900,1,1,11,12", "7,2020-02-05 11:30:00,0,102,1,2,11,13" };
		foreach (string sCall in aCalls)
		{
			string[] a = sCall.Split(',');
			DateTime t = DateTime.Parse(a[1]);
			Common.DM.ExecuteNonQuery("INSERT INTO \"T_Call_Info\" (call_id, call_datetime, call_year, call_month, call_day, call_duration, call_state_cause, node_ip, calling_loc_id, called_loc_id, calling_terminal_id, called_terminal_id) VALUES ("
				+ a[0] + ",'" + a[1] + "'," + t.Year + "," + t.Month + "," + t.Day + "," + a[2] + "," + a[3] + ",'" + NODE + "'," + a[4] + "," + a[5] + "," + a[6] + "," + a[7] + ")");
		}
	}

	public void Dispose()
	{
		Common.DM.ExecuteNonQuery("DELETE FROM \"T_Call_Info\" WHERE node_ip='" + NODE + "'");
		Common.DM.Dispose();
		Common.DM = null;
	}

	static MenuNode Node()
	{
		weltedex.comm.DServer oDs = new weltedex.comm.DServer();
		oDs.CM = new weltedex.comm.ConnectInfo();
		oDs.CM.Host = NODE;
		oDs.Host = NODE;
		MenuNode oNode = new MenuNode("CDR (127.0.0.1)");
		oNode.DS = oDs;
		return oNode;
	}

	static object Field(object o, string sName)
	{
		return o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	// loads the form's day (daily) or month (monthly) the way its worker thread does
	static void Load(object oForm, DateTime oDay, bool bMonthly)
	{
		((System.Windows.Forms.ComboBox)Field(oForm, "cbMode")).SelectedIndex = bMonthly ? 1 : 0;
		oForm.GetType().GetField("oDateTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(oForm, oDay);
		oForm.GetType().GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, null);
	}

	static string Cell(object oForm, string sTable, int nRow, int nCell)
	{
		return ((Table)Field(oForm, sTable)).TableModel.Rows[nRow].Cells[nCell].Text;
	}

	[Fact]
	public void CallUsageSumsTheDurationPerHourOfCallsIntoALocation()
	{
		CallUsageStatisticsFrm oForm = new CallUsageStatisticsFrm(Node(), CallDirection.cdInbound, "Seoul", "2");
		Load(oForm, new DateTime(2020, 2, 10), false);
		Assert.Equal("90", Cell(oForm, "tStatistics", 9, 1));
		Assert.Equal("120", Cell(oForm, "tStatistics", 14, 1));
		Assert.Equal("210", Cell(oForm, "tTotal", 0, 1));
	}

	[Fact]
	public void CallUsageMonthlyPutsEachDayOnItsRow()
	{
		CallUsageStatisticsFrm oForm = new CallUsageStatisticsFrm(Node());
		Load(oForm, new DateTime(2020, 2, 10), true);
		Assert.Equal("45", Cell(oForm, "tStatistics", 4, 1));
		Assert.Equal("210", Cell(oForm, "tStatistics", 9, 1));
		Assert.Equal("255", Cell(oForm, "tTotal", 0, 1));
	}

	[Fact]
	public void NumberOfCallCountsCompleteAndIncompleteCallsFromADevice()
	{
		NumberOfCallStatisticsFrm oForm = new NumberOfCallStatisticsFrm(Node(), CallDirection.cdOutbound, "Phone12", new ArrayList { "12" });
		Load(oForm, new DateTime(2020, 2, 10), false);
		Assert.Equal("1", Cell(oForm, "tStatistics", 10, 3));
		Assert.Equal(new[] { "2", "1", "1" }, new[] { Cell(oForm, "tTotal", 0, 1), Cell(oForm, "tTotal", 0, 2), Cell(oForm, "tTotal", 0, 3) });
	}

	[Fact]
	public void InCompletionCallSplitsIncompleteCallsByCause()
	{
		InCompletionCallStatisticsFrm oForm = new InCompletionCallStatisticsFrm(Node());
		Load(oForm, new DateTime(2020, 2, 10), false);
		// hour 10: one busy, one no answer
		Assert.Equal(new[] { "2", "1", "1" }, new[] { Cell(oForm, "tStatistics", 10, 1), Cell(oForm, "tStatistics", 10, 2), Cell(oForm, "tStatistics", 10, 3) });
	}

	// a load from the window (LoadStatistics, as the Statistics button) queries on its worker thread and leaves the
	// window's cursor, table and labels to the window's thread; the totals are the day's
	[Fact]
	public void StatisticsLoadChangesTheWindowOnItsThread()
	{
		System.Threading.Thread oWindowThread = System.Threading.Thread.CurrentThread;
		ArrayList oOffThread = ArrayList.Synchronized(new ArrayList());
		System.Windows.Forms.Form[] aForms = { new CallUsageStatisticsFrm(Node()), new NumberOfCallStatisticsFrm(Node()), new InCompletionCallStatisticsFrm(Node()) };
		foreach (System.Windows.Forms.Form oForm in aForms)
		{
			IntPtr hWindow = oForm.Handle;
			string sName = oForm.GetType().Name;
			oForm.CursorChanged += delegate { if (System.Threading.Thread.CurrentThread != oWindowThread) oOffThread.Add(sName + " cursor"); };
			((System.Windows.Forms.Control)Field(oForm, "lbDateTime")).TextChanged += delegate { if (System.Threading.Thread.CurrentThread != oWindowThread) oOffThread.Add(sName + " date"); };
			oForm.GetType().GetMethod("LoadStatistics").Invoke(oForm, new object[] { new DateTime(2020, 2, 10) });
		}
		try
		{
			// call usage 60+30+120 seconds, number of calls 5, incomplete calls 2 (busy, no answer)
			Assert.Equal(new[] { "210", "5", "2" }, new[] { Cell(aForms[0], "tTotal", 0, 1), Cell(aForms[1], "tTotal", 0, 1), Cell(aForms[2], "tTotal", 0, 1) });
			Assert.Empty(oOffThread.ToArray());
		}
		finally
		{
			foreach (System.Windows.Forms.Form oForm in aForms) oForm.Dispose();
		}
	}

	[Fact]
	public void RankingOrdersCallingDevicesOfTheMonthByNumberOfCalls()
	{
		RankingStatisticsFrm oForm = new RankingStatisticsFrm(Node());
		((System.Windows.Forms.RadioButton)Field(oForm, "rbDevice")).Checked = true;
		((System.Windows.Forms.RadioButton)Field(oForm, "rbOutbound")).Checked = true;
		Load(oForm, new DateTime(2020, 2, 10), true);
		// terminal 11: calls 1, 2, 6 complete and 7 cancelled; 12: 3 busy and 5; 13: 4
		Assert.Equal(new[] { "1", "11", "4", "3", "1", "135" }, Row(oForm, 0));
		Assert.Equal(new[] { "2", "12", "2", "1", "1", "120" }, Row(oForm, 1));
		Assert.Equal(new[] { "3", "13", "1", "0", "1", "0" }, Row(oForm, 2));
	}

	[Fact]
	public void CallUsageOnSQLiteLoadsTheDaysLogFromTheCallManagersCdrFolder()
	{
		Assert.Equal("60", UsageOnSQLite(new DateTime(2020, 3, 11), "call_id=1&call_datetime=2020-03-11 09:10:00&call_duration=60&call_state_cause=900"));
	}

	[Fact]
	public void CallUsageOnSQLiteLoadsALogLineThatRepeatsAKey()
	{
		Assert.Equal("60", UsageOnSQLite(new DateTime(2020, 3, 12), "call_id=1&call_datetime=2020-03-12 09:10:00&call_duration=60&call_duration=60&call_state_cause=900"));
	}

	// on SQLite with the call manager's FTP port closed, each load ends (update-ended signalled) with the refused
	// connection in its error box instead of throwing
	[Fact]
	public void StatisticsLoadOnSQLiteShowsAnUnreachableFtpServer()
	{
		System.Net.Sockets.TcpListener oClosed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		oClosed.Start();
		MenuNode oNode = Connected();
		weltedex.comm.ConnectInfo oCm = ((weltedex.comm.DServer)oNode.DS).CM;
		oCm.Host = "localhost";	// no call manager of the directory, so the node's own FTP port is used
		oCm.FtpCtrlPort = ((System.Net.IPEndPoint)oClosed.LocalEndpoint).Port;
		oClosed.Stop();
		Common.DBt = DatabaseType.dtSQLite;
		Common.CDR_FOLDER = Common.CDR_TMP_FOLDER = Path.Combine(Path.GetTempPath(), "cdr" + Guid.NewGuid().ToString("N"));
		Common.CDR = new CdrManager();
		ArrayList oShown = new ArrayList();
		System.Windows.Forms.Timer oOk = new System.Windows.Forms.Timer();
		oOk.Interval = 100;
		oOk.Tick += delegate { foreach (System.Windows.Forms.Form f in new ArrayList(System.Windows.Forms.Application.OpenForms)) if (f.Modal) { oShown.Add(Field(f, "msgbox_text")); f.Close(); } };
		oOk.Start();
		try
		{
			foreach (System.Windows.Forms.Form oForm in new System.Windows.Forms.Form[] { new CallUsageStatisticsFrm(oNode), new NumberOfCallStatisticsFrm(oNode), new InCompletionCallStatisticsFrm(oNode) })
			{
				bool bEnded = false;
				oForm.GetType().GetEvent("m_oUpdateEnded", BindingFlags.NonPublic | BindingFlags.Instance).GetAddMethod(true).Invoke(oForm, new object[] { (OnUpdateEnded)delegate { bEnded = true; } });
				Load(oForm, new DateTime(2020, 3, 13), false);
				Assert.True(bEnded, oForm.GetType().Name);
			}
		}
		finally
		{
			oOk.Stop();
			Common.DBt = DatabaseType.dtPostgres;
		}
		Assert.Equal(3, oShown.Count);
		foreach (string sShown in oShown) Assert.Contains("refused", sShown);
	}

	// the call usage of a day whose log holds one line
	static string UsageOnSQLite(DateTime oDay, string sLine)
	{
		// the call manager's log of the day where the device keeps it, /hd/cdr on its FTP (the seed's PBX device)
		string sLog = Path.Combine(Path.GetTempPath(), "cdr-" + oDay.ToString("yyyyMMdd") + ".log");
		File.WriteAllText(sLog, sLine + "\n");
		FtpClient ftp = new FtpClient("127.0.0.1", "pbxadmin", "router", 30, 2121);
		ftp.ChangeDir("/hd/cdr");
		ftp.Upload(sLog);
		ftp.Close();
		// as cdr.exe starts with <database type="sqlite"/>: its own store, and the node of the directory it logged in to
		Common.DBt = DatabaseType.dtSQLite;
		Common.CDR_FOLDER = Common.CDR_TMP_FOLDER = Path.Combine(Path.GetTempPath(), "cdr" + Guid.NewGuid().ToString("N"));
		Common.CDR = new CdrManager();
		CallUsageStatisticsFrm oForm = new CallUsageStatisticsFrm(Connected());
		try { Load(oForm, oDay, false); }
		finally { Common.DBt = DatabaseType.dtPostgres; }
		return Cell(oForm, "tStatistics", 9, 1);
	}

	// the node of the directory cdr.exe logged in to
	static MenuNode Connected()
	{
		MenuNode oNode = Node();
		weltedex.comm.DServer oDs = (weltedex.comm.DServer)oNode.DS;
		oDs.CM.Host = oDs.Host = "127.0.0.1";
		oDs.Port = 3389;
		oDs.UserId = "Manager";
		oDs.Password = "secret";
		oDs.Connect();
		return oNode;
	}

	// Select Device lists a phone and a trunk gateway as the console makes them: the phone's terminal under ou=terminal,
	// found through its device (model 7), the gateway's under ou=trunk, found through its owner (model 99), each owned by
	// its device; picking one gives its terminal's tag to the report
	[Theory]
	[InlineData("ph", "ou=terminal", "11", "7", "cn=General IP Phone,ou=device_model,ou=common,dc=minetor,dc=com")]
	[InlineData("gw", "ou=trunk", "1", "99", "cn=Trunk,ou=devices,dc=minetor,dc=com")]
	public void DeviceSelectPicksATerminalOfAPhoneOrATrunkGateway(string sPrefix, string sFolder, string sTerminalT, string sModelT, string sModel)
	{
		MenuNode oNode = Connected();
		weltedex.ldap.CManager oLdap = ((weltedex.comm.DServer)oNode.DS).Ldap;
		string sTag = (900000 + new Random().Next(99999)).ToString(), sName = sPrefix + sTag, sPath = sFolder + "," + Common.PATH_TERMINALS;
		string sTerminal = "cmatTag=" + sTag + "," + sPath, sDevice = "apatTag=" + sTag + "," + Common.PATH_DEVICES;
		oLdap.createCommonEntry(sPath, "cmatTag", sTag, "cmocTerminal", ExcelTests.Attributes("cmatTerminalT", sTerminalT, "cmatOwnerName", sName, "cmatOwner", sDevice));
		oLdap.createCommonEntry(Common.PATH_DEVICES, "apatTag", sTag, new string[] { "apocDevice", "cmocDevice" }, ExcelTests.Attributes("cn", sName, "apatModelT", sModelT,
			"apatModel", sModel, "cmatTerminalRef", sTerminal));
		weltedex.share.control.CTextBox tbName = new weltedex.share.control.CTextBox();
		ArrayList oTerminalId = new ArrayList();
		cdr.ui.statistics.call.prop.DeviceSelectFrm oFrm = new cdr.ui.statistics.call.prop.DeviceSelectFrm(ref tbName, ref oTerminalId, oNode);
		Table tDevice = (Table)Field(oFrm, "tDevice");
		bool bListed = false;
		try
		{
			oFrm.GetType().GetMethod("btnSearch_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oFrm, new object[] { null, EventArgs.Empty });
			foreach (Row oRow in tDevice.TableModel.Rows)
				if (oRow.Cells[0].Text == sName)
				{
					tDevice.TableModel.Selections.SelectCell(oRow.Index, 0);
					bListed = true;
				}
			if (bListed) oFrm.GetType().GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		}
		finally
		{
			oLdap.deleteEntry(sDevice);
			oLdap.deleteEntry(sTerminal);
		}
		Assert.True(bListed, sName + " is not listed");
		Assert.Equal(sName, tbName.Text);
		Assert.Equal(new object[] { sTag }, oTerminalId.ToArray());
	}

	static string[] Row(object oForm, int nRow)
	{
		string[] a = new string[6];
		for (int i = 0; i < a.Length; i++) a[i] = Cell(oForm, "tStatistics", nRow, i);
		return a;
	}
}
