// Stand-in for the SourceGrid2 grid control: a grid of text cells with row selection and cell behaviours, written from its callers in this repo.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid2.BehaviorModels;
using SourceGrid2.Cells.Real;

namespace SourceGrid2
{
	public enum GridSelectionMode { Row }
	public enum ContextMenuStyle { None }
	public enum GridSpecialKeys { Default }

	public class Position
	{
		private int m_nRow, m_nColumn;
		public Position(int nRow, int nColumn) { m_nRow = nRow; m_nColumn = nColumn; }
		public int Row { get { return m_nRow; } }
		public int Column { get { return m_nColumn; } }
	}

	public class PositionEventArgs : EventArgs
	{
		private Position m_oPosition;
		public PositionEventArgs(Position oPosition) { m_oPosition = oPosition; }
		public Position Position { get { return m_oPosition; } }
	}

	public class PositionMouseEventArgs : PositionEventArgs { public PositionMouseEventArgs(Position oPosition) : base(oPosition) { } }
	public class PositionKeyEventArgs : PositionEventArgs { public PositionKeyEventArgs(Position oPosition) : base(oPosition) { } }
	public class PositionKeyPressEventArgs : PositionEventArgs { public PositionKeyPressEventArgs(Position oPosition) : base(oPosition) { } }
	public class PositionCancelEventArgs : PositionEventArgs { public PositionCancelEventArgs(Position oPosition) : base(oPosition) { } }
	public class PositionContextMenuEventArgs : PositionEventArgs { public PositionContextMenuEventArgs(Position oPosition) : base(oPosition) { } }

	public class ColumnInfo
	{
		private Grid m_oGrid;
		private int m_nWidth = 80;
		internal ColumnInfo(Grid oGrid) { m_oGrid = oGrid; }
		public int Width { get { return m_nWidth; } set { m_nWidth = value; m_oGrid.LayoutGrid(); } }
	}

	public class ColumnInfoCollection
	{
		internal List<ColumnInfo> m_oList = new List<ColumnInfo>();
		public ColumnInfo this[int nIndex] { get { return m_oList[nIndex]; } }
		public int Count { get { return m_oList.Count; } }
	}

	public class RowInfo
	{
		private Grid m_oGrid;
		internal Cell[] m_oCells;
		internal int m_nHeight;
		internal RowInfo(Grid oGrid, int nColumns) { m_oGrid = oGrid; m_oCells = new Cell[nColumns]; m_nHeight = oGrid.Font.Height + 6; }
		public int Index { get { return m_oGrid.Rows.m_oList.IndexOf(this); } }

		/// <summary>Makes this row the only selected one and scrolls it into view.</summary>
		public void Focus()
		{
			// Unlike the SourceGrid2 grid, no keyboard handling is done: arrow keys neither move
			// the focused row nor change the selection. Rows change selection only by this call or
			// by a mouse down.
			m_oGrid.Selection.m_oRows.Clear();
			m_oGrid.Selection.m_oRows.Add(this);
			m_oGrid.Focus();
			m_oGrid.ShowRow(Index);
			m_oGrid.Invalidate();
		}
	}

	public class RowInfoCollection
	{
		private Grid m_oGrid;
		internal List<RowInfo> m_oList = new List<RowInfo>();
		internal RowInfoCollection(Grid oGrid) { m_oGrid = oGrid; }
		public int Count { get { return m_oList.Count; } }
		public RowInfo this[int nIndex] { get { return m_oList[nIndex]; } }

		public void Insert(int nIndex)
		{
			m_oList.Insert(nIndex, new RowInfo(m_oGrid, m_oGrid.ColumnsCount));
			m_oGrid.LayoutGrid();
		}

		public void Remove(int nIndex)
		{
			RemoveRange(nIndex, 1);
		}

		public void RemoveRange(int nStart, int nCount)
		{
			for (int i = nStart; i < nStart + nCount; i++)
			{
				m_oGrid.Selection.m_oRows.Remove(m_oList[i]);
			}
			m_oList.RemoveRange(nStart, nCount);
			m_oGrid.LayoutGrid();
		}

		/// <summary>Fits every row's height to its text.</summary>
		public void AutoSize(bool bUseMinimum)
		{
			using (Graphics g = m_oGrid.CreateGraphics())
			{
				foreach (RowInfo oRow in m_oList)
				{
					int nHeight = bUseMinimum ? m_oGrid.AutoSizeMinHeight : 0;
					for (int c = 0; c < oRow.m_oCells.Length; c++)
					{
						if (oRow.m_oCells[c] == null) continue;
						SizeF oSize = g.MeasureString(oRow.m_oCells[c].DisplayText, m_oGrid.Font, m_oGrid.Columns[c].Width);
						nHeight = Math.Max(nHeight, (int)Math.Ceiling(oSize.Height) + 6);
					}
					oRow.m_nHeight = Math.Max(nHeight, m_oGrid.Font.Height + 6);
				}
			}
			m_oGrid.LayoutGrid();
		}
	}

	public class Selection
	{
		internal List<RowInfo> m_oRows = new List<RowInfo>();
		private GridSelectionMode m_eMode = GridSelectionMode.Row;
		public GridSelectionMode SelectionMode { get { return m_eMode; } set { m_eMode = value; } }

		/// <summary>The selected rows, in grid order.</summary>
		public RowInfo[] SelectedRows
		{
			get
			{
				List<RowInfo> oRows = new List<RowInfo>(m_oRows);
				oRows.Sort(delegate(RowInfo a, RowInfo b) { return a.Index.CompareTo(b.Index); });
				return oRows.ToArray();
			}
		}
	}

	/// <summary>
	/// Grid of cells. Rows below FixedRows are selected by mouse (Ctrl adds a row); a mouse down
	/// raises the control's MouseDown first and then the cell's behaviours.
	/// </summary>
	public class Grid : ScrollableControl
	{
		private RowInfoCollection m_oRows;
		private ColumnInfoCollection m_oColumns = new ColumnInfoCollection();
		private Selection m_oSelection = new Selection();
		private int m_nFixedRows = 0;
		private Position m_oLastPosition = null;

		public int AutoSizeMinHeight = 10;
		public int AutoSizeMinWidth = 10;
		/// <summary>
		/// AutoStretchColumnsToFitWidth, AutoStretchRowsToFitHeight, ContextMenuStyle, CustomSort,
		/// GridToolTipActive, SpecialKeys and AutoSizeMinWidth are stored but never read. Columns
		/// therefore keep their set widths, and no tooltips or context menus are shown.
		/// </summary>
		public bool AutoStretchColumnsToFitWidth;
		public bool AutoStretchRowsToFitHeight;
		public ContextMenuStyle ContextMenuStyle;
		public bool CustomSort;
		public bool GridToolTipActive;
		public GridSpecialKeys SpecialKeys;

		public Grid()
		{
			m_oRows = new RowInfoCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			AutoScroll = true;
			BackColor = SystemColors.Window;
		}

		public RowInfoCollection Rows { get { return m_oRows; } }
		public ColumnInfoCollection Columns { get { return m_oColumns; } }
		public Selection Selection { get { return m_oSelection; } }
		public int RowsCount { get { return m_oRows.Count; } }
		public int FixedRows { get { return m_nFixedRows; } set { m_nFixedRows = value; Invalidate(); } }

		public int ColumnsCount
		{
			get { return m_oColumns.Count; }
			set
			{
				while (m_oColumns.m_oList.Count < value) m_oColumns.m_oList.Add(new ColumnInfo(this));
				if (m_oColumns.m_oList.Count > value) m_oColumns.m_oList.RemoveRange(value, m_oColumns.m_oList.Count - value);
				foreach (RowInfo oRow in m_oRows.m_oList) Array.Resize(ref oRow.m_oCells, value);
				LayoutGrid();
			}
		}

		public Cell this[int nRow, int nColumn]
		{
			get { return m_oRows[nRow].m_oCells[nColumn]; }
			set
			{
				m_oRows[nRow].m_oCells[nColumn] = value;
				if (value != null) value.m_oGrid = this;
				Invalidate();
			}
		}

		internal void LayoutGrid()
		{
			int nWidth = 0, nHeight = 0;
			foreach (ColumnInfo oCol in m_oColumns.m_oList) nWidth += oCol.Width;
			foreach (RowInfo oRow in m_oRows.m_oList) nHeight += oRow.m_nHeight;
			AutoScrollMinSize = new Size(nWidth, nHeight);
			Invalidate();
		}

		internal void ShowRow(int nRow)
		{
			int nTop = 0;
			for (int i = 0; i < nRow; i++) nTop += m_oRows[i].m_nHeight;
			if (nTop < -AutoScrollPosition.Y || nTop > -AutoScrollPosition.Y + ClientSize.Height)
			{
				AutoScrollPosition = new Point(-AutoScrollPosition.X, nTop);
			}
		}

		/// <summary>The cell position at a client point, or null.</summary>
		internal Position PositionAtPoint(Point oPoint)
		{
			int nRow = -1, nCol = -1, y = AutoScrollPosition.Y, x = AutoScrollPosition.X;
			for (int i = 0; i < m_oRows.Count; i++)
			{
				if (oPoint.Y >= y && oPoint.Y < y + m_oRows[i].m_nHeight) { nRow = i; break; }
				y += m_oRows[i].m_nHeight;
			}
			for (int i = 0; i < m_oColumns.Count; i++)
			{
				if (oPoint.X >= x && oPoint.X < x + m_oColumns[i].Width) { nCol = i; break; }
				x += m_oColumns[i].Width;
			}
			if (nRow < 0 || nCol < 0) return null;
			return new Position(nRow, nCol);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			m_oLastPosition = PositionAtPoint(e.Location);
			if (m_oLastPosition == null) return;
			RowInfo oRow = m_oRows[m_oLastPosition.Row];
			if (m_oLastPosition.Row >= m_nFixedRows)
			{
				if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
				{
					if (!m_oSelection.m_oRows.Remove(oRow)) m_oSelection.m_oRows.Add(oRow);
				}
				else if (e.Button == MouseButtons.Left || !m_oSelection.m_oRows.Contains(oRow))
				{
					m_oSelection.m_oRows.Clear();
					m_oSelection.m_oRows.Add(oRow);
				}
				Invalidate();
			}
			Cell oCell = oRow.m_oCells[m_oLastPosition.Column];
			if (oCell != null)
			{
				foreach (IBehaviorModel oBehavior in oCell.Behaviors.ToArray())
				{
					// Only OnMouseDown and OnDoubleClick are ever raised to cell behaviours. The
					// other IBehaviorModel callbacks (click, keys, focus, edit, value changed,
					// mouse enter and leave) are never called in this stub, whereas SourceGrid2
					// dispatches all of them.
					oBehavior.OnMouseDown(new PositionMouseEventArgs(m_oLastPosition));
				}
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (m_oLastPosition == null || m_oLastPosition.Row >= m_oRows.Count) return;
			Cell oCell = m_oRows[m_oLastPosition.Row].m_oCells[m_oLastPosition.Column];
			if (oCell != null)
			{
				foreach (IBehaviorModel oBehavior in oCell.Behaviors.ToArray())
				{
					oBehavior.OnDoubleClick(new PositionEventArgs(m_oLastPosition));
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			int y = AutoScrollPosition.Y;
			StringFormat oFormat = new StringFormat(StringFormatFlags.LineLimit);
			oFormat.Trimming = StringTrimming.EllipsisCharacter;
			for (int r = 0; r < m_oRows.Count; r++)
			{
				RowInfo oRow = m_oRows[r];
				if (y + oRow.m_nHeight >= 0 && y <= ClientSize.Height)
				{
					bool bSelected = m_oSelection.m_oRows.Contains(oRow);
					int x = AutoScrollPosition.X;
					for (int c = 0; c < m_oColumns.Count; c++)
					{
						Rectangle oRect = new Rectangle(x, y, m_oColumns[c].Width, oRow.m_nHeight);
						Cell oCell = oRow.m_oCells[c];
						bool bHeader = r < m_nFixedRows || oCell is SourceGrid2.Cells.Real.ColumnHeader;
						Color oBack = bHeader ? SystemColors.Control : (bSelected ? SystemColors.Highlight : BackColor);
						using (Brush oBrush = new SolidBrush(oBack)) g.FillRectangle(oBrush, oRect);
						g.DrawRectangle(SystemPens.ControlDark, oRect.X, oRect.Y, oRect.Width - 1, oRect.Height - 1);
						if (oCell != null)
						{
							Color oFore = bSelected && !bHeader ? SystemColors.HighlightText : ForeColor;
							using (Brush oBrush = new SolidBrush(oFore))
							{
								g.DrawString(oCell.DisplayText, Font, oBrush, new RectangleF(oRect.X + 2, oRect.Y + 3, oRect.Width - 4, oRect.Height - 4), oFormat);
							}
						}
						x += m_oColumns[c].Width;
					}
				}
				y += oRow.m_nHeight;
			}
		}
	}
}

namespace SourceGrid2.BehaviorModels
{
	public interface IBehaviorModel
	{
		void OnClick(PositionEventArgs e);
		void OnMouseDown(PositionMouseEventArgs e);
		void OnMouseUp(PositionMouseEventArgs e);
		void OnKeyDown(PositionKeyEventArgs e);
		void OnKeyUp(PositionKeyEventArgs e);
		void OnMouseEnter(PositionEventArgs e);
		void OnMouseMove(PositionMouseEventArgs e);
		void OnContextMenuPopUp(PositionContextMenuEventArgs e);
		void OnValueChanged(PositionEventArgs e);
		void OnMouseLeave(PositionEventArgs e);
		void OnDoubleClick(PositionEventArgs e);
		void OnKeyPress(PositionKeyPressEventArgs e);
		void OnFocusEntering(PositionCancelEventArgs e);
		void OnFocusEntered(PositionEventArgs e);
		void OnFocusLeaving(PositionCancelEventArgs e);
		void OnFocusLeft(PositionEventArgs e);
		void OnEditStarting(PositionCancelEventArgs e);
		void OnEditEnded(PositionCancelEventArgs e);
		bool CanReceiveFocus { get; }
	}

	public class BehaviorModelCollection : List<IBehaviorModel>
	{
	}
}

namespace SourceGrid2.DataModels
{
	public class DataModelBase
	{
		public bool EnableEdit = true;
	}

	/// <summary>Editor of a cell's value as text; with EnableEdit off the cell is read-only.</summary>
	public class EditorTextBox : DataModelBase
	{
		/// <summary>
		/// oValueType is ignored, and no editor is ever opened, so cells cannot be edited even with
		/// EnableEdit true. SourceGrid2's EditorTextBox lets the user type a new value into a text
		/// box.
		/// </summary>
		public EditorTextBox(Type oValueType) { }
	}
}

namespace SourceGrid2.Cells.Real
{
	public class Cell
	{
		internal Grid m_oGrid;
		private object m_oValue;
		private SourceGrid2.DataModels.DataModelBase m_oDataModel;
		private BehaviorModelCollection m_oBehaviors = new BehaviorModelCollection();

		public Cell(object oValue) { m_oValue = oValue; }

		public object Value
		{
			get { return m_oValue; }
			set { m_oValue = value; if (m_oGrid != null) m_oGrid.Invalidate(); }
		}

		public SourceGrid2.DataModels.DataModelBase DataModel { get { return m_oDataModel; } set { m_oDataModel = value; } }
		public BehaviorModelCollection Behaviors { get { return m_oBehaviors; } }
		internal string DisplayText { get { return m_oValue == null ? "" : m_oValue.ToString(); } }
	}

	public class ColumnHeader : Cell
	{
		public ColumnHeader(object oValue) : base(oValue) { }
	}
}
