/*
 * Splits a text once, at construction, on a one-character delimiter. Each query then splits every
 * stored item again on a second one-character delimiter. The parts become key/value hashtables or
 * lists of ListObject. Items without that second delimiter are skipped, and only the first two
 * parts of an item are used.
 */
using System;
using System.Collections;
using weltedex.share;

namespace weltedex.comm
{
	public class CAttributeTokenizer
	{
		private string m_sParseText;
		private string m_sDelim;
		private string[] m_sToken;

		public CAttributeTokenizer(string sParseText, string sDelim)
		{
			m_sParseText = sParseText;
			m_sDelim = sDelim;
			// char.Parse throws unless sDelim is exactly one character, and the same holds for
			// each sDelim passed to the methods below.
			m_sToken = m_sParseText.Split(char.Parse(m_sDelim));
		}

		/// <summary>
		/// An item without sDelim is skipped. Parts after the
		/// second are dropped, and a repeated key makes Hashtable.Add throw.
		/// </summary>
		public Hashtable GetTokens(string sDelim)
		{
			Hashtable oHash = new Hashtable();

			for(int i=0; i<m_sToken.Length; i++)
			{
				string[] sSubToken;

				sSubToken = m_sToken[i].Split(char.Parse(sDelim));
				if(sSubToken.Length < 2) continue;

				oHash.Add(sSubToken[0], sSubToken[1]);
			}

			return oHash;
		}

		public ArrayList GetArrayTokens(string sDelim)
		{
			ArrayList oList = new ArrayList();

			for(int i=0; i<m_sToken.Length; i++)
			{
				string[] sSubToken;

				sSubToken = m_sToken[i].Split(char.Parse(sDelim));
				if(sSubToken.Length < 2) continue;
				// The key becomes the ListObject key and the value becomes its name, which
				// ToString shows; for "a=1" with "=" the key is "a" and "1" is shown.
				ListObject oObj  = new ListObject(sSubToken[0], sSubToken[1]);
				oList.Add(oObj);
			}

			return oList;
		}

		public ArrayList GetReverseArrayTokens(string sDelim)
		{
			ArrayList oList = new ArrayList();

			for(int i=0; i<m_sToken.Length; i++)
			{
				string[] sSubToken;

				sSubToken = m_sToken[i].Split(char.Parse(sDelim));
				if(sSubToken.Length < 2) continue;
				// The parts are swapped, so the text after the delimiter becomes the key and the
				// text before it is shown.
				ListObject oObj  = new ListObject(sSubToken[1], sSubToken[0]);
				oList.Add(oObj);
			}

			return oList;
		}

		/// <summary>
		/// Looks sKey up among the parsed keys and returns its value, or "" when absent; the
		/// hashtable is rebuilt on each call.
		/// </summary>
		public string GetKeyByValue(string sKey, string sDelim)
		{
			Hashtable oHash = GetTokens(sDelim);

			if(oHash.ContainsKey(sKey))
				return (string)oHash[sKey];
			else
				return "";
		}

		/// <summary>
		/// Splits only sValue; the text given to the constructor is not used.
		/// </summary>
		public string[] GetValueByList(string sValue, string sDelim) 
		{
			string[] sSubToken;

			sSubToken = sValue.Split(char.Parse(sDelim));

			return sSubToken;
		}

		/// <summary>
		/// Gives the second item of the constructor split, e.g. "x,y,z" with "," gives "y"; "" when
		/// the text had no delimiter.
		/// </summary>
		public string GetValue()
		{
			if(m_sToken.Length > 1)
				return m_sToken[1];
			else
				return "";
		}
	}
}
