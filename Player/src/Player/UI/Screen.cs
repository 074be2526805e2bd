/*
 * A Label-based video surface that hands raw frames to DrawNative. Each drawImage call creates the
 * native surface, resizes its back buffer or draws into the screen rectangle given by screenX,
 * screenY, screenWidth and screenHeight. The isDraw and isCreate flags let Dispose and setIsDraw
 * stop drawing and wait for a drawImage call in progress. createSnapShot copies the last frame
 * into a bitmap and posts onSnapshot to the window thread, which saves it to a user-chosen file.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Player.UI
{
	public class Screen : Label
	{
		// Variable declarations
		private int id = -1;
		/// <summary>
		/// Together with id &lt; 0, decides whether the next drawImage must create the native
		/// surface.
		/// </summary>
		private bool init = false;
		/// <summary>
		/// Volatile so a change made by Dispose or setIsDraw is seen by a thread inside drawImage;
		/// while false, drawImage draws nothing.
		/// </summary>
		private volatile bool isDraw = true;
		private DrawNative.Rect rect = new DrawNative.Rect();
		protected Player.Channel.ChannelBase channel = null;
		/// <summary>
		/// True while drawImage runs; Dispose and setIsDraw spin on it before going on.
		/// </summary>
		private volatile bool isCreate = false;
		/// <summary>
		/// Frame size the native back buffer was last built for; zero means no frame yet, so
		/// createSnapShot does nothing.
		/// </summary>
		private int width = 0;
		private int height = 0;
		/// <summary>
		/// Drawing area in client coordinates; drawImage skips the frame when its width or height
		/// is zero or less.
		/// </summary>
		public int screenX = 0;
		public int screenY = 0;
		public int screenWidth = 0;
		public int screenHeight = 0;
		/// <summary>
		/// Holds a snapshot from createSnapShot until onSnapshot saves or drops it.
		/// </summary>
		private Bitmap bitmap = null;
		protected string time = "";
		protected string info = "";
		public Screen()
		{
			try
			{
				this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				this.SetStyle(ControlStyles.DoubleBuffer, true);
				this.SetStyle(ControlStyles.UserPaint, true);
				this.SetStyle(ControlStyles.ResizeRedraw, true);
			}
			catch (Exception e)
			{
				Trace.WriteLine("[Screen Catch] " + e.ToString());
			}

			initialize();
		}

		public Screen(Player.Channel.ChannelBase channel)
		{
			this.channel = channel;
			try
			{
				this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				this.SetStyle(ControlStyles.DoubleBuffer, true);
				this.SetStyle(ControlStyles.UserPaint, true);
				this.SetStyle(ControlStyles.ResizeRedraw, true);
			}
			catch (Exception e)
			{
				Trace.WriteLine("[Screen Catch] " + e.ToString());
			}

			initialize();
		}

		public void setChannel(Player.Channel.ChannelBase channel)
		{
			this.channel = channel;
		}

		private void initialize()
		{
			GCHandle handle = GCHandle.Alloc(this.rect, GCHandleType.Pinned);

			//--------------------------------------------------------------------------------
			// Basic Setting
			//--------------------------------------------------------------------------------
			this.SuspendLayout();
			this.Location = new Point(0, 0);
			this.Size = new System.Drawing.Size(100, 100);
			this.Name = "Screen";
			this.BackColor = Color.Transparent;

			//--------------------------------------------------------------------------------
			// Event
			//--------------------------------------------------------------------------------
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Screen_Paint);
			this.Click += new System.EventHandler(this.Screen_Click);

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Stops drawing, waits for any drawImage call in progress to return, then releases the
		/// native surface before the base dispose; all exceptions are swallowed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				isDraw = false;
				// Makes the cleared isDraw visible before isCreate is read.
				Thread.MemoryBarrier();

				while (isCreate)
				{
					Thread.Sleep(1);
				}

				if (id >= 0)
				{
					DrawNative.SafeRelease(id);
					id = -1;
				}
				base.Dispose(disposing);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// When flag is false, drawImage calls made after this returns draw nothing.
		/// </summary>
		public void setIsDraw(bool flag)
		{
			this.isDraw = flag;
			Thread.MemoryBarrier();

			while (isCreate)
			{
				Thread.Sleep(1);
			}
		}

		public void setInfo(string str)
		{
			info = str;
		}

		/// <summary>
		/// ptr points to a w by h frame. The first call only creates the surface and drops that
		/// frame. A new size rebuilds the back buffer, and a failed rebuild drops the frame. The
		/// frame is also dropped while the control cannot take focus.
		/// </summary>
		public void drawImage(IntPtr ptr, int w, int h)
		{
			try
			{
				// Set before isDraw is tested, so a Dispose that clears isDraw after this point
				// sees the call as busy and waits.
				isCreate = true;
				Thread.MemoryBarrier();
				if (isDraw == false || CanFocus == false)
				{
					return;
				}

				try
				{
					// Example: the first 640x240 frame sets id from InitDD, stores 640 and 240 and
					// returns; a later 720x480 frame takes the branch below.
					if (init == false || id < 0)
					{
						init = true;
						id = DrawNative.InitDD(this.Handle, w, h);
						width = w; height = h;
						return;
					}
					else if (width != w || height != h)
					{
						// On failure, width and height keep the old size, so the next frame
						// retries the rebuild.
						bool ret = DrawNative.CreateBackBuffer(id, w, h);
						if (ret)
						{
							Trace.WriteLine("Change Size Success");
						}
						else
						{
							Trace.WriteLine("Change Size Fail");
							return;
						}
					}
				}
				catch (Exception e)
				{
					Trace.WriteLine("[Screen Init] " + e.ToString());
					return;
				}

				if (id < 0)
				{
					return;
				}

				System.Drawing.Size size = new Size(screenWidth, screenHeight);
				if (size.Width <= 0 || size.Height <= 0)
				{
					return;
				}

				// If the control's client origin is at screen point (100, 50) and screenX is 0,
				// Left becomes 100 and Right becomes 100 + screenWidth.
				Rectangle rectPt = new Rectangle(PointToScreen(new Point(screenX, screenY)), size);
				rect.Left = rectPt.Left;
				rect.Top = rectPt.Top;
				rect.Right = rectPt.Right;
				rect.Bottom = rectPt.Bottom;

				isCreate = true;
				DrawNative.Draw(ptr, ref rect, id);
				isCreate = false;
				// Recorded only after a draw succeeds.
				width = w;
				height = h;
			}
			catch (Exception)
			{
				isCreate = false;
			}
			finally
			{
				isCreate = false;
			}
		}

		private void Cleanup()
		{
			this.isDraw = false;
		}

		/// <summary>
		/// Create SnapShot
		/// </summary>
		public void createSnapShot(IntPtr source)
		{
			if (source == IntPtr.Zero)
			{
				return;
			}
			// The frame is taken to be the last drawn size.
			if (width == 0 || height == 0)
			{
				return;
			}
			// The caller's buffer holds packed 24-bit rows with no padding, for example 640 pixels
			// wide gives a stride of 1920 bytes. The rows are copied into the bitmap, because Mono's
			// libgdiplus reads a 24-bit buffer handed to the Bitmap constructor as 32-bit pixels.
			bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			// Stride may exceed the row length, for example 321 pixels give 963 bytes per row but
			// a 964-byte stride, so each row is written at y * Stride.
			System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			byte[] row = new byte[width * 3];
			for (int y = 0; y < height; y++)
			{
				Marshal.Copy(new IntPtr(source.ToInt64() + y * row.Length), row, 0, row.Length);
				Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + y * data.Stride), row.Length);
			}
			bitmap.UnlockBits(data);
			// The dialog is shown on the window's thread, which owns this control.
			BeginInvoke(new MethodInvoker(onSnapshot));
		}

		/// <summary>
		/// Runs on the window thread. The bitmap is disposed whether the dialog is confirmed or
		/// cancelled.
		/// </summary>
		public void onSnapshot()
		{
			if (bitmap == null)
			{
				return;
			}

			SaveFileDialog dlg = new SaveFileDialog();
			dlg.InitialDirectory = Application.StartupPath;
			dlg.FileName = "Snapshot.bmp";
			dlg.Filter = "BMP Files(*.bmp)|*.bmp|All Files(*.*)|*.*";
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			dlg.ShowHelp = false;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					string path = dlg.FileName;
					// An existing file is removed before saving over it.
					if (File.Exists(path))
					{
						File.Delete(path);
					}

					// A 640x240 frame is stretched to twice its height, 640x480, when saved.
					if (width == 640 && height == 240)
					{
						// 640 * 480
						Bitmap snapshot = new Bitmap(bitmap, width, height * 2);
						snapshot.Save(path);
						snapshot.Dispose();
						snapshot = null;
					}
					else
					{
						bitmap.Save(path);
					}
				}
				catch (Exception e)
				{
					Trace.WriteLine("[snapshot] " + e.ToString());
				}
				finally
				{
					if (bitmap != null)
					{
						bitmap.Dispose();
						bitmap = null;
					}
				}
			}
			if (dlg != null)
			{
				dlg.Dispose();
				dlg = null;
			}
			if (bitmap != null)
			{
				bitmap.Dispose();
				bitmap = null;
			}
		}

		/// <summary>
		/// Stretches the background image over the whole control.
		/// </summary>
		private void Screen_Paint(object sender, PaintEventArgs e)
		{
			if (BackgroundImage == null)
			{
				return;
			}

			e.Graphics.DrawImage(BackgroundImage, 0, 0, this.Width, this.Height);
		}

		/// <summary>
		/// Focusing the control on click lets it receive keyboard input.
		/// </summary>
		private void Screen_Click(object sender, System.EventArgs e)
		{
			Focus();
		}

		public bool getIsDraw()
		{
			return this.isDraw;
		}

		/// <summary>
		/// Zeroing the size makes the next drawImage rebuild the back buffer, and makes
		/// createSnapShot do nothing until a frame is drawn.
		/// </summary>
		public void setInit()
		{
			width = 0;
			height = 0;
		}
	}
}
