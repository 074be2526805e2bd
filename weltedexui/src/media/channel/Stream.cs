/*
 * Integer codes compared with StreamProperties.StreamType to tell audio from video.
 */
namespace weltedex.ui.media.channel
{
	public class STREAM
	{
		public const int TYPE_AUDIO = 97;
		public const int TYPE_VIDEO = 118;
	}
}
