using System;
using System.Collections;

namespace weltedex.comm
{
	/// <summary>
	/// CAttributeTokenizer Class.
	/// </summary>
	public class CAttributeTokenizer
	{
		/// <summary>
		/// Splits a string like "a=1;b=2" first on the outer delimiter, then splits each piece on
		/// an inner delimiter.
		/// </summary>
		private string m_sParseText;
		private string m_sDelim;
		private string[] m_sToken;
		
		public CAttributeTokenizer(string sParseText, string sDelim)
		{
			m_sParseText = sParseText;
			m_sDelim = sDelim;
			// char.Parse needs the delimiter to be exactly one character and throws otherwise.
			// Splitting happens once, here.
			m_sToken = m_sParseText.Split(char.Parse(m_sDelim));
		}
		public Hashtable GetTokens(string sDelim)
		{
			Hashtable oHtbl = new Hashtable();
			for (int i = 0; i < m_sToken.Length; i++)
			{
				string[] sToken = m_sToken[i].Split(new char[] { char.Parse(sDelim) }, 2);
				if(sToken.Length < 2) continue;
				// "a=1;b=2" with ';' and '=' gives {a:1, b:2}. A repeated key makes Hashtable.Add
				// throw. A piece without the inner delimiter is skipped. A piece is split at its
				// first inner delimiter only, so "k=a=b" gives k the value "a=b".
				oHtbl.Add(sToken[0], sToken[1]);
			}
			return oHtbl;
		}
		
		public ArrayList GetArrayTokens(string sDelim)
		{
			ArrayList oHtbl = new ArrayList();
			for (int i = 0; i < m_sToken.Length; i++)
			{
				string[] sToken = m_sToken[i].Split(char.Parse(sDelim));
				if(sToken.Length < 2) continue;
				weltedex.share.ListObject objTemp = new weltedex.share.ListObject(sToken[0], sToken[1]);
				oHtbl.Add(objTemp);
			}
			return oHtbl;
		}
		public ArrayList GetReverseArrayTokens(string sDelim)
		{
			ArrayList oHtbl = new ArrayList();
			for (int i = 0; i < m_sToken.Length; i++)
			{
				string[] sToken = m_sToken[i].Split(char.Parse(sDelim));
				if(sToken.Length < 2) continue;
				// Key and value swap places compared with GetArrayTokens.
				weltedex.share.ListObject objTemp = new weltedex.share.ListObject(sToken[1], sToken[0]);
				oHtbl.Add(objTemp);
			}
			return oHtbl;
		}
		
		/// <summary>
		/// Looks up sKey as a key and returns its value. Returns "" when the key is absent.
		/// </summary>
		public string GetKeyByValue(string sKey, string sDelim)
		{
			Hashtable oHtbl = GetTokens(sDelim);
			
			if(oHtbl.ContainsKey(sKey))
				return (string)oHtbl[sKey];
			else
				return "";
		}
		
		public string[] GetValueByList(string sValue, string sDelim)
		{
			return sValue.Split(char.Parse(sDelim));
		}
		public string GetValue()
		{
			// Returns the second outer token, or "" when there is only one.
			if(m_sToken.Length > 1)
			{
				return m_sToken[1];
			}
			else
			{
				return "";
			}
		}
	}
}
