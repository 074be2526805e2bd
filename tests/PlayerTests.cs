// The VoD player's own PMA reader and index code, and its window playing tests/data/player/sample.pma (made by mkpma.py there).
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Player.Channel;
using Player.StreamHandler;
using Player.UI;
using Player.Wave;
using Xunit;

public class PlayerTests
{
	static string SamplePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../data/player/sample.pma"));

	// The player's parser with the packets it hands on kept, in place of the receiver that queues them for playing.
	class PmaReader : StreamReceiver
	{
		public ArrayList m_oTypes = new ArrayList();
		public PmaReader(ChannelBase oChannel) : base(oChannel) { }
		protected override void insertBuffer(StreamElement oElement, int nType) { m_oTypes.Add(nType); }

		public void parseAll(FileStream oFile)
		{
			byte[] oBuffer = new byte[1500];
			int nRead;
			while ((nRead = oFile.Read(oBuffer, 0, oBuffer.Length)) > 0)
				parseStream(oBuffer, nRead);
		}
	}

	[Fact]
	public void ReadsHeaderIndexAndPacketsOfSample()
	{
		VoDPlayerChannel oChannel = new VoDPlayerChannel(null);
		PmaReader oReader = new PmaReader(oChannel);
		using (FileStream oFile = new FileStream(SamplePath, FileMode.Open, FileAccess.Read))
		{
			Assert.True(oReader.readHeader(oFile));
			Assert.Equal(392, oFile.Position);

			PMAProperties oProperties = oChannel.getPMAProperties();
			Assert.Equal(1704164645L, oProperties.CreationDate);
			Assert.Equal(6000L, oProperties.Duration);
			Assert.Equal("MPEG4", oProperties.StreamProperties[0].getCodec());
			Assert.Equal(320, oProperties.StreamProperties[0].ImageWidth);
			Assert.Equal("G711", oProperties.StreamProperties[1].getCodec());

			// One index entry per key frame; a seek lands on the last key frame before the wanted time.
			FileIndexTable oTable = oChannel.getFileIndexTable();
			Assert.Equal(6, oTable.FileIndexProperties.Count);
			int nTime = 2500;
			long nOffset = oTable.getFileOffset(ref nTime);
			Assert.Equal(2000, nTime);
			byte[] oHead = new byte[12];
			oFile.Seek(nOffset, SeekOrigin.Begin);
			oFile.Read(oHead, 0, 12);
			Assert.Equal(118, oReader.getBits32(oHead, 0));
			Assert.Equal(2000, oReader.getBits32(oHead, 4));

			oFile.Seek(392, SeekOrigin.Begin);
			oReader.parseAll(oFile);
			Assert.Equal(360, oReader.m_oTypes.Count);
			Assert.Equal(300, Array.FindAll(oReader.m_oTypes.ToArray(), t => (int)t == 97).Length);
		}
	}

	[Fact]
	public void RebuildsIndexOfAudioFileWithoutOneAndStartsAtFirstPacket()
	{
		// The sample cut before its index, with video bandwidth 0: an audio-only recording still being written.
		byte[] oSample = File.ReadAllBytes(SamplePath);
		int nDataSize = (oSample[362] << 24) | (oSample[363] << 16) | (oSample[364] << 8) | oSample[365];
		oSample[134 + 78] = oSample[134 + 79] = 0;
		string sPath = Path.Combine(Path.GetTempPath(), "player-noindex.pma");
		using (FileStream oOut = File.Create(sPath))
			oOut.Write(oSample, 0, 342 + nDataSize);

		Player.Resources.FormResources.Init();
		VoDPlayer.tipForm = new Player.HideForm();
		using (VoDPlayer oPlayer = new VoDPlayer())
		using (FileStream oFile = new FileStream(sPath, FileMode.Open, FileAccess.Read))
		{
			VoDPlayerChannel oChannel = new VoDPlayerChannel(oPlayer);
			PmaReader oReader = new PmaReader(oChannel);
			Assert.True(oReader.readHeader(oFile));
			Assert.True(oChannel.getPMAProperties().isAudioFile);
			Assert.Equal(392, oFile.Position);

			// Audio packets more than a second apart are indexed (the first two both count, the first being at 0).
			ArrayList oTimes = new ArrayList();
			foreach (FileIndexProperty oEntry in oChannel.getFileIndexTable().FileIndexProperties)
				oTimes.Add(oEntry.PresentationTime);
			Assert.Equal(new object[] { 0, 20, 1040, 2060, 3080, 4100, 5120 }, oTimes.ToArray());

			oReader.parseAll(oFile);
			Assert.Equal(360, oReader.m_oTypes.Count);
		}
		File.Delete(sPath);
	}

	// A seek while the receiver holds no handlers (its Cleanup drops them before its parse buffer) still turns the receiver back on.
	[Fact]
	public void RandomAccessWithoutVideoHandlerLeavesTheReceiverActive()
	{
		BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;
		VoDPlayerChannel oChannel = new VoDPlayerChannel(null);
		oChannel.doWork(SamplePath);
		VoDPlayerStreamReceiver oReceiver = oChannel.getVoDPlayerStreamReceiver();
		using (FileStream oFile = new FileStream(SamplePath, FileMode.Open, FileAccess.Read))
		{
			Assert.True(oReceiver.readHeader(oFile));
			typeof(VoDPlayerStreamReceiver).GetField("pmaFile", F).SetValue(oReceiver, oFile);
			oReceiver.getAudioHandler().Cleanup();
			oReceiver.getVideoHandler().Cleanup();
			typeof(StreamReceiver).GetField("audioHandler", F).SetValue(oReceiver, null);
			typeof(StreamReceiver).GetField("videoHandler", F).SetValue(oReceiver, null);
			oChannel.requestRandomAccess(2500);
			Assert.True(oReceiver.getIsActive());
		}
		oChannel.finishWork();
	}

	[Fact]
	public void DisposingTheWaveOutDuringPlaybackHandsBackThePlayingBufferUnplayed()
	{
		// As WaveManager.Start makes it: 8 kHz 16-bit mono, five buffers of 10000 bytes (0.625 s each).
		string sSink = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("PLAYER_WAVE_OUT", sSink);
		WaveOutPlayer oPlayer = new WaveOutPlayer(-1, new WaveFormat(8000, 16, 1), 1000 * 10, 5, delegate(IntPtr data, int size, int timeStamp) { });
		System.Threading.Thread.Sleep(100);
		oPlayer.Finished = true;
		// Dispose waits for the first buffer to end, then resets while the second one plays.
		oPlayer.Dispose();
		Environment.SetEnvironmentVariable("PLAYER_WAVE_OUT", null);
		Assert.Equal(10000, new FileInfo(sSink).Length);
		File.Delete(sSink);
	}

	// Seek-bar clicks, Pause, Start, play to the end, Stop, Start: the player's threads leave the window's controls to the
	// window's thread, and the time follows the position.
	[Fact]
	public void SeekPauseStopStartChangeTheWindowOnItsOwnThread()
	{
		string sSink = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("PLAYER_WAVE_OUT", sSink);
		VoDPlayer oPlayer = null;
		ArrayList oOffThread = ArrayList.Synchronized(new ArrayList());
		ManualResetEvent oShown = new ManualResetEvent(false);
		Thread t = new Thread(delegate ()
		{
			// The player's tooltip is one window for the process, shown by the player's constructor on its own thread.
			Player.Resources.FormResources.Init();
			VoDPlayer.tipForm = new Player.HideForm();
			oPlayer = new VoDPlayer(SamplePath);
			Watch(oPlayer, Thread.CurrentThread, oOffThread);
			oPlayer.Shown += delegate { oShown.Set(); };
			Application.Run(oPlayer);
		});
		t.SetApartmentState(ApartmentState.STA);
		t.IsBackground = true;
		t.Start();
		Assert.True(oShown.WaitOne(20000));
		try
		{
			VoDPlayerModeToolPanel oPanel = oPlayer.getVoDPlayerModeToolPanel();
			// Seeks once playback runs, as a user sees it: a press while the receiver's own start still runs overlapped its audio start.
			Assert.InRange(WaitForTime(oPanel, 1, 6000), 1, 6000);
			foreach (int nX in new int[] { 300, 100, 370, 160, 330, 40, 230 })
				Press(oPlayer, "randomAccessBar", nX, 500);
			Assert.InRange(WaitForTime(oPanel, 3000, 4000), 3000, 4000);
			Press(oPlayer, "pauseButton", 5, 1000);
			Press(oPlayer, "startButton", 5, 0);
			Assert.InRange(WaitForTime(oPanel, 5500, 6000), 5500, 6000);
			Press(oPlayer, "stopButton", 5, 500);
			Press(oPlayer, "startButton", 5, 1000);
			Assert.InRange(WaitForTime(oPanel, 500, 2500), 500, 2500);
		}
		finally
		{
			oPlayer.BeginInvoke(new MethodInvoker(oPlayer.Close));
			t.Join(10000);
			Environment.SetEnvironmentVariable("PLAYER_WAVE_OUT", null);
		}
		Assert.True(new FileInfo(sSink).Length > 0);
		File.Delete(sSink);
		Assert.Empty(oOffThread);
	}

	static long WaitForTime(VoDPlayerModeToolPanel oPanel, long nFrom, long nTo)
	{
		for (int i = 0; i < 50 && (oPanel.getCurrentTime() < nFrom || oPanel.getCurrentTime() > nTo); i++)
			Thread.Sleep(100);
		return oPanel.getCurrentTime();
	}

	static void Watch(Control c, Thread oWindow, ArrayList oOffThread)
	{
		EventHandler oCheck = delegate { if (Thread.CurrentThread != oWindow) oOffThread.Add(c.GetType().Name + " " + c.Text); };
		c.TextChanged += oCheck;
		c.LocationChanged += oCheck;
		c.EnabledChanged += oCheck;
		c.Paint += delegate { oCheck(c, EventArgs.Empty); };
		foreach (Control o in c.Controls)
			Watch(o, oWindow, oOffThread);
	}

	// A mouse press and release at x on one of the mode panel's controls (on the seek bar: its track), then a wait.
	static void Press(VoDPlayer oPlayer, string sControl, int nX, int nWait)
	{
		BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;
		IAsyncResult oPressed = oPlayer.BeginInvoke(new MethodInvoker(delegate
		{
			Control c = (Control)typeof(VoDPlayerModeToolPanel).GetField(sControl, F).GetValue(oPlayer.getVoDPlayerModeToolPanel());
			if (c is UserTrackBar)
				c = ((UserTrackBar)c).getBar();
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, nX, 3, 0);
			typeof(Control).GetMethod("OnMouseDown", F).Invoke(c, new object[] { e });
			typeof(Control).GetMethod("OnMouseUp", F).Invoke(c, new object[] { e });
			typeof(Control).GetMethod("OnClick", F).Invoke(c, new object[] { EventArgs.Empty });
		}));
		Assert.True(oPressed.AsyncWaitHandle.WaitOne(30000), sControl + " did not answer");
		oPlayer.EndInvoke(oPressed);
		Thread.Sleep(nWait);
	}
}
