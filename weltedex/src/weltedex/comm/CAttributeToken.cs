using System;
using System.Text;
using System.Collections;

namespace weltedex.comm
{

	/// <summary>
	/// Parses "key=value&amp;key=value" text into a Hashtable exposed through Name.
	/// </summary>
	public class CAttributeToken
	{
		public CAttributeToken(string sTokenString)
		{
			m_sTokenString = sTokenString;
			
			parse();
		}

		public Hashtable Name 
		{
			get 
			{
				return m_oTokenHash;
			}
		}

		public void parse()
		{
			parse('&', '=');
		}

		/// <summary>
		/// Blank items and items without a value separator are skipped. An item is split at its
		/// first value separator only. A repeated key, or calling parse twice, keeps the last value.
		/// </summary>
		public void parse(char sTokenSpliter, char sValueSpliter)
		{
			m_sToken = m_sTokenString.Split(sTokenSpliter);
			for(int i=0; i<m_sToken.Length; i++)
			{
				if(m_sToken[i].Trim().CompareTo("") == 0)
				{
					continue;
				}
				string[] sSubToken = m_sToken[i].Split(new char[] { sValueSpliter }, 2);
				if(sSubToken.Length >= 2)
				{
					m_oTokenHash[sSubToken[0]] = sSubToken[1];
				}
			}

		}

		//retrieve complementation
		public string GetExcludePropsText(string[] sPropName) 
		{
			StringBuilder sb = new StringBuilder();
			for(int i=0; i<m_sToken.Length; i++)
			{
				bool found = true;
				for(int j=0; j<sPropName.Length; j++)
				{
					if(m_sToken[i].IndexOf(sPropName[j]+"=") == 0)
					{
						found = false;
						break;
					}
				}
				
				if(found)
				{
					if(sb.Length != 0)
						sb.Append("&");
					sb.Append(m_sToken[i]);
				}
			}
			return sb.ToString();
		}

		public string GetExcludePropsText(string sPropName) 
		{
			string[] sProp = {sPropName};
			return GetExcludePropsText(sProp);
		}

		string m_sTokenString = "";
		string[] m_sToken = null;
		Hashtable m_oTokenHash = new Hashtable();
	}
}
