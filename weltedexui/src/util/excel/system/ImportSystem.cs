/*
 * Reads system-configuration worksheets from an Excel workbook and writes each data row into the
 * LDAP directory behind m_oServerNode. Each import opens one named sheet and takes row 1 as column
 * titles. It turns the filled cells of rows 2 onward into CAttribute values, then creates or
 * updates one entry per row and reports progress to the form. New entries get numeric tags that
 * advance after each create, unless a row supplied its own TagId outside add mode. Name-to-tag
 * lookup tables are cached on the form held in m_oFrm. importRegion chains the codec and
 * codec-policy imports, and importCMCluster calls importCMTerminal once for each network domain.
 */
namespace weltedex.ui.util.excel.system {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using weltedex.comm;
    using weltedex.ldap;
    using weltedex.share;
    using weltedex.ui.util;
    using weltedex.ui.search;
    using Microsoft.Office.Interop.Excel;

    // import .xls
    public class ImportSystem {

        //excel sheet 용어 정리.
        public const string CM_CLUSTER = "cm cluster";
        /// <summary>
        /// These are the worksheet names looked up through the Worksheets indexer, and most are
        /// also passed as the item text of updateProgress. A workbook whose tab has a different
        /// name is treated the same as one that lacks the sheet: the import returns without a
        /// message. REGION has a second use as a column title in the device pool sheet, where the
        /// "region" column selects the region reference.
        /// </summary>
        public const string DEVICE_POOL = "device pool";
        public const string LOCATION = "location";
        public const string REGION = "region";
        public const string CODEC_POLICY = "codec policy";
        public const string AUDIO_CODEC = "audio codec";
        public const string VIDEO_CODEC = "video codec";
        public const string CM_TERMINAL = "cm terminal";
        public const string LOCATION_GROUP = "location group";

        /// <summary>
        /// Both default names hold the same text. Only NAME_DEVPOOL_DEFAULT is compared against, in
        /// the device profile import. The device pool, region, codec and codec-policy imports
        /// compare with a literal "default" instead, so editing these constants leaves those checks
        /// as they are.
        /// </summary>
        public const string NAME_REGION_DEFAULT = "default";
        public const string NAME_DEVPOOL_DEFAULT = "default";

        /// <summary>
        /// This is the server node that every import acts on. Its DS is cast to DServer at each
        /// use, and that cast throws if DS is some other type. The Ldap object on it runs every
        /// search, create and update. Its Host is the address the directory-cluster import compares
        /// rows against.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// This is the form of the current import. Its hashtables (htSDList, htCMList,
        /// htDevicePool, htLocation, htDeviceProfile, htCallClass, htBellList and htLocationGroup)
        /// act as caches that last as long as the form. Progress and error reporting also go
        /// through the form. Most imports assign this field on entry. importCMCluster, importRegion
        /// and the codec methods do not, so they see whatever form an earlier call stored here.
        /// </summary>
        private ExcelExportImport m_oFrm;

        /// <summary>
        /// Only the server node is stored. m_oFrm stays null until one of the import methods that
        /// assigns it has been called on this instance.
        /// </summary>
        public ImportSystem( MenuNode oServerNode ) {
            m_oServerNode = oServerNode;
        }

        // SD Cluster Import
        public void ImportSmartDirectoryCluster( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "sd cluster" sheet as apocDirectory entries under the global base. A row
            // whose IP equals the connected server's host updates that server's existing entry,
            // and every other row creates a new entry keyed by apatTag. Columns feed cn,
            // apatModel, apatIpAddress and description directly. The server port becomes
            // apatDirPort, and the control, login and FTP columns are packed into one '&'-joined
            // apatProps string. Any exception that escapes a row ends the whole sheet and is shown
            // through the form.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportSmartDirectoryCluster Start" );
                // The form is stored for later imports that read its caches through m_oFrm, such
                // as the bell lookup in importCMCluster. This method uses oFrm directly.
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    // If the workbook has no sheet with this exact name, the indexer throws. The
                    // inner catch turns that into a quiet return, so the sheet is skipped with no
                    // progress report and no message box.
                    oSheet = (Worksheet)oWB.Worksheets["sd cluster"];
                    // UsedRange counts from the first used cell. With the header in A1, this count
                    // is the last used row, so nLastRow 6 means data rows 2 to 6. A blank row
                    // inside that range is still visited, and here it creates an entry that holds
                    // only the apatDirPort, apatProps and apatTag values that are always written.
                    nLastRow = oSheet.UsedRange.Rows.Count;
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e )
                {
                    string a = e.ToString();
                    return;
                }
                // getExcelHeader receives the column count minus one and returns the column letter
                // that closes every range in this method. The header array and each row array
                // therefore have the same length, and index j means the same column in both.
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                // Value2 of a multi-cell range is a two-dimensional object array.
                // ConvertToStringArray flattens it into the column titles that the switch below
                // matches against.
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                // This is reassigned from each row's converted cells, so only the current row is
                // held at any time.
                string[] strArrTmp = null;

                // This is the next free apatTag under the global base. It is advanced after each
                // created row; outside add mode a sheet TagId takes its place for that row only.
                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText(
                    Common.PATH_GLOBAL ), "(apatTag=*)", "apatTag" );


                // Col
                bool bChangeKey = false;
                // strNextId is the counter that survives from row to row, and strNextDirTagId is
                // the tag the current row actually uses. Only the create branch moves strNextId
                // forward. A row that updates the connected server's entry, or that is skipped
                // because that entry is missing, uses up no tag.
                string strNextId = strNextDirTagId;
                // These hold one row's raw cell text. Name, model, IP and description also go into
                // htAttributes during the column loop. The port, login and FTP values wait until
                // the loop ends, so they can be written in a fixed key order whatever the column
                // order on the sheet.
                string sChgName = "";
                string sChgModel = "";
                string sChgIp = "";
                string sChgDesc = "";
                string sChgSrvPort = "";
                string sChgCtrlPort = "";
                string sChgLoginId = "";
                string sChgLoginPwd = "";
                string sChgFtpId = "";
                string sChgFtpPwd = "";
                string sChgFtpPort = "";
                string sChgFtpPassive = "";
                // This table maps attribute name to CAttribute for one row and is reused for every
                // row. Hashtable.Add throws on a key that is already present. A sheet that has the
                // same title twice, such as two filled Name columns, therefore ends the import at
                // that row.
                Hashtable htAttributes = new Hashtable();
                StringBuilder sbDirProps = new StringBuilder();

                // Row
                for( int i = 2; i <= nLastRow; i++ ) {
                    // The row is read across the same width as the header, so strArrTmp lines up
                    // index for index with strSheetColNames.
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    // The row is read across the same width as the header and converted to
                    // strings. The tests below treat "" as an empty cell.
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    // Per-row state is reset here because the collections are reused across rows.
                    // Without the reset, values would leak from one row into the next, and
                    // Hashtable.Add would meet keys that are already present.
                    bChangeKey = false;
                    strNextDirTagId = strNextId;
                    sChgName = "";
                    sChgModel = "";
                    sChgIp = "";
                    sChgDesc = "";
                    sChgSrvPort = "";
                    sChgCtrlPort = "";
                    sChgLoginId = "";
                    sChgLoginPwd = "";
                    sChgFtpId = "";
                    sChgFtpPwd = "";
                    sChgFtpPort = "";
                    sChgFtpPassive = "";
                    htAttributes.Clear();
                    if( sbDirProps.Length > 0 )
                        sbDirProps.Remove( 0, sbDirProps.Length );

                    // Columns are matched by the exact text of their title, so their order on the
                    // sheet does not matter. A title that is spelled differently, or differs in
                    // case, matches no case label, and its cells are ignored.
                    int j = 0;
                    while( j < strSheetColNames.Length ) {
                        // Empty cells are skipped entirely. An empty column therefore leaves the
                        // attribute out of the set, rather than clearing the stored value.
                        if( strArrTmp[j] != "" ) {
                            switch( strSheetColNames[j] ) {
                                case "TagId":
                                    // EXCEL_MODE is compared with the add-mode constant. In add
                                    // mode a filled TagId cell is ignored and the row takes the
                                    // running tag. In any other mode the cell text becomes the
                                    // row's tag as it stands, with no check that it is numeric or
                                    // unused.
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "Name":
                                    sChgName = strArrTmp[j];
                                    htAttributes.Add( "cn",
                                        new CAttribute( "cn", sChgName, true ) );
                                    break;
                                case "Model":
                                    sChgModel = strArrTmp[j]; // directory model path.
                                    // The model cell holds a bare name that is turned into a DN
                                    // under PATH_DEVICE_MODEL. A cell "M1" is stored as "cn=M1,"
                                    // followed by that path, with the cell text inserted exactly
                                    // as typed.
                                    string sChgModelPath = "cn=" + sChgModel + "," + Common.PATH_DEVICE_MODEL;
                                    htAttributes.Add( "apatModel",
                                        new CAttribute( "apatModel", sChgModelPath, true ) );
                                    break;
                                case "Ip": {
                                        sChgIp = strArrTmp[j];
                                        // IsValidIPAddress reports 4 or 6 for the address family.
                                        // Any other result leaves apatIpAddress unset, while
                                        // sChgIp keeps the raw text for the comparisons further
                                        // down.
                                        int nisTypeIp = Common.IsValidIPAddress( sChgIp );
                                        if( nisTypeIp == 4 ) {
                                            htAttributes.Add( "apatIpAddress",
                                                new CAttribute( "apatIpAddress", sChgIp, false ) );
                                        }
                                        else if( nisTypeIp == 6 ) {
                                            // IPv6 addresses are stored in expanded form. sRowIp
                                            // is expanded the same way further down, so the
                                            // apatIpAddress search in the update branch uses the
                                            // same form that an earlier create would have written.
                                            htAttributes.Add( "apatIpAddress",
                                                new CAttribute( "apatIpAddress", Common.expandIpv6Addr( sChgIp ), false ) );
                                        }
                                        break;
                                    }
                                case "Desc":
                                    sChgDesc = strArrTmp[j];
                                    htAttributes.Add( "description",
                                        new CAttribute( "description", sChgDesc, false ) );
                                    break;
                                case "ServerPort":
                                    sChgSrvPort = strArrTmp[j];
                                    break;
                                case "ControlPort":
                                    // The control port, login and FTP values never become
                                    // attributes of their own. They appear only as keys inside the
                                    // apatProps string built after the column loop.
                                    sChgCtrlPort = strArrTmp[j];
                                    break;
                                case "LoginId":
                                    sChgLoginId = strArrTmp[j];
                                    break;
                                case "LoginPwd":
                                    sChgLoginPwd = strArrTmp[j];
                                    break;
                                case "FTPId":
                                    sChgFtpId = strArrTmp[j];
                                    break;
                                case "FTPPwd":
                                    sChgFtpPwd = strArrTmp[j];
                                    break;
                                case "FTPPort":
                                    sChgFtpPort = strArrTmp[j];
                                    break;
                                case "FTPPassiveMode":
                                    // The passive-mode flag is upper-cased, so "true", "True" and
                                    // "TRUE" are all stored as "TRUE" inside apatProps.
                                    sChgFtpPassive = strArrTmp[j].ToUpper();
                                    break;
                            }
                        }
                        ++j;
                    }
                    // apatDirPort is always written, even when the ServerPort column is empty, in
                    // which case it carries an empty value.
                    htAttributes.Add( "apatDirPort",
                        new CAttribute( "apatDirPort", sChgSrvPort, true ) );

                    // APATGLOBALPROPS
                    // 입력한 IP와 접속한 IP가 다른경우에만 입력.
                    sbDirProps.Append( "ctrl.port=" ).Append( sChgCtrlPort ).Append( "&" );
                    // All seven keys are written every time, each followed by '&', and
                    // user.input.ip closes the string. For example, control port 8080, FTP port
                    // 21, passive "yes" and every other cell blank give
                    // "ctrl.port=8080&dir.id=&dir.pwd=&ftp.id=&ftp.pwd=&ftp.port=21&ftp.passive=YES&user.input.ip="
                    // followed by the IP text.
                    sbDirProps.Append( "dir.id=" ).Append( sChgLoginId ).Append( "&" );
                    sbDirProps.Append( "dir.pwd=" ).Append( sChgLoginPwd ).Append( "&" );
                    sbDirProps.Append( "ftp.id=" ).Append( sChgFtpId ).Append( "&" );
                    sbDirProps.Append( "ftp.pwd=" ).Append( sChgFtpPwd ).Append( "&" );
                    sbDirProps.Append( "ftp.port=" ).Append( sChgFtpPort ).Append( "&" );
                    sbDirProps.Append( "ftp.passive=" ).Append( sChgFtpPassive ).Append( "&" );

                    // oLdapEntry stays null in the update branch. Only the create branch assigns
                    // it, and reads its DN for the progress line.
                    CLdapEntry oLdapEntry = null;
                    string excelCoreIP = ((DServer)(m_oServerNode.DS)).Host;
                    // IsValidIPAddress reports 6 only for an IPv6 address. A host given as IPv4 or
                    // as a name is compared exactly as written, so a row matches a host name only
                    // when its IP cell holds that same name.
                    int isTypeCoreIP = Common.IsValidIPAddress( excelCoreIP );
                    if( isTypeCoreIP == 6 ) {
                        excelCoreIP = Common.expandIpv6Addr( excelCoreIP );
                    }
                    string sRowIp = sChgIp;
                    // An empty IP cell skips the expansion. An empty sRowIp never equals a
                    // non-empty host, so a row with no IP always goes to the create branch.
                    if( sRowIp != "" && Common.IsValidIPAddress( sRowIp ) == 6 ) {
                        sRowIp = Common.expandIpv6Addr( sRowIp );
                    }
                    // The row's IP, expanded to full IPv6 form when needed, is compared with the
                    // connected server's host, normalised the same way. A match means the row
                    // describes the directory already being administered, so that entry is updated
                    // in place instead of a new one being created.
                    if( sRowIp.CompareTo( excelCoreIP ) != 0 ) {
                        sbDirProps.Append( "user.input.ip=" ).Append( sChgIp );
                    }
                    else {
                        // When the IP matches the connected server, the host string is stored as
                        // it was typed, not in the expanded IPv6 form.
                        sbDirProps.Append( "user.input.ip=" ).Append( ((DServer)(m_oServerNode.DS)).Host );
                    }
                    // By this point the builder holds the seven keys and the user.input.ip entry.
                    // The test is therefore always true, and apatProps is written for every row,
                    // in both the update and the create branch.
                    if( sbDirProps.Length > 0 )
                        htAttributes.Add( "apatProps",
                            new CAttribute( "apatProps", sbDirProps.ToString(), true ) );

                    // This is the update-in-place branch for the connected server. The existing
                    // entry is located by its stored IP address. If no entry carries that address,
                    // the row is skipped without a progress update.
                    if( sRowIp.CompareTo( excelCoreIP ) == 0 ) {        // serverPort만 수정.
                        // The search runs from the global base, the same base the create branch
                        // uses as its parent. If several entries share the address, only the first
                        // result is updated.
                        string sFilter = "(apatIpAddress=" + sRowIp + ")";
                        ArrayList resultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory( sFilter, Common.GetSearchBaseDnText( Common.PATH_GLOBAL ) );
                        if( resultList.Count > 0 ) {
                            CLdapEntry orgEntry = (CLdapEntry)resultList[0];
                            string orgdn = orgEntry.getDn();
                            // The IP is dropped from the update set because the entry was found by
                            // that exact value, so it stays unchanged.
                            htAttributes.Remove( "apatIpAddress" );
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue( orgdn, htAttributes );
                            // Progress is given as the total number of data rows and the number of
                            // rows done. With nLastRow 6, processing row 4 reports 5 and 3,
                            // together with the DN of the entry that was written.
                            oFrm.updateProgress( "Data Import", "SD Cluster", nLastRow - 1, i - 1, orgdn );
                        }
                        else {
                            continue;
                        }
                    }
                    else {
                        // This is the create branch for any other server. The tag becomes both the
                        // RDN value and an attribute, so the DN reads as apatTag=<tag> under the
                        // global base.
                        htAttributes.Add( "apatTag",
                            new CAttribute( "apatTag", strNextDirTagId, true) );

                        // The new entry is created under the global base with apatTag as its RDN
                        // and object class apocDirectory. An exception here leaves the try block,
                        // so the rows after a failed create are not imported.
                        oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                            Common.GetSearchBaseDnText( Common.PATH_GLOBAL ), "apatTag", strNextDirTagId,
                            "apocDirectory", htAttributes);

                        // The running tag advances only when it came from the directory counter.
                        // In add mode a sheet TagId is ignored altogether. In other modes, a row
                        // that supplied its own TagId leaves the counter as it was. For example, a
                        // counter at 7 creates 7, then 8, while a row giving 20 creates 20 and the
                        // next unkeyed row still gets 8.
                        if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey )
                        {
                            // The tag is parsed as an int, so a non-numeric value from getUid
                            // throws here and ends the import. Only counter tags reach this parse,
                            // because a row-supplied TagId in another mode skips the block.
                            int iId = int.Parse( strNextDirTagId );
                            iId++;
                            strNextDirTagId = iId.ToString();
                            strNextId = strNextDirTagId;
                        }
                        // The reported DN is the one createCommonEntry returned for the new entry.
                        oFrm.updateProgress( "Data Import", "SD Cluster", nLastRow - 1, i - 1, oLdapEntry.getDn() );
                    }
                }

                // This is reported once, after the last row. The category is "System" for this
                // sheet and for the other directory, call-manager and region sheets.
                oFrm.updateCategoryProgress( "Import", "System" );
                System.Diagnostics.Trace.WriteLine( "###### ImportSmartDirectoryCluster End" );
                #endregion

            }
            catch( Exception e ) {
                // Errors from any row land here, including failed casts, parses, lookups and
                // directory calls. The full text goes to the trace, the form shows the exception,
                // and the rest of the sheet is not imported.
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // SD Preference Import
        public void ImportSmartDirectoryPreference( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "sd preference" sheet as apocDirPrefProfile entries under
            // PATH_GLOBAL_PREF_PROFILE. Every row creates a new entry, and rows without a TagId
            // always get fresh tags, because there is no update path. The Preference column lists
            // directory clusters by name. Each name is resolved to its apatTag through the form's
            // htSDList cache, and the tags are stored as an '&'-joined apatDirList.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportSmartDirectoryPreference Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    // If the sheet is missing, the method returns before any directory call, so
                    // neither the tag lookup nor the cluster map load happens.
                    oSheet = (Worksheet)oWB.Worksheets["sd preference"];
                    nLastRow = oSheet.UsedRange.Rows.Count;
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                // The counter covers the preference-profile branch only. It is separate from the
                // cluster tags under the global base that the Preference column refers to.
                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText(
                    Common.PATH_GLOBAL_PREF_PROFILE ), "(apatTag=*)", "apatTag" );


                // The name-to-tag map of directory clusters is cached on the form. It is loaded
                // only while empty, so clusters imported earlier in the same session must already
                // be in it, or the form must reload it.
                if( m_oFrm.htSDList.Count == 0 ) m_oFrm.htSDList = 
                        Common.LoadIDToHashtable(((DServer)(m_oServerNode.DS)).Ldap,
                       "(objectClass=apocDirectory)",
                        Common.GetSearchBaseDnText( Common.PATH_GLOBAL ), "cn", "apatTag" );
                
                // Col   
                bool bChangeKey = false;
                // strNextId keeps the counter between rows. strNextDirTagId is the current row's
                // tag, which a TagId cell can replace for that row only.
                string strNextId = strNextDirTagId;
                string sChgName = "";
                string sChgDesc = "";
                string sChgTag = "";
                Hashtable htAttributes = new Hashtable();
                // This builder holds one row's translated preference list. It is reused across
                // rows and emptied at the start of each row.
                StringBuilder sbTmps = new StringBuilder();

                // Row
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;
                    strNextDirTagId = strNextId;
                    sChgName = "";
                    sChgDesc = "";
                    sChgTag = "";
                    htAttributes.Clear();
                    // Without this removal, the previous row's tags would be prefixed to this
                    // row's apatDirList.
                    if( sbTmps.Length > 0 )
                        sbTmps.Remove( 0, sbTmps.Length );

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "Name":
                                    sChgName = strArrTmp[j];
                                    htAttributes.Add("cn",
                                        new CAttribute("cn", sChgName, true));

                                    break;
                                case "Desc":
                                    sChgDesc = strArrTmp[j];
                                    htAttributes.Add("description",
                                        new CAttribute("description", sChgDesc, false));

                                    break;

                                // "Preference" is a '/'-separated list of cluster names, which is
                                // turned into tags joined with '&'. For example, "sdA/sdB" becomes
                                // "3&4" when those are the clusters' tags. Empty segments are
                                // skipped. A name missing from htSDList makes the indexer return
                                // null, and the ToString call then throws.
                                case "Preference":
                                    sChgTag = strArrTmp[j];
                                    // Split on '/' keeps empty pieces, and the loop below skips
                                    // them. "sdA//sdB" therefore resolves exactly like "sdA/sdB".
                                    string[] strTmpArr = sChgTag.Split('/');
                                    int k = 0;
                                    while( k < strTmpArr.Length ) {
                                        if( strTmpArr[k] != "" ) {
                                            string sDirectoryTagId;
                                            sDirectoryTagId = m_oFrm.htSDList[strTmpArr[k]].ToString();
                                            // The separator is left off only when the last segment
                                            // is the one being appended. If the list ends with
                                            // '/', the last non-empty tag keeps a trailing '&'.
                                            if( k == strTmpArr.Length - 1 ) {
                                                sbTmps.Append( sDirectoryTagId );
                                            }
                                            else {
                                                sbTmps.Append( sDirectoryTagId + "&" );
                                            }
                                        }
                                        ++k;
                                    }
                                    // apatDirList is added even when every piece was empty, with
                                    // empty text as its value; a cell of "/" gives "". A second
                                    // Preference column in the same row would append to the same
                                    // builder and then throw on this Add.
                                    htAttributes.Add( "apatDirList",
                                        new CAttribute( "apatDirList", sbTmps.ToString(), false) );

                                    break;
                            }
                        }
                        ++j;
                    }
                    // The tag attribute is added after the column loop, so a TagId column in any
                    // position has already been applied.
                    htAttributes.Add( "apatTag",
                        new CAttribute( "apatTag", strNextDirTagId, true ) );

                    // Each row is created as a new apocDirPrefProfile with apatTag as its RDN. An
                    // exception from the create ends the sheet through the outer catch.
                    CLdapEntry oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                            Common.GetSearchBaseDnText( Common.PATH_GLOBAL_PREF_PROFILE ), "apatTag", strNextDirTagId,
                            "apocDirPrefProfile", htAttributes);

                    // For example, a counter of 4 and rows without TagId give tags 4, 5 and 6. In
                    // a non-add mode, a middle row with TagId 40 gives 4, 40 and 5, because that
                    // row leaves the counter where it was.
                    if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey )
                    {
                        int iId = int.Parse( strNextDirTagId );
                        iId++;
                        strNextDirTagId = iId.ToString();
                        strNextId = strNextDirTagId;
                    }
                    oFrm.updateProgress( "Data Import", "SD Preference", nLastRow - 1, i - 1, oLdapEntry.getDn() );

                }

                oFrm.updateCategoryProgress( "Import", "System" ); 
                System.Diagnostics.Trace.WriteLine( "###### ImportSmartDirectoryPreference End" );
                #endregion
            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // Cm Preference Import
        public void ImportCallManagerPreference( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "cm preference" sheet as cmocPrefProfile entries under
            // PATH_PREFERENCE_PROFILES, keyed by cmatTag rather than apatTag. Every row creates an
            // entry. The Preference column names call-manager profiles, which are turned into
            // their cmatTag values through the form's htCMList cache and stored as an '&'-joined
            // cmatCmList.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportCallManagerPreference Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["cm preference"];
                    nLastRow = oSheet.UsedRange.Rows.Count;
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                // The next tag comes from the cmatTag values under the preference-profile base. It
                // is independent of the call-manager profile tags that the Preference lists refer
                // to.
                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText(
                    Common.PATH_PREFERENCE_PROFILES ), "(cmatTag=*)", "cmatTag" );

                // This works like htSDList: the map is built once per form from the cn and cmatTag
                // of the call-manager profiles.
                if( m_oFrm.htCMList.Count == 0 ) m_oFrm.htCMList =
                        Common.LoadIDToHashtable(((DServer)(m_oServerNode.DS)).Ldap,
                       "(objectClass=cmocCmProfile)",
                        Common.GetSearchBaseDnText( Common.PATH_CM_PROFILES ), "cn", "cmatTag" );

                // Col   
                bool bChangeKey = false;
                string strNextId = strNextDirTagId;
                string sChgName = "";
                string sChgDesc = "";
                Hashtable htAttributes = new Hashtable();
                StringBuilder sbTmps = new StringBuilder();

                // Row
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;
                    strNextDirTagId = strNextId;
                    sChgName = "";
                    sChgDesc = "";
                    htAttributes.Clear();
                    if( sbTmps.Length > 0 )
                        sbTmps.Remove( 0, sbTmps.Length );

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "Name":
                                    sChgName = strArrTmp[j];
                                    htAttributes.Add("cn",
                                        new CAttribute("cn", sChgName, true));

                                    break;
                                case "Desc":
                                    sChgDesc = strArrTmp[j];
                                    htAttributes.Add("description",
                                        new CAttribute("description", sChgDesc, false));

                                    break;

                                // The '/' list of call-manager names becomes a '&' list of tags.
                                // An unknown name makes the htCMList lookup return null, and the
                                // ToString call then throws.
                                case "Preference":
                                    // Each '/' piece is a profile cn and must be a key of
                                    // htCMList. Split does not trim, so a space around a name
                                    // becomes part of the key that is looked up.
                                    string[] strTmpArr = strArrTmp[j].Split( '/' );
                                    int k = 0;
                                    while( k < strTmpArr.Length ) {
                                        if( strTmpArr[k] != "" ) {
                                            string sCallManagerTagId;
                                            sCallManagerTagId = m_oFrm.htCMList[strTmpArr[k]].ToString();
                                            // A trailing '/' leaves a dangling separator.
                                            // "cmA/cmB/" with tags 2 and 5 gives "2&5&", because
                                            // the last piece, not the last name, decides where '&'
                                            // is left off.
                                            if( k == strTmpArr.Length - 1 ) {
                                                sbTmps.Append( sCallManagerTagId );
                                            }
                                            else {
                                                sbTmps.Append( sCallManagerTagId + "&" );
                                            }
                                        }
                                        ++k;
                                    }
                                    // cmatCmList is added only from a filled Preference cell. A
                                    // row without one gets no list attribute at all.
                                    htAttributes.Add( "cmatCmList",
                                        new CAttribute( "cmatCmList", sbTmps.ToString(), false ) );

                                    break;
                            }
                        }
                        ++j;
                    }
                    // The tag is stored both as the cmatTag attribute and as the RDN value of the
                    // create below, so the new DN reads cmatTag=<tag> under the preference-profile
                    // base.
                    htAttributes.Add( "cmatTag",
                        new CAttribute( "cmatTag", strNextDirTagId, true ) );

                    CLdapEntry oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                            Common.GetSearchBaseDnText( Common.PATH_PREFERENCE_PROFILES ), "cmatTag", strNextDirTagId,
                            "cmocPrefProfile", htAttributes);

                    // Starting at 10, two unkeyed rows take 10 and 11. In a non-add mode, a
                    // following row with TagId 3 is created as 3 and leaves the counter at 12 for
                    // the next row.
                    if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey )
                    {
                        int iId = int.Parse( strNextDirTagId );
                        iId++;
                        strNextDirTagId = iId.ToString();
                        strNextId = strNextDirTagId;
                    }
                    oFrm.updateProgress( "Data Import", "CM Preference", nLastRow - 1, i - 1, oLdapEntry.getDn() );

                }

                oFrm.updateCategoryProgress( "Import", "System" );
                System.Diagnostics.Trace.WriteLine( "###### ImportCallManagerPreference End" );
                #endregion
            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }
        }

        // Device Profile
        public void ImportDeviceProfile( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "device profile" sheet as apocDevProfile entries under PATH_DEVPROFILE.
            // The fax, DTMF, codec packet and retry columns are packed into three fixed-order '&'
            // strings: apatVoipGenConf, apatVoipUaConf and apatSscpClientConf. A row named
            // "default" updates the existing default profile, found by cn, instead of creating
            // one. Every other row creates a new profile with the next apatTag.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportDeviceProfile Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["device profile"];
                    nLastRow = oSheet.UsedRange.Rows.Count;
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                // This is the next apatTag under PATH_DEVPROFILE. The update branch for "default"
                // does not consume it.
                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText(
                    Common.PATH_DEVPROFILE ), "(apatTag=*)", "apatTag" );


                // Col
                bool bChangeKey = false;
                string strNextId = strNextDirTagId;
                string sChgName = "";
                string sChgDesc = "";
                // These hold one row's settings as text. None of them becomes an attribute
                // directly; they are read only when the three configuration strings are built
                // after the column loop.
                string sChgFaxProtocol = "";
                string sChgFaxRate = "";
                string sChgDTMFRelayType = "";
                string sChgSidEnable = "";
                string sChgVadEnable = "";
                string sChgComfortNoise = "";
                string sChgEchoCancel = "";
                string sChgG711PacketInterval = "";
                string sChgG726PacketInterval = "";
                string sChgG7231PacketInterval = "";
                string sChgG729PacketInterval = "";
                string sChgRetryCount = "";
                string sChgRetryTimeout = "";
                string sChgInviteTimeout = "";
                string sChgRegisterTimeout = "";
                string sChgRegisterRetryTimeout = "";
                string sChgSSCPRetryCount = "";
                string sChgSSCPRetryTimeout = "";
                string sChgSSCPRegisterRetryTimeout = "";

                // This table is reused and cleared for every row. The three configuration builders
                // are new objects for each row, so they need no clearing.
                Hashtable htAttributes = new Hashtable();

                // Row
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;
                    strNextDirTagId = strNextId;

                    sChgName = "";
                    sChgDesc = "";
                    sChgFaxProtocol = "";
                    sChgFaxRate = "";
                    sChgDTMFRelayType = "";
                    sChgSidEnable = "";
                    sChgVadEnable = "";
                    sChgComfortNoise = "";
                    sChgEchoCancel = "";
                    sChgG711PacketInterval = "";
                    sChgG726PacketInterval = "";
                    sChgG7231PacketInterval = "";
                    sChgG729PacketInterval = "";
                    sChgRetryCount = "";
                    sChgRetryTimeout = "";
                    sChgInviteTimeout = "";
                    sChgRegisterTimeout = "";
                    sChgRegisterRetryTimeout = "";
                    sChgSSCPRetryCount = "";
                    sChgSSCPRetryTimeout = "";
                    sChgSSCPRegisterRetryTimeout = "";
                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "Name":
                                    sChgName = strArrTmp[j];
                                    htAttributes.Add("cn",
                                        new CAttribute("cn", sChgName, true));

                                    break;
                                case "Desc":
                                    sChgDesc = strArrTmp[j];
                                    htAttributes.Add("description",
                                        new CAttribute("description", sChgDesc, false));

                                    break;
                                case "FaxProtocol":
                                    sChgFaxProtocol = strArrTmp[j];
                                    break;
                                case "FaxRate":
                                    sChgFaxRate = strArrTmp[j];
                                    break;
                                case "DTMFRelayType":
                                    sChgDTMFRelayType = strArrTmp[j];
                                    break;
                                case "SidEnable":
                                    sChgSidEnable = strArrTmp[j];
                                    break;
                                case "VadEnable":
                                    sChgVadEnable = strArrTmp[j];
                                    break;
                                case "ComfortNoise":
                                    sChgComfortNoise = strArrTmp[j];
                                    break;
                                case "EchoCancel":
                                    sChgEchoCancel = strArrTmp[j];
                                    break;
                                // The codec column titles contain a dot, as in
                                // "G.711PacketInterval", and must be written that way on the
                                // sheet. The G.723 column feeds the packet.g7231.interval key.
                                case "G.711PacketInterval":
                                    sChgG711PacketInterval = strArrTmp[j];
                                    break;
                                case "G.726PacketInterval":
                                    sChgG726PacketInterval = strArrTmp[j];
                                    break;
                                case "G.723PacketInterval":
                                    sChgG7231PacketInterval = strArrTmp[j];
                                    break;
                                case "G.729PacketInterval":
                                    sChgG729PacketInterval = strArrTmp[j];
                                    break;
                                case "RetryCount":
                                    sChgRetryCount = strArrTmp[j];
                                    break;
                                case "RetryTimeout":
                                    sChgRetryTimeout = strArrTmp[j];
                                    break;
                                case "InviteTimeout":
                                    sChgInviteTimeout = strArrTmp[j];
                                    break;
                                case "RegisterTimeout":
                                    sChgRegisterTimeout = strArrTmp[j];
                                    break;
                                case "RegisterRetryTimeout":
                                    sChgRegisterRetryTimeout = strArrTmp[j];
                                    break;
                                case "SSCPRetryCount":
                                    sChgSSCPRetryCount = strArrTmp[j];
                                    break;
                                case "SSCPRetryTimeout":
                                    sChgSSCPRetryTimeout = strArrTmp[j];
                                    break;
                                case "SSCPRegisterRetryTimeout":
                                    sChgSSCPRegisterRetryTimeout = strArrTmp[j];
                                    break;
                            }
                        }
                        ++j;
                    }


                    // The three config strings are always assembled with every key, even when a
                    // cell was blank. Their Length checks are therefore always true, and the
                    // attributes are always written.
                    StringBuilder sbVoIPGenConf = new StringBuilder();
                    // Keys are written in this fixed order whatever the column order. FaxProtocol
                    // "1", FaxRate "2", SidEnable "yes" and the rest blank give a string that
                    // starts "fax.protocol=1&fax.rate=2&dtmf.relay=&sid.enable=YES&vad.enable="
                    // and continues with the remaining keys empty.
                    sbVoIPGenConf.Append( "fax.protocol=" ).Append( sChgFaxProtocol );
                    sbVoIPGenConf.Append( "&fax.rate=" ).Append( sChgFaxRate );
                    sbVoIPGenConf.Append( "&dtmf.relay=" ).Append( sChgDTMFRelayType );
                    // Boolean-like cells are upper-cased, so "true" is stored as "TRUE".
                    sbVoIPGenConf.Append( "&sid.enable=" ).Append( (sChgSidEnable.ToUpper()) );
                    sbVoIPGenConf.Append( "&vad.enable=" ).Append( (sChgVadEnable.ToUpper()) );
                    sbVoIPGenConf.Append( "&comfort.enable=" ).Append( (sChgComfortNoise.ToUpper()) );
                    sbVoIPGenConf.Append( "&echo.cancel=" ).Append( (sChgEchoCancel.ToUpper()) );
                    sbVoIPGenConf.Append( "&packet.g711.interval=" ).Append( sChgG711PacketInterval );
                    sbVoIPGenConf.Append( "&packet.g726.interval=" ).Append( sChgG726PacketInterval );
                    sbVoIPGenConf.Append( "&packet.g7231.interval=" ).Append( sChgG7231PacketInterval );
                    sbVoIPGenConf.Append( "&packet.g729.interval=" ).Append( sChgG729PacketInterval );

                    if( sbVoIPGenConf.Length > 0 ) {
                        htAttributes.Add( "apatVoipGenConf",
                            new CAttribute( "apatVoipGenConf", sbVoIPGenConf.ToString(), false ) );
                    }

                    StringBuilder sbVoIPUAConf = new StringBuilder();
                    // The user-agent string has five keys. A RetryCount of "3" alone gives
                    // "retry.count=3&retry.timeout=&invite.timeout=&reg.timeout=&reg.retry.timeout=".
                    sbVoIPUAConf.Append( "retry.count=" ).Append( (sChgRetryCount) );
                    sbVoIPUAConf.Append( "&retry.timeout=" ).Append( (sChgRetryTimeout) );
                    sbVoIPUAConf.Append( "&invite.timeout=" ).Append( (sChgInviteTimeout) );
                    sbVoIPUAConf.Append( "&reg.timeout=" ).Append( (sChgRegisterTimeout) );
                    sbVoIPUAConf.Append( "&reg.retry.timeout=" ).Append( sChgRegisterRetryTimeout );


                    if( sbVoIPUAConf.Length > 0 ) {
                        htAttributes.Add( "apatVoipUaConf",
                            new CAttribute( "apatVoipUaConf", sbVoIPUAConf.ToString(), false ) );
                    }

                    StringBuilder sbSscpClientConf = new StringBuilder();
                    // The SSCP string starts with the register retry timeout, followed by the
                    // retry count and the retry timeout. Its key names overlap with the user-agent
                    // string, but the two are kept in separate attributes.
                    sbSscpClientConf.Append( "reg.retry.timeout=" ).Append( sChgSSCPRegisterRetryTimeout );
                    sbSscpClientConf.Append( "&retry.count=" ).Append( sChgSSCPRetryCount );
                    sbSscpClientConf.Append( "&retry.timeout=" ).Append( sChgSSCPRetryTimeout );


                    if( sbSscpClientConf.Length > 0 ) {
                        htAttributes.Add( "apatSscpClientConf",
                            new CAttribute( "apatSscpClientConf", sbSscpClientConf.ToString(), false ) );
                    }

                    CLdapEntry oLdapEntry = null;
                    
                    // Rows are matched against NAME_DEVPOOL_DEFAULT, which has the same text as
                    // the device-profile default name. An existing "default" is updated rather
                    // than recreated. If it is absent, the row is skipped.
                    if (sChgName.CompareTo(NAME_DEVPOOL_DEFAULT) == 0)
                    {
                        // The default profile is looked up by cn under PATH_DEVPROFILE, and only
                        // the first match is used. At this point the name is the cell text, equal
                        // to "default".
                        string sFilter = "(cn=" + sChgName + ")";
                        ArrayList resultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE));
                        if (resultList.Count > 0)
                        {
                            CLdapEntry orgEntry = (CLdapEntry)resultList[0];
                            string orgdn = orgEntry.getDn();
                            // cn is dropped from the update because the entry was found by that
                            // cn.
                            htAttributes.Remove("cn");
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgdn, htAttributes);
                            // An update reports the existing DN, so the progress line has the same
                            // form whether the profile was updated or created.
                            oFrm.updateProgress("Data Import", "Device Profile", nLastRow - 1, i - 1, orgdn);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // apatTag is added only for new profiles, so an update never rewrites the
                        // default profile's tag.
                        htAttributes.Add("apatTag",
                            new CAttribute("apatTag", strNextDirTagId, true));

                        // The new profile's DN is apatTag=<tag> under PATH_DEVPROFILE, with object
                        // class apocDevProfile. An exception here ends the sheet through the outer
                        // catch.
                        oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                            Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE), "apatTag", strNextDirTagId,
                            "apocDevProfile", htAttributes);


                        if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                        {
                            int iId = int.Parse(strNextDirTagId);
                            iId++;
                            strNextDirTagId = iId.ToString();
                            strNextId = strNextDirTagId;
                        }
                        oFrm.updateProgress("Data Import", "Device Profile", nLastRow - 1, i - 1, oLdapEntry.getDn());
                    }
                }

                oFrm.updateCategoryProgress( "Import", "System" );
                System.Diagnostics.Trace.WriteLine( "###### ImportDeviceProfile End" );
                #endregion

            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        #region ipnext sohotype

        // IPNEXT SOHO CM DEVICE
        public void ImportIPNEXTSOHOCmDevice( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "soho cm device" sheet into existing device entries under PATH_DEVICES;
            // no entry is ever created. Each row is written to apatTag=<tag> for the current tag.
            // If reading or updating that DN throws, the row goes instead to the first device with
            // apatModelT=1 and the row's IP, without its profile references. Pool, location and
            // device profile names become apatTag values through the form's caches, and the
            // profile tag columns become reference DNs.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOCmDevice Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["soho cm device"];
                    nLastRow = oSheet.UsedRange.Rows.Count; 
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                //기존 장비보다  큰 값에서 tagId부여  //<changedCode id="CSN-20150924-01">
                OrganizationEntryCounter oOrganizationEntryCounter = new OrganizationEntryCounter( m_oServerNode,
                    Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true );
                // This tag is never advanced in the loop. Rows without a TagId all aim at the same
                // DN.
                string sMaxTagID = (oOrganizationEntryCounter.MaxId +1).ToString();
                int iTotalCount = oOrganizationEntryCounter.TotalCount;
                //<changedCode/> 

                // 저장위치.
                #region load need necessary combo item
                if( m_oFrm.htDevicePool.Count == 0 ) m_oFrm.htDevicePool =
                    Common.LoadIDToHashtable( ((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=cmocDevicePool)",
                    Common.GetSearchBaseDnText( Common.PATH_DEVICE_POOL ), "cn", "apatTag" );

                // Each cache maps an entry's cn to its apatTag and is loaded only while empty. The
                // MCU profile import fills htDevicePool and htLocation in the same way, so
                // whichever import runs first loads them for both.
                if( m_oFrm.htLocation.Count == 0 ) m_oFrm.htLocation =
                    Common.LoadIDToHashtable( ((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=apocLocation)",
                    Common.GetSearchBaseDnText( Common.PATH_LOCATIONS ), "cn", "apatTag" );

                // If this cache was filled before ImportDeviceProfile ran on the same form,
                // profiles created by that import are not in it, and their names are dropped from
                // this sheet's rows.
                if( m_oFrm.htDeviceProfile.Count == 0 ) m_oFrm.htDeviceProfile =
                    Common.LoadIDToHashtable( ((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=apocDevProfile)",
                    Common.GetSearchBaseDnText( Common.PATH_DEVPROFILE ), "cn", "apatTag" );

                #endregion

                // Col   
                bool bChangeKey = false;
                // These hold one row's cell texts. Almost every filled column is also added to
                // htAttributes at once. sChgIp is the one field read later, as the key of the
                // fallback search.
                string sChgName = "";
                string sChgModel = "";
                string sChgDesc = "";
                string sChgIp = "";
                string sChgIp6 = "";
                string sChgModelT = "";
                string sChgSipPort = "";
                string sChgDevicePool = "";
                string sChgLocation = "";
                string sChgDeviceProfile = "";

                string sChgAutoRegister = "";
                string sChgMac = "";
                string sChgSSCPStatus = "";
                string sChgVersion = "";
                string sChgProps = "";

                string sChgNetworkDomainName = "";
                string sChgNetworkDomainCallManagerTagId = "";
                string sChgNetworkDomainConferenceTagId = "";
                string sChgNetworkDomainMessengerTagId = "";
                string sChgNetworkDomainMediaServerTagId = "";
                string sChgNetworkDomainUMSServerTagId = "";
                string sChgNetworkDomainRTPProxyTagId = "";

                string sChgMessengerProps = "";
                string sChgMediaServerProps = "";
                string sChgUMSProps = "";
                string sChgRTPProxyProps = "";

                Hashtable htAttributes = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;

                    sChgName = "";
                    sChgModel = "";
                    sChgDesc = "";
                    sChgIp = "";
                    sChgIp6 = "";
                    sChgModelT = ""; 
                    sChgSipPort = ""; 
                    sChgDevicePool = ""; 
                    sChgLocation = "";
                    sChgDeviceProfile = "";

                    sChgAutoRegister = "";
                    sChgMac = "";
                    sChgSSCPStatus = "";
                    sChgVersion = "";
                    sChgProps = "";

                    sChgNetworkDomainName = "";
                    sChgNetworkDomainCallManagerTagId = "";
                    sChgNetworkDomainConferenceTagId = "";
                    sChgNetworkDomainMessengerTagId = "";
                    sChgNetworkDomainMediaServerTagId = "";
                    sChgNetworkDomainUMSServerTagId = "";
                    sChgNetworkDomainRTPProxyTagId = "";

                    sChgMessengerProps = "";
                    sChgMediaServerProps = "";
                    sChgUMSProps = "";
                    sChgRTPProxyProps = "";

                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                //attribute 추가
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )//<changedCode id="CSN-20150924-01">
                                    {
                                        bChangeKey = true;
                                        // Nothing restores sMaxTagID at the start of a row. A
                                        // TagId given by one row is therefore also the target of
                                        // every later row that leaves TagId empty, until another
                                        // TagId or a fallback match replaces it.
                                        sMaxTagID = strArrTmp[j];
                                    }
                                    break;//<changedCode/>
                                case "Name":
                                    sChgName = strArrTmp[j];
                                    htAttributes.Add( "cn",
                                        new CAttribute( "cn", sChgName, true ) );
                                    break;
                                case "Model":
                                    sChgModel = strArrTmp[j];
                                    // The model is stored exactly as given; this sheet does not
                                    // build a DN from it.
                                    htAttributes.Add( "apatModel",
                                        new CAttribute( "apatModel", sChgModel, true ) );
                                    break;
                                case "Description": //<changedCode id="CSN-20150924-01">
                                    sChgDesc = strArrTmp[j];
                                    htAttributes.Add( "description",
                                        new CAttribute( "description", sChgDesc, false ) );
                                    break;
                                case "IPAddress":
                                    sChgIp = strArrTmp[j];
                                    // The IP is stored as typed, with no validation or IPv6
                                    // expansion, and the same text is the key of the fallback
                                    // search.
                                    htAttributes.Add("apatIpAddress",
                                        new CAttribute("apatIpAddress", sChgIp, false));
                                    break;
                                case "IPv6Address":
                                    sChgIp6 = strArrTmp[j];
                                    htAttributes.Add("apatIp6Address",
                                        new CAttribute("apatIp6Address", sChgIp6, false));
                                    break;
                                // ModelType and apatNetDomain are '/'-separated lists stored as
                                // multi-valued attributes. Split never returns an empty array, so
                                // the Count checks always pass.
                                case "ModelType":
                                    ArrayList alApatModT = new ArrayList();
                                    sChgModelT = strArrTmp[j];
                                    string[] strArrApatModT = sChgModelT.Split('/');
                                    for (int k = 0; k < strArrApatModT.Length; k++)
                                    {
                                        // Empty pieces are kept as values, so "1//3" is stored as
                                        // three values with an empty one in the middle.
                                        alApatModT.Add( strArrApatModT[k].ToString() );
                                    }
                                    if( alApatModT.Count > 0 ) {
                                        htAttributes.Add( "apatModelT",
                                            new CAttribute( "apatModelT", alApatModT, false ) );
                                    }
                                    break;

                                case "SignalingPort":
                                    sChgSipPort = strArrTmp[j];
                                    htAttributes.Add("apatSigPort",
                                        new CAttribute("apatSigPort", sChgSipPort, false));
                                    break;

                                case "DevicePool":
                                    sChgDevicePool = strArrTmp[j];
                                    // A pool name that is not in the cache is dropped without a
                                    // message. The row is still written, only without
                                    // apatDevicePoolId. The Location and DeviceProfile columns
                                    // behave the same way.
                                    if( m_oFrm.htDevicePool.ContainsKey( sChgDevicePool ) ) {
                                        string sDevicePoolTagId = m_oFrm.htDevicePool[sChgDevicePool].ToString();
                                        htAttributes.Add( "apatDevicePoolId",
                                            new CAttribute( "apatDevicePoolId", sDevicePoolTagId, false ) );
                                    }
                                    break;
                                case "Location":
                                    sChgLocation = strArrTmp[j];
                                    if( m_oFrm.htLocation.ContainsKey( sChgLocation ) ) {
                                        string sLocationTagId = m_oFrm.htLocation[sChgLocation].ToString();
                                        htAttributes.Add( "apatLocationId",
                                            new CAttribute( "apatLocationId", sLocationTagId, false ) );
                                    }
                                    break;
                                case "DeviceProfile":
                                    sChgDeviceProfile = strArrTmp[j];
                                    if( m_oFrm.htDeviceProfile.ContainsKey( sChgDeviceProfile ) ) {
                                        string sProfileTagId = m_oFrm.htDeviceProfile[sChgDeviceProfile].ToString();
                                        htAttributes.Add( "apatDevProfileId",
                                            new CAttribute( "apatDevProfileId", sProfileTagId, false ) );
                                    }
                                    break;
                                case "AutoRegistration":
                                    sChgAutoRegister = strArrTmp[j];
                                    // AutoRegistration is stored as typed, with no upper-casing.
                                    htAttributes.Add( "apatRegT",
                                        new CAttribute( "apatRegT", sChgAutoRegister, false ) );
                                    break;
                                case "MacAddress":
                                    sChgMac = strArrTmp[j];
                                    htAttributes.Add( "apatMac",
                                        new CAttribute( "apatMac", sChgMac, false ) );
                                    break;
                                case "SscpStatus":
                                    sChgSSCPStatus = strArrTmp[j];
                                    htAttributes.Add( "apatSscpStatus",
                                        new CAttribute( "apatSscpStatus", sChgSSCPStatus, false ) );
                                    break;
                                case "APOSVersion":
                                    sChgVersion = strArrTmp[j];
                                    htAttributes.Add( "apatVersion",
                                        new CAttribute( "apatVersion", sChgVersion, false ) );
                                    break;
                                case "CallManagerProps":
                                    sChgProps = strArrTmp[j];
                                    // CallManagerProps is copied into apatProps as one string, and
                                    // is neither split nor checked.
                                    htAttributes.Add( "apatProps",
                                        new CAttribute( "apatProps", sChgProps, false ) );
                                    break;
                                case "apatNetDomain":
                                    ArrayList alApatNetDomain = new ArrayList();
                                    // The domain list is split in the same way as ModelType, so
                                    // apatNetDomain becomes multi-valued, with one value per '/'
                                    // piece, empty pieces included.
                                    sChgNetworkDomainName = strArrTmp[j];
                                    string[] strArrNetworkDomainName = sChgNetworkDomainName.Split( '/' );
                                    for( int k = 0; k < strArrNetworkDomainName.Length; k++ ) {
                                        alApatNetDomain.Add( strArrNetworkDomainName[k].ToString() );
                                    }
                                    if( alApatNetDomain.Count > 0 ) {
                                        htAttributes.Add( "apatNetDomain",
                                            new CAttribute( "apatNetDomain", alApatNetDomain, false ) );
                                    }
                                    break;
                                // The tag columns are turned into reference DNs of the form
                                // "apatTag=<tag>,<profile path>".
                                case "CallManagerTagId":
                                    sChgNetworkDomainCallManagerTagId = strArrTmp[j];
                                    string sDir1 = "apatTag=" + sChgNetworkDomainCallManagerTagId + "," + Common.PATH_CM_PROFILES;
                                    htAttributes.Add( "cmatCmProfileRef",
                                        new CAttribute( "cmatCmProfileRef", sDir1, false ) );
                                    break;
                                case "ConferenceTagId":
                                    sChgNetworkDomainConferenceTagId = strArrTmp[j];
                                    // The conference, presence, media, UMS and RTP proxy
                                    // references follow the same pattern as the call-manager one,
                                    // each with its own attribute name and its own profile path.
                                    string sDir2 = "apatTag=" + sChgNetworkDomainConferenceTagId + "," + Common.PATH_CONFERENCE_RESOURCE;
                                    htAttributes.Add( "confatProfileRef",
                                        new CAttribute( "confatProfileRef", sDir2, false ) );
                                    break;
                                case "MessengerTagId":
                                    sChgNetworkDomainMessengerTagId = strArrTmp[j];
                                    string sDir3 = "apatTag=" + sChgNetworkDomainMessengerTagId + "," + Common.PATH_PS_PROFILES;
                                    htAttributes.Add( "psatProfileRef",
                                        new CAttribute( "psatProfileRef", sDir3, false ) );
                                    break;
                                case "MediaServerTagId":
                                    sChgNetworkDomainMediaServerTagId = strArrTmp[j];
                                    string sDir4 = "apatTag=" + sChgNetworkDomainMediaServerTagId + "," + Common.PATH_MEDIA_PROFILES;
                                    htAttributes.Add( "mdatProfileRef",
                                        new CAttribute( "mdatProfileRef", sDir4, false ) );
                                    break;
                                case "UMSServerTagId":
                                    sChgNetworkDomainUMSServerTagId = strArrTmp[j];
                                    string sDir5 = "apatTag=" + sChgNetworkDomainUMSServerTagId + "," + Common.PATH_UMS_PROFILES;
                                    htAttributes.Add( "umatProfileRef",
                                        new CAttribute( "umatProfileRef", sDir5, false ) );
                                    break;
                                case "RTPProxyTagId":
                                    sChgNetworkDomainRTPProxyTagId = strArrTmp[j];
                                    string sDir6 = "apatTag=" + sChgNetworkDomainRTPProxyTagId + "," + Common.PATH_RTPPROXY_PROFILES;
                                    htAttributes.Add( "rpatProfileRef",
                                        new CAttribute( "rpatProfileRef", sDir6, false ) );
                                    break;
                                case "MessengerProps":
                                    sChgMessengerProps = strArrTmp[j];
                                    // The four service property columns are stored as whole
                                    // strings in msatProps, mdatProps, umatProps and rpatProps.
                                    htAttributes.Add( "msatProps",
                                        new CAttribute( "msatProps", sChgMessengerProps, false ) );
                                    break;
                                case "MediaServerProps":
                                    sChgMediaServerProps = strArrTmp[j];
                                    htAttributes.Add( "mdatProps",
                                        new CAttribute( "mdatProps", sChgMediaServerProps, false ) );
                                    break;
                                case "UMSServerProps":
                                    sChgUMSProps = strArrTmp[j];
                                    htAttributes.Add( "umatProps",
                                        new CAttribute( "umatProps", sChgUMSProps, false ) );
                                    break;
                                case "RTPProxyProps":
                                    sChgRTPProxyProps = strArrTmp[j];
                                    htAttributes.Add( "rpatProps",
                                        new CAttribute( "rpatProps", sChgRTPProxyProps, false ) );
                                    break;
                            }
                        }
                        ++j;
                    }

                    // The target DN uses the running sMaxTagID. With the counter's MaxId at 41 and
                    // no TagId cells, every row aims at apatTag=42 under PATH_DEVICES.
                    string orgDn = "apatTag=" + sMaxTagID + "," + Common.PATH_DEVICES; //<changedCode id="CSN-20150924-01">
                    Hashtable resultHashTable = null;
                    // Both getProperty and setPropertyMultiValue are used to detect whether an
                    // entry exists: a failure on either one sends the row to the fallback below.
                    try {
                        resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                        // An update reports the DN that was written. A row that neither the direct
                        // write nor the fallback could place reports nothing, so the progress
                        // count can stay below the total.
                        oFrm.updateProgress("Data Import", "IPNEXTSOHO CM Device", nLastRow - 1, i - 1, orgDn);
                    }
                    catch (Exception e)
                    {
                        // The fallback drops the profile references, so a row that reaches it
                        // cannot repoint its profiles to tags that failed to resolve.
                        htAttributes.Remove("cmatCmProfileRef");
                        htAttributes.Remove("confatProfileRef");
                        htAttributes.Remove("psatProfileRef");
                        htAttributes.Remove("mdatProfileRef");
                        htAttributes.Remove("umatProfileRef");
                        htAttributes.Remove("rpatProfileRef");

                        // The fallback looks for the model-type-1 device with the row's IP. It
                        // takes the first match. If there is no match, the row is skipped.
                        string sFilter = "(&(apatModelT=1)(apatIpAddress=" + sChgIp + "))";
                        // The search base is the plain PATH_DEVICES value. With an empty IPAddress
                        // cell, the filter becomes "(&(apatModelT=1)(apatIpAddress=))", with no
                        // value after the equals sign.
                        ArrayList alFindSOHOCmDirEntry = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(sFilter, Common.PATH_DEVICES);
                        // Only the first result is used. If several model-type-1 devices share the
                        // IP, the others are left unchanged.
                        CLdapEntry oFindCmDirEntry = alFindSOHOCmDirEntry.Count > 0 ? (CLdapEntry)alFindSOHOCmDirEntry[0] : null;
                        if (oFindCmDirEntry != null && oFindCmDirEntry.Attributes.ContainsKey("apatTag"))
                        {
                            // sMaxTagID is overwritten with the found tag and carries over into
                            // later rows.
                            sMaxTagID = ((CAttribute)(oFindCmDirEntry.Attributes["apatTag"])).Value;
                            orgDn = "apatTag=" + sMaxTagID + "," + Common.PATH_DEVICES;
                            resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                            // An exception in this fallback is not caught here. It ends the sheet
                            // through the outer catch.
                            oFrm.updateProgress("Data Import", "IPNEXTSOHO CM Device", nLastRow - 1, i - 1, orgDn);
                        }
                    }
                }

                // Progress for all the SOHO imports is reported under the "Messenger" category.
                oFrm.updateCategoryProgress( "Import", "Messenger" );
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOCmDevice End" );
                #endregion
            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // IPNEXT SOHO CM TERMINAL
        public void ImportIPNEXTSOHOCmTerminal( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "soho cm terminal" sheet into cmocTerminal entries under
            // PATH_CM_TERMINAL. Each row looks for an existing terminal with the same cmatIp and
            // cmatNetDomainName, plus cmatIsInDomain when that cell is filled, and updates the
            // first match. When nothing matches, a new terminal is created with a fresh tag from
            // the directory and with the first call-manager profile as its owner.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOCmTerminal Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["soho cm terminal"];
                    nLastRow = oSheet.UsedRange.Rows.Count; 
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                // This starts empty and is set only from a found terminal or from getUid. It keeps
                // its last value from one row to the next.
                string sMaxTagID = "";

                // Col   
                bool bChangeKey = false;
                string sChgName = "";
                string sChgSipPort = "";
                string sChgMac = "";
                string sChgUserKeepAliveEnable = "";
                string sChgRegisterEnable = "";
                string sChgNetworkDomainName = "";
                string sChgNetworkDomainInYn = "";
                string sChgAutoRegister = "";
                string sChgVersion = "";
                string sChgIpAddress = "";
                string sChgNetworkProtocal = "";
                string sChgTerminalType = "";
                string sChgUserInputIp = "";
                string sChgTerminalState = "";
                string sChgOwner = "";

                Hashtable htAttributes = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;

                    sChgName = "";
                    sChgSipPort = "";
                    sChgMac = "";
                    sChgUserKeepAliveEnable = "";
                    sChgRegisterEnable = "";
                    sChgNetworkDomainName = "";
                    sChgNetworkDomainInYn = "";
                    sChgAutoRegister = "";
                    sChgVersion = "";
                    sChgIpAddress = "";
                    sChgNetworkProtocal = "";
                    sChgTerminalType = "";
                    sChgUserInputIp = "";
                    sChgTerminalState = "";
                    sChgOwner = "";

                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                //attribute 추가
                                case "TagId":
                                    // The TagId column has no effect here. The row's target comes
                                    // only from the search below, or from getUid for a new
                                    // terminal.
                                    break;
                                case "SipPort":
                                    sChgSipPort = strArrTmp[j];
                                    htAttributes.Add( "cmatSipPort",
                                        new CAttribute( "cmatSipPort", sChgSipPort, false ) );
                                    break;
                                case "MacAddress":
                                    sChgMac = strArrTmp[j];
                                    htAttributes.Add("cmatMac",
                                        new CAttribute("cmatMac", sChgMac, false));
                                    break;
                                case "UseKeepAlive":
                                    sChgUserKeepAliveEnable = strArrTmp[j];
                                    htAttributes.Add( "cmatUseKeepAlive",
                                        new CAttribute( "cmatUseKeepAlive", sChgUserKeepAliveEnable, false ) );
                                    break;
                                case "IsEnable":
                                    sChgRegisterEnable = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "cmatIsEnable",
                                        new CAttribute( "cmatIsEnable", sChgRegisterEnable, false ) );
                                    break;

                                case "NetworkDomainName":
                                    sChgNetworkDomainName = strArrTmp[j];
                                    htAttributes.Add( "cmatNetDomainName",
                                        new CAttribute( "cmatNetDomainName", sChgNetworkDomainName, false ) );
                                    break;
                                case "IsInDomain":
                                    // IsInDomain is upper-cased before it is stored and before it
                                    // goes into the search filter, so a sheet value "true" is
                                    // searched as "TRUE".
                                    sChgNetworkDomainInYn = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "cmatIsInDomain",
                                        new CAttribute( "cmatIsInDomain", sChgNetworkDomainInYn, false ) );
                                    break;
                                case "AutoRegistration":
                                    sChgAutoRegister = strArrTmp[j];
                                    htAttributes.Add( "cmatRegT",
                                        new CAttribute( "cmatRegT", sChgAutoRegister, false ) );
                                    break;
                                case "Version":
                                    sChgVersion = strArrTmp[j];
                                    htAttributes.Add( "apatVersion",
                                        new CAttribute( "apatVersion", sChgVersion, false ) ); 
                                    break;
                                case "IpAddress":
                                    sChgIpAddress = strArrTmp[j];
                                    htAttributes.Add("cmatIp",
                                        new CAttribute("cmatIp", sChgIpAddress, false));
                                    break;
                                case "NetworkProtocal":
                                    sChgNetworkProtocal = strArrTmp[j];
                                    htAttributes.Add( "cmatNetProtocolT",
                                        new CAttribute( "cmatNetProtocolT", (sChgNetworkProtocal), false ) );
                                    break;
                                case "TerminalType":
                                    sChgTerminalType = strArrTmp[j];
                                    htAttributes.Add( "cmatTerminalT",
                                        new CAttribute( "cmatTerminalT", (sChgTerminalType), false ) );
                                    break;
                                case "UserInputIp":
                                    sChgUserInputIp = strArrTmp[j];
                                    htAttributes.Add("cmatUserInputIp",
                                        new CAttribute("cmatUserInputIp", sChgUserInputIp, false));
                                    break;
                                case "TerminalState":
                                    sChgTerminalState = strArrTmp[j];
                                    htAttributes.Add("cmatTerminalState",
                                        new CAttribute("cmatTerminalState", sChgTerminalState, false));
                                    break;
                                case "CallManagerTagId":
                                    sChgOwner = strArrTmp[j];
                                    string sDir = "apatTag=" + sChgOwner + "," + Common.PATH_CM_PROFILES;
                                    // This owner DN points at a profile under PATH_CM_PROFILES. It
                                    // is written as given only when the row updates an existing
                                    // terminal.
                                    htAttributes.Add( "cmatOwner",
                                        new CAttribute( "cmatOwner", sDir, false ) );
                                    break;
                            }
                        }

                            ++j;
                    }

                    // orgDn is built from the previous tag, which is empty on the first row, and
                    // is rebuilt only in the update branch.
                    string orgDn = "cmatTag=" + sMaxTagID + "," + Common.PATH_CM_TERMINAL;
                    Hashtable resultHashTable = null;
                    string sFilter = "";

                    if( sChgNetworkDomainInYn.CompareTo("") != 0 )
                    {
                        string[] sFind = {"(&(cmatIp=", sChgIpAddress, ")",
                                         "(&(cmatIsInDomain=", sChgNetworkDomainInYn, ")",
                                         "(cmatNetDomainName=", sChgNetworkDomainName , ")))"};
                        sFilter = string.Concat(sFind);
                    }
                    else
                    {
                        string[] sFind = {"(&(cmatIp=", sChgIpAddress, ")",
                                         "(cmatNetDomainName=", sChgNetworkDomainName , "))"};
                        sFilter = string.Concat(sFind);
                    }

                    ArrayList alFindSOHOCmTerEntry = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(sFilter, Common.PATH_CM_TERMINAL);
                    if (alFindSOHOCmTerEntry.Count > 0)
                    {
                        CLdapEntry oFindCmTerEntry = (CLdapEntry)alFindSOHOCmTerEntry[0];
                        if (oFindCmTerEntry.Attributes.ContainsKey("cmatTag"))
                        {
                            // Only the first match is updated. If the match has no cmatTag, the
                            // row is skipped without a progress update.
                            sMaxTagID = ((CAttribute)(oFindCmTerEntry.Attributes["cmatTag"])).Value;
                            orgDn = "cmatTag=" + sMaxTagID + "," + Common.PATH_CM_TERMINAL;
                            resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                            // The update reports the found terminal's DN. A match that has no
                            // cmatTag reports nothing.
                            oFrm.updateProgress("Data Import", "IPNEXTSOHO CM Terminal", nLastRow - 1, i - 1, orgDn);
                        }
                    }
                    else
                    {
                        #region owner
                        // A new terminal takes the next free cmatTag, which is read fresh from the
                        // directory for every created row.
                        sMaxTagID = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                        Common.GetSearchBaseDnText(
                        Common.PATH_CM_TERMINAL ), "(cmatTag=*)", "cmatTag" );

                        // The sheet's owner reference is replaced by the first call-manager
                        // profile found. If no profile exists, the terminal is created without an
                        // owner.
                        htAttributes.Remove("cmatOwner");

                        // The first profile returned becomes the owner. When there are several
                        // call-manager profiles, which one that is depends on the order in which
                        // the search returns them.
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocCmProfile)", Common.PATH_CM_PROFILES);
                        if (aResultList.Count > 0)
                        {
                            CLdapEntry entry = (CLdapEntry)aResultList[0];
                            if (entry.Attributes.ContainsKey("apatTag"))
                            {
                                string strTagId = ((CAttribute)(entry.Attributes["apatTag"])).Value;
                                string sDir = "apatTag=" + strTagId + "," + Common.PATH_CM_PROFILES;
                                htAttributes.Add("cmatOwner",
                                    new CAttribute("cmatOwner", sDir, false));
                            }
                        }
                        #endregion

                        // The tag is both an attribute and the RDN value, so the new DN is
                        // cmatTag=<tag> under the terminal base.
                        htAttributes.Add( "cmatTag",
                            new CAttribute( "cmatTag",  sMaxTagID, true) );

                        // The new terminal carries every filled column of the row, plus the owner
                        // and tag set above.
                        CLdapEntry oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                            Common.GetSearchBaseDnText( Common.PATH_CM_TERMINAL ), "cmatTag", sMaxTagID,
                            "cmocTerminal", htAttributes);

                        // orgDn still holds the DN that was built before the tag was chosen, so
                        // the progress text shows "cmatTag=" with an empty tag.
                        oFrm.updateProgress( "Data Import", "IPNEXTSOHO CM Terminal", nLastRow - 1, i - 1, orgDn );
                    }
                }

                oFrm.updateCategoryProgress( "Import", "Messenger" );
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOCmTerminal End" );
                #endregion
            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // IPNEXT SOHO CM PROFILE
        public void ImportIPNEXTSOHOCmProfile( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "soho cm profile" sheet into existing call-manager profiles under
            // PATH_CM_PROFILES; no entry is created. Each row is written to apatTag=<tag>, where
            // the tag starts as the getUid result and can be set by a TagId cell outside add mode.
            // If that write fails, the row goes to the first cmocCmProfile instead, with its owner
            // reset to the first model-type-1 device and its terminal list rebuilt from all
            // terminals.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOCmProfile Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["soho cm profile"];
                    nLastRow = oSheet.UsedRange.Rows.Count; 
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                // A row without TagId targets the getUid result. Unless an entry already carries
                // that tag, the first such row goes through the fallback.
                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText(
                    Common.PATH_CM_PROFILES ), "(apatTag=*)", "apatTag" );

                // Col
                bool bChangeKey = false;
                string sChgSipPort = "";
                string sChgTimeoutInfo = "";
                string sChgAgentInfo = "";
                string sChgLacTime = "";
                string sChgIntervalTime = "";
                string sChgProps = "";
                string sChgDescription = "";
                string sChgDefaultLanguage = "";
                string sChgSupportedLanguages = "";
                string sChgIpAddress = "";
                string sChgMac = "";
                string sChgBellSet = "";
                string sChgCIDShowType = "";
                string sChgSSCPPort = "";
                string sChgTerminalTagId = "";
                string sChgTerminalIdList = "";
                string sChgSipConfiguration = "";
                string sChgSscpConfiguration = "";
                string sChgServiceEnable = "";
                string sChgSscpStatus = "";
                string sChgSignalingPort = "";
                string sChgCmProfileOwner = "";
                string sChgCallManagerTagId = "";

                Hashtable htAttributes = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;

                    sChgSipPort = "";
                    sChgTimeoutInfo = "";
                    sChgAgentInfo = "";
                    sChgLacTime = "";
                    sChgIntervalTime = "";
                    sChgProps = "";
                    sChgDescription = "";
                    sChgDefaultLanguage = "";
                    sChgSupportedLanguages = "";
                    sChgIpAddress = "";
                    sChgMac = "";
                    sChgBellSet = "";
                    sChgCIDShowType = "";
                    sChgSSCPPort = "";
                    sChgTerminalTagId = "";
                    sChgTerminalIdList = "";
                    sChgSipConfiguration = "";
                    sChgSscpConfiguration = "";
                    sChgServiceEnable = "";
                    sChgSscpStatus = "";
                    sChgSignalingPort = "";
                    sChgCmProfileOwner = "";
                    sChgCallManagerTagId = "";

                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                //attribute 추가
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        // There is no separate counter copy here. A TagId
                                        // therefore stays in strNextDirTagId and is also the
                                        // target of later rows that have none.
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "SipPort":
                                    sChgSipPort = strArrTmp[j];
                                    htAttributes.Add( "cmatSipPort",
                                        new CAttribute( "cmatSipPort", sChgSipPort, false ) );
                                    break;
                                case "TimeoutInfo":
                                    sChgTimeoutInfo = strArrTmp[j];
                                    htAttributes.Add( "cmatTimeoutInfo",
                                        new CAttribute( "cmatTimeoutInfo", sChgTimeoutInfo, false ) );

                                    break;
                                case "AgentInfo":
                                    sChgAgentInfo = strArrTmp[j];
                                    htAttributes.Add( "cmatAgentInfo",
                                        new CAttribute( "cmatAgentInfo", sChgAgentInfo, false ) );

                                    break;
                                case "LACTime":
                                    sChgLacTime = strArrTmp[j];
                                    htAttributes.Add( "cmatLACTime",
                                        new CAttribute( "cmatLACTime", sChgLacTime, false ) );

                                    break;
                                case "UpdateTimeout":
                                    sChgIntervalTime = strArrTmp[j];
                                    htAttributes.Add( "cmatUpdateTimeout",
                                        new CAttribute( "cmatUpdateTimeout", sChgIntervalTime, false ) );

                                    break;
                                case "Props":
                                    sChgProps = strArrTmp[j];
                                    htAttributes.Add( "cmatProps",
                                         new CAttribute( "cmatProps", sChgProps, false ) );
                                    break;
                                case "Description":
                                    sChgDescription = strArrTmp[j];
                                    htAttributes.Add( "description",
                                        new CAttribute( "description", sChgDescription, false ) );
                                    break;
                                case "DefaultLanguage":
                                    sChgDefaultLanguage = strArrTmp[j];
                                    htAttributes.Add( "cmatDefaultLang",
                                        new CAttribute( "cmatDefaultLang", sChgDefaultLanguage, false ) );
                                    break;
                                case "SupportedLanguage":
                                    sChgSupportedLanguages = strArrTmp[j];
                                    htAttributes.Add( "cmatSupportedLang",
                                        new CAttribute( "cmatSupportedLang", sChgSupportedLanguages, false ) );
                                    break;
                                case "IpAddress":
                                    sChgIpAddress = strArrTmp[j];
                                    htAttributes.Add( "cmatIp",
                                        new CAttribute( "cmatIp", sChgIpAddress, false ) );
                                    break;
                                case "MacAddress":
                                    sChgMac = strArrTmp[j];
                                    htAttributes.Add( "cmatMac",
                                        new CAttribute( "cmatMac", sChgMac, false ) );
                                    break;
                                case "BellSet":
                                    sChgBellSet = strArrTmp[j];
                                    htAttributes.Add( "cmatBellSet",
                                        new CAttribute( "cmatBellSet", sChgBellSet, false ) );
                                    break;
                                case "CIDShowType":
                                    sChgCIDShowType = strArrTmp[j];
                                    htAttributes.Add( "cmatCIDShowT",
                                        new CAttribute( "cmatCIDShowT", sChgCIDShowType, false ) );
                                    break;
                                case "SscpPort":
                                    sChgSSCPPort = strArrTmp[j];
                                    htAttributes.Add( "cmatSscpPort",
                                        new CAttribute( "cmatSscpPort", sChgSSCPPort, false ) );
                                    break;
                                case "TerminalTagId":
                                    sChgTerminalTagId = strArrTmp[j];
                                    htAttributes.Add( "cmatTerminalId",
                                        new CAttribute( "cmatTerminalId", sChgTerminalTagId, false ) );
                                    break;
                                // The column title must be spelled "TerinalIdList" on the sheet
                                // for this case to match.
                                case "TerinalIdList":
                                    sChgTerminalIdList = strArrTmp[j];
                                    htAttributes.Add( "cmatTerminalIdList",
                                        new CAttribute( "cmatTerminalIdList", sChgTerminalIdList, false ) );
                                    break;
                                case "SipConfiguration":
                                    sChgSipConfiguration = strArrTmp[j];
                                    htAttributes.Add( "apatSipSrvConf",
                                        new CAttribute( "apatSipSrvConf", sChgSipConfiguration, false ) );
                                    break;
                                case "SscpConfiguration":
                                    sChgSscpConfiguration = strArrTmp[j];
                                    htAttributes.Add( "apatSscpSrvConf",
                                        new CAttribute( "apatSscpSrvConf", sChgSscpConfiguration, false ) );
                                    break;
                                case "CmConfiguration":
                                    // CmConfiguration reuses sChgProps. Only the attribute name
                                    // differs from the Props column.
                                    sChgProps = strArrTmp[j];
                                    htAttributes.Add( "cmatCmdConf",
                                        new CAttribute( "cmatCmdConf", sChgProps, false ) );
                                    break;
                                case "ServiceEnable":
                                    // ServiceEnable is upper-cased before it is stored, so "true"
                                    // becomes "TRUE".
                                    sChgServiceEnable = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "apatServiceEnable",
                                        new CAttribute( "apatServiceEnable", sChgServiceEnable, false ) );
                                    break;
                                case "SscpStatus":
                                    sChgSscpStatus = strArrTmp[j];
                                    htAttributes.Add( "apatSscpStatus",
                                        new CAttribute( "apatSscpStatus", sChgSscpStatus, false ) );
                                    break;
                                case "SignalingPort":
                                    sChgSignalingPort = strArrTmp[j];
                                    htAttributes.Add( "apatSigPort",
                                        new CAttribute( "apatSigPort", sChgSignalingPort, false ) );
                                    break;
                                case "CallManagerTagId":
                                    sChgCallManagerTagId = strArrTmp[j];
                                    // The owner here is a device DN under PATH_DEVICES, not a
                                    // profile DN.
                                    string sDir = "apatTag=" + sChgCallManagerTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add( "apatOwner",
                                        new CAttribute( "apatOwner", sDir, false ) );
                                    break;
                            }
                        }
                        ++j;
                    }

                    // orgDn uses the current strNextDirTagId, which after a fallback is the tag of
                    // the profile that was found.
                    string orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_CM_PROFILES;
                    Hashtable resultHashTable = null;
                    try {
                        // An exception from either call sends the row to the fallback. That
                        // includes a failed update of a profile that does exist.
                        resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                        oFrm.updateProgress("Data Import", "IPNEXTSOHO CM Profile", nLastRow - 1, i - 1, orgDn);
                    }
                    catch (Exception e)
                    {
                        // The first profile is taken without checking the count, so an empty
                        // directory throws, and the outer catch ends the sheet.
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocCmProfile)", Common.PATH_CM_PROFILES);
                        CLdapEntry entry = (CLdapEntry)aResultList[0];
                        if (entry.Attributes.ContainsKey("apatTag"))
                        {
                            // In the fallback, the owner is reset to the first model-type-1
                            // device.
                            htAttributes.Remove("apatOwner");
                            // Only the first apatModelT=1 device under PATH_DEVICES is used. If
                            // none exists, or it has no apatTag, the profile is written without
                            // apatOwner, because the sheet's owner was removed just before.
                            ArrayList aResultList2 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(apatModelT=1)", Common.PATH_DEVICES);
                            if (aResultList2.Count > 0)
                            {
                                CLdapEntry entry2 = (CLdapEntry)aResultList2[0];
                                if (entry2.Attributes.ContainsKey("apatTag"))
                                {
                                    string strTagId = ((CAttribute)(entry2.Attributes["apatTag"])).Value;
                                    string sDir = "apatTag=" + strTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add("apatOwner", new CAttribute("apatOwner", sDir, false));
                                }
                            }

                            #region terminal list
                            // In the fallback, the terminal list is rebuilt from every
                            // cmocTerminal's cmatTag, joined with '&' (e.g. "5&6&9"). This
                            // replaces whatever the sheet gave.
                            htAttributes.Remove("cmatTerminalIdList");
                            // The list covers every terminal found, not only those owned by this
                            // profile. It replaces the sheet's list only when at least one
                            // terminal carries a cmatTag; otherwise the profile is written with no
                            // terminal list.
                            ArrayList aResultList3 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocTerminal)", Common.PATH_CM_TERMINAL);
                            if (aResultList3.Count > 0)
                            {
                                // The builder is made fresh for each fallback row, so it reflects
                                // the terminals present at that moment, including any created
                                // earlier by the terminal import.
                                StringBuilder sb_terminiallist = new StringBuilder();
                                for (int p = 0; p < aResultList3.Count; p++)
                                {
                                    CLdapEntry entry3 = (CLdapEntry)aResultList3[p];
                                    if (entry3.Attributes.ContainsKey("cmatTag"))
                                    {
                                        string strTagId = ((CAttribute)(entry3.Attributes["cmatTag"])).Value;
                                        if (sb_terminiallist.Length != 0) sb_terminiallist.Append("&" + strTagId);
                                        else sb_terminiallist.Append(strTagId);
                                    }
                                }
                                if (sb_terminiallist.Length > 0)
                                {
                                    htAttributes.Add("cmatTerminalIdList",
                                        new CAttribute("cmatTerminalIdList", sb_terminiallist.ToString(), false));
                                }
                            }
                            #endregion

                            // The tag found in the fallback replaces strNextDirTagId, so later
                            // rows that have no TagId also aim at this profile.
                            strNextDirTagId = ((CAttribute)(entry.Attributes["apatTag"])).Value;
                            orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_CM_PROFILES;

                            // The update goes to the found profile's DN, carrying the sheet's
                            // columns with the owner and terminal list replaced as above.
                            resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                            oFrm.updateProgress("Data Import", "IPNEXTSOHO CM Profile", nLastRow - 1, i - 1, orgDn);
                        }
                    }
                }

                oFrm.updateCategoryProgress( "Import", "Messenger" );
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOCmProfile End" );
                #endregion
            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // IPNEXT SOHO MCU PROFILE
        public void ImportIPNEXTSOHOMcuProfile( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "soho mcu profile" sheet into existing conference MCU profiles under
            // PATH_CONFERENCE_RESOURCE. It uses the same write-or-fallback pattern as the
            // call-manager profile import. Pool, location and call class names are translated
            // through the form's caches. When writing to apatTag=<tag> fails, the row goes to the
            // first confocMcuProfile with its owner reset to the first model-type-1 device; there
            // is no terminal-list step.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOMcuProfile Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["soho mcu profile"];
                    nLastRow = oSheet.UsedRange.Rows.Count; 
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                // The tag starts from getUid under the conference base. It changes only through a
                // TagId cell or a fallback match.
                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText(
                    Common.PATH_CONFERENCE_RESOURCE ), "(apatTag=*)", "apatTag" );

                #region load need necessary combo item
                // This cache is shared with the device import, which loads it with the same filter
                // and base.
                if( m_oFrm.htDevicePool.Count == 0 ) m_oFrm.htDevicePool =
                    Common.LoadIDToHashtable( ((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=cmocDevicePool)",
                    Common.GetSearchBaseDnText( Common.PATH_DEVICE_POOL ), "cn", "apatTag" );

                if( m_oFrm.htLocation.Count == 0 ) m_oFrm.htLocation =
                    Common.LoadIDToHashtable( ((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=apocLocation)",
                    Common.GetSearchBaseDnText( Common.PATH_LOCATIONS ), "cn", "apatTag" );

                // Call classes are keyed by cn and valued by cmatTag, while pools and locations
                // use apatTag.
                if( m_oFrm.htCallClass.Count == 0 ) m_oFrm.htCallClass =
                    Common.LoadIDToHashtable( ((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=cmocCallClass)",
                    Common.GetSearchBaseDnText( Common.PATH_CALLCLASSES ), "cn", "cmatTag" );

                #endregion

                // Col
                bool bChangeKey = false;
                string sChgDevicePool = "";
                string sChgPartyCapacity = "";
                string sChgSessionCapacity = "";
                string sChgSessionInfo = "";
                string sChgPartyInfo = "";
                string sChgProps = "";
                string sChgLocation = "";
                string sChgCallClass = "";
                string sChgNetworkDomain = "";
                string sChgTerminalState = "";
                string sChgIsEnable = "";
                string sChgServiceEnable = "";
                string sChgSscpStatus = "";
                string sChgSignalingPort = "";
                string sChgCallManagerTagId = "";

                Hashtable htAttributes = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;

                    sChgDevicePool = "";
                    sChgPartyCapacity = "";
                    sChgSessionCapacity = "";
                    sChgSessionInfo = "";
                    sChgPartyInfo = "";
                    sChgProps = "";
                    sChgLocation = "";
                    sChgCallClass = "";
                    sChgNetworkDomain = "";
                    sChgTerminalState = "";
                    sChgIsEnable = "";
                    sChgServiceEnable = "";
                    sChgSscpStatus = "";
                    sChgSignalingPort = "";
                    sChgCallManagerTagId = "";

                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                //attribute 추가
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "SessionInfo":
                                    sChgSessionInfo = strArrTmp[j];
                                    // SessionInfo and PartyInfo are copied as whole strings into
                                    // confatSessionInfo and confatPartyInfo, without any parsing.
                                    htAttributes.Add("confatSessionInfo",
                                        new CAttribute("confatSessionInfo", sChgSessionInfo, false));
                                    break;
                                case "PartyInfo":
                                    sChgPartyInfo = strArrTmp[j];
                                    htAttributes.Add("confatPartyInfo",
                                        new CAttribute("confatPartyInfo", sChgPartyInfo, false));
                                    break;
                                case "SessionCapacity":
                                    sChgSessionCapacity = strArrTmp[j];
                                    htAttributes.Add( "apatSessionCapacity",
                                        new CAttribute( "apatSessionCapacity", sChgSessionCapacity, false ) );
                                    break;
                                case "Props":
                                    sChgProps = strArrTmp[j];
                                    // For MCU profiles, Props is written to cmatProps.
                                    htAttributes.Add( "cmatProps",
                                        new CAttribute( "cmatProps", sChgProps, false ) );
                                    break;
                                case "DevicePool":
                                    sChgDevicePool = strArrTmp[j];
                                    if (m_oFrm.htDevicePool.ContainsKey(sChgDevicePool))
                                    {
                                        string sDevicePoolTagId = m_oFrm.htDevicePool[sChgDevicePool].ToString();
                                        htAttributes.Add("apatDevicePoolId",
                                            new CAttribute("apatDevicePoolId", sDevicePoolTagId, false));
                                    }
                                    break;
                                case "PartyCapacity":
                                    sChgPartyCapacity = strArrTmp[j];
                                    htAttributes.Add( "apatPartyCapacity",
                                        new CAttribute( "apatPartyCapacity", sChgPartyCapacity, false ) );
                                    break;
                                case "Location":
                                    sChgLocation = strArrTmp[j];
                                    if (m_oFrm.htLocation.ContainsKey(sChgLocation))
                                    {
                                        string sLocationTagId = m_oFrm.htLocation[sChgLocation].ToString();
                                        htAttributes.Add("apatLocationId",
                                            new CAttribute("apatLocationId", sLocationTagId, false));
                                    }
                                    break;
                                case "CallClass":
                                    sChgCallClass = strArrTmp[j];
                                    // An unknown call class name is skipped, and cmatCallClassId
                                    // is left out of this row's write.
                                    if (m_oFrm.htCallClass.ContainsKey(sChgCallClass))
                                    {
                                        string sCallClassTagId = m_oFrm.htCallClass[sChgCallClass].ToString();
                                        htAttributes.Add("cmatCallClassId",
                                            new CAttribute("cmatCallClassId", sCallClassTagId, false));
                                    }
                                    break;
                                case "NetworkDomain":
                                    sChgNetworkDomain = strArrTmp[j];
                                    htAttributes.Add( "cmatNetDomainName",
                                        new CAttribute( "cmatNetDomainName", sChgNetworkDomain, false ) );
                                    break;
                                case "TerminalState":
                                    sChgTerminalState = strArrTmp[j];
                                    htAttributes.Add( "cmatTerminalState",
                                        new CAttribute( "cmatTerminalState", sChgTerminalState, false ) );
                                    break;
                                case "IsEnable":
                                    // IsEnable and ServiceEnable are both upper-cased before they
                                    // are stored.
                                    sChgIsEnable = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "cmatIsEnable",
                                        new CAttribute( "cmatIsEnable", sChgIsEnable, false ) );
                                    break;
                                case "ServiceEnable":
                                    sChgServiceEnable = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "apatServiceEnable",
                                        new CAttribute( "apatServiceEnable", sChgServiceEnable, false ) );
                                    break;
                                case "SscpStatus":
                                    sChgSscpStatus = strArrTmp[j];
                                    htAttributes.Add( "apatSscpStatus",
                                        new CAttribute( "apatSscpStatus", sChgSscpStatus, false ) );
                                    break;
                                case "SignalingPort":
                                    sChgSignalingPort = strArrTmp[j];
                                    htAttributes.Add( "apatSigPort",
                                        new CAttribute( "apatSigPort", sChgSignalingPort, false ) );
                                    break;
                                case "CallManagerTagId":
                                    sChgCallManagerTagId = strArrTmp[j];
                                    // CallManagerTagId becomes an owner DN under PATH_DEVICES. The
                                    // fallback removes it and puts a device of its own choosing in
                                    // its place.
                                    string sDir = "apatTag=" + sChgCallManagerTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add( "apatOwner",
                                        new CAttribute( "apatOwner", sDir, false ) );
                                    break;
                            }
                        }
                        ++j;
                    }

                    // With a getUid result of 5 and no TagId cell, the first row targets apatTag=5
                    // under the conference base. If that write fails and the first MCU profile has
                    // tag 2, later rows target apatTag=2.
                    string orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_CONFERENCE_RESOURCE;
                    Hashtable resultHashTable = null;
                    try {
                        resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                        oFrm.updateProgress("Data Import", "IPNEXTSOHO Mcu Profile", nLastRow - 1, i - 1, orgDn);
                    }
                    catch (Exception e)
                    {
                        // The first conference MCU profile is used without checking the count.
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=confocMcuProfile)", Common.PATH_CONFERENCE_RESOURCE);
                        CLdapEntry entry = (CLdapEntry)aResultList[0];
                        if (entry.Attributes.ContainsKey("apatTag"))
                        {
                            htAttributes.Remove("apatOwner");
                            // The owner is found again by a new search for each fallback row; the
                            // result is not kept between rows.
                            ArrayList aResultList2 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(apatModelT=1)", Common.PATH_DEVICES);
                            if (aResultList2.Count > 0)
                            {
                                CLdapEntry entry2 = (CLdapEntry)aResultList2[0];
                                if (entry2.Attributes.ContainsKey("apatTag"))
                                {
                                    string strTagId = ((CAttribute)(entry2.Attributes["apatTag"])).Value;
                                    string sDir = "apatTag=" + strTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add("apatOwner", new CAttribute("apatOwner", sDir, false));
                                }
                            }

                            strNextDirTagId = ((CAttribute)(entry.Attributes["apatTag"])).Value;
                            orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_CONFERENCE_RESOURCE;

                            resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                            oFrm.updateProgress("Data Import", "IPNEXTSOHO Mcu Profile", nLastRow - 1, i - 1, orgDn);
                        }
                    }
                }

                oFrm.updateCategoryProgress( "Import", "Messenger" );
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOMcuProfile End" );
                #endregion
            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // IPNEXT SOHO PRESENCEPROFILE
        public void ImportIPNEXTSOHOPresenceProfile( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "soho presence profile" sheet into existing psocPresenceProfile entries
            // under PATH_PS_PROFILES, using the write-or-fallback pattern. Only five columns are
            // mapped: Props, ServiceEnable, SscpStatus, SignalingPort and CallManagerTagId. The
            // last of these becomes an owner DN under PATH_DEVICES.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOPresenceProfile Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["soho presence profile"];
                    nLastRow = oSheet.UsedRange.Rows.Count; 
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                // The getUid result under the presence base is the first target. A TagId cell or a
                // fallback match replaces it for the rest of the sheet.
                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                Common.GetSearchBaseDnText(
                Common.PATH_PS_PROFILES ), "(apatTag=*)", "apatTag" );

                // Col 
                bool bChangeKey = false;
                string sChgProps = "";
                string sChgServiceEnable = "";
                string sChgSscpStatus = "";
                string sChgSignalingPort = "";
                string sChgCallCallManagerTagId = "";

                Hashtable htAttributes = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;

                    sChgProps = "";
                    sChgServiceEnable = "";
                    sChgSscpStatus = "";
                    sChgSignalingPort = "";
                    sChgCallCallManagerTagId = "";
                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                //attribute 추가
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "Props":
                                    sChgProps = strArrTmp[j];
                                    // Props goes to msatProps here, the same attribute name the
                                    // device import uses for its MessengerProps column.
                                    htAttributes.Add( "msatProps",
                                        new CAttribute( "msatProps", sChgProps, false ) );
                                    break;
                                case "ServiceEnable":
                                    sChgServiceEnable = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "apatServiceEnable",
                                        new CAttribute( "apatServiceEnable", sChgServiceEnable, false ) );
                                    break;
                                case "SscpStatus":
                                    sChgSscpStatus = strArrTmp[j];
                                    htAttributes.Add( "apatSscpStatus",
                                        new CAttribute( "apatSscpStatus", sChgSscpStatus, false ) );
                                    break;
                                case "SignalingPort":
                                    sChgSignalingPort = strArrTmp[j];
                                    htAttributes.Add( "apatSigPort",
                                        new CAttribute( "apatSigPort", sChgSignalingPort, false ) );
                                    break;
                                case "CallManagerTagId":
                                    sChgCallCallManagerTagId = strArrTmp[j];
                                    string sDir = "apatTag=" + sChgCallCallManagerTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add( "apatOwner",
                                        new CAttribute( "apatOwner", sDir, false ) );
                                    break;
                            }
                        }
                        ++j;
                    }

                    string orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_PS_PROFILES;
                    Hashtable resultHashTable = null;
                    try
                    {
                        resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                        oFrm.updateProgress("Data Import", "IPNEXTSOHO Presence Profile", nLastRow - 1, i - 1, orgDn);
                    }
                    catch (Exception e)
                    {
                        // The first presence profile is used without checking the count.
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=psocPresenceProfile)", Common.PATH_PS_PROFILES);
                        CLdapEntry entry = (CLdapEntry)aResultList[0];
                        if (entry.Attributes.ContainsKey("apatTag"))
                        {
                            // The sheet's owner is dropped before the fallback write, whether or
                            // not a replacement device is found.
                            htAttributes.Remove("apatOwner");
                            ArrayList aResultList2 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(apatModelT=1)", Common.PATH_DEVICES);
                            if (aResultList2.Count > 0)
                            {
                                CLdapEntry entry2 = (CLdapEntry)aResultList2[0];
                                if (entry2.Attributes.ContainsKey("apatTag"))
                                {
                                    string strTagId = ((CAttribute)(entry2.Attributes["apatTag"])).Value;
                                    string sDir = "apatTag=" + strTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add("apatOwner", new CAttribute("apatOwner", sDir, false));
                                }
                            }

                            strNextDirTagId = ((CAttribute)(entry.Attributes["apatTag"])).Value;
                            orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_PS_PROFILES;

                            resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                            oFrm.updateProgress("Data Import", "IPNEXTSOHO Presence Profile", nLastRow - 1, i - 1, orgDn);
                        }
                    }
                }

                oFrm.updateCategoryProgress( "Import", "Messenger" );
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOPresenceProfile End" );
                #endregion

            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // IPNEXT SOHO MEDIA PROFILE
        public void ImportIPNEXTSOHOMediaProfile( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "soho media profile" sheet into existing mdocMediaProfile entries under
            // PATH_MEDIA_PROFILES, using the write-or-fallback pattern. The MediaCluster column is
            // translated to an mdatTag through a map of media clusters loaded at the start of each
            // call, and is written as cmatMediaClusterId.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOMediaProfile Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["soho media profile"];
                    nLastRow = oSheet.UsedRange.Rows.Count; 
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                Common.GetSearchBaseDnText(
                Common.PATH_MEDIA_PROFILES ), "(apatTag=*)", "apatTag" );

                // Col
                bool bChangeKey = false;
                string sChgProps = "";
                string sChgMdatCluster = "";
                string sChgServiceEnable = "";
                string sChgSscpStatus = "";
                string sChgSigPort = "";
                string sChgCallManagerTagId = "";


                Hashtable htAttributes = new Hashtable();

                // The map is local to this call and not cached on the form, so each run of this
                // import reloads it from PATH_MEDIA_PREFERENCE.
                Hashtable orgMediaPreference = new Hashtable();

                // The map is keyed by the cn of each mdocMediaCluster entry, with its mdatTag as
                // the value.
                orgMediaPreference = Common.LoadIDToHashtable(((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=mdocMediaCluster)",
                                                                 Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE), "cn", "mdatTag");

                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;

                    sChgProps = "";
                    sChgMdatCluster = "";
                    sChgServiceEnable = "";
                    sChgSscpStatus = "";
                    sChgSigPort = "";
                    sChgCallManagerTagId = "";
                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                //attribute 추가
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "Props":
                                    sChgProps = strArrTmp[j];
                                    htAttributes.Add( "mdatProps",
                                        new CAttribute( "mdatProps", sChgProps, false ) );
                                    break;
                                case "MediaCluster":
                                    sChgMdatCluster = strArrTmp[j];
                                    // Media cluster names that are not in the map are skipped, and
                                    // no attribute is written for them.
                                    if (orgMediaPreference.ContainsKey(sChgMdatCluster))
                                    {
                                        string sMediaPreferenceTagID = orgMediaPreference[sChgMdatCluster].ToString();
                                        htAttributes.Add( "cmatMediaClusterId",
                                            new CAttribute( "cmatMediaClusterId", sMediaPreferenceTagID, false ) );
                                    }
                                    break;
                                case "ServiceEnable":
                                    sChgServiceEnable = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "apatServiceEnable",
                                        new CAttribute( "apatServiceEnable", sChgServiceEnable, false ) );
                                    break;
                                case "SscpStatus":
                                    sChgSscpStatus = strArrTmp[j];
                                    htAttributes.Add( "apatSscpStatus",
                                        new CAttribute( "apatSscpStatus", sChgSscpStatus, false ) );
                                    break;
                                case "SignalingPort":
                                    sChgSigPort = strArrTmp[j];
                                    htAttributes.Add( "apatSigPort",
                                        new CAttribute( "apatSigPort", sChgSigPort, false ) );
                                    break;
                                case "CallManagerTagId":
                                    sChgCallManagerTagId = strArrTmp[j];
                                    string sDir = "apatTag=" + sChgCallManagerTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add( "apatOwner",
                                        new CAttribute( "apatOwner", sDir, false ) );
                                    break;
                            }
                        }
                        ++j;
                    }

                    Hashtable resultHashTable = null;

                    string orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_MEDIA_PROFILES;
                    try {
                        resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                        oFrm.updateProgress("Data Import", "IPNEXTSOHO Media Profile", nLastRow - 1, i - 1, orgDn);
                    }
                    catch (Exception e)
                    {
                        // The first media profile is taken without a count check. An empty
                        // media-profile branch makes the fallback throw, and the outer catch then
                        // ends the sheet.
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=mdocMediaProfile)", Common.PATH_MEDIA_PROFILES);
                        CLdapEntry entry = (CLdapEntry)aResultList[0];
                        if (entry.Attributes.ContainsKey("apatTag"))
                        {
                            htAttributes.Remove("apatOwner");
                            ArrayList aResultList2 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(apatModelT=1)", Common.PATH_DEVICES);
                            if (aResultList2.Count > 0)
                            {
                                CLdapEntry entry2 = (CLdapEntry)aResultList2[0];
                                if (entry2.Attributes.ContainsKey("apatTag"))
                                {
                                    string strTagId = ((CAttribute)(entry2.Attributes["apatTag"])).Value;
                                    string sDir = "apatTag=" + strTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add("apatOwner", new CAttribute("apatOwner", sDir, false));
                                }
                            }

                            strNextDirTagId = ((CAttribute)(entry.Attributes["apatTag"])).Value;
                            orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_MEDIA_PROFILES;

                            resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                            oFrm.updateProgress("Data Import", "IPNEXTSOHO Media Profile", nLastRow - 1, i - 1, orgDn);
                        }
                    }
                }

                oFrm.updateCategoryProgress( "Import", "Messenger" );
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOMediaProfile End" );
                #endregion

            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // IPNEXT SOHO UMS PROFILE
        public void ImportIPNEXTSOHOUMSProfile( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "soho ums profile" sheet into existing umocUmsProfile entries under
            // PATH_UMS_PROFILES, using the write-or-fallback pattern. The UMSCluster column is
            // resolved through a map of mail clusters and stored as cmatUMSClusterId. Props goes
            // to umatProps.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOUMSProfile Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["soho ums profile"];
                    nLastRow = oSheet.UsedRange.Rows.Count; 
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText(
                    Common.PATH_UMS_PROFILES ), "(apatTag=*)", "apatTag" );

                #region load need necessary combo item

                // orgUMSPreference is loaded here but not read afterwards.
                Hashtable orgUMSPreference = new Hashtable();
                orgUMSPreference = Common.LoadIDToHashtable(((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=mdocMediaCluster)",
                        Common.GetSearchBaseDnText( Common.PATH_MEDIA_PREFERENCE ), "cn", "mdatTag" );
               
                Hashtable orgMediaCluster = new Hashtable();
                // orgMediaCluster maps the cn of each umocMailCluster under PATH_UMS_PREFERENCE to
                // its umatTag. It is the map that resolves the UMSCluster column.
                orgMediaCluster = Common.LoadIDToHashtable(((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=umocMailCluster)",
                        Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE), "cn", "umatTag");

                #endregion
                // Col
                bool bChangeKey = false;
                string sChgUMSCluster = "";
                string sChgProps = "";
                string sChgServiceEnable = "";
                string sChgSscpStatus = "";
                string sChgSigPort = "";
                string sChgCallManagerTagId = "";

                Hashtable htAttributes = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;
                    sChgUMSCluster = "";
                    sChgProps = "";
                    sChgServiceEnable = "";
                    sChgSscpStatus = "";
                    sChgSigPort = "";
                    sChgCallManagerTagId = "";

                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                //attribute 추가
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "Props":
                                    sChgProps = strArrTmp[j];
                                    htAttributes.Add( "umatProps",
                                        new CAttribute( "umatProps", sChgProps, false ) );
                                    break;
                                case "UMSCluster":
                                    sChgUMSCluster = strArrTmp[j];
                                    // A cluster name that is not in the map writes no cluster id
                                    // for the row.
                                    if( orgMediaCluster.ContainsKey( sChgUMSCluster ) ) {
                                        string sDeviceRegionTagId = orgMediaCluster[sChgUMSCluster].ToString();
                                        htAttributes.Add( "cmatUMSClusterId",
                                            new CAttribute( "cmatUMSClusterId", sDeviceRegionTagId, false ) );
                                    }
                                    break;
                                case "ServiceEnable":
                                    sChgServiceEnable = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "apatServiceEnable",
                                        new CAttribute( "apatServiceEnable", sChgServiceEnable, false ) );
                                    break;
                                case "SscpStatus":
                                    sChgSscpStatus = strArrTmp[j];
                                    htAttributes.Add( "apatSscpStatus",
                                        new CAttribute( "apatSscpStatus", sChgSscpStatus, false ) );
                                    break;
                                case "SignalingPort":
                                    sChgSigPort = strArrTmp[j];
                                    htAttributes.Add( "apatSigPort",
                                        new CAttribute( "apatSigPort", sChgSigPort, false ) );
                                    break;
                                case "CallManagerTagId":
                                    sChgCallManagerTagId = strArrTmp[j];
                                    string sDir = "apatTag=" + sChgCallManagerTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add( "apatOwner",
                                        new CAttribute( "apatOwner", sDir, false ) );
                                    break;
                            }
                        }
                        ++j;
                    }

                    Hashtable resultHashTable = null;

                    string orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_UMS_PROFILES;
                    try {
                        resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                        oFrm.updateProgress("Data Import", "IPNEXTSOHO UMS Profile", nLastRow - 1, i - 1, orgDn);
                    }
                    catch (Exception e)
                    {
                        // The first umocUmsProfile is taken without a count check, so an empty
                        // branch throws into the outer catch.
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=umocUmsProfile)", Common.PATH_UMS_PROFILES);
                        CLdapEntry entry = (CLdapEntry)aResultList[0];
                        if (entry.Attributes.ContainsKey("apatTag"))
                        {
                            htAttributes.Remove("apatOwner");
                            ArrayList aResultList2 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(apatModelT=1)", Common.PATH_DEVICES);
                            if (aResultList2.Count > 0)
                            {
                                CLdapEntry entry2 = (CLdapEntry)aResultList2[0];
                                if (entry2.Attributes.ContainsKey("apatTag"))
                                {
                                    string strTagId = ((CAttribute)(entry2.Attributes["apatTag"])).Value;
                                    string sDir = "apatTag=" + strTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add("apatOwner", new CAttribute("apatOwner", sDir, false));
                                }
                            }

                            strNextDirTagId = ((CAttribute)(entry.Attributes["apatTag"])).Value;
                            orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_UMS_PROFILES;

                            resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                            oFrm.updateProgress("Data Import", "IPNEXTSOHO UMS Profile", nLastRow - 1, i - 1, orgDn);
                        }
                    }
                }

                oFrm.updateCategoryProgress( "Import", "Messenger" );
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHOUMSProfile End" );
                #endregion

            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        // IPNEXT SOHO RTPPROXY PROFILE
        public void ImportIPNEXTSOHORTPProxyProfile( Workbook oWB, ExcelExportImport oFrm ) {
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHORTPProxyProfile Start" );
                m_oFrm = oFrm;
                // 시트 개수를 확인하여 전체 줄 수를 확인
                Worksheet oSheet = null;
                int nLastRow = 0, nLastColumn = 0, nDataRow = 0;

                try {
                    oSheet = (Worksheet)oWB.Worksheets["soho rtpproxy profile"];
                    nLastRow = oSheet.UsedRange.Rows.Count; 
                    nLastColumn = oSheet.UsedRange.Columns.Count;
                    nDataRow = nLastRow - 1;
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                string excelHeader = ExcelCommon.getExcelHeader( nLastColumn - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                #region exportAll

                string[] strArrTmp = null;

                // This is the starting target tag from getUid under the RTP proxy base.
                string strNextDirTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText(
                    Common.PATH_RTPPROXY_PROFILES ), "(apatTag=*)", "apatTag" );

                // Col
                bool bChangeKey = false;
                string sChgProps = "";
                string sChgRpatNetDomainConf = "";
                string sChgServiceEnable = "";
                string sChgSscpStatus = "";
                string sChgSigPort = "";
                string sChgCallManagerTagId = "";

                Hashtable htAttributes = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    strArrTmp = ExcelCommon.ConvertToStringArray( objRowData ); // 한라인 씩 데이터 풀어줌.

                    bChangeKey = false;

                    sChgProps = "";
                    sChgRpatNetDomainConf = "";
                    sChgServiceEnable = "";
                    sChgSscpStatus = "";
                    sChgSigPort = "";
                    sChgCallManagerTagId = "";

                    htAttributes.Clear();

                    int j = 0;
                    while (j < strSheetColNames.Length)
                    {
                        if (strArrTmp[j] != "")
                        {
                            switch (strSheetColNames[j])
                            {
                                //attribute 추가
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        strNextDirTagId = strArrTmp[j];
                                    }
                                    break;
                                case "Props":
                                    sChgProps = strArrTmp[j];
                                    htAttributes.Add( "rpatProps",
                                        new CAttribute( "rpatProps", sChgProps, false ) );
                                    break;
                                case "NetworkDomainConfiguration":
                                    sChgRpatNetDomainConf = strArrTmp[j];
                                    // NetworkDomainConfiguration is copied as one string into
                                    // rpatNetDomainConf, without splitting.
                                    htAttributes.Add( "rpatNetDomainConf",
                                        new CAttribute( "rpatNetDomainConf", sChgRpatNetDomainConf, false ) );
                                    break;
                                case "ServiceEnable":
                                    sChgServiceEnable = strArrTmp[j].ToUpper();
                                    htAttributes.Add( "apatServiceEnable",
                                        new CAttribute( "apatServiceEnable", sChgServiceEnable, false ) );
                                    break;
                                case "SscpStatus":
                                    sChgSscpStatus = strArrTmp[j];
                                    htAttributes.Add( "apatSscpStatus",
                                        new CAttribute( "apatSscpStatus", sChgSscpStatus, false ) );
                                    break;
                                case "SignalingPort":
                                    sChgSigPort = strArrTmp[j];
                                    htAttributes.Add( "apatSigPort",
                                        new CAttribute( "apatSigPort", sChgSigPort, false ) );
                                    break;
                                case "CallManagerTagId":
                                    sChgCallManagerTagId = strArrTmp[j];
                                    string sDir = "apatTag=" + sChgCallManagerTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add( "apatOwner",
                                        new CAttribute( "apatOwner", sDir, false ) );
                                    break;
                            }
                        }
                        ++j;
                    }

                    Hashtable resultHashTable = null;

                    string orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_RTPPROXY_PROFILES;
                    try {
                        resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                        oFrm.updateProgress("Data Import", "IPNEXTSOHO RTPProxy Profile", nLastRow - 1, i - 1, orgDn);
                    }
                    catch (Exception e)
                    {
                        // If no RTP proxy profile exists, indexing the empty result throws and the
                        // outer catch stops the sheet.
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=rpocRtpProxyProfile)", Common.PATH_RTPPROXY_PROFILES);
                        CLdapEntry entry = (CLdapEntry)aResultList[0];
                        if (entry.Attributes.ContainsKey("apatTag"))
                        {
                            htAttributes.Remove("apatOwner");
                            ArrayList aResultList2 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(apatModelT=1)", Common.PATH_DEVICES);
                            if (aResultList2.Count > 0)
                            {
                                CLdapEntry entry2 = (CLdapEntry)aResultList2[0];
                                if (entry2.Attributes.ContainsKey("apatTag"))
                                {
                                    string strTagId = ((CAttribute)(entry2.Attributes["apatTag"])).Value;
                                    string sDir = "apatTag=" + strTagId + "," + Common.PATH_DEVICES;
                                    htAttributes.Add("apatOwner", new CAttribute("apatOwner", sDir, false));
                                }
                            }

                            strNextDirTagId = ((CAttribute)(entry.Attributes["apatTag"])).Value;
                            orgDn = "apatTag=" + strNextDirTagId + "," + Common.PATH_RTPPROXY_PROFILES;

                            resultHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(orgDn);
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgDn, htAttributes);
                            oFrm.updateProgress("Data Import", "IPNEXTSOHO RTPProxy Profile", nLastRow - 1, i - 1, orgDn);
                        }
                    }
                }

                // Every soho sheet reports its category as done at the end, even when all its rows
                // went through the fallback.
                oFrm.updateCategoryProgress( "Import", "Messenger" );
                System.Diagnostics.Trace.WriteLine( "###### ImportIPNEXTSOHORTPProxyProfile End" );
                #endregion
            }
            catch( Exception e ) {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }

        }

        #endregion

        #region others.

        // import CMCluster
        public void importCMCluster( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "cm cluster" sheet as call-manager profiles under PATH_CM_PROFILES. A
            // row's MacAddress finds an existing profile by cmatMac, which is then updated.
            // Otherwise a new cmocCmProfile is created with that MAC and the next cmatTag. The
            // setting columns are grouped into '&'-joined property strings, bell names are
            // translated through htBellList, and feature codes go to the shared default
            // feature-code entry. After the profile is written, each network domain in the row is
            // passed to importCMTerminal.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportCMCluster Start" );
                Worksheet oSheet = null;

                try {
                    oSheet = (Worksheet)oWB.Worksheets[CM_CLUSTER];
                }
                catch( Exception e ) {
                    string a = e.ToString();
                    return;
                }
                int nLastRow = oSheet.UsedRange.Rows.Count;
                int nLastCol = oSheet.UsedRange.Columns.Count;
                string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                bool bChangeKey = false;
                string stName = "";
                string stModel = "";
                string stIp = "";
                string stControlPort = "";
                string stDesc = "";
                string stServerPort = "";
                string stLoginId = "";
                string stLoginPwd = "";
                string stFtpId = "";
                string stFtpPort = "";
                string stFtpPwd = "";
                string stFtpPassive = "";

                // This holds the number returned for the CallingParty column. Its text is what
                // ends up in stDesc.
                int iRow = 0;

                // htBellList maps bell names to apatBellId values and is read through m_oFrm. This
                // method never sets m_oFrm itself, so it relies on an earlier import having done
                // so.
                if( m_oFrm.htBellList.Count == 0 ) m_oFrm.htBellList =
                    Common.LoadIDToHashtable( ((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=apocBell)",
                    Common.GetSearchBaseDnText( Common.PATH_BELL ), "cn", "apatBellId" );

                // This is the next cmatTag under the profile base. strNextId keeps it between
                // rows, and only a created profile advances it.
                string stNextCMTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                Common.GetSearchBaseDnText(
                Common.PATH_CM_PROFILES ), "(cmatTag=*)", "cmatTag" );
                string strNextId = stNextCMTagId;

                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );

                    bChangeKey = false;
                    stNextCMTagId = strNextId;
                    // A row without a MacAddress cell searches for "(cmatMac=)" with an empty
                    // value. A new profile made from such a row gets an empty cmatMac.
                    stName = "";
                    stIp = "";
                    stDesc = "";
                    // Fresh collections are made for each row, so nothing carries over between
                    // rows except the running tag and the other string fields declared outside the loop.
                    Hashtable htAttributes = new Hashtable();
                    Hashtable directoryAttributes = new Hashtable();
                    Hashtable featurecodeAttributes = new Hashtable();
                    Hashtable networkdomainAttributes = new Hashtable();

                    // Each builder collects one attribute's '&'-joined pairs in column order. SIP
                    // settings become apatSipSrvConf, SSCP settings apatSscpSrvConf, HTTP, FTP and
                    // call options cmatProps, digit timers cmatTimeoutInfo, and bells cmatBellSet.
                    // Feature codes go to the default feature-code entry.
                    StringBuilder sbSipProperty = new StringBuilder();
                    StringBuilder sbProperty = new StringBuilder();
                    StringBuilder sbFeatureCodeProperty = new StringBuilder();
                    StringBuilder sbCmProperty = new StringBuilder();
                    StringBuilder sbTimeoutProperty = new StringBuilder();
                    StringBuilder sbBellProperty = new StringBuilder();

                    string[] arrNetDomainName = null;
                    for( int k = 0; k < strSheetColNames.Length; k++ ) {
                        if( objRowString[k] != "" ) {
                            switch( strSheetColNames[k] ) {
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        stNextCMTagId = objRowString[k];
                                    }
                                    break;
                                case "Name":
                                    stName = objRowString[k];
                                    htAttributes.Add( "cn", new CAttribute( "cn", stName, true ) );
                                    break;
                                case "SIPRetryCount":
                                    // Each property group is '&'-joined, with the separator
                                    // written before every entry but the first. For example,
                                    // "retry.count=3&retry.timeout=500".
                                    if( sbSipProperty.Length > 0 ) sbSipProperty.Append( "&" );
                                    sbSipProperty.Append( "retry.count=" + objRowString[k] );
                                    break;
                                case "SIPTimeout":
                                    if( sbSipProperty.Length > 0 ) sbSipProperty.Append( "&" );
                                    sbSipProperty.Append( "retry.timeout=" + objRowString[k] );
                                    break;
                                case "SIPInviteExpire":
                                    if( sbSipProperty.Length > 0 ) sbSipProperty.Append( "&" );
                                    sbSipProperty.Append( "invite.exp.timeout=" + objRowString[k] );
                                    break;
                                case "SIPRegisterExpire":
                                    if( sbSipProperty.Length > 0 ) sbSipProperty.Append( "&" );
                                    sbSipProperty.Append( "reg.exp.timeout=" + objRowString[k] );
                                    break;
                                case "SIPMinSessionExpire":
                                    if( sbSipProperty.Length > 0 ) sbSipProperty.Append( "&" );
                                    sbSipProperty.Append( "min.se=" + objRowString[k] );
                                    break;
                                case "SIPResponseType":
                                    if( sbSipProperty.Length > 0 ) sbSipProperty.Append( "&" );
                                    sbSipProperty.Append( "response=" + objRowString[k] );
                                    break;
                                case "SIPSDPType":
                                    if( sbSipProperty.Length > 0 ) sbSipProperty.Append( "&" );
                                    sbSipProperty.Append( "res.sdp.type=" + objRowString[k] );
                                    break;
                                case "SIPForceNAT":
                                    if( sbSipProperty.Length > 0 ) sbSipProperty.Append( "&" );
                                    // The NAT flag is upper-cased, as are the other true/false
                                    // style settings in this switch.
                                    sbSipProperty.Append( "nat.support=" + objRowString[k].ToUpper() );
                                    break;
                                case "SSCPKeepAlive":
                                    if( sbProperty.Length > 0 ) sbProperty.Append( "&" );
                                    sbProperty.Append( "keepalive.timeout=" + objRowString[k] );
                                    break;
                                case "SSCPRetryCount":
                                    if( sbProperty.Length > 0 ) sbProperty.Append( "&" );
                                    sbProperty.Append( "retry.count=" + objRowString[k] );
                                    break;
                                case "SSCPRetryTimeout":
                                    if( sbProperty.Length > 0 ) sbProperty.Append( "&" );
                                    sbProperty.Append( "retry.timeout=" + objRowString[k] );
                                    break;
                                case "SSCPPacketSize":
                                    if( sbProperty.Length > 0 ) sbProperty.Append( "&" );
                                    sbProperty.Append( "packet.size=" + objRowString[k] );
                                    break;
                                case "Park":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "park=" + objRowString[k] );
                                    break;
                                case "Pickup":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "pickup=" + objRowString[k] );
                                    break;
                                case "DirectPickup":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "dpickup=" + objRowString[k] );
                                    break;
                                case "HTTPAuth":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "http.auth=" + objRowString[k].ToUpper() );
                                    break;
                                case "ControlPort":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "http.port=" + objRowString[k] );
                                    // The control port goes into cmatProps as http.port and is
                                    // also kept in stControlPort.
                                    stControlPort = objRowString[k];
                                    break;
                                case "UserID":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "http.id=" + objRowString[k] );
                                    stLoginId = objRowString[k];
                                    break;
                                case "UserPassword":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "http.pwd=" + objRowString[k] );
                                    stLoginPwd = objRowString[k];
                                    break;
                                case "FTPPort":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "ftp.port=" + objRowString[k] );
                                    stFtpPort = objRowString[k];
                                    break;
                                case "FTPUserID":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "ftp.id=" + objRowString[k] );
                                    stFtpId = objRowString[k];
                                    break;
                                case "FTPUserPassword":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "ftp.pwd=" + objRowString[k] );
                                    stFtpPwd = objRowString[k];
                                    break;
                                case "InterDigitTimeout":
                                    if( sbTimeoutProperty.Length > 0 ) sbTimeoutProperty.Append( "&" );
                                    sbTimeoutProperty.Append( "inter.digit=" + objRowString[k] );
                                    break;
                                case "InitialDigitTimeout":
                                    if( sbTimeoutProperty.Length > 0 ) sbTimeoutProperty.Append( "&" );
                                    sbTimeoutProperty.Append( "init.digit=" + objRowString[k] );
                                    break;
                                case "InternalCall":
                                    if( sbBellProperty.Length > 0 ) sbBellProperty.Append( "&" );
                                    // The bell name is resolved through htBellList. A name that is
                                    // missing gives null, which is appended as an empty value,
                                    // e.g. "internal=".
                                    string originId = (string)m_oFrm.htBellList[objRowString[k]];
                                    sbBellProperty.Append( "internal=" + originId );
                                    break;
                                case "ExternalCall":
                                    if( sbBellProperty.Length > 0 ) sbBellProperty.Append( "&" );
                                    // originId is declared in the InternalCall section. C# scopes
                                    // a local declared in a switch section to the whole switch
                                    // block, so this section assigns and reuses it.
                                    originId = (string)m_oFrm.htBellList[objRowString[k]];
                                    sbBellProperty.Append( "external=" + originId );
                                    break;
                                case "InternalFwdCall":
                                    if( sbBellProperty.Length > 0 ) sbBellProperty.Append( "&" );
                                    originId = (string)m_oFrm.htBellList[objRowString[k]];
                                    sbBellProperty.Append( "internal.forwarded=" + originId );
                                    break;
                                case "ExternalFwdCall":
                                    if( sbBellProperty.Length > 0 ) sbBellProperty.Append( "&" );
                                    originId = (string)m_oFrm.htBellList[objRowString[k]];
                                    sbBellProperty.Append( "external.forwarded=" + originId );
                                    break;
                                case "CallingParty":
                                    // CallingParty is mapped to a numeric id, and that id is
                                    // stored in cmatCIDShowT.
                                    iRow = ExcelCommon.getIdFromCallingPartyPres( objRowString[k] );
                                    // If getIdFromCallingPartyPres returns 2, cmatCIDShowT is
                                    // written as "2". An int always has text, so any filled
                                    // CallingParty cell makes stDesc non-empty and the attribute
                                    // is written.
                                    stDesc = iRow.ToString();
                                    break;
                                case "MaxRecentCall":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "max.recent.call=" + objRowString[k] );
                                    break;
                                case "CACMode":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "cac.mode=" + objRowString[k] );
                                    break;
                                case "OffnetTransfer":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "enable.offnet.transfer=" + objRowString[k].ToUpper() );
                                    break;
                                // The MacAddress column is kept in stIp. It is the lookup key for
                                // the existing profile and the cmatMac of a new one.
                                case "MacAddress":
                                    stIp = objRowString[k];
                                    break;
                                case "AbsActivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "abs.reg=" + objRowString[k] );
                                    break;
                                case "AbsDeactivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "abs.cancel=" + objRowString[k] );
                                    break;
                                case "CWActivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "wait.reg=" + objRowString[k] );
                                    break;
                                case "CWDeactivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "wait.cancel=" + objRowString[k] );
                                    break;
                                case "CFwdAllRegister":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.all.reg=" + objRowString[k] );
                                    break;
                                case "CFwdBusyRegister":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.busy.reg=" + objRowString[k] );
                                    break;
                                case "CFwdNoAnswerRegister":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.noanswer.reg=" + objRowString[k] );
                                    break;
                                case "CFwdCancel":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.cancel=" + objRowString[k] );
                                    break;
                                case "CFwdAllActivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.all.enable=" + objRowString[k] );
                                    break;
                                case "CFwdAllDeactivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.all.disable=" + objRowString[k] );
                                    break;
                                case "CFwdBusyActivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.busy.enable=" + objRowString[k] );
                                    break;
                                case "CFwdBusyDeactivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.busy.disable=" + objRowString[k] );
                                    break;
                                case "CFwdNoAnswerActivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.noanswer.enable=" + objRowString[k] );
                                    break;
                                case "CFwdNoAnswerDeactivation":
                                    if( sbFeatureCodeProperty.Length > 0 ) sbFeatureCodeProperty.Append( "&" );
                                    sbFeatureCodeProperty.Append( "fwd.noanswer.disable=" + objRowString[k] );
                                    break;
                                case "SaveRecentCall":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "recent.call.save=" + objRowString[k].ToUpper() );
                                    break;
                                // These four columns are written directly as single attributes
                                // instead of being joined into a property string.
                                case "SipPort":
                                    htAttributes.Add( "cmatSipPort",
                                        new CAttribute( "cmatSipPort", objRowString[k], true ) );
                                    break;
                                case "DefaultLanguege":
                                    htAttributes.Add( "cmatDefaultLang",
                                        new CAttribute( "cmatDefaultLang", objRowString[k], true ) );
                                    break;
                                case "AgentInfo":
                                    htAttributes.Add( "cmatAgentInfo",
                                        new CAttribute( "cmatAgentInfo", objRowString[k], true ) );
                                    break;
                                case "UpdateTimeout":
                                    htAttributes.Add( "cmatUpdateTimeout",
                                        new CAttribute( "cmatUpdateTimeout", objRowString[k], true ) );
                                    break;
                                // NetworkDomain is a '/' list. Each name becomes one call of
                                // importCMTerminal after the profile has been written.
                                case "NetworkDomain":
                                    // A cell "d1/d2" gives two domains. A trailing '/', as in
                                    // "d1/", also passes an empty domain name to importCMTerminal.
                                    char[] delimiterChars = { '/' };
                                    arrNetDomainName = objRowString[k].Split( delimiterChars );
                                    break;
                                case "FTPPassiveMode":
                                    if( sbCmProperty.Length > 0 ) sbCmProperty.Append( "&" );
                                    sbCmProperty.Append( "ftp.passive=" + objRowString[k].ToUpper() );
                                    stFtpPassive = objRowString[k].ToUpper();
                                    break;
                                case "SecondInterDigitTimeout":
                                    if( sbTimeoutProperty.Length > 0 ) sbTimeoutProperty.Append( "&" );
                                    sbTimeoutProperty.Append( "inter.digit2=" + objRowString[k] );
                                    break;
                                case "NumberOfDigit":
                                    if( sbTimeoutProperty.Length > 0 ) sbTimeoutProperty.Append( "&" );
                                    sbTimeoutProperty.Append( "inter.digit.len=" + objRowString[k] );
                                    break;
                            }
                        }
                    }

                    // Each grouped attribute is added only when its builder received at least one
                    // pair. A row with no timer columns therefore leaves cmatTimeoutInfo out.
                    if( sbTimeoutProperty.Length > 0 ) {
                        htAttributes.Add( "cmatTimeoutInfo",
                            new CAttribute( "cmatTimeoutInfo", sbTimeoutProperty.ToString(), true ) );
                    }

                    if( sbCmProperty.Length > 0 ) {
                        // With HTTPAuth "yes", ControlPort 8080 and MaxRecentCall 20 in that
                        // column order, cmatProps reads
                        // "http.auth=YES&http.port=8080&max.recent.call=20".
                        htAttributes.Add( "cmatProps", new CAttribute( "cmatProps", sbCmProperty.ToString(), true ) );
                    }

                    if( stDesc != "" ) {
                        htAttributes.Add( "cmatCIDShowT",
                            new CAttribute( "cmatCIDShowT", stDesc, true ) );
                    }

                    // cmatBellSet holds bell ids by call kind. It reads "internal=3&external=4"
                    // when the two bell names map to 3 and 4.
                    if( sbBellProperty.Length > 0 ) {
                        htAttributes.Add( "cmatBellSet",
                            new CAttribute( "cmatBellSet", sbBellProperty.ToString(), true ) );
                    }

                    if( sbProperty.Length > 0 ) {
                        htAttributes.Add( "apatSscpSrvConf",
                            new CAttribute( "apatSscpSrvConf", sbProperty.ToString(), true ) );
                    }

                    if( sbSipProperty.Length > 0 ) {
                        htAttributes.Add( "apatSipSrvConf",
                            new CAttribute( "apatSipSrvConf", sbSipProperty.ToString(), true ) );
                    }

                    // verify existing entry
                    ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                        "(cmatMac=" + stIp + ")", Common.GetSearchBaseDnText( Common.PATH_CM_PROFILES ) );
                    CLdapEntry findCMExist = null;
                    // If several profiles share the MAC, only the first is updated, and it is the
                    // profile importCMTerminal works under.
                    if( aResultList.Count > 0 ) {
                        findCMExist = (CLdapEntry)aResultList[0];
                    }

                    CLdapEntry oLdapEntry = null;
                    // nSetMode stays 0 only if neither branch runs. Each branch sets it before
                    // touching the directory, so after a failed write importCMTerminal still
                    // receives 1 or 2.
                    int nSetMode = 0;

                    try {
                        if( findCMExist != null ) {
                            // nSetMode tells importCMTerminal what to do: 2 means the profile
                            // already existed and its domains are updated, and 1 means it was just
                            // created and its domains and terminals are created.
                            nSetMode = 2;
                            string orgDn = findCMExist.getDn();
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(
                                orgDn, htAttributes );
                        }
                        else {
                            nSetMode = 1;
                            // The MAC and tag are added only when creating, so an update never
                            // changes these identity attributes of an existing profile.
                            htAttributes.Add( "cmatMac", new CAttribute( "cmatMac", stIp, true ) );
                            htAttributes.Add( "cmatTag", new CAttribute( "cmatTag", stNextCMTagId, true ) );

                            oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                               Common.GetSearchBaseDnText( Common.PATH_CM_PROFILES ), "cmatTag", stNextCMTagId,
                               "cmocCmProfile", htAttributes );

                            // Starting at 30, three new profiles take 30, 31 and 32, while an
                            // updated profile takes no tag.
                            if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                            {
                                int iId = int.Parse( stNextCMTagId );
                                iId++;
                                stNextCMTagId = iId.ToString();
                                strNextId = stNextCMTagId;
                            }
                        }
                    }
                    catch( Exception er ) {
                        // A failed profile write is reported and the row carries on. The terminal
                        // and feature-code steps below still run, and progress is still reported.
                        oFrm.ExceptionMessageBox( er );
                    }

                    // The terminal import runs after the profile write, because it looks the
                    // profile up by cn to get its cmatTag.
                    if( arrNetDomainName != null ) {
                        // importCMTerminal reads the whole terminal sheet again for every domain,
                        // so a row with three domains scans that sheet three times.
                        for( int iRowLen = 0; iRowLen < arrNetDomainName.Length; iRowLen++ ) {
                            importCMTerminal( stName, arrNetDomainName[iRowLen],
                                oWB, findCMExist, oLdapEntry, nSetMode, stIp, oFrm );
                        }
                    }

                    // Feature codes are written to the shared "default" feature-code entry, not to
                    // this profile. Each row that has feature codes overwrites the previous row's
                    // values. If no default entry exists, nothing is written.
                    if( sbFeatureCodeProperty.Length > 0 ) {
                        // Only the feature-code text is sent; the default entry's other attributes
                        // are not part of this update table.
                        Hashtable htDefaultfeatureCodeAttributes = new Hashtable();
                        htDefaultfeatureCodeAttributes.Add( "cmatCmdConf",
                            new CAttribute( "cmatCmdConf", sbFeatureCodeProperty.ToString(), true ) );

                        // The default feature-code entry is looked up again for every row that has
                        // feature codes.
                        ArrayList aDirResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                            "(cn=default)", Common.GetSearchBaseDnText( Common.PATH_FEATURE_CODES ) );
                        CLdapEntry findFeaturecodeExist = null;
                        if( aDirResultList.Count > 0 ) {
                            findFeaturecodeExist = (CLdapEntry)aDirResultList[0];
                        }

                        try {
                            if( findFeaturecodeExist != null ) {
                                string orgDn = findFeaturecodeExist.getDn();
                                ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(
                                    orgDn, htDefaultfeatureCodeAttributes );
                            }
                        }
                        catch( Exception eq ) {
                            oFrm.ExceptionMessageBox( eq );
                        }

                    }

                    // Progress is reported once per row, whether or not the write succeeded.
                    oFrm.updateProgress( "Set", CM_CLUSTER, nLastRow - 1, i - 1, stName );
                }

                oFrm.updateCategoryProgress( "Import", "System" );
                System.Diagnostics.Trace.WriteLine( "###### ImportCMCluster End" );
            }
            catch( Exception ew ) {
                System.Diagnostics.Trace.WriteLine( ew.ToString() );
                oFrm.ExceptionMessageBox( ew );
            }
        }

        // private import CallManager Terminal.
        private void importCMTerminal( string sCMName, string sNetworkDomainName, Workbook oWB,
            CLdapEntry oMacEntry, CLdapEntry oEntry, int nImportKind, string sMacAddress, ExcelExportImport oFrm ) {
            // Builds and writes the network domain of one profile. It reads every row of the "cm
            // terminal" sheet, keeps the rows whose CMName and NetworkDomainName match the
            // arguments, and gathers their values into three tables: one for the domain entry and
            // one each for the IPv4 and IPv6 terminals. In update mode, nImportKind 2, the
            // existing domain and its terminals are updated. Otherwise both terminals are created
            // first, and then the domain entry under the new profile oEntry.
            Worksheet oSheet = null;

            try {
                // A missing terminal sheet ends this call quietly, and the profile written by
                // importCMCluster is left without domains.
                oSheet = (Worksheet)oWB.Worksheets[CM_TERMINAL];
            }
            catch( Exception e ) {
                string aa = e.ToString();
                return;
            }
            int nLastRow = oSheet.UsedRange.Rows.Count;
            int nLastCol = oSheet.UsedRange.Columns.Count;
            string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
            Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
            System.Array ar_header = (System.Array)rg_header.Cells.Value2;
            string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

            bool bChangeKey = false;
            // The three tables are not cleared between rows, so they gather every matching row. A
            // second matching row that fills the same column makes Hashtable.Add throw, which ends
            // the cluster import, so each profile and domain pair is expected on a single row.
            Hashtable cmTer4Attributes = new Hashtable();
            Hashtable ver4Hash = new Hashtable();
            Hashtable ver6Hash = new Hashtable();
            // The tag is read fresh on each call, so the terminals of successive domains are
            // numbered from whatever getUid returns at that moment.
            string stNextCMTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                Common.GetSearchBaseDnText(
                Common.PATH_CM_TERMINAL ), "(cmatTag=*)", "cmatTag" );

            // bSkipKey stops reading a row once its CMName or NetworkDomainName does not match.
            // Whatever such a row set before the mismatch is restored afterwards.
            bool bSkipKey = false;
            // Every row of the terminal sheet is visited. Rows for other profiles and domains are
            // read too, and then undone by the restore step.
            for( int i = 2; i <= nLastRow; i++ ) {
                Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );
                string stPrevTagId = stNextCMTagId;
                bool bPrevChangeKey = bChangeKey;
                // Hashtable.Clone copies only the table, which is enough here because rows only
                // add keys. Putting the copy back removes exactly the keys a rejected row added.
                Hashtable cmTer4Prev = (Hashtable)cmTer4Attributes.Clone();
                Hashtable ver4Prev = (Hashtable)ver4Hash.Clone();
                Hashtable ver6Prev = (Hashtable)ver6Hash.Clone();
                bChangeKey = false;
                bSkipKey = false;

                for( int k = 0; k < strSheetColNames.Length; k++ ) {
                    // The check runs before each column, so the columns after the mismatching one
                    // are never read for that row.
                    if( bSkipKey ) break;
                    // Empty cells are skipped before the switch. A row with an empty CMName or
                    // NetworkDomainName cell is therefore not rejected by that column, and it is
                    // merged like a matching row.
                    if( objRowString[k] != "" ) {
                        switch( strSheetColNames[k] ) {
                            case "TagId":
                                if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                {
                                    bChangeKey = true;
                                    // A TagId on a matching row replaces the starting tag of the
                                    // terminals created below.
                                    stNextCMTagId = objRowString[k];
                                }
                                break;
                            case "CMName":
                                if( !objRowString[k].Equals( sCMName ) )
                                    bSkipKey = true;
                                break;
                            case "NetworkDomainName":
                                if( objRowString[k].Equals( sNetworkDomainName ) ) {
                                    // The domain entry's cn is the network domain name, and the
                                    // same value serves both IPv4 and IPv6.
                                    cmTer4Attributes.Add( // 4,6 동일함.
                                        "cn",
                                        new CAttribute( "cn", objRowString[k], true ) );
                                }
                                else {
                                    bSkipKey = true;
                                }
                                break;
                            // Ip4 and Ip6 go to the domain entry, not to the terminals. The Ver4Ip
                            // and Ver6Ip columns are what fill the terminals' cmatIp.
                            case "Ip4":
                                cmTer4Attributes.Add(
                                    "cmatIp",
                                    new CAttribute( "cmatIp", objRowString[k], true ) );
                                break;
                            case "Ip6":
                                cmTer4Attributes.Add(
                                   "cmatIp6",
                                   new CAttribute( "cmatIp6", objRowString[k], true ) );
                                break;
                            // The Ver4* columns fill the IPv4 terminal entry and the Ver6* columns
                            // fill the IPv6 one. Both use the same attribute names.
                            case "Ver4Ip":
                                ver4Hash.Add(
                                    "cmatIp",
                                    new CAttribute( "cmatIp", objRowString[k], true ) );
                                break;
                            case "Ver4UserInputIp":
                                ver4Hash.Add(
                                    "cmatUserInputIp",
                                    new CAttribute( "cmatUserInputIp", objRowString[k], true ) );
                                break;
                            case "Ver4SipPort":
                                ver4Hash.Add(
                                    "cmatSipPort",
                                    new CAttribute( "cmatSipPort", objRowString[k], true ) );
                                break;
                            case "Ver4IsEnable":
                                ver4Hash.Add(
                                    "cmatIsEnable",
                                    new CAttribute( "cmatIsEnable", objRowString[k].ToUpper(), true ) );
                                break;
                            case "Ver4IsInDomain":
                                ver4Hash.Add(
                                    "cmatIsInDomain",
                                    new CAttribute( "cmatIsInDomain", objRowString[k].ToUpper(), true ) );
                                break;
                            case "Ver4UseKeepAlive":
                                ver4Hash.Add(
                                    "cmatUseKeepAlive",
                                    new CAttribute( "cmatUseKeepAlive", objRowString[k].ToUpper(), true ) );
                                break;
                            case "Ver4RegT":
                                ver4Hash.Add(
                                    "cmatRegT",
                                    new CAttribute( "cmatRegT", objRowString[k], true ) );
                                break;
                            case "Ver4Version":
                                ver4Hash.Add(
                                    "apatVersion",
                                    new CAttribute( "apatVersion", objRowString[k], true ) );
                                break;
                            case "Ver4NetProtocolT":
                                ver4Hash.Add(
                                    "cmatNetProtocolT",
                                    new CAttribute( "cmatNetProtocolT", objRowString[k], true ) );
                                break;
                            case "Ver4TerminalState":
                                ver4Hash.Add(
                                    "cmatTerminalState",
                                    new CAttribute( "cmatTerminalState", objRowString[k], true ) );
                                break;
                            // ver6
                            case "Ver6Ip":
                                ver6Hash.Add(
                                   "cmatIp",
                                   new CAttribute( "cmatIp", objRowString[k], true ) );
                                break;
                            case "Ver6UserInputIp":
                                ver6Hash.Add(
                                    "cmatUserInputIp",
                                    new CAttribute( "cmatUserInputIp", objRowString[k], true ) );
                                break;
                            case "Ver6SipPort":
                                ver6Hash.Add(
                                    "cmatSipPort",
                                    new CAttribute( "cmatSipPort", objRowString[k], true ) );
                                break;
                            case "Ver6IsEnable":
                                ver6Hash.Add(
                                    "cmatIsEnable",
                                    new CAttribute( "cmatIsEnable", objRowString[k].ToUpper(), true ) );
                                break;
                            case "Ver6IsInDomain":
                                ver6Hash.Add(
                                    "cmatIsInDomain",
                                    new CAttribute( "cmatIsInDomain", objRowString[k].ToUpper(), true ) );
                                break;
                            case "Ver6UseKeepAlive":
                                ver6Hash.Add(
                                    "cmatUseKeepAlive",
                                    new CAttribute( "cmatUseKeepAlive", objRowString[k].ToUpper(), true ) );
                                break;
                            case "Ver6RegT":
                                ver6Hash.Add(
                                    "cmatRegT",
                                    new CAttribute( "cmatRegT", objRowString[k], true ) );
                                break;
                            case "Ver6Version":
                                ver6Hash.Add(
                                    "apatVersion",
                                    new CAttribute( "apatVersion", objRowString[k], true ) );
                                break;
                            case "Ver6NetProtocolT":
                                ver6Hash.Add(
                                    "cmatNetProtocolT",
                                    new CAttribute( "cmatNetProtocolT", objRowString[k], true ) );
                                break;
                            case "Ver6TerminalState":
                                ver6Hash.Add(
                                    "cmatTerminalState",
                                    new CAttribute( "cmatTerminalState", objRowString[k], true ) );
                                break;
                        }
                    }
                }
                if( bSkipKey ) {
                    stNextCMTagId = stPrevTagId;
                    bChangeKey = bPrevChangeKey;
                    cmTer4Attributes = cmTer4Prev;
                    ver4Hash = ver4Prev;
                    ver6Hash = ver6Prev;
                }
            }

            // The owning profile is found by cn. Its first match provides the cmatTag that the
            // owner DNs of new terminals point to.
            ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                "(cn=" + sCMName + ")", Common.GetSearchBaseDnText( Common.PATH_CM_PROFILES ) );
            // The index is taken without a count check and outside the try below. An empty result
            // throws straight back to importCMCluster's outer catch, which ends the sheet.
            CLdapEntry entry = (CLdapEntry)aResultList[0];
            string strCmTagId = "";
            // If the profile has no cmatTag, strCmTagId stays empty and new terminals get the
            // owner "cmatTag=," followed by the profile path.
            if( entry.Attributes.ContainsKey( "cmatTag" ) )
                strCmTagId = ((CAttribute)(entry.Attributes["cmatTag"])).Value;

            try {
                // Update mode: the domain entry under the existing profile is found by cn, and the
                // terminals it names through cmatTerminalId and cmatTerminal6Id are then updated.
                if( nImportKind == 2 ) {
                    // oMacEntry is the profile that importCMCluster found by MAC. The domain is
                    // searched for beneath it by cn, and the first result is used without a count
                    // check.
                    string orgDn = oMacEntry.getDn();
                    ArrayList aResultList4 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                        "(cn=" + sNetworkDomainName + ")", orgDn);
                    CLdapEntry entry4 = (CLdapEntry)aResultList4[0];
                    orgDn = entry4.getDn();
                    ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue( orgDn, cmTer4Attributes );

                    string strTer4TagId = "";
                    string strTer6TagId = "";
                    // The domain entry names its terminals by tag. A missing attribute leaves that
                    // tag empty, and the terminal is then not updated.
                    if( entry4.Attributes.ContainsKey( "cmatTerminalId" ) )
                        strTer4TagId = ((CAttribute)(entry4.Attributes["cmatTerminalId"])).Value;
                    if( entry4.Attributes.ContainsKey( "cmatTerminal6Id" ) )
                        strTer6TagId = ((CAttribute)(entry4.Attributes["cmatTerminal6Id"])).Value;

                    // The filter pairs the tag with the terminal object class, for example
                    // "(&(cmatTag=15)(objectClass=cmocTerminal))".
                    string strFind4 = "(&(cmatTag=" + (strTer4TagId) + ")(objectClass=cmocTerminal))";
                    ArrayList aResultList3 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                        strFind4, Common.GetSearchBaseDnText( Common.PATH_CM_TERMINAL ) );
                    // The terminal is updated only when the domain entry names one. The search
                    // runs before this check, so it also runs with an empty tag.
                    if( strTer4TagId != "" ) {
                        // The first terminal with that tag receives the Ver4 columns. If none is
                        // found, the index throws and the exception is rethrown.
                        CLdapEntry entry3 = (CLdapEntry)aResultList3[0];
                        string orgDndup = entry3.getDn();
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue( orgDndup, ver4Hash );
                    }
                    string strFind6 = "(&(cmatTag=" + (strTer6TagId) + ")(objectClass=cmocTerminal))";
                    ArrayList aResultList5 = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                        strFind6, Common.GetSearchBaseDnText( Common.PATH_CM_TERMINAL ) );
                    if( strTer6TagId != "" ) {
                        // The IPv6 terminal is updated in the same way, from the Ver6 columns.
                        CLdapEntry entry5 = (CLdapEntry)aResultList5[0];
                        string orgDndup = entry5.getDn();
                        ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue( orgDndup, ver6Hash );
                    }


                }
                else {
                    // Create mode: each terminal family that has any columns gets a new terminal,
                    // and its tag is recorded on the domain entry before that entry is created.
                    if( ver4Hash.Count > 0 ) {
                        // Creation happens only for the families that had columns. A domain whose
                        // rows carry no Ver4 or Ver6 values gets no terminals and no terminal ids.
                        cmTer4Attributes.Add(
                            "cmatTerminalId",
                            new CAttribute( "cmatTerminalId", stNextCMTagId, true ) );
                        ver4Hash.Add( "cmatTag", new CAttribute( "cmatTag", stNextCMTagId, true ) );
                        ver4Hash.Add( "cmatOwner",
                            new CAttribute( "cmatOwner",
                                "cmatTag=" + strCmTagId + "," + Common.PATH_CM_PROFILES, true ) );
                        // New terminals get type "7" and inherit the profile's MAC address.
                        ver4Hash.Add( "cmatTerminalT", new CAttribute( "cmatTerminalT", "7", true ) );
                        ver4Hash.Add( "cmatMac", new CAttribute( "cmatMac", sMacAddress, true ) );
                        // The hashtable key is cmatNetDomainName, while the CAttribute is named
                        // cmatNetworkDomainName. Whichever name the LDAP layer uses is what gets
                        // written.
                        ver4Hash.Add( "cmatNetDomainName", new CAttribute( "cmatNetworkDomainName", sNetworkDomainName, true ) );

                        CLdapEntry oObjEntry2 = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                          Common.GetSearchBaseDnText( Common.PATH_CM_TERMINAL ), "cmatTag", stNextCMTagId,
                          "cmocTerminal", ver4Hash );

                        // The IPv4 terminal takes the first tag and, when the counter advances,
                        // the IPv6 terminal takes the next. With getUid at 12 they become 12 and
                        // 13, and the domain entry records cmatTerminalId 12 and cmatTerminal6Id
                        // 13.
                        if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                        {
                            int iId = int.Parse( stNextCMTagId );
                            iId++;
                            stNextCMTagId = iId.ToString();
                        }
                    }

                    if( ver6Hash.Count > 0 ) {
                        cmTer4Attributes.Add(
                        "cmatTerminal6Id",
                        new CAttribute( "cmatTerminal6Id", stNextCMTagId, true ) );
                        ver6Hash.Add( "cmatTag", new CAttribute( "cmatTag", stNextCMTagId, true ) );
                        ver6Hash.Add( "cmatOwner",
                        new CAttribute( "cmatOwner",
                             "cmatTag=" + strCmTagId + "," + Common.PATH_CM_PROFILES, true ) );
                        ver6Hash.Add( "cmatTerminalT", new CAttribute( "cmatTerminalT", "7", true ) );
                        ver6Hash.Add( "cmatMac", new CAttribute( "cmatMac", sMacAddress, true ) );
                        ver6Hash.Add( "cmatNetDomainName", new CAttribute( "cmatNetworkDomainName", sNetworkDomainName, true ) );

                        CLdapEntry oObjEntry2 = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                          Common.GetSearchBaseDnText( Common.PATH_CM_TERMINAL ), "cmatTag", stNextCMTagId,
                          "cmocTerminal", ver6Hash );

                        if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                        {
                            int iId = int.Parse( stNextCMTagId );
                            iId++;
                            stNextCMTagId = iId.ToString();
                        }
                    }

                    // The domain entry is created under the profile's own DN with cn equal to the
                    // domain. It is created last so that it can carry both terminal ids.
                    CLdapEntry addEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                        oEntry.getDn(), "cn", sNetworkDomainName,
                      "cmocNetworkDomain", cmTer4Attributes );
                }

            }
            catch( Exception ee ) {
                // The exception is rethrown to importCMCluster, where it reaches the outer catch
                // and stops the cluster sheet.
                throw ee;
            }

        }

        // import Device Pool
        public void importDevicePool( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "device pool" sheet as cmocDevicePool entries under PATH_DEVICE_POOL.
            // Before any row is read, three name-to-tag maps are built from the directory:
            // directory preference profiles, call-manager preference profiles and regions. The
            // sm_preference, cm_preference and region columns are translated through them. A pool
            // named "default" is updated in place when it exists, and every other row creates a
            // new pool with the next apatTag.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportDevicePool Start" );
                m_oFrm = oFrm;
                Worksheet oSheet = null;

                try {
                    oSheet = (Worksheet)oWB.Worksheets[DEVICE_POOL];
                }
                catch( Exception e ) {
                    string aa = e.ToString();
                    return;
                }
                int nLastRow = oSheet.UsedRange.Rows.Count;
                int nLastCol = oSheet.UsedRange.Columns.Count;
                string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                string stNextCMTagId = "";
                stNextCMTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText( Common.PATH_DEVICE_POOL ), "(apatTag=*)", "apatTag" );

                // These maps are rebuilt on every call rather than cached on the form, so
                // preferences and regions imported earlier in the same session are included.
                Hashtable prefList = new Hashtable();
                Hashtable prefCPList = new Hashtable();
                Hashtable regIdList = new Hashtable();

                string stDP_Id = "";
                string stDP_Name = "";

                // The profile search base is the plain PATH_GLOBAL_PREF_PROFILE path. Every
                // returned entry is expected to carry both apatTag and cn.
                ArrayList aSmlist = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                    "(objectClass=apocDirPrefProfile)",
                    Common.PATH_GLOBAL_PREF_PROFILE );
                string strProfileID = "";
                string strProfileName = "";
                // Profile, preference and region names become hashtable keys. If two entries share
                // a cn, Add throws and the import ends.
                for( int i = 0; i < aSmlist.Count; i++ ) {
                    CLdapEntry oEntry = (CLdapEntry)aSmlist[i];
                    // An entry lacking apatTag or cn gives null from the indexer. Reading Value
                    // from it then throws, which ends the import before any row is read.
                    strProfileID = ((CAttribute)(oEntry.Attributes["apatTag"])).Value;
                    strProfileName = ((CAttribute)(oEntry.Attributes["cn"])).Value;
                    prefList.Add( strProfileName, strProfileID );
                }

                ArrayList aCmlist = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                     "(objectClass=cmocPrefProfile)",
                    Common.PATH_PREFERENCE_PROFILES );
                for( int i = 0; i < aCmlist.Count; i++ ) {
                    CLdapEntry oEntry = (CLdapEntry)aCmlist[i];
                    // Call-manager preference profiles are keyed by cmatTag rather than apatTag.
                    strProfileID = ((CAttribute)(oEntry.Attributes["cmatTag"])).Value;
                    strProfileName = ((CAttribute)(oEntry.Attributes["cn"])).Value;
                    prefCPList.Add( strProfileName, strProfileID );
                }

                ArrayList aReglist = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                    "(objectClass=apocRegion)", Common.PATH_REGIONS );
                for( int i = 0; i < aReglist.Count; i++ ) {
                    CLdapEntry oEntry = (CLdapEntry)aReglist[i];
                    strProfileID = ((CAttribute)(oEntry.Attributes["apatTag"])).Value;
                    strProfileName = ((CAttribute)(oEntry.Attributes["cn"])).Value;
                    regIdList.Add( strProfileName, strProfileID );
                }

                bool bChangeKey = false;
                string strNextId = stNextCMTagId;
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );

                    Hashtable htAttributes = new Hashtable();
                    StringBuilder sbTmps = new StringBuilder();
                    bChangeKey = false;
                    stNextCMTagId = strNextId;
                    stDP_Name = "";
                    for( int k = 0; k < strSheetColNames.Length; k++ ) {
                        if( objRowString[k] != "" ) {
                            switch( strSheetColNames[k] ) {
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD ) 
                                    {
                                        bChangeKey = true;
                                        stNextCMTagId = objRowString[k];
                                    }
                                    break;
                                case "Name":
                                    stDP_Name = objRowString[k];
                                    htAttributes.Add(
                                        "cn",
                                        new CAttribute( "cn", objRowString[k], true ) );
                                    break;
                                case "Desc":
                                    htAttributes.Add(
                                        "description",
                                        new CAttribute( "description", objRowString[k], true ) );
                                    break;
                                // Unknown names leave the reference unset, because a missing key
                                // reads as null.
                                case "sm_preference":
                                    stDP_Id = (string)prefList[objRowString[k]];
                                    if( stDP_Id != null ) {
                                        htAttributes.Add(
                                            "apatDirPrefProfileId",
                                            new CAttribute( "apatDirPrefProfileId", stDP_Id, true ) );
                                    }
                                    break;
                                case "cm_preference":
                                    stDP_Id = (string)prefCPList[objRowString[k]];
                                    if( stDP_Id != null ) {
                                        htAttributes.Add(
                                            "cmatPrefProfileId",
                                            new CAttribute( "cmatPrefProfileId", stDP_Id, true ) );
                                    }
                                    break;
                                // The column title matched here is the REGION constant, "region",
                                // which is the same text as the region sheet's name.
                                case REGION:
                                    stDP_Id = (string)regIdList[objRowString[k]];
                                    if( stDP_Id != null ) {
                                        htAttributes.Add(
                                            "apatRegionId",
                                            new CAttribute( "apatRegionId", stDP_Id, true ) );
                                    }
                                    break;
                            }
                        }
                    }

                    // A pool named "default" is only updated, and only if one exists; every other
                    // name creates a new pool.
                    if( stDP_Name.CompareTo( "default" ) == 0 )
                    {
                        // The search combines object class and cn, and only the first result is
                        // updated.
                        ArrayList resultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                            "(&(objectClass=cmocDevicePool)(cn=" + stDP_Name + "))", Common.GetSearchBaseDnText( Common.PATH_DEVICE_POOL ) );


                        if( resultList.Count > 0 ) {
                            try {
                                CLdapEntry orgEntry = (CLdapEntry)resultList[0];
                                string orgdn = orgEntry.getDn();
                                // cn is removed, so the update does not rewrite the name the pool
                                // was found by.
                                htAttributes.Remove( "cn" );
                                ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue( orgdn, htAttributes );
                            }
                            catch( Exception ea ) {
                                oFrm.ExceptionMessageBox( ea );
                            }
                        }
                    }
                    else {
                        htAttributes.Add( "apatTag", new CAttribute( "apatTag", stNextCMTagId, true ) );

                        CLdapEntry oLdapEntry = null;
                        try {
                            oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                                Common.GetSearchBaseDnText( Common.PATH_DEVICE_POOL ), "apatTag", stNextCMTagId,
                                "cmocDevicePool", htAttributes );
                        }
                        catch( Exception ef ) {
                            // The exception is rethrown, so a failed pool create ends the sheet
                            // through the outer catch.
                            throw ef;
                        }

                        if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                        {
                            int iId = int.Parse( stNextCMTagId );
                            iId++;
                            stNextCMTagId = iId.ToString();
                            strNextId = stNextCMTagId;
                        }
                    }

                    // Progress is reported for every row, including a "default" row that found
                    // nothing to update.
                    oFrm.updateProgress( "Set", DEVICE_POOL, nLastRow - 1, i - 1, stDP_Name );
                }

                oFrm.updateCategoryProgress( "Import", "System" );
                System.Diagnostics.Trace.WriteLine( "###### ImportDevicePool End" );
            }
            catch( Exception eg ) {
                System.Diagnostics.Trace.WriteLine( eg.ToString() );
                oFrm.ExceptionMessageBox( eg );
            }
        }

        // import Region
        public void importRegion( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "region" sheet as apocRegion entries under PATH_REGIONS and records each
            // region's tag in htReginIdList. It then imports the audio and video codec sheets, and
            // passes the three resulting maps to the codec policy import. The codec and policy
            // methods rethrow their errors, so any failure there arrives in this method's catch.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportRegion Start" );
                Worksheet oSheet = null;

                try {
                    oSheet = (Worksheet)oWB.Worksheets[REGION];
                }
                catch( Exception e ) {
                    string aa = e.ToString();
                    return;
                }
                int nLastRow = oSheet.UsedRange.Rows.Count;
                int nLastCol = oSheet.UsedRange.Columns.Count;
                string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                string stNextCMTagId = "";
                stNextCMTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText( Common.PATH_REGIONS ), "(apatTag=*)", "apatTag" );
                bool bChangeKey = false;
                string strNextId = stNextCMTagId;
                // This maps region name to tag for importCodecPolicy. A repeated name makes Add
                // throw inside the row's try, so the second row is reported and not created. A
                // second "default" row throws outside that try and ends the import.
                Hashtable htReginIdList = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );

                    Hashtable htAttributes = new Hashtable();
                    bChangeKey = false;
                    stNextCMTagId = strNextId;
                    string stRegion_Name = "";
                    string stRegion_Desc = "";
                    for( int k = 0; k < strSheetColNames.Length; k++ ) {
                        // This sheet has no empty-cell guard, so the switch sees every column,
                        // blank ones included.
                        switch( strSheetColNames[k] ) {
                            case "TagId":
                                // The TagId case tests for an empty cell itself, so a blank TagId
                                // keeps the running tag.
                                if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD && objRowString[k] != "" )
                                {
                                    bChangeKey = true;
                                    stNextCMTagId = objRowString[k];
                                }
                                break;
                            case "Name":
                                // Blank cells reach this case too, so an empty Name still adds a
                                // cn with empty text. Such a row is not "default", so it is
                                // created and mapped under the key "".
                                stRegion_Name = objRowString[k];
                                htAttributes.Add(
                                    "cn",
                                    new CAttribute( "cn", stRegion_Name, true ) );
                                break;
                            case "Desc":
                                stRegion_Desc = objRowString[k];
                                if( stRegion_Desc.CompareTo( "" ) != 0 ) {
                                    htAttributes.Add(
                                        "description",
                                        new CAttribute( "description", stRegion_Desc, true ) );
                                }
                                break;
                        }
                    }

                    // "default" is never created. It is mapped to tag "1" for the codec-policy
                    // step, on the assumption that the existing default region carries that tag.
                    if( stRegion_Name.CompareTo( "default" ) != 0 ) {
                        try {
                            // The map records the tag before the entry is created, so a failed
                            // create still leaves the name mapped.
                            htReginIdList.Add( stRegion_Name, stNextCMTagId );
                            htAttributes.Add( "apatTag", new CAttribute( "apatTag", stNextCMTagId, true ) );

                            CLdapEntry oLdapEntry = null;
                            oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                                Common.GetSearchBaseDnText( Common.PATH_REGIONS ), "apatTag", stNextCMTagId,
                                "apocRegion", htAttributes );

                            if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                            {
                                int iId = int.Parse( stNextCMTagId );
                                iId++;
                                stNextCMTagId = iId.ToString();
                                strNextId = stNextCMTagId;
                            }
                        }
                        catch( Exception eb ) {
                            oFrm.ExceptionMessageBox( eb );
                        }
                        // Progress is reported only for rows other than "default".
                        oFrm.updateProgress( "Set", REGION, nLastRow - 1, i - 1, stRegion_Name );
                    }
                    else
                        htReginIdList.Add( "default", "1" );
                }

                // The codec imports run even when no region row was imported, since they need only
                // the workbook.
                Hashtable audioCodecHash = importAudioCodec( oWB, oFrm );
                Hashtable videoCodecHash = importVideoCodec( oWB, oFrm );

                // A missing codec sheet makes its import return null, which ends the region import
                // before the codec policies and the category progress update are reached.
                if( audioCodecHash == null ) return;
                if( videoCodecHash == null ) return;

                // The policy import receives the three maps so it can turn region and codec class
                // names into tags.
                importCodecPolicy( oWB, oFrm, htReginIdList, audioCodecHash, videoCodecHash );
                oFrm.updateCategoryProgress( "Import", "System" );
                System.Diagnostics.Trace.WriteLine( "###### ImportRegion End" );
            }
            catch( Exception ec ) {
                System.Diagnostics.Trace.WriteLine( ec.ToString() );
                oFrm.ExceptionMessageBox( ec );
            }

        }

        // import Audio codec
        public Hashtable importAudioCodec( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "audio codec" sheet as cmocCClass entries under PATH_AUDIO_CCLASS. It
            // returns a map from class name to cmatTag for the codec policy import. The codec
            // names in the Preference column become ids through getIdFromAudioCodec. A missing
            // sheet returns null, which stops importRegion before the policies. Other errors are
            // rethrown to the caller.
            try {
                Worksheet oSheet = null;

                try {
                    oSheet = (Worksheet)oWB.Worksheets[AUDIO_CODEC];
                }
                catch( Exception e ) {
                    string aa = e.ToString();
                    return null;
                }
                int nLastRow = oSheet.UsedRange.Rows.Count;
                int nLastCol = oSheet.UsedRange.Columns.Count;
                string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                // There is no separate counter copy, so whatever tag one row ends with is where
                // the next row starts.
                string stNextCMTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText( Common.PATH_AUDIO_CCLASS ), "(cmatTag=*)", "cmatTag" );

                bool bChangeKey = false;
                string[] arrAudioCodec = null;
                Hashtable htAudioCodec = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );

                    Hashtable htAttributes = new Hashtable();
                    bChangeKey = false;
                    string stCCLASS_Name = "";
                    string stCCLASS_Desc = "";
                    string stCCLASS_Pref = "";

                    for( int k = 0; k < strSheetColNames.Length; k++ ) {
                        switch( strSheetColNames[k] ) {
                            case "TagId":
                                // Outside add mode a TagId column sets the tag on every row, even
                                // when its cell is blank, because this sheet has no empty-cell
                                // guard. A blank cell then gives an empty RDN value.
                                if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                {
                                    bChangeKey = true;
                                    stNextCMTagId = objRowString[k];
                                }
                                break;
                            case "Name":
                                // A blank Name cell still adds an empty cn. Such a class is
                                // created and mapped under the empty name.
                                stCCLASS_Name = objRowString[k];
                                htAttributes.Add(
                                    "cn", new CAttribute( "cn", stCCLASS_Name, true ) );
                                break;
                            case "Desc":
                                stCCLASS_Desc = objRowString[k];
                                if( stCCLASS_Desc.CompareTo( "" ) != 0 ) {
                                    htAttributes.Add(
                                        "description",
                                        new CAttribute( "description", stCCLASS_Desc, true ) );
                                }
                                break;
                            // The '/' list of codec names is stored as codec ids joined by "/",
                            // e.g. "audio.codec=0/audio.codec=8". Split always returns at least
                            // one element, so the else branch is never taken.
                            case "Preference":
                                stCCLASS_Pref = objRowString[k];
                                char[] delimiterChars = { '/' };
                                arrAudioCodec = stCCLASS_Pref.Split( delimiterChars );

                                if( arrAudioCodec.Length > 0 ) {
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append( "audio.codec=" + ExcelCommon.getIdFromAudioCodec( arrAudioCodec[0] ) );
                                    for( int j = 1; j < arrAudioCodec.Length; j++ ) {
                                        sb.Append( "/audio.codec=" + ExcelCommon.getIdFromAudioCodec( arrAudioCodec[j] ) );
                                    }
                                    htAttributes.Add(
                                        "confatPartyInfo",
                                        new CAttribute( "confatPartyInfo", sb.ToString(), true ) );
                                }
                                else {
                                    htAttributes.Add(
                                        "confatPartyInfo",
                                        new CAttribute( "confatPartyInfo", stCCLASS_Pref, true ) );
                                }
                                break;
                        }
                    }

                    // The default class is updated only when it exists, and is mapped to "1". If
                    // it is absent, it is left out of the map.
                    if( stCCLASS_Name.CompareTo( "default" ) == 0 ) {
                        string strDn = "";
                        string strFind = "(cn=" + stCCLASS_Name + ")";
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                            strFind, Common.GetSearchBaseDnText( Common.PATH_AUDIO_CCLASS ) );
                        if( aResultList.Count > 0 ) {
                            CLdapEntry entry = (CLdapEntry)aResultList[0];
                            strDn = entry.getDn();
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(
                                 strDn, htAttributes );
                            htAudioCodec.Add( stCCLASS_Name, "1" );

                        }

                    }
                    else {
                        CLdapEntry oLdapEntry = null;
                        try {
                            // cmatTag is added inside the try, so a failed create is reported and
                            // the loop moves on to the next row.
                            htAttributes.Add( "cmatTag", new CAttribute( "cmatTag", stNextCMTagId, true ) );
                            oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                                Common.GetSearchBaseDnText( Common.PATH_AUDIO_CCLASS ), "cmatTag", stNextCMTagId,
                                "cmocCClass", htAttributes );

                            // The name is mapped only after the create has returned. A class whose
                            // create failed is missing from the map, so a policy that names it
                            // stores an empty class id.
                            htAudioCodec.Add( stCCLASS_Name, stNextCMTagId );

                            if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                            {
                                int iId = int.Parse( stNextCMTagId );
                                iId++;
                                stNextCMTagId = iId.ToString();
                            }
                        }
                        catch( Exception ef ) {
                            oFrm.ExceptionMessageBox( ef );
                        }
                    }
                    oFrm.updateProgress( "Set", AUDIO_CODEC, nLastRow - 1, i - 1, stCCLASS_Name );
                }
                return htAudioCodec;
            }
            catch( Exception eg ) {
                // The exception is rethrown to importRegion, whose catch shows it. The video codec
                // and policy imports then do not run.
                throw eg;
            }
        }

        // import Video codec
        public Hashtable importVideoCodec( Workbook oWB, ExcelExportImport oFrm ) {
            // Imports the "video codec" sheet as cmocCClass entries under PATH_VIDEO_CCLASS, in
            // the same way as the audio sheet. The one difference is that the "Video Info" column
            // is stored unchanged as confatPartyInfo. Returns the name-to-cmatTag map, with an
            // existing default mapped to "1", or null when the sheet is missing.
            try {
                Worksheet oSheet = null;

                try {
                    oSheet = (Worksheet)oWB.Worksheets[VIDEO_CODEC];
                }
                catch( Exception e ) {
                    string aa = e.ToString();
                    return null;
                }
                int nLastRow = oSheet.UsedRange.Rows.Count;
                int nLastCol = oSheet.UsedRange.Columns.Count;
                string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                string stNextCMTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText( Common.PATH_VIDEO_CCLASS ), "(cmatTag=*)", "cmatTag" );
                bool bChangeKey = false;
                string[] arrVideoCodec = null;
                Hashtable htVideoCodec = new Hashtable();
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );

                    Hashtable htAttributes = new Hashtable();
                    bChangeKey = false;
                    string stCCLASS_Name = "";
                    string stCCLASS_Desc = "";
                    string stCCLASS_Prop = "";


                    for( int k = 0; k < strSheetColNames.Length; k++ ) {
                        switch( strSheetColNames[k] ) {
                            case "TagId":
                                if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                {
                                    bChangeKey = true;
                                    stNextCMTagId = objRowString[k];
                                }
                                break;
                            case "Name":
                                stCCLASS_Name = objRowString[k];
                                htAttributes.Add(
                                    "cn", new CAttribute( "cn", stCCLASS_Name, true ) );
                                break;
                            case "Desc":
                                stCCLASS_Desc = objRowString[k];
                                if( stCCLASS_Desc.CompareTo( "" ) != 0 ) {
                                    htAttributes.Add(
                                        "description",
                                        new CAttribute( "description", stCCLASS_Desc, true ) );
                                }
                                break;
                            case "Video Info":
                                // The video info text is stored as given, without splitting and
                                // without codec id translation.
                                stCCLASS_Prop = objRowString[k];
                                htAttributes.Add(
                                    "confatPartyInfo",
                                    new CAttribute( "confatPartyInfo", stCCLASS_Prop, true ) );
                                break;
                        }
                    }

                    if( stCCLASS_Name.CompareTo( "default" ) == 0 ) {
                        string strDn = "";
                        string strFind = "(cn=" + stCCLASS_Name + ")";
                        ArrayList aResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory( strFind,
                            Common.GetSearchBaseDnText( Common.PATH_VIDEO_CCLASS ) );
                        if( aResultList.Count > 0 ) {
                            CLdapEntry entry = (CLdapEntry)aResultList[0];
                            strDn = entry.getDn();
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(
                                 strDn, htAttributes );
                            htVideoCodec.Add( stCCLASS_Name, "1" );
                        }

                    }
                    else {
                        CLdapEntry oLdapEntry = null;
                        try {
                            htAttributes.Add( "cmatTag", new CAttribute( "cmatTag", stNextCMTagId, true ) );
                            oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                                Common.GetSearchBaseDnText( Common.PATH_VIDEO_CCLASS ), "cmatTag", stNextCMTagId,
                                "cmocCClass", htAttributes );

                            htVideoCodec.Add( stCCLASS_Name, stNextCMTagId );

                            if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                            {
                                int iId = int.Parse( stNextCMTagId );
                                iId++;
                                stNextCMTagId = iId.ToString();
                            }
                        }
                        catch( Exception eh ) {
                            oFrm.ExceptionMessageBox( eh );
                        }
                    }
                    oFrm.updateProgress( "Set", VIDEO_CODEC, nLastRow - 1, i - 1, stCCLASS_Name );
                }
                return htVideoCodec;
            }
            catch( Exception ei ) {
                // The exception is rethrown, so importRegion's catch reports it and the policy
                // import is skipped.
                throw ei;
            }
        }

        // import Codec Policy
        public void importCodecPolicy( Workbook oWB, ExcelExportImport oFrm, Hashtable oRegionIdHash, Hashtable oAudioCodecHash,
            Hashtable oVideoCodecHash ) {
            // Imports the "codec policy" sheet as cmocRCodecPolicy entries under
            // PATH_RCODEC_POLICY. Region names become apatRegionId values through oRegionIdHash,
            // codec names become numeric ids, and class names become tags through the two codec
            // maps. Codec settings go into confatPartyInfo and the class ids into apatProps. A
            // policy whose region is "default" updates the existing default policy; other rows
            // create new ones. Errors are rethrown to importRegion.
            try {

                Worksheet oSheet = null;

                try {
                    oSheet = (Worksheet)oWB.Worksheets[CODEC_POLICY];
                }
                catch( Exception e ) {
                    string aa = e.ToString();
                    return;
                }
                int nLastRow = oSheet.UsedRange.Rows.Count;
                int nLastCol = oSheet.UsedRange.Columns.Count;
                string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                string stNextCMTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText( Common.PATH_RCODEC_POLICY ), "(cmatTag=*)", "cmatTag" );

                bool bChangeKey = false;
                string[] arrRegionName = null;
                int iKey = 0;
                int iReckKey = 0;
                bool isClearIngore = false;
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );

                    Hashtable htAttributes = new Hashtable();
                    bChangeKey = false;
                    string stCP_RegionName = "";
                    string stCP_RegionIdList = "";
                    string[] arrRegionIdList = null;

                    string stCP_AudioCodec = "";
                    string stCP_VideoCodec = "";
                    string stCP_PictureSize = "";
                    string stCP_FrameRate = "";
                    string stCP_TargetRate = "";
                    string stCP_AudioClass = "";
                    string stCP_VideoClass = "";
                    string strGetRegionId = "";
                    StringBuilder sbproperty = new StringBuilder();
                    StringBuilder sbConfatProperty = new StringBuilder();

                    for( int k = 0; k < strSheetColNames.Length; k++ ) {
                        switch( strSheetColNames[k] ) {
                            case "TagId":
                                if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                {
                                    bChangeKey = true;
                                    stNextCMTagId = objRowString[k];
                                }
                                break;
                            case "region name":
                                stCP_RegionName = objRowString[k];
                                // A single region name is stored as one value, while a '/' list
                                // such as "r1/r2" is stored as a multi-valued apatRegionId.
                                if(stCP_RegionName.IndexOf("/") == -1)
                                {
                                    // An unknown region name gives null from the map, and the
                                    // CAttribute receives that null.
                                    strGetRegionId = ((string)(oRegionIdHash[stCP_RegionName]));
                                    htAttributes.Add("apatRegionId", new CAttribute("apatRegionId", strGetRegionId, true));
                                }        
                                else
                                {
                                    ArrayList arrRegionIdArray = new ArrayList();
                                    char[] delimiterChars = { '/' };
                                    // Each piece is looked up on its own, so "r1/r2" with tags 4
                                    // and 5 yields the two values 4 and 5.
                                    arrRegionIdList = stCP_RegionName.Split(delimiterChars);
                                    for (int j = 0; j < arrRegionIdList.Length; j++)
                                    {
                                        strGetRegionId = ((string)(oRegionIdHash[arrRegionIdList[j]]));
                                        arrRegionIdArray.Add(strGetRegionId);
                                    }
                                    htAttributes.Add("apatRegionId",
                                         new CAttribute("apatRegionId", arrRegionIdArray, true));
                                }
                             
                                break;
                            case "audio codec":
                                // The party-info keys are written in sheet column order. The
                                // leading '&' on the video keys assumes the audio codec column
                                // comes first.
                                if (objRowString[k] != "")
                                {
                                    // The codec name becomes a number through getIdFromAudioCodec,
                                    // and the number's text is stored.
                                    iKey = ExcelCommon.getIdFromAudioCodec(objRowString[k]);
                                    stCP_AudioCodec = iKey.ToString();
                                    sbproperty.Append("audio.codec=" + stCP_AudioCodec);
                                }
                                else
                                {
                                    sbproperty.Append("audio.codec=");
                                }
                                break;
                            case "video codec":
                                if (objRowString[k] != "")
                                {
                                    iKey = ExcelCommon.getIdFromVideoCodec(objRowString[k]);
                                    stCP_VideoCodec = iKey.ToString();
                                    sbproperty.Append("&video.codec=" + stCP_VideoCodec);
                                }
                                else
                                {
                                    // A blank codec cell still writes the key with an empty value,
                                    // so the string keeps a fixed set of keys whenever those
                                    // columns exist.
                                    sbproperty.Append("&video.codec=");
                                }
                                break;
                            case "picture size":
                                // With audio id 1, video id 2, picture size "S", frame rate 15 and
                                // target rate 384, the result is
                                // "audio.codec=1&video.codec=2&video.picture.size=S&video.frame.rate=15&video.target.rate=384".
                                sbproperty.Append("&video.picture.size=" + objRowString[k]);
                                break;
                            case "frame rate":
                                sbproperty.Append("&video.frame.rate=" + objRowString[k]);
                                break;
                            case "target rate":
                                sbproperty.Append("&video.target.rate=" + objRowString[k]);
                                break;
                            case "audio class":
                                if (objRowString[k] != "")
                                {
                                    // Class names are looked up in the maps returned by the codec
                                    // imports. A name missing there appends an empty value, as in
                                    // "aud.cclass=".
                                    stCP_AudioClass = ((string)(oAudioCodecHash[objRowString[k]]));
                                    sbConfatProperty.Append("aud.cclass=" + stCP_AudioClass);
                                }
                                else
                                {
                                    sbConfatProperty.Append("aud.cclass=");
                                }
                                break;
                            case "video class":
                                if (objRowString[k] != "")
                                {
                                    stCP_VideoClass = ((string)(oVideoCodecHash[objRowString[k]]));
                                    sbConfatProperty.Append("&vdo.cclass=" + stCP_VideoClass);
                                }
                                else
                                {
                                    sbConfatProperty.Append("&vdo.cclass=");
                                }
                                break;
                        }
                    }
                    // These tests are true whenever the sheet has any of the matching columns,
                    // because those cases append text even for blank cells.
                    if( sbproperty.Length > 0 ) {
                        htAttributes.Add(
                            "confatPartyInfo",
                            new CAttribute( "confatPartyInfo", sbproperty.ToString(), true ) );
                    }

                    if( sbConfatProperty.Length > 0 ) {
                        htAttributes.Add(
                            "apatProps",
                            new CAttribute( "apatProps", sbConfatProperty.ToString(), true ) );
                    }


                    // A policy for the "default" region is updated in place. It is found through
                    // the region id resolved above, which is "1" for default.
                    if (stCP_RegionName.CompareTo("default") == 0)
                    {
                        // The policy is found by object class and region id. For the default
                        // region, the id came from oRegionIdHash, which importRegion sets to "1"
                        // for a default row.
                        ArrayList regionIdResultList = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                            "(&(objectClass=cmocRCodecPolicy)(apatRegionId=" + strGetRegionId + "))", Common.PATH_RCODEC_POLICY);

                        if (regionIdResultList.Count > 0)
                        {
                            CLdapEntry orgEntry = (CLdapEntry)regionIdResultList[0];
                            string orgdn = orgEntry.getDn();
                            htAttributes.Remove("cn");
                            ((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(orgdn, htAttributes);
                        }

                    }
                    else {
                        // cmatTag is the RDN of new policies. The default policy keeps its tag,
                        // because this line is reached only for other regions.
                        htAttributes.Add( "cmatTag", new CAttribute( "cmatTag", stNextCMTagId, true ) );

                        CLdapEntry oLdapEntry = null;
                        try {
                            oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                                Common.GetSearchBaseDnText( Common.PATH_RCODEC_POLICY ), "cmatTag", stNextCMTagId,
                                "cmocRCodecPolicy", htAttributes );
                        }
                        catch( Exception er ) {
                            // A failed create is reported and the row continues. The counter below
                            // still advances, so the tag of a failed policy is not reused.
                            oFrm.ExceptionMessageBox( er );
                        }

                        if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                        {
                            int iId = int.Parse( stNextCMTagId );
                            iId++;
                            stNextCMTagId = iId.ToString();
                        }
                    }

                    oFrm.updateProgress( "Set", CODEC_POLICY, nLastRow - 1, i - 1, stCP_RegionName );
                }
            }
            catch( Exception es ) {
                throw es;
            }

        }

        // import Location Group
        public void importLocationGroup( Workbook oWB, ExcelExportImport oFrm ) {

            // Imports the "location group" sheet as apocLocationGroup entries under
            // PATH_LOCATION_GROUP. Every row creates an entry with the next apatTag, and the three
            // bandwidth columns are joined into apatProps. There is no update path, and a failed
            // create ends the sheet.
            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportLocationGroup Start" );
                Worksheet oSheet = null;
                try {
                    oSheet = (Worksheet)oWB.Worksheets[LOCATION_GROUP];
                }
                catch( Exception e ) {
                    string aa = e.ToString();
                    return;
                }
                int nLastRow = oSheet.UsedRange.Rows.Count;
                int nLastCol = oSheet.UsedRange.Columns.Count;
                string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                string stNextCMTagId = "";
                stNextCMTagId = ((DServer)(m_oServerNode.DS)).Ldap.getUid(
                    Common.GetSearchBaseDnText( Common.PATH_LOCATION_GROUP ), "(apatTag=*)", "apatTag" );

                bool bChangeKey = false;
                string strNextId = stNextCMTagId;
                for( int i = 2; i <= nLastRow; i++ ) {
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );

                    Hashtable htAttributes = new Hashtable();
                    StringBuilder sbTmps = new StringBuilder();
                    bChangeKey = false;
                    stNextCMTagId = strNextId;
                    string stLG_Name = "";
                    string stLG_Desc = "";
                    for( int k = 0; k < strSheetColNames.Length; k++ ) {
                        if( objRowString[k] != "" ) {
                            switch( strSheetColNames[k] ) {
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                    {
                                        bChangeKey = true;
                                        stNextCMTagId = objRowString[k];
                                    }
                                    break;
                                case "Name":
                                    stLG_Name = objRowString[k];
                                    htAttributes.Add(
                                        "cn",
                                        new CAttribute( "cn", stLG_Name, true ) );
                                    break;
                                case "Desc":
                                    stLG_Desc = objRowString[k];
                                    htAttributes.Add(
                                        "description",
                                        new CAttribute( "description", stLG_Desc, true ) );
                                    break;
                                case "Bandwidth":
                                    if (sbTmps.Length > 0) sbTmps.Append("&");
                                    // For example, Bandwidth 1000 and Video_Bandwidth 600 with no
                                    // audio value give "total.band=1000&video.band=600".
                                    sbTmps.Append("total.band=" + objRowString[k]);
                                    break;
                                case "Audio_Bandwidth":
                                    if (sbTmps.Length > 0) sbTmps.Append("&");
                                    sbTmps.Append("audio.band=" + objRowString[k]);
                                    break;
                                case "Video_Bandwidth":
                                    if (sbTmps.Length > 0) sbTmps.Append("&");
                                    sbTmps.Append("video.band=" + objRowString[k]);
                                    break;
                            }
                        }
                    }
                    // apatProps is always written and is empty when no bandwidth column has a
                    // value.
                    htAttributes.Add(
                            "apatProps",
                            new CAttribute( "apatProps", sbTmps.ToString(), true ) );

                    htAttributes.Add( "apatTag", new CAttribute( "apatTag", stNextCMTagId, true ) );

                    CLdapEntry oLdapEntry = null;
                    try {
                        oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                            Common.GetSearchBaseDnText( Common.PATH_LOCATION_GROUP ), "apatTag", stNextCMTagId,
                            "apocLocationGroup", htAttributes );
                    }
                    catch( Exception er ) {
                        throw er;
                    }

                    if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                    {
                        int iId = int.Parse( stNextCMTagId );
                        iId++;
                        stNextCMTagId = iId.ToString();
                        strNextId = stNextCMTagId;
                    }
                    // Progress names the group; a row with an empty Name reports empty text.
                    oFrm.updateProgress( "Set", LOCATION_GROUP, nLastRow - 1, i - 1, stLG_Name );
                }
                oFrm.updateCategoryProgress( "Import", "System" );
                System.Diagnostics.Trace.WriteLine( "###### ImportLocationGroup End" );
            }
            catch( Exception es ) {
                System.Diagnostics.Trace.WriteLine( es.ToString() );
                oFrm.ExceptionMessageBox( es );
            }

        }

        // import Location
        public void importLocation( Workbook oWB, ExcelExportImport oFrm ) {

            // Imports the "location" sheet as apocLocation entries under PATH_LOCATIONS. Tags come
            // from an OrganizationEntryCounter, starting at its MaxId plus one, and the counter's
            // MaxId and TotalCount are written back after the last row. Location_Group names are
            // translated to apatTag through the form's htLocationGroup cache. Every row creates a
            // new location, and a failed create ends the sheet without the counter write-back.
            OrganizationEntryCounter oOrganizationEntryCounter = null;

            try {
                System.Diagnostics.Trace.WriteLine( "###### ImportLocation Start" );

                m_oFrm = oFrm;
                Worksheet oSheet = null;
                int nLastRow = 0, nLastCol = 0;
                try {
                    oSheet = (Worksheet)oWB.Worksheets[LOCATION];
                }
                catch( Exception e ) {
                    string aa = e.ToString();
                    return;
                }
                nLastRow = oSheet.UsedRange.Rows.Count;
                nLastCol = oSheet.UsedRange.Columns.Count;
                string excelHeader = ExcelCommon.getExcelHeader( nLastCol - 1 );
                Range rg_header = oSheet.get_Range( "A1", excelHeader + "1" );
                System.Array ar_header = (System.Array)rg_header.Cells.Value2;
                string[] strSheetColNames = ExcelCommon.ConvertToStringArray( ar_header );

                oOrganizationEntryCounter = new OrganizationEntryCounter( m_oServerNode,
                    Function.fLocation, OperationMode.omAdd, Common.PATH_LOCATIONS );
                // With MaxId 9, the first location created without a TagId gets tag 10.
                int idMax = oOrganizationEntryCounter.MaxId + 1;
                string stNextCMTagId = idMax.ToString();
                int nTotalCount = oOrganizationEntryCounter.TotalCount;

                // The cache is loaded only while it is empty. Groups imported earlier on the same
                // form are included only if the cache was still empty when this line ran.
                if( m_oFrm.htLocationGroup.Count == 0 ) m_oFrm.htLocationGroup =
                    Common.LoadIDToHashtable( ((DServer)(m_oServerNode.DS)).Ldap, "(objectClass=apocLocationGroup)",
                    Common.GetSearchBaseDnText( Common.PATH_LOCATION_GROUP ), "cn", "apatTag" );

                bool bChangeKey = false;
                string strNextId = stNextCMTagId;
                for( int i = 2; i <= nLastRow; i++ ) {
                    // This flag is set on the form for each row and is never cleared here.
                    oFrm.m_bIsLocationImport = true;
                    Range oStartCell = oSheet.get_Range( "A" + i.ToString(), excelHeader + i.ToString() );
                    System.Array objRowData = (System.Array)oStartCell.Cells.Value2;
                    string[] objRowString = ExcelCommon.ConvertToStringArray( objRowData );

                    Hashtable htLocationAttributes = new Hashtable();
                    StringBuilder sbTmps = new StringBuilder();
                    bChangeKey = false;
                    stNextCMTagId = strNextId;
                    string stL_Name = "";
                    string stL_Desc = "";
                    string stL_Group = "";
                    for( int k = 0; k < strSheetColNames.Length; k++ ) {
                        if( objRowString[k] != "" ) {
                            switch( strSheetColNames[k] ) {
                                case "TagId":
                                    if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD ) {
                                        bChangeKey = true;
                                        stNextCMTagId = objRowString[k];
                                    }
                                    break;
                                case "Name":
                                    stL_Name = objRowString[k];
                                    htLocationAttributes.Add(
                                        "cn",
                                        new CAttribute( "cn", stL_Name, true ) );
                                    break;
                                case "Desc":
                                    stL_Desc = objRowString[k];
                                    htLocationAttributes.Add(
                                        "description",
                                        new CAttribute( "description", stL_Desc, true ) );
                                    break;
                                case "Bandwidth":
                                    if (sbTmps.Length > 0) sbTmps.Append("&");
                                    sbTmps.Append("total.band=" + objRowString[k]);
                                    break;
                                case "Audio_Bandwidth":
                                    if (sbTmps.Length > 0) sbTmps.Append("&");
                                    sbTmps.Append("audio.band=" + objRowString[k]);
                                    break;
                                case "Video_Bandwidth":
                                    if (sbTmps.Length > 0) sbTmps.Append("&");
                                    sbTmps.Append("video.band=" + objRowString[k]);
                                    break;
                                case "Location_Group":
                                    stL_Group = objRowString[k];
                                    // A location group name that is unknown makes the indexer
                                    // return null, and the ToString call then throws, ending the
                                    // import.
                                    string loTagId = m_oFrm.htLocationGroup[stL_Group].ToString();
                                    htLocationAttributes.Add(
                                        "apatLocationGroupId",
                                        new CAttribute( "apatLocationGroupId", loTagId, true ) );
                                    break;
                            }
                        }
                    }

                    // apatProps is always added, and it is empty when no bandwidth cell is filled.
                    htLocationAttributes.Add(
                            "apatProps",
                            new CAttribute( "apatProps", sbTmps.ToString(), true ) );

                    htLocationAttributes.Add(
                        "apatTag",
                        new CAttribute( "apatTag", stNextCMTagId, true ) );

                    CLdapEntry oLdapEntry = null;
                    try {
                        oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(
                            Common.GetSearchBaseDnText( Common.PATH_LOCATIONS ), "apatTag", stNextCMTagId,
                            "apocLocation", htLocationAttributes );

                        // Only successful creates are counted. A failed create is rethrown and
                        // ends the loop before the counter is written back.
                        nTotalCount += 1;
                    }
                    catch( Exception em ) {
                        throw em;
                    }

                    if( Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bChangeKey)
                    {
                        int iId = int.Parse( stNextCMTagId );
                        iId++;
                        stNextCMTagId = iId.ToString();
                        strNextId = stNextCMTagId;
                    }
                    oFrm.updateProgress( "Set", LOCATION, nLastRow - 1, i - 1, stL_Name );
                }

                oFrm.updateCategoryProgress( "Import", "System" );
                System.Diagnostics.Trace.WriteLine( "###### ImportLocation End" );

                if( oOrganizationEntryCounter != null ) {
                    // The counter is written back with these adjustments: MaxId is set to the next
                    // tag minus 2, and TotalCount to the running total minus 1.
                    oOrganizationEntryCounter.MaxId = int.Parse( stNextCMTagId ) - 2;
                    oOrganizationEntryCounter.TotalCount = nTotalCount - 1;
                    // For example, MaxId 9 and three new rows without TagId create 10, 11 and 12
                    // and leave the next tag at 13. MaxId is then written as 11, TotalCount as the
                    // starting total plus 2, and UpdateCountInfo is called with these values.
                    oOrganizationEntryCounter.UpdateCountInfo();
                }
            }
            catch( Exception ef ) {
                System.Diagnostics.Trace.WriteLine( ef.ToString() );
                oFrm.ExceptionMessageBox( ef );
            }
        }

        #endregion


    }
}
