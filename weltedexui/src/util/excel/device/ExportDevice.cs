/*
 * Exports the server's terminal devices from the directory into a new Excel worksheet named
 * "terminal", with one header row and then one row per device. Bell and partition entries are
 * loaded into lookup tables first, so that ids found on devices and addresses can be written as
 * names. The device list is then walked in order. Organisational units are handed to
 * recursiveDevice, which returns the updated row counter. IP phones and gateways are written
 * directly, using attributes from the device entry and from each terminal entry it references. The
 * shared sheetIndex counter keeps the rows from both paths in sequence.
 */
namespace weltedex.ui.util.excel.device
{
	using System;
    using System.Collections;
	using System.Diagnostics;
	using System.Text;
	using weltedex.share;
	using weltedex.ldap;
	using weltedex.comm;
	using Microsoft.Office.Interop.Excel;

	public partial class ExportDevice
	{

		public const int ST_ADDPAC = 0;
		public const int ST_GENERAL = 1;

		/// <summary>
		/// Server node whose DS is cast to DServer to reach the directory connection used for every
		/// query in the export.
		/// </summary>
		weltedex.share.MenuNode m_oServerNode;
		/// <summary>
		/// Assigned from the oFrm argument at the start of exportDevice; exportDevice itself
		/// reports progress and errors through that parameter directly.
		/// </summary>
		private ExcelExportImport m_oFrm;
    
		public ExportDevice (weltedex.share.MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}

		/// <summary>
		/// Fills a newly added worksheet in oWB and reports progress and per-device errors through
		/// oFrm. An exception on one device is caught and shown, and the loop moves on to the next
		/// device.
		/// </summary>
		public void exportDevice (Workbook oWB, ExcelExportImport oFrm)		
		{
			System.Diagnostics.Trace.WriteLine("################### exportDevice Start");

			m_oFrm = oFrm;

			Worksheet oWS;

			// With all arguments missing, Excel adds a single worksheet at its default position.
			oWS = (Worksheet)oWB.Worksheets.Add(
				Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			// The new sheet is fetched again from the Worksheets collection by its name, and all
			// later cell writes go through this reference.
			oWS = (Worksheet)oWB.Worksheets[oWS.Name];
			// Row 1 holds the 32 column headers, and every data row below uses the same column
			// numbers.
			oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "TerminalId";
            oWS.Cells[1, 3] = "DeviceName";
            oWS.Cells[1, 4] = "DeviceDesc";
            oWS.Cells[1, 5] = "ModelName";
            oWS.Cells[1, 6] = "SignalingProtocol";
            oWS.Cells[1, 7] = "AutoReg";
            oWS.Cells[1, 8] = "MacAddr";
            oWS.Cells[1, 9] = "IpVersion";
            oWS.Cells[1, 10] = "IpAddr";
            oWS.Cells[1, 11] = "SignalingPort";
            oWS.Cells[1, 12] = "PhoneNum";
            oWS.Cells[1, 13] = "ModelType";
            oWS.Cells[1, 14] = "GroupPath";
            oWS.Cells[1, 15] = "DevicePool";
            oWS.Cells[1, 16] = "Location";
            oWS.Cells[1, 17] = "NetworkDomain";
            oWS.Cells[1, 18] = "RTPProxyRequired";
            oWS.Cells[1, 19] = "TerminalAuth";
            oWS.Cells[1, 20] = "UserInfo"; 
            oWS.Cells[1, 21] = "DeviceProfile";
            oWS.Cells[1, 22] = "PartitionAccessList";  
            oWS.Cells[1, 23] = "DefaultPhoneNum";
            oWS.Cells[1, 24] = "InternalCall";
            oWS.Cells[1, 25] = "ExternalCall";
            oWS.Cells[1, 26] = "InternalForwardedCall";
            oWS.Cells[1, 27] = "ExternalForwardedCall";
            oWS.Cells[1, 28] = "CallManager";
            oWS.Cells[1, 29] = "AddressPartition";
            oWS.Cells[1, 30] = "DefaultAddressPartition";
            oWS.Cells[1, 31] = "AARPartitionAccessList";
            oWS.Cells[1, 32] = "Version";
            // A1:AF1 spans exactly the 32 header columns.
            oWS.get_Range("A1","AF1").Font.Bold = true;
			oWS.Name = "terminal";

			// Counts the data rows written so far, including the rows written by recursiveDevice.
			// Each row is placed at sheetIndex + 1 to stay below the header.
			int sheetIndex = 0;

			String categoryName = "";
			StringBuilder strTerminalIdTmp = new StringBuilder(); 
			
			// Root of the group path. A single backslash is written to column 14 for devices found
			// at the top level, and units extend it with their name.
			String key = "\\";
			String unitDN = "";
			String deviceName = "";
			String deviceDesc = "";
			String modelName = "";
			String sigProtocol = "";
			String autoReg = "";
			String macAddr = "";
			String sigPort = "";
			String strIpVersion = "";
			String ipAddr = "";
			String modelType = "";
			String devProfileId = "";
            String partition = "";
            String callClass = "";
            String strAarPartition = "";
            String strVersion = "";

            // Set to false here and not reassigned in this method, so the address and
            // authentication block in the terminal loop runs for every terminal.
            bool bIsAddress = false;
            // These buffers are reused for each device and reset at the top of the loop, so values
            // from one row do not carry into the next.
            ArrayList aliasArr = new ArrayList();
            Hashtable defaultPartition = new Hashtable();
            Hashtable dDefaultPhoneNum = new Hashtable();
            Hashtable dAlert = new Hashtable();

            StringBuilder strIsUseAuthByTerm = new StringBuilder();
            StringBuilder strUserPassword = new StringBuilder();

			DServer ds = (DServer)m_oServerNode.DS;

			// Query Device
			ds.Ldap.SearchLimitEnable(false);
			// The filter matches every entry under the base, units as well as devices; the loop
			// tells them apart by getEntryType.
			ArrayList devices = ds.Ldap.searchDirectory("(objectClass=*)", Common.GetSearchBaseDnText(Common.DN_DEVICES));
			ds.Ldap.SearchLimitEnable(true);

			ArrayList al = ds.Ldap.searchDirectory("(objectClass=apocBell)",
				Common.GetSearchBaseDnText(Common.PATH_BELL));
			// Maps a bell id to its cn. If two entries share an id, only the first is kept. Used
			// to turn the ids in cmatBellSet into names for columns 24-27.
			Hashtable bellInfo = new Hashtable();
			string bellId = "";
			string bellName = "";

			for (int j = 0; j<al.Count;j++) 
			{
				CLdapEntry iLdapEntry = (CLdapEntry)al[j];
				bellId = ((CAttribute)iLdapEntry.Attributes["apatBellId"]).Value;
				bellName = ((CAttribute)iLdapEntry.Attributes["cn"]).Value;
				if (!bellInfo.ContainsKey(bellId)) bellInfo.Add(bellId, bellName);
			}

			// Maps a partition tag to its cn, with the first entry winning on duplicates. Used for
			// the assigned-partition and default-address-partition columns.
			Hashtable hPartiton = new Hashtable();
			ArrayList arrPartition  = ds.Ldap.searchDirectory("(objectClass=cmocPartition)",
				Common.GetSearchBaseDnText(Common.PATH_PARTITIONS));
			for(int k =0;k<arrPartition.Count;k++)
			{
				CLdapEntry iLdapEntry = (CLdapEntry)arrPartition[k];
				string tagId  = ((CAttribute)iLdapEntry.Attributes["cmatTag"]).Value;
				string name = ((CAttribute)iLdapEntry.Attributes["cn"]).Value;
				if(!hPartiton.ContainsKey(tagId))
				{
					hPartiton.Add(tagId, name);
				}
			}

			for(int i = 0; i < devices.Count; i++) 
			{
				try
				{
					// Every per-device value is reset before the entry is read. A device missing
					// an attribute therefore leaves that cell empty instead of repeating the
					// previous device's value.
					categoryName = "";
					strTerminalIdTmp.Remove(0, strTerminalIdTmp.Length);

					key = "\\";
					unitDN = "";
					deviceName = "";
					deviceDesc = "";
					modelName = "";
					sigProtocol = "";
					autoReg = "";
					macAddr = "";
					sigPort = "";
					strIpVersion = "";
					ipAddr = "";
					modelType = "";
					devProfileId = "";
					partition = "";
                    callClass = "";
                    strAarPartition = "";
                    strVersion = "";

                    // Clears whichever list aliasArr currently points to. If the next device has
                    // no cmatTerminalRef, the terminal loop runs zero times.
                    aliasArr.Clear();

                    defaultPartition.Clear();
                    dDefaultPhoneNum.Clear();
                    dAlert.Clear();

                    strIsUseAuthByTerm.Remove(0, strIsUseAuthByTerm.Length);
                    strUserPassword.Remove(0, strUserPassword.Length);
                    
                    CLdapEntry iLdapEntry = (CLdapEntry)devices[i];
					// Parsed RDN value of the entry, passed to recursiveDevice for units.
					unitDN = Common.GetParsedRdnValue(((CLdapEntry)devices[i]).getRdn());

					// Entry type 1 is handled as a unit. Its display name comes from "st" if
					// present, otherwise from the RDN value. For a unit named U1, recursiveDevice
					// receives the path "\U1". The empty strings and collections passed along are
					// the freshly reset values.
					if(iLdapEntry.getEntryType() == 1) 
					{
						String unitName = "";
						if(iLdapEntry.Attributes.ContainsKey("st")) 
						{
							unitName = ((CAttribute)iLdapEntry.Attributes["st"]).Value;
						} 
						else 
						{
							unitName =  Common.GetParsedRdnValue(((CLdapEntry)devices[i]).getRdn());
						}
						sheetIndex = recursiveDevice(unitDN, sheetIndex, key + unitName,
							deviceName, deviceDesc, modelName, sigProtocol, autoReg, macAddr, strIpVersion, ipAddr, sigPort, modelType, 
							devProfileId, partition, callClass, aliasArr, bIsAddress, oWS, hPartiton, unitName, strAarPartition, strVersion);
					}
					else if (iLdapEntry.getEntryType() == 5 && 
						iLdapEntry.Attributes.ContainsKey("apatModelT"))
					{
						// Only model types 3 and 7 (written as IPPhone) and 4 (written as Gateway)
						// produce a row; other type-5 entries are skipped without using a row. A
						// value that is not numeric throws, and the catch below skips the entry.
						int tType = int.Parse(((CAttribute)iLdapEntry.Attributes["apatModelT"]).Value);
						if ( tType == 3 
							|| tType == 7 || tType == 4)
						{
							// The counter is advanced before any cell is written. The first
							// exported device gets sheetIndex 1 and lands in row 2. If a later
							// step throws, that row keeps whatever was already written.
							sheetIndex++;

							if (iLdapEntry.Attributes.ContainsKey("apatTag"))
							{
								categoryName = ((CAttribute)iLdapEntry.Attributes["apatTag"]).Value;
                                oWS.Cells[sheetIndex + 1, 1] = categoryName;
                            }

							if (iLdapEntry.Attributes.ContainsKey("cn")) 
							{
								deviceName = ((CAttribute)iLdapEntry.Attributes["cn"]).Value;
                                oWS.Cells[sheetIndex + 1, 3] = deviceName;
                            }

							if (iLdapEntry.Attributes.ContainsKey("description")) 
							{
								deviceDesc = ((CAttribute)iLdapEntry.Attributes["description"]).Value;
                                oWS.Cells[sheetIndex + 1, 4] = deviceDesc;
                            }

							if (iLdapEntry.Attributes.ContainsKey("apatModel"))
							{
								// The first value of apatModel is cut at the first comma, and that
								// leading component goes through Common.GetParsedRdnValue to give
								// the model name in column 5.
								modelName = (string)((CAttribute)iLdapEntry.Attributes["apatModel"]).getValues()[0];
								string[] arr = modelName.Split(',');
								modelName = Common.GetParsedRdnValue(arr[0]);
                                oWS.Cells[sheetIndex + 1, 5] = modelName;
                            }

							if (iLdapEntry.Attributes.ContainsKey("apatModelT")) 
							{
								modelType = (String)((CAttribute)iLdapEntry.Attributes["apatModelT"]).getValues()[0];
								if (modelType.Equals(Convert.ToString(3))
									|| modelType.Equals(Convert.ToString(7))) 
								{
									oWS.Cells[sheetIndex + 1, 13] = "IPPhone";
								} 
								else if (modelType.Equals(Convert.ToString(4))) 
								{
									oWS.Cells[sheetIndex + 1, 13] = "Gateway";
								}
							}

							if (iLdapEntry.Attributes.ContainsKey("apatSigPort"))
							{
								sigPort = (String)((CAttribute)iLdapEntry.Attributes["apatSigPort"]).getValues()[0];
								oWS.Cells[sheetIndex + 1, 11] = sigPort;

							}

							if (iLdapEntry.Attributes.ContainsKey("cmatTerminalRef"))
							{
								// The device's terminal references are multi-valued. Each one is
								// read below and their values are joined into the row.
								aliasArr = ((CAttribute)iLdapEntry.Attributes["cmatTerminalRef"]).getValues();
							}

							if (iLdapEntry.Attributes.ContainsKey("apatDevicePoolId"))
							{
								// The id is parsed and turned back to text before the lookup, so a
								// non-numeric id throws and ends this device's row early. The same
								// applies to the location, profile and call-class ids below.
								int tmp1 = int.Parse(((CAttribute)iLdapEntry.Attributes["apatDevicePoolId"]).Value);
								String dp = this.LoadDevicePool(tmp1.ToString());
                                oWS.Cells[sheetIndex + 1, 15] = dp;
                            }

							if (iLdapEntry.Attributes.ContainsKey("apatLocationId"))
							{
								int tmp1 = int.Parse(((CAttribute)iLdapEntry.Attributes["apatLocationId"]).Value);
								String dp = this.LoadLocation(tmp1.ToString());
                                oWS.Cells[sheetIndex + 1, 16] = dp;
                            }

							if (iLdapEntry.Attributes.ContainsKey("apatDevProfileId"))
							{
								int tmp1 = int.Parse(((CAttribute)iLdapEntry.Attributes["apatDevProfileId"]).Value);
								devProfileId = this.getDeviceProfileName(tmp1.ToString());
                                oWS.Cells[sheetIndex + 1, 21] = devProfileId;
                            }	
                            
                            if (iLdapEntry.Attributes.ContainsKey("cmatCallClassId")) 
							{
                                int tmp1 = int.Parse(((CAttribute)iLdapEntry.Attributes["cmatCallClassId"]).Value);
                                partition = this.getCallClassName(tmp1.ToString());
                                oWS.Cells[sheetIndex + 1, 22] = partition;
							}		
                            
                            if (iLdapEntry.Attributes.ContainsKey("apatVersion")) 
							{
                                strVersion = ((CAttribute)iLdapEntry.Attributes["apatVersion"]).Value;
                                oWS.Cells[sheetIndex + 1, 32] = strVersion;
							}		


							// These three lists are built per terminal. Terminals are separated by
							// "," and multiple addresses within one terminal by "/".
							StringBuilder strTerminalId = new StringBuilder();
							StringBuilder strDefAddrString = new StringBuilder();
							StringBuilder strAssignedPartition = new StringBuilder();

							for(int j = 0; j < aliasArr.Count; j++)
							{
                                String authUser = "";
                                String authPass = "";
                                String isUseAuthByTerm = "";
                                String strRegCm = "";

								String strAlias = (String)aliasArr[j];			
								// Reads all attributes of one referenced terminal entry. The first
								// terminal (j == 0) alone supplies the connection settings for the
								// row.
								Hashtable tmp = ds.Ldap.getProperty(Common.GetSearchBaseDnText(strAlias));

								if(tmp.ContainsKey("cmatTag")) 
								{
									String alias = ((CAttribute)tmp["cmatTag"]).Value;

									// Terminal tags are joined with "/". For example, two
									// terminals tagged T1 and T2 give "T1/T2" in column 2.
									if (strTerminalIdTmp.Length != 0) 
									{
										strTerminalIdTmp.Append("/" + alias);
									} 
									else 
									{
										strTerminalIdTmp.Append(alias);
									}
								}

								if(j == 0) 
								{
									if(tmp.ContainsKey("cmatSigProtocolT"))
									{
										sigProtocol = ((CAttribute)tmp["cmatSigProtocolT"]).Value;
                                        oWS.Cells[sheetIndex + 1, 6] = sigProtocol;
                                    }

									if(tmp.ContainsKey("cmatNetProtocolT"))
									{
										strIpVersion = ((CAttribute)tmp["cmatNetProtocolT"]).Value;
                                        oWS.Cells[sheetIndex + 1, 9] = strIpVersion;
                                    }
                                    
                                    if(tmp.ContainsKey("cmatRegT"))
									{
										autoReg = ((CAttribute)tmp["cmatRegT"]).Value;
										
										// A registration type of "2" is written as TRUE. Any other
										// value present is written as FALSE.
										if(autoReg.Equals("2"))
										{
											autoReg = "TRUE";
										}
										else
										{
											autoReg = "FALSE";
										}

                                        oWS.Cells[sheetIndex + 1, 7] = autoReg;
                                    }

									if(tmp.ContainsKey("cmatMac")) 
									{
										macAddr = ((CAttribute)tmp["cmatMac"]).Value;
                                        oWS.Cells[sheetIndex + 1, 8] = macAddr;
                                    }

									if(tmp.ContainsKey("cmatUserInputIp")) 
									{
										ipAddr = ((CAttribute)tmp["cmatUserInputIp"]).Value;
                                        oWS.Cells[sheetIndex + 1, 10] = ipAddr;
                                    }

                                    if (tmp.ContainsKey("cmatNetDomainName"))
                                    {
                                        String networkDomain = ((CAttribute)tmp["cmatNetDomainName"]).Value;
                                        oWS.Cells[sheetIndex + 1, 17] = networkDomain;
                                    }

                                    if (tmp.ContainsKey("cmatIsUseRtpProxy"))
                                    {
                                        String isUseRtpProxy = ((CAttribute)tmp["cmatIsUseRtpProxy"]).Value;
                                        oWS.Cells[sheetIndex + 1, 18] = isUseRtpProxy;
                                    }

                                    if (tmp.ContainsKey("cmatRegCM")) 
									{
										strRegCm = ((CAttribute)tmp["cmatRegCM"]).Value;
                                        oWS.Cells[sheetIndex + 1, 28] = strRegCm;
                                    }

									// The AAR partition id is resolved with the same call-class
									// name lookup as the device's cmatCallClassId.
									if (tmp.ContainsKey("cmatAARPAId")) 
									{
										int tmp1 = int.Parse(((CAttribute)tmp["cmatAARPAId"]).Value);
										strAarPartition = this.getCallClassName(tmp1.ToString());
                                        oWS.Cells[sheetIndex + 1, 31] = strAarPartition;
                                    }
								}//if(j == 0) 
								
                                if(!bIsAddress)
                                {
                                    if ( tmp.ContainsKey("cmatAddressId") )
                                    {
                                        // Each address id is resolved by reading the entry
                                        // cmatTag=<id> under Common.PATH_PHONE_NUM. Its partition
                                        // name and address string are collected for this terminal.
                                        ArrayList bArr = ((CAttribute)tmp["cmatAddressId"]).getValues();
                                        for(int x =0; x<bArr.Count;x++)
                                        {
                                            String tmp1 = "cmatTag=" + (string)bArr[x] + "," + Common.PATH_PHONE_NUM;

                                            Hashtable tmp2 = ds.Ldap.getProperty(tmp1);

                                            if(tmp2.ContainsKey("cmatPartitionId"))
                                            {
                                                string strPartitionId = ((CAttribute)tmp2["cmatPartitionId"]).Value;

                                                if(hPartiton.ContainsKey(strPartitionId))
                                                {
                                                    String strTmpPartition = hPartiton[strPartitionId].ToString();
                                                    strAssignedPartition.Append(strTmpPartition);
                                                }

                                                // The "/" separator is added only when the address
                                                // has a partition id. If the id is not in hPartiton,
                                                // the separator is still added with no name before
                                                // it.
                                                if(x!=bArr.Count-1)
                                                {
                                                    strAssignedPartition.Append("/");
                                                }

                                            }
                                            if(tmp2.ContainsKey("cmatAddressString"))
                                            {
                                                string strTmp = ((CAttribute)tmp2["cmatAddressString"]).Value;
                                                strTerminalId.Append(strTmp);
                                                // Address strings are joined with "/" within one
                                                // terminal. For example, addresses 1001 and 1002 on
                                                // the first terminal and 2001 on the second give
                                                // "1001/1002,2001" in column 12.
                                                if(bArr.Count != 1)
                                                {
                                                    if( x != bArr.Count - 1)
                                                    {
                                                        strTerminalId.Append("/");
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if(tmp.ContainsKey("cmatDefAddressString"))
                                    {
                                        string strDefAdress = ((CAttribute)tmp["cmatDefAddressString"]).Value;
                                        strDefAddrString.Append(strDefAdress);
                                    }

                                    // Terminal separator for the three joined lists. It is added
                                    // after every terminal except the last, even when that
                                    // terminal contributed no value.
                                    if (j != aliasArr.Count - 1)
                                    {
                                        strTerminalId.Append(",");
                                        strAssignedPartition.Append(",");
                                        strDefAddrString.Append(",");
                                    }

                                    // Only the first default address id is looked up. Each
                                    // terminal that resolves a partition overwrites column 30, so
                                    // the last such terminal decides the cell.
                                    if (tmp.ContainsKey("cmatDefAddressId"))
                                    {
                                        ArrayList tmp6 =
                                            ((CAttribute)tmp["cmatDefAddressId"]).getValues();
                                        String tmp1 = "cmatTag=" + (string)tmp6[0] + "," + Common.PATH_PHONE_NUM;
                                        Hashtable tmp2 = ds.Ldap.getProperty(tmp1);
                                        if (tmp2.ContainsKey("cmatPartitionId"))
                                        {
                                            string strPartitionId = ((CAttribute)tmp2["cmatPartitionId"]).Value;

                                            if(hPartiton.ContainsKey(strPartitionId))
                                            {
                                                string strTmpPartition = hPartiton[strPartitionId].ToString();

                                                oWS.Cells[sheetIndex + 1, 30] = strTmpPartition;
                                            }

                                        }
                                    }

                                    if (tmp.ContainsKey("uid")) 
									{
										authUser = (string)((CAttribute)tmp["uid"]).getValues()[0];
									}

									if (tmp.ContainsKey("userPassword"))
									{
										authPass = (string)((CAttribute)tmp["userPassword"]).getValues()[0];
									}

                                    
									// Every terminal contributes a "user/password" pair, with an
									// empty value shown as -1. For example, two terminals where
									// only the first has uid user1 and neither has a password give
									// "user1/-1,-1/-1".
									if(j == aliasArr.Count -1)
									{
                                        if (authUser == "" || authUser == "-1")
                                            authUser = "-1";
                                        if (authPass == "" || authPass == "-1")
                                            authPass = "-1";
                                        strUserPassword.Append(authUser + "/" + authPass);

									}
									else
									{
                                        if (authUser == "" || authUser == "-1")
                                            authUser = "-1";
                                        if (authPass == "" || authPass == "-1")
                                            authPass = "-1";
                                        strUserPassword.Append(authUser + "/" + authPass + ",");
									}

									// Unlike the user and password pair, a terminal without
									// cmatIsUseAuthByTerm adds nothing here. Column 19 can
									// therefore hold fewer entries than there are terminals.
									if (tmp.ContainsKey("cmatIsUseAuthByTerm")) 
									{
										isUseAuthByTerm = ((CAttribute)tmp["cmatIsUseAuthByTerm"]).Value;
										if(j == aliasArr.Count -1)
										{
                                            strIsUseAuthByTerm.Append(isUseAuthByTerm);
										}
                                        else
                                        {
                                            strIsUseAuthByTerm.Append(isUseAuthByTerm + ",");
                                        }
                                   }

                                    String tmpAlert;
                                    
                                    if (tmp.ContainsKey("cmatBellSet"))
                                    {
                                        tmpAlert = ((CAttribute)tmp["cmatBellSet"]).Value;
                                        String[] arrAlert1;
                                        String[] arrAlert2;

                                        // The bell setting is a list of key=id pairs separated by
                                        // "&", for example "internal=A&external=B". Each
                                        // recognised key writes the bell name for that id to its
                                        // column, from 24 to 27. An id not present in bellInfo
                                        // writes null.
                                        arrAlert1 = tmpAlert.Split('&');

                                        for (int m = 0; m < arrAlert1.Length; m++)
                                        {
                                            arrAlert2 = arrAlert1[m].Split('=');
                                            switch (arrAlert2[0])
                                            {
                                                case "internal":
                                                    oWS.Cells[sheetIndex + 1, 24] = (string)bellInfo[arrAlert2[1]];
                                                    break;

                                                case "external":
                                                    oWS.Cells[sheetIndex + 1, 25] = (string)bellInfo[arrAlert2[1]];
                                                    break;

                                                case "internal.forwarded":
                                                    oWS.Cells[sheetIndex + 1, 26] = (string)bellInfo[arrAlert2[1]];
                                                    break;

                                                case "external.forwarded":
                                                    oWS.Cells[sheetIndex + 1, 27] = (string)bellInfo[arrAlert2[1]];
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            // The joined lists are written only after all terminals are processed,
                            // and the text-valued columns pass through
                            // ExcelCommon.makeExcelTextData first.
                            oWS.Cells[sheetIndex+1, 2] = ExcelCommon.makeExcelTextData(strTerminalIdTmp.ToString());
                            oWS.Cells[sheetIndex + 1, 12] = ExcelCommon.makeExcelTextData(strTerminalId.ToString());
                            // Top-level devices get the root path here; units pass their own path
                            // into recursiveDevice.
                            oWS.Cells[sheetIndex + 1, 14] = key;
                            oWS.Cells[sheetIndex + 1, 19] = strIsUseAuthByTerm.ToString();
                            oWS.Cells[sheetIndex + 1, 20] = strUserPassword.ToString();
                            oWS.Cells[sheetIndex + 1, 23] = ExcelCommon.makeExcelTextData(strDefAddrString.ToString());
                            oWS.Cells[sheetIndex + 1, 29] = ExcelCommon.makeExcelTextData(strAssignedPartition.ToString());

                            Trace.WriteLine("###### Device cn=" + deviceName);

							// Progress is reported when the outer index is a multiple of 50. This
							// only happens if the entry at that index is an exported phone or
							// gateway, because the call sits inside that branch.
							if (i % 50 == 0) 
							{
								oFrm.updateProgress("Data Export", "Terminal", devices.Count, i + 1, iLdapEntry.getDn());
							} 
						}
					}
				}
				catch(Exception e)
				{
                    Trace.WriteLine(e.ToString());
					oFrm.ExceptionMessageBox(e);
				}
			}
			
			// Called once after all entries, after the per-device progress updates.
			oFrm.updateCategoryProgress("Export", "Device");
			Trace.WriteLine("################### exportDevice End");
		}
	}
}
