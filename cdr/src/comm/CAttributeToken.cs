using System;
using System.Collections;
using System.Text;

namespace cdr.comm
{
	/// <summary>
	/// attribute값을 쉽게 다루기위한 token class
	/// </summary>
	public class CAttributeToken
	{
		/// <summary>
		/// attribute 문자열
		/// </summary>
		private string m_sTokenString = "";

		/// <summary>
		/// m_sTokenString가 spliter에 의해 쪼개진 token string array
		/// </summary>
		private string[] m_sToken=null;

		/// <summary>
		/// m_sTokenString가 spliter에 의해 쪼개진 해시테이블, value는 단순 string구조, 값을 가져오려면 string으로 castring하여 주어야 한다.
		/// </summary>
		private Hashtable  m_oTokenHash   = new Hashtable();

		/// <summary>
		/// token string의 생성자
		/// </summary>
		/// <param name="sTokenString"></param>
		public CAttributeToken(string sTokenString)
		{
			m_sTokenString = sTokenString;
			parse();
		}

		/// <summary>
		/// 파싱
		/// </summary>
		public void parse()
		{
			parse('&','=');
		}

		/// <summary>
		/// sTokenSpliter 문자를 기준으로 tokenstring을 자른다.
		/// </summary>
		public void parse(char sTokenSpliter,char sValueSpliter)
		{
			// Splitting keeps empty pieces, so "a=1&&b=2" yields an empty token, which the loop
			// below skips.
			m_sToken   = m_sTokenString.Split(sTokenSpliter);
			string[] asValue=null;

			for (int i = 0; i < m_sToken.Length; i++)
			{
				if (m_sToken[i].Trim().CompareTo("") == 0)
				{
					continue;
				}
				// A token is split at its first value separator only, so "k=a=b" stores "a=b"
				// for k.
				asValue = m_sToken[i].Split(new char[] { sValueSpliter }, 2);
				// A token with no value separator, such as "flag", is left out of the table but
				// stays in m_sToken.
				if(asValue.Length<2)continue;
				// A duplicate key keeps the last value, so "a=1&a=2" stores "2" for a; calling
				// parse again on the same object overwrites every key.
				m_oTokenHash[asValue[0]] = asValue[1];
			}	
		}	

		/// <summary>
		/// 해시테이블 반환
		/// </summary>
		public System.Collections.Hashtable Name
		{
			get
			{
				return m_oTokenHash;
			}
		}

		/// <summary>
		/// 지정한 속성을 뺀 tokenstring를 반환
		/// </summary>
		public string GetExcludePropsText(string[] sPropName)
		{
			StringBuilder sb = new StringBuilder();
			for(int i=0;i<m_sToken.Length;i++)
			{
				bool bExclude=true;
				for(int j=0;j<sPropName.Length;j++)
				{
					// Matches only at the start of a token, so excluding "id" removes "id=5" but
					// keeps "uid=5"; despite its name, bExclude being true means the token is
					// kept.
					if(m_sToken[i].IndexOf(sPropName[j]+"=")==0)
					{
						bExclude = false;
						break;
					}
				}
				if(bExclude)
				{
					if(sb.Length!=0)
					{
						// Always joins with '&' whatever separator parse used, and tokens that
						// parse skipped, such as empty ones, are copied back.
						sb.Append("&");
					}
					sb.Append(m_sToken[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// 지정한 속성을 뺀 tokenstring를 반환
		/// </summary>
		public string GetExcludePropsText(string sPropName)
		{
			string[] sTemp = {sPropName};
			return GetExcludePropsText(sTemp);
		}
	}
}
