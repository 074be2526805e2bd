/*
 * Holds the shared protocol vocabulary of the manager namespace as enums and string constants:
 * command identifiers, command kinds, status and result codes, and option sets for media, mail,
 * presence, language and client handling. Nothing here runs. Every type is a plain enum or a
 * static class of const strings, so correctness rests entirely on the numeric and text values.
 * Most members carry explicit values, so reordering declarations leaves them unchanged, while
 * editing a value changes what every integer cast or comparison against it sees. Where values are
 * implicit, as in MediaDataType, position alone decides the number.
 */
namespace weltedex.sscp.manager
{       
    /// <summary>
    /// Command identifiers fall into blocks that start near round decimal hundreds. The first run
    /// spans 0x00 to 0x44 (0 to 68). The next blocks are 0xC8 (200) to 0xD9 (217), 0x190 (400) to
    /// 0x1B4 (436), 0x258 (600) to 0x26B (619), 0x320 (800) to 0x322 (802), 0x4B0 (1200) to 0x4BF
    /// (1215), 0x5DC (1500) to 0x5E1 (1505), and 0x6A4 (1700) to 0x6A5 (1701). The last is 0x7D1
    /// (2001) to 0x7D2 (2002). A new command placed in a block should keep below the next block's
    /// start.
    /// </summary>
    public enum Cmds
    {
        /// <summary>
        /// SSCP_ToCM is 0 and the next member jumps to 9, so values 1 to 8 have no name. Casting
        /// such an integer yields an unnamed Cmds value whose ToString returns just the digits.
        /// </summary>
        SSCP_ToCM = 0x00000000,
        SSCP_XML = 0x00000009,
        SSCP_KeepAlive = 0x0000000A,
        SSCP_Register = 0x0000000B,
        SSCP_ButtonTemplate = 0x0000000C,
        SSCP_SoftKeyTemplate = 0x0000000D,
        SSCP_SoftKeySet = 0x0000000E,
        SSCP_TimeDate = 0x0000000F,
        SSCP_ServiceInfo = 0x00000010,
        SSCP_Version = 0x00000011,
        SSCP_Unregister = 0x00000012,
        SSCP_SpeedDial = 0x00000013,
        SSCP_ForwardInfo = 0x00000014,
        SSCP_HeadsetStatus = 0x00000015,
        SSCP_SoftKeyEvent = 0x00000016,
        SSCP_PhoneBook = 0x00000017,
        SSCP_RecentCallInfo = 0x00000018,
        SSCP_VoiceMailList = 0x00000019,
        SSCP_FindCMList = 0x0000001A,
        SSCP_ForwardSet = 0x0000001B,
        SSCP_VoiceMailCountInfo = 0x0000001C,
        SSCP_VoiceMailAction = 0x0000001D,
        SSCP_ConferenceListInfo = 0x0000001E,
        SSCP_ParkGroupList = 0x0000001F,
        SSCP_GroupPark = 0x00000020,
        SSCP_ParkCallList = 0x00000021,
        SSCP_GroupParkCallPickup = 0x00000022,
        SSCP_Conference = 0x00000023,
        SSCP_ParticipantList = 0x00000024,
        SSCP_RemoveParticipant = 0x00000025,
        SSCP_SetChair = 0x00000026,
        SSCP_Reset = 0x00000027,
        SSCP_CallInfo = 0x00000028,
        SSCP_SetLamp = 0x00000029,
        SSCP_CallStateInfo = 0x0000002A,
        SSCP_SelectSoftKeys = 0x0000002B,
        SSCP_DisplayText = 0x0000002C,
        SSCP_ActionDescript = 0x0000002D,
        SSCP_Prompt = 0x0000002E,
        SSCP_ParkedPickup = 0x0000002F,
        SSCP_PlayBell = 0x00000030,
        SSCP_PlayTone = 0x00000031,
        SSCP_ForwardCallNotify = 0x00000032,
        SSCP_CallWaiting = 0x00000033,
        SSCP_CallWaitingSet = 0x00000034,
        SSCP_AutoUpgradeFail = 0x00000035,
        SSCP_DialTonePolicy = 0x00000036,
        SSCP_Capabilities = 0x00000037,
        SSCP_ClearDisplay = 0x00000038,
        SSCP_DtmfRelayInfo = 0x00000039,
        SSCP_ChangeDefaultAddress = 0x0000003A,
        SSCP_DeviceConfigUpdate = 0x0000003B,
        SSCP_Ping = 0x0000003C,
        SSCP_SoftKeyDescription = 0x0000003D,
        SSCP_DisplayIndicator = 0x0000003E,
        SSCP_ChangeConferenceLayout = 0x0000003F,
        SSCP_ChangePartyPosition = 0x00000040,
        SSCP_ChangePartyUserClass = 0x00000041,
        SSCP_ChangePartyMute = 0x00000042,
        SSCP_AssignFloor = 0x00000043,
        SSCP_PromptCancelNotify = 0x00000044,
        SSCP_Logout = 0x000000C8,
        SSCP_Login = 0x000000C9,
        SSCP_Dial = 0x000000CA,
        SSCP_ConferenceStart = 0x000000CB,
        SSCP_LoginPasswordSet = 0x000000CC,
        SSCP_VoiceMailPasswordSet = 0x000000CD,
        SSCP_NewVoiceMailNotify = 0x000000CE,
        SSCP_ShortMessageSend = 0x000000CF,
        SSCP_NewShortMessageNotify = 0x000000D0,
        SSCP_ShortMessageAction = 0x000000D1,
        SSCP_ShortMessageList = 0x000000D2,
        SSCP_ShortMessageRead = 0x000000D3,
        SSCP_ForwardShortMessage = 0x000000D4,
        SSCP_MessageSummaryInfo = 0x000000D5,
        SSCP_TotalMessageList = 0x000000D6,
        SSCP_DeviceStatusNotify = 0x000000D7,
        SSCP_ForceLogout = 0x000000D8,
        SSCP_ServiceReadyNotify = 0x000000D9,
        /// <summary>
        /// SSCP_CM_END (299), SSCP_PS_END (499) and SSCP_MS_END (699) each sit one below the next
        /// hundred and above every command in the block before them. They are ordinary members, so
        /// Enum.GetValues and Enum.IsDefined report them like any command.
        /// </summary>
        SSCP_CM_END = 0x0000012B,
        /// <summary>
        /// The 400 block starts here and runs through SSCP_AddressBookUpdateNotify at 0x1B4 (436),
        /// below SSCP_PS_END at 499.
        /// </summary>
        SSCP_AddressList = 0x00000190,
        SSCP_NoticeList = 0x00000191,
        SSCP_ProfileInfo = 0x00000192,
        SSCP_ProfileSet = 0x00000193,
        SSCP_PresenceInfo = 0x00000194,
        SSCP_PresenceUpdate = 0x00000195,
        SSCP_PresenceNotify = 0x00000196,
        SSCP_GroupAdd = 0x00000197,
        SSCP_GroupModify = 0x00000198,
        SSCP_GroupDelete = 0x00000199,
        SSCP_UserSearch = 0x0000019A,
        SSCP_UserAdd = 0x0000019B,
        SSCP_UserAddNotify = 0x0000019C,
        SSCP_UserDelete = 0x0000019D,
        SSCP_UserGroupModify = 0x0000019E,
        SSCP_FromPublicAddressToPrivateAddress = 0x0000019F,
        SSCP_LoginNotify = 0x000001A0,
        SSCP_LogoutNotify = 0x000001A1,
        SSCP_PresenceStatusNotify = 0x000001A2,
        SSCP_UserModify = 0x000001A3,
        SSCP_UserPhotoInfo = 0x000001A4,
        SSCP_SetUserPhoto = 0x000001A5,
        SSCP_AllPresence = 0x000001A6,
        SSCP_PSPreference = 0x000001A7,
        SSCP_SpeedButtonProfile = 0x000001A8,
        SSCP_SpeedButtonProfileList = 0x000001A9,
        SSCP_SelectSpeedButtonProfile = 0x000001AA,
        SSCP_RegisterSpeedButton = 0x000001AB,
        SSCP_UnRegisterSpeedButton = 0x000001AC,
        SSCP_SpeedButtonProfileUpdateNotify = 0x000001AD,
        SSCP_AllAddressPresence = 0x000001AE,
        SSCP_AllUserPresence = 0x000001AF,
        SSCP_AddressPresenceNotify = 0x000001B0,
        SSCP_AddListener = 0x000001B1,
        SSCP_RemoveListener = 0x000001B2,
        SSCP_AddressListVersion = 0x000001B3,
        SSCP_AddressBookUpdateNotify = 0x000001B4,
        SSCP_PS_END = 0x000001F3,
        /// <summary>
        /// The 600 block runs from SSCP_Binding to SSCP_CMPreferenceUpdate at 0x26B (619). Its text
        /// forms in MsgConstant are SSCPBinding and SSCPUnBinding rather than the member names.
        /// </summary>
        SSCP_Binding = 0x00000258,
        SSCP_UnBinding = 0x00000259,
        SSCP_GetMediaService = 0x0000025A,
        SSCP_ReleaseMediaService = 0x0000025B,
        SSCP_Play = 0x0000025C,
        SSCP_Record = 0x0000025D,
        SSCP_RetrieveSignals = 0x0000025E,
        SSCP_StartConference = 0x0000025F,
        SSCP_StopConference = 0x00000260,
        SSCP_AddParty = 0x00000261,
        SSCP_RemoveParty = 0x00000262,
        SSCP_SetParameter = 0x00000263,
        SSCP_GetAttribute = 0x00000264,
        SSCP_SetPartyParameter = 0x00000265,
        SSCP_GetPartyAttribute = 0x00000266,
        SSCP_ProperPictureSizeUpdated = 0x00000267,
        SSCP_SessionLayoutChanged = 0x00000268,
        SSCP_OutofSignal = 0x00000269,
        SSCP_CMStatusUpdate = 0x0000026A,
        SSCP_CMPreferenceUpdate = 0x0000026B,
        SSCP_MS_END = 0x000002BB,
        /// <summary>
        /// Only three members sit in the 800 block, 0x320 to 0x322, and no END marker follows them.
        /// </summary>
        SSCP_CreateRTP = 0x00000320,
        SSCP_DeleteRTP = 0x00000321,
        SSCP_ModifyRTP = 0x00000322,
        /// <summary>
        /// SSCP_Disconnect and SSCP_Not_Connect (2001 and 2002) are declared before the 1200 block,
        /// so declaration order is not numeric order. Enum.GetValues returns members sorted by
        /// value, which places these two after SSCP_ALARM (1701).
        /// </summary>
        SSCP_Disconnect = 0x000007D1,
        SSCP_Not_Connect = 0x000007D2,
        /// <summary>
        /// The 1200 block covers media-service and file commands up to 0x4BF (1215). Eleven of its
        /// members have matching text constants in MsgConstant.
        /// </summary>
        SSCP_ChangeMediaServiceNotify = 0x000004B0,
        SSCP_ErrorMediaServiceNotify = 0x000004B1,
        SSCP_ReadySendFile = 0x000004B2,
        SSCP_CompleteSendFile = 0x000004B3,
        SSCP_CompleteUploadNotify = 0x000004B4,
        SSCP_DeleteMediaServiceFile = 0x000004B5,
        SSCP_GetMediaSessionInfo = 0x000004B6,
        SSCP_GetMediaSessionSize = 0x000004B7,
        SSCP_GetUploadingSessionInfo = 0x000004B8,
        SSCP_GetUploadingSessionSize = 0x000004B9,
        SSCP_GetSystemInfo = 0x000004BA,
        SSCP_GetNetworkInfo = 0x000004BB,
        SSCP_SetSystemInfo = 0x000004BC,
        SSCP_MediaServiceInfo = 0x000004BD,
        SSCP_UpdateMediaServiceInfo = 0x000004BE,

        /// <summary>
        /// SSCP_OperateFile is 0x4BF (1215), one above SSCP_UpdateMediaServiceInfo. Lowercase hex
        /// digits denote the same number, and its text form is SSCP_MSG_OPERATE_FILE.
        /// </summary>
        SSCP_OperateFile = 0x000004bf,

        /// <summary>
        /// The 1500 block has six members. Text constants exist for three of them: UpdateUMSNotify,
        /// OperateMailBox and OperateMail.
        /// </summary>
        SSCP_UpdateUMSNotify = 0x000005DC,
        SSCP_OperateMailBox = 0x000005DD,
        SSCP_OperateMail = 0x000005DE,
        SSCP_LoginMailBox = 0x000005DF,
        SSCP_LogoutMailBox = 0x000005E0,
        SSCP_GetServerInfo = 0x000005E1,

        /// <summary>
        /// SSCP_CLI and SSCP_ALARM are 1700 and 1701. Their text forms are CLI, all capitals, and
        /// Alarm, mixed case.
        /// </summary>
        SSCP_CLI = 0x000006a4,
        SSCP_ALARM = 0x000006a5,
    }

    /// <summary>
    /// Command kinds are numbered 0 to 6, with REQUEST at 0 as the default. Only REQUEST, RESPONSE
    /// and NOTIFY have text forms in MsgConstant; ACK and the three T-prefixed kinds have none.
    /// </summary>
    public enum CommandType
    {
        REQUEST = 0,
        RESPONSE = 1,
        NOTIFY = 2,
        ACK = 3,
        TRETRY = 4,
        TCOMP = 5,
        TSESSIONLIFE = 6
    }

    /// <summary>
    /// As const fields, these strings are copied into any calling assembly when it compiles, so a
    /// changed value takes effect there only after that assembly is rebuilt. Many texts equal a
    /// Cmds member name with the SSCP_ prefix removed, such as ReadySendFile for
    /// SSCP_ReadySendFile. The login, logout, force_logout, SSCPBinding, SSCPUnBinding and Alarm
    /// texts follow other spellings, so stripping the prefix cannot produce every text.
    /// </summary>
    public static class MsgConstant
    {
        /// <summary>
        /// These are the capitalized text forms of three CommandType kinds. .NET string equality is
        /// ordinal and case-sensitive by default, so "response" would not match.
        /// </summary>
        public const string SSCP_CMD_TYPE_TEXT_RESPONSE = "Response";
        public const string SSCP_CMD_TYPE_TEXT_REQUEST = "Request";
        public const string SSCP_CMD_TYPE_TEXT_NOTIFY = "Notify";

        /// <summary>
        /// These texts are lowercase, with an underscore in force_logout, unlike the Pascal-case
        /// command texts further down. "Login" therefore does not equal SSCP_MSG_LOGIN under
        /// default comparison.
        /// </summary>
        public const string SSCP_MSG_LOGIN = "login";
        public const string SSCP_MSG_LOGOUT = "logout";
        public const string SSCP_MSG_FORCELOGOUT = "force_logout";

        /// <summary>
        /// The binding texts keep the SSCP prefix with no underscore, while the matching Cmds
        /// members are SSCP_Binding and SSCP_UnBinding.
        /// </summary>
        public const string SSCP_BINDING = "SSCPBinding";
        public const string SSCP_UNBINDING = "SSCPUnBinding";

        /// <summary>
        /// These are the texts for the 1200 command block. Some constant names word things
        /// differently from their texts: SSCP_MSG_DELETE_MEDIA_FILE holds DeleteMediaServiceFile,
        /// and SSCP_MSG_GET_MEDIA_UPLOAD_SESSION_SIZE holds GetUploadingSessionSize.
        /// </summary>
        public const string SSCP_MSG_READY_SEND_FILE = "ReadySendFile";
        public const string SSCP_MSG_COMPLETE_SEND_FILE = "CompleteSendFile";
        public const string SSCP_MSG_COMPLETE_UPLOAD_NOTIFY = "CompleteUploadNotify";
        public const string SSCP_MSG_CHANGE_MEDIASERVICE_NOTIFY = "ChangeMediaServiceNotify";
        public const string SSCP_MSG_DELETE_MEDIA_FILE = "DeleteMediaServiceFile";
        public const string SSCP_MSG_GET_SYSTEM_INFO = "GetSystemInfo";
        public const string SSCP_MSG_GET_MEDIA_SESSION_SIZE = "GetMediaSessionSize";
        public const string SSCP_MSG_GET_MEDIA_UPLOAD_SESSION_SIZE = "GetUploadingSessionSize";
        public const string SSCP_MSG_GET_MEDIA_SESSION_INFO = "GetMediaSessionInfo";
        public const string SSCP_MSG_GET_NETWORK_INFO = "GetNetworkInfo";
        public const string SSCP_MSG_SET_SYSTEM_INFO = "SetSystemInfo";

        /// <summary>
        /// These are the texts for three of the six 1500-block commands; each equals its Cmds name
        /// without the SSCP_ prefix.
        /// </summary>
        public const string SSCP_MSG_OPERATE_MAILBOX = "OperateMailBox";
        public const string SSCP_MSG_OPERATE_MAIL = "OperateMail";
        public const string SSCP_MSG_UPDATE_UMS_NOTIFY = "UpdateUMSNotify";


        public const string SSCP_MSG_CLI = "CLI";
        public const string SSCP_MSG_ALARM = "Alarm";

        public const string SSCP_MSG_OPERATE_FILE = "OperateFile";
    }

    /// <summary>
    /// 라인 또는 연결이 닫힌 사유 구분
    /// </summary>
    public enum LogoutCause
    {
        /// <summary>
        /// 정상적인 종료
        /// </summary>
        LogoutCause_Normal = 0,

        /// <summary>
        /// 연결된 서버 변경으로 인해 연결이 닫힘
        /// </summary>
        LogoutCause_PS_Move = 1
    }
    /// <summary>
    /// NONE is 0, so an unset LanguageType field reads as LANGUAGE_TYPE_NONE rather than Korean or
    /// English.
    /// </summary>
    public enum LanguageType
    {
        LANGUAGE_TYPE_NONE = 0,
        LANGUAGE_TYPE_KOREAN = 1,
        LANGUAGE_TYPE_ENGLISH = 2
    }

    /// <summary>
    /// Custom is 0, so default(OriginalType) is Custom, not Original.
    /// </summary>
    public enum OriginalType
    {
        Custom = 0,
        Original = 1
    }

    /// <summary>
    /// MT_Audio is 0, so a default MediaType is audio-only. MT_Audio_Video is 1, not the bitwise OR
    /// of 0 and 2, so these values cannot be combined as flags.
    /// </summary>
    public enum MediaType
    {
        MT_Audio = 0,
        MT_Audio_Video = 1,
        MT_Video = 2
    }

    /// <summary>
    /// CLIENT_NONE is 0, so an unset field names no client. The remaining three kinds run from 1 to
    /// 3.
    /// </summary>
    public enum ClientType
    {
        CLIENT_NONE = 0,
        CLIENT_MESSENGER = 1,
        CLIENT_PSCLINET = 2,
        CLIENT_TERMINAL = 3
    }

    /// <summary>
    /// File kinds run 0 to 13 and only partly line up with MediaServiceType. ANNOUNCEMENT, RBT and
    /// MOH are 2, 3 and 4 in both enums. Video announcement, however, is 8 here but 5 there, and
    /// CID is 11 here while audio CID is 8 there, so casting one enum to the other changes the
    /// meaning.
    /// </summary>
    public enum MediaServiceFileType
    {
        MEDIA_SERVICE_FILE_NONE = 0,
        MEDIA_SERVICE_FILE_ALL = 1,
        MEDIA_SERVICE_FILE_ANNOUNCEMENT = 2,
        MEDIA_SERVICE_FILE_RBT = 3,
        MEDIA_SERVICE_FILE_MOH = 4,
        MEDIA_SERVICE_FILE_ANNOUNCEMENT_PACKAGE = 5,
        MEDIA_SERVICE_FILE_SYNC_FILELIST = 6,
        MEDIA_SERVICE_FILE_SYNC = 7,
        MEDIA_SERVICE_FILE_VIDEO_ANNOUNCEMENT = 8,
        MEDIA_SERVICE_FILE_VIDEO_RBT = 9,
        MEDIA_SERVICE_FILE_VIDEO_MOH = 10,
        MEDIA_SERVICE_FILE_CID = 11,
        MEDIA_SERVICE_FILE_VIDEO_CID = 12,
        MEDIA_SERVICE_TYPE_AUDIO_MAIL = 13
    }

    /// <summary>
    /// Codes 2 to 4 are audio services and 5 to 7 are their video counterparts in the same order,
    /// so for those three a video code is the audio code plus 3. For example, AUDIO_RBT 3 pairs
    /// with VIDEO_RBT 6. The CID pair is appended as 8 and 9.
    /// </summary>
    public enum MediaServiceType
    {
        MEDIA_SERVICE_TYPE_NONE = 0,
        MEDIA_SERVICE_TYPE_ALL = 1,
        MEDIA_SERVICE_TYPE_AUDIO_ANNOUNCEMENT = 2,
        MEDIA_SERVICE_TYPE_AUDIO_RBT = 3,
        MEDIA_SERVICE_TYPE_AUDIO_MOH = 4,
        MEDIA_SERVICE_TYPE_VIDEO_ANNOUNCEMENT = 5,
        MEDIA_SERVICE_TYPE_VIDEO_RBT = 6,
        MEDIA_SERVICE_TYPE_VIDEO_MOH = 7,
        MEDIA_SERVICE_TYPE_AUDIO_CID = 8,
        MEDIA_SERVICE_TYPE_VIDEO_CID = 9
    }

    /// <summary>
    /// Only the first two members have explicit values; the rest count up from 1. That gives
    /// ADDRESS 2, HOLIDAY 3, USER 4, GROUP 5, USER_MODIFY 6, GROUP_MODIFY 7, INFO 8 and CLUSTER 9.
    /// Inserting a member anywhere after ANNOUNCEMENT renumbers everything below it.
    /// </summary>
    public enum MediaDataType
    {
        MEDIA_DATA_NONE = 0,
        MEDIA_DATA_ANNOUNCEMENT = 1,
        MEDIA_DATA_ADDRESS,
        MEDIA_DATA_HOLIDAY,
        MEDIA_DATA_USER,
        MEDIA_DATA_GROUP,
        MEDIA_DATA_USER_MODIFY,
        MEDIA_DATA_GROUP_MODIFY,
        MEDIA_DATA_INFO,
        MEDIA_DATA_CLUSTER
    }

    /// <summary>
    /// 주소 Presence 변경 요청 메시지(SSCP_PresenceUpdate) 컨텐츠 참조 모드 옵션
    /// </summary>
    public enum PresenceInfoMode
    {
        /// <summary>
        /// 주소 Presence 변경 요청 메시지(SSCP_PresenceUpdate) 컨텐츠 참조 모드 비설정 옵션
        /// </summary>
        PRESENCE_INFO_MODE_NONE = 0,
        /// <summary>
        /// 주소 Presence 변경 요청 메시지(SSCP_PresenceUpdate) 컨텐츠 참조 모드 전체 Presence 참조 옵션
        /// </summary>
        PRESENCE_INFO_MODE_ALL = 1,
        /// <summary>
        /// 주소 Presence 변경 요청 메시지(SSCP_PresenceUpdate) 컨텐츠 참조 모드 사용자별 Presence 참조 옵션
        /// </summary>
        PRESENCE_INFO_MODE_USER = 2,
        /// <summary>
        /// 주소 Presence 변경 요청 메시지(SSCP_PresenceUpdate) 컨텐츠 참조 모드 주소별 Presence 참조 옵션
        /// </summary>
        PRESENCE_INFO_MODE_ADDRESS = 3,
    }

    /// <summary>
    /// Statuses run contiguously from 0 to 30, with success at 0. SSCPStatus is a separate type
    /// from SscpResultCode, and the same integer means different things in each: 1 is
    /// AP_AUTH_FAILED here but FAIL_NO_LINE there.
    /// </summary>
    public enum SSCPStatus
    {
        AP_SUCCESS = 0,
        AP_AUTH_FAILED = 1,
        AP_FAILED = 2,
        AP_EXISTS = 3,
        AP_HOST_NOT_FOUND = 4,
        AP_IN_PROGRESS = 5,
        AP_INVALID_ARGUMENT = 6,
        AP_INVALID_PARTY = 7,
        AP_INVALID_STATE = 8,
        AP_INVALID_IP_ADDRESS = 9,
        AP_INVALID_SIP_DIRECTORY_SERVER = 10,
        AP_INVALID_SIP_URL = 11,
        AP_MORE_DATA = 12,
        AP_NO_MORE_DATA = 13,
        AP_NOT_FOUND = 14,
        AP_USER_NOT_FOUND = 15,
        AP_CLIENTSESSION_NOT_FOUND = 16,
        AP_CALLCONTROLMANAGER_UNAVAILABLE = 17,
        AP_RESOURCE_UNAVAILABLE = 18,
        AP_BUSY = 19,
        AP_DO_NOT_RELAY = 20,
        AP_INVALID_MSG = 21,
        AP_NOT_EXIST = 22,
        AP_NOT_EXIST_CALL = 23,
        AP_NOT_EXIST_CONNECTION = 24,
        AP_NOT_EXIST_TERMINAL_CONNECTION = 25,
        AP_NOT_EXIST_TERMINAL = 26,
        AP_NOT_EXIST_ADDRESS = 27,
        AP_NOT_EXIST_AVAILABLE_GROUP = 28,
        AP_ALREADY_LOG_IN = 29,
        AP_BAD_VERSION = 30
    }

    /// <summary>
    /// Button types run from 0 to 5, with NONE at 0 as the default for an unset field.
    /// </summary>
    public enum SpeedButtonType
    {
        /// <summary>
        /// Speed button type을 설정하지 않았을 경우
        /// </summary>
        SPEED_BUTTON_TYPE_NONE = 0,
        /// <summary>
        /// 자택에 대한 speed button type
        /// </summary>
        SPEED_BUTTON_TYPE_HOME = 1,
        /// <summary>
        /// 모바일에 대한 speed button type
        /// </summary>
        SPEED_BUTTON_TYPE_MOBILE = 2,
        /// <summary>
        /// office setting에 대한 speed button type
        /// </summary>
        SPEED_BUTTON_TYPE_OFFICE = 3,
        /// <summary>
        /// extern setting(123-456)일 경우에 대한 speed button type
        /// </summary>
        SPEED_BUTTON_TYPE_EXTERN = 4,
        /// <summary>
        /// trunk setting(123.456)일 경우에 대한 speed button type
        /// </summary>
        SPEED_BUTTON_TYPE_TRUNK = 5
    }

    /// <summary>
    /// Query types run 0 to 2, with NONE as the zero default.
    /// </summary>
    public enum SystemInfoQueryType
    {
        SYSTEM_INFO_NONE = 0,
        SYSTEM_INFO_NORMAL = 1,
        SYSTEM_INFO_STATUS = 2
    }

    /// <summary>
    /// SystemStatusType and StreamingStatusType use the same 0, 1, 2 layout, so their integers line
    /// up. They are still distinct types, and C# will not compare them with == without an explicit
    /// cast.
    /// </summary>
    public enum SystemStatusType
    {
        SYSTEM_STATUS_NONE = 0,
        SYSTEM_STATUS_IN_SERVICE = 1,
        SYSTEM_STATUS_OUT_OF_SERVICE = 2
    }

    public enum StreamingStatusType
    {
        STREAMING_STATUS_NONE = 0,
        STREAMING_STATUS_IN_SERVICE = 1,
        STREAMING_STATUS_OUT_OF_SERVICE = 2
    }

    /// <summary>
    /// Declared without an access modifier, this enum is internal: it is visible only inside this
    /// assembly, and no public member may expose it in a signature.
    /// </summary>
    enum MediaServiceErrorReason
    {
        ERROR_REASON_NONE = 0,
        ERROR_REASON_DEST_CONNECT_FAIL = 1
    }

    /// <summary>
    /// FileOperateType and MailBoxOperateType share some member names but not their numbers.
    /// GET_LIST is 1 here and 3 there, GET_LIST_HAVE_FILE is 2 here and 7 there, and DELETE is 3
    /// here and 4 there.
    /// </summary>
    public enum FileOperateType
    {
        FILE_OPERATE_TYPE_NONE = 0,
        FILE_OPERATE_TYPE_GET_LIST = 1,
        FILE_OPERATE_TYPE_GET_LIST_HAVE_FILE = 2,
        FILE_OPERATE_TYPE_DELETE = 3,
        FILE_OPERATE_TYPE_COPY_FILE_LIST = 4
    }

    public enum MailBoxOperateType
    {
        MAILBOX_OPERATE_TYPE_NONE = 0,
        MAILBOX_OPERATE_TYPE_CREATE = 1,
        MAILBOX_OPERATE_TYPE_SET_CONF = 2,
        MAILBOX_OPERATE_TYPE_GET_LIST = 3,
        MAILBOX_OPERATE_TYPE_DELETE = 4,
        MAILBOX_OPERATE_TYPE_MOVE = 5,
        MAILBOX_OPERATE_TYPE_INITIALIZE = 6,
        MAILBOX_OPERATE_TYPE_GET_LIST_HAVE_FILE = 7
    }

    /// <summary>
    /// Directories start at 1 with no zero member, so default(MailDirectoryType) names no
    /// directory.
    /// </summary>
    public enum MailDirectoryType
    {
        InBox = 1,
        OutBox = 2,
        SaveBox = 3,
        RecycleBin = 4
    }

    /// <summary>
    /// Delete modes run 0 to 5, from the whole mailbox down through a directory, a single mail, a
    /// condition, and a date.
    /// </summary>
    public enum MailDeleteType
    {
        MAIL_DELETE_TYPE_NONE = 0,
        MAIL_DELETE_TYPE_ALL_MAIL_IN_MAILBOX = 1,
        MAIL_DELETE_TYPE_ALL_MAIL_IN_DIRECTORY = 2,
        MAIL_DELETE_TYPE_MAIL = 3,
        MAIL_DELETE_TYPE_CONDITION_MAIL = 4,
        MAIL_DELETE_TYPE_DATE = 5
    }

    /// <summary>
    /// Mail operations reuse MailBoxOperateType names with different numbers: MOVE is 2 here and 5
    /// there, and DELETE is 3 here and 4 there.
    /// </summary>
    public enum MailOperateType
    {
        MAIL_OPERATE_TYPE_NONE = 0,
        MAIL_OPERATE_TYPE_GET_LIST = 1,
        MAIL_OPERATE_TYPE_MOVE = 2,
        MAIL_OPERATE_TYPE_DELETE = 3
    }

    /// <summary>
    /// Only audio (1) and video (2) are named, so a zero MailType is unnamed.
    /// </summary>
    public enum MailType
    {
        MAIL_AUDIO = 1,
        MAIL_VIDEO = 2
    }

    /// <summary>
    /// Notification modes run 0 to 4, with NONE as the zero default.
    /// </summary>
    public enum EmailNotificationType
    {
        EMAIL_NOTI_TYPE_NONE = 0,
        EMAIL_NOTI_TYPE_NO_SEND = 1,
        EMAIL_NOTI_TYPE_SEND_NO_ATTACH = 2,
        EMAIL_NOTI_TYPE_SEND_ATTACH_NO_DELETE = 3,
        EMAIL_NOTI_TYPE_SEND_ATTACH_DELETE = 4
    }

    /// <summary>
    /// Like MediaServiceErrorReason, this enum has no access modifier and is therefore internal.
    /// Its leading-comma layout places each member's documentation comment ahead of the comma.
    /// Categories run contiguously from 0 to 8.
    /// </summary>
    enum SscpMsgCategory
    {
        /// <summary>
        /// 정합성 테스트 서버
        /// </summary>
        MsgCategory_DF = 0
        /// <summary>
        /// 호처리 서버
        /// </summary>
        , MsgCategory_CM = 1
        /// <summary>
        /// 주소록 서버
        /// </summary>
        , MsgCategory_PS = 2
        /// <summary>
        /// Client 영역
        /// </summary>
        , MsgCategory_CLIENT = 3
        /// <summary>
        /// Registration Proxy
        /// </summary>
        , MsgCategory_RP = 4
        /// <summary>
        /// MCU
        /// </summary>
        , MsgCategory_MCU = 5
        /// <summary>
        /// Rich Contents Server
        /// </summary>
        , MsgCategory_RCS = 6
        /// <summary>
        /// Media Service
        /// </summary>
        , MsgCategory_MSS = 7
        /// <summary>
        /// UMS/MSS Manage Client
        /// </summary>
        , MsgCategory_SMM = 8
    }
}
