using System;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Threading;

namespace Player.Wave
{
	/// <summary>
	/// waveOut デバイスへ出力する再生バッファ。
	/// 再生完了は WaveOutProc コールバックから通知され、イベントで同期を取る。
	/// </summary>
	/// <remarks>
	/// WaveOutBufferは順序どおりにクリアされる事が保証されなくてはならないので注意。
	/// </remarks>
	class WaveOutBuffer : IDisposable
	{
		public WaveOutBuffer NextBuffer;

		private IntPtr waveOut;				// waveOutハンドル
		private WaveNative.WaveHdr[] header = new WaveNative.WaveHdr[1];
		private short[] headerData;
		private GCHandle headerHandle;		// Header gc handle
		private GCHandle headerDataHandle;	// HeaderData gc handle
		private AutoResetEvent playEvent = new AutoResetEvent(false);
		private bool playing = false;

		internal static void WaveOutProc(IntPtr hdrvr, int uMsg, int dwUser, ref WaveNative.WaveHdr wavhdr, int dwParam2)
		{
			if (uMsg == WaveNative.WOM_DONE)
			{
				// Every exception is swallowed so none escapes into the native callback.
				try
				{
						// dwUser carries the GCHandle made in the constructor, so the callback
						// reaches the owning buffer from the header alone.
						GCHandle h = (GCHandle)wavhdr.dwUser;
						WaveOutBuffer o = (WaveOutBuffer)h.Target;
						o.OnCompleted();
				}
				catch
				{
				}
			}
		}
		
		int timeStamp = -1;
		int id = -1;

		/// <summary>
		/// Constructor for wave out buffer object
		/// </summary>
		/// <param name="waveOutHandle">Handle to waveOut device</param>
		/// <param name="size">Size of buffer in samples</param>
		/// <param name="id">Buffer identifier</param>
		public WaveOutBuffer(IntPtr waveOutHandle, int size, int id)
		{
			this.id = id;
			waveOut = waveOutHandle;
			headerHandle = GCHandle.Alloc(header, GCHandleType.Pinned);
			// Set user data in header to a "GCHandle" to this class so it can be called later
			header[0].dwUser = (IntPtr) GCHandle.Alloc(this);
			
			headerData = new short[size];
			// Pinned so the address handed to the device stays fixed until Dispose frees it.
			headerDataHandle = GCHandle.Alloc(headerData, GCHandleType.Pinned);		// GCHandleType.Pinnedでデータを固定する
			header[0].lpData = headerDataHandle.AddrOfPinnedObject();
			header[0].dwBufferLength = size;
			
			WaveOutHelper.Try(WaveNative.waveOutPrepareHeader(waveOut,ref header[0],Marshal.SizeOf(header[0])));
		}
		
		~WaveOutBuffer()
		{
			Dispose();
		}
		
		public void prepareHeader(int size)
		{
			header[0].dwBufferLength = size;
			WaveOutHelper.Try(WaveNative.waveOutPrepareHeader(waveOut,ref header[0],Marshal.SizeOf(header[0])));
		}

		/// <summary>
		/// ヘッダとバッファを解放する
		/// </summary>
		public void Dispose()
		{
			try
			{
				// Zeroing lpData marks the header as unprepared, so a second call, such as from
				// the finalizer, skips this block.
				if (header[0].lpData != IntPtr.Zero)
				{
					WaveNative.waveOutUnprepareHeader(waveOut,ref header[0],Marshal.SizeOf(header[0]));
					headerHandle.Free();
					header[0].lpData = IntPtr.Zero;
				}
				if (playEvent != null)
				{
					// While a buffer is playing, waits for the completion signal so the event is not
					// closed while the device still holds the buffer.
					if (playing)
						playEvent.WaitOne();
					playEvent.Close();
					playEvent = null;
				}
				if (headerDataHandle.IsAllocated)
				{	// IsAllocated … このインスタンスが GC ハンドルに割り当てられていれば true
					headerDataHandle.Free();
				}
				// ファイナライザの実行を防止する
				GC.SuppressFinalize(this);
			}
			catch(Exception)
			{
			}
		}


		/// <summary>
		/// バッファのサイズを取得する
		/// </summary>
		public int Size
		{
			get
			{
					return header[0].dwBufferLength;
			}
		}
		/// <summary>
		/// バッファのデータポインタ（補助的）
		/// </summary>
		public IntPtr Data
		{
			get
			{
					return header[0].lpData;
			}
		}

		/// <summary>
		/// バッファのタイムスタンプ
		/// </summary>
		public int TimeStamp
		{
			get
			{
				return timeStamp;
			}
			set{ timeStamp = value; }
		}

		/// <summary>
		/// バッファの再生を行う
		/// </summary>
		public bool Play()
		{
			WaveOutBuffer sync;
			lock(sync = this)
			{
				// Reset before writing so a signal left from an earlier round cannot end WaitFor
				// early.
				playEvent.Reset();
				// waveOutWrite returns 0 on success; on failure playing stays false and WaitFor
				// does not block.
				playing = WaveNative.waveOutWrite(waveOut,ref header[0],Marshal.SizeOf(header[0]))==0;
				return playing;
			}
		}

		/// <summary>
		/// バッファの再生終了を待つ
		/// </summary>
		public void WaitFor()
		{
			if (playing)
			{
				playing = !playEvent.WaitOne();
			}
		}

		/// <summary>
		/// WaveOutProcコールバック関数から呼ばれ、シグナルのセットと情報の更新等を行う
		/// </summary>
		public void OnCompleted()
		{
			playEvent.Set();
			playing = false;
			return;
		}
	} // END WaveOutBuffer
}
