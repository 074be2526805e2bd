/*
 * Reads the "proxy server" worksheet of an Excel workbook and creates a SIP proxy server terminal
 * entry and a device entry in the directory for each data row. Row 1 supplies the column names.
 * Each later row is mapped column by column into two attribute tables, one for the cmocTerminal
 * entry and one for the apocDevice entry, using name lookups against pool, location, call class,
 * translation rule and inbound access rule tables cached on the form. The terminal is created
 * first so that its DN can be stored on the device, and the registration address entries listed in
 * the row are updated to point back at it. New ids come from an OrganizationEntryCounter read
 * before the loop and written back once after the last row.
 */
using System;
using System.Collections;
using System.Text;
using System.Diagnostics;

using Excel = Microsoft.Office.Interop.Excel;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;
using weltedex.ui.search;

namespace weltedex.ui.util.excel.device
{
    public partial class ImportDevice
    {
        #region Private Members


        #endregion

        #region Device For SIP Proxy Server

        /// <summary>
        /// SIP Proxy Server를 import한다.
        /// </summary>
        public void ImportSIPProxyServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Any exception after the sheet is opened ends the whole import in the catch at the
            // bottom. Rows created before it stay in the directory, and the counter update after
            // the loop is skipped.
            try
            {
                Trace.WriteLine("###### ImportSIPProxyServer Start");
                // The form is kept so that its cached lookup tables and its progress display are
                // used by this import.
                m_oFrm = oFrm;

                //Sheet 선택
                Excel.Worksheet oWS = null;
                int nRow = 0;
                int nCol = 0;
                try
                {
                    // A workbook without a sheet named "proxy server" makes this indexer throw.
                    // The inner catch then returns quietly, so no row is read and no message is
                    // shown.
                    oWS = (Excel.Worksheet)oWB.Worksheets["proxy server"];
                    nRow = oWS.UsedRange.Rows.Count;
                    nCol = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                // sExcelCol is the right edge of the header range and of every row range below, so
                // the header array and each row array have the same width and arrCol[j] lines up
                // with arrColName[j].
                string sExcelCol = ExcelCommon.getExcelHeader(nCol - 1);

                //1st row selection
                Excel.Range range = oWS.get_Range("A1", sExcelCol + "1");
                // The header row's cell values are turned into strings, one per column, and used
                // as the keys matched by the switch below.
                Array arr = (Array)range.Cells.Value2;
                string[] arrColName = ExcelCommon.ConvertToStringArray(arr);

                string[] arrCol = null;
                bool bIsModify = false;
                // Each column value is held in its own string, and all of them are reset to "" at
                // the start of every row.
                string sName = "";
                string sDesc = "";
                string sDevicePool = "";
                string sLocation = "";
                string sSIPUserName = "";
                string sSIPPassword = "";
                string sLocalDomain = "";
                string sNetworkDomain = "";
                string sCalledNumber = "";
                string sCallingNumber = "";
                string sCallPriority = "";
                string sSIPProxyServerList = "";
                string sRTPProxyRequired = "";
                string sUseLocalHostName = "";
                string sUseUserName = "";
                string sRegister = "";
                string sUseMusicOnHold = "";
                string sNortelHold = "";
                string sExternalDevice = "";
                string sAddressInfo = "";
                string sPartitionAccessList = "";
                string sCallingPartyPresentation = "";
                string sCallerIDDN = "";
                string sMonitoringFault = "";
                string sUsePAssertedIdentityHeader = "";
                string sRegisterExpireTimeout = "";
                string sVersion = "";
                string sInboundAccessRule = "";
                string sFailCallRedirection = "";
                string sTargetIp = "";
                string sTargetPort = "";
                string sFailCause = "";
                string sCIDUseFromHeader = "";

                // htAttribute collects the attributes of the cmocTerminal entry and
                // htAttributeForModel those of the apocDevice entry. Both are cleared for each row
                // and filled with Hashtable.Add, so a key added twice in one row, such as from a
                // repeated column header, throws and ends the import.
                Hashtable htAttribute = new Hashtable();
                Hashtable htAttributeForModel = new Hashtable();

                // arrServer holds the '/'-separated proxy server entries, arrAddressInfo the
                // '/'-separated address entries, and arrAddressTag the tags looked up for those
                // addresses.
                ArrayList arrServer = new ArrayList();
                ArrayList arrAddressInfo = new ArrayList();
                ArrayList arrAddressTag = new ArrayList();

                OrganizationEntryCounter counter = null;
                string sMaxId = "";
                string sTerminalMaxId = "";

                // device pool을 로딩하지 않은 경우 로딩한다.
                if (m_oFrm.htDevicePool.Count == 0)
                    m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                "(objectClass=cmocDevicePool)",
                                                Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL),
                                                "cn", "apatTag");
                // location을 로딩하지 않은 경우 로딩한다.
                if (m_oFrm.htLocation.Count == 0)
                    m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                "(objectClass=apocLocation)",
                                                Common.GetSearchBaseDnText(Common.PATH_LOCATIONS),
                                                "cn", "apatTag");
                // call class를 로딩하지 않은 경우 로딩한다.
                if (m_oFrm.htCallClass.Count == 0)
                    m_oFrm.htCallClass = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                "(objectClass=cmocCallClass)",
                                                Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES),
                                                "cn", "cmatTag");
                // translation rule을 로딩하지 않은 경우 로딩한다.
                if (m_oFrm.htTranslationRule.Count == 0)
                    m_oFrm.htTranslationRule = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                "(objectClass=cmocTranslationRuleSet)",
                                                Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES),
                                                "cn", "cmatTag");
                // inbound access rule을 로딩하지 않은 경우 로딩한다.
                if (m_oFrm.htInboundAccessRule.Count == 0)
                    m_oFrm.htInboundAccessRule = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                "(objectClass=cmocAccessRule)",
                                                Common.GetSearchBaseDnText(Common.PATH_INBOUND_ACCESS_RULES),
                                                "cn", "cmatTag");

                // The counter reads the current device and terminal counts under PATH_DEVICES, and
                // its MaxId and TerminalMaxId plus one give the first free device tag and terminal
                // tag. With MaxId 10 and TerminalMaxId 20, the first row without ids gets device
                // tag "11" and terminal tag "21".
                counter = new OrganizationEntryCounter(m_oServerNode,
                                                        Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
                sMaxId = (counter.MaxId + 1).ToString();
                sTerminalMaxId = (counter.TerminalMaxId + 1).ToString();
                // sNextMaxId and sNextTerminalMaxId carry the next free ids from row to row and
                // are raised after each created row.
                string sNextMaxId = sMaxId, sNextTerminalMaxId = sTerminalMaxId;
                int nTotalCount = counter.TotalCount;

                //rows count
                //record selection
                for (int i = 2; i <= nRow; i++)
                {
                    oFrm.m_bIsDeviceImport = true;
                    // Data starts on row 2 because row 1 holds the column names, and nRow counts
                    // the used rows, so reading stops at the last used row.
                    range = oWS.get_Range("A" + i.ToString(), sExcelCol + i.ToString());
                    arr = (Array)range.Cells.Value2;

                    arrCol = ExcelCommon.ConvertToStringArray(arr);
                    // Every per-row field and table is reset so that values from the previous row
                    // cannot leak into this one. sMaxId and sTerminalMaxId start from the next
                    // free ids.
                    bIsModify = false;
                    sMaxId = sNextMaxId;
                    sTerminalMaxId = sNextTerminalMaxId;
                    sName = "";
                    sDesc = "";
                    sDevicePool = "";
                    sLocation = "";
                    sSIPUserName = "";
                    sSIPPassword = "";
                    sLocalDomain = "";
                    sNetworkDomain = "";
                    sCalledNumber = "";
                    sCallingNumber = "";
                    sCallPriority = "";
                    sSIPProxyServerList = "";
                    sRTPProxyRequired = "";
                    sUseLocalHostName = "";
                    sUseUserName = "";
                    sRegister = "";
                    sUseMusicOnHold = "";
                    sNortelHold = "";
                    sExternalDevice = "";
                    sAddressInfo = "";
                    sPartitionAccessList = "";
                    sCallingPartyPresentation = "";
                    sCallerIDDN = "";
                    sMonitoringFault = "";
                    sUsePAssertedIdentityHeader = "";
                    sRegisterExpireTimeout = "";
                    sVersion = "";
                    sInboundAccessRule = "";
                    sFailCallRedirection = "";
                    sTargetIp = "";
                    sTargetPort = "";
                    sFailCause = "";
                    sCIDUseFromHeader = "";
                    htAttribute.Clear();
                    htAttributeForModel.Clear();
                    arrServer.Clear();
                    arrAddressInfo.Clear();
                    arrAddressTag.Clear();

                    //column count
                    for (int j = 0; j < arrColName.Length; j++)
                    {
                        // An empty cell is skipped, so that field keeps the "" it was reset to,
                        // and later code treats it as not given.
                        if(arrCol[j] != "")
                        {
                            // Column names must match these labels exactly, including case, and a
                            // column with any other name is ignored.
                            switch (arrColName[j])
                            {
                                case "TagId":
                                    // In add mode the TagId and TerminalId columns are ignored and
                                    // the generated ids are used. In any other mode a given id
                                    // replaces the generated one for this row.
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsModify = true;
                                        sMaxId = arrCol[j];
                                    }
                                    break;
                                case "TerminalId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsModify = true;
                                        sTerminalMaxId = arrCol[j];
                                    }
                                    break;
                                case "Name":
                                    sName = arrCol[j];
                                    // The name goes to the terminal as cmatOwnerName and to the
                                    // device as its cn.
                                    htAttribute.Add("cmatOwnerName", new CAttribute("cmatOwnerName", sName, false));
                                    htAttributeForModel.Add("cn", new CAttribute("cn", sName, true));
                                    // cmatOwner is built from sMaxId as it stands when the Name
                                    // column is reached. A TagId column placed to the right of
                                    // Name therefore does not change the owner DN, while it does
                                    // change the device tag written later.
                                    htAttribute.Add("cmatOwner",
                                        new CAttribute("cmatOwner", "apatTag=" + sMaxId + "," + Common.PATH_DEVICES, false));
                                    break;
                                case "Desc":
                                    sDesc = arrCol[j];
                                    htAttributeForModel.Add("description", new CAttribute("description", sDesc, false));
                                    break;
                                case "DevicePool":
                                    // An unknown pool or location name is skipped, so the row
                                    // falls back to pool "1" or has no location. The other
                                    // lookup columns below must name an entry that is already
                                    // loaded: Hashtable returns null for an unknown key, and
                                    // ToString on it throws, which ends the import.
                                    if (m_oFrm.htDevicePool.ContainsKey(arrCol[j]))
                                        sDevicePool = m_oFrm.htDevicePool[arrCol[j]].ToString();
                                    break;
                                case "Location":
                                    if (!m_oFrm.htLocation.ContainsKey(arrCol[j]))
                                        break;
                                    sLocation = m_oFrm.htLocation[arrCol[j]].ToString();
                                    // The location id is written to both entries.
                                    htAttribute.Add("apatLocationId", new CAttribute("apatLocationId", sLocation, false));
                                    htAttributeForModel.Add("apatLocationId", new CAttribute("apatLocationId", sLocation, false));
                                    break;
                                case "SIPUserName":
                                    sSIPUserName = arrCol[j];
                                    break;
                                case "SIPPassword":
                                    sSIPPassword = arrCol[j];
                                    break;
                                case "LocalDomain":
                                    sLocalDomain = arrCol[j];
                                    break;
                                case "NetworkDomain":
                                    sNetworkDomain = arrCol[j];
                                    // The network domain becomes a terminal attribute of its own
                                    // and is not part of cmatProps.
                                    htAttribute.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", sNetworkDomain, false));
                                    break;
                                case "CalledNumber":
                                    // The translation rule id found here is not written directly.
                                    // It is combined with the calling rule into the
                                    // cmatTranslation value after the column loop.
                                    sCalledNumber = m_oFrm.htTranslationRule[arrCol[j]].ToString();
                                    break;
                                case "CallingNumber":
                                    sCallingNumber = m_oFrm.htTranslationRule[arrCol[j]].ToString();
                                    break;
                                case "CallPriority":
                                    sCallPriority = arrCol[j];
                                    htAttribute.Add("cmatCallPriority", new CAttribute("cmatCallPriority", sCallPriority, false));
                                    break;
                                case "SIPProxyServerList":
                                    sSIPProxyServerList = arrCol[j];  //ip,port,id[/ip,port,id]*
                                    // Each '/'-separated piece is one server entry in the form
                                    // shown above. It is split on commas only when the server list
                                    // is built after the column loop.
                                    string[] arrServerList = sSIPProxyServerList.Split('/');
                                    for (int k = 0; k < arrServerList.Length; k++)
                                    {
                                        arrServer.Add(arrServerList[k]);
                                    }
                                    break;
                                case "RTPProxyRequired":
                                    // Flag columns are upper-cased, so a cell of "true" is stored
                                    // as "TRUE".
                                    sRTPProxyRequired = arrCol[j].ToUpper();
                                    htAttribute.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", sRTPProxyRequired, false));
                                    break;
                                case "UseLocalHostName":
                                    sUseLocalHostName = arrCol[j].ToUpper();
                                    break;
                                case "UseUserName":
                                    sUseUserName = arrCol[j].ToUpper();
                                    break;
                                case "Register":
                                    sRegister = arrCol[j].ToUpper();
                                    htAttribute.Add("cmatIsEnable", new CAttribute("cmatIsEnable", sRegister, false));
                                    break;
                                case "UseMusicOnHold":
                                    sUseMusicOnHold = arrCol[j].ToUpper();
                                    htAttribute.Add("cmatIsUseLocalMoh", new CAttribute("cmatIsUseLocalMoh", sUseMusicOnHold, false));
                                    break;
                                case "NortelHold":
                                    sNortelHold = arrCol[j].ToUpper();
                                    // Only a value of TRUE adds the model name "nortel" to the
                                    // terminal, and any other value adds nothing.
                                    if (sNortelHold.ToUpper().Equals("TRUE"))
                                    {
                                        htAttribute.Add("apatModelName", new CAttribute("apatModelName", "nortel", false));
                                    }
                                    break;
                                case "ExternalDevice":
                                    sExternalDevice = arrCol[j].ToUpper();
                                    htAttribute.Add("cmatIsExtDev", new CAttribute("cmatIsExtDev", sExternalDevice, false));
                                    break;
                                case "AddressInfo":
                                    sAddressInfo = arrCol[j];   //user Id, authId, auth password[/user Id, authId, auth password]*
                                    // Each '/'-separated piece is one address entry of user id,
                                    // auth id and auth password, and it is split on commas later
                                    // in the address loop.
                                    string[] arrAddress = sAddressInfo.Split('/');
                                    for (int k = 0; k < arrAddress.Length; k++)
                                    {
                                        arrAddressInfo.Add(arrAddress[k]);
                                    }
                                    break;
                                case "PartitionAccessList":
                                    // The call class id is written to the device entry only.
                                    sPartitionAccessList = m_oFrm.htCallClass[arrCol[j]].ToString();
                                    htAttributeForModel.Add("cmatCallClassId", new CAttribute("cmatCallClassId", sPartitionAccessList, false));
                                    break;
                                case "CallingPartyPresentation":
                                    sCallingPartyPresentation = arrCol[j];
                                    htAttribute.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", sCallingPartyPresentation, false));
                                    break;
                                case "CallerIDDN":
                                    sCallerIDDN = arrCol[j];
                                    htAttribute.Add("cmatMyCID", new CAttribute("cmatMyCID", sCallerIDDN, false));
                                    break;
                                case "MonitoringFault":
                                    sMonitoringFault = arrCol[j].ToUpper();
                                    htAttribute.Add("cmatIsMonFault", new CAttribute("cmatIsMonFault", sMonitoringFault, false));
                                    break;
                                case "UseP-AssertedIdentityHeader":
                                    sUsePAssertedIdentityHeader = arrCol[j].ToUpper();
                                    break;
                                case "RegisterExpireTimeout":
                                    sRegisterExpireTimeout = arrCol[j];
                                    break;
                                case "DTMFRelay":
                                    // The cell is mapped to a stored relay type: "0" becomes "1",
                                    // "1" becomes "2", and any other non-empty value, such as "2",
                                    // becomes "3".
                                    string sVal = "";
                                    // 1
                                    if (arrCol[j] == "0")
                                    {
                                        sVal = "1";
                                    }
                                    // 2
                                    else if (arrCol[j] == "1")
                                    {
                                        sVal = "2";
                                    }
                                    // 3
                                    else
                                    {
                                        sVal = "3";
                                    }
                                    htAttribute.Add("cmatDtmfRelayT", new CAttribute("cmatDtmfRelayT", sVal, false));
                                    break;
                                case "Version":
                                    sVersion = arrCol[j];
                                    break;
                                case "InboundAccessRule":
                                    // The access rule id is written to the terminal entry.
                                    sInboundAccessRule = m_oFrm.htInboundAccessRule[arrCol[j]].ToString();
                                    htAttribute.Add("cmatAccessRuleId", new CAttribute("cmatAccessRuleId", sInboundAccessRule, false));
                                    break;
                                case "FailCallRedirection":
                                     // The fail-call redirection, target and fail-cause columns
                                     // and the CID header flag are not attributes of their own.
                                     // They only appear inside the cmatProps string built below.
                                     sFailCallRedirection = arrCol[j].ToUpper();                                    
                                    break;
                                case "TargetIp":                                    
                                    sTargetIp = arrCol[j];
                                    break;
                                case "TargetPort":
                                    sTargetPort = arrCol[j];                                    
                                    break;
                                case "FailCause":
                                    sFailCause = arrCol[j];
                                    break;                                                                    
                                case "CIDUseFromHeader":
                                    sCIDUseFromHeader = arrCol[j];
                                    break;                                                                    
                            }
                        }
                    }

                    // Both entries always receive apatDevicePoolId, with the looked-up pool id
                    // when one was found.
                    if (sDevicePool != "")
                    {
                        htAttribute.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", sDevicePool, false));
                        htAttributeForModel.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", sDevicePool, false));
                    }
                    else
                    {
                        htAttribute.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                        htAttributeForModel.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    }

                    // arrRef collects the DNs of the registration address entries found for this
                    // row, and arrValue will hold the single joined server list string.
                    ArrayList arrRef = new ArrayList();
                    ArrayList arrValue = new ArrayList();

                    StringBuilder sb = new StringBuilder();
                    // Calling comes before called and the two are joined with "&". Calling id 3
                    // and called id 5 give "calling=3&called=5", and when only one is given just
                    // that part is written.
                    if (sCallingNumber != "")
                    {
                        sb.Append("calling=" + sCallingNumber);
                    }
                    if (sCalledNumber != "")
                    {
                        if (sb.Length != 0)
                        {
                            sb.Append("&");
                        }
                        sb.Append("called=" + sCalledNumber);
                    }
                    if (sb.Length > 0)
                    {
                        htAttribute.Add("cmatTranslation", new CAttribute("cmatTranslation", sb.ToString(), false));
                    }

                    // cmatProps always lists every key in this fixed order, even when its column
                    // was empty. A row without these columns yields
                    // "ps.id=&ps.pass=&ps.local.domain=&use.local.domain=&..." with empty values.
                    StringBuilder sbCmatProps = new StringBuilder();
                    sbCmatProps.Append("ps.id=");
                    sbCmatProps.Append(sSIPUserName);
                    sbCmatProps.Append("&");
                    sbCmatProps.Append("ps.pass=");
                    sbCmatProps.Append(sSIPPassword);
                    sbCmatProps.Append("&");
                    sbCmatProps.Append("ps.local.domain=");
                    sbCmatProps.Append(sLocalDomain);
                    sbCmatProps.Append("&");
                    sbCmatProps.Append("use.local.domain=" + sUseLocalHostName + "&");
                    sbCmatProps.Append("use.user.reg=" + sUseUserName + "&");
                    sbCmatProps.Append("use.passert=" + sUsePAssertedIdentityHeader + "&");
                    sbCmatProps.Append("ps.exp.time=" + sRegisterExpireTimeout);
                    sbCmatProps.Append("&fail.call.redirect=" + sFailCallRedirection);
                    sbCmatProps.Append("&target.ip=" + sTargetIp);
                    sbCmatProps.Append("&target.port=" + sTargetPort);
                    sbCmatProps.Append("&fail.cause=" + sFailCause);
                    sbCmatProps.Append("&use.from=" + sCIDUseFromHeader);
                    
                    if (sbCmatProps.Length > 0)
                    {
                        htAttribute.Add("cmatProps", new CAttribute("cmatProps", sbCmatProps.ToString(), false));
                    }

                    if (sSIPProxyServerList != "")
                    {
                        // Each server entry must have at least three comma-separated fields,
                        // because fewer makes the indexing below throw and ends the import.
                        int nIpType = 0;
                        StringBuilder sbValue = new StringBuilder();
                        for (int k = 0; k < arrServer.Count; k++)
                        {
                            string[] arrServerAdd = arrServer[k].ToString().Split(',');

                            // The address is classified by the helper. Type 4 is written to ip as
                            // given and type 6 is written to ip expanded, while ip.input keeps the
                            // text as typed. For any other result no ip part is written, so that
                            // entry starts with "&port=".
                            nIpType = Common.IsValidIPAddress(arrServerAdd[0]);
                            if (nIpType == 4)
                            {
                                // "-1" marks an empty field: here the address, and below the port
                                // and id, are written as empty values.
                                if (arrServerAdd[0] == "-1") arrServerAdd[0] = "";
                                sbValue.Append("ip=" + arrServerAdd[0]);
                                sbValue.Append("&ip.input=" + arrServerAdd[0]);
                            }
                            else if (nIpType == 6)
                            {
                                sbValue.Append("ip=" + Common.expandIpv6Addr(arrServerAdd[0]));
                                sbValue.Append("&ip.input=" + arrServerAdd[0]);
                            }

                            if (arrServerAdd[1] == "-1") arrServerAdd[1] = "";
                            sbValue.Append("&port=" + arrServerAdd[1]);
                            if (arrServerAdd[2] == "-1") arrServerAdd[2] = "";
                            sbValue.Append("&id=" + arrServerAdd[2]);
                            sbValue.Append(";");
                        }

                        // The trailing ";" is cut off, and the whole list is stored as one value
                        // of cmatServerList rather than one value per server.
                        arrValue.Add(sbValue.ToString().Substring(0, sbValue.Length - 1));
                        htAttribute.Add("cmatServerList", new CAttribute("cmatServerList", arrValue, false));
                    }

                    // htRegAddress is reused and cleared for every address entry, so each address
                    // entry receives only its own user id and password.
                    Hashtable htRegAddress = new Hashtable();
                    for (int k = 0; k < arrAddressInfo.Count; k++)
                    {
                        sAddressInfo = "";
                        htRegAddress.Clear();
                        string[] arrAddressDetail = arrAddressInfo[k].ToString().Split(',');

                        CLdapEntry oLdapEntry = null;
                        // A first field of "-1" means no address is looked up. sAddressInfo then
                        // stays "", so the auth id and password of that entry are ignored too, and
                        // "-1,auth,pw" writes nothing.
                        if (arrAddressDetail[0] != "-1")
                        {
                            // The address is found by its user id and its cmatTag is read. The tag
                            // is kept in arrAddressTag even when empty, while the DN is referenced
                            // only when the tag is not empty.
                            oLdapEntry = getAddressId(arrAddressDetail[0]);
                            sAddressInfo = ((CAttribute)oLdapEntry.Attributes["cmatTag"]).Value;
                            arrAddressTag.Add(sAddressInfo);
                            if(sAddressInfo != "")
                            {
                                arrRef.Add(oLdapEntry.getDn());
                            }
                        }
                        if (arrAddressDetail[1] != "-1")
                        {
                            if (sAddressInfo != "")
                            {
                                // The second field is stored as cmatRegUserId and the third as
                                // cmatRegUserPass on the address entry, not on the terminal.
                                htRegAddress.Add("cmatRegUserId", new CAttribute("cmatRegUserId", arrAddressDetail[1], false));
                            }
                        }
                        if (arrAddressDetail[2] != "-1")
                        {
                            if (sAddressInfo != "")
                            {
                                htRegAddress.Add("cmatRegUserPass", new CAttribute("cmatRegUserPass", arrAddressDetail[2], false));
                            }
                        }

                        // The registration credentials are written to the address entry itself,
                        // before the terminal for this row is created.
                        if (sAddressInfo != "")
                        {
                            ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oLdapEntry.getDn(), htRegAddress);
                        }
                    }
                    // The terminal references every address entry found for this row.
                    if (arrRef.Count > 0)
                    {
                        htAttribute.Add("cmatRegAddressRef", new CAttribute("cmatRegAddressRef", arrRef, false));
                    }

                    // tag id 등록
                    htAttribute.Add("cmatTag", new CAttribute("cmatTag", sTerminalMaxId, true));
                    // Besides its tag, the terminal gets fixed terminal, registration and
                    // signalling types for an inbound SIP proxy server.
                    htAttribute.Add("cmatTerminalT", new CAttribute("cmatTerminalT", ((int)Common.ENUM_TERMINAL_TYPES.tt_ProxyServer).ToString(), true));
                    htAttribute.Add("cmatRegT", new CAttribute("cmatRegT", ((int)Common.ENUM_REGISTRATION_TYPES.rt_In).ToString(), false));
                    htAttribute.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", ((int)Common.ENUM_SIGNALLING_PROTOCOL_TYPES.sigpt_SIP).ToString(), false));

                    //1st create : cmocTerminal
                    CLdapEntry oLdapEntryCmo = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
                                                Common.GetSearchBaseDnText(Common.PATH_TRUNK_TERMINAL), "cmatTag",
                                                sTerminalMaxId, "cmocTerminal", htAttribute);
                    // The terminal is created under the trunk terminal path with cmatTag as its
                    // naming attribute. Its DN is needed both for the address back-references and
                    // for the device's cmatTerminalRef, so it must exist before the device is
                    // created.
                    string sRef = oLdapEntryCmo.getDn();

                    // cmocAddressInfo에 trunk terminal 을 reference 추가
                    prvUpdateTerminalRefInAddress(arrAddressTag, sRef);

                    //2nd create : apocDevice
                    htAttributeForModel.Add("apatTag", new CAttribute("apatTag", sMaxId, true));
                    // Every imported device points to the same ProxyServer model entry under
                    // PATH_DEVICES.
                    string sApatModel = "cn=ProxyServer," + Common.PATH_DEVICES;
                    htAttributeForModel.Add("apatModel", new CAttribute("apatModel", sApatModel, true));
                    htAttributeForModel.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", sRef, true));
                    htAttributeForModel.Add("apatModelT", new CAttribute("apatModelT", ((int)Common.ENUM_DEVICE_MODEL_TYPES.dt_ProxyServer).ToString(), false));
                    htAttributeForModel.Add("apatRegT", new CAttribute("apatRegT", ((int)Common.ENUM_REGISTRATION_TYPES.rt_In).ToString(), false));
                    // The version is written only when the column was given.
                    if (sVersion != "")
                    {
                        htAttributeForModel.Add("apatVersion", new CAttribute("apatVersion", sVersion, true));
                    }

                    // The device entry carries both object classes and is named by apatTag under
                    // the devices path.
                    string[] arrObject = new string[2] { "apocDevice", "cmocDevice" };
                    CLdapEntry oLdapEntryPc = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES),
                                                                                    "apatTag", sMaxId, arrObject, htAttributeForModel);
                    // nTotalCount rises only after both entries for the row exist.
                    nTotalCount++;

                    // The next row without ids takes the ids above every id written so far: a row
                    // carrying its own TagId or TerminalId in non-add mode may lie below or above
                    // them.
                    {
                        // Int32.Parse throws on a non-numeric TagId or TerminalId from the sheet,
                        // which ends the import after both entries for the row were already
                        // created. With sNextMaxId "11", a row giving TagId "5" makes nValue 6 and
                        // sNextMaxId stays "11", while a row giving "30" raises it to "31".
                        int nValue = Int32.Parse(sMaxId);
                        nValue++;
                        sNextMaxId = Math.Max(Int32.Parse(sNextMaxId), nValue).ToString();

                        int nValue2 = Int32.Parse(sTerminalMaxId);
                        nValue2++;
                        sNextTerminalMaxId = Math.Max(Int32.Parse(sNextTerminalMaxId), nValue2).ToString();
                    }

                    // Progress is reported as data row i - 1 of nRow - 1, together with the new
                    // device DN.
                    oFrm.updateProgress("Data Import", "SIP Proxy Server", nRow - 1, i - 1, oLdapEntryPc.getDn());
                }

                if (counter != null)
                {
                    // MaxId gets sNextMaxId minus 2 but TerminalMaxId gets sNextTerminalMaxId
                    // minus 1. Both ids start one past their counters and rise together. After
                    // importing 3 new rows with MaxId 10 and TerminalMaxId 20, sNextMaxId is "14"
                    // and sNextTerminalMaxId is "24". That sets MaxId 12, which UpdateCountInfo
                    // raises by one and stores as 13, and TerminalMaxId 23, which it stores as it
                    // is.
                    counter.MaxId = Int32.Parse(sNextMaxId) - 2;
                    // nTotalCount was raised once per imported row. It is set less one, which
                    // UpdateCountInfo adds back when it stores the total.
                    counter.TotalCount = nTotalCount - 1;
                    counter.TerminalMaxId = Int32.Parse(sNextTerminalMaxId) - 1;
                    counter.UpdateCountInfo();
                }

                // This is called once, after the last row, to move the form's category progress
                // on.
                oFrm.updateCategoryProgress("Import", "Call");

                Trace.WriteLine("###### ImportSIPProxyServer End");
            }
            catch (Exception te)
            {
                // The exception is logged and shown to the user, and the counter is not written
                // back on this path.
                Trace.WriteLine(te.ToString());
                oFrm.ExceptionMessageBox(te);
            }
        }

        #endregion
    }
}
