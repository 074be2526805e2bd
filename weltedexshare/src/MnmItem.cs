/*
 * List view row that can carry either an LDAP entry or a ListObject, along with id, status, type,
 * update and parameter values. The constructors pass text and an image index to the base
 * ListViewItem and store whichever payload they are given. All other fields start as an empty
 * string or zero and are set only through their properties.
 */
using System;
using System.Windows.Forms;

namespace weltedex.share
{
	/// <summary>
	/// List view item carrying an LDAP entry or a list object
	/// </summary>	
	public class MnmItem : System.Windows.Forms.ListViewItem
	{
		// LDAP Entry
		private weltedex.ldap.CLdapEntry m_oEntry;
		// Share 모듈의 Object
		private ListObject m_oListObject;

		// NodeInfo 이식요소
		private String m_sId = "";
		private Int32 m_nStatus = 0;
		private int m_nType = 0;
		/// <summary>
		/// Updated is a byte, so it holds only 0 to 255.
		/// </summary>
		private byte m_nUpdated = 0;
		private string m_sParam_1 = "";
		private string m_sAddressPoolId = "";

		public MnmItem()
		{
		}

		public MnmItem(string text, weltedex.ldap.CLdapEntry oEntry) : base(text)
		{
			m_oEntry = oEntry;
		}

		public MnmItem(string text, int imageIndex, weltedex.ldap.CLdapEntry oEntry) : base(text, imageIndex)
		{
			m_oEntry = oEntry;
		}

		public MnmItem(string[] texts, weltedex.ldap.CLdapEntry oEntry) : base(texts)
		{
			m_oEntry = oEntry;
		}

		public MnmItem(string[] texts, int imageIndex, weltedex.ldap.CLdapEntry oEntry) : base(texts, imageIndex)
		{
			m_oEntry = oEntry;
		}

		/// <summary>
		/// This is the only constructor that sets ObjectItem, and it leaves Entry null.
		/// </summary>
		public MnmItem(string[] texts, ListObject oListObject) : base(texts)
		{
			m_oListObject = oListObject;
		}

		/// <summary>
		/// No payload is stored, so both Entry and ObjectItem read null until they are assigned.
		/// </summary>
		public MnmItem(string[] texts) : base(texts)
		{
		}

		public weltedex.ldap.CLdapEntry Entry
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

		public ListObject ObjectItem
		{
			set
			{
				m_oListObject = value;
			}

			get
			{
				return m_oListObject;
			}
		}

		public string Id
		{
			get
			{
				return m_sId;
			}
			set
			{
				m_sId = value;
			}
		}

		public Int32 Status
		{
			get
			{
				return m_nStatus;
			}
			set
			{
				m_nStatus = value;
			}
		}

		public int Type
		{
			get
			{
				return m_nType;
			}
			set
			{
				m_nType = value;
			}
		}

		public byte Updated
		{
			get
			{
				return m_nUpdated;
			}
			set
			{
				m_nUpdated = value;
			}
		}

		public string Param_1
		{
			get
			{
				return m_sParam_1;
			}
			set
			{
				m_sParam_1 = value;
			}
		}

		public string AddressPoolId
		{
			get
			{
				return m_sAddressPoolId;
			}
			set
			{
				m_sAddressPoolId = value;
			}
		}
	}
}
