/*
 * Reads the "call pattern" and "event config" worksheets of an Excel workbook and writes each data
 * row as an entry through the server node's LDAP connection. Each import method treats row 1 as
 * header names and reads rows 2 to the used row count. For each row it matches the header text to
 * build a Hashtable of CAttribute values, then calls createCommonEntry keyed by apatTag. The tag
 * starts from the value getUid returns and then advances, or it is taken from the row's TagId
 * column when not in Add mode. A missing sheet returns silently; a failure writing one row is
 * shown and the loop goes on, while any other failure ends the method with a message box.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Text;

using weltedex.share;
using weltedex.ldap;
using weltedex.comm;
using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.eventmonitoring
{
	/// <summary>
	/// Excel Import Class
	/// </summary>
	public class ImportEvent
	{
		/// <summary>
		/// Sheet names looked up in the workbook; each is also passed as the category to
		/// updateProgress.
		/// </summary>
		public const string EVENT_CONFIG = "event config";
		public const string CALL_PATTERN = "call pattern";

		/// <summary>
		/// Set once in the constructor; both imports cast its DS to DServer to reach the Ldap
		/// connection.
		/// </summary>
		private MenuNode m_oServerNode = null;

		/// <summary>
		/// Set at the start of each import so the per-row catch blocks can show errors on the form.
		/// </summary>
		private	ExcelExportImport m_oFrm = null;
		/// <summary>
		/// Rebuilt on every importEventConfig call and read only by the module severity columns.
		/// </summary>
		private Hashtable m_oSeverityHash = null;

		public ImportEvent(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}

		public void importCallPattern(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			Excel.Worksheet oSheet;	
			int iRangeCnt, iColCnt;
			string strLastCol;
			Excel.Range objRange;
			System.Array varR1;
			string[] strFixed;
			string strSeq;
			bool bChanged;

			try
			{
				Trace.WriteLine("###### ImportCallPattern Start");
				
				m_oFrm = oFrm;

				// If the sheet is absent, the indexer throws and the method returns without
				// reporting any progress.
				try	{oSheet =(Excel.Worksheet)oWB.Worksheets[CALL_PATTERN];}
				catch(Exception) {return;}

				iRangeCnt = oSheet.UsedRange.Rows.Count;
				
				iColCnt = oSheet.UsedRange.Columns.Count;

				// getExcelHeader turns iColCnt-1 into the last column's name, which bounds every
				// row range read below.
				strLastCol = ExcelCommon.getExcelHeader(iColCnt-1);				
				
				// Row 1 holds the headers; strFixed[k] names the column of strValues[k] in each
				// data row, and headers matching no case are ignored.
				objRange = (Excel.Range)oSheet.get_Range("A1",(strLastCol+"1"));
				varR1 = (System.Array)objRange.Cells.Value2;
				strFixed	=	ExcelCommon.ConvertToStringArray(varR1);

				strSeq = "";
				// Every row without its own tag gets this value, so it must parse as an int for
				// the increment step below.
				strSeq	=	((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CALL_PATTERN), "(apatTag=*)", "apatTag");

				bChanged = false;
				
				// Rows start at 2 after the header row, and row iRangeCnt is the last one read.
				for(int i = 2; i<= iRangeCnt; i++)
				{
					objRange = (Excel.Range)oSheet.get_Range(("A"+i), (strLastCol+i));
					varR1 = (System.Array)objRange.Cells.Value2;
					string[] strValues	=	ExcelCommon.ConvertToStringArray(varR1);

					// Reset for each row so that only a row carrying its own TagId keeps that tag.
					bChanged = false;
					Hashtable hshAttrs = new Hashtable();

					ArrayList	Name				=	new ArrayList();
					ArrayList	Desc				=	new ArrayList();
					ArrayList	Pattern				=	new ArrayList();
				
					for(int k = 0; k<strFixed.Length; k++)
					{
						// Empty cells are skipped, so that row's entry leaves out the matching
						// attribute.
						if(strValues[k] != "")
						{
							switch(strFixed[k])
							{
								case "TagId":

									//Tag ID는 Mat일때는 Update를 하고, Add일 때는 Update를 하지 않는다.

									if(Common.EXCEL_MODE!=Common.EXCEL_IMPORT_MODE_ADD)
									{
										bChanged = true;
										strSeq	= strValues[k];
									}
													
									break;
								case "Name":
									Name.Add(strValues[k]);
									hshAttrs.Add("cn", new CAttribute("cn", Name, true));
									break;
								case "Desc":
									Desc.Add(strValues[k]);
									hshAttrs.Add("description", new CAttribute("description", Desc, true));
									break;
								case "Pattern":
									// For example, "a,b" gives apatCPattern the two values "a" and
									// "b"; parts are not trimmed, so "a, b" gives " b".
									string [] strPatterns = strValues[k].Split(',');
									for(int j=0; j < strPatterns.Length; j++)
									{
										Pattern.Add(strPatterns[j]);														
									}
									hshAttrs.Add("apatCPattern", new CAttribute("apatCPattern", Pattern, true));
									break;
							}
						}
					}

				
					// Added after the column loop, so the tag is either the row's TagId or the
					// running sequence.
					hshAttrs.Add("apatTag", new CAttribute("apatTag", strSeq, true));
					CLdapEntry entry = null;
					try
					{
						// On failure the error is shown and the row still counts toward the
						// sequence and progress.
						entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CALL_PATTERN),"apatTag", strSeq, "apocCPattern", hshAttrs);
					}
					catch(Exception ee)
					{
						this.m_oFrm.ExceptionMessageBox(ee);
					}

					// In Add mode the tag advances after every row: if getUid gave "10", three
					// rows get tags 10, 11 and 12.
					if(Common.EXCEL_MODE==Common.EXCEL_IMPORT_MODE_ADD || !bChanged)
					{
						int iSeq = int.Parse(strSeq);
						iSeq ++;
						strSeq = iSeq.ToString();
					}

					// The total is the number of data rows (iRangeCnt-1), and the label is the
					// row's first cell.
					oFrm.updateProgress("Set",CALL_PATTERN, iRangeCnt-1, i-1, strValues[0]);
				}
				// Reported once after all rows of the sheet are done.
				oFrm.updateCategoryProgress("Import", "Event");
				Trace.WriteLine("###### ImportCallPattern End");
			}
			catch(Exception ee)
			{
				Trace.WriteLine(ee.ToString());
				oFrm.ExceptionMessageBox(ee);
			}			
		}

		public void importEventConfig(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			Excel.Worksheet oSheet;	
			int iRangeCnt, iColCnt;
			string strLastCol;
			Excel.Range objRange;
			System.Array varR1;
			string[] strFixed;
			bool bChanged;
			string strSeq;
			
			try
			{
				Trace.WriteLine("###### ImportEventConfig Start");

				m_oFrm = oFrm;

				try	{oSheet =(Excel.Worksheet)oWB.Worksheets[EVENT_CONFIG];}
				catch(Exception) {return;}

				iRangeCnt = oSheet.UsedRange.Rows.Count;
				
				iColCnt = oSheet.UsedRange.Columns.Count;

				strLastCol = ExcelCommon.getExcelHeader(iColCnt-1);				
				
				objRange = (Excel.Range)oSheet.get_Range("A1",(strLastCol+"1"));
				varR1 = (System.Array)objRange.Cells.Value2;
				strFixed	=	ExcelCommon.ConvertToStringArray(varR1);

				bChanged = false ;

				strSeq = "";
				strSeq	=	((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_EVENT), "(apatTag=*)", "apatTag");

				// Severity names as written in the sheet, mapped to the code strings stored in
				// apatIsEventLog.
				m_oSeverityHash = new Hashtable();
				m_oSeverityHash.Add("EMERGENCY", "128");
				m_oSeverityHash.Add("ERROR", "131");
				m_oSeverityHash.Add("WARNING", "132");
				m_oSeverityHash.Add("INFORMATIONAL", "134");
				m_oSeverityHash.Add("DEBUG", "135");
				m_oSeverityHash.Add("CALL-INFO", "142");
				m_oSeverityHash.Add("CALL-DEBUG", "143");

				for(int i = 2; i<= iRangeCnt; i++)
				{
					bChanged = false;

					objRange = (Excel.Range)oSheet.get_Range(("A"+i), (strLastCol+i));
					varR1 = (System.Array)objRange.Cells.Value2;
					string[] strValues	=	ExcelCommon.ConvertToStringArray(varR1);

					Hashtable hshAttrs = new Hashtable();

					// Each builder becomes one attribute: the profile holds ip and IsLogging, the
					// log list holds ip and the module=code pairs, and the log config holds the
					// log spans and sizes.
					StringBuilder oProfileSB = new StringBuilder();
					StringBuilder oIsEventLogSB = new StringBuilder();
					StringBuilder oEventLogSB = new StringBuilder();

					for(int k = 0; k<strFixed.Length; k++)
					{
						// Log span and size columns pass even when blank so that a blank becomes
						// -1; other blank cells are skipped as in the call-pattern import.
						if(strValues[k] != "" || strFixed[k].EndsWith("LogTimeSpan") || strFixed[k].EndsWith("LogFileSize"))
						{
							switch(strFixed[k])
							{
								case "TagId":

									//Tag ID는 Mat일때는 Update를 하고, Add일 때는 Update를 하지 않는다.
									if(Common.EXCEL_MODE!=Common.EXCEL_IMPORT_MODE_ADD)
									{
										bChanged = true;
										strSeq	= strValues[k];
									}
													
									break;
								case "DeviceIp":
									// Pieces are appended in column order, so the "&" and "|"
									// separators give a well-formed string only when DeviceIp
									// comes before the columns that add separators.
									oProfileSB.Append("ip="+strValues[k]);
									oIsEventLogSB.Append("ip="+strValues[k]);
									break;
								case "IsLogging":
									if(strValues[k] == "")
										oProfileSB.Append ("&IsLogging=FALSE");
									else
									oProfileSB.Append("&IsLogging="+strValues[k].ToLower());
									
									break;
								// With CallLogTimeSpan 7, CallLogFileSize blank, FaultLogTimeSpan
								// 3, FaultLogFileSize 10 and both Debug columns blank, the config
								// becomes "calllog=7$-1|faultlog=3$10|debuglog=-1$-1".
								case "CallLogTimeSpan":
									if(strValues[k].CompareTo("")==0)
										oEventLogSB.Append("calllog=-1");
									else
									oEventLogSB.Append("calllog="+strValues[k]);
									break;
								case "CallLogFileSize":
						 			if(strValues[k].CompareTo("") ==0)
										oEventLogSB.Append("$-1");
									else
									oEventLogSB.Append("$"+strValues[k]);
									break;
								case "FaultLogTimeSpan":
									if(strValues[k].CompareTo("")==0)
										oEventLogSB.Append("|faultlog=-1");
									else
									oEventLogSB.Append("|faultlog="+strValues[k]);
									break;
								case "FaultLogFileSize":
									if(strValues[k].CompareTo("") == 0)
										oEventLogSB.Append("$-1");
									else
									oEventLogSB.Append("$"+strValues[k]);
									break;
								case "DebugLogTimeSpan":
									if(strValues[k].CompareTo("") == 0)
										oEventLogSB.Append("|debuglog=-1");
									else
									oEventLogSB.Append("|debuglog="+strValues[k]);
									break;
								case "DebugLogFileSize":
									if(strValues[k].CompareTo("") == 0)
										oEventLogSB.Append("$-1");
									else
									oEventLogSB.Append("$"+strValues[k]);
									break;
								case "sscp":
									// The lookup is an exact, case-sensitive key match, so "ERROR"
									// appends "&sscp=131".
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&sscp="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "ldap":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&ldap="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "medi":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&medi="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "xapp":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&xapp="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "apsr":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&apsr="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "cctl":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&cctl="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "comn":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&comn="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "prot":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&prot="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "sdpm":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&sdpm="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "srvc":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&srvc="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "test":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&test="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "tefr":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&tefr="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "user":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&user="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "util":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&util="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "xmlp":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&xmlp="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "xivr":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&xivr="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "clog":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&clog="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "pres":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&pres="+(string)m_oSeverityHash[strValues[k]]);
									break;
								case "xcdr":
									if(strValues[k].CompareTo("") != 0) oIsEventLogSB.Append("&xcdr="+(string)m_oSeverityHash[strValues[k]]);
									break;
							}
						}
					}

					// Only builders that received text become attributes, so a sheet without those
					// columns adds none of them.
					if(oProfileSB.Length>0)
						hshAttrs.Add("apatEventMgrProfile", new CAttribute("apatEventMgrProfile", oProfileSB.ToString(), true));

					if(oIsEventLogSB.Length>0)
						hshAttrs.Add("apatIsEventLog", new CAttribute("apatIsEventLog", oIsEventLogSB.ToString(), true));

					if(oEventLogSB.Length>0)
						hshAttrs.Add("apatEventLogConfig", new CAttribute("apatEventLogConfig", oEventLogSB.ToString(), true));

					hshAttrs.Add("apatTag", new CAttribute("apatTag", strSeq, true));
					
					// Debug.WriteLine runs only in builds that define DEBUG.
					Debug.WriteLine(oProfileSB.ToString());
					Debug.WriteLine(oIsEventLogSB.ToString());
					Debug.WriteLine(oEventLogSB.ToString());

					CLdapEntry entry = null;
					try
					{
						// Same call as for call patterns, but under PATH_EVENT with "apocEvent".
						entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_EVENT),"apatTag", strSeq, "apocEvent", hshAttrs);
					}
					catch(Exception ee)
					{
						this.m_oFrm.ExceptionMessageBox(ee);
					}

					// Same rule as the call-pattern import: the tag advances unless a non-Add row
					// supplied its own TagId.
					if(Common.EXCEL_MODE==Common.EXCEL_IMPORT_MODE_ADD || !bChanged)
					{
						int iSeq = int.Parse(strSeq);
						iSeq ++;
						strSeq = iSeq.ToString();
					}

					// Reports progress as (data rows, rows done), labelled with the row's first
					// cell.
					oFrm.updateProgress("Set",EVENT_CONFIG, iRangeCnt-1, i-1, strValues[0]);
				}
				oFrm.updateCategoryProgress("Import", "Event");
				Trace.WriteLine("###### ImportEventConfig End");
			}
			catch(Exception ee)
			{
				Trace.WriteLine(ee.ToString());
				oFrm.ExceptionMessageBox(ee);
			}
		}
	}
}
