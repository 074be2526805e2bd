// Stand-in for XPTable's Table control, written from the callers in this repo: draws the header and rows of its models, selects by mouse and keys, raises the events the code subscribes to, sorts on header click and edits cells.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Renderers;
using XPTable.Sorting;

namespace XPTable.Models
{
	public class Table : Control, ISupportInitialize
	{
		private ColumnModel m_oColumnModel = null;
		private TableModel m_oTableModel = null;
		private IHeaderRenderer m_oHeaderRenderer = new FlatHeaderRenderer();
		private Font m_oHeaderFont = null;
		private ColumnHeaderStyle m_oHeaderStyle = ColumnHeaderStyle.Clickable;
		private BorderStyle m_oBorderStyle = BorderStyle.Fixed3D;
		private bool m_bScrollable = true;
		private VScrollBar m_oVScroll = new VScrollBar();
		private HScrollBar m_oHScroll = new HScrollBar();
		private int m_nUpdate = 0;
		private bool m_bInit = false;
		private int m_nFocusRow = -1, m_nFocusColumn = -1, m_nAnchorRow = -1;
		private int m_nHotRow = -1, m_nHotColumn = -1;
		private int m_nDownRow = -1, m_nDownColumn = -1;
		private Point m_oDownPoint;
		private int m_nSortColumn = -1;
		private bool m_bSortDescending = false;
		private ICellEditor m_oEditor = null;
		private int m_nEditRow = -1, m_nEditColumn = -1;

		public event SelectionEventHandler SelectionChanged;
		public event CellCheckBoxEventHandler CellCheckChanged;
		public event CellButtonEventHandler CellButtonClicked;
		public event CellEventHandler CellPropertyChanged;
		public event CellEditEventHandler BeginEditing;
		public event CellMouseEventHandler CellMouseDown;
		public event CellMouseEventHandler CellMouseEnter;
		public event CellMouseEventHandler CellDoubleClick;

		public Table()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			SelectionBackColor = SystemColors.Highlight;
			SelectionForeColor = SystemColors.HighlightText;
			UnfocusedSelectionBackColor = SystemColors.Control;
			BorderColor = UnfocusedBorderColor = SystemColors.ControlDark;
			AlternatingRowColor = Color.Empty;
			CustomEditKey = Keys.F5;
			ShowSelectionRectangle = true;
			NoItemsText = "";
			m_oVScroll.Visible = m_oHScroll.Visible = false;
			m_oVScroll.ValueChanged += new EventHandler(OnScroll);
			m_oHScroll.ValueChanged += new EventHandler(OnScroll);
			Controls.Add(m_oVScroll);
			Controls.Add(m_oHScroll);
		}

		#region properties
		public ColumnModel ColumnModel
		{
			get { return m_oColumnModel; }
			set
			{
				if(m_oColumnModel != null)
					m_oColumnModel.m_oTable = null;
				m_oColumnModel = value;
				if(value != null)
					value.m_oTable = this;
				Redraw();
			}
		}

		public TableModel TableModel
		{
			get { return m_oTableModel; }
			set
			{
				if(m_oTableModel != null)
					m_oTableModel.m_oTable = null;
				m_oTableModel = value;
				if(value != null)
					value.m_oTable = this;
				Redraw();
			}
		}

		public IHeaderRenderer HeaderRenderer
		{
			get { return m_oHeaderRenderer; }
			set { m_oHeaderRenderer = value ?? new FlatHeaderRenderer(); Invalidate(); }
		}

		public Font HeaderFont
		{
			get { return m_oHeaderFont ?? Font; }
			set { m_oHeaderFont = value; Invalidate(); }
		}

		/// <summary>None hides the header; Nonclickable keeps header clicks from sorting.</summary>
		public ColumnHeaderStyle HeaderStyle
		{
			get { return m_oHeaderStyle; }
			set { m_oHeaderStyle = value; Redraw(); }
		}

		public BorderStyle BorderStyle
		{
			get { return m_oBorderStyle; }
			set { m_oBorderStyle = value; Redraw(); }
		}

		/// <summary>Shows scroll bars when the rows or columns do not fit.</summary>
		public bool Scrollable
		{
			get { return m_bScrollable; }
			set { m_bScrollable = value; Redraw(); }
		}

		public bool FullRowSelect { get; set; }
		public bool MultiSelect { get; set; }
		public bool AllowRMBSelection { get; set; }
		public bool HideSelection { get; set; }
		public bool ShowSelectionRectangle { get; set; }
		public SelectionStyle SelectionStyle { get; set; }
		public Color SelectionBackColor { get; set; }
		public Color SelectionForeColor { get; set; }
		public Color UnfocusedSelectionBackColor { get; set; }
		public Color AlternatingRowColor { get; set; }
		public Color BorderColor { get; set; }
		public Color UnfocusedBorderColor { get; set; }
		public GridLines GridLines { get; set; }
		public GridLineStyle GridLineStyle { get; set; }
		public string NoItemsText { get; set; }
		public EditStartAction EditStartAction { get; set; }
		public Keys CustomEditKey { get; set; }
		/// <summary>
		/// Stored but never read in this stub, so no hover event follows it, whereas in XPTable it
		/// sets how long the mouse must rest before a hover event is raised.
		/// </summary>
		public int HoverTime { get; set; }
		public string DataMember { get; set; }
		public DataSourceColumnBinder DataSourceColumnBinder { get; set; }

		public int RowCount
		{
			get { return m_oTableModel == null ? 0 : m_oTableModel.Rows.Count; }
		}

		public int ColumnCount
		{
			get { return m_oColumnModel == null ? 0 : m_oColumnModel.Columns.Count; }
		}

		public bool IsEditing
		{
			get { return m_oEditor != null; }
		}

		/// <summary>The rows that hold a selected cell, top to bottom.</summary>
		public Row[] SelectedItems
		{
			get
			{
				ArrayList oList = new ArrayList();
				for(int i = 0; i < RowCount; i++)
					if(m_oTableModel.Rows[i].m_oSelected.Count > 0)
						oList.Add(m_oTableModel.Rows[i]);
				return (Row[])oList.ToArray(typeof(Row));
			}
		}

		public int[] SelectedIndicies
		{
			get
			{
				ArrayList oList = new ArrayList();
				for(int i = 0; i < RowCount; i++)
					if(m_oTableModel.Rows[i].m_oSelected.Count > 0)
						oList.Add(i);
				return (int[])oList.ToArray(typeof(int));
			}
		}
		#endregion

		#region updates
		public void BeginInit()
		{
			m_bInit = true;
		}

		public void EndInit()
		{
			m_bInit = false;
			Redraw();
		}

		public void BeginUpdate()
		{
			m_nUpdate++;
		}

		public void EndUpdate()
		{
			if(m_nUpdate > 0)
				m_nUpdate--;
			Redraw();
		}

		/// <summary>Lays the scroll bars out again and repaints (held back during BeginUpdate/BeginInit).</summary>
		internal void Redraw()
		{
			if(m_nUpdate > 0 || m_bInit)
				return;
			if(InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(Redraw));
				return;
			}
			UpdateScrollBars();
			Invalidate();
		}

		internal void RowsRemoved(bool bSelectionLost)
		{
			if(m_oEditor != null && (m_nEditRow >= RowCount || CellAt(m_nEditRow, m_nEditColumn) == null))
				StopEditing(false);
			if(m_nFocusRow >= RowCount)
				m_nFocusRow = RowCount - 1;
			m_nHotRow = -1;
			Redraw();
			if(bSelectionLost)
				RaiseSelectionChanged();
		}

		internal void RaiseCellCheckChanged(Cell oCell)
		{
			if(CellCheckChanged != null)
				CellCheckChanged(this, new CellCheckBoxEventArgs(oCell, oCell.Index, oCell.Row.Index));
		}

		private void RaiseSelectionChanged()
		{
			if(SelectionChanged != null)
				SelectionChanged(this, new SelectionEventArgs(SelectedIndicies));
		}
		#endregion

		#region geometry
		private int Border
		{
			get { return m_oBorderStyle == BorderStyle.None ? 0 : 1; }
		}

		private int HeaderHeight
		{
			get { return m_oHeaderStyle == ColumnHeaderStyle.None || m_oColumnModel == null ? 0 : m_oColumnModel.HeaderHeight; }
		}

		private int RowHeight
		{
			get { return m_oTableModel == null || m_oTableModel.RowHeight <= 0 ? 15 : m_oTableModel.RowHeight; }
		}

		private int TotalColumnWidth
		{
			get
			{
				int nWidth = 0;
				for(int i = 0; i < ColumnCount; i++)
					if(m_oColumnModel.Columns[i].Visible)
						nWidth += m_oColumnModel.Columns[i].Width;
				return nWidth;
			}
		}

		/// <summary>The area of header and rows: inside the border, left of and above the scroll bars.</summary>
		private Rectangle ViewRect
		{
			get
			{
				Rectangle oRect = Rectangle.Inflate(ClientRectangle, -Border, -Border);
				if(m_oVScroll.Visible)
					oRect.Width -= m_oVScroll.Width;
				if(m_oHScroll.Visible)
					oRect.Height -= m_oHScroll.Height;
				return oRect;
			}
		}

		private int TopRow
		{
			get { return m_oVScroll.Visible ? m_oVScroll.Value : 0; }
		}

		private int VisibleRows
		{
			get { return Math.Max(1, (ViewRect.Height - HeaderHeight) / RowHeight); }
		}

		private void UpdateScrollBars()
		{
			Rectangle oInner = Rectangle.Inflate(ClientRectangle, -Border, -Border);
			int nRowsHeight = HeaderHeight + RowCount * RowHeight;
			int nWidth = TotalColumnWidth;
			bool bV = m_bScrollable && nRowsHeight > oInner.Height;
			bool bH = m_bScrollable && nWidth > oInner.Width - (bV ? m_oVScroll.Width : 0);
			bV = m_bScrollable && nRowsHeight > oInner.Height - (bH ? m_oHScroll.Height : 0);
			m_oVScroll.Visible = bV;
			m_oHScroll.Visible = bH;
			int nVisible = VisibleRows;
			if(bV)
			{
				m_oVScroll.SetBounds(oInner.Right - m_oVScroll.Width, oInner.Top, m_oVScroll.Width, oInner.Height - (bH ? m_oHScroll.Height : 0));
				m_oVScroll.Maximum = Math.Max(0, RowCount - 1);
				m_oVScroll.LargeChange = nVisible;
				m_oVScroll.Value = Math.Min(m_oVScroll.Value, Math.Max(0, RowCount - nVisible));
			}
			else
				m_oVScroll.Value = 0;
			if(bH)
			{
				int nView = oInner.Width - (bV ? m_oVScroll.Width : 0);
				m_oHScroll.SetBounds(oInner.Left, oInner.Bottom - m_oHScroll.Height, nView, m_oHScroll.Height);
				m_oHScroll.Maximum = Math.Max(0, nWidth - 1);
				m_oHScroll.LargeChange = Math.Max(1, nView);
				m_oHScroll.SmallChange = 20;
				m_oHScroll.Value = Math.Min(m_oHScroll.Value, Math.Max(0, nWidth - nView));
			}
			else
				m_oHScroll.Value = 0;
		}

		/// <summary>Column index at client x (hidden columns skipped), or -1.</summary>
		private int ColumnAt(int x)
		{
			int nLeft = ViewRect.X - m_oHScroll.Value;
			for(int i = 0; i < ColumnCount; i++)
			{
				Column oColumn = m_oColumnModel.Columns[i];
				if(!oColumn.Visible)
					continue;
				if(x >= nLeft && x < nLeft + oColumn.Width)
					return i;
				nLeft += oColumn.Width;
			}
			return -1;
		}

		/// <summary>Row index at client (x, y), or -1 when the point is on the header or below the rows.</summary>
		public int RowIndexAt(int x, int y)
		{
			Rectangle oView = ViewRect;
			int nTop = oView.Y + HeaderHeight;
			if(y < nTop || y >= oView.Bottom || x < oView.X || x >= oView.Right)
				return -1;
			int nRow = TopRow + (y - nTop) / RowHeight;
			return nRow < RowCount ? nRow : -1;
		}

		private Rectangle CellRect(int nRow, int nColumn)
		{
			Rectangle oView = ViewRect;
			int nLeft = oView.X - m_oHScroll.Value;
			for(int i = 0; i < nColumn; i++)
				if(m_oColumnModel.Columns[i].Visible)
					nLeft += m_oColumnModel.Columns[i].Width;
			return new Rectangle(nLeft, oView.Y + HeaderHeight + (nRow - TopRow) * RowHeight, m_oColumnModel.Columns[nColumn].Width, RowHeight);
		}

		private Cell CellAt(int nRow, int nColumn)
		{
			if(nRow < 0 || nRow >= RowCount || nColumn < 0)
				return null;
			Row oRow = m_oTableModel.Rows[nRow];
			return nColumn < oRow.Cells.Count ? oRow.Cells[nColumn] : null;
		}

		private void EnsureVisible(int nRow)
		{
			if(!m_oVScroll.Visible || nRow < 0)
				return;
			if(nRow < m_oVScroll.Value)
				m_oVScroll.Value = nRow;
			else if(nRow >= m_oVScroll.Value + VisibleRows)
				m_oVScroll.Value = Math.Min(nRow - VisibleRows + 1, Math.Max(0, RowCount - VisibleRows));
		}

		private void OnScroll(object sender, EventArgs e)
		{
			StopEditing(true);
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			UpdateScrollBars();
		}
		#endregion

		#region painting
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle oView = ViewRect;
			if(m_oColumnModel != null && m_oTableModel != null)
			{
				g.SetClip(oView);
				int nLast = Math.Min(RowCount - 1, TopRow + VisibleRows);
				for(int nRow = TopRow; nRow <= nLast; nRow++)
					PaintRow(g, nRow);
				PaintGridLines(g, oView, nLast);
				if(RowCount == 0 && !string.IsNullOrEmpty(NoItemsText))
				{
					Rectangle oText = new Rectangle(oView.X, oView.Y + HeaderHeight + 4, oView.Width, RowHeight * 2);
					using(StringFormat oFormat = new StringFormat())
					{
						oFormat.Alignment = StringAlignment.Center;
						g.DrawString(NoItemsText, Font, SystemBrushes.GrayText, oText, oFormat);
					}
				}
				if(HeaderHeight > 0)
				{
					int nLeft = oView.X - m_oHScroll.Value;
					for(int i = 0; i < ColumnCount; i++)
					{
						Column oColumn = m_oColumnModel.Columns[i];
						if(!oColumn.Visible)
							continue;
						int nSort = i != m_nSortColumn ? 0 : (m_bSortDescending ? -1 : 1);
						m_oHeaderRenderer.PaintHeader(g, new Rectangle(nLeft, oView.Y, oColumn.Width, HeaderHeight), oColumn, HeaderFont, nSort);
						nLeft += oColumn.Width;
					}
				}
				g.ResetClip();
			}
			if(Border > 0)
				using(Pen oPen = new Pen(Focused ? BorderColor : UnfocusedBorderColor))
					g.DrawRectangle(oPen, 0, 0, Width - 1, Height - 1);
		}

		private void PaintRow(Graphics g, int nRow)
		{
			Row oRow = m_oTableModel.Rows[nRow];
			for(int i = 0; i < ColumnCount; i++)
			{
				Column oColumn = m_oColumnModel.Columns[i];
				if(!oColumn.Visible)
					continue;
				Rectangle oRect = CellRect(nRow, i);
				Cell oCell = i < oRow.Cells.Count ? oRow.Cells[i] : null;
				bool bSelected = oRow.m_oSelected.Contains(i) && (Focused || !HideSelection);
				Color oBack = bSelected ? (Focused ? SelectionBackColor : UnfocusedSelectionBackColor)
					: oCell != null && !oCell.BackColor.IsEmpty ? oCell.BackColor
					: oCell != null && oCell.CellStyle != null && !oCell.CellStyle.BackColor.IsEmpty ? oCell.CellStyle.BackColor
					: nRow % 2 == 1 && !AlternatingRowColor.IsEmpty ? AlternatingRowColor : Color.Empty;
				if(!oBack.IsEmpty)
					using(SolidBrush oBrush = new SolidBrush(oBack))
						g.FillRectangle(oBrush, oRect);
				if(oCell == null)
					continue;
				Color oFore = bSelected && Focused ? SelectionForeColor
					: !oCell.ForeColor.IsEmpty ? oCell.ForeColor
					: oCell.CellStyle != null && !oCell.CellStyle.ForeColor.IsEmpty ? oCell.CellStyle.ForeColor : ForeColor;
				PaintCell(g, oColumn, oCell, oRect, oFore);
				if(bSelected && Focused && ShowSelectionRectangle && nRow == m_nFocusRow && (FullRowSelect || i == m_nFocusColumn))
					ControlPaint.DrawFocusRectangle(g, oRect);
			}
		}

		private void PaintCell(Graphics g, Column oColumn, Cell oCell, Rectangle oRect, Color oFore)
		{
			Font oFont = oCell.CellStyle != null && oCell.CellStyle.Font != null ? oCell.CellStyle.Font : Font;
			if(oCell.CellStyle != null)
			{
				CellPadding oPad = oCell.CellStyle.Padding;
				oRect = new Rectangle(oRect.X + oPad.Left, oRect.Y + oPad.Top, oRect.Width - oPad.Left - oPad.Right, oRect.Height - oPad.Top - oPad.Bottom);
			}
			oRect.Inflate(-2, 0);
			if(oColumn is ButtonColumn)
			{
				Rectangle oButton = Rectangle.Inflate(oRect, 0, -1);
				ControlPaint.DrawButton(g, oButton, ButtonState.Normal);
				PaintText(g, oCell, oButton, oFont, SystemColors.ControlText, ColumnAlignment.Center);
				return;
			}
			if(oColumn is CheckBoxColumn)
			{
				int nSize = Math.Min(13, oRect.Height - 2);
				int x = oColumn.Alignment == ColumnAlignment.Center && string.IsNullOrEmpty(oCell.Text) ? oRect.X + (oRect.Width - nSize) / 2
					: oColumn.Alignment == ColumnAlignment.Right ? oRect.Right - nSize : oRect.X;
				ControlPaint.DrawCheckBox(g, new Rectangle(x, oRect.Y + (oRect.Height - nSize) / 2, nSize, nSize),
					(oCell.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
				oRect = new Rectangle(x + nSize + 3, oRect.Y, oRect.Right - x - nSize - 3, oRect.Height);
			}
			if(oCell.Image != null)
			{
				int nSize = Math.Min(oCell.Image.Height, oRect.Height);
				int nWidth = oCell.Image.Height == 0 ? 0 : oCell.Image.Width * nSize / oCell.Image.Height;
				int x = oColumn.ImageOnRight ? oRect.Right - nWidth
					: oColumn.Alignment == ColumnAlignment.Center && string.IsNullOrEmpty(oCell.Text) ? oRect.X + (oRect.Width - nWidth) / 2 : oRect.X;
				g.DrawImage(oCell.Image, x, oRect.Y + (oRect.Height - nSize) / 2, nWidth, nSize);
				if(oColumn.ImageOnRight)
					oRect.Width -= nWidth + 2;
				else
					oRect = new Rectangle(oRect.X + nWidth + 2, oRect.Y, oRect.Width - nWidth - 2, oRect.Height);
			}
			PaintText(g, oCell, oRect, oFont, oFore, oColumn.Alignment);
		}

		private void PaintText(Graphics g, Cell oCell, Rectangle oRect, Font oFont, Color oFore, ColumnAlignment oAlign)
		{
			if(string.IsNullOrEmpty(oCell.Text) || oRect.Width <= 0)
				return;
			bool bWrap = oCell.WordWrap || (oCell.CellStyle != null && oCell.CellStyle.WordWrap);
			using(StringFormat oFormat = new StringFormat(bWrap ? 0 : StringFormatFlags.NoWrap))
			using(SolidBrush oBrush = new SolidBrush(oFore))
			{
				oFormat.LineAlignment = StringAlignment.Center;
				oFormat.Trimming = StringTrimming.EllipsisCharacter;
				oFormat.Alignment = oAlign == ColumnAlignment.Center ? StringAlignment.Center :
					oAlign == ColumnAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
				g.DrawString(oCell.Text, oFont, oBrush, oRect, oFormat);
			}
		}

		private void PaintGridLines(Graphics g, Rectangle oView, int nLast)
		{
			if(GridLines == GridLines.None)
				return;
			// Grid lines are always drawn in SystemColors.ControlDark in this stub, whereas
			// XPTable's Table takes their colour from its GridColor property.
			using(Pen oPen = new Pen(SystemColors.ControlDark))
			{
				oPen.DashStyle = GridLineStyle == GridLineStyle.Dot ? DashStyle.Dot : GridLineStyle == GridLineStyle.Dash ? DashStyle.Dash :
					GridLineStyle == GridLineStyle.DashDot ? DashStyle.DashDot : DashStyle.Solid;
				int nTop = oView.Y + HeaderHeight;
				int nBottom = nTop + (nLast - TopRow + 1) * RowHeight;
				int nRight = oView.X - m_oHScroll.Value + TotalColumnWidth;
				if((GridLines & GridLines.Rows) != 0)
					for(int y = nTop + RowHeight - 1; y < nBottom; y += RowHeight)
						g.DrawLine(oPen, oView.X, y, nRight - 1, y);
				if((GridLines & GridLines.Columns) != 0)
				{
					int x = oView.X - m_oHScroll.Value;
					for(int i = 0; i < ColumnCount; i++)
						if(m_oColumnModel.Columns[i].Visible)
						{
							x += m_oColumnModel.Columns[i].Width;
							g.DrawLine(oPen, x - 1, nTop, x - 1, nBottom - 1);
						}
				}
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}
		#endregion

		#region selection
		/// <summary>Selects a cell (all the row's cells with FullRowSelect); Control adds or removes and Shift extends when MultiSelect.</summary>
		internal void SelectCell(int nRow, int nColumn, Keys oModifiers)
		{
			if(nRow < 0 || nRow >= RowCount)
				return;
			string sBefore = SelectionKey();
			bool bControl = MultiSelect && (oModifiers & Keys.Control) != 0;
			bool bShift = MultiSelect && (oModifiers & Keys.Shift) != 0 && m_nAnchorRow >= 0 && m_nAnchorRow < RowCount;
			Row oRow = m_oTableModel.Rows[nRow];
			if(bControl && oRow.m_oSelected.Contains(FullRowSelect ? 0 : nColumn))
			{
				if(FullRowSelect)
					oRow.m_oSelected.Clear();
				else
					oRow.m_oSelected.Remove(nColumn);
			}
			else
			{
				if(!bControl)
					for(int i = 0; i < RowCount; i++)
						m_oTableModel.Rows[i].m_oSelected.Clear();
				int nFrom = bShift ? Math.Min(m_nAnchorRow, nRow) : nRow;
				int nTo = bShift ? Math.Max(m_nAnchorRow, nRow) : nRow;
				for(int i = nFrom; i <= nTo; i++)
					Mark(m_oTableModel.Rows[i], nColumn);
			}
			if(!bShift)
				m_nAnchorRow = nRow;
			m_nFocusRow = nRow;
			m_nFocusColumn = nColumn;
			EnsureVisible(nRow);
			Invalidate();
			if(SelectionKey() != sBefore)
				RaiseSelectionChanged();
		}

		private void Mark(Row oRow, int nColumn)
		{
			if(FullRowSelect)
			{
				for(int i = 0; i < ColumnCount; i++)
					if(!oRow.m_oSelected.Contains(i))
						oRow.m_oSelected.Add(i);
			}
			else if(!oRow.m_oSelected.Contains(nColumn))
				oRow.m_oSelected.Add(nColumn);
		}

		private string SelectionKey()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i = 0; i < RowCount; i++)
				foreach(int n in m_oTableModel.Rows[i].m_oSelected)
					sb.Append(i).Append(':').Append(n).Append(' ');
			return sb.ToString();
		}
		#endregion

		#region mouse and keys
		protected override void OnMouseDown(MouseEventArgs e)
		{
			StopEditing(true);
			Focus();
			base.OnMouseDown(e);
			m_oDownPoint = e.Location;
			m_nDownRow = m_nDownColumn = -1;
			int nColumn = ColumnAt(e.X);
			if(nColumn < 0)
				return;
			if(e.Y < ViewRect.Y + HeaderHeight)
			{
				if(e.Button == MouseButtons.Left && m_oHeaderStyle == ColumnHeaderStyle.Clickable && m_oColumnModel.Columns[nColumn].Sortable)
					Sort(nColumn);
				return;
			}
			int nRow = RowIndexAt(e.X, e.Y);
			if(nRow < 0)
				return;
			m_nDownRow = nRow;
			m_nDownColumn = nColumn;
			if(e.Button == MouseButtons.Left || AllowRMBSelection)
				SelectCell(nRow, nColumn, ModifierKeys);
			Cell oCell = CellAt(nRow, nColumn);
			if(CellMouseDown != null)
				CellMouseDown(this, new CellMouseEventArgs(oCell, this, nRow, nColumn, CellRect(nRow, nColumn), e));
			if(e.Button != MouseButtons.Left || !CanEdit(nRow, nColumn))
				return;
			Column oColumn = m_oColumnModel.Columns[nColumn];
			if(oColumn is CheckBoxColumn)
				oCell.Checked = !oCell.Checked;
			else if(EditStartAction == EditStartAction.SingleClick && e.Clicks == 1)
				StartEditing(nRow, nColumn);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(e.Button == MouseButtons.Left && m_nDownRow >= 0 && RowIndexAt(e.X, e.Y) == m_nDownRow && ColumnAt(e.X) == m_nDownColumn
				&& m_oColumnModel.Columns[m_nDownColumn] is ButtonColumn && CanEdit(m_nDownRow, m_nDownColumn) && CellButtonClicked != null)
				CellButtonClicked(this, new CellButtonEventArgs(CellAt(m_nDownRow, m_nDownColumn), m_nDownColumn, m_nDownRow));
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			int nRow = m_nDownRow, nColumn = m_nDownColumn;
			if(nRow < 0 || nRow >= RowCount)
				return;
			if(CellDoubleClick != null)
				CellDoubleClick(this, new CellMouseEventArgs(CellAt(nRow, nColumn), this, nRow, nColumn, CellRect(nRow, nColumn),
					new MouseEventArgs(MouseButtons.Left, 2, m_oDownPoint.X, m_oDownPoint.Y, 0)));
			if(EditStartAction == EditStartAction.DoubleClick)
				StartEditing(nRow, nColumn);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int nRow = RowIndexAt(e.X, e.Y);
			int nColumn = nRow < 0 ? -1 : ColumnAt(e.X);
			if(nRow == m_nHotRow && nColumn == m_nHotColumn)
				return;
			m_nHotRow = nRow;
			m_nHotColumn = nColumn;
			if(nColumn >= 0 && CellMouseEnter != null)
				CellMouseEnter(this, new CellMouseEventArgs(CellAt(nRow, nColumn), this, nRow, nColumn, CellRect(nRow, nColumn), e));
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_nHotRow = m_nHotColumn = -1;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if(m_oVScroll.Visible)
				m_oVScroll.Value = Math.Max(0, Math.Min(m_oVScroll.Value - e.Delta / 40, Math.Max(0, RowCount - VisibleRows)));
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch(keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
				case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if(e.Handled || RowCount == 0)
				return;
			int nRow = Math.Max(0, m_nFocusRow), nColumn = Math.Max(0, m_nFocusColumn);
			switch(e.KeyCode)
			{
				case Keys.Up: nRow--; break;
				case Keys.Down: nRow = m_nFocusRow + 1; break;
				case Keys.PageUp: nRow -= VisibleRows; break;
				case Keys.PageDown: nRow += VisibleRows; break;
				case Keys.Home: nRow = 0; break;
				case Keys.End: nRow = RowCount - 1; break;
				case Keys.Left: nColumn--; break;
				case Keys.Right: nColumn++; break;
				case Keys.Space:
					if(m_nFocusRow >= 0 && ColumnCount > nColumn && m_oColumnModel.Columns[nColumn] is CheckBoxColumn && CanEdit(nRow, nColumn))
						CellAt(nRow, nColumn).Checked = !CellAt(nRow, nColumn).Checked;
					return;
				default:
					if(e.KeyCode == CustomEditKey && EditStartAction == EditStartAction.CustomKey && m_nFocusRow >= 0)
						StartEditing(m_nFocusRow, nColumn);
					return;
			}
			nRow = Math.Max(0, Math.Min(RowCount - 1, nRow));
			nColumn = Math.Max(0, Math.Min(ColumnCount - 1, nColumn));
			SelectCell(nRow, nColumn, e.Shift ? Keys.Shift : Keys.None);
			e.Handled = true;
		}
		#endregion

		#region sorting and editing
		private void Sort(int nColumn)
		{
			StopEditing(true);
			m_bSortDescending = nColumn == m_nSortColumn && !m_bSortDescending;
			m_nSortColumn = nColumn;
			if(m_oTableModel != null)
				m_oTableModel.Rows.Sort(new RowComparer(m_oTableModel.Rows, m_oColumnModel.Columns[nColumn], nColumn, m_bSortDescending));
			m_nFocusRow = m_nAnchorRow = -1;
			Redraw();
		}

		private bool CanEdit(int nRow, int nColumn)
		{
			Cell oCell = CellAt(nRow, nColumn);
			return oCell != null && oCell.Editable && oCell.Row.Editable && m_oColumnModel.Columns[nColumn].Editable;
		}

		private void StartEditing(int nRow, int nColumn)
		{
			if(nColumn < 0 || nColumn >= ColumnCount || !CanEdit(nRow, nColumn))
				return;
			Column oColumn = m_oColumnModel.Columns[nColumn];
			ICellEditor oEditor = oColumn.GetEditor();
			if(oEditor == null)
				return;
			Cell oCell = CellAt(nRow, nColumn);
			if(BeginEditing != null)
				BeginEditing(this, new CellEditEventArgs(oCell, nColumn, nRow));
			EnsureVisible(nRow);
			m_oEditor = oEditor;
			m_nEditRow = nRow;
			m_nEditColumn = nColumn;
			Control oControl = oEditor.Control;
			oEditor.SetValue(oCell, oColumn);
			oControl.Bounds = CellRect(nRow, nColumn);
			Controls.Add(oControl);
			oControl.KeyDown += new KeyEventHandler(OnEditorKeyDown);
			oControl.Leave += new EventHandler(OnEditorLeave);
			oControl.Focus();
		}

		private void StopEditing(bool bCommit)
		{
			if(m_oEditor == null)
				return;
			ICellEditor oEditor = m_oEditor;
			m_oEditor = null;
			Control oControl = oEditor.Control;
			oControl.KeyDown -= new KeyEventHandler(OnEditorKeyDown);
			oControl.Leave -= new EventHandler(OnEditorLeave);
			Controls.Remove(oControl);
			Cell oCell = CellAt(m_nEditRow, m_nEditColumn);
			if(bCommit && oCell != null)
			{
				string sText = oCell.Text;
				object oData = oCell.Data;
				oEditor.GetValue(oCell);
				if((sText != oCell.Text || !object.Equals(oData, oCell.Data)) && CellPropertyChanged != null)
					CellPropertyChanged(this, new CellEventArgs(oCell, m_nEditColumn, m_nEditRow));
			}
		}

		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				StopEditing(e.KeyCode == Keys.Enter);
				Focus();
			}
		}

		private void OnEditorLeave(object sender, EventArgs e)
		{
			StopEditing(true);
		}
		#endregion
	}
}
