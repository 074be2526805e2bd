/*
 * Lets a user pick a package archive, unzip it into a "package" folder beside the application, and
 * upload its announcement files by FTP to the checked media clusters. After the upload it records
 * the package and its announcements in the directory. LoadPrefList fills the cluster list from the
 * directory. btnOpenPackage_Click copies and unzips the archive, and btnUpload_Click parses
 * package_info.xml into Package and Announcement objects, refuses a version already stored, then
 * starts a progress timer and a background thread running FTPUpload. When FTPUpload reaches the
 * last connected provider, it calls SetLdapData, which writes the directory entries, adds a row to
 * the parent form, and runs FTPUpload again while checked cluster names remain. SSCP events from
 * one subscribed provider give a second path into the same thread and recording steps, and every
 * UI change from another thread goes through OnFormThread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using weltedex.sscp.provider;
using weltedex.sscp.manager;
using weltedex.ldap;
using weltedex.share;
using weltedex.comm;
using static weltedex.debug.DebugView;

namespace weltedex.ui.media.announcement.Prop
{
    /// <summary>
    /// The instance fields are read and written from the UI thread, the background FTP thread,
    /// timer threads and SSCP callbacks, and m_nUploadCount ties them together as the index of the
    /// cluster being handled.
    /// </summary>
    public class PackageUploadFrm : Form
    {
        /// <summary>
        /// FTPUpload compares the whole string returned by SendCmd for a CWD with this reply code,
        /// and only an exact match makes it create the folder with MKD.
        /// </summary>
        private const string FILE_CD_NOT_FOUND = "550";
        private const string FILE_CD_OK = "250";

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        /// <summary>
        /// Holds one item per cluster entry found by LoadPrefList; the checked items fill
        /// m_oPrefList and their count decides when the upload is finished.
        /// </summary>
        private CheckedListBox cklbPrefs;
        private ProgressBar pbUpload;
        private Label lbProgressText;
        private Button btnUpload;
        private Button btnCancel;
        private Label label1;
        private Label lbRecvSize;
        private Label label9;
        private Label lbSpeed;
        private GroupBox groupBox2;
        private Label label5;
        /// <summary>
        /// Shows either the summary written by FTPUpload or the DisplayContent of an SSCP upload
        /// notice.
        /// </summary>
        private share.control.CTextBox tbUpdateContents;
        private share.control.CTextBox tbUploadFile;
        private Button btnOpenFile;
        private Button btnExit;

        /// <summary>
        /// Cluster names of the checked items, appended in list order by btnUpload_Click and
        /// indexed by m_nUploadCount, so the Nth name belongs to the Nth recorded package.
        /// </summary>
        private ArrayList m_oPrefList = new ArrayList();
        /// <summary>
        /// Packages parsed from package_info.xml, in document order.
        /// </summary>
        private ArrayList m_oPackageList = new ArrayList();
        /// <summary>
        /// Parent form; each recorded package adds a row to its table and raises its MaxPackageID
        /// by one.
        /// </summary>
        private PackageManagementFrm m_oFrame = null;
        private MenuNode m_oServerNode = null;
        /// <summary>
        /// Progress counter shared by the timer and FTP progress events; the timer wraps it to 0
        /// once it passes 100.
        /// </summary>
        private int m_nProgressCount = 0;
        /// <summary>
        /// Number of clusters already recorded; it picks the package and the cluster name, and
        /// reaching the checked count ends the upload.
        /// </summary>
        private int m_nUploadCount = 0;
        /// <summary>
        /// Byte length of the .pma file being sent, used as the divisor for the progress
        /// percentage.
        /// </summary>
        private int m_nCurrentFileSize = 0;
        /// <summary>
        /// Provider whose SSCP events this form receives; once set, btnUpload_Click returns before
        /// starting another upload.
        /// </summary>
        private SscpMediaProvider m_oProvider = null;
        private FTPInfo m_oFTPInfo = null;
        /// <summary>
        /// Session ID from a successful ReadySendFile reply; SSCP completion events with another ID
        /// are ignored.
        /// </summary>
        private int m_nMediaSessionId = 0;
        /// <summary>
        /// Background thread running FTPUpload; UploadStop aborts it when it is alive.
        /// </summary>
        private Thread m_oFtpStart = null;
        /// <summary>
        /// 500 ms timer that moves the progress bar; a new one is created each time an upload
        /// starts.
        /// </summary>
        private System.Timers.Timer m_oProgressTimer = null;
        private XmlDocument m_oPackageXml = null;
        private XmlNode m_oPackageNode = null;
        /// <summary>
        /// Remote root folder on each FTP server; version and language folders are created beneath
        /// it.
        /// </summary>
        private String SYS_ANNOUN_PATH = "/hd/minetor/sys_announ/";
        /// <summary>
        /// Remote folder of the current package, set by FTPUpload and stored in every announcement
        /// value written to the directory.
        /// </summary>
        private string m_sAnnouncementPath = "";
        /// <summary>
        /// Language, version and codec are taken from package_info.xml; IsExistPackage uses the
        /// first two and each announcement value carries the codec.
        /// </summary>
        private int m_nLang = 1;
        private string m_sVersion = "";
        private string m_sCodec = "";
        private string m_sFileName = "";
        private string m_sLocalFilePath = "";
        private string m_sLocalNewFilePath = "";
        private string m_sServerPath = "";
        private string m_sServerFileName = "";
        private string m_sServerNewFilePath = "";
        /// <summary>
        /// Local folder under the application's startup path that holds the copied archive, the
        /// unzipped files and package_info.xml; it is deleted once all clusters are done.
        /// </summary>
        private string m_sZipPath = "";
        private ArrayList m_oZipFiles = new ArrayList();
        /// <summary>
        /// Providers returned for the checked cluster names; FTPUpload walks all of them in order.
        /// </summary>
        private ArrayList m_oClusterList = new ArrayList();

        /// <summary>
        /// The cluster list is read from the directory here, so the server node's directory
        /// connection must be usable when the form is built.
        /// </summary>
        public PackageUploadFrm(PackageManagementFrm oFrm, MenuNode oServerNode)
        {
            InitializeComponent();

            m_oFrame = oFrm;
            m_oServerNode = oServerNode;
            LoadPrefList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Searches the media preference base for every mdocMediaCluster entry and adds a
        /// ListObject built from its mdatTag and cn. A missing attribute gives an empty string.
        /// btnUpload_Click later takes each checked item's ToString() as the cluster name.
        /// </summary>
        private void LoadPrefList()
        {
            ArrayList oEntryList =
                ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=mdocMediaCluster)",
                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));

            for (int i = 0; i < oEntryList.Count; i++)
            {
                string sName = "";
                string sTag = "";

                CLdapEntry oLdapEntry = (CLdapEntry)oEntryList[i];
                if (oLdapEntry.Attributes.ContainsKey("cn"))
                {
                    sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
                }
                if (oLdapEntry.Attributes.ContainsKey("mdatTag"))
                {
                    sTag = ((CAttribute)oLdapEntry.Attributes["mdatTag"]).Value;
                }

                ListObject oLo = new ListObject(sTag, sName);
                cklbPrefs.Items.Add(oLo);
            }
        }

        /// <summary>
        /// Builds one Package per Package element and one Announcement per child element. Every
        /// attribute except codec must be present, and lang and media_type must parse as integers.
        /// Otherwise the exception is caught and false is returned, so btnUpload_Click stops before
        /// anything is uploaded.
        /// </summary>
        public bool LoadPackageXmlData()
        {
            try
            {
                m_oPackageXml = new XmlDocument();
                String savePath = Path.Combine(m_sZipPath, "package_info.xml");
                m_oPackageXml.Load(savePath);
                m_oPackageNode = m_oPackageXml.SelectSingleNode("PackageList");

                XmlNodeList oXmlNodeList = m_oPackageNode.SelectNodes("Package");

                foreach (XmlNode node in oXmlNodeList)
                {
                    Package oPackage = new Package(node.Attributes["version"].InnerText, Int32.Parse(node.Attributes["lang"].InnerText),
                        node.Attributes["desc"].InnerText, node.Attributes["destributed"].InnerText);

                    // These fields are overwritten for each Package element, so with several
                    // packages they keep the last one's values.
                    m_nLang = Int32.Parse(node.Attributes["lang"].InnerText);
                    m_sVersion = node.Attributes["version"].InnerText;

                    // The codec attribute is optional: a missing one makes the indexer yield null,
                    // the exception is swallowed, and m_sCodec keeps its earlier value, which
                    // starts empty.
                    try
                    {
                        m_sCodec = node.Attributes["codec"].InnerText;
                    }
                    catch (Exception)
                    {
                    }

                    int iC = 0;
                    foreach (System.Xml.XmlNode XNode in node.ChildNodes)
                    {
                        // Each announcement takes its version and distribution value from the
                        // parent Package element, not from its own attributes.
                        Announcement oAnnouncement = new Announcement(XNode.Attributes["announ_id"].InnerText, Int32.Parse(XNode.Attributes["lang"].InnerText),
                            XNode.Attributes["announ_name"].InnerText, XNode.Attributes["filename"].InnerText, XNode.Attributes["desc"].InnerText,
                            node.Attributes["version"].InnerText, Int32.Parse(XNode.Attributes["media_type"].InnerText), node.Attributes["destributed"].InnerText);

                        iC++;
                        System.Diagnostics.Trace.WriteLine("Announcement Count : " + iC + " ,announ_id : " + XNode.Attributes["announ_id"].InnerText);
                        oPackage.AnnouncementList.Add(oAnnouncement);
                    }
                    m_oPackageList.Add(oPackage);
                }

                Thread.Sleep(500);
                //파일 삭제
                if (File.Exists(Path.Combine(m_sZipPath, "package_info.xml")))
                {
                    File.Delete(Path.Combine(m_sZipPath, "package_info.xml"));
                }
                // True only when the whole file was parsed without an exception.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Handles the provider's OnSscpReceived event, subscribed in btnUpload_Click and removed
        /// in PackageUploadFrm_FormClosing. Messages with a non-zero target are dropped, three
        /// commands are dispatched and all others are ignored. Any exception is traced and rethrown
        /// to the code that raised the event.
        /// </summary>
        private void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg,
            object arg, string sSessionIp)
        {
            try
            {
                Cmds oCmd = (Cmds)cmd;

                System.Diagnostics.Trace.WriteLine("===========================================================================================");
                System.Diagnostics.Trace.WriteLine("===== Session Event cmd[" + cmd + "][" + oCmd.ToString() + "] cmdType[" + cmdType + "] target[" + target + "]");
                System.Diagnostics.Trace.WriteLine("===========================================================================================");

                if (target != 0)
                {
                    System.Diagnostics.Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
                    return;
                }

                switch (cmd)
                {
                    case (int)Cmds.SSCP_ReadySendFile:
                        Event_SSCP_ReadySendFile(arg, sSessionIp);
                        break;

                    case (int)weltedex.sscp.manager.Cmds.SSCP_CompleteSendFile:
                        Event_SSCP_CompleteSendFile(arg, sSessionIp);
                        break;

                    case (int)weltedex.sscp.manager.Cmds.SSCP_CompleteUploadNotify:
                        Event_SSCP_CompleteUploadNotify(arg, sSessionIp);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// On ResultId 0, the handler remembers the session ID and starts a new progress timer and
        /// FTP thread, as btnUpload_Click does. On any other result, it shows a failure message on
        /// the UI thread. It runs on the thread that raised the event, so UI work goes through
        /// OnFormThread.
        /// </summary>
        public void Event_SSCP_ReadySendFile(object argument, string sSessionIp)
        {
            SSCPReadySendFile oReadySendFile = argument as SSCPReadySendFile;

            if (oReadySendFile == null)
            {
                System.Diagnostics.Trace.WriteLine("인자값없음! 이벤트 무시");
                return;
            }

            if (oReadySendFile.ResultId == 0)
            {
                m_nMediaSessionId = oReadySendFile.SessionID;

                m_oProgressTimer = new System.Timers.Timer(500);
                m_oProgressTimer.Elapsed += new ElapsedEventHandler(m_oProgressTimer_Elapsed);
                m_oProgressTimer.Start();

                m_oFtpStart = new Thread(new ThreadStart(FTPUpload));
                m_oFtpStart.IsBackground = true;
                m_oFtpStart.Name = "FTP " + Text;
                m_oFtpStart.Start();

                System.Diagnostics.Trace.WriteLine("SSCP Ready Send File 성공! resultCode[" + oReadySendFile.ResultId + "]");
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("SSCP Ready Send File 실패! resultCode[" + oReadySendFile.ResultId + "]");
                OnFormThread(delegate { System.Windows.Forms.MessageBox.Show(this, "SSCP  Ready Send File failed!",
                                "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); });
            }
        }

        /// <summary>
        /// For the current session, a successful result switches the label to transcoding, resets
        /// the counter and restarts the timer so the bar keeps cycling while the server works. A
        /// result for another session is ignored without a message.
        /// </summary>
        public void Event_SSCP_CompleteSendFile(object argument, string sSessionIp)
        {
            SSCPCompleteSendFile oCompleteSendFile = argument as SSCPCompleteSendFile;

            if (oCompleteSendFile == null)
            {
                System.Diagnostics.Trace.WriteLine("인자값없음! 이벤트 무시");
                return;
            }

            if (oCompleteSendFile.ResultId == 0)
            {
                if (m_nMediaSessionId == oCompleteSendFile.SessionID)
                {
                    OnFormThread(delegate { lbProgressText.Text = " transcoding..."; });

                    m_nProgressCount = 0;
                    m_oProgressTimer.Stop();

                    if (m_oProgressTimer == null)
                    {
                        m_oProgressTimer = new System.Timers.Timer(500);
                        m_oProgressTimer.Elapsed += new ElapsedEventHandler(m_oProgressTimer_Elapsed);
                    }

                    m_oProgressTimer.Start();
                    System.Diagnostics.Trace.WriteLine("SSCP Complete Send File 성공! resultCode[" + oCompleteSendFile.ResultId + "]");
                }
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("SSCP Complete Send File 실패! resultCode[" + oCompleteSendFile.ResultId + "]");
                OnFormThread(delegate { System.Windows.Forms.MessageBox.Show(this, "SSCP Complete Send File failed!",
                                "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); });
            }
        }

        /// <summary>
        /// For the current session, the handler records the package in the directory and in the
        /// parent's table with the same steps as SetLdapData, and shows the server's
        /// DisplayContent. When the last checked cluster is recorded, it fills the bar, stops the
        /// upload, and closes the form after the user confirms. ResultId is only traced here.
        /// </summary>
        public void Event_SSCP_CompleteUploadNotify(object argument, string sIp)
        {
            SSCPCompleteUploadNotify oSSCPCompleteUploadNotify = argument as SSCPCompleteUploadNotify;

            if (oSSCPCompleteUploadNotify == null)
            {
                System.Diagnostics.Trace.WriteLine("인자값없음! 이벤트 무시");
                return;
            }

            if (m_nMediaSessionId == oSSCPCompleteUploadNotify.SessionID)
            {
                OnFormThread(delegate { tbUpdateContents.Text = oSSCPCompleteUploadNotify.DisplayContent; });

                // m_nUploadCount chooses both the package and the cluster name. The cluster name
                // comes from m_oPrefList, which holds the checked items in list order, so package
                // N goes with the Nth checked cluster; a cluster past the file's packages takes its
                // last package, so a file of one package goes to every checked cluster.
                Package oPackage = (Package)m_oPackageList[Math.Min(m_nUploadCount, m_oPackageList.Count - 1)];

                // The new row index is the current row count plus one. The new package ID is the
                // parent's MaxPackageID plus one, so a MaxPackageID of 7 gives "8", which is
                // stored back so the next package gets 9.
                int iRowIndex = m_oFrame.GetControlList().TableModel.Table.RowCount + 1;
                int nNewPackageId = m_oFrame.MaxPackageID + 1;
                ArrayList oAnnoIdList = UpdateLdapInfo(nNewPackageId.ToString(), oPackage, oSSCPCompleteUploadNotify.AnnoPath);

                OnFormThread(delegate { m_oFrame.ConfigPackageItem(iRowIndex.ToString(), (String)m_oPrefList[m_nUploadCount],
                    nNewPackageId.ToString(), oPackage.Version, oPackage.Description,
                    oPackage.Language, DateTime.Now.ToString("yyyyMMdd HH:mm:ss"), oPackage.Destributed.ToString(),
                    false, oAnnoIdList); });

                m_oFrame.MaxPackageID = nNewPackageId;
                // The counter is advanced only after UpdateLdapInfo and ConfigPackageItem, because
                // both read m_oPrefList[m_nUploadCount] for the cluster just handled.
                m_nUploadCount++;

                if (m_nUploadCount == cklbPrefs.CheckedItems.Count)
                {
                    OnFormThread(delegate
                    {
                    lbProgressText.Text = " completed...";
                    pbUpload.Value = 100;

                    UploadStop();

                    DialogResult oResult = System.Windows.Forms.MessageBox.Show(this, "File upload completed!",
                    "Completed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    if (oResult == DialogResult.OK)
                    {
                        Close();
                    }
                    });
                }

                System.Diagnostics.Trace.WriteLine("SSCP Complete Upload Notify 성공! resultCode[" + oSSCPCompleteUploadNotify.ResultId + "]");
            }
        }

        /// <summary>
        /// Builds one value of the multi-valued mdatAnnouncement attribute as key=value pairs
        /// joined by "&amp;". For example, number 3, version "3.1", media type 2 and file "a.pma"
        /// start "id=3&amp;version=3.1&amp;media_type=2&amp;file_name=a.pma&amp;path=...". The file
        /// name is repeated as display_name, original is always 1, active is always 0, and the
        /// codec comes from m_sCodec.
        /// </summary>
        private String MakeAnnouncementLdapString(int nAnnNum, String sAnnoId, String sVersion, String sFileName, String sAnnoPath, int nMediaType, String sUploadTime)
        {
            StringBuilder oSbAnno = new StringBuilder();

            oSbAnno.Append("id=" + nAnnNum);
            oSbAnno.Append("&version=" + sVersion);
            oSbAnno.Append("&media_type=" + nMediaType);
            oSbAnno.Append("&file_name=" + sFileName);
            oSbAnno.Append("&path=" + sAnnoPath);
            oSbAnno.Append("&display_name=" + sFileName);
            oSbAnno.Append("&uploaded_time=" + sUploadTime);
            oSbAnno.Append("&original=" + "1");
            oSbAnno.Append("&active=" + "0");
            oSbAnno.Append("&codec=" + m_sCodec);

            return oSbAnno.ToString();
        }

        /// <summary>
        /// Replaces backslash, asterisk, both parentheses and NUL with a backslash and two hex
        /// digits, as LDAP search filters require, so "a*(b)" becomes "a\2a\28b\29". Null or empty
        /// input is returned as it is.
        /// </summary>
        private static String EscapeLdapFilterValue(String sValue)
        {
            if (String.IsNullOrEmpty(sValue))
                return sValue;

            StringBuilder oSb = new StringBuilder();
            foreach (char c in sValue)
            {
                switch (c)
                {
                    case '\\': oSb.Append("\\5c"); break;
                    case '*': oSb.Append("\\2a"); break;
                    case '(': oSb.Append("\\28"); break;
                    case ')': oSb.Append("\\29"); break;
                    case '\0': oSb.Append("\\00"); break;
                    default: oSb.Append(c); break;
                }
            }
            return oSb.ToString();
        }

        /// <summary>
        /// Resolves the cluster ID for m_oPrefList[m_nUploadCount], then stores every announcement
        /// of the package under that cluster. It then creates an mdocPackage entry tagged
        /// sPackageId whose mdatAnnRef lists the collected announcement tags in announcement order.
        /// That tag list is returned for the parent's row. Exceptions are traced and rethrown to
        /// FTPUpload or the SSCP handler.
        /// </summary>
        private ArrayList UpdateLdapInfo(String sPackageId, Package oPackage, String sAnnoPath)
        {
            try
            {
                Hashtable oHtAddData = new Hashtable();
                Hashtable oHtModifyData = new Hashtable();

                String sPrefName = (String)m_oPrefList[m_nUploadCount];
                String sPrefId = Common.GetMediaServerPrefId(m_oServerNode, sPrefName);

                ArrayList oAnnoIdList = new ArrayList();
                String sAnnoData = "";

                //패키지의 Announcement 저장
                for (int i = 0; i < oPackage.AnnouncementList.Count; i++)
                {
                    // The table is reused for each announcement, so it is cleared before a new set
                    // of attributes is put in.
                    oHtModifyData.Clear();

                    Announcement oAnnouncement = (Announcement)oPackage.AnnouncementList[i];
                    // Matches the announcement by ID, language and cluster. For example, ID "12",
                    // language 1 and cluster "C1" give
                    // "(&(&(mdatAnnounId=12)(mdatLang=1))(cmatMediaClusterId=C1))".
                    String sFilter =
                        "(&(&(mdatAnnounId=" + EscapeLdapFilterValue(Convert.ToString(oAnnouncement.ID)) + ")" +
                            "(mdatLang=" + oAnnouncement.Language + "))" +
                            "(cmatMediaClusterId=" + EscapeLdapFilterValue(sPrefId) + "))";

                    ArrayList searchList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter,
                                                            Common.PATH_MEDIA_ANNOUNCEMENT);

                    // When the announcement already exists for this cluster, only the first match
                    // is updated, and the new value is appended after its existing values.
                    if (searchList.Count > 0)
                    {
                        ArrayList oAnnouncementList = new ArrayList();
                        CLdapEntry searchEntry = (CLdapEntry)searchList[0];

                        if (searchEntry.Attributes.ContainsKey("mdatAnnouncement"))
                        {
                            // Existing values are copied as strings so the whole list, with the
                            // new value added, can be written back in one call.
                            ArrayList oValues = ((CAttribute)searchEntry.Attributes["mdatAnnouncement"]).getValues();
                            for (int j = 0; j < oValues.Count; j++)
                                oAnnouncementList.Add(oValues[j].ToString());
                        }

                        //이미 저장되어 있는 Announcement Id
                        if (searchEntry.Attributes.ContainsKey("mdatTag"))
                        {
                            String sAnnoId = ((CAttribute)searchEntry.Attributes["mdatTag"]).Value;
                            oAnnoIdList.Add(sAnnoId);
                        }

                        // The new value is numbered one past the existing count, so an entry with
                        // two values gets "id=3".
                        int iAnnNum = oAnnouncementList.Count + 1;
                        sAnnoData = MakeAnnouncementLdapString(iAnnNum, oAnnouncement.ID.ToString(), oAnnouncement.Version,
                                                                            oAnnouncement.FileName, sAnnoPath,
                                                                            oAnnouncement.MediaType,
                                                                            DateTime.Now.ToString("yyyyMMdd HH:mm:ss"));

                        oAnnouncementList.Add(sAnnoData);
                        oHtModifyData.Add("mdatAnnouncement", new CAttribute("mdatAnnouncement", oAnnouncementList, false));

                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(searchEntry.getDn(), oHtModifyData);
                    }
                    else
                    {
                        // With no match, a new mdocAnnouncement entry is created whose only
                        // mdatAnnouncement value is numbered 1.
                        sAnnoData = MakeAnnouncementLdapString(1, oAnnouncement.ID.ToString(), oAnnouncement.Version,
                                                                    oAnnouncement.FileName, sAnnoPath,
                                                                    oAnnouncement.MediaType, DateTime.Now.ToString("yyyyMMdd HH:mm:ss"));


                        // The tag returned by getUid names the new entry and is also added to the
                        // list the package entry refers to.
                        String sAnnoUid = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_MEDIA_ANNOUNCEMENT, "(mdatTag=*)", "mdatTag");
                        oHtModifyData.Add("mdatTag", new CAttribute("mdatTag", sAnnoUid, true));
                        oHtModifyData.Add("mdatAnnouncement", new CAttribute("mdatAnnouncement", sAnnoData, false));
                        oHtModifyData.Add("mdatAnnounId", new CAttribute("mdatAnnounId", oAnnouncement.ID, false));
                        oHtModifyData.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", sPrefId, false));
                        oHtModifyData.Add("mdatLang", new CAttribute("mdatLang", oAnnouncement.Language.ToString(), false));

                        // The name and description are joined in the same key=value form as the
                        // announcement values.
                        String sProps = "announ_name=" + oAnnouncement.Name + "&description=" + oAnnouncement.Description;
                        oHtModifyData.Add("mdatProps", new CAttribute("mdatProps", sProps, false));

                        CLdapEntry oCreatedEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_MEDIA_ANNOUNCEMENT),
                                                                                    "mdatTag", sAnnoUid, "mdocAnnouncement", oHtModifyData);

                        oAnnoIdList.Add(sAnnoUid);
                    }
                }

                // The package entry is typed "cm" and carries the cluster ID, version, language,
                // distribution time, description and the current time as its update time.
                oHtAddData.Add("apatPackType", new CAttribute("apatPackType", "cm", false));
                oHtAddData.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", sPrefId, false));
                oHtAddData.Add("mdatPackVersion", new CAttribute("mdatPackVersion", oPackage.Version, false));
                oHtAddData.Add("mdatPackUpdateTime", new CAttribute("mdatPackUpdateTime", DateTime.Now.ToString("yyyyMMdd HH:mm:ss"), false));
                oHtAddData.Add("mdatLang", new CAttribute("mdatLang", oPackage.Language.ToString(), false));
                oHtAddData.Add("mdatPackDistTime", new CAttribute("mdatPackDistTime", oPackage.Destributed, false));
                oHtAddData.Add("description", new CAttribute("description", oPackage.Description, false));
                oHtAddData.Add("mdatAnnRef", new CAttribute("mdatAnnRef", oAnnoIdList, false));

                // The package ID is both the naming attribute and the mdatTag value of the new
                // entry, so it comes from the parent's MaxPackageID sequence.
                oHtAddData.Add("mdatTag", new CAttribute("mdatTag", sPackageId, true));

                CLdapEntry oCreateEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_MEDIA_PACKAGE),
                                                                            "mdatTag", sPackageId, "mdocPackage", oHtAddData);

                return oAnnoIdList;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Runs every 500 ms on a timer thread: it shows the counter on the bar, then increments
        /// it. A counter of 100 is shown, becomes 101, and on the next tick wraps to 0, so the bar
        /// cycles from 0 to 100 about every 50 seconds.
        /// </summary>
        private void m_oProgressTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (m_nProgressCount > 100)
                m_nProgressCount = 0;

            OnFormThread(delegate { pbUpload.Value = m_nProgressCount; });

            m_nProgressCount = m_nProgressCount + 1;
        }

        /// <summary>
        /// Handles FTP progress events. Each event raises the shared counter, and the speed, size
        /// and percentage labels are refreshed only when the counter passes 100 or the event is the
        /// last one.
        /// </summary>
        private void oFtp_OnProgressEvent(FtpProgressEvent e)
        {
            m_nProgressCount++;

            if (m_nProgressCount > 100 || e.IsLastEvent())
            {
                OnFormThread(delegate
                {
                lbSpeed.Text = "Speed: " + e.RecvKbps + " KB/s";
                lbRecvSize.Text = e.RecvTotalByte.ToString("#,###") + " / " + m_nCurrentFileSize.ToString("#,###") + " Bytes";

                try
                {
                    // Percentage of the current file, for example 512000 of 2048000 bytes gives
                    // 25. A zero file size, or a value outside the bar's range, throws inside the
                    // try and is only traced.
                    pbUpload.Value = ((e.RecvTotalByte * 100) / m_nCurrentFileSize);
                }
                catch (Exception ee)
                {
                    System.Diagnostics.Trace.WriteLine(ee.ToString());
                }
                });
            }
        }

        private delegate void CompleteMessageBoxHandeler();

        /// <summary>
        /// Body of the background thread; SetLdapData can call it again on the same thread for the
        /// next cluster name. It picks the package for m_nUploadCount and then, for each connected
        /// provider with FTP information, connects, makes sure the version and language folders
        /// exist, uploads the .pma files and disconnects. The finally block always disconnects a
        /// client still open and calls UploadStop.
        /// </summary>
        private void FTPUpload()
        {
            FtpClient oFtpClient = null;
            FTPInfo oFTPInfo = null;

            try
            {
                Package oPackage = (Package)m_oPackageList[Math.Min(m_nUploadCount, m_oPackageList.Count - 1)];
                string sPackageLang = "";
                // Language 1 maps to "KOR" and 2 to "ENG"; any other value leaves the language
                // folder name empty.
                if (oPackage.Language == 1)
                    sPackageLang = "KOR";
                else if (oPackage.Language == 2)
                    sPackageLang = "ENG";

                String sPackagePath = SYS_ANNOUN_PATH + oPackage.Version;
                String sPackageSubPath = sPackageLang;
                // The announcement path has the form SYS_ANNOUN_PATH + version + "/" + language +
                // "/". For example, version "3.1" in language 2 gives
                // "/hd/minetor/sys_announ/3.1/ENG/". This path is stored in the directory entries.
                m_sAnnouncementPath = sPackagePath + "/" + sPackageLang + "/";

                for (int i = 0; i < m_oClusterList.Count; i++)
                {
                    System.Diagnostics.Trace.WriteLine("!!!!! m_oClusterList.Count : " + m_oClusterList.Count);
                    SscpMediaProvider oProvider = (SscpMediaProvider)m_oClusterList[i];

                    // Providers that are null, not connected, or without FTP information get no
                    // files.
                    if (oProvider != null && oProvider.m_oAsyncSscpSession.isConnected)
                    {
                        System.Diagnostics.Trace.WriteLine("!!!!! oProvider != null && oProvider.m_oAsyncSscpSession.isConnected");

                        oFTPInfo = Common.GetFTPInformation(m_oServerNode, oProvider);

                        if (oFTPInfo != null)
                        {
                            System.Diagnostics.Trace.WriteLine("!!!!! oFTPInfo != null");

                            oFtpClient = new FtpClient();
                            oFtpClient.Host = oFTPInfo.FTPIp;
                            oFtpClient.Port = oFTPInfo.FTPPort;
                            oFtpClient.Username = oFTPInfo.FTPId;
                            oFtpClient.Password = oFTPInfo.FTPPwd;
                            oFtpClient.Passive = oFTPInfo.FTPPassive;
                            oFtpClient.OnProgressEvent += new FtpProgressHandler(oFtp_OnProgressEvent);

                            // A failed connect shows the server address, resets the buttons and
                            // returns; the finally block still runs.
                            try
                            {
                                oFtpClient.Connect();
                            }
                            catch (Exception)
                            {
                                OnFormThread(delegate { System.Windows.Forms.MessageBox.Show(this, "Can't connect ftp server[" + oFTPInfo.FTPIp + "].",
                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); });
                                UploadStop();
                                OnFormThread(delegate { lbProgressText.Text = " exception..."; });
                                return;
                            }

                            OnFormThread(delegate { lbProgressText.Text = " uploading... => " + oFtpClient.Host; });
                            // Inputs stay disabled while files are transferred.
                            UploadStart();

                            // When CWD to the version folder returns the 550 reply, the folder is
                            // created with MKD. Either way, an absolute ChangeDir then enters the
                            // version folder.
                            oFtpClient.ChangeDir(SYS_ANNOUN_PATH);
                            String sResult = oFtpClient.SendCmd("CWD " + oPackage.Version, "");
                            if (sResult.CompareTo(FILE_CD_NOT_FOUND) == 0)
                            {
                                sResult = oFtpClient.SendCmd("MKD " + oPackage.Version, "");
                                oFtpClient.ChangeDir(sPackagePath);
                            }
                            else
                            {
                                oFtpClient.ChangeDir(sPackagePath);
                            }

                            // A successful CWD already enters the language folder, so only the MKD
                            // branch needs its own ChangeDir.
                            sResult = oFtpClient.SendCmd("CWD " + sPackageSubPath, "");
                            if (sResult.CompareTo(FILE_CD_NOT_FOUND) == 0)
                            {
                                sResult = oFtpClient.SendCmd("MKD " + sPackageSubPath, "");
                                oFtpClient.ChangeDir(sPackageSubPath);
                            }

                            // Directory.GetFiles returns full paths, so every file whose path
                            // contains ".pma" anywhere is uploaded.
                            if (Directory.Exists(m_sZipPath))
                            {
                                System.Diagnostics.Trace.WriteLine("!!!!! Directory.Exists(m_sZipPath)");

                                string[] oFiles = Directory.GetFiles(m_sZipPath);

                                for (int j = 0; j < oFiles.Length; j++)
                                {

                                    lock (this)
                                    {
                                        string oFile = oFiles[j];

                                        if (oFile.IndexOf(".pma") != -1)
                                        {
                                            byte[] byAllBytes = null;

                                            try
                                            {
                                                // The file is read byte by byte only to learn its
                                                // size for the percentage; a file that cannot be
                                                // read is skipped and the loop goes on.
                                                FileStream fileStream = new FileStream(oFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                                                BinaryReader reader = new BinaryReader(fileStream);
                                                byAllBytes = new byte[fileStream.Length];
                                                for (int t = 0; t < fileStream.Length; t++)
                                                {
                                                    byAllBytes[t] = reader.ReadByte();
                                                }
                                                // The size is set before Upload so the progress
                                                // events for this file divide by it.
                                                m_nCurrentFileSize = byAllBytes.Length;

                                                fileStream.Close();
                                                fileStream.Dispose();

                                            }
                                            catch (Exception)
                                            {
                                                System.Diagnostics.Trace.WriteLine("!!!!! File.ReadAllBytes Exception");
                                                continue;
                                            }

                                            try
                                            {
                                                oFtpClient.Upload(oFile);
                                            }
                                            catch (Exception)
                                            {
                                                System.Diagnostics.Trace.WriteLine("!!!!! oFtpClient.Upload Exception");
                                                OnFormThread(delegate { System.Windows.Forms.MessageBox.Show(this, "Uploading canceled.",
                                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); });
                                                // A failed upload of one file shows a message and
                                                // stops the upload as a failed connect does, so the
                                                // package is not recorded in the directory.
                                                UploadStop();
                                                OnFormThread(delegate { lbProgressText.Text = " exception..."; });
                                                return;
                                            }

                                        }
                                    }
                                }
                            }

                            // Each provider gets its own client, and the field is cleared so the
                            // finally block does not disconnect the same client twice.
                            if (oFtpClient != null)
                            {
                                oFtpClient.Disconnect(true);
                                oFtpClient.cleanup();
                                oFtpClient = null;
                            }
                        }

                        // The package is recorded when the loop reaches the last provider in
                        // m_oClusterList. This check sits inside the connected branch, so it only
                        // happens when that last provider is connected.
                        if (i == m_oClusterList.Count - 1)
                        {
                            OnFormThread(delegate { tbUpdateContents.Text = "Package Version : " + oPackage.Version + "\r\nPackage Language : " + sPackageLang + "\r\nPackage Path : " + m_sAnnouncementPath; });
                            SetLdapData();
                        }
                    }
                }

            }
            catch (System.Exception e)
            {

                // Any other exception, including one rethrown by UpdateLdapInfo, is traced and
                // stops the upload.
                System.Diagnostics.Trace.WriteLine("&&& " + e.ToString());
                Debug.println(e.ToString());
                UploadStop();
            }
            finally
            {
                if (oFtpClient != null)
                {
                    oFtpClient.Disconnect(true);
                    oFtpClient.cleanup();
                    oFtpClient = null;
                }
                UploadStop();
            }
        }

        /// <summary>
        /// Records the package just uploaded for cluster m_oPrefList[m_nUploadCount] with the same
        /// ID and row steps as Event_SSCP_CompleteUploadNotify, then advances the counter. It runs
        /// on the FTP thread, so directory writes happen there and only the parent's row is added
        /// through OnFormThread.
        /// </summary>
        private void SetLdapData()
        {

            Package oPackage = (Package)m_oPackageList[Math.Min(m_nUploadCount, m_oPackageList.Count - 1)];
            int iRowIndex = m_oFrame.GetControlList().TableModel.Table.RowCount + 1;
            int nNewPackageId = m_oFrame.MaxPackageID + 1;
            ArrayList oAnnoIdList = UpdateLdapInfo(nNewPackageId.ToString(), oPackage, m_sAnnouncementPath);
            OnFormThread(delegate { m_oFrame.ConfigPackageItem(iRowIndex.ToString(), (String)m_oPrefList[m_nUploadCount],
                nNewPackageId.ToString(), oPackage.Version, oPackage.Description,
                oPackage.Language, DateTime.Now.ToString("yyyyMMdd HH:mm:ss"), oPackage.Destributed.ToString(),
                false, oAnnoIdList); });

            m_oFrame.MaxPackageID = nNewPackageId;
            m_nUploadCount++;

            if (m_oProgressTimer != null)
            {
                m_oProgressTimer.Stop();
            }

            // While unassigned cluster names remain, the next cluster's package is uploaded on this
            // same thread by calling FTPUpload again, which reads the advanced m_nUploadCount. The
            // progress timer is restarted first so the bar keeps moving during that pass.
            if (m_oPrefList.Count > m_nUploadCount)
            {
                m_oProgressTimer.Start();
                FTPUpload();
            }

            // After the last checked cluster, the label and bar show completion and the local
            // package folder is deleted. The message box is posted with BeginInvoke so the FTP
            // thread does not wait for the user.
            if (m_nUploadCount == cklbPrefs.CheckedItems.Count)
            {
                OnFormThread(delegate { lbProgressText.Text = " completed..."; pbUpload.Value = 100; });
                DeletePackageDir();
                this.BeginInvoke(new CompleteMessageBoxHandeler(ShowMessageBox));

                UploadStop();
            }
        }

        /// <summary>
        /// Deletes the whole local folder with everything in it, including the copied archive and
        /// the unzipped files.
        /// </summary>
        private void DeletePackageDir()
        {
            Directory.Delete(m_sZipPath, true);
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke and closes the form once the user confirms.
        /// </summary>
        private void ShowMessageBox()
        {
            DialogResult oResult = System.Windows.Forms.MessageBox.Show(this, "File upload completed!",
                    "Completed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            if (oResult == DialogResult.OK)
            {
                Close();
            }
        }

        /// <summary>
        /// Offers .pkg files first. The chosen file is copied into the local package folder,
        /// package_info.xml left from an earlier archive is deleted, and ZipHelp.UnZip is called
        /// with a 4096 buffer and this form. Upload stays disabled until UnzipComplete enables it.
        /// Any exception shows its message and closes the form.
        /// </summary>
        private void btnOpenPackage_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog fileDlg = new OpenFileDialog();
                fileDlg.Filter = "Package Files(*.pkg)|*.PKG|All Files(*.*)|*.*";
                fileDlg.FilterIndex = 1;
                fileDlg.RestoreDirectory = true;

                if (fileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    tbUploadFile.Text = fileDlg.FileName;
                    string fileName = Path.GetFileName(tbUploadFile.Text);
                    m_sZipPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "package");
                    if (!System.IO.Directory.Exists(m_sZipPath))
                        System.IO.Directory.CreateDirectory(m_sZipPath);

                    //파일 삭제
                    if (File.Exists(Path.Combine(m_sZipPath, "package_info.xml")))
                    {
                        File.Delete(Path.Combine(m_sZipPath, "package_info.xml"));
                    }

                    string savePath = Path.Combine(m_sZipPath, fileName);
                    // When a file of the same name is already in the folder, it is not replaced,
                    // and that earlier copy is the one unzipped.
                    if (!System.IO.File.Exists(savePath))
                        System.IO.File.Copy(tbUploadFile.Text, savePath);
                    this.Cursor = Cursors.WaitCursor;
                    lbProgressText.Text = "Unzip...";

                    ZipHelp.UnZip(savePath, m_sZipPath, 4096, this);
                }
            }
            catch (Exception oE)
            {
                System.Windows.Forms.MessageBox.Show(this, oE.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
            }
        }

        /// <summary>
        /// Sets controls directly, so it must be called on the UI thread; it is the only place that
        /// enables Upload before an upload starts.
        /// </summary>
        public void UnzipComplete()
        {
            lbProgressText.Text = "unzip completed.";
            this.Cursor = Cursors.Default;
            btnUpload.Enabled = true;
        }

        /// <summary>
        /// Leaves Upload disabled, so a new archive has to be opened before uploading.
        /// </summary>
        public void UnzipError()
        {
            lbProgressText.Text = "unzip error...";
            this.Cursor = Cursors.Default;
            System.Windows.Forms.MessageBox.Show(this, "Can't Unzip. please make zip file normally.",
                "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Requires a file name in the box and at least one checked cluster, and shows a message
        /// and returns false for the first rule that fails.
        /// </summary>
        private bool IsValidate()
        {
            try
            {
                bool bCheckedPreference = false;

                if (tbUploadFile.Text.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show(this, "Select upload package file.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                for (int i = 0; i < cklbPrefs.Items.Count; i++)
                {
                    if (cklbPrefs.GetItemChecked(i))
                    {
                        bCheckedPreference = true;
                    }
                }

                if (!bCheckedPreference)
                {
                    System.Windows.Forms.MessageBox.Show(this, "Select media cluster",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Looks for a package entry with the parsed version and language under the cluster at
        /// m_nUploadCount, which on the first click is the first checked cluster. For version
        /// "3.1", language 2 and cluster "C1", the filter is
        /// "(&amp;(&amp;(mdatPackVersion=3.1)(mdatLang=2))(cmatMediaClusterId=C1))". A failed
        /// search counts as no package.
        /// </summary>
        private bool IsExistPackage()
        {
            try
            {
                String sPrefName = (String)m_oPrefList[m_nUploadCount];
                String sPrefId = Common.GetMediaServerPrefId(m_oServerNode, sPrefName);

                String sFilter = "(&(&(mdatPackVersion=" + EscapeLdapFilterValue(m_sVersion) + ")" +
                            "(mdatLang=" + m_nLang + "))" +
                            "(cmatMediaClusterId=" + EscapeLdapFilterValue(sPrefId) + "))";

                ArrayList searchList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_MEDIA_PACKAGE);

                if (searchList.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the input, parses package_info.xml, collects the checked cluster names and
        /// refuses a version already stored, closing the form in that case. It then fetches the
        /// providers and subscribes to the first connected one. An empty provider list, or a
        /// provider stored by an earlier click, returns without starting anything.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsValidate() && LoadPackageXmlData())
                {
                    int iPrefCount = 0;
                    // Names are appended in list order, which decides which package and which row
                    // go with which cluster.
                    for (iPrefCount = 0; iPrefCount < cklbPrefs.Items.Count; iPrefCount++)
                    {
                        if (cklbPrefs.GetItemChecked(iPrefCount))
                        {
                            ListObject oLo = (ListObject)cklbPrefs.Items[iPrefCount];
                            m_oPrefList.Add(oLo.ToString());
                        }
                    }

                    if (!IsExistPackage())
                    {
                        try
                        {
                            m_oClusterList = Common.GetMediaClusterList(m_oServerNode, m_oPrefList);

                            if(m_oClusterList.Count > 0)
                            {
                                if(m_oProvider == null)
                                {
                                    for(int i = 0; i < m_oClusterList.Count; i++)
                                    {
                                        // The loop stops at the first connected provider, so SSCP
                                        // events arrive from that one provider only.
                                        m_oProvider = (SscpMediaProvider)m_oClusterList[i];

                                        if(m_oProvider != null && m_oProvider.m_oAsyncSscpSession.isConnected)
                                        {
                                            m_oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
                                            Debug.println("m_oProvider != null && m_oProvider.m_oAsyncSscpSession.isConnected");
                                            Debug.println("m_oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent)");
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    Debug.println("m_oProvider != null");
                                    return;
                                }
                            }
                            else
                            {
                                Debug.println("m_oClusterList.Count = 0");
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Debug.println(ex.ToString());
                            return;
                        }

                        // The timer and the FTP thread start here directly, without waiting for a
                        // ReadySendFile event.
                        if (m_oClusterList.Count > 0)
                        {
                            m_oProgressTimer = new System.Timers.Timer(500);
                            m_oProgressTimer.Elapsed += new ElapsedEventHandler(m_oProgressTimer_Elapsed);
                            m_oProgressTimer.Start();

                            m_oFtpStart = new Thread(new ThreadStart(FTPUpload));
                            m_oFtpStart.IsBackground = true;
                            m_oFtpStart.Name = "FTP " + Text;
                            m_oFtpStart.Start();

                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this, "Same version package already exist!", "Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
            }
        }

        /// <summary>
        /// Called from both the UI thread and the FTP thread: it re-enables the inputs through
        /// OnFormThread, stops the timer and aborts the FTP thread when it is still alive.
        /// </summary>
        private void UploadStop()
        {
            OnFormThread(delegate
            {
            btnCancel.Enabled = false;
            btnUpload.Enabled = true;
            tbUploadFile.Enabled = true;
            btnOpenFile.Enabled = true;
            btnExit.Enabled = true;
            });

            if (m_oProgressTimer != null)
            {
                m_oProgressTimer.Stop();
            }

            if (m_oFtpStart != null && m_oFtpStart.IsAlive)
            {
                m_oFtpStart.Abort();
            }
        }

        /// <summary>
        /// Mirror of UploadStop's control changes, disabling every input except Cancel while files
        /// are sent.
        /// </summary>
        private void UploadStart()
        {
            OnFormThread(delegate
            {
            btnUpload.Enabled = false;
            btnCancel.Enabled = true;
            tbUploadFile.Enabled = false;
            btnOpenFile.Enabled = false;
            btnExit.Enabled = false;
            });
        }

        /// <summary>
        /// Off the UI thread, Invoke runs the delegate there and blocks the caller until it
        /// finishes. When the handle is not created yet, or the caller is already on the UI thread,
        /// the delegate runs directly.
        /// </summary>
        private void OnFormThread(MethodInvoker oWork)
        {
            if (this.InvokeRequired && this.IsHandleCreated)
                this.Invoke(oWork);
            else
                oWork();
        }

        /// <summary>
        /// A new delegate for the same method and target compares equal to the subscribed one, so
        /// this removes the subscription made in btnUpload_Click.
        /// </summary>
        private void PackageUploadFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(m_oProvider != null)
            {
                m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
            }
        }

        /// <summary>
        /// Stops the timer and the FTP thread; directory entries already written stay in place.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            lbProgressText.Text = " canceled...";
            UploadStop();
        }

        /// <summary>
        /// Closing the form raises FormClosing, which removes the SSCP subscription.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        #region Designer generated code

        /// <summary>
        /// Upload and Cancel start disabled. btnCancel is the form's CancelButton, so Esc presses
        /// it. Cancel and Exit both carry DialogResult.Cancel, so when the form is shown with
        /// ShowDialog, clicking either one closes it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageUploadFrm));

            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cklbPrefs = new System.Windows.Forms.CheckedListBox();
            this.pbUpload = new System.Windows.Forms.ProgressBar();
            this.lbProgressText = new System.Windows.Forms.Label();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbRecvSize = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbSpeed = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.tbUploadFile = new weltedex.share.control.CTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbUpdateContents = new weltedex.share.control.CTextBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cklbPrefs);
            this.groupBox1.Location = new System.Drawing.Point(14, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(298, 118);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Media Server Cluster";
            // 
            // cklbPrefs
            // 
            this.cklbPrefs.FormattingEnabled = true;
            this.cklbPrefs.Location = new System.Drawing.Point(17, 22);
            this.cklbPrefs.Name = "cklbPrefs";
            this.cklbPrefs.Size = new System.Drawing.Size(264, 84);
            this.cklbPrefs.TabIndex = 0;
            // 
            // pbUpload
            // 
            this.pbUpload.Location = new System.Drawing.Point(3, 64);
            this.pbUpload.Name = "pbUpload";
            this.pbUpload.Size = new System.Drawing.Size(292, 19);
            this.pbUpload.TabIndex = 8;
            // 
            // lbProgressText
            // 
            this.lbProgressText.AutoSize = true;
            this.lbProgressText.Location = new System.Drawing.Point(6, 49);
            this.lbProgressText.Name = "lbProgressText";
            this.lbProgressText.Size = new System.Drawing.Size(0, 12);
            this.lbProgressText.TabIndex = 9;
            // 
            // btnUpload
            // 
            this.btnUpload.Enabled = false;
            this.btnUpload.Location = new System.Drawing.Point(74, 428);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 10;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(155, 428);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 135);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "Updated Contents";
            // 
            // lbRecvSize
            // 
            this.lbRecvSize.AutoSize = true;
            this.lbRecvSize.Location = new System.Drawing.Point(101, 86);
            this.lbRecvSize.Name = "lbRecvSize";
            this.lbRecvSize.Size = new System.Drawing.Size(46, 12);
            this.lbRecvSize.TabIndex = 45;
            this.lbRecvSize.Text = "0/0 MB";
            this.lbRecvSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 86);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(94, 12);
            this.label9.TabIndex = 44;
            this.label9.Text = "Received Size :";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSpeed
            // 
            this.lbSpeed.AutoSize = true;
            this.lbSpeed.Location = new System.Drawing.Point(8, 111);
            this.lbSpeed.Name = "lbSpeed";
            this.lbSpeed.Size = new System.Drawing.Size(88, 12);
            this.lbSpeed.TabIndex = 46;
            this.lbSpeed.Text = "Speed: 0 KB/s";
            this.lbSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnOpenFile);
            this.groupBox2.Controls.Add(this.tbUploadFile);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.pbUpload);
            this.groupBox2.Controls.Add(this.lbRecvSize);
            this.groupBox2.Controls.Add(this.lbProgressText);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.lbSpeed);
            this.groupBox2.Location = new System.Drawing.Point(11, 271);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(301, 140);
            this.groupBox2.TabIndex = 47;
            this.groupBox2.TabStop = false;
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenFile.ForeColor = System.Drawing.SystemColors.Control;
            this.btnOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.Image")));
            this.btnOpenFile.Location = new System.Drawing.Point(262, 17);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(29, 25);
            this.btnOpenFile.TabIndex = 49;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenPackage_Click);
            // 
            // tbUploadFile
            // 
            this.tbUploadFile.Location = new System.Drawing.Point(63, 19);
            this.tbUploadFile.Name = "tbUploadFile";
            this.tbUploadFile.Size = new System.Drawing.Size(193, 21);
            this.tbUploadFile.TabIndex = 48;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 12);
            this.label5.TabIndex = 47;
            this.label5.Text = "Package";
            // 
            // tbUpdateContents
            // 
            this.tbUpdateContents.Location = new System.Drawing.Point(15, 150);
            this.tbUpdateContents.Multiline = true;
            this.tbUpdateContents.Name = "tbUpdateContents";
            this.tbUpdateContents.Size = new System.Drawing.Size(297, 115);
            this.tbUpdateContents.TabIndex = 48;
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(236, 428);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 57;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // PackageUploadFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(329, 463);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tbUpdateContents);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PackageUploadFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Package Upload";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PackageUploadFrm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
