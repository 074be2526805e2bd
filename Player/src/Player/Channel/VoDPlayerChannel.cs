/*
 * Drives playback of one recorded file inside a VoDPlayer window. doWork creates a
 * VoDPlayerStreamReceiver for the file and starts it. Start, pause, stop and destroy then switch
 * the receiver's active flags, the video handler's Pause and mode, and the tool panel buttons. A
 * seek turns the receiver off, maps a time to a file offset through the FileIndexTable, seeks the
 * file stream and clears the parse buffer before turning the receiver back on. Metadata passed to
 * setPMAProperties reaches the panels, time label and screen on the window's thread. drawImage
 * draws decoded frames, except one frame after createSnapShot, which goes to the snapshot instead.
 */
using System.Diagnostics;
using Player.StreamHandler;
using Player.UI;
using Player.Video;
using System;
using System.IO;
using System.Threading;

namespace Player.Channel
{
	public class VoDPlayerChannel : ChannelBase
	{
		private VoDPlayer vodPlayer;

		private VoDPlayerStreamReceiver vodPlayerStreamReceiver;

		protected PMAProperties pmaProperties;

		protected FileIndexTable fileIndexTable;

		private string fileName;

		/// <summary>
		/// Only updated while the channel is Enabled.
		/// </summary>
		private long currentLiveTime;

		private bool isAudioActive;

		/// <summary>
		/// A one-shot request that the next drawImage call consumes.
		/// </summary>
		private bool isCreateSnapshot;

		/// <summary>
		/// The target time of the last seek; getFileOffset can change it through ref.
		/// </summary>
		private int randomTime;

		/// <summary>
		/// True from requestRandomAccess until startVoDStream, stopVoDStream or setRunRandom(false)
		/// clears it.
		/// </summary>
		private bool runRandom;

		public VoDPlayerChannel(VoDPlayer player)
		{
			this.vodPlayer = player;
		}

		/// <summary>
		/// Enabled must be true before frames arrive, because drawImage and setCurrentLiveTime
		/// ignore calls while it is false.
		/// </summary>
		public void doWork(string fileName)
		{
			base.Enabled = true;
			this.fileName = fileName;
			this.vodPlayerStreamReceiver = new VoDPlayerStreamReceiver(this);
			this.vodPlayerStreamReceiver.fileName = fileName;
			this.startVoDStream();
		}

		/// <summary>
		/// Disabling first stops drawImage from drawing before the receiver is torn down; any
		/// exception is swallowed.
		/// </summary>
		public override void finishWork()
		{
			try
			{
				base.Enabled = false;
				if (this.vodPlayer != null && this.vodPlayer.getScreen() != null)
				{
					this.vodPlayer.getScreen().setIsDraw(false);
				}
				this.setIsActive(false);
				this.destroyVoDStream();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Ignores flag and always disables the channel.
		/// </summary>
		public override void channelStatus(bool flag)
		{
			base.Enabled = false;
		}

		public void startVoDStream()
		{
			// isActive is set even when a missing player or receiver makes the method return
			// early.
			this.isActive = true;
			if (this.vodPlayer == null)
			{
				return;
			}
			if (this.vodPlayerStreamReceiver == null)
			{
				return;
			}
			if (this.vodPlayer.getScreen() != null)
			{
				this.vodPlayer.getScreen().setIsDraw(true);
			}
			// wasPaused separates a resume from a fresh start. A resume only re-enables the
			// receiver's flags. A fresh start resets the decoder and runs receiver.run on a new
			// thread. Without a video handler, no thread is started.
			bool wasPaused = false;
			if (this.vodPlayerStreamReceiver.getVideoHandler() != null)
			{
				this.vodPlayerStreamReceiver.getVideoHandler().timeReset();
				wasPaused = (this.vodPlayerStreamReceiver.getVideoHandler() as VoDPlayerVideoHandler).Pause;
				(this.vodPlayerStreamReceiver.getVideoHandler() as VoDPlayerVideoHandler).Pause = false;
				if (wasPaused)
				{
					this.vodPlayerStreamReceiver.setIsActive(true);
					this.vodPlayerStreamReceiver.setIsAudioActive(true);
					this.vodPlayerStreamReceiver.setIsVideoActive(true);
				}
				else
				{
					this.vodPlayerStreamReceiver.getVideoHandler().resetDecoder();
					Thread thread = new Thread(new ThreadStart(this.vodPlayerStreamReceiver.run));
					thread.Name = "VoDPlayerStreamReceiver";
					thread.Start();
				}
			}
			// The time display goes back to 0 only on a fresh start, so a resume keeps its
			// position.
			if (this.vodPlayer.getVoDPlayerModeToolPanel() != null && !wasPaused)
			{
				this.vodPlayer.getVoDPlayerModeToolPanel().setCurrentTime(0L);
			}
			this.runRandom = false;
			this.vodPlayerStreamReceiver.setIsActive(true);
			if (this.vodPlayer.getVoDPlayerModeToolPanel() != null)
			{
				this.vodPlayer.getVoDPlayerModeToolPanel().pressStartButton();
			}
		}

		public void pauseVoDStream()
		{
			if (this.vodPlayerStreamReceiver == null || this.vodPlayer == null)
			{
				return;
			}
			if (this.vodPlayer.getVoDPlayerModeToolPanel() != null)
			{
				this.vodPlayer.getVoDPlayerModeToolPanel().pressPauseButton();
			}
			// Setting Pause is what makes the next startVoDStream resume instead of starting
			// another receiver thread.
			if (this.vodPlayerStreamReceiver.getVideoHandler() != null)
			{
				(this.vodPlayerStreamReceiver.getVideoHandler() as VoDPlayerVideoHandler).Pause = true;
			}
			this.vodPlayerStreamReceiver.setIsActive(false);
			this.vodPlayerStreamReceiver.setIsVideoActive(false);
			this.vodPlayerStreamReceiver.setIsAudioActive(false);
		}

		public void stopVoDStream()
		{
			try
			{
				this.isActive = false;
				if (this.vodPlayer == null)
				{
					return;
				}
				// The receiver reset runs before the video handler is touched; errors anywhere in
				// the method are logged, not thrown.
				this.vodPlayerStreamReceiver.reset(false);
				Thread.Sleep(1);
				if (this.vodPlayerStreamReceiver.getVideoHandler() != null)
				{
					this.vodPlayerStreamReceiver.getVideoHandler().timeReset();
					(this.vodPlayerStreamReceiver.getVideoHandler() as VoDPlayerVideoHandler).VoDMode = VoDPlayerMode.Normal;
					(this.vodPlayerStreamReceiver.getVideoHandler() as VoDPlayerVideoHandler).Pause = false;
				}
				this.runRandom = false;
				if (this.vodPlayer.getScreen() != null)
				{
					this.vodPlayer.getScreen().setIsDraw(false);
					this.vodPlayer.getScreen().Invalidate();
				}
				if (this.vodPlayer.getVoDPlayerModeToolPanel() != null)
				{
					this.vodPlayer.getVoDPlayerModeToolPanel().pressStopButton(true);
				}
				GC.Collect();
				Trace.WriteLine("press Stop Button");
			}
			catch (Exception exception)
			{
				Trace.WriteLine(exception.ToString());
			}
		}

		public void destroyVoDStream()
		{
			try
			{
				// Nulling the receiver makes later calls that check for it return early; calling
				// this twice is harmless.
				if (this.vodPlayerStreamReceiver != null)
				{
					this.vodPlayerStreamReceiver.reset(false);
					this.vodPlayerStreamReceiver.Cleanup();
					this.vodPlayerStreamReceiver = null;
				}
			}
			catch (Exception exception)
			{
				Trace.WriteLine("[destroy] " + exception.Message.ToString());
			}
		}

		private void randomVoDStream(int time)
		{
			if (this.vodPlayerStreamReceiver == null)
			{
				return;
			}
			// The handlers are switched off while randomTime changes and switched back on
			// afterward.
			if (this.vodPlayerStreamReceiver.getVideoHandler() != null)
			{
				this.vodPlayerStreamReceiver.getVideoHandler().beginTime = 0;
				this.vodPlayerStreamReceiver.getVideoHandler().setIsActive(false);
			}
			if (this.vodPlayerStreamReceiver.getAudioHandler() != null)
			{
				this.vodPlayerStreamReceiver.getAudioHandler().setIsActive(false);
			}
			this.randomTime = time;
			if (this.vodPlayerStreamReceiver.getVideoHandler() != null)
			{
				this.vodPlayerStreamReceiver.getVideoHandler().setIsActive(true);
			}
			if (this.vodPlayerStreamReceiver.getAudioHandler() != null)
			{
				this.vodPlayerStreamReceiver.getAudioHandler().setIsActive(true);
			}
		}

		public void failRandomAccess()
		{
			if (this.vodPlayerStreamReceiver == null)
			{
				return;
			}
			Trace.WriteLine("Fail Random Access");
			// setRunRandom(false) also presses the start button; all three receiver flags are then
			// re-enabled so playback continues from wherever the stream stands.
			this.setRunRandom(false);
			this.vodPlayerStreamReceiver.setIsActive(true);
			this.vodPlayerStreamReceiver.setIsAudioActive(true);
			this.vodPlayerStreamReceiver.setIsVideoActive(true);
		}

		public override void resetIsActive(bool flag)
		{
			this.isActive = flag;
		}

		/// <summary>
		/// Re-applies the stored properties. Off the window's thread it queues itself with
		/// BeginInvoke and returns at once.
		/// </summary>
		public void setPMAProperties()
		{
			if (this.pmaProperties == null)
			{
				return;
			}
			// The file-reading thread calls this as a growing file is indexed again.
			if (this.vodPlayer.InvokeRequired)
			{
				this.vodPlayer.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.setPMAProperties));
				return;
			}
			if (this.vodPlayer.getVoDPlayerModeToolPanel() != null)
			{
				this.vodPlayer.getVoDPlayerModeToolPanel().setPMAProperties(this.pmaProperties);
			}
			if (this.vodPlayer.getVoDPlayerFileInfoPanel() != null)
			{
				this.vodPlayer.getVoDPlayerFileInfoPanel().setPMAProperties(this.pmaProperties);
			}
			if (this.vodPlayer.getPlayTimeLabel() != null)
			{
				this.vodPlayer.getPlayTimeLabel().setPMAProperties(this.pmaProperties);
			}
			if (this.vodPlayer.getScreen() != null)
			{
				this.vodPlayer.getScreen().setPMAProperties(this.pmaProperties);
			}
		}

		/// <summary>
		/// The property is stored before the thread check, because the queued parameterless
		/// overload reads the field rather than an argument.
		/// </summary>
		public void setPMAProperties(PMAProperties prop)
		{
			this.pmaProperties = null;
			this.pmaProperties = prop;
			if (this.vodPlayer == null)
			{
				return;
			}
			// The file-reading thread hands the panels' updates to the window's thread.
			if (this.vodPlayer.InvokeRequired)
			{
				this.vodPlayer.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.setPMAProperties));
				return;
			}
			if (this.vodPlayer.getVoDPlayerModeToolPanel() != null)
			{
				this.vodPlayer.getVoDPlayerModeToolPanel().setPMAProperties(this.pmaProperties);
			}
			if (this.vodPlayer.getVoDPlayerFileInfoPanel() != null)
			{
				this.vodPlayer.getVoDPlayerFileInfoPanel().setPMAProperties(this.pmaProperties);
			}
			if (this.vodPlayer.getPlayTimeLabel() != null)
			{
				this.vodPlayer.getPlayTimeLabel().setPMAProperties(this.pmaProperties);
			}
			if (this.vodPlayer.getScreen() != null)
			{
				this.vodPlayer.getScreen().setPMAProperties(this.pmaProperties);
			}
		}

		public PMAProperties getPMAProperties()
		{
			return this.pmaProperties;
		}

		/// <summary>
		/// The old table's entries are cleared before it is dropped, so any other holder of that
		/// table sees it empty.
		/// </summary>
		public void setFileIndexTable(FileIndexTable table)
		{
			if (this.fileIndexTable != null)
			{
				this.fileIndexTable.FileIndexProperties.Clear();
			}
			this.fileIndexTable = null;
			this.fileIndexTable = table;
		}

		public FileIndexTable getFileIndexTable()
		{
			return this.fileIndexTable;
		}

		public VoDPlayer getVoDPlayer()
		{
			return this.vodPlayer;
		}

		public override Screen getScreen()
		{
			if (this.vodPlayer == null)
			{
				return null;
			}
			return this.vodPlayer.getScreen();
		}

		public void setVoDStreamReceiverIsActive(bool flag)
		{
			if (this.vodPlayerStreamReceiver == null)
			{
				return;
			}
			this.vodPlayerStreamReceiver.setIsActive(flag);
		}

		public VoDPlayerModeToolPanel getVoDPlayerModeToolPanel()
		{
			if (this.vodPlayer == null)
			{
				return null;
			}
			return this.vodPlayer.getVoDPlayerModeToolPanel();
		}

		public VoDPlayerStreamReceiver getVoDPlayerStreamReceiver()
		{
			return this.vodPlayerStreamReceiver;
		}

		public void setIsAudioActive(bool flag)
		{
			this.isAudioActive = flag;
			if (this.vodPlayerStreamReceiver == null)
			{
				return;
			}
			this.vodPlayerStreamReceiver.setIsAudioActive(flag);
		}

		public bool getIsAudioActive()
		{
			return this.isAudioActive;
		}

		public override void setIsActive(bool flag)
		{
			this.isActive = flag;
		}

		public int getRandomTime()
		{
			return this.randomTime;
		}

		public bool isRunRandom()
		{
			return this.runRandom;
		}

		public void setRunRandom(bool isRun)
		{
			this.runRandom = isRun;
			if (!isRun && this.vodPlayer != null && this.vodPlayer.getVoDPlayerModeToolPanel() != null)
			{
				this.vodPlayer.getVoDPlayerModeToolPanel().pressStartButton();
			}
		}

		public void setCurrentLiveTime(long time)
		{
			if (!base.Enabled)
			{
				return;
			}
			this.currentLiveTime = time;
		}

		public long getCurrentLiveTime()
		{
			return this.currentLiveTime;
		}

		/// <summary>
		/// randomTime and runRandom are set even when there is no receiver. Clearing the buffer and
		/// switching every flag off before the seek keeps data from the old position out of
		/// playback.
		/// </summary>
		public void requestRandomAccess(int value)
		{
			this.randomTime = value;
			this.runRandom = true;
			if (this.vodPlayerStreamReceiver == null)
			{
				return;
			}
			this.vodPlayerStreamReceiver.bufferClear();
			this.vodPlayerStreamReceiver.setIsActive(false);
			this.vodPlayerStreamReceiver.setIsAudioActive(false);
			this.vodPlayerStreamReceiver.setIsVideoActive(false);
			if (this.fileIndexTable == null)
			{
				this.failRandomAccess();
				return;
			}
			Trace.WriteLine(string.Concat("randomTime >> ", this.randomTime.ToString()));
			// randomTime is passed by ref, so getFileOffset can replace it; the trace lines show
			// the value before and after.
			long fileOffset = this.fileIndexTable.getFileOffset(ref this.randomTime);
			Trace.WriteLine(string.Concat("randomTime >> ", this.randomTime.ToString()));
			if (this.vodPlayerStreamReceiver != null)
			{
				if (this.vodPlayerStreamReceiver.getPMAFileStream() != null)
				{
					// An offset past the end is clamped to the stream length, so 5000 on a
					// 4096-byte file seeks to 4096.
					if (fileOffset >= this.vodPlayerStreamReceiver.getPMAFileStream().Length)
					{
						fileOffset = this.vodPlayerStreamReceiver.getPMAFileStream().Length;
					}
					this.vodPlayerStreamReceiver.getPMAFileStream().Seek(fileOffset, SeekOrigin.Begin);
					// The parse buffer is cleared after the seek so bytes read from the old
					// position are not joined to the new ones.
					this.vodPlayerStreamReceiver.clearParseBuffer();
					this.randomVoDStream(this.randomTime);
				}
				else
				{
					Trace.WriteLine("VoDPlayerChannel::requestRandomAccess() - pma is null");
					this.failRandomAccess();
				}
				// The receiver is reactivated on both the success path and the failure path.
				this.vodPlayerStreamReceiver.setIsActive(true);
			}
		}

		public void createSnapShot()
		{
			// Repeated requests before the next frame collapse into a single snapshot.
			if (this.isCreateSnapshot)
			{
				return;
			}
			this.isCreateSnapshot = true;
		}

		public override void drawImage(IntPtr ptr, int w, int h)
		{
			if (!base.Enabled)
			{
				return;
			}
			// A missing player or screen shuts the channel down, which also stops later frames
			// through the Enabled check.
			if (this.vodPlayer == null)
			{
				this.finishWork();
				return;
			}
			Screen screen = this.vodPlayer.getScreen();
			if (screen == null)
			{
				this.finishWork();
				return;
			}
			// The snapshot frame is not drawn; drawing errors for other frames are swallowed.
			if (this.isCreateSnapshot)
			{
				this.isCreateSnapshot = false;
				screen.createSnapShot(ptr);
				return;
			}
			try
			{
				screen.drawImage(ptr, w, h);
			}
			catch
			{
			}
		}
	}
}
