/*
 * Builds the request paths, the request-line endings and the Basic authorization value used to
 * send CLI commands to a device over HTTP, and parses the replies those commands return.
 * CMessageConstant holds fixed paths and small builders that append conference and party numbers
 * to a path. CliResult turns a reply body into lines of semicolon-separated fields and takes its
 * result code from the first non-empty line. CUserList is a mutable record of one conference
 * participant. The three classes share no state apart from the DEBUG_HTTP switch, which lives in
 * DebugView.
 */
using System;
using System.Collections;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace http
{
	/// <summary>
	/// a class for CLI.
	/// </summary>
	public class CMessageConstant
	{
		// state type constant for conference
		public const int STATE_RESERVED = 1;
		public const int STATE_RUNNING = 2;
		public const int STATE_NOT_RUNNING = 3;

		// conference type constant 
		public const int KIND_AD_HOC = 1;
		public const int KIND_DIAL_OUT = 2;
		public const int KIND_SCHEDULED = 3;
		public const int KIND_MEET_ME = 4;

		public const int TYPE_AUDIO = 1;
		public const int TYPE_AUDIO_VIDEO = 2;
		
		public const int USER_STATE_CONNECTING = 1;
		public const int USER_STATE_INVITING = 2;

		public const int SAMPLING_RATE = 3000;

		// reply layouts that CSocketMgr.prvProcessData parses
		public const int HTTPCLI_CONF_LIST = 1;
		public const int HTTPCLI_USER_LIST = 2;
		public const int HTTPCLI_ACTIVE_CALL_LIST = 3;
		public const int HTTPCLI_CONF_MANAGE = 4;
		public const int HTTPCLI_CONF_STOP = 5;
		public const int HTTPCLI_ADD_PARTY = 6;
		public const int HTTPCLI_REMOVE_PARTY = 7;
		public const int HTTPCLI_CHANGE_CHAIR = 8;

		// debug switches of the console's debug window; CSocketMgr logs under DebugView.DEBUG_HTTP
		public static bool DEBUG_HTTP { get { return weltedex.debug.DebugView.DEBUG_HTTP; } set { weltedex.debug.DebugView.DEBUG_HTTP = value; } }
		/// <summary>
		/// Unlike DEBUG_HTTP just above, which stores nothing itself and reads and writes
		/// DebugView.DEBUG_HTTP so that a change made through either name is seen by both, this
		/// switch is a plain static field of this class and starts out on.
		/// </summary>
		public static bool DEBUG_HTTP_EXCEPTION = true;

		/// <summary>
		/// This is the full status line an HTTP/1.1 server sends on success, so it can be matched
		/// against the first line of a reply as a whole string.
		/// </summary>
		public const string HTTP_OK = "HTTP/1.1 200 OK";
		public const string ESC = "%5c";
		/// <summary>
		/// Appended after a command path, CMD_TRAIL ends the request line and adds the blank line
		/// that closes the headers, so the request is complete. CMD_CR ends only the request line,
		/// which leaves room for headers such as the Authorization line below, and the caller must
		/// then add the closing blank line.
		/// </summary>
		public const string CMD_TRAIL = "/CR HTTP/1.1\r\n\r\n";
		public const string CMD_CR = "/CR HTTP/1.1\r\n";
		/// <summary>
		/// In HTTP Basic authentication this prefix is followed by the base64 of the credentials,
		/// which base64Encode below produces.
		/// </summary>
		public const string CMD_AUTHORIZATION = "Authorization: Basic ";

		/// <summary>
		/// These request-type codes 1 to 9 reuse the same small integers as the HTTPCLI reply
		/// layouts above, so the two sets must not be mixed up when one is switched on.
		/// </summary>
		public const int CMD_TYPE_CONF_LIST = 1;
		public const int CMD_TYPE_CONF_START = 2;
		public const int CMD_TYPE_CONF_STOP = 3;
		public const int CMD_TYPE_CONF_USER_INFO = 4;
		public const int CMD_TYPE_CONF_PARTY_ADD = 5;
		public const int CMD_TYPE_CONF_PARTY_REMOVE = 6;
		public const int CMD_TYPE_CONF_SET_CHAIR = 7;
		public const int CMD_TYPE_ACTIVE_CALL_LIST = 8;
		public const int CMD_TYPE_ACTIVE_CALL_DROP = 9;

		public const int PRAM_NOTIFY_PORT = 8855;
		public const string PRAM_NOTIFY_STRING = "PleaseWait";
		public const string LDAP_STATUS_STOP = "0";
		public const string LDAP_STATUS_RUN = "1";
		/// <summary>
		/// This evaluates to 120000.
		/// </summary>
		public const int LDAP_STATUS_WAIT_TIME = 120 * 1000;

		//  ascii code
		public const string EX_CODE_NUMBER_SIGN = "%23";
		/// <summary>
		/// These are percent-encoded forms, so the characters they stand for can travel inside a
		/// request path without being read as URL syntax.
		/// </summary>
		public const string EX_CODE_ASTERISK = "%2A";

		// CLI command
		public const string CMD_REBOOT = "/configure/reboot";
		/// <summary>
		/// Paths that end in "/" expect an argument appended directly after them. Paths without a
		/// trailing slash, such as CMD_REBOOT, are complete commands as they stand.
		/// </summary>
		public const string CMD_CONF_WRITE = "/configure/write/";
		public const string CMD_CLOCK = "/configure/clock/time/";
		public const string CMD_RMDIR = "/configure/rm-rf/";
		public const string CMD_SHOW_RUNNING_CONFIG = "/exec/show/run";
		public const string CMD_SHOW_SYSTEM_TYPE = "/exec/show/system/system-type";
		public const string CMD_SHOW_DEVICE_TYPE = "/exec/show/system/device-type";
		public const string CMD_SHOW_APOS_INFO = "/exec/show/system/apos-info";
		public const string CMD_SHOW_CM_LICENSE = "/exec/show/call-manager/license/http";
		public const string CMD_SHOW_USB_ATA = "/exec/show/usb/ata";
		public const string CMD_SHOW_UTIL_CURRENT_CPU_MEM = "/exec/show/utilize/current/cpu-memory";
		public const string CMD_SHOW_CM_CALL_COUNT = "/exec/show/call-manager/call/count/http";
		public const string CMD_SHOW_CM_MEDIA_SERVER_COUNT = "/exec/show/call-manager/media-service/server/count/http";
		public const string CMD_ACTIVE_CALL_LIST = "/exec/show/call-manager/call/http";
		public const string CMD_ACTIVE_CALL_DROP = "/configure/call-manager/call/drop";

		// conference
		public const string CMD_CONF_LIST = "/exec/show/conference/session/summary";
		/// <summary>
		/// This is the same path that getCmdConfUserInfo builds, but without a session id after it.
		/// </summary>
		public const string CMD_CONF_USER_INFO = "/exec/show/conference/session";
		public const string CMD_CONF_START_SNAPSHOT = "/configure/conference/snapshot/start";
		public const string CMD_CONF_STOP_SNAPSHOT = "/configure/conference/snapshot/stop";
		public const string CMD_CONF_START = "/configure/call-manager/conference/start";
		public const string CMD_CONF_STOP = "/configure/call-manager/conference/stop";
		public const string CMD_CONF_ADD_PARTY = "/configure/call-manager/conference/addparty";
		public const string CMD_CONF_REMOVE_PARTY = "/configure/call-manager/conference/removeparty";
		public const string CMD_CONF_SET_CHAIR = "/configure/call-manager/conference/setchair";
		public const string CMD_CONF_LAYOUT_SYMM = "/configure/call-manager/conference/layout/auto-symmetric";
		public const string CMD_CONF_LAYOUT_ASYMM = "/configure/call-manager/conference/layout/auto-asymmetric";
		public const string CMD_CONF_LAYOUT_MANUAL = "/configure/call-manager/conference/layout/manual";
		public const string CMD_CONF_FLOORFULL_ON = "/configure/call-manager/conference/floor-full/enable";
		public const string CMD_CONF_FLOORFULL_OFF = "/configure/call-manager/conference/floor-full/disable";
		public const string CMD_CONF_ARRANGE_DYNAMIC = "/configure/call-manager/conference/arrange/dynamic";
		public const string CMD_CONF_ARRANGE_FIXED = "/configure/call-manager/conference/arrange/fixed";
		public const string CMD_CONF_ARRANGE_FIXED_CR = "/configure/call-manager/conference/arrange/fixed-center-reserved";
		public const string CMD_CONF_USERCLASS_CHAIR = "/configure/call-manager/conference/party/userclass/chair";
		public const string CMD_CONF_USERCLASS_OPERATOR = "/configure/call-manager/conference/party/userclass/operator";
		public const string CMD_CONF_USERCLASS_OPERATORINV = "/configure/call-manager/conference/party/userclass/inv-operator";
		public const string CMD_CONF_USERCLASS_PARTY = "/configure/call-manager/conference/party/userclass/participant";
		public const string CMD_CONF_USERCLASS_AUDIENCE = "/configure/call-manager/conference/party/userclass/audience";
		public const string CMD_CONF_ASSIGN_FLOOR = "/configure/call-manager/conference/party/assign-floor";
		public const string CMD_CONF_RELEASE_FLOOR = "/configure/call-manager/conference/party/release-floor";
		public const string CMD_CONF_MUTE_AUDIO = "/configure/call-manager/conference/party/mute/audio";
		public const string CMD_CONF_UNMUTE_AUDIO = "/configure/call-manager/conference/party/unmute/audio";
		public const string CMD_CONF_MUTE_VIDEO = "/configure/call-manager/conference/party/mute/video";
		public const string CMD_CONF_UNMUTE_VIDEO = "/configure/call-manager/conference/party/unmute/video";
		public const string CMD_CONF_LAYOUT_POS_MOVE = "/configure/call-manager/conference/party/move";
		public const string CMD_CONF_VOLUME_MIC = "/configure/call-manager/conference/party/volume/mic";
		public const string CMD_CONF_VOLUME_SPEAKER = "/configure/call-manager/conference/party/volume/speaker";

		// CLI for LDAP
		public const string CMD_CONF_SUFFIX = "/configure/ldap//suffix/";
		/// <summary>
		/// The empty segment after "ldap" in these paths is part of the command text. Keep the
		/// double slash exactly as it is when editing or joining them.
		/// </summary>
		public const string CMD_CONF_ROOTDN = "/configure/ldap//rootdn/";
		public const string CMD_CONF_ROOTPW = "/configure/ldap//rootpw/";
		public const string CMD_CONF_REPLOGFILE = "/configure/ldap//replogfile/%5c/hd%5c/ldap%5c/slapd.replog";
		public const string CMD_CONF_NO_REPLOGFILE = "/configure/ldap//no/replogfile/";
		public const string CMD_CONF_REPLICA_URI = "/configure/ldap//replica/";
		public const string CMD_CONF_SLAPD_STAT = "/configure/ldap//slapd-stat";
		public const string CMD_CONF_SLURPD_STAT = "/configure/ldap//slurpd-stat";
		public const string CMD_CONF_NOTIFICATION = "/configure/ldap//notification/5389/";
		public const string CMD_CONF_NO_NOTIFICATION = "/configure/ldap//no/notification/";
		public const string CMD_CONF_LDBM_CACHE = "/configure/ldap//ldbm/cache/";
		public const string CMD_CONF_NO_LDBM_CACHE = "/configure/ldap//no/ldbm/cache/";
		/// <summary>
		/// These four start with "//" and have no /configure or /exec prefix, unlike the full paths
		/// around them.
		/// </summary>
		public const string CMD_CONF_URI = "//uri/";
		public const string CMD_CONF_REPLICA_BINDDN = "//binddn/";
		public const string CMD_CONF_REPLICA_BINDMETHOD = "//bindmethod/simple/";	//method must be simple for now
		public const string CMD_CONF_REPLICA_CREDENTIAL = "//credentials/";
		public const string CMD_CONF_UPDATEDN = "/configure/ldap//updatedn/";
		public const string CMD_CONF_NO_UPDATEDN = "/configure/ldap//no/updatedn/";
		public const string CMD_CONF_UPDATEREF = "/configure/ldap//updateref/";
		public const string CMD_CONF_NO_UPDATEREF = "/configure/ldap//no/updateref/";
		public const string CMD_CONF_SLAPD = "/configure/ldap//slapd/";
		public const string CMD_CONF_SLURPD = "/configure/ldap//slurpd/";
		public const string CMD_CONF_NO_SLAPD = "/configure/ldap//no/slapd/";
		public const string CMD_CONF_NO_SLURPD = "/configure/ldap//no/slurpd/";
		public const string CMD_CONF_NO_REPLICA_URI = "/configure/ldap//no/replica/";		//need ${uri} at the back
		public const string CMD_CONF_NO_REPLICA = "/configure/ldap//no/replica";					//don't need to give ${uri} at the back

		public const string CMD_CONF_EXPORT = "/configure/ldap//export/";
		public const string CMD_CONF_IMPORT = "/configure/ldap//import/";
		
		/// <summary>
		/// The id is joined without escaping, so "12" gives "/exec/show/conference/session/12". An
		/// id that contains "/" adds extra path segments.
		/// </summary>
		public static string getCmdConfUserInfo( string sConfId )
		{
			return "/exec/show/conference/session/" + sConfId;
		}

		/// <summary>
		/// The result equals CMD_CONF_START + "/" + sNumber, and the stop builder below does the
		/// same with CMD_CONF_STOP. A null number is joined as empty text, which leaves just the
		/// trailing slash.
		/// </summary>
		public static string getCmdConfStart( string sNumber )
		{
			return "/configure/call-manager/conference/start/" + sNumber;
		}

		public static string getCmdConfStop( string sNumber )
		{
			return "/configure/call-manager/conference/stop/" + sNumber;
		}

		/// <summary>
		/// The two numbers go in the order conference, then party. For example ("100", "2001")
		/// gives "/configure/call-manager/conference/addparty/100/2001". The remove and set-chair
		/// builders below follow the same order.
		/// </summary>
		public static string getCmdUserAdd( string sConfNumber, string sPartyNumber )
		{
			return "/configure/call-manager/conference/addparty/" + sConfNumber + "/" + sPartyNumber;
		}

		public static string getCmdUserRemove( string sConfNumber, string sPartyNumber )
		{
			return "/configure/call-manager/conference/removeparty/" + sConfNumber + "/" + sPartyNumber;
		}

		public static string getCmdSetConfChair( string sConfNumber, string sPartyNumber )
		{
			return "/configure/call-manager/conference/setchair/" + sConfNumber + "/" + sPartyNumber;
		}		

		/// <summary>
		/// This returns CMD_MM_TO_FLASH_SYNC unchanged and appends no argument.
		/// </summary>
		public static string getCmdSync()
		{
			return CMD_MM_TO_FLASH_SYNC;
		}

		public const string CMD_GLOBAL_SET = "/configure/call-manager/ldap/global/";
		public const string CMD_GLOBAL_DATA_SYNC = "/configure/call-manager/ldap/sync/";
		public const string CMD_SSCP_NOTIFY_RESET_ADDRESS = "/configure/call-manager/sscp/notify/reset/";
		public const string CMD_SSCP_NOTIFY_DIALTONE = "/configure/call-manager/sscp/notify/dialtone/";
		public const string CMD_SSCP_NOTIFY_RELOAD = "/configure/call-manager/media-service/reload/";
		public const string CMD_NOTIFY_UPDATE_GATEKEEPER = "/configure/call-manager/gatekeeper/update/";
		public const string CMD_NOTIFY_REMOVE_GATEKEEPER = "/configure/call-manager/gatekeeper/remove/";
		/// <summary>
		/// As text, these notify results match CliResult.SUCCESS (1) and FAIL (2).
		/// </summary>
		public const string CMD_RES_NOTIFY_SUCCESS = "1";
		public const string CMD_RES_NOTIFY_FAILED = "2";

		public const string CMD_CM_PREFERENCE_UPDATE = "/configure/call-manager/preference/update/";

		public const string CMD_CM_DEVICEPOOL_UPDATE_PHONE = "/configure/call-manager/device-pool/update/phone/";
		public const string CMD_CM_DEVICEPOOL_UPDATE_PREFERENCE = "/configure/call-manager/device-pool/update/preference/";
		public const string CMD_CM_CONFIG_UPDATE = "/configure/call-manager/notify/config/update/";
		public const string CMD_CM_DEVICEPROFILE_UPDATE = "/configure/call-manager/notify/device-template/update/";
		public const string CMD_CM_DEVICEPROFILE_DELETE = "/configure/call-manager/notify/device-template/delete/";
		public const string CMD_CM_DEVICE_UPDATE = "/configure/call-manager/notify/device/update/";

		public const string CMD_CM_ACTIVATE = "/configure/no/call-manager/shutdown";	//this command is "basic" authentication type instead of restAuthentication
		public const string CMD_CM_INACTIVATE = "/configure/call-manager/shutdown";

		public const string CMD_CM_CONF_SCHEDULE_UPDATE = "/configure/call-manager/conference/schedule/update/";
		public const string CMD_CM_CONF_SCHEDULE_REMOVE = "/configure/call-manager/conference/schedule/remove/";

		public const string CMD_MM_TO_FLASH_SYNC = "/configure/ldap//sync";
		public const string CMD_FLASH_STATUS_SYNC = "/exec/show/apfs/status/sync";

		public const string CMD_CM_LDAP_ENABLE = "/configure/call-manager/ldap/enable";
		public const string CMD_CM_LDAP_DISABLE = "/configure/call-manager/ldap/disable";

		public const string CMD_LOGGING_EVENT = "/configure/logging/event/";
		public const string CMD_LOGGING_HOST = "/configure/logging/host/server/ip/";
		public const string CMD_LOGGING_REMOVE_HOST = "/configure/no/logging/host/server/ip/";
		public const string CMD_LOGGING_IPv6_HOST = "/configure/logging/host/server/ipv6/";
		public const string CMD_LOGGING_REMOVE_IPv6_HOST = "/configure/no/logging/host/server/ipv6/";
		public const string CMD_LOGGING_ON = "/configure/logging/on";
		public const string CMD_LOGGING_OFF = "/configure/no/logging/on";

		public const string CMD_CM_LOGGER_ENABLE = "/configure/call-manager/logger/enable";
		public const string CMD_CM_LOGGER_DISABLE = "/configure/call-manager/logger/disable";
		public const string CMD_CM_LOGGER_LEVEL = "/configure/call-manager/logger/level/";
		public const string CMD_CM_LOGGER_CATEGORY = "/configure/call-manager/logger/category/";
		public const string CMD_CM_LOGGER_REMOVE_CATEGORY = "/configure/no/call-manager/logger/category/all";

		public const string CMD_CM_SESSION_STATUS = "/exec/show/call-manager/domain/sessiones/http/";

		public const string CMD_PRES_SPEED_BUTTON_UPDATE = "/configure/presence//speed-button/update/";
		public const string CMD_PRES_SPEED_BUTTON_DELETE = "/configure/presence//speed-button/delete/";
		public const string CMD_PRES_ADDRESS_BOOK_UPDATE = "/configure/presence//address-book/update/";
		public const string CMD_PRES_GROUP_UPDATE = "/configure/presence//presencegroup/update/";
		public const string CMD_PRES_GROUP_DELETE = "/configure/presence//presencegroup/delete/";

		public const string CMD_SHOW_PS_MESSENGER_COUNT = "/exec/show/presence-server/all-session/messenger/count";
		public const string CMD_SHOW_PS_ADDRCLIENT_COUNT = "/exec/show/presence-server/all-session/address-client/count";
		public const string CMD_SHOW_PS_SESS_MES = "/exec/show/presence-server/all-session/messenger/";
		public const string CMD_SHOW_PS_SESS_PH = "/exec/show/presence-server/all-session/address-client/";

		public const string CMD_PRES_ADDRESSBOOK_MANUAL_UPDATE = "/configure/presence//messenger/address-book/update/";
		public const string CMD_PRES_SPEEDBUTTON_MANUAL_UPDATE = "/configure/presence//addressclient/speed-button/update/";

		public const string CMD_PRES_MESSENGER_SUMMARY = "/exec/show/presence-server/presencegroup/messenger/summary/http";
		public const string CMD_PRES_ADDRESS_CLIENT_SUMMARY = "/exec/show/presence-server/presencegroup/address-client/summary/http";
		public const string CMD_PRES_MESSENGER_DETAIL = "/exec/show/presence-server/presencegroup/messenger/";
		public const string CMD_PRES_ADDRESS_CLIENT_DETAIL = "/exec/show/presence-server/presencegroup/address-client/";

		//ata show command
		public const string CMD_SHOW_VOICE_PORT_INFO = "/exec/show/web/voice/port";
		public const string CMD_SHOW_VOICE_VOIP_INFO = "/exec/show/web/voice/voip";
		public const string CMD_SHOW_VOICE_SERVICE_INFO = "/exec/show/web/voice/service";

		/// <summary>
		/// The text is encoded as UTF-8 and then as base64. For example "ab" becomes the bytes 0x61
		/// 0x62 and then "YWI=". A null argument fails on data.Length. Any failure is rethrown as a
		/// plain Exception whose message follows the prefix with no space between them.
		/// </summary>
		public static string base64Encode( string data )
		{
			try 
			{
				byte[] encData_byte = new byte[data.Length];
				encData_byte = System.Text.Encoding.UTF8.GetBytes(data);
				string encodedData = System.Convert.ToBase64String(encData_byte);
				return encodedData;
			}
			catch(Exception e) 
			{
				throw new Exception("Error in base64Encode" + e.Message);
			}		
		}

		/// <summary>
		/// The method asks DNS for the local machine's name and returns the first IPv4 entry in its
		/// address list, skipping IPv6 entries. When the list holds only IPv6 addresses, for
		/// example, the loop falls through and the result is the loopback text.
		/// </summary>
		public static String GetLocalHost() 
		{
			try 
			{
				IPHostEntry myEntry = Dns.GetHostByName( Dns.GetHostName() );
				// Loop on the AddressList
				// return 127.0.0.1 again if no IP address assigned
				for( int i = 0; i < myEntry.AddressList.Length; i++ ) 
				{
					// Get only the IPv4 Address. Discard IPv6 addresses from the AddressList
					if( myEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork ) 
					{
						return myEntry.AddressList[i].ToString();
					}
				}
				return "127.0.0.1";
			} 
			catch(Exception e) 
			{
				// After a lookup failure the result is the same loopback text as when no IPv4
				// address exists, so a caller cannot tell the two cases apart.
				System.Diagnostics.Trace.WriteLine( e.Message );
			return "127.0.0.1";
			}
		}
	}

	/// <summary>
	/// This class parses a CLI reply body once, in the constructor, and afterwards only exposes the
	/// result. Every non-empty line becomes one string array, and only the first such line decides
	/// ResultCode and ReasonString.
	/// </summary>
	public class CliResult
	{
		public const int SUCCESS = 1;
		public const int FAIL = 2;

		/// <summary>
		/// This field stays null when the body has no non-empty line. In that case ResultCode keeps
		/// its default of SUCCESS.
		/// </summary>
		private string[] m_sBodyValues;
		private string m_sResult = "";
		private int m_nResultCode = SUCCESS;
		private string m_sReasonString = "";
		private ArrayList m_oBodyMultiValues = new ArrayList();

		public CliResult( string sBodyResult )
		{
			m_sResult = sBodyResult;
			try
			{
				// Removing "<option>" and turning "<SP>" into ';' lets both separators split the
				// same way. For example "1<SP>ok" becomes "1;ok".
				string sTemp = sBodyResult.Replace("<option>", "").Replace("<SP>", ";");

				// Stripping '\r' before splitting on '\n' makes CRLF and LF bodies give the same
				// lines. The empty entry left by a trailing newline is skipped below.
				string[] oBodyStringTokens = sTemp.Replace("\r","").Split('\n');
				for( int x = 0; x < oBodyStringTokens.Length; ++x )
				{
					if( oBodyStringTokens[x].CompareTo("") == 0 )
					{
						continue;
					}

					string[] oValues = oBodyStringTokens[x].Split(';');
					m_oBodyMultiValues.Add( oValues );

					// Later lines are still added to m_oBodyMultiValues, but they never change the
					// result code or the reason.
					if( m_oBodyMultiValues.Count == 1 )
					{
						m_sBodyValues = oValues;
						
						if( oValues.Length > 0 )
						{
							// A first field that is empty or "1" means success. For example
							// "1;done" gives SUCCESS, and "2;busy" gives FAIL with the reason
							// "busy".
							if( oValues[0].CompareTo("")==0 || oValues[0].CompareTo("1") == 0 )
							{
								m_nResultCode = SUCCESS;
							}
							else if( oValues[0].CompareTo("2")== 0 )
							{
								m_nResultCode = FAIL;

								if( oValues.Length > 1 )
								{
									m_sReasonString = oValues[1];
								}
							}
							else
							{
								// Any other first field, such as "error", also counts as FAIL. In
								// that case the whole raw body, not just one field, becomes the
								// reason.
								m_nResultCode = FAIL;
								m_sReasonString = m_sResult;
							}
						}
					}
				}
			}
			catch ( Exception ex )
			{
				// A null body fails on the first Replace and is only traced. ToString then returns
				// null, BodyValues stays null and ResultCode stays SUCCESS.
				System.Diagnostics.Trace.WriteLine( ex.ToString() );
			}
		}

		public int ResultCode
		{
			get
			{
				return m_nResultCode;
			}
		}

		public string ReasonString
		{
			get
			{
				return m_sReasonString;
			}
		}

		public string[] BodyValues
		{
			get
			{
				return m_sBodyValues;
			}
		}

		/// <summary>
		/// Each element is a string[] holding the fields of one non-empty line, in reply order, and
		/// the first element is the same array as BodyValues.
		/// </summary>
		public ArrayList BodyMultiValue
		{
			get
			{
				return m_oBodyMultiValues;
			}
		}

		/// <summary>
		/// This returns the body exactly as it was received, before any replacement or splitting.
		/// </summary>
		public override string ToString()
		{
			return m_sResult;
		}
	}

	/// <summary>
	/// This class holds one conference participant. The constructor fills the public fields, and
	/// the per-party media, class, mute, layout, floor and volume values are set later through
	/// properties that store whatever value is given.
	/// </summary>
	public class CUserList
	{
		public string sUserId;
		public string sUserName;
		public string sAddressId;
		public string sAddress;
		public int nUserState;
		public string sUserIp;
		/// <summary>
		/// This is an int, not a bool, so any value can be stored here. The class itself never
		/// reads or checks it.
		/// </summary>
		public int nIsChair;

		private int m_nMediaT;
		private int m_nUserClass;
		private string m_sDisplayName;
		private int m_nAudioMute;
		private int m_nVideoMute;
		/// <summary>
		/// The layout position starts at -1, while the other int properties start at 0.
		/// </summary>
		private int m_nCurrentPos = -1;
		private int m_nFloor;
		private int m_nMic = 0;
		private int m_nSpeaker = 0;

		/// <summary>
		/// All seven values are stored exactly as passed, with no checks, so null strings and any
		/// state number are accepted.
		/// </summary>
		public CUserList( string sUserId, string sUserName, string sAddressId, string sAddress, int nUserState, string sUserIp, int nIsChair )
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
			get
			{
				return m_nMediaT;
			}
			set
			{
				m_nMediaT = value;
			}
		}

		public int UserClass
		{
			get
			{
				return m_nUserClass;
			}
			set
			{
				m_nUserClass = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return m_sDisplayName;
			}
			set
			{
				m_sDisplayName = value;
			}
		}

		public int AudioMute
		{
			get
			{
				return m_nAudioMute;
			}
			set
			{
				m_nAudioMute = value;
			}
		}

		public int VideoMute
		{
			get
			{
				return m_nVideoMute;
			}
			set
			{
				m_nVideoMute = value;
			}
		}

		public int CurrentPosition
		{
			get
			{
				return m_nCurrentPos;
			}
			set
			{
				m_nCurrentPos = value;
			}
		}

		public int Floor
		{
			get
			{
				return m_nFloor;
			}
			set
			{
				m_nFloor = value;
			}
		}

		public int Mic
		{
			get
			{
				return m_nMic;
			}
			set
			{
				m_nMic = value;
			}
		}

		public int Speaker
		{
			get
			{
				return m_nSpeaker;
			}
			set
			{
				m_nSpeaker = value;
			}
		}
	}
}
