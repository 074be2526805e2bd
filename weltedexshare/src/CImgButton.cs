using System;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.share
{
	/// <summary>
	/// Button drawn from images: the normal image, the hover image while the mouse is over it,
	/// the click image while the left button is down, and SecondImage while disabled. A state
	/// without its image shows the normal one. DefaultImage, MouseHoverImage and MouseDownImage
	/// are the older names of the normal, hover and click images.
	/// </summary>
	public class CImgButton : System.Windows.Forms.UserControl
	{
		private Image m_oNormalImage = null;
		private Image m_oHoverImage = null;
		private Image m_oClickImage = null;
		private Image m_oFirstImage = null;
		private Image m_oSecondImage = null;
		private bool m_bHover = false;
		private bool m_bDown = false;
		private ToolTip m_oToolTip = new ToolTip();
		private string m_sToolTipText = "";

		public CImgButton()
		{
			this.DoubleBuffered = true;
		}

		public Image NormalImage
		{
			get { return m_oNormalImage; }
			set { m_oNormalImage = value; Invalidate(); }
		}

		public Image HoverImage
		{
			get { return m_oHoverImage; }
			set { m_oHoverImage = value; Invalidate(); }
		}

		public Image ClickImage
		{
			get { return m_oClickImage; }
			set { m_oClickImage = value; Invalidate(); }
		}

		public Image DefaultImage
		{
			get { return NormalImage; }
			set { NormalImage = value; }
		}

		public Image MouseHoverImage
		{
			get { return HoverImage; }
			set { HoverImage = value; }
		}

		public Image MouseDownImage
		{
			get { return ClickImage; }
			set { ClickImage = value; }
		}

		/// <summary>
		/// Shown while enabled when no normal image is set.
		/// </summary>
		public Image FirstImage
		{
			get { return m_oFirstImage; }
			set { m_oFirstImage = value; Invalidate(); }
		}

		/// <summary>
		/// Shown while disabled.
		/// </summary>
		public Image SecondImage
		{
			get { return m_oSecondImage; }
			set { m_oSecondImage = value; Invalidate(); }
		}

		public string ToolTipText
		{
			get { return m_sToolTipText; }
			set
			{
				m_sToolTipText = value;
				m_oToolTip.SetToolTip(this, value);
			}
		}

		private Image GetStateImage()
		{
			Image oNormal = (m_oNormalImage != null) ? m_oNormalImage : m_oFirstImage;
			if(this.Enabled == false)
				return (m_oSecondImage != null) ? m_oSecondImage : oNormal;
			if(m_bDown && m_oClickImage != null)
				return m_oClickImage;
			if(m_bHover && m_oHoverImage != null)
				return m_oHoverImage;
			return oNormal;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Image oImage = GetStateImage();
			if(oImage != null)
				e.Graphics.DrawImage(oImage, (this.Width - oImage.Width) / 2, (this.Height - oImage.Height) / 2, oImage.Width, oImage.Height);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_bHover = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_bHover = false;
			m_bDown = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				m_bDown = true;
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_bDown = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}
	}
}
