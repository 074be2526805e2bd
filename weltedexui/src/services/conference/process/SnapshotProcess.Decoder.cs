using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using weltedex.debug;

namespace weltedex.ui.services.conference.process
{
	/// <summary>
	/// The decoding half of SnapshotProcess: turns one downloaded snapshot into 24-bit pixels for
	/// the panel's snapshot screen. JPEG snapshots are decoded with System.Drawing, MPEG-4, H.263
	/// and H.264 frames by VideoDecoder, each with a decoder of its own.
	/// </summary>
	public partial class SnapshotProcess
	{
		// The JPEG pixels stay pinned until the next frame replaces them.
		private byte[] m_oPixels = null;
		private GCHandle m_oPixelsHandle;

		private void SnapshotDecoder(byte[] oFrame, int nLen)
		{
			if (m_nCodec != FORMAT_JPEG)
			{
				byte[] oPicture = null;
				int nId;
				switch (m_nCodec)
				{
					case CODEC_H263 :
						nId = VideoDecoder.DecoderInit_H263(m_nWidth, m_nHeight);
						if (VideoDecoder.DecoderMain_H263(oFrame, nLen, nId, true) == VideoDecoder.SUCCESS)
							oPicture = VideoDecoder.result_H263[nId];
						VideoDecoder.DecoderDelete_H263(nId);
						break;
					case CODEC_H264 :
						nId = VideoDecoder.DecoderInit_H264(m_nWidth, m_nHeight);
						if (VideoDecoder.DecoderMain_H264(oFrame, nLen, nId, true) == VideoDecoder.SUCCESS)
							oPicture = VideoDecoder.result_H264[nId];
						VideoDecoder.DecoderDelete_H264(nId);
						break;
					default :
						nId = VideoDecoder.DecoderInit(m_nWidth, m_nHeight);
						if (VideoDecoder.DecoderMain(oFrame, nLen, nId, true) == VideoDecoder.SUCCESS)
							oPicture = VideoDecoder.result[nId];
						VideoDecoder.DecoderDelete(nId);
						break;
				}
				if (oPicture == null)
				{
					DebugView.Debug.println("snapshot codec " + m_nCodec + ": no picture decoded");
					return;
				}
				GCHandle oHandle = GCHandle.Alloc(oPicture, GCHandleType.Pinned);
				m_oFrame.GetSnapshotScr().drawImage(oHandle.AddrOfPinnedObject(), m_nWidth, m_nHeight);
				oHandle.Free();
				return;
			}
			using (MemoryStream oStream = new MemoryStream(oFrame, 0, nLen))
			using (Image oImage = Image.FromStream(oStream))
			using (Bitmap oBitmap = new Bitmap(oImage.Width & ~3, oImage.Height, PixelFormat.Format24bppRgb))
			{
				// A width divisible by 4 makes the row stride exactly width * 3, as the screen expects.
				using (Graphics g = Graphics.FromImage(oBitmap))
					g.DrawImage(oImage, 0, 0, oImage.Width, oImage.Height);
				BitmapData oData = oBitmap.LockBits(new Rectangle(0, 0, oBitmap.Width, oBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				byte[] oPixels = new byte[oData.Stride * oData.Height];
				Marshal.Copy(oData.Scan0, oPixels, 0, oPixels.Length);
				oBitmap.UnlockBits(oData);

				GCHandle oOldHandle = m_oPixelsHandle;
				m_oPixels = oPixels;
				m_oPixelsHandle = GCHandle.Alloc(m_oPixels, GCHandleType.Pinned);
				m_oFrame.GetSnapshotScr().drawImage(m_oPixelsHandle.AddrOfPinnedObject(), oBitmap.Width, oBitmap.Height);
				if (oOldHandle.IsAllocated)
					oOldHandle.Free();
			}
		}
	}
}
