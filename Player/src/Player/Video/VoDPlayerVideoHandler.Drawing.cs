using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Player.Channel;
using Player.StreamHandler;
using Player.UI;

namespace Player.Video
{
	public partial class VoDPlayerVideoHandler
	{
		/// <summary>
		/// Decodes one element with the decoder of the file's codec and hands the picture to the
		/// channel.
		/// </summary>
		public override void draw ( StreamElement element )
		{
			isDrawing = true;
			try
			{
				if ( finished || element == null || element.getData () == null ) { return; }
				if ( VideoDecoder.CheckID ( ID ) == VideoDecoder.FAIL ) { return; }

				if ( codecID == VIDEO_CODEC_H264 )
				{
					if ( VideoDecoder.DecoderMain_H264 ( element.getData (), element.getLength (), ID, true ) == VideoDecoder.FAIL ) { return; }
				}
				else if ( VideoDecoder.DecoderMain ( element.getData (), element.getLength (), ID, true ) == VideoDecoder.FAIL ) { return; }

				drawFrame ( currentFrame (), width, height );
			}
			catch ( Exception debug ) { Trace.WriteLine ( "[draw] " + debug.ToString () ); }
			finally { isDrawing = false; }
		}

		/// <summary>
		/// Draws the last decoded picture again, so a paused or stepping screen keeps its image.
		/// </summary>
		public void reDraw ()
		{
			if ( finished || width <= 0 || height <= 0 || VideoDecoder.CheckID ( ID ) == VideoDecoder.FAIL ) { return; }
			isDrawing = true;
			try { drawFrame ( currentFrame (), width, height ); }
			finally { isDrawing = false; }
		}

		/// <summary>
		/// One step back: drops the picture on screen from bmpList and draws the one before it.
		/// </summary>
		public void reverseDrawing ()
		{
			if ( bmpList.Count > 1 ) { bmpList.RemoveAt ( 0 ); }
			BmpSource img = bmpList [ 0 ];
			if ( img == null ) { return; }
			drawFrame ( img.Data, img.Width, img.Height );
			VoDPlayerModeToolPanel panel = vodPlayerChannel.getVoDPlayerModeToolPanel ();
			if ( panel != null ) { panel.setCurrentTime ( img.TimeStamp ); }
		}

		private byte[] currentFrame ()
		{
			return codecID == VIDEO_CODEC_H264 ? VideoDecoder.result_H264 [ ID ] : VideoDecoder.result [ ID ];
		}

		private void drawFrame ( byte[] frame, int w, int h )
		{
			if ( frame == null || ! checkChannel () ) { return; }
			GCHandle handle = GCHandle.Alloc ( frame, GCHandleType.Pinned );
			try { channel.drawImage ( handle.AddrOfPinnedObject (), w, h ); }
			finally { handle.Free (); }
		}
	}
}
