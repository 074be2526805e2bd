/*
 * Copies directory entries of one server node into an Excel workbook, one worksheet per kind of
 * entry. Each public export queries the directory through the node's Ldap object and writes bold
 * header rows. It then writes one row per entry from its mostly optional attributes, reports
 * progress to the ExcelExportImport form, and turns any exception into a logged message box.
 * Worksheets are reached by Excel's default "SheetN" names, either an initial sheet or one added
 * just before the lookup, so the number and order of calls on one workbook decide which lookups
 * succeed. exportRegion chains the audio codec, video codec and codec policy sheets, handing
 * tag-to-name hashtables from the earlier sheets to the policy sheet. The private load helpers
 * read a single entry by a DN built from a tag and return one of its attributes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using System.Text;
using Npgsql;
using System.IO;
using System.Diagnostics;  


namespace weltedex.ui.util.excel.system
{    
	/// <summary>
	/// Export System
	/// </summary>
	public class ExportSystem
	{
        /// <summary>
        /// Sheet names given through oSheet.Name by the cluster, terminal, device pool, region,
        /// codec, codec policy, location and location group exports. Some also serve as text
        /// elsewhere: REGION heads column 6 of the device pool sheet, AUDIO_CODEC and VIDEO_CODEC
        /// head columns 3 and 4 of the policy sheet, and LOCATION labels the progress of both
        /// location exports.
        /// </summary>
        public const String CM_CLUSTER = "cm cluster";
        public const String DEVICE_POOL = "device pool";
        public const String LOCATION = "location";
        public const String REGION = "region";
        public const String CODEC_POLICY = "codec policy";
        public const String AUDIO_CODEC = "audio codec";
        public const String VIDEO_CODEC = "video codec";
        public const String CM_TERMINAL = "cm terminal";
        public const String LOCATION_GROUP = "location group";

        /// <summary>
        /// Assigned only in the constructor and read by every export and lookup helper to reach the
        /// directory, so one instance always works against the server of the node it was built
        /// with.
        /// </summary>
        private MenuNode m_oServerNode;

        /// <summary>
        /// All exports read from the directory of this node's DServer; the node must hold one.
        /// </summary>
        public ExportSystem(MenuNode oServerNode)
        {
            // The node is stored without a check. A node that lacks a usable server fails first
            // inside whichever export runs, and that method's catch reports it.
            m_oServerNode = oServerNode;
        }

        /// <summary>
        /// Fills and renames the default first sheet with one row per directory cluster. Errors are
        /// shown to the user and not rethrown.
        /// </summary>
        public void exportSmartDirectoryCluster(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The whole body, header writes included, runs inside this try. A failure at any row
            // stops the sheet there, and rows already written stay in the workbook.
            try
            {
                // The Start and End markers bracket the method in the debug log. When the catch
                // runs, the End marker is never printed, which shows that the export stopped
                // early.
                DebugView.Debug.println("################### exportSmartDirectoryCluster Start");

                // The workbook must still have its default "Sheet1"; it is renamed to "sd cluster"
                // below.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet1"];

                // Set Title
                oSheet.Cells[1, 1]  = "TagId";
                oSheet.Cells[1, 2]  = "Name";
                oSheet.Cells[1, 3]  = "Model";
                oSheet.Cells[1, 4]  = "Ip";
                oSheet.Cells[1, 5]  = "ControlPort";
                oSheet.Cells[1, 6]  = "Desc";
                oSheet.Cells[1, 7]  = "LoginId";
                oSheet.Cells[1, 8]  = "LoginPwd";
                oSheet.Cells[1, 9]  = "ServerPort";
                oSheet.Cells[1, 10] = "FTPId";
                oSheet.Cells[1, 11] = "FTPPwd";
                oSheet.Cells[1, 12] = "FTPPort";
                oSheet.Cells[1, 13] = "FTPPassiveMode";

                // A1:M1 covers exactly the 13 header columns. A new column needs both a header
                // cell above and a wider range here, or its header is left unbolded.
                oSheet.get_Range("A1", "M1").Font.Bold = true;
                // The sheet is renamed after its headers are set. From here on it is known only as
                // "sd cluster", and no other method in this class looks it up again.
                oSheet.Name = "sd cluster";

                // Counts written data rows from 0 and is incremented before each write, so the
                // first entry lands on sheet row 2, directly under the headers.
                int iRow = 0;
                String sTagId   = "";
                String sName    = "";
                String sModel   = "";
                String sXmlIp   = "";
                String sCtrPort = "";
                String sDesc    = "";
                String sDirId   = "";
                String sDirPwd  = "";
                String sSvrPort = "";
                String sFtpId   = "";
                String sFtpPwd  = "";
                String sFtpPort = "";
                String sFtpPassiveMode = "";

                //
                // Common PATH_GLOBAL
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=apocDirectory)",
                                           Common.GetSearchBaseDnText(Common.PATH_GLOBAL));
                // Only this export calls searchAllDirectory, while the rest call searchDirectory.
                // Rows follow the order of the returned list, and nothing is sorted.
                for (int n = 0; n < oDevices.Count; n++)
                {
                    // Every column value is cleared for each entry because the locals live outside
                    // the loop. Without this, an entry missing an attribute would repeat the
                    // previous entry's value in that column.
                    sTagId   = "";
                    sName    = "";
                    sModel   = "";
                    sXmlIp   = "";
                    sCtrPort = "";
                    sDesc    = "";
                    sDirId   = "";
                    sDirPwd  = "";
                    sSvrPort = "";
                    sFtpId   = "";
                    sFtpPwd  = "";
                    sFtpPort = "";
                    sFtpPassiveMode = "";
                    
                    iRow++;

                    // Each list element is cast to CLdapEntry. Any other element type throws
                    // InvalidCastException into the catch, which ends the sheet at this row.
                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // Every attribute here is optional. When the key is absent, the column keeps
                    // the empty string set at the top of the loop.
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
                     
                    if (oEntry.Attributes.ContainsKey("cn"))
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    if (oEntry.Attributes.ContainsKey("description"))
                        sDesc = ((CAttribute)oEntry.Attributes["description"]).Value;

                    if (oEntry.Attributes.ContainsKey("apatModel"))
                    {
                        string attrStrSplit = ((CAttribute)oEntry.Attributes["apatModel"]).Value;
                        // Split always yields at least one element, so modelID[0] exists even when
                        // the value has no comma. For "a=1,b=2", only "a=1" is passed on to the
                        // parser.
                        String[] modelID = attrStrSplit.Split(new Char[] { ',' });
                        // Only the part before the first comma of the model DN is parsed.
                        sModel = Common.GetParsedRdnValue(modelID[0]);
                    }
                    // apatDirPort fills the ServerPort column (9), while the ControlPort column
                    // (5) comes instead from ctrl.port inside apatProps.
                    if (oEntry.Attributes.ContainsKey("apatDirPort"))
                        sSvrPort = ((CAttribute)oEntry.Attributes["apatDirPort"]).Value;
                        

                    // apatProps is an '&'-separated list of key=value pairs; keys that are absent
                    // come back from the tokenizer as whatever GetKeyByValue returns for a miss.
                    if (oEntry.Attributes.ContainsKey("apatProps"))
                    {
                        string sProps = ((CAttribute)oEntry.Attributes["apatProps"]).Value;
                        // A new tokenizer is built for each entry from that entry's own apatProps
                        // text, with "&" separating the pairs.
                        CAttributeTokenizer oProps = new CAttributeTokenizer(sProps, "&");

                        // Each key is looked up by its exact name, with "=" splitting key from
                        // value. The Ip column (4) is filled from user.input.ip, not from an
                        // address attribute of the entry.
                        sCtrPort = oProps.GetKeyByValue("ctrl.port",  "=");
                        sDirId   = oProps.GetKeyByValue("dir.id",     "=");
                        sDirPwd  = oProps.GetKeyByValue("dir.pwd",    "=");
                        sFtpId   = oProps.GetKeyByValue("ftp.id",     "=");
                        sFtpPwd  = oProps.GetKeyByValue("ftp.pwd",    "=");
                        sFtpPort = oProps.GetKeyByValue("ftp.port",   "=");
                        sXmlIp   = oProps.GetKeyByValue("user.input.ip", "=");
                        sFtpPassiveMode = oProps.GetKeyByValue("ftp.passive", "=");
                    }

                    // Row 1 holds the headers, so data row iRow goes to sheet row iRow + 1.
                    oSheet.Cells[iRow + 1,  1]  = ExcelCommon.makeExcelTextData(sTagId);
                    // Only the TagId column goes through makeExcelTextData; this column and the
                    // ones after it receive the raw strings.
                    oSheet.Cells[iRow + 1,  2]  = sName;
                    oSheet.Cells[iRow + 1,  3]  = sModel;
                    oSheet.Cells[iRow + 1,  4]  = sXmlIp;
                    oSheet.Cells[iRow + 1,  5]  = sCtrPort;
                    oSheet.Cells[iRow + 1,  6]  = sDesc;
                    oSheet.Cells[iRow + 1,  7]  = sDirId;
                    oSheet.Cells[iRow + 1,  8]  = sDirPwd;
                    oSheet.Cells[iRow + 1,  9]  = sSvrPort;
                    oSheet.Cells[iRow + 1, 10]  = sFtpId;
                    oSheet.Cells[iRow + 1, 11]  = sFtpPwd;
                    oSheet.Cells[iRow + 1, 12]  = sFtpPort;
                    oSheet.Cells[iRow + 1, 13]  = sFtpPassiveMode;
                    
                    // Progress gets the total count, the 1-based position n + 1 and the entry's
                    // DN. With 40 entries, the last call reports 40 of 40.
                    oFrm.updateProgress("Data Export", "SD Cluster", oDevices.Count, n + 1, oEntry.getDn());
                }
                // Category progress is reported once, after the loop, and is skipped whenever the
                // catch takes over.
                oFrm.updateCategoryProgress("Export", "System");

                DebugView.Debug.println("################### exportSmartDirectoryCluster End");
            }
            catch (Exception e)
            {
                // The exception is logged and shown but not rethrown, so the method returns
                // normally to its caller after the message box.
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Fills the initial "Sheet2", renamed "sd preference", with one row per directory
        /// preference profile. The tags in apatDirList are turned into directory names and joined
        /// by "/". Errors are logged, shown and swallowed, as in the cluster sheet.
        /// </summary>
        public void exportSmartDirectoryPreference(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportSmartDirectoryPreference Start");

                // "Sheet2" must still exist under its default name, and it is renamed here.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet2"];

                // Set Title
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";
                oSheet.Cells[1, 4] = "Preference";
                // A1:D1 covers the four header columns written just above.
                oSheet.get_Range("A1", "D1").Font.Bold = true;
                oSheet.Name = "sd preference";
                // The row rule is the same as in the cluster sheet: iRow is incremented before the
                // write, so data starts on row 2.
                int iRow = 0;
                String sTagId = "";
                String sName = "";
                String sDesc = "";
                // One builder serves every row. It is emptied at the top of each pass instead of
                // being replaced.
                StringBuilder sProfiles = new StringBuilder();

                //
                // Common PATH_GLOBAL_PREF_PROFILE
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocDirPrefProfile)",
                                           Common.GetSearchBaseDnText(Common.PATH_GLOBAL_PREF_PROFILE));
                // Unlike the cluster sheet, this export uses searchDirectory, but its base still
                // goes through GetSearchBaseDnText.
                for (int n = 0; n < oDevices.Count; n++)
                {
                    sTagId = "";
                    sName = "";
                    sDesc = "";
                    // The builder is cleared for each entry so profiles do not carry over between
                    // rows.
                    sProfiles.Remove(0, sProfiles.Length);
                    iRow++;

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;

                    if (oEntry.Attributes.ContainsKey("cn"))
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    if (oEntry.Attributes.ContainsKey("description"))
                        sDesc = ((CAttribute)oEntry.Attributes["description"]).Value;

                    if (oEntry.Attributes.ContainsKey("apatDirList"))
                    {
                        // The raw apatDirList text holds the directory tags this profile refers
                        // to, in the order they are written to the cell.
                        string sAttr = ((CAttribute)oEntry.Attributes["apatDirList"]).Value;
                        // Each '&' token is a directory tag, resolved to its cn by
                        // loadSmartDirectory.
                        string[] sAttrTokens = sAttr.Split(new Char[] { '&'});

                        for (int nCnt = 0; nCnt < sAttrTokens.Length; nCnt++)
                        {
                            // Each token costs one directory read through loadSmartDirectory. A
                            // lookup failure is rethrown there and ends this sheet in the catch
                            // below, leaving earlier rows in place.
                            string sProfModel = loadSmartDirectory(sAttrTokens[nCnt]);
                            // Unresolved tags are dropped. The "/" is omitted only after the last
                            // token, so if the last token does not resolve, the text ends in "/".
                            // For tags a, b, x with x unknown, this gives "A/B/".
                            if (sProfModel != "")
                            {
                                if (nCnt == (sAttrTokens.Length - 1))
                                {
                                    sProfiles.Append(sProfModel);
                                }
                                else
                                {
                                    sProfiles.Append(sProfModel + "/");
                                }
                            }
                        }
                    }
                    oSheet.Cells[iRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2] = sName;
                    oSheet.Cells[iRow + 1, 3] = sDesc;
                    // ToString takes a copy of the builder's text, so clearing the builder for the
                    // next entry does not change this cell.
                    oSheet.Cells[iRow + 1, 4] = sProfiles.ToString();

                    // Progress is reported for every entry with its DN, including entries whose
                    // profile list resolved to nothing.
                    oFrm.updateProgress("Data Export", "SD Preference", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "System");

                DebugView.Debug.println("################### exportSmartDirectoryPreference End");
            }
            catch (Exception e)
            {
                // Handled like the cluster sheet: the error is logged and shown, and it is not
                // passed on to the caller.
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a worksheet expected under the default name "Sheet10", names it "device profile",
        /// and writes one row per device profile. Apart from tag, name and description, the 19
        /// remaining columns are pulled by key out of three '&amp;'-separated key=value attributes.
        /// Errors are logged, shown and not rethrown.
        /// </summary>
        public void exportDeviceProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportDeviceProfile Start");

                // A newly added sheet gets the next default name. "Sheet10" is found only if the
                // workbook's sheet counter reaches 10 at this call, so the call order across the
                // export methods must stay fixed.
                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet10"];

                // Set Title
                oSheet.Cells[1,  1] = "TagId";
                oSheet.Cells[1,  2] = "Name";
                oSheet.Cells[1,  3] = "Desc";
                oSheet.Cells[1,  4] = "FaxProtocol";
                oSheet.Cells[1,  5] = "FaxRate";
                oSheet.Cells[1,  6] = "DTMFRelayType";
                oSheet.Cells[1,  7] = "SidEnable";
                oSheet.Cells[1,  8] = "VadEnable";
                oSheet.Cells[1,  9] = "ComfortNoise";
                oSheet.Cells[1, 10] = "EchoCancel";
                oSheet.Cells[1, 11] = "G.711PacketInterval";
                oSheet.Cells[1, 12] = "G.726PacketInterval";
                oSheet.Cells[1, 13] = "G.723PacketInterval";
                oSheet.Cells[1, 14] = "G.729PacketInterval";
                oSheet.Cells[1, 15] = "RetryCount";
                oSheet.Cells[1, 16] = "RetryTimeout";
                oSheet.Cells[1, 17] = "InviteTimeout";
                oSheet.Cells[1, 18] = "RegisterTimeout";
                oSheet.Cells[1, 19] = "RegisterRetryTimeout";
                oSheet.Cells[1, 20] = "SSCPRetryCount";
                oSheet.Cells[1, 21] = "SSCPRetryTimeout";
                oSheet.Cells[1, 22] = "SSCPRegisterRetryTimeout";

                // A1:V1 spans the 22 header columns.
                oSheet.get_Range("A1", "V1").Font.Bold = true;
                oSheet.Name = "device profile";

                int iRow = 0;
                String sTagId = "";
                String sName = "";
                String sDesc = "";
                String sFaxProtocol = "";
                String sFaxRate = "";
                String sDTMFType = "";
                String sSidEnable = "";
                String sVadEnable = "";
                String sComfortNoise = "";
                String sEchoCancel = "";
                String sG711Interval = "";
                String sG726Interval = "";
                String sG723Interval = "";
                String sG729Interval = "";
                String sRegCount = "";
                String sRegRetryTimeout = "";
                String sInviteTimeout = "";
                String sRegisterTimeout = "";
                String sRegisterRetryTimeout = "";
                String sSscpRegRetryTimeout = "";
                String sSscpRetryCount = "";
                String sSscpRetryTimeout = "";

                //
                // Common PATH_DEVPROFILE
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocDevProfile)",
                                           Common.GetSearchBaseDnText(Common.PATH_DEVPROFILE));
                for (int n = 0; n < oDevices.Count; n++)
                {
                    // All 22 values are reset for each entry, so a profile lacking one of the
                    // three configuration attributes leaves that whole column group blank, not
                    // filled with the previous profile's values.
                    sTagId = "";
                    sName = "";
                    sDesc = "";
                    sFaxProtocol = "";
                    sFaxRate = "";
                    sDTMFType = "";
                    sSidEnable = "";
                    sVadEnable = "";
                    sComfortNoise = "";
                    sEchoCancel = "";
                    sG711Interval = "";
                    sG726Interval = "";
                    sG723Interval = "";
                    sG729Interval = "";
                    sRegCount = "";
                    sRegRetryTimeout = "";
                    sInviteTimeout = "";
                    sRegisterTimeout = "";
                    sRegisterRetryTimeout = "";
                    sSscpRetryCount = "";
                    sSscpRetryTimeout = "";
                    sSscpRegRetryTimeout = "";

                    iRow++;

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // Tag, name and description are plain single-valued attributes. Every other
                    // column comes from the tokenized configuration attributes below.
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;

                    if (oEntry.Attributes.ContainsKey("cn"))
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    if (oEntry.Attributes.ContainsKey("description"))
                        sDesc = ((CAttribute)oEntry.Attributes["description"]).Value;

                    // Each configuration attribute is an '&'-separated key=value list, read
                    // through CAttributeTokenizer.
                    if (oEntry.Attributes.ContainsKey("apatVoipGenConf"))
                    {
                        string sProps = ((CAttribute)oEntry.Attributes["apatVoipGenConf"]).Value;
                        // A separate tokenizer is created for each configuration attribute, so
                        // keys are looked up only inside the attribute they belong to. This is
                        // what lets the SSCP block reuse the UA key names without picking up UA
                        // values.
                        CAttributeTokenizer oProps = new CAttributeTokenizer(sProps, "&");

                        sFaxProtocol = oProps.GetKeyByValue("fax.protocol"       , "=");
                        sFaxRate     = oProps.GetKeyByValue("fax.rate"           , "=");
                        // The key names and the headers differ: dtmf.relay fills DTMFRelayType (6)
                        // and comfort.enable fills ComfortNoise (9). Match columns by this list,
                        // not by spelling.
                        sDTMFType    = oProps.GetKeyByValue("dtmf.relay"         , "=");
                        sSidEnable   = oProps.GetKeyByValue("sid.enable"         , "=");
                        sVadEnable   = oProps.GetKeyByValue("vad.enable"         , "=");
                        sComfortNoise= oProps.GetKeyByValue("comfort.enable"     , "=");
                        sEchoCancel  = oProps.GetKeyByValue("echo.cancel"        , "=");
                        sG711Interval= oProps.GetKeyByValue("packet.g711.interval", "=");
                        sG726Interval= oProps.GetKeyByValue("packet.g726.interval", "=");
                        // The key is packet.g7231.interval, and its value goes to the
                        // G.723PacketInterval column (13).
                        sG723Interval= oProps.GetKeyByValue("packet.g7231.interval", "=");
                        sG729Interval= oProps.GetKeyByValue("packet.g729.interval", "=");
                    }
                    if (oEntry.Attributes.ContainsKey("apatVoipUaConf"))
                    {
                        string sProps = ((CAttribute)oEntry.Attributes["apatVoipUaConf"]).Value;
                        CAttributeTokenizer oProps = new CAttributeTokenizer(sProps, "&");

                        // sRegCount holds retry.count and sRegRetryTimeout holds retry.timeout,
                        // and they are written to columns 15 and 16. reg.timeout and
                        // reg.retry.timeout go to columns 18 and 19.
                        sRegCount        = oProps.GetKeyByValue("retry.count"   , "=");
                        sRegRetryTimeout = oProps.GetKeyByValue("retry.timeout" , "=");
                        sInviteTimeout   = oProps.GetKeyByValue("invite.timeout", "=");
                        sRegisterTimeout = oProps.GetKeyByValue("reg.timeout"   , "=");
                        sRegisterRetryTimeout = oProps.GetKeyByValue("reg.retry.timeout", "=");
                    }

                    // The SSCP client configuration reuses the key names retry.count,
                    // retry.timeout and reg.retry.timeout, but fills the separate SSCP columns 20
                    // to 22.
                    if (oEntry.Attributes.ContainsKey("apatSscpClientConf"))
                    {
                        string sProps = ((CAttribute)oEntry.Attributes["apatSscpClientConf"]).Value;
                        CAttributeTokenizer oProps = new CAttributeTokenizer(sProps, "&");

                        // The three SSCP values are read in a different order from their columns:
                        // reg.retry.timeout ends up in column 22, retry.count in column 20 and
                        // retry.timeout in column 21.
                        sSscpRegRetryTimeout = oProps.GetKeyByValue("reg.retry.timeout", "=");
                        sSscpRetryCount = oProps.GetKeyByValue("retry.count", "=");
                        sSscpRetryTimeout = oProps.GetKeyByValue("retry.timeout", "=");
                    }

                    oSheet.Cells[iRow + 1,  1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1,  2] = sName;
                    oSheet.Cells[iRow + 1,  3] = sDesc;
                    oSheet.Cells[iRow + 1,  4] = sFaxProtocol;
                    oSheet.Cells[iRow + 1,  5] = sFaxRate;
                    oSheet.Cells[iRow + 1,  6] = sDTMFType;
                    oSheet.Cells[iRow + 1,  7] = sSidEnable;
                    oSheet.Cells[iRow + 1,  8] = sVadEnable;
                    oSheet.Cells[iRow + 1,  9] = sComfortNoise;
                    oSheet.Cells[iRow + 1, 10] = sEchoCancel;
                    oSheet.Cells[iRow + 1, 11] = sG711Interval;
                    oSheet.Cells[iRow + 1, 12] = sG726Interval;
                    oSheet.Cells[iRow + 1, 13] = sG723Interval;    
                    oSheet.Cells[iRow + 1, 14] = sG729Interval;
                    oSheet.Cells[iRow + 1, 15] = sRegCount;
                    oSheet.Cells[iRow + 1, 16] = sRegRetryTimeout;
                    oSheet.Cells[iRow + 1, 17] = sInviteTimeout;    
                    oSheet.Cells[iRow + 1, 18] = sRegisterTimeout;
                    oSheet.Cells[iRow + 1, 19] = sRegisterRetryTimeout;

                    // Columns 20 to 22 are the only ones fed from apatSscpClientConf. They stay
                    // blank for a profile without that attribute.
                    oSheet.Cells[iRow + 1, 20] = sSscpRetryCount;
                    oSheet.Cells[iRow + 1, 21] = sSscpRetryTimeout;     
                    oSheet.Cells[iRow + 1, 22] = sSscpRegRetryTimeout;
                  
                    // Progress names each profile by its DN, with one call per profile.
                    oFrm.updateProgress("Data Export", "Device Profile", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "System");

                DebugView.Debug.println("################### exportDeviceProfile End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Fills the initial "Sheet3" as "cm preference" with one row per call manager preference
        /// profile, and turns the cmatCmList tags into names joined by "/". Errors are logged,
        /// shown and swallowed.
        /// </summary>
        public void exportCallManagerPreference(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportCallManagerPreference Start");

                // Like the two directory preference sheets, this one reuses an initial workbook
                // sheet instead of adding a new one, so it adds nothing to the sheet numbering.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet3"];

                // Set Title
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";
                oSheet.Cells[1, 4] = "Preference";
                // A1:D1 covers the four headers.
                oSheet.get_Range("A1", "D1").Font.Bold = true;
                oSheet.Name = "cm preference";
                int iRow = 0;
                String sTagId = "";
                String sName = "";
                String sDesc = "";
                StringBuilder sProfiles = new StringBuilder();

                //
                // Common PATH_PREFERENCE_PROFILES
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPrefProfile)",
                                           Common.GetSearchBaseDnText(Common.PATH_PREFERENCE_PROFILES));
                // Each pass clears all four row values, including the shared profile builder,
                // before the entry is read.
                for (int n = 0; n < oDevices.Count; n++)
                {
                    sTagId = "";
                    sName = "";
                    sDesc = "";
                    sProfiles.Remove(0, sProfiles.Length);
                    iRow++;

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // The tag comes from cmatTag here, whereas both directory sheets read apatTag.
                    if (oEntry.Attributes.ContainsKey("cmatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;

                    if (oEntry.Attributes.ContainsKey("cn"))
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    if (oEntry.Attributes.ContainsKey("description"))
                        sDesc = ((CAttribute)oEntry.Attributes["description"]).Value;

                    // cmatCmList holds '&'-separated tags, and each is looked up on its own, at a
                    // cost of one directory read per tag.
                    if (oEntry.Attributes.ContainsKey("cmatCmList"))
                    {
                        string sAttr = ((CAttribute)oEntry.Attributes["cmatCmList"]).Value;
                        // Split keeps empty pieces, so "a&&b" gives three tokens with an empty
                        // middle one, and each of the three is still passed to the lookup.
                        string[] sAttrTokens = sAttr.Split(new Char[] { '&' });

                        for (int nCnt = 0; nCnt < sAttrTokens.Length; nCnt++)
                        {
                            // Tags are resolved under PATH_DEVICES, with the same separator rule
                            // as the directory preference sheet.
                            string sProfModel = loadCmProfileList(sAttrTokens[nCnt]);
                            if (sProfModel != "")
                            {
                                if (nCnt == (sAttrTokens.Length - 1))
                                {
                                    sProfiles.Append(sProfModel);
                                }
                                else
                                {
                                    sProfiles.Append(sProfModel + "/");
                                }
                            }
                        }
                    }
                    oSheet.Cells[iRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2] = sName;
                    oSheet.Cells[iRow + 1, 3] = sDesc;
                    oSheet.Cells[iRow + 1, 4] = sProfiles.ToString();

                    // One progress call is made per profile, labelled with its DN.
                    oFrm.updateProgress("Data Export", "CM Preference", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "System");

                DebugView.Debug.println("################### exportCallManagerPreference End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }
        

        /// <summary>
        /// Adds a sheet expected as "Sheet62", names it "soho cm device", and writes one row per
        /// matching device or unit under PATH_DEVICES. Pool, location and profile tags become names
        /// through extra lookups, multi-valued attributes are joined with "/", and reference DNs
        /// are passed through GetRdnValue. Errors are logged, shown and swallowed.
        /// </summary>
        public void exportIPNEXTSOHODevice(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportIPNEXTSohoDevice Start");

                // The same rule applies: "Sheet62" must be the name Excel gives to this added
                // sheet.
                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet62"];

                // Set Title
                oSheet.Cells[1, 1]  = "TagId";
                oSheet.Cells[1, 2]  = "Name";
                oSheet.Cells[1, 3]  = "Model";
                oSheet.Cells[1, 4]  = "Description";
                oSheet.Cells[1, 5]  = "IPAddress";
                oSheet.Cells[1, 6]  = "IPv6Address";
                oSheet.Cells[1, 7]  = "ModelType";
                oSheet.Cells[1, 8]  = "SignalingPort";
                oSheet.Cells[1, 9]  = "DevicePool";
                oSheet.Cells[1, 10] = "Location";
                oSheet.Cells[1, 11] = "DeviceProfile";
                oSheet.Cells[1, 12] = "AutoRegistration";
                oSheet.Cells[1, 13] = "MacAddress";
                oSheet.Cells[1, 14] = "SscpStatus";
                oSheet.Cells[1, 15] = "APOSVersion";
                oSheet.Cells[1, 16] = "CallManagerProps";
                oSheet.Cells[1, 17] = "apatNetDomain";
                oSheet.Cells[1, 18] = "CallManagerTagId";
                oSheet.Cells[1, 19] = "ConferenceTagId";
                oSheet.Cells[1, 20] = "MessengerTagId";
                oSheet.Cells[1, 21] = "MediaServerTagId";
                oSheet.Cells[1, 22] = "UMSServerTagId";
                oSheet.Cells[1, 23] = "RTPProxyTagId";
                oSheet.Cells[1, 24] = "MessengerProps";
                oSheet.Cells[1, 25] = "MediaServerProps";
                oSheet.Cells[1, 26] = "UMSServerProps";
                oSheet.Cells[1, 27] = "RTPProxyProps";

                // A1:AA1 covers all 27 header columns.
                oSheet.get_Range("A1", "AA1").Font.Bold = true;

                oSheet.Name = "soho cm device";

                int iRow = 0;
                String sTagid = "";
                String sName = "";
                String sModel = "";
                String sDesc = "";
                String sIpAddr = "";
                String sIp6Addr = "";
                // sModelT and sNetDomain are builders because their attributes are multi-valued
                // and are joined one value at a time.
                StringBuilder sModelT = new StringBuilder();
                String sSigPort = "";
                String sDevicePool = "";
                String sLocation = "";
                String sProfile = "";
                String sAutoReg = "";
                String sMac = "";
                String sSscpStatus = "";
                String sVersion = "";
                String sProps = "";
                StringBuilder sNetDomain = new StringBuilder();
                String sCallmanagerID = "";
                String sConferenceID = "";
                String sMessengerID = "";
                String sMediaserverID = "";
                String sUmsserverID = "";
                String sRtpProxyID = "";
                String sMessangerProps = "";
                String sMediaserverProps = "";
                String sUmsserverProps = "";
                String sRtpProxyProps = "";

                // The filter below matches apocDevice entries whose apatModelT is 1, or cmocUnit
                // entries whose ou is neither bell nor devicepool. The literal 1 is concatenated
                // in, which produces "(apatModelT=1)".
                string strAll;

                //
                // Common PATH_DEVICES
                //
                strAll = "(|(&(objectClass=apocDevice)(apatModelT=" + 1 + "))(&(objectClass=cmocUnit)(!(ou=bell))(!(ou=devicepool))))";
                
                // The base is passed without GetSearchBaseDnText, unlike the other device
                // searches.
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strAll, Common.PATH_DEVICES);
                 
                // Skipped entries make no progress call, yet later calls still pass n + 1.
                // Progress can therefore reach oDevices.Count while the sheet holds fewer rows
                // than that.
                for (int n = 0; n < oDevices.Count; n++)
                {
                    // Every value, including both builders, is reset before the type check, so a
                    // skipped entry leaves nothing behind for the next one.
                    sTagid = "";
                    sName = "";
                    sModel = "";
                    sDesc = "";
                    sIpAddr = "";
                    sIp6Addr = "";
                    // The builders are reused across rows, so they are emptied instead of
                    // reallocated.
                    sModelT.Remove(0, sModelT.Length);
                    sSigPort = "";
                    sDevicePool = "";
                    sLocation = "";
                    sProfile = "";
                    sAutoReg = "";
                    sMac = "";
                    sSscpStatus = "";
                    sVersion = "";
                    sProps = "";
                    sNetDomain.Remove(0, sNetDomain.Length);
                    sCallmanagerID = "";
                    sConferenceID = "";
                    sMessengerID = "";
                    sMediaserverID = "";
                    sUmsserverID = "";
                    sRtpProxyID = "";
                    sMessangerProps = "";
                    sMediaserverProps = "";
                    sUmsserverProps = "";
                    sRtpProxyProps = "";

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // Entries of type 1 are skipped before iRow is incremented, so they leave no
                    // blank rows.
                    if (oEntry.getEntryType() == 1)
                    {
                        continue;
                    }

                    iRow++;

                    // tag
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagid = ((CAttribute)oEntry.Attributes["apatTag"]).Value;

                    // name
                    if (oEntry.Attributes.ContainsKey("cn"))
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    // model
                    if (oEntry.Attributes.ContainsKey("apatModel"))
                        sModel = ((CAttribute)oEntry.Attributes["apatModel"]).Value;

                    // description
                    if (oEntry.Attributes.ContainsKey("description"))
                        sDesc = ((CAttribute)oEntry.Attributes["description"]).Value;

                    // ip
                    if (oEntry.Attributes.ContainsKey("apatIpAddress"))
                        sIpAddr = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;

                    // ip6
                    if (oEntry.Attributes.ContainsKey("apatIp6Address"))
                        sIp6Addr = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;

                    // model type
                    if (oEntry.Attributes.ContainsKey("apatModelT"))
                    {
                        // A multi-valued attribute is joined with "/"; for values 1 and 3, this
                        // gives "1/3".
                        ArrayList oMts = ((CAttribute)oEntry.Attributes["apatModelT"]).getValues();

                        for (int nCnt = 0; nCnt < oMts.Count; nCnt++)
                        {
                            // Each value is converted with ToString before joining, since
                            // getValues returns an untyped ArrayList.
                            String sModelType = oMts[nCnt].ToString();
                            // The separator test looks at the builder, not at nCnt. The builder
                            // was emptied at the top of the loop, so the first value of each entry
                            // is written without a leading "/".
                            if (sModelT.Length == 0)
                            {
                                sModelT.Append(sModelType);
                            }
                            else
                            {
                                sModelT.Append("/" + sModelType);
                            }
                        }
                    }

                    // port
                    if (oEntry.Attributes.ContainsKey("apatSigPort"))
                        sSigPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;

                    // device pool
                    if (oEntry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        // The stored pool id is a tag, not a name. It is kept only for the lookup
                        // that follows.
                        string sDeviceID = ((CAttribute)oEntry.Attributes["apatDevicePoolId"]).Value;
                        // The stored pool tag is resolved to the pool's cn under PATH_DEVICE_POOL;
                        // the sheet shows the name, not the tag.
                        sDevicePool = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "apatTag", sDeviceID,
                                                                 "cn", Common.PATH_DEVICE_POOL);
                    }

                    // location
                    if (oEntry.Attributes.ContainsKey("apatLocationId"))
                    {
                        string sLocationID = ((CAttribute)oEntry.Attributes["apatLocationId"]).Value;
                        // Location and profile use the same tag-to-cn lookup, each under its own
                        // subtree, so one device row can cost up to three extra directory reads.
                        sLocation = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "apatTag", sLocationID,
                                                               "cn", Common.PATH_LOCATIONS);
                    }
                        
                    // profile
                    if (oEntry.Attributes.ContainsKey("apatDevProfileId"))
                    { 
                        string sProfileID = ((CAttribute)oEntry.Attributes["apatDevProfileId"]).Value;
                        // Profiles are matched by apatTag under PATH_DEVPROFILE, the subtree that
                        // the device profile sheet exports.
                        sProfile = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "apatTag", sProfileID,
                                                              "cn", Common.PATH_DEVPROFILE);
                    }
                        
                    // auto registration 
                    if (oEntry.Attributes.ContainsKey("apatRegT"))
                        sAutoReg = ((CAttribute)oEntry.Attributes["apatRegT"]).Value;
                   
                    // mac 
                    if (oEntry.Attributes.ContainsKey("apatMac"))
                        sMac = ((CAttribute)oEntry.Attributes["apatMac"]).Value;
                        
                    // sscp status 
                    if (oEntry.Attributes.ContainsKey("apatSscpStatus"))
                        sSscpStatus = ((CAttribute)oEntry.Attributes["apatSscpStatus"]).Value;

                    // apaos version properties
                    if (oEntry.Attributes.ContainsKey("apatVersion"))
                        sVersion = ((CAttribute)oEntry.Attributes["apatVersion"]).Value;
                      
                    // properties
                    if (oEntry.Attributes.ContainsKey("apatProps"))
                        sProps = ((CAttribute)oEntry.Attributes["apatProps"]).Value;

                    // net domain
                    if (oEntry.Attributes.ContainsKey("apatNetDomain"))
                    {
                        ArrayList oMts = ((CAttribute)oEntry.Attributes["apatNetDomain"]).getValues();

                        for (int nCnt = 0; nCnt < oMts.Count; nCnt++)
                        {
                            // sModelType is only the loop temporary here. For domain values d1 and
                            // d2, the cell reads "d1/d2".
                            String sModelType = oMts[nCnt].ToString();
                            if (sNetDomain.Length == 0)
                            {
                                sNetDomain.Append(sModelType);
                            }
                            else
                            {
                                sNetDomain.Append("/" + sModelType);
                            }
                        }
                    }

                    // callmanager tagid
                    if (oEntry.Attributes.ContainsKey("cmatCmProfileRef"))
                    {
                        string sCmtagId = ((CAttribute)oEntry.Attributes["cmatCmProfileRef"]).Value;
                        // Each of the six *ProfileRef attributes is passed through
                        // Common.GetRdnValue, and the results fill columns 18 to 23.
                        sCallmanagerID = Common.GetRdnValue(sCmtagId);
                    }
                        
                    // conference tagid
                    if (oEntry.Attributes.ContainsKey("confatProfileRef"))
                    {
                        string sConTagId = ((CAttribute)oEntry.Attributes["confatProfileRef"]).Value;
                        sConferenceID = Common.GetRdnValue(sConTagId);
                    }

                    // messenger tagid
                    if (oEntry.Attributes.ContainsKey("psatProfileRef"))
                    {
                        string sPsTagId = ((CAttribute)oEntry.Attributes["psatProfileRef"]).Value;
                        sMessengerID = Common.GetRdnValue(sPsTagId);
                    }

                    // mediaserver tagid
                    if (oEntry.Attributes.ContainsKey("mdatProfileRef"))
                    {
                        string sMdTagid = ((CAttribute)oEntry.Attributes["mdatProfileRef"]).Value;
                        sMediaserverID = Common.GetRdnValue(sMdTagid);
                    }

                    // umsserver tagid
                    if (oEntry.Attributes.ContainsKey("umatProfileRef"))
                    {
                        string sUmTagid = ((CAttribute)oEntry.Attributes["umatProfileRef"]).Value;
                        sUmsserverID = Common.GetRdnValue(sUmTagid);
                    }

                    // rtpproxy tagid
                    if (oEntry.Attributes.ContainsKey("rpatProfileRef"))
                    {
                        string sRpTagid = ((CAttribute)oEntry.Attributes["rpatProfileRef"]).Value;
                        sRtpProxyID = Common.GetRdnValue(sRpTagid);
                    }

                    // messenger properties
                    if (oEntry.Attributes.ContainsKey("msatProps"))
                        sMessangerProps = ((CAttribute)oEntry.Attributes["msatProps"]).Value;

                    // mediaserver properties
                    if (oEntry.Attributes.ContainsKey("mdatProps"))
                        sMediaserverProps = ((CAttribute)oEntry.Attributes["mdatProps"]).Value;

                    // umsserver properties
                    if (oEntry.Attributes.ContainsKey("umatProps"))
                        sUmsserverProps = ((CAttribute)oEntry.Attributes["umatProps"]).Value;

                    // rtpproxy properties
                    if (oEntry.Attributes.ContainsKey("rpatProps"))
                        sRtpProxyProps = ((CAttribute)oEntry.Attributes["rpatProps"]).Value;

                    // The column order is identity and addresses, then lookups and raw status
                    // fields, then the six reference ids, and finally the four raw property
                    // strings in columns 24 to 27.
                    oSheet.Cells[iRow + 1, 1]  = ExcelCommon.makeExcelTextData(sTagid);
                    oSheet.Cells[iRow + 1, 2]  = sName;
                    // Column 3 holds apatModel exactly as stored, unlike the cluster sheet, which
                    // passes it through GetParsedRdnValue.
                    oSheet.Cells[iRow + 1, 3]  = sModel;
                    oSheet.Cells[iRow + 1, 4]  = sDesc;
                    oSheet.Cells[iRow + 1, 5]  = sIpAddr;
                    oSheet.Cells[iRow + 1, 6]  = sIp6Addr;
                    oSheet.Cells[iRow + 1, 7]  = sModelT.ToString();
                    oSheet.Cells[iRow + 1, 8]  = sSigPort;
                    oSheet.Cells[iRow + 1, 9]  = sDevicePool;
                    oSheet.Cells[iRow + 1, 10] = sLocation;
                    oSheet.Cells[iRow + 1, 11] = sProfile;
                    oSheet.Cells[iRow + 1, 12] = sAutoReg;
                    oSheet.Cells[iRow + 1, 13] = sMac;
                    oSheet.Cells[iRow + 1, 14] = sSscpStatus;
                    oSheet.Cells[iRow + 1, 15] = sVersion;
                    oSheet.Cells[iRow + 1, 16] = sProps;
                    oSheet.Cells[iRow + 1, 17] = sNetDomain.ToString();
                    // The six reference ids go through makeExcelTextData like the TagId column,
                    // while the property strings after them are written raw.
                    oSheet.Cells[iRow + 1, 18] = ExcelCommon.makeExcelTextData(sCallmanagerID);
                    oSheet.Cells[iRow + 1, 19] = ExcelCommon.makeExcelTextData(sConferenceID);
                    oSheet.Cells[iRow + 1, 20] = ExcelCommon.makeExcelTextData(sMessengerID);
                    oSheet.Cells[iRow + 1, 21] = ExcelCommon.makeExcelTextData(sMediaserverID);
                    oSheet.Cells[iRow + 1, 22] = ExcelCommon.makeExcelTextData(sUmsserverID);
                    oSheet.Cells[iRow + 1, 23] = ExcelCommon.makeExcelTextData(sRtpProxyID);
                    oSheet.Cells[iRow + 1, 24] = sMessangerProps;
                    oSheet.Cells[iRow + 1, 25] = sMediaserverProps;
                    oSheet.Cells[iRow + 1, 26] = sUmsserverProps;
                    oSheet.Cells[iRow + 1, 27] = sRtpProxyProps;

                    // Progress is labelled IPNEXTSohoDevice and names each written entry by its
                    // DN.
                    oFrm.updateProgress("Data Export", "IPNEXTSohoDevice", oDevices.Count, n + 1, oEntry.getDn());
                }
                // This sheet reports its category as "Messenger", as do all the SOHO sheets below.
                oFrm.updateCategoryProgress("Export", "Messenger");

                DebugView.Debug.println("################### exportIPNEXTSohoDevice End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a sheet expected as "Sheet63", names it "soho cm terminal", and writes one row per
        /// terminal entry under PATH_CM_TERMINAL. Attributes are copied as stored, and cmatOwner is
        /// passed through GetRdnValue. Errors are logged, shown and swallowed.
        /// </summary>
        public void exportIPNEXTSOHOCmTerminal(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportIPNEXTSOHOCmTerminal Start");

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // The lookup finds the sheet only if Excel names it "Sheet63", so the call order
                // across exports must keep that true.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet63"];

                // Set Title
                oSheet.Cells[1, 1]  = "TagId";
                oSheet.Cells[1, 2]  = "SipPort";
                oSheet.Cells[1, 3]  = "MacAddress";
                oSheet.Cells[1, 4]  = "UseKeepAlive";
                oSheet.Cells[1, 5]  = "IsEnable";
                oSheet.Cells[1, 6]  = "NetworkDomainName";
                oSheet.Cells[1, 7]  = "IsInDomain";
                oSheet.Cells[1, 8]  = "AutoRegistration";
                oSheet.Cells[1, 9]  = "Version";
                oSheet.Cells[1, 10] = "IpAddress";
                oSheet.Cells[1, 11] = "NetworkProtocal";
                oSheet.Cells[1, 12] = "TerminalType";
                oSheet.Cells[1, 13] = "UserInputIp";
                oSheet.Cells[1, 14] = "TerminalState";
                oSheet.Cells[1, 15] = "CallManagerTagId";

                // A1:O1 covers the 15 header columns.
                oSheet.get_Range("A1", "O1").Font.Bold = true;

                oSheet.Name = "soho cm terminal";

                int iRow = 0;
                String sTagId = "";
                String sSipPort = "";
                String sMac = "";
                String sUseKeepAlive = "";
                String sIsEnable = "";
                String sNetDomainName = "";
                String sIsInDomain = "";
                String sAutoRegistration = "";
                String sVersion = "";
                String sIpAddress = "";
                String sNetworkProtocol = "";
                String sTerminalType = "";
                String sUserInputID = "";
                String sTerminalState = "";
                string sCallmanagerID = "";

                //
                // Common PATH_CM_TERMINAL
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocTerminal)",
                                           Common.PATH_CM_TERMINAL);
                // The search base is PATH_CM_TERMINAL as given, without GetSearchBaseDnText.
                for (int n = 0; n < oDevices.Count; n++)
                {
                    // All 15 values are reset for each terminal, so absent attributes leave blank
                    // cells.
                    sTagId = "";
                    sSipPort = "";
                    sMac     = "";
                    sUseKeepAlive  = "";
                    sIsEnable = "";
                    sNetDomainName = "";
                    sIsInDomain    = "";
                    sAutoRegistration = "";
                    sVersion   = "";
                    sIpAddress = "";
                    sNetworkProtocol = "";
                    sTerminalType    = "";
                    sUserInputID     = "";
                    sTerminalState   = "";
                    sCallmanagerID   = "";

                    iRow++;

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    if (oEntry.Attributes.ContainsKey("cmatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSipPort"))
                        sSipPort = ((CAttribute)oEntry.Attributes["cmatSipPort"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatMac"))
                        sMac = ((CAttribute)oEntry.Attributes["cmatMac"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatUseKeepAlive"))
                        sUseKeepAlive = ((CAttribute)oEntry.Attributes["cmatUseKeepAlive"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatIsEnable"))
                        sIsEnable = ((CAttribute)oEntry.Attributes["cmatIsEnable"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatNetDomainName"))
                        sNetDomainName = ((CAttribute)oEntry.Attributes["cmatNetDomainName"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatIsInDomain"))
                        sIsInDomain = ((CAttribute)oEntry.Attributes["cmatIsInDomain"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatRegT"))
                        sAutoRegistration = ((CAttribute)oEntry.Attributes["cmatRegT"]).Value;

                    // apatVersion is the only apat attribute read for terminals. All the other
                    // columns come from cmat attributes.
                    if (oEntry.Attributes.ContainsKey("apatVersion"))
                        sVersion = ((CAttribute)oEntry.Attributes["apatVersion"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatIp"))
                        sIpAddress = ((CAttribute)oEntry.Attributes["cmatIp"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatNetProtocolT"))
                        sNetworkProtocol = ((CAttribute)oEntry.Attributes["cmatNetProtocolT"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatTerminalT"))
                        sTerminalType = ((CAttribute)oEntry.Attributes["cmatTerminalT"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatUserInputIp"))
                        sUserInputID = ((CAttribute)oEntry.Attributes["cmatUserInputIp"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatTerminalState"))
                        sTerminalState = ((CAttribute)oEntry.Attributes["cmatTerminalState"]).Value;

                    // The owning call manager is written as the RDN value of the cmatOwner DN.
                    if (oEntry.Attributes.ContainsKey("cmatOwner"))
                    {
                        string sOwner = ((CAttribute)oEntry.Attributes["cmatOwner"]).Value;
                        sCallmanagerID = Common.GetRdnValue(sOwner);
                    }
                   
                    oSheet.Cells[iRow + 1, 1]  = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2]  = sSipPort;
                    oSheet.Cells[iRow + 1, 3]  = sMac;
                    oSheet.Cells[iRow + 1, 4]  = sUseKeepAlive;
                    oSheet.Cells[iRow + 1, 5]  = sIsEnable;
                    oSheet.Cells[iRow + 1, 6]  = sNetDomainName;
                    oSheet.Cells[iRow + 1, 7]  = sIsInDomain;
                    oSheet.Cells[iRow + 1, 8]  = sAutoRegistration;
                    oSheet.Cells[iRow + 1, 9]  = sVersion;
                    oSheet.Cells[iRow + 1, 10] = sIpAddress;
                    oSheet.Cells[iRow + 1, 11] = sNetworkProtocol;
                    oSheet.Cells[iRow + 1, 12] = sTerminalType;
                    oSheet.Cells[iRow + 1, 13] = sUserInputID;
                    oSheet.Cells[iRow + 1, 14] = sTerminalState;
                    // The owner id is written raw here, while the SOHO device sheet wraps its
                    // reference ids in makeExcelTextData.
                    oSheet.Cells[iRow + 1, 15] = sCallmanagerID;
                
                    oFrm.updateProgress("Data Export", "IPNEXTSOHOCmTerminal", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "Messenger");

                DebugView.Debug.println("################### exportIPNEXTSOHOCmTerminal End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a sheet expected as "Sheet64", names it "soho cm profile", and writes one row per
        /// call manager profile under PATH_CM_PROFILES. Most columns are attribute values copied as
        /// stored, and only apatOwner is transformed, through GetRdnValue. Errors are logged, shown
        /// and swallowed.
        /// </summary>
        public void exportIPNEXTSOHOCmProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportIPNEXTSOHOCmProfile Start");

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet64"];

                // Set Title
                oSheet.Cells[1, 1]  = "TagId";
                oSheet.Cells[1, 2]  = "Name";
                oSheet.Cells[1, 3]  = "SipPort";
                oSheet.Cells[1, 4]  = "TimeoutInfo";
                oSheet.Cells[1, 5]  = "AgentInfo";
                oSheet.Cells[1, 6]  = "LACTime";
                oSheet.Cells[1, 7]  = "UpdateTimeout";
                oSheet.Cells[1, 8]  = "Props";
                oSheet.Cells[1, 9]  = "Description";
                oSheet.Cells[1, 10] = "DefaultLanguage";
                oSheet.Cells[1, 11] = "SupportedLanguage";
                oSheet.Cells[1, 12] = "IpAddress";
                oSheet.Cells[1, 13] = "MacAddress";
                oSheet.Cells[1, 14] = "BellSet";
                oSheet.Cells[1, 15] = "CIDShowType";
                oSheet.Cells[1, 16] = "SscpPort";
                oSheet.Cells[1, 17] = "TerminalTagId";
                oSheet.Cells[1, 18] = "TerinalIdList";
                oSheet.Cells[1, 19] = "SipConfiguration";
                oSheet.Cells[1, 20] = "SscpConfiguration";
                oSheet.Cells[1, 21] = "CmConfiguration";
                oSheet.Cells[1, 22] = "ServiceEnable";
                oSheet.Cells[1, 23] = "SscpStatus";
                oSheet.Cells[1, 24] = "SignalingPort";
                oSheet.Cells[1, 25] = "CallManagerTagId";

                // A1:Y1 covers the 25 header columns.
                oSheet.get_Range("A1", "Y1").Font.Bold = true;

                oSheet.Name = "soho cm profile";

                int iRow = 0;
                String sTagId = "";
                String sName = "";
                String sSipPort = "";
                String sTimeoutInfo = "";
                String sAgentInfo = "";
                String sLACTime = "";
                String sUpdateTimeout = "";
                String sProps = "";
                String sDesc = "";
                String sDefaultLang = "";
                String sSuportedLang = "";
                String sIpAddress = "";
                String sMacAddress = "";
                String sBellID = "";
                String sCidShowT = "";
                String sSscpPort = "";
                String sTerminalTagId = "";
                String sTerminalIdList = "";
                String sSipConfiguration = "";
                String sSscpConfiguration = "";
                String sCmConfiguration = "";
                String sServiceEnable = "";
                String sSscpStatus = "";
                String sSigPort = "";
                string sCmTagId = "";

                //
                // Common PATH_CM_PROFILES
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCmProfile)",
                                           Common.PATH_CM_PROFILES);
                // This search covers the same class and subtree as the profile list of
                // exportCMcluster, which writes those profiles in its own two-sheet layout.
                for (int n = 0; n < oDevices.Count; n++)
                {
                    sTagId = "";
                    sName = "";
                    sSipPort = "";
                    sTimeoutInfo = "";
                    sAgentInfo = "";
                    sLACTime = "";
                    sUpdateTimeout = "";
                    sProps    = "";
                    sDesc = "";
                    sDefaultLang = "";
                    sSuportedLang = "";
                    sIpAddress = "";
                    sMacAddress = "";
                    sBellID = "";
                    sCidShowT = "";
                    sSscpPort = "";
                    sTerminalTagId = "";
                    sTerminalIdList = "";
                    sSipConfiguration = "";
                    sSscpConfiguration = "";
                    sCmConfiguration = "";
                    sServiceEnable = "";
                    sSscpStatus = "";
                    sSigPort = "";
                    sCmTagId = "";

                    iRow++;

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // Keyed on apatTag, like exportCMcluster's cluster sheet, whose terminal sheet
                    // uses the cmatTag of the same entries.
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;

                    if (oEntry.Attributes.ContainsKey("cn"))
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSipPort"))
                        sSipPort = ((CAttribute)oEntry.Attributes["cmatSipPort"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatTimeoutInfo"))
                        sTimeoutInfo = ((CAttribute)oEntry.Attributes["cmatTimeoutInfo"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatAgentInfo"))
                        sAgentInfo = ((CAttribute)oEntry.Attributes["cmatAgentInfo"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatLACTime"))
                        sLACTime = ((CAttribute)oEntry.Attributes["cmatLACTime"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatUpdateTimeout"))
                        sUpdateTimeout = ((CAttribute)oEntry.Attributes["cmatUpdateTimeout"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatProps"))
                        sProps = ((CAttribute)oEntry.Attributes["cmatProps"]).Value;

                    if (oEntry.Attributes.ContainsKey("description"))
                        sDesc = ((CAttribute)oEntry.Attributes["description"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatDefaultLang"))
                        sDefaultLang = ((CAttribute)oEntry.Attributes["cmatDefaultLang"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSupportedLang"))
                        sSuportedLang = ((CAttribute)oEntry.Attributes["cmatSupportedLang"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatIp"))
                        sIpAddress = ((CAttribute)oEntry.Attributes["cmatIp"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatMac"))
                        sMacAddress = ((CAttribute)oEntry.Attributes["cmatMac"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatBellSet"))
                        sBellID = ((CAttribute)oEntry.Attributes["cmatBellSet"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatCIDShowT"))
                        sCidShowT = ((CAttribute)oEntry.Attributes["cmatCIDShowT"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSscpPort"))
                        sSscpPort = ((CAttribute)oEntry.Attributes["cmatSscpPort"]).Value;

                    // cmatTerminalId is written whole through Value, whereas exportCMcluster takes
                    // Values[0] and keeps only the text after the first colon.
                    if (oEntry.Attributes.ContainsKey("cmatTerminalId"))
                        sTerminalTagId = ((CAttribute)oEntry.Attributes["cmatTerminalId"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatTerminalIdList"))
                        sTerminalIdList = ((CAttribute)oEntry.Attributes["cmatTerminalIdList"]).Value;

                    // The three configuration attributes apatSipSrvConf, apatSscpSrvConf and
                    // cmatCmdConf are copied whole, not split into keys as on the device profile
                    // sheet.
                    if (oEntry.Attributes.ContainsKey("apatSipSrvConf"))
                        sSipConfiguration = ((CAttribute)oEntry.Attributes["apatSipSrvConf"]).Value;
                    
                    if (oEntry.Attributes.ContainsKey("apatSscpSrvConf"))
                        sSscpConfiguration = ((CAttribute)oEntry.Attributes["apatSscpSrvConf"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatCmdConf"))
                        sCmConfiguration = ((CAttribute)oEntry.Attributes["cmatCmdConf"]).Value;

                    if (oEntry.Attributes.ContainsKey("apatServiceEnable"))
                        sServiceEnable = ((CAttribute)oEntry.Attributes["apatServiceEnable"]).Value;

                    if (oEntry.Attributes.ContainsKey("apatSscpStatus"))
                        sSscpStatus = ((CAttribute)oEntry.Attributes["apatSscpStatus"]).Value;

                    if (oEntry.Attributes.ContainsKey("apatSigPort"))
                        sSigPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;

                    if (oEntry.Attributes.ContainsKey("apatOwner"))
                    {
                        string sOwner = ((CAttribute)oEntry.Attributes["apatOwner"]).Value;
                        sCmTagId = Common.GetRdnValue(sOwner);
                    }
                   
                    oSheet.Cells[iRow + 1, 1]  = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2]  = sName;
                    oSheet.Cells[iRow + 1, 3]  = sSipPort;
                    oSheet.Cells[iRow + 1, 4]  = sTimeoutInfo;
                    oSheet.Cells[iRow + 1, 5]  = sAgentInfo;
                    oSheet.Cells[iRow + 1, 6]  = sLACTime;
                    oSheet.Cells[iRow + 1, 7]  = sUpdateTimeout;
                    oSheet.Cells[iRow + 1, 8]  = sProps;
                    oSheet.Cells[iRow + 1, 9]  = sDesc;
                    oSheet.Cells[iRow + 1, 10] = sDefaultLang;
                    oSheet.Cells[iRow + 1, 11] = sSuportedLang;
                    oSheet.Cells[iRow + 1, 12] = sIpAddress;
                    oSheet.Cells[iRow + 1, 13] = sMacAddress;
                    oSheet.Cells[iRow + 1, 14] = sBellID;
                    oSheet.Cells[iRow + 1, 15] = sCidShowT;
                    oSheet.Cells[iRow + 1, 16] = sSscpPort;
                    oSheet.Cells[iRow + 1, 17] = sTerminalTagId;
                    oSheet.Cells[iRow + 1, 18] = sTerminalIdList;
                    oSheet.Cells[iRow + 1, 19] = sSipConfiguration;
                    oSheet.Cells[iRow + 1, 20] = sSscpConfiguration;
                    oSheet.Cells[iRow + 1, 21] = sCmConfiguration;
                    oSheet.Cells[iRow + 1, 22] = sServiceEnable;
                    oSheet.Cells[iRow + 1, 23] = sSscpStatus;
                    oSheet.Cells[iRow + 1, 24] = sSigPort;
                    // Written raw, not through makeExcelTextData.
                    oSheet.Cells[iRow + 1, 25] = sCmTagId;

                    oFrm.updateProgress("Data Export", "IPNEXTSOHOCmProfile", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "Messenger");

                DebugView.Debug.println("################### exportIPNEXTSOHOCmProfile End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a sheet expected as "Sheet65", names it "soho mcu profile", and writes one row per
        /// confocMcuProfile entry under PATH_CONFERENCE_RESOURCE. Device pool, location and call
        /// class tags become names through three lookups, and the other columns are copied as
        /// stored. Errors are logged, shown and swallowed.
        /// </summary>
        public void exportIPNEXTSOHOMcuProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportIPNEXTSOHOMcuProfile Start");

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet65"];

                // Set Title
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "SessionInfo";
                oSheet.Cells[1, 3] = "PartyInfo";
                oSheet.Cells[1, 4] = "SessionCapacity";
                oSheet.Cells[1, 5] = "Props";
                oSheet.Cells[1, 6] = "DevicePool";
                oSheet.Cells[1, 7] = "PartyCapacity";
                oSheet.Cells[1, 8] = "Location";
                oSheet.Cells[1, 9] = "CallClass";
                oSheet.Cells[1, 10] = "NetworkDomain";
                oSheet.Cells[1, 11] = "TerminalState";
                oSheet.Cells[1, 12] = "IsEnable";
                oSheet.Cells[1, 13] = "ServiceEnable";
                oSheet.Cells[1, 14] = "SscpStatus";
                oSheet.Cells[1, 15] = "SignalingPort";
                oSheet.Cells[1, 16] = "CallManagerTagId";

                // A1:P1 covers the 16 header columns.
                oSheet.get_Range("A1", "P1").Font.Bold = true;

                oSheet.Name = "soho mcu profile";

                int iRow = 0;
                String sTagId = "";
                String sSessionInfo = "";
                String sPartyInfo = "";
                String sSessionCapacity = "";
                String sProps = "";
                String sDevicePool = "";
                String sPartyCapacity = "";
                String sLocation = "";
                String sCallClass = "";
                String sNetworkDomain = "";
                String sTerminalState = "";
                String sIsEnable = "";
                String sServiceEnable = "";
                String sSscpStatus = "";
                String sSigPort = "";
                string sCmTagId= "";

                //
                // Common PATH_CONFERENCE_RESOURCE
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=confocMcuProfile)",
                                                   Common.PATH_CONFERENCE_RESOURCE);

                // Sixteen values are reset for each entry. Up to three lookups per row add extra
                // directory reads.
                for (int n = 0; n < oDevices.Count; n++)
                {
                    sTagId = "";
                    sSessionInfo = "";
                    sPartyInfo = "";
                    sSessionCapacity = "";
                    sProps = "";
                    sDevicePool = "";
                    sPartyCapacity = "";
                    sLocation = "";
                    sCallClass = "";
                    sNetworkDomain = "";
                    sTerminalState = "";
                    sIsEnable = "";
                    sServiceEnable = "";
                    sSscpStatus = "";
                    sSigPort = "";
                    sCmTagId = "";
                    iRow++;

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // apatTag
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
                        
                    // ConfSessionInfo
                    if(oEntry.Attributes.ContainsKey("confatSessionInfo"))
                        sSessionInfo = ((CAttribute)oEntry.Attributes["confatSessionInfo"]).Value;

                    // ConfPartyInfo
                    if(oEntry.Attributes.ContainsKey("confatPartyInfo"))
                        sPartyInfo = ((CAttribute)oEntry.Attributes["confatPartyInfo"]).Value;

                    // SessionCapacity
                    if (oEntry.Attributes.ContainsKey("apatSessionCapacity"))
                        sSessionCapacity = ((CAttribute)oEntry.Attributes["apatSessionCapacity"]).Value;

                    // Props
                    if (oEntry.Attributes.ContainsKey("cmatProps"))
                        sProps = ((CAttribute)oEntry.Attributes["cmatProps"]).Value;

                    // DevicePool
                    if (oEntry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        string sPool = ((CAttribute)oEntry.Attributes["apatDevicePoolId"]).Value;
                        // This is the same pool lookup as on the SOHO device sheet: a search by
                        // apatTag under PATH_DEVICE_POOL that returns cn.
                        sDevicePool = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "apatTag", sPool,
                                                                 "cn", Common.PATH_DEVICE_POOL);
                    }

                    // PartyCapacity
                    if (oEntry.Attributes.ContainsKey("apatPartyCapacity"))
                        sPartyCapacity = ((CAttribute)oEntry.Attributes["apatPartyCapacity"]).Value;

                    // Location
                    if (oEntry.Attributes.ContainsKey("apatLocationId"))
                    {
                        string sLoc = ((CAttribute)oEntry.Attributes["apatLocationId"]).Value;
                        sLocation = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "apatTag", sLoc,
                                                               "cn", Common.PATH_LOCATIONS);
                    }

                    // CallClass
                    if (oEntry.Attributes.ContainsKey("cmatCallClassId"))
                    {
                        string sClass = ((CAttribute)oEntry.Attributes["cmatCallClassId"]).Value;
                        // Call classes are looked up by cmatTag, not apatTag.
                        sCallClass = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", sClass,
                                                                "cn", Common.PATH_CALLCLASSES);
                    }


                    // NetworkDomain
                    if (oEntry.Attributes.ContainsKey("cmatNetDomainName"))
                        sNetworkDomain = ((CAttribute)oEntry.Attributes["cmatNetDomainName"]).Value;
                    // TerminalState
                    if (oEntry.Attributes.ContainsKey("cmatTerminalState"))
                        sTerminalState = ((CAttribute)oEntry.Attributes["cmatTerminalState"]).Value;

                    // IsEnable
                    if (oEntry.Attributes.ContainsKey("cmatIsEnable"))
                        sIsEnable = ((CAttribute)oEntry.Attributes["cmatIsEnable"]).Value;

                    // ServiceEnable
                    if (oEntry.Attributes.ContainsKey("apatServiceEnable"))
                        sServiceEnable = ((CAttribute)oEntry.Attributes["apatServiceEnable"]).Value;

                    // SscpStatus
                    if (oEntry.Attributes.ContainsKey("apatSscpStatus"))
                        sSscpStatus = ((CAttribute)oEntry.Attributes["apatSscpStatus"]).Value;

                    // SignalingPort
                    if (oEntry.Attributes.ContainsKey("apatSigPort"))
                        sSigPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;

                    // Mcu Cm TagId
                    if (oEntry.Attributes.ContainsKey("apatOwner"))
                    {
                        string sOwner = ((CAttribute)oEntry.Attributes["apatOwner"]).Value;
                        sCmTagId = Common.GetRdnValue(sOwner);
                    }
                        
                    oSheet.Cells[iRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2] = sSessionInfo;
                    oSheet.Cells[iRow + 1, 3] = sPartyInfo;
                    oSheet.Cells[iRow + 1, 4] = sSessionCapacity;
                    oSheet.Cells[iRow + 1, 5] = sProps;
                    oSheet.Cells[iRow + 1, 6] = sDevicePool;
                    oSheet.Cells[iRow + 1, 7] = sPartyCapacity;
                    oSheet.Cells[iRow + 1, 8] = sLocation;
                    oSheet.Cells[iRow + 1, 9] = sCallClass;
                    oSheet.Cells[iRow + 1, 10] = sNetworkDomain;
                    oSheet.Cells[iRow + 1, 11] = sTerminalState;
                    oSheet.Cells[iRow + 1, 12] = sIsEnable;
                    oSheet.Cells[iRow + 1, 13] = sServiceEnable;
                    oSheet.Cells[iRow + 1, 14] = sSscpStatus;
                    oSheet.Cells[iRow + 1, 15] = sSigPort;
                    // Column 16 carries the owner value from GetRdnValue, written raw.
                    oSheet.Cells[iRow + 1, 16] = sCmTagId;

                    oFrm.updateProgress("Data Export", "IPNEXTSOHOMcuProfile", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "Messenger");

                DebugView.Debug.println("################### exportIPNEXTSOHOMcuProfile End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a sheet expected as "Sheet66", names it "soho presence profile", and writes one row
        /// per presence profile with six columns copied as stored, with the owner passed through
        /// GetRdnValue. Errors are logged, shown and swallowed.
        /// </summary>
        public void exportIPNEXTSOHOPresenceProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportIPNEXTSOHOPresenceProfile Start");

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet66"];

                // Set Title
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Props";
                oSheet.Cells[1, 3] = "ServiceEnable";
                oSheet.Cells[1, 4] = "SscpStatus";
                oSheet.Cells[1, 5] = "SignalingPort";
                oSheet.Cells[1, 6] = "CallManagerTagId";

                // A1:F1 covers the six headers.
                oSheet.get_Range("A1", "F1").Font.Bold = true;

                oSheet.Name = "soho presence profile";

                int iRow = 0;
                String sTagId = "";
                String sProps = "";
                String sServiceEnable = "";
                String sSscpStatus = "";
                String sSigPort = "";
                string sCmTagId= "";

                //
                // Common PATH_PS_PROFILES
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=psocPresenceProfile)",
                                                   Common.PATH_PS_PROFILES);

                for (int n = 0; n < oDevices.Count; n++)
                {
                    sTagId = "";
                    sProps = "";
                    sServiceEnable = "";
                    sSscpStatus = "";
                    sSigPort = "";
                    sCmTagId = "";
                    iRow++;

                    // The Props column comes from msatProps, the attribute that the SOHO device
                    // sheet shows as MessengerProps.
                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // apatTag
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;

                    // PsProps
                    if(oEntry.Attributes.ContainsKey("msatProps"))
                        sProps = ((CAttribute)oEntry.Attributes["msatProps"]).Value;

                    // ServiceEnable
                    if (oEntry.Attributes.ContainsKey("apatServiceEnable"))
                        sServiceEnable = ((CAttribute)oEntry.Attributes["apatServiceEnable"]).Value;

                    // SscpStatus
                    if (oEntry.Attributes.ContainsKey("apatSscpStatus"))
                        sSscpStatus = ((CAttribute)oEntry.Attributes["apatSscpStatus"]).Value;

                    // SignalingPort
                    if (oEntry.Attributes.ContainsKey("apatSigPort"))
                        sSigPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;

                    // Presence Cm TagId
                    if (oEntry.Attributes.ContainsKey("apatOwner"))
                    {
                        string sOwner = ((CAttribute)oEntry.Attributes["apatOwner"]).Value;
                        // The owner's DN goes through GetRdnValue, and the result is written to
                        // column 6 without makeExcelTextData.
                        sCmTagId = Common.GetRdnValue(sOwner);
                    }
                        
                    oSheet.Cells[iRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2] = sProps;
                    oSheet.Cells[iRow + 1, 3] = sServiceEnable;
                    oSheet.Cells[iRow + 1, 4] = sSscpStatus;
                    oSheet.Cells[iRow + 1, 5] = sSigPort;
                    oSheet.Cells[iRow + 1, 6] = sCmTagId;

                    oFrm.updateProgress("Data Export", "IPNEXTSOHOPresenceProfile", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "Messenger");


                DebugView.Debug.println("################### exportIPNEXTSOHOPresenceProfile End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a sheet expected as "Sheet67", names it "soho media profile", and writes one row
        /// per media profile. Its cluster tag becomes a name through one lookup. Errors are logged,
        /// shown and swallowed.
        /// </summary>
        public void exportIPNEXTSOHOMediaProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportIPNEXTSOHOMediaProfile Start");

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet67"];

                // Set Title
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Props";
                oSheet.Cells[1, 3] = "MediaCluster";
                oSheet.Cells[1, 4] = "ServiceEnable";
                oSheet.Cells[1, 5] = "SscpStatus";
                oSheet.Cells[1, 6] = "SignalingPort";
                oSheet.Cells[1, 7] = "CallManagerTagId";

                // A1:G1 covers the seven headers.
                oSheet.get_Range("A1", "G1").Font.Bold = true;

                oSheet.Name = "soho media profile";

                int iRow = 0;
                String sTagId = "";
                String sProps = "";
                // sClusterTagId only carries the tag into the lookup. The sheet shows the resolved
                // name, and the tag itself is not written.
                String sClusterTagId = "";
                String sCluster = "";
                String sServiceEnable = "";
                String sSscpStatus = "";
                String sSigPort = "";
                string sCmTagId= "";

                //
                // Common PATH_MEDIA_PROFILES
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=mdocMediaProfile)",
                                                   Common.PATH_MEDIA_PROFILES);

                for (int n = 0; n < oDevices.Count; n++)
                {
                    sTagId = "";
                    sProps = "";
                    sCluster = "";
                    sClusterTagId = "";
                    sServiceEnable = "";
                    sSscpStatus = "";
                    sSigPort = "";
                    sCmTagId = "";
                    iRow++;

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // apatTag
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
                        
                    // mdatProps feeds the Props column. It is the attribute that the SOHO device
                    // sheet shows as MediaServerProps.
                    if(oEntry.Attributes.ContainsKey("mdatProps"))
                        sProps = ((CAttribute)oEntry.Attributes["mdatProps"]).Value;

                    // MediaCluster
                    if (oEntry.Attributes.ContainsKey("cmatMediaClusterId"))
                    {
                        // cmatMediaClusterId is optional. Without it, no lookup runs and column 3
                        // stays blank.
                        sClusterTagId = ((CAttribute)oEntry.Attributes["cmatMediaClusterId"]).Value;
                        // The media cluster tag is resolved by mdatTag under the media preference
                        // path, and the sheet shows its cn.
                        sCluster = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "mdatTag", sClusterTagId,
                                                               "cn", Common.PATH_MEDIA_PREFERENCE);
                    }

                    // ServiceEnable
                    if (oEntry.Attributes.ContainsKey("apatServiceEnable"))
                        sServiceEnable = ((CAttribute)oEntry.Attributes["apatServiceEnable"]).Value;
                       
                    // SscpStatus
                    if (oEntry.Attributes.ContainsKey("apatSscpStatus"))
                        sSscpStatus = ((CAttribute)oEntry.Attributes["apatSscpStatus"]).Value;

                    // SignalingPort
                    if (oEntry.Attributes.ContainsKey("apatSigPort"))
                        sSigPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;

                    // Md Cm TagId
                    if (oEntry.Attributes.ContainsKey("apatOwner"))
                    {
                        string sOwner = ((CAttribute)oEntry.Attributes["apatOwner"]).Value;
                        sCmTagId = Common.GetRdnValue(sOwner);
                    }
                        
                    oSheet.Cells[iRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2] = sProps;
                    oSheet.Cells[iRow + 1, 3] = sCluster;
                    oSheet.Cells[iRow + 1, 4] = sServiceEnable;
                    oSheet.Cells[iRow + 1, 5] = sSscpStatus;
                    oSheet.Cells[iRow + 1, 6] = sSigPort;
                    oSheet.Cells[iRow + 1, 7] = sCmTagId;

                    oFrm.updateProgress("Data Export", "IPNEXTSOHOMediaProfile", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "Messenger");

                DebugView.Debug.println("################### exportIPNEXTSOHOMediaProfile End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a sheet expected as "Sheet68", names it "soho ums profile", and writes one row per
        /// UMS profile. Its cluster tag becomes a name through one lookup. Errors are logged, shown
        /// and swallowed.
        /// </summary>
        public void exportIPNEXTSOHOUMSProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportIPNEXTSOHOUMSProfile Start");

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet68"];

                // Set Title
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Props";
                oSheet.Cells[1, 3] = "UMSCluster";
                oSheet.Cells[1, 4] = "ServiceEnable";
                oSheet.Cells[1, 5] = "SscpStatus";
                oSheet.Cells[1, 6] = "SignalingPort";
                oSheet.Cells[1, 7] = "CallManagerTagId";

                oSheet.get_Range("A1", "G1").Font.Bold = true;

                oSheet.Name = "soho ums profile";

                int iRow = 0;
                String sTagId = "";
                String sProps = "";
                // As on the media sheet, only the resolved cluster name is written, in column 3.
                // The tag itself is not.
                String sClusterTagId = "";
                String sCluster = "";
                String sServiceEnable = "";
                String sSscpStatus = "";
                String sSigPort = "";
                string sCmTagId= "";

                //
                // Common PATH_UMS_PROFILES
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=umocUmsProfile)",
                                                   Common.PATH_UMS_PROFILES);

                for (int n = 0; n < oDevices.Count; n++)
                {
                    sTagId = "";
                    sProps = "";
                    sCluster = "";
                    sClusterTagId = "";
                    sServiceEnable = "";
                    sSscpStatus = "";
                    sSigPort = "";
                    sCmTagId = "";
                    iRow++;

                    // Props on this sheet comes from umatProps, the attribute that the SOHO device
                    // sheet shows as UMSServerProps.
                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // apatTag
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
                        
                    // UmsProps
                    if(oEntry.Attributes.ContainsKey("umatProps"))
                        sProps = ((CAttribute)oEntry.Attributes["umatProps"]).Value;

                    // ClusterTagId
                    if (oEntry.Attributes.ContainsKey("cmatUMSClusterId"))
                    {
                        // cmatUMSClusterId is optional. Without it, no lookup runs and column 3
                        // stays blank.
                        sClusterTagId = ((CAttribute)oEntry.Attributes["cmatUMSClusterId"]).Value;
                        // The UMS cluster tag is resolved by umatTag under the UMS preference
                        // path.
                        sCluster = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "umatTag", sClusterTagId,
                                                               "cn", Common.PATH_UMS_PREFERENCE);
                    }

                    // ServiceEnable
                    if (oEntry.Attributes.ContainsKey("apatServiceEnable"))
                        sServiceEnable = ((CAttribute)oEntry.Attributes["apatServiceEnable"]).Value;
                       
                    // SscpStatus
                    if (oEntry.Attributes.ContainsKey("apatSscpStatus"))
                        sSscpStatus = ((CAttribute)oEntry.Attributes["apatSscpStatus"]).Value;

                    // SignalingPort
                    if (oEntry.Attributes.ContainsKey("apatSigPort"))
                        sSigPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;

                    // Ums Cm TagId
                    if (oEntry.Attributes.ContainsKey("apatOwner"))
                    {
                        string sOwner = ((CAttribute)oEntry.Attributes["apatOwner"]).Value;
                        sCmTagId = Common.GetRdnValue(sOwner);
                    }
                        
                    oSheet.Cells[iRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2] = sProps;
                    oSheet.Cells[iRow + 1, 3] = sCluster;
                    oSheet.Cells[iRow + 1, 4] = sServiceEnable;
                    oSheet.Cells[iRow + 1, 5] = sSscpStatus;
                    oSheet.Cells[iRow + 1, 6] = sSigPort;
                    oSheet.Cells[iRow + 1, 7] = sCmTagId;

                    oFrm.updateProgress("Data Export", "IPNEXTSOHOUMSProfile", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "Messenger");

                DebugView.Debug.println("################### exportIPNEXTSOHOUMSProfile End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a sheet expected as "Sheet69", names it "soho rtpproxy profile", and writes one row
        /// per RTP proxy profile with every column copied as stored, apart from the owner, which
        /// goes through GetRdnValue. Errors are logged, shown and swallowed.
        /// </summary>
        public void exportIPNEXTSOHORTPProxyProfile(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportIPNEXTSOHORTPProxyProfile Start");

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet69"];

                // Set Title
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Props";
                oSheet.Cells[1, 3] = "NetworkDomainConfiguration";
                oSheet.Cells[1, 4] = "ServiceEnable";
                oSheet.Cells[1, 5] = "SscpStatus";
                oSheet.Cells[1, 6] = "SignalingPort";
                oSheet.Cells[1, 7] = "CallManagerTagId";

                // A1:G1 covers the seven headers.
                oSheet.get_Range("A1", "G1").Font.Bold = true;

                oSheet.Name = "soho rtpproxy profile";

                int iRow = 0;
                String sTagId = "";
                String sProps = "";
                String sNetworkDomainConfiguraion = "";
                String sServiceEnable = "";
                String sSscpStatus = "";
                String sSigPort = "";
                string sCmTagId= "";

                //
                // Common PATH_RTPPROXY_PROFILES
                //
                ArrayList oDevices = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=rpocRtpProxyProfile)",
                                                   Common.PATH_RTPPROXY_PROFILES);

                for (int n = 0; n < oDevices.Count; n++)
                {
                    sTagId = "";
                    sProps = "";
                    sNetworkDomainConfiguraion = "";
                    sServiceEnable = "";
                    sSscpStatus = "";
                    sSigPort = "";
                    sCmTagId = "";
                    iRow++;

                    CLdapEntry oEntry = (CLdapEntry)oDevices[n];

                    // apatTag
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
                        
                    // rpatProps feeds the Props column, the attribute that the SOHO device sheet
                    // shows as RTPProxyProps.
                    if(oEntry.Attributes.ContainsKey("rpatProps"))
                        sProps = ((CAttribute)oEntry.Attributes["rpatProps"]).Value;

                    // NetworkDomainConfiguration
                    if (oEntry.Attributes.ContainsKey("rpatNetDomainConf"))
                    {
                        // rpatNetDomainConf is copied whole into column 3 without parsing.
                        sNetworkDomainConfiguraion = ((CAttribute)oEntry.Attributes["rpatNetDomainConf"]).Value;
                    }

                    // ServiceEnable
                    if (oEntry.Attributes.ContainsKey("apatServiceEnable"))
                        sServiceEnable = ((CAttribute)oEntry.Attributes["apatServiceEnable"]).Value;
                       
                    // SscpStatus
                    if (oEntry.Attributes.ContainsKey("apatSscpStatus"))
                        sSscpStatus = ((CAttribute)oEntry.Attributes["apatSscpStatus"]).Value;

                    // SignalingPort
                    if (oEntry.Attributes.ContainsKey("apatSigPort"))
                        sSigPort = ((CAttribute)oEntry.Attributes["apatSigPort"]).Value;

                    // RtpProxy Cm TagId
                    if (oEntry.Attributes.ContainsKey("apatOwner"))
                    {
                        string sOwner = ((CAttribute)oEntry.Attributes["apatOwner"]).Value;
                        sCmTagId = Common.GetRdnValue(sOwner);
                    }
                        
                    oSheet.Cells[iRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[iRow + 1, 2] = sProps;
                    oSheet.Cells[iRow + 1, 3] = sNetworkDomainConfiguraion;
                    oSheet.Cells[iRow + 1, 4] = sServiceEnable;
                    oSheet.Cells[iRow + 1, 5] = sSscpStatus;
                    oSheet.Cells[iRow + 1, 6] = sSigPort;
                    oSheet.Cells[iRow + 1, 7] = sCmTagId;

                    oFrm.updateProgress("Data Export", "IPNEXTSOHORTPProxyProfile", oDevices.Count, n + 1, oEntry.getDn());
                }
                oFrm.updateCategoryProgress("Export", "Messenger");

                DebugView.Debug.println("################### exportIPNEXTSOHORTPProxyProfile End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }


        /// <summary>
        /// Reuses the initial "Sheet3" as the cm cluster sheet, adds "Sheet4" as the cm terminal
        /// sheet, and writes one row to each for every call manager profile. The cluster sheet
        /// copies profile attributes. The terminal sheet fills either its Ver4 or its Ver6 column
        /// group, chosen by the version of the profile's first terminal, which is read through
        /// ExportCommon.GetPgsqlExists. Errors are logged, shown and swallowed.
        /// </summary>
        public void exportCMcluster(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportCMcluster Start");
                // This method needs a sheet still named "Sheet3". exportCallManagerPreference
                // renames that sheet, so the lookup fails after it has run on this workbook.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet3"];
                // A1:AO1 spans 41 columns, matching the 41 headers written below. The range is
                // made bold before any text is placed in it.
                oSheet.get_Range("A1", "AO1").Font.Bold = true;
                oSheet.Name = CM_CLUSTER;

                //-------------------- CAllManager setting --------------//
                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // Worksheets.Add with no arguments creates the next default-numbered sheet.
                // Fetching "Sheet4" therefore relies on exactly three sheets having been created
                // before it.
                Excel.Worksheet oSheet2 = (Excel.Worksheet)oWB.Worksheets["Sheet4"];
                // A1:AA1 spans the terminal sheet's 27 headers.
                oSheet2.get_Range("A1", "AA1").Font.Bold = true;
                oSheet2.Name = CM_TERMINAL;

                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "SIPRetryCount";
                oSheet.Cells[1, 4] = "SIPTimeout";
                oSheet.Cells[1, 5] = "SIPInviteExpire";
                oSheet.Cells[1, 6] = "SIPRegisterExpire";
                oSheet.Cells[1, 7] = "SIPMinSessionExpire";
                oSheet.Cells[1, 8] = "SIPResponseType";
                oSheet.Cells[1, 9] = "SIPSDPType";
                oSheet.Cells[1, 10] = "SIPForceNAT";
                oSheet.Cells[1, 11] = "SSCPKeepAlive";
                oSheet.Cells[1, 12] = "SSCPRetryCount";
                oSheet.Cells[1, 13] = "SSCPRetryTimeout";
                oSheet.Cells[1, 14] = "SSCPPacketSize";
                oSheet.Cells[1, 15] = "HTTPAuth";
                oSheet.Cells[1, 16] = "ControlPort";
                oSheet.Cells[1, 17] = "UserID";
                oSheet.Cells[1, 18] = "UserPassword";
                oSheet.Cells[1, 19] = "FTPPort";
                oSheet.Cells[1, 20] = "FTPUserID";
                oSheet.Cells[1, 21] = "FTPUserPassword";
                oSheet.Cells[1, 22] = "InterDigitTimeout";
                oSheet.Cells[1, 23] = "InitialDigitTimeout";
                oSheet.Cells[1, 24] = "InternalCall";
                oSheet.Cells[1, 25] = "ExternalCall";
                oSheet.Cells[1, 26] = "InternalFwdCall";
                oSheet.Cells[1, 27] = "ExternalFwdCall";
                oSheet.Cells[1, 28] = "CallingParty";
                oSheet.Cells[1, 29] = "MaxRecentCall";
                oSheet.Cells[1, 30] = "CACMode";
                oSheet.Cells[1, 31] = "OffnetTransfer";
                oSheet.Cells[1, 32] = "MacAddress";
                oSheet.Cells[1, 33] = "SaveRecentCall";
                oSheet.Cells[1, 34] = "SipPort";
                oSheet.Cells[1, 35] = "DefaultLanguege";
                oSheet.Cells[1, 36] = "AgentInfo";
                oSheet.Cells[1, 37] = "UpdateTimeout";
                oSheet.Cells[1, 38] = "NetworkDomain";
                oSheet.Cells[1, 39] = "FTPPassiveMode";
                oSheet.Cells[1, 40] = "SecondInterDigitTimeout";
                oSheet.Cells[1, 41] = "NumberOfDigit";

                // Terminal headers: identity in columns 1 to 5, then eleven Ver4 columns (6 to 16)
                // and eleven Ver6 columns (17 to 27), in matching order.
                oSheet2.Cells[1, 1] = "TagId";
                oSheet2.Cells[1, 2] = "CMName";
                oSheet2.Cells[1, 3] = "NetworkDomainName";
                oSheet2.Cells[1, 4] = "Ip4";
                oSheet2.Cells[1, 5] = "Ip6";
                oSheet2.Cells[1, 6] = "Ver4Ip";
                oSheet2.Cells[1, 7] = "Ver4UserInputIp";
                oSheet2.Cells[1, 8] = "Ver4SipPort";
                oSheet2.Cells[1, 9] = "Ver4IsEnable";
                oSheet2.Cells[1, 10] = "Ver4IsInDomain";
                oSheet2.Cells[1, 11] = "Ver4UseKeepAlive";
                oSheet2.Cells[1, 12] = "Ver4RegT";
                oSheet2.Cells[1, 13] = "Ver4Version";
                oSheet2.Cells[1, 14] = "Ver4RegCM";
                oSheet2.Cells[1, 15] = "Ver4NetProtocolT";
                oSheet2.Cells[1, 16] = "Ver4TerminalState";
                oSheet2.Cells[1, 17] = "Ver6Ip";
                oSheet2.Cells[1, 18] = "Ver6UserInputIp";
                oSheet2.Cells[1, 19] = "Ver6SipPort";
                oSheet2.Cells[1, 20] = "Ver6IsEnable";
                oSheet2.Cells[1, 21] = "Ver6IsInDomain";
                oSheet2.Cells[1, 22] = "Ver6UseKeepAlive";
                oSheet2.Cells[1, 23] = "Ver6RegT";
                oSheet2.Cells[1, 24] = "Ver6Version";
                oSheet2.Cells[1, 25] = "Ver6RegCM";
                oSheet2.Cells[1, 26] = "Ver6NetProtocolT";
                oSheet2.Cells[1, 27] = "Ver6TerminalState";

                //-------------------------------------------------------//  
                ArrayList oProfiles = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCmProfile)",
                                           Common.PATH_CM_PROFILES);

                //-------------------------------------------------------//  
                ArrayList oBells = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocBell)",
                                       Common.GetSearchBaseDnText(Common.PATH_BELL));

                System.Collections.Hashtable hashBells = new System.Collections.Hashtable();
                String sBellId = "";
                String sBellname = "";
                for (int k = 0; k < oBells.Count; k++)
                {
                    CLdapEntry oBell = (CLdapEntry)oBells[k];
                    // Every bell entry must carry apatBellId and cn. A duplicate id makes Add
                    // throw and ends the cluster export.
                    sBellId = ((CAttribute)oBell.Attributes["apatBellId"]).Value;
                    sBellname = ((CAttribute)oBell.Attributes["cn"]).Value;
                    hashBells.Add(sBellId, sBellname);
                }

                //--------------------------setting sheet------------------------------------//
                int row = 2;
                // Both sheets advance together, so row N of the cluster sheet and row N of the
                // terminal sheet describe the same profile.
                int row2 = 2;
                String sTemp = "";
                String sTagId = "";
                String sName = "";
                String sCMRetryCount = "";
                String sCMTimeout = "";
                String sCMInviteExpire = "";
                String sCMRegisterExpire = "";
                String sCMMinSessionExpire = "";
                String sCMResponseType = "";
                String sCMSDPType = "";
                String sCMForceNAT = "";
                String sCMSSCPKeepAlive = "";
                String sCMSSCPRetryCount = "";
                String sCMSSCPRetryTimeout = "";
                String sCMSSCPPacketSize = "";
                String sCMHTTPAuth = "";
                String sCMControlPort = "";
                String sCMUserID = "";
                String sCMUserPassword = "";
                String sCMFTPPort = "";
                String sCMFTPUserID = "";
                String sCMFTPUserPassword = "";
                String sCMInterDigitTimeout = "";
                String sCMInitialDigitTimeout = "";
                String sCMInternalCall = "";
                String sCMExternalCall = "";
                String sCMInternalFwdCall = "";
                String sCMExternalFwdCall = "";
                String sCMCallingParty = "";
                String sCMMaxRecentCall = "";
                String sCMCACMode = "";
                String sCMOffnetTransfer = "";
                String sCMMac = "";
                String sCMSaveRecentCall = "";
                String sCMSipPort = "";
                String sCMDefaultLang = "";
                String sCMAgentInfo = "";
                String sCMUpdateTimeout = "";
                String sCMNetDomainName = "";
                String sCMFTPPassiveMode = "";

                // Values for the terminal sheet are kept apart from the cluster values above, even
                // where both read the same attribute, such as cn.
                String sCMTagId = "";
                String sCMName = "";
                String sCMNetworkDomainID = "";
                String sCMIP4 = "";
                String sCMIP6 = "";
                // apatVersion 4.0
                String sCMVer4Ip = "";
                String sCMVer4UserInputIp = "";
                String sCMVer4SipPort = "";
                String sCMVer4IsEnable = "";
                String sCMVer4IsInDomain = "";
                String sCMVer4UseKeepAlive = "";
                String sCMVer4AutoReg = "";
                String sCMVer4Version = "";
                String sCMVer4ConnCM = "";
                String sCMVer4NetProtocolT = "";
                String sCMVer4TerminalState = "";
                // apatVersion 6.0
                String sCMVer6Ip = "";
                String sCMVer6UserInputIp = "";
                String sCMVer6SipPort = "";
                String sCMVer6IsEnable = "";
                String sCMVer6IsInDomain = "";
                String sCMVer6UseKeepAlive = "";
                String sCMVer6AutoReg = "";
                String sCMVer6Version = "";
                String sCMVer6ConnCM = "";
                String sCMVer6NetProtocolT = "";
                String sCMVer6TerminalState = "";
                //-------------------------------------------------------//   
                String[] saTemp = null;
                String[] saTemp1 = null;
                int nSplit = 0;
                //-------------------------------------------------------//                

                for (int i = 0; i < oProfiles.Count; i++)
                {
                    // Both groups of values are reset for each profile. An unmatched version or a
                    // missing terminal therefore leaves the Ver4 and Ver6 columns blank instead of
                    // repeating the previous profile's values.
                    sTagId = "";
                    sName = "";
                    sCMRetryCount = "";
                    sCMTimeout = "";
                    sCMInviteExpire = "";
                    sCMRegisterExpire = "";
                    sCMMinSessionExpire = "";
                    sCMResponseType = "";
                    sCMSDPType = "";
                    sCMForceNAT = "";
                    sCMSSCPKeepAlive = "";
                    sCMSSCPRetryCount = "";
                    sCMSSCPRetryTimeout = "";
                    sCMSSCPPacketSize = "";
                    sCMHTTPAuth = "";
                    sCMControlPort = "";
                    sCMUserID = "";
                    sCMUserPassword = "";
                    sCMFTPPort = "";
                    sCMFTPUserID = "";
                    sCMFTPUserPassword = "";
                    sCMInterDigitTimeout = "";
                    sCMInitialDigitTimeout = "";
                    sCMInternalCall = "";
                    sCMExternalCall = "";
                    sCMInternalFwdCall = "";
                    sCMExternalFwdCall = "";
                    sCMCallingParty = "";
                    sCMMaxRecentCall = "";
                    sCMCACMode = "";
                    sCMOffnetTransfer = "";
                    sCMMac = "";
                    sCMSaveRecentCall = "";
                    sCMSipPort = "";
                    sCMDefaultLang = "";
                    sCMAgentInfo = "";
                    sCMUpdateTimeout = "";
                    sCMNetDomainName = "";
                    sCMFTPPassiveMode = "";

                    sCMTagId = "";
                    sCMName = "";
                    sCMNetworkDomainID = "";
                    sCMIP4 = "";
                    sCMIP6 = "";
                    sCMVer4Ip = "";
                    sCMVer4UserInputIp = "";
                    sCMVer4SipPort = "";
                    sCMVer4IsEnable = "";
                    sCMVer4IsInDomain = "";
                    sCMVer4UseKeepAlive = "";
                    sCMVer4AutoReg = "";
                    sCMVer4Version = "";
                    sCMVer4ConnCM = "";
                    sCMVer4NetProtocolT = "";
                    sCMVer4TerminalState = "";
                    sCMVer6Ip = "";
                    sCMVer6UserInputIp = "";
                    sCMVer6SipPort = "";
                    sCMVer6IsEnable = "";
                    sCMVer6IsInDomain = "";
                    sCMVer6UseKeepAlive = "";
                    sCMVer6AutoReg = "";
                    sCMVer6Version = "";
                    sCMVer6ConnCM = "";
                    sCMVer6NetProtocolT = "";
                    sCMVer6TerminalState = "";
                    //-------------------------------------------------------//   
                    CLdapEntry oEntry = (CLdapEntry)oProfiles[i];

                    // apatTag keys the cluster sheet. The terminal sheet reads the cmatTag of the
                    // same entry further down.
                    if (oEntry.Attributes.ContainsKey("apatTag"))
                        sTagId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;

                    if (oEntry.Attributes.ContainsKey("cn"))
                        sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    // apatRetryCount fills SIPRetryCount (3). The SIP-named columns 4 to 10 that
                    // follow come from cmat attributes.
                    if (oEntry.Attributes.ContainsKey("apatRetryCount"))
                        sCMRetryCount = ((CAttribute)oEntry.Attributes["apatRetryCount"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatTimeout"))
                        sCMTimeout = ((CAttribute)oEntry.Attributes["cmatTimeout"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatInviteExpire"))
                        sCMInviteExpire = ((CAttribute)oEntry.Attributes["cmatInviteExpire"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatRegExpire"))
                        sCMRegisterExpire = ((CAttribute)oEntry.Attributes["cmatRegExpire"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSessionExpire"))
                        sCMMinSessionExpire = ((CAttribute)oEntry.Attributes["cmatSessionExpire"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatResponseT"))
                        sCMResponseType = ((CAttribute)oEntry.Attributes["cmatResponseT"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSdpType"))
                        sCMSDPType = ((CAttribute)oEntry.Attributes["cmatSdpType"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatNATForce"))
                        sCMForceNAT = ((CAttribute)oEntry.Attributes["cmatNATForce"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSscpKeepAlive"))
                        sCMSSCPKeepAlive = ((CAttribute)oEntry.Attributes["cmatSscpKeepAlive"]).Value;

                    // apatSscpRetry fills SSCPRetryCount (12), and cmatSscpRetryInterval fills
                    // SSCPRetryTimeout (13).
                    if (oEntry.Attributes.ContainsKey("apatSscpRetry"))
                        sCMSSCPRetryCount = ((CAttribute)oEntry.Attributes["apatSscpRetry"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSscpRetryInterval"))
                        sCMSSCPRetryTimeout = ((CAttribute)oEntry.Attributes["cmatSscpRetryInterval"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSscpPacketSize"))
                        sCMSSCPPacketSize = ((CAttribute)oEntry.Attributes["cmatSscpPacketSize"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatHttpAuth"))
                        sCMHTTPAuth = ((CAttribute)oEntry.Attributes["cmatHttpAuth"]).Value;
                    
                    if (oEntry.Attributes.ContainsKey("cmatControlPort"))
                        sCMControlPort = ((CAttribute)oEntry.Attributes["cmatControlPort"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatUserId"))
                        sCMUserID = ((CAttribute)oEntry.Attributes["cmatUserId"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatUserPwd"))
                        sCMUserPassword = ((CAttribute)oEntry.Attributes["cmatUserPwd"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatFTPPort"))
                        sCMFTPPort = ((CAttribute)oEntry.Attributes["cmatFTPPort"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatFTPId"))
                        sCMFTPUserID = ((CAttribute)oEntry.Attributes["cmatFTPId"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatFTPPwd"))
                        sCMFTPUserPassword = ((CAttribute)oEntry.Attributes["cmatFTPPwd"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatInterDigitTimeout"))
                        sCMInterDigitTimeout = ((CAttribute)oEntry.Attributes["cmatInterDigitTimeout"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatInitialDigitTimeout"))
                        sCMInitialDigitTimeout = ((CAttribute)oEntry.Attributes["cmatInitialDigitTimeout"]).Value;

                    // The call-handling columns are fed from attributes with other names:
                    // cmatNoDigitAction fills InternalCall (24), and cmatExternalNoDigitAction
                    // fills ExternalCall (25).
                    if (oEntry.Attributes.ContainsKey("cmatNoDigitAction"))
                        sCMInternalCall = ((CAttribute)oEntry.Attributes["cmatNoDigitAction"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatExternalNoDigitAction"))
                        sCMExternalCall = ((CAttribute)oEntry.Attributes["cmatExternalNoDigitAction"]).Value;

                    // cmatUnreachableAction fills InternalFwdCall (26), and
                    // cmatExternalUnreachableAction fills ExternalFwdCall (27).
                    if (oEntry.Attributes.ContainsKey("cmatUnreachableAction"))
                        sCMInternalFwdCall = ((CAttribute)oEntry.Attributes["cmatUnreachableAction"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatExternalUnreachableAction"))
                        sCMExternalFwdCall = ((CAttribute)oEntry.Attributes["cmatExternalUnreachableAction"]).Value;

                    // cmatNoAnswerRingDuration fills the CallingParty column (28).
                    if (oEntry.Attributes.ContainsKey("cmatNoAnswerRingDuration"))
                        sCMCallingParty = ((CAttribute)oEntry.Attributes["cmatNoAnswerRingDuration"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatMaxRecentCall"))
                        sCMMaxRecentCall = ((CAttribute)oEntry.Attributes["cmatMaxRecentCall"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatCacMode"))
                        sCMCACMode  = ((CAttribute)oEntry.Attributes["cmatCacMode"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatOffnetTransfer"))
                        sCMOffnetTransfer = ((CAttribute)oEntry.Attributes["cmatOffnetTransfer"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatMac"))
                        sCMMac = ((CAttribute)oEntry.Attributes["cmatMac"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSaveRecentCall"))
                        sCMSaveRecentCall = ((CAttribute)oEntry.Attributes["cmatSaveRecentCall"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatSipPort"))
                        sCMSipPort = ((CAttribute)oEntry.Attributes["cmatSipPort"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatDefaultLang"))
                        sCMDefaultLang = ((CAttribute)oEntry.Attributes["cmatDefaultLang"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatAgentInfo"))
                        sCMAgentInfo = ((CAttribute)oEntry.Attributes["cmatAgentInfo"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatUpdateTimeout"))
                        sCMUpdateTimeout = ((CAttribute)oEntry.Attributes["cmatUpdateTimeout"]).Value;

                    // apatIsNetDomainName fills the NetworkDomain column (38) and also seeds the
                    // terminal sheet's NetworkDomainName text below, so it must be read before
                    // that block.
                    if (oEntry.Attributes.ContainsKey("apatIsNetDomainName"))
                        sCMNetDomainName = ((CAttribute)oEntry.Attributes["apatIsNetDomainName"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatFTPPassiveMode"))
                        sCMFTPPassiveMode = ((CAttribute)oEntry.Attributes["cmatFTPPassiveMode"]).Value;
                    //-------------------------------------------------------//   
                    CLdapEntry oEntryTerminal = null;

                    // The terminal sheet keys on cmatTag, while the cluster sheet above keys on
                    // apatTag of the same profile entry.
                    if (oEntry.Attributes.ContainsKey("cmatTag"))
                        sCMTagId = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;

                    // cn is read a second time for the terminal sheet's CMName column.
                    if (oEntry.Attributes.ContainsKey("cn"))
                        sCMName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    if (oEntry.Attributes.ContainsKey("apatNetDomain"))
                    {
                        // The writer starts with the apatIsNetDomainName value, and the
                        // apatNetDomain values are appended directly after it. For "1" and values
                        // a and b, the result is "1a/b".
                        StringWriter strWriter = new StringWriter(new StringBuilder(sCMNetDomainName));
                        if (oEntry.Attributes.ContainsKey("apatNetDomain"))
                        {
                            CAttribute oNetDomain = (CAttribute)oEntry.Attributes["apatNetDomain"];

                            for (int x = 0; x < oNetDomain.Values.Count; x++)
                            {
                                string szNetDomain = (String)oNetDomain.Values[x];
                                if (x == 0)
                                    strWriter.Write(szNetDomain);
                                else
                                    strWriter.Write("/" + szNetDomain);
                            }
                        }
                        // This assignment runs only when apatNetDomain exists. Otherwise column 3
                        // of the terminal sheet stays empty, even when apatIsNetDomainName is set.
                        sCMNetworkDomainID = strWriter.ToString();
                    }

                    // apatIsEnable fills the Ip4 column (4), and apatIsIp6Enable fills the Ip6
                    // column (5).
                    if (oEntry.Attributes.ContainsKey("apatIsEnable"))
                        sCMIP4 = ((CAttribute)oEntry.Attributes["apatIsEnable"]).Value;

                    if (oEntry.Attributes.ContainsKey("apatIsIp6Enable"))
                        sCMIP6 = ((CAttribute)oEntry.Attributes["apatIsIp6Enable"]).Value;

                    //--------- only in TerminalTagId has an attribute apatVersion = 4.0 ---------//
                    CAttribute oCMAttribute = (CAttribute)oEntry.Attributes["cmatTerminalId"];
                    String sTerminalTag = "";
                    // When oCMAttribute is null, no terminal is read and both version groups stay
                    // blank.
                    if (oCMAttribute != null)
                    {
                        // Only the first terminal id is used.
                        sTerminalTag = (String)oCMAttribute.Values[0];
                        // For an id of the form "x:y", only the part after the first colon is
                        // used. "p:t7" gives "t7", and "a:b:c" gives "b".
                        if (sTerminalTag.IndexOf(":") != -1)
                        {
                            char[] ca = new char[] { ':' };
                            saTemp = sTerminalTag.Split(ca);
                            sTerminalTag = saTemp[1];
                        }
                        
                        // On success, oEntryTerminal is filled by ref. The terminal's version
                        // decides which column group receives this profile's attributes.
                        if (ExportCommon.GetPgsqlExists(sTerminalTag, ref oEntryTerminal) == true)
                        {
                            // A terminal without apatVersion also leaves both groups blank.
                            if (oEntryTerminal.Attributes.ContainsKey("apatVersion"))
                            {
                                // The version test below is exact string equality, so "4" or
                                // "6.0.1" matches neither branch.
                                String sTerminalVersion = ((CAttribute)oEntryTerminal.Attributes["apatVersion"]).Value;

                                if (sTerminalVersion != null)
                                {
                                    // Version "4.0" fills only the Ver4 columns, while "5.5" and
                                    // "6.0" fill only the Ver6 columns. Any other version, or a
                                    // missing terminal, leaves both groups blank.
                                    if(sTerminalVersion == "4.0")
                                    {
                                        // The values come from the profile entry oEntry, not from
                                        // the terminal entry. The terminal is consulted only for
                                        // its version.
                                        if (oEntry.Attributes.ContainsKey("cmatIp"))
                                            sCMVer4Ip = ((CAttribute)oEntry.Attributes["cmatIp"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatUserInputIp"))
                                            sCMVer4UserInputIp = ((CAttribute)oEntry.Attributes["cmatUserInputIp"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatSipPort"))
                                            sCMVer4SipPort = ((CAttribute)oEntry.Attributes["cmatSipPort"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatIsEnable"))
                                            sCMVer4IsEnable = ((CAttribute)oEntry.Attributes["cmatIsEnable"]).Value;

                                        if(oEntry.Attributes.ContainsKey("cmatIsInDomain"))
                                            sCMVer4IsInDomain = ((CAttribute)oEntry.Attributes["cmatIsInDomain"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatUseKeepAlive"))
                                            sCMVer4UseKeepAlive = ((CAttribute)oEntry.Attributes["cmatUseKeepAlive"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatRegT"))
                                            sCMVer4AutoReg = ((CAttribute)oEntry.Attributes["cmatRegT"]).Value;

                                        // Ver4Version takes the profile's own apatVersion, not
                                        // sTerminalVersion, even though the terminal's value chose
                                        // this branch.
                                        if (oEntry.Attributes.ContainsKey("apatVersion"))
                                            sCMVer4Version = ((CAttribute)oEntry.Attributes["apatVersion"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatRegCm"))
                                            sCMVer4ConnCM = ((CAttribute)oEntry.Attributes["cmatRegCm"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatNetProtocolT"))
                                            sCMVer4NetProtocolT = ((CAttribute)oEntry.Attributes["cmatNetProtocolT"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatTerminalState"))
                                            sCMVer4TerminalState = ((CAttribute)oEntry.Attributes["cmatTerminalState"]).Value;

                                        
                                    }
                                    else if(sTerminalVersion == "5.5" || sTerminalVersion  == "6.0")
                                    {
                                        // The Ver6 branch reads the same eleven profile attributes
                                        // as the Ver4 branch and differs only in its target
                                        // columns, 17 to 27.
                                        if (oEntry.Attributes.ContainsKey("cmatIp"))
                                            sCMVer6Ip = ((CAttribute)oEntry.Attributes["cmatIp"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatUserInputIp"))
                                            sCMVer6UserInputIp = ((CAttribute)oEntry.Attributes["cmatUserInputIp"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatSipPort"))
                                            sCMVer6SipPort = ((CAttribute)oEntry.Attributes["cmatSipPort"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatIsEnable"))
                                            sCMVer6IsEnable = ((CAttribute)oEntry.Attributes["cmatIsEnable"]).Value;

                                        if(oEntry.Attributes.ContainsKey("cmatIsInDomain"))
                                            sCMVer6IsInDomain = ((CAttribute)oEntry.Attributes["cmatIsInDomain"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatUseKeepAlive"))
                                            sCMVer6UseKeepAlive = ((CAttribute)oEntry.Attributes["cmatUseKeepAlive"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatRegT"))
                                            sCMVer6AutoReg = ((CAttribute)oEntry.Attributes["cmatRegT"]).Value;

                                        if (oEntry.Attributes.ContainsKey("apatVersion"))
                                            sCMVer6Version = ((CAttribute)oEntry.Attributes["apatVersion"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatRegCm"))
                                            sCMVer6ConnCM = ((CAttribute)oEntry.Attributes["cmatRegCm"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatNetProtocolT"))
                                            sCMVer6NetProtocolT = ((CAttribute)oEntry.Attributes["cmatNetProtocolT"]).Value;

                                        if (oEntry.Attributes.ContainsKey("cmatTerminalState"))
                                            sCMVer6TerminalState = ((CAttribute)oEntry.Attributes["cmatTerminalState"]).Value;

                                    }
                                }
                            }
                        }
                    }

                    // The cluster sheet stops at column 39. The headers for columns 40 and 41 are
                    // written, but no data is written to them.
                    oSheet.Cells[row, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oSheet.Cells[row, 2] = sName;                 
                    oSheet.Cells[row, 3] = sCMRetryCount;
                    // CMTimeout
                    oSheet.Cells[row, 4] = sCMTimeout;
                    oSheet.Cells[row, 5] = sCMInviteExpire;
                    oSheet.Cells[row, 6] = sCMRegisterExpire;
                    oSheet.Cells[row, 7] = sCMMinSessionExpire;
                    oSheet.Cells[row, 8] = sCMResponseType;
                    oSheet.Cells[row, 9] = sCMSDPType;
                    oSheet.Cells[row, 10] = sCMForceNAT;
                    //+++ SSCP
                    oSheet.Cells[row, 11] = sCMSSCPKeepAlive;
                    oSheet.Cells[row, 12] = sCMSSCPRetryCount;
                    oSheet.Cells[row, 13] = sCMSSCPRetryTimeout;
                    oSheet.Cells[row, 14] = sCMSSCPPacketSize;
                    //+++ 
                    oSheet.Cells[row, 15] = sCMHTTPAuth;                                     
                    oSheet.Cells[row, 16] = sCMControlPort;
                    oSheet.Cells[row, 17] = sCMUserID;
                    oSheet.Cells[row, 18] = sCMUserPassword;
                    //+++ FTP ++//
                    oSheet.Cells[row, 19] = sCMFTPPort;
                    oSheet.Cells[row, 20] = sCMFTPUserID;
                    oSheet.Cells[row, 21] = sCMFTPUserPassword;
                    oSheet.Cells[row, 22] = sCMInterDigitTimeout;
                    oSheet.Cells[row, 23] = sCMInitialDigitTimeout;
                    oSheet.Cells[row, 24] = sCMInternalCall;
                    oSheet.Cells[row, 25] = sCMExternalCall;
                    oSheet.Cells[row, 26] = sCMInternalFwdCall;
                    oSheet.Cells[row, 27] = sCMExternalFwdCall;
                    oSheet.Cells[row, 28] = sCMCallingParty;
                    oSheet.Cells[row, 29] = sCMMaxRecentCall;
                    oSheet.Cells[row, 30] = sCMCACMode;
                    oSheet.Cells[row, 31] = sCMOffnetTransfer;
                    oSheet.Cells[row, 32] = sCMMac;
                    oSheet.Cells[row, 33] = sCMSaveRecentCall;
                    oSheet.Cells[row, 34] = sCMSipPort;
                    oSheet.Cells[row, 35] = sCMDefaultLang;
                    oSheet.Cells[row, 36] = sCMAgentInfo;
                    oSheet.Cells[row, 37] = sCMUpdateTimeout;
                    oSheet.Cells[row, 38] = sCMNetDomainName;
                    oSheet.Cells[row, 39] = sCMFTPPassiveMode;

                    //--------------Cell of the second sheet-----------------//
                    oSheet2.Cells[row2, 1] = ExcelCommon.makeExcelTextData(sCMTagId);
                    oSheet2.Cells[row2, 2] = sCMName;
                    oSheet2.Cells[row2, 3] = sCMNetworkDomainID;
                    oSheet2.Cells[row2, 4] = sCMIP4;
                    oSheet2.Cells[row2, 5] = sCMIP6;
                    oSheet2.Cells[row2, 6] = sCMVer4Ip;
                    oSheet2.Cells[row2, 7] = sCMVer4UserInputIp;
                    oSheet2.Cells[row2, 8] = sCMVer4SipPort;
                    oSheet2.Cells[row2, 9] = sCMVer4IsEnable;
                    oSheet2.Cells[row2, 10] = sCMVer4IsInDomain;
                    oSheet2.Cells[row2, 11] = sCMVer4UseKeepAlive;
                    oSheet2.Cells[row2, 12] = sCMVer4AutoReg;
                    oSheet2.Cells[row2, 13] = sCMVer4Version;
                    oSheet2.Cells[row2, 14] = sCMVer4ConnCM;
                    oSheet2.Cells[row2, 15] = sCMVer4NetProtocolT;
                    oSheet2.Cells[row2, 16] = sCMVer4TerminalState;
                    oSheet2.Cells[row2, 17] = sCMVer6Ip;
                    oSheet2.Cells[row2, 18] = sCMVer6UserInputIp;
                    oSheet2.Cells[row2, 19] = sCMVer6SipPort;
                    oSheet2.Cells[row2, 20] = sCMVer6IsEnable;
                    oSheet2.Cells[row2, 21] = sCMVer6IsInDomain;
                    oSheet2.Cells[row2, 22] = sCMVer6UseKeepAlive;
                    oSheet2.Cells[row2, 23] = sCMVer6AutoReg;
                    oSheet2.Cells[row2, 24] = sCMVer6Version;
                    oSheet2.Cells[row2, 25] = sCMVer6ConnCM;
                    oSheet2.Cells[row2, 26] = sCMVer6NetProtocolT;
                    oSheet2.Cells[row2, 27] = sCMVer6TerminalState;

                    // row and row2 always move together, one step per profile, whether or not a
                    // terminal matched.
                    row++;
                    row2++;

                    // Progress is labelled with the profile's cn rather than its DN.
                    oFrm.updateProgress("Data Export", "CM Cluster", oProfiles.Count, i + 1, sName);
                }
                oFrm.updateCategoryProgress("Export", "System");
                DebugView.Debug.println("################### exportCMcluster End");

            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }


        /// <summary>
        /// Writes one row per device pool. The directory preference, call manager preference and
        /// region tags are shown as names.
        /// </summary>
        public void exportDevicePool(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportDevicePool Start");
                //------------------- setting excel sheet -----------------//
                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // The added sheet must receive the default name "Sheet5" for this lookup to find
                // it.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet5"];
                // A1:F1 spans the six headers.
                oSheet.get_Range("A1", "F1").Font.Bold = true;
                oSheet.Name = DEVICE_POOL;

                //------------------- Title -----------------//
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";
                // sm_preference (4) shows directory preference names, and cm_preference (5) shows
                // call manager preference names. Both arrive on the pool as tags.
                oSheet.Cells[1, 4] = "sm_preference";
                oSheet.Cells[1, 5] = "cm_preference";
                oSheet.Cells[1, 6] = REGION;

                //------------------------------------------------------//
                ArrayList oDevPools = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocDevicePool)", 
                                        Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL));

                // There are three lookup maps from tag to cn, one for each kind of reference that
                // a pool can hold.
                System.Collections.Hashtable hashGlobalPrefs = new System.Collections.Hashtable();
                System.Collections.Hashtable hashPrefs
                    = new System.Collections.Hashtable();
                System.Collections.Hashtable hashRegions
                    = new System.Collections.Hashtable();
                String sTagId = "";
                String szTagName = "";
                // The tag-to-name hashes are built before the pool rows, because each pool stores
                // only tags. Each entry needs both the tag and cn attributes, and duplicate tags
                // make Add throw.
                ArrayList oGlobalPrefs = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocDirPrefProfile)",
                                           Common.PATH_GLOBAL_PREF_PROFILE);
                for (int i = 0; i < oGlobalPrefs.Count; i++)
                {
                    CLdapEntry oGlobalPref = (CLdapEntry)oGlobalPrefs[i];
                    sTagId = ((CAttribute)oGlobalPref.Attributes["apatTag"]).Value;
                    szTagName = ((CAttribute)oGlobalPref.Attributes["cn"]).Value;
                    hashGlobalPrefs.Add(sTagId, szTagName);
                }

                ArrayList oPrefs = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPrefProfile)",
                                           Common.PATH_PREFERENCE_PROFILES);
                for (int i = 0; i < oPrefs.Count; i++)
                {
                    CLdapEntry oPref = (CLdapEntry)oPrefs[i];
                    // Directory preferences and regions are keyed by apatTag, but call manager
                    // preferences are keyed by cmatTag.
                    sTagId = ((CAttribute)oPref.Attributes["cmatTag"]).Value;
                    szTagName = ((CAttribute)oPref.Attributes["cn"]).Value;
                    hashPrefs.Add(sTagId, szTagName);
                }

                ArrayList oRegions = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocRegion)",
                                           Common.PATH_REGIONS);
                // Regions are read here for the name map, while exportRegion reads the same
                // subtree separately for its own sheet.
                for (int i = 0; i < oRegions.Count; i++)
                {
                    CLdapEntry oRegion = (CLdapEntry)oRegions[i];
                    sTagId = ((CAttribute)oRegion.Attributes["apatTag"]).Value;
                    szTagName = ((CAttribute)oRegion.Attributes["cn"]).Value;
                    hashRegions.Add(sTagId, szTagName);
                }
                //-------------------------------------------------------//                                
                int row = 2;
                string szTagid = "";
                string szName = "";
                string szDesc = "";
                string szPreference = "";
                string szCMPreference = "";
                string szRegion = "";
                //-------------------------------------------------------//
                for (int i = 0; i < oDevPools.Count; i++)
                {
                    CLdapEntry oPeer = (CLdapEntry)oDevPools[i];
                    // apatTag and cn are mandatory on every pool; a missing one throws and stops
                    // the sheet.
                    szTagid = ((CAttribute)oPeer.Attributes["apatTag"]).Value;
                    szName = ((CAttribute)oPeer.Attributes["cn"]).Value;

                    // szDesc is set on both branches, so no description carries over from the
                    // previous pool.
                    if((CAttribute)oPeer.Attributes["description"] != null)
                        szDesc = ((CAttribute)oPeer.Attributes["description"]).Value;                    
                    else
                        szDesc = "";

                    oSheet.Cells[row, 1] = ExcelCommon.makeExcelTextData(szTagid);
                    oSheet.Cells[row, 2] = szName;
                    oSheet.Cells[row, 3] = szDesc;
                    
                    // Each reference is optional. When it is absent, its cell is not written at
                    // all and stays blank on the new sheet.
                    if (oPeer.Attributes.ContainsKey("apatDirPrefProfileId"))
                    {
                        szPreference = ((CAttribute)oPeer.Attributes["apatDirPrefProfileId"]).Value;
                        // An unknown tag gives null from the hashtable, which leaves the cell
                        // empty.
                        oSheet.Cells[row, 4] = (string)hashGlobalPrefs[szPreference];
                    }
                    if (oPeer.Attributes.ContainsKey("cmatPrefProfileId"))
                    {
                        szCMPreference = ((CAttribute)oPeer.Attributes["cmatPrefProfileId"]).Value;
                        // An unknown cm preference tag gives null from hashPrefs and leaves the
                        // cell empty, as with the other two maps.
                        oSheet.Cells[row, 5] = (string)hashPrefs[szCMPreference];
                    }
                    if (oPeer.Attributes.ContainsKey("apatRegionId"))
                    {
                        szRegion = ((CAttribute)oPeer.Attributes["apatRegionId"]).Value;
                        oSheet.Cells[row, 6] = (string)hashRegions[szRegion];
                    }

                    // Progress for this sheet is labelled "Get" with the pool name, not "Data
                    // Export" with a DN.
                    oFrm.updateProgress("Get", DEVICE_POOL, oDevPools.Count, i + 1, szName);
                    // row starts at 2 and advances once per pool, so pools keep their search order
                    // on the sheet.
                    row++;
                }
                oFrm.updateCategoryProgress("Export", "System");
                DebugView.Debug.println("################### exportDevicePool End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }        
        }

        /// <summary>
        /// Writes the region sheet and then chains the audio codec, video codec and codec policy
        /// sheets. Any failure in the chain lands in this method's handler.
        /// </summary>
        public void exportRegion(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportRegion Start");
                //------------------- setting excel sheet -----------------//
                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // The added sheet must get the default name "Sheet6". The codec sheets added after
                // it expect "Sheet7" and "Sheet8", and the policy sheet expects "Sheet9".
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet6"];
                oSheet.get_Range("A1", "G1").Font.Bold = true;
                oSheet.Name = REGION;           

                //------------------- Title -----------------//
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";

                //------------------------------------------------------//
                ArrayList oRegions = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocRegion)",
                                           Common.PATH_REGIONS);

                //-------------------------------------------------------//                                
                int row = 2;
                string szTagid = "";
                string szName = "";
                string szDesc = "";                
                //-------------------------------------------------------//
                System.Collections.Hashtable hashRegions
                    = new System.Collections.Hashtable();
                string sRegionTagId = "";

                for (int i = 0; i < oRegions.Count; i++)
                {
                    CLdapEntry oPeer = (CLdapEntry)oRegions[i];
                    // apatTag is mandatory, because it feeds both the tag column and the key of
                    // hashRegions.
                    szTagid = ((CAttribute)oPeer.Attributes["apatTag"]).Value;
                    szName = ((CAttribute)oPeer.Attributes["cn"]).Value;
                    sRegionTagId = ((CAttribute)oPeer.Attributes["apatTag"]).Value;
                    // Hashtable.Add throws on a duplicate apatTag. The whole region export,
                    // including the codec and policy sheets that follow, then stops in the catch
                    // below.
                    hashRegions.Add(sRegionTagId, szName);

                    // An absent description writes an empty cell, and szDesc is set on both
                    // branches, so nothing carries over.
                    if ((CAttribute)oPeer.Attributes["description"] != null)
                        szDesc = ((CAttribute)oPeer.Attributes["description"]).Value;
                    else
                        szDesc = "";

                    oSheet.Cells[row, 1] = ExcelCommon.makeExcelTextData(szTagid);
                    oSheet.Cells[row, 2] = szName;
                    oSheet.Cells[row, 3] = szDesc;

                    oFrm.updateProgress("Get", REGION, oRegions.Count, i + 1, szName);
                    row++;
                }
                // Category progress for the region sheet is reported before the chained sheets,
                // each of which reports its own.
                oFrm.updateCategoryProgress("Export", "System");                

                // Each codec method adds its own worksheet. Its "SheetN" lookup therefore depends
                // on how many sheets exist by this point.
                System.Collections.Hashtable hashBandWidthInfoAudio
                    = exportAudioCodec(oWB, oFrm);

                // Runs only if exportAudioCodec returned. A throw there skips this sheet and the
                // policy sheet, and any sheets already added stay in the workbook.
                System.Collections.Hashtable hashBandWidthInfoVideo
                    = exportVideoCodec(oWB, oFrm);

                // The order matters. Both codec sheets must be written first, because their
                // returned tag-to-name hashes and the region hash feed the policy sheet's name
                // columns.
                exportCodecPolicy(oWB, oFrm, hashRegions, hashBandWidthInfoAudio, hashBandWidthInfoVideo);
                // Reached only when all three chained sheets finish without throwing.
                DebugView.Debug.println("################### exportRegion End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }


        /// <summary>
        /// Writes one row per codec policy. Region ids are translated through oHash, and audio and
        /// video class tags through oAudioHash and oVideoHash. Failures are rethrown to
        /// exportRegion's handler.
        /// </summary>
        private void exportCodecPolicy(Excel.Workbook oWB, ExcelExportImport oFrm, System.Collections.Hashtable oHash, 
                                       System.Collections.Hashtable oAudioHash, System.Collections.Hashtable oVideoHash)
        {
            try
            {
                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // Expects "Sheet9", the name that follows the "Sheet7" and "Sheet8" added just
                // before by the two codec exports.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet9"];
                // A1:I1 spans the nine headers.
                oSheet.get_Range("A1", "I1").Font.Bold = true;
                oSheet.Name = CODEC_POLICY;

                //------------------- Title -----------------//
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "region name";
                oSheet.Cells[1, 3] = AUDIO_CODEC;
                oSheet.Cells[1, 4] = VIDEO_CODEC;
                oSheet.Cells[1, 5] = "picture size";
                oSheet.Cells[1, 6] = "frame rate";
                oSheet.Cells[1, 7] = "target rate";
                oSheet.Cells[1, 8] = "audio class";
                oSheet.Cells[1, 9] = "video class";

                //------------------------------------------------------//
                ArrayList oCodecPolicys = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocRCodecPolicy)",
                                                   Common.PATH_RCODEC_POLICY);

                // Each policy takes one row, starting at row 2, and row advances once per policy.
                int row = 2;
                string szCPTagId = "";
                string szRegionid = "";
                string szProps = "";
                string szInfo = "";
                string szRegionname = "";
                string szRegionTagId = "";

                string[] saTmp = null;
                string[] saTmp2 = null;

                //-------------------------------------------------------//                

                for (int i = 0; i < oCodecPolicys.Count; i++)
                { 
                    CLdapEntry oCodecPolicy = (CLdapEntry)oCodecPolicys[i];

                    // A fresh builder for each policy collects the region names for column 2.
                    System.Text.StringBuilder szRegStrBuilder = new System.Text.StringBuilder();
                    // cmatTag is read without a check, so every policy must carry it.
                    szCPTagId = ((CAttribute)oCodecPolicy.Attributes["cmatTag"]).Value;

                    // apatRegionId is read as a list of values, and getValues is called on it
                    // without a check, so the attribute must be present.
                    ArrayList oRegIds
                        = ((CAttribute)oCodecPolicy.Attributes["apatRegionId"]).getValues();
                    
                    // A policy must reference at least one region. Entry [0] also supplies the tag
                    // shown in the progress text.
                    szRegionid = (string)oRegIds[0];
                    szRegionTagId = (string)oRegIds[0];
                    // An unknown region tag makes the indexer return null, and Append adds nothing
                    // for it. For ids {r1, r9} with only r1 known, the result is "RegionOne/".
                    szRegStrBuilder.Append((string)oHash[szRegionid]);

                    // The loop starts at 1 so that every later name gets a leading "/". Regions r1
                    // and r2 named One and Two give "One/Two".
                    for( int j = 1; j < oRegIds.Count; j++ )
                    {
                        szRegionid = (string)oRegIds[j];
                        szRegStrBuilder.Append("/" + ((string)oHash[szRegionid]));
                    }                    
                     
                    oSheet.Cells[row, 1] = ExcelCommon.makeExcelTextData(szCPTagId);
                    oSheet.Cells[row, 2] = szRegStrBuilder.ToString();
                    
                    // confatPartyInfo is mandatory on every policy entry; if it is absent, the
                    // cast yields null and the export stops.
                    szInfo = ((CAttribute)oCodecPolicy.Attributes["confatPartyInfo"]).Value;

                    // confatPartyInfo is split into '&' tokens, and each token is split into key
                    // and value at '='.
                    saTmp = szInfo.Split(new Char[] { '&' });
                    // Holds the zero-based index into the codec name tables, recomputed for each
                    // codec key.
                    int nCodecId = 0;
                    for (int ia = 0; ia < saTmp.Length; ia++)
                    {
                        String sTmp = saTmp[ia];
                        // Only the first two pieces are used, so in "a=b=c" the value is "b".
                        saTmp2 = sTmp.Split(new Char[] { '=' });
                        // Every '&' token must contain '=', because element [1] is read before the
                        // key is checked. Keys with an empty value are skipped, so their cells
                        // stay blank.
                        if( saTmp2 != null && saTmp2[1].CompareTo("") != 0 )
                        {
                            switch (saTmp2[0])
                            {
                                case "audio.codec":
                                    // The stored codec value is a 1-based position in
                                    // ExcelCommon.AUDIO_CODEC, so "audio.codec=3" selects
                                    // AUDIO_CODEC[2]. A non-numeric value makes Int32.Parse throw,
                                    // which ends the whole policy sheet.
                                    nCodecId = Int32.Parse(saTmp2[1]) - 1;
                                    // A stored value of 0, or any value above the table's length,
                                    // gives an index outside AUDIO_CODEC. The lookup then throws
                                    // and ends the policy sheet.
                                    oSheet.Cells[row, 3] = ExcelCommon.AUDIO_CODEC[nCodecId];
                                    break;
                                case "video.codec":
                                    // The same 1-based rule applies here: "video.codec=1" selects
                                    // VIDEO_CODEC[0].
                                    nCodecId = Int32.Parse(saTmp2[1]) - 1;
                                    oSheet.Cells[row, 4] = ExcelCommon.VIDEO_CODEC[nCodecId];
                                    break;
                                case "video.picture.size":
                                    // Picture size, frame rate and target rate are written as
                                    // stored, without any table lookup.
                                    oSheet.Cells[row, 5] = saTmp2[1];
                                    break;
                                case "video.frame.rate":
                                    oSheet.Cells[row, 6] = saTmp2[1];
                                    break;
                                case "video.target.rate":
                                    oSheet.Cells[row, 7] = saTmp2[1];
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // apatProps is optional. Without it, the audio and video class cells stay
                    // blank.
                    if (oCodecPolicy.Attributes.ContainsKey("apatProps"))
                    {
                        // szProps and saTmp are reused from the party info pass, and each is
                        // overwritten before use.
                        szProps = ((CAttribute)oCodecPolicy.Attributes["apatProps"]).Value;
                        saTmp = szProps.Split(new Char[] { '&' });

                        for (int ib = 0; ib < saTmp.Length; ib++)
                        {
                            String sTmp = saTmp[ib];
                            saTmp2 = sTmp.Split(new Char[] { '=' });
                            // The '&' tokens of apatProps are parsed the same way. A token without
                            // '=' is accepted here only if its key matches no case.
                            switch (saTmp2[0])
                            {
                                case "aud.cclass":
                                    // A non-empty class tag is translated through oAudioHash, and
                                    // an empty one is written to the cell as is.
                                    if (saTmp2[1].CompareTo("") != 0)
                                    {
                                        // The class tag is mapped to the codec class name through
                                        // the hash filled by exportAudioCodec; a tag that is not
                                        // in the hash writes an empty cell.
                                        oSheet.Cells[row, 8] 
                                            = (string)oAudioHash[saTmp2[1]];
                                    }
                                    else
                                    {
                                        oSheet.Cells[row, 8] = saTmp2[1];
                                    }
                                    break;
                                case "vdo.cclass":
                                    // The video class follows the same rule through oVideoHash and
                                    // writes column 9.
                                    if (saTmp2[1].CompareTo("") != 0)
                                    {
                                        oSheet.Cells[row, 9]
                                            = (string)oVideoHash[saTmp2[1]];
                                    }
                                    else
                                    {
                                        oSheet.Cells[row, 9] = saTmp2[1];
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                        
                    // Progress is labelled with the policy's first region tag, not with its own
                    // cmatTag.
                    oFrm.updateProgress("Get", CODEC_POLICY, oCodecPolicys.Count, i + 1, szRegionTagId);
                    row++;
                }
                // Category progress is reported once, after all policies.
                oFrm.updateCategoryProgress("Export", "System");
            }
            catch (Exception e)
            {
                // The rethrow leaves reporting to the caller, so the message box appears only
                // once.
                throw e;
            }
        
        }

        /// <summary>
        /// Writes the audio codec class sheet and returns a map of cmatTag to cn for the codec
        /// policy sheet. Failures propagate to exportRegion.
        /// </summary>
        private System.Collections.Hashtable exportAudioCodec(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                // Filled as rows are written and returned to exportRegion, which hands it to
                // exportCodecPolicy to translate aud.cclass tags.
                System.Collections.Hashtable hashBandWidthInfo
                    = new System.Collections.Hashtable();

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // Expects the default name "Sheet7" for the sheet just added.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet7"];
                oSheet.get_Range("A1", "D1").Font.Bold = true;
                oSheet.Name = AUDIO_CODEC;

                //------------------- Title -----------------//
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";
                oSheet.Cells[1, 4] = "Preference";

                //------------------------------------------------------//
                ArrayList oCodecPeers = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCClass)",
                                           Common.PATH_AUDIO_CCLASS);

                //-------------------------------------------------------//                                
                int row = 2;
                string szName = "";
                string szDesc = "";

                string szPartyInfo = "";
                string szCCLTagId = "";
                string[] szTmp = null;
                string[] saTmp = null;
                //-------------------------------------------------------//  

                for (int nPeer = 0; nPeer < oCodecPeers.Count; nPeer++)
                {
                    CLdapEntry oPeer = (CLdapEntry)oCodecPeers[nPeer];
                    // A new builder for each class collects the decoded codec list for column 4.
                    System.Text.StringBuilder szStrBuilder
                        = new System.Text.StringBuilder();

                    // cmatTag and cn are read without checks. Their values feed both the hash and
                    // the first two columns.
                    szCCLTagId = ((CAttribute)oPeer.Attributes["cmatTag"]).Value;
                    szName 
                        = ((CAttribute)oPeer.Attributes["cn"]).Value;

                    // A duplicate cmatTag throws on Add and aborts the region export chain.
                    hashBandWidthInfo.Add(szCCLTagId, szName);

                    if ((CAttribute)oPeer.Attributes["description"] != null)
                        szDesc = ((CAttribute)oPeer.Attributes["description"]).Value;                    
                    else
                        szDesc = "";

                    oSheet.Cells[row, 1] = ExcelCommon.makeExcelTextData(szCCLTagId);
                    oSheet.Cells[row, 2] = szName;
                    oSheet.Cells[row, 3] = szDesc;

                    // confatPartyInfo is read without a check, so every audio class must carry it.
                    // Otherwise the region chain stops in exportRegion's catch.
                    szPartyInfo
                        = ((CAttribute)oPeer.Attributes["confatPartyInfo"]).Value;

                    // Codec lists in party info are '/'-separated, unlike the '&'-separated policy
                    // properties.
                    szTmp = szPartyInfo.Split(new Char[] { '/' });

                    if (szTmp.Length > 0)
                    {
                        // The first segment is handled outside the loop so that it is written
                        // without a leading "/".
                        String szTmp2 = szTmp[0];
                        saTmp = szTmp2.Split(new Char[] { '=' });

                        // The first segment's value is always taken as a codec number, whatever
                        // its key. For "audio.codec=2/audio.codec=5", this gives AUDIO_CODEC[1]
                        // then "/" plus AUDIO_CODEC[4].
                        int nPre = Int32.Parse(saTmp[1]) - 1;
                        szStrBuilder.Append(ExcelCommon.AUDIO_CODEC[nPre]);

                        // Starts at 1. For the segments a=2/b=3/audio.codec=4, only the first and
                        // third give names: AUDIO_CODEC[1], then "/" plus AUDIO_CODEC[3].
                        for (int nIp = 1; nIp < szTmp.Length; nIp++)
                        {
                            String szTmp3 = szTmp[nIp];
                            saTmp = szTmp3.Split(new Char[] { '=' });

                            // Later segments count only when their key is audio.codec; other keys
                            // are ignored.
                            switch (saTmp[0])
                            {
                                case "audio.codec":
                                    // A segment with this key but no '=' has no element [1], so it
                                    // throws and ends the chain.
                                    nPre = Int32.Parse(saTmp[1]) - 1;
                                    szStrBuilder.Append("/"
                                        + ExcelCommon.AUDIO_CODEC[nPre]);
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Column 4 holds the decoded names, and the raw party info is not written
                        // on this path.
                        oSheet.Cells[row, 4] = szStrBuilder.ToString();
                    }
                    else
                    {
                        oSheet.Cells[row, 4] = szPartyInfo;
                    }
                    oFrm.updateProgress("Get", AUDIO_CODEC, oCodecPeers.Count, nPeer + 1, szName);
                    row++;
                }
                oFrm.updateCategoryProgress("Export", "System");
                // Returned only after every class row is written. Any exception instead reaches
                // exportRegion's catch through the rethrow below.
                return hashBandWidthInfo;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Writes the video codec class sheet and returns a map of cmatTag to cn used for the video
        /// class column of the policy sheet.
        /// </summary>
        private System.Collections.Hashtable exportVideoCodec(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                // Maps each video class cmatTag to its cn for the vdo.cclass column of the policy
                // sheet.
                System.Collections.Hashtable hashBandWidthInfo
                    = new System.Collections.Hashtable();

                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // Expects the default name "Sheet8" for the sheet just added.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet8"];
                oSheet.get_Range("A1", "D1").Font.Bold = true;
                oSheet.Name = VIDEO_CODEC;

                //------------------- Title -----------------//
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";
                oSheet.Cells[1, 4] = "Video Info";

                //------------------------------------------------------//
                ArrayList oCodecPeers = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCClass)",
                                           Common.PATH_VIDEO_CCLASS);

                //-------------------------------------------------------//                                
                int row = 2;
                string szName = "";
                string szDesc = "";
                string szVideoInfo = "";
                string szCCLTagId = "";
                //-------------------------------------------------------//  
                for (int nPeer = 0; nPeer < oCodecPeers.Count; nPeer++)
                {
                    CLdapEntry oPeer = (CLdapEntry)oCodecPeers[nPeer];                    

                    // cn and cmatTag are read without checks. They are read in the reverse order
                    // of the audio side, which does not change the result.
                    szName
                        = ((CAttribute)oPeer.Attributes["cn"]).Value;
                    szCCLTagId = ((CAttribute)oPeer.Attributes["cmatTag"]).Value;
                    // A duplicate cmatTag throws here, just as on the audio side.
                    hashBandWidthInfo.Add(szCCLTagId, szName);

                    if ((CAttribute)oPeer.Attributes["description"] != null)
                        szDesc = ((CAttribute)oPeer.Attributes["description"]).Value;
                    else
                        szDesc = "";

                    oSheet.Cells[row, 1] = ExcelCommon.makeExcelTextData(szCCLTagId);
                    oSheet.Cells[row, 2] = szName;
                    oSheet.Cells[row, 3] = szDesc;

                    // confatPartyInfo is read without a check, as on the audio side.
                    szVideoInfo
                        = ((CAttribute)oPeer.Attributes["confatPartyInfo"]).Value;
                    // Video party info is copied raw; it is not decoded through VIDEO_CODEC.
                    oSheet.Cells[row, 4] = szVideoInfo;
                    oFrm.updateProgress("Get", VIDEO_CODEC, oCodecPeers.Count, nPeer + 1, szName);
                    row++;
                }
                oFrm.updateCategoryProgress("Export", "System");
                return hashBandWidthInfo;
            }
            catch (Exception e)
            {
                // Rethrown so that exportRegion's handler reports it, once.
                throw e;
            }
        }
        /// <summary>
        /// Adds a sheet expected as "Sheet45", names it "location group", and writes one row per
        /// location group, with its total, audio and video band values taken from apatProps. Errors
        /// are logged, shown and swallowed.
        /// </summary>
        public void exportLocationGroup(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportLocationGroup Start");

                //------------------- setting excel sheet -----------------//
                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // The lookup succeeds only when the new sheet receives the default name "Sheet45".
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet45"];
                oSheet.get_Range("A1", "F1").Font.Bold = true;
                oSheet.Name = LOCATION_GROUP;

                //------------------- Title -----------------//
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";
                oSheet.Cells[1, 4] = "Bandwidth";
                oSheet.Cells[1, 5] = "Audio_Bandwidth";
                oSheet.Cells[1, 6] = "Video_Bandwidth";

                //------------------------------------------------------//
                ArrayList oLocationGroups = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocLocationGroup)", Common.PATH_LOCATION_GROUP);

                //-------------------------------------------------------//                                
                int row = 2;
                string szTagid;
                string szName;
                string szDesc;
                string szProps;
                string szTotalBand;
                string szAudBand;
                string szVideoBand;

                string[] szTemp;
                string[] szTemp1;
                //-------------------------------------------------------//
                for (int i = 0; i < oLocationGroups.Count; i++)
                {
                    CLdapEntry oLocation = (CLdapEntry)oLocationGroups[i];

                    // apatTag and cn are read without checks, so a group missing either one stops
                    // the sheet at that row.
                    szTagid = ((CAttribute)oLocation.Attributes["apatTag"]).Value;
                    szName = ((CAttribute)oLocation.Attributes["cn"]).Value;

                    if ((CAttribute)oLocation.Attributes["description"] != null)
                        szDesc = ((CAttribute)oLocation.Attributes["description"]).Value;                    
                    else
                        szDesc = "";

                    // apatProps is mandatory here; a group without it ends the export.
                    szProps = ((CAttribute)oLocation.Attributes["apatProps"]).Value;

                    oSheet.Cells[row, 1] = ExcelCommon.makeExcelTextData(szTagid);
                    oSheet.Cells[row, 2] = szName;
                    oSheet.Cells[row, 3] = szDesc;

                    // Properties are '&'-separated key=value pairs, and every token must contain
                    // '='. Only the three band keys are written.
                    szTemp = szProps.Split(new Char[] { '&' });

                    // Keys other than total.band, audio.band and video.band are ignored, and a key
                    // given twice leaves its last value in the cell.
                    for (int x = 0; x < szTemp.Length; x++)
                    {
                        String szProp = szTemp[x];

                        // The token is split at every '=', so for "total.band=100" the key is
                        // total.band and 100 goes to column 4.
                        szTemp1 = szProp.Split(new Char[] { '=' });

                        // The cases are ordered differently from the columns, with video.band
                        // before audio.band. This changes nothing, because each key writes its own
                        // cell.
                        switch (szTemp1[0])
                        {
                            case "total.band":
                                oSheet.Cells[row, 4] = szTemp1[1];
                                break;
                            case "video.band":
                                oSheet.Cells[row, 6] = szTemp1[1];
                                break;
                            case "audio.band":
                                oSheet.Cells[row, 5] = szTemp1[1];
                                break;
                            default:
                                break;
                        }
                    }

                    // Progress uses the LOCATION label with the group's name.
                    oFrm.updateProgress("Get", LOCATION, oLocationGroups.Count, i + 1, szName);
                    row++;
                }
                // This sheet reports the "Event" category once, after the loop.
                oFrm.updateCategoryProgress("Export", "Event");

                DebugView.Debug.println("################### exportLocationGroup End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Adds a sheet expected as "Sheet4", names it "location", and writes one row per location.
        /// Its band values come from apatProps and its group's name from a separate lookup. Errors
        /// are logged, shown and swallowed.
        /// </summary>
        public void exportLocation(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {
                DebugView.Debug.println("################### exportLocation Start");

                //------------------- setting excel sheet -----------------//
                oWB.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // "Sheet4" must be the default name Excel gives to this added sheet at this point
                // in the call order.
                Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets["Sheet4"];
                // A1:G1 covers the seven headers.
                oSheet.get_Range("A1", "G1").Font.Bold = true;
                oSheet.Name = LOCATION;

                //------------------- Title -----------------//
                oSheet.Cells[1, 1] = "TagId";
                oSheet.Cells[1, 2] = "Name";
                oSheet.Cells[1, 3] = "Desc";
                oSheet.Cells[1, 4] = "Bandwidth";
                oSheet.Cells[1, 5] = "Audio_Bandwidth";
                oSheet.Cells[1, 6] = "Video_Bandwidth";
                oSheet.Cells[1, 7] = "Location_Group";

                //------------------------------------------------------//
                ArrayList oLocations = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocLocation)", Common.PATH_LOCATIONS);

                //-------------------------------------------------------//
                int row = 2;
                string szTagid;
                string szName;
                string szDesc;
                string szProps;
                string szTotalBand;
                string szAudBand;
                string szVideoBand;

                string szLocGroupId;
                string szLocGroupName = "";

                string[] szTemp;
                string[] szTemp1;
                //-------------------------------------------------------//
                for (int i = 0; i < oLocations.Count; i++)
                {
                    CLdapEntry oLocation = (CLdapEntry)oLocations[i];
                    szLocGroupName = "";

                    // apatTag and cn are read without checks, so every location must carry both.
                    szTagid = ((CAttribute)oLocation.Attributes["apatTag"]).Value;
                    szName = ((CAttribute)oLocation.Attributes["cn"]).Value;

                    if ((CAttribute)oLocation.Attributes["description"] != null)
                        szDesc = ((CAttribute)oLocation.Attributes["description"]).Value;                    
                    else
                        szDesc = "";

                    // Locations without a group leave column 7 empty, because the name was reset
                    // at the top of the loop.
                    if (oLocation.Attributes.ContainsKey("apatLocationGroupId"))
                    {
                        szLocGroupId = ((CAttribute)oLocation.Attributes["apatLocationGroupId"]).Value;
                        // Each location costs one extra directory read for its group name.
                        szLocGroupName = loadLocationGroup(szLocGroupId);
                    }

                    // apatProps is read without a check, so a location that lacks it throws and
                    // ends the sheet.
                    szProps = ((CAttribute)oLocation.Attributes["apatProps"]).Value;

                    oSheet.Cells[row, 1] = ExcelCommon.makeExcelTextData(szTagid);
                    oSheet.Cells[row, 2] = szName;
                    oSheet.Cells[row, 3] = szDesc;
                    oSheet.Cells[row, 7] = szLocGroupName;

                    // Parsed like the location group sheet: '&' pairs, each split at '=', and only
                    // the three band keys are kept.
                    szTemp = szProps.Split(new Char[] { '&' });

                    for (int x = 0; x < szTemp.Length; x++)
                    {
                        String szProp = szTemp[x];

                        // A token without '=' has no element [1]. It throws only when its key is
                        // one of the three band keys, since the default case never reads [1].
                        szTemp1 = szProp.Split(new Char[] { '=' });
                        switch (szTemp1[0])
                        {
                            case "total.band":
                                oSheet.Cells[row, 4] = szTemp1[1];
                                break;
                            case "audio.band":
                                oSheet.Cells[row, 5] = szTemp1[1];
                                break;
                            case "video.band":
                                oSheet.Cells[row, 6] = szTemp1[1];
                                break;
                            default:
                                break;
                        }
                    }

                    // Progress is labelled LOCATION, with the location's name.
                    oFrm.updateProgress("Get", LOCATION, oLocations.Count, i + 1, szName);
                    row++;
                }
                oFrm.updateCategoryProgress("Export", "System");

                DebugView.Debug.println("################### exportLocation End");
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                oFrm.ExceptionMessageBox(e);
            }
        }

        /// <summary>
        /// Reads the location group entry whose DN is built from the given tag, and returns its cn,
        /// or an empty string when the entry has no cn.
        /// </summary>
        private string loadLocationGroup(string sId)
        {
            try
            {
                // The DN is built as "apatTag=<id>,<group path>". An id containing DN special
                // characters changes the DN that is read.
                Hashtable oHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("apatTag=" + sId + "," + Common.PATH_LOCATION_GROUP));

                // An entry without cn gives "", not an error. Lookup failures are rethrown to the
                // calling export.
                if (oHash.ContainsKey("cn"))
                    return ((CAttribute)oHash["cn"]).Value;

            }
            catch (Exception e)
            {
                throw e;
            }
            return "";

        }

        /// <summary>
        /// Builds the DN "apatTag=&lt;id&gt;," plus PATH_GLOBAL, reads it with getProperty and
        /// returns its cn. Failures are rethrown to exportSmartDirectoryPreference.
        /// </summary>
        private string loadSmartDirectory(string sId)
        {
            try
            {
                // Resolves a directory tag to its cn under PATH_GLOBAL. An empty result makes the
                // preference loop drop the tag.
                Hashtable oHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("apatTag=" + sId + "," + Common.PATH_GLOBAL));

                if (oHash.ContainsKey("cn"))
                    return ((CAttribute)oHash["cn"]).Value;

            }
            catch (Exception e)
            {
                throw e;
            }
            return "";

        }

        /// <summary>
        /// Uses the same DN pattern as loadSmartDirectory, but returns apatIpAddress instead of cn.
        /// The tag is inserted into the DN as given, and failures are rethrown to the caller.
        /// </summary>
        private string loadCallManager(string nId)
        {
            try
            {
                // Returns the apatIpAddress of the entry under PATH_GLOBAL, or "" if the entry has
                // none.
                Hashtable oHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("apatTag=" + nId + "," + Common.PATH_GLOBAL));

                if (oHash.ContainsKey("apatIpAddress"))
                    return ((CAttribute)oHash["apatIpAddress"]).Value;

            }
            catch (Exception e)
            {
                throw e;
            }
            return "";

        }

        /// <summary>
        /// The call manager preference sheet uses this to turn each cmatCmList tag into a name. The
        /// tag is inserted into the DN as given, and failures are rethrown.
        /// </summary>
        private string loadCmProfileList(string sId)
        {
            try
            {
                // Resolves a tag to its cn under PATH_DEVICES, and returns "" when there is no cn.
                Hashtable oHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("apatTag=" + sId + "," + Common.PATH_DEVICES));

                if (oHash.ContainsKey("cn"))
                    return ((CAttribute)oHash["cn"]).Value;
    
            }
            catch (Exception e)
            {
                throw e;
            }
            return "";

        }

	}
}
