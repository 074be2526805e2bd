/*
 * Writes media-server configuration read from LDAP into an Excel workbook, one new worksheet per
 * table. Each public method adds a sheet, writes a bold header row and renames the sheet. The
 * package and announcement methods then search LDAP by object class and write one row per entry
 * from row 2 down. An error on a single entry is shown through the ExcelExportImport form and the
 * loop moves on, and each method reports progress to that form when done. The holiday method only
 * sets up its sheet and headers before reporting progress.
 */
using System;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.sscp.provider;
using weltedex.ldap;

namespace weltedex.ui.util.excel.mediaserver
{
	/// <summary>
	/// excel export 기능을 가진 class
	/// </summary>
	internal class ExportMediaServer
	{
		/// <summary>
		/// Server node whose DS is cast to DServer to reach its LDAP connection for searches and
		/// name lookups.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;

		public ExportMediaServer(weltedex.share.MenuNode oServerNode)
		{	
			m_oServerNode = oServerNode;
		}
	
		// 편성테이블(Package) export로드
		public void exportPackage(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			System.Diagnostics.Trace.WriteLine("################### exportPackage Start");

			Excel.Worksheet workSheet = null;
			// Worksheets.Add with every argument missing inserts a new sheet, which is then
			// fetched again from the collection by the name Excel gave it.
			workSheet = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
			workSheet = (Microsoft.Office.Interop.Excel.Worksheet)oWB.Worksheets[workSheet.Name];
			
			workSheet.Cells[1,1] = "TagId";
			workSheet.Cells[1,2] = "MediaCluster";
			workSheet.Cells[1,3] = "Version";
			workSheet.Cells[1,4] = "Language";
			workSheet.Cells[1,5] = "UpdateTime";
			workSheet.Cells[1,6] = "DistributeTime";
			workSheet.Cells[1,7] = "PackageType";
			workSheet.Cells[1,8] = "Description";
			workSheet.get_Range("A1", "H1").Font.Bold = true; 
			
			// The sheet is renamed after the headers are written.
			workSheet.Name = "package";

			// Row 1 holds the headers, and the index is bumped before each entry is read, so the
			// first entry lands on row 2.
			int iRecordIdx = 1;
			string sTagId;
			string sMediaClusterName;
			string sVersion;
			string sLane;
			string sUpdateTime;
			string sDistTime;
			string sPackType;
			string sDesc;

			// Every mdocPackage entry found under the base DN built from PATH_MEDIA_PACKAGE
			// becomes one row.
			ArrayList oPackageArray = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=mdocPackage)" , Common.GetSearchBaseDnText(Common.PATH_MEDIA_PACKAGE));
			for(int i=0; i<oPackageArray.Count; i++)
			{
				try
				{
					// Reset on each pass so an attribute missing from this entry gives an empty
					// cell rather than the previous entry's value.
					sTagId = "";
					sMediaClusterName = "";
					sVersion = "";
					sLane = "";
					sUpdateTime = "";
					sDistTime = "";
					sPackType= "";
					sDesc = "";
					
					// Incremented before any attribute is read, so an entry that throws leaves its
					// row blank and later entries still take one row each.
					iRecordIdx = iRecordIdx + 1;
					CLdapEntry oEntry = (CLdapEntry)oPackageArray[i];
					if(oEntry.Attributes.ContainsKey("mdatTag"))
					{
						sTagId = ((CAttribute)oEntry.Attributes["mdatTag"]).Value;
					}
					
					if(oEntry.Attributes.ContainsKey("cmatMediaClusterId"))
					{
						// The stored cluster id is turned into the name for column 2 by
						// Common.LoadNameForProperty, given mdatTag, the id, cn and the media
						// preference path.
						string sClusterId = ((CAttribute)oEntry.Attributes["cmatMediaClusterId"]).Value;
						sMediaClusterName = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "mdatTag", sClusterId , "cn" , Common.PATH_MEDIA_PREFERENCE);
					}
					
					if(oEntry.Attributes.ContainsKey("mdatPackVersion"))
					{
						sVersion = ((CAttribute)oEntry.Attributes["mdatPackVersion"]).Value;
					}
					
					if(oEntry.Attributes.ContainsKey("mdatLang"))
					{
						// The language is stored as a number; Int32.Parse throws on other text,
						// and the catch below reports it for this entry only.
						sLane = Common.GetMediaLanguage(Int32.Parse(((CAttribute)oEntry.Attributes["mdatLang"]).Value));
					}

					if(oEntry.Attributes.ContainsKey("mdatPackUpdateTime"))
					{
						sUpdateTime = ((CAttribute)oEntry.Attributes["mdatPackUpdateTime"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("mdatPackDistTime"))
					{
						sDistTime = ((CAttribute)oEntry.Attributes["mdatPackDistTime"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("apatPackType"))
					{
						sPackType = ((CAttribute)oEntry.Attributes["apatPackType"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("description"))
					{
						sDesc = ((CAttribute)oEntry.Attributes["description"]).Value;
					}

					// Tag and time values go through ExcelCommon.makeExcelTextData, while the
					// other columns are written as plain strings.
					workSheet.Cells[iRecordIdx,1] = ExcelCommon.makeExcelTextData(sTagId);
					workSheet.Cells[iRecordIdx,2] = sMediaClusterName;
					workSheet.Cells[iRecordIdx,3] = sVersion;
					workSheet.Cells[iRecordIdx,4] = sLane;
					workSheet.Cells[iRecordIdx,5] = ExcelCommon.makeExcelTextData(sUpdateTime);
					workSheet.Cells[iRecordIdx,6] = ExcelCommon.makeExcelTextData(sDistTime);
					workSheet.Cells[iRecordIdx,7] = sPackType;
					workSheet.Cells[iRecordIdx,8] = sDesc;
				}
				catch(Exception ex)
				{
					// Per-entry failures are traced and shown through the form, then the loop
					// continues with the next entry.
					System.Diagnostics.Trace.WriteLine(ex.ToString());
					oFrm.ExceptionMessageBox(ex);
				}
			}

			// Called once per sheet after all entries, whether or not some of them failed.
			oFrm.updateCategoryProgress("Export", "Messenger");
			System.Diagnostics.Trace.WriteLine("################### exportPackage End");
		}
		
		// 공지테이블(Announcement) export로드
		public void exportAnnouncement(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			System.Diagnostics.Trace.WriteLine("################### exportAnnouncement Start");

			Excel.Worksheet workSheet = null;
			workSheet = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
			workSheet = (Microsoft.Office.Interop.Excel.Worksheet)oWB.Worksheets[workSheet.Name];
			
			workSheet.Cells[1,1] = "TagId";
			workSheet.Cells[1,2] = "MediaCluster";
			workSheet.Cells[1,3] = "Language";
			workSheet.Cells[1,4] = "AnnouncementID";
			workSheet.Cells[1,5] = "Props";
			workSheet.Cells[1,6] = "Announcement";
			workSheet.Cells[1,7] = "Schedule";
			workSheet.get_Range("A1", "G1").Font.Bold = true; 
			
			workSheet.Name = "announcement";

			int iRecordIdx = 1;
			string sTagId;
			string sMediaClusterName;
			string sLane;
			string sAnnounceID;
			string sProps;
			StringBuilder sbAnnouncementArray = new StringBuilder();
			StringBuilder sbScheduleArray = new StringBuilder();

			// Same pattern as the package sheet, but over mdocAnnouncement entries and with two
			// multi-valued columns.
			ArrayList oAnnouncementArray = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=mdocAnnouncement)" , Common.GetSearchBaseDnText(Common.PATH_MEDIA_ANNOUNCEMENT));
			for(int i=0; i<oAnnouncementArray.Count; i++)
			{
				try
				{
					sTagId = "";
					sMediaClusterName = "";
					sLane = "";
					sAnnounceID = "";
					sProps = "";
					// Empties the builders shared across entries so one entry's values don't leak
					// into the next row.
					sbAnnouncementArray.Remove(0, sbAnnouncementArray.Length);
					sbScheduleArray.Remove(0, sbScheduleArray.Length);
					
					iRecordIdx = iRecordIdx + 1;
					CLdapEntry oEntry = (CLdapEntry)oAnnouncementArray[i];
					if(oEntry.Attributes.ContainsKey("mdatTag"))
					{
						sTagId = ((CAttribute)oEntry.Attributes["mdatTag"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("cmatMediaClusterId"))
					{
						string sClusterId = ((CAttribute)oEntry.Attributes["cmatMediaClusterId"]).Value;
						sMediaClusterName = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "mdatTag", sClusterId , "cn" , Common.PATH_MEDIA_PREFERENCE);
					}

					if(oEntry.Attributes.ContainsKey("mdatLang"))
					{
						sLane = Common.GetMediaLanguage(Int32.Parse(((CAttribute)oEntry.Attributes["mdatLang"]).Value));
					}

					if(oEntry.Attributes.ContainsKey("mdatAnnounId"))
					{
						sAnnounceID = ((CAttribute)oEntry.Attributes["mdatAnnounId"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("mdatProps"))
					{
						sProps = ((CAttribute)oEntry.Attributes["mdatProps"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("mdatAnnouncement"))
					{
						ArrayList oValues = ((CAttribute)oEntry.Attributes["mdatAnnouncement"]).getValues();
						// Multi-valued attributes are joined with commas, e.g. values a, b and c
						// give "a,b,c"; the length check keeps a comma off the front.
						for(int j=0; j<oValues.Count; j++)
						{
							if(sbAnnouncementArray.Length > 0)
							{
								sbAnnouncementArray.Append(",");
							}
							sbAnnouncementArray.Append(oValues[j].ToString());
						}
					}

					if(oEntry.Attributes.ContainsKey("mdatAnnSchedule"))
					{
						ArrayList oValues = ((CAttribute)oEntry.Attributes["mdatAnnSchedule"]).getValues();
						for(int j=0; j<oValues.Count; j++)
						{
							if(sbScheduleArray.Length > 0)
							{
								sbScheduleArray.Append(",");
							}
							sbScheduleArray.Append(oValues[j].ToString());
						}
					}
			
					workSheet.Cells[iRecordIdx,1] = ExcelCommon.makeExcelTextData(sTagId);
					workSheet.Cells[iRecordIdx,2] = sMediaClusterName;
					workSheet.Cells[iRecordIdx,3] = sLane;
					workSheet.Cells[iRecordIdx,4] = sAnnounceID;
					workSheet.Cells[iRecordIdx,5] = sProps;
					workSheet.Cells[iRecordIdx,6] = sbAnnouncementArray.ToString();
					workSheet.Cells[iRecordIdx,7] = sbScheduleArray.ToString();
				}
				catch(Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.ToString());
					oFrm.ExceptionMessageBox(ex);
				}
			}

			oFrm.updateCategoryProgress("Export", "Messenger");
			System.Diagnostics.Trace.WriteLine("################### exportAnnouncement End");
		}
		
		// Holiday테이블(Holiday) export로드
		public void exportHoliday(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			// Sets up the holiday sheet with a two-column header row and renames it; no LDAP
			// entries are read, so only the header row is written.
			System.Diagnostics.Trace.WriteLine("################### exportHoliday Start");

			Excel.Worksheet workSheet = null;
			workSheet = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
			workSheet = (Microsoft.Office.Interop.Excel.Worksheet)oWB.Worksheets[workSheet.Name];
			
			workSheet.Cells[1,1] = "TagId";
			workSheet.Cells[1,2] = "Holiday";
			workSheet.get_Range("A1", "B1").Font.Bold = true; 
			
			workSheet.Name = "holiday";

			int iRecordIdx = 1;
			string sTagId;

			oFrm.updateCategoryProgress("Export", "Messenger");
			System.Diagnostics.Trace.WriteLine("################### exportHoliday End");
		}
	}
}
