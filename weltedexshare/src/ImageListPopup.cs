/*
 * Lays out an ImageList as a fixed grid, tracks which cell the pointer is over and reports a
 * released click as an image index. Init sizes the form and must run first, because it reads the
 * list's ImageSize. GetItemRect maps an index to its cell, and GetItemAt tests those cells for
 * painting, hover and click. Show records whether a mouse button was down, and OnDeactivate reads
 * and clears that flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.share
{
	// Delegate 선언
	public delegate void ImageListPopupEventHandler(object sender, ImageListPopupEventArgs ilpea);

	public class ImageListPopupEventArgs : EventArgs
	{
		private int m_nSelectedItem;

		public ImageListPopupEventArgs(int nSelectedItem)
		{
			m_nSelectedItem = nSelectedItem;
		}

		/// <summary>
		/// Index of the picked image in the popup's ImageList.
		/// </summary>
		public int SelectedItem
		{
			get { return m_nSelectedItem; }
		}
	}

	/// <summary>
	/// Borderless popup showing an ImageList as a grid; a click on an image raises ItemClick
	/// with its index and hides the popup, as does losing the focus.
	/// </summary>
	public class ImageListPopup : Form
	{
		private ImageList m_oImageList = null;
		private int m_nSpaceX = 0;
		private int m_nSpaceY = 0;
		private int m_nColumns = 1;
		private int m_nRows = 1;
		private int m_nHotItem = -1;
		private bool m_bOpenedByPress = false;

		public event ImageListPopupEventHandler ItemClick;

		public ImageListPopup()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.BackColor = Color.White;
			this.DoubleBuffered = true;
		}

		public void Init(ImageList oImageList, int nSpaceX, int nSpaceY, int nColumns, int nRows)
		{
			m_oImageList = oImageList;
			m_nSpaceX = nSpaceX;
			m_nSpaceY = nSpaceY;
			m_nColumns = nColumns;
			m_nRows = nRows;
			// A highlight index from an earlier list is cleared so it is not painted on the new
			// one.
			m_nHotItem = -1;
			// Example: 3 columns of 16-pixel images with spacing 4 gives a width of 3*(16+4)+4 =
			// 64, so there is a gap before the first cell and after the last.
			this.ClientSize = new Size(nColumns * (oImageList.ImageSize.Width + nSpaceX) + nSpaceX,
				nRows * (oImageList.ImageSize.Height + nSpaceY) + nSpaceY);
			Invalidate();
		}

		public void Show(int x, int y)
		{
			this.Location = new Point(x, y);
			// opened from a mouse-down: the release of that button must not take it away again
			m_bOpenedByPress = Control.MouseButtons != MouseButtons.None;
			Show();
			Activate();
		}

		private Rectangle GetItemRect(int nIndex)
		{
			// Row-major: with 3 columns, index 4 is column 1, row 1, so x = 4 + 1*20 = 24.
			return new Rectangle(m_nSpaceX + (nIndex % m_nColumns) * (m_oImageList.ImageSize.Width + m_nSpaceX),
				m_nSpaceY + (nIndex / m_nColumns) * (m_oImageList.ImageSize.Height + m_nSpaceY),
				m_oImageList.ImageSize.Width, m_oImageList.ImageSize.Height);
		}

		/// <summary>
		/// -1 when the point is on no image.
		/// </summary>
		private int GetItemAt(Point pt)
		{
			// Only the first columns*rows images are tested, the same ones OnPaint draws, so extra
			// images in the list are neither shown nor clickable.
			for(int i = 0; m_oImageList != null && i < m_oImageList.Images.Count && i < m_nColumns * m_nRows; i ++)
			{
				if(GetItemRect(i).Contains(pt))
					return i;
			}
			return -1;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(Pens.Gray, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
			for(int i = 0; m_oImageList != null && i < m_oImageList.Images.Count && i < m_nColumns * m_nRows; i ++)
			{
				Rectangle oRect = GetItemRect(i);
				m_oImageList.Draw(e.Graphics, oRect.Location, i);
				// The blue frame starts 2 pixels above and left of the image and ends 1 pixel past
				// it, inside the spacing.
				if(i == m_nHotItem)
					e.Graphics.DrawRectangle(Pens.Blue, oRect.X - 2, oRect.Y - 2, oRect.Width + 3, oRect.Height + 3);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int nItem = GetItemAt(e.Location);
			// Repaints only when the hot cell changes, including to -1 when the pointer leaves
			// every image.
			if(nItem != m_nHotItem)
			{
				m_nHotItem = nItem;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			int nItem = GetItemAt(e.Location);
			// A release on a gap or the border leaves the popup open.
			if(nItem < 0)
				return;
			// Hidden before ItemClick is raised, so a handler that shows the popup again is not
			// undone.
			Hide();
			if(ItemClick != null)
				ItemClick(this, new ImageListPopupEventArgs(nItem));
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			// The flag works only once: the first loss of focus reactivates the popup, and the
			// next one hides it.
			if(m_bOpenedByPress)
			{
				m_bOpenedByPress = false;
				Activate();
				return;
			}
			Hide();
		}
	}
}
