/*
 * Parses the raw text of a CLI result into rows of fields and a success or failure outcome.
 * parseHtmlFormat must be called explicitly once m_sResultText holds the response; until then
 * ResultCode reads CLI_SUCCESS with an empty reason.
 */
using System;
using System.Collections;


namespace weltedex.sscp.manager
{
	/// <summary>
	/// CLI 명령 결과
	/// </summary>
	public class SscpCliResult: SSCPResult
	{
		public const int CLI_SUCCESS =  1;
		public const int CLI_FAIL = 2;

		private string[] m_sBodyValues;
		private int m_nResultCode = 1;
		private string m_sReasonString = "";
	
		private ArrayList m_oBodyMultiValues = new ArrayList();
		
		private string m_sCli = "";

		public SscpCliResult(string sCommandName , uint nMsgId) : base(sCommandName , nMsgId)
		{			
		}
		
		public void parseHtmlFormat()
		{
			try
			{
				// Line breaks are dropped first, so only <option> splits rows and <SP> splits
				// fields. For example, 1<SP>ok<option>a<SP>b yields rows [1, ok] and [a, b].
				string result = m_sResultText.Replace("\r", "").Replace("\n", "").Replace("<SP>", ";");
				string temp = result.Replace("<option>", "\n");
				string[] sElements = temp.Split('\n');
				for (int i = 0; i < sElements.Length; i++)
				{
					if (sElements[i].CompareTo("") == 0)
					{
						continue;
					}

					string[] sBodys = sElements[i].Split(';');
					m_oBodyMultiValues.Add(sBodys);

					// Only the first non-empty row sets BodyValues and the outcome. A first field
					// that is empty or 1 means success; 2 means failure with the second field as
					// reason; anything else means failure with the whole raw text as reason.
					if (m_oBodyMultiValues.Count == 1)
					{
						m_sBodyValues = sBodys;

						if (sBodys.Length > 0)
						{
							if (sBodys[0].CompareTo("") == 0 || sBodys[0].CompareTo("1") == 0)
							{
								m_nResultCode = CLI_SUCCESS;
							}
							else if (sBodys[0].CompareTo("2") == 0)
							{
								m_nResultCode = CLI_FAIL;

								if (sBodys.Length > 1)
								{
									m_sReasonString = sBodys[1];
								}
							}
							else
							{
								m_nResultCode = CLI_FAIL;
								m_sReasonString = m_sResultText;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		public string Cli
		{
			get { return m_sCli; }
			set { m_sCli = value; }
		}

		public int ResultCode
		{
			get { return m_nResultCode; }
		}
		public string ReasonString
		{
			get { return m_sReasonString; }
		}

		public string[] BodyValues
		{
			get { return m_sBodyValues; }
		}

		public ArrayList BodyMultiValue
		{
			get { return m_oBodyMultiValues; }
		}

		public override string ToString()
		{
			return m_sResultText;
		}
	}
}
