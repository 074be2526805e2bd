/*
 * Holds a source LDAP entry and an integer source type as plain read/write properties with no
 * checks.
 */
using weltedex.ldap;

namespace weltedex.ui.user
{
	public class DragDropData
	{
		private CLdapEntry m_oSrcEntry;
		private int m_nSrcType;

		public CLdapEntry SrcEntry
		{
			get { return m_oSrcEntry; }
			set { m_oSrcEntry = value; }
		}

		public int SrcType
		{
			get { return m_nSrcType; }
			set { m_nSrcType = value; }
		}
	}
}
