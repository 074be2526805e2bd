// The console's start: smm's Main, given "id password host port baseDn", logs in through WebLoginFrm to the slapd of
// scripts/servers.sh with the built-in user of settings/ldap-servers.xml, and MainFrm opens screens from its tree.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using weltedex.comm;
using weltedex.share;

public class ConsoleTests
{
	const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;

	static MenuNode Find(TreeNode oParent, int nType, string sText)
	{
		foreach (MenuNode oNode in oParent.Nodes)
		{
			if (oNode.GetNodeType() == nType && (sText == null || oNode.Text == sText)) return oNode;
			MenuNode oFound = Find(oNode, nType, sText);
			if (oFound != null) return oFound;
		}
		return null;
	}

	// chooses the server's node of one of MainFrm's own node types
	static void Choose(MenuNode oServer, string sType)
	{
		MenuNode oNode = Find(oServer, (int)typeof(weltedex.ui.MainFrm).GetField(sType, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), null);
		oNode.TreeView.SelectedNode = oNode;
	}

	static void Threads(object oObject, ArrayList oThreads)
	{
		foreach (FieldInfo oField in oObject.GetType().GetFields(F))
			if (oField.FieldType == typeof(Thread) && oField.GetValue(oObject) != null) oThreads.Add(oField.GetValue(oObject));
		if (oObject is Control) foreach (Control oChild in ((Control)oObject).Controls) Threads(oChild, oThreads);
	}

	static Control Box(Control oForm, string sName)
	{
		return (Control)oForm.GetType().GetField(sName, F).GetValue(oForm);
	}

	// chooses UMS > Global Configuration, coming from another node as a click does
	static Form ChooseUms(MenuNode oServer, MenuNode oOther)
	{
		oOther.TreeView.SelectedNode = oOther;
		MenuNode oNode = Find(oServer, MenuNode.NT_UMS_SERVICE_CONFIGURATION, null);
		oNode.TreeView.SelectedNode = oNode;
		return ((DsForm)oServer.Forms).m_oUMSGlobalConfigurationFrm;
	}

	// types the values into their boxes and presses OK, which closes the screen (a refusal opens a message box)
	static void SaveUms(MenuNode oServer, MenuNode oOther, params string[] sValues)
	{
		Form oUms = ChooseUms(oServer, oOther);
		for (int i = 0; i < sValues.Length; i += 2)
		{
			((weltedex.share.control.CTextBox)Box(oUms, sValues[i])).disableFlag();
			Box(oUms, sValues[i]).Text = sValues[i + 1];
		}
		oUms.GetType().GetMethod("btnOK_Click", F).Invoke(oUms, new object[] { null, EventArgs.Empty });
		Assert.True(oUms.IsDisposed);
	}

	static void RestoreUms(DServer oDs, string sUmsDn, string sUmsProps)
	{
		oDs.Ldap.setPropertyMultiValue(sUmsDn, new Hashtable { { "umatProps", new weltedex.ldap.CAttribute("umatProps", sUmsProps, false) } });
	}

	// a failed login shows a message box: the console runs on a thread of its own that the test can give up on
	[Fact]
	public void LoginOpensTheTreeWhoseNodesOpenTheirScreens()
	{
		Exception oError = null;
		Thread t = new Thread(delegate() { try { LoginAndOpen(); } catch (Exception e) { oError = e; } });
		t.IsBackground = true;
		t.SetApartmentState(ApartmentState.STA);
		t.Start();
		Assert.True(t.Join(120000), "the console did not finish (a message box is open)");
		if (oError != null) throw new Exception("console", oError);
	}

	static void LoginAndOpen()
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "smm.ini"))) sDir = Path.GetDirectoryName(sDir);
		string sTemp = Path.Combine(Path.GetTempPath(), "console" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sTemp);
		Common.SMM_INI_FILENAME = Path.Combine(sTemp, "smm.ini");
		Common.LDAP_SERVERS_FILENAME = Path.Combine(sTemp, "ldap-servers.xml");
		File.Copy(Path.Combine(sDir, "settings", "smm.ini"), Common.SMM_INI_FILENAME);
		File.Copy(Path.Combine(sDir, "settings", "ldap-servers.xml"), Common.LDAP_SERVERS_FILENAME);
		XmlDocument oSettings = new XmlDocument();
		oSettings.Load(Common.LDAP_SERVERS_FILENAME);
		XmlNode oLdap = oSettings.SelectSingleNode("/smm/ldap-server");

		// the checks run in the console's message loop, once Main's window has logged in; Mono raises Idle on every thread
		// that runs a message loop, so another test's window thread is let pass
		Exception oError = null;
		EventHandler oOpen = null;
		Thread oConsole = Thread.CurrentThread;
		oOpen = delegate
		{
			if (Thread.CurrentThread != oConsole) return;
			Application.Idle -= oOpen;
			try { Open(); } catch (Exception e) { oError = e; }
		};
		Application.Idle += oOpen;
		Common.DM = null;	// another test's
		typeof(weltedex.ui.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] {
			oLdap["username"].InnerText, oLdap["password"].InnerText, oLdap["ip"].InnerText, oLdap["port"].InnerText, "dc=minetor,dc=com" } });
		if (oError != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(oError).Throw();	// with the stack of the check that failed
	}

	static void Open()
	{
		MenuNode oServer = (MenuNode)Common.Main.GetServerNodeList()[0];
		DServer oDs = (DServer)oServer.DS;
		string sOu = null, sCluster = null, sBox = null, sUmsProps = null;
		string sUmsDn = Common.GetSearchBaseDnText("umatTag=1, " + Common.PATH_UMS_GLOBAL_CONFIG);
		try
		{
			Assert.True(oDs.IsConnected());
			Assert.Null(Common.Main.Parent.Controls["webLogin"]);
			Assert.Equal(UserLevel.ulAdmin, oDs.Level);	// apatUserLevel 1 of the seed's administrator

			// smm.ini [Database] Enable: the login connected the call statistics' database; lost, a query's Reconnect (OK) runs it
			Assert.NotNull(Common.DM);
			Common.DM = null;
			System.Windows.Forms.Timer oOk = new System.Windows.Forms.Timer();
			oOk.Interval = 200;
			oOk.Tick += delegate { foreach (Form f in new System.Collections.ArrayList(Application.OpenForms)) if (f.Modal && f.AcceptButton != null) f.AcceptButton.PerformClick(); };
			oOk.Start();
			weltedex.ui.statistics.call.CallUsageStatisticsFrm oStatistics = new weltedex.ui.statistics.call.CallUsageStatisticsFrm(Common.Main, oServer);
			IntPtr h = oStatistics.Handle;
			oStatistics.LoadStatistics(DateTime.Now);
			oOk.Stop();
			Assert.NotEqual(0, ((XPTable.Models.Table)oStatistics.GetType().GetField("tStatistics", F).GetValue(oStatistics)).RowCount);

			MenuNode oPartition = Find(oServer, MenuNode.NT_PARTITION, null);
			oPartition.TreeView.SelectedNode = oPartition;
			DsForm oForms = (DsForm)oServer.Forms;
			Assert.True(oForms.m_oPartitionFrm.Visible && oForms.m_oPartitionFrm.Parent != null);

			// an organization made in the directory shows under Users, and its node lists it in the user list
			string sName = "console" + Guid.NewGuid().ToString("N").Substring(0, 6);
			sOu = oDs.Ldap.createOUEntry(Common.PATH_USERS, sName).getDn();
			Common.Main.InitUserOrganizationTree();
			MenuNode oOu = Find(oServer, MenuNode.NT_USERS_OU, sName);
			oOu.TreeView.SelectedNode = oOu;
			Assert.Equal(sOu, oForms.m_oUserListFrm.CurrentDn);
			Assert.False(oForms.m_oPartitionFrm.Visible);

			// Scenarios and Mail Boxes, chosen again, show an IVR cluster and a mail box made since
			Choose(oServer, "NT_IVR_SCENARIO");
			MenuNode oMailBoxes = Find(oServer, MenuNode.NT_UMS_MAIL_BOXES, null);
			oMailBoxes.TreeView.SelectedNode = oMailBoxes;
			Hashtable oAttrs = new Hashtable();
			string sTag = oDs.Ldap.getUid(Common.PATH_IVR_CLUSTER, "(apatTag=*)", "apatTag");
			oAttrs.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sTag));
			oAttrs.Add("cn", new weltedex.ldap.CAttribute("cn", sName));
			oAttrs.Add("apatList", new weltedex.ldap.CAttribute("apatList", "1"));	// the seed's IVR server, as the cluster dialog names it
			sCluster = oDs.Ldap.createCommonEntry(Common.PATH_IVR_CLUSTER, "apatTag", sTag, "apocPreference", oAttrs).getDn();
			sTag = (900000 + new Random().Next(99999)).ToString();
			oAttrs = new Hashtable();
			oAttrs.Add("cmatTag", new weltedex.ldap.CAttribute("cmatTag", sTag));
			oAttrs.Add("cmatAddressString", new weltedex.ldap.CAttribute("cmatAddressString", sTag));
			oAttrs.Add("cmatAddressT", new weltedex.ldap.CAttribute("cmatAddressT", "5"));
			oAttrs.Add("umatMailPath", new weltedex.ldap.CAttribute("umatMailPath", "/hd/storage/UMS_UMS/" + sTag));
			sBox = oDs.Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM), "cmatTag", sTag,
				new string[] { "cmocAddress", "mdocMediaAddr", "umocMailAddr" }, oAttrs).getDn();
			Choose(oServer, "NT_IVR_SCENARIO");
			TabControl oClusters = (TabControl)oForms.m_oIvrScenarioListFrm.GetType().GetField("tabControl", F).GetValue(oForms.m_oIvrScenarioListFrm);
			Assert.Contains(oClusters.TabPages.Cast<TabPage>(), p => p.Text == sName);
			oMailBoxes.TreeView.SelectedNode = oMailBoxes;
			ListView oBoxes = (ListView)oForms.m_oUnifiedMessageBoxFrm.GetType().GetField("lvMailBox", F).GetValue(oForms.m_oUnifiedMessageBoxFrm);
			Assert.Contains(oBoxes.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == sTag);

			// UMS > Global Configuration shows what is stored: the seed's values are saved unchanged, values saved show
			// when the screen is chosen again, and a later save of another value keeps them
			sUmsProps = ((weltedex.ldap.CAttribute)oDs.Ldap.getProperty(sUmsDn)["umatProps"]).Value;
			SaveUms(oServer, oMailBoxes);
			SaveUms(oServer, oMailBoxes, "tbAudioLengthMax", "90", "tbHDDQuota", "50");
			Form oUms = ChooseUms(oServer, oMailBoxes);
			Assert.Equal("90 50", Box(oUms, "tbAudioLengthMax").Text + " " + Box(oUms, "tbHDDQuota").Text);
			oUms.Close();
			SaveUms(oServer, oMailBoxes, "tbVideoLengthMax", "120");
			string sSaved = ((weltedex.ldap.CAttribute)oDs.Ldap.getProperty(sUmsDn)["umatProps"]).Value;
			Assert.Contains("audio_length_max=90&video_length_min=3&video_length_max=120&quota=51200&", sSaved);
			RestoreUms(oDs, sUmsDn, sUmsProps);
			sUmsProps = null;

			// File > Logout ends the server's screens: the monitoring panels' and both Device Summaries' polling threads stop
			Choose(oServer, "NT_RECORDING_SYSTEM_MONITORING");
			Choose(oServer, "NT_IVR_SESSION_MONITORING");
			MenuNode oDevices = Find(oServer, MenuNode.NT_DEVICE_MONITORING, null);
			ArrayList oThreads = new ArrayList();
			Threads(oForms.m_oRecordingMonitoringFrm, oThreads);
			Threads(oForms.m_oIvrSessionMonitoringFrm, oThreads);
			for (int i = 0; i < 2; i++)
			{
				oMailBoxes.TreeView.SelectedNode = oMailBoxes;
				oDevices.TreeView.SelectedNode = oDevices;
				((ToolStripMenuItem)oForms.m_oDeviceMonitoringFrm.GetType().GetField("miDeviceSummary", F).GetValue(oForms.m_oDeviceMonitoringFrm)).PerformClick();
				Threads(oForms.m_oDeviceSummaryFrm.GetType().GetField("m_oPolling", F).GetValue(oForms.m_oDeviceSummaryFrm), oThreads);
			}
			Assert.Equal(6, oThreads.Count);
			foreach (string sDn in new string[] { sOu, sCluster, sBox }) oDs.Ldap.deleteEntry(sDn, true);
			sOu = sCluster = sBox = null;
			Choose(oServer, "NT_IVR_SCENARIO");	// with the cluster gone, the message shows again when none is left
			Assert.Equal(oClusters.TabCount == 0, ((Label)oForms.m_oIvrScenarioListFrm.GetType().GetField("lbStatus", F).GetValue(oForms.m_oIvrScenarioListFrm)).Visible);
			typeof(weltedex.ui.MainFrm).GetMethod("closeServers", F).Invoke(Common.Main, null);
			foreach (Thread t in oThreads) Assert.True(t.Join(5000), t.Name + " polls on after the logout");
		}
		finally
		{
			foreach (string sDn in new string[] { sOu, sCluster, sBox }) if (sDn != null) oDs.Ldap.deleteEntry(sDn, true);
			if (sUmsProps != null) RestoreUms(oDs, sUmsDn, sUmsProps);
			typeof(weltedex.ui.MainFrm).GetMethod("closeServers", F).Invoke(Common.Main, null);
			Common.Main.FindForm().Close();
		}
	}
}
