using System;

namespace Player.StreamHandler
{
	public class StreamElement
	{
		private int timeStamp;
		private int length;
		private byte[] data;

		public void setTimeStamp(int time)
		{
			this.timeStamp = time;
		}

		public int getTimeStamp()
		{
			return this.timeStamp;
		}

		public void setLength(int len)
		{
			this.length = len;
		}

		public int getLength()
		{
			return this.length;
		}

		/// <summary>
		/// Copies len bytes from src at offset, because the parse buffer is reused right after.
		/// </summary>
		public void setData(byte[] src, int offset, int len)
		{
			this.data = new byte[len];
			Array.Copy(src, offset, this.data, 0, len);
		}

		public byte[] getData()
		{
			return this.data;
		}
	}
}
