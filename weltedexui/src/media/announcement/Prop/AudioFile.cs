/*
 * Holds one audio file's name, display name and check flag, all as strings; the flag starts as
 * "0", and nothing here checks any value.
 */
namespace weltedex.ui.media.announcement.Prop
{
	public class AudioFile
	{
		private string m_sFileName = "";
		private string m_sDisplayName = "";
		private string m_sIsCheck = "0";

		public string FileName
		{
			get { return m_sFileName; }
			set { m_sFileName = value; }
		}

		public string DisplayName
		{
			get { return m_sDisplayName; }
			set { m_sDisplayName = value; }
		}

		public string IsCheck
		{
			get { return m_sIsCheck; }
			set { m_sIsCheck = value; }
		}
	}
}
