/*
 * These tests drive three library pieces against endpoints the test opens itself on loopback: the
 * syslog manager, the HTTP CLI client and the debug log. For syslog, a UDP datagram is sent, and
 * the manager's event hands the parsed record back through a ManualResetEvent. For the HTTP
 * client, a TcpListener thread reads one request and writes a scripted reply, sometimes in timed
 * pieces, to CSocketMgr's CLI, event-manager and active-call readers. Every wait on a callback or
 * server thread is capped at 5 seconds, so a client that never answers fails the test instead of
 * hanging it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The libraries' own jobs: the syslog receiver, the HTTP CLI client and the debug log.
public class LibraryTests
{
	/// <summary>
	/// Binding to port 0 lets the OS choose an unused port, which is read back before the socket is
	/// closed. Another process can take the port before the caller binds it.
	/// </summary>
	static int FreePort(SocketType oType, ProtocolType oProto)
	{
		using (Socket s = new Socket(AddressFamily.InterNetwork, oType, oProto))
		{
			s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
			return ((IPEndPoint)s.LocalEndPoint).Port;
		}
	}

	[Fact]
	public void SyslogManagerReceivesAndParsesADeviceLine()
	{
		int nPort = FreePort(SocketType.Dgram, ProtocolType.Udp);
		weltedex.syslog.CSyslog oGot = null;
		// The receive callback can run on another thread, so it signals this event and the test
		// thread waits on it.
		ManualResetEvent oDone = new ManualResetEvent(false);
		weltedex.syslog.CSyslogManager oMgr = new weltedex.syslog.CSyslogManager(nPort, 4);
		try
		{
			// The handler is attached before the datagram is sent, so the parsed record has a
			// listener when it arrives.
			oMgr.SyslogReceived += delegate(weltedex.syslog.CSyslog o) { oGot = o; oDone.Set(); };
			byte[] oLine = Encoding.UTF8.GetBytes("<131>Dec 13 12:00:01 cm1 1.0 09.10.26.13:17:46 42 apcm 1 sscp 7 1001 2 <1> <g> xx lost link");
			using (UdpClient oClient = new UdpClient())
				oClient.Send(oLine, oLine.Length, "127.0.0.1", nPort);
			// WaitOne returns false after 5000 ms, which fails here instead of leaving oGot null
			// for the asserts below.
			Assert.True(oDone.WaitOne(5000));
			Assert.Equal(131, oGot.PRI);
			Assert.Equal("cm1", oGot.Hostname);
			Assert.Equal("apcm", oGot.Tag);
			Assert.Equal("sscp", oGot.Category);
			// ReceiveHost is the sender's address, which is loopback because the client sends to
			// 127.0.0.1.
			Assert.Equal("127.0.0.1", oGot.ReceiveHost);
		}
		finally { oMgr.Dispose(); }
	}

	[Fact]
	public void HttpCliSendsTheDeviceRequestAndParsesTheReply()
	{
		TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
		oListener.Start();
		int nPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
		string sRequest = null;
		// The server takes whatever one Read returns (up to 4096 bytes) as the whole request and
		// keeps it in sRequest for the asserts.
		Thread oServer = new Thread(delegate()
		{
			using (TcpClient c = oListener.AcceptTcpClient())
			{
				NetworkStream ns = c.GetStream();
				byte[] buf = new byte[4096];
				int n = ns.Read(buf, 0, buf.Length);
				sRequest = Encoding.UTF8.GetString(buf, 0, n);
				// The body line is the reply code, "<SP>", the reason and a newline. The asserts
				// expect code 2 to give FAIL and the reason to come back without the newline.
				byte[] reply = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\n\r\n<HTML><BODY>2<SP>no such party\n</BODY></HTML>");
				ns.Write(reply, 0, reply.Length);
			}
		});
		oServer.Start();
		weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		http.CSocketMgr oMgr = new http.CSocketMgr("127.0.0.1", nPort, true, "admin", "pw");
		http.CliResult oResult = oMgr.SendCli("/configure/call-manager/call/drop/7");
		// The timed Join keeps a stuck server thread from holding up the test. The listener is
		// stopped after it.
		oServer.Join(5000);
		oListener.Stop();

		// SendCli appends "/CR" to the path it is given.
		Assert.StartsWith("GET /configure/call-manager/call/drop/7/CR HTTP/1.1\r\n", sRequest);
		// This is the standard Basic header: base64 of "user:password" in ASCII.
		Assert.Contains("Authorization: Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("admin:pw")), sRequest);
		Assert.Equal(http.CliResult.FAIL, oResult.ResultCode);
		Assert.Equal("no such party", oResult.ReasonString);
	}

	// a reply cut inside a character and inside its end marker is read whole, on the kept-alive and on the
	// one-shot connection
	[Fact]
	public void HttpCliReadsAReplyCutInACharacterAndInItsEndMarker()
	{
		TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
		oListener.Start();
		int nPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
		Thread oServer = new Thread(delegate()
		{
			// The two calls below each open a connection, accepted in turn here. Both sockets stay
			// open until the end.
			TcpClient[] ac = new TcpClient[2];
			for (int i = 0; i < 2; i++)
			{
				ac[i] = oListener.AcceptTcpClient();
				NetworkStream ns = ac[i].GetStream();
				ns.Read(new byte[4096], 0, 4096);
				byte[] reply = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\n\r\n<HTML><BODY>2<SP>\uAC00 busy\n</BODY></HTML>");
				// 0xEA is the first UTF-8 byte of U+AC00, so the first cut falls inside that
				// character. Length - 3 splits the closing "</HTML>".
				int[] anCut = { 0, Array.IndexOf(reply, (byte)0xEA) + 1, reply.Length - 3, reply.Length };
				for (int j = 0; j < 3; j++)
				{
					ns.Write(reply, anCut[j], anCut[j + 1] - anCut[j]);
					// The 300 ms pauses make each piece likely to reach the client as a separate
					// read.
					Thread.Sleep(300);
				}
			}
			// This blocks until the client sends or closes the second connection, so the server
			// closes nothing before the replies are read.
			ac[1].GetStream().Read(new byte[16], 0, 16);
			ac[0].Close();
			ac[1].Close();
		});
		oServer.Start();
		weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		http.CSocketMgr oMgr = new http.CSocketMgr("127.0.0.1", nPort, 8192, 5000, true, "admin", "pw");
		try
		{
			// SendTcpCli hands back the raw body line, with its code and newline kept. SendCli
			// returns only the parsed reason.
			Assert.Equal("2<SP>\uAC00 busy\n", Assert.Single(oMgr.SendTcpCli("/exec/show/call-manager/status")));
			Assert.Equal("\uAC00 busy", oMgr.SendCli("/exec/show/call-manager/status").ReasonString);
		}
		finally
		{
			// Dispose comes first, so the server's last blocking Read returns before the Join.
			oMgr.Dispose();
			oServer.Join(5000);
			oListener.Stop();
		}
	}

	// an event-manager reply that arrives in two segments is parsed whole
	[Fact]
	public void EventManagerReadsAReplyThatArrivesInTwoSegments()
	{
		TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
		oListener.Start();
		int nPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
		Thread oServer = new Thread(delegate()
		{
			using (TcpClient c = oListener.AcceptTcpClient())
			{
				NetworkStream ns = c.GetStream();
				ns.Read(new byte[4096], 0, 4096);
				byte[] reply = Encoding.ASCII.GetBytes("<cmd code=\"191\"><result>1</result><log-db><ip>127.0.0.1</ip><port>5433</port><database>CDR</database></log-db></cmd>");
				// Cutting at byte 40 splits the XML in two, sent 300 ms apart.
				ns.Write(reply, 0, 40);
				Thread.Sleep(300);
				ns.Write(reply, 40, reply.Length - 40);
				ns.Read(new byte[16], 0, 16);
			}
		});
		oServer.Start();
		weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		http.CSocketMgr oMgr = new http.CSocketMgr("127.0.0.1", nPort, 8192, 5000, true, "admin", "pw");
		try
		{
			// The reply comes back as a list: [0] is the result text and [1] a Hashtable of the
			// log-db children keyed by element name.
			System.Collections.ArrayList oReply = oMgr.SendEmConnect("5001");
			Assert.Equal("1", oReply[0]);
			Assert.Equal("CDR", ((System.Collections.Hashtable)oReply[1])["database"]);
		}
		finally
		{
			oMgr.Dispose();
			oServer.Join(5000);
			oListener.Stop();
		}
	}

	// a record with a blank call id is dropped and the record after it is still read from its own start
	[Fact]
	public void ActiveCallListSkipsARecordWithABlankCallId()
	{
		TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
		oListener.Start();
		int nPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
		Thread oServer = new Thread(delegate()
		{
			using (TcpClient c = oListener.AcceptTcpClient())
			{
				NetworkStream ns = c.GetStream();
				ns.Read(new byte[4096], 0, 4096);
				// The first record's first cell, the call id, is empty. The second record is
				// complete.
				byte[] reply = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\n\r\n<HTML><BODY>" +
					"<TR><TD><TD>1000<TD>a<TD>2000<TD>b<TD>2024-01-01 10:00:00<TD>5<TD>G.711U<TD><TD>0" +
					"<TR><TD>7<TD>1001<TD>alice<TD>2001<TD>bob<TD>2024-01-01 10:00:00<TD>9<TD>G.711U<TD><TD>0</BODY></HTML>");
				ns.Write(reply, 0, reply.Length);
			}
		});
		oServer.Start();
		weltedex.debug.DebugView.initDebug(Path.Combine(Path.GetTempPath(), "dbg"));
		http.CSocketMgr oMgr = new http.CSocketMgr("127.0.0.1", nPort, 8192, 5000, true, "admin", "pw");
		System.Collections.ArrayList oCalls = oMgr.GetActiveCallList();
		oServer.Join(5000);
		oListener.Stop();
		oMgr.Dispose();

		// Only the second record is kept, and its call id is parsed to the integer 7.
		http.CActiveCall oCall = (http.CActiveCall)Assert.Single(oCalls);
		Assert.Equal(7, oCall.CallId);
		Assert.Equal("1001", oCall.CallingPartyNumber);
		Assert.Equal("bob", oCall.CalledPartyName);
	}

	[Fact]
	public void DebugViewWritesTheDayLogWhenItsFlagIsOn()
	{
		// A new folder for each run keeps an older log from satisfying the asserts.
		string sDir = Path.Combine(Path.GetTempPath(), "dbg" + Guid.NewGuid().ToString("N"));
		weltedex.debug.DebugView.initDebug(sDir);
		// The first argument is the flag: true writes the line, false drops it.
		weltedex.debug.DebugView.Debug.println(true, "kept line");
		weltedex.debug.DebugView.Debug.println(false, "dropped line");
		string sText = File.ReadAllText(Path.Combine(sDir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
		Assert.Contains("kept line", sText);
		Assert.DoesNotContain("dropped line", sText);
	}
}
