/*
 * Abstract base for a media channel that holds shared state: a load-success flag, an integer
 * playback status, stream info and a timeable, all exposed through plain getters and setters.
 */
using System.Windows.Forms;

namespace weltedex.ui.media.channel
{
	public abstract class Channel
	{
		public static int PLAY = 0;
		public static int PAUSE = 1;
		public static int STOP = 2;

		public bool mediaLoadingSuccess = false;
		/// <summary>
		/// Starts at STOP, and setPlaybackStatus accepts any int, not only PLAY, PAUSE or STOP.
		/// </summary>
		protected int playbackStatus = STOP;
		protected VoDInfo vodInfo;

		protected ITimeable timeable;

		public Channel()
		{
		}

		// <getters/setters>
		public int getPlaybackStatus()
		{
			return playbackStatus;
		}

		public void setPlaybackStatus(int status)
		{
			playbackStatus = status;
		}

		public VoDInfo getVoDInfo()
		{
			return vodInfo;
		}

		public void setTimeable(ITimeable able)
		{
			timeable = able;
		}

		public ITimeable getTimeable()
		{
			return timeable;
		}

		// </getters/setters>
	}
}
