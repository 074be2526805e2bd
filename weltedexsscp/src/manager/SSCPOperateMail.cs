/*
 * Holds a mail operation result: a message type and a mail list. The list starts empty and its
 * getter returns it for filling in place, while the setter can swap in another list.
 */
using System.Collections;

namespace weltedex.sscp.manager
{
	/// <summary>
	/// SSCPOperateMail요약입니다.
	/// </summary>
	public class SSCPOperateMail: SSCPResult
	{
		private int m_nMessageType;
		private ArrayList m_oMailList = new ArrayList();
		
		//----------------------------------------------------------------------
		public SSCPOperateMail(string sCmdName, uint nMsgId) : base(sCmdName, nMsgId)
		{
		}
		
		//----------------------------------------------------------------------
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
		
		//----------------------------------------------------------------------
		public ArrayList MailList
		{
			get
			{
				return m_oMailList;
			}
			set
			{
				m_oMailList=value;
			}
		}
	}
}
