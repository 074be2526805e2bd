/*
 * Exports LDAP device entries of model type 14 into a new Excel worksheet, one row per entry
 * across nineteen columns. The pool, location and device-profile ids on each entry are turned into
 * names through further LDAP calls before they are written. The private helpers below each build a
 * distinguished name from an id and return that entry's cn, or "" when it has none;
 * LoadAddressString instead returns three address attributes. All LDAP access goes through the
 * DServer held in m_oServerNode.DS, which must be set before any of these methods run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Text;


using weltedex.ldap;
using weltedex.share;
using weltedex.comm;
using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.device
{
    public partial class ExportDevice
    {
        /// <summary>
        /// RTPProxy Server Export
        /// </summary>
        /// <param name="oWB"></param>
        public void exportIPNEXTSOHORTPProxyServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Any exception from adding the sheet, the LDAP search or writing cells is caught
            // below, traced and shown through the form; rows already written stay in the sheet.
            try
            {
                Trace.WriteLine("################### exportIPNEXTSOHORTPProxyServer Start");
                // Stored in the shared field so other members of the partial class can reach the
                // form; this method itself keeps using the oFrm argument.
                m_oFrm = oFrm;
                Excel.Worksheet oWorkSheet;
                // With every argument Type.Missing, Add inserts one new worksheet in Excel's
                // default position.
                oWorkSheet = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // The sheet is looked up by the name Excel actually gave the sheet just
                // added above, so that sheet is the one written and renamed to
                // "soho rtpproxy server".
                oWorkSheet = (Excel.Worksheet)oWB.Worksheets[oWorkSheet.Name];

                // Header
                oWorkSheet.Cells[1, 1] = "TagId";
                oWorkSheet.Cells[1, 2] = "Name";
                oWorkSheet.Cells[1, 3] = "Model";
                oWorkSheet.Cells[1, 4] = "Description";
                oWorkSheet.Cells[1, 5] = "IPAddress";
                oWorkSheet.Cells[1, 6] = "IPv6Address";
                oWorkSheet.Cells[1, 7] = "ModelType";
                oWorkSheet.Cells[1, 8] = "SignalingPort";
                oWorkSheet.Cells[1, 9] = "DevicePool";
                oWorkSheet.Cells[1, 10] = "Location";
                oWorkSheet.Cells[1, 11] = "DeviceProfile";
                oWorkSheet.Cells[1, 12] = "AutoRegistration";
                oWorkSheet.Cells[1, 13] = "MacAddress";
                oWorkSheet.Cells[1, 14] = "SscpStatus";
                oWorkSheet.Cells[1, 15] = "APOSVersion";
                oWorkSheet.Cells[1, 16] = "CallManagerProps";
                oWorkSheet.Cells[1, 17] = "apatNetDomain";
                oWorkSheet.Cells[1, 18] = "RTPProxyProps";
                oWorkSheet.Cells[1, 19] = "RTPProxyTagId";
                // A1:S1 spans exactly the nineteen header columns 1 to 19, so adding a column
                // means widening this range too.
                oWorkSheet.get_Range("A1", "S1").Font.Bold = true;
                // If the workbook already has a sheet with this name, Excel rejects the rename and
                // the export stops in the catch below.
                oWorkSheet.Name = "soho rtpproxy server";
                // Counts data rows written; a row is written at i + 1 because row 1 holds the
                // header, so the first entry (k = 0, i = 1) lands on row 2.
                int i = 0;

                string sTag;
                string sName;
                string sModel;
                string sDescription;
                string sIpAddress;
                string sIp6Address;
                string sSigPort;
                string sDevicePool;
                string sLocation;
                string sDevProfile;
                string sRegType;
                string sMac;
                string sSscpStatus;
                string sApOsVersion;
                string sProps;
                string sRpatProps;
                string sRTPProxyTagId;

                StringBuilder oBuilder = new StringBuilder();
                StringBuilder oNetDomainBuilder = new StringBuilder();

                // apatModelT is read as multi-valued below, so this filter keeps apocDevice
                // entries holding the value 14 and drops any that also hold 1.
                string sFilter = "(&(objectClass=apocDevice)(&(apatModelT=" + 14 + ")(!(apatModelT=1))))";
                // Searched under PATH_DEVICES; the rows follow the order of this list, and an
                // empty result leaves a sheet with only the header.
                ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
                for (int k = 0; k < oList.Count; k++)
                {
                    // Reset for every entry so that an attribute missing on this entry gives an
                    // empty cell rather than the previous entry's value.
                    sTag = "";
                    sName = "";
                    sModel = "";
                    sDescription = "";
                    sIpAddress = "";
                    sIp6Address = "";
                    sSigPort = "";
                    sDevicePool = "";
                    sLocation = "";
                    sDevProfile = "";
                    sRegType = "";
                    sMac = "";
                    sSscpStatus = "";
                    sApOsVersion = "";
                    sProps = "";
                    sRpatProps = "";
                    sRTPProxyTagId = "";
                    
                    // The two builders are reused across entries; without clearing them, model
                    // types and net domains would pile up from row to row.
                    oBuilder.Remove(0, oBuilder.Length);
                    oNetDomainBuilder.Remove(0, oNetDomainBuilder.Length);
                    i++;
                    // Each attribute below is read only when ContainsKey finds it; otherwise its
                    // field stays "".
                    CLdapEntry oEntry = (CLdapEntry)oList[k];
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                    {
                        sTag = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("cn"))
                    {
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatModel"))
                    {
                        sModel = ((CAttribute)oEntry.Attributes["apatModel"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("description"))
                    {
                        sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatIpAddress"))
                    {
                        sIpAddress = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatIp6Address"))
                    {
                        sIp6Address = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatModelT"))
                    {
                        // All model type values are joined with "/"; for values 14 and 3 the cell
                        // becomes "14/3". The separator is left off only while the builder is
                        // still empty.
                        ArrayList oTypeArr = ((CAttribute)oEntry.Attributes["apatModelT"]).getValues();
                        for (int j = 0; j < oTypeArr.Count; j++)
                        {
                            string sType = oTypeArr[j].ToString();
                            if (oBuilder.Length == 0)
                            {
                                oBuilder.Append(sType);
                            }
                            else
                            {
                                oBuilder.Append("/" + sType);
                            }
                        }
                    }
                    if (oEntry.Attributes.ContainsKey("apatSigPort"))
                    {
                        sSigPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        string sDevicePoolId = ((CAttribute)oEntry.Attributes["apatDevicePoolId"]).Value;
                        // The cell gets what LoadNameForProperty returns for this id, not the raw
                        // id. Pool, location and profile each cost a separate LDAP call per entry
                        // that has the attribute.
                        sDevicePool = weltedex.comm.Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "apatTag", sDevicePoolId, "cn", weltedex.comm.Common.PATH_DEVICE_POOL);
                    }
                    if (oEntry.Attributes.ContainsKey("apatLocationId"))
                    {
                        string sLocationId = ((CAttribute)oEntry.Attributes["apatLocationId"]).Value;
                        sLocation = weltedex.comm.Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "apatTag", sLocationId, "cn", weltedex.comm.Common.PATH_LOCATIONS);
                    }
                    if (oEntry.Attributes.ContainsKey("apatDevProfileId"))
                    {
                        string sDevProfileId = ((CAttribute)oEntry.Attributes["apatDevProfileId"]).Value;
                        sDevProfile = weltedex.comm.Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "apatTag", sDevProfileId, "cn", weltedex.comm.Common.PATH_DEVPROFILE);
                    }
                    if (oEntry.Attributes.ContainsKey("apatRegT"))
                    {
                        sRegType = ((CAttribute)oEntry.Attributes["apatRegT"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatMac"))
                    {
                        sMac = ((CAttribute)oEntry.Attributes["apatMac"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatSscpStatus"))
                    {
                        sSscpStatus = ((CAttribute)oEntry.Attributes["apatSscpStatus"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatVersion"))
                    {
                        sApOsVersion = ((CAttribute)oEntry.Attributes["apatVersion"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatProps"))
                    {
                        sProps = ((CAttribute)oEntry.Attributes["apatProps"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("apatNetDomain"))
                    {
                        // Net domain values are joined with "/" exactly as the model types are,
                        // e.g. "a" and "b" become "a/b".
                        ArrayList oDomainArr = ((CAttribute)oEntry.Attributes["apatNetDomain"]).getValues();
                        for (int j = 0; j < oDomainArr.Count; j++)
                        {
                            string sDomainName = oDomainArr[j].ToString();
                            if (oNetDomainBuilder.Length == 0)
                            {
                                oNetDomainBuilder.Append(sDomainName);
                            }
                            else
                            {
                                oNetDomainBuilder.Append("/" + sDomainName);
                            }
                        }
                    }
                    if (oEntry.Attributes.ContainsKey("rpatProps"))
                    {
                        sRpatProps = ((CAttribute)oEntry.Attributes["rpatProps"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("rpatProfileRef"))
                    {
                        // The reference is not written as is; column 19 gets whatever GetRdnValue
                        // extracts from it.
                        string sProfileRef = ((CAttribute)oEntry.Attributes["rpatProfileRef"]).Value;
                        sRTPProxyTagId = weltedex.comm.Common.GetRdnValue(sProfileRef);
                    }

                    // Only the tag and the RTPProxy tag id (columns 1 and 19) pass through
                    // makeExcelTextData; every other value is written as the raw string.
                    oWorkSheet.Cells[i + 1, 1] = ExcelCommon.makeExcelTextData(sTag);
                    oWorkSheet.Cells[i + 1, 2] = sName;
                    oWorkSheet.Cells[i + 1, 3] = sModel;
                    oWorkSheet.Cells[i + 1, 4] = sDescription;
                    oWorkSheet.Cells[i + 1, 5] = sIpAddress;
                    oWorkSheet.Cells[i + 1, 6] = sIp6Address;
                    oWorkSheet.Cells[i + 1, 7] = oBuilder.ToString();
                    oWorkSheet.Cells[i + 1, 8] = sSigPort;
                    oWorkSheet.Cells[i + 1, 9] = sDevicePool;
                    oWorkSheet.Cells[i + 1, 10] = sLocation;
                    oWorkSheet.Cells[i + 1, 11] = sDevProfile;
                    oWorkSheet.Cells[i + 1, 12] = sRegType;
                    oWorkSheet.Cells[i + 1, 13] = sMac;
                    oWorkSheet.Cells[i + 1, 14] = sSscpStatus;
                    oWorkSheet.Cells[i + 1, 15] = sApOsVersion;
                    oWorkSheet.Cells[i + 1, 16] = sProps;
                    oWorkSheet.Cells[i + 1, 17] = oNetDomainBuilder.ToString();
                    oWorkSheet.Cells[i + 1, 18] = sRpatProps;
                    oWorkSheet.Cells[i + 1, 19] = ExcelCommon.makeExcelTextData(sRTPProxyTagId);
                    // Progress is reported per row with the total entry count and the running row
                    // count i, plus the entry's DN.
                    oFrm.updateProgress("Data Export", "IPNEXTSoho RTPProxy Server", oList.Count, i, oEntry.getDn());
                }

                // Reached only when every row was written, since an exception jumps straight to
                // the catch.
                oFrm.updateCategoryProgress("Export", "Messenger");

                weltedex.debug.DebugView.Debug.println("################### exportIPNEXTSohoRTPProxyServer End");
            }
            catch (Exception x)
            {
                // The error is logged and shown but not rethrown, so the caller continues as if
                // the export returned normally.
                weltedex.debug.DebugView.Debug.println(x.ToString());
                oFrm.ExceptionMessageBox(x);
            }
        }

        /// <summary>
        /// LDAP Entry에서 translation id를 읽어 이름 값을 Return한다.
        /// </summary>
        /// <param name="sId"></param>
        /// <returns></returns>
        private string LoadTranslation(string sId)
        {
            // Builds the DN "cmatTag=<id>," plus PATH_TRANSLATION_RULES, passes it through
            // GetSearchBaseDnText and reads that entry's attributes with getProperty.
            try
            {
                Hashtable oProp = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText("cmatTag=" + sId + "," + weltedex.comm.Common.PATH_TRANSLATION_RULES));
                // An entry without cn yields "" rather than null.
                if (oProp.ContainsKey("cn"))
                {
                    return ((CAttribute)oProp["cn"]).Value;
                }
            }
            catch (Exception x)
            {
                // The catch rethrows, so LDAP failures reach the caller; only a missing cn is
                // turned into "".
                throw x;
            }
            return "";
        }

        /// <summary>
        /// Same lookup as LoadTranslation, but the DN is keyed by apatTag under PATH_DEVPROFILE, so
        /// the id must be an apatTag value rather than a cmatTag value.
        /// </summary>
        private string getDeviceProfileName(string sDevProfileId)
        {
            try
            {
                Hashtable oProp = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText("apatTag=" + sDevProfileId + "," + weltedex.comm.Common.PATH_DEVPROFILE));
                if (oProp.ContainsKey("cn"))
                {
                    return ((CAttribute)oProp["cn"]).Value;
                }
            }
            catch (Exception x)
            {
                throw x;
            }
            return "";
        }

        /// <summary>
        /// Looks up the call class keyed by cmatTag under PATH_CALLCLASSES and returns its cn, or
        /// "" when the entry has none; LDAP errors are rethrown.
        /// </summary>
        private string getCallClassName(string sCallClassId)
        {
            try
            {
                Hashtable oProp = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText("cmatTag=" + sCallClassId + "," + weltedex.comm.Common.PATH_CALLCLASSES));
                if (oProp.ContainsKey("cn"))
                {
                    return ((CAttribute)oProp["cn"]).Value;
                }
            }
            catch (Exception x)
            {
                throw x;
            }
            return "";
        }

        /// <summary>
        /// Keyed by apatTag under PATH_DEVICE_POOL; returns the pool's cn or "", with LDAP errors
        /// passed on to the caller.
        /// </summary>
        private string LoadDevicePool(string sId)
        {
            try
            {
                Hashtable oProp = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText("apatTag=" + sId + "," + weltedex.comm.Common.PATH_DEVICE_POOL));
                if(oProp.ContainsKey("cn"))
                {
                    return ((CAttribute)oProp["cn"]).Value;
                }
            }
            catch(Exception x)
            {
                throw x;
            }
            return "";
        }

        /// <summary>
        /// Keyed by apatTag under PATH_LOCATIONS; returns the location's cn or "", and rethrows any
        /// LDAP error.
        /// </summary>
        private string LoadLocation(string sId)
        {
            try
            {
                Hashtable oProp = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText("apatTag=" + sId + "," + weltedex.comm.Common.PATH_LOCATIONS));
                if(oProp.ContainsKey("cn"))
                {
                    return ((CAttribute)oProp["cn"]).Value;
                }
            }
            catch(Exception x)
            {
                throw x;
            }
            return "";
        }

        // 수신 정책
        private string LoadInboundAccessRule(string sId)
        {
            // Keyed by cmatTag under PATH_INBOUND_ACCESS_RULES; returns the rule's cn or "", and
            // rethrows any LDAP error.
            try
            {
                Hashtable oProp = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText("cmatTag=" + sId + "," + weltedex.comm.Common.PATH_INBOUND_ACCESS_RULES));
                if(oProp.ContainsKey("cn"))
                {
                    return ((CAttribute)oProp["cn"]).Value;
                }
            }
            catch(Exception x)
            {
                throw x;
            }
            return "";
        }

        /// <summary>
        /// Unlike the helpers above, this one searches rather than reading a single DN, and has no
        /// try/catch, so search errors propagate directly.
        /// </summary>
        private string[] LoadAddressString(string sId)
        {
            string sLdapFilter = "";
            ArrayList arr;
            // The filter matches entries of either address class whose cmatTag equals the id.
            sLdapFilter = "(&(|(objectClass=cmocAddress)(objectClass=cmocConfAddress))(cmatTag=" + sId + "))";
            // searchAllDirectory runs under the addresses base, resolved through
            // GetSearchBaseDnText like the DNs above.
            arr = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sLdapFilter, weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_ADDRESSES));
            // Slots in order are cmatAddressString, cmatRegUserId and cmatRegUserPass; a slot
            // stays null when its attribute is absent.
            string[] sResult = new string[3];
            if (arr.Count > 0)
            {
                // When several entries match, only the first in the returned list is used.
                CLdapEntry ce = (CLdapEntry)arr[0];
                if (ce.Attributes.ContainsKey("cmatAddressString")) sResult[0] = ((CAttribute)ce.Attributes["cmatAddressString"]).Value;
                if (ce.Attributes.ContainsKey("cmatRegUserId")) sResult[1] = ((CAttribute)ce.Attributes["cmatRegUserId"]).Value;
                if (ce.Attributes.ContainsKey("cmatRegUserPass")) sResult[2] = ((CAttribute)ce.Attributes["cmatRegUserPass"]).Value;
                return sResult;
            }
            else
                return null;
        }
    }
}
