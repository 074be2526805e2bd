/*
 * Exports two kinds of directory device entries into new Excel worksheets, one sheet per kind.
 * Each public method adds a sheet, writes a bold 19-column header, then searches LDAP under
 * Common.PATH_DEVICES for apocDevice entries with a given apatModelT value: 12 for the media
 * sheet, 13 for the UMS sheet. It writes one row per entry in search order. Pool, location and
 * profile ids are passed through Common.LoadNameForProperty before they are written. Both methods
 * store the given form in the shared m_oFrm field and report progress through it, and both need
 * m_oServerNode set with a DS that casts to DServer. Any exception ends the export; it is logged
 * and shown in a message box, and rows written before the failure stay in the sheet.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using weltedex.ldap;
using weltedex.comm;
using System.Collections;
using weltedex.share;
using static weltedex.debug.DebugView;
using System.Text;

namespace weltedex.ui.util.excel.device
{
    public partial class ExportDevice
    {
        /// <summary>
        /// Fills a new sheet named "soho media server" from apocDevice entries whose apatModelT
        /// includes 12 and not 1. The two mdat attributes go in the last two columns. The workbook
        /// is left open and unsaved here; saving or closing it is up to the caller.
        /// </summary>
        public void exportIPNEXTSOHOMediaServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("################### exportIPNEXTSOHOMediaServer Start");

                // Must be set before the loop, because the category progress call after the loop
                // goes through m_oFrm and not through the oFrm parameter.
                this.m_oFrm = oFrm;

                Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The sheet that gets filled is the one Add returned. It is renamed to "soho media
                // server" below.
                oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

                // Header...
                oWS.Cells[1, 1] = "TagId";
                // Header columns 1 to 19 must stay in the same order as the data cells written at
                // the end of the loop body, since each value is placed by column index alone.
                oWS.Cells[1, 2] = "Name";
                oWS.Cells[1, 3] = "Model";
                oWS.Cells[1, 4] = "Description";
                oWS.Cells[1, 5] = "IPAddress";
                oWS.Cells[1, 6] = "IPv6Address";
                oWS.Cells[1, 7] = "ModelType";
                oWS.Cells[1, 8] = "SignalingPort";
                oWS.Cells[1, 9] = "DevicePool";
                oWS.Cells[1, 10] = "Location";
                oWS.Cells[1, 11] = "DeviceProfile";
                oWS.Cells[1, 12] = "AutoRegistration";
                oWS.Cells[1, 13] = "MacAddress";
                oWS.Cells[1, 14] = "SscpStatus";
                oWS.Cells[1, 15] = "APOSVersion";       
                oWS.Cells[1, 16] = "CallManagerProps";
                oWS.Cells[1, 17] = "apatNetDomain";
                oWS.Cells[1, 18] = "MediaProps";
                oWS.Cells[1, 19] = "MediaTagId";
              
                // A1:S1 spans exactly the 19 header columns; adding or removing a column means
                // moving S to the new last column letter.
                oWS.get_Range("A1", "S1").Font.Bold = true;

                // Excel requires sheet names to be unique within a workbook. A second call on the
                // same workbook would throw here, and the catch block would report it after the
                // header was already written.
                oWS.Name = "soho media server";

                //===========================================================
                // Data
                //===========================================================
                int iCnt = 0;
                // The row values are declared once outside the loop and reset at the top of every
                // iteration. Without the reset, a device that lacks an attribute would inherit the
                // previous device's value in that column.
                string szTagId = "";
                string szDevName = "";
                string szModel = "";
                string szDescription = "";
                string szIpAddress = "";
                string szIpv6Address = "";
                string szSigPort = "";
                string szProperty = "";
                string szLocation = "";
                string szProfile = "";
                string szAutoReg = "";
                string szMaccAddress = "";
                string szSscpStatus = "";
                string szVersion = "";
                string szProps = "";

                // These builders collect multi-valued attributes and join the values with "/".
                // They are reused for every device and cleared at the start of each iteration.
                StringBuilder oBuilderModelT = new StringBuilder();
                StringBuilder oBuilderNetDomainType = new StringBuilder();

                // For the media sheet, szMDProps holds mdatProps and szProfileRef holds the value
                // written to the MediaTagId column.
                string szMDProps = "" ;
                string szProfileRef = "" ;

                // The resulting filter is
                // (&(objectClass=apocDevice)(&(apatModelT=12)(!(apatModelT=1)))). Because
                // apatModelT is multi-valued, an entry matches when one of its values is 12 and
                // none of its values is 1.
                string strFilterDev = "(&(objectClass=apocDevice)" +
                "(&(apatModelT=" + 12 + ")" +
                "(!(apatModelT=1))))";
                // The result is an ArrayList of CLdapEntry objects, each cast one at a time below.
                // With an empty result the loop is skipped and the sheet keeps only its header
                // row.
                ArrayList oDevices = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory(strFilterDev, Common.PATH_DEVICES);

                for (int j = 0; j < oDevices.Count; ++j)
                {
                    szTagId = "";
                    szDevName = "";
                    szModel = "";
                    szDescription = "";
                    szIpAddress = "";
                    szIpv6Address = "";
                    szSigPort = "";
                    szProperty = "";
                    szLocation = "";
                    szProfile = "";
                    szAutoReg = "";
                    szMaccAddress = "";
                    szSscpStatus = "";
                    szVersion = "";
                    szProps = "";

                    // Removing the whole length empties the builders, so the Length == 0 checks
                    // below put no leading "/" on the first value of the next device.
                    oBuilderModelT.Remove(0, oBuilderModelT.Length);
                    oBuilderNetDomainType.Remove(0, oBuilderNetDomainType.Length);

                    szMDProps = "" ;
                    szProfileRef = "" ;

                    // iCnt always equals j + 1, so the data row is iCnt + 1: the first device goes
                    // to row 2, just under the header.
                    iCnt++;
                    CLdapEntry oDevice = (CLdapEntry)oDevices[j];

                    // Every single-valued attribute is read only when the key is present, so a
                    // missing attribute leaves an empty string in its cell and not an error.
                    if (oDevice.Attributes.ContainsKey("apatTag"))
                    {
                        szTagId = ((CAttribute)oDevice.Attributes["apatTag"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("cn"))
                    {
                        szDevName = ((CAttribute)oDevice.Attributes["cn"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatModel"))
                    {
                        szModel = ((CAttribute)oDevice.Attributes["apatModel"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("description"))
                    {
                        szDescription = ((CAttribute)oDevice.Attributes["description"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatIpAddress"))
                    {
                        szIpAddress = ((CAttribute)oDevice.Attributes["apatIpAddress"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatIp6Address"))
                    {
                        szIpv6Address = ((CAttribute)oDevice.Attributes["apatIp6Address"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatModelT"))
                    {
                        // Every apatModelT value is kept, including the 12 that matched the
                        // filter. For example, values "12" and "3" produce the ModelType cell
                        // "12/3".
                        ArrayList oModelTs = ((CAttribute)oDevice.Attributes["apatModelT"]).getValues();
                        for (int i = 0; i < oModelTs.Count; i++)
                        {
                            String tempModelT = oModelTs[i].ToString();
                            // The separator goes only between values, so a single value is written
                            // as it is, with no slash.
                            if (oBuilderModelT.Length == 0)
                            {
                                oBuilderModelT.Append(tempModelT);
                            }
                            else
                            {
                                oBuilderModelT.Append("/" + tempModelT);
                            }
                        }

                    }

                    if (oDevice.Attributes.ContainsKey("apatSigPort"))
                    {
                        szSigPort = ((CAttribute)oDevice.Attributes["apatSigPort"]).Value;
                    }

                    if (oDevice.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        String strPoolIds = ((CAttribute)oDevice.Attributes["apatDevicePoolId"]).Value;
                        // The device pool id is passed to LoadNameForProperty with the key
                        // attribute apatTag, the name attribute cn and the PATH_DEVICE_POOL
                        // subtree. Its result, not the raw id, fills the DevicePool column. Each
                        // call receives the same Ldap connection object used for the device
                        // search.
                        szProperty = Common.LoadNameForProperty(((DServer)this.m_oServerNode.DS).Ldap, "apatTag", strPoolIds, "cn", Common.PATH_DEVICE_POOL);
                    }
                    if (oDevice.Attributes.ContainsKey("apatLocationId"))
                    {
                        String strLocationIds = ((CAttribute)oDevice.Attributes["apatLocationId"]).Value;
                        // Same lookup as the pool id, but under PATH_LOCATIONS; the result fills
                        // the Location column.
                        szLocation = Common.LoadNameForProperty(((DServer)this.m_oServerNode.DS).Ldap, "apatTag", strLocationIds, "cn", Common.PATH_LOCATIONS);
                    }
                    if (oDevice.Attributes.ContainsKey("apatDevProfileId"))
                    {
                        String strProfileIds = ((CAttribute)oDevice.Attributes["apatDevProfileId"]).Value;
                        // Same lookup under PATH_DEVDEVPROFILE; the result fills the DeviceProfile
                        // column.
                        szProfile = Common.LoadNameForProperty(((DServer)this.m_oServerNode.DS).Ldap, "apatTag", strProfileIds, "cn", Common.PATH_DEVPROFILE);
                    }
                    if (oDevice.Attributes.ContainsKey("apatRegT"))
                    {
                        szAutoReg = ((CAttribute)(oDevice.Attributes["apatRegT"])).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatMac"))
                    {
                        szMaccAddress = ((CAttribute)oDevice.Attributes["apatMac"]).Value;                 
                    }

                    if (oDevice.Attributes.ContainsKey("apatSscpStatus"))
                    {
                        szSscpStatus = ((CAttribute)oDevice.Attributes["apatSscpStatus"]).Value;
                    }

                    if (oDevice.Attributes.ContainsKey("apatVersion"))
                    {
                        szVersion = ((CAttribute)oDevice.Attributes["apatVersion"]).Value;
                    }


                   // Unlike its neighbours this if has no braces, so only the single assignment
                   // below it is conditional.
                   if (oDevice.Attributes.ContainsKey("apatProps"))
                        szProps = ((CAttribute)oDevice.Attributes["apatProps"]).Value;

                    if (oDevice.Attributes.ContainsKey("apatNetDomain"))
                    {
                        // apatNetDomain is multi-valued and is joined with "/" in the same way as
                        // apatModelT. For example, values "1" and "2" give "1/2" in column 17.
                        ArrayList oNetDomainTypes = ((CAttribute)(oDevice.Attributes["apatNetDomain"])).getValues(); 
                        for (int i = 0; i < oNetDomainTypes.Count; i++)
                        {
                            String tempModelT = oNetDomainTypes[i].ToString();
                            if (oBuilderNetDomainType.Length == 0)
                            {
                                oBuilderNetDomainType.Append(tempModelT);
                            }
                            else
                            {
                                oBuilderNetDomainType.Append("/" + tempModelT);
                            }
                        }
                    }

                    // mdatProps is written as it is to column 18, MediaProps.
                    if (oDevice.Attributes.ContainsKey("mdatProps"))
                    {
                        szMDProps = ((CAttribute)oDevice.Attributes["mdatProps"]).Value;
                    }

                    if (oDevice.Attributes.ContainsKey("mdatProfileRef"))
                    {
                        String strProfile = ((CAttribute)oDevice.Attributes["mdatProfileRef"]).Value;
                        // Only the profile reference is passed through Common.GetRdnValue before
                        // it is written; its result fills column 19, MediaTagId.
                        szProfileRef = Common.GetRdnValue(strProfile);
                    }

                    // Columns 1 and 19 go through ExcelCommon.makeExcelTextData, while every other
                    // cell gets the plain string. Columns 7 and 17 take the joined builder
                    // contents.
                    oWS.Cells[iCnt + 1, 1] = ExcelCommon.makeExcelTextData(szTagId);
                    oWS.Cells[iCnt + 1, 2] = szDevName;
                    oWS.Cells[iCnt + 1, 3] = szModel;
                    oWS.Cells[iCnt + 1, 4] = szDescription;
                    oWS.Cells[iCnt + 1, 5] = szIpAddress;
                    oWS.Cells[iCnt + 1, 6] = szIpv6Address;
                    oWS.Cells[iCnt + 1, 7] = oBuilderModelT.ToString();
                    oWS.Cells[iCnt + 1, 8] = szSigPort;
                    oWS.Cells[iCnt + 1, 9] = szProperty;
                    oWS.Cells[iCnt + 1, 10] = szLocation;
                    oWS.Cells[iCnt + 1, 11] = szProfile;
                    oWS.Cells[iCnt + 1, 12] = szAutoReg;
                    oWS.Cells[iCnt + 1, 13] = szMaccAddress;
                    oWS.Cells[iCnt + 1, 14] = szSscpStatus;
                    oWS.Cells[iCnt + 1, 15] = szVersion;
                    oWS.Cells[iCnt + 1, 16] = szProps;
                    oWS.Cells[iCnt + 1, 17] = oBuilderNetDomainType.ToString();
                    oWS.Cells[iCnt + 1, 18] = szMDProps;
                    oWS.Cells[iCnt + 1, 19] = ExcelCommon.makeExcelTextData(szProfileRef);

                    // Reports the total device count, the 1-based position of the current device
                    // and its DN, so the last call passes equal count and position.
                    oFrm.updateProgress("Data Export", "IPNEXTSoho Media Server", oDevices.Count, j + 1, oDevice.getDn());


                }


                // Reached only when every row was written; if an exception occurs, the catch block
                // runs and this category update is skipped.
                this.m_oFrm.updateCategoryProgress("Export", "Messenger");
                Debug.println("################### exportIPNEXTSohoMediaServer End");
            }
            catch (Exception ex)
            {
                // The full exception text goes to the debug log, and the form shows a message box.
                // The method then returns normally, so callers cannot tell from the return value
                // that the export stopped partway.
                Debug.println(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }

        }



        /// <summary>
        /// Builds the "soho ums server" sheet the same way as the media export, but for apatModelT
        /// 13. Columns 18 and 19 come from umatProps and umatProfileRef, under the headers UMSProps
        /// and UMSTagId. A fix to either method usually has to be copied into the other.
        /// </summary>
        public void exportIPNEXTSOHOUMSServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("################### exportIPNEXTSOHOUMSServer Start");

                // Set before the loop because the category progress call at the end uses m_oFrm.
                this.m_oFrm = oFrm;

                Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The sheet that gets filled is the one Add returned. It is renamed to "soho ums
                // server" below.
                oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

                // Header...
                oWS.Cells[1, 1] = "TagId";
                // Column order here must match the data cells written at the end of each loop
                // iteration; only columns 18 and 19 differ in meaning from the media sheet.
                oWS.Cells[1, 2] = "Name";
                oWS.Cells[1, 3] = "Model";
                oWS.Cells[1, 4] = "Description";
                oWS.Cells[1, 5] = "IPAddress";
                oWS.Cells[1, 6] = "IPv6Address";
                oWS.Cells[1, 7] = "ModelType";
                oWS.Cells[1, 8] = "SignalingPort";
                oWS.Cells[1, 9] = "DevicePool";
                oWS.Cells[1, 10] = "Location";
                oWS.Cells[1, 11] = "DeviceProfile";
                oWS.Cells[1, 12] = "AutoRegistration";
                oWS.Cells[1, 13] = "MacAddress";
                oWS.Cells[1, 14] = "SscpStatus";
                oWS.Cells[1, 15] = "APOSVersion";       
                oWS.Cells[1, 16] = "CallManagerProps";
                oWS.Cells[1, 17] = "apatNetDomain";
                oWS.Cells[1, 18] = "UMSProps";
                oWS.Cells[1, 19] = "UMSTagId";
              
                // A1:S1 again covers the 19 header columns.
                oWS.get_Range("A1", "S1").Font.Bold = true;

                // This name must differ from "soho media server" and from any other sheet already
                // in the workbook, or the rename throws into the catch block.
                oWS.Name = "soho ums server";

                //===========================================================
                // Data
                //===========================================================
                int iCnt = 0;
                // All row values are reset for each device, so missing attributes give empty cells
                // and not values left over from the previous device.
                string szTagId = "";
                string szDevName = "";
                string szModel = "";
                string szDescription = "";
                string szIpAddress = "";
                string szIpv6Address = "";
                string szSigPort = "";
                string szProperty = "";
                string szLocation = "";
                string szProfile = "";
                string szAutoReg = "";
                string szMaccAddress = "";
                string szSscpStatus = "";
                string szVersion = "";
                string szProps = "";

                StringBuilder oBuilderModelT = new StringBuilder();
                StringBuilder oBuilderNetDomainType = new StringBuilder();

                // The variable names are shared with the media export, but here szMDProps holds
                // umatProps and szProfileRef holds the UMS profile reference.
                string szMDProps = "" ;
                string szProfileRef = "" ;

                // The filter works the same as in the media export: an entry is selected when it
                // has the apatModelT value 13 and no value 1.
                string strFilterDev = "(&(objectClass=apocDevice)" +
                "(&(apatModelT=" + 13 + ")" +
                "(!(apatModelT=1))))";
                // An empty search result leaves a sheet with only the header row.
                ArrayList oDevices = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory(strFilterDev, Common.PATH_DEVICES);

                for (int j = 0; j < oDevices.Count; ++j)
                {
                    szTagId = "";
                    szDevName = "";
                    szModel = "";
                    szDescription = "";
                    szIpAddress = "";
                    szIpv6Address = "";
                    szSigPort = "";
                    szProperty = "";
                    szLocation = "";
                    szProfile = "";
                    szAutoReg = "";
                    szMaccAddress = "";
                    szSscpStatus = "";
                    szVersion = "";
                    szProps = "";

                    // Clearing both builders keeps one device's joined values from carrying over
                    // into the next device's row.
                    oBuilderModelT.Remove(0, oBuilderModelT.Length);
                    oBuilderNetDomainType.Remove(0, oBuilderNetDomainType.Length);

                    szMDProps = "" ;
                    szProfileRef = "" ;

                    // iCnt tracks j + 1; row iCnt + 1 keeps row 1 for the header.
                    iCnt++;
                    CLdapEntry oDevice = (CLdapEntry)oDevices[j];

                    if (oDevice.Attributes.ContainsKey("apatTag"))
                    {
                        szTagId = ((CAttribute)oDevice.Attributes["apatTag"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("cn"))
                    {
                        szDevName = ((CAttribute)oDevice.Attributes["cn"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatModel"))
                    {
                        szModel = ((CAttribute)oDevice.Attributes["apatModel"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("description"))
                    {
                        szDescription = ((CAttribute)oDevice.Attributes["description"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatIpAddress"))
                    {
                        szIpAddress = ((CAttribute)oDevice.Attributes["apatIpAddress"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatIp6Address"))
                    {
                        szIpv6Address = ((CAttribute)oDevice.Attributes["apatIp6Address"]).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatModelT"))
                    {
                        // Every apatModelT value of the entry is joined with "/", so values "13"
                        // and "5" become "13/5".
                        ArrayList oModelTs = ((CAttribute)oDevice.Attributes["apatModelT"]).getValues();
                        for (int i = 0; i < oModelTs.Count; i++)
                        {
                            String tempModelT = oModelTs[i].ToString();
                            if (oBuilderModelT.Length == 0)
                            {
                                oBuilderModelT.Append(tempModelT);
                            }
                            else
                            {
                                oBuilderModelT.Append("/" + tempModelT);
                            }
                        }

                    }

                    if (oDevice.Attributes.ContainsKey("apatSigPort"))
                    {
                        szSigPort = ((CAttribute)oDevice.Attributes["apatSigPort"]).Value;
                    }

                    if (oDevice.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        String strPoolIds = ((CAttribute)oDevice.Attributes["apatDevicePoolId"]).Value;
                        // The pool id is passed to LoadNameForProperty in the same way as in the
                        // media export; its result fills the DevicePool column.
                        szProperty = Common.LoadNameForProperty(((DServer)this.m_oServerNode.DS).Ldap, "apatTag", strPoolIds, "cn", Common.PATH_DEVICE_POOL);
                    }
                    if (oDevice.Attributes.ContainsKey("apatLocationId"))
                    {
                        String strLocationIds = ((CAttribute)oDevice.Attributes["apatLocationId"]).Value;
                        szLocation = Common.LoadNameForProperty(((DServer)this.m_oServerNode.DS).Ldap, "apatTag", strLocationIds, "cn", Common.PATH_LOCATIONS);
                    }
                    if (oDevice.Attributes.ContainsKey("apatDevProfileId"))
                    {
                        String strProfileIds = ((CAttribute)oDevice.Attributes["apatDevProfileId"]).Value;
                        szProfile = Common.LoadNameForProperty(((DServer)this.m_oServerNode.DS).Ldap, "apatTag", strProfileIds, "cn", Common.PATH_DEVPROFILE);
                    }
                    if (oDevice.Attributes.ContainsKey("apatRegT"))
                    {
                        szAutoReg = ((CAttribute)(oDevice.Attributes["apatRegT"])).Value;
                    }
                    if (oDevice.Attributes.ContainsKey("apatMac"))
                    {
                        szMaccAddress = ((CAttribute)oDevice.Attributes["apatMac"]).Value;                 
                    }

                    if (oDevice.Attributes.ContainsKey("apatSscpStatus"))
                    {
                        szSscpStatus = ((CAttribute)oDevice.Attributes["apatSscpStatus"]).Value;
                    }

                    if (oDevice.Attributes.ContainsKey("apatVersion"))
                    {
                        szVersion = ((CAttribute)oDevice.Attributes["apatVersion"]).Value;
                    }


                   // Only the next statement depends on this condition, because there are no
                   // braces.
                   if (oDevice.Attributes.ContainsKey("apatProps"))
                        szProps = ((CAttribute)oDevice.Attributes["apatProps"]).Value;

                    if (oDevice.Attributes.ContainsKey("apatNetDomain"))
                    {
                        // The apatNetDomain values are joined with "/" into column 17.
                        ArrayList oNetDomainTypes = ((CAttribute)(oDevice.Attributes["apatNetDomain"])).getValues(); 
                        for (int i = 0; i < oNetDomainTypes.Count; i++)
                        {
                            String tempModelT = oNetDomainTypes[i].ToString();
                            if (oBuilderNetDomainType.Length == 0)
                            {
                                oBuilderNetDomainType.Append(tempModelT);
                            }
                            else
                            {
                                oBuilderNetDomainType.Append("/" + tempModelT);
                            }
                        }
                    }

                    // umatProps fills column 18, UMSProps, through the szMDProps variable.
                    if (oDevice.Attributes.ContainsKey("umatProps"))
                    {
                        szMDProps = ((CAttribute)oDevice.Attributes["umatProps"]).Value;
                    }

                    if (oDevice.Attributes.ContainsKey("umatProfileRef"))
                    {
                        String strProfile = ((CAttribute)oDevice.Attributes["umatProfileRef"]).Value;
                        // The umatProfileRef value is passed through Common.GetRdnValue, and the
                        // result fills column 19, UMSTagId.
                        szProfileRef = Common.GetRdnValue(strProfile);
                    }

                    // As in the media export, only columns 1 and 19 go through makeExcelTextData.
                    oWS.Cells[iCnt + 1, 1] = ExcelCommon.makeExcelTextData(szTagId);
                    oWS.Cells[iCnt + 1, 2] = szDevName;
                    oWS.Cells[iCnt + 1, 3] = szModel;
                    oWS.Cells[iCnt + 1, 4] = szDescription;
                    oWS.Cells[iCnt + 1, 5] = szIpAddress;
                    oWS.Cells[iCnt + 1, 6] = szIpv6Address;
                    oWS.Cells[iCnt + 1, 7] = oBuilderModelT.ToString();
                    oWS.Cells[iCnt + 1, 8] = szSigPort;
                    oWS.Cells[iCnt + 1, 9] = szProperty;
                    oWS.Cells[iCnt + 1, 10] = szLocation;
                    oWS.Cells[iCnt + 1, 11] = szProfile;
                    oWS.Cells[iCnt + 1, 12] = szAutoReg;
                    oWS.Cells[iCnt + 1, 13] = szMaccAddress;
                    oWS.Cells[iCnt + 1, 14] = szSscpStatus;
                    oWS.Cells[iCnt + 1, 15] = szVersion;
                    oWS.Cells[iCnt + 1, 16] = szProps;
                    oWS.Cells[iCnt + 1, 17] = oBuilderNetDomainType.ToString();
                    oWS.Cells[iCnt + 1, 18] = szMDProps;
                    oWS.Cells[iCnt + 1, 19] = ExcelCommon.makeExcelTextData(szProfileRef);

                    // Progress uses the "IPNEXTSoho UMS Server" label with the total, the 1-based
                    // index and the entry DN.
                    oFrm.updateProgress("Data Export", "IPNEXTSoho UMS Server", oDevices.Count, j + 1, oDevice.getDn());


                }


                // Skipped if any row throws, because control then moves to the catch block.
                this.m_oFrm.updateCategoryProgress("Export", "Messenger");
                Debug.println("################### exportIPNEXTSohoUMSServer End");
            }
            catch (Exception ex)
            {
                // Logs the full exception and shows it through the form; the partly filled sheet
                // is left in the workbook.
                Debug.println(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        
    }
}
