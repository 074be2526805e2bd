/*
 * Holds a month and a year as two plain integers, with no range checks, so a month of 0 or 13 is
 * stored as given.
 */
namespace weltedex.ui.media.holiday
{
    using Pabo.Calendar;

    public class CalendarYear
    {
        /// <summary>
        /// Both fields default to zero until they are set.
        /// </summary>
        private int m_nCMonth;
        private int m_nCYear;

        public int CMonth
        {
            get
            {
                return this.m_nCMonth;
            }
            set
            {
                this.m_nCMonth = value;
            }
        }

        public int CYear
        {
            get
            {
                return this.m_nCYear;
            }
            set
            {
                this.m_nCYear = value;
            }
        }
    }
}
