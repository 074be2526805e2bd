/*
 * Represents one named LDAP attribute holding either a list of values or a single byte buffer,
 * plus a boolean flag. The constructor used decides which store is filled and records the choice
 * in ValueType, leaving the other store null. The accessors hand out and accept the stored
 * references themselves.
 */
using System;
using System.Collections;

namespace weltedex.ldap
{
	/// <summary>
	/// Summary description for CAttribute.
	/// </summary>
	public class CAttribute
	{
		public const int DT_ARRAYLIST	= 0;
		public const int DT_BYTE_ARRAY  = 1;

		private string m_sName;
		private ArrayList m_oValues;
		private byte[]  m_oBuffValue;
		private bool  m_bMustField;
		/// <summary>
		/// Defaults to DT_ARRAYLIST, so an attribute built with the parameterless constructor
		/// reports a list type even though it has no list.
		/// </summary>
		private int		m_nDataType = DT_ARRAYLIST;

		public CAttribute(string sName, ArrayList oList, bool bFlag)
		{
			m_sName = sName;
			// Keeps the caller's list, so later changes to that list show up in this attribute.
			m_oValues = oList;
			m_bMustField = bFlag;
			m_nDataType = DT_ARRAYLIST;
		}
		public CAttribute(string sName, string sValue, bool bFlag)
		{
			m_sName = sName;
			m_oValues = new ArrayList();
			m_oValues.Add(sValue);
			m_bMustField = bFlag;
			m_nDataType = DT_ARRAYLIST;
		}
		public CAttribute(string sName, ArrayList oValueList)
			: this(sName, oValueList, false)
		{
		}
		public CAttribute(string sName, string sValue)
			: this(sName, sValue, false)
		{
		}
		public CAttribute(string sName, byte[] sBuff, bool bFlag)
		{
			m_sName = sName;
			m_oBuffValue = sBuff;
			m_bMustField = bFlag;
			m_nDataType = DT_BYTE_ARRAY;
		}
		public CAttribute()
		{
		}

		public string getName()
		{
			return m_sName;
		}

		public void setName(string sName)
		{
			m_sName = sName;
		}

		public ArrayList getValues()
		{
			return m_oValues;
		}

		public void setValues(ArrayList sList)
		{
			m_oValues = sList;
		}
		public void setFlag(bool bFlag)
		{
			m_bMustField = bFlag;
		}
		public bool getFlag()
		{
			return m_bMustField;
		}
		public string Value
		{
			// Throws if the list is null or empty, and the cast fails if the first element is not
			// a string.
			get { return (string) m_oValues[0]; }
		}
		public sbyte[] SBytesValue
		{
			get { return this.ConvertByteToSByte(this.m_oBuffValue); }
			// Neither setter changes ValueType, so a list attribute still reports DT_ARRAYLIST
			// after a buffer is set.
			set { m_oBuffValue = this.ConvertSByteToByte(value); }
		}
		public byte[] ByteValue
		{
			get { return (byte[]) m_oBuffValue; }
			set { m_oBuffValue = value; }
		}
		public int ValueType
		{
			get { return m_nDataType;}
		}
		private sbyte[] ConvertByteToSByte(byte[] sBuff)
		{
			sbyte[] sSbuff = new sbyte[sBuff.Length];
			for (int i=0; i< sBuff.Length; ++i)
			{
				// In the default unchecked context the cast keeps the bit pattern: byte 200
				// becomes sbyte -56, and ConvertSByteToByte turns -56 back into 200.
				sSbuff[i] = (sbyte)sBuff[i];
			}
			return sSbuff;
		}
		private byte[] ConvertSByteToByte(sbyte[] sBuff)
		{
			byte[] bBuff = new byte[sBuff.Length];
			for (int i=0; i< sBuff.Length; ++i)
			{
				bBuff[i] = (byte)sBuff[i];
			}
			return bBuff;
		}
	}
}
