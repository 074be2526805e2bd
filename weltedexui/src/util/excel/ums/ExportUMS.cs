/*
 * Adds a worksheet named "ums profile" to the export workbook and fills it from the directory. It
 * writes a bold two-column header, then one row for each umatProps value of every entry under the
 * UMS global configuration that has a umatTag. Any error is traced and shown through the export
 * form rather than thrown, and rows already written stay in the sheet.
 */
using System;
using System.Collections;

using Excel = Microsoft.Office.Interop.Excel;

using weltedex.ldap;
using weltedex.comm;
using weltedex.share;

namespace weltedex.ui.util.excel.ums
{
	/// <summary>
	/// UMS - export class: the sheet that ImportUMS reads back
	/// </summary>
	internal class ExportUMS
	{
		private MenuNode m_oServerNode;

		public ExportUMS(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}

		/// <summary>
		/// Writes the "ums profile" sheet: one row per umatProps value of each UMS global
		/// configuration entry, with the entry's tag in the TagId column.
		/// </summary>
		public void exportUMSProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			try
			{
				System.Diagnostics.Trace.WriteLine("###### ExportUMSProfile Start");

				// With every argument missing, Add puts the new sheet before the active one and
				// activates it, which is why ActiveSheet on the next line is the new sheet.
				oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
				Excel.Worksheet oSheet = (Excel.Worksheet)oWB.ActiveSheet;
				oSheet.Cells[1, 1] = "TagId";
				oSheet.Cells[1, 2] = "UMSProfile";
				oSheet.get_Range("A1", "B1").Font.Bold = true;
				oSheet.Name = "ums profile";

				int iRow = 2;
				ArrayList oEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(umatTag=*)", Common.GetSearchBaseDnText(Common.PATH_UMS_GLOBAL_CONFIG));
				for (int i = 0; i < oEntries.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntries[i];
					// Entries without either attribute are skipped rather than written with
					// blanks.
					if (!oEntry.Attributes.ContainsKey("umatTag") || !oEntry.Attributes.ContainsKey("umatProps"))
						continue;
					string sTagId = ((CAttribute)oEntry.Attributes["umatTag"]).Value;
					ArrayList oProps = ((CAttribute)oEntry.Attributes["umatProps"]).Values;
					// An entry with tag T and three umatProps values writes three rows, each
					// repeating T in column A.
					for (int j = 0; j < oProps.Count; j++)
					{
						oSheet.Cells[iRow, 1] = ExcelCommon.makeExcelTextData(sTagId);
						oSheet.Cells[iRow, 2] = ExcelCommon.makeExcelTextData((string)oProps[j]);
						iRow++;
					}
				}

				oFrm.updateCategoryProgress("Export", "Messenger");
				System.Diagnostics.Trace.WriteLine("###### ExportUMSProfile End");
			}
			catch (Exception oEx)
			{
				System.Diagnostics.Trace.WriteLine(oEx.ToString());
				oFrm.ExceptionMessageBox(oEx);
			}
		}
	}
}
