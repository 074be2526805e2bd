// Stand-in for the MRG.Controls.UI loading circle, written from its callers in this repo: spokes turning on a timer while Active.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
	public class LoadingCircle : Control
	{
		public enum StylePresets { MacOSX, Firefox, IE7 }

		private Timer m_oTimer = new Timer();
		private int m_nStep;
		private Color m_oColor = Color.DarkGray;
		public int InnerCircleRadius = 8;
		public int OuterCircleRadius = 10;
		public int NumberSpoke = 10;
		public int SpokeThickness = 4;
		/// <summary>
		/// StylePreset is a plain field that nothing reads. In the MRG control, setting it changes
		/// the spoke count, radii and thickness to the preset's.
		/// </summary>
		public StylePresets StylePreset;

		public LoadingCircle()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
			m_oTimer.Interval = 100;
			m_oTimer.Tick += delegate { m_nStep++; Invalidate(); };
		}

		public bool Active { get { return m_oTimer.Enabled; } set { m_oTimer.Enabled = value; Invalidate(); } }
		public Color Color { get { return m_oColor; } set { m_oColor = value; Invalidate(); } }
		public int RotationSpeed { get { return m_oTimer.Interval; } set { m_oTimer.Interval = Math.Max(1, value); } }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!Active || NumberSpoke <= 0) return;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			PointF oCenter = new PointF(Width / 2F, Height / 2F);
			for (int i = 0; i < NumberSpoke; i++)
			{
				double dAngle = 2 * Math.PI * ((i + m_nStep) % NumberSpoke) / NumberSpoke;
				int nAlpha = 255 * (i + 1) / NumberSpoke;
				using (Pen oPen = new Pen(Color.FromArgb(nAlpha, m_oColor), SpokeThickness))
				{
					oPen.StartCap = oPen.EndCap = LineCap.Round;
					e.Graphics.DrawLine(oPen, oCenter.X + (float)(InnerCircleRadius * Math.Cos(dAngle)), oCenter.Y + (float)(InnerCircleRadius * Math.Sin(dAngle)),
						oCenter.X + (float)(OuterCircleRadius * Math.Cos(dAngle)), oCenter.Y + (float)(OuterCircleRadius * Math.Sin(dAngle)));
				}
			}
		}

		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing) m_oTimer.Dispose();
			base.Dispose(bDisposing);
		}
	}

	/// <summary>Status strip item hosting a LoadingCircle.</summary>
	public class LoadingCircleToolStripMenuItem : ToolStripControlHost
	{
		public LoadingCircleToolStripMenuItem() : base(new LoadingCircle()) { }
		public LoadingCircle LoadingCircleControl { get { return (LoadingCircle)Control; } }

		// a host left to the finalizer must not dispose its control there (X11 drawables belong to the UI thread)
		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing) base.Dispose(bDisposing);
		}
	}
}
