/*
 * A Screen for a VoD player that keeps the drawing area equal to the control's size. It plays the
 * first file dropped on it and toggles the player's window size on double-click. It also formats
 * play times as hours, minutes and seconds.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Player.UI;
using Player.Channel;
using Player.Resources;

namespace Player.UI
{
	public class VoDPlayerScreen : Screen
	{
		private VoDPlayer vodPlayer = null;
		private PMAProperties pmaProperties = null;
		private long recordingTime = 0;
		/// <summary>
		/// The drawing area starts as the whole control, and the Resize handler keeps it that way.
		/// </summary>
		public VoDPlayerScreen(ChannelBase channel, VoDPlayer player)
			: base(channel)
		{
			this.vodPlayer = player;
			this.screenX = 0;
			this.screenY = 0;
			this.screenWidth = this.Width;
			this.screenHeight = this.Height;
			// This is the private initialize of this class; the base class's initialize has
			// already run in the base constructor.
			initialize();
		}

		private void initialize()
		{
			this.Resize += new EventHandler(VoDPlayerScreen_Resize);
			this.DoubleClick += new EventHandler(VoDPlayerScreen_DoubleClick);
			this.MouseUp += new MouseEventHandler(VoDPlayerScreen_MouseUp);
			this.AllowDrop = true;
			this.DragEnter += new DragEventHandler(this.Screen_DragEnter);
			this.DragOver += new DragEventHandler(this.Screen_DragOver);
			this.DragDrop += new DragEventHandler(this.Screen_DragDrop);
			this.BackgroundImage = Player.Resources.PlayerResources.Screen;
		}

		private void VoDPlayerScreen_Resize(Object sender, EventArgs e)
		{
			screenWidth = this.Width;
			screenHeight = this.Height;
		}

		public void setCurrentPlayTime(long current)
		{
		}

		/// <summary>
		/// Milliseconds are truncated to whole seconds, then recordingTime is added as seconds.
		/// Example: 3,725,000 gives 3725 s, hour 1, remainder 125, minute 2, second 5, so
		/// "01:02:05". Hours do not wrap, so 100 hours give "100:00:00".
		/// </summary>
		public String durationTimeToString(long current)
		{
			current /= 1000;
			current += recordingTime;
			String str = null;
			long hour = current / 3600;
			long minute;
			long second = current % 3600;
			minute = second / 60;
			second = second % 60;

			// 시
			if (hour < 10)
			{
				str = "0" + hour + ":";
			}
			else
			{
				str = hour + ":";
			}

			// 분
			if (minute < 10)
			{
				str = str + "0" + minute + ":";
			}
			else
			{
				str = str + minute + ":";
			}

			// 초
			if (second < 10)
			{
				str = str + "0" + second;
			}
			else
			{
				str = str + second;
			}
			return str;
		}

		public void setPMAProperties(PMAProperties prop)
		{
			this.pmaProperties = prop;
		}

		private void Screen_DragEnter(object sender, DragEventArgs e)
		{
			// Every drag is accepted as a copy; the drop handler checks for files.
			e.Effect = DragDropEffects.Copy;
		}

		private void Screen_DragOver(object sender, DragEventArgs e)
		{
		}

		private void Screen_DragDrop(object sender, DragEventArgs e)
		{
			// Only the first dropped file is played.
			string[] strArr = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			if (strArr == null || strArr.Length <= 0)
				return;
			Trace.WriteLine("DragDrop >> " + strArr[0]);
			if (vodPlayer != null)
			{
#pragma warning disable 0219
				vodPlayer.Start(strArr[0]);
#pragma warning restore 0219
			}
		}

		/// <summary>
		/// Double Click
		///		-. Toggles the window size
		/// </summary>
		private void VoDPlayerScreen_DoubleClick(object sender, EventArgs e)
		{
			if (vodPlayer == null)
			{
				return;
			}
			// Outside full screen the window size is shown, otherwise it is hidden.
			if (vodPlayer.FullScreen == false)
			{
				vodPlayer.showWindowSize();
			}
			else
			{
				vodPlayer.hideWindowSize();
			}
		}

		private void VoDPlayerScreen_MouseUp(object sender, MouseEventArgs e)
		{
			if (vodPlayer == null)
			{
				return;
			}
			// Left-button releases are ignored.
			if (e.Button.Equals(MouseButtons.Left))
			{
				return;
			}
			if (vodPlayer.FullScreen) // Full Screen
			{
			}
			else   // Normal
			{
			}
		}
	}
}
