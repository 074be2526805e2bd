using Player.StreamHandler;
using System;
using System.Diagnostics;

namespace Player.Channel
{
	/// <summary>
	/// File metadata shown by the player: the file name, creation date and clock times, duration
	/// and stream list.
	/// </summary>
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

		/// <summary>
		/// A creationdate with more than 10 digits is scaled down to 10. For example, 1500000000123
		/// (13 digits) is divided by 10^3 to give 1500000000. The value is then read as seconds
		/// since 1970 and converted to local time.
		/// </summary>
		public void setTime(long creationdate, long duration)
		{
			string str;
			string str1;
			string str2;
			string str3;
			string str4;
			string str5;
			double num;
			if (creationdate.ToString().Length > 10)
			{
				num = Math.Pow(10, (double)(creationdate.ToString().Length - 10));
				creationdate = creationdate / (long)((int)num);
				Trace.WriteLine(string.Concat("Creation Date Modify: ", creationdate.ToString()));
			}
			this.CreationDate = creationdate;
			this.Duration = duration;
			DateTime dateTime = new DateTime(1970, 1, 1);
			DateTime localTime = dateTime.AddSeconds(this.CreationDate).ToLocalTime();
			int year = localTime.Year;
			str = year.ToString();
			year = localTime.Month;
			str1 = year.ToString();
			year = localTime.Day;
			str2 = year.ToString();
			year = localTime.Hour;
			str3 = year.ToString();
			year = localTime.Minute;
			str4 = year.ToString();
			year = localTime.Second;
			str5 = year.ToString();
			if (str1.Length < 2)
			{
				str1 = string.Concat("0", str1);
			}
			if (str2.Length < 2)
			{
				str2 = string.Concat("0", str2);
			}
			if (str3.Length < 2)
			{
				str3 = string.Concat("0", str3);
			}
			if (str4.Length < 2)
			{
				str4 = string.Concat("0", str4);
			}
			if (str5.Length < 2)
			{
				str5 = string.Concat("0", str5);
			}
			PMAProperties cDateText = this;
			string[] strArrays = new string[] { str, "년", str1, "월", str2, "일" };
			cDateText.CreationDateText = string.Concat(strArrays);
			PMAProperties pMAProperty = this;
			string[] strArrays1 = new string[] { str3, ":", str4, ":", str5 };
			pMAProperty.CreationTimeText = string.Concat(strArrays1);
			// Seconds since local midnight at the start of recording. For example, 13:05:09 gives
			// 47109.
			this.RecordingStartTime = (long)((int)localTime.Hour * 3600 + (int)localTime.Minute * 60 + (int)localTime.Second);
			// Duration is in milliseconds. Integer division drops the remainder, so 90500 adds 90
			// seconds.
			localTime = localTime.AddSeconds((double)(this.Duration / (long)1000));
			year = localTime.Hour;
			str3 = year.ToString();
			year = localTime.Minute;
			str4 = year.ToString();
			year = localTime.Second;
			str5 = year.ToString();
			if (str3.Length < 2)
			{
				str3 = string.Concat("0", str3);
			}
			if (str4.Length < 2)
			{
				str4 = string.Concat("0", str4);
			}
			if (str5.Length < 2)
			{
				str5 = string.Concat("0", str5);
			}
			PMAProperties recordingStopTimeText = this;
			string[] strArrays2 = new string[] { str3, ":", str4, ":", str5 };
			recordingStopTimeText.RecordingStopTimeText = string.Concat(strArrays2);
			Trace.WriteLine(string.Concat(this.CreationDateText, ", ", this.CreationTimeText));
		}

		/// <summary>
		/// FileName is the part after the last backslash. For example, "dir\\clip" gives "clip". A
		/// path with no backslash, or one that ends in a backslash, keeps the whole path.
		/// </summary>
		public void setFilePath(string path)
		{
			this.FilePath = path;
			string str = "\\";
			int num = path.LastIndexOf(str);
			if (num >= 0 && num + str.Length < path.Length)
			{
				this.FileName = path.Substring(num + str.Length);
				return;
			}
			this.FileName = path;
		}
	}
}
