/*
 * Defines two value holders. RowItem is an XPTable Row subclass that carries per-row state beside
 * its cells, with one group of fields for the frame screens and one for the MMH screens.
 * AnnouncementData holds twelve strings describing one announcement entry, such as its id, file
 * name, version, path and codec. Both classes only store values: every property reads or writes
 * its backing field directly, with no validation or change notification. Any meaning of the codes,
 * such as Updated or UseDate, is up to the callers. RowItem's three constructors differ only in
 * whether cells reach the Row base as strings, as Cell objects, or not at all.
 */
using XPTable.Models;
using System;

namespace weltedex.comm
{
	/// <summary>
	/// RowItem Class. XPTable Control의 Table에 들어가는 Row의 원소.
	/// </summary>
	public class RowItem : Row
	{
        // ---------------------------------
        // Frame 이 사용하는 변수들
        // ---------------------------------

      private string   m_sId;          // 아이템의 아이디.
      /// <summary>
      /// No initializer, so a new row starts at 0, the not-updated state.
      /// </summary>
      private int      m_nUpdated;     // 프레임에서의 갱신 여부 (0: 갱신되지 않음, 1: 추가됨, 2: 변경됨)
      private int      m_nType;        // 비디오/오디오의 여부 (MjUnitSetting.VIDEO/MjUnitSetting.AUDIO)
      private int      m_nStatus;      // 비디오/오디오의 상태 (내용 참조)
      private bool     m_bChair;       // 의장의 여부.
      /// <summary>
      /// These byte settings default to 0 and accept any value from 0 to 255; nothing here checks
      /// them against the codes listed beside them.
      /// </summary>
      private byte     m_nMediaType;   // 비디오/오디오의 타압
      private byte     m_nFloorFullScr; // 발언권 신호의 프레임에서의 처리 여부(1: 발언권 신호를 전체 화면으로 표시, 2: 발언권시 전체 화면, 발언권 회수시 다시 전체화면으로, 3: 미스드콜시 전체화면)
      private byte     m_nLayoutMode;  // 비디오의 레이아웃 모드.
      private byte     m_nArrangeMode;
      private string   m_sVideoLayout; // 저장할 비디오의 레이아웃.
      private byte     m_nUserClass;   // 사용자 등급.
      private byte     m_nAudioMute;   // Audio의 MUTE
      private byte     m_nVideoMute;   // Video의 MUTE
      private byte     m_nMic;
      private byte     m_nSpeaker;     // 스피커
      /// <summary>
      /// Reference fields in this group have no initializer, so VideoLayout, UploadPath,
      /// ServerFileName and the template and Use* strings read as null until set, unlike the MMH
      /// fields below, which start as empty strings.
      /// </summary>
      private string   m_sUploadPath; //유저가 업로드한 패스 정보 사운드 스크롤링 리스트를 위해 추가
      private string   m_sServerFileName; //서버에 저장되어지는 파일 네임
      /// <summary>
      /// The mode flags here are kept as strings such as "0" or "1", so callers compare text rather
      /// than numbers.
      /// </summary>
      private string   m_sUseScheduleTemplate; //0 : Default, 1: Individual
      private string   m_sScheduleTemplateString;
      private string   m_sUseDayTemplate;//0 : Default, 1: Individual
      private string   m_sDayTemplateString;      
      private string   m_sUseDate; //0 : No, 1: yes, 2: Calendar
      private string   m_sUseWeek;  //0 : No, 1: yes
      private string   m_sUseTime; //0 : No, 1: yes      
      /// <summary>
      /// Typed as object, so a reader must cast it back to whatever item was stored.
      /// </summary>
      private object   m_oHolidayCalendarItem; //DateTimePicker Item
      /// <summary>
      /// Stays null until a caller assigns an entry through LdapEntry.
      /// </summary>
      private weltedex.ldap.CLdapEntry m_oLdapEntry = null;

      // --------------------------------
      // MMH 에서만 사용하는 변수들
      // --------------------------------
      private int m_nCurrentPosition = -1;
      /// <summary>
      /// Dates, times and the week string are plain text; no format is parsed or checked here.
      /// </summary>
      private string m_sStartDate = "";
      private string m_sEndDate = "";
      private string m_sStartTime = "";
      private string m_sEndTime = "";
      private string m_sWeekString = "";
      private int    m_nHoliday = 0;
      private string m_sSenarioFolder = "";
      private int    m_nAudioFileId = 0;
      private string m_sLdapString = "";
	  private string m_sVersionFileName = "";
      private string m_sMediaFileId = "";
      private string m_sMediaFileType = "";
      private string m_sAnnId = "";
      /// <summary>
      /// The three lists are created per instance, so each new row starts with its own empty lists
      /// rather than null.
      /// </summary>
      private System.Collections.ArrayList  m_oAnnoList = new System.Collections.ArrayList(); //시나리오에 할당된 AnnType의 리스트정보
      private System.Collections.ArrayList  m_oCustomFileList = new System.Collections.ArrayList();
      private System.Collections.ArrayList  m_oAnnoScheduleList = new System.Collections.ArrayList();
	  private string m_sServerType = "";
	  private int    m_nHolidayType = 0;
	  private string m_sMonthlyString = "";
	  private string m_sDuration = "";
      private int m_nSpecifyDay = 0;
      private int m_nIsEndDate = 0;
      private int m_nCallId = 0;
      private int m_nMessageBox = 0;
	  // ------ Gloconf 
	  private string m_sServerIp = "";
      /// <summary>
      /// Port stays 0 until set, and no range check is applied.
      /// </summary>
      private int    m_nServerPort = 0;

      /// <summary>
      /// 기본 생성자.
      /// </summary>
      public RowItem()
      {
      }

      /// <summary>
      /// 객체의 생성과 Cell 배열의 설정.
      /// </summary>
      ///<param name="oCells"> 설정할 Cell 배열</param>
      public RowItem(string[] oCells) : base(oCells)
      {
      }

      /// <summary>
      /// 객체의 생성과 Cell 배열의 설정.
      /// </summary>
      ///<param name="oCells"> 설정할 Cell 배열</param>
      public RowItem(Cell[] oCells) : base(oCells)
      {
      }

		/// <summary>
		/// Exposed as AnnID over m_sAnnId; starts as an empty string.
		/// </summary>
		public string AnnID
		{
			get { return m_sAnnId; }
			set { m_sAnnId = value;}
		}
		public string ServerIp
		{
			get { return m_sServerIp; }
			set { m_sServerIp = value;}
		}
		public int ServerPort
		{
			get { return m_nServerPort; }
			set { m_nServerPort = value;}
		}
		public weltedex.ldap.CLdapEntry LdapEntry
		{	get		{		return m_oLdapEntry;	}
			set		{		m_oLdapEntry = value;		}
		}
		public int MessageBox 
		{
			get { return m_nMessageBox; }
			set { m_nMessageBox = value;}
		}
		public int IsEndDate 
		{
			get { return m_nIsEndDate; }
			set { m_nIsEndDate = value;}
		}
		public int SpecifyDay 
		{
			get { return m_nSpecifyDay; }
			set { m_nSpecifyDay = value;}
		}
		public int HolidayType 
		{
			get { return m_nHolidayType; }
			set { m_nHolidayType = value;}
		}
		public string Duration{
			get { return m_sDuration; }
			set { m_sDuration = value;}
		
		}
		public string MonthlyString{
			get { return m_sMonthlyString; }
			set { m_sMonthlyString = value;}		
		}
		public string VersionFileName
		{
			get { return m_sVersionFileName; }
			set { m_sVersionFileName = value;}		
		}		
		/// <summary>
		/// The setter keeps the caller's list object and the getter returns that same object, so
		/// changes made through either reference show up in the row; assigning null makes later
		/// reads return null.
		/// </summary>
		public System.Collections.ArrayList CustomFileList
		{
			get { return m_oCustomFileList; }
			set { m_oCustomFileList = value; }		
		}
		public string MediaFileType
		{
			get { return m_sMediaFileType; }
			set { m_sMediaFileType = value;}		
		}
		public string MediaFileId
		{
			get { return m_sMediaFileId; }
			set { m_sMediaFileId = value;}		
		}
		/// <summary>
		/// Named differently from its field m_oAnnoList; it has the same shared-list behaviour as
		/// CustomFileList.
		/// </summary>
		public System.Collections.ArrayList AnnouncementList
		{
			get { return m_oAnnoList; }
			set { m_oAnnoList = value; }		
		}
		/// <summary>
		/// Same shared-list behaviour as CustomFileList, over m_oAnnoScheduleList.
		/// </summary>
		public System.Collections.ArrayList AnnoScheduleList
		{
			get { return m_oAnnoScheduleList; }
			set { m_oAnnoScheduleList = value; }		
		}
		public string ServerType
		{
			get { return m_sServerType; }
			set { m_sServerType = value;}		
		}
		public string LdapString 
		{
			get {return m_sLdapString;}
			set {m_sLdapString = value;}
		}
		public string UseScheduleTemplate 
		{
			get { return m_sUseScheduleTemplate; }
			set { m_sUseScheduleTemplate = value;}
		}
		public string ScheduleTemplateString 
		{
			get { return m_sScheduleTemplateString; }
			set { m_sScheduleTemplateString = value;}
		}
		public string DayTemplateString 
		{
			get { return m_sDayTemplateString; }
			set {m_sDayTemplateString = value;	}
		}
		public string UseDayTemplate 
		{
			get {return m_sUseDayTemplate;	}
			set {m_sUseDayTemplate = value;	}
		}
		public string UseDate 
		{
			get {return m_sUseDate;	}
			set {m_sUseDate = value;	}
		}
		public string UseWeek 
		{
			get {return m_sUseWeek;	}
			set {m_sUseWeek = value;	}
		}
		public string UseTime 
		{
			get {return m_sUseTime;	}
			set {m_sUseTime = value;	}
		}		
		public string StartDate { 
		  get { return m_sStartDate; }
		  set { m_sStartDate = value; }
		}
		public string EndDate { 
			get { return m_sEndDate; }
			set { m_sEndDate = value; }
		}
		public string StartTime { 
			get { return m_sStartTime; }
			set { m_sStartTime = value; }
		}
		public string EndTime { 
			get { return m_sEndTime; }
			set { m_sEndTime = value; }
		}
		public string WeekString { 
			get { return m_sWeekString; }
			set { m_sWeekString = value; }
		}
		public int Holiday { 
			get { return m_nHoliday; }
			set { m_nHoliday = value; }
		}
		/// <summary>
		/// No copy is made; the object passed in is the one returned.
		/// </summary>
		public object HolidayCalendarItem
		{
			get { return m_oHolidayCalendarItem; }
			set { m_oHolidayCalendarItem = value; }
		}
		public string SenarioFolder { 
			get { return m_sSenarioFolder; }
			set { m_sSenarioFolder = value; }
		}
		/// <summary>
		/// Held as an int, while MediaFileId is a string, so moving between the two identifiers
		/// needs an explicit conversion.
		/// </summary>
		public int AudioFileID { 
			get { return m_nAudioFileId; }
			set { m_nAudioFileId = value; }
		}
      public string UploadPath
      {
        get { return m_sUploadPath; }
        set { m_sUploadPath = value; }
      }
      public string ServerFileName
      {
         get { return m_sServerFileName; }
         set { m_sServerFileName = value; }
      }
      public int CallId
      {
         get { return m_nCallId; }
         set { m_nCallId = value; }
      }
      /// <summary>
      /// Returns null on a new row, since m_sId has no initializer.
      /// </summary>
      public string Id
      {
         get { return m_sId; }
         set { m_sId = value; }
      }

      /// <summary>
      /// Any int is accepted, although the field comment lists only 0, 1 and 2.
      /// </summary>
      public int Updated
      {
         get { return m_nUpdated; }
         set { m_nUpdated = value; }
      }

      public int Type
      {
         get { return m_nType; }
         set { m_nType = value; }
      }

      public int Status
      {
         get { return m_nStatus; }
         set { m_nStatus = value; }
      }

      /// <summary>
      /// False on a new row.
      /// </summary>
      public bool IsChair
      {
         get { return m_bChair; }
         set { m_bChair = value; }
      }

      public byte MediaType
      {
         get { return m_nMediaType; }
         set { m_nMediaType = value; }
      }

      /// <summary>
      /// Named differently from its field m_nFloorFullScr; the values 1 to 3 listed there are not
      /// enforced, and a new row holds 0.
      /// </summary>
      public byte FloorToFullScreen
      {
         get { return m_nFloorFullScr; }
         set { m_nFloorFullScr = value; }
      }

      public byte Mic
      {
         get { return m_nMic; }
         set { m_nMic = value; }
      }

      public byte Speaker
      {
         get { return m_nSpeaker; }
         set { m_nSpeaker = value; }
      }

      public byte LayoutMode
      {
         get { return m_nLayoutMode; }
         set { m_nLayoutMode = value; }
      }
      public byte ArrangeMode
      {
         get { return m_nArrangeMode; }
         set { m_nArrangeMode = value; }
      }
      public string VideoLayout
      {
         get { return m_sVideoLayout; }
         set { m_sVideoLayout = value; }
      }

      public byte UserClass
      {
         get { return m_nUserClass; }
         set { m_nUserClass = value; }
      }

      public byte AudioMute
      {
         get { return m_nAudioMute; }
         set { m_nAudioMute = value; }
      }
      public byte VideoMute
      {
         get { return m_nVideoMute; }
         set { m_nVideoMute = value; }
      }


      /// <summary>
      /// Backed by m_nCurrentPosition, which starts at -1, so a row whose position was never set
      /// reports -1 rather than 0.
      /// </summary>
      public int Position
      {
         get { return m_nCurrentPosition; }
         set { m_nCurrentPosition = value; }
      }

   }
   public class AnnouncementData
   {
		private string m_sId;
		private string m_sOriginal;
		private string m_sActive;
		private string m_sFileName;
		private string m_sVersion;
		private string m_sPackageId;
		private string m_sPath;
		private string m_sDisplayName;
		private string m_sMediaType;
		private string m_sUploadTime;
		private string m_sCodec;
		private string m_sLdapString;
		/// <summary>
		/// Arguments are stored in parameter order with no checks, so swapping two string arguments
		/// silently swaps the fields, and a null argument stays null.
		/// </summary>
		public AnnouncementData(string sId, string sOriginal, string sActive, string sFileName, string sVersion, string sPackageId, string sPath, string sDisplayName, string sMediaType, string sUploadTime, string sCodec, string sLdapString)
		{
			m_sId = sId;
			m_sOriginal = sOriginal;
			m_sActive = sActive;
			m_sFileName =sFileName;
			m_sVersion = sVersion;
			m_sPackageId = sPackageId;
			m_sPath = sPath;
			m_sDisplayName = sDisplayName;
			m_sMediaType = sMediaType;
			m_sUploadTime = sUploadTime;
			m_sCodec = sCodec;
			m_sLdapString = sLdapString;
		}
	
		/// <summary>
		/// Every property below can be changed after construction, and nothing keeps the values
		/// consistent with each other.
		/// </summary>
		public string ID
		{
			get { return m_sId; }
			set { m_sId = value;}
		}
		public string Original
		{
			get { return m_sOriginal; }
			set { m_sOriginal = value;}
		}
		public string Active
		{
			get { return m_sActive; }
			set { m_sActive = value;}
		}
		public string FileName
		{
			get { return m_sFileName; }
			set { m_sFileName = value;}
		}
		public string Version
		{
			get { return m_sVersion; }
			set { m_sVersion = value;}
		}
		public string PackageId
		{
			get { return m_sPackageId; }
			set { m_sPackageId = value;}
		}	
		public string Path
		{
			get { return m_sPath; }
			set { m_sPath = value;}
		}
		public string DisplayName
		{
			get { return m_sDisplayName; }
			set { m_sDisplayName = value;}
		}
		public string MediaType
		{
			get { return m_sMediaType; }
			set { m_sMediaType = value;}
		}
		public string UploadTime
		{
			get { return m_sUploadTime; }
			set { m_sUploadTime = value;}
		}
		public string Codec
		{
			get { return m_sCodec; }
			set { m_sCodec = value;}
		}
		public string LdapString 
		{
			get {return m_sLdapString;}
			set {m_sLdapString = value;}
		}
   }
}
