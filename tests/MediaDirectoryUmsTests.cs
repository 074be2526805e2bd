/*
 * These tests drive the console's screens against a live directory whose address and credentials
 * come from settings/ldap-servers.xml, found by walking up from the test's base folder. Login
 * binds a DServer with them and hangs it on a MenuNode, which each screen's constructor takes.
 * Private fields and handlers are reached by reflection, so a screen runs its own click logic
 * without being shown. Each test makes entries under random or Guid-derived names and deletes them
 * in finally. SSCP tests first bind a connector with Connect and then read the server's log
 * through Logged, while WinForms timers close any modal message box the handlers raise.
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
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;

// The console's media, smart-directory and UMS screens against the directory of scripts/servers.sh, under Xvfb.
public class MediaDirectoryUmsTests
{
	/// <summary>
	/// Only non-public instance members match these flags. Public and static ones are not found
	/// with them.
	/// </summary>
	const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;

	static MenuNode Login()
	{
		// The debug log is set up only once per process, on the first login.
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
		// USER_LEVEL is static, so every test in the process runs at admin level from here on.
		Common.USER_LEVEL = UserLevel.ulAdmin;
		MenuNode oNode = new MenuNode("PBX");
		oNode.DS = oDs;
		return oNode;
	}

	static object Field(object o, string sName)
	{
		// The lookup searches the object's own type and then its direct base only. A field
		// declared further up gives null, and GetValue then throws.
		return (o.GetType().GetField(sName, F) ?? o.GetType().BaseType.GetField(sName, F)).GetValue(o);
	}

	// a media cluster made in its dialog from the seed's media server is what the package screen offers
	[Fact]
	public void MediaClusterDialogAddsTheClusterThePackageScreenOffers()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		// Eight hex digits of a Guid make the cluster name unique for each run.
		string sName = "mc" + Guid.NewGuid().ToString("N").Substring(0, 8);
		weltedex.ui.media.system.MediaServerPreferenceFrm oList = new weltedex.ui.media.system.MediaServerPreferenceFrm(oNode);
		weltedex.ui.media.system.Prop.MediaServerPreferencePropertiesFrm oFrm = new weltedex.ui.media.system.Prop.MediaServerPreferencePropertiesFrm(oList, oNode);
		CTextBox tbName = (CTextBox)Field(oFrm, "tbName");
		tbName.disableFlag();
		tbName.Text = sName;
		ListView lvServers = (ListView)Field(oFrm, "m_lvMediaServer");
		IntPtr hList = lvServers.Handle;	// the selection counts once the list has its window
		// The first media server in the list is used, so the directory must hold at least one.
		lvServers.Items[0].Selected = true;
		// The two handlers run in the order a user would click Add and then OK, each with a null
		// sender.
		oFrm.GetType().GetMethod("btnAdd_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		oFrm.GetType().GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });

		// The search by cn under the media-preference base must find exactly one cluster, the one
		// just made.
		ArrayList oFound = oLdap.searchDirectory("(&(objectClass=mdocMediaCluster)(cn=" + sName + "))", Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));
		Assert.Single(oFound);
		// The new cluster's mdatTag is what the media profile apatTag=1 is expected to list in
		// cmatMediaClusterId.
		string sTag = ((CAttribute)((CLdapEntry)oFound[0]).Attributes["mdatTag"]).Value;
		string sProfile = Common.GetSearchBaseDnText("apatTag=1," + Common.PATH_MEDIA_PROFILES);
		// Cleanup below runs only once the search above found the entry, so oFound[0] exists
		// there.
		try
		{
			Assert.Contains(sTag, ((CAttribute)oLdap.getProperty(sProfile)["cmatMediaClusterId"]).getValues().ToArray());
			weltedex.ui.media.announcement.PackageManagementFrm oPackages = new weltedex.ui.media.announcement.PackageManagementFrm(oNode);
			oPackages.LoadPrefList();
			ArrayList oNames = new ArrayList();
			foreach (object o in ((ComboBox)Field(oPackages, "cbPref")).Items) oNames.Add(o.ToString());
			Assert.Contains(sName, oNames.ToArray());
		}
		finally
		{
			oLdap.deleteEntry(((CLdapEntry)oFound[0]).getDn());
			ArrayList oIds = ((CAttribute)oLdap.getProperty(sProfile)["cmatMediaClusterId"]).getValues();
			oIds.Remove(sTag);
			// The attribute is removed whole and its other values are written back. If none
			// remain, it stays absent.
			oLdap.removeProperties(sProfile, new ArrayList(new string[] { "cmatMediaClusterId" }));
			if (oIds.Count > 0)
			{
				Hashtable oAttrs = new Hashtable();
				oAttrs.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", oIds, false));
				oLdap.setPropertyMultiValue(sProfile, oAttrs);
			}
		}
	}

	// an LDIF the smart-directory export writes (with the byte-order mark Mono puts first) imports back whole;
	// an entry that can't be added (its parent is missing) is not reported as imported
	[Fact]
	public void LdifExportOfASubtreeImportsBack()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		// A new OU with a random name is made under the global path, with one child OU, so the
		// export holds two entries.
		string sOu = oDs.Ldap.createOUEntry(Common.PATH_GLOBAL, "ld" + Guid.NewGuid().ToString("N").Substring(0, 8)).getDn();
		oDs.Ldap.createOUEntry(sOu, "child");
		string sFile = Path.GetTempFileName();
		try
		{
			// CLDIF opens its own connection, bound as the directory manager, apart from the
			// DServer.
			CLDIF oLdif = new CLDIF(oDs.Host, oDs.Port, "cn=Manager," + Common.DN_BASE, "secret");
			string sLast = null;
			oLdif.AddLdifReceiver(delegate(LdifEvent e) { sLast = e.Message; });	// as the progress dialog listens
			oLdif.exportLDIF(sFile, sOu);
			// The subtree is deleted, so the import must create both entries again.
			oDs.Ldap.deleteEntry(sOu, true);
			// The appended entry's parent ou=gone does not exist, so its add fails. The three
			// entries written are then expected to give two imports.
			File.AppendAllText(sFile, "\ndn: ou=x,ou=gone," + sOu + "\nobjectClass: organizationalUnit\nou: x\n");
			oLdif.importLDIF(sFile, Common.DN_BASE, Common.GetDomainName(Common.DN_BASE));
			oLdif.Disconnect();

			Assert.Single(oDs.Ldap.searchDirectory("(ou=child)", sOu));
			Assert.Equal("Finished! Write 3 total entries. 2 successfully imported.", sLast);
		}
		finally
		{
			// The subtree may already be gone, or the import may not have rebuilt it, so errors
			// here are ignored.
			try { oDs.Ldap.deleteEntry(sOu, true); } catch (Exception) { }
			File.Delete(sFile);
		}
	}

	// the mail boxes screen lists the numbers whose UMS mail box the server recorded (umatMailPath)
	[Fact]
	public void MailBoxesListTheNumbersWithAMailBox()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		// Next(99999) gives 0 to 99998, so tags run from 900000 to 999998. A clash with a leftover
		// entry is unlikely but possible.
		string sTag = (900000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sTag));
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "5"));
		oAttrs.Add("umatMailPath", new CAttribute("umatMailPath", "/hd/storage/UMS_UMS/" + sTag));
		CLdapEntry oEntry = oLdap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM), "cmatTag", sTag,
			new string[] { "cmocAddress", "mdocMediaAddr", "umocMailAddr" }, oAttrs);
		try
		{
			weltedex.ui.ums.service.UnifiedMessageBoxFrm oFrm = new weltedex.ui.ums.service.UnifiedMessageBoxFrm(oNode);
			MnmItem oRow = null;
			// The screen's row is matched by Id. Its fourth column is expected to show the mail
			// path.
			foreach (MnmItem oItem in ((ListView)Field(oFrm, "lvMailBox")).Items)
				if (oItem.Id == sTag) oRow = oItem;
			Assert.NotNull(oRow);
			Assert.Equal("/hd/storage/UMS_UMS/" + sTag, oRow.SubItems[3].Text);
		}
		finally
		{
			oLdap.deleteEntry(oEntry.getDn());
		}
	}

	// the move dialog leaves a successful move reply that names another server's session to that server's screens
	[Fact]
	public void MoveMailDialogIgnoresAnotherServersReply()
	{
		MenuNode oNode = Login();
		// The provider points at port 1 and never connects.
		weltedex.sscp.provider.SscpUmsProvider oProvider = new weltedex.sscp.provider.SscpUmsProvider("127.0.0.1", 1);
		System.Windows.Forms.Timer oCloser = new System.Windows.Forms.Timer();
		oCloser.Interval = 200;
		// OpenForms is copied first, because closing a form changes the collection being
		// enumerated. Ticks of this Forms timer run inside the message box's own modal loop.
		oCloser.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.Close(); };
		oCloser.Start();	// the list's own request fails on the unconnected provider with a message box
		weltedex.ui.ums.service.MailListFrm oList = new weltedex.ui.ums.service.MailListFrm(oNode, oProvider, "1", "1");
		oCloser.Stop();
		weltedex.ui.ums.service.MoveMailDirectoryFrm oMove = new weltedex.ui.ums.service.MoveMailDirectoryFrm(oList, oNode, oProvider);
		oMove.Show();
		weltedex.sscp.manager.SSCPOperateMail oReply = new weltedex.sscp.manager.SSCPOperateMail("OperateMail", 0);
		oReply.ResultId = 0;
		oReply.MessageType = 2;
		oMove.GetType().GetMethod("SSCPSessionEvent", F).Invoke(oMove, new object[] { 1502, 2, 0u, "request", oReply, "127.0.0.2" });
		// The dialog is still open, so it did not act on the other server's reply.
		Assert.False(oMove.IsDisposed);
		oMove.Close();
	}

	// the login's SSCP sessions, once the stand-in's server of this kind is bound
	static void Connect(MenuNode oNode, Func<weltedex.session.SscpServerConnector, weltedex.sscp.provider.SscpProvider> oServer)
	{
		DServer oDs = (DServer)oNode.DS;
		oDs.SscpConnector = new weltedex.session.SscpServerConnector(oNode);
		// This polls for up to 100 × 100 ms until the selected provider exists and is connected.
		// If it never connects, nothing fails here; the steps that need the session fail later.
		for (int i = 0; i < 100 && (oServer(oDs.SscpConnector) == null || !oServer(oDs.SscpConnector).isConnected()); i++) Thread.Sleep(100);
	}

	// the screen's filter box searched for a word, as Find does
	static ListView Find(object oFrm, string sWord, string sList)
	{
		object oFilter = Field(oFrm, "m_oFilterBox");
		((ComboBox)Field(oFilter, "cbSearch1")).Text = sWord;
		oFilter.GetType().GetMethod("btnFind_Click", F).Invoke(oFilter, new object[] { null, EventArgs.Empty });
		ListView lv = (ListView)Field(oFrm, sList);
		IntPtr h = lv.Handle;	// the selection of a list lives in its window
		return lv;
	}

	// waits, with the window's messages running, until the stand-in logged a line holding every text
	internal static void Logged(params string[] asText)
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		bool bFound = false;
		// The loop makes up to 100 passes, sleeping 100 ms after each. DoEvents lets work posted
		// to this thread run between reads of the log.
		for (int i = 0; i < 100 && !bFound; i++, Thread.Sleep(100))
		{
			Application.DoEvents();
			// FileShare.ReadWrite lets the log be opened while its writer still holds it. Each
			// pass reads the whole file again.
			using (StreamReader oLog = new StreamReader(new FileStream(Path.Combine(sDir, ".run", "pbxd", "pbxd.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				foreach (string sLine in oLog.ReadToEnd().Split('\n'))
					bFound |= Array.TrueForAll(asText, t => sLine.Contains(t));
		}
		Assert.True(bFound, string.Join(" ", asText));
	}

	// Create Mail Boxes sends the create request for a number of a pool with a UMS cluster and the box's path lands on
	// the number; Synchronize Mail Boxes lists it and sends it the synchronize request
	[Fact]
	public void MailBoxScreensCreateAndSynchronizeTheBoxOnTheUmsServer()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sTag = (900000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cn", new CAttribute("cn", "u" + sTag));
		oAttrs.Add("umatUMSList", new CAttribute("umatUMSList", "1"));
		// Number, pool and cluster are chained: the number names the pool through cmatAddrPoolId,
		// and the pool names the UMS cluster through cmatUMSClusterId.
		CLdapEntry oCluster = oLdap.createCommonEntry(Common.PATH_UMS_PREFERENCE, "umatTag", sTag, new string[] { "umocMailCluster" }, oAttrs);
		oAttrs = new Hashtable();
		oAttrs.Add("cn", new CAttribute("cn", "p" + sTag));
		oAttrs.Add("cmatUMSClusterId", new CAttribute("cmatUMSClusterId", sTag));
		CLdapEntry oPool = oLdap.createCommonEntry(Common.PATH_MEDIA_ADDRESSPOOL, "cmatTag", sTag, new string[] { "cmocAddressPool" }, oAttrs);
		oAttrs = new Hashtable();
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "5"));
		oAttrs.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", sTag));
		CLdapEntry oNumber = oLdap.createCommonEntry(Common.PATH_PHONE_NUM, "cmatTag", sTag, new string[] { "cmocAddress", "mdocMediaAddr", "umocMailAddr" }, oAttrs);
		Connect(oNode, c => c.getUmsSscpConnection("127.0.0.1"));
		try
		{
			weltedex.ui.ums.service.MessageBoxCreateFrm oCreate = new weltedex.ui.ums.service.MessageBoxCreateFrm(oNode);
			// Filtering by the new tag makes the first row the number just created.
			Find(oCreate, sTag, "lvMailBox").Items[0].Selected = true;
			oCreate.GetType().GetMethod("miOperate_Click", F).Invoke(oCreate, new object[] { null, EventArgs.Empty });
			Logged("<Type v=\"1\" /><MailBox ai=\"" + sTag + "\" />", "success");
			// The create request's success leaves the box's path on the number's umatMailPath.
			Assert.Equal("/hd/storage/UMS_UMS/" + sTag, ((CAttribute)oLdap.getProperty(oNumber.getDn())["umatMailPath"]).Value);

			weltedex.ui.ums.service.SynchronizeMessageBoxFrm oSync = new weltedex.ui.ums.service.SynchronizeMessageBoxFrm(oNode);
			Find(oSync, sTag, "lvMailBox").Items[0].Selected = true;
			// The handler is taken from MessageBoxCreateFrm and run on oSync. Reflection accepts
			// this only because oSync is an instance of that type.
			typeof(weltedex.ui.ums.service.MessageBoxCreateFrm).GetMethod("miOperate_Click", F).Invoke(oSync, new object[] { null, EventArgs.Empty });
			Logged("<Type v=\"2\" /><MailBox ai=\"" + sTag + "\" />", "success");
		}
		finally
		{
			((DServer)oNode.DS).SscpConnector.Dispose();
			// Entries are deleted number first, then pool, then cluster, the reverse of how they
			// point to each other.
			oLdap.deleteEntry(oNumber.getDn());
			oLdap.deleteEntry(oPool.getDn());
			oLdap.deleteEntry(oCluster.getDn());
		}
	}

	// Service Addresses shows a number's ring-back file; RBT Synchronize's File tab shows the number's file that the
	// media server lacks and asks that server to take it
	[Fact]
	public void RbtSynchronizeSendsTheFileTheMediaServerLacks()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sTag = (900000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sTag));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "5"));
		// The ring-back and media-file attributes name the same file.
		oAttrs.Add("mdatRBT", new CAttribute("mdatRBT", "r" + sTag + ".wav"));
		oAttrs.Add("mdatMediaFile", new CAttribute("mdatMediaFile", "r" + sTag + ".wav"));
		CLdapEntry oNumber = oLdap.createCommonEntry(Common.PATH_PHONE_NUM, "cmatTag", sTag, new string[] { "cmocAddress", "mdocMediaAddr" }, oAttrs);
		Connect(oNode, c => c.getRbtSscpConnection("127.0.0.1"));
		try
		{
			ListView lvAddress = Find(new weltedex.ui.media.service_users.ServiceAddressFrm(oNode), sTag, "lvAddress");
			Assert.Equal("r" + sTag + ".wav", lvAddress.Items[0].SubItems[3].Text);

			weltedex.ui.media.service.RBTSynchronizeFrm oFrm = new weltedex.ui.media.service.RBTSynchronizeFrm(oNode);
			// The window is created before its tab is switched.
			IntPtr h = oFrm.Handle;
			((TabControl)Field(oFrm, "tcSync")).SelectedIndex = 1;
			ListView lvFile = Find(oFrm, "r" + sTag, "lvFile");
			// The fifth column is expected to show the media server that lacks the file.
			Assert.Equal("127.0.0.1", lvFile.Items[0].SubItems[4].Text);
			lvFile.Items[0].Selected = true;
			Click(oFrm, "miSynchronize_Click");
			// The request line must carry the file name, and the server must log success for it.
			Logged("<Info type=\"7\" /><Addr v=\"r" + sTag + ".wav\" />", "success");
		}
		finally
		{
			((DServer)oNode.DS).SscpConnector.Dispose();
			oLdap.deleteEntry(oNumber.getDn());
		}
	}

	// a package without announcements, listed after one with them, takes none of that package's announcements
	[Fact]
	public void PackageWithoutAnnouncementsHasNoneOfThePackageBefore()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		int nTag = 900000 + new Random().Next(99999);
		string sAnn = nTag.ToString(), sWith = (nTag + 1).ToString(), sWithout = (nTag + 2).ToString();
		Hashtable oAttrs = new Hashtable();
		// The tags are consecutive: nTag is the announcement, nTag+1 the package with it and
		// nTag+2 the package without it.
		oAttrs.Add("mdatTag", new CAttribute("mdatTag", sAnn, true));
		oAttrs.Add("mdatAnnouncement", new CAttribute("mdatAnnouncement", "id=1&active=1&version=1.0", false));
		CLdapEntry oAnn = oLdap.createCommonEntry(Common.PATH_MEDIA_ANNOUNCEMENT, "mdatTag", sAnn, "mdocAnnouncement", oAttrs);
		ArrayList oEntries = new ArrayList();
		foreach (string sTag in new string[] { sWith, sWithout })
		{
			oAttrs = new Hashtable();
			oAttrs.Add("mdatTag", new CAttribute("mdatTag", sTag, true));
			oAttrs.Add("mdatPackVersion", new CAttribute("mdatPackVersion", "1.0", false));
			oAttrs.Add("mdatLang", new CAttribute("mdatLang", "1", false));
			// Only the first package gets mdatAnnRef. The second has no announcement reference.
			if (sTag == sWith) oAttrs.Add("mdatAnnRef", new CAttribute("mdatAnnRef", sAnn, false));
			oEntries.Add(oLdap.createCommonEntry(Common.PATH_MEDIA_PACKAGE, "mdatTag", sTag, "mdocPackage", oAttrs));
		}
		try
		{
			weltedex.ui.media.announcement.PackageManagementFrm oPackages = new weltedex.ui.media.announcement.PackageManagementFrm(oNode);
			oPackages.GetType().GetMethod("LoadPackageList", F).Invoke(oPackages, new object[] { 0 });
			ArrayList oIds = new ArrayList();
			// The empty check runs only for the row of the package without announcements.
			foreach (RowItem oRow in ((CTable)Field(oPackages, "tPackageList")).TableModel.Rows)
			{
				oIds.Add(oRow.Id);
				if (oRow.Id == sWithout) Assert.Empty(oRow.AnnouncementList);
			}
			// This proves that row was listed, so the check inside the loop really ran.
			Assert.Contains(sWithout, oIds.ToArray());
		}
		finally
		{
			foreach (CLdapEntry oEntry in oEntries) oLdap.deleteEntry(oEntry.getDn());
			oLdap.deleteEntry(oAnn.getDn());
		}
	}

	// deleting the package of version 1 keeps the announcement value of version 10
	[Fact]
	public void PackageDeleteKeepsTheAnnouncementOfALongerVersion()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		int nTag = 900000 + new Random().Next(99999);
		string sAnn = nTag.ToString(), sOne = (nTag + 1).ToString(), sTen = (nTag + 2).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("mdatTag", new CAttribute("mdatTag", sAnn, true));
		// The two values differ only in version, 1 against 10. A match on the text "version=1"
		// alone would also hit the value with version 10.
		oAttrs.Add("mdatAnnouncement", new CAttribute("mdatAnnouncement", new ArrayList(new string[] { "id=1&active=1&version=1", "id=1&active=0&version=10" }), false));
		CLdapEntry oAnn = oLdap.createCommonEntry(Common.PATH_MEDIA_ANNOUNCEMENT, "mdatTag", sAnn, "mdocAnnouncement", oAttrs);
		ArrayList oEntries = new ArrayList();
		foreach (string sTag in new string[] { sOne, sTen })
		{
			oAttrs = new Hashtable();
			oAttrs.Add("mdatTag", new CAttribute("mdatTag", sTag, true));
			oAttrs.Add("mdatPackVersion", new CAttribute("mdatPackVersion", sTag == sOne ? "1" : "10", false));
			oAttrs.Add("mdatLang", new CAttribute("mdatLang", "1", false));
			oAttrs.Add("mdatAnnRef", new CAttribute("mdatAnnRef", sAnn, false));
			oEntries.Add(oLdap.createCommonEntry(Common.PATH_MEDIA_PACKAGE, "mdatTag", sTag, "mdocPackage", oAttrs));
		}
		try
		{
			weltedex.ui.media.announcement.PackageManagementFrm oPackages = new weltedex.ui.media.announcement.PackageManagementFrm(oNode);
			IntPtr h = oPackages.Handle;
			oPackages.GetType().GetMethod("LoadPackageList", F).Invoke(oPackages, new object[] { 0 });
			foreach (RowItem oRow in ((CTable)Field(oPackages, "tPackageList")).TableModel.Rows)
				if (oRow.Id == sOne) oPackages.GetType().GetField("m_oSelectedItem", F).SetValue(oPackages, oRow);
			weltedex.sscp.manager.SSCPResult oResult = new weltedex.sscp.manager.SSCPResult("", 0);
			// ResultId 0 is the successful reply these tests use.
			oResult.ResultId = 0;
			System.Windows.Forms.Timer oCloser = new System.Windows.Forms.Timer();
			oCloser.Interval = 200;
			oCloser.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.Close(); };
			oCloser.Start();
			try { oPackages.Event_SSCP_DeleteMSFile(oResult, "127.0.0.1"); }
			finally { oCloser.Stop(); }
			// Only the version-10 value may remain on the announcement.
			Assert.Equal(new object[] { "id=1&active=0&version=10" }, ((CAttribute)oLdap.getProperty(oAnn.getDn())["mdatAnnouncement"]).getValues().ToArray());
		}
		finally
		{
			// Each delete has its own try, so an entry already removed does not stop the others.
			foreach (CLdapEntry oEntry in oEntries) try { oLdap.deleteEntry(oEntry.getDn()); } catch (Exception) { }
			try { oLdap.deleteEntry(oAnn.getDn()); } catch (Exception) { }
		}
	}

	// the media server's successful ready-send reply starts the package upload's FTP thread
	[Fact]
	public void PackageUploadStartsTheFtpThreadOnReadySend()
	{
		weltedex.ui.media.announcement.Prop.PackageUploadFrm oFrm = new weltedex.ui.media.announcement.Prop.PackageUploadFrm(null, Login());
		weltedex.sscp.manager.SSCPReadySendFile oReady = new weltedex.sscp.manager.SSCPReadySendFile("ReadySendFile", 0);
		oReady.ResultId = 0;
		oFrm.Event_SSCP_ReadySendFile(oReady, "127.0.0.1");
		((System.Timers.Timer)Field(oFrm, "m_oProgressTimer")).Stop();
		// Any state other than Unstarted means Start was called on the FTP thread.
		Assert.NotEqual(ThreadState.Unstarted, ((Thread)Field(oFrm, "m_oFtpStart")).ThreadState);
	}

	// a package file of one package uploaded to two checked clusters of the seed's media server is recorded for both, the
	// dialog changed on its window's thread
	[Fact]
	public void PackageOfOneFileIsRecordedForEveryCheckedCluster()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		int nTag = 900000 + new Random().Next(99999);
		// Prefixing "9." to the tag makes the package version unique per run. It also names the
		// FTP folder removed in cleanup.
		string sVersion = "9." + nTag;
		string[] sNames = { "mc" + nTag, "mc" + (nTag + 1) };
		ArrayList oEntries = new ArrayList();
		foreach (string sName in sNames)
		{
			Hashtable oAttrs = new Hashtable();
			oAttrs.Add("cn", new CAttribute("cn", sName, false));
			oAttrs.Add("mdatMSList", new CAttribute("mdatMSList", "1", false));
			// Each cluster's mdatTag is its name without "mc", so nTag and nTag+1.
			oEntries.Add(oLdap.createCommonEntry(Common.PATH_MEDIA_PREFERENCE, "mdatTag", sName.Substring(2), "mdocMediaCluster", oAttrs));
		}
		string sZip = Path.Combine(Path.GetTempPath(), "package" + nTag);
		Directory.CreateDirectory(sZip);
		File.WriteAllText(Path.Combine(sZip, "package_info.xml"),
			"<PackageList><Package version=\"" + sVersion + "\" lang=\"2\" desc=\"d\" destributed=\"1\"><Announcement announ_id=\"" + nTag +
			"\" lang=\"2\" announ_name=\"a\" filename=\"a.pma\" desc=\"d\" media_type=\"1\" /></Package></PackageList>");
		Connect(oNode, c => c.getRbtSscpConnection("127.0.0.1"));
		weltedex.ui.media.announcement.PackageManagementFrm oPackages = new weltedex.ui.media.announcement.PackageManagementFrm(oNode);
		oPackages.MaxPackageID = nTag;
		weltedex.ui.media.announcement.Prop.PackageUploadFrm oFrm = new weltedex.ui.media.announcement.Prop.PackageUploadFrm(oPackages, oNode);
		// The window is created so that updates sent back from the upload's threads have a window
		// to run on.
		IntPtr h = oFrm.Handle;
		System.Windows.Forms.Timer oCloser = new System.Windows.Forms.Timer();
		oCloser.Interval = 200;
		oCloser.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.Close(); };
		try
		{
			// what Upload does with the package file opened and both clusters checked, up to the FTP thread's work
			CheckedListBox cklbPrefs = (CheckedListBox)Field(oFrm, "cklbPrefs");
			// The two new clusters are checked by their display text.
			for (int i = 0; i < cklbPrefs.Items.Count; i++)
				if (Array.IndexOf(sNames, cklbPrefs.Items[i].ToString()) >= 0) cklbPrefs.SetItemChecked(i, true);
			oFrm.GetType().GetField("m_sZipPath", F).SetValue(oFrm, sZip);
			Assert.True(oFrm.LoadPackageXmlData());
			ArrayList oPrefs = (ArrayList)Field(oFrm, "m_oPrefList");
			// The preference list and the cluster list are filled as Upload would fill them for
			// the checked clusters.
			oPrefs.AddRange(sNames);
			oFrm.GetType().GetField("m_oClusterList", F).SetValue(oFrm, Common.GetMediaClusterList(oNode, oPrefs));
			// the upload's threads leave the dialog's changes to the window's thread
			Thread oWindowThread = Thread.CurrentThread;
			// The list is synchronized because these handlers may fire on the FTP thread.
			ArrayList oOffThread = ArrayList.Synchronized(new ArrayList());
			foreach (string sControl in new string[] { "lbProgressText", "tbUpdateContents" })
				((Control)Field(oFrm, sControl)).TextChanged += delegate { if (Thread.CurrentThread != oWindowThread) oOffThread.Add(sControl); };
			((Control)Field(oFrm, "btnCancel")).EnabledChanged += delegate { if (Thread.CurrentThread != oWindowThread) oOffThread.Add("btnCancel"); };
			oCloser.Start();
			weltedex.sscp.manager.SSCPReadySendFile oReady = new weltedex.sscp.manager.SSCPReadySendFile("ReadySendFile", 0);
			oReady.ResultId = 0;
			oFrm.Event_SSCP_ReadySendFile(oReady, "127.0.0.1");	// the media server's reply starts the timer and the FTP thread
			Thread oFtp = (Thread)Field(oFrm, "m_oFtpStart");
			// This waits up to 200 × 50 ms for the FTP thread, pumping messages so updates it
			// posted to the window can run. One more DoEvents after the wait runs what it posted
			// last.
			for (int i = 0; i < 200 && oFtp.IsAlive; i++, Thread.Sleep(50)) Application.DoEvents();
			Application.DoEvents();
			foreach (string sName in sNames)
				Assert.Single(oLdap.searchDirectory("(&(mdatPackVersion=" + sVersion + ")(cmatMediaClusterId=" + sName.Substring(2) + "))", Common.PATH_MEDIA_PACKAGE));
			// No watched control changed off the window's thread.
			Assert.Empty(oOffThread.ToArray());
		}
		finally
		{
			oCloser.Stop();
			// The upload made these entries under names the test doesn't hold, so they are found
			// by version and by announcement id.
			foreach (CLdapEntry oEntry in oLdap.searchDirectory("(mdatPackVersion=" + sVersion + ")", Common.PATH_MEDIA_PACKAGE)) oLdap.deleteEntry(oEntry.getDn());
			foreach (CLdapEntry oEntry in oLdap.searchDirectory("(mdatAnnounId=" + nTag + ")", Common.PATH_MEDIA_ANNOUNCEMENT)) oLdap.deleteEntry(oEntry.getDn());
			foreach (CLdapEntry oEntry in oEntries) oLdap.deleteEntry(oEntry.getDn());
			((DServer)oNode.DS).SscpConnector.Dispose();
			if (Directory.Exists(sZip)) Directory.Delete(sZip, true);
			string sDir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
			// This is the folder the upload wrote on the FTP root for this version.
			sDir = Path.Combine(sDir, ".run", "ftp", "root", "hd", "minetor", "sys_announ", sVersion);
			if (Directory.Exists(sDir)) Directory.Delete(sDir, true);
			if (!oFrm.IsDisposed) oFrm.Dispose();
		}
	}

	// a package whose media file the media server's FTP refuses is not recorded as uploaded
	[Fact]
	public void PackageWhoseFileFailsToUploadIsNotRecorded()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		int nTag = 900000 + new Random().Next(99999);
		string sVersion = "9." + nTag;
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cn", new CAttribute("cn", "mc" + nTag, false));
		oAttrs.Add("mdatMSList", new CAttribute("mdatMSList", "1", false));
		CLdapEntry oCluster = oLdap.createCommonEntry(Common.PATH_MEDIA_PREFERENCE, "mdatTag", nTag.ToString(), "mdocMediaCluster", oAttrs);
		string sZip = Path.Combine(Path.GetTempPath(), "package" + nTag);
		Directory.CreateDirectory(sZip);
		File.WriteAllText(Path.Combine(sZip, "package_info.xml"),
			"<PackageList><Package version=\"" + sVersion + "\" lang=\"2\" desc=\"d\" destributed=\"1\"><Announcement announ_id=\"" + nTag +
			"\" lang=\"2\" announ_name=\"a\" filename=\"a.pma\" desc=\"d\" media_type=\"1\" /></Package></PackageList>");
		// The media file itself is written here, so the upload has a file to send.
		File.WriteAllText(Path.Combine(sZip, "a.pma"), "pma");
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		sDir = Path.Combine(sDir, ".run", "ftp", "root", "hd", "minetor", "sys_announ", sVersion);
		Directory.CreateDirectory(Path.Combine(sDir, "ENG", "a.pma"));	// a folder in the file's place: the server refuses the file
		Connect(oNode, c => c.getRbtSscpConnection("127.0.0.1"));
		weltedex.ui.media.announcement.PackageManagementFrm oPackages = new weltedex.ui.media.announcement.PackageManagementFrm(oNode);
		oPackages.MaxPackageID = nTag;
		weltedex.ui.media.announcement.Prop.PackageUploadFrm oFrm = new weltedex.ui.media.announcement.Prop.PackageUploadFrm(oPackages, oNode);
		IntPtr h = oFrm.Handle;
		System.Windows.Forms.Timer oCloser = new System.Windows.Forms.Timer();
		oCloser.Interval = 200;
		oCloser.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.Close(); };
		try
		{
			CheckedListBox cklbPrefs = (CheckedListBox)Field(oFrm, "cklbPrefs");
			cklbPrefs.SetItemChecked(cklbPrefs.FindStringExact("mc" + nTag), true);
			oFrm.GetType().GetField("m_sZipPath", F).SetValue(oFrm, sZip);
			Assert.True(oFrm.LoadPackageXmlData());
			ArrayList oPrefs = (ArrayList)Field(oFrm, "m_oPrefList");
			oPrefs.Add("mc" + nTag);
			oFrm.GetType().GetField("m_oClusterList", F).SetValue(oFrm, Common.GetMediaClusterList(oNode, oPrefs));
			// FTPUpload is called without the ready-send handler, which would start this timer, so
			// a timer is put in place first.
			oFrm.GetType().GetField("m_oProgressTimer", F).SetValue(oFrm, new System.Timers.Timer(500));
			oCloser.Start();
			// FTPUpload runs on the test thread here, so the check below needs no wait.
			oFrm.GetType().GetMethod("FTPUpload", F).Invoke(oFrm, null);
			Assert.Empty(oLdap.searchDirectory("(mdatPackVersion=" + sVersion + ")", Common.PATH_MEDIA_PACKAGE));
		}
		finally
		{
			oCloser.Stop();
			foreach (CLdapEntry oEntry in oLdap.searchDirectory("(mdatPackVersion=" + sVersion + ")", Common.PATH_MEDIA_PACKAGE)) oLdap.deleteEntry(oEntry.getDn());
			foreach (CLdapEntry oEntry in oLdap.searchDirectory("(mdatAnnounId=" + nTag + ")", Common.PATH_MEDIA_ANNOUNCEMENT)) oLdap.deleteEntry(oEntry.getDn());
			oLdap.deleteEntry(oCluster.getDn());
			((DServer)oNode.DS).SscpConnector.Dispose();
			if (Directory.Exists(sZip)) Directory.Delete(sZip, true);
			// The folder was made before the try, so it exists to be removed.
			Directory.Delete(sDir, true);
			if (!oFrm.IsDisposed) oFrm.Dispose();
		}
	}

	// runs a handler with every message box it raises closed
	static void Click(object o, string sHandler)
	{
		System.Windows.Forms.Timer oCloser = new System.Windows.Forms.Timer();
		oCloser.Interval = 200;
		// The forms are copied before any is closed, as the collection changes while they close.
		oCloser.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.Close(); };
		oCloser.Start();
		// Reflection wraps anything the handler throws in TargetInvocationException. The timer is
		// stopped in either case.
		try { o.GetType().GetMethod(sHandler, F).Invoke(o, new object[] { null, EventArgs.Empty }); }
		finally { oCloser.Stop(); }
	}
}
