using System;
using System.Collections;
using System.Text;

namespace weltedex.ui.comm
{
	/// <summary>
	/// DB 속성을 파싱처리
	/// </summary>
	public class CAttributeToken
	{
		private string   m_sTokenString = "";
		private string[] m_sToken = null;
		private Hashtable m_oTokenHash = new Hashtable();

		/// <summary>
		/// 기본 생성자
		/// </summary>
		/// <param name="sTokenString">파스할문자열</param>
		public CAttributeToken(string sTokenString) 
		{
			m_sTokenString = sTokenString;
			parse();
		}

		/// <summary>
		/// 기본 구분자 &와 =로 파스 처리한다.
		/// </summary>
		public void parse() 
		{
			// For example, "a=1&b=2" gives a→1 and b→2.
			parse('&', '='); // 기본 = , & 로 구분자 설정
		}

		public void parse(char sTokenSpliter, char sValueSpliter) 
		{
			m_sToken = m_sTokenString.Split(sTokenSpliter);

			for(int i = 0 ; i < m_sToken.Length ; i++)
			{
				// Blank pieces are skipped, so a trailing "&" or "&&" adds nothing.
				if ( m_sToken[i].Trim().CompareTo("") == 0 )
				{
					continue;
				}

				string[] sValue = m_sToken[i].Split(new char[] { sValueSpliter }, 2);

				// A piece without the value separator is dropped silently. A piece is split at its
				// first "=" only. A repeated key keeps the last value.
				if ( sValue.Length >= 2 )
					m_oTokenHash[sValue[0]] = sValue[1];
			}
		}
	
		/// <summary>
		/// TOKEN String값을 넘겨준다.
		/// </summary>
		public Hashtable Name
		{
			get
			{
				return m_oTokenHash;
			}
		}

		/// <summary>
		/// 특정속성을 제외한 나머지 속성값을 문자열로 만들어준다.
		/// </summary>
		/// <param name="sPropName">제외할 DB의 속성명</param>
		/// <returns>제외외 속성명으로 이루어진 문자열</returns>
		public string GetExcludePropsText(string[] sPropName)
		{
			StringBuilder excludePropText = new StringBuilder();

			// 문자열을 가져온다.
			for(int i = 0 ; i < m_sToken.Length ; i++)
			{
				bool bAppend = true;
				for(int j = 0 ; j < sPropName.Length ; j++)
				{
					// A match requires the name followed by "=" at the very start of the piece.
					// Excluding "a" removes "a=1" but keeps "ab=1".
					if ( m_sToken[i].IndexOf(sPropName[j] + "=") == 0 )
					{
						bAppend = false;
						break;
					}
				}
				if ( bAppend )
				{
					// The pieces are rejoined with "&" whatever separator parse used. Blank pieces
					// that parse skipped are still copied here.
					if ( excludePropText.Length > 0 )
					{
						excludePropText.Append("&");
					}
					excludePropText.Append(m_sToken[i]);
				}
			}
			
			return excludePropText.ToString();
		}

		/// <summary>
		/// GetExcludePropsText(string[] sPropName)
		/// </summary>
		/// <param name="sPropName"></param>
		/// <returns></returns>
		public string GetExcludePropsText(string sPropName)
		{
			string[] temp = new string[1]{sPropName};
			return this.GetExcludePropsText(temp);
		}
	}
}
