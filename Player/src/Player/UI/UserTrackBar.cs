/*
 * Draws a track bar from two child labels: a white Bar and an orange Slider that is moved along
 * it. Values become pixels through moveRange, the bar width divided by Maximum. Mouse positions
 * are snapped back to the nearest step through the same factor. SetRange and Resize both recompute
 * moveRange and then re-apply Value, so the slider stays consistent with the current width.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Player.UI
{
	/// <summary>
	/// UserTrackBar.
	/// </summary>

	public class UserTrackBar : Label
	{
		private Label Slider;
		private Label Bar;
		private static int count = 1;
		/// <summary>
		/// Pixels per value step, equal to Bar.Width / Maximum. For example, a 200-pixel bar with
		/// Maximum 100 gives 2.0.
		/// </summary>
		public double moveRange;

		public int Maximum;
		public int Minimum;
		public int val;

		private bool isMouseDown;

		public UserTrackBar()
		{	
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			initialize();

			Value = Minimum;

		}
		private void initialize()
		{
			Slider = new Label();
			Bar = new Label();

			Slider.SuspendLayout();
			Bar.SuspendLayout();

			this.SuspendLayout();

			Slider.Location = new Point(0, 0);
			Slider.Size = new Size(10, 10);
			Slider.BackColor = Color.Orange;
			Slider.MouseDown += new MouseEventHandler(Slider_MouseDown);
			Slider.MouseMove += new MouseEventHandler(Slider_MouseMove);
			Slider.MouseUp += new MouseEventHandler(Slider_MouseUp);

			// The bar is inset 5 pixels, half the slider's width. Resize keeps that margin on both
			// sides by making the bar Width minus 10.
			Bar.Location = new Point(5, 5);
			Bar.Size = new Size(this.Width, 10);
			Bar.BackColor = Color.White;
			Bar.MouseUp += new MouseEventHandler(Bar_MouseUp);
			Bar.MouseDown += new MouseEventHandler(Bar_MouseDown);

			BackColor = Color.Violet;

			Controls.Add(Slider);
			Controls.Add(Bar);

			this.Resize += new EventHandler(UserTrackBar_Resize);
			this.MouseUp += new MouseEventHandler(UserTrackBar_MouseUp);
			
			Slider.ResumeLayout(false);
			Bar.ResumeLayout(false);
			ResumeLayout(false);
		}
		protected override void Dispose(bool disposing)
		{
			// Label을 숨기기
			this.Hide();

			base.Dispose(disposing);
		}
		

		public int Value
		{
			set
			{
				val = value;
				if(val>Maximum)
					val = Maximum;
				if(val<Minimum)
					val = Minimum;

				// The end values are pinned exactly to the bar's ends. Values in between use val *
				// moveRange, kept one pixel inside the bar; with moveRange 2, val 50 gives an x of
				// 100.
				if(val==Maximum)
				{
					Slider.SetBounds(Bar.Bounds.X + Bar.Width - Slider.Width, Bar.Bounds.Y, Slider.Width, Slider.Height);

				}
				else if(val==Minimum)
				{
					Slider.SetBounds(Bar.Bounds.X, Bar.Bounds.Y, Slider.Width, Slider.Height);
				}
				else
				{
					int newX = (int)(val * moveRange);
					if(newX > Bar.Bounds.X + Bar.Width - Slider.Width-1)
						newX = Bar.Bounds.X + Bar.Width - Slider.Width-1;
					if(newX < Bar.Bounds.X +1)
						newX = Bar.Bounds.X +1;
					Slider.SetBounds(newX, Bar.Bounds.Y, Slider.Width, Slider.Height);
				}

				Slider.Invalidate();
			}
			get
			{
				return val;
			}
		}


		public void SetRange(int min, int max)
		{
			Minimum = min;
			Maximum = max;

			// This reads Bar.Width, so it depends on the control's current size. Resize recomputes
			// the factor later anyway.
			moveRange = (double)Bar.Width / max;

			Value = val;
		}

		private void UserTrackBar_Resize(object sender, EventArgs e)
		{
			Bar.SetBounds(Bar.Bounds.X, Bar.Bounds.Y, Width-Bar.Bounds.X*2, Bar.Height);
			moveRange = (double)Bar.Width / Maximum;
			Value = val;

		}

		private void UserTrackBar_MouseUp(Object sender, MouseEventArgs e)
		{
			// A release on the control outside the child labels steps the value up by one, and a
			// right-button release then jumps it to Maximum.
			Value = Value +1;
			if(e.Button == MouseButtons.Right){
				Value = Maximum;
			}
			return;
		}

		private void Slider_MouseDown(Object sender, MouseEventArgs e)
		{
			isMouseDown = true;
		}


		private void Slider_MouseMove(Object sender, MouseEventArgs e)
		{
			if(isMouseDown){

				// Converts the mouse x, which is relative to the slider, into parent coordinates
				// and centres the slider on the cursor.
				int tempX = e.X+Slider.Bounds.X - Slider.Width/2;

				setValue(tempX);
			}
			return;
		}

		/// <summary>
		/// Snaps a pixel position to the nearest step. Step i covers the range (i*moveRange -
		/// moveRange/2, i*moveRange + moveRange/2]. With moveRange 2 and the bar at x 5, posX 6
		/// gives Minimum, while posX 7 falls in (5, 7] and gives 3. Positions past the last step
		/// give Maximum.
		/// </summary>
		public void setValue(int posX){
			if(posX <= moveRange/2 + Bar.Bounds.X){
				Value = Minimum;
				return;
			}

			double offset = 0;

			for(int i=0; i<Maximum; i++){

				offset = i * moveRange;

				if(posX <= offset + (moveRange/2) && posX > offset - (moveRange/2)){

					Value = i;

					return;
				}
			}
			Value=Maximum;
		}

		/// <summary>
		/// Uses the same mapping as setValue, but only returns the step and leaves the slider where
		/// it is.
		/// </summary>
		public int getValueAtPosX(int posX){


			if(posX <= moveRange/2 + Bar.Bounds.X){
				return Minimum;
			}

			double offset = 0;

			for(int i=0; i<Maximum; i++){

				offset = i * moveRange;

				if(posX <= offset + (moveRange/2) && posX > offset - (moveRange/2)){

					return i;
				}
			}
			return Maximum;
		}

		private void Slider_MouseUp(Object sender, MouseEventArgs e)
		{
			isMouseDown = false;
			return;
		}
		private void Bar_MouseUp(Object sender, MouseEventArgs e)
		{
			// e.X is relative to the bar, so a click jumps the slider to the nearest step under
			// the cursor.
			int tempX = e.X;
			setValue(tempX);
				
			return;
		}
		private void Bar_MouseDown(Object sender, MouseEventArgs e)
		{

			return;
		}

		/// <summary>
		/// Exposes the inner labels so that callers can restyle them or attach their own handlers.
		/// </summary>
		public Label getBar(){
			return Bar;
		}

		public Label getSlider(){
			return Slider;
		}


	}
}
