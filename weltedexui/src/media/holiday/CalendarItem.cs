/*
 * Extends the calendar library's DateItem with extra record fields: text fields, integer codes and
 * an LDAP entry reference. Every property reads and writes its backing field directly, with no
 * validation, conversion or change notification. Nothing here parses dates, so the calendar date
 * inherited from DateItem and the StartDate and EndDate strings are never checked against each
 * other.
 */
namespace weltedex.ui.media.holiday
{
    using weltedex.ldap;
    using Pabo.Calendar;

    public class CalendarItem : DateItem
    {
        /// <summary>
        /// String fields start as empty strings, so a fresh item never returns null from these
        /// getters; the setters accept null and store it unchanged.
        /// </summary>
        private string m_sAlias = "";
        private string m_sDescription = "";
        private string m_sDuration = "";
        /// <summary>
        /// Start and end dates are kept as raw strings and never parsed here, so nothing ensures
        /// that StartDate comes before EndDate or that either is a valid date.
        /// </summary>
        private string m_sEndDate = "";
        private string m_sMonthlyString = "";
        private string m_sStartDate = "";
        private string m_sWeekString = "";
        /// <summary>
        /// Integer fields default to zero, and any value is stored as given, including negatives.
        /// </summary>
        private int m_nHolidayType = 0;
        private int m_nId = 0;
        /// <summary>
        /// IsEndDate is an int rather than a bool, so values other than 0 and 1 are kept without
        /// complaint.
        /// </summary>
        private int m_nIsEndDate = 0;
        private int m_nSpecifyDay = 0;
        /// <summary>
        /// Stays null until a caller assigns it, so code reading LdapEntry must handle null.
        /// </summary>
        private CLdapEntry m_oLdapEntry = null;

        public string Alias
        {
            get
            {
                return this.m_sAlias;
            }
            set
            {
                this.m_sAlias = value;
            }
        }

        public string Description
        {
            get
            {
                return this.m_sDescription;
            }
            set
            {
                this.m_sDescription = value;
            }
        }

        public string Duration
        {
            get
            {
                return this.m_sDuration;
            }
            set
            {
                this.m_sDuration = value;
            }
        }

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

        public int HolidayType
        {
            get
            {
                return this.m_nHolidayType;
            }
            set
            {
                this.m_nHolidayType = value;
            }
        }

        public int Id
        {
            get
            {
                return this.m_nId;
            }
            set
            {
                this.m_nId = value;
            }
        }

        public int IsEndDate
        {
            get
            {
                return this.m_nIsEndDate;
            }
            set
            {
                this.m_nIsEndDate = value;
            }
        }

        public CLdapEntry LdapEntry
        {
            get
            {
                return this.m_oLdapEntry;
            }
            set
            {
                this.m_oLdapEntry = value;
            }
        }

        public string MonthlyString
        {
            get
            {
                return this.m_sMonthlyString;
            }
            set
            {
                this.m_sMonthlyString = value;
            }
        }

        public int SpecifyDay
        {
            get
            {
                return this.m_nSpecifyDay;
            }
            set
            {
                this.m_nSpecifyDay = value;
            }
        }

        public string StartDate
        {
            get
            {
                return this.m_sStartDate;
            }
            set
            {
                this.m_sStartDate = value;
            }
        }

        public string WeekString
        {
            get
            {
                return this.m_sWeekString;
            }
            set
            {
                this.m_sWeekString = value;
            }
        }
    }
}
