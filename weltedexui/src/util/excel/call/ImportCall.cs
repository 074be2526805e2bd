/*
 * Reads the call-server sheets of an Excel workbook through Office interop and turns each data row
 * into directory entries. It writes through the Ldap object of the server node's DServer. Each
 * public method sets m_oFrm, fetches its sheet, reads the header row once and then one row per COM
 * call. It fills a Hashtable of CAttribute values keyed by attribute name and writes with
 * createCommonEntry or setPropertyMultiValue. Where tags are generated, address-type kinds draw
 * them from an OrganizationEntryCounter over the address path, and other kinds from getUid on
 * their own path. The private helpers are called only from these imports, and isAddressCheckError
 * reads m_oFrm.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.share;
using weltedex.ui;
using weltedex.ui.util.excel;
using weltedex.ui.util.excel.call;
using weltedex.ui.search;
using weltedex.ldap;
using weltedex.debug;
using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.call
{
    /// <summary>
    /// Imports one Excel sheet per call-server area into the directory. Every Import method reads
    /// row 1 as the column names and then treats each later row as one entry. A missing sheet is
    /// skipped without any message. TagId cells are used only when the import mode is not "add".
    /// Cached name-to-tag tables live on the ExcelExportImport form, so earlier imports feed later
    /// ones. Partitions, call classes, translation rules and routing groups must therefore be
    /// imported before the sheets that refer to them by name.
    /// </summary>
    public class ImportCall
    {
        // sheet name
        public const string PARTITION = "partition";
        /// <summary>
        /// Apart from PARTITION, each of these constants does two jobs. It is the sheet name passed
        /// to the Worksheets indexer, and it is the label the matching import passes to
        /// updateProgress. Renaming one changes both the tab the import looks for and the text
        /// shown while it runs.
        /// </summary>
        public const string PICKUP_GROUP = "pickup group";
        public const string PARK_GROUP = "park group";
        public const string PARK_ADDRESS_POOL = "park address pool";
        public const string HUNT_GROUP = "hunt group";
        public const string MUSIC_AND_ANNOUNCE = "music announce";
        public const string AUTO_ATTENDANT = "auto attendant";
        public const string VOICE_MAIL = "voice mail";
        public const string IVR_SERVICE = "ivr service";

        /// <summary>
        /// An address pool row with this name updates the existing pool of that name instead of
        /// creating a new entry.
        /// </summary>
        public const string NAME_ADDRESSPOOL_DEFAULT = "default";

        /// <summary>
        /// cmatAddressT value given to every entry created from the park address pool sheet.
        /// </summary>
        public const string PARK_ADDRESS_TYPE = "7";
        /// <summary>
        /// cmatAddressT value given to hunt group entries. ImportHuntGroup also searches with
        /// (cmatAddressT=3), so both must change together.
        /// </summary>
        public const string HUNT_ADDRESS_TYPE = "3";

        /// <summary>
        /// Set once by the constructor and never replaced. Every directory call in this class casts
        /// its DS to DServer and uses that Ldap object. The OrganizationEntryCounter instances are
        /// also built from this node, so all imports of one instance work against the same server.
        /// </summary>
        private MenuNode m_oServerNode;

        //address
        public bool bIsAddress;
        /// <summary>
        /// Running totals shown on the result form. They are not reset here, so they keep growing
        /// across calls on the same instance.
        /// </summary>
        public int nSuccessAddressCount;
        /// <summary>
        /// Raised once for each phone number row that failed a check. ImportAddress copies it into
        /// lbAddFailVal after each such row, so the label shows the running total, not only the
        /// failures of the current sheet.
        /// </summary>
        public int nFailAddressCount;

        /// <summary>
        /// The form passed to the last Import call. Its caches and result controls are used by the
        /// helper methods, so it must be set before any helper runs.
        /// </summary>
        private ExcelExportImport m_oFrm;
        //partition acess list
        private Hashtable m_oPartitionHash;

        /// <summary>
        /// Keeps only the server node. The form arrives later as a parameter of each Import method,
        /// which stores it in m_oFrm before doing anything else.
        /// </summary>
        public ImportCall( MenuNode oServerNode )
        {
            m_oServerNode = oServerNode;
        }

        #region address
        /// <summary>
        /// Imports the "phone num" sheet as address entries of the classes cmocAddress,
        /// mdocMediaAddr and umocMailAddr. It is the only import that checks values and records bad
        /// cells in the result list instead of stopping. A row with any failed check is counted as
        /// failed and not written at all.
        /// </summary>
        public void ImportAddress(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The outer try covers reading the sheet, all directory calls and
            // GetForwardsAttributeString. Any exception is written to the trace and shown through
            // the form, and the remaining rows of the sheet are not processed.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportAddress Start");
                // The start time serves only to write the elapsed import time to the trace once
                // the loop has finished.
                DateTime dStart = System.DateTime.Now;

                // Stored first because isAddressCheckError and the cache checks below reach the
                // form through m_oFrm, not through the oFrm parameter.
                m_oFrm = oFrm;

                Excel.Worksheet oWS = null;
                try
                {
                    // A missing sheet makes the Worksheets indexer throw, and the import quietly
                    // does nothing.
                    oWS = (Excel.Worksheet)oWB.Worksheets[("phone num")];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                // UsedRange counts from the first used cell. The row and column counts therefore
                // match sheet coordinates only when the data starts at A1, which the A1-based
                // ranges below take for granted.
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                // Row 1 holds the headers, so the number of data rows is one less than the used
                // rows.
                int nSourceNumbersOfAddress = nNumberOfUsedRows - 1;

                // The input total is shown before any row is read. The success and fail labels
                // start from the running totals, so they may already hold counts from an earlier
                // call on this instance.
                oFrm.m_oExlRstFrm.lbAddInputVal.Text = nSourceNumbersOfAddress.ToString();
                oFrm.m_oExlRstFrm.lbAddSuccVal.Text = nSuccessAddressCount.ToString();
                oFrm.m_oExlRstFrm.lbAddFailVal.Text = nFailAddressCount.ToString();

                string[] asAddressRow = null;

                // Unlike the other sheets, this one reads through the full used column count
                // rather than one less. So the header and row arrays here cover every used column.
                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns);
                // The header range runs from A1 to the cell in row 1 of the column label that
                // getExcelHeader returns for the column count. Appending "1" to that label names
                // the end cell of the header row.
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                // The code below indexes the converted result by column position and compares
                // cells with "". It therefore relies on ConvertToStringArray returning one string
                // per column, with empty cells as "".
                Array oCells = (Array)oRange.Cells.Value2;

                // The header names decide how each column is read. Columns are matched by name, so
                // their order in the sheet does not matter.
                string[] sArrAddressAttr = ExcelCommon.ConvertToStringArray(oCells);

                //호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES);
                // New tags start one above the highest address tag the counter knows about. In add
                // mode the tag is raised by one after each written row, so rows get consecutive
                // tags.
                string strId = (oAddrCounter.MaxId + 1).ToString();
                // strNextId holds the tag for the next row that has no TagId of its own. At the
                // top of every row strId is reset to it, and a TagId cell may then replace strId
                // for that row only.
                string strNextId = strId;
                // This counter is built without the trailing true argument that the other
                // counter-based imports pass. It is brought up to date with SyncAll after the loop
                // instead of having MaxId and TotalCount set directly.
                int nTotal = oAddrCounter.TotalCount;

                // The name-to-tag tables are loaded from the directory only when empty. A table
                // already filled by an earlier import this session is reused as is, so entries
                // created since then are not seen.
                if( m_oFrm.htPickup.Count == 0 ) m_oFrm.htPickup = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPickupGroup)", Common.GetSearchBaseDnText(Common.PATH_PICKUPGROUPS), "cn", "cmatTag" );
                if( m_oFrm.htPark.Count == 0 ) m_oFrm.htPark = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocParkGroup)", Common.GetSearchBaseDnText(Common.PATH_PARKGROUPS), "cn", "cmatTag" );
                if( m_oFrm.htCallClass.Count == 0 ) m_oFrm.htCallClass = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocCallClass)", Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES), "cn", "cmatTag" );
                if( m_oFrm.htPartition.Count == 0 ) m_oFrm.htPartition = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag" );
                if( m_oFrm.htAARGroup.Count == 0 ) m_oFrm.htAARGroup = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocAAR)", Common.GetSearchBaseDnText(Common.PATH_AAR), "cn", "cmatTag" );
                if( m_oFrm.htAddressPool.Count == 0 ) m_oFrm.htAddressPool = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocAddressPool)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL), "cn", "cmatTag" );

                // bIsExistAddress is set when the row names its own TagId outside add mode. After
                // a successful write, that flag keeps strNextId where it was.
                bool bIsExistAddress    = false;
                string strCallClassId   = "";
                string strPartitionId   = "";
                string strPickupGroupId = "";
                string strParkGroupId   = "";
                string sFwdUnConditional= "";
                string sFwdBusy         = "";
                string sFwdNoAnsewr     = "";
                string sFwdVmail        = "";
                string sAARGroupId      = "";
                // lstForwardType and lstForwardAttrValue each end up holding one element, given to
                // CAttribute as the values of cmatAddressT and cmatForwards. The same list objects
                // are reused, which is why they are cleared at the start of every row.
                ArrayList lstForwardType = new ArrayList();
                ArrayList lstForwardAttrValue = new ArrayList();
                // Maps attribute name to CAttribute for the entry being built. Hashtable.Add
                // throws on a repeated key, so two columns that map to the same attribute in one
                // row end the sheet through the outer catch. An example is both PickUpGroup and
                // PickupGroup being filled.
                Hashtable oAttrsList    = new Hashtable();
                Hashtable oAttrsListProps    = new Hashtable();
                //for props
                StringBuilder sbPropsBuffer = new StringBuilder();
                //address pool
                string sAddressPoolId = "";

                // Holds the last PhoneNum cell seen and is used only in the trace line written
                // after each created entry.
                string scmatAddressString="";

                // Starts at row 2 to skip the header row. The upper bound is inclusive, matching
                // the 1-based row numbers of Excel.
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    // Set on the form for every row. The same flag is set by each import that
                    // writes entries under the shared address counter.
                    oFrm.m_bIsAddressImport = true;
                    // Counts every data row, including ones that fail checks. This import then
                    // resynchronizes the counter through SyncAll instead of storing nTotal.
                    nTotal++;
                    // Reads one row at a time. Each row is a separate COM call into Excel.
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    // Value2 returns the raw values of the row's cells, which the next call turns
                    // into strings aligned with the header array.
                    oCells = (Array)oRange.Cells.Value2;

                    // asAddressRow is indexed with the same positions as sArrAddressAttr, because
                    // both ranges start at column A and end at sEndColumn.
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);
                    // Per-row state is reset here. The shared collections are reused across rows,
                    // so any attribute added without resetting would carry over into the next
                    // entry.
                    bIsExistAddress = false;
                    // Every row starts from the generated tag. Only a TagId cell read later in the
                    // same row can change strId.
                    strId = strNextId;
                    lstForwardType.Clear();
                    lstForwardAttrValue.Clear();
                    oAttrsList.Clear();
                    oAttrsListProps.Clear();
                    // Clears the props text so the next row's properties do not add onto this
                    // one's.
                    sbPropsBuffer.Remove(0,sbPropsBuffer.Length);
                    sFwdUnConditional = "";
                    sFwdBusy = "";
                    sFwdNoAnsewr = "";
                    sFwdVmail = "";

                    // Columns are walked from left to right, so the parts appended to
                    // sbPropsBuffer come out in column order. Any header not matched below is
                    // ignored without error.
                    for (int nIndexCell = 0; nIndexCell < sArrAddressAttr.Length; nIndexCell++)
                    {
                        // Empty cells are skipped, so an empty cell never overwrites or clears an
                        // attribute. It just leaves it out of the entry.
                        if (asAddressRow[nIndexCell] == "")
                        {
                            continue;
                        }
                        else
                        {
                            if (sArrAddressAttr[nIndexCell] == "TagId")
                            {
                                // In add mode a TagId cell is ignored and the next generated tag
                                // is used. In other modes the cell's tag names the entry to write,
                                // and the generated counter is not advanced for that row.
                                if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                {
                                    bIsExistAddress = true;
                                    strId = asAddressRow[nIndexCell];
                                }
                            }
                            else
                            {
                                // The checks below are separate if statements rather than else-if.
                                // Every header is compared with each known name, but at most one
                                // can match because the names differ.
                                if (sArrAddressAttr[nIndexCell] == "PhoneNum")
                                {
                                    scmatAddressString = asAddressRow[nIndexCell];
                                    // A phone number that is not numeric is recorded as an error
                                    // and left out of the entry. The error also marks the whole
                                    // row as failed.
                                    if( !Common.IsNumeric( asAddressRow[nIndexCell] ) )
                                    {
                                        isAddressCheckError( "PhoneNumber", sArrAddressAttr[nIndexCell], nIndex, asAddressRow[nIndexCell], Common.FAIL_NUMBER_CHECK );
                                        // This continue leaves only the current cell. The loop
                                        // goes on with the next column, so every bad cell of the
                                        // row is added to the result list, not just the first one.
                                        continue;
                                    }
                                    // Stored as written, since the numeric check above has already
                                    // passed.
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", asAddressRow[nIndexCell], false));
                                }

                                // Despite its column name, this value is looked up in the
                                // call-class table. A name not found there fails the row.
                                if (sArrAddressAttr[nIndexCell] == "PartitionAccessList")
                                {
                                    // The lookup is by exact name with case, since it is a
                                    // Hashtable keyed by cn.
                                    if (m_oFrm.htCallClass.ContainsKey(asAddressRow[nIndexCell]))
                                    {
                                        // The call-class table gives the tag as an object, and
                                        // ToString turns it into the text stored in
                                        // cmatCallClassId.
                                        strCallClassId = m_oFrm.htCallClass[asAddressRow[nIndexCell]].ToString();
                                        oAttrsList.Add("cmatCallClassId", new CAttribute("cmatCallClassId", strCallClassId, false));
                                    } 
                                    else
                                    {
                                        // All unknown-name cases pass FAIL_GROUP_CHECK. In the
                                        // result list they can be told apart only by the column
                                        // name in the second field.
                                        isAddressCheckError("PhoneNumber", sArrAddressAttr[nIndexCell], nIndex, asAddressRow[nIndexCell], Common.FAIL_GROUP_CHECK);
                                        continue;
                                    }
                                }

                                if (sArrAddressAttr[nIndexCell] == "Partition")
                                {
                                    // The partition name must match a cn in the partition table
                                    // exactly, so a partition created by ImportPartition in this
                                    // session is found only if the table was empty when loaded or
                                    // is reloaded.
                                    if( m_oFrm.htPartition.ContainsKey(asAddressRow[nIndexCell]) ) 
                                    {
                                        strPartitionId = m_oFrm.htPartition[asAddressRow[nIndexCell]].ToString();
                                        oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", strPartitionId, false));
                                    }
                                    else
                                    {
                                        isAddressCheckError("PhoneNumber", sArrAddressAttr[nIndexCell], nIndex, asAddressRow[nIndexCell], Common.FAIL_GROUP_CHECK);
                                        continue;
                                    }
                                }

                                // Two spellings of the column name are accepted.
                                if (sArrAddressAttr[nIndexCell] == "PickUpGroup" || sArrAddressAttr[nIndexCell] == "PickupGroup")
                                {
                                    // The pickup table is keyed by the group's cn. Because
                                    // importPickupGroup sets each group's id equal to its tag, the
                                    // tag found here is also the group id.
                                    if (m_oFrm.htPickup.ContainsKey(asAddressRow[nIndexCell]))
                                    {
                                        strPickupGroupId = m_oFrm.htPickup[asAddressRow[nIndexCell]].ToString();
                                        oAttrsList.Add("cmatPickupGroupId", new CAttribute("cmatPickupGroupId", strPickupGroupId, false));
                                    }
                                    else
                                    {
                                        isAddressCheckError("PhoneNumber", sArrAddressAttr[nIndexCell], nIndex, asAddressRow[nIndexCell], Common.FAIL_GROUP_CHECK);
                                        continue;
                                    }
                                }

                                if (sArrAddressAttr[nIndexCell] == "ParkGroup")
                                {
                                    if (m_oFrm.htPark.ContainsKey(asAddressRow[nIndexCell]))
                                    {
                                        strParkGroupId = m_oFrm.htPark[asAddressRow[nIndexCell]].ToString();
                                        oAttrsList.Add("cmatParkGroupId", new CAttribute("cmatParkGroupId", strParkGroupId, false));
                                    }
                                    else
                                    {
                                        isAddressCheckError("PhoneNumber", sArrAddressAttr[nIndexCell], nIndex, asAddressRow[nIndexCell], Common.FAIL_GROUP_CHECK);
                                        continue;
                                    }
                                }

                                // The forward cells are only collected here. They are combined
                                // into cmatForwards after every column of the row has been read.
                                if (sArrAddressAttr[nIndexCell] == "FwdUnConditional")
                                {
                                    // The three forward cells are stored whole.
                                    // GetForwardsAttributeString decides later whether they are
                                    // plain targets or slash-separated field lists.
                                    sFwdUnConditional = asAddressRow[nIndexCell];
                                }

                                if (sArrAddressAttr[nIndexCell] == "FwdBusy")
                                {
                                    sFwdBusy = asAddressRow[nIndexCell];
                                }

                                if (sArrAddressAttr[nIndexCell] == "FwdNoAnswer")
                                {
                                    sFwdNoAnsewr = asAddressRow[nIndexCell];
                                }

                                if (sArrAddressAttr[nIndexCell] == "FwdVmail")
                                {
                                    // Only "0" turns voice-mail forwarding off. Any other
                                    // non-empty value, such as "False", turns it on.
                                    if (asAddressRow[nIndexCell] == "0")
                                    {
                                        sFwdVmail = "FALSE";
                                    }
                                    else
                                    {
                                        sFwdVmail = "TRUE";
                                    }
                                }

                                if (sArrAddressAttr[nIndexCell] == "CallWaiting")
                                {
                                    // Only 0/1 and False/True are understood. Any other value
                                    // leaves the attribute out, with no error.
                                    if (asAddressRow[nIndexCell] == "0" || asAddressRow[nIndexCell] == "False")
                                    {
                                        oAttrsList.Add("cmatIsUseCallWaiting", new CAttribute("cmatIsUseCallWaiting", "FALSE", false));
                                    }
                                    else if (asAddressRow[nIndexCell] == "1" || asAddressRow[nIndexCell] == "True")
                                    {
                                        oAttrsList.Add("cmatIsUseCallWaiting", new CAttribute("cmatIsUseCallWaiting", "TRUE", false));
                                    }
                                }

                                if (sArrAddressAttr[nIndexCell] == "MultiGroupCall")
                                {
                                    if (asAddressRow[nIndexCell] == "0" || asAddressRow[nIndexCell] == "False")
                                    {
                                        oAttrsList.Add("cmatIsViewPGList", new CAttribute("cmatIsViewPGList", "FALSE", false));
                                    }
                                    else if (asAddressRow[nIndexCell] == "1" || asAddressRow[nIndexCell] == "True")
                                    {
                                        oAttrsList.Add("cmatIsViewPGList", new CAttribute("cmatIsViewPGList", "TRUE", false));
                                    }
                                }
                                
                                if (sArrAddressAttr[nIndexCell] == "PhoneDesc")
                                {
                                    oAttrsList.Add("description", new CAttribute("description", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "CallingPartyPresentation")
                                {
                                    // Stored as written, with no check or mapping of the cell
                                    // text.
                                    oAttrsList.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "CallerIDDN") // caller id dn
                                {
                                    oAttrsList.Add("cmatMyCID", new CAttribute("cmatMyCID", asAddressRow[nIndexCell], false));
                                }

                                //priority
                                if (sArrAddressAttr[nIndexCell] == "CallPriority")
                                {
                                    oAttrsList.Add("cmatCallPriority", new CAttribute("cmatCallPriority", asAddressRow[nIndexCell], false));
                                }

                                //emergency
                                if (sArrAddressAttr[nIndexCell] == "Emergency")
                                {
                                    // Upper-cased so that Excel's True/False become TRUE/FALSE.
                                    oAttrsList.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", asAddressRow[nIndexCell].ToUpper(), false));
                                }

                                // for cmatProps
                                if (sArrAddressAttr[nIndexCell] == "TransferFailMode")
                                {
                                    // The props are joined with '&' in column order. Only
                                    // TransferFailMode has no leading '&', so the text starts with
                                    // '&' unless that column comes first and is filled. For
                                    // example, mode 1 and timer 30 give
                                    // "trans.fail.mode=1&trans.timer=30".
                                    sbPropsBuffer.Append("trans.fail.mode=").Append(asAddressRow[nIndexCell]);
                                }
                                if (sArrAddressAttr[nIndexCell] == "TransferCallBackTime")
                                {
                                    sbPropsBuffer.Append("&trans.timer=").Append(asAddressRow[nIndexCell]);
                                }

                                if (sArrAddressAttr[nIndexCell] == "AARGroup")
                                {
                                    if (m_oFrm.htAARGroup.ContainsKey(asAddressRow[nIndexCell]))
                                    {
                                        sAARGroupId = m_oFrm.htAARGroup[asAddressRow[nIndexCell]].ToString();
                                        oAttrsList.Add("cmatAARId", new CAttribute("cmatAARId", sAARGroupId, false));
                                    }
                                    else
                                    {
                                        isAddressCheckError("PhoneNumber", sArrAddressAttr[nIndexCell], nIndex, asAddressRow[nIndexCell], Common.FAIL_GROUP_CHECK);
                                        continue;
                                    }
                                }

                                if (sArrAddressAttr[nIndexCell] == "ExternalPhoneNum")
                                {
                                    oAttrsList.Add("cmatExtPhoneNumber", new CAttribute("cmatExtPhoneNumber", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "SimutaneousCall")
                                {
                                    sbPropsBuffer.Append("&allow.simul.call=").Append(asAddressRow[nIndexCell]);
                                }

                                // for media
                                if (sArrAddressAttr[nIndexCell] == "RBT")
                                {
                                    // None of the media columns are checked or converted. Each
                                    // non-empty cell is written as text under its mdat attribute
                                    // name.
                                    oAttrsList.Add("mdatRBT", new CAttribute("mdatRBT", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "MoH")
                                {
                                    oAttrsList.Add("mdatMoH", new CAttribute("mdatMoH", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "CID")
                                {
                                    oAttrsList.Add("mdatCID", new CAttribute("mdatCID", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "RBTMode")
                                {
                                    oAttrsList.Add("mdatRBTMode", new CAttribute("mdatRBTMode", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "MoHMode")
                                {
                                    oAttrsList.Add("mdatMoHMode", new CAttribute("mdatMoHMode", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "CIDMode")
                                {
                                    oAttrsList.Add("mdatCIDMode", new CAttribute("mdatCIDMode", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "RBTEnable")
                                {
                                    oAttrsList.Add("mdatRBTEnable", new CAttribute("mdatRBTEnable", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "MoHEnable")
                                {
                                    oAttrsList.Add("mdatMoHEnable", new CAttribute("mdatMoHEnable", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "CIDEnable")
                                {
                                    oAttrsList.Add("mdatCIDEnable", new CAttribute("mdatCIDEnable", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "MediaFile")
                                {
                                    ArrayList oList = new ArrayList();
                                    string sMediaFile = asAddressRow[nIndexCell];
                                    // A comma-separated cell becomes a multi-valued attribute, one
                                    // value per item. Items are not trimmed, so "a, b" keeps the
                                    // space before "b".
                                    string[] aMediaFile = sMediaFile.Split(',');
                                    for (int i = 0; i < aMediaFile.Length; i++)
                                    {
                                        oList.Add(aMediaFile[i].ToString());
                                    }
                                    // An empty item, such as the one after a trailing comma in
                                    // "a,b,", is still added as an empty value of mdatMediaFile.
                                    oAttrsList.Add("mdatMediaFile", new CAttribute("mdatMediaFile", oList, false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "Schedule")
                                {
                                    ArrayList oList = new ArrayList();
                                    string sSchedule = asAddressRow[nIndexCell];
                                    // Split in the same way as MediaFile, with one value per
                                    // comma-separated item and no trimming.
                                    string[] aSchedule = sSchedule.Split(',');
                                    for (int i = 0; i < aSchedule.Length; i++)
                                    {
                                        oList.Add(aSchedule[i].ToString());
                                    }
                                    oAttrsList.Add("mdatSchedule", new CAttribute("mdatSchedule", oList, false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "IsAbsence")
                                {
                                    // Upper-cased like Emergency, so "true" and "True" both end up
                                    // as TRUE.
                                    oAttrsList.Add("cmatIsAbsence", new CAttribute("cmatIsAbsence", asAddressRow[nIndexCell].ToUpper(), false));
                                }

                                // 미디어 어드레스 풀
                                if (sArrAddressAttr[nIndexCell] == "AddressPool")
                                {
                                    // An unknown pool name is not an error here. The row then
                                    // falls back to the default pool id below.
                                    if (m_oFrm.htAddressPool.ContainsKey(asAddressRow[nIndexCell]))
                                    {
                                        sAddressPoolId = m_oFrm.htAddressPool[asAddressRow[nIndexCell]].ToString();
                                        oAttrsList.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", sAddressPoolId, false));
                                    }
                                }

                                // UMS 관련
                                if (sArrAddressAttr[nIndexCell] == "MailPath")
                                {
                                    oAttrsList.Add("umatMailPath", new CAttribute("umatMailPath", asAddressRow[nIndexCell], false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "UsePersonal")
                                {
                                    // Upper-cased so that the flag is stored as TRUE or FALSE
                                    // whatever case the cell used.
                                    oAttrsList.Add("umatUsePersonal", new CAttribute("umatUsePersonal", asAddressRow[nIndexCell].ToUpper(), false));
                                }

                                if (sArrAddressAttr[nIndexCell] == "UMSProps")
                                {
                                    // A UMSProps cell replaces the built-in default added after
                                    // the loop entirely. The two are never merged.
                                    oAttrsList.Add("umatProps", new CAttribute("umatProps", asAddressRow[nIndexCell], false));
                                }

                                // UMS 관련끝

                                // 20070404 추가
                                if (sArrAddressAttr[nIndexCell] == "ConnectedPartyPres")
                                {
                                    // These four keys also begin with '&' and join the same text
                                    // as the transfer and simultaneous-call keys, in column order.
                                    sbPropsBuffer.Append("&conn.presen.type=").Append(asAddressRow[nIndexCell]);
                                }
                                if (sArrAddressAttr[nIndexCell] == "CallerIDName")
                                {
                                    sbPropsBuffer.Append("&fixed.username=").Append(asAddressRow[nIndexCell]);
                                }
                                if (sArrAddressAttr[nIndexCell] == "AutoPickup")
                                {
                                    sbPropsBuffer.Append("&auto.pickup=").Append(asAddressRow[nIndexCell]);
                                }
                                if (sArrAddressAttr[nIndexCell] == "OnHoldCallBack")
                                {
                                    sbPropsBuffer.Append("&onhold.callback=").Append(asAddressRow[nIndexCell]);
                                }
                            }
                        }
                    }

                    // cmatProps is written only when at least one props column had a value.
                    if (sbPropsBuffer.Length > 0)
                    {
                        // Written as a single text value. For example, TransferFailMode 1 followed
                        // by SimutaneousCall 1 gives "trans.fail.mode=1&allow.simul.call=1".
                        oAttrsList.Add("cmatProps", new CAttribute("cmatProps", sbPropsBuffer.ToString(), false));
                    }

                    // add address pool default
                    if (!oAttrsList.ContainsKey("cmatAddrPoolId"))
                    {
                        // A row with no AddressPool cell, or one whose name is not in the pool
                        // table, gets pool id "1".
                        oAttrsList.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", "1", false));
                    }

                    // add UMS props default
                    if (!oAttrsList.ContainsKey("umatProps"))
                    {
                        // This default props text is written unchanged for any row without a
                        // UMSProps cell.
                        oAttrsList.Add("umatProps", new CAttribute("umatProps", "audio_length_min=1&audio_length_max=60&video_length_min=1&video_length_max=60&quota=30720&over_quota=0&is.notification=1&is.attach=1&is.delete=0&mail_media_type=1&is.pwd.fail=1&pwd_fail_count=10", false));
                    }
                    // cmatForwards is always written, even when every forward cell was empty. In
                    // that case it holds disabled forward kinds with empty targets.
                    lstForwardAttrValue.Add(GetForwardsAttributeString(sFwdUnConditional, sFwdBusy, sFwdNoAnsewr, sFwdVmail, m_oFrm.htCallClass));
                    // The address type is always 5 for entries from this sheet.
                    lstForwardType.Add(5);

                    // GetForwardsAttributeString was given the call-class table, so call-class
                    // names inside split forward cells become tags in the same way as the
                    // PartitionAccessList column.
                    oAttrsList.Add("cmatForwards", new CAttribute("cmatForwards", lstForwardAttrValue, false));
                    oAttrsList.Add("cmatAddressT", new CAttribute("cmatAddressT", lstForwardType, true));

                    // cmatTag is added after the whole row has been read, so a TagId cell in any
                    // column decides the tag. It is also the naming value passed to
                    // createCommonEntry below.
                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // The entry gets all three object classes at once, which lets the call, media
                    // and UMS attributes share one attribute table.
                    string[] sProperties = new string[3] { "cmocAddress", "mdocMediaAddr", "umocMailAddr" };
                    // bIsAddress is true when a check on this row failed. Such a row is not
                    // written, and it counts as a failure.
                    if( !bIsAddress )
                    {
                        // The directory call throws on failure, which ends the whole sheet through
                        // the outer catch. Rows written before that stay in the directory.
                        CLdapEntry ldapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM), "cmatTag", strId, sProperties, oAttrsList);

                        System.Diagnostics.Trace.WriteLine("###### Address cmatTag=" + strId + ", cmatAddressString=" + scmatAddressString);

                        nSuccessAddressCount++;

                        // The success label is refreshed after every written row, while the
                        // progress bar below is refreshed less often.
                        oFrm.m_oExlRstFrm.lbAddSuccVal.Text = nSuccessAddressCount.ToString();
                        // The tag is advanced only when this row used a generated tag. A row that
                        // named its own TagId leaves the counter as it was, so the next generated
                        // tag does not skip a number.
                        if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                        {

                            // For example, a generated tag of "1200" makes the next generated tag
                            // "1201". int.Parse throws on text that is not a number, which ends
                            // the sheet.
                            int tId = int.Parse(strId);
                            tId++;

                            strId = tId.ToString();
                            strNextId = strId;
                        }
                        // The progress bar is updated only every 50 rows to save UI calls. Failed
                        // rows still update it at once.
                        if (nIndex % 50 == 0)
                        {
                            // The bar total is the number of data rows, and the position is the
                            // number of rows done. Both are one less than the Excel row numbers
                            // because of the header.
                            oFrm.updateProgress("Data Import", "Address", nNumberOfUsedRows - 1, nIndex - 1, ldapEntry.getDn());
                        }
                    }
                    else
                    {
                        nFailAddressCount++;
                        oFrm.m_oExlRstFrm.lbAddFailVal.Text = nFailAddressCount.ToString();

                        // Clears the failure flag so the next row starts clean.
                        bIsAddress = false;
                        // Failed rows report their progress at once, with a fixed failure text
                        // instead of a DN.
                        oFrm.updateProgress("Data Import", "Address", nNumberOfUsedRows - 1, nIndex - 1, "Data import failed.");
                    }//end else
                }//end for

                // Reported under the "Call" category whether or not any row failed.
                oFrm.updateCategoryProgress("Import", "Call");
                DateTime dEnd = System.DateTime.Now;
                TimeSpan ts = dEnd - dStart;
                System.Diagnostics.Trace.WriteLine("###### ImportAddress End");
                System.Diagnostics.Trace.WriteLine("######################################");
                System.Diagnostics.Trace.WriteLine("###### Address Import Time :" + ts.ToString());
                System.Diagnostics.Trace.WriteLine("######################################");

                // 작업 완료 후 엔트리 카운팅 업데이트
                if ( oAddrCounter != null ) oAddrCounter.SyncAll();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // Uses the parameter rather than m_oFrm. Both refer to the same form once the
                // first statement of the try has run.
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region routing pattern
        /// <summary>
        /// Imports the "route pattern" sheet as address entries with cmatAddressT 6 under the route
        /// pattern path. Partition, rule, routing-list and AAR names are looked up with no
        /// existence check. An unknown name makes ToString throw on null, which stops the sheet
        /// with an exception message. Rows written before that stay.
        /// </summary>
        public void ImportRoutingPattern(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The flow follows the other single-pass imports: find the sheet, read the headers,
            // build one attribute table per row and create one cmocAddress entry per row under the
            // route pattern path.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportRoutingPattern Start");

                m_oFrm = oFrm;

                Excel.Worksheet oWS = null;
                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                // Unlike ImportAddress, the used-range counts are read inside this try as well, so
                // an error while reading them also ends the import quietly.
                try
                {
                    oWS         = (Excel.Worksheet)oWB.Worksheets[("route pattern")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                    
                }
                catch (Exception e)
                {
                    return;
                }
                

                int nSourceNumbersOfAddress = nNumberOfUsedRows - 1;

                // Reads one column fewer than the used count, so the last used column of the sheet
                // is not imported.
                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrRoutinePatternAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                //호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                // For example, a counter MaxId of 499 makes 500 the first generated tag. Route
                // patterns share this tag sequence with the other address-type imports.
                string strId = (oAddrCounter.MaxId + 1).ToString();
                int nTotal = oAddrCounter.TotalCount;

                // The partition, translation rule, routing list and AAR tables turn the names in
                // this sheet into tags. Each is loaded only if it is still empty.
                if (m_oFrm.htPartition.Count == 0) m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");
                if (m_oFrm.htTranslationRule.Count == 0) m_oFrm.htTranslationRule = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocTranslationRuleSet)", Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES), "cn", "cmatTag");
                if (m_oFrm.htRoutingList.Count == 0) m_oFrm.htRoutingList = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocRoutingList)", Common.GetSearchBaseDnText(Common.PATH_ROUTING_LIST), "cn", "cmatTag");
                if (m_oFrm.htAARGroup.Count == 0) m_oFrm.htAARGroup = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocAAR)", Common.GetSearchBaseDnText(Common.PATH_AAR), "cn", "cmatTag");

                // The value set here is replaced for every row before use.
                bool bIsExistAddress    = true;

                string sLdapAddressCN   = "";
                string sLdapDescription = "";
                string sLdapPartitionId = "";
                string sLdapCallingDN   = "";
                string sLdapCalledDN    = "";
                string sLdapRouteModeT  = "";
                string sLdapTrunkId     = "";
                string sLdapEmergency   = "";
                string sLdapOutSideTone = "";
                string sLdapBlock       = "";
                string sLdapDisplayType = "";
                string sLdapDisplayTypeValue = "";
                string sLdapRemoteAs    = "";
                string sLdapRemoteBt    = "";
                string sLdapRemoteSs    = "";

                Hashtable htPos = new Hashtable();
                Hashtable oAttrsList = new Hashtable();

                // sTranslations and sbProps are reused across rows and emptied at the top of each
                // row.
                StringBuilder sTranslations = new StringBuilder();
                StringBuilder sbProps = new StringBuilder();
                Hashtable htDev = new Hashtable();
                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    // Set again only by a TagId cell in a non-add mode.
                    bIsExistAddress = false;
                    strId = strNextId;

                    sLdapAddressCN   = "";
                    sLdapDescription = "";
                    sLdapPartitionId = "";
                    sLdapCallingDN   = "";
                    sLdapCalledDN    = "";
                    sLdapRouteModeT  = "";
                    sLdapTrunkId     = "";
                    sLdapEmergency   = "";
                    sLdapOutSideTone = "";
                    sLdapBlock       = "";
                    sLdapDisplayType = "";
                    sLdapDisplayTypeValue = "";
                    sLdapRemoteAs    = "";
                    sLdapRemoteBt    = "";
                    sLdapRemoteSs    = "";

                    htPos.Clear();
                    oAttrsList.Clear();
                    // Emptying is skipped when the builder is already empty, which leaves it
                    // unchanged.
                    if (sTranslations.Length > 0) sTranslations.Remove(0, sTranslations.Length);
                    if (sbProps.Length > 0) sbProps.Remove(0, sbProps.Length);


                    for (int nIndexCell = 0; nIndexCell < sArrRoutinePatternAttr.Length; nIndexCell++)
                    {
                        // Only non-empty cells reach the switch, so an empty Partition or
                        // Trunk/RoutingList cell adds nothing and triggers no lookup.
                        if (asAddressRow[nIndexCell] != "")
                        {
                            // The switch compares header text exactly. A header with extra spaces
                            // or a different case falls to default and is ignored.
                            switch(sArrRoutinePatternAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Pattern":
                                    sLdapAddressCN = asAddressRow[nIndexCell];
                                    // The pattern text becomes the entry's cmatAddressString, and
                                    // it is also what the progress DN is built around.
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", sLdapAddressCN, false));
                                    break;
                                case "Desc":
                                    sLdapDescription = asAddressRow[nIndexCell];
                                    oAttrsList.Add("description", new CAttribute("description", sLdapDescription, false));
                                    break;
                                case "Partition":
                                    string sPartition = asAddressRow[nIndexCell];
                                    sLdapPartitionId = m_oFrm.htPartition[sPartition].ToString();
                                    oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sLdapPartitionId, false));
                                    break;
                                case "CalledNumberRule":
                                    string sCalledNumberRule = asAddressRow[nIndexCell];
                                    sLdapCalledDN = m_oFrm.htTranslationRule[sCalledNumberRule].ToString();
                                    // Called and calling rules go into one cmatTranslation text
                                    // joined by '&', in column order. For example, called rule 3
                                    // then calling rule 5 gives "called=3&calling=5".
                                    if (sTranslations.Length > 0)
                                    {
                                        sTranslations.Append("&called=" + sLdapCalledDN);
                                    } 
                                    else 
                                    {
                                        sTranslations.Append("called="+ sLdapCalledDN); 
                                    }
                                    break;
                                case "CallingNumberRule":
                                    string sCallingNumberRule = asAddressRow[nIndexCell];
                                    sLdapCallingDN = m_oFrm.htTranslationRule[sCallingNumberRule].ToString();
                                    if (sTranslations.Length > 0)
                                    {
                                        sTranslations.Append("&calling=" + sLdapCallingDN);
                                    } 
                                    else 
                                    {
                                        sTranslations.Append("calling=" + sLdapCallingDN); 
                                    }
                                    break;
                                case "RoutingMode":
                                    // Sheet value "0" is stored as route mode 1. Every other value
                                    // is stored as route mode 2.
                                    if (asAddressRow[nIndexCell].Equals("0"))
                                    {
                                        int tValue = 1;
                                        sLdapRouteModeT = tValue.ToString();
                                    }
                                    else
                                    {
                                        int tValue = 2;
                                        sLdapRouteModeT = tValue.ToString();
                                    }
                                    oAttrsList.Add("cmatRouteModeT", new CAttribute("cmatRouteModeT", sLdapRouteModeT, false));
                                    break;
                                case "Emergency":
                                    // Stored in upper case, as in the phone number sheet, so a
                                    // cell showing True is written as TRUE.
                                    oAttrsList.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", asAddressRow[nIndexCell].ToUpper(), false));
                                    break;
                                case "OutSideDialTone":
                                    // Same '&' joining as the address props. The first part has no
                                    // leading '&' only if this column comes first and is filled.
                                    sbProps.Append("outside.tone=").Append(asAddressRow[nIndexCell].ToUpper());
                                    break;
                                case "BlockThisPattern":
                                    // For example, OutSideDialTone True followed by
                                    // BlockThisPattern False gives
                                    // "outside.tone=TRUE&block=FALSE".
                                    sbProps.Append("&block=").Append(asAddressRow[nIndexCell].ToUpper());
                                    break;
                                // The cell is first tried as a trunk device name. If no trunk
                                // matches, it is treated as a routing-list name, and the trunks of
                                // that list are copied onto the pattern.
                                case "Trunk/RoutingList":
                                    // getDeviceId returns "" both when no trunk has this owner
                                    // name and when the search throws, so either case falls
                                    // through to the routing-list lookup.
                                    sLdapTrunkId = getDeviceId(asAddressRow[nIndexCell].ToString());
                                    if (sLdapTrunkId != "")
                                        oAttrsList.Add("cmatTrunkId", new CAttribute("cmatTrunkId", sLdapTrunkId, false));
                                    if (sLdapTrunkId == "")
                                    {
                                        sLdapTrunkId = m_oFrm.htRoutingList[asAddressRow[nIndexCell]].ToString();
                                        // The routing list's tag is stored on the pattern.
                                        // setRouteTrunksAttr then reads the list and its groups
                                        // from the directory and adds their trunks to this same
                                        // table.
                                        oAttrsList.Add("cmatRoutingListId", new CAttribute("cmatRoutingListId", sLdapTrunkId, false));

                                        //속도 문제로 별도 루틴으로 처리
                                        oAttrsList = setRouteTrunksAttr(sLdapTrunkId, oAttrsList);
                                    }
                                    break;
                                case "DisplayType":
                                    sLdapDisplayType   = asAddressRow[nIndexCell];
                                    // DisplayType is written to the props as "&dis.type=..." and
                                    // also kept for a DisplayValue cell to its right.
                                    sbProps.Append("&dis.type=").Append(sLdapDisplayType);
                                    break;
                                case "DisplayValue":
                                    sLdapDisplayTypeValue = asAddressRow[nIndexCell];

                                    // DisplayValue is read against the DisplayType seen earlier in
                                    // this row. DisplayType must therefore be in a column to the
                                    // left, or the value is dropped. "cid" stores the value as the
                                    // caller id. "rule" stores the tag of the named translation
                                    // rule.
                                    if(sLdapDisplayType.CompareTo("cid") == 0)
                                    {
                                        // With display type "cid", the value goes to cmatMyCID as
                                        // written and not into the props.
                                        oAttrsList.Add("cmatMyCID", new CAttribute("cmatMyCID", sLdapDisplayTypeValue, false));
                                    }
                                    else if(sLdapDisplayType.CompareTo("rule") == 0)
                                    {
                                        // With display type "rule", the name is turned into a
                                        // translation-rule tag that is appended as
                                        // "&rule.value=<tag>". Any other display type keeps no
                                        // display value.
                                        string sTranslation = m_oFrm.htTranslationRule[sLdapDisplayTypeValue].ToString();
                                        sbProps.Append("&rule.value=").Append(sTranslation);                                    
                                    }
                                    break;
                                case "AARGroup":
                                    // The AAR name is converted through the AAR table, as in the
                                    // phone number sheet, but without a ContainsKey check first.
                                    string sAARGroup = m_oFrm.htAARGroup[asAddressRow[nIndexCell]].ToString();
                                    oAttrsList.Add("cmatAARId", new CAttribute("cmatAARId", sAARGroup, false));
                                    break;
                                case "RemoteAnswer":
                                    sLdapRemoteAs = asAddressRow[nIndexCell].ToUpper();
                                    // The three remote flags are upper-cased and appended in
                                    // column order, each with a leading '&'.
                                    sbProps.Append("&remote.no.answer=").Append(sLdapRemoteAs);
                                    break;
                                case "RemoteBusy":
                                    sLdapRemoteBt = asAddressRow[nIndexCell].ToUpper();
                                    sbProps.Append("&remote.no.busy=").Append(sLdapRemoteBt);
                                    break;
                                case "RemoteService":
                                    sLdapRemoteSs = asAddressRow[nIndexCell].ToUpper();
                                    sbProps.Append("&remote.no.service=").Append(sLdapRemoteSs);
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    if (sTranslations.Length > 0)
                    {
                        // For example, a row with only CallingNumberRule naming the rule with tag
                        // 5 gives "calling=5".
                        oAttrsList.Add("cmatTranslation", new CAttribute("cmatTranslation", sTranslations.ToString(), false));
                    }

                    if (sbProps.Length > 0)
                    {
                        oAttrsList.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), false));
                    }

                    // for route
                    oAttrsList.Add("cmatAddressT", new CAttribute("cmatAddressT", "6", true));

                    // The entry is named by cmatTag under the route pattern path. Outside add mode
                    // a TagId cell chooses the name, and otherwise the generated tag does.
                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // A single class, cmocAddress, is passed here as a string, whereas
                    // ImportAddress passes an array of three classes.
                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_ROUTE_PATTERN), "cmatTag", strId, "cmocAddress", oAttrsList);

                    // nTotal counts each entry written by this method, on top of the counter's
                    // starting total.
                    nTotal++;
                    // A row's own TagId outside add mode may lie above the generated tags, so the next
                    // row without one takes the tag above every tag written so far.
                    {
                        int tId = int.Parse(strId);
                        tId++;
                        // For example, with strNextId "500", a row with TagId "900" raises it to
                        // "901". A later row with TagId "300" leaves it at "901".
                        strNextId = Math.Max(int.Parse(strNextId), tId).ToString();
                    }
                    // Progress shows the DN of the entry just created and is updated for every
                    // row.
                    oFrm.updateProgress("Data Import", "Routing Pattern", nNumberOfUsedRows - 1, nIndex - 1, oLdapEntry.getDn());

                }//end for

                // 작업 완료 후 엔트리 카운팅 업데이트
                if (oAddrCounter != null)
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }
                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportRoutingPattern End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // Any exception, including a failed name lookup, is traced and shown, and no
                // further rows are read.
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region routing filter
        /// <summary>
        /// Imports the "route filter" sheet as cmocRFilter entries. It then rewrites which call
        /// classes point at each new filter. Unlike the other sheets, any error is rethrown to the
        /// caller instead of shown here.
        /// </summary>
        public void ImportRoutingFilter(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The flow has three stages per row: create the filter entry, remove this tag from
            // entries that already carry it, then add it to the call classes named in the row.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportRoutingFilter Start");

                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;            

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("route filter")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrRoutinePatternAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_ROUTEFILTER), "(cmatTag=*)", "cmatTag");

                // Only the call-class table is needed. It turns the '/'-separated CallClass names
                // into tags.
                if (m_oFrm.htCallClass.Count == 0) m_oFrm.htCallClass = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocCallClass)", Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES), "cn", "cmatTag");

                bool bIsExistAddress    = false;
                string sName            = "";
                string sDescription     = "";
                string sOutBoundCallBar = "";
                string sCallClass       = "";
                string sCallClassId     = "";
                Hashtable htAttrs = new Hashtable();
                ArrayList lstFilterList = new ArrayList();
                ArrayList lstIdList = new ArrayList();

                // The first generated tag is the text returned by getUid for the route filter
                // path. int.Parse in the tag advance needs that text to be numeric.
                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    // Reset per row, so only a TagId cell in this row can stop the generated tag
                    // from advancing.
                    bIsExistAddress = false;
                    strId = strNextId;

                    sName = "";
                    sDescription = "";
                    sOutBoundCallBar = "";
                    sCallClass = "";
                    sCallClassId = "";
                    htAttrs.Clear();
                    lstFilterList.Clear();
                    lstIdList.Clear();

                    for (int nIndexCell = 0; nIndexCell < sArrRoutinePatternAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrRoutinePatternAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sName, false));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "OutBoundCallBar":
                                    sOutBoundCallBar = asAddressRow[nIndexCell];
                                    // The filter cell is split on '/' into one value per item.
                                    string[] arrValue = sOutBoundCallBar.Split('/');
                                    for (int i = 0; i < arrValue.Length ;i++ )
                                    {
                                        lstFilterList.Add(arrValue[i].ToString());
                                    }
                                    // Stored as a multi-valued attribute, with one value per '/'
                                    // item and no trimming.
                                    htAttrs.Add("cmatRFilter", new CAttribute("cmatRFilter", lstFilterList, false));
                                    break;
                                case "CallClass":
                                    sCallClass = asAddressRow[nIndexCell];
                                    // Call-class names are split on '/' and turned into tags. An
                                    // unknown name throws on null, which stops the import.
                                    string[] arrCallClass = sCallClass.Split('/');
                                    for (int i = 0; i < arrCallClass.Length; i++)
                                    {
                                        sCallClassId = m_oFrm.htCallClass[arrCallClass[i]].ToString();
                                        lstIdList.Add(sCallClassId);
                                    }
                                    // lstIdList keeps the call-class tags after the entry is
                                    // written, for the update loop that follows.
                                    htAttrs.Add("cmatCallClassId", new CAttribute("cmatCallClassId", lstIdList, false));
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    // Added last, after the whole row is parsed, so a TagId anywhere in the row
                    // names the entry.
                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // The filter entry is created before any other entry is changed, so a failed
                    // create leaves the addresses and call classes as they were.
                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_ROUTEFILTER), "cmatTag", strId, "cmocRFilter", htAttrs);

                    // remove the ID of the new filter from the addresses and call classes which already refer to it.
                    string sSearchFilter = "(&(cmatRFilterId="+EscapeLdapFilterValue(strId)+")(|(objectClass=cmocAddress)(objectClass=cmocCallClass)))";
                    // The search runs over the whole PATH_APCM base and picks up both addresses
                    // and call classes that hold this tag in cmatRFilterId.
                    ArrayList oAddrList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory( sSearchFilter, Common.GetSearchBaseDnText(Common.PATH_APCM));
                    for (int i = 0; i < oAddrList.Count; i++)
                    {
                        CLdapEntry oLdapAddrEntry = (CLdapEntry)oAddrList[i];
                        try
                        {
                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oLdapAddrEntry.getDn(), "cmatRFilterId", strId);
                        }
                        catch (Exception e)
                        {
                            // A failed removal is only written to the debug view. The loop goes on
                            // with the next entry and the import continues.
                            DebugView.Debug.println(e.ToString());
                        }
                    }

                    // add the ID of the new filter to the attribute of the call classes in the row.
                    for (int i = 0; i < lstIdList.Count; i++)
                    {
                        // htAttrs is cleared before each call class, so each update carries only
                        // cmatRFilterId.
                        htAttrs.Clear();
                        // Starts empty for each class, so a class without cmatRFilterId gets only
                        // this filter.
                        ArrayList lstFilterIds = new ArrayList();
                        // Each tag from the row gets its own search, scoped to the call-class path
                        // and matching on cmatTag.
                        string sCallClassSearchFilter = "(&(objectClass=cmocCallClass)(cmatTag=" + lstIdList[i] + "))";
                        ArrayList oCallClassList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sCallClassSearchFilter, Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES));
                        for (int j = 0; j < oCallClassList.Count; j++)
                        {
                            CLdapEntry oLdapCallClassEntry = (CLdapEntry)oCallClassList[j];
                            // If the call class already has filter ids, its current list is taken
                            // and extended. Otherwise the empty list created above is used.
                            if (oLdapCallClassEntry.Attributes.ContainsKey("cmatRFilterId"))
                            {
                                lstFilterIds = (((CAttribute)oLdapCallClassEntry.Attributes["cmatRFilterId"]).getValues());
                            }

                            // The flag is true when the tag is not yet in the list. It stops the
                            // same tag from being added twice.
                            bool bIsSameId = true;
                            for (int k = 0; k < lstFilterIds.Count; k++)
                            {
                                // The ids are compared as text, so "07" and "7" count as different
                                // ids.
                                if (lstFilterIds[k].ToString().CompareTo(strId) == 0)
                                {
                                    bIsSameId = false;
                                }
                            }

                            if (bIsSameId == true) 
                            {
                                // After this, the list holds every earlier filter id of the call
                                // class plus this one, each at most once.
                                lstFilterIds.Add(strId);                        
                            }

                            // Replaces the whole multi-valued attribute with the merged list. It
                            // reuses htAttrs, which was cleared above and is not read again for
                            // this row.
                            htAttrs.Add("cmatRFilterId", new CAttribute("cmatRFilterId", lstFilterIds, false));
                            ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oLdapCallClassEntry.getDn(), htAttrs);
                        }
                    }
                    

                    // The tag advances only for rows that used a generated tag, as in the other
                    // imports that draw tags from getUid.
                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {

                        int tId = int.Parse(strId);
                        tId++;

                        strId = tId.ToString();
                        strNextId = strId;
                    }
                    // Progress shows the DN of the filter entry, not of the call classes updated
                    // after it.
                    oFrm.updateProgress("Data Import", "Routing Filter", nNumberOfUsedRows - 1, nIndex - 1, oLdapEntry.getDn());

                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportRoutingFilter End");
            }
            catch (Exception ex)
            {
                // Rethrows so the caller decides how to report. The stack trace then begins here.
                throw ex;
            }
        }
        #endregion

        #region partition
        /// <summary>
        /// Imports the partition sheet as cmocPartition entries. Each row's Name becomes the cn
        /// that other sheets use to find the partition.
        /// </summary>
        public void ImportPartition(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Partitions are usually imported before other sheets. The other imports look
            // partitions up by cn through htPartition, and that table is loaded only when empty.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportPartition Start");

                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(PARTITION)];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrPartitionAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "(cmatTag=*)", "cmatTag");

                bool bIsExistAddress    = false;
                string sName            = "";
                string sDescription     = "";
                Hashtable htAttrs = new Hashtable();

                // The first generated tag is the text returned by getUid for the partition path,
                // and it must be numeric for the tag advance below.
                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;

                    sName            = "";
                    sDescription     = "";
                    htAttrs.Clear();

                    for (int nIndexCell = 0; nIndexCell < sArrPartitionAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrPartitionAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    // The cn is what the name-to-tag caches use as the key, so it
                                    // must match the names written in the other sheets.
                                    htAttrs.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    // cmatTag is also the naming attribute passed to createCommonEntry. The
                    // entry's DN is therefore cmatTag=<tag> under the partition path, the same
                    // form importHuntGroup builds by hand for its own entries.
                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // A row with no Name cell is still created, but with no cn, so other sheets
                    // cannot find it by name.
                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cmatTag", strId, "cmocPartition", htAttrs);

                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {

                        // int.Parse throws on a tag that is not numeric, which ends the sheet
                        // through the outer catch.
                        int tId = int.Parse(strId);
                        tId++;

                        strId = tId.ToString();
                        strNextId = strId;
                    }
                    // Progress shows the DN of the partition just created.
                    oFrm.updateProgress("Data Import", "Partition", nNumberOfUsedRows - 1, nIndex - 1, oLdapEntry.getDn());

                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportPartition End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region partition access list
        /// <summary>
        /// Imports the "partition access list" sheet as cmocCallClass entries. In the phone number
        /// sheet this is the PartitionAccessList column, and call classes and access lists are the
        /// same entries.
        /// </summary>
        public void ImportPartitionAccessList(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Tags come from getUid on the call-class path, so access lists and call classes share
            // one tag sequence.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportPartitionAccessList Start");

                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("partition access list")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrPartitionAccessListAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES), "(cmatTag=*)", "cmatTag");

                // Only the partition table is needed, to turn the partition names of PartitionList
                // into tags.
                if (m_oFrm.htPartition.Count == 0) m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");

                bool bIsExistAddress = false;
                string sName = "";
                string sDescription = "";
                string sPartitionList = "";
                string sPartitionId = "";
                Hashtable htAttrs = new Hashtable();
                StringBuilder sbPartitionList = new StringBuilder();

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;

                    sName = "";
                    sDescription = "";
                    sPartitionList = "";
                    htAttrs.Clear();
                    if (sbPartitionList.Length > 0)
                    {
                        sbPartitionList.Remove(0, sbPartitionList.Length);
                    }


                    for (int nIndexCell = 0; nIndexCell < sArrPartitionAccessListAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch (sArrPartitionAccessListAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "PartitionList":
                                    // Partition names split on '/' become a '/'-joined list of
                                    // partition tags. For example, "p1/p2" with tags 4 and 7 gives
                                    // "4/7". An unknown name throws on null and stops the sheet.
                                    string[] arrValue = asAddressRow[nIndexCell].Split('/');
                                    for (int i = 0; i < arrValue.Length; i++)
                                    {
                                        sPartitionId = m_oFrm.htPartition[arrValue[i]].ToString();

                                        // The last item gets no trailing '/', so "p1" alone gives
                                        // just its tag.
                                        if (i == arrValue.Length-1)
                                        {
                                            sbPartitionList.Append(sPartitionId);
                                        }
                                        else
                                        { 
                                            sbPartitionList.Append(sPartitionId + "/");
                                        }
                                    }
                                    // Stored as one text value, not as a multi-valued attribute.
                                    htAttrs.Add("cmatPartitionList", new CAttribute("cmatPartitionList", sbPartitionList.ToString(), false));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // Created with the cmocCallClass class, which is what the call-class cache and
                    // the phone number sheet look up.
                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES), "cmatTag", strId, "cmocCallClass", htAttrs);

                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {

                        int tId = int.Parse(strId);
                        tId++;

                        strId = tId.ToString();
                        strNextId = strId;
                    }
                    oFrm.updateProgress("Data Import", "Partition Access List", nNumberOfUsedRows - 1, nIndex - 1, oLdapEntry.getDn());
                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportPartitionAccessList End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region translation rule
        /// <summary>
        /// Imports the "translation rule" sheet as cmocTranslationRuleSet entries. No progress is
        /// reported per row.
        /// </summary>
        public void importTranslationRule(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The row loop follows the other name-keyed imports. The one special part is the
            // TranslationRule cell, which turns into several values.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportTranslationRule Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("translation rule")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrTranslationAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES), "(cmatTag=*)", "cmatTag");

                bool bIsExistAddress    = false;
                string sName            = "";
                string sDescription     = "";
                string sTranslationRule = "";
                string[] arrInOutValue  = null;
                string[] arrInOutPattern  = null;
                Hashtable htAttrs = new Hashtable();
                // lstInOut collects one value per rule pair and is cleared at the top of each row.
                ArrayList lstInOut = new ArrayList();
                StringBuilder sbInOut = new StringBuilder();

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;

                    sName            = "";
                    sDescription     = "";
                    htAttrs.Clear();
                    lstInOut.Clear();
                    if (sbInOut.Length > 0)
                    {
                        sbInOut.Remove(0, sbInOut.Length);
                    }

                    for (int nIndexCell = 0; nIndexCell < sArrTranslationAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrTranslationAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "TranslationRule":
                                    sTranslationRule = asAddressRow[nIndexCell];
                                    // Each '/'-separated item is an "in,out" pair and becomes one
                                    // value of cmatTranslationRule. An empty or "-1" side is left
                                    // out. For example, "9,-1/,0" gives "in=9" and "out=0". An
                                    // item without a comma throws on index 1.
                                    arrInOutValue = sTranslationRule.Split('/');
                                    for (int i = 0; i < arrInOutValue.Length ;i++ )
                                    {
                                        // The builder is cleared for every item, so each value
                                        // holds only its own pair.
                                        sbInOut.Remove(0, sbInOut.Length);
                                        arrInOutPattern = arrInOutValue[i].Split(',');
                                        //inPattern, outPattern
                                        if (arrInOutPattern[0] != "" && (arrInOutPattern[1] == "" || arrInOutPattern[1] == "-1"))
                                        {
                                            // For example, "9," or "9,-1" gives "in=9".
                                            sbInOut.Append("in="+arrInOutPattern[0]);
                                        } 
                                        else if ((arrInOutPattern[0] == "" || arrInOutPattern[0] == "-1") && arrInOutPattern[1] != "")
                                        {
                                            // For "-1,5" the first test fails because 5 is a real
                                            // output, and this branch gives "out=5".
                                            sbInOut.Append("out="+arrInOutPattern[1]);
                                        }
                                        else
                                        {
                                            // Used when both sides are set, or when neither is.
                                            // For example, ",-1" gives "in=&out=-1".
                                            sbInOut.Append("in="+arrInOutPattern[0]+"&out="+arrInOutPattern[1]);
                                        }
                                        // The builder's text is copied into the list with
                                        // ToString, so clearing it for the next pair does not
                                        // change this value.
                                        lstInOut.Add(sbInOut.ToString());
                                    }
                                    // Each pair is a separate value of the multi-valued attribute,
                                    // in the order of the cell.
                                    htAttrs.Add("cmatTranslationRule", new CAttribute("cmatTranslationRule", lstInOut, false));
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // Created with the cmocTranslationRuleSet class, which is what the
                    // translation-rule cache used by the pattern and list sheets is loaded from.
                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES), "cmatTag", strId, "cmocTranslationRuleSet", htAttrs);

                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {

                        int tId = int.Parse(strId);
                        tId++;

                        strId = tId.ToString();
                        strNextId = strId;
                    }
                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportTranslationRule End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region translation pattern
        /// <summary>
        /// Imports the "translation pattern" sheet as address entries with cmatAddressT 8. Tags
        /// come from the shared address counter.
        /// </summary>
        public void ImportTranslationPattern(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Tags come from the shared address counter, which is written back at the end with
            // MaxId and TotalCount.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportTranslationPattern Start");
                Excel.Worksheet oWS = null;

                m_oFrm = oFrm;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("translation pattern")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAddressAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null; 
                
                //호출 횟수 감소
                string strId = "";
                int nTotal = 0;
                OrganizationEntryCounter oAddrCounter = null; 
                // A sheet with only a header row does not open the counter. strId stays empty and
                // the counter is not written back.
                if( nNumberOfUsedRows != 1 )
                {
                    // The counter is opened with the trailing true argument, as in the other
                    // counter-based imports apart from ImportAddress.
                    oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                    // For example, a MaxId of 799 gives 800 as the first generated tag.
                    int nTag = (oAddrCounter.MaxId + 1);
                    strId = nTag.ToString();
                    nTotal = oAddrCounter.TotalCount;
                }

                // The partition, call-class and translation-rule tables turn the names in this
                // sheet into tags.
                if (m_oFrm.htPartition.Count == 0) m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");
                if (m_oFrm.htCallClass.Count == 0) m_oFrm.htCallClass = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocCallClass)", Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES), "cn", "cmatTag");
                if (m_oFrm.htTranslationRule.Count == 0) m_oFrm.htTranslationRule = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocTranslationRuleSet)", Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES), "cn", "cmatTag");

                bool bIsExistAddress    = false;
                string sFifferentAddress= "";
                string sDescription     = "";
                string sPartitionId     = "";
                string sCallClassId     = "";
                string sCalledDN        = "";
                string sCallingDN       = "";
                string sOutSideTone     = "";
                string sEmergency       = "";
                string sBlock           = "";
                Hashtable htAttrs       = new Hashtable();
                StringBuilder sbTranslations  = new StringBuilder();
                StringBuilder sbProps = new StringBuilder();

                // With only a header row, strNextId stays "", but the loop then does not run, so
                // it is never parsed.
                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;

                    sFifferentAddress   = "";
                    sDescription        = "";
                    sPartitionId        = "";
                    sCallClassId        = "";
                    sCalledDN           = "";
                    sCallingDN          = "";
                    sOutSideTone        = "";
                    sEmergency          = "";
                    sBlock              = "";
                    htAttrs.Clear();
                    if (sbTranslations.Length > 0)
                    {
                        sbTranslations.Remove(0, sbTranslations.Length);
                    }
                    if (sbProps.Length > 0)
                    {
                        sbProps.Remove(0, sbProps.Length);
                    }

                    for (int nIndexCell = 0; nIndexCell < sArrAddressAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrAddressAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "TranslationPattern":
                                    sFifferentAddress = asAddressRow[nIndexCell];
                                    // The pattern text becomes the entry's cmatAddressString.
                                    htAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sFifferentAddress, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "Partition":
                                    // Name lookups in this switch use the indexer with no
                                    // ContainsKey check. An unknown name gives null, and ToString
                                    // then throws and ends the sheet.
                                    sPartitionId = m_oFrm.htPartition[asAddressRow[nIndexCell]].ToString();
                                    htAttrs.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sPartitionId, false));
                                    break;
                                case "PartitionAccessList":
                                    sCallClassId = m_oFrm.htCallClass[asAddressRow[nIndexCell]].ToString();
                                    htAttrs.Add("cmatCallClassId", new CAttribute("cmatCallClassId", sCallClassId, false));
                                    break;
                                case "CalledNumber":
                                    // The rule tags are only held here. cmatTranslation is built
                                    // from them after the loop.
                                    sCalledDN = m_oFrm.htTranslationRule[asAddressRow[nIndexCell]].ToString();
                                    break;
                                case "CallingNumber":
                                    sCallingDN = m_oFrm.htTranslationRule[asAddressRow[nIndexCell]].ToString();
                                    break;
                                // The values of these two columns are only checked for presence.
                                // The props below always store FALSE, whatever the cell holds.
                                case "OutsideDialTone":
                                    sOutSideTone = asAddressRow[nIndexCell].ToUpper();
                                    break;
                                case "Emergency":
                                    sEmergency = asAddressRow[nIndexCell].ToUpper();
                                    // Stored in upper case, as in the route pattern sheet.
                                    htAttrs.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", sEmergency, false));
                                    break;
                                case "BlockThisPattern":
                                    sBlock = asAddressRow[nIndexCell].ToUpper();
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    // Address type "8" is written for every entry from this sheet.
                    htAttrs.Add("cmatAddressT", new CAttribute("cmatAddressT", "8", true));
                    
                    // Calling goes first and called second, joined by '&', for example
                    // "calling=5&called=3". This does not depend on column order.
                    if (sCallingDN != "")
                    {
                        // Calling is written first when present. The called part then adds '&'
                        // only if text is already there.
                        sbTranslations.Append("calling="+sCallingDN);
                    }
                    if (sCalledDN != "")
                    {
                        if (sbTranslations.Length != 0)
                        {
                            sbTranslations.Append("&");
                        }
                        sbTranslations.Append("called="+sCalledDN);
                    }

                    if (sbTranslations.Length > 0)
                    {
                        // Left out entirely when neither rule column was filled.
                        htAttrs.Add("cmatTranslation", new CAttribute("cmatTranslation", sbTranslations.ToString(), false));
                    }

                    // With only the outside-tone column filled, the props begin with '&'.
                    if ( sBlock != "" )
                    {
                        // With both columns filled, the props are
                        // "block=FALSE&outside.tone=FALSE".
                        sbProps.Append("block=").Append("FALSE"); // default off
                    }
                    if ( sOutSideTone != "" )
                    {
                        sbProps.Append("&outside.tone=").Append("FALSE"); // default off
                    }

                    if (sbProps.Length > 0)
                    {
                        htAttrs.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), false));
                    }

                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_PATTERN), "cmatTag", strId, "cmocAddress", htAttrs);

                    // nTotal is raised only after createCommonEntry returns, so it counts entries
                    // actually written.
                    nTotal++;
                    // A row's own TagId outside add mode may lie above the generated tags, so the next
                    // row without one takes the tag above every tag written so far.
                    {
                        int tId = int.Parse(strId);
                        tId++;
                        strNextId = Math.Max(int.Parse(strNextId), tId).ToString();
                    }
                    // Progress shows the DN of the pattern just created.
                    oFrm.updateProgress("Data Import", "Translation Pattern", nNumberOfUsedRows - 1, nIndex - 1, oLdapEntry.getDn());

                }//end for

                // 작업 완료 후 엔트리 카운팅 업데이트
                if ( oAddrCounter != null )
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }


                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportTranslationPattern End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region routing list
        /// <summary>
        /// Imports the "routing list" sheet as cmocRoutingList entries. setRouteTrunksAttr later
        /// reads back the cmatRoutingGroupList written here.
        /// </summary>
        public void ImportRoutingList(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Tags come from getUid on the routing list path. setRouteTrunksAttr reads these
            // entries back by that tag.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportRoutingList Start");
                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;            

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("routing list")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrRoutingListAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_ROUTING_LIST), "(cmatTag=*)", "cmatTag");

                // The routing group and translation rule tables turn the names inside
                // RoutingGroupList into tags.
                if (m_oFrm.htRoutingGroup.Count == 0) m_oFrm.htRoutingGroup = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocRoutingGroup)", Common.GetSearchBaseDnText(Common.PATH_ROUTING_GROUP), "cn", "cmatTag");
                if (m_oFrm.htTranslationRule.Count == 0) m_oFrm.htTranslationRule = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocTranslationRuleSet)", Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES), "cn", "cmatTag" );

                bool bIsExistAddress    = false;
                string sName            = "";
                string sDescription     = "";
                string sRoutingGroupList= "";
                Hashtable htAttrs       = new Hashtable();
                StringBuilder sbGroupList  = new StringBuilder();
                StringBuilder sbProps = new StringBuilder();

                // The first generated tag is the getUid text for the routing list path, and it
                // must be numeric for the tag advance.
                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;

                    sName            = "";
                    sDescription     = "";
                    sRoutingGroupList= "";
                    htAttrs.Clear();
                    if (sbGroupList.Length > 0)
                    {
                        sbGroupList.Remove(0, sbGroupList.Length);
                    }
                    if (sbProps.Length > 0)
                    {
                        sbProps.Remove(0, sbProps.Length);
                    }

                    for (int nIndexCell = 0; nIndexCell < sArrRoutingListAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrRoutingListAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "RoutingGroupList":
                                    sRoutingGroupList = asAddressRow[nIndexCell];
                                    // Each '/'-separated item is "group,callingRule,calledRule",
                                    // with "-1" for no rule. For example, "g1,-1,r2" with tags 3
                                    // and 8 gives "gid=3&calling=&called=8". An item with fewer
                                    // than three fields throws.
                                    string[] arrGroupValue = sRoutingGroupList.Split('/');
                                    string sCallingPattern = "";
                                    string sCalledPattern = "";
                                    string sRoutingGroupId = "";

                                    for (int i = 0; i < arrGroupValue.Length ;i++ )
                                    {
                                        // Each item is split on ',' into group name, calling rule
                                        // name and called rule name, in that order.
                                        string[] arrRouteValue = arrGroupValue[i].Split(',');
                                        sCallingPattern = "";
                                        sCalledPattern = "";

                                        // The group name must be in the routing group table, since
                                        // there is no "-1" case for it.
                                        sRoutingGroupId = m_oFrm.htRoutingGroup[arrRouteValue[0]].ToString();

                                        // A rule name of "-1" leaves that side empty in the
                                        // output, for example "calling=" with nothing after it.
                                        if(arrRouteValue[1] != "-1")
                                            sCallingPattern = m_oFrm.htTranslationRule[arrRouteValue[1]].ToString();

                                        if(arrRouteValue[2] != "-1")
                                            sCalledPattern = m_oFrm.htTranslationRule[arrRouteValue[2]].ToString();

                                        // Items after the first are separated by '/'. For example,
                                        // two groups give
                                        // "gid=3&calling=&called=8/gid=4&calling=2&called=".
                                        if (i > 0)
                                        {
                                            sbGroupList.Append("/");
                                        }
                                        sbGroupList.Append("gid="+sRoutingGroupId).Append("&calling="+sCallingPattern).Append("&called="+sCalledPattern);
                                    }
                                    // setRouteTrunksAttr splits this text on '/' and reads gid,
                                    // calling and called from each part, so the two formats must
                                    // change together.
                                    htAttrs.Add("cmatRoutingGroupList", new CAttribute("cmatRoutingGroupList", sbGroupList.ToString(), false));
                                    break;
                                case "RemoteAnswer":
                                    string sRemoteAnswer = asAddressRow[nIndexCell].ToUpper();
                                    // RemoteAnswer starts the props without '&', and the other two
                                    // add '&', so text without RemoteAnswer begins with '&'.
                                    sbProps.Append("remote.no.answer=").Append(sRemoteAnswer);
                                    break;
                                case "RemoteBusy":
                                    string sRemoteBusy = asAddressRow[nIndexCell].ToUpper();
                                    sbProps.Append("&remote.no.busy=").Append(sRemoteBusy);
                                    break;
                                case "RemoteService":
                                    string sRemoteService = asAddressRow[nIndexCell].ToUpper();
                                    sbProps.Append("&remote.no.service=").Append(sRemoteService);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    if (sbProps.Length > 0)
                    {
                        // Routing lists keep their remote flags in apatProps, not cmatProps.
                        htAttrs.Add("apatProps", new CAttribute("apatProps", sbProps.ToString(), false));
                    }


                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // Created with the cmocRoutingList class under the routing list path, where
                    // the route pattern import and setRouteTrunksAttr look for it.
                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_ROUTING_LIST), "cmatTag", strId, "cmocRoutingList", htAttrs);

                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {

                        int tId = int.Parse(strId);
                        tId++;

                        strId = tId.ToString();
                        strNextId = strId;
                    }
                    oFrm.updateProgress("Data Import", "Routing List", nNumberOfUsedRows - 1, nIndex - 1, oLdapEntry.getDn());

                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportRoutingList End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region service code
        /// <summary>
        /// Writes the service-code sheet into the single feature-code entry named "default". Every
        /// row overwrites the same cmatCmdConf, so only the last row remains.
        /// </summary>
        public void ImportServiceCode(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // No tags are generated here. Each row updates the feature-code entry whose cn is
            // "default".
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportServiceCode Start");
                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("service Code")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrServiceCodeAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                Hashtable htAttrs = new Hashtable();
                StringBuilder sbCmdConf = new StringBuilder();

                // Each row builds a complete cmatCmdConf value. Nothing carries over between rows
                // except the reused builder, which is emptied first.
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    htAttrs.Clear();
                    if (sbCmdConf.Length > 0)
                    {
                        sbCmdConf.Remove(0, sbCmdConf.Length);
                    }

                    for (int nIndexCell = 0; nIndexCell < sArrServiceCodeAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrServiceCodeAttr[nIndexCell])
                            {
                                case "Park":
                                    // The codes are joined with '&' in column order. Only
                                    // non-empty cells add a part.
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    // For example, Park "71" followed by Pickup "72" gives
                                    // "park=71&pickup=72".
                                    sbCmdConf.Append("park=" + asAddressRow[nIndexCell]);
                                    break;
                                case "Pickup":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("pickup=" + asAddressRow[nIndexCell]);
                                    break;
                                case "DirectPickup":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("dpickup=" + asAddressRow[nIndexCell]);
                                    break;
                                case "AbsActivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("abs.reg=" + asAddressRow[nIndexCell]);
                                    break;
                                case "AbsDeactivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("abs.cancel=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CWActivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("wait.reg=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CWDeactivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("wait.cancel=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdAllRegister":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.all.reg=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdBusyRegister":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.busy.reg=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdNoAnswerRegister":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.noanswer.reg=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdCancel":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.cancel=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdAllActivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.all.enable=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdAllDeactivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.all.disable=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdBusyActivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.busy.enable=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdBusyDeactivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.busy.disable=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdNoAnswerActivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.noanswer.enable=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CFwdNoAnswerDeactivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("fwd.noanswer.disable=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CCBSRegistration":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("ccbs.reg=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CCBSCancel":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("ccbs.cancel=" + asAddressRow[nIndexCell]);
                                    break;
                                case "AbsenceActivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("crej.abs.enable=" + asAddressRow[nIndexCell]);
                                    break;
                                case "DoNotDisturbActivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("crej.dnd.enable=" + asAddressRow[nIndexCell]);
                                    break;
                                case "CallRejectDeactivation":
                                    if (sbCmdConf.Length > 0) sbCmdConf.Append("&");
                                    sbCmdConf.Append("crej.disable=" + asAddressRow[nIndexCell]);
                                    break;
                                default:
                                    break;
                            }
                        } 
                        else 
                        {
                            // An empty cell is skipped, so its key is left out of cmatCmdConf
                            // rather than written with an empty value.
                            continue;
                        }
                    }

                    // Written even when empty, which clears the stored codes.
                    htAttrs.Add("cmatCmdConf", new CAttribute("cmatCmdConf", sbCmdConf.ToString(), true) );

                    string sLdapDN;

                    // The search uses the search-base form of the feature-code path and matches on
                    // cn=default.
                    ArrayList oEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(cn=default)", Common.GetSearchBaseDnText(Common.PATH_FEATURE_CODES));

                    // With no "default" entry under the feature-code path, nothing is written and
                    // no message is shown.
                    if (oEntry.Count > 0)
                    {
                        CLdapEntry oLdapEntry = (CLdapEntry)oEntry[0];
                        if (oLdapEntry != null) 
                        {
                            // Only the first search result is updated. setPropertyMultiValue gets
                            // the whole attribute table, which here holds only cmatCmdConf.
                            sLdapDN = oLdapEntry.getDn();
                            ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sLdapDN, htAttrs);
                        }
                    }
                }//end for

                // Reported under the "Messenger" category, as the day and schedule template
                // imports are.
                oFrm.updateCategoryProgress("Import", "Messenger");
                System.Diagnostics.Trace.WriteLine("###### ImportServiceCode End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // Any exception is traced and shown, and the remaining rows are not processed.
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region routing group
        /// <summary>
        /// Imports the "routing group" sheet as cmocRoutingGroup entries. Trunk device names become
        /// a '/'-joined list of trunk tags.
        /// </summary>
        public void ImportRoutingGroup(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Tags come from getUid on the routing group path. Routing lists name these groups by
            // cn and setRouteTrunksAttr reads them back by tag.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportRoutingGroup Start");
                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("routing group")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrRoutingGroupAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_ROUTING_GROUP), "(cmatTag=*)", "cmatTag");

                bool bIsExistAddress    = false;
                string sName            = "";
                string sDescription     = "";
                Hashtable htAttrs       = new Hashtable();
                StringBuilder sbTrunkGroupList  = new StringBuilder();

                // The first generated tag is the getUid text for the routing group path, and it
                // must be numeric for the tag advance.
                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;

                    sName            = "";
                    sDescription     = "";
                    htAttrs.Clear();
                    if (sbTrunkGroupList.Length > 0)
                    {
                        sbTrunkGroupList.Remove(0, sbTrunkGroupList.Length);
                    }

                    for (int nIndexCell = 0; nIndexCell < sArrRoutingGroupAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrRoutingGroupAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "TrunkDeviceList":
                                    // The trunk device names are split on '/' and each one is
                                    // looked up with getDeviceId, which runs one directory search
                                    // per name.
                                    string[] arrTrunkDeviceName = asAddressRow[nIndexCell].Split('/');
                                    string sTrunkDeviceId = "";
                                    for (int i = 0; i < arrTrunkDeviceName.Length; i++)
                                    {
                                        // An unknown device gives "", which still takes its slot.
                                        // For example, "t1/x/t2" gives "5//6".
                                        sTrunkDeviceId = getDeviceId(arrTrunkDeviceName[i]);

                                        if (i == arrTrunkDeviceName.Length-1)
                                        {
                                            // The last item gets no trailing '/', so one device
                                            // gives just its tag.
                                            sbTrunkGroupList.Append(sTrunkDeviceId);
                                        }
                                        else
                                        {
                                            sbTrunkGroupList.Append(sTrunkDeviceId + "/");
                                        }
                                    }
                                    // Stored as text. setRouteTrunksAttr later splits this
                                    // cmatTrunkList on '/'.
                                    htAttrs.Add("cmatTrunkList", new CAttribute("cmatTrunkList", sbTrunkGroupList.ToString(), false));
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // Created with the cmocRoutingGroup class, which is what the routing group
                    // cache used by ImportRoutingList is loaded from.
                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_ROUTING_GROUP), "cmatTag", strId, "cmocRoutingGroup", htAttrs);

                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {

                        int tId = int.Parse(strId);
                        tId++;

                        strId = tId.ToString();
                        strNextId = strId;
                    }
                    oFrm.updateProgress("Data Import", "Routing Group", nNumberOfUsedRows - 1, nIndex - 1, oLdapEntry.getDn());

                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportRoutingGroup End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region aar group
        /// <summary>
        /// Imports the "aar group" sheet as cmocAAR entries. KeyNumber is stored as the address
        /// string.
        /// </summary>
        public void ImportAARGroup(Excel.Workbook oWB, ExcelExportImport oFrm)
        {   
            // Tags come from getUid on the AAR path. The phone number and route pattern sheets
            // name these groups through the AAR cache.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportAARGroup Start");
                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("aar group")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAARAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_AAR), "(cmatTag=*)", "cmatTag");

                bool bIsExistAddress    = false;
                string sName            = "";
                string sDescription     = "";
                string sPrefix  = "";
                string sKey     = "";
                string sConnTimer  = "";
                string sDialMode   = "";
                Hashtable htAttrs       = new Hashtable();
                StringBuilder sbProps   = new StringBuilder();

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;

                    sName            = "";
                    sDescription     = "";
                    sPrefix = "";
                    sKey = "";
                    sConnTimer = "";
                    sDialMode = "";
                    htAttrs.Clear();
                    // Cleared without a length check, because Remove(0, 0) on an empty builder is
                    // allowed.
                    sbProps.Remove(0, sbProps.Length);

                    for (int nIndexCell = 0; nIndexCell < sArrAARAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrAARAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "GroupName":
                                    sName = asAddressRow[nIndexCell];
                                    // Here the header GroupName, not Name, gives the cn. The AAR
                                    // cache used by the phone number and route pattern sheets is
                                    // keyed by this cn.
                                    htAttrs.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "Prefix":
                                    sPrefix = asAddressRow[nIndexCell];
                                    htAttrs.Add("cmatPrefix", new CAttribute("cmatPrefix", sPrefix, false));
                                    break;
                                case "KeyNumber":
                                    sKey = asAddressRow[nIndexCell];
                                    // KeyNumber goes to cmatAddressString as written, with no
                                    // check.
                                    htAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", sKey, false));
                                    break;
                                case "ConnectTimer":
                                    sConnTimer = asAddressRow[nIndexCell];
                                    // The timer and dial mode are only collected here and written
                                    // after the loop in a fixed order.
                                    break;
                                case "TwoStageDialingMode":
                                    sDialMode = asAddressRow[nIndexCell].ToUpper();
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    // Two-stage mode comes first in the props. Connect timer alone gives text that
                    // begins with '&'.
                    if (sDialMode != "")
                    {
                        // For example, TwoStageDialingMode True and ConnectTimer 30 give
                        // "is.2stage=TRUE&con.timer=30".
                        sbProps.Append("is.2stage="+sDialMode);
                    }
                    if (sConnTimer != "")
                    {
                        sbProps.Append("&con.timer=").Append(sConnTimer);
                    }

                    if (sbProps.Length > 0)
                    {
                        htAttrs.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), false));
                    }

                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));

                    // Created with the cmocAAR class under the AAR path, named by cmatTag.
                    CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_AAR), "cmatTag", strId, "cmocAAR", htAttrs);

                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {
                        int tId = int.Parse(strId);
                        tId++;
                        strId = tId.ToString();
                        strNextId = strId;
                    }
                    oFrm.updateProgress("Data Import", "AAR Group", nNumberOfUsedRows - 1, nIndex - 1, oLdapEntry.getDn());

                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportAARGroup End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region address pool
        /// <summary>
        /// Imports the "address pool" sheet. The row named "default" updates the existing default
        /// pool. All other rows create new pools.
        /// </summary>
        public void ImportAddressPool(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Cluster names are resolved from lookup tables built at the start. The default pool
            // is updated in place, and every other row creates a pool with a generated tag.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportAddressPool Start");
                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("address pool")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAddressPoolAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                // Built once per call. The media cluster table maps a cluster's cn to its mdatTag.
                Hashtable htMediaCluster = new Hashtable();
                // Media and UMS cluster names are mapped to their tags. These searches use the raw
                // preference paths, not the search-base form. Two clusters with the same cn make
                // Add throw.
                ArrayList lstEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=mdocMediaCluster)", Common.PATH_MEDIA_PREFERENCE);
                for (int i = 0; i < lstEntries.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)lstEntries[i];
                    // If an entry lacks mdatTag or cn, the indexer gives null and reading Value
                    // throws, which ends the import through the outer catch.
                    string mdatTag = ((CAttribute)oEntry.Attributes["mdatTag"]).Value;
                    string cn = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    htMediaCluster.Add(cn, mdatTag);
                }

                Hashtable htUMSCluster = new Hashtable();
                // Built the same way for UMS clusters, mapping cn to umatTag.
                ArrayList lstUMSEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=umocMailCluster)", Common.PATH_UMS_PREFERENCE);
                for (int i = 0; i < lstUMSEntries.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)lstUMSEntries[i];
                    string umatTag = ((CAttribute)oEntry.Attributes["umatTag"]).Value;
                    string cn = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    htUMSCluster.Add(cn, umatTag);
                }

                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL), "(cmatTag=*)", "cmatTag");

                bool bIsExistAddress    = false;
                string sName            = "";
                string sDescription     = "";
                Hashtable htAttrs       = new Hashtable();

                // The first generated tag is the getUid text for the address pool path, and it
                // must be numeric for the tag advance.
                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    // Declared inside the loop, so it starts empty for every row.
                    string sMediaCluster = "";
                    sName            = "";
                    sDescription     = "";
                    
                    htAttrs.Clear();

                    for (int nIndexCell = 0; nIndexCell < sArrAddressPoolAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch (sArrAddressPoolAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "MediaCluster":
                                    string sMediaClusterName = asAddressRow[nIndexCell];
                                    // An unknown cluster name is skipped without error, so the
                                    // pool gets no cluster id.
                                    if (htMediaCluster.ContainsKey(sMediaClusterName))
                                    {
                                        sMediaCluster = htMediaCluster[sMediaClusterName].ToString();
                                        htAttrs.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", sMediaCluster, false));
                                    }
                                    break;
                                case "UMSCluster":
                                    string sUMSCluster = asAddressRow[nIndexCell];
                                    // An unknown UMS cluster name is skipped in the same way as an
                                    // unknown media cluster.
                                    if (htUMSCluster.ContainsKey(sUMSCluster))
                                    {
                                        string sUMSClusterId = htUMSCluster[sUMSCluster].ToString();
                                        htAttrs.Add("cmatUMSClusterId", new CAttribute("cmatUMSClusterId", sUMSClusterId, false));
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    CLdapEntry oLdapEntry = null;
                    // The name is compared exactly, so "Default" creates a new pool.
                    if (sName.CompareTo(NAME_ADDRESSPOOL_DEFAULT) == 0)
                    {
                        // Within this branch sName is always "default", so the filter text is
                        // fixed.
                        string sFilter = "(&(objectClass=cmocAddressPool)(cn=" + sName + "))";

                        // Default address pool already exists?
                        ArrayList arrLdapEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_MEDIA_ADDRESSPOOL);

                        // If so, update it with the imported values
                        if (arrLdapEntries.Count > 0)
                        {
                            // If no default pool exists, this row writes nothing and uses no tag.
                            try
                            {
                                CLdapEntry entry = (CLdapEntry)arrLdapEntries[0];
                                string sLdapDN = entry.getDn();

                                // cn is removed so the update does not try to rename or re-add the
                                // pool's name.
                                htAttrs.Remove("cn");

                                ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sLdapDN, htAttrs);
                            }
                            catch (Exception e)
                            {
                                // A failed update is shown and the loop goes on with the next row.
                                oFrm.ExceptionMessageBox(e);
                            }						
                        }
                    } else {
                        // Only new pools get cmatTag here. The default pool keeps the tag it
                        // already has.
                        htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                        try
                        {
                            oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL), "cmatTag", strId, "cmocAddressPool", htAttrs);
                        }
                        catch (Exception e)
                        {
                            // Rethrown, so a failed create still ends the sheet through the outer
                            // catch.
                            throw e;
                        }
                                        

                        // Reached only for new pools, so the default row never advances the tag.
                        if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                        {

                            int tId = int.Parse(strId);
                            tId++;

                            strId = tId.ToString();
                            strNextId = strId;
                        }
                    }
                    // Progress shows the next tag, not the name of the row.
                    oFrm.updateProgress("Data Import", "Address Pool", nNumberOfUsedRows - 1, nIndex - 1, strId);
                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportAddress Pool End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region inbound access rule
        /// <summary>
        /// Imports the "inbound access rule" sheet as cmocAccessRule entries. The rule cell becomes
        /// a multi-valued attribute split on '/'.
        /// </summary>
        public void ImportInboundAccessRule(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Tags come from getUid on the inbound access rule path and advance as in the other
            // name-keyed imports.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportInboundAccessRule Start");
                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("inbound access rule")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrInboundAccessRuleAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;


                //호출 횟수 감소
                string strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_INBOUND_ACCESS_RULES), "(cmatTag=*)", "cmatTag");

                bool bIsExistAddress    = false;
                string sName            = "";
                string sDescription     = "";
                string sInboundAccessRule = "";
                string[] arrInboundAccessValue = null;
                // Holds the '/' items of the rule cell and is cleared at the top of each row.
                ArrayList lstInboundAccesses   = new ArrayList();
                Hashtable htAttrs       = new Hashtable();

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;

                    sName            = "";
                    sDescription     = "";
                    lstInboundAccesses.Clear();
                    htAttrs.Clear();

                    for (int nIndexCell = 0; nIndexCell < sArrInboundAccessRuleAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrInboundAccessRuleAttr[nIndexCell])
                            {
                                case "TagId":
                                    if (Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asAddressRow[nIndexCell];
                                    }
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "InboundAccessRule":
                                    sInboundAccessRule = asAddressRow[nIndexCell];
                                    // Each '/' item is stored as one value of
                                    // cmatInboundAccessRule as written. The items are not looked
                                    // up or checked.
                                    arrInboundAccessValue = sInboundAccessRule.Split('/');
                                    for (int i = 0; i < arrInboundAccessValue.Length; i++)
                                    {
                                        string sTagId = arrInboundAccessValue[i].ToString();
                                        lstInboundAccesses.Add(sTagId);
                                    }
                                    htAttrs.Add("cmatInboundAccessRule", new CAttribute("cmatInboundAccessRule", lstInboundAccesses, false));
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    CLdapEntry oLdapEntry = null;
                    // Added after the row is parsed, so a TagId anywhere in the row names the
                    // entry.
                    htAttrs.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                    try
                    {
                        oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_INBOUND_ACCESS_RULES), "cmatTag", strId, "cmocAccessRule", htAttrs);
                    }
                    catch (Exception e)
                    {
                        // Rethrown, so a failed create ends the sheet through the outer catch.
                        throw e;
                    }

                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {
                        int tId = int.Parse(strId);
                        tId++;

                        strId = tId.ToString();
                        strNextId = strId;
                    }
                    // Progress shows strId, which has already been advanced, so it is the next tag
                    // rather than the one just written.
                    oFrm.updateProgress("Data Import", "Inbound Access Rule", nNumberOfUsedRows - 1, nIndex - 1, strId);
                }//end for

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportInboundAccess Rule End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region day template
        /// <summary>
        /// Imports the "day template" sheet. Each row is a person entry named by TagId, with child
        /// apocDayTemplate entries built from TemplateList. The "holiday" row reuses the existing
        /// entry instead of creating one.
        /// </summary>
        public void ImportDayTemplate(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // This import has no tag counter. The TagId cell itself becomes the cn of the parent
            // entry, and the children are named by the apatTag in each TemplateList item.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportDayTemplate Start");
                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("day template")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrDayTemplateAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                string sTag       = "";
                string sName      = "";
                string sDesc      = "";
                Hashtable htAttrs = new Hashtable();

                // Each row is read twice, first for the parent's attributes and then for
                // TemplateList.
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    sTag        = "";
                    sName       = "";
                    sDesc       = "";
                    htAttrs.Clear();

                    for (int nIndexCell = 0; nIndexCell < sArrDayTemplateAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrDayTemplateAttr[nIndexCell])
                            {
                                case "TagId":
                                    // TagId is used in every mode here, unlike the other imports,
                                    // which ignore it in add mode.
                                    sTag = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sTag, true));
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    // Name is written to sn.
                                    htAttrs.Add("sn", new CAttribute("sn", sName, true));
                                    break;
                                case "Description":
                                    sDesc = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDesc, false));
                                    break;
                                default:
                                    break;
                            }
                        }  
                    }

                    CLdapEntry oLdapEntry = null;

                    // Only the exact tag "holiday" is looked up. If it is missing, indexing the
                    // empty result throws.
                    if(sTag.CompareTo("holiday") != 0)
                    {
                        try
                        {
                            // Created as a person entry under the day-template path. Its cn is the
                            // TagId cell, with no generated fallback.
                            oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DAY_TEMPLATE), "cn", sTag, "person", htAttrs);
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    } else {
                        // The holiday entry is found by cn alone under the day-template path and
                        // is never created here.
                        string sLdapFilter = "(cn=holiday)";
                        ArrayList arrLdapHoliday = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sLdapFilter, Common.PATH_DAY_TEMPLATE);
                        // The first match becomes the parent for the TemplateList children of this
                        // row.
                        oLdapEntry = (CLdapEntry)arrLdapHoliday[0];
                    }

                    // The columns are read a second time so that the parent entry exists before
                    // its children are created.
                    for (int nIndexCell = 0; nIndexCell < sArrDayTemplateAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch(sArrDayTemplateAttr[nIndexCell])
                            {
                                case "TemplateList":
                                    string sTemplateList     = asAddressRow[nIndexCell];
                                    // Each '/' item is an '&'-joined list of key=value pairs. Keys
                                    // left blank are not stored.
                                    string[] arrTemplateList = sTemplateList.Split('/');

                                    for (int i = 0; i < arrTemplateList.Length ;i++ )
                                    {
                                        // A fresh attribute table for every item, so one
                                        // template's keys never reach the next.
                                        Hashtable htTemplateAttrs   = new Hashtable();
                                        string sTemplateAttrList    = "";
                                        string sApatTag             = "";
                                        string sApatDtplED          = "";
                                        string sApatDtplSD          = "";
                                        string sApatDtplType        = "";
                                        string sApatDtplName        = "";
                                        string sApatDtplWeekly      = "";
                                        string sApatDtplIsED        = "";
                                        string sApatDtplMonthly     = "";
                                        string sDescription         = "";
                                        string sApatDtplIsSpecific  = "";
                                        string sApatDtplDuration    = "";

                                        sTemplateAttrList = arrTemplateList[i].ToString();
                                        // The item is split on '&', and each key is read from its
                                        // "key=value" part. The checks below treat "" as absent.
                                        // For example, "apatTag=2&apatDtplName=Mon" gives apatTag
                                        // "2" and apatDtplName "Mon".
                                        CAttributeTokenizer token = new CAttributeTokenizer(sTemplateAttrList, "&");

                                        sApatTag            = token.GetKeyByValue("apatTag", "=");
                                        sApatDtplED         = token.GetKeyByValue("apatDtplED", "=");
                                        sApatDtplSD         = token.GetKeyByValue("apatDtplSD", "=");
                                        sApatDtplType       = token.GetKeyByValue("apatDtplType", "=");
                                        sApatDtplName       = token.GetKeyByValue("apatDtplName", "=");
                                        sApatDtplWeekly     = token.GetKeyByValue("apatDtplWeekly", "=");
                                        sApatDtplIsED       = token.GetKeyByValue("apatDtplIsED", "=");
                                        sApatDtplMonthly    = token.GetKeyByValue("apatDtplMonthly", "=");
                                        sDescription        = token.GetKeyByValue("description", "=");
                                        sApatDtplIsSpecific = token.GetKeyByValue("apatDtplIsSpecific", "=");
                                        sApatDtplDuration   = token.GetKeyByValue("apatDtplDuration", "=");

                                        if (sApatTag.CompareTo("") != 0)
                                        {
                                            // apatTag is also the naming value of the child entry,
                                            // so an item without it creates a child with an empty
                                            // tag.
                                            htTemplateAttrs.Add("apatTag", new CAttribute("apatTag", sApatTag, true));
                                        }
                                        if (sApatDtplED.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplED", new CAttribute("apatDtplED", sApatDtplED, false));
                                        }
                                        if (sApatDtplSD.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplSD", new CAttribute("apatDtplSD", sApatDtplSD, false));
                                        }
                                        if (sApatDtplType.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplType", new CAttribute("apatDtplType", sApatDtplType, false));
                                        }
                                        if (sApatDtplName.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplName", new CAttribute("apatDtplName", sApatDtplName, false));
                                        }
                                        if (sApatDtplWeekly.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplWeekly", new CAttribute("apatDtplWeekly", sApatDtplWeekly, false));
                                        }
                                        if (sApatDtplIsED.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplIsED", new CAttribute("apatDtplIsED", sApatDtplIsED, false));
                                        }
                                        if (sApatDtplMonthly.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplMonthly", new CAttribute("apatDtplMonthly", sApatDtplMonthly, false));
                                        }
                                        if (sDescription.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("description", new CAttribute("description", sDescription, false));
                                        }
                                        if (sApatDtplIsSpecific.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplIsSpecific", new CAttribute("apatDtplIsSpecific", sApatDtplIsSpecific, false));
                                        }
                                        if (sApatDtplDuration.CompareTo("") != 0)
                                        {
                                            htTemplateAttrs.Add("apatDtplDuration", new CAttribute("apatDtplDuration", sApatDtplDuration, false));
                                        }

                                        CLdapEntry oTemplateLdapEntry = null;

                                        // Day 1 of holiday is updated in place, since it is
                                        // expected to exist already. This needs Name to be
                                        // "holiday" as well as apatTag 1; any other child is
                                        // created.
                                        if (sApatTag.CompareTo("1") == 0 && sName.CompareTo("holiday") == 0)
                                        {
                                            try
                                            {
                                                // The child DN is built under the parent's DN.
                                                string sLdapDN = "apatTag="+sApatTag+","+Common.GetSearchBaseDnText(oLdapEntry.getDn());
                                                ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sLdapDN, htTemplateAttrs);
                                            }
                                            catch (Exception e)
                                            {
                                                throw e;
                                            }
                                        } 
                                        else 
                                        {
                                            try
                                            {
                                                // The child is created under the parent's DN, named
                                                // by apatTag and given the apocDayTemplate class.
                                                oTemplateLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(oLdapEntry.getDn()), "apatTag", sApatTag, "apocDayTemplate", htTemplateAttrs);
                                            }
                                            catch (Exception e)
                                            {
                                                throw e;
                                            }
                                        }
                                    }

                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // Progress shows the TagId of the row.
                    oFrm.updateProgress("Data Import", "Day Template", nNumberOfUsedRows - 1, nIndex - 1, sTag);

                }//end for

                oFrm.updateCategoryProgress("Import", "Messenger");
                System.Diagnostics.Trace.WriteLine("###### ImportDayTemplate End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region schedule template
        /// <summary>
        /// Imports the "schedule template" sheet as apocSchedTemplate person entries. The
        /// "workingday" row updates the existing entry instead of creating one.
        /// </summary>
        public void ImportScheduleTemplate(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // As with day templates, the TagId cell is the cn and no tag counter is used.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportScheduleTemplate Start");
                Excel.Worksheet oWS = null;
                m_oFrm = oFrm;

                int nNumberOfUsedRows = 0;
                int nNumberOfUsedColumns = 0;
                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("schedule template")];	// 소스 워크시트 찾기
                    nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                    nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;
                }
                catch (Exception e)
                {
                    return;
                }

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrDayTemplateAttr = ExcelCommon.ConvertToStringArray(oCells);

                string[] asAddressRow = null;

                string sTag       = "";
                string sName      = "";
                string sDesc      = "";
                ArrayList lstSchedule = new ArrayList();
                Hashtable htAttrs = new Hashtable();

                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asAddressRow = ExcelCommon.ConvertToStringArray(oCells);

                    sTag        = "";
                    sName       = "";
                    sDesc       = "";
                    lstSchedule.Clear();
                    htAttrs.Clear();

                    for (int nIndexCell = 0; nIndexCell < sArrDayTemplateAttr.Length; nIndexCell++)
                    {
                        if (asAddressRow[nIndexCell] != "")
                        {
                            switch (sArrDayTemplateAttr[nIndexCell])
                            {
                                case "TagId":
                                    sTag = asAddressRow[nIndexCell];
                                    htAttrs.Add("cn", new CAttribute("cn", sTag, true));
                                    break;
                                case "Name":
                                    sName = asAddressRow[nIndexCell];
                                    htAttrs.Add("sn", new CAttribute("sn", sName, true));
                                    break;
                                case "Desc":
                                    sDesc = asAddressRow[nIndexCell];
                                    htAttrs.Add("description", new CAttribute("description", sDesc, false));
                                    break;
                                case "ScheduleList":
                                    string sScheduleList = asAddressRow[nIndexCell];
                                    // Each '/' item is added unchanged as one value of
                                    // apatSchedule.
                                    string[] arrScheduleList = sScheduleList.Split('/');

                                    for (int i = 0; i < arrScheduleList.Length; i++)
                                    {
                                        string sScheduleAttrList = arrScheduleList[i].ToString();
                                        // lstSchedule is cleared at the top of each row, so each
                                        // row writes only its own items.
                                        lstSchedule.Add(sScheduleAttrList);
                                    }
                                    htAttrs.Add("apatSchedule", new CAttribute("apatSchedule", lstSchedule, false));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    CLdapEntry oLdapEntry = null;
                    // The compare is exact, so every row except "workingday" creates a new entry.
                    if (sTag.CompareTo("workingday") != 0)
                    {
                        try
                        {
                            // The entry gets both apocSchedTemplate and person as object classes.
                            string[] sProperties = new string[2] { "apocSchedTemplate", "person" };
                            oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_SCHEDULE_TEMPLATE), "cn", sTag, sProperties, htAttrs);
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    else
                    {
                        // This DN uses the raw path, while the create above goes through
                        // GetSearchBaseDnText.
                        string sLdapDN = "cn=workingday," + Common.PATH_SCHEDULE_TEMPLATE;
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sLdapDN, htAttrs);
                    }

                    // Progress shows the TagId of the row.
                    oFrm.updateProgress("Data Import", "Schedule Template", nNumberOfUsedRows - 1, nIndex - 1, sTag);

                }//end for

                oFrm.updateCategoryProgress("Import", "Messenger");
                System.Diagnostics.Trace.WriteLine("###### ImportScheduleTemplate End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region hunt group
        /// <summary>
        /// Imports the "hunt group" sheet as address entries with HUNT_ADDRESS_TYPE. Each member
        /// phone number is turned into its tag with an order index. A second pass then links hunt
        /// groups named in "Group Chain" with weight 100.
        /// </summary>
        public void importHuntGroup( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            // The import runs in two passes. The first creates one hunt-group address per row and
            // records its DN and chained group. The second appends each chained group to the
            // members written in the first pass.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportHuntGroup Start");

                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(HUNT_GROUP)];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                // As in ImportAddress, the used-range counts are read outside the inner try, so
                // only a missing sheet returns quietly.
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;

                // 호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                // For example, a MaxId of 299 gives 300 as the first generated tag.
                string strId = (oAddrCounter.MaxId + 1).ToString();
                int nTotal = oAddrCounter.TotalCount;

                bool bIsExistAddress    = false;
                string sLdapDN          = "";
                string sCallerID        = "";
                string sDescription     = "";
                string sPartitionId     = "";
                string sPartitionName   = "";
                string[] arrPartitionId = null;
                string[] arrPartitionName = null;
                string sPostLdapDN      = "";
                string sPhoneNumber     = "";
                string strAddressPoolId = "";
                string sHGrouup         = "";
                CLdapEntry oPhoneEntry  = null;
                // htHuntGroup maps each hunt number to the number named in its "Group Chain" cell.
                // htLdapDN maps the same hunt number to the DN of the entry created for it.
                Hashtable htHuntGroup   = new Hashtable();
                Hashtable htLdapDN      = new Hashtable();

                StringBuilder sbHGroup = new StringBuilder();

                // port getting cache loading
                if (m_oFrm.htPartition.Count == 0) m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");

                // Partition and address pool tables are loaded here. The htPhoneNum table used for
                // member lookups without a partition is not loaded by this method and must already
                // be filled.
                if (m_oFrm.htAddressPool.Count == 0) m_oFrm.htAddressPool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocAddressPool)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL), "cn", "cmatTag");

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    sbHGroup.Remove(0, sbHGroup.Length);
                    // A fresh table for each row, since the chain pass below keeps no reference to
                    // it.
                    Hashtable oAttrsList = new Hashtable();

                    sCallerID        = "";
                    sDescription     = "";
                    sLdapDN          = "";
                    sPartitionId     = "";
                    sPostLdapDN      = "";
                    sPhoneNumber     = "";
                    strAddressPoolId = "";
                    sHGrouup         = "";
                    // arrPartitionId is reset each row, so a row without AddressPartition looks
                    // every member up without a partition.
                    arrPartitionId = null;

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                            switch (sArrAttribute[i]) 
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asRow[i];
                                    }
                                    break;
                                case "Number":
                                    sCallerID = asRow[i];
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", sCallerID, true));
                                    break;
                                case "Desc":
                                    sDescription = asRow[i];
                                    oAttrsList.Add("description", new CAttribute("description", sDescription, true));
                                    break;
                                case "Mode":
                                    // The hunt mode text is turned into a number by
                                    // getIdFromHuntMode and stored as text.
                                    int nMode = ExcelCommon.getIdFromHuntMode(asRow[i]);
                                    string sHuntGroupMode = nMode.ToString();
                                    oAttrsList.Add("cmatHuntModeT", new CAttribute("cmatHuntModeT", sHuntGroupMode, true));
                                    break;
                                case "Group Chain":
                                    sHGrouup = asRow[i];
                                    break;
                                case "Phone Number":
                                    sPhoneNumber = asRow[i];
                                    break;
                                case "Partition":
                                    sPartitionName = asRow[i];
                                    if (m_oFrm.htPartition.ContainsKey(sPartitionName))
                                    {
                                        // An unknown partition name is skipped without error here,
                                        // unlike the names in AddressPartition below.
                                        sPartitionId = (string)m_oFrm.htPartition[sPartitionName];
                                        oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sPartitionId, true));
                                    }
                                    break;
                                case "AddressPartition":
                                    arrPartitionName = null;
                                    arrPartitionName = asRow[i].Split('/');

                                    // A cell of just "/" keeps arrPartitionId null, so every
                                    // member is then looked up without a partition.
                                    if (asRow[i] != "/")
                                        arrPartitionId = new string[arrPartitionName.Length];

                                    for (int j = 0; j < arrPartitionName.Length; j++)
                                    {
                                        // Empty names leave a null slot. That member is looked up
                                        // without a partition.
                                        if (arrPartitionName[j] != "")
                                        {
                                            // An unknown name makes the indexer give null, and
                                            // ToString then throws and ends the sheet.
                                            arrPartitionId[j] = m_oFrm.htPartition[arrPartitionName[j]].ToString();
                                        }
                                    }
                                    break;
                                case "Call Diversion":
                                    StringBuilder sbProps = new StringBuilder();
                                    // Only one props key is written, for example
                                    // "is.div.enable=TRUE".
                                    sbProps.Append("is.div.enable="+asRow[i].ToUpper());
                                    oAttrsList.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), false));
                                    break;
                                case "AddressPool":
                                    if (m_oFrm.htAddressPool.ContainsKey(asRow[i]))
                                    {
                                        strAddressPoolId = m_oFrm.htAddressPool[asRow[i]].ToString(); ;
                                        oAttrsList.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", strAddressPoolId, false));
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    string[] asAgentPhoneNum = null;

                    // Members are resolved only when the Phone Number cell is filled. Without it
                    // the entry gets no cmatHuntGroups.
                    if (sPhoneNumber != "")
                    {
                        if (sPhoneNumber.IndexOf("/") != -1)
                        {
                            // Member numbers and AddressPartition slots are paired by position, so
                            // the j-th number uses the j-th partition name.
                            asAgentPhoneNum = sPhoneNumber.Split('/');
                            for (int j = 0; j < asAgentPhoneNum.Length; j++)
                            {
                                //partition 고려
                                if (arrPartitionId == null || arrPartitionId[j] == null || arrPartitionId[j] == "")
                                {
                                    // Without a partition, the member comes from the form's
                                    // htPhoneNum table, keyed by the number. An unknown number
                                    // gives null.
                                    oPhoneEntry = (CLdapEntry)m_oFrm.htPhoneNum[asAgentPhoneNum[j]];
                                }
                                else
                                {
                                    // With a partition, the search under the phone-number path
                                    // must match both the partition tag and the number.
                                    string sSearchFilter = "(&(cmatPartitionId=" + arrPartitionId[j] + ")(cmatAddressString=" + EscapeLdapFilterValue(asAgentPhoneNum[j]) + ")(objectClass=CMOCADDRESS))";
                                    ArrayList oLdapEntryList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sSearchFilter, Common.PATH_PHONE_NUM);
                                    // The first match under the phone-number path is used. No
                                    // match makes the index throw, which stops the sheet.
                                    oPhoneEntry = (CLdapEntry)oLdapEntryList[0];
                                }

                                // Reading Attributes on a null entry throws, so a member that was
                                // not found ends the sheet.
                                sPostLdapDN = ((CAttribute)oPhoneEntry.Attributes["cmatTag"]).Value;
                                if (j == 0) 
                                {
                                    // Members are stored as "tag=order" joined by '&', counted
                                    // from 0. For example, numbers with tags 21 and 22 give
                                    // "21=0&22=1".
                                    sbHGroup.Append(sPostLdapDN + "=" + j.ToString());
                                } 
                                else 
                                {
                                    sbHGroup.Append("&" + sPostLdapDN + "=" + j.ToString());
                                }
                            }
                        }
                        else
                        {
                            //partition 고려
                            if (arrPartitionId == null || arrPartitionId[0] == null || arrPartitionId[0] == "")
                            {
                                oPhoneEntry = (CLdapEntry)m_oFrm.htPhoneNum[sPhoneNumber];
                            }
                            else
                            {
                                string sSearchFilter = "(&(cmatPartitionId=" + arrPartitionId[0] + ")(cmatAddressString=" + EscapeLdapFilterValue(sPhoneNumber) + ")(objectClass=CMOCADDRESS))";
                                ArrayList oLdapEntryList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sSearchFilter, Common.PATH_PHONE_NUM);
                                oPhoneEntry = (CLdapEntry)oLdapEntryList[0];
                            }

                            sPostLdapDN = ((CAttribute)oPhoneEntry.Attributes["cmatTag"]).Value;
                            // A single member is stored as "<tag>=0".
                            sbHGroup.Append(sPostLdapDN + "=0");
                        }
                    }

                    if (sCallerID != "" && sHGrouup != "")
                    {
                        // Keyed by the hunt number. A duplicate number in the sheet makes Add
                        // throw and stops the import.
                        htHuntGroup.Add(sCallerID, sHGrouup);
                    }

                    if (sbHGroup.Length > 0)
                    {
                        // The member text is written only when at least one member was resolved.
                        oAttrsList.Add("cmatHuntGroups", new CAttribute("cmatHuntGroups", sbHGroup.ToString(), true));
                    }

                    // for hunt group
                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                    // HUNT_ADDRESS_TYPE is the same value that the hunt-group cache filter below
                    // searches for.
                    oAttrsList.Add("cmatAddressT", new CAttribute("cmatAddressT", HUNT_ADDRESS_TYPE, true));

                    // add address pool default
                    if (!oAttrsList.ContainsKey("cmatAddrPoolId"))
                    {
                        oAttrsList.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", "1", false));
                    }

                    CLdapEntry entry;
                    try
                    {
                        // Created under the search-base form of the hunt group path, named by
                        // cmatTag.
                        entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_HUNT_GROUP), "cmatTag", strId, "cmocAddress", oAttrsList);

                        // Counted only after the create returns, so failed rows are not included.
                        nTotal++;
                        // Remembers the DN of the new entry so the chain pass can update it. The
                        // raw path is used here.
                        htLdapDN.Add(sCallerID, ("cmatTag=" + strId + "," + Common.PATH_HUNT_GROUP));

                        // A row's own TagId outside add mode may lie above the generated tags, so the next
                        // row without one takes the tag above every tag written so far.
                        {
                            int tId = int.Parse(strId);
                            tId++;
                            strNextId = Math.Max(int.Parse(strNextId), tId).ToString();
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed create is shown and the loop goes on. strNextId is then not
                        // advanced for this row.
                        oFrm.ExceptionMessageBox(e);
                    }
                    oFrm.updateProgress("Set", HUNT_GROUP, nNumberOfUsedRows - 1, nIndex - 1, sCallerID);
                } //end of for loop

                // 작업 완료 후 엔트리 카운팅 업데이트
                if (oAddrCounter != null)
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }
                // Loaded only if empty. Groups created by this run are missing from a table filled
                // earlier, and chain lookups for them then throw.
                if (m_oFrm.htHuntGroup.Count == 0) m_oFrm.htHuntGroup = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(&(cmatAddressT=3)(objectClass=cmocAddress))", Common.GetSearchBaseDnText(Common.PATH_HUNT_GROUP), "cmatAddressString", "cmatTag");

                // The chain pass runs after every row has been written, so a chain may name a hunt
                // group created later in the same sheet, as long as the cache holds it.
                IDictionaryEnumerator myEnumerator = htHuntGroup.GetEnumerator();
                while( myEnumerator.MoveNext() ) 
                {
                    string sKey = myEnumerator.Key.ToString();
                    string sLdapNo = (string)htLdapDN[sKey];
                    string sHuntName = (string)htHuntGroup[sKey];
                    // The chained group's number is turned into its tag through the hunt-group
                    // cache, which is keyed by cmatAddressString.
                    string sTagId = m_oFrm.htHuntGroup[sHuntName].ToString();

                    if (sTagId.CompareTo("") != 0)
                    {
                        // search filter for hunt group
                        Hashtable htUnitAttrKeyValue = ((DServer)m_oServerNode.DS).Ldap.getProperty(sLdapNo);
                        // getProperty reads the whole entry back from the DN recorded when it was
                        // created.
                        string sHuntGroup = ((CAttribute)htUnitAttrKeyValue["cmatHuntGroups"]).Value;

                        Hashtable oAttrsList = new Hashtable();
                        // Appends the chained group with weight 100 after the existing members.
                        // This assumes the entry already has cmatHuntGroups; one created without
                        // members would throw here.
                        sHuntGroup = sHuntGroup + "&" + sTagId + "=100";
                        // setProperty is given a plain string here, not a CAttribute as in the
                        // other writes of this class.
                        oAttrsList.Add("cmatHuntGroups", sHuntGroup);
                        ((DServer)m_oServerNode.DS).Ldap.setProperty(sLdapNo, oAttrsList);
                    }
                }

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportHuntGroup End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region pickup group
        /// <summary>
        /// Imports the "pickup group" sheet as cmocPickupGroup entries. The group id is set equal
        /// to its tag.
        /// </summary>
        public void importPickupGroup( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            // Tags come from the shared address counter, which is written back at the end.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportPickupGroup Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(PICKUP_GROUP)];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;

                // 호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                // For example, a MaxId of 99 gives 100 as the first generated tag.
                string strId = (oAddrCounter.MaxId + 1).ToString();
                int nTotal = oAddrCounter.TotalCount;

                bool bIsExistAddress    = false;
                string sLdapDN          = "";
                string sName            = "";
                string sDescription     = "";
                string sNumber          = "";
                string sPartitionId     = "";
                string sPartitionName   = "";

                // Only the partition table is needed here.
                if( m_oFrm.htPartition.Count == 0 ) m_oFrm.htPartition = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag" );

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    Hashtable oAttrsList = new Hashtable();

                    sLdapDN          = "";
                    sName            = "";
                    sDescription     = "";
                    sNumber          = "";
                    sPartitionId     = "";
                    sPartitionName   = "";

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                            switch (sArrAttribute[i]) 
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asRow[i];
                                    }
                                    break;
                                case "Name":
                                    sName = asRow[i];
                                    // The cn is what the pickup cache used by ImportAddress is
                                    // keyed by.
                                    oAttrsList.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asRow[i];
                                    oAttrsList.Add("description", new CAttribute("description", sDescription, true));
                                    break;
                                case "Number":
                                    sNumber = asRow[i];
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", sNumber, true));
                                    break;
                                case "Partition":
                                    sPartitionName = asRow[i];
                                    if (m_oFrm.htPartition.ContainsKey(sPartitionName))
                                    {
                                        // An unknown partition name is skipped without error.
                                        sPartitionId = (string)m_oFrm.htPartition[sPartitionName];
                                        oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sPartitionId, true));
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                    // The pickup group id must equal the tag, since phone numbers refer to the
                    // group through this id.
                    oAttrsList.Add("cmatPickupGroupId", new CAttribute("cmatPickupGroupId", strId, true));

                    CLdapEntry oEntry = null;
                    try
                    {
                        // Created with the cmocPickupGroup class under the pickup group path,
                        // named by cmatTag.
                        oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PICKUPGROUPS), "cmatTag", strId, "cmocPickupGroup", oAttrsList);
                        nTotal++;
                    }
                    catch (Exception e)
                    {
                        // A failed create is shown through the form, and the loop goes on with the
                        // next row.
                        oFrm.ExceptionMessageBox(e);
                    }

                    // The tag advances even when the create failed, so a failed row uses up its
                    // tag.
                    // A row's own TagId outside add mode may lie above the generated tags, so the next
                    // row without one takes the tag above every tag written so far.
                    {
                        Int32 iId = Int32.Parse(strId);
                        iId++;
                        strNextId = Math.Max(int.Parse(strNextId), iId).ToString();
                    }
                    // Progress shows the group's Name.
                    oFrm.updateProgress("Set", PICKUP_GROUP, nNumberOfUsedRows - 1, nIndex - 1, sName);

                } //end of for loop
                
                // 작업 완료 후 엔트리 카운팅 업데이트
                if (oAddrCounter != null)
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportPickupGroup End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region park address pool
        /// <summary>
        /// Imports the "park address pool" sheet as address entries with PARK_ADDRESS_TYPE under
        /// the park pool path. A failed create shows only the stack trace, and the loop goes on.
        /// </summary>
        public void importParkAddressPool( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            // Tags come from the shared address counter. Each row is a cmocAddress entry with
            // PARK_ADDRESS_TYPE and a pool id.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportParkAddressPool Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(PARK_ADDRESS_POOL)];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;
                            
                // 호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                // For example, a MaxId of 399 gives 400 as the first generated tag.
                string strId = (oAddrCounter.MaxId + 1).ToString();
                int nTotal = oAddrCounter.TotalCount;

                bool bIsExistAddress    = false;
                string sLdapDN          = "";
                string sDescription     = "";
                string sNumber          = "";
                string sPartitionId     = "";
                string sPartitionName   = "";
                string strAddressPoolId = "";

                if( m_oFrm.htPartition.Count == 0 ) m_oFrm.htPartition = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag" );
                // Partition and address pool tables are loaded only if still empty.
                if (m_oFrm.htAddressPool.Count == 0) m_oFrm.htAddressPool = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocAddressPool)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL), "cn", "cmatTag");

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    Hashtable oAttrsList = new Hashtable();

                    sLdapDN          = "";
                    sDescription     = "";
                    sNumber          = "";
                    sPartitionId     = "";
                    sPartitionName   = "";
                    strAddressPoolId = "";

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                            switch (sArrAttribute[i]) 
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asRow[i];
                                    }
                                    break;
                                case "Number":
                                    sNumber = asRow[i];
                                    // The park number becomes the entry's cmatAddressString.
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", sNumber, true));
                                    break;
                                case "Desc":
                                    sDescription = asRow[i];
                                    oAttrsList.Add("description", new CAttribute("description", sDescription, true));
                                    break;
                                case "Partition":
                                    sPartitionName = asRow[i];
                                    if (m_oFrm.htPartition.ContainsKey(sPartitionName))
                                    {
                                        sPartitionId = (string)m_oFrm.htPartition[sPartitionName];
                                        oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sPartitionId, true));
                                    }
                                    break;
                                case "AddressPool":
                                    if (m_oFrm.htAddressPool.ContainsKey(asRow[i]))
                                    {
                                        strAddressPoolId = m_oFrm.htAddressPool[asRow[i]].ToString(); ;
                                        oAttrsList.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", strAddressPoolId, false));
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                    // PARK_ADDRESS_TYPE is written for every entry from this sheet.
                    oAttrsList.Add("cmatAddressT", new CAttribute("cmatAddressT", PARK_ADDRESS_TYPE, true));

                    // add address pool default
                    if (!oAttrsList.ContainsKey("cmatAddrPoolId"))
                    {
                        // A row without a known AddressPool gets pool id "1", as in the phone
                        // number and hunt group sheets.
                        oAttrsList.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", "1", false));
                    }

                    CLdapEntry oEntry;
                    try
                    {
                        oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PARK_POOL), "cmatTag", strId, "cmocAddress", oAttrsList);
                        nTotal++;
                    }
                    catch ( Exception e )
                    {
                        MessageBox.Show( e.StackTrace );
                    }

                    // A row's own TagId outside add mode may lie above the generated tags, so the next
                    // row without one takes the tag above every tag written so far.
                    {
                        int tId = int.Parse(strId);
                        tId++;
                        strNextId = Math.Max(int.Parse(strNextId), tId).ToString();
                    }
                    // Progress shows the Number cell of the row.
                    oFrm.updateProgress("Set", PARK_ADDRESS_POOL, nNumberOfUsedRows - 1, nIndex - 1, sNumber);

                } //end of for loop

                // 작업 완료 후 엔트리 카운팅 업데이트
                if (oAddrCounter != null)
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }
                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportParkAddressPool End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region park group
        /// <summary>
        /// Imports the "park group" sheet as cmocParkGroup entries. As with pickup groups, the
        /// group id equals the tag.
        /// </summary>
        public void importParkGroup( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            // Tags come from getUid on the park group path rather than from the address counter.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportParkGroup Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(PARK_GROUP)];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns-1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn+1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;

                string strId = "";
                // The first generated tag is the getUid text for the park group path, and it must
                // be numeric for the tag advance.
                strId = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_PARKGROUPS), "(cmatTag=*)", "cmatTag");

                bool bIsExistAddress    = false;
                string sLdapDN          = "";
                string sName            = "";
                string sDescription     = "";

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    Hashtable oAttrsList = new Hashtable();

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                            switch (sArrAttribute[i]) 
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asRow[i];
                                    }
                                    break;
                                case "Name":
                                    sName = asRow[i];
                                    oAttrsList.Add("cn", new CAttribute("cn", sName, true));
                                    break;
                                case "Desc":
                                    sDescription = asRow[i];
                                    oAttrsList.Add("description", new CAttribute("description", sDescription, true));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                    // As in importPickupGroup, the group id equals the tag, so phone number rows
                    // can refer to it through the park-group cache.
                    oAttrsList.Add("cmatParkGroupId", new CAttribute("cmatParkGroupId", strId, true));

                    CLdapEntry oLdapEntry;
                    try
                    {
                        oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_PARKGROUPS), "cmatTag", strId, "cmocParkGroup", oAttrsList);
                    }
                    catch (Exception e)
                    {
                        // A failed create shows only the stack trace, and the loop goes on.
                        MessageBox.Show(e.StackTrace);
                    }

                    // Unlike pickup groups, the tag here advances only for rows that used a
                    // generated tag.
                    if (Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_ADD || !bIsExistAddress)
                    {

                        int tId = int.Parse(strId);
                        tId++;

                        strId = tId.ToString();
                        strNextId = strId;
                    }
                    // Progress shows the group's Name. It carries over from an earlier row when
                    // this row has no Name, since sName is not reset per row.
                    oFrm.updateProgress("Set", PARK_GROUP, nNumberOfUsedRows - 1, nIndex - 1, sName);

                } //end of for loop

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportParkGroup End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region music announce
        /// <summary>
        /// Writes the music and announcement settings into an existing dial-service entry instead
        /// of creating one. Without a TagId, the entry with tag "1" is used.
        /// </summary>
        public void importMusicAnnounce(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Each row updates one dial-service entry and never creates one.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportMusicAnnounce Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(MUSIC_AND_ANNOUNCE)];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;

                // sId picks the dial-service entry to update and is reset to "" for every row.
                bool bIsExistAddress    = false;
                string sId              = "";
                string sEnable          = "";
                int nDialTonePolicy = 0;

                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    sId = "";
                    Hashtable oAttrsList = new Hashtable();
                    // A new builder per row, so each row's props start empty.
                    StringBuilder sbBuffer = new StringBuilder();

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                            switch (sArrAttribute[i]) 
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        // TagId is read only outside add mode, so in add mode
                                        // every row updates the entry with tag "1".
                                        sId = asRow[i];
                                    }
                                    break;
                                case "ServiceEnable":
                                    // Trimmed and upper-cased, so " true " is stored as TRUE.
                                    sEnable = asRow[i].Trim().ToUpper();
                                    oAttrsList.Add("cmatEnable", new CAttribute("cmatEnable", sEnable, true));  
                                    break;
                                case "Codec":
                                    // Codec starts the props without '&' and is lower-cased. For
                                    // example, "PCMU" gives "default.codec=pcmu".
                                    sbBuffer.Append("default.codec=" + asRow[i].ToLower());
                                    break;
                                case "DialTonePolicy":
                                    // The policy text is converted by getIdFromServiceAnnounce
                                    // before it is written.
                                    nDialTonePolicy  = ExcelCommon.getIdFromServiceAnnounce(asRow[i]);

                                    // Dial tone policy is stored as the numeric id that
                                    // getIdFromServiceAnnounce returns for the cell text.
                                    sbBuffer.Append("&dialtone.policy=" + nDialTonePolicy);
                                    break;
                                case "FramePerPacket":
                                    sbBuffer.Append("&frame.packet="+asRow[i]); // 20061212
                                    break;
                                case "PlayAnnouncementWhenCallFail":
                                    // Upper-cased, so True/False become TRUE/FALSE.
                                    sbBuffer.Append("&cause.all="+asRow[i].ToUpper());  // 20061212
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Always written, and replaces any props already set.
                    oAttrsList.Add("cmatProps", new CAttribute("cmatProps", sbBuffer.ToString(), true));
                    
                    // The fallback applies in add mode and to rows without a TagId.
                    if (sId == "")
                    {
                        sId = "1"; // default system dial service ID
                    }

                    try
                    {
                        // The DN is built from the raw dial-service path with the chosen tag. A
                        // failed update is shown and the loop goes on.
                        string sLdapDN  = "cmatTag=" + sId + "," + Common.PATH_DIAL_SERVICE ;
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sLdapDN, oAttrsList);
                    }
                    catch ( Exception e )
                    {
                        MessageBox.Show( e.StackTrace );
                    }

                    // Progress shows a fixed label for every row.
                    oFrm.updateProgress("Set", MUSIC_AND_ANNOUNCE, nNumberOfUsedRows - 1, nIndex - 1, "Music & Announcement");
                } //end of for loop

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportMusicAnnounce End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region auto attendant
        /// <summary>
        /// Imports the auto attendant sheet as service addresses of type 4 with IVR service name
        /// "attendant".
        /// </summary>
        public void importAutoAttendant( Excel.Workbook oWB, ExcelExportImport oFrm )
        {
            // Tags come from the shared address counter. Each row is a service address with a
            // fixed IVR service name.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportAutoAttendant Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(AUTO_ATTENDANT)];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;

                // 호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                // For example, a MaxId of 599 gives 600 as the first generated tag.
                string strId = (oAddrCounter.MaxId + 1).ToString();
                int nTotal = oAddrCounter.TotalCount;

                if (m_oFrm.htPartition.Count == 0) m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");

                bool bIsExistAddress    = false;
                string sLdapDN          = "";
                string sEnable          = "";
                string sNumber          = "";
                string sOpnumber        = "";
                string sPartitionId     = "";
                string sPartitionName   = "";
                int nDialTonePolicy     = 0;

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    Hashtable oAttrsList = new Hashtable();
                    StringBuilder sbBuffer = new StringBuilder();

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                            switch (sArrAttribute[i])
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asRow[i];
                                    }
                                    break;
                                case "ServiceEnable":
                                    sEnable = asRow[i].Trim().ToUpper();
                                    oAttrsList.Add("cmatEnable", new CAttribute("cmatEnable", sEnable, true));  
                                    break;
                                case "AttendantNumber":
                                    sNumber = asRow[i];
                                    // The attendant number becomes the entry's cmatAddressString.
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", sNumber, true));  
                                    break;
                                case "OperatorNumber":
                                    sOpnumber = asRow[i];
                                    // OperatorNumber starts the props without '&'. The other parts
                                    // add '&', so text without an operator begins with '&'.
                                    sbBuffer.Append("operator.number=" + sOpnumber);
                                    break;
                                case "Codec":
                                    // Lower-cased as in the music sheet, and joined after the
                                    // operator number with '&'.
                                    sbBuffer.Append("&default.codec=" + asRow[i].ToLower());
                                    break;
                                case "FramePerPacket":
                                    sbBuffer.Append("&frame.packet=" + asRow[i]);
                                    break;
                                case "Partition":
                                    sPartitionName = asRow[i];
                                    if (m_oFrm.htPartition.ContainsKey(sPartitionName))
                                    {
                                        sPartitionId = (string)m_oFrm.htPartition[sPartitionName];
                                        oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sPartitionId, true));
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    
                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                    // Auto attendant, voice mail and IVR entries share address type "4" and the
                    // service path. cmatIvrServiceName tells them apart.
                    oAttrsList.Add("cmatAddressT", new CAttribute("cmatAddressT", "4", true));  
                    // Always written, even as an empty string when no props column is filled.
                    oAttrsList.Add("cmatProps", new CAttribute("cmatProps", sbBuffer.ToString(), true));  
                    oAttrsList.Add("cmatIvrServiceName", new CAttribute("cmatIvrServiceName", "attendant", true));  

                    CLdapEntry oLdapEntry;
                    try
                    {
                        // Created under the search-base form of the service path, named by
                        // cmatTag.
                        oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_SERVICE), "cmatTag", strId, "cmocAddress", oAttrsList);
                        nTotal++;
                    }
                    catch( Exception e )
                    {
                        MessageBox.Show( e.StackTrace );
                    }

                    // A row's own TagId outside add mode may lie above the generated tags, so the next
                    // row without one takes the tag above every tag written so far.
                    {
                        int tId = int.Parse(strId);
                        tId++;
                        strNextId = Math.Max(int.Parse(strNextId), tId).ToString();
                    }

                    // Progress shows a fixed label for every row.
                    oFrm.updateProgress("Set", AUTO_ATTENDANT, nNumberOfUsedRows - 1, nIndex - 1, AUTO_ATTENDANT);
                } //end of for loop

                // 작업 완료 후 엔트리 카운팅 업데이트
                if (oAddrCounter != null)
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }

                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportAutoAttendant End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region voice mail
        /// <summary>
        /// Imports the voice mail sheet as service addresses of type 4. The IVR service name is
        /// ServiceType, or "vmail" when that is empty.
        /// </summary>
        public void importVoiceMail(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Tags come from the shared address counter. Each row is a type "4" service address
            // whose IVR service name can come from the sheet.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportVoiceMail Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(VOICE_MAIL)];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;

                // 호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                string strId = (oAddrCounter.MaxId + 1).ToString();
                int nTotal = oAddrCounter.TotalCount;

                if (m_oFrm.htPartition.Count == 0) m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");

                bool bIsExistAddress    = false;
                string sEnable          = "";
                string sNumber          = "";
                string sPartitionId     = "";
                string sPartitionName   = "";
                int nDialTonePolicy     = 0;

                string strServiceType   = "";

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    Hashtable oAttrsList = new Hashtable();
                    StringBuilder sbBuffer = new StringBuilder();
                    sEnable          = "";
                    sNumber          = "";
                    sPartitionId     = "";
                    sPartitionName   = "";
                    nDialTonePolicy  = 0;
                    strServiceType   = "";

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                           switch (sArrAttribute[i])
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asRow[i];
                                    }
                                    break;
                                case "ServiceEnable":
                                    sEnable = asRow[i].Trim().ToUpper();
                                    oAttrsList.Add("cmatEnable", new CAttribute("cmatEnable", sEnable, true));
                                    break;
                                case "VoiceMailNumber":
                                    sNumber = asRow[i];
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", sNumber, true)); 
                                    break;
                                case "Codec":
                                    // Codec is not lower-cased here, unlike the auto attendant and
                                    // music sheets.
                                    sbBuffer.Append("default.codec=" + asRow[i]);
                                    break;
                                case "FramePerPacket":
                                    sbBuffer.Append("&frame.packet=" + asRow[i]);
                                    break;
                                case "Partition":
                                    sPartitionName = asRow[i];
                                    if (m_oFrm.htPartition.ContainsKey(sPartitionName))
                                    {
                                        sPartitionId = (string)m_oFrm.htPartition[sPartitionName];
                                        oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sPartitionId, true));
                                    }
                                    break;
                                case "VideoCodec":
                                    sbBuffer.Append("&video.codec=" + asRow[i]);
                                    break;
                                case "ServiceType":
                                    // Kept for the choice of IVR service name after the loop.
                                    strServiceType = asRow[i];
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                    oAttrsList.Add("cmatAddressT", new CAttribute("cmatAddressT", "4", true));  
     
                    // An empty ServiceType falls back to "vmail".
                    if (strServiceType.CompareTo("") == 0)
                    {
                        oAttrsList.Add("cmatIvrServiceName", new CAttribute("cmatIvrServiceName", "vmail", true));  
                    } 
                    else 
                    {
                        oAttrsList.Add("cmatIvrServiceName", new CAttribute("cmatIvrServiceName", strServiceType, true));  
                    }

                    // Always written, even as an empty string.
                    oAttrsList.Add("cmatProps", new CAttribute("cmatProps", sbBuffer.ToString(), true));  

                    CLdapEntry oLdapEntry;
                    try
                    {
                        // A failed create shows only the stack trace, and the loop goes on.
                        oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_SERVICE), "cmatTag", strId, "cmocAddress", oAttrsList);
                        nTotal++;
                    }
                    catch ( Exception e )
                    {
                        MessageBox.Show( e.StackTrace );
                    }

                    // A row's own TagId outside add mode may lie above the generated tags, so the next
                    // row without one takes the tag above every tag written so far.
                    {
                        int tId = int.Parse(strId);
                        tId++;
                        strNextId = Math.Max(int.Parse(strNextId), tId).ToString();
                    }
                    oFrm.updateProgress("Set", VOICE_MAIL, nNumberOfUsedRows - 1, nIndex - 1, VOICE_MAIL);
                } //end of for loop

                // 작업 완료 후 엔트리 카운팅 업데이트
                if (oAddrCounter != null)
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }
                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportVoiceMail End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region ivr service
        /// <summary>
        /// Imports the IVR service sheet as service addresses of type 4 with IVR service name
        /// "interpreter". Schedule ids split on '/' become a multi-valued attribute.
        /// </summary>
        public void importIvrService(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Tags come from the shared address counter. Each row is a type "4" service address
            // named "interpreter".
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportIvrService Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[(IVR_SERVICE)];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;

                // 호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                string strId = (oAddrCounter.MaxId + 1).ToString();
                int nTotal = oAddrCounter.TotalCount;

                if (m_oFrm.htPartition.Count == 0) m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");

                bool bIsExistAddress = false;
                string sEnable = "";
                string sNumber = "";
                string sPartitionId = "";
                string sPartitionName = "";
                string sScheduleID = "";
                int nDialTonePolicy = 0;

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    Hashtable oAttrsList = new Hashtable();
                    sScheduleID = "";
                    sPartitionId = "";
                    sPartitionName = "";
                    StringBuilder sbBuffer = new StringBuilder();

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                            switch (sArrAttribute[i])
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asRow[i];
                                    }
                                    break;
                                case "Name":
                                    // Name starts the props without '&', so it becomes
                                    // "scen.name=..." and the other props follow with '&'.
                                    sbBuffer.Append("scen.name=" + asRow[i]);
                                    break;
                                case "Desc":
                                    string sDescription = asRow[i];
                                    oAttrsList.Add("description", new CAttribute("description", sDescription, true));  
                                    break;
                                case "Number":
                                    sNumber = asRow[i];
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", sNumber, true));  
                                    break;
                                case "Codec":
                                    sbBuffer.Append("&default.codec=" + asRow[i]);
                                    break;
                                case "ScenarioFolder":
                                    sbBuffer.Append("&scen.folder=" + asRow[i]);
                                    break;
                                case "EnableService":
                                    sEnable = asRow[i].Trim().ToUpper();
                                    // The enable column is named EnableService here, not
                                    // ServiceEnable as in the other service sheets.
                                    oAttrsList.Add("cmatEnable", new CAttribute("cmatEnable", sEnable, true));
                                    break;
                                case "FramePerPacket":
                                    sbBuffer.Append("&frame.packet=" + asRow[i]);
                                    break;
                                case "Partition":
                                    sPartitionName = asRow[i];
                                    if (m_oFrm.htPartition.ContainsKey(sPartitionName))
                                    {
                                        sPartitionId = (string)m_oFrm.htPartition[sPartitionName];
                                        oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sPartitionId, true));
                                    }
                                    break;
                                case "ServiceName":
                                    sbBuffer.Append("&service.name=" + asRow[i]);
                                    break;
                                case "Schedule":
                                    sScheduleID = asRow[i];
                                    ArrayList scheduleList = new ArrayList();
                                    // Each '/' item becomes one value of cmatIvrSchedule as
                                    // written.
                                    string[] sScheduleIDs = sScheduleID.Split('/');
                                    for (int k = 0; k < sScheduleIDs.Length; k++)
                                    {
                                        string scheID = sScheduleIDs[k].ToString();
                                        scheduleList.Add(scheID);
                                    }
                                    // Stored as a multi-valued attribute.
                                    oAttrsList.Add("cmatIvrSchedule", new CAttribute("cmatIvrSchedule", scheduleList, false));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));
                    oAttrsList.Add("cmatProps", new CAttribute("cmatProps", sbBuffer.ToString(), true));  
                    oAttrsList.Add("cmatAddressT", new CAttribute("cmatAddressT", "4", true));  
                    // The IVR service name is fixed for every row of this sheet.
                    oAttrsList.Add("cmatIvrServiceName", new CAttribute("cmatIvrServiceName", "interpreter", true));  
                    
                    CLdapEntry oLdapEntry;
                    try
                    {
                        // A failed create shows only the stack trace, and the loop goes on.
                        oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_SERVICE), "cmatTag", strId, "cmocAddress", oAttrsList);
                        nTotal++;
                    }
                    catch( Exception e )
                    {
                        MessageBox.Show( e.StackTrace );
                    }
                    


                    // A row's own TagId outside add mode may lie above the generated tags, so the next
                    // row without one takes the tag above every tag written so far.
                    {
                        int tId = int.Parse(strId);
                        tId++;
                        strNextId = Math.Max(int.Parse(strNextId), tId).ToString();
                    }
                    oFrm.updateProgress("Set", IVR_SERVICE, nNumberOfUsedRows - 1, nIndex - 1, IVR_SERVICE);
                } //end of for loop

                // 작업 완료 후 엔트리 카운팅 업데이트
                if (oAddrCounter != null)
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }
                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportIvrService End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region phone number digitmap
        /// <summary>
        /// Imports the "digit map" sheet as address entries with cmatAddressT 9. An unknown
        /// partition name throws on null and stops the sheet.
        /// </summary>
        public void importPhoneNumberDigitMap(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Tags come from the shared address counter. Each row is a type "9" address under the
            // digit map path.
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportPhoneNumberDigitMap Start");
                m_oFrm = oFrm;
                Excel.Worksheet oWS = null;

                try
                {
                    oWS = (Excel.Worksheet)oWB.Worksheets[("digit map")];	// 소스 워크시트 찾기
                }
                catch (Exception e)
                {
                    return;
                }
                int nNumberOfUsedRows = oWS.UsedRange.Rows.Count;
                int nNumberOfUsedColumns = oWS.UsedRange.Columns.Count;

                string sEndColumn = ExcelCommon.getExcelHeader(nNumberOfUsedColumns - 1);
                Excel.Range oRange = oWS.get_Range("A1", sEndColumn + 1);
                Array oCells = (Array)oRange.Cells.Value2;

                string[] sArrAttribute = ExcelCommon.ConvertToStringArray(oCells);

                string[] asRow = null;

                //호출 횟수 감소
                OrganizationEntryCounter oAddrCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                string strId = (oAddrCounter.MaxId + 1).ToString();
                int nTotal = oAddrCounter.TotalCount;

                if (m_oFrm.htPartition.Count == 0) m_oFrm.htPartition = Common.LoadIDToHashtable(((DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS), "cn", "cmatTag");

                bool bIsExistAddress    = false;
                string sPattern         = "";
                string sDescription     = "";
                string sPartitionId     = "";
                string sPartitionName   = "";

                // One table is reused for every row and cleared at the top of each row.
                Hashtable oAttrsList = new Hashtable();

                string strNextId = strId;
                for (int nIndex = 2; nIndex <= nNumberOfUsedRows; nIndex++)
                {
                    oFrm.m_bIsAddressImport = true;
                    oRange = oWS.get_Range("A" + nIndex.ToString(), sEndColumn + nIndex.ToString());
                    oCells = (Array)oRange.Cells.Value2;
                    asRow = ExcelCommon.ConvertToStringArray(oCells);

                    bIsExistAddress = false;
                    strId = strNextId;
                    sPattern        = "";
                    sDescription    = "";
                    sPartitionId    = "";
                    sPartitionName  = "";
                    oAttrsList.Clear();

                    for (int i = 0; i < sArrAttribute.Length; i++)
                    {
                        if (asRow[i] != "")
                        {
                            switch (sArrAttribute[i]) 
                            {
                                case "TagId":
                                    if(Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD)
                                    {
                                        bIsExistAddress = true;
                                        strId = asRow[i];
                                    }
                                    break;
                                case "DigitPattern":
                                    sPattern = asRow[i];
                                    // The digit pattern becomes the entry's cmatAddressString.
                                    oAttrsList.Add("cmatAddressString", new CAttribute("cmatAddressString", sPattern, true));  
                                    break;
                                case "Desc":
                                    sDescription = asRow[i];
                                    oAttrsList.Add("description", new CAttribute("description", sDescription, false));
                                    break;
                                case "Partition":
                                    sPartitionName = asRow[i];
                                    // The partition name is looked up with the indexer and no
                                    // ContainsKey check first.
                                    sPartitionId = m_oFrm.htPartition[sPartitionName].ToString();
                                    oAttrsList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", sPartitionId, false));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
        
                    // Address type "9" is written for every entry from this sheet.
                    oAttrsList.Add("cmatAddressT", new CAttribute("cmatAddressT", "9", true));  
                    oAttrsList.Add("cmatTag", new CAttribute("cmatTag", strId, true));  
                    
                    CLdapEntry oLdapEntry;
                    try
                    {
                        // A failed create shows only the stack trace, and the loop goes on.
                        oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DIGIT_MAP), "cmatTag", strId, "cmocAddress", oAttrsList);
                        nTotal++;
                    }
                    catch ( Exception e )
                    {
                        MessageBox.Show( e.StackTrace );
                    }


                    // A row's own TagId outside add mode may lie above the generated tags, so the next
                    // row without one takes the tag above every tag written so far.
                    {
                        int tId = int.Parse(strId);
                        tId++;
                        strNextId = Math.Max(int.Parse(strNextId), tId).ToString();
                    }
                    // Progress shows the DigitPattern cell of the row.
                    oFrm.updateProgress("Set", "digit map", nNumberOfUsedRows - 1, nIndex - 1, sPattern);
                } //end of for loop

                // 작업 완료 후 엔트리 카운팅 업데이트
                if (oAddrCounter != null)
                {
                    oAddrCounter.MaxId = int.Parse(strNextId) - 2;
                    oAddrCounter.TotalCount = nTotal - 1;
                    oAddrCounter.UpdateCountInfo();
                }
                oFrm.updateCategoryProgress("Import", "Call");
                System.Diagnostics.Trace.WriteLine("###### ImportPhoneNumberDigitMap End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
            }
        }
        #endregion

        #region internal function
        /// <summary>
        /// Copies the trunks of every routing group in a routing list onto a route pattern as
        /// cmatRouteTrunks. Each trunk is written as
        /// "id=&lt;trunk&gt;&amp;calling=&lt;rule&gt;&amp;called=&lt;rule&gt;", and the entries are
        /// joined with '/'. For example, a group with trunks "7/8" and calling rule 2 gives
        /// "id=7&amp;calling=2&amp;called=&amp;/id=8&amp;calling=2&amp;called=" with '/' between
        /// items. Returns the same table it was given, with the attribute added.
        /// </summary>
        private Hashtable setRouteTrunksAttr( string sRoutingListId, Hashtable oList ) 
        {
            // Stays "" unless the routing list has a cmatRoutingGroupList attribute.
            string sGroups = "";
            // Builds the DN of the routing list from its tag. It is passed through
            // GetSearchBaseDnText before the read.
            string sDDN = "cmatTag=" + sRoutingListId + ", " + Common.PATH_ROUTING_LIST;

            // getProperty returns the entry's attributes keyed by attribute name, which the checks
            // below rely on.
            Hashtable htItem = ((DServer)m_oServerNode.DS).Ldap.getProperty( Common.GetSearchBaseDnText( sDDN ) );
            // The loop runs at most once. It either takes the group list and breaks, or returns
            // the table unchanged when the list has no cmatRoutingGroupList. An entry with no
            // attributes skips the loop, so the code below runs with an empty group string.
            for( int i = 0; i < htItem.Count; i++ )
            {
                if( htItem.ContainsKey( "cmatRoutingGroupList" ) )
                {
                    // The text has the form that ImportRoutingList writes, for example
                    // "gid=3&calling=&called=8/gid=4&calling=2&called=".
                    sGroups = ((CAttribute)htItem["cmatRoutingGroupList"]).Value;
                    break;
                }
                else
                {
                    // Returning here leaves the pattern without cmatRouteTrunks.
                    return oList;
                }
            }

            string sTrunks = "";
            // An empty group string splits into one empty item, which the check below skips, so
            // the result is an empty cmatRouteTrunks.
            string[] saGroups = sGroups.Split('/');
            for( int j = 0; j < saGroups.Length; j++ )
            {
                // Empty parts, such as the one from a trailing '/', are skipped.
                if( saGroups[j].CompareTo( "" ) != 0 )
                {
                    // Each group part is split on '&', and gid, calling and called are read from
                    // its "key=value" pieces.
                    CAttributeTokenizer tokenizer = new CAttributeTokenizer( saGroups[j], "&" );
                    string sGid     = tokenizer.GetKeyByValue("gid", "=");
                    string sCalling = tokenizer.GetKeyByValue("calling", "=");
                    string sCalled  = tokenizer.GetKeyByValue("called", "=");
                    // A part without gid is skipped.
                    if( sGid.CompareTo( "" ) != 0 )
                    {
                        // The group's DN is built from its tag and passed through
                        // GetSearchBaseDnText, as for the routing list above.
                        string sUnitDN = "cmatTag=" + sGid + ", " + Common.PATH_ROUTING_GROUP;
                        Hashtable htItems = ((DServer)m_oServerNode.DS).Ldap.getProperty( Common.GetSearchBaseDnText(sUnitDN) );
                        if( htItems.Count > 0 )
                        {
                            if( htItems.ContainsKey("cmatTrunkList") )
                            {
                                // cmatTrunkList is the '/'-joined trunk tag text written by
                                // ImportRoutingGroup.
                                string sTrunk = ((CAttribute)htItems["cmatTrunkList"]).Value;
                                if( sTrunk.CompareTo( "" ) != 0 )
                                {
                                    // A separator goes before every group after the first, counted
                                    // by position in the list. A first group that adds nothing
                                    // still counts as the first one.
                                    if( j > 0 )
                                    {
                                        sTrunks += "/";
                                    }

                                    // Empty trunk slots, such as "5//6", still produce an entry
                                    // with an empty id.
                                    string[] saTrunks = sTrunk.Split('/');
                                    for( int i = 0; i < saTrunks.Length; i++ )
                                    {
                                        if(i > 0)
                                        {
                                           sTrunks += "/";
                                        }
                                        // Every trunk of the group gets that group's calling and
                                        // called rules.
                                        sTrunks += "id=" + saTrunks[i] + "&calling=" + sCalling + "&called=" + sCalled;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Added even when no trunk was found, so the pattern always gets this attribute once
            // the list has groups. The table must not already contain the key, or Hashtable.Add
            // throws.
            oList.Add("cmatRouteTrunks", new CAttribute("cmatRouteTrunks", sTrunks, false));
            // The returned table is the one passed in, so the caller's assignment leaves
            // oAttrsList unchanged.
            return oList;
        }

        /// <summary>
        /// Adds one row to the result list view with the sheet name, column name, row number, cell
        /// value and error text. It also sets bIsAddress, which makes ImportAddress count the
        /// current row as failed and skip writing it.
        /// </summary>
        private void isAddressCheckError( string sName, string sField, int n, string sValue, string sError )
        {
            // Every caller passes "PhoneNumber" as the first field. The sub-items follow in the
            // order of the result list view's columns.
            ListViewItem item = new ListViewItem(sName);
            item.SubItems.Add(sField);
            // n is the Excel row number of the bad cell, with the header as row 1.
            item.SubItems.Add(n.ToString());
            item.SubItems.Add(sValue);
            item.SubItems.Add(sError);
            ((ListView)m_oFrm.m_oExlRstFrm.lvImportRst).Items.Add(item);
            // This flag stays set until ImportAddress clears it after skipping the row. It is a
            // public field, so it must be false when ImportAddress starts.
            bIsAddress = true;
        }

        /// <summary>
        /// Finds the cmatTag of the trunk terminal whose owner name equals the given device name.
        /// Returns "" when there is no match or when the search throws. Callers use "" to mean "not
        /// a trunk".
        /// </summary>
        private string getDeviceId( string sDeviceName ) 
        {
            try 
            {
                // Starts as "", so a search with no hits returns "". Callers then treat the name
                // as a routing list, or leave an empty trunk slot.
                string strTrunkTerminalId = "";
                // The name is escaped so that characters such as '*' or parentheses are matched
                // literally instead of changing the filter.
                string sLdapFilter = "(&(objectClass=cmocTerminal)(cmatOwnerName=" + EscapeLdapFilterValue(sDeviceName) + "))";
                // The search runs under the search-base form of the trunk terminal path and
                // matches on cmatOwnerName.
                ArrayList arrLdapSearchEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( sLdapFilter,  Common.GetSearchBaseDnText(Common.PATH_TRUNK_TERMINAL) );
                // If several terminals match, the tag of the last one in search order is kept.
                for (int i=0; i<arrLdapSearchEntry.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry) arrLdapSearchEntry[i];
                    if( entry.Attributes.ContainsKey( "cmatTag" ) )
                    {
                        strTrunkTerminalId = ((CAttribute)entry.Attributes["cmatTag"]).Value;
                    }
                }
                return strTrunkTerminalId;
            }
            catch ( Exception e ) 
            {
                System.Diagnostics.Trace.WriteLine( e.ToString() );
                // Search failures are only traced, so the caller cannot tell them from a name with
                // no match.
                return "";
            }
        }

        /// <summary>
        /// Escapes a value for use inside an LDAP search filter by replacing the five characters
        /// that RFC 4515 reserves with their \hh forms. For example, "a*(b)" becomes "a\2a\28b\29".
        /// A null value becomes an empty string, so the filter then matches an empty value.
        /// </summary>
        private static string EscapeLdapFilterValue( string sValue )
        {
            // A null value gives "", while an empty string also falls through the loop to "".
            if (sValue == null) return "";
            // The input is walked once, one character at a time.
            StringBuilder sbEscaped = new StringBuilder();
            foreach (char c in sValue)
            {
                switch (c)
                {
                    // The backslash must be escaped too, or an escape sequence already in the
                    // input would pass through unchanged.
                    case '\\': sbEscaped.Append("\\5c"); break;
                    case '*':  sbEscaped.Append("\\2a"); break;
                    case '(':  sbEscaped.Append("\\28"); break;
                    case ')':  sbEscaped.Append("\\29"); break;
                    case '\0': sbEscaped.Append("\\00"); break;
                    // All other characters, including non-ASCII ones, are copied unchanged.
                    default:   sbEscaped.Append(c); break;
                }
            }
            return sbEscaped.ToString();
        }

        /// <summary>
        /// Builds the cmatForwards value for a phone number from the three forward cells and the
        /// voice-mail flag. If none of the three cells contains '/', each forward kind is written
        /// disabled ("FALSE/") with the cell value as its target and an empty call-class id.
        /// Otherwise every cell is split on '/' into fields: index 0 is the enable flag, 1 the
        /// target, 2 the call-class name and 3 the voice-mail flag. The no-answer cell also carries
        /// index 4, the timeout enable flag, and index 5, the timeout. For example,
        /// "true/1234/-1/false" becomes "all=TRUE/1234&amp;all.ccid=&amp;all.vmail=FALSE".
        /// </summary>
        private string GetForwardsAttributeString( string sFwdUnConditinal, string sFwdBusy, string sFwdNoAnswer, string sFwdVmail, Hashtable oCallClassHash ) 
        {
            // The result is one text value with '&'-joined keys. ImportAddress wraps it in a
            // one-element list for cmatForwards.
            StringBuilder sbForwards = new StringBuilder();
            // The simple form is used only when all three cells lack '/'. One slash-separated cell
            // among them sends every cell through the split form, including empty ones.
            if (sFwdUnConditinal.IndexOf("/") == -1 && sFwdBusy.IndexOf("/") == -1 && sFwdNoAnswer.IndexOf("/") == -1) 
            {
                // Each kind is written as "kind=enabled/target". Keep the slash because readers
                // split on it to tell the flag from the target.
                sbForwards.Append("all="); // all
                // In the simple form every forward kind is disabled, and the cell value only
                // becomes the target.
                sbForwards.Append("FALSE/");
                if (sFwdUnConditinal != "") sbForwards.Append(sFwdUnConditinal);
                sbForwards.Append("&all.ccid=");

                // In the simple form the call-class id is always left empty.
                sbForwards.Append("");
                sbForwards.Append("&all.vmail=");
                // The shared voice-mail flag is followed by '/'. With an empty flag this writes
                // just "/".
                sbForwards.Append(sFwdVmail + "/");

                sbForwards.Append("&busy="); // busy
                sbForwards.Append("FALSE/");
                // The busy target is written only when the cell is non-empty, so an empty cell
                // leaves just "FALSE/".
                if (sFwdBusy != "") sbForwards.Append(sFwdBusy);
                sbForwards.Append("&busy.ccid=");

                sbForwards.Append("");
                sbForwards.Append("&busy.vmail=");
                sbForwards.Append(sFwdVmail + "/");

                sbForwards.Append("&noanswer=");
                sbForwards.Append("FALSE/"); // noanswer
                if (sFwdNoAnswer != "") sbForwards.Append(sFwdNoAnswer);
                sbForwards.Append("&noanswer.ccid=");

                sbForwards.Append("");
                sbForwards.Append("&noanswer.vmail=");
                sbForwards.Append(sFwdVmail + "/");
                // The simple form always disables the no-answer timeout and writes the default of
                // 10.
                sbForwards.Append("&noanswer.timeout.enable=FALSE"); // noanswer
                sbForwards.Append("&noanswer.timeout=").Append("10");    // default
            } 
            else 
            {
                // From here on, each split cell must hold at least four fields, and the no-answer
                // cell six. An empty cell stands for a disabled forward of that kind. A shorter
                // non-empty cell makes the indexing below throw. ImportAddress catches that and
                // reports it in a message box, so no later row of the sheet is imported.
                if (sFwdUnConditinal == "") sFwdUnConditinal = "FALSE/-1/-1/FALSE";
                // The placeholders use "-1" for target and call class, so they add no target and
                // no call-class id.
                if (sFwdBusy == "") sFwdBusy = "FALSE/-1/-1/FALSE";
                if (sFwdNoAnswer == "") sFwdNoAnswer = "FALSE/-1/-1/FALSE/FALSE/10";
                // After splitting, index 0 is the enable flag, 1 the target, 2 the call-class name
                // and 3 the voice-mail flag.
                string[] sFwdUnConditinalArray  = sFwdUnConditinal.Split('/');
                string[] sFwdBusyArray          = sFwdBusy.Split('/');
                string[] sFwdNoAnswerArray      = sFwdNoAnswer.Split('/');

                string sCallClassId = "";
                string sInputValue = "";

                sbForwards.Append("all=");

                // The enable flag is upper-cased, so "true" becomes "TRUE".
                sbForwards.Append(sFwdUnConditinalArray[0].ToUpper() + "/");
                // "-1" means no target, so only the "/" after the flag is written.
                if (sFwdUnConditinalArray[1] != "-1") sbForwards.Append(sFwdUnConditinalArray[1]);

                sbForwards.Append("&all.ccid=");
                // "-1" means no call class. Any other value is looked up by name in the call-class
                // table. An unknown name gives null, which appends nothing.
                if (sFwdUnConditinalArray[2] != "-1") 
                {
                    sCallClassId = (String)oCallClassHash[sFwdUnConditinalArray[2]];
                    sbForwards.Append(sCallClassId);
                }

                sbForwards.Append("&all.vmail=");
                // The per-kind voice-mail field replaces the shared FwdVmail value in this form
                // and is upper-cased.
                sInputValue = sFwdUnConditinalArray[3].ToUpper();
                sbForwards.Append(sInputValue);

                sbForwards.Append("&busy=");
                // The busy kind is built the same way as the unconditional kind, from its own
                // split cell.
                sbForwards.Append(sFwdBusyArray[0].ToUpper() + "/");
                if (sFwdBusyArray[1] != "-1") sbForwards.Append(sFwdBusyArray[1]);

                sbForwards.Append("&busy.ccid=");
                if (sFwdBusyArray[2] != "-1") 
                {
                    sCallClassId = (String)oCallClassHash[sFwdBusyArray[2]];
                    sbForwards.Append(sCallClassId);
                }

                sbForwards.Append("&busy.vmail=");
                sInputValue = sFwdBusyArray[3].ToUpper();
                sbForwards.Append(sInputValue);

                sbForwards.Append("&noanswer=");
                sbForwards.Append(sFwdNoAnswerArray[0].ToUpper() + "/");
                // A no-answer target of "-1" leaves only "FALSE/" or "TRUE/" before the call-class
                // key.
                if (sFwdNoAnswerArray[1] != "-1") sbForwards.Append(sFwdNoAnswerArray[1]);

                sbForwards.Append("&noanswer.ccid=");
                if (sFwdNoAnswerArray[2] != "-1") 
                {
                    sCallClassId = (String)oCallClassHash[sFwdNoAnswerArray[2]];
                    sbForwards.Append(sCallClassId);
                }

                sbForwards.Append("&noanswer.vmail=");
                sInputValue = sFwdNoAnswerArray[3].ToUpper();
                sbForwards.Append(sInputValue);

                // An empty timeout-enable field is written as FALSE.
                if (sFwdNoAnswerArray[4] == "")
                    sFwdNoAnswerArray[4] = "FALSE";
                // The timeout-enable flag is upper-cased, so "true" becomes "TRUE".
                sbForwards.Append("&noanswer.timeout.enable=" + sFwdNoAnswerArray[4].ToUpper());

                // With a timeout of "-1" the timeout key is left out entirely.
                if (sFwdNoAnswerArray[5] != "-1")
                    sbForwards.Append("&noanswer.timeout=").Append(sFwdNoAnswerArray[5]);
            }
            // For example, the simple form with FwdUnConditional "1234" and FwdVmail "TRUE"
            // returns
            // "all=FALSE/1234&all.ccid=&all.vmail=TRUE/&busy=FALSE/&busy.ccid=&busy.vmail=TRUE/&noanswer=FALSE/&noanswer.ccid=&noanswer.vmail=TRUE/&noanswer.timeout.enable=FALSE&noanswer.timeout=10".
            return sbForwards.ToString();
        }
        #endregion
    }
}
