/*
 * Reads a stored media file made of tagged fixed-size header objects, and parses a live byte
 * stream of length-prefixed packets. readHeader reads the head, file, stream and data objects in
 * order from the current file position. From the data object it either loads the stored index or
 * rebuilds one by scanning packets, then hands the properties and index table to the channel.
 * parseStream collects incoming bytes in one shared buffer, resyncs on bad headers, and passes
 * each complete packet to the subclass through insertBuffer. updateFileInfo extends the index
 * while the file grows, continuing the packet count kept in lastPacketNum.
 */
namespace Player.StreamHandler
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    using Player.Channel;
    using Player.Wave;
    using Player.Video;
   
    /// <summary>
    /// Subclasses supply insertBuffer, which receives each parsed packet together with its type
    /// word. Several methods cast the channel to VoDPlayerChannel, so those paths need that channel
    /// type.
    /// </summary>
    public abstract class StreamReceiver
    {
        /// <summary>
        /// Channel that receives the parsed properties and index table and is told when the
        /// receiver shuts down; may be null, which readHeader and readIndexObject check for.
        /// </summary>
        protected ChannelBase channel = null;
        protected bool isActive = false;

        /// <summary>
        /// Number of valid bytes at the start of buffer; parseStream appends at this offset and
        /// shifts consumed packets out so the next packet always starts at offset 0.
        /// </summary>
        private int endIndex = 0;

		/// <summary>
		/// Reassembly buffer for parseStream, bufferSize bytes long; Cleanup sets it to null.
		/// </summary>
		protected byte[] buffer = null;
		/// <summary>
		/// Scratch array of the same size, used by checkHeader to move the bytes after a found
		/// header to the front of buffer.
		/// </summary>
		protected byte[] temp = null;


		/// <summary>
		/// Element built for the most recent complete packet before it is passed to insertBuffer.
		/// </summary>
		protected StreamElement currentElement = null;

        protected WaveManager audioHandler = null;
        protected VideoHandler videoHandler = null;

        /// <summary>
        /// Per-type packet queues that bufferClear and Cleanup empty; created in the constructor
        /// and set to null by Cleanup.
        /// </summary>
        protected StreamBuffer audioBuffer = null;
        protected StreamBuffer videoBuffer = null;
        public String fileName ="";

        protected bool Enabled = true;

        /// <summary>
        /// Read only by initialize during construction, so changing it later does not resize buffer
        /// or temp, while parseStream keeps comparing against the new value.
        /// </summary>
        protected int bufferSize = 400000;

        /// <summary>
        /// Highest packet number reached by a recovery scan or by updateFileInfo; updateFileInfo
        /// continues numbering from here.
        /// </summary>
        protected int lastPacketNum = 0;
        /// <summary>
        /// File position just after the last video packet the scanners accepted, or after the last
        /// indexed packet in the audio scan.
        /// </summary>
        protected long lastCompleteFilePos = 0;

        /// <summary>
        /// File positions where each header object started, recorded as it is read; DATA_OFFSET
        /// lets the recovery scans rewind to the data object.
        /// </summary>
        protected long HEAD_OFFSET = 0;
        protected long FILE_OFFSET = 0;
        protected long STREAM_OFFSET = 0;
        protected long DATA_OFFSET = 0;
        protected long INDEX_OFFSET = 0;
        /// <summary>
        /// True while the file has no usable stored index and rebuilding one from packets failed.
        /// </summary>
        protected bool IndexRecovery = false;

        /// <summary>
        /// Allocates the packet queues and both byte buffers at once, so a receiver can parse as
        /// soon as it is constructed.
        /// </summary>
        public StreamReceiver(ChannelBase channel)
        {
            this.channel = channel;
            initialize();
        }

        ~StreamReceiver()
        {
        }

        /// <summary>
        /// Sizes buffer and temp from bufferSize, which is 400000 unless a subclass field
        /// initializer changes it first.
        /// </summary>
        private void initialize()
        {
            audioBuffer = new StreamBuffer();
            videoBuffer = new StreamBuffer();
            buffer = new byte[bufferSize];
            temp = new byte[bufferSize];
        }

        /// <summary>
        /// Reads the header objects in file order, so the file must be positioned at the head
        /// object when called. Any failed step returns false before the properties reach the
        /// channel; on success the file is left just past the data object header, at the first
        /// packet.
        /// </summary>
        public bool readHeader(FileStream pmaFile)
        {
            PMAProperties properties = new PMAProperties();
            properties.setFilePath(pmaFile.Name);

            // One scratch array shared by every object reader; 150 bytes covers the largest object
            // read here, the 104-byte file and stream objects.
            byte[] msg = new byte[150];
            if (!readHeaderObject(pmaFile, msg, properties))
            {
                return false;
            }
			//file profile ID is mandatory
            if (!readFileObject(pmaFile, msg, properties))
            {
                return false;
            }
			//stream profile ID is mandatory
            if (!readStreamObject(pmaFile, msg, properties))
            {
                return false;
            }
			//data profile ID is mandatory
            if (!readDataObject(pmaFile, msg, properties))
            {
                return false;
            }

            // The index table is already handed to the channel inside readDataObject; only the
            // filled properties are passed here.
            if (channel != null)
            {
                ((VoDPlayerChannel)channel).setPMAProperties(properties);
            }

            return true;
        }

        /// <summary>
        /// Reads the index object at the current position: a 16-byte ID, a 32-bit entry count at
        /// byte 40, then entries of three 32-bit values. Returns false if the ID does not match or
        /// the file ends before the next entry, and the table reaches the channel only when the
        /// loop completes.
        /// </summary>
        public bool readIndexObject(FileStream pmaFile, byte[] data, PMAProperties properties)
        {
            INDEX_OFFSET = pmaFile.Position;

            Array.Clear(data, 0, data.Length);
            // 16 ID bytes plus 20, 4 and 4 more; the entry count sits in the last four bytes, at
            // offset 40.
            int objectLen = 44;  // 16 + 20 + 4 + 4
            int len = pmaFile.Read(data, 0, objectLen);

            if (!checkFile(objectLen, "INDEX_PROFILE___", data, len))
            {
                return false;
            }

            // Read big-endian; a count with its top bit set comes out negative, and the loop then
            // runs zero times.
            int entryCount = getBits32(data, 40);
            System.Diagnostics.Trace.WriteLine("entry count >> " + entryCount.ToString());

            FileIndexTable fileIndexTable = new FileIndexTable();

            // Each entry is presentation time, packet offset and packet number, each four bytes
            // big-endian.
            objectLen = 12;  // 4 + 4 +4
            for (int i = 0; i < entryCount; i++)
            {
                // Enabled is cleared by reset(false) or Cleanup, which stops the read early and
                // still hands over the partial table.
                if (!Enabled)
                {
                    break;
                }

                // Checked before each read so a truncated index makes the whole read fail and
                // recovery take over in readDataObject.
                if (pmaFile.Position + objectLen > pmaFile.Length)
                {
                    return false;
                }

                Array.Clear(data, 0, data.Length);
                len = pmaFile.Read(data, 0, objectLen);

                FileIndexProperty fileIndexProperty = new FileIndexProperty();
                fileIndexProperty.PresentationTime = getBits32(data, 0);
                fileIndexProperty.PacketOffset = getBits32(data, 4);
                fileIndexProperty.PacketNumber = getBits32(data, 8);

                fileIndexTable.FileIndexProperties.Add(fileIndexProperty);
            }

            if (channel != null)
            {
                ((VoDPlayerChannel)channel).setFileIndexTable(fileIndexTable);
            }

            return true;
        }

        /// <summary>
        /// Reads the 50-byte data object, then finds the index that follows the packet data. When
        /// the index is missing or unreadable it rebuilds one by scanning packets. In every case
        /// the file is returned to just past the data object header, and the method returns false
        /// only when the data object ID is wrong.
        /// </summary>
        public bool readDataObject(FileStream pmaFile, byte[] data, PMAProperties properties)
        {
            DATA_OFFSET = pmaFile.Position;

            Array.Clear(data, 0, data.Length);
            // The 32-bit size at offset 20 covers this header and all packets, so the index object
            // begins size bytes after DATA_OFFSET.
            int objectLen = 50;  // 16 + 20 + 8 + 2 + 4 
            int len = pmaFile.Read(data, 0, objectLen);

            if (!checkFile(objectLen, "DATA_PROFILE____", data, len))
            {
                return false;
            }

            long size = getBits32(data, 20);
            System.Diagnostics.Trace.WriteLine("data object size >> " + size.ToString());

            long preLen = pmaFile.Position;
            // Bytes left after the end of the packet data. Example: a 10000-byte file with the
            // data header ending at 600 and size 6000 gives 10000 − 600 − 5950 = 3450 bytes for
            // the index; zero or less means no index was written.
            long dataLen = pmaFile.Length - pmaFile.Position - (size - objectLen);
            if (dataLen <= 0)
            {
                //index info does not exist
                IndexRecovery = true;
                ((VoDPlayerChannel)channel).getVoDPlayer().Cursor = Cursors.WaitCursor;
                if (!recoverPmaIndex(pmaFile, properties))
                {
                    IndexRecovery = true;
                }
                else
                {
                    IndexRecovery = false;
                }
                ((VoDPlayerChannel)channel).getVoDPlayer().Cursor = Cursors.Default;
                // The recovery scan ends at position 0, so the position is put back to the first
                // packet for playback.
                pmaFile.Position = preLen;
            }
            else
            {
                // Index object
                System.Diagnostics.Trace.WriteLine("1 >> " + pmaFile.Position.ToString());
                // Skips the packet data: the header's 50 bytes are already read, so size − 50
                // bytes remain to the index.
                pmaFile.Seek(size - objectLen, SeekOrigin.Current);
                System.Diagnostics.Trace.WriteLine("2 >> " + pmaFile.Position.ToString());
                // A failed index read, such as a wrong ID or a truncated entry list, falls through
                // to the packet scan below.
                if (!readIndexObject(pmaFile, data, properties))
                {
                    IndexRecovery = true;
                }

                if (IndexRecovery)
                {
                    ((VoDPlayerChannel)channel).getVoDPlayer().Cursor = Cursors.WaitCursor;
                    if (recoverPmaIndex(pmaFile, properties))
                    {
                        IndexRecovery = false;
                    }
                    else
                    {
                        IndexRecovery = true;
                    }
                    ((VoDPlayerChannel)channel).getVoDPlayer().Cursor = Cursors.Default;
                }

                // Go back
                pmaFile.Position = preLen;
                System.Diagnostics.Trace.WriteLine("3 >> " + pmaFile.Position.ToString());
            }

            return true;
        }

        /// <summary>
        /// Only validates the 30-byte head object's 16-byte ID; no fields are taken from it.
        /// </summary>
        public bool readHeaderObject(FileStream pmaFile, byte[] data, PMAProperties properties)
        {
            HEAD_OFFSET = pmaFile.Position;

            int objectLen = 30;
            int len = pmaFile.Read(data, 0, objectLen);

            if (!checkFile(objectLen, "HEAD_PROFILE____", data, len))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the 104-byte file object: a 64-bit creation date at byte 48 and a 32-bit duration
        /// at byte 68, both big-endian.
        /// </summary>
        public bool readFileObject(FileStream pmaFile, byte[] data, PMAProperties properties)
        {
            FILE_OFFSET = pmaFile.Position;

            Array.Clear(data, 0, data.Length);
            int objectLen = 104; // 16 + 20 + 64 + 4
            int len = pmaFile.Read(data, 0, objectLen);

            if (!checkFile(objectLen, "FILE_PROFILE____", data, len))
            {
                return false;
            }

            properties.CreationDate = getBits64(data, 48);
            properties.Duration = getBits32(data, 68);
            // Duration may be 0 here; the recovery scans later replace it with the last packet's
            // time.
            properties.setTime(properties.CreationDate, properties.Duration);

            return true;
        }

        /// <summary>
        /// Reads consecutive 104-byte stream objects until one lacks the stream ID, then rewinds
        /// that read so the data object can be read next. Succeeds only when exactly two stream
        /// objects were found.
        /// </summary>
        public bool readStreamObject(FileStream pmaFile, byte[] data, PMAProperties properties)
        {
            STREAM_OFFSET = pmaFile.Position;

            int objectLen = 104; // 16 + 20 + 64 + 4

            int count = 0;
            while (true)
            {
                Array.Clear(data, 0, data.Length);
                // A short read near the end of the file also ends the loop through checkFile's
                // length test.
                int len = pmaFile.Read(data, 0, objectLen);
                if (!checkFile(objectLen, "STREAM_PROFILE__", data, len))
                {
                    if (count == 0)
                    {
                        return false;
                    }

                    // Refuses to rewind when the failed read would place the start at or before
                    // byte 0; otherwise the seek undoes exactly the bytes just read.
                    long position = pmaFile.Position - objectLen;
                    if (position <= 0)
                    {
                        return false;
                    }
                    //Not "Stream Profile" - Go back
                    pmaFile.Seek(len * -1, SeekOrigin.Current);

                    break;
                }

                count++;
                int aacType = STREAM.TYPE_AUDIO; //0x61
                int mpgType = STREAM.TYPE_VIDEO;//0x76
                // One type byte at offset 73; only the video and audio constants add a
                // StreamProperties entry, while other types still count toward the two.
                int streamType = getStreamType(data, 73);

                if (streamType.Equals(mpgType))
                {
                    StreamProperties streamProperties = new StreamProperties(streamType);
                    streamProperties.Bandwidth = getBits16(data, 78);
                    streamProperties.CodecLenth = getBits16(data, 80);
                    streamProperties.Fps = getBits16(data, 98);
                    streamProperties.ImageWidth = getBits16(data, 100);
                    streamProperties.ImageHeigth = getBits16(data, 102);

                    // The codec name runs from byte 82 to the object end, so a length above 104 −
                    // 82 = 22 would read past the object and fails the header.
                    if (streamProperties.CodecLenth > objectLen - 82)
                    {
                        return false;
                    }

                    char[] codecData = new char[streamProperties.CodecLenth];
                    getChars(data, 82, streamProperties.CodecLenth, ref codecData);
                    streamProperties.setCodec(streamProperties.CodecLenth, codecData);

                    // A video stream with zero bandwidth marks the whole file as audio-only, which
                    // later makes recovery use recoverAudioPmaIndex.
                    if (streamProperties.Bandwidth == 0)
                    {
                        properties.isAudioFile = true;
                    }

                    properties.StreamProperties.Add(streamProperties);

                    codecData = null;
                }
                else if (streamType.Equals(aacType))
                {
                    StreamProperties streamProperties = new StreamProperties(streamType);
                    streamProperties.Bandwidth = getBits16(data, 78);
                    streamProperties.CodecLenth = getBits16(data, 80);

                    if (streamProperties.CodecLenth > objectLen - 82)
                    {
                        return false;
                    }

                    char[] codecData = new char[streamProperties.CodecLenth];
                    getChars(data, 82, streamProperties.CodecLenth, ref codecData);
                    streamProperties.setCodec(streamProperties.CodecLenth, codecData);

                    properties.StreamProperties.Add(streamProperties);

                    codecData = null;
                }
            }

            // Exactly two stream objects are expected; one or three fails the header even if each
            // was valid.
            if (count != 2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the index by walking every packet from the data object to the end of file. For
        /// video files it keeps key frames spaced more than 1000 time units apart. Leaves the file
        /// at position 0 and returns false when no entry was found.
        /// </summary>
        private bool recoverPmaIndex(FileStream pmaFile, PMAProperties properties)
        {
            if (properties.isAudioFile)
            {
                return recoverAudioPmaIndex(pmaFile, properties);
            }

            // move to data object
            pmaFile.Seek(DATA_OFFSET, SeekOrigin.Begin);

            // Re-reads the data object header so the scan starts at the first packet.
            byte[] data = new byte[50];
            int objectLen = 50;
            int len = pmaFile.Read(data, 0, objectLen);

            if (!checkFile(objectLen, "DATA_PROFILE____", data, len))
            {
                return false;
            }

            // read packet object
            FileIndexTable fileIndexTable = new FileIndexTable();
            // Each packet starts with a 17-byte header: type at byte 0, time at byte 4 and total
            // length, header included, at byte 8, all big-endian.
            int packetType, packetLen;
            int presentationTime = 0;
            int oldPresentationTime = 0; 
            int type = STREAM.TYPE_VIDEO;
            int packetNum = 0;
            string codec = "";

            // Checks the first two stream entries for the video codec name that decides how key
            // frames are detected; with no video stream the scan gives up.
            if (properties.StreamProperties[0].StreamType == STREAM.TYPE_VIDEO)
                codec = properties.StreamProperties[0].getCodec();
            else if (properties.StreamProperties[1].StreamType == STREAM.TYPE_VIDEO)
                codec = properties.StreamProperties[1].getCodec();
            else
            {
                pmaFile.Seek(0, SeekOrigin.Begin);
                return false;
            }

            int lastPos = 0;
            byte[] mpgData = new byte[50];

            while(true)
            {
                // Fewer than 17 bytes means the end of the file, or a packet cut off by it, and
                // ends the scan normally.
                len = pmaFile.Read(data, 0, 17);

                if (len != 17)
                {
                    break;
                }

                packetNum++;

                packetType = getBits32(data, 0);
                presentationTime = getBits32(data, 4);
                packetLen = getBits32(data, 8);
                
                // A length under the header size would not advance the scan, so it is treated as
                // the end of usable data.
                if (packetLen < 17)
                {
                    break;
                }

                // Keeps at most the first 50 payload bytes for frame detection and seeks over the
                // rest. Example: packetLen 1017 reads 50 bytes and skips 950.
                int clearLen = packetLen-17>objectLen ? objectLen : packetLen-17;
                pmaFile.Read(mpgData, 0, clearLen);
                if (clearLen < packetLen - 17)
                {
                    pmaFile.Seek(packetLen - 17 - clearLen, SeekOrigin.Current);
                }

                // Offsets are relative to the first packet: packets of 117 and 217 bytes get
                // offsets 0 and 117, and the next one 334.
                int packetOffset = lastPos;
                lastPos += packetLen;

                if (packetType.Equals(type)) 
                {
					// MPEG4 key frames are recognised from the first 50 payload bytes by
					// VideoDecoder.CheckFrame.
					if(codec.CompareTo("MPEG4") == 0)
					{
						if (VideoDecoder.CheckFrame(mpgData, objectLen) == VideoDecoder.KEYFRAME)
						{
							// The first key frame is always indexed, then only ones more than 1000
							// units after the last kept entry. Example: key frames at 500, 1200,
							// 1600 and 2600 keep 500 and 1600.
							if (oldPresentationTime != 0 && presentationTime - oldPresentationTime <= 1000)
							{
								continue;
							}

                            FileIndexProperty fileIndexProperty = new FileIndexProperty();
                            fileIndexProperty.PacketNumber = packetNum;
                            fileIndexProperty.PacketOffset = packetOffset;
                            fileIndexProperty.PresentationTime = presentationTime;
                            fileIndexTable.FileIndexProperties.Add(fileIndexProperty);
							
							oldPresentationTime = presentationTime;
						}
					}
					else if(codec.CompareTo("H264") == 0)
					{
						// Requires a 00 00 00 01 start code at packet bytes 12..15. NAL unit
						// types 5, 7 and 8 (IDR slice, SPS, PPS) mark a seek point.
						if( data[12]==0 && data[13]==0 && data[14]== 0 && data[15]== 1)  
						{
							if( (data[16]&0x1F) == 5 || (data[16]&0x1F) == 7 || (data[16]&0x1F) == 8 )
							{
								if (oldPresentationTime != 0 && presentationTime - oldPresentationTime <= 1000)
								{
									continue;
								}

                                FileIndexProperty fileIndexProperty = new FileIndexProperty();
                                fileIndexProperty.PacketNumber = packetNum;
                                fileIndexProperty.PacketOffset = packetOffset;
                                fileIndexProperty.PresentationTime = presentationTime;
                                fileIndexTable.FileIndexProperties.Add(fileIndexProperty);

								oldPresentationTime = presentationTime;
							}
						}
					}

                    // The continue in the spacing test skips this line, so only accepted video
                    // packets advance lastCompleteFilePos.
                    lastCompleteFilePos = pmaFile.Position;
                }
            }

            // Records how many packets were scanned, audio and video together, so updateFileInfo
            // can number new packets after them.
            lastPacketNum = packetNum;
            pmaFile.Seek(0, SeekOrigin.Begin);

            // A file object without a duration takes the time of the last packet scanned.
            if (properties.Duration == 0)
            {
                properties.Duration = presentationTime;
                properties.setTime(properties.CreationDate, presentationTime);
            }

            // Only a non-empty table replaces the channel's index; an empty one reports failure.
            if (fileIndexTable.FileIndexProperties.Count > 0)
            {
                ((VoDPlayerChannel)channel).setFileIndexTable(fileIndexTable);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Audio-only version of the scan: every audio packet can be an entry, spaced the same way
        /// by presentation time. Packets of other types are only traced and never indexed.
        /// </summary>
        private bool recoverAudioPmaIndex(FileStream pmaFile, PMAProperties properties)
        {
            // move to data object
            pmaFile.Seek(DATA_OFFSET, SeekOrigin.Begin);

            byte[] data = new byte[50];
            int objectLen = 50;
            int len = pmaFile.Read(data, 0, objectLen);

            if (!checkFile(objectLen, "DATA_PROFILE____", data, len))
            {
                return false;
            }

            // read packet object
            FileIndexTable fileIndexTable = new FileIndexTable();
            int packetType, packetLen;
            int presentationTime = 0;
            int oldPresentationTime = 0;
            int type = STREAM.TYPE_AUDIO;
            int packetNum = 0;
            int lastPos = 0;

            while (true)
            {
                // Same 17-byte packet header layout as the video scan.
                len = pmaFile.Read(data, 0, 17);

                if (len != 17)
                {
                    break;
                }

                packetNum++;

                packetType = getBits32(data, 0);
                presentationTime = getBits32(data, 4);
                packetLen = getBits32(data, 8);

                if (packetLen < 17)
                {
                    break;
                }

                int clearLen = packetLen - 17 > objectLen ? objectLen : packetLen - 17;
                // The payload reuses data, so the header bytes are overwritten after the type,
                // time and length have been taken.
                pmaFile.Read(data, 0, clearLen);
                if (clearLen < packetLen - 17)
                {
                    pmaFile.Seek(packetLen - 17 - clearLen, SeekOrigin.Current);
                }

                // Index rule: the first audio packet is kept, then each one more than 1000 units
                // after the last kept entry. Example: packets at 0, 400 and 1100 keep 0 and 1100,
                // since 0 means no entry yet.
                if (!packetType.Equals(type))
                {
                    System.Diagnostics.Trace.WriteLine("Error - this is not audio only pma file !!!");
                }
                else if (oldPresentationTime == 0 || presentationTime - oldPresentationTime > 1000)
                {
                    FileIndexProperty fileIndexProperty = new FileIndexProperty();
                    fileIndexProperty.PacketNumber = packetNum;
                    fileIndexProperty.PacketOffset = lastPos;
                    fileIndexProperty.PresentationTime = presentationTime;
                    fileIndexTable.FileIndexProperties.Add(fileIndexProperty);

                    oldPresentationTime = presentationTime;

                    lastCompleteFilePos = pmaFile.Position;
                }

                // Incremented for every packet, indexed or not, so PacketOffset stays relative to
                // the first packet.
                lastPos += packetLen;
            }

            lastPacketNum = packetNum;
            pmaFile.Seek(0, SeekOrigin.Begin);

            if (properties.Duration == 0)
            {
                properties.Duration = presentationTime;
                properties.setTime(properties.CreationDate, presentationTime);
            }

            if (fileIndexTable.FileIndexProperties.Count > 0)
            {
                ((VoDPlayerChannel)channel).setFileIndexTable(fileIndexTable);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends key-frame entries to the channel's existing table for packets between offset and
        /// offset + maxLen, for a file that is still growing. Stops at a packet that is not yet
        /// fully written, restores the caller's file position and never returns false once a video
        /// stream exists.
        /// </summary>
        protected bool updateFileInfo(FileStream pmaFile, long offset, int maxLen, PMAProperties properties)
        {
            long oldPosition = pmaFile.Position;
            pmaFile.Seek(offset, SeekOrigin.Begin);

            byte[] data = new byte[20];

            // read packet object
            FileIndexTable fileIndexTable = ((VoDPlayerChannel)channel).getFileIndexTable();
            int packetType;
            int packetLen = 0;
            int presentationTime = 0;
            int oldPresentationTime = 0;
            int type = STREAM.TYPE_VIDEO;
            // Packet numbers continue from the last scan so new entries follow the existing ones.
            int packetNum = lastPacketNum;
            string codec = "";

            if (properties.StreamProperties[0].StreamType == STREAM.TYPE_VIDEO)
                codec = properties.StreamProperties[0].getCodec();
            else if (properties.StreamProperties[1].StreamType == STREAM.TYPE_VIDEO)
                codec = properties.StreamProperties[1].getCodec();
            else
            {
                pmaFile.Seek(oldPosition, SeekOrigin.Begin);
                return false;
            }

            int len;
            int presenTime = 0;
            // Subtracted from each packet's absolute position to form PacketOffset; the value is
            // fixed here rather than taken from DATA_OFFSET.
            int offLen = 392;
            byte[] mpgData = new byte[50];

            // The bound is checked against the packet start, so the last packet begun inside the
            // range is read in full even if it ends past offset + maxLen.
            for (long pos = offset; pos < offset + maxLen; pos += packetLen)
            {
                len = pmaFile.Read(data, 0, 17);

                if (len != 17)
                {
                    break;
                }

                // A packet whose declared length runs past the current end of file is left for a
                // later call, and packetNum is not advanced for it.
                int nextLen = getBits32(data, 8);
                if (pmaFile.Position + nextLen - 17 > pmaFile.Length)
                {
                    break;
                }

                packetNum++;

                packetType = getBits32(data, 0);
                presentationTime = getBits32(data, 4);
                packetLen = getBits32(data, 8);

                if (packetLen < 17)
                {
                    break;
                }

                int clearLen = packetLen - 17 > 50 ? 50 : packetLen - 17;
                pmaFile.Read(mpgData, 0, clearLen);
                if (clearLen < packetLen - 17)
                {
                    pmaFile.Seek(packetLen - 17 - clearLen, SeekOrigin.Current);
                }

                if (packetType.Equals(type))
                {
                    presenTime = presentationTime;

                    if (codec.CompareTo("MPEG4") == 0)
                    {
                        if (VideoDecoder.CheckFrame(mpgData, 50) == VideoDecoder.KEYFRAME)
                        {
                            if (oldPresentationTime != 0 && presentationTime - oldPresentationTime <= 1000)
                            {
                                continue;
                            }
                             
                            FileIndexProperty fileIndexProperty = new FileIndexProperty();
                            fileIndexProperty.PacketNumber = packetNum;
                            // Truncated to int, so positions beyond the int range would wrap here.
                            fileIndexProperty.PacketOffset = (int)pos - offLen;
                            fileIndexProperty.PresentationTime = presentationTime;
                            fileIndexTable.FileIndexProperties.Add(fileIndexProperty);

                            oldPresentationTime = presentationTime;
                        }
                    }
                    else if (codec.CompareTo("H264") == 0)
                    {
                        if (data[12] == 0 && data[13] == 0 && data[14] == 0 && data[15] == 1) 
                        {
                            if( (data[16]&0x1F) == 5 || (data[16]&0x1F) == 7 || (data[16]&0x1F) == 8 )
                            {
                                if (oldPresentationTime != 0 && presentationTime - oldPresentationTime <= 1000)
                                {
                                    continue;
                                }

                                FileIndexProperty fileIndexProperty = new FileIndexProperty();
                                fileIndexProperty.PacketNumber = packetNum;
                                fileIndexProperty.PacketOffset = (int)pos - offLen;
                                fileIndexProperty.PresentationTime = presentationTime;
                                fileIndexTable.FileIndexProperties.Add(fileIndexProperty);

                                oldPresentationTime = presentationTime;
                            }
                        }
                    }

                    lastCompleteFilePos = pmaFile.Position;
                }
            }

            // Kept as a running maximum, so a call over an earlier range never lowers the packet
            // count.
            if (lastPacketNum < packetNum)
                lastPacketNum = packetNum;

            pmaFile.Seek(oldPosition, SeekOrigin.Begin);

            // Duration grows only when a later video time is seen; presenTime tracks the last
            // video packet, not the last packet overall.
            if (properties.Duration < presenTime)
            {
                properties.Duration = presenTime;
                properties.setTime(properties.CreationDate, presentationTime);
            }

            return true;
        }

		/**
		* 
		* @param objectLen : Total length of this object
		* @param id        : ID  
		* @param data      : buffer has parse data
		* @param len       : buffer length
		* @return
		*/
        public bool checkFile(int objectLen, string id, byte[] data, int len)
        {
            // Returns true only when at least objectLen bytes were read and the first 16 bytes,
            // taken one byte per char, match the first 16 chars of id.
            int count = 16;
            char[] cl = new char[count];

            if (len < objectLen) 
            {
                System.Diagnostics.Trace.WriteLine("[" + id + "] Length Error");
                return false;
            }

            getChars(data, 0, count, ref cl);

            for (int i = 0; i < count; i++) 
            {
                if(!id.ToCharArray()[i].Equals(cl[i])) 
                {
                    return false;
                }
            }
            
            return true;
        }

		/**
		* @param source
		* @param startIndex
		* @param count
		* @param val
		*/
        public void getChars(byte[] source, int startIndex, int count, ref char[] val) 
        {
			// Maps each byte straight to the char with the same code, so val must hold at least
			// count chars.
			for(int i=startIndex; i<startIndex+count; i++) 
            {
				val[i-startIndex]=(char)(source[i]);
			}
		}

        /// <summary>
        /// Returns the single byte at startIndex as a value from 0 to 255.
        /// </summary>
        public int getStreamType(byte[] source, int startIndex) 
        {
            int val = 0;
            val |= (source[startIndex] & 0xFF);

            return val;
        }
		
		//Extract 64bit value
        public long getBits64(byte[] source, int startIndex) 
        {
            // Builds the value big-endian: each step shifts left by 8 and adds the next byte.
            // Example: bytes 00 … 01 02 give 0x0102.
            long val = 0x0000000000000000;
            int count = 8;
            int shift = 8;

            for (int i = startIndex; i < startIndex + count; i++) 
            {
                val <<= shift;
                val |= (source[i] & 0xFF);
            }
            return val;
        }
		//Extract 16bit value
        public int getBits16(byte[] source, int startIndex) 
        {
            // Big-endian 16-bit read, always 0 to 65535 since only two bytes are shifted in.
            int val = 0;
            int count = 2;
            int shift = 8;

            for (int i = startIndex; i < startIndex + count; i++) 
            {
                val <<= shift;
                val |= (source[i] & 0xFF);
            }

            return val;
        }

        /// <summary>
        /// Big-endian 32-bit read; a first byte of 0x80 or more gives a negative int.
        /// </summary>
        public int getBits32(byte[] source, int startIndex) 
        {
            int val = 0;
            int count = 4;
            int shift = 8;

            for (int i = startIndex; i < startIndex + count; i++) 
            {
                val <<= shift;
                val |= (source[i] & 0xFF);
            }
            return val;
        }

        /// <summary>
        /// The same big-endian 32-bit read as getBits32, written with explicit shifts.
        /// </summary>
        public int getIntValue(byte[] source, int startIndex) 
        {
            int val = 0;

            val |= (source[startIndex + 3] & 0xFF);
            val |= (source[startIndex + 2] & 0xFF) << 8;
            val |= (source[startIndex + 1] & 0xFF) << 16;
            val |= (source[startIndex] & 0xFF) << 24;

            return val;
        }

        /// <summary>
        /// Resyncs the buffer on the next 00 00 61 or 00 00 76 byte pattern, where a type word
        /// could end. Returns false when none is found within endIndex, leaving the buffer
        /// unchanged.
        /// </summary>
        public bool checkHeader()
        {
            bool bFound = false;

            int i=0;
            for(; i < endIndex-1; i++)
            {
                // The pattern's third byte is at i + 2, so a match may use the byte just after
                // endIndex.
                if ( (buffer[i]==0 && buffer[i+1]==0 && buffer[i+2]==0x61) ||
                     (buffer[i]==0 && buffer[i+1]==0 && buffer[i+2]==0x76)  )
                {
                    bFound = true;
                    break;
                }
            }

            // A match at i > 0 keeps one byte before the pattern, so the four-byte type word
            // starts at offset 0 and endIndex drops by the bytes removed. A match at offset 0
            // leaves the buffer as it is.
            if (bFound && i>0)
            {
                i--;
                endIndex -= i;
                try
                {
                    Array.Copy(buffer, i, temp, 0, endIndex);
                    Array.Copy(temp, 0, buffer, 0, endIndex);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return bFound;
        }

		/// <summary>
		/// Parse Stream by fixed header
		/// </summary>
        public void parseStream(byte[] data, int size) 
        {
            // Appends size bytes from data to the buffer, then takes out every complete packet.
            // Each packet is a 12-byte big-endian header of type, time and total length, followed
            // by its payload.
            if (size == 0)
            {
                return;
            }
            
            try
            {
                // Leaves room for about one more 1500-byte chunk; when that no longer fits, the
                // buffer is resynced and, with no header found, emptied.
                int rcvBufLen = endIndex + 1500;
                if (rcvBufLen >= this.bufferSize)
                {
                    System.Diagnostics.Trace.WriteLine("[ !!! *** FAULT :: Buffer Size Over 1 *** !!! ]");

                    if (!checkHeader())
                    {
                        System.Diagnostics.Trace.WriteLine("[ !!! *** FAULT :: Buffer Size Over 2 *** !!! ]");
                        endIndex = 0;
                        return;
                    }
                }

                // A chunk that would overflow the buffer empties it, dropping both the stored
                // bytes and the new chunk.
                if (endIndex + size < bufferSize)
                {
                    Array.Copy(data, 0, buffer, endIndex, size);
                    endIndex += size;
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("[ !!! *** FAULT :: Buffer Size Over 3 *** !!! ]");

                    endIndex = 0;
                }
            }
            catch (Exception)
            {
                return;
            }

            while(true)
            {
                try
                {
			        // A header needs 12 bytes; fewer wait for the next call.
			        if(endIndex >= 12) 
                    {
				        //Check Buffer
				        int type = this.getIntValue(buffer,0);
				        // Big-endian fields: bytes 4–7 are the time and bytes 8–11 the total
				        // length including the header.
				        int ts_int = this.getIntValue(buffer,4);
				        int msglen = this.getIntValue(buffer,8);
						//Valid Check - It's strict
                        switch (type)
                        {
                            // Only audio and video type words are accepted; anything else triggers
                            // a resync and a re-read of all three fields.
                            case (STREAM.TYPE_AUDIO):
                                break;
                            case (STREAM.TYPE_VIDEO):
                                break;
							default:
								System.Diagnostics.Trace.WriteLine("error - INVALID packet type !!!");
								
								if (!checkHeader())
								{
									System.Diagnostics.Trace.WriteLine("error - INVALID packet header !!!");
									endIndex = 0;
									return;
								}
								type = this.getIntValue(buffer,0);
								ts_int = this.getIntValue(buffer,4);
								msglen = this.getIntValue(buffer,8);
								break;
                        }

						//problem - sometimes 2GB length occur & infinity loop reading
						//ts_int may be a minus time value!!!
						if (msglen < 0 || msglen > 128000)
						{
							// Lengths outside 0–128000 are treated as corruption and resynced; the
							// values re-read after resync are not checked again.
							System.Diagnostics.Trace.WriteLine("error - INVALID packet length !!!");
							
							if (!checkHeader())
							{
								System.Diagnostics.Trace.WriteLine("error - INVALID packet header !!!");
								endIndex = 0;
                                break;
							}
							type = this.getIntValue(buffer,0);
							ts_int = this.getIntValue(buffer,4);
							msglen = this.getIntValue(buffer,8);
						}
						// Negative times also trigger a resync, since the 32-bit time is read as
						// signed.
						if (ts_int < 0)
						{
							System.Diagnostics.Trace.WriteLine("error - INVALID packet timestamp !!!");
							
							if (!checkHeader())
							{
								System.Diagnostics.Trace.WriteLine("error - INVALID packet header !!!");
								endIndex = 0;
                                break;
							}
							type = this.getIntValue(buffer,0);
							ts_int = this.getIntValue(buffer,4);
							msglen = this.getIntValue(buffer,8);
						}

						// A packet must carry at least 2 payload bytes; smaller ones end this call
						// with the bytes left in place.
						int dataLen = msglen - 12 ;
						if( dataLen <=  1 || dataLen > this.bufferSize) {
							System.Diagnostics.Trace.WriteLine("error - INVALID packet length-2 !!!");
							break;
						}
						
						if(endIndex > 12) {	//Buffer Check
                            // Waits until the whole packet is buffered. Example: endIndex 1000 and
                            // msglen 412 give a 400-byte element, endIndex 588, and the remaining
                            // bytes shifted to offset 0.
                            if (msglen <= endIndex)
                            {
                                // insertBuffer runs before the Array.Copy shift, while the payload
                                // still sits at offset 12 of buffer.
                                currentElement = new StreamElement();
                                currentElement.setTimeStamp(ts_int);
                                currentElement.setLength(msglen - 12);
                                currentElement.setData(buffer, 12, msglen - 12);

                                // Remove Complete Packet
                                endIndex -= msglen;
                                if (currentElement.getTimeStamp() >= 0)
                                {
                                    insertBuffer(currentElement, type);
                                }
                                
                                // Complete Buffer Fill Logic 
                                Array.Copy(buffer, msglen, buffer, 0, endIndex);
                            }
                            else
                            {
                                break;
                            }
				        } else {
                            break;
				        }
    			    } else {
                        break;
				    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                    break;
                }
            }
		}

        public VideoHandler getVideoHandler()
        {
            return videoHandler;
        }

        public bool getIsActive()
        {
            return isActive;
        }

        public void setIsActive(bool flag)
        {
            isActive = flag;
        }

        public void setIsVideoActive(bool flag)
        {
            if (videoHandler != null)
            {
                videoHandler.setIsActive(flag);
            }
        }

        public void setIsAudioActive(bool flag)
        {
            if (audioHandler != null)
            {
                audioHandler.setIsActive(flag);
            }
        }

        /// <summary>
        /// Sets every active flag and Enabled to the same value, then empties the parse position
        /// and both queues.
        /// </summary>
        public void reset(bool flag)
        {
            Enabled = flag;

            setIsActive(flag);
            setIsVideoActive(flag);
            setIsAudioActive(flag);

            bufferClear();
        }

        /// <summary>
        /// Resets endIndex without zeroing buffer bytes; new data simply overwrites them.
        /// </summary>
        public void bufferClear()
        {
            endIndex = 0;

            if (audioBuffer != null)
            {
                audioBuffer.Clear();
            }

            if (videoBuffer != null)
            {
                videoBuffer.Clear();
            }
        }

        /// <summary>
        /// Resets the parse position and also zeroes the whole buffer.
        /// </summary>
        public void clearParseBuffer() 
        {
            endIndex = 0;
            Array.Clear(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Stops parsing, shuts down both handlers, empties and drops all buffers, then tells an
        /// enabled channel it is down. The channel is told in the catch block too, so it hears of
        /// the shutdown even when a handler throws.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("## stream receiver cleanup ##");

                Enabled = false;

                setIsActive(false);
                setIsAudioActive(false);

                if (audioHandler != null)
                {
                    audioHandler.Cleanup();
                }
                if (videoHandler != null)
                {
                    videoHandler.Cleanup();
                }
                if (audioBuffer != null)
                {
                    audioBuffer.Clear();
                }
                if (videoBuffer != null)
                {
                    videoBuffer.Clear();
                }

                // Once these are null, parseStream and bufferClear can no longer use the buffers,
                // so the receiver is not meant to be used again.
                audioBuffer = null;
                videoBuffer = null;
                audioHandler = null;
                videoHandler = null;
                temp = null;
                buffer = null;

                if (channel != null)
                {
                    if (channel.getEnabled())
                    {
                        channel.channelStatus(false);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[Stream Cleanup]" + ex.ToString());
                
                if (channel != null)
                {
                    if (channel.getEnabled())
                    {
                        channel.channelStatus(false);
                    }
                }
            }
        }

        public WaveManager getAudioHandler()
        {
            return audioHandler;
        }

        public StreamBuffer getAudioBuffer()
        {
            return audioBuffer;
        }

        /// <summary>
        /// Receives each complete packet's element and its type word, audio or video, and decides
        /// which queue or handler gets it.
        /// </summary>
        protected abstract void insertBuffer(StreamElement element, int type);
    }
}
