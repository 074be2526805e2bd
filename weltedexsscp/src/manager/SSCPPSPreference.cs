/*
 * Holds only a presence server list, created empty in the constructor. With no setter, callers
 * fill it in place.
 */
using System.Collections;

namespace weltedex.sscp.manager
{
	public class SSCPPSPreference : SSCPResult
	{
		//-----------------------------------------------------------------------------
		private ArrayList m_oPSList = null;
	
		//-----------------------------------------------------------------------------
		public SSCPPSPreference(string sCmdName, uint nMsgId) : base(sCmdName , nMsgId)
		{
			m_oPSList = new ArrayList();			
		}		

		public ArrayList PresenceServerList
		{
			get
			{
				return m_oPSList;
			}
		}
	}
	
}
