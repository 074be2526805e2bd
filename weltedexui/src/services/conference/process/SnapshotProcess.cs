/*
 * Polls a remote host for still images while the owning conference panel has auto-refresh on, and
 * hands each downloaded block of bytes to SnapshotDecoder. Execute runs an endless loop and blocks
 * its caller, and each pass calls GetSnapshot. GetSnapshot keeps one connection in m_oSocket
 * across calls and drops it after any failure, so the next call reconnects. The constructor maps
 * the codec string to one of the numeric constants.
 */
using System;
using System.Threading;
using System.IO;
using System.Net.Sockets;

using weltedex.debug;
using http;

namespace weltedex.ui.services.conference.process
{
	/// <summary>
	/// SnapshotProcess에 대한 요약 설명입니다.
	/// </summary>
	public partial class SnapshotProcess
	{
		private ActiveConferencePanel m_oFrame		= null;
		private CSocketMgr			  m_oSocket		= null;
		private string				  m_sSnapshotPath	= "";
		private int					  m_nCodec = CODEC_MPEG4;
		private int					  m_nWidth = 640;
		private int					  m_nHeight = 480;	
		/// <summary>
		/// Shared receive buffer, passed by ref to DownloadSnapshot on every call and then to
		/// SnapshotDecoder together with the returned length.
		/// </summary>
		private byte[] oData = new byte[1038240];

		public const int CODEC_MPEG4 = 1;
		public const int CODEC_H263 = 2;
		public const int CODEC_H264 = 3;
		public const int FORMAT_JPEG = 10;

		public SnapshotProcess(ActiveConferencePanel oFrame, string sSnapshotPath, string sCodecString, int nWidth, int nHeight)
		{
			m_oFrame		  = oFrame;
			m_sSnapshotPath   = sSnapshotPath;
			m_nWidth		  = nWidth;
			m_nHeight		  = nHeight;

			// Matching is case-sensitive, so "MPEG4" or any other unlisted string, including null,
			// falls to the default CODEC_MPEG4.
			switch(sCodecString)
			{
				case "mpeg4" :
					m_nCodec = CODEC_MPEG4;
					break;
				case "h263" :
					m_nCodec = CODEC_H263;
					break;
				case "h264" :
					m_nCodec = CODEC_H264;
					break;
				case "jpeg" :
					m_nCodec = FORMAT_JPEG;
					break;
				default :
					m_nCodec = CODEC_MPEG4;
					break;
			}						
		}

		public void Execute()
		{
			while(true)
			{
				// While auto-refresh is off, the loop checks again once a second instead of
				// fetching.
				if(!m_oFrame.IsAutoRefresh())
				{
					Thread.Sleep(1000);
					continue;
				}

				GetSnapshot();
				// The pause after a fetch is CONFERENCE_SNAPSHOT_INTERVAL seconds, so a value of 5
				// gives one request about every five seconds plus download time.
				Thread.Sleep(weltedex.comm.Common.CONFERENCE_SNAPSHOT_INTERVAL * 1000);
			}
		}


		public void GetSnapshot()
		{
			try
			{				
				if(m_oSocket == null)
				{
					// The connection is built with FORMAT_JPEG whatever codec the constructor
					// chose, and it is reused until an exception clears it.
					m_oSocket = new CSocketMgr(m_oFrame.Host, m_oFrame.CtrlPort, 1036800, FORMAT_JPEG, m_oFrame.HttpAuth, m_oFrame.HttpId, m_oFrame.HttpPwd);
				}

				oData.Initialize();

				int nLen = m_oSocket.DownloadSnapshot(m_sSnapshotPath, ref oData);

				// A length of zero or below means no image came back; that case is only logged and
				// the decoder is not called.
				if(nLen > 0)
				{
					SnapshotDecoder(oData, nLen);
				}
				else
				{
					DebugView.Debug.println("File not found : " + nLen);
				}

			}
			catch(Exception exp)
			{		
				DebugView.Debug.println(exp.ToString());
				// Disposing and nulling the connection here makes the next call create a fresh
				// one, and clearing the snapshot screen keeps a stale image from staying on show.
				if(m_oSocket != null)
					m_oSocket.Dispose();
				m_oSocket = null;
				m_oFrame.GetSnapshotScr().Clear();
			}	
		}

		void TestOpen()
		{
			FileStream oFile = null;

			try
			{
				oFile = new FileStream("test.mpeg4", FileMode.Open);
				byte[] oData = new byte[1036800];
				int nLen     = oFile.Read(oData,0,oData.Length);

				SnapshotDecoder(oData, nLen);
			}
			catch(Exception exp)
			{
				DebugView.Debug.println(exp.ToString());
			}
			finally
			{
				if(oFile != null)
					oFile.Close();
			}
		}
	}
}
