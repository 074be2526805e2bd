/*
 * Holds process-wide static state for a device maintenance tool: local folder paths, HTTP CLI, FTP
 * and LDAP connection settings, model identifiers and recovery flags. ConnectHttpServer queries
 * the device over CSocketMgr, fills the FTP ports through parseFtpInfo, stores the reported model
 * in SYSTEM_MODEL and classifies it with prvGetModelType, and for MODEL_IPNEXT_SERIES also reads
 * LDAP settings through parseLdapInfo. prvInitModelData derives the remote directory roots from
 * SYSTEM_TYPE and SYSTEM_MODEL, so it is only meaningful after those are set. The remaining
 * methods test FTP or LDAP logins, collect upgrade-server paths from directory entries into
 * UPGRADE_SERVER_URL_LIST, parse DN text and copy folder trees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using http;
using weltedex.share;
using weltedex.ldap;
namespace weltedex.ui.comm
{
    /// <summary>
    /// Every member is static, so all callers in the process read and overwrite one shared set of
    /// values.
    /// </summary>
    class Common
    {
        // VERSION
        public const string MAINTENANCE_VERSION = "3.6";
        // GENERAL
        public static string VERSION = "";
        public static string FULL_VERSION = "";
        /// <summary>
        /// Static initializers run top to bottom, so the path fields below are built from this
        /// value. Moving one above the field it concatenates would build it from null, giving paths
        /// such as "/debug".
        /// </summary>
        public static string SMT_FOLDER = Application.StartupPath;
        /// <summary>
        /// DEBUG_FOLDER joins with a forward slash while the others use backslashes. Windows file
        /// APIs accept both separators.
        /// </summary>
        public static string DEBUG_FOLDER = SMT_FOLDER + "/debug";
        public static string SMT_TEMP_FOLDER = SMT_FOLDER + "\\temp";
        public static string SMM_VERSION_FOLDER = SMT_TEMP_FOLDER + "\\version";
        public static string SMM_VERSION_INI_FILENAME = SMT_TEMP_FOLDER + "\\version.ini";
        public static string ZIP_CONF_INI_FILENAME = SMT_TEMP_FOLDER + "\\conf.ini";
        public static string SMT_CONF_INI_FILENAME = SMT_FOLDER + "\\smt_config.ini";
        public const string DEFAULT_DATA_DIR = "cm_defaults";
        public const string DEFAULT_DATA_DIR_IPNEXT = "IPNext";
        public const string DEFAULT_DATA_DIR_MC = "MC";
        public static string RECOVERY_DIRECTORY_PATH = "";
        public static string CM_APOS_VERSION = "8.47";

        public static int MAINTENANCE_MODE = 0;
        public static int RECOVERY_MODE = 0;
        public static int RECOVERY_TYPE = 0;

        public static bool UPLOAD_CALL_MANAGER_IMAGE = false;
        public static bool RECOVERY_CUSTOM_CALL_MANAGER_RESOURCE = false;
        public static bool RECOVERY_CUSTOM_SMART_DIRECTORY_DATA = false;
        public static bool RECOVERY_CUSTOM_SMM = false;
        public static bool RECOVERY_CUSTOM_MENT_FILES = false;
        public static bool RECOVERY_CUSTOM_RBT_FILES = false;
        public static bool RECOVERY_CUSTOM_UMS_FILES = false;
        public static bool RECOVERY_CUSTOM_IVR_FILES = false;
        public static bool RECOVERY_CUSTOM_CDR = false;
        public static bool RECOVERY_CUSTOM_UPGRADE_DATA = false;
        /// <summary>
        /// These indexes run from 0 to 8 in the same order as the RECOVERY_CUSTOM_ flags above.
        /// They are static fields, not const, so they cannot be used as switch case labels.
        /// </summary>
        public static int TYPE_CALL_MANAGER_RESOURCE = 0;
        public static int TYPE_SMART_DIRECTORY_DATA = 1;
        public static int TYPE_SMM = 2;
        public static int TYPE_MENT_FILES = 3;
        public static int TYPE_RBT_FILES = 4;
        public static int TYPE_UMS_FILES = 5;
        public static int TYPE_IVR_FILES = 6;
        public static int TYPE_CDR = 7;
        public static int TYPE_UPGRADE_DATA = 8;
        /// <summary>
        /// These roots stay null until prvInitModelData runs. DIR_FLASH is set only for the MC and
        /// IPNext series, and DIR_SERVICE_FILE only for three Linux models, so for any other case
        /// each keeps its previous value.
        /// </summary>
        public static string DIR_ROOT;
        public static string DIR_LDAP_ROOT;
        public static string DIR_FLASH;
        public static string DIR_SERVICE_FILE;

        /// <summary>
        /// These are defaults. parseFtpInfo overwrites FTP_CTRL_PORT and FTP_DATA_PORT, and
        /// parseLdapInfo overwrites LDAP_PORT, LDAP_DN and LDAP_PASSWORD from the device's replies.
        /// </summary>
        public static string SERVER_HOST = "127.0.0.1";
        public static string SERVER_DOMAIN = "";
        public static string ID = "root";
        public static string PASSWORD = "router";
        public static int FTP_CTRL_PORT = 21;
        public static int FTP_DATA_PORT = 20;
        public static bool PASSIVE = true;
        public static int HTTP_PORT = 80;
        public static bool AUTHENTICATION = false;
        public static int LDAP_PORT = 389;
        public static string LDAP_ID = "administrator";
        public static string LDAP_PASSWORD = "router";
        /// <summary>
        /// LDAP_TIMEOUT is multiplied by 500 wherever it is passed to CManager, so the default of
        /// 30 becomes 15000.
        /// </summary>
        public static int LDAP_TIMEOUT = 30;
        public static string LDAP_DN = "";
        public static int RESULT_PROCESS = 0;

        /// <summary>
        /// DN_BUILT_IN_USER and PATH_DEVICES copy DN_BASE once, at type initialization. Assigning
        /// DN_BASE later does not update them.
        /// </summary>
        public static string DN_BASE = "dc=minetor,dc=com";
        public static string DN_BUILT_IN_USER = "ou=_builtInUsers,ou=users," + DN_BASE;
        public static string PATH_DEVICES = "ou=devices," + DN_BASE;

        /// <summary>
        /// The default is replaced by the first body value of the system-type query in
        /// ConnectHttpServer. Every comparison against the MT_ constants is a substring test, so
        /// "IPNext1000" also matches MT_IPNEXT100. prvGetModelType checks for that case explicitly.
        /// </summary>
        public static string SYSTEM_MODEL = "IPNext50_G2";
        public const string MT_VP350 = "VP350";
        public const string MT_VP500 = "VP500";
        public const string MT_MC1000 = "MC1000";
        public const string MT_MC1500 = "MC1500";
        public const string MT_MC3000 = "MC3000";
        public const string MT_MC5000 = "MC5000";
        public const string MT_IPNEXT = "IPNext";
        public const string MT_IPNEXT200 = "IPNext200";
        public const string MT_IPNEXT500 = "IPNext500";
        public const string MT_IPNEXT5000 = "IPNext5000";
        public const string MT_IPNEXT1000 = "IPNext1000";
        public const string MT_IPNEXT100 = "IPNext100";
        public const string MT_IPNEXT700 = "IPNext700";
        public const string MT_IPNEXT150 = "IPNext150";
        public const string MT_VC1000 = "VC1000";
        public const string MT_VC2000 = "VC2000";
        public const string MT_VC5000 = "VC5000";
        public const string MT_SMART_MESSENGER = "SmartMessenger";
        public const string MT_NORTEL = "nortel";
        public const string MT_AP2650CM = "AP2650CM";
        public const string MT_AP2120CM = "AP2120CM";
        public const string MT_RBT1000 = "RBT1000";
        public const string MT_UMS1000 = "UMS1000";
        public const string MT_PS2000 = "PS2000";
        public const string MT_IVR1000 = "IVR1000";

        /// <summary>
        /// These are the series codes stored in SYSTEM_TYPE. Its initial value of 0 means
        /// MODEL_MC_SERIES until prvGetModelType runs.
        /// </summary>
        public const int MODEL_MC_SERIES = 0;
        public const int MODEL_IPNEXT_SERIES = 1;
        public const int MODEL_LINUX_SERIES = 2;
        public static int SYSTEM_TYPE = 0;

        public static string[] FULL_INITIALIZE_STEP = new string[] {
                                                "1. Shut Down System",
                                                "2. Initialize File System",
                                                "3. Upload System Resources",
                                                "4. Restart Smart Directory Server",
                                                "5. Import Built-in Data",
                                                "6. Reboot System"};
        /// <summary>
        /// This array holds the same labels as FULL_INITIALIZE_STEP, but it is a separate instance,
        /// so changing one does not change the other.
        /// </summary>
        public static string[] CUSTOM_INITIALIZE_STEP = new string[] {
                                                "1. Shut Down System",
                                                "2. Initialize File System",
                                                "3. Upload System Resources",
                                                "4. Restart Smart Directory Server",
                                                "5. Import Built-in Data",
                                                "6. Reboot System"};

        /// <summary>
        /// Each entry uses the same path string as both key and value. The ContainsKey checks in
        /// prvCheckUpgradeServer keep Hashtable.Add from throwing on duplicates. Nothing here
        /// clears the table, so repeated scans accumulate entries.
        /// </summary>
        public static Hashtable UPGRADE_SERVER_URL_LIST = new Hashtable();

        #region Functions
        
        /// <summary>
        /// Maps SYSTEM_TYPE to the device-side directory roots. For all three series, DIR_LDAP_ROOT
        /// is DIR_ROOT followed by "/ldap".
        /// </summary>
        public static void prvInitModelData()
        {
            if (SYSTEM_TYPE == MODEL_MC_SERIES)
            {
                DIR_ROOT = "/flash/secondary";
                DIR_LDAP_ROOT = DIR_ROOT + "/ldap";
                DIR_FLASH = "/flash";
            }
            else if (SYSTEM_TYPE == MODEL_IPNEXT_SERIES)
            {
                DIR_ROOT = "/hd";
                DIR_LDAP_ROOT = DIR_ROOT + "/ldap";
                DIR_FLASH = "/flash";
            }
            else if (SYSTEM_TYPE == MODEL_LINUX_SERIES)
            {
                DIR_ROOT = "/home/run";
                DIR_LDAP_ROOT = DIR_ROOT + "/ldap";

                // The model tests are substring matches checked in the order RBT1000, UMS1000,
                // IVR1000. A Linux-series model matching none of them, such as MT_MC3000, leaves
                // DIR_SERVICE_FILE unchanged, and this branch never sets DIR_FLASH.
                if (SYSTEM_MODEL.IndexOf(MT_RBT1000) != -1)
                {
                    DIR_SERVICE_FILE = "/hd/minetor";
                }
                else if (SYSTEM_MODEL.IndexOf(MT_UMS1000) != -1)
                {
                    DIR_SERVICE_FILE = "/hd/storage/UMS_UMS";
                }
                else if (SYSTEM_MODEL.IndexOf(MT_IVR1000) != -1)
                {
                    DIR_SERVICE_FILE = "/hd/scenario";
                }
            }
            
        }
        /// <summary>
        /// Combines the two helpers below. For example, "cn=admin,ou=users,dc=x" gives "cn=admin"
        /// and then "admin".
        /// </summary>
        public static string GetRdnValue(string sDn)
        {
            return GetParsedRdnValue(GetRdnText(sDn));
        }
        /// <summary>
        /// Splits off the first comma-separated component and returns the text between its first
        /// and second '='. For example, "dc=example,dc=com" returns "example". If that component
        /// has no '=', the fixed fallback name below is returned.
        /// </summary>
        public static string GetDomainName(string sDomainDn)
        {
            string sTarget = sDomainDn;
            string[] split = sTarget.Split(new char[] { ',' });

            if (split.Length > 0)
            {
                string sDn0 = split[0];
                string[] split1 = sDn0.Split(new char[] { '=' });

                if (split1.Length > 1)
                {
                    return split1[1];
                }
            }

            return "minetor";
        }

        /// <summary>
        /// Get Top RDN from DN
        /// </summary>
        /// <param name="dn"></param>
        /// <returns></returns>
        public static string GetRdnText(string dn)
        {
            string[] rdns;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // Input with no comma is returned whole. A null dn throws NullReferenceException.
            rdns = dn.Split(new char[] { ',' });
            return rdns[0];
        }

        /// <summary>
        /// Returns the text after the last '='. "cn=a=b" gives "b", and input without '=' is
        /// returned unchanged.
        /// </summary>
        public static string GetParsedRdnValue(string sRDn)
        {
            string sTarget = sRDn;
            string[] split = sTarget.Split(new char[] { '=' });

            return split[split.Length - 1];
        }

        /// <summary>
        /// 폴더 복사
        /// </summary>
        /// <param name="szSourceFolderPath"></param>
        /// <param name="szDestinationFolderPath"></param>
        /// <param name="bOverwrite"></param>
        public static void CopyFolder(string szSourceFolderPath, string szDestinationFolderPath, bool bOverwrite)
        {
            try
            {
                if (Directory.Exists(szSourceFolderPath))
                {
                    // When bOverwrite is false and the named subfolder already exists, this throws
                    // before anything is copied. For a "temp" source it still checks for a "temp"
                    // subfolder.
                    if (Directory.Exists(szDestinationFolderPath + @"\" + 
                        (new DirectoryInfo(szSourceFolderPath)).Name) && bOverwrite == false)
                        throw new Exception("이미 존재하는 폴더 입니다.\r\n " + szDestinationFolderPath);

                    if (Directory.Exists(szDestinationFolderPath + @"\" + (new DirectoryInfo(szSourceFolderPath)).Name) == false)
                    {
                        if ((new DirectoryInfo(szSourceFolderPath)).Name.CompareTo("temp") != 0)
                        {
                            Directory.CreateDirectory(szDestinationFolderPath + @"\" + (new DirectoryInfo(szSourceFolderPath)).Name);
                        }
                    }

                    foreach (FileInfo f in (new DirectoryInfo(szSourceFolderPath)).GetFiles())
                    {
                        if ((new DirectoryInfo(szSourceFolderPath)).Name.CompareTo("temp") != 0)
                        {
                            // FileInfo.CopyTo with overwrite false throws IOException if the
                            // target file exists, which stops the copy partway.
                            f.CopyTo(szDestinationFolderPath + @"\" + 
                                (new DirectoryInfo(szSourceFolderPath)).Name + @"\" + f.Name, bOverwrite);
                        }
                        else
                        {
                            f.CopyTo(szDestinationFolderPath + @"\" + f.Name, bOverwrite);
                        }
                    }

                    foreach (DirectoryInfo f in (new DirectoryInfo(szSourceFolderPath).GetDirectories()))
                    {
                        if ((new DirectoryInfo(szSourceFolderPath)).Name.CompareTo("temp") != 0)
                        {
                            // The child call receives a destination that already includes this
                            // folder's name, so it creates its own subfolder one level deeper.
                            CopyFolder(f.FullName, szDestinationFolderPath + @"\" + 
                                (new DirectoryInfo(szSourceFolderPath)).Name, bOverwrite);
                        }
                        else
                        {
                            CopyFolder(f.FullName, szDestinationFolderPath, bOverwrite);
                        }
                    }
                }
                else
                    throw new Exception("복사할 폴더가 존재하지 않습니다.\r\n " + szSourceFolderPath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Returns true only when the FTP reply parses, the model is read and, for the IPNext
        /// series, the LDAP reply parses. Any exception, including a parse failure, yields false.
        /// This method does not call prvInitModelData.
        /// </summary>
        public static bool ConnectHttpServer()
        {
            CSocketMgr oSocket = null;
            CliResult oResult = null;

            try
            {
                // The 4096 and 10000 arguments are passed unchanged to CSocketMgr.
                oSocket = new CSocketMgr(
                            Common.SERVER_HOST, Common.HTTP_PORT, 4096, 10000,
                            Common.AUTHENTICATION, Common.ID, Common.PASSWORD);
                oResult = oSocket.SendCli("/exec/show/application/service/ftp", false);

                if (parseFtpInfo(oSocket, oResult) == false)
                {
                    return false;
                }

                // A new CSocketMgr instance is used for the system-type query and the optional
                // LDAP query.
                oSocket = new CSocketMgr(
                            Common.SERVER_HOST, Common.HTTP_PORT, 4096, 10000,
                            Common.AUTHENTICATION, Common.ID, Common.PASSWORD);

                oResult = oSocket.SendCli("/exec/show/system/system-type", false);
                // BodyValues[0] is read without a length check. A null or empty body throws, and
                // the catch below turns that into false.
                SYSTEM_MODEL = oResult.BodyValues[0];

                // This must run before the SYSTEM_TYPE test below, which reads the value it sets.
                prvGetModelType();

                if (SYSTEM_TYPE == MODEL_IPNEXT_SERIES)
                {
                    // LDAP settings are queried only for the IPNext series. Other series keep the
                    // default LDAP fields.
                    oResult = oSocket.SendCli("/exec/show/application/service/ldap");

                    if (parseLdapInfo(oResult) == false)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A model is MC series if it contains any of MC1000, MC1500, VP350, VP500, VC1000, VC2000,
        /// AP2120CM or AP2650CM, or contains IPNext100 without IPNext1000. Otherwise, any of
        /// MC3000, MC5000, VC5000, RBT1000, UMS1000 or IVR1000 means Linux series, and everything
        /// else is IPNext series. So "IPNext100" is MC, "UMS1000" is Linux and the default
        /// "IPNext50_G2" is IPNext. Because the MC test runs first, it wins when both groups match.
        /// </summary>
        private static void prvGetModelType()
        {
            if (!((SYSTEM_MODEL.IndexOf(Common.MT_MC1000) == -1) && 
                (SYSTEM_MODEL.IndexOf(Common.MT_MC1500) == -1) && 
                (SYSTEM_MODEL.IndexOf(Common.MT_VP350) == -1) && 
                (SYSTEM_MODEL.IndexOf(Common.MT_VP500) == -1) && 
                (SYSTEM_MODEL.IndexOf(Common.MT_VC1000) == -1) && 
                (SYSTEM_MODEL.IndexOf(Common.MT_VC2000) == -1) && 
                ((SYSTEM_MODEL.IndexOf(Common.MT_IPNEXT1000) != -1) || 
                (SYSTEM_MODEL.IndexOf(Common.MT_IPNEXT100) == -1)) &&
                (SYSTEM_MODEL.IndexOf(Common.MT_AP2120CM) == -1) && 
                (SYSTEM_MODEL.IndexOf(Common.MT_AP2650CM) == -1)))
            {
                SYSTEM_TYPE = MODEL_MC_SERIES;
            }
            else
            {
                if ((SYSTEM_MODEL.IndexOf(Common.MT_MC3000) == -1) && 
                    (SYSTEM_MODEL.IndexOf(Common.MT_MC5000) == -1) && 
                    (SYSTEM_MODEL.IndexOf(Common.MT_VC5000) == -1) && 
                    (SYSTEM_MODEL.IndexOf(Common.MT_RBT1000) == -1) && 
                    (SYSTEM_MODEL.IndexOf(Common.MT_UMS1000) == -1) && 
                    (SYSTEM_MODEL.IndexOf(Common.MT_IVR1000) == -1))
                {
                    SYSTEM_TYPE = MODEL_IPNEXT_SERIES;
                }
                else
                {
                    SYSTEM_TYPE = MODEL_LINUX_SERIES;
                }
            }
        }

        /// <summary>
        /// This only tests whether a login succeeds, using the given credentials rather than ID and
        /// PASSWORD. An exception from Connect propagates to the caller. On success the connection
        /// is closed immediately.
        /// </summary>
        public static void ConnectFTPServer(string sId, string sPwd)
        {
            FtpClient ftp = null;

            try
            {
                ftp = new FtpClient();
                ftp.Host = Common.SERVER_HOST;
                ftp.Username = sId;
                ftp.Password = sPwd;
                ftp.Passive = Common.PASSIVE;
                ftp.Port = Common.FTP_CTRL_PORT;
                ftp.Connect();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            ftp.Close();
        }

        public static void ConnectLdapServer(string sId, string sPwd)
        {
            CManager oManager = null;

            try
            {
                Trace.WriteLine("@@@@@@@@@ sId : " + sId);
                Trace.WriteLine("@@@@@@@@@ Common.SERVER_HOST : " + Common.SERVER_HOST);
                Trace.WriteLine("@@@@@@@@@ Common.LDAP_PORT : " + Common.LDAP_PORT);
                Trace.WriteLine("@@@@@@@@@ sId : " + Common.DN_BASE);
                Trace.WriteLine("@@@@@@@@@ Common.LDAP_TIMEOUT : " + Common.LDAP_TIMEOUT);

                // If sId contains the base-DN suffix, it is used as a bind DN with sPwd. Otherwise
                // a fixed manager DN and password are used, and both arguments are ignored. The
                // CManager is then disconnected, so this method only checks reachability and
                // credentials.
                if (sId.Contains("dc=minetor,dc=com"))
                    oManager = new CManager(
                        Common.SERVER_HOST,
                        Common.LDAP_PORT.ToString(),
                        Common.DN_BASE,
                        sId, sPwd,
                        Common.LDAP_TIMEOUT * 500);
                else
                    oManager = new CManager(
                        Common.SERVER_HOST,
                        Common.LDAP_PORT.ToString(),
                        Common.DN_BASE,
                        "cn=Manager,dc=minetor,dc=com", "secret",
                        Common.LDAP_TIMEOUT * 500);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            oManager.Disconnect();
        }

        public static string getDomainDn(string sHost, string sPort)
        {
            try
            {
                // Any exception from CLDIF.getRootDSE is rethrown to the caller.
                return CLDIF.getRootDSE(sHost, sPort);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The reply must have exactly three values: state, control port and data port. For
        /// ["disable","21","20"], it sends "/configure/ftp server", sets the ports to 21 and 20,
        /// and returns true. Any other length returns false and leaves the ports unchanged. A
        /// non-numeric port makes int.Parse throw FormatException, which is rethrown.
        /// </summary>
        public static bool parseFtpInfo(CSocketMgr oSocket, CliResult oResult)
        {
            try
            {
                if ((oResult.BodyValues != null) && (oResult.BodyValues.Length == 3))
                {
                    if (oResult.BodyValues[0].ToLower().CompareTo("disable") == 0)
                    {
                        oSocket.SendCli("/configure/ftp server", true);
                    }

                    FTP_CTRL_PORT = int.Parse(oResult.BodyValues[1]);
                    FTP_DATA_PORT = int.Parse(oResult.BodyValues[2]);
                    return true;
                }

                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// At least two values are required, and any other shape returns false. Value 1 sets
        /// LDAP_PORT unless it is empty. Value 2 sets LDAP_DN with double quotes stripped from both
        /// ends. Value 3, if present, sets LDAP_PASSWORD. For example,
        /// ["enable","389","\"cn=x,dc=y\""] sets port 389 and DN cn=x,dc=y, and keeps the password.
        /// </summary>
        public static bool parseLdapInfo(CliResult oResult)
        {
            string sDn;

            try
            {
                if ((oResult.BodyValues != null) && (oResult.BodyValues.Length >= 2))
                {
                    if (oResult.BodyValues[0].ToLower().CompareTo("disable") == 0)
                    {
                    }

                    if (oResult.BodyValues[1].CompareTo("") != 0)
                    {
                        LDAP_PORT = int.Parse(oResult.BodyValues[1]);
                    }

                    if (oResult.BodyValues.Length > 2)
                    {
                        sDn = oResult.BodyValues[2];
                        LDAP_DN = sDn.Trim(new char[] { '\"' });
                    }

                    if (oResult.BodyValues.Length > 3)
                    {
                        LDAP_PASSWORD = oResult.BodyValues[3];
                    }

                    return true;
                }

                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        

        /// <summary>
        /// Binds with LDAP_DN and LDAP_PASSWORD when LDAP_DN contains the base suffix, otherwise
        /// with the fixed manager account. It then searches PATH_DEVICES and adds each device's
        /// upgrade path to UPGRADE_SERVER_URL_LIST. Errors are only traced, so the list may be
        /// partly filled when an exception occurs.
        /// </summary>
        public static void prvCheckUpgradeServer()
        {
            try
            {
                CManager oManager = null;

                if (LDAP_DN.Contains("dc=minetor,dc=com"))
                {
                    oManager = new CManager(
                        Common.SERVER_HOST,
                        Common.LDAP_PORT.ToString(),
                        Common.DN_BASE,
                        LDAP_DN, Common.LDAP_PASSWORD,
                        Common.LDAP_TIMEOUT * 500);
                }
                else
                {
                    oManager = new CManager(
                        Common.SERVER_HOST,
                        Common.LDAP_PORT.ToString(),
                        Common.DN_BASE,
                        "cn=Manager,dc=minetor,dc=com", "secret",
                        Common.LDAP_TIMEOUT * 500);
                }

                // The filter matches entries with apatModelT equal to 9 whose apatProps contains
                // either SERVER_DOMAIN or SERVER_HOST as a substring.
                string sFilter = "(&(apatModelT=9)(|(apatProps=*" + Common.SERVER_DOMAIN + "*)(apatProps=*" + Common.SERVER_HOST + "*)))";

                ArrayList al = oManager.searchDirectory(sFilter, Common.PATH_DEVICES);
                for (int i = 0; i < al.Count; i++)
                {
                    CLdapEntry m_le = (CLdapEntry)al[i];
                    if (m_le.Attributes.ContainsKey("apatProps") == true)
                    {
                        string strDevInfo = ((CAttribute)m_le.Attributes["apatProps"]).Value;

                        // The apatProps text is parsed into key-value pairs. Missing "server.url"
                        // or "server.url6" keys leave the matching variable empty.
                        CAttributeToken pat = new CAttributeToken(strDevInfo);

                        string server_url = "", server_url6 = "";

                        if (pat.Name.ContainsKey("server.url") == true)
                            server_url = pat.Name["server.url"].ToString();
                        if (pat.Name.ContainsKey("server.url6") == true)
                            server_url6 = pat.Name["server.url6"].ToString();


                        if ((server_url.CompareTo("") == 0) || (server_url.CompareTo("http://") == 0))
                        {
                            server_url6 = server_url6.Replace("http://", "");

                            // Version (server_url6) 부분을 remove
                            server_url6 = server_url6.Substring(server_url6.IndexOf("/") + 1);
                            server_url6 = server_url6.TrimEnd(new char[] { '/' });

                            if (UPGRADE_SERVER_URL_LIST.ContainsKey(server_url6) == false)
                            {
                                UPGRADE_SERVER_URL_LIST.Add(server_url6, server_url6);
                            }
                        }
                        else
                        {
                            server_url = server_url.Replace("http://", "");
                            // Version (server_url) 부분을 remove
                            server_url = server_url.Substring(server_url.IndexOf("/") + 1);
                            server_url = server_url.TrimEnd(new char[] { '/' });

                            if (UPGRADE_SERVER_URL_LIST.ContainsKey(server_url) == false)
                            {
                                UPGRADE_SERVER_URL_LIST.Add(server_url, server_url);
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        #endregion
    }
}
