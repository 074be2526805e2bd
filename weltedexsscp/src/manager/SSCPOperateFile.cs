/*
 * Holds a file operation result: a message type and two untyped ArrayLists for addresses and
 * files. Three holder classes follow: an address id with a file list, a file id with a codec
 * array, and a file's id, name and path. Lists and arrays are stored and returned by reference, so
 * changes made through a getter's result show in the owning object.
 */
using System.Collections;

namespace weltedex.sscp.manager
{
	/// <summary>
	/// SSCPOperateFile요약입니다.
	/// </summary>
	public class SSCPOperateFile: SSCPResult
	{
		private int m_nMessageType;
		/// <summary>
		/// Both lists start empty rather than null, but the setters accept any value, including
		/// null.
		/// </summary>
		private ArrayList m_oAddressList = new ArrayList();
		private ArrayList m_oFileList = new ArrayList();
		
		//--------------------------------------------------------------------
		public SSCPOperateFile(string sCmdName, uint nMsgId) : base(sCmdName, nMsgId)
		{
		}
		
		//--------------------------------------------------------------------
		public int MessageType
		{
			get
			{
				return m_nMessageType;
			}
			set
			{
				m_nMessageType = value;
			}
		}
		public ArrayList AddressList
		{
			get
			{
				return m_oAddressList;
			}
			set
			{
				m_oAddressList=value;
			}
		}
		public ArrayList FileList
		{
			get
			{
				return m_oFileList;
			}
			set
			{
				m_oFileList=value;
			}
		}
	}

	public class MediaAddressClass
	{
		private string m_sAddressId;
		private ArrayList m_oFileList = new ArrayList();

		//--------------------------------------------------------------------
		public MediaAddressClass(string sAddressId, ArrayList oFileList)
		{
			m_sAddressId = sAddressId;
			// This replaces the initializer's list with the caller's list itself, so a null
			// argument leaves FileList null.
			m_oFileList = oFileList;
		}

		//--------------------------------------------------------------------
		public string AddressId
		{
			get
			{
				return m_sAddressId;
			}
			set
			{
				m_sAddressId = value;
			}
		}
		public ArrayList FileList
		{
			get
			{
				return m_oFileList;
			}
			set
			{
				m_oFileList = value;
			}
		}
	}

	public class MediaFileIdClass
	{
		private string m_sFileId;
		private string[] m_aCodecList = null;

		//--------------------------------------------------------------------
		public MediaFileIdClass(string sFileId, string[] aCodecList)
		{
			m_sFileId = sFileId;
			// The array is kept as given, without a copy, so later writes by the caller show
			// through CodecList.
			m_aCodecList = aCodecList;
		}

		//--------------------------------------------------------------------
		public string FileId
		{
			get
			{
				return m_sFileId;
			}
			set
			{
				m_sFileId = value;
			}
		}
		public string[] CodecList
		{
			get
			{
				return m_aCodecList;
			}
			set
			{
				m_aCodecList = value;
			}
		}
	}

	public class MediaFileClass
	{
		private string m_sFileId;
		private string m_sFileName;
		private string m_sFilePath;

		//--------------------------------------------------------------------
		public MediaFileClass(string sFileId, string sFileName, string sFilePath)
		{
			m_sFileId = sFileId;
			m_sFileName = sFileName;
			m_sFilePath = sFilePath;
		}

		//--------------------------------------------------------------------
		public string FileId
		{
			get
			{
				return m_sFileId;
			}
			set
			{
				m_sFileId = value;
			}
		}
		public string FileName
		{
			get
			{
				return m_sFileName;
			}
			set
			{
				m_sFileName = value;
			}
		}
		public string FilePath
		{
			get
			{
				return m_sFilePath;
			}
			set
			{
				m_sFilePath = value;
			}
		}
	}
}
