/*
 * Reads the "administrator", "phone user" and "user group" sheets of an Excel workbook through
 * Office interop and turns each data row into directory entries through the Ldap object of the
 * server node. Each import method treats row 1 as column names and reads rows 2 up to the
 * UsedRange row count. Each non-empty cell goes into a per-row Hashtable, chosen by the header
 * text in its column, and the method then creates or updates one entry and reports progress to the
 * ExcelExportImport form it was given. The instance keeps state across rows and calls: the form in
 * m_oFrm, the bIsUser rejection flag that isUserCheckError sets and ImportPhoneUser clears, and
 * the success and failure counters. ImportPhoneUser also links each resolved phone-address entry
 * back to its user through prvUpdateUserIdInAddress. It numbers newly created presence groups from
 * a running tag counter. EscapeFilterValue protects cell text that is put into search filters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using weltedex.share;

namespace weltedex.ui.util.excel.user
{
    /// <summary>
    /// Data를 Excel을 착안하여 Import하는 클래스.
    /// 보편적으로 사용되는 Method를 가지고 있다.
    /// </summary>
    public class ImportUser
    {
        /// <summary>
        /// Set once by the constructor. Its DS member, cast to weltedex.comm.DServer, supplies the
        /// Ldap object used for every directory read and write in this class.
        /// </summary>
        private MenuNode m_oServerNode = null;

        /// <summary>
        /// Row-rejection flag. isUserCheckError sets it when a UserId already exists, and
        /// ImportPhoneUser reads it to skip address linking and user creation for that row.
        /// ImportPhoneUser then resets it in the failure branch, so the next row starts unflagged.
        /// </summary>
        public bool bIsUser = false;
        /// <summary>
        /// These counters are never reset inside this class. A second ImportPhoneUser call on the
        /// same instance therefore continues from the earlier totals shown on the result form.
        /// </summary>
        public int nSuccessUserCount = 0, nFailUserCount = 0;
        /// <summary>
        /// Captured by ImportAdministrator and ImportPhoneUser. isUserCheckError writes into this
        /// form's result list, so the field must be assigned before that method runs.
        /// </summary>
        private ExcelExportImport m_oFrm = null;

        public ImportUser(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
        }

        /// <summary>
        /// Rows whose UserId is exactly "administrator" or "root" update the existing built-in
        /// entry with that cn. Every other row creates a new "person" entry under the built-in user
        /// DN. An exception anywhere is traced, shown through oFrm.ExceptionMessageBox, and ends
        /// the rest of the sheet.
        /// </summary>
        public void ImportAdministrator(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportAdministrator Start");

                m_oFrm = oFrm;

                Worksheet workSheet = null;
                int nRowCount = 0, nColCount = 0, nRealRowCount = 0;

                // If the workbook has no sheet with this name, the Worksheets indexer throws. The
                // method then returns quietly with no progress or category update, so the sheet is
                // optional.
                try
                {
                    workSheet = (Worksheet)oWB.Worksheets["administrator"];

                    nRowCount = workSheet.UsedRange.Rows.Count;
                    nColCount = workSheet.UsedRange.Columns.Count;
                    nRealRowCount = nRowCount - 1;
                }
                catch (Exception ex)
                {
                    return;
                }

                string lastCell = ExcelCommon.getExcelHeader(nColCount - 1);
                Range heardRange = workSheet.get_Range("A1", lastCell + "1");
                // The header cells are converted to strings. headerData.Length bounds the per-cell
                // loop below, so each record cell i is read under the column name headerData[i].
                Array headerValues = heardRange.Cells.Value2 as Array;
                string[] headerData = ExcelCommon.ConvertToStringArray(headerValues);
                string[] arrRecord = null;

                string sCN = "";
                string sUserPassword = "";
                string sDescription = "";
                string sUserLevel = "";

                Hashtable htAttributes = new Hashtable();

                // Row 1 holds headers, so data starts at row 2. With a UsedRange of 11 rows there
                // are 10 records, and row 11 is reported to updateProgress as record 10 of 10.
                for (int nRowIndex = 2; nRowIndex <= nRowCount; nRowIndex++)
                {
                    Range recordRange = workSheet.get_Range("A" + nRowIndex.ToString(), lastCell + nRowIndex.ToString());

                    Array recordValues = recordRange.Cells.Value2 as Array;
                    arrRecord = ExcelCommon.ConvertToStringArray(recordValues);

                    // The variables and the Hashtable are reused for every row. Clearing them here
                    // stops the previous row's values from leaking in and stops Hashtable.Add from
                    // throwing on keys that were already added.
                    sCN = "";
                    sUserPassword = "";
                    sDescription = "";
                    sUserLevel = "";
                    htAttributes.Clear();

                    for (int i = 0; i < headerData.Length; i++)
                    {
                        // Empty cells are skipped, so that attribute is left out of the write
                        // instead of being sent with an empty value. A row without a UserId keeps
                        // sCN as "" and falls to the create branch.
                        if (arrRecord[i] != "")
                        {
                            switch (headerData[i])
                            {
                                case "UserId":
                                    sCN = arrRecord[i];
                                    // The user id is written to both cn and sn. If row 1 repeats a
                                    // header, the second Hashtable.Add of the same key throws,
                                    // which lands in the outer catch and stops the sheet.
                                    htAttributes.Add("cn", new weltedex.ldap.CAttribute("cn", sCN, true));
                                    htAttributes.Add("sn", new weltedex.ldap.CAttribute("sn", sCN, true));
                                    break;
                                case "UserPwd":
                                    sUserPassword = arrRecord[i];
                                    htAttributes.Add("userPassword", new weltedex.ldap.CAttribute("userPassword", sUserPassword, true));
                                    break;
                                case "Desc":
                                    sDescription = arrRecord[i];
                                    htAttributes.Add("description", new weltedex.ldap.CAttribute("description", sDescription, false));
                                    break;
                                case "UserLevel":
                                    sUserLevel = arrRecord[i];
                                    // The level text is stored as the number from getUserLevel.
                                    // For example "Operator" is written as "2", and any
                                    // unrecognised text is written as "0".
                                    htAttributes.Add("apatUserLevel", new weltedex.ldap.CAttribute("apatUserLevel", getUserLevel(sUserLevel).ToString(), false));
                                    break;
                            }
                        }
                    }

                    // String.CompareTo is case-sensitive here, so "Root" or "ADMINISTRATOR" is not
                    // matched and would go to the create branch.
                    if (sCN.CompareTo("administrator") == 0 || sCN.CompareTo("root") == 0)
                    {
                        // The escaped id is searched under the built-in user path, and only the
                        // first hit is used. With no hit, nothing is written and no progress is
                        // reported for that row.
                        ArrayList arrList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(cn=" + EscapeFilterValue(sCN) + ")", weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_BUILTIN_USER));

                        if (arrList.Count > 0)
                        {
                            weltedex.ldap.CLdapEntry ldapEntry = (weltedex.ldap.CLdapEntry)arrList[0];

                            string sDn = ldapEntry.getDn();

                            // cn is removed so that only sn, password, description and level are
                            // written onto the found entry, whose DN already carries its cn.
                            htAttributes.Remove("cn");

                            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sDn, htAttributes);

                            // The arguments are the total number of data records, this record's
                            // number (row minus 1) and the DN just touched.
                            oFrm.updateProgress("Data Import", "Administrator", (nRowCount - 1), (nRowIndex - 1), sDn);
                        }
                    }
                    else
                    {
                        // createCommonEntry receives the container DN, "cn" as the naming
                        // attribute, the id as its value, "person" as the object class and the
                        // collected attributes.
                        weltedex.ldap.CLdapEntry ldapEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.DN_BUILT_IN_USER), "cn", sCN, "person", htAttributes);
                        oFrm.updateProgress("Data Import", "Administrator", (nRowCount - 1), (nRowIndex - 1), ldapEntry.getDn());
                    }
                }

                // Called once after the row loop, so the category step advances only when the
                // whole sheet has been processed.
                oFrm.updateCategoryProgress("Import", "User");

                System.Diagnostics.Trace.WriteLine("###### ImportAdministrator End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());

                oFrm.ExceptionMessageBox(ex);
                return;
            }
        }

        /// <summary>
        /// Imports the "phone user" sheet. It first preloads the existing user ids, the partition
        /// and presence-group lookup tables and the next presence-group tag. Then, for each row, it
        /// builds the user's attributes, resolves phone numbers to address entries, creates
        /// presence groups on demand and creates the user under the OU path from GroupPath. Each
        /// row has its own try/catch, so a failing row is shown to the user and the loop carries
        /// on. Unlike the other two methods, a missing sheet returns before any form labels are
        /// touched.
        /// </summary>
        public void ImportPhoneUser(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            System.Diagnostics.Trace.WriteLine("###### ImportPhoneUser Start");

            // Start time for the elapsed-time trace written after the loop.
            DateTime dtObj1 = System.DateTime.Now;

            m_oFrm = oFrm;

            Worksheet workSheet2 = null;

            try
            {
                workSheet2 = (Worksheet)oWB.Worksheets["phone user"];
            }
            catch (Exception ex)
            {
                return;
            }

            int nRowCount, nColCount, nRealRowCount;

            nRowCount = workSheet2.UsedRange.Rows.Count;
            nColCount = workSheet2.UsedRange.Columns.Count;
            nRealRowCount = nRowCount - 1;

            // Primes the result form: the input count is the number of data rows, and success and
            // failure show the current counter values.
            oFrm.m_oExlRstFrm.lbUsrInputVal.Text = nRealRowCount.ToString();
            oFrm.m_oExlRstFrm.lbUsrSuccVal.Text = nSuccessUserCount.ToString();
            oFrm.m_oExlRstFrm.lbUsrFailVal.Text = nFailUserCount.ToString();

            string lastCell = ExcelCommon.getExcelHeader(nColCount);
            Range heardRange = workSheet2.get_Range("A1", lastCell + "1");
            Array headerValues = heardRange.Cells.Value2 as Array;
            string[] headerData = ExcelCommon.ConvertToStringArray(headerValues);
            string[] arrRecord = null;
            string strUserOu = "", strUserName = "", strGroup = "";
            string[] arrTmpAddress = null;
            string[] arrTmpPresGroup = null;

            // These buffers are allocated once and cleared at the top of each row, instead of
            // being created per row.
            ArrayList arrTmp = new ArrayList();
            ArrayList arrAddressId = new ArrayList();
            Hashtable userProperty = new Hashtable();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            Hashtable htPartition_Row = new Hashtable();
            Hashtable htPresGroup_Row = new Hashtable();

            // Constructed with the user function, add mode and PATH_USERS before any row is
            // imported. Its SyncAll is called once after the loop.
            weltedex.ui.search.OrganizationEntryCounter UsrCnt = new weltedex.ui.search.OrganizationEntryCounter(m_oServerNode, weltedex.ui.search.Function.fUser, weltedex.ui.search.OperationMode.omAdd, weltedex.comm.Common.PATH_USERS);

            // serial 넘버 찾기
            string sNum = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_PRESENCE_GROUPS), "(msatTag=*)", "msatTag");

            // Server User 리스트 구축 (Check for single userID)
            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);
            // All cmocUser entries under PATH_USERS are loaded, with the search limit switched off
            // just around this call so the list is not truncated.
            ArrayList arrList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocUser)", weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_USERS));
            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);
            // htAllUser is the set of existing cn values. It is used to reject rows whose UserId
            // already exists, and each created user is added to it so a later row with the same id
            // in this sheet is also rejected.
            Hashtable htAllUser = new Hashtable();
            // htDupUser maps a MsgPresGroup DN cell to the tag of the presence group created for
            // it during this call. Later rows with the same DN reuse that tag instead of creating
            // another group.
            Hashtable htDupUser = new Hashtable();

            for (int usr_i = 0; usr_i < arrList.Count; usr_i++)
            {
                weltedex.ldap.CLdapEntry usr = (weltedex.ldap.CLdapEntry)arrList[usr_i];
                string userId = ((weltedex.ldap.CAttribute)usr.Attributes["cn"]).Value;

                // Hashtable.Add throws on a duplicate key, so repeated cn values from the
                // directory are collapsed into one key.
                if (!htAllUser.ContainsKey(userId))
                {
                    htAllUser.Add(userId, userId);
                }
            }

            // The lookup tables live on the form and are loaded only while they are empty, so
            // later imports through the same form reuse them. The AddressPartition and
            // MsgPresGroup columns index them by the cell text.
            if (m_oFrm.htPartition.Count == 0)
                m_oFrm.htPartition = weltedex.comm.Common.LoadIDToHashtable(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, "(objectClass=cmocPartition)", weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_PARTITIONS), "cn", "cmatTag");
            if (m_oFrm.htPresGroup.Count == 0)
                m_oFrm.htPresGroup = weltedex.comm.Common.LoadIDToHashtable(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, "(objectClass=msocPresGroup)", weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_PRESENCE_GROUPS), "cn", "msatTag");

            for (int nRowIndex = 2; nRowIndex <= nRowCount; nRowIndex++)
            {
                try
                {
                    oFrm.m_bIsUserImport = true;

                    arrTmpAddress = null;
                    arrRecord = null;

                    Range recordRange = workSheet2.get_Range("A" + nRowIndex.ToString(), lastCell + nRowIndex.ToString());
                    Array recordValues = recordRange.Cells.Value2 as Array;
                    arrRecord = ExcelCommon.ConvertToStringArray(recordValues);

                    strUserOu = "";
                    strUserName = "";
                    strGroup = "";
                    arrTmpAddress = null;
                    arrTmpPresGroup = null;

                    arrTmp.Clear();
                    arrAddressId.Clear();
                    userProperty.Clear();

                    if (sb.Length > 0)
                    {
                        sb.Remove(0, sb.Length);
                    }

                    htPartition_Row.Clear();
                    htPresGroup_Row.Clear();

                    // The header checks are independent ifs, not a switch, so each cell is tested
                    // against every column name.
                    for (int i = 0; i < headerData.Length; i++)
                    {
                        if (arrRecord[i] != "")
                        {
                            // Filling User basic Info.
                            if (headerData[i] == "UserName")
                            {
                                userProperty.Add("sn", new weltedex.ldap.CAttribute("sn", arrRecord[i], true));
                            }
                            if (headerData[i] == "UserId")
                            {
                                // For an existing id, isUserCheckError logs the row and sets
                                // bIsUser. This continue only moves to the next column, so the
                                // rest of the row, including MsgPresGroup and the address lookups,
                                // is still processed. No cn is added, strUserName stays "", and
                                // the row is later counted as failed without creating a user.
                                if (htAllUser.ContainsKey(arrRecord[i]))
                                {
                                    // UserId is already defined. Skip it.
                                    isUserCheckError("User", headerData[i], nRowIndex, arrRecord[i], weltedex.comm.Common.FAIL_USERID_CHEKCK);
                                    continue;
                                }

                                strUserName = arrRecord[i];
                                // Spaces become underscores only in cn. For example "a b" is
                                // stored as cn "a_b", while strUserName keeps "a b", and that
                                // original text is what goes into htAllUser and the address
                                // back-reference.
                                userProperty.Add("cn", new weltedex.ldap.CAttribute("cn", strUserName.Replace(' ', '_'), true));
                            }
                            if (headerData[i] == "UserPwd")
                            {
                                userProperty.Add("userpassword", new weltedex.ldap.CAttribute("userpassword", arrRecord[i], true));
                            }

                            // Filling User Address Info.
                            if (headerData[i] == "PhoneNum")
                            {
                                // n values are there SoftPhoneNum/HardPhoneNum.
                                arrTmpAddress = arrRecord[i].Split("/".ToCharArray(), 100);
                            }
                            if (headerData[i] == "VmailPwd")
                            {
                                userProperty.Add("cmatPin", new weltedex.ldap.CAttribute("cmatPin", arrRecord[i], true));
                            }

                            // Filling Rest User Info.
                            if (headerData[i] == "UserDesc")
                            {
                                userProperty.Add("description", new weltedex.ldap.CAttribute("description", arrRecord[i], true));
                            }
                            if (headerData[i] == "DisplayName")
                            {
                                userProperty.Add("displayName", new weltedex.ldap.CAttribute("displayName", arrRecord[i], false));
                            }
                            if (headerData[i] == "HomePhone")
                            {
                                userProperty.Add("homePhone", new weltedex.ldap.CAttribute("homePhone", arrRecord[i], false));
                            }
                            if (headerData[i] == "MobilePhone")
                            {
                                userProperty.Add("mobile", new weltedex.ldap.CAttribute("mobile", arrRecord[i], false));
                            }
                            if (headerData[i] == "FirstName")
                            {
                                userProperty.Add("givenName", new weltedex.ldap.CAttribute("givenName", arrRecord[i], false));
                            }
                            if (headerData[i] == "Title")
                            {
                                userProperty.Add("title", new weltedex.ldap.CAttribute("title", arrRecord[i], false));
                            }
                            if (headerData[i] == "Email")
                            {
                                userProperty.Add("mail", new weltedex.ldap.CAttribute("mail", arrRecord[i], false));
                            }

                            // User Tree Path
                            if (headerData[i] == "GroupPath")
                            {
                                // Spaces in the path become underscores. A lone backslash puts the
                                // user directly in the users container.
                                strGroup = arrRecord[i];
                                strGroup = strGroup.Replace(" ", "_");

                                // strGroup가 "\\" 일 경우 바로 ou=Users에 넣어준다.
                                if (strGroup.Equals("\\"))
                                {
                                    strUserOu = weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_USERS);
                                }
                                else
                                {
                                    // Segments are walked from last to first, and each non-empty
                                    // one is prepended as an ou component; both branches append
                                    // the same text. For example "\Sales\East" splits to "",
                                    // "Sales", "East" and becomes "ou=East,ou=Sales," followed by
                                    // PATH_USERS.
                                    string[] strTmpArryGrp = strGroup.Split("\\".ToCharArray());

                                    for (int nUserGrpIndex = strTmpArryGrp.Length - 1; nUserGrpIndex >= 0; nUserGrpIndex--)
                                    {
                                        if (strTmpArryGrp[nUserGrpIndex] != "" && nUserGrpIndex == 0)
                                        {
                                            sb.Append("ou=" + strTmpArryGrp[nUserGrpIndex] + ",");
                                        }
                                        else if (strTmpArryGrp[nUserGrpIndex] != "")
                                        {
                                            sb.Append("ou=" + strTmpArryGrp[nUserGrpIndex] + ",");
                                        }
                                    }
                                    strUserOu = weltedex.comm.Common.GetSearchBaseDnText(sb.ToString() + weltedex.comm.Common.PATH_USERS);
                                    // sb is emptied so the next GroupPath or row starts from a
                                    // blank builder.
                                    sb.Remove(0, sb.Length);
                                }
                            }
                            if (headerData[i] == "DisplayOrder")
                            {
                                userProperty.Add("apatDisplayOrder", new weltedex.ldap.CAttribute("apatDisplayOrder", arrRecord[i], false));
                            }

                            // Address Partition ID 찾기
                            if (headerData[i] == "AddressPartition")
                            {
                                string[] strAddressPartitionArry = null;
                                // Partition names are '/'-separated and align by position with the
                                // PhoneNum pieces. For example "/P2" gives "" and "P2": the first
                                // number uses the default lookup and the second is searched in
                                // P2's tag.
                                strAddressPartitionArry = arrRecord[i].Split("/".ToCharArray());

                                // A cell that is exactly "/" leaves arrTmpPresGroup null, so every
                                // number of the row uses the default lookup.
                                if (arrRecord[i] != "/")
                                {
                                    arrTmpPresGroup = new string[strAddressPartitionArry.Length];
                                }

                                for (int nAddrPartIndex = 0; nAddrPartIndex < strAddressPartitionArry.Length; nAddrPartIndex++)
                                {
                                    if (strAddressPartitionArry[nAddrPartIndex] != "")
                                    {
                                        // A name missing from htPartition makes the indexer return
                                        // null. ToString then throws, and the row's catch reports
                                        // the row and moves on.
                                        arrTmpPresGroup[nAddrPartIndex] = m_oFrm.htPartition[strAddressPartitionArry[nAddrPartIndex]].ToString();
                                    }
                                }
                            }

                            // MsgPresGroup DN 정보를 담는다.
                            if (headerData[i] == "MsgPresGroup")
                            {
                                // A value containing "ou=" is taken as an organisation DN. Any
                                // other value is taken as the name of an existing presence group
                                // and looked up in htPresGroup.
                                if (arrRecord[i].IndexOf("ou=") != -1)
                                {
                                    string sPresGroupName = "";

                                    if (!htDupUser.ContainsKey(arrRecord[i]))
                                    {
                                        // On the first sight of a DN, a new msocPresGroup is
                                        // created, named from the DN's RDN value plus
                                        // "_PresGroup". Both reference attributes point at that
                                        // DN, and the group and the user receive the current tag
                                        // sNum.
                                        sPresGroupName = weltedex.comm.Common.GetRdnValue(arrRecord[i]);

                                        Hashtable htPresGroup = new Hashtable();
                                        htPresGroup.Add("cn", new weltedex.ldap.CAttribute("cn", sPresGroupName + "_PresGroup", true));
                                        htPresGroup.Add("msatDisplayOrgRef", new weltedex.ldap.CAttribute("msatDisplayOrgRef", arrRecord[i], false));
                                        htPresGroup.Add("msatMonitoringOrgRef", new weltedex.ldap.CAttribute("msatMonitoringOrgRef", arrRecord[i], false));
                                        htPresGroup.Add("msatTag", new weltedex.ldap.CAttribute("msatTag", sNum, true));

                                        weltedex.ldap.CLdapEntry ldapEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_PRESENCE_GROUPS), "msatTag", sNum, "msocPresGroup", htPresGroup);

                                        userProperty.Add("msatPresGroupId", new weltedex.ldap.CAttribute("msatPresGroupId", sNum, false));
                                        htDupUser.Add(arrRecord[i], sNum);
                                        // The tag counter advances only after a group is created.
                                        // With sNum "7", the first new DN gets 7 and the next new
                                        // DN gets 8, while a repeated DN reuses 7 through
                                        // htDupUser.
                                        sNum = Convert.ToString(int.Parse(sNum) + 1);
                                    }
                                    else
                                    {
                                        string duplicatedPresGroup = htDupUser[arrRecord[i]].ToString();
                                        userProperty.Add("msatPresGroupId", new weltedex.ldap.CAttribute("msatPresGroupId", duplicatedPresGroup, false));
                                    }
                                }
                                else
                                {
                                    // An unknown group name yields null from the indexer, so
                                    // ToString throws and the row's catch reports it.
                                    string duplicatedPresGroup = m_oFrm.htPresGroup[arrRecord[i]].ToString();
                                    userProperty.Add("msatPresGroupId", new weltedex.ldap.CAttribute("msatPresGroupId", duplicatedPresGroup, false));
                                }

                            }
                        } // if (arrRecord[i] != "")

                    } // for (int i = 0; i < headerData.Length; i++)


                    // Each phone number is resolved to an address entry. Positions without a
                    // partition use oFrm.htPhoneNum keyed by the number. The others are found by a
                    // search on partition id plus address string, both escaped, and the first hit
                    // is used.
                    if (arrTmpAddress != null)
                    {
                        if (arrTmpAddress.Length > 0)
                        {
                            for (int nAddrIndex = 0; nAddrIndex < arrTmpAddress.Length; nAddrIndex++)
                            {
                                weltedex.ldap.CLdapEntry ldap = null;

                                if (arrTmpPresGroup == null || nAddrIndex >= arrTmpPresGroup.Length || arrTmpPresGroup[nAddrIndex] == null)
                                {
                                    // arrTmpPresGroup[n] 가 null인 경우는 Defalut 0에 포함되므로 그냥 해당 번호를 가져온다.
                                    ldap = (weltedex.ldap.CLdapEntry)oFrm.htPhoneNum[arrTmpAddress[nAddrIndex]];
                                }
                                else
                                {
                                    string sTmpPhone = "(&(cmatPartitionId=" + EscapeFilterValue(arrTmpPresGroup[nAddrIndex]) + ")(cmatAddressString=" + EscapeFilterValue(arrTmpAddress[nAddrIndex]) + ")(objectClass=cmocAddress))";

                                    ArrayList objectList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(sTmpPhone, weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_PHONE_NUM));

                                    if (objectList.Count > 0)
                                    {
                                        ldap = (weltedex.ldap.CLdapEntry)objectList[0];
                                    }
                                }

                                // Filling Address id and address value to array.
                                string addressId = ((weltedex.ldap.CAttribute)ldap.Attributes["cmatTag"]).Value;
                                // The tags and address strings are collected into two parallel
                                // lists, which become multi-valued attributes of the user. If no
                                // address entry was found for a number, the access just above
                                // throws and the row's catch skips the row.
                                arrAddressId.Add(addressId);
                                arrTmp.Add(((weltedex.ldap.CAttribute)ldap.Attributes["cmatAddressString"]).Value);

                                // The back-reference is written only for accepted rows with a
                                // non-empty tag, and it runs before the user is created. If it
                                // throws, the row's catch skips the row before createUser is
                                // reached. Without a GroupPath, the users container is used as the
                                // DN parent.
                                if (addressId.CompareTo("") != 0 && !bIsUser)
                                {
                                    prvUpdateUserIdInAddress(strUserName, addressId, strUserOu == "" ? weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_USERS) : strUserOu);
                                }
                            }
                            // Address Id 삽입
                            if (arrAddressId.Count > 0)
                            {
                                // Both attributes are added only when their lists are non-empty,
                                // so a row without numbers carries neither.
                                userProperty.Add("cmatAddressId", new weltedex.ldap.CAttribute("cmatAddressId", arrAddressId, true));
                            }
                            // Address 값 넣기
                            if (arrTmp.Count > 0)
                            {
                                userProperty.Add("cmatAddressString", new weltedex.ldap.CAttribute("cmatAddressString", arrTmp, true));
                            }
                        } // if(arrTmpAddress.Length > 0)
                    } // if(arrTmpAddress != null)

                    // Add Additional Columns of excel
                    userProperty.Add("msatStatus", new weltedex.ldap.CAttribute("msatStatus", "0", true));
                    // Every row gets the fixed defaults msatStatus "0" and cmatIsCheckMailBox
                    // "FALSE", whatever the sheet contains.
                    userProperty.Add("cmatIsCheckMailBox", new weltedex.ldap.CAttribute("cmatIsCheckMailBox", "FALSE", true));
                    // Any spaces still in the container DN are replaced by
                    // weltedex.comm.Common.SPACE before it is used as the parent.
                    strUserOu = strUserOu.Replace(" ", weltedex.comm.Common.SPACE);

                    if (!bIsUser)
                    {
                        ArrayList arrayOC = new ArrayList();
                        arrayOC.Add("apocUser");
                        arrayOC.Add("msocUser");
                        arrayOC.Add("cmocUser");

                        // Created users carry the three object classes apocUser, msocUser and
                        // cmocUser.
                        userProperty.Add("objectClass", new weltedex.ldap.CAttribute("objectClass", arrayOC, true));

                        if (strUserOu == "")
                        {
                            // Without a GroupPath column, the user is created directly in the
                            // users container.
                            strUserOu = weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_USERS);
                        }

                        weltedex.ldap.CLdapEntry ldapEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createUser(strUserOu, userProperty);

                        if (ldapEntry != null)
                        {
                            // A successful create is reported only on every 50th sheet row to
                            // limit UI updates. Rows 50 and 100 show as records 49 and 99, while
                            // failures are reported on every row.
                            if (nRowIndex % 50 == 0)
                            {
                                oFrm.updateProgress("Data Import", "User", (nRowCount - 1), (nRowIndex - 1), ldapEntry.getDn());
                            }
                        }
                        else
                        {
                            oFrm.updateProgress("Data Import", "User", (nRowCount - 1), (nRowIndex - 1), "Data import failed.");
                        }

                        // The success counter rises after createUser whatever it returned, and the
                        // label is refreshed on each row.
                        nSuccessUserCount++;

                        oFrm.m_oExlRstFrm.lbUsrSuccVal.Text = nSuccessUserCount.ToString();

                        // The new id is recorded so a later row in the same sheet with the same
                        // UserId is rejected.
                        htAllUser.Add(strUserName.ToString(), strUserName.ToString());

                    }
                    else
                    {
                        nFailUserCount++;
                        oFrm.m_oExlRstFrm.lbUsrFailVal.Text = nFailUserCount.ToString();

                        // Clearing the flag here lets the following row be judged on its own
                        // cells.
                        bIsUser = false;

                        oFrm.updateProgress("Data Import", "User", (nRowCount - 1), (nRowIndex - 1), "Data import failed.");
                    }

                    // The record number, not the sheet row, is traced next to the user id.
                    int nCount = nRowIndex - 1;

                    System.Diagnostics.Trace.WriteLine("###### User cn=" + strUserName.ToString() + ", count=" + nCount.ToString());
                }
                catch (Exception ex)
                {
                    // Row-level failure: the row is traced and shown, neither counter changes, and
                    // the loop continues with the next row.
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                    oFrm.ExceptionMessageBox(ex);
                    continue;
                }
            }

            // Called once after the row loop, so the category step advances only when the whole
            // sheet has been processed.
            oFrm.updateCategoryProgress("Import", "User");

            DateTime dtObj2 = System.DateTime.Now;
            // Elapsed time of the whole phone-user import, traced below.
            TimeSpan dtObj3 = dtObj2 - dtObj1;

            System.Diagnostics.Trace.WriteLine("###### ImportPhoneUser End");
            System.Diagnostics.Trace.WriteLine("######################################");
            System.Diagnostics.Trace.WriteLine("###### User Import Time :" + dtObj3.ToString());
            System.Diagnostics.Trace.WriteLine("######################################");

            if (UsrCnt != null)
            {
                // SyncAll runs once, after all rows, on the counter built before the import.
                UsrCnt.SyncAll();
            }
        }

        // Address에 UserNum 설정.
        private void SetUserRefToAddress(ArrayList oAddressIdList, string sDn)
        {
            // Each address entry named "cmatTag=<id>," followed by PATH_PHONE_NUM gets apatUserRef
            // set to sDn. Unlike prvUpdateUserIdInAddress, this DN is not passed through
            // GetSearchBaseDnText.
            for (int i = 0; i < oAddressIdList.Count; i++)
            {
                string addressId = oAddressIdList[i].ToString();
                Hashtable updAddress = new Hashtable();

                updAddress.Add("apatUserRef", new weltedex.ldap.CAttribute("apatUserRef", sDn, true));
                ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue("cmatTag=" + addressId + "," + weltedex.comm.Common.PATH_PHONE_NUM, updAddress);
            }
        }

        /// <summary>
        /// Each "user group" row becomes an OU entry named by GroupName, placed under a path built
        /// from the Path column. The attributes here are plain strings, not CAttribute objects. Any
        /// exception ends the whole sheet rather than a single row, and this method does not assign
        /// m_oFrm.
        /// </summary>
        public void ImportUserGroup(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("###### ImportUserGroup Start");

                Worksheet workSheet = null;
                int nRowCount = 0, nColCount = 0, nRealRowCount = 0;

                try
                {
                    workSheet = (Worksheet)oWB.Worksheets["user group"];

                    nRowCount = workSheet.UsedRange.Rows.Count;
                    nColCount = workSheet.UsedRange.Columns.Count;
                    nRealRowCount = nRowCount - 1;
                }
                catch (Exception ex)
                {
                    return;
                }

                string lastCell = ExcelCommon.getExcelHeader(nColCount);
                Range heardRange = workSheet.get_Range("A1", lastCell + "1");
                Array headerValues = heardRange.Cells.Value2 as Array;
                string[] headerData = ExcelCommon.ConvertToStringArray(headerValues);
                string[] arrRecord = null;

                string sCommonName = "";
                string sDescription = "";
                string sPath = "";
                string sDisplayOrder = "";
                string strUserOu = "";

                Hashtable htAttributes = new Hashtable();
                StringBuilder sb = new StringBuilder();

                for (int nRowIndex = 2; nRowIndex <= nRowCount; nRowIndex++)
                {
                    oFrm.m_bIsUserImport = true;
                    arrRecord = null;
                    Range recordRange = workSheet.get_Range("A" + nRowIndex.ToString(), lastCell + nRowIndex.ToString());

                    Array recordValues = recordRange.Cells.Value2 as Array;
                    arrRecord = ExcelCommon.ConvertToStringArray(recordValues);

                    sCommonName = "";
                    sDescription = "";
                    sPath = "";
                    sDisplayOrder = "";
                    strUserOu = "";
                    // Per-row reset, because the attribute table and path variables are shared
                    // across rows and Add would throw on repeated keys.
                    htAttributes.Clear();

                    if (sb.Length > 0)
                    {
                        sb.Remove(0, sb.Length);
                    }

                    for (int i = 0; i < headerData.Length; i++)
                    {
                        if (arrRecord[i] != "")
                        {
                            if (headerData[i] == "GroupName")
                            {
                                sCommonName = arrRecord[i];
                                // Spaces become underscores in the group name, which is both the
                                // OU name and the st attribute.
                                sCommonName = sCommonName.Replace(' ', '_');
                            }
                            else if (headerData[i] == "GroupDesc")
                            {
                                sDescription = arrRecord[i];
                                htAttributes.Add("description", sDescription);
                            }
                            else if (headerData[i] == "Path")
                            {
                                sPath = arrRecord[i];
                                sPath = sPath.Replace(' ', '_');

                                // Path가 "\\" 일 경우 바로 ou=Users에 넣어준다.
                                if (sPath.Equals("\\"))
                                {
                                    strUserOu = weltedex.comm.Common.PATH_USERS;
                                }

                                else
                                {
                                    string[] strTmpArrySetPath = sPath.Split("\\".ToCharArray());

                                    // Segments are walked last to first and prepended as ou
                                    // components. For example "\Sales" gives "ou=Sales," followed
                                    // by PATH_USERS, so the new group is created inside Sales.
                                    for (int nSetPathIndex = strTmpArrySetPath.Length - 1; nSetPathIndex >= 0; nSetPathIndex--)
                                    {
                                        if (strTmpArrySetPath[nSetPathIndex] != "" && nSetPathIndex == 0)
                                        {
                                            sb.Append("ou=" + strTmpArrySetPath[nSetPathIndex] + ",");
                                        }
                                        else if (strTmpArrySetPath[nSetPathIndex] != "")
                                        {
                                            sb.Append("ou=" + strTmpArrySetPath[nSetPathIndex] + ",");
                                        }
                                    }
                                    strUserOu = sb.ToString() + weltedex.comm.Common.PATH_USERS;
                                    sb.Remove(0, sb.Length);
                                }
                            }
                            else if (headerData[i] == "DisplayOrder")
                            {
                                sDisplayOrder = arrRecord[i];
                                htAttributes.Add("apatDisplayOrder", sDisplayOrder);
                            }
                        }
                    }

                    // Without a Path cell, the group is created directly in PATH_USERS.
                    if (strUserOu == "")
                    {
                        strUserOu = weltedex.comm.Common.PATH_USERS;
                    }

                    // Every group gets cmatLastMod "1" and st equal to its name. Adding these
                    // after the column loop is safe because the loop never adds these keys.
                    htAttributes.Add("cmatLastMod", "1");
                    htAttributes.Add("st", sCommonName);

                    // createOUEntry receives the parent DN, the group name and the string
                    // attributes.
                    weltedex.ldap.CLdapEntry ldapEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createOUEntry(strUserOu, sCommonName.Replace(" ", weltedex.comm.Common.SPACE), htAttributes);

                    if (ldapEntry != null)
                    {
                        // Progress is reported on every row, with a failure message when no entry
                        // came back.
                        oFrm.updateProgress("Data Import", "User Group", (nRowCount - 1), (nRowIndex - 1), ldapEntry.getDn());
                    }
                    else
                    {
                        oFrm.updateProgress("Data Import", "User Group", (nRowCount - 1), (nRowIndex - 1), "Data import failed.");
                    }
                }

                oFrm.updateCategoryProgress("Import", "User");

                System.Diagnostics.Trace.WriteLine("###### ImportUserGroup End");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                oFrm.ExceptionMessageBox(ex);
                return;
            }
        }

        // 폰인 경우 address 에 해당 사용자 id, dn 정보를 기입
        public void prvUpdateUserIdInAddress(string sUserId, string sAddressId, string sUserDn)
        {
            // Writes the user back-reference onto an address entry: cmatuid gets the user id, and
            // apatUserRef gets "cn=" plus the id plus "," plus the container DN. For example, tag
            // 15, user u1 and container C update the entry "cmatTag=15," followed by
            // PATH_PHONE_NUM, via GetSearchBaseDnText, with apatUserRef "cn=u1,C".
            string phoneDn;
            Hashtable hbUpdate = new Hashtable();

            try
            {
                phoneDn = "cmatTag=" + sAddressId + "," + weltedex.comm.Common.PATH_PHONE_NUM;

                hbUpdate.Add("cmatuid", new weltedex.ldap.CAttribute("cmatuid", sUserId, false));
                hbUpdate.Add("apatUserRef", new weltedex.ldap.CAttribute("apatUserRef", "cn=" + sUserId + "," + sUserDn, false));

                ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(weltedex.comm.Common.GetSearchBaseDnText(phoneDn), hbUpdate);
            }
            catch (Exception e)
            {
                // Failures go back to the caller. In ImportPhoneUser that is the row's catch,
                // which skips the row before its user is created.
                throw e;
            }
        }

        // 사용자  에러 검사
        private void isUserCheckError(string sName, string sField, int n, string sValue, string sError)
        {
            // Builds one result-list line from the sheet name, field, sheet row number, offending
            // value and error code.
            ListViewItem item = new ListViewItem(sName);
            item.SubItems.Add(sField);
            item.SubItems.Add(n.ToString());
            item.SubItems.Add(sValue);
            item.SubItems.Add(sError);

            m_oFrm.m_oExlRstFrm.lvImportRst.Items.Add(item);
            // Setting the flag is what makes ImportPhoneUser count the current row as failed and
            // skip its user creation.
            bIsUser = true;
        }

        public int getUserLevel(string sUserLevel)
        {
            // Exact, case-sensitive matching: Administrator gives 1, Operator 2, Monitor 3.
            // Anything else, including "", gives 0.
            if (sUserLevel.CompareTo("Administrator") == 0)
            {
                return 1;
            }
            else if (sUserLevel.CompareTo("Operator") == 0)
            {
                return 2;
            }
            else if (sUserLevel.CompareTo("Monitor") == 0)
            {
                return 3;
            }
            return 0;
        }

        // LDAP 검색 필터에 들어갈 값의 특수 문자를 이스케이프한다.
        private static string EscapeFilterValue(string sValue)
        {
            // A null or empty value is returned unchanged, so a filter built from it gets an empty
            // value.
            if (string.IsNullOrEmpty(sValue))
            {
                return sValue;
            }

            StringBuilder sbEscaped = new StringBuilder();

            // Backslash, asterisk, both parentheses and NUL each become a backslash followed by
            // two hex digits, so cell text cannot change the filter's structure. For example a*(b)
            // becomes a\2a\28b\29.
            foreach (char c in sValue)
            {
                switch (c)
                {
                    case '\\':
                        sbEscaped.Append("\\5c");
                        break;
                    case '*':
                        sbEscaped.Append("\\2a");
                        break;
                    case '(':
                        sbEscaped.Append("\\28");
                        break;
                    case ')':
                        sbEscaped.Append("\\29");
                        break;
                    case '\0':
                        sbEscaped.Append("\\00");
                        break;
                    default:
                        sbEscaped.Append(c);
                        break;
                }
            }

            return sbEscaped.ToString();
        }
    }
}
