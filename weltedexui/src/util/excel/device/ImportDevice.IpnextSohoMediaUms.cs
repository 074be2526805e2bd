/*
 * Imports media server and UMS server device entries from an Excel workbook into the LDAP
 * directory, one worksheet per kind, as two parallel methods of the partial ImportDevice class.
 * Each method reads row 1 of its sheet as the header and every later row as one device. It maps
 * each non-empty cell, by its header text, to an LDAP attribute in a Hashtable and creates one
 * entry per row under the devices base DN. Tags come from an OrganizationEntryCounter for the
 * devices path: rows without a usable TagId take the next free number, and the counter's MaxId and
 * TotalCount are written back after the loop. The device pool, location and device profile name
 * tables live on the ExcelExportImport form, are loaded only while empty, and so are shared by
 * both methods and by later imports.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Npgsql;

using System.Diagnostics;
using System.Security.Principal;


using weltedex.ui.search;
using weltedex.ui.util.excel;
using weltedex.ui.util;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.device
{
	public partial class ImportDevice
	{

		/// <summary>
		/// Any failure after the sheet is opened is caught at the end of this method. Rows already
		/// created stay in the directory, and the counter is not written back.
		/// </summary>
		public void ImportIPNEXTSOHOMediaServer(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			try
			{

				System.Diagnostics.Trace.WriteLine("###### ImportIPNEXTSOHOMediaServer Start");
				m_oFrm = oFrm;

				// worksheet에 들어있는 항목 수를 파악하여 해당 엑셀의 정보를 excel 배열에 임시 저장한다.
				Excel.Worksheet sheet = null;
				int coloumns = 0;
				int rows = 0;
				int recordCount = 0;


				try
				{
					// Worksheets[name] throws when the workbook has no sheet of that name. The
					// catch below then returns without any progress update, so a workbook lacking
					// this sheet is skipped quietly.
					sheet = (Excel.Worksheet)oWB.Worksheets["soho media server"];
					rows = sheet.UsedRange.Rows.Count;
					coloumns = sheet.UsedRange.Columns.Count;

					recordCount = rows - 1;
				}
				catch (Exception)
				{
					// no sheet
					return;
				}

				//Excel 의 마지막 coloumn 에 해당 하는 Excel 문자열 획득.
				string last_column = ExcelCommon.getExcelHeader(coloumns - 1);
				// Row 1, from A to the last used column, gives the header names. Every data row is
				// read over the same span, so header index j and paramvalue index j refer to the
				// same column.
				Excel.Range last = sheet.get_Range("A1", last_column + "1");
				// Value2 of a range spanning several cells is a two-dimensional object array, but
				// for a single cell it is a scalar, so this cast needs at least two used columns.
				System.Array tmparr_header = (System.Array)last.Cells.Value2;
				string[] header = ExcelCommon.ConvertToStringArray(tmparr_header);

				string[] paramvalue = null;

				// The counter for the devices path supplies MaxId and TotalCount. With MaxId 10,
				// the first row without a sheet tag gets tag 11.
				OrganizationEntryCounter cnt = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
				string tagId = Convert.ToString((cnt.MaxId + 1));
				string counterTagId = tagId;
				int count = cnt.TotalCount;
				Boolean setFromExcel = false;

				string name = "";
				string model = "";
				string description = "";
				string ipv4 = "";
				string ipv6 = "";
				string model_type = "";
				string signal_port = "";
				string device_pool_display = "";
				string location_display = "";
				string device_profile_display = "";
				string auto_register = "";
				string mac_address = "";
				string sscp_status = "";
				string aposversion = "";
				string call_manager_props = "";
				string net_domain = "";
				string props = "";
				string mediatagId = "";


				// One Hashtable is reused for every row and cleared at the start of each.
				// Hashtable.Add throws on a repeated key, so two columns with the same header fail
				// on the first row that fills both, which ends the whole import through the outer
				// catch.
				Hashtable ht = new Hashtable();

				// The three name tables are cached on the form and fetched from LDAP only while
				// empty, passing cn and apatTag as the attribute names. A directory with no
				// entries of a kind is queried again on every call.
				if (m_oFrm.htDevicePool.Count == 0) m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");
				if (m_oFrm.htLocation.Count == 0) m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");
				if (m_oFrm.htDeviceProfile.Count == 0) m_oFrm.htDeviceProfile = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocDevProfile)", Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE), "cn", "apatTag");

				//주어진 record 만큼 검색
				for (int i = 2; i <= rows; i++)
				{
					// The flag is set again on every row, so it is already on when the first
					// record is handled.
					oFrm.m_bIsDeviceImport = true;

					Excel.Range currow = sheet.get_Range("A" + Convert.ToString(i), last_column + Convert.ToString(i));
					System.Array tmparr = (System.Array)currow.Cells.Value2;

					paramvalue = ExcelCommon.ConvertToStringArray(tmparr);
					setFromExcel = false;
					// Each row starts from the next free tag, and a TagId cell may replace it
					// below.
					tagId = counterTagId;

					//초기화
					name = "";
					model = "";
					description = "";
					ipv4 = "";
					ipv6 = "";
					model_type = "";
					signal_port = "";
					device_pool_display = "";
					location_display = "";
					device_profile_display = "";
					auto_register = "";
					mac_address = "";
					sscp_status = "";
					aposversion = "";
					call_manager_props = "";
					net_domain = "";
					props = "";
					mediatagId = "";
					// Resetting every variable and the table keeps values from the previous row
					// out of this one when a cell is empty.
					ht.Clear();


					//해더의 순서로 각각 처리
					for (int j = 0; j < header.Length; j++)
					{
						// Empty cells put nothing into the table, so that column contributes no
						// attribute to the entry.
						if (paramvalue[j] != "")
						{
							switch (header[j])
							{
								case "TagId":
									// In add mode the sheet's TagId is ignored and the counter tag
									// is used, so rows get consecutive numbers. In any other mode
									// the cell text becomes the tag and must parse as an integer
									// after the entry is created.
									if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
									{
										setFromExcel = true;
										tagId = paramvalue[j];
									}
									break;

								case "Name":
									name = paramvalue[j];
									// cn, apatModel and apatTag are the only attributes built with
									// true as the third CAttribute argument.
									ht.Add("cn", new CAttribute("cn", name, true));
									break;

								case "Model":
									model = paramvalue[j];
									ht.Add("apatModel", new CAttribute("apatModel", model, true));
									break;

								case "Description":
									description = paramvalue[j];
									ht.Add("description", new CAttribute("description", description, false));
									break;

								case "IPAddress":
									ipv4 = paramvalue[j];
									ht.Add("apatIpAddress", new CAttribute("apatIpAddress", ipv4, false));
									break;

								case "IPv6Address":
									ipv6 = paramvalue[j];
									ht.Add("apatIp6Address", new CAttribute("apatIp6Address", ipv6, false));
									break;

								case "ModelType":
									ArrayList aryModelType = new ArrayList();
									model_type = paramvalue[j];
									// The cell is split on '/' into a multi-valued attribute. For
									// example, "A/B" gives the two values A and B.
									string[] arrModelType = model_type.Split('/');
									for (int cnt1 = 0; cnt1 < arrModelType.Length; cnt1++)
									{
										aryModelType.Add(arrModelType[cnt1].ToString());
									}
									if (aryModelType.Count > 0) {
										ht.Add("apatModelT", new CAttribute("apatModelT", aryModelType, false));
									}
									break;

								case "SignalingPort":
									signal_port = paramvalue[j];
									ht.Add("apatSigPort", new CAttribute("apatSigPort", signal_port, false));
									break;

								case "DevicePool":
									device_pool_display = paramvalue[j];
									// The cell holds a display name that is looked up in the
									// cached table. A name not found there adds no attribute and
									// raises no error, so the row is still created without a pool.
									if (m_oFrm.htDevicePool.ContainsKey(device_pool_display))
									{
										string device_pool_dn = m_oFrm.htDevicePool[device_pool_display].ToString();
										ht.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", device_pool_dn, false));
									}
									break;

								case "Location":
									location_display = paramvalue[j];
									// Uses the same lookup as DevicePool, against the location
									// table, and unknown names are likewise dropped.
									if (m_oFrm.htLocation.ContainsKey(location_display))
									{
										string location_dn = m_oFrm.htLocation[location_display].ToString();
										ht.Add("apatLocationId", new CAttribute("apatLocationId", location_dn, false));
									}
									break;

								case "DeviceProfile":
									device_profile_display = paramvalue[j];
									// Uses the same lookup against the device profile table.
									if (m_oFrm.htDeviceProfile.ContainsKey(device_profile_display))
									{
										string profile_dn = m_oFrm.htDeviceProfile[device_profile_display].ToString();
										ht.Add("apatDevProfileId", new CAttribute("apatDevProfileId", profile_dn, false));
									}
									break;

								case "AutoRegistration":
									auto_register = paramvalue[j];
									ht.Add("apatRegT", new CAttribute("apatRegT", auto_register, false));
									break;

								case "MacAddress":
									mac_address = paramvalue[j];
									ht.Add("apatMac", new CAttribute("apatMac", mac_address, false));
									break;

								case "SscpStatus":
									sscp_status = paramvalue[j];
									ht.Add("apatSscpStatus", new CAttribute("apatSscpStatus", sscp_status, false));
									break;

								case "APOSVersion":
									aposversion = paramvalue[j];
									ht.Add("apatVersion", new CAttribute("apatVersion", aposversion, false));
									break;

								case "CallManagerProps":
									call_manager_props = paramvalue[j];
									ht.Add("apatProps", new CAttribute("apatProps", call_manager_props, false));
									break;

								// This header is matched by the attribute name itself rather than
								// by a label like the other columns. It is split on '/' like
								// ModelType.
								case "apatNetDomain":
									ArrayList aryNetDomain = new ArrayList();
									net_domain = paramvalue[j];
									string[] arrNetDomain = net_domain.Split('/');
									for (int cnt1 = 0; cnt1 < arrNetDomain.Length; cnt1++)
									{
										aryNetDomain.Add(arrNetDomain[cnt1].ToString());
									}
									if (aryNetDomain.Count > 0) {
										ht.Add("apatNetDomain", new CAttribute("apatNetDomain", aryNetDomain, false));
									}
									break;

								case "MediaProps":
									props = paramvalue[j];
									ht.Add("mdatProps", new CAttribute("mdatProps", props, false));
									break;
								case "MediaTagId":
									mediatagId = paramvalue[j];
									// Builds a DN reference from the cell. MediaTagId 7 gives
									// "apatTag=7," followed by the media profile path constant,
									// with the cell text inserted as written.
									string media_ref = "apatTag=" + mediatagId + "," + Common.PATH_MEDIA_PROFILES;
									ht.Add("mdatProfileRef", new CAttribute("mdatProfileRef", media_ref, false));
									break;
							}
						}
					}

					// apatTag is added after the column loop, and no case adds that key, so it
					// cannot collide with a sheet column.
					ht.Add("apatTag", new CAttribute("apatTag", tagId, true));

					string[] objArr = new string[] {
						"apocDevice",
						"mdocDevice"
					};

					// The entry goes under the devices base DN, named by apatTag with tagId as its
					// value, and carries both object classes. The counter update below runs only
					// after this call returns.
					CLdapEntry ent = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", tagId, objArr, ht);

                    count++;

                    // The next row without a TagId takes the tag above every tag written so far: a
                    // tag taken from the sheet may lie below or above the counter's.
                    {
                        int tagIdNum;

                        // With counterTagId 12, a row using 12 moves it to 13, a sheet tag 5
                        // leaves it at 13, and a sheet tag 20 raises it to 21. A non-numeric tag
                        // makes int.Parse throw after its entry already exists, which ends the
                        // import.
                        tagIdNum = int.Parse(tagId);
                        tagIdNum++;
                        counterTagId = Math.Max(int.Parse(counterTagId), tagIdNum).ToString();
                    }

                    // Progress is reported as record i-1 of rows-1, together with the new entry's
                    // DN.
                    oFrm.updateProgress("Data Import", "Media Server", rows - 1, i - 1, ent.getDn());
				}

				if (cnt != null)
				{
					// The counter is set from the loop state. With MaxId 10 at the start and three
					// untagged rows, tags 11 to 13 are used and counterTagId ends at 14. MaxId is
					// then set to 12, and TotalCount to the starting count plus two.
					cnt.MaxId = int.Parse(counterTagId) - 2;
					cnt.TotalCount = count - 1;
					cnt.UpdateCountInfo();
				}

				oFrm.updateCategoryProgress("Import", "Call");
				System.Diagnostics.Trace.WriteLine("###### ImportMediaServer End");
			}
			catch (Exception ne)
			{
				// Errors are traced with their full text and shown on the form. Rows handled
				// before the failure keep their entries.
				System.Diagnostics.Trace.WriteLine(ne.ToString());
				oFrm.ExceptionMessageBox(ne);
			}
		}

		/// <summary>
		/// Follows the same flow as the media server import, but reads the "soho ums server" sheet,
		/// writes umocDevice instead of mdocDevice, and takes UMSProps and UMSTagId in place of the
		/// media columns.
		/// </summary>
		public void ImportIPNEXTSOHOUMSServer(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			try
			{

				System.Diagnostics.Trace.WriteLine("###### ImportIPNEXTSOHOUMSServer Start");
				m_oFrm = oFrm;

				// worksheet에 들어있는 항목 수를 파악하여 해당 엑셀의 정보를 excel 배열에 임시 저장한다.
				Excel.Worksheet sheet = null;
				int coloumns = 0;
				int rows = 0;
				int recordCount = 0;


				try
				{
					// A missing sheet returns quietly here as well, so a workbook may hold either
					// sheet, both or neither.
					sheet = (Excel.Worksheet)oWB.Worksheets["soho ums server"];
					rows = sheet.UsedRange.Rows.Count;
					coloumns = sheet.UsedRange.Columns.Count;

					recordCount = rows - 1;
				}
				catch (Exception)
				{
					// no sheet
					return;
				}

				//Excel 의 마지막 coloumn 에 해당 하는 Excel 문자열 획득.
				string last_column = ExcelCommon.getExcelHeader(coloumns - 1);
				Excel.Range last = sheet.get_Range("A1", last_column + "1");
				System.Array tmparr_header = (System.Array)last.Cells.Value2;
				string[] header = ExcelCommon.ConvertToStringArray(tmparr_header);

				string[] paramvalue = null;

				// Both imports create entries under the same devices base DN, keyed by apatTag, so
				// their tags share one namespace.
				OrganizationEntryCounter cnt = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true);
				string tagId = Convert.ToString((cnt.MaxId + 1));
				string counterTagId = tagId;
				int count = cnt.TotalCount;
				Boolean setFromExcel = false;

				string name = "";
				string model = "";
				string description = "";
				string ipv4 = "";
				string ipv6 = "";
				string model_type = "";
				string signal_port = "";
				string device_pool_display = "";
				string location_display = "";
				string device_profile_display = "";
				string auto_register = "";
				string mac_address = "";
				string sscp_status = "";
				string aposversion = "";
				string call_manager_props = "";
				string net_domain = "";
				string props = "";
				string umstagId = "";


				Hashtable ht = new Hashtable();

				// Tables already loaded by an earlier import on the same form are reused, and only
				// empty ones are fetched.
				if (m_oFrm.htDevicePool.Count == 0) m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");
				if (m_oFrm.htLocation.Count == 0) m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");
				if (m_oFrm.htDeviceProfile.Count == 0) m_oFrm.htDeviceProfile = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocDevProfile)", Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE), "cn", "apatTag");

				//주어진 record 만큼 검색
				for (int i = 2; i <= rows; i++)
				{
					oFrm.m_bIsDeviceImport = true;

					Excel.Range currow = sheet.get_Range("A" + Convert.ToString(i), last_column + Convert.ToString(i));
					System.Array tmparr = (System.Array)currow.Cells.Value2;

					paramvalue = ExcelCommon.ConvertToStringArray(tmparr);
					setFromExcel = false;
					// As in the media import, this is the counter tag unless a TagId cell outside
					// add mode replaces it.
					tagId = counterTagId;

					//초기화
					name = "";
					model = "";
					description = "";
					ipv4 = "";
					ipv6 = "";
					model_type = "";
					signal_port = "";
					device_pool_display = "";
					location_display = "";
					device_profile_display = "";
					auto_register = "";
					mac_address = "";
					sscp_status = "";
					aposversion = "";
					call_manager_props = "";
					net_domain = "";
					props = "";
					umstagId = "";
					ht.Clear();


					//해더의 순서로 각각 처리
					for (int j = 0; j < header.Length; j++)
					{
						if (paramvalue[j] != "")
						{
							switch (header[j])
							{
								case "TagId":
									if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
									{
										setFromExcel = true;
										tagId = paramvalue[j];
									}
									break;

								case "Name":
									name = paramvalue[j];
									ht.Add("cn", new CAttribute("cn", name, true));
									break;

								case "Model":
									model = paramvalue[j];
									ht.Add("apatModel", new CAttribute("apatModel", model, true));
									break;

								case "Description":
									description = paramvalue[j];
									ht.Add("description", new CAttribute("description", description, false));
									break;

								case "IPAddress":
									ipv4 = paramvalue[j];
									ht.Add("apatIpAddress", new CAttribute("apatIpAddress", ipv4, false));
									break;

								case "IPv6Address":
									ipv6 = paramvalue[j];
									ht.Add("apatIp6Address", new CAttribute("apatIp6Address", ipv6, false));
									break;

								case "ModelType":
									ArrayList aryModelType = new ArrayList();
									model_type = paramvalue[j];
									string[] arrModelType = model_type.Split('/');
									for (int cnt1 = 0; cnt1 < arrModelType.Length; cnt1++)
									{
										aryModelType.Add(arrModelType[cnt1].ToString());
									}
									if (aryModelType.Count > 0) {
										ht.Add("apatModelT", new CAttribute("apatModelT", aryModelType, false));
									}
									break;

								case "SignalingPort":
									signal_port = paramvalue[j];
									ht.Add("apatSigPort", new CAttribute("apatSigPort", signal_port, false));
									break;

								case "DevicePool":
									device_pool_display = paramvalue[j];
									if (m_oFrm.htDevicePool.ContainsKey(device_pool_display))
									{
										string device_pool_dn = m_oFrm.htDevicePool[device_pool_display].ToString();
										ht.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", device_pool_dn, false));
									}
									break;

								case "Location":
									location_display = paramvalue[j];
									if (m_oFrm.htLocation.ContainsKey(location_display))
									{
										string location_dn = m_oFrm.htLocation[location_display].ToString();
										ht.Add("apatLocationId", new CAttribute("apatLocationId", location_dn, false));
									}
									break;

								case "DeviceProfile":
									device_profile_display = paramvalue[j];
									if (m_oFrm.htDeviceProfile.ContainsKey(device_profile_display))
									{
										string profile_dn = m_oFrm.htDeviceProfile[device_profile_display].ToString();
										ht.Add("apatDevProfileId", new CAttribute("apatDevProfileId", profile_dn, false));
									}
									break;

								case "AutoRegistration":
									auto_register = paramvalue[j];
									ht.Add("apatRegT", new CAttribute("apatRegT", auto_register, false));
									break;

								case "MacAddress":
									mac_address = paramvalue[j];
									ht.Add("apatMac", new CAttribute("apatMac", mac_address, false));
									break;

								case "SscpStatus":
									sscp_status = paramvalue[j];
									ht.Add("apatSscpStatus", new CAttribute("apatSscpStatus", sscp_status, false));
									break;

								case "APOSVersion":
									aposversion = paramvalue[j];
									ht.Add("apatVersion", new CAttribute("apatVersion", aposversion, false));
									break;

								case "CallManagerProps":
									call_manager_props = paramvalue[j];
									ht.Add("apatProps", new CAttribute("apatProps", call_manager_props, false));
									break;

								case "apatNetDomain":
									ArrayList aryNetDomain = new ArrayList();
									net_domain = paramvalue[j];
									string[] arrNetDomain = net_domain.Split('/');
									for (int cnt1 = 0; cnt1 < arrNetDomain.Length; cnt1++)
									{
										aryNetDomain.Add(arrNetDomain[cnt1].ToString());
									}
									if (aryNetDomain.Count > 0) {
										ht.Add("apatNetDomain", new CAttribute("apatNetDomain", aryNetDomain, false));
									}
									break;

								// UMSProps fills umatProps, taking the place of the media import's
								// mdatProps column.
								case "UMSProps":
									props = paramvalue[j];
									ht.Add("umatProps", new CAttribute("umatProps", props, false));
									break;
								case "UMSTagId":
									umstagId = paramvalue[j];
									// UMSTagId 3 gives "apatTag=3," followed by the UMS profile
									// path constant.
									string ums_ref = "apatTag=" + umstagId + "," + Common.PATH_UMS_PROFILES;
									ht.Add("umatProfileRef", new CAttribute("umatProfileRef", ums_ref, false));
									break;
							}
						}
					}

					ht.Add("apatTag", new CAttribute("apatTag", tagId, true));

					string[] objArr = new string[] {
						"apocDevice",
						"umocDevice"
					};

					// This is the same creation call as in the media import, apart from the object
					// class list.
					CLdapEntry ent = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", tagId, objArr, ht);

                    count++;

                    // The next row without a TagId takes the tag above every tag written so far.
                    {
                        int tagIdNum;

                        tagIdNum = int.Parse(tagId);
                        tagIdNum++;
                        // A sheet tag 20 with counterTagId 12 sets it to 21, so an untagged row
                        // after that gets 21.
                        counterTagId = Math.Max(int.Parse(counterTagId), tagIdNum).ToString();
                    }

                    oFrm.updateProgress("Data Import", "UMS Server", rows - 1, i - 1, ent.getDn());
				}

				if (cnt != null)
				{
					// Uses the same write-back as the media import: MaxId becomes counterTagId
					// minus two, and TotalCount becomes the running count minus one.
					cnt.MaxId = int.Parse(counterTagId) - 2;
					cnt.TotalCount = count - 1;
					cnt.UpdateCountInfo();
				}

				oFrm.updateCategoryProgress("Import", "Call");
				System.Diagnostics.Trace.WriteLine("###### ImportUMSServer End");
			}
			catch (Exception ne)
			{
				// Failures are traced and shown. Entries created before the failure are kept, and
				// the counter is left as it was.
				System.Diagnostics.Trace.WriteLine(ne.ToString());
				oFrm.ExceptionMessageBox(ne);
			}
		}

		}

	}
