using System;
using System.Collections;

namespace weltedex.ui.media.announcement.Prop
{
	/// <summary>
	/// One Package node of package_info.xml: version, language, description and distribution time,
	/// with the Announcement entries under it.
	/// </summary>
	public class Package
	{
		private string m_sVersion;
		private int m_nLanguage;
		private string m_sDescription;
		private string m_sDestributed;
		private ArrayList m_oAnnouncementList = new ArrayList();

		public Package(string sVersion, int nLanguage, string sDescription, string sDestributed)
		{
			m_sVersion = sVersion;
			m_nLanguage = nLanguage;
			m_sDescription = sDescription;
			m_sDestributed = sDestributed;
		}

		public string Version { get { return m_sVersion; } }
		public int Language { get { return m_nLanguage; } }
		public string Description { get { return m_sDescription; } }
		public string Destributed { get { return m_sDestributed; } }
		public ArrayList AnnouncementList { get { return m_oAnnouncementList; } }
	}

	/// <summary>
	/// One announcement node of a package: id, language, name, file, description, the package
	/// version, and its media type.
	/// </summary>
	public class Announcement
	{
		private string m_sId;
		private int m_nLanguage;
		private string m_sName;
		private string m_sFileName;
		private string m_sDescription;
		private string m_sVersion;
		private int m_nMediaType;

		public Announcement(string sId, int nLanguage, string sName, string sFileName, string sDescription, string sVersion, int nMediaType, string sDestributed)
		{
			m_sId = sId;
			m_nLanguage = nLanguage;
			m_sName = sName;
			m_sFileName = sFileName;
			m_sDescription = sDescription;
			m_sVersion = sVersion;
			m_nMediaType = nMediaType;
		}

		public string ID { get { return m_sId; } }
		public int Language { get { return m_nLanguage; } }
		public string Name { get { return m_sName; } }
		public string FileName { get { return m_sFileName; } }
		public string Description { get { return m_sDescription; } }
		public string Version { get { return m_sVersion; } }
		public int MediaType { get { return m_nMediaType; } }
	}
}
