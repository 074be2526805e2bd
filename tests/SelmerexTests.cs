using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using selmerex;
using selmerex.ui;

// The device web manager (selmerex) against stubs/pbxd and vsftpd of scripts/servers.sh, under Xvfb.
public class SelmerexTests
{
	// the IP-PBX of the sample settings; the device account is the FTP user of scripts/servers.sh
	static string Setting(string sXPath)
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", "ldap-servers.xml"));
		return oDoc.SelectSingleNode(sXPath).InnerText;
	}

	static T Find<T>(Control oParent, string sName) where T : Control
	{
		return (T)oParent.Controls.Find(sName, true)[0];
	}

	// pumps the replies the provider hands to the UI thread until bDone holds
	static void Wait(Func<bool> bDone)
	{
		for (int i = 0; i < 250 && !bDone(); i++)
		{
			Application.DoEvents();
			Thread.Sleep(20);
		}
		Assert.True(bDone());
	}

	static WebMainPage Login(Form oForm)
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		WebLoginPage oLogin = new WebLoginPage(oForm, Setting("/smm/ldap-server/ip"));
		oLogin.Dock = DockStyle.Fill;
		oForm.Controls.Add(oLogin);
		oForm.Show();
		Find<TextBox>(oLogin, "tbId").Text = "pbxadmin";
		Find<TextBox>(oLogin, "tbPwd").Text = "router";
		Find<Button>(oLogin, "btnLogin").PerformClick();
		return oForm.Controls[0] as WebMainPage;
	}

	[Fact]
	public void LoginBindsTheSessionAndPutsTheMainPageInItsPlace()
	{
		using (Form oForm = new Form())
		{
			WebMainPage oMain = Login(oForm);
			Assert.NotNull(oMain);
			Assert.True(oMain.getProvider().isConnected());
			Assert.Equal("pbxadmin", oMain.LoginId);
			// the device's directory settings arrive through the page's own CLI query
			Wait(delegate { return oMain.LdapPort == Setting("/smm/ldap-server/port"); });
		}
	}

	[Fact]
	public void SnmpPageAppliesThePortAsOneBatchAndReadsItBack()
	{
		using (Form oForm = new Form())
		{
			WebMainPage oMain = Login(oForm);
			SnmpPage oPage = new SnmpPage(oMain.getProvider());
			oForm.Controls.Add(oPage);
			TextBox tbPort = Find<TextBox>(oPage, "tbSnmpPort");
			Wait(delegate { return tbPort.Text.Length > 0; });
			string sOld = tbPort.Text;
			string sNew = sOld == "1161" ? "1162" : "1161";

			tbPort.SelectAll();
			tbPort.SelectedText = sNew;
			Assert.True(Find<Button>(oPage, "btnApply").Enabled);
			Find<Button>(oPage, "btnApply").PerformClick();
			// a reply that starts with "Building" clears the change marks and disables Apply
			Wait(delegate { return !Find<Button>(oPage, "btnApply").Enabled; });
			oPage.Dispose();

			SnmpPage oAgain = new SnmpPage(oMain.getProvider());
			oForm.Controls.Add(oAgain);
			Wait(delegate { return Find<TextBox>(oAgain, "tbSnmpPort").Text == sNew; });
			oAgain.Dispose();
			oMain.getProvider().sendCli(new string[] { "con t", "snmp port " + sOld, "end" });
		}
	}

	// IP Setting: a changed DHCP range, then DHCP Off, each applied and read back by the page opened anew
	[Fact]
	public void IpSettingPageAppliesTheDhcpRangeThenDhcpOff()
	{
		using (Form oForm = new Form())
		{
			WebMainPage oMain = Login(oForm);
			oMain.getProvider().sendCli(new string[] { "con t", "ip dhcp pool default", "range 192.168.10.100 192.168.10.150", "dhcp server", "end" });
			foreach (string sRange in new string[] { "192.168.10.200", null })
			{
				IPSettingPage oPage = new IPSettingPage(oMain.getProvider());
				oForm.Controls.Add(oPage);
				TextBox tbRange = Find<TextBox>(oPage, "tbDhcpRange1");
				Wait(delegate { return Find<TextBox>(oPage, "tbDnsPrimary").Text.Length > 0; });	// the last reply of the page's load
				if (sRange != null)
				{
					tbRange.SelectAll();
					tbRange.SelectedText = sRange;
				}
				else Find<RadioButton>(oPage, "rbDhcpOff").PerformClick();
				Find<Button>(oPage, "btnApply").PerformClick();
				Wait(delegate { return !Find<Button>(oPage, "btnApply").Enabled; });
				oPage.Dispose();

				IPSettingPage oAgain = new IPSettingPage(oMain.getProvider());
				oForm.Controls.Add(oAgain);
				Wait(delegate { return Find<TextBox>(oAgain, "tbDnsPrimary").Text.Length > 0; });
				Assert.Equal(sRange == null, Find<RadioButton>(oAgain, "rbDhcpOff").Checked);
				if (sRange != null) Assert.Equal(sRange, Find<TextBox>(oAgain, "tbDhcpRange1").Text);
				oAgain.Dispose();
			}
		}
	}

	[Fact]
	public void BackupThenRestoreBringsBackTheBlocksAfterTheMediaServiceOne()
	{
		// the media service the console's announcement settings change (SSCP), then a DHCP pool after it
		weltedex.sscp.provider.SscpMediaProvider oMedia = new weltedex.sscp.provider.SscpMediaProvider("127.0.0.1", 5041);
		oMedia.connect();
		oMedia.beginBinding("127.0.0.1");
		oMedia.binding("127.0.0.1");
		oMedia.SscpReqChangeMediaServiceNotify(4, "1000", 0);
		Thread.Sleep(500);
		oMedia.Dispose();
		string sPool = "ip dhcp pool t" + Guid.NewGuid().ToString("N").Substring(0, 6), sFile = Path.GetTempFileName() + ".cfg";
		using (Form oForm = new Form())
		{
			WebMainPage oMain = Login(oForm);
			oMain.getProvider().sendCli(new string[] { "con t", sPool, "range 10.1.1.10 10.1.1.20", "end" });
			BackupRestorePage oPage = new BackupRestorePage(oMain);
			oForm.Controls.Add(oPage);
			// the file dialogs get sFile, the question is answered OK; Mono's dialogs open in the folder last used, and one that
			// no longer exists stops them on an error box
			typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("RemoveClassValue").Invoke(null, new object[] { "FileDialog", "LastFolder" });
			System.Windows.Forms.Timer oAnswer = new System.Windows.Forms.Timer();
			oAnswer.Interval = 300;
			oAnswer.Tick += delegate
			{
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f.Modal)
					{
						foreach (Control c in f.Controls)
							if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = sFile;
						foreach (Control c in f.Controls)
							if (c is Button && (c.Text == "Save" || c.Text == "Open" || c.Text == "OK")) ((Button)c).PerformClick();
					}
			};
			oAnswer.Start();
			Find<Button>(oPage, "btnBackup").PerformClick();
			Wait(delegate { return File.Exists(sFile) && File.ReadAllText(sFile).Contains(sPool); });
			oMain.getProvider().sendCli(new string[] { "con t", "no " + sPool, "end" });
			Find<Button>(oPage, "btnRestore").PerformClick();
			Wait(delegate { return Find<Label>(oPage, "lbStatus").Text.Contains("restored"); });
			oAnswer.Stop();
			Assert.Contains(sPool + "\n range 10.1.1.10 10.1.1.20", ((weltedex.sscp.manager.SscpCliResult)oMain.getProvider().sendCli("show run")).ResultText);
			oMain.getProvider().sendCli(new string[] { "con t", "no " + sPool, "end" });
		}
		File.Delete(sFile);
	}
}
