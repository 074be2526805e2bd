/*
 * Declares the winmm waveOut functions, the WAVEHDR layout and the callback signature used to play
 * PCM through a Windows audio device. A caller opens a device with a WaveFormat and a
 * WaveDelegate, prepares each header, writes it, and unprepares it once the device reports
 * WOM_DONE. waveOutReset hands back pending buffers before waveOutClose. Each function returns an
 * MMRESULT code, with zero meaning success.
 */
using System;
using System.Runtime.InteropServices;

namespace Player.Wave
{
	internal class WaveNative
	{
		public const int WOM_DONE = 0x3BD;
		public const int CALLBACK_FUNCTION = 0x00030000;

		/// <summary>
		/// winmm calls this from its own thread, so the delegate must stay referenced for as long
		/// as the device is open.
		/// </summary>
		public delegate void WaveDelegate(IntPtr hdrvr, int uMsg, int dwUser, ref WaveHdr wavhdr, int dwParam2);

		[StructLayout(LayoutKind.Sequential)]
		public struct WaveHdr
		{
			public IntPtr lpData;
			public int dwBufferLength;
			public int dwBytesRecorded;
			public IntPtr dwUser;
			public int dwFlags;
			public int dwLoops;
			public IntPtr lpNext;
			public IntPtr reserved;
		}

		[DllImport("winmm.dll")]
		public static extern int waveOutGetNumDevs();
		[DllImport("winmm.dll")]
		public static extern int waveOutOpen(out IntPtr hWaveOut, int uDeviceID, WaveFormat lpFormat, WaveDelegate dwCallback, int dwInstance, int dwFlags);
		[DllImport("winmm.dll")]
		public static extern int waveOutPrepareHeader(IntPtr hWaveOut, ref WaveHdr lpWaveOutHdr, int uSize);
		[DllImport("winmm.dll")]
		public static extern int waveOutUnprepareHeader(IntPtr hWaveOut, ref WaveHdr lpWaveOutHdr, int uSize);
		[DllImport("winmm.dll")]
		public static extern int waveOutWrite(IntPtr hWaveOut, ref WaveHdr lpWaveOutHdr, int uSize);
		[DllImport("winmm.dll")]
		public static extern int waveOutReset(IntPtr hWaveOut);
		[DllImport("winmm.dll")]
		public static extern int waveOutClose(IntPtr hWaveOut);
	}
}
