/*
 * Holds a fixed table of named UTC offsets and turns a stored zone name into display text.
 * getTimezone builds a new array of TimeZoneItem entries, each with a GMT label, hour and minute
 * offsets, a key and a description. getTimezoneDescription scans that array for the item whose
 * TimeZoneName equals the given name and returns that item's ToString text. TimeZoneName is the
 * label, plus a key suffix when the key is nonzero. A name that matches nothing is returned in
 * parentheses, and an empty name gives an empty string.
 */
using System;

namespace weltedex.comm
{
    /// <summary>
    /// Time Zone class.
    /// </summary>
	public class CTimeZone
	{
		/// <summary>
		/// Each call allocates new items, so a caller that changes an item it received does not
		/// affect later calls. Entries run from the most negative offset to the most positive.
		/// </summary>
		public static TimeZoneItem[] getTimezone()
		{
            // The minute offset carries no sign, so GMT-04:30 is hour -4 with minute 30; a caller
            // combining the two must give the minutes the hour's sign. Entries that share a label
            // get different keys, which keeps TimeZoneName distinct: the second GMT-08:00 entry
            // has key 1 and is named GMT-08:00_1.
            return new TimeZoneItem[]
            {
                // TimeZoneName, hour offset from UTC, minute offset from UTC, key, description
                // see http://msdn.microsoft.com/library/default.asp?url=/library/en-us/intl/unicode_17le.asp

	            new TimeZoneItem("GMT-12:00", -12, 0, 0, "International Date Line West"),
	            new TimeZoneItem("GMT-11:00", -11, 0, 0, "Midway Island, Samoa"),
	            new TimeZoneItem("GMT-10:00", -10, 0, 0, "Hawaii"),
	            new TimeZoneItem("GMT-09:00", -9, 0, 0, "Alaska"),
	            new TimeZoneItem("GMT-08:00", -8, 0, 0, "Pacific Time (US & Canada)"),
	            new TimeZoneItem("GMT-08:00", -8, 0, 1, "Tijuanam Baja California"),
	            new TimeZoneItem("GMT-07:00", -7, 0, 0, "Arizona"),
	            new TimeZoneItem("GMT-07:00", -7, 0, 1, "Chihuahua, La Paz, Mazatlan - New"),
	            new TimeZoneItem("GMT-07:00", -7, 0, 2, "Chihuahua, La Paz, Mazatlan - Old"),
	            new TimeZoneItem("GMT-07:00", -7, 0, 3, "Mountain Time (US & Canada)"),
	            new TimeZoneItem("GMT-06:00", -6, 0, 0, "Central America"),
	            new TimeZoneItem("GMT-06:00", -6, 0, 1, "Central Time (US & Canada)"),
	            new TimeZoneItem("GMT-06:00", -6, 0, 2, "Guadalajara, Mexico City, Monterrey - New"),
	            new TimeZoneItem("GMT-06:00", -6, 0, 3, "Guadalajara, Mexico City, Monterrey - Old"),
	            new TimeZoneItem("GMT-06:00", -6, 0, 4, "Saskatchwan"),
	            new TimeZoneItem("GMT-05:00", -5, 0, 0, "Bogota, Lima, Quito, Rio Branco"),
	            new TimeZoneItem("GMT-05:00", -5, 0, 1, "Eastern Time (US & Canada)"),
	            new TimeZoneItem("GMT-05:00", -5, 0, 2, "Indiana (East)"),
	            new TimeZoneItem("GMT-04:30", -4, 30, 0, "Caracas"),
	            new TimeZoneItem("GMT-04:00", -4, 0, 0, "Atlantic Time (Canada)"),
	            new TimeZoneItem("GMT-04:00", -4, 0, 1, "La Paz"),
	            new TimeZoneItem("GMT-04:00", -4, 0, 2, "Manaus"),
	            new TimeZoneItem("GMT-04:00", -4, 0, 3, "Santiago"),
	            new TimeZoneItem("GMT-03:30", -3, 30, 0, "Newfoundland"),
	            new TimeZoneItem("GMT-03:00", -3, 0, 0, "Brasillia"),
	            new TimeZoneItem("GMT-03:00", -3, 0, 1, "Buenos Aires, Georgetown"),
	            new TimeZoneItem("GMT-03:00", -3, 0, 2, "Greenland"),
	            new TimeZoneItem("GMT-03:00", -3, 0, 3, "Montevideo"),
	            new TimeZoneItem("GMT-02:00", -2, 0, 0, "Mid-Atlantic"),
	            new TimeZoneItem("GMT-01:00", -1, 0, 0, "Azores"),
	            new TimeZoneItem("GMT-01:00", -1, 0, 1, "Cape Verde Is."),
	            new TimeZoneItem("GMT", 0, 0, 0, "Casablanca, Monrovia, Reykjavik"),
	            new TimeZoneItem("GMT", 0, 0, 1, "Greenwich Mean Time : Dublin, Edinburgh, Lisbon, London"),
	            new TimeZoneItem("GMT+01:00", 1, 0, 0, "Amsterdam, Berlin, Bern, Rome, Stokholm, Vienna"),
	            new TimeZoneItem("GMT+01:00", 1, 0, 1, "Belgrade, Bratislava, Budapest, Ljubljana, Prague"),
	            new TimeZoneItem("GMT+01:00", 1, 0, 2, "Brussels, Copenhagen, Madrid, Paris"),
	            new TimeZoneItem("GMT+01:00", 1, 0, 3, "Sarajevo, Skopje, Warsaw, Zagreb"),
	            new TimeZoneItem("GMT+01:00", 1, 0, 4, "West Central Africa"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 0, "Amman"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 1, "Athens, Bucharest, Istanbul"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 2, "Beirut"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 3, "Cairo"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 4, "Harare, Pretoria"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 5, "Helsinki, Kyiv, Riga, Sofia, Tallinn, Vilnius"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 6, "Jerusalem"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 7, "Minsk"),
	            new TimeZoneItem("GMT+02:00", 2, 0, 8, "Windhoek"),
	            new TimeZoneItem("GMT+03:00", 3, 0, 0, "Baghdad"),
	            new TimeZoneItem("GMT+03:00", 3, 0, 1, "Kuwait, Riyadh"),
	            new TimeZoneItem("GMT+03:00", 3, 0, 2, "Moscow, St. Petersburg, Volgograd"),
	            new TimeZoneItem("GMT+03:00", 3, 0, 3, "Nairobi"),
	            new TimeZoneItem("GMT+03:00", 3, 0, 4, "Tbilisi"),
	            new TimeZoneItem("GMT+03:30", 3, 30, 0, "Tehran"),
	            new TimeZoneItem("GMT+04:00", 4, 0, 0, "Abu Dhabi, Muscat"),
	            new TimeZoneItem("GMT+04:00", 4, 0, 1, "Baku"),
	            new TimeZoneItem("GMT+04:00", 4, 0, 2, "Caucasus Standard Time"),
	            new TimeZoneItem("GMT+04:00", 4, 0, 3, "Yerevan"),
	            new TimeZoneItem("GMT+04:30", 4, 30, 4, "Kabul"),
	            new TimeZoneItem("GMT+05:00", 5, 0, 0, "Ekaterinburg"),
	            new TimeZoneItem("GMT+05:00", 5, 0, 1, "Islamabad, Karachi, Tashkent"),
	            new TimeZoneItem("GMT+05:30", 5, 30, 0, "Chennai, Kolkata, Mumbai, New Delhi"),
	            new TimeZoneItem("GMT+05:30", 5, 30, 1, "Sri Jayawardenepura"),
	            new TimeZoneItem("GMT+05:45", 5, 45, 0, "Kathmandu"),
	            new TimeZoneItem("GMT+06:00", 6, 0, 0, "Almaty, Novosibirsk"),
	            new TimeZoneItem("GMT+06:00", 6, 0, 1, "Astana, Dhaka"),
	            new TimeZoneItem("GMT+06:30", 6, 30, 0, "Yangon (Rangoon)"),
	            new TimeZoneItem("GMT+07:00", 7, 0, 0, "Bangkok, Hanoi, Jakarta"),
	            new TimeZoneItem("GMT+07:00", 7, 0, 1, "Krasnoyarsk"),
	            new TimeZoneItem("GMT+08:00", 8, 0, 0, "Beijing, Chongqing, Hong Kong, Urumqi"),
	            new TimeZoneItem("GMT+08:00", 8, 0, 1, "Irkutsk, Ulaan Bataar"),
	            new TimeZoneItem("GMT+08:00", 8, 0, 2, "Kuala Lumpur, Singapore"),
	            new TimeZoneItem("GMT+08:00", 8, 0, 3, "Perth"),
	            new TimeZoneItem("GMT+08:00", 8, 0, 4, "Taipei"),
	            new TimeZoneItem("GMT+09:00", 9, 0, 0, "Osaka, Sapporo, Tokyo"),
	            new TimeZoneItem("GMT+09:00", 9, 0, 1, "Seoul"),
	            new TimeZoneItem("GMT+09:00", 9, 0, 2, "Yakutsk"),
	            new TimeZoneItem("GMT+09:30", 9, 30, 0, "Adelaide"),
	            new TimeZoneItem("GMT+09:30", 9, 30, 1, "Darwin"),
	            new TimeZoneItem("GMT+10:00", 10, 0, 0, "Brisbane"),
	            new TimeZoneItem("GMT+10:00", 10, 0, 1, "Canberra, Melbourne, Sydney"),
	            new TimeZoneItem("GMT+10:00", 10, 0, 2, "Guam, Port Moresby"),
	            new TimeZoneItem("GMT+10:00", 10, 0, 3, "Hobart"),
	            new TimeZoneItem("GMT+10:00", 10, 0, 4, "Vladivotsok"),
	            new TimeZoneItem("GMT+11:00", 11, 0, 0, "Magadan, Solomon Is., New Caledonia"),
	            new TimeZoneItem("GMT+12:00", 12, 0, 0, "Auckland, Welington"),
	            new TimeZoneItem("GMT+12:00", 12, 0, 1, "Fiji, Kamchatka, Marshall Is."),
	            new TimeZoneItem("GMT+13:00", 13, 0, 0, "Nuku'alofa")
            };

        }

        /// <summary>
        /// 입력된 timezone번호에 해당하는 timezone을 설명해주는 함수이다.
        /// 만약 timezonenumber가 비어있다면 빈자열을 return한다.
        /// </summary>
        /// <param name="sTimeZoneName">timezonenumber</param>
        /// <returns>timezone 설명</returns>
        public static string getTimezoneDescription(string sTimeZoneName)
        {
            // The table is rebuilt on every call, so each lookup allocates the full array and then
            // scans it in order.
            TimeZoneItem[] arrTimezone = CTimeZone.getTimezone();

            for (int i = 0; i < arrTimezone.Length; i++)
            {
                // The match is made against TimeZoneName, which includes any key suffix. A stored
                // GMT+09:00_1 matches the Seoul entry, while a plain GMT+09:00 matches only the
                // key-0 Osaka, Sapporo, Tokyo entry. The first match wins.
                if (arrTimezone[i].TimeZoneName.CompareTo(sTimeZoneName) == 0)
                {
                    // ToString leaves out the key suffix, so GMT+09:00_1 yields (GMT+09:00) Seoul.
                    return arrTimezone[i].ToString();
                }
            }

            // An unknown non-empty name is still shown, wrapped in parentheses, so GMT+14:00 gives
            // (GMT+14:00). The argument must not be null, because CompareTo is called on it here.
            if (sTimeZoneName.CompareTo("") != 0)
                return "(" + sTimeZoneName + ")";
            else
                return "";
        }
	}

    /// <summary>
    /// One table row: a GMT label, a signed hour offset, a minute offset, a key that separates
    /// entries sharing a label, and a description.
    /// </summary>
    public class TimeZoneItem
    {
        private string m_sTimeZoneName = "";
        private string m_sDescription = "";
        private int m_nHour = 0;
        private int m_nMinute = 0;
        /// <summary>
        /// Key 0 leaves the label unchanged in TimeZoneName; any other key is appended after an
        /// underscore. There is no setter, so the key is fixed at construction.
        /// </summary>
        private int m_nKey = 0;

        public TimeZoneItem(string sTimeZoneName, int nHour, int nMinute, int nKey, string sDescription)
        {
            m_sTimeZoneName = sTimeZoneName;
            m_sDescription = sDescription;
            m_nHour = nHour;
            m_nMinute = nMinute;
            m_nKey = nKey;
        }

        /// <summary>
        /// Setting replaces only the label, while reading adds _key when the key is nonzero. A
        /// key-3 item set to GMT-06:00 therefore reads back as GMT-06:00_3.
        /// </summary>
        public string TimeZoneName
        {
            get
            {
                if (m_nKey == 0)
                {
                    return m_sTimeZoneName;
                }
                else
                {
                    return m_sTimeZoneName + "_" + m_nKey.ToString();
                }
            }

            set { m_sTimeZoneName = value; }
        }
        public string Description
        {
            get { return m_sDescription; }

            set { m_sDescription = value; }
        }
        public int HourOffset
        {
            get { return m_nHour; }

            set { m_nHour = value; }
        }
        public int MinuteOffset
        {
            get { return m_nMinute; }

            set { m_nMinute = value; }
        }

        /// <summary>
        /// Builds display text from the raw label and the description, without the key suffix, for
        /// example (GMT-05:00) Indiana (East).
        /// </summary>
        public override string ToString()
        {
            return "(" + m_sTimeZoneName + ") " + m_sDescription;
        }
    }
}
