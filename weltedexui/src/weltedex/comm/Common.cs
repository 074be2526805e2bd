/*
 * Holds the shared constants and static helpers for an LDAP-backed management client. Most of it
 * is groups of integer and string codes: model names, device, address and conference settings,
 * codec numbers and media-conversion error codes. Small switch functions turn several of those
 * codes into display labels. Other helpers work on comma-separated DN strings, and one builds a
 * slash-separated tree path by asking CManager for unit entries and using their "st" text as
 * display names. The update helpers read a numeric counter from an entry and write it back
 * incremented with wrap-around, and UpdateLastModToUsers repeats that up the chain of "ou="
 * ancestors. The class keeps no mutable state, so callers need no set-up order.
 */
using System;
using System.Collections;

using System.Text;

using weltedex.ldap;
using static weltedex.debug.DebugView;

namespace weltedex.comm
{
	/// <summary>
	/// Jad common definition
	/// </summary>
	public partial class Common
	{
		//****************************************************************************
		// MODEL TYPE 
		//****************************************************************************
		public const string MT_VP350 = "VP350"; 
		/// <summary>
		/// Model type names are kept as strings, apart from the integer AP_MODEL_* codes further
		/// down; nothing in this class maps one group to the other.
		/// </summary>
		public const string MT_VP500 = "VP500";
		
		public const string MT_MC1000 = "MC1000";
		public const string MT_MC1500 = "MC1500";
		public const string MT_MC3000 = "MC3000";
		public const string MT_MC5000 = "MC5000";

		public const string MT_IPNEXT = "IPNEXT";

		public const string MT_IPNEXT200 = "IPNEXT200";
		public const string MT_IPNEXT500 = "IPNEXT500";
		public const string MT_IPNEXT5000 = "IPNEXT5000";
		public const string MT_IPNEXT3000 = "IPNEXT3000";
		public const string MT_IPNEXT2640W = "IPNEXT2640W";
		public const string MT_IPNEXT1000 = "IPNEXT1000";
		public const string MT_IPNEXT100 = "IPNEXT100";
		public const string MT_IPNEXT700 = "IPNEXT700";
		public const string MT_IPNEXT150 = "IPNEXT150";

		public const string MT_VC2000 = "VC2000";
		public const string MT_VC5000 = "VC5000";

		public const string MT_SMART_MESSENGER = "SmartMessenger";
		
		public const string MT_NORTEL = "nortel";

		public const string MT_AP2650CM = "AP2650CM";
		public const string MT_AP2120CM = "AP2120CM";

		public const string MT_SMP100 = "AP-SMP100";

		//****************************************************************************
		// EVENT SOURCE TYPE
		//****************************************************************************
		public const int EVENT_SOURCE_T_CM = 0;
		/// <summary>
		/// Event source codes start at zero, so an uninitialised int field reads as the first
		/// source rather than as "none".
		/// </summary>
		public const int EVENT_SOURCE_T_EM = 1;


		//****************************************************************************
		// Common STRING SETTINT
		//****************************************************************************
		public const string RDN_DEVICES = "ou=devices";
		/// <summary>
		/// ConvertDnToTreePath tests for this text anywhere in a DN, not just as its first
		/// component, to choose between the users and devices search bases.
		/// </summary>
		public const string RDN_USERS = "ou=users";

        public const string BASE_USERDN = "cn=Manager,dc=minetor,dc=com";
		public const string BASE_USERPW = "PASSWORD_PLACEHOLDER";
        public const string BUILT_IN_USER_NAME = "_builtInUsers";
        public const string ADMIN_DEFAULT = "Administrator";
        
		//****************************************************************************
		// Model Type 
		//****************************************************************************
        public const int AP_MODEL_CM = 1;
        /// <summary>
        /// GetModelTypeString labels codes 1 to 10 and 99; codes 11 to 17 have no case there and
        /// come back as UNKNOWN_MODEL_TYPE.
        /// </summary>
        public const int AP_MODEL_MCU = 2;
        public const int AP_MODEL_IPPHONE = 3;
        public const int AP_MODEL_GATEWAY = 4;
        public const int AP_MODEL_GATE_KEEPER = 5;
        public const int AP_MODEL_PROXY_SERVER = 6;
        public const int AP_MODEL_GENERAL_IPPHONE = 7;
        public const int AP_MODEL_GENERAL_GATEWAY = 8;
        public const int AP_MODEL_AUTO_UPGRADE_SERVER = 9;
        public const int AP_MODEL_BROADCASTING_SERVER = 10;
        public const int AP_MODEL_PRESENCE_SERVER = 11;
        public const int AP_MODEL_MEDIA_SERVER = 12;
        public const int AP_MODEL_UMS_SERVER = 13;
        public const int AP_MODEL_RTP_PROXY = 14;
        public const int AP_MODEL_RECORDING_SERVER = 15;
        public const int AP_MODEL_IVR_SERVER = 16;
        public const int AP_MODEL_TRANSCODING_SERVER = 17;
        public const int AP_MODEL_TRUNK = 99;

        /// <summary>
        /// Despite its name, this is the fallback text for several mappers below, including the
        /// error-string, address-type and conference-type lookups, not only model types.
        /// </summary>
        public const string UNKNOWN_MODEL_TYPE = "Unknown";


		//****************************************************************************
		// Signalling Port
		//****************************************************************************
		public const string DEFAULT_SIP_SIG_PORT = "5060";
		/// <summary>
		/// Default ports are strings, not ints, so they can be written straight into text
		/// attributes; a caller must parse them before using them as numbers.
		/// </summary>
		public const string DEFAULT_H323_SIG_PORT	= "1720";
		public const string DEFAULT_GK_SIG_PORT	= "1719";

		//****************************************************************************
		// Dial Tone Policy
		//****************************************************************************
		public const int DIALTONE_POLICY_LOCAL = 1;
		public const int DIALTONE_POLICY_REMOTE = 2;
		public const int DIALTONE_POLICY_LOCAL_REMOTE = 3;

		//****************************************************************************
		// DTMF MODE
		//****************************************************************************
		public const int DTMF_MODE_RTP_2833 = 1;
		/// <summary>
		/// These DTMF mode codes run 1 to 6. The separate DTMF_RELAY_* group starts at 0, so the
		/// same integer means different things depending on which group a field uses.
		/// </summary>
		public const int DTMF_MODE_INBAND = 2;
		public const int DTMF_MODE_OUT_OF_BAND = 3;
		public const int DTMF_MODE_CISCO_OUT_OF_BAND = 4;
		public const int DTMF_MODE_H245_SIGNAL = 5;
		public const int DTMF_MODE_H245_ALPHANUMERIC = 6;

		//****************************************************************************
		// Signalling Protocol
		//****************************************************************************
		public const int CMAT_SIG_PROTOCOL_SIP = 1;
		public const int CMAT_SIG_PROTOCOL_H323 = 2;

		//****************************************************************************
		// TERMINAL_STATE
		//****************************************************************************
		public const int TERMINAL_STATE_IN_SERVICE = 1;
		public const int TERMINAL_STATE_OUT_OF_SERVICE = 2;
		/// <summary>
		/// Unknown and disabled sit at 100 and 101, apart from the 1 and 2 service states, so new
		/// service states can be added below 100 without clashing.
		/// </summary>
		public const int TERMINAL_STATE_UNKNOWN = 100;
		public const int TERMINAL_STATE_DISABLE = 101;

        //****************************************************************************
        // SERVER_STATE
        //****************************************************************************
        public const int SERVER_STATE_DISABLE = 0;
        /// <summary>
        /// Server disable is 0 while terminal disable is 101, so server and terminal state values
        /// cannot be compared with each other.
        /// </summary>
        public const int SERVER_STATE_IN_SERVICE = 1;
        public const int SERVER_STATE_OUT_OF_SERVICE = 2;

		//****************************************************************************
		// ADDRESS TYPE
		//****************************************************************************
		public const int CMAT_ADDRT_UNKNOWN_ADDRESS        = 1;
		/// <summary>
		/// GetAddressTypeString has cases for only some of these; UNKNOWN_ADDRESS (1), translation
		/// pattern (8), digit map (9) and pickup group (101) all fall through to "Unknown".
		/// </summary>
		public const int CMAT_ADDRT_MEDIA_ADDRESS		= 2;
		public const int CMAT_ADDRT_PILOT_ADDRESS		= 3;
		public const int CMAT_ADDRT_SERVICE_ADDRESS		= 4;
		public const int CMAT_ADDRT_PHONE_ADDRESS		= 5;
		public const int CMAT_ADDRT_ROUTE_ADDRESS		= 6;
		public const int CMAT_ADDRT_PARK_ADDRESS		= 7;
		public const int CMAT_ADDRT_TRANSLATION_PATTERN_ADDRESS = 8;
		public const int CMAT_ADDRT_PHONENUMBER_DIGITMAP = 9;
		public const int CMAT_ADDRT_ATTENDANT_QUEUE		= 10;
		/// <summary>
		/// The conference and pickup-group address codes are set at 100 and 101, outside the 1 to
		/// 10 CMAT range, so they don't collide with it.
		/// </summary>
		public const int CONFERENCE_ADDRESS				= 100;
		public const int PICKUPGROUP_ADDRESS			= 101;

		//****************************************************************************
		// MEDIA MODE
		//****************************************************************************
		public const int MDAT_MEDIA_MODE_GENERAL = 0;
		/// <summary>
		/// GetMediaMode maps exactly these three values; any other value gives an empty string
		/// rather than "Unknown".
		/// </summary>
		public const int MDAT_MEDIA_MODE_SEQUENCE = 1;
		public const int MDAT_MEDIA_MODE_RANDOM = 2;

		//****************************************************************************
		// Terminal Server Type 
		//****************************************************************************
		public const int CMAT_TERT_UNKNOWN			= 1;
		public const int CMAT_TERT_PHONE			= 2;
		/// <summary>
		/// Terminal types skip 6: the list jumps from gateway (5) to CM (7).
		/// </summary>
		public const int CMAT_TERT_IPPHONE            = 3;
		public const int CMAT_TERT_MEDIA				= 4;
		public const int CMAT_TERT_GATEWAY			= 5;
		public const int CMAT_TERT_CM				= 7;
		public const int CMAT_TERT_MCU				= 8;
		public const int CMAT_TERT_GATE_KEEPER		= 9;
		public const int CMAT_TERT_PROXY_SERVER		= 10;
		public const int CMAT_TERT_GENERAL_IPPHONE	= 11;
		public const int CMAT_TERT_GENERAL_GATEWAY	= 12;

		//****************************************************************************
		// Channel Type 
		//****************************************************************************
		public const int CMAT_CHT_SINGLE_CHANNEL			= 1;
		public const int CMAT_CHT_MULTI_CHANNEL			= 2;

		//****************************************************************************
		// Registration Type 
		//****************************************************************************
		public const int CMAT_REGT_STATIC_REGISTRATION	= 1;
		public const int CMAT_REGT_DYNAMIC_REGISTRATION	= 2;

		//****************************************************************************
		// CID Show Type 
		//****************************************************************************

		public const int CMAT_CID_SHOWT_DEFAULT        = 0;
		/// <summary>
		/// The default CID mode is 0, so a zero-initialised field already carries the default.
		/// </summary>
		public const int CMAT_CID_SHOWT_ALLOWED		= 1;
		public const int CMAT_CID_SHOWT_RESTRICTED     = 2;

		//****************************************************************************
		// Rate Mgmt Method Type 
		//****************************************************************************
		public const int CMAT_RM_PREFERENCE	= 1;
		public const int CMAT_RM_SEQUENCIAL	= 2;

		//****************************************************************************
		// Cac Mode Type 
		//****************************************************************************
		public const string CAC_MODE_MIN			= "min";
		public const string CAC_MODE_MAX			= "max";

		//****************************************************************************
		// SIP RESPONSE 
		//****************************************************************************
		public const string SIP_RSP_DEFAULT            = "default";
		public const string SIP_RSP_ALERT				= "alert";
		public const string SIP_RSP_PROGRESS			= "progress";

		//****************************************************************************
		// SIP RESPONSE SDP
		//****************************************************************************
		public const int SIP_RSPSDP_WITH_SDP = 1;
		public const int SIP_RSPSDP_WITHOUT_SDP = 2;
		public const int SIP_RSPSDP_DEFAULT_SDP = 3;

		//****************************************************************************
		// FAX PROTOCOL
		//****************************************************************************
		public const int FAX_PROTOCOL_BYPASS = 0;
		public const int FAX_PROTOCOL_INBAND_T38 = 1;
		public const int FAX_PROTOCOL_T38 = 2;

		//****************************************************************************
		// FAX Rate
		//****************************************************************************
		public const int FAX_RATE_DISABLE = 0;
		/// <summary>
		/// Each fax rate constant equals its bit rate in bits per second, with 0 meaning disabled;
		/// for example FAX_RATE_9600 is 9600.
		/// </summary>
		public const int FAX_RATE_2400 = 2400;
		public const int FAX_RATE_4800 = 4800;
		public const int FAX_RATE_7200 = 7200;
		public const int FAX_RATE_9600 = 9600;
		public const int FAX_RATE_12000 = 12000;
		public const int FAX_RATE_14400 = 14400;

		
		//****************************************************************************
		// DTMF Relay
		//****************************************************************************
		public const int DTMF_RELAY_RTP					= 0; 
		/// <summary>
		/// This relay group is zero-based and unlike CMAT_DTMF_RELAY_* further down, which starts
		/// at 1: RTP is 0 here but 1 there.
		/// </summary>
		public const int DTMF_RELAY_H245				= 1;              
		public const int DTMF_RELAY_DISABLE				= 2;                
		public const int DTMF_RELAY_SIGNAL				= 3;                
		public const int DTMF_RELAY_RTP_RFC2833			= 4;                
		public const int DTMF_RELAY_DUAL				= 5;                
		public const int DTMF_RELAY_INFO				= 6;          
		public const int DTMF_RELAY_CISCO_INFO			= 7;          
		public const int DTMF_RELAY_DEFAULT				= 8;          


		//****************************************************************************
		// Huntgroup Mode
		//****************************************************************************
		public const int CMAT_HUNTMODE_PREFERENCE	= 1;
		public const int CMAT_HUNTMODE_SIMULTANEOUS	= 2;
		public const int CMAT_HUNTMODE_RANDOM		= 3;
		
		//****************************************************************************
		// IP Address TYPE
		//****************************************************************************
		public const int CMAT_INVALID_IPADDRESS			= 0;
		/// <summary>
		/// The nonzero values equal the IP version number (4 or 6), and 0 marks an address that is
		/// not valid.
		/// </summary>
		public const int CMAT_NET_PROTOCOL_4			= 4;
		public const int CMAT_NET_PROTOCOL_6			= 6;

		//****************************************************************************
		// IVR Type 
		//****************************************************************************
		public const string CMAT_IVRSN_ATTENDANT	= "attendant";
		public const string CMAT_IVRSN_DIAL	= "dial";
		public const string CMAT_IVRSN_INTERPRETER	= "interpreter";
		public const string CMAT_IVRSN_VMAIL = "vmail_rec";
		public const string CMAT_IVRSN_VMAIL_RET = "vmail";
		public const string CMAT_IVRSN_VMAIL_NOAUTH = "vmail_noauth";
		public const string CMAT_IVRSN_OPERATOR_NUMBER = "operatornumber";

		//****************************************************************************
		// Call Routing Type 
		//****************************************************************************
		public const string ROUTE_DN_NONE			= "none";
		public const string ROUTE_DN_USERNAME		= "username";
		public const string ROUTE_DN_SIPURI			= "sipuri";
		public const string ROUTE_DN_CID			= "cid";
		public const string ROUTE_DN_RULE			= "rule";

		//****************************************************************************
		// Transfer Falied Type 
		//****************************************************************************
		public const int TRANSFER_FAILED_ANNOUNCEMENT = 0;
		public const int TRANSFER_FAILED_CALLBACK = 1;

		//****************************************************************************
		// Conference Type 
		//****************************************************************************
		public const int CMAT_CT_DIALOUT              = 1;
		/// <summary>
		/// GetConferenceTypeString switches on the literal numbers 1 to 5, which match these
		/// constants one for one.
		/// </summary>
		public const int CMAT_CT_ADHOC                = 2;
		public const int CMAT_CT_SCHEDULED            = 3;
		public const int CMAT_CT_MEETME               = 4;
		public const int CMAT_CT_ADHOC_DIALOUT        = 5;

		//****************************************************************************
		// Conference State 
		//****************************************************************************
		public const int CMAT_CS_RESERVED             =  1;
		/// <summary>
		/// GetConferenceStateString checks only 2 and 3; 1 and every value outside the range come
		/// back as "Reserved".
		/// </summary>
		public const int CMAT_CS_RUNNING              =  2;
		public const int CMAT_CS_NOT_RUNNING          =  3;

		//****************************************************************************
		// Conference attribute value Type 
		//****************************************************************************
		public const int CONFAT_VT_CONTINUOUS_PRESENCE = 1;		
		public const int CONFAT_VT_VIDEO_SWITCHING = 2;		

		/// <summary>
		/// GetConferenceMediaTypeString uses these 1 and 2 codes. GetMediaTypeString returns
		/// "video" only for 3 (CONFAT_PMT_VIDEO), and gives "audio" for 1 and every other value.
		/// </summary>
		public const int CONFAT_MT_AUDIO = 1; 
		public const int CONFAT_MT_VIDEO = 2; 

		public const int CONFAT_AC_G711A = 1;		
		public const int CONFAT_AC_G723 = 2;		
		public const int CONFAT_AC_G726 = 3;		
		public const int CONFAT_AC_G729 = 4;		
		public const int CONFAT_AC_G711U = 5;		
		public const int CONFAT_AC_G722 = 6;		
		public const int CONFAT_AC_G722_1 = 7;
		public const int CONFAT_AC_G728 = 8;		

		public const int CONFAT_VC_MPEG4 = 1;		
		public const int CONFAT_VC_H263 = 2;		
		public const int CONFAT_VC_H264 = 3;		
		public const int CONFAT_VC_H263_PLUS = 4;		
		
		public const int VIDEO_H263_PIC_SIZE_QCIF = 0;
		/// <summary>
		/// Picture-size codes are numbered separately for each codec, so one resolution has
		/// different numbers: 640x480 is 10 for H.263 but 2 for both MPEG-4 and H.264. Convert
		/// through the matching codec's group.
		/// </summary>
		public const int VIDEO_H263_PIC_SIZE_CIF = 1;
		public const int VIDEO_H263_PIC_SIZE_4CIF = 2;
		public const int VIDEO_H263_PIC_SIZE_160_128 = 3;
		public const int VIDEO_H263_PIC_SIZE_720_480 = 4;
		public const int VIDEO_H263_PIC_SIZE_1280_720 = 5;
		public const int VIDEO_H263_PIC_SIZE_SIF = 6;
		public const int VIDEO_H263_PIC_SIZE_QSIF = 7;
		public const int VIDEO_H263_PIC_SIZE_320_240 = 8;
		public const int VIDEO_H263_PIC_SIZE_640_240 = 9;
		public const int VIDEO_H263_PIC_SIZE_640_480 = 10;

		public const int VIDEO_MPEG4_PIC_SIZE_320_240 = 0;
		public const int VIDEO_MPEG4_PIC_SIZE_640_240 = 1;
		public const int VIDEO_MPEG4_PIC_SIZE_640_480 = 2;
		public const int VIDEO_MPEG4_PIC_SIZE_160_128 = 3;
		public const int VIDEO_MPEG4_PIC_SIZE_720_480 = 4;
		public const int VIDEO_MPEG4_PIC_SIZE_640_360 = 5;
		public const int VIDEO_MPEG4_PIC_SIZE_352_240 = 6;
		public const int VIDEO_MPEG4_PIC_SIZE_176_120 = 7;
		public const int VIDEO_MPEG4_PIC_SIZE_1280_720 = 8;
		/// <summary>
		/// MAX is 9, one past the last MPEG-4 size (8), so it can serve as a count or an exclusive
		/// upper bound for that group.
		/// </summary>
		public const int VIDEO_MPEG4_PIC_SIZE_MAX = 9;

		public const int VIDEO_H264_PIC_SIZE_320_240 = 0;
		public const int VIDEO_H264_PIC_SIZE_640_240 = 1;
		public const int VIDEO_H264_PIC_SIZE_640_480 = 2;
		public const int VIDEO_H264_PIC_SIZE_160_128 = 3;
		public const int VIDEO_H264_PIC_SIZE_720_480 = 4;
		public const int VIDEO_H264_PIC_SIZE_640_360 = 5;
		public const int VIDEO_H264_PIC_SIZE_SIF = 6;
		public const int VIDEO_H264_PIC_SIZE_QSIF = 7;
		public const int VIDEO_H264_PIC_SIZE_1280_720 = 8;
		public const int VIDEO_H264_PIC_SIZE_QCIF = 9;
		public const int VIDEO_H264_PIC_SIZE_CIF = 10;
		public const int VIDEO_H264_PIC_SIZE_4CIF = 11;

		// unit : K
		//
		public const int CONFAT_TR_64K = 64/64;   
		/// <summary>
		/// Each rate is stored in 64 kbps units: the kbps figure divided by 64. For example, 128/64
		/// = 2 and 1536/64 = 24; multiply by 64 to get kbps back. Every listed rate is a multiple
		/// of 64, so the integer division is exact.
		/// </summary>
		public const int CONFAT_TR_128K = 128/64;
		public const int CONFAT_TR_256K = 256/64;
		public const int CONFAT_TR_384K = 384/64;
		public const int CONFAT_TR_512K = 512/64;
		public const int CONFAT_TR_768K = 768/64;
		public const int CONFAT_TR_1024K = 1024/64;
		public const int CONFAT_TR_1536K = 1536/64;
		public const int CONFAT_TR_2048K = 2048/64;
		public const int CONFAT_TR_3072K = 3072/64;
		public const int CONFAT_TR_4096K = 4096/64;


		public const int CONFAT_LM_AUTO_SYMM = 1;
		public const int CONFAT_LM_AUTO_ASYMM = 2;
		public const int CONFAT_LM_MANUAL = 3;

		public const int CONFAT_LA_DYNAMIC = 1;  //(default) 
		public const int CONFAT_LA_FIXED = 2;  //(one-up, two-up, three-up, four-up, six-up, nine-up) 
		public const int CONFAT_LA_FIXED_CENTER_RESV = 3; //(one-up, four-up, nine-up) 

		/// <summary>
		/// GetUserClassString maps these with literal numbers: 1 chair, 2 operator, 3 inv-operator,
		/// 4 participant, 5 audience. Anything else becomes participant.
		/// </summary>
		public const int CONFAT_UC_CHAIR = 1;  // actual user unit conference 
		public const int CONFAT_UC_OPER_VISIBLE= 2; // actual user unit conference 
		public const int CONFAT_UC_OPER_INVISIBLE= 3; // actual user unit conference 
		public const int CONFAT_UC_PARTICIPANT= 4; // actual user unit conference 
		public const int CONFAT_UC_AUDIENCE= 5; // actual user unit conference 

		public const int CONFAT_PMT_AUDIO = 1;
		public const int CONFAT_PMT_AUDIO_SEAT_RESV = 2;
		public const int CONFAT_PMT_VIDEO = 3;

		// LINAYOUT STYLE DISPLAY_POSITION
		public const int CONFAT_DNP_TOP_LEFT = 0;
		/// <summary>
		/// Position codes skip 3: the top row is 0 to 2 and the bottom row is 4 to 6, so code
		/// arithmetic that assumes contiguous values would land on an unused 3.
		/// </summary>
		public const int CONFAT_DNP_TOP_CENTER = 1;
		public const int CONFAT_DNP_TOP_RIGHT = 2;
		public const int CONFAT_DNP_BOTTOM_LEFT = 4;
		public const int CONFAT_DNP_BOTTOM_CENTER = 5;
		public const int CONFAT_DNP_BOTTOM_RIGHT = 6;

		// LINAYOUT STYLE DISPLAY_SIZE
		public const int CONFAT_DNS_SMALL = 0;	// size mode smal'l
		public const int CONFAT_DNS_LARGE = 1;	// size mode large


		public const int CONFAT_FAM_RELEASE = 1;  // release lock for fixed seat reservation
		public const int CONFAT_FAM_REQUEST = 2;  // request lock for fixed seat reservation
		
		//****************************************************************************
		// Conference  Policy Mode
		//****************************************************************************
		public const int AV_UNMUTE				= 0;
		public const int AV_MUTE				= 1;

		//****************************************************************************
		// Security Policy Encrypt Mode
		//****************************************************************************
		public const int	ENCRYPT_MODE_OFF	= 0;
		public const int	ENCRYPT_MODE_DES	= 1;
		public const int	ENCRYPT_MODE_3_DES	= 2;
		public const int	ENCRYPT_MODE_AES	= 3;


		//****************************************************************************
		// Voice Activation policy
		//****************************************************************************
		public const int SPEAK_FLOOR_ONLY		= 1;
		public const int SPEAK_FLOOR_CHAIR		= 2;
		public const int SPEAK_ALL_VISIBLE_PARTY			= 3;
		public const int SPEAK_ALL_PARTY		= 4;

		//****************************************************************************
		// Conference PARTY STATUS Type 
		//****************************************************************************
		public const int    PARTY_STTS_CONNECTED     = 1;
		public const int    PARTY_STTS_CONNECTING     =2 ;
		public const int    PARTY_STTS_NOT_CONNECTED     = 3;


/********************* OLD MGM CODE **********************/
	//////////////< comm agent property > /////////////
	public const int TYPE_DOWNLOAD = 0;
	/// <summary>
	/// The groups in this block reuse small numbers freely; for example, TYPE_RECOVERY_DB and
	/// TYPE_RECOVERY_DB_DEFAULT are both 1. A value is only meaningful within its own group.
	/// </summary>
	public const int TYPE_UPLOAD = 1;
	public const int TYPE_LOAD_DEFAULT = 2;
	public const int TYPE_INITIALIZE = 3;

	/////////////< ctrl property > /////////////
	public const int TYPE_RECOVERY_DB = 1;
	public const int TYPE_RECOVERY_CM = 2;

	public const int TYPE_RECOVERY_DB_PRE = 0;
	public const int TYPE_RECOVERY_DB_DEFAULT = 1;
	/// <summary>
	/// Not-applicable is -1, below the two real recovery choices 0 and 1.
	/// </summary>
	public const int TYPE_RECOVERY_DB_NA = -1;

	public const string DEFAULT_DATA_DIR = "cm_defaults";
	public const string DEFAULT_DATA_DIR_IPNEXT = "IPNEXT";
	public const string DEFAULT_DATA_DIR_MC = "MC";

	public const int TYPE_EMERGENCY_KIND_LOGIN_BEFORE = 0;
	public const int TYPE_EMERGENCY_KIND_LOGIN_AFTER = 1;

	// history view type
	public const int TYPE_HISTORY_ERROR = 1;
	/// <summary>
	/// History view types start at 1, so 0 is not a valid history type.
	/// </summary>
	public const int TYPE_HISTORY_DEBUG = 2;
	public const int TYPE_HISTORY_CLOG = 3;

/*************************************************************/
		//****************************************************************************
		// DTMF Relay
		//***************************************************************************
		public const int CMAT_DTMF_RELAY_RTP_2833   =  1  ;       
		/// <summary>
		/// These relay codes share the values 1 to 3 with DTMF_MODE_RTP_2833, INBAND and
		/// OUT_OF_BAND above.
		/// </summary>
		public const int CMAT_DTMF_RELAY_INBAND      =  2  ; 
		public const int CMAT_DTMF_RELAY_OUT_OF_BAND=   3  ;   
/*************************************************************/

	/////////////< mgrclient.h conbert interface error type > /////////////
	public const int SUCCESS = 0;
	/// <summary>
	/// Success and cancel are the non-negative results; every failure is negative. File and memory
	/// failures use -100 to -106 and codec failures use -201 and -301.
	/// GetMediaConvertingErrorString has text only for -100 to -106.
	/// </summary>
	public const int CANCEL = 1;
	public const int ERR_FILE_WRITE = -100;
	public const int ERR_INFILE_OPEN = -101;
	public const int ERR_OUTFILE_OPEN = -102;
	public const int ERR_NO_MEMORY = -103;
	public const int ERR_G711_ENC_INIT = -104;
	public const int ERR_NOT_SUPPORT = -105;
	public const int ERR_NOT_WAVE = -106;

	public const int ERR_VID_UNSUPPORT_CODEC =	-201;
	public const int ERR_AUD_UNSUPPORT_CODEC =	-301;

	public const string ERR_STRING_FILE_WRITE = "File Write Error";
	public const string ERR_STRING_INFILE_OPEN = "File Open Error";
	/// <summary>
	/// In-file and out-file open errors have the same message text, so the message alone doesn't
	/// say which side failed.
	/// </summary>
	public const string ERR_STRING_OUTFILE_OPEN = "File Open Error";
	public const string ERR_STRING__NO_MEMORY = "Insufficient memory";
	public const string ERR_STRING_G711_ENC_INIT = "G711 enc init error";
	public const string ERR_STRING_NOT_SUPPORT = "Not supported audio file";
	public const string ERR_STRING_NOT_WAVE = "Not wave file";

	/// <summary>
	/// Both codec messages begin with a space, which fits appending them after another string such
	/// as a codec name.
	/// </summary>
	public const string ERR_STRING_NOT_SUPPORT_VIDEO_CODEC = " not supperted video codec";
	public const string ERR_STRING_NOT_SUPPORT_AUDIO_CODEC = " not supperted audio codec";

	/////////////< vipurec.c voice codec >///////////////
	public const int VIDEO_CODEC_MPEG4	=0;		// Video CODEC information
	/// <summary>
	/// Video codec numbers run 0 to 7, with VIDEO_CODEC_MAX (8) one past the last entry.
	/// </summary>
	public const int VIDEO_CODEC_H261	=1;		// Video CODEC information
	public const int VIDEO_CODEC_H263	=2;		// Video CODEC information
	public const int VIDEO_CODEC_H264	=3;		// Video CODEC information
	public const int VIDEO_CODEC_JPEG	=4;		// Video CODEC information
	public const int VIDEO_CODEC_REMOCON=5;		// Video CODEC information
	public const int VIDEO_CODEC_RSV	=6;		// Video CODEC information
	public const int VIDEO_CODEC_H263P	=7;		// Video CODEC information
	public const int VIDEO_CODEC_MAX	=8;		// Video CODEC information

	/// <summary>
	/// WAV and linear PCM get negative codes below the zero-based codec list. VOIP_CODEC_MAX and
	/// VOIP_CODEC_MP3 are both 7, and the list goes on from 8 further down in the class.
	/// </summary>
	public const int VOIP_CODEC_WAV = -2; 
	public const int VOIP_CODEC_LINEAR_PCM = -1; 
	public const int VOIP_CODEC_G711A = 0; 
	public const int VOIP_CODEC_G711U = 1; 
	public const int VOIP_CODEC_G7231_53 = 2;
	public const int VOIP_CODEC_G7231_63 = 3;
	public const int VOIP_CODEC_G729A_8 = 4;
	public const int VOIP_CODEC_G726_32 = 5;
	public const int VOIP_CODEC_G726_16 = 6;
	public const int VOIP_CODEC_MAX = 7; 
	public const int VOIP_CODEC_MP3 = 7; 

// 	registration search result
	public const int MR_Unmatched			= 0;
	/// <summary>
	/// Match results rise from 0 (no match) to 3; comparing the numbers only tells you which named
	/// result was returned, not a degree of match, since "partially" has the highest value.
	/// </summary>
	public const int MR_MatchedPerfect		= 1;
	public const int MR_MatchedAll			= 2;
	public const int MR_MatchedPartially	= 3;

	public const int AT_DEFAULTADDRESS              = 1;
    public const int AT_ROUTEADDRESS                = 2;
    public const int AT_PARKADDRESS                 = 3;
    public const int AT_TRANSLATION_INPUTMATCH      = 4; 
    public const int AT_TRANSLATION_SUBSTITUTED     = 5; 


		/// <summary>
		/// The constructor does nothing; every other member is a constant or static, so creating an
		/// instance gains nothing.
		/// </summary>
		public Common()
		{
		}

		// text : ou부터 나옴
		public static string GetSearchBaseDnText(string dn)
		{
			// Returns its argument unchanged, including null, so callers already get the base DN
			// they pass in.
			return dn;
		}
		

		// text : 헤더 DN만 나옴(예: 'con990=235,ou=112,......,dc=com' 가 아니라 
		//                       'ou=112,ou=vali1,.......,dc=com' 만 나옴)
		public static string GetParentsDnText(string dn)
		{
			// Splits on every comma and rebuilds all components except the first, joined again
			// with commas. For example, "cn=a,ou=b,dc=com" gives "ou=b,dc=com". A DN with a single
			// component gives an empty string, and a null dn throws when Split is called.
			string[] args;
			System.Text.StringBuilder returnString = new System.Text.StringBuilder();
			string tempString = dn;
			args = tempString.Split( new char[] { ',' } );				
			// 처음 RDN을 제외하고만 추출해냄
			for( int i=1; i < args.Length; i++)
			{
				returnString.Append(args[i]);
				// A comma goes only between parts, so the result never ends with a separator.
				if (i != (args.Length - 1))
				{
					returnString.Append(",");
				}			
			}
			return returnString.ToString();
		}



		// text :Path 는 다음 예제와 같이 출력됨
		//			1000/ap_builtInusers_ap/purple
		//		orig : ou=plum_test,dc=minetor,dc=com
		//		to_vali :parent = ou=ap_builtInUsers_ap,dc=minetor,dc=com
		public static string ConvertDnToTreePath(CManager oLdap, string sOrgDn)
		{
			// Builds a map from each unit's ou value to its display name, then walks the DN's
			// components from the top down. It skips the last three and writes each one's display
			// name, or its raw value, after a leading slash.
			Hashtable officeList = new Hashtable();
			string sPath = "";
			// This is a substring test, so "ou=users" anywhere in the DN chooses the users base;
			// all other DNs search under the devices base.
			if(sOrgDn.IndexOf(RDN_USERS) != -1)
			{
				sPath = Common.PATH_USERS;
			}
			else
			{
				sPath = Common.PATH_DEVICES;
			}

			string value = "";
			string key = "";
			
			// Every call runs a fresh directory search for all unit entries under the chosen base;
			// nothing is cached between calls.
			ArrayList officeResult = oLdap.searchAllDirectory("(objectClass=cmocUnit)",sPath);
			for(int i = 0 ; i < officeResult.Count ; i ++)
			{
				CLdapEntry elem = (CLdapEntry) officeResult[i];
				// Every returned unit entry must carry an ou attribute. A missing key gives null
				// from the Hashtable, and reading Value then throws.
				key = ((CAttribute)elem.Attributes["ou"]).Value;
				if(elem.Attributes.ContainsKey("st"))
				{
					value = ((CAttribute)elem.Attributes["st"]).Value;
				}
				else
				{
					// Units without an "st" attribute show their ou value unchanged in the path.
					value = key;
				}

				// When two units share an ou value, the first entry returned keeps its display
				// name and later ones are ignored.
				if(!officeList.ContainsKey(key))
				{
					officeList.Add(key, value);
				}
			}
			
			System.Text.StringBuilder returnString = new System.Text.StringBuilder();
			string[] args = sOrgDn.Split( new char[] { ',' } );
			string key1 = "";
			
			returnString.Append("/");
			// The loop starts at Length - 4, skipping the three last components, and walks
			// backward so the top-most remaining component comes first. For
			// "ou=b,ou=a,ou=users,dc=x,dc=com" (5 parts) it visits index 1 (the "a" component) and
			// then index 0 (the "b" component), giving "/A/B" with each name looked up. With fewer
			// than four components the loop doesn't run and the result is just "/".
			for(int i = args.Length - 4 ; i >= 0 ; i -- )
			{
				key1 = Common.GetParsedRdnValue(args[i]);
				if(officeList.ContainsKey(key1))
				{
					returnString.Append(officeList[key1].ToString());
				}
				else
				{
					returnString.Append(key1);
				}
				// A slash goes only between names, so the path has a leading slash but no trailing
				// one.
				if( i >  0 )
				{
					returnString.Append("/");
				}
			}
			
			return returnString.ToString();
		}

		/// <summary>
		/// Returns the text after the last slash. For example, "/a/b" gives "b". A path with no
		/// slash comes back whole because LastIndexOf returns -1 and Substring(0) copies
		/// everything, and a trailing slash gives an empty string.
		/// </summary>
		public static string GetDnFromPath( string sPath )
		{
			string sDn = "";
			int nPent = sPath.LastIndexOf("/") ;
			
			sDn = sPath.Substring(nPent + 1);

			return sDn;
		}

		/// <summary>
		/// Reads the entry's cmatLastMod counter, treating a missing attribute as 0, then writes
		/// back the counter plus one. The value read must parse as an int, or int.Parse throws, and
		/// the error is logged and rethrown.
		/// </summary>
		public static void UpdateLastModAttr(CManager oLdap, string sPath)
		{
			try
			{
				Hashtable property = oLdap.getProperty(sPath);
				int nLastMod = 0;
				if (property.ContainsKey("cmatLastMod"))
				{
					nLastMod = int.Parse(((CAttribute)property["cmatLastMod"]).Value);
				}
				


				//////// 5자리 숫자 --> 00000 ~ 99999
				if(nLastMod > 99999)
				{
					nLastMod = 0;
				}
				nLastMod ++;

				Hashtable attr = new Hashtable();
				attr.Add("cmatLastMod", new CAttribute("cmatLastMod",nLastMod + "",false));
				// Only the counter attribute is in the map, so this write changes cmatLastMod and
				// leaves the entry's other attributes as they are.
				oLdap.setPropertyMultiValue(sPath, attr);
			}
			catch(Exception e)
			{
				Debug.println("dn: " + sPath + ", message: " + e.ToString());
				throw e;
			}
		}
		/// <summary>
		/// Treats the named attribute as a property string parsed by CAttributeToken, and bumps its
		/// last.mod.ver entry with the same 1 to 100000 wrap as UpdateLastModAttr. A missing
		/// attribute or missing entry counts as 0.
		/// </summary>
		public static void UpdateLastModProps(CManager oLdap, string sPath, string sAttrName)
		{
			try
			{
				Hashtable property = oLdap.getProperty(sPath);
				int nLastMod = 0;
				CAttributeToken oToken = null;
			
				if(property.ContainsKey(sAttrName))
				{
					string current = ((weltedex.ldap.CAttribute)property[sAttrName]).Value;
					oToken = new CAttributeToken(current);
					if(oToken.Name.ContainsKey("last.mod.ver"))
					{
						nLastMod = int.Parse(oToken.Name["last.mod.ver"].ToString());
					}
				}

				if(nLastMod > 99999)
				{
					nLastMod = 0;
				}
				nLastMod ++;

				Hashtable attr = new Hashtable();
				StringBuilder sb = new StringBuilder();
				if(oToken != null)
				{
					// The other properties are copied first, without last.mod.ver, so the rebuilt
					// value has exactly one last.mod.ver, placed at the end.
					sb.Append( oToken.GetExcludePropsText( new string[] {"last.mod.ver"} ) );
				}
				// The '&' separator is added only when other properties exist. If the attribute
				// was absent, the new value is just "last.mod.ver=1".
				if( sb.Length > 0 )
				{
					sb.Append("&");
				}
				sb.Append("last.mod.ver=").Append(nLastMod);

				attr.Add(sAttrName, new CAttribute(sAttrName, sb.ToString(), false));
				oLdap.setPropertyMultiValue(sPath, attr);
			}
			catch(Exception e)
			{
				// Only the stack trace is logged here, without the DN, and the exception is then
				// rethrown to the caller.
				Debug.println(e.StackTrace.ToString());
				throw e;
			}
		}

        /// <summary>
        /// Bumps cmatLastMod on the given DN, then cuts off the first component and repeats while
        /// the rest starts with "ou=". For "cn=x,ou=b,ou=users,dc=d,dc=com" it updates the cn=x DN,
        /// "ou=b,...", "ou=users,..." and then stops at "dc=d,...". The recursion depth equals the
        /// number of leading ou components.
        /// </summary>
        public static void UpdateLastModToUsers(CManager oLdap, string sOrgDn)
        {
            try
            {
                Common.UpdateLastModAttr(oLdap, sOrgDn);
            }
            catch (Exception) { }

            int idx = sOrgDn.IndexOf(',');
            // A DN with no comma has no parent to climb to, so the walk ends here.
            if (idx < 0)
            {
                return;
            }
            string sDn = sOrgDn.Substring(idx + 1);
            if (sDn.StartsWith("ou="))
            {
                Common.UpdateLastModToUsers(oLdap, sDn);
            }
        }


		//////////////////////////////////////////////////////////////////////////
		// User Device 의 상태 관련 Mapping
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// 변환성공하면 Common.SUCCESS, 취소시 Common.CANCEL 그리고 실패시 Common.ERR_FILE_WRITE,...
		/// </summary>
		/// <param name="nErrorType"></param>
		/// <returns></returns>
		public static string GetMediaConvertingErrorString(int nErrorType)
		{
			// Returns message text for the -100 to -106 codes. SUCCESS, CANCEL, the codec errors
			// -201 and -301, and any other value return "Unknown".
			switch(nErrorType)
			{
				case ERR_FILE_WRITE :
					return ERR_STRING_FILE_WRITE;
				case ERR_INFILE_OPEN :
					return ERR_STRING_INFILE_OPEN;
				case ERR_OUTFILE_OPEN :
					return ERR_STRING_OUTFILE_OPEN;
				case ERR_NO_MEMORY :
					return ERR_STRING__NO_MEMORY;
				case ERR_G711_ENC_INIT :
					return ERR_STRING_G711_ENC_INIT;
				case ERR_NOT_SUPPORT :
					return ERR_STRING_NOT_SUPPORT;
				case ERR_NOT_WAVE :
					return ERR_STRING_NOT_WAVE;
				default :
					return UNKNOWN_MODEL_TYPE;
			}
		}

		public static string GetMediaTypeString(int nMediaT)
		{
			// Compares against 1 and 3 only; every value other than 3 yields "audio".
			switch (nMediaT)
			{
				case CONFAT_MT_AUDIO :
					return "audio";
				case CONFAT_PMT_VIDEO :
					return "video";
				default :
					return "audio";
			}
		}

		public static string GetUserClassString(int nUserClass)
		{
			switch (nUserClass)
			{
				case 5 :
					return "audience";
				case 1 :
					return "chair";
				case 3 :
					return "inv-operator";
				case 4 :
					return "participant";
				case 2 :
					return "operator";
				default :
					return "participant";
			}
		}

		public static string GetModelTypeString(int nModelT)
		{
			string returnValue = "";
			// Trunk (99) is the only mapped code outside 1 to 10; see AP_MODEL_* for the codes
			// that fall through to the default.
			switch (nModelT)
			{
				case AP_MODEL_CM :
					returnValue = "Call Manager";
					break;
				case AP_MODEL_MCU :
					returnValue = "MCU";
					break;
				case AP_MODEL_IPPHONE :
					returnValue = "IP Phone";
					break;
				case AP_MODEL_GATEWAY :
					returnValue = "Gateway";
					break;
				case AP_MODEL_GATE_KEEPER :
					returnValue = "H.323 Gatekeeper";
					break;
				case AP_MODEL_PROXY_SERVER :
					returnValue = "SIP Proxy Server";
					break;
				case AP_MODEL_TRUNK :
					returnValue = "Trunk Gateway";
					break;
				case AP_MODEL_GENERAL_IPPHONE :
					returnValue = "General IP Phone";
					break;
				case AP_MODEL_GENERAL_GATEWAY :
					returnValue = "General Gateway";
					break;
				case AP_MODEL_AUTO_UPGRADE_SERVER :
					returnValue = "Auto Upgrade Server";
					break;
				case AP_MODEL_BROADCASTING_SERVER :
					returnValue = "Broadcasting Server";
					break;
				default :
					returnValue = UNKNOWN_MODEL_TYPE;
					break;
			}
			return returnValue;
		}

		public static string GetAddressTypeString(int nAddressT)
		{
			string returnValue = "";
			switch (nAddressT)
			{
				case CMAT_ADDRT_MEDIA_ADDRESS :
					returnValue = "Media";
					break;
				case CMAT_ADDRT_PILOT_ADDRESS :
					returnValue = "Hunt";
					break;
				case CMAT_ADDRT_SERVICE_ADDRESS :
					returnValue = "Service";
					break;
				case CMAT_ADDRT_PHONE_ADDRESS :
					returnValue = "Phone Address";
					break;
				case CMAT_ADDRT_ROUTE_ADDRESS :
					returnValue = "Route";
					break;
				case CMAT_ADDRT_PARK_ADDRESS :
					returnValue = "Park";
					break;
				case CMAT_ADDRT_ATTENDANT_QUEUE :
					returnValue = "Attendant Address";
					break;
				case CONFERENCE_ADDRESS:
					returnValue = "Conference";
                    break;           
				default :
					returnValue = UNKNOWN_MODEL_TYPE;
					break;
			}
			return returnValue;
		}

		public static string GetMediaMode(int nMode)
		{
			string returnValue = "";
			// This mapper has no default branch, so an unmapped mode leaves returnValue as an
			// empty string. Callers get "" rather than "Unknown".
			switch (nMode)
			{
				case MDAT_MEDIA_MODE_GENERAL:
					returnValue = "general";
					break;
				case MDAT_MEDIA_MODE_SEQUENCE :
					returnValue = "sequence";
					break;
				case MDAT_MEDIA_MODE_RANDOM :
					returnValue = "random";
					break;
			}
			return returnValue;
		}

		public static string GetConferenceTypeString(int nConferenceT)
		{
			// Codes 1 to 5 match the CMAT_CT_* constants; anything else gives "Unknown".
			switch (nConferenceT)
			{
				case 2 :
					return "Ad Hoc";
				case 1 :
					return "Dial-Out";
				case 4 :
					return "Meet-Me";
				case 3 :
					return "Scheduled";
				case 5 :
					return "Ad Hoc Dial-Out";
				default :
					return UNKNOWN_MODEL_TYPE;
			}
		}
		public static string GetConferenceStateString(int nConferenceState)
		{
			// Only 2 and 3 are checked, so 1 and any invalid value both read as "Reserved".
			switch (nConferenceState)
			{
				case 3 :
					return "Not running";
				case 2 :
					return "Running";
				default :
					return "Reserved";
			}
		}
		public static string GetConferenceMediaTypeString(int nMediaT)
		{
			// Uses the CONFAT_MT_* numbering (1 audio, 2 video), not CONFAT_PMT_*, where video is
			// 3.
			switch (nMediaT)
			{
				case 1:
					return "Audio";
				case 2 :
					return "Video";
				default :
					return UNKNOWN_MODEL_TYPE;
			}
		}


		// encoding setting 정보 추가위해 공통 방식으로 변경 
		public const int VOIP_CODEC_G726_24S = 8; 
		/// <summary>
		/// These codes continue the VOIP_CODEC_* numbering from 8 upward, past VOIP_CODEC_MAX,
		/// which is 7.
		/// </summary>
		public const int VOIP_CODEC_G722_48 = 9; 
		public const int VOIP_CODEC_G722_56 = 10; 
		public const int VOIP_CODEC_G722_64 = 11;
		public const int VOIP_CODEC_G7222_6_6 = 12;
		public const int VOIP_CODEC_G7222_8_85 = 13;
		public const int VOIP_CODEC_G7222_12_65 = 14;
		public const int VOIP_CODEC_G7222_14_25 = 15;
		public const int VOIP_CODEC_G7222_15_85 = 16;
		public const int VOIP_CODEC_G7222_18_25 = 17;
		public const int VOIP_CODEC_G7222_19_85 = 18;
		public const int VOIP_CODEC_G7222_23_05 = 19;
		public const int VOIP_CODEC_G7222_23_85 = 20;
		public const int VOIP_CODEC_G7221_24 = 21;
		public const int VOIP_CODEC_G7221_32 = 22;
		public const int VOIP_CODEC_G728_16 = 23;
		/// <summary>
		/// TOTAL is 24, one past the highest codec code (23), so it counts codes 0 to 23 and can
		/// size a table indexed by codec.
		/// </summary>
		public const int VOIP_CODEC_TOTAL	=24 ;

		// time schedule parsing
		public const int TEMPLATE_TYPE_DAY = 0;
		/// <summary>
		/// Day templates are 0 and schedule templates 1, so a zero-initialised type reads as a day
		/// template.
		/// </summary>
		public const int TEMPLATE_TYPE_SCHEDULE = 1;

		public const string EXCEL_MULTILINE_DELIM = ",";

		#region 소프트스위치 버전관련 정의
		/// <summary>
		/// APCM DB의 버전상수를 동기화하는 목적으로 추가
		/// </summary>
		public const int VER_MINETOR_SCHEMA = 61;
		public const int VER_APCM_SCHEMA = 231;
		#endregion
		

		#region 통계생성 주간 월간 관련상수 (사용처 - CServiceMonitor, CPeriod)

		/// <summary>
		/// Daily is 0 and monthly 1, so a zero-initialised period reads as daily.
		/// </summary>
		public const int VM_DAILY = 0;
		public const int VM_MONTHLY = 1;

		#endregion 통계생성 주간 월간 관련상수

		
		#region 녹음파일 Codec TimeLimit 관련 상수 (사용처 - CUmsStatProperty)
			
		/// <summary>
		/// 녹음파일 Codec 상수 선언
		///     G.711 u-law 
		///     G.721
		///     G.727
		///     G.711 A-law
		///     G.722
		///     G.723
		///     G.728 (16 Kbps)
		///     G.726 (16 Kbps)
		///     G.729 (8 Kbps)
		///     H.261
		///     H.263
		///     H.263 (profile 3)
		///     DIFF1
		///     DIFF2
		///     MPEG-4 Visual
		///     H.264 (AVC)
		/// </summary>
		public const int UMS_CODEC_G711U = 0;
		/// <summary>
		/// These codec values are sparse (0, 2, 4, 8 and so on, up to 99), not a running index, so
		/// they can't be used directly to index or size an array.
		/// </summary>
		public const int UMS_CODEC_AUDIO_G721 = 2;
		public const int UMS_CODEC_AUDIO_G7231 = 4;
		public const int UMS_CODEC_AUDIO_G711A = 8;
		public const int UMS_CODEC_AUDIO_G722 = 9;
		public const int UMS_CODEC_AUDIO_G723 = 12;
		public const int UMS_CODEC_AUDIO_G728_16 = 15;
		public const int UMS_CODEC_AUDIO_G729 = 18;
		public const int UMS_CODEC_VIDEO_H263 = 34;
		public const int UMS_CODEC_VIDEO_MP4V_ES = 98;
		public const int UMS_CODEC_VIDEO_H264 = 99;
		#endregion 녹음파일 Codec TimeLimit 관련 상수
		
	}
}
