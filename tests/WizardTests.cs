// InstallSMM's logo download and browser start, the maintenance wizard's server checks (its Common against
// scripts/servers.sh) and its upgrade mode, DataUpgrade, on tests/data/wizard/olddata.ldif in a slapd of the test's own.
extern alias wizard;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using wizard::weltedex.ui.comm;

public class WizardTests
{
	/// <summary>
	/// Fixture paths are built from this folder, two levels above the test binaries' folder.
	/// </summary>
	static string Data = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../data"));

	static string TempDir()
	{
		// The "N" format gives the GUID without hyphens, so each call makes a new empty folder;
		// nothing here deletes it.
		string sDir = Path.Combine(Path.GetTempPath(), "wiz" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sDir);
		return sDir;
	}

	static int FreePort()
	{
		// Port 0 makes the OS pick a free port, and stopping the listener frees it again. Another
		// process could still take it before the test binds it.
		System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int nPort = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return nPort;
	}

	static void Run(string sFile, string sArgs)
	{
		// With UseShellExecute off, the file is started directly. Any nonzero exit code fails the
		// test.
		Process p = Process.Start(new ProcessStartInfo(sFile, sArgs) { UseShellExecute = false });
		p.WaitForExit();
		Assert.Equal(0, p.ExitCode);
	}

	[Fact]
	public void InstallSmmDownloadsTheLogosIntoTheLogoFolderThenStartsTheBrowser()
	{
		int nPort = FreePort();
		// The listener serves files under data/installsmm by request path and answers 404 for
		// anything it lacks, so a missing logo can be tested.
		HttpListener oHttp = new HttpListener();
		oHttp.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
		oHttp.Start();
		new Thread(delegate()
		{
			while (oHttp.IsListening)
			{
				HttpListenerContext c;
				// Once Stop is called, GetContext throws, and the catch ends the thread.
				try { c = oHttp.GetContext(); } catch { return; }
				string sFile = Path.Combine(Data, "installsmm" + c.Request.Url.AbsolutePath);
				if (File.Exists(sFile)) { byte[] b = File.ReadAllBytes(sFile); c.Response.OutputStream.Write(b, 0, b.Length); }
				else c.Response.StatusCode = 404;
				c.Response.Close();
			}
		}).Start();
		string sDir = TempDir();
		string sBrowser = Path.Combine(sDir, "browser.sh");
		// The fake browser writes its first argument to "opened", so the test can read which URL
		// the program launched.
		File.WriteAllText(sBrowser, "#!/bin/sh\necho \"$1\" > " + sDir + "/opened\n");
		Run("chmod", "+x " + sBrowser);
		// BROWSER is set for the whole process, so the finally block clears it even when the entry
		// point throws.
		Environment.SetEnvironmentVariable("BROWSER", sBrowser);
		try
		{
			// The asserts below expect each name to be fetched from smartclient/image/ on the
			// server and saved under smm/logo. missing.gif gets a 404 and must leave no file.
			typeof(InstallSMM.LogoDownload).Assembly.EntryPoint.Invoke(null, new object[] {
				new string[] { "127.0.0.1:" + nPort, sDir + "/smm", "top_logo.gif", "missing.gif", "login_logo.gif" } });
		}
		finally { oHttp.Stop(); Environment.SetEnvironmentVariable("BROWSER", null); }

		Assert.Equal(File.ReadAllBytes(Data + "/installsmm/smartclient/image/top_logo.gif"), File.ReadAllBytes(sDir + "/smm/logo/top_logo.gif"));
		Assert.True(File.Exists(sDir + "/smm/logo/login_logo.gif"));
		Assert.False(File.Exists(sDir + "/smm/logo/missing.gif"));
		// The browser script runs on its own, so this polls up to 50 × 100 ms = 5 s for its
		// output.
		for (int i = 0; i < 50 && !File.Exists(sDir + "/opened"); i++) Thread.Sleep(100);
		Assert.Equal("http://127.0.0.1:" + nPort + "/", File.ReadAllText(sDir + "/opened").Trim());
	}

	[Fact]
	public void WizardServerChecksReadTheSystemOverHttpCliAndLogInToFtpAndLdap()
	{
		weltedex.debug.DebugView.initDebug(TempDir());
		// These Common fields are static and stay set for every later test in the same process.
		Common.SERVER_HOST = "127.0.0.1";
		Common.HTTP_PORT = 8088;
		Common.AUTHENTICATION = true;
		Common.ID = "pbxadmin";
		Common.PASSWORD = "router";

		// ConnectHttpServer fills FTP_CTRL_PORT, SYSTEM_TYPE and LDAP_PORT from the CLI replies,
		// so the three asserts check that parsing.
		Assert.True(Common.ConnectHttpServer());
		Assert.Equal(2121, Common.FTP_CTRL_PORT);
		Assert.Equal(Common.MODEL_IPNEXT_SERIES, Common.SYSTEM_TYPE);
		Assert.Equal(3389, Common.LDAP_PORT);
		Common.ConnectFTPServer(Common.ID, Common.PASSWORD);
		Common.ConnectLdapServer(Common.LDAP_DN, Common.LDAP_PASSWORD);
		Assert.Equal("dc=minetor,dc=com", Common.getDomainDn(Common.SERVER_HOST, Common.LDAP_PORT.ToString()));
		// ConnectFTPServer passes a failed login on as an exception instead of returning a result.
		Assert.ThrowsAny<Exception>(() => Common.ConnectFTPServer(Common.ID, "wrong"));
	}

	// runs the wizard's upgrade mode from data version sVersion on the seed plus sLdif in a slapd of its own, checks
	// that it ends with eResult, then hands a connection to that directory to oCheck
	static void Upgrade(string sVersion, string sLdif, ResultProcess eResult, Action<weltedex.ldap.CManager> oCheck)
	{
		string sDir = TempDir();
		int nPort = FreePort();
		string sConf = sDir + "/slapd.conf";
		File.WriteAllText(sConf, "include /etc/ldap/schema/core.schema\ninclude /etc/ldap/schema/cosine.schema\n" +
			"include /etc/ldap/schema/inetorgperson.schema\ninclude " + Data + "/../../weltedexui/data/ldap/weltedex.schema\n" +
			"pidfile " + sDir + "/slapd.pid\nmodulepath /usr/lib/ldap\nmoduleload back_mdb\naccess to * by users write by * read\n" +
			"database mdb\nsuffix \"dc=minetor,dc=com\"\nrootdn \"cn=Manager,dc=minetor,dc=com\"\nrootpw secret\ndirectory " + sDir + "\n");
		// slapadd loads the seed first and then the test's own LDIF, straight into the database
		// folder, before slapd is running.
		Run("/usr/sbin/slapadd", "-q -f " + sConf + " -l " + Data + "/../../weltedexui/data/ldap/seed.ldif");
		Run("/usr/sbin/slapadd", "-q -f " + sConf + " -l " + Data + "/wizard/" + sLdif);
		// Run waits only for this launch command to exit, and the pidfile is what the finally
		// block uses to kill the server.
		Run("/usr/sbin/slapd", "-f " + sConf + " -h ldap://127.0.0.1:" + nPort + "/");
		try
		{
			Common.LDAP_PORT = nPort;
			// An LDAP_DN without the base DN makes the wizard's binds use the fixed manager
			// account configured as rootdn above.
			Common.LDAP_DN = "";
			// The old data version is set on the private cbVersion combo box by reflection,
			// because the upgrade reads it from that form.
			MForm.m_oVersionInformationFrm = new wizard::weltedex.ui.conf.VersionInformationFrm(null);
			((ComboBox)typeof(wizard::weltedex.ui.conf.VersionInformationFrm).GetField("cbVersion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MForm.m_oVersionInformationFrm)).Text = sVersion;
			// Show returns at once, so the loop below pumps messages until the wizard reaches its
			// last page.
			new wizard::weltedex.ui.conf.InformationFrm(null).Show();
			DateTime oUntil = DateTime.Now.AddSeconds(60);
			// The newest open form is taken as the wizard's current page, and the wait is capped
			// at 60 s.
			while (!(Application.OpenForms[Application.OpenForms.Count - 1] is wizard::weltedex.ui.CompleteFrm) && DateTime.Now < oUntil)
				Application.DoEvents();
			Assert.True(DateTime.Now < oUntil, "the wizard stopped at " + Application.OpenForms[Application.OpenForms.Count - 1].Text);
			// RESULT_PROCESS is an int, so the expected enum value is cast to compare.
			Assert.Equal((int)eResult, Common.RESULT_PROCESS);
			Application.OpenForms[Application.OpenForms.Count - 1].Close();

			// A fresh manager bind is used to inspect the directory the wizard left behind.
			weltedex.ldap.CManager oLdap = new weltedex.ldap.CManager("127.0.0.1", nPort.ToString(), "dc=minetor,dc=com", "cn=Manager,dc=minetor,dc=com", "secret", 15000);
			oCheck(oLdap);
			oLdap.Disconnect();
		}
		finally { Run("/bin/sh", "-c \"kill $(cat " + sDir + "/slapd.pid)\""); }
	}

	[Fact]
	public void UpgradeFrom843MovesAddressesAndDevicePoolsAndLinksPhoneNumbersToUsers()
	{
		Upgrade("8.43", "olddata.ldif", ResultProcess.SUCCESS, delegate(weltedex.ldap.CManager oLdap)
		{
			string sAddresses = "ou=addresses,ou=domain,ou=APCM_C1,dc=minetor,dc=com";
			Assert.Empty(oLdap.searchDirectory("(cmatTag=*)", sAddresses));
			Assert.Single(oLdap.searchDirectory("(cmatTag=501)", "ou=route_pattern," + sAddresses));
			// The phone number entry must now point to its user and carry address pool id 1.
			Hashtable oPhone = ((weltedex.ldap.CLdapEntry)oLdap.searchDirectory("(cmatTag=1101)", "ou=phone_num," + sAddresses)[0]).Attributes;
			Assert.Equal("cn=alice,ou=users,dc=minetor,dc=com", ((weltedex.ldap.CAttribute)oPhone["apatUserRef"]).Value);
			Assert.Equal("1", ((weltedex.ldap.CAttribute)oPhone["cmatAddrPoolId"]).Value);
			Assert.Single(oLdap.searchDirectory("(apatTag=2)", "ou=devicepool,ou=common,dc=minetor,dc=com"));
			Assert.Empty(oLdap.searchDirectory("(ou=devicepool)", "ou=devices,dc=minetor,dc=com"));
			Assert.Empty(oLdap.searchDirectory("(|(ou=route_filter)(ou=centrexgroups))", "ou=APCM_C1,dc=minetor,dc=com"));
		});
	}

	// an address the upgrade cannot link or move ends the wizard on Failed, not Completed
	[Theory]
	[InlineData("olddata843regt.ldif")]
	[InlineData("olddata843move.ldif")]
	public void UpgradeThatCannotLinkOrMoveAnAddressFails(string sLdif)
	{
		// A failed upgrade has nothing to check, so the check delegate is empty.
		Upgrade("8.43", sLdif, ResultProcess.FAIL, delegate {});
	}

	// 8.41 merges each user with its two profile entries into one new user, photo included
	[Fact]
	public void UpgradeFrom841MergesTheUsersProfilesAndKeepsThePhoto()
	{
		Upgrade("8.41", "olddata841.ldif", ResultProcess.SUCCESS, delegate(weltedex.ldap.CManager oLdap)
		{
			Hashtable oBob = oLdap.getProperty("cn=bob,ou=users,dc=minetor,dc=com");
			Assert.Equal("1234", ((weltedex.ldap.CAttribute)oBob["cmatPin"]).Value);
			// The photo bytes must come through the merge unchanged.
			Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46, 0x49, 0x46, 0x00, 0x01, 0xFF, 0xD9 },
				((weltedex.ldap.CAttribute)oBob["jpegPhoto"]).ByteValue);
			// After the merge, both of bob's profile entries must be gone from ou=common.
			Assert.Empty(oLdap.searchDirectory("(|(cn=bob_cm)(cn=bob_ms))", "ou=common,dc=minetor,dc=com"));
		});
	}
}
