/*
 * Holds the metadata for one recording: its path and file name, creation date and time as display
 * text, start and stop times of day, duration, and a collection of per-stream properties. setTime
 * normalises the creation timestamp to seconds since 1970 and converts it to local time. From that
 * it derives the date text, the start clock text, the start as seconds since midnight, and the
 * stop clock text, which is start plus duration. setFilePath takes the name after the last
 * backslash.
 */
using Player.StreamHandler;
using System;
using System.Diagnostics;

namespace Player.Channel
{
	public class PMAProperties
	{
		public string FilePath = "";

		public string FileName = "";

		public string CreationDateText = "";

		public string CreationTimeText = "";

		public string RecordingStopTimeText = "";

		public long RecordingStartTime;

		public long CreationDate;

		public long Duration;

		public bool isAudioFile;

		public StreamPropertiesCollection StreamProperties;

		public PMAProperties()
		{
			this.StreamProperties = new StreamPropertiesCollection();
		}

		public void setTime(long creationdate, long duration)
		{
			string yearText;
			string monthText;
			string dayText;
			string hourText;
			string minuteText;
			string secondText;
			double scale;
			// A timestamp with more than 10 digits is divided down to 10, so a 13-digit value such
			// as 1234567890123 becomes 1234567890 seconds.
			if (creationdate.ToString().Length > 10)
			{
				scale = Math.Pow(10, creationdate.ToString().Length - 10);
				creationdate = creationdate / (int)scale;
				Trace.WriteLine(string.Concat("Creation Date Modify: ", creationdate.ToString()));
			}
			this.CreationDate = creationdate;
			this.Duration = duration;
			// This DateTime has Unspecified kind, which ToLocalTime treats as UTC, so the result
			// moves by the machine's UTC offset.
			DateTime dateTime = new DateTime(1970, 1, 1);
			DateTime localTime = dateTime.AddSeconds(this.CreationDate).ToLocalTime();
			int part = localTime.Year;
			yearText = part.ToString();
			part = localTime.Month;
			monthText = part.ToString();
			part = localTime.Day;
			dayText = part.ToString();
			part = localTime.Hour;
			hourText = part.ToString();
			part = localTime.Minute;
			minuteText = part.ToString();
			part = localTime.Second;
			secondText = part.ToString();
			// Single-digit parts get a leading zero, so 7 becomes "07"; the year is not padded.
			if (monthText.Length < 2)
			{
				monthText = string.Concat("0", monthText);
			}
			if (dayText.Length < 2)
			{
				dayText = string.Concat("0", dayText);
			}
			if (hourText.Length < 2)
			{
				hourText = string.Concat("0", hourText);
			}
			if (minuteText.Length < 2)
			{
				minuteText = string.Concat("0", minuteText);
			}
			if (secondText.Length < 2)
			{
				secondText = string.Concat("0", secondText);
			}
			this.CreationDateText = string.Concat(yearText, "년", monthText, "월", dayText, "일");
			this.CreationTimeText = string.Concat(hourText, ":", minuteText, ":", secondText);
			// Seconds since local midnight, e.g. 01:02:03 gives 3723; PlayTimeLabel adds this to
			// the playback offset.
			this.RecordingStartTime = localTime.Hour * 3600 + localTime.Minute * 60 + localTime.Second;
			// Duration is in milliseconds and the division drops the fraction, so 90500 adds 90
			// seconds; the stop text shows only the clock time, even past midnight.
			localTime = localTime.AddSeconds(this.Duration / 1000);
			part = localTime.Hour;
			hourText = part.ToString();
			part = localTime.Minute;
			minuteText = part.ToString();
			part = localTime.Second;
			secondText = part.ToString();
			if (hourText.Length < 2)
			{
				hourText = string.Concat("0", hourText);
			}
			if (minuteText.Length < 2)
			{
				minuteText = string.Concat("0", minuteText);
			}
			if (secondText.Length < 2)
			{
				secondText = string.Concat("0", secondText);
			}
			this.RecordingStopTimeText = string.Concat(hourText, ":", minuteText, ":", secondText);
			Trace.WriteLine(string.Concat(this.CreationDateText, ", ", this.CreationTimeText));
		}

		public void setFilePath(string path)
		{
			this.FilePath = path;
			string separator = "\\";
			int index = path.LastIndexOf(separator);
			// A name is split off only when a character follows the last backslash, so "dir\x.pma"
			// gives "x.pma"; a path ending in a backslash or containing none keeps the whole path.
			if (index >= 0 && index + separator.Length < path.Length)
			{
				this.FileName = path.Substring(index + separator.Length);
				return;
			}
			this.FileName = path;
		}
	}
}
