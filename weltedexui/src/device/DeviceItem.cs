using XPTable.Models;

namespace weltedex.ui.device
{
	/// <summary>
	/// 장비정보 표시를 위한 RowItem.
	/// </summary>
	public class DeviceItem:Row
	{

		private string m_sId = "";
		private string m_sDn = "";
		/// <summary>
		/// Starts false, so a device shows down until a reply is recorded.
		/// </summary>
		private bool m_bIcmpReceived = false;
		private int m_nModelType = 0;

		/// <summary>
		/// 생성자.
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="sId"></param>
		public DeviceItem(string sDn, string sId):base(new string[8])
		{
			m_sId = sId;
			m_sDn = sDn;
		}

		/// <summary>
		/// 단말 ID
		/// </summary>
		public string Id
		{
			get { return m_sId; }
		}

		/// <summary>
		/// 디바이스 DN
		/// </summary>
		public string Dn
		{
			get { return m_sDn; }
		}


		/// <summary>
		/// 리스트 번호
		/// </summary>
		public int No
		{
			set { this.Cells[0].Text = value.ToString(); }
		}

		/// <summary>
		/// 장비명
		/// </summary>
		public string Name
		{
			set { this.Cells[1].Text = value; }
		}

		/// <summary>
		/// 모델명
		/// </summary>
		public string Model
		{
			set { this.Cells[2].Text = value; }
		}

		/// <summary>
		/// 장비상태
		/// </summary>
		public string Status
		{
			// The value must be an integer string; int.Parse throws FormatException on anything
			// else, including an empty string.
			set { this.Cells[3].Text = comm.Common.GetTerminalStateString(int.Parse(value)); }
		}

		/// <summary>
		/// IP주소
		/// </summary>
		public string IpAddr
		{
			// The IP address lives only in the table cell, so the summary tables and ping replies
			// depend on this cell text matching the address the reply comes from.
			get { return this.Cells[4].Text; }
			set { this.Cells[4].Text = value; }
		}

		/// <summary>
		/// 조직명
		/// </summary>
		public string Org
		{
			set { this.Cells[6].Text = value; }
		}

		/// <summary>
		/// 장비 설명
		/// </summary>
		public string Description
		{
			set { this.Cells[7].Text = value; }
		}

		/// <summary>
		/// 모델타입 설정 및 Get.
		/// </summary>
		public int ModelType
		{
			get { return this.m_nModelType; }
			set { this.m_nModelType = value; }
		}

		/// <summary>
		/// ICMP 응답여부.
		/// </summary>
		public bool IsIcmpReceived
		{
			get { return m_bIcmpReceived; }
			set { m_bIcmpReceived = value; }
		}

		/// <summary>
		/// 장비상태 갱신.
		/// </summary>
		public void updateKeepAlive()
		{
			// Column 5 is the up/down cell; blue for up, red for down, the same colours as the
			// summary cells.
			if (m_bIcmpReceived)
			{
				this.Cells[5].Text = "up";
				this.Cells[5].ForeColor = System.Drawing.Color.Blue;
			}
			else
			{
				this.Cells[5].Text = "down";
				this.Cells[5].ForeColor = System.Drawing.Color.Red;
			}
		}
	}
}
