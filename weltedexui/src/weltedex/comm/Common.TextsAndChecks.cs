using System;
using System.Diagnostics;
using System.Text;

using XPTable.Models;

using weltedex.share;
using weltedex.ldap;
using static weltedex.debug.DebugView;

namespace weltedex.comm
{
	/// <summary>
	/// 후처리 기능을 하는 Common 함수들 정의
	/// </summary>
	public partial class Common
	{





        /// <summary>
        /// PMA 재생기 실행파일 경로
        /// </summary>
        public static string PMAPlayer_PATH = null;

		/// <summary>
		/// SSCP 오류에 대한 문자열을 리턴
		/// </summary>
		/// <param name="nErrorType">SSCP 에러코드</param>
		/// <returns></returns>
		public static string GetSSCPErrorString(int nErrorType)
		{
			switch (nErrorType)
			{
				case (int)SSCP_ERROR.SSCP_ERR_MESSAGEBOX_ALREADY_EXIST:
					return "Messagebox already exist .";
				case (int)SSCP_ERROR.SSCP_ERR_MESSAGEBOX_NOT_EXIST:
					return "Messagebox is not exist .";
				case (int)SSCP_ERROR.SSCP_ERR_MESSAGEBOX_CANNOT_DELETE:
					return "Messagebox cannot delete .";
				case (int)SSCP_ERROR.SSCP_ERR_MESSAGEBOX_CANNOT_WRITE:
					return "Messagebox cannot write .";
				case (int)SSCP_ERROR.SSCP_ERR_MESSAGE_NOT_EXIST :
					return "Message is not exist .";
				case (int)SSCP_ERROR.SSCP_ERR_MESSAGE_CANNOT_DELETE:
					return "Message scann ot delete .";
				case (int)SSCP_ERROR.SSCP_ERR_MESSAGE_CANNOT_WRITE :
					return "Message cannot write .";
				case (int)SSCP_ERROR.SSCP_ERR_LDAP_SEARCH_FAIL:
					return "LDAP search fail.";
				case (int)SSCP_ERROR.SSCP_ERR_ADDRESS_NOT_FOUND:
					return "Address not found";
			}

			return "";
		}
		

		/// <summary>
		/// 명시된 사운드 파일을 재생한다.
		/// </summary>
		/// <param name="sFilePath"></param>
		public static void ExcutePMAPlayer(string sFilePath)
		{
			Trace.WriteLine("Common.PMAPlayer_PATH : " + PMAPlayer_PATH);

            Process oProcess = null;
			ProcessStartInfo sInfo = new ProcessStartInfo(PMAPlayer_PATH);

			// Required when RedirectStandardOutput is true. PMAPlayer_PATH must be set before this
			// call.
			sInfo.UseShellExecute = false;
			sInfo.RedirectStandardOutput = true;

            // Only an opening quote is added, so the whole rest of the argument string, spaces
            // included, is passed as one quoted path.
            sInfo.Arguments = "\"" + sFilePath + "";

			Trace.WriteLine("sFilePath2 : " + sFilePath);

			oProcess = Process.Start(sInfo);
		}

		/// <summary>
		/// 미디어 종류 문자열 반환
		/// </summary>
		/// <param name="nMediaType"></param>
		/// <returns></returns>
		public static string GetMediaFileTypeString(int nMediaType)
		{
			switch (nMediaType)
			{
				case (int)MEDIA_FILE_TYPE.MFT_AUDIO :
					return "Audio";
				case (int)MEDIA_FILE_TYPE.MFT_VIDEO :
					return "Video";
				default :
					return Common.UNKNOWN_MODEL_TYPE;
			}
		}


		/// <summary>
		/// 미디어 서버 타입 문자열 반환
		/// </summary>
		/// <param name="nServerType"></param>
		/// <returns></returns>
		public static string GetServerTypeString(int nServerType)
		{
			switch (nServerType)
			{
				case (int)SERVER_LOCATION.SL_LOCAL :
					return "internal";
					
				case (int)SERVER_LOCATION.SL_REMOTE :
					return "external";
				
				case (int)SERVER_LOCATION.SL_MUTUAL :
					return "both";

				default :
					return "";
			}
		}

		/// <summary>
		/// 미디어 언어 타입 문자열 반환
		/// </summary>
		/// <param name="nMediaLanguage"></param>
		/// <returns></returns>
		public static string GetMediaLanguage(int nMediaLanguage)
		{
			switch (nMediaLanguage)
			{
				case (int)MEDIA_LANGUAGE.ML_KR :
					return "한국어";
					
				case (int)MEDIA_LANGUAGE.ML_EN :
					return "en";

				default :
					return Common.UNKNOWN_MODEL_TYPE;
			}
		}

		/// <summary>
		/// 미디어 언어 타입 문자열 반환
		/// </summary>
		/// <param name="nMediaLanguage"></param>
		/// <returns></returns>
		public static string GetMediaLanguageType2(int nMediaLanguage)
		{
			switch (nMediaLanguage)
			{
				case (int)MEDIA_LANGUAGE.ML_KR :
					return "kr";
					
				case (int)MEDIA_LANGUAGE.ML_EN :
					return "en";

				default :
					return Common.UNKNOWN_MODEL_TYPE;
			}
		}


		public static int GetMediaLanguageType3(string sMediaLanguage)
		{
			switch (sMediaLanguage)
			{
				// Accepts the exact display strings produced by GetMediaLanguage; anything else
				// returns 0.
				case "한국어" :
					return (int)MEDIA_LANGUAGE.ML_KR;
					
				case "en" :
					return (int)MEDIA_LANGUAGE.ML_EN;
			}

			return 0;
		}



		/// <summary>
		/// 미디어 세션 타입 문자열 반환
		/// </summary>
		/// <param name="nMediaT"></param>
		/// <returns></returns>
		public static string GetMediaSessionTypeString(int nMediaT)
		{
			switch (nMediaT)
			{
				case (int)MEDIA_SESSION_TYPE.MST_AUDIO_AMR_NB :
				case (int)MEDIA_SESSION_TYPE.MST_AUDIO_G711 :
				case (int)MEDIA_SESSION_TYPE.MST_AUDIO_G729 :
					return "Audio";
					
				case (int)MEDIA_SESSION_TYPE.MST_VIDEO_H261 :
				case (int)MEDIA_SESSION_TYPE.MST_VIDEO_H263 :
				case (int)MEDIA_SESSION_TYPE.MST_VIDEO_H264 :
					return "Video";

				default :
					return Common.UNKNOWN_MODEL_TYPE;
			}
		}

		/// <summary>
		/// Media 코덱 문자열 (Video)
		/// </summary>
		/// <param name="sCodecString"></param>
		public static string GetMediaVideoCodecStringForStreamServer(string sCodecString)
		{
			switch (sCodecString)
			{
				case "MPEG4" :
					return "mp4";
					
				case "H263" :
					return "h263";
			}

			return "";
		}

		/// <summary>
		/// Media 코덱 문자열 (Audio)
		/// </summary>
		/// <param name="sCodecString"></param>
		public static string GetMediaAudioCodecStringForStreamServer(string sCodecString)
		{
			switch (sCodecString)
			{
				case "G711U" :
					return "pcm";
					
				case "G711A" :
					return "alaw";

				case "G729" :
					return "g729";
			}

			return "";
		}

		/// <summary>
		/// Media 코덱 문자열 (Audio)
		/// </summary>
		/// <param name="nCodecType"></param>
		public static string GetMediaAudioCodecString(int nCodecType)
		{
			switch (nCodecType)
			{
				case (int)MEDIA_AUDIO_CODEC_TYPE.MACT_G711A :
					return "G711A";
					
				case (int)MEDIA_AUDIO_CODEC_TYPE.MACT_G711U :
					return "G711U";

				case (int)MEDIA_AUDIO_CODEC_TYPE.MACT_G7231_53 :
					return "G7231_53";

				case (int)MEDIA_AUDIO_CODEC_TYPE.MACT_G7231_63 :
					return "G7231_63";

				case (int)MEDIA_AUDIO_CODEC_TYPE.MACT_G729A_8:
					return "G729A_8";
				
				default :
					return "";
			}
		}

		/// <summary>
		/// Media 코덱 문자열 (Video)
		/// </summary>
		/// <param name="nCodecType"></param>
		public static string GetMediaVideoCodecString(int nCodecType)
		{
			switch (nCodecType)
			{
				case (int)MEDIA_VIDEO_CODEC_TYPE.MVCT_MPEG4 :
					return "MPEG4";
				case (int)MEDIA_VIDEO_CODEC_TYPE.MVCT_H261 :
					return "H261";
				case (int)MEDIA_VIDEO_CODEC_TYPE.MVCT_H263 :
					return "H263";
				case (int)MEDIA_VIDEO_CODEC_TYPE.MVCT_H264 :
					return "H264";
			}
			
			return "";
		}
				
		/// <summary>
		/// 미디어 스트레이밍 상태 문자열에 반환
		/// </summary>
		/// <param name="nStatus"></param>
		/// <returns></returns>
		public static string GetMediaStreamingStatus(int nStatus)
		{
			switch (nStatus)
			{
				case (int)SERVER_STATUS.SS_IN_SERVICE :
					return "in service";
				case (int)SERVER_STATUS.SS_OUT_OF_SERVICE :
					return "out of service";
			}
			
			return Common.UNKNOWN_MODEL_TYPE;
		}

		/// <summary>
		/// 컨퍼런스 플로어 풀 스크린에 대한 문자열 반환
		/// </summary>
		/// <param name="nFloorFullScr"></param>
		/// <returns></returns>
		public static string GetConferenceFloorFullScrString(int nFloorFullScr)
		{
			switch (nFloorFullScr)
			{
				case (int)CONFERENCE_OPTION.CFO_SET :
					return "On";
				default :
					return "Off";
			}
		}

		/// <summary>
		/// 컨퍼런스 레이아웃 모드 문자열 반환
		/// </summary>
		/// <param name="nLayoutMode"></param>
		/// <returns></returns>
		public static string GetConferenceLayoutModeString(int nLayoutMode)
		{
			switch (nLayoutMode)
			{
				case (int)CONFERENCE_LAYOUT_MODE.CLM_AUTO_SYMM :
					return "Auto(Symmetric)";
				case (int)CONFERENCE_LAYOUT_MODE.CLM_AUTO_ASYM :
					return "Auto(Asymmetric)";
				default :
					return "Manual";
			}
		}

		/// <summary>
		/// 컨퍼런스 화면구성 모드 문자열 반환
		/// </summary>
		/// <param name="nArrangeMode"></param>
		/// <returns></returns>
		public static string GetConferenceArrangeModeString(int nArrangeMode)
		{
			switch (nArrangeMode)
			{
				case (int)CONFERENCE_ARRANGEMENT_MODE.CAM_DYNAMIC :
					return "Dynamic";
				case (int)CONFERENCE_ARRANGEMENT_MODE.CAM_FIXED :
					return "Fixed";
				case (int)CONFERENCE_ARRANGEMENT_MODE.CAM_FIXED_CENTER_RESERVED :
					return "Fixed(Center Reserved)";
				default :
					return "Dynamic";
			}
		}

		/// <summary>
		/// 참가자 상태 타입 문자열 반환
		/// </summary>
		/// <param name="nState"></param>
		/// <returns></returns>
		public static string GetPartyStateString(int nState)
		{
			switch (nState)
			{
				case (int)PARTY_STATE.PSTATE_JOINED:
					return "Joined";
				case (int)PARTY_STATE.PSTATE_LEFT :
					return "Left";
				case (int)PARTY_STATE.PSTATE_NORESPONSE :
					return "No Response";
				default :
					return "Reserved";
			}
		}

		/// <summary>
		/// Hunt 모든 문자열 반환
		/// </summary>
		/// <param name="nType"></param>
		/// <returns></returns>
		public static string GetHuntModeType(int nType)
		{
			switch (nType)
			{
				case (int)HUNT_ATTRIBUTE_SEARCH_TYPE.HAST_PREFERENCE :
					return "Preference";
				case (int)HUNT_ATTRIBUTE_SEARCH_TYPE.HAST_SIMULTANEOUS :
					return "Simultaneous";
				case (int)HUNT_ATTRIBUTE_SEARCH_TYPE.HAST_RANDOM :
					return "Random";
				default :
					return Common.UNKNOWN_MODEL_TYPE;
			}
		}

		/// <summary>
		/// 주소 등록 타입 문자열 반환
		/// </summary>
		/// <param name="nStatus"></param>
		/// <returns></returns>
		public static string GetPsAddressRegText(int nStatus)
		{
			switch (nStatus)
			{
				case (int)ADDRESS_REG_TYPE.ART_REG :
				   return "Registered";

				default :
					return "UnRegistered";
			}
		}


		/// <summary>
		/// 사용자 언어 문자열 반환
		/// </summary>
		/// <param name="sCode"></param>
		/// <returns></returns>
		public static string GetLanguageString(string sCode)
		{
			// Any unrecognised code falls back to "Korean". A null sCode throws
			// NullReferenceException.
			if(sCode.CompareTo("en") == 0)
				return "English";
			else if(sCode.CompareTo("jp") == 0)
				return "Japanese";
			else if(sCode.CompareTo("fr") == 0)
				return "France";
			else if(sCode.CompareTo("ch") == 0)
				return "Chineses";
			else
				return "Korean";
		}

		/// <summary>
		/// 사용자 객체 타입 문자열 반환
		/// </summary>
		/// <param name="nTypeCode"></param>
		/// <returns></returns>
		public static string GetUserTypeString(int nTypeCode)
		{
			if (nTypeCode == (int)USER_TYPE.UT_USER_GROUP)
			{
				return "User Group";
			}
			else if (nTypeCode == (int)USER_TYPE.UT_ORGANIZATION)
			{
				return "Organization";
			}
			else if  (nTypeCode == (int)USER_TYPE.UT_USER)
			{
				return "User";
			}
			else
				return "Error";
		}
		/// <summary>
		/// 터미널 상태 타입 문자열 반환
		/// </summary>
		/// <param name="nTerminalState"></param>
		/// <returns></returns>
		public static string GetTerminalStateString(int nTerminalState)
		{
			switch (nTerminalState)
			{
				case (int)CMAT.CMAT_DISABLED:
					return "Disabled";
				
				case (int)CMAT.CMAT_REGISTERED:
					return "Registered";

				case (int)CMAT.CMAT_UNREGISTERED:
					return "Unregistered";
			}
			return "Static";
		}

		/// <summary>
		/// 트렁크 상태를 문자열에 반환
		/// </summary>
		/// <param name="nTrunkStatus"></param>
		/// <returns></returns>
		public static string GetTrunkStatusString(int nTrunkStatus)
		{
			switch (nTrunkStatus)
			{
				case (int)CMAT.CMAT_UP:
					return "up";
				case (int)CMAT.CMAT_DOWN:
					return "down";
				default:
					return "N/A";
			}
		}


		/// <summary>
		/// 나인노드 모델 상태를 문자열에 반환
		/// </summary>
		/// <param name="nTerminalState"></param>
		/// <returns></returns>
		public static string GetCmStateString(int nTerminalState)
		{
			switch (nTerminalState)
			{
				case (int)CMAT.CMAT_IN_SERVICE:
					return "In service";
			}
			return "Out of service";
		}

		/// <summary>
		/// 쎄션서버의 상태를 문자열에 반환
		/// </summary>
		/// <param name="nServerState"></param>
		/// <returns></returns>
		public static string GetServerStateString(int nServerState)
		{
			switch (nServerState)
			{
				case (int)SERVER_STATE.SS_IN_SERVICE :
					return "In service";

				case (int)SERVER_STATE.SS_OUT_OF_SERVICE :
					return "Out of service";

				case (int)SERVER_STATE.SS_DISABLE :
					return "Disable";
				
				default :
					return "Out of service";
			}
		}

		/// <summary>
		/// 쎄션서버의 상태를 문자열에 반환
		/// </summary>
		/// <param name="nServerState"></param>
		/// <returns></returns>
		public static string GetServerStatusPropertiesString(int nServerState)
		{
			switch (nServerState)
			{
				case (int)SERVER_STATE.SS_DISABLE :
					return "(Disable)";
					
				case (int)SERVER_STATE.SS_IN_SERVICE :
					return "(In service)";
				
				default :
					return "(Out of service)";
			}
		}

		/// <summary>
		/// 서버노드의 SSCP 연결 상태를 확인하여 서버 상태 문자열을 반환
		/// </summary>
		/// <param name="oServerNode"></param>
		/// <param name="nModelType"></param>
		/// <param name="sIpAddress"></param>
		/// <returns></returns>
		public static string GetServerStatus(MenuNode oServerNode, int nModelType, string sIpAddress)
		{
			string sSscpKey = nModelType.ToString() + "_" + sIpAddress;

			// Connections are keyed as "<model type>_<ip>"; a missing key reports the server as
			// out of service.
			if(((DServer)oServerNode.DS).SscpConnector.Connections.ContainsKey(sSscpKey))
			{
				weltedex.sscp.provider.SscpProvider oSscp = (weltedex.sscp.provider.SscpProvider)((DServer)oServerNode.DS).SscpConnector.Connections[sSscpKey];
				
				Trace.WriteLine("##### sSscpKey : "+ sSscpKey + ", " + oSscp.isConnected().ToString());

                if (oSscp.isConnected() == true)
                {
                    return Common.GetServerStateString((int)SERVER_STATE.SS_IN_SERVICE);
                }
                else
                {
                    return Common.GetServerStateString((int)SERVER_STATE.SS_OUT_OF_SERVICE);
                }
			}
			else
			{
				return Common.GetServerStateString((int)SERVER_STATE.SS_OUT_OF_SERVICE);
			}
		}


        #region 파티 관련 함수들
        /// <summary>
        /// 파티 사용자 클래스 인덱스를 반환
        /// </summary>
        /// <param name="sUserClassString"></param>
        /// <returns></returns>
        public static int GetPartyUserClassIndex(string sUserClassString)
        {
            switch (sUserClassString)
            {
                case "Chair":
                    return ((int)PARTY_USER_CLASS.PUC_CHAIRPERSON);
                case "Operator(Visible)":
                    return ((int)PARTY_USER_CLASS.PUC_OPERATOR_VISIBLE);
                case "Operator(Invisible)":
                    return ((int)PARTY_USER_CLASS.PUC_OPERATOR_INVISIBLE);
                case "Participant":
                    return ((int)PARTY_USER_CLASS.PUC_PARTICIPANT);
                case "Audience":
                    return ((int)PARTY_USER_CLASS.PUC_AUDIENCE);
                default:
                    // Unknown text maps to Participant, so an unrecognised class string is saved
                    // as an ordinary participant.
                    return ((int)PARTY_USER_CLASS.PUC_PARTICIPANT);
            }
        }

        /// <summary>
        /// 파티 사용자 클래스 문자열 반환
        /// </summary>
        /// <param name="nUserClass"></param>
        /// <returns></returns>
        public static string GetPartyUserClassString(int nUserClass)
        {
            switch (nUserClass)
            {
                case (int)PARTY_USER_CLASS.PUC_CHAIRPERSON:
                    return "Chair";
                case (int)PARTY_USER_CLASS.PUC_OPERATOR_VISIBLE:
                    return "Operator(Visible)";
                case (int)PARTY_USER_CLASS.PUC_OPERATOR_INVISIBLE:
                    return "Operator(Invisible)";
                case (int)PARTY_USER_CLASS.PUC_PARTICIPANT:
                    return "Participant";
                case (int)PARTY_USER_CLASS.PUC_AUDIENCE:
                    return "Audience";
                default:
                    return Common.UNKNOWN_MODEL_TYPE;
            }
        }

        /// <summary>
        /// 사용자 상대방 미디어 타입 인덱스 출력
        /// </summary>
        /// <param name="sPartyMediaTypeString"></param>
        /// <returns></returns>
        public static int GetPartyMediaTypeIndex(string sPartyMediaTypeString)
        {
            switch (sPartyMediaTypeString)
            {
                case "Audio(Seat Reserved)":
                    return ((int)PARTY_MEDIA_TYPE.PMT_AUDIO_SEAT_RESERVED);
                case "Video":
                    return ((int)PARTY_MEDIA_TYPE.PMT_VIDEO);
                default:
                    return ((int)PARTY_MEDIA_TYPE.PMT_AUDIO);
            }
        }

        /// <summary>
        /// 사용자 상대방 미디어 타입 문자열 반환
        /// </summary>
        /// <param name="nPartyMediaType"></param>
        /// <returns></returns>
        public static string GetPartyMediaType(int nPartyMediaType)
        {
            switch (nPartyMediaType)
            {
                case (int)PARTY_MEDIA_TYPE.PMT_AUDIO:
                    return "Audio";
                case (int)PARTY_MEDIA_TYPE.PMT_AUDIO_SEAT_RESERVED:
                    return "Audio(Seat Reserved)";
                case (int)PARTY_MEDIA_TYPE.PMT_VIDEO:
                    return "Video";
                default:
                    return Common.UNKNOWN_MODEL_TYPE;
            }
        }
        #endregion

		/// <summary>
		///  로컬 시간을 UTC 기준 Timestamp(Integer Type)로 변경
		/// </summary>
		/// <param name="oDateTime"></param>
		public static int Timestamp(DateTime oDateTime)
		{
			TimeZone oTimeZone = TimeZone.CurrentTimeZone;
			// The UTC offset is taken for today, not for oDateTime, so dates on the other side of
			// a daylight-saving change are shifted by the wrong amount.
			TimeSpan oTimeSPAN = oTimeZone.GetUtcOffset(new DateTime(DateTime.Today.Year,DateTime.Today.Month,DateTime.Today.Day));

			DateTime oTime = (DateTime)oDateTime.Subtract(oTimeSPAN);

			DateTime oStartUnixTime = new DateTime(1970, 1, 1, 0, 0, 0);

			oTimeSPAN = oTime.Subtract(oStartUnixTime);

			// Convert.ToInt32 rounds to the nearest second and throws OverflowException for dates
			// after early 2038.
			return Convert.ToInt32(oTimeSPAN.TotalSeconds);
			
		} 

		/// <summary>
		///  Timestamp값을 String Type의 시간으로 변경 - Convert.ToInt32
		/// </summary>
		/// <param name="sTime"></param>
		public static string ConvertIntegerToDateTime(string sTime)
		{
			Double dTime	=	0;
			dTime = Double.Parse(sTime);
			
			DateTime	oUnixEpoch	=	new DateTime(1970,1,1,0,0,0).AddSeconds(dTime);
			
			TimeZone oTimeZone = TimeZone.CurrentTimeZone;
			TimeSpan oTimeSPAN = oTimeZone.GetUtcOffset(new DateTime(DateTime.Today.Year,DateTime.Today.Month,DateTime.Today.Day));

			DateTime oTime = (DateTime)oUnixEpoch.Add(oTimeSPAN);

			return oTime.ToString("yyyy/MM/dd HH:mm:ss");
		} 

		/// <summary>
		///  Timestamp값을 DateTime Type의 시간으로 변경
		/// </summary>
		/// <param name="sTimestamp"></param>
		public static DateTime TimestampToDateTime(string sTimestamp)
		{
			Double dTime	=	0;
			dTime = Double.Parse(sTimestamp);
			
			DateTime	oUnixEpoch	=	new DateTime(1970,1,1,0,0,0).AddSeconds(dTime);
			
			return oUnixEpoch;
		}

		/// <summary>
		/// Timestamp값을 String Type의 시간으로 변경 - Convert.ToDouble
		/// </summary>
		/// <param name="sTime"></param>
		public static string ConvertTime(string sTime)
		{
			Double dTime	=	0;
			dTime = Double.Parse(sTime);
			
			// No time-zone shift is applied, so the text shows UTC.
			DateTime	oUnixEpoch	=	new DateTime(1970,1,1,0,0,0).AddSeconds(dTime);
			
			return oUnixEpoch.ToString("yyyy/MM/dd HH:mm:ss");
		} 

		/// <summary>
		/// Timestamp값을 String Type의 시간으로 변경 - Convert.ToDouble
		/// </summary>
		/// <param name="sTime"></param>
		public static string ConvertDateTime(string sTime)
		{
			Double dTime	=	0;
			dTime = Double.Parse(sTime);
			
			DateTime	oUnixEpoch	=	new DateTime(1970,1,1,0,0,0).AddSeconds(dTime);

			TimeZone oTimeZone = TimeZone.CurrentTimeZone;
			// Unlike ConvertIntegerToDateTime, this uses the offset in effect on the timestamp's
			// own date.
			TimeSpan oTimeSPAN = oTimeZone.GetUtcOffset(new DateTime(oUnixEpoch.Year,oUnixEpoch.Month,oUnixEpoch.Day));
			DateTime oTime = (DateTime)oUnixEpoch.Add(oTimeSPAN);


			return oTime.ToString("yyyy/MM/dd HH:mm:ss");
		} 

		/// <summary>
		/// DateTime을 TimeStamp로 변경
		/// </summary>
		/// <param name="oDateTime"></param>
		public static int ConvertInteger(DateTime oDateTime)
		{
			DateTime oStartUnixTime = new DateTime(1970, 1, 1, 0, 0, 0);
			return Convert.ToInt32(oDateTime.Subtract(oStartUnixTime).TotalSeconds);
		}

		/// <summary>
		/// Duration을 시간형식으로 변경
		/// </summary>
		/// <param name="sTime"></param>
		public static string ConvertIntegerToDuration(string sTime)
		{
			Double dTime	=	0;
			dTime = Double.Parse(sTime);
			//밀리초를 초로 변환
			dTime = dTime/1000;
			// The value is treated as milliseconds and shown as time of day. Durations of 24 hours
			// or more wrap, so 90061000 ms shows "01:01:01".
			DateTime	oUnixEpoch	=	new DateTime(1990,1,1,0,0,0).AddSeconds(dTime);
			return oUnixEpoch.Hour.ToString(string.Format ("00")) + ":"+oUnixEpoch.Minute.ToString(string.Format ("00")) +":"+ oUnixEpoch.Second.ToString(string.Format ("00"));
		}

		/// <summary>
		/// 해당 노드가 이동할 수 있는 노드인지 검증
		/// </summary>
		/// <returns></returns>
		public static bool IsVaildMoveDn(string sSrcDn, string sDestDn)
		{
			// Returns false only when sSrcDn occurs inside sDestDn after position 0, for example
			// when the destination lies beneath the source. Identical DNs (index 0) are allowed.
			if(sDestDn.IndexOf(sSrcDn) > 0)
				return false;
			else
				return true;
		}


		/// <summary>
		/// IPv4, IPv6 유효성 검사 루틴
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static int IsValidIPAddress(string text)
		{
			// [ 리턴값 따로 정의 ]
			// 4 : IPv4
			// 6 : IPv6
			// 0 : NOT_IP_ADDRESS

			// IPv4와 IPv6는 표현법이 다르므로, .과 :의 포함여부로 어떤 형식인지 판단한다.

			try
			{
				string[] arrData1;

				// IPv4인 경우 => 000.000.000.000			
				arrData1 = text.Split(new char[]{'.'});

				// IPv4가 맞을 경우..
				if(arrData1.Length > 1)
				{
					// '.'으로 분리시 length 가 4가 되지 않으면 무조건 false
					if (arrData1.Length != 4)
						return 0;
				
					// 분리된 데이터가 숫자가 아닌 경우(parse exception), false
					for(int i=0; i<arrData1.Length; i++)
					{
						// Int32.Parse throws on empty or non-numeric parts such as "1..2.3". The
						// catch turns that into 0. Leading '+' signs and surrounding whitespace
						// are accepted.
						int ipv4 = Int32.Parse(arrData1[i]);
					
						// 각 블록당 0~255까지의 범위이므로, 해당 값을 넘을 경우 false
						if(ipv4 < 0 || ipv4 > 255)
							return 0;
					}
				
					return 4;
				}
				else // IPv4가 아닌 경우 => IPv6인지 에러인지를 나타냄
				{
					// 'ffff:ae00::2'이런 식으로 :이 중간에 있는 경우
					bool include_colon = false;				


					// IPv6 인 경우
					string[] arrData2 = text.Split(new char[]{':'});
				
					int arr_num = arrData2.Length; // 원래의 split한 배열의 개수

					// IPv6 아닌 것이 확인됨
					if(arr_num < 2)
						return 0;

					// 맨 처음과 맨끝이 비어있을 경우..
					if(arrData2[0] == "" || arrData2[arr_num-1] == "")
						return 0; // false
				
					// 비어 있는 블락의 개수.. 한 블락만 비어야 하고, 여러 블락이 비어 있으면 false
					int zero_count = 0;
					for (int i=0; i<arrData2.Length; i++)
					{
						// split한 데이터에 빈 데이터가 있을 경우 ex) arrData2[i]==''
						if(arrData2[i] == "")
						{
							include_colon = true;
							arr_num--;
							// A "::" produces exactly one empty element from Split, so more than
							// one empty element means more than one gap or a ":::" run.
							zero_count++;
						}

						// IPv6 : 8F43:db3B:0035:5674:FC3A:E456:0367:F345의 경우
						//		  0~FFFF까지의 16진수이므로 각 블록의 길이가 4를 넘을 순 없음
						if(arrData2[i].Length > 4)
							return 0; // false

						if(zero_count > 1)
							return 0;
					}

					// arr_num now counts only the non-empty groups. With one "::" gap, 2 to 7
					// groups are allowed, and without a gap exactly 8 are required.
					if(include_colon == true)
					{
						// '::'로 생략된 경우 남은 블록 수는 2~7개여야 함
						if(arr_num < 2 || arr_num > 7)
						{
							return 0;
						}
					}				
					else // ':'이 콜론 하나로 구성되있을 경우
					{
						if(arr_num != 8)
							return 0;
					}
				}
				
				// Reached only from the IPv6 path; the IPv4 path returns earlier.
				return 6;

			}
			catch(Exception e)
			{
				// Any exception, including a null text, is logged and reported as 0 (not an IP
				// address).
				weltedex.debug.DebugView.Debug.println(e.StackTrace.ToString());

				return 0; // 0: NOT_IP_ADDRESS
			}
		}


		/// <summary>
		/// 문자열을 파싱하여 IP 구성하는 패킷 중 '0000' 압축된 문자열을 확장
		/// </summary>
		/// <param name="sData"></param>
		/// <returns></returns>
		public static string expandIpv6Addr(string sData)
		{
			if (sData.IndexOf(':') == -1)
				return sData;

			// The appended ':' makes the loop below also flush the final group. Example: "15::30"
			// becomes "0015:0000:0000:0000:0000:0000:0000:0030".
			string sBuff = sData + ":";  // To prevent the loss of last char.

			int strLen = sBuff.Length;
			int beginPoint = 0;
			string sPart; 
			int arrayLen;
			int found = 0;
			int ip_rest;
			string sHold=":";
			StringBuilder sb = new StringBuilder();

			for (int i=0; i<sData.Length; i++)
				if (sData[i] == ':') found++;

			// ip_rest is computed from the colon count in the input. For a "::" gap, the number of
			// zero groups written is ip_rest, so 8 groups come out only when exactly one "::" is
			// present.
			ip_rest = 8 - found;

			for (int i=0; i < strLen; i++)
			{
				if (sBuff[i] == ':')
				{
					// IPv6Addr에는 MAX 8개의 16Bits 데이터가 있을 수 있다.
					// ex) 5000: 0000: : 30 : 0000: : 0000: : 0000: : 0500 
					// "::"에는 직전 까지의 값이 holding할 때 누락된 수만큼의 0000값이 들어간다.(15:30 ==> 15::30)
					arrayLen = i - beginPoint;
					sPart = sBuff.Substring(beginPoint, arrayLen);

					// An empty part marks the "::" gap. It writes ip_rest groups of "0000", joined
					// by ':' with no trailing separator.
					if (arrayLen == 0)
					{
						for (int j=0; j<(ip_rest-1); j++)
						{
							sb.Append("0000"+sHold);
						}
						sb.Append("0000");
					}
					else
					{
						sb.Append(makeLeadingZero(sPart));
					}
					// When i equals sData.Length, this is the appended sentinel colon, so no
					// trailing ':' is written.
					if (i == sData.Length)
						break;

					sb.Append(sHold);
					beginPoint = i+1;
				}
			}
			return sb.ToString();
		}


		/// <summary>
		/// 16bit에 대한 IP를 표현하기 위해 4bit(1/4)단위의 문자열이 전체 16bit(4/4)단위로 확장됨
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static string makeLeadingZero(string s)
		{
			// 값이 없으면 입력하지 못하게 했으므로 s=null인 경우는 제외..
			int len = s.Length;
			string sTmp="";
			// Pads on the left to 4 hex digits ("a" becomes "000a"). Parts longer than 4 are
			// returned unchanged, and a null s throws.
			for (int i=0; i<(4-len); i++)
			{
				sTmp +="0";
			}
			return (sTmp+s);
		}

		/// <summary>
		/// A-SMS Park 주소 패턴에 지정 가능한 문자 : *, #, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9
		/// </summary>
		/// <param name="sPattern"></param>
		/// <returns>문자열의 모든 문자가 *,#,등 지정 가능한 문자면 true, 아니면 false</returns>
		public static bool IsParkPattern(string sPattern)
		{
			// An empty pattern passes, since there is no character to reject.
			char[] aryTargetChar = new char[12] {'*', '#', '0', '1', '2', '3', '4', '5', '6', '7', '8','9'};

			// 지정 가능한 문자 이외의 문자 존재 여부 확인
			for(int nIndex = 0; nIndex < sPattern.Length; nIndex ++)
			{
				bool bIsTarget = false;			// (nIndex)번째 cahr가 지정 가능 문자인지 확인하는 플래그
				
				for(int nLoop=0; nLoop < aryTargetChar.Length; nLoop++)
				{
					if(sPattern[nIndex].CompareTo(aryTargetChar[nLoop]) == 0)
					{
						// target char가 있으면 넘어감
						bIsTarget = true;
						break;
					}
				}

				// 문자열에 불가능한 문자가 있으면 false리턴
				if(bIsTarget == false)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 특수문자 포함 여부 검사
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool IsSpecificChar(string text)
		{
            char[] c = { '~', '@', '$', '%', '^', '&', '(', ')', '\\', '|', '"', '\'', ';', ':', '<', '>', '?', '/', '+', '=' };

			for( int i=0; i<c.Length; i++)
			{
				if( text.IndexOf(c[i])>=0 )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// '&lt;', '&gt;' 포함 여부 검사
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool IsXmlSpecificChar(string text)
		{
			char[] c = { '<', '>' };

			for (int i = 0; i < c.Length; i++)
			{
				if (text.IndexOf(c[i]) >= 0)
					return true;
			}

			return false;
		}


		/// <summary>
		/// 입력 문자열이 숫자인지 검증
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool IsNumeric(string text)
		{
			for(int nIndex = 0; nIndex < text.Length; nIndex ++)
			{
				if(Char.IsNumber(text[nIndex]) == false)
				{
					// '#' and '*' are accepted alongside digits. Char.IsNumber also accepts
					// Unicode number characters such as full-width digits and superscripts. An
					// empty string returns true.
					if(text[nIndex] != '#' && text[nIndex] != '*')
						return false;
				}
			}

			return true;
		}

		// returns boolean - true if the value has a character in it
		// returns boolean - false if value has no letter
		/// <summary>
		/// 입력 문자열에 문자가 포함되어 있는지 확인
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool IsCharacter(string text)
		{
			for(int nIndex = 0; nIndex < text.Length; nIndex ++)
			{
				if(Char.IsLetter(text[nIndex]))
					return true;
			}

			return false;
		}
		

		/// <summary>
		/// 입력된 사용자Id가 중복되는지 확인
		/// </summary>
		/// <param name="oLdap">ldap 인터페이스</param>
		/// <param name="sUserIdString">Id String</param>
		/// <returns>중복되면 true, 아니면 false</returns>
		public static bool IsInUseUserId(CManager oLdap, string sUserIdString)
		{
			try
			{
				// Searches the whole subtree under PATH_USERS, whereas the built-in check below
				// uses searchDirectory on PATH_BUILTIN_USER.
				string sFilter = "(&(objectClass=cmocUser)(cn=" + EscapeLdapFilterValue(sUserIdString) + "))";
				
				System.Collections.ArrayList aryRes;

				aryRes = oLdap.searchAllDirectory(sFilter, Common.PATH_USERS);

				if( aryRes.Count > 0 )
				{
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// 빌딩 사용자에서 입력된 사용자Id가 중복되는지 확인
		/// </summary>
		/// <param name="oLdap">ldap 인터페이스</param>
		/// <param name="sUserIdString">Id String</param>
		/// <returns>중복되면 true, 아니면 false</returns>
		public static bool IsInUseBuiltInUserId(CManager oLdap, string sUserIdString)
		{
			try
			{
				string sFilter = "(cn=" + EscapeLdapFilterValue(sUserIdString) + ")";
				
				System.Collections.ArrayList aryRes;

				aryRes = oLdap.searchDirectory(sFilter, Common.PATH_BUILTIN_USER);

				if( aryRes.Count > 0 )
				{
					return true;
				}

				return false;
			}
			catch(Exception e)
			{
				throw e;
			}
		}



        /// <summary>
        /// 대표 트렁크 호스트가 검색결과가 없으면 false, 대표 트렁크 호스트가 검색결과가 나오면 true 리턴 
        /// </summary>
        /// <param name="oLdap"></param>
        /// <param name="sHost"></param>
        /// <returns></returns>
        public static bool IsInUseTrunkHost(CManager oLdap, string sHost)
        {
            // An empty self id means no entry is excluded.
            return IsInUseTrunkHost(oLdap, sHost, "");
        }

		/// <summary>
		/// 대표 트렁크 호스트가 검색결과가 없으면 false, 대표 트렁크 호스트가 검색결과가 나오면 true 리턴
		/// (터미널 수정시 self ip는 체크하지 않고 결과를 반환한다.)
		/// </summary>
		/// <returns></returns>
		public static bool IsInUseTrunkHost(CManager oLdap, string sHost, string sSelfTermnialId)
		{
			string sFilter = "(&(|(cmatTerminalT=" + (int)CMAT.CMAT_TRUNK_GROUP + ")" + 
				"(cmatTerminalT=" + (int)CMAT.CMAT_TRUNK + ")" + 
				"(cmatTerminalT=" + (int)CMAT.CMAT_H323_USER + "))" +
				"(objectClass=cmocTerminal))";
		
			try
			{
				string sOpParam = "";
				System.Collections.ArrayList aryRes = oLdap.searchAllDirectory(sFilter, Common.PATH_TRUNK_TERMINAL);

				for(int i = 0; i < aryRes.Count; i ++)
				{
					CLdapEntry element = (CLdapEntry)aryRes[i];
					sOpParam = "";

					string sTmpId = ((CAttribute)element.Attributes["cmatTag"]).Value;

					// When editing an existing terminal, its own entry is skipped so that it does
					// not count as a duplicate of itself.
					if(sSelfTermnialId.CompareTo("") != 0 && sTmpId.CompareTo(sSelfTermnialId) == 0)
						continue;
					
					int tid = Int32.Parse(((CAttribute)element.Attributes["cmatTerminalT"]).Value);

					// 그룹 또는 트렁크 : cmatServerList 
					if(tid == 9 /*CMAT_TRUNK_GROUP*/ || tid == 10 /*CMAT_TRUNK*/)
					{
						if(element.Attributes.ContainsKey("cmatServerList"))
						{
							string sServerList = ((CAttribute)element.Attributes["cmatServerList"]).Value;

							// 서버리스트는 ';'로 구분됨
							string[] sServerListData = sServerList.Split(';');
							for(int j=0; j<sServerListData.Length; j++)
							{
								// Each ';'-separated server entry is an '&'-separated list of
								// key=value pairs. Its "ip.input" value is compared exactly with
								// sHost.
								CAttributeTokenizer oAttrToken = new CAttributeTokenizer(sServerListData[j], "&");

								// ip.input=
								sOpParam = oAttrToken.GetKeyByValue("ip.input", "=");

								if(sOpParam.CompareTo(sHost) == 0)
								{
									return true;
								}
							}
						}
					}
					else if(tid == 1 /*CMAT_H323_USER*/)
					{
						// H.323 User 속성 cmatUserInputIp
						// LDAP 매니저로 cmatUserInputIp 이 키워드를 호출하면 서버리스트로 풀어서 보여짐
						if(element.Attributes.ContainsKey("cmatUserInputIp"))
						{
							sOpParam = ((CAttribute)element.Attributes["cmatUserInputIp"]).Value;

							if(sOpParam.CompareTo(sHost) == 0)
							{
								return true;
							}
						}
					}

				}

				// 검색결과가 없음을 반환
				return false;
			}
			catch(Exception e)
			{
				weltedex.debug.DebugView.Debug.println(e.ToString());

				// Any lookup failure reports the host as not in use. Callers cannot tell this
				// apart from a real "no match".
				return false;
			}
		}

		/// <summary>
		/// 입력된 주소String이 중복되는지 확인
		/// special% 패턴에 대해 체크로직 포함
		/// </summary>
		/// <param name="oLdap">ldap 인터페이스</param>
		/// <param name="sAddressString">Id String</param>
		/// <returns>중복되면 true, 아니면 false</returns>
		public static AddressResult IsInUseAddress(CManager oLdap, string sAddressString, string sSelectedPartitionId)
		{
			bool bIntFormat = true;
			try
			{
                // Only used to set bIntFormat. Values with a sign, or values beyond Int32 range
                // such as "99999999999", count as non-integer and go through staticMatch.
                Int32.Parse(sAddressString);
			}
			catch(Exception)
			{
				bIntFormat = false;
			}

			try
			{
				string sFilter	= "";
				string sPartId	= "";
				
				// An exact search is done only when the value has no '*'. The first hit decides
				// the result, so any exact duplicate returns before the pattern scan.
				if( sAddressString.IndexOf('*') == -1 )
				{
					// 패턴문자가 안포함됨( type = fullnum )
					sFilter = "(&(|(objectClass=cmocPickupGroup)(objectClass=cmocConfAddress)(objectClass=cmocAddress))(cmatAddressString=" + EscapeLdapFilterValue(sAddressString) + "))";

					System.Collections.ArrayList aryRes = oLdap.searchAllDirectory(sFilter, Common.PATH_ADDRESSES);

					for(int nLoop = 0; nLoop < aryRes.Count; nLoop++)
					{
						CLdapEntry oAddress = (CLdapEntry)aryRes[nLoop];
						if(oAddress.Attributes.ContainsKey("cmatPartitionId"))
						{
							sPartId = ((CAttribute)oAddress.Attributes["cmatPartitionId"]).Value;
						}
						else	// 파티션정보를 모르는 경우 파라미터가 오면 공백
						{
							sPartId = "";
						}

						// An entry with no partition id counts as partition "", so it matches only
						// when the selected partition id is also empty.
						if( sSelectedPartitionId.CompareTo(sPartId) == 0)
						{
							return AddressResult.arDuplicateInPartition;
						}
						else
						{
							return AddressResult.arDuplicate;
						}
					}
				}


				// special stmatch 패턴과의 검색시
				sFilter = "(&(objectClass=cmocAddress)(|(cmatAddressT=6)(cmatAddressT=7)(cmatAddressT=8)))";

				// Turns off the search size limit so every pattern address is compared. The
				// finally block turns it back on even when the search throws.
				oLdap.SearchLimitEnable(false);

				System.Collections.ArrayList aryResults = oLdap.searchAllDirectory(sFilter, Common.PATH_ADDRESSES);

				string sAddress	= "";
				int nAddressType	= 0;

				// 입력하려는 값이 숫자지만, 패턴 비교는 시작~끝까지..
				for(int nLoop = 0; nLoop < aryResults.Count; nLoop ++)
				{
					CLdapEntry oAddress = (CLdapEntry)aryResults[nLoop];
					sAddress = "";
					sPartId = "";
					nAddressType = 0;

					if( oAddress.Attributes.ContainsKey("cmatAddressString") )
					{
						sAddress = ((CAttribute)oAddress.Attributes["cmatAddressString"]).Value;
					}
					if( oAddress.Attributes.ContainsKey("cmatAddressT") )
					{
						// Throws if cmatAddressT is not an integer. The exception is rethrown to
						// the caller.
						nAddressType = Int32.Parse(((CAttribute)oAddress.Attributes["cmatAddressT"]).Value);
					}
					if( oAddress.Attributes.ContainsKey("cmatPartitionId") )
					{
						sPartId = ((CAttribute)oAddress.Attributes["cmatPartitionId"]).Value;
					}
					else	// 파티션정보를 모르는 경우 파라미터가 오면 공백
					{
						sPartId = "";
					}

					// The same-partition branch runs first, so a match in the selected partition
					// is reported as arDuplicateInPartition even if an earlier entry in another
					// partition matched too. Entries with an empty address string are never
					// compared.
					if( sAddress.CompareTo("") != 0 && sSelectedPartitionId.CompareTo(sPartId) == 0 )
					{
						// 입력값이 일반숫자변환식이면
						if( bIntFormat && nAddressType == 6)
						{
							if( sAddressString.CompareTo(sAddress) == 0 )
								return AddressResult.arDuplicateInPartition;
						}
						else if(bIntFormat && nAddressType == 8)
						{
							if( sAddressString.CompareTo(sAddress) == 0 )
								return AddressResult.arDuplicateInPartition;
						}
						else
						{
							if(staticMatch(sAddressString, sAddress) == 1)
								return AddressResult.arDuplicateInPartition;
						}
					}
					// 파라미터의 파티션 정보와 없거나 다른 파티션의 경우 파티션 중복 불인정
					else if( sAddress.CompareTo("") != 0)
					{
						// 입력값이 일반숫자변환식이면
						if( bIntFormat && nAddressType == 6)
						{
							if( sAddressString.CompareTo(sAddress) == 0 )
								return AddressResult.arDuplicate;
						}
						else if(bIntFormat && nAddressType == 8)
						{
							if( sAddressString.CompareTo(sAddress) == 0 )
								return AddressResult.arDuplicate;
						}
						else
						{
							if(staticMatch(sAddressString, sAddress) == 1)
								return AddressResult.arDuplicate;
						}
					}
				}
					
				return AddressResult.arNotDuplicate;
			}
			catch(Exception e)
			{
				// Rethrowing with "throw e" resets the stack trace to this method.
				throw e;
			}
			finally
			{
				oLdap.SearchLimitEnable(true);
			}
		}


		/// <summary>
		/// 문자열과 패턴의 일치 여부 비교
		/// </summary>
		/// <param name="sComparePattern"></param>
		/// <param name="sSrcPattern"></param>
		/// <returns>
		/// 0 == 불일치
		/// 1 == 정확히 일치
		/// 2 == 'T', 'F' 패턴에 의해 일치
		/// 3 == 비교 문자열이 기존 패턴의 앞부분과 일치
		/// </returns>
		public static int staticMatch(string sComparePattern, string sSrcPattern)
		{
			// Returns 0 for an empty pattern; otherwise walks both strings together and stops at
			// the first character that fails. Example: "12" against "1[0-5]" gives 1, "12" against
			// "12T" gives 2, "1" against "12" gives 3.
			if(sSrcPattern.Length == 0)
				return 0;

			bool bMatch				= true;
			int nComparePatternIndex	= 0;
			int nSrcPatternIndex		= 0;

			while( sSrcPattern.Length > nSrcPatternIndex && sComparePattern.Length > nComparePatternIndex )
			{
				bMatch = false;

				if(sSrcPattern[nSrcPatternIndex].CompareTo('[') == 0)
				{
					nSrcPatternIndex ++;
					// Assumes a closing ']' follows the '['; a pattern with an unclosed bracket
					// runs past the end and throws IndexOutOfRangeException.
					while(sSrcPattern[nSrcPatternIndex].CompareTo(']') != 0)
					{
						// 이미 매치가 된 경우가 true임
						if(bMatch == true)
						{
							// Once the bracket has matched, the remaining characters are skipped
							// only to move the index to the closing ']'.
							nSrcPatternIndex ++;
							continue;
						}

						// 일치하는 경우
						if(sSrcPattern[nSrcPatternIndex].CompareTo(sComparePattern[nComparePatternIndex]) == 0)
						{
							bMatch = true;
						}
						else if(sSrcPattern[nSrcPatternIndex].CompareTo('-') == 0)
						{
							// A '-' inside brackets matches any character between its neighbours,
							// so "[2-5]" accepts '3'. A '-' right after '[' or right before ']'
							// compares against the bracket characters themselves.
							if(sComparePattern[nComparePatternIndex] >= sSrcPattern[nSrcPatternIndex-1]
								&& sComparePattern[nComparePatternIndex] <= sSrcPattern[nSrcPatternIndex+1])
							{
								bMatch = true;
							}
						}
						nSrcPatternIndex ++;
					}
				}
				else if(sSrcPattern[nSrcPatternIndex].CompareTo('.') == 0
					|| sSrcPattern[nSrcPatternIndex].CompareTo('T') == 0
					|| sSrcPattern[nSrcPatternIndex].CompareTo(sComparePattern[nComparePatternIndex]) == 0)
				{
					bMatch = true;
				}

				// The closing ']' is consumed here by the index increment, together with the
				// compared character.
				if(bMatch == true)
				{
					nComparePatternIndex ++;
					nSrcPatternIndex ++;
				}
				else
				{
					break;
				}
			}
			
			// 기존 패턴을 끝까지 비교한 경우
			if( nSrcPatternIndex >= sSrcPattern.Length )
			{
				// Exhausting the source pattern on a trailing 'T' counts as a match whatever input
				// remains (result 2). Otherwise any leftover input means no match.
				if(sSrcPattern[nSrcPatternIndex - 1].CompareTo('T') != 0)
				{
					if(nComparePatternIndex < sComparePattern.Length)
					{
						return 0;
					}

					return 1;
				}
				else
				{
					return 2;
				}
			}
			// 비교할 문자열을 끝까지 비교한 경우
			else if( nComparePatternIndex >= sComparePattern.Length )
			{
				// The input ran out first. A 'T' or 'F' next in the pattern gives 2; any other
				// character gives a prefix match, 3.
				if(sSrcPattern[nSrcPatternIndex].CompareTo('T') == 0 || sSrcPattern[nSrcPatternIndex].CompareTo('F') == 0)
					return 2;
				else
					return 3;
			}
			else
			{
				return 0;
			}
		}


		/// <summary>
		/// 집합숫자패턴에서는 주소타입에 따라 패턴이 가능한 문자가 다르므로 그를 판단하는 메서드
		/// </summary>
		/// <param name="nAddressT"></param>
		/// <param name="sPattern"></param>
		/// <returns></returns>
		public static bool IsPatternChar(int nAddressT, string sPattern)
		{
			for(int nLoop=0; nLoop < sPattern.Length; nLoop ++)
			{
				switch(nAddressT)
				{
					case Cmat.AT_ICANS_DIRECT:
					{
						// Address types not listed in this switch accept every character.
						if((sPattern[nLoop] < '0' || sPattern[nLoop] > '9') && sPattern[nLoop] != '#' && sPattern[nLoop] != '*')
						{
							return false;
						}
						break;
					}
					case Cmat.AT_STATIC:
					{
						if((sPattern[nLoop] < '0' || sPattern[nLoop] > '9') && sPattern[nLoop] != '-' && sPattern[nLoop] != '[' && sPattern[nLoop] != ']')
						{
							return false;
						}
						break;
					}
					case Cmat.AT_INTERNAL:
					{
						if((sPattern[nLoop] < '0' || sPattern[nLoop] > '9') 
							&& sPattern[nLoop] != '-' && sPattern[nLoop] != '#' && sPattern[nLoop] != '*' 
							&& sPattern[nLoop] != '.' && sPattern[nLoop] != '|' && sPattern[nLoop] != 'T' 
							&& sPattern[nLoop] != 'F' && sPattern[nLoop] != '[' && sPattern[nLoop] != ']')
						{
							return false;
						}


						break;
					}
					case Cmat.AT_EXTERNAL:
					{
						if((sPattern[nLoop] < '0' || sPattern[nLoop] > '9') 
							&& sPattern[nLoop] != '-' && sPattern[nLoop] != '#' && sPattern[nLoop] != '*' 
							&& sPattern[nLoop] != 'A' && sPattern[nLoop] != 'B' && sPattern[nLoop] != 'C' 
							&& sPattern[nLoop] != 'D' && sPattern[nLoop] != '|' && sPattern[nLoop] != '[' 
							&& sPattern[nLoop] != ']' && sPattern[nLoop] != '.' && sPattern[nLoop] != 'T')
						{
							return false;
						}

						break;
					}
					case Cmat.AT_NETMGRCENTER:
					{
						if((sPattern[nLoop] < '0' || sPattern[nLoop] > '9') 
							&& sPattern[nLoop] != '-' && sPattern[nLoop] != '#' && sPattern[nLoop] != '*' 
							&& sPattern[nLoop] != 'A' && sPattern[nLoop] != 'B' && sPattern[nLoop] != 'C' 
							&& sPattern[nLoop] != 'D' && sPattern[nLoop] != '!' && sPattern[nLoop] != '|' 
							&& sPattern[nLoop] != '%' && sPattern[nLoop] != '.' && sPattern[nLoop] != 'T')
						{
							return false;
						}

						break;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// 파크패턴 범위에 대한 검증
		/// </summary>
		/// <param name="sPattern"></param>
		/// <returns></returns>
		public static bool IsParkAddressValidRange(string sPattern)
		{
			int nFirstRest = 0;
			int nEndPoint = 0;


			for(int nLoop=0; nLoop < sPattern.Length; nLoop ++)
			{
				if( sPattern[nLoop] == '[' )
				{
					nFirstRest ++;
				}
				else if( sPattern[nLoop] == ']' )
				{
					// nEndPoint tracks the ']' seen while the '[' count equals 1 or 2. Example:
					// "12[0-9]3" has one character after ']' and passes, while "1[0-9]34" fails.
					if( nFirstRest == 1 || nFirstRest == 2)
					{
						nEndPoint = nLoop;
					}
				}
			}

			if( nFirstRest == 1 )
			{
				// 대괄호 여는 것이 1개, 닫는 것이 1개일 때 닫힌 대괄호의 다음 문자가 둘 이상이면 에러
				if( (sPattern.Length - 1 - nEndPoint) >= 2 )
				{
					return false;
				}
			}
			else if( nFirstRest == 2 )
			{
				// 대괄호 여는 것이 2개, 닫는 것이 2개일 때 두번째 닫힌 대괄호의 다음 문자가 6개 이상이면 에러
				if( (sPattern.Length - 1 - nEndPoint) > 5 )
				{
					return false;
				}
			}
			else if( nFirstRest > 2 )
			{
				// 대괄호 여는 것이 3개 이상이면 에러
				return false;
			}

			return true;
		}

		/// <summary>
		/// 파크패턴의 포멧을 검증
		/// </summary>
		/// <param name="sPattern"></param>
		/// <returns></returns>
		public static bool IsParkAddressValidPattern(string sPattern)
		{
			int nFirstRest	= 0;
			int nSign		= 0;
			string strAnalyzedFirst		= "";
			string strAnalyzedSecond		= "";

			for(int nLoop=0; nLoop < sPattern.Length; nLoop++)
			{
				if(sPattern[nLoop] >='0' && sPattern[nLoop] <= '9' || sPattern[nLoop] == '*' || sPattern[nLoop] == '#')
				{
					if(sPattern[nLoop] >='0' && sPattern[nLoop] <= '9')
					{
						strAnalyzedFirst += sPattern[nLoop];
						strAnalyzedSecond += sPattern[nLoop];
					}
					continue;
				}
				else if( sPattern[nLoop] == '[' )
				{
					// Reads ahead without a bounds check; a pattern ending in '[' throws
					// IndexOutOfRangeException.
					if( sPattern[nLoop+1] == ']')
					{
						// sPattern[nLoop+1] == ']' 이면 size 0 짜리 [] 기호가 됨.
						// 파크 주소에 size 0짜리가 등록되지 못하게.
						return false;   
					}

					nLoop++;

					nFirstRest = 1;
					nSign = 1;

					while(nLoop < sPattern.Length)
					{
						if(sPattern[nLoop] >='0' && sPattern[nLoop] <= '9' || sPattern[nLoop] == '*' || sPattern[nLoop] == '#')
						{
							if(sPattern[nLoop] >='0' && sPattern[nLoop] <= '9')
							{
								if( nSign != 0 )
								{
									strAnalyzedFirst += sPattern[nLoop];
								}
								else
								{
									strAnalyzedSecond += sPattern[nLoop];
								}
							}
						}
						else if(sPattern[nLoop] == '-' )
						{
							nSign = 0;
							// A range must be digit-to-digit and strictly ascending, so "[5-5]"
							// and "[7-3]" are rejected. A '-' at the end of the string reads past
							// it and throws.
							if(sPattern[nLoop-1] >= '0' && sPattern[nLoop-1] <= '9' 
								&& sPattern[nLoop+1] >= '0' && sPattern[nLoop+1] <= '9' 
								&& sPattern[nLoop-1] < sPattern[nLoop+1])
							{
								// 올바른 범위 표현
							}
							else
							{
								return false;
							}
						}
						else if(sPattern[nLoop] == ']' )
						{
							nFirstRest = 0;
							break;
						}
						else
						{
							return false;
						}
						nLoop++;
					}

					// Reaching the end without a ']' leaves nFirstRest at 1, which marks the
					// bracket as unclosed.
					if(nFirstRest ==1)
					{
						return false;
					}
				}
				else
				{
					// [부터 ]끝까지.
					// 파크 주소 패턴에 '-', '[' , ']' 가 일반 문자로 들어갔을 경우가 여기에 해당.

				}
			}

			return true;
		}

		/// <summary>
		/// 사용자별 패턴 검사
		/// </summary>
		/// <param name="sPattern"></param>
		/// <returns></returns>
		public static bool IsDestinValidString(string sPattern)
		{
			int nEndStructure	= 0;
			int nRepeatResult	= 0;

			try
			{
				for(int i=0; i < sPattern.Length; i++)
				{
					// 숫자인 경우
					if(sPattern[i] >= '0' && sPattern[i] <= '9' || sPattern[i] == '*' || sPattern[i] == '#' || sPattern[i] == '.')
					{
						if(sPattern[i] == '.')
						{
							nRepeatResult = 0;
						}
						else
						{
							// "#", "명령어"앞에 "*"이 없는 경우로 끝난 경우 처리
							if(nRepeatResult == 1)
								return false;
						}
					}
					// 집합형의 경우 영문자도 것이 마지막에 붙을 수 있음
					else if((sPattern[i] >= 'A' && sPattern[i] <= 'D') || sPattern[i] == 'X')
					{
						// This test can never be true because the branch accepts only 'A'–'D' and
						// 'X'.
						if(sPattern[i] == '.')
						{
							nRepeatResult = 0;
						}
						else
						{
							// "#", "명령어"앞에 "*"이 없는 경우로 끝난 경우 처리
							if(nRepeatResult == 1)
								return false;
						}
					}
					else if(sPattern[i] == '[')
					{
						if(nRepeatResult > 0)
							return false;

						// Reads ahead without a bounds check; a trailing '[' throws, and the
						// exception is logged and rethrown.
						if(sPattern[i+1] == ']')
							return false;

						i++;

						nEndStructure = 1;

						// ']' 이기 전에 10진법 표현에서 사용하지 않는 문자일 경우 즉시 false 반환
						while(i < sPattern.Length)
						{

							if(sPattern[i] >= '0' && sPattern[i] <= '9' || sPattern[i] == '*' || sPattern[i] == '#')
							{}
							else
							{
								if(sPattern[i] == '-' )
								{
									if(sPattern[i-1] >= '0' && sPattern[i-1] <= '9' 
										&& sPattern[i+1] >= '0' && sPattern[i+1] <= '9' 
										&& sPattern[i-1] < sPattern[i+1])
									{}
									else
									{
										return false;
									}
								}
								else if(sPattern[i] == ']')
								{
									nEndStructure = 0;
									break;
								}
								else
								{
									return false;
								}
							}
							i++;
						}

						// 닫는 기호가 없거나, -T가 있을 때 검증로직상 -찌꺼기가 남을 수 있으니 체크
						if(nEndStructure == 1)
						{
							return false;
						}
					}
					else
					{
						// "-T" 뒤에는 더 이상 문자가 없어야 정상
						if(sPattern[i].CompareTo('T') == 0 && (i+1) == sPattern.Length)
						{
							return true;
						}

						// "-F" 뒤에는 더 이상 문자가 없어야 정상
						if(sPattern[i].CompareTo('F') == 0 && (i+1) == sPattern.Length)
						{
							return true;
						}

						// 디폴트 두개에 대해서만 체크한다.
						// '-'문자가 혼자 남아 있을 수 있으니 false 리턴.
						return false;
					}
				}
			}
			catch(Exception e)
			{
				weltedex.debug.DebugView.Debug.println(e.StackTrace.ToString());
				throw e;
			}
			return true;
		}
	}
}
