/*
 * Builds a GDI+ Region from a bitmap by scanning it one row at a time, reading each pixel as a
 * 32-bit ARGB value and joining each horizontal run of kept pixels into one 1-pixel-high rectangle
 * on a GraphicsPath. The mode picks whether the runs are pixels that differ from the key colour or
 * pixels that equal it. The bitmap is locked for reading while it is scanned, and the path is
 * turned into the returned Region.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Player
{
    public class BitmapToRegion
    {
        /// <summary>
        /// This class only contains static methodes, so forbid instantiating.
        /// </summary>
        private BitmapToRegion()
        {
        }

        public static Region Convert( Bitmap bitmap, Color transparencyKey, TransparencyMode mode )
        {
            if( bitmap == null )
            {
                throw new ArgumentNullException( "Bitmap", "Bitmap cannot be null!" );
            }

            // When true the test flips, so pixels equal to the key become the region and every
            // other colour is left out.
            bool colorKeyOpaque = (mode == TransparencyMode.ColorKeyOpaque);

            GraphicsUnit units = GraphicsUnit.Pixel;
            RectangleF brect = bitmap.GetBounds( ref units );
            Rectangle lockRect = new Rectangle( (int)brect.Left, (int)brect.Top, (int)brect.Width, (int)brect.Height );
            // Packs the key as A<<24|R<<16|G<<8|B, the same layout a Format32bppArgb pixel has
            // when read as a little-endian uint, so pixels can be compared with one integer test.
            uint transColor = (uint)transparencyKey.A << 24 | (uint)transparencyKey.R << 16 |
                (uint)transparencyKey.G << 8 | transparencyKey.B;

            BitmapData lckData = bitmap.LockBits( lockRect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );
            unsafe
            {
                uint* pixelPtr = (uint*)lckData.Scan0.ToPointer();
                int height = (int)brect.Height;
                int width = (int)brect.Width;
                GraphicsPath grPath = new GraphicsPath();
                for( int y = 0; y < height; y++ )
                {
                    // Each row starts at Scan0 plus y times Stride, because Stride can be larger
                    // than width times four.
                    byte* rowStart = (byte*)pixelPtr;
                    int x = 0;
                    while( x < width )
                    {
                        // For example, a 5-pixel row K,A,A,K,A in the default mode yields
                        // rectangles (1,y,2,1) and (4,y,1,1). The pixel that ends a run is stepped
                        // over by the increment below without a second test.
                        if( colorKeyOpaque ^ *pixelPtr != transColor )
                        {
                            int x0 = x;

                            while( ( x < width ) && colorKeyOpaque ^ *pixelPtr != transColor )
                            {
                                x++;
                                pixelPtr++;
                            }

                            grPath.AddRectangle( new Rectangle( x0, y, x - x0, 1 ) );
                        }

                        x++;
                        pixelPtr++;
                    }

                    // Jumping from the saved row start resets the pointer even when the step after
                    // a run's last pixel has moved it past the row's end.
                    pixelPtr = (uint*)( rowStart + lckData.Stride );                    
                }

                Region region = new Region(grPath);                
                grPath.Dispose();
                bitmap.UnlockBits(lckData);                              

                return region;
            }
        }
    }
}
