using System;
using weltedex.db;

namespace weltedex.ui.media.schedule
{
    /// <summary>
    /// 스케쥴 정보 관련 내용을 담고 있습니다.
    /// </summary>
    public class ScheduleData
    {
        /// <summary>
        /// Every field is a string and stays null until its property is set. Nothing here parses,
        /// trims or checks any value, so callers must agree on the format of each one.
        /// </summary>
        private string m_sSchedule_id;

        private string m_sSchedule_type;
        
        private string m_sFile_id;

        private string m_sSenarioFolder;

        /// <summary>
        /// 스케줄명.
        /// </summary>
        private string m_sSchedule_name;

        /// <summary>
        /// 스케줄 설명.
        /// </summary>
        private string m_sSchedule_desc;

        /// <summary>
        /// 스케쥴 템플릿 사용여부.
        /// </summary>
        private string m_sUseScheduleTemplate;

        /// <summary>
        /// 스케쥴 템플릿 스트링.
        /// </summary>
        private string m_sScheduleTemplateString;        

        /// <summary>
        /// 일별 템플릿 사용여부.
        /// </summary>
        private string m_sUseDayTemplate;
       
        /// <summary>
        /// 일별 템플릿 String.
        /// </summary>
        private string m_sDayTemplateString;       

        /// <summary>
        /// 스케쥴 날짜 사용 여부.
        /// </summary>
        private string m_sUseDate;
        
        /// <summary>
        /// 스케줄 시작 날짜.
        /// </summary>
        private string m_sStartDate;
        
        /// <summary>
        /// 스케줄 끝 날짜.
        /// </summary>
        private string m_sEndDate;
       
        /// <summary>
        /// 스케줄 시간 사용 여부.
        /// </summary>
        private string m_sUseTime;
        
        /// <summary>
        /// 스케줄 시작 시간.
        /// </summary>
        private string m_sStartTime;
        
        /// <summary>
        /// 스케줄 끝 시간.
        /// </summary>
        private string m_sEndTime;
        
        /// <summary>
        /// 스케줄 주 사용  여부.
        /// </summary>
        private string m_sUseWeek;
       
        /// <summary>
        /// 스케줄 주.
        /// 예>월 수 금만 적용.
        /// </summary>
        private string m_sWeekly;
      
        /// <summary>
        /// 공휴일.
        /// 0 = 모든 날, 1 = 공휴일, 2 = 주말, 3 = 평일
        /// </summary>
        private string m_sHoliday;  
        
        /// <summary>
        /// Display text for the schedule. Nothing in this class builds it from the other fields, so
        /// it can fall out of step with them after they change.
        /// </summary>
        private string m_sScheduleText;

        /// <summary>
        /// 스케줄의 ID.
        /// </summary>
        public string ScheduleID
        {
            get
            {
                return this.m_sSchedule_id;
            }
            set
            {
                // The ID is replaceable at any time. Code that keys collections by ScheduleID
                // should not change it while the object is stored under the old key.
                this.m_sSchedule_id = value;
            }
        }

        /// <summary>
        /// The type is an unchecked string, and any value is stored unchanged.
        /// </summary>
        public string ScheduleType
        {
            get { return m_sSchedule_type; }
            set { m_sSchedule_type = value; }
        }

        
        /// <summary>
        /// The folder path is stored exactly as given, with no check that it exists and no
        /// normalisation.
        /// </summary>
        public string SenarioFolder
        {
            get
            {
                return this.m_sSenarioFolder;
            }
            set
            {
                this.m_sSenarioFolder = value;
            }
        }

        public string FileID
        {
            get
            {
                return this.m_sFile_id;
            }
            // The file ID is kept apart from ScheduleID and is never compared with it here.
            set
            {
                this.m_sFile_id = value;
            }
        }

        /// <summary>
        /// 스케줄명.
        /// </summary>
        public string ScheduleName
        {
            get
            {
                return this.m_sSchedule_name;
            }
            set
            {
                this.m_sSchedule_name = value;
            }
        }

        /// <summary>
        /// 스케줄 설명.
        /// </summary>
        public string ScheduleDesc
        {
            get
            {
                return this.m_sSchedule_desc;
            }
            set
            {
                this.m_sSchedule_desc = value;
            }
        }

        /// <summary>
        /// 스케쥴 템플릿 사용여부.
        /// </summary>
        public string UseScheduleTemplate
        {
            get
            {
                return this.m_sUseScheduleTemplate;
            }
            // The use flags are strings rather than bools, so the true and false values depend on
            // the convention used by the code that fills this object.
            set
            {
                this.m_sUseScheduleTemplate = value;
            }
        }
        
       
        /// <summary>
        /// 스케쥴 템플릿 스트링.
        /// </summary>
        public string ScheduleTemplateString
        {
            get
            {
                return this.m_sScheduleTemplateString;
            }
            // The template text is kept even when UseScheduleTemplate says it is unused. Readers
            // must check the flag before relying on it.
            set
            {
                this.m_sScheduleTemplateString = value;
            }
        }
        
        

        /// <summary>
        /// 일별 템플릿 사용여부.
        /// </summary>
        public string UseDayTemplate
        {
            get
            {
                return this.m_sUseDayTemplate;
            }
            // The same rule applies as for the schedule template: this flag and DayTemplateString
            // are stored independently of each other.
            set
            {
                this.m_sUseDayTemplate = value;
            }
        }

        /// <summary>
        /// 일별 템플릿 String.
        /// </summary>
        public string DayTemplateString
        {
            get
            {
                return this.m_sDayTemplateString;
            }
            set
            {
                this.m_sDayTemplateString = value;
            }
        }

        /// <summary>
        /// 스케쥴 날짜 사용 여부.
        /// </summary>
        public string UseDate
        {
            get
            {
                return this.m_sUseDate;
            }
            // This flag is independent of StartDate and EndDate. Setting it never clears or fills
            // those values, so stale dates can remain while the flag is off.
            set
            {
                this.m_sUseDate = value;
            }
        }

        /// <summary>
        /// 스케줄 시작 날짜.
        /// </summary>
        public string StartDate
        {
            get
            {
                return this.m_sStartDate;
            }
            // The start and end dates are kept as separate strings with no ordering check. An end
            // date earlier than the start date is accepted without error.
            set
            {
                this.m_sStartDate = value;
            }
        }

        /// <summary>
        /// 스케줄 끝 날짜.
        /// </summary>
        public string EndDate
        {
            get
            {
                return this.m_sEndDate;
            }
            set
            {
                this.m_sEndDate = value;
            }
        }

        /// <summary>
        /// 스케줄 시간 사용 여부.
        /// </summary>
        public string UseTime
        {
            get
            {
                return this.m_sUseTime;
            }
            set
            {
                this.m_sUseTime = value;
            }
        }

        /// <summary>
        /// 스케줄 시작 시간.
        /// </summary>
        public string StartTime
        {
            get
            {
                return this.m_sStartTime;
            }
            // The start and end times are not compared, so a range that crosses midnight or is
            // reversed is stored unchanged.
            set
            {
                this.m_sStartTime = value;
            }
        }

        /// <summary>
        /// 스케줄 끝 시간.
        /// </summary>
        public string EndTime
        {
            get
            {
                return this.m_sEndTime;
            }
            set
            {
                this.m_sEndTime = value;
            }
        }

        /// <summary>
        /// 스케줄 주 사용 여부.
        /// </summary>
        public string UseWeek
        {
            get
            {
                return this.m_sUseWeek;
            }
            set
            {
                this.m_sUseWeek = value;
            }
        }

        /// <summary>
        /// 스케줄 주.월 수 금만 적용.
        /// </summary>
        public string Weekly
        {
            get
            {
                return this.m_sWeekly;
            }
            // Stores the weekday selection text as given. How the chosen days are encoded is left
            // to the code that writes and reads it, and it is never checked here.
            set
            {
                this.m_sWeekly = value;
            }
        }

        /// <summary>
        /// 공휴일 사용 여부.
        /// </summary>
        public string Holiday
        {
            get
            {
                return this.m_sHoliday;
            }
            // Stores the holiday code exactly as given. The field comment lists 0 to 3, but this
            // setter accepts any string, including null and empty.
            set
            {
                this.m_sHoliday = value;
            }
        }
        public string ScheduleText
        {
            get
            {
                return this.m_sScheduleText;
            }
            set
            {
                this.m_sScheduleText = value;
            }
        }
    } // End of the class SchduleData.
} // End of the namespace schdule
