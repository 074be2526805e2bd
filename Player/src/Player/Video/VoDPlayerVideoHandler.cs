/*
 * Plays a video-on-demand stream on a worker loop, pacing frames against the wall clock and
 * supporting slow, fast, single-step, key-frame-step and backward playback. The loop in run takes
 * the head of the shared buffer and hands it to one mode method chosen by vodPlayerMode. Each mode
 * decodes, draws, updates the tool panel time and then calls removeBuffer. removeBuffer also
 * copies every consumed frame to the front of reverseBuffer and tracks where the latest key frame
 * sits there, which ModePastFrame needs to decode backward. While the channel is in random-access
 * mode, checkRandomAccess drops frames until a key frame at or after the target time arrives.
 */
using System;
using System.Diagnostics;
using Player.Channel;
using Player.StreamHandler;
using Player.UI;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Timers;

namespace Player.Video
{
	public partial class VoDPlayerVideoHandler : VideoHandler
	{
		private VoDPlayerChannel vodPlayerChannel; // vod channel
		private VoDPlayerMode vodPlayerMode; // vod play mode
        public bool Pause
        {
            get { return pause; }
            set { pause = value; }
        }

		/// <summary>
		/// Setting the same mode again does nothing, so the clock is not restarted. Any mode except
		/// the two forward-step modes sets isFirst, so sleepTimeControl re-anchors timing on the
		/// next frame instead of sleeping to catch up.
		/// </summary>
		public VoDPlayerMode VoDMode
		{ 
			get
			{ 
				return vodPlayerMode; 
			} 
			set 
			{ 
				VoDPlayerMode mode = value;
				
				// no change when the same
				if ( mode.Equals ( vodPlayerMode ) )
				{ 
					return; 
				}
				
				vodPlayerMode = value;

				// first
				if ( vodPlayerMode != VoDPlayerMode.NextFrame && 
					 vodPlayerMode != VoDPlayerMode.NextIFrame ) { isFirst = true; }
				
				// play mode control ( button state )
				if ( checkChannel () ) {
					VoDPlayerModeToolPanel panel = ( ( VoDPlayerChannel )  channel ).getVoDPlayerModeToolPanel();
					
					if ( panel != null ) { panel.setPlaySpeedBar ( vodPlayerMode ); }	
				}
			}
		}

		// reverse
		private int reverseBufferPointer;
		/// <summary>
		/// Holds frames that were already consumed, newest at index 0.
		/// </summary>
		private StreamBuffer reverseBuffer = new StreamBuffer ();
		/// <summary>
		/// Once an insert brings the count to this value, the oldest frame is dropped, so at most
		/// 999 frames stay. For example, 999 frames plus one insert makes 1000, and removing one
		/// leaves 999.
		/// </summary>
		private int reverseBufferMax = 1000;
		/// <summary>
		/// Set from outside through setDrawing; the step and past modes only act while it is true,
		/// and ModePastFrame clears it, so each set gives one backward step.
		/// </summary>
		private bool drawing;
		/// <summary>
		/// Decoded images for backward playback, newest first; cleared whenever a new key frame is
		/// consumed.
		/// </summary>
		private BmpSourceCollection bmpList = new BmpSourceCollection ();

		/// <summary>
		/// Timestamp of the last consumed frame; a smaller one means the stream restarted or jumped
		/// back.
		/// </summary>
		private int preTimeStamp; // rewind timestamp
		private bool pause;
		/// <summary>
		/// Fires once a second to reset framecounter.
		/// </summary>
		private System.Timers.Timer timer;
		/// <summary>
		/// In Normal mode this counts frames drawn in the current second. The timer never resets it
		/// in other modes, so after 21 frames in Fast4 or Fast8 only key frames are drawn until
		/// Normal mode and a timer tick bring it back to 0.
		/// </summary>
		private int framecounter;
		/// <summary>
		/// Counts consecutive loop passes that found no usable frame; each such pass sleeps 50 ms.
		/// </summary>
		private int emptyBuffer;
		private int randomCounter;
		/**
		 * Constructor
		 */
		public VoDPlayerVideoHandler ( StreamBuffer buffer, ChannelBase channel ) : base ( buffer, channel )
		{
			type = VideoType.Player;
			vodPlayerChannel = ( VoDPlayerChannel ) channel;
			// Goes through the property so the tool panel is updated and the first frame
			// re-anchors timing.
			VoDMode  = VoDPlayerMode.Normal;

			// fps count
			timer = new System.Timers.Timer ( 1000 );
			timer.Elapsed += new ElapsedEventHandler ( timer_Elapsed );
			timer.Start();
		}

		/**
		 * timer event - fps counter reset
		 */
		private void timer_Elapsed( object sender, ElapsedEventArgs e )
		{

			// normal mode - fps counter reset
			if ( this.vodPlayerMode.Equals (VoDPlayerMode.Normal))
			{
				framecounter = 0;
			}
		}
		/**
		 * StreamBuffer remove
		 */
		public void removeBuffer ( StreamElement element  )
		{
			if ( finished ) { return; }
			if ( element == null ) { return; }

			// A timestamp going backward restarts the timing so pacing does not wait for the old
			// clock.
			if ( element.getTimeStamp () < preTimeStamp ) { timeReset (); }
			preTimeStamp = element.getTimeStamp ();

			// reverse buffer insert
			reverseBuffer.Insert ( 0, element );
			if ( reverseBuffer.Count >= reverseBufferMax )
			{
				if ( reverseBuffer.Count > 0 ) 
				{
					StreamElement removeElement = reverseBuffer [ reverseBuffer.Count - 1 ];
					if ( removeElement != null ) { reverseBuffer.RemoveAt ( reverseBuffer.Count - 1 ); }
				}
			}

			// in case of I-frame, pointer asiignment
			if ( element.getData() != null )
			{
				// mpeg4
				if ( codecID == VIDEO_CODEC_MPEG4 )						
				{				
					int checkResult =  VideoDecoder.CheckFrame ( element );
					
					if ( checkResult == VideoDecoder.KEYFRAME )
					{
						reverseBufferPointer = 0;
						bmpList.Clear ();
					}
					else
					{
						reverseBufferPointer ++;
					}
				}	
				// h.264
				else if ( codecID == VIDEO_CODEC_H264 )					
				{				
					// For H.264 the first four bytes must be a 00 00 00 01 start code. NAL types 5
					// (IDR slice), 7 (SPS) and 8 (PPS) in the low five bits of the fifth byte
					// count as a restart point. Any other layout just advances the pointer.
					byte[] buf = element.getData();
					// start code 4byte - 00 00 00 01
					if ( buf [ 0 ] == 0x00 && buf [ 1 ] == 0x00 && buf [ 2 ] == 0x00  && buf [ 3 ] == 0x01 )
					{							
						// NALUType  Header 32 bit
						// 5 or 7 or 8
						if ( ( buf [ 4 ] & 0x1F ) == 0x05 || 
							 ( buf [ 4 ] & 0x1F ) == 0x07 || 
							 ( buf [ 4 ] & 0x1F ) == 0x08 )
						{								
							reverseBufferPointer = 0;
							bmpList.Clear ();
						}
						else
						{
							
							reverseBufferPointer ++;
						}
					}
					else
					{
						reverseBufferPointer ++;
					}
				}
			} //end element
			if ( buffer.Count > 0 )
			{
				buffer.Remove ( element );
			}
		}

		public override void run()
		{				
			while ( !finished )
			{
				// The loop ends and cleans up as soon as the buffer, channel or screen is gone.
				if ( buffer == null || ! checkChannel () ) { Cleanup (); return; }
				if ( channel != null && channel.getScreen () == null )
				{
					Cleanup ();
					return;
				}
				// An inactive handler falls into the idle branch even when frames are waiting.
				if ( buffer.Count > 0 && isActive )
				{
					emptyBuffer = 0;
					if ( vodPlayerMode == VoDPlayerMode.NextFrame ) { ModeNextFrame (); }
					else if ( vodPlayerMode == VoDPlayerMode.PastFrame ) { ModePastFrame (); }
					else if ( vodPlayerMode == VoDPlayerMode.NextIFrame ) { ModeNextIFrame (); }
					else if ( vodPlayerMode != VoDPlayerMode.PastIFrame )
					{ 
						StreamElement element = buffer [ 0 ];
						ModeNormal ( element ); 
						// Removes the head if ModeNormal left it there, such as when
						// checkRandomAccess rejected a key frame before the target time.
						if ( buffer.Count > 0 ) { buffer.Remove ( element ); }
					}
				}
				else
				{
					emptyBuffer ++; 
					// After 10000 empty passes, roughly 500 seconds of 50 ms sleeps, a
					// random-access seek that is still running and not paused is abandoned. The
					// handler returns to Normal, resets the decoder and stops the stream.
					if ( emptyBuffer == 10000 && ! pause && ( ( VoDPlayerChannel ) channel ).isRunRandom () == true )
					{
						drawing = false;
						VoDMode = VoDPlayerMode.Normal;
						resetDecoder ();
						( ( VoDPlayerChannel )  channel ).stopVoDStream ();
					}
					// After more than 50 empty passes, about 2.5 seconds, timing is reset on every
					// pass so playback re-anchors when data resumes.
					if ( emptyBuffer > 50 ) { timeReset (); }
					if ( ! isActive ) { drawing = false; }
					System.Threading.Thread.Sleep ( 50 );
					// While paused, the current picture is repainted on each pass.
					if ( pause ) { reDraw (); }
				} //end if (!buffer.Count > 0 && channelActive)
			} //end while
			if ( timer != null ) { timer.Stop (); }
			Trace.WriteLine("*** VoDPlayerVideoHandler End Run ***");
		} // end run

		/// <summary>
		/// Returns true when no random access is running, so ordinary frames pass straight through.
		/// During random access, frames with no data or no length return false and are not removed
		/// here. Non-key frames are removed from the buffer and rejected. Key frames before the
		/// target time are rejected but left for the caller. The first key frame at or after the
		/// target ends random access and is played. Codecs other than MPEG-4 and H.264 skip the
		/// key-frame check and are compared by time only.
		/// </summary>
		private bool checkRandomAccess ( StreamElement element )
		{
			if ( finished ) { return false; }
			if ( element == null ) { return false; }

			if ( ! checkChannel () ) { return false; }
			
			VoDPlayerChannel vodChannel = ( VoDPlayerChannel ) channel;
			
			if ( vodChannel.isRunRandom () )
			{
				VoDPlayerModeToolPanel panel = vodChannel.getVoDPlayerModeToolPanel ();				
				if ( panel == null ) 
				{
					return false; 
				}
				long randomTime = vodChannel.getRandomTime ();
					
				// data null
				if ( element.getData () == null ) { return false; }
				
				// length
				if ( element.getLength () <= 0 ) { return false; }
				
				// mpeg4
				if ( codecID == VIDEO_CODEC_MPEG4 )						
				{				    
					int checkResult =  VideoDecoder.CheckFrame ( element );
					if ( checkResult == VideoDecoder.KEYFRAME ) { Trace.WriteLine ("random - "+element.getTimeStamp ().ToString()+"["+vodChannel.getRandomTime().ToString()+ "]"); }
					else
					{
						if ( buffer.Count > 0 ) { buffer.Remove ( element ); }
						return false;
					}
				}	
				// h.264
				else if ( codecID == VIDEO_CODEC_H264 )					
				{				    
					byte[] buf = element.getData();
					// start code 4byte
					if ( buf [ 0 ] == 0x00 && buf [ 1 ] == 0x00 && buf [ 2 ] == 0x00  && buf [ 3 ] == 0x01 )
					{								
						// NALUType  Header 32 bit
						// 5 or 7 or 8
						if ( ( buf [ 4 ] & 0x1F ) == 0x05 || 
							 ( buf [ 4 ] & 0x1F ) == 0x07 || 
							 ( buf [ 4 ] & 0x1F ) == 0x08 )
						{		
							Trace.WriteLine ("random - "+element.getTimeStamp ().ToString()+"["+vodChannel.getRandomTime().ToString()+ "]");
						}
						else
						{
							if ( buffer.Count > 0 ) { buffer.Remove ( element ); }
							return false;
						}
					}
					else
					{
						if ( buffer.Count > 0 ) { buffer.Remove ( element ); }
						return false;
					}
				}	
				// random access timeStamp compare
				if ( randomTime <= element.getTimeStamp () )
				{
					Trace.WriteLine("*** random access success ***");
					// Random access ends before the frame is drawn, so the decoder and clock
					// restart from this key frame.
					endRandom ();
					return true;
				}
				return false;
			}
			return true;
		}
		// random aceess end
		public void endRandom ()
		{
			VoDPlayerChannel vodChannel = ( VoDPlayerChannel ) channel;
			// Resetting the decoder and the clock makes the next frame start timing afresh rather
			// than sleeping toward the old position.
			randomCounter = 0;
			drawing = false;
			vodChannel.setRunRandom( false );			
			resetDecoder ();
			timeReset ();
		}
		private void ModeNormal ( StreamElement element )
		{
			try
			{
				// element null
				if ( element == null )
				{
					System.Threading.Thread.Sleep ( 10 );
					return;
				}
				// random access
				if ( ! checkRandomAccess ( element ) ) { return; }
				// image size check
				if ( ! checkImageSize ( element ) ) 
				{ 
					// Passing false reports the frame without moving the panel's current time.
					setDurationTime ( element, false );
					removeBuffer ( element ); 
					System.Threading.Thread.Sleep ( 10 ); 
					return; 
				}

				// fast
				if ( framecounter > 20 && 
					( vodPlayerMode.Equals ( VoDPlayerMode.SpeedFast4 ) ||
					  vodPlayerMode.Equals ( VoDPlayerMode.SpeedFast8 ) ) )
				{
					// video key
					if ( VideoDecoder.CheckFrame ( element ) != VideoDecoder.KEYFRAME ) 
					{ 
						removeBuffer ( element ); 
						return;
					}
				}
				
				bool doDraw;

				//slow 4
				if ( vodPlayerMode == VoDPlayerMode.SpeedSlow4 )
				{
					doDraw = sleepTimeControl ( element, element.getTimeStamp () * 4.0 );
				}
				//slow 2
				else if ( vodPlayerMode == VoDPlayerMode.SpeedSlow2 )
				{
					doDraw = sleepTimeControl ( element, element.getTimeStamp () * 2.0 );
				}
				//fast 2
				else if ( vodPlayerMode == VoDPlayerMode.SpeedFast2 )
				{
					doDraw = sleepTimeControl ( element, element.getTimeStamp () / 2.0 );
				}
				//fast 4
				else if ( vodPlayerMode == VoDPlayerMode.SpeedFast4 )
				{
					doDraw = sleepTimeControl ( element, element.getTimeStamp () / 4.0 );
				}
				//fast 8
				else if ( vodPlayerMode == VoDPlayerMode.SpeedFast8 )
				{
					doDraw = sleepTimeControl ( element, element.getTimeStamp () / 8.0 );
				}
				//normal
				else
				{
					doDraw  = sleepTimeControl ( element, element.getTimeStamp () ); 
				}				
				// sleep and draw
				if ( doDraw ) 
				{ 
					draw ( element );
					setDurationTime ( element, true );
					framecounter++;
				}
				// remove element				
				if ( finished) { return; }
				try 
				{
					if ( element != null ) { removeBuffer ( element ); }
				}
				catch ( Exception debug ) { Trace.WriteLine ( "[remove] "+debug.ToString () ); }			
			}
			catch ( Exception debug ) { Trace.WriteLine ( "[Exception1] "+debug.ToString () ); }			
		}
		/// <summary>
		/// While drawing is true, each pass draws the head frame at once without pacing and
		/// consumes it. Otherwise it waits 30 ms and repaints the current picture.
		/// </summary>
		private void ModeNextFrame ()
		{
			if ( drawing )
			{
				try 
				{
					StreamElement element =  new StreamElement ();
				
					element = buffer [ 0 ];
					// element null
					if ( element == null ) 
					{ 
						System.Threading.Thread.Sleep ( 30 );
						return;
					}
					// random access
					if ( ! checkRandomAccess ( element ) ) { return; }
					// image size check
					if ( ! checkImageSize ( element ) ) 
					{ 
						setDurationTime ( element, false );
						removeBuffer ( element ); 
						System.Threading.Thread.Sleep ( 10 ); 
						return; 
					}
					draw ( element );
					setDurationTime ( element, true );
					try 
					{
						removeBuffer ( element );
					}
					catch ( Exception debug ) { Trace.WriteLine ( "[remove] "+debug.ToString () ); }				
				}
				catch ( Exception debug ) { Trace.WriteLine ( "[Exception1] "+debug.ToString () ); }
			} // end if drawing
			else
			{
				System.Threading.Thread.Sleep ( 30 );
				reDraw ();
			}
		}
		/// <summary>
		/// When the head is not a key frame, frames are consumed undrawn until a key frame reaches
		/// the head. That key frame is left for the next pass, which draws and consumes it.
		/// </summary>
		public void ModeNextIFrame ()
		{
			if ( drawing )
			{
				try 
				{
					StreamElement element = buffer [ 0 ];
					// element null
					if ( element == null ) 
					{ 
						System.Threading.Thread.Sleep ( 30 );
						return;
					}
					// random access
					if ( ! checkRandomAccess ( element ) ) { return; }
						
					if ( element != null )
					{
						// skip to the next key frame
						if ( VideoDecoder.CheckFrame ( element ) != VideoDecoder.KEYFRAME )
						{
							while ( ! finished )
							{
								element = buffer [ 0 ];
								if ( element == null ) 
								{ 
									return;
								}
								if ( VideoDecoder.CheckFrame ( element ) == VideoDecoder.KEYFRAME ) 
								{								
									return; 
								}
								removeBuffer ( element );
							}
							return;
						}
					}
					// image size check
					if ( ! checkImageSize ( element ) ) 
					{
						setDurationTime ( element, false );
						removeBuffer ( element ); 
						System.Threading.Thread.Sleep ( 10 ); 
						return; 
					}
					draw ( element );
					setDurationTime ( element, true );
					try 
					{
						removeBuffer ( element );
					}
					catch ( Exception debug ) { Trace.WriteLine ( "[remove] "+debug.ToString () ); }				
				}
				catch ( Exception debug ) { Trace.WriteLine ( "[Exception1] "+debug.ToString () ); }
			} // end if drawing
			else
			{
				System.Threading.Thread.Sleep ( 30 );
				reDraw ();
			}
		}
		
		/**
		* mode past frame
		*/		
		public void ModePastFrame ()
		{
			if ( drawing )
			{	
				drawing = false;
				Trace.WriteLine ( "Mode PastFrame" );
				if ( reverseBufferPointer >= reverseBuffer.Count ) { return; }
				// bmplist first
				if ( bmpList.Count == 0 )
				{
					bmpList.Clear ();
					// Buffer NULL
					if ( reverseBuffer.Count == 0 ) { return; }					
					StreamElement element =  reverseBuffer [ reverseBufferPointer ];
					if ( element == null ) { return; }
					if ( VideoDecoder.CheckFrame ( element ) == VideoDecoder.KEYFRAME ) 
					{
						// Walking the index down from the key frame to 0 feeds frames oldest to
						// newest, as the decoder needs. For example, with a pointer of 2, the
						// order is index 2 (key), then 1, then 0.
						int pointer = reverseBufferPointer;
						bool flag = true;
						// reverse draw
						do
						{
							// reverse element
							element =  reverseBuffer [ pointer ];
							
							// frame check
							reverseDecoding ( element, flag );					
							// Only the first frame, the key frame, gets the extra decode pass.
							if ( flag ) { flag = false; }
							pointer --;								
						}
						while ( pointer >= 0 );
						if ( bmpList.Count == 0 ) { return; }
						// Marks the list as built so later steps draw from it instead of decoding
						// again.
						bmpList.FULL = true;
					}
					else 
					{ 
						return; 
					}
				} //bmplist first
				// draw bmp List
				if ( bmpList.FULL ) 
				{ 
					reverseDrawing ();
				}
			} // end if draw 
			else
			{
				
				System.Threading.Thread.Sleep ( 30 );
			}
		}
		

		/**
		* reverseDecoding
		*/	
		public void reverseDecoding ( StreamElement element, bool flag )
		{		
			Trace.WriteLine ( "reverseDecoding" );
			try
			{
				if ( finished ) { return; }
				
				// filter
				if ( element == null ) { return; }
				if ( element.getData () == null ) { return; }
				if ( ! checkChannel () ) { return; }
				if ( VideoDecoder.CheckID ( ID ) == VideoDecoder.FAIL ) { return; }
			
				// temp
				int id = ID;
				int frame = VideoDecoder.FAIL;
				// With flag set, the data is passed to the decoder twice and only the second
				// result is used.
				if ( flag ) { frame = VideoDecoder.DecoderMain ( element.getData () , element.getLength (), ID, true ); }

				// decoding		
				frame = VideoDecoder.DecoderMain ( element.getData () , element.getLength (), ID, true );
				if ( frame == VideoDecoder.FAIL ) { return; }

				
				// Copies the decoded picture for this decoder ID, tagged with its timestamp. Each
				// insert goes to the front, so after decoding key, P1 and P2 the list reads P2,
				// P1, key.
				BmpSource img = new BmpSource ( VideoDecoder.result [ id ], width, height, element.getTimeStamp () );

				// insert to list
				bmpList.Insert ( 0, img );
			}
			catch ( Exception debug ) { Trace.WriteLine ( "[reverseDecoding] "+debug.ToString () ); }
		}		
		

		/// <summary>
		/// Moves the panel's current-time display to the frame's timestamp when flag is true. This
		/// is done only for VOD and live channels and only while the handler is active.
		/// </summary>
		public  void  setDurationTime ( StreamElement element, bool flag )
		{		
			if ( element == null ) { return; }
			if ( finished ) { return; }
			if ( ! isActive ) { return; }
			
			if ( checkChannel () )
			{		
				// current time
				VoDPlayerModeToolPanel panel = ( ( VoDPlayerChannel ) channel ).getVoDPlayerModeToolPanel ();
				if ( panel != null )
				{
					// play current time check ( Preventing play loss )
					if ( channel.getType().Equals ( ChannelType.TYPE_VOD ) )
					{ 
						if ( flag ) { panel.setCurrentTime ( element.getTimeStamp () ); }

						if ( panel.getDurationTime() != 0 && element.getTimeStamp () == panel.getDurationTime () ) 
						{  
							return; 
						}
					}
					// live_time
					else if ( channel.getType().Equals ( ChannelType.TYPE_LIVE ) )
					{
						if ( flag ) { panel.setCurrentTime ( element.getTimeStamp () ); }
					}
				}
			}
		}
		/// <summary>
		/// Paces drawing against a millisecond wall clock. On the first frame, beginTime is set to
		/// now minus the frame time (only if it is still 0), so no sleep is needed, and sleepTime
		/// keeps its previous value. Later, the sleep is beginTime plus frame time minus now, minus
		/// a 10 ms margin. For example, beginTime 5000, frame time 2000 and now 6500 give a 490 ms
		/// sleep. A late frame sleeps 1 ms.
		/// </summary>
		public bool sleepTimeControl ( StreamElement element, double time )
		{			
			bool drawFlag =true; 
			if ( finished ) { return false; }
			if ( element == null ) { return false; }


			int elementTime = (int) time ;

			// first
			if ( isFirst )
			{
				isFirst = false;					
				// DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds.
				if ( beginTime == 0 ) { beginTime = ( DateTime.Now.Ticks / 10000 ) - elementTime; }
				drawFlag = true;
			}
			else
			{
				// next
				long temp = DateTime.Now.Ticks / 10000;
				long timeSum = ( beginTime + elementTime ) - temp - 10;
					
				if ( timeSum <= 0 ) { sleepTime = 1; }
				else { sleepTime = ( int ) timeSum; }
			}
			// no sleep ( too long )
			if ( sleepTime >= 10000 ) { return true; }
			if ( finished ) { return false; }
			// sleep
			if ( sleepTime > 0 ) { System.Threading.Thread.Sleep ( sleepTime ); }			
			// draw
			return drawFlag;
		}
		/// <summary>
		/// Each true value lets the step and past modes act; ModePastFrame consumes it after one
		/// step.
		/// </summary>
		public void setDrawing ( bool flag )
		{
			drawing = flag;	
		}
	}


}
