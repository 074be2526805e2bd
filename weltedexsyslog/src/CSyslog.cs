/*
 * Parses one received syslog line into positional fields and offers static tables that turn
 * numeric codes into display text. Either constructor passes its input to prvParseSyslogData; the
 * byte overload decodes UTF-8 and hands the text to the string overload. That overload tokenizes
 * the line with Split, fills the private fields and builds the Header, Content and apcm
 * content-header text. All parsing happens once, during construction, and any parse exception
 * leaves the constructor. The properties only read the stored fields, except ReceiveHost and
 * IsLogging, which callers may also set.
 */
using System;
using System.Collections;
using System.Text;
using System.Diagnostics;

namespace weltedex.syslog
{
	public class CSyslog
	{
		/// <summary>
		/// Joins the date and time taken from a "LOG"-prefixed line with one space; for a line
		/// without that prefix both parts stay "" and the result is a single space.
		/// </summary>
		public string SystemTimeStamp
		{
			get
			{
				return this.m_sSystemDate + " " + this.m_sSystemTime;
			}
		}
		public string SystemDate 
		{
			get
			{
				return this.m_sSystemDate;
			}
		}
		public string SystemTime
		{
			get
			{
				return this.m_sSystemTime;
			}
		}
		public string SystemIP
		{
			get
			{
				return this.m_sSystemIP;
			}
		}
		/// <summary>
		/// Holds the number parsed from the leading angle brackets, e.g. "&lt;134&gt;" gives 134;
		/// GetPRIString turns it into a severity name.
		/// </summary>
		public int PRI
		{
			get
			{
				return this.m_nPRI;
			}
		}
		/// <summary>
		/// Three tokens joined by spaces: the text after '&gt;' in the priority token, then the
		/// next two tokens, e.g. "Jan", "11" and "11:11:23" give "Jan 11 11:11:23".
		/// </summary>
		public string TimeStamp
		{
			get
			{
				return this.m_sTimeStamp.ToString();
			}
		}
		/// <summary>
		/// Only the third timestamp token; it stays null when parsing returns early because the
		/// priority was -1.
		/// </summary>
		public string Time 
		{
			get
			{
				return this.m_sTime;
			}
		}
		public string Hostname
		{
			get
			{
				return this.m_sHostname;
			}
		}
		/// <summary>
		/// The parser never assigns this, so it stays "" unless a caller sets it.
		/// </summary>
		public string ReceiveHost 
		{
			get
			{
				return this.m_sReceiveHost;
			}
			set
			{
				m_sReceiveHost = value;
			}
		}
		public string AposHeaderVersion
		{
			get
			{
				return this.m_sAposHeaderVersion;
			}
		}
		public string AposTimeStamp
		{
			get
			{
				return this.m_sAposTimeStamp;
			}
		}
		public string LogSequenceNumber
		{
			get
			{
				return this.m_sLogSequenceNumber;
			}
		}
		public string Tag
		{
			get
			{
				return this.m_sTag;
			}
		}
		/// <summary>
		/// The header rebuilt from the parsed parts rather than copied from the input, so runs of
		/// spaces collapse to one and a trailing space is always present once parsing gets that
		/// far.
		/// </summary>
		public string Header
		{
			get
			{
				return this.m_sHeader.ToString();
			}
		}		
		/// <summary>
		/// Every token from the ninth header position onward, each preceded by one space, so
		/// non-empty content starts with a space.
		/// </summary>
		public string Content
		{
			get
			{
				return this.m_sContent.ToString();
			}
		}
		/// <summary>
		/// Null unless the tag is the apcm tag; otherwise it holds the text that follows the second
		/// '&gt;' in the apcm body, with a trailing space.
		/// </summary>
		public string ContentValue
		{
			get
			{
				return this.m_sContentValue;
			}
		}
		/// <summary>
		/// Built only for apcm lines; empty otherwise.
		/// </summary>
		public string ApcmContentHeader
		{
			get
			{
				return this.m_sContentHeader.ToString();
			}
		}
		public string CmHeaderVersion
		{
			get
			{
				return this.m_sCmHeaderVersion;
			}
		}
		public string TaskId
		{
			get
			{
				return this.m_sTaskId;
			}
		}
		public string Category
		{
			get
			{
				return this.m_sCategory;
			}
		}
		public string EventId
		{
			get
			{
				return this.m_sEventId;
			}
		}
		/// <summary>
		/// Parses the stored sub-level token on each read; any failure gives 0, e.g. the "" left on
		/// non-apcm lines or a token such as "x".
		/// </summary>
		public int SubLevel
		{
			get
			{
				try
				{
					return int.Parse(this.m_sSubLevel);
				}
				catch(Exception)
				{
					return 0;
				}
			}
		}
		/// <summary>
		/// Text up to and including the first '&gt;' of the apcm body, or "" when that body has no
		/// '&gt;'.
		/// </summary>
		public string ObjectIds
		{
			get
			{
				return this.m_sObjectIds;
			}
		}
		/// <summary>
		/// Null unless the tag is apcm and the category token is exactly "clog"; the stored array
		/// itself is returned, so element changes by a caller show in later reads.
		/// </summary>
		public string[] ContentValues
		{
			get
			{
				return this.m_sContentValues;
			}
		}
		/// <summary>
		/// Set to true by the parser when the line starts with "LOG"; callers may overwrite it.
		/// </summary>
		public bool IsLogging
		{
			get
			{
				return this.m_bIsLogging;
			}
			set
			{
				m_bIsLogging = value;
			}
		}

		/// <summary>
		/// String fields start as "" so properties for parts a line does not reach return "" rather
		/// than null; m_sTime, m_sContentValue and m_sContentValues have no initializer and stay
		/// null in those cases.
		/// </summary>
		private string m_sSystemDate = "";
		private string m_sSystemTime = "";
		private string m_sSystemIP = "";
		private int m_nPRI = 0;
		private string m_sTime;
		/// <summary>
		/// Appended to once per parse; TimeStamp reads its current text.
		/// </summary>
		private StringBuilder m_sTimeStamp = new StringBuilder();
		private string m_sHostname = "";
		private string m_sAposHeaderVersion = "";
		private string m_sAposTimeStamp = "";
		private string m_sLogSequenceNumber = "";
		private string m_sTag = "";
		private string m_sCmHeaderVersion = "";
		private string m_sCategory = "";
		private string m_sTaskId = "";
		private string m_sEventId = "";
		private string m_sSubLevel = "";
		private string m_sObjectIds = "";
		private StringBuilder m_sHeader = new StringBuilder();
		private StringBuilder m_sContent = new StringBuilder();
		private StringBuilder m_sContentHeader = new StringBuilder();
		private string m_sContentValue;
		private string[] m_sContentValues;
		private string m_sReceiveHost = "";
		/// <summary>
		/// Raw input text, minus every "LOG " occurrence when the line has that prefix; ToString
		/// returns it.
		/// </summary>
		private string m_sReceiveLog = "";
		private bool m_bIsLogging = false;

		/// <summary>
		/// Compared with the trimmed tag token to choose the apcm parse path.
		/// </summary>
		public const string APCM_TAG = "apcm";

		/// <summary>
		/// Values follow the syslog rule PRI = facility * 8 + severity: 128 to 135 are facility 16
		/// with severities 0, 3, 4, 6 and 7, and 142 and 143 are facility 17 with severities 6 and
		/// 7.
		/// </summary>
		public const int PRI_EMERGENCY = 128;
		public const int PRI_ERROR = 131;
		public const int PRI_WARNING = 132;
		public const int PRI_INFORMATION = 134;
		public const int PRI_DEBUG = 135;
		/// <summary>
		/// These two values are not of the facility * 8 + severity form; GetCmSeverityString maps
		/// them to "fine" and "finest".
		/// </summary>
		public const int PRI_DEBUG_FINE = 1351;
		public const int PRI_DEBUG_FINEST = 1352;
		public const int PRI_TRACE_INFORMATIONAL = 142;
		public const int PRI_TRACE_DEBUG = 143;

		/// <summary>
		/// Numeric category codes running from 0 to 0x13 in steps of one.
		/// </summary>
		public const int CG_NONE = 0x00000000;
		public const int CG_ACCP = 0x00000001;
		public const int CG_LDAP = 0x00000002;
		public const int CG_MEDI = 0x00000003;
		public const int CG_XAPP = 0x00000004;
		public const int CG_APSR = 0x00000005;
		public const int CG_CCTL = 0x00000006;
		public const int CG_COMN = 0x00000007;
		public const int CG_PROT = 0x00000008;
		public const int CG_SDPM = 0x00000009;
		public const int CG_SRVC = 0x0000000A;
		public const int CG_TEST = 0x0000000B;
		public const int CG_TEFR = 0x0000000C;
		public const int CG_USER = 0x0000000D;
		public const int CG_UTIL = 0x0000000E;
		public const int CG_XMLP = 0x0000000F;
		public const int CG_XIVR = 0x00000010;
		public const int CG_CLOG = 0x00000011;
		public const int CG_PRES = 0x00000012;
		public const int CG_XCDR = 0x00000013;

		/// <summary>
		/// Category tokens as they appear in apcm lines; the parser compares the category token
		/// with CGS_CLOG case-sensitively.
		/// </summary>
		public const string CGS_ACCP = "sscp";
		public const string CGS_LDAP = "ldap";
		public const string CGS_MEDI = "medi";
		public const string CGS_XAPP = "xapp";
		public const string CGS_APSR = "apsr";
		public const string CGS_CCTL = "cctl";
		public const string CGS_COMN = "comn";
		public const string CGS_PROT = "prot";
		public const string CGS_SDPM = "sdpm";
		public const string CGS_SRVC = "srvc";
		public const string CGS_TEST = "test";
		public const string CGS_TEFR = "tefr";
		public const string CGS_USER = "user";
		public const string CGS_UTIL = "util";
		public const string CGS_XMLP = "xmlp";
		public const string CGS_XIVR = "xivr";
		public const string CGS_CLOG = "clog";
		public const string CGS_PRES = "pres";
		public const string CGS_XCDR = "xcdr";
		public const string CGS_ALL = "all";

		/// <summary>
		/// Each numeric call type has a matching upper-case text constant; GetCallTypeString
		/// returns its own mixed-case wording instead of these constants.
		/// </summary>
		public const int NORMAL_CALL = 0;
		public const int CONFERENCE_CALL = 1;
		public const int THIRDPARTY_IN_CALL = 2;
		public const int THIRDPARTY_OUT_CALL = 3;
		public const string CALL_TYPE_TEXT_NORMAL = "NORMAL_CALL";
		public const string CALL_TYPE_TEXT_CONFERENCE = "CONFERENCE_CALL";
		public const string CALL_TYPE_TEXT_THIRD_IN = "THIRDPARTY_IN_CALL";
		public const string CALL_TYPE_TEXT_THIRD_OUT = "THIRDPARTY_OUT_CALL";

		/// <summary>
		/// Numeric call states 0 to 8 with matching text constants; GetCallStateString maps the
		/// numbers to mixed-case wording.
		/// </summary>
		public const int INITIATED = 0;
		public const int PROCEED = 1;
		public const int ALERTING = 2;
		public const int ESTABLISHED = 3;
		public const int FAILED = 4;
		public const int DISCONNECTED = 5;
		public const int HELD = 6;
		public const int PARKED = 7;
		public const int WAITING = 8;
		public const string CALL_STATE_TEXT_INITIATED = "INITIATED";
		public const string CALL_STATE_TEXT_PROCEED = "PROCEED";
		public const string CALL_STATE_TEXT_ALERTING = "ALERTING";
		public const string CALL_STATE_TEXT_ESTABLISHED = "ESTABLISHED";
		public const string CALL_STATE_TEXT_FAILED = "FAILED";
		public const string CALL_STATE_TEXT_DISCONNECTED = "DISCONNECTED";
		public const string CALL_STATE_TEXT_HELD = "HELD";
		public const string CALL_STATE_TEXT_PARKED = "PARKED";
		public const string CALL_STATE_TEXT_WAITING = "WAITING";

		/// <summary>
		/// Cause codes fall into groups: 101 to 110, 202 to 214, 900 and 914 to 918, 1000 to 1002,
		/// and 1100 to 1116. GetCallStateCauseString gives their display text.
		/// </summary>
		public const int CAUSE_NORMAL = 900;
		public const int CAUSE_UNKNOWN = 101;
		public const int CAUSE_CALL_CANCELLED = 102;
		public const int CAUSE_DESTINATION_NOT_OBTAINABLE = 103;
		public const int CAUSE_INCOMPATIBLE_DESTINATION = 104;
		public const int CAUSE_LOCKOUT = 105;
		public const int CAUSE_NEW_CALL = 106;
		public const int CAUSE_RESOURCES_NOT_AVAILABLE = 107;
		public const int CAUSE_NETWORK_CONGESTION = 108;
		public const int CAUSE_NETWORK_NOT_OBTAINABLE = 109;
		public const int CAUSE_SNAPSHOT = 110;
		public const int CAUSE_ALTERNATE = 202;
		public const int CAUSE_BUSY = 203;
		public const int CAUSE_CALL_BACK = 204;
		public const int CAUSE_CALL_NOT_ANSWERED = 205;
		public const int CAUSE_CALL_PICKUP = 206;
		public const int CAUSE_CONFERENCE = 207;
		public const int CAUSE_DO_NOT_DISTURB = 208;
		public const int CAUSE_PARK = 209;
		public const int CAUSE_REDIRECTED = 210;
		public const int CAUSE_REORDER_TONE = 211;
		public const int CAUSE_TRANSFER = 212;
		public const int CAUSE_TRUNKS_BUSY = 213;
		public const int CAUSE_NO_ANSWER = 214;
		public const int CAUSE_UNHOLD = 914;
		public const int CAUSE_HOLD_FROM_NETWORK = 915;
		public const int CAUSE_UNHOLD_FROM_NETWORK = 916; 
		public const int CAUSE_SESSION_PROGRESS = 917;
		public const int CAUSE_TRANSFER_BY_ACCP = 918;
		public const int CAUSE_NOT_ALLOWED = 1000;
		public const int CAUSE_NETWORK_NOT_ALLOWED = 1001;
		public const int CAUSE_OBJECT_CREATED = 1002;
		public const int CAUSE_REMOTE_CALL_CLEAR = 1100;
		public const int CAUSE_REMOTE_USER_BUSY = 1101;
		public const int CAUSE_REMOTE_USER_NO_ANSWER = 1102;
		public const int CAUSE_REMOTE_TERMINATED = 1103;
		public const int CAUSE_REMOTE_TIMEOUT = 1104;
		public const int CAUSE_REMOTE_USER_NOT_FOUND = 1105;
		public const int CAUSE_REMOTE_UNSUPPORT_MEDIA = 1106;
		public const int CAUSE_LOCAL_USER_NOT_FOUND = 1107;
		public const int CAUSE_REMOTE_TRANSACTION_NOT_EXIST = 1108;
		public const int CAUSE_REMOTE_SERVER_CALL_FAILURE = 1109;
		public const int CAUSE_REMOTE_FORBIDDEN = 1110;
		public const int CAUSE_REMOTE_NOT_ACCEPTABLE_HERE = 1111;
		public const int CAUSE_REMOTE_TEMPLRARILY_UNAVAILABLE = 1112;
		public const int CAUSE_REMOTE_INTERNAL_ERROR = 1113;
		public const int CAUSE_REMOTE_NOT_IMPLEMENTED = 1114;
		public const int CAUSE_REMOTE_BAD_GATEWAY = 1115;
		public const int CAUSE_REMOTE_SERVICE_UNAVAILABLE = 1116;
		public const string CALL_CAUSE_TEXT_NORMAL = "NORMAL";
		public const string CALL_CAUSE_TEXT_UNKNOWN = "UNKNOWN";
		public const string CALL_CAUSE_TEXT_CALL_CANCELLED = "CANCELLED";
		public const string CALL_CAUSE_TEXT_DESTINATION_NOT_OBTAINABLE = "DESTINATION_NOT_OBTAINABLE";
		public const string CALL_CAUSE_TEXT_INCOMPATIBLE_DESTINATION = "INCOMPATIBLE_DESTINATION"; 
		public const string CALL_CAUSE_TEXT_LOCKOUT = "LOCKOUT";
		public const string CALL_CAUSE_TEXT_NEW_CALL = "NEW_CALL";
		public const string CALL_CAUSE_TEXT_RESOURCES_NOT_AVAILABLE = "RESOURCES_NOT_AVAILABLE";
		public const string CALL_CAUSE_TEXT_NETWORK_CONGESTION = "NETWORK_CONGESTION";
		public const string CALL_CAUSE_TEXT_NETWORK_NOT_OBTAINABLE = "NETWORK_NOT_OBTAINABLE";
		public const string CALL_CAUSE_TEXT_SNAPSHOT = "SNAPSHOT";
		public const string CALL_CAUSE_TEXT_ALTERNATE = "ALTERNATE";
		public const string CALL_CAUSE_TEXT_BUSY = "BUSY";
		public const string CALL_CAUSE_TEXT_CALL_BACK = "CALL_BACK";
		public const string CALL_CAUSE_TEXT_CALL_NOT_ANSWERED = "CALL_NOT_ANSWERED";
		public const string CALL_CAUSE_TEXT_CALL_PICKUP = "CALL_PICKUP";
		public const string CALL_CAUSE_TEXT_CONFERENCE = "CONFERENCE";
		public const string CALL_CAUSE_TEXT_DO_NOT_DISTURB = "DO_NOT_DISTURB";
		public const string CALL_CAUSE_TEXT_PARK = "PARK";
		public const string CALL_CAUSE_TEXT_REDIRECTED = "REDIRECTED";
		public const string CALL_CAUSE_TEXT_REORDER_TONE = "REORDER_TONE";
		public const string CALL_CAUSE_TEXT_TRANSFER = "TRANSFER";
		public const string CALL_CAUSE_TEXT_TRUNKS_BUSY = "TRUNKS_BUSY";
		public const string CALL_CAUSE_TEXT_NO_ANSWER = "NO_ANSWER";
		public const string CALL_CAUSE_TEXT_UNHOLD = "UNHOLD";
		public const string CALL_CAUSE_TEXT_HOLD_FROM_NETWORK = "HOLD_FROM_NETWORK";
		public const string CALL_CAUSE_TEXT_UNHOLD_FROM_NETWORK = "UNHOLD_FROM_NETWORK";
		public const string CALL_CAUSE_TEXT_SESSION_PROGRESS = "SESSION_PROGRESS";
		public const string CALL_CAUSE_TEXT_TRANSFER_BY_ACCP = "TRANSFER_BY_ACCP";
		public const string CALL_CAUSE_TEXT_NOT_ALLOWED = "NOT_ALLOWED";
		public const string CALL_CAUSE_TEXT_NETWORK_NOT_ALLOWED = "NETWORK_NOT_ALLOWED";
		public const string CALL_CAUSE_TEXT_OBJECT_CREATED = "OBJECT_CREATED";
		public const string CALL_CAUSE_TEXT_REMOTE_CALL_CLEAR = "REMOTE_CALL_CLEAR";
		public const string CALL_CAUSE_TEXT_REMOTE_USER_BUSY = "REMOTE_USER_BUSY";
		public const string CALL_CAUSE_TEXT_REMOTE_USER_NO_ANSWER = "REMOTE_USER_NO_ANSWER";
		public const string CALL_CAUSE_TEXT_REMOTE_TERMINATED = "REMOTE_TERMINATED";
		public const string CALL_CAUSE_TEXT_REMOTE_TIMEOUT = "REMOTE_TIMEOUT";
		public const string CALL_CAUSE_TEXT_REMOTE_USER_NOT_FOUND = "REMOTE_USER_NOT_FOUND";
		public const string CALL_CAUSE_TEXT_REMOTE_UNSUPPORT_MEDIA = "REMOTE_UNSUPPORT_MEDIA";
		public const string CALL_CAUSE_TEXT_LOCAL_USER_NOT_FOUND = "LOCAL_USER_NOT_FOUND";
		public const string CALL_CAUSE_TEXT_REMOTE_TRANSACTION_NOT_EXIST = "REMOTE_TRANSACTION_NOT_EXIST";
		public const string CALL_CAUSE_TEXT_REMOTE_SERVER_CALL_FAILURE = "REMOTE_SERVER_CALL_FAILURE";
		public const string CALL_CAUSE_TEXT_REMOTE_FORBIDDEN = "REMOTE_FORBIDDEN";
		public const string CALL_CAUSE_TEXT_REMOTE_NOT_ACCEPTABLE_HERE = "REMOTE_NOT_ACCEPTABLE_HERE";
		public const string CALL_CAUSE_TEXT_REMOTE_TEMPLRARILY_UNAVAILABLE = "REMOTE_TEMPLRARILY_UNAVAILABLE";
		public const string CALL_CAUSE_TEXT_REMOTE_INTERNAL_ERROR = "REMOTE_INTERNAL_ERROR";
		public const string CALL_CAUSE_TEXT_REMOTE_NOT_IMPLEMENTED = "REMOTE_NOT_IMPLEMENTED";
		public const string CALL_CAUSE_TEXT_REMOTE_BAD_GATEWAY = "REMOTE_BAD_GATEWAY";
		public const string CALL_CAUSE_TEXT_REMOTE_SERVICE_UNAVAILABLE = "REMOTE_SERVICE_UNAVAILABLE";

		/// <summary>
		/// Address type codes 0 to 12; GetAddressTypeString returns a compact name for each.
		/// </summary>
		public const int AT_UNKNOWN_ADDRESS = 0;
		public const int AT_MEDIA_ADDRESS = 1;
		public const int AT_PILOT_ADDRESS = 2;
		public const int AT_SERVICE_ADDRESS = 3;
		public const int AT_PHONE_ADDRESS = 4;
		public const int AT_ROUTE_ADDRESS = 5;
		public const int AT_PARK_ADDRESS = 6;
		public const int AT_PickupGroup_ADDRESS  = 7;
		public const int AT_CALLMANAGER_ADDRESS = 8;
		public const int AT_CLUSTER_ADDRESS = 9;
		public const int AT_GLOBAL_ROUTE_ADDRESS  = 10;
		public const int AT_GATEKEEPER_ADDRESS = 11;
		public const int AT_DIALOUT_CONFERENCE_ADDRESS = 12;
		public const string AT_TEXT_UNKNOWN_ADDRESS = "Unknown";
		public const string AT_TEXT_MEDIA_ADDRESS = "Media";
		public const string AT_TEXT_PILOT_ADDRESS = "Pliot";
		public const string AT_TEXT_SERVICE_ADDRESS = "Service";
		public const string AT_TEXT_PHONE_ADDRESS = "Phone";
		public const string AT_TEXT_ROUTE_ADDRESS = "Route";
		public const string AT_TEXT_PARK_ADDRESS = "Park";
		public const string AT_TEXT_PickupGroup_ADDRESS = "Pickup group";
		public const string AT_TEXT_CALLMANAGER_ADDRESS = "Call manager";
		public const string AT_TEXT_CLUSTER_ADDRESS = "Cluster";
		public const string AT_TEXT_GLOBAL_ROUTE_ADDRESS = "Global route";
		public const string AT_TEXT_GATEKEEPER_ADDRESS = "Gatekeeper";
		public const string AT_TEXT_DIALOUT_CONFERENCE_ADDRESS = "Dial out conference";

		/// <summary>
		/// Terminal type codes 0 to 6; GetTerminalTypeString maps them.
		/// </summary>
		public const int TT_UNKNOWN_TERMINAL = 0;
		public const int TT_PHONE_TERMINAL = 1;
		public const int TT_IPPHONE_TERMINAL = 2;
		public const int TT_MEDIA_TERMINAL = 3;
		public const int TT_CALLMANAGER_TERMINAL = 4;
		public const int TT_CLUSTER_TERMINAL = 5;
		public const int TT_GATEKEEPER_TERMINAL = 6;
		public const string TT_TEXT_UNKNOWN_TERMINAL = "Unknown";
		public const string TT_TEXT_PHONE_TERMINAL = "Phone";
		public const string TT_TEXT_IPPHONE_TERMINAL = "IP Phone";
		public const string TT_TEXT_MEDIA_TERMINAL = "Media";
		public const string TT_TEXT_CALLMANAGER_TERMINAL = "Call Manager";
		public const string TT_TEXT_CLUSTER_TERMINAL = "Cluster";
		public const string TT_TEXT_GATEKEEPER_TERMINAL = "Gatekeeper";

		/// <summary>
		/// Trace kinds start at 1; GetTraceKindString returns "" for 0 and other unlisted values.
		/// </summary>
		public const int TK_PHONE_NUMBER = 1;
		public const int TK_TERMINAL_IP = 2;
		public const int TK_TERMINAL_MAC_ADDRESS = 3;
		public const int TK_USER_NAME = 4;

		/// <summary>
		/// Syslog severities 0 to 7, the same range GetPRIString derives from PRI % 8.
		/// </summary>
		public const int LEVEL_EMERGENCY = 0;
		public const int LEVEL_ALERT = 1;
		public const int LEVEL_CRITICAL = 2;
		public const int LEVEL_ERROR = 3;
		public const int LEVEL_WARNING = 4;
		public const int LEVEL_NOTICE = 5;
		public const int LEVEL_INFORMATIONAL = 6;
		public const int LEVEL_DEBUG = 7;

		/// <summary>
		/// Sub-level codes to compare with the SubLevel property, which yields 0 when its token
		/// does not parse.
		/// </summary>
		public const int SUB_LEVEL_DEBUG = 0;
		public const int SUB_LEVEL_FINE = 1;
		public const int SUB_LEVEL_FINEST = 2;
		public const int SUB_LEVEL_TEMP = 9;

		/// <summary>
		/// Decodes the first nLength bytes of oData and parses them; a too-short or malformed line
		/// raises an exception from here.
		/// </summary>
		public CSyslog(byte[] oData, int nLength)
		{
			try
			{
				prvParseSyslogData(oData, nLength);
			}
			catch(Exception e)
			{
				// Rethrows whatever parsing raised, so a caller never receives a partly built
				// instance.
				throw e;
			}
		}

		/// <summary>
		/// Parses text that has already been decoded; failures leave the constructor just as with
		/// the byte form.
		/// </summary>
		public CSyslog(string sData)
		{
			try
			{
				prvParseSyslogData(sData);
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		~CSyslog()
		{
			m_sSystemDate = null;
			m_sSystemTime = null;
			m_sSystemIP = null;
			m_sTimeStamp = null;
			m_sTime = null;
			m_sHostname = null;
			m_sTag = null;
			m_sContent = null;
			m_sHeader = null;
			m_sTaskId = null;
			m_sCategory = null;
			m_sReceiveLog = null;
			m_sContentValues = null;
			m_sContentHeader = null;
		}

		/// <summary>
		/// Tokens are read by position, so field meaning depends only on counting non-empty
		/// space-separated tokens. With no "LOG" prefix, token 0 is the priority token; with it,
		/// the priority token moves to index 4.
		/// </summary>
		private void prvParseSyslogData(string sReceiveLog)
		{
			// Stores the raw text first so ToString returns it even when a later step throws
			// before the rest of the state is filled.
			m_sReceiveLog = sReceiveLog;
			try
			{
				// Consecutive spaces yield empty tokens here; the two loops below drop them.
				ArrayList oDatas = Split(' ', sReceiveLog);
				int nCount = 0;
				// The first pass counts the kept tokens so the array can be sized exactly; the
				// second pass fills it.
				for(int i = 0; i < oDatas.Count; i++)
				{
					if(oDatas[i].ToString().Trim().CompareTo("") != 0)
						nCount++;
				}
				string[] sValues = new string[nCount];
				nCount = 0;
				for(int i = 0; i < oDatas.Count; i++)
				{
					// A token that is only whitespace, such as a tab, counts as empty and is
					// dropped.
					if(oDatas[i].ToString().Trim().CompareTo("") != 0) 
					{
						// Stores the token untrimmed, so characters other than spaces stay part of
						// its value.
						sValues[nCount] = oDatas[i].ToString();
						nCount++;
					}
				}
				int nIndex = 0;

				// For an empty line sValues is empty and this index throws, which leaves the
				// constructor.
				if(sValues[0].CompareTo("LOG") == 0)
				{
					nIndex = 4;
					m_bIsLogging = true;
					m_sSystemDate = sValues[1];
					m_sSystemTime = sValues[2];
					m_sSystemIP = sValues[3];
					// Replace removes every "LOG " in the text, not only the prefix.
					m_sReceiveLog = m_sReceiveLog.Replace("LOG ", "");
				}
				// Example: for "<134>Jan" the '>' is at index 4.
				int nPriPositionIndex = sValues[nIndex].IndexOf('>'); 
				if(nPriPositionIndex <0)
				{
					// With no '>', position 1 gives an empty priority string below, which
					// Int32.Parse rejects with a FormatException.
					nPriPositionIndex = 1;
				}

				// For "<134>Jan": Substring(1, 3) gives "134", and the text after index 4 gives
				// "Jan".
				string sPRIString = sValues[nIndex].Substring(1, nPriPositionIndex-1);
				string sTimestampString1 = sValues[nIndex].Substring(nPriPositionIndex+1);//Mmm dd hh:mm:ss month.day 시간  
				// A priority of -1 stops parsing with only PRI, the system fields and the raw text
				// set; the timestamp, host, tag and content stay at their initial values.
				m_nPRI = System.Int32.Parse(sPRIString);
				if(m_nPRI == -1)
				{
					return;
				}
				// Needs at least nIndex + 8 tokens in all; a shorter line throws
				// IndexOutOfRangeException from one of the indexed reads that follow.
				m_sTimeStamp.Append(sTimestampString1).Append(" ").Append(sValues[nIndex+1]).Append(" ").Append(sValues[nIndex+2]);
				//ex: Jan 11 11:11:23
				m_sTime = sValues[nIndex+2]; 
				m_sHostname = sValues[nIndex+3];
				//HOST 장비
				m_sAposHeaderVersion  = sValues[nIndex+4];
				//헤더 버전
				m_sAposTimeStamp = sValues[nIndex+5];
				//09.10.26.13:17:46
				m_sLogSequenceNumber = sValues[nIndex+6];
				m_sTag = sValues[nIndex+7];
				//apcm

				m_sHeader.Append("<").Append(sPRIString).Append(">");
				// The timestamp is appended straight after '>' with no space, matching the input
				// form, e.g. "<134>Jan 11 11:11:23 ".
				m_sHeader.Append(this.m_sTimeStamp).Append(" ");
				m_sHeader.Append(this.m_sHostname).Append(" ");
				m_sHeader.Append(this.m_sAposHeaderVersion).Append(" ");
				m_sHeader.Append(this.m_sAposTimeStamp).Append(" ");
				m_sHeader.Append(this.m_sLogSequenceNumber).Append(" ");
				m_sHeader.Append(this.m_sTag).Append(" ");
				
				//CM 로그
				if(m_sTag.Trim().CompareTo(APCM_TAG) == 0)
				{
					// Content is built before the indexed reads below, so a short apcm line has
					// already filled Content when the next line throws.
					for(int i=nIndex+8; i<sValues.Length; i++)
					{
						m_sContent.Append(" ").Append(sValues[i]);
					}
					// The apcm path needs at least nIndex + 13 tokens; with fewer, one of these
					// reads throws IndexOutOfRangeException.
					m_sCmHeaderVersion  = sValues[nIndex+8];
					m_sCategory= sValues[nIndex+9];
					m_sTaskId  = sValues[nIndex+10];
					m_sEventId = sValues[nIndex+11];
					m_sSubLevel = sValues[nIndex+12];

					string sTemp0 = "";
					// Starts at nIndex + 13, the first token after the five call-manager fields
					// read above (offsets 8 to 12).
					for(int i=nIndex+13; i<sValues.Length; i++)
					{
						// Every token gets a trailing space, so sTemp0 ends with a space and
						// ContentValue keeps it.
						sTemp0 = sTemp0 + sValues[i] + " ";
					}
					// Example: for sTemp0 "<a> <b> : v1|v2 ", nVp is 2 and nVp1 is 6.
					int nVp = sTemp0.IndexOf('>');
					int nVp1= sTemp0.IndexOf('>', nVp+1);
					// In the example this is "<a>".
					m_sObjectIds = sTemp0.Substring(0, nVp+1);
					m_sContentHeader.Append(m_sCmHeaderVersion).Append(" ");
					m_sContentHeader.Append(m_sCategory).Append(" ");
					m_sContentHeader.Append(m_sTaskId).Append(" ");
					m_sContentHeader.Append(m_sEventId).Append(" ");
					m_sContentHeader.Append(m_sSubLevel).Append(" ");
					m_sContentHeader.Append(m_sObjectIds).Append(" ");
					// In the example Substring(4, 6) adds "<b> : " to the content header.
					m_sContentHeader.Append(sTemp0.Substring(nVp+2, nVp1-nVp+2)).Append(" ");
					// In the example Substring(10) leaves "v1|v2 ". When sTemp0 is shorter than
					// these offsets reach, Substring throws ArgumentOutOfRangeException, which
					// reaches the constructor's caller.
					sTemp0 = sTemp0.Substring(nVp1+4);
					m_sContentValue = sTemp0;
					// Only this category is split into separate values; for other apcm categories
					// ContentValues stays null.
					if(m_sCategory.CompareTo(CGS_CLOG) == 0)
					{
						// In the example this gives "v1" and "v2 "; the last value keeps its
						// trailing space.
						ArrayList oDatas1 = Split('|', sTemp0);
						m_sContentValues = new string[oDatas1.Count];
						for(int i = 0; i < oDatas1.Count; i++)
						{
							m_sContentValues[i] = oDatas1[i].ToString();
						}
						oDatas1 = null;
					}
					sTemp0 = null;
				}
				else
				{
					// Lines without the apcm tag get only Content; the apcm fields keep their ""
					// or null defaults.
					for(int i=nIndex+8; i<sValues.Length; i++)
					{
						m_sContent.Append(" ").Append(sValues[i]);
					}
				}
				oDatas = null;
				sValues = null;
			}
			catch(Exception e)
			{
				// Writes the failure to the console, then passes it on so the constructor fails.
				Console.WriteLine(e.StackTrace.ToString()+": "+e.Message);
				throw e;
			}
		}

		private void prvParseSyslogData(byte[] oData, int nLength)
		{
			// The decoded text goes to the string overload, so both constructors parse
			// identically.
			string sReceiveLog = Encoding.UTF8.GetString(oData, 0, nLength);
			try
			{
				prvParseSyslogData(sReceiveLog);
			}
			catch(Exception e)
			{
				Console.WriteLine(e.StackTrace.ToString()+": "+e.Message);
				throw e;
			}
		}

		/// <summary>
		/// Splits sData on single characters. Each delimiter closes the current token even when it
		/// is empty, so "a||b" gives "a", "", "b". A trailing delimiter adds no empty last token,
		/// so "a|" gives only "a". A null sData throws inside the try; the exception is traced and
		/// an empty list is returned.
		/// </summary>
		public ArrayList Split(char cDelim, string sData)
		{
			StringBuilder oTempValue = new StringBuilder();
			ArrayList list = new ArrayList();

			try
			{
				for(int i=0; i<sData.Length; i++)
				{
					if(sData[i].CompareTo(cDelim) == 0)
					{
						list.Add(oTempValue.ToString());
						// Clears the builder so the next token starts empty.
						oTempValue.Remove(0, oTempValue.Length);
					}
					else
					{
						oTempValue.Append(sData[i]);
					}
				}
				// Adds the final token only when it has characters.
				if(oTempValue.Length > 0)
				{
					list.Add(oTempValue.ToString());
				}
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.StackTrace.ToString());
			}
			finally
			{
				oTempValue = null;
			}
			return list;
		}

		/// <summary>
		/// Takes the severity from the low three bits of a syslog PRI, e.g. 134 % 8 = 6 gives
		/// "Informational" and 131 % 8 = 3 gives "Error".
		/// </summary>
		public static string GetPRIString(int nPRI)
		{
			string sLevel = "";
			switch(nPRI%8)
			{
				case 0: 
					sLevel = "Fetal";
					break;
				case 1: 
					sLevel = "Alert";
					break;
				case 2: 
					sLevel = "Critical";
					break;
				case 3: 
					sLevel = "Error";
					break;
				case 4: 
					sLevel = "Warning";
					break;
				case 5: 
					sLevel = "Notice";
					break;
				case 6: 
					sLevel = "Informational";
					break;
				case 7: 
					sLevel = "Debug";
					break;
				// Only a negative nPRI reaches this branch, because C# % keeps the sign of the
				// dividend, e.g. -1 % 8 = -1.
				default: 
					sLevel = "Unknown";
					break;
			}
			return sLevel;
		}

		/// <summary>
		/// Matches case-insensitively and returns PRI_INFORMATION (134) for any name not listed,
		/// including "alert". "critical" maps to PRI_EMERGENCY (128), and "notice" shares 134 with
		/// "informational". A null argument throws NullReferenceException from ToLower.
		/// </summary>
		public static int getStringToPRI(string sPRIString)
		{
			int nPRI = PRI_INFORMATION;
			switch(sPRIString.ToLower())
			{
				case "fetal": 
					nPRI = PRI_EMERGENCY;
					break;
				case "emergency": 
					nPRI = PRI_EMERGENCY;
					break;
				case "critical": 
					nPRI = PRI_EMERGENCY;
					break;
				case "error": 
					nPRI = PRI_ERROR;
					break;
				case "warning": 
					nPRI = PRI_WARNING;
					break;
				case "informational":
					nPRI = PRI_INFORMATION;
					break;
				case "notice": 
					nPRI = PRI_INFORMATION;
					break;
				case "debug": 
					nPRI = PRI_DEBUG;
					break;
			}
			return nPRI;
		}

		/// <summary>
		/// Matches exact PRI values, not PRI % 8, so e.g. 142 gives "info", while 130 falls to
		/// "none".
		/// </summary>
		public static string GetCmSeverityString(int nPRI)
		{
			string sLevel = "";
			switch(nPRI)
			{
				case PRI_EMERGENCY:
					sLevel = "fetal";
					break;
				case PRI_ERROR: 
					sLevel = "error";
					break;
				case PRI_WARNING: 
					sLevel = "warn";
					break;
				case PRI_INFORMATION: 
				case PRI_TRACE_INFORMATIONAL: 
					sLevel = "info";
					break;
				case PRI_DEBUG: 
				case PRI_TRACE_DEBUG: 
					sLevel = "debug";
					break;
				case PRI_DEBUG_FINE: 
					sLevel = "fine";
					break;
				case PRI_DEBUG_FINEST: 
					sLevel = "finest";
					break;
				default: 
					sLevel = "none";
					break;
			}
			return sLevel;
		}

		/// <summary>
		/// Maps severity levels 0 to 7 to "n-name" labels, e.g. 3 gives "3-error"; any other value
		/// returns "".
		/// </summary>
		public static string GetEventLogLevelString(int nLevel)
		{
			string sLevel = "";
			switch(nLevel)
			{
				case LEVEL_EMERGENCY:
					sLevel = "0-emergency";
					break;
				case LEVEL_ALERT:
					sLevel = "1-alert";
					break;
				case LEVEL_CRITICAL: 
					sLevel = "2-critical";
					break;
				case LEVEL_ERROR: 
					sLevel = "3-error";
					break;
				case LEVEL_WARNING: 
					sLevel = "4-warning";
					break;
				case LEVEL_NOTICE: 
					sLevel = "5-notice";
					break;
				case LEVEL_INFORMATIONAL: 
					sLevel = "6-informational";
					break;
				case LEVEL_DEBUG: 
					sLevel = "7-debug";
					break;
			}
			return sLevel;
		}
	
		/// <summary>
		/// Returns "" for any code outside 0 to 12.
		/// </summary>
		public static string GetAddressTypeString(int nCode)
		{
			string sDesc = "";
			switch(nCode)
			{
				case AT_UNKNOWN_ADDRESS:
					sDesc = "UnknownAddress";
					break;
				case AT_MEDIA_ADDRESS:
					sDesc = "MediaAddress";
					break;
				case AT_PILOT_ADDRESS:
					sDesc = "PilotAddress";
					break;
				case AT_SERVICE_ADDRESS:
					sDesc = "ServiceAddress";
					break;
				case AT_PHONE_ADDRESS:
					sDesc = "PhoneAddress";
					break;
				case AT_ROUTE_ADDRESS:
					sDesc = "RouteAddress";
					break;
				case AT_PARK_ADDRESS:
					sDesc = "ParkAddress";
					break;
				case AT_PickupGroup_ADDRESS:
					sDesc = "PickupGroupAddress";
					break;
				case AT_CALLMANAGER_ADDRESS:
					sDesc = "CallManagerAddress";
					break;
				case AT_CLUSTER_ADDRESS:
					sDesc = "ClusterAddress";
					break;
				case AT_GLOBAL_ROUTE_ADDRESS:
					sDesc = "GlobalRouteAddress";
					break;
				case AT_GATEKEEPER_ADDRESS:
					sDesc = "GatekeeperAddress";
					break;
				case AT_DIALOUT_CONFERENCE_ADDRESS:
					sDesc = "DialoutConferenceAddress";
					break;
			}
			return sDesc;
		}
		/// <summary>
		/// Code 0 maps to "RoutingDevice"; codes outside 0 to 6 return "".
		/// </summary>
		public static string GetTerminalTypeString(int nCode)
		{
			string sDesc = "";
			switch(nCode)
			{
				case TT_UNKNOWN_TERMINAL:
					sDesc = "RoutingDevice";
					break;
				case TT_PHONE_TERMINAL:
					sDesc = "PhoneTerminal";
					break;
				case TT_IPPHONE_TERMINAL:
					sDesc = "IpPhoneTerminal";
					break;
				case TT_MEDIA_TERMINAL:
					sDesc = "MediaTerminal";
					break;
				case TT_CALLMANAGER_TERMINAL:
					sDesc = "CallManagerTerminal";
					break;
				case TT_CLUSTER_TERMINAL:
					sDesc = "ClusterTerminal";
					break;
				case TT_GATEKEEPER_TERMINAL:
					sDesc = "GatekeeperTerminal";
					break;
			}
			return sDesc;
		}

		/// <summary>
		/// Returns "" for codes outside 0 to 3.
		/// </summary>
		public static string GetCallTypeString(int nCode)
		{
			string sDesc = "";
			switch(nCode)
			{
				case NORMAL_CALL:
					sDesc = "Normal call";
					break;
				case CONFERENCE_CALL:
					sDesc = "Conference call";
					break;
				case THIRDPARTY_IN_CALL:
					sDesc = "Thirdparty in call";
					break;
				case THIRDPARTY_OUT_CALL:
					sDesc = "Thirdparty out call";
					break;
			}
			return sDesc;
		}

		/// <summary>
		/// Returns "" for codes outside 0 to 8.
		/// </summary>
		public static string GetCallStateString(int nCode)
		{
			string sDesc = "";
			switch(nCode)
			{
				case INITIATED:
					sDesc = "Initiated";
					break;
				case PROCEED:
					sDesc = "Proceed";
					break;
				case ALERTING:
					sDesc = "Alerting";
					break;
				case ESTABLISHED:
					sDesc = "Established";
					break;
				case FAILED:
					sDesc = "Failed";
					break;
				case DISCONNECTED:
					sDesc = "Disconnected";
					break;
				case HELD:
					sDesc = "Held";
					break;
				case PARKED:
					sDesc = "Parked";
					break;
				case WAITING:
					sDesc = "Waiting";
					break;
			}
			return sDesc;
		}

		/// <summary>
		/// Returns "" for any code not among the CAUSE_ constants.
		/// </summary>
		public static string GetCallStateCauseString(int nCode)
		{
			string sDesc = "";
			switch(nCode)
			{
				case CAUSE_NORMAL:
					sDesc = "Normal";
					break;
				case CAUSE_UNKNOWN:
					sDesc = "Unknown";
					break;
				case CAUSE_CALL_CANCELLED:
					sDesc = "Call cancelled";
					break;
				case CAUSE_DESTINATION_NOT_OBTAINABLE:
					sDesc = "Destination not obtainble";
					break;
				case CAUSE_INCOMPATIBLE_DESTINATION:
					sDesc = "Incompatible destination";
					break;
				case CAUSE_LOCKOUT:
					sDesc = "Lockout";
					break;
				case CAUSE_NEW_CALL:
					sDesc = "New call";
					break;
				case CAUSE_RESOURCES_NOT_AVAILABLE:
					sDesc = "Resources not available";
					break;
				case CAUSE_NETWORK_CONGESTION:
					sDesc = "Network congestion";
					break;
				case CAUSE_NETWORK_NOT_OBTAINABLE:
					sDesc = "Network not obtainable";
					break;
				case CAUSE_SNAPSHOT:
					sDesc = "Snapshot";
					break;
				case CAUSE_ALTERNATE:
					sDesc = "Alternate";
					break;
				case CAUSE_BUSY:
					sDesc = "Busy";
					break;
				case CAUSE_CALL_BACK:
					sDesc = "Call back";
					break;
				case CAUSE_CALL_NOT_ANSWERED:
					sDesc = "Call not answered";
					break;
				case CAUSE_CALL_PICKUP:
					sDesc = "Call pickup";
					break;
				case CAUSE_CONFERENCE:
					sDesc = "Conference";
					break;
				case CAUSE_DO_NOT_DISTURB:
					sDesc = "Do not disturb";
					break;
				case CAUSE_PARK:
					sDesc = "Park";
					break;
				case CAUSE_REDIRECTED:
					sDesc = "Redirected";
					break;
				case CAUSE_REORDER_TONE:
					sDesc = "Reorder tone";
					break;
				case CAUSE_TRANSFER:
					sDesc = "Transfer";
					break;
				case CAUSE_TRUNKS_BUSY:
					sDesc = "Trunks busy";
					break;
				case CAUSE_NO_ANSWER:
					sDesc = "No answer";
					break;
				case CAUSE_UNHOLD:
					sDesc = "Unhold";
					break;
				case CAUSE_HOLD_FROM_NETWORK:
					sDesc = "Hold from network";
					break;
				case CAUSE_UNHOLD_FROM_NETWORK:
					sDesc = "Unhold from network";
					break;
				case CAUSE_SESSION_PROGRESS:
					sDesc = "Session progress";
					break;
				case CAUSE_TRANSFER_BY_ACCP:
					sDesc = "Trasfer by ACCP";
					break;
				case CAUSE_NOT_ALLOWED:
					sDesc = "Not allowed";
					break;
				case CAUSE_NETWORK_NOT_ALLOWED:
					sDesc = "Network not allowed";
					break;
				case CAUSE_OBJECT_CREATED:
					sDesc = "Object created";
					break;
				case CAUSE_REMOTE_CALL_CLEAR:
					sDesc = "Remote call clear";
					break;
				case CAUSE_REMOTE_USER_BUSY:
					sDesc = "Remote user busy";
					break;
				case CAUSE_REMOTE_USER_NO_ANSWER:
					sDesc = "Remote user no answer";
					break;
				case CAUSE_REMOTE_TERMINATED:
					sDesc = "Remote terminated";
					break;
				case CAUSE_REMOTE_TIMEOUT:
					sDesc = "Remote timeout";
					break;
				case CAUSE_REMOTE_USER_NOT_FOUND:
					sDesc = "Remote user not found";
					break;
				case CAUSE_REMOTE_UNSUPPORT_MEDIA:
					sDesc = "Remote unsupport media";
					break;
				case CAUSE_LOCAL_USER_NOT_FOUND:
					sDesc = "Local user not found";
					break;
				case CAUSE_REMOTE_TRANSACTION_NOT_EXIST:
					sDesc = "Remote trasaction not exist";
					break;
				case CAUSE_REMOTE_SERVER_CALL_FAILURE:
					sDesc = "Remote server call failure";
					break;
				case CAUSE_REMOTE_FORBIDDEN:
					sDesc = "Remote forbidden";
					break;
				case CAUSE_REMOTE_NOT_ACCEPTABLE_HERE:
					sDesc = "Remote not acceptable here";
					break;
				case CAUSE_REMOTE_TEMPLRARILY_UNAVAILABLE:
					sDesc = "Remote templaraily unavailable";
					break;
				case CAUSE_REMOTE_INTERNAL_ERROR:
					sDesc = "Remote internal error";
					break;
				case CAUSE_REMOTE_NOT_IMPLEMENTED:
					sDesc = "Remote not implemeneted";
					break;
				case CAUSE_REMOTE_BAD_GATEWAY:
					sDesc = "Bad gateway";
					break;
				case CAUSE_REMOTE_SERVICE_UNAVAILABLE:
					sDesc = "Remote service unavailable";
					break;
			}
			return sDesc;
		}

		/// <summary>
		/// Returns "" for codes other than 1 to 4.
		/// </summary>
		public static string GetTraceKindString(int nCode)
		{
			string sDesc = "";
			switch(nCode)
			{
				case TK_PHONE_NUMBER:
					sDesc = "Phone Number";
					break;
				case TK_TERMINAL_IP:
					sDesc = "Terminal IP";
					break;
				case TK_TERMINAL_MAC_ADDRESS:
					sDesc = "Terminal MAC address";
					break;
				case TK_USER_NAME:
					sDesc = "User Name";
					break;
			}
			return sDesc;
		}

		/// <summary>
		/// Returns the received text as stored at the start of parsing, not the rebuilt Header and
		/// Content.
		/// </summary>
		public override string ToString()
		{
			return this.m_sReceiveLog;
		}
	}
}
