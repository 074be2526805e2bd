/*
 * Holds one set of codec options (codec ids, frame width and height, scale mode, frame rate,
 * bitrate and other values) as unsigned integers.
 */
namespace weltedex.ui.media.service.Props
{
	public struct codecOpt
	{
		public uint m_aCodec;
		public uint m_vCodec;
		public uint m_vWidth;
		public uint m_vHeight;
		public uint m_vScaleMode;
		public uint m_vFrameRate;
		public uint m_vIInter;
		public uint m_vBitrate;
		public uint m_vConstQ;
		
		/// <summary>
		/// Each signed argument is cast to uint; in an unchecked context a negative value such as
		/// -1 becomes 4294967295.
		/// </summary>
		public codecOpt(int aCodec, int vCodec, int vWidth, int vHeight, int vScaleMode, int vFrameRate, int vIInter, int vBitrate, int vConstQ)
		{
			m_aCodec = (uint)aCodec;
			m_vCodec = (uint)vCodec;
			m_vWidth = (uint)vWidth;
			m_vHeight = (uint)vHeight;
			m_vScaleMode = (uint)vScaleMode;
			m_vFrameRate = (uint)vFrameRate;
			m_vIInter = (uint)vIInter;
			m_vBitrate = (uint)vBitrate;
			m_vConstQ = (uint)vConstQ;
		}
	}
}
