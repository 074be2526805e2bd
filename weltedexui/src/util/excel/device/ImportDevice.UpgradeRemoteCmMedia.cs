/*
 * Imports three worksheets of an Excel workbook, "upgrade server", "remote cm" and "media server",
 * into the LDAP directory, and each data row becomes one device entry under the devices base. Each
 * method reads the header row once. It then reads every row across the same columns and switches
 * on the header text to fill a Hashtable of attributes and a StringBuilder of key=value settings,
 * which becomes apatProps. Device tags start one above the MaxId of an OrganizationEntryCounter
 * and are written back to that counter after the last row. The device-pool and location lookup
 * tables are cached on the shared form m_oFrm and loaded only while empty, so a later sheet reuses
 * what an earlier one loaded. For each row, the upgrade sheet also creates a reference entry and
 * links it back to the device in both directions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using weltedex.comm;
using weltedex.share;
using weltedex.ui.util;
using weltedex.ui.util.excel;
using weltedex.ui.search;
using weltedex.ldap;
using System.Text;

using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.device
{
    public partial class ImportDevice
    {

        /// <summary>
        /// Reads the "upgrade server" sheet. For each row it creates a device entry with classes
        /// apocDevice and cmocDevice, then a cmocReference entry under the upgrade-server path
        /// whose cmatOwner is the device DN, and finally writes that reference's DN into the
        /// device's cmatTerminalRef.
        /// </summary>
        public void ImportUpgradeServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportUpgradeServer Start");

                // Kept on the instance because the lookup caches used below are read from and
                // stored on m_oFrm, the form this import reports to.
                m_oFrm = oFrm;

                Excel.Worksheet oWS = null;
                int nRows, nCols, nMaxRows;
                try
                {
                    // Indexing a sheet name that is not in the workbook throws, and the catch
                    // below turns that into a return before any LDAP write, counter update or
                    // progress call.
                    oWS = (Excel.Worksheet)oWB.Worksheets["upgrade server"];
                    // Both counts come from UsedRange, so the loop below reads row 2 through the
                    // last used row and column A through the last used column.
                    nRows = oWS.UsedRange.Rows.Count;
                    nCols = oWS.UsedRange.Columns.Count;
                    nMaxRows = nRows - 1; // subtract a header
                }
                catch (Exception ee)
                {
                    // Error: sheet name that does not exist is inserted
                    // Then there is not. (Not an error.)
                    return;
                }

                // excelCol is the column name getExcelHeader gives for nCols - 1. The header and
                // every row are read over A..excelCol, so index j of a row array lines up with
                // index j of strAryHeader.
                string excelCol = ExcelCommon.getExcelHeader(nCols - 1);
                Excel.Range range = oWS.get_Range("A1", excelCol + "1");
                Array arycontent = (Array)range.Cells.Value2;
                string[] strAryHeader = ExcelCommon.ConvertToStringArray(arycontent);
                string[] strAryRowContent = null;

                // The counter supplies the highest device tag in use and the current device total.
                // The first new row gets MaxId + 1, so MaxId 10 gives tag 11.
                OrganizationEntryCounter count = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
                string devTagId = (count.MaxId + 1).ToString();
                // freeTagId is the tag for the next row that does not name its own TagId; devTagId
                // is reset to it at the start of each row.
                string freeTagId = devTagId;
                // totalCnt starts at the stored total and grows by one for each row written,
                // whether the row used a fresh tag or named an existing one.
                int totalCnt = count.TotalCount;

                // Starting tag for the reference entries, read by getUid over their cmatTag
                // values. It must parse as an integer, because every row passes it through
                // int.Parse.
                string upgSvrTagId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_UPGRADE_SERVER, "(cmatTag=*)", "cmatTag");
                // Plays the same role for reference tags that freeTagId plays for device tags.
                string freeUpgSvrTagId = upgSvrTagId;

                bool bFindExisted = false;
                string strDeviceName = "", strDescription = "", strServerURL = "", strFTPPort = "",
                        strFTPUserID = "", strFTPUserPassword = "", strDevicePool = "", UpdateServerType = "",
                        strHTTPAuth = "", strServerEnable = "", strLocation = "", strUpgradeInfo = "", 
                        strFTPPassive = "", strVersion = "", strUpgradeTime = "", strServerURL6 = "";
                // Maps an attribute name to its CAttribute. Hashtable.Add throws on a repeated
                // key, so a sheet with two columns that set the same attribute, such as two Name
                // columns, fails on its first data row and the outer catch ends the import.
                Hashtable htCommands = new Hashtable();
                // Collects the row's settings in the sheet's column order. After the column loop
                // they become the apatProps value.
                StringBuilder sb = new StringBuilder();

                // Each table maps a name as typed in the sheet to its apatTag. It is loaded only
                // while empty, so a table filled by an earlier sheet on the same form is reused
                // without another search.
                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");
                if (m_oFrm.htLocation.Count == 0)
                    m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");

                // Row 1 is the header, so data starts at row 2, and i - 1 is the data-row number
                // passed to updateProgress.
                for (int i = 2; i <= nRows; i++)
                {
                    // The form's flag is set true on every row; nothing in this method sets it
                    // back.
                    oFrm.m_bIsDeviceImport = true;
                    range = oWS.get_Range("A" + i.ToString(), excelCol + i.ToString());
                    arycontent = (Array)range.Cells.Value2;
                    strAryRowContent = ExcelCommon.ConvertToStringArray(arycontent);

                    // Every per-row value is reset here because the variables, the Hashtable and
                    // the builder are shared across rows, and a blank cell leaves its variable
                    // untouched.
                    bFindExisted = false;
                    devTagId = freeTagId;
                    upgSvrTagId = freeUpgSvrTagId;
                    strDeviceName = ""; strDescription = ""; strServerURL = ""; strFTPPort = "";
                    strFTPUserID = ""; strFTPUserPassword = ""; strDevicePool = ""; UpdateServerType = "";
                    strHTTPAuth = ""; strServerEnable = ""; strLocation = ""; strUpgradeInfo = "";
                    strFTPPassive = ""; strVersion = ""; strUpgradeTime = ""; strServerURL6 = "";
                    htCommands.Clear();
                    if (sb.Length > 0)
                    {
                        sb.Remove(0, sb.Length);
                    }

                    for (int j = 0; j < strAryHeader.Length; j++)
                    {
                        // A cell that converts to an empty string is skipped, so a blank cell acts
                        // like a missing column and the fallbacks after the loop apply.
                        if (strAryRowContent[j] == "")
                            continue;
                        // Headers are matched by exact, case-sensitive text. A header with no
                        // matching case is ignored.
                        switch (strAryHeader[j])
                        {
                            // All values should be exists.
                            case "TagId":
                                // Outside add mode, a TagId cell makes the row update the entry
                                // with that tag.
                                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                {
                                    // bFindExisted is set here, but the row is still written
                                    // through createCommonEntry with this tag.
                                    bFindExisted = true;
                                    devTagId = strAryRowContent[j];
                                }
                                continue;
                            // TerminalId sets the tag of this row's reference entry, not the
                            // device tag. Outside add mode it overrides freeUpgSvrTagId for this
                            // row only.
                            case "TerminalId":
                                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                {
                                    upgSvrTagId = strAryRowContent[j];
                                }
                                continue;
                            case "Name":
                                strDeviceName = strAryRowContent[j];
                                // The device name is stored as cn.
                                htCommands.Add("cn", new CAttribute("cn", strDeviceName, true));
                                continue;
                            case "Desc":
                                strDescription = strAryRowContent[j];
                                htCommands.Add("description", new CAttribute("description", strDescription, false));
                                continue;
                            case "UpgradeServerType":
                                UpdateServerType = strAryRowContent[j];                            
                                sb.Append("server.type=")
                                    .Append(UpdateServerType)
                                    .Append("&");
                                continue;
                            case "ServerURL":
                                strServerURL = strAryRowContent[j];
                                sb.Append("server.url=")
                                    .Append(strServerURL)
                                    .Append("&");
                                continue;
                            case "FTPPort":
                                strFTPPort = strAryRowContent[j];
                                sb.Append("ftp.port=")
                                    .Append(strFTPPort)
                                    .Append("&");
                                continue;
                            case "FTPUserID":
                                strFTPUserID = strAryRowContent[j];
                                sb.Append("ftp.id=")
                                    .Append(strFTPUserID)
                                    .Append("&");
                                continue;
                            case "FTPUserPassword":
                                strFTPUserPassword = strAryRowContent[j];
                                sb.Append("ftp.pw=")
                                    .Append(strFTPUserPassword)
                                    .Append("&");
                                continue;
                            case "HTTPAuthentication":
                                strHTTPAuth = strAryRowContent[j];
                                // http.auth, enable and ftp.passive are upper-cased, so a cell
                                // "yes" is stored as "YES".
                                sb.Append("http.auth=")
                                    .Append(strHTTPAuth.ToUpper())
                                    .Append("&");
                                continue;
                            case "ServerEnable":
                                strServerEnable = strAryRowContent[j];
                                sb.Append("enable=")
                                    .Append(strServerEnable.ToUpper())
                                    .Append("&");
                                continue;
                            case "DevicePool":
                                // A pool name that is not loaded is skipped, so the row falls back
                                // to the default pool set after the loop.
                                if (m_oFrm.htDevicePool.ContainsKey(strAryRowContent[j]))
                                    strDevicePool = m_oFrm.htDevicePool[strAryRowContent[j]].ToString();
                                continue;
                            case "Location":
                                strLocation = strAryRowContent[j];
                                // Only a location name found in the cache adds apatLocationId. An
                                // unknown name adds nothing, and the row has no location.
                                if (m_oFrm.htLocation.ContainsKey(strLocation))
                                {
                                    String strTempLocationId = m_oFrm.htLocation[strLocation].ToString();
                                    htCommands.Add("apatLocationId", new CAttribute("apatLocationId", strTempLocationId, false));
                                }
                                continue;
                            case "UpgradeInfo":
                                strUpgradeInfo = strAryRowContent[j];
                                // device node에 여러 개의 fn 입력을 동시에 할 경우 , 를 구분자로 추가해 같은 분자로 fn을 구분함
                                // 원래 포맷이 이렇지 않은 상황에서 URL만 가지고 file.name 만들기 위함
                                string[] parts = strUpgradeInfo.Split('&');
                                ArrayList tmpUpgradeInfo = new ArrayList();
                                for (int k = 0; k < parts.Length; k++)
                                {
                                    string aTagToken = parts[k];
                                    // A part that already has fn= only gets its commas turned into
                                    // '&'. Otherwise fn= is built from the url value the tokenizer
                                    // returns, and the url pair is removed.
                                    if(!aTagToken.Contains("fn="))
                                    {
                                        CAttributeTokenizer st = new CAttributeTokenizer(aTagToken, ",");
                                        string strList = st.GetKeyByValue("url", "=");
                                        string fileName = strList.Replace("http://", "");
                                        int startIdx = fileName.IndexOf("/");
                                        fileName = fileName.Substring(startIdx + 1, fileName.Length - (startIdx + 1));
                                        fileName = fileName.Replace("upgrade/", "");

                                        aTagToken = aTagToken.Replace(",", "&");
                                        string fileNameToken = aTagToken + "&fn=" + fileName;
                                        fileNameToken = fileNameToken.Replace("&url=" + strList, "");
                                        
                                        tmpUpgradeInfo.Add(fileNameToken);
                                    }
                                    else
                                    {
                                        aTagToken = aTagToken.Replace(',', '&');
                                        tmpUpgradeInfo.Add(aTagToken);
                                    }
                                    
                                }
                                // The ArrayList of rewritten parts is passed as one CAttribute
                                // value under apatImageInfo.
                                htCommands.Add("apatImageInfo", new CAttribute("apatImageInfo", tmpUpgradeInfo, false));
                                continue;
                            case "FTPPassiveMode":
                                strFTPPassive = strAryRowContent[j].ToUpper();
                                sb.Append("ftp.passive=")
                                    .Append(strFTPPassive)
                                    .Append("&");
                                continue;
                            case "Version":
                                // Version is only kept here. It is written as apatVersion after
                                // the loop, and only when non-empty.
                                strVersion = strAryRowContent[j];
                                continue;
                            case "ServerV6URL":
                                strServerURL6 = strAryRowContent[j];
                                // Unlike the other settings, server.url6 is appended without a
                                // trailing '&'. The break below leaves only the switch, like
                                // continue, so the column loop goes on.
                                sb.Append("server.url6=")
                                    .Append(strServerURL6);
                                break;
                        }
                    }

                    // default setting
                    if (strDevicePool != "")
                    {
                        htCommands.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", strDevicePool, false));
                    }
                    else
                    {
                        htCommands.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    }

                    // apatProps is added only when at least one setting column was filled in this
                    // row.
                    if(sb.Length > 0)
                    {
                        htCommands.Add("apatProps", new CAttribute("apatProps", sb.ToString(), false));
                    }

                    // default setting
                    if (strVersion != "")
                    {
                        htCommands.Add("apatVersion", new CAttribute("apatVersion", strVersion, true));
                    }

                    // The tag is freeTagId, or the TagId cell when one was given outside add mode.
                    // The same value is also passed to createCommonEntry with the attribute name
                    // apatTag.
                    htCommands.Add("apatTag", new CAttribute("apatTag", devTagId, true));
                    // cmatTerminalRef starts as the devices path. Once the reference entry exists,
                    // the device is written again with that entry's DN.
                    htCommands.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", Common.PATH_DEVICES, false));
                    htCommands.Add("apatModel", new CAttribute("apatModel", Common.PATH_DEVICES, false));
                    htCommands.Add("apatModelT", new CAttribute("apatModelT", ((int)Common.Model.apatModelT.MediaServer).ToString(), false));
                    // The address comes from GetHost on the ServerURL cell. Without a ServerURL
                    // cell, GetHost receives an empty string.
                    htCommands.Add("apatIpAddress", new CAttribute("apatIpAddress", GetHost(strServerURL), false));

                    String[] strObjectClasses = new String[2] { "apocDevice", "cmocDevice" };
                    // The device must be created first, because the reference entry below stores
                    // the device DN as its owner.
                    CLdapEntry aEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", devTagId, strObjectClasses, htCommands);
                    
                    // Upgrade Server ldap
                    Hashtable htUpgCommands = new Hashtable();
                    // cmatOwner links the reference entry to the device just created.
                    htUpgCommands.Add("cmatOwner", new CAttribute("cmatOwner", aEntry.getDn(), true));
                    htUpgCommands.Add("cmatTag", new CAttribute("cmatTag", upgSvrTagId, true));      

                    // The reference entry has the single class cmocReference and is keyed by
                    // cmatTag, with upgSvrTagId as its value.
                    CLdapEntry aUpgSvrEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
                        Common.PATH_UPGRADE_SERVER, "cmatTag", upgSvrTagId, "cmocReference", htUpgCommands);
                    // One count per row, for the device; the reference entry is not counted.
                    totalCnt++;

                    // htCommands is reused for the one-attribute write below and is cleared again
                    // at the start of the next row.
                    htCommands.Clear();
                    htCommands.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", aUpgSvrEntry.getDn(), false));

                    ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(aEntry.getDn(), htCommands);
                    
                    // The next new row gets the tags above every tag written so far, also after a
                    // row that named its own tag.
                    {
                        // If freeTagId is 11, a row with TagId 50 moves it to 51, while a row with
                        // TagId 5 leaves it at 11, since max(11, 6) is 11. Reference tags follow
                        // the same rule. A non-numeric tag throws here, and the outer catch stops
                        // the sheet.
                        int tagVal = int.Parse(devTagId);
                        tagVal++;
                        freeTagId = Math.Max(int.Parse(freeTagId), tagVal).ToString();

                        int upgTagVal = int.Parse(upgSvrTagId);
                        upgTagVal++;
                        freeUpgSvrTagId = Math.Max(int.Parse(freeUpgSvrTagId), upgTagVal).ToString();
                    }
                    // Reports data row i - 1 of nMaxRows, with the new device DN.
                    oFrm.updateProgress("Data Import", "Upgrade Server", nMaxRows, i - 1, aEntry.getDn());
                }

                // The counter is written back from the final values. For example, with MaxId 10
                // and two new rows, freeTagId ends at 13, so 11 is set (12 stored). A starting total of 5
                // grows to 7, and 6 is stored.
                if (count != null)
                {
                    count.MaxId = int.Parse(freeTagId) - 2;
                    count.TotalCount = totalCnt - 1;
                    count.UpdateCountInfo();
                }

                // Reached only when every row succeeded. An exception skips both this call and the
                // counter write-back above.
                oFrm.updateCategoryProgress("Import", "Device");

                System.Diagnostics.Trace.WriteLine("###### ImportUpgradeServer End");
            }
            catch (Exception ex)
            {
                // Any failure from a row, a parse or an LDAP call ends up here. Entries written
                // for earlier rows stay, and the counter is not updated.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Reads the "remote cm" sheet into device entries with the single class apocDevice. No
        /// reference entry is created, and the ldap settings are joined in a fixed order after the
        /// column loop rather than in column order.
        /// </summary>
        public void ImportRemoteCallManager(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportRemoteCallManager Start");

                m_oFrm = oFrm;

                Excel.Worksheet oWS = null;
                int nRows, nCols, nMaxRows;
                try
                {
                    // As in the upgrade import, a missing sheet name throws and the catch below
                    // returns with nothing written.
                    oWS = (Excel.Worksheet)oWB.Worksheets["remote cm"];

                    nRows = oWS.UsedRange.Rows.Count;
                    nCols = oWS.UsedRange.Columns.Count;

                    nMaxRows = nRows - 1; // subtract a header
                }
                catch (Exception ee)
                {
                    // Error: sheet name that does not exist is inserted
                    // Then there is not. (Not an error.)
                    return;
                }

                // The header and each row are read over the same A..excelCol range, so row index j
                // matches header index j.
                string excelCol = ExcelCommon.getExcelHeader(nCols - 1);
                Excel.Range range = oWS.get_Range("A1", excelCol + "1");
                Array arycontent = (Array)range.Cells.Value2;
                string[] strAryHeader = ExcelCommon.ConvertToStringArray(arycontent);
                string[] strAryRowContent = null;

                // Built as in the other two imports but with one more argument, false. MaxId and
                // TotalCount are used the same way.
                OrganizationEntryCounter count = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true, false);
                string devTagId = (count.MaxId + 1).ToString();
                string freeTagId = devTagId;
                // totalCnt grows by one for each row written and is stored back after the last
                // row.
                int totalCnt = count.TotalCount;

                bool bFindExisted = false;
                string strName = "", strDescription = "", strDevicePool = "",
                        strModelName = "", strVersion = "", strIPAddress = "", strLdapPort = "", strUserID = "", strPassword = "";
                Hashtable htCommands = new Hashtable();
                StringBuilder sb = new StringBuilder();

                // Only the pool cache is needed here, since this sheet has no Location case.
                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");

                for (int i = 2; i <= nRows; i++)
                {
                    oFrm.m_bIsDeviceImport = true;
                    range = oWS.get_Range("A" + i.ToString(), excelCol + i.ToString());
                    arycontent = (Array)range.Cells.Value2;
                    strAryRowContent = ExcelCommon.ConvertToStringArray(arycontent);

                    bFindExisted = false;
                    // Each row starts from the next free tag; a TagId cell outside add mode
                    // replaces it below.
                    devTagId = freeTagId;
                    strName = ""; strDescription = ""; strDevicePool = "";
                    strModelName = ""; strVersion = ""; strIPAddress = ""; 
                    strLdapPort = ""; strUserID = ""; strPassword = "";
                    // The shared Hashtable and builder are emptied so nothing carries over from
                    // the previous row.
                    htCommands.Clear();
                    if (sb.Length > 0)
                    {
                        sb.Remove(0, sb.Length);
                    }

                    for (int j = 0; j < strAryHeader.Length; j++)
                    {
                        // A cell that converts to an empty string is skipped, and headers are
                        // matched by exact, case-sensitive text.
                        if (strAryRowContent[j] == "")
                            continue;
                        switch (strAryHeader[j])
                        {
                            // All values should be exists.
                            case "TagId":
                                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                {
                                    bFindExisted = true;
                                    devTagId = strAryRowContent[j];
                                }
                                continue;
                            case "Name":
                                strName = strAryRowContent[j];
                                // The name is stored as cn; a second Name column would throw at
                                // Add.
                                htCommands.Add("cn", new CAttribute("cn", strName, true));
                                continue;
                            case "Desc":
                                strDescription = strAryRowContent[j];
                                htCommands.Add("description", new CAttribute("description", strDescription, false));
                                continue;
                            case "ModelName":
                                strModelName = strAryRowContent[j];
                                // ModelName sets apatModel to a model DN, so ModelName "M1" gives
                                // "cn=M1," followed by PATH_DEVICE_MODEL. It also sets apatModelT
                                // to the ManagerServer value. Without this column, neither
                                // attribute is written.
                                htCommands.Add("apatModel", new CAttribute("apatModel", "cn=" + strModelName + "," + Common.PATH_DEVICE_MODEL, true));
                                htCommands.Add("apatModelT", new CAttribute("apatModelT", ((int)Common.Model.apatModelT.ManagerServer).ToString(), true));
                                continue;
                            case "DevicePool":
                                // An unknown pool name is skipped. With no pool column,
                                // this sheet adds no pool attribute, unlike the other two sheets.
                                if (m_oFrm.htDevicePool.ContainsKey(strAryRowContent[j]))
                                {
                                    strDevicePool = m_oFrm.htDevicePool[strAryRowContent[j]].ToString();
                                    htCommands.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", strDevicePool, false));
                                }
                                continue;
                            case "IPAddress":
                                strIPAddress = strAryRowContent[j];
                                // Only a result of 4 or 6 stores an address. A 4 writes the text
                                // as typed to apatIpAddress, a 6 writes the expanded form to
                                // apatIp6Address, and any other result leaves the row without an
                                // address.
                                int idx = Common.IsValidIPAddress(strIPAddress);
                                if (idx == 4)
                                {
                                    htCommands.Add("apatIpAddress", new CAttribute("apatIpAddress", strIPAddress, false));
                                }
                                else if (idx == 6)
                                {
                                    htCommands.Add("apatIp6Address", new CAttribute("apatIp6Address", Common.expandIpv6Addr(strIPAddress), false));
                                }
                                continue;
                            case "Port":
                                // Port, UserID and Password are only kept here and are assembled
                                // into apatProps after the loop.
                                strLdapPort = strAryRowContent[j];
                                continue;
                            case "UserID":
                                strUserID = strAryRowContent[j];
                                continue;
                            case "Password":
                                strPassword = strAryRowContent[j];
                                continue;
                            case "Version":
                                strVersion = strAryRowContent[j];
                                // This break leaves only the switch, as continue would, so the
                                // column loop still goes on.
                                break;
                        }
                    }

                    // The pairs are joined in the fixed order port, id, password, whatever the
                    // column order. Port 389 and UserID "admin" give
                    // "ldap.port=389&ldap.id=admin". Each later pair begins with '&', so without a
                    // Port cell the value begins with '&'.
                    if (strLdapPort != "")
                    {
                        sb.Append("ldap.port=")
                            .Append(strLdapPort);
                    }
                    if (strUserID != "")
                    {
                        sb.Append("&ldap.id=")
                            .Append(strUserID);
                    }
                    if (strPassword != "")
                    {
                        sb.Append("&ldap.pwd=")
                            .Append(strPassword);
                    }
                    if (sb.Length > 0)
                    {
                        htCommands.Add("apatProps", new CAttribute("apatProps", sb.ToString(), false));
                    }

                    // default setting
                    if (strVersion != "")
                    {
                        // Written only when the Version cell is non-empty.
                        htCommands.Add("apatVersion", new CAttribute("apatVersion", strVersion, true));
                    }

                    htCommands.Add("apatTag", new CAttribute("apatTag", devTagId, true));

                    // This call passes the single class name "apocDevice" instead of an array.
                    CLdapEntry aEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", devTagId, "apocDevice", htCommands);
                    // Counted per row, whether the tag is new or was given by a TagId cell.
                    totalCnt++;

                    // The next new row gets the tag above every tag written so far, also after a
                    // row that named its own tag. A non-numeric TagId throws at int.Parse.
                    {
                        // If freeTagId is 11, a row with TagId 50 makes it 51, and a row with
                        // TagId 5 leaves it at 11.
                        int tagVal = int.Parse(devTagId);
                        tagVal++;
                        freeTagId = Math.Max(int.Parse(freeTagId), tagVal).ToString();
                    }
                    // Reports data row i - 1 of nMaxRows, with the new entry's DN.
                    oFrm.updateProgress("Data Import", "Remote Call Manager", nMaxRows, i - 1, aEntry.getDn());
                }

                if (count != null)
                {
                    // Same write-back as the upgrade import: MaxId becomes freeTagId - 2 and
                    // TotalCount becomes totalCnt - 1.
                    count.MaxId = int.Parse(freeTagId) - 2;
                    count.TotalCount = totalCnt - 1;
                    count.UpdateCountInfo();
                }

                // Reached only when every row succeeded. An exception skips both this call and the
                // counter update.
                oFrm.updateCategoryProgress("Import", "Messenger");

                System.Diagnostics.Trace.WriteLine("###### ImportRemoteCallManager End");
            }
            catch (Exception ex)
            {
                // Rows written before the failure stay in the directory, and the counter keeps its
                // old values.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Reads the "media server" sheet into device entries with classes apocDevice and
        /// mdocDevice. Pool and location are handled as in the upgrade import, ModelName and IP as
        /// in the remote-cm import, and it also writes the control port and the netdomain and ftp
        /// settings into apatProps.
        /// </summary>
        public void ImportMediaServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportMediaServer Start");

                m_oFrm = oFrm;

                Excel.Worksheet oWS = null;
                int nRows, nCols, nMaxRows;
                try
                {
                    // A missing sheet name throws, and the catch below returns before anything is
                    // written.
                    oWS = (Excel.Worksheet)oWB.Worksheets["media server"];

                    nRows = oWS.UsedRange.Rows.Count;
                    nCols = oWS.UsedRange.Columns.Count;

                    nMaxRows = nRows - 1; // subtract a header
                }
                catch (Exception ee)
                {
                    // Error: sheet name that does not exist is inserted
                    // Then there is not. (Not an error.)
                    return;
                }

                string excelCol = ExcelCommon.getExcelHeader(nCols - 1);
                Excel.Range range = oWS.get_Range("A1", excelCol + "1");
                Array arycontent = (Array)range.Cells.Value2;
                string[] strAryHeader = ExcelCommon.ConvertToStringArray(arycontent);
                string[] strAryRowContent = null;

                // Same counter as the upgrade import; the first new row gets tag MaxId + 1.
                OrganizationEntryCounter count = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
                string devTagId = (count.MaxId + 1).ToString();
                string freeTagId = devTagId;
                int totalCnt = count.TotalCount;

                bool bFindExisted = false;
                string strName = "", strDescription = "", strDevicePool = "", strLocation = "",
                        strModelName = "", strVersion = "", strIPAddress = "", strControlPort = "",
                        strNetworkDomain = "", strIsEnable = "", strInService = "", 
                        strFTPID = "", strFTPPassword = "", strFTPPort = "", strFTPPassive = "";
                StringBuilder sb = new StringBuilder();
                Hashtable htCommands = new Hashtable();

                // Both caches are loaded only while empty, so an earlier sheet's tables on the
                // same form are reused.
                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");
                if (m_oFrm.htLocation.Count == 0)
                    m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");

                for (int i = 2; i <= nRows; i++)
                {
                    oFrm.m_bIsDeviceImport = true;
                    range = oWS.get_Range("A" + i.ToString(), excelCol + i.ToString());
                    arycontent = (Array)range.Cells.Value2;
                    strAryRowContent = ExcelCommon.ConvertToStringArray(arycontent);

                    bFindExisted = false;
                    // Each row starts from the next free tag; a TagId cell outside add mode
                    // replaces it below.
                    devTagId = freeTagId;
                    strName = ""; strDescription = ""; strDevicePool = "";
                    strModelName = ""; strVersion = ""; strIPAddress = ""; strControlPort = "";
                    strNetworkDomain = ""; strIsEnable = ""; strLocation = ""; strInService = "";
                    strFTPID = ""; strFTPPassword = ""; strFTPPort = ""; strFTPPassive = "";
                    // Remove(0, 0) on an empty builder is allowed, so this clears without a length
                    // check.
                    sb.Remove(0, sb.Length);
                    htCommands.Clear();

                    for (int j = 0; j < strAryHeader.Length; j++)
                    {
                        // A cell that converts to an empty string is skipped, and the fallbacks
                        // after the loop apply.
                        if (strAryRowContent[j] == "")
                            continue;
                        switch (strAryHeader[j])
                        {
                            // All values should be exists.
                            case "TagId":
                                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                {
                                    bFindExisted = true;
                                    devTagId = strAryRowContent[j];
                                }
                                continue;
                            case "Name":
                                strName = strAryRowContent[j];
                                htCommands.Add("cn", new CAttribute("cn", strName, true));
                                continue;
                            case "Desc":
                                strDescription = strAryRowContent[j];
                                htCommands.Add("description", new CAttribute("description", strDescription, false));
                                continue;
                            case "ModelName":
                                strModelName = strAryRowContent[j];
                                htCommands.Add("apatModel", new CAttribute("apatModel", "cn=" + strModelName + "," + Common.PATH_DEVICE_MODEL, true));
                                // ModelName also sets apatModelT to the CallServer value; without
                                // the column, neither model attribute is written.
                                htCommands.Add("apatModelT", new CAttribute("apatModelT", ((int)Common.Model.apatModelT.CallServer).ToString(), true));
                                continue;
                            case "DevicePool":
                                {
                                    String strTemp = strAryRowContent[j];
                                    // As in the other sheets, unknown pool and location names are
                                    // skipped instead of throwing. An unknown pool falls back to
                                    // pool "1".
                                    if (m_oFrm.htDevicePool.ContainsKey(strTemp))
                                    {
                                        strDevicePool = m_oFrm.htDevicePool[strTemp].ToString();
                                    }
                                }
                                continue;
                            case "Location":
                                {
                                    String strTemp = strAryRowContent[j];
                                    if (m_oFrm.htLocation.ContainsKey(strTemp))
                                    {
                                        strLocation = m_oFrm.htLocation[strTemp].ToString();
                                        htCommands.Add("apatLocationId", new CAttribute("apatLocationId", strLocation, false));
                                    }
                                }
                                continue;
                            // The header text here is "IpAddress", while the remote-cm sheet uses
                            // "IPAddress". Matching is exact, so each sheet needs its own
                            // spelling.
                            case "IpAddress":
                                strIPAddress = strAryRowContent[j];
                                // A 4 stores the text as typed and a 6 stores the expanded IPv6
                                // form; any other result stores no address.
                                int idx = Common.IsValidIPAddress(strIPAddress);
                                if (idx == 4)
                                {
                                    htCommands.Add("apatIpAddress", new CAttribute("apatIpAddress", strIPAddress, false));
                                }
                                else if (idx == 6)
                                {
                                    htCommands.Add("apatIp6Address", new CAttribute("apatIp6Address", Common.expandIpv6Addr(strIPAddress), false));
                                }
                                continue;
                            case "ControlPort":
                                strControlPort = strAryRowContent[j];
                                // The control port goes into apatSigPort as typed.
                                htCommands.Add("apatSigPort", new CAttribute("apatSigPort", strControlPort, false));
                                continue;
                            case "NetworkDomain":
                                strNetworkDomain = strAryRowContent[j];
                                // netdomain.name is appended without a leading '&' and every later
                                // setting with one, in column order. NetworkDomain "d1" followed
                                // by IsEnable "yes" gives "netdomain.name=d1&is.enable=YES".
                                // Without a NetworkDomain cell, the value starts with '&'.
                                sb.Append("netdomain.name=" + strNetworkDomain);
                                continue;
                            case "IsEnable":
                                strIsEnable = strAryRowContent[j].ToUpper();
                                sb.Append("&is.enable=" + strIsEnable.ToUpper());
                                continue;
                            case "Version":
                                strVersion = strAryRowContent[j];
                                continue;
                            case "InService":
                                strInService = strAryRowContent[j].ToUpper();
                                sb.Append("&inservice=" + strInService.ToUpper());
                                continue;
                            case "FTPID":
                                // The ftp id, password and port are appended as typed; only
                                // ftp.passive is upper-cased.
                                sb.Append("&ftp.id=" + strAryRowContent[j]);
                                continue;
                            case "FTPPassword":
                                sb.Append("&ftp.pwd=" + strAryRowContent[j]);
                                continue;
                            case "FTPPort":
                                sb.Append("&ftp.port=" + strAryRowContent[j]);
                                continue;
                            case "FTPPassive":
                                sb.Append("&ftp.passive=" + strAryRowContent[j].ToUpper());
                                // This break leaves only the switch, so the column loop continues
                                // with the next header.
                                break;
                        }
                    }

                    // apatProps is written only when at least one setting column was filled.
                    if(sb.Length > 0)
                    {
                        htCommands.Add("apatProps", new CAttribute("apatProps", sb.ToString(), false));
                    }
                    // default setting
                    if (strDevicePool != "")
                    {
                        htCommands.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", strDevicePool, false));
                    }
                    else
                    {
                        htCommands.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    }
                    // default setting
                    if (strVersion != "")
                    {
                        // Written only when the Version cell is non-empty.
                        htCommands.Add("apatVersion", new CAttribute("apatVersion", strVersion, true));
                    }

                    htCommands.Add("apatTag", new CAttribute("apatTag", devTagId, true));

                    String[] strObjectClasses = new String[2] { "apocDevice", "mdocDevice" };
                    // The device entry is created under the devices base, keyed by apatTag with
                    // devTagId as its value.
                    CLdapEntry aEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", devTagId, strObjectClasses, htCommands);
                    totalCnt++;

                    // The next new row gets the tag above every tag written so far, also after one
                    // with its own TagId. A non-numeric tag throws and ends the sheet.
                    {
                        // If freeTagId is 11, a TagId of 50 moves it to 51, and a TagId of 5
                        // leaves it at 11.
                        int tagVal = int.Parse(devTagId);
                        tagVal++;
                        freeTagId = Math.Max(int.Parse(freeTagId), tagVal).ToString();
                    }
                    // Reports data row i - 1 of nMaxRows, with the new entry's DN.
                    oFrm.updateProgress("Data Import", "Media Server", nMaxRows, i - 1, aEntry.getDn());
                }

                if (count != null)
                {
                    // Same write-back as the upgrade import: MaxId becomes freeTagId - 2 and
                    // TotalCount becomes totalCnt - 1.
                    count.MaxId = int.Parse(freeTagId) - 2;
                    count.TotalCount = totalCnt - 1;
                    count.UpdateCountInfo();
                }

                // Reached only when all rows succeeded; an exception skips this call and the
                // counter update.
                oFrm.updateCategoryProgress("Import", "Call");

                System.Diagnostics.Trace.WriteLine("###### ImportMediaServer End");
            }
            catch (Exception ex)
            {
                // Entries from earlier rows stay, the counter is not written back, and the error
                // is shown through the form.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
    }
}
