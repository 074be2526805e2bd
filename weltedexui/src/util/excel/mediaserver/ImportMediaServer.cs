/*
 * Imports media packages, announcements and holidays from the "package", "announcement" and
 * "holiday" sheets of an Excel workbook into LDAP entries, reached through the DServer behind the
 * menu node. Each import reads row 1 as column names, then walks the data rows and turns each
 * recognised, non-blank cell into a CAttribute in a per-row Hashtable. Package and announcement
 * rows each become one entry, while every holiday row feeds a single multi-valued attribute. The
 * announcement import writes references into package entries already in the directory, so those
 * links form only for packages imported before it. Each import stores its form in m_oFrm for
 * progress and error reporting.
 */
using System;
using System.Text;
using System.Collections;
using Microsoft.Win32;

using System.Windows.Forms;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;

using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.mediaserver
{
    /// <summary>
    /// Holds no per-import state except the server node and the form, so one instance can run the
    /// imports one after another.
    /// </summary>
    class ImportMediaServer
    {
        /// <summary>
        /// Its DS is cast to DServer on every directory call; the imports need a node whose DS is a
        /// DServer.
        /// </summary>
        private MenuNode m_oServerNode = null;
        /// <summary>
        /// Replaced at the start of each import and used by the outer catch blocks to show the
        /// exception.
        /// </summary>
        private ExcelExportImport m_oFrm = null;
        /// <summary>
        /// Only stores the node; no directory access happens until an import method is called.
        /// </summary>
        public ImportMediaServer(MenuNode oServerNode)
        {
            this.m_oServerNode = oServerNode;
        }

        /// <summary>
        /// Creates one package entry per sheet row from row 2 to the last used row, assigns tags as
        /// it goes, and reports progress through oFrm after each row.
        /// </summary>
        public void importPackage(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportPackage Start");
                this.m_oFrm = oFrm;

                Excel.Worksheet wSheet = null;

                int iRows = 0;
                int iCols = 0;

                try
                {
                    // A missing sheet makes this block throw, and the method returns silently
                    // without reporting category progress or showing an error.
                    wSheet = oWB.Worksheets["package"] as Microsoft.Office.Interop.Excel.Worksheet;
                    iRows = wSheet.UsedRange.Rows.Count;
                    iCols = wSheet.UsedRange.Columns.Count;

                    // For ProgressBar
                    int itotal = iRows - 1;
                }
                catch (Exception ex)
                {
                    return;
                }

                // The header row runs from column A to the letter returned for iCols - 1, and each
                // data row is read over the same span so its cells line up with strArray by index.
                String cols = ExcelCommon.getExcelHeader((iCols-1));

                Excel.Range range = wSheet.get_Range("A1", cols + "1");
                Array myvalues = (Array)range.Cells.Value2;
                string[] strArray = ExcelCommon.ConvertToStringArray(myvalues);

                string[] aValue = null;
                // The value read for mdatTag under the package base is the tag given to the first
                // row that does not supply its own TagId.
                string sTagId = ((DServer)this.m_oServerNode.DS).Ldap.getUid(
                                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PACKAGE), "(mdatTag=*)", "mdatTag");
                string sNextTagId = sTagId;
                bool bUpdate = false;
                String sMediaCluster = "";

                ArrayList alMedia = new ArrayList();
                Hashtable ht = new Hashtable();

                //---------------------------------
                // Load MediaCluster Key&ID Map
                //---------------------------------
                Hashtable htMediaCluster = new Hashtable();
                // Maps each media cluster's cn to its mdatTag, so a sheet that names clusters by
                // cn can store the cluster's tag on the package.
                htMediaCluster = Common.LoadIDToHashtable(((DServer)this.m_oServerNode.DS).Ldap, "(objectClass=mdocMediaCluster)",
                                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE), "cn", "mdatTag");

                // Data Loop
                for (int i = 2; i <= iRows; i++)
                {
                    // Reading the whole row range at once gives one Value2 array per row instead
                    // of one COM call per cell.
                    Excel.Range rangeAll = wSheet.get_Range("A" + i.ToString(), cols + i.ToString());
                    Array oValue = (Array)rangeAll.Cells.Value2;
                    aValue = ExcelCommon.ConvertToStringArray(oValue);

                    // These per-row values are reset so that a TagId or attributes from one row
                    // never carry into the next.
                    bUpdate = false;
                    sTagId = sNextTagId;
                    sMediaCluster = "";
                    ht.Clear();

                    for (int j = 0; j < strArray.Length; j++)
                    {
                        // Blank cells are skipped, so the attribute is left out of the entry
                        // instead of being written as an empty value.
                        if (aValue[j] != "")
                        {
                            // Headers that match no case are ignored. Because ht.Add throws on a
                            // key that is already present, a header repeated in row 1 fails the
                            // whole import at that row.
                            switch (strArray[j])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bUpdate = true;
                                        // In non-add modes a TagId cell names the entry this row
                                        // updates; the next row without one takes the next
                                        // computed tag.
                                        sTagId = aValue[j];
                                    }
                                    break;

                                case "MediaCluster":
                                    {
                                        String aKeyValue = aValue[j];
                                        // A cluster name that is not in the map is dropped without
                                        // error, and the package gets no cmatMediaClusterId.
                                        if (htMediaCluster.ContainsKey(aKeyValue))
                                        {
                                            string aIDValue = htMediaCluster[aKeyValue].ToString();
                                            ht.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", aIDValue, false));
                                        }
                                        break;
                                    }

                                case "Version":
                                    {
                                        String aVersion = aValue[j];
                                        ht.Add("mdatPackVersion", new CAttribute("mdatPackVersion", aVersion, false));
                                        break;
                                    }

                                case "Language":
                                    {
                                        String aVersion = aValue[j];
                                        // The stored language is the text form of
                                        // GetMediaLanguageType3's result, not the cell text, which
                                        // matches how the announcement filter compares mdatLang.
                                        ht.Add("mdatLang", new CAttribute("mdatLang", Common.GetMediaLanguageType3(aVersion).ToString(), false));
                                        break;
                                    }

                                case "UpdateTime":
                                    {
                                        String sUpdateTime = aValue[j];
                                        ht.Add("mdatPackUpdateTime", new CAttribute("mdatPackUpdateTime", sUpdateTime, false));
                                        break;
                                    }

                                case "DistributeTime":
                                    {
                                        String sDistributeTime = aValue[j];
                                        ht.Add("mdatPackDistTime", new CAttribute("mdatPackDistTime", sDistributeTime, false));
                                        break;
                                    }

                                case "PackageType":
                                    // Any non-blank PackageType cell stores the fixed value "cm";
                                    // the cell's own text is not used.
                                    ht.Add("apatPackType", new CAttribute("apatPackType", ("cm"), false));
                                    break;

                                case "Description":
                                    {
                                        String aDesc = aValue[j];
                                        ht.Add("description", new CAttribute("description", aDesc, false));
                                        break;
                                    }
                            }
                        }
                    }

                    // Added after the column loop so every entry gets a tag whether or not the
                    // sheet has a TagId column.
                    ht.Add("mdatTag", new CAttribute("mdatTag", sTagId, true));

                    CLdapEntry newEntry;
                    // The returned entry's DN is only used for the progress message.
                    newEntry = ((DServer)this.m_oServerNode.DS).Ldap.createCommonEntry(
                                Common.GetSearchBaseDnText(Common.PATH_MEDIA_PACKAGE), "mdatTag", sTagId, "mdocPackage", ht);

                    // Only rows that used the running tag advance it. Example: the starting tag is
                    // "10" in update mode; a row without TagId gets 10 and the next tag becomes
                    // 11, a row with TagId "3" updates 3 and leaves it at 11, and the next row
                    // without TagId gets 11. A non-numeric tag makes int.Parse throw here.
                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bUpdate)
                    {
                        int key = int.Parse(sTagId);
                        key++;
                        sTagId = key.ToString();
                        sNextTagId = sTagId;
                    }

                    // Reports the current row out of the data rows; with 5 used rows, row 2
                    // reports 1 of 4.
                    oFrm.updateProgress("Data Import", "Media Package", (iRows - 1), (i - 1), newEntry.getDn());
                }

                oFrm.updateCategoryProgress("Import", "Messenger");
                System.Diagnostics.Trace.WriteLine("###### ImportPackage End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                this.m_oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Creates one announcement entry per row and, for each announcement item, adds this row's
        /// tag to the mdatAnnRef list of the matching package.
        /// </summary>
        public void importAnnouncement(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportAnnouncement Start");

                this.m_oFrm = oFrm;

                Excel.Worksheet wSheet = null;

                int iRows = 0;
                int iCols = 0;

                try
                {
                    wSheet = oWB.Worksheets["announcement"] as Microsoft.Office.Interop.Excel.Worksheet;
                    iRows = wSheet.UsedRange.Rows.Count;
                    iCols = wSheet.UsedRange.Columns.Count;

                    int itotal = iRows - 1;
                }
                catch (Exception ex)
                {
                    return;
                }

                String cols = ExcelCommon.getExcelHeader((iCols-1));

                Excel.Range range = wSheet.get_Range("A1", cols + "1");
                Array myvalues = (Array)range.Cells.Value2;
                string[] strArray = ExcelCommon.ConvertToStringArray(myvalues);

                string[] aValue = null;
                // Starting tag for announcements, taken from the announcement base in the same way
                // the package import takes its own.
                string sTagId = ((DServer)this.m_oServerNode.DS).Ldap.getUid(
                                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_ANNOUNCEMENT), "(mdatTag=*)", "mdatTag");

                //---------------------------------
                // Load MediaCluster Key&ID Map
                //---------------------------------
                Hashtable htMediaCluster = new Hashtable();
                htMediaCluster = Common.LoadIDToHashtable(((DServer)this.m_oServerNode.DS).Ldap, "(objectClass=mdocMediaCluster)",
                                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE), "cn", "mdatTag");


                string sNextTagId = sTagId;
                bool bUpdate = false;
                string sMediaCluster = "";
                String sLanguage = "";

                ArrayList alMediaAnnouncement = new ArrayList();
                ArrayList alMediaAnnouncementSchedule = new ArrayList();
                Hashtable ht = new Hashtable();

                for (int i = 2; i <= iRows; i++)
                {
                    Excel.Range rangeAll = wSheet.get_Range("A" + i.ToString(), cols + i.ToString());
                    Array oValue = (Array)rangeAll.Cells.Value2;
                    aValue = ExcelCommon.ConvertToStringArray(oValue);

                    // The two lists are cleared as well as ht because each row builds its
                    // mdatAnnouncement and mdatAnnSchedule values in them.
                    bUpdate = false;
                    sTagId = sNextTagId;
                    sMediaCluster = "";
                    sLanguage = "";
                    alMediaAnnouncement.Clear();
                    alMediaAnnouncementSchedule.Clear();
                    ht.Clear();

                    for (int j = 0; j < strArray.Length; j++)
                    {
                        if (aValue[j] != "")
                        {
                            // Cells are handled left to right. The Announcement case reads
                            // sMediaCluster, sLanguage and sTagId as set so far, so the
                            // MediaCluster, Language and TagId columns must come before it for the
                            // package lookup and the reference to use this row's values.
                            switch (strArray[j])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bUpdate = true;
                                        sTagId = aValue[j];
                                    }
                                    break;

                                case "MediaCluster":
                                    if (htMediaCluster.ContainsKey(aValue[j]))
                                    {
                                        sMediaCluster = htMediaCluster[aValue[j]].ToString();
                                        ht.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", sMediaCluster, false));
                                    }
                                    break;

                                case "Language":
                                    {
                                        sLanguage = aValue[j];
                                        ht.Add("mdatLang", new CAttribute("mdatLang", Common.GetMediaLanguageType3(sLanguage).ToString(), false));
                                        break;
                                    }

                                case "AnnouncementID":
                                    {
                                        String aAnnounId = aValue[j];
                                        ht.Add("mdatAnnounId", new CAttribute("mdatAnnounId", aAnnounId, false));
                                        break;
                                    }
                                case "Props":
                                    {
                                        String aProps = aValue[j];
                                        ht.Add("mdatProps", new CAttribute("mdatProps", aProps, false));
                                        break;
                                    }
                                case "Announcement":
                                    {
                                        String aAnnouncements = aValue[j];
                                        // Items are split on commas without trimming, so a space
                                        // after a comma stays at the start of the next item.
                                        String [] aAnnouncementArray = aAnnouncements.Split(',');
                                            
                                        for (int k = 0; k < aAnnouncementArray.Length; k++){
                                            String sOriginal = aAnnouncementArray[k].ToString();
                                            CAttributeTokenizer token = new CAttributeTokenizer(sOriginal, "&");
                                            // The item is read as '&'-separated key=value pairs,
                                            // the format UpdateLdapInfo builds, and only its
                                            // version is used for the lookup.
                                            String sVersion = token.GetKeyByValue("version", "=");

                                            // Example: cluster "7", language type 1 and version
                                            // "2.0" give
                                            // (&(&(cmatMediaClusterId=7)(mdatLang=1))(mdatPackVersion=2.0)).
                                            // The cluster and version are escaped; the language is
                                            // the converted type.
                                            String filter = "(&(&(cmatMediaClusterId=" + EscapeFilterValue(sMediaCluster) + ")(mdatLang=" + Common.GetMediaLanguageType3(sLanguage) 
                                                            + "))(mdatPackVersion=" + EscapeFilterValue(sVersion) + "))";
                                            ArrayList packages = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory(filter, Common.PATH_MEDIA_PACKAGE);
                                            // When several packages match, only the first one
                                            // returned gets the reference; when none match, no
                                            // package is changed.
                                            if (packages.Count > 0)
                                            {
                                                CLdapEntry packageEntry = (CLdapEntry)packages[0];
                                                Hashtable htAnnouncement = new Hashtable();
                                                // A package that already has references gets the
                                                // full list written back with this tag appended if
                                                // it is not already there; a package without any
                                                // gets a list of this one tag.
                                                if (packageEntry.Attributes.ContainsKey("mdatAnnRef"))
                                                {
                                                    ArrayList announs = new ArrayList();
                                                    ArrayList alArray = ((CAttribute)packageEntry.Attributes["mdatAnnRef"]).getValues();
                                                    announs = alArray;
                                                    // The Contains check keeps the tag from being listed
                                                    // twice when the same sheet is imported again.
                                                    if (!announs.Contains(sTagId))
                                                        announs.Add(sTagId);
                                        
                                                    htAnnouncement.Add("mdatAnnRef", new CAttribute("mdatAnnRef", announs, false));
                                                    ((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(packageEntry.getDn(), htAnnouncement);
                                                }
                                                else
                                                {
                                                    htAnnouncement.Add("mdatAnnRef", new CAttribute("mdatAnnRef", sTagId, false));
                                                    ((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(packageEntry.getDn(), htAnnouncement);
                                                }
                                            }

                                            // Every item is kept on the announcement whether or
                                            // not a package matched, and in the order it appeared
                                            // in the cell.
                                            alMediaAnnouncement.Add(sOriginal);
                                        }

                                        ht.Add("mdatAnnouncement", new CAttribute("mdatAnnouncement", alMediaAnnouncement, false));
                                        break;
                                    }

                                case "Schedule":
                                    {
                                        String aSchedules = aValue[j];
                                        // Each comma-separated part becomes its own schedule
                                        // value, untrimmed, in cell order.
                                        String[] aScheduleArray = aSchedules.Split(',');

                                        for (int k = 0; k < aScheduleArray.Length; k++)
                                        {
                                            alMediaAnnouncementSchedule.Add(aScheduleArray[k].ToString());
                                        }
                                        ht.Add("mdatAnnSchedule", new CAttribute("mdatAnnSchedule", alMediaAnnouncementSchedule, false));

                                    }
                                    break;
                            }
                        }
                    }

                    ht.Add("mdatTag", new CAttribute("mdatTag", sTagId, true));

                    CLdapEntry newEntry;
                    // Package references above have already been written by this point, so a
                    // failure here leaves them in place without the announcement entry.
                    newEntry = ((DServer)this.m_oServerNode.DS).Ldap.createCommonEntry(
                                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_ANNOUNCEMENT), "mdatTag", sTagId, "mdocAnnouncement", ht);

                    // Uses the same tag scheme as the package import: only rows without their own
                    // TagId, or every row in add mode, advance the running tag.
                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bUpdate)
                    {
                        int key = int.Parse(sTagId);
                        key++;
                        sTagId = key.ToString();
                        sNextTagId = sTagId;
                    }

                    oFrm.updateProgress("Data Import", "Media Package", (iRows - 1), (i - 1), newEntry.getDn());
                }
                oFrm.updateCategoryProgress("Import", "Messenger");
                System.Diagnostics.Trace.WriteLine("###### ImportAnnouncement End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                this.m_oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Gathers the Holiday cells of all data rows into one list and writes it as mdatHoliday on
        /// a single holiday entry instead of creating an entry per row.
        /// </summary>
        public void importHoliday(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportHoliday Start");
                this.m_oFrm = oFrm;

                Excel.Worksheet wSheet = null;

                int iRows = 0;
                int iCols = 0;

                try
                {
                    wSheet = oWB.Worksheets["holiday"] as Microsoft.Office.Interop.Excel.Worksheet;
                    iRows = wSheet.UsedRange.Rows.Count;
                    iCols = wSheet.UsedRange.Columns.Count;

                    // For ProgressBar
                    int itotal = iRows - 1;
                }
                catch (Exception ex)
                {
                    return;
                }

                String cols = ExcelCommon.getExcelHeader((iCols-1));
                Excel.Range range = wSheet.get_Range("A1", cols + "1");
                Array myvalues = null;
                String[] strArray = null;

                String cellValue = "";

                // When the sheet uses one column, A1:A1 is a single cell and Value2 is a scalar,
                // so the cast to Array throws. strArray stays null and each row is then read as a
                // single value.
                try
                {
                    myvalues = (Array)range.Cells.Value2;
                    strArray = ExcelCommon.ConvertToStringArray(myvalues);
                }
                catch (Exception ex)
                {
                    cellValue = range.Cells.Value2.ToString();
                }

                string[] aValue = null;
                ArrayList alHoliday = new ArrayList();
                Hashtable ht = new Hashtable();
                // Not reset per row, so in non-add mode the last TagId found in the sheet chooses
                // the entry that is written.
                string sTagId = "";

                // A sheet with only a header row writes nothing, but category progress is still
                // reported.
                if (iRows >= 2)
                {
                    for (int i = 2; i <= iRows; i++)
                    {
                        Excel.Range rangeAll = wSheet.get_Range("A" + i.ToString(), cols + i.ToString());
                        Array oValue = null;
                        String aValues = "";

                        // With headers, only the Holiday column is collected; in the single-column
                        // case every non-blank row value counts as a holiday.
                        if (strArray != null)
                        {
                            oValue = (Array)rangeAll.Cells.Value2;
                            aValue = ExcelCommon.ConvertToStringArray(oValue);
                        }
                        else
                        {
                            aValues = rangeAll.Cells.Value2.ToString();
                        }

                        if (strArray != null)
                        {
                            for (int j = 0; j < strArray.Length; j++)
                            {
                                if (aValue[j] != "")
                                {
                                    switch (strArray[j])
                                    {
                                        case "TagId":
                                            if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                            {
                                                sTagId = aValue[j];
                                            }
                                            break;

                                        case "Holiday":
                                            alHoliday.Add(aValue[j]);
                                            break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (aValues != "")
                            {
                                alHoliday.Add(aValues);
                            }
                        }
                    }

                    // Falls back to tag "1" when no TagId was read, which always happens in add
                    // mode and in the single-column case.
                    if (sTagId == "")
                        sTagId = "1";

                    // The whole list goes into one multi-value update on mdatTag=<tag> under
                    // PATH_MEDIA_HOLIDAY, which is used as it stands rather than through
                    // GetSearchBaseDnText.
                    ht.Add("mdatHoliday", new CAttribute("mdatHoliday", alHoliday, false));
                    ((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue("mdatTag=" + sTagId + "," + Common.PATH_MEDIA_HOLIDAY, ht);
                }

                oFrm.updateCategoryProgress("Import", "Messenger");
                System.Diagnostics.Trace.WriteLine("###### ImportHoliday End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                this.m_oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Escapes the characters that have meaning inside an LDAP search filter as a backslash and
        /// two hex digits, so a cell value cannot change the structure of the filter. Example:
        /// "a(b)*" becomes "a\28b\29\2a".
        /// </summary>
        private static String EscapeFilterValue(String sValue)
        {
            // Null and empty strings are returned unchanged, so an unset cluster puts an empty
            // value into the filter.
            if (String.IsNullOrEmpty(sValue))
                return sValue;

            StringBuilder sb = new StringBuilder();
            foreach (char c in sValue)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds an announcement item as '&amp;'-joined key=value pairs in a fixed order, the same
        /// format the Announcement column is split into. Example: nAnnNum 3 and sVersion "1.2" give
        /// a string that starts "id=3&amp;original=" and includes "&amp;version=1.2". Values are
        /// appended without escaping.
        /// </summary>
        private String UpdateLdapInfo(int nAnnNum, String sOriginal, String sActive, int nMediaType, String sFileName, String sVersion,
                                           String sPackageId, String sPath, String sDisplayName, String sUploadedTime) 
        {
		        Hashtable attrs = new Hashtable();
		        StringBuilder sbData = new StringBuilder();

                sbData.Append("id=" + nAnnNum);
                sbData.Append("&original=" + sOriginal);
                sbData.Append("&active=" + sActive);
                sbData.Append("&media_type=" + nMediaType);
                sbData.Append("&file_name=" + sFileName);
                sbData.Append("&version=" + sVersion);
                sbData.Append("&package_id=" + sPackageId);
                sbData.Append("&path=" + sPath);
                sbData.Append("&display_name=" + sDisplayName);
                sbData.Append("&uploaded_time=" + sUploadedTime);

                return sbData.ToString();
        }
    }
}
