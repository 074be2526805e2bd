using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml;
using Xunit;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.util;
using weltedex.ui.util.excel;
using weltedex.ui.util.excel.system;
using Excel = Microsoft.Office.Interop.Excel;

// The console's Excel export/import (util/ExcelExportImport and util/excel) against the directory of
// scripts/servers.sh: the location sheet is written to an .xls through the Excel stand-in and read back.
public class ExcelTests
{
	static string Setting(string sXPath)
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", "ldap-servers.xml"));
		return oDoc.SelectSingleNode(sXPath).InnerText;
	}

	static MenuNode Login()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		DServer oDs = new DServer();
		oDs.Host = Setting("/smm/ldap-server/ip");
		oDs.Port = int.Parse(Setting("/smm/ldap-server/port"));
		oDs.UserId = Setting("/smm/ldap-server/username");
		oDs.Password = Setting("/smm/ldap-server/password");
		oDs.Connect();
		MenuNode oNode = new MenuNode("PBX");
		oNode.DS = oDs;
		return oNode;
	}

	internal static Hashtable Attributes(params string[] sAttrs)
	{
		Hashtable oAttrs = new Hashtable();
		for (int i = 0; i < sAttrs.Length; i += 2)
			oAttrs.Add(sAttrs[i], new CAttribute(sAttrs[i], sAttrs[i + 1]));
		return oAttrs;
	}

	static CLdapEntry Address(DServer oDs, string sPath, string sTag, params string[] sAttrs)
	{
		return oDs.Ldap.createCommonEntry(sPath, "cmatTag", sTag, "cmocAddress", Attributes(sAttrs));
	}

	// an error inside the exporters and importers opens a message box: they run aside, with the export window and
	// its progress window, so that it fails the test; false when they did not finish
	static bool RunAside(MenuNode oNode, Action<ExcelExportImport> oWork, out Exception oError)
	{
		DServer oDs = (DServer)oNode.DS;
		Exception oCaught = null;
		Thread oRun = new Thread(delegate ()
		{
			try
			{
				ExcelExportImport oFrm = new ExcelExportImport(oDs.Host, oDs.Port.ToString(), oDs.UserId, oDs.Password, null, oNode, ExcelExportImport.PT_EXCEL_EXPORT);
				oFrm.m_oExcelProgressFrm = new ExcelProgressFrm(oFrm);
				oWork(oFrm);
			}
			catch (Exception e) { oCaught = e; }
		});
		oRun.SetApartmentState(ApartmentState.STA);
		oRun.IsBackground = true;
		oRun.Start();
		bool bDone = oRun.Join(60000);
		oError = oCaught;
		return bDone;
	}

	// a phone number and a hunt group of it, both in the default address pool (tag 1) as a voice line's number and
	// an imported hunt group are: the number in the phone number sheet and in the hunt group sheet
	[Fact]
	public void HuntGroupOfOneNumberIsExported()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sTag = (900000 + new Random().Next(99999)).ToString();
		string sPhone = Address(oDs, Common.PATH_PHONE_NUM, sTag, "cmatAddressString", "8" + sTag, "cmatAddressT", "5", "cmatAddrPoolId", "1").getDn();
		string sHunt = Address(oDs, Common.PATH_HUNT_GROUP, sTag, "cmatAddressString", "7" + sTag, "cmatAddressT", "3", "cmatHuntModeT", "1", "cmatHuntGroups", sTag + "=0", "cmatAddrPoolId", "1").getDn();
		ArrayList oNumbers = new ArrayList();
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			for (int i = 4; i < 28; i++) oWB.Worksheets.Add();	// the sheets the exports before them add
			new weltedex.ui.util.excel.call.ExportCall(oNode).exportAddress(oWB, oFrm);
			oWB.Worksheets.Add();
			new weltedex.ui.util.excel.call.ExportCall(oNode).exportHuntGroup(oWB, oFrm);
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets["phone num"];
			for (int r = 2; ((Excel.Range)oWS.Cells[r, 1]).Value2 != null; r++) oNumbers.Add(((Excel.Range)oWS.Cells[r, 2]).Value2);
			oWS = (Excel.Worksheet)oWB.Worksheets[weltedex.ui.util.excel.call.ExportCall.HUNT_GROUP];
			for (int r = 2; ((Excel.Range)oWS.Cells[r, 1]).Value2 != null; r++) oNumbers.Add(((Excel.Range)oWS.Cells[r, 6]).Value2);
		}, out oError);
		oDs.Ldap.deleteEntry(sHunt);
		oDs.Ldap.deleteEntry(sPhone);
		Assert.True(bDone, "the export did not finish");
		Assert.Null(oError);
		Assert.Equal(2, Array.FindAll(oNumbers.ToArray(), o => ("8" + sTag).Equals(o)).Length);
	}

	// two hunt groups exported one after the other, the second without members, address pool or props: its row
	// stays empty in those columns instead of repeating the first group's
	[Fact]
	public void HuntGroupWithoutMembersDoesNotTakeThePreviousGroups()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sTag = (900000 + new Random().Next(99999)).ToString(), sBare = (int.Parse(sTag) + 1).ToString();
		string sPhone = Address(oDs, Common.PATH_PHONE_NUM, sTag, "cmatAddressString", "8" + sTag, "cmatAddressT", "5", "cmatAddrPoolId", "1").getDn();
		string sHunt = Address(oDs, Common.PATH_HUNT_GROUP, sTag, "cmatAddressString", "7" + sTag, "cmatAddressT", "3", "cmatHuntModeT", "1",
			"cmatHuntGroups", sTag + "=0", "cmatAddrPoolId", "1", "cmatProps", "is.div.enable=TRUE").getDn();
		string sBareHunt = Address(oDs, Common.PATH_HUNT_GROUP, sBare, "cmatAddressString", "7" + sBare, "cmatAddressT", "3", "cmatHuntModeT", "1").getDn();
		ArrayList oRow = new ArrayList();
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			for (int i = 4; i < 30; i++) oWB.Worksheets.Add();	// the sheets the exports before it add
			new weltedex.ui.util.excel.call.ExportCall(oNode).exportHuntGroup(oWB, oFrm);
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets[weltedex.ui.util.excel.call.ExportCall.HUNT_GROUP];
			for (int r = 2; ((Excel.Range)oWS.Cells[r, 1]).Value2 != null; r++)
				if (sBare.Equals(((Excel.Range)oWS.Cells[r, 1]).Value2))
					foreach (int c in new int[] { 6, 9, 10 }) oRow.Add(Convert.ToString(((Excel.Range)oWS.Cells[r, c]).Value2));
		}, out oError);
		oDs.Ldap.deleteEntry(sBareHunt);
		oDs.Ldap.deleteEntry(sHunt);
		oDs.Ldap.deleteEntry(sPhone);
		Assert.True(bDone, "the export did not finish");
		Assert.Null(oError);
		Assert.Equal(new object[] { "", "", "" }, oRow.ToArray());
	}

	// an upgrade import keeping the sheet's tags: a row without TagId after a row with one gets a new tag, instead
	// of the previous row's, which exists already
	[Fact]
	public void RowWithoutTagIdAfterOneWithTagIdIsImportedUnderANewTag()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sTag = (900000 + new Random().Next(99999)).ToString();
		ArrayList oFirst = null, oSecond = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = PhoneNumSheet(oFrm, sTag, "8" + sTag);
			((Excel.Worksheet)oWB.Worksheets["phone num"]).Cells[3, 2] = "6" + sTag;
			Pick("keep the sheet's tags");
			new weltedex.ui.util.excel.call.ImportCall(oNode).ImportAddress(oWB, oFrm);
			oFirst = oDs.Ldap.searchDirectory("(cmatAddressString=8" + sTag + ")", Common.PATH_PHONE_NUM);
			oSecond = oDs.Ldap.searchDirectory("(cmatAddressString=6" + sTag + ")", Common.PATH_PHONE_NUM);
		}, out oError);
		foreach (string sNumber in new string[] { "8" + sTag, "6" + sTag })
			foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cmatAddressString=" + sNumber + ")", Common.PATH_PHONE_NUM)) oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.True(bDone, "the import did not finish (a message box is open)");
		Assert.Null(oError);
		Assert.Equal(sTag, ((CAttribute)((CLdapEntry)oFirst[0]).Attributes["cmatTag"]).Value);
		Assert.Single(oSecond.ToArray(), o => ((CAttribute)((CLdapEntry)o).Attributes["cmatTag"]).Value != sTag);
	}

	// the same for a location group sheet: the row without TagId gets a new tag, so both groups are created
	[Fact]
	public void LocationGroupRowWithoutTagIdAfterOneWithTagIdIsImportedUnderANewTag()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sTag = (900000 + new Random().Next(99999)).ToString(), sName = "lg" + sTag;
		ArrayList oBack = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
			oWS.Name = ImportSystem.LOCATION_GROUP;
			oWS.Cells[1, 1] = "TagId"; oWS.Cells[1, 2] = "Name"; oWS.Cells[1, 3] = "Bandwidth";
			oWS.Cells[2, 1] = sTag; oWS.Cells[2, 2] = sName + "a"; oWS.Cells[2, 3] = "512";
			oWS.Cells[3, 2] = sName + "b"; oWS.Cells[3, 3] = "512";
			Pick("keep the sheet's tags");
			new ImportSystem(oNode).importLocationGroup(oWB, oFrm);
			oBack = oDs.Ldap.searchDirectory("(cn=" + sName + "*)", Common.PATH_LOCATION_GROUP);
		}, out oError);
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cn=" + sName + "*)", Common.PATH_LOCATION_GROUP)) oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.True(bDone, "the import did not finish (a message box is open)");
		Assert.Null(oError);
		Assert.Equal(2, oBack.Count);
	}

	// a conference room sheet with DisplayNameSize after the other session columns, as the export writes it: the
	// stored session settings keep the key apart from the value before it; participants of four and five parts (no
	// display name, no seat) are imported with the missing seat and display name taken as -1 and empty
	[Fact]
	public void ConferenceRoomWithDisplayNameSizeAndShortParticipantsIsImported()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sName = "cf" + Guid.NewGuid().ToString("N").Substring(0, 8), sNumber = "7" + (900000 + new Random().Next(99999));
		ArrayList oBack = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
			oWS.Name = weltedex.ui.util.excel.conference.ImportConference.CONFERENCE_ROOMS;
			string[] sCells = { "Name", sName, "Number", sNumber, "MediaType", "1", "FloorAssignMode", "1", "DisplayNameSize", "2",
				"Participants", "External,8" + sNumber + ",1,3/External,9" + sNumber + ",4,3,2" };
			for (int c = 0; c < sCells.Length / 2; c++) { oWS.Cells[1, c + 1] = sCells[2 * c]; oWS.Cells[2, c + 1] = sCells[2 * c + 1]; }
			Common.EXCEL_MODE = Common.EXCEL_IMPORT_MODE_ADD;
			new weltedex.ui.util.excel.conference.ImportConference(oNode).importConference(oWB, oFrm);
			oBack = oDs.Ldap.searchDirectory("(cn=" + sName + ")", Common.PATH_CONFERENCE_ROOMS);
		}, out oError);
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cn=" + sName + ")", Common.PATH_CONFERENCE_ROOMS)) oDs.Ldap.deleteEntry(oEntry.getDn());
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cmatAddressString=" + sNumber + ")", Common.PATH_CONFERENCE_ADDRESS)) oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.True(bDone, "the import did not finish");
		Assert.Null(oError);
		Assert.EndsWith("&floor.assign.mode=1&dis.name.size=2", ((CAttribute)((CLdapEntry)oBack[0]).Attributes["confatSessionInfo"]).Value);
		ArrayList oParties = ((CAttribute)((CLdapEntry)oBack[0]).Attributes["confatParticipantInfo"]).getValues();
		Assert.Contains(oParties.ToArray(), o => ((string)o).StartsWith("addr.id=&addrNum=8" + sNumber + "&class=1&media.type=3&seat.pos=-1&display.name=&"));
		Assert.Contains(oParties.ToArray(), o => ((string)o).StartsWith("addr.id=&addrNum=9" + sNumber + "&class=4&media.type=3&seat.pos=2&display.name=&"));
	}

	// Tools > Excel import: each mode as its dialog names it, picked there and run on a phone number sheet of one row
	// that the directory does not hold yet; the upgrade keeps the row's tag, the add gives it a new one
	[Fact]
	public void PhoneNumberSheetIsImportedAsTheModeDialogNamesIt()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sTag = (900000 + new Random().Next(99999)).ToString(), sNumber = "8" + sTag;
		ArrayList oKept = null, oAdded = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = PhoneNumSheet(oFrm, sTag, sNumber);
			Pick("keep the sheet's tags");
			new weltedex.ui.util.excel.call.ImportCall(oNode).ImportAddress(oWB, oFrm);
			oKept = oDs.Ldap.searchDirectory("(cmatAddressString=" + sNumber + ")", Common.PATH_PHONE_NUM);
			Pick("new tags");
			new weltedex.ui.util.excel.call.ImportCall(oNode).ImportAddress(oWB, oFrm);
			oAdded = oDs.Ldap.searchDirectory("(cmatAddressString=" + sNumber + ")", Common.PATH_PHONE_NUM);
		}, out oError);
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cmatAddressString=" + sNumber + ")", Common.PATH_PHONE_NUM)) oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.True(bDone, "the import did not finish");
		Assert.Null(oError);
		Assert.Equal(sTag, ((CAttribute)((CLdapEntry)oKept[0]).Attributes["cmatTag"]).Value);
		Assert.Equal(2, oAdded.Count);
		Assert.Single(oAdded.ToArray(), o => ((CAttribute)((CLdapEntry)o).Attributes["cmatTag"]).Value != sTag);
	}

	// the seed's region, device pool and device profile exported unchanged and imported back in each mode: the built-in
	// rows named default are updated, neither refused as existing nor added a second time
	[Fact]
	public void DefaultRegionDevicePoolAndDeviceProfileAreImportedBackOnce()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string[] sPaths = { Common.PATH_REGIONS, Common.PATH_DEVICE_POOL, Common.PATH_DEVPROFILE };
		ArrayList oBefore = Dns(oDs, sPaths), oDefaults = new ArrayList();
		Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
		Exception oError = null;
		bool bDone = true;
		// the export, then an import in each mode, each in a window of its own as the menu opens one
		foreach (string sMode in new string[] { null, "keep the sheet's tags", "new tags" })
			if (bDone && oError == null) bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
			{
				if (sMode == null)
				{
					oWB.Worksheets.Add();	// the sheet the export before them adds
					new ExportSystem(oNode).exportDevicePool(oWB, oFrm);
					new ExportSystem(oNode).exportRegion(oWB, oFrm);
					for (int i = 7; i < 10; i++) oWB.Worksheets.Add();
					new ExportSystem(oNode).exportDeviceProfile(oWB, oFrm);
					return;
				}
				Pick(sMode);
				new ImportSystem(oNode).importRegion(oWB, oFrm);
				new ImportSystem(oNode).importDevicePool(oWB, oFrm);
				new ImportSystem(oNode).ImportDeviceProfile(oWB, oFrm);
				foreach (string sPath in sPaths) oDefaults.Add(oDs.Ldap.searchDirectory("(cn=default)", sPath).Count);
			}, out oError);
		foreach (string sDn in Dns(oDs, sPaths)) if (!oBefore.Contains(sDn)) oDs.Ldap.deleteEntry(sDn);
		Assert.True(bDone, "the import did not finish (a message box is open)");
		Assert.Null(oError);
		Assert.Equal(new object[] { 1, 1, 1, 1, 1, 1 }, oDefaults.ToArray());
	}

	// a phone number sheet whose first row forwards unconditionally (the slash form) with the busy and no-answer cells
	// empty: that number is stored with busy and no-answer forwarding off, and the next row is imported too
	[Fact]
	public void NumberForwardedUnconditionallyWithEmptyBusyCellIsImported()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sTag = (900000 + new Random().Next(99999)).ToString();
		ArrayList oFirst = null, oSecond = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			oFrm.m_oExlRstFrm = new ExcelImportResultFrm(oFrm, "");
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
			oWS.Name = "phone num";
			oWS.Cells[1, 1] = "PhoneNum"; oWS.Cells[1, 2] = "FwdUnConditional"; oWS.Cells[1, 3] = "FwdBusy"; oWS.Cells[1, 4] = "FwdNoAnswer";
			oWS.Cells[2, 1] = "8" + sTag; oWS.Cells[2, 2] = "TRUE/1234/-1/FALSE";
			oWS.Cells[3, 1] = "6" + sTag;
			Pick("new tags");
			new weltedex.ui.util.excel.call.ImportCall(oNode).ImportAddress(oWB, oFrm);
			oFirst = oDs.Ldap.searchDirectory("(cmatAddressString=8" + sTag + ")", Common.PATH_PHONE_NUM);
			oSecond = oDs.Ldap.searchDirectory("(cmatAddressString=6" + sTag + ")", Common.PATH_PHONE_NUM);
		}, out oError);
		foreach (string sNumber in new string[] { "8" + sTag, "6" + sTag })
			foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cmatAddressString=" + sNumber + ")", Common.PATH_PHONE_NUM)) oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.True(bDone, "the import did not finish (a message box is open)");
		Assert.Null(oError);
		Assert.Equal("all=TRUE/1234&all.ccid=&all.vmail=FALSE&busy=FALSE/&busy.ccid=&busy.vmail=FALSE&noanswer=FALSE/&noanswer.ccid=&noanswer.vmail=FALSE&noanswer.timeout.enable=FALSE&noanswer.timeout=10",
			((CAttribute)((CLdapEntry)oFirst[0]).Attributes["cmatForwards"]).Value);
		Assert.Single(oSecond.ToArray());
	}

	// a device group holding a unit named bell (as the bell unit is named under the devices) is exported without it
	[Fact]
	public void BellUnitInsideADeviceGroupIsNotExportedAsAGroup()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sName = "dg" + Guid.NewGuid().ToString("N").Substring(0, 8);
		string sGroup = oDs.Ldap.createOUEntry(Common.PATH_DEVICES, sName).getDn();
		string sBell = oDs.Ldap.createOUEntry(sGroup, "bell").getDn();
		string sSub = oDs.Ldap.createOUEntry(sGroup, "sub").getDn();
		ArrayList oRows = new ArrayList();
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			new weltedex.ui.util.excel.device.ExportDevice(oNode).exportDeviceGroup(oWB, oFrm);
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets["terminal group"];
			for (int r = 2; ((Excel.Range)oWS.Cells[r, 1]).Value2 != null; r++)
				if (Convert.ToString(((Excel.Range)oWS.Cells[r, 3]).Value2).StartsWith("\\" + sName))
					oRows.Add(((Excel.Range)oWS.Cells[r, 1]).Value2);
		}, out oError);
		oDs.Ldap.deleteEntry(sSub);
		oDs.Ldap.deleteEntry(sBell);
		oDs.Ldap.deleteEntry(sGroup);
		Assert.True(bDone, "the export did not finish");
		Assert.Null(oError);
		Assert.Equal(new object[] { "sub" }, oRows.ToArray());
	}

	// a workbook whose phone number sheet holds one row, with its TagId
	static Excel.Workbook PhoneNumSheet(ExcelExportImport oFrm, string sTag, string sNumber)
	{
		oFrm.m_oExlRstFrm = new ExcelImportResultFrm(oFrm, "");
		Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
		Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
		oWS.Name = "phone num";
		oWS.Cells[1, 1] = "TagId"; oWS.Cells[1, 2] = "PhoneNum";
		oWS.Cells[2, 1] = sTag; oWS.Cells[2, 2] = sNumber;
		return oWB;
	}

	static ArrayList Dns(DServer oDs, string[] sPaths)
	{
		ArrayList oDns = new ArrayList();
		foreach (string sPath in sPaths)
			foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(objectClass=*)", sPath)) oDns.Add(oEntry.getDn());
		return oDns;
	}

	// checks the mode dialog's option whose label has sText and presses OK, as the user picks the mode
	static void Pick(string sText)
	{
		ExcelModeFrm oMode = new ExcelModeFrm();
		System.Windows.Forms.RadioButton oPicked = null;
		foreach (System.Windows.Forms.Control oRadio in oMode.Controls.Find("gbMode", false)[0].Controls)
			if (oRadio.Text.Contains(sText)) oPicked = (System.Windows.Forms.RadioButton)oRadio;
		oPicked.Checked = true;	// null, and so an error, when no option names the mode
		typeof(ExcelModeFrm).GetMethod("btnOk_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(oMode, new object[] { null, EventArgs.Empty });
	}

	// a number with call waiting and multi-group call on, exported to an .xls, removed and imported back with its tag,
	// keeps both: Excel reads the sheet's TRUE back as a boolean
	[Fact]
	public void CallWaitingAndMultiGroupCallOfANumberAreImportedBack()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sTag = (900000 + new Random().Next(99999)).ToString(), sFile = Path.Combine(Path.GetTempPath(), "cw" + sTag + ".xls");
		string sPhone = Address(oDs, Common.PATH_PHONE_NUM, sTag, "cmatAddressString", "8" + sTag, "cmatAddressT", "5", "cmatAddrPoolId", "1",
			"cmatIsUseCallWaiting", "TRUE", "cmatIsViewPGList", "TRUE").getDn();
		Hashtable oBack = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			oFrm.m_oExlRstFrm = new ExcelImportResultFrm(oFrm, "");
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			for (int i = 4; i < 28; i++) oWB.Worksheets.Add();	// the sheets the exports before them add
			new weltedex.ui.util.excel.call.ExportCall(oNode).exportAddress(oWB, oFrm);
			// the header and this number's row alone: an upgrade adds each row of the sheet to the directory
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets["phone num"];
			Excel.Workbook oOne = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			Excel.Worksheet oOneWS = (Excel.Worksheet)oOne.Worksheets.Add();
			oOneWS.Name = "phone num";
			for (int r = 2; ((Excel.Range)oWS.Cells[r, 1]).Value2 != null; r++)
				if (sTag.Equals(((Excel.Range)oWS.Cells[r, 1]).Value2))
					for (int c = 1; c <= oWS.UsedRange.Columns.Count; c++)
					{
						oOneWS.Cells[1, c] = ((Excel.Range)oWS.Cells[1, c]).Value2;
						oOneWS.Cells[2, c] = ((Excel.Range)oWS.Cells[r, c]).Value2;
					}
			oOne.SaveAs(sFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
				Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			oDs.Ldap.deleteEntry(sPhone);
			Pick("keep the sheet's tags");
			new weltedex.ui.util.excel.call.ImportCall(oNode).ImportAddress(new Excel.ApplicationClass().Workbooks.Open(sFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
				Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing), oFrm);
			oBack = oDs.Ldap.getProperty(sPhone);
		}, out oError);
		File.Delete(sFile);
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cmatAddressString=8" + sTag + ")", Common.PATH_PHONE_NUM)) oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.True(bDone, "export/import did not finish");
		Assert.Null(oError);
		Assert.Equal("TRUE", ((CAttribute)oBack["cmatIsUseCallWaiting"]).Value);
		Assert.Equal("TRUE", ((CAttribute)oBack["cmatIsViewPGList"]).Value);
	}

	// an AAR group in two-stage dialing mode, exported and added back, is stored in the form its dialog checks
	[Fact]
	public void TwoStageDialingModeOfAnAARGroupIsImportedBack()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sName = "aar" + Guid.NewGuid().ToString("N").Substring(0, 8);
		string sDn = oDs.Ldap.createCommonEntry(Common.PATH_AAR, "cmatTag", "9" + new Random().Next(100000), "cmocAAR",
			Attributes("cn", sName, "cmatProps", "is.2stage=TRUE&con.timer=3000")).getDn();
		ArrayList oBack = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			for (int i = 4; i < 44; i++) oWB.Worksheets.Add();	// the sheets the exports before it add
			new weltedex.ui.util.excel.call.ExportCall(oNode).exportAARGroup(oWB, oFrm);
			oDs.Ldap.deleteEntry(sDn);
			Pick("new tags");
			new weltedex.ui.util.excel.call.ImportCall(oNode).ImportAARGroup(oWB, oFrm);
			oBack = oDs.Ldap.searchDirectory("(cn=" + sName + ")", Common.PATH_AAR);
		}, out oError);
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cn=" + sName + ")", Common.PATH_AAR)) oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.True(bDone, "export/import did not finish");
		Assert.Null(oError);
		Assert.Equal("is.2stage=TRUE&con.timer=3000", ((CAttribute)((CLdapEntry)oBack[0]).Attributes["cmatProps"]).Value);
	}

	[Fact]
	public void LocationExportedToXlsIsImportedBack()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sName = "xl" + Guid.NewGuid().ToString("N").Substring(0, 8), sFile = Path.Combine(Path.GetTempPath(), sName + ".xls");
		string sDn = oDs.Ldap.createCommonEntry(Common.PATH_LOCATIONS, "apatTag", "9" + new Random().Next(100000), "apocLocation",
			Attributes("cn", sName, "apatProps", "total.band=512&audio.band=128&video.band=384")).getDn();
		ArrayList oBack = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			new ExportSystem(oNode).exportLocation(oWB, oFrm);
			oWB.SaveAs(sFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
				Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			oDs.Ldap.deleteEntry(sDn);

			Common.EXCEL_MODE = Common.EXCEL_IMPORT_MODE_ADD;
			Excel.Workbook oRead = new Excel.ApplicationClass().Workbooks.Open(sFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
				Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			new ImportSystem(oNode).importLocation(oRead, oFrm);
			oBack = oDs.Ldap.searchDirectory("(cn=" + sName + ")", Common.PATH_LOCATIONS);
		}, out oError);
		Assert.True(bDone, "export/import did not finish");
		File.Delete(sFile);
		Assert.Null(oError);

		Assert.Equal(1, oBack.Count);
		CLdapEntry oEntry = (CLdapEntry)oBack[0];
		oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.Equal("total.band=512&audio.band=128&video.band=384", ((CAttribute)oEntry.Attributes["apatProps"]).Value);
	}

	// a location group with audio and video bandwidths, exported: each value lies under its own header
	[Fact]
	public void LocationGroupBandwidthsAreExportedUnderTheirHeaders()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sName = "lg" + Guid.NewGuid().ToString("N").Substring(0, 8);
		string sDn = oDs.Ldap.createCommonEntry(Common.PATH_LOCATION_GROUP, "apatTag", "9" + new Random().Next(100000), "apocLocationGroup",
			Attributes("cn", sName, "apatProps", "total.band=512&audio.band=128&video.band=384")).getDn();
		Hashtable oBands = new Hashtable();
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			for (int i = 4; i < 45; i++) oWB.Worksheets.Add();	// the sheets the exports before it add
			new ExportSystem(oNode).exportLocationGroup(oWB, oFrm);
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets[ExportSystem.LOCATION_GROUP];
			for (int r = 2; ((Excel.Range)oWS.Cells[r, 1]).Value2 != null; r++)
				if (sName.Equals(((Excel.Range)oWS.Cells[r, 2]).Value2))
					for (int c = 4; c <= 6; c++) oBands.Add(((Excel.Range)oWS.Cells[1, c]).Value2, ((Excel.Range)oWS.Cells[r, c]).Value2);
		}, out oError);
		oDs.Ldap.deleteEntry(sDn);
		Assert.True(bDone, "the export did not finish");
		Assert.Null(oError);
		Assert.Equal("128", oBands["Audio_Bandwidth"]);
		Assert.Equal("384", oBands["Video_Bandwidth"]);
	}

	// a new media or UMS cluster added from the sheet with its profile listed: the profile gets the id of that cluster
	[Fact]
	public void ProfileOfANewMediaOrUmsClusterGetsThatClustersId()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		foreach (bool bMedia in new bool[] { true, false })
		{
			string sTag = (900000 + new Random().Next(99999)).ToString(), sName = (bMedia ? "mc" : "uc") + sTag;
			string sPreference = bMedia ? Common.PATH_MEDIA_PREFERENCE : Common.PATH_UMS_PREFERENCE;
			string sProfile = oDs.Ldap.createCommonEntry(bMedia ? Common.PATH_MEDIA_PROFILES : Common.PATH_UMS_PROFILES, "apatTag", sTag,
				bMedia ? "mdocMediaProfile" : "umocUmsProfile", Attributes("cn", sName)).getDn();
			ArrayList oClusters = null;
			Exception oError;
			bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
			{
				Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
				Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
				oWS.Name = bMedia ? "ms cluster" : "ums cluster";
				oWS.Cells[1, 1] = "Name"; oWS.Cells[1, 2] = bMedia ? "MediaServer" : "UMSServer";
				oWS.Cells[2, 1] = sName; oWS.Cells[2, 2] = sTag;
				Common.EXCEL_MODE = Common.EXCEL_IMPORT_MODE_ADD;
				if (bMedia) new weltedex.ui.util.excel.device.ImportDevice(oNode).ImportMediaServerCluster(oWB, oFrm);
				else new weltedex.ui.util.excel.device.ImportDevice(oNode).ImportUMSServerCluster(oWB, oFrm);
				oClusters = oDs.Ldap.searchDirectory("(cn=" + sName + ")", sPreference);
			}, out oError);
			Hashtable oBack = oDs.Ldap.getProperty(sProfile);
			foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cn=" + sName + ")", sPreference)) oDs.Ldap.deleteEntry(oEntry.getDn());
			oDs.Ldap.deleteEntry(sProfile);
			Assert.True(bDone, "the import did not finish (a message box is open)");
			Assert.Null(oError);
			Assert.Equal(((CAttribute)((CLdapEntry)oClusters[0]).Attributes[bMedia ? "mdatTag" : "umatTag"]).Value,
				((CAttribute)oBack[bMedia ? "cmatMediaClusterId" : "cmatUMSClusterId"]).Value);
		}
	}

	// media and UMS cluster sheets imported with their tags kept: a row with its own TagId, then a row without; the
	// second row takes a new tag, not the first row's, so both clusters are created
	[Fact]
	public void ClusterRowWithoutTagAfterOneWithTagIsImported()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		ArrayList oCounts = new ArrayList();
		Exception oError = null;
		bool bDone = true;
		foreach (string sSheet in new string[] { "ms cluster", "ums cluster" })
		{
			string sTag = (900000 + new Random().Next(99999)).ToString(), sName = "cl" + sTag;
			string sPath = sSheet == "ms cluster" ? Common.PATH_MEDIA_PREFERENCE : Common.PATH_UMS_PREFERENCE;
			if (bDone && oError == null) bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
			{
				Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
				Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
				oWS.Name = sSheet;
				oWS.Cells[1, 1] = "TagId"; oWS.Cells[1, 2] = "Name"; oWS.Cells[1, 3] = "Desc";
				oWS.Cells[2, 1] = sTag; oWS.Cells[2, 2] = sName + "a"; oWS.Cells[2, 3] = "a";
				oWS.Cells[3, 2] = sName + "b"; oWS.Cells[3, 3] = "b";
				Pick("keep the sheet's tags");
				if (sSheet == "ms cluster") new weltedex.ui.util.excel.device.ImportDevice(oNode).ImportMediaServerCluster(oWB, oFrm);
				else new weltedex.ui.util.excel.device.ImportDevice(oNode).ImportUMSServerCluster(oWB, oFrm);
			}, out oError);
			ArrayList oRows = oDs.Ldap.searchDirectory("(cn=" + sName + "*)", sPath);
			oCounts.Add(oRows.Count);
			foreach (CLdapEntry oEntry in oRows) oDs.Ldap.deleteEntry(oEntry.getDn());
		}
		Assert.True(bDone, "the import did not finish (a message box is open)");
		Assert.Null(oError);
		Assert.Equal(new object[] { 2, 2 }, oCounts.ToArray());
	}

	// terminal sheets whose second row has no ids: after a first row of a model the directory does not know (no
	// ports), which fails, and after a first row with its own TagId and TerminalId imported with the tags kept, the
	// second row gets ids of its own, not the first row's, so its device is created; the sheet has no GroupPath, and
	// the second row's terminal names that device (in the devices' default container) as its owner
	[Fact]
	public void TerminalRowAfterAFailedOrTaggedRowGetsItsDevice()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		foreach (bool bTagged in new bool[] { false, true })
		{
			string sTag = (900000 + new Random().Next(99999)).ToString(), sName = (bTagged ? "tt" : "tm") + sTag;
			Hashtable oDevices = oDs.Ldap.getProperty(Common.PATH_DEVICES), oTerminals = oDs.Ldap.getProperty(Common.PATH_TERMINALS);
			string sPhone = Address(oDs, Common.PATH_PHONE_NUM, sTag, "cmatAddressString", "8" + sTag, "cmatAddressT", "5", "cmatAddrPoolId", "1").getDn();
			int nDevices = -1;
			string sDevice = null, sOwner = null;
			Exception oError;
			bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
			{
				oFrm.m_oExlRstFrm = new ExcelImportResultFrm(oFrm, "");
				oFrm.htPhoneNum = new Hashtable();
				oFrm.htPhoneNum.Add("8" + sTag, oDs.Ldap.searchDirectory("(cmatAddressString=8" + sTag + ")", Common.PATH_PHONE_NUM)[0]);
				Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
				Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
				oWS.Name = "terminal";
				oWS.Cells[1, 1] = "TagId"; oWS.Cells[1, 2] = "TerminalId"; oWS.Cells[1, 3] = "DeviceName"; oWS.Cells[1, 4] = "ModelName"; oWS.Cells[1, 5] = "PhoneNum";
				if (bTagged) { oWS.Cells[2, 1] = sTag; oWS.Cells[2, 2] = sTag; }
				oWS.Cells[2, 3] = sName + "a"; oWS.Cells[2, 4] = bTagged ? "Gateway4" : sName; oWS.Cells[2, 5] = "8" + sTag;
				oWS.Cells[3, 3] = sName + "b"; oWS.Cells[3, 4] = "Gateway4"; oWS.Cells[3, 5] = "8" + sTag;
				if (bTagged) Pick("keep the sheet's tags");
				else Common.EXCEL_MODE = Common.EXCEL_IMPORT_MODE_ADD;
				// a failed row shows a message box: close it
				System.Windows.Forms.Timer oCloser = new System.Windows.Forms.Timer();
				oCloser.Interval = 200;
				oCloser.Tick += delegate { foreach (System.Windows.Forms.Form f in new ArrayList(System.Windows.Forms.Application.OpenForms)) if (f.Modal) f.Close(); };
				oCloser.Start();
				try { new weltedex.ui.util.excel.device.ImportDevice(oNode).ImportTerminal(oWB, oFrm); }
				finally { oCloser.Stop(); }
				nDevices = oDs.Ldap.searchDirectory("(cn=" + sName + "*)", Common.PATH_DEVICES).Count;
				sDevice = ((CLdapEntry)oDs.Ldap.searchDirectory("(cn=" + sName + "b)", Common.PATH_DEVICES)[0]).getDn();
				sOwner = ((CAttribute)((CLdapEntry)oDs.Ldap.searchDirectory("(cmatOwnerName=" + sName + "b)", Common.PATH_TERMINAL)[0]).Attributes["cmatOwner"]).Value;
			}, out oError);
			foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cn=" + sName + "*)", Common.PATH_DEVICES)) oDs.Ldap.deleteEntry(oEntry.getDn());
			foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cmatOwnerName=" + sName + "*)", Common.PATH_TERMINAL)) oDs.Ldap.deleteEntry(oEntry.getDn());
			oDs.Ldap.deleteEntry(sPhone);
			oDs.Ldap.setPropertyMultiValue(Common.PATH_DEVICES, Counters(oDevices));
			oDs.Ldap.setPropertyMultiValue(Common.PATH_TERMINALS, Counters(oTerminals));
			Assert.True(bDone, "the import did not finish");
			Assert.Null(oError);
			Assert.Equal(bTagged ? 2 : 1, nDevices);
			Assert.Equal(sDevice, sOwner);
		}
	}

	// a proxy server sheet imported with its tags kept: a row with its own TagId and TerminalId, then a row without;
	// the second row takes new ids, not the first row's, so both proxy servers are created
	[Fact]
	public void ProxyServerRowWithoutTagAfterOneWithTagIsImported()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sTag = (900000 + new Random().Next(99999)).ToString(), sName = "ps" + sTag;
		Hashtable oDevices = oDs.Ldap.getProperty(Common.PATH_DEVICES), oTerminals = oDs.Ldap.getProperty(Common.PATH_TERMINALS);
		int nDevices = -1;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
			oWS.Name = "proxy server";
			oWS.Cells[1, 1] = "TagId"; oWS.Cells[1, 2] = "TerminalId"; oWS.Cells[1, 3] = "Name";
			oWS.Cells[2, 1] = sTag; oWS.Cells[2, 2] = sTag; oWS.Cells[2, 3] = sName + "a";
			oWS.Cells[3, 3] = sName + "b";
			Pick("keep the sheet's tags");
			new weltedex.ui.util.excel.device.ImportDevice(oNode).ImportSIPProxyServer(oWB, oFrm);
			nDevices = oDs.Ldap.searchDirectory("(cn=" + sName + "*)", Common.PATH_DEVICES).Count;
		}, out oError);
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cn=" + sName + "*)", Common.PATH_DEVICES)) oDs.Ldap.deleteEntry(oEntry.getDn());
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cmatOwnerName=" + sName + "*)", Common.PATH_TRUNK_TERMINAL)) oDs.Ldap.deleteEntry(oEntry.getDn());
		// the counters as they were: the rows' tags are far above the others
		oDs.Ldap.setPropertyMultiValue(Common.PATH_DEVICES, Counters(oDevices));
		oDs.Ldap.setPropertyMultiValue(Common.PATH_TERMINALS, Counters(oTerminals));
		Assert.True(bDone, "the import did not finish (a message box is open)");
		Assert.Null(oError);
		Assert.Equal(2, nDevices);
	}

	// each server sheet of the device imports (gatekeeper, proxy server, trunk, ...) imported with its tags kept, the
	// stored highest device tag above the rows' own: a row without tags, a row with its own TagId, a row whose TagId
	// lies just below that one, a row without tags, a row with a low TagId; the row without tags after the low ones
	// takes a free tag (not the one after the row before it), and the stored highest device tag stays the highest
	// one written (not the last row's)
	[Fact]
	public void DeviceRowWithoutTagAfterRowsWithLowerTagsGetsAFreeTag()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		Hashtable oDevices = oDs.Ldap.getProperty(Common.PATH_DEVICES), oTerminals = oDs.Ldap.getProperty(Common.PATH_TERMINALS);
		ArrayList oBack = new ArrayList();
		Exception oError = null;
		bool bDone = true;
		var oImports = new System.Collections.Generic.Dictionary<string, Action<weltedex.ui.util.excel.device.ImportDevice, Excel.Workbook, ExcelExportImport>>
		{
			{ "gate keeper", (d, w, f) => d.ImportGateKeeper(w, f) }, { "proxy server", (d, w, f) => d.ImportSIPProxyServer(w, f) },
			{ "trunk", (d, w, f) => d.ImportTrunk(w, f) }, { "ums server", (d, w, f) => d.ImportUMSServer(w, f) },
			{ "soho media server", (d, w, f) => d.ImportIPNEXTSOHOMediaServer(w, f) }, { "soho ums server", (d, w, f) => d.ImportIPNEXTSOHOUMSServer(w, f) },
			{ "soho mcu server", (d, w, f) => d.ImportIPNEXTSOHOMcuServer(w, f) }, { "soho presence server", (d, w, f) => d.ImportIPNEXTSOHOPresenceServer(w, f) },
			{ "presence server", (d, w, f) => d.ImportPresenceServer(w, f) }, { "broadcast server", (d, w, f) => d.ImportBroadcastServer(w, f) },
			{ "soho rtpproxy server", (d, w, f) => d.ImportIPNEXTSOHORTPProxyServer(w, f) },
		};
		foreach (string sSheet in oImports.Keys)
		{
			int nTag = 900000 + new Random().Next(99000);
			string sName = "dv" + nTag;
			oDs.Ldap.setPropertyMultiValue(Common.PATH_DEVICES, Attributes("apatCurrentMaxId", (nTag + 50).ToString(), "apatIsUpdateFlag", "FALSE"));	// unlocked: a lock an earlier job left (a refused add, an import that ends in a recount) makes the import wait and count the highest tag afresh
			if (bDone && oError == null) bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
			{
				Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
				Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
				oWS.Name = sSheet;
				oWS.Cells[1, 1] = "TagId"; oWS.Cells[1, 2] = "Name";
				oWS.Cells[2, 2] = sName + "a";
				oWS.Cells[3, 1] = (nTag + 1).ToString(); oWS.Cells[3, 2] = sName + "b";
				oWS.Cells[4, 1] = nTag.ToString(); oWS.Cells[4, 2] = sName + "c";
				oWS.Cells[5, 2] = sName + "d";
				oWS.Cells[6, 1] = (nTag + 2).ToString(); oWS.Cells[6, 2] = sName + "e";
				Pick("keep the sheet's tags");
				oImports[sSheet](new weltedex.ui.util.excel.device.ImportDevice(oNode), oWB, oFrm);
			}, out oError);
			int nMax = 0;
			ArrayList oRows = oDs.Ldap.searchDirectory("(cn=" + sName + "*)", Common.PATH_DEVICES);
			foreach (CLdapEntry oEntry in oRows) nMax = Math.Max(nMax, int.Parse(((CAttribute)oEntry.Attributes["apatTag"]).Value));
			oBack.Add(sSheet + " " + oRows.Count + " " + (((CAttribute)oDs.Ldap.getProperty(Common.PATH_DEVICES)["apatCurrentMaxId"]).Value == nMax.ToString()));
			foreach (CLdapEntry oEntry in oRows) oDs.Ldap.deleteEntry(oEntry.getDn());
			foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(cmatOwnerName=" + sName + "*)", Common.PATH_TRUNK_TERMINAL)) oDs.Ldap.deleteEntry(oEntry.getDn());
			oDs.Ldap.setPropertyMultiValue(Common.PATH_DEVICES, Counters(oDevices));
			oDs.Ldap.setPropertyMultiValue(Common.PATH_TERMINALS, Counters(oTerminals));
		}
		Assert.True(bDone, "an import did not finish (a message box is open) after " + string.Join(", ", oBack.ToArray()));
		Assert.Null(oError);
		Assert.Equal(Array.ConvertAll(new ArrayList(oImports.Keys).ToArray(), o => o + " 5 True"), oBack.ToArray());
	}

	// call sheets that store the address counter (pickup group, park address pool, digit map) imported with their tags
	// kept, the stored highest tag above the rows' own: a row without tags, a row with the tag the next row would get, a
	// row with a lower TagId, a row without tags; the last row takes a free tag (not the second row's), and the stored
	// highest tag stays the highest one written
	[Fact]
	public void CallRowWithoutTagAfterRowsWithOwnTagsGetsAFreeTag()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		Hashtable oAddresses = oDs.Ldap.getProperty(Common.PATH_ADDRESSES);
		ArrayList oBack = new ArrayList();
		Exception oError = null;
		bool bDone = true;
		var oImports = new System.Collections.Generic.Dictionary<string, string[]>
		{
			{ "pickup group", new string[] { "Name", Common.PATH_PICKUPGROUPS } },
			{ "park address pool", new string[] { "Number", Common.PATH_PARK_POOL } },
			{ "digit map", new string[] { "DigitPattern", Common.PATH_DIGIT_MAP } },
		};
		foreach (string sSheet in oImports.Keys)
		{
			string[] sIn = oImports[sSheet];
			int nTag = 900000 + new Random().Next(99000);
			string sName = "7" + nTag;
			oDs.Ldap.setPropertyMultiValue(Common.PATH_ADDRESSES, Attributes("apatCurrentMaxId", (nTag + 50).ToString(), "apatIsUpdateFlag", "FALSE"));
			if (bDone && oError == null) bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
			{
				Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
				Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add();
				oWS.Name = sSheet;
				oWS.Cells[1, 1] = "TagId"; oWS.Cells[1, 2] = sIn[0]; oWS.Cells[1, 3] = "Desc";
				oWS.Cells[2, 2] = sName + "1"; oWS.Cells[2, 3] = sName + "1";
				oWS.Cells[3, 1] = (nTag + 52).ToString(); oWS.Cells[3, 2] = sName + "2"; oWS.Cells[3, 3] = sName + "2";
				oWS.Cells[4, 1] = nTag.ToString(); oWS.Cells[4, 2] = sName + "3"; oWS.Cells[4, 3] = sName + "3";
				oWS.Cells[5, 2] = sName + "4"; oWS.Cells[5, 3] = sName + "4";
				Pick("keep the sheet's tags");
				if (sSheet == "pickup group") new weltedex.ui.util.excel.call.ImportCall(oNode).importPickupGroup(oWB, oFrm);
				else if (sSheet == "park address pool") new weltedex.ui.util.excel.call.ImportCall(oNode).importParkAddressPool(oWB, oFrm);
				else new weltedex.ui.util.excel.call.ImportCall(oNode).importPhoneNumberDigitMap(oWB, oFrm);
			}, out oError);
			int nMax = 0;
			ArrayList oRows = oDs.Ldap.searchDirectory("(description=" + sName + "*)", sIn[1]);
			foreach (CLdapEntry oEntry in oRows) nMax = Math.Max(nMax, int.Parse(((CAttribute)oEntry.Attributes["cmatTag"]).Value));
			oBack.Add(sSheet + " " + oRows.Count + " " + (((CAttribute)oDs.Ldap.getProperty(Common.PATH_ADDRESSES)["apatCurrentMaxId"]).Value == nMax.ToString()));
			foreach (CLdapEntry oEntry in oRows) oDs.Ldap.deleteEntry(oEntry.getDn());
			oDs.Ldap.setPropertyMultiValue(Common.PATH_ADDRESSES, Counters(oAddresses));
		}
		Assert.True(bDone, "an import did not finish (a message box is open) after " + string.Join(", ", oBack.ToArray()));
		Assert.Null(oError);
		Assert.Equal(Array.ConvertAll(new ArrayList(oImports.Keys).ToArray(), o => o + " 4 True"), oBack.ToArray());
	}

	// an event configuration whose call log time span is unset (-1), exported to a sheet (an empty cell) and added back,
	// keeps its log configuration and severities as they were
	[Fact]
	public void EventConfigWithUnsetCallLogTimeSpanIsImportedBack()
	{
		MenuNode oNode = Login();
		DServer oDs = (DServer)oNode.DS;
		string sIp = "10.77." + new Random().Next(250) + "." + new Random().Next(250);
		string sConfig = "calllog=-1$10|faultlog=30$5|debuglog=7$2";
		oDs.Ldap.createCommonEntry(Common.PATH_EVENT, "apatTag", (900000 + new Random().Next(99999)).ToString(), "apocEvent",
			Attributes("apatEventMgrProfile", "ip=" + sIp + "&IsLogging=true", "apatIsEventLog", "ip=" + sIp + "&sscp=131",
				"apatEventLogConfig", sConfig));
		ArrayList oBack = null;
		Exception oError;
		bool bDone = RunAside(oNode, delegate (ExcelExportImport oFrm)
		{
			Excel.Workbook oWB = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			for (int i = 4; i < 38; i++) oWB.Worksheets.Add();	// the sheets the exports before it add
			new weltedex.ui.util.excel.eventmonitoring.ExportEvent(oNode).exportEventConfig(oWB, oFrm);
			// the header and this configuration's row alone
			Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets[weltedex.ui.util.excel.eventmonitoring.ExportEvent.EVENT_CONFIG];
			Excel.Workbook oOne = new Excel.ApplicationClass().Workbooks.Add(Type.Missing);
			Excel.Worksheet oOneWS = (Excel.Worksheet)oOne.Worksheets.Add();
			oOneWS.Name = weltedex.ui.util.excel.eventmonitoring.ExportEvent.EVENT_CONFIG;
			for (int r = 2; ((Excel.Range)oWS.Cells[r, 1]).Value2 != null; r++)
				if (sIp.Equals(((Excel.Range)oWS.Cells[r, 1]).Value2))
					for (int c = 1; c <= 27; c++)
					{
						oOneWS.Cells[1, c] = ((Excel.Range)oWS.Cells[1, c]).Value2;
						oOneWS.Cells[2, c] = ((Excel.Range)oWS.Cells[r, c]).Value2;
					}
			foreach (CLdapEntry oEntry in Events(oDs, sIp)) oDs.Ldap.deleteEntry(oEntry.getDn());
			Pick("new tags");
			new weltedex.ui.util.excel.eventmonitoring.ImportEvent(oNode).importEventConfig(oOne, oFrm);
			oBack = Events(oDs, sIp);
		}, out oError);
		foreach (CLdapEntry oEntry in Events(oDs, sIp)) oDs.Ldap.deleteEntry(oEntry.getDn());
		Assert.True(bDone, "export/import did not finish");
		Assert.Null(oError);
		Assert.Equal(1, oBack.Count);
		Assert.Equal(sConfig, ((CAttribute)((CLdapEntry)oBack[0]).Attributes["apatEventLogConfig"]).Value);
		Assert.Equal("ip=" + sIp + "&sscp=131", ((CAttribute)((CLdapEntry)oBack[0]).Attributes["apatIsEventLog"]).Value);
	}

	static ArrayList Events(DServer oDs, string sIp)
	{
		ArrayList oEvents = new ArrayList();
		foreach (CLdapEntry oEntry in oDs.Ldap.searchDirectory("(objectClass=apocEvent)", Common.PATH_EVENT))
			if (oEntry.Attributes.ContainsKey("apatEventMgrProfile") && ((CAttribute)oEntry.Attributes["apatEventMgrProfile"]).Value.StartsWith("ip=" + sIp + "&")) oEvents.Add(oEntry);
		return oEvents;
	}

	static Hashtable Counters(Hashtable oAttrs)
	{
		Hashtable oCounters = new Hashtable();
		foreach (string sName in new string[] { "apatCurrentMaxId", "apatTotalCount", "apatEntryCount", "apatIsUpdateFlag" })
			if (oAttrs.ContainsKey(sName)) oCounters.Add(sName, new CAttribute(sName, ((CAttribute)oAttrs[sName]).Value, false));
		return oCounters;
	}
}
