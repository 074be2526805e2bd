/*
 * Describes one stream of a recording: its type, bandwidth, frame rate, image size and codec name
 * stored as chars. setCodec copies the first len chars of name, which must hold at least that
 * many, and getCodec joins them back into a string.
 */
namespace Player.Channel
{
	public class StreamProperties
	{
		public int StreamType;

		public int Bandwidth;

		public int CodecLenth;

		public char[] Codec;

		public int Fps;

		public int ImageWidth;

		public int ImageHeigth;

		public StreamProperties(int type)
		{
			this.StreamType = type;
		}

		public string getCodec()
		{
			string str = "";
			for (int i = 0; i < this.Codec.Length; i++)
			{
				str = string.Concat(str, this.Codec[i].ToString());
			}
			return str;
		}

		public void setCodec(int len, char[] name)
		{
			this.Codec = new char[len];
			for (int i = 0; i < len; i++)
			{
				this.Codec[i] = name[i];
			}
		}
	}
}
