/*
 * Imports terminal groups and trunks from named worksheets of an Excel workbook into the server
 * node's LDAP directory. Each method reads row 1 as headers, then each later row, matches cells to
 * header text, fills attribute tables and creates entries, reporting each row to the form.
 * ImportDeviceGroup turns a backslash path into OU components and creates one OU entry per row.
 * ImportTrunk resolves names to ids through lookup tables cached on the form, creates a terminal
 * entry and a device entry per row, and writes its running tag ids back to an entry counter at the
 * end.
 */
using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Text;

using Microsoft.Win32;

using Excel = Microsoft.Office.Interop.Excel;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.search;
using weltedex.ui.util.excel;

namespace weltedex.ui.util.excel.device
{
  public partial class ImportDevice
  {

    /// <summary>
    /// Creates one OU entry per data row of the "terminal group" sheet. Any exception ends the
    /// loop, so later rows are not imported, while entries already created stay in the directory.
    /// </summary>
    public void ImportDeviceGroup(Excel.Workbook oWB, ExcelExportImport oFrm)
    {
      try
      {
        Trace.WriteLine("###### ImportDeviceGroup Start");

        // Stored on the instance before any row is read, so the rest of the partial class works
        // with the same form as this call.
        m_oFrm = oFrm;
        Excel.Worksheet oWS = null;
        int nRowCount = 0;
        int nColCount = 0;
        int nLastRowNum = 0;
        try
        {
          // A missing sheet makes the indexer throw, and the catch below then returns quietly,
          // with no progress or category update.
          oWS = (Excel.Worksheet)oWB.Worksheets["terminal group"];
          nRowCount = oWS.UsedRange.Rows.Count;
          nColCount = oWS.UsedRange.Columns.Count;
          // The used row count includes the header row, so this is the number of data rows, used
          // as the progress total. For example, 5 used rows give 4 data rows, reported as steps 1
          // to 4 by i - 1.
          nLastRowNum = nRowCount - 1;
        }
        catch (Exception ex0)
        {
          return;
        }

        // Header and row ranges both end at this column, so header index j lines up with cell j of
        // every row.
        string sLastCol = ExcelCommon.getExcelHeader(nColCount);
        Excel.Range oRng0 = oWS.get_Range("A1", sLastCol + "1");
        Array aHeader = (Array)oRng0.Cells.Value2;
        // Columns are matched by exact header text, so their order in the sheet does not matter
        // and unknown headers are ignored.
        string[] aHeaderStrArr = ExcelCommon.ConvertToStringArray(aHeader);

        // These buffers are reused across rows and reset at the top of each iteration, so values
        // from one row never leak into the next.
        string[] oRowData = null;
        string sGroupName = "";
        string sGroupDesc = "";
        string sGroupPath = "";
        string sPath = "";
        Hashtable htAttrs = new Hashtable();
        StringBuilder oGroupPathBuilder = new StringBuilder();

        // Row 1 holds the headers, so data starts at row 2 and runs through the last used row.
        for (int i = 2; i <= nRowCount; i++)
        {
          oFrm.m_bIsDeviceImport = true;

          // The whole row is read as one range, which keeps it to a single Excel call per row.
          Excel.Range oRng = oWS.get_Range("A" + i.ToString(), sLastCol + i.ToString());
          Array aData = (Array)oRng.Cells.Value2;
          oRowData = ExcelCommon.ConvertToStringArray(aData);

          sGroupName = "";
          sGroupDesc = "";
          sGroupPath = "";
          sPath = "";
          htAttrs.Clear();
          if (oGroupPathBuilder.Length > 0)
          {
            oGroupPathBuilder.Remove(0, oGroupPathBuilder.Length);
          }

          for (int j = 0; j < aHeaderStrArr.Length; j++)
          {
            // Empty cells are skipped, so a field left blank keeps its "" default. A blank Path
            // therefore leaves sGroupPath empty.
            if (oRowData[j] != "")
            {
              if (aHeaderStrArr[j] == "GroupName")
              {
                sGroupName = oRowData[j];
              }
              else if (aHeaderStrArr[j] == "GroupDesc")
              {
                sGroupDesc = oRowData[j];
                // Hashtable.Add throws on a duplicate key, so a second GroupDesc column would
                // raise an exception and end the whole import.
                htAttrs.Add("description", sGroupDesc);
              }
              else if (aHeaderStrArr[j] == "Path")
              {
                sPath = oRowData[j];
                // The path is written with backslashes and listed from the top level down. The
                // loop below reverses it, because the DN lists the innermost OU first.
                string[] aStr = sPath.Split('\\');
                // A lone backslash means the device root itself, so no OU components are added.
                if (sPath.Equals("\\"))
                {
                  sGroupPath = Common.PATH_DEVICES;
                }
                else
                {
                  // Traced: "a\b" splits to ["a","b"], and gives "ou=b," then "ou=a", so the
                  // result is "ou=b,ou=a" followed by PATH_DEVICES. "\a\b" splits to ["","a","b"],
                  // skips the empty first part and gives "ou=b,ou=a," followed by PATH_DEVICES.
                  for (int k = aStr.Length - 1; k >= 0; k--)
                  {
                    if (aStr[k] != "" && k == 0)
                      oGroupPathBuilder.Append("ou=" + aStr[k]);
                    else if (aStr[k] != "")
                      oGroupPathBuilder.Append("ou=" + aStr[k] + ",");
                  }
                  sGroupPath = oGroupPathBuilder.ToString() + Common.PATH_DEVICES;
                  // Cleared right away so the builder is empty if a later Path cell in the same
                  // row is processed.
                  oGroupPathBuilder.Remove(0, oGroupPathBuilder.Length);
                }
              }
            }
          }

          // Added after the column loop, so "st" is always present, even when GroupName is blank.
          htAttrs.Add("st", sGroupName);

          // Spaces in the group name are replaced with Common.SPACE before it becomes the entry's
          // name component. The parent DN is whatever the Path column produced.
          CLdapEntry oResult = ((DServer)m_oServerNode.DS).Ldap.createOUEntry(sGroupPath,
                                                                              sGroupName.Replace(" ", Common.SPACE),
                                                                              htAttrs);

          // A null result does not stop the loop; the row is reported as failed and the next row
          // is processed.
          if (oResult != null)
            oFrm.updateProgress("Data Import", "Terminal Group", nLastRowNum, i - 1, oResult.getDn());
          else
            oFrm.updateProgress("Data Import", "Terminal Group", nLastRowNum, i - 1, "Data import failed.");
        }

        // Reached only when every row has finished without an exception.
        oFrm.updateCategoryProgress("Import", "Device");

        Trace.WriteLine("###### ImportDeviceGroup End");
      }
      catch (Exception ex)
      {
        // Any exception from a row or a directory call lands here, so the remaining rows are
        // skipped and the error is shown to the user.
        Trace.WriteLine(ex.ToString());
        oFrm.ExceptionMessageBox(ex);
      }
    }

    /// <summary>
    /// Creates, for each data row of the "trunk" sheet, a terminal entry and a device entry linked
    /// to it. Each pair gets tag ids either generated from the stored maxima or, outside add mode,
    /// read from the row. The final maxima and total are written back through an
    /// OrganizationEntryCounter.
    /// </summary>
    public void ImportTrunk(Excel.Workbook oWB, ExcelExportImport oFrm)
    {
      try
      {
        Trace.WriteLine("###### ImportTrunk Start");

        m_oFrm = oFrm;
        Excel.Worksheet oWS = null;
        int nRowCount = 0;
        int nColCount = 0;
        int nLastRowNum = 0;
        try
        {
          oWS = (Excel.Worksheet)oWB.Worksheets["trunk"];
          nRowCount = oWS.UsedRange.Rows.Count;
          nColCount = oWS.UsedRange.Columns.Count;
          nLastRowNum = nRowCount - 1;
        }
        catch (Exception ex0)
        {
          // As with groups, a missing "trunk" sheet ends the method before any progress is
          // reported.
          return;
        }

        // The last column comes from the used column count less one. The header and every row span
        // the same columns, so index j still refers to the same column throughout.
        string sLastCol = ExcelCommon.getExcelHeader(nColCount - 1);
        Excel.Range oRng0 = oWS.get_Range("A1", sLastCol + "1");
        Array aHeader = (Array)oRng0.Cells.Value2;
        string[] aHeaderStrArr = ExcelCommon.ConvertToStringArray(aHeader);

        string[] oRowData = null;
        bool bIsId = false;
        string sTagId = "";
        string sTerminalId = "";
        string sName = "";
        string sDesc = "";
        string sSigP = "";
        string sNetP = "";
        string sIp = "";
        string sIpUser = "";
        string sPort = "";
        string sCalledNumber = "";
        string sCallingNumber = "";
        string sDTMF = "";
        string sCallPiority = "";
        string sMoh = "";
        string sNortel = "";
        string sRtp = "";
        string sExternal = "";
        string sMrbt = "";
        string sDevicePool = "";
        string sLocation = "";
        string sNetDomain = "";
        string sPal = "";
        string sCallingPresentation = "";
        string sCallerId = "";
        string sMonitoring = "";
        string sAarpal = "";
        string sKeepAlive = "";
        string sStatus = "";
        string sNoGenCdr = "";
        string sVersion = "";
        string sInboundAccess = "";
        string sFailCallRedirect = "";
        string sTargetIp = "";
        string sTargetPort = "";
        string sFailCause = "";
        string sKeepAliveMethod = "";
        string sKeepAliveTimeout = "";

        Hashtable htAttrs = new Hashtable();
        Hashtable htCAttrs = new Hashtable();

        StringBuilder oTranslationBuilder = new StringBuilder();
        StringBuilder oPropsBuilder = new StringBuilder();

        //-----------------------------
        // get name-id pairs
        //-----------------------------
        if (m_oFrm.htDevicePool.Count == 0)
          m_oFrm.htDevicePool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                          "(objectClass=cmocDevicePool)",
                                                          Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL),
                                                          "cn",
                                                          "apatTag");

        if (m_oFrm.htLocation.Count == 0)
          m_oFrm.htLocation = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                         "(objectClass=apocLocation)",
                                                         Common.GetSearchBaseDnText(Common.PATH_LOCATIONS),
                                                         "cn",
                                                         "apatTag");

        if (m_oFrm.htCallClass.Count == 0)
          m_oFrm.htCallClass = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                         "(objectClass=cmocCallClass)",
                                                         Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES),
                                                         "cn",
                                                         "cmatTag");

        if (m_oFrm.htTranslationRule.Count == 0)
          m_oFrm.htTranslationRule = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                               "(objectClass=cmocTranslationRuleSet)",
                                                               Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES),
                                                               "cn",
                                                               "cmatTag");

        if (m_oFrm.htInboundAccessRule.Count == 0)
          m_oFrm.htInboundAccessRule = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
                                                                  "(objectClass=cmocAccessRule)",
                                                                  Common.GetSearchBaseDnText(Common.PATH_INBOUND_ACCESS_RULES),
                                                                  "cn",
                                                                  "cmatTag");

        // Supplies the stored maxima and total for terminal devices under the device path. These
        // seed the ids given to rows that carry no id cells.
        OrganizationEntryCounter oOOEC = new OrganizationEntryCounter(m_oServerNode,
                                                                      Function.fTerminal,
                                                                      OperationMode.omAdd,
                                                                      Common.PATH_DEVICES,
                                                                      true);

        // New ids start one above the stored maximum. For example, MaxId 9 and TerminalMaxId 4
        // give 10 and 5.
        string sMaxId = (oOOEC.MaxId + 1).ToString();
        string sTerMaxId = (oOOEC.TerminalMaxId + 1).ToString();
        // The sNext values carry the next free ids from one row to the next. Each row starts from
        // them and can override them with its own cells.
        string sNextMaxId = sMaxId, sNextTerMaxId = sTerMaxId;
        int nTotalCount = oOOEC.TotalCount;

        for (int i = 2; i <= nRowCount; i++)
        {
          oFrm.m_bIsDeviceImport = true;

          Excel.Range oRng = oWS.get_Range("A" + i.ToString(), sLastCol + i.ToString());
          Array aData = (Array)oRng.Cells.Value2;
          oRowData = ExcelCommon.ConvertToStringArray(aData);

          bIsId = false;
          // Resetting from the running next ids gives every row a fresh pair of generated ids
          // unless the row supplies its own.
          sMaxId = sNextMaxId;
          sTerMaxId = sNextTerMaxId;
          sTagId = "";
          sTerminalId = "";
          sName = "";
          sDesc = "";
          sSigP = "";
          sNetP = "";
          sIp = "";
          sIpUser = "";
          sPort = "";
          sCalledNumber = "";
          sCallingNumber = "";
          sDTMF = "";
          sCallPiority = "";
          sMoh = "";
          sNortel = "";
          sRtp = "";
          sExternal = "";
          sMrbt = "";
          sDevicePool = "";
          sLocation = "";
          sNetDomain = "";
          sPal = "";
          sCallingPresentation = "";
          sCallerId = "";
          sMonitoring = "";
          sAarpal = "";
          sKeepAlive = "";
          sStatus = "";
          sNoGenCdr = "";
          sVersion = "";
          sInboundAccess = "";
          sFailCallRedirect = "";
          sTargetIp = "";
          sTargetPort = "";
          sFailCause = "";
          sKeepAliveMethod = "";
          sKeepAliveTimeout = "";

          htAttrs.Clear();
          htCAttrs.Clear();
          if (oTranslationBuilder.Length > 0)
          {
            oTranslationBuilder.Remove(0, oTranslationBuilder.Length);
          }
          if (oPropsBuilder.Length > 0)
          {
            oPropsBuilder.Remove(0, oPropsBuilder.Length);
          }

          // Some cases read values set by earlier columns in this same loop. Because of that, the
          // sheet's column order matters for TagId before Name, and for IpVersion before
          // IpAddress.
          for (int j = 0; j < aHeaderStrArr.Length; j++)
          {
            if (oRowData[j] != "")
            {
              switch (aHeaderStrArr[j])
              {
                // Outside add mode a TagId cell replaces the generated device id. A Name column
                // placed before it would still embed the generated id in cmatOwner.
                case "TagId":
                  if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                  {
                    bIsId = true;
                    sMaxId = oRowData[j];
                  }
                  break;
                case "TerminalId":
                  if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                  {
                    bIsId = true;
                    sTerMaxId = oRowData[j];
                  }
                  break;
                case "Name":
                  sName = oRowData[j];
                  htAttrs.Add("cn", new CAttribute("cn", sName, false));
                  htCAttrs.Add("cmatOwnerName", new CAttribute("cmatOwnerName", sName, false));
                  // The owner DN is built from sMaxId as it stands at this column, which is a
                  // reason to place a TagId column ahead of Name.
                  htCAttrs.Add("cmatOwner", new CAttribute("cmatOwner", "apatTag=" + sMaxId + ", ou = devices, dc = minetor, dc = com", false));
                  break;
                case "Desc":
                  sDesc = oRowData[j];
                  htAttrs.Add("description", new CAttribute("description", sDesc, false));
                  break;
                case "SignalingProtocol":
                  sSigP = oRowData[j];
                  htCAttrs.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", sSigP, false));
                  break;
                case "IpVersion":
                  sNetP = oRowData[j];
                  htCAttrs.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", sNetP, false));
                  break;
                case "IpAddress":
                  sIpUser = oRowData[j];
                  htCAttrs.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", sIpUser.ToString(), false));
                  // IpVersion must already be read. An empty sNetP makes int.Parse throw
                  // FormatException, which ends the import. Version 6 stores the expanded address
                  // in cmatIp, while cmatUserInputIp keeps the text as typed.
                  if (int.Parse(sNetP) == 6)
                    htCAttrs.Add("cmatIp", new CAttribute("cmatIp", Common.expandIpv6Addr(sIpUser), false));
                  else
                    htCAttrs.Add("cmatIp", new CAttribute("cmatIp", sIpUser, false));
                  break;
                case "SignalingPort":
                  sPort = oRowData[j];
                  htCAttrs.Add("cmatSipPort", new CAttribute("cmatSipPort", sPort, false));
                  htAttrs.Add("apatSigPort", new CAttribute("apatSigPort", sPort, false));
                  break;
                case "CalledNumber":
                  // The cell holds a rule name that is mapped to its id. A name missing from the
                  // table yields null, and ToString then throws, which ends the import.
                  sCalledNumber = m_oFrm.htTranslationRule[oRowData[j]].ToString();
                  break;
                case "CallingNumber":
                  sCallingNumber = m_oFrm.htTranslationRule[oRowData[j]].ToString();
                  break;
                case "DTMFRelay":
                  // The cell value is remapped: "0" stores 1, "1" stores 2, and any other
                  // non-empty value stores 3.
                  if (oRowData[j] == "0")
                  {
                    int sPT = 1;
                    sDTMF = sPT.ToString();
                  }
                  else if (oRowData[j] == "1")
                  {
                    int sPT = 2;
                    sDTMF = sPT.ToString();
                  }
                  else
                  {
                    int sPT = 3;
                    sDTMF = sPT.ToString();
                  }
                  htCAttrs.Add("cmatDtmfRelayT", new CAttribute("cmatDtmfRelayT", sDTMF, false));
                  break;
                case "CallPriority":
                  sCallPiority = oRowData[j];
                  htCAttrs.Add("cmatCallPriority", new CAttribute("cmatCallPriority", sCallPiority, false));
                  break;
                case "MusicOnHold":
                  sMoh = oRowData[j];
                  htCAttrs.Add("cmatIsUseLocalMoh", new CAttribute("cmatIsUseLocalMoh", sMoh.ToUpper(), false));
                  break;
                case "NortelHold":
                  sNortel = oRowData[j];
                  // Only a case-insensitive "true" adds the model name. Any other value adds
                  // nothing.
                  if (sNortel.ToUpper().Equals("TRUE"))
                    htCAttrs.Add("apatModelName", new CAttribute("apatModelName", "nortel", false));
                  break;
                case "RtpProxyRequired":
                  sRtp = oRowData[j];
                  htCAttrs.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", sRtp.ToUpper(), false));
                  break;
                case "ExternalDevice":
                  sExternal = oRowData[j];
                  htCAttrs.Add("cmatIsExtDev", new CAttribute("cmatIsExtDev", sExternal.ToUpper(), false));
                  break;
                case "MRBT":
                  sMrbt = oRowData[j];
                  htCAttrs.Add("cmatIsMRBT", new CAttribute("cmatIsMRBT", sMrbt.ToUpper(), false));
                  break;
                case "DevicePool":
                  // Convert.ToString turns an unknown pool name, whose lookup is null, into "".
                  // The row then falls back to pool "1" after the column loop.
                  sDevicePool = Convert.ToString(m_oFrm.htDevicePool[oRowData[j]]);
                  break;
                case "Location":
                  // Unlike the other lookups, an unknown location name is skipped, and neither
                  // entry gets apatLocationId.
                  if (!m_oFrm.htLocation.ContainsKey(oRowData[j]))
                    break;
                  sLocation = m_oFrm.htLocation[oRowData[j]].ToString();
                  htCAttrs.Add("apatLocationId", new CAttribute("apatLocationId", sLocation, false));
                  htAttrs.Add("apatLocationId", new CAttribute("apatLocationId", sLocation, false));
                  break;
                case "NetworkDomain":
                  sNetDomain = oRowData[j];
                  htCAttrs.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", sNetDomain, false));
                  break;
                case "PartitionAccessList":
                  // The same call-class table serves this column and AARPartitionAccessList. Both
                  // throw on an unknown name, just as the translation lookups do.
                  sPal = m_oFrm.htCallClass[oRowData[j]].ToString();
                  htAttrs.Add("cmatCallClassId", new CAttribute("cmatCallClassId", sPal, false));
                  htCAttrs.Add("cmatCallClassId", new CAttribute("cmatCallClassId", sPal, false));
                  break;
                case "CallingPartyPresentation":
                  sCallingPresentation = oRowData[j];
                  htCAttrs.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", sCallingPresentation, false));
                  break;
                case "CallerIDDN":
                  sCallerId = oRowData[j];
                  htCAttrs.Add("cmatMyCID", new CAttribute("cmatMyCID", sCallerId, false));
                  break;
                case "MonitoringFault":
                  sMonitoring = oRowData[j].ToUpper();
                  htCAttrs.Add("cmatIsMonFault", new CAttribute("cmatIsMonFault", sMonitoring, false));
                  break;
                case "AARPartitionAccessList":
                  sAarpal = m_oFrm.htCallClass[oRowData[j]].ToString();
                  htCAttrs.Add("cmatAARPAId", new CAttribute("cmatAARPAId", sAarpal, false));
                  break;
                case "KeepAlive":
                  sKeepAlive = oRowData[j].ToUpper();
                  // Only KeepAlive is appended without a leading "&". The props string follows
                  // column order, for example KeepAlive "true" then Status "1" gives
                  // "trunk.keep.alive=TRUE&trunk.status=1".
                  oPropsBuilder.Append("trunk.keep.alive=" + sKeepAlive);
                  break;
                case "Status":
                  sStatus = oRowData[j];
                  oPropsBuilder.Append("&trunk.status=" + sStatus);
                  break;
                case "DoNotGenerateCDR":
                  sNoGenCdr = oRowData[j].ToUpper();
                  oPropsBuilder.Append("&no.cdr=" + sNoGenCdr);
                  break;
                case "Version":
                  // Kept only to set apatVersion on the device entry after the loop.
                  sVersion = oRowData[j];
                  break;
                case "InboundAccessRule":
                  sInboundAccess = m_oFrm.htInboundAccessRule[oRowData[j]].ToString();
                  htCAttrs.Add("cmatAccessRuleId", new CAttribute("cmatAccessRuleId", sInboundAccess, false));
                  break;
                case "FailCallRedirection":
                  sFailCallRedirect = oRowData[j].ToUpper();
                  oPropsBuilder.Append("&fail.call.redirect=" + sFailCallRedirect);
                  break;
                case "TargetIp":
                  sTargetIp = oRowData[j];
                  oPropsBuilder.Append("&target.ip=" + sTargetIp);
                  break;
                case "TargetPort":
                  sTargetPort = oRowData[j];
                  oPropsBuilder.Append("&target.port=" + sTargetPort);
                  break;
                case "FailCause":
                  sFailCause = oRowData[j];
                  oPropsBuilder.Append("&fail.cause=" + sFailCause);
                  break;
                case "KeepAliveMethod":
                  sKeepAliveMethod = oRowData[j].ToUpper();
                  oPropsBuilder.Append("&keepalive.method=" + sKeepAliveMethod);
                  break;
                case "KeepAliveTimeout":
                  sKeepAliveTimeout = oRowData[j];
                  oPropsBuilder.Append("&keepalive.expire=" + sKeepAliveTimeout);
                  break;
              }
            }
          }

          // Both entries always receive a device pool id; without a known pool they get "1".
          if (sDevicePool != "")
          {
            htCAttrs.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", sDevicePool, false));
            htAttrs.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", sDevicePool, false));
          }
          else
          {
            htCAttrs.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
            htAttrs.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
          }

          // Calling comes first, joined by "&", for example "calling=3&called=7". The attribute is
          // set only when at least one side is present.
          if (sCallingNumber != "")
          {
            oTranslationBuilder.Append("calling=" + sCallingNumber);
          }
          if (sCalledNumber != "")
          {
            if (oTranslationBuilder.Length != 0)
              oTranslationBuilder.Append("&");

            oTranslationBuilder.Append("called=" + sCalledNumber);
          }
          if (oTranslationBuilder.Length > 0)
          {
            htCAttrs.Add("cmatTranslation", new CAttribute("cmatTranslation", oTranslationBuilder.ToString(), false));
          }
          if (oPropsBuilder.Length > 0)
          {
            htCAttrs.Add("cmatProps", new CAttribute("cmatProps", oPropsBuilder.ToString(), false));
          }
          // These attributes are set on every terminal regardless of the row. cmatTag uses the
          // terminal id, which the device then references below.
          htCAttrs.Add("cmatTerminalT", new CAttribute("cmatTerminalT", Common.CMAT_TERT_UNKNOWN.ToString(), true));
          htCAttrs.Add("cmatRegT", new CAttribute("cmatRegT", Common.CMAT_REGT_STATIC_REGISTRATION.ToString(), false));
          htCAttrs.Add("cmatTag", new CAttribute("cmatTag", sTerMaxId, true));

          string sTerminalRef = "";
          // The device points at its terminal by DN, so this id must match the cmatTag value the
          // terminal entry is created with.
          sTerminalRef = "cmatTag=" + sTerMaxId + "," + Common.PATH_TRUNK_TERMINAL;
          htAttrs.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", sTerminalRef, false));

          htAttrs.Add("apatModelT", new CAttribute("apatModelT", Common.AP_MODEL_TRUNK.ToString(), false));
          htAttrs.Add("apatModel", new CAttribute("apatModel", "cn=Trunk,ou=devices,dc=minetor,dc=com", false));
          // The device is named by apatTag, so sMaxId must be the id already embedded in cmatOwner
          // on the terminal.
          htAttrs.Add("apatTag", new CAttribute("apatTag", sMaxId, true));
          htAttrs.Add("apatRegT", new CAttribute("apatRegT", Common.CMAT_REGT_STATIC_REGISTRATION.ToString(), false));
          if (sVersion != "")
            htAttrs.Add("apatVersion", new CAttribute("apatVersion", sVersion, true));
          if (sIpUser != "")
            htAttrs.Add("apatIpAddress", new CAttribute("apatIpAddress", sIpUser, true));

          // The terminal is created before the device, under the trunk terminal path, named by
          // cmatTag with the terminal id.
          CLdapEntry oCTerminalResult = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_TRUNK_TERMINAL),
                                                                                            "cmatTag",
                                                                                            sTerMaxId,
                                                                                            "cmocTerminal",
                                                                                            htCAttrs);

          // The device entry carries two object classes and is created under the device path.
          string[] asClass = new string[2];
          asClass[0] = "apocDevice";
          asClass[1] = "cmocDevice";
          CLdapEntry oResult = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES),
                                                                                   "apatTag",
                                                                                   sMaxId,
                                                                                   asClass,
                                                                                   htAttrs);

          // Counts every processed row, whether its ids were generated or read from the sheet.
          nTotalCount++;

          htCAttrs.Clear();
          ((DServer)m_oServerNode.DS).Ldap.addProperty(oCTerminalResult.getDn(), htCAttrs);

          // A row with no id cells takes the ids above every id written so far: ids read from
          // a row outside add mode may lie below or above the generated ones.
          {
            // Worked numbers: a row using id 10 while the next id is 10 moves it to 11. A row that
            // read id 5 while the next id is 12 leaves it at 12.
            int nMaxId = 0;
            nMaxId = int.Parse(sMaxId);
            nMaxId += 1;
            sNextMaxId = Math.Max(int.Parse(sNextMaxId), nMaxId).ToString();

            int nTerMaxId = 0;
            nTerMaxId = int.Parse(sTerMaxId);
            nTerMaxId += 1;
            sNextTerMaxId = Math.Max(int.Parse(sNextTerMaxId), nTerMaxId).ToString();
          }

          // Progress shows the new device's DN. A null oResult would throw here and end the
          // import.
          oFrm.updateProgress("Data Import", "Trunk", nLastRowNum, i - 1, oResult.getDn());
        }

        if (oOOEC != null)
        {
          // The counter is updated from the running values: MaxId becomes next device id less 2,
          // TerminalMaxId next terminal id less 1, and TotalCount the counted total less 1. With
          // one generated row from MaxId 9 and TerminalMaxId 4, this writes 9 and 5.
          oOOEC.MaxId = int.Parse(sNextMaxId) - 2;
          oOOEC.TotalCount = nTotalCount - 1;
          oOOEC.TerminalMaxId = int.Parse(sNextTerMaxId) - 1;
          oOOEC.UpdateCountInfo();
        }

        // Reached only after all rows are done. The category reported here is "Call".
        oFrm.updateCategoryProgress("Import", "Call");

        Trace.WriteLine("###### ImportTrunk End");
      }
      catch (Exception ex)
      {
        // Rows already written keep both of their entries. The row that failed may have only its
        // terminal entry, and later rows are not imported.
        Trace.WriteLine(ex.ToString());
        oFrm.ExceptionMessageBox(ex);
      }
    }
  }
}
