/*
 * A flat 31x31 Label that acts as an image button, swapping BackgroundImage among normal, hover,
 * pressed and disabled bitmaps on mouse and enabled-state events. Most setters only store a
 * bitmap. setNormalImage and setDisableImage also show theirs when it suits the current enabled
 * state. A handler whose bitmap is missing leaves the current image unchanged, and errors from
 * assigning the image are swallowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Player.UI
{
	public class ModeButton : Label
	{
		/// <summary>
		/// True between MouseDown and MouseUp, including while the button is disabled.
		/// </summary>
		public bool isMouseDown;

		private Bitmap clickImage;

		private Bitmap normalImage;

		private Bitmap disableImage;

		private Bitmap hoverImage;

		public ModeButton()
		{
			this.initialize();
		}

		private void initialize()
		{
			base.Location = new System.Drawing.Point(0, 0);
			base.Size = new System.Drawing.Size(31, 31);
			base.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MouseEnter += new EventHandler(this.ModeButton_MouseEnter);
			this.MouseLeave += new EventHandler(this.ModeButton_MouseLeave);
			this.MouseDown += new MouseEventHandler(this.ModeButton_MouseDown);
			this.MouseUp += new MouseEventHandler(this.ModeButton_MouseUp);
			this.EnabledChanged += new EventHandler(this.ModeButton_EnabledChanged);
		}

		public void setClickImage(Bitmap bmp)
		{
			this.clickImage = bmp;
		}

		public void setDisableImage(Bitmap bmp)
		{
			this.disableImage = bmp;
			// The disabled bitmap is shown at once only if the button is already disabled.
			if (base.Enabled)
			{
				return;
			}
			try
			{
				this.BackgroundImage = this.disableImage;
			}
			catch (Exception)
			{
			}
		}

		public void setHoverImage(Bitmap bmp)
		{
			this.hoverImage = bmp;
		}

		public void setNormalImage(Bitmap bmp)
		{
			this.normalImage = bmp;
			// The normal bitmap is skipped only while disabled and with a disabled bitmap and
			// background already showing; otherwise it replaces the current image, even on a
			// disabled button.
			if (this.disableImage != null && !base.Enabled && this.BackgroundImage != null)
			{
				return;
			}
			try
			{
				this.BackgroundImage = this.normalImage;
			}
			catch (Exception)
			{
			}
		}

		private void ModeButton_EnabledChanged(object sender, EventArgs e)
		{
			if (base.Enabled)
			{
				if (this.normalImage == null)
				{
					return;
				}
				try
				{
					this.BackgroundImage = this.normalImage;
				}
				catch (Exception)
				{
				}
			}
			else
			{
				if (this.disableImage == null)
				{
					return;
				}
				try
				{
					this.BackgroundImage = this.disableImage;
				}
				catch (Exception)
				{
				}
			}
		}

		private void ModeButton_MouseDown(object sender, MouseEventArgs e)
		{
			// Focus and isMouseDown are set before the enabled check, so a disabled button still
			// takes focus.
			base.Focus();
			this.isMouseDown = true;
			if (!base.Enabled)
			{
				return;
			}
			if (this.clickImage == null)
			{
				return;
			}
			try
			{
				this.BackgroundImage = this.clickImage;
			}
			catch (Exception)
			{
			}
		}

		private void ModeButton_MouseEnter(object sender, EventArgs e)
		{
			if (!base.Enabled)
			{
				return;
			}
			if (this.hoverImage == null)
			{
				return;
			}
			try
			{
				this.BackgroundImage = this.hoverImage;
			}
			catch (Exception)
			{
			}
		}

		private void ModeButton_MouseLeave(object sender, EventArgs e)
		{
			if (!base.Enabled)
			{
				return;
			}
			if (this.normalImage == null)
			{
				return;
			}
			try
			{
				this.BackgroundImage = this.normalImage;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Release restores the normal bitmap, not the hover one, even when the pointer is still
		/// over the button.
		/// </summary>
		private void ModeButton_MouseUp(object sender, MouseEventArgs e)
		{
			this.isMouseDown = false;
			if (!base.Enabled)
			{
				return;
			}
			try
			{
				if (this.normalImage != null)
				{
					this.BackgroundImage = this.normalImage;
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
