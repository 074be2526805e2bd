using System;
using System.Collections;

namespace weltedex.comm
{
	/// <summary>
	/// DB 속성을 파싱처리
	/// </summary>
	public class CAttributeTokenizer
	{
		private string m_sParseText;
		private string m_sDelim;
		private string[] m_sToken;

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="sParseText">파스할문자열</param>
		/// <param name="sDelim">구분자</param>
		public CAttributeTokenizer(string sParseText,string sDelim)
		{
			m_sParseText = sParseText;	 
			m_sDelim = sDelim;
			// sDelim must be exactly one character, or char.Parse throws. Null text throws here.
			// Empty text gives one empty token, not zero tokens.
			m_sToken = m_sParseText.Split(char.Parse(m_sDelim));
		}

	    /// <summary>
		/// 해쉬로 리턴한다.
		/// </summary>
		/// <param name="sDelim">구분자</param>
		/// <returns>해쉬</returns>
		public Hashtable GetTokens(string sDelim) 
		{			
			Hashtable sHash = new Hashtable();
			for(int i=0; i<m_sToken.Length; i++) 
			{
				// A token without sDelim has no index 1, so it is skipped.
				string[] sTempString = m_sToken[i].Split(char.Parse(sDelim));
				if(sTempString.Length < 2) continue;
				// Hashtable.Add throws on a duplicate key. For example, "a=1,a=2" fails on the
				// second pair.
				sHash.Add(sTempString[0],sTempString[1]);
			}
			return sHash; 
		}

		/// <summary>
		/// 어레이 리스트로 리턴한다.
		/// </summary>
		/// <param name="sDelim">구분자</param>
		/// <returns></returns>
		public ArrayList GetArrayTokens(string sDelim) 
		{			
			ArrayList tempResult = new ArrayList();
			for(int i=0; i<m_sToken.Length; i++) 
			{
				string[] sTempString = m_sToken[i].Split(char.Parse(sDelim));
				if(sTempString.Length < 2) continue;
				// Only the first two parts are kept. With "=" as the delimiter, "k=v=w" yields key
				// k and value v.
				weltedex.share.ListObject obj = new share.ListObject(sTempString[0],sTempString[1]);				
				tempResult.Add(obj);
			}
			return tempResult; 
		}

		/// <summary>
		/// 키와 밸류를 뒤바꾼 어레이 리스트로 리턴한다.
		/// </summary>
		/// <param name="sDelim">구분자</param>
		/// <returns></returns>
		public ArrayList GetReverseArrayTokens(string sDelim) 
		{			
			ArrayList tempResult = new ArrayList();
			for(int i=0; i<m_sToken.Length; i++) 
			{
				string[] sTempString = m_sToken[i].Split(char.Parse(sDelim));
				if(sTempString.Length < 2) continue;
				// This is the same split as GetArrayTokens, with the two parts passed in the
				// opposite order.
				weltedex.share.ListObject obj = new share.ListObject(sTempString[1],sTempString[0]);				
				tempResult.Add(obj);
			}
			return tempResult; 
		}

		/// <summary>
		/// 해당하는 키의 밸류를 반환
		/// </summary>
		/// <param name="sKey">키</param>
		/// <param name="sDelim">구분자</param>
		/// <returns></returns>
		public string GetKeyByValue(string sKey,string sDelim)
		{
			// The table is rebuilt on every call, so repeated lookups re-split all the tokens.
			Hashtable  tempTbl = this.GetTokens(sDelim);

			// A missing key returns an empty string rather than null.
			if(tempTbl.ContainsKey(sKey))
				return (string)tempTbl[sKey];
			else
				return "";
		}

		/// <summary>
		/// 주어진 문자열을 구분자로 나누어 반환
		/// </summary>
		/// <param name="sValue">나눌 문자열</param>
		/// <param name="sDelim">구분자</param>
		/// <returns></returns>
		public string[] GetValueByList(string sValue,string sDelim)
		{
			string[] ret = sValue.Split(char.Parse(sDelim));
			
			return ret;
		}

		/// <summary>
		/// 토큰의 성분을 반환한다.(=를 기준으로 첫번째는 키, 두번째는 밸류)
		/// </summary>
		/// <returns></returns>
		public string GetValue()
		{
			// This reads the second piece of the constructor split, for example "v" from "k=v"
			// when the delimiter is "=".
			if (m_sToken.Length > 1) 
			{
				return this.m_sToken[1];
			}
			return "";
		}
	}
}
