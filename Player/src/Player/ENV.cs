/*
 * Holds global switches: a compile-time debug constant and two runtime flags for video and audio.
 */
namespace Player
{
	public class ENV
	{
		public const bool DEBUG = false;
		public static bool VideoEnable = true;
		public static bool AudioEnable = true;
	}
}
