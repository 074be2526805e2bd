using System.Collections;

namespace weltedex.ldap
{
	/// <summary>
	/// Summary description for CLdapEntry.
	/// </summary>
	public class CLdapEntry
	{
		/// <summary>
		/// Entry kind codes stored in m_nEntryType; they are plain ints, so nothing stops a value
		/// outside this list from being set.
		/// </summary>
		public const int	TYPE_USER		= 0;
		public const int	TYPE_OU			= 1;
		public const int	TYPE_GROUP		= 2;
		public const int    TYPE_ADDRESS    = 3;
		public const int    TYPE_TERMINAL   = 4;
		public const int	TYPE_DEVICE		= 5;
		public const int    TYPE_MCU_DEVICE = 6;
		public const int    TYPE_ALL		= -1; //all

		// each entry has its base dn, rdn, and dn.
		public string m_sBaseDn;
		public string m_sRdn;
		public string m_sDn;
		public int    m_nEntryType;
		public System.Collections.Hashtable  m_oAttributes = new System.Collections.Hashtable();
		/// <summary>
		/// bIsReceived is only used in inter-call between static SearchDeeper and SearchProfiles
		/// but bIsProfileReceived is used by outside caller globally
		/// </summary>
		public bool          bIsReceived = false;
		public bool			 bIsProfileReceived = false;
		/// <summary>
		/// Stores the three name parts as given; nothing checks that sDn is built from sRdn and
		/// sBaseDn, so callers must keep them consistent.
		/// </summary>
		public CLdapEntry(string sBaseDn,string sRdn, string sDn,int nEntryType)
		{
			m_sBaseDn = sBaseDn;
			m_sRdn    = sRdn;
			m_sDn     = sDn;
			m_nEntryType = nEntryType;
		}

		public string getBaseDn(){
			return m_sBaseDn ;
		}
		public string getRdn(){
			return m_sRdn ;
		}
		public string getDn(){
			return m_sDn ;
		}
		public int getEntryType(){
			return m_nEntryType;
		}
		/// <summary>
		/// Returns the live table, not a copy, so callers that add or remove attributes change this
		/// entry directly.
		/// </summary>
		public System.Collections.Hashtable Attributes
		{
			get {return m_oAttributes; }
		}
		public void setEntryType(int nEntryT)
		{
			m_nEntryType= nEntryT;
		}
	}
}
