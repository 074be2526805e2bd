using System;
using System.Collections;
using System.IO;
using System.Reflection;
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
	const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;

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
		return o.GetType().GetField(sName, F).GetValue(o);
	}

	// a media cluster made in its dialog from the seed's media server is what the package screen offers
	[Fact]
	public void MediaClusterDialogAddsTheClusterThePackageScreenOffers()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sName = "mc" + Guid.NewGuid().ToString("N").Substring(0, 8);
		weltedex.ui.media.system.MediaServerPreferenceFrm oList = new weltedex.ui.media.system.MediaServerPreferenceFrm(oNode);
		weltedex.ui.media.system.Prop.MediaServerPreferencePropertiesFrm oFrm = new weltedex.ui.media.system.Prop.MediaServerPreferencePropertiesFrm(oList, oNode);
		CTextBox tbName = (CTextBox)Field(oFrm, "tbName");
		tbName.disableFlag();
		tbName.Text = sName;
		ListView lvServers = (ListView)Field(oFrm, "m_lvMediaServer");
		IntPtr hList = lvServers.Handle;	// the selection counts once the list has its window
		lvServers.Items[0].Selected = true;
		oFrm.GetType().GetMethod("btnAdd_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });
		oFrm.GetType().GetMethod("btnOk_Click", F).Invoke(oFrm, new object[] { null, EventArgs.Empty });

		ArrayList oFound = oLdap.searchDirectory("(&(objectClass=mdocMediaCluster)(cn=" + sName + "))", Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));
		Assert.Single(oFound);
		string sTag = ((CAttribute)((CLdapEntry)oFound[0]).Attributes["mdatTag"]).Value;
		string sProfile = Common.GetSearchBaseDnText("apatTag=1," + Common.PATH_MEDIA_PROFILES);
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
			oLdap.removeProperties(sProfile, new ArrayList(new string[] { "cmatMediaClusterId" }));
			if (oIds.Count > 0)
			{
				Hashtable oAttrs = new Hashtable();
				oAttrs.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", oIds, false));
				oLdap.setPropertyMultiValue(sProfile, oAttrs);
			}
		}
	}

	// an LDIF the smart-directory export writes (with the byte-order mark Mono puts first) imports back whole
	[Fact]
	public void LdifExportOfASubtreeImportsBack()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sOu = oDs.Ldap.createOUEntry(Common.PATH_GLOBAL, "ld" + Guid.NewGuid().ToString("N").Substring(0, 8)).getDn();
		oDs.Ldap.createOUEntry(sOu, "child");
		string sFile = Path.GetTempFileName();
		try
		{
			CLDIF oLdif = new CLDIF(oDs.Host, oDs.Port, "cn=Manager," + Common.DN_BASE, "secret");
			oLdif.AddLdifReceiver(delegate(LdifEvent e) { });	// as the progress dialog listens
			oLdif.exportLDIF(sFile, sOu);
			oDs.Ldap.deleteEntry(sOu, true);
			oLdif.importLDIF(sFile, Common.DN_BASE, Common.GetDomainName(Common.DN_BASE));
			oLdif.Disconnect();

			Assert.Single(oDs.Ldap.searchDirectory("(ou=child)", sOu));
		}
		finally
		{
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
}
