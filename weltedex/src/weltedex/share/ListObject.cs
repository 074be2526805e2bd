/*
 * Pairs a display name with an optional int id, string key, extra data text, list type number and
 * CLdapEntry. ToString returns only the name, so any list that shows items through ToString
 * displays that name.
 */
using weltedex.ldap;

namespace weltedex.share {
	public class ListObject 
	{
		/// <summary>
		/// Stays null unless it is set by a constructor taking a CLdapEntry or through Entry.
		/// </summary>
		private CLdapEntry m_oEntry;
		private int m_nId = 0;
		private string m_sKey = "";
		private string m_sName = "";
		private string m_sData = "";
		private int m_nListType = 0;

		public ListObject(int id, string name)
		{
			m_nId = id;
			m_sName = name;
		}

		/// <summary>
		/// The second argument becomes the name returned by ToString, not a separate value field;
		/// GetKey returns the first.
		/// </summary>
		public ListObject(string sKey, string sValue)
		{
			m_sKey = sKey;
			m_sName = sValue;
		}

		public ListObject(string sKey, string sValue, string sData)
		{
			m_sKey = sKey;
			m_sName = sValue;
			m_sData = sData;
		}

		public ListObject(int id, string name, CLdapEntry oEntry) : this(id, name)
		{
			m_oEntry = oEntry;
		}

		public ListObject(string sKey, string sValue, CLdapEntry oEntry) : this(sKey, sValue)
		{
			m_oEntry = oEntry;
		}

		public int GetId() {
			return m_nId;
		}

		public void SetKey(string sKey)
		{
			m_sKey = sKey;
		}

		public string GetKey()
		{
			return m_sKey;
		}

		public void SetData(string sData)
		{
			m_sData = sData;
		}

		public string GetData()
		{
			return m_sData;
		}

		public void SetListType(int nType)
		{
			m_nListType = nType;
		}

		public int GetListType() 
		{
			return m_nListType;
		}

		public CLdapEntry GetLdapEntry() 
		{
			return m_oEntry;
		}

		/// <summary>
		/// Reads and writes the same field as GetLdapEntry, so setting Entry changes what
		/// GetLdapEntry returns.
		/// </summary>
		public CLdapEntry Entry 
		{
			set 
			{
				m_oEntry = value;
			}
			get 
			{
				return m_oEntry;
			}
		}

		public override string ToString()
		{
			return m_sName;
		}
	}
}
