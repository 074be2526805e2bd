/*
 * Holds the console's shared static settings and names: directory paths built from base DNs, file
 * and folder paths under the program folder, smm.ini defaults, database and debug flags, directory
 * attribute names, and the enums and constants for devices, servers and conferences. The plain
 * static fields can be changed by any code at run time. The consts and enum members are fixed when
 * compiled, and many of them take the AP_MODEL_*, CMAT_*, CONFAT_* and related constants defined
 * in another part of Common. Field initializers in this file run in the order written, so a
 * derived path must come after the folder it combines.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using weltedex.ldap;

namespace weltedex.comm
{
	public partial class Common
	{
		/// <summary>
		/// Static reference to the main form; nothing here assigns it, so it reads null until some
		/// other code does.
		/// </summary>
		public static weltedex.ui.MainFrm Main;

		//****************************************************************************
		// Paths that no copy names: the pattern of the profile and cluster paths above
		// (read on use: static fields of the pieces initialize file by file, the paths of weltedex/src/weltedex/comm/Common.cs after these)
		//****************************************************************************
		public static string PATH_IVR_PROFILE { get { return "ou=ivr_profiles," + PATH_PROFILES; } }
		/// <summary>
		/// Each getter builds its DN on every read by putting one RDN in front of PATH_PROFILES, so
		/// the entry sits one level below it and always follows whatever PATH_PROFILES holds at
		/// that moment.
		/// </summary>
		public static string PATH_RECORDING_PROFILE { get { return "ou=recording_profiles," + PATH_PROFILES; } }
		public static string PATH_TRANSCODING_PROFILE { get { return "ou=transcoding_profiles," + PATH_PROFILES; } }
		/// <summary>
		/// The cluster paths add two RDNs to DN_BASE, the cluster OU inside its service OU;
		/// PATH_IVR_CLUSTER, for example, is ou=ivr_cluster,ou=ivr, followed by DN_BASE.
		/// </summary>
		public static string PATH_IVR_CLUSTER { get { return "ou=ivr_cluster,ou=ivr," + DN_BASE; } }
		/// <summary>
		/// PATH_RECORDING_PREFERENCE resolves to the recording_cluster OU, and PATH_RECORDING_GROUP
		/// to its sibling recording_group under the same ou=recording.
		/// </summary>
		public static string PATH_RECORDING_PREFERENCE { get { return "ou=recording_cluster,ou=recording," + DN_BASE; } }
		public static string PATH_RECORDING_GROUP { get { return "ou=recording_group,ou=recording," + DN_BASE; } }
		public static string PATH_TRANSCODING_CLUSTER { get { return "ou=transcoding_cluster,ou=transcoding," + DN_BASE; } }
		public static string PATH_RTP_PROXY_CLUSTER { get { return "ou=rtpproxy_cluster,ou=rtpproxy," + DN_BASE; } }
		/// <summary>
		/// These two hang off other base paths instead of DN_BASE: the attendant queue one level
		/// under PATH_ADDRESSES and the malicious call filter one level under PATH_APCM.
		/// </summary>
		public static string PATH_ATTENDANT_QUEUE { get { return "ou=attendant_queue," + PATH_ADDRESSES; } }
		public static string PATH_MALICIOUS_CALL_FILTER { get { return "ou=malicious_call_filter," + PATH_APCM; } }

		//****************************************************************************
		// Files and folders (cdr's names, built with Path.Combine under the program's folder)
		//****************************************************************************
		public static string SMM_FOLDER = Application.StartupPath;
		/// <summary>
		/// SMM_FOLDER is already set when this runs because it is declared above. Moving a derived
		/// path above the folder it combines would hand Path.Combine a null, throw
		/// ArgumentNullException and fail the type's initialization.
		/// </summary>
		public static string SMM_INI_FILENAME = Path.Combine(SMM_FOLDER, "smm.ini");
		public static string EVENT_SOURCE_FILENAME = Path.Combine(SMM_FOLDER, "event-source.xml");
		public static string LDAP_SERVERS_FILENAME = Path.Combine(SMM_FOLDER, "ldap-servers.xml");
		/// <summary>
		/// These are plain fields computed once, so assigning a new SMM_FOLDER later leaves the
		/// report, log, debug, alarm and cdr folders and every file under them pointing at the old
		/// folder.
		/// </summary>
		public static string REPORT_FOLDER = Path.Combine(SMM_FOLDER, "report");
		public static string EVENT_LOG_FOLDER = Path.Combine(SMM_FOLDER, "log");
		public static string DEBUG_FOLDER = Path.Combine(SMM_FOLDER, "debug");
		public static string SMM_ALARM_FOLDER = Path.Combine(SMM_FOLDER, "alarm");
		/// <summary>
		/// Built from SMM_ALARM_FOLDER, so for a startup folder X it is X\alarm\fault.wav.
		/// </summary>
		public static string SMM_FAULT_ALARM_FILENAME = Path.Combine(SMM_ALARM_FOLDER, "fault.wav");
		public static string CDR_FOLDER = Path.Combine(SMM_FOLDER, "cdr");
		public static string CDR_CONN_FILE = Path.Combine(CDR_FOLDER, "cdr.xml");
		/// <summary>
		/// REPORT_FOLDER is declared earlier in the list, so these two report files combine with a
		/// folder that is already set.
		/// </summary>
		public static string REPORT_HTML_FILENAME = Path.Combine(REPORT_FOLDER, "report.html");
		public static string REPORT_LOGO_FILENAME = Path.Combine(REPORT_FOLDER, "logo.jpg");
		/// <summary>
		/// Kept as text; 389 is the standard LDAP port.
		/// </summary>
		public static string LDAP_PORT = "389";
		public static string VERSION = "version 0.1";
		/// <summary>
		/// Read by ImgResource's constructor to trim the layout list, so it must hold its final
		/// value before ImgResource is first read.
		/// </summary>
		public static string SYSTEM_MODEL = "IPNext50_G2";

		//****************************************************************************
		// smm.ini settings (LocalLoginFrm.LoadDirectoryIniData; defaults it writes)
		//****************************************************************************
		public const int SMM_MODE_ADVANCED = 0;
		public const int SMM_MODE_EASY = 1;
		/// <summary>
		/// Starts in advanced mode (0); SMM_MODE_EASY is 1.
		/// </summary>
		public static int SMM_CURRENT_MODE = SMM_MODE_ADVANCED;
		/// <summary>
		/// Interval and count defaults. As mutable statics, a value changed at run time reaches
		/// every later reader without a restart, and nothing here checks for zero or negative
		/// values.
		/// </summary>
		public static int ACTIVE_CALL_INTERVAL = 10;
		public static int SESSION_REPORT_INTERVAL = 10;
		public static int PARTY_REPORT_INTERVAL = 10;
		public static int CONFERENCE_SNAPSHOT_INTERVAL = 5;
		public static int PRES_SESS_INTERVAL = 20;
		public static int PRES_UPDATE_SESS_COUNT = 10;
		public static int PRES_UPDATE_SESS_INTERVAL = 500;
		/// <summary>
		/// Line limits of the event and trace monitors, 1000 each by default.
		/// </summary>
		public static int EVENT_MONITOR_MAX_LINE = 1000;
		public static int TRACE_MONITOR_MAX_LINE = 1000;
		public static bool EVENT_MONITOR_SAVE = false;
		public static bool EVENT_COLOR_DISPLAY = true;
		public static bool DISPLAY_WARNING_ADDRESS_DUPLICATE = true;
		public static bool LOGIN_AUTHENTICATION = true;
		public static int LOG_DELETE_DAYS_INTERVAL = 3;
		public static int SMM_EVENT_PORT = 515;
		public static string EM_HOST = "127.0.0.1";
		public static int EM_CTRL_PORT = 9000;
		/// <summary>
		/// EVENT_SOURCE_T_CM must be a compile-time constant, as the const MANAGER below shows, so
		/// these two initializers do not depend on the order in which the partial files initialize.
		/// </summary>
		public static int EVENT_SOURCE_TYPE = EVENT_SOURCE_T_CM;
		public static int EVENT_APPLY_SOURCE_TYPE = EVENT_SOURCE_T_CM;
		/// <summary>
		/// Nested class so callers can write EVENT_SOURCE_TYPE_VALUE.MANAGER; it is the same value
		/// both source-type fields start with.
		/// </summary>
		public static class EVENT_SOURCE_TYPE_VALUE { public const int MANAGER = EVENT_SOURCE_T_CM; }
		public static int EVENT_IP_VERSION = 4;
		public static int FAULT_LEVEL = 131;
		public static int FAULT_BUFFER_SIZE = 1000;
		public static bool ALARM = true;
		public const int ALARM_MODE_ONLY_ONCE = 0;
		/// <summary>
		/// Starts as ALARM_MODE_ONLY_ONCE, value 0, the only play mode named here.
		/// </summary>
		public static int ALARM_PLAY_MODE = ALARM_MODE_ONLY_ONCE;
		/// <summary>
		/// Starts at the monitor level and keeps it until other code assigns a different UserLevel.
		/// </summary>
		public static UserLevel USER_LEVEL = UserLevel.ulMonitor;

		// Database (cdr's values; smm.ini [Database] overrides them)
		public static weltedex.db.DBManager DM = null;
		/// <summary>
		/// DM stays null until a DBManager is assigned, and DB_ENABLE starts false.
		/// </summary>
		public static string DB_NAME = "CDR";
		public static string DB_HOST = "127.0.0.1";
		public static int DB_PORT = 5432;
		public static string DB_ID = "postgres";
		public static string DB_PASSWORD = "<db-password>";
		public static bool DB_ENABLE = false;

		// Debug switches of util/DebugFrm; the two that DebugView holds are the same flags
		public static bool DEBUG_ACTIVE_CALL, DEBUG_ACTIVE_CONFERENCE, DEBUG_DIR_KEEPALIVE, DEBUG_DIR_KEEPALIVE_PRINT,
			DEBUG_EM_CHECKER, DEBUG_INSTALL, DEBUG_OPERATION;
		/// <summary>
		/// These two properties hold no value of their own: the getter and setter forward to
		/// DebugView's static fields, so a write through either class changes one flag. The flags
		/// on the line above are plain fields that start false.
		/// </summary>
		public static bool DEBUG_EXCEPTION { get { return weltedex.debug.DebugView.DEBUG_EXCEPTION; } set { weltedex.debug.DebugView.DEBUG_EXCEPTION = value; } }
		public static bool DEBUG_TEST { get { return weltedex.debug.DebugView.DEBUG_TEST; } set { weltedex.debug.DebugView.DEBUG_TEST = value; } }

		// Backup selections and Excel import (the wizard's flags)
		public static bool RECOVERY_CUSTOM_CALL_MANAGER_RESOURCE, RECOVERY_CUSTOM_SMART_DIRECTORY_DATA, RECOVERY_CUSTOM_SMM,
			RECOVERY_CUSTOM_MENT_FILES, RECOVERY_CUSTOM_RBT_FILES, RECOVERY_CUSTOM_UMS_FILES, RECOVERY_CUSTOM_IVR_FILES,
			RECOVERY_CUSTOM_CDR_FILES, RECOVERY_CUSTOM_UPGRADE_FILES;
		/// <summary>
		/// The RECOVERY_CUSTOM_* flags above all start false. The Excel import modes are 0 for add
		/// and 1 for upgrade, and EXCEL_MODE starts at add.
		/// </summary>
		public const int EXCEL_IMPORT_MODE_ADD = 0;
		public const int EXCEL_IMPORT_MODE_UPGRADE = 1;
		public static int EXCEL_MODE = EXCEL_IMPORT_MODE_ADD;
		/// <summary>
		/// Version checking is on by default; FAIL_VERSION_CHECK is its failure text.
		/// </summary>
		public static bool VERSION_CHECK = true;
		public const string FAIL_NUMBER_CHECK = "Number check failed";
		public const string FAIL_GROUP_CHECK = "Group check failed";
		public const string FAIL_USERID_CHEKCK = "User ID check failed";
		public const string FAIL_VERSION_CHECK = "Version check failed";
		/// <summary>
		/// Enum members need compile-time values, so the constants used in these one-member enums
		/// are consts. Casting AP_MODEL_PROXY_SERVER to ENUM_DEVICE_MODEL_TYPES, for example, gives
		/// dt_ProxyServer.
		/// </summary>
		public enum ENUM_DEVICE_MODEL_TYPES { dt_ProxyServer = AP_MODEL_PROXY_SERVER }
		public enum ENUM_TERMINAL_TYPES { tt_ProxyServer = CMAT_TERT_PROXY_SERVER }
		public enum ENUM_REGISTRATION_TYPES { rt_In = CMAT_REGT_STATIC_REGISTRATION }
		public enum ENUM_SIGNALLING_PROTOCOL_TYPES { sigpt_SIP = CMAT_SIG_PROTOCOL_SIP }
		/// <summary>
		/// Values follow the constants, not the member names: ManagerServer is AP_MODEL_CM,
		/// MediaServer is AP_MODEL_AUTO_UPGRADE_SERVER and CallServer is AP_MODEL_MEDIA_SERVER.
		/// Casting an apatModelT number to this enum names it by that mapping.
		/// </summary>
		public class Model { public enum apatModelT { ManagerServer = AP_MODEL_CM, MediaServer = AP_MODEL_AUTO_UPGRADE_SERVER, CallServer = AP_MODEL_MEDIA_SERVER } }

		//****************************************************************************
		// Directory attribute and class names (the names the other code writes literally)
		//****************************************************************************
		public const string OBJECT_CLASS = "objectClass";
		/// <summary>
		/// Exact attribute and object class strings used as keys when reading and writing entries,
		/// the way ExportUMS looks up umatTag. Changing a string here changes every lookup that
		/// goes through the constant, but not lookups that write the name literally.
		/// </summary>
		public const string COMMON_NAME = "cn";
		public const string TAG = "apatTag";
		public const string CISCO_DEVICE = "apocDevice";
		/// <summary>
		/// CISCO_DEVICE and CISCO_DEVICEENTRY hold the same string, as do CISCO_MODELT and
		/// APAT_MODELT below. They are separate constants, so editing one leaves the other as it
		/// was.
		/// </summary>
		public const string CISCO_DEVICEENTRY = "apocDevice";
		public const string CISCO_DEVICEMODEL = "apocModel";
		public const string CISCO_DEVICEPOOL = "cmocDevicePool";
		public const string CISCO_DEVPROFILE = "apocDevProfile";
		public const string CISCO_NETWORKDOMAIN = "cmocNetworkDomain";
		/// <summary>
		/// The same cmocAddress string is also CMOC_ADDRESS further down, for the voice mail
		/// service address.
		/// </summary>
		public const string CISCO_ROUTEADDRESS = "cmocAddress";
		public const string CISCO_ROUTINGGROUP = "cmocRoutingGroup";
		public const string CISCO_IP = "apatIpAddress";
		public const string CISCO_IP6 = "apatIp6Address";
		public const string CISCO_MODELT = "apatModelT";
		public const string APAT_MODELT = "apatModelT";
		public const string CISCO_NETDOMAIN = "apatNetDomain";
		public const string APAT_PROPERTY = "apatProps";
		public const string APAT_STATUS = "apatSscpStatus";
		public const string CM_TERMINAL = "cmocTerminal";
		public const string CM_TERMINAL_IP = "cmatIp";
		public const string CM_TERMINAL_ID = "cmatTerminalId";
		public const string CM_TERMINAL_6ID = "cmatTerminal6Id";
		public const string CM_TERMINAL_REF = "cmatTerminalRef";
		/// <summary>
		/// Same string as CM_TERMINAL_REF on the line above.
		/// </summary>
		public const string ATTRIBUTE_TERMINAL_REF = "cmatTerminalRef";
		public const string TERMINAL_STATE = "cmatTerminalState";
		public const string TERMINAL_TYPE = "cmatTerminalT";
		public const string CM_DEVICE_ADDRESS = "cmatAddressId";
		public const string CM_DEVICE_REGADDR = "cmatRegAddressRef";
		public const string CM_DEVICE_REG_CM = "cmatRegCM";
		public const string CM_DEVICEPOOL_ID = "apatDevicePoolId";
		public const string CM_DEVICE_REGFLAG = "cmatRegFlag";	// ? no other reader
		public const string CM_DEVICE_REGINFO = "cmatRegInfo";	// ? no other reader
		public const string CM_DEVICE_ID = "cmatTerminalIdList";
		public const string CM_PROFILE_REF = "cmatCmProfileRef";
		public const string CM_PREF_PROFILE = "cmocPrefProfile";
		public const string GK_CM_LIST = "cmatCmList";
		public const string GK_PREFERENCE_ID = "cmatPrefProfileId";
		public const string CM_ROUTETRUNK_ID = "cmatTrunkId";
		public const string CM_ROUTE_TRUNKID = "cmatRouteTrunks";
		public const string CM_TRUNKLIST = "cmatTrunkList";
		/// <summary>
		/// Same attribute as ATTR_KEY_ADDRESST further down.
		/// </summary>
		public const string ROUTE_ADDRESS_TYPE = "cmatAddressT";
		public const string CONFERENCE_RESOURCEREF = "confatProfileRef";
		public const string PRESENCE_REF = "psatProfileRef";
		public const string PRESENCE_PREFPROFILE = "msocPsPrefProfile";
		public const string PRESENCE_PREFLIST = "msatPsPrefList";
		public const string MEDIA_REF = "mdatProfileRef";
		public const string MEDIA_CLUSTER = "mdocMediaCluster";
		public const string MEDIA_MSLIST = "mdatMSList";
		/// <summary>
		/// The UMS profile reference attribute; ExportUMS instead reads umatTag and umatProps from
		/// the global configuration entries.
		/// </summary>
		public const string UMSPROFILE = "umatProfileRef";
		public const string UMS_MAIL_CLUSTER = "umocMailCluster";
		public const string UMS_UMSLIST = "umatUMSList";
		public const string RTPPROXY_PROFILEREF = "rpatProfileRef";
		public const string CM_RECORDING_REF = "recatProfileRef";
		/// <summary>
		/// Recording profiles and IVR clusters share the object class apocPreference and the list
		/// attribute apatList. A filter on the class alone matches both, and only the search base,
		/// such as PATH_RECORDING_PREFERENCE or PATH_IVR_CLUSTER, tells them apart.
		/// </summary>
		public const string CM_RECORDING_PROFILE = "apocPreference";
		public const string CM_RECORDING_LIST = "apatList";
		public const string IVRPROFILE = "ivratProfileRef";
		public const string IVRCLUSTERPROFILE = "apocPreference";
		public const string IVR_LIST = "apatList";
		public const string IVRPROFILE_OWNER = "apatOwner";
		// Voice mail service address (services/cm/service)
		public const string CMOC_ADDRESS = "cmocAddress";
		public const string ATTR_KEY_TAG = "cmatTag";
		public const string ATTR_KEY_ADDRESSSTRING = "cmatAddressString";
		public const string ATTR_KEY_ADDRESST = "cmatAddressT";
		public const string ATTR_KEY_ENABLE = "cmatEnable";
		public const string ATTR_KEY_IVRSERVICENAME = "cmatIvrServiceName";
		public const string ATTR_KEY_PARTITIONID = "cmatPartitionId";
		public const string ATTR_KEY_PROPS = "cmatProps";
		public const string PROPS_KEY_VIDEO_CODEC = "video.codec";
		public const string PROPS_KEY_FRAMEPACKET = "frame.packet";
		// apatProps keys of a device (the keys CmDataFactory reads from the same string)
		public const string HTTP_ID = "http.id";
		/// <summary>
		/// These are dotted keys inside a device's apatProps value, not attribute names.
		/// </summary>
		public const string HTTP_PWD = "http.pwd";
		public const string HTTP_PORT = "http.port";
		public const string HTTP_AUTH = "http.auth";
		public const string FTP_CTRL_PORT = "ftp.ctrl.port";
		public const string FTP_PASSIVE = "ftp.passive";
		/// <summary>
		/// The boolean texts are upper case: STR_FALSE and FALSE are the same string and ENABLE
		/// equals TRUE. An ordinal comparison with them does not match lower-case true or false.
		/// </summary>
		public const string STR_FALSE = "FALSE";
		public const string TRUE = "TRUE";
		public const string FALSE = "FALSE";
		public const string ENABLE = "TRUE";
		/// <summary>
		/// SPACE holds an underscore, not a blank.
		/// </summary>
		public const string SPACE = "_";
		public const string CAPTION_CONFIRM = "Confirm";
		public const string CAPTION_ERROR = "Error";
		public const string CAPTION_WARNING = "Warning";
		public const string ANNIVERSARIE_HOLIDAY_STRING = "Anniversary";
		public const string MN_GENERAL_IP_PHONE = "General IP Phone";

		//****************************************************************************
		// Model, terminal and state values (apatModelT / cmatTerminalT / cmatAddressT)
		//****************************************************************************
		public const int CALL_MANAGER = AP_MODEL_CM;
		/// <summary>
		/// Int aliases of the AP_MODEL_* ids. CALL_MANAGER and DT_CM are equal, as are IP_PHONE and
		/// DT_ATS_GATEWAY and CIPC and DT_ATSMG_GATEWAY, so one switch cannot list both names of a
		/// pair as case labels.
		/// </summary>
		public const int MCU = AP_MODEL_MCU;
		public const int PRESENCE = AP_MODEL_PRESENCE_SERVER;
		public const int MEDIA = AP_MODEL_MEDIA_SERVER;
		public const int UMS = AP_MODEL_UMS_SERVER;
		public const int RTPPROXY = AP_MODEL_RTP_PROXY;
		public const int RECORDING = AP_MODEL_RECORDING_SERVER;
		public const int IVR = AP_MODEL_IVR_SERVER;
		public const int TRANSCODING = AP_MODEL_TRANSCODING_SERVER;
		public const int IP_PHONE = AP_MODEL_IPPHONE;
		public const int CIPC = AP_MODEL_GENERAL_IPPHONE;
		public const int PHONE = CMAT_TERT_PHONE;
		/// <summary>
		/// ROUTE and DNPATTERN are both CMAT_ADDRT_ROUTE_ADDRESS, so an address of that type
		/// matches either.
		/// </summary>
		public const int ROUTE = CMAT_ADDRT_ROUTE_ADDRESS;
		public const int DNPATTERN = CMAT_ADDRT_ROUTE_ADDRESS;
		public const int DEVICE_STATE_INSERVICE = TERMINAL_STATE_IN_SERVICE;
		public const int DEVICE_STATE_ON = TERMINAL_STATE_OUT_OF_SERVICE;
		public const int DT_CM = AP_MODEL_CM;
		public const int DT_GATEWAY = AP_MODEL_GATEWAY;
		public const int DT_MG_GATEWAY = AP_MODEL_GENERAL_GATEWAY;
		public const int DT_ATS_GATEWAY = AP_MODEL_IPPHONE;	// the phone pair of GATEWAY / MG_GATEWAY (general): counted as terminals
		public const int DT_ATSMG_GATEWAY = AP_MODEL_GENERAL_IPPHONE;
		public const int DT_GATEKEEPER = AP_MODEL_GATE_KEEPER;
		public const int DT_PROXY_SERVER = AP_MODEL_PROXY_SERVER;
		public const int DT_BELL_GATEWAY = AP_MODEL_TRUNK;
		public const int DT_MCD_SERVER = AP_MODEL_AUTO_UPGRADE_SERVER;
		public const int DT_BROADCAST_SERVER = AP_MODEL_BROADCASTING_SERVER;
		// columns of the device summary table (device/DeviceSummaryFrm)
		public const int SS_CM = 2;
		/// <summary>
		/// Column indexes run from 2 (SS_CM) to 5 (SS_TERMINAL); columns 0 and 1 have no constant
		/// here.
		/// </summary>
		public const int SS_SERVER = 3;
		public const int SS_TRUNK = 4;
		public const int SS_TERMINAL = 5;
		public const int IP_IPv4 = CMAT_NET_PROTOCOL_4;
		public const int IP_IPv6 = CMAT_NET_PROTOCOL_6;
		// columns of the remote call manager list (device/RemoteCmFrm)
		public enum DEVICE_DETAIL { dtName = 0, dtIP = 3, dtDevicePool = 4, dtDescr = 5 }
		/// <summary>
		/// DEVICE_DETAIL above names only columns 0, 3, 4 and 5, leaving 1 and 2 unnamed. EDIT_MODE
		/// takes the implicit values ADD 0 and UPDATE 1.
		/// </summary>
		public enum EDIT_MODE { ADD, UPDATE }
		public enum CONFERENCE_TYPE { USER = CMAT_CT_DIALOUT }
		/// <summary>
		/// Members take the CMAT_TERT_* terminal types, so casting a cmatTerminalT value names it;
		/// CMAT_TERT_GATEWAY, for example, becomes VOICE_SIP_FXS.
		/// </summary>
		public enum TerminalType { TRUNK = 1, SIP = CMAT_TERT_PHONE, TERMINAL = CMAT_TERT_IPPHONE, VOICE_SIP_FXS = CMAT_TERT_GATEWAY,
			CM_KEEPALIVE = CMAT_TERT_CM, DIGITAL_TELEPHONE = CMAT_TERT_GENERAL_IPPHONE, VOICE_SIP_FXO = CMAT_TERT_GENERAL_GATEWAY }
		/// <summary>
		/// Several members share a value: CMAT_IN_SERVICE, CMAT_REGISTERED, CMAT_UP and CMAT_TRUNK
		/// are all 1, and CMAT_UNREGISTERED and CMAT_DOWN are 2. Comparisons still work, but
		/// ToString of such a value may give any of its names, and a switch cannot use two of them
		/// as labels.
		/// </summary>
		public enum CMAT { CMAT_IN_SERVICE = 1, CMAT_REGISTERED = 1, CMAT_UP = 1, CMAT_UNREGISTERED = 2, CMAT_DOWN = 2,
			CMAT_DISABLED = TERMINAL_STATE_DISABLE, CMAT_TRUNK = 1, CMAT_H323_USER = CMAT_TERT_GATE_KEEPER, CMAT_TRUNK_GROUP = CMAT_TERT_PROXY_SERVER }
		/// <summary>
		/// Plain int constants 1 to 5 rather than an enum, so they compare with an int without a
		/// cast.
		/// </summary>
		public static class Cmat { public const int AT_ICANS_DIRECT = 1, AT_INTERNAL = 2, AT_STATIC = 3, AT_NETMGRCENTER = 4, AT_EXTERNAL = 5; }
		/// <summary>
		/// EntryType and USER_TYPE both take CLdapEntry's TYPE_* values, so an entry type converts
		/// to USER_TYPE with a plain cast; USER_TYPE has no DEVICE member.
		/// </summary>
		public static class EntryType { public const int USER = CLdapEntry.TYPE_USER, OU = CLdapEntry.TYPE_OU, GROUP = CLdapEntry.TYPE_GROUP, DEVICE = CLdapEntry.TYPE_DEVICE; }
		// the model ids of the older model list that RemoveOuEntrys reads; servers follow the AP_MODEL_* ids in order
		public enum ModelType { CM = 1, CCS = 2, ipSeries = 3, AD300PST = 4, GATEKEEPER = 5, MEDIASERVER = 6, cmIpVoice = 7, AD200AST = 8,
			/// <summary>
			/// Members 1 to 16 are literals and TRUNK takes AP_MODEL_TRUNK, so for example 13 casts
			/// to UMS.
			/// </summary>
			FTPSERVER = 9, BROADCASTINGSERVER = 10, DAS = 11, AMS = 12, UMS = 13, RPS = 14, TAPIGW = 15, SOFTSWITCH = 16, TRUNK = AP_MODEL_TRUNK }
		public enum ConferenceType { AD_HOC = CMAT_CT_ADHOC }
		/// <summary>
		/// SERVER_STATE follows the SERVER_STATE_* constants while SERVER_STATUS uses the literals
		/// 1 and 2, so each should be compared only with values of its own kind.
		/// </summary>
		public enum SERVER_STATE { SS_DISABLE = SERVER_STATE_DISABLE, SS_IN_SERVICE = SERVER_STATE_IN_SERVICE, SS_OUT_OF_SERVICE = SERVER_STATE_OUT_OF_SERVICE }
		public enum SERVER_STATUS { SS_IN_SERVICE = 1, SS_OUT_OF_SERVICE = 2 }
		public enum SERVER_LOCATION { SL_LOCAL = 1, SL_REMOTE = 2, SL_MUTUAL = 3 }
		public enum USER_TYPE { UT_USER = CLdapEntry.TYPE_USER, UT_ORGANIZATION = CLdapEntry.TYPE_OU, UT_USER_GROUP = CLdapEntry.TYPE_GROUP }
		public enum HUNT_ATTRIBUTE_SEARCH_TYPE { HAST_PREFERENCE = CMAT_HUNTMODE_PREFERENCE, HAST_SIMULTANEOUS = CMAT_HUNTMODE_SIMULTANEOUS, HAST_RANDOM = CMAT_HUNTMODE_RANDOM }
		public enum ADDRESS_REG_TYPE { ART_REG = 1 }
		/// <summary>
		/// ML_KR is 1 and ML_EN is 2; 0 has no name, so a default MEDIA_LANGUAGE value is neither
		/// language.
		/// </summary>
		public enum MEDIA_LANGUAGE { ML_KR = 1, ML_EN = 2 }
		public enum MEDIA_FILE_TYPE { MFT_AUDIO = CONFAT_MT_AUDIO, MFT_VIDEO = CONFAT_MT_VIDEO }
		/// <summary>
		/// No initializers, so the values are 0 to 5 in the order written: MST_AUDIO_G711 is 0 and
		/// MST_VIDEO_H264 is 5. Inserting a member shifts every later value.
		/// </summary>
		public enum MEDIA_SESSION_TYPE { MST_AUDIO_G711, MST_AUDIO_G729, MST_AUDIO_AMR_NB, MST_VIDEO_H261, MST_VIDEO_H263, MST_VIDEO_H264 }	// ?
		/// <summary>
		/// Members take the VOIP_CODEC_* constants, so a cast from a stored codec number names it;
		/// the video enum below does the same with VIDEO_CODEC_*.
		/// </summary>
		public enum MEDIA_AUDIO_CODEC_TYPE { MACT_G711A = VOIP_CODEC_G711A, MACT_G711U = VOIP_CODEC_G711U, MACT_G7231_53 = VOIP_CODEC_G7231_53,
			MACT_G7231_63 = VOIP_CODEC_G7231_63, MACT_G729A_8 = VOIP_CODEC_G729A_8 }
		public enum MEDIA_VIDEO_CODEC_TYPE { MVCT_MPEG4 = VIDEO_CODEC_MPEG4, MVCT_H261 = VIDEO_CODEC_H261, MVCT_H263 = VIDEO_CODEC_H263, MVCT_H264 = VIDEO_CODEC_H264 }
		// result codes of the UMS mail box commands (weltedex.sscp.manager.SscpResultCode)
		public enum SSCP_ERROR { SSCP_ERR_ADDRESS_NOT_FOUND = 21, SSCP_ERR_MESSAGEBOX_ALREADY_EXIST = 27, SSCP_ERR_MESSAGEBOX_NOT_EXIST = 28,
			/// <summary>
			/// The codes skip numbers, such as 22 to 26 and 34 to 45, so casting one of those gives
			/// an unnamed value whose ToString is just the number.
			/// </summary>
			SSCP_ERR_MESSAGEBOX_CANNOT_DELETE = 29, SSCP_ERR_MESSAGEBOX_CANNOT_WRITE = 30, SSCP_ERR_MESSAGE_NOT_EXIST = 31,
			SSCP_ERR_MESSAGE_CANNOT_DELETE = 32, SSCP_ERR_MESSAGE_CANNOT_WRITE = 33, SSCP_ERR_LDAP_SEARCH_FAIL = 46 }

		//****************************************************************************
		// Conference control (the CONFAT_* values and the party/session strings of the rooms)
		//****************************************************************************
		public enum CONFERENCE_LAYOUT_MODE { CLM_AUTO_SYMM = CONFAT_LM_AUTO_SYMM, CLM_AUTO_ASYM = CONFAT_LM_AUTO_ASYMM }
		/// <summary>
		/// CONFERENCE_LAYOUT_MODE above has no member for CONFAT_LM_MANUAL; only the const
		/// CONFERENCE_LAYOUT_MODE_MANUAL below names it.
		/// </summary>
		public enum CONFERENCE_ARRANGEMENT_MODE { CAM_DYNAMIC = CONFAT_LA_DYNAMIC, CAM_FIXED = CONFAT_LA_FIXED, CAM_FIXED_CENTER_RESERVED = CONFAT_LA_FIXED_CENTER_RESV }
		public enum CONFERENCE_OPTION { CFO_SET = 1 }
		/// <summary>
		/// User classes from chair to audience; the CONFERENCE_CLASS_* constants below carry the
		/// same five values.
		/// </summary>
		public enum PARTY_USER_CLASS { PUC_CHAIRPERSON = CONFAT_UC_CHAIR, PUC_OPERATOR_VISIBLE = CONFAT_UC_OPER_VISIBLE,
			PUC_OPERATOR_INVISIBLE = CONFAT_UC_OPER_INVISIBLE, PUC_PARTICIPANT = CONFAT_UC_PARTICIPANT, PUC_AUDIENCE = CONFAT_UC_AUDIENCE }
		public enum PARTY_MEDIA_TYPE { PMT_AUDIO = CONFAT_PMT_AUDIO, PMT_AUDIO_SEAT_RESERVED = CONFAT_PMT_AUDIO_SEAT_RESV, PMT_VIDEO = CONFAT_PMT_VIDEO }
		/// <summary>
		/// PSTATE_NORESPONSE is the connecting state, so a party still being called shows as no
		/// response.
		/// </summary>
		public enum PARTY_STATE { PSTATE_JOINED = PARTY_STTS_CONNECTED, PSTATE_NORESPONSE = PARTY_STTS_CONNECTING, PSTATE_LEFT = PARTY_STTS_NOT_CONNECTED }
		/// <summary>
		/// Const int copies of the enum values above, usable as switch labels and in int
		/// comparisons without a cast.
		/// </summary>
		public const int CONFERENCE_LAYOUT_MODE_AUTO_SYMMETRIC = CONFAT_LM_AUTO_SYMM;
		public const int CONFERENCE_LAYOUT_MODE_AUTO_ASYMMETRIC = CONFAT_LM_AUTO_ASYMM;
		public const int CONFERENCE_LAYOUT_MODE_MANUAL = CONFAT_LM_MANUAL;
		public const int CONFERENCE_ARRANGE_MODE_DYNAMIC = CONFAT_LA_DYNAMIC;
		public const int CONFERENCE_ARRANGE_MODE_FIXED_ORDER = CONFAT_LA_FIXED;
		public const int CONFERENCE_ARRANGE_MODE_FIXED_CENTER_RESERVED = CONFAT_LA_FIXED_CENTER_RESV;
		public const int CONFERENCE_CLASS_CHAIR = CONFAT_UC_CHAIR;
		public const int CONFERENCE_CLASS_OPERATOR = CONFAT_UC_OPER_VISIBLE;
		public const int CONFERENCE_CLASS_INV_OPERATOR = CONFAT_UC_OPER_INVISIBLE;
		public const int CONFERENCE_CLASS_PARTICIPATE = CONFAT_UC_PARTICIPANT;
		public const int CONFERENCE_CLASS_AUDIENCE = CONFAT_UC_AUDIENCE;
		/// <summary>
		/// CONFERENCE_VIDEO and CONFERENCE_MEDIA_TYPE_VIDEO are the same party media type.
		/// CONFERENCE_MEDIA_VIDEO two lines down is a session media type from a different constant
		/// set, so the two kinds must not be mixed.
		/// </summary>
		public const int CONFERENCE_VIDEO = CONFAT_PMT_VIDEO;
		public const int CONFERENCE_MEDIA_TYPE_VIDEO = CONFAT_PMT_VIDEO;
		public const int CONFERENCE_MEDIA_VIDEO = CONFAT_MT_VIDEO;	// session media type: 1 audio, 2 video (SessionProcess's images, GetConferenceMediaTypeString)
		public const int CONFERENCE_MUTE = AV_MUTE;
		public const int CONFERENCE_UNMUTE = AV_UNMUTE;
		public const int CONFERENCE_FLOOR_FULL_SCREEN_ENABLE = 1;
		public const int CONFERENCE_PARTY_CONNECTED = PARTY_STTS_CONNECTED;
		public const int CONFERENCE_PARTY_NOT_CONNECTED = PARTY_STTS_NOT_CONNECTED;
		/// <summary>
		/// AD_HOC matches ConferenceType.AD_HOC; meet-me has only this constant.
		/// </summary>
		public const int CONFERENCE_TYPE_AD_HOC = CMAT_CT_ADHOC;
		public const int CONFERENCE_TYPE_MEET_ME = CMAT_CT_MEETME;
		/// <summary>
		/// A seat position of -1 marks a party that is not shown.
		/// </summary>
		public const int CONF_PARTY_POSITION_INVISIBLE = -1;
		/// <summary>
		/// Separators of the session and party info strings: pairs split on &amp; and each pair on
		/// =, so addr.id=A&amp;class=C yields the keys addr.id and class.
		/// </summary>
		public const char CONFERENCE_SSC_DELIMTER = '&';
		public const char CONFERENCE_SSC_EQUAL = '=';
		/// <summary>
		/// Party keys are matched exactly as written: addrNum is camel case, while the others are
		/// dotted lower case.
		/// </summary>
		public const string CONF_PARTY_ATTR_ADDR_ID = "addr.id";
		public const string CONF_PARTY_ATTR_ADDR_NUM = "addrNum";
		public const string CONF_PARTY_ATTR_USER_CLASS = "class";
		public const string CONF_PARTY_ATTR_MEDIA_TYPE = "media.type";
		public const string CONF_PARTY_ATTR_SEAT_POS = "seat.pos";
		public const string CONF_PARTY_ATTR_DISPLAY_NAME = "display.name";
		public const string STR_CONF_SESSION_ATTR_LAYOUT_MODE = "layout.mode";
		public const string STR_CONF_SESSION_ATTR_LAYOUT_TYPE = "layout.type";
		public const string STR_CONF_SESSION_ATTR_ARRANGE_MODE = "layout.arrange";
		/// <summary>
		/// Object class and attributes of a conference entry: its address string, and the session
		/// and participant info strings that the keys above describe.
		/// </summary>
		public const string STR_CONFERENCE_OBJ_CLASS = "cmocConference";
		public const string STR_CONFERENCE_ATTR_CONF_ADDR_STRING = "cmatConfAddressString";
		public const string STR_CONFERENCE_ATTR_SESSION_INFO = "confatSessionInfo";
		public const string STR_CONFERENCE_ATTR_PARTICIPANT_INFO = "confatParticipantInfo";
		// indexes into ActiveConferencePanel.imgConferenceImageList (the ones process/PartyProcess uses)
		public const int IMG_LIST_IDX_USER_PARTY = 0, IMG_LIST_IDX_USER_CHAIR = 1, IMG_LIST_IDX_AUDIO = 4, IMG_LIST_IDX_VIDEO = 5,
			IMG_LIST_IDX_USER_OPERATOR = 11, IMG_LIST_IDX_USER_OPERATOR_INV = 12, IMG_LIST_IDX_USER_AUDIENCE = 13,
			IMG_LIST_IDX_AUDIO_MUTE = 14, IMG_LIST_IDX_VIDEO_MUTE = 15, IMG_LIST_IDX_YELLOW_ARROW = 16;
		// layout codes in the order of InitVideoLayoutList, the order of ImgResource.imgVideoLayout
		public static string[] LayoutCode = { "A1_A", "A2_A", "A2_B", "A2_C", "S4", "A3_A", "A3_B", "A3_C", "A4_A", "A4_B", "A5_A", "A5_B",
			"A6_A", "A6_B", "A7_A", "S9", "A8_A", "A8_B", "A9_A", "A9_B", "A11_A", "A12_A", "S16", "A16_A", "A20_A", "S25", "A28_A",
			"S36", "A48_A", "S64" };
		/// <summary>
		/// LayoutCode above holds 30 codes, index 0 to 29, and a code's index pairs it with the
		/// image at the same index, so index 4 is S4; inserting a code shifts every later pair. The
		/// IMG_LIST_IDX_* values skip 2, 3 and 6 to 10. LayoutHash starts empty and nothing in this
		/// part fills it.
		/// </summary>
		public static Hashtable LayoutHash = new Hashtable();
		/// <summary>
		/// Backing field of ImgResource; null until the first read.
		/// </summary>
		private static weltedex.ui.services.conference.ImageResource m_oImgResource;
		// made on first use: its constructor trims the layout list by SYSTEM_MODEL, known after login
		public static weltedex.ui.services.conference.ImageResource ImgResource
		{
			get
			{
				// Created on the first read only, and later reads return the same object, so its
				// layout list keeps the SYSTEM_MODEL seen at that first read.
				if (m_oImgResource == null)
					m_oImgResource = new weltedex.ui.services.conference.ImageResource();
				return m_oImgResource;
			}
		}
	}
}
