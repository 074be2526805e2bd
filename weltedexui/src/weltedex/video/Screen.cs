/*
 * Shows raw video frames on a Label-based control. A caller passes drawImage a pointer to 24-bit
 * RGB pixels with the frame's width and height. createSnapShot copies those pixels into a new
 * Bitmap and stores it in the bitmap field. The control is then invalidated so that Screen_Paint
 * draws the stored bitmap, stretched to the control's size. Clear drops the bitmap and repaints,
 * and setInit zeroes the stored frame size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace weltedex.video
{
	//////////////////////////////////////////////////////////////////////
	// Represents a screen which a Camera draws its images onto.        //
	//////////////////////////////////////////////////////////////////////
	public class Screen : System.Windows.Forms.Label
	{
		//property
		public int SCREEN_X { get { return 0; } set { } }
		public int SCREEN_Y { get { return 0; } set { } }
		/// <summary>
		/// Both values are the control size minus interWidth/interHeight, so Width 320 with
		/// interWidth 20 gives 300. The setters discard what they are given.
		/// </summary>
		public int SCREEN_WIDTH { get { return this.Width - interWidth; } set { } }
		public int SCREEN_HEIGHT { get { return this.Height - interHeight; } set { } }

		protected bool isDrag = false;
		protected Point pointMouseDown;

		private Bitmap bitmap = null;
		private Brush brush;
		private Pen pen;

		private bool init = false;
		private int id = -1;

		private bool isDraw = true;

		private bool isCreate = false;

		public enum FixSize
		{
			None = 0,
			X_1,
			X_2,
		};
		
		public enum ResizeMode
		{
			Full = 0,
			Preserve,
		};

		protected bool isFixSize = false;
		public FixSize enFixSize = FixSize.None;

		/// <summary>
		/// Static, so one mode is shared by every Screen.
		/// </summary>
		public static ResizeMode enResizeMode = ResizeMode.Full;
		public static ResizeMode enPrevResizeMode = ResizeMode.Full;

		protected string time = "";
		protected string info = "";

		private int width = 0;
		private int height = 0;
		public int screenX = 0;
		public int screenY = 0;
		public int screenWidth = 0;
		public int screenHeight = 0;

		public int interWidth = 0;
		public int interHeight = 0;

		private SolidBrush titleBrush = new SolidBrush(Color.White);
		private Bitmap titleBitmap;
		private Font titleFont = new Font("Arial", 14, FontStyle.Bold);
		private Font titleFont2 = new Font("Arial", 20, FontStyle.Bold);
		private Font titleFont3 = new Font("Arial", 30, FontStyle.Bold);
		
		private bool backgroundIsDataEmpty = false;
		/// <summary>
		/// 필요한 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Screen()
		{
			InitializeComponent();
			try
			{
				// With double buffering and user painting, Screen_Paint draws off-screen without a
				// separate background erase. ResizeRedraw repaints the stretched frame whenever
				// the control changes size.
				this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				this.SetStyle(ControlStyles.DoubleBuffer, true);
				this.SetStyle(ControlStyles.UserPaint, true);
				this.SetStyle(ControlStyles.ResizeRedraw, true);
			}
			catch (System.Exception e)
			{
				System.Diagnostics.Trace.WriteLine("[Screen Catch] " + e.ToString());
			}
			initialize();
		}

		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		private void initialize()
		{
			this.SuspendLayout();

			this.Location = new System.Drawing.Point(0, 0);
			this.Size = new System.Drawing.Size(100, 100);
			this.Name = "Screen";

			this.Paint += new PaintEventHandler(Screen_Paint);
			this.Click += new EventHandler(Screen_Click);
			this.ResumeLayout(false);
		}

		public void resetDrawing()
		{
			screenX = SCREEN_X;
			screenY = SCREEN_Y;
			screenWidth = SCREEN_WIDTH;
			screenHeight = SCREEN_HEIGHT;
		}

		public void setIsDraw(bool flag)
		{
			isDraw = flag;

			// Blocks the caller, polling every millisecond, for as long as isCreate is true.
			while (isCreate)
			{
				System.Threading.Thread.Sleep(1);
			}
		}

		public void setInfo(string str)
		{
			info = str;
		}

		public void drawImage(IntPtr ptr, int w, int h)
		{
			// The size must be stored before createSnapShot, which reads width and height to size
			// the bitmap and step through the rows.
			width = w;
			height = h;

			createSnapShot(ptr);
			// the snapshot thread draws; the control repaints on the window's thread
			if (InvokeRequired) BeginInvoke(new MethodInvoker(Invalidate)); else Invalidate();
		}

		private void Cleanup()
		{
			isDraw = false;
		}

		public void createSnapShot(IntPtr source)
		{
			// A zero pointer, or a zero width or height, keeps the previous bitmap and builds
			// nothing.
			if (source == IntPtr.Zero) return;

			// 짝! 설명: 캡쳐되기전에 이상하게 screen 이 초기화됨
			if (width == 0 || height == 0)
				return;

			// copied row by row: Mono's libgdiplus does not draw a 24-bit bitmap made over outside memory
			Bitmap oBitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			System.Drawing.Imaging.BitmapData oData = oBitmap.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, oBitmap.PixelFormat);
			// Source rows are tightly packed at width*3 bytes, but destination rows are Stride
			// bytes apart. For example, width 5 gives 15-byte source rows, while GDI+ pads each
			// bitmap row to a multiple of four, 16 bytes.
			byte[] oRow = new byte[width * 3];
			for (int y = 0; y < height; y++)
			{
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr(source.ToInt64() + y * oRow.Length), oRow, 0, oRow.Length);
				System.Runtime.InteropServices.Marshal.Copy(oRow, 0, new IntPtr(oData.Scan0.ToInt64() + y * oData.Stride), oRow.Length);
			}
			oBitmap.UnlockBits(oData);
			// The finished frame is assigned only after UnlockBits, so Screen_Paint sees either
			// the old bitmap or the complete new one.
			bitmap = oBitmap;
		}

		private void Screen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (bitmap == null)
			{
				return;
			}
			try
			{
				// The frame is scaled to the whole control, without keeping its aspect ratio.
				e.Graphics.DrawImage(bitmap, 0, 0, this.Width, this.Height);
			}
			catch (System.Exception exception)
			{
				System.Diagnostics.Trace.WriteLine(exception.Message);
			}
		}

		private void Screen_Click(object sender, System.EventArgs e)
		{
			this.Focus();
		}

		public bool getIsDraw()
		{
			return isDraw;
		}

		public void setInit()
		{
			// A later direct call to createSnapShot returns without drawing until width and height
			// are set again, as drawImage does.
			width = 0;
			height = 0;
		}

		public void Clear()
		{
			// With bitmap null, Screen_Paint returns without drawing.
			bitmap = null;
			if (InvokeRequired) BeginInvoke(new MethodInvoker(Invalidate)); else Invalidate();
		}
	}
}
