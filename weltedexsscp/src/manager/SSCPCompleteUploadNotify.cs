/*
 * Holds an upload-complete notification as settable properties: a session id, an upload time,
 * display text and a path. The ints default to 0 and the strings to null until a caller assigns
 * them.
 */
namespace weltedex.sscp.manager
{
	/// <summary>
	/// SSCPCompleteUploadNotify요약입니다.
	/// </summary>
	public class SSCPCompleteUploadNotify: SSCPResult
	{
		private int m_nSessionId;
		private int m_nUploadTime;
		private string m_sDisplayContent;
		private string m_sAnnoPath;

		public SSCPCompleteUploadNotify(string sCmdName, uint nMsgId) : base(sCmdName , nMsgId)
		{			
		}

		public int SessionID
		{
			get{return m_nSessionId;}
			set{m_nSessionId=value;}
		}
		public int UploadTime
		{
			get{return m_nUploadTime;}
			set{m_nUploadTime=value;}
		}
		public string DisplayContent
		{
			get{return m_sDisplayContent;}
			set{m_sDisplayContent=value;}
		}
		public string AnnoPath
		{
			get{return m_sAnnoPath;}
			set{m_sAnnoPath=value;}
		}
	}
}
