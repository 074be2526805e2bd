/*
 * Wraps one PSMessageKeyTable. Callers draw a fresh key, register a requester under it, look it up
 * or test for it, and remove it when done; initialize empties the table and restarts numbering so
 * the next key drawn is 1.
 */
namespace weltedex.sscp.manager
{
	/// <summary>
	/// MessageKeyManager의 요약 설명입니다.
	/// </summary>
	public class PSMessageKeyManager
	{
		private PSMessageKeyTable m_oPsMessageKeyTable;

		public PSMessageKeyManager()
		{
			m_oPsMessageKeyTable = new PSMessageKeyTable();
		}
		
		public void initialize()
		{
			m_oPsMessageKeyTable.RemoveAll();
			m_oPsMessageKeyTable._msgKey = 0;
		}
		///---------------------------------------------------------------------
		///Object의 메시지키의 발생
		///---------------------------------------------------------------------		
		public uint getMsgKey()
		{
			return m_oPsMessageKeyTable.GetMsgKey();
		}

		///---------------------------------------------------------------------
		public void addRequester(uint msgKey, object requester)
		{
			m_oPsMessageKeyTable.AddEntry(msgKey, requester);
		}
		///---------------------------------------------------------------------
		public void removeRequester(uint msgKey)
		{
			m_oPsMessageKeyTable.RemoveEntry(msgKey);
		}
		///-------------------------------------------------------------------
		public RequestMsg getRequester(uint msgKey)
		{			
			RequestMsg requester = null;

			// For a missing key the table returns a boxed 0, which this as cast turns into null.
			requester = m_oPsMessageKeyTable.GetEntry(msgKey) as RequestMsg;
			
			return requester;
		}
		///--------------------------------------------
		public bool isContainRquester(uint msgKey)
		{
			if(m_oPsMessageKeyTable.IsEntryExist(msgKey)) 
			{
				return true;
			}
			else
				return false;
		}
	}
}
