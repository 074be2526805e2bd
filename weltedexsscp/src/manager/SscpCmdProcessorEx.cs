using System;
using weltedex.sscp.provider;


namespace weltedex.sscp.manager
{
    /// <summary>
    /// nCommandId and nCommandType carry Cmds and CommandType numbers as plain ints, so callers
    /// cast them back; nRequestMsg and arg are untyped objects.
    /// </summary>
    public delegate void SscpReceivedHandler(int nCommandId, int nCommandType, uint nTarget, Object nRequestMsg, Object arg, string sSessionIp);

    public delegate void SscpReceivedInvokeHandler(Object arg, string sSessionIpAddr);

    /// <summary>
    /// UNKNOWN is -1 so that it stays apart from SUCCESS_RESULT_CODE at 0 and from every failure
    /// code, which are positive.
    /// </summary>
    public enum SscpResultCode
    {
        UNKNOWN = -1,
        SUCCESS_RESULT_CODE = 0
        , FAIL_NO_LINE = 1             /* 모든 TERMINAL이 Call중입니다 */
        , FAIL_NOT_EXIST_TERMINAL = 2  /* 등록되지 않은 TERMINAL입니다 */
        , FAIL_IP_VERSION_UNMATCHED = 3/* TERMINAL주소의 IP Version에 맞지 않습니다 */

        , FAIL_NORMAL = 4              /* 실패하였습니다 */
        , FAIL_NOT_EXIST_USER = 5      /* 사용자 정보 없음 */
        , FAIL_PASSWORD_UNMATCHED = 6  /* 비밀번호가 일치하지 않는다 */
        , FAIL_UPGRADE_REQUIRE = 7     /* Upgrade가 필요하다 */
        , FAIL_INVALID_MSG = 8         /* InvalidMsg */
        , FAIL_CLIENTSESSION_NOT_FOUND = 9        /* Connection 또는 준비되지 않았다 */
        , FAIL_INVALID_ARGUMENT = 10              /* 잘못된 파라미터 */
        , FAIL_ALREADY_EXIST_SESSION = 11         /* 이미 접속되어 있다 */
        , FAIL_PRESENCE_SERVER_OUT_OF_SERVICE = 12/* Presence 서버가 out of service 상태이다 */
        , FAIL_MULTI_LOGIN = 13                   /* 다른 Client Session에서 로그인 중이다 */
        , FAIL_OUT_SERVICE_STATUS = 14            /* SSCP 서버가 out of service 상태이다 */
        , FAIL_RETRY_AFTER = 15                   /* 다음에 SSCP 서버로 접속해야 한다 */
        , FAIL_SSCP_TASK_CREATE = 16              /* SSCP Server Task 생성 실패 */
        , FAIL_SSCP_TCP_CONNECT = 17              /* SSCP Server 접속 실패 */
        , FAIL_UNAUTHORIZED = 18                  /* AOR 인증에 실패하였습니다 */
        , FAIL_AUTHKEY_UNMATCHED = 19             /* 인증 Key 가 맞지 않습니다. */

        /* VMS */
        , FAIL_NOT_EXIST_FILE = 20      //존재하지 않는 파일  
        , FAIL_ADDRESS_NOT_FOUND = 21   //등록되어있지 않은  address

        , FAIL_LDAP_CONNECT = 22       /* LDAP 연결에 실패했습니다 */
        , FAIL_NOT_FOUND_ANNOUNCE = 23   /* AnnouncementID 를 찾을 수 없음  */
        , FAIL_NOT_FOUND_RBT = 24        /* RBTID 를 찾을 수 없음  */
        , FAIL_NOT_FOUND_MOH = 25        /* MOHID 를 찾을 수 없음  */
        , FAIL_NOT_EXIST_SERVER = 26     /* Client에서 요청한 서버가 존재하지 않음  */
        , FAIL_ALREADY_EXIST_MAILBOX = 27 /* 메일박스가 존재함  */
        , FAIL_NOT_EXIST_MAILBOX = 28    /* MailBox가 없음  */
        , FAIL_CANNOT_DELETE_MAILBOX = 29 /* MailBox 삭제 실패  */
        , FAIL_CANNOT_WRITE_MAILBOX = 30 /* MailBox 쓰기 실패  */
        , FAIL_NOT_EXIST_MAIL = 31      /* Mail이 없음  */
        , FAIL_CANNOT_DELETE_MAIL = 32 /* Mail 삭제 실패  */
        , FAIL_CANNOT_WRITE_MAIL = 33  /* Mail 쓰기 실패  */

        , FAIL_FULL_FILE = 34          /*Memory 부족*/
        , FAIL_WRONG_PATHNAME = 35     /*잘못된 경로*/
        , FAIL_CANNOT_OPEN_DIR = 36    /*Directory Open 실패*/
        , FAIL_CANNOT_DELETE_DIR = 37  /*Directory 제거 실패*/
        , FAIL_CANNOT_CLOSE_DIR = 38   /*Directory Close 실패*/
        , FAIL_CANNOT_CREATE_DIR = 39  /*Directory 생성 실패*/
        , FAIL_CANNOT_OPEN_FILE = 40   /*File Open 실패*/
        , FAIL_CANNOT_DELETE_FILE = 41 /*File 제거 실패*/
        , FAIL_ALREADY_EXIST_FILE = 42 /*File이 이미 존재*/
        , FAIL_CANNOT_CLOSE_FILE = 43  /*File Close 실패*/
        , FAIL_CANNOT_WRITE_FILE = 44  /*File Write 실패*/
        , FAIL_CANNOT_RENAME_FILE = 45 /*File Name  변경 실패*/

        /*CIS 추가*/
        , FAIL_LDAP_SEARCH_FAIL = 46  /* LDAP Search 실패했습니다 */

        /*VMS 추가*/
        , FAIL_NO_MORE_MAIL_ID = 47    /* 사용 가능한 MAIL ID 가 없음 */
        , FAIL_NO_MORE_GREETING_ID = 48    /* 사용 가능한 수신인사말 ID 가 없음 */
        , FAIL_UNKNOWN_MAILBOX_BOX_NAME = 49    /* 잘못된 Box 명 */
        , FAIL_UNKNOWN_GREETING_BOX_NAME = 50    /* 잘못된 Greeting Box 명 */
        , FAIL_UMS_NAME_IS_NULL = 51    /* UMS Name 지정 없음 */

        /*CIS 추가*/
        , FAIL_WRONG_FILTER = 52  /* 잘못된 Filter 이름 */
        , FAIL_STACK_OVERFLOW = 53 /*Stack이 Overflow*/

    }

    /// <summary>
    /// NOT_DIS_REASON is 0, so an unset reason means no disconnect reason; ROMOTE spellings are
    /// part of the public names.
    /// </summary>
    public enum SscpDisconnectReason
    {
        NOT_DIS_REASON = 0,
        NO_ENOUGH_BANDWIDTH_DIS_REASON = 1,
        REMOTE_GATEKEEPER_BUSY_DIS_REASON = 2,
        ROMOTE_UNREACHABLE_DIS_REASON = 3,
        INCOMPATIBLE_DESTINATION_DIS_REASON = 4,
        NO_PERMISSION_REMOTE_DIS_REASON = 5,
        UNREACHABLE_GATEKEEPER_DIS_REASON = 6,
        ROMOTE_RESOURCE_UNAVAILABLE_DIS_REASON = 7,
        INVALID_NUMBER_REMOTE_DIS_REASON = 8,
        REMOTE_TEMPORARY_FAIL_DIS_REASON = 9,
        REMOTE_BUSY_DIS_REASON = 10,
        REFUSED_BY_REMOTE_DIS_REASON = 11,
        CALL_DEFLECTION_REMOTE_DIS_REASON = 12,
        SECURITY_DENIED_BY_REMOTE_DIS_REASON = 13,
        NOT_REGISTERED_NUMBER_DIS_REASON = 14,
        CALLER_NOT_REGISTERED_DIS_REASON = 15,
        CALLEE_ABSENT_DIS_REASON = 16,
        GATEKEEPER_CALLED_GHOST_DIS_REASON = 17,
        GK_PERMISSION_ERROR_DIS_REASON = 18,
        REQUEST_DENIED_BY_GK_DIS_REASON = 19,
        GK_CANNOT_HANDLE_DIS_REASON = 20,
        GK_CALLER_NOT_REGISTERED_DIS_REASON = 21,
        GK_MESSED_UP_DIS_REASON = 22,
        GK_INVALID_END_POINTER_ID_DIS_REASON = 23,
        GATEKEEPER_BUSY_DIS_REASON = 24,
        SECURITY_DENIED_BY_GK_DIS_REASON = 25,
        GK_NOT_SUPPORT_QOS_CONTROL_DIS_REASON = 26,
        GK_INCOMPLETE_ADDRESS_DIS_REASON = 27,
        GK_ALIAS_NOT_FOUND_DIS_REASON = 28,
        DISCONNECT_REQUESTED_BY_GK_DIS_REASON = 29,
        USER_HANG_UP_DIS_REASON = 30,
        LOCAL_RESOURCE_UNAVAILABLE_DIS_REASON = 31,
        LOCAL_PORT_BUSY_DIS_REASON = 32,
        NO_RESPONSE_FROM_PORT_DIS_REASON = 33,
        VOICE_PORT_SHUTDOWN_DIS_REASON = 34,
        DIAL_PEER_SHUTDOWN_DIS_REASON = 35,
        PRESS_DIGIT_QUICKLY_DIS_REASON = 36,
        SECURITY_DENIED_DIS_REASON = 37,
        INVALID_ROUTING_PATH_DIS_REASON = 38,
        UNREACHABLE_DESTINATION_DIS_REASON = 39,
        NO_ANSWER_FROM_CALLEE_DIS_REASON = 40,
        NO_CONNECT_MSG_FROM_REMOTE_DIS_REASON = 41,
        LOCAL_CANNOT_HANDLE_DIS_REASON = 42,
        PROTOCOL_ERROR_DIS_REASON = 43,
        INVALID_NUMBER_DIS_REASON = 44,
        T38_FAX_ERROR_DIS_REASON = 45,
        LOCAL_MANAGER_HANG_UP_DIS_REASON = 46,
        ABORTED_DIS_REASON = 47,
        NEGOTIATION_FAIL_DIS_REASON = 48,
        BUSY_OUT_DIS_REASON = 49,
        CALL_PICKED_UP_DIS_REASON = 50,
        CALL_FORWARDED_DIS_REASON = 51,
        REMOTE_HANG_UP_DIS_REASON = 52,
        REFUSED_BY_SIP_PROXY_DIS_REASON = 53
    }

}
