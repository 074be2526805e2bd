/*
 * Two import methods read device rows from named worksheets of an Excel workbook and create one
 * directory entry per row under the devices path: one for MCU servers and one for presence
 * servers. Each method reads row 1 as column headers, then turns every following row into a
 * Hashtable of attributes keyed by directory attribute name. Pool, location and profile names are
 * resolved through lookup tables cached on the shared ExcelExportImport form. Tags come from an
 * OrganizationEntryCounter and advance row by row; the counter is written back after the last row,
 * and progress is reported to the form for each entry.
 */
using System;
using System.Collections;
using weltedex.comm;
using weltedex.share;
using weltedex.ui.search;
using weltedex.ldap;
using Excel = Microsoft.Office.Interop.Excel; 

namespace weltedex.ui.util.excel.device
{
    public partial class ImportDevice
    {

        /// <summary>
        /// Creates one MCU server device per data row of the "soho mcu server" sheet. A missing
        /// sheet ends the method quietly. Any later exception stops the import at that row, but
        /// entries already created for earlier rows remain.
        /// </summary>
        public void ImportIPNEXTSOHOMcuServer(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Everything after opening the sheet runs under this try, so an exception at any row
            // is traced and shown through oFrm.ExceptionMessageBox. The counter write-back after
            // the loop is then skipped.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportIPNEXTSOHOMcuServer Start");
                // The cached lookup tables below are read from and stored on this form, so they
                // carry over to later imports that use the same form.
                this.m_oFrm = oFrm;

                Microsoft.Office.Interop.Excel.Worksheet oWs = null;
                int nMaxCol, nMaxRow, nMaxWsRow;
                nMaxCol = nMaxRow = 0;
                nMaxWsRow = 0;

                try
                {
                    // If the sheet lookup or the UsedRange read throws, the inner catch returns at
                    // once: no message, no counter update and no progress call.
                    oWs = (Microsoft.Office.Interop.Excel.Worksheet)oWB.Worksheets["soho mcu server"];
                    // Row 1 holds the headers, so the data rows run from 2 to nMaxRow. For
                    // example, a used range of 5 rows gives 4 devices.
                    nMaxRow = oWs.UsedRange.Rows.Count;
                    nMaxCol = oWs.UsedRange.Columns.Count;
                    nMaxWsRow = nMaxRow - 1;
                }
                catch (Exception e)
                {
                    return;
                }

                // wsMaxColStr names the last used column. The header row and each data row are
                // both read from A to that column, so arrHeader[n] and strDataVal[n] refer to the
                // same column.
                string wsMaxColStr = ExcelCommon.getExcelHeader(nMaxCol - 1);
                Microsoft.Office.Interop.Excel.Range wsHeaderColumn = oWs.get_Range("A1", wsMaxColStr + "1");
                // Value2 of a multi-cell range comes back as an object array, which
                // ConvertToStringArray turns into the header strings that the switch below matches
                // exactly.
                System.Array arrHeaderValue = (System.Array)wsHeaderColumn.Cells.Value2;
                string[] arrHeader = ExcelCommon.ConvertToStringArray(arrHeaderValue);

                string[] strDataVal = null;

                // The counter supplies the current highest tag (MaxId) and the number of entries
                // (TotalCount). The first row without its own TagId gets MaxId + 1; for example, a
                // MaxId of 10 gives "11".
                OrganizationEntryCounter deviceCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
                string strLastId = (deviceCounter.MaxId + 1).ToString();
                // strLastId is the tag of the row being built. strNextId is the tag the next row
                // starts from when it has no TagId of its own.
                string strNextId = strLastId;
                // iTotalCount is incremented once per created entry and later feeds the counter's
                // TotalCount.
                int iTotalCount = deviceCounter.TotalCount;

                // Becomes true only when a row supplies its own TagId outside add mode.
                bool isModifyLastTag = false;

                // These locals only hold copies of cell text for the current row. The entry itself
                // is built from htEntry.
                string fieldTagId = "";
                string fieldName = "";
                string fieldModel = "";
                string fieldDescription = "";
                string fieldIpAddr = "";
                string fieldIpv6Addr = "";
                string fieldModelType = "";
                string fieldSignalingPort = "";
                string fieldDevicePool = "";
                string fieldLocation = "";
                string fieldDeviceProfile = "";
                string fieldAutoRegistration = "";
                string fieldMacAddress = "";
                string fieldSscpStatus = "";
                string fieldAPOSVersion = "";
                string fieldCallManagerProps = "";
                string fieldNetDomain = "";
                string fieldConferenceTagId = "";
                
                // One table is reused for every row and cleared at the top of each iteration.
                // Hashtable.Add throws on a key that is already present, so two columns mapping to
                // the same attribute make the import stop at that row.
                Hashtable htEntry = new Hashtable();

                // Each lookup table is loaded from the directory only while it is empty, so a
                // table filled by an earlier import on the same form is reused as it is.
                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");

                if (m_oFrm.htLocation.Count == 0)
                    m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");

                if (m_oFrm.htDeviceProfile.Count == 0)
                    m_oFrm.htDeviceProfile = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocDevProfile)", Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE), "cn", "apatTag");

                // Each iteration reads one sheet row, builds its attributes, creates the entry and
                // reports progress.
                for (int i = 2; i <= nMaxRow; i++)
                {
                    oFrm.m_bIsDeviceImport = true;
                    Microsoft.Office.Interop.Excel.Range wsDataColumn = oWs.get_Range("A" + i.ToString(), wsMaxColStr + i.ToString());
                    System.Array arrDataValue = (System.Array)wsDataColumn.Cells.Value2;
                    strDataVal = ExcelCommon.ConvertToStringArray(arrDataValue);

                    isModifyLastTag = false;
                    // Each row starts from the next free tag. A TagId cell read later in the row
                    // may replace it.
                    strLastId = strNextId;

                    fieldTagId = "";
                    fieldName = "";
                    fieldModel = "";
                    fieldDescription = "";
                    fieldIpAddr = "";
                    fieldIpv6Addr = "";
                    fieldModelType = "";
                    fieldSignalingPort = "";
                    fieldDevicePool = "";
                    fieldLocation = "";
                    fieldDeviceProfile = "";
                    fieldAutoRegistration = "";
                    fieldMacAddress = "";
                    fieldSscpStatus = "";
                    fieldAPOSVersion = "";
                    fieldCallManagerProps = "";
                    fieldNetDomain = "";
                    fieldConferenceTagId = "";


                    // Clearing here keeps attributes of the previous row out of this entry.
                    htEntry.Clear();

                    // Empty cells are skipped, so their attributes are left out of the entry.
                    // Headers that match no case are ignored.
                    for (int n = 0; n < arrHeader.Length; n++)
                    {
                        if (strDataVal[n] != "")
                        {
                            switch (arrHeader[n])
                            {
                                case "TagId":
                                    // The TagId column is honoured only outside add mode. There it
                                    // replaces the running tag for this row. In add mode the cell
                                    // is ignored and the tag comes from the counter.
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        isModifyLastTag = true;
                                        strLastId = strDataVal[n];
                                    }
                                    break;
                                case "Name":
                                    fieldName = strDataVal[n];
                                    htEntry.Add("cn", new CAttribute("cn", fieldName, true));
                                    break;
                                case "Model":
                                    fieldModel = strDataVal[n];
                                    htEntry.Add("apatModel", new CAttribute("apatModel", fieldModel, true));
                                    break;                              
                                case "Description":
                                    fieldDescription = strDataVal[n];
                                    htEntry.Add("description", new CAttribute("description", fieldDescription));
                                    break;
                                case "IPAddress":
                                    fieldIpAddr = strDataVal[n];
                                    htEntry.Add("apatIpAddress", new CAttribute("apatIpAddress", fieldIpAddr));
                                    break;
                                case "IPv6Address":
                                    fieldIpv6Addr = strDataVal[n];
                                    htEntry.Add("apatIp6Address", new CAttribute("apatIp6Address", fieldIpv6Addr));
                                    break;
                                // The cell is split on '/' into a multi-valued attribute. For
                                // example, "A/B" gives the values "A" and "B". Split always
                                // returns at least one piece, so a non-empty cell always adds
                                // apatModelT.
                                case "ModelType":
                                    ArrayList modelTList = new ArrayList();
                                    fieldModelType = strDataVal[n];
                                    string[] modelTs = fieldModelType.Split('/');

                                    for (int j = 0; j < modelTs.Length; j++)
                                    {
                                        modelTList.Add(modelTs[j].ToString());
                                    }

                                    if (modelTList.Count > 0)
                                    {
                                        htEntry.Add("apatModelT", new CAttribute("apatModelT", modelTList));
                                    }

                                    break;
                                case "SignalingPort":
                                    fieldSignalingPort = strDataVal[n];
                                    htEntry.Add("apatSigPort", new CAttribute("apatSigPort", fieldSignalingPort));
                                    break;
                                // The cell holds a pool name, and the cached table gives the id
                                // stored in apatDevicePoolId. A name not found in the table drops
                                // the attribute without any message.
                                case "DevicePool":
                                    fieldDevicePool = strDataVal[n];
                                    if (m_oFrm.htDevicePool.ContainsKey(fieldDevicePool))
                                    {
                                        string strTagId = m_oFrm.htDevicePool[fieldDevicePool].ToString();
                                        htEntry.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", strTagId));
                                    }
                                    break;
                                // Resolved the same way as the pool. An unknown location name adds
                                // no apatLocationId.
                                case "Location":
                                    fieldLocation = strDataVal[n];
                                    if (m_oFrm.htLocation.ContainsKey(fieldLocation))
                                    {
                                        string strTagId = m_oFrm.htLocation[fieldLocation].ToString();
                                        htEntry.Add("apatLocationId", new CAttribute("apatLocationId", strTagId));
                                    }
                                    break;
                                // An unknown profile name adds no apatDevProfileId.
                                case "DeviceProfile":
                                    fieldDeviceProfile = strDataVal[n];
                                    if (m_oFrm.htDeviceProfile.ContainsKey(fieldDeviceProfile))
                                    {
                                        string strTagId = m_oFrm.htDeviceProfile[fieldDeviceProfile].ToString();
                                        htEntry.Add("apatDevProfileId", new CAttribute("apatDevProfileId", strTagId));
                                    }
                                    break;
                                case "AutoRegistration":
                                    fieldAutoRegistration = strDataVal[n];
                                    htEntry.Add("apatRegT", new CAttribute("apatRegT", fieldAutoRegistration));
                                    break;
                                case "MacAddress":
                                    fieldMacAddress = strDataVal[n];
                                    htEntry.Add("apatMac", new CAttribute("apatMac", fieldMacAddress));
                                    break;
                                case "SscpStatus":
                                    fieldSscpStatus = strDataVal[n];
                                    htEntry.Add("apatSscpStatus", new CAttribute("apatSscpStatus", fieldSscpStatus));
                                    break;
                                case "APOSVersion":
                                    fieldAPOSVersion = strDataVal[n];
                                    htEntry.Add("apatVersion", new CAttribute("apatVersion", fieldAPOSVersion));
                                    break;
                                case "CallManagerProps":
                                    fieldCallManagerProps = strDataVal[n];
                                    htEntry.Add("apatProps", new CAttribute("apatProps", fieldCallManagerProps));
                                    break;
                                // This header is matched by the attribute name itself. Its value
                                // is split on '/' into several values, so "a/b" stores "a" and
                                // "b".
                                case "apatNetDomain":
                                    ArrayList netDomains = new ArrayList();
                                    fieldNetDomain = strDataVal[n];
                                    string[] arrDomains = fieldNetDomain.Split('/');

                                    for (int j = 0; j < arrDomains.Length; j++)
                                    {
                                        netDomains.Add(arrDomains[j].ToString());
                                    }

                                    if (netDomains.Count > 0)
                                    {
                                        htEntry.Add("apatNetDomain", new CAttribute("apatNetDomain", netDomains));
                                    }

                                    break;
                                // The cell value becomes the tag part of a reference under the
                                // conference resource path. For example, "5" gives "apatTag=5,"
                                // followed by that path. Whether such an entry exists is not
                                // checked here.
                                case "ConferenceTagId":
                                    fieldConferenceTagId = strDataVal[n];
                                    string strResource = "apatTag=" + fieldConferenceTagId + "," + Common.PATH_CONFERENCE_RESOURCE;
                                    htEntry.Add("confatProfileRef", new CAttribute("confatProfileRef", strResource));
                                    break;
                            }
                        }
                    }

                    // The tag is added after the column loop so that it holds either the
                    // counter-derived tag or the row's own TagId, whichever the loop left in
                    // strLastId.
                    htEntry.Add("apatTag", new CAttribute("apatTag", strLastId, true));

                    // MCU entries get the device class plus the conference device class. The
                    // presence import uses psocDevice in place of the second class.
                    string[] objectClass = new string[2];
                    objectClass[0] = "apocDevice";
                    objectClass[1] = "confocDevice";

                    // The entry is created under the devices base DN with apatTag as its naming
                    // attribute. Its value is strLastId, so two rows with the same tag collide.
                    CLdapEntry newEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", strLastId, objectClass, htEntry);

                    // Incremented for each created entry, regardless of how the tag was chosen.
                    iTotalCount++;
                    //Last TagId is Modifyed value exist
                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD && isModifyLastTag)
                    {
                        // The row's own TagId plus one. For example, a TagId of 40 gives "41",
                        // which the Math.Max step below then compares with the running next tag.
                        strLastId = (int.Parse(strLastId) + 1).ToString();
                    }
                    else
                    {
                        // One more than the tag just written. int.Parse throws on a non-numeric
                        // TagId, and the outer catch then ends the whole import.
                        int iLastTag = int.Parse(strLastId);
                        iLastTag++;
                        strLastId = iLastTag.ToString();
                        
                        //Last TagId + 1
                    }
                    // The next row without a TagId takes the tag above every tag written so far:
                    // a row's own TagId in non-add mode may lie below or above it.
                    strNextId = Math.Max(int.Parse(strNextId), int.Parse(strLastId)).ToString();

                    // The total is the number of data rows, and i - 1 is this row's 1-based
                    // position. For example, sheet row 2 reports 1 of 4 when nMaxRow is 5.
                    oFrm.updateProgress("Data Import", "Mcu Server", nMaxRow-1, i-1, newEntry.getDn());
                }

                if (deviceCounter != null)
                {
                    // The counter is written back from the running values. For example, with a
                    // stored MaxId of 10 and TotalCount of 5, the first row gets tag "11"; after
                    // two rows in add mode the next unused value is "13" and the total is 7, so
                    // MaxId is set to 11 and TotalCount to 6.
                    deviceCounter.MaxId = (int.Parse(strNextId)) - 2;
                    deviceCounter.TotalCount = iTotalCount - 1;
                    deviceCounter.UpdateCountInfo();
                }

                // Runs only when every row was imported without an exception.
                oFrm.updateCategoryProgress("Import", "Device");

                System.Diagnostics.Trace.WriteLine("###### ImportMcuServer End");
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Creates one presence server device per data row of the "soho presence server" sheet. It
        /// follows the same steps as the MCU import and shares the same counter and cached lookup
        /// tables; only the extra columns, the second object class and the progress labels differ.
        /// </summary>
        public void ImportIPNEXTSOHOPresenceServer(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportIPNEXTSOHOPresenceServer Start");
                // The form's lookup tables are shared with the MCU import, so whichever of the two
                // runs first loads them.
                this.m_oFrm = oFrm;

                Microsoft.Office.Interop.Excel.Worksheet oWs = null;
                int nMaxCol, nMaxRow, nMaxWsRow;
                nMaxCol = nMaxRow = 0;
                nMaxWsRow = 0;

                try
                {
                    // A workbook without this sheet makes the inner catch return with no message
                    // and no counter change.
                    oWs = (Microsoft.Office.Interop.Excel.Worksheet)oWB.Worksheets["soho presence server"];
                    nMaxRow = oWs.UsedRange.Rows.Count;
                    nMaxCol = oWs.UsedRange.Columns.Count;
                    nMaxWsRow = nMaxRow - 1;
                }
                catch (Exception e)
                {
                    return;
                }

                // As in the MCU import, headers and data are read across the same column span, so
                // they line up by index.
                string wsMaxColStr = ExcelCommon.getExcelHeader(nMaxCol - 1);
                Microsoft.Office.Interop.Excel.Range wsHeaderColumn = oWs.get_Range("A1", wsMaxColStr + "1");
                System.Array arrHeaderValue = (System.Array)wsHeaderColumn.Cells.Value2;
                string[] arrHeader = ExcelCommon.ConvertToStringArray(arrHeaderValue);

                string[] strDataVal = null;

                // This uses the same device counter path as the MCU import. When both imports run,
                // the second one starts from whatever MaxId the first one wrote back.
                OrganizationEntryCounter deviceCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
                string strLastId = (deviceCounter.MaxId + 1).ToString();
                string strNextId = strLastId;
                int iTotalCount = deviceCounter.TotalCount;
                bool isModifyLastTag = false;

                string fieldTagId = "";
                string fieldName = "";
                string fieldModel = "";
                string fieldDescription = "";
                string fieldIpAddr = "";
                string fieldIpv6Addr = "";
                string fieldModelType = "";
                string fieldSignalingPort = "";
                string fieldDevicePool = "";
                string fieldLocation = "";
                string fieldDeviceProfile = "";
                string fieldAutoRegistration = "";
                string fieldMacAddress = "";
                string fieldSscpStatus = "";
                string fieldAPOSVersion = "";
                string fieldCallManagerProps = "";
                string fieldNetDomain = "";
                string fieldPresenceProps = "";
                string fieldPresenceTagId = "";

                Hashtable htEntry = new Hashtable();

                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");

                if (m_oFrm.htLocation.Count == 0)
                    m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");

                if (m_oFrm.htDeviceProfile.Count == 0)
                    m_oFrm.htDeviceProfile = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocDevProfile)", Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE), "cn", "apatTag");

                // Data rows run from sheet row 2 to the last used row, one entry per row.
                for (int i = 2; i <= nMaxRow; i++)
                {
                    oFrm.m_bIsDeviceImport = true;
                    Microsoft.Office.Interop.Excel.Range wsDataColumn = oWs.get_Range("A" + i.ToString(), wsMaxColStr + i.ToString());
                    System.Array arrDataValue = (System.Array)wsDataColumn.Cells.Value2;
                    strDataVal = ExcelCommon.ConvertToStringArray(arrDataValue);

                    isModifyLastTag = false;
                    // Each row begins with the next free tag, and a TagId cell can override it
                    // outside add mode.
                    strLastId = strNextId;

                    fieldTagId = "";
                    fieldName = "";
                    fieldModel = "";
                    fieldDescription = "";
                    fieldIpAddr = "";
                    fieldIpv6Addr = "";
                    fieldModelType = "";
                    fieldSignalingPort = "";
                    fieldDevicePool = "";
                    fieldLocation = "";
                    fieldDeviceProfile = "";
                    fieldAutoRegistration = "";
                    fieldMacAddress = "";
                    fieldSscpStatus = "";
                    fieldAPOSVersion = "";
                    fieldCallManagerProps = "";
                    fieldNetDomain = "";
                    fieldPresenceProps = "";
                    fieldPresenceTagId = "";

                    // Cleared so that no attribute from the previous row is carried into this
                    // entry.
                    htEntry.Clear();

                    for (int n = 0; n < arrHeader.Length; n++)
                    {
                        if (strDataVal[n] != "")
                        {
                            switch (arrHeader[n])
                            {
                                case "TagId":
                                    // Outside add mode the row's TagId replaces the running tag.
                                    // In add mode the cell is ignored.
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        isModifyLastTag = true;
                                        strLastId = strDataVal[n];
                                    }
                                    break;
                                case "Name":
                                    fieldName = strDataVal[n];
                                    htEntry.Add("cn", new CAttribute("cn", fieldName, true));
                                    break;
                                case "Model":
                                    fieldModel = strDataVal[n];
                                    htEntry.Add("apatModel", new CAttribute("apatModel", fieldModel, true));
                                    break;
                                case "Description":
                                    fieldDescription = strDataVal[n];
                                    htEntry.Add("description", new CAttribute("description", fieldDescription));
                                    break;
                                case "IPAddress":
                                    fieldIpAddr = strDataVal[n];
                                    htEntry.Add("apatIpAddress", new CAttribute("apatIpAddress", fieldIpAddr));
                                    break;
                                case "IPv6Address":
                                    fieldIpv6Addr = strDataVal[n];
                                    htEntry.Add("apatIp6Address", new CAttribute("apatIp6Address", fieldIpv6Addr));
                                    break;
                                // Split on '/' into several values. A non-empty cell always yields
                                // at least one.
                                case "ModelType":
                                    ArrayList modelTList = new ArrayList();
                                    fieldModelType = strDataVal[n];
                                    string[] modelTs = fieldModelType.Split('/');

                                    for (int j = 0; j < modelTs.Length; j++)
                                    {
                                        modelTList.Add(modelTs[j].ToString());
                                    }

                                    if (modelTList.Count > 0)
                                    {
                                        htEntry.Add("apatModelT", new CAttribute("apatModelT", modelTList));
                                    }
                                    break;
                                case "SignalingPort":
                                    fieldSignalingPort = strDataVal[n];
                                    htEntry.Add("apatSigPort", new CAttribute("apatSigPort", fieldSignalingPort));
                                    break;
                                // Unknown pool names are skipped without a message, so the entry
                                // is created without apatDevicePoolId.
                                case "DevicePool":
                                    fieldDevicePool = strDataVal[n];
                                    if (m_oFrm.htDevicePool.ContainsKey(fieldDevicePool))
                                    {
                                        string strTagId = m_oFrm.htDevicePool[fieldDevicePool].ToString();
                                        htEntry.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", strTagId));
                                    }
                                    break;
                                case "Location":
                                    fieldLocation = strDataVal[n];
                                    if (m_oFrm.htLocation.ContainsKey(fieldLocation))
                                    {
                                        string strTagId = m_oFrm.htLocation[fieldLocation].ToString();
                                        htEntry.Add("apatLocationId", new CAttribute("apatLocationId", strTagId));
                                    }
                                    break;
                                case "DeviceProfile":
                                    fieldDeviceProfile = strDataVal[n];
                                    if (m_oFrm.htDeviceProfile.ContainsKey(fieldDeviceProfile))
                                    {
                                        string strTagId = m_oFrm.htDeviceProfile[fieldDeviceProfile].ToString();
                                        htEntry.Add("apatDevProfileId", new CAttribute("apatDevProfileId", strTagId));
                                    }
                                    break;
                                case "AutoRegistration":
                                    fieldAutoRegistration = strDataVal[n];
                                    htEntry.Add("apatRegT", new CAttribute("apatRegT", fieldAutoRegistration));
                                    break;
                                case "MacAddress":
                                    fieldMacAddress = strDataVal[n];
                                    htEntry.Add("apatMac", new CAttribute("apatMac", fieldMacAddress));
                                    break;
                                case "SscpStatus":
                                    fieldSscpStatus = strDataVal[n];
                                    htEntry.Add("apatSscpStatus", new CAttribute("apatSscpStatus", fieldSscpStatus));
                                    break;
                                case "APOSVersion":
                                    fieldAPOSVersion = strDataVal[n];
                                    htEntry.Add("apatVersion", new CAttribute("apatVersion", fieldAPOSVersion));
                                    break;
                                case "CallManagerProps":
                                    fieldCallManagerProps = strDataVal[n];
                                    htEntry.Add("apatProps", new CAttribute("apatProps", fieldCallManagerProps));
                                    break;
                                // The header is the attribute name itself. The value is split on
                                // '/' into several domains.
                                case "apatNetDomain":
                                    ArrayList netDomains = new ArrayList();
                                    fieldNetDomain = strDataVal[n];
                                    string[] arrDomains = fieldNetDomain.Split('/');

                                    for (int j = 0; j < arrDomains.Length; j++)
                                    {
                                        netDomains.Add(arrDomains[j].ToString());
                                    }

                                    if (netDomains.Count > 0)
                                    {
                                        htEntry.Add("apatNetDomain", new CAttribute("apatNetDomain", netDomains));
                                    }
                                    break;
                                // Stored unchanged as a single msatProps value.
                                case "PresenceProps":
                                    fieldPresenceProps = strDataVal[n];
                                    htEntry.Add("msatProps", new CAttribute("msatProps", fieldPresenceProps));
                                    break;
                                // Builds a reference under the presence profile path. For example,
                                // "7" gives "apatTag=7," followed by that path. The referenced
                                // profile's existence is not checked.
                                case "PresenceTagId":
                                    fieldPresenceTagId = strDataVal[n];
                                    string strResource = "apatTag=" + fieldPresenceTagId + "," + Common.PATH_PS_PROFILES;
                                    htEntry.Add("psatProfileRef", new CAttribute("psatProfileRef", strResource));
                                    break;
                            }
                        }
                    }

                    // This is the row's final tag: either the counter-derived value or its own
                    // TagId outside add mode.
                    htEntry.Add("apatTag", new CAttribute("apatTag", strLastId, true));

                    // Presence entries carry the device class plus psocDevice.
                    string[] objectClass = new string[2];
                    objectClass[0] = "apocDevice";
                    objectClass[1] = "psocDevice";

                    // The entry is named by apatTag under the devices base DN, so a duplicate tag
                    // fails on creation and the outer catch ends the import.
                    CLdapEntry newEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", strLastId, objectClass, htEntry);

                    iTotalCount++;

                    //Last TagId is Modifyed value exist
                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD && isModifyLastTag)
                    {
                        // The row's own TagId plus one. Math.Max below keeps the next tag from
                        // falling back below tags already written.
                        strLastId = (int.Parse(strLastId) + 1).ToString();
                    }
                    else
                    {
                        // The same tag advance as the conference import: one more than the tag
                        // just used. A
                        // non-numeric TagId makes int.Parse throw and ends the import.
                        int iLastTag = int.Parse(strLastId);
                        iLastTag++;
                        strLastId = iLastTag.ToString();
                        
                        //Last TagId + 1
                    }
                    // The next row without a TagId takes the tag above every tag written so far:
                    // a row's own TagId in non-add mode may lie below or above it.
                    strNextId = Math.Max(int.Parse(strNextId), int.Parse(strLastId)).ToString();

                    // Reports this row's position against the number of data rows, with the new
                    // entry's DN.
                    oFrm.updateProgress("Data Import", "Presence Server", nMaxRow - 1, i - 1, newEntry.getDn());
                }

                // Writes back the same way as the MCU import. For example, with a stored MaxId of
                // 3, a single row in add mode gets tag "4", leaves strNextId at "5" and stores
                // MaxId 3.
                if (deviceCounter != null)
                {
                    deviceCounter.MaxId = (int.Parse(strNextId)) - 2;
                    deviceCounter.TotalCount = iTotalCount - 1;
                    deviceCounter.UpdateCountInfo();
                }

                // This category call passes "User", where the MCU import passes "Device".
                oFrm.updateCategoryProgress("Import", "User");

                System.Diagnostics.Trace.WriteLine("###### ImportPresenceServer End");
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }
    }
}
