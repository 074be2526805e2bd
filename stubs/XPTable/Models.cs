// Stand-in for XPTable's models (cells, rows, columns, their collections and styles), written from the callers in this repo.
using System;
using System.Collections;
using System.Drawing;
using XPTable.Editors;

namespace XPTable.Models
{
	// Vertical/Horizontal, Dotted/Both and SolidColor are the names some designer files use for the same looks.
	public enum GridLines { None = 0, Columns = 1, Rows = 2, Both = 3, Vertical = Columns, Horizontal = Rows }
	public enum GridLineStyle { Solid, Dot, Dash, DashDot, Dotted = Dot, Both = Solid }
	public enum SelectionStyle { ListView, Grid, SolidColor = ListView }
	public enum ColumnAlignment { Left, Center, Right }

	public struct CellPadding
	{
		public int Left, Top, Right, Bottom;

		public CellPadding(int nLeft, int nTop, int nRight, int nBottom)
		{
			Left = nLeft; Top = nTop; Right = nRight; Bottom = nBottom;
		}
	}

	public class CellStyle
	{
		public Color BackColor { get; set; } = Color.Empty;
		public Color ForeColor { get; set; } = Color.Empty;
		public Font Font { get; set; }
		public CellPadding Padding { get; set; }
		public bool WordWrap { get; set; }
	}

	/// <summary>Designers set one; no code binds a data source.</summary>
	public class DataSourceColumnBinder
	{
	}

	public class Cell
	{
		private string m_sText = "";
		private Image m_oImage = null;
		private bool m_bChecked = false;
		private Color m_oBackColor = Color.Empty;
		private Color m_oForeColor = Color.Empty;
		internal Row m_oRow = null;

		public Cell()
		{
			Editable = true;
		}

		/// <summary>
		/// Data gets a value only here and through the number editor, because its setter is
		/// internal in this stub, whereas XPTable's Cell.Data can be set by any caller.
		/// </summary>
		public Cell(object oData) : this()
		{
			Data = oData;
			m_sText = oData == null ? "" : oData.ToString();
		}

		public Cell(string sText) : this()
		{
			m_sText = sText;
		}

		public Cell(string sText, CellStyle oStyle) : this(sText)
		{
			CellStyle = oStyle;
		}

		public Cell(string sText, Image oImage) : this(sText)
		{
			m_oImage = oImage;
		}

		public Cell(string sText, Image oImage, CellStyle oStyle) : this(sText, oImage)
		{
			CellStyle = oStyle;
		}

		public string Text
		{
			get { return m_sText; }
			set { m_sText = value; Changed(); }
		}

		/// <summary>The value of a number cell (set by Cell(object) and by the number editor).</summary>
		public object Data { get; internal set; }

		public Image Image
		{
			get { return m_oImage; }
			set { m_oImage = value; Changed(); }
		}

		public Color BackColor
		{
			get { return m_oBackColor; }
			set { m_oBackColor = value; Changed(); }
		}

		public Color ForeColor
		{
			get { return m_oForeColor; }
			set { m_oForeColor = value; Changed(); }
		}

		/// <summary>A change made by the user or by code reaches the table's CellCheckChanged.</summary>
		public bool Checked
		{
			get { return m_bChecked; }
			set
			{
				if(m_bChecked == value)
					return;
				m_bChecked = value;
				Changed();
				Table oTable = GetTable();
				if(oTable != null)
					oTable.RaiseCellCheckChanged(this);
			}
		}

		public CellStyle CellStyle { get; set; }
		public bool Editable { get; set; }
		public bool WordWrap { get; set; }

		public int Index
		{
			get { return m_oRow == null ? -1 : m_oRow.Cells.IndexOf(this); }
		}

		public Row Row
		{
			get { return m_oRow; }
		}

		internal Table GetTable()
		{
			return m_oRow == null ? null : m_oRow.GetTable();
		}

		private void Changed()
		{
			Table oTable = GetTable();
			if(oTable != null)
				oTable.Redraw();
		}
	}

	public class Row
	{
		private CellCollection m_oCells;
		internal TableModel m_oModel = null;
		// Column indexes of this row's selected cells.
		internal ArrayList m_oSelected = new ArrayList();

		public Row()
		{
			m_oCells = new CellCollection(this);
			Editable = true;
		}

		public Row(string[] oTexts) : this()
		{
			for(int i = 0; i < oTexts.Length; i++)
				m_oCells.Add(new Cell(oTexts[i]));
		}

		public Row(Cell[] oCells) : this()
		{
			m_oCells.AddRange(oCells);
		}

		public CellCollection Cells
		{
			get { return m_oCells; }
		}

		public object Tag { get; set; }
		public bool Editable { get; set; }
		public int Height { get; set; }
		public int ChildIndex { get; set; }
		public bool ExpandSubRows { get; set; }

		public int Index
		{
			get { return m_oModel == null ? -1 : m_oModel.Rows.IndexOf(this); }
		}

		public Cell[] SelectedItems
		{
			get
			{
				ArrayList oList = new ArrayList();
				for(int i = 0; i < m_oCells.Count; i++)
					if(m_oSelected.Contains(i))
						oList.Add(m_oCells[i]);
				return (Cell[])oList.ToArray(typeof(Cell));
			}
		}

		internal Table GetTable()
		{
			return m_oModel == null ? null : m_oModel.Table;
		}
	}

	public abstract class Column
	{
		private string m_sText = "";
		private int m_nWidth = 75;
		private bool m_bVisible = true;
		internal ColumnModel m_oModel = null;

		protected Column()
		{
			Editable = true;
			Sortable = true;
		}

		protected Column(string sText, int nWidth) : this()
		{
			m_sText = sText;
			m_nWidth = nWidth;
		}

		public string Text
		{
			get { return m_sText; }
			set { m_sText = value; Changed(); }
		}

		public int Width
		{
			get { return m_nWidth; }
			set { m_nWidth = value; Changed(); }
		}

		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; Changed(); }
		}

		public ColumnAlignment Alignment { get; set; }
		public int ContentWidth { get; set; }
		public bool Editable { get; set; }
		public bool ImageOnRight { get; set; }
		/// <summary>A header click sorts the rows by this column.</summary>
		public bool Sortable { get; set; }
		/// <summary>The editor of the column's cells; null takes the column kind's own.</summary>
		public ICellEditor Editor { get; set; }

		private ICellEditor m_oOwnEditor = null;

		internal ICellEditor GetEditor()
		{
			if(Editor != null)
				return Editor;
			if(m_oOwnEditor == null)
				m_oOwnEditor = CreateEditor();
			return m_oOwnEditor;
		}

		internal virtual ICellEditor CreateEditor()
		{
			return null;
		}

		private void Changed()
		{
			if(m_oModel != null && m_oModel.m_oTable != null)
				m_oModel.m_oTable.Redraw();
		}
	}

	public class TextColumn : Column
	{
		public TextColumn() {}
		public TextColumn(string sText, int nWidth) : base(sText, nWidth) {}

		internal override ICellEditor CreateEditor()
		{
			return new TextCellEditor();
		}
	}

	public class ImageColumn : Column
	{
	}

	public class CheckBoxColumn : Column
	{
		public CheckBoxColumn() {}
		public CheckBoxColumn(string sText, int nWidth) : base(sText, nWidth) {}
	}

	public class ButtonColumn : Column
	{
	}

	public class ComboBoxColumn : Column
	{
		internal override ICellEditor CreateEditor()
		{
			return new ComboBoxCellEditor();
		}
	}

	public class NumberColumn : Column
	{
		public NumberColumn()
		{
			Maximum = 100;
		}

		public decimal Minimum { get; set; }
		public decimal Maximum { get; set; }
		public string Format { get; set; }
		public bool ShowUpDownButtons { get; set; }

		internal override ICellEditor CreateEditor()
		{
			return new NumberCellEditor();
		}
	}

	public class ColumnModel
	{
		private ColumnCollection m_oColumns;
		private int m_nHeaderHeight = 20;
		internal Table m_oTable = null;

		public ColumnModel()
		{
			m_oColumns = new ColumnCollection(this);
		}

		public ColumnCollection Columns
		{
			get { return m_oColumns; }
		}

		public int HeaderHeight
		{
			get { return m_nHeaderHeight; }
			set { m_nHeaderHeight = value; if(m_oTable != null) m_oTable.Redraw(); }
		}
	}

	public class TableModel
	{
		private RowCollection m_oRows;
		private Selection m_oSelections;
		private int m_nRowHeight = 15;
		internal Table m_oTable = null;

		public TableModel()
		{
			m_oRows = new RowCollection(this);
			m_oSelections = new Selection(this);
		}

		public RowCollection Rows
		{
			get { return m_oRows; }
		}

		public Selection Selections
		{
			get { return m_oSelections; }
		}

		/// <summary>The table that shows this model.</summary>
		public Table Table
		{
			get { return m_oTable; }
		}

		public int RowHeight
		{
			get { return m_nRowHeight; }
			set { m_nRowHeight = value; if(m_oTable != null) m_oTable.Redraw(); }
		}

		public class Selection
		{
			private TableModel m_oModel;

			internal Selection(TableModel oModel)
			{
				m_oModel = oModel;
			}

			/// <summary>Selects one cell (its row where the table selects full rows), as a click does.</summary>
			public void SelectCell(int nRow, int nColumn)
			{
				if(m_oModel.m_oTable != null)
					m_oModel.m_oTable.SelectCell(nRow, nColumn, System.Windows.Forms.Keys.None);
				else
				{
					for(int i = 0; i < m_oModel.Rows.Count; i++)
						m_oModel.Rows[i].m_oSelected.Clear();
					m_oModel.Rows[nRow].m_oSelected.Add(nColumn);
				}
			}
		}
	}

	public class RowCollection : CollectionBase
	{
		private TableModel m_oModel;
		private bool m_bSelectionLost = false;

		internal RowCollection(TableModel oModel)
		{
			m_oModel = oModel;
		}

		// null for an index outside the rows (SmartDirectoryClusterFrm asks with RowIndexAt's -1)
		public Row this[int nIndex]
		{
			get { return nIndex < 0 || nIndex >= List.Count ? null : (Row)List[nIndex]; }
		}

		public int Add(Row oRow)
		{
			return List.Add(oRow);
		}

		public void AddRange(Row[] oRows)
		{
			for(int i = 0; i < oRows.Length; i++)
				List.Add(oRows[i]);
		}

		public void Insert(int nIndex, Row oRow)
		{
			List.Insert(nIndex, oRow);
		}

		public void Remove(Row oRow)
		{
			List.Remove(oRow);
		}

		internal int IndexOf(Row oRow)
		{
			return InnerList.IndexOf(oRow);
		}

		internal void Sort(IComparer oComparer)
		{
			InnerList.Sort(oComparer);
		}

		protected override void OnInsertComplete(int nIndex, object oValue)
		{
			((Row)oValue).m_oModel = m_oModel;
			if(m_oModel.m_oTable != null)
				m_oModel.m_oTable.Redraw();
		}

		protected override void OnRemoveComplete(int nIndex, object oValue)
		{
			Row oRow = (Row)oValue;
			bool bSelected = oRow.m_oSelected.Count > 0;
			oRow.m_oSelected.Clear();
			oRow.m_oModel = null;
			if(m_oModel.m_oTable != null)
				m_oModel.m_oTable.RowsRemoved(bSelected);
		}

		protected override void OnClear()
		{
			m_bSelectionLost = false;
			for(int i = 0; i < InnerList.Count; i++)
			{
				Row oRow = (Row)InnerList[i];
				m_bSelectionLost |= oRow.m_oSelected.Count > 0;
				oRow.m_oSelected.Clear();
				oRow.m_oModel = null;
			}
		}

		protected override void OnClearComplete()
		{
			if(m_oModel.m_oTable != null)
				m_oModel.m_oTable.RowsRemoved(m_bSelectionLost);
		}
	}

	public class CellCollection : CollectionBase
	{
		private Row m_oRow;

		internal CellCollection(Row oRow)
		{
			m_oRow = oRow;
		}

		public Cell this[int nIndex]
		{
			get { return (Cell)List[nIndex]; }
		}

		public int Add(Cell oCell)
		{
			return List.Add(oCell);
		}

		public void AddRange(Cell[] oCells)
		{
			for(int i = 0; i < oCells.Length; i++)
				List.Add(oCells[i]);
		}

		internal int IndexOf(Cell oCell)
		{
			return InnerList.IndexOf(oCell);
		}

		protected override void OnInsertComplete(int nIndex, object oValue)
		{
			((Cell)oValue).m_oRow = m_oRow;
			Table oTable = m_oRow.GetTable();
			if(oTable != null)
				oTable.Redraw();
		}
	}

	public class ColumnCollection : CollectionBase
	{
		private ColumnModel m_oModel;

		internal ColumnCollection(ColumnModel oModel)
		{
			m_oModel = oModel;
		}

		public Column this[int nIndex]
		{
			get { return (Column)List[nIndex]; }
		}

		public int Add(Column oColumn)
		{
			return List.Add(oColumn);
		}

		public void AddRange(Column[] oColumns)
		{
			for(int i = 0; i < oColumns.Length; i++)
				List.Add(oColumns[i]);
		}

		protected override void OnInsertComplete(int nIndex, object oValue)
		{
			((Column)oValue).m_oModel = m_oModel;
			Changed();
		}

		protected override void OnRemoveComplete(int nIndex, object oValue)
		{
			Changed();
		}

		protected override void OnClearComplete()
		{
			Changed();
		}

		private void Changed()
		{
			if(m_oModel.m_oTable != null)
				m_oModel.m_oTable.Redraw();
		}
	}
}
