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
}
