/*
 * Drives video decoding for one channel, with pacing, native decoder setup and teardown for
 * subclasses that supply the run loop and draw. Start launches run on a background thread and then
 * tries to open a decoder at the stored size. Per element, sleepTimeControl waits until the
 * frame's due time, checkImageSize reopens the VideoDecoder slot when the frame size changes, and
 * draw renders. Every VideoDecoder call is retried while it returns WAIT. The finished, isDrawing,
 * width and height fields are shared between the worker thread and callers such as Cleanup and
 * resetDecoder.
 */
using System;
using System.Threading;
using System.Diagnostics;
using Player.Channel;
using Player.StreamHandler;
namespace Player.Video
{
	public abstract class VideoHandler
	{
		public const int VIDEO_CODEC_MPEG4 = 0;
		public const int VIDEO_CODEC_H264 = 3;

		protected VideoType type;
		/// <summary>
		/// Index of this handler's VideoDecoder slot, or -1 when none is open.
		/// </summary>
		protected Thread thread;
		protected int ID = -1;
		protected StreamBuffer buffer;
		protected ChannelBase channel;
		
		protected bool isActive;
		protected bool finished;

		public long beginTime;
		protected bool isFirst = true;
		protected int sleepTime;

		protected int width;
		protected int height;
		 
		protected bool isDrawing;

		/// <summary>
		/// Defaults to 0, which is VIDEO_CODEC_MPEG4.
		/// </summary>
		protected int codecID;

		private static VideoNative.Picture_Info picture_info;

		public VideoHandler ()
		{
		}

		~VideoHandler ()
		{
			thread = null;	
		}

		public VideoHandler (StreamBuffer buffer, ChannelBase channel)
		{
			this.buffer = buffer;
			this.channel = channel;
		}

		public void Start()
		{
			thread = new Thread(new ThreadStart(run));
			thread.Name = "Video Handler";
			thread.Start();

			// While width or height is still 0, initDecoder returns false and opens nothing.
			initDecoder(width, height);
		}

		public void timeReset()
		{
			beginTime = 0;
			isFirst = true;
		}
		
		public void setCodecID(int id)
		{
			this.codecID = id;
		}
		
		/// <summary>
		/// Unknown names and null leave codecID unchanged.
		/// </summary>
		public void setCodec(string codecName)
		{
			if(codecName != null) 
			{
				if(codecName.Equals("MPEG4"))
					setCodecID(VIDEO_CODEC_MPEG4);
				else if(codecName.Equals("H261"))
					setCodecID(1);
				else if(codecName.Equals("H263"))
					setCodecID(2);
				else if(codecName.Equals("H264"))
					setCodecID(VIDEO_CODEC_H264);
				else if(codecName.Equals("JPEG"))
					setCodecID(4);
			}
		}
		
		public int getCodecID()
		{
			return this.codecID;
		}

		public abstract void draw(StreamElement element);

		/// <summary>
		/// Pacing treats timestamps as milliseconds and measures the clock as milliseconds since
		/// midnight. Example: the first frame has timestamp 5000 and arrives at 10:00:00.000
		/// (36,000,000), so beginTime is 35,995,000. A frame with timestamp 5040 checked at
		/// 36,000,010 sleeps 30 ms.
		/// </summary>
		public bool sleepTimeControl(StreamElement element)
		{
			bool rVal = true;
			
			if(finished)
				return false;

			if(element == null)
				return false;

			if(isFirst)
			{
				isFirst = false;
				DateTime tsp = DateTime.Now;
				beginTime = (tsp.Hour*3600 + tsp.Minute*60 + tsp.Second)*1000 + tsp.Millisecond;
				beginTime = beginTime - element.getTimeStamp();
				sleepTime = 1;
				rVal = true;
			}
			else
			{
				DateTime tsp = DateTime.Now;
				int currentTime = (tsp.Hour*3600 + tsp.Minute*60 + tsp.Second)*1000 + tsp.Millisecond;
				long frameTime = beginTime + element.getTimeStamp() - currentTime;
				// The clock wraps at midnight; bring the wait back into the current day.
				while(frameTime > 12L*3600*1000)
					frameTime -= 24L*3600*1000;

				// A late frame still sleeps 1 ms instead of being skipped.
				if(frameTime < 0)
					sleepTime = 1;
				else
					sleepTime = (int)frameTime;
			}

			// Checked again so Cleanup started during the calculation avoids the sleep.
			if(finished)
				return false;

			Thread.Sleep(sleepTime);
			
			return rVal;
		}
		
		
		/// <summary>
		/// Deletes any current slot before opening a new one, so a size change replaces the
		/// decoder. The open loop gives up once finished is set. Codecs other than MPEG4 and H264
		/// return true without opening anything.
		/// </summary>
		public bool initDecoder(int w, int h)
		{
			bool isNew = false;

			try 
			{
				if(finished)
					return false;

				if(w <= 0 || h <= 0) 
					return false;
				
				if(ID < 0)
					isNew = true;

				if(getCodecID() == VIDEO_CODEC_MPEG4)
				{
					while(VideoDecoder.DecoderDelete(ID) == VideoDecoder.WAIT)
						Thread.Sleep(1);

					ID = -1;
					while(!finished && (ID = VideoDecoder.DecoderInit(w, h)) == VideoDecoder.WAIT)
						Thread.Sleep(1);

					if(VideoDecoder.CheckID(ID) == VideoDecoder.FAIL)
						return false;

					this.width = w;
					this.height = h;
					
					// The result buffer is cleared only when the handler had no slot before this
					// call.
					if(isNew)
						Array.Clear(VideoDecoder.result[ID],0, VideoDecoder.result[ID].Length);
				}
				else if(getCodecID() == VIDEO_CODEC_H264)
				{
					while(VideoDecoder.DecoderDelete_H264(ID) == VideoDecoder.WAIT)
						Thread.Sleep(1);

					ID = -1;
					while(!finished && (ID = VideoDecoder.DecoderInit_H264(w, h)) == VideoDecoder.WAIT)
						Thread.Sleep(1);
					
					if(VideoDecoder.CheckID(ID) == VideoDecoder.FAIL)
					{
						Trace.WriteLine("video decore init..[H264] error : id=" + ID);
						return false;
					}

					this.width = w;
					this.height = h;


					if(isNew)
						Array.Clear(VideoDecoder.result_H264[ID],0, VideoDecoder.result_H264[ID].Length);
				}

				return true;
			}
			catch(Exception e) 
			{
				Trace.WriteLine("[initDecore] " + e.ToString());
				return false;
			}
		}
		

		public bool checkImageSize(StreamElement element)
		{
			if(finished)
				return false;

			if(element == null)
				return false;

			int picture_width = -1;
			int picture_height = -1;
			
			try 
			{
				byte[] p = element.getData();
				if(p == null)
					return false;

				int length = element.getLength();
				if(length <= 0)
					return false;

				// H264 frames are not parsed. The size is fixed at 320x240, and the decoder is
				// reopened only if the slot is invalid or was opened at another size.
				if(getCodecID() == VIDEO_CODEC_H264)
				{
					picture_width = 320;
					picture_height = 240;
					
					if(VideoDecoder.CheckID(ID) == VideoDecoder.FAIL)
						return initDecoder(picture_width, picture_height);

					if(width != picture_width || height != picture_height)
						return initDecoder(picture_width, picture_height);

					return true;
				}


				int rVal = VideoDecoder.CheckFrame(element, ref picture_width, ref picture_height);
				switch(rVal)
				{
					case 0:
						if(VideoDecoder.CheckID(ID) == VideoDecoder.FAIL)
							return initDecoder(picture_width, picture_height);
						
						if(width != picture_width || height != picture_height) 
							return initDecoder(picture_width, picture_height);
						
						return true;

					// No reopen happens here. The frame passes only if a decoder is already open
					// with a positive size.
					case 1:
						if(VideoDecoder.CheckID(ID) == VideoDecoder.FAIL)
							return false;
						
						if(width <= 0 || height <= 0)
							return false;

						return true;

					default:
						Trace.WriteLine("[VideoHandler.checkImageSize] error - frame_type:" + rVal);
						return false;
				}
				
			}
			catch(Exception e)
			{
				Trace.WriteLine("[check image size] " + e.ToString());
				return false;
			}
		}
		
		/// <summary>
		/// Zeroing the size makes the next checkImageSize see a mismatch and reopen the decoder.
		/// </summary>
		public void resetDecoder()
		{
			while(isDrawing)
				Thread.Sleep(1);

			this.width = 0;
			this.height = 0;
		}
		
		public bool getIsActive()
		{    
			return this.isActive;
		}

		public void setIsActive(bool flag)
		{
			this.isActive = flag;
		}

		public abstract void run();
		
		/// <summary>
		/// The flags are set first so the worker's loops and any pending initDecoder retry stop. It
		/// then waits for drawing to end before releasing the slot.
		/// </summary>
		public void Cleanup()
		{
			this.isActive = false;
			this.finished = true;
			
			while(isDrawing)
				Thread.Sleep(1);

			if(ID >= 0) {
				// Uses the delete call that matches the codec ID.
				if(getCodecID() == VIDEO_CODEC_H264)
				{
					while(VideoDecoder.DecoderDelete_H264(ID) == VideoDecoder.WAIT)
						Thread.Sleep(1);
				}
				else
				{
					while(VideoDecoder.DecoderDelete(ID) == VideoDecoder.WAIT)
						Thread.Sleep(1);
				}
			}
			ID = -1;
		}

		/// <summary>
		/// Returns false when there is no channel or it is disabled.
		/// </summary>
		public bool checkChannel()
		{
			if(channel == null)
				return false;

			if(!channel.getEnabled())
				return false;

			return true;
		}
	}
}
