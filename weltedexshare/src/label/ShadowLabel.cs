/*
 * Label that paints its own background and text: OnPaintBackground lays a linear gradient from the
 * start to the end colour over the client area at the given angle, and OnPaint draws the text
 * twice, first in the shadow colour moved by the offsets, then in the fore colour at the top left
 * corner over it. Each property setter stores its value and calls Invalidate, so a change is
 * repainted at once.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace weltedex.share.label
{
	/// <summary>
	/// Title bar label: a gradient from StartColor to EndColor at Angle degrees, with the text in
	/// ForeColor over a copy in ShadowColor moved by XOffset/YOffset.
	/// </summary>
	public class ShadowLabel : System.Windows.Forms.Label
	{
		private float m_fAngle = 0F;
		private Color m_oStartColor = Color.DarkGray;
		private Color m_oEndColor = Color.Gainsboro;
		private Color m_oShadowColor = Color.Black;
		private float m_fXOffset = 1F;
		private float m_fYOffset = 1F;

		public ShadowLabel()
		{
		}

		public ShadowLabel(IContainer container)
		{
			// Joins the container, so a designer-built form disposes the label along with its
			// other components.
			container.Add(this);
		}

		public float Angle
		{
			get { return m_fAngle; }
			set { m_fAngle = value; Invalidate(); }
		}

		public Color StartColor
		{
			get { return m_oStartColor; }
			set { m_oStartColor = value; Invalidate(); }
		}

		public Color EndColor
		{
			get { return m_oEndColor; }
			set { m_oEndColor = value; Invalidate(); }
		}

		public Color ShadowColor
		{
			get { return m_oShadowColor; }
			set { m_oShadowColor = value; Invalidate(); }
		}

		public float XOffset
		{
			get { return m_fXOffset; }
			set { m_fXOffset = value; Invalidate(); }
		}

		public float YOffset
		{
			get { return m_fYOffset; }
			set { m_fYOffset = value; Invalidate(); }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			// A zero-width or zero-height label gets no gradient, since a gradient brush cannot be
			// made from an empty rectangle.
			if(this.ClientRectangle.Width > 0 && this.ClientRectangle.Height > 0)
			{
				using(LinearGradientBrush oBrush = new LinearGradientBrush(this.ClientRectangle, m_oStartColor, m_oEndColor, m_fAngle))
					e.Graphics.FillRectangle(oBrush, this.ClientRectangle);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Shadow first so the foreground covers it; with offsets of 1 and 1 the shadow shows
			// one pixel to the right of and below the text.
			using(SolidBrush oShadow = new SolidBrush(m_oShadowColor))
				e.Graphics.DrawString(this.Text, this.Font, oShadow, m_fXOffset, m_fYOffset);
			using(SolidBrush oFore = new SolidBrush(this.ForeColor))
				e.Graphics.DrawString(this.Text, this.Font, oFore, 0, 0);
		}
	}
}
