/*
 * A borderless, always-on-top black window kept out of the taskbar, whose Paint handler draws a
 * 2-pixel gray frame along its edges; double buffering is switched on only when outside code calls
 * initDoubleBuffering.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

public class Form1 : System.Windows.Forms.Form
{
	private System.ComponentModel.Container components = null;

	public Form1()
	{
		InitializeComponent();
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		// 
		// Form1
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
		this.BackColor = System.Drawing.Color.Black;
		this.ClientSize = new System.Drawing.Size(744, 528);
		this.ControlBox = false;
		this.ForeColor = System.Drawing.Color.Red;
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "Form1";
		this.ShowInTaskbar = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		this.Text = "Form1";
		this.TopMost = true;

		this.Paint += new PaintEventHandler(this.Form1_Paint);
	}

/// <summary>
/// With no border, Width and Height equal the client size, so on the 744 by 528 client the right
/// strip starts at x 742 and the bottom strip at y 526.
/// </summary>
private void Form1_Paint(object sender, PaintEventArgs e)
{
	Brush brush = new SolidBrush(Color.Gray);
	Pen pen = new Pen(brush, 2);
	
	e.Graphics.DrawRectangle(pen, 0, 0, this.Width, 2);
	e.Graphics.DrawRectangle(pen, 0, 0, 2, this.Height);
	e.Graphics.DrawRectangle(pen, this.Width-2, 0, 2, this.Height);
	e.Graphics.DrawRectangle(pen, 0, this.Height-2, this.Width, 2);
}

	/// <summary>
	/// Call before the form is shown; ResizeRedraw makes the frame repaint when the size changes.
	/// </summary>
	public void initDoubleBuffering()
	{
		this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
		this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
		this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
		this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
	}

}
