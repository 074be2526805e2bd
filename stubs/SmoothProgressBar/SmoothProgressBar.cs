// Stand-in for the SmoothProgressBar control, written from its callers in this repo: a bar filled from Minimum to Value.
using System.Drawing;
using System.Windows.Forms;

namespace SmoothProgressBar
{
	public class SmoothProgressBar : UserControl
	{
		private int m_nMinimum = 0, m_nMaximum = 100, m_nValue = 0;
		private Color m_oBarColor = Color.Blue;

		public SmoothProgressBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		public int Minimum { get { return m_nMinimum; } set { m_nMinimum = value; Invalidate(); } }
		public int Maximum { get { return m_nMaximum; } set { m_nMaximum = value; Invalidate(); } }
		/// <summary>
		/// Value is stored as given and only limited to Minimum..Maximum when painting; the public
		/// control clamps it in this setter instead.
		/// </summary>
		public int Value { get { return m_nValue; } set { m_nValue = value; Invalidate(); } }
		public Color ProgressBarColor { get { return m_oBarColor; } set { m_oBarColor = value; Invalidate(); } }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int nRange = m_nMaximum - m_nMinimum;
			int nDone = nRange <= 0 ? 0 : System.Math.Max(0, System.Math.Min(nRange, m_nValue - m_nMinimum));
			int nWidth = nRange <= 0 ? 0 : (int)((long)ClientSize.Width * nDone / nRange);
			using (Brush oBrush = new SolidBrush(m_oBarColor))
			{
				e.Graphics.FillRectangle(oBrush, 0, 0, nWidth, ClientSize.Height);
			}
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.SunkenOuter);
		}
	}
}
