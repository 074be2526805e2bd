// Stand-in for the ChartFX.WinForms chart control, written from its callers in this repo; ZedGraph draws the bar charts and their exported image.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZedGraph;

namespace ChartFX.WinForms
{
	public enum FileFormat { Bitmap, Bmp }
	public enum Gallery { Bar }
	public enum AxisFormat { Number, Custom }
	public enum BarShape { Bar, Rectangle, VericalCone }
	public enum FillMode { Solid, Gradient, WholeLimit }
	public enum MarkerShape { None, Bubble, Circle, Diamond, IBar, Star }

	public class AllSeriesAttributes { public Gallery Gallery; }
	public class LegendBox { public bool PlotAreaOnly; }
	public class RandomData { public int Series; }
	/// <summary>
	/// Depth and Enabled are never read, so the bars are always drawn flat. ChartFX draws the chart
	/// in 3D when Enabled is set.
	/// </summary>
	public class View3D { public int Depth; public bool Enabled; }
	public class Title { public string Text = ""; }
	/// <summary>
	/// The axes' LabelsFormat is never applied, so labels keep ZedGraph's default number text.
	/// ChartFX formats them by Format and CustomFormat.
	/// </summary>
	public class ValueFormat { public string CustomFormat; public AxisFormat Format; }
	public class LineAttributes { public DashStyle Style; }
	public class PointLabelAttributes { public StringAlignment Alignment; public short BorderWidth; public StringAlignment LineAlignment; public bool Visible; }

	public class TitleDockable
	{
		public Font Font;
		public string Text = "";
	}

	public class PointAttributes
	{
		public Color AlternateColor;
		public BarShape BarShape;
		public Color Color;
		public FillMode FillMode;
		public MarkerShape MarkerShape;
		public HatchStyle Pattern;
		public bool Stacked;
		public string Text = "";
		private LineAttributes m_oLine = new LineAttributes();
		private PointLabelAttributes m_oPointLabels = new PointLabelAttributes();
		public LineAttributes Line { get { return m_oLine; } }
		public PointLabelAttributes PointLabels { get { return m_oPointLabels; } }
	}

	public class SeriesAttributes : PointAttributes
	{
		public PointAttributes PointAttributes { get { return this; } }
	}

	public class SeriesAttributesCollection : List<SeriesAttributes> { }
	public class TitleCollection : List<TitleDockable> { }

	/// <summary>Texts of the axis points; an unset label reads as null.</summary>
	public class LabelCollection
	{
		internal List<string> m_oList = new List<string>();
		public string this[int nIndex]
		{
			get { return nIndex < m_oList.Count ? m_oList[nIndex] : null; }
			set { while (m_oList.Count <= nIndex) m_oList.Add(null); m_oList[nIndex] = value; }
		}
	}

	public class Axis
	{
		/// <summary>
		/// Max and Min are never read when drawing: the value axis always starts at 0 and its top
		/// comes from ZedGraph's automatic scale. In ChartFX, setting them fixes the axis range.
		/// </summary>
		public double Max;
		public double Min;
		private Title m_oTitle = new Title();
		private LabelCollection m_oLabels = new LabelCollection();
		private ValueFormat m_oLabelsFormat = new ValueFormat();
		public Title Title { get { return m_oTitle; } }
		public LabelCollection Labels { get { return m_oLabels; } }
		public ValueFormat LabelsFormat { get { return m_oLabelsFormat; } }

		/// <summary>The value scale is worked out from the data at each drawing.</summary>
		public void ResetScale() { }
	}

	/// <summary>Values by [series, point]; setting a point past the end grows the series.</summary>
	public class YValues
	{
		internal List<List<double>> m_oSeries = new List<List<double>>();
		public double this[int nSeries, int nPoint]
		{
			get { return nSeries < m_oSeries.Count && nPoint < m_oSeries[nSeries].Count ? m_oSeries[nSeries][nPoint] : 0; }
			set
			{
				while (m_oSeries.Count <= nSeries) m_oSeries.Add(new List<double>());
				List<double> oValues = m_oSeries[nSeries];
				while (oValues.Count <= nPoint) oValues.Add(0);
				oValues[nPoint] = value;
			}
		}
	}

	public class DataValues
	{
		private Chart m_oChart;
		private int m_nPoints;
		private YValues m_oY = new YValues();
		internal DataValues(Chart oChart) { m_oChart = oChart; }
		public YValues Y { get { return m_oY; } }

		/// <summary>Number of points shown; 0 clears the values and the axis labels.</summary>
		public int Points
		{
			get { return m_nPoints; }
			set
			{
				m_nPoints = value;
				if (value == 0)
				{
					m_oY.m_oSeries.Clear();
					m_oChart.AxisX.Labels.m_oList.Clear();
				}
				// The reports fill the chart from a worker thread.
				if (m_oChart.InvokeRequired) m_oChart.BeginInvoke(new MethodInvoker(m_oChart.Invalidate)); else m_oChart.Invalidate();
			}
		}
	}

	/// <summary>
	/// Bar chart of Data.Y (one bar per series and point; the bars are stacked when a series is
	/// Stacked), with the titles, axis labels and series names the code sets.
	/// </summary>
	public class Chart : Control, ISupportInitialize
	{
		private static readonly Color[] s_aPalette = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.IndianRed, Color.MediumPurple, Color.Goldenrod, Color.CadetBlue, Color.Sienna };

		private AllSeriesAttributes m_oAllSeries = new AllSeriesAttributes();
		private Axis m_oAxisX = new Axis();
		private Axis m_oAxisY = new Axis();
		private DataValues m_oData;
		private LegendBox m_oLegendBox = new LegendBox();
		private RandomData m_oRandomData = new RandomData();
		private SeriesAttributesCollection m_oSeries = new SeriesAttributesCollection();
		private TitleCollection m_oTitles = new TitleCollection();
		private View3D m_oView3D = new View3D();

		public Adornments.BackgroundBase Background;
		public Adornments.BorderBase Border;
		public string Palette;

		public Chart()
		{
			m_oData = new DataValues(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		public AllSeriesAttributes AllSeries { get { return m_oAllSeries; } }
		public Axis AxisX { get { return m_oAxisX; } }
		public Axis AxisY { get { return m_oAxisY; } }
		public DataValues Data { get { return m_oData; } }
		public LegendBox LegendBox { get { return m_oLegendBox; } }
		public RandomData RandomData { get { return m_oRandomData; } }
		public SeriesAttributesCollection Series { get { return m_oSeries; } }
		public TitleCollection Titles { get { return m_oTitles; } }
		public View3D View3D { get { return m_oView3D; } }

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>Writes the chart as it is drawn on screen to a bitmap file.</summary>
		public void Export(FileFormat eFormat, string sFileName)
		{
			int nWidth = Width > 0 ? Width : 800;
			int nHeight = Height > 0 ? Height : 300;
			using (Bitmap oBitmap = new Bitmap(nWidth, nHeight))
			{
				using (Graphics g = Graphics.FromImage(oBitmap))
				{
					DrawChart(g, new Rectangle(0, 0, nWidth, nHeight));
				}
				oBitmap.Save(sFileName, ImageFormat.Bmp);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DrawChart(e.Graphics, ClientRectangle);
		}

		private void DrawChart(Graphics g, Rectangle oRect)
		{
			if (oRect.Width < 10 || oRect.Height < 10) return;
			GraphPane oPane = new GraphPane(oRect, m_oTitles.Count > 0 ? m_oTitles[0].Text : "", m_oAxisX.Title.Text, m_oAxisY.Title.Text);
			if (m_oTitles.Count > 0 && m_oTitles[0].Font != null)
			{
				oPane.Title.FontSpec.Family = m_oTitles[0].Font.FontFamily.Name;
			}
			Adornments.GradientBackground oBack = Background as Adornments.GradientBackground;
			oPane.Fill = oBack != null ? new Fill(oBack.ColorFrom, Color.White, 90F) : new Fill(Color.White);
			oPane.Border.IsVisible = Border != null;
			if (Border != null) oPane.Border.Color = Border.Color;

			int nPoints = m_oData.Points;
			int nSeries = Math.Max(Math.Max(m_oRandomData.Series, m_oSeries.Count), m_oData.Y.m_oSeries.Count);
			bool bStacked = false;
			for (int s = 0; s < nSeries; s++)
			{
				SeriesAttributes oAttr = s < m_oSeries.Count ? m_oSeries[s] : null;
				double[] aValues = new double[nPoints];
				for (int p = 0; p < nPoints; p++) aValues[p] = m_oData.Y[s, p];
				Color oColor = oAttr != null && !oAttr.Color.IsEmpty ? oAttr.Color : s_aPalette[s % s_aPalette.Length];
				// BarShape, MarkerShape, Pattern, AlternateColor, Line and PointLabels are never
				// read in this stub. ChartFX honours them, for example showing each bar's value
				// when PointLabels.Visible is set.
				BarItem oBar = oPane.AddBar(oAttr != null ? oAttr.Text : "", null, aValues, oColor);
				oBar.Bar.Fill = oAttr != null && oAttr.FillMode == FillMode.Solid ? new Fill(oColor) : new Fill(Color.White, oColor, 0F);
				bStacked |= oAttr != null && oAttr.Stacked;
			}
			oPane.BarSettings.Type = bStacked ? BarType.Stack : BarType.Cluster;

			string[] aLabels = new string[nPoints];
			for (int p = 0; p < nPoints; p++) aLabels[p] = m_oAxisX.Labels[p] ?? (p + 1).ToString();
			oPane.XAxis.Type = AxisType.Text;
			oPane.XAxis.Scale.TextLabels = aLabels;
			oPane.YAxis.Scale.Min = 0;
			oPane.Legend.IsVisible = nSeries > 0;
			oPane.AxisChange(g);
			oPane.Draw(g);
		}
	}
}

namespace ChartFX.WinForms.Adornments
{
	public enum SimpleBorderType { Simple, Color, Etched, Bevel, ThreeD }

	public class BackgroundBase { }

	public class GradientBackground : BackgroundBase
	{
		public Color ColorFrom;
	}

	public class BorderBase
	{
		internal Color Color;
	}

	public class SimpleBorder : BorderBase
	{
		public SimpleBorder(SimpleBorderType eType, Color oColor) { Color = oColor; }
	}
}
