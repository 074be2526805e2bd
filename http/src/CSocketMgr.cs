/*
 * Sends commands to a remote device and turns its replies into lists, records or plain text.
 * Commands go out in two forms: HTTP-style GET requests, from whose reply the text between <BODY>
 * and </BODY> is taken, and XML <cmd> documents with a code attribute, followed by "<EOF>".
 * SendHttpRequest opens and closes its own socket on each call. SendTcpRequest, DownloadSnapshot
 * and every XML sender reuse the persistent socket m_oClient, which only the seven-argument
 * constructor opens, so those methods need that constructor. prvProcessData splits positional
 * reply text into CConfList, CUserList or CActiveCall records or into string pairs, and
 * prvResponseXmlData turns XML replies into result lists. The TRACE symbol defined here makes the
 * Trace.Write calls compile in.
 */
#define TRACE

using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using static weltedex.debug.DebugView;
using DebugView = weltedex.debug.DebugView;

namespace http
{
	/// <summary>
	/// Implements IDisposable so that the persistent socket can be closed on demand. The finalizer
	/// calls the same Dispose if the caller never did.
	/// </summary>
	public class CSocketMgr : IDisposable
	{
		/// <summary>
		/// These are the values IsValidIPAddress returns, with 0 for text that is neither form. Any
		/// result other than IP_IPv6 leads the constructors to build a CSocket with no address
		/// family given.
		/// </summary>
		public const int IP_IPv4               = 4;
		public const int IP_IPv6               = 6;

		private string m_sServerIp;
		private int m_nPort;
		private string m_sHttpId               = "root";
		private string m_sHttpPwd              = "PASSWORD_PLACEHOLDER";
		/// <summary>
		/// Holds the Base64 form of "id:password" from CMessageConstant.base64Encode. getHttpHeader
		/// sends it in an Authorization: Basic header whenever m_bHttpAuth is true.
		/// </summary>
		private string m_sHttpBase64           = "";
		private bool m_bHttpAuth               = true;
		/// <summary>
		/// Only the seven-argument constructor sets this. It is set to null again by Dispose and by
		/// a failed prvSendXmlMessage, and after that the methods that use the persistent socket
		/// must not be called on this instance.
		/// </summary>
		private CSocket m_oClient              = null;
		/// <summary>
		/// Set by Dispose so the finalizer does not run Dispose a second time.
		/// </summary>
		private bool isDispose                 = false;
		/// <summary>
		/// Overwritten on each SendHttpRequest call, so it shows the address form of the last
		/// request.
		/// </summary>
		private int m_nIpVersion               = IP_IPv4;

		/// <summary>
		/// Stores connection and credential settings only and opens no connection. Only the methods
		/// that go through SendHttpRequest, which opens its own socket, can be used on an instance
		/// built this way.
		/// </summary>
		public CSocketMgr(string sServerIp, int nPort, bool bHttpAuthentication, string sHttpId, string sHttpPassword)
		{
			m_sServerIp   = sServerIp;
			m_nPort       = nPort;
			m_sHttpId     = sHttpId;
			m_sHttpPwd    = sHttpPassword;
			m_bHttpAuth   = bHttpAuthentication;
			m_sHttpBase64 = CMessageConstant.base64Encode(sHttpId + ":" + sHttpPassword);
		}

		/// <summary>
		/// Connects right away. nRecvTimeout is used as the receive, send and connect timeout
		/// alike. sServerIp must be a literal address, because IPAddress.Parse does not resolve
		/// host names. Any failure is rethrown to the caller.
		/// </summary>
		public CSocketMgr(string sServerIp, int nPort, int nRecvBuffSize, int nRecvTimeout, bool bHttpAuthentication, string sHttpId, string sHttpPassword)
		{
			try
			{
				m_sServerIp   = sServerIp;
				m_nPort       = nPort;
				m_sHttpId     = sHttpId;
				m_sHttpPwd    = sHttpPassword;
				m_bHttpAuth   = bHttpAuthentication;
				m_sHttpBase64 = CMessageConstant.base64Encode(sHttpId + ":" + sHttpPassword);
				// An address IsValidIPAddress does not accept yields 0 and takes the
				// default-socket branch below. IPAddress.Parse then decides whether the text can
				// be used at all.
				m_nIpVersion  = IsValidIPAddress(m_sServerIp);

				if(m_nIpVersion == IP_IPv6) {
					m_oClient = new CSocket(AddressFamily.InterNetworkV6);
				}
				else {
					m_oClient = new CSocket();
				}
				// The timeouts must be set before Connect so that they also apply to the
				// connection attempt.
				m_oClient.ReceiveBufferSize = nRecvBuffSize;
				m_oClient.ReceiveTimeout    = nRecvTimeout;
				m_oClient.SendTimeout       = nRecvTimeout;
				m_oClient.ConnectTimeout    = nRecvTimeout;

				IPAddress oAddr = IPAddress.Parse(sServerIp);
				m_oClient.Connect(oAddr, nPort);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		/// <summary>
		/// Runs only when the caller never disposed the instance, because Dispose suppresses
		/// finalization.
		/// </summary>
		~CSocketMgr()
		{
			if(!isDispose) {
				Dispose();
			}
		}

		/// <summary>
		/// A second call does no harm: m_oClient is already null, so only the flag and
		/// SuppressFinalize are repeated.
		/// </summary>
		public void Dispose()
		{
			isDispose = true;
			
			if(m_oClient != null) {
				m_oClient.Close();
				m_oClient = null;
			}
			
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Returns false when no persistent socket exists, for example after Dispose or after an
		/// XML exchange failed. Otherwise it returns whatever the socket's Connected() reports.
		/// </summary>
		public bool IsActiveSocket()
		{
			if(m_oClient != null) {
				return m_oClient.Connected();
			}
			
			return false;
		}

		private string getLocalHost()
		{
			IPHostEntry p_IPHostEntry = Dns.GetHostByName(Dns.GetHostName());

			for(int i=0; i<p_IPHostEntry.AddressList.Length; i++)
			{
				string sLocalIp = p_IPHostEntry.AddressList[i].ToString();

				//"::1" is ipv6 representation of the local host...
				if(sLocalIp.CompareTo("::1") == 0 || sLocalIp.CompareTo("127.0.0.1") == 0) continue;

				return sLocalIp;
			}
			
			return ("127.0.0.1");
		}

		/// <summary>
		/// Used before request or reply text is logged. It replaces each &lt;password&gt; element's
		/// content, matched lazily and across line breaks because of Singleline, and the word that
		/// follows "rootpw" plus whitespace. For example, "rootpw abc" becomes "rootpw ****". A
		/// null input is returned unchanged.
		/// </summary>
		private static string MaskSecrets(string sText)
		{
			if(sText == null) return sText;

			sText = Regex.Replace(sText, "<password>.*?</password>", "<password>****</password>", RegexOptions.Singleline);
			return Regex.Replace(sText, "rootpw\\s+\\S+", "rootpw ****");
		}

		/// <summary>
		/// Builds everything that follows the caller's "GET &lt;path&gt;" prefix. The first
		/// appended text continues the request line, so "GET /exec/show/run" goes out as "GET
		/// /exec/show/run/CR HTTP/1.1". The empty line at the end closes the header block. Host
		/// carries the local address that the caller passes in.
		/// </summary>
		private string getHttpHeader(bool bAuth, string sLocalHost)
		{
			StringBuilder m_sbReqHeader = new StringBuilder();

			m_sbReqHeader.Append("/CR HTTP/1.1\r\n");
			m_sbReqHeader.Append("Accept: */*").Append("\r\n");
			m_sbReqHeader.Append("Accept-Language: ko").Append("\r\n");
			m_sbReqHeader.Append("Accept-Encoding: gzip, deflate").Append("\r\n");
			m_sbReqHeader.Append("User-Agent: SMM http client").Append("\r\n");
			m_sbReqHeader.Append("Host: ").Append(sLocalHost).Append("\r\n");
			m_sbReqHeader.Append("Connection: Keep-Alive").Append("\r\n");
			m_sbReqHeader.Append("Keep-Alive: timeout=60").Append("\r\n");
			if(bAuth) {
				m_sbReqHeader.Append("Authorization: Basic ").Append(m_sHttpBase64).Append("\r\n");
			}
			m_sbReqHeader.Append("\r\n");

			return m_sbReqHeader.ToString();
		}

		/// <summary>
		/// Parses reply text in which each record starts 8 characters before its first field and
		/// each field ends at the next '&lt;'. nType fixes how many fields make up a record and
		/// which object each record becomes. Records are added to the result in the order they
		/// appear. A parse error is logged and rethrown.
		/// </summary>
		private ArrayList prvProcessData(string s, int nType)
		{
			int i                 = 0;
			int j                 = 0;
			int nLoopIndex        = 0;
			ArrayList oDataList   = new ArrayList();
			StringBuilder oValues = new StringBuilder();
			int nTotCount         = 0;

			try
			{
				switch(nType)
				{
					// The field counts per reply type: 15 for conferences, 16 for users, 10 for
					// active calls and 2 for every management command. Any other type leaves
					// nTotCount at 0, so the loop below adds nothing and an empty list is
					// returned.
					case CMessageConstant.HTTPCLI_CONF_LIST:
						nTotCount = 15;
						break;
					case CMessageConstant.HTTPCLI_USER_LIST:
						nTotCount = 16;
						break;
					case CMessageConstant.HTTPCLI_ACTIVE_CALL_LIST:
						nTotCount = 10;
						break;
					case CMessageConstant.HTTPCLI_CONF_MANAGE:
					case CMessageConstant.HTTPCLI_CONF_STOP:
					case CMessageConstant.HTTPCLI_ADD_PARTY:
					case CMessageConstant.HTTPCLI_REMOVE_PARTY:
					case CMessageConstant.HTTPCLI_CHANGE_CHAIR:
                        nTotCount = 2;
						break;
				}

				// One array is reused for every record. Each pass of the inner loop assigns every
				// index, so no values from the previous record are left behind.
				string[] astrData = new String[nTotCount];

				while(i < s.Length) 
				{
					// Skips the 8 characters ahead of the record's first field. Because i was
					// moved back to the last '<' at the end of the previous pass, these 8
					// characters also cover the separator that closes the previous record.
					i += 8;
					j = i;
					nLoopIndex = 0;

					while(nLoopIndex < nTotCount) 
					{
						oValues.Remove(0, oValues.Length);

						// Collects characters up to the next '<'. A field that starts past the end
						// of s reads as an empty string, and that empty string then fails
						// Int32.Parse in the numeric fields.
						while( j < s.Length && s[j] != '<') 
						{
							oValues.Append(s[j]);
							j++;
						}

						// Drops CR LF pairs that fall inside a value, so line breaks in the reply
						// do not end up in the stored fields.
						astrData[nLoopIndex] = oValues.ToString().Replace("\r\n","");
						// Moves past the '<' and the next three characters to reach the following
						// field. For s = "12345678a<xyzb<xyz" with 2 fields, field 0 is "a" (j
						// goes 8 to 9, then 13) and field 1 is "b" (j goes 13 to 14, then 18).
						j+=4;
						nLoopIndex++;
					}

					// Fields 0 to 9 are always required, and those parsed as numbers must be valid
					// integers. Fields 10, 11, 12 and 14 are optional: an empty value leaves that
					// property at whatever the constructor set.
					if(nType == CMessageConstant.HTTPCLI_CONF_LIST) {
						CConfList oListItem = new CConfList(astrData[0],	    //confname
                                                            astrData[1],		//confnumber
															Int32.Parse(astrData[2]),   //confregister
															Int32.Parse(astrData[3]),	//conflayout
                                                            astrData[4],		//confstarttime
                                                            astrData[5],        //confduration
															Int32.Parse(astrData[6]),   //confprotocol
															Int32.Parse(astrData[7]),   //confstatus
                                                            Int32.Parse(astrData[8]),   //conferencetype
                                                            astrData[9]);       //chair
						if(astrData[10].CompareTo("") != 0) oListItem.FloorToFullScreen = Int32.Parse(astrData[10]);
						if(astrData[11].CompareTo("") != 0) oListItem.LayoutMode        = Int32.Parse(astrData[11]);
						if(astrData[12].CompareTo("") != 0) oListItem.ArrangeMode       = Int32.Parse(astrData[12]);
						oListItem.VideoLayout = astrData[13];
						if(astrData[14].CompareTo("") != 0) oListItem.CallId            = Int32.Parse(astrData[14]);

						oDataList.Add(oListItem);
					}
					else if(nType == CMessageConstant.HTTPCLI_USER_LIST) {
						// All 16 user fields are required, and every numeric one must parse. The
						// seventh constructor argument comes from field 6.
						CUserList oUserInfo = new CUserList(astrData[0],			//address
															astrData[1],			//card-name
															astrData[2],		    //remote-party
															astrData[3],		    //user
															Int32.Parse(astrData[4]),	//rxed_kbytes
															astrData[5],		    //transport
															Int32.Parse(astrData[6]));
						oUserInfo.UserClass       = Int32.Parse(astrData[7]);	        //userclass
						oUserInfo.MediaType       = Int32.Parse(astrData[8]);	        //mediatype
						oUserInfo.DisplayName     = astrData[9];			            //displayname
						oUserInfo.AudioMute       = Int32.Parse(astrData[10]);	        //audiomutestate
						oUserInfo.VideoMute       = Int32.Parse(astrData[11]);	        //videomutestate
						oUserInfo.CurrentPosition = Int32.Parse(astrData[12]);	        //currentposition
						oUserInfo.Floor           = Int32.Parse(astrData[13]);	        //floor
						oUserInfo.Mic             = Int32.Parse(astrData[14]);	        //mic
						oUserInfo.Speaker         = Int32.Parse(astrData[15]);	        //speaker

						oDataList.Add(oUserInfo);
					}
					else if(nType == CMessageConstant.HTTPCLI_ACTIVE_CALL_LIST) {
						// Records with a blank call id are dropped. i is reset as at the bottom of
						// the loop, so the next record is read from its own start.
						if(astrData[0].Trim().CompareTo("") == 0) 
						{
							// The same rewind as at the bottom of the loop. Without it the next
							// record would be read from the wrong offset.
							i = j-4;
							continue;
						}

						CActiveCall oListItem = new CActiveCall(Int32.Parse(astrData[0]),	//callid
																astrData[1],			    //callsubject
																astrData[2],			    //calltid
																astrData[3],			    //fromuri
																astrData[4],			    //fromuridisname
																astrData[5],			    //caller
																astrData[6],			    //touri
																astrData[7],			    //touridisname
																astrData[8],			    //callee
																astrData[9]);			    //callstarttime

						oDataList.Add(oListItem);
					}
					else if( nType == CMessageConstant.HTTPCLI_ADD_PARTY    || 
							 nType == CMessageConstant.HTTPCLI_CONF_MANAGE  || 
							 nType == CMessageConstant.HTTPCLI_CONF_STOP    ||
							 nType == CMessageConstant.HTTPCLI_CHANGE_CHAIR ||
							 nType == CMessageConstant.HTTPCLI_REMOVE_PARTY) 
					{
							// Management replies are flattened: each record adds its two fields in
							// turn, so for n records the list holds 2n strings.
							oDataList.Add(astrData[0]);
							oDataList.Add(astrData[1]);
					}
				
					// Points i back at the '<' that ended the last field, so the next pass's
					// 8-character skip starts from there. In the example above, i becomes 14 and
					// the next record starts reading at 22.
					i = j-4;
				}	//End While

				return oDataList;
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				throw ex;
			}
		}

		/// <summary>
		/// Opens a new socket for this one request and closes it in finally. That is why it works
		/// with either constructor and leaves m_oClient alone. It uses a fixed buffer size of 2048
		/// and timeout values of 10000, no matter what was given to the constructor. It returns all
		/// text read, decoded as UTF-8, headers included.
		/// </summary>
		private string SendHttpRequest(string sHttpCliUrl)
		{
			String sResources     = "";
			Int32  i              = 0;
			StringBuilder sbResult = new StringBuilder();

			Debug.println(DebugView.DEBUG_HTTP, "<CLI_REQ>[" + m_sServerIp + "] "+ sHttpCliUrl);

			CSocket oHttpClient		= null;
			NetworkStream stream	= null; 
			try
			{
				Int32  nRead        = 0;

				// Re-checks the address form on each call, because this path does not depend on
				// the socket built by the constructor.
				m_nIpVersion = IsValidIPAddress(m_sServerIp);

				if(m_nIpVersion == IP_IPv6) {
					oHttpClient = new CSocket(AddressFamily.InterNetworkV6);
				}
				else {
					oHttpClient = new CSocket();
				}
				
				oHttpClient.ReceiveBufferSize = 2048;
				oHttpClient.ReceiveTimeout    = 10000;
				oHttpClient.SendTimeout       = 10000;
				
				IPAddress oAddr = IPAddress.Parse(m_sServerIp);
				oHttpClient.Connect(oAddr, m_nPort);

				String sBytes = "";

				// The Host header carries the local address of this connection as the socket
				// reports it.
				sBytes = sHttpCliUrl + getHttpHeader(m_bHttpAuth, ((IPEndPoint)oHttpClient.Client.LocalEndPoint).Address.ToString());

				Byte[] ReadBytes = System.Text.UTF8Encoding.UTF8.GetBytes(sBytes);
				stream = oHttpClient.GetStream();
				stream.Write(ReadBytes, 0, ReadBytes.Length);

				ReadBytes = new Byte[2048];

				// Reads 2 KB chunks until the text read so far contains "</html>" in any letter
				// case, with at most 101 reads, so a marker split across two reads is still found.
				// One decoder for the whole reply keeps the bytes of a character split across two
				// reads until the rest of them arrives.
				Decoder oDecoder = System.Text.Encoding.UTF8.GetDecoder();
				do
				{
					nRead = stream.Read(ReadBytes, 0, ReadBytes.Length);
					char[] acChars = new char[oDecoder.GetCharCount(ReadBytes, 0, nRead)];
					oDecoder.GetChars(ReadBytes, 0, nRead, acChars, 0);
					sResources = new String(acChars);
					sbResult.Append(sResources);

					i++;
					if(i > 100) break;
				}
				while(sbResult.ToString().ToLower().IndexOf("</html>") == -1);

				// The reply is logged through MaskSecrets so that passwords in it do not reach the
				// debug output.
				Debug.println(DebugView.DEBUG_HTTP, "<CLI_RSP> " + MaskSecrets(sbResult.ToString()));
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(stream != null) stream.Close();
				if(oHttpClient != null) oHttpClient.Close();
			}

			return sbResult.ToString();
		}

		/// <summary>
		/// Writes to the persistent socket and never closes the stream or the socket, so the
		/// connection stays open for later calls. It therefore needs the seven-argument
		/// constructor. It returns an empty string when the stream cannot be read.
		/// </summary>
		private string SendTcpRequest(string sHttpCliUrl)
		{
			String sResources     = "";
			StringBuilder sbResult = new StringBuilder();

            // The request text is "GET " plus the command, so it trims to just "GET" only when the
            // command is blank. Such requests are not logged. The leading '*' marks logged
            // requests that went over the persistent socket.
            if (sHttpCliUrl.Trim().CompareTo("GET") != 0)
            {
                Debug.println(DebugView.DEBUG_HTTP, "*<CLI_REQ>[" + m_sServerIp + "] " + sHttpCliUrl);
            }

			NetworkStream stream	= null; 
			try
			{
				String sBytes = "";

				sBytes = sHttpCliUrl + getHttpHeader(m_bHttpAuth, ((IPEndPoint)m_oClient.Client.LocalEndPoint).Address.ToString());

				Byte[] ReadBytes = System.Text.UTF8Encoding.UTF8.GetBytes(sBytes);
				stream = m_oClient.GetStream();
				stream.Write(ReadBytes, 0, ReadBytes.Length);

                if (stream.CanRead)
                {
                    // Uses the same read-until-"</html>" rule and decoding as SendHttpRequest, with
                    // the same limit of 101 reads.
                    ReadBytes = new Byte[2048];

                    Int32 nRead;

                    Int32 i = 0;
                    Decoder oDecoder = System.Text.Encoding.UTF8.GetDecoder();
                    do
                    {
                        nRead = stream.Read(ReadBytes, 0, ReadBytes.Length);
                        char[] acChars = new char[oDecoder.GetCharCount(ReadBytes, 0, nRead)];
                        oDecoder.GetChars(ReadBytes, 0, nRead, acChars, 0);
                        sResources = new String(acChars);
                        sbResult.Append(sResources);

                        i++;
                        if (i > 100) break;
                    }
                    while (sbResult.ToString().ToLower().IndexOf("</html>") == -1);

                    Debug.println(DebugView.DEBUG_HTTP, "<CLI_RSP> " + MaskSecrets(sbResult.ToString()));
                }
			}
			catch(Exception ex)
			{
				// sResources holds only the last chunk that was decoded, not the whole reply.
				Debug.println("<Exception CLI> : " + sResources);
				Debug.println(ex.ToString());
				throw ex;
			}

			return sbResult.ToString();
		}

		//HTTP PROTOCOL DEPENDANCY 
		public ArrayList SendHttpCli(string sCmd)
		{
			try
			{
				ArrayList aReturnArray = new ArrayList();
				
				string sCmdCategory    = "GET " + sCmd;
				string sResult         = SendHttpRequest(sCmdCategory);

				int nStartIndex = -1;
				int nEndIndex   = -1;

				// Only upper-case tags are matched here, while the read loop in SendHttpRequest
				// stops on "</html>" in any letter case.
				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					// "<BODY>" is 6 characters long, so the body starts at nBodySIndex+6. If
					// "</BODY>" sits right there, the body is empty.
					if(nBodySIndex+6 == nBodyEIndex) return null;

					// For example, "<BODY>ok</BODY>" at index 10 gives a start of 16, "</BODY>" at
					// 18 and a length of 2, so the body is "ok".
					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = sResult.Substring(nBodySIndex+6, nBodyLenth);

					// Any body that contains the word "authenticated" anywhere is treated as a
					// login failure and raises an exception.
					if(sResponse.IndexOf("authenticated") != -1) {
						throw new Exception("You must be authenticated to use this service!");
					}

					if(sResponse!=null && sResponse.Length > 0) {
						aReturnArray.Add(GetParsedResponseData(sResponse));
					}
				}

				return aReturnArray;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Uses a fresh connection that is closed afterwards.
		/// </summary>
		public CliResult SendCli(string sCmd)
        {
            return SendCli(sCmd, true);
        }

        /// <summary>
        /// When isDisconnect is true, a new connection is opened and closed; when false, the
        /// persistent socket is used. This method never returns null: every case with no usable
        /// body gives a CliResult built from "".
        /// </summary>
        public CliResult SendCli(string sCmd, bool isDisconnect)
		{
			try
			{
				string sCmdCategory    = "GET " + sCmd;
				string sResult         = "";

				if(isDisconnect)
                {
                    sResult = SendHttpRequest(sCmdCategory);
                }
                else
                {
                    sResult = SendTcpRequest(sCmdCategory);
                }

				int nStartIndex = -1;
				int nEndIndex   = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return new CliResult("");

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = sResult.Substring(nBodySIndex+6, nBodyLenth);

					if(sResponse.IndexOf("authenticated") != -1) {
						throw new Exception("You must be authenticated to use this service!");
					}

					if(sResponse!=null && sResponse.Length > 0) {
						return new CliResult(sResponse);
					}
				}
				return new CliResult("");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Like SendHttpCli but over the persistent socket. It returns null when nothing was read
		/// or the body is empty, an empty list when the tags are missing, and otherwise a list with
		/// one parsed string. CheckSlapdStatus and CheckSlurpdStatus depend on this shape.
		/// </summary>
		public ArrayList SendTcpCli(string sCmd)
		{
			try
			{
				ArrayList aReturnArray = new ArrayList();

				string sCmdCategory    = "GET " + sCmd;
				string sResult         = SendTcpRequest(sCmdCategory);

				if(sResult.Length > 0)
				{
					int nStartIndex = -1;
					int nEndIndex   = -1;

					nStartIndex = sResult.IndexOf("<HTML>");
					nEndIndex   = sResult.IndexOf("</HTML>");

					if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
					{
						int nBodySIndex	 = sResult.IndexOf("<BODY>");
						int nBodyEIndex	 = sResult.IndexOf("</BODY>");
						if(nBodySIndex+6 == nBodyEIndex) return null;

						int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
						string sResponse = sResult.Substring(nBodySIndex+6, nBodyLenth);

						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}

						if(sResponse!=null && sResponse.Length > 0) {
							aReturnArray.Add(GetParsedResponseData(sResponse));
						}
					}
					return aReturnArray;
				}
				else 
				{
					return null;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Sends the status query with sParam appended to the path and returns [sParam, body]. An
        /// empty list means the tags were missing, and null means the body was empty.
        /// </summary>
        public ArrayList SendTerminalStatusRequest(string sParam)
        {
            try
            {
                ArrayList aReturnArray = new ArrayList();

                string sCmdCategory = "GET /exec/show/call-manager/domain/sessiones/http/" + sParam;
                string sResult = SendTcpRequest(sCmdCategory);

                if (sResult.Length > 0)
                {
                    int nStartIndex = -1;
                    int nEndIndex   = -1;

                    nStartIndex = sResult.IndexOf("<HTML>");
                    nEndIndex   = sResult.IndexOf("</HTML>");

                    if (nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1)
                    {
                        aReturnArray.Add(sParam);

                        int nBodySIndex = sResult.IndexOf("<BODY>");
                        int nBodyEIndex = sResult.IndexOf("</BODY>");
                        if (nBodySIndex + 6 == nBodyEIndex) return null;

                        int nBodyLenth = nBodyEIndex - (nBodySIndex + 6);
                        // Leaves out the last three characters of the body. A body of one or two
                        // characters makes the length negative, so Substring throws
                        // ArgumentOutOfRangeException.
                        string sResponse = sResult.Substring(nBodySIndex + 6, nBodyLenth - 3);

                        if (sResponse.IndexOf("authenticated") != -1)
                        {
                            throw new Exception("You must be authenticated to use this service!");
                        }

                        aReturnArray.Add(sResponse);
                    }
                }

                return aReturnArray;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		//HTTP PROTOCOL DEPENDANCY 
		public int DownloadSnapshot(string sSnapshotPath, ref byte[] oData)
		{
			string sCmdCategory    = "GET " + sSnapshotPath;
			Debug.println("<CLI_REQ>[" + m_sServerIp + "] "+ sCmdCategory);

			NetworkStream stream	= null; 

			try
			{
				string sBytes = "";

				sBytes = sCmdCategory + getHttpHeader(m_bHttpAuth, ((IPEndPoint)m_oClient.Client.LocalEndPoint).Address.ToString());

				Byte[] ReadBytes = System.Text.UTF8Encoding.UTF8.GetBytes(sBytes);
				stream = m_oClient.GetStream();
				stream.Write(ReadBytes, 0, ReadBytes.Length);

				if (stream.CanRead)
				{
					int nReadSum = 0;
					// Reading stops as soon as no more data is buffered, or once oData is full. Data
					// that arrives later, or that does not fit, is left for the next call.
					while(stream.DataAvailable && nReadSum < oData.Length) 
					{
						nReadSum += stream.Read(oData, nReadSum, oData.Length-nReadSum);
						// Writes one progress dot per read. This compiles in only because TRACE is
						// defined at the top of the file.
						System.Diagnostics.Trace.Write(".");
					}
					return nReadSum;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return -1;
		}

		/// <summary>
		/// Fetches the conference summary over a fresh connection. It returns null when the tags
		/// are missing or the body is empty, and otherwise a list of CConfList records in reply
		/// order.
		/// </summary>
		public ArrayList getConfList()
		{
			ArrayList oListArray = null;
			try
			{
				string sHttpCliUrl = "GET /exec/show/conference/session/summary";

				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					// Any text ahead of "<PRE>" is removed before parsing, so prvProcessData's
					// offsets count from the first record.
					string sResponse = GetParsedResponseData(sResult.Substring(nBodySIndex+6, nBodyLenth));

					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}

						oListArray			= prvProcessData(sResponse, CMessageConstant.HTTPCLI_CONF_LIST);
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Like getConfList, but for the users of the given conference, which yields CUserList
		/// records.
		/// </summary>
		public ArrayList getUserList(string sConfId)
		{
			ArrayList oListArray = null;
			try
			{
				string sHttpCliUrl = "GET " + CMessageConstant.getCmdConfUserInfo(sConfId);

				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = GetParsedResponseData(sResult.Substring(nBodySIndex+6, nBodyLenth));
					
					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}

						oListArray = prvProcessData(sResponse, CMessageConstant.HTTPCLI_USER_LIST);
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Starts a conference over a fresh connection and returns the reply's string pairs, or
		/// null when there is no usable body.
		/// </summary>
		public ArrayList startConf(string sDialNumber)
		{
			ArrayList oListArray = null;
			try
			{
				// '#' and '*' are percent-encoded so that they survive inside the request path; a
				// raw '#' would start a URI fragment. For example, "100#" is sent as "100%23".
				sDialNumber = sDialNumber.Replace("#", "%23");
				sDialNumber = sDialNumber.Replace("*", "%2A");

				string sHttpCliUrl = "GET " + CMessageConstant.getCmdConfStart(sDialNumber);
				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = GetParsedResponseData(sResult.Substring(nBodySIndex+6, nBodyLenth));

					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}
						oListArray = prvProcessData(sResponse, CMessageConstant.HTTPCLI_CONF_MANAGE);
					}
				}
			}
			catch(Exception ex)
			{
			   throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Stops a conference in the same way as startConf, with the same encoding of '#' and '*'.
		/// </summary>
		public ArrayList stopConf(string sDialNumber)
		{
			ArrayList oListArray = null;
			try
			{
				sDialNumber = sDialNumber.Replace("#", "%23");
				sDialNumber = sDialNumber.Replace("*", "%2A");

				string sHttpCliUrl = "GET " + CMessageConstant.getCmdConfStop(sDialNumber);
				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = GetParsedResponseData(sResult.Substring(nBodySIndex+6, nBodyLenth));
					
					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}
						oListArray = prvProcessData(sResponse, CMessageConstant.HTTPCLI_CONF_STOP);
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Adds a party over a fresh connection. Unlike startConf, neither number is
		/// percent-encoded before it is built into the path.
		/// </summary>
		public ArrayList addParty(string sConfNumber, string sPartyNumber)
		{
			ArrayList oListArray = null;
			try
			{
				string sHttpCliUrl = "GET " + CMessageConstant.getCmdUserAdd(sConfNumber, sPartyNumber);
				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = GetParsedResponseData(sResult.Substring(nBodySIndex+6, nBodyLenth));
					
					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}
						oListArray = prvProcessData(sResponse, CMessageConstant.HTTPCLI_ADD_PARTY);
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Removes a party in the same way as addParty and returns the reply's string pairs.
		/// </summary>
		public ArrayList removeParty(string sConfNumber, string sPartyNumber)
		{
			ArrayList oListArray = null;
			try
			{
				string sHttpCliUrl = "GET " + CMessageConstant.getCmdUserRemove(sConfNumber, sPartyNumber);
				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = GetParsedResponseData(sResult.Substring(nBodySIndex+6, nBodyLenth));
					
					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}
						oListArray = prvProcessData(sResponse, CMessageConstant.HTTPCLI_REMOVE_PARTY);
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Sets the conference chair and parses the reply as HTTPCLI_CONF_MANAGE. That type also
		/// has two fields per record, so the result has the same shape as for HTTPCLI_CHANGE_CHAIR.
		/// </summary>
		public ArrayList setConfChair(string sDialNumber, string sPartyNumber)
		{
			ArrayList oListArray = null;
			try
			{
				string sHttpCliUrl = "GET " + CMessageConstant.getCmdSetConfChair(sDialNumber, sPartyNumber);

				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = GetParsedResponseData(sResult.Substring(nBodySIndex+6, nBodyLenth));

					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}

						oListArray = prvProcessData(sResponse, CMessageConstant.HTTPCLI_CONF_MANAGE);
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Sends the sync command over the persistent socket. Every path that returns gives null,
		/// so callers learn of a login failure or an I/O error only through an exception.
		/// </summary>
		public ArrayList memoryToFlashSync()
		{
			ArrayList oListArray = null;
			try
			{
				string sHttpCliUrl = "GET " + CMessageConstant.getCmdSync();

				string sResult     = SendTcpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = sResult.Substring(nBodySIndex+6, nBodyLenth);

					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Fetches the active calls over the persistent socket and parses the body directly,
		/// without GetParsedResponseData. Records with a blank call id are left out.
		/// </summary>
		public ArrayList GetActiveCallList()
		{
			ArrayList oListArray = null;
			try
			{
				string sHttpCliUrl = "GET /exec/show/call-manager/call/http";

				string sResult     = SendTcpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = sResult.Substring(nBodySIndex+6, nBodyLenth);

					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}

						oListArray = prvProcessData(sResponse, CMessageConstant.HTTPCLI_ACTIVE_CALL_LIST);
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.StackTrace.ToString());
				throw ex;
			}

			return oListArray;
		}

		/// <summary>
		/// Drops one call over a fresh connection. It returns the body text, "" when the tags are
		/// missing, or null when the body is empty.
		/// </summary>
		public string DropActiveCall(string sCallId)
		{
			try
			{
				string sHttpCliUrl = "GET /configure/call-manager/call/drop/" + sCallId;
				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = sResult.Substring(nBodySIndex+6, nBodyLenth);

					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}

						return sResponse;
					}
				}

				return "";
			}
			catch(Exception ex)
			{
				Debug.println(ex.StackTrace.ToString());
				throw ex;
			}
		}

		/// <summary>
		/// Reads the running configuration over a fresh connection and collects, in configuration
		/// order, the value after each "rootdn" or "rootpw" line. It returns null for an empty body
		/// and an empty list when the tags are missing.
		/// </summary>
		public ArrayList GetLdapRootInfo()
		{
			ArrayList oListArray = new ArrayList();

			try
			{
				string sHttpCliUrl = "GET /exec/show/run";

				string sResult     = SendHttpRequest(sHttpCliUrl);
				int nStartIndex    = -1;
				int nEndIndex      = -1;

				nStartIndex = sResult.IndexOf("<HTML>");
				nEndIndex   = sResult.IndexOf("</HTML>");

				if(nEndIndex > nStartIndex && nStartIndex != -1 && nEndIndex != -1) 
				{
					int nBodySIndex	 = sResult.IndexOf("<BODY>");
					int nBodyEIndex	 = sResult.IndexOf("</BODY>");
					if(nBodySIndex+6 == nBodyEIndex) return null;

					int nBodyLenth	 = nBodyEIndex - (nBodySIndex+6);
					string sResponse = sResult.Substring(nBodySIndex+6, nBodyLenth);

					if(sResponse!=null && sResponse.Length > 0)
					{
						if(sResponse.IndexOf("authenticated") != -1) {
							throw new Exception("You must be authenticated to use this service!");
						}

						string sLineStr     = "";
						ArrayList lineArray = new ArrayList();
						// Splits the body on CR or LF into trimmed lines that are not blank. A
						// line is only collected when a CR or LF follows it.
						for(int i = 0; i < sResponse.Length; i++)
						{
							if(sResponse[i].CompareTo('\r') == 0 || sResponse[i].CompareTo('\n') == 0)
							{
								if(sLineStr.Trim().Length > 0)
								{
									lineArray.Add(sLineStr.Trim());
									sLineStr = "";
								}
							}
							else 
							{
								sLineStr += sResponse[i];
							}
						}

						for(int i = 0; i < lineArray.Count; i++)
						{
							if(lineArray[i].ToString().Trim().CompareTo("") != 0 && lineArray[i].ToString().IndexOf("rootdn") != -1)
							{
								// The value is the second space-separated token, so "rootdn cn=x"
								// yields "cn=x". With two spaces between the words, the second
								// token is empty. A line with no space adds "", so each matching
								// line adds exactly one entry.
								string[] rootDn = lineArray[i].ToString().Split(' ');
								if(rootDn.Length > 1)
								{
									oListArray.Add(rootDn[1]);
								}
								else oListArray.Add("");

							}
							else if(lineArray[i].ToString().Trim().CompareTo("") != 0 && lineArray[i].ToString().IndexOf("rootpw") != -1)
							{
								string[] rootPw = lineArray[i].ToString().Split(' ');
								if(rootPw.Length > 1)
								{
									oListArray.Add(rootPw[1]);
								}
								else oListArray.Add("");
							}
						}						
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.StackTrace.ToString());
				throw ex;
			}

			return oListArray;
		}


		//XML PROTOCOL DEPENDANCY
		private XmlNode prvFindNode(XmlNode oParentNode, string sName)
		{

			XmlNodeList oFindedNode = oParentNode.OwnerDocument.GetElementsByTagName(sName);
			if(oFindedNode != null && oFindedNode.Count > 0)
			{
				return oFindedNode[0];
			}
			else return null;
		}

		/// <summary>
		/// Loads the reply as an XML document and returns a list whose first entry is the text of
		/// &lt;result&gt;. When that text is "0", the second entry is the &lt;errMsg&gt; text or a
		/// fixed message. Otherwise, for command code 191, the second entry is a Hashtable that
		/// maps each &lt;log-db&gt; child's name to its text. Text that is empty or only whitespace
		/// throws before parsing.
		/// </summary>
		private ArrayList prvResponseXmlData(string sResponse)
		{
			XmlReader oReader = null;
			ArrayList oResultArray = new ArrayList();

			if(sResponse.Trim().CompareTo("") == 0)
			{
				throw new Exception("No result data!");
			}

			try
			{
				XmlDocument oResDoc    = new XmlDocument();
				oReader			       = new XmlTextReader(new StringReader(sResponse));
				oResDoc.Load(oReader);

				XmlNode oRootNode = oResDoc.DocumentElement;

				XmlNode cmdNode = prvFindNode(oRootNode, "cmd");
				if(cmdNode != null)
				{
					XmlAttribute oCodeAttr = (XmlAttribute)cmdNode.Attributes.GetNamedItem("code");

					XmlNode resNode = prvFindNode(cmdNode, "result");
					if(resNode != null)
					{
						// Takes the value of the first child node of <result>, which is its text.
						string sResult = resNode.ChildNodes[0].Value;
						oResultArray.Add(sResult);
						if(sResult.CompareTo("0") == 0)
						{
							XmlNode msgNode = prvFindNode(cmdNode, "errMsg");
							if(msgNode != null)
							{
								oResultArray.Add(msgNode.InnerText);
							}
							else
							{
								oResultArray.Add("Xml error message is not found!");
							}
						}
						else
						{
							switch(oCodeAttr.Value)
							{
								case "191":					//required event log
									XmlNode rootNode = prvFindNode(cmdNode, "log-db");
									if(rootNode != null)
									{
										Hashtable oItemList = new Hashtable();

										foreach(XmlNode oNode in rootNode.ChildNodes)
										{
											// Hashtable.Add throws ArgumentException when two
											// children share a name, so each child element name
											// must appear only once.
											oItemList.Add(oNode.Name, oNode.InnerText);
										}
										oResultArray.Add(oItemList);
									}
									break;

								default:

									break;
							}
						}
					}
				}
				else new Exception("<cmd> tag is not found!");


				// When no <cmd> element is found, the list returned is empty.
				return oResultArray;
			}
			catch(Exception ex)
			{
				Debug.println("prvResponseXmlData() => " + ex.StackTrace.ToString());
				throw ex;
			}
			finally {
				if(oReader!=null) oReader.Close();
			}
		}

		/// <summary>
		/// Writes the XML as ASCII to the persistent socket, reads the reply and passes it to
		/// prvResponseXmlData. ASCIIEncoding turns any character outside ASCII into '?', both in
		/// what is sent and in what is received. On any failure the persistent socket is closed and
		/// set to null before the exception is rethrown.
		/// </summary>
		private ArrayList prvSendXmlMessage(string sMessage)
		{
			try
			{
				Byte[] arrWriteBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(sMessage);
				NetworkStream stream = m_oClient.GetStream();
				stream.Write(arrWriteBytes, 0, arrWriteBytes.Length); 
				Debug.println(DebugView.DEBUG_HTTP, "<xml><req> " + MaskSecrets(sMessage));

				arrWriteBytes        = new Byte[2048];
				StringBuilder sbResponse = new StringBuilder();

				// The reply is read in chunks of at most 2048 bytes until the text read so far holds
				// the closing "</cmd>" or the peer closes, and is then parsed as the full XML document.
				Int32 nRead;
				do
				{
					nRead = stream.Read(arrWriteBytes, 0, arrWriteBytes.Length);
					sbResponse.Append(System.Text.ASCIIEncoding.ASCII.GetString(arrWriteBytes, 0, nRead));
				}
				while(nRead > 0 && sbResponse.ToString().IndexOf("</cmd>") == -1);
				string sResponse     = sbResponse.ToString();

				Debug.println(DebugView.DEBUG_HTTP, "<xml><rsp> " + sResponse);

				return prvResponseXmlData(sResponse);
			}
			catch(Exception ex)
			{
				Debug.println("prvSendXmlMessage() => " + ex.StackTrace.ToString());

				if(m_oClient != null) {
					m_oClient.Close();
					m_oClient = null;
				}
				
				throw ex;
			}
		}

		/// <summary>
		/// Sends command 100 with a &lt;client&gt; element that carries the address from
		/// CMessageConstant.GetLocalHost, the event port and the persistent socket's local port.
		/// Copies of the given device nodes are placed inside &lt;client&gt;. Each entry in
		/// oDeviceNodeList must be an XmlNode; null entries are skipped.
		/// </summary>
		public ArrayList EventConfMessage(string sClientEventPort, ArrayList oDeviceNodeList)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="100">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "100";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				//<client ip="" dataport="" localport="">
				XmlNode cliXmlNode     = oXmlDoc.CreateElement("client");
				XmlAttribute ipAtt     = oXmlDoc.CreateAttribute("ip");
				XmlAttribute dataVAtt  = oXmlDoc.CreateAttribute("dataport");
				XmlAttribute localAtt  = oXmlDoc.CreateAttribute("localport");
				ipAtt.Value            = CMessageConstant.GetLocalHost();
				dataVAtt.Value         = sClientEventPort;	//eventlistener port
				localAtt.Value         = m_oClient.GetLocalPort().ToString();
				cliXmlNode.Attributes.Append(ipAtt);
				cliXmlNode.Attributes.Append(dataVAtt);
				cliXmlNode.Attributes.Append(localAtt);
				cmdXmlNode.AppendChild(cliXmlNode);

				// This is the document being built. ImportNode copies each device node, with its
				// whole subtree because of true, into this document, since a node that belongs to
				// another document cannot be appended directly.
				XmlDocument oDeviceNodeDoc    = cliXmlNode.OwnerDocument;
				for(int i = 0; i < oDeviceNodeList.Count; i++)
				{
					XmlNode cloneNode = (XmlNode)oDeviceNodeList[i];
					if(cloneNode != null)
					{
						cliXmlNode.AppendChild(oDeviceNodeDoc.ImportNode(cloneNode, true));
					}
				}

				// "<EOF>" is sent right after the serialized XML as a terminator.
				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sends command 190 with the same &lt;client&gt; element as EventConfMessage, but without
		/// device nodes.
		/// </summary>
		public ArrayList SendEmConnect(string sClientListenPort)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="190">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "190";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				//<client ip="" dataport="" localport="">
				XmlNode cliXmlNode     = oXmlDoc.CreateElement("client");
				XmlAttribute ipAtt     = oXmlDoc.CreateAttribute("ip");
				XmlAttribute dataVAtt  = oXmlDoc.CreateAttribute("dataport");
				XmlAttribute localAtt  = oXmlDoc.CreateAttribute("localport");
				ipAtt.Value            = CMessageConstant.GetLocalHost();
				dataVAtt.Value         = sClientListenPort;	//eventlistener port
				localAtt.Value         = m_oClient.GetLocalPort().ToString();
				cliXmlNode.Attributes.Append(ipAtt);
				cliXmlNode.Attributes.Append(dataVAtt);
				cliXmlNode.Attributes.Append(localAtt);
				cmdXmlNode.AppendChild(cliXmlNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}


		/// <summary>
		/// Sends command 110 with the event text and the source host as two sibling elements.
		/// </summary>
		public ArrayList SendEventMessage(string sEventStatus, string sSourceHost)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="110">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "110";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				//<event>
				XmlNode eventXmlNode   = oXmlDoc.CreateElement("event");
				XmlNode sHostNode      = oXmlDoc.CreateElement("deviceip");
				eventXmlNode.InnerText = sEventStatus;
				sHostNode.InnerText    = sSourceHost;

				cmdXmlNode.AppendChild(eventXmlNode);
				cmdXmlNode.AppendChild(sHostNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Also uses command code 100, but with flat child elements instead of a &lt;client&gt;
		/// element. &lt;value&gt; is always "1". Because one element is named &lt;password&gt;,
		/// MaskSecrets hides its content when the request is logged.
		/// </summary>
		public ArrayList UpdateEventConfMessage(string sIp, string sPort, string sUserDn, string sPassword, string sBaseDn,
			string sClientDataPort)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="100">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "100";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				//<value>
				XmlNode valueNode      = oXmlDoc.CreateElement("value");
				XmlNode ipNode         = oXmlDoc.CreateElement("ip");
				XmlNode portNode       = oXmlDoc.CreateElement("port");
				XmlNode userDnNode     = oXmlDoc.CreateElement("userdn");
				XmlNode passwordNode   = oXmlDoc.CreateElement("password");
				XmlNode baseDnNode     = oXmlDoc.CreateElement("basedn");
				XmlNode clientDPtNode  = oXmlDoc.CreateElement("clientdataport");

				valueNode.InnerText     = "1";
				ipNode.InnerText        = sIp;
				portNode.InnerText      = sPort;
				userDnNode.InnerText    = sUserDn;
				passwordNode.InnerText  = sPassword;
				baseDnNode.InnerText    = sBaseDn;
				clientDPtNode.InnerText = sClientDataPort;

				cmdXmlNode.AppendChild(valueNode);
				cmdXmlNode.AppendChild(ipNode);
				cmdXmlNode.AppendChild(portNode);
				cmdXmlNode.AppendChild(userDnNode);
				cmdXmlNode.AppendChild(passwordNode);
				cmdXmlNode.AppendChild(baseDnNode);
				cmdXmlNode.AppendChild(clientDPtNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}


		/// <summary>
		/// Sends command 110 with only the &lt;event&gt; element and no device address.
		/// </summary>
		public ArrayList SendEventMessage(string sEvent)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="110">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "110";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				//<event>
				XmlNode eventXmlNode   = oXmlDoc.CreateElement("event");

				eventXmlNode.InnerText = sEvent;
				cmdXmlNode.AppendChild(eventXmlNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sends command 160. nOnOff is sent as its decimal text, for example 1 becomes "1".
		/// </summary>
		public ArrayList SendClientEventReceive(string sClientIp, string sClientDataPort, int nOnOff)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="160">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "160";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				XmlNode ipNode           = oXmlDoc.CreateElement("ip");
				ipNode.InnerText         = sClientIp;
				XmlNode clientDPtNode    = oXmlDoc.CreateElement("clientdataport");
				clientDPtNode.InnerText  = sClientDataPort;
				XmlNode valueNode        = oXmlDoc.CreateElement("value");
				valueNode.InnerText      = nOnOff.ToString();

				cmdXmlNode.AppendChild(ipNode);
				cmdXmlNode.AppendChild(clientDPtNode);
				cmdXmlNode.AppendChild(valueNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sends command 120 with the given severity text.
		/// </summary>
		public ArrayList SetTraceSeverity(string sSeverity)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="120">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "120";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				//<severity>
				XmlNode severityNode    = oXmlDoc.CreateElement("severity");
				severityNode.InnerText  = sSeverity;
				cmdXmlNode.AppendChild(severityNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sends command 130 to search the event log. The reply's list shape comes from
		/// prvResponseXmlData.
		/// </summary>
		public ArrayList SearchEventLog(string sIP,			string sPort,		string sSeverity,	string sStartTime, 
			string sEndTime,	string sProgram,	string sCategory,	string sProtocol,	string sKind,
			string sSourceIP,	string sType)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				// This is the only message built here with an XML declaration. It is placed before
				// <cmd>, so it leads the serialized text.
				XmlProcessingInstruction xmlDeclNode  = 
					oXmlDoc.CreateProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
				oXmlDoc.AppendChild( xmlDeclNode );

				//<cmd code="130">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "130";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				XmlNode ipNode         = oXmlDoc.CreateElement("clientip");
				XmlNode portNode       = oXmlDoc.CreateElement("dataport");
				XmlNode severityNode   = oXmlDoc.CreateElement("severity");
				XmlNode startNode      = oXmlDoc.CreateElement("start");
				XmlNode endNode        = oXmlDoc.CreateElement("end");
				XmlNode programNode    = oXmlDoc.CreateElement("program");
				XmlNode categoryNode   = oXmlDoc.CreateElement("category");
				XmlNode protocolNode   = oXmlDoc.CreateElement("protocol");
				XmlNode kindNode       = oXmlDoc.CreateElement("kind");
				XmlNode sourceNode     = oXmlDoc.CreateElement("source");
				XmlNode typeNode       = oXmlDoc.CreateElement("type");

				ipNode.InnerText       = sIP;
				portNode.InnerText     = sPort;
				severityNode.InnerText = sSeverity;
				startNode.InnerText    = sStartTime;
				endNode.InnerText      = sEndTime;
				categoryNode.InnerText = sCategory;
				protocolNode.InnerText = sProtocol;
				kindNode.InnerText     = sKind;
				programNode.InnerText  = sProgram;
				sourceNode.InnerText   = sSourceIP;
				typeNode.InnerText     = sType;

				// The order of the elements in the message comes from these AppendChild calls, not
				// from the order in which their text was set above.
				cmdXmlNode.AppendChild(ipNode);
				cmdXmlNode.AppendChild(portNode);
				cmdXmlNode.AppendChild(severityNode);
				cmdXmlNode.AppendChild(startNode);
				cmdXmlNode.AppendChild(endNode);
				cmdXmlNode.AppendChild(programNode);
				cmdXmlNode.AppendChild(categoryNode);
				cmdXmlNode.AppendChild(protocolNode);
				cmdXmlNode.AppendChild(kindNode);
				cmdXmlNode.AppendChild(sourceNode);
				cmdXmlNode.AppendChild(typeNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sends command 140. The kind value goes in &lt;value&gt;, which comes before
		/// &lt;kind&gt;, and &lt;kind&gt; holds the kind code.
		/// </summary>
		public ArrayList SearchTraceLog(
			string sStartTime,	string sEndTime,	string sSeverity, 
			string sKindCode,	string sKindValue,	string sProtocol)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="140">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "140";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				XmlNode startNode      = oXmlDoc.CreateElement("start");
				XmlNode endNode        = oXmlDoc.CreateElement("end");
				XmlNode severityNode   = oXmlDoc.CreateElement("severity");
				XmlNode valueNode      = oXmlDoc.CreateElement("value");
				XmlNode kindNode       = oXmlDoc.CreateElement("kind");
				XmlNode protocolNode   = oXmlDoc.CreateElement("protocol");

				startNode.InnerText    = sStartTime;
				endNode.InnerText      = sEndTime;
				severityNode.InnerText = sSeverity;
				valueNode.InnerText    = sKindValue;
				kindNode.InnerText     = sKindCode;
				protocolNode.InnerText = sProtocol;

				cmdXmlNode.AppendChild(startNode);
				cmdXmlNode.AppendChild(endNode);
				cmdXmlNode.AppendChild(severityNode);
				cmdXmlNode.AppendChild(valueNode);
				cmdXmlNode.AppendChild(kindNode);
				cmdXmlNode.AppendChild(protocolNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sends command 170 with &lt;alive&gt; set to "1" and the interval as decimal text.
		/// </summary>
		public ArrayList SendKeepAlive(int nInterval)
		{
			try
			{
				XmlDocument oXmlDoc    = new XmlDocument();

				//<cmd code="170">
				XmlNode cmdXmlNode     = oXmlDoc.CreateElement("cmd");
				XmlAttribute cmdCodeAtt= oXmlDoc.CreateAttribute("code");
				cmdCodeAtt.Value = "170";
				cmdXmlNode.Attributes.Append(cmdCodeAtt);
				oXmlDoc.AppendChild(cmdXmlNode);

				XmlNode aliveNode    = oXmlDoc.CreateElement("alive");			//<alive>1</alive>
				XmlNode intervalNode = oXmlDoc.CreateElement("interval");		//<interval>10</interval>

				aliveNode.InnerText    = "1";
				intervalNode.InnerText = nInterval.ToString();

				cmdXmlNode.AppendChild(aliveNode);
				cmdXmlNode.AppendChild(intervalNode);

				return prvSendXmlMessage(oXmlDoc.OuterXml + "<EOF>");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Polls the status path over the persistent socket about once per second until the first
		/// returned string equals sType followed by "\n". It returns false once the elapsed count
		/// exceeds LDAP_STATUS_WAIT_TIME. For a limit of 5000, requests are made at counts 0 to
		/// 6000, seven in all, with six sleeps, before false is returned.
		/// </summary>
		public bool CheckSlapdStatus(string sType)
		{
            try
            {
                ArrayList oReceiveList = null;
                string sResult         = "";
                string sParam          = sType + "\n";
                int nTimeCount         = 0;
                while (true)
                {
                    oReceiveList = SendTcpCli("/configure/ldap//slapd-stat");

                    if (oReceiveList != null)
                    {
                        if (oReceiveList.Count > 0)
                            sResult = (string)oReceiveList[0];

                        if (sResult.CompareTo(sParam) == 0) break;
                    }

                    // The count goes up by 1000 per pass, matching the one-second sleep, so the
                    // limit is compared in milliseconds.
                    if (nTimeCount > CMessageConstant.LDAP_STATUS_WAIT_TIME) return false;

                    nTimeCount += 1000;

                    Thread.Sleep(1000);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
		}

		/// <summary>
		/// Works the same way as CheckSlapdStatus, with the same timing, but polls the slurpd
		/// status path.
		/// </summary>
		public bool CheckSlurpdStatus(string sType)
		{
            try
            {
                ArrayList oReceiveList = null;

                string sResult = "";
                string sParam = sType + "\n";
                int nTimeCount = 0;
                while (true)
                {
                    oReceiveList = SendTcpCli("/configure/ldap//slurpd-stat");

                    if (oReceiveList != null)
                    {
                        if (oReceiveList.Count > 0)
                            sResult = (string)oReceiveList[0];

                        if (sResult.CompareTo(sParam) == 0) break;
                    }

                    if (nTimeCount > CMessageConstant.LDAP_STATUS_WAIT_TIME) return false;

                    nTimeCount += 1000;

                    Thread.Sleep(1000);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
		}

		/// <summary>
		/// Returns the text after the first "&lt;PRE&gt;" when that tag is found after position 0,
		/// so "x&lt;PRE&gt;abc" gives "abc". Otherwise, including when "&lt;PRE&gt;" is at position
		/// 0, the whole body is returned. Closing tags after the data are kept.
		/// </summary>
		public string GetParsedResponseData(string sHttpResponseBody) 
		{
			int nFoundIndex = sHttpResponseBody.IndexOf("<PRE>");
			string sParsedData;
			if(nFoundIndex > 0)
			{
				sParsedData = sHttpResponseBody.Substring(nFoundIndex + 5);
				sParsedData.Replace("\n", "");
			}
			else
			{
				sHttpResponseBody.Replace("\n", "");
				sParsedData = sHttpResponseBody;
			}

			return sParsedData;
		}

        /// <summary>
        /// Returns IP_IPv4, IP_IPv6 or 0 from the shape of the text alone, without parsing
        /// hexadecimal digits. Any exception, for example from null text or a non-numeric IPv4
        /// part, is logged and turns into 0.
        /// </summary>
        public static int IsValidIPAddress(string text)
        {
            try
            {
                string[] ipv4Array = text.Split('.');
                if (ipv4Array.Length > 1)
                {
                    if (ipv4Array.Length != 4)
                    {
                        return 0;
                    }

                    for (int i = 0; i < ipv4Array.Length; i++)
                    {
                        int n = Int32.Parse(ipv4Array[i]);
                        if (n < 0 || n > 255)
                        {
                            return 0;
                        }
                    }

                    return IP_IPv4;
                }

                bool isCompressed = false;
                string[] ipv6Array = text.Split(':');
                int range = ipv6Array.Length;

                if (range < 2)
                {
                    return 0;
                }

                // Text that starts or ends with ':' is rejected, so "::1" gives 0 and the
                // constructors build a default socket for it.
                if ((ipv6Array[0] == "") || (ipv6Array[range - 1] == ""))
                {
                    return 0;
                }

                Int32 count = 0;

                // Each empty group marks compression and is left out of range. More than one empty
                // group, or any group longer than 4 characters, gives 0. For "1::2", the parts are
                // "1", "" and "2", so range becomes 2 and count 1.
                for (int i = 0; i < ipv6Array.Length; i++)
                {
                    if (ipv6Array[i] == "")	//::1
                    {
                        isCompressed = true;
                        range--;
                        count++;
                    }

                    if (ipv6Array[i].Length > 4)
                    {
                        return 0;
                    }

                    if (count > 1)
                    {
                        return 0;
                    }
                }

                // A compressed address needs 2 to 7 groups that are not empty, so "1::2" gives 6.
                // An uncompressed one needs exactly 8 groups.
                if (isCompressed)
                {
                    if ((range < 2) || (range > 7))
                    {
                        return 0;
                    }
                }
                else
                {
                    if (range != 8)
                    {
                        return 0;
                    }
                }

                return IP_IPv6;
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
                return 0;
            }
        }
    }
}
