/*
 * Keeps one TCP connection to a server and sends and receives messages made of a fixed 57-byte
 * big-endian header followed by a UTF-8 XML payload. InitializeSession connects and resets the
 * ids. The session type chosen at construction decides how replies arrive: a synchronous session
 * reads the reply inside sendPacket, and an asynchronous one starts ReceiverThread, which splits
 * the byte stream into messages and hands each payload to an XmlPSAdaptor. Both read paths join
 * multi-page messages through the shared PacketPageManager and copy session and binding ids from
 * headers whose binding id is nonzero; later outgoing headers carry those ids. InitializeSession
 * must run before any send, because ids and sends lock on the socket it creates, and CloseSession
 * tears down the socket, the thread and the event manager.
 */
#region

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Text;


using weltedex.sscp.provider;
using weltedex.sscp.adaptor;
using weltedex.sscp.manager;
#endregion

namespace weltedex.sscp.manager
{

	/// <summary>
	/// One instance serves one server connection, and its SscpSessionType is fixed for its
	/// lifetime.
	/// </summary>
	public class SSCPPSSession
	{
		/// <summary>
		/// Written into every outgoing header. A received header whose 16-bit version at offset 1
		/// differs from it is rejected: sendPacket throws, and ReceiverThread discards its buffer.
		/// </summary>
		public uint _sscpVersion = 2000;
		/// <summary>
		/// Fixed header size as the readers lay it out: a marker byte at 0, then version at 1,
		/// command type 3, category 5, command 9, message id 13, key 17, total page 21, current
		/// page 23, session id 25, binding id 29, four reserved ints 33 to 45, result code 49,
		/// payload length 53. The payload starts at 57.
		/// </summary>
		public uint _sscp_header_size = 57;
		public const int SSCP_SESSION_TYPE_MEDIASERVER = 0;
		public const int SSCP_SESSION_TYPE_UMS = 1;
		public int m_nSSSCPSessionType = SSCP_SESSION_TYPE_MEDIASERVER;

		/// <summary>
		/// The socket is also the lock object for getMsgId and both framed send methods, so it must
		/// exist before any of them runs.
		/// </summary>
		public Socket _sscpSocket = null;
		public IPAddress _sscpAddress = null;
		public IPEndPoint _sscpEndPoint = null;

		/// <summary>
		/// The session and binding ids are zeroed by each successful InitializeSession and then
		/// overwritten from received headers whose binding id is nonzero. _sendMsgId is the last id
		/// handed out by getMsgId.
		/// </summary>
		public uint _sessionId = 0;
		public uint _bindingId = 0;
		public uint _sendMsgId = 0;
		/// <summary>
		/// Handshake between the two threads: ReceiverThread sets it true as its first step, and an
		/// asynchronous InitializeSession polls it before returning.
		/// </summary>
		public bool _isInitialized = false;
		public Thread _threadReceiver;
		/// <summary>
		/// Cleared by CloseSession, a failed connect, a failed synchronous exchange when the socket
		/// reports it is disconnected, and the end of the receiver loop. The send methods check it
		/// before writing.
		/// </summary>
		public bool isConnected = false;

		public event SscpDebugHandler SscpDebugMessageReceived;
		/// <summary>
		/// Created once in the constructor and set to null by CloseSession. Send failures and the
		/// end of the receiver loop post session events through it.
		/// </summary>
		private SessionPSEventManager m_oSessionPSEventManager;
		public PSMessageKeyManager m_oPSMessageKeyManager;
		/// <summary>
		/// Collects the pages of multi-page messages by message key. Both sendPacket and
		/// ReceiverThread use it, and InitializeSession calls its initialize on each connection.
		/// </summary>
		public PacketPageManager m_oPacketPageManager = new PacketPageManager();
		private XmlPSAdaptor m_oSscpAdaptor;


		/// <summary>
		/// Passed as the input buffer of the KeepAliveValues socket control in InitializeSession,
		/// after SO_KEEPALIVE is switched on; outvalue takes that call's output.
		/// </summary>
		public byte[] inValue = new byte[] {
			0x01, 0x00, 0x00, 0x00, //on or off
			0x10, 0x75, 0x00, 0x00, //keep alive time
			0x01, 0x00, 0x00, 0x00  //인터벌
		};

		public byte[] outvalue = new byte[10];
		/// <summary>
		/// The server address and port are stored by InitializeSession and used only in log lines
		/// and in the session events posted on failure.
		/// </summary>
		public string m_serverIp = "127.0.0.1";
		int m_nSscpPort = 0;
		/// <summary>
		/// Receive timeout in milliseconds. It is applied only to synchronous sockets, where it
		/// limits each blocking Receive in sendPacket.
		/// </summary>
		int m_nRecvTimeout = 3000;

		/// <summary>
		/// Set by the constructor and never changed afterwards. With stSynchronous, sendPacket
		/// reads the replies itself; with stAsynchronous, InitializeSession starts ReceiverThread.
		/// </summary>
		SscpSessionType m_oSscpSessionType = SscpSessionType.stSynchronous;
		/// <summary>
		/// The event manager and the adaptor are created here rather than on connect, so they exist
		/// before InitializeSession. The adaptor is given this session.
		/// </summary>
		public SSCPPSSession(SscpSessionType oType)
		{
			m_oSscpSessionType = oType;
			m_oSessionPSEventManager = new SessionPSEventManager();

			m_oSscpAdaptor = new XmlPSAdaptor(this);
		}

		public SscpSessionType SscpSessionType
		{
			get { return m_oSscpSessionType; }
		}

		public SessionPSEventManager PSEventManager
		{
			get { return m_oSessionPSEventManager; }
		}

		public bool Connected
		{
			// The session counts as connected only if both the socket and this session's own flag
			// agree; a closed session (socket set to null) is not connected.
			get { if ((_sscpSocket != null && _sscpSocket.Connected == true) && (isConnected == true)) { return true; } else { return false; } }
		}

		/// <summary>
		/// Setting the value stores it for the next InitializeSession. It is also applied at once
		/// to the live socket, but only when a socket exists and the session is synchronous, which
		/// matches how InitializeSession applies it.
		/// </summary>
		public int ReceiveTimeout
		{
			get{ return m_nRecvTimeout; } 
			set {
				m_nRecvTimeout = value;
				if( ( _sscpSocket != null ) && ( m_oSscpSessionType == SscpSessionType.stSynchronous ) )
				{
					_sscpSocket.ReceiveTimeout = value;
				}
			}
		}

		/// <summary>
		/// Returns the same object as PSEventManager.
		/// </summary>
		public SessionPSEventManager SscpReceiveQueueManager
		{
			get { return m_oSessionPSEventManager; }
		}

		/// <summary>
		/// Forwards text to SscpDebugMessageReceived, the same channel the send and receive paths
		/// use to log payloads.
		/// </summary>
		public void debug(string sText)
		{
			SscpDebugMessageReceived(sText);
		}
		/**
		 * SSCP Session을 생성하는 method.
		 * 
		 * @param serverIp
		 *            단말 또는 SSCP Server의 ip address
		 * @param serverPort
		 *            단말 또는 SSCP Server의 port.
		 * @return 성공여부를 리턴함.
		 */
		public bool InitializeSession(string serverIp, int serverPort)
		{

			// Everything up to Connect runs inside the try. A parse error, a socket option error
			// or a refused connection therefore closes any socket already made, reports the
			// exception text, clears isConnected and rethrows. The method either returns true or
			// throws.
			try {
				m_serverIp = serverIp;
				m_nSscpPort = serverPort;
				//create IP EndPoint
				_sscpAddress = IPAddress.Parse( serverIp );
				_sscpEndPoint = new IPEndPoint(_sscpAddress, serverPort);

				if( serverIp.LastIndexOf( ":" ) != -1 )
				{
					_sscpSocket = new Socket( AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp );
				}
				else
				{
					_sscpSocket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
				}
				// Socket Optoin Setting
				
				_sscpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);
				_sscpSocket.IOControl(IOControlCode.KeepAliveValues, inValue, outvalue);
                // Timeouts are set only for synchronous sessions, where sendPacket blocks in
                // Receive. The asynchronous receiver waits on its socket with no timeout.
                if (m_oSscpSessionType == SscpSessionType.stSynchronous)
                {
                    _sscpSocket.ReceiveTimeout = m_nRecvTimeout;
                    _sscpSocket.SendTimeout = 3000;
                }
                // create connect
				_sscpSocket.Connect( _sscpEndPoint );
				Trace.WriteLine("======== SSCP Socket Created!");
				isConnected = true;

			} catch( System.Exception e )
			{
				if (_sscpSocket != null)
				{
					_sscpSocket.Disconnect(false);
					_sscpSocket.Close();
				}
				SscpDebugMessageReceived( e.ToString() );
				isConnected = false;
				throw e;
			}

			// The ids are reset only after a successful connect. The first getMsgId on the new
			// connection therefore returns 1, and outgoing headers carry zero session and binding
			// ids until a received header supplies nonzero ones.
			_sessionId = 0;
			_bindingId = 0;
			_sendMsgId = 0;
			_isInitialized = false;

			// A new key manager is made for each connection and handed to the event manager before
			// the key manager's own initialize call.
			m_oPSMessageKeyManager = new PSMessageKeyManager();
			m_oSessionPSEventManager.SetPSMessageKeyManager(m_oPSMessageKeyManager);
			m_oPSMessageKeyManager.initialize();
			// initialize packet utility..
			m_oPacketPageManager.initialize();


			// Create receiver thread
			if (m_oSscpSessionType == SscpSessionType.stAsynchronous)
			{
				// InitializeSession waits for _isInitialized so that a running reader exists
				// before it returns. The wait polls every 100 ms and has no time limit.
				_threadReceiver = new Thread(new ThreadStart(ReceiverThread));
				// As a background thread, it does not keep the process alive.
				_threadReceiver.IsBackground = true;
				_threadReceiver.Start();              // start receive thread.
				// waiting thread start...
				while (_isInitialized == false)
				{
					Debug.WriteLine("==== Wait SSCP Session Initialize");
					Thread.Sleep(100);
				}
			}
			// Session events are initialized last, once the connection and, in asynchronous mode,
			// the reader are up.
			m_oSessionPSEventManager.InitializeSessionEvent();
			return true;
		}


		/**
		 * SSCP Session 연결을 종료하는 method.
		 * 
		 * 
		 */
		public void CloseSession()
		{
			// The flags are cleared before the socket is closed. A running ReceiverThread then
			// leaves its loop at its next check, and the send methods stop writing.
			isConnected = false;
			_isInitialized = false;
			if (_sscpSocket != null)
			{
				if (_sscpSocket.Connected == true)
				{
					SscpDebugMessageReceived("[sscp] session closed.. (" + m_serverIp + ":" + m_nSscpPort.ToString( ) +")");
				}
				// After this, Connected is false and getListenPort returns 0. getBindLocalPort and
				// getLocalIp read the endpoint set to null here.
				_sscpSocket.Close();
				_sscpSocket = null;
				_sscpEndPoint = null;
			}

			if (_threadReceiver != null)
			{
				// The thread reference is dropped after Abort, so a second CloseSession skips this
				// step.
				_threadReceiver.Abort();
				_threadReceiver = null;
			}

			if (m_oSessionPSEventManager != null)
			{
				// CloseSessionEvent runs before the manager reference is dropped.
				m_oSessionPSEventManager.CloseSessionEvent();
				m_oSessionPSEventManager = null;
			}

			if (m_oSscpAdaptor != null)
			{
				m_oSscpAdaptor = null;
			}
		}

		/// <summary>
		/// Returns the port of the server endpoint given to InitializeSession. The endpoint is null
		/// before that call and after CloseSession, and then this call throws
		/// NullReferenceException.
		/// </summary>
		public int getBindLocalPort()
		{
			return _sscpEndPoint.Port;
		}
		/// <summary>
		/// Returns the port bound locally for this connection, or 0 when there is no socket or it
		/// has no local endpoint yet.
		/// </summary>
		public int getListenPort()
		{
			if ((_sscpSocket == null) || (_sscpSocket.LocalEndPoint == null))
			{
				return 0;
			}
			return ((IPEndPoint)_sscpSocket.LocalEndPoint).Port;
		}
		/// <summary>
		/// Returns the server address text from the same endpoint, with the same precondition as
		/// getBindLocalPort.
		/// </summary>
		public string getLocalIp()
		{
			return _sscpEndPoint.Address.ToString();
		}

		/**
		 * 메세지 아이디를 원자적으로 증가시키면서 리턴한다.
		 * 
		 * @return
		 */
		public uint getMsgId()
		{
			// The increment runs under the socket lock, the lock the framed send methods also
			// hold, so concurrent callers get distinct ids: 1, 2, 3 and so on after each
			// InitializeSession. It needs the socket, because lock on a null reference throws.
			uint retId = 0;

			lock (_sscpSocket)
			{
				_sendMsgId++;
				retId = _sendMsgId;
			}
			return retId;
		}

		/**
		 * 각 단말에서 sscp cmd의 카테고리를 리턴한다..
		 * 
		 * @param cmd
		 * @return 응답값 카테고리 타입 리턴
		 */
		public int getSscpMsgCategory(int cmd)
		{
			// Starts from 2 and refines by range. 206 to 214 keep 2, anything else below 299
			// becomes 1, and 300 to 498 is 2. Then 1202 or more becomes 7, overriding the earlier
			// result. Examples: 100 gives 1, 210 gives 2, 299 gives 2 because no branch matches,
			// 600 gives 2, 1500 gives 7, and a negative value gives 1.
			int nReturn = 0;

			nReturn = 2;
			if ((cmd >= 206) && (cmd <= 214))
			{
				// PolicyService
			}
			else if (cmd < 299)
			{
				nReturn = 1;
			}
			else if (cmd > 299 && cmd < 499)
			{
				nReturn = 2;
			}
			if (cmd >= 1202)
			{
				nReturn = 7;
			}
			return nReturn;
		}


		/**
		 * ACK 메세지를 단말에 전송하는 함수이다.
		 * 
		 * @param msg
		 */
		public void RequestAckSend(SSCPRequestMsg msg, SSCPStatus result)
		{
			// The ACK echoes the request's version, message id, command type, command, key, pages
			// and category, and adds this session's ids, the status cast to int and null data. The
			// header keeps the request's own command-type field; CommandType.ACK only routes the
			// message to responseMessageSend, which also drops it while _bindingId is 0.
			if (isConnected == false) return;

			SSCPResponseMsg ackMsg = new SSCPResponseMsg(
					msg._version, msg._messageId, msg._commandType,
					msg._command, _sessionId, (int)result, 0,
					msg._msgKey, msg._totalPage, msg._currentPage, msg._msgCategory,
					_bindingId,
					null);

			beginSendPacket(CommandType.ACK, ackMsg);
		}

		
		/**
		 * UND 서버로 request 메세지를 전송하는 method.
		 * 
		 * @param msg
		 *            SSCP 헤더
		 */
		public void RequestTransactionSend(SSCPRequestMsg msg)
		{
			// Sends an already built request unchanged, so the caller owns its id, key and ids.
			// Nothing happens while disconnected.
			if (isConnected == false) return;

			beginSendPacket(CommandType.REQUEST, msg);
		}

		/**
		 * UND 서버로 전송한 request에 대한 resend 하는 method.
		 * 
		 * @param msg
		 *            SSCP 헤더
		 */
		public void RequsetReSend(SSCPRequestMsg msg)
		{
			// Same path as RequestTransactionSend, so the message goes out again with its original
			// message id and key.
			if (isConnected == false) return;

			beginSendPacket(CommandType.REQUEST, msg);
		}
		/**
		 * 단말로 request 메세지를 전송하는 method.
		 * 
		 * @param cmd
		 *            sscp header에 들어갈 command type
		 * @param msgKey
		 *            sscp 헤더에 들어갈 메세지 키.. 중복되면 안됨.
		 * @param totalPage
		 *            sscp 패킷의 총 페이지
		 * @param currentPage
		 *            sscp 패킷의 현재 페이지
		 * @param xml
		 *            sscp 데이타 쪽에 들어갈 xml 패이로드
		 * @throws Exception
		 *             예외
		 */
		public void RequestSend(int cmd, uint msgKey, int totalPage, int currentPage, string xml)
		{
			// Fills in the category from getSscpMsgCategory, a fresh id from getMsgId and the
			// current session and binding ids. xml.Length counts characters, and
			// requestMessageSend replaces it with the UTF-8 byte count: "é" is 1 character but 2
			// bytes. While disconnected it returns before any id is taken.
			try
			{
				if (isConnected == false) return;

				int msgCategory = getSscpMsgCategory(cmd);
				uint msgId = getMsgId();

				SSCPRequestMsg msg = new SSCPRequestMsg(
						_sscpVersion, msgId, (int)CommandType.REQUEST, cmd,
						_sessionId, xml.Length, msgKey, totalPage,
						currentPage, msgCategory, _bindingId,
						xml);
				beginSendPacket(CommandType.REQUEST, msg);

			}
			catch (System.Exception e)
			{
				throw e;
			}
		}

		/**
		 * 단말로 notify 메세지를 전송하는 method.
		 * 
		 * @param cmd
		 *            sscp header에 들어갈 command type
		 * @param msgKey
		 *            sscp 헤더에 들어갈 메세지 키.. 중복되면 안됨.
		 * @param totalPage
		 *            sscp 패킷의 총 페이지
		 * @param currentPage
		 *            sscp 패킷의 현재 페이지
		 * @param xml
		 *            sscp 데이타 쪽에 들어갈 xml 패이로드
		 * @throws Exception
		 *             예외
		 */
		public void NotifySend(int cmd, uint msgKey, int totalPage, int currentPage, string xml)
		{
			// Same as RequestSend except that the header's command type is NOTIFY. Neither method
			// waits for a reply.
			try
			{
				if (isConnected == false) return;

				int msgCategory = getSscpMsgCategory(cmd);
				uint msgId = getMsgId();

				SSCPRequestMsg msg = new SSCPRequestMsg(
						_sscpVersion, msgId, (int)CommandType.NOTIFY, cmd,
						_sessionId, xml.Length, msgKey, totalPage,
						currentPage, msgCategory, _bindingId,
						xml);
				beginSendPacket(CommandType.NOTIFY, msg);

			}
			catch (System.Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// REQUEST and NOTIFY go out as request messages, RESPONSE and ACK as response messages.
		/// </summary>
		private void beginSendPacket(CommandType type, object packet)
		{
			try
			{
				// The packet must be of the class matching the type, or the cast throws
				// InvalidCastException, which is rethrown. Any other CommandType value returns
				// without sending.
				if (type == CommandType.REQUEST || type == CommandType.NOTIFY)
				{
					SSCPRequestMsg requestMsg = (SSCPRequestMsg)packet;
					requestMessageSend(requestMsg);
				}
				else if (type == CommandType.RESPONSE || type == CommandType.ACK)
				{
					SSCPResponseMsg responseMsg = (SSCPResponseMsg)packet;
					responseMessageSend(responseMsg);

				}
			}
			catch (System.Exception e)
			{
				throw e;
			}
		}


		/// <summary>
		/// The socket lock is held for the whole build-and-send, so two threads' packets cannot
		/// interleave their bytes on the stream, and getMsgId is kept waiting meanwhile.
		/// </summary>
		private void requestMessageSend(SSCPRequestMsg msg)
		{
			lock (_sscpSocket)
			{
				try
				{
					byte[] reValue = new byte[4096];
					byte[] bytevalue = new byte[4096];
					string[] values = new string[9];
					int nDataLen = 0;

					// The length is reset to the UTF-8 byte count before the header is written, so
					// the length field matches the payload bytes that follow.
					if( msg._length > 0 )
					{
						bytevalue.Initialize( );
						bytevalue = Encoding.UTF8.GetBytes( msg._data );
						nDataLen = (int)( _sscp_header_size + bytevalue.Length );
						msg._length = bytevalue.Length;
					}
					else
					{
						nDataLen = (int)(_sscp_header_size + msg._length);
					}
					
					{  // logging..
						Debug.WriteLine( "========================================= PS Send packet ===================================================================" );
						Debug.WriteLine( "===== _version     : " + msg._version );
						Debug.WriteLine( "===== _commandType : " + msg._commandType );
						Debug.WriteLine( "===== _msgCategory : " + msg._msgCategory );
						Debug.WriteLine( "===== _command     : " + msg._command );
						Debug.WriteLine( "===== _messageId   : " + msg._messageId );
						Debug.WriteLine( "===== _msgKey      : " + msg._msgKey );
						Debug.WriteLine( "===== _totalPage   : " + msg._totalPage );
						Debug.WriteLine( "===== _currentPage : " + msg._currentPage );
						Debug.WriteLine( "===== _sessionId   : " + msg._sessionId );
						Debug.WriteLine( "===== _bindingId   : " + msg._bindingId );
						Debug.WriteLine( "===== _reserved1   : " + msg._reserved1 );
                        Debug.WriteLine("===== _reserved2   : " + msg._reserved2);
                        Debug.WriteLine("===== _reserved3   : " + msg._reserved3);
                        Debug.WriteLine("===== _reserved4   : " + msg._reserved4);
                        Debug.WriteLine("===== _resultCode  : " + msg._resultCode);
                        Debug.WriteLine("===== _length      : " + msg._length);
                        if( msg._length > 0 )
                        {
                            Debug.WriteLine("===== _data        : " + msg._data);
                            SscpDebugMessageReceived( "[sscp:Tx] " + m_serverIp + ":" + m_nSscpPort.ToString( ) + " -> " + msg._data );
                        }
                        Debug.WriteLine("============================================================================================================================");
                    }
                    MemoryStream packetStream = new MemoryStream();
                    BinaryWriter bwWriter = new BinaryWriter(packetStream);

                    // A single 0x51 byte comes first, then each field converted to network byte
                    // order with HostToNetworkOrder, in the order the receive paths read them
                    // back.
                    bwWriter.Write((byte)0x51);
                    bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._version)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._commandType)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._msgCategory));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._command));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._messageId)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._msgKey)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._totalPage)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._currentPage)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._sessionId)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((int)msg._bindingId));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved1));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved2));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved3));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved4));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._resultCode));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._length));
                    // The payload is encoded again here and written right after the header. A zero
                    // length leaves a bare 57-byte packet.
                    if (msg._length != 0)
                    {
                        bytevalue.Initialize();
                        bytevalue = Encoding.UTF8.GetBytes(msg._data);
                        bwWriter.Write(bytevalue);
                    }

                    reValue.Initialize();
                    reValue = packetStream.ToArray();
                    // The packet is built even when isConnected is false, but then it is only
                    // traced and dropped.
                    if( isConnected == true )
					{
						_sscpSocket.Send( reValue );
					}
					else
					{
						Trace.WriteLine( "======= Presence Server Disconneted. Data Send Skip..." );
					}
                    bwWriter.Close();
				}
				catch (System.Exception e)
				{
					// Send errors are not passed to the caller. The stack trace is traced and
					// session event 2001 is posted with the server address and port, the same
					// event ReceiverThread posts when its loop ends.
					Trace.WriteLine(e.StackTrace);
                    m_oSessionPSEventManager.addSessionEvent(2001, 0, 0, 0, null, m_serverIp, m_nSscpPort);
				}
			}
		}

		/// <summary>
		/// Same framing and locking as requestMessageSend; only the send condition below differs.
		/// </summary>
		private void responseMessageSend(SSCPResponseMsg msg)
		{
			lock (_sscpSocket)
			{
				try
				{
					byte[] reValue = new byte[4096];
					byte[] bytevalue = new byte[4096];
					string[] values = new string[9];
					int nDataLen = 0;

					if( msg._length > 0 )
					{
						bytevalue.Initialize( );
						bytevalue = Encoding.UTF8.GetBytes( msg._data );
                        nDataLen = (int)( _sscp_header_size + bytevalue.Length );
						msg._length = bytevalue.Length;
					}
					else
					{
                        nDataLen = (int)(_sscp_header_size + msg._length);
					}
					
					{  // logging..
						Debug.WriteLine( "========================================= PS Send packet ===================================================================" );
						Debug.WriteLine( "===== _version     : " + msg._version );
						Debug.WriteLine( "===== _commandType : " + msg._commandType );
						Debug.WriteLine( "===== _msgCategory : " + msg._msgCategory );
						Debug.WriteLine( "===== _command     : " + msg._command );
						Debug.WriteLine( "===== _messageId   : " + msg._messageId );
						Debug.WriteLine( "===== _msgKey      : " + msg._msgKey );
						Debug.WriteLine( "===== _totalPage   : " + msg._totalPage );
						Debug.WriteLine( "===== _currentPage : " + msg._currentPage );
						Debug.WriteLine( "===== _sessionId   : " + msg._sessionId );
						Debug.WriteLine( "===== _bindingId   : " + msg._bindingId );
						Debug.WriteLine( "===== _reserved1   : " + msg._reserved1 );
                        Debug.WriteLine("===== _reserved2   : " + msg._reserved2);
                        Debug.WriteLine("===== _reserved3   : " + msg._reserved3);
                        Debug.WriteLine("===== _reserved4   : " + msg._reserved4);
                        Debug.WriteLine("===== _resultCode  : " + msg._resultCode);
                        Debug.WriteLine("===== _length      : " + msg._length);
                        if( msg._length > 0 ) 
                            Debug.WriteLine("===== _data        : " + msg._data);
						Debug.WriteLine( "============================================================================================================================" );
					}
                    // sscp header 부분 make
                    MemoryStream packetStream = new MemoryStream();
                    BinaryWriter bwWriter = new BinaryWriter(packetStream);
                    bwWriter.Write((byte)0x51);
                    bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._version)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._commandType)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._msgCategory));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._command));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._messageId)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._msgKey)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._totalPage)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._currentPage)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._sessionId)));
                    bwWriter.Write(IPAddress.HostToNetworkOrder((int)msg._bindingId));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved1));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved2));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved3));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved4));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._resultCode));
                    bwWriter.Write(IPAddress.HostToNetworkOrder(msg._length));
                    if (msg._length != 0)
                    {
                        bytevalue.Initialize();
                        bytevalue = Encoding.UTF8.GetBytes(msg._data);
                        bwWriter.Write(bytevalue);
                    }

                    reValue.Initialize();
                    reValue = packetStream.ToArray();
                    // Responses and ACKs also need a nonzero _bindingId, so anything sent before a
                    // received header has supplied one is dropped with the trace line.
                    if( ( isConnected == true ) && ( _bindingId != 0 ) )
					{
						_sscpSocket.Send( reValue );
					}
					else
					{							
						Trace.WriteLine( "======= Presence Server Disconneted. Data Send Skip..." );
					}
                    bwWriter.Close();
				}
				catch (System.Exception e)
				{
					Trace.WriteLine(e.StackTrace);
                    m_oSessionPSEventManager.addSessionEvent(2001, 0, 0, 0, null, m_serverIp, m_nSscpPort);
				}
			}
		}

		/// <summary>
		/// Runs a synchronous exchange. It sends one REQUEST with total and current page 0, then
		/// blocks on the socket until a reply can be parsed and returns the adaptor's result. The
		/// reply is taken as the next complete message on the stream; its message id is read only
		/// for the error text.
		/// </summary>
		public SSCPResult sendPacket(int nCommand, uint nMsgKey, string sXml)
		{
			int msgCategory = getSscpMsgCategory(nCommand);
			uint msgId = getMsgId();

			SSCPRequestMsg msg = new SSCPRequestMsg(_sscpVersion, msgId, (int)CommandType.REQUEST, nCommand, _sessionId, sXml.Length, nMsgKey, 0, 0, msgCategory, _bindingId, sXml);

			BinaryWriter bwWriter = null;

			try
			{
				byte[] bytevalue;

				// As in requestMessageSend, the length becomes the UTF-8 byte count before
				// framing.
				if( msg._length > 0 )
				{
					bytevalue = Encoding.UTF8.GetBytes( msg._data );
					msg._length = bytevalue.Length;
				}

				{  // logging..
					if( msg._length > 0 )
						SscpDebugMessageReceived( "[sscp_syn:Tx] " + m_serverIp + ":" + m_nSscpPort.ToString( ) + " -> " + msg._data );
				}

				MemoryStream packetStream = new MemoryStream();
				bwWriter = new BinaryWriter(packetStream);

				bwWriter.Write((byte)0x51);
				bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._version)));
				bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._commandType)));
				bwWriter.Write(IPAddress.HostToNetworkOrder(msg._msgCategory));
				bwWriter.Write(IPAddress.HostToNetworkOrder(msg._command));
				bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._messageId)));
				bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._msgKey)));
				bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._totalPage)));
				bwWriter.Write(IPAddress.HostToNetworkOrder((short)(msg._currentPage)));
				bwWriter.Write(IPAddress.HostToNetworkOrder((int)(msg._sessionId)));
				bwWriter.Write(IPAddress.HostToNetworkOrder((int)msg._bindingId));
				bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved1));
				bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved2));
				bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved3));
				bwWriter.Write(IPAddress.HostToNetworkOrder(msg._reserved4));
				bwWriter.Write(IPAddress.HostToNetworkOrder(msg._resultCode));
				bwWriter.Write(IPAddress.HostToNetworkOrder(msg._length));
				if (msg._length != 0)
				{
					bytevalue = Encoding.UTF8.GetBytes(msg._data);
					bwWriter.Write(bytevalue);
				}

				// Unlike the send methods above, this path throws when the session is disconnected
				// instead of returning quietly.
				if (isConnected == true)
				{
					_sscpSocket.Send(packetStream.ToArray(), packetStream.ToArray().Length, SocketFlags.None);
					// fullvalue holds one message plus any bytes of the next one that came with
					// it, up to 200000 bytes. reValue is scratch space for each read.
					byte[] reValue = new byte[20000];
					byte[] fullvalue = new byte[200000];
					// Carries bytes of the next message over between passes of the outer loop.
					// That loop repeats only while pages of a multi-page reply are still missing.
					int recvRemainCount = 0;
					while (true)
					{
						int recvCount = 0, recvTotalCount = recvRemainCount, recvTotalReqCount = 0;

						fullvalue.Initialize();
						do 
						{
							// Bytes of the next page that came with the previous one are already at
							// the front of fullvalue; a read is made only while the header or the
							// page is incomplete.
							if ((recvTotalCount < (int)_sscp_header_size) || (recvTotalCount < recvTotalReqCount))
							{
								reValue.Initialize();
								// Each read is capped at min(20000, 200000 - recvTotalCount)
								// bytes, so the copy into fullvalue never runs past its end.
								recvCount = _sscpSocket.Receive(reValue, 0, Math.Min(reValue.Length, fullvalue.Length - recvTotalCount), SocketFlags.Partial);
								// A zero-byte receive means the peer closed the connection, so the reply
								// can never complete.
								if (recvCount <= 0)
								{
									throw new System.Exception( "[sscp] sendPacket(): server("+m_serverIp+") closed the connection.." );
								}
								Array.Copy( reValue, 0, fullvalue, recvTotalCount, recvCount);
								recvTotalCount += recvCount;
							}

							// Version and length are checked on every pass. A wrong version, or a
							// length outside 0 to 199943 (that is, 200000 - 57), aborts the
							// exchange with an exception.
							int myRetVersion = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(fullvalue, 1));
							if (myRetVersion != _sscpVersion)
							{
								throw new Exception("[sscp] sscp version different!");
							}
							int myRetLength = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 53));
							if ((myRetLength < 0) || (myRetLength > fullvalue.Length - (int)_sscp_header_size))
							{
								throw new Exception("[sscp] invalid sscp message length!");
							}

							// Example: a length field of 1000 makes recvTotalReqCount 1057, and
							// the loop keeps reading until at least 1057 bytes are held.
							myRetLength = myRetLength + (int)_sscp_header_size;
							
							recvTotalReqCount = myRetLength;
						} while (recvTotalReqCount > recvTotalCount);

						int version = (int)_sscpVersion;
						int commandtype = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(fullvalue, 3));
						int msgCategory2 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 5));
						int command = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 9));
						int recvMsgId = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 13));
						int msgKey = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 17));
						int totalPage = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(fullvalue, 21));
						int currentPage = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(fullvalue, 23));
						int sessionId = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 25));
						int bindingId = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 29));
						int reservec1 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 33));
						int reservec2 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 37));
						int reservec3 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 41));
						int reservec4 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 45));
						int resultCode = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 49));
						int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(fullvalue, 53));
						string apiID = string.Empty;
						if (length > 0)
						{
							apiID = Encoding.UTF8.GetString(fullvalue, 57, length);
							SscpDebugMessageReceived("[sscp_syn:Rx] " + m_serverIp + ":" + m_nSscpPort.ToString( ) + " <- " + apiID);
						}
                        // A reply with a nonzero binding id updates both ids here, so later
                        // requests, responses and ACKs carry them.
                        if (bindingId != 0)
                        {
                            _sessionId = (uint)sessionId;
                            _bindingId = (uint)bindingId;
                        }

						// A non-empty page of a multi-page reply is copied out and added under its
						// message key. Only when addPacketPage reports the set complete is the
						// joined string taken, the key's entry removed and the string parsed and
						// returned. Until then the outer loop reads the next message.
						if( ( totalPage > 1 ) && ( length > 0 ) && ( apiID.Length > 0 ) )
						{
							byte[] targetbytes = new byte[200000];
							Array.Copy( fullvalue, 57, targetbytes, 0, length );
							bool bRet = m_oPacketPageManager.addPacketPage( msgKey, currentPage , totalPage , targetbytes, length );
							if( bRet == true )
							{
								apiID = string.Empty;
								apiID = m_oPacketPageManager.GetMsgComplatePageBytes(msgKey);
								m_oPacketPageManager.RemovePagInfo(msgKey);
								return m_oSscpAdaptor.parseSscpContent( apiID, m_serverIp );
							}
						}
						else
						{
							// Any message that is not a non-empty page of a multi-page set lands
							// here. It must carry a payload, or the exchange throws with the
							// command and message id in the text.
							if( ( length > 0 ) && ( apiID.Length > 0 ) )
							{
								return m_oSscpAdaptor.parseSscpContent( apiID, m_serverIp );
							}
							else
							{
								throw new System.Exception( "[sscp] 수신 xml 데이터 없음 : [" + command + "] mssageId[" + recvMsgId + "]" );
							}
						}

						// Bytes read past this page belong to the next one and are moved to the
						// front of fullvalue for the next pass.
						recvRemainCount = recvTotalCount - recvTotalReqCount;
						// Example: with 1500 bytes held and a 1057-byte message, 443 bytes remain;
						// they are copied to offset 0 and counted as already received on the next
						// pass.
						Array.Copy( fullvalue, recvTotalReqCount, fullvalue, 0, recvRemainCount);
					}
				}
				else
				{
					throw new System.Exception( "[sscp] sendPacket(): server("+m_serverIp+") is not connected.." );
				}

			}
			catch (System.Exception e)
			{
				// Every failure is reported by message and rethrown, including a receive timeout,
				// a bad header or an empty reply. The socket is closed and isConnected cleared
				// only when the socket reports it is no longer connected, so a timeout on a live
				// connection leaves the session open.
				SscpDebugMessageReceived( e.Message );
				// 연결이 끊어 졌다면.. isConnect를 false 처리한다..
				if( _sscpSocket.Connected == false )
				{ 
					isConnected = false;
					_sscpSocket.Close();
				}
				throw e;
			}
			finally
			{
				// The writer is closed whether the exchange returned, threw, or failed during
				// framing.
				if (bwWriter != null)
				{
					bwWriter.Close();
				}
			}
		}
		/// <summary>
		/// Runs on the background thread that InitializeSession starts in asynchronous mode. It
		/// appends received bytes to rstep1, cuts out complete messages one at a time, updates the
		/// session ids and hands each payload to a new XmlPSAdaptor. When the loop ends, it clears
		/// isConnected and posts session event 2001.
		/// </summary>
		public void ReceiverThread()
		{
			Trace.WriteLine( "==============================================================================================================================" );
			Trace.WriteLine( "======================== PS Session Client Receive Thread =======================================================================" );
			byte[] buffer = new byte[200000];
			byte[] BufMsg = new byte[200000];
			byte[] sBuffer = new byte[200000];
			byte[] rstep1 = new byte[200000];
			// Page buffer. It starts at 9192 bytes and is replaced by a larger array when a page's
			// payload is longer.
			byte[] targetbytes = new byte[9192];
			string str = string.Empty;
			string apiID = string.Empty;
			int nReceiveCount = 0;
			// nMessageSize counts the unprocessed bytes at the front of rstep1 and is kept across
			// reads.
			int nMessageSize = 0;

			// thread created..
			_isInitialized = true;

			// in while
			while (isConnected)
			{
				// CloseSession clears isConnected and closes the socket. The checks before and
				// after the blocking Receive let such a close end the loop with a break.
				try
				{
					buffer.Initialize( );
					if( isConnected == false )
					{
						Trace.WriteLine( "======= Presence Server Disconneted." );
						break;
					}
					if (_sscpSocket == null)
					{
						Trace.WriteLine("======= Presence Server Disconneted.");
						break;
					}
					if( _sscpSocket.Connected == false )
					{
						Trace.WriteLine( "======= Presence Server Disconneted." );
						break;
					}

					// Reads at most the free space left in rstep1 (200000 - nMessageSize), so the
					// append below never overflows it. A result of 0 means the peer closed the
					// connection, and the loop ends.
					nReceiveCount = _sscpSocket.Receive(buffer, 0, Math.Min(buffer.Length, rstep1.Length - nMessageSize), SocketFlags.Partial);
					if (_sscpSocket == null)
					{
						Trace.WriteLine("SSCP Socket is null");
					}
					if (nReceiveCount <= 0)
					{
						Trace.WriteLine("======= Presence Server Disconneted.");
						break;
					}
					if (isConnected == false) // 아래 라인에서 Socket Exception 방지
					{
						Trace.WriteLine("======= Presence Server Disconneted.");
						break;
					}
					if (_sscpSocket == null)
					{
						Trace.WriteLine("======= Presence Server Disconneted.");
						break;
					}
					if (_sscpSocket.Connected == false)
					{
						Trace.WriteLine("======= Presence Server Disconneted.");
						break;
					}
					{	// logging..
						Debug.WriteLine( "======= nReceiveCount[" + nReceiveCount + "]" );
					}

					// rStep 버퍼에 수신 데이타 복사.
					Array.Copy(buffer, 0, rstep1, nMessageSize, nReceiveCount);
					// 각 처리해야할 메세지 사이즈..
					nMessageSize = nMessageSize + nReceiveCount;
					{	// logging..
						Debug.WriteLine( "======= Total nMessageSize[" + nMessageSize + "]" );
					}
					while (true)
					{
						// A message is cut only when more than the 57 header bytes are buffered.
						// With 57 or fewer, the inner loop waits for the next read.
						if (nMessageSize <= _sscp_header_size)
						{
							Debug.WriteLine( "======= Need more receive header" + nReceiveCount);
							break;
						}
						// A wrong version or a length outside 0 to 199943 means the stream cannot
						// be parsed from here. All buffered bytes are discarded by setting the
						// count to 0, and parsing restarts from the next read.
						int myRetVersion = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(rstep1, 1));
						if (myRetVersion != _sscpVersion)
						{
							rstep1.Initialize( );
							nMessageSize = 0;
							Trace.WriteLine( "======= Invalid Message, Initialize Message Buffer." );
							break;
						}
						int myRetLength = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(rstep1, 53));
						if ((myRetLength < 0) || (myRetLength > rstep1.Length - (int)_sscp_header_size))
						{
							rstep1.Initialize( );
							nMessageSize = 0;
							Trace.WriteLine( "======= Invalid Message Length, Initialize Message Buffer." );
							break;
						}

						// Example: a length field of 100 gives a 157-byte message. With 120 bytes
						// buffered the loop waits; with 200 bytes it proceeds.
						myRetLength = myRetLength + (int)_sscp_header_size;
						if (nMessageSize < myRetLength)
						{
							Debug.WriteLine( "======= Need more receive data" + nReceiveCount);
							break;
						}

						BufMsg.Initialize();
						try
						{
							Array.Copy(rstep1, 0, BufMsg, 0, myRetLength);
						}
						catch (System.Exception e)
						{
							throw e;
						}

						// Leftover bytes move to the front of rstep1 through sBuffer. With 200
						// bytes buffered and a 157-byte message, 43 bytes remain and nMessageSize
						// becomes 43, and the inner loop then tries to cut another message from
						// them.
						if( nMessageSize > myRetLength )
						{
							sBuffer.Initialize();
							int irem = nMessageSize - myRetLength;
							sBuffer.Initialize();
							Array.Copy(rstep1, myRetLength, sBuffer, 0, irem);
							rstep1.Initialize();
							Array.Copy(sBuffer, 0, rstep1, 0, irem);
							nMessageSize = irem;
							{	// logging..
								Debug.WriteLine( "======= Complete Message size:[" + myRetLength + "] Remain Message Size[" + nMessageSize + "]" );
							}
						}
						else
						{
							rstep1.Initialize( );
							nMessageSize = 0;
						}

						int version = (int)_sscpVersion;
						int commandtype = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(BufMsg, 3));
						int msgCategory = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 5));
						// Only REQUEST, RESPONSE and NOTIFY messages are decoded and dispatched. A
						// message of any other command type has already been removed from the
						// buffer and is dropped.
						if( ( commandtype == (int)CommandType.REQUEST ) || ( commandtype == (int)CommandType.RESPONSE ) || ( commandtype == (int)CommandType.NOTIFY ) )
						{
							int command = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 9));
							int msgId = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 13));
							int msgKey2 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 17));
							int totalPage = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(BufMsg, 21));
							int currentPage = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(BufMsg, 23));
							int sessionId = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 25));
							int bindingId = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 29));
							int reservec1 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 33));
							int reservec2 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 37));
							int reservec3 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 41));
							int reservec4 = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 45));
							int resultCode = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 49));
							int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(BufMsg, 53));
							apiID = string.Empty;
							if (length > 0)
							{
								apiID = Encoding.UTF8.GetString(BufMsg, 57, length);
								SscpDebugMessageReceived("[sscp:Rx] " + m_serverIp + ":" + m_nSscpPort.ToString( ) + " <- " + apiID);
							}

							if( commandtype == (int)CommandType.REQUEST )
								Debug.WriteLine( "========================================= PS Rcv[REQUEST] packet ===================================================================" );
							else if( commandtype == (int)CommandType.RESPONSE )
								Debug.WriteLine( "========================================= PS Rcv[RESPONSE] packet ===================================================================" );
							else
								Debug.WriteLine( "========================================= PS Rcv[NOTIFY] packet ===================================================================" );
							Debug.WriteLine( "===== _version     : " + version );
							Debug.WriteLine( "===== _commandType : " + commandtype );
							Debug.WriteLine( "===== _msgCategory : " + msgCategory );
							Debug.WriteLine( "===== _command     : " + command );
							Debug.WriteLine( "===== _messageId   : " + msgId );
							Debug.WriteLine( "===== _msgKey      : " + msgKey2 );
							Debug.WriteLine( "===== _totalPage   : " + totalPage );
							Debug.WriteLine( "===== _currentPage : " + currentPage );
							Debug.WriteLine( "===== _sessionId   : " + sessionId );
							Debug.WriteLine( "===== _bindingId   : " + bindingId );
							Debug.WriteLine( "===== _reserved1   : " + reservec1 );
							Debug.WriteLine( "===== _reserved2   : " + reservec2 );
							Debug.WriteLine( "===== _reserved3   : " + reservec3 );
							Debug.WriteLine( "===== _reserved4   : " + reservec4 );
							Debug.WriteLine( "===== _resultCode  : " + resultCode );
							Debug.WriteLine( "===== _length      : " + length );
							if( length > 0 ) Debug.WriteLine( "===== _data        : " + apiID );
							Debug.WriteLine( "============================================================================================================================" );

							// These log lines run only while no session id is set yet. The ids
							// themselves are replaced by any of these messages that has a nonzero
							// binding id.
							if( _sessionId == 0 ) 
							{
								Debug.WriteLine( "===== Session Id Setting [" + sessionId + "]" );
								Debug.WriteLine( "===== Binding Id Setting [" + bindingId + "]" );
							}
							if( bindingId != 0 )
							{
								_sessionId = (uint)sessionId;
								_bindingId = (uint)bindingId;
							}
							if( totalPage > 1 )
							{
								if( ( length > 0 ) && ( apiID.Length > 0 ) )
								{
									Debug.WriteLine( "===== 수신 Fragmentation 메세지 데이타 처리 수행. cmd [" + command + "] msgId[" + msgId + "] currentPage[" + currentPage + "] totalPage[" + totalPage + "]" );
									// The buffer is grown rather than reset so the copy of length
									// bytes always fits.
									if( targetbytes.Length < length )
									{
										targetbytes = new byte[length];
									}
									targetbytes.Initialize( );
									Array.Copy( BufMsg, 57, targetbytes, 0, length );
									// addPacketPage returns true once every page for msgKey2 has
									// arrived. The assembled string is then taken, the entry
									// removed, so a reused key starts a fresh message, and the
									// string parsed like a single-page message.
									bool bRet = m_oPacketPageManager.addPacketPage( msgKey2, currentPage, totalPage, targetbytes, length );
									if( bRet == true )
									{
										str = string.Empty;
										str = m_oPacketPageManager.GetMsgComplatePageBytes(msgKey2);
										m_oPacketPageManager.RemovePagInfo(msgKey2);
										// A new adaptor is made for each completed message and is
										// given the server address and port.
										XmlPSAdaptor adaptor = new XmlPSAdaptor(this);
										adaptor.XmlParsing(str, m_serverIp, m_nSscpPort);
									}
								}
								else
								{
									Trace.WriteLine( "===== 수신 메세지 데이타 없음!!. cmd [" + command + "] msgId[" + msgId + "]" );
								}
							}
							else
							{
								// A single-page message with a payload is parsed directly; an
								// empty one is only traced.
								if( ( length > 0 ) && ( apiID.Length > 0 ) )
								{
									XmlPSAdaptor adaptor = new XmlPSAdaptor(this);
									adaptor.XmlParsing(apiID, m_serverIp, m_nSscpPort);
								}
								else
								{
									Trace.WriteLine( "===== 수신 메세지 데이타 없음!!. cmd [" + command + "] msgId[" + msgId + "]" );
								}
							}
						}
					}
				}
				catch (System.Net.Sockets.SocketException e )
				{
					// A socket error ends the loop. Any other exception, such as one thrown while
					// parsing a payload, is reported, and the loop goes on reading.
					SscpDebugMessageReceived( e.ToString( ) );

					Trace.WriteLine(e.StackTrace);
					rstep1.Initialize( );
					break;
				}
				catch (System.Exception e1)
				{
					SscpDebugMessageReceived( e1.ToString( ) );
					Trace.WriteLine(e1.StackTrace);
					rstep1.Initialize( );
				}
			}

			// Reached on every way out of the loop. Clearing the flag makes later send calls
			// return or skip without writing.
			isConnected = false;
			// 연결 끊어졌음을 공지한다.

			m_oSessionPSEventManager.addSessionEvent(2001, 0, 0, 0, null, m_serverIp, m_nSscpPort);

			Trace.WriteLine( "========================  PS Session Client Receive Thread Terminated." );
		}
	}
}
