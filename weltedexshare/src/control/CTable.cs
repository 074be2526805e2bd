using System;
using System.Collections;
using System.Text;
using XPTable.Models;

namespace weltedex.share.control
{
	/// <summary>
	/// XPTable의 Table에 CListView와 같은 변경 관리를 더한다: addedItems() 시점의 Row들과
	/// 비교하여 NewItems, isChanged()를 알려준다.
	/// </summary>
	public class CTable : XPTable.Models.Table, IDataModel
	{
		// Rows: addedItems() 시점의 Row들
		private ArrayList m_oRowList = new ArrayList();
		// Row별 addedItems() 시점의 Cell 값들 (Text, Checked)
		private Hashtable m_oRowValueHash = new Hashtable();

		// 내가 정한 관리구조로 정리되어졌는가?
		private bool m_bManaged = false;

		public CTable()
		{
		}

		/// <summary>
		/// isChanged()는 처음 addedItems()를 호출 때를 비교하여 Row들의 추가, 삭제, 변경 유무를 검사한다.
		/// </summary>
		public bool isChanged()
		{
			if(m_bManaged == false)
				return false;

			if(this.NewItems.Count > 0)
				return true;

			// 지워진 Row가 있는가?
			for(int i = 0; i < m_oRowList.Count; i ++)
			{
				if(((IList)this.TableModel.Rows).Contains(m_oRowList[i]) == false)
					return true;
			}
			return false;
		}

		/// <summary>
		/// addedItems()는 원하는 때에 호출되는데, 호출 시점의 모든 Row들이 비교되는 기준이 된다.
		/// NewItems, isChanged() 참조.
		/// </summary>
		public void addedItems()
		{
			m_oRowList.Clear();
			m_oRowValueHash.Clear();

			for(int i = 0; i < this.RowCount; i ++)
			{
				Row oRow = this.TableModel.Rows[i];
				m_oRowList.Add(oRow);
				m_oRowValueHash[oRow] = getRowValue(oRow);
			}

			m_bManaged = true;
		}

		/// <summary>
		/// 새로 추가되거나 Cell 값(Text, Checked)이 변경된 Row들을 넘겨준다.
		/// </summary>
		public ArrayList NewItems
		{
			get
			{
				ArrayList array = new ArrayList();

				if(m_bManaged == false)
					return array;

				for(int i = 0; i < this.RowCount; i ++)
				{
					Row oRow = this.TableModel.Rows[i];
					if(m_oRowValueHash.ContainsKey(oRow) == false ||
						((string)m_oRowValueHash[oRow]).CompareTo(getRowValue(oRow)) != 0)
					{
						array.Add(oRow);
					}
				}
				return array;
			}
		}

		public void resetChanged()
		{
			addedItems();
		}

		private string getRowValue(Row oRow)
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < oRow.Cells.Count; i ++)
			{
				sb.Append(oRow.Cells[i].Text).Append('\u0001').Append(oRow.Cells[i].Checked).Append('\u0002');
			}
			return sb.ToString();
		}
	}
}
