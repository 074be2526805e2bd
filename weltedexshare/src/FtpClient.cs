using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace weltedex.share
{
	/// <summary>
	/// FTP client (RFC 959) over one control connection: USER/PASS login, CWD, MKD, LIST, SIZE,
	/// RETR and STOR on a passive (PASV) or active (PORT) data connection. A reply other than
	/// the one a step needs is thrown as FtpException with the server's text. Transfers raise
	/// OnProgressEvent on the caller's thread. Timeout is in seconds.
	/// </summary>
	public class FtpClient
	{
		private const int BUFFER_SIZE = 8192;

		// LIST line of a Unix server: type+permissions, links, owner, group, size, date, name.
		private static readonly Regex m_oUnixList = new Regex(
			@"^([-dlbcps])\S{9}\S*\s+\d+\s+\S+\s+\S+\s+\d+\s+\S+\s+\d+\s+[\d:]+\s(.+)$");

		private string m_sHost = "";
		private string m_sUsername = "";
		private string m_sPassword = "";
		private int m_nPort = 21;
		private int m_nTimeout = 30;
		private bool m_bPassive = true;
		private bool m_bBinaryMode = true;

		private TcpClient m_oControl = null;
		private StreamReader m_oReader = null;
		private string m_sReply = "";
		// TYPE last sent ("I" or "A"); null after connecting.
		private string m_sType = null;

		public event FtpProgressHandler OnProgressEvent;

		public FtpClient()
		{
		}

		/// <summary>
		/// Sets the connection values and logs in at once.
		/// </summary>
		public FtpClient(string sHost, string sUsername, string sPassword, int nTimeout, int nPort)
		{
			m_sHost = sHost;
			m_sUsername = sUsername;
			m_sPassword = sPassword;
			m_nTimeout = nTimeout;
			m_nPort = nPort;
			Connect();
		}

		public string Host
		{
			get { return m_sHost; }
			set { m_sHost = value; }
		}

		public string Username
		{
			get { return m_sUsername; }
			set { m_sUsername = value; }
		}

		public string Password
		{
			get { return m_sPassword; }
			set { m_sPassword = value; }
		}

		public int Port
		{
			get { return m_nPort; }
			set { m_nPort = value; }
		}

		public int Timeout
		{
			get { return m_nTimeout; }
			set { m_nTimeout = value; }
		}

		public bool Passive
		{
			get { return m_bPassive; }
			set { m_bPassive = value; }
		}

		public bool BinaryMode
		{
			get { return m_bBinaryMode; }
			set { m_bBinaryMode = value; }
		}

		/// <summary>
		/// Opens the control connection and logs in; does nothing while connected.
		/// </summary>
		public void Connect()
		{
			if(m_oControl != null)
				return;

			TcpClient oClient = new TcpClient();
			IAsyncResult oResult = oClient.BeginConnect(m_sHost, m_nPort, null, null);
			if(!oResult.AsyncWaitHandle.WaitOne(m_nTimeout * 1000))
			{
				oClient.Close();
				throw new FtpException("Connection to " + m_sHost + ":" + m_nPort + " timed out");
			}
			oClient.EndConnect(oResult);
			oClient.ReceiveTimeout = m_nTimeout * 1000;
			oClient.SendTimeout = m_nTimeout * 1000;
			m_oControl = oClient;
			m_oReader = new StreamReader(oClient.GetStream(), Encoding.Default);

			try
			{
				ReadReply("220");
				if(SendCmd("USER " + m_sUsername, "") == "331")
					SendCmd("PASS " + m_sPassword, "230");
				else if(!m_sReply.StartsWith("230"))
					throw new FtpException(m_sReply);
			}
			catch
			{
				cleanup();
				throw;
			}
		}

		public void Disconnect()
		{
			Disconnect(true);
		}

		/// <summary>
		/// Closes the connection, saying QUIT first when bQuit is true; does nothing when not
		/// connected.
		/// </summary>
		public void Disconnect(bool bQuit)
		{
			if(m_oControl == null)
				return;
			if(bQuit)
			{
				try
				{
					SendCmd("QUIT", "");
				}
				catch(Exception)
				{
				}
			}
			cleanup();
		}

		public void Close()
		{
			Disconnect(true);
		}

		/// <summary>
		/// Drops the connection without a word to the server.
		/// </summary>
		public void cleanup()
		{
			if(m_oControl != null)
				m_oControl.Close();
			m_oControl = null;
			m_oReader = null;
			m_sType = null;
		}

		/// <summary>
		/// Sends one command line and returns the 3-digit reply code. When sExpect is not empty
		/// a code that does not begin with it throws FtpException.
		/// </summary>
		public string SendCmd(string sCmd, string sExpect)
		{
			if(m_oControl == null)
				throw new FtpException("Not connected");
			byte[] byLine = Encoding.Default.GetBytes(sCmd + "\r\n");
			m_oControl.GetStream().Write(byLine, 0, byLine.Length);
			return ReadReply(sExpect);
		}

		/// <summary>
		/// Reads one reply, multi-line ("123-" ... "123 ") included; m_sReply keeps its last line.
		/// </summary>
		private string ReadReply(string sExpect)
		{
			string sLine = m_oReader.ReadLine();
			if(sLine != null && sLine.Length > 3 && sLine[3] == '-')
			{
				string sEnd = sLine.Substring(0, 3) + " ";
				while(sLine != null && !sLine.StartsWith(sEnd))
					sLine = m_oReader.ReadLine();
			}
			if(sLine == null)
				throw new FtpException("Connection closed by " + m_sHost);

			m_sReply = sLine;
			string sCode = (sLine.Length >= 3) ? sLine.Substring(0, 3) : sLine;
			if(sExpect.Length > 0 && !sCode.StartsWith(sExpect))
				throw new FtpException(m_sReply);
			return sCode;
		}

		public void ChangeDir(string sDir)
		{
			SendCmd("CWD " + sDir, "250");
		}

		private void SetType(bool bBinary)
		{
			string sType = bBinary ? "I" : "A";
			if(sType != m_sType)
			{
				SendCmd("TYPE " + sType, "200");
				m_sType = sType;
			}
		}

		/// <summary>
		/// Opens the data connection for sCmd (LIST, RETR x, STOR x), starting at nOffset, and
		/// waits for the server's 1xx.
		/// </summary>
		private TcpClient OpenData(string sCmd, long nOffset)
		{
			TcpClient oData = null;
			TcpListener oListener = null;

			if(m_bPassive)
			{
				SendCmd("PASV", "227");
				Match oMatch = Regex.Match(m_sReply, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)");
				if(!oMatch.Success)
					throw new FtpException(m_sReply);
				string sIp = oMatch.Groups[1] + "." + oMatch.Groups[2] + "." + oMatch.Groups[3] + "." + oMatch.Groups[4];
				oData = new TcpClient(sIp, int.Parse(oMatch.Groups[5].Value) * 256 + int.Parse(oMatch.Groups[6].Value));
			}
			else
			{
				IPAddress oLocal = ((IPEndPoint)m_oControl.Client.LocalEndPoint).Address;
				oListener = new TcpListener(oLocal, 0);
				oListener.Start();
				int nDataPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
				SendCmd("PORT " + oLocal.ToString().Replace('.', ',') + "," + (nDataPort / 256) + "," + (nDataPort % 256), "200");
			}

			try
			{
				if(nOffset > 0)
					SendCmd("REST " + nOffset, "350");
				SendCmd(sCmd, "1");
				if(oListener != null)
				{
					IAsyncResult oAccept = oListener.BeginAcceptTcpClient(null, null);
					if(!oAccept.AsyncWaitHandle.WaitOne(m_nTimeout * 1000))
						throw new FtpException("No data connection from " + m_sHost);
					oData = oListener.EndAcceptTcpClient(oAccept);
				}
			}
			catch
			{
				if(oData != null)
					oData.Close();
				throw;
			}
			finally
			{
				if(oListener != null)
					oListener.Stop();
			}
			oData.ReceiveTimeout = m_nTimeout * 1000;
			oData.SendTimeout = m_nTimeout * 1000;
			return oData;
		}

		/// <summary>
		/// Copies until the end of oFrom, raising a progress event per block and a last event.
		/// </summary>
		private void Transfer(Stream oFrom, Stream oTo, string sFileName)
		{
			byte[] byBuffer = new byte[BUFFER_SIZE];
			int nTotal = 0;
			int nStart = Environment.TickCount;
			int nRead;
			while((nRead = oFrom.Read(byBuffer, 0, byBuffer.Length)) > 0)
			{
				oTo.Write(byBuffer, 0, nRead);
				nTotal += nRead;
				if(OnProgressEvent != null)
				{
					int nElapsed = Math.Max(Environment.TickCount - nStart, 1);
					OnProgressEvent(new FtpProgressEvent((int)((long)nTotal * 1000 / 1024 / nElapsed), nRead, nTotal, sFileName));
				}
			}
			if(OnProgressEvent != null)
				OnProgressEvent(new FtpProgressEvent(nTotal, sFileName, true));
		}

		/// <summary>
		/// Files and folders of the current remote folder (LIST).
		/// </summary>
		public ArrayList GetDirInfoList()
		{
			MemoryStream oText = new MemoryStream();
			using(TcpClient oData = OpenData("LIST", 0))
			{
				byte[] byBuffer = new byte[BUFFER_SIZE];
				int nRead;
				while((nRead = oData.GetStream().Read(byBuffer, 0, byBuffer.Length)) > 0)
					oText.Write(byBuffer, 0, nRead);
			}
			ReadReply("2");

			ArrayList arList = new ArrayList();
			foreach(string sLine in Encoding.Default.GetString(oText.ToArray()).Split('\n'))
			{
				Match oMatch = m_oUnixList.Match(sLine.TrimEnd('\r'));
				if(!oMatch.Success)
					continue;
				string sName = oMatch.Groups[2].Value;
				// A link reads "name -> target".
				if(oMatch.Groups[1].Value == "l" && sName.IndexOf(" -> ") > 0)
					sName = sName.Substring(0, sName.IndexOf(" -> "));
				arList.Add(new FTPListItem(sName, (oMatch.Groups[1].Value == "d") ? FTPListItemTypes.directory : FTPListItemTypes.file));
			}
			return arList;
		}

		public long GetFileSize(string sFileName)
		{
			SetType(m_bBinaryMode);
			SendCmd("SIZE " + sFileName, "213");
			return long.Parse(m_sReply.Substring(4).Trim());
		}

		/// <summary>
		/// RETR sRemoteFile into sLocalFile; with bResume an existing local file is continued
		/// from its length. The local file is touched only once the server has accepted RETR.
		/// </summary>
		public void Get(string sRemoteFile, string sLocalFile, bool bBinary, bool bResume)
		{
			SetType(bBinary);
			long nOffset = (bResume && File.Exists(sLocalFile)) ? new FileInfo(sLocalFile).Length : 0;
			using(TcpClient oData = OpenData("RETR " + sRemoteFile, nOffset))
			using(FileStream oFile = new FileStream(sLocalFile, (nOffset > 0) ? FileMode.Append : FileMode.Create, FileAccess.Write))
			{
				Transfer(oData.GetStream(), oFile, sRemoteFile);
			}
			ReadReply("2");
		}

		public void Download(string sRemoteFile, string sLocalFile)
		{
			Get(sRemoteFile, sLocalFile, m_bBinaryMode, false);
		}

		/// <summary>
		/// STOR sLocalFile as sRemoteFile (its own file name when empty); with bResume the
		/// upload continues after the remote file's current size.
		/// </summary>
		public void Put(string sLocalFile, string sRemoteFile, bool bResume)
		{
			if(sRemoteFile == null || sRemoteFile.Length == 0)
				sRemoteFile = Path.GetFileName(sLocalFile);
			using(FileStream oFile = new FileStream(sLocalFile, FileMode.Open, FileAccess.Read))
			{
				SetType(m_bBinaryMode);
				long nOffset = 0;
				if(bResume && SendCmd("SIZE " + sRemoteFile, "") == "213")
					nOffset = long.Parse(m_sReply.Substring(4).Trim());
				oFile.Seek(nOffset, SeekOrigin.Begin);
				using(TcpClient oData = OpenData("STOR " + sRemoteFile, nOffset))
				{
					Transfer(oFile, oData.GetStream(), sRemoteFile);
				}
			}
			ReadReply("2");
		}

		public void Upload(string sLocalFile)
		{
			Put(sLocalFile, "", false);
		}
	}
}
