/*
 * A label showing the recording's date and the clock time of the current playback position.
 * setPMAProperties must come first: it supplies the date text and the recording's start as seconds
 * since midnight, which durationTimeToString adds to the playback offset. Once finished is set, by
 * setFinished or by Dispose, setCurrentTime stops updating the text.
 */
using Player.Channel;
using Player.Resources;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Player.UI
{
	public class PlayTimeLabel : Label
	{
		private PMAProperties pmaProperties;

		private long recordingTime;

		private bool finished;

		public PlayTimeLabel()
		{
			this.initialize();
		}

		private void initialize()
		{
			this.Font = new System.Drawing.Font("돋움", 9f, System.Drawing.FontStyle.Bold);
			this.ForeColor = System.Drawing.Color.White;
			base.Location = new System.Drawing.Point(16, 192);
			base.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			base.Name = "timeLabel";
			base.TabIndex = 1;
			base.Text = "";
			base.BackColor = System.Drawing.Color.Red;
			this.BackgroundImage = PlayerResources.PlayTimeBg1;
		}

		protected override void Dispose(bool disposing)
		{
			this.finished = true;
			base.Dispose(disposing);
		}

		/// <summary>
		/// current is in milliseconds. With recordingTime 3723 and current 65000: 65 + 3723 = 3788,
		/// which is 1 h, 3 min, 8 s, giving "01:03:08". Hours do not wrap at 24.
		/// </summary>
		public string durationTimeToString(long current)
		{
			string str;
			long seconds;
			current /= 1000;
			current = current + this.recordingTime;
			long hours = current / 3600;
			seconds = current % 3600;
			long minutes = seconds / 60;
			seconds = seconds % 60;
			if (hours >= 10)
			{
				str = string.Concat(hours, ":");
			}
			else
			{
				str = string.Concat("0", hours, ":");
			}
			if (minutes >= 10)
			{
				str = string.Concat(str, minutes, ":");
			}
			else
			{
				str = string.Concat(str, "0", minutes, ":");
			}
			if (seconds >= 10)
			{
				str = string.Concat(str, seconds);
			}
			else
			{
				str = string.Concat(str, "0", seconds);
			}
			return str;
		}

		/// <summary>
		/// Returns without change while hidden, finished or lacking properties; exceptions are only
		/// logged.
		/// </summary>
		public void setCurrentTime(long current)
		{
			try
			{
				if (!base.Visible)
				{
					return;
				}
				if (this.finished)
				{
					return;
				}
				if (this.pmaProperties == null)
				{
					return;
				}
				base.Text = string.Concat(" ", this.pmaProperties.CreationDateText, " ", this.durationTimeToString(current));
			}
			catch (Exception exception)
			{
				Trace.WriteLine(string.Concat("PlayTimeLabel - ", exception.ToString()));
			}
		}

		public void setFinished(bool flag)
		{
			this.finished = flag;
		}

		/// <summary>
		/// prop must not be null, since its start time is read at once.
		/// </summary>
		public void setPMAProperties(PMAProperties prop)
		{
			this.pmaProperties = prop;
			this.recordingTime = prop.RecordingStartTime;
		}
	}
}
