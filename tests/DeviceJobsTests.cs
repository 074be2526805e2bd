// The console's device jobs (trunks, end-user terminals, remote call managers) against the servers of scripts/servers.sh, under Xvfb.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui;
using weltedex.ui.device;
using weltedex.ui.device.prop;
using weltedex.ui.services.conference;

public class DeviceJobsTests
{
	const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;
	static MainFrm s_oMain;

	// a server node connected as the login connects it
	static MenuNode Login()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		if (s_oMain == null) s_oMain = new MainFrm();
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", "ldap-servers.xml"));
		XmlNode oSettings = oDoc.SelectSingleNode("/smm/ldap-server");
		DServer oDs = new DServer();
		oDs.Host = oSettings["ip"].InnerText;
		oDs.Port = int.Parse(oSettings["port"].InnerText);
		oDs.UserId = oSettings["username"].InnerText;
		oDs.Password = oSettings["password"].InnerText;
		MenuNode oNode = new MenuNode("PBX (" + oDs.Host + ":" + oDs.Port + ")");	// as the tree names a server
		oNode.DS = oDs;
		oNode.Forms = new DsForm();
		s_oMain.connectDS(oNode);
		return oNode;
	}

	// closes every message box the handlers show while it runs
	static Timer Closer()
	{
		Timer oCloser = new Timer();
		oCloser.Interval = 100;
		oCloser.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.Close(); };
		oCloser.Start();
		return oCloser;
	}

	// a gatekeeper added from the Trunks list (no device list behind the dialog) gets the device entry that list shows
	[Fact]
	public void GatekeeperAddedFromTheTrunkListGetsItsDevice()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sName = "gk" + Guid.NewGuid().ToString("N").Substring(0, 8);
		GatekeeperPropertiesFrm oFrm = new GatekeeperPropertiesFrm(null, oNode);
		((CTextBox)typeof(GatekeeperPropertiesFrm).GetField("m_tbDeviceName", F).GetValue(oFrm)).Text = sName;
		((CTextBox)typeof(GatekeeperPropertiesFrm).GetField("m_tbID", F).GetValue(oFrm)).Text = sName;
		MnmItem oServer = new MnmItem(new string[] { "1", "127.0.0.34", "1719" });
		oServer.Tag = "1";	// as the server list dialog adds a row
		((CListView)typeof(GatekeeperPropertiesFrm).GetField("lvGkServerList", F).GetValue(oFrm)).Items.Add(oServer);
		// the update sent to every call manager may report a failure in a message box: close it
		Timer oCloser = Closer();
		typeof(GatekeeperPropertiesFrm).GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		oCloser.Stop();

		ArrayList oDevices = oLdap.searchAllDirectory("(&(objectClass=cmocDevice)(apatModelT=5)(cn=" + sName + "))", Common.PATH_DEVICES);
		Assert.Single(oDevices);
		CLdapEntry oDevice = (CLdapEntry)oDevices[0];
		string sTerminalDn = ((CAttribute)oDevice.Attributes["cmatTerminalRef"]).Value;
		Assert.Equal(oDevice.getDn(), ((CAttribute)oLdap.getProperty(sTerminalDn)["cmatOwner"]).Value);
		oLdap.deleteEntry(sTerminalDn);
		oLdap.deleteEntry(oDevice.getDn());
	}
	// an alias removed from a gatekeeper on modify drops the gatekeeper's terminal from the address's back-references,
	// and a malicious call filter set back to none is dropped from its terminal
	[Fact]
	public void GatekeeperAliasAndFilterRemovedOnModifyLeaveNoReference()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sName = "gk" + Guid.NewGuid().ToString("N").Substring(0, 8);
		string sTag = (900000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sTag));
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "1"));
		string sAddressDn = oLdap.createCommonEntry(Common.PATH_ADDRESSES, "cmatTag", sTag, "cmocAddress", oAttrs).getDn();
		oAttrs = new Hashtable();
		oAttrs.Add("cn", new CAttribute("cn", sName));
		string sFilterDn = oLdap.createCommonEntry(Common.PATH_MALICIOUS_CALL_FILTER, "cmatTag", sTag, "cmocMaliciousCallFilter", oAttrs).getDn();
		Type t = typeof(GatekeeperPropertiesFrm);
		Timer oCloser = Closer();
		try
		{
			GatekeeperPropertiesFrm oFrm = new GatekeeperPropertiesFrm(null, oNode);
			((CTextBox)t.GetField("m_tbDeviceName", F).GetValue(oFrm)).Text = sName;
			((CTextBox)t.GetField("m_tbID", F).GetValue(oFrm)).Text = sName;
			MnmItem oServer = new MnmItem(new string[] { "1", "127.0.0.34", "1719" });
			oServer.Tag = "1";
			((CListView)t.GetField("lvGkServerList", F).GetValue(oFrm)).Items.Add(oServer);
			// the alias as Add puts the address found by the filter box in the list
			((CListView)t.GetField("m_lvAliases", F).GetValue(oFrm)).Items.Add(new MnmItem(new string[] { sTag, "" }, (CLdapEntry)oLdap.searchAllDirectory("(cmatTag=" + sTag + ")", Common.PATH_ADDRESSES)[0]));
			CComboBox cbFilter = (CComboBox)t.GetField("cbMaliciousCallFilter", F).GetValue(oFrm);
			cbFilter.SelectedIndex = cbFilter.FindStringExact(sName);
			t.GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
			CLdapEntry oDevice = (CLdapEntry)oLdap.searchAllDirectory("(&(objectClass=cmocDevice)(cn=" + sName + "))", Common.PATH_DEVICES)[0];
			Assert.Equal(((CAttribute)oDevice.Attributes["cmatTerminalRef"]).Value, ((CAttribute)oLdap.getProperty(sAddressDn)["cmatTerminalRef"]).Value);
			string sTerminalDn = ((CAttribute)oDevice.Attributes["cmatTerminalRef"]).Value;
			Assert.Equal(sTag, ((CAttribute)oLdap.getProperty(sTerminalDn)["cmatMaliciousCallFilterId"]).Value);

			oFrm = new GatekeeperPropertiesFrm(null, oNode, oDevice.getDn());
			CListView lvAliases = (CListView)t.GetField("m_lvAliases", F).GetValue(oFrm);
			IntPtr h = lvAliases.Handle;	// the selection of a list lives in its window
			lvAliases.Items[0].Selected = true;
			t.GetMethod("btnDelete_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
			// N/A picked in the list, as a click picks it
			typeof(ComboBox).GetMethod("SetSelectedIndex", F, null, new Type[] { typeof(int), typeof(bool) }, null).Invoke(t.GetField("cbMaliciousCallFilter", F).GetValue(oFrm), new object[] { 0, true });
			t.GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
			Assert.False(oLdap.getProperty(sAddressDn).ContainsKey("cmatTerminalRef"));
			Assert.False(oLdap.getProperty(sTerminalDn).ContainsKey("cmatMaliciousCallFilterId"));
		}
		finally
		{
			oCloser.Stop();
			foreach (CLdapEntry oDevice in oLdap.searchAllDirectory("(&(objectClass=cmocDevice)(cn=" + sName + "))", Common.PATH_DEVICES))
			{
				oLdap.deleteEntry(((CAttribute)oDevice.Attributes["cmatTerminalRef"]).Value);
				oLdap.deleteEntry(oDevice.getDn());
			}
			oLdap.deleteEntry(sAddressDn);
			oLdap.deleteEntry(sFilterDn);
		}
	}
	// a device whose host field is cleared on modify loses its IP on the device entry and on its terminal
	[Fact]
	public void DeviceHostClearedOnModifyLeavesNoIp()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sTag = (900000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		// a manually registered gateway (the host field is editable) with a number on its first port
		string[] aTerminal = { "cmatTerminalT", "2", "cmatSigProtocolT", "1", "cmatIp", "127.0.0.78", "cmatUserInputIp", "127.0.0.78",
			"cmatAddressId", sTag, "cmatAddressString", sTag };
		for (int i = 0; i < aTerminal.Length; i += 2) oAttrs.Add(aTerminal[i], new CAttribute(aTerminal[i], aTerminal[i + 1], false));
		string sTerminalDn = oLdap.createCommonEntry(Common.PATH_TERMINAL, "cmatTag", sTag, "cmocTerminal", oAttrs).getDn();
		oAttrs = new Hashtable();
		string[] aDevice = { "cn", "gw" + sTag, "apatModelT", "4", "apatModel", "cn=Gateway4," + Common.PATH_DEVICE_MODEL, "apatRegT", "1",
			"apatIpAddress", "127.0.0.78", "cmatTerminalRef", sTerminalDn };
		for (int i = 0; i < aDevice.Length; i += 2) oAttrs.Add(aDevice[i], new CAttribute(aDevice[i], aDevice[i + 1], false));
		string sDeviceDn = oLdap.createCommonEntry(Common.PATH_DEVICES, "apatTag", sTag, new string[] { "apocDevice", "cmocDevice" }, oAttrs).getDn();
		Timer oCloser = Closer();
		try
		{
			DevicePropertiesFrm oFrm = new DevicePropertiesFrm(null, oNode, sDeviceDn, Common.PATH_DEVICES);
			weltedex.ui.component.SetAutoRegistration oReg = (weltedex.ui.component.SetAutoRegistration)typeof(DevicePropertiesFrm).GetField("m_oAutoRegistration", F).GetValue(oFrm);
			oReg.m_tbAddress.disableFlag();	// as typed
			oReg.Host = "";
			typeof(DevicePropertiesFrm).GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
			Assert.False(oLdap.getProperty(sDeviceDn).ContainsKey("apatIpAddress"));
			Hashtable htTerminal = oLdap.getProperty(sTerminalDn);
			Assert.True(htTerminal.ContainsKey("cmatAddressId") && !htTerminal.ContainsKey("cmatIp") && !htTerminal.ContainsKey("cmatUserInputIp"));
		}
		finally
		{
			oCloser.Stop();
			oLdap.deleteEntry(sDeviceDn);
			oLdap.deleteEntry(sTerminalDn);
		}
	}
	// an end-user terminal added from the Terminals list makes its user, number, terminal and device
	[Fact]
	public void TerminalAddedFromTheTerminalListMakesItsUserNumberAndDevice()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sName = "tm" + Guid.NewGuid().ToString("N").Substring(0, 8);
		string sNumber = (970000 + new Random().Next(9999)).ToString();
		TerminalPropertiesFrm oFrm = new TerminalPropertiesFrm(new TerminalListFrm(oNode), oNode);
		Type t = typeof(TerminalPropertiesFrm);
		string[] aFields = { "tbDeviceName", sName, "tbUserId", sName, "tbUserName", sName, "tbUserPassword", "pw1234", "tbVoiceMailPassword", "1234", "tbPhoneNumber", sNumber };
		for (int i = 0; i < aFields.Length; i += 2)
		{
			CTextBox tb = (CTextBox)t.GetField(aFields[i], F).GetValue(oFrm);
			tb.disableFlag();	// as typed: the text differs from the loaded one
			tb.Text = aFields[i + 1];
		}
		CComboBox cbModel = (CComboBox)t.GetField("cbModelName", F).GetValue(oFrm);
		cbModel.SelectedIndex = cbModel.FindStringExact("General IP Phone");
		Timer oCloser = Closer();
		t.GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		oCloser.Stop();

		ArrayList oDevices = oLdap.searchAllDirectory("(&(objectClass=cmocDevice)(cn=" + sName + "))", Common.PATH_DEVICES);
		ArrayList oNumbers = oLdap.searchAllDirectory("(cmatAddressString=" + sNumber + ")", Common.PATH_PHONE_NUM);
		ArrayList oUsers = oLdap.searchAllDirectory("(cn=" + sName + ")", Common.PATH_USERS);
		Assert.Single(oDevices);
		Assert.Single(oNumbers);
		Assert.Single(oUsers);
		oLdap.deleteEntry(((CAttribute)((CLdapEntry)oDevices[0]).Attributes["cmatTerminalRef"]).Value);
		oLdap.deleteEntry(((CLdapEntry)oDevices[0]).getDn());
		oLdap.deleteEntry(((CLdapEntry)oNumbers[0]).getDn());
		oLdap.deleteEntry(((CLdapEntry)oUsers[0]).getDn());
	}
	// a terminal opened again shows its stored IP version, and a new phone number keeps its user and terminal on the number
	[Fact]
	public void TerminalModifiedWithANewNumberKeepsItsUserAndIpVersion()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sName = "tm" + Guid.NewGuid().ToString("N").Substring(0, 8);
		string sNumber = (960000 + new Random().Next(9999)).ToString();
		TerminalListFrm oList = new TerminalListFrm(oNode);
		Type t = typeof(TerminalPropertiesFrm);
		TerminalPropertiesFrm oFrm = new TerminalPropertiesFrm(oList, oNode);
		string[] aFields = { "tbDeviceName", sName, "tbUserId", sName, "tbUserName", sName, "tbUserPassword", "pw1234", "tbVoiceMailPassword", "1234", "tbPhoneNumber", sNumber };
		for (int i = 0; i < aFields.Length; i += 2)
		{
			CTextBox tb = (CTextBox)t.GetField(aFields[i], F).GetValue(oFrm);
			tb.disableFlag();
			tb.Text = aFields[i + 1];
		}
		CComboBox cbModel = (CComboBox)t.GetField("cbModelName", F).GetValue(oFrm);
		cbModel.SelectedIndex = cbModel.FindStringExact("General IP Phone");
		Timer oCloser = Closer();
		t.GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		CLdapEntry oDevice = (CLdapEntry)oLdap.searchAllDirectory("(&(objectClass=cmocDevice)(cn=" + sName + "))", Common.PATH_DEVICES)[0];
		string sTerminalDn = ((CAttribute)oDevice.Attributes["cmatTerminalRef"]).Value;
		Hashtable htIp = new Hashtable();
		htIp.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", "6", false));
		oLdap.setPropertyMultiValue(sTerminalDn, htIp);

		oList.GetLvControl().Items[0].Selected = true;
		oFrm = new TerminalPropertiesFrm(oList, oNode, oDevice.getDn());
		weltedex.ui.component.SetAutoRegistration oReg = (weltedex.ui.component.SetAutoRegistration)t.GetField("m_oAutoRegistration", F).GetValue(oFrm);
		Assert.Equal(6, oReg.IPVersion);
		CTextBox tbNumber = (CTextBox)t.GetField("tbPhoneNumber", F).GetValue(oFrm);
		tbNumber.disableFlag();
		tbNumber.Text = (int.Parse(sNumber) + 10000).ToString();
		t.GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		oCloser.Stop();

		ArrayList oNumbers = oLdap.searchAllDirectory("(cmatAddressString=" + tbNumber.Text + ")", Common.PATH_PHONE_NUM);
		Assert.Single(oNumbers);
		Hashtable htNumber = ((CLdapEntry)oNumbers[0]).Attributes;
		string sTerminalTag = Common.GetParsedRdnValue(Common.GetRdnText(sTerminalDn));
		Assert.True(htNumber.ContainsKey("cmatuid") && htNumber.ContainsKey("cmatTerminalId"));
		Assert.Equal(sName, ((CAttribute)htNumber["cmatuid"]).Value);
		Assert.Equal(sTerminalTag, ((CAttribute)htNumber["cmatTerminalId"]).Value);
		Assert.Empty(oLdap.searchAllDirectory("(cmatAddressString=" + sNumber + ")", Common.PATH_PHONE_NUM));
		oLdap.deleteEntry(sTerminalDn);
		oLdap.deleteEntry(oDevice.getDn());
		oLdap.deleteEntry(((CLdapEntry)oNumbers[0]).getDn());
		foreach (CLdapEntry oUser in oLdap.searchAllDirectory("(cn=" + sName + ")", Common.PATH_USERS)) oLdap.deleteEntry(oUser.getDn());
	}
	// Servers > Add MCU Server, beside the README's MCU (tests/data/conference/mcu.ldif), makes an MCU device with the
	// directory's MCU model that the list and Conference > MCUs show, also after an OK the directory refused, whose
	// Properties show the MCU tab's port and service state given at add, and the call manager is told of the enabled MCU
	[Fact]
	public void McuServerAddedFromTheServerListIsListed()
	{
		MenuNode oNode = Login();
		System.Threading.Thread.Sleep(3000);	// the login's connector binds the call manager's session on threads of its own
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!Directory.Exists(Path.Combine(sDir, "tests", "data"))) sDir = Path.GetDirectoryName(sDir);
		System.Diagnostics.Process oAdd = System.Diagnostics.Process.Start("ldapadd", "-x -H ldap://" + ((DServer)oNode.DS).Host + ":" + ((DServer)oNode.DS).Port
			+ " -D cn=Manager," + Common.DN_BASE + " -w secret -f " + Path.Combine(sDir, "tests", "data", "conference", "mcu.ldif"));
		oAdd.WaitForExit();
		Assert.Equal(0, oAdd.ExitCode);
		Type t = typeof(ServerPropertiesFrm);
		string sName = "mcu" + Guid.NewGuid().ToString("N").Substring(0, 8);
		ServerPropertiesFrm oFrm = new ServerPropertiesFrm(oNode, ContentType.ctAdd);
		((CTextBox)t.GetField("tbMcuSignalingPort", F).GetValue(oFrm)).Text = "5093";
		((CheckBox)t.GetField("ckEnableMcuService", F).GetValue(oFrm)).Checked = true;	// as clicked
		Timer oCloser = Closer();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		int nProfiles = oLdap.searchAllDirectory("(objectClass=confocMcuProfile)", Common.PATH_CONFERENCE_RESOURCE).Count;
		// first OK with the name left empty: the directory refuses it and no MCU profile is left; then OK with the name typed
		foreach (string sField in new string[] { "tbUserId", "tbServerName" })
		{
			CTextBox tb = (CTextBox)t.GetField(sField, F).GetValue(oFrm);
			tb.disableFlag();	// as typed
			tb.Text = sName;
			t.GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
			if (sField == "tbUserId") Assert.Equal(nProfiles, oLdap.searchAllDirectory("(objectClass=confocMcuProfile)", Common.PATH_CONFERENCE_RESOURCE).Count);
		}
		oCloser.Stop();

		ServerListFrm oList = new ServerListFrm(oNode);
		oList.LoadServerList();
		MnmItem oItem = null;
		foreach (MnmItem i in oList.GetLvControl().Items)
			if (i.Text == sName) oItem = i;
		Assert.NotNull(oItem);
		ServerPropertiesFrm oProps = new ServerPropertiesFrm(oNode, oItem.Entry.getDn());
		bool bMcuTab = ((TabControl)t.GetField("tcServer", F).GetValue(oProps)).TabPages.Contains((TabPage)t.GetField("tpMcu", F).GetValue(oProps));
		string sPort = ((CTextBox)t.GetField("tbMcuSignalingPort", F).GetValue(oProps)).Text;
		bool bEnabled = ((CheckBox)t.GetField("ckEnableMcuService", F).GetValue(oProps)).Checked;
		string sProfile = (string)t.GetField("m_sMcuProfileDn", F).GetValue(oProps);
		oProps.Dispose();
		ConferenceMcuListFrm oMcus = new ConferenceMcuListFrm(oNode);
		oMcus.loadMcuProfileList();
		List<string> oMcuRows = new List<string>();
		foreach (ListViewItem i in oMcus.GetListControl().Items) oMcuRows.Add(i.SubItems[1].Text + " " + i.SubItems[2].Text);
		DeviceFactory.RemoveMCUDevice(oNode, oItem.Entry);
		foreach (string sDn in new string[] { "apatTag=409001," + Common.PATH_CONFERENCE_RESOURCE, "apatTag=9001," + Common.PATH_DEVICES,
			"cn=AP-MC1000," + Common.PATH_DEVICE_MODEL }) oLdap.deleteEntry(sDn);
		Assert.Equal("MCU", oItem.SubItems[1].Text);
		Assert.Contains(sName + " MCU", oMcuRows);
		Assert.Contains("mcu AP-MC1000", oMcuRows);
		Assert.Equal(Common.AP_MODEL_MCU, oItem.Type);
		Assert.True(bMcuTab);
		Assert.Equal("5093", sPort);
		Assert.True(bEnabled);
		MediaDirectoryUmsTests.Logged("call-manager server mcu update " + Common.GetRdnValue(sProfile));
	}
	// a remote call manager added through its dialog is listed by the Remote Call Managers window
	[Fact]
	public void RemoteCallManagerAddedIsListed()
	{
		MenuNode oNode = Login();
		string sName = "rc" + Guid.NewGuid().ToString("N").Substring(0, 8);
		RemoteCmPropertiesFrm oFrm = new RemoteCmPropertiesFrm(null, oNode);
		CTextBox tbName = (CTextBox)typeof(RemoteCmPropertiesFrm).GetField("tbName", F).GetValue(oFrm);
		tbName.disableFlag();
		tbName.Text = sName;
		((CTextBox)typeof(RemoteCmPropertiesFrm).GetField("tbIpAddress", F).GetValue(oFrm)).Text = "127.0.0.61";
		Timer oCloser = Closer();
		typeof(RemoteCmPropertiesFrm).GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		oCloser.Stop();

		RemoteCmFrm oList = new RemoteCmFrm(oNode);
		oList.LoadRemoteCmList();
		ListViewItem oItem = null;
		foreach (ListViewItem i in oList.GetLvControl().Items)
			if (i.Text == sName) oItem = i;
		Assert.NotNull(oItem);
		((DServer)oNode.DS).Ldap.deleteEntry(((MnmItem)oItem).Entry.getDn());
	}

	// System > appliance time zone: the dialog selects the zone the call manager reports ("show clock-http")
	[Fact]
	public void TimeZoneDialogSelectsTheZoneOfTheCallManager()
	{
		MenuNode oNode = Login();
		System.Threading.Thread.Sleep(3000);	// the login's connector binds the call manager's session on threads of its own
		using (weltedex.ui.system.prop.SystemTimeZoneChangeFrm oFrm = new weltedex.ui.system.prop.SystemTimeZoneChangeFrm(oNode))
		{
			oFrm.Show();
			ComboBox cbTimeZone = (ComboBox)oFrm.GetType().GetField("cbTimeZone", F).GetValue(oFrm);
			for (int i = 0; i < 100 && cbTimeZone.SelectedIndex == 0; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			Assert.Equal("GMT", ((TimeZoneItem)cbTimeZone.SelectedItem).TimeZoneName);
		}
	}
}
