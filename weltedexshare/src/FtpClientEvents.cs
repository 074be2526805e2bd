/*
 * Defines the data passed around by FTP directory listings and transfer progress notifications.
 * FTPListItem pairs an entry name with an FTPListItemTypes value. FtpProgressEvent is a read-only
 * snapshot of received rate, bytes and file name that is handed to FtpProgressHandler callbacks.
 */
using weltedex.share.control;

namespace weltedex.share
{
	public enum FTPListItemTypes
	{
		directory = 0,
		file = 1,
		// Spellings callers use.
		Directory = directory,
		File = file,
		FLIT_FILE = file
	}		

	public class FTPListItem
	{
		private string m_sName = string.Empty;
		/// <summary>
		/// A parameterless item defaults to an empty name of type file.
		/// </summary>
		private FTPListItemTypes m_enType = FTPListItemTypes.file;

		public FTPListItem()
		{
		}

		public FTPListItem(string sName, FTPListItemTypes enType)
		{
			m_sName = sName;
			m_enType = enType;
		}

		public string Name
		{
			get{ return m_sName; }
			set{ m_sName = value; }
		}

		public FTPListItemTypes DirType
		{
			get{ return m_enType; }
			set{ m_enType = value; }
		}
	}

	#region ProgressHandler
	public class FtpProgressEvent
	{
		private int m_nRecvKBps = 0;
		private int m_nRecvByte = 0;
		private int m_nRecvTotalByte = 0;
		private string m_sFileName = "";
		private bool m_bLastEvent = false;

		/// <summary>
		/// Progress snapshot taken mid-transfer; the last-event flag stays false.
		/// </summary>
		public FtpProgressEvent(int nRecvKBps, int nRecvByte, int nRecvTotalByte, string sFileName)
		{
			m_nRecvKBps = nRecvKBps;
			m_nRecvByte = nRecvByte;
			m_nRecvTotalByte = nRecvTotalByte;
			m_sFileName = sFileName;
		}

		/// <summary>
		/// Final snapshot; RecvKbps and RecvByte stay 0 here.
		/// </summary>
		public FtpProgressEvent(int nRecvTotalByte, string sFileName, bool isLastEvent )
		{
			m_nRecvTotalByte = nRecvTotalByte;
			m_sFileName = sFileName;
			m_bLastEvent = isLastEvent;
		}
		public int RecvKbps
		{
			get { return m_nRecvKBps; }
		}
		public int RecvByte
		{
			get { return m_nRecvByte; }
		}
		public int RecvTotalByte
		{
			get { return m_nRecvTotalByte; }
		}
		public string FileName
		{
			get { return m_sFileName; }
		}

		public bool IsLastEvent()
		{
			return m_bLastEvent;
		}
	}

	public delegate void FtpProgressHandler(FtpProgressEvent e); 
	#endregion ProgressHandler
}
