/*
 * Holds the settings and helpers shared across the CDR tool: numeric codes for device models,
 * terminal types and states; database connection settings; file locations under the SMM folder;
 * and the LDAP distinguished names used as search bases. The static path and DN strings are built
 * once, in declaration order, when the type is initialized, so each one sees only the fields
 * declared above it. The LDAP list helpers take a directory manager, run one search under one of
 * these bases and turn each entry into a lookup table or list item. They log errors and return
 * whatever was collected before a failure, while getDefCmConnectInfos logs and rethrows instead.
 * InitDB replaces the shared DM database manager, and PartyItem is a table row that carries an
 * LDAP entry alongside its cells.
 */
using System;
using System.IO;
using System.Text;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Collections;
using System.Windows.Forms;

using DServer = weltedex.comm.DServer;
using ConnectInfo = weltedex.comm.ConnectInfo;

namespace cdr.comm
{            
    public class Common
    {
        /// <summary>
        /// Period selectors: 0 for daily and 1 for monthly.
        /// </summary>
        public const int VM_DAILY = 0;
        public const int VM_MONTHLY = 1;

        /// <summary>
        /// Relative DN parts for the devices and users branches; the full DN strings below spell
        /// these parts out again as literals rather than reading these constants.
        /// </summary>
        public const string RDN_DEVICES = "ou=devices";
        public const string RDN_USERS = "ou=users";

        /// <summary>
        /// Bind DN with the same value as LDAP_USER_DN, but held as a constant, so unlike the
        /// static LDAP_ fields below it cannot be reassigned at run time.
        /// </summary>
        public const string BASE_USERDN = "cn=Manager,dc=minetor,dc=com";
        public const string BASE_USERPW = "<ldap-password>";

        /// <summary>
        /// Terminal type codes. The numbering skips 6, so the set is not a contiguous range, and 7
        /// is the call manager.
        /// </summary>
        public const int CMAT_TERT_UNKNOWN = 1;
        public const int CMAT_TERT_PHONE = 2;
        public const int CMAT_TERT_IPPHONE = 3;
        public const int CMAT_TERT_MEDIA = 4;
        public const int CMAT_TERT_GATEWAY = 5;
        public const int CMAT_TERT_CM = 7;
        public const int CMAT_TERT_MCU = 8;
        public const int CMAT_TERT_GATE_KEEPER = 9;
        public const int CMAT_TERT_PROXY_SERVER = 10;

        /// TAPI GENERIC에서 주로 MODEL
        public const int CMAT_TERT_GENERAL_IPPHONE = 11;
        public const int CMAT_TERT_GENERAL_GATEWAY = 12;

        /// <summary>
        /// Model type numbers as stored in the apatModelT attribute. GetDeviceEntryList filters on
        /// 3, 4, 7 and 8 through these names, while GetTerminalModelList and getDefCmConnectInfos
        /// write the same numbers (3, 4, 7, 8 and 1) as literals, so renumbering here would not
        /// reach those two filters.
        /// </summary>
        public const int AP_MODEL_CM = 1;
        public const int AP_MODEL_MCU = 2;
        public const int AP_MODEL_IPPHONE = 3;
        public const int AP_MODEL_GATEWAY = 4;
        public const int AP_MODEL_GATE_KEEPER = 5;
        public const int AP_MODEL_PROXY_SERVER = 6;
        public const int AP_MODEL_GENERAL_IPPHONE = 7;
        public const int AP_MODEL_GENERAL_GATEWAY = 8;
        public const int AP_MODEL_AUTO_UPGRADE_SERVER = 9;
        public const int AP_MODEL_BROADCASTING_SERVER = 10;
        public const int AP_MODEL_PRESENCE_SERVER = 11;
        public const int AP_MODEL_MEDIA_SERVER = 12;
        /// <summary>
        /// Trunk sits at 99, outside the 1 to 14 run used by the other model numbers.
        /// </summary>
        public const int AP_MODEL_TRUNK = 99;
        public const int AP_MODEL_UMS_SERVER = 13;
        public const int AP_MODEL_RTP_PROXY = 14;

        /// <summary>
        /// Terminal states: 1 and 2 for in and out of service, with 100 and 101 for unknown and
        /// disabled.
        /// </summary>
        public const int TERMINAL_STATE_IN_SERVICE = 1;
        public const int TERMINAL_STATE_OUT_OF_SERVICE = 2;
        public const int TERMINAL_STATE_UNKNOWN = 100;
        public const int TERMINAL_STATE_DISABLE = 101;

        /// <summary>
        /// Return codes of IsValidIPAddress: 0 for invalid, otherwise the IP version number, 4 or
        /// 6.
        /// </summary>
        public const int CMAT_INVALID_IPADDRESS = 0;
        public const int CMAT_NET_PROTOCOL_4 = 4;
        public const int CMAT_NET_PROTOCOL_6 = 6;

        /// <summary>
        /// Shared database manager, set by InitDB, which disposes any previous instance first; it
        /// is null until a construction in InitDB succeeds.
        /// </summary>
        public static db.DBManager DM = null;
        public static db.CdrManager CDR = null;

        /// <summary>
        /// Connection settings read by InitDB each time it runs, so a change takes effect on the
        /// next InitDB call.
        /// </summary>
        public static string DB_NAME = "CDR";
        public static string DB_HOST = "127.0.0.1";
        public static int DB_PORT = 5432;
        public static string DB_ID = "postgres";
        public static string DB_PASSWORD = "<db-password>";
        public static bool DB_ENABLE = false;
        public static DatabaseType DBt = DatabaseType.dtPostgres;

        /// <summary>
        /// Copied once at type initialization. The file and folder paths below are combined from it
        /// in declaration order, so a later change to either SMM_FOLDER does not update them.
        /// </summary>
        public static string SMM_FOLDER = weltedex.comm.Common.SMM_FOLDER;
        public static string SMM_INI_FILENAME = Path.Combine(SMM_FOLDER, "smm.ini");
        public static string EVENT_SOURCE_FILENAME = Path.Combine(SMM_FOLDER, "event-source.xml");
        public static string LDAP_SERVERS_FILENAME = Path.Combine(SMM_FOLDER, "ldap-servers.xml");
        public static string REPORT_FOLDER = Path.Combine(SMM_FOLDER, "report");
        public static string EVENT_LOG_FOLDER = Path.Combine(SMM_FOLDER, "log");
        public static string DEBUG_FOLDER = Path.Combine(SMM_FOLDER, "debug");
        public static string CDR_FOLDER = Path.Combine(SMM_FOLDER, "cdr");
        /// <summary>
        /// Nested under CDR_FOLDER, which must stay declared above it, because a static field
        /// initializer that refers to a later field still sees null.
        /// </summary>
        public static string CDR_TMP_FOLDER = Path.Combine(CDR_FOLDER, "tmp");
        public static string REPORT_HTML_FILENAME = Path.Combine(REPORT_FOLDER, "report.html");
        public static string REPORT_LOGO_FILENAME = Path.Combine(REPORT_FOLDER, "logo.jpg");
        public static string CDR_CONN_FILE = Path.Combine(CDR_FOLDER, "cdr.xml");
        
        //-------------------------------------------------
        /// Directory Infomation
        public static string LDAP_SERVER = "127.0.0.1";
        /// <summary>
        /// The port is held as text, not a number; these LDAP values can be reassigned at run time,
        /// unlike the BASE_ constants.
        /// </summary>
        public static string LDAP_PORT = "389";
        public static string LDAP_USER = "Manager";
        public static string LDAP_USER_DN = "cn=Manager,dc=minetor,dc=com";
        public static string LDAP_PASSWORD = "<ldap-password>";

        /// <summary>
        /// Root suffix of every DN below. Each DN_ and PATH_ string is concatenated from it once
        /// during type initialization, so reassigning DN_BASE later leaves them on the old root.
        /// </summary>
        public static string DN_BASE = "dc=minetor,dc=com";//APCM_DOMAIN_ROOT_RDN
        public static string DN_BUILT_IN_USER = "ou=_builtInUsers,ou=users," + DN_BASE;//APCM_USERS_BUILT_IN_RDN
        public static string DN_USERS = "ou=users," + DN_BASE;//APCM_USERS_RDN
        public static string DN_DEVICES = "ou=devices," + DN_BASE;//APCM_DEVICES_RDN
        public static string DN_BUILT_IN_GROUP = "ou=builtinGroups,ou=users," + DN_BASE;//APCM_GROUPS_BUILT_IN_RDN

        /// <summary>
        /// Same strings as DN_BUILT_IN_USER, DN_USERS and DN_DEVICES, held under a second set of
        /// names.
        /// </summary>
        public static string PATH_BUILTIN_USER = "ou=_builtInUsers,ou=users," + DN_BASE;
        public static string PATH_USERS = "ou=users," + DN_BASE;
        public static string PATH_DEVICES = "ou=devices," + DN_BASE;
        public static string PATH_COMMON = "ou=common," + DN_BASE;	// APCM_COMMON_CONFIG_RDN
        // ---------------------------------------------------------------------------------------------
        public static string PATH_APCM = "ou=APCM_C1," + DN_BASE;
        public static string PATH_EVENT = "ou=event," + DN_BASE;
        public static string PATH_GLOBAL = "ou=global," + DN_BASE;
        public static string PATH_MEDIA_SERVER = "ou=media_service," + DN_BASE;
        public static string PATH_MESSENGER = "ou=messenger," + DN_BASE;
        // ---------------------------------------------------------------------------------------------
        public static string PATH_TERMINALS = "ou=terminals,ou=domain,ou=APCM_C1," + DN_BASE;	// APCM_TERMINALS_RDN
        public static string PATH_CM_TERMINAL = "ou=callmanager," + PATH_TERMINALS;	// APCM_TERMINALS_CM_RDN;
        public static string PATH_TRUNK_TERMINAL = "ou=trunk," + PATH_TERMINALS;	// APCM_TERMINALS_TRUNK_RDN;
        public static string PATH_TERMINAL = "ou=terminal," + PATH_TERMINALS;
        
        /// <summary>
        /// Address branches below each put one ou component in front of this path, such as
        /// "ou=conf," for conference addresses.
        /// </summary>
        public static string PATH_ADDRESSES = "ou=addresses,ou=domain,ou=APCM_C1," + DN_BASE;
        public static string PATH_PICKUPGROUPS = "ou=pickup_groups," + PATH_ADDRESSES;	// APCM_ADDRESSES_PICKUPGROUPS_RDN
        public static string PATH_CONFERENCE_ADDRESS = "ou=conf," + PATH_ADDRESSES;	// APCM_ADDRESSES_CONF_RDN
        public static string PATH_ROUTE_PATTERN = "ou=route_pattern," + PATH_ADDRESSES;	// APCM_ADDRESSES_ROUTE_RDN
        public static string PATH_TRANSLATION_PATTERN = "ou=translation_pattern," + PATH_ADDRESSES;	// APCM_ADDRESSES_TRANSLATION_RDN
        public static string PATH_HUNT_GROUP = "ou=hunt_group," + PATH_ADDRESSES;	// APCM_ADDRESSES_HUNT_RDN
        public static string PATH_SERVICE = "ou=service," + PATH_ADDRESSES;	// APCM_ADDRESSES_SERVICE_RDN
        public static string PATH_PARK_POOL = "ou=park_pool," + PATH_ADDRESSES;	// APCM_ADDRESSES_PARKPOOL_RDN
        public static string PATH_PHONE_NUM = "ou=phone_num," + PATH_ADDRESSES;	// APCM_ADDRESSES_PHONENUM_RDN
        public static string PATH_DIGIT_MAP = "ou=digit_map," + PATH_ADDRESSES;	// APCM_ADDRESSES_DIGITMAP_RDN
        /// <summary>
        /// From here on, the paths are written out in full against DN_BASE instead of reusing
        /// PATH_APCM, so the ou=APCM_C1 text appears in both forms.
        /// </summary>
        public static string PATH_DIAL_SERVICE = "ou=dial_service,ou=APCM_C1," + DN_BASE;	// APCM_DIALSERVICE_RDN
        public static string PATH_PARTITIONS = "ou=partitions,ou=APCM_C1," + DN_BASE;
        public static string PATH_CENTREXGROUPS = "ou=centrexgroups,ou=APCM_C1," + DN_BASE;
        public static string PATH_CALLCLASSES = "ou=callclasses,ou=APCM_C1," + DN_BASE;
        public static string PATH_CALLMANAGERS = "ou=callmanagers,ou=APCM_C1," + DN_BASE;
        public static string PATH_PARKGROUPS = "ou=park_groups,ou=APCM_C1," + DN_BASE;
        public static string PATH_TRANSLATION_RULES = "ou=translation_rules,ou=APCM_C1," + DN_BASE;
        public static string PATH_CLUSTER_ADDRESSES = "ou=cluster_addresses,ou=global," + DN_BASE;	// APCM_POLICY_CLUSTER_RDN
        public static string PATH_PREFERENCE_PROFILES = "ou=pref_profiles,ou=APCM_C1," + DN_BASE;
        public static string PATH_CONFERENCE_ROOMS = "ou=rooms,ou=conference,ou=APCM_C1," + DN_BASE;	// APCM_CONFERENCE_ROOM_RDN
        public static string PATH_CONFERENCE_MEDIA_CLASS = "ou=media_class,ou=conference,ou=APCM_C1," + DN_BASE;
        public static string PATH_CONFERENCE_SCHEDULE = "ou=schedule, ou=conference,ou=APCM_C1," + DN_BASE;
        public static string PATH_ROUTEFILTER = "ou=route_filter,ou=APCM_C1," + DN_BASE;

        /// <summary>
        /// These depend on PATH_COMMON, PATH_APCM and PATH_MESSENGER declared earlier. Moving one
        /// above its base would concatenate a null string and leave just the leading part, such as
        /// "ou=bell,".
        /// </summary>
        public static string PATH_BELL = "ou=bell," + PATH_COMMON;	// APCM_COMMON_CONFIG_BELL_RDN
        public static string PATH_MESSAGE_SERVER = "ou=message_server," + PATH_APCM;	// APCM_MESSAGE_SERVER_RDN

        /// <summary>
        /// Messenger address paths nest two levels deep: PATH_MESSENGER_OUT_COMMON is
        /// "ou=out_common,ou=addresses,ou=messenger," followed by DN_BASE.
        /// </summary>
        public static string PATH_MESSENGER_ADDRESSES = "ou=addresses," + PATH_MESSENGER;
        public static string PATH_MESSENGER_OUT_COMMON = "ou=out_common," + PATH_MESSENGER_ADDRESSES;	// APCM_MESSENGER_ADDRESSES_OUTCOMMON_RDN

        public static string PATH_DEVICE_POOL = "ou=devicepool," + PATH_COMMON;
        public static string PATH_GLOBAL_PREF_PROFILE = "ou=pref_profiles," + PATH_GLOBAL;	// APCM_GLOBAL_PREFERENCE_RDN
        public static string PATH_DEVICE_MODEL = "ou=device_model," + PATH_COMMON;
        public static string PATH_LOCATIONS = "ou=locations," + PATH_COMMON;
        public static string PATH_REGIONS = "ou=regions," + PATH_COMMON;
        public static string PATH_RCODEC_POLICY = "ou=r_codecpolicy," + PATH_APCM;
        public static string PATH_CALL_PATTERN = "ou=cpattern,ou=event," + DN_BASE;  // APCM_EVENT_CPATTERN_RDN
        public static string PATH_AUDIO_CCLASS = "ou=a_codecclass,"+PATH_APCM;
        public static string PATH_VIDEO_CCLASS = "ou=v_codecclass,"+PATH_APCM;

        public static string PATH_DEVPROFILE = "ou=dev_profiles," + PATH_COMMON;
        public static string PATH_ROUTING_GROUP = "ou=routing_group," + PATH_APCM;
        public static string PATH_ROUTING_LIST = "ou=routing_list," + PATH_APCM;
        public static string PATH_FEATURE_CODES = "ou=feature_codes," + PATH_APCM;
        public static string PATH_AAR = "ou=aar," + PATH_APCM;
        public static string PATH_LOCATION_GROUP = "ou=location_groups," + PATH_COMMON;
        public static string PATH_PS_PREFERENCE = "ou=ps_preference," + PATH_MESSENGER;
        public static string PATH_BUTTON_PROFILE = "ou=button_profiles," + PATH_MESSENGER;

        public static string PATH_PRESENCE_GROUPS = "ou=presence_groups," + PATH_MESSENGER;
        // ---------------------------------------------------------------------------------------------
        public static string PATH_MEDIA_CLASS = "ou=media_class,ou=conference,ou=APCM_C1," + DN_BASE;	// APCM_MEDIA_CLASS_RDN
        public static string PATH_SCHEDULE = "ou=schedule,ou=conference,ou=APCM_C1," + DN_BASE;
        public static string PATH_MEDIA_PREFERENCE = "ou=media_cluster,ou=media_service," + DN_BASE;	// APCM_MEDIA_PREFERENCE_RDN
        public static string PATH_MEDIA_ADDRESSPOOL = "ou=address_pool,ou=APCM_C1," + DN_BASE;
        public static string PATH_MEDIA_ANNOUNCEMENT = "ou=announcement,ou=media_service," + DN_BASE;	// APCM_DEVICES_MEDIA_ANNOUNCEMENT_RDN
        public static string PATH_MEDIA_PACKAGE = "ou=package,ou=media_service," + DN_BASE;
        public static string PATH_MEDIA_HOLIDAY = "ou=holiday," + PATH_COMMON;	// APCM_HOLIDAY_RDN
        public static string PATH_UMS_PREFERENCE = "ou=ums_cluster,ou=ums," + DN_BASE;	// APCM_UMS_PREFERENCE_RDN
        public static string PATH_UMS_GLOBAL_CONFIG = "ou=ums_profiles, ou=ums, " +DN_BASE;	// APCM_UMS_GLOBAL_CONFIG_RDN
        public static string PATH_UPGRADE_SERVER = "ou=upgrade_server," + PATH_APCM;	// APCM_DEVICES_UPGRADE_SERVER_RDN
        public static string PATH_INBOUND_ACCESS_RULES = "ou=inbound_access_rules," + PATH_APCM;
        // ---------------------------------------------------------------------------------------------
        public static string PATH_DAY_TEMPLATE = "ou=day_template, " + PATH_COMMON;	// APCM_TIMEZONE_DAY_TEMPLATE_RDN
        public static string PATH_SCHEDULE_TEMPLATE = "ou=schedule_template, " + PATH_COMMON;	// APCM_TIMEZONE_SCHEDULE_TEMPLATE_RDN

        /// <summary>
        /// A path starting with '.' is joined to Application.StartupPath with a separator:
        /// ".\cdr.xml" becomes StartupPath followed by "\.\cdr.xml". An empty string throws
        /// on sPath[0].
        /// </summary>
        public static string AbsolutePath(string sPath)
        {
            // Only the first character is checked, so a path such as "data\cdr.xml" is returned
            // unchanged and stays relative to the current directory.
            if (sPath[0].CompareTo('.') == 0)
                return Path.Combine(Application.StartupPath, sPath);
            else
                return sPath;
        }

        /// <summary>
        /// Builds a map from each terminal reference to the LDAP device entry that holds it. It
        /// covers IP phones and gateways (model types 3, 4, 7 and 8) of either device object class
        /// under PATH_DEVICES. Keys come from every value of the multi-valued cmatTerminalRef
        /// attribute, so one entry can appear under several keys.
        /// </summary>
        public static Hashtable GetDeviceEntryList(weltedex.ldap.CManager oLdap)
        {
            Hashtable list = new Hashtable();
            try
            {
                // The finished filter is
                // (&(|(objectClass=cmocDevice)(objectClass=apocDevice))(|(apatModelT=3)(apatModelT=4)(apatModelT=8)(apatModelT=7))),
                // so the closing parentheses on each Append must stay paired with the clause they
                // end.
                StringBuilder filter = new StringBuilder();
                filter.Append("(&");
                filter.Append("(|(objectClass=cmocDevice)(objectClass=apocDevice))");
                filter.Append("(|(apatModelT=").Append(comm.Common.AP_MODEL_IPPHONE);
                filter.Append(")(apatModelT=").Append(comm.Common.AP_MODEL_GATEWAY);
                filter.Append(")(apatModelT=").Append(comm.Common.AP_MODEL_GENERAL_GATEWAY);
                filter.Append(")(apatModelT=").Append(comm.Common.AP_MODEL_GENERAL_IPPHONE).Append("))");
                filter.Append(")");
                ArrayList deviceList = oLdap.searchAllDirectory(filter.ToString(), comm.Common.PATH_DEVICES);
                for (int i = 0; i < deviceList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)deviceList[i];
                    // An entry with no cmatTerminalRef attribute fails here and ends the scan
                    // through the catch, leaving only the keys added before it.
                    ArrayList items = ((weltedex.ldap.CAttribute)entry.Attributes["cmatTerminalRef"]).getValues();
                    for (int j = 0; j < items.Count; j++)
                    {
                        // Hashtable.Add throws on a key already present, so a reference shared by
                        // two devices ends the scan; the catch logs it, and the table holds only
                        // the keys added before that point.
                        list.Add(items[j].ToString(), entry);
                    }
                }
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            return list;
        }

        /// <summary>
        /// Returns the first comma-separated part of a DN: "cn=abc,ou=devices" gives "cn=abc", and
        /// text with no comma comes back whole. A null dn throws to the caller.
        /// </summary>
        public static string GetRdnText(string dn)
        {
            string[] values = null;
            StringBuilder rdnText = new StringBuilder();

            values = dn.Split(new char[] { ',' });
            return values[0];
        }

        /// <summary>
        /// Chains the two helpers: "cn=abc,ou=devices" gives "cn=abc" and then "abc".
        /// </summary>
        public static string GetRdnValue(string sDn)
        {
            return GetParsedRdnValue(GetRdnText(sDn));
        }

        /// <summary>
        /// Takes the text after the last '=', so "cn=abc" gives "abc", and input with no '=' is
        /// returned unchanged.
        /// </summary>
        public static string GetParsedRdnValue(string sRDn)
        {
            string[] values = sRDn.Split(new char[] { '=' });
            return values[values.Length - 1];
        }

        /// <summary>
        /// Replaces each angle bracket with a space instead of removing it, so the length is kept:
        /// "&lt;b&gt;x&lt;/b&gt;" becomes " b x /b ".
        /// </summary>
        public static string RemoveTag(string sText)
        {
            return sText.Replace('<', ' ').Replace('>', ' ');
        }

        /// <summary>
        /// Lists device pools under PATH_DEVICE_POOL as ListObject items built from apatTag and cn,
        /// in the order the search returns them. A pool missing either attribute throws, and the
        /// catch returns only the pools read before it.
        /// </summary>
        public static ArrayList GetDevicePoolArrayList(weltedex.ldap.CManager oLdap)
        {
            ArrayList list = new ArrayList();
            try
            {
                ArrayList dpList = oLdap.searchDirectory("(objectClass=cmocDevicePool)", comm.Common.PATH_DEVICE_POOL);
                for (int i = 0; i < dpList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)dpList[i];
                    string sTag = ((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value;
                    string cn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
                    list.Add(new weltedex.share.ListObject(sTag, cn));
                }
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            return list;
        }

        /// <summary>
        /// Same pattern as GetDevicePoolArrayList, for apocLocation entries under PATH_LOCATIONS.
        /// </summary>
        public static ArrayList GetLocationList(weltedex.ldap.CManager oLdap)
        {
            ArrayList list = new ArrayList();
            try
            {
                ArrayList dpList = oLdap.searchDirectory("(objectClass=apocLocation)", comm.Common.PATH_LOCATIONS);
                for (int i = 0; i < dpList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)dpList[i];
                    string sTag = ((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value;
                    string cn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
                    list.Add(new weltedex.share.ListObject(sTag, cn));
                }
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            return list;
        }

        /// <summary>
        /// Same pattern again, for apocDevProfile entries under PATH_DEVPROFILE.
        /// </summary>
        public static ArrayList GetDeviceProfileList(weltedex.ldap.CManager oLdap)
        {
            ArrayList list = new ArrayList();
            try
            {
                ArrayList dpList = oLdap.searchDirectory("(objectClass=apocDevProfile)", comm.Common.PATH_DEVPROFILE);
                for (int i = 0; i < dpList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)dpList[i];
                    string sTag = ((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value;
                    string cn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
                    list.Add(new weltedex.share.ListObject(sTag, cn));
                }
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            return list;
        }

        /// <summary>
        /// Lists device models of types 3, 4, 7 and 8 (the IP phone and gateway numbers of the
        /// AP_MODEL_ constants) under PATH_DEVICE_MODEL. Unlike the helpers above, it pairs each
        /// entry's full DN, not its apatTag, with cn.
        /// </summary>
        public static ArrayList GetTerminalModelList(weltedex.ldap.CManager oLdap)
        {
            ArrayList list = new ArrayList();
            try
            {
                ArrayList dpList = oLdap.searchDirectory("(&(|(apatModelT=3)(apatModelT=4)(apatModelT=7)(apatModelT=8))(objectClass=apocModel))", comm.Common.PATH_DEVICE_MODEL);
                for (int i = 0; i < dpList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)dpList[i];
                    string sDn = entry.getDn();
                    string cn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
                    list.Add(new weltedex.share.ListObject(sDn, cn));
                }
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            return list;
        }

        /// <summary>
        /// Classifies text as IPv4, IPv6 or invalid by splitting it and checking the shape of the
        /// parts. Any exception, including a null text or a non-numeric IPv4 part, ends in the
        /// catch and returns CMAT_INVALID_IPADDRESS.
        /// </summary>
        public static int IsValidIPAddress(string text)
        {
            try
            {
                string[] elements = text.Split(new char[] { '.' });
                // Any dot sends the text down the IPv4 path, so text containing a dot is never
                // tested as IPv6.
                if (elements.Length > 1)				// ipv4
                {
                    if (elements.Length != 4)			// check element count
                        return CMAT_INVALID_IPADDRESS;

                    for (int i = 0; i < elements.Length; i++)
                    {
                        int element = Int32.Parse(elements[i]);
                        if (element < 0 || element > 255)
                            return CMAT_INVALID_IPADDRESS;
                    }
                    return CMAT_NET_PROTOCOL_4;
                }

                // IPv6 path: "fe80::1" splits into "fe80", "" and "1", where the empty part marks
                // the :: shorthand.
                bool lack = false;
                elements = text.Split(new char[] { ':' });  // ipv6
                int nCount = elements.Length;
                if (nCount < 2)
                    return CMAT_INVALID_IPADDRESS;
                // A leading or trailing colon leaves an empty first or last part, so a form like
                // "::1" is rejected here.
                if (elements[0] == "" || elements[nCount - 1] == "")
                    return CMAT_INVALID_IPADDRESS;
                int empty = 0;
                for (int i = 0; i < elements.Length; i++)
                {
                    if (elements[i] == "")
                    {
                        lack = true;
                        // nCount ends as the number of non-empty groups, and empty counts ::
                        // occurrences, so a second :: fails on the check just below.
                        nCount--;
                        empty++;
                    }

                    // Groups longer than four characters are rejected.
                    if (elements[i].Length > 4)			// check length
                        return CMAT_INVALID_IPADDRESS;

                    if (empty > 1)
                        return CMAT_INVALID_IPADDRESS;

                }

                // With :: the written groups must number 2 to 7, since the shorthand stands for at
                // least one group; "fe80::1" has 2 and returns 6. Without it, exactly 8 groups are
                // needed, as in "1:2:3:4:5:6:7:8".
                if (lack)
                {
                    if (nCount < 2 || nCount > 7)		// check count
                        return CMAT_INVALID_IPADDRESS;
                }
                else
                {
                    if (nCount != 8)
                        return CMAT_INVALID_IPADDRESS;
                }

                return CMAT_NET_PROTOCOL_6;
            }
            catch (Exception ex)
            {
                // Logs only the stack trace, not the exception message.
                weltedex.debug.DebugView.Debug.println(ex.StackTrace.ToString());
                return CMAT_INVALID_IPADDRESS;
            }
        }

        /// <summary>
        /// Recreates the shared DM from the current DB_ settings; it can be called again after
        /// those settings change.
        /// </summary>
        public static void InitDB()
        {
            try
            {
                // Disposing first releases the old manager even when building its replacement then
                // fails.
                if (DM != null)
                {
                    DM.Dispose();
                    DM = null;
                }
                // If the constructor throws, DM stays null because it was cleared above.
                // The failure is only shown as a warning and startup continues.
                DM = new db.DBManager(DB_HOST, DB_PORT, DB_ID, DB_PASSWORD, DB_NAME);
            }
            catch (Exception eX)
            {
                MessageBox.Show("Database server(" + DB_HOST + ") is not connected!\r\n" + eX.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Treats the text as seconds since the Unix epoch, so "86400" gives exactly one day after
        /// it and "1.5" adds a second and a half. Double.Parse follows the current culture and
        /// throws on non-numeric text, and the result has DateTimeKind.Unspecified.
        /// </summary>
        public static DateTime TimestampToDateTime(String sTimestamp)
        {
            double doubleStamp = 0;
            doubleStamp = Double.Parse(sTimestamp);
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(doubleStamp);

            return dateTime;
        }

        /// <summary>
        /// Builds one ConnectInfo per call manager device (apatModelT=1, the AP_MODEL_CM value)
        /// under PATH_DEVICES of the server node's directory. Each field starts from the defaults
        /// below and is overridden from the entry's attributes. The result holds one item per host,
        /// sorted by host text.
        /// </summary>
        public static ConnectInfo[] getDefCmConnectInfos(weltedex.share.MenuNode oServerNode)
        {
            ArrayList cmConnInfo = new ArrayList();
            try
            {
                string filter = "(&(apatModelT=1)(objectClass=cmocDevice))";
                ArrayList entryList = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICES);
                // A null or empty search result yields an empty array rather than an error.
                if (entryList != null && entryList.Count > 0)
                {
                    bool bDefault = false;
                    for (int i = 0; i < entryList.Count; i++)
                    {
                        // Defaults used when the entry lacks the matching attribute or property;
                        // they are reset for each entry, so one device's values never carry into
                        // the next.
                        string sManageID = "";
                        string sManageIP = "127.0.0.1";
                        string sManageWebPort = "80";
                        string sManageWebID = "root";
                        string sManageWebPassword = "<device-password>";
                        bool bManageWebAuth = true;
                        string sManageFtpPort = "21";
                        bool bManageFtpPassive = true;
                        string sSigPort = "5061";

                        weltedex.ldap.CLdapEntry clEntry = (weltedex.ldap.CLdapEntry)entryList[i];
                        if (clEntry.Attributes.ContainsKey("apatTag"))
                        {
                            sManageID = ((weltedex.ldap.CAttribute)clEntry.Attributes["apatTag"]).Value;
                        }

                        if (clEntry.Attributes.ContainsKey("apatSigPort"))
                        {
                            sSigPort = ((weltedex.ldap.CAttribute)clEntry.Attributes["apatSigPort"]).Value;

                        }

                        // apatProps holds several settings in one value. It is parsed by
                        // CAttributeToken, whose Name table is then queried by keys such as
                        // http.port and ftp.passive.
                        if (clEntry.Attributes.ContainsKey("apatProps"))
                        {
                            string szProps = ((weltedex.ldap.CAttribute)clEntry.Attributes["apatProps"]).Value;
                            CAttributeToken oProps = new CAttributeToken(szProps);
                            if (oProps.Name.ContainsKey("http.port"))
                            {
                                sManageWebPort = oProps.Name["http.port"].ToString();
                            }
                            if (oProps.Name.ContainsKey("http.id"))
                            {
                                sManageWebID = oProps.Name["http.id"].ToString();
                            }
                            if (oProps.Name.ContainsKey("http.pwd"))
                            {
                                sManageWebPassword = oProps.Name["http.pwd"].ToString();
                            }
                            if (oProps.Name.ContainsKey("http.auth"))
                            {
                                string auth = oProps.Name["http.auth"].ToString();
                                // Only the exact text "TRUE" turns web auth on; any other value,
                                // including "true", turns it off.
                                if (auth.CompareTo("TRUE") == 0)
                                    bManageWebAuth = true;
                                else
                                    bManageWebAuth = false;
                            }
                            if (oProps.Name.ContainsKey("ftp.ctrl.port"))
                            {
                                sManageFtpPort = oProps.Name["ftp.ctrl.port"].ToString();
                            }
                            if (oProps.Name.ContainsKey("ftp.passive"))
                            {
                                string passive = oProps.Name["ftp.passive"].ToString();
                                // The opposite rule from http.auth: only the exact text "FALSE"
                                // turns passive mode off, and any other value leaves it on.
                                if (passive.CompareTo("FALSE") == 0)
                                    bManageFtpPassive = false;
                                else
                                    bManageFtpPassive = true;
                            }
                        }

                        // Each apatNetDomain value is one address record. The first record with an
                        // ip, or failing that an ip6, supplies a fallback host. A record whose
                        // conn.def (for ip) or conn6.def (for ip6) is TRUE in any letter case
                        // replaces it and stops the scan. A record with both ip and ip6 supplies
                        // ip first, and with no such attribute the host stays empty.
                        string sIp = "";
                        if (clEntry.Attributes.ContainsKey("apatNetDomain"))
                        {
                            ArrayList netDomain = ((weltedex.ldap.CAttribute)clEntry.Attributes["apatNetDomain"]).getValues();
                            for (int j = 0; j < netDomain.Count; j++)
                            {
                                CAttributeToken ip = new CAttributeToken(netDomain[j].ToString());
                                if (ip.Name.ContainsKey("ip") && sIp.CompareTo("") == 0)
                                {
                                    sIp = ip.Name["ip"].ToString();
                                }
                                if (ip.Name.ContainsKey("ip6") && sIp.CompareTo("") == 0)
                                {
                                    sIp = ip.Name["ip6"].ToString();
                                }
                                if (ip.Name.ContainsKey("ip") && ip.Name.ContainsKey("conn.def") && ip.Name["conn.def"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    sIp = ip.Name["ip"].ToString();
                                    break;
                                }
                                else if (ip.Name.ContainsKey("ip6") && ip.Name.ContainsKey("conn6.def") && ip.Name["conn6.def"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    sIp = ip.Name["ip6"].ToString();
                                    break;
                                }
                            }

                        }
                        ConnectInfo ci = new ConnectInfo();
                        ci.Host = sIp;
                        // Int32.Parse throws on a non-numeric port, and the catch logs and
                        // rethrows it, so one bad entry makes the whole call fail.
                        ci.HttpPort = Int32.Parse(sManageWebPort);
                        ci.HttpId = sManageWebID;
                        ci.HttpPassword = sManageWebPassword;
                        ci.HttpAuth = bManageWebAuth;
                        ci.Passive = bManageFtpPassive;
                        ci.FtpCtrlPort = Int32.Parse(sManageFtpPort);
                        // The FTP login reuses the web ID and password read above.
                        ci.FtpId = sManageWebID;
                        ci.FtpPassword = sManageWebPassword;
                        ci.SscpPort = Int32.Parse(sSigPort);
                        cmConnInfo.Add(ci);
                    }
                }
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                // Rethrown after logging, unlike the other LDAP helpers in this class, so the
                // failure reaches the caller.
                throw ex;
            }

            // SortedList keyed by Host keeps the first entry seen for each host and enumerates in
            // key order, so hosts "b" and "a" come out with "a" first. Devices with no address all
            // share the empty key and collapse into one item.
            SortedList sl = new SortedList();
            for (int i = 0; i < cmConnInfo.Count; i++)
            {
                ConnectInfo ci = (ConnectInfo)cmConnInfo[i];
                if (!sl.ContainsKey(ci.Host))
                    sl.Add(ci.Host, ci);
            }

            ArrayList list = new ArrayList();
            foreach (DictionaryEntry de in sl)
            {
                ConnectInfo ci = (ConnectInfo)de.Value;
                list.Add(ci);
            }

            return (ConnectInfo[])list.ToArray(typeof(ConnectInfo));
        }

    }


    /// <summary>
    /// Table row that carries the LDAP entry it was built from, plus an Id and a Position the
    /// caller can set. Id starts empty and Position starts at -1 until they are assigned.
    /// </summary>
    public class PartyItem : XPTable.Models.Row
    {
        private string m_sId = "";
        private int m_nPosition = -1;
        private weltedex.ldap.CLdapEntry m_oEntry = null;

        public PartyItem(string[] oCells, weltedex.ldap.CLdapEntry oEntry)
            : base(oCells)
        {
            m_oEntry = oEntry;
        }

        public PartyItem(XPTable.Models.Cell[] oCells, weltedex.ldap.CLdapEntry oEntry)
            : base(oCells)
        {
            m_oEntry = oEntry;
        }     

        /// <summary>
        /// Leaves Entry null until the Entry property is set.
        /// </summary>
        public PartyItem(XPTable.Models.Cell[] oCells)
            : base(oCells)
        {

        }

        public string Id
        {
            get { return m_sId; }
            set { m_sId = value; }
        }

        public weltedex.ldap.CLdapEntry Entry
        {
            get { return m_oEntry; }
            set { m_oEntry = value; }
        }

        public int Position
        {
            get { return m_nPosition; }
            set { m_nPosition = value; }
        }
    }




}
