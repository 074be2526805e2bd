/*
 * Adds only a settable session id to the base result; it reads 0 until assigned.
 */
namespace weltedex.sscp.manager
{
	/// <summary>
	/// SSCPCompleteSendFile요약입니다.
	/// </summary>
	public class SSCPCompleteSendFile: SSCPResult
	{
		private int m_nSessionId;
		
		public SSCPCompleteSendFile(string sCmdName, uint nMsgId) : base(sCmdName , nMsgId)
		{
		}

		public int SessionID
		{
			get
			{
				return m_nSessionId;
			}
			set
			{
				m_nSessionId=value;
			}
		}
	}
}
