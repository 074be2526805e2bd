/*
 * Imports RTP proxy server devices from an Excel worksheet into the LDAP directory, and also holds
 * small helpers for the device import. The first sheet row names the columns. Each later row
 * becomes one device entry: its cells are mapped to LDAP attributes, and pool, location and
 * profile names are turned into their tag ids through hashtables cached on the import form. After
 * the last row, the device counter is updated so that later imports continue from the highest tag
 * used. The helpers look up phone numbers and addresses, split comma lists, add rows to the form's
 * result list and split server URLs.
 */
namespace weltedex.ui.util.excel.device
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Windows.Forms;
	using weltedex.ldap;
	using weltedex.share;
	using weltedex.ui.search;
	using Excel = Microsoft.Office.Interop.Excel;
	using weltedex.comm;
	public partial class ImportDevice
	{

		#region IPNextSoHoRTPProxyServer
		/// <summary>
		/// The worksheet must be named "soho rtpproxy server". Every entry gets the object classes
		/// apocDevice and rpocDevice and is keyed by apatTag under the devices path. Progress and
		/// errors are reported through oFrm.
		/// </summary>
		public void ImportIPNEXTSOHORTPProxyServer(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			try
			{
				Trace.WriteLine("###### ImportIPNEXTSOHORTPProxyServer Start");
				
				m_oFrm = oFrm;
				
				Excel.Worksheet oWorkSheet = null;
				int nRowCnt = 0, nColCnt = 0;
				int nMaxId;
				int nTotalCnt;
				try
				{
					// If the sheet is missing or its used range can't be read, the method returns
					// without a message and without touching the counter.
					oWorkSheet = (Excel.Worksheet) oWB.Worksheets["soho rtpproxy server"];
					nRowCnt = oWorkSheet.UsedRange.Rows.Count;
					nColCnt = oWorkSheet.UsedRange.Columns.Count;
					nMaxId = nRowCnt - 1;
				}
				catch(Exception)
				{
					return;
				}

				// Get field sets
				string vHeader = ExcelCommon.getExcelHeader(nColCnt - 1);

				// The header row spans column A through the last used column, so vFieldSets and
				// each vItem row come from the same column span.
				Excel.Range oRange1 = oWorkSheet.get_Range("A1", vHeader + "1");
				Array oRowArray1 = (Array) oRange1.Cells.Value2;

				string[] vFieldSets = ExcelCommon.ConvertToStringArray(oRowArray1);

				string[] vItem = null;
				// The counter's MaxId is the starting point for generated tags. For example, a
				// MaxId of 10 makes the first generated tag 11.
				OrganizationEntryCounter oOEC = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
				string sTagId = (oOEC.MaxId + 1).ToString();
				string sFreeTagId = sTagId;
				nTotalCnt = oOEC.TotalCount;

				//Check Statement.....
				bool bIsUpdate = false;

				//add values/properties.....
				string sName = "", sModel = "", sDescription = "",
					sIPAddress = "", sIPv6Address = "", sModelType = "", sSignalingPort = "";
				string sDevicePoolName = "", sLocationName = "", sDeviceProfile = "",
					sAutoRegistration = "", sMac = "", sSscpStatus = "", sApOSVersion = "", sCallManagerProps = "", sRTPProxyProps = "";
				string sNetDomain = "", scmcpTag = "", sRTPProxyTagId = "";

				// One table is reused for every row and cleared before each one. A header that
				// repeats a handled column name makes Hashtable.Add throw on that row, and the
				// outer catch then ends the whole import.
				Hashtable oHash = new Hashtable();

				//set real Device Pool list.....
				if (oFrm.htDevicePool.Count == 0) oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer) m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");
				//set real Location list.....
				if (oFrm.htLocation.Count == 0) oFrm.htLocation = Common.LoadIDToHashtable(((DServer) m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");
				//set real Device Profile list.....
				if (oFrm.htDeviceProfile.Count == 0) oFrm.htDeviceProfile = Common.LoadIDToHashtable(((DServer) m_oServerNode.DS).Ldap, "(objectClass=apocDevProfile)", Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE), "cn", "apatTag");
				
				for(int nRow = 2 ; nRow <= nRowCnt ; nRow++)
				{
					oFrm.m_bIsDeviceImport = true;

					//get a line....
					Excel.Range oDataRange = oWorkSheet.get_Range("A" + nRow, vHeader + nRow);
					Array oValues = (Array) oDataRange.Cells.Value2;
					vItem = ExcelCommon.ConvertToStringArray(oValues);

					bIsUpdate = false;
					// Each row starts from the next free generated tag. A TagId cell may replace
					// it in update mode.
					sTagId = sFreeTagId;

					sName = ""; sModel = ""; sDescription = ""; sIPAddress = ""; sIPv6Address = "";
					sModelType = ""; sSignalingPort = ""; sDevicePoolName = ""; sLocationName = "";
					sDeviceProfile = ""; sAutoRegistration = ""; sMac = ""; sSscpStatus = ""; sApOSVersion = "";
					sCallManagerProps = ""; sNetDomain = ""; sRTPProxyProps = ""; scmcpTag = ""; sRTPProxyTagId = "";	
					oHash.Clear();
						
					int i=0;
					for(; i < vFieldSets.Length ; i++)
					{
						// Empty cells add no attribute, so the entry is created without that
						// field.
						if(vItem[i] != "")
						{
							switch(vFieldSets[i])
							{
								case "TagId":
                                    // In add mode the TagId column is ignored, and every row gets
                                    // a generated tag.
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsUpdate = true;
                                        sTagId = vItem[i];
                                    }
									break;
								case "Name":
									sName = vItem[i];
									oHash.Add("cn", new CAttribute("cn", sName, true));
									break;
								case "Model":
									sModel = vItem[i];
									oHash.Add("apatModel", new CAttribute("apatModel", sModel, true));
									break;
								case "Description":
									sDescription = vItem[i];
									oHash.Add("description", new CAttribute("description", sDescription, false));
									break;
								case "IPAddress":
									sIPAddress = vItem[i];
									oHash.Add("apatIpAddress", new CAttribute("apatIpAddress", sIPAddress, false));
									break;
								case "IPv6Address":
									sIPv6Address = vItem[i];
									oHash.Add("apatIp6Address", new CAttribute("apatIp6Address", sIPv6Address, false));
									break;
								case "ModelType":
									ArrayList arrValue = new ArrayList();
									sModelType = vItem[i];
									// Several model types are separated by '/'. For example, "A/B"
									// stores the two values "A" and "B" as one multi-valued
									// attribute.
									string[] vModelType = sModelType.Split('/');
									for (int s=0; s < vModelType.Length ; s++)
									{
										arrValue.Add(vModelType[s].ToString());
									}
									if (arrValue.Count > 0)
									{
										oHash.Add("apatModelT", new CAttribute("apatModelT", arrValue, false));
									}
									break;
								case "SignalingPort":
									sSignalingPort = vItem[i];
									oHash.Add("apatSigPort", new CAttribute("apatSigPort", sSignalingPort, false));
									break;
								case "DevicePool":
									sDevicePoolName = vItem[i];
									// A pool name that isn't in the lookup table is dropped
									// without any error row. The same holds for Location and
									// DeviceProfile.
									if (oFrm.htDevicePool.ContainsKey(sDevicePoolName))
									{
										string sDevicePoolTagId = oFrm.htDevicePool[sDevicePoolName].ToString();
										oHash.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", sDevicePoolTagId, false));
									}
									break;
								case "Location":
									sLocationName = vItem[i];
									if (oFrm.htLocation.ContainsKey(sLocationName))
									{
										string sLocationTagId = oFrm.htLocation[sLocationName].ToString();
										oHash.Add("apatLocationId", new CAttribute("apatLocationId", sLocationTagId, false));
									}
									break;
								case "DeviceProfile":
									sDeviceProfile = vItem[i];
									if (oFrm.htDeviceProfile.ContainsKey(sDeviceProfile))
									{
										string sDevProfileTagId = oFrm.htDeviceProfile[sDeviceProfile].ToString();
										oHash.Add("apatDevProfileId", new CAttribute("apatDevProfileId", sDevProfileTagId, false));
									}
									break;
								case "AutoRegistration":
									sAutoRegistration = vItem[i];
									oHash.Add("apatRegT", new CAttribute("apatRegT", sAutoRegistration, false));
									break;
								case "MacAddress":
									sMac = vItem[i];
									oHash.Add("apatMac", new CAttribute("apatMac", sMac, false));
									break;
								case "SscpStatus":
									sSscpStatus = vItem[i];
									oHash.Add("apatSscpStatus", new CAttribute("apatSscpStatus", sSscpStatus, false));
									break;
								case "APOSVersion":
									sApOSVersion = vItem[i];
									oHash.Add("apatVersion", new CAttribute("apatVersion", sApOSVersion, false));
									break;
								case "CallManagerProps":
									sCallManagerProps = vItem[i];
									oHash.Add("apatProps", new CAttribute("apatProps", sCallManagerProps, false));
									break;
								// This column is matched by the raw attribute name
								// "apatNetDomain", not by a friendly header. Its value is split on
								// '/' like ModelType.
								case "apatNetDomain":
									ArrayList arrNetDomain = new ArrayList();
									sNetDomain = vItem[i];
									string[] vNetDomain = sNetDomain.Split('/');
									for (int s=0; s < vNetDomain.Length ; s++)
									{
										arrNetDomain.Add(vNetDomain[s].ToString());
									}
									if (arrNetDomain.Count > 0)
									{
										oHash.Add("apatNetDomain", new CAttribute("apatNetDomain", arrNetDomain, false));
									}
									break;
								case "RTPProxyProps":
									sRTPProxyProps = vItem[i];
									oHash.Add("rpatProps", new CAttribute("rpatProps", sRTPProxyProps, false));
									break;
								case "RTPProxyTagId":										
									scmcpTag = vItem[i];
									// The cell holds only the tag of the RTP proxy profile. It is
									// turned into a DN reference such as "apatTag=7," followed by
									// the profiles path.
									sRTPProxyTagId = "apatTag=" + scmcpTag + "," + Common.PATH_RTPPROXY_PROFILES;
									oHash.Add("rpatProfileRef", new CAttribute("rpatProfileRef", sRTPProxyTagId, false));
									break;

								default:
									break;
							}
						}
					}

					// The tag is added after the cell loop, because it is either the generated tag
					// or the TagId read in update mode.
					oHash.Add("apatTag", new CAttribute("apatTag", sTagId, true));

					string[] vObjectClass = new string[]{"apocDevice", "rpocDevice"};
					CLdapEntry oCLdapEntry = ((DServer) m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", sTagId, vObjectClass, oHash);
					nTotalCnt++;				

                    // The next blank-TagId row gets the tag above every tag written so far. A row
                    // that supplies its own TagId in update mode sets sTagId to that value. For
                    // example, after row tag 50 above the generated tags, the next blank-TagId
                    // row gets 51.
                    {
                        // A TagId cell that isn't an integer throws here. The entry for that row
                        // has already been created, and the outer catch stops the import.
                        int nMaxTagId = int.Parse(sTagId);
                        nMaxTagId++;
                        sFreeTagId = Math.Max(int.Parse(sFreeTagId), nMaxTagId).ToString();
                    }
					
					// The total is the number of data rows, without the header. For example, with
					// 4 used rows, row 3 reports 2 of 3.
					oFrm.updateProgress("Data Import", "RTPProxy Server", nRowCnt-1, nRow-1, oCLdapEntry.getDn());
				}

				if (oOEC != null)
				{
					// Example: with a starting MaxId of 10, sTagId starts at 11. Three added rows
					// use 11, 12 and 13 and leave sFreeTagId at 14, so MaxId is set to 12, and
					// UpdateCountInfo adds one and stores 13.
					oOEC.MaxId = int.Parse(sFreeTagId) - 2;
					// nTotalCnt was raised once per imported row. For example, 5 existing entries
					// plus 3 rows gives 8, which is set as 7 and stored as 8.
					oOEC.TotalCount = nTotalCnt - 1;
					// This is reached only when the loop finishes. After an exception, rows
					// already written stay in the directory but the counter is not updated.
					oOEC.UpdateCountInfo();
				}

				//Text Progress Clean.....
				oFrm.updateCategoryProgress("Import", "Call");

				Trace.WriteLine("###### ImportRTPProxyServer End");
			}
			catch(Exception e)
			{
				// Any failure is logged and shown to the user instead of being passed to the
				// caller.
				Trace.WriteLine(e.ToString());
				oFrm.ExceptionMessageBox(e);
			}
		}

		/// <summary>
		/// Searches the phone number entries for an address of the phone-number type whose string
		/// equals sPhoneNumber. It returns the cmatTag of the last matching entry that has one, or
		/// "" if none does. The number is put into the filter as given.
		/// </summary>
		private string getPhoneNumberId(string sPhoneNumber)
		{
			try
			{
				string sFilter = "(&(cmatAddressT=" + ((int)AddressType.atPhoneNumber) + ")(cmatAddressString=" + sPhoneNumber + "))";
				ArrayList arrResult = ((DServer) m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM));

				string sTagId = "";

				for(int i = 0 ; i < arrResult.Count ; i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry) arrResult[i];

					if(oLdapEntry.Attributes.ContainsKey("cmatTag"))
					{
						sTagId = ((CAttribute) oLdapEntry.Attributes["cmatTag"]).Value;
					}
				}
				return sTagId;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Returns the first address or conference address entry whose cmatAddressString matches,
		/// or null if the search finds nothing.
		/// </summary>
		private CLdapEntry getAddressId(string sAddressString)
		{
			string sFilter = "(&(|(objectClass=cmocAddress)(objectClass=cmocConfAddress))(cmatAddressString=" + sAddressString + "))";
			ArrayList arrResult = ((DServer) m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));

			for(int i = 0 ; i < arrResult.Count ; i++)
			{
				CLdapEntry oLdapEntry = (CLdapEntry) arrResult[i];

				//Return AddressId
				return oLdapEntry;
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Splits a comma list into a table keyed by 0-based position. For example, "a,b" gives
		/// {0:"a", 1:"b"}, and "" gives {0:""}.
		/// </summary>
		private Hashtable parseTerminalAuth(string sVal)
		{
			Hashtable htAuth = new Hashtable();

			string[] vAuth = sVal.Split(',');
			
			for(int i = 0 ; i < vAuth.Length ; i++)
			{
				htAuth.Add(i, vAuth[i]);
			}
			
			return htAuth;
		}

		/// <summary>
		/// Each comma field is read as "id/password". Only pairs where both parts are non-empty and
		/// not "-1" are kept, under their original position, so keys can have gaps. For example,
		/// "u1/p1,,-1/x,u2/p2" gives keys 0 and 3. Parts after the second '/' are ignored.
		/// </summary>
		private Hashtable parseUserInfo(string sVal)
		{
			Hashtable htUserInfo = new Hashtable();

			string[] vField = sVal.Split(',');

			for(int i = 0 ; i < vField.Length ; i++)
			{
				UserInfo oInfo = new UserInfo();

				if(vField[i] != "")
				{
					string[] vValue = vField[i].Split('/');

					if(vValue.Length > 1 && vValue[0] != "" && vValue[1] != "" && vValue[0] != "-1" && vValue[1] != "-1")
					{
						oInfo.userID = vValue[0].ToString();
						oInfo.userPassword = vValue[1].ToString();

						htUserInfo.Add(i, oInfo);
					}
				}
			}

			return htUserInfo;
		}
		

		/// <summary>
		/// Adds one row to the import result list with the columns name, field, number, value and
		/// error. It also sets the shared bIsDevice flag to true.
		/// </summary>
		private void isDeviceCheckError(string sName, string sField, int n, string sValue, string sError, ExcelExportImport oFrm)
		{
			ListViewItem item1 = new ListViewItem(sName);

			item1.SubItems.Add(sField);
			item1.SubItems.Add(n.ToString());
			item1.SubItems.Add(sValue);						
			item1.SubItems.Add(sError);

			oFrm.m_oExlRstFrm.lvImportRst.Items.Add(item1);
			
			bIsDevice = true;
		}

		public string[] GetUrlToken(string sServerURL)
		{    
			try
			{
				//http://host:port [or http://host:port/]
				string sServerAddress = sServerURL.Replace("http://", "").Replace("[", "").Replace("]", "");
			
				//sServerAddress -> host:port [or host:port/]
				return sServerAddress.Split('/');			
			}
			catch(Exception)
			{
				return null;
			}
		}
	    
		public string GetHost(string sServerURL)
		{
			try
			{
				//http://host:port
				//return object[0] will be "host:port"...
				string[] vArray = GetUrlToken(sServerURL);
				return vArray[0];
			}
			catch(Exception)
			{
				return "";
			}
		}
	}

	/// <summary>
	/// Holds one id and password pair produced by parseUserInfo. Both fields default to "".
	/// </summary>
	public class UserInfo
	{
		public string userID = "";
		public string userPassword = "";
		public UserInfo()
		{
		}
	}
}
