/*
 * Exports event settings and call patterns from an LDAP directory into new Excel worksheets. Each
 * export method adds a sheet, writes a bold header row, searches the directory through the server
 * node's connection, writes one row per entry, and reports progress to the ExcelExportImport form.
 * exportEventConfig first builds the category-to-column and severity-name tables, then passes each
 * entry's attribute strings to three private parsers that fill cells in the current row. The
 * parsers read those tables, so they depend on exportEventConfig having filled them. An exception
 * on one entry is shown to the user, and the loop goes on with the next entry.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Reflection;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.eventmonitoring
{
	public class ExportEvent
	{
		/// <summary>
		/// Each constant is used both as the sheet name and as the label passed to the progress
		/// calls.
		/// </summary>
		public const string CALL_PATTERN = "call pattern";
		public const string EVENT_CONFIG = "event config";

		MenuNode m_oServerNode;
		/// <summary>
		/// Maps a category code to its 1-based column on the event config sheet (sscp is 9 through
		/// xcdr at 27), matching the header cells. It stays null until exportEventConfig runs.
		/// </summary>
		public Hashtable m_oCategoryHash;
		/// <summary>
		/// Maps a severity code, held as a string, to the name written into a category cell, e.g.
		/// "131" to "ERROR".
		/// </summary>
		public Hashtable m_oSeverityHash;

		public ExportEvent(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}

		public void exportEventConfig(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			Trace.WriteLine("################### exportEventConfig Start");

			Excel._Worksheet newWorkSheet;

			// sheet38
			newWorkSheet = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value,
														System.Reflection.Missing.Value,
														System.Reflection.Missing.Value,
														System.Reflection.Missing.Value);
			// Add creates a sheet with a default name; it is fetched by the name it was given and
			// renamed below.
			newWorkSheet = (Excel.Worksheet)oWB.Worksheets[newWorkSheet.Name];

			// Both tables are rebuilt on every call, so the Add calls never meet a key that is
			// already there. Column numbers here must stay in step with the header cells written
			// below.
			m_oCategoryHash = new Hashtable();
			m_oCategoryHash.Add("sscp", "9");
			m_oCategoryHash.Add("ldap", "10");
			m_oCategoryHash.Add("medi", "11");
			m_oCategoryHash.Add("xapp", "12");
			m_oCategoryHash.Add("apsr", "13");
			m_oCategoryHash.Add("cctl", "14");
			m_oCategoryHash.Add("comn", "15");
			m_oCategoryHash.Add("prot", "16");
			m_oCategoryHash.Add("sdpm", "17");
			m_oCategoryHash.Add("srvc", "18");
			m_oCategoryHash.Add("test", "19");
			m_oCategoryHash.Add("tefr", "20");
			m_oCategoryHash.Add("user", "21");
			m_oCategoryHash.Add("util", "22");
			m_oCategoryHash.Add("xmlp", "23");
			m_oCategoryHash.Add("xivr", "24");
			m_oCategoryHash.Add("clog", "25");
			m_oCategoryHash.Add("pres", "26");
			m_oCategoryHash.Add("xcdr", "27");

			m_oSeverityHash = new Hashtable();
			m_oSeverityHash.Add("128", "EMERGENCY");
			m_oSeverityHash.Add("131", "ERROR");
			m_oSeverityHash.Add("132", "WARNING");
			m_oSeverityHash.Add("134", "INFORMATIONAL");
			m_oSeverityHash.Add("135", "DEBUG");
			m_oSeverityHash.Add("142", "CALL-INFO");
			m_oSeverityHash.Add("143", "CALL-DEBUG");

			// Header
			newWorkSheet.Cells[1, 1] = "DeviceIp";
			newWorkSheet.Cells[1, 2] = "IsLogging";
			newWorkSheet.Cells[1, 3] = "CallLogTimeSpan";
			newWorkSheet.Cells[1, 4] = "CallLogFileSize";
			newWorkSheet.Cells[1, 5] = "FaultLogTimeSpan";
			newWorkSheet.Cells[1, 6] = "FaultLogFileSize";
			newWorkSheet.Cells[1, 7] = "DebugLogTimeSpan";
			newWorkSheet.Cells[1, 8] = "DebugLogFileSize";
			newWorkSheet.Cells[1, 9] = "sscp";
			newWorkSheet.Cells[1, 10] = "ldap";
			newWorkSheet.Cells[1, 11] = "medi";
			newWorkSheet.Cells[1, 12] = "xapp";
			newWorkSheet.Cells[1, 13] = "apsr";
			newWorkSheet.Cells[1, 14] = "cctl";
			newWorkSheet.Cells[1, 15] = "comn";
			newWorkSheet.Cells[1, 16] = "prot";
			newWorkSheet.Cells[1, 17] = "sdpm";
			newWorkSheet.Cells[1, 18] = "srvc";
			newWorkSheet.Cells[1, 19] = "test";
			newWorkSheet.Cells[1, 20] = "tefr";
			newWorkSheet.Cells[1, 21] = "user";
			newWorkSheet.Cells[1, 22] = "util";
			newWorkSheet.Cells[1, 23] = "xmlp";
			newWorkSheet.Cells[1, 24] = "xivr";
			newWorkSheet.Cells[1, 25] = "clog";
			newWorkSheet.Cells[1, 26] = "pres";
			newWorkSheet.Cells[1, 27] = "xcdr";

			// Column AA is column 27, so this range covers the full header from DeviceIp to xcdr.
			newWorkSheet.get_Range("A1", "AA1").Font.Bold = true;

			newWorkSheet.Name = EVENT_CONFIG;

			ArrayList oArr = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocEvent)", Common.PATH_EVENT);

			// Data rows start at 2 because row 1 holds the header.
			int nCount = 2;

			string sEventLogValue = "";
			string sEventMgrProfileValue = "";
			string sEventLogConfigValue = "";

			for (int j=0;j<oArr.Count;j++)
			{
				try
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oArr[j];
					if(oLdapEntry.Attributes.ContainsKey("apatIsEventLog"))
					{
						sEventLogValue = ((CAttribute)oLdapEntry.Attributes["apatIsEventLog"]).Value;
					}
					if(oLdapEntry.Attributes.ContainsKey("apatEventMgrProfile"))
					{
						sEventMgrProfileValue = ((CAttribute)oLdapEntry.Attributes["apatEventMgrProfile"]).Value;
						// Profile and event log strings both write column 1; the event log runs
						// second, so its value wins when an entry has both.
						prvMakeProfile(nCount, sEventMgrProfileValue, newWorkSheet);
					}					
					if(oLdapEntry.Attributes.ContainsKey("apatIsEventLog"))
					{
						// Runs only when this entry has apatIsEventLog, so sEventLogValue holds
						// this entry's value.
						prvMakeEventLog(nCount, sEventLogValue, newWorkSheet);
					}
					if(oLdapEntry.Attributes.ContainsKey("apatEventLogConfig"))
					{
						sEventLogConfigValue = ((CAttribute)oLdapEntry.Attributes["apatEventLogConfig"]).Value;
						prvMakeLogConfig(nCount, sEventLogConfigValue, newWorkSheet);
					}

					// Progress advances and nCount moves to the next row only when the whole entry
					// succeeds. After an exception, the next entry writes into the same row over
					// any cells already filled.
					oFrm.updateProgress("Get", EVENT_CONFIG, oArr.Count, j+1, EVENT_CONFIG);
					nCount++;
				}
				catch (Exception e)
				{
					Trace.WriteLine(e.ToString());
					oFrm.ExceptionMessageBox(e);
				}
			}

			oFrm.updateCategoryProgress("Export", "Event");
			Trace.WriteLine("################### exportEventConfig End");
		}

		public void exportPattern(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			Trace.WriteLine("################### exportPattern Start");
			Excel._Worksheet newWorkSheet;

			//sheet37
			newWorkSheet = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value,
																System.Reflection.Missing.Value,
																System.Reflection.Missing.Value,
																System.Reflection.Missing.Value);
			newWorkSheet = (Excel.Worksheet)oWB.Worksheets[newWorkSheet.Name];

			newWorkSheet.Cells[1, 1] = "TagId";
			newWorkSheet.Cells[1, 2] = "Name";
			newWorkSheet.Cells[1, 3] = "Desc";
			newWorkSheet.Cells[1, 4] = "Pattern";
			newWorkSheet.get_Range("A1", "D1").Font.Bold = true;

			newWorkSheet.Name = CALL_PATTERN;

			ArrayList oArr = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocCPattern)", Common.PATH_CALL_PATTERN);

			// nCount is incremented before anything is read, and the row is nCount+1, so the first
			// entry lands on row 2. An entry that throws still uses up its row.
			int nCount = 0;

			string apatTag = "";
			string cn = "";
			string description = "";
			string apatCPattern = "";
			ArrayList patternlist = null;

			for(int j=0;j<oArr.Count;j++)
			{
				try
				{
					CLdapEntry oLdapEntry = (CLdapEntry)oArr[j];

					nCount++;

					// These are reset for each entry, so an entry without a description or
					// patterns does not inherit the previous entry's values.
					description = "";
					patternlist = null;

					// apatTag and cn are read without a ContainsKey check, unlike description and
					// apatCPattern, so each entry is expected to carry both.
					apatTag = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
					cn = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					if(oLdapEntry.Attributes.ContainsKey("description"))
					{
						description = ((CAttribute)oLdapEntry.Attributes["description"]).Value;
					}
					if(oLdapEntry.Attributes.ContainsKey("apatCPattern"))
					{
						patternlist = ((CAttribute)oLdapEntry.Attributes["apatCPattern"]).getValues();
					}
					
					StringBuilder oPatterns = new StringBuilder();
					// Joins the multi-valued attribute with commas, e.g. ["10*","20*"] becomes
					// "10*,20*". With no apatCPattern the list is null and the cell gets an empty
					// string.
					for(int i=0; patternlist != null && i<patternlist.Count; i++)
					{
						oPatterns.Append((string)patternlist[i]);

						if(i<patternlist.Count-1)
						{
							oPatterns.Append(",");
						}
					}
		
					newWorkSheet.Cells[nCount+1, 1] = ExcelCommon.makeExcelTextData(apatTag);
					newWorkSheet.Cells[nCount+1, 2] = cn;
					newWorkSheet.Cells[nCount+1, 3] = description;
					newWorkSheet.Cells[nCount+1, 4] = ExcelCommon.makeExcelTextData(oPatterns.ToString());

					oFrm.updateProgress("Get", CALL_PATTERN, oArr.Count, j+1, CALL_PATTERN);
				}
				catch (Exception e)
				{
					Trace.WriteLine(e.ToString());
					oFrm.ExceptionMessageBox(e);
				}
			}

			oFrm.updateCategoryProgress("Export", "Event");
			Trace.WriteLine("################### exportPattern End");
		}

		/// <summary>
		/// Parses "&amp;"-separated key=value segments. The first value goes to column 1, and each
		/// later segment is a category and a severity code. For example, "x=A&amp;ldap=131" writes
		/// A to column 1 and ERROR to column 10.
		/// </summary>
		private void prvMakeEventLog(int nCount, string sEventLog, Excel._Worksheet oSheet)
		{
			String test = sEventLog;
			String[] tmp	= test.Split('&');
			string sLogLevel	= "";
			string sLogConst 	= "";
			try
			{
				String tmp0      = tmp[0];
				String[] tmp2 = tmp0.Split('=');
				oSheet.Cells[nCount , 1]	= tmp2[1];

				String[] tmp3	= null;
				int nKey 		= 0;
				for(int i=1;i<tmp.Length;i++)
				{
					tmp3		  	= tmp[i].Split('=');
					sLogLevel 			= tmp3[0];
					sLogConst	  	= tmp3[1];
					// A category missing from m_oCategoryHash gives null here, and
					// Int32.Parse(null) throws. The catch then drops the remaining segments, but
					// cells already written remain.
					nKey			= Int32.Parse((String)m_oCategoryHash[sLogLevel]);
					// A severity code missing from m_oSeverityHash writes a null value into the
					// cell.
					oSheet.Cells[nCount, nKey]		= (String)m_oSeverityHash[sLogConst] ;
				}
			}
			catch(Exception e)
			{
				Debug.WriteLine(e.StackTrace);
			}
		}

		/// <summary>
		/// Expects at least two key=value segments. The first value goes to column 1, and the
		/// second goes upper-cased to column 2, so "a=X&amp;b=true" writes X and TRUE. With only
		/// one segment, column 1 is written before tmp[1] throws and is caught.
		/// </summary>
		private void prvMakeProfile(int nCount, string sProfile, Excel._Worksheet oSheet)
		{
			String test = sProfile;
			String[] tmp	= test.Split('&');			
			try
			{
				String tmp0      	= tmp[0];
				String[] tmp2 		= tmp0.Split('=');
				oSheet.Cells[nCount , 1]	= tmp2[1];

				String tmp1       	= tmp[1];
				String[] tmp3 		= tmp1.Split('=');
				oSheet.Cells[nCount , 2]	= (tmp3[1]).ToUpper();
			}
			catch(Exception e)
			{
				Debug.WriteLine(e.StackTrace);
			}
			
		}

		/// <summary>
		/// Parses "|"-separated name=first$second segments into time span and file size columns:
		/// calllog to 3 and 4, faultlog to 5 and 6, debuglog to 7 and 8. For example,
		/// "calllog=60$1024|faultlog=-1$512" fills column 3 with 60, column 4 with 1024 and column
		/// 6 with 512.
		/// </summary>
		private void prvMakeLogConfig(int nCount, string sLogConfig, Excel._Worksheet oSheet)
		{
			String[] tmpArr      = sLogConfig.Split('|');
			String[] tmp2        = null;
			String[] tmp3	  	 = null;
			String LogConfig 	 = "";
			String LogValue 	 = "";

			// These cells are always on row 1, whatever nCount is, and hold the same text the
			// caller already wrote there.
			oSheet.Cells[ 1, 3]	= "CallLogTimeSpan";
			oSheet.Cells[ 1, 4]	= "CallLogFileSize";
			oSheet.Cells[ 1, 5]	= "FaultLogTimeSpan";
			oSheet.Cells[ 1, 6]	= "FaultLogFileSize";
			oSheet.Cells[ 1, 7]	= "DebugLogTimeSpan";
			oSheet.Cells[ 1, 8]	= "DebugLogFileSize";

			//tmpArr has all logconfig information
			try
			{
				//tmp2	has	s.timespan/s.fileSize
				for(int i=0;i<tmpArr.Length;i++)
				{
					tmp2		  		= ((string)tmpArr[i]).Split('=');
					LogConfig 			= tmp2[0];
					LogValue	  		= tmp2[1];
					tmp3				= LogValue.Split('$');

					// Names other than the three cases are skipped. A segment without "=" or "$"
					// throws, and the remaining segments are dropped.
					switch(LogConfig)
					{
						case "calllog":
						{
							// A value of "-1" marks a setting as unset, and its cell is left
							// empty.
							if(tmp3[0].CompareTo("-1") != 0 )
							oSheet.Cells[ nCount, 3]	= tmp3[0];
							if(tmp3[1].CompareTo("-1") != 0 )
							oSheet.Cells[ nCount, 4]	= tmp3[1] ;
							break;
						}
						case "faultlog":
						{
							if(tmp3[0].CompareTo("-1") != 0 )
							oSheet.Cells[ nCount, 5]	= tmp3[0];
							if(tmp3[1].CompareTo("-1") != 0 )
							oSheet.Cells[ nCount, 6]	= tmp3[1] ;
							break;
						}
						case "debuglog":
						{
							if(tmp3[0].CompareTo("-1") != 0 )
							oSheet.Cells[ nCount, 7]	= tmp3[0];
							if(tmp3[1].CompareTo("-1") != 0 )
							oSheet.Cells[ nCount, 8]	= tmp3[1] ;
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				Debug.WriteLine(e.StackTrace);
			}
		}
	}
}
