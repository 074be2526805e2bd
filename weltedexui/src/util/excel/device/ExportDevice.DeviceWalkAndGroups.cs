/*
 * Exports the device tree of an LDAP directory into Excel worksheets, one row per device or per
 * device group. recursiveDevice walks the organizational units below Common.PATH_DEVICES depth
 * first. For each device entry of model type 3, 4 or 7 it writes a row, reading its referenced
 * terminals, phone numbers, partitions and bell settings through further directory lookups.
 * exportDeviceGroup adds a "terminal group" sheet and writes each qualifying unit with its
 * backslash path, using recursiveDeviceGroup for the nested units. Both recursive methods carry a
 * running row count: each call takes the rows written so far and returns the new total, and a row
 * goes to line count + 1, below the header.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using weltedex.ldap;
using weltedex.comm;

namespace weltedex.ui.util.excel.device
{
    public partial class ExportDevice
    {
		/// <summary>
		/// Exports one directory level: sRdn is the chain of ou values below PATH_DEVICES, nCount
		/// the rows written so far, and the return value the updated count. The string parameters
		/// are reassigned from each device's attributes, and their current values are passed on to
		/// the recursive calls. sDevPath accumulates the backslash folder path written to column
		/// 14.
		/// </summary>
		private int recursiveDevice(string sRdn, int nCount, string sDevPath, 
									string sDevName, string sDevDesc, string sModelName, 
									string sSigProtocol, string sAutoReg, string sMacAdd,
									string sIpVersion, string sIpAdd, string sSigPort,
									string sModelType, string sDeviceProfile, string sPartitionAccessList,
									string sDefault, ArrayList m_oTerminalPaths, bool bIsUnknown,
								    Excel.Worksheet DeviceSheet, Hashtable htPartition, string sOuName,
                                    string sAARPALGroup, string sVersion)
		{
			try
			{
				// sRdn is built innermost first by the recursive calls, so an sRdn of "B,ou=A"
				// gives "ou=B,ou=A," followed by PATH_DEVICES.
				string sdn = "ou=" + sRdn + "," + Common.PATH_DEVICES;
                ArrayList arRet = null;

                // The search limit is switched off only around this search, so a large unit is
                // read in full while later searches keep the limit.
                try
                {
                    ((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);
                    arRet = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=*)", sdn);
                    ((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);
                }
                catch(Exception ex)
                {
                    // An unreadable level contributes no rows, and the caller goes on with its
                    // next entry.
                    return nCount;
                }

                // All bell entries are read again at every level to map apatBellId to cn; the
                // cmatBellSet values further down are resolved through this table into columns 24
                // to 27.
                ArrayList entries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocBell)",
                    Common.GetSearchBaseDnText(Common.PATH_BELL));

                Hashtable htBell = new Hashtable();
                string telBell = "";
                string telName = "";
                for(int i = 0; i < entries.Count; i++)
                {
					CLdapEntry entry = (CLdapEntry) entries[i];

                    telBell = ((CAttribute) entry.Attributes["apatBellId"]).Value;
                    telName = ((CAttribute) entry.Attributes["cn"]).Value;

                    // A duplicate apatBellId makes Hashtable.Add throw, and the outer catch then
                    // returns nCount without exporting this level.
                    htBell.Add(telBell, telName);
                }

                for(int i = 0; i < arRet.Count; i++)
                {
                    // Number, zone and auth texts start empty for each entry, so one device's
                    // values never spill into the next row.
                    string strVersion = "";
                    StringBuilder sb = new StringBuilder();
                    StringBuilder sbZone = new StringBuilder();
                    StringBuilder sbAuth = new StringBuilder();

					CLdapEntry entry = (CLdapEntry) arRet[i];
                    string strRdn = Common.GetParsedRdnValue(((CLdapEntry) arRet[i]).getRdn());

                    // Entries of type 5 that carry apatModelT are devices. Only model types 3, 4
                    // and 7 produce a row, but every such entry is still searched for children
                    // further down.
                    if(entry.getEntryType() == 5 && entry.Attributes.ContainsKey("apatModelT"))
                    {
                        if(((CAttribute) entry.Attributes["apatModelT"]).Value.Equals("3") || ((CAttribute) entry.Attributes["apatModelT"]).Value.Equals("4") || ((CAttribute) entry.Attributes["apatModelT"]).Value.Equals("7"))
                        {
                            // The count goes up before any cell is written, so the first device
                            // takes count 1 and sheet row 2, below the header.
                            nCount++;
                            if(entry.Attributes.ContainsKey("apatTag"))
                            {
                                strVersion = ((CAttribute) entry.Attributes["apatTag"]).Value;

                                DeviceSheet.Cells[nCount + 1, 1] = strVersion;
                            }
                            if(entry.Attributes.ContainsKey("cn"))
                            {
							    sDevName = ((CAttribute) entry.Attributes["cn"]).Value;
							
							    DeviceSheet.Cells[nCount + 1, 3] = sDevName;
                            }
                            if(entry.Attributes.ContainsKey("description"))
                            {
							    sDevDesc = ((CAttribute) entry.Attributes["description"]).Value;
							
							    DeviceSheet.Cells[nCount + 1, 4] = sDevDesc;
                            }
                            if(entry.Attributes.ContainsKey("apatModel"))
                            {
							    // apatModel holds a DN. Its first comma-separated part is reduced
							    // with GetParsedRdnValue to the model name for column 5.
							    string sDevModel = (string) (((CAttribute) entry.Attributes["apatModel"]).getValues()[0]);
							    string[] arDevModel = sDevModel.Split(',');
							
							    sModelName = Common.GetParsedRdnValue(arDevModel[0]);
							
							    DeviceSheet.Cells[nCount + 1, 5] = sModelName;
                            }

                            if(entry.Attributes.ContainsKey("apatModelT"))
                            {
					            sModelType = (string) (((CAttribute) entry.Attributes["apatModelT"]).getValues()[0]);
                                // Column 13 gets "IPPhone" for types 3 and 7 and "Gateway" for 4.
                                // These are the only types that reach this point.
                                if(sModelType.Equals(Convert.ToString(3)) ||
                                    sModelType.Equals(Convert.ToString(7)))
                                {
                                    DeviceSheet.Cells[nCount + 1, 13] = "IPPhone";
                                }
                                else if(sModelType.Equals(Convert.ToString(4)))
                                {
                                    DeviceSheet.Cells[nCount + 1, 13] = "Gateway";
                                }
					
                            }
                
                            if(entry.Attributes.ContainsKey("apatSigPort"))
                            {
                                sSigPort = (string) (((CAttribute) entry.Attributes["apatSigPort"]).getValues()[0]);
							
							    DeviceSheet.Cells[nCount + 1, 11] = sSigPort;
                            }
                            if(entry.Attributes.ContainsKey("cmatTerminalRef"))
                            {
                                // The terminal list is replaced for every device, so the list
                                // handed to the recursive calls is the one from the most recent
                                // device.
                                m_oTerminalPaths = ((CAttribute) entry.Attributes["cmatTerminalRef"]).getValues();
                            }
                            else
                            {
                                m_oTerminalPaths = new ArrayList();
                            }
                            if(entry.Attributes.ContainsKey("apatDevicePoolId"))
                            {
                                // A non-numeric id makes int.Parse throw, which ends this whole
                                // level in the outer catch. A number parsed and printed again
                                // loses leading zeros: "007" is looked up as "7".
                                int idx = int.Parse(((CAttribute) entry.Attributes["apatDevicePoolId"]).Value);
						    
							    string sPool = LoadDevicePool(idx.ToString());
							    DeviceSheet.Cells[nCount + 1, 15] = sPool;
                            }

                            if(entry.Attributes.ContainsKey("apatLocationId"))
                            {
						    
                                int idx = int.Parse(((CAttribute) entry.Attributes["apatLocationId"]).Value);
							    string sGeoLocation = LoadLocation(idx.ToString());
						    
							    DeviceSheet.Cells[nCount + 1, 16] = sGeoLocation;
                            }
                            if(entry.Attributes.ContainsKey("apatDevProfileId"))
                            {
                                int idx = int.Parse(((CAttribute) entry.Attributes["apatDevProfileId"]).Value);
							    // The device profile name in column 21 and the call class name in
							    // column 22 are resolved by id through helper methods of this
							    // class.
							    sDeviceProfile = this.getDeviceProfileName(idx.ToString());
							    DeviceSheet.Cells[nCount + 1, 21] = sDeviceProfile;
                            }
                            if(entry.Attributes.ContainsKey("cmatCallClassId"))
                            {
						    
                                int idx = int.Parse(((CAttribute) entry.Attributes["cmatCallClassId"]).Value);
							    sPartitionAccessList = this.getCallClassName(idx.ToString());
							    DeviceSheet.Cells[nCount + 1, 22] = sPartitionAccessList;
                            }

                            if(entry.Attributes.ContainsKey("apatVersion"))
                            {
                                sVersion = ((CAttribute) entry.Attributes["apatVersion"]).Value;
							
							    DeviceSheet.Cells[nCount + 1, 32] = sVersion;
                            }

                            // additional parameters (start)
                            StringBuilder sbDN = new StringBuilder();
                            StringBuilder sbDP = new StringBuilder();
                            StringBuilder sbTrunk = new StringBuilder();

                            // Each device may reference several terminals. Columns 12, 23 and 29
                            // join the per-terminal values with ",", and several numbers within
                            // one terminal are joined with "/", as in "100/101,200".
                            // m_oTerminalPaths is empty when this entry lacks
                            // cmatTerminalRef.
                            for(int j = 0; j < m_oTerminalPaths.Count; j++)
                            {
                                string sT = "";
                                string sPass = "";
                                string sUse = "";
                                string sBell = "";
                                string[] arBells = null;
                                string[] arTemp = null;
                                string sTerminalPath = (string) m_oTerminalPaths[j];
                                // All attributes of the referenced terminal entry, keyed by
                                // attribute name.
                                Hashtable htBell1 = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText(sTerminalPath));

                                // Terminal tags are joined with "/" across all terminals into
                                // column 2, for example "T1/T2".
                                if(htBell1.ContainsKey("cmatTag"))
                                {
                                    string sCmatTag = ((CAttribute) htBell1["cmatTag"]).Value;
                                    if(sbDN.Length != 0)
                                        sbDN.Append("/" + sCmatTag);
                                    else
                                        sbDN.Append(sCmatTag);
                                }

                                // Only the first terminal supplies the protocol, registration,
                                // MAC, IP, domain, proxy, CM and AARPA columns, even when the
                                // device has several terminals.
                                if(j == 0)
                                {
                                    if(htBell1.ContainsKey("cmatSigProtocolT"))
                                    {
                                        sSigProtocol = ((CAttribute) htBell1["cmatSigProtocolT"]).Value;
                                        DeviceSheet.Cells[nCount + 1, 6] = sSigProtocol;
                                    }
                            
                                    if(htBell1.ContainsKey("cmatNetProtocolT"))
                                    {
                                        sIpVersion = ((CAttribute) htBell1["cmatNetProtocolT"]).Value;
                                        DeviceSheet.Cells[nCount + 1, 9] = sIpVersion;
                                    }
                            
                                    if(htBell1.ContainsKey("cmatRegT"))
                                    {
                                        sAutoReg = ((CAttribute) htBell1["cmatRegT"]).Value;
                                        // A registration type of "2" is exported as TRUE, and any
                                        // other value as FALSE.
                                        if(sAutoReg.Equals("2"))
                                            sAutoReg = "TRUE";
                                        else
                                            sAutoReg = "FALSE";

                                        DeviceSheet.Cells[nCount + 1, 7] = sAutoReg;
                                    }
                            
                                    if(htBell1.ContainsKey("cmatMac"))
                                    {
                                        sMacAdd = ((CAttribute) htBell1["cmatMac"]).Value;
                                        DeviceSheet.Cells[nCount + 1, 8] = sMacAdd;
                                    }
                            
                                    if(htBell1.ContainsKey("cmatUserInputIp"))
                                    {
                                        sIpAdd = ((CAttribute) htBell1["cmatUserInputIp"]).Value;
                                        DeviceSheet.Cells[nCount + 1, 10] = sIpAdd;
                                    }

                                    if(htBell1.ContainsKey("cmatNetDomainName"))
                                    {
                                        string use = ((CAttribute) htBell1["cmatNetDomainName"]).Value;

                                        DeviceSheet.Cells[nCount + 1, 17] = use;
                                    }

                                    if(htBell1.ContainsKey("cmatIsUseRtpProxy"))
                                    {
                                        string use = ((CAttribute) htBell1["cmatIsUseRtpProxy"]).Value;

                                        DeviceSheet.Cells[nCount + 1, 18] = use;
                                    }

                                    if(htBell1.ContainsKey("cmatRegCM"))
                                    {
                                        string use = ((CAttribute) htBell1["cmatRegCM"]).Value;

                                        DeviceSheet.Cells[nCount + 1, 28] = use;
                                    }

                                    if(htBell1.ContainsKey("cmatAARPAId"))
                                    {
                                        int idx = int.Parse(((CAttribute) htBell1["cmatAARPAId"]).Value);
                                        // The AARPA id is resolved with the same call-class lookup
                                        // as column 22.
                                        sAARPALGroup = this.getCallClassName(idx.ToString());
                                        DeviceSheet.Cells[nCount + 1, 31] = sAARPALGroup;
                                    }
                                }

                                // With bIsUnknown set, numbers, zones, trunk text, credentials,
                                // auth flags and bells are skipped, so columns 12, 19, 20, 23 and
                                // 29 stay empty and columns 24 to 27 and 30 are not written.
                                if(!bIsUnknown)
                                {
                                    ArrayList sPhoneKeys = null;
                                    string sCMATDN = "";
                                    string sCMATDP = "";
                                    string sCMATDNDP = "";
                                    string sPhoneProp = "";
                                    Hashtable phoneTable = null;

                                    if(htBell1.ContainsKey("cmatAddressId"))
                                    {
                                        // Each address id names a phone-number entry
                                        // "cmatTag=<id>," under PATH_PHONE_NUM, which supplies
                                        // both the partition and the number text.
                                        sPhoneKeys = ((CAttribute)htBell1["cmatAddressId"]).getValues();
                                        for(int k = 0; k < sPhoneKeys.Count; k++)
                                        {
                                            sPhoneProp = Common.PATH_PHONE_NUM;
                                            sCMATDN = "cmatTag=" + sPhoneKeys[k] + "," + sPhoneProp;
                                            phoneTable = ((DServer) m_oServerNode.DS).Ldap.getProperty(sCMATDN);

                                            if(phoneTable.ContainsKey("cmatPartitionId"))
                                            {
                                                sCMATDP = ((CAttribute) phoneTable["cmatPartitionId"]).Value;

                                                // A partition id missing from htPartition adds no
                                                // name, but the "/" below is still appended, leaving
                                                // an empty slot such as "/ZoneB".
                                                if(htPartition.ContainsKey(sCMATDP))
                                                {
                                                    sCMATDNDP = htPartition[sCMATDP].ToString();

                                                    sbZone.Append(sCMATDNDP);
                                                }

                                                // Separators go between the numbers of one terminal
                                                // only: keys for "100" and "101" give "100/101", and
                                                // a single key adds no "/".
                                                if(k != (sPhoneKeys.Count - 1))
                                                {
                                                    sbZone.Append("/");
                                                }
                                            }

                                            if(phoneTable.ContainsKey("cmatAddressString"))
                                            {
                                                string addr = ((CAttribute) phoneTable["cmatAddressString"]).Value;
                                                sb.Append(addr);
                                                if(sPhoneKeys.Count != 1 && k != (sPhoneKeys.Count - 1))
                                                {
                                                    sb.Append("/");
                                                }
                                            }
                                        }
                                    }
                                    // The terminal's default address text is collected for column
                                    // 23.
                                    if(htBell1.ContainsKey("cmatDefAddressString"))
                                        sbTrunk.Append(((CAttribute) htBell1["cmatDefAddressString"]).Value);

                                    // The "," between terminals is appended even when a terminal
                                    // added nothing, so positions stay aligned with the terminal
                                    // order. Two terminals where only the second has number 200
                                    // give ",200".
                                    if(j != (m_oTerminalPaths.Count - 1))
                                    {
                                        sb.Append(",");
                                        sbZone.Append(",");
                                        sbTrunk.Append(",");
                                    }

                                    // Only the first default address id is used. Its partition
                                    // name goes to column 30, and a later terminal with a
                                    // resolvable one overwrites it.
                                    if(htBell1.ContainsKey("cmatDefAddressId"))
                                    {
                                        sPhoneKeys = ((CAttribute) htBell1["cmatDefAddressId"]).getValues();
                                        sPhoneProp = Common.PATH_PHONE_NUM;
                                        sCMATDN = "cmatTag=" + sPhoneKeys[0] + "," + sPhoneProp;
                                        phoneTable = ((DServer) m_oServerNode.DS).Ldap.getProperty(sCMATDN);
                                        
                                        if(phoneTable.ContainsKey("cmatPartitionId"))
                                        {
                                            sCMATDP = ((CAttribute) phoneTable["cmatPartitionId"]).Value;

                                            if(htPartition.ContainsKey(sCMATDP))
                                            {
                                                sCMATDNDP = htPartition[sCMATDP].ToString();
                                                DeviceSheet.Cells[nCount + 1, 30] = sCMATDNDP;
                                            }
                                        }
                                    }

                                    // Only the first uid and password values are read.
                                    if(htBell1.ContainsKey("uid"))
                                    {
                                        sT = (string) (((CAttribute) htBell1["uid"]).getValues()[0]);
                                    }

                                    if(htBell1.ContainsKey("userPassword"))
                                    {
                                        sPass = (string) (((CAttribute) htBell1["userPassword"]).getValues()[0]);
                                    }

                                    // A missing or empty uid or password is written as -1, so
                                    // every terminal contributes one "user/password" pair. Two
                                    // terminals give, for example, "-1/-1,u1/p1".
                                    if(j == m_oTerminalPaths.Count - 1)
                                    {
                                        if(sT == "" || sT == "-1")
                                            sT = "-1";

                                        if(sPass == "" || sPass == "-1")
                                            sPass = "-1";

                                        sbDP.Append(sT + "/" + sPass);
                                    }
                                    else
                                    {
                                        if(sT == "" || sT == "-1")
                                            sT = "-1";

                                        if(sPass == "" || sPass == "-1")
                                            sPass = "-1";

                                        sbDP.Append(sT + "/" + sPass + ",");
                                    }

                                    // A terminal without this attribute adds nothing, not even a
                                    // separator, so column 19 can hold fewer values than there are
                                    // terminals.
                                    if(htBell1.ContainsKey("cmatIsUseAuthByTerm"))
                                    {
                                        sUse = ((CAttribute) htBell1["cmatIsUseAuthByTerm"]).Value;

                                        if(j == m_oTerminalPaths.Count - 1)
                                        {
                                            sbAuth.Append(sUse);
                                        }
                                        else
                                        {
                                            sbAuth.Append(sUse + ",");
                                        }
                                    }

                                    // cmatBellSet has the form "internal=1&external=2". Each key
                                    // picks a column from 24 to 27, and its id is replaced by the
                                    // bell name from htBell, so "internal=1" writes the cn of bell
                                    // 1 to column 24.
                                    if(htBell1.ContainsKey("cmatBellSet"))
                                    {
                                        sBell = ((CAttribute) htBell1["cmatBellSet"]).Value;
                                        arBells = sBell.Split('&');

                                        for(int k = 0; k < arBells.Length; k++)
                                        {
                                            string arSplit = arBells[k];
                                            arTemp = arSplit.Split('=');

                                            // Keys other than the four below are ignored. An id
                                            // that is not in htBell gives a null cell value.
                                            switch(arTemp[0])
                                            {
                                                case "internal":
                                                {
                                                    DeviceSheet.Cells[nCount + 1, 24] = (string) htBell[arTemp[1]];
                                                    break;
                                                }
                                                case "external":
                                                {
                                                    DeviceSheet.Cells[nCount + 1, 25] = (string) htBell[arTemp[1]];
                                                    break;
                                                }
                                                case "internal.forwarded":
                                                {
                                                    DeviceSheet.Cells[nCount + 1, 26] = (string) htBell[arTemp[1]];
                                                    break;
                                                }
                                                case "external.forwarded":
                                                {
                                                    DeviceSheet.Cells[nCount + 1, 27] = (string) htBell[arTemp[1]];
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Columns built from terminal tags and number texts go through
                            // ExcelCommon.makeExcelTextData. Path, auth and credential columns are
                            // written as they are.
                            DeviceSheet.Cells[nCount + 1, 2] = ExcelCommon.makeExcelTextData(sbDN.ToString());
                            DeviceSheet.Cells[nCount + 1, 12] = ExcelCommon.makeExcelTextData(sb.ToString());
                            DeviceSheet.Cells[nCount + 1, 14] = sDevPath;
                            DeviceSheet.Cells[nCount + 1, 19] = sbAuth.ToString();
                            DeviceSheet.Cells[nCount + 1, 20] = sbDP.ToString();
                            DeviceSheet.Cells[nCount + 1, 23] = ExcelCommon.makeExcelTextData(sbTrunk.ToString());
                            DeviceSheet.Cells[nCount + 1, 29] = ExcelCommon.makeExcelTextData(sbZone.ToString());

                            Trace.WriteLine("###### Device cn=" + sDevName);
                        }

                        // The search continues below the device entry itself, and rows found there
                        // follow directly after it. The path grows by the sOuName parameter, not
                        // by a name taken from this entry.
                        nCount = recursiveDevice(strRdn + ",ou=" + sRdn, nCount, sDevPath + "\\" + sOuName, sDevName, sDevDesc,
							sModelName, sSigProtocol, sAutoReg, sMacAdd, sIpVersion, sIpAdd, sSigPort, sModelType,
							sDeviceProfile, sPartitionAccessList, sDefault, m_oTerminalPaths, bIsUnknown,
							DeviceSheet, htPartition, sOuName, sAARPALGroup, sVersion);
                    }
                    else
                    {
                        // Any other entry is treated as a folder. Its display name comes from st,
                        // or else from its RDN value, and is appended to the path for the rows
                        // beneath it.
                        string ouName = "";
					
					    if (entry.Attributes.ContainsKey("st"))
                        {
						    ouName = ((CAttribute) entry.Attributes["st"]).Value;
                        }
						else
                        {
						    ouName = Common.GetParsedRdnValue(((CLdapEntry) arRet[i]).getRdn());
                        }
					
						nCount = recursiveDevice(strRdn + ",ou=" + sRdn, nCount, sDevPath + "\\" + ouName, sDevName, sDevDesc,
						sModelName, sSigProtocol, sAutoReg, sMacAdd, sIpVersion, sIpAdd, sSigPort, sModelType,
						sDeviceProfile, sPartitionAccessList, sDefault, m_oTerminalPaths, bIsUnknown,
						DeviceSheet, htPartition, sOuName, sAARPALGroup, sVersion);
                    }
                }//end for all search entry

				// The count now includes every row written at this level and all levels below it.
				return nCount;
			}
			catch (Exception ee)
			{
				// Rows already written stay on the sheet, and the count up to the failure is
				// returned so the caller's numbering continues.
				System.Diagnostics.Debug.WriteLine(ee.ToString());
				return nCount;
			}
		}

		/// <summary>
		/// Adds the "terminal group" sheet and writes one row per unit below PATH_DEVICES, depth
		/// first, with the name, the description and the backslash path of its parent. It also
		/// stores oFrm in m_oFrm and reports progress through it.
		/// </summary>
		public void exportDeviceGroup(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			System.Diagnostics.Trace.WriteLine("################### exportDeviceGroup Start");

			m_oFrm = oFrm;

			// Missing.Value for every argument lets Excel place the new sheet in its default
			// position.
			Excel.Worksheet sheet2 = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value,
				System.Reflection.Missing.Value,System.Reflection.Missing.Value,System.Reflection.Missing.Value);

			// The sheet is fetched again from the workbook by its name before the cells are
			// filled.
			sheet2 = (Excel.Worksheet)oWB.Worksheets[sheet2.Name];
			
			sheet2.Cells[1,1] = "GroupName";
			sheet2.Cells[1,2] = "GroupDesc";
			sheet2.Cells[1,3] = "Path";

			sheet2.get_Range("A1","C1").Font.Bold=true;
			// The sheet is renamed only after the header is written. A workbook that already has a
			// sheet of this name makes this line throw, and the exception reaches the caller.
			sheet2.Name="terminal group";

			//main code start
			int count = 0;
			string ouName = "";
			string ouDesc = "";
			// Top-level groups get the path "\", and their children get "\Name\".
			string path = "\\";

			//sub code start
			ArrayList arRet = ((DServer) m_oServerNode.DS).Ldap.searchDirectory("(objectClass=*)", Common.PATH_DEVICES);
			for(int i = 0 ; i < arRet.Count ; i++)
			{
				try
				{
					// Name, description and path are reset for each entry, so a unit without st or
					// description never shows a previous unit's values.
					ouName = "";
					ouDesc = "";
					path = "\\";

					CLdapEntry entry = (CLdapEntry) arRet[i];

					if(entry.Attributes.ContainsKey("ou"))
					{
						string tempou = ((CAttribute) entry.Attributes["ou"]).Value;
					
						// Only organizational units (entry type 1) are groups. The "bell" unit is
						// excluded by an exact, case-sensitive match, and "devicepool" in any
						// letter case.
						if(entry.getEntryType() == 1 && tempou.CompareTo("bell") != 0 && tempou.ToLower().CompareTo("devicepool") != 0)
						{
							count++;
							// The raw RDN value, not the st display name, is used to build the
							// child DN for the recursive call.
							string strRdn = Common.GetParsedRdnValue(((CLdapEntry) arRet[i]).getRdn());

							if(entry.Attributes.ContainsKey("st"))
							{
								ouName = ((CAttribute) entry.Attributes["st"]).Value;
							}
							else
							{
								ouName = Common.GetParsedRdnValue(((CLdapEntry) arRet[i]).getRdn());
							}

							if(entry.Attributes.ContainsKey("description"))
							{
								ouDesc = ((CAttribute) entry.Attributes["description"]).Value;
							}

							sheet2.Cells[count + 1,1] = ouName;
							sheet2.Cells[count + 1,2] = ouDesc;
							sheet2.Cells[count + 1,3] = path;

							// Progress is reported as the index among all top-level entries,
							// including the skipped ones, against their total.
							oFrm.updateProgress("Data Export", "Device Group", arRet.Count, i + 1, entry.getDn());
							// The child path appends the display name with a trailing backslash,
							// and the returned count becomes the base for the next top-level unit.
							count = recursiveDeviceGroup(strRdn, count, path + ouName + "\\", sheet2);	
						}
					}
				}catch(Exception e){System.Diagnostics.Trace.WriteLine(e.ToString()); oFrm.ExceptionMessageBox(e);}
			}
			//sub code end

			//progress
			oFrm.updateCategoryProgress("Export", "Device");
			//main code end 

			System.Diagnostics.Trace.WriteLine("################### exportDeviceGroup End");
		}
		/// <summary>
		/// Writes one row for each qualifying unit below "ou=" sRdn under PATH_DEVICES and descends
		/// into it. It returns nCount plus the rows written, using the same filter and column
		/// layout as exportDeviceGroup.
		/// </summary>
		private  int recursiveDeviceGroup(string sRdn,int nCount, string sPath, Excel.Worksheet DeviceGroupSheet)
		{
			try
			{
				string sdn = "ou="+sRdn+","+Common.PATH_DEVICES;

				ArrayList arRet = null;

				try
				{
					arRet = ((DServer) m_oServerNode.DS).Ldap.searchDirectory("(objectClass=*)", sdn);
				}
				catch(Exception ex)
				{
					// An unreadable unit adds no rows, and the caller goes on with its next entry.
					return nCount;
				}

				for(int i = 0 ; i < arRet.Count ; i++)
				{
					string ouName = "";
					string ouDesc = "";

					CLdapEntry entry = (CLdapEntry) arRet[i];

					if(entry.Attributes.ContainsKey("ou"))
					{
						string tempou = ((CAttribute) entry.Attributes["ou"]).Value;
					
						// The same test as at the top level: a unit that is neither "bell" nor
						// "devicepool".
						if( (entry.getEntryType() == 1 && tempou.CompareTo("bell") != 0) && 
							(tempou.ToLower().CompareTo("devicepool") != 0 ) )
						{
							// Each group's row comes before the rows of its subgroups, because the
							// recursive call below runs right after the row is written.
							nCount++;
							string strRdn = Common.GetParsedRdnValue(((CLdapEntry) arRet[i]).getRdn());

							if(entry.Attributes.ContainsKey("st"))
							{
								ouName = ((CAttribute) entry.Attributes["st"]).Value;
							}
							else
							{
								ouName = Common.GetParsedRdnValue(((CLdapEntry) arRet[i]).getRdn());
							}

							if(entry.Attributes.ContainsKey("description"))
							{
								ouDesc = ((CAttribute) entry.Attributes["description"]).Value;
							}

							
							DeviceGroupSheet.Cells[nCount + 1,1] = ouName;
							DeviceGroupSheet.Cells[nCount + 1,2] = ouDesc;
							DeviceGroupSheet.Cells[nCount + 1,3] = sPath;

							// The path grows one level per call, for example from "\A\" to
							// "\A\B\", while the DN chain grows as "B,ou=A".
							nCount = recursiveDeviceGroup(strRdn + ",ou=" + sRdn, nCount, sPath + ouName + "\\", DeviceGroupSheet);
						}
					}
				}//end for all search entry

				return nCount;
			}
			catch (Exception ee)
			{
				// Rows already written stay, and the count so far is returned, so the numbering
				// continues in the caller.
				System.Diagnostics.Debug.WriteLine(ee.ToString());
				return nCount;
			}
		}

    }
}
