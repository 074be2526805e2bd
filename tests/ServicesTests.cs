using System;
using System.Collections;
using System.IO;
using System.Xml;
using Xunit;
using weltedex.ldap;

// Directory rules the console's service screens rely on, against the slapd of scripts/servers.sh.
public class ServicesTests
{
	static CManager Login(out string sBase)
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", "ldap-servers.xml"));
		Func<string, string> fSetting = s => oDoc.SelectSingleNode("/smm/ldap-server/" + s).InnerText;
		sBase = CLDIF.getRootDSE(fSetting("ip"), fSetting("port"));
		return new CManager(fSetting("ip"), fSetting("port"), sBase,
			"cn=" + fSetting("username") + ",ou=_builtInUsers,ou=users," + sBase, fSetting("password"), 10000);
	}

	static CLdapEntry Tagged(CManager oLdap, string sParentDn, string sTag)
	{
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cn", new CAttribute("cn", "p" + sTag));
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sTag));
		return oLdap.createCommonEntry(sParentDn, "cmatTag", sTag, "cmocPartition", oAttrs);
	}

	// the malicious call filter dialog numbers a new filter from the filters alone, not from the
	// numbers stored below each filter
	[Fact]
	public void UidSubOneCountsOnlyTheDirectChildren()
	{
		string sBase;
		CManager oLdap = Login(out sBase);
		string sOu = oLdap.createOUEntry("ou=devices," + sBase, "svc" + Guid.NewGuid().ToString("N").Substring(0, 8)).getDn();
		try
		{
			Tagged(oLdap, sOu, "3");
			Tagged(oLdap, Tagged(oLdap, sOu, "5").getDn(), "40");

			Assert.Equal("6", oLdap.getUidSubOne(sOu, "(cmatTag=*)", "cmatTag"));
			Assert.Equal("41", oLdap.getUid(sOu, "(cmatTag=*)", "cmatTag"));
		}
		finally
		{
			oLdap.deleteEntry(sOu, true);
			oLdap.Disconnect();
		}
	}
}
