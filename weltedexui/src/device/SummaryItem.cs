/*
 * Represents one organisation as a seven-cell table row and keeps four tables of DeviceItems, for
 * call managers, servers, trunks and terminals, keyed mainly by IP address. The polling code
 * clears the received flags per category and pings the devices in these tables. It then calls
 * update, which counts the items flagged as answered and writes 'down/up/total' counts and colours
 * into cells 2 to 6.
 */
using System.Collections;
using XPTable.Models;

namespace weltedex.ui.device
{
	/// <summary>
	/// XPTable를 통해 장비상태를 표시하기 위한 Row Item.
	/// </summary>
	public class SummaryItem : Row
	{
		private string m_sOrgDn = "";
		/// <summary>
		/// Keys are IpAddr strings, and PollingProcess.received looks up reply addresses by that
		/// key.
		/// </summary>
		private Hashtable m_oServerHash = new Hashtable();
		private Hashtable m_oTrunkHash = new Hashtable();
		private Hashtable m_oTerminalHash = new Hashtable();
		private Hashtable m_oCmHash = new Hashtable();

		/// <summary>
		/// 생성자.
		/// </summary>
		/// <param name="sOrgDn"></param>
		public SummaryItem(string sOrgDn):base(new string[7])
		{
			m_sOrgDn = sOrgDn;
		}

		/// <summary>
		/// 조직 DN
		/// </summary>
		public string OrgDn
		{
			get { return m_sOrgDn; }
		}

		/// <summary>
		/// CallManager 정보
		/// </summary>
		public Hashtable CMs
		{
			get { return m_oCmHash; }
		}

		/// <summary>
		/// Server 정보
		/// </summary>
		public Hashtable Servers
		{
			get { return m_oServerHash; }
		}

		/// <summary>
		/// Trunk 정보
		/// </summary>
		public Hashtable Trunks
		{
			get { return m_oTrunkHash; }
		}

		/// <summary>
		/// 단말 정보
		/// </summary>
		public Hashtable Terminals
		{
			get { return m_oTerminalHash; }
		}

		/// <summary>
		/// CallManager Device Item 추가.
		/// </summary>
		/// <param name="oItem"></param>
		public void addCallManager(DeviceItem oItem)
		{
			// The first item with a given address wins; a later item with the same address, the
			// empty address included, is silently dropped.
			if (!m_oCmHash.ContainsKey(oItem.IpAddr))
			{
				m_oCmHash.Add(oItem.IpAddr, oItem);
			}
		}

		/// <summary>
		/// Server Device Item 추가.
		/// </summary>
		/// <param name="oItem"></param>
		public void addServer(DeviceItem oItem)
		{
			if (!m_oServerHash.ContainsKey(oItem.IpAddr))
			{
				m_oServerHash.Add(oItem.IpAddr, oItem);
			}
		}

		/// <summary>
		/// Trunk Device Item 추가.
		/// </summary>
		/// <param name="oItem"></param>
		public void addTrunk(DeviceItem oItem)
		{
			if (!m_oTrunkHash.ContainsKey(oItem.IpAddr))
			{
				m_oTrunkHash.Add(oItem.IpAddr, oItem);
			}
		}

		/// <summary>
		/// Terminal Device Item 추가.
		/// </summary>
		/// <param name="oItem"></param>
		public void addTerminal(DeviceItem oItem)
		{
			// A terminal without an address is keyed by its Id instead, so it still counts in
			// totals but is never pinged, because requestPing skips empty addresses.
			if (oItem.IpAddr.CompareTo("")==0)
			{
				if (!m_oTerminalHash.ContainsKey(oItem.Id))
				{
					m_oTerminalHash.Add(oItem.Id, oItem);
				}
			}
			else
			{
				if (!m_oTerminalHash.ContainsKey(oItem.IpAddr))
				{
					m_oTerminalHash.Add(oItem.IpAddr, oItem);
				}
			}			
		}

		/// <summary>
		/// 하위 조직 수
		/// </summary>
		public string SubOrgCount
		{
			set
			{
				this.Cells[1].Text = value;
			}
			get
			{
				return this.Cells[1].Text;
			}
		}

		/// <summary>
		/// 전체 Flag Clear.
		/// </summary>
		public void clearIcmpFlag(DeviceCategory oCategory)
		{
			IDictionaryEnumerator en;
			DeviceItem oItem;
			// dcServers clears the three server-side tables together; dcCm, dcServer and dcTrunk
			// each clear one table; only dcTerminal clears terminals.
			if (oCategory == DeviceCategory.dcServers ||
				oCategory == DeviceCategory.dcCm)
			{
				en = this.m_oCmHash.GetEnumerator();
				while (en.MoveNext())
				{
					oItem = en.Value as DeviceItem;
					if (oItem != null)
					{
						oItem.IsIcmpReceived = false;
					}
				}
			}
				
			if (oCategory == DeviceCategory.dcServers ||
				oCategory == DeviceCategory.dcServer)
			{
				en = this.m_oServerHash.GetEnumerator();
				while (en.MoveNext())
				{
					oItem = en.Value as DeviceItem;
					if (oItem != null)
					{
						oItem.IsIcmpReceived = false;
					}
				}
			}

			if (oCategory == DeviceCategory.dcServers ||
				oCategory == DeviceCategory.dcTrunk)
			{
				en = this.m_oTrunkHash.GetEnumerator();
				while (en.MoveNext())
				{
					oItem = en.Value as DeviceItem;
					if (oItem != null)
					{
						oItem.IsIcmpReceived = false;
					}
				}
			}

			if (oCategory == DeviceCategory.dcTerminal)
			{
				en = this.m_oTerminalHash.GetEnumerator();
				while (en.MoveNext())
				{
					oItem = en.Value as DeviceItem;
					if (oItem != null)
					{
						oItem.IsIcmpReceived = false;
					}
				}
			}
		}

		/// <summary>
		/// 장비 요청 응답 숫자 확인.
		/// </summary>
		/// <param name="oDevHash"></param>
		/// <returns></returns>
		public int getDevRspCount(Hashtable oDevHash)
		{
			// Counts the items whose flag is set and repaints each item's up/down cell along the
			// way, so update also refreshes every DeviceItem's status.
			int nCount = 0;
			IDictionaryEnumerator en = oDevHash.GetEnumerator();
			while(en.MoveNext())
			{
				DeviceItem oItem = en.Value as DeviceItem;
				if (oItem != null)
				{
					if (oItem.IsIcmpReceived)
					{
						nCount++;
					}	
				}
				oItem.updateKeepAlive();
			}
			return nCount;
		}

		/// <summary>
		/// 표시된 내용 업데이트.
		/// </summary>
		public void update()
		{
			int nServerResCount = getDevRspCount(this.m_oServerHash);
			int nTrunkResCount = getDevRspCount(this.m_oTrunkHash);
			int nTerminalResCount = getDevRspCount(this.m_oTerminalHash);
			int nCmResCount = getDevRspCount(this.m_oCmHash);

			// Each cell reads down/up/total; for example, 4 call managers with 3 replies gives
			// '1/3/4'.
			this.Cells[2].Text = (this.m_oCmHash.Count-nCmResCount).ToString() + "/" + nCmResCount.ToString() + "/" + this.m_oCmHash.Count.ToString();
			this.Cells[3].Text = (this.m_oServerHash.Count-nServerResCount).ToString() + "/" + nServerResCount.ToString() + "/" + this.m_oServerHash.Count.ToString();
			this.Cells[4].Text = (this.m_oTrunkHash.Count-nTrunkResCount).ToString() + "/" + nTrunkResCount.ToString() + "/" + this.m_oTrunkHash.Count.ToString();
			this.Cells[5].Text = (this.m_oTerminalHash.Count-nTerminalResCount).ToString() + "/" + nTerminalResCount.ToString() + "/" + this.m_oTerminalHash.Count.ToString();

			// Cell 6 sums all four tables; call managers at 1/3/4 and servers at 0/2/2 with
			// nothing else show '1/5/6'.
			int nResCount = nCmResCount + nServerResCount + nTrunkResCount + nTerminalResCount;
			int nTotalCount = this.m_oCmHash.Count + this.m_oServerHash.Count + this.m_oTrunkHash.Count + this.m_oTerminalHash.Count;
			this.Cells[6].Text = (nTotalCount-nResCount).ToString() + "/" + nResCount.ToString() + "/" + nTotalCount.ToString();

			this.Cells[2].ForeColor = getCellColor(nCmResCount, this.m_oCmHash.Count);
			this.Cells[3].ForeColor = getCellColor(nServerResCount, this.m_oServerHash.Count);
			this.Cells[4].ForeColor = getCellColor(nTrunkResCount, this.m_oTrunkHash.Count);
			this.Cells[5].ForeColor = getCellColor(nTerminalResCount, this.m_oTerminalHash.Count);
			this.Cells[6].ForeColor = getCellColor(nResCount, nTotalCount);
		}

		/// <summary>
		/// Cell의 색상 반환.
		/// </summary>
		/// <param name="nResCount"></param>
		/// <param name="nCount"></param>
		/// <returns></returns>
		public static System.Drawing.Color getCellColor(int nResCount, int nCount)
		{
			// Silver for an empty table, blue when every device answered, red otherwise; so 0 of 0
			// is silver, 2 of 2 is blue and 1 of 2 is red.
			if (nResCount==0 && nCount==0)
				return System.Drawing.Color.Silver;
			else if (nResCount==nCount)
				return System.Drawing.Color.Blue;
			else
				return System.Drawing.Color.Red;
		}

		/// <summary>
		/// 총 장비 수 반환
		/// </summary>
		/// <returns></returns>
		public int getTotalCount()
		{
			// Gives the same total as update's nTotalCount, including terminals that have no
			// address.
			return this.m_oCmHash.Count + this.m_oServerHash.Count + this.m_oTerminalHash.Count + this.m_oTrunkHash.Count;
		}
	}
}
