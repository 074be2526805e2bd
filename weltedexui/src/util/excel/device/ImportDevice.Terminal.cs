/*
 * Imports terminal devices from the "terminal" worksheet of an Excel workbook into the LDAP
 * directory. Each data row creates one device entry, plus one terminal entry for each
 * comma-separated phone-number group. A terminal is created only if at least one of its numbers
 * resolves to an existing address entry, and each of those address entries is then linked back to
 * it. Names typed in the sheet are turned into directory IDs through lookup tables cached on the
 * import form. Success and failure counts are kept in member counters and shown on the result form
 * as rows are processed. New tag IDs come from an OrganizationEntryCounter, which is synced once
 * after all rows are done.
 */
using System;
using System.Collections;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using weltedex.ui.search;
using weltedex.comm;
using weltedex.ldap;
using weltedex.ui.util;
using weltedex.ui.util.excel;

namespace weltedex.ui.util.excel.device
{
	/// <summary>
	/// Device Import Class
	/// </summary>
	public partial class ImportDevice
	{
		#region method - ImportTerminal()
		/// <summary>
		/// ImportTerminal()
		/// </summary>
		/// <param name="oWB"></param>
		/// <param name="oFrm"></param>
		public void ImportTerminal(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			// The start time is kept so the total import duration can be traced when the method
			// ends.
			System.Diagnostics.Trace.WriteLine("###### ImportTerminal Start");
			DateTime startTime = DateTime.Now;
			this.m_oFrm = oFrm;
			Worksheet oWS = null;

			// The row and column counts come from the sheet's UsedRange, so row 1 is taken to be
			// the header and data is read from row 2 through nSRowNum.
			int nSRowNum = 0;
			int nSColNum = 0;
			int nRowCnt = 0;

			try
			{
				oWS = (Worksheet)oWB.Worksheets.get_Item("terminal");
				nSRowNum = oWS.UsedRange.Rows.Count;				// 시트의 전체 행 갯수			
				nSColNum = oWS.UsedRange.Columns.Count;				// 시트의 전체 열 갯수
				// Data row count, without the header. For example, a used range of 11 rows gives
				// 10 input rows.
				nRowCnt = ( nSRowNum - 1 );
			}
			catch(Exception exz)
			{
				// If the workbook has no "terminal" sheet, or its used range can't be read, the
				// method returns at once. Nothing is counted and the progress display is not
				// updated.
				return;
			}
			// The header range runs from column A to the letter of the last used column. Every
			// data row is later read over the same span, so cell index nCol lines up with
			// strHeader[nCol].
			string sSEndCol = ExcelCommon.getExcelHeader(nSColNum);		// 마지막 열문자 구하기
			Excel.Range objRange0 =  oWS.get_Range("A1", sSEndCol+"1");	
			// Value2 of a multi-cell range is a 2-D array; ConvertToStringArray flattens it into
			// one string per column.
			System.Array oHeader = (System.Array)objRange0.Cells.Value2;	// System.Array타입으로 cell 
			string[] strHeader = ExcelCommon.ConvertToStringArray(oHeader);	// Excel Header Row를 String Array로 만듬

			// These per-row working values are declared once outside the loop and reset at the top
			// of each row, so nothing carries over from the previous row.
			string[] arrCells=null;
			bool bIsAdd = false;
			
//**************************************************************************************************
// Device
// 변수
//**************************************************************************************************
			string sDeviceName = "";			// [필수]터미널명
			string sDeviceDesc = "";			// 터미널 설명
			string sModelName = "";				// 모델명
			string sCmSigProtocol = "";			// Call Manager 시그널링 프로토콜
			string sAutoReg = "";				// 터미널 자동 등록 여부
			string sMacAddr = "";				// MAC 주소
			string sIpVersion = "";				// IP Version
			string sIPAddr = "";				// IP 주소
			string sCmSigPort = "";				// Call Manager 시그널링 포트
			string sPhoneNum = "";				// 전화번호
			string sModelType = "";				// 모델 종류 - Device Type(Phone or CTI Device)
			string sGroupPath = "";				// 그룹 경로
			string sDevicePool = "";			// 디바이스 풀
			string sLocation = "";				// 로케이션
			string sNetworkDomain = "";			// 터미널 네트워크 도메인
			string sCmRTPProxyRequired = "";	// RTPProxy 필요 여부
			string sCmTerminalAuth = "";		// 디바이스 인증
			string sCmUserInfo = "";			// 로그인 정보
			string sDeviceProfile = "";			// 프로파일
			string sPartitionAccessList = "";	// 파티션 접근 권한 리스트
			string sDefaultPhoneNum = "";		// 터미널에 등록된 전화번호중 기본 번호
			string sCallManager = "";			// 다운로드용 콜 매니저 정보
			string sAARPartitionAccessList = "";// AAR 파티션 접근 권한
			string sVersion = "";				// 버전
			
			// nFunction ends up in apatModelT on the device. nTerminalType ends up in
			// cmatTerminalT on each terminal and also decides whether the ring-tone set is stored.
			// Both keep these defaults unless a ModelType cell is present.
			int nFunction = 99;		// IP 전화기 : 3, 그 외 : 4
			int nTerminalType = 1;		// 일반터미널 : 1, 가상 터미널 : 2, IP 전화기 : 3, IP 단말 : 11
			int nPort = 0;
			int nIntCallMgrSigProtocol = 0;
			int nIntAutoReg = 0;
			bool bIsCTI = false;
			bool bIsIPPhone = false;

			// 해시테이블 선언
			Hashtable htDeviceAttr = new Hashtable();
			// htUserInfoList and htCallList are keyed by the zero-based index of the comma group
			// in PhoneNum. Entry t therefore applies to the t-th terminal of the row.
			Hashtable htUserInfoList = new Hashtable();
			Hashtable htCallList = new Hashtable();
			// otgCallList collects the ring-tone settings as "internal=..&external=..".
			// otgAddressList is only scratch space while a GroupPath is turned into an ou= chain.
			StringBuilder otgCallList = new StringBuilder();
			StringBuilder otgAddressList = new StringBuilder();
			
			// sContainerDn is where the device entry goes, and stays empty unless a GroupPath is
			// given. sDeviceDn is the device path used inside each terminal's cmatOwner value.
			string sContainerDn = "";
			string[] arrPhoneNum = null;
			string[] arrDefaultPhoneNum = null;
			string[] sAddressPartition = null;		// Address에서 사용중인 파티션 정보
			// arrPhoneNum collects the DN of each terminal created for the row, indexed by comma
			// group. Later these DNs become the device's cmatTerminalRef values.
			string sDeviceDn = "";

			// 엑셀 값 매핑용 ID 목록 로드
			if (m_oFrm.htBellList.Count == 0) m_oFrm.htBellList = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocBell)", Common.GetSearchBaseDnText(Common.PATH_BELL), "cn", "apatBellId");
			// Each lookup table maps an entry's cn to one of its ID attributes (bell ID, port
			// capacity, tag). A table is loaded from LDAP only while it is empty, so later imports
			// in the same form reuse the cached values.
			if (m_oFrm.htPort.Count == 0) m_oFrm.htPort = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocModel)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_MODEL), "cn", "apatPortCapacity");
			if (m_oFrm.htDevicePool.Count == 0)  m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL), "cn", "apatTag");
			if (m_oFrm.htLocation.Count == 0)  m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS), "cn", "apatTag");
			if (m_oFrm.htDeviceProfile.Count == 0)  m_oFrm.htDeviceProfile = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=apocDevProfile)", Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE), "cn", "apatTag");
			if (m_oFrm.htCallClass.Count == 0)  m_oFrm.htCallClass = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocCallClass)", Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES), "cn", "cmatTag");
			if (m_oFrm.htPartition.Count == 0)  m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");
			
			// Shows the input row count, along with the current success and failure totals, before
			// any row is processed.
			oFrm.m_oExlRstFrm.lbDevInputVal.Text = nRowCnt.ToString();
			oFrm.m_oExlRstFrm.lbDevSuccVal.Text = nSuccessDeviceCount.ToString();
			oFrm.m_oExlRstFrm.lbDevFailVal.Text = nFailDeviceCount.ToString();

			 //** OrganizationEntryCounter class  
			OrganizationEntryCounter oOrgEntCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES);
			// New device tags start one above the highest apatTag the counter reports, and new
			// terminal tags one above its highest terminal ID.
			string sCmTag = Convert.ToString(oOrgEntCounter.MaxId+1);  			
			string sCmatTag = Convert.ToString(oOrgEntCounter.TerminalMaxId+1);	
			// sNextCmTag and sNextCmatTag hold the next free tag across rows. After each creation
			// they become max(current, used + 1). So if MaxId is 41, the first device gets 42 and
			// the next row starts at 43. If a sheet-supplied TagId of 100 is used instead, the
			// next row starts at 101.
			string sNextCmTag = sCmTag, sNextCmatTag = sCmatTag;
		
			// Rows are numbered as in Excel, from 2 (first data row) to the last used row. Each
			// row is wrapped in its own try block, so an exception skips only that row.
			for(int nSRow=2; nSRow<=nSRowNum; nSRow++)
			{
				try  
				{
					// The flag is set on every row, whatever the row's outcome.
					oFrm.m_bIsDeviceImport = true;
//** ----------------------------------------------------------------------------------------------                
// Device Attribute Load
// ----------------------------------------------------------------------------------------------                
// 엑셀 한줄씩 값 불러오기
					Excel.Range objRange1 =  oWS.get_Range("A"+nSRow, sSEndCol+nSRow);	
					System.Array objArray = (System.Array)objRange1.Cells.Value2;	// System.Array타입으로 cell 
					arrCells = ExcelCommon.ConvertToStringArray(objArray);	// ArrayList를 String Array로 변환
					bIsAdd = false;
					// Each row starts from the running next-free tags. A TagId or TerminalId cell
					// may then override them.
					sCmTag = sNextCmTag;
					sCmatTag = sNextCmatTag;

					// The cell values are reset to empty so that a blank cell in this row leaves
					// the field unset, instead of keeping the last row's value.
					sDeviceName = "";		
					sDeviceDesc = "";		
					sModelName = "";		
					sCmSigProtocol = "";	
					sAutoReg = "";		
					sMacAddr = "";	
					sIpVersion = "";		
					sIPAddr = "";	
					sCmSigPort = "";			
					sPhoneNum = "";				
					sModelType = "";
					sGroupPath = "";
					sDevicePool = "";
					sLocation = "";
					sNetworkDomain = "";
					sCmRTPProxyRequired = "";
					sCmTerminalAuth = "";
					sCmUserInfo = "";
					sDeviceProfile = "";
					sPartitionAccessList = "";
					sDefaultPhoneNum = "";
					sCallManager = "";
					sAARPartitionAccessList = "";
					sVersion = "";

					// The type defaults go back to general terminal (type 1, function 99), with no
					// ports, for each row.
					nFunction = 99;
					nTerminalType = 1;
					nPort = 0;
					bIsCTI = false;
					bIsIPPhone = false;
				
					// The per-row tables and builders are emptied. htUserInfoList and htCallList
					// may be replaced by parsed tables further down.
					htDeviceAttr.Clear();
					htUserInfoList.Clear();
					htCallList.Clear();
					if(otgCallList.Length > 0) otgCallList.Remove(0, otgCallList.Length);
					if(otgAddressList.Length > 0) otgAddressList.Remove(0, otgAddressList.Length);

					sContainerDn = "";

					arrPhoneNum = null;
					arrDefaultPhoneNum = null;
					sAddressPartition = null;
					// The device path defaults to the base devices path. A GroupPath cell may
					// replace it with a deeper ou= path.
					sDeviceDn = Common.PATH_DEVICES;
//** ----------------------------------------------------------------------------------------------                
// Check NecessaryColumn null
// 필수 컬럼을 null 체크  
// ----------------------------------------------------------------------------------------------                
					for(int nCol=0; nCol<strHeader.Length; nCol++)
					{
						// 열단위 값이 비어있지 않을 때 로그매핑 정보에서 LDAP 칼럼명 불러오기
						if (arrCells[nCol] != "")
						{
							// Columns are matched by header text, so the column order in the sheet
							// is free, except where one column reads another's value. Unknown
							// headers are ignored.
							switch(strHeader[nCol])
							{
								case "TagId":
									// Outside add mode, the sheet's TagId is used as the device
									// apatTag. bIsAdd records that a tag came from the sheet,
									// which turns off the automatic tag increments later on.
									if (!Common.EXCEL_MODE.Equals(Common.EXCEL_IMPORT_MODE_ADD)) // Add Mode가 아닐 경우에만 Excel 값 넣어줌
									{
										bIsAdd = true;
										sCmTag = arrCells[nCol];
									} 
									break;
								case "TerminalId":
									if (!Common.EXCEL_MODE.Equals(Common.EXCEL_IMPORT_MODE_ADD)) // Add Mode가 아닐 경우에만 Excel 값 넣어줌
									{
										bIsAdd = true;
										sCmatTag = arrCells[nCol];
									} 
									break;
								case "DeviceName":
									sDeviceName = arrCells[nCol];
									break;
								case "DeviceDesc":
									sDeviceDesc = arrCells[nCol];
									break;
								// The model name AP-VP350 is stored as AP-VP350MCU. The stored
								// name is then used for the port-capacity lookup and for the
								// apatModel DN.
								case "ModelName":
									sModelName = arrCells[nCol];
									if(sModelName.CompareTo("AP-VP350") == 0) {
										sModelName = "AP-VP350MCU";
									}
									break;
								case "SignalingProtocol":
									// A non-numeric value is reported through isDeviceCheckError,
									// and `continue` moves on to the next column. The row as a
									// whole is judged later through bIsDevice.
									if(!Common.IsNumeric(arrCells[nCol])) {
										isDeviceCheckError("Device", strHeader[nCol], nSRow, arrCells[nCol], Common.FAIL_NUMBER_CHECK, oFrm);
										continue;
									}
									// "1" stays 1. Any other number, such as 0 or 3, becomes 2.
									if(arrCells[nCol].Equals("1")) {
										nIntCallMgrSigProtocol = 1;
										sCmSigProtocol = nIntCallMgrSigProtocol.ToString();
									} else {
										nIntCallMgrSigProtocol = 2;
										sCmSigProtocol = nIntCallMgrSigProtocol.ToString();
									}
									break;
								case "AutoReg":
									// TRUE or 2 becomes "2", and FALSE or 1 becomes "1". Any other
									// text is kept upper-cased and still written to cmatRegT,
									// apatRegT and the address entries.
									sAutoReg = arrCells[nCol].ToUpper();
									if(sAutoReg.Equals("TRUE") || sAutoReg.Equals("2")) {
										nIntAutoReg = 2;
										sAutoReg = nIntAutoReg.ToString();
									} else if(sAutoReg.Equals("FALSE") || sAutoReg.Equals("1")) {
										nIntAutoReg = 1;
										sAutoReg = nIntAutoReg.ToString();
									}
									break;
								case "MacAddr":
									sMacAddr = arrCells[nCol];
									break;
								case "IpVersion":
									// Only the values 4 and 6 pass; anything else is reported as a
									// version error.
									if(!Common.IsNumeric(arrCells[nCol])) {
										isDeviceCheckError("Device", strHeader[nCol], nSRow, arrCells[nCol], Common.FAIL_NUMBER_CHECK, oFrm);
										continue;
									}
									if(arrCells[nCol] != "4" && arrCells[nCol] != "6") {
										isDeviceCheckError("Device", strHeader[nCol], nSRow, arrCells[nCol], Common.FAIL_VERSION_CHECK, oFrm);
										continue;
									}
									sIpVersion = arrCells[nCol];
									break;
								case "IpAddr":
									sIPAddr = arrCells[nCol];
									break;
								case "SignalingPort":
									if(!Common.IsNumeric(arrCells[nCol])) {
										isDeviceCheckError("Device", strHeader[nCol], nSRow, arrCells[nCol], Common.FAIL_NUMBER_CHECK, oFrm);
										continue;
									}
									sCmSigPort = arrCells[nCol];
									break;
								case "PhoneNum":
									sPhoneNum = arrCells[nCol];
									break;
								case "ModelType":
									// ModelType is read in column order, so a ModelName column
									// must come before it for the general IP-phone check to see
									// the model. Without that, "IPPhone" always gives type 3. Any
									// value other than IPPhone gives function 4, type 2.
									if(arrCells[nCol].CompareTo("IPPhone") == 0) {
										nFunction = 3;											// IP 전화기
										if(sModelName.CompareTo(Common.MN_GENERAL_IP_PHONE) == 0) {
											nTerminalType = 11;									// IP 단말
										} else {
											nTerminalType = 3;									// IP 전화기
										}
									} else {
										nFunction = 4;											// Function - 가상전화기 타입
										nTerminalType = 2;										// Terminal Type - 가상 터미널 타입 (0x00000002)
									}
									break;
								case "GroupPath":
									sGroupPath = arrCells[nCol];
									// Example: "\Seoul\Sales" splits into "", "Seoul", "Sales".
									// Walking backwards and skipping the empty part gives
									// "ou=Sales,ou=Seoul," + PATH_DEVICES, with the deepest group
									// first as a DN needs.
									string[] sCategoryList = sGroupPath.Split('\\');		// 단말 그룹경로 분할
									// A GroupPath of just "\" means the top level, so the default
									// path is kept.
									if(!sGroupPath.Equals("\\")) {
										for(int nTag=(sCategoryList.Length-1); nTag>=0; nTag--) {
											if(sCategoryList[nTag] != "") {
												otgAddressList.Append(string.Concat("ou=", sCategoryList[nTag], ","));
											}
										}
										sContainerDn = otgAddressList.ToString() + Common.PATH_DEVICES;		// 단말 그룹경로
										sDeviceDn = otgAddressList.ToString() + Common.PATH_DEVICES;		// ldap 단말 그룹경로
										otgAddressList.Remove(0, otgAddressList.Length);
									} else {
										sDeviceDn = Common.PATH_DEVICES;
									}
									break;
								case "DevicePool":			// DevicePool - cmatTag를 cn과 매핑해서 가져감
									sDevicePool = arrCells[nCol];
									// A device pool name found in the lookup is replaced by its
									// apatTag. A name not found is passed through unchanged.
									if(m_oFrm.htDevicePool.ContainsKey(sDevicePool)) {
										sDevicePool = m_oFrm.htDevicePool[sDevicePool].ToString();
									}
									break;
								case "Location":			// Location
									sLocation = arrCells[nCol];
									if(m_oFrm.htLocation.ContainsKey(sLocation)) {
										sLocation = m_oFrm.htLocation[sLocation].ToString();
									}
									break;
								case "NetworkDomain":
									sNetworkDomain = arrCells[nCol];
									break;
								case "RTPProxyRequired":
									sCmRTPProxyRequired = arrCells[nCol].ToUpper();
									break;
								case "TerminalAuth":
									sCmTerminalAuth = arrCells[nCol].ToUpper();
									// The value is upper-cased before parsing. The parsed table
									// gives one authentication flag per comma group index.
									htCallList = parseTerminalAuth(sCmTerminalAuth);
									break;
								case "UserInfo":
									sCmUserInfo = arrCells[nCol];
									// The parsed table holds one UserInfo per comma group index,
									// each carrying a user ID and password.
									htUserInfoList = parseUserInfo(sCmUserInfo);		// uid & userPassword
									break;
								case "DeviceProfile":			// Device Profile - cmatTag를 cn과 매핑해서 가져감
									sDeviceProfile = arrCells[nCol];
									if(m_oFrm.htDeviceProfile.ContainsKey(sDeviceProfile)) {
										sDeviceProfile = m_oFrm.htDeviceProfile[sDeviceProfile].ToString();
									}
									break;
								case "PartitionAccessList":	// Calling Search Space - cmatTag를 cn과 매핑해서 가져감
									sPartitionAccessList = arrCells[nCol];
									if(m_oFrm.htCallClass.ContainsKey(sPartitionAccessList)) {
										sPartitionAccessList = m_oFrm.htCallClass[sPartitionAccessList].ToString();
									}
									break;
								case "DefaultPhoneNum":
									sDefaultPhoneNum = arrCells[nCol];
									// DefaultPhoneNum is split by commas so that entry t matches
									// comma group t of PhoneNum.
									arrDefaultPhoneNum = sDefaultPhoneNum.Split(',');				// ,로 분할
									break;
								case "InternalCall":
									// The four ring-tone columns append to one string joined by
									// "&", in column order. Example: "internal=3&external=5". A
									// name missing from htBellList adds an empty value.
									if(otgCallList.Length > 0) otgCallList.Append("&");
									string sInternalCall = (String)m_oFrm.htBellList[arrCells[nCol]];
									otgCallList.Append(string.Concat("internal=", sInternalCall));
									break;
								case "ExternalCall":
									if(otgCallList.Length > 0) otgCallList.Append("&");
									string sExternalCall = (String)m_oFrm.htBellList[arrCells[nCol]];
									otgCallList.Append(string.Concat("external=", sExternalCall));
									break;
								case "InternalForwardedCall":
									if(otgCallList.Length > 0) otgCallList.Append("&");
									string sInternalForwardedCall = (String)m_oFrm.htBellList[arrCells[nCol]];
									otgCallList.Append(string.Concat("internal.forwarded=", sInternalForwardedCall));
									break;
								case "ExternalForwardedCall":
									if(otgCallList.Length > 0) otgCallList.Append("&");
									string sExternalForwardedCall = (String)m_oFrm.htBellList[arrCells[nCol]];
									otgCallList.Append(string.Concat("external.forwarded=", sExternalForwardedCall));
									break;
								case "CallManager":				// Call Manager
									sCallManager = arrCells[nCol];
									break;
								case "AddressPartition":		// Address에서 사용중인 파티션 정보, 다중 파티션 사용 가능
									// Comma groups match those of PhoneNum. Inside a group, '/'
									// separates one partition name per port number.
									sAddressPartition = arrCells[nCol].Split(',');			// ,로 분할
									break;
								case "AARPartitionAccessList":	// AAR 파티션 접근 권한 - cmatTag를 cn과 매핑해서 가져감
									sAARPartitionAccessList = arrCells[nCol];
									if(m_oFrm.htCallClass.ContainsKey(sAARPartitionAccessList)) {
										sAARPartitionAccessList = m_oFrm.htCallClass[sAARPartitionAccessList].ToString();
									}
									break;
								case "Version":				// Version
									sVersion = arrCells[nCol];
									break;
							}
						}
					}
							
					// try-catch가 여러 곳에 분산되어 있어서 잘못된 행이 있으면 그 다음 행은 처리가 되지 않으므로
					// 배열의 수 체크하는 함수 isDeviceCheckError()를 추가
					if(bIsDevice) {												// 리턴값으로 판단 => 잘못된 행
						// bIsDevice is a member flag set when a column check fails. The row is
						// counted as failed, the flag is cleared for the next row, and no entries
						// are created.
						nFailDeviceCount++;
						oFrm.m_oExlRstFrm.lbDevFailVal.Text = nFailDeviceCount.ToString();
						bIsDevice = false;
						oFrm.updateProgress("Data Import", "Terminal", (nSRowNum-1), (nSRow-1), "Data import failed.");
						continue;
					}

					// The number of ports fixes how many terminal DNs the row can hold. A model
					// missing from htPort leaves nPort at 0.
					if(bIsIPPhone) {
						nPort = 1;														// IPPhone은 포트 갯수 1이다.
					} else {
						if(m_oFrm.htPort.ContainsKey(sModelName)) {
							nPort = int.Parse(m_oFrm.htPort[sModelName].ToString());	// 모델에 따른 포트 갯수
						}
					}

					//포트 갯수를 모델 리스트에서 뽑아와서 Device에서 사용하는 전화기 갯수를 표시해준다.
					arrPhoneNum = new string[nPort];										
						
					// 다중 전화번호 저장
					string[] sPhoneNumSplit = sPhoneNum.Split(',');							// ,로 분할
					// Outside add mode, with tags from the sheet, TerminalId holds one terminal
					// tag per comma group, joined by "/". For example, "5/6" gives tag 5 to the
					// first terminal and 6 to the second.
					string[] sCmatTagSplit = null;
					if(!Common.EXCEL_MODE.Equals(Common.EXCEL_IMPORT_MODE_ADD) && bIsAdd) 	// Add Mode가 아닐 경우에는 엑셀에 cmocTag을 직접 넣어줌
					{
						sCmatTagSplit = sCmatTag.Split('/');								// cmatTag별 분할 - Excel로 정보 보여줄 때 /로 해서 보여줬음
					}
					
					// The terminal attribute table and lists are reused across comma groups and
					// cleared at the start of each group.
					Hashtable _attrs = new Hashtable();

					ArrayList lo_STagIdList = new ArrayList();
					ArrayList cmatTagList = new ArrayList();
					ArrayList cmatAddressStringList = new ArrayList();

					// These two lists gather every resolved address across all groups of the row.
					// They become the device's cmatAddressId and cmatAddressString.
					ArrayList alCmatExistTag = new ArrayList();							// 기존 계정 Tag ID
					ArrayList alCmatExistAddress = new ArrayList();						// 기존 계정 전화번호
					
					// One pass per comma group of PhoneNum, each building one terminal. Example:
					// "1001/1002,2001" gives a first terminal with addresses 1001 and 1002 and a
					// second with 2001. The index t is also used to read the matching entry of
					// AddressPartition, DefaultPhoneNum, UserInfo and TerminalAuth, so those
					// columns must have at least as many groups.
					for(int t=0; t<sPhoneNumSplit.Length; t++)
					{
						_attrs.Clear();
						lo_STagIdList.Clear();
						cmatTagList.Clear();
						cmatAddressStringList.Clear();

						if(!bIsIPPhone) {
							// ***********************************																
							// 전체 전화번호
							// ***********************************
							if(sPhoneNumSplit[t].Length > 0)							// 입력한 값이 있을 때
							{
								// Each '/' part is one port's number. Part phoneNum is paired with
								// the same part of the group's partition list.
								string[] arrNum = sPhoneNumSplit[t].Split('/');		// 각 포트의 전화번호
								string[] sAddressPartitionSplit = null;
								
								// An empty partition group leaves sAddressPartitionSplit null, so
								// the numbers in this group are looked up by number alone.
								if (sAddressPartition != null)
								{
									if (!sAddressPartition[t].Equals(""))
									{
										sAddressPartitionSplit = sAddressPartition[t].Split('/');		// 각 포트의 주소에서 사용중인 파티션
									}
								}
							
								for(int phoneNum=0; phoneNum<arrNum.Length; phoneNum++) 
								{
									CLdapEntry loEntry = null;
									// Without a partition, the number is looked up in the form's
									// cached number-to-entry table. A number not in the cache
									// gives null and is skipped.
									if (sAddressPartitionSplit == null || sAddressPartitionSplit[phoneNum].Equals(""))
									{
										loEntry =  (CLdapEntry)oFrm.htPhoneNum[arrNum[phoneNum]];					// 단말 입력 폰번호만으로 검색
									}
									else
									{
										// With a partition, its name is mapped to the partition
										// cmatTag. The directory is then searched for an address
										// with that partition ID and number, and the first result
										// is used.
										string strPartitionId = m_oFrm.htPartition[sAddressPartitionSplit[phoneNum]].ToString();
										// The number is escaped, so characters such as * or ( in a
										// sheet cell are matched literally and do not change the
										// filter.
										string strFilter = "(&(cmatPartitionId=" + strPartitionId + ")" + "(cmatAddressString=" + EscapeLdapFilterValue(arrNum[phoneNum]) + ")" + "(objectClass=CMOCADDRESS))";
										ArrayList addressListTemp = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM));
										loEntry = (CLdapEntry)addressListTemp[0];
									}

									// A found address adds its tag and number to the terminal's
									// own lists and to the device-wide lists.
									if(loEntry != null)
									{
										string sTempAddrTag = ((CAttribute)loEntry.Attributes["cmatTag"]).Value; 
										string sTempAddrNum = ((CAttribute)loEntry.Attributes["cmatAddressString"]).Value; 
										
										cmatTagList.Add(sTempAddrTag);
										cmatAddressStringList.Add(sTempAddrNum);
										
										alCmatExistTag.Add(sTempAddrTag);
										alCmatExistAddress.Add(sTempAddrNum);
									}
								}
							
								// The address attributes are added only when at least one number
								// resolved. cmatTagList.Count also decides further down whether
								// the terminal is created at all.
								if(cmatTagList.Count > 0)
								{
									_attrs.Add("cmatAddressId", new CAttribute("cmatAddressId", cmatTagList, false));
								}
								
								if(cmatAddressStringList.Count > 0)
								{
									_attrs.Add("cmatAddressString", new CAttribute("cmatAddressString", cmatAddressStringList, false));
								}
							}
						
							// ***********************************																
							// 기본 전화번호
							// ***********************************	
							string sDefaultPhoneNumber = "";
							// The default number for group t is used only when that entry exists
							// and is non-empty.
							if(arrDefaultPhoneNum != null) 
							{
								if(arrDefaultPhoneNum[t].Length > 0)	
								{
									if(arrDefaultPhoneNum[t] != "")
									{
										sDefaultPhoneNumber = arrDefaultPhoneNum[t];
									}							
								}
							}
							
							if(sDefaultPhoneNumber != "") 
							{
								// The default number is stored only when it is in the cached
								// number table. Its address tag is stored next to the number
								// itself.
								if(oFrm.htPhoneNum.ContainsKey(sDefaultPhoneNumber))
								{
									CLdapEntry loEntry =  (CLdapEntry)oFrm.htPhoneNum[sDefaultPhoneNumber];
									string sDefAddrTag = ((CAttribute)loEntry.Attributes["cmatTag"]).Value;
									_attrs.Add("cmatDefAddressId", new CAttribute("cmatDefAddressId", sDefAddrTag, false));
									_attrs.Add("cmatDefAddressString", new CAttribute("cmatDefAddressString", sDefaultPhoneNumber, false));
								}				
							}
							
							// ***********************************																
							// 로그인 정보 - userID & userPassword
							// ***********************************
							if(htUserInfoList != null) {
								if(htUserInfoList.Count > 0) {
									ArrayList uidList = new ArrayList();
									ArrayList userPasswordList = new ArrayList();
								
									// The user info entry is fetched by group index. A missing
									// index gives null and adds nothing.
									UserInfo temp = (UserInfo)htUserInfoList[t];

									if(temp != null) {
										// "-1" or an empty string in either the ID or the password
										// means no login, and neither attribute is written.
										if (temp.userID != "-1" && temp.userPassword != "-1"
											&& temp.userID != "" && temp.userPassword != "")
										{
											uidList.Add(temp.userID);
											_attrs.Add("uid", new CAttribute("uid", uidList, false));			// ***** LDAP 표준 스키마는 아니지만 그냥 uid로 사용합니다.
											userPasswordList.Add(temp.userPassword);
											_attrs.Add("userPassword", new CAttribute("userPassword", userPasswordList, false));
										}
									}
								}
							}

							// ***********************************																
							// 단말 인증 여부 - boolean
							// ***********************************
							if(htCallList != null) {
								if(htCallList.Count > 0) {
									ArrayList cmatTermAuthList = new ArrayList();
								
									// The authentication flag for group t is upper-cased again and
									// stored as cmatIsUseAuthByTerm. If there are fewer flags than
									// groups, the cast gives null and upper-casing it throws,
									// which skips the whole row.
									string sSsTemp = (string)htCallList[t];
									sSsTemp = sSsTemp.ToUpper();
								
									cmatTermAuthList.Add(sSsTemp);
									_attrs.Add("cmatIsUseAuthByTerm", new CAttribute("cmatIsUseAuthByTerm", cmatTermAuthList, false));
								}
							}
						}
						
						// ***********************************																
						// IP 주소
						// ***********************************
						if(sIPAddr != "")
						{
							// IsValidIPAddress returns the IP version. IPv4 is stored as typed in
							// both attributes. IPv6 keeps the typed form in cmatUserInputIp and
							// the expanded form in cmatIp. Any other result still adds both
							// attributes, with empty lists.
							Int32 nIpVersion = Common.IsValidIPAddress(sIPAddr);
							ArrayList listUserInputIp = new ArrayList();
							ArrayList listIp = new ArrayList();
							if(nIpVersion == 4)
							{
								listUserInputIp.Add(sIPAddr);
								listIp.Add(sIPAddr);
							}
							else if(nIpVersion == 6)
							{
								listUserInputIp.Add(sIPAddr);
								listIp.Add(Common.expandIpv6Addr(sIPAddr));
							}
							
							_attrs.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", listUserInputIp, false));
							_attrs.Add("cmatIp", new CAttribute("cmatIp", listIp, false));							
						}

						// ***********************************																										
						// Call Mananget
						// ***********************************	
						if(sCallManager != "") _attrs.Add("cmatRegCM", new CAttribute("cmatRegCM", sCallManager, false));

						// ***********************************																
						// 모델 이름
						// ***********************************
						if(sModelName != "") _attrs.Add("apatModelName", new CAttribute("apatModelName", sModelName, false));

						// ***********************************																
						// 소유자 이름
						// ***********************************
						if(sDeviceName != "") _attrs.Add("cmatOwnerName", new CAttribute("cmatOwnerName", sDeviceName, false));

						// ***********************************																
						// 소유자
						// ***********************************
						_attrs.Add("cmatOwner", new CAttribute("cmatOwner", string.Concat("apatTag=",sCmTag, ",", sDeviceDn), false));

						// ***********************************																
						// 자동 등록
						// ***********************************
						if(sAutoReg != "") _attrs.Add("cmatRegT", new CAttribute("cmatRegT", sAutoReg, false));

						// ***********************************																
						// IP Version
						// ***********************************
						if(sIpVersion != "") _attrs.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", sIpVersion, false));

						// ***********************************																
						// Call Manager Call Signaling Protocol
						// ***********************************
						if(sCmSigProtocol != "") _attrs.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", sCmSigProtocol, false));

						// ***********************************																
						// MAC 주소
						// ***********************************	
						if(sMacAddr != "") _attrs.Add("cmatMac", new CAttribute("cmatMac", sMacAddr, false));

						// ***********************************																
						// Call Manager Call Signaling Port
						// ***********************************
						if(sCmSigPort != "") _attrs.Add("cmatSipPort", new CAttribute("cmatSipPort", sCmSigPort, false));

						// ***********************************																
						// 네트워크 도메인
						// ***********************************
						if(sNetworkDomain != "") _attrs.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", sNetworkDomain, false));

						// ***********************************																
						// 외부 RTP 리소스 사용 여부
						// ***********************************
						if(sCmRTPProxyRequired != "") _attrs.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", sCmRTPProxyRequired, false));

						// ***********************************																
						// Device Pool
						// ***********************************
						if(sDevicePool != "") _attrs.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", sDevicePool, false)); else _attrs.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));

						// ***********************************																
						// Location
						// ***********************************
						if(sLocation != "") _attrs.Add("apatLocationId", new CAttribute("apatLocationId", sLocation, false));

						// ***********************************																
						// Device Profile
						// ***********************************
						if(sDeviceProfile != "") _attrs.Add("apatDevProfileId", new CAttribute("apatDevProfileId", sDeviceProfile, false)); else _attrs.Add("apatDevProfileId", new CAttribute("apatDevProfileId", "1", false));

						// ***********************************																
						// Calling Search Space
						// ***********************************
						if(sPartitionAccessList != "") _attrs.Add("cmatCallClassId", new CAttribute("cmatCallClassId", sPartitionAccessList, false));

						// ***********************************																
						// Ring Tone Embedded
						// ***********************************
						if(nTerminalType == 3 && otgCallList.Length > 0) _attrs.Add("cmatBellSet", new CAttribute("cmatBellSet", otgCallList.ToString(), true));

						// ***********************************																
						// AAR 파티션 접근 권한
						// ***********************************
						if(sAARPartitionAccessList != "") _attrs.Add("cmatAARPAId", new CAttribute("cmatAARPAId", sAARPartitionAccessList, false));
						
						// ***********************************																
						// Excel Import with cmTag
						// ***********************************
						if(!Common.EXCEL_MODE.Equals(Common.EXCEL_IMPORT_MODE_ADD) && bIsAdd) {
							if(sDeviceName.CompareTo("홍길동-test") == 0) {
								System.Diagnostics.Trace.WriteLine("sTerminalIdSplit.Length : " + sCmatTagSplit.Length.ToString());
								System.Diagnostics.Trace.WriteLine("sTerminalIdSplit[t] : " + sCmatTagSplit[t]);
							}
							sCmatTag = sCmatTagSplit[t];
						}

						// Before this point the terminal has received cmatOwner as
						// "apatTag=<device tag>,<device path>", which points at the device created
						// later for this row. When the pool or profile was blank, "1" was used
						// instead. The bell set was stored only for type 3.
						_attrs.Add("cmatTerminalT", new CAttribute("cmatTerminalT", nTerminalType.ToString(), true));
						// cmatTag is the terminal's naming attribute. In add mode it is the
						// running counter. Otherwise it is the group's part of TerminalId.
						_attrs.Add("cmatTag", new CAttribute("cmatTag", sCmatTag, true));
						
						// A terminal is created only when the row passed its checks and at least
						// one address resolved. Otherwise the else branch reports a failed import
						// for this group, but the device entry is still created below.
						if(!bIsDevice && cmatTagList.Count > 0) {
							CLdapEntry loCE=((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_TERMINAL), "cmatTag", sCmatTag, "cmocTerminal", _attrs);
							// The new terminal's numeric tag is kept so it can be written as
							// cmatTerminalId on each linked address entry.
							lo_STagIdList.Add(int.Parse(sCmatTag));
							// The row-spanning next terminal tag moves past the tag just used,
							// even when that tag came from the sheet.
							sNextCmatTag = Math.Max(int.Parse(sNextCmatTag), int.Parse(sCmatTag) + 1).ToString();
							System.Diagnostics.Trace.WriteLine("###### Terminal cmatTag=" + sCmatTag);
	
							// In add mode, or when no tags came from the sheet, the next group's
							// terminal takes the following tag number within the same row.
							if(Common.EXCEL_MODE.Equals(Common.EXCEL_IMPORT_MODE_ADD) || !bIsAdd) {
								int nCmTag = int.Parse(sCmatTag);
								nCmTag += 1;
								sCmatTag = nCmTag.ToString();
							}
							// The terminal DN is kept at its group index. Index t must be below
							// the model's port count nPort, otherwise the assignment throws and
							// the row is skipped.
							arrPhoneNum[t] = loCE.getDn();

							// ***********************************																
							// Device 홈에...전화기 Link 정보
							// ***********************************
							String[] strCmTagSplit = null;
							// The partition names for group t are split again so each linked
							// address is found in the same partition used when it was resolved.
							if(sAddressPartition != null && sAddressPartition[t] != "") {
								strCmTagSplit = sAddressPartition[t].Split('/');					// '/'로 분할
							}
							
							if(!bIsIPPhone) {
								for(int k=0; k<cmatTagList.Count; k++) {
									Hashtable htAddInfo = new Hashtable();
									// Each resolved address gets the new terminal's ID and, if one
									// was given, the registration setting, written as multi-valued
									// attributes.
									if(lo_STagIdList.Count > 0) htAddInfo.Add("cmatTerminalId", new CAttribute("cmatTerminalId", lo_STagIdList, false));
									if(sAutoReg.CompareTo("") != 0) htAddInfo.Add("cmatRegT", new CAttribute("cmatRegT", sAutoReg, false));
									string sPortEntryDn = "";
									// Without a partition, the address DN is built from its tag
									// under the phone-number path. With one, the address is
									// searched by partition ID and tag.
									if(strCmTagSplit == null || strCmTagSplit[k] == "") {
										sPortEntryDn = string.Concat("cmatTag=", cmatTagList[k], ",", Common.PATH_PHONE_NUM);
									} else {
										// Here index k counts resolved addresses, while the
										// partition parts are indexed by port. The two line up
										// only when every number in the group resolved.
										string strPartitionId = m_oFrm.htPartition[strCmTagSplit[k]].ToString();
										string strFilter = "(&(cmatPartitionId=" + strPartitionId + ")" + "(cmatTag=" + cmatTagList[k] + ")" + "(objectClass=CMOCADDRESS))";
										ArrayList addressListTemp = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM));
										CLdapEntry loEntry = (CLdapEntry)addressListTemp[0];
										sPortEntryDn = loEntry.getDn();
									}
									((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(Common.GetSearchBaseDnText(sPortEntryDn), htAddInfo);
								}
							}
						} else {
							// No address in this group resolved, so no terminal is created. The
							// progress view shows a failure for this row, but the failure count is
							// not increased.
							oFrm.updateProgress("Data Import", "Terminal", (nSRowNum-1), (nSRow-1), "Data import failed.");
						}
					} // Phone Num 관련 FOR문
				
					// ***********************************																
					// 단말 속성 - apatModel, apatIpAddress
					// ***********************************
					string sAApatModel = "";
					// The model reference is a DN under the device model path, built from the
					// model name, including the AP-VP350MCU mapping. It is added even when the
					// model name is empty.
					sAApatModel = string.Concat("cn=", sModelName, ",", Common.PATH_DEVICE_MODEL);			// 단말 모델명
					htDeviceAttr.Add("apatModel", new CAttribute("apatModel", sAApatModel, true));

					ArrayList cmatTerminalRefList = new ArrayList();
					
					// Only groups that produced a terminal hold a DN, so the null slots are
					// skipped when building cmatTerminalRef.
					for(int i=0; i<arrPhoneNum.Length; i++)
					{
						if(arrPhoneNum[i] != null)
						{
							cmatTerminalRefList.Add(arrPhoneNum[i]);
						}
					}

					
					if(sVersion != "")
					{
						htDeviceAttr.Add("apatVersion", new CAttribute("apatVersion", sVersion, true));
					}
					
					if(sIPAddr != "")
					{
						htDeviceAttr.Add("apatIpAddress", new CAttribute("apatIpAddress", sIPAddr, true));
					}

					if (cmatTerminalRefList.Count > 0)
					htDeviceAttr.Add("cmatTerminalRef",new CAttribute("cmatTerminalRef", cmatTerminalRefList, true));

					// The device lists every address resolved in all groups of the row, in the
					// order they were found.
					if(alCmatExistTag.Count > 0)
					{
						htDeviceAttr.Add("cmatAddressId",new CAttribute("cmatAddressId", alCmatExistTag, false));
					}

					if(alCmatExistAddress.Count > 0)
					{
						htDeviceAttr.Add("cmatAddressString",new CAttribute("cmatAddressString", alCmatExistAddress, false));
					}

					// The device pool, location, profile and calling search space use the same
					// resolved IDs as the terminals. Pool and profile fall back to "1" when blank.
					if(sDevicePool != "") htDeviceAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", sDevicePool, false)); else htDeviceAttr.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
					if(sLocation != "") htDeviceAttr.Add("apatLocationId", new CAttribute("apatLocationId", sLocation, false));
					if(sDeviceProfile != "") htDeviceAttr.Add("apatDevProfileId", new CAttribute("apatDevProfileId", sDeviceProfile, false)); else htDeviceAttr.Add("apatDevProfileId", new CAttribute("apatDevProfileId", "1", false));
					if(sPartitionAccessList != "") htDeviceAttr.Add("cmatCallClassId", new CAttribute("cmatCallClassId", sPartitionAccessList, false));
					if(sCmSigPort != "") htDeviceAttr.Add("apatSigPort", new CAttribute("apatSigPort", sCmSigPort, false));
					if(sDeviceDesc != "") htDeviceAttr.Add("description", new CAttribute("description", sDeviceDesc, false));
					if(sAutoReg != "") htDeviceAttr.Add("apatRegT", new CAttribute("apatRegT", sAutoReg, false));
					// apatTag names the device entry, and cn takes the sheet's DeviceName.
					htDeviceAttr.Add("apatTag", new CAttribute("apatTag", sCmTag, true));
					htDeviceAttr.Add("cn", new CAttribute("cn", sDeviceName, true));
					htDeviceAttr.Add("apatModelT", new CAttribute("apatModelT", nFunction.ToString(), false));
			
					// Without a GroupPath, the device goes under the base devices path.
					if (sContainerDn == "")
						sContainerDn = Common.GetSearchBaseDnText(Common.PATH_DEVICES);

					// 공백만 있는 엔트리 생성 방지
					sContainerDn = sContainerDn.Replace(" ", Common.SPACE);

					// The device entry carries both object classes, apocDevice and cmocDevice.
					string[] strObjectClassName = {"apocDevice", "cmocDevice"};
					if(!bIsDevice) {
						// The device is created under the group container, keyed by apatTag, with
						// everything gathered in htDeviceAttr.
						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(sContainerDn, "apatTag", sCmTag, strObjectClassName, htDeviceAttr);
						System.Diagnostics.Trace.WriteLine("###### Device apatTag=" + sCmTag + ", cn=" + sDeviceName);
						// The next free device tag moves past the tag just used. For example,
						// after using tag 100 from the sheet, the next row starts at 101 if that
						// is higher.
						sNextCmTag = Math.Max(int.Parse(sNextCmTag), int.Parse(sCmTag) + 1).ToString();
				
						nSuccessDeviceCount++;
						oFrm.m_oExlRstFrm.lbDevSuccVal.Text = nSuccessDeviceCount.ToString();
						
						// In add mode, or without sheet tags, the local tag is bumped as well. The
						// progress display is refreshed only on every 50th row, to limit UI
						// updates.
						if(Common.EXCEL_MODE.Equals(Common.EXCEL_IMPORT_MODE_ADD) || !bIsAdd) {
							int nCmTag = int.Parse(sCmTag);
							nCmTag += 1;
							sCmTag = nCmTag.ToString();
						}
						
						// process bar 속도에 영향
						if(nSRow%50 == 0)
							oFrm.updateProgress("Data Import", "Terminal", (nSRowNum-1), (nSRow-1), oEntry.getDn());

					} else {
						// This branch runs when bIsDevice was set during terminal handling. The
						// row is counted as failed and the flag cleared.
						nFailDeviceCount++;
						oFrm.m_oExlRstFrm.lbDevFailVal.Text = nFailDeviceCount.ToString();
						bIsDevice = false;
						oFrm.updateProgress("Data Import", "Terminal", (nSRowNum-1), (nSRow-1), "Data import failed.");
					}
				}
				catch(Exception ex) 
				{           
					// An exception on a row is traced and shown in a message box, and the loop
					// goes on with the next row. The failure count is not changed here.
					System.Diagnostics.Trace.WriteLine(ex.ToString());
					oFrm.ExceptionMessageBox(ex);
				} 
			}
			
			// Marks the device category of the import as finished in the progress display.
			oFrm.updateCategoryProgress("Import", "Device");
			DateTime endTime = DateTime.Now;
			TimeSpan execTime = endTime - startTime;
			System.Diagnostics.Trace.WriteLine("###### ImportTerminal End");
			System.Diagnostics.Trace.WriteLine("######################################");
			System.Diagnostics.Trace.WriteLine("###### Terminal Import Time :"+execTime);
			System.Diagnostics.Trace.WriteLine("######################################");
			// Writes the counter's tracked values back once all rows are done, so tag numbers
			// handed out during the import are recorded.
			if(oOrgEntCounter != null) { oOrgEntCounter.SyncAll(); }
		}

		#endregion

		/// <summary>
		/// LDAP 필터 값의 특수문자 이스케이프
		/// </summary>
		private static string EscapeLdapFilterValue(string sValue)
		{
			// A null value is returned as is.
			if (sValue == null) return sValue;
			StringBuilder sbValue = new StringBuilder();
			// Backslash, *, ( and ) and NUL have special meaning in an LDAP search filter. Each is
			// replaced by a backslash and its two-digit hex code, and all other characters are
			// copied unchanged. Example: "10*(" becomes "10\2a\28".
			foreach (char c in sValue)
			{
				switch (c)
				{
					case '\\': sbValue.Append("\\5c"); break;
					case '*': sbValue.Append("\\2a"); break;
					case '(': sbValue.Append("\\28"); break;
					case ')': sbValue.Append("\\29"); break;
					case '\0': sbValue.Append("\\00"); break;
					default: sbValue.Append(c); break;
				}
			}
			// An empty input gives an empty string.
			return sbValue.ToString();
		}
	}
}
