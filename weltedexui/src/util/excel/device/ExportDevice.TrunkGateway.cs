/*
 * Builds a worksheet named "trunk" with one bold header row and one row per directory entry whose
 * object class is cmocDevice and whose apatModelT is 99. For each such entry, the method reads the
 * entry's own attributes, then fetches the terminal entry named by its cmatTerminalRef attribute.
 * It turns ids into names through the shared lookup helpers of the partial class, decodes the
 * ampersand-separated cmatTranslation and cmatProps strings, and writes 36 columns. A failure on
 * one entry is traced and shown, and the loop goes on to the next entry. Progress is reported to
 * the calling form after each row and once more when the loop ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using weltedex.share;
using weltedex.comm;
using weltedex.ldap;
using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.device
{
    /// <summary>
    /// Device Export Class
    /// </summary>
    public partial class ExportDevice
    {
        /// <summary>
        /// Exports the trunk gateways to the "trunk" worksheet
        /// </summary>
        public void exportTrunkGateway(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The start and end trace lines bracket the whole export, so a trace log shows whether
            // the method ran to its end or stopped partway.
            System.Diagnostics.Trace.WriteLine("################### exportTrunkGateway Start");
            // The form is kept in the shared field m_oFrm so other members of this partial class
            // can reach it. This method itself reports only through the local parameter.
            m_oFrm = oFrm;
            // A new sheet is added, and the headers and rows go to it.
            Excel.Worksheet sh1 = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            // The sheet is fetched again by the name Excel gave it. This yields the same worksheet
            // that was just added, before it is renamed below.
            sh1 = (Excel.Worksheet)oWB.Worksheets[sh1.Name];
            // Row 1 holds the headers, and column order here must match the write block at the end
            // of the loop, column for column. Columns run from 1 to 36.
            sh1.Cells[1, 1] = "TagId";
            sh1.Cells[1, 2] = "TerminalId";
            sh1.Cells[1, 3] = "Name";
            sh1.Cells[1, 4] = "Desc";
            sh1.Cells[1, 5] = "SignalingProtocol";
            sh1.Cells[1, 6] = "IpVersion";
            sh1.Cells[1, 7] = "IpAddress";
            sh1.Cells[1, 8] = "SignalingPort";
            sh1.Cells[1, 9] = "CalledNumber";
            sh1.Cells[1, 10] = "CallingNumber";
            sh1.Cells[1, 11] = "DTMFRelay";
            sh1.Cells[1, 12] = "CallPriority";
            sh1.Cells[1, 13] = "MusicOnHold";
            sh1.Cells[1, 14] = "NortelHold";
            sh1.Cells[1, 15] = "RtpProxyRequired";
            sh1.Cells[1, 16] = "ExternalDevice";
            sh1.Cells[1, 17] = "MRBT";
            sh1.Cells[1, 18] = "DevicePool";
            sh1.Cells[1, 19] = "Location";
            sh1.Cells[1, 20] = "NetworkDomain";
            sh1.Cells[1, 21] = "PartitionAccessList";
            sh1.Cells[1, 22] = "CallingPartyPresentation";
            sh1.Cells[1, 23] = "CallerIDDN";
            sh1.Cells[1, 24] = "MonitoringFault";
            sh1.Cells[1, 25] = "AARPartitionAccessList";
            sh1.Cells[1, 26] = "KeepAlive";
            sh1.Cells[1, 27] = "Status";
            sh1.Cells[1, 28] = "DoNotGenerateCDR";
            sh1.Cells[1, 29] = "Version";
            sh1.Cells[1, 30] = "InboundAccessRule";
            sh1.Cells[1, 31] = "FailCallRedirection";
            sh1.Cells[1, 32] = "TargetIp";
            sh1.Cells[1, 33] = "TargetPort";
            sh1.Cells[1, 34] = "FailCause";
            sh1.Cells[1, 35] = "KeepAliveMethod";
            sh1.Cells[1, 36] = "KeepAliveTimeout";
            // A1 through AJ1 covers exactly columns 1 to 36, since AJ is the 36th column. If a
            // header column is added or removed, this range must move with it.
            sh1.get_Range("A1", "AJ1").Font.Bold = true;
            // The rename happens after the headers are written. The sheet name "trunk" is how this
            // data is found in the workbook.
            sh1.Name = "trunk";
            // The row counter starts at zero and is raised before any cell is read, so the first
            // entry lands on sheet row 2, directly under the headers.
            int nExcelIdx = 0;
            string strTagId = "";
            string strTerminalId = "";
            string strCn = "";
            string strDescription = "";
            string strSignalingProtocol = "";
            string strProtocolType = "";
            string strIpAddress = "";
            string strSipPort = "";
            string strCalledNumber = "";
            string strCallingNumber = "";
            string strDTMFRelay = "";
            string strCallPriority = "";
            string strIsUseLocalMoh = "";
            string strIsNortelMOH = "";
            string strIsUseRtpProxy = "";
            string strIsExtDev = "";
            string strIsMRBT = "";
            string strDevicePool = "";
            string strLocation = "";
            string strNetDomainName = "";
            string strCallClassName = "";
            string strCIDShowT = "";
            string strMyCID = "";
            string strIsMonFault = "";
            string strTerminalRef = "";
            string strAARPAId = "";
            string strTrunkKeepAlive = "";
            string strTrunkStatus = "";
            string strNoCdr = "";
            string strVersion = "";
            string strInboundAccessRule = "";
            string strFailCallRedirection = "";
            string strTargetIp = "";
            string strTargetPort = "";
            string strFailCause = "";
            string strKeepAliveMethod = "";
            string strKeepAliveTimeout = "";
            // The concatenation yields the literal filter
            // (&(objectClass=cmocDevice)(apatModelT=99)), so only devices of that model type are
            // exported.
            string strFilter = "(&(objectClass=cmocDevice)(apatModelT=" + 99 + "))";
            // Every matching entry under the devices base DN is loaded into memory first. Its
            // count is the total passed to the progress display.
            ArrayList oRecList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));
            
            // The loop relies on every list element being a CLdapEntry, because the foreach casts
            // each one.
            foreach (CLdapEntry oEntry in oRecList)
            {
                // The try block is per entry, so one bad record costs only its own row and not the
                // rest of the export.
                try
                {
                    // Every column value is reset to empty at the top of each pass. Without this,
                    // an attribute missing on one entry would repeat the previous entry's value in
                    // that column.
                    strTagId = "";
                    strTerminalId = "";
                    strCn = "";
                    strDescription = "";
                    strSignalingProtocol = "";
                    strProtocolType = "";
                    strIpAddress = "";
                    strSipPort = "";
                    strCalledNumber = "";
                    strCallingNumber = "";
                    strDTMFRelay = "";
                    strCallPriority = "";
                    strIsUseLocalMoh = "";
                    strIsNortelMOH = "";
                    strIsUseRtpProxy = "";
                    strIsExtDev = "";
                    strIsMRBT = "";
                    strDevicePool = "";
                    strLocation = "";
                    strNetDomainName = "";
                    strCallClassName = "";
                    strCIDShowT = "";
                    strMyCID = "";
                    strIsMonFault = "";
                    strTerminalRef = "";
                    strAARPAId = "";
                    strTrunkKeepAlive = "";
                    strTrunkStatus = "";
                    strNoCdr = "";
                    strVersion = "";
                    strInboundAccessRule = "";
                    strFailCallRedirection = "";
                    strTargetIp = "";
                    strTargetPort = "";
                    strFailCause = "";
                    strKeepAliveMethod = "";
                    strKeepAliveTimeout = "";
                    
                    // The counter is raised before anything that can throw. An entry that fails
                    // before the write block leaves its row empty, and the next entry still moves
                    // down one row instead of overwriting it.
                    nExcelIdx++;
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        strTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
                    if (oEntry.Attributes.ContainsKey("cn"))
                        strCn = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    if (oEntry.Attributes.ContainsKey("description"))
                        strDescription = ((CAttribute)oEntry.Attributes["description"]).Value;

                    // The id attributes are parsed as int and turned back to text before lookup. A
                    // value such as "007" is passed as "7", and a non-numeric value throws and is
                    // caught below, skipping the row.
                    int nValue;
                    if (oEntry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        nValue = int.Parse(((CAttribute)oEntry.Attributes["apatDevicePoolId"]).Value);
                        // LoadDevicePool turns the pool id into what the DevicePool column shows.
                        strDevicePool = LoadDevicePool(nValue.ToString());
                    }
                    if (oEntry.Attributes.ContainsKey("apatLocationId"))
                    {
                        nValue = int.Parse(((CAttribute)oEntry.Attributes["apatLocationId"]).Value);
                        strLocation = LoadLocation(nValue.ToString());
                    }
                    // Call class ids are resolved with the same getCallClassName helper later used
                    // for the AAR partition access list.
                    if (oEntry.Attributes.ContainsKey("cmatCallClassId"))
                    {
                        nValue = int.Parse(((CAttribute)oEntry.Attributes["cmatCallClassId"]).Value);
                        strCallClassName = getCallClassName(nValue.ToString());
                    }
                    // If the entry has no cmatTerminalRef, strTerminalRef stays empty when it is
                    // passed to the terminal lookup below.
                    if (oEntry.Attributes.ContainsKey("cmatTerminalRef"))
                        strTerminalRef = ((CAttribute)oEntry.Attributes["cmatTerminalRef"]).Value;

                    // apatVersion comes from the device entry itself, not from the terminal, and
                    // is written to the Version column.
                    if (oEntry.Attributes.ContainsKey("apatVersion"))
                        strVersion = ((CAttribute)oEntry.Attributes["apatVersion"]).Value;

                    //read the properties of the referenced terminal
                    Hashtable oHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText(strTerminalRef));

                    //terminal tag
                    strTerminalId = ((CAttribute)oHash["cmatTag"]).Value;

                    //SignalingProtocol
                    if (oHash.ContainsKey("cmatSigProtocolT"))
                        strSignalingProtocol = int.Parse(((CAttribute)oHash["cmatSigProtocolT"]).Value).ToString();

                    //IP Version & IP Address
                    int nNetProtocol;
                    // Only the values 4 and 6 fill the IpVersion column. Any other number leaves
                    // it empty, and a non-numeric value throws.
                    if (oHash.ContainsKey("cmatNetProtocolT"))
                    {
                        nNetProtocol = int.Parse(((CAttribute)oHash["cmatNetProtocolT"]).Value);
                        if (nNetProtocol == 4)
                        {
                            strProtocolType = "4";
                        }
                        else if (nNetProtocol == 6)
                        {
                            strProtocolType = "6";
                        }
                    }
                    // The address exported is the user-entered IP attribute of the terminal.
                    if (oHash.ContainsKey("cmatUserInputIp"))
                        strIpAddress = ((CAttribute)oHash["cmatUserInputIp"]).Value;

                    //SIP port
                    if (oHash.ContainsKey("cmatSipPort"))
                        strSipPort = ((CAttribute)oHash["cmatSipPort"]).Value;

                    //Calling number
                    //Called number
                    if (oHash.ContainsKey("cmatTranslation"))
                    {
                        // The translation string is split on "&", and each part is read as a
                        // name=value pair. For example, "called=12&calling=-1" gives "12" for
                        // called and "-1" for calling.
                        string strTranslation = ((CAttribute)oHash["cmatTranslation"]).Value;
                        CAttributeTokenizer oGatewaySelectionST = new CAttributeTokenizer(strTranslation, "&");//Called & Calling
                        // strKey holds the calling translation, despite its name, and is written
                        // to the CallingNumber column.
                        string strKey = oGatewaySelectionST.GetKeyByValue("calling", "=");
                        // Only a value that is neither empty nor "-1" is resolved through
                        // LoadTranslation. Otherwise the raw value is written as is, so "-1" shows
                        // in the sheet.
                        if (strKey.CompareTo("") != 0 && strKey.CompareTo("-1") != 0)
                        {
                            strKey = LoadTranslation(strKey);
                        }
                        string strCalled = oGatewaySelectionST.GetKeyByValue("called", "=");
                        // The called value follows the same rule: empty or "-1" is kept, and
                        // anything else is resolved through LoadTranslation.
                        if (strCalled.CompareTo("") != 0 && strCalled.CompareTo("-1") != 0)
                        {
                            strCalled = LoadTranslation(strCalled);
                        }
                        // The two results are stored crosswise by name: strCalled goes to
                        // CalledNumber and strKey goes to CallingNumber.
                        strCalledNumber = strCalled;
                        strCallingNumber = strKey;
                    }

                    // strValue is a scratch variable reused for several terminal attributes below.
                    // Each use assigns it before reading, so no value carries over.
                    string strValue;

                    //Is Used RTP Proxy
                    if (oHash.ContainsKey("cmatIsUseRtpProxy"))
                    {
                        strValue = ((CAttribute)oHash["cmatIsUseRtpProxy"]).Value;
                        // Flag-like values are uppercased, so "true" is written as "TRUE". The
                        // same is done for local MOH, external device, MRBT and fail-call
                        // redirection.
                        strIsUseRtpProxy = strValue.ToUpper();
                    }

                    //NET DOMAIN
                    if (oHash.ContainsKey("cmatNetDomainName"))
                        strNetDomainName = ((CAttribute)oHash["cmatNetDomainName"]).Value;

                    //MODEL
                    if (oHash.ContainsKey("apatModelName"))
                    {
                        string strModel = ((CAttribute)oHash["apatModelName"]).Value;
                        // CompareTo is case-sensitive, so only the exact model name "nortel" gives
                        // TRUE, and "Nortel" gives FALSE. If the model attribute is absent, the
                        // column stays empty.
                        if (strModel.CompareTo("nortel") == 0)
                            strIsNortelMOH = "TRUE";
                        else
                            strIsNortelMOH = "FALSE";
                    }

                    //use internal MOH server or not
                    if (oHash.ContainsKey("cmatIsUseLocalMoh"))
                    {
                        strValue = ((CAttribute)oHash["cmatIsUseLocalMoh"]).Value;
                        strIsUseLocalMoh = strValue.ToUpper();
                    }

                    //DTMF Relay
                    if (oHash.ContainsKey("cmatDtmfRelayT"))
                    {
                        // The stored DTMF code is shifted down by one: 1 becomes "0" and 2 becomes
                        // "1". Every other number, including 0 or 3, becomes "2". A non-numeric
                        // value throws and skips the row.
                        nValue = int.Parse(((CAttribute)oHash["cmatDtmfRelayT"]).Value);
                        if (nValue == 1)
                        {
                            strDTMFRelay = "0";
                        }
                        else if (nValue == 2)
                        {
                            strDTMFRelay = "1";
                        }
                        else
                        {
                            strDTMFRelay = "2";
                        }
                    }

                    //External Device
                    if (oHash.ContainsKey("cmatIsExtDev"))
                    {
                        strValue = ((CAttribute)oHash["cmatIsExtDev"]).Value;
                        strIsExtDev = strValue.ToUpper();
                    }

                    //MRBT
                    if (oHash.ContainsKey("cmatIsMRBT"))
                    {
                        strValue = ((CAttribute)oHash["cmatIsMRBT"]).Value;
                        strIsMRBT = strValue.ToUpper();
                    }

                    //Call Priority
                    if (oHash.ContainsKey("cmatCallPriority"))
                        strCallPriority = ((CAttribute)oHash["cmatCallPriority"]).Value;

                    //CallingPartyPresentation
                    if (oHash.ContainsKey("cmatCIDShowT"))
                        strCIDShowT = ((CAttribute)oHash["cmatCIDShowT"]).Value;

                    //CallerIDDN
                    if (oHash.ContainsKey("cmatMyCID"))
                        strMyCID = ((CAttribute)oHash["cmatMyCID"]).Value;

                    //Monitoting Fault
                    if (oHash.ContainsKey("cmatIsMonFault"))
                        strIsMonFault = ((CAttribute)oHash["cmatIsMonFault"]).Value;

                    //AAR Partition Access List
                    if (oHash.ContainsKey("cmatAARPAId"))
                    {
                        // The AAR partition id is passed to getCallClassName as stored, without
                        // the int round trip used for the call class id above.
                        strValue = ((CAttribute)oHash["cmatAARPAId"]).Value;
                        strAARPAId = getCallClassName(strValue);
                    }

                    //trunk keepalive, trunk status, no cdr and failed call redirection
                    if (oHash.ContainsKey("cmatProps"))
                    {
                        // cmatProps is one "&"-separated string of name=value pairs. Each named
                        // key below fills one column, and the key names must match those stored in
                        // the directory exactly.
                        strValue = ((CAttribute)oHash["cmatProps"]).Value;
                        CAttributeTokenizer oTrunkTokenizer = new CAttributeTokenizer(strValue, "&");
                        strTrunkKeepAlive = oTrunkTokenizer.GetKeyByValue("trunk.keep.alive", "=");
                        strTrunkStatus = oTrunkTokenizer.GetKeyByValue("trunk.status", "=");
                        strNoCdr = oTrunkTokenizer.GetKeyByValue("no.cdr", "=");
                        // Only the fail-call redirection value is uppercased among these
                        // properties. The others are written as the tokenizer returns them.
                        strFailCallRedirection = oTrunkTokenizer.GetKeyByValue("fail.call.redirect", "=").ToUpper();
                        strTargetIp = oTrunkTokenizer.GetKeyByValue("target.ip", "=");
                        strTargetPort = oTrunkTokenizer.GetKeyByValue("target.port", "=");
                        strFailCause = oTrunkTokenizer.GetKeyByValue("fail.cause", "=");
                        strKeepAliveMethod = oTrunkTokenizer.GetKeyByValue("keepalive.method", "=");
                        // The keepalive.expire property fills the KeepAliveTimeout column.
                        strKeepAliveTimeout = oTrunkTokenizer.GetKeyByValue("keepalive.expire", "=");
                    }

                    //InboundAccessRule
                    if (oHash.ContainsKey("cmatAccessRuleId"))
                    {
                        // The access rule id is passed to LoadInboundAccessRule as stored, and the
                        // result fills the InboundAccessRule column.
                        strValue = ((CAttribute)oHash["cmatAccessRuleId"]).Value;
                        strInboundAccessRule = LoadInboundAccessRule(strValue);
                    }

                    /////////////// write //////////////
                    //write Device data
                    sh1.Cells[nExcelIdx + 1, 1] = ExcelCommon.makeExcelTextData(strTagId);
                    // Only TagId, TerminalId and CallerIDDN are passed through
                    // ExcelCommon.makeExcelTextData. All other values are assigned to their cells
                    // directly.
                    sh1.Cells[nExcelIdx + 1, 2] = ExcelCommon.makeExcelTextData(strTerminalId);
                    // Row nExcelIdx + 1 keeps data below the header, so entry 3 is written to
                    // sheet row 4.
                    sh1.Cells[nExcelIdx + 1, 3] = strCn;
                    sh1.Cells[nExcelIdx + 1, 4] = strDescription;
                    sh1.Cells[nExcelIdx + 1, 5] = strSignalingProtocol;
                    sh1.Cells[nExcelIdx + 1, 6] = strProtocolType;
                    sh1.Cells[nExcelIdx + 1, 7] = strIpAddress;
                    sh1.Cells[nExcelIdx + 1, 8] = strSipPort;
                    sh1.Cells[nExcelIdx + 1, 9] = strCalledNumber;
                    sh1.Cells[nExcelIdx + 1, 10] = strCallingNumber;
                    sh1.Cells[nExcelIdx + 1, 11] = strDTMFRelay;
                    sh1.Cells[nExcelIdx + 1, 12] = strCallPriority;
                    sh1.Cells[nExcelIdx + 1, 13] = strIsUseLocalMoh;
                    sh1.Cells[nExcelIdx + 1, 14] = strIsNortelMOH;
                    sh1.Cells[nExcelIdx + 1, 15] = strIsUseRtpProxy;
                    sh1.Cells[nExcelIdx + 1, 16] = strIsExtDev;
                    sh1.Cells[nExcelIdx + 1, 17] = strIsMRBT;
                    sh1.Cells[nExcelIdx + 1, 18] = strDevicePool;
                    sh1.Cells[nExcelIdx + 1, 19] = strLocation;
                    sh1.Cells[nExcelIdx + 1, 20] = strNetDomainName;
                    sh1.Cells[nExcelIdx + 1, 21] = strCallClassName;
                    sh1.Cells[nExcelIdx + 1, 22] = strCIDShowT;
                    // CallerIDDN gets the same text wrapping as the two id columns.
                    sh1.Cells[nExcelIdx + 1, 23] = ExcelCommon.makeExcelTextData(strMyCID);
                    sh1.Cells[nExcelIdx + 1, 24] = strIsMonFault;
                    sh1.Cells[nExcelIdx + 1, 25] = strAARPAId;
                    sh1.Cells[nExcelIdx + 1, 26] = strTrunkKeepAlive;
                    sh1.Cells[nExcelIdx + 1, 27] = strTrunkStatus;
                    sh1.Cells[nExcelIdx + 1, 28] = strNoCdr;
                    sh1.Cells[nExcelIdx + 1, 29] = strVersion;
                    sh1.Cells[nExcelIdx + 1, 30] = strInboundAccessRule;
                    sh1.Cells[nExcelIdx + 1, 31] = strFailCallRedirection;
                    sh1.Cells[nExcelIdx + 1, 32] = strTargetIp;
                    sh1.Cells[nExcelIdx + 1, 33] = strTargetPort;
                    sh1.Cells[nExcelIdx + 1, 34] = strFailCause;
                    sh1.Cells[nExcelIdx + 1, 35] = strKeepAliveMethod;
                    // Column 36 is the last header and the last cell of the bold range.
                    sh1.Cells[nExcelIdx + 1, 36] = strKeepAliveTimeout;

                    ///////////// progress bar  /////////////
                    oFrm.updateProgress("Data Export", "Trunk", oRecList.Count, nExcelIdx, oEntry.getDn());
                }
                catch (Exception ex)
                {
                    // The full exception, including its stack, goes to the trace output before the
                    // user sees it.
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                    // A message box is shown for each failing entry, so many bad records mean many
                    // dialogs before the export ends.
                    oFrm.ExceptionMessageBox(ex);
                }
            }

            // This category update runs once after all entries, including when the search returned
            // none or every entry failed.
            oFrm.updateCategoryProgress("Export", "Call");
            // Reaching this trace line means the loop finished, though some rows may have been
            // skipped or left empty by caught errors.
            System.Diagnostics.Trace.WriteLine("################### exportTrunkGateway End");
        }


    }
}
