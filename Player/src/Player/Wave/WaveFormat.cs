/*
 * Describes PCM audio with fields in WAVEFORMATEX order, so an instance can be passed straight to
 * waveOutOpen.
 */
using System;
using System.Runtime.InteropServices;

namespace Player.Wave
{
	[StructLayout(LayoutKind.Sequential)]
	public class WaveFormat
	{
		public short wFormatTag;
		public short nChannels;
		public int nSamplesPerSec;
		public int nAvgBytesPerSec;
		public short nBlockAlign;
		public short wBitsPerSample;
		public short cbSize;

		public WaveFormat(int rate, int bits, int channels)
		{
			wFormatTag = (short)WaveFormats.Pcm;
			nChannels = (short)channels;
			nSamplesPerSec = rate;
			wBitsPerSample = (short)bits;
			cbSize = 0;
			// Bytes per frame, then bytes per second: 44100 Hz, 16 bits and 2 channels give 4 and
			// 176400.
			nBlockAlign = (short)(channels * (bits / 8));
			nAvgBytesPerSec = nSamplesPerSec * nBlockAlign;
		}
	}
}
