using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace weltedex.share
{
	/// <summary>
	/// Plays a wave file: on Windows through winmm PlaySound with the given flags, elsewhere
	/// through ALSA's aplay (SND_ASYNC returns at once, otherwise the call waits for the end;
	/// SND_LOOP is not repeated there). Sound is a courtesy: a missing file, a missing player
	/// or a machine without a sound device is traced and never fails the caller.
	/// </summary>
	public class Sound
	{
		[DllImport("winmm.dll", CharSet = CharSet.Auto)]
		private static extern bool PlaySound(string pszSound, IntPtr hmod, PlaySoundFlags fdwSound);

		public static void Play(string sFileName, PlaySoundFlags enFlags)
		{
			try
			{
				if(Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					PlaySound(sFileName, IntPtr.Zero, enFlags);
					return;
				}

				// Mono's SoundPlayer never returns on a machine without a sound device; aplay
				// ends with an error there.
				ProcessStartInfo oInfo = new ProcessStartInfo("aplay", "-q \"" + sFileName + "\"");
				oInfo.UseShellExecute = false;
				oInfo.RedirectStandardError = true;
				Process oPlayer = Process.Start(oInfo);
				if((enFlags & PlaySoundFlags.SND_ASYNC) == 0)
					oPlayer.WaitForExit();
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}
	}
}
