/*
 * Exports SIP proxy server devices from the LDAP directory into a new Excel worksheet, and adds
 * two more sheets that carry only header rows, named "server" and "presence server".
 * exportSIPProxyServer searches for matching device entries, reads a few attributes from each
 * device, then loads the terminal entry that the device's cmatTerminalRef names and flattens its
 * attributes into one row of 36 text cells. Ids are turned into names through helpers of this
 * partial class: LoadDevicePool, LoadLocation, getCallClassName, LoadTranslation,
 * LoadAddressString and LoadInboundAccessRule. Each export method first stores the form in the
 * shared field m_oFrm, and the proxy export reports progress to that form per entry and once at
 * the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using XPTable.Events;
using XPTable.Models;
using XPTable.Sorting;

using weltedex.ldap;
using weltedex.comm;
using weltedex.share;
using Excel = Microsoft.Office.Interop.Excel;


namespace weltedex.ui.util.excel.device
{
public partial class ExportDevice {

	/// <summary>
	/// Every directory entry is handled in its own try block, so an entry that throws is traced,
	/// shown through oFrm.ExceptionMessageBox, and skipped, and the loop goes on with the next
	/// entry.
	/// </summary>
	public void exportSIPProxyServer(Excel.Workbook oWB, ExcelExportImport oFrm) {
    Trace.WriteLine("################### exportSIPProxyServer Start");

		// The form is kept in the class field m_oFrm, which the other export methods of this
		// partial class also set.
		m_oFrm = oFrm;

		// Passing Type.Missing for all arguments lets Excel use its defaults, so the new sheet
		// goes in before the active sheet.
		Excel._Worksheet m_oSheet1 = (Excel._Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

		// The sheet is looked up by the name that Add gave it, so the rows go to the sheet just
		// added.
		m_oSheet1 = (Excel._Worksheet)oWB.Worksheets[m_oSheet1.Name];

		// Row 1 holds the headers, and the order of the 36 columns here must match the order of
		// the cell writes for each entry further down.
		m_oSheet1.Cells[1, 1] = "TagId";
		m_oSheet1.Cells[1, 2] = "TerminalId";
		m_oSheet1.Cells[1, 3] = "Name";
		m_oSheet1.Cells[1, 4] = "Desc";
		m_oSheet1.Cells[1, 5] = "DevicePool";
		m_oSheet1.Cells[1, 6] = "Location";
		m_oSheet1.Cells[1, 7] = "SIPUserName";
		m_oSheet1.Cells[1, 8] = "SIPPassword";
		m_oSheet1.Cells[1, 9] = "LocalDomain";
		m_oSheet1.Cells[1, 10] = "NetworkDomain";
		m_oSheet1.Cells[1, 11] = "CalledNumber";
		m_oSheet1.Cells[1, 12] = "CallingNumber";
		m_oSheet1.Cells[1, 13] = "CallPriority";
		m_oSheet1.Cells[1, 14] = "SIPProxyServerList";
		m_oSheet1.Cells[1, 15] = "RTPProxyRequired";
		m_oSheet1.Cells[1, 16] = "UseLocalHostName";
		m_oSheet1.Cells[1, 17] = "UseUserName";
		m_oSheet1.Cells[1, 18] = "Register";
		m_oSheet1.Cells[1, 19] = "UseMusicOnHold";
		m_oSheet1.Cells[1, 20] = "NortelHold";
		m_oSheet1.Cells[1, 21] = "ExternalDevice";
		m_oSheet1.Cells[1, 22] = "AddressInfo";
		m_oSheet1.Cells[1, 23] = "PartitionAccessList";
		m_oSheet1.Cells[1, 24] = "CallingPartyPresentation";
		m_oSheet1.Cells[1, 25] = "CallerIDDN";
		m_oSheet1.Cells[1, 26] = "MonitoringFault";
		m_oSheet1.Cells[1, 27] = "UseP-AssertedIdentityHeader";
		m_oSheet1.Cells[1, 28] = "RegisterExpireTimeout";
		m_oSheet1.Cells[1, 29] = "DTMFRelay";
		m_oSheet1.Cells[1, 30] = "Version";
		m_oSheet1.Cells[1, 31] = "InboundAccessRule";
		m_oSheet1.Cells[1, 32] = "FailCallRedirection";
		m_oSheet1.Cells[1, 33] = "TargetIp";
		m_oSheet1.Cells[1, 34] = "TargetPort";
		m_oSheet1.Cells[1, 35] = "FailCause";
		m_oSheet1.Cells[1, 36] = "CIDUseFromHeader";
		// A1 to AJ1 covers exactly the 36 header columns, because AJ is column 36.
		m_oSheet1.get_Range("A1", "AJ1").Font.Bold = true;
		// Excel needs sheet names to be unique within a workbook, so this name can be set only
		// once per workbook.
		m_oSheet1.Name = "proxy server";
		
		/////////////////////////////////////////////
		//// 데이타를 만든다 ...

		StringBuilder strbldServerList = new StringBuilder();
		// Both builders are reused for every entry and cleared at the start of each iteration.
		StringBuilder strbldAddressInfo = new StringBuilder();

		// row counts the entries handled so far, and each entry is written to sheet row row + 1
		// because of the header. The first entry gives row 1 and goes to sheet row 2.
		int row = 0;
		// These per-entry values are declared outside the loop and reset to "" on each iteration,
		// so an attribute an entry lacks gives an empty cell and not the previous entry's value.
		string tag = "";
		string terminalRef = "";
		string name = "";
		string description = "";
		string dp_name = "";
		string l_name = "";
		string sip_id = "";
		string sip_pass = "";
		string local_domain = "";
		string use_local_domain = "";
		string use_user_reg = "";
		string p_assertion_id_header = "";
		string timer_expire_time = "";
		string net_domain = "";
		string ps_redirect = "";
		string ps_target_ip = "";
		string ps_target_port = "";
		string ps_cause_code ="";
		string call_priority = "";
		string rtp_proxy_required = "";
		string moh = "";
		string nortel = "";
		string device_type = "";
		string calledNumber = "";
		string callingNumber = "";
		string call_class = "";
		string cid_presentation = "";
		string cid_name_number = "";
		string monitoring_fault = "";
		string use_from_header = "";
		string registerString = "";
		string terminalId = "";
		string dtmf_relay = "";
		string version = "";
		string partition = "";

		// Only entries with object class cmocDevice and an apatModelT of 6 are exported.
		string ldsearchFilter = "(&(objectClass=cmocDevice)(apatModelT=6))";
		ArrayList searchEntries;

		// The search runs under the devices base DN, and every result is cast to CLdapEntry below.
		searchEntries = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory( ldsearchFilter, Common.GetSearchBaseDnText( Common.PATH_DEVICES ));

		for (int searchResultIdx = 0;  searchResultIdx < searchEntries.Count; searchResultIdx++)
		{
			try 
			{
				strbldServerList.Remove(0, strbldServerList.Length);
				strbldAddressInfo.Remove(0, strbldAddressInfo.Length);

				tag = "";
				terminalRef = "";
				name = "";
				description = "";
				dp_name = "";
				l_name = "";
				sip_id = "";
				sip_pass = "";
				local_domain = "";
				use_local_domain = "";
				use_user_reg = "";
				p_assertion_id_header = "";
				timer_expire_time = "";
				net_domain = "";
				ps_redirect = "";
				ps_target_ip = "";
				ps_target_port = "";
				ps_cause_code ="";
				call_priority = "";
				rtp_proxy_required = "";
				moh = "";
				nortel = "";
				device_type = "";
				calledNumber = "";
				callingNumber = "";
				call_class = "";
				cid_presentation = "";
				cid_name_number = "";
				monitoring_fault = "";
				use_from_header = "";
				registerString = "";
				terminalId = "";
				dtmf_relay = "";
				version = "";
				partition = "";

				// row is increased before any attribute is read, so an entry that throws still
				// uses up a row number and leaves that sheet row blank or partly filled.
				row ++;

				CLdapEntry item = (CLdapEntry)searchEntries[searchResultIdx];

				if (item.Attributes.ContainsKey("apatTag") == true)
				{
					tag = ((CAttribute)item.Attributes["apatTag"]).Value;
				}

				if (item.Attributes.ContainsKey("cn") == true)
				{
					name = ((CAttribute)item.Attributes["cn"]).Value;
				}

				if (item.Attributes.ContainsKey("description") == true)
				{
					description = ((CAttribute)item.Attributes["description"]).Value;
				}

				if (item.Attributes.ContainsKey("cmatTerminalRef") == true)
				{
					terminalRef = ((CAttribute)item.Attributes["cmatTerminalRef"]).Value;
				}

				if (item.Attributes.ContainsKey("apatDevicePoolId") == true)
				{
					// The id goes through int.Parse and back to a string, so "007" is looked up as
					// "7". A value that is not numeric throws FormatException, which the catch
					// below handles.
					int id = int.Parse(((CAttribute)item.Attributes["apatDevicePoolId"]).Value);

					dp_name = (string)LoadDevicePool(id.ToString());
				}

				if (item.Attributes.ContainsKey("apatLocationId") == true)
				{
					int id = int.Parse(((CAttribute)item.Attributes["apatLocationId"]).Value);

					l_name = (string)LoadLocation(id.ToString());
				}

				if (item.Attributes.ContainsKey("cmatCallClassId") == true)
				{
					int id = int.Parse(((CAttribute)item.Attributes["cmatCallClassId"]).Value);

					call_class = getCallClassName(id.ToString());
				}


				if (item.Attributes.ContainsKey("apatVersion") == true)
				{
					version = ((CAttribute)item.Attributes["apatVersion"]).Value;
				}

				// From here on most columns come from the terminal entry that cmatTerminalRef
				// points to, not from the device entry. Only tag, name, description, device pool,
				// location, call class and version come from the device.
				Hashtable Attrbules = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(
					Common.GetSearchBaseDnText(terminalRef)
					);

				if (Attrbules.ContainsKey("cmatTag") == true)
				{
					terminalId = ((CAttribute)Attrbules["cmatTag"]).Value;
				}

				// cProtocolProperty
				if (Attrbules.ContainsKey("cmatServerList") == true)
				{
					string serverList = ((CAttribute)Attrbules["cmatServerList"]).Value;

					string[] serverLt = serverList.Split(';');

					string ip = "";
					string port = "";
					string id = "";

					for(int i = 0; i < serverLt.Length; i++){
						CAttributeTokenizer pro = new CAttributeTokenizer(serverLt[i], "&");

						ip = pro.GetKeyByValue(
							"ip.input",
							"=");

						port = pro.GetKeyByValue(
							"port",
							"=");

						id = pro.GetKeyByValue(
							"id",
							"=");

						// Both branches normalise the values in the same way. The last server is
						// written without a trailing '/' so that the list has no empty final item.
						if(i == serverLt.Length -1 ){

							if(ip == "" || ip =="-1")
								ip = "-1";
							if(port == "" || port =="-1")
								port = "-1";
							if(id == "" || id =="-1")
								id = "-1";
							
							strbldServerList.Append(
								ip+","
								+port+","
								+id);
						}
						else
						{
							if(ip == "" || ip =="-1")
								ip = "-1";
							if(port == "" || port =="-1")
								port = "-1";
							if(id == "" || id =="-1")
								id = "-1";

							strbldServerList.Append(
								ip+","
								+port+","
								+id+"/");
						}
					}
				}

				if (Attrbules.ContainsKey("cmatProps") == true)
				{
					string propList = ((CAttribute)Attrbules["cmatProps"]).Value;

					// cmatProps is a single '&' list of key=value pairs holding the SIP account,
					// the domain, the register timer and the settings for redirecting failed
					// calls.
					CAttributeTokenizer propTz = new CAttributeTokenizer(propList, "&");

					sip_id =  propTz.GetKeyByValue(
						"ps.id", 
						"=");
						
					sip_pass =  propTz.GetKeyByValue(
						"ps.pass", 
						"=");

					local_domain = propTz.GetKeyByValue(
						"ps.local.domain", 
						"=");

					// Flag values are upper-cased, so "true" is exported as "TRUE" and the flag
					// columns are consistent however the directory stores them.
					use_local_domain = propTz.GetKeyByValue(
						"use.local.domain", 
						"=").ToUpper();

					use_user_reg = propTz.GetKeyByValue(
						"use.user.reg", 
						"=").ToUpper();

					p_assertion_id_header = propTz.GetKeyByValue(
						"use.passert", 
						"=").ToUpper();

					timer_expire_time = propTz.GetKeyByValue(
						"ps.exp.time", 
						"=");

					ps_redirect = propTz.GetKeyByValue(
						"fail.call.redirect", 
						"=").ToUpper();

					ps_target_ip = propTz.GetKeyByValue(
						"target.ip", 
						"=");

					ps_target_port = propTz.GetKeyByValue(
						"target.port", 
						"=");

					ps_cause_code = propTz.GetKeyByValue(
						"fail.cause", 
						"=");

					use_from_header = propTz.GetKeyByValue(
						"use.from",
						"=").ToUpper();

				}

				if (Attrbules.ContainsKey("cmatTranslation") == true)
				{
					string DnList = ((CAttribute)Attrbules["cmatTranslation"]).Value;

					CAttributeTokenizer cDNtz = new CAttributeTokenizer(DnList, "&");

					// Translation references are resolved to names through LoadTranslation only
					// when they are not empty, so a missing calling or called value stays an empty
					// cell.
					string calling = cDNtz.GetKeyByValue("calling", "=");
					if (calling.CompareTo("") != 0)
					{
					calling = LoadTranslation(calling);

					}

					string called = cDNtz.GetKeyByValue("called", "=");
					if (called.CompareTo("") != 0)
					{
						called = LoadTranslation(called);
					}

					// called goes to column 11 (CalledNumber) and calling to column 12
					// (CallingNumber).
					calledNumber = called;
					callingNumber = calling;
				}

				if(Attrbules.ContainsKey("cmatIsEnable") == true)
				{
					registerString = ((CAttribute)Attrbules["cmatIsEnable"]).Value;
				}

				if(Attrbules.ContainsKey("cmatCallPriority") == true)
				{
					call_priority = ((CAttribute)Attrbules["cmatCallPriority"]).Value;
				}

				if(Attrbules.ContainsKey("cmatIsUseRtpProxy") == true)
				{
					string useRtp = ((CAttribute)Attrbules["cmatIsUseRtpProxy"]).Value;
					rtp_proxy_required = useRtp.ToUpper();
				}

				if(Attrbules.ContainsKey("cmatNetDomainName") == true)
				{
					net_domain = ((CAttribute)Attrbules["cmatNetDomainName"]).Value;
				}

				if(Attrbules.ContainsKey("apatModelName") == true)
				{
					string modelName = ((CAttribute)Attrbules["apatModelName"]).Value;
					// The comparison is exact and case-sensitive, so a model name of "Nortel"
					// gives FALSE. An entry without apatModelName leaves the cell empty.
					if(modelName.CompareTo("nortel")==0)
					{
						nortel = "TRUE";
					}
					else
					{
						nortel = "FALSE";
					}
				}


				if(Attrbules.ContainsKey("cmatIsUseLocalMoh") == true)
				{
					string useLocalMoh = ((CAttribute)Attrbules["cmatIsUseLocalMoh"]).Value;
					moh = useLocalMoh.ToUpper();
				}

				if(Attrbules.ContainsKey("cmatIsExtDev") == true)
				{
					string extDev = ((CAttribute)Attrbules["cmatIsExtDev"]).Value;
					device_type = extDev.ToUpper();
				}

				if(Attrbules.ContainsKey("cmatRegAddressRef") == true)
				{
					// cmatRegAddressRef can hold several values. In each one, the part before the
					// first comma is split on '=' and the part after the '=' is passed to
					// LoadAddressString. A value whose first part has no '=' throws
					// IndexOutOfRangeException and skips the whole entry.
					ArrayList iaReg = ((CAttribute)Attrbules["cmatRegAddressRef"]).getValues();

					if(iaReg != null){

						string RegString = "";

						for (int i=0; i < iaReg.Count; i++)
						{
							RegString = (string)iaReg[i];

							string[] arrRegAddr = RegString.Split(',');

							string[] uvValue = arrRegAddr[0].Split('=');

							string[] strAddressInfo = LoadAddressString(uvValue[1]);

							// Each address is written as "a,b,c" from the three strings
							// LoadAddressString returns, with null second or third parts replaced
							// by "-1". Addresses are joined by '/', and the last one has no
							// trailing separator.
							if(i == iaReg.Count -1 ){

                if(strAddressInfo[1] == null)
                  strAddressInfo[1] = "-1";
                if(strAddressInfo[2] == null)
                  strAddressInfo[2] = "-1";

								strbldAddressInfo.Append(
									strAddressInfo[0]+","
									+strAddressInfo[1]+","
									+strAddressInfo[2]);
							}
							else
							{
							if(strAddressInfo[1] == null)
									strAddressInfo[1] = "-1";
								if(strAddressInfo[2] == null)
									strAddressInfo[2] = "-1";

								strbldAddressInfo.Append(
									strAddressInfo[0]+","
									+strAddressInfo[1]+","
									+strAddressInfo[2]+"/");
							}
						}
					}					
				}

				if(Attrbules.ContainsKey("cmatCIDShowT") == true)
				{
					cid_presentation = ((CAttribute)Attrbules["cmatCIDShowT"]).Value;
				}

				if(Attrbules.ContainsKey("cmatMyCID") == true)
				{
					cid_name_number = ((CAttribute)Attrbules["cmatMyCID"]).Value;
				}

				if(Attrbules.ContainsKey("cmatIsMonFault") == true)
				{
					monitoring_fault = ((CAttribute)Attrbules["cmatIsMonFault"]).Value;
				}

				if(Attrbules.ContainsKey("cmatDtmfRelayT") == true)
				{
					// The stored type is remapped for export: 1 becomes "0", 2 becomes "1", and
					// any other number becomes "2". A value that is not numeric throws and skips
					// the entry.
					int iDtmfRelay = int.Parse(((CAttribute)Attrbules["cmatDtmfRelayT"]).Value);
					if(iDtmfRelay == 1)
					{
						dtmf_relay = "0";
					}
					else if(iDtmfRelay == 2)
					{
						dtmf_relay = "1";
					}	
					else
					{
						dtmf_relay = "2";
					}
				}

				if(Attrbules.ContainsKey("cmatAccessRuleId") == true)
				{
					string parRef = ((CAttribute)Attrbules["cmatAccessRuleId"]).Value;
					// The access rule id is resolved to a name and exported in the
					// InboundAccessRule column.
					partition = LoadInboundAccessRule(parRef);
				}

				// Tag, terminal id, SIP user name, SIP password and caller ID go through
				// ExcelCommon.makeExcelTextData. All other columns are written as raw strings.
				m_oSheet1.Cells[row + 1, 1] = ExcelCommon.makeExcelTextData(tag);
				m_oSheet1.Cells[row + 1, 2] = ExcelCommon.makeExcelTextData(terminalId);
				m_oSheet1.Cells[row + 1, 3] = name;
				m_oSheet1.Cells[row + 1, 4] = description;
				m_oSheet1.Cells[row + 1, 5] = dp_name;
				m_oSheet1.Cells[row + 1, 6] = l_name;
				m_oSheet1.Cells[row + 1, 7] = ExcelCommon.makeExcelTextData(sip_id);
				m_oSheet1.Cells[row + 1, 8] = ExcelCommon.makeExcelTextData(sip_pass);
				m_oSheet1.Cells[row + 1, 9] = local_domain;
				m_oSheet1.Cells[row + 1, 10] = net_domain;
				m_oSheet1.Cells[row + 1, 11] = calledNumber;
				m_oSheet1.Cells[row + 1, 12] = callingNumber;
				m_oSheet1.Cells[row + 1, 13] = call_priority;
				m_oSheet1.Cells[row + 1, 14] = strbldServerList.ToString();
				m_oSheet1.Cells[row + 1, 15] = rtp_proxy_required;
				m_oSheet1.Cells[row + 1, 16] = use_local_domain;
				m_oSheet1.Cells[row + 1, 17] = use_user_reg;
				m_oSheet1.Cells[row + 1, 18] = registerString;
				m_oSheet1.Cells[row + 1, 19] = moh;
				m_oSheet1.Cells[row + 1, 20] = nortel;
				m_oSheet1.Cells[row + 1, 21] = device_type;
				m_oSheet1.Cells[row + 1, 22] = strbldAddressInfo.ToString();
				m_oSheet1.Cells[row + 1, 23] = call_class;
				m_oSheet1.Cells[row + 1, 24] = cid_presentation;
				m_oSheet1.Cells[row + 1, 25] = ExcelCommon.makeExcelTextData(cid_name_number);
				m_oSheet1.Cells[row + 1, 26] = monitoring_fault;
				m_oSheet1.Cells[row + 1, 27] = p_assertion_id_header;
				m_oSheet1.Cells[row + 1, 28] = timer_expire_time;
				m_oSheet1.Cells[row + 1, 29] = dtmf_relay;
				m_oSheet1.Cells[row + 1, 30] = version;
				m_oSheet1.Cells[row + 1, 31] = partition;
				m_oSheet1.Cells[row + 1, 32] = ps_redirect;
				m_oSheet1.Cells[row + 1, 33] = ps_target_ip;
				m_oSheet1.Cells[row + 1, 34] = ps_target_port;
				m_oSheet1.Cells[row + 1, 35] = ps_cause_code;
				m_oSheet1.Cells[row + 1, 36] = use_from_header;

				// Progress is reported as searchResultIdx + 1 out of the total number of search
				// results, together with the entry's DN. An entry that throws reports no progress.
				oFrm.updateProgress("Data Export", "SIP Proxy Server", searchEntries.Count, searchResultIdx + 1, item.getDn());
    			} catch (Exception e) {
	    			// The full exception text goes to the trace listeners before the form shows
	    			// it.
	    			Trace.WriteLine(e.ToString());
		    		oFrm.ExceptionMessageBox(e);
			    }
		}

		// The category progress is reported after the loop, even when the search returned no
		// entries.
		oFrm.updateCategoryProgress("Export", "Call");

    Trace.WriteLine("################### exportSIPProxyServer End");
  }

  /// <summary>
  /// Writes only the 19 header cells of the "server" sheet and renames the sheet. No directory
  /// search is made and no data rows are written.
  /// </summary>
  public void exportServer(Excel.Workbook oWB, ExcelExportImport oFrm) {
    Trace.WriteLine("################### exportServer Start");

		m_oFrm = oFrm;

		Excel._Worksheet m_oSheet1 = (Excel._Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

		// As with the proxy sheet, the sheet is looked up by the name that Add gave it.
		m_oSheet1 = (Excel._Worksheet)oWB.Worksheets[m_oSheet1.Name];

		m_oSheet1.Cells[1, 1] = "TagId";
		m_oSheet1.Cells[1, 2] = "TerminalId";
		m_oSheet1.Cells[1, 3] = "Name";
		m_oSheet1.Cells[1, 4] = "Desc";
		m_oSheet1.Cells[1, 5] = "DevicePool";
		m_oSheet1.Cells[1, 6] = "ModelName";
		m_oSheet1.Cells[1, 7] = "Location";
		m_oSheet1.Cells[1, 8] = "ServiceIpAddress";
		m_oSheet1.Cells[1, 9] = "ServiceControlPort";
		m_oSheet1.Cells[1, 10] = "ControlPort";
		m_oSheet1.Cells[1, 11] = "SessionCapacity";
		m_oSheet1.Cells[1, 12] = "PartyCapacity";
		m_oSheet1.Cells[1, 13] = "MacAddress";	
		m_oSheet1.Cells[1, 14] = "NetworkDomain";
		m_oSheet1.Cells[1, 15] = "Authentication";
		m_oSheet1.Cells[1, 16] = "UserId";
		m_oSheet1.Cells[1, 17] = "UserPassword";
		m_oSheet1.Cells[1, 18] = "EnableService";
		m_oSheet1.Cells[1, 19] = "Version";

		// A1 to S1 covers the 19 header columns, because S is column 19.
		m_oSheet1.get_Range("A1", "S1").Font.Bold = true;
		m_oSheet1.Name = "server";

    Trace.WriteLine("################### exportServer End");
  }


  /// <summary>
  /// Writes only the 15 header cells of the "presence server" sheet and renames the sheet. No data
  /// rows are written.
  /// </summary>
  public void exportPresenceServer(Excel.Workbook oWB, ExcelExportImport oFrm) {
    Trace.WriteLine("################### exportPresenceServer Start");

		m_oFrm = oFrm;

		Excel._Worksheet m_oSheet1 = (Excel._Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

		// The sheet is looked up by the name that Add gave it.
		m_oSheet1 = (Excel._Worksheet)oWB.Worksheets[m_oSheet1.Name];

		m_oSheet1.Cells[1, 1] = "TagId";
		m_oSheet1.Cells[1, 2] = "Name";
		m_oSheet1.Cells[1, 3] = "Desc";
		m_oSheet1.Cells[1, 4] = "ModelName";
		m_oSheet1.Cells[1, 5] = "DevicePool";
		m_oSheet1.Cells[1, 6] = "Location";
		m_oSheet1.Cells[1, 7] = "IpAddress";
		m_oSheet1.Cells[1, 8] = "ControlPort";
		m_oSheet1.Cells[1, 9] = "NetworkDomain";
		m_oSheet1.Cells[1, 10] = "UserInputIP";
		m_oSheet1.Cells[1, 11] = "HTTPPort";
		m_oSheet1.Cells[1, 12] = "HTTPID";
		m_oSheet1.Cells[1, 13] = "HTTPPassword";
		m_oSheet1.Cells[1, 14] = "HTTPAuth";
		m_oSheet1.Cells[1, 15] = "Version";

		// A1 to O1 covers the 15 header columns, because O is column 15.
		m_oSheet1.get_Range("A1", "O1").Font.Bold = true;
		m_oSheet1.Name = "presence server";

    Trace.WriteLine("################### exportPresenceServer End");
  }


}
}
