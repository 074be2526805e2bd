// The console's start: smm's Main, given "id password host port baseDn", logs in through WebLoginFrm to the slapd of
// scripts/servers.sh with the built-in user of settings/ldap-servers.xml, and MainFrm opens screens from its tree.
using System;
using System.IO;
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

		// the checks run in the console's message loop, once Main's window has logged in
		Exception oError = null;
		EventHandler oOpen = null;
		oOpen = delegate
		{
			Application.Idle -= oOpen;
			try { Open(); } catch (Exception e) { oError = e; }
		};
		Application.Idle += oOpen;
		Common.DM = null;	// another test's
		typeof(weltedex.ui.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] {
			oLdap["username"].InnerText, oLdap["password"].InnerText, oLdap["ip"].InnerText, oLdap["port"].InnerText, "dc=minetor,dc=com" } });
		if (oError != null) throw oError;
	}

	static void Open()
	{
		MenuNode oServer = (MenuNode)Common.Main.GetServerNodeList()[0];
		DServer oDs = (DServer)oServer.DS;
		string sOu = null;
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
		}
		finally
		{
			if (sOu != null) oDs.Ldap.deleteEntry(sOu, true);
			typeof(weltedex.ui.MainFrm).GetMethod("closeServers", F).Invoke(Common.Main, null);
			Common.Main.FindForm().Close();
		}
	}
}
