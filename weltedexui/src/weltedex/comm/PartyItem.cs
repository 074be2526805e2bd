using XPTable.Models;
using weltedex.ldap;

namespace weltedex.comm
{
	/// <summary>
	/// PartyItem Class. XpTable Control의 Table에 들어가는 Row의 원소.
	/// </summary>
	public class PartyItem : Row
	{
		/// <summary>
		/// Starts as "" so the Id can be read before it is assigned.
		/// </summary>
		private string m_sId = "";
		/// <summary>
		/// -1 means no position has been assigned yet.
		/// </summary>
		private int m_nPosition = -1;
		/// <summary>
		/// Stays null when the constructor that takes only cells is used.
		/// </summary>
		private CLdapEntry m_oEntry = null;
		
        /// <summary>
        /// 객체생성
        /// </summary>
        /// <param name="oCells">Cell 배열</param>
        public PartyItem(string[] oCells, CLdapEntry oEntry) : base(oCells)
        {
            this.m_oEntry = oEntry;
        }
        /// <summary>
        /// 객체생성
        /// </summary>
        /// <param name="oCells">Cell 배열</param>
        public PartyItem(Cell[] oCells, CLdapEntry oEntry): base(oCells)
        {
            this.m_oEntry = oEntry;
        }
        /// <summary>
        /// 객체생성
        /// </summary>
        /// <param name="oCells">Cell 배열</param>
        public PartyItem(Cell[] oCells): base(oCells)
        {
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
		public CLdapEntry Entry
		{
			get 
			{ 
				return m_oEntry; 
			}
			set
			{
				m_oEntry = value;
			}
		}

		public int Position
		{
			get 
			{ 
				return m_nPosition; 
			}
			set
			{
				m_nPosition = value;
			}
		}
	}
}
