/*
 * Exports two groups of directory device entries into new Excel worksheets, one row per device.
 * Each public method adds a sheet, writes a bold header row and runs one LDAP search under the
 * devices path. For each entry returned, it copies the single-valued attributes and joins the
 * multi-valued ones with "/". It also turns pool, location and profile ids into names before
 * writing the row. Both methods store the calling form in m_oFrm, read the directory through
 * m_oServerNode, and report progress for each device and then for the category. The TRACE symbol
 * defined here keeps the System.Diagnostics.Trace calls in this file compiled in.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;

using Excel=Microsoft.Office.Interop.Excel;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;

namespace weltedex.ui.util.excel.device
{
    public partial class ExportDevice
    {
        /// <summary>
        /// Builds the "soho mcu server" sheet with 18 columns from devices whose apatModelT values
        /// include 2 but not 1. oFrm is used for progress and again inside the catch block, so a
        /// null form would let the error escape the method.
        /// </summary>
        public void exportIPNEXTSOHOMcuServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("################### exportIPNEXTSOHOMcuServer Start");
                // Stored in the m_oFrm field; this method itself keeps calling the oFrm parameter
                // directly.
                m_oFrm = oFrm;
                Excel.Worksheet _currentSheet;

                // Add with all four arguments missing inserts one blank worksheet, which has an
                // Excel default name until the Name assignment below.
                _currentSheet = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The new sheet is the one Add returned, looked up again by the name it was
                // actually given, so its default name does not matter here.
                _currentSheet = (Excel.Worksheet)oWB.Worksheets[_currentSheet.Name];
                // Row 1 holds the headers and data starts at row 2. The column order here must
                // match the cell indexes used when each device row is written at the end of the
                // loop.
                _currentSheet.Cells[1, 1] = "TagId";
                _currentSheet.Cells[1, 2] = "Name";
                _currentSheet.Cells[1, 3] = "Model";
                _currentSheet.Cells[1, 4] = "Description";
                _currentSheet.Cells[1, 5] = "IPAddress";
                _currentSheet.Cells[1, 6] = "IPv6Address";
                _currentSheet.Cells[1, 7] = "ModelType";
                _currentSheet.Cells[1, 8] = "SignalingPort";
                _currentSheet.Cells[1, 9] = "DevicePool";
                _currentSheet.Cells[1, 10] = "Location";
                _currentSheet.Cells[1, 11] = "DeviceProfile";
                _currentSheet.Cells[1, 12] = "AutoRegistration";
                _currentSheet.Cells[1, 13] = "MacAddress";
                _currentSheet.Cells[1, 14] = "SscpStatus";
                _currentSheet.Cells[1, 15] = "APOSVersion";
                _currentSheet.Cells[1, 16] = "CallManagerProps";
                _currentSheet.Cells[1, 17] = "apatNetDomain";
                _currentSheet.Cells[1, 18] = "ConferenceTagId";
                // A1:R1 spans exactly the 18 header columns, so adding a column means widening
                // this range too.
                _currentSheet.get_Range("A1", "R1").Font.Bold = true;
                // The sheet is renamed after the headers are written. Excel rejects a name already
                // used by another sheet in the workbook, and that error lands in the catch block
                // with the header row already in place.
                _currentSheet.Name = "soho mcu server";

                // Counts the devices written so far. A device's row is rowNum + 1, so device 1
                // lands on row 2 and device 2 on row 3, leaving row 1 for headers.
                int rowNum = 0;

                // Holders for one device's cell values, declared once outside the loop and reset
                // on each pass.
                string strTag = "";
                string strName = "";
                string strModel = "";
                string strDesc = "";
                string strIPAddress = "";
                string strIP6Address = "";
                string strSigPort = "";
                string strDevicePool = "";
                string strLocation = "";
                string strDevProfile = "";
                string strRegType = "";
                string strMac = "";
                string strSSCPStatus = "";
                string strVersion = "";
                // strBuilder collects the apatModelT values and strNetDomainBuilder the
                // apatNetDomain values; each is emptied for every device rather than reallocated.
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                System.Text.StringBuilder strNetDomainBuilder = new System.Text.StringBuilder();
                string strCMUPProps = "";
                string strConfTagId = "";

                // Matches apocDevice entries that have an apatModelT value of 2 and no value of 1.
                // apatModelT can hold several values, which are joined below, so an entry carrying
                // both 2 and 1 is left out.
                string strFilter = "(&(objectClass=apocDevice)(&(apatModelT=2)(!(apatModelT=1))))";
                // One search under the devices path returns every matching entry as a CLdapEntry.
                // The later name lookups are handed the same Ldap object.
                ArrayList alDevice = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.PATH_DEVICES);

                // With no matches the loop is skipped and the sheet keeps only its header row, but
                // the category progress update after the loop still runs.
                for (int i = 0; i < alDevice.Count; i++)
                {
                    // Every value is reset before the next entry is read, so an attribute missing
                    // on this device yields an empty cell instead of the previous device's value.
                    strTag = "";
                    strName = "";
                    strModel = "";
                    strDesc = "";
                    strIPAddress = "";
                    strIP6Address = "";
                    strSigPort = "";
                    strDevicePool = "";
                    strLocation = "";
                    strDevProfile = "";
                    strRegType = "";
                    strMac = "";
                    strSSCPStatus = "";
                    strVersion = "";
                    // Remove(0, Length) clears the builders in place; without it, the joins below
                    // would append onto the last device's text.
                    strBuilder.Remove(0, strBuilder.Length);
                    strNetDomainBuilder.Remove(0, strNetDomainBuilder.Length);
                    strCMUPProps = "";
                    strConfTagId = "";

                    // Incremented before the row is written, so rowNum equals i + 1 at this point.
                    rowNum++;

                    CLdapEntry dev = (CLdapEntry)alDevice[i];

                    // Each attribute is read only when the entry carries it, and single-valued
                    // ones are taken through Value. The key check is what keeps an absent
                    // attribute at its empty default.
                    if (dev.Attributes.ContainsKey("apatTag"))
                    {
                        strTag = ((CAttribute)dev.Attributes["apatTag"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("cn"))
                    {
                        strName = ((CAttribute)dev.Attributes["cn"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatModel"))
                    {
                        strModel = ((CAttribute)dev.Attributes["apatModel"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("description"))
                    {
                        strDesc = ((CAttribute)dev.Attributes["description"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatIpAddress"))
                    {
                        strIPAddress = ((CAttribute)dev.Attributes["apatIpAddress"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatIp6Address"))
                    {
                        strIP6Address = ((CAttribute)dev.Attributes["apatIp6Address"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatModelT"))
                    {
                        // All values are joined with "/" in the order getValues returns them, with
                        // no leading separator. Values 2 and 5 become "2/5", and a single value 2
                        // stays "2".
                        ArrayList vals = ((CAttribute)dev.Attributes["apatModelT"]).getValues();
                        for (int j = 0; j < vals.Count; j++)
                        {
                            string modelType = vals[j].ToString();
                            if(strBuilder.Length == 0)
                            {
                                strBuilder.Append(modelType);
                            }
                            else
                            {
                                strBuilder.Append("/" + modelType);
                            }
                        }
                    }

                    if (dev.Attributes.ContainsKey("apatSigPort"))
                    {
                        strSigPort = ((weltedex.ldap.CAttribute)dev.Attributes["apatSigPort"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        string strValue = ((weltedex.ldap.CAttribute)dev.Attributes["apatDevicePoolId"]).Value;
                        // The device stores a pool id. LoadNameForProperty receives that id along
                        // with apatTag, cn and the device pool path, and the cell gets the
                        // returned name instead of the raw id. Location and profile below follow
                        // the same pattern with their own paths.
                        strDevicePool = weltedex.comm.Common.LoadNameForProperty(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, "apatTag", strValue, "cn", weltedex.comm.Common.PATH_DEVICE_POOL);
                    }

                    if (dev.Attributes.ContainsKey("apatLocationId"))
                    {
                        string strValue = ((weltedex.ldap.CAttribute)dev.Attributes["apatLocationId"]).Value;
                        strLocation = weltedex.comm.Common.LoadNameForProperty(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, "apatTag", strValue, "cn", weltedex.comm.Common.PATH_LOCATIONS);
                    }

                    if (dev.Attributes.ContainsKey("apatDevProfileId"))
                    {
                        string strValue = ((weltedex.ldap.CAttribute)dev.Attributes["apatDevProfileId"]).Value;
                        strDevProfile = weltedex.comm.Common.LoadNameForProperty(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, "apatTag", strValue, "cn", weltedex.comm.Common.PATH_DEVPROFILE);
                    }

                    if (dev.Attributes.ContainsKey("apatRegT"))
                    {
                        strRegType = ((weltedex.ldap.CAttribute)dev.Attributes["apatRegT"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatMac"))
                    {
                        strMac = ((weltedex.ldap.CAttribute)dev.Attributes["apatMac"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatSscpStatus"))
                    {
                        strSSCPStatus = ((weltedex.ldap.CAttribute)dev.Attributes["apatSscpStatus"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatVersion"))
                    {
                        strVersion = ((weltedex.ldap.CAttribute)dev.Attributes["apatVersion"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatProps"))
                    {
                        strCMUPProps = ((weltedex.ldap.CAttribute)dev.Attributes["apatProps"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatNetDomain"))
                    {
                        // Same "/" joining as for apatModelT; two domains d1 and d2 become
                        // "d1/d2".
                        ArrayList vals = ((CAttribute)dev.Attributes["apatNetDomain"]).getValues();
                        for (int j = 0; j < vals.Count; j++)
                        {
                            string strNetDomain = vals[j].ToString();
                            if (strNetDomainBuilder.Length == 0)
                            {
                                strNetDomainBuilder.Append(strNetDomain);
                            }
                            else
                            {
                                strNetDomainBuilder.Append("/" + strNetDomain);
                            }
                        }                        
                    }

                    if (dev.Attributes.ContainsKey("confatProfileRef"))
                    {
                        string strValue = ((weltedex.ldap.CAttribute)dev.Attributes["confatProfileRef"]).Value;
                        // Only what GetRdnValue returns for the stored reference is kept, and it
                        // fills the ConferenceTagId column.
                        strConfTagId = weltedex.comm.Common.GetRdnValue(strValue);
                    }

                    // The tag cells in the first and last columns pass through
                    // ExcelCommon.makeExcelTextData, while every other value is written as the raw
                    // string.
                    _currentSheet.Cells[rowNum + 1, 1] = ExcelCommon.makeExcelTextData(strTag);
                    _currentSheet.Cells[rowNum + 1, 2] = strName;
                    _currentSheet.Cells[rowNum + 1, 3] = strModel;
                    _currentSheet.Cells[rowNum + 1, 4] = strDesc;
                    _currentSheet.Cells[rowNum + 1, 5] = strIPAddress;
                    _currentSheet.Cells[rowNum + 1, 6] = strIP6Address;
                    // The builder yields an empty string when the device has no apatModelT values.
                    _currentSheet.Cells[rowNum + 1, 7] = strBuilder.ToString();
                    _currentSheet.Cells[rowNum + 1, 8] = strSigPort;
                    _currentSheet.Cells[rowNum + 1, 9] = strDevicePool;
                    _currentSheet.Cells[rowNum + 1, 10] = strLocation;
                    _currentSheet.Cells[rowNum + 1, 11] = strDevProfile;
                    _currentSheet.Cells[rowNum + 1, 12] = strRegType;
                    _currentSheet.Cells[rowNum + 1, 13] = strMac;
                    _currentSheet.Cells[rowNum + 1, 14] = strSSCPStatus;
                    _currentSheet.Cells[rowNum + 1, 15] = strVersion;
                    _currentSheet.Cells[rowNum + 1, 16] = strCMUPProps;
                    _currentSheet.Cells[rowNum + 1, 17] = strNetDomainBuilder.ToString();
                    _currentSheet.Cells[rowNum + 1, 18] = ExcelCommon.makeExcelTextData(strConfTagId);

                    // Reports position i + 1 of alDevice.Count together with the entry's DN. This
                    // runs after the row has been written.
                    oFrm.updateProgress("Data Export", "IPNEXTSoho Mcu Server", alDevice.Count, i + 1, dev.getDn());
                }
                // Called once after all rows, and skipped when an exception ends the loop early.
                oFrm.updateCategoryProgress("Export", "Messenger");

                weltedex.debug.DebugView.Debug.println("################### exportIPNEXTSohoMcuServer End");
            }
            catch (Exception e)
            {
                // Any failure from Excel, the search or a lookup ends the whole export. The full
                // exception text is logged and shown through the form, and rows already written
                // stay on the sheet.
                weltedex.debug.DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }

        }

        /// <summary>
        /// Same flow as the mcu export, but for devices with apatModelT 11 and not 1, written to a
        /// "soho presence server" sheet with 19 columns. The first 17 columns match the mcu sheet,
        /// and two presence columns take the place of ConferenceTagId.
        /// </summary>
        public void exportIPNEXTSOHOPresenceServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("################### exportIPNEXTSOHOMcuServer Start");
                m_oFrm = oFrm;
                Excel.Worksheet _currentSheet;

                // Add with all four arguments missing inserts one blank worksheet, which keeps a
                // default name until it is renamed after the headers.
                _currentSheet = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // As in the mcu export, the new sheet is the one Add returned, looked up again by
                // the name it was actually given.
                _currentSheet = (Excel.Worksheet)oWB.Worksheets[_currentSheet.Name];
                _currentSheet.Cells[1, 1] = "TagId";
                _currentSheet.Cells[1, 2] = "Name";
                _currentSheet.Cells[1, 3] = "Model";
                _currentSheet.Cells[1, 4] = "Description";
                _currentSheet.Cells[1, 5] = "IPAddress";
                _currentSheet.Cells[1, 6] = "IPv6Address";
                _currentSheet.Cells[1, 7] = "ModelType";
                _currentSheet.Cells[1, 8] = "SignalingPort";
                _currentSheet.Cells[1, 9] = "DevicePool";
                _currentSheet.Cells[1, 10] = "Location";
                _currentSheet.Cells[1, 11] = "DeviceProfile";
                _currentSheet.Cells[1, 12] = "AutoRegistration";
                _currentSheet.Cells[1, 13] = "MacAddress";
                _currentSheet.Cells[1, 14] = "SscpStatus";
                _currentSheet.Cells[1, 15] = "APOSVersion";
                _currentSheet.Cells[1, 16] = "CallManagerProps";
                _currentSheet.Cells[1, 17] = "apatNetDomain";
                // Columns 18 and 19 are filled from msatProps and psatProfileRef, and their order
                // here must match the writes at the end of the loop.
                _currentSheet.Cells[1, 18] = "PresenceProps";
                _currentSheet.Cells[1, 19] = "PresenceTagId";
                // A1:S1 covers the 19 header columns, one more than the mcu sheet.
                _currentSheet.get_Range("A1", "S1").Font.Bold = true;
                _currentSheet.Name = "soho presence server";

                // As before, device i is written to row i + 2, below the header row.
                int rowNum = 0;

                string strTag = "";
                string strName = "";
                string strModel = "";
                string strDesc = "";
                string strIPAddress = "";
                string strIP6Address = "";
                string strSigPort = "";
                string strDevicePool = "";
                string strLocation = "";
                string strDevProfile = "";
                string strRegType = "";
                string strMac = "";
                string strSSCPStatus = "";
                string strVersion = "";
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                System.Text.StringBuilder strNetDomainBuilder = new System.Text.StringBuilder();
                string strCMUPProps = "";
                string strPresenceProps = "";
                string strPresenceTagId = "";

                // Same shape as the mcu filter but requires an apatModelT value of 11; entries
                // that also carry 1 are still excluded.
                string strFilter = "(&(objectClass=apocDevice)(&(apatModelT=11)(!(apatModelT=1))))";
                ArrayList alDevice = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.PATH_DEVICES);

                for (int i = 0; i < alDevice.Count; i++)
                {
                    // The reset also covers the two presence fields, so a device without msatProps
                    // or psatProfileRef gets empty cells.
                    strTag = "";
                    strName = "";
                    strModel = "";
                    strDesc = "";
                    strIPAddress = "";
                    strIP6Address = "";
                    strSigPort = "";
                    strDevicePool = "";
                    strLocation = "";
                    strDevProfile = "";
                    strRegType = "";
                    strMac = "";
                    strSSCPStatus = "";
                    strVersion = "";
                    strBuilder.Remove(0, strBuilder.Length);
                    strNetDomainBuilder.Remove(0, strNetDomainBuilder.Length);
                    strCMUPProps = "";
                    strPresenceProps = "";
                    strPresenceTagId = "";

                    rowNum++;

                    CLdapEntry dev = (CLdapEntry)alDevice[i];

                    if (dev.Attributes.ContainsKey("apatTag"))
                    {
                        strTag = ((CAttribute)dev.Attributes["apatTag"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("cn"))
                    {
                        strName = ((CAttribute)dev.Attributes["cn"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatModel"))
                    {
                        strModel = ((CAttribute)dev.Attributes["apatModel"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("description"))
                    {
                        strDesc = ((CAttribute)dev.Attributes["description"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatIpAddress"))
                    {
                        strIPAddress = ((CAttribute)dev.Attributes["apatIpAddress"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatIp6Address"))
                    {
                        strIP6Address = ((CAttribute)dev.Attributes["apatIp6Address"]).Value;
                    }

                    // Joined with "/" as in the mcu export; values 11 and 3 give "11/3".
                    if (dev.Attributes.ContainsKey("apatModelT"))
                    {
                        ArrayList vals = ((CAttribute)dev.Attributes["apatModelT"]).getValues();
                        for (int j = 0; j < vals.Count; j++)
                        {
                            string modelType = vals[j].ToString();
                            if (strBuilder.Length == 0)
                            {
                                strBuilder.Append(modelType);
                            }
                            else
                            {
                                strBuilder.Append("/" + modelType);
                            }
                        }
                    }

                    if (dev.Attributes.ContainsKey("apatSigPort"))
                    {
                        strSigPort = ((weltedex.ldap.CAttribute)dev.Attributes["apatSigPort"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        string strValue = ((weltedex.ldap.CAttribute)dev.Attributes["apatDevicePoolId"]).Value;
                        // Same id-to-name lookup as in the mcu export, here against the device
                        // pool path.
                        strDevicePool = weltedex.comm.Common.LoadNameForProperty(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, "apatTag", strValue, "cn", weltedex.comm.Common.PATH_DEVICE_POOL);
                    }

                    if (dev.Attributes.ContainsKey("apatLocationId"))
                    {
                        string strValue = ((weltedex.ldap.CAttribute)dev.Attributes["apatLocationId"]).Value;
                        strLocation = weltedex.comm.Common.LoadNameForProperty(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, "apatTag", strValue, "cn", weltedex.comm.Common.PATH_LOCATIONS);
                    }

                    if (dev.Attributes.ContainsKey("apatDevProfileId"))
                    {
                        string strValue = ((weltedex.ldap.CAttribute)dev.Attributes["apatDevProfileId"]).Value;
                        strDevProfile = weltedex.comm.Common.LoadNameForProperty(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, "apatTag", strValue, "cn", weltedex.comm.Common.PATH_DEVPROFILE);
                    }

                    if (dev.Attributes.ContainsKey("apatRegT"))
                    {
                        strRegType = ((weltedex.ldap.CAttribute)dev.Attributes["apatRegT"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatMac"))
                    {
                        strMac = ((weltedex.ldap.CAttribute)dev.Attributes["apatMac"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatSscpStatus"))
                    {
                        strSSCPStatus = ((weltedex.ldap.CAttribute)dev.Attributes["apatSscpStatus"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatVersion"))
                    {
                        strVersion = ((weltedex.ldap.CAttribute)dev.Attributes["apatVersion"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatProps"))
                    {
                        strCMUPProps = ((weltedex.ldap.CAttribute)dev.Attributes["apatProps"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("apatNetDomain"))
                    {
                        ArrayList vals = ((CAttribute)dev.Attributes["apatNetDomain"]).getValues();
                        for (int j = 0; j < vals.Count; j++)
                        {
                            string strNetDomain = vals[j].ToString();
                            if (strNetDomainBuilder.Length == 0)
                            {
                                strNetDomainBuilder.Append(strNetDomain);
                            }
                            else
                            {
                                strNetDomainBuilder.Append("/" + strNetDomain);
                            }
                        }
                    }

                    // msatProps is copied as-is into the PresenceProps column, while apatProps
                    // above still fills CallManagerProps.
                    if (dev.Attributes.ContainsKey("msatProps"))
                    {
                        strPresenceProps = ((weltedex.ldap.CAttribute)dev.Attributes["msatProps"]).Value;
                    }

                    if (dev.Attributes.ContainsKey("psatProfileRef"))
                    {
                        string strValue = ((weltedex.ldap.CAttribute)dev.Attributes["psatProfileRef"]).Value;
                        // As with the conference reference in the mcu export, only GetRdnValue's
                        // result for the reference reaches the sheet.
                        strPresenceTagId = weltedex.comm.Common.GetRdnValue(strValue);
                    }


                    // Cells are written one at a time through Excel's COM interface, in header
                    // order. Columns 1 and 19 go through makeExcelTextData.
                    _currentSheet.Cells[rowNum + 1, 1] = ExcelCommon.makeExcelTextData(strTag);
                    _currentSheet.Cells[rowNum + 1, 2] = strName;
                    _currentSheet.Cells[rowNum + 1, 3] = strModel;
                    _currentSheet.Cells[rowNum + 1, 4] = strDesc;
                    _currentSheet.Cells[rowNum + 1, 5] = strIPAddress;
                    _currentSheet.Cells[rowNum + 1, 6] = strIP6Address;
                    _currentSheet.Cells[rowNum + 1, 7] = strBuilder.ToString();
                    _currentSheet.Cells[rowNum + 1, 8] = strSigPort;
                    _currentSheet.Cells[rowNum + 1, 9] = strDevicePool;
                    _currentSheet.Cells[rowNum + 1, 10] = strLocation;
                    _currentSheet.Cells[rowNum + 1, 11] = strDevProfile;
                    _currentSheet.Cells[rowNum + 1, 12] = strRegType;
                    _currentSheet.Cells[rowNum + 1, 13] = strMac;
                    _currentSheet.Cells[rowNum + 1, 14] = strSSCPStatus;
                    _currentSheet.Cells[rowNum + 1, 15] = strVersion;
                    _currentSheet.Cells[rowNum + 1, 16] = strCMUPProps;
                    _currentSheet.Cells[rowNum + 1, 17] = strNetDomainBuilder.ToString();
                    _currentSheet.Cells[rowNum + 1, 18] = strPresenceProps;
                    _currentSheet.Cells[rowNum + 1, 19] = ExcelCommon.makeExcelTextData(strPresenceTagId);

                    // Uses the presence label, with the same total-and-position scheme and entry
                    // DN as the mcu export.
                    oFrm.updateProgress("Data Export", "IPNEXTSoho Presence Server", alDevice.Count, i + 1, dev.getDn());
                }
                // Reports the same category as the mcu export once the loop finishes without an
                // exception.
                oFrm.updateCategoryProgress("Export", "Messenger");

                weltedex.debug.DebugView.Debug.println("################### exportIPNEXTSohoPresenceServer End");
            }
            catch (Exception e)
            {
                // Same handling as the mcu export: the error is logged and shown through the form,
                // and the method returns with a partly filled sheet.
                weltedex.debug.DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }
    }
}
