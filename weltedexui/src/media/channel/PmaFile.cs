/*
 * Parses the section headers of a PMA media file through a FileStream opened read/write in the
 * constructor and kept for the object's lifetime. readHeader reads the header, file, stream and
 * data sections in that order, each starting where the previous one ended, and each reader checks
 * a 16-character id with checkFile. readDataObject jumps past the data payload to parse the index
 * table, then restores the position, marking IndexRecovery instead of failing when the index is
 * absent or unreadable. Multi-byte fields are big-endian.
 */
using System;
using weltedex.ui.device.media.channel;
using System.IO;

namespace weltedex.ui.media.channel
{
	/// <summary>
	/// Opens a PMA file and parses the header information in it
	/// </summary>
	public class PmaFile
	{
		/// <summary>
		/// Each id is 16 characters padded with underscores, the exact length checkFile compares.
		/// </summary>
		public const string HEAD_PROFILE = "HEAD_PROFILE____";
		public const string FILE_PROFILE = "FILE_PROFILE____";
		public const string STREAM_PROFILE = "STREAM_PROFILE__";
		public const string DATA_PROFILE = "DATA_PROFILE____";
		public const string INDEX_PROFILE = "INDEX_PROFILE___";

		private FileStream pmaFile;
		/// <summary>
		/// Each is set to the stream position at the start of its section by the matching reader.
		/// </summary>
		protected long HEAD_OFFSET;
		protected long FILE_OFFSET;
		protected long STREAM_OFFSET;
		protected long DATA_OFFSET;
		protected long INDEX_OFFSET;

		private string filePath = "";
		private VoDInfo vodInfo;
		private PMAProperties properties;
		private FileIndexTable indexTable;
		protected bool IndexRecovery = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filePath"></param>
		public PmaFile(string filePath)
		{
			this.filePath = filePath;
			vodInfo = new VoDInfo();
			pmaFile = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
		}
       

		public FileStream getFileStream()
		 {
			 return pmaFile;
		 }

		/// <summary>
		/// read file between 0 ~ 150byte
		/// </summary>
		/// <returns></returns>
		public bool readHeader() 
		{
			properties = new PMAProperties();
			properties.setFilePath(pmaFile.Name);
			// The length is parsed from its decimal text; a file of 2 GB or more does not fit
			// and is rejected.
			if (pmaFile.Length > int.MaxValue) return false;
			int nLen = int.Parse(pmaFile.Length.ToString());
			properties.setFileLength(nLen);
			// One 150-byte buffer is shared by all readers; the largest section read takes 104
			// bytes.
			byte[] data = new byte[150];
			if (!readHeaderObject(pmaFile, data, properties)) return false;
			if (!readFileObject(pmaFile, data, properties)) return false;
			if (!readStreamObject(pmaFile, data, properties)) return false;
			if (!readDataObject(pmaFile, data, properties)) return false;
			return true;
		}

		/// <summary>
		/// The index section is a 44-byte header with the entry count at offset 40, followed by
		/// 12-byte entries of three big-endian 32-bit values; three entries take 44 + 36 = 80
		/// bytes.
		/// </summary>
		public bool readIndexObject(FileStream pmaFile, byte[] data, PMAProperties properties) 
		{
			INDEX_OFFSET = pmaFile.Position;
			Array.Clear(data, 0, data.Length);
			int nPart = 44;
			int readLen = pmaFile.Read(data, 0, nPart);
			if (!checkFile(nPart, INDEX_PROFILE, data, readLen))
			{
				return false;
			}
			else
			{
				int indexcnt = getBits32(data, 40);
				indexTable = new FileIndexTable();
				nPart = 12;
				for (int i = 0; i < indexcnt; i++)
				{
					// Each entry must fit in the file before it is read; a truncated table returns
					// false with the entries read so far kept in indexTable.
					if (pmaFile.Position + nPart > pmaFile.Length)
					{
						return false;
					}
					Array.Clear(data, 0, data.Length);
					
					readLen = pmaFile.Read(data, 0, nPart);
					FileIndexProperty fileIndexProperty = new FileIndexProperty();
					fileIndexProperty.PresentationTime = getBits32(data, 0);
					fileIndexProperty.PacketOffset = getBits32(data, 4);
					fileIndexProperty.PacketNumber = getBits32(data, 8);
					indexTable.FileIndexProperties.Add(fileIndexProperty);
				}
				return true;
			}
		}

		/// <summary>
		/// The length at offset 20 counts the 50-byte header, so the index starts datalen - 50
		/// bytes after it: with datalen 1050 the seek skips 1000 bytes.
		/// </summary>
		public bool readDataObject(FileStream pmaFile, byte[] data, PMAProperties properties) 
		{
			DATA_OFFSET = pmaFile.Position;
			Array.Clear(data, 0, data.Length);
			int nPart = 50;
			int readLen = pmaFile.Read(data, 0, nPart);
			for (int i = 0; i < readLen; i++)
			{
				if (!checkFile(nPart, DATA_PROFILE, data, readLen))
				{
					return false;
				}
			}
			long datalen = getBits32(data, 20); // 36 - skip 16 bytes
			long now = pmaFile.Position;
			// Bytes left after the payload; for a 5000-byte file with position 3000 and datalen
			// 2050 this is 0, so no index can follow.
			long datalength = pmaFile.Length - pmaFile.Position - (datalen - nPart);
			if (datalength <= 0)
			{
				IndexRecovery = true;
			}
			else
			{
				pmaFile.Seek(datalen - nPart, SeekOrigin.Current);
				if (!readIndexObject(pmaFile, data, properties)) IndexRecovery = true;
				// Restores the position to just after the data header, so the stream is left at
				// the start of the payload.
				pmaFile.Position = now;
			}
			return true;
		}

		public bool readHeaderObject(FileStream pmaFile, byte[] data, PMAProperties properties)
		{
			HEAD_OFFSET = pmaFile.Position;
			int nPart = 30;
			int readLen = pmaFile.Read(data, 0, nPart);
			if (!checkFile(nPart, HEAD_PROFILE, data, readLen))
			{
				return false;
			}
			return true;
		}

		public bool readFileObject(FileStream pmaFile, byte[] data, PMAProperties properties) 
		{
			FILE_OFFSET = pmaFile.Position;
			Array.Clear(data, 0, data.Length);
			int nPart = 104;
			int readLen = pmaFile.Read(data, 0, nPart);
			if (!checkFile(nPart, FILE_PROFILE, data, readLen))
			{
				return false;
			}
			properties.CreationDate = getBits64(data, 48);
			properties.Duration = getBits32(data, 68);
			properties.setTime(properties.CreationDate, properties.Duration);
			return true;
		}

		/// <summary>
		/// Reads consecutive 104-byte stream sections until one fails the id check.
		/// </summary>
		public bool readStreamObject(FileStream pmaFile, byte[] data, PMAProperties properties) 
		{
			STREAM_OFFSET = pmaFile.Position;
			int nPart = 104;
			int count = 0;
			while (true) 
			{
				Array.Clear(data, 0, data.Length);
				int readLen = pmaFile.Read(data, 0, nPart);
				if (!checkFile(nPart, STREAM_PROFILE, data, readLen)) 
				{
					if (count == 0) return false;
					long streamLength = pmaFile.Position - nPart;
					//2007.5.23 stream file길이가 음수인 경우가 발생
					if (streamLength <= 0) return false;
					// Steps back by the bytes actually read rather than 104, since a read near the
					// file end can return fewer; this leaves the position at the start of the next
					// section.
					pmaFile.Seek(readLen * -1, SeekOrigin.Current);
					break;
				}								
				count ++;
				int VIDEOSTREAM = 118;//const 
				int AUDIOSTREAM = 97;//const
				// The type is the single byte at offset 73; sections of any other type are counted
				// but not stored.
				int streamType = getStreamType(data, 73);
				if (streamType.Equals(AUDIOSTREAM)) 
				{
					StreamProperties streamProperties = new StreamProperties(streamType);
					streamProperties.Bandwidth = getBits16(data, 78);
					streamProperties.CodecLenth = getBits16(data, 80);
					// Keeps the codec copy inside the 150-byte buffer: at most 68 characters from
					// offset 82.
					if (streamProperties.CodecLenth > data.Length - 82) return false;
					char[] codec = new char[streamProperties.CodecLenth];
					getChars(data, 82, streamProperties.CodecLenth, ref codec);
					streamProperties.setCodec(streamProperties.CodecLenth, codec);
					properties.StreamProperties.Add(streamProperties);
				} 
				else if (streamType.Equals(VIDEOSTREAM)) 
				{
					StreamProperties streamProperties = new StreamProperties(streamType);
					streamProperties.Bandwidth = getBits16(data, 78);
					streamProperties.CodecLenth = getBits16(data, 80);
					streamProperties.Fps = getBits16(data, 98);
					streamProperties.ImageWidth = getBits16(data, 100);
					streamProperties.ImageHeigth = getBits16(data, 102);
					if (streamProperties.CodecLenth > data.Length - 82) return false;
					char[] codec = new char[streamProperties.CodecLenth];
					getChars(data, 82, streamProperties.CodecLenth, ref codec);
					streamProperties.setCodec(streamProperties.CodecLenth, codec);
					properties.StreamProperties.Add(streamProperties);
				} 
			}
			// Exactly two stream sections are required, as the player reads the format; the index
			// offsets count from the data payload that follows them.
			if (count != 2) return false;
			return true;
		}

		public void indexRecovery() 
		{
		}	
		
		/// <summary>
		/// Fails when fewer than objectLen bytes were read, then compares the first 16 bytes one by
		/// one with the id.
		/// </summary>
		public bool checkFile(int objectLen, string id, byte[] data, int len) 
		{
			int idlen = 16;
			char[] val = new char[idlen];
			if (len < objectLen) 
			{
				Console.WriteLine("[" + id + "] Length Error");
				return false;
			}
			getChars(data, 0, idlen, ref val);
			for (int i = 0; i < idlen; i++) 
			{
				if (!id.ToCharArray()[i].Equals(val[i])) return false;
			}
			return true;
		}
        
		/// <summary>
		/// Each byte is widened to a char with no decoding, so only single-byte characters can
		/// match.
		/// </summary>
		public void getChars(byte[] source, int startIndex, int count, ref char[] val) 
		{
			for (int i = startIndex; i < startIndex + count; i ++) 
			{
				val[i - startIndex] = (char)source[i];
			}
		}
		
		public int getStreamType(byte[] source, int startIndex) 
		{
			int b = 0;
			b |= source[startIndex] & 0xFF;
			return b;
		}
		
		/// <summary>
		/// Shifts in eight bytes, most significant first: 00 00 00 00 00 00 01 02 gives 258.
		/// </summary>
		public long getBits64(byte[] source, int startIndex) 
		{
			long value = 0;
			for (int count = 8, shift = 8, i = startIndex; i < startIndex + count; i++) 
			{
				value <<= shift;
				value |= (source[i]) & 0xFF;
			}
			return value;
		}
		
		/// <summary>
		/// Two bytes, most significant first: 01 02 gives 258.
		/// </summary>
		public int getBits16(byte[] source, int startIndex) 
		{
			int value = 0;
			for (int count = 2, shift = 8, i = startIndex; i < startIndex + count; i++) 
			{
				value <<= shift;
				value |= (source[i]) & 0xFF;
			}
			return value;		
		}
		
		/// <summary>
		/// Four bytes, most significant first; FF FF FF FF gives -1, since the value fills the
		/// whole int.
		/// </summary>
		public int getBits32(byte[] source, int startIndex) 
		{
			int value = 0;
			for (int count = 4, shift = 8, i = startIndex; i < startIndex + count; i++) 
			{
				value <<= shift;
				value |= (source[i]) & 0xFF;
			}
			return value;
		}
		
		public int getIntValue(byte[] source, int startIndex) 
		{
			int b = 0;
			b |= source[startIndex + 3] & 0xFF;
			b |= (source[startIndex + 2] & 0xFF) << 8;
			b |= (source[startIndex + 1] & 0xFF) << 16;
			b |= (source[startIndex] & 0xFF) << 24;
			return b;
		}

		/// <summary>
		/// Null until readHeader has run; the index table likewise stays null until readIndexObject
		/// has run.
		/// </summary>
		public PMAProperties getPMAProperties()
		{
			return properties;
		}
		public FileIndexTable getFileIndexTable()
		{
			return indexTable;
		}
	}
}
