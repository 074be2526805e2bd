using System;
using System.Collections;

namespace weltedex.sscp.manager
{
	/// <summary>
	/// SSCPOperateMailBox요약입니다.
	/// </summary>
	public class SSCPOperateMailBox: SSCPResult
	{
		private int m_nMessageType;
		private string m_sAddressId;
		/// <summary>
		/// Starts empty. The setter may replace it, and may replace it with null.
		/// </summary>
		private ArrayList m_oMailBoxList = new ArrayList();
		
		//----------------------------------------------------------------------
		public SSCPOperateMailBox(string sCmdName, uint nMsgId) : base(sCmdName , nMsgId)
		{
		}
		
		//----------------------------------------------------------------------
		public int MessageType
		{
			get
			{
				return m_nMessageType;
			}
			set
			{
				m_nMessageType = value;
			}
		}
		
		public string AddressId
		{
			get
			{
				return m_sAddressId;
			}
			set
			{
				m_sAddressId = value;
			}
		}
		
		//----------------------------------------------------------------------
		public ArrayList MailBoxList
		{
			get
			{
				return m_oMailBoxList;
			}
			// Swaps the reference, so a list obtained earlier stops tracking this object.
			set
			{
				m_oMailBoxList=value;
			}
		}
	}
	/// <summary>
	/// Mail 객체 저장
	/// </summary>
	public class MailClass
	{
		private string m_sMailId = null;		//Mail 객체의 ID
		private string m_sCallId = null;		//Mail객체와 연관되어 있는 통화(음성인식)의 ID
		private string m_sAddressString = null;	//Mail객체의 소유자 주소
		private string m_sPartitionId;
		private string m_sPath = null;			//Mail객체의 경로
		private string m_sUserId = null;		//Mail객체의 발신자 의 주소. 녹음한 대상 ID
		/// <summary>
		/// StartTime is stored as an int, as received. This class does no conversion.
		/// </summary>
		private int    m_nStartTime = 0;//Mail 녹음이 시작된 system time
		private int    m_nDuration = 0; //통화의 실제 지속시간 (초)
		/// <summary>
		/// Size is an int, so byte counts above 2147483647 cannot be represented.
		/// </summary>
		private int    m_nSize = 0;		//Mail객체가 저장되어 있는 파일의 총 Byte 수
		private int    m_nType = 0;		//Mail객체의 저장함의 종류
		private int    m_nAudioCodec = 0;		//Mail객체의 오디오 코덱 종류
		private int    m_nVideoCodec = 0;		//Mail객체의 비디오 코덱 종류
		/// <summary>
		/// Read is a numeric flag kept as received. No value range is enforced here.
		/// </summary>
		private int    m_nRead = 0;				//Mail객체의 읽기 표시자		  

		/// <summary>
		/// Mail ID
		/// </summary>
		public string MailId
		{
			get
			{
				return m_sMailId;
			}
			set
			{
				m_sMailId = value;
			}
		}
		/// <summary>
		/// 음성인식 ID
		/// </summary>	
		public string CallId
		{
			get
			{
				return m_sCallId;
			}
			set
			{
				m_sCallId = value;
			}
		}

		/// <summary>
		/// 소유자 주소
		/// </summary>	
		public string AddressString
		{
			get
			{
				return m_sAddressString;
			}
			set
			{
				m_sAddressString = value;
			}
		}

		/// <summary>
		/// Partition ID
		/// </summary>	
		public string PartitionId
		{
			get
			{
				return m_sPartitionId;
			}
			set
			{
				m_sPartitionId = value;
			}
		}

		/// <summary>
		/// 메일 경로
		/// </summary>	
		public string Path
		{
			get
			{
				return m_sPath;
			}
			set
			{
				m_sPath = value;
			}
		}

		/// <summary>
		/// 발신자 ID
		/// </summary>	
		public string UserId
		{
			get
			{
				return m_sUserId;
			}
			set
			{
				m_sUserId = value;
			}
		}

		/// <summary>
		/// 메일이 생성된 시간
		/// </summary>	
		public int StartTime
		{
			get
			{
				return m_nStartTime;
			}
			set
			{
				m_nStartTime = value;
			}
		}

		/// <summary>
		/// 통화(음성인식)의 지속시간(초)
		/// </summary>	
		public int Duration
		{
			get
			{
				return m_nDuration;
			}
			set
			{
				m_nDuration = value;
			}
		}

		/// <summary>
		/// 메일이 차지하는 파일크기(Byte)
		/// </summary>	
		public int Size
		{
			get
			{
				return m_nSize;
			}
			set
			{
				m_nSize = value;
			}
		}

		/// <summary>
		/// Mail의 종류
		/// </summary>	
		public int Type
		{
			get
			{
				return m_nType;
			}
			set
			{
				m_nType = value;
			}
		}

		/// <summary>
		/// Mail의 AudioCodec 종류
		/// </summary>	
		public int AudioCodec
		{
			get
			{
				return m_nAudioCodec;
			}
			set
			{
				m_nAudioCodec = value;
			}
		}

		/// <summary>
		/// Mail의 Videocodec종류
		/// </summary>	
		public int VideoCodec
		{
			get
			{
				return m_nVideoCodec;
			}
			set
			{
				m_nVideoCodec = value;
			}
		}

		/// <summary>
		/// Mail의 읽기 표시자
		/// </summary>	
		public int Read
		{
			get
			{
				return m_nRead;
			}
			set
			{
				m_nRead = value;
			}
		}
      	
	}
	/// <summary>
	/// MailBox반환구조
	/// </summary>
	public class MailBoxClass
	{
		private string m_sAddressString;
		private string m_sAddressPoolId=null;
		private string m_sAddressId;
		private string m_sPartitionId;
		private string m_sUserId;
		/// <summary>
		/// The four box counts are independent ints. Nothing here ties their sum to any total.
		/// </summary>
		private int  m_nInbox;
		private int  m_nOutbox;
		private int  m_nSavebox;
		private int  m_nDeletebox;
		/// <summary>
		/// Quota and UsedSpace share the same unit. Nothing here checks that UsedSpace stays within
		/// Quota.
		/// </summary>
		private int  m_nQuota;
		private int  m_nUsedSpace;
		private int  m_nBlocking;

		/// <summary>
		/// 주소 string
		/// </summary>	
		public string AddressString
		{
			get
			{
				return m_sAddressString;
			}
			set
			{
				m_sAddressString = value;
			}
		}

		public string AddressPoolId
		{
			get
			{
				return m_sAddressPoolId;
			}
			set
			{
				m_sAddressPoolId = value;
			}
		}

		public string AddressId
		{
			get
			{
				return m_sAddressId;
			}
			set
			{
				m_sAddressId = value;
			}
		}
		/// <summary>
		/// 중복된 디렉토리에 대한 구분자
		/// </summary>	
		public string PartitionId
		{
			get
			{
				return m_sPartitionId;
			}
			set
			{
				m_sPartitionId = value;
			}
		}

		/// <summary>
		/// MAILBOX의 소유자 ID
		/// </summary>	
		public string UserId
		{
			get
			{
				return m_sUserId;
			}
			set
			{
				m_sUserId = value;
			}
		}
		/// <summary>
		/// 도착한(Inbox) Mail의 개수
		/// </summary>	
		public int InBox
		{
			get
			{
				return m_nInbox;
			}
			set
			{
				m_nInbox = value;
			}
		}

		/// <summary>
		/// 발신된(Outbox) Mail의 개수
		/// </summary>	
		public int OutBox
		{
			get
			{
				return m_nOutbox;
			}
			set
			{
				m_nOutbox = value;
			}
		}
	
		/// <summary>
		/// 저장되어 있는(savebox) Mail의 개수
		/// </summary>	
		public int SaveBox
		{
			get
			{
				return m_nSavebox;
			}
			set
			{
				m_nSavebox = value;
			}
		}
	
		/// <summary>
		/// 삭제된(Deletebox) Mail의 개수
		/// </summary>	
		public int DeleteBox
		{
			get
			{
				return m_nDeletebox;
			}
			set
			{
				m_nDeletebox = value;
			}
		}
		/// <summary>
		/// MailBox의 크기(MBYTE)
		/// </summary>	
		public int Quota
		{
			get
			{
				return m_nQuota;
			}
			set
			{
				m_nQuota = value;
			}
		}

		/// <summary>
		/// 사용된 크기(MBYTE)
		/// </summary>	
		public int UsedSpace
		{
			get
			{
				return m_nUsedSpace;
			}
			set
			{
				m_nUsedSpace = value;
			}
		}
		/// <summary>
		/// MailBox의 차단 표시자
		/// </summary>	
		public int Blocking
		{
			get
			{
				return m_nBlocking;
			}
			set
			{
				m_nBlocking = value;
			}
		}
	}
}
