// The console's users, administrators, searches, refused logins, backup and debug log window against the servers of
// scripts/servers.sh, under Xvfb.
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
using weltedex.ui;
using weltedex.ui.search;
using weltedex.ui.search.global;
using weltedex.ui.user;
using weltedex.ui.util;

public class UsersTests
{
	const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;
	static MainFrm s_oMain;

	static XmlNode Settings()
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", "ldap-servers.xml"))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", "ldap-servers.xml"));
		return oDoc.SelectSingleNode("/smm/ldap-server");
	}

	// a server node connected as the login connects it: user level, call manager, SSCP connector
	static MenuNode Login()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		if (s_oMain == null) s_oMain = new MainFrm();
		XmlNode oSettings = Settings();
		DServer oDs = new DServer();
		oDs.Host = oSettings["ip"].InnerText;
		oDs.Port = int.Parse(oSettings["port"].InnerText);
		oDs.UserId = oSettings["username"].InnerText;
		oDs.Password = oSettings["password"].InnerText;
		MenuNode oNode = new MenuNode("PBX");
		oNode.DS = oDs;
		oNode.Forms = new DsForm();
		s_oMain.connectDS(oNode);
		return oNode;
	}

	static void Logout(MenuNode oNode)
	{
		((DServer)oNode.DS).SscpConnector.Dispose();
		((DServer)oNode.DS).Disconnect();
	}

	static void Type(object oFrm, string sField, string sText)
	{
		CTextBox tb = (CTextBox)oFrm.GetType().GetField(sField, F).GetValue(oFrm);
		tb.disableFlag();	// as typed: the text differs from the loaded one
		tb.Text = sText;
	}

	static void Call(object oFrm, string sMethod, params object[] args)
	{
		oFrm.GetType().GetMethod(sMethod, F).Invoke(oFrm, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
	}

	static string NewName() { return "v1t" + Guid.NewGuid().ToString("N").Substring(0, 6); }

	// a user added through its dialog and then edited in it is deleted from the list (the edit kept its cn)
	[Fact]
	public void UserEditedInItsDialogIsDeletedFromTheList()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sId = NewName();
		string sOu = oLdap.createOUEntry(Common.PATH_USERS, sId).getDn();
		try
		{
			UserListFrm oList = new UserListFrm(s_oMain, oNode);
			oList.updateUserList(sOu);
			UserPropertiesFrm oAdd = new UserPropertiesFrm(oList, oNode);
			Type(oAdd, "tbUserName", sId);
			Type(oAdd, "tbUserId", sId);
			Type(oAdd, "tbUserPassword", "pw");
			Type(oAdd, "tbPinNumber", "1234");
			Call(oAdd, "btnOk_Click");

			string sDn = "cn=" + sId + "," + sOu;
			IntPtr hList = oList.UserList.Handle;	// a list without its window has no selection
			oList.UserList.Items[0].Selected = true;
			UserPropertiesFrm oEdit = new UserPropertiesFrm(oList, oNode, sDn);
			Type(oEdit, "tbDescription", "edited");
			Call(oEdit, "btnOk_Click");
			Assert.Equal("edited", ((CAttribute)oLdap.getProperty(sDn)["description"]).Value);

			oList.RemoveEntry();
			Assert.Empty(oLdap.searchDirectory("(cn=" + sId + ")", sOu));
		}
		finally
		{
			oLdap.deleteEntry(sOu, true);
			Logout(oNode);
		}
	}

	// a selected user group row is passed over by the delete, which ends with the row left in the list
	[Fact]
	public void DeleteEndsWithASelectedUserGroupRow()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sOu = oLdap.createOUEntry(Common.PATH_USERS, NewName()).getDn();
		int nRows = -1;
		Exception oError = null;
		System.Threading.Thread t = new System.Threading.Thread(delegate ()
		{
			try
			{
				UserListFrm oList = new UserListFrm(s_oMain, oNode);
				oList.updateUserList(sOu);
				oList.AddUser("group", "", "", null, new CLdapEntry(sOu, "cn=group", "cn=group," + sOu, CLdapEntry.TYPE_GROUP));
				IntPtr hList = oList.UserList.Handle;
				oList.UserList.Items[0].Selected = true;
				oList.RemoveEntry();
				nRows = oList.UserList.Items.Count;
			}
			catch (Exception e) { oError = e; }
		});
		t.SetApartmentState(System.Threading.ApartmentState.STA);
		t.IsBackground = true;
		t.Start();
		bool bDone = t.Join(30000);
		oLdap.deleteEntry(sOu, true);
		Logout(oNode);
		Assert.True(bDone, "the delete kept taking the same selected row");
		Assert.Null(oError);
		Assert.Equal(1, nRows);
	}

	// an administrator added through its dialog is a built-in user with the chosen level
	[Fact]
	public void AdministratorDialogAddsABuiltInUserWithItsLevel()
	{
		MenuNode oNode = Login();
		string sId = NewName();
		try
		{
			BuiltInUserPropertiesFrm oAdd = new BuiltInUserPropertiesFrm(new AdministratorFrm(oNode), oNode);
			Type(oAdd, "tbUserName", sId);
			Type(oAdd, "tbUserId", sId);
			Type(oAdd, "tbUserPassword", "pw");
			((CComboBox)typeof(BuiltInUserPropertiesFrm).GetField("cbLevel", F).GetValue(oAdd)).SelectedIndex = 1;	// Operator
			Call(oAdd, "btnOk_Click");
			Assert.Equal("2", ((CAttribute)((DServer)oNode.DS).Ldap.getProperty("cn=" + sId + "," + Common.DN_BUILT_IN_USER)["apatUserLevel"]).Value);
		}
		finally
		{
			((DServer)oNode.DS).Ldap.deleteEntry("cn=" + sId + "," + Common.DN_BUILT_IN_USER);
			Logout(oNode);
		}
	}

	// the full user search finds users of every organization and names their organization
	[Fact]
	public void UserSearchFindsTheUsersOfEveryOrganization()
	{
		MenuNode oNode = Login();
		CManager oLdap = ((DServer)oNode.DS).Ldap;
		string sId = NewName();
		string sOu = oLdap.createOUEntry(Common.PATH_USERS, sId).getDn();
		try
		{
			Hashtable oUser = new Hashtable();
			oUser.Add("cn", new CAttribute("cn", sId));
			oUser.Add("sn", new CAttribute("sn", sId));
			oLdap.createUser(sOu, oUser);
			GlobalUserListFrm oSearch = new GlobalUserListFrm(oNode);
			Call(oSearch, "m_oFilterBox_OnFilterEvent", new FilterEvent("(&(objectClass=cmocUser)(sn=" + sId + "*))", false));
			ListView lvUser = (ListView)typeof(GlobalUserListFrm).GetField("lvUser", F).GetValue(oSearch);
			Assert.Single(lvUser.Items);
			Assert.Equal(sId, lvUser.Items[0].SubItems[1].Text);
		}
		finally
		{
			oLdap.deleteEntry(sOu, true);
			Logout(oNode);
		}
	}

	// a refused login (empty or wrong password) leaves the program running: the directory library's reader thread is
	// done with the bind reply before the connection is dropped
	[Fact]
	public void RefusedLoginsLeaveTheProgramRunning()
	{
		XmlNode oSettings = Settings();
		string sHost = oSettings["ip"].InnerText, sPort = oSettings["port"].InnerText;
		string sUserDn = "cn=" + oSettings["username"].InnerText + "," + Common.DN_BUILT_IN_USER;
		foreach (string sPassword in new string[] { "", "wrong" })
			Assert.ThrowsAny<Exception>(() => new CManager(sHost, sPort, CLDIF.getRootDSE(sHost, sPort), sUserDn, sPassword, 30000));
	}

	// a backup downloads the chosen kinds of device data into folders of the chosen folder
	[Fact]
	public void BackupDownloadsTheDeviceFoldersIntoTheChosenFolder()
	{
		MenuNode oNode = Login();
		ConnectInfo oCM = ((DServer)oNode.DS).CM;
		string sDir = Path.Combine(Path.GetTempPath(), NewName());
		string sCwd = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(sDir);
		try
		{
			Common.RECOVERY_CUSTOM_SMART_DIRECTORY_DATA = Common.RECOVERY_CUSTOM_SMM = Common.RECOVERY_CUSTOM_CALL_MANAGER_RESOURCE =
				Common.RECOVERY_CUSTOM_RBT_FILES = Common.RECOVERY_CUSTOM_UMS_FILES = Common.RECOVERY_CUSTOM_MENT_FILES =
				Common.RECOVERY_CUSTOM_CDR_FILES = Common.RECOVERY_CUSTOM_UPGRADE_FILES = false;
			Common.RECOVERY_CUSTOM_IVR_FILES = true;
			ProgressFrm oBackup = new ProgressFrm(0, sDir, 0);
			oBackup.SetBackupType();
			// what startProgress hands its worker, which then runs this download
			foreach (object[] o in new object[][] { new object[] { "m_sServerIp", oCM.Host }, new object[] { "m_nServerPort", oCM.FtpCtrlPort },
				new object[] { "m_sUserId", oCM.FtpId }, new object[] { "m_sPasswd", oCM.FtpPassword }, new object[] { "m_bPassive", oCM.Passive } })
				typeof(ProgressFrm).GetField((string)o[0], F).SetValue(oBackup, o[1]);
			typeof(ProgressFrm).GetMethod("prvGetData", F).Invoke(oBackup, null);
			Assert.True(File.Exists(Path.Combine(sDir, "scenario", "project.lst")));
			Assert.True(File.Exists(Path.Combine(sDir, "backup.ini")));
		}
		finally
		{
			Directory.SetCurrentDirectory(sCwd);	// the download moves into each folder it fills
			Directory.Delete(sDir, true);
			Logout(oNode);
		}
	}

	// a backup's count of the device's files passes over the "." and ".." folders an FTP server may list, as the download does
	[Fact]
	public void BackupCountSkipsTheCurrentAndParentFolderEntries()
	{
		if (weltedex.debug.DebugView.Debug == null) weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		System.Net.Sockets.TcpListener oListener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		oListener.Start();
		int nLists = 0;
		System.Threading.Thread oServer = new System.Threading.Thread(delegate()
		{
			using (System.Net.Sockets.TcpClient c = oListener.AcceptTcpClient())
			{
				StreamReader r = new StreamReader(c.GetStream());
				StreamWriter w = new StreamWriter(c.GetStream());
				w.AutoFlush = true;
				w.Write("220 ready\r\n");
				System.Net.Sockets.TcpListener oData = null;
				for (string sLine; (sLine = r.ReadLine()) != null; )
				{
					if (sLine.StartsWith("USER")) w.Write("331 password\r\n");
					else if (sLine.StartsWith("PASS")) w.Write("230 in\r\n");
					else if (sLine.StartsWith("CWD")) w.Write(nLists < 20 ? "250 ok\r\n" : "550 no\r\n");	// ends a count that loops
					else if (sLine.StartsWith("PASV"))
					{
						oData = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
						oData.Start();
						int nPort = ((System.Net.IPEndPoint)oData.LocalEndpoint).Port;
						w.Write("227 passive (127,0,0,1," + nPort / 256 + "," + nPort % 256 + ")\r\n");
					}
					else if (sLine.StartsWith("LIST"))
					{
						nLists++;
						w.Write("150 list\r\n");
						using (System.Net.Sockets.TcpClient d = oData.AcceptTcpClient())
						{
							byte[] b = System.Text.Encoding.ASCII.GetBytes("drwxr-xr-x 2 0 0 4096 Jan 01 00:00 .\r\ndrwxr-xr-x 2 0 0 4096 Jan 01 00:00 ..\r\n" +
								"-rw-r--r-- 1 0 0 5 Jan 01 00:00 project.lst\r\n");
							d.GetStream().Write(b, 0, b.Length);
						}
						oData.Stop();
						w.Write("226 done\r\n");
					}
					else w.Write("221 bye\r\n");
				}
			}
		});
		oServer.IsBackground = true;
		oServer.Start();
		FtpClient oFtp = new FtpClient("127.0.0.1", "pbxadmin", "router", 5, ((System.Net.IPEndPoint)oListener.LocalEndpoint).Port);
		try
		{
			oFtp.Passive = true;
			oFtp.Connect();
			ProgressFrm oBackup = new ProgressFrm(0, Path.GetTempPath(), 0);
			typeof(ProgressFrm).GetMethod("prvRemoteGetFileCount", F).Invoke(oBackup, new object[] { oFtp, "/hd/scenario" });
			Assert.Equal(1, typeof(ProgressFrm).GetField("m_nTotalCount", F).GetValue(oBackup));
		}
		finally
		{
			oFtp.Disconnect(true);
			oListener.Stop();
		}
	}

	// a restore's upload step puts the chosen folder's files back under the device's root; one whose remove of the old
	// directory data cannot reach the device's control port fails instead of going on
	[Fact]
	public void RestoreUploadsTheChosenFolder()
	{
		MenuNode oNode = Login();
		ConnectInfo oCM = ((DServer)oNode.DS).CM;
		string sName = NewName();
		string sDir = Path.Combine(Path.GetTempPath(), sName);
		string sCwd = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(sDir, "scenario"));
		File.WriteAllText(Path.Combine(sDir, "scenario", sName + ".txt"), "restored");
		FtpClient oFtp = new FtpClient(oCM.Host, oCM.FtpId, oCM.FtpPassword, 3000, oCM.FtpCtrlPort);
		try
		{
			new ProgressFrm(1, sDir, 0, 0, 0, 0).putFtpDefault(oCM.Host, oCM.FtpCtrlPort, oCM.HttpPort, oCM.FtpId, oCM.FtpPassword, oCM.Passive,
				0, 0, ProgressFrm.MODEL_IPNEXT_SERIES, new Label(), null, null);
			oFtp.Passive = oCM.Passive;
			oFtp.Connect();
			Assert.Equal(8, oFtp.GetFileSize("/hd/scenario/" + sName + ".txt"));
			oFtp.SendCmd("DELE /hd/scenario/" + sName + ".txt", "");
			Assert.ThrowsAny<Exception>(() => new ProgressFrm(1, sDir, 0, 0, 0, 0).putFtpDefault(oCM.Host, oCM.FtpCtrlPort, 1, oCM.FtpId, oCM.FtpPassword,
				oCM.Passive, 1, 0, ProgressFrm.MODEL_IPNEXT_SERIES, new Label(), null, null));
		}
		finally
		{
			oFtp.Disconnect(true);
			Directory.SetCurrentDirectory(sCwd);	// the upload moves into each folder it sends
			Directory.Delete(sDir, true);
			Logout(oNode);
		}
	}

	// the open debug log window shows what the console prints, and keeps its latest lines within its bound
	[Fact]
	public void DebugLogWindowShowsPrintedLines()
	{
		weltedex.debug.DebugView.showDebug();
		RichTextBox oPrint = (RichTextBox)typeof(weltedex.debug.DebugFrm).GetField("oPrint", F).GetValue(weltedex.debug.DebugView.Debug);
		string sLine = NewName();
		weltedex.debug.DebugView.Debug.println(sLine);
		Application.DoEvents();
		Assert.Contains(sLine, oPrint.Text);
		for (int i = 0; i < 500; i++) weltedex.debug.DebugView.Debug.println(i + new string('x', 1000));
		Application.DoEvents();
		Assert.Contains("    499" + new string('x', 1000) + "\n", oPrint.Text);
		Assert.InRange(oPrint.TextLength, 1, 202000);
		weltedex.debug.DebugView.Debug.Hide();
	}
}
