/*
 * Builds a Region from a bitmap by locking its pixels as 32-bit ARGB, adding each row's runs of
 * kept pixels to a GraphicsPath as one-pixel-tall rectangles, and turning that path into a region.
 * With ColorKeyOpaque the kept pixels are those equal to the key; with any other mode they are
 * those that differ from it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace weltedex
{
	/// <summary>
	/// BitmapToRegion : A Bitmap extension that allows the user to set the desired
	/// transparency color and convert the resulting non-transparent area to a region.
	/// </summary>

	public class BitmapToRegion
	{
		private BitmapToRegion()
		{
		}

		public static Region Convert(Bitmap bitmap, Color transparencyKey, TransparencyMode mode)
		{
			if(bitmap == null) throw new ArgumentNullException("Bitmap", "Bitmap cannot be null!");

			bool bAllowTransparency = mode == TransparencyMode.ColorKeyOpaque;
			GraphicsUnit units = GraphicsUnit.Pixel;
			RectangleF rect = bitmap.GetBounds(ref units);

			Rectangle bounds = new Rectangle();
			bounds.X=(int)rect.Left;
			bounds.Y=(int)rect.Top;
			bounds.Width=(int)rect.Width;
			bounds.Height=(int)rect.Height;

			// Packed in the same order as a Format32bppArgb pixel read as a uint, alpha included,
			// so Color.Magenta gives 0xFFFF00FF and only fully opaque magenta pixels match it.
			uint TransparencyKey = (uint)((transparencyKey.A << 24) | (transparencyKey.R << 16) | (transparencyKey.G << 8) | transparencyKey.B);

			BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			
			unsafe
			{
				uint* pPixel = (uint*)bitmapData.Scan0;
				
				int nHeight = (int)rect.Height;
				int nWidth = (int)rect.Width;
				
				GraphicsPath rectPath = new GraphicsPath();
				int i, j;

				for(i = 0; i < nHeight; ++i)
				{
					byte* pPixelLineStart = (byte *)pPixel;

					for(j = 0; j < nWidth; )
					{
						// Here == binds tighter than ^, so the test reads (!bAllowTransparency) ^
						// (pixel equals key).
						if(!bAllowTransparency ^ *pPixel == TransparencyKey)
						{
							int nRectangleStart = j;

							for( ; j < nWidth; ++j, pPixel++)
							{
								if(bAllowTransparency ^ *pPixel == TransparencyKey) break;
							}

							rectPath.AddRectangle(new Rectangle(nRectangleStart, i, j - nRectangleStart, 1));
						}

						// Steps past the pixel that ended the run, which is not kept; any
						// overshoot past the row end is undone because the pointer is rebuilt from
						// the line start and Stride.
						++j;
						pPixel++;
					}

					pPixel = (uint *)(pPixelLineStart + bitmapData.Stride);
				}

				Region region = new Region(rectPath);
				rectPath.Dispose();
				bitmap.UnlockBits(bitmapData);
				return region;
			}
		}
	}
}
