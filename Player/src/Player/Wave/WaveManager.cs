/*
 * Plays G.711 audio queued in a StreamBuffer through a WaveOutPlayer. Its Filler callback takes
 * one element at a time, decodes it to 8 kHz 16-bit mono samples and copies them into the device
 * buffer, and writes silence whenever nothing usable is queued. Pacing uses beginTime, a
 * millisecond anchor held by the channel's video handler: the first element sets it, and on later
 * checks audio either sleeps until due or re-anchors once it falls 300 ms behind. setIsActive
 * starts or tears down the player, setPause holds the callback, and timeReset forces the next
 * element to re-anchor.
 */
using System;
using System.Runtime.InteropServices;

using Player.StreamHandler;
using Player.Channel;
using Player.Video;
using Player.UI;

using System.Threading;

namespace Player.Wave
{
	/// <summary>
	/// Summary description for WaveManager.
	/// </summary>
	public class WaveManager
	{
		/// <summary>
		/// 오디오 버퍼
		/// </summary>
		StreamBuffer audioBuffer;
		/// <summary>
		/// 오디오 출력
		/// </summary>
		WaveOutPlayer player = null;

		/// <summary>
		/// 플레이어 버퍼
		/// </summary>
		short[] playBuffer;
		
        [DllImport("G711.dll")]
        public static extern void MuLaw_init();

        [DllImport("G711.dll")]
        public static extern int G711_decoder(byte[] source, short[] destination, int size, int alaw);

		/// <summary>
		/// 오디오 Active
		/// </summary>
		bool isActive = false;
		/// <summary>
		/// Once true, Filler returns without writing to the device buffer until Start or Reset
		/// clears it.
		/// </summary>
		bool finished = false;

		ChannelBase channel = null;
		/// <summary>
		/// While true, the next element anchors the clock instead of being checked for drift.
		/// </summary>
		private bool isFirst = true;

		/// <summary>
		/// Counts elements since the last drift check; the check runs when the count reaches 200.
		/// </summary>
		int syncCount = 0;
		/// <summary>
		/// While true, Filler blocks its calling thread in 20 ms sleeps.
		/// </summary>
		private bool isPause = false;

		public WaveManager(StreamBuffer buffer, ChannelBase channel)
		{
			audioBuffer = buffer;

			this.channel = channel;

			// Throws InvalidCastException if the channel is not a VoDPlayerChannel. Field
			// initializers run before the constructor body, so the null initializer on vodChannel
			// below does not undo this assignment.
			vodChannel = (VoDPlayerChannel)this.channel;
	
			//G711 코덱 초기화
			MuLaw_init();
		}

		VoDPlayerChannel vodChannel = null;
		VoDPlayerVideoHandler vodVideoHandler = null;

		public void Start()
		{
			if (ENV.AudioEnable == false)
				return;
            
			try
			{
				// Any previous player is marked finished and disposed before it is replaced.
				if(player != null)
				{
					player.Finished = true;
					player.Dispose();
					player = null;
				}

				finished = false;
				
				WaveFormat format = new WaveFormat(8000, 16, 1);
				
				// Exceptions are swallowed, which leaves player null, so Filler then returns at
				// once.
				player = new WaveOutPlayer(-1, format, 1000 * 10, 5, new BufferFillEventHandler(Filler));
			}
			catch (Exception)
			{
			}
		}

		private void Filler(IntPtr data, int size, int timeStamp)
		{
			if(player == null || finished)
				return;

			// With no output device, audio is switched off for the whole program and this manager
			// stops feeding data.
			if(WaveOutPlayer.DeviceCount <= 0)
			{
                ENV.AudioEnable = false;
				player.Finished = true;
				finished = true;
				return;
			}

			if(audioBuffer == null)
			{
				player.Finished = true;
				finished = true;
				return;
			}
			//재생 속도에 맞춰 재생 -> 초당 8000(160 x 50)
			//size => 재생 버퍼에서 요구하는 뻬이로드 사이즈
			//buffer => 오디오 메시지가 오면 채우는 내용
			if(playBuffer == null || playBuffer.Length < size)
			{
				// The buffer only grows and is zeroed on every call, so whatever is copied without
				// being decoded plays as silence.
				playBuffer = new short[size];
			}
			//Init (일단 0 으로 호기화한다)
			for(int i=0;i<playBuffer.Length;i++)
			{
				playBuffer[i] = 0;
			}

			while(isPause == true)
			{
				System.Threading.Thread.Sleep(20);
			}

			if(audioBuffer.Count > 0)
			{
				StreamElement element = audioBuffer[0];
				// A null head element still gives the device 160 samples of silence (320 bytes, 20
				// ms at 8 kHz) and is left in the queue.
				if(element == null)
				{
					int playSize = 160;
					if(player != null)
						player.resetBuffer(playSize*2);

					Marshal.Copy(playBuffer, 0, data, playSize);
					return;
				}

                player.setTimeStamp(element.getTimeStamp());
				//Exe 일때
                if (vodChannel != null)
                {
                    if (vodChannel.getPMAProperties() != null)
                    {
                        if (vodChannel.getPMAProperties().isAudioFile == true)
                        {
                            VoDPlayerModeToolPanel vodTool = vodChannel.getVoDPlayerModeToolPanel();
                            if (vodTool != null)
                            {
                                vodTool.setCurrentTime(element.getTimeStamp());
                            }
                        }
                    }
                }
				
				bool isSync = true; 
				// Returns false only for a null element; any other element comes back true after
				// whatever pacing sleep it needed.
				isSync = sleepTimeControlVoD(element);

				if(isSync == true)
				{
					if(element == null)
					{
						int playSize = 100;
						if(player != null)
							player.resetBuffer(playSize*2);

						Marshal.Copy(playBuffer, 0, data, playSize);
						return;
					}
					// When inactive, the zeroed buffer is copied instead of decoded audio, so the
					// queue keeps draining silently.
					if(isActive == true)
					{
                        G711_decoder(element.getData(), playBuffer, element.getLength(), 1);
					}
					if(player != null)
						player.resetBuffer(element.getLength()*2);

					// Marshal.Copy counts shorts, and G.711 turns each input byte into one sample,
					// so a 160-byte element copies 160 samples, which is 320 bytes.
					Marshal.Copy(playBuffer, 0, data, element.getLength());
				}
				else
				{
					// In this branch the device gets 100 samples of silence and queued elements
					// are dropped instead of played.
					int playSize = 100;
					if(player != null)
						player.resetBuffer(playSize*2);

					Marshal.Copy(playBuffer, 0, data, playSize);

					try
					{
						int remove_cnt = 50;
						for(int i=0; i<audioBuffer.Count; i++)
						{
							if(i >= remove_cnt)
								break;

							StreamElement audio_elem = audioBuffer[i];
							if(audio_elem != null)
							{								
								// remove할때마다 player timeStamp를 같이 이동한다.
								if ( player != null )
								{
									player.setTimeStamp(audio_elem.getTimeStamp());
								}

								audioBuffer.Remove(audio_elem);
							}
						}					
					}
					catch(Exception e)
					{
						System.Diagnostics.Trace.WriteLine("[audio block remove] " + e.Message.ToString());
					}

					return;
				}

				// The played element is removed only after its samples have been copied.
				try
				{
					if(audioBuffer.Count > 0)
						audioBuffer.Remove(element);
				}
				catch(Exception e)
				{
					System.Diagnostics.Trace.WriteLine("[audio remove] " + e.Message.ToString());
				}
			}
			else
			{
                // With an empty queue, 100 samples (12.5 ms) of silence keep the device fed.
                int playSize = 100;
                if(player != null)
                    player.resetBuffer(playSize*2);

                Marshal.Copy(playBuffer, 0, data, playSize);
			}
		}

		public bool sleepTimeControlVoD(StreamElement element)
		{
			if(element == null)
				return false;

			if(vodVideoHandler == null)
				vodVideoHandler = (VoDPlayerVideoHandler)vodChannel.getVoDPlayerStreamReceiver().getVideoHandler();

			bool isSync = true;
			syncCount++;
			if(isFirst == true)
			{
				isFirst = false;
				// DateTime ticks are 100 ns, so Ticks/10000 is milliseconds; beginTime is chosen
				// so this element's time stamp falls due right now.
				vodVideoHandler.beginTime = DateTime.Now.Ticks/10000 - element.getTimeStamp();

				// Because of the increment at the top, the next call reaches 201 and runs the
				// drift check at once.
				syncCount = 200;
				isSync = true;
			}
			else
			{
				if(vodChannel.getPMAProperties() != null)
				{
					if(vodChannel.getPMAProperties().isAudioFile == true)
					{
						if(vodChannel.isRunRandom() == true)
						{
							// Random access ends once the audio reaches the requested time.
							if(vodChannel.getRandomTime() <= element.getTimeStamp())
							{
								System.Diagnostics.Trace.WriteLine("random(audio) - " + element.getTimeStamp().ToString() + "[" + vodChannel.getRandomTime().ToString() + "]"); 
								System.Diagnostics.Trace.WriteLine("*** random access success(audio) ***");
                            	vodChannel.setRunRandom(false);	
							}
						}
					}
				}

				if(syncCount >= 200)
				{
					DateTime t = DateTime.Now;
					long nowT = t.Ticks/10000;
					// Example: beginTime 1000, stamp 5000 and now 5500 give 490, so the callback
					// sleeps 490 ms; now 6400 gives -1410, which is below -300, so beginTime moves
					// to 1400.
					long sleeptime = vodVideoHandler.beginTime + element.getTimeStamp() - nowT - 10;
					syncCount = 0;

					if(sleeptime > 30)
						Thread.Sleep((int)sleeptime);
					isSync = true;

					if(sleeptime < (-300)) // 오디오는 0.3 sec 지연.. 따라잡지 못하면 바로 비디오로 이동
					{
						vodVideoHandler.beginTime = DateTime.Now.Ticks/10000 - element.getTimeStamp();

						return true;
					}
				}
			}
				
			return isSync;
		}

		public void setPause(bool b)
		{
			isPause = b;
			
			// Resuming re-anchors the clock so that the paused interval is not counted as
			// lateness.
			if(isPause == false)
				timeReset();
		}

		public void setIsActive(bool flag)
		{
			// With audio disabled globally, the manager is forced off and its player released,
			// whatever the flag says.
			if(ENV.AudioEnable == false)
			{
				isActive = false;
				Cleanup();
				return;
			}

			isActive = flag;
			if(flag == true)
			{
				// Timing is reset before Start so that the first element after activation anchors
				// the clock.
				timeReset();
				Start();
			}
			else
			{
				Cleanup();
			}
		}

		public bool getIsActive()
		{
			return isActive;
		}

		public void timeReset()
		{
			// Reads the channel again instead of using the cached fields, and also resets the
			// video handler's timing.
			VoDPlayerChannel vodChannel = (VoDPlayerChannel)channel;
			VoDPlayerVideoHandler vodHandler = (VoDPlayerVideoHandler)vodChannel.getVoDPlayerStreamReceiver().getVideoHandler();
			if(vodHandler != null)
				vodHandler.timeReset();

			isFirst = true;
		}
	
		public void Reset()
		{
			// Clears the queued audio and lets Filler run again, but does not recreate a disposed
			// player.
			finished = false;
			if(audioBuffer!=null)
				audioBuffer.Clear();
		}

		public void Cleanup()
		{
			try
			{
				isActive = false;
				// Set before disposing, so a callback that arrives during teardown returns early.
				finished = true;
							
				if(player != null)
				{
					player.Finished = true;
					player.Dispose();
				}

				player = null;
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine("[Audio Cleanup] " + e.ToString());
			}
		}
	}
}
