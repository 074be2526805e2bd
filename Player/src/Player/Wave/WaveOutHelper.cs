/*
 * Turns a nonzero wave result code into an exception carrying that code.
 */
using System;
namespace Player.Wave
{
	class WaveOutHelper
	{
		public static void Try(int err)
		{
			if( err != 0 )
				throw new Exception("[wave error] " + err.ToString());
		}

		public WaveOutHelper()
		{
		}
	}
}
