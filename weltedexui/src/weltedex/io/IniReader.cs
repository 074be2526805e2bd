using System;
using System.Collections;
using System.IO;

namespace weltedex.io
{
	public class IniReader
	{
		private string m_sFileName;

		public IniReader(string sFileName)
		{
			m_sFileName = sFileName;
		}

		private ArrayList ReadLines()
		{
			return File.Exists(m_sFileName) ? new ArrayList(File.ReadAllLines(m_sFileName)) : new ArrayList();
		}

		// Index of the key's line in the section, or -1; nSectionEnd gets the line after the section (-1 if none).
		private int FindKey(ArrayList oLines, string sSection, string sKey, out int nSectionEnd)
		{
			bool bInSection = false;
			nSectionEnd = -1;
			for (int i = 0; i < oLines.Count; i++)
			{
				string sLine = ((string)oLines[i]).Trim();
				if (sLine.StartsWith("[") && sLine.EndsWith("]"))
				{
					bInSection = String.Compare(sLine.Substring(1, sLine.Length - 2).Trim(), sSection, true) == 0;
					if (bInSection) nSectionEnd = i + 1;
				}
				else if (bInSection && sLine.Length > 0)
				{
					nSectionEnd = i + 1;
					int nEqual = sLine.IndexOf('=');
					if (nEqual > 0 && String.Compare(sLine.Substring(0, nEqual).Trim(), sKey, true) == 0)
						return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The value after '=', or "" when the file, section or key is missing.
		/// </summary>
		public string ReadString(string sSection, string sKey)
		{
			int nSectionEnd;
			ArrayList oLines = ReadLines();
			int nIndex = FindKey(oLines, sSection, sKey, out nSectionEnd);
			if (nIndex < 0)
				return "";
			string sLine = (string)oLines[nIndex];
			return sLine.Substring(sLine.IndexOf('=') + 1).Trim();
		}

		/// <summary>
		/// 0 when the value is missing or not a number.
		/// </summary>
		public int ReadInteger(string sSection, string sKey)
		{
			int nValue;
			return int.TryParse(ReadString(sSection, sKey), out nValue) ? nValue : 0;
		}

		public bool ReadBoolean(string sSection, string sKey)
		{
			return String.Compare(ReadString(sSection, sKey), "true", true) == 0;
		}

		/// <summary>
		/// Replaces the key's line, adds it at the end of its section, or adds the section; the file
		/// is created when it does not exist.
		/// </summary>
		public void Write(string sSection, string sKey, string sValue)
		{
			int nSectionEnd;
			ArrayList oLines = ReadLines();
			int nIndex = FindKey(oLines, sSection, sKey, out nSectionEnd);
			string sLine = sKey + "=" + sValue;
			if (nIndex >= 0)
				oLines[nIndex] = sLine;
			else if (nSectionEnd >= 0)
				oLines.Insert(nSectionEnd, sLine);
			else
			{
				oLines.Add("[" + sSection + "]");
				oLines.Add(sLine);
			}
			File.WriteAllLines(m_sFileName, (string[])oLines.ToArray(typeof(string)));
		}

		public void Write(string sSection, string sKey, int nValue)
		{
			Write(sSection, sKey, nValue.ToString());
		}

		public void Write(string sSection, string sKey, bool bValue)
		{
			Write(sSection, sKey, bValue.ToString());
		}
	}
}
