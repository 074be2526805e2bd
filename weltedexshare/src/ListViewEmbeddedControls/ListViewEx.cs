using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ListViewEmbeddedControls
{
	/// <summary>
	/// Embedded controls are children of the list, kept over the cell (Column, Row) where they
	/// were added. Row is the index given at add time; it does not follow later inserts/removes.
	/// </summary>
	public class ListViewEx : ListView
	{
		private const int WM_PAINT = 0x000F;
		private const int WM_VSCROLL = 0x0115;
		private const int WM_MOUSEWHEEL = 0x020A;

		public class EmbeddedControl
		{
			public Control Control;
			public int Column;
			public int Row;
			public DockStyle Dock;
			public ListViewItem Item;
		}

		private ArrayList m_oEmbeddedControls = new ArrayList();
		// true once OnVScrollBottom was raised; ClearBottomPos lets it be raised again.
		private bool m_bBottomRaised = false;

		public event ScrollBottomEventHandler OnVScrollBottom;

		public ListViewEx()
		{
			// Mono draws and scrolls the rows in inner child controls and sends this list no
			// scroll messages: follow their Paint and scroll bar events instead.
			foreach(FieldInfo oField in typeof(ListView).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if(typeof(ScrollBar).IsAssignableFrom(oField.FieldType) && oField.GetValue(this) != null)
					((ScrollBar)oField.GetValue(this)).ValueChanged += new EventHandler(OnInnerScroll);
				else if(typeof(Control).IsAssignableFrom(oField.FieldType) && oField.GetValue(this) != null)
					((Control)oField.GetValue(this)).Paint += new PaintEventHandler(OnInnerPaint);
			}
		}

		public ArrayList EmbededControls
		{
			get { return m_oEmbeddedControls; }
		}

		public void AddEmbeddedControl(Control c, int col, int row)
		{
			AddEmbeddedControl(c, col, row, DockStyle.Fill);
		}

		public void AddEmbeddedControl(Control c, int col, int row, DockStyle dock)
		{
			EmbeddedControl oEmbedded = new EmbeddedControl();
			oEmbedded.Control = c;
			oEmbedded.Column = col;
			oEmbedded.Row = row;
			oEmbedded.Dock = dock;
			oEmbedded.Item = this.Items[row];
			m_oEmbeddedControls.Add(oEmbedded);

			this.Controls.Add(c);
			PlaceEmbeddedControls();
		}

		/// <summary>
		/// Returns null when no control was added at (col, row).
		/// </summary>
		public Control GetEmbeddedControl(int col, int row)
		{
			foreach(EmbeddedControl oEmbedded in m_oEmbeddedControls)
			{
				if(oEmbedded.Column == col && oEmbedded.Row == row)
					return oEmbedded.Control;
			}
			return null;
		}

		public void RemoveEmbeddedControl(Control c)
		{
			for(int i = 0; i < m_oEmbeddedControls.Count; i ++)
			{
				if(((EmbeddedControl)m_oEmbeddedControls[i]).Control == c)
				{
					m_oEmbeddedControls.RemoveAt(i);
					this.Controls.Remove(c);
					return;
				}
			}
		}

		public void ClearBottomPos()
		{
			m_bBottomRaised = false;
		}

		/// <summary>
		/// Puts every embedded control over its cell; a control whose row is gone or scrolled
		/// under the header is hidden.
		/// </summary>
		private void PlaceEmbeddedControls()
		{
			int nTop = (this.View == View.Details && this.TopItem != null) ? this.TopItem.Bounds.Top : 0;
			foreach(EmbeddedControl oEmbedded in m_oEmbeddedControls)
			{
				if(this.View != View.Details || oEmbedded.Row >= this.Items.Count || oEmbedded.Column >= this.Columns.Count)
				{
					oEmbedded.Control.Visible = false;
					continue;
				}

				Rectangle oCell = this.Items[oEmbedded.Row].SubItems.Count > oEmbedded.Column
					? this.Items[oEmbedded.Row].SubItems[oEmbedded.Column].Bounds : Rectangle.Empty;
				if(oEmbedded.Column == 0)
					oCell.Width = this.Columns[0].Width;
				if(oCell.IsEmpty)
				{
					// A row without this sub-item: the cell sits right of the previous columns.
					oCell = this.Items[oEmbedded.Row].Bounds;
					for(int i = 0; i < oEmbedded.Column; i ++)
						oCell.X += this.Columns[i].Width;
					oCell.Width = this.Columns[oEmbedded.Column].Width;
				}

				if(oEmbedded.Dock == DockStyle.Fill)
					oEmbedded.Control.Bounds = oCell;
				else
					oEmbedded.Control.Location = oCell.Location;
				oEmbedded.Control.Visible = oCell.Top >= nTop;
			}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if(m.Msg == WM_PAINT)
				PlaceEmbeddedControls();
			else if(m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL)
				CheckBottom();
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			PlaceEmbeddedControls();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			PlaceEmbeddedControls();
		}

		private void OnInnerPaint(object sender, PaintEventArgs e)
		{
			PlaceEmbeddedControls();
		}

		private void OnInnerScroll(object sender, EventArgs e)
		{
			PlaceEmbeddedControls();
			if(sender is VScrollBar)
				CheckBottom();
		}

		/// <summary>
		/// Raises OnVScrollBottom once the last row is fully in view after a scroll.
		/// </summary>
		private void CheckBottom()
		{
			if(m_bBottomRaised || this.Items.Count == 0)
				return;
			if(this.Items[this.Items.Count - 1].Bounds.Bottom <= this.ClientSize.Height)
			{
				m_bBottomRaised = true;
				if(OnVScrollBottom != null)
					OnVScrollBottom(this);
			}
		}
	}
}
