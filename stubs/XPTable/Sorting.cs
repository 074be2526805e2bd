// Stand-in for XPTable's row sorting (used by a header click), written from the callers in this repo.
using System;
using System.Collections;
using XPTable.Models;

namespace XPTable.Sorting
{
	/// <summary>Orders rows by one column's cells (check state, number or text); equal cells keep their order.</summary>
	public class RowComparer : IComparer
	{
		private int m_nColumn;
		private bool m_bDescending;
		private Column m_oColumn;
		private Hashtable m_oOrder = new Hashtable();

		internal RowComparer(RowCollection oRows, Column oColumn, int nColumn, bool bDescending)
		{
			m_oColumn = oColumn;
			m_nColumn = nColumn;
			m_bDescending = bDescending;
			for(int i = 0; i < oRows.Count; i++)
				m_oOrder[oRows[i]] = i;
		}

		public int Compare(object x, object y)
		{
			int n = CompareCells(CellOf((Row)x), CellOf((Row)y));
			if(m_bDescending)
				n = -n;
			return n != 0 ? n : ((int)m_oOrder[x]).CompareTo((int)m_oOrder[y]);
		}

		private Cell CellOf(Row oRow)
		{
			return m_nColumn < oRow.Cells.Count ? oRow.Cells[m_nColumn] : null;
		}

		private int CompareCells(Cell a, Cell b)
		{
			if(a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			if(m_oColumn is CheckBoxColumn)
				return a.Checked.CompareTo(b.Checked);
			decimal nA, nB;
			if(m_oColumn is NumberColumn && decimal.TryParse(a.Text, out nA) && decimal.TryParse(b.Text, out nB))
				return nA.CompareTo(nB);
			return string.Compare(a.Text, b.Text, StringComparison.CurrentCulture);
		}
	}
}
