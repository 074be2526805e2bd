using System;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.share
{
	/// <summary>
	/// Level meter of the monitoring panel: a column of lit segments for Value between Minimum
	/// and Maximum, with the level written under it as LevelMode says (percent of the range,
	/// bytes, or the value as it is).
	/// </summary>
	public class LevelChart : System.Windows.Forms.Control
	{
		private LevelModes m_enLevelMode = LevelModes.lmPersent;
		private int m_nMinimum = 0;
		private int m_nMaximum = 100;
		private int m_nValue = 0;

		public LevelChart()
		{
			this.DoubleBuffered = true;
			this.BackColor = Color.Black;
		}

		public LevelModes LevelMode
		{
			get { return m_enLevelMode; }
			set { m_enLevelMode = value; Invalidate(); }
		}

		public int Minimum
		{
			get { return m_nMinimum; }
			set { m_nMinimum = value; Invalidate(); }
		}

		public int Maximum
		{
			get { return m_nMaximum; }
			set { m_nMaximum = value; Invalidate(); }
		}

		public int Value
		{
			get { return m_nValue; }
			set { m_nValue = value; Invalidate(); }
		}

		/// <summary>
		/// Share of the range in 0..100; an empty range or a value outside it is clipped.
		/// </summary>
		private int GetPercent()
		{
			if(m_nMaximum <= m_nMinimum)
				return 0;
			long nPercent = ((long)m_nValue - m_nMinimum) * 100 / ((long)m_nMaximum - m_nMinimum);
			return (int)Math.Max(0, Math.Min(100, nPercent));
		}

		private string GetLevelText()
		{
			if(m_enLevelMode == LevelModes.lmByte)
				return m_nValue.ToString("#,##0");
			if(m_enLevelMode == LevelModes.lmNormal)
				return m_nValue.ToString();
			return GetPercent() + " %";
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int nTextHeight = this.Font.Height + 2;
			int nBarWidth = Math.Max(this.Width / 2, 1);
			int nBarLeft = (this.Width - nBarWidth) / 2;
			int nSegments = Math.Max((this.Height - nTextHeight - 4) / 3, 1);
			int nLit = GetPercent() * nSegments / 100;

			for(int i = 0; i < nSegments; i ++)
			{
				// Segments count from the bottom; each is 2 pixels high with a 1 pixel gap.
				int nTop = this.Height - nTextHeight - 3 * (i + 1);
				e.Graphics.FillRectangle(i < nLit ? Brushes.Lime : Brushes.DarkGreen, nBarLeft, nTop, nBarWidth, 2);
			}

			StringFormat oFormat = new StringFormat();
			oFormat.Alignment = StringAlignment.Center;
			e.Graphics.DrawString(GetLevelText(), this.Font, Brushes.Lime,
				new RectangleF(0, this.Height - nTextHeight, this.Width, nTextHeight), oFormat);
		}
	}
}
