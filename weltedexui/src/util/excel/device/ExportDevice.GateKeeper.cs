/*
 * Exports every directory device entry whose apatModelT equals 5 into a new Excel worksheet named
 * "gate keeper", with one row per entry under a bold 31-column header. For each entry, the tag,
 * name, description, pool, class and location come from the device entry itself. The terminal
 * entry its cmatTerminalRef points to supplies the H.323, translation, alias, flag and
 * fail-redirect settings. Multi-valued or structured attributes are flattened into "/"-joined
 * text. A failing entry is reported through the form and skipped, and progress is pushed to the
 * same form after each row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using weltedex.ldap;
using weltedex.share;
using weltedex.comm;

using Excel = Microsoft.Office.Interop.Excel;
using weltedex.ui.util.excel;

namespace weltedex.ui.util.excel.device
{
    public partial class ExportDevice
    {
        /// <summary>
        /// Expects m_oServerNode.DS to be a DServer with a live Ldap connection, since the search
        /// and every per-entry lookup go through it; oFrm is stored in m_oFrm first so it is set
        /// before any later step runs.
        /// </summary>
        public void exportGateKeeper(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Scalar cell values for the current row; all are reset to "" per entry so an absent
            // attribute yields an empty cell rather than the previous entry's value.
            String sTag, sGKID, sName, strDesc, sCallStartMode, sH245Tunnel, sCallPriority, sH323id, sH323pass;
            String sKeepGK, sProxyRequired, sExtDevice, sIsEnable, sCalledNum, sCallingNum, strPhoneNumber, strVersion, strInBoundACLRuleName;
            String strDevPool, strLocation, strNetworkDomain;
            String strAccessList;
            String strCallingPartyPresentation;
            String strMonitoringFault;
            String sCallerIDDN, strTerminalRef;
            String strFailCallRedirect, strTargetIp, strTargetPort, strFailCause;
            // The three builders are reused across rows and cleared with Remove(0, Length) at the
            // start of each entry, because they are appended to rather than assigned.
            StringBuilder strH323GKList = new StringBuilder();
            StringBuilder strEPAlias = new StringBuilder(); ;
            StringBuilder strTechPrefix = new StringBuilder();
            
            Trace.WriteLine("################### exportGateKeeper Start");
               
            m_oFrm = oFrm;
            Excel.Worksheet sheet = null;

            // The new sheet is taken from the return value of Add. It is renamed to "gate keeper"
            // further down.
            sheet = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            // Header order must stay in step with the cell writes at the end of the loop, which
            // use the same column numbers 1 to 31.
            sheet.Cells[1, 1] = "TagId";
            sheet.Cells[1, 2] = "TerminalId";
            sheet.Cells[1, 3] = "Name";
            sheet.Cells[1, 4] = "Desc";
            sheet.Cells[1, 5] = "CallStartMode";
            sheet.Cells[1, 6] = "H.245Tunneling";
            sheet.Cells[1, 7] = "CallPriority";
            sheet.Cells[1, 8] = "H.323ID";
            sheet.Cells[1, 9] = "H.323Password";
            sheet.Cells[1, 10] = "KeepGKonPRJ";
            sheet.Cells[1, 11] = "RtpProxyRequired";
            sheet.Cells[1, 12] = "ExternalDevice";
            sheet.Cells[1, 13] = "Register";
            sheet.Cells[1, 14] = "CalledNumber";
            sheet.Cells[1, 15] = "CallingNumber";
            sheet.Cells[1, 16] = "PhoneNumber";
            sheet.Cells[1, 17] = "TechPrefix";
            sheet.Cells[1, 18] = "DevicePool";
            sheet.Cells[1, 19] = "Location";
            sheet.Cells[1, 20] = "NetworkDomain";
            sheet.Cells[1, 21] = "H.323GKList";
            sheet.Cells[1, 22] = "PartitionAccessList";
            sheet.Cells[1, 23] = "CallingPartyPresentation";
            sheet.Cells[1, 24] = "CallerIDDN";
            sheet.Cells[1, 25] = "MonitoringFault";
            sheet.Cells[1, 26] = "Version";
            sheet.Cells[1, 27] = "InboundAccessRule";
            sheet.Cells[1, 28] = "FailCallRedirection";
            sheet.Cells[1, 29] = "TargetIp";
            sheet.Cells[1, 30] = "TargetPort";
            sheet.Cells[1, 31] = "FailCause";
            // Column AE is column 31, so this range covers exactly the header cells; adding a
            // column means widening it.
            sheet.get_Range("A1", "AE1").Font.Bold = true;
            sheet.Name = "gate keeper";

            // Number of entries started so far; entry n is written to row n+1, so the first data
            // row is row 2 below the header.
            Int32 count = 0;

            sTag = "";
            sGKID = "";
            sName = "";
            strDesc = "";
            sCallStartMode = "";
            sH245Tunnel = "";
            sCallPriority = "";
            sH323id = "";
            sH323pass = "";
            sKeepGK = "";
            sProxyRequired = "";
            sExtDevice = "";
            sIsEnable = "";
            sCalledNum = "";
            sCallingNum = "";
            strPhoneNumber = "";
            strVersion = "";
            strInBoundACLRuleName = "";
            strFailCallRedirect = "";
            strTargetIp = "";
            strTargetPort = "";
            strFailCause = "";
            strH323GKList.Remove(0, strH323GKList.Length);
            strEPAlias.Remove(0, strEPAlias.Length);
            strTechPrefix.Remove(0, strTechPrefix.Length);
            strDevPool = "";
            strLocation = "";
            strNetworkDomain = "";
            strAccessList = "";
            strCallingPartyPresentation = "";
            strMonitoringFault = "";
            sCallerIDDN = "";
            strTerminalRef = "";

            // Produces the filter "(&(objectClass=cmocDevice)(apatModelT=5))".
            String sFilter = "(&(objectClass=" + "cmocDevice" + ")(" + "apatModelT" + "=" + "5" + "))";

            // Each element is cast to CLdapEntry below; an empty result leaves the sheet with only
            // its header row.
            System.Collections.ArrayList oArray = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));
            for (int index = 0; index < oArray.Count; index++)
            {
                // The try covers one entry: any exception is traced and shown, and the loop moves
                // on to the next entry.
                try
                {
                    sTag = "";
                    sGKID = "";
                    sName = "";
                    strDesc = "";
                    sCallStartMode = "";
                    sH245Tunnel = "";
                    sCallPriority = "";
                    sH323id = "";
                    sH323pass = "";
                    sKeepGK = "";
                    sProxyRequired = "";
                    sExtDevice = "";
                    sIsEnable = "";
                    sCalledNum = "";
                    sCallingNum = "";
                    strPhoneNumber = "";
                    strVersion = "";
                    strInBoundACLRuleName = "";
                    strFailCallRedirect = "";
                    strTargetIp = "";
                    strTargetPort = "";
                    strFailCause = "";
                    strDevPool = "";
                    strLocation = "";
                    strNetworkDomain = "";
                    strAccessList = "";
                    strCallingPartyPresentation = "";
                    strMonitoringFault = "";
                    sCallerIDDN = "";
                    strTerminalRef = "";
                    strH323GKList.Remove(0, strH323GKList.Length);
                    strEPAlias.Remove(0, strEPAlias.Length);
                    strTechPrefix.Remove(0, strTechPrefix.Length);
                // count is advanced before any attribute is read, so an entry that throws still
                // consumes its row, and that row stays blank or partly written.
                count++;
                CLdapEntry leaf = (CLdapEntry)oArray[index];

                // Only the first value of a multi-valued attribute is kept here and for cn and
                // description.
                if (leaf.Attributes.ContainsKey("apatTag"))
                {
                    // Tag
                    sTag = (String)((CAttribute)leaf.Attributes["apatTag"]).getValues()[0];
                }

                if (leaf.Attributes.ContainsKey("cn"))
                {
                    // Name
                    sName = (String)((CAttribute)leaf.Attributes["cn"]).getValues()[0];
                }

                if (leaf.Attributes.ContainsKey("description"))
                {
                    // Desc
                    strDesc = (String)((CAttribute)leaf.Attributes["description"]).getValues()[0];
                }

                if (leaf.Attributes.ContainsKey("cmatTerminalRef"))
                {
                    // TerminalId
                    strTerminalRef = (String)((CAttribute)leaf.Attributes["cmatTerminalRef"]).getValues()[0];
                }

                // Int32.Parse throws on a non-numeric id, which sends the whole entry to the
                // catch; the parse/ToString round trip also normalises text such as "007" to "7"
                // before the lookup.
                if (leaf.Attributes.ContainsKey("apatDevicePoolId"))
                {
                    // DevicePool
                    Int32 iData = Int32.Parse(((CAttribute)leaf.Attributes["apatDevicePoolId"]).Value);
                    strDevPool = LoadDevicePool(iData.ToString());
                }
                if (leaf.Attributes.ContainsKey("cmatCallClassId"))
                {
                    // ClassName
                    Int32 iData = Int32.Parse(((CAttribute)leaf.Attributes["cmatCallClassId"]).Value);
                    strAccessList = getCallClassName(iData.ToString());
                }
                if (leaf.Attributes.ContainsKey("apatLocationId"))
                {
                    // Location
                    Int32 iData = Int32.Parse(((CAttribute)leaf.Attributes["apatLocationId"]).Value);
                    strLocation = LoadLocation(iData.ToString());
                }

                if (leaf.Attributes.ContainsKey("apatVersion"))
                {
                    strVersion = ((CAttribute)leaf.Attributes["apatVersion"]).Value;
                }

                    // Second directory read per entry, keyed by the terminal reference; all cmat*
                    // attributes below come from this terminal entry, not from the device entry
                    // found by the search.
                    Hashtable oItem = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText(strTerminalRef));
                // The TerminalId column shows the terminal's cmatTag, not the raw reference.
                if (oItem.ContainsKey("cmatTag"))
                {
                        sGKID = ((CAttribute)oItem["cmatTag"]).Value;
                }
                // The list holds ';'-separated servers, each a '&'-separated set of key=value
                // pairs. Each server becomes "ip,port,id", and the servers are joined by "/". For
                // example, "ip.input=h1&port=&id=3;ip.input=h2&port=1719&id=-1" becomes
                // "h1,-1,3/h2,1719,-1".
                if (oItem.ContainsKey("cmatServerList"))
                {
                        String strServerList = ((CAttribute)oItem["cmatServerList"]).Value;
                        String[] aStrServerList = strServerList.Split(';');

                        String sInputIp = "";
                        String sAlterPort = "";
                        String sBoxID = "";

                        for (int i = 0; i < aStrServerList.Length; i++)
                        {
                            CAttributeTokenizer oTokenizer = new CAttributeTokenizer(aStrServerList[i], "&");
                            sInputIp = oTokenizer.GetKeyByValue("ip.input" + "", "=");
                            sAlterPort = oTokenizer.GetKeyByValue("port" + "", "=");
                            sBoxID = oTokenizer.GetKeyByValue("id" + "", "=");

                            // Both branches map an empty or -1 value to -1; only the last server
                            // omits the trailing "/" separator.
                            if (i == aStrServerList.Length - 1)
                            {
                                if (sInputIp == "" || sInputIp == "-1") sInputIp = "-1";
                                if (sAlterPort == "" || sAlterPort == "-1") sAlterPort = "-1";
                                if (sBoxID == "" || sBoxID == "-1") sBoxID = "-1";
                                strH323GKList.Append(sInputIp + "," + sAlterPort + "," + sBoxID);
                            }
                            else
                            {
                                if (sInputIp == "" || sInputIp == "-1") sInputIp = "-1";
                                if (sAlterPort == "" || sAlterPort == "-1") sAlterPort = "-1";
                                if (sBoxID == "" || sBoxID == "-1") sBoxID = "-1";
                                strH323GKList.Append(sInputIp + "," + sAlterPort + "," + sBoxID + "/");
                            }
                        }
                    }

                    // Props is one '&'-separated string of key=value pairs; only its first value
                    // is read.
                    if (oItem.ContainsKey("cmatProps"))
                {
                    String strProperties = (String)((CAttribute)oItem["cmatProps"]).getValues()[0];
                    CAttributeTokenizer oTokenizer = new CAttributeTokenizer(strProperties, "&");
                    String strData;
                    strData = oTokenizer.GetKeyByValue("h323.id" + "", "=");
                    String strH323id = strData;

                    strData = oTokenizer.GetKeyByValue("h323.pass" + "", "=");
                    String strH323Pass = strData;

                    strData = oTokenizer.GetKeyByValue("h323.start" + "", "=");
                    String strCallStart = strData;

                    strData = oTokenizer.GetKeyByValue("h245.tunnel" + "", "=");
                    String strH245 = strData;

                    strData = oTokenizer.GetKeyByValue("gk.rrj" + "", "=");
                    String strRegistered = strData;

                    // A value is taken only when non-empty, so missing keys keep the "" reset. The
                    // tunnel and gk.rrj values are upper-cased for the sheet.
                    if (strH323id != "") sH323id = strH323id;
                    if (strH323Pass != "") sH323pass = strH323Pass;
                    if (strH245 != "") sH245Tunnel = strH245.ToUpper();
                    if (strCallStart != "") sCallStartMode = strCallStart;
                    if (strRegistered != "") sKeepGK = strRegistered.ToUpper();

                        // Unlike the values above, the fail-redirect fields are assigned directly
                        // from the tokenizer without an emptiness check, and only the redirect
                        // flag is upper-cased.
                        strFailCallRedirect = oTokenizer.GetKeyByValue("fail.call.redirect" + "", "=").ToUpper();
                        strTargetIp = oTokenizer.GetKeyByValue("target.ip" + "", "=");
                        strTargetPort = oTokenizer.GetKeyByValue("target.port" + "", "=");
                        strFailCause = oTokenizer.GetKeyByValue("fail.cause" + "", "=");
                    }
                // The "calling" key feeds the CallingNumber column and the "called" key feeds
                // CalledNumber. Each non-empty value is replaced by the result of LoadTranslation,
                // while an empty one stays "".
                if (oItem.ContainsKey("cmatTranslation"))
                {
                    String strTranslation = (String)((CAttribute)oItem["cmatTranslation"]).Value;
                    CAttributeTokenizer oTokenizer = new CAttributeTokenizer(strTranslation, "&");
                    String strMask = oTokenizer.GetKeyByValue("calling" + "", "=");

                    if (strMask.CompareTo("") != 0)
                    {
                        strMask = LoadTranslation(strMask);
                    }
                    String strPrefix = oTokenizer.GetKeyByValue("called" + "", "=");
                    if (strPrefix.CompareTo("") != 0)
                    {
                        strPrefix = LoadTranslation(strPrefix);
                    }
                    sCalledNum = strPrefix;
                    sCallingNum = strMask;
                }

                // Every alias value is joined with "/", so ["1001","1002"] becomes "1001/1002";
                // this text fills the PhoneNumber column.
                if (oItem.ContainsKey("cmatH323Alias"))
                {
                    ArrayList strTmpAliasList = ((CAttribute)oItem["cmatH323Alias"]).getValues();
                    String strTmpAlias = "";
                        for (int i = 0; i < strTmpAliasList.Count; i++)
                        {
                            strTmpAlias = (String)strTmpAliasList[i];
                            if (i == strTmpAliasList.Count - 1)
                            {
                                strEPAlias.Append(strTmpAlias);
                            }
                            else
                            {
                                strEPAlias.Append(strTmpAlias + "/");
                            }
                        }
                    }


                // Tech prefixes are joined the same way as the aliases, for example ["1#","2#"]
                // becomes "1#/2#".
                if (oItem.ContainsKey("cmatH323TechPrefix"))
                {
                    ArrayList strTmpPrefixList = ((CAttribute)oItem["cmatH323TechPrefix"]).getValues();
                    String strTmpPrefix = "";
                        for (int i = 0; i < strTmpPrefixList.Count; i++)
                        {
                            strTmpPrefix = (String)strTmpPrefixList[i];
                            if (i == strTmpPrefixList.Count - 1)
                            {
                                strTechPrefix.Append(strTmpPrefix);
                            }
                            else
                            {
                                strTechPrefix.Append(strTmpPrefix + "/");
                            }
                        }
                    }

                    // strPhoneNumber serves only as a scratch holder for flag values here. The
                    // PhoneNumber column is filled from strEPAlias instead. Flags are upper-cased
                    // before being written.
                    if (oItem.ContainsKey("cmatIsEnable"))
                {
                        strPhoneNumber = ((CAttribute)oItem["cmatIsEnable"]).Value;
                    sIsEnable = strPhoneNumber.ToUpper();
                }

                if (oItem.ContainsKey("cmatIsUseRtpProxy"))
                {
                        strPhoneNumber = ((CAttribute)oItem["cmatIsUseRtpProxy"]).Value;
                    sProxyRequired = strPhoneNumber.ToUpper();
                }

                if (oItem.ContainsKey("cmatNetDomainName"))
                {
                    strNetworkDomain = ((CAttribute)oItem["cmatNetDomainName"]).Value;
                }
                if (oItem.ContainsKey("cmatIsExtDev"))
                {
                        strPhoneNumber = ((CAttribute)oItem["cmatIsExtDev"]).Value;
                    sExtDevice = strPhoneNumber.ToUpper();
                }

                // Call priority, caller-ID presentation, caller ID DN and monitoring-fault values
                // are copied as stored, with no case change.
                if (oItem.ContainsKey("cmatCallPriority"))
                {
                        sCallPriority = ((CAttribute)oItem["cmatCallPriority"]).Value;
                }

                if (oItem.ContainsKey("cmatCIDShowT"))
                {
                        strCallingPartyPresentation = ((CAttribute)oItem["cmatCIDShowT"]).Value;
                    }
                if (oItem.ContainsKey("cmatMyCID"))
                {
                        sCallerIDDN = ((CAttribute)oItem["cmatMyCID"]).Value;
                    }
                if (oItem.ContainsKey("cmatIsMonFault"))
                {
                        strMonitoringFault = ((CAttribute)oItem["cmatIsMonFault"]).Value;
                    }

                // The rule id is passed as text to LoadInboundAccessRule, and the returned name is
                // what goes into the InboundAccessRule column.
                if (oItem.ContainsKey("cmatAccessRuleId"))
                {
                    String sAccessRuleID = (string)((CAttribute)oItem["cmatAccessRuleId"]).Value;
                        strInBoundACLRuleName = LoadInboundAccessRule(sAccessRuleID);
                    }
                // Cells are written only after every lookup for the entry has succeeded. Only the
                // tag, terminal id, H.323 id and password, aliases, tech prefixes and caller ID DN
                // go through makeExcelTextData; the other cells receive the raw strings.
                sheet.Cells[count + 1, 1] = ExcelCommon.makeExcelTextData(sTag);
                sheet.Cells[count + 1, 2] = ExcelCommon.makeExcelTextData(sGKID);
                sheet.Cells[count + 1, 3] = sName;
                sheet.Cells[count + 1, 4] = strDesc;
                sheet.Cells[count + 1, 5] = sCallStartMode;
                sheet.Cells[count + 1, 6] = sH245Tunnel;
                sheet.Cells[count + 1, 7] = sCallPriority;
                sheet.Cells[count + 1, 8] = ExcelCommon.makeExcelTextData(sH323id);
                sheet.Cells[count + 1, 9] = ExcelCommon.makeExcelTextData(sH323pass);
                sheet.Cells[count + 1, 10] = sKeepGK;
                sheet.Cells[count + 1, 11] = sProxyRequired;
                sheet.Cells[count + 1, 12] = sExtDevice;
                sheet.Cells[count + 1, 13] = sIsEnable;
                sheet.Cells[count + 1, 14] = sCalledNum;
                sheet.Cells[count + 1, 15] = sCallingNum;
                sheet.Cells[count + 1, 16] = ExcelCommon.makeExcelTextData(strEPAlias.ToString());
                sheet.Cells[count + 1, 17] = ExcelCommon.makeExcelTextData(strTechPrefix.ToString());
                sheet.Cells[count + 1, 18] = strDevPool;
                sheet.Cells[count + 1, 19] = strLocation;
                sheet.Cells[count + 1, 20] = strNetworkDomain;
                // The gatekeeper list is written as a plain string, unlike the aliases and
                // prefixes written just before it.
                sheet.Cells[count + 1, 21] = strH323GKList.ToString();
                sheet.Cells[count + 1, 22] = strAccessList;
                sheet.Cells[count + 1, 23] = strCallingPartyPresentation;
                sheet.Cells[count + 1, 24] = ExcelCommon.makeExcelTextData(sCallerIDDN);
                sheet.Cells[count + 1, 25] = strMonitoringFault;
                sheet.Cells[count + 1, 26] = strVersion;
                sheet.Cells[count + 1, 27] = strInBoundACLRuleName;
                sheet.Cells[count + 1, 28] = strFailCallRedirect;
                sheet.Cells[count + 1, 29] = strTargetIp;
                sheet.Cells[count + 1, 30] = strTargetPort;
                sheet.Cells[count + 1, 31] = strFailCause;

                    // Progress is reported as index+1 of oArray.Count together with the entry's
                    // DN; an entry that throws skips this call, so progress is next updated by a
                    // later successful entry.
                    oFrm.updateProgress("Data Export", "Gate Keeper", oArray.Count, index + 1, leaf.getDn());
                }
                catch (Exception exp)
                {
                    // Each failing entry produces its own trace line and message box, so many bad
                    // entries mean many dialogs before the export finishes.
                    Trace.WriteLine(exp.ToString());
                    oFrm.ExceptionMessageBox(exp);
                }
            }

            // Runs once after the loop, whether or not any entry failed, to move the form's
            // category progress on.
            oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### exportGateKeeper End");
        }
    }
}
