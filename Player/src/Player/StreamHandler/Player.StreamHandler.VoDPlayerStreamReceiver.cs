/*
 * Plays a media file by reading it in 1500-byte chunks on the run loop and handing each chunk to
 * parseStream, while audio and video handlers started in the constructor consume the buffers. The
 * file is opened with shared read/write access and polled at its end, so data appended while
 * playing is still read, and each time it grows by at least 1 MiB the file index is brought up to
 * date. insertBuffer routes elements to the audio or video buffer, holds back video while more
 * than 100 elements are queued, and drops video until a key frame of the active codec has arrived.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

using Player.Channel;
using Player.Wave;
using Player.Video;

namespace Player.StreamHandler
{
    public class VoDPlayerStreamReceiver : StreamReceiver
    {
        private bool started; // 현재 채널에서 Intra frame을 받았으면 true, 아니면 false
        private VoDPlayerChannel vodPlayerChannel; // VoD Player Channel

        private FileStream pmaFile;

        private long lastFileLength; // 마지막 파일 크기

        /// <summary>
        /// Both handlers are created from the base class's buffers and started at once, and the
        /// receiver is marked active so the read loop in run reads data instead of sleeping.
        /// </summary>
        public VoDPlayerStreamReceiver(VoDPlayerChannel channel)
            : base(channel)
        {
            vodPlayerChannel = channel; 
                            //원래는 base.channel이 Channel 타입이다. PMA체널이 다운 캐스팅되어 vodPlayerChannel
                            //지역변수로 생성하되고 다운 캐스팅했다.

            // 오디오/비디오 핸들러 생성
            audioHandler = new Player.Wave.WaveManager(audioBuffer, this.channel);
            audioHandler.Start();

            videoHandler = new VoDPlayerVideoHandler(videoBuffer, this.channel);
            videoHandler.Start();

            setIsActive(true);
        }

        // VoD Player Thread Start
        public void run()
        {
            reset(false);
            reset(true);

            int bufferLength = 1500;
            String message;

            try
            {
                // FileShare.ReadWrite lets the file be opened while another process still has it
                // open for writing.
                pmaFile = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (Exception ex)
            {
                message = "파일 열기에 실패하여 프로그램을 종료합니다\r\n" + ex.ToString();
                MessageBox.Show(message);
                // On an open failure the player is disposed and the thread ends with pmaFile still
                // null.
                vodPlayerChannel.getVoDPlayer().Dispose();

                return;
            }

            // 스트림의 헤더 정보를 읽는다.
            byte[] buffer = new byte[bufferLength];
            // The header must parse before the codec setup below, which reads the stream
            // properties from the channel.
            bool bResult_readHeader = readHeader(pmaFile);

            if (bResult_readHeader == false)
            {
                MessageBox.Show("파일을 재생할 수 없습니다.");
                if (vodPlayerChannel != null)
                {
                    // 다른 스레드에서 전체 스레드의 dispose를 수행한다.
                    vodPlayerChannel.stopVoDStream();
                }

                Trace.WriteLine("VoDPlayerStreamReceiver::run() thread exit");

                pmaFile.Close();
                pmaFile = null;
                return;
            }

			if(channel == null)
                return;

			if(!channel.getEnabled())
				return;

            if(IndexRecovery)
                ((VoDPlayerChannel)channel).setFileIndexTable(null);

            #region <코덱 지정 소스>
            /*################################*/
            // 코덱 지정 소스 추가
            /*################################*/
            for (int i = 0; i < 2; i++)//파일 안의 streamtype을 체크하며 각 타입에 맞는 코덱을 exe에 셋팅을 해준다.
            {
                // Only the first two stream property entries are checked; a video entry sets the
                // video handler's codec, and audio needs no setup here.
                StreamProperties sProperty = vodPlayerChannel.getPMAProperties().StreamProperties[i];
                switch (sProperty.StreamType)
                {
                    case STREAM.TYPE_AUDIO:
                        break;
                    case STREAM.TYPE_VIDEO:
                        videoHandler.setCodec(sProperty.getCodec());
                        break;
                    default:
                        // unknown
                        break;
                }
            }
            /*################################*/
            #endregion

            lastFileLength = pmaFile.Length;	// 마지막 파일 크기
            // The loop runs until Enabled turns false, then falls through to close the file.
            while (Enabled)
            {
                if (videoBuffer != null)
                {
                    if (isActive)
                    {
                        // 파일 포인터가 파일 끝에 있으면 
                        if (pmaFile.Position == pmaFile.Length)
                        {
                            // At the end of the file the loop waits 10 ms and checks again, so it
                            // picks up data appended later.
                            Thread.Sleep(10); // 10ms 쉰다.
                        }
                        else
                        {
                            // Near the end of the file readByte can be smaller than 1500, so
                            // parseStream is given the count actually read.
                            int readByte = pmaFile.Read(buffer, 0, bufferLength);

                            // For example, with lastFileLength at 5,000,000 and a length of
                            // 6,100,000, the growth of 1,100,000 passes the 1,048,576 threshold
                            // and indexing resumes from lastCompleteFilePos in 1 MiB reads.
                            // lastFileLength moves only when updateFileInfo succeeds, so a failed
                            // update is tried again on the next chunk.
                            if (pmaFile.Length - lastFileLength >= 1048576L) // remaining size가 1M 이상일 때만	
                            {
                                // 파일을 처음부터 끝까지 인덱싱 한다(파일 오픈 용도이며 FINISH 스트림 로직보다 속도 더 느릴 수 있으니 유의할 것)
                                if (updateFileInfo(pmaFile, this.lastCompleteFilePos,//인덱싱하지 않고 있는 최초의 위치로 seek하라
                                                    1048576, //한번에 몇 바이트씩 읽을 것인가
                                                    this.vodPlayerChannel.getPMAProperties()))
                                {
                                    lastFileLength = pmaFile.Length;
                                    vodPlayerChannel.setPMAProperties();
                                }
                            }

                            //1. 이미 stream속성을 다룬 파일 혹은 2. 파싱 스트림을 다룬 경우 

                            parseStream(buffer, readByte);
                        }
                     }
                    else
                    {
                        // While inactive the loop neither reads nor moves the file position; it
                        // only sleeps.
                        Thread.Sleep(30);
                    }
                }
            }

            // 메모리 및 파일 스트림을 정리한다.
            Trace.WriteLine("VoDPlayerStreamReceiver::run() thread exit");

            pmaFile.Close();
            pmaFile = null;
            buffer = null;
        }

        /// <summary>
        /// Returns null before run opens the file, after an open failure, and after the file is
        /// closed.
        /// </summary>
        public FileStream getPMAFileStream()
        {
            return pmaFile;
        }

        private String mediaPath = "";
        
        /*################################*/
        // Virtual Function
        /*################################*/

        // 파일 버퍼에 데이타를 삽입한다.
        protected override void insertBuffer(StreamElement element, int type)
        {
            // Elements are dropped once the receiver is disabled, which also ends the waits below.
            if (element == null || !Enabled)
            {
                return;
            }

            try
            {
                if (type == STREAM.TYPE_AUDIO)
                {
                    //파형 출력을 위한 코드
                    if (audioBuffer == null)
                    {
                        return;
                    }

                    if (audioBuffer != null)
                    {
                        // Audio elements are not held back or filtered for key frames.
                        audioBuffer.Add(element);
                    }
                }
                else if (type == STREAM.TYPE_VIDEO)
                {
                    if (videoBuffer == null)
                    {
                        return;
                    }

                    //미디어 정보 얻기
                    if (videoHandler == null)
                    {
                        videoHandler = (VoDPlayerVideoHandler)getVideoHandler();
                    }

                    // random play일 때 queue에 데이타가 자동으로 쌓이므로 정지시킨다.
                    while (videoBuffer.Count > 100   //video는 비디오코덱연산이 느린지라 오디오재생을 위해서
                        && this.Enabled         //백그라운드에서 오디오 코덱연산이 작동하고 있는 비디오 버퍼의 queue를 
                        && !((VoDPlayerChannel)channel).isRunRandom()) // and it is not running random   //100으로 제한했다.
                    {
                        // Waits in 100 ms steps until no more than 100 video elements are queued,
                        // unless the channel is in random play.
                        Thread.Sleep(100);
                    }

                    // If Enabled turned false during the wait, the element is dropped rather than
                    // queued.
                    if (!this.Enabled) return;

                    //i - frame을 수신하면 true를 반환
                    if (!started)
                    {
                        byte[] b = element.getData();

                        // avc
                        if (videoHandler.getCodecID() == VideoHandler.VIDEO_CODEC_MPEG4)
                        {
                            // For VIDEO_CODEC_MPEG4, a KEYFRAME result starts playback, a result
                            // of 1 is queued without starting it, and any other frame is dropped.
                            int frameType = VideoDecoder.CheckFrame(element);

                            // i 프레임이면
                            if (frameType == VideoDecoder.KEYFRAME)
                            {
                                if (!started)
                                    started = true;
                            }
                            else if (frameType != 1)
                            {
                                return;
                            }
                        }
                        // hevc
                        else if (videoHandler.getCodecID() == VideoHandler.VIDEO_CODEC_H264)
                        {
                            // For VIDEO_CODEC_H264, the element must begin with the 00 00 00 01
                            // start code, and the low five bits of byte 4 give the NAL unit type.
                            // Types 5, 7 and 8 (IDR slice, SPS, PPS) start playback; for example
                            // 0x67 & 0x1f = 7 is accepted, while 0x41 & 0x1f = 1 is dropped. An
                            // element shorter than five bytes throws, and the catch below logs it
                            // and drops it.
                            if (    b[0] == 0 &&
                                    b[1] == 0 &&
                                    b[2] == 0 &&
                                    b[3] == 1)
                            {
                                if (    ((b[4] & 0x1f) == 5)  ||
                                        ((b[4] & 0x1f) == 7)  ||
                                        ((b[4] & 0x1f) == 8) )
                                {
                                    if (!started)
                                        started = true;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                    // Elements of any other codec ID skip both checks and are queued while started
                    // stays false.
                    if (videoBuffer != null)
                    {
                        videoBuffer.Add(element);
                    }
                } // type

            }
            catch (Exception ex)
            {
                // Any exception is written to the trace and that element is lost; the caller does
                // not see it.
                Trace.WriteLine("[insertBuffer] " + ex.ToString());
            }
        }

        #region Getter/Setter
        public String getMediaPath() {
            return this.mediaPath;
        }
        public void setMediaPath(String path) {
            this.mediaPath = path;
        }
        #endregion
       
    }
}
