/*
 * Imports the "ums profile" worksheet into the directory. Row 1 names the columns, and from row 2
 * onward the values in the UMSProfile column are collected, while a TagId column picks which
 * umatTag entry under Common.PATH_UMS_GLOBAL_CONFIG receives them. The whole list is written in
 * one call as the multi-valued umatProps attribute, and then the parent form's progress is
 * advanced. If the header cannot be read as an array, each non-empty cell becomes a profile
 * instead. Errors after the sheet lookup are traced and shown through the parent form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using Excel = Microsoft.Office.Interop.Excel;

using weltedex.ldap;
using weltedex.comm;
using weltedex.share;

namespace weltedex.ui.util.excel.ums
{
	/// <summary>
	/// UMS - インポートクラス
	/// </summary>
	internal class ImportUMS
	{
		private MenuNode m_oServerNode;
		private ExcelExportImport m_oFrm;

		public ImportUMS(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}
		
		/// <summary>
		/// UMSプロファイルインポート処理
		/// </summary>
		/// <param name="oWB">ワークブック</param>
		/// <param name="oFrm">親フォーム</param>
		public void importUMSProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			try
			{
				System.Diagnostics.Trace.WriteLine("###### ImportUMSProfile Start");

				m_oFrm = oFrm;

				// シートを取得
				Excel.Worksheet oSheet = null;
				int iRowCnt = 0;
				int iColCnt = 0;
				try
				{
					// Indexing a sheet that does not exist throws, so the catch returns quietly
					// with nothing written and no progress update.
					oSheet = (Excel.Worksheet)oWB.Worksheets["ums profile"];

					// シートから有効データ領域を取得(行とデータ格納列数の取得)
					iRowCnt = oSheet.UsedRange.Rows.Count;
					iColCnt = oSheet.UsedRange.Columns.Count;
				}
				catch (Exception)
				{
					//sheetが存在しない
					return;
				}

                /**********************************/
				// UMSProfileシートの情報取込み処理
                /**********************************/
                const int PROFILE_DATA_ROW = 2;
                string lastCol = ExcelCommon.getExcelHeader(iColCnt - 1);

                Excel.Range oHeader = oSheet.get_Range("A1", lastCol+"1");
                Array arrHeadinngValue = null;
                string[] arrHeadingVal = null;
                string oHeadValue = "";

				try
				{
                    arrHeadinngValue = (Array)oHeader.Cells.Value2;
                    arrHeadingVal = ExcelCommon.ConvertToStringArray(arrHeadinngValue);

				}
				catch (Exception)
				{
					// A one-cell header yields a scalar rather than an Array, so the cast above
					// throws. arrHeadingVal then stays null, which switches every row below to
					// single-value mode.
					oHeadValue = oHeader.Cells.Value2.ToString();
				}

                //間隔情報取得
                string[] strSplitSec = null;
                ArrayList ProfileList = new ArrayList();
                Hashtable htProps = new Hashtable();
				string oTagId="";

                for (int iRow = PROFILE_DATA_ROW; iRow <= iRowCnt; iRow++)
				{
                    Excel.Range oProfileData = oSheet.get_Range("A" + iRow.ToString(), lastCol + iRow.ToString());
                    Array arrValue = null;
					string oValue="";

                    if (arrHeadingVal != null)
					{
						//複数データの時
                        arrValue = (Array)(oProfileData.Cells.Value2);
                        strSplitSec = ExcelCommon.ConvertToStringArray(arrValue);
					}
					else
					{
						//単数データの時
						oValue = Convert.ToString((object)oProfileData.Cells.Value2);
					}
					
					if (arrHeadingVal != null)
					{
						for (int i = 0; i < arrHeadingVal.Length; i++)
						{

                            if (strSplitSec[i] != "")
							{
								switch (arrHeadingVal[i])
								{
                                    case "TagId":
                                        // In add mode the sheet's tag is ignored and the default
                                        // applies; otherwise the last non-empty TagId in the sheet
                                        // wins.
                                        if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
										{
											oTagId = strSplitSec[i];
										}
                                        break;

                                    case "UMSProfile":
                                        ProfileList.Add(strSplitSec[i]);
                                        break;
								}
							}
						}
					}
					else
					{
						if (oValue != "")
                            ProfileList.Add(oValue);
					}
				}

                // Example: TagId cells are empty (or add mode is set) and profiles a and b sit in
                // rows 2 and 3, which gives umatTag=1 with umatProps holding a and b.
                if (oTagId == "") oTagId = "1";

                htProps.Add("umatProps", new CAttribute("umatProps", ProfileList, false));
				((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(string.Concat("umatTag=", oTagId, ",", Common.PATH_UMS_GLOBAL_CONFIG), htProps);

                //カテゴリ更新
                oFrm.updateCategoryProgress("Import", "Messenger");


				System.Diagnostics.Trace.WriteLine("###### ImportUMSProfile End");
			}
			catch (Exception oEx)
			{
				System.Diagnostics.Trace.WriteLine(oEx.ToString());
				oFrm.ExceptionMessageBox(oEx);
			}
		}
	}
}
