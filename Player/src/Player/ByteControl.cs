/*
 * Converts integers to and from big-endian byte arrays, with the most significant byte at index 0,
 * and narrows chars to single bytes. Short and int each have an overload that writes into a
 * caller's array and one that allocates a new array; long has only the allocating form. The
 * readers take an optional start index that defaults to 0. The class keeps no state, so calls can
 * come in any order.
 */
using System;

namespace Player
{
	public class ByteControl
	{
		public ByteControl()
		{
		}

		/// <summary>
		/// dest must hold at least two bytes; only indices 0 and 1 are written, so for 258 dest
		/// becomes {1, 2}.
		/// </summary>
		public void short2byte(short i, byte[] dest)
		{
			dest[1] = (byte)(i & 255);
			dest[0] = (byte)(i >> 8 & 255);
		}

		public byte[] short2byte(short i)
		{
			byte[] bytes = new byte[] { 0, 0 };
			bytes[1] = (byte)(i & 255);
			bytes[0] = (byte)(i >> 8 & 255);
			return bytes;
		}

		public void int2byte(int i, byte[] dest)
		{
			dest[3] = (byte)(i & 255);
			dest[2] = (byte)(i >> 8 & 255);
			dest[1] = (byte)(i >> 16 & 255);
			dest[0] = (byte)(i >> 24 & 255);
		}

		public byte[] int2byte(int i)
		{
			byte[] bytes = new byte[] { 0, 0, 0, 0 };
			bytes[3] = (byte)(i & 255);
			bytes[2] = (byte)(i >> 8 & 255);
			bytes[1] = (byte)(i >> 16 & 255);
			bytes[0] = (byte)(i >> 24 & 255);
			return bytes;
		}

		public byte[] long2byte(long i)
		{
			byte[] bytes = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
			bytes[7] = (byte)(i & 255);
			bytes[6] = (byte)(i >> 8 & 255);
			bytes[5] = (byte)(i >> 16 & 255);
			bytes[4] = (byte)(i >> 24 & 255);
			bytes[3] = (byte)(i >> 32 & 255);
			bytes[2] = (byte)(i >> 40 & 255);
			bytes[1] = (byte)(i >> 48 & 255);
			bytes[0] = (byte)(i >> 56 & 255);
			return bytes;
		}

		public short bytes2short(byte[] b)
		{
			return this.bytes2short(b, 0);
		}

		/// <summary>
		/// Reads b[index] as the high byte and b[index + 1] as the low byte: {0x01, 0x02} gives
		/// 258, and {0xFF, 0xFF} gives 65535, which the short cast turns into -1.
		/// </summary>
		public short bytes2short(byte[] b, int index)
		{
			short value = Convert.ToInt16(0);
			value = (short)(value | (ushort)(b[index + 1] & 255));
			value = (short)(value | (ushort)((b[index] & 255) << 8));
			return value;
		}

		public int bytes2int(byte[] b)
		{
			return this.bytes2int(b, 0);
		}

		public int bytes2int(byte[] b, int index)
		{
			int value = 0;
			// Byte index+3 is the lowest, so {0, 0, 1, 0} gives 256; b must hold index + 4 bytes.
			value |= b[index + 3] & 255;
			value |= (b[index + 2] & 255) << 8;
			value |= (b[index + 1] & 255) << 16;
			value |= (b[index] & 255) << 24;
			return value;
		}

		/// <summary>
		/// Only the low 8 bits of each char are kept, so 'A' gives 65 but chars above 255 lose
		/// their high bits; b needs room for index + c.Length bytes.
		/// </summary>
		public void char2byte(char[] c, byte[] b, int index)
		{
			for (int i = 0; i < c.Length; i++)
			{
				b[index + i] = (byte)c[i];
			}
		}

		public byte[] char2byte(char[] c)
		{
			byte[] bytes = new byte[c.Length];
			for (int i = 0; i < c.Length; i++)
			{
				bytes[i] = (byte)c[i];
			}
			return bytes;
		}
	}
}
