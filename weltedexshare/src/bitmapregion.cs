/*
 * Shapes a form or button to the opaque part of a bitmap by turning the bitmap into a GraphicsPath
 * and setting it as the control's Region. The colour of the top-left pixel counts as transparent,
 * and every other pixel joins the visible shape.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace weltedex.share
{
    public class BitmapRegion
    {
        public BitmapRegion()
        {
        }

        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            // Does nothing when either argument is null; any control other than a form or button
            // is only resized.
            if (control == null || bitmap == null) return;

            control.Width = bitmap.Width; control.Height = bitmap.Height;
            if (control is Form)
            {
                Form f = (Form)control;
                // The form is enlarged past the bitmap size and made borderless before the region
                // is applied.
                f.Width += 15; f.Height += 35;
                f.FormBorderStyle = FormBorderStyle.None;
               
                f.BackgroundImage = bitmap;
                GraphicsPath path = CalculateControlGraphicsPath(bitmap);
                System.Version osVer = Environment.OSVersion.Version;
                // Only for OS version 5.0 is the region shifted by the frame border and caption
                // height; every other version uses the path unmoved.
                if ( osVer.Major == 5 && osVer.Minor == 0 )
                {
                    f.Region = new Region(path);
                    f.Region.Translate(SystemInformation.FrameBorderSize.Width - 1,
                                SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height - 1);
                }
                else if ( osVer.Major == 5 && osVer.Minor == 1 )
                {
                    f.Region = new Region(path);
                }
                else if ( osVer.Major == 5 && osVer.Minor == 2 )
                {
                    f.Region = new Region(path);
                }
                else
                {
                    f.Region = new Region(path);
                }
            }
            else if (control is Button)
            {
                Button b = (Button)control;
                b.Text = "";
                b.Cursor = Cursors.Hand;
                b.BackgroundImage = bitmap;
                GraphicsPath path = CalculateControlGraphicsPath(bitmap);
                b.Region = new Region(path);
            }
        }

        private static GraphicsPath CalculateControlGraphicsPath( Bitmap bitmap)
        {
            // Scans each row for runs of non-transparent pixels and adds each run as a
            // one-pixel-high rectangle. For a row T O O T O, this gives column 1 width 2 and
            // column 4 width 1.
            GraphicsPath path = new GraphicsPath();
            Color colorTransparent = bitmap.GetPixel(0, 0);
            int colOpaquePixel = 0;
            for (int row = 0; row < bitmap.Height; ++row)
            {
                colOpaquePixel = 0;
                for (int col = 0; col < bitmap.Width; ++col)
                {
                    if (bitmap.GetPixel(col, row) != colorTransparent)
                    {
                        colOpaquePixel = col;
                        int colNext = col;
                        for (colNext = colOpaquePixel; colNext < bitmap.Width; ++colNext)
                            if (bitmap.GetPixel(colNext, row) == colorTransparent)
                                break;

                        path.AddRectangle(new Rectangle(colOpaquePixel, row, colNext - colOpaquePixel, 1));
                        // col now points at the transparent pixel that ended the run, or at the
                        // width, and the loop increment steps past it.
                        col = colNext;
                    }
                }
            }

            return path;
        }
    }
}
