/*
 * Writes messenger directory data from the LDAP server behind a menu node into new Excel
 * worksheets, one sheet per public export method. Each export adds a sheet, writes a bold header
 * row in row 1, renames the sheet, runs an LDAP search and fills rows from row 2, reporting
 * per-entry progress and then a category step to the calling form. The user and group exports walk
 * the unit tree recursively. Their helper methods share or pass along a row counter so that nested
 * units land below their parents on the same sheet. Exceptions in a public export are logged and
 * shown through the form rather than rethrown.
 */
using System;
using System.Collections;
using System.Text;

using Excel = Microsoft.Office.Interop.Excel;

using weltedex.ldap;
using weltedex.comm;
using weltedex.share;

using weltedex.debug;

namespace weltedex.ui.util.excel.messenger
{
    /// <summary>
    /// Holds the server node for its whole lifetime. The export methods are independent and each
    /// writes its own sheet, so they can run in any order; the user export resets its own row
    /// counter before use.
    /// </summary>
    public class ExportMessenger
    {
        // CLdapEntry.getEntryType() codes that CManager gives users (0) and units (1)
        private class CEntryType { public const int ENTRYTYPE_USER = 0; public const int ENITRYTYPE_UNIT = 1; }

        /// <summary>
        /// Sheet name of the config export, also passed as both the category and the item text to
        /// updateProgress.
        /// </summary>
        public const string MESSENGER_CONFIG = "msg config";
        /// <summary>
        /// Sheet name of the user export and the category label for its progress updates.
        /// </summary>
        public const string MENU_NAME = "msg user";
        /// <summary>
        /// Sheet name of the unit export and the category label for its progress updates.
        /// </summary>
        public const string MENU_GROUP_NAME = "msg group";

        /// <summary>
        /// Every LDAP call in this class goes through this node's DS cast to DServer. If DS is not
        /// a DServer the cast throws and the export ends in its catch.
        /// </summary>
        MenuNode m_oServerNode;

        /// <summary>
        /// Set to the form passed in by the user and group exports; progress calls in this class
        /// use the oFrm parameter directly.
        /// </summary>
        ExcelExportImport m_oFrm;

        /// <summary>
        /// Next worksheet row for the user export, shared by exportExternalUser and the recursive
        /// exportSubUser so rows from every depth are appended in visit order; reset to 2, just
        /// below the header, at the start of each user export.
        /// </summary>
        int m_nUserExportCnt = 0;

        #region ctor

        /// <summary>
        /// Keeps the node only; no directory access happens until an export method runs.
        /// </summary>
        public ExportMessenger( MenuNode oServerNode )
        {
            m_oServerNode = oServerNode;
        }
        #endregion

        #region 환경 값  export
        /// <summary>
        /// 환경값 export
        /// </summary>
        public void exportMessengerConfig( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            try
            {
                DebugView.Debug.println( "################### exportMessengerConfig Start" );
                // The new sheet is fetched again from the collection by its generated name before
                // headers are written, and it is renamed only after the header row is in place.
                Excel.Worksheet oSheet = (Excel.Worksheet) oWB.Worksheets.Add( );
                oSheet = (Excel.Worksheet) oWB.Worksheets[ oSheet.Name ];
                int i = 2;

                oSheet.Cells[ 1, 1 ] = "TagId";
                oSheet.Cells[ 1, 2 ] = "MaxStorageCount";
                oSheet.Cells[ 1, 3 ] = "MaxStorageDays";
                oSheet.get_Range( "A1", "C1" ).Font.Bold = true;

                // If the workbook already has a sheet with this name, Excel rejects the rename and
                // the export stops in the catch, leaving the added sheet behind.
                oSheet.Name = ExportMessenger.MESSENGER_CONFIG;

                // Finds messenger server entries under the message server path; each result
                // becomes one row keyed by its cmatTag value.
                ArrayList alServerEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=cmocMSGServer)", Common.PATH_MESSAGE_SERVER );
                int cnt = 0;
                string strProps = "";
                string strTag = "";
                string[] arrProps = null;
                string[] arrPair = null;

                // k starts at cnt, which is 0, so every server entry is visited; i tracks the
                // sheet row separately, starting at 2 under the header.
                for( int j = 0, k = cnt; k < alServerEntry.Count; k++ )
                {
                    CLdapEntry entryServer = (CLdapEntry) alServerEntry[ k ];
                    strTag = ((CAttribute) entryServer.Attributes[ "cmatTag" ]).Value;

                    oSheet.Cells[ i, 1 ] = strTag;

                    strProps = ((CAttribute) entryServer.Attributes[ "cmatProps" ]).Value;
                    // cmatProps is an '&'-separated list of key=value pairs, e.g.
                    // "sms.max.count=100&sms.max.save.date=30" puts 100 in column 2 and 30 in
                    // column 3 of this row.
                    arrProps = strProps.Split( '&' );

                    for( int m = 0; m < arrProps.Length; m++ )
                    {
                        arrPair = arrProps[ m ].Split( '=' );

                        string strIndex = arrPair[ 0 ];

                        // Only these two keys are written and other keys are ignored, so a key
                        // that is absent leaves its cell empty. If a key appears twice, the later
                        // value overwrites the cell. A matched key with no '=' has no arrPair[1]
                        // and throws into the catch.
                        switch( strIndex )
                        {
                            case "sms.max.count": oSheet.Cells[ i, 2 ] = arrPair[ 1 ]; break;
                            case "sms.max.save.date": oSheet.Cells[ i, 3 ] = arrPair[ 1 ]; break;
                        }
                    }

                    // i moves in step with k, so each server entry gets row k + 2, even one whose
                    // props match neither key.
                    i++;
                    // Reported after each server row, with the total count and a 1-based position.
                    oFrm.updateProgress( "Get", ExportMessenger.MESSENGER_CONFIG, alServerEntry.Count, k + 1, ExportMessenger.MESSENGER_CONFIG );
                }

                // Marks this category finished on the form; it runs only when every row was
                // written without an exception.
                oFrm.updateCategoryProgress( "Export", "Event" );
                DebugView.Debug.println( "################### exportMessengerConfig End" );
            }
            catch( Exception ex )
            {
                // Failures are logged and shown on the form but not rethrown, so the caller
                // carries on, and any rows already written stay on the sheet.
                DebugView.Debug.println(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region 사용자 export
        /// <summary>
        /// 사용자 export
        /// </summary>
        public void exportExternalUser( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            Excel.Worksheet oSheet;
            try
            {
                DebugView.Debug.println( "################### exportExternalUser Start" );
                oSheet = (Excel.Worksheet) oWB.Worksheets.Add( );

                oSheet = (Excel.Worksheet) oWB.Worksheets[ oSheet.Name ];
                // Row 1 holds the headers, so user rows start at 2; exportSubUser continues from
                // this same counter.
                m_nUserExportCnt = 2;

                this.m_oFrm = oFrm;

                oSheet.Cells[ 1, 1 ] = "Name";
                oSheet.Cells[ 1, 2 ] = "Desc";
                oSheet.Cells[ 1, 3 ] = "Office Phone";
                oSheet.Cells[ 1, 4 ] = "Mobile";
                oSheet.Cells[ 1, 5 ] = "E-Mail";
                oSheet.Cells[ 1, 6 ] = "Path";
                oSheet.Cells[ 1, 7 ] = "DisplayOrder";
                oSheet.get_Range( "A1", "G1" ).Font.Bold = true;

                oSheet.Name = MENU_NAME;

                // Matches users and both unit classes directly under the messenger-out base. Users
                // found here get the root path, and units are descended into through
                // exportSubUser.
                string param = "(|(objectClass=apocUser)(objectClass=organizationalUnit)(objectClass=cmocUnit))";
                ArrayList alUserTagEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( param, Common.GetSearchBaseDnText( Common.PATH_MESSENGER_OUT_COMMON ) );

                int cnt = 0;
                string strName = "";
                string strDesc = "";
                string strOfficeNumber = "";
                string strMobile = "";
                string strEmail = "";
                string strOrder = "";
                string strPath = "\\";

                string strOuRdn = "";

                for( int k = 0; k < alUserTagEntry.Count; k++ )
                {
                    CLdapEntry entryUsr = (CLdapEntry) alUserTagEntry[ k ];
                    // Reset for each entry so top-level users always get the root path "\\".
                    strPath = "\\";
                    // getEntryType codes come from CEntryType; an entry with any other code writes
                    // nothing and only triggers the progress update.
                    if( entryUsr.getEntryType( ) == CEntryType.ENTRYTYPE_USER )
                    {
                        // Cleared for each user so that an attribute missing on this entry gives
                        // an empty cell rather than the previous user's value.
                        strName = "";
                        strDesc = "";
                        strOfficeNumber = "";
                        strMobile = "";
                        strEmail = "";
                        strOrder = "";

                        if( entryUsr.Attributes.ContainsKey( "sn" ) )
                            strName = ((CAttribute) entryUsr.Attributes[ "sn" ]).Value;
                        if( entryUsr.Attributes.ContainsKey( "description" ) )
                            strDesc = ((CAttribute) entryUsr.Attributes[ "description" ]).Value;
                        if( entryUsr.Attributes.ContainsKey( "telephoneNumber" ) )
                            strOfficeNumber = ((CAttribute) entryUsr.Attributes[ "telephoneNumber" ]).Value;
                        if( entryUsr.Attributes.ContainsKey( "mobile" ) )
                            strMobile = ((CAttribute) entryUsr.Attributes[ "mobile" ]).Value;
                        if( entryUsr.Attributes.ContainsKey( "mail" ) )
                            strEmail = ((CAttribute) entryUsr.Attributes[ "mail" ]).Value;
                        if( entryUsr.Attributes.ContainsKey( "apatDisplayOrder" ) )
                            strOrder = ((CAttribute) entryUsr.Attributes[ "apatDisplayOrder" ]).Value;

                        // Columns follow the header order: sn, description, telephoneNumber,
                        // mobile, mail, path, apatDisplayOrder.
                        oSheet.Cells[ m_nUserExportCnt, 1 ] = strName;
                        oSheet.Cells[ m_nUserExportCnt, 2 ] = strDesc;
                        oSheet.Cells[ m_nUserExportCnt, 3 ] = strOfficeNumber;
                        oSheet.Cells[ m_nUserExportCnt, 4 ] = strMobile;
                        oSheet.Cells[ m_nUserExportCnt, 5 ] = strEmail;
                        oSheet.Cells[ m_nUserExportCnt, 6 ] = strPath;
                        oSheet.Cells[ m_nUserExportCnt, 7 ] = strOrder;

                        // Advancing the shared counter after each user keeps the next write, here
                        // or in exportSubUser, on a fresh row.
                        m_nUserExportCnt++;
                    }
                    else if(entryUsr.getEntryType( ) == CEntryType.ENITRYTYPE_UNIT)
                    {
                        string sOuName = "";
                        // The unit's display name is its st attribute when present, otherwise the
                        // parsed value of its RDN. It only builds the path text; the RDN value on
                        // the next line builds the search DN.
                        if( entryUsr.Attributes.ContainsKey( "st" ) )
                            sOuName = ((CAttribute) entryUsr.Attributes[ "st" ]).Value;
                        else
                            sOuName = Common.GetParsedRdnValue( ((CLdapEntry)alUserTagEntry[ k ]).getRdn() );

                        strOuRdn = Common.GetParsedRdnValue( entryUsr.getRdn( ) );
                        // Users under top unit X get path "\\X". cnt adds up the user rows written
                        // in each unit's subtree.
                        cnt += exportSubUser( strOuRdn, strPath + sOuName, oSheet, sOuName );
                    }
                    oFrm.updateProgress( "Get", ExportMessenger.MENU_NAME, alUserTagEntry.Count, k + 1, strName );
                }
                oFrm.updateCategoryProgress( "Export", "Event" );
                DebugView.Debug.println( "################### exportExternalUser End" );
            }
            catch( Exception ex )
            {
                DebugView.Debug.println(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Writes every user below the unit whose RDN chain is sRdn, recursing into child units,
        /// and returns how many user rows it wrote in that subtree. For unit A the chain is "A";
        /// for B inside A it is "B,ou=A", which gives the base "ou=B,ou=A," followed by
        /// PATH_MESSENGER_OUT_COMMON.
        /// </summary>
        private int exportSubUser( string sRdn, string sPath, Excel.Worksheet oSheet, string sOuName )
        {
            int nCount = 0;
            try
            {
                string sSearchBaseDn = "ou=" + sRdn + "," + Common.PATH_MESSENGER_OUT_COMMON;
                string param = "(|(objectClass=apocUser)(objectClass=organizationalUnit)(objectClass=cmocUnit))";
                ArrayList alUserEntry = null;
                try
                {
                    alUserEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( param, sSearchBaseDn );
                }
                catch( Exception ex )
                {
                    // A failed search for one unit is logged and returns 0, so the caller moves on
                    // to the next sibling instead of stopping the whole export.
                    DebugView.Debug.println(ex.ToString());
                    return nCount;
                }

                string strName = "";
                string strDesc = "";
                string strOfficeNumber = "";
                string strMobile = "";
                string strMail = "";
                string strOrder = "";
                string strOuRdn = "";

                for( int j = 0; j < alUserEntry.Count; j++ )
                {
                    CLdapEntry entryUser = (CLdapEntry) alUserEntry[ j ];

                    // Taken for every entry but used only when the entry is a unit, to extend the
                    // DN chain for the recursive call.
                    string strEntryRdn = Common.GetParsedRdnValue( ((CLdapEntry)alUserEntry[ j ]).getRdn( ) );

                    if( entryUser.getEntryType( ) == CEntryType.ENTRYTYPE_USER )
                    {
                        strName = "";
                        strDesc = "";
                        strOfficeNumber = "";
                        strMobile = "";
                        strMail = "";
                        strOrder = "";

                        if( entryUser.Attributes.ContainsKey( "sn" ) )
                            strName = ((CAttribute) entryUser.Attributes[ "sn" ]).Value;
                        if( entryUser.Attributes.ContainsKey( "description" ) )
                            strDesc = ((CAttribute) entryUser.Attributes[ "description" ]).Value;
                        if( entryUser.Attributes.ContainsKey( "telephoneNumber" ) )
                            strOfficeNumber = ((CAttribute) entryUser.Attributes[ "telephoneNumber" ]).Value;
                        if( entryUser.Attributes.ContainsKey( "mobile" ) )
                            strMobile = ((CAttribute) entryUser.Attributes[ "mobile" ]).Value;
                        if( entryUser.Attributes.ContainsKey( "mail" ) )
                            strMail = ((CAttribute) entryUser.Attributes[ "mail" ]).Value;
                        if( entryUser.Attributes.ContainsKey( "apatDisplayOrder" ) )
                            strOrder = ((CAttribute) entryUser.Attributes[ "apatDisplayOrder" ]).Value;

                        oSheet.Cells[ m_nUserExportCnt, 1 ] = strName;
                        oSheet.Cells[ m_nUserExportCnt, 2 ] = strDesc;
                        oSheet.Cells[ m_nUserExportCnt, 3 ] = strOfficeNumber;
                        oSheet.Cells[ m_nUserExportCnt, 4 ] = strMobile;
                        oSheet.Cells[ m_nUserExportCnt, 5 ] = strMail;
                        // sPath comes from the caller, e.g. "\\A\\B" for a user in B inside A;
                        // user paths never end in a backslash.
                        oSheet.Cells[ m_nUserExportCnt, 6 ] = sPath;
                        oSheet.Cells[ m_nUserExportCnt, 7 ] = strOrder;

                        // Both counters advance: m_nUserExportCnt is the shared sheet row, and
                        // nCount counts the rows written by this call and its recursion.
                        m_nUserExportCnt++;
                        nCount++;

                    }
                    else if(entryUser.getEntryType( ) == CEntryType.ENITRYTYPE_UNIT)
                    {
                        string strSubOuName = "";
                        if( entryUser.Attributes.ContainsKey( "st" ) )
                            strSubOuName = ((CAttribute) entryUser.Attributes[ "st" ]).Value;
                        else
                            strSubOuName = Common.GetParsedRdnValue( ((CLdapEntry)alUserEntry[ j ]).getRdn() );

                        // Recurses one level down with the longer RDN chain and path and adds the
                        // child's user count; depth follows the directory tree.
                        nCount += exportSubUser( strEntryRdn + ",ou=" + sRdn, sPath + "\\" + strSubOuName, oSheet, sOuName );
                    }
                }
                return nCount;
            }
            catch( Exception ex )
            {
                // An error partway through keeps the rows already written and returns their count.
                DebugView.Debug.println(ex.ToString());
                return nCount;
            }
        }
        #endregion

        #region 외부 그룹 export
        /// <summary>
        /// 외부 그룹 export
        /// </summary>
        public void exportExteranlGroup( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            try
            {
                DebugView.Debug.println( "################### exportExteranlGroup Start" );
                this.m_oFrm = oFrm;
                Excel.Worksheet oSheet = (Excel.Worksheet) oWB.Worksheets.Add( );

                oSheet = (Excel.Worksheet) oWB.Worksheets[ oSheet.Name ];

                oSheet.Cells[ 1, 1 ] = "Name";
                oSheet.Cells[ 1, 2 ] = "Desc";
                oSheet.Cells[ 1, 3 ] = "Path";
                oSheet.Cells[ 1, 4 ] = "DisplayOrder";

                oSheet.get_Range( "A1", "D1" ).Font.Bold = true;

                oSheet.Name = MENU_GROUP_NAME;

                // Searches for units only. Every unit at any depth becomes one row with its name,
                // description, parent path and display order, and users are not included.
                string param = "(|(objectClass=organizationalUnit)(objectClass=cmocUnit))";
                ArrayList alUnitEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( param, Common.GetSearchBaseDnText( Common.PATH_MESSENGER_OUT_COMMON ) );

                // cnt is the number of unit rows written so far, so the cnt-th unit lands on row
                // cnt + 1. It is handed to exportSubGroup and replaced by its return value, which
                // keeps counting through nested units.
                int cnt = 0;
                string strName = "";
                string strDesc = "";
                string strOrder = "";
                // Top-level units get path "\\"; their children get "\\Name\\" and grandchildren
                // "\\Name\\Child\\", and each of these group paths ends in a backslash.
                string strPath = "\\";

                for( int i = 0; i < alUnitEntry.Count; i++ )
                {
                    CLdapEntry entryUnit = (CLdapEntry) alUnitEntry[ i ];
                    cnt++;
                    strDesc = "";
                    strOrder = "";

                    // The RDN value drives the DN of the child search, while strName, taken from
                    // st when present, drives the path text, so the two can differ.
                    string strOuRdn = Common.GetParsedRdnValue( ((CLdapEntry)alUnitEntry[ i ]).getRdn( ) );
                    if( entryUnit.Attributes.ContainsKey( "st" ) )
                        strName = ((CAttribute) entryUnit.Attributes[ "st" ]).Value;
                    else
                        strName = Common.GetParsedRdnValue( ((CLdapEntry)alUnitEntry[ i ]).getRdn( ) );

                    // strName is reassigned on every pass above, so only description and order
                    // need clearing at the top of the loop.
                    if( entryUnit.Attributes.ContainsKey( "description" ) )
                        strDesc = ((CAttribute) entryUnit.Attributes[ "description" ]).Value;
                    if( entryUnit.Attributes.ContainsKey( "apatDisplayOrder" ) )
                        strOrder = ((CAttribute) entryUnit.Attributes[ "apatDisplayOrder" ]).Value;

                    oSheet.Cells[ cnt + 1, 1 ] = strName;
                    oSheet.Cells[ cnt + 1, 2 ] = strDesc;
                    oSheet.Cells[ cnt + 1, 3 ] = strPath;
                    oSheet.Cells[ cnt + 1, 4 ] = strOrder;

                    oFrm.updateProgress( "Get", ExportMessenger.MENU_GROUP_NAME, alUnitEntry.Count, i + 1, strName );

                    // For example, top unit A (cnt 1, row 2) with children B and C writes B at row
                    // 3 and C at row 4 and returns 3, so the next top unit goes to row 5.
                    cnt = exportSubGroup( strOuRdn, cnt, strPath + strName + "\\", oSheet );
                }

                oFrm.updateCategoryProgress( "Export", "Event" );
                DebugView.Debug.println( "################### exportExteranlGroup End" );
            }
            catch( Exception ex )
            {
                DebugView.Debug.println(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Writes each unit below the one with RDN chain sRdn, depth-first, and returns the updated
        /// count of unit rows on the sheet. nCount is the count before the call, and it is
        /// incremented before each write so that the row nCount + 1 is always the next free one.
        /// </summary>
        private int exportSubGroup( string sRdn, int nCount, string sPath, Excel.Worksheet oSheet )
        {
            try
            {
                // The DN chain is built the same way as in exportSubUser, e.g. "B,ou=A" becomes
                // "ou=B,ou=A," plus the messenger-out path.
                string sSearchBaseDn = "ou=" + sRdn + "," + Common.PATH_MESSENGER_OUT_COMMON;
                ArrayList alUserEntry = null;
                try
                {
                    // This level matches the same unit classes as the top level.
                    alUserEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(|(objectClass=organizationalUnit)(objectClass=cmocUnit))", sSearchBaseDn );
                }
                catch( Exception )
                {
                    // A failed search returns the count unchanged, so the unreachable subtree
                    // takes up no rows.
                    return nCount;
                }

                for( int i = 0; i < alUserEntry.Count; i++ )
                {
                    string strName = "";
                    string strDesc = "";
                    string strOrder = "";

                    CLdapEntry entryUnit = (CLdapEntry) alUserEntry[ i ];
                    nCount++;

                    string strOuRdn = Common.GetParsedRdnValue( ((CLdapEntry)alUserEntry[ i ]).getRdn( ) );
                    if( entryUnit.Attributes.ContainsKey( "st" ) )
                        strName = ((CAttribute) entryUnit.Attributes[ "st" ]).Value;
                    else
                        strName = Common.GetParsedRdnValue( ((CLdapEntry)alUserEntry[ i ]).getRdn( ) );

                    if( entryUnit.Attributes.ContainsKey( "description" ) )
                        strDesc = ((CAttribute) entryUnit.Attributes[ "description" ]).Value;
                    if( entryUnit.Attributes.ContainsKey( "apatDisplayOrder" ) )
                        strOrder = ((CAttribute) entryUnit.Attributes[ "apatDisplayOrder" ]).Value;

                    oSheet.Cells[ nCount + 1, 1 ] = strName;
                    oSheet.Cells[ nCount + 1, 2 ] = strDesc;
                    oSheet.Cells[ nCount + 1, 3 ] = sPath;
                    oSheet.Cells[ nCount + 1, 4 ] = strOrder;

                    // Each child is written before its own children, so a unit's descendants
                    // appear directly under it on the sheet.
                    nCount = exportSubGroup( strOuRdn + ",ou=" + sRdn, nCount, sPath + strName + "\\", oSheet );
                }
                return nCount;
            }
            catch( Exception ex )
            {
                DebugView.Debug.println(ex.ToString());
                return nCount;
            }
        }
        #endregion

        #region Presence Group

        /// <summary>
        /// Writes one row per presence group. The PS preference and speed button columns hold
        /// profile names looked up from the ids stored on the group, not the ids themselves.
        /// </summary>
        public void exportPresenceGroup( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            try
            {
                DebugView.Debug.println("################### exportPresenceGroup Start");
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets.Add();

                oSheet = (Excel.Worksheet)oWB.Worksheets[ oSheet.Name ];
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";
                oSheet.Cells[1, 4] = "PSServerPreference";
                oSheet.Cells[1, 5] = "DirectoryBoundary";
                oSheet.Cells[1, 6] = "MonitoringBoundary";
                oSheet.Cells[1, 7] = "SpeedButton";
                oSheet.get_Range("A1", "G1").Font.Bold = true;

                // A literal sheet name, not one of the class constants.
                oSheet.Name = "presence group";

                // exportCnt counts the rows written, and each group goes to row exportCnt + 1,
                // e.g. the first group to row 2.
                int exportCnt = 0;
                string strTagId = "";
                string strName = "";
                string strDesc = "";
                string strPsSvrPref = "";
                string strDirBoundary = "";
                string strMinBoundary = "";
                StringBuilder sbSpeedBtn = new StringBuilder();

                ArrayList alResult = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=msocPresGroup)", Common.GetSearchBaseDnText(Common.PATH_PRESENCE_GROUPS));

                for (int i = 0; i < alResult.Count; i++)
                {
                    strTagId = "";
                    strName = "";
                    strDesc = "";
                    strPsSvrPref = "";
                    strDirBoundary = "";
                    strMinBoundary = "";
                    // The builder is reused across groups, so it is emptied before each one to
                    // keep the previous group's speed buttons out of this cell.
                    sbSpeedBtn.Remove(0, sbSpeedBtn.Length);

                    exportCnt++;

                    CLdapEntry entryPresGrp = (CLdapEntry)alResult[i];

                    if (entryPresGrp.Attributes.ContainsKey("msatTag"))
                        strTagId = ((CAttribute)entryPresGrp.Attributes["msatTag"]).Value;
                    if (entryPresGrp.Attributes.ContainsKey("cn"))
                        strName = ((CAttribute)entryPresGrp.Attributes["cn"]).Value;
                    if (entryPresGrp.Attributes.ContainsKey("description"))
                        strDesc = ((CAttribute)entryPresGrp.Attributes["description"]).Value;
                    if (entryPresGrp.Attributes.ContainsKey("msatDisplayOrgRef"))
                        strDirBoundary = ((CAttribute)entryPresGrp.Attributes["msatDisplayOrgRef"]).Value;
                    if (entryPresGrp.Attributes.ContainsKey("msatMonitoringOrgRef"))
                        strMinBoundary = ((CAttribute)entryPresGrp.Attributes["msatMonitoringOrgRef"]).Value;
                    if (entryPresGrp.Attributes.ContainsKey("msatPsPrefProfileId"))
                    {
                        string strPsProfileId = ((CAttribute)entryPresGrp.Attributes["msatPsPrefProfileId"]).Value;
                        // Resolves the profile id to its cn through loadPsProfileList. A lookup
                        // that throws ends the whole sheet in the catch below, while a profile
                        // with no cn gives an empty cell.
                        strPsSvrPref = this.loadPsProfileList(strPsProfileId);
                    }
                    if (entryPresGrp.Attributes.ContainsKey("msatSpeedButtonProfileId"))
                    {
                        // msatSpeedButtonProfileId is multi-valued. Each id is resolved to a
                        // profile name, and the names are joined with "/", e.g. ids for profiles X
                        // and Y give "X/Y".
                        ArrayList alIdList = ((CAttribute)entryPresGrp.Attributes["msatSpeedButtonProfileId"]).getValues();
                        for (int j = 0; j < alIdList.Count; j++)
                        {
                            string strSpdId = alIdList[j].ToString();
                            string strSpdProfile = this.loadSpeedButtonProfile(strSpdId);

                            // The separator follows every name except the last, so there is no
                            // trailing slash, and a single id gives just its name.
                            if (j == alIdList.Count - 1)
                                sbSpeedBtn.Append(strSpdProfile);
                            else
                                sbSpeedBtn.Append(strSpdProfile + "/");
                        }

                    }

                    // Only the tag id goes through ExcelCommon.makeExcelTextData; the other
                    // columns are written as read.
                    oSheet.Cells[exportCnt + 1, 1] = ExcelCommon.makeExcelTextData(strTagId);
                    oSheet.Cells[exportCnt + 1, 2] = strName;
                    oSheet.Cells[exportCnt + 1, 3] = strDesc;
                    oSheet.Cells[exportCnt + 1, 4] = strPsSvrPref;
                    oSheet.Cells[exportCnt + 1, 5] = strDirBoundary;
                    oSheet.Cells[exportCnt + 1, 6] = strMinBoundary;
                    oSheet.Cells[exportCnt + 1, 7] = sbSpeedBtn.ToString();

                    // Progress for this sheet names each entry by its DN.
                    oFrm.updateProgress("Data Export", "Presence Group", alResult.Count, i + 1, entryPresGrp.getDn());
                }

                oFrm.updateCategoryProgress( "Export", "Event" );
                DebugView.Debug.println("################### exportPresenceGroup End");
            }
            catch (Exception ex)
            {
                DebugView.Debug.println(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        #region private Method
        /// <summary>
        /// Writes one row per speed button profile under PATH_BUTTON_PROFILE. Its SpeedButton
        /// column holds the raw msatSpeedButtonInfo values rather than resolved names.
        /// </summary>
        public void exportSpeedButton( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            try
            {
                DebugView.Debug.println( "################### exportSpeedButton Start" );
                Excel.Worksheet oSheet = (Excel.Worksheet) oWB.Worksheets.Add( );

                oSheet = (Excel.Worksheet) oWB.Worksheets[ oSheet.Name ];
                oSheet.Cells[ 1, 1 ] = "TagId";
                oSheet.Cells[ 1, 2 ] = "Name";
                oSheet.Cells[ 1, 3 ] = "Desc";
                oSheet.Cells[ 1, 4 ] = "SpeedButton";
                oSheet.get_Range( "A1", "D1" ).Font.Bold = true;

                oSheet.Name = "speed button";

                int exportCnt = 0;
                string strTagId = "";
                string strName = "";
                string strDesc = "";
                StringBuilder sbSpeedBtn = new StringBuilder( );

                ArrayList alResult = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=msocSpeedButtonProfile)", Common.GetSearchBaseDnText( Common.PATH_BUTTON_PROFILE ) );

                for( int i = 0; i < alResult.Count; i++ )
                {
                    strTagId = "";
                    strName = "";
                    strDesc = "";
                    sbSpeedBtn.Remove( 0, sbSpeedBtn.Length );

                    exportCnt++;

                    CLdapEntry entrySpeedBtn = (CLdapEntry) alResult[ i ];

                    if( entrySpeedBtn.Attributes.ContainsKey( "msatTag" ) )
                        strTagId = ((CAttribute) entrySpeedBtn.Attributes[ "msatTag" ]).Value;
                    if( entrySpeedBtn.Attributes.ContainsKey( "cn" ) )
                        strName = ((CAttribute) entrySpeedBtn.Attributes[ "cn" ]).Value;
                    if( entrySpeedBtn.Attributes.ContainsKey( "description" ) )
                        strDesc = ((CAttribute) entrySpeedBtn.Attributes[ "description" ]).Value;
                    if( entrySpeedBtn.Attributes.ContainsKey( "msatSpeedButtonInfo" ) )
                    {
                        ArrayList alSpdBtnInfo = ((CAttribute) entrySpeedBtn.Attributes[ "msatSpeedButtonInfo" ]).getValues( );

                        // Values are joined in the order getValues returns them, e.g. values "a"
                        // and "b" become "a/b".
                        for( int j = 0; j < alSpdBtnInfo.Count; j++ )
                        {
                            string strPair = alSpdBtnInfo[ j ].ToString( );
                            if( j == alSpdBtnInfo.Count - 1 )
                                sbSpeedBtn.Append( strPair );
                            else
                                sbSpeedBtn.Append( strPair + "/" );
                        }

                    }

                    oSheet.Cells[ exportCnt + 1, 1 ] = ExcelCommon.makeExcelTextData( strTagId );
                    oSheet.Cells[ exportCnt + 1, 2 ] = strName;
                    oSheet.Cells[ exportCnt + 1, 3 ] = strDesc;
                    oSheet.Cells[ exportCnt + 1, 4 ] = sbSpeedBtn.ToString( );

                    oFrm.updateProgress( "Data Export", "Speed Button", alResult.Count, i + 1, entrySpeedBtn.getDn( ) );
                }
                oFrm.updateCategoryProgress( "Export", "Event" );
                DebugView.Debug.println( "################### exportSpeedButton End" );
            }
            catch( Exception ex )
            {
                DebugView.Debug.println(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Writes one row per PS preference profile; the Preference column copies msatPsPrefList as
        /// a single value.
        /// </summary>
        public void exportPresenceServerPreference( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            try
            {
                DebugView.Debug.println( "################### exportPresenceServerPreference Start" );
                Excel.Worksheet oSheet = (Excel.Worksheet) oWB.Worksheets.Add( );

                oSheet = (Excel.Worksheet) oWB.Worksheets[ oSheet.Name ];
                oSheet.Cells[ 1, 1 ] = "TagId";
                oSheet.Cells[ 1, 2 ] = "Name";
                oSheet.Cells[ 1, 3 ] = "Desc";
                oSheet.Cells[ 1, 4 ] = "Preference";
                oSheet.get_Range( "A1", "D1" ).Font.Bold = true;

                oSheet.Name = "ps preference";

                int exportCnt = 0;
                string strTagId = "";
                string strName = "";
                string strDesc = "";
                StringBuilder sbPsPref = new StringBuilder( );

                ArrayList alResult = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=msocPsPrefProfile)", Common.GetSearchBaseDnText( Common.PATH_PS_PREFERENCE ) );

                for( int i = 0; i < alResult.Count; i++ )
                {
                    strTagId = "";
                    strName = "";
                    strDesc = "";
                    sbPsPref.Remove( 0, sbPsPref.Length );

                    exportCnt++;

                    CLdapEntry entryPsPref = (CLdapEntry) alResult[ i ];

                    if( entryPsPref.Attributes.ContainsKey( "msatTag" ) )
                        strTagId = ((CAttribute) entryPsPref.Attributes[ "msatTag" ]).Value;
                    if( entryPsPref.Attributes.ContainsKey( "cn" ) )
                        strName = ((CAttribute) entryPsPref.Attributes[ "cn" ]).Value;
                    if( entryPsPref.Attributes.ContainsKey( "description" ) )
                        strDesc = ((CAttribute) entryPsPref.Attributes[ "description" ]).Value;
                    if( entryPsPref.Attributes.ContainsKey( "msatPsPrefList" ) )
                    {
                        string strPsPrefList = ((CAttribute) entryPsPref.Attributes[ "msatPsPrefList" ]).Value;
                        // The builder was emptied at the top of this pass, so it holds only this
                        // profile's list, and a missing attribute leaves the cell empty.
                        sbPsPref.Append( strPsPrefList );
                    }

                    oSheet.Cells[ exportCnt + 1, 1 ] = ExcelCommon.makeExcelTextData( strTagId );
                    oSheet.Cells[ exportCnt + 1, 2 ] = strName;
                    oSheet.Cells[ exportCnt + 1, 3 ] = strDesc;
                    oSheet.Cells[ exportCnt + 1, 4 ] = sbPsPref.ToString( );

                    oFrm.updateProgress( "Data Export", "PS Preference", alResult.Count, i + 1, entryPsPref.getDn( ) );
                }
                oFrm.updateCategoryProgress( "Export", "Event" );
                DebugView.Debug.println( "################### exportPresenceServerPreference End" );
            }
            catch( Exception ex )
            {
                DebugView.Debug.println(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }

        /// <summary>
        /// Turns a speed button profile tag into its cn by reading the entry msatTag=&lt;id&gt;
        /// under PATH_BUTTON_PROFILE. It returns an empty string when the entry has no cn, and
        /// passes any lookup exception on to the caller, whose catch ends its export.
        /// </summary>
        private string loadSpeedButtonProfile( string sId )
        {
            try
            {
                Hashtable htResult = ((DServer)m_oServerNode.DS).Ldap.getProperty( Common.GetSearchBaseDnText( "msatTag=" + sId + "," + Common.PATH_BUTTON_PROFILE ) );
                if( htResult.ContainsKey( "cn" ) )
                {
                    return ((CAttribute) htResult[ "cn" ]).Value;
                }
            }
            catch( Exception ex )
            {
                throw ex;
            }
            return "";
        }

        /// <summary>
        /// The same lookup for a PS preference profile tag under PATH_PS_PREFERENCE.
        /// exportPresenceGroup writes the cn it returns in place of the id.
        /// </summary>
        private string loadPsProfileList( string sId )
        {
            try
            {
                Hashtable htResult = ((DServer)m_oServerNode.DS).Ldap.getProperty( Common.GetSearchBaseDnText( "msatTag=" + sId + "," + Common.PATH_PS_PREFERENCE ) );
                if( htResult.ContainsKey( "cn" ) )
                {
                    return ((CAttribute) htResult[ "cn" ]).Value;
                }
            }
            catch( Exception ex )
            {
                throw ex;
            }
            return "";
        }

        /// <summary>
        /// The same pattern for a device entry keyed by apatTag under PATH_DEVICES, returning its
        /// cn or an empty string.
        /// </summary>
        private string loadPsDeviceList( string sId )
        {
            try
            {
                Hashtable htResult = ((DServer)m_oServerNode.DS).Ldap.getProperty( Common.GetSearchBaseDnText( "apatTag=" + sId + "," + Common.PATH_DEVICES ) );
                if( htResult.ContainsKey( "cn" ) )
                {
                    return ((CAttribute) htResult[ "cn" ]).Value;
                }
            }
            catch( Exception ex )
            {
                throw ex;
            }
            return "";
        }
        #endregion


        #endregion
    }
}
