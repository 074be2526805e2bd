using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.services.conference;
using weltedex.ui.services.conference.prop;
using weltedex.ui.services.ivr.prop;
using weltedex.ui.services.messenger;
using weltedex.ui.services.messenger.prop;
using weltedex.ui.services.recording;
using weltedex.ui.services.recording.prop;

// Jobs C15-C18: the conference, IVR, presence and recording dialogs add their entries the way the console's
// lists open them, against the directory of scripts/servers.sh, under Xvfb.
public class ServicesJobsTests
{
	static MenuNode Login()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", "ldap-servers.xml"));
		DServer oDs = new DServer();
		oDs.Host = oDoc.SelectSingleNode("/smm/ldap-server/ip").InnerText;
		oDs.Port = int.Parse(oDoc.SelectSingleNode("/smm/ldap-server/port").InnerText);
		oDs.UserId = oDoc.SelectSingleNode("/smm/ldap-server/username").InnerText;
		oDs.Password = oDoc.SelectSingleNode("/smm/ldap-server/password").InnerText;
		oDs.Connect();
		Common.USER_LEVEL = UserLevel.ulAdmin;
		MenuNode oNode = new MenuNode("PBX");
		oNode.DS = oDs;
		return oNode;
	}

	static object Field(object o, string sName)
	{
		return o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	// runs a button handler with every message box it raises closed, so that no test waits on one
	static void Click(object o, string sHandler)
	{
		Timer oCloser = new Timer();
		oCloser.Interval = 200;
		oCloser.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.Close(); };
		oCloser.Start();
		try { o.GetType().GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty }); }
		finally { oCloser.Stop(); }
	}

	static string Typed(object oFrm, string sField, string sText)
	{
		weltedex.share.control.CTextBox tb = (weltedex.share.control.CTextBox)Field(oFrm, sField);
		tb.disableFlag();	// as typed: the text differs from the loaded one
		tb.Text = sText;
		return sText;
	}

	static CLdapEntry Added(MenuNode oNode, string sPath, string sName)
	{
		ArrayList oList = ((DServer)oNode.DS).Ldap.searchDirectory("(cn=" + sName + ")", sPath);
		Assert.Single(oList);
		return (CLdapEntry)oList[0];
	}

	static string Value(CLdapEntry oEntry, string sAttr)
	{
		return ((CAttribute)oEntry.Attributes[sAttr]).Value;
	}

	// C15: a media class added from the media class list lands under PATH_MEDIA_CLASS with its codecs and in the list
	[Fact]
	public void MediaClassDialogAddsTheClassToTheList()
	{
		MenuNode oNode = Login();
		MediaClassFrm oList = new MediaClassFrm(oNode);
		oList.LoadMediaClass();
		int nRows = oList.GetLvControl().Items.Count;
		MediaClassPropertiesFrm oFrm = new MediaClassPropertiesFrm(oList, oNode);
		string sName = Typed(oFrm, "tbClassName", "mc" + Guid.NewGuid().ToString("N").Substring(0, 8));
		Click(oFrm, "btnOk_Click");

		CLdapEntry oEntry = Added(oNode, Common.PATH_MEDIA_CLASS, sName);
		((DServer)oNode.DS).Ldap.deleteEntry(oEntry.getDn());
		Assert.StartsWith("audio.codec=", Value(oEntry, "confatPartyInfo"));
		Assert.Equal(nRows + 1, oList.GetLvControl().Items.Count);
	}

	// C15: Add Conference opens once the README's MCU (tests/data/conference/mcu.ldif) is added, beside an MCU profile
	// without a capacity (as Add MCU Server makes it), its party limit from the MCU profiles' capacity
	[Fact]
	public void ConferenceDialogOpensBesideTheSampleMcu()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!Directory.Exists(Path.Combine(sDir, "tests", "data"))) sDir = Path.GetDirectoryName(sDir);
		System.Diagnostics.Process.Start("ldapadd", "-x -H ldap://" + oDs.Host + ":" + oDs.Port + " -D cn=Manager," + Common.DN_BASE
			+ " -w secret -f " + Path.Combine(sDir, "tests", "data", "conference", "mcu.ldif")).WaitForExit();
		Hashtable oProfile = new Hashtable();
		oProfile.Add("apatTag", new CAttribute("apatTag", "400099"));
		oDs.Ldap.createCommonEntry(Common.PATH_CONFERENCE_RESOURCE, "apatTag", "400099", new string[] { "apocProfile", "confocMcuProfile" }, oProfile);
		try
		{
			ConferencePropertiesFrm oFrm = new ConferencePropertiesFrm(new ConferenceFrm(oNode), oNode);
			Assert.Equal(33, ((NumericUpDown)Field(oFrm, "udMaxParty")).Maximum);
		}
		finally
		{
			foreach (string sDn in new string[] { "apatTag=400099," + Common.PATH_CONFERENCE_RESOURCE, "apatTag=409001," + Common.PATH_CONFERENCE_RESOURCE,
				"apatTag=9001," + Common.PATH_DEVICES, "cn=AP-MC1000," + Common.PATH_DEVICE_MODEL }) oDs.Ldap.deleteEntry(sDn);
		}
	}

	// C15: an MCU added through the MCU dialog is written under PATH_CONFERENCE_RESOURCE for the chosen MCU device, with its
	// settings, and the list's new row holds that entry
	[Fact]
	public void McuDialogAddsTheMcuWithItsSettings()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sTag = (800000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("apatTag", new CAttribute("apatTag", sTag));
		oAttrs.Add("cn", new CAttribute("cn", "mcu" + sTag));
		oAttrs.Add("apatModel", new CAttribute("apatModel", "cn=AP-MC1000," + Common.PATH_DEVICE_MODEL));
		string sDeviceDn = oLdap.createCommonEntry(Common.PATH_DEVICES, "apatTag", sTag, new string[] { "apocDevice", "confocDevice" }, oAttrs).getDn();
		ConferenceMcuListFrm oList = new ConferenceMcuListFrm(oNode);
		McuPropertiesFrm oFrm = new McuPropertiesFrm(oList, oNode);
		ComboBox cbMcu = (ComboBox)Field(oFrm, "cbMcu");
		foreach (ListObject o in cbMcu.Items) if (o.GetId() == int.Parse(sTag)) cbMcu.SelectedItem = o;
		Typed(oFrm, "tbControlPort", "8088");
		Click(oFrm, "btnOk_Click");
		ArrayList oAdded = oLdap.searchDirectory("(&(objectClass=confocMcuProfile)(cmatOwner=" + sDeviceDn + "))", Common.PATH_CONFERENCE_RESOURCE);
		foreach (CLdapEntry o in oAdded) oLdap.deleteEntry(o.getDn());
		oLdap.deleteEntry(sDeviceDn);
		Assert.Single(oAdded);
		Assert.StartsWith("http.port=8088&", Value((CLdapEntry)oAdded[0], "cmatProps"));
		Assert.Equal(((CLdapEntry)oAdded[0]).getDn(), ((MnmItem)oList.GetListControl().Items[oList.GetListControl().Items.Count - 1]).Entry.getDn());
	}

	// C15: deleting a room that a schedule still names, answered No when asked about the room in use, keeps the room and
	// asks once
	[Fact]
	public void ConferenceDeleteAnsweredNoKeepsTheRoomInUse()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sTag = (900000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sTag));
		CLdapEntry oRoom = oLdap.createCommonEntry(Common.PATH_CONFERENCE_ROOMS, "cmatTag", sTag, "cmocConference", oAttrs);
		oAttrs = new Hashtable();
		oAttrs.Add("confatConfRoomId", new CAttribute("confatConfRoomId", sTag));
		CLdapEntry oSchedule = oLdap.createCommonEntry(Common.PATH_SCHEDULE, "cmatTag", sTag, "confocSchedule", oAttrs);
		try
		{
			ConferenceFrm oList = new ConferenceFrm(oNode);
			ListView lv = (ListView)Field(oList, "m_lvConference");
			IntPtr h = lv.Handle;	// the selection of a list lives in its window
			lv.Items.Add(new MnmItem(sTag, oRoom)).Selected = true;
			int nAsked = 0;	// Yes to "delete?", then No to "in use"; a third question is cancelled
			Timer oAnswer = new Timer();
			oAnswer.Interval = 200;
			oAnswer.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.DialogResult = ++nAsked == 1 ? DialogResult.Yes : nAsked == 2 ? DialogResult.No : DialogResult.Cancel; };
			oAnswer.Start();
			try { oList.GetType().GetMethod("miRemove_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oList, new object[] { null, EventArgs.Empty }); }
			finally { oAnswer.Stop(); }
			Assert.Equal(2, nAsked);
			Assert.Single(lv.Items);
		}
		finally
		{
			oLdap.deleteEntry(oSchedule.getDn());
			oLdap.deleteEntry(oRoom.getDn());
		}
	}

	// C15: the participants panel lists all four parties of a conference whose layout seats two; the picture file the MCU
	// holds for the conference shows, decoded, in the snapshot screen, refreshed at interval 0, the screen's threads
	// leaving its repaints to the window's thread; a snapshot read returns when more waits than its buffer holds
	[Fact]
	public void ActiveConferenceSnapshotShowsTheMcusPicture()
	{
		MenuNode oNode = Login();
		Common.InitVideoLayoutList();
		Common.SESSION_REPORT_INTERVAL = 1;
		Common.CONFERENCE_SNAPSHOT_INTERVAL = 0;
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!Directory.Exists(Path.Combine(sDir, "tests", "data"))) sDir = Path.GetDirectoryName(sDir);
		using (TcpClient oControl = new TcpClient("127.0.0.1", 5990))
		{
			byte[] abLine = Encoding.ASCII.GetBytes("snapshot 7101 " + Path.Combine(sDir, "tests", "data", "conference", "snapshot.mpeg4") + " 320 240\n");
			oControl.GetStream().Write(abLine, 0, abLine.Length);
			new StreamReader(oControl.GetStream()).ReadLine();
		}
		Form oWindow = new Form();
		ActiveConferencesFrm oList = new ActiveConferencesFrm(oNode);
		oWindow.Controls.Add(oList);
		oWindow.Show();
		ArrayList oOffThread = ArrayList.Synchronized(new ArrayList());
		Watch(oWindow, oOffThread);
		ActiveConferencePanel oPanel = (ActiveConferencePanel)((TabControl)Field(oList, "tcConference")).TabPages[0].Controls[0];
		http.CSocketMgr oHttp = new http.CSocketMgr(oPanel.Host, oPanel.CtrlPort, oPanel.HttpAuth, oPanel.HttpId, oPanel.HttpPwd);
		oHttp.startConf("7101");
		try
		{
			foreach (string sParty in new string[] { "301", "302", "303", "304" })
				oHttp.SendCli("/configure/call-manager/conference/addparty/7101/" + sParty);
			XPTable.Models.Table taSession = oPanel.GetSessionListControl(), taParty = oPanel.GetPartyListControl();
			for (int i = 0; i < 50 && taSession.TableModel.Rows.Count == 0; i++, System.Threading.Thread.Sleep(100)) Application.DoEvents();
			taSession.TableModel.Selections.SelectCell(0, 0);
			Click(oPanel, "taSession_DoubleClick");
			for (int i = 0; i < 50 && taParty.TableModel.Rows.Count < 4; i++, System.Threading.Thread.Sleep(100)) Application.DoEvents();
			Assert.Equal(4, taParty.TableModel.Rows.Count);
			Click(oPanel, "miSnaphot_Click");

			weltedex.video.Screen oScreen = oPanel.GetSnapshotScr();
			for (int i = 0; i < 300; i++, System.Threading.Thread.Sleep(10)) Application.DoEvents();
			Bitmap oShown = new Bitmap(oScreen.Width, oScreen.Height);
			oScreen.DrawToBitmap(oShown, new Rectangle(0, 0, oShown.Width, oShown.Height));
			// the test picture's colour bars, not the screen's grey
			Assert.NotEqual(oShown.GetPixel(oShown.Width / 16, oShown.Height / 2), oShown.GetPixel(oShown.Width * 15 / 16, oShown.Height / 2));
			Assert.Empty(oOffThread.ToArray());
			// more of the MCU's replies waiting than the buffer holds (as after a while at interval 0) fill it
			http.CSocketMgr oSnapshot = new http.CSocketMgr(oPanel.Host, oPanel.CtrlPort, 1036800, 10, oPanel.HttpAuth, oPanel.HttpId, oPanel.HttpPwd);
			byte[] abData = new byte[1024];
			System.Threading.Tasks.Task<int> oRead = System.Threading.Tasks.Task.Run(() =>
			{
				oSnapshot.DownloadSnapshot("/snapshot/7101/1.mpeg4", ref abData);
				System.Threading.Thread.Sleep(500);
				return oSnapshot.DownloadSnapshot("/snapshot/7101/1.mpeg4", ref abData);
			});
			Assert.True(oRead.Wait(5000));
			Assert.Equal(abData.Length, oRead.Result);
		}
		finally
		{
			Common.SESSION_REPORT_INTERVAL = 10;
			Common.CONFERENCE_SNAPSHOT_INTERVAL = 5;
			oHttp.stopConf("7101");
			oWindow.Close();
		}
	}

	// records a repaint of c or of a control in it that a thread other than the window's asks for
	static void Watch(Control c, ArrayList oOffThread)
	{
		System.Threading.Thread oWindow = System.Threading.Thread.CurrentThread;
		c.Invalidated += delegate { if (System.Threading.Thread.CurrentThread != oWindow) oOffThread.Add(c.GetType().Name + " " + c.Name); };
		foreach (Control o in c.Controls)
			Watch(o, oOffThread);
	}

	// C16: an IVR cluster keeps the tags of the IVR servers moved into it
	[Fact]
	public void IvrClusterDialogStoresItsServers()
	{
		MenuNode oNode = Login();
		IvrServerClusterPropertiesFrm oFrm = new IvrServerClusterPropertiesFrm(null, oNode);
		ListView lvServer = (ListView)Field(oFrm, "lvServer");
		oFrm.Show();	// the selection of a list lives in its window
		lvServer.Items[0].Selected = true;
		Click(oFrm, "btnAdd_Click");
		string sName = Typed(oFrm, "tbName", "ic" + Guid.NewGuid().ToString("N").Substring(0, 8));
		Click(oFrm, "btnOk_Click");

		CLdapEntry oEntry = Added(oNode, Common.PATH_IVR_CLUSTER, sName);
		((DServer)oNode.DS).Ldap.deleteEntry(oEntry.getDn());
		Assert.Equal(((MnmItem)lvServer.Items[0]).Id, Value(oEntry, "apatList"));
	}

	// C16, C11, C12: an IVR service (both dialogs), a translation pattern, a route pattern and a pickup group moved, with
	// their number, into a partition that already holds the number are refused
	[Fact]
	public void EntryMovedIntoAPartitionHoldingItsNumberIsRefused()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sTag = (700000 + new Random().Next(99990)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cn", new CAttribute("cn", "p" + sTag));
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sTag));
		string sPartitionDn = oLdap.createCommonEntry(Common.PATH_PARTITIONS, "cmatTag", sTag, "cmocPartition", oAttrs).getDn();
		oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sTag));
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "1"));
		oAttrs.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sTag));
		string sNumberDn = oLdap.createCommonEntry(Common.PATH_ADDRESSES, "cmatTag", sTag, "cmocAddress", oAttrs).getDn();
		string sIvrTag = (int.Parse(sTag) + 1).ToString(), sPatternTag = (int.Parse(sTag) + 2).ToString(), sGroupTag = (int.Parse(sTag) + 3).ToString(), sRouteTag = (int.Parse(sTag) + 4).ToString();
		oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sIvrTag));
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "4"));
		oAttrs.Add("cmatIvrServiceName", new CAttribute("cmatIvrServiceName", "interpreter"));
		oAttrs.Add("cmatProps", new CAttribute("cmatProps", "default.codec=pcm&scen.name=Main&scen.folder=main&frame.packet=2&service.name=Desk"));
		string sIvrDn = oLdap.createCommonEntry(Common.PATH_ADDRESSES, "cmatTag", sIvrTag, "cmocAddress", oAttrs).getDn();
		oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sPatternTag));
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "8"));
		string sPatternDn = oLdap.createCommonEntry(Common.PATH_TRANSLATION_PATTERN, "cmatTag", sPatternTag, "cmocAddress", oAttrs).getDn();
		oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sRouteTag));
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "6"));
		string sRouteDn = oLdap.createCommonEntry(Common.PATH_ROUTE_PATTERN, "cmatTag", sRouteTag, "cmocAddress", oAttrs).getDn();
		oAttrs = new Hashtable();
		oAttrs.Add("cn", new CAttribute("cn", "g" + sTag));
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sGroupTag));
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		string sGroupDn = oLdap.createCommonEntry(Common.PATH_PICKUPGROUPS, "cmatTag", sGroupTag, "cmocPickupGroup", oAttrs).getDn();
		try
		{
			foreach (Form oFrm in new Form[] { new weltedex.ui.services.cm.service.prop.IvrServicePropertiesFrm(null, oNode,
				weltedex.ui.services.cm.service.prop.IvrServicePropertiesFrm.CT_MODIFY, sIvrDn), new weltedex.ui.services.ivr.prop.IvrServicePropertiesFrm(null, oNode, sIvrDn),
				new weltedex.ui.services.cm.dialplan.prop.TranslationPatternPropertiesFrm(null, oNode, sPatternDn),
				new weltedex.ui.services.cm.dialplan.prop.RouteAddressPropertiesFrm(null, oNode, sRouteDn),
				new weltedex.ui.services.cm.feature.prop.PickupGroupPropertiesFrm(null, oNode, sGroupDn) })
			{
				if (oFrm.GetType().Name == "IvrServicePropertiesFrm")
				{
					ComboBox cbScenario = (ComboBox)Field(oFrm, "cbScenarioName");
					cbScenario.Items.Add(new ListObject("main", "Main"));	// the scenario the IVR server offers
					cbScenario.SelectedIndex = 0;
				}
				ComboBox cbPartition = (ComboBox)Field(oFrm, "cbPartition");
				int nPartition = 0;
				for (int i = 0; i < cbPartition.Items.Count; i++) if (((ListObject)cbPartition.Items[i]).GetId() == int.Parse(sTag)) nPartition = i;
				// picked from the drop-down list, which sets the index without the setter the dialog's combo box overrides
				typeof(ComboBox).GetMethod("SetSelectedIndex", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(int), typeof(bool) }, null)
					.Invoke(cbPartition, new object[] { nPartition, true });
				Click(oFrm, "btnOk_Click");
			}
			foreach (string sDn in new string[] { sIvrDn, sPatternDn, sRouteDn, sGroupDn }) Assert.False(oLdap.getProperty(sDn).ContainsKey("cmatPartitionId"));
		}
		finally
		{
			foreach (string sDn in new string[] { sGroupDn, sRouteDn, sPatternDn, sIvrDn, sNumberDn, sPartitionDn }) oLdap.deleteEntry(sDn);
		}
	}

	// C16: Refresh lists the IVR servers' scenarios anew, so one deleted since the list was loaded goes
	[Fact]
	public void IvrScenarioRefreshDropsADeletedScenario()
	{
		weltedex.ui.services.ivr.IvrScenarioPanel oPanel = new weltedex.ui.services.ivr.IvrScenarioPanel(Login(), new string[0], "1");
		ListView lv = (ListView)Field(oPanel, "lvScenario");
		lv.Items.Add(new MnmItem(new string[] { "deleted", "", "" }));
		Click(oPanel, "miRefresh_Click");
		Assert.Empty(lv.Items);
	}

	// C17: a presence server preference lists the presence servers chosen for it
	[Fact]
	public void PresencePreferenceDialogStoresItsServers()
	{
		MenuNode oNode = Login();
		PsPreferencePropertiesFrm oFrm = new PsPreferencePropertiesFrm(new PsPreferenceFrm(oNode), oNode);
		ListView lvServer = (ListView)Field(oFrm, "lvServer");
		oFrm.Show();	// the selection of a list lives in its window
		lvServer.Items[0].Selected = true;
		Click(oFrm, "btnAdd_Click");
		string sName = Typed(oFrm, "tbName", "pp" + Guid.NewGuid().ToString("N").Substring(0, 8));
		Click(oFrm, "btnOk_Click");

		CLdapEntry oEntry = Added(oNode, Common.PATH_PS_PREFERENCE, sName);
		((DServer)oNode.DS).Ldap.deleteEntry(oEntry.getDn());
		Assert.Equal(((MnmItem)lvServer.Items[0]).Id, Value(oEntry, "msatPsPrefList"));
	}

	// C17: the presence session monitor's messenger tab lists a presence group of the directory and drops it once it is
	// gone, its poll thread leaving the table's rows, and so the selection the user made, to the window's thread
	[Fact]
	public void PresenceSessionMonitorChangesRowsOnTheWindowsThread()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sTag = (900000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cn", new CAttribute("cn", "pg" + sTag));
		oAttrs.Add("msatTag", new CAttribute("msatTag", sTag));
		CLdapEntry oGroup = oLdap.createCommonEntry(Common.PATH_PRESENCE_GROUPS, "msatTag", sTag, "msocPresGroup", oAttrs);
		Common.PRES_SESS_INTERVAL = 1;
		Form oWindow = new Form();
		try
		{
			weltedex.ui.services.messenger.monitoring.ActiveSessionPanel oPanel = new weltedex.ui.services.messenger.monitoring.ActiveSessionPanel(
				null, oNode, "127.0.0.1", "8088", "pbxadmin", "router", "true");
			TabControl oTabs = new TabControl();	// the panel marks its server's tab page, as in the console
			oTabs.TabPages.Add("127.0.0.1");
			oTabs.TabPages[0].Controls.Add(oPanel);
			oWindow.Controls.Add(oTabs);
			oWindow.Show();
			XPTable.Models.Table tMessenger = (XPTable.Models.Table)Field(oPanel, "tMessenger");
			XPTable.Models.Row oRow = null;
			for (int i = 0; i < 50 && oRow == null; i++, System.Threading.Thread.Sleep(100))
			{
				Application.DoEvents();
				foreach (weltedex.comm.RowItem r in tMessenger.TableModel.Rows) if (r.Id == sTag) oRow = r;
			}
			Assert.NotNull(oRow);
			tMessenger.TableModel.Selections.SelectCell(oRow.Index, 0);
			System.Threading.Thread oWindowThread = System.Threading.Thread.CurrentThread;
			ArrayList oOffThread = ArrayList.Synchronized(new ArrayList());
			tMessenger.SelectionChanged += delegate { if (System.Threading.Thread.CurrentThread != oWindowThread) oOffThread.Add("SelectionChanged"); };
			oLdap.deleteEntry(oGroup.getDn());
			for (int i = 0; i < 50 && oRow.Index >= 0; i++, System.Threading.Thread.Sleep(100)) Application.DoEvents();
			Assert.Equal(-1, oRow.Index);
			Assert.Empty(oOffThread.ToArray());
		}
		finally
		{
			Common.PRES_SESS_INTERVAL = 20;
			oWindow.Close();
			try { oLdap.deleteEntry(oGroup.getDn()); } catch (Exception) { }
		}
	}

	// C17: the directory updater shown a while after it is made reports its end, done or failed on a bad port, and closes
	[Fact]
	public void PresenceUpdaterReportsAnEndReachedBeforeItIsShown()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		foreach (string sPort in new string[] { "8088", "bad" })
		{
			weltedex.ui.services.messenger.monitoring.PresenceUpdaterDlg oDlg = new weltedex.ui.services.messenger.monitoring.PresenceUpdaterDlg(
				weltedex.ui.services.messenger.monitoring.UpdateMode.umDirectory, new string[] { "1" }, "127.0.0.1", sPort, "pbxadmin", "router", "true");
			System.Threading.Thread.Sleep(1000);	// the caller's window is busy a while before it shows the dialog
			ArrayList oBoxes = new ArrayList();
			Timer oCloser = new Timer();
			oCloser.Interval = 200;
			oCloser.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) { oBoxes.Add(f.Text); f.Close(); } };
			oCloser.Start();
			bool bClosed;
			try
			{
				oDlg.Show();
				for (int i = 0; i < 100 && !oDlg.IsDisposed; i++, System.Threading.Thread.Sleep(50)) Application.DoEvents();
				bClosed = oDlg.IsDisposed;
			}
			finally { oCloser.Stop(); if (!oDlg.IsDisposed) oDlg.Close(); }
			Assert.True(bClosed);
			Assert.Equal(sPort == "bad" ? new object[] { "Error" } : new object[0], oBoxes.ToArray());
		}
	}

	// C18: a recording group added from the recording group list is a recocRecordingGroup with a new tag
	[Fact]
	public void RecordingGroupDialogAddsTheGroup()
	{
		MenuNode oNode = Login();
		RecordingGroupPropertiesFrm oFrm = new RecordingGroupPropertiesFrm(new RecordingGroupFrm(oNode), oNode);
		string sName = Typed(oFrm, "tbGroupName", "rg" + Guid.NewGuid().ToString("N").Substring(0, 8));
		Click(oFrm, "btnOk_Click");

		CLdapEntry oEntry = Added(oNode, Common.PATH_RECORDING_GROUP, sName);
		((DServer)oNode.DS).Ldap.deleteEntry(oEntry.getDn());
		Assert.Contains("recocRecordingGroup", ((CAttribute)oEntry.Attributes["objectClass"]).getValues().ToArray());
	}

	// C18: the RTP proxy list's dialog refuses an empty entry, then writes the network domain its domain dialog offers
	// (the call manager's) on the server's profile (rpatNetDomainConf) and the list shows the server
	[Fact]
	public void RtpProxyDialogWritesTheNetworkDomainsTheListShows()
	{
		MenuNode oNode = Login();
		oNode.Text = "PBX (127.0.0.1)";
		string sProfile = "apatTag=1," + Common.PATH_RTPPROXY_PROFILES;
		weltedex.ui.services.rtpproxy.RtpProxyListFrm oList = new weltedex.ui.services.rtpproxy.RtpProxyListFrm(oNode);
		weltedex.ui.services.rtpproxy.prop.RtpProxyServerPropertiesFrm oFrm = new weltedex.ui.services.rtpproxy.prop.RtpProxyServerPropertiesFrm(oList, 0);
		Click(oFrm, "btnOk_Click");
		Assert.False(((DServer)oNode.DS).Ldap.getProperty(sProfile).ContainsKey("rpatNetDomainConf"));

		((ComboBox)Field(oFrm, "cbRtpProxyServer")).SelectedIndex = 0;
		weltedex.ui.services.rtpproxy.prop.RtpProxyNetworkDomainPropertiesFrm oDomain = new weltedex.ui.services.rtpproxy.prop.RtpProxyNetworkDomainPropertiesFrm(oFrm, 0);
		((ComboBox)Field(oDomain, "cbNetworkDomain")).SelectedIndex = 0;	// the call manager's network domain, from the seed
		Typed(oDomain, "tbIpAddress", "127.0.0.1");
		Click(oDomain, "btnOk_Click");
		Click(oFrm, "btnOk_Click");
		try
		{
			Assert.Equal("name=lan&ip.ver=4&ip=127.0.0.1&min.port.range=20000&max.port.range=40000",
				((CAttribute)((DServer)oNode.DS).Ldap.getProperty(sProfile)["rpatNetDomainConf"]).Value);
			Assert.Equal("pbx", oList.GetLvControl().Items[0].SubItems[1].Text);
		}
		finally
		{
			((DServer)oNode.DS).Ldap.removeProperties(sProfile, new ArrayList(new string[] { "rpatNetDomainConf" }));
		}
	}

	// C17: two units of the same name under different parents each keep their own sub-units in the organization picker
	[Fact]
	public void OrganizationPickerKeepsSameNamedUnitsApart()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string s = Guid.NewGuid().ToString("N").Substring(0, 8);
		ArrayList oDns = new ArrayList();
		foreach (string sPath in new string[] { "a" + s, "dup" + s + ",ou=a" + s, "x" + s + ",ou=dup" + s + ",ou=a" + s,
			"b" + s, "dup" + s + ",ou=b" + s, "y" + s + ",ou=dup" + s + ",ou=b" + s })
		{
			string sOu = sPath.Split(',')[0];
			string sParent = sPath.Contains(",") ? sPath.Substring(sPath.IndexOf(',') + 1) + "," + Common.PATH_USERS : Common.PATH_USERS;
			Hashtable oAttrs = new Hashtable();
			oAttrs.Add("ou", new CAttribute("ou", sOu));
			oDns.Insert(0, oDs.Ldap.createCommonEntry(sParent, "ou", sOu, "organizationalUnit", oAttrs).getDn());
		}
		try
		{
			OrganizationSelectFrm oFrm = new OrganizationSelectFrm(oNode);
			TreeNode oB = null;
			foreach (TreeNode oUnit in ((TreeView)Field(oFrm, "tvOrganization")).Nodes[0].Nodes) if (oUnit.Text == "b" + s) oB = oUnit;
			Assert.Equal("y" + s, oB.Nodes[0].Nodes[0].Text);
		}
		finally
		{
			foreach (string sDn in oDns) oDs.Ldap.deleteEntry(sDn);
		}
	}
}
