/*
 * Runs the project's directory client (CManager) and SSCP clients against live servers, and its
 * session and page classes against peers the tests play themselves. Setting finds the sample
 * settings by walking up from the base directory. Login binds to the directory with the base DN
 * from the root DSE. Connect uses that login to find the seed device and its profile's port, then
 * connects and binds a provider that the caller must dispose. Frame builds server frames by hand
 * for the loopback peers, and WaitFor polls the event lists that handlers fill from other threads.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;
using weltedex.ldap;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

// The servers of scripts/servers.sh (slapd, stubs/pbxd) through the project's own clients; the
// addresses come from the sample settings in settings/.
public class ServersTests
{
	/// <summary>
	/// Walks up parent directories until settings/sFile exists, then returns the text of the first
	/// node the XPath selects; an XPath that matches nothing makes InnerText throw a
	/// NullReferenceException.
	/// </summary>
	static string Setting(string sFile, string sXPath)
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "settings", sFile))) sDir = Path.GetDirectoryName(sDir);
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Path.Combine(sDir, "settings", sFile));
		return oDoc.SelectSingleNode(sXPath).InnerText;
	}

	// logs in the way DServer.Connect does: base DN from the root DSE, then the built-in user
	static CManager Login(out string sBase)
	{
		string sHost = Setting("ldap-servers.xml", "/smm/ldap-server/ip");
		string sPort = Setting("ldap-servers.xml", "/smm/ldap-server/port");
		// For a username u and base b, the bind DN below comes out as
		// "cn=u,ou=_builtInUsers,ou=users,b".
		sBase = CLDIF.getRootDSE(sHost, sPort);
		return new CManager(sHost, sPort, sBase, "cn=" + Setting("ldap-servers.xml", "/smm/ldap-server/username") + ",ou=_builtInUsers,ou=users," + sBase,
			Setting("ldap-servers.xml", "/smm/ldap-server/password"), 10000);
	}

	static string Value(CManager oLdap, string sDn, string sName)
	{
		Hashtable oAttrs = oLdap.getProperty(sDn);
		// Joins every value with "|", so cmatTag=1 and cmatTag=2 give "cmatTag=1|cmatTag=2"; an
		// absent attribute gives null, which is how the description's deletion is checked.
		return oAttrs.ContainsKey(sName) ? string.Join("|", (string[])((CAttribute)oAttrs[sName]).getValues().ToArray(typeof(string))) : null;
	}

	// one server role of the seed device, found and bound the way SscpServerConnector and Connector do
	static T Connect<T>(string sProfileRef, Func<string, int, T> oNew) where T : SscpProvider
	{
		string sBase;
		CManager oLdap = Login(out sBase);
		// Takes the first match; if no device has apatModelT=1, the [0] index throws.
		CLdapEntry oDevice = (CLdapEntry)oLdap.searchAllDirectory("(&(objectClass=apocDevice)(apatModelT=1))", "ou=devices," + sBase)[0];
		string sProfile = ((CAttribute)oDevice.Attributes[sProfileRef]).Value;
		// The call manager listens one port above its profile's apatSigPort; other roles use it as
		// is. A profile port of 5000 gives 5001 for cmatCmProfileRef and 5000 otherwise.
		int nPort = int.Parse(Value(oLdap, sProfile, "apatSigPort")) + (sProfileRef == "cmatCmProfileRef" ? 1 : 0);
		T oProvider = oNew(((CAttribute)oDevice.Attributes["apatIpAddress"]).Value, nPort);
		// The directory session is closed before the provider connects, because the provider needs
		// only the host and port read from it.
		oLdap.Disconnect();
		// connect, then beginBinding, then binding; the test treats a binding ResultId of 0 as
		// bound.
		oProvider.connect();
		oProvider.beginBinding("127.0.0.1");
		Assert.Equal(0, oProvider.binding("127.0.0.1").ResultId);
		return oProvider;
	}

	[Fact]
	public void ManagerCreatesReadsModifiesAndDeletesAnEntry()
	{
		string sBase;
		CManager oLdap = Login(out sBase);
		// A random eight-hex tag keeps the DN unique across runs and lets the search after
		// deletion check that exactly this entry is gone.
		string sTag = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
		Hashtable oNew = new Hashtable();
		oNew.Add("cn", new CAttribute("cn", "phone"));
		oNew.Add("description", new CAttribute("description", "test device"));
		oNew.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", new ArrayList(new string[] { "cmatTag=1", "cmatTag=2" })));
		string sDn = oLdap.createCommonEntry("ou=devices," + sBase, "apatTag", sTag, new string[] { "apocDevice", "cmocDevice" }, oNew).getDn();
		try
		{
			Assert.Equal("cmatTag=1|cmatTag=2", Value(oLdap, sDn, "cmatTerminalRef"));

			// Four kinds of change in turn: replace cn with a plain string, add a value, remove
			// one value, and drop the whole description with amtDelete. The terminal refs go {1,2}
			// → {1,2,3} → {2,3}.
			Hashtable oReplace = new Hashtable();
			oReplace.Add("cn", "phone 2");
			oLdap.setProperty(sDn, oReplace);
			Hashtable oAdd = new Hashtable();
			oAdd.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", "cmatTag=3"));
			oLdap.addProperty(sDn, oAdd);
			oLdap.removeOneProperty(sDn, "cmatTerminalRef", "cmatTag=1");
			Hashtable oClear = new Hashtable();
			oClear.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
			oLdap.setPropertyMultiValue(sDn, oClear);

			Assert.Equal("phone 2", Value(oLdap, sDn, "cn"));
			Assert.Equal("cmatTag=2|cmatTag=3", Value(oLdap, sDn, "cmatTerminalRef"));
			Assert.Null(Value(oLdap, sDn, "description"));
		}
		finally
		{
			// Deleting in finally removes the entry even when an assertion above fails.
			oLdap.deleteEntry(sDn);
		}
		Assert.Empty(oLdap.searchDirectory("(apatTag=" + sTag + ")", "ou=devices," + sBase));
		oLdap.Disconnect();
	}

	// a move whose copy can't be added (the name is taken at the destination) keeps the source
	[Fact]
	public void MoveOntoATakenNameKeepsTheSource()
	{
		string sBase;
		CManager oLdap = Login(out sBase);
		// A unique OU holds everything the test makes, and deleteEntry(sRoot, true) removes it
		// with its children in finally.
		string sRoot = oLdap.createOUEntry("ou=devices," + sBase, "t" + Guid.NewGuid().ToString("N").Substring(0, 8)).getDn();
		try
		{
			string[] asOu = new string[2];
			// Both sibling OUs get an entry named apatTag=7, so moving the first into the second
			// collides on the name.
			for (int i = 0; i < 2; i++)
			{
				asOu[i] = oLdap.createOUEntry(sRoot, "ou" + i).getDn();
				Hashtable oNew = new Hashtable();
				oNew.Add("cn", new CAttribute("cn", "phone " + i));
				oLdap.createCommonEntry(asOu[i], "apatTag", "7", new string[] { "apocDevice", "cmocDevice" }, oNew);
			}
			Assert.ThrowsAny<Exception>(() => oLdap.moveEntry("apatTag=7," + asOu[0], asOu[1], 5));
			Assert.Equal("phone 0", Value(oLdap, "apatTag=7," + asOu[0], "cn"));
		}
		finally
		{
			oLdap.deleteEntry(sRoot, true);
			oLdap.Disconnect();
		}
	}

	[Fact]
	public void CallManagerBindsAndKeepsAGainSetByCli()
	{
		SscpCmProvider oCm = Connect("cmatCmProfileRef", (h, p) => new SscpCmProvider(h, p));
		try
		{
			// Enters configuration, sets the gain, leaves and writes; the reply to write begins
			// with "Building".
			SscpCliResult oSet = (SscpCliResult)oCm.sendCli(new string[] { "con t", "voice-port 0/2", "input gain -4", "end", "write" });
			Assert.StartsWith("Building", oSet.ResultText);

			XmlDocument oPorts = new XmlDocument();
			// The reply to "show web voice port" is XML, and the gain of slot 0, port 2 is read
			// from its input-gain element.
			oPorts.LoadXml(((SscpCliResult)oCm.sendCli("show web voice port")).ResultText);
			Assert.Equal("-4", oPorts.SelectSingleNode("//voice-port[@slot='0' and @port='2']/input-gain").InnerText);
		}
		finally
		{
			// Clears the gain in finally so that later runs start from the device's default.
			oCm.sendCli(new string[] { "con t", "voice-port 0/2", "no input gain", "end" });
			oCm.Dispose();
		}
	}

	[Fact]
	public void ResponseWithoutParserAndAlarmNotifyRaiseEvents()
	{
		SscpMediaProvider oMedia = Connect("mdatProfileRef", (h, p) => new SscpMediaProvider(h, p));
		// The handler may add events on another thread than the test's; the synchronized wrapper
		// lets WaitFor copy the list while adds go on.
		ArrayList oEvents = ArrayList.Synchronized(new ArrayList());
		oMedia.OnSscpReceived += delegate(int nCmd, int nType, uint nTarget, object oReq, object oArg, string sIp) { oEvents.Add(new object[] { nCmd, nType, nTarget, oArg }); };
		try
		{
			// The 77 passed here comes back as the event's target (oChange[2]).
			oMedia.SscpReqChangeMediaServiceNotify(4, "1000", 77);
			object[] oChange = WaitFor(oEvents, 1200);
			Assert.Equal(77u, oChange[2]);
			Assert.Equal(0, ((SSCPResult)oChange[3]).ResultId);

			// the answer above shows the asynchronous session bound, so the stand-in pushes the alarm to it
			using (TcpClient oControl = new TcpClient("127.0.0.1", 5990))
			{
				// A text line to port 5990 asks the server side to push an alarm to the bound
				// session.
				byte[] abLine = Encoding.ASCII.GetBytes("alarm 2 10 3 trunk down\n");
				oControl.GetStream().Write(abLine, 0, abLine.Length);
				// ReadByte blocks until the other end writes a byte or closes, so the command has
				// been taken before the test waits for the event.
				oControl.GetStream().ReadByte();
			}
			// The alarm arrives as command 1701 of type 2, and its description keeps the "Alarm :
			// " prefix.
			object[] oAlarm = WaitFor(oEvents, 1701);
			Assert.Equal(2, oAlarm[1]);
			Assert.Equal("2", ((AlarmResult)oAlarm[3]).Level);
			Assert.Equal("Alarm : trunk down", ((AlarmResult)oAlarm[3]).Description);
		}
		finally
		{
			oMedia.Dispose();
		}
	}

	// one SSCP frame as the server sends it: the 57-byte header in network order, then the body
	static byte[] Frame(int nType, int nCmd, int nKey, int nTotal, int nPage, string sBody)
	{
		// The body length field counts UTF-8 bytes; the ASCII bodies used here make it equal to
		// the string length, which the lengths computed at the call sites rely on.
		byte[] abBody = Encoding.UTF8.GetBytes(sBody);
		MemoryStream oFrame = new MemoryStream();
		BinaryWriter w = new BinaryWriter(oFrame);
		// Header sizes: 1 + 2 + 2 + 4×4 + 2 + 2 + 8×4 = 57 bytes, and the type short sits at
		// offset 3, where the NOTIFY check reads it.
		w.Write((byte)0x51);
		w.Write(System.Net.IPAddress.HostToNetworkOrder((short)2000));
		w.Write(System.Net.IPAddress.HostToNetworkOrder((short)nType));
		foreach (int n in new int[] { 7, nCmd, 1, nKey }) w.Write(System.Net.IPAddress.HostToNetworkOrder(n));
		w.Write(System.Net.IPAddress.HostToNetworkOrder((short)nTotal));
		w.Write(System.Net.IPAddress.HostToNetworkOrder((short)nPage));
		foreach (int n in new int[] { 3, 4, 0, 0, 0, 0, 0, abBody.Length }) w.Write(System.Net.IPAddress.HostToNetworkOrder(n));
		w.Write(abBody);
		return oFrame.ToArray();
	}

	// the asynchronous session sends a notify as a NOTIFY frame, and parses and raises a notify the server
	// sends in two pages
	[Fact]
	public void PsSessionSendsANotifyAndRaisesATwoPageNotify()
	{
		// Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
		TcpListener oListener = new TcpListener(System.Net.IPAddress.Loopback, 0);
		oListener.Start();
		SSCPPSSession oSession = new SSCPPSSession(SscpSessionType.stAsynchronous);
		oSession.SscpDebugMessageReceived += delegate(string s) { };
		ArrayList oEvents = ArrayList.Synchronized(new ArrayList());
		oSession.PSEventManager.SessionEvent += delegate(int nCmd, int nType, uint nTarget, object oReq, object oArg, string sIp) { oEvents.Add(new object[] { nCmd, nType, nTarget, oArg }); };
		oSession.InitializeSession("127.0.0.1", ((System.Net.IPEndPoint)oListener.LocalEndpoint).Port);
		try
		{
			using (Socket oServer = oListener.AcceptSocket())
			{
				// With a receive timeout, a frame that never comes makes Receive throw after 5 s
				// instead of hanging the test.
				oServer.ReceiveTimeout = 5000;
				string sNotify = "<SSCP><Notify name=\"UpdateUMSNotify\" id=\"5\"/></SSCP>";
				oSession.NotifySend((int)Cmds.SSCP_UpdateUMSNotify, 5, 0, 0, sNotify);
				byte[] abGot = new byte[57 + sNotify.Length];
				// Receive may return fewer bytes than asked, so the loop reads until the 57-byte
				// header and the body are in.
				for (int n = 0; n < abGot.Length; ) n += oServer.Receive(abGot, n, abGot.Length - n, SocketFlags.None);
				Assert.Equal((short)CommandType.NOTIFY, System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt16(abGot, 3)));
				Assert.Equal(sNotify, Encoding.UTF8.GetString(abGot, 57, sNotify.Length));

				string sAlarm = "<SSCP><Notify name=\"Alarm\"><Alarm t=\"1\" mi=\"10\" si=\"3\" l=\"2\" d=\"Alarm : trunk down\"/></Notify></SSCP>";
				// The body is cut after 30 characters into pages 1 and 2 of 2 under the same key
				// 9; the event is expected only once both are joined.
				oServer.Send(Frame(2, 1701, 9, 2, 1, sAlarm.Substring(0, 30)));
				oServer.Send(Frame(2, 1701, 9, 2, 2, sAlarm.Substring(30)));
				object[] oAlarm = WaitFor(oEvents, 1701);
				Assert.Equal((int)CommandType.NOTIFY, oAlarm[1]);
				Assert.Equal("Alarm : trunk down", ((AlarmResult)oAlarm[3]).Description);
			}
		}
		finally
		{
			oSession.CloseSession();
			oListener.Stop();
		}
	}

	// the synchronous session joins a two-page reply whose pages come in one read, and a peer that closes
	// in the middle of a reply ends the call with an error
	[Fact]
	public void SyncSessionJoinsPagesReadTogetherAndEndsOnAClosedPeer()
	{
		TcpListener oListener = new TcpListener(System.Net.IPAddress.Loopback, 0);
		oListener.Start();
		SSCPPSSession oSession = new SSCPPSSession(SscpSessionType.stSynchronous);
		oSession.SscpDebugMessageReceived += delegate(string s) { };
		oSession.InitializeSession("127.0.0.1", ((System.Net.IPEndPoint)oListener.LocalEndpoint).Port);
		try
		{
			Socket oServer = oListener.AcceptSocket();
			string sRequest = "<SSCP><Request name=\"CLI\" id=\"5\"><CLI>show run</CLI></Request></SSCP>";
			string sReply = "<SSCP><Response name=\"CLI\" id=\"5\"><Result id=\"0\" name=\"success\"/><CLIResult>voice-port 0/2</CLIResult></Response></SSCP>";
			// Both pages go into one buffer and one Send, so the session can get them in a single
			// read and must split them itself.
			MemoryStream oPages = new MemoryStream();
			oPages.Write(Frame(1, 1202, 5, 2, 1, sReply.Substring(0, 40)), 0, 57 + 40);
			oPages.Write(Frame(1, 1202, 5, 2, 2, sReply.Substring(40)), 0, 57 + sReply.Length - 40);
			oServer.Send(oPages.ToArray());
			// sendPacket waits for the reply; here the reply was sent before the call.
			Assert.Equal("voice-port 0/2", ((SscpCliResult)oSession.sendPacket(1202, 5, sRequest)).ResultText);
			// Reads away the first request so that the peer thread's Receive gets the second one.
			oServer.Receive(new byte[4096]);

			Thread oPeer = new Thread(delegate()
			{
				oServer.Receive(new byte[4096]);
				// Sends the header and only 20 body bytes of a full reply, then closes mid-reply.
				oServer.Send(Frame(1, 1202, 6, 1, 1, sReply), 57 + 20, SocketFlags.None);
				oServer.Close();
			});
			oPeer.Start();
			Exception oEnd = null;
			// A background thread with a bounded Join keeps a hanging call from blocking the test
			// or the process; any exception is kept in oEnd.
			Thread oCall = new Thread(delegate() { try { oSession.sendPacket(1202, 6, sRequest); } catch (Exception e) { oEnd = e; } });
			oCall.IsBackground = true;
			oCall.Start();
			Assert.True(oCall.Join(5000));
			Assert.NotNull(oEnd);
		}
		finally
		{
			oSession.CloseSession();
			oListener.Stop();
		}
	}

	static object[] WaitFor(ArrayList oEvents, int nCmd)
	{
		object oFound = null;
		// Checks up to 50 times, 100 ms apart (about 5 s), and returns the first event whose
		// command is nCmd.
		for (int i = 0; i < 50 && oFound == null; i++, Thread.Sleep(100))
			oFound = Array.Find(oEvents.ToArray(), o => (int)((object[])o)[0] == nCmd);
		Assert.NotNull(oFound);
		return (object[])oFound;
	}

	[Fact]
	public void DeviceHttpCliListsAStartedConference()
	{
		string sBase;
		CManager oLdap = Login(out sBase);
		CLdapEntry oDevice = (CLdapEntry)oLdap.searchAllDirectory("(&(objectClass=cmocDevice)(apatModelT=1))", "ou=devices," + sBase)[0];
		oLdap.Disconnect();
		Hashtable oProps = new Hashtable();
		// apatProps holds '&'-separated key=value pairs, so "http.port=80&http.id=a" gives
		// http.port → "80"; a pair without '=' would throw on index 1.
		foreach (string sPair in ((CAttribute)oDevice.Attributes["apatProps"]).Value.Split('&')) oProps[sPair.Split('=')[0]] = sPair.Split('=')[1];
		weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		http.CSocketMgr oHttp = new http.CSocketMgr(((CAttribute)oDevice.Attributes["apatIpAddress"]).Value, int.Parse((string)oProps["http.port"]),
			true, (string)oProps["http.id"], (string)oProps["http.pwd"]);

		Assert.Equal("1", (string)oHttp.startConf("7001")[0]);
		try
		{
			Assert.Contains(oHttp.getConfList().ToArray(), o => ((http.CConfList)o).sConfNumber == "7001");
		}
		finally
		{
			// Stopping in finally ends the conference even when the list check fails.
			oHttp.stopConf("7001");
		}
	}

	[Fact]
	public void PageManagerJoinsPagesCutFromTheLargeReceiveBuffer()
	{
		PacketPageManager oPages = new PacketPageManager();
		byte[] abBuffer = new byte[200000];
		Encoding.UTF8.GetBytes("<SSCP>").CopyTo(abBuffer, 0);
		// Only the first 6 bytes of the large buffer count, and page 1's bytes must be kept before
		// the buffer is overwritten for page 2; false means pages are still missing.
		Assert.False(oPages.addPacketPage(9, 1, 2, abBuffer, 6));
		Encoding.UTF8.GetBytes("</SSCP>").CopyTo(abBuffer, 0);
		Assert.True(oPages.addPacketPage(9, 2, 2, abBuffer, 7));
		Assert.Equal("<SSCP></SSCP>", oPages.GetMsgComplatePageBytes(9));
	}

	// a page sent again is kept once; a key above Int32.MaxValue arrives as a negative number
	[Fact]
	public void PageManagerKeepsARepeatedPageOnceAndFindsNegativeKeys()
	{
		PacketPageManager oPages = new PacketPageManager();
		byte[] abFirst = Encoding.UTF8.GetBytes("<SSCP>"), abLast = Encoding.UTF8.GetBytes("</SSCP>");
		foreach (int nKey in new int[] { 9, -5 })
		{
			Assert.False(oPages.addPacketPage(nKey, 1, 2, abFirst, 6));
			// A repeated page 1 must not count as a second page, or this call could report the
			// message complete.
			Assert.False(oPages.addPacketPage(nKey, 1, 2, abFirst, 6));
			Assert.True(oPages.addPacketPage(nKey, 2, 2, abLast, 7));
			Assert.Equal("<SSCP></SSCP>", oPages.GetMsgComplatePageBytes(nKey));
		}
	}
}
