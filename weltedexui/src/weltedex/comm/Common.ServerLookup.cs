/*
 * Looks up servers and devices registered in the LDAP directory and turns their entries into
 * connection details: address strings, SSCP keys, connected UMS providers, FTP settings and CLI
 * commands sent to each matching device. Every method reads the directory through the DServer held
 * by the given MenuNode's DS. Most methods read per-device settings from two attributes: apatProps
 * holds key=value settings, and apatNetDomain holds one or more address values. The cluster
 * lookups work in three steps. First they map profile tags to SscpKeys, then they map cluster tags
 * to cluster entries, and then they resolve an address pool's cluster id through those two maps.
 */
using System;
using System.Text;
using System.Collections;
using weltedex.ui;
using weltedex.ldap;
using weltedex.share;
using weltedex.comm;
using weltedex.sscp;
using weltedex.sscp.provider;
using static weltedex.debug.DebugView;
using http;

namespace weltedex.comm
{
    public partial class Common
    {

        /// <summary>
        /// Escapes the characters that have special meaning inside an LDAP search filter value.
        /// Every method here that puts a caller-supplied name or host into a filter string passes
        /// it through this first.
        /// </summary>
        public static string EscapeLdapFilterValue(string value)
        {
            // A null value becomes an empty string, so the filter built from it gets an empty
            // assertion value and no exception is raised.
            if (value == null)
                return "";

            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                // Each special character becomes a backslash plus its two-digit hex code, in the
                // style of the LDAP string filter standard. For example, "a*(b)" becomes
                // "a\2a\28b\29". The backslash itself is escaped first in the switch, so an input
                // "\" yields "\5c" rather than being read as the start of an escape.
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    // Every other character, including non-ASCII text, is copied unchanged.
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sends one CLI command to every device matched by the filter below. A failure on one
        /// device is recorded and the loop moves on to the next device. Once all devices have been
        /// tried, a single exception is thrown that lists every failure, so a caller sees either
        /// complete success or the full list of devices that failed.
        /// </summary>
        public static void SendPsNotify(MenuNode oServerNode, string sCommand)
        {
            bool bAuth = true;
            StringBuilder sb = new StringBuilder();
            try
            {
                // The filter is a fixed literal, so nothing supplied by the caller reaches the
                // search.
                string strTOD = "(&(apatModelT=11)(objectClass=apocDevice))";

                DServer dserver = (DServer)oServerNode.DS;
                ArrayList entryArr = dserver.Ldap.searchAllDirectory(strTOD, Common.PATH_DEVICES);

                for (int i = 0; i < entryArr.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)entryArr[i];

                    // These connection defaults are re-declared inside the loop, so each device
                    // starts from them and never inherits values from the device before it.
                    string ip = "";
                    string port = "80";
                    string id = "root";
                    string pwd = "router";
                    // Authentication is reset to on for each device, because only an explicit
                    // http.auth setting turns it off.
                    bAuth = true;

                    // The IPv4 attribute takes precedence. The IPv6 attribute is read only when no
                    // IPv4 attribute exists. With neither attribute, ip stays empty and an empty
                    // host is still passed to CSocketMgr.
                    if (entry.Attributes.ContainsKey("apatIpAddress"))
                    {
                        ip = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                    }
                    else if (entry.Attributes.ContainsKey("apatIp6Address"))
                    {
                        ip = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                    }

                    // apatProps is parsed into a Name dictionary. Each http.* key present
                    // overrides the matching default, and keys that are absent keep the default.
                    if (entry.Attributes.ContainsKey("apatProps"))
                    {
                        string prop = ((CAttribute)entry.Attributes["apatProps"]).Value;
                        CAttributeToken mtoken = new CAttributeToken(prop);
                        if (mtoken.Name.ContainsKey("http.port"))
                            port = mtoken.Name["http.port"].ToString();
                        if (mtoken.Name.ContainsKey("http.id"))
                            id = mtoken.Name["http.id"].ToString();
                        if (mtoken.Name.ContainsKey("http.pwd"))
                            pwd = mtoken.Name["http.pwd"].ToString();
                        // The comparison is case-insensitive because of ToUpper, so "true" and
                        // "True" both enable authentication. Any other value, including an empty
                        // one, disables it.
                        if (mtoken.Name.ContainsKey("http.auth"))
                        {
                            string strHttpAuth = mtoken.Name["http.auth"].ToString();
                            if (strHttpAuth.ToUpper().CompareTo("TRUE") == 0)
                                bAuth = true;
                            else
                                bAuth = false;
                        }
                    }

                    // The inner try covers only the connection and send, so an error on one device
                    // is collected into sb instead of ending the loop.
                    try
                    {
                        // int.Parse throws on a non-numeric http.port. That error is caught just
                        // below and recorded against this device.
                        CSocketMgr mgr = new CSocketMgr(ip, int.Parse(port), bAuth, id, pwd);
                        CliResult res = mgr.SendCli(sCommand);
                        // A result code of 2 is turned into an exception carrying the reason text.
                        // Any other code counts as success for this device.
                        if (res.ResultCode == 2)
                            throw new Exception(res.ReasonString);
                    }
                    catch (Exception ex)
                    {
                        // Each failure adds one line in the form "(host:port)message", followed by
                        // CRLF. For example, a refused connection on port 80 adds "(host:80)" plus
                        // the error text.
                        sb.Append("(" + ip + ":" + port + ")" + ex.Message + "\r\n");
                    }
                }
                // If any device failed, the combined text of all failure lines becomes the message
                // of one exception.
                if (sb.Length > 0)
                    throw new Exception(sb.ToString());
            }
            catch (Exception ex)
            {
                // Errors from the LDAP search, and the aggregated device failures, both leave the
                // method through this rethrow.
                throw ex;
            }
        }
        /// <summary>
        /// Get device connection information list
        /// </summary>
        public static ArrayList GetCallManagerAllHost(MenuNode oServerNode)
        {
            // Builds one "&"-joined connection string per matched device. The address is chosen
            // from the device's apatNetDomain values, and the port, credentials and auth flag come
            // from its apatProps, falling back to defaults.
            DServer dserver = (DServer)oServerNode.DS;

            ArrayList GatedDeviceInfoList = new ArrayList();

            try
            {
                // These defaults are declared outside the loop and reset for each device, so a
                // value read for one device is not kept for the following devices.
                string port = "80";
                string id = "root";
                string pwd = "router";
                string auth = "TRUE";

                // Unlike SendPsNotify and the cluster lookups, this search uses searchDirectory
                // rather than searchAllDirectory.
                string strTOD = "(&(apatModelT=1)(objectClass=cmocDevice))";
                ArrayList entryArr = dserver.Ldap.searchDirectory(strTOD, Common.PATH_DEVICES);

                for (int i = 0; i < entryArr.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)entryArr[i];
                    string ip = "";
                    string conIP = "";
                    string conIP6 = "";
                    string connId = "";
                    port = "80"; id = "root"; pwd = "router"; auth = "TRUE";

                    string netDom = "";
                    if (entry.Attributes.ContainsKey("apatProps"))
                    {
                        string prop = ((CAttribute)entry.Attributes["apatProps"]).Value;
                        CAttributeTokenizer mtoken = new CAttributeTokenizer(prop, "&");
                        // Only the CAttributeToken parse is used to read the http.* keys. The auth
                        // value is kept as raw text and is not normalised to TRUE or FALSE.
                        CAttributeToken mtoken2 = new CAttributeToken(prop);
                        if (mtoken2.Name.ContainsKey("http.port"))
                            port = mtoken2.Name["http.port"].ToString();
                        if (mtoken2.Name.ContainsKey("http.id"))
                            id = mtoken2.Name["http.id"].ToString();
                        if (mtoken2.Name.ContainsKey("http.pwd"))
                            pwd = mtoken2.Name["http.pwd"].ToString();
                        if (mtoken2.Name.ContainsKey("http.auth"))
                            auth = mtoken2.Name["http.auth"].ToString();

                    }
                    // Address selection takes two passes within a single loop. The first value
                    // carrying an ip or ip6 key gives a fallback address. A later value flagged as
                    // the default connection then replaces it and ends the loop.
                    if (entry.Attributes.ContainsKey("apatNetDomain"))
                    {
                        ArrayList arr = ((CAttribute)entry.Attributes["apatNetDomain"]).getValues();
                        for (int j = 0; j < arr.Count; j++)
                        {
                            CAttributeToken mtoken2 = new CAttributeToken(arr[j].ToString());
                            // These assignments run only while ip is still empty, so the first
                            // value seen wins the fallback. Within a single value, ip is checked
                            // before ip6.
                            if (mtoken2.Name.ContainsKey("ip") && ip.CompareTo("") == 0)
                                ip = mtoken2.Name["ip"].ToString();
                            if (mtoken2.Name.ContainsKey("ip6") && ip.CompareTo("") == 0)
                                ip = mtoken2.Name["ip6"].ToString();

                            // A value whose conn.def is TRUE (in any case) overrides the fallback.
                            // For example, with values "ip=A" and then "ip=B&conn.def=TRUE", the
                            // loop first sets ip to A, then sets it to B and stops. conn6.def is
                            // checked only when the conn.def branch does not match.
                            if (mtoken2.Name.ContainsKey("ip") && mtoken2.Name.ContainsKey("conn.def") &&
                                mtoken2.Name["conn.def"].ToString().ToUpper().CompareTo("TRUE") == 0)
                            {
                                ip = mtoken2.Name["ip"].ToString();
                                break;
                            }
                            else if (mtoken2.Name.ContainsKey("ip6") && mtoken2.Name.ContainsKey("conn6.def") &&
                                     mtoken2.Name["conn6.def"].ToString().ToUpper().CompareTo("TRUE") == 0)
                            {
                                ip = mtoken2.Name["ip6"].ToString();
                                break;
                            }
                        }
                    }

                    // The fields are joined in a fixed order: ip, port, id, pwd, auth. For
                    // example, "A&80&root&router&TRUE" is produced for a device with address A and
                    // no apatProps. Any reader of this list must split on "&" in the same order.
                    string strCdrInfo = ip + "&" + port + "&" + id + "&" + pwd + "&" + auth;

                    // A device with no usable address is still added, with an empty first field,
                    // so the list has one entry per matched device.
                    GatedDeviceInfoList.Add(strCdrInfo);
                }

                return GatedDeviceInfoList;
            }
            catch (Exception ex)
            {
                // The exception is written to the debug view before it is rethrown, so search or
                // parse failures leave a trace even if the caller swallows them.
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                throw ex;
            }
        }
        /// <summary>
        /// Returns one entry per address pool, each holding the result of
        /// GetUMSIpForAddressPoolName for that pool's cn.
        /// </summary>
        public static ArrayList GetUMSIpList(MenuNode oServerNode)
        {
            string name = "";
            ArrayList arrSSCPKey = new ArrayList();
            ArrayList arrAP = ((DServer)oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocAddressPool)", Common.PATH_MEDIA_ADDRESSPOOL);
            for (int i = 0; i < arrAP.Count; i++)
            {
                // The name is reset for each pool, so a pool without a cn is looked up as an empty
                // name and does not reuse the previous pool's name.
                name = "";
                CLdapEntry entry = (CLdapEntry)arrAP[i];
                if (entry.Attributes.ContainsKey("cn"))
                    name = ((CAttribute)entry.Attributes["cn"]).Value;
                // Each call repeats the full device and cluster searches, so the work grows with
                // the number of pools times the number of devices. A pool with no resolvable
                // server adds null to the list. If any lookup throws, the whole call fails.
                arrSSCPKey.Add(Common.GetUMSIpForAddressPoolName(oServerNode, name));
            }

            return arrSSCPKey;
        }

        /// <summary>
        /// Get IP of media server with address pool
        /// </summary>
        public static SscpKey GetMediaServerIpForAddressPool(MenuNode oServerNode, string sAddressPoolName)
        {
            // Resolves an address pool name to the SscpKey of the first media server listed in the
            // pool's media cluster. Devices are indexed by their profile tag, clusters are indexed
            // by their mdatTag, and the pool's cmatMediaClusterId is then followed through both
            // maps. Returns null when the chain does not resolve.
            DServer dserver = (DServer)oServerNode.DS;
            try
            {
                Hashtable MSObjectTable = new Hashtable();
                Hashtable MCObjectTable = new Hashtable();
                string tag = "";

                // The filter matches devices of several model types in one search. A device whose
                // profile has no tag or no signalling port never enters the table used below.
                string strTOD = "(&(objectClass=apocDevice)(|(apatModelT=1)(apatModelT=2)(apatModelT=11)(apatModelT=12)(apatModelT=13)(apatModelT=14)))";

                DServer dserver2 = (DServer)oServerNode.DS;
                ArrayList entryArr = dserver2.Ldap.searchAllDirectory(strTOD, Common.PATH_DEVICES);
                for (int i = 0; i < entryArr.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)entryArr[i];

                    // Every matched entry is parsed here. A non-numeric apatModelT makes int.Parse
                    // throw, and that aborts the whole lookup through the outer catch.
                    int nMType = int.Parse((((CAttribute)entry.Attributes["apatModelT"])).Value);
                    string strIp = "";
                    int nPort = 5061;
                    string strTag = "";

                    if (entry.Attributes.ContainsKey("apatNetDomain"))
                    {
                        ArrayList arr = ((CAttribute)entry.Attributes["apatNetDomain"]).getValues();

                        for (int j = 0; j < arr.Count; j++)
                        {
                            string addrInfo = arr[j].ToString();
                            CAttributeTokenizer tokenizer = new CAttributeTokenizer(addrInfo, "&");

                            // The TRUE comparison is exact and case-sensitive here, unlike the
                            // ToUpper comparisons elsewhere in this class. Within one value,
                            // conn.def is checked before conn6.def.
                            if (tokenizer.GetKeyByValue("conn.def", "=").CompareTo("TRUE") == 0)
                            {
                                if (entry.Attributes.ContainsKey("apatIpAddress"))
                                {
                                    strIp = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                                }
                                // The loop stops at the first flagged value even when the matching
                                // address attribute is missing. In that case strIp stays empty and
                                // the device is skipped, even if a later value carries the other
                                // flag.
                                break;
                            }
                            else if (tokenizer.GetKeyByValue("conn6.def", "=").CompareTo("TRUE") == 0)
                            {
                                if (entry.Attributes.ContainsKey("apatIp6Address"))
                                {
                                    strIp = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                                }
                                break;
                            }

                        }
                    }

                    // Devices with no resolved default address are left out of the tag table
                    // entirely.
                    if (strIp.CompareTo("") == 0)
                    {
                        continue;
                    }
                    else
                    {
                        if (entry.Attributes.ContainsKey("mdatProfileRef"))
                        {
                            string dn = ((CAttribute)entry.Attributes["mdatProfileRef"]).Value;
                            DServer dserver3 = (DServer)oServerNode.DS;
                            Hashtable profileInfo_entry = dserver3.Ldap.getProperty(dn);

                            if (profileInfo_entry.ContainsKey("apatTag"))
                            {
                                // The tag defaults to an empty string, so a profile without
                                // apatTag is registered under "".
                                strTag = ((CAttribute)profileInfo_entry["apatTag"]).Value;

                            }

                            if (profileInfo_entry.ContainsKey("apatSigPort"))
                            {
                                nPort = int.Parse(((CAttribute)profileInfo_entry["apatSigPort"]).Value);

                                // The key is built from the type value 12 and the address. The
                                // signalling port parsed just above does not go into it. A
                                // non-numeric apatSigPort makes int.Parse throw before this line
                                // runs.
                                SscpKey key = new SscpKey(12, strIp);
                                // Hashtable.Add throws on a duplicate key, so two devices whose
                                // profiles share a tag (including two with no tag) make the whole
                                // lookup fail.
                                MSObjectTable.Add(strTag, key);
                            }
                        }
                    }

                }

                // Get all media clusters
                ArrayList MCEntryArr = dserver.Ldap.searchDirectory("(objectClass=mdocMediaCluster)", Common.PATH_MEDIA_PREFERENCE);
                // With no media cluster entry at all, the method throws instead of returning null.
                if (MCEntryArr.Count == 0)
                {
                    throw new Exception("Not exist media cluster.");
                }
                for (int i = 0; i < MCEntryArr.Count; i++)
                {
                    tag = "";

                    CLdapEntry entry = (CLdapEntry)MCEntryArr[i];
                    if (entry.Attributes.ContainsKey("mdatTag"))
                    {
                        tag = ((CAttribute)entry.Attributes["mdatTag"]).Value;
                    }

                    // Clusters without mdatTag are stored under "". A second cluster with the same
                    // tag makes Add throw.
                    MCObjectTable.Add(tag, entry);
                }

                // Get Address Pool for mediacluster 
                strTOD = "(&(cn=" + EscapeLdapFilterValue(sAddressPoolName) + ")(objectClass=cmocAddressPool))";
                // The pool name is escaped before it goes into the filter. A name that matches
                // several entries is handled in search order.
                ArrayList arrAddressPool = dserver.Ldap.searchDirectory(strTOD, Common.PATH_MEDIA_ADDRESSPOOL);

                for (int i = 0; i < arrAddressPool.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)arrAddressPool[i];
                    // A matched pool that lacks cmatMediaClusterId throws at once, even if a later
                    // matched pool could have resolved.
                    if (entry.Attributes.ContainsKey("cmatMediaClusterId"))
                    {
                        string strTag = ((CAttribute)entry.Attributes["cmatMediaClusterId"]).Value;

                        // A cluster id with no matching cluster is skipped silently, and the next
                        // pool entry is tried.
                        if (MCObjectTable.ContainsKey(strTag))
                        {
                            CLdapEntry mediaCluster_entry = (CLdapEntry)MCObjectTable[strTag];
                            if (mediaCluster_entry.Attributes.ContainsKey("mdatMSList"))
                            {
                                string strOSList = ((CAttribute)mediaCluster_entry.Attributes["mdatMSList"]).Value;
                                // Only the first tag in the "&"-separated server list is used. For
                                // example, "t1&t2" yields "t1", and t2 is never considered here.
                                string[] arr = strOSList.Split('&');
                                string strTag2 = arr[0];
                                // If that first server is not in the tag table, nothing is
                                // returned for this pool and the loop continues.
                                if (MSObjectTable.ContainsKey(strTag2))
                                {
                                    SscpKey key = (SscpKey)MSObjectTable[strTag2];
                                    return key;
                                }
                            }
                            else
                            {
                                throw new Exception("Not exist registered media server in media cluster.");
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Not exist registered address pool in media cluster.");
                    }
                }
                // Null means no pool entry led to a registered server. Callers must check for it.
                return null;
            }
            catch (Exception ex)
            {
                // Both LDAP errors and the explicit "Not exist" messages reach the caller
                // unchanged through this rethrow.
                throw ex;
            }
        }

        /// <summary>
        /// Get IP of UMS server with address pool
        /// </summary>
        public static SscpKey GetUMSIpForAddressPoolName(MenuNode oServerNode, string sAddressPoolName)
        {
            // Follows the same three steps as the media server lookup, but for UMS. Devices are
            // indexed through umatProfileRef, clusters come from the UMS preference path keyed by
            // umatTag, and the pool is resolved through cmatUMSClusterId. The result is the
            // SscpKey of the first server in the cluster list, or null.
            DServer dserver = (DServer)oServerNode.DS;
            string strNetAddress = "";
            int nNetPort = 0;

            try
            {
                Hashtable UMSObjectTable = new Hashtable();
                Hashtable UMCObjectTable = new Hashtable();
                string tag = "";

                string strTOD = "(&(objectClass=apocDevice)(|(apatModelT=1)(apatModelT=2)(apatModelT=11)(apatModelT=12)(apatModelT=13)(apatModelT=14)))";

                ArrayList entryArr = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(strTOD, Common.PATH_DEVICES);
                for (int i = 0; i < entryArr.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)entryArr[i];

                    // As in the media lookup, a non-numeric apatModelT on any matched device
                    // aborts the whole call.
                    int nMType = int.Parse((((CAttribute)entry.Attributes["apatModelT"])).Value);
                    string strIp = "";
                    int nPort = 5061;
                    string strTag = "";

                    if (entry.Attributes.ContainsKey("apatNetDomain"))
                    {
                        ArrayList arr = ((CAttribute)entry.Attributes["apatNetDomain"]).getValues();

                        for (int j = 0; j < arr.Count; j++)
                        {
                            string addrInfo = arr[j].ToString();
                            CAttributeTokenizer tokenizer = new CAttributeTokenizer(addrInfo, "&");

                            if (tokenizer.GetKeyByValue("conn.def", "=").CompareTo("TRUE") == 0)
                            {
                                if (entry.Attributes.ContainsKey("apatIpAddress"))
                                {
                                    strIp = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                                }
                                break;
                            }
                            else if (tokenizer.GetKeyByValue("conn6.def", "=").CompareTo("TRUE") == 0)
                            {
                                if (entry.Attributes.ContainsKey("apatIp6Address"))
                                {
                                    strIp = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                                }
                                break;
                            }
                        }
                    }

                    if (strIp.CompareTo("") == 0)
                    {
                        continue;
                    }
                    else
                    {
                        // Only devices that reference a UMS profile can enter the tag table.
                        // Devices of the listed model types without this attribute are passed
                        // over.
                        if (entry.Attributes.ContainsKey("umatProfileRef"))
                        {
                            string dn = ((CAttribute)entry.Attributes["umatProfileRef"]).Value;
                            DServer dserver2 = (DServer)oServerNode.DS;
                            Hashtable profileInfo_entry = dserver2.Ldap.getProperty(dn);

                            if (profileInfo_entry.ContainsKey("apatTag"))
                            {
                                strTag = ((CAttribute)profileInfo_entry["apatTag"]).Value;

                            }

                            if (profileInfo_entry.ContainsKey("apatSigPort"))
                            {
                                nPort = int.Parse(((CAttribute)profileInfo_entry["apatSigPort"]).Value);

                                // The key carries the type value 13 and the default address. The
                                // parsed signalling port is not part of it.
                                SscpKey key = new SscpKey(13, strIp);

                                // A duplicate profile tag, including several profiles without
                                // apatTag, makes Add throw and the lookup fail.
                                UMSObjectTable.Add(strTag, key);
                            }
                        }
                    }
                }

                // Get all information about UMS
                ArrayList UMCEntryArr = ((DServer)oServerNode.DS).Ldap.searchDirectory("(objectClass=umocMailCluster)", Common.PATH_UMS_PREFERENCE);
                // With no UMS cluster entry at all, the method throws instead of returning null.
                if (UMCEntryArr.Count == 0)
                {
                    throw new Exception("Not exist ums cluster.");
                }
                for (int i = 0; i < UMCEntryArr.Count; i++)
                {
                    tag = "";

                    CLdapEntry entry = (CLdapEntry)UMCEntryArr[i];
                    if (entry.Attributes.ContainsKey("umatTag"))
                    {
                        tag = ((CAttribute)entry.Attributes["umatTag"]).Value;
                    }

                    // A cluster without umatTag is stored under "". A second cluster with the same
                    // tag makes Add throw.
                    UMCObjectTable.Add(tag, entry);
                }

                // Address pools are searched under the media address-pool path even for the UMS
                // lookup. Only the cluster id attribute read below differs.
                strTOD = "(&(cn=" + EscapeLdapFilterValue(sAddressPoolName) + ")(objectClass=cmocAddressPool))"; 
                ArrayList arrAddressPool = ((DServer)oServerNode.DS).Ldap.searchDirectory(strTOD, Common.PATH_MEDIA_ADDRESSPOOL);
                for (int i = 0; i < arrAddressPool.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)arrAddressPool[i];
                    // A matched pool that lacks cmatUMSClusterId throws at once, even if a later
                    // matched pool could have resolved.
                    if (entry.Attributes.ContainsKey("cmatUMSClusterId"))
                    {
                        string strTag = ((CAttribute)entry.Attributes["cmatUMSClusterId"]).Value;

                        if (UMCObjectTable.ContainsKey(strTag))
                        {
                            CLdapEntry umsCluster_entry = (CLdapEntry)UMCObjectTable[strTag];
                            if (umsCluster_entry.Attributes.ContainsKey("umatUMSList"))
                            {
                                string strOSList = ((CAttribute)umsCluster_entry.Attributes["umatUMSList"]).Value;
                                // Only the first tag of the "&"-separated UMS list is tried. For
                                // "u1&u2", only u1 is looked up.
                                string[] arr = strOSList.Split('&');
                                string strTag2 = arr[0];
                                // If the first server is not in the table, this pool entry yields
                                // nothing and the loop goes on to the next matched entry.
                                if (UMSObjectTable.ContainsKey(strTag2))
                                {
                                    SscpKey key = (SscpKey)UMSObjectTable[strTag2];
                                    return key;
                                }
                            }
                            else
                            {
                                throw new Exception("Not exist registered ums server in ums cluster.");
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Not exist registered address pool in ums cluster.");
                    }
                }
                // Null means no matched pool resolved to a registered UMS server.
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get connected UMS session for each address pool
        /// </summary>
        public static Hashtable GetUMSSessionForAddressPoolName(MenuNode oServerNode, Hashtable oAddressPoolHash)
        {
            // For each pool name given as a key in oAddressPoolHash, finds the first server in the
            // pool's UMS cluster that has a live SSCP connection. Returns a table from pool name
            // to that provider. The device and cluster tables are built once and then shared by
            // every pool.
            Hashtable retHash = new Hashtable();
            DServer dserver = (DServer)oServerNode.DS;
            string strNetAddress = "";
            int nNetPort = 0;

            try
            {
                Hashtable UMSObjectTable = new Hashtable();
                Hashtable UMCObjectTable = new Hashtable();
                string tag = "";

                string strTOD = "(&(objectClass=apocDevice)(|(apatModelT=1)(apatModelT=2)(apatModelT=11)(apatModelT=12)(apatModelT=13)(apatModelT=14)))";

                ArrayList entryArr = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(strTOD, Common.PATH_DEVICES);
                for (int i = 0; i < entryArr.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)entryArr[i];

                    // A single non-numeric apatModelT aborts the whole call, including the pools
                    // that could have resolved.
                    int nMType = int.Parse((((CAttribute)entry.Attributes["apatModelT"])).Value);
                    string strIp = "";
                    int nPort = 5061;
                    string strTag = "";

                    if (entry.Attributes.ContainsKey("apatNetDomain"))
                    {
                        ArrayList arr = ((CAttribute)entry.Attributes["apatNetDomain"]).getValues();

                        for (int j = 0; j < arr.Count; j++)
                        {
                            string addrInfo = arr[j].ToString();
                            CAttributeTokenizer tokenizer = new CAttributeTokenizer(addrInfo, "&");

                            if (tokenizer.GetKeyByValue("conn.def", "=").CompareTo("TRUE") == 0)
                            {
                                if (entry.Attributes.ContainsKey("apatIpAddress"))
                                {
                                    strIp = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                                }
                                break;
                            }
                            else if (tokenizer.GetKeyByValue("conn6.def", "=").CompareTo("TRUE") == 0)
                            {
                                if (entry.Attributes.ContainsKey("apatIp6Address"))
                                {
                                    strIp = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                                }
                                break;
                            }
                        }
                    }

                    if (strIp.CompareTo("") == 0)
                    {
                        continue;
                    }
                    else
                    {
                        if (entry.Attributes.ContainsKey("umatProfileRef"))
                        {
                            string dn = ((CAttribute)entry.Attributes["umatProfileRef"]).Value;
                            DServer dserver2 = (DServer)oServerNode.DS;
                            Hashtable profileInfo_entry = dserver2.Ldap.getProperty(dn);

                            if (profileInfo_entry.ContainsKey("apatTag"))
                            {
                                strTag = ((CAttribute)profileInfo_entry["apatTag"]).Value;

                            }

                            if (profileInfo_entry.ContainsKey("apatSigPort"))
                            {
                                nPort = int.Parse(((CAttribute)profileInfo_entry["apatSigPort"]).Value);

                                SscpKey key = new SscpKey(13, strIp);

                                // Duplicate profile tags make Add throw here, just as in the
                                // single-pool lookup.
                                UMSObjectTable.Add(strTag, key);
                            }
                        }
                    }
                }

                // Get all information about UMS
                ArrayList UMCEntryArr = dserver.Ldap.searchDirectory("(objectClass=umocMailCluster)", Common.PATH_UMS_PREFERENCE);
                if (UMCEntryArr.Count == 0)
                {
                    throw new Exception("Not exist ums cluster.");
                }
                for (int i = 0; i < UMCEntryArr.Count; i++)
                {
                    tag = "";

                    CLdapEntry entry = (CLdapEntry)UMCEntryArr[i];
                    if (entry.Attributes.ContainsKey("umatTag"))
                    {
                        tag = ((CAttribute)entry.Attributes["umatTag"]).Value;
                    }

                    // Clusters are keyed by umatTag, or by "" when it is missing. Duplicate tags
                    // make Add throw.
                    UMCObjectTable.Add(tag, entry);
                }

                // Only the keys of oAddressPoolHash are read, as pool names. Its values are
                // ignored.
                foreach (DictionaryEntry de in (Hashtable)oAddressPoolHash)
                {
                    string strAPName = de.Key.ToString();
                    strTOD = "(&(cn=" + EscapeLdapFilterValue(strAPName) + ")(objectClass=cmocAddressPool))";
                    ArrayList arrAddressPool = dserver.Ldap.searchDirectory(strTOD, Common.PATH_MEDIA_ADDRESSPOOL);
                    // Several directory entries can match one escaped name, and each is examined
                    // in turn for the same pool name.
                    for (int i = 0; i < arrAddressPool.Count; i++)
                    {
                        CLdapEntry entry = (CLdapEntry)arrAddressPool[i];
                        // A matched pool without cmatUMSClusterId throws and ends the whole call.
                        // Pools already added to retHash are then lost.
                        if (entry.Attributes.ContainsKey("cmatUMSClusterId"))
                        {
                            string strTag = ((CAttribute)entry.Attributes["cmatUMSClusterId"]).Value;

                            if (UMCObjectTable.ContainsKey(strTag))
                            {
                                CLdapEntry umsCluster_entry = (CLdapEntry)UMCObjectTable[strTag];
                                // A cluster with no umatUMSList is skipped silently here, whereas
                                // GetUMSIpForAddressPoolName throws in that case.
                                if (umsCluster_entry.Attributes.ContainsKey("umatUMSList"))
                                {
                                    string strOSList = ((CAttribute)umsCluster_entry.Attributes["umatUMSList"]).Value;
                                    // Unlike the single-address lookup, every tag in the list is
                                    // tried in order, so a disconnected first server does not stop
                                    // a later one from being chosen.
                                    foreach (string arr in strOSList.Split('&'))
                                    {
                                        string strTag2 = arr.ToString();

                                        if (UMSObjectTable.ContainsKey(strTag2))
                                        {
                                            SscpKey key = (SscpKey)UMSObjectTable[strTag2];
                                            // The connection is looked up by the server address
                                            // stored in the key.
                                            SscpUmsProvider oUMSProvider = (SscpUmsProvider)((DServer)oServerNode.DS).SscpConnector.getUmsSscpConnection(key.ServerIp);
                                            // A missing provider, or one that is not connected, is
                                            // passed over and the next listed server is tried.
                                            if (oUMSProvider != null && oUMSProvider.isConnected())
                                            {
                                                // The guard keeps the first provider found for a
                                                // pool name. This matters when several directory
                                                // entries match the same name, because Hashtable.Add
                                                // would throw on the second one.
                                                if (!retHash.ContainsKey(strAPName))
                                                {
                                                    retHash.Add(strAPName, (SscpUmsProvider)oUMSProvider);
                                                }
                                                // The first connected server ends the search for
                                                // this pool entry.
                                                break;
                                            }
                                        }
                                    }


                                }
                            }
                        }
                        else
                        {
                            throw new Exception("Not exist registered address pool in ums cluster.");
                        }
                    }
                }
                // A pool with no connected server has no entry in the result, so callers must
                // check for its key rather than expect one entry per input pool.
                return retHash;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Collects at most one connected UMS provider per UMS cluster, taking the first server in
        /// each cluster's list whose SSCP connection is live. No address pools are involved.
        /// </summary>
        public static SscpUmsProvider[] GetUMSSessionForCluster(MenuNode oServerNode)
        {
            ArrayList retArr = new ArrayList();
            DServer dserver = (DServer)oServerNode.DS;
            string strNetAddress = "";
            int nNetPort = 0;

            try
            {
                Hashtable UMSObjectTable = new Hashtable();
                Hashtable UMCObjectTable = new Hashtable();
                string tag = "";

                string strTOD = "(&(objectClass=apocDevice)(|(apatModelT=1)(apatModelT=2)(apatModelT=11)(apatModelT=12)(apatModelT=13)(apatModelT=14)))";

                ArrayList entryArr = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(strTOD, Common.PATH_DEVICES);
                for (int i = 0; i < entryArr.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)entryArr[i];

                    int nMType = int.Parse((((CAttribute)entry.Attributes["apatModelT"])).Value);
                    string strIp = "";
                    int nPort = 5061;
                    string strTag = "";

                    if (entry.Attributes.ContainsKey("apatNetDomain"))
                    {
                        ArrayList arr = ((CAttribute)entry.Attributes["apatNetDomain"]).getValues();

                        for (int j = 0; j < arr.Count; j++)
                        {
                            string addrInfo = arr[j].ToString();
                            CAttributeTokenizer tokenizer = new CAttributeTokenizer(addrInfo, "&");

                            if (tokenizer.GetKeyByValue("conn.def", "=").CompareTo("TRUE") == 0)
                            {
                                if (entry.Attributes.ContainsKey("apatIpAddress"))
                                {
                                    strIp = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                                }
                                break;
                            }
                            else if (tokenizer.GetKeyByValue("conn6.def", "=").CompareTo("TRUE") == 0)
                            {
                                if (entry.Attributes.ContainsKey("apatIp6Address"))
                                {
                                    strIp = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                                }
                                break;
                            }
                        }
                    }

                    if (strIp.CompareTo("") == 0)
                    {
                        continue;
                    }
                    else
                    {
                        if (entry.Attributes.ContainsKey("umatProfileRef"))
                        {
                            string dn = ((CAttribute)entry.Attributes["umatProfileRef"]).Value;
                            DServer dserver2 = (DServer)oServerNode.DS;
                            Hashtable profileInfo_entry = dserver2.Ldap.getProperty(dn);

                            if (profileInfo_entry.ContainsKey("apatTag"))
                            {
                                strTag = ((CAttribute)profileInfo_entry["apatTag"]).Value;

                            }

                            if (profileInfo_entry.ContainsKey("apatSigPort"))
                            {
                                nPort = int.Parse(((CAttribute)profileInfo_entry["apatSigPort"]).Value);

                                SscpKey key = new SscpKey(13, strIp);

                                UMSObjectTable.Add(strTag, key);
                            }
                        }
                    }
                }

                // Get all information about UMS
                ArrayList UMCEntryArr = dserver.Ldap.searchDirectory("(objectClass=umocMailCluster)", Common.PATH_UMS_PREFERENCE);
                if (UMCEntryArr.Count == 0)
                {
                    throw new Exception("Not exist ums cluster.");
                }

                // The cluster entries are read directly here, and no tag table is needed, because
                // each cluster's own server list is walked right away.
                for (int i = 0; i < UMCEntryArr.Count; i++)
                {
                    tag = "";

                    CLdapEntry entry = (CLdapEntry)UMCEntryArr[i];
                    if (entry.Attributes.ContainsKey("umatTag"))
                    {
                        tag = ((CAttribute)entry.Attributes["umatTag"]).Value;
                    }

                    // A cluster without umatUMSList contributes nothing and raises no error.
                    if (entry.Attributes.ContainsKey("umatUMSList"))
                    {
                        string strOSList = ((CAttribute)entry.Attributes["umatUMSList"]).Value;
                        string[] arr = strOSList.Split('&');
                        for (int j = 0; j < arr.Length; j++)
                        {
                            string strTag2 = arr[j].ToString();

                            if (UMSObjectTable.ContainsKey(strTag2))
                            {
                                SscpKey key = (SscpKey)UMSObjectTable[strTag2];
                                SscpUmsProvider oUMSProvider = (SscpUmsProvider)((DServer)oServerNode.DS).SscpConnector.getUmsSscpConnection(key.ServerIp);
                                // Servers that are missing from the tag table, have no provider or
                                // are disconnected are all skipped. A cluster adds an entry only
                                // when one of its listed servers is connected.
                                if (oUMSProvider != null && oUMSProvider.isConnected())
                                {
                                    retArr.Add((SscpUmsProvider)oUMSProvider);
                                    break;
                                }
                            }
                        }
                    }
                }

                // When no cluster has a connected server, the result is an empty array rather than
                // null.
                return (SscpUmsProvider[])retArr.ToArray(typeof(SscpUmsProvider));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get ftp information using sscp provider.
        /// </summary>
        public static FTPInfo GetFTPInformation(MenuNode oServerNode, SscpMediaProvider oProvider)
        {
            // Finds the device whose IPv4 or IPv6 attribute equals the provider's host and builds
            // FTP settings from its apatProps. Missing port and credential values get defaults.
            // Returns null when the device lacks the required attributes.
            string strHost = oProvider.Host;
            CManager ldap = ((DServer)oServerNode.DS).Ldap;

            ArrayList retrieveList;
            // The host is escaped before it goes into each of the two address assertions, and the
            // address match is combined with a model type restriction.
            retrieveList = ldap.searchDirectory("(&(|(apatIpAddress="
                                        + EscapeLdapFilterValue(strHost) + ")"
                                        + "(apatIp6Address="
                                        + EscapeLdapFilterValue(strHost) + "))"
                                        + "(|(apatModelT=1)(apatModelT=12)))",
                                        Common.PATH_DEVICES);

            // Only the first match is used. An empty result makes the ArrayList indexer throw
            // ArgumentOutOfRangeException, so this method never returns null for a host that has
            // no device.
            CLdapEntry entry = (CLdapEntry)retrieveList[0];

            // Both mdatProfileRef and apatProps must be present. If either is missing, the method
            // falls through to return null.
            if (entry.Attributes.ContainsKey("mdatProfileRef"))
            {
                if (entry.Attributes.ContainsKey("apatProps"))
                {
                    string strProps = ((CAttribute)entry.Attributes["apatProps"]).Value;
                    CAttributeTokenizer tokenizer = new CAttributeTokenizer(strProps, "&");

                    // The FTP login reuses the http.id and http.pwd settings. Only the port has an
                    // FTP-specific key.
                    string port = tokenizer.GetKeyByValue("ftp.ctrl.port", "=");
                    string id = tokenizer.GetKeyByValue("http.id", "=");
                    string pwd = tokenizer.GetKeyByValue("http.pwd", "=");

                    bool bPassive = false;
                    // Passive mode is enabled only by the exact text TRUE. Lowercase or missing
                    // values leave it off.
                    if (tokenizer.GetKeyByValue("ftp.passive", "=").CompareTo("TRUE") == 0)
                    {
                        bPassive = true;
                    }
                    else
                    {
                        bPassive = false;
                    }

                    // An empty result for a key is replaced by its default. For example, props
                    // holding only "ftp.passive=TRUE" give port 21 with the default id and
                    // password.
                    if (port.CompareTo("") == 0) port = "21";
                    if (id.CompareTo("") == 0) id = "root";
                    if (pwd.CompareTo("") == 0) pwd = "router";

                    // int.Parse throws on a non-numeric ftp.ctrl.port, and that exception reaches
                    // the caller directly.
                    FTPInfo oFTP = new FTPInfo(strHost, int.Parse(port), id, pwd, bPassive);
                        

                    return oFTP;

                }
            }

            // Null here means the device was found but lacks mdatProfileRef or apatProps.
            return null;
        }

        /// <summary>
        /// Checning Internal Server
        /// </summary>
        public static ArrayList IsExistInternalServer(MenuNode oServerNode, int nServerType)
        {
            // Returns the address of each device matched by the model-type filter, or null when
            // none match.
            ArrayList retArr = new ArrayList();

            // nServerType is an int, so it is inserted into the filter without escaping.
            ArrayList arrSSCPKey = ((DServer)oServerNode.DS).Ldap.searchDirectory("(&(apatModelT=1)(apatModelT=" + nServerType + "))", Common.PATH_DEVICES);

            // A search with no results returns null rather than an empty list, so callers must
            // test for null before using Count.
            if (arrSSCPKey.Count > 0)
            {
                for (int i = 0; i < arrSSCPKey.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)arrSSCPKey[i];

                    string strNetAddress = "";
                    if (entry.Attributes.ContainsKey("apatIpAddress"))
                    {
                        strNetAddress = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                    }
                    // When both attributes exist, the IPv6 address overwrites the IPv4 one.
                    // SendPsNotify uses the opposite order of precedence.
                    if (entry.Attributes.ContainsKey("apatIp6Address"))
                    {
                        strNetAddress = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                    }
                    
                    // A device with neither address attribute still adds an empty string, so the
                    // list keeps one element per matched entry.
                    retArr.Add(strNetAddress);
                }
            }
            else
            {
                return null;
            }

            return retArr;
        }

    }
}
