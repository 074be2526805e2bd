/*
 * Keeps its own copy of the first w*h*3 bytes of src, three bytes per pixel, together with the
 * size and timestamp; a shorter src throws.
 */
using System;

namespace Player.Video
{
	public class BmpSource
	{
		public int TimeStamp;
		public int Width;
		public int Height;
		public byte[] Data;

		public BmpSource(byte[] src, int w, int h, int time)
		{
			this.Width = w;
			this.Height = h;
			this.TimeStamp = time;

			this.Data = new byte[w*h*3];

			System.Array.Copy(src, 0, this.Data, 0, this.Data.Length);
		}
	}
}
