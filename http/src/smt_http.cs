/*
 * Holds the client-side pieces for sending text commands to a call and conference manager and
 * reading its replies. CSocket is a TcpClient whose Connect starts an asynchronous connect and
 * then polls a flag that its callback sets, so the two share one field across threads. CConfList,
 * CActiveCall and CUserList are plain holders for conference, call and participant rows. CliResult
 * turns a reply body into a result code, a reason and semicolon-split fields. CMessageConstant
 * keeps status codes, request fragments and command paths, and a few helpers that append arguments
 * to paths, base64-encode text and find a local IPv4 address.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Collections;

namespace http
{
	#region Socket class
	/// <summary>
	/// TcpClient subclass that adds a connect with a bounded wait. Because Connect is declared with
	/// new, the timeout only applies when the call is made through a CSocket-typed reference;
	/// through a TcpClient reference the base blocking Connect runs instead.
	/// </summary>
	public class CSocket : TcpClient
	{
		/// <summary>
		/// Set to true by ConnectCallback once EndConnect succeeds and polled by Connect; Connect
		/// clears it at the start of every attempt.
		/// </summary>
		private bool	m_bConnected = false;
		
		/// <summary>
		/// Counts 1 ms sleeps rather than elapsed time, so the default 3000 waits at least about
		/// three seconds and often longer, since each Sleep(1) can last more than a millisecond.
		/// </summary>
		private int 	m_nConnectTimeout = 3000;
		
		public CSocket()
        : base()
      { }
		
		/// <summary>
		/// The base constructor connects synchronously to the host, so this path does not use the
		/// polling timeout of Connect.
		/// </summary>
		public CSocket(string sHost, int nPort)
        : base( sHost, nPort)
      	{ }

		public CSocket(AddressFamily oAddressFamily)
        : base(oAddressFamily)
      	{ }		
		
		/// <summary>
		/// Reads the port from the underlying socket's local endpoint. The cast holds for IP
		/// sockets; before the socket is bound, LocalEndPoint is null and reading Port throws.
		/// </summary>
		public int GetLocalPort()
		{
			return ((IPEndPoint) Client.LocalEndPoint ).Port;
		}
		
		private ManualResetEvent connectDone = new ManualResetEvent(false);
		
		/// <summary>
		/// Returns Client.Connected, which reflects the socket state as of its last I/O operation
		/// rather than a fresh check of the peer.
		/// </summary>
		public bool Connected()
		{
			return Client.Connected;
		}
		
		/// <summary>
		/// Starts BeginConnect with this object as the async state, then sleeps 1 ms at a time
		/// until ConnectCallback sets m_bConnected or m_nConnectTimeout iterations pass. A refused
		/// or failed connect is swallowed in the callback, so it too surfaces here only as a
		/// TimeoutException after the full wait. Example: with ConnectTimeout set to 500, success
		/// after about 20 ms ends the loop early; a refusal waits all 500 iterations and then
		/// throws.
		/// </summary>
		public new void Connect( IPAddress oIpAddr, Int32 port)
		{
			// Cleared first so that a true value left by an earlier successful connect cannot end
			// this wait at once.
			m_bConnected = false;
			BeginConnect( oIpAddr, port, new AsyncCallback(ConnectCallback), this);
			
			for (int i = 0; i < m_nConnectTimeout; i++)
			{
				Thread.Sleep(1);
				if (m_bConnected)
					break;
			}
			
			// The exception message starts with the target written as 'address:port' in quotes,
			// followed by the fixed timeout text.
			if(!m_bConnected )
				throw new TimeoutException(
				"'" + 
				oIpAddr + ":" + port + 
				"' A connection attempt failed because the connected party did not properly respond after a period of time, or established connection failed because connected host has failed to respond."
				); 
		}
		/// <summary>
		/// Runs when the asynchronous connect completes, on a thread separate from the caller of
		/// Connect. EndConnect throws if the connect failed; the exception is only logged, which
		/// leaves m_bConnected false.
		/// </summary>
		private void ConnectCallback(IAsyncResult ar)
		{
			try
			{
				// Retrieve the socket from the state object			
				CSocket oClient = (CSocket) ar.AsyncState;

				// Complete the connection
				oClient.EndConnect(ar);
				// Reached only when EndConnect returned without throwing, so the flag means the
				// connection is really established.
				m_bConnected = true;
				
				weltedex.debug.DebugView.Debug.println("Socket connected to " + oClient.Client.RemoteEndPoint.ToString());
			}
			catch(Exception e)
			{
				weltedex.debug.DebugView.Debug.println("CSocket.ConnectCallback: " + e.Message);
			}
		}	
		
		/// <summary>
		/// Write-only, in units of 1 ms sleep iterations. Set it before calling Connect. Zero or a
		/// negative value skips the loop, so Connect throws unless the callback has already set the
		/// flag.
		/// </summary>
		public int ConnectTimeout{
			set{m_nConnectTimeout = value;}
		}
	}                                                                                                               
	#endregion Socket class
	
	#region Conference list class
	/// <summary>
	/// One conference row. The constructor fills the summary fields; FloorToFullScreen, LayoutMode,
	/// ArrangeMode, VideoLayout and CallId are only set through their properties and stay 0 or null
	/// until then.
	/// </summary>
	public class CConfList
	{
		public String	sConfName;
		public String	sConfId;
		public int		nConfState;
		public String	sStartTime;
		/// <summary>
		/// Exposed read-only through Duration; only the constructor writes it.
		/// </summary>
		private String	m_sDuration;
		public int		nConfKind;
		public int		nConfType;
		public int		nNumOfMember;
		public string	sConfNumber;
		/// <summary>
		/// Raw flag value; IsSecret maps it to a bool.
		/// </summary>
		private	int		m_nIsSecret;
		private int		m_nFloorToFullScreen;
		private int		m_nLayoutMode;
		private int		m_nArrangeMode;
		private string	m_sVideoLayout;
		private int		m_nCallId = 0;
		
		
		/// <summary>
		/// The parameter order differs from the field order (nConfKind comes before sStartTime), so
		/// callers must match this signature and not the field list.
		/// </summary>
		public CConfList( String sConfName, String sConfId,int nConfState, int nConfKind,
			String sStartTime,  String sDuration, int nConfType, int nNumOfMember, int nIsSecret,
			string sConfNumber)
		{
			this.sConfName = sConfName;
			this.sConfId = sConfId;
			this.nConfState = nConfState;
			this.nConfKind = nConfKind;
			this.sStartTime = sStartTime;
			this.nConfType = nConfType;
			this.nNumOfMember = nNumOfMember;
			this.sConfNumber = sConfNumber;
			this.m_sDuration = sDuration;
			this.m_nIsSecret = nIsSecret;
		}
		
		public String Duration
		{
			get { return m_sDuration; }
		}
		
		/// <summary>
		/// Only the value 2 counts as secret; 0, 1 or any other value gives false.
		/// </summary>
		public bool IsSecret
		{
			get { 
				if(m_nIsSecret == 2)
					return true;
				else
					return false;
			}
		}
		
		public int FloorToFullScreen
		{
			get
			{
				return m_nFloorToFullScreen;
			}
			set
			{
				m_nFloorToFullScreen = value;
			}
		}
		
		public int LayoutMode
		{
			get
			{
				return m_nLayoutMode;
			}
			set
			{
				m_nLayoutMode = value;
			}
		}
		
		public int ArrangeMode
		{
			get
			{
				return m_nArrangeMode;
			}
			set
			{
				m_nArrangeMode = value;
			}
			
		}
		
		public string VideoLayout
		{
			get
			{
				return m_sVideoLayout;
			}
			set
			{
				m_sVideoLayout = value;
			}			
		}
		
		public int CallId
		{
			get
			{
				return m_nCallId;
			}
			set
			{
				m_nCallId = value;
			}
		}
	}
	#endregion Conference list class
	
	#region Active call class
	/// <summary>
	/// One active call. The fields start as empty strings, but the constructor overwrites each of
	/// them, so a null argument stays null.
	/// </summary>
	public class CActiveCall
	{
		private	int			m_nCallId = 0;
		private string		m_sCallingPartyNumber = "";
		private string		m_sCallingPartyName = "";
		private string		m_sCalledPartyNumber = "";
		private string		m_sCalledPartyName = "";
		private string		m_sEstablishedTime = "";
		private string		m_sDuration = "";


		/// <summary>
		/// Each argument goes to the field of the same meaning; calling-party values come before
		/// called-party values in the parameter list.
		/// </summary>
		public CActiveCall( int nCallId, string sCallingPartyNumber, string sCallingPartyName,
									string sCalledPartyNumber, string sCalledPartyName,
									string sEstablishdTime, string sDuration)
		{
			m_nCallId = nCallId;
			m_sCalledPartyName = sCalledPartyName;
			m_sCalledPartyNumber = sCalledPartyNumber;
			m_sCallingPartyName  = sCallingPartyName;
			m_sCallingPartyNumber = sCallingPartyNumber;
			m_sDuration = sDuration;
			m_sEstablishedTime = sEstablishdTime;
		}
		
		public	int CallId
		{
			get
			{
				return m_nCallId;
			}
			set
			{
				m_nCallId = value;
			}
		}
		
		public string	CallingPartyNumber
		{
			get
			{
				return m_sCallingPartyNumber;
			}
			set
			{
				m_sCallingPartyNumber = value;
			}			
		}
		
		public string	CallingPartyName
		{
			get
			{
				return m_sCallingPartyName;
			}
			set
			{
				m_sCallingPartyName = value;
			}			
		}
		
		public string	CalledPartyNumber
		{
			get
			{
				return m_sCalledPartyNumber;
			}
			set
			{
				m_sCalledPartyNumber = value;
			}			
		}
		
		public string	CalledPartyName
		{
			get
			{
				return m_sCalledPartyName;
			}
			set
			{
				m_sCalledPartyName = value;
			}			
				
		}
		
		public string	EstablishedTime
		{
			get
			{
				return m_sEstablishedTime;
			}
			set
			{
				m_sEstablishedTime = value;
			}			
				
		}
		
		public string	Duration
		{
			get
			{
				return m_sDuration;
			}
			set{m_sDuration = value;}			
				
		}		
	}
	
	#endregion Active call class

	#region Response result class
	/// <summary>
	/// Parses a command reply body. Markers are cleaned up, the text is split into lines, and each
	/// non-empty line is split on ';'. Every such line goes into BodyMultiValue, and the first one
	/// also becomes BodyValues and decides ResultCode and ReasonString.
	/// </summary>
	public class CliResult
	{
		/// <summary>
		/// Stays null when the body has no non-empty line, so callers must check for null before
		/// indexing BodyValues.
		/// </summary>
		private string 	[]m_sBodyValues;
		private string	m_sResult = "";

		//result object
		public const int	SUCCESS = 1;
		public const int	FAIL = 2;
		
		/// <summary>
		/// Starts as SUCCESS, so an empty body, a body of blank lines, or a parse that throws
		/// before the first line all report SUCCESS.
		/// </summary>
		private int m_nResultCode = SUCCESS;
		private string	m_sReasonString = "";
		private ArrayList	m_oBodyMultiValues = new ArrayList();

		
		/// <summary>
		/// Example: body "2;bad number\r\n" becomes lines "2;bad number" and "", the empty one is
		/// skipped, and the first gives ["2","bad number"], so the result is FAIL with reason "bad
		/// number". Body "1&lt;SP&gt;abc\r\nx;y" gives ["1","abc"] and ["x","y"], SUCCESS, and two
		/// entries in BodyMultiValue.
		/// </summary>
		public CliResult(string sBodyResult)
		{
			m_sResult = sBodyResult;
			
			try 
			{
				string []oTokens;
				int i;
				
				//if http response return -> <CR>, <option> is detected
				string sResult = sBodyResult.Replace("<option>", "").Replace("<SP>", ";");
				// Removing CR first lets both CRLF and bare LF line endings split cleanly on '\n'.
				string sParsing = sResult.Replace("\r", "");
				oTokens = sParsing.Split('\n');
				
				
				for(i = 0; i < oTokens.Length; i ++)
				{
					// Blank lines, including the empty piece after a trailing newline, are
					// skipped, so they never become the first line or an entry. A line holding
					// only spaces is not blank here and is kept.
					if(oTokens[i].CompareTo("") == 0)					
						continue;	
					
					string []oOneLine = oTokens[i].Split(';');
					m_oBodyMultiValues.Add(oOneLine);
		
					// True only for the first non-empty line, so later lines never change the
					// result code or reason.
					if(m_oBodyMultiValues.Count == 1)
					{
						m_sBodyValues = oOneLine;
						
						// String.Split always returns at least one element, so this holds for
						// every line that reaches it.
						if(oOneLine.Length > 0)
						{	
							// A first field of "" (a line such as ";data") or "1" means success.
							if(oOneLine[0].CompareTo( "" ) == 0 ||
								oOneLine[0].CompareTo( "1" ) == 0)
							{
								m_nResultCode = SUCCESS;
							}
							else if(oOneLine[0].CompareTo( "2" ) == 0)
							{
								m_nResultCode = CliResult.FAIL;
								// A bare "2" with no second field gives FAIL with an empty reason.
								if(oOneLine.Length > 1)
								{
									m_sReasonString = oOneLine[1];
								}
							}
							else
							{
								// Any other first field, such as "0" or "OK", counts as failure,
								// and the reason is the whole raw body as received, before any
								// replacements.
								m_nResultCode = FAIL;
								m_sReasonString = m_sResult;
							}
						}
						
					}
				} // End of for
			}
			catch(Exception e)
			{
				// The exception is traced and swallowed, so the constructor never throws. A null
				// body makes the first Replace throw, which leaves ResultCode SUCCESS, BodyValues
				// null and ToString returning null.
				System.Diagnostics.Trace.WriteLine(e.ToString());
			}
		}

		public int	ResultCode
		{
			get {return m_nResultCode;}
		}		
		
		public string ReasonString
		{
			get {return m_sReasonString;}
		}

		
		public string [] BodyValues
		{
			get {return m_sBodyValues;}
		}
		
		/// <summary>
		/// An ArrayList of string arrays, one per non-empty line in body order; element 0 is the
		/// same array as BodyValues.
		/// </summary>
		public ArrayList BodyMultiValue
		{
			get {return m_oBodyMultiValues;}
		}		

		/// <summary>
		/// Returns the body exactly as passed in, without the marker replacements used for parsing.
		/// </summary>
		public override string ToString()
		{
			return m_sResult;
		}		
	}
	#endregion Response result class
	
	#region User class
	/// <summary>
	/// One participant row. The constructor sets identity and state; media type, user class,
	/// display name, mutes and floor are set later through properties. CurrentPosition starts at
	/// -1, not the int default 0, and Mic and Speaker start at 0.
	/// </summary>
	public class CUserList
	{
		private int		m_nMediaT;
		public String	sUserId;
		public String	sUserName;
		public String	sAddressId;
		public String	sAddress;
		public int		nUserState;
		public String	sUserIp;
		public int		nIsChair;
		private int		m_nUserClass;
		private string	m_sDisplayName;
		private int		m_nAudioMute;		
		private int		m_nVideoMute;		
		private int		m_nFloor;
		
		private int		m_nCurrentPos = -1;
		private int		m_nMic = 0;
		private int		m_nSpeaker = 0;
		
		
		public CUserList( String sUserId, String sUserName,String sAddressId,
		String sAddress,int nUserState,String sUserIp, int nIsChair)
		{
			this.sUserId = sUserId;
			this.sUserName = sUserName;
			this.sAddressId = sAddressId;
			this.sAddress = sAddress;
			this.nUserState = nUserState;
			this.sUserIp = sUserIp;
			this.nIsChair = nIsChair;
		}
		
		public int MediaType
		{
			get { return m_nMediaT; }
			set { m_nMediaT = value; }
		}
		
		public int UserClass
		{
			get { return m_nUserClass; }
			set { m_nUserClass = value; }
		}
		
		public string DisplayName
		{
			get { return m_sDisplayName; }
			set { m_sDisplayName = value; }
		}

		public int AudioMute
		{
			get { return m_nAudioMute; }
			set { m_nAudioMute = value; }
		}
		public int VideoMute
		{
			get { return m_nVideoMute; }
			set { m_nVideoMute = value; }
		}
		
		public int CurrentPosition
		{
			get { return m_nCurrentPos; }
			set { m_nCurrentPos = value; }
		}
		
		public int Floor
		{
			get { return m_nFloor; }
			set { m_nFloor = value; }
		}
		
		public int Mic
		{
			get { return m_nMic; }
			set { m_nMic = value; }
		}
		
		public int Speaker
		{
			get { return m_nSpeaker; }
			set{ m_nSpeaker = value;}
		}
	}
	#endregion User class
	
	#region *** Smt Message Constant ***
	
	/// <summary>
	/// Shared codes and request text: conference state, kind and type codes, user states, command
	/// type ids, request fragments, and command path strings. The static helpers build
	/// parameterized paths by plain concatenation.
	/// </summary>
	public class CMessageConstant
	{
		// userList
		// State of conference
		public const int STATE_RESERVED 	= 1;
		public const int STATE_RUNNING 		= 2;
		public const int STATE_NOT_RUNNING 	= 3;
		
		//Kind of conference
		public const int KIND_AD_HOC 	= 1;
		public const int KIND_DIAL_OUT 	= 2;
		public const int KIND_SCHEDULED = 3;
		public const int KIND_MEET_ME 	 = 4;
		
		//Type of conference
		public const int TYPE_AUDIO = 1;
		public const int TYPE_AUDIO_VIDEO = 2;
		
		//User state
		public const int USER_STATE_CONNECTING 	= 1;
		public const int USER_STATE_INVITING 	= 2;
		
		/// <summary>
		/// In milliseconds, per the trailing comment.
		/// </summary>
		public const int SAMPLING_RATE			= 3000;	// 3sec
		
		/// <summary>
		/// The status line of a successful HTTP/1.1 response.
		/// </summary>
		public const string HTTP_OK				= "HTTP/1.1 200 OK";
				
		public const string ESC 						= "%5c";
		/// <summary>
		/// CMD_TRAIL ends a path with "/CR", the protocol version and an empty line, which closes
		/// the HTTP header section. CMD_CR ends only the request line, so header lines such as
		/// Authorization can follow, and the request still needs its own closing empty line.
		/// </summary>
		public const string CMD_TRAIL					= "/CR HTTP/1.1\r\n\r\n";
		public const string CMD_CR						= "/CR HTTP/1.1\r\n";
		/// <summary>
		/// In the Basic scheme this prefix is followed by base64 text, which base64Encode produces.
		/// </summary>
		public const string CMD_AUTHORIZATION			= "Authorization: Basic ";
		/// <summary>
		/// Command kind ids 1 through 9; each value is distinct.
		/// </summary>
		public const int CMD_TYPE_CONF_LIST				= 1;
		public const int CMD_TYPE_CONF_START			= 2;
		public const int CMD_TYPE_CONF_STOP				= 3;
		public const int CMD_TYPE_CONF_USER_INFO		= 4;
		public const int CMD_TYPE_CONF_PARTY_ADD		= 5;
		public const int CMD_TYPE_CONF_PARTY_REMOVE		= 6;
		public const int CMD_TYPE_CONF_SET_CHAIR		= 7;
		public const int CMD_TYPE_ACTIVE_CALL_LIST		= 8;
		public const int CMD_TYPE_ACTIVE_CALL_DROP		= 9;
		
		public const int PRAM_NOTIFY_PORT				= 8855;
		public const string PRAM_NOTIFY_STRING			= "PleaseWait";

		/// <summary>
		/// Held as strings, so status replies are compared as text, not as numbers.
		/// </summary>
		public const string LDAP_STATUS_STOP			= "0";
		public const string LDAP_STATUS_RUN				= "1";
		/// <summary>
		/// In milliseconds: 120000 ms is the 120 seconds noted beside it.
		/// </summary>
		public const int	LDAP_STATUS_WAIT_TIME		= 120000; //120 seconds

		/// <summary>
		/// Percent-encoded forms of the characters the names give, for use inside a URL path.
		/// </summary>
		public const string EX_CODE_NUMBER_SIGN			= "%23";
		public const string EX_CODE_ASTERISK			= "%2A";

		/// <summary>
		/// Appends the id as given. For example, "12" gives "/exec/show/conference/session/12",
		/// which is CMD_CONF_USER_INFO plus "/12".
		/// </summary>
		public static string getCmdConfUserInfo(string sConfId)
		{
			return "/exec/show/conference/session/" + sConfId;
		}

		//Start conference
		public static string getCmdConfStart(string sNumber)
		{
			return "/configure/call-manager/conference/start/" + sNumber;
		}

		//Stop conference
		public static string getCmdConfStop(string sNumber)
		{
			return "/configure/call-manager/conference/stop/" + sNumber;
		}

		// Add a party
		public static string getCmdUserAdd(string sConfNumber, string sPartyNumber)
		{
			// Two segments are appended in order, conference first, then party. For example,
			// ("100","2001") gives ".../conference/addparty/100/2001".
			return "/configure/call-manager/conference/addparty/" + sConfNumber + "/" + sPartyNumber;
		}

		//Remove a party
		public static string getCmdUserRemove(string sConfNumber, string sPartyNumber)
		{
			return "/configure/call-manager/conference/removeparty/" + sConfNumber + "/" + sPartyNumber;
		}

		//Set a conference chair
		public static string getCmdSetConfChair(string sConfNumber, string sPartyNumber)
		{
			return "/configure/call-manager/conference/setchair/" + sConfNumber + "/" + sPartyNumber;
		}		
		
		/// <summary>
		/// Fixed command paths follow. Those starting "/exec/show" read state, and those starting
		/// "/configure" change it, with "/configure/no/..." forms undoing the matching setting.
		/// </summary>
		public const string CMD_REBUILD 				= "/exec/enable/ldap/tools/slapindex";
		public const string CMD_CHECK_REBUILD 			= "/exec/show/ldap/tools/slapindex";
		public const string CMD_REBOOT 					= "/configure/reboot";
		public const string CMD_CONF_WRITE				= "/configure/write/";
		public const string CMD_CLOCK					= "/configure/clock/time/";
		public const string CMD_RMDIR					= "/configure/rm-rf/";
	
		public const string CMD_SHOW_RUNNING_CONFIG 	= "/exec/show/run";
		public const string CMD_SHOW_SYSTEM_TYPE 		= "/exec/show/system/system-type";
		public const string CMD_SHOW_DEVICE_TYPE 		= "/exec/show/system/device-type";
		public const string CMD_SHOW_APOS_INFO			= "/exec/show/system/apos-info";
		public const string CMD_SHOW_CM_LICENSE			= "/exec/show/call-manager/license/http";
		public const string CMD_SHOW_USB_ATA 			= "/exec/show/usb/ata";
		public const string CMD_SHOW_UTIL_CURRENT_CPU_MEM 	= "/exec/show/utilize/current/cpu-memory";
		public const string CMD_SHOW_CM_CALL_COUNT		= "/exec/show/call-manager/call/count/http";
		public const string CMD_SHOW_CM_MEDIA_SERVER_COUNT 	= "/exec/show/call-manager/media-service/server/count/http";
														
		public const string CMD_ACTIVE_CALL_LIST 		= "/exec/show/call-manager/call/http";
		public const string CMD_ACTIVE_CALL_DROP 		= "/configure/call-manager/call/drop";
															
		public const string CMD_CONF_LIST 				= "/exec/show/conference/session/summary";
		public const string CMD_CONF_USER_INFO 			= "/exec/show/conference/session";
		public const string CMD_CONF_START_SNAPSHOT 	= "/configure/conference/snapshot/start";
		public const string CMD_CONF_STOP_SNAPSHOT 		= "/configure/conference/snapshot/stop";
		public const string CMD_CONF_START 				= "/configure/call-manager/conference/start";
		public const string CMD_CONF_STOP 				= "/configure/call-manager/conference/stop";
		public const string CMD_CONF_ADD_PARTY 			= "/configure/call-manager/conference/addparty";
		public const string CMD_CONF_REMOVE_PARTY 		= "/configure/call-manager/conference/removeparty";
		public const string CMD_CONF_SET_CHAIR 			= "/configure/call-manager/conference/setchair";
		public const string CMD_CONF_LAYOUT_SYMM		= "/configure/call-manager/conference/layout/auto-symmetric";
		public const string CMD_CONF_LAYOUT_ASYMM		= "/configure/call-manager/conference/layout/auto-asymmetric";
		public const string CMD_CONF_LAYOUT_MANUAL		= "/configure/call-manager/conference/layout/manual";
		public const string CMD_CONF_FLOORFULL_ON		= "/configure/call-manager/conference/floor-full/enable";
		public const string CMD_CONF_FLOORFULL_OFF		= "/configure/call-manager/conference/floor-full/disable";
																	
		public const string CMD_CONF_ARRANGE_DYNAMIC	= "/configure/call-manager/conference/arrange/dynamic";
		public const string CMD_CONF_ARRANGE_FIXED		= "/configure/call-manager/conference/arrange/fixed";
		public const string CMD_CONF_ARRANGE_FIXED_CR	= "/configure/call-manager/conference/arrange/fixed-center-reserved";
																
		// User class
		public const string CMD_CONF_USERCLASS_CHAIR		= "/configure/call-manager/conference/party/userclass/chair";
		public const string CMD_CONF_USERCLASS_OPERATOR		= "/configure/call-manager/conference/party/userclass/operator";
		public const string CMD_CONF_USERCLASS_OPERATORINV	= "/configure/call-manager/conference/party/userclass/inv-operator";
		public const string CMD_CONF_USERCLASS_PARTY		= "/configure/call-manager/conference/party/userclass/participant";
		public const string CMD_CONF_USERCLASS_AUDIENCE		= "/configure/call-manager/conference/party/userclass/audience";
																	
		public const string CMD_CONF_ASSIGN_FLOOR		= "/configure/call-manager/conference/party/assign-floor";
		public const string CMD_CONF_RELEASE_FLOOR		= "/configure/call-manager/conference/party/release-floor";
																	
		public const string CMD_CONF_MUTE_AUDIO			= "/configure/call-manager/conference/party/mute/audio";
		public const string CMD_CONF_UNMUTE_AUDIO		= "/configure/call-manager/conference/party/unmute/audio";
		public const string CMD_CONF_MUTE_VIDEO			= "/configure/call-manager/conference/party/mute/video";
		public const string CMD_CONF_UNMUTE_VIDEO		= "/configure/call-manager/conference/party/unmute/video";
		public const string CMD_CONF_LAYOUT_POS_MOVE	= "/configure/call-manager/conference/party/move";
		public const string CMD_CONF_VOLUME_MIC			= "/configure/call-manager/conference/party/volume/mic";
		public const string CMD_CONF_VOLUME_SPEAKER		= "/configure/call-manager/conference/party/volume/speaker";

		// LDAP configuration
		public const string CMD_CONF_SUFFIX				= "/configure/ldap//suffix/";
		public const string CMD_CONF_ROOTDN				= "/configure/ldap//rootdn/";
		public const string CMD_CONF_ROOTPW				= "/configure/ldap//rootpw/";
		public const string CMD_CONF_REPLOGFILE			= "/configure/ldap//replogfile/%5c/hd%5c/ldap%5c/slapd.replog";
		public const string CMD_CONF_NO_REPLOGFILE		= "/configure/ldap//no/replogfile/";
		public const string CMD_CONF_REPLICA_URI		= "/configure/ldap//replica/";
		public const string CMD_CONF_SLAPD_STAT			= "/configure/ldap//slapd-stat";
		public const string CMD_CONF_SLURPD_STAT		= "/configure/ldap//slurpd-stat";
		public const string CMD_CONF_NOTIFICATION		= "/configure/ldap//notification/5389/";
		public const string CMD_CONF_NO_NOTIFICATION	= "/configure/ldap//no/notification/";
		public const string CMD_CONF_LDBM_CACHE			= "/configure/ldap//ldbm/cache/";
		public const string CMD_CONF_NO_LDBM_CACHE		= "/configure/ldap//no/ldbm/cache/";
		/// <summary>
		/// These four are fragments with no leading command root, not complete command paths.
		/// </summary>
		public const string CMD_CONF_URI				= "//uri/";
		public const string CMD_CONF_REPLICA_BINDDN		= "//binddn/";
		public const string CMD_CONF_REPLICA_BINDMETHOD	= "//bindmethod/simple/";
		public const string CMD_CONF_REPLICA_CREDENTIAL	= "//credentials/";
		public const string CMD_CONF_UPDATEDN			= "/configure/ldap//updatedn/";
		public const string CMD_CONF_NO_UPDATEDN		= "/configure/ldap//no/updatedn/";
		public const string CMD_CONF_UPDATEREF			= "/configure/ldap//updateref/";
		public const string CMD_CONF_NO_UPDATEREF		= "/configure/ldap//no/updateref/";
		public const string CMD_CONF_SLAPD				= "/configure/ldap//slapd/";
		public const string CMD_CONF_SLURPD				= "/configure/ldap//slurpd/";
		public const string CMD_CONF_NO_SLAPD			= "/configure/ldap//no/slapd/";
		public const string CMD_CONF_NO_SLURPD			= "/configure/ldap//no/slurpd/";
		public const string CMD_CONF_NO_REPLICA_URI		= "/configure/ldap//no/replica/";
		public const string CMD_CONF_NO_REPLICA			= "/configure/ldap//no/replica";
		public const string CMD_CONF_EXPORT				= "/configure/ldap//export/";
		public const string CMD_CONF_IMPORT				= "/configure/ldap//import/";
																					
		public const string CMD_GLOBAL_SET				= "/configure/call-manager/ldap/global/";
		public const string CMD_GLOBAL_DATA_SYNC		= "/configure/call-manager/ldap/sync/";
																												
		//SSCP  message for peer notification
		public const string CMD_SSCP_NOTIFY_RESET_ADDRESS	= "/configure/call-manager/sscp/notify/reset/";
		public const string CMD_SSCP_NOTIFY_DIALTONE		= "/configure/call-manager/sscp/notify/dialtone/";
		public const string CMD_SSCP_NOTIFY_RELOAD			= "/configure/call-manager/media-service/reload/";
								
		public const string CMD_NOTIFY_UPDATE_GATEKEEPER	= "/configure/call-manager/gatekeeper/update/";
		public const string CMD_NOTIFY_REMOVE_GATEKEEPER	= "/configure/call-manager/gatekeeper/remove/";
																					
		/// <summary>
		/// Same text values as CliResult's SUCCESS and FAIL codes, held as strings.
		/// </summary>
		public const string CMD_RES_NOTIFY_SUCCESS		= "1";
		public const string CMD_RES_NOTIFY_FAILED		= "2";
		
		public const string CMD_CM_PREFERENCE_UPDATE			= "/configure/call-manager/preference/update/";
		public const string CMD_CM_DEVICEPOOL_UPDATE_PHONE		= "/configure/call-manager/device-pool/update/phone/";
		public const string CMD_CM_DEVICEPOOL_UPDATE_PREFERENCE	= "/configure/call-manager/device-pool/update/preference/";
		public const string CMD_CM_CONFIG_UPDATE				= "/configure/call-manager/notify/config/update/";
		public const string CMD_CM_DEVICEPROFILE_UPDATE			= "/configure/call-manager/notify/device-template/update/";
		public const string CMD_CM_DEVICEPROFILE_DELETE			= "/configure/call-manager/notify/device-template/delete/";
		public const string CMD_CM_DEVICE_UPDATE				= "/configure/call-manager/notify/device/update/";
																	
		/// <summary>
		/// Activation is the "no" form of the shutdown path that CMD_CM_INACTIVATE sends.
		/// </summary>
		public const string CMD_CM_ACTIVATE						= "/configure/no/call-manager/shutdown";
		public const string CMD_CM_INACTIVATE					= "/configure/call-manager/shutdown";
		public const string CMD_CM_STATUS_CHECK					= "/exec/show/call-manager/status";
		
		public const string CMD_CM_DOMAIN_UPDATE_CLUSTER		= "/configure/call-manager/domain/update/cluster";
		public const string CMD_CM_DOMAIN_UPDATE_ROUTE			= "/configure/call-manager/domain/update/route";
		public const string CMD_CM_MCU_UPDATE					= "/configure/call-manager/server/mcu/update";
		public const string CMD_CM_MCU_REMOVE					= "/configure/call-manager/server/mcu/remove";

		public const string CMD_CM_CONF_SCHEDULE_UPDATE			= "/configure/call-manager/conference/schedule/update/";
		public const string CMD_CM_CONF_SCHEDULE_REMOVE			= "/configure/call-manager/conference/schedule/remove/";
		
		public const string CMD_MM_TO_FLASH_SYNC				= "/configure/ldap//sync";
		public const string CMD_FLASH_STATUS_SYNC				= "/exec/show/apfs/status/sync";
		public const string CMD_CM_DOMAIN_REG_SYNC				= "/configure/call-manager/domain/update/regstate";
		public const string CMD_CM_LDAP_ENABLE					= "/configure/call-manager/ldap/enable";
		public const string CMD_CM_LDAP_DISABLE					= "/configure/call-manager/ldap/disable";
		
		// Logging
		public const string CMD_LOGGING_EVENT					= "/configure/logging/event/";
		public const string CMD_LOGGING_HOST					= "/configure/logging/host/server/ip/";
		public const string CMD_LOGGING_REMOVE_HOST				= "/configure/no/logging/host/server/ip/";
		public const string CMD_LOGGING_IPv6_HOST				= "/configure/logging/host/server/ipv6/";
		public const string CMD_LOGGING_REMOVE_IPv6_HOST		= "/configure/no/logging/host/server/ipv6/";
		public const string CMD_LOGGING_ON						= "/configure/logging/on";
		public const string CMD_LOGGING_OFF						= "/configure/no/logging/on";
		
		public const string CMD_CM_LOGGER_ENABLE				= "/configure/call-manager/logger/enable";
		public const string CMD_CM_LOGGER_DISABLE				= "/configure/call-manager/logger/disable";
		public const string CMD_CM_LOGGER_LEVEL					= "/configure/call-manager/logger/level/";
		public const string CMD_CM_LOGGER_CATEGORY				= "/configure/call-manager/logger/category/";
		public const string CMD_CM_LOGGER_REMOVE_CATEGORY		= "/configure/no/call-manager/logger/category/all";
		
		/// <summary>
		/// The trailing slash means an argument is expected to be appended, as with the other paths
		/// ending in '/'.
		/// </summary>
		public const string CMD_CM_SESSION_STATUS				= "/exec/show/call-manager/domain/sessiones/http/";

		//Presence
		public const string CMD_PRES_SPEED_BUTTON_UPDATE		= "/configure/presence//speed-button/update/";
		public const string CMD_PRES_SPEED_BUTTON_DELETE		= "/configure/presence//speed-button/delete/";
		public const string CMD_PRES_ADDRESS_BOOK_UPDATE		= "/configure/presence//address-book/update/";
		public const string CMD_PRES_GROUP_UPDATE				= "/configure/presence//presencegroup/update/";
		public const string CMD_PRES_GROUP_DELETE				= "/configure/presence//presencegroup/delete/";
		public const string CMD_SHOW_PS_MESSENGER_COUNT			= "/exec/show/presence-server/all-session/messenger/count";
		public const string CMD_SHOW_PS_ADDRCLIENT_COUNT		= "/exec/show/presence-server/all-session/address-client/count";
		public const string CMD_SHOW_PS_SESS_MES				= "/exec/show/presence-server/all-session/messenger/";
		public const string CMD_SHOW_PS_SESS_PH					= "/exec/show/presence-server/all-session/address-client/";
		public const string CMD_PRES_ADDRESSBOOK_MANUAL_UPDATE	= "/configure/presence//messenger/address-book/update/";
		public const string CMD_PRES_SPEEDBUTTON_MANUAL_UPDATE	= "/configure/presence//addressclient/speed-button/update/";
		public const string CMD_PRES_MESSENGER_SUMMARY			= "/exec/show/presence-server/presencegroup/messenger/summary/http";
		public const string CMD_PRES_ADDRESS_CLIENT_SUMMARY		= "/exec/show/presence-server/presencegroup/address-client/summary/http";
		public const string CMD_PRES_MESSENGER_DETAIL			= "/exec/show/presence-server/presencegroup/messenger/";
		public const string CMD_PRES_ADDRESS_CLIENT_DETAIL		= "/exec/show/presence-server/presencegroup/address-client/";

		//Media server cluster
		public const string CMD_CM_MD_ADDRESS_POOL_ADD			= "/configure/call-manager/domain/address-pool/update/";
		public const string CMD_CM_MD_ADDRESS_POOL_DELETE		= "/configure/call-manager/domain/address-pool/remove/";
		public const string CMD_CM_MD_CLUSTER_ADD				= "/configure/call-manager/server/mediaserver-cluster/update/";
		public const string CMD_CM_MD_CLUSTER_DELETE			= "/configure/call-manager/server/mediaserver-cluster/remove/";
		public const string CMD_CM_MD_SERVER_ADD				= "/configure/call-manager/server/mediaserver/update/";
		public const string CMD_CM_MD_SERVER_DELETE				= "/configure/call-manager/server/mediaserver/remove/";
		
		//UMS Cluster
		public const string CMD_CM_UMS_CLUSTER_ADD				= "/configure/call-manager/server/ums-cluster/update/";
		public const string CMD_CM_UMS_CLUSTER_DELETE			= "/configure/call-manager/server/ums-cluster/remove/";
		public const string CMD_CM_UMS_SERVER_ADD				= "/configure/call-manager/server/ums/update/";
		public const string CMD_CM_UMS_SERVER_DELETE			= "/configure/call-manager/server/ums/remove/";
						
		// Physical Port Status
		public const string CMD_SHOW_VOICE_PORT_INFO			= "/exec/show/web/voice/port";
		public const string CMD_SHOW_VOICE_VOIP_INFO			= "/exec/show/web/voice/voip";
		public const string CMD_SHOW_VOICE_SERVICE_INFO			= "/exec/show/web/voice/service";
		
		public const string CMD_SHOW_FTP_INFO					= "/exec/show/application/service/ftp";
		public const string CMD_SHOW_LDAP_INFO					= "/exec/show/application/service/ldap";
		public const string CMD_CONFIG_FTP						= "/configure/ftp server";
		// /configure/ldap//slapd <enable|disable>
		public const string CMD_CONFIG_LDAP						= "/configure/ldap//slapd";

		public const string CMD_SHOW_HOSTNAME					= "/exec/show/hostname";
		public const string CMD_SHOW_ETHERNET_NAME				= "/exec/show/in/ethernet-name";
		// /exec/show/in <eth0|eth1>
		public const string CMD_SHOW_MAC_ADDRESS				= "/exec/show/in";
		public const string CMD_SHOW_HDD_INFO					= "/exec/show/web/hard-disk-info";
		
		/// <summary>
		/// Returns CMD_MM_TO_FLASH_SYNC unchanged, with no argument appended.
		/// </summary>
		public static string getCmdSync()
		{
			return CMD_MM_TO_FLASH_SYNC;
		}
		
		/// <summary>
		/// Encodes the UTF-8 bytes of the text as base64; for example, "ab" becomes "YWI=". A null
		/// argument throws, and the error is rethrown as a plain Exception whose message is "Error
		/// in base64Encode" followed directly by the inner message, with no separator.
		/// </summary>
		public static string base64Encode(string data)
		{
			try
			{
				byte[] encData_byte = new byte[data.Length];
				encData_byte = System.Text.Encoding.UTF8.GetBytes(data);
				string encodedData = System.Convert.ToBase64String(encData_byte);
				return encodedData;
			}
			catch(System.Exception ex)
			{
				throw new System.Exception("Error in base64Encode" + ex.Message);
			}
		}
		
		public static string GetLocalHost()
		{
			try
			{
				IPHostEntry ipHostEntry=Dns.GetHostByName(Dns.GetHostName());
      
				for(int i=0; i<ipHostEntry.AddressList.Length;i++)
				{
					// IPv6 entries are skipped, so on a host with only IPv6 addresses the fallback
					// is returned.
					if(ipHostEntry.AddressList[i].AddressFamily==AddressFamily.InterNetwork)
					{
						return ipHostEntry.AddressList[i].ToString();
					}
				}
				return "127.0.0.1";
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.Message);
				return "127.0.0.1";
			}
		}
	}
	
	#endregion *** Smt Message Constant ***
}
