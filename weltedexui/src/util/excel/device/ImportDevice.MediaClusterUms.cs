/*
 * Reads three worksheets of an Excel workbook and writes their rows as directory entries: media
 * server clusters, UMS server devices and UMS server clusters. Each method finds its sheet by name
 * and reads row 1 as headers. It turns every later row into a hashtable of attributes keyed by
 * attribute name and hands it to the directory client reached through m_oServerNode. The cluster
 * imports create or update entries under a preference path, then write the new cluster tag into
 * each profile listed in the row. The device import creates device entries and finally stores the
 * advanced tag and count in an entry counter. Any exception outside the guarded spots ends the
 * method with a trace line and a message box on the form.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;

using weltedex.share;
using weltedex.comm;
using weltedex.ldap;
using weltedex.ui.search;
using weltedex.ui.util;
using weltedex.ui.util.excel;

namespace weltedex.ui.util.excel.device
{
    public partial class ImportDevice
    {

        /// <summary>
        /// Imports the "ms cluster" sheet. Each data row becomes a mdocMediaCluster entry, except a
        /// row named "default", which updates an existing entry. Every media profile tag listed in
        /// the row's MediaServer cell then gets the row's cluster tag as cmatMediaClusterId.
        /// </summary>
        public void ImportMediaServerCluster(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Any exception outside the sheet lookup and the per-profile update lands in the outer
            // catch and stops the import at that row; nothing this method did for earlier rows is
            // undone here.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportMediaServerCluster Start");
                // Stores the form on the instance so that other members of this partial class can
                // reach it during the import.
                this.m_oFrm = oFrm;

                Excel.Worksheet oWS = null;
                int nRows = 0;
                int nCols = 0;
                int nTotalRows = 0;
                try
                {
                    // Indexing Worksheets by a name that does not exist throws, so a workbook
                    // without this sheet ends up in the catch below and the import is skipped
                    // without a message.
                    oWS = (Excel.Worksheet)oWB.Worksheets["ms cluster"];
                    nRows = oWS.UsedRange.Rows.Count;
                    nCols = oWS.UsedRange.Columns.Count;

                    nTotalRows = nRows - 1; // 첫번째 Row는 Header
                }
                catch (Exception e1)
                {
                    // Sheet가 없으면 리턴.
                    return;
                }

                // Builds the header range from column A to the column named for the zero-based
                // index of the last used column, so headers and row cells cover the same width.
                string stexcelHeader = ExcelCommon.getExcelHeader(nCols - 1);
                Excel.Range objHeaderRange = oWS.get_Range("A1", stexcelHeader + "1");
                // Value2 of a multi-cell range is an object array, which ConvertToStringArray
                // flattens so that index j of the header array matches index j of each row array.
                Array objHeaderAryData = ((Array)objHeaderRange.Cells.Value2);
                string[] stHeaderAryData = ExcelCommon.ConvertToStringArray(objHeaderAryData);
                string[] stAryData = null;

                bool bIsEditRecord = false;
                string stName = "";
                string stDesc = "";
                System.Text.StringBuilder sbMSList = new System.Text.StringBuilder();// "mdatMSList";

                #region MediaServer Tag Id <-> Device name map 

                // Maps device cn to apatTag for media server devices, filtered by apatModelT 12.
                // Only the first entry with a given cn is kept.
                Hashtable htDeviceNameIdPair = new Hashtable();

                string search = "(&(objectClass=apocDevice)(apatModelT=12))";

                ArrayList aList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(search, Common.GetSearchBaseDnText(Common.PATH_DEVICES));
                for (int j = 0; j < aList.Count; j++)
                {
                    CLdapEntry entry = ((CLdapEntry)aList[j]);
                    string apatTag = ((CAttribute)entry.Attributes["apatTag"]).Value;
                    string cn = ((CAttribute)entry.Attributes["cn"]).Value;

                    if (htDeviceNameIdPair.ContainsKey(cn) == false)
                    {
                        htDeviceNameIdPair.Add(cn, apatTag);
                    }
                }

                #endregion

                string stTempTagId = "";
                // Asks the directory for a starting tag under the media preference path based on
                // the existing mdatTag values. The loop parses it as an integer, so a non-numeric
                // result ends the import at the first created row.
                stTempTagId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE), "(mdatTag=*)", "mdatTag");
                string stNextTagId = stTempTagId;

                // Row 1 holds the headers, so data starts at row 2. With nRows of 1 the loop never
                // runs.
                for (int i = 2; i <= nRows; i++)
                {
                    Excel.Range range = oWS.get_Range("A" + i.ToString(), stexcelHeader + i.ToString());
                    Array oValueArray = ((Array)range.Cells.Value2);

                    stAryData = ExcelCommon.ConvertToStringArray(oValueArray);

                    // Per-row state is reset here so that values from the previous row never leak
                    // into this one. By default each row uses the running next tag.
                    bIsEditRecord = false;
                    stTempTagId = stNextTagId;
                    stName = "";
                    stDesc = "";
                    // Emptied rather than recreated, so it holds only this row's MediaServer text
                    // when the profile update below runs.
                    sbMSList.Remove(0, sbMSList.Length);

                    // A new table for each row. A header that appears twice makes Add throw on the
                    // second non-empty cell, and that ends the whole import.
                    Hashtable htAttributes = new Hashtable();

                    for (int j = 0; j < stHeaderAryData.Length; j++)
                    {
                        // Empty cells add nothing, so a blank Name leaves stName empty and no cn
                        // attribute is set.
                        if (stAryData[j] != "")
                        {
                            // Headers must match these strings exactly, case included. Columns
                            // with any other header are ignored.
                            switch (stHeaderAryData[j])
                            {
                                case "TagId":
                                    // In add mode the sheet's TagId is ignored and the running tag
                                    // is used. In other modes a non-empty TagId names the entry to
                                    // write.
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsEditRecord = true;
                                        stTempTagId = stAryData[j];
                                    }
                                    break;
                                case "Name":
                                    stName = stAryData[j];
                                    htAttributes.Add("cn", new CAttribute("cn", stName, true));
                                    break;
                                case "Desc":
                                    stDesc = stAryData[j];
                                    htAttributes.Add("description", new CAttribute("description", stDesc, false));
                                    break;
                                case "MediaServer":
                                    string data = stAryData[j];

                                    // The cell text is kept whole, for example "5,7", both as the
                                    // mdatMSList value and for the split into profile tags further
                                    // down.
                                    sbMSList.Append(data);
                                    htAttributes.Add("mdatMSList", new CAttribute("mdatMSList", sbMSList.ToString(), false));

                                    break;
                            }

                        }

                    }

                    // The "default" row is not created. It is written into the existing entry with
                    // this row's tag, and it neither advances the running tag nor reports
                    // progress.
                    if (stName.CompareTo("default") == 0)
                    {
                        // This DN is built from the raw preference path, without the
                        // GetSearchBaseDnText conversion used for the create call below.
                        string stDn = "mdatTag=" + stTempTagId + "," + Common.PATH_MEDIA_PREFERENCE;
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(stDn, htAttributes);
                    }
                    else
                    {
                        // The tag is added only for created entries, since the default row's tag
                        // is already part of its DN.
                        htAttributes.Add("mdatTag", new CAttribute("mdatTag", stTempTagId, true));

                        CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE),
                            "mdatTag", stTempTagId, "mdocMediaCluster", htAttributes);

                        // The next row without a TagId takes the tag above every tag written so
                        // far: a row's own TagId outside add mode may lie below or above it.
                        {
                            // Example: running next tag 10. A row with TagId 5 gives 6 and keeps
                            // 10. A row with TagId 20 gives 21, so the next untagged row gets 21.
                            // A row without TagId uses 10 and moves the value to 11.
                            int nVlaue = int.Parse(stTempTagId);
                            nVlaue++;
                            stNextTagId = Math.Max(int.Parse(stNextTagId), nVlaue).ToString();
                        }


                        // Reports data rows done out of data rows in total. With 5 used rows the
                        // first data row (i = 2) reports 1 of 4.
                        oFrm.updateProgress("Data Import", "Media Server Cluster", nRows - 1, i - 1, entry.getDn());
                    }

                    //Media Server Cluster Id update to Media Profile
                    {
                        // The attribute value here is a plain string, not a CAttribute, and it is
                        // sent with setProperty instead of setPropertyMultiValue.
                        Hashtable htMediaProfileAttributes = new Hashtable();
                        // The profiles receive the tag of the cluster this row created or
                        // updated; this also runs for the "default" row.
                        htMediaProfileAttributes.Add("cmatMediaClusterId", stTempTagId);

                        char[] trimChars = { ',' };
                        // The pieces are not trimmed, so "5, 7" targets tags "5" and " 7". An
                        // empty MediaServer cell yields a single empty piece, and the DN then has
                        // an empty tag.
                        string[] sTargetAry = sbMSList.ToString().Split(trimChars);
                        for (int j = 0; j < sTargetAry.Length; j++)
                        {
                            string stProfileTagId = sTargetAry[j].ToString();
                            string stDn = "apatTag=" + stProfileTagId + "," + Common.PATH_MEDIA_PROFILES;

                            try
                            {
                                ((DServer)m_oServerNode.DS).Ldap.setProperty(stDn, htMediaProfileAttributes);
                            }
                            catch (Exception e)
                            {
                                // A failed update of one profile skips only that profile. The
                                // other pieces and the following rows still go ahead.
                                continue;
                            }
                        }

                    }
                }

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportMediaServerCluster End");
            }
            catch (Exception ex)
            {
                // The full exception goes to the trace listeners before the form shows it to the
                // user.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Imports the "ums server" sheet. Each data row becomes a device entry with object classes
        /// apocDevice and umocDevice and model type 13. Tags come from an OrganizationEntryCounter
        /// over the devices path, and its max tag and total count are written back after the loop.
        /// </summary>
        public void ImportUMSServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportUMSServer Start");
                this.m_oFrm = oFrm;

                Excel.Worksheet oWS = null;
                int nRows = 0;
                int nCols = 0;
                int nTotalRows = 0;
                try
                {
                    // As in the cluster imports, a missing sheet makes this indexer throw and the
                    // method returns silently.
                    oWS = (Excel.Worksheet)oWB.Worksheets["ums server"];
                    nRows = oWS.UsedRange.Rows.Count;
                    nCols = oWS.UsedRange.Columns.Count;

                    nTotalRows = nRows - 1; // 첫번째 Row는 Header
                }
                catch (Exception e1)
                {
                    // Sheet가 없으면 리턴.
                    return;
                }

                string stexcelHeader = ExcelCommon.getExcelHeader(nCols - 1);
                Excel.Range objHeaderRange = oWS.get_Range("A1", stexcelHeader + "1");
                Array objHeaderAryData = ((Array)objHeaderRange.Cells.Value2);
                string[] stHeaderAryData = ExcelCommon.ConvertToStringArray(objHeaderAryData);
                string[] stAryData = null;

                // 장치 생성 등록 시 마지막 번호 확인
                OrganizationEntryCounter oComputerCounter = new OrganizationEntryCounter(m_oServerNode,
                                    Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);

                // New devices start one above the counter's highest tag. Example: MaxId 40 gives
                // 41 for the first untagged row.
                string stMaxTagId = (oComputerCounter.MaxId + 1).ToString();
                string stNextTagId = stMaxTagId;

                // Starts from the existing device total. It is raised once per imported row,
                // whether the row used its own TagId or the running one.
                int nCounter = oComputerCounter.TotalCount;

                #region Data 변수 초기화

                bool bIsEditRecord = false;
                string stName = "";
                string stDesc = "";
                string stModel = "";
                string stDevicePool = "";
                string stLocation = "";
                string stIpAddr = "";
                string stSignalingPort = "";
                string stLocationID = "";
                string stVersion = "";

                // A single table is shared by all rows and cleared at the top of each iteration,
                // so it holds only the current row's attributes when the entry is created.
                Hashtable htAttributes = new Hashtable();

                #endregion

                #region Load Device Pool

                // The device pool and location lookups are cached on the form and loaded only when
                // empty, so later imports through the same form reuse them. The row loop looks
                // names up in them to get the stored IDs.
                if (oFrm.htDevicePool.Count == 0)
                    oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");


                #endregion
                #region Load Location info

                if (oFrm.htLocation.Count == 0)
                    oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");


                #endregion

                for (int i = 2; i <= nRows; i++)
                {
                    // Sets the form's device-import flag before each row's entry is created.
                    oFrm.m_bIsDeviceImport = true;
                    Excel.Range range = oWS.get_Range("A" + i.ToString(), stexcelHeader + i.ToString());
                    Array oValueArray = ((Array)range.Cells.Value2);

                    stAryData = ExcelCommon.ConvertToStringArray(oValueArray);

                    bIsEditRecord = false;
                    stMaxTagId = stNextTagId;
                    stName = "";
                    stDesc = "";
                    stModel = "";
                    stDevicePool = "";
                    stLocation = "";
                    stIpAddr = "";
                    stSignalingPort = "";
                    stLocationID = "";
                    stVersion = "";

                    htAttributes.Clear();

                    for (int j = 0; j < stHeaderAryData.Length; j++)
                    {
                        // Empty cells are skipped, which also lets the defaults further down apply
                        // for DevicePool.
                        if (stAryData[j] != "")
                        {
                            switch (stHeaderAryData[j])
                            {
                                case "TagId":
                                    // Same TagId rule as the cluster imports: ignored in add mode,
                                    // otherwise it replaces the running tag for this row.
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsEditRecord = true;
                                        stMaxTagId = stAryData[j];
                                    }
                                    break;
                                case "Name":
                                    stName = stAryData[j];
                                    htAttributes.Add("cn", new CAttribute("cn", stName, true));
                                    break;
                                case "Desc":
                                    stDesc = stAryData[j];
                                    htAttributes.Add("description", new CAttribute("description", stDesc, false));
                                    break;
                                case "ModelName":
                                    stModel = stAryData[j];

                                    // The model is stored as a DN under the device model path
                                    // built from the cell text. For example "X" becomes "cn=X,"
                                    // followed by PATH_DEVICE_MODEL.
                                    string stModel_Dn = "cn=" + stModel + "," + Common.PATH_DEVICE_MODEL;
                                    htAttributes.Add("apatModel", new CAttribute("apatModel", stModel_Dn, true));

                                    // Model type 13 is the value the UMS cluster import searches
                                    // for when it collects UMS server devices.
                                    htAttributes.Add("apatModelT", new CAttribute("apatModelT", "13", true));
                                    break;
                                case "DevicePool":
                                    string stPoolName = stAryData[j];
                                    // A pool name not found in the cache leaves stDevicePool
                                    // empty, and the row then falls back to pool ID 1 below.
                                    if (oFrm.htDevicePool.ContainsKey(stPoolName))
                                    {
                                        stDevicePool = oFrm.htDevicePool[stPoolName].ToString();
                                    }
                                    break;
                                case "Location":
                                    stLocation = stAryData[j];

                                    // An unknown location name adds no apatLocationId, so the
                                    // entry is created without one.
                                    if (oFrm.htLocation.ContainsKey(stLocation))
                                    {
                                        stLocationID = oFrm.htLocation[stLocation].ToString();

                                        htAttributes.Add("apatLocationId", new CAttribute("apatLocationId", stLocationID, false));
                                    }

                                    break;
                                case "IpAddress":
                                    stIpAddr = stAryData[j];

                                    // IsValidIPAddress is read here as 4 for IPv4 and 6 for IPv6.
                                    // Any other result stores no address at all.
                                    int isv6 = Common.IsValidIPAddress(stIpAddr);
                                    if (isv6 == 4)
                                    {
                                        htAttributes.Add("apatIpAddress", new CAttribute("apatIpAddress", stIpAddr, false));
                                    }
                                    else if (isv6 == 6)
                                    {
                                        // IPv6 text is stored in its expanded form via
                                        // expandIpv6Addr, not as typed.
                                        htAttributes.Add("apatIp6Address", new CAttribute("apatIp6Address", Common.expandIpv6Addr(stIpAddr), false));
                                    }

                                    break;
                                case "ControlPort":
                                    stSignalingPort = stAryData[j];
                                    htAttributes.Add("apatSigPort", new CAttribute("apatSigPort", stSignalingPort, false));
                                    break;
                                case "UMSProps":
                                    // The UMSProps cell is copied into apatProps unchanged.
                                    htAttributes.Add("apatProps", new CAttribute("apatProps", stAryData[j], false));
                                    break;
                                case "Version":
                                    stVersion = stAryData[j];
                                    break;

                            }
                        }
                    }

                    // Added after the column loop so that every entry gets a device pool ID: the
                    // matched one, or "1" when the cell is empty or its name is unknown.
                    if (stDevicePool != "")
                    {
                        htAttributes.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", stDevicePool, false));
                    }
                    else
                    {
                        htAttributes.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    }

                    // apatVersion is set only when the Version cell has text.
                    if (stVersion != "")
                    {
                        htAttributes.Add("apatVersion", new CAttribute("apatVersion", stVersion, true));
                    }

                    // apatTag is also passed to createCommonEntry as the naming attribute, so the
                    // entry's DN and its tag carry the same value.
                    htAttributes.Add("apatTag", new CAttribute("apatTag", stMaxTagId, true));

                    string[] classes = new string[] { "apocDevice", "umocDevice" };
                    CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES),
                        "apatTag", stMaxTagId, classes, htAttributes);

                    // Counts every created row, edit rows included. The total stored after the
                    // loop is derived from this value.
                    nCounter++;
                    // The next row without a TagId takes the tag above every tag written so far: an
                    // edit row's own TagId in a non-add mode may lie below or above it.
                    {
                        // Example: next tag 41. An untagged row uses 41 and leaves 42. A row with
                        // TagId 30 keeps 42, while TagId 50 raises it to 51.
                        int nVlaue = int.Parse(stMaxTagId);
                        nVlaue++;
                        stNextTagId = Math.Max(int.Parse(stNextTagId), nVlaue).ToString();
                    }

                    // Progress counts data rows. The header row is excluded from both the total
                    // and the current position.
                    oFrm.updateProgress("Data Import", "UMS Server", nRows - 1, i - 1, entry.getDn());
                }

                #region Update counter information of the tag.

                if (oComputerCounter != null)
                {
                    // The loop leaves stNextTagId one past the highest tag written, and
                    // UpdateCountInfo adds one to what is set here. Example: MaxId 40 gives a
                    // start of 41; two added rows use 41 and 42 and leave 43; 41 is set and 42
                    // stored.
                    oComputerCounter.MaxId = int.Parse(stNextTagId) - 2;
                    // Same offset as MaxId. Example: TotalCount 7 with two imported rows gives
                    // nCounter 9, and 8 is set here.
                    oComputerCounter.TotalCount = nCounter - 1;
                    oComputerCounter.UpdateCountInfo();
                }

                #endregion

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportUMSServer End");
            }
            catch (Exception ex)
            {
                // Any failure, including a non-numeric tag in int.Parse or a duplicate header,
                // ends the import here. Entries already created stay in the directory.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Imports the "ums cluster" sheet the same way the media cluster import works, using
        /// umatTag entries of class umocMailCluster under the UMS preference path. Each UMS profile
        /// tag listed in the UMSServer cell then receives cmatUMSClusterId.
        /// </summary>
        public void ImportUMSServerCluster(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportUMSServerCluster Start");
                this.m_oFrm = oFrm;

                Excel.Worksheet oWS = null;
                int nRows = 0;
                int nCols = 0;
                int nTotalRows = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets["ums cluster"];
                    nRows = oWS.UsedRange.Rows.Count;
                    nCols = oWS.UsedRange.Columns.Count;

                    nTotalRows = nRows - 1; // 첫번째 Row는 Header
                }
                catch (Exception e1)
                {
                    // Sheet가 없으면 리턴.
                    return;
                }

                string stexcelHeader = ExcelCommon.getExcelHeader(nCols - 1);
                Excel.Range objHeaderRange = oWS.get_Range("A1", stexcelHeader + "1");
                Array objHeaderAryData = ((Array)objHeaderRange.Cells.Value2);
                string[] stHeaderAryData = ExcelCommon.ConvertToStringArray(objHeaderAryData);
                string[] stAryData = null;

                bool bIsEditRecord = false;
                string stName = "";
                string stDesc = "";
                System.Text.StringBuilder sbUMSList = new System.Text.StringBuilder();// "umatUMSList";

                #region UMS Server Tag Id <-> Device name map

                Hashtable htDeviceNameIdPair = new Hashtable();

                // Collects cn to apatTag pairs for devices of model type 13, the type that the UMS
                // server import assigns.
                string search = "(&(objectClass=apocDevice)(apatModelT=13))";

                ArrayList aList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(search, Common.GetSearchBaseDnText(Common.PATH_DEVICES));
                for (int j = 0; j < aList.Count; j++)
                {
                    CLdapEntry entry = ((CLdapEntry)aList[j]);
                    string apatTag = ((CAttribute)entry.Attributes["apatTag"]).Value;
                    string cn = ((CAttribute)entry.Attributes["cn"]).Value;

                    if (htDeviceNameIdPair.ContainsKey(cn) == false)
                    {
                        htDeviceNameIdPair.Add(cn, apatTag);
                    }
                }

                #endregion

                string stTempTagId = "";
                // The starting tag is taken from existing umatTag values under the UMS preference
                // path and must parse as an integer for created rows.
                stTempTagId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE), "(umatTag=*)", "umatTag");
                string stNextTagId = stTempTagId;

                for (int i = 2; i <= nRows; i++)
                {
                    Excel.Range range = oWS.get_Range("A" + i.ToString(), stexcelHeader + i.ToString());
                    Array oValueArray = ((Array)range.Cells.Value2);

                    stAryData = ExcelCommon.ConvertToStringArray(oValueArray);

                    bIsEditRecord = false;
                    stTempTagId = stNextTagId;
                    stName = "";
                    stDesc = "";
                    sbUMSList.Remove(0, sbUMSList.Length);

                    Hashtable htAttributes = new Hashtable();

                    for (int j = 0; j < stHeaderAryData.Length; j++)
                    {
                        if (stAryData[j] != "")
                        {
                            switch (stHeaderAryData[j])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsEditRecord = true;
                                        stTempTagId = stAryData[j];
                                    }
                                    break;
                                case "Name":
                                    stName = stAryData[j];
                                    htAttributes.Add("cn", new CAttribute("cn", stName, true));
                                    break;
                                case "Desc":
                                    stDesc = stAryData[j];
                                    htAttributes.Add("description", new CAttribute("description", stDesc, false));
                                    break;
                                case "UMSServer":
                                    string data = stAryData[j];

                                    sbUMSList.Append(data);
                                    htAttributes.Add("umatUMSList", new CAttribute("umatUMSList", sbUMSList.ToString(), false));

                                    break;
                            }
                        }
                    }

                    // A row named exactly "default" updates the existing umatTag entry for its
                    // tag. It does not advance the running tag and reports no progress.
                    if (stName.CompareTo("default") == 0)
                    {
                        string stDn = "umatTag=" + stTempTagId + "," + Common.PATH_UMS_PREFERENCE;
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(stDn, htAttributes);
                    }
                    else
                    {
                        // Only created entries carry umatTag as an attribute. It also names the
                        // entry in createCommonEntry.
                        htAttributes.Add("umatTag", new CAttribute("umatTag", stTempTagId, true));

                        CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE),
                            "umatTag", stTempTagId, "umocMailCluster", htAttributes);

                        {
                            // Keeps the next untagged row above every tag written. Example:
                            // running 3 and a row with TagId 8 give 9, while a later row with
                            // TagId 2 leaves 9.
                            int nVlaue = int.Parse(stTempTagId);
                            nVlaue++;
                            stNextTagId = Math.Max(int.Parse(stNextTagId), nVlaue).ToString();
                        }


                        oFrm.updateProgress("Data Import", "UMS Server Cluster", nRows - 1, i - 1, entry.getDn());
                    }

                    //UMS Server Cluster Id update to UMS Profile
                    {
                        // Filled with the tag of the cluster written for this row, the "default"
                        // row included.
                        Hashtable htMediaProfileAttributes = new Hashtable();
                        // The profiles receive the tag of the cluster this row created or
                        // updated; this also runs for the "default" row.
                        htMediaProfileAttributes.Add("cmatUMSClusterId", stTempTagId);

                        char[] trimChars = { ',' };
                        // Splits on commas without trimming, so every piece, an empty one
                        // included, is tried as a profile tag.
                        string[] sTargetAry = sbUMSList.ToString().Split(trimChars);
                        for (int j = 0; j < sTargetAry.Length; j++)
                        {
                            string stProfileTagId = sTargetAry[j].ToString();
                            string stDn = "apatTag=" + stProfileTagId + "," + Common.PATH_UMS_PROFILES;

                            // Unlike the media variant, the profile DN goes through
                            // GetSearchBaseDnText before the update. A failure for one profile is
                            // skipped and the loop moves on.
                            try
                            {
                                ((DServer)m_oServerNode.DS).Ldap.setProperty(Common.GetSearchBaseDnText(stDn), htMediaProfileAttributes);
                            }
                            catch (Exception e)
                            {
                                continue;
                            }
                        }
                    }
                }

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportUMSServerCluster End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
    }
}
