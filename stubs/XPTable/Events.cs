// Stand-in for XPTable's event arguments and handlers, written from the callers in this repo.
using System;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Events
{
	public class CellEventArgsBase : EventArgs
	{
		private Cell m_oCell;
		private int m_nColumn;
		private int m_nRow;

		internal CellEventArgsBase(Cell oCell, int nColumn, int nRow)
		{
			m_oCell = oCell;
			m_nColumn = nColumn;
			m_nRow = nRow;
		}

		public Cell Cell { get { return m_oCell; } }
		public int Column { get { return m_nColumn; } }
		public int Row { get { return m_nRow; } }
	}

	public class CellEventArgs : CellEventArgsBase
	{
		internal CellEventArgs(Cell oCell, int nColumn, int nRow) : base(oCell, nColumn, nRow) {}
	}

	public class CellCheckBoxEventArgs : CellEventArgsBase
	{
		internal CellCheckBoxEventArgs(Cell oCell, int nColumn, int nRow) : base(oCell, nColumn, nRow) {}
	}

	public class CellButtonEventArgs : CellEventArgsBase
	{
		internal CellButtonEventArgs(Cell oCell, int nColumn, int nRow) : base(oCell, nColumn, nRow) {}
	}

	public class CellEditEventArgs : CellEventArgsBase
	{
		internal CellEditEventArgs(Cell oCell, int nColumn, int nRow) : base(oCell, nColumn, nRow) {}
	}

	public class CellMouseEventArgs : MouseEventArgs
	{
		private Cell m_oCell;
		private Table m_oTable;
		private int m_nRow;
		private int m_nColumn;
		private Rectangle m_oCellRect;

		internal CellMouseEventArgs(Cell oCell, Table oTable, int nRow, int nColumn, Rectangle oCellRect, MouseEventArgs e)
			: base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			m_oCell = oCell;
			m_oTable = oTable;
			m_nRow = nRow;
			m_nColumn = nColumn;
			m_oCellRect = oCellRect;
		}

		public Cell Cell { get { return m_oCell; } }
		public Table Table { get { return m_oTable; } }
		public int Row { get { return m_nRow; } }
		public int Column { get { return m_nColumn; } }
		public Rectangle CellRect { get { return m_oCellRect; } }
	}

	/// <summary>
	/// Carries only the new selection in this stub, whereas XPTable's SelectionEventArgs also gives
	/// the old selected indexes and the bounds of the old and new selections.
	/// </summary>
	public class SelectionEventArgs : EventArgs
	{
		private int[] m_oNewSelectedIndicies;

		internal SelectionEventArgs(int[] oNewSelectedIndicies)
		{
			m_oNewSelectedIndicies = oNewSelectedIndicies;
		}

		/// <summary>Indexes of the rows selected after the change (empty when none is).</summary>
		public int[] NewSelectedIndicies { get { return m_oNewSelectedIndicies; } }
	}

	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void CellCheckBoxEventHandler(object sender, CellCheckBoxEventArgs e);
	public delegate void CellButtonEventHandler(object sender, CellButtonEventArgs e);
	public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);
	public delegate void CellMouseEventHandler(object sender, CellMouseEventArgs e);
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}
