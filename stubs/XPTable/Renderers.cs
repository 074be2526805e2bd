// Stand-in for XPTable's header renderers (plain and gradient), written from the callers in this repo.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Renderers
{
	public interface IRenderer
	{
		Font Font { get; set; }
	}

	public interface IHeaderRenderer : IRenderer
	{
		/// <summary>nSort: 0 unsorted, 1 ascending, -1 descending. oFont is used when Font is null.</summary>
		void PaintHeader(Graphics g, Rectangle oRect, Column oColumn, Font oFont, int nSort);
	}

	public abstract class Renderer : IRenderer
	{
		public Font Font { get; set; }

		internal void PaintHeaderText(Graphics g, Rectangle oRect, Column oColumn, Font oFont, int nSort)
		{
			using(StringFormat oFormat = new StringFormat(StringFormatFlags.NoWrap))
			{
				oFormat.LineAlignment = StringAlignment.Center;
				oFormat.Trimming = StringTrimming.EllipsisCharacter;
				oFormat.Alignment = oColumn.Alignment == ColumnAlignment.Center ? StringAlignment.Center :
					oColumn.Alignment == ColumnAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
				Rectangle oText = new Rectangle(oRect.X + 3, oRect.Y, oRect.Width - (nSort != 0 ? 16 : 6), oRect.Height);
				g.DrawString(oColumn.Text ?? "", Font ?? oFont, SystemBrushes.ControlText, oText, oFormat);
			}
			if(nSort != 0 && oRect.Width > 16)
			{
				int x = oRect.Right - 10, y = oRect.Y + oRect.Height / 2;
				Point[] oArrow = nSort > 0
					? new Point[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) }
					: new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
				g.FillPolygon(SystemBrushes.ControlDark, oArrow);
			}
			g.DrawLine(SystemPens.ControlDark, oRect.Right - 1, oRect.Y, oRect.Right - 1, oRect.Bottom - 1);
			g.DrawLine(SystemPens.ControlDark, oRect.X, oRect.Bottom - 1, oRect.Right - 1, oRect.Bottom - 1);
		}
	}

	internal class FlatHeaderRenderer : Renderer, IHeaderRenderer
	{
		public void PaintHeader(Graphics g, Rectangle oRect, Column oColumn, Font oFont, int nSort)
		{
			g.FillRectangle(SystemBrushes.Control, oRect);
			PaintHeaderText(g, oRect, oColumn, oFont, nSort);
		}
	}

	public class GradientHeaderRenderer : Renderer, IHeaderRenderer
	{
		public void PaintHeader(Graphics g, Rectangle oRect, Column oColumn, Font oFont, int nSort)
		{
			if(oRect.Width <= 0 || oRect.Height <= 0)
				return;
			// The gradient always runs between these two fixed system colours in this stub,
			// whereas XPTable's GradientHeaderRenderer takes them from its StartColor and EndColor
			// properties.
			using(LinearGradientBrush oBrush = new LinearGradientBrush(oRect, SystemColors.ControlLightLight, SystemColors.ControlDark, LinearGradientMode.Vertical))
				g.FillRectangle(oBrush, oRect);
			PaintHeaderText(g, oRect, oColumn, oFont, nSort);
		}
	}
}
