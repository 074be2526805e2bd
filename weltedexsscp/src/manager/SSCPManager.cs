/*
 * Plain data holders for one command exchange with a device. SSCPRequest carries the command name
 * and message id to send. SSCPResult carries what comes back: the command name, message id, result
 * code and name, paging and result text. Each reply kind derives from SSCPResult and adds its own
 * settable fields, so a parser can build the subclass that matches the command and fill it through
 * setters. Disk, network and session entries are separate item classes, and the ArrayList and
 * Hashtable collections on the results accept any object. No member validates or derives a value,
 * since every property reads or writes its own field.
 */
using System.Collections;







namespace weltedex.sscp.manager

{
	#region SSCPRequest

	/// <summary>

	/// 6.x HDM에 보내는 Request를 구성한다.

	/// </summary>

	public class SSCPRequest

	{

        /// <summary>

        /// 명령 이름

        /// </summary>

        protected string    m_sCmdName  = string.Empty;



        /// <summary>

        /// 메세지 아이디

        /// </summary>

        protected int m_nMsgId         = -1;

        



		/// <summary>

		/// 생성자

		/// </summary>

		/// <param name="sCmdName">명령 이름</param>

		/// <param name="nMsgId">메세지 아이디</param>

		public SSCPRequest( string sCmdName , int nMsgId )

		{

			// Both values are stored as given without checks. The -1 initializer is therefore
			// always overwritten, and a null command name stays null.
			m_sCmdName = sCmdName;

            m_nMsgId   = nMsgId;

		}

        /// <summary>

        /// 명령 이름 조회

        /// </summary>

        public string CmdName

        {

            get { return m_sCmdName; }

        }

        /// <summary>

        /// 메세지 아이디 조회

        /// </summary>

        public int MessageId

        {

            // This id is an int, while SSCPResult.MessageId is a uint. Matching a request to its
            // result needs an explicit conversion, and a negative request id has no equal uint
            // value.
            get { return m_nMsgId; }

        }

    }

	#endregion

    #region SSCPResult

    /// <summary>

    /// SSCP결과를 표현한다.

    /// </summary>

    public class SSCPResult

    {

        /// <summary>
        /// Command name the result belongs to. It starts empty, but the constructor always replaces
        /// it with whatever it is given, null included.
        /// </summary>
        protected string m_sCmdName         = string.Empty;



        /// <summary>

        /// 메세지 아이디

        /// </summary>

        protected uint m_nMsgId             = 0;



        /// <summary>

        /// 처리 결과 아이디

        /// </summary>

        protected int m_nResultId            = -1;



        /// <summary>

        /// 처리 결과 명

        /// </summary>

        protected string m_nResultName       = string.Empty;



        /// <summary>

        /// 전체 페이지

        /// </summary>

        protected int m_nTotalPage              = 0;



        /// <summary>

        /// 현재 페이지

        /// </summary>

        protected int m_nCurrentPage            = 0;



        /// <summary>

        /// 처리결과 자세한 내용

        /// </summary>

        protected string m_sResultText          = "";



        /// <summary>
        /// Read and written only through BindPort. It stays 0 until a caller sets it, so a port
        /// that was never filled in cannot be told apart from a real 0.
        /// </summary>
        protected int m_nSscpBindPort       = 0;

        

        

        /// <summary>

        /// 생성자

        /// </summary>

        /// <param name="sCmdName">장비에 보낸 명령명</param>

        /// <param name="nMsgId">Message Id</param>

        public SSCPResult( string sCmdName , uint nMsgId )

        {

            // Only the name and id are set here. ResultId stays -1, ResultName and ResultText stay
            // empty, and both page numbers stay 0 until a caller fills them.
            m_sCmdName = sCmdName;

            m_nMsgId   = nMsgId;

        }

        /// <summary>

        /// 명령을 조회한다.

        /// </summary>

        public string CmdName

        {

            get { return m_sCmdName; }

        }



        /// <summary>

        /// 메세지 아이디 조회 및 수정

        /// </summary>

        public uint MessageId

        {

            get { return m_nMsgId; }

            // Unlike the request's id, this one has a setter, so a result can be given a different
            // message id after it is built.
            set { m_nMsgId = value; }

        }



        /// <summary>

        /// 처리 결과 아이디 조회 및 수정

        /// </summary>

        public int ResultId

        {

            // The -1 default lets a result whose code was never filled in be told apart from one
            // that was set to 0.
            get { return m_nResultId; }

            set { m_nResultId = value; }

        }



        /// <summary>

        /// 처리 결과 명 조회 및 수정

        /// </summary>

        public string ResultName

        {

            get { return m_nResultName; }

            set { m_nResultName = value; }

        }



        /// <summary>

        /// 전체 페이지 조회 및 수정

        /// </summary>

        public int TotalPage

        {

            // The page numbers are plain fields with no rules between them. For example, setting
            // CurrentPage to 3 while TotalPage is 2 is kept as is, and negative values are
            // accepted.
            get { return m_nTotalPage; }

            set { m_nTotalPage = value; }

        }



        /// <summary>

        /// 현재 페이지 조회 및 수정

        /// </summary>

        public int CurrentPage

        {

            get { return m_nCurrentPage; }

            set { m_nCurrentPage = value; }

        }



        /// <summary>

        /// 처리결과 자세한 내용을 조회 및 수정한다.

        /// </summary>

        public string ResultText

        {

            get { return m_sResultText; }

            // The setter accepts null, in which case ToString also returns null instead of an
            // empty string.
            set { m_sResultText = value; }

        }

        public int BindPort

        {

            get { return m_nSscpBindPort; }

            set { m_nSscpBindPort = value; }

        }



        /// <summary>

        /// 결과 텍스트를 문자열 형태로 변경한다.

        /// </summary>

        /// <returns>결과텍스트 문자열</returns>

        public override string ToString()

        {

            // Only the detailed text is returned, not the id or the result name. A result that was
            // never filled in prints as an empty string.
            return m_sResultText;

        }

    }

    #endregion



    #region SSCPBinding

    /// <summary>
    /// Result that adds FTP and LDAP connection details to the base fields. The constructor only
    /// passes the name and id to SSCPResult.
    /// </summary>
    public class SSCPBinding : SSCPResult

    {

        /// <summary>
        /// These string fields have no initializer, so they are null until set, unlike the base
        /// class strings, which start empty. FTPPort starts at 0.
        /// </summary>
        private string m_sFTPIp;        

        private int m_nFTPPort;             

        private string m_sFTPId;                

        private string m_sFTPPwd;            

        private string m_sLdapIp;            



        public SSCPBinding( string sCmdName , uint nMsgId ):base( sCmdName, nMsgId )

        { }



        public string FTPIp

        {

            get { return m_sFTPIp; }

            set { m_sFTPIp = value; }

        }

        public int FTPPort

        {

            get { return m_nFTPPort; }

            set { m_nFTPPort = value; }

        }

        public string FTPId

        {

            get { return m_sFTPId; }

            set { m_sFTPId = value; }

        }



        /// <summary>
        /// The value is stored and returned exactly as assigned, with no change made by this class.
        /// </summary>
        public string FTPPwd

        {

            get { return m_sFTPPwd; }

            set { m_sFTPPwd = value; }

        }



        public string LdapIp

        {

            get { return m_sLdapIp; }

            set { m_sLdapIp = value; }

        }



    }



    #endregion



    #region SSCPReadySendFile

    /// <summary>
    /// Result that carries a session id, an upload path and a UUID. They start as 0, null and null,
    /// and the constructor only forwards to the base.
    /// </summary>
    public class SSCPReadySendFile : SSCPResult

    {

        private int m_nSessionId;                

        private string m_sUploadPath;        

        private string m_sUUID;            



        public SSCPReadySendFile( string sCmdName, uint nMsgId) : base ( sCmdName , nMsgId ) { }



        public int SessionID

        {

            get { return m_nSessionId; }

            set { m_nSessionId = value; }

        }

        public string UploadPath

        {

            get { return m_sUploadPath; }

            set { m_sUploadPath = value; }

        }



        /// <summary>
        /// The UUID is kept as a string and is neither parsed nor checked for format.
        /// </summary>
        public string UUID

        {

            get { return m_sUUID; }

            set { m_sUUID = value; }

        }



    }

    #endregion



    /// <summary>

    /// SSCPGetMediaSessionSize에 대한 SSCP 결과 값/

    /// </summary>

    public class SSCPGetMediaSessionSize : SSCPResult

    {

        private int m_nMediaType                = 0;



        private int m_nRBTCount                 = 0;

        private int m_nMoHCount                = 0;

        private int m_nCIDCount                 = 0;

        private int m_nAnnoCount               = 0;

        private int m_nAnno_PackageCount       = 0;

        private int m_nUMSCount                = 0;

        /// <summary>
        /// The total is its own field and is not computed from the per-kind counts. For example,
        /// setting RBTCount to 2 and MoHCount to 3 leaves TotalMediaSessionSize at 0 until it is
        /// set directly.
        /// </summary>
        private int m_nTotalMediaSessionSize     = 0;



        private int m_nCallCount              = 0;

        /// <summary>
        /// Also independent: nothing compares the total or any count against this limit.
        /// </summary>
        private int m_nMaxLicenseSize = 0;



        public SSCPGetMediaSessionSize( string sCmdName, uint nMsgId) : base( sCmdName, nMsgId) { }



        public int MediaType

        {

            get { return m_nMediaType; }

            set { m_nMediaType = value; }

        }

        public int RBTCount

        {

            get { return m_nRBTCount; }

            set { m_nRBTCount = value; }

        }

        public int MoHCount

        {

            get { return m_nMoHCount; }

            set { m_nMoHCount = value; }

        }

        public int CIDCount

        {

            get { return m_nCIDCount; }

            set { m_nCIDCount = value; }

        }

        public int AnnoCount

        {

            get { return m_nAnnoCount; }

            set { m_nAnnoCount = value; }

        }

        public int Anno_PackageCount

        {

            get { return m_nAnno_PackageCount; }

            set { m_nAnno_PackageCount = value; }

        }

        public int UMSCount

        {

            get { return m_nUMSCount; }

            set { m_nUMSCount = value; }

        }

        public int CallCount

        {

            get { return m_nCallCount; }

            set { m_nCallCount = value; }

        }

        public int TotalMediaSessionSize

        {

            get { return m_nTotalMediaSessionSize; }

            set { m_nTotalMediaSessionSize = value; }

        }

        public int MaxLicenseSize

        {

            get { return m_nMaxLicenseSize; }

            set { m_nMaxLicenseSize = value; }

        }

	}



	/// <summary>

	/// SSCPGetSystemInfo에 대한 SSCP 결과 값/

	/// </summary>

	public class SSCPGetSystemInfo : SSCPResult

	{

		/// <summary>
		/// System status result. The CPU, memory, disk, status and stream values all start at 0,
		/// and each is set by the caller.
		/// </summary>
		private int m_nCpu									= 0;



		private int m_nTotalMemory							= 0;

		private int m_nUsedMemory							= 0;

		/// <summary>
		/// Free memory is not derived from the other two. With TotalMemory 100 and UsedMemory 40,
		/// FreeMemory stays 0 unless it is set.
		/// </summary>
		private int m_nFreeMemory							= 0;



		private int m_nTotalHdd								= 0;

		private int m_nUsedHdd								= 0;

		private int m_nFreeHdd								= 0;



		/// <summary>
		/// Each instance gets its own empty list. ArrayList is untyped, so readers must cast the
		/// items to whatever type was stored. The setter can replace the list with null, after
		/// which HddList returns null.
		/// </summary>
		private ArrayList m_oHddList						= new ArrayList();



		private int m_nStatus								= 0;



        private int m_nMaxStreamSize                        = 0;

        /// <summary>
        /// The current and maximum stream sizes are separate fields, and nothing keeps the current
        /// value at or below the maximum.
        /// </summary>
        private int m_nCurrentStreamSize                    = 0;



		public SSCPGetSystemInfo( string sCmdName, uint nMsgId) : base( sCmdName, nMsgId) { }



        public int MaxStreamSize

        {

            get { return m_nMaxStreamSize; }

            set { m_nMaxStreamSize = value; }

        }



        public int CurrentStreamSize

        {

            get { return m_nCurrentStreamSize; }

            set { m_nCurrentStreamSize = value; }

        }



		public int CPU

		{

			get { return m_nCpu; }

			set { m_nCpu = value; }

		}



		public int TotalMemory

		{

			get { return m_nTotalMemory; }

			set { m_nTotalMemory = value; }

		}



		public int UsedMemory

		{

			get { return m_nUsedMemory; }

			set { m_nUsedMemory = value; }

		}



		public int FreeMemory

		{

			get { return m_nFreeMemory; }

			set { m_nFreeMemory = value; }

		}



		public ArrayList HddList

		{

			get { return m_oHddList; }

			set { m_oHddList = value; }

		}



		/// <summary>
		/// Status is a bare int that starts at 0, and no meaning for its values is defined in this
		/// class.
		/// </summary>
		public int Status

		{

			get { return m_nStatus; }

			set { m_nStatus = value; }

		}

	}



	/// <summary>
	/// Single disk entry with device, directory and sizes. Strings start as null and sizes at 0.
	/// FreeHdd is stored separately and not computed from TotalHdd minus UsedHdd.
	/// </summary>
	public class HddClass

	{

		private string m_sDevice;

		public string Device

		{

			get { return m_sDevice; }

			set { m_sDevice = value; }

		}



		private string m_sDir;

		public string Dir

		{

			get { return m_sDir; }

			set { m_sDir = value; }

		}



		private int m_nTotalHdd;

		public int TotalHdd

		{

			get { return m_nTotalHdd; }

			set { m_nTotalHdd = value; }

		}



		private int m_nUsedHdd;

		public int UsedHdd

		{

			get { return m_nUsedHdd; }

			set { m_nUsedHdd = value; }

		}



		private int m_nFreeHdd;

		public int FreeHdd

		{

			get { return m_nFreeHdd; }

			set { m_nFreeHdd = value; }

		}

	}



	/// <summary>

	/// 네트워크 정보에 대한 SSCP 결과 값/

	/// </summary>

	public class SSCPNetworkInfo : SSCPResult

	{

		/// <summary>
		/// Overall speed and traffic counters for the network result. They start at 0 and are not
		/// summed from the entries in NetworkList.
		/// </summary>
		private int m_nSpeed								= 0;



		private int m_nSend									= 0;

		private int m_nRecv									= 0;



		/// <summary>
		/// Each instance starts with its own empty Hashtable, and any object can be a key or a
		/// value. Hashtable.Add throws on a duplicate key, while assigning through the indexer
		/// replaces the old value.
		/// </summary>
		private Hashtable m_oNetworkList					= new Hashtable();



		public SSCPNetworkInfo( string sCmdName, uint nMsgId) : base( sCmdName, nMsgId) { }



		public int Speed

		{

			get { return m_nSpeed; }

			set { m_nSpeed = value; }

		}



		public int Send

		{

			get { return m_nSend; }

			set { m_nSend = value; }

		}



		public int Receive

		{

			get { return m_nRecv; }

			set { m_nRecv = value; }

		}



		public Hashtable NetworkList

		{

			get { return m_oNetworkList; }

			set { m_oNetworkList = value; }

		}

	}



	/// <summary>
	/// Per-device network entry. Total is its own field and is not kept equal to Send plus Receive.
	/// </summary>
	public class NetworkClass

	{

		private int m_nSpeed;

		public int Speed

		{

			get { return m_nSpeed; }

			set { m_nSpeed = value; }

		}



		private string m_sDevice;

		public string Device

		{

			get { return m_sDevice; }

			set { m_sDevice = value; }

		}



		private int m_nTotal;

		public int Total

		{

			get { return m_nTotal; }

			set { m_nTotal = value; }

		}



		private int m_nSend;

		public int Send

		{

			get { return m_nSend; }

			set { m_nSend = value; }

		}



		private int m_nRecv;

		public int Receive

		{

			get { return m_nRecv; }

			set { m_nRecv = value; }

		}

	}



    /// <summary>

    /// SSCPGetSessionInfo에 대한 SSCP 결과 값/

    /// </summary>

    public class SSCPGetMediaSessionInfo : SSCPResult

    {

        /// <summary>
        /// Each media kind has its own list, created empty for every instance. Adding to one list
        /// never affects another, and the setters allow a list to be swapped out or set to null.
        /// </summary>
        private ArrayList m_oRBTList                        = new ArrayList();

        private ArrayList m_oMoHList                       = new ArrayList();

       

        private ArrayList m_oCIDList                        = new ArrayList();

        private ArrayList m_oAnnoList                       = new ArrayList();

        private ArrayList m_oUMSList                        = new ArrayList();



        /// <summary>
        /// The constructor only forwards the name and id. The lists already exist because field
        /// initializers run before the base constructor.
        /// </summary>
        public SSCPGetMediaSessionInfo( string sCmdName, uint nMsgId) : base( sCmdName, nMsgId) { }



        public ArrayList RBTList

        {

            get { return m_oRBTList; }

            set { m_oRBTList = value; }

        }

        public ArrayList MoHList

        {

            get { return m_oMoHList; }

            set { m_oMoHList = value; }

        }

        public ArrayList CIDList

        {

            get { return m_oCIDList; }

            set { m_oCIDList = value; }

        }

        public ArrayList AnnoList

        {

            get { return m_oAnnoList; }

            set { m_oAnnoList = value; }

        }

        public ArrayList UMSList

        {

            get { return m_oUMSList; }

            set { m_oUMSList = value; }

        }

    }



    /// <summary>

    /// SSCPGetSessionInfo에 대한 SSCP 결과 값/

    /// </summary>

    public class SessionClass

    {

        // RBT

        private string m_sMacAddress;

        /// <summary>
        /// A single class carries the fields for every kind of session. Fields that do not apply to
        /// a given entry stay null for strings and 0 for numbers.
        /// </summary>
        private string m_sIpAddress;

        private int m_nMediaType                            = 0;

        private string m_sSrcAddress;

        private string m_sSrcUser;

        private string m_sDestAddress;

        private string m_sDestUser;

        private int m_nPartition                            = 0;

        private string m_sDestIpAddress;



        /// <summary>
        /// Ports are plain ints with no range check, so values outside 0 to 65535 are kept as
        /// assigned.
        /// </summary>
        private int m_nDestAudioPort                        = 0;

        private int m_nDestVideoPort                        = 0;



        // CID

        private string m_sAnnoId;

        private int m_nLanguage                             = 0;

        private int m_nAudioCodec                           = 0;

        private int m_nVideoCodec                           = 0;

        private string m_sFileName;

        /// <summary>
        /// The start time is kept as a string and is not parsed. Duration is an int whose unit is
        /// not stated here.
        /// </summary>
        private string m_sStartTime;

        private int m_nStreamingStatus                      = 0;

        private string m_sLeavingStatus;

        private int m_nDuration                             = 0;

        private string m_sScenarioName;
        /// <summary>
        /// Id has no initializer, so it is null until set, like the other string fields in this
        /// class.
        /// </summary>
        private string m_sId;
        public string Id
        {
            get { return m_sId; }
            set { m_sId = value; }
        }



        public int Duration

        {

            get { return m_nDuration; }

            set { m_nDuration = value; }

        }



        public string ScenarioName

        {

            get { return m_sScenarioName; }

            set { m_sScenarioName = value; }

        }



        public string MacAddress

        {

            get { return m_sMacAddress; }

            set { m_sMacAddress = value; }

        }



        public string IpAddress

        {

            get { return m_sIpAddress; }

            set { m_sIpAddress = value; }

        }



        public int MediaType

        {

            get { return m_nMediaType; }

            set { m_nMediaType = value; }

        }



        public string SrcAddress

        {

            get { return m_sSrcAddress; }

            set { m_sSrcAddress =value; }

        }



        public string SrcUser

        {

            get { return m_sSrcUser; }

            set { m_sSrcUser = value; }

        }



        public string DestAddress

        {

            get { return m_sDestAddress; }

            set { m_sDestAddress = value; }

        }



        public string DestUser

        {

            get { return m_sDestUser; }

            set { m_sDestUser = value; }

        }



        public int Partition

        {

            get { return m_nPartition; }

            set { m_nPartition = value; }

        }



        public string DestIpAddress

        {

            get { return m_sDestIpAddress; }

            set { m_sDestIpAddress = value; }

        }



        public int DestAudioPort

        {

            get { return m_nDestAudioPort; }

            set { m_nDestAudioPort = value; }

        }



        public int DestVideoPort

        {

            get { return m_nDestVideoPort; }

            set { m_nDestVideoPort = value; }

        }



        public string AnnoId

        {

            get { return m_sAnnoId; }

            set { m_sAnnoId = value; }

        }



        public int Language

        {

            get { return m_nLanguage; }

            set { m_nLanguage = value; }

        }



        public int AudioCodec

        {

            get { return m_nAudioCodec; }

            set { m_nAudioCodec = value; }

        }



        public int VideoCodec

        {

            get { return m_nVideoCodec; }

            set { m_nVideoCodec = value; }

        }



        public string FileName

        {

            get { return m_sFileName; }

            set { m_sFileName = value; }

        }



        /// <summary>
        /// StreamingStatus is an int, while LeavingStatus is a string. Code that compares or copies
        /// the two must handle the different types.
        /// </summary>
        public int StreamingStatus

        {

            get { return m_nStreamingStatus; }

            set {m_nStreamingStatus = value; }

        }



        public string StartTime

        {

            get { return m_sStartTime; }

            set { m_sStartTime = value; }

        }



        /// <summary>
        /// The string is returned exactly as assigned and is never interpreted within this class.
        /// </summary>
        public string LeavingStatus

        {

            get { return m_sLeavingStatus; }

            set { m_sLeavingStatus = value; }

        }



    }



}
