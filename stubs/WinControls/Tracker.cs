// Stand-in for the WinControls.Tracker history graph, written from its callers in this repo: each Value set adds a point to a scrolling line.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WinControls
{
	/// <summary>Scrolling line of the last values, scaled from LowerRange to Maximum (100 by default).</summary>
	public class Tracker : Control
	{
		public enum eRefresh { Mili, OnEachSecond, Refresh_1000ms }

		private const int STEP = 3;
		private List<int> m_oValues = new List<int>();
		private int m_nMaximum = 100;
		public int Grid = 12;
		public int LowerRange;
		public int UpperRange;
		public eRefresh RefreshingTime;

		public Tracker()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			BackColor = Color.Black;
		}

		public int Maximum { get { return m_nMaximum; } set { m_nMaximum = value; Invalidate(); } }

		public int Value
		{
			get { return m_oValues.Count > 0 ? m_oValues[m_oValues.Count - 1] : 0; }
			set
			{
				m_oValues.Add(value);
				int nKeep = Math.Max(2, Width / STEP + 2);
				if (m_oValues.Count > nKeep) m_oValues.RemoveRange(0, m_oValues.Count - nKeep);
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			int nGrid = Math.Max(4, Grid);
			for (int y = 0; y < Height; y += nGrid) g.DrawLine(Pens.DarkGreen, 0, y, Width, y);
			for (int x = Width - (m_oValues.Count * STEP) % nGrid; x > 0; x -= nGrid) g.DrawLine(Pens.DarkGreen, x, 0, x, Height);
			int nRange = Math.Max(1, m_nMaximum - LowerRange);
			PointF[] aPoints = new PointF[m_oValues.Count];
			for (int i = 0; i < m_oValues.Count; i++)
			{
				int nValue = Math.Max(LowerRange, Math.Min(m_nMaximum, m_oValues[i]));
				aPoints[i] = new PointF(Width - 1 - (m_oValues.Count - 1 - i) * STEP, Height - 1 - (float)(nValue - LowerRange) * (Height - 2) / nRange);
			}
			if (aPoints.Length > 1) g.DrawLines(Pens.Lime, aPoints);
		}
	}
}
