using System;
using System.Threading;

namespace Player.Wave
{
	public class WaveOutPlayer : IDisposable
	{
		private IntPtr m_hWaveOut;
		private WaveOutBuffer m_oBuffers;
		private WaveOutBuffer m_oCurrent;
		private Thread m_oThread;
		private BufferFillEventHandler m_oFiller;
		private WaveNative.WaveDelegate m_oProc = new WaveNative.WaveDelegate(WaveOutBuffer.WaveOutProc);
		private int m_nBufferSize;
		private int m_nTimeStamp = -1;
		public bool Finished = false;

		public static int DeviceCount
		{
			get { return WaveNative.waveOutGetNumDevs(); }
		}

		/// <summary>
		/// bufferSize is the size of each buffer in bytes; the filler may shorten the current one
		/// with resetBuffer.
		/// </summary>
		public WaveOutPlayer(int device, WaveFormat format, int bufferSize, int bufferCount, BufferFillEventHandler filler)
		{
			m_oFiller = filler;
			m_nBufferSize = bufferSize;
			WaveOutHelper.Try(WaveNative.waveOutOpen(out m_hWaveOut, device, format, m_oProc, 0, WaveNative.CALLBACK_FUNCTION));

			WaveOutBuffer oLast = null;
			for (int i = 0; i < bufferCount; i++)
			{
				WaveOutBuffer oBuffer = new WaveOutBuffer(m_hWaveOut, bufferSize, i);
				if (oLast == null)
					m_oBuffers = oBuffer;
				else
					oLast.NextBuffer = oBuffer;
				oLast = oBuffer;
			}
			oLast.NextBuffer = m_oBuffers;
			m_oCurrent = oLast;

			m_oThread = new Thread(new ThreadStart(run));
			m_oThread.Name = "WaveOutPlayer";
			m_oThread.Start();
		}

		private void run()
		{
			while (!Finished)
			{
				m_oCurrent = m_oCurrent.NextBuffer;
				m_oCurrent.WaitFor();
				m_oCurrent.TimeStamp = m_nTimeStamp;
				if (m_oFiller != null && !Finished)
					m_oFiller(m_oCurrent.Data, m_nBufferSize, m_nTimeStamp);
				m_oCurrent.Play();
			}
		}

		/// <summary>
		/// Sets how many bytes of the buffer being filled are played.
		/// </summary>
		public void resetBuffer(int size)
		{
			m_oCurrent.prepareHeader(size);
		}

		public void setTimeStamp(int timeStamp)
		{
			m_nTimeStamp = timeStamp;
			m_oCurrent.TimeStamp = timeStamp;
		}

		public void Dispose()
		{
			Finished = true;
			if (m_oThread != null)
			{
				m_oThread.Join();
				m_oThread = null;
			}
			WaveNative.waveOutReset(m_hWaveOut);

			// Every buffer is marked done first, so Dispose does not wait on one never played.
			WaveOutBuffer oBuffer = m_oBuffers;
			do
			{
				WaveOutBuffer oNext = oBuffer.NextBuffer;
				oBuffer.OnCompleted();
				oBuffer.Dispose();
				oBuffer = oNext;
			}
			while (oBuffer != m_oBuffers);

			WaveNative.waveOutClose(m_hWaveOut);
			m_oFiller = null;
		}
	}
}
