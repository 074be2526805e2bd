/*
 * Builds an information panel for a recorded file: a Label that holds eleven child labels in one
 * column and fills them from a PMAProperties object. The constructor runs initialize once to
 * create, style and place the labels. After that, setPMAProperties can be called any number of
 * times to overwrite their text, and it uses durationTimeToString to format the duration. Every
 * child label shares the same three mouse handlers, which pass its text to the static VoDPlayer
 * tooltip and hide it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Player.Channel;
using Player.Resources;
using Player.StreamHandler;

namespace Player.UI
{
	/// <summary>
	/// A Label used as a container for eleven info labels, stacked 20 px apart on a 216 by 296
	/// background.
	/// </summary>
	public class VoDPlayerFileInfoPanel : Label
	{
		VoDPlayerChannel vodPlayerChannel;
		private string filePath = "/";

		Label labelRecordingDate;
		Label labelRecordingStartTime;
		Label labelRecordingStopTime;
		Label labelFileName;
		Label labelVideoFps;
		Label labelImageSize;
		Label labelVideoCodec;
		Label labelVideoBandwidth;
		Label labelAudioCodec;
		Label labelAudioBandwidth;
		Label labelDuration;
		/// <summary>
		/// Holds the properties from the most recent setPMAProperties call. It is set before any
		/// label is written.
		/// </summary>
		protected PMAProperties pmaProperties;

		public VoDPlayerFileInfoPanel(VoDPlayerChannel channel)
		{
			this.vodPlayerChannel = channel;
			// The channel is stored before initialize runs. initialize builds every child control,
			// so the panel is complete when the constructor returns.
			initialize();
		}
		
		/// <summary>
		/// Only defers to the base Label. The eleven child labels are in Controls, so the base
		/// Control disposal handles them along with the panel.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		private void initialize()
		{
			
			// All labels are created before any is placed, because each label's position is
			// computed from the label above it.
			this.labelRecordingDate = new Label();
			this.labelRecordingStartTime = new Label();
			this.labelRecordingStopTime = new Label();
			this.labelFileName = new Label();
			this.labelVideoFps = new Label();
			this.labelImageSize = new Label();
			this.labelVideoCodec = new Label();
			this.labelVideoBandwidth = new Label();
			this.labelAudioCodec = new Label();
			this.labelAudioBandwidth = new Label();
			this.labelDuration = new Label();

			// Each label is 170 by 14 (tw by th), and sp is the vertical step, so the rows sit at
			// y = 2, 22, 42 and so on down to 202.
			int tw = 170;
			int th = 14;
			int sp = 20;

			// The file name label anchors the column at (0, 2). Every other label copies this X
			// and adds sp to the Y of the label above, so moving this one moves the whole stack.
			labelFileName.Location = new Point(0, 2);
			labelFileName.Size = new Size(tw, th);
			labelFileName.Font = new Font("돋움",10);
			labelFileName.ForeColor = Color.FromArgb(217,240,255);
			// Every label shows its own text as a tooltip on hover. Leaving the label or clicking
			// it hides the tooltip.
			labelFileName.MouseEnter += new EventHandler(this.onShowToolTip);
			labelFileName.MouseLeave += new EventHandler(this.onHideToolTip);
			labelFileName.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelFileName.BackgroundImage = PlayerResources.InfoLabelBg;
			
			labelRecordingDate.Location = new Point(labelFileName.Location.X, labelFileName.Location.Y + sp);
			labelRecordingDate.Size = new Size(tw, th);
			labelRecordingDate.Font = new Font("돋움",10);
			labelRecordingDate.ForeColor = Color.FromArgb(217,240,255);
			labelRecordingDate.MouseEnter += new EventHandler(this.onShowToolTip);
			labelRecordingDate.MouseLeave += new EventHandler(this.onHideToolTip);
			labelRecordingDate.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelRecordingDate.BackgroundImage = PlayerResources.InfoLabelBg;

			labelRecordingStartTime.Location = new Point(labelFileName.Location.X, labelRecordingDate.Location.Y + sp);
			labelRecordingStartTime.Size = new Size(tw, th);
			labelRecordingStartTime.Font = new Font("돋움",10);
			labelRecordingStartTime.ForeColor = Color.FromArgb(217,240,255);
			labelRecordingStartTime.MouseEnter += new EventHandler(this.onShowToolTip);
			labelRecordingStartTime.MouseLeave += new EventHandler(this.onHideToolTip);
			labelRecordingStartTime.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelRecordingStartTime.BackgroundImage = PlayerResources.InfoLabelBg;

			labelRecordingStopTime.Location = new Point(labelFileName.Location.X, labelRecordingStartTime.Location.Y + sp);
			labelRecordingStopTime.Size = new Size(tw, th);
			labelRecordingStopTime.Font = new Font("돋움",10);
			labelRecordingStopTime.ForeColor = Color.FromArgb(217,240,255);
			labelRecordingStopTime.MouseEnter += new EventHandler(this.onShowToolTip);
			labelRecordingStopTime.MouseLeave += new EventHandler(this.onHideToolTip);
			labelRecordingStopTime.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelRecordingStopTime.BackgroundImage = PlayerResources.InfoLabelBg;

			// The recording rows come first and the stream rows follow. Inserting a row here
			// shifts every later label down by sp with no other change.
			labelVideoFps.Location = new Point(labelFileName.Location.X, labelRecordingStopTime.Location.Y + sp);
			labelVideoFps.Size = new Size(tw, th);
			labelVideoFps.Font = new Font("돋움",10);
			labelVideoFps.ForeColor = Color.FromArgb(217,240,255);
			labelVideoFps.MouseEnter += new EventHandler(this.onShowToolTip);
			labelVideoFps.MouseLeave += new EventHandler(this.onHideToolTip);
			labelVideoFps.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelVideoFps.BackgroundImage = PlayerResources.InfoLabelBg;

			labelImageSize.Location = new Point(labelFileName.Location.X, labelVideoFps.Location.Y + sp);
			labelImageSize.Size = new Size(tw, th);
			labelImageSize.Font = new Font("돋움",10);
			labelImageSize.ForeColor = Color.FromArgb(217,240,255);
			labelImageSize.MouseEnter += new EventHandler(this.onShowToolTip);
			labelImageSize.MouseLeave += new EventHandler(this.onHideToolTip);
			labelImageSize.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelImageSize.BackgroundImage = PlayerResources.InfoLabelBg;

			labelVideoCodec.Location = new Point(labelFileName.Location.X, labelImageSize.Location.Y + sp);
			labelVideoCodec.Size = new Size(tw, th);
			labelVideoCodec.Font = new Font("돋움",10);
			labelVideoCodec.ForeColor = Color.FromArgb(217,240,255);
			labelVideoCodec.MouseEnter += new EventHandler(this.onShowToolTip);
			labelVideoCodec.MouseLeave += new EventHandler(this.onHideToolTip);
			labelVideoCodec.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelVideoCodec.BackgroundImage = PlayerResources.InfoLabelBg;

			labelVideoBandwidth.Location = new Point(labelFileName.Location.X, labelVideoCodec.Location.Y + sp);
			labelVideoBandwidth.Size = new Size(tw, th);
			labelVideoBandwidth.Font = new Font("돋움",10);
			labelVideoBandwidth.ForeColor = Color.FromArgb(217,240,255);
			labelVideoBandwidth.MouseEnter += new EventHandler(this.onShowToolTip);
			labelVideoBandwidth.MouseLeave += new EventHandler(this.onHideToolTip);
			labelVideoBandwidth.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelVideoBandwidth.BackgroundImage = PlayerResources.InfoLabelBg;

			labelAudioCodec.Location = new Point(labelFileName.Location.X, labelVideoBandwidth.Location.Y + sp);
			labelAudioCodec.Size = new Size(tw, th);
			labelAudioCodec.Font = new Font("돋움",10);
			labelAudioCodec.ForeColor = Color.FromArgb(217,240,255);
			labelAudioCodec.MouseEnter += new EventHandler(this.onShowToolTip);
			labelAudioCodec.MouseLeave += new EventHandler(this.onHideToolTip);
			labelAudioCodec.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelAudioCodec.BackgroundImage = PlayerResources.InfoLabelBg;

			labelAudioBandwidth.Location = new Point(labelFileName.Location.X, labelAudioCodec.Location.Y + sp);
			labelAudioBandwidth.Size = new Size(tw, th);
			labelAudioBandwidth.Font = new Font("돋움",10);
			labelAudioBandwidth.ForeColor = Color.FromArgb(217,240,255);
			labelAudioBandwidth.MouseEnter += new EventHandler(this.onShowToolTip);
			labelAudioBandwidth.MouseLeave += new EventHandler(this.onHideToolTip);
			labelAudioBandwidth.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelAudioBandwidth.BackgroundImage = PlayerResources.InfoLabelBg;

			// This is the last row in the chain: Y = 2 + 10 * 20 = 202. Its bottom edge at 216
			// sits inside the 296 px panel height.
			labelDuration.Location = new Point(labelFileName.Location.X, labelAudioBandwidth.Location.Y + sp);
			labelDuration.Size = new Size(tw, th);
			labelDuration.Font = new Font("돋움",10);
			labelDuration.ForeColor = Color.FromArgb(217,240,255);
			labelDuration.MouseEnter += new EventHandler(this.onShowToolTip);
			labelDuration.MouseLeave += new EventHandler(this.onHideToolTip);
			labelDuration.MouseDown += new MouseEventHandler(this.onHideToolTip);
			labelDuration.BackgroundImage = PlayerResources.InfoLabelBg;
			
			// The order in which the labels are added does not affect where they appear; each
			// label's Location sets its position.
			this.Controls.Add(this.labelRecordingDate);
			this.Controls.Add(this.labelRecordingStartTime);
			this.Controls.Add(this.labelRecordingStopTime);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.labelVideoFps);
			this.Controls.Add(this.labelImageSize);
			this.Controls.Add(this.labelVideoCodec);
			this.Controls.Add(this.labelVideoBandwidth);
			this.Controls.Add(this.labelAudioCodec);
			this.Controls.Add(this.labelAudioBandwidth);
			this.Controls.Add(this.labelDuration);

			this.Name = "VoDPlayerFileInfoPanel";
			// The panel is 216 wide and the labels are 170 wide at X 0, so a 46 px strip on the
			// right shows only the panel background.
			this.Size = new System.Drawing.Size(216,296);
			// This colour shows only where the InfoBg1 background image does not cover the panel.
			this.BackColor = Color.Purple;
			this.BackgroundImage = PlayerResources.InfoBg1;

			// No SuspendLayout call is shown to pair with this.
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fills the labels from a recording's properties. Stream type 118 fills the video fields
		/// and 97 the audio fields. At most the first two streams are read, because the loop
		/// returns after index 1. A null argument throws.
		/// </summary>
		public void setPMAProperties(PMAProperties prop)
		{
			this.pmaProperties = prop;

			// The text fields are copied straight across, and only the duration passes through
			// durationTimeToString.
			this.labelFileName.Text = pmaProperties.FileName;
			this.labelRecordingDate.Text = pmaProperties.CreationDateText;
			this.labelRecordingStartTime.Text = pmaProperties.CreationTimeText;
			this.labelRecordingStopTime.Text = pmaProperties.RecordingStopTimeText;
			this.labelDuration.Text = durationTimeToString(pmaProperties.Duration);

			// If there are no streams the loop body never runs. Then the six video and audio
			// labels keep whatever text an earlier call left in them, and the same happens when
			// only one kind of stream is present.
			for(int i = 0; i < pmaProperties.StreamProperties.Count; i++)
			{
				StreamProperties sp = pmaProperties.StreamProperties[i];
				// Each stream writes only the labels for its own type. If both of the first two
				// streams are video, the second overwrites the first.
				if(sp.StreamType.Equals(STREAM.TYPE_VIDEO)) {
					labelVideoFps.Text = sp.Fps.ToString();
					// Shown as width*height, for example 640*480.
					labelImageSize.Text = sp.ImageWidth.ToString() + "*" + sp.ImageHeigth.ToString();
					labelVideoCodec.Text = sp.getCodec();
					labelVideoBandwidth.Text = sp.Bandwidth.ToString();
				}
				else if(sp.StreamType.Equals(STREAM.TYPE_AUDIO)) {
					labelAudioCodec.Text = sp.getCodec();
					labelAudioBandwidth.Text = sp.Bandwidth.ToString();
				}

				// The check comes after the stream at index 1 has been handled. With three
				// streams, indexes 0 and 1 are shown and index 2 is never read.
				if(i >= 1)
					return;
			}
		}


		/// <summary>
		/// Takes milliseconds and returns HH:MM:SS, with each field padded to two digits. Example:
		/// 3725000 becomes 01:02:05. Hours are not limited, so 100 hours shows as 100:00:00.
		/// Leftover milliseconds are dropped.
		/// </summary>
		public string durationTimeToString(long current)
		{
			// Integer division drops the leftover milliseconds before any field is computed. For
			// example, 3725999 becomes 3725.
			current /= 1000;
			string timeLabel;
			int hour;
			int minute;
			int second;

            // With 3725 seconds: hour = 3725 / 3600 = 1, minute = (3725 - 3600) / 60 = 2, second =
            // 3725 - 3600 - 120 = 5.
            hour = (int) (current / 3600);
            minute = (int) ((current - hour * 3600) / 60);
            second = (int) ((current - hour * 3600 - minute * 60));

            // Each field gets a leading zero only when it is below 10. Minutes and seconds are
            // always under 60, so they always end up two digits wide.
            if (hour < 10)
                timeLabel = "0" + hour + ":";
            else
                timeLabel = "" + hour + ":";

            if (minute < 10)
                timeLabel += "0" + minute + ":";
            else
                timeLabel += "" + minute + ":";

            if (second < 10)
                timeLabel += "0" + second;
            else
                timeLabel += "" + second;

			return timeLabel;
		}



		/// <summary>
		/// This handler is attached only to the Label children in initialize, so the cast holds for
		/// every event it receives.
		/// </summary>
		private void onShowToolTip(object sender, EventArgs e)
		{
			Label labelSender = (Label)sender;

			// Labels with no text show no tooltip.
			if(labelSender.Text.Length == 0)
				return;

			// Trailing spaces are added to the text before it is shown.
			VoDPlayer.showToolTip(labelSender.Text + "   ");
		}

		/// <summary>
		/// Handles MouseLeave, which is wired as a plain EventHandler.
		/// </summary>
		private void onHideToolTip(object sender, EventArgs e)
		{
			VoDPlayer.hideToolTip();
		}

		/// <summary>
		/// MouseDown is wired with a MouseEventHandler, which binds to this overload. It does the
		/// same as the EventArgs version, so a click hides the tooltip.
		/// </summary>
		private void onHideToolTip(object sender, MouseEventArgs e)
		{
			VoDPlayer.hideToolTip();
		}
	}
}
