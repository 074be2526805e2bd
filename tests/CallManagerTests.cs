using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.services.cm.devices;
using weltedex.ui.services.cm.devices.prop;
using weltedex.ui.services.cm.dialplan;
using weltedex.ui.services.cm.dialplan.prop;
using weltedex.ui.services.cm.feature;
using weltedex.ui.services.cm.feature.prop;
using weltedex.ui.services.cm.monitoring;
using weltedex.ui.services.cm.service.template;

// The console's call-manager screens (C10-C14) against the directory and pbxd of scripts/servers.sh, under Xvfb.
public class CallManagerTests
{
	/// <summary>
	/// Private instance members: the dialogs' text boxes, list views and click handlers are all
	/// private, so Field and Click look them up with these flags.
	/// </summary>
	const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>
	/// Returns a "PBX" menu node carrying an open directory connection, as the dialogs expect it
	/// from the console tree, with the user level raised to admin.
	/// </summary>
	static MenuNode Login()
	{
		// The debug view is static, so only the first test in the process creates it.
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		// The search climbs parent directories from the build output until it reaches the folder
		// holding settings/ldap-servers.xml.
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", "ldap-servers.xml"));
		DServer oDs = new DServer();
		// SelectSingleNode gives null for a missing element, so a settings file without host,
		// port, username or password fails here with a NullReferenceException.
		oDs.Host = oDoc.SelectSingleNode("/smm/ldap-server/ip").InnerText;
		oDs.Port = int.Parse(oDoc.SelectSingleNode("/smm/ldap-server/port").InnerText);
		oDs.UserId = oDoc.SelectSingleNode("/smm/ldap-server/username").InnerText;
		oDs.Password = oDoc.SelectSingleNode("/smm/ldap-server/password").InnerText;
		oDs.Connect();
		// Set process-wide before any form is built; tests run one at a time, so no other test
		// sees a different level meanwhile.
		Common.USER_LEVEL = UserLevel.ulAdmin;
		MenuNode oNode = new MenuNode("PBX");
		oNode.DS = oDs;
		return oNode;
	}

	/// <summary>
	/// GetField returns null for a name that does not exist, so a misspelt field name fails with a
	/// NullReferenceException.
	/// </summary>
	static object Field(object o, string sName) { return o.GetType().GetField(sName, F).GetValue(o); }

	static void Type(object o, string sName, string sText)
	{
		CTextBox tb = (CTextBox)Field(o, sName);
		tb.disableFlag();	// as typed: the text differs from the loaded one
		tb.Text = sText;
	}

	/// <summary>
	/// Calls a private event handler directly, with a null sender and EventArgs.Empty, so the click
	/// runs synchronously on the test's thread.
	/// </summary>
	static void Click(object o, string sHandler) { o.GetType().GetMethod(sHandler, F).Invoke(o, new object[] { null, EventArgs.Empty }); }

	/// <summary>
	/// Gives null both when nothing matches and when several entries match; the tests use null to
	/// assert that an entry is gone.
	/// </summary>
	static CLdapEntry Find(MenuNode oNode, string sFilter, string sBase)
	{
		ArrayList oList = ((DServer)oNode.DS).Ldap.searchAllDirectory(sFilter, sBase);
		return oList.Count == 1 ? (CLdapEntry)oList[0] : null;
	}

	static string Value(CLdapEntry oEntry, string sName) { return ((CAttribute)oEntry.Attributes[sName]).Value; }

	// a call manager whose properties don't name http.port is reached on the default port 80
	[Fact]
	public void CallManagerWithoutHttpPortIsReachedOnPort80()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		// "t" and eight hex digits of a new GUID, so repeated runs never collide on the tag.
		string sTag = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
		Hashtable oNew = new Hashtable();
		oNew.Add("cn", new CAttribute("cn", "cm"));
		oNew.Add("apatNetDomain", new CAttribute("apatNetDomain", "name=lan&ip=127.0.0.2"));
		// The properties name http.id but no http.port, which is the case under test.
		oNew.Add("apatProps", new CAttribute("apatProps", "http.id=admin"));
		string sDn = oLdap.createCommonEntry(Common.PATH_DEVICES, "apatTag", sTag, new string[] { "apocDevice", "cmocDevice" }, oNew).getDn();
		try
		{
			// The expected string carries the host from apatNetDomain, port 80 and the id from
			// apatProps, followed by the remaining fields exactly as the call returns them.
			Assert.Equal(new object[] { "127.0.0.2&80&admin&router&TRUE" }, Common.GetCmProfileHostAndPort(oNode, sTag).ToArray());
		}
		finally
		{
			// Deleted even when the assertion fails.
			oLdap.deleteEntry(sDn);
			((DServer)oNode.DS).Disconnect();
		}
	}

	// C10: a preference profile made in its dialog keeps the call manager moved into it, and shows in the list
	[Fact]
	public void PreferenceProfileDialogKeepsThePickedCallManager()
	{
		MenuNode oNode = Login();
		string sName = "cmt" + Guid.NewGuid().ToString("N").Substring(0, 8);
		CallManagerPreferenceFrm oList = new CallManagerPreferenceFrm(oNode);
		PreferenceProfilePropertiesFrm oFrm = new PreferenceProfilePropertiesFrm(oList, oNode);
		oFrm.Show();	// a list view selects only once its window exists (as when the dialog is shown)
		Type(oFrm, "tbClusterProfile", sName);
		ListView lvCm = (ListView)Field(oFrm, "m_lvCm");
		// Takes the first call manager offered, so the directory must hold at least one.
		string sCm = ((MnmItem)lvCm.Items[0]).Id;
		// Select, then Add moves the item into the profile, then OK stores the profile.
		lvCm.Items[0].Selected = true;
		Click(oFrm, "btnAdd_Click");
		Click(oFrm, "btnOk_Click");

		CLdapEntry oProfile = Find(oNode, "(cn=" + sName + ")", Common.PATH_PREFERENCE_PROFILES);
		try
		{
			Assert.Equal(sCm, Value(oProfile, "cmatCmList"));
			// The new profile is expected in the last row of the list form, with its name in the
			// second column.
			Assert.Equal(sName, oList.GetLvControl().Items[oList.GetLvControl().Items.Count - 1].SubItems[1].Text);
		}
		finally
		{
			((DServer)oNode.DS).Ldap.deleteEntry(oProfile.getDn());
		}
	}

	// C11: a digit map made in its dialog is an address of the digit-map type
	[Fact]
	public void DigitMapDialogAddsADigitMapAddress()
	{
		MenuNode oNode = Login();
		PhoneNumberDigitMapPropertiesFrm oFrm = new PhoneNumberDigitMapPropertiesFrm(null, oNode);
		Type(oFrm, "tbDigitPattern", "3[0-9]..");
		string sDesc = "cmt" + Guid.NewGuid().ToString("N").Substring(0, 8);
		Type(oFrm, "tbDescription", sDesc);
		Click(oFrm, "btnOk_Click");

		// The entry is deleted before the asserts so that a failing assertion leaves nothing
		// behind.
		CLdapEntry oMap = Find(oNode, "(description=" + sDesc + ")", Common.PATH_DIGIT_MAP);
		((DServer)oNode.DS).Ldap.deleteEntry(oMap.getDn());
		Assert.Equal("3[0-9]..", Value(oMap, "cmatAddressString"));
		Assert.Equal(Common.CMAT_ADDRT_PHONENUMBER_DIGITMAP.ToString(), Value(oMap, "cmatAddressT"));
	}

	// C12: a park number made in its dialog lands in the park pool as a park address
	[Fact]
	public void ParkDialogAddsAParkAddress()
	{
		MenuNode oNode = Login();
		// Random.Next(1000) gives 0 to 999, so the number lies between 8000 and 8999.
		string sNumber = (8000 + new Random().Next(1000)).ToString();
		ParkPropertiesFrm oFrm = new ParkPropertiesFrm(null, oNode);
		Type(oFrm, "tbParkAddressName", sNumber);
		Click(oFrm, "btnOk_Click");

		CLdapEntry oPark = Find(oNode, "(cmatAddressString=" + sNumber + ")", Common.PATH_PARK_POOL);
		((DServer)oNode.DS).Ldap.deleteEntry(oPark.getDn());
		Assert.Equal("7", Value(oPark, "cmatAddressT"));
	}

	// C13: a call the call manager reports shows in the monitoring table under its calling and called numbers
	[Fact]
	public void ActiveCallMonitoringShowsTheCallManagersCall()
	{
		string sId;
		using (TcpClient oControl = new TcpClient("127.0.0.1", 5990))
		{
			// The control port takes one text command per line; the reply's second space-separated
			// word is taken as the call id.
			byte[] abLine = Encoding.ASCII.GetBytes("call add 3901 3902\n");
			oControl.GetStream().Write(abLine, 0, abLine.Length);
			sId = new StreamReader(oControl.GetStream()).ReadLine().Split(' ')[1];
		}
		MenuNode oNode = Login();
		// The first default call manager's connection data, used in the finally block to drop the
		// call again.
		ConnectInfo oCm = CmDataFactory.getDefCmConnectInfos(oNode)[0];
		// The form is hosted in a shown window so its polling can run through the message loop.
		Form oWindow = new Form();
		ActiveCallFrm oFrm = new ActiveCallFrm(oNode);
		oWindow.Controls.Add(oFrm);
		oWindow.Show();
		try
		{
			RowItem oRow = null;	// a failed poll is retried after 10 s
			// Up to 250 rounds 100 ms apart, about 25 s in all; Thread.Sleep sits in the increment
			// clause, so it runs after each round's body.
			for (int i = 0; i < 250 && oRow == null; i++, Thread.Sleep(100))
			{
				// Pumps pending messages so the form's polling can fill the table between sleeps.
				Application.DoEvents();
				foreach (RowItem oItem in oFrm.GetActiveCallLvControl().TableModel.Rows)
					if (oItem.Cells[1].Text == sId) oRow = oItem;
			}
			// If the call never showed up, oRow is still null and the test fails here; columns 4
			// and 6 hold the calling and called numbers.
			Assert.Equal("3901", oRow.Cells[4].Text);
			Assert.Equal("3902", oRow.Cells[6].Text);
		}
		finally
		{
			new http.CSocketMgr(oCm.Host, oCm.HttpPort, 1024, 5000, oCm.HttpAuth, oCm.HttpId, oCm.HttpPassword).DropActiveCall(sId);
			oWindow.Close();
		}
	}

	// C14: the seed's schedule template is what the tree offers, and its editor lists the schedules stored in it
	[Fact]
	public void ScheduleTemplateEditorListsTheTemplatesSchedules()
	{
		MenuNode oNode = Login();
		// The seed's template is expected to be the only match; otherwise Find returns null.
		CLdapEntry oTemplate = Find(oNode, "(&(objectClass=person)(cn=workingday))", Common.PATH_SCHEDULE_TEMPLATE);
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("apatSchedule", new CAttribute("apatSchedule", "sche_id=7&sche_name=office&sche_desc=weekdays", false));
		((DServer)oNode.DS).Ldap.setPropertyMultiValue(oTemplate.getDn(), oAttrs);
		try
		{
			// The node wraps the directory entry the way the tree hands a template to its editor.
			MenuNode oTemplateNode = new MenuNode("workingday");
			oTemplateNode.SetLdapEntry(oTemplate);
			ScheduleTemplateFrm oFrm = new ScheduleTemplateFrm(oNode, oTemplateNode);
			oFrm.LoadScheduleList();

			RowItem oRow = (RowItem)((CTable)Field(oFrm, "tSchList")).TableModel.Rows[0];
			// The row's Id comes from sche_id and its second cell from sche_name.
			Assert.Equal("7", oRow.Id);
			Assert.Equal("office", oRow.Cells[1].Text);
		}
		finally
		{
			// An empty list of values clears apatSchedule, which puts the template back as it was
			// before the test.
			oAttrs["apatSchedule"] = new CAttribute("apatSchedule", new ArrayList(), false);
			((DServer)oNode.DS).Ldap.setPropertyMultiValue(oTemplate.getDn(), oAttrs);
		}
	}

	// runs a handler with every message box it raises answered Yes
	static void ClickYes(object o, string sHandler)
	{
		// A Forms timer ticks on the UI thread; while the handler is blocked in a message box's
		// modal loop, that loop keeps pumping messages, so the ticks still fire every 200 ms.
		System.Windows.Forms.Timer oAnswer = new System.Windows.Forms.Timer();
		oAnswer.Interval = 200;
		// OpenForms is copied first because setting DialogResult closes a modal form, which
		// changes the collection during enumeration.
		oAnswer.Tick += delegate { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.DialogResult = DialogResult.Yes; };
		oAnswer.Start();
		try { Click(o, sHandler); }
		finally { oAnswer.Stop(); }
	}

	/// <summary>
	/// Creates an entry under sPath with a tag obtained from getUid; asAttrs alternates attribute
	/// name and value, so it must have an even count.
	/// </summary>
	static CLdapEntry Entry(MenuNode oNode, string sPath, string sClass, params string[] asAttrs)
	{
		string sTag = ((DServer)oNode.DS).Ldap.getUid(sPath, "(cmatTag=*)", "cmatTag");
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
		for (int i = 0; i < asAttrs.Length; i += 2) oAttrs.Add(asAttrs[i], new CAttribute(asAttrs[i], asAttrs[i + 1], false));
		return ((DServer)oNode.DS).Ldap.createCommonEntry(sPath, "cmatTag", sTag, sClass, oAttrs);
	}

	// a routing list whose description is cleared in its dialog keeps no description
	[Fact]
	public void RoutingListDialogRemovesAClearedDescription()
	{
		MenuNode oNode = Login();
		string sName = "cmt" + Guid.NewGuid().ToString("N").Substring(0, 8);
		CLdapEntry oGroup = Entry(oNode, Common.PATH_ROUTING_GROUP, "cmocRoutingGroup", "cn", sName);
		// The list refers to the group by the group's cmatTag, with -1 for calling and called.
		CLdapEntry oList = Entry(oNode, Common.PATH_ROUTING_LIST, "cmocRoutingList", "cn", sName, "description", "old",
			"cmatRoutingGroupList", "gid=" + Value(oGroup, "cmatTag") + "&calling=-1&called=-1");
		try
		{
			RoutingListPropertiesFrm oFrm = new RoutingListPropertiesFrm(null, oNode, oList.getDn());
			Type(oFrm, "tbDescription", "");
			Click(oFrm, "btnOk_Click");
			// A cleared description must remove the attribute, not store it empty.
			Assert.False(((DServer)oNode.DS).Ldap.getProperty(oList.getDn()).ContainsKey("description"));
		}
		finally
		{
			((DServer)oNode.DS).Ldap.deleteEntry(oList.getDn());
			((DServer)oNode.DS).Ldap.deleteEntry(oGroup.getDn());
		}
	}

	// deleting a malicious call filter that a trunk terminal uses takes the filter off the terminal
	[Fact]
	public void DeletedMaliciousCallFilterLeavesNoTerminalReference()
	{
		MenuNode oNode = Login();
		string sName = "cmt" + Guid.NewGuid().ToString("N").Substring(0, 8);
		CLdapEntry oFilter = Entry(oNode, Common.PATH_MALICIOUS_CALL_FILTER, "cmocMaliciousCallFilter", "cn", sName);
		// The terminal refers to the filter by its cmatTag.
		CLdapEntry oTerminal = Entry(oNode, Common.PATH_TRUNK_TERMINAL, "cmocTerminal", "cmatOwnerName", sName,
			"cmatMaliciousCallFilterId", Value(oFilter, "cmatTag"));
		try
		{
			MaliciousCallFilterFrm oFrm = new MaliciousCallFilterFrm(oNode);
			Form oWindow = new Form();
			oWindow.Controls.Add(oFrm);
			oWindow.Show();	// a list view selects only once its window exists
			ListView lv = (ListView)Field(oFrm, "lvMalicious");
			// Exactly the filter's row is selected and every other row is deselected.
			foreach (ListViewItem oItem in lv.Items) oItem.Selected = ((MnmItem)oItem).Entry.getDn() == oFilter.getDn();
			ClickYes(oFrm, "miDelete_Click");
			oWindow.Close();
			Assert.Null(Find(oNode, "(cn=" + sName + ")", Common.PATH_MALICIOUS_CALL_FILTER));
			Assert.False(((DServer)oNode.DS).Ldap.getProperty(oTerminal.getDn()).ContainsKey("cmatMaliciousCallFilterId"));
		}
		finally
		{
			((DServer)oNode.DS).Ldap.deleteEntry(oTerminal.getDn());
			// Deleted only if still present, since the delete under test normally removed it
			// already.
			if (Find(oNode, "(cn=" + sName + ")", Common.PATH_MALICIOUS_CALL_FILTER) != null) ((DServer)oNode.DS).Ldap.deleteEntry(oFilter.getDn());
		}
	}

	// deleting a hunt group that another group names (by its tag, not its number) as its next group keeps that group,
	// without the reference; a group whose next group's tag merely ends in the deleted one's is left as it is
	[Fact]
	public void DeletedHuntGroupIsTakenOutOfTheGroupThatFollowsOnToIt()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		// The tag lies between 900000 and 999998; sNext is the tag plus 1 and sOther (below) the
		// tag plus 2.
		string sTag = (900000 + new Random().Next(99999)).ToString();
		string sNext = (int.Parse(sTag) + 1).ToString();
		// The one Hashtable is reused for all three entries: each createCommonEntry stores the
		// values it holds at that moment, and only the tag, address string and hunt-group list are
		// changed between the calls.
		string[] asHunt = { "cmatAddressT", "3", "cmatHuntModeT", "1", "cmatAddrPoolId", "1" };
		Hashtable oAttrs = new Hashtable();
		for (int i = 0; i < asHunt.Length; i += 2) oAttrs.Add(asHunt[i], new CAttribute(asHunt[i], asHunt[i + 1], false));
		oAttrs["cmatTag"] = new CAttribute("cmatTag", sNext, true);
		oAttrs["cmatAddressString"] = new CAttribute("cmatAddressString", "8" + sNext, true);
		// The group to be deleted (tag sNext) lists only sTag.
		oAttrs["cmatHuntGroups"] = new CAttribute("cmatHuntGroups", sTag + "=0", false);
		CLdapEntry oDeleted = oDs.Ldap.createCommonEntry(Common.PATH_HUNT_GROUP, "cmatTag", sNext, "cmocAddress", oAttrs);
		oAttrs["cmatTag"] = new CAttribute("cmatTag", sTag, true);
		oAttrs["cmatAddressString"] = new CAttribute("cmatAddressString", sTag, true);
		// The kept group names the deleted group: for a tag of 912345 its list reads
		// "912345=0&912346=100".
		oAttrs["cmatHuntGroups"] = new CAttribute("cmatHuntGroups", sTag + "=0&" + sNext + "=100", false);
		CLdapEntry oKept = oDs.Ldap.createCommonEntry(Common.PATH_HUNT_GROUP, "cmatTag", sTag, "cmocAddress", oAttrs);
		string sOther = (int.Parse(sTag) + 2).ToString();
		oAttrs["cmatTag"] = new CAttribute("cmatTag", sOther, true);
		oAttrs["cmatAddressString"] = new CAttribute("cmatAddressString", sOther, true);
		// "1" + sNext only ends in the deleted tag: with the tag 912345 this reads
		// "912345=0&1912346=100", and it must come through unchanged.
		oAttrs["cmatHuntGroups"] = new CAttribute("cmatHuntGroups", sTag + "=0&1" + sNext + "=100", false);
		CLdapEntry oOther = oDs.Ldap.createCommonEntry(Common.PATH_HUNT_GROUP, "cmatTag", sOther, "cmocAddress", oAttrs);
		try
		{
			HuntFrm oFrm = new HuntFrm(oNode);
			oFrm.LoadHuntList();
			Form oWindow = new Form();
			oWindow.Controls.Add(oFrm);
			oWindow.Show();
			ListView lv = (ListView)Field(oFrm, "m_lvHunt");
			foreach (ListViewItem oItem in lv.Items) oItem.Selected = ((MnmItem)oItem).Entry.getDn() == oDeleted.getDn();
			ClickYes(oFrm, "miRemoveHunt_Click");
			oWindow.Close();
			Assert.Null(Find(oNode, "(cmatTag=" + sNext + ")", Common.PATH_HUNT_GROUP));
			// Only the kept group's own part is left.
			Assert.Equal(sTag + "=0", Value(Find(oNode, "(cmatTag=" + sTag + ")", Common.PATH_HUNT_GROUP), "cmatHuntGroups"));
			Assert.Equal(sTag + "=0&1" + sNext + "=100", Value(Find(oNode, "(cmatTag=" + sOther + ")", Common.PATH_HUNT_GROUP), "cmatHuntGroups"));
		}
		finally
		{
			// Each entry is deleted only if it is still present, because the delete under test may
			// already have removed it.
			oDs.Ldap.deleteEntry(oOther.getDn());
			if (Find(oNode, "(cmatTag=" + sTag + ")", Common.PATH_HUNT_GROUP) != null) oDs.Ldap.deleteEntry(oKept.getDn());
			if (Find(oNode, "(cmatTag=" + sNext + ")", Common.PATH_HUNT_GROUP) != null) oDs.Ldap.deleteEntry(oDeleted.getDn());
		}
	}

	// a number whose partition is gone still lists, and deleting it takes it, not a longer number beginning with it, out of a conference room
	[Fact]
	public void DeletedNumberLeavesTheRoomsLongerNumber()
	{
		MenuNode oNode = Login();
		weltedex.ldap.CManager oLdap = ((DServer)oNode.DS).Ldap;
		// The number lies between 700000 and 799998.
		string sNumber = (700000 + new Random().Next(99999)).ToString();
		Hashtable oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sNumber));
		oAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sNumber));
		oAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "5"));
		oAttrs.Add("cmatPartitionId", new CAttribute("cmatPartitionId", "999999"));	// a deleted partition
		string sDn = oLdap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM), "cmatTag", sNumber, "cmocAddress", oAttrs).getDn();
		// A participant whose addrNum is the number followed by 5 (712345 gives 7123455), so it
		// begins with the deleted number.
		string sLonger = "addr.id=1&addrNum=" + sNumber + "5&class=1&media.type=3&seat.pos=-1&display.name=";
		ArrayList oParticipants = new ArrayList();
		oParticipants.Add(sLonger);
		// The participant that stands for the deleted number itself.
		oParticipants.Add("addr.id=" + sNumber + "&addrNum=" + sNumber + "&class=1&media.type=3&seat.pos=-1&display.name=");
		oAttrs = new Hashtable();
		oAttrs.Add("cmatTag", new CAttribute("cmatTag", sNumber));
		oAttrs.Add("confatParticipantInfo", new CAttribute("confatParticipantInfo", oParticipants, true));
		string sRoom = oLdap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_ROOMS), "cmatTag", sNumber, "cmocConference", oAttrs).getDn();
		Form oWindow = new Form();
		System.Windows.Forms.Timer oYes = new System.Windows.Forms.Timer();
		oYes.Interval = 200;
		// This timer presses the modal form's Yes button, whose caption is compared with its "&"
		// mnemonic markers removed.
		oYes.Tick += delegate
		{
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f.Modal)
					foreach (Control c in f.Controls)
						if (c is Button && c.Text.Replace("&", "") == "Yes") ((Button)c).PerformClick();
		};
		try
		{
			PhoneAddressFrm oFrm = new PhoneAddressFrm(oNode);
			oWindow.Controls.Add(oFrm);
			oWindow.Show();
			oFrm.LoadPhoneAddressList();
			ListViewItem oItem = null;
			// The row is matched on its second column.
			foreach (ListViewItem i in oFrm.GetListControl().Items) if (i.SubItems[1].Text == sNumber) oItem = i;
			Assert.NotNull(oItem);
			oItem.Selected = true;
			oYes.Start();
			Click(oFrm, "miRemovePhoneAddress_Click");
			oYes.Stop();

			Assert.Null(Find(oNode, "(cmatTag=" + sNumber + ")", Common.PATH_PHONE_NUM));
			// Only the longer number must be left among the room's participants.
			Assert.Equal(new object[] { sLonger }, ((CAttribute)oLdap.getProperty(sRoom)["confatParticipantInfo"]).getValues().ToArray());
		}
		finally
		{
			// Stopped again here in case an exception skipped the earlier Stop.
			oYes.Stop();
			oWindow.Close();
			if (Find(oNode, "(cmatTag=" + sNumber + ")", Common.PATH_PHONE_NUM) != null) oLdap.deleteEntry(sDn);
			oLdap.deleteEntry(sRoom);
		}
	}
}
