/*
 * Holds a list of terminal soft key groups that starts empty and is filled through a read-only
 * property.
 */
using System.Collections;


namespace weltedex.sscp.manager
{
	public class SSCPSoftKeySet : SSCPResult
	{
		ArrayList m_oTerminalSoftKeyGroupsList = null;
		public SSCPSoftKeySet(string sCmdName, uint nMsgId)
			: base(sCmdName , nMsgId)
		{
			m_oTerminalSoftKeyGroupsList = new ArrayList();			
		}		

		public ArrayList TerminalSoftkeyGroupsList
		{
			get
			{
				return m_oTerminalSoftKeyGroupsList;
			}
		}
	}	
}
