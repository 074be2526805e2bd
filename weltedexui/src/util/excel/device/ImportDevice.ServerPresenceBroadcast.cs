/*
 * Imports server-type devices from three worksheets of an open Excel workbook into the directory:
 * "server", "presence server" and "broadcast server". Each method reads row 1 as the header and
 * each later row as one device, and maps known header names to LDAP attributes held in hashtables.
 * It then writes a device entry under the devices path with createCommonEntry. ImportServer also
 * writes a conference resource entry for each row and links the device to it through
 * cmatTerminalRef. New tags start from an OrganizationEntryCounter and move forward through a
 * running free tag, which is written back to the counter after the last row. Pool and location
 * names are resolved through lookup tables cached on the ExcelExportImport form, so later imports
 * in the same run reuse them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using Excel = Microsoft.Office.Interop.Excel;
using weltedex.ui.search;
using weltedex.share;
using weltedex.ldap;
using weltedex.comm;
using XPTable.Sorting;

namespace weltedex.ui.util.excel.device
{
    public partial class ImportDevice
    {
        /// <summary>
        /// Imports the "server" sheet. Each data row gives two entries: a conference resource entry
        /// (objectClass confocMcuProfile) keyed by cmatTag, and a device entry keyed by apatTag
        /// that points to it through cmatTerminalRef. Any exception after the sheet is found goes
        /// to the outer catch and ends the whole import. Rows already passed to createCommonEntry
        /// are not undone, and the counter update after the loop is skipped.
        /// </summary>
        public void ImportServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                Trace.WriteLine("###### ImportServer Start");
                // The form is kept in m_oFrm because the pool and location caches below are read
                // and refilled through it.
                m_oFrm = oFrm;

                Excel.Worksheet worksheet = null;
                int RowCount = 0;
                int ColumnCount = 0;
                int RecordCount;
                try
                {
                    // If the sheet is missing or its used range can't be read, the method returns
                    // at once with no message. A workbook without this sheet simply imports
                    // nothing here.
                    worksheet = (Excel.Worksheet)oWB.Worksheets["server"];
                    RowCount = worksheet.UsedRange.Rows.Count;
                    ColumnCount = worksheet.UsedRange.Columns.Count;
                    RecordCount = RowCount - 1;
                }
                catch (Exception ex)
                {
                    return;
                }
                

                // The header and every data row are read over the same span, from column A to the
                // column built from ColumnCount - 1. This keeps each values array aligned with
                // headerStr by position.
                string ExcelHeader = ExcelCommon.getExcelHeader(ColumnCount - 1);
                Excel.Range headerRange = worksheet.get_Range("A1", ExcelHeader + "1");
                Array headerValues = (Array)headerRange.Cells.Value2;
                // Header names are matched exactly in the switch below. A column whose header
                // matches no case is read but ignored.
                string[] headerStr = ExcelCommon.ConvertToStringArray(headerValues);

                string[] values = null;
                // The counter holds the highest device tag in use (MaxId) and the device count
                // (TotalCount) for the devices path. Both are read here and written back after the
                // loop.
                OrganizationEntryCounter counter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true, false);
                string nextTagId;
                int totalCount;
                string nextConferenceResourceTag;
                // Generated tags start just above the current maximum. For example, MaxId 100
                // gives 101 for the first row that has no TagId.
                nextTagId = (counter.MaxId + 1).ToString();
                // freeTagId is the running "next unused" tag across rows. nextTagId is only the
                // tag for the current row.
                string freeTagId = nextTagId;
                totalCount = counter.TotalCount;
                // This is the starting conference resource tag, read from the existing cmatTag
                // values under the resource path. It is replaced for a row only by a TerminalId
                // outside add mode.
                nextConferenceResourceTag = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_RESOURCE), "(cmatTag=*)", "cmatTag");
                string freeConferenceResourceTag = nextConferenceResourceTag;

                bool isUpdateMode = false;
                string deviceName = "";
                string deviceDesc = "";
                string devicePool = "";
                string deviceModel = "";
                string deviceLocation = "";
                string deviceIpAddress = "";
                string deviceServiceControlPort = "";
                string deviceControlPort = "";
                string deviceMacAddress = "";
                string deviceSessionCapacity = "";
                string devicePartyCapacity = "";
                string deviceNetworkDomain = "";
                string deviceAuthentication = "";
                string deviceUserId = "";
                string deviceUserPassword = "";
                string deviceEnableService = "";
                string deviceVersion = "";

                int deviceModelType = 0;
                // htExtraAttr collects the device entry's attributes and htTerminalAttr the
                // conference resource entry's attributes. Both are Hashtables, so adding the same
                // key twice throws ArgumentException. A sheet with two columns mapping to one
                // attribute, such as two "Name" columns, therefore ends the import at that row.
                Hashtable htExtraAttr = new Hashtable();
                Hashtable htTerminalAttr = new Hashtable();

                // The pool and location tables map a name to its tag. They are loaded only while
                // empty, so the first import in a run fills them, and every later import,
                // including the presence and broadcast ones, uses the same copy.
                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                        "(objectClass=cmocDevicePool)",
                        Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL),
                        "cn", 
                        "apatTag");
                if (m_oFrm.htLocation.Count == 0)
                    m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                        "(objectClass=apocLocation)",
                        Common.GetSearchBaseDnText(Common.PATH_LOCATIONS),
                        "cn", 
                        "apatTag");

                // Row 1 is the header, so data starts at row 2. RowCount comes from UsedRange, so
                // it counts from the first used row of the sheet.
                for (int i = 2; i <= RowCount; i++)
                {
                    // The flag is set only inside the loop, so a sheet with only a header row
                    // leaves it unchanged.
                    oFrm.m_bIsDeviceImport = true;
                    Excel.Range inValue = worksheet.get_Range("A" + i.ToString(), ExcelHeader + i.ToString());

                    Array Values = (Array)inValue.Cells.Value2;
                    values = ExcelCommon.ConvertToStringArray(Values);

                    // Every per-row value is reset here so that a blank cell in this row cannot
                    // carry a value over from the row before.
                    isUpdateMode = false;
                    // Each row starts from the running free tag. A TagId column can still replace
                    // it further down, outside add mode.
                    nextTagId = freeTagId;
                    nextConferenceResourceTag = freeConferenceResourceTag;
                    deviceName = "";
                    deviceDesc = "";
                    devicePool = "";
                    deviceModel = "";
                    deviceLocation = "";
                    deviceIpAddress = "";
                    deviceServiceControlPort = "";
                    deviceControlPort = "";
                    deviceMacAddress = "";
                    deviceSessionCapacity = "";
                    devicePartyCapacity = "";

                    deviceNetworkDomain = "";
                    deviceAuthentication = "";
                    deviceUserId = "";
                    deviceUserPassword = "";
                    deviceEnableService = "";
                    deviceVersion = "";

                    deviceModelType = 0;
                    htExtraAttr.Clear();
                    htTerminalAttr.Clear();
                    

                    // The loop runs over the header columns. A data cell whose converted text is
                    // empty is skipped, and its field keeps the reset value.
                    for (int x = 0; x < headerStr.Length; x++)
                    {
                        if (values[x] != "")
                        {
                            #region Set Common Info
                            switch (headerStr[x])
                            {
                                case "TagId":
                                    // In add mode the TagId column is ignored and every row gets a
                                    // generated tag. In any other mode a non-empty TagId replaces
                                    // the running tag for this row, and marks the row as an
                                    // update.
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        isUpdateMode = true;
                                        nextTagId = values[x];
                                    }
                                    break;

                                case "TerminalId":
                                    // A non-empty TerminalId, outside add mode, replaces the
                                    // running conference resource tag for this row.
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        nextConferenceResourceTag = values[x];
                                    }
                                    break;

                                case "Name":
                                    deviceName = values[x];
                                    // The final true argument is passed for cn, apatModel,
                                    // apatModelT, apatTag, apatVersion and cmatTerminalRef in
                                    // these methods, and false for the other attributes.
                                    htExtraAttr.Add("cn", new CAttribute("cn", deviceName, true));
                                    break;

                                case "Desc":
                                    deviceDesc = values[x];
                                    htExtraAttr.Add("description", new CAttribute("description", deviceDesc, false));
                                    break;

                                case "DevicePool":
                                    // An unknown pool name is ignored, so the row falls back to
                                    // pool "1", as in the presence and broadcast imports.
                                    if (m_oFrm.htDevicePool.ContainsKey(values[x]))
                                        devicePool = m_oFrm.htDevicePool[values[x]].ToString();
                                    break;

                                case "ModelName":
                                    deviceModel = values[x];
                                    // The model is stored as a DN under the device model path. For
                                    // example, ModelName "M1" gives "cn=M1," followed by
                                    // PATH_DEVICE_MODEL. No check is made here that such a model
                                    // entry exists.
                                    string deviceModelDn = "cn=" + deviceModel + "," + Common.PATH_DEVICE_MODEL;
                                    // Model type 2 is set only by a non-empty ModelName. It later
                                    // decides whether the resource entry gets cmatTag and
                                    // cmatOwner, and whether the device is created as confocDevice
                                    // instead of apocDevice.
                                    deviceModelType = 2;
                                    htExtraAttr.Add("apatModel", new CAttribute("apatModel", deviceModelDn, true));
                                    htExtraAttr.Add("apatModelT", new CAttribute("apatModelT", deviceModelType.ToString(), true));
                                    break;

                                case "Location":
                                    // deviceLocation keeps the name as typed. Only the looked-up
                                    // tag is written to the two entries.
                                    deviceLocation = values[x];
                                    // An unknown location name is skipped, and the entries are
                                    // created without apatLocationId.
                                    if (m_oFrm.htLocation.ContainsKey(deviceLocation))
                                    {
                                        string deviceLocationTag = m_oFrm.htLocation[deviceLocation].ToString();
                                        htExtraAttr.Add("apatLocationId", new CAttribute("apatLocationId", deviceLocationTag, false));
                                        htTerminalAttr.Add("apatLocationId", new CAttribute("apatLocationId", deviceLocationTag, false));
                                    }
                                    break;

                                case "ServiceIpAddress":
                                    deviceIpAddress = values[x];
                                    // Only a result of 4 or 6 stores an address. Any other result
                                    // leaves the row with no IP attribute and no error.
                                    // cmatUserInputIp keeps the text as typed for either version.
                                    int nIPVer = Common.IsValidIPAddress(deviceIpAddress);
                                    if (nIPVer == 4)
                                    {
                                        htExtraAttr.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", deviceIpAddress, false));
                                        htExtraAttr.Add("apatIpAddress", new CAttribute("apatIpAddress", deviceIpAddress, false));
                                    }
                                    else if (nIPVer == 6)
                                    {
                                        htExtraAttr.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", deviceIpAddress, false));
                                        // The IPv6 form stored in apatIp6Address is the expanded
                                        // one from Common.expandIpv6Addr, while cmatUserInputIp
                                        // keeps the user's text.
                                        htExtraAttr.Add("apatIp6Address", new CAttribute("apatIp6Address", Common.expandIpv6Addr(deviceIpAddress), false));
                                    }
                                    break;

                                case "ServiceControlPort":
                                    deviceServiceControlPort = values[x];
                                    htExtraAttr.Add("apatSigPort", new CAttribute("apatSigPort", deviceServiceControlPort, false));
                                    break;

                                // ControlPort goes into the cmatProps string of the resource
                                // entry, not into an attribute of its own.
                                case "ControlPort":
                                    deviceControlPort = values[x];
                                    break;

                                case "MacAddress":
                                    deviceMacAddress = values[x];
                                    break;

                                case "SessionCapacity":
                                    deviceSessionCapacity = values[x];
                                    htTerminalAttr.Add("apatSessionCapacity", new CAttribute("apatSessionCapacity", deviceSessionCapacity, false));
                                    break;

                                case "PartyCapacity":
                                    devicePartyCapacity = values[x];
                                    htTerminalAttr.Add("apatPartyCapacity", new CAttribute("apatPartyCapacity", devicePartyCapacity, false));
                                    break;

                                case "NetworkDomain":
                                    deviceNetworkDomain = values[x];
                                    htTerminalAttr.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", deviceNetworkDomain, false));
                                    break;

                                case "Authentication":
                                    // Authentication is uppercased before it goes into cmatProps.
                                    // For example, "basic" is written as "http.auth=BASIC".
                                    deviceAuthentication = values[x].ToUpper();
                                    break;

                                case "UserId":
                                    deviceUserId = values[x];
                                    break;

                                case "UserPassword":
                                    deviceUserPassword = values[x];
                                    break;

                                case "EnableService":
                                    deviceEnableService = values[x].ToUpper();
                                    // EnableService is uppercased before it is stored, so "true"
                                    // and "TRUE" in the sheet give the same cmatIsEnable value.
                                    htTerminalAttr.Add("cmatIsEnable", new CAttribute("cmatIsEnable", deviceEnableService, false));
                                    break;

                                case "Version":
                                    deviceVersion = values[x];
                                    break;

                                default:
                                    break;
                            }
                            #endregion
                        }
                    }
                    
                    // A row with no pool, or with a pool name not in the cache, gets pool "1" in
                    // both entries. Because this is added after the column loop, no column can
                    // have set apatDevicePoolId already.
                    if (devicePool != "")
                    {
                        htExtraAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", devicePool, false));
                        htTerminalAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", devicePool, false));
                    }
                    else
                    {
                        htExtraAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                        htTerminalAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    }
                    
                    ////////////////////////////
                    // Create Terminal Entry
                    ////////////////////////////
                    string terminalDn = "";
                    // Without a ModelName the resource entry is still created under the same tag,
                    // but without cmatTag or cmatOwner in its attribute table.
                    if (deviceModelType == 2)
                    {
                        // Resource tags are kept at 10001 or above. For example, a starting tag of
                        // "57" or a TerminalId of "9999" becomes "10001", while "10005" is kept. A
                        // value that int.Parse can't read throws FormatException, which ends the
                        // import.
                        if (int.Parse(nextConferenceResourceTag) < 10000)
                        {
                            nextConferenceResourceTag = "10001";
                        }

                        htTerminalAttr.Add("cmatTag", new CAttribute("cmatTag", nextConferenceResourceTag, true));
                        // The owner DN is built from the same nextTagId that the device entry
                        // below gets as its apatTag, so the two entries point at each other.
                        string ownerDn = "apatTag=" + nextTagId + "," + Common.PATH_DEVICES;
                        htTerminalAttr.Add("cmatOwner", new CAttribute("cmatOwner", ownerDn, true));
                    }

                    // The properties are joined as a query-style string. For example, ControlPort
                    // 8080 and UserId "admin" give "http.port=8080&http.id=admin". Each later key
                    // adds its "&" whether or not the earlier keys were present.
                    StringBuilder sbProps = new StringBuilder();
                    if (deviceControlPort != "")
                        sbProps.Append("http.port=" + deviceControlPort);
                    if (deviceUserId != "")
                        sbProps.Append("&http.id=" + deviceUserId);
                    if (deviceUserPassword != "")
                        sbProps.Append("&http.pwd=" + deviceUserPassword);
                    if (deviceAuthentication != "")
                        sbProps.Append("&http.auth=" + deviceAuthentication);

                    // cmatProps is always added, and holds an empty string when none of the four
                    // columns had a value.
                    htTerminalAttr.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), false));
                    // The resource entry is named by its cmatTag under the conference resource
                    // path. Its DN is read back next and stored in the device's cmatTerminalRef.
                    CLdapEntry terminalEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_RESOURCE),
                        "cmatTag",
                        nextConferenceResourceTag,
                        "confocMcuProfile",
                        htTerminalAttr);

                    terminalDn = terminalEntry.getDn();

                    // The next row without a TerminalId takes the tag above every tag written
                    // so far, whether generated or read from the sheet. For example, tag 10001
                    // gives 10002.
                    {
                        // This int.Parse runs for every row, also when the block above was skipped
                        // because no ModelName was given.
                        int nextInt = int.Parse(nextConferenceResourceTag);
                        nextInt++;
                        freeConferenceResourceTag = Math.Max(int.Parse(freeConferenceResourceTag), nextInt).ToString();
                    }

                    ////////////////////////////
                    // Create Device Entry
                    ////////////////////////////
                    if (deviceVersion != "")
                    {
                        // apatVersion is added only when a Version cell was filled in. No empty
                        // attribute is written for it.
                        htExtraAttr.Add("apatVersion", new CAttribute("apatVersion", deviceVersion, true));
                    }
                    // apatTag is added after the column loop, so a TagId column cannot clash with
                    // it. It also serves as the naming attribute in the createCommonEntry call
                    // below.
                    htExtraAttr.Add("apatTag", new CAttribute("apatTag", nextTagId, true));
                    htExtraAttr.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", terminalDn, true));
                    
                    string deviceObjClass = "apocDevice";
                    // A server row with a ModelName becomes a confocDevice. Without one it is
                    // created as a plain apocDevice.
                    if (deviceModelType == 2)
                    {
                        deviceObjClass = "confocDevice";
                    }
                    CLdapEntry deviceEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES),
                        "apatTag",
                        nextTagId,
                        deviceObjClass,
                        htExtraAttr);

                    // totalCount counts every row written in this call, on top of the counter's
                    // starting TotalCount, update-mode rows included.
                    totalCount++;

                    // This follows the same rule as the resource tag: the next row without a
                    // TagId takes the tag above every tag written so far, also after a TagId
                    // taken from the sheet.
                    {
                        int nextInt = int.Parse(nextTagId);
                        nextInt++;
                        freeTagId = Math.Max(int.Parse(freeTagId), nextInt).ToString();
                    }
                }

                // The counter is written back from the running values. For example, with MaxId
                // 100, TotalCount 5 and three generated rows (101, 102, 103), freeTagId ends at
                // 104, so MaxId is stored as 102. totalCount ends at 8, so TotalCount is stored as
                // 7.
                if (counter != null)
                {
                    counter.MaxId = int.Parse(freeTagId) - 2;
                    counter.TotalCount = totalCount - 1;
                    counter.UpdateCountInfo();
                }

                Trace.WriteLine("###### ImportServer End");
            }
            catch (Exception ex)
            {
                // Errors are logged to Trace and shown to the user. They are not thrown back to
                // the caller, so the caller can't tell a failed import from a finished one.
                Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }



        #region Multimedia

        /// <summary>
        /// Imports the "presence server" sheet as plain apocDevice entries with model type "11".
        /// There is no separate resource entry. Network, user-input address and HTTP settings go
        /// into one apatProps string. Tag allocation, the pool fallback, the counter write-back and
        /// the error handling follow the same steps as ImportServer.
        /// </summary>
        public void ImportPresenceServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                Trace.WriteLine("###### ImportPresenceServer Start");
                m_oFrm = oFrm;

                Excel.Worksheet worksheet = null;
                int RowCount = 0;
                int ColumnCount = 0;
                int RecordCount;

                try
                {
                    // A missing "presence server" sheet ends this method quietly, just as a
                    // missing "server" sheet does in ImportServer.
                    worksheet = (Excel.Worksheet)oWB.Worksheets["presence server"];
                    RowCount = worksheet.UsedRange.Rows.Count;
                    ColumnCount = worksheet.UsedRange.Columns.Count;
                    RecordCount = RowCount - 1;
                }
                catch (Exception ex)
                {
                    return;
                }

                string ExcelHeader = ExcelCommon.getExcelHeader(ColumnCount - 1);
                Excel.Range headerRange = worksheet.get_Range("A1", ExcelHeader + "1");
                Array headerValues = (Array)headerRange.Cells.Value2;
                string[] headerStr = ExcelCommon.ConvertToStringArray(headerValues);

                string[] values = null;
                // This counter works on the same devices path as ImportServer. Each import reads
                // it fresh, so tags generated by an earlier import in the run are seen through the
                // write-back it did.
                OrganizationEntryCounter counter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
                string nextTagId;
                int totalCount;

                nextTagId = (counter.MaxId + 1).ToString();
                string freeTagId = nextTagId;
                totalCount = counter.TotalCount;

                bool isUpdateMode = false;
                string deviceName = "";
                string deviceDesc = "";
                string deviceModel = "";
                string devicePool = "";
                string deviceLocation = "";
                string deviceIpAddress = "";
                string deviceControlPort = "";
                string deviceNetworkDomain = "";
                string deviceUserInputIP = "";
                string deviceHTTPPort = "";
                string deviceHTTPID = "";
                string deviceHTTPPassword = "";
                string deviceHTTPAuth = "";
                string deviceVersion = "";

                // One StringBuilder and one Hashtable are reused for all rows. They are cleared at
                // the top of each row, so nothing leaks from the row before.
                StringBuilder sbProps = new StringBuilder();
                Hashtable htExtraAttr = new Hashtable();

                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                        "(objectClass=cmocDevicePool)",
                        Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL),
                        "cn", 
                        "apatTag");
                if (m_oFrm.htLocation.Count == 0)
                    m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                        "(objectClass=apocLocation)",
                        Common.GetSearchBaseDnText(Common.PATH_LOCATIONS),
                        "cn", 
                        "apatTag");

                for (int i = 2; i <= RowCount; i++)
                {
                    oFrm.m_bIsDeviceImport = true;
                    Excel.Range inValue = worksheet.get_Range("A" + i.ToString(), ExcelHeader + i.ToString());

                    Array Values = (Array)inValue.Cells.Value2;
                    values = ExcelCommon.ConvertToStringArray(Values);

                    isUpdateMode = false;
                    nextTagId = freeTagId;
                    deviceName = "";
                    deviceDesc = "";
                    deviceModel = "";
                    devicePool = "";
                    deviceLocation = "";
                    deviceIpAddress = "";
                    deviceControlPort = "";
                    deviceNetworkDomain = "";
                    deviceUserInputIP = "";
                    deviceHTTPPort = "";
                    deviceHTTPID = "";
                    deviceHTTPPassword = "";
                    deviceHTTPAuth = "";
                    deviceVersion = "";
                    sbProps.Remove(0, sbProps.Length);
                    htExtraAttr.Clear();

                    for (int x = 0; x < headerStr.Length; x++)
                    {
                        if (values[x] != "")
                        {
                            #region Set Common Info
                            switch (headerStr[x])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        isUpdateMode = true;
                                        nextTagId = values[x];
                                    }
                                    break;

                                case "Name":
                                    deviceName = values[x];
                                    htExtraAttr.Add("cn", new CAttribute("cn", deviceName, true));
                                    break;

                                case "Desc":
                                    deviceDesc = values[x];
                                    htExtraAttr.Add("description", new CAttribute("description", deviceDesc, false));
                                    break;

                                case "ModelName":
                                    deviceModel = values[x];
                                    string modelDn = "cn=" + deviceModel + "," + Common.PATH_DEVICE_MODEL;
                                    htExtraAttr.Add("apatModel", new CAttribute("apatModel", modelDn, true));
                                    // The model type is fixed at "11" for every presence server
                                    // row that has a ModelName. A row without ModelName gets
                                    // neither apatModel nor apatModelT.
                                    htExtraAttr.Add("apatModelT", new CAttribute("apatModelT", "11", true));
                                    break;

                                case "DevicePool":
                                    string devicePoolName = values[x];
                                    if (m_oFrm.htDevicePool.ContainsKey(devicePoolName))
                                    {
                                        devicePool = m_oFrm.htDevicePool[devicePoolName].ToString();
                                    }
                                    break;

                                case "Location":
                                    deviceLocation = values[x];
                                    if (m_oFrm.htLocation.ContainsKey(deviceLocation))
                                    {
                                        // deviceLocation is replaced by the looked-up tag. An
                                        // unknown name leaves the raw name in the variable but
                                        // adds no attribute.
                                        deviceLocation = m_oFrm.htLocation[deviceLocation].ToString();
                                        htExtraAttr.Add("apatLocationId", new CAttribute("apatLocationId", deviceLocation, false));
                                    }
                                    
                                    break;

                                case "IpAddress":
                                    deviceIpAddress = values[x];
                                    int nIPVer = Common.IsValidIPAddress(deviceIpAddress);
                                    if (nIPVer == 4)
                                    {
                                        htExtraAttr.Add("apatIpAddress", new CAttribute("apatIpAddress", deviceIpAddress, false));
                                    }
                                    else if (nIPVer == 6)
                                    {
                                        // The indexer is used here instead of Add, so an IPv6
                                        // IpAddress overwrites any apatIp6Address that UserInputIP
                                        // added earlier. With either column order, the IpAddress
                                        // value wins and no duplicate-key exception is thrown.
                                        htExtraAttr["apatIp6Address"] = new CAttribute("apatIp6Address", Common.expandIpv6Addr(deviceIpAddress), false);
                                    }
                                    break;

                                case "ControlPort":
                                    deviceControlPort = values[x];
                                    htExtraAttr.Add("apatSigPort", new CAttribute("apatSigPort", deviceControlPort, false));
                                    break;

                                case "NetworkDomain":
                                    deviceNetworkDomain = values[x];
                                    // netdomain.name is the only key appended without a leading
                                    // "&". For example, NetworkDomain "d1" with HTTPPort 80 gives
                                    // "netdomain.name=d1&http.port=80". Keys appear in the sheet's
                                    // column order.
                                    sbProps.Append("netdomain.name=" + deviceNetworkDomain);
                                    break;

                                case "UserInputIP":
                                    deviceUserInputIP = values[x];
                                    sbProps.Append("&user.input.ip=" + deviceUserInputIP);
                                    // An IPv6 user-input address is also stored expanded as
                                    // apatIp6Address, unless an IPv6 IpAddress already set it.
                                    if (Common.IsValidIPAddress(deviceUserInputIP) == 6 && !htExtraAttr.ContainsKey("apatIp6Address"))
                                        htExtraAttr.Add("apatIp6Address", new CAttribute("apatIp6Address", Common.expandIpv6Addr(deviceUserInputIP), false));
                                    break;

                                case "HTTPPort":
                                    deviceHTTPPort = values[x];
                                    sbProps.Append("&http.port=" + deviceHTTPPort);
                                    break;
                                    
                                case "HTTPID":
                                    deviceHTTPID = values[x];
                                    sbProps.Append("&http.id=" + deviceHTTPID);
                                    break;

                                case "HTTPPassword":
                                    deviceHTTPPassword = values[x];
                                    sbProps.Append("&http.pwd=" + deviceHTTPPassword);
                                    break;

                                case "HTTPAuth":
                                    deviceHTTPAuth = values[x];
                                    sbProps.Append("&http.auth=" + deviceHTTPAuth);
                                    break;

                                case "Version":
                                    deviceVersion = values[x];
                                    break;
                                default:
                                    break;
                            }
                            #endregion
                        }
                    }
                    // apatProps is written only when at least one of the property columns had a
                    // value, unlike ImportServer, which always writes cmatProps.
                    if (sbProps.Length > 0)
                    {
                        htExtraAttr.Add("apatProps", new CAttribute("apatProps", sbProps.ToString(), false));
                    }

                    if (deviceVersion != "")
                    {
                        htExtraAttr.Add("apatVersion", new CAttribute("apatVersion", deviceVersion, true));
                    }
                  
                    if (devicePool != "")
                    {
                        htExtraAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", devicePool, false));
                    }
                    else
                    {
                        htExtraAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    }
                    
                    // Every presence server row becomes an apocDevice named by apatTag, whether or
                    // not it had a ModelName.
                    htExtraAttr.Add("apatTag", new CAttribute("apatTag", nextTagId, true));
                    
                    CLdapEntry deviceEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES),
                        "apatTag",
                        nextTagId,
                        "apocDevice",
                        htExtraAttr);

                    totalCount++;

                    {
                        // The running free tag moves above the highest tag written so far. For
                        // example, with freeTagId 101, a row with TagId 250 sets it to 251, and a
                        // later generated row uses 251.
                        int nextInt = int.Parse(nextTagId);
                        nextInt++;
                        freeTagId = Math.Max(int.Parse(freeTagId), nextInt).ToString();
                    }

                    // Progress is reported as done rows out of total data rows. For example, sheet
                    // row 2 reports 1 of RowCount - 1, and the current entry's DN is passed along.
                    oFrm.updateProgress("Data Import",
                        "Broadcast Server",
                        RowCount - 1,
                        i - 1,
                        deviceEntry.getDn());
                }

                if (counter != null)
                {
                    // The same write-back as in ImportServer: MaxId becomes two below the final
                    // free tag, and TotalCount one below the running count.
                    counter.MaxId = int.Parse(freeTagId) - 2;
                    counter.TotalCount = totalCount - 1;
                    counter.UpdateCountInfo();
                }
                // This category update is reached only when the loop ends without an exception. A
                // missing sheet returns before it as well.
                oFrm.updateCategoryProgress("Import", "Call");
                Trace.WriteLine("###### ImportPresenceServer End");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Imports the "broadcast server" sheet as apocDevice entries with model type "10". An
        /// IsRecording flag is added to the apatProps string. Row reading, tag allocation, pool and
        /// location lookup, the counter write-back and the error handling follow the same steps as
        /// ImportPresenceServer.
        /// </summary>
        public void ImportBroadcastServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                Trace.WriteLine("###### ImportBroadcastServer Start");
                m_oFrm = oFrm;

                Excel.Worksheet worksheet = null;
                int RowCount = 0;
                int ColumnCount = 0;
                int RecordCount;

                try
                {
                    // A missing "broadcast server" sheet ends this method quietly without touching
                    // the counter or the progress display.
                    worksheet = (Excel.Worksheet)oWB.Worksheets["broadcast server"];
                    RowCount = worksheet.UsedRange.Rows.Count;
                    ColumnCount = worksheet.UsedRange.Columns.Count;
                    RecordCount = RowCount - 1;
                }
                catch (Exception ex)
                {
                    return;
                }

                string ExcelHeader = ExcelCommon.getExcelHeader(ColumnCount - 1);
                Excel.Range headerRange = worksheet.get_Range("A1", ExcelHeader + "1");
                Array headerValues = (Array)headerRange.Cells.Value2;
                string[] headerStr = ExcelCommon.ConvertToStringArray(headerValues);

                string[] values = null;
                OrganizationEntryCounter counter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
                string nextTagId;
                int totalCount;

                nextTagId = (counter.MaxId + 1).ToString();
                string freeTagId = nextTagId;
                totalCount = counter.TotalCount;

                bool isUpdateMode = false;
                string deviceName = "";
                string deviceDesc = "";
                string deviceModel = "";
                string devicePool = "";
                string deviceLocation = "";
                string deviceIpAddress = "";
                string deviceControlPort = "";
                string deviceNetworkDomain = "";
                string deviceIsRecording = "";
                string deviceVersion = "";

                StringBuilder sbProps = new StringBuilder();
                Hashtable htExtraAttr = new Hashtable();

                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                        "(objectClass=cmocDevicePool)",
                        Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL),
                        "cn", 
                        "apatTag");
                if (m_oFrm.htLocation.Count == 0)
                    m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                        "(objectClass=apocLocation)",
                        Common.GetSearchBaseDnText(Common.PATH_LOCATIONS),
                        "cn", 
                        "apatTag");

                for (int i = 2; i <= RowCount; i++)
                {
                    oFrm.m_bIsDeviceImport = true;
                    Excel.Range inValue = worksheet.get_Range("A" + i.ToString(), ExcelHeader + i.ToString());

                    Array Values = (Array)inValue.Cells.Value2;
                    values = ExcelCommon.ConvertToStringArray(Values);

                    isUpdateMode = false;
                    nextTagId = freeTagId;
                    deviceName = "";
                    deviceDesc = "";
                    deviceModel = "";
                    devicePool = "";
                    deviceLocation = "";
                    deviceIpAddress = "";
                    deviceControlPort = "";
                    deviceNetworkDomain = "";
                    deviceIsRecording = "";
                    deviceVersion = "";
                    sbProps.Remove(0, sbProps.Length);
                    htExtraAttr.Clear();

                    for (int x = 0; x < headerStr.Length; x++)
                    {
                        if (values[x] != "")
                        {
                            #region Set Common Info
                            switch (headerStr[x])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        isUpdateMode = true;
                                        nextTagId = values[x];
                                    }
                                    break;

                                case "Name":
                                    deviceName = values[x];
                                    htExtraAttr.Add("cn", new CAttribute("cn", deviceName, true));
                                    break;

                                case "Desc":
                                    deviceDesc = values[x];
                                    htExtraAttr.Add("description", new CAttribute("description", deviceDesc, false));
                                    break;

                                case "ModelName":
                                    deviceModel = values[x];
                                    string modelDn = "cn=" + deviceModel + "," + Common.PATH_DEVICE_MODEL;
                                    htExtraAttr.Add("apatModel", new CAttribute("apatModel", modelDn, true));
                                    // The model type is fixed at "10" for every broadcast server
                                    // row that has a ModelName.
                                    htExtraAttr.Add("apatModelT", new CAttribute("apatModelT", "10", true));
                                    break;

                                case "DevicePool":
                                    string devicePoolName = values[x];
                                    if (m_oFrm.htDevicePool.ContainsKey(devicePoolName))
                                    {
                                        devicePool = m_oFrm.htDevicePool[devicePoolName].ToString();
                                    }
                                    break;

                                case "Location":
                                    deviceLocation = values[x];
                                    if (m_oFrm.htLocation.ContainsKey(deviceLocation))
                                    {
                                        deviceLocation = m_oFrm.htLocation[deviceLocation].ToString();
                                        htExtraAttr.Add("apatLocationId", new CAttribute("apatLocationId", deviceLocation, false));
                                    }
                                    
                                    break;

                                case "IpAddress":
                                    deviceIpAddress = values[x];
                                    int nIPVer = Common.IsValidIPAddress(deviceIpAddress);
                                    if (nIPVer == 4)
                                    {
                                        htExtraAttr.Add("apatIpAddress", new CAttribute("apatIpAddress", deviceIpAddress, false));
                                    }
                                    else if (nIPVer == 6)
                                    {
                                        // Here an IPv6 address is added with Add, since no other
                                        // column in this sheet writes apatIp6Address.
                                        htExtraAttr.Add("apatIp6Address", new CAttribute("apatIp6Address", Common.expandIpv6Addr(deviceIpAddress), false));
                                    }
                                    break;

                                case "ControlPort":
                                    deviceControlPort = values[x];
                                    htExtraAttr.Add("apatSigPort", new CAttribute("apatSigPort", deviceControlPort, false));
                                    break;

                                case "NetworkDomain":
                                    deviceNetworkDomain = values[x];
                                    sbProps.Append("netdomain.name=" + deviceNetworkDomain);
                                    break;

                                case "IsRecording":
                                    // The recording flag is uppercased before it is appended. For
                                    // example, "yes" gives "&is.recording=YES" in apatProps.
                                    deviceIsRecording = values[x].ToUpper();
                                    sbProps.Append("&is.recording=" + deviceIsRecording);
                                    break;

                                case "Version":
                                    deviceVersion = values[x];
                                    break;
                                default:
                                    break;
                            }
                            #endregion
                        }
                    }
                    // As in the presence import, apatProps is written only if NetworkDomain or
                    // IsRecording had a value.
                    if (sbProps.Length > 0)
                    {
                        htExtraAttr.Add("apatProps", new CAttribute("apatProps", sbProps.ToString(), false));
                    }

                    if (devicePool != "")
                    {
                        htExtraAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", devicePool, false));
                    }
                    else
                    {
                        htExtraAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    }
                    
                    if (deviceVersion != "")
                    {
                        htExtraAttr.Add("apatVersion", new CAttribute("apatVersion", deviceVersion, true));
                    }

                    htExtraAttr.Add("apatTag", new CAttribute("apatTag", nextTagId, true));

                    CLdapEntry deviceEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES),
                        "apatTag",
                        nextTagId,
                        "apocDevice",
                        htExtraAttr);

                    totalCount++;

                    // The next row without a TagId takes the tag above every tag written so far,
                    // also after a tag taken from the sheet in update mode.
                    {
                        int nextInt = int.Parse(nextTagId);
                        nextInt++;
                        freeTagId = Math.Max(int.Parse(freeTagId), nextInt).ToString();
                    }

                    // Progress runs from 1 to RowCount - 1 as the rows are written, and each call
                    // carries the DN of the entry just created.
                    oFrm.updateProgress("Data Import",
                        "Broadcast Server",
                        RowCount - 1,
                        i - 1,
                        deviceEntry.getDn());
                }

                if (counter != null)
                {
                    // The counter update runs only after every row succeeded. An exception in any
                    // row skips it, so MaxId and TotalCount keep the values read at the start.
                    counter.MaxId = int.Parse(freeTagId) - 2;
                    counter.TotalCount = totalCount - 1;
                    counter.UpdateCountInfo();
                }
                // This category progress call is the same as at the end of ImportPresenceServer.
                oFrm.updateCategoryProgress("Import", "Call");
                Trace.WriteLine("###### ImportBroadcastServer End");
            }
            catch (Exception ex)
            {
                // Errors are logged and shown in a message box, and the method then returns
                // normally to its caller.
                Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        #endregion
    }
}
