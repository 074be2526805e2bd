/*
 * Shows the announcements of one media cluster and language in a table and writes each row's
 * chosen package version or custom file back to LDAP. Picking a cluster in cbPref loads its
 * languages. Picking a language first rebuilds the version combo and columns (LoadVersionList),
 * then the rows (LoadAnnouncementList); this order matters because rows are sized to the column
 * count and matched against column headers. Columns 0 to 3 hold ID, name, description and custom
 * file, and every column from 4 on is a version checkbox. Select, checkbox clicks, the custom-file
 * picker and the properties dialog only edit rows in memory, all sharing the m_bIsChange guard.
 * Apply then rebuilds each edited row's mdatAnnouncement values from those edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ui.media.announcement.Prop;

namespace weltedex.ui.media.announcement
{
    public partial class AnnouncementSettingFrm : weltedex.share.control.ContentControl, IUserLevel
    {
        /// <summary>
        /// Designer container for components such as the context menu; the Dispose override in the
        /// partial class releases it when the control is disposed.
        /// </summary>
        private IContainer components = null;

        #region field member
        //language
        private Hashtable m_oLanguageHash = new Hashtable();
        //Announcement Id
        private Hashtable m_oAnnoIdHash = new Hashtable();
        //announcement version
        private Hashtable m_oVersionHash = new Hashtable();
        //announcement id : ldap data
        private Hashtable m_oAnnoIdLdapStringHash = new Hashtable();
        //announcement schedule : ldap data
        private Hashtable m_oAnnoScheduleStringHash = new Hashtable();
        //package list
        private ArrayList m_oPackageList = new ArrayList();
        //announcement setting ldap line save list, List of AnnoLdapString
        private ArrayList m_oAnnoLdapStringList = new ArrayList();
        //language list
        public ArrayList m_oLanguageLdapList = new ArrayList();

        //server node
        private MenuNode m_oServerNode;
        private weltedex.sscp.provider.SSCPPSProvider m_oPSProvider;
        private weltedex.sscp.provider.FTPInfo m_oFTPInfo;
        private string m_sSessionIp;
        private int m_nServerPort;

        //file list
        private Hashtable m_oCustomList;
        private int m_nTag;

        /// <summary>
        /// Re-entrance guard. While true, tAnnouncementList_CellCheckChanged skips its body. It is
        /// set around programmatic checkbox changes so that a nested check event cannot clear the
        /// Custom File text or re-check a column.
        /// </summary>
        private bool m_bIsChange = false;
        /// <summary>
        /// Set on cell mouse down and cleared on mouse up.
        /// </summary>
        private bool m_bCellMouseDown = false;

        #endregion

        #region construct
        /// <summary>
        /// The server node is the source of the LDAP connection (through its DS) and of the user
        /// level used throughout the form.
        /// </summary>
        public AnnouncementSettingFrm(MenuNode oServerNode)
        {
            // Must run first, since every later statement uses controls created by the designer
            // code.
            InitializeComponent();

            m_oServerNode = oServerNode;

            initComponent();
            // The menu is attached before levelControl runs, so that levelControl can detach it
            // again for Monitor users. Swapping these two lines would leave the menu active for
            // them.
            tAnnouncementList.ContextMenuStrip = cmsAnnoSetting;
            levelControl();
        }
        #endregion

        #region level control
        /// <summary>
        ///     계정에 따른 버튼및 메뉴를 설정한다. 
        ///     Monitor만 메뉴및 버튼을 비활성화 시킨다.
        /// </summary>
        public void levelControl()
        {
            // Monitor-level users lose the context menu, so Properties and Schedule cannot be
            // opened. Select and Save are disabled, and double-click returns at once for them.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                tAnnouncementList.ContextMenuStrip = null;
                btnSelect.Enabled = false;
                btnSave.Enabled = false;
            }
        }
        #endregion

        #region private control function

        /// <summary>
        /// Sets only the control's title text.
        /// </summary>
        private void initComponent()
        {
            this.Text = "Announcement Setting";
        }

        #endregion

        #region public function

        /// <summary>
        /// Table Control Return
        /// </summary>
        public CTable GetControl()
        {
            // Gives other forms direct access to the announcement table.
            return tAnnouncementList;
        }

        /// <summary>
        /// The key is the mdatTag value that LoadMsPrefList stored for the chosen cluster. The
        /// search filters use it as cmatMediaClusterId. With no selection, the cast yields null and
        /// GetKey throws NullReferenceException, which the loaders catch and only log.
        /// </summary>
        public string GetPrefId()
        {
            ListObject oItem = (ListObject)cbPref.SelectedItem;

            return oItem.GetKey();
        }

        /// <summary>
        /// The item was built from the cluster's mdatTag and cn. Its text is what
        /// GetClusterPSProviderList and GetMediaClusterList receive as the cluster name.
        /// </summary>
        public string GetPrefName()
        {
            ListObject oItem = (ListObject)cbPref.SelectedItem;

            return oItem.ToString();
        }

        /// <summary>
        /// Returns the raw mdatLang value stored as the key by GetLanguageList, not the display
        /// name shown in the combo.
        /// </summary>
        public string GetLangId()
        {
            ListObject oItem = (ListObject)cbLanguage.SelectedItem;

            return oItem.GetKey();
        }        
        #endregion

        #region private function
        
        /// <summary>
        /// Entry point of the load chain, and it is not called from the constructor. It fills
        /// cbPref from every mdocMediaCluster entry under the media preference base, then selects
        /// index 0. That selection change drives cbPref_SelectedIndexChanged, which loads
        /// languages, which in turn loads versions and rows.
        /// </summary>
        public void LoadMsPrefList()
        {
            cbPref.Items.Clear();

            try
            {
                ArrayList prefList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=mdocMediaCluster)",
                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));

                if (prefList.Count > 0)
                {
                    for (int i = 0; i < prefList.Count; i++)
                    {
                        // A missing cn or mdatTag attribute leaves an empty string, so the cluster
                        // is still listed, with an empty name or key.
                        string sName = "";
                        string sTag = "";

                        weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)prefList[i];

                        if (oEntry.Attributes.ContainsKey("cn"))
                        {
                            sName = ((weltedex.ldap.CAttribute)oEntry.Attributes["cn"]).Value;
                        }
                        if (oEntry.Attributes.ContainsKey("mdatTag"))
                        {
                            sTag = ((weltedex.ldap.CAttribute)oEntry.Attributes["mdatTag"]).Value;
                        }

                        ListObject oItem = new ListObject(sTag, sName);
                        cbPref.Items.Add(oItem);
                    }

                    // After Clear the index is -1, so setting it to 0 is a real change, and it
                    // starts the language load for the first cluster.
                    cbPref.SelectedIndex = 0;
                }
                else
                {
                    // No clusters at all is handled like any other failure below: an error box,
                    // then TimeoutRestart on the server node with the message.
                    throw new Exception("Not exist media cluster.");
                }
            }
            catch (NullReferenceException e)
            {
                // A NullReferenceException, such as a node without DS or Ldap, is only logged; no
                // message box appears and TimeoutRestart is not called.
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
            catch (Exception e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, e.Message);
            }
        }

        /// <summary>
        /// Collects the distinct mdatLang values of the cluster's mdocPackage entries. Each value
        /// is parsed as an integer and shown through Common.GetMediaLanguage. A non-numeric
        /// language value throws FormatException, which ends in a warning box, leaving the combo
        /// with the languages added before the failure.
        /// </summary>
        private void GetLanguageList(string sPrefId)
        {
            try
            {
                cbLanguage.Items.Clear();
                // The hashtable is only a de-duplication set. Two packages with language "1" add
                // one combo item.
                m_oLanguageHash.Clear();

                string sSearchFilter =
                    "(&(cmatMediaClusterId=" + sPrefId + ")" +
                    "(objectClass=mdocPackage))";

                ArrayList arLanguages = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sSearchFilter,
                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PACKAGE));

                //Language List

                for (int i = 0; i < arLanguages.Count; i++)
                {
                    weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arLanguages[i];
                    if (oEntry.Attributes.ContainsKey("mdatLang"))
                    {
                        string sLanguage = ((weltedex.ldap.CAttribute)oEntry.Attributes[("mdatLang")]).Value;
                        if (!m_oLanguageHash.ContainsKey(sLanguage))
                        {
                            m_oLanguageHash.Add(sLanguage, sLanguage);
                        }
                    }
                }

                // Hashtable enumeration order is not insertion order, so the combo order, and
                // which language ends up at index 0, follows the hashtable and not the LDAP
                // result.
                foreach (DictionaryEntry item in m_oLanguageHash)
                {
                    string sLanguageKey = item.Key.ToString();
                    int nLanguageKey = int.Parse(sLanguageKey);
                    string sLanguage = weltedex.comm.Common.GetMediaLanguage(nLanguageKey);
                    ListObject oItem = new ListObject(item.Key.ToString(), sLanguage);
                    cbLanguage.Items.Add(oItem);
                }

                if (cbLanguage.Items.Count > 0)
                {
                    // Selecting the first language starts cbLanguage_SelectedIndexChanged, which
                    // loads versions and then rows. When no package has a language, nothing is
                    // selected and the table keeps its previous content.
                    cbLanguage.SelectedIndex = 0;
                }
            }
            catch (NullReferenceException e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Rebuilds both the version combo and the whole column model. The model gets the four
        /// fixed columns, then one 50-pixel checkbox column per distinct mdatPackVersion of the
        /// cluster and language, in ascending numeric order. All later code treats column index 4
        /// and up as version columns.
        /// </summary>
        private void LoadVersionList()
        {
            try
            {
                cbVersion.Items.Clear();
                m_oVersionHash.Clear();
                // Columns are cleared before the search, so any exception leaves the table with no
                // version columns.
                cModelAnnouncement.Columns.Clear();

                // Both GetPrefId and GetLangId must have a selection here; otherwise a
                // NullReferenceException is caught below and only logged.
                string sSearchFilter =
                    "(&(cmatMediaClusterId=" + GetPrefId() + ")" +
                    "(mdatLang=" + GetLangId() + "))";

                ArrayList arPackages = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sSearchFilter,
                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PACKAGE));

                for (int i = 0; i < arPackages.Count; i++)
                {
                    weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arPackages[i];
                    if (oEntry.Attributes.ContainsKey("mdatPackVersion"))
                    {
                        string sVersion = ((weltedex.ldap.CAttribute)oEntry.Attributes[("mdatPackVersion")]).Value;
                        if (!m_oVersionHash.ContainsKey(sVersion))
                        {
                            m_oVersionHash.Add(sVersion, sVersion);
                        }
                    }
                }

                XPTable.Models.TextColumn cModelId = new XPTable.Models.TextColumn("ID", 50);
                XPTable.Models.TextColumn cModelAnnouncementName = new XPTable.Models.TextColumn("Announcement", 150);
                XPTable.Models.TextColumn cModelDescription = new XPTable.Models.TextColumn("Description", 150);
                XPTable.Models.TextColumn cModelCustomItem = new XPTable.Models.TextColumn("Custom File", 150);

                // Column order is fixed and other methods rely on it: 0 announcement ID, 1 name, 2
                // description, 3 custom file. The hard-coded checks j != 0..3 and the start index
                // 4 depend on this.
                this.cModelAnnouncement.Columns.Add(cModelId);
                this.cModelAnnouncement.Columns.Add(cModelAnnouncementName);
                this.cModelAnnouncement.Columns.Add(cModelDescription);
                this.cModelAnnouncement.Columns.Add(cModelCustomItem);                

                List<string> sortList = new List<string>();

                foreach (DictionaryEntry item in m_oVersionHash)
                {
                    // Parsing each version here makes a non-numeric version throw before sorting.
                    // The FormatException then shows a warning, leaving only the four fixed
                    // columns and an empty version combo.
                    double nValue = double.Parse(item.Value.ToString(), CultureInfo.InvariantCulture);
                    sortList.Add(item.Value.ToString());
                }

                // Sorts by numeric value with the invariant culture, so "1.000", "10.000", "9.500"
                // become 1.000, 9.500, 10.000, whereas a plain string sort would put 10.000 before
                // 9.500.
                sortList.Sort(delegate(string a, string b)
                {
                    return double.Parse(a, CultureInfo.InvariantCulture).CompareTo(double.Parse(b, CultureInfo.InvariantCulture));
                });

                for (int i = 0; i < sortList.Count; i++)
                {
                    // The header and combo text are the stored version string, so they match the
                    // versions held in announcement entries. Save and the properties dialog compare
                    // against these headers.
                    string sVersion = sortList[i];
                    ListObject oItem = new ListObject(sVersion, sVersion);
                    cbVersion.Items.Add(oItem);

                    // The checkbox column's header text is the version string itself; nothing else
                    // ties a column to its version.
                    XPTable.Models.CheckBoxColumn cModelCb = new XPTable.Models.CheckBoxColumn(sVersion, 50);
                    this.cModelAnnouncement.Columns.Add(cModelCb);
                }

                if (cbVersion.Items.Count > 0)
                {
                    // Defaults Select to the lowest version. With no packages the combo stays
                    // empty.
                    cbVersion.SelectedIndex = 0;
                }
            }
            catch (NullReferenceException e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Rebuilds every row from the cluster and language's announcement entries. For each entry
        /// it reads the name and description from mdatProps and the ID from mdatAnnounId. It parses
        /// every mdatAnnouncement value into AnnouncementData, keeps the raw schedule values, then
        /// marks the active choice: a custom file's display name goes into column 3, and a package
        /// entry checks the version column with its exact header. Must run after LoadVersionList.
        /// </summary>
        private void LoadAnnouncementList()
        {
            try
            {
                tAnnouncementList.TableModel.Rows.Clear();

                // Sized from the current column count, so the columns must already exist. One
                // array is allocated here and filled again for every row.
                XPTable.Models.Cell[] arCell = new XPTable.Models.Cell[tAnnouncementList.ColumnCount]; //Item Column count

                XPTable.Models.CellStyle cellStyle = new XPTable.Models.CellStyle();
                cellStyle.Padding = new XPTable.Models.CellPadding(10, 0, 0, 0);
                
                string sSearchFilter =
                    "(&(cmatMediaClusterId=" + GetPrefId() + ")" +
                    "(mdatLang=" + GetLangId() + "))";

                ArrayList arAnnouncements = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sSearchFilter,
                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_ANNOUNCEMENT));

                for (int i = 0; i < arAnnouncements.Count; i++)
                {
                    string sId = "";
                    string sAnnoId = "";
                    string sName = "";
                    string sDescription = "";
                    ArrayList arAnnouncement = new ArrayList();
                    ArrayList arSchedule = new ArrayList();

                    weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arAnnouncements[i];

                    // mdatProps uses the same & and = layout that MakeAnnoLdapString writes; only
                    // announ_name and description are read from it.
                    if (oEntry.Attributes.ContainsKey("mdatProps"))
                    {
                        string sProps = ((weltedex.ldap.CAttribute)oEntry.Attributes[("mdatProps")]).Value;

                        weltedex.comm.CAttributeTokenizer oProps = new weltedex.comm.CAttributeTokenizer(sProps, "&");
                        sName = oProps.GetKeyByValue("announ_name", "=");
                        sDescription = oProps.GetKeyByValue("description", "=");
                    }

                    // mdatAnnounId is what the ID column shows, while mdatTag below becomes the
                    // row's Id, which Apply uses to build the entry's DN.
                    if (oEntry.Attributes.ContainsKey("mdatAnnounId"))
                    {
                        sAnnoId = ((weltedex.ldap.CAttribute)oEntry.Attributes[("mdatAnnounId")]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("mdatAnnouncement"))
                    {
                        // One AnnouncementData per value, in attribute order. Apply later
                        // renumbers the ids by this position, and the raw value string is kept as
                        // the last argument.
                        ArrayList arValue = ((weltedex.ldap.CAttribute)oEntry.Attributes[("mdatAnnouncement")]).getValues();
                        for (int j = 0; j < arValue.Count; j++)
                        {
                            string sValue = (string)arValue[j];
                            weltedex.comm.CAttributeTokenizer arTokens = new weltedex.comm.CAttributeTokenizer(sValue, "&");

                            //id=1&original=1&active=0&file_name=001e642f2efc_t_original&version=1.000&package_id=H323228321001020&path=&display_name=original&media_type=0&uploaded_time=0&codec=0
                            string sItemId = arTokens.GetKeyByValue("id", "=");
                            string sOriginal = arTokens.GetKeyByValue("original", "=");
                            string sActive = arTokens.GetKeyByValue("active", "=");
                            string sFileName = arTokens.GetKeyByValue("file_name", "=");
                            string sItemVersion = arTokens.GetKeyByValue("version", "=");
                            string sPackageId = arTokens.GetKeyByValue("package_id", "=");
                            string sUploadPath = arTokens.GetKeyByValue("path", "=");
                            string sDisplayName = arTokens.GetKeyByValue("display_name", "=");
                            string sMediaType = arTokens.GetKeyByValue("media_type", "=");
                            string sUploadedTime = arTokens.GetKeyByValue("uploaded_time", "=");
                            string sCodec = arTokens.GetKeyByValue("codec", "=");

                            AnnouncementData announcementData = new AnnouncementData(sItemId, sOriginal,
                                                                                    sActive, sFileName,
                                                                                    sItemVersion, sPackageId,
                                                                                    sUploadPath, sDisplayName,
                                                                                    sMediaType, sUploadedTime,
                                                                                    sCodec, (string)sValue);
                            arAnnouncement.Add(announcementData);
                        }
                    }
                    if (oEntry.Attributes.ContainsKey("mdatSchedule"))
                    {
                        // Schedule values are kept as raw strings on the row for the schedule
                        // dialog; they are not parsed here.
                        arSchedule = ((weltedex.ldap.CAttribute)oEntry.Attributes[("mdatSchedule")]).getValues();
                    }

                    if (oEntry.Attributes.ContainsKey("mdatTag"))
                    {
                        sId = ((weltedex.ldap.CAttribute)oEntry.Attributes[("mdatTag")]).Value;
                    }

                    // Cells 0 to 2 get ID, name and description. Cell 3 and every version cell
                    // start empty and unchecked, and are filled only by the active entries below.
                    for (int j = 0; j < tAnnouncementList.ColumnCount; j++)
                    {
                        if (j == 0)
                        {
                            arCell[0] = new XPTable.Models.Cell(sAnnoId);
                        }
                        else if (j == 1)
                        {
                            arCell[1] = new XPTable.Models.Cell(sName);
                        }
                        else if (j == 2)
                        {
                            arCell[2] = new XPTable.Models.Cell(sDescription);
                        }
                        else
                        {
                            arCell[j] = new XPTable.Models.Cell("");
                        }
                    }

                    weltedex.comm.RowItem oRowItem = new weltedex.comm.RowItem(arCell);
                    // The row Id (mdatTag) is the key for the LDAP write in btnSave_Click.
                    oRowItem.Id = sId;
                    tAnnouncementList.TableModel.Rows.Add(oRowItem);
                    // The lists are attached after the row is added. Save, the custom-file picker,
                    // the properties dialog and the schedule dialog all read them from the row.
                    oRowItem.AnnouncementList = arAnnouncement;
                    oRowItem.AnnoScheduleList = arSchedule;

                    for (int j = 0; j < arAnnouncement.Count; j++)
                    {
                        weltedex.comm.AnnouncementData announcementData = (weltedex.comm.AnnouncementData)arAnnouncement[j];

                        // Only entries with active=1 affect the display. An active entry with
                        // original=0 is a custom file, and its display name goes into column 3; if
                        // several are active, the last one wins.
                        if (announcementData.Active.CompareTo("1") == 0)
                        {
                            if (announcementData.Original.CompareTo("0") == 0)
                            {
                                oRowItem.Cells[3].Text = (string)announcementData.DisplayName;
                            }
                            else
                            {
                                for (int k = 0; k < cModelAnnouncement.Columns.Count; k++)
                                {
                                    XPTable.Models.Column oColumn = cModelAnnouncement.Columns[k];

                                    // Matching is by exact header text. Headers hold the
                                    // stored version strings, so an entry matches the column
                                    // of the same version.
                                    if (oColumn.Text.CompareTo(announcementData.Version) == 0)
                                    {
                                        // Pink marks the version that was active in LDAP when the
                                        // table was loaded. Later checkbox changes do not move the
                                        // colour.
                                        oRowItem.Cells[k].BackColor = Color.Pink;
                                        oRowItem.Cells[k].Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Called after every rebuild and again after Apply. btnSave_Click writes back only
                // the rows in tAnnouncementList.NewItems.
                tAnnouncementList.addedItems();
            }
            catch (NullReferenceException e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
        }

        #endregion

        #region event handler

        /// <summary>
        /// Asks the node's DsForm to drop this form so that the menu no longer holds the closed
        /// instance. It does nothing when no server node was given.
        /// </summary>
        private void AnnouncementSettingFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                //closed 할경우 메뉴의 복사본을 지운다.
                ((DsForm)m_oServerNode.Forms).RemoveAnnouncementSettingFrm();
            }
        }
                
        private void cbPref_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads languages for the newly chosen cluster. That reload selects a language,
            // which refreshes versions and rows in turn.
            GetLanguageList(GetPrefId());
        }

        #endregion            

        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Order matters: LoadVersionList creates the version columns that LoadAnnouncementList
            // sizes its cells to and matches versions against.
            LoadVersionList();
            LoadAnnouncementList();
        }

        /// <summary>
        /// Applies the selected version to every row at once. Without Include Custom File, each row
        /// gets only the matching version column checked, and its custom file is cleared. With
        /// Include Custom File, rows that already show a custom file keep it and get all version
        /// boxes cleared, while rows without one get the matching version checked. Example: version
        /// "1.500", and a row showing custom file "intro": with the box ticked it keeps "intro";
        /// unticked it loses "intro" and gets 1.500 checked.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < tAnnouncementList.TableModel.Rows.Count; i++)
            {
                weltedex.comm.RowItem oRowItem = (weltedex.comm.RowItem)tAnnouncementList.TableModel.Rows[i];

                // Read once per row. cbVersion must have a selection, which LoadVersionList
                // provides whenever any package version exists.
                ListObject oItem = (ListObject)cbVersion.SelectedItem;
                string sVersion = oItem.ToString();

                for (int j = 0; j < cModelAnnouncement.Columns.Count; j++)
                {
                    if (ckbCustomFile.Checked == false)
                    {
                        if (j != 0 && j != 1 && j != 2 && j != 3)
                        {
                            XPTable.Models.Column oColumn = cModelAnnouncement.Columns[j];

                            if (oColumn.Text.CompareTo(sVersion) == 0)
                            {
                                oRowItem.Cells[j].Checked = true;
                            }
                            else
                            {
                                oRowItem.Cells[j].Checked = false;
                            }
                        }

                        if (j == 3)
                        {
                            oRowItem.Cells[j].Text = "";
                        }
                    }
                    else
                    {
                        if (j != 0 && j != 1 && j != 2 && j != 3)
                        {
                            XPTable.Models.Column oColumn = cModelAnnouncement.Columns[j];

                            if (oRowItem.Cells[3].Text != "")
                            {
                                oRowItem.Cells[j].Checked = false;
                            }
                            else
                            {
                                if (oColumn.Text.CompareTo(sVersion) == 0)
                                {
                                    oRowItem.Cells[j].Checked = true;
                                    // The row's Custom File text is already empty in this branch,
                                    // so this assignment leaves it as it was.
                                    oRowItem.Cells[3].Text = "";
                                }
                                else
                                {
                                    oRowItem.Cells[j].Checked = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the version boxes of a row behave as a single choice, exclusive with the custom
        /// file. On a user click it clears the Custom File text and every custom file's IsCheck,
        /// unchecks all version boxes, then checks the clicked column. Whatever state the click
        /// produced, the clicked column ends up as the row's only checked version.
        /// </summary>
        private void tAnnouncementList_CellCheckChanged(object sender, XPTable.Events.CellCheckBoxEventArgs e)
        {
            weltedex.comm.RowItem oRowItem = (weltedex.comm.RowItem)tAnnouncementList.TableModel.Rows[e.Row];
            
            // The guard is true while this handler or another method changes checkboxes in code.
            // Any check event raised by those writes skips this body, so the Custom File text they
            // set survives.
            if (m_bIsChange == false)
            {
                oRowItem.Cells[3].Text = "";

                if (oRowItem.CustomFileList != null)
                {
                    for (int i = 0; i < oRowItem.CustomFileList.Count; i++)
                    {
                        AudioFile oAudioFile = (AudioFile)oRowItem.CustomFileList[i];
                        oAudioFile.IsCheck = "0";
                    }
                }

                m_bIsChange = true;

                for (int j = 0; j < cModelAnnouncement.Columns.Count; j++)
                {
                    XPTable.Models.Column oColumn = cModelAnnouncement.Columns[j];

                    if (j != 0 && j != 1 && j != 2 && j != 3)
                    {
                        oRowItem.Cells[j].Checked = false;
                    }
                }
                // Forces the clicked column back to checked, so a click on an already checked box
                // leaves it checked.
                oRowItem.Cells[e.Column].Checked = true;

                m_bIsChange = false;
            }
        }

        /// <summary>
        /// Apply requires a selected language and, for every row, either a custom file in column 3
        /// or at least one checked version box. The first row lacking both stops the save, and its
        /// message names that row by the ID in column 0.
        /// </summary>
        private bool IsValidation()
        {
            if (cbLanguage.SelectedItem == null)
            {
                MessageBox.Show(this, "package is not exist.", "Message",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            
            for (int i = 0; i < tAnnouncementList.TableModel.Rows.Count; i++)
            {
                weltedex.comm.RowItem oRowItem = (weltedex.comm.RowItem)tAnnouncementList.TableModel.Rows[i];

                bool bCheck = false;
                for (int j = 0; j < cModelAnnouncement.Columns.Count; j++)
                {
                    XPTable.Models.Column oColumn = cModelAnnouncement.Columns[j];

                    if (j != 0 && j != 1 && j != 2 && j != 3)
                    {
                        if (oRowItem.Cells[j].Checked == true)
                        {
                            bCheck = true;
                        }
                    }
                }

                if (oRowItem.Cells[3].Text == "" && bCheck == false)
                {
                    MessageBox.Show(this, "Select Announcement Setting [ID : " + oRowItem.Cells[0].Text + "]", "Message",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes back each row in tAnnouncementList.NewItems. For each row it rebuilds the full
        /// mdatAnnouncement value list from the row's AnnouncementData, setting active from the
        /// current table state, and replaces the attribute on that row's entry. It stops early on
        /// failed validation, when Common.isChangedControl reports no change, or when no provider
        /// is found for the cluster; in that last case no message is shown.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsValidation() == false)
                {
                    return;
                }

                if (weltedex.comm.Common.isChangedControl(this) == false)
                {
                    return;
                }

                weltedex.sscp.provider.SscpProvider oSscpProvider = weltedex.comm.Common.GetClusterPSProviderList(m_oServerNode, GetPrefName(), 0, 12);
                if (oSscpProvider != null)
                {
                    weltedex.sscp.provider.SscpMediaProvider oProvider = (weltedex.sscp.provider.SscpMediaProvider)oSscpProvider;
                    ArrayList arLdapString = new ArrayList();
                    string sMakeLdapString = "";
                    string sActive = "0";

                    for (int j = 0; j < tAnnouncementList.NewItems.Count; j++)
                    {
                        weltedex.comm.RowItem oNewRowItem = (weltedex.comm.RowItem)tAnnouncementList.NewItems[j];
                        // Collects the IDs of written rows; only GetAnnoIdList reads this set.
                        if (m_oAnnoIdHash.ContainsKey(oNewRowItem.Id) == false)
                        {
                            m_oAnnoIdHash.Add(oNewRowItem.Id, oNewRowItem.Id);
                        }

                        // Reset per row, so one row's values never leak into the next row's
                        // attribute.
                        arLdapString.Clear();
                        sMakeLdapString = "";
                        sActive = "0";

                        for (int k = 0; k < oNewRowItem.AnnouncementList.Count; k++)
                        {
                            // Entries are renumbered by list position: a row whose entries had ids
                            // 7 and 3 is written with ids 1 and 2.
                            int nAnnNum = k + 1;
                            weltedex.comm.AnnouncementData announcementData = (weltedex.comm.AnnouncementData)oNewRowItem.AnnouncementList[k];

                            // Custom file entry (original=0): active only if its display name
                            // equals the row's Custom File text, so at most the files with that
                            // name are active.
                            if (announcementData.Original.CompareTo("0") == 0)
                            {
                                if (announcementData.DisplayName.CompareTo((string)oNewRowItem.Cells[3].Text) == 0)
                                {
                                    sActive = "1";
                                    announcementData.Active = "1";
                                }
                                else
                                {
                                    sActive = "0";
                                    announcementData.Active = "0";
                                }

                                sMakeLdapString = MakeAnnoLdapString(nAnnNum, announcementData.Original, 
                                                                    sActive, announcementData.FileName,
                                                                    announcementData.Version, 
                                                                    announcementData.PackageId,
                                                                    announcementData.DisplayName,
                                                                    announcementData.Path,
                                                                    announcementData.MediaType,
                                                                    announcementData.UploadTime,
                                                                    announcementData.Codec);

                                arLdapString.Add(sMakeLdapString);
                            }
                            else
                            {
                                // Package entry: it is written once for each version column whose
                                // header equals its version, active when that box is checked. An
                                // entry whose version has no column is left out of the new value
                                // list.
                                for (int i = 0; i < cModelAnnouncement.Columns.Count; i++)
                                {
                                    XPTable.Models.Column oColumn = cModelAnnouncement.Columns[i];

                                    if (i != 0 && i != 1 && i != 2 && i != 3)
                                    {
                                        if (oColumn.Text.CompareTo(announcementData.Version) == 0)
                                        {
                                            if (oNewRowItem.Cells[i].Checked == true)
                                            {
                                                sActive = "1";
                                                announcementData.Active = "1";
                                            }
                                            else
                                            {
                                                sActive = "0";
                                                announcementData.Active = "0";
                                            }

                                            sMakeLdapString = MakeAnnoLdapString(nAnnNum, announcementData.Original, 
                                                                                        sActive,
                                                                                        announcementData.FileName,
                                                                                        announcementData.Version,
                                                                                        announcementData.PackageId,
                                                                                        announcementData.DisplayName,
                                                                                        announcementData.Path,
                                                                                        announcementData.MediaType,
                                                                                        announcementData.UploadTime,
                                                                                        announcementData.Codec);
                                            arLdapString.Add(sMakeLdapString);
                                        }
                                    }
                                }
                            }                            
                        }

                        // The list replaces the attribute, so it holds only the values built above
                        // for this row.
                        Hashtable oAttributes = new Hashtable();

                        // The entry's DN is built from the row Id, which is the announcement's
                        // mdatTag, under the announcement path.
                        string sParentPath = Common.GetSearchBaseDnText("mdatTag=" + oNewRowItem.Id + "," +
                            Common.PATH_MEDIA_ANNOUNCEMENT);

                        oAttributes.Add("mdatAnnouncement", new weltedex.ldap.CAttribute("mdatAnnouncement", arLdapString, false));

                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(
                            Common.GetSearchBaseDnText(sParentPath), oAttributes);
                    }

                    // Rebuilds the version combo and columns from LDAP. The rows themselves are
                    // not reloaded, so they keep the checkbox and text state just saved.
                    LoadVersionList();
                    tAnnouncementList.addedItems();

                    MessageBox.Show(this, "Save announcement setting.", "Complete",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (NullReferenceException ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
        }

        //Id list
        private string GetAnnoIdList()
        {
            // Joins the keys of m_oAnnoIdHash with commas, for example "A,B"; the order follows
            // the hashtable, and an empty set gives "".
            int i = 0;
            StringBuilder sb = new StringBuilder();
            foreach (DictionaryEntry item in m_oAnnoIdHash)
            {
                if (i == 0)
                {
                    sb.Append(item.Key);
                    i++;
                }
                else
                {
                    sb.Append("," + item.Key);
                }
            }

            return sb.ToString();
        }

        //package id
        private string GetPackageId(string sVersion, string sLanguage)
        {
            // Returns the package_id of the first m_oPackageList entry containing both "version="
            // + sVersion and "lang=" + sLanguage as substrings, or "" when none does. Substring
            // matching means version "1.0" also matches an entry with version=1.000.
            for (int i = 0; i < m_oPackageList.Count; i++)
            {
                string sPackage = (string)m_oPackageList[i];
                string sVersion2 = "version=" + sVersion;
                string sLanguage2 = "lang=" + sLanguage;
                if (sPackage.Contains(sVersion2) && sPackage.Contains(sLanguage2))
                {
                    weltedex.comm.CAttributeTokenizer oTokens = new weltedex.comm.CAttributeTokenizer(sPackage, "&");
                    string sPackageId = oTokens.GetKeyByValue("package_id", "=");
                    return sPackageId;
                }
             }

            return "";
        }

        /// <summary>
        /// Builds one mdatAnnouncement value in the key order LoadAnnouncementList parses, e.g.
        /// "id=1&amp;original=0&amp;active=1&amp;file_name=f&amp;version=1.000&amp;package_id=p&amp;path=&amp;display_name=d&amp;media_type=0&amp;uploaded_time=0&amp;codec=0".
        /// Values are appended as given.
        /// </summary>
        private string MakeAnnoLdapString(int nAnnNum, string sOriginal, string sActive, 
                                            string sFileName, string sVersion, string sPackageId,
                                            string sDisplayName, string sUploadPath, string sMediaType,
                                            string sUploadedTime, string sCodec)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("id=" + nAnnNum + "");
            sb.Append("&original=" + sOriginal+"");
            sb.Append("&active=" + sActive + "");
            sb.Append("&file_name=" + sFileName+"");
            sb.Append("&version=" + sVersion + "");
            sb.Append("&package_id=" + sPackageId + "");
            sb.Append("&path=" + sUploadPath + "");
            sb.Append("&display_name=" + sDisplayName + "");
            sb.Append("&media_type=" + sMediaType + "");
            sb.Append("&uploaded_time=" + sUploadedTime + "");
            sb.Append("&codec=" + sCodec + "");

            return sb.ToString();
        }

        private void tAnnouncementList_CellMouseDown(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            m_bCellMouseDown = true;

            // The Custom File cell picks one of the row's custom files (original=0 entries).
            if (e.Button != MouseButtons.Left || e.Column != 3 || e.Row < 0)
                return;
            // The custom file list is built only on the first click, when it is empty. Later
            // clicks reuse it, including the IsCheck values that CellCheckChanged reset to "0".
            weltedex.comm.RowItem oRowItem = (weltedex.comm.RowItem)tAnnouncementList.TableModel.Rows[e.Row];
            if (oRowItem.CustomFileList.Count == 0)
            {
                for (int i = 0; i < oRowItem.AnnouncementList.Count; i++)
                {
                    weltedex.comm.AnnouncementData announcementData = (weltedex.comm.AnnouncementData)oRowItem.AnnouncementList[i];
                    if (announcementData.Original.CompareTo("0") != 0)
                        continue;
                    AudioFile oAudioFile = new AudioFile();
                    oAudioFile.FileName = announcementData.FileName;
                    oAudioFile.DisplayName = announcementData.DisplayName;
                    // Pre-marks as checked the file whose display name equals the current Custom
                    // File text, so the picker can show the current choice.
                    oAudioFile.IsCheck = (announcementData.DisplayName.CompareTo(oRowItem.Cells[3].Text) == 0) ? "1" : "0";
                    oRowItem.CustomFileList.Add(oAudioFile);
                }
            }

            AudioFileListFrm oAudioFileListFrm = new AudioFileListFrm(m_oServerNode, oRowItem.CustomFileList, oRowItem.Cells[3].Text, oRowItem);
            if (oAudioFileListFrm.ShowDialog(this) == DialogResult.OK && oAudioFileListFrm.AudioFile.Length > 0)
            {
                // As for a custom file chosen in the properties dialog: the version boxes are
                // cleared without CellCheckChanged wiping the Custom File text.
                m_bIsChange = true;
                // Version columns start at index 4; all are cleared because a custom file and a
                // version are exclusive.
                for (int j = 4; j < cModelAnnouncement.Columns.Count; j++)
                {
                    oRowItem.Cells[j].Checked = false;
                }
                oRowItem.Cells[3].Text = oAudioFileListFrm.AudioFile;
                m_bIsChange = false;
            }
        }

        /// <summary>
        /// Clears the mouse-down flag set in tAnnouncementList_CellMouseDown.
        /// </summary>
        private void tAnnouncementList_CellMouseUp(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            m_bCellMouseDown = false;
        }

        /// <summary>
        /// Also the click handler of the Announcement Management menu item. It opens the properties
        /// dialog for the first selected row and copies the dialog's checked rows back. A "package"
        /// row checks the version column whose header equals its cell 4 text; any other row clears
        /// all version boxes under the guard and puts its cell 5 text into Custom File. Later
        /// checked rows override earlier ones.
        /// </summary>
        private void tAnnouncementList_DoubleClick(object sender, EventArgs e)
        {
            // Checked here as well because a double-click still reaches this handler for Monitor
            // users after levelControl removed the menu.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                return;
            }
            try 
	        {
                if (tAnnouncementList.SelectedItems.Length > 0)
                {
                    weltedex.comm.RowItem oRowItem = (weltedex.comm.RowItem)tAnnouncementList.SelectedItems[0];
                    ArrayList arMediaClusterList = new ArrayList();
                    arMediaClusterList.Add(GetPrefName());              

                    // When no server list comes back for the cluster, the dialog is not opened and
                    // nothing changes.
                    ArrayList arServer = weltedex.comm.Common.GetMediaClusterList(m_oServerNode, arMediaClusterList);

                    if (arServer != null)
                    {
                        weltedex.ui.media.announcement.Prop.AudioFilePropertiesFrm oAnnouncementFilePropertiesFrm = new Prop.AudioFilePropertiesFrm(this, m_oServerNode, oRowItem, GetLangId(), arServer);
                        if (oAnnouncementFilePropertiesFrm.ShowDialog() == DialogResult.OK)
                        {
                            for (int i = 0; i < oAnnouncementFilePropertiesFrm.GetAudioTable().TableModel.Rows.Count; i++)
                            {
                                weltedex.comm.RowItem oRowItem2 = (weltedex.comm.RowItem)oAnnouncementFilePropertiesFrm.GetAudioTable().TableModel.Rows[i];

                                if (oRowItem2.Cells[0].Checked == true)
                                {
                                    //check
                                    if (oRowItem2.Cells[2].Text.CompareTo("package") == 0)
                                    {
                                        //version
                                        for (int j = 0; j < cModelAnnouncement.Columns.Count; j++)
                                        {
                                            XPTable.Models.Column oColumn = cModelAnnouncement.Columns[j];

                                            if (j != 0 && j != 1 && j != 2 && j != 3)
                                            {
                                                if (oRowItem2.Cells[4].Text.CompareTo(oColumn.Text) == 0)
                                                {
                                                    // Other version boxes are not cleared in this
                                                    // branch. If this write raises a check event,
                                                    // tAnnouncementList_CellCheckChanged makes this the
                                                    // only checked version and clears the custom file.
                                                    oRowItem.Cells[j].Checked = true;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The guard stops the unchecking below from reaching
                                        // CellCheckChanged's body, which would clear the Custom
                                        // File text.
                                        m_bIsChange = true;

                                        //custom file
                                        for (int j = 0; j < cModelAnnouncement.Columns.Count; j++)
                                        {
                                            XPTable.Models.Column oColumn = cModelAnnouncement.Columns[j];

                                            if (j != 0 && j != 1 && j != 2 && j != 3)
                                            {
                                                oRowItem.Cells[j].Checked = false;
                                            }
                                        }
                                        oRowItem.Cells[3].Text = oRowItem2.Cells[5].Text;

                                        m_bIsChange = false;
                                    }
                                }
                            }
                        }
                    }
                }
	        }
	        catch(NullReferenceException ne){
                weltedex.debug.DebugView.Debug.println(ne.ToString());
	        }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the schedule dialog for the first selected row, passing the row and the cluster's
        /// media provider. The dialog receives the row, whose schedule values were loaded by
        /// LoadAnnouncementList. When no provider is found, nothing opens and no message is shown.
        /// </summary>
        private void miSchedule_Click(object sender, EventArgs e)
        {
            try
            {
                if (tAnnouncementList.SelectedItems.Length > 0)
                {
                    weltedex.comm.RowItem oRowItem = (weltedex.comm.RowItem)tAnnouncementList.SelectedItems[0];

                    weltedex.sscp.provider.SscpProvider oSscpProvider = weltedex.comm.Common.GetClusterPSProviderList(m_oServerNode, GetPrefName(), 0, 12);
                    if (oSscpProvider != null)
                    {
                        weltedex.sscp.provider.SscpMediaProvider oProvider = (weltedex.sscp.provider.SscpMediaProvider)oSscpProvider;

                        weltedex.ui.media.announcement.Prop.AnnouncementScheduleFrm oAnnouncementScheduleFrm =
                                new Prop.AnnouncementScheduleFrm(this, m_oServerNode, oRowItem, oProvider); 
                        oAnnouncementScheduleFrm.ShowDialog();
                    }
                }
            }
            catch(NullReferenceException ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Clicking the Version label does nothing.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {

        }
    }
}
