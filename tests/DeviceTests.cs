extern alias wizard;
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using Xunit;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.device;
using weltedex.ui.media.holiday;
using weltedex.ui.system.prop;

// The console's device, system and media screens against the directory of scripts/servers.sh, under Xvfb.
public class DeviceTests
{
	static string s_sBase;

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
		s_sBase = CLDIF.getRootDSE(oDs.Host, oDs.Port.ToString());
		// what the login screen sets for an administrator (the dialogs refuse to write for a monitor)
		Common.USER_LEVEL = UserLevel.ulAdmin;
		MenuNode oNode = new MenuNode("PBX");
		oNode.DS = oDs;
		return oNode;
	}

	static CLdapEntry Create(MenuNode oNode, string sParentDn, string sTag, string sClass, params string[] sAttrs)
	{
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("apatTag", new CAttribute("apatTag", sTag));
		for (int i = 0; i < sAttrs.Length; i += 2)
			oAttrs.Add(sAttrs[i], new CAttribute(sAttrs[i], sAttrs[i + 1]));
		return ((DServer)oNode.DS).Ldap.createCommonEntry(sParentDn, "apatTag", sTag, sClass, oAttrs);
	}

	// the trunk port and digit map dialogs of a server without a call manager connection warn, then close as they are shown
	[Fact]
	public void VoicePortDialogsWithoutTheCallManagerConnectionCloseWhenShown()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		DServer oDs = new DServer();
		oDs.CM = new ConnectInfo();
		oDs.CM.Host = "127.0.0.1";
		MenuNode oNode = new MenuNode("PBX");
		oNode.DS = oDs;
		oDs.SscpConnector = new weltedex.session.SscpServerConnector(oNode);
		System.Windows.Forms.Timer oOk = new System.Windows.Forms.Timer();
		oOk.Interval = 200;
		oOk.Tick += delegate { foreach (System.Windows.Forms.Form f in new ArrayList(System.Windows.Forms.Application.OpenForms)) if (f.Modal && f.AcceptButton != null) f.AcceptButton.PerformClick(); };
		oOk.Start();
		try
		{
			SystemTrunkPropertiesFrm oTrunk = new SystemTrunkPropertiesFrm(null, oNode, new System.Windows.Forms.ListViewItem(new string[] { "0/0", "FXO" }));
			oTrunk.ShowDialog();
			Assert.False(oTrunk.Visible);
			SystemDigitMapPropertiesFrm oDigitMap = new SystemDigitMapPropertiesFrm(null, oNode);
			oDigitMap.ShowDialog();
			Assert.False(oDigitMap.Visible);
		}
		finally
		{
			oOk.Stop();
		}
	}

	// the SSCP connections asked for the transcoding servers give the transcoding server, not the IVR server beside it
	[Fact]
	public void TranscodingConnectionsAreTheTranscodingServers()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		MenuNode oNode = new MenuNode("PBX");
		oNode.DS = new DServer();
		weltedex.session.SscpServerConnector oConnector = new weltedex.session.SscpServerConnector(oNode);
		weltedex.sscp.provider.SscpIvrProvider oIvr = new weltedex.sscp.provider.SscpIvrProvider("127.0.0.1", 5061);
		weltedex.sscp.provider.SscpTranscodingProvider oTranscoding = new weltedex.sscp.provider.SscpTranscodingProvider("127.0.0.1", 5061);
		oConnector.Connections.Add(DeviceFactory.getModelTypeId(ModelType.mtIvr) + "_127.0.0.1", oIvr);
		oConnector.Connections.Add(DeviceFactory.getModelTypeId(ModelType.mtTranscoding) + "_127.0.0.1", oTranscoding);
		Assert.Equal(new object[] { oTranscoding }, (object[])oConnector.getTranscodingSscpConnections());
	}

	// adding a device pool through its dialog writes the pool under PATH_DEVICE_POOL
	[Fact]
	public void DevicePoolDialogAddsThePool()
	{
		MenuNode oNode = Login();
		string sName = "dp" + Guid.NewGuid().ToString("N").Substring(0, 8);
		DevicePoolPropertiesFrm oFrm = new DevicePoolPropertiesFrm(null, oNode);
		weltedex.share.control.CTextBox tbName = (weltedex.share.control.CTextBox)typeof(DevicePoolPropertiesFrm).GetField("tbName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oFrm);
		tbName.disableFlag();	// as typed: the text differs from the loaded one
		tbName.Text = sName;
		typeof(DevicePoolPropertiesFrm).GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oFrm, new object[] { null, EventArgs.Empty });

		ArrayList oPools = ((DServer)oNode.DS).Ldap.searchDirectory("(&(objectClass=cmocDevicePool)(cn=" + sName + "))", "ou=devicepool,ou=common," + s_sBase);
		Assert.Single(oPools);
		((DServer)oNode.DS).Ldap.deleteEntry(((CLdapEntry)oPools[0]).getDn());
	}

	// System > Locations: a Limited location clicked to Unlimited is stored so, and clicked back to Limited with new
	// bandwidths too; the loaded choice unchecked its partner, whose click must still count as a change
	[Fact]
	public void LocationSwitchedBetweenLimitedAndUnlimitedIsStored()
	{
		MenuNode oNode = Login();
		string sTag = (900000 + new Random().Next(99999)).ToString();
		string sDn = Create(oNode, "ou=locations,ou=common," + s_sBase, sTag, "apocLocation", "cn", "lc" + sTag,
			"apatProps", "total.band=2048&audio.band=1024&video.band=1024").getDn();
		try
		{
			Assert.Equal("total.band=-1&audio.band=1024&video.band=1024", SaveLocation(oNode, sDn, "rbUnlimited"));
			Assert.Equal("total.band=512&audio.band=256&video.band=256", SaveLocation(oNode, sDn, "rbTotal", "512", "256", "256"));
		}
		finally
		{
			((DServer)oNode.DS).Ldap.deleteEntry(sDn);
		}
	}

	// System > Service: an LDAP port changed and applied, with the reboot prompt cancelled, leaves the directory's port alone
	[Fact]
	public void ServiceLdapPortApplyCancelledAtTheRebootPromptLeavesTheDirectory()
	{
		MenuNode oNode = Login();
		BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;
		string sHost = "127.0.0." + (100 + new Random().Next(150));
		string sDn = Create(oNode, Common.PATH_GLOBAL, (900000 + new Random().Next(99999)).ToString(), "apocDirectory",
			"apatIpAddress", sHost, "apatDirPort", "3389").getDn();
		((DServer)oNode.DS).CM = new ConnectInfo();
		((DServer)oNode.DS).CM.Host = sHost;
		((DServer)oNode.DS).SscpConnector = new weltedex.session.SscpServerConnector(oNode);
		System.Windows.Forms.Timer oCancel = new System.Windows.Forms.Timer();
		oCancel.Interval = 200;
		oCancel.Tick += delegate { foreach (System.Windows.Forms.Form f in new ArrayList(System.Windows.Forms.Application.OpenForms)) if (f.Modal) f.Close(); };
		oCancel.Start();
		try
		{
			weltedex.ui.system.SystemServiceFrm oFrm = new weltedex.ui.system.SystemServiceFrm(oNode);
			Func<string, weltedex.share.control.CTextBox> Box = sName => (weltedex.share.control.CTextBox)oFrm.GetType().GetField(sName, F).GetValue(oFrm);
			Box("tbLdapUserId").Text = "Manager";
			Box("tbLdapPwd").Text = "secret";
			Box("tbLdapPort").Text = "3389";
			Box("tbLdapPort").disableFlag();
			Box("tbLdapPort").Text = "3390";
			oFrm.GetType().GetMethod("btnApply_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
			Assert.Equal("3389", ((CAttribute)((DServer)oNode.DS).Ldap.getProperty(sDn)["apatDirPort"]).Value);
		}
		finally
		{
			oCancel.Stop();
			((DServer)oNode.DS).Ldap.deleteEntry(sDn);
		}
	}

	// opens the location's dialog, clicks the radio button, types total, audio and video bandwidth, OK: the stored props
	static string SaveLocation(MenuNode oNode, string sDn, string sRadio, params string[] sBands)
	{
		BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;
		LocationPropertiesFrm oFrm = new LocationPropertiesFrm(null, oNode, sDn);
		((System.Windows.Forms.RadioButton)typeof(LocationPropertiesFrm).GetField(sRadio, F).GetValue(oFrm)).PerformClick();
		string[] sBoxes = { "tbTotal", "tbAudioBandwidth", "tbVideoBandwidth" };
		for (int i = 0; i < sBands.Length; i++)
		{
			weltedex.share.control.CTextBox tb = (weltedex.share.control.CTextBox)typeof(LocationPropertiesFrm).GetField(sBoxes[i], F).GetValue(oFrm);
			tb.disableFlag();
			tb.Text = sBands[i];
		}
		typeof(LocationPropertiesFrm).GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		return ((CAttribute)((DServer)oNode.DS).Ldap.getProperty(sDn)["apatProps"]).Value;
	}

	// the organization's devices land on the tab of their kind: servers, trunks, terminals
	[Fact]
	public void DeviceListSortsTheOrganizationsDevicesByKind()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sOu = oLdap.createOUEntry("ou=devices," + s_sBase, "dl" + Guid.NewGuid().ToString("N").Substring(0, 8)).getDn();
		try
		{
			Create(oNode, sOu, "81", "apocDevice", "cn", "upgrade", "apatModelT", "9");
			Create(oNode, sOu, "82", "apocDevice", "cn", "gw", "apatModelT", "99");
			Create(oNode, sOu, "83", "apocDevice", "cn", "phone", "apatModelT", "3");
			oLdap.createOUEntry(sOu, "branch");

			DeviceIntegratedListFrm oFrm = new DeviceIntegratedListFrm(oNode);
			oFrm.updateDeviceList(sOu);

			Assert.Equal("branch", oFrm.getListView(DeviceIntegratedListFrm.TAB_ORGANIZATION).Items[0].Text);
			Assert.Equal("upgrade", oFrm.getListView(DeviceIntegratedListFrm.TAB_SERVER).Items[0].Text);
			Assert.Equal("gw", oFrm.getListView(DeviceIntegratedListFrm.TAB_TRUNK).Items[0].Text);
			Assert.Equal("phone", oFrm.getListView(DeviceIntegratedListFrm.TAB_TERMINAL).Items[0].Text);
		}
		finally
		{
			oLdap.deleteEntry(sOu, true);
		}
	}

	// an FTP password (auto-upgrade server) and an HTTP password (presence server) holding '=', stored in the props
	// string as the dialogs write it, load back whole
	[Fact]
	public void ServerPasswordsHoldingAnEqualsSignLoadBackWhole()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sOu = oLdap.createOUEntry("ou=devices," + s_sBase, "pw" + Guid.NewGuid().ToString("N").Substring(0, 8)).getDn();
		try
		{
			CLdapEntry oUpgrade = Create(oNode, sOu, "84", "apocDevice", "cn", "upgrade", "apatModelT", "9",
				"apatProps", "server.type=1&server.url=http://127.0.0.1/&ftp.port=21&ftp.id=up&ftp.pw=a=b&ftp.passive=TRUE&http.auth=FALSE&enable=TRUE");
			CLdapEntry oPresence = Create(oNode, sOu, "85", "apocDevice", "cn", "presence", "apatProps", "http.port=80&http.id=ps&http.pwd=c=d&http.auth=TRUE");
			object oFrm = new weltedex.ui.device.prop.AutoUpgradeServerPropertiesFrm(null, oNode, oUpgrade.getDn());
			Assert.Equal("a=b", ((System.Windows.Forms.Control)oFrm.GetType().GetField("tbUserPassword", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oFrm)).Text);
			oFrm = new weltedex.ui.device.prop.PresenceServerPropertiesFrm(null, oNode, oPresence.getDn());
			Assert.Equal("c=d", ((System.Windows.Forms.Control)oFrm.GetType().GetField("tbHttpPassword", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oFrm)).Text);
			// cdr.exe and the wizard read the same device props with their own tokens
			Assert.Equal("c=d", new cdr.comm.CAttributeToken("http.port=80&http.pwd=c=d").Name["http.pwd"]);
			Assert.Equal("a=b", new wizard::weltedex.ui.comm.CAttributeToken("ftp.pw=a=b&server.url=x").Name["ftp.pw"]);
		}
		finally
		{
			oLdap.deleteEntry(sOu, true);
		}
	}

	// a repeat condition covers its weekdays only in the chosen weeks (rows) of each month, up to its end day
	[Fact]
	public void RepeatConditionCoversTheChosenWeekdaysOfTheChosenWeeks()
	{
		MenuNode oNode = Login();
		string sTag = (900000 + new Random().Next(99999)).ToString();
		// Mondays of the first week row, January to March 2001 (1 January 2001 was a Monday)
		CLdapEntry oEntry = Create(oNode, "ou=day_template,ou=common," + s_sBase, sTag, "apocDayTemplate",
			"apatDtplName", "rc" + sTag, "apatDtplType", "1", "apatDtplWeekly", "0100000", "apatDtplMonthly", "100000",
			"apatDtplSD", "20010101", "apatDtplED", "20010331", "apatDtplIsED", "1");
		try
		{
			TemplateCalendarFrm oFrm = new TemplateCalendarFrm(oNode);
			ArrayList oDays = new ArrayList();
			foreach (DateTime oDay in oFrm.HolidayCalendar.BoldedDates)
				if (oDay.Year == 2001)
					oDays.Add(oDay);

			Assert.Equal(new DateTime[] { new DateTime(2001, 1, 1) }, oDays.ToArray(typeof(DateTime)));
			Assert.True(oFrm.DayTemplateHash.ContainsKey("rc" + sTag));
		}
		finally
		{
			((DServer)oNode.DS).Ldap.deleteEntry(oEntry.getDn());
		}
	}
}
