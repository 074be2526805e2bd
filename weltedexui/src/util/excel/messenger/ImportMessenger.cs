/*
 * Reads messenger-related worksheets from an Excel workbook and writes each data row into the
 * directory through the server node's LDAP connection. Every public import method follows one
 * pattern. It looks up its sheet by name and returns silently if that fails. It reads row 1 as
 * column labels, then walks rows 2 onward, matching each non-empty cell to its label to build a
 * table of attributes, and makes one create call and one progress update per row. Most methods
 * seed a numeric tag from the directory and count it up per row, while the user import counts cn
 * values instead. The presence group import turns names into tags through lookup tables cached on
 * the form, and prvMakeDn turns a backslash path into the DN that the user and group imports place
 * entries under.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using weltedex.comm;
using weltedex.ldap;

namespace weltedex.ui.util.excel.messenger
{
  /// <summary>
  /// Holds only the server node whose directory every import writes to. Each import method stands
  /// on its own and takes the form that receives its progress and error reports.
  /// </summary>
  public class ImportMessenger
  {
    /// <summary>
    /// These names are used as keys into the workbook's Worksheets collection. MENU_NAME also
    /// labels the progress of both the user and the group import.
    /// </summary>
    public const string MESSENGER_CONFIG = "msg config";
    public const string MENU_NAME       = "msg user";
    public const string MENU_GROUP_NAME = "msg group";

    /// <summary>
    /// Its DS is cast to DServer on every directory call, so the node must hold that type.
    /// Otherwise each cast throws, and the method's outer catch ends the import.
    /// </summary>
    private weltedex.share.MenuNode m_oServerNode;
    /// <summary>
    /// Each import sets this to the form it was given. The presence imports read and refill the
    /// form's lookup tables through it, so those tables outlive a single call.
    /// </summary>
    private ExcelExportImport m_oFrm;

    //-----------------------------------------------------------
    // constructor

    public ImportMessenger(weltedex.share.MenuNode oServerNode)
    {
      m_oServerNode = oServerNode;
    }

    /// <summary>
    /// Imports the message server configuration sheet. Each row becomes one entry keyed by cmatTag
    /// under the message server path, and its cmatProps value joins the storage count and storage
    /// days columns in query-string form.
    /// </summary>
    public void importMessengerConfig(Excel.Workbook oWB, ExcelExportImport oFrm)
    {
      try {
        Trace.WriteLine("###### ImportMessengerConfig Start");
        m_oFrm = oFrm;

        Excel.Worksheet workSheet = null;
        // When the sheet cannot be fetched, nothing is written to the trace or the form and no
        // progress is recorded.
        try {
          // Excel > Config
          workSheet = (Excel.Worksheet)oWB.Worksheets[MESSENGER_CONFIG];
        } catch (Exception) {
          // sheetName가 존재하지 않음.
          // 다음 데이터를 Import
          return;
        }

        // The row count includes the label row, so data rows run from 2 through irTotalRows; a
        // sheet holding only labels imports nothing.
        int irTotalRows = workSheet.UsedRange.Rows.Count;
        int irTotalCols = workSheet.UsedRange.Columns.Count;
        // Turns the used column count, less one, into the last column header, so that A1 through
        // that header spans the whole label row and each data row.
        string sLastCol = ExcelCommon.getExcelHeader(irTotalCols - 1);

        // Get the lable
        // first row is lable
        Excel.Range row_0 = (Excel.Range)workSheet.get_Range("A1", sLastCol + "1");
        // Value2 of a multi-cell range is an object array; the shared helper turns it into strings
        // that the loops below index from zero by column.
        Array p_0 = (Array)row_0.Cells.Value2;
        String[] szColLabelArray = ExcelCommon.ConvertToStringArray(p_0);

        // import msgConfig
        string strUid = "";

        // get UId
        strUid = ((DServer)m_oServerNode.DS).Ldap.getUid(
          Common.GetSearchBaseDnText(Common.PATH_MESSAGE_SERVER),
          "(cmatTag=*)", "cmatTag");

        bool isModifyUID = false;
        // strNextUid carries the next number to hand out from row to row, while strUid can be
        // replaced for a single row by a TagId cell.
        string strNextUid = strUid;

        // Excel > importProfileInfo > 기본 정보 및 설정값
        // 각 행별로 자료를 Import
        for (int i = 2; i <= irTotalRows; i++) {
          Excel.Range row= (Excel.Range)workSheet.get_Range("A" + i.ToString(), sLastCol + i.ToString());
          Array p = (Array)row.Cells.Value2;
          String[] ppInfo = ExcelCommon.ConvertToStringArray(p);

          isModifyUID = false;
          // Each row starts from the shared counter; a TagId cell can override it only outside add
          // mode.
          strUid = strNextUid;
          Hashtable htAdd = new Hashtable();
          StringBuilder sbProps = new StringBuilder();

          // 각 칼럼별로 정보 설정
          for (int j = 0; j < szColLabelArray.Length; j++) {
            // Blank cells are skipped, so their settings are left out of the row's entry rather
            // than written as empty.
            if(ppInfo[j] == "")
              continue;

            switch (szColLabelArray[j]) {
              case "TagId" :
                // In add mode the TagId column is ignored and the counter is used, so importing a
                // sheet that already carries tags still creates new tags.
                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD) {
                  isModifyUID = true;
                  strUid          = ppInfo[j];
                }
                continue;
              case "MaxStorageCount" :
                // The pieces are appended in column order. With a count of 500 and 30 days the
                // value is sms.max.count=500&sms.max.save.date=30; if the count cell is blank, the
                // value starts with the ampersand.
                sbProps.Append("sms.max.count=" + ppInfo[j]);
                continue;
              case "MaxStorageDays" :
                sbProps.Append("&sms.max.save.date=" + ppInfo[j]);
                continue;
            }
          }

          // These attributes are added after the loop. No column writes to the table here, so the
          // Hashtable Add calls cannot collide with an existing key.
          htAdd.Add("cmatTag", new CAttribute("cmatTag", strUid, true));
          htAdd.Add("cn", new CAttribute("cn", "Message Server", true));
          htAdd.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), true));
          //
          CLdapEntry ui = null;
          try {
            // A failed create is shown in a message box and the loop goes on, including the tag
            // increment below.
            ui = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
              Common.GetSearchBaseDnText(Common.PATH_MESSAGE_SERVER),
              "cmatTag", strUid, "cmocMSGServer", htAdd);
          } catch (Exception ex) {
            MessageBox.Show(ex.StackTrace);
          }

          // Modify 의 경우 uid를 증가시키지 않는다.
          if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !isModifyUID) {
            // The tag must parse as an integer here; otherwise the outer catch ends the rest of
            // the sheet.
            int irUID = Int32.Parse(strUid);
            irUID++;
            strUid = irUID.ToString();
            strNextUid = strUid;
          }
          // Progress counts data rows. With irTotalRows at 11, row 2 reports step 1 of 10 and row
          // 11 reports step 10.
          oFrm.updateProgress("Set", MESSENGER_CONFIG,
            irTotalRows - 1, i - 1, MESSENGER_CONFIG);
        }

        oFrm.updateCategoryProgress("Import", "Event");
        Trace.WriteLine("###### ImportMessengerConfig End");
      } catch (Exception ex) {
        System.Diagnostics.Trace.WriteLine(ex.ToString());
        // An exception that reaches here stops the remaining rows; rows already written stay in
        // the directory, and the category progress above is not reported.
        oFrm.ExceptionMessageBox(ex);
      }
    }

    /// <summary>
    /// Imports messenger users. Each row becomes an entry that carries both user object classes and
    /// is named by a cn taken from a counter. The entry is placed under the organizational unit
    /// chain given by its Path column.
    /// </summary>
    public void importMsgUser(Excel.Workbook oWB, ExcelExportImport oFrm)
    {
      try {
        Trace.WriteLine("###### ImportMsgUser Start");
        m_oFrm = oFrm;

        Excel.Worksheet workSheet = null;
        try {
          // Excel > Config
          workSheet = (Excel.Worksheet)oWB.Worksheets[MENU_NAME];
        } catch (Exception) {
          // sheetName가 존재하지 않음.
          // 다음 데이터를 Import
          return;
        }

        int irTotalRows = workSheet.UsedRange.Rows.Count;
        int irTotalCols = workSheet.UsedRange.Columns.Count;
        string sLastCol = ExcelCommon.getExcelHeader(irTotalCols - 1);

        // Get the lable
        // first row is lable
        Excel.Range row_0 = (Excel.Range)workSheet.get_Range("A1", sLastCol + "1");
        Array p_0 = (Array)row_0.Cells.Value2;
        String[] szColLabelArray = ExcelCommon.ConvertToStringArray(p_0);

        // import msUser
        string strUid = "";

        // get UId
        strUid = ((DServer)m_oServerNode.DS).Ldap.getUid(
          Common.GetSearchBaseDnText(Common.PATH_MESSENGER_OUT_COMMON),
          "(apatTag=*)", "apatTag");

        // Unlike the tag imports, this counter feeds cn and is never replaced by a sheet value, so
        // every row gets a new name even in modify mode.
        int irMaxUid = Int32.Parse(strUid);

        // Excel > importProfileInfo > 기본 정보 및 설정값
        // 각 행별로 자료를 Import
        for (int i = 2; i <= irTotalRows; i++) {
          Excel.Range row = (Excel.Range)workSheet.get_Range("A" + i.ToString(), sLastCol + i.ToString());
          Array p = (Array)row.Cells.Value2;
          String[] ppInfo = ExcelCommon.ConvertToStringArray(p);

          // A new table for each row keeps attributes from carrying over between rows. If a label
          // appears twice in the header, Add throws on the second key, and the outer catch ends
          // the sheet.
          Hashtable htAdd = new Hashtable();
          String strCn = "";
          String strName = "";
          String strDesc = "";
          String strOfficePhone = "";
          String strMobile = "";
          String strEmail = "";
          String strPath = "";
          String strDn = "";
          String strDispOrder = "";

          // 각 칼럼별로 정보 설정
          for (int j = 0; j < szColLabelArray.Length; j++) {
            if (ppInfo[j] == "")
              continue;
            switch (szColLabelArray[j]) {
              case "Name" :
                strName = ppInfo[j];
                htAdd.Add("sn", new CAttribute("sn", strName, true));
                continue;
              case "Desc" :
                strDesc = ppInfo[j];
                htAdd.Add("description", new CAttribute("description", strDesc, false));
                continue;
              case "Office Phone" :
                strOfficePhone = ppInfo[j];
                htAdd.Add("telephoneNumber", new CAttribute("telephoneNumber", strOfficePhone, false));
                continue;
              case "Mobile" :
                strMobile = ppInfo[j];
                htAdd.Add("mobile", new CAttribute("mobile", strMobile, false));
                continue;
              case "E-Mail" :
                strEmail = ppInfo[j];
                htAdd.Add("mail", new CAttribute("mail", strEmail, false));
                continue;
              case "Path" :
                strPath = ppInfo[j];
                // If the Path cell is blank, strDn stays empty when it is passed to
                // GetSearchBaseDnText below.
                strDn = prvMakeDn(strPath);
                continue;
              case "DisplayOrder" :
                strDispOrder = ppInfo[j];
                htAdd.Add("apatDisplayOrder", new CAttribute("apatDisplayOrder", strDispOrder, false));
                continue;
            }
          }

          // The counter moves on every row, even when the create below fails, so such rows leave
          // gaps in the numbers.
          strCn = irMaxUid.ToString();
          irMaxUid++;

          htAdd.Add("cn", new CAttribute("cn", strCn, true));
          // New users are written with status 0; no sheet column sets it.
          htAdd.Add("msatStatus", new CAttribute("msatStatus", "0", true));

          //---------------------------------
          //  objectClass 만들기
          //---------------------------------
          ArrayList arrOc = new ArrayList();
          // objectClass is sent as a multi-valued attribute. apocUser is also passed as the class
          // argument of the create call.
          arrOc.Add("apocUser");
          arrOc.Add("msocUser");
          htAdd.Add("objectClass", new CAttribute("objectClass", arrOc, true));

          //
          CLdapEntry ui = null;
          try {
            ui = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
              Common.GetSearchBaseDnText(strDn),
              "cn", strCn, "apocUser", htAdd);
          } catch (Exception ex) {
            // A failed user is reported on the form, and the loop continues with the next row.
            oFrm.ExceptionMessageBox(ex);
          }
          // The progress label is the row's Name cell, which is empty if that cell was blank.
          oFrm.updateProgress("Set", MENU_NAME,
            irTotalRows - 1, i - 1, strName);
        }

        oFrm.updateCategoryProgress("Import", "Event");
        Trace.WriteLine("###### ImportMsgUser End");
      } catch (Exception ex) {
        System.Diagnostics.Trace.WriteLine(ex.ToString());
        oFrm.ExceptionMessageBox(ex);
      }
    }

    /// <summary>
    /// Imports messenger groups as organizational units. Each row's Name becomes a unit below the
    /// DN built from its Path. Description and display order go in as plain strings rather than the
    /// CAttribute objects the other imports use.
    /// </summary>
    public void importMsgGroup(Excel.Workbook oWB, ExcelExportImport oFrm)
    {
      try {
        Trace.WriteLine("###### ImportMsgGroup Start");
        m_oFrm = oFrm;

        Excel.Worksheet workSheet = null;
        try
        {
          // Excel > Config
          workSheet = (Excel.Worksheet)oWB.Worksheets[MENU_GROUP_NAME];
        } catch (Exception)
        {
          // sheetName가 존재하지 않음.
          // 다음 데이터를 Import
          return;
        }

        int irTotalRows = workSheet.UsedRange.Rows.Count;
        int irTotalCols = workSheet.UsedRange.Columns.Count;
        string sLastCol = ExcelCommon.getExcelHeader(irTotalCols - 1);

        // Get the lable
        // first row is lable
        Excel.Range row_0 = (Excel.Range)workSheet.get_Range("A1", sLastCol + "1");
        Array p_0 = (Array)row_0.Cells.Value2;
        String[] szColLabelArray = ExcelCommon.ConvertToStringArray(p_0);
        
        String strDn = "";
        String strName = "";
        String strDesc = "";
        String strDispOrder = "";
        // One table is reused across rows and cleared at the start of each row.
        Hashtable htAdd = new Hashtable();

        // Excel > importProfileInfo >  MsgGroupInfo
        // 각 행별로 자료를 Import
        for (int i = 2; i <= irTotalRows; i++)
        {
          Excel.Range row = (Excel.Range)workSheet.get_Range("A" + i.ToString(), sLastCol + i.ToString());
          Array p = (Array)row.Cells.Value2;
          String[] ppInfo = ExcelCommon.ConvertToStringArray(p);

          strDn = "";
          strName = "";
          strDesc = "";
          strDispOrder = "";
          htAdd.Clear();

          // 각 칼럼별로 정보 설정
          for (int j = 0; j < szColLabelArray.Length; j++)
          {
            // As in the user import, blank cells are skipped, so an empty Name leaves strName
            // empty for the unit created below.
            if (ppInfo[j] == "") continue;
            switch(szColLabelArray[j])
            {
              case "Name" :
                strName = ppInfo[j];
                continue;
              case "Desc" :
                strDesc = ppInfo[j];
                htAdd.Add("description", strDesc);
                continue;
              case "Path" :
                strDn = prvMakeDn(ppInfo[j]);
                continue;
              case "DisplayOrder" :
                strDispOrder = ppInfo[j];
                htAdd.Add("apatDisplayOrder", strDispOrder);
                continue;
            }
          }

          // LDAP 에 추가
          CLdapEntry ui = null;
          try
          {
            // Spaces in the name are replaced with Common.SPACE before the unit is created.
            // Failures go only to debug output, so the form shows nothing for a rejected group,
            // and the loop goes on.
            ui = ((DServer)m_oServerNode.DS).Ldap.createOUEntry(Common.GetSearchBaseDnText(strDn), strName.Replace(" ", Common.SPACE), htAdd);
          }
          catch (Exception ex)
          {
            Debug.WriteLine(ex.Message);
          }

          oFrm.updateProgress("Set", MENU_NAME,
            irTotalRows - 1, i - 1, strName);
        }

        oFrm.updateCategoryProgress("Import", "Event");
        Trace.WriteLine("###### ImportMsgGroup End");
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.ToString());
        oFrm.ExceptionMessageBox(ex);
      }
    }

    /// <summary>
    /// Imports presence groups keyed by msatTag. Preference profile and speed button names in the
    /// sheet are turned into their directory tags through lookup tables kept on the form.
    /// </summary>
    public void ImportPresenceGroup(Excel.Workbook oWB, ExcelExportImport oFrm)
    {
      try
      {
        Trace.WriteLine("###### ImportPresenceGroup Start");
        m_oFrm = oFrm;

        Excel.Worksheet workSheet = null;
        int irTotalRows = 0;
        int irTotalCols = 0;

        // The row and column counts are read inside this try, so a failure while reading the used
        // range also ends the method quietly.
        try
        {
          // Excel > Config
          workSheet = (Excel.Worksheet)oWB.Worksheets["presence group"];
          irTotalRows = workSheet.UsedRange.Rows.Count;
          irTotalCols = workSheet.UsedRange.Columns.Count;
        }
        // sheetName가 존재하지 않음.
        // 다음 데이터를 Import
        catch (Exception)
        {
          return;
        }

        string sLastCol = ExcelCommon.getExcelHeader(irTotalCols - 1);

        // Get the lable
        // first row is lable
        Excel.Range row_0 = (Excel.Range)workSheet.get_Range("A1", sLastCol + "1");
        Array p_0 = (Array)row_0.Cells.Value2;
        String[] szColLabelArray = ExcelCommon.ConvertToStringArray(p_0);
        String[] szColValue = null;

        // get UId
        string strUid = ((DServer)m_oServerNode.DS).Ldap.getUid(
          Common.GetSearchBaseDnText(Common.PATH_PRESENCE_GROUPS), "(msatTag=*)", "msatTag");

        // Each table is filled from the directory only while it is empty, mapping each profile's
        // cn to its msatTag. Once filled, it stays on the form across calls, so profiles created
        // afterwards are not found by later lookups.
        if (m_oFrm.htPresenceServerPreference.Count == 0) m_oFrm.htPresenceServerPreference =
          Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
            "(objectClass=msocPsPrefProfile)",
            Common.GetSearchBaseDnText(Common.PATH_PS_PREFERENCE), "cn", "msatTag");

        if (m_oFrm.htSpeedButton.Count == 0) m_oFrm.htSpeedButton =
          Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
            "(objectClass=msocSpeedButtonProfile)",
            Common.GetSearchBaseDnText(Common.PATH_BUTTON_PROFILE), "cn", "msatTag");

        bool isModifyUID = false;
        string strNextUid = strUid;
        string strName = "";
        string strDesc = "";
        string strPsServerPreference = "";
        string strPsServerPreferenceName = "";
        string strDisplayOrganization = "";
        string strMonitoringOrganization = "";


        // htAdd and arrSpeedButton are shared across rows and cleared at the start of each row.
        Hashtable htAdd = new Hashtable();
        ArrayList arrSpeedButton = new ArrayList();

        // Excel > importProfileInfo > 기본 정보 및 설정값 InfoModel
        // 각 row별로 자료를 Import
        for (int i = 2; i <= irTotalRows; i++)
        {
          Excel.Range row = (Excel.Range)workSheet.get_Range("A" + i.ToString(), sLastCol + i.ToString());
          Array p = (Array)row.Cells.Value2;
          szColValue = ExcelCommon.ConvertToStringArray(p);

          isModifyUID = false;
          strUid = strNextUid;
          strName = "";
          strDesc = "";
          strPsServerPreference = "";
          strPsServerPreferenceName = "";
          strDisplayOrganization = "";
          strMonitoringOrganization = "";

          htAdd.Clear();
          arrSpeedButton.Clear();

          // 각 칼럼별로 정보 설정
          for (int j = 0; j < szColLabelArray.Length; j++)
          {
            if (szColValue[j] == "") continue;

            switch (szColLabelArray[j])
            {
              case "TagId":
                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                {
                  isModifyUID = true;
                  // In modify mode the sheet's tag is used as given. It is never parsed, because
                  // the increment below is skipped for such rows.
                  strUid = szColValue[j];
                }
                continue;

              case "Name":
                strName = szColValue[j];
                htAdd.Add("cn", new CAttribute("cn", strName, true));
                continue;

              case "Desc":
                strDesc = szColValue[j];
                htAdd.Add("description", new CAttribute("description", strDesc, false));
                continue;

              case "PSServerPreference":
                strPsServerPreferenceName = szColValue[j];
                // A name missing from the table makes the Hashtable indexer return null, and
                // ToString then throws; the outer catch turns that into the end of this sheet.
                strPsServerPreference = m_oFrm.htPresenceServerPreference[strPsServerPreferenceName].ToString();
                htAdd.Add("msatPsPrefProfileId", new CAttribute("msatPsPrefProfileId", strPsServerPreference, false));
                continue;

              case "DirectoryBoundary":
                strDisplayOrganization = szColValue[j];
                htAdd.Add("msatDisplayOrgRef", new CAttribute("msatDisplayOrgRef", strDisplayOrganization, false));
                continue;

              case "MonitoringBoundary":
                strMonitoringOrganization = szColValue[j];
                htAdd.Add("msatMonitoringOrgRef", new CAttribute("msatMonitoringOrgRef", strMonitoringOrganization, false));
                continue;

              case "SpeedButton":
                // Button names are separated by slashes. A/B gives two names, each looked up to
                // its msatTag, and the tags are stored in sheet order as one multi-valued
                // attribute.
                string strSpeedButtons = szColValue[j];

                char[] goSpliter = new char[] { '/' };

                string[] goTmp = strSpeedButtons.Split(goSpliter);
                for (int k = 0; k < goTmp.Length; k++)
                {
                  string strButtonName = goTmp[k].ToString();
                  string strButtonID = m_oFrm.htSpeedButton[strButtonName].ToString();
                  arrSpeedButton.Add(strButtonID);
                }

                htAdd.Add("msatSpeedButtonProfileId", new CAttribute("msatSpeedButtonProfileId", arrSpeedButton, false));
                continue;
            }
          }

          htAdd.Add("msatTag", new CAttribute("msatTag", strUid, true));
          // Unlike the config import, this create has no try of its own, so one failing row stops
          // every row after it.
          CLdapEntry ui = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PRESENCE_GROUPS),
            "msatTag", strUid, "msocPresGroup", htAdd);

          // Modify 의 경우 uid를 증가시키지 않는다.
          if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !isModifyUID)
          {
            int irUID = Int32.Parse(strUid);
            irUID++;
            strUid = irUID.ToString();
            strNextUid = strUid;
          }

          // The progress label is the DN of the created entry, read from the returned object.
          oFrm.updateProgress("Data Import", "Presence Group",
            irTotalRows - 1, i - 1, ui.getDn());
        }

        oFrm.updateCategoryProgress("Import", "User");
        Trace.WriteLine("###### ImportPresenceGroup End");
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.ToString());
        oFrm.ExceptionMessageBox(ex);
      }
    }

    /// <summary>
    /// Imports speed button profiles keyed by msatTag under the button profile path. The
    /// SpeedButton column is split on slashes, and each piece is stored as it is in
    /// msatSpeedButtonInfo, with no lookup.
    /// </summary>
    public void ImportSpeedButton(Excel.Workbook oWB, ExcelExportImport oFrm)
    {
      try
      {
        Trace.WriteLine("###### ImportSpeedButton Start");
        m_oFrm = oFrm;

        Excel.Worksheet workSheet = null;
        int irTotalRows = 0;
        int irTotalCols = 0;

        try
        {
          // Excel > Config
          workSheet = (Excel.Worksheet)oWB.Worksheets["speed button"];
          irTotalRows = workSheet.UsedRange.Rows.Count;
          irTotalCols = workSheet.UsedRange.Columns.Count;
        } 
        catch (Exception)
        {
          // sheetName가 존재하지 않음.
          // 다음 데이터를 Import
          return;
        }

        string sLastCol = ExcelCommon.getExcelHeader(irTotalCols - 1);

        // Get the lable
        // first row is lable
        Excel.Range row_0 = (Excel.Range)workSheet.get_Range("A1", sLastCol + "1");
        Array p_0 = (Array)row_0.Cells.Value2;
        String[] szColLabelArray = ExcelCommon.ConvertToStringArray(p_0);
        String[] szColValue = null;

        // get UId
        string strUid = ((DServer)m_oServerNode.DS).Ldap.getUid(
          Common.GetSearchBaseDnText(Common.PATH_BUTTON_PROFILE), "(msatTag=*)", "msatTag");

        bool isModifyUID = false;
        string strNextUid = strUid;
        string strName = "";
        string strDesc = "";
        Hashtable htAdd = new Hashtable();
        StringBuilder sblMonitoringOrganization = new StringBuilder();
        ArrayList arrSpeedButton = new ArrayList();

        // Excel > importProfileInfo > 기본 정보 및 설정값 InfoModel
        // 각 row별로 자료를 Import
        for (int i = 2; i <= irTotalRows; i++)
        {
          Excel.Range row = (Excel.Range)workSheet.get_Range("A" + i.ToString(), sLastCol + i.ToString());
          Array p = (Array)row.Cells.Value2;
          szColValue = ExcelCommon.ConvertToStringArray(p);

          isModifyUID = false;
          strUid = strNextUid;
          strName = "";
          strDesc = "";
          htAdd.Clear();
          if (sblMonitoringOrganization.Length > 0) sblMonitoringOrganization.Remove(0, sblMonitoringOrganization.Length);
          arrSpeedButton.Clear();

          // 각 칼럼별로 정보 설정
          for (int j = 0; j < szColLabelArray.Length; j++)
          {
            if (szColValue[j] == "") continue;

            switch (szColLabelArray[j])
            {
              case "TagId":
                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                {
                  isModifyUID = true;
                  strUid = szColValue[j];
                }
                continue;

              case "Name":
                strName = szColValue[j];
                htAdd.Add("cn", new CAttribute("cn", strName, true));
                continue;

              case "Desc":
                strDesc = szColValue[j];
                htAdd.Add("description", new CAttribute("description", strDesc, false));
                continue;

              case "SpeedButton":
                string strSpeedButtons = szColValue[j];

                char[] goSpliter = new char[] { '/' };

                // Example: a/b/c gives three values in that order. Split keeps empty pieces, so a
                // trailing slash adds an empty last value.
                string[] goTmp = strSpeedButtons.Split(goSpliter);
                for (int k = 0; k < goTmp.Length; k++)
                {
                  string strInfo = goTmp[k].ToString();
                  arrSpeedButton.Add(strInfo);
                }

                htAdd.Add("msatSpeedButtonInfo", new CAttribute("msatSpeedButtonInfo", arrSpeedButton, false));
                continue;
            }
          }

          htAdd.Add("msatTag", new CAttribute("msatTag", strUid, true));
          // ImportPresenceGroup later finds these entries by cn through its cached table, but only
          // if that table is still empty when it runs.
          CLdapEntry ui = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_BUTTON_PROFILE),
            "msatTag", strUid, "msocSpeedButtonProfile", htAdd);

          // Modify 의 경우 uid를 증가시키지 않는다.
          if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !isModifyUID)
          {
            int irUID = Int32.Parse(strUid);
            irUID++;
            strUid = irUID.ToString();
            strNextUid = strUid;
          }

          oFrm.updateProgress("Data Import", "Speed Button",
            irTotalRows - 1, i - 1, ui.getDn());
        }

        oFrm.updateCategoryProgress("Import", "User");
        Trace.WriteLine("###### ImportSpeedButton End");
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.ToString());
        oFrm.ExceptionMessageBox(ex);
      }
    }

    /// <summary>
    /// Imports presence server preference profiles keyed by msatTag. Each profile stores the text
    /// of its Preference column, unchanged, as msatPsPrefList.
    /// </summary>
    public void ImportPresenceServerPreference(Excel.Workbook oWB, ExcelExportImport oFrm)
    {
      try
      {
        Trace.WriteLine("###### ImportPresenceServerPreference Start");
        m_oFrm = oFrm;

        Excel.Worksheet workSheet = null;
        int irTotalRows = 0;
        int irTotalCols = 0;

        try
        {
          // Excel > Config
          workSheet = (Excel.Worksheet)oWB.Worksheets["ps preference"];
          irTotalRows = workSheet.UsedRange.Rows.Count;
          irTotalCols = workSheet.UsedRange.Columns.Count;
        }
        // sheetName가 존재하지 않음.
        // 다음 데이터를 Import
        catch (Exception)
        {
          return;
        }

        string sLastCol = ExcelCommon.getExcelHeader(irTotalCols - 1);

        // Get the lable
        // first row is lable
        Excel.Range row_0 = (Excel.Range)workSheet.get_Range("A1", sLastCol + "1");
        Array p_0 = (Array)row_0.Cells.Value2;
        String[] szColLabelArray = ExcelCommon.ConvertToStringArray(p_0);
        String[] szColValue = null;

        // get UId
        string strUid = ((DServer)m_oServerNode.DS).Ldap.getUid(
          Common.GetSearchBaseDnText(Common.PATH_PS_PREFERENCE), "(msatTag=*)", "msatTag");

        // The device table, keyed by cn with apatTag values, is filled only while empty and is
        // kept on the form for later calls.
        if (m_oFrm.htPresenceServer.Count == 0) m_oFrm.htPresenceServer =
          Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap,
            "(&(apatModelT=" + 11 + ")(objectClass=apocDevice))",
            Common.GetSearchBaseDnText(Common.PATH_DEVICES), "cn", "apatTag");

        bool isModifyUID = false;
        string strNextUid = strUid;
        string strName = "";
        string strDesc = "";
        string strPsServerPreferenceList = "";
        Hashtable htAdd = new Hashtable();
        StringBuilder sblSpeedButton = new StringBuilder();

        // Excel > importProfileInfo > 기본 정보 및 설정값 InfoModel
        // 각 row별로 자료를 Import
        for (int i = 2; i <= irTotalRows; i++)
        {
          Excel.Range row = (Excel.Range)workSheet.get_Range("A" + i.ToString(), sLastCol + i.ToString());
          Array p = (Array)row.Cells.Value2;
          szColValue = ExcelCommon.ConvertToStringArray(p);

          isModifyUID = false;
          strUid = strNextUid;
          strName = "";
          strDesc = "";
          strPsServerPreferenceList = "";
          htAdd.Clear();
          // The builder is emptied for each row, so the list holds only this row's Preference
          // cell.
          if (sblSpeedButton.Length > 0) sblSpeedButton.Remove(0, sblSpeedButton.Length);

          // 각 칼럼별로 정보 설정
          for (int j = 0; j < szColLabelArray.Length; j++)
          {
            if (szColValue[j] == "") continue;

            switch (szColLabelArray[j])
            {
              case "TagId":
                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                {
                  isModifyUID = true;
                  strUid = szColValue[j];
                }
                continue;

              case "Name":
                strName = szColValue[j];
                htAdd.Add("cn", new CAttribute("cn", strName, true));
                continue;

              case "Desc":
                strDesc = szColValue[j];
                htAdd.Add("description", new CAttribute("description", strDesc, false));
                continue;

              case "Preference":
                strPsServerPreferenceList = szColValue[j];
                sblSpeedButton.Append(strPsServerPreferenceList);
                htAdd.Add("msatPsPrefList", new CAttribute("msatPsPrefList", sblSpeedButton.ToString(), false));
                continue;
            }
          }

          htAdd.Add("msatTag", new CAttribute("msatTag", strUid, true));
          // As in the other tag imports, a failing create is not caught here and ends the sheet.
          CLdapEntry ui = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PS_PREFERENCE),
            "msatTag", strUid, "msocPsPrefProfile", htAdd);

          // Modify 의 경우 uid를 증가시키지 않는다.
          if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !isModifyUID)
          {
            int irUID = Int32.Parse(strUid);
            irUID++;
            strUid = irUID.ToString();
            strNextUid = strUid;
          }

          oFrm.updateProgress("Data Import", "PS Preference",
            irTotalRows - 1, i - 1, ui.getDn());
        }

        oFrm.updateCategoryProgress("Import", "User");
        Trace.WriteLine("###### ImportPresenceServerPreference End");
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine(ex.ToString());
        oFrm.ExceptionMessageBox(ex);
      }
    }

    /// <summary>
    /// Builds a DN from a backslash path. It reads the parts from last to first and skips the empty
    /// parts that leading, trailing or doubled backslashes produce, then appends the messenger
    /// common path. Example: Sales\East gives ou=East,ou=Sales, followed by the common path. A path
    /// of a single backslash returns the common path itself.
    /// </summary>
    private string prvMakeDn(string sPath)
    {
      int iCount = 0;
      StringBuilder sbDN = new StringBuilder();

      if(sPath.CompareTo("\\") == 0) {
        return Common.PATH_MESSENGER_OUT_COMMON;
      } else {
        string[] aPaths = sPath.Split('\\');
        iCount = aPaths.Length - 1;

        for(int i = iCount; i > -1; i--) {
          if(aPaths[i].Length > 0) {
            sbDN.Append("ou=" + aPaths[i] + ",");
          }
        }

        sbDN.Append(Common.PATH_MESSENGER_OUT_COMMON);
        return sbDN.ToString();
      }
    }
  }
}
