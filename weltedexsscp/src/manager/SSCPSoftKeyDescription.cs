/*
 * Holds a soft key list that is created empty with the object and filled in place through its
 * getter.
 */
using System.Collections;

namespace weltedex.sscp.manager
{
	public class SSCPSoftKeyDescription: SSCPResult
	{
		ArrayList m_oSoftKeyList = null;

		public SSCPSoftKeyDescription(string sCmdName, uint nMsgId)
			: base(sCmdName , nMsgId)
		{
			m_oSoftKeyList = new ArrayList();			
		}		

		public ArrayList SoftKeyList
		{
			get
			{
				return m_oSoftKeyList;
			}
		}
	}	
}
