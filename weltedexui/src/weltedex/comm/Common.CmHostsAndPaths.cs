/*
 * Static helpers on the partial Common class that read directory entries, through a DServer's Ldap
 * manager or a CManager, to work out host addresses, ports and HTTP login settings for call
 * manager, media and UMS servers. Alongside these are helpers that turn DNs into display paths, a
 * lookup in the local LDAP servers XML file, a local address lookup, color conversions and entry
 * counters. Several lookups follow a chain of references: device pool, then preference profile,
 * then the first listed call manager tag, then that device's net domains. Host lookups return
 * ArrayLists of strings joined with '&' in the order host, HTTP port, id, password, auth, and the
 * fallback builds the same form from the server's CM settings. Nothing is cached between calls.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Net;
using System.Xml;
using System.Diagnostics;
using weltedex.io;
using weltedex.share;
using weltedex.comm;
using weltedex.ldap;
using DebugView = weltedex.debug.DebugView;
using weltedex.ui;

namespace weltedex.comm {
    public partial class Common {

        /// <summary>
        /// Collects one address per device entry under PATH_DEVICES that has no cmatCmProfileRef
        /// attribute and whose apatModelT equals nServerType.
        /// </summary>
        public static ArrayList IsExistExternalServer(MenuNode oServerNode, int nServerType) {
            ArrayList ips = new ArrayList();
            ArrayList getEntries = ((DServer)oServerNode.DS).Ldap.searchDirectory("(&(!(cmatCmProfileRef=*))(apatModelT=" + nServerType + "))", PATH_DEVICES);
            if (getEntries.Count > 0) {

                for (int i = 0; i < getEntries.Count; i++) {
                    CLdapEntry getEntry = (CLdapEntry)getEntries[i];
                    String getIp = "";
                    if (getEntry.Attributes.ContainsKey("apatIpAddress")) {
                        getIp = ((CAttribute)getEntry.Attributes["apatIpAddress"]).Value;
                    }
                    // When an entry has both attributes, the IPv6 value overwrites the IPv4 one.
                    // An entry with neither still adds an empty string, so the list has exactly
                    // one item per matching entry.
                    if (getEntry.Attributes.ContainsKey("apatIp6Address")) {
                        getIp = ((CAttribute)getEntry.Attributes["apatIp6Address"]).Value;
                    }
                    ips.Add(getIp);
                }
            } else {
                // With no matches this returns null, not an empty list, so callers must test for
                // null before reading Count.
                return null;
            }

            return ips;

        }

        /// <summary>
        /// Looks up the media cluster whose cn equals sPrefName and returns its mdatTag, or an
        /// empty string when no entry carries one.
        /// </summary>
        public static String GetMediaServerPrefId(MenuNode oServerNode, String sPrefName) {
            DServer ds = (DServer)oServerNode.DS;
            // The cluster name goes through EscapeLdapFilterValue before it is joined into the
            // filter, while the objectClass part is fixed.
            String strFilter = "(&(cn=" + EscapeLdapFilterValue(sPrefName) + ")(objectClass=mdocMediaCluster))";

            ArrayList getEntrys = ds.Ldap.searchDirectory(strFilter, PATH_MEDIA_PREFERENCE);

            // Entries are read in search order, and the first one that has mdatTag decides the
            // result.
            for (int i = 0; i < getEntrys.Count; i++) {
                CLdapEntry getEntry = (CLdapEntry)getEntrys[i];
                if (getEntry.Attributes.ContainsKey("mdatTag")) {
                    return ((CAttribute)getEntry.Attributes["mdatTag"]).Value;
                }
            }

            return "";
        }

        /// <summary>
        /// Works in two passes. First it scans every device of the listed model types, picks each
        /// device's default address and indexes media (type 12) and UMS (type 13) servers by the
        /// tag of their profile. Then it reads the named cluster for nModelType and returns the
        /// SscpKey of the first tag in its server list. It throws when the cluster or its list is
        /// missing, and returns null when the tag was never indexed or nModelType is neither 12 nor
        /// 13.
        /// </summary>
        public static SscpKey GetServerIpForPref(int nModelType, MenuNode oServerNode, String sPrefName) {
            DServer ds = (DServer)oServerNode.DS;
            String strFilter;
            String strIp = "";
            int nMimType = 0;
            try {
                String strDomains = "";

                int nModelT;
                int nPort;
                String strTag = "";

                Hashtable mdsList = new Hashtable();
                Hashtable umsList = new Hashtable();

                strFilter = "(&(objectClass=apocDevice)(|(apatModelT=1)"+
                    "(apatModelT=2)(apatModelT=11)(apatModelT=12)"+
                    "(apatModelT=13)(apatModelT=14)))";
                ArrayList deviceEntrys = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(strFilter, PATH_DEVICES);

                for (int i = 0; i < deviceEntrys.Count; i++) {
                    CLdapEntry deviceEntry = (CLdapEntry)deviceEntrys[i];

                    // int.Parse throws FormatException on a non-numeric apatModelT, and that ends
                    // the whole call.
                    nModelT = int.Parse(((CAttribute)deviceEntry.Attributes["apatModelT"]).Value);
                    strIp = "";
                    // These values are reset for each device so that an address or tag from the
                    // previous device cannot leak into this one.
                    nPort = 5061;
                    strTag = "";
                    if (deviceEntry.Attributes.ContainsKey("apatNetDomain")) {
                        ArrayList getDomains = ((CAttribute)deviceEntry.Attributes["apatNetDomain"]).getValues();
                        for (int j = 0; j < getDomains.Count; j++) {
                            strDomains = getDomains[j].ToString();
                            CAttributeTokenizer rDomainTokenizer = new CAttributeTokenizer(strDomains, "&");
                            // The first domain flagged conn.def TRUE selects the IPv4 attribute,
                            // and conn.def is checked before conn6.def in the same domain. The
                            // test is case-sensitive. Both branches break even when the device
                            // lacks the matching address attribute, which leaves strIp empty.
                            if (rDomainTokenizer.GetKeyByValue("conn.def", "=").CompareTo("TRUE") == 0) {
                                if (deviceEntry.Attributes.ContainsKey("apatIpAddress")) {
                                    strIp = ((CAttribute)deviceEntry.Attributes["apatIpAddress"]).Value;
                                }
                                break;
                            } else if (rDomainTokenizer.GetKeyByValue("conn6.def", "=").CompareTo("TRUE") == 0) {
                                if (deviceEntry.Attributes.ContainsKey("apatIp6Address")) {
                                    strIp = ((CAttribute)deviceEntry.Attributes["apatIp6Address"]).Value;
                                }
                                break;
                            }
                        }
                    }

                    // A device with no flagged domain, or no address for the flagged family, is
                    // dropped here and never reaches either index.
                    if (strIp.CompareTo("") == 0) {
                        continue;
                    }

                    if (deviceEntry.Attributes.ContainsKey("mdatProfileRef")) {
                        String strMdsPrefDn = ((CAttribute)deviceEntry.Attributes["mdatProfileRef"]).Value;
                        Hashtable propMdsPref = ((DServer)oServerNode.DS).Ldap.getProperty(strMdsPrefDn);

                        if (propMdsPref.ContainsKey("apatTag")) {
                            strTag = ((CAttribute)propMdsPref["apatTag"]).Value;
                        }

                        // A profile is indexed only when it has apatSigPort, and the key records
                        // only type 12 and the device address. Hashtable.Add throws
                        // ArgumentException when two media profiles share a tag, and that ends the
                        // whole call.
                        if (propMdsPref.ContainsKey("apatSigPort")) {
                            nPort = int.Parse(((CAttribute)propMdsPref["apatSigPort"]).Value);
                            SscpKey ser = new SscpKey(12, strIp);

                            mdsList.Add(strTag, ser);
                        }
                    }

                    // strTag is not reset between the media and UMS branches. A UMS profile
                    // without apatTag is therefore indexed under the tag read from this device's
                    // media profile, or under the empty string.
                    if (deviceEntry.Attributes.ContainsKey("umatProfileRef")) {
                        String strUmsPrefDn = ((CAttribute)deviceEntry.Attributes["umatProfileRef"]).Value;
                        Hashtable propUmsPref = ((DServer)oServerNode.DS).Ldap.getProperty(strUmsPrefDn);

                        if (propUmsPref.ContainsKey("apatTag")) {
                            strTag = ((CAttribute)propUmsPref["apatTag"]).Value;
                        }

                        if (propUmsPref.ContainsKey("apatSigPort")) {
                            nPort = int.Parse(((CAttribute)propUmsPref["apatSigPort"]).Value);
                            SscpKey ser = new SscpKey(13, strIp);
                            umsList.Add(strTag, ser);
                        }
                    }
                }

                // Second pass. The cluster name picks one cluster entry, and its first listed
                // server tag is looked up in the index built above.
                if (nModelType == 12) {

                    strFilter = "(&(cn=" + EscapeLdapFilterValue(sPrefName) + ")(objectClass=mdocMediaCluster))";

                    ArrayList getMdsClusterEntrys = ds.Ldap.searchDirectory(strFilter, PATH_MEDIA_PREFERENCE);

                    if (getMdsClusterEntrys.Count == 0) {
                        throw new Exception("Not exist media cluster.");
                    }

                    CLdapEntry getMdsClusterEntry = (CLdapEntry)getMdsClusterEntrys[0];

                    if (getMdsClusterEntry.Attributes.ContainsKey("mdatMSList")) {

                        String mdsListValue = ((CAttribute)getMdsClusterEntry.Attributes["mdatMSList"]).Value;
                        // For example, an mdatMSList value of "M1&M2" gives the tag "M1", so the
                        // result is the SscpKey stored under "M1". A value with no '&' is used
                        // whole.
                        String[] mdsList2 = mdsListValue.Split('&');

                        String mdsTag = mdsList2[0];

                        // When the first tag was not indexed, because its device had no address or
                        // its profile had no apatSigPort, control falls through to the final
                        // return null. Later tags in the list are not tried.
                        if (mdsList.ContainsKey(mdsTag)) {
                            SscpKey ser = (SscpKey)mdsList[mdsTag];
                            return ser;
                        } 
                    } else {
                        throw new Exception("Not exist registered media server in media cluster.");
                    }
                } else if (nModelType == 13) {
                    // Same lookup for a UMS cluster. It uses the umocMailCluster class, the
                    // umatUMSList attribute and the index of type 13 keys.
                    strFilter = "(&(cn=" + EscapeLdapFilterValue(sPrefName) + ")(objectClass=umocMailCluster))";
                    ArrayList getUmsClusterEntrys = ds.Ldap.searchDirectory(strFilter, PATH_UMS_PREFERENCE);
                    if (getUmsClusterEntrys.Count == 0) {
                        throw new Exception("Not exist ums cluster.");
                    }

                    CLdapEntry getUmsClusterEntry = (CLdapEntry)getUmsClusterEntrys[0];

                    if (getUmsClusterEntry.Attributes.ContainsKey("umatUMSList")) {

                        String umsListValue = ((CAttribute)getUmsClusterEntry.Attributes["umatUMSList"]).Value;
                        String[] umsList2 = umsListValue.Split('&');

                        String umsTag = umsList2[0];

                        if (umsList.ContainsKey(umsTag)) {
                            SscpKey ser = (SscpKey)umsList[umsTag];
                            return ser;
                        } 
                    } else {
                        throw new Exception("Not exist registered ums server in ums cluster.");
                    }
                }

                // Reached for any other nModelType, or when the cluster's first tag has no indexed
                // server.
                return null;

            } catch (Exception e) {
                throw e;
            }

        }

        /// <summary>
        /// Picks the connection settings of the call manager device (model 1) whose address matches
        /// the connected server's host. When none matches, it uses the first device found. With no
        /// devices at all, it returns a fresh, unfilled ConnectInfo.
        /// </summary>
        public static ConnectInfo GetCmDefConnectInfo(MenuNode oServerNode) {
            DServer ds = (DServer)oServerNode.DS;

            // A new ConnectInfo object is made for every entry, so oDefConnInfo keeps the values
            // of the first entry read.
            ConnectInfo oCurConnInfo = new ConnectInfo();
            ConnectInfo oDefConnInfo = new ConnectInfo();
            try {
                bool bIsCurCm = false;
                string strFilter = "(&(apatModelT=1)(objectClass=cmocDevice))";
                ArrayList callManagerEntrys = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(strFilter, PATH_DEVICES);

                for (int j = 0; j < callManagerEntrys.Count; j++) {
                    CLdapEntry callManagerEntry = (CLdapEntry)callManagerEntrys[j];
                    oCurConnInfo = new ConnectInfo();
                    // Built-in defaults are used for every key that is absent from apatProps.
                    String strHttpPort = "80";
                    String strHttpId = "root";
                    String strHttpPassword = "router";
                    String strHttpAuth = "TRUE";
                    String strFtpCtrlPort = "21";
                    String strPassive = "TRUE";

                    if (callManagerEntry.Attributes.ContainsKey("apatProps")) {
                        String sProps = ((CAttribute)callManagerEntry.Attributes["apatProps"]).Value;
                        CAttributeToken getProps = new CAttributeToken(sProps);

                        if (getProps.Name.ContainsKey("http.port"))
                            strHttpPort = getProps.Name["http.port"].ToString();
                        if (getProps.Name.ContainsKey("http.id"))
                            strHttpId = getProps.Name["http.id"].ToString();
                        if (getProps.Name.ContainsKey("http.pwd"))
                            strHttpPassword = getProps.Name["http.pwd"].ToString();
                        if (getProps.Name.ContainsKey("http.auth"))
                            strHttpAuth = getProps.Name["http.auth"].ToString();
                        if (getProps.Name.ContainsKey("ftp.ctrl.port"))
                            strFtpCtrlPort = getProps.Name["ftp.ctrl.port"].ToString();
                        if (getProps.Name.ContainsKey("ftp.passive"))
                            strPassive = getProps.Name["ftp.passive"].ToString();
                    }

                    String strIp = "";
                    if (callManagerEntry.Attributes.ContainsKey("apatNetDomain")) {

                        ArrayList domains = ((CAttribute)callManagerEntry.Attributes["apatNetDomain"]).getValues();
                        for (int i = 0; i < domains.Count; i++) {
                            CAttributeToken getDomain = new CAttributeToken(domains[i].ToString());

                            // The first domain that has an ip (or, failing that, ip6) key gives a
                            // provisional address. A domain whose conn.def or conn6.def is TRUE,
                            // compared without regard to case, replaces it and ends the scan. For
                            // example, if the first domain has ip A and the second has ip B with
                            // conn.def TRUE, the result is B.
                            if (getDomain.Name.ContainsKey("ip") && strIp.CompareTo("") == 0)
                                strIp = getDomain.Name["ip"].ToString();

                            if (getDomain.Name.ContainsKey("ip6") && strIp.CompareTo("") == 0)
                                strIp = getDomain.Name["ip6"].ToString();

                            if (getDomain.Name.ContainsKey("ip") && getDomain.Name.ContainsKey("conn.def")
                                && getDomain.Name["conn.def"].ToString().ToUpper().CompareTo("TRUE") == 0) {

                                strIp = getDomain.Name["ip"].ToString();
                                break;
                            }

                            if (getDomain.Name.ContainsKey("ip6") && getDomain.Name.ContainsKey("conn6.def")
                                && getDomain.Name["conn6.def"].ToString().ToUpper().CompareTo("TRUE") == 0) {

                                strIp = getDomain.Name["ip6"].ToString();
                                break;
                            }
                        }
                    }

                    oCurConnInfo.Host = strIp;
                    // A non-numeric port makes int.Parse throw. The catch below logs the error and
                    // rethrows it.
                    oCurConnInfo.HttpPort = int.Parse(strHttpPort);
                    oCurConnInfo.HttpId = strHttpId;
                    oCurConnInfo.HttpPassword = strHttpPassword;
                    // Only the exact upper-case string "FALSE" turns auth off. Any other value,
                    // including "false", leaves it on. Passive mode below follows the same rule.
                    if (strHttpAuth.CompareTo("FALSE") == 0) {
                        oCurConnInfo.HttpAuth = false;
                    } else {
                        oCurConnInfo.HttpAuth = true;
                    }
                    oCurConnInfo.FtpCtrlPort = int.Parse(strFtpCtrlPort);
                    // FTP logins reuse the HTTP id and password, because apatProps has no separate
                    // FTP credentials in the keys read here.
                    oCurConnInfo.FtpId = strHttpId;
                    oCurConnInfo.FtpPassword = strHttpPassword;
                    if (strPassive.CompareTo("FALSE") == 0) {
                        oCurConnInfo.Passive = false;
                    } else {
                        oCurConnInfo.Passive = true;
                    }

                    // sscp port
                    if (callManagerEntry.Attributes.ContainsKey("apatSigPort"))
                        oCurConnInfo.SscpPort = int.Parse(((CAttribute)callManagerEntry.Attributes["apatSigPort"]).Value);
                   
                    if (j == 0) {
                        oDefConnInfo = oCurConnInfo;
                    }

                    // Both hosts go through expandIpv6Addr before they are compared, so the match
                    // uses the same written form on each side. A match stops the scan, and the
                    // current entry becomes the result.
                    if (Common.expandIpv6Addr(oCurConnInfo.Host).CompareTo(Common.expandIpv6Addr(ds.Host)) == 0) {
                        bIsCurCm = true;
                        break;
                    }
                }

                // Without a host match, the first entry's settings win over the last one read.
                if (!bIsCurCm) {
                    return oDefConnInfo;
                }

                return oCurConnInfo;
            } catch (Exception e) {
                DebugView.Debug.println(e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Finds the call manager device whose apatTag equals sDeviceId and returns a list with at
        /// most one "host&amp;port&amp;id&amp;password&amp;auth" string. The list is empty when no
        /// device matches.
        /// </summary>
        public static ArrayList GetCmProfileHostAndPort(MenuNode oServerNode, String sDeviceId) {
            DServer ds = (DServer)oServerNode.DS;
            ArrayList AlCallManagerHost = new ArrayList();
            try {
                String strSipHttpPort = "80";
                String strSipHttpId = "root";
                String strSipHttpPassword = "router";
                String strSipHttpAuth = "TRUE";

                String strFilter = "(&(apatTag=" + EscapeLdapFilterValue(sDeviceId) + ")(objectClass=cmocDevice))";
                ArrayList callManagerEntrys = ds.Ldap.searchAllDirectory(strFilter, PATH_DEVICES);

                if (callManagerEntrys.Count > 0) {

                    String strIp = "";
                    String sTmpSipHttpId = "";
                    String sTmpSipHttpPassword = "";
                    String sTmpSipHttpAuth = "";

                    // Only the first matching entry is used, even if the tag matches several
                    // devices.
                    CLdapEntry cLdapEntry = (CLdapEntry)callManagerEntrys[0];

                    if (cLdapEntry.Attributes.ContainsKey("apatProps")) {
                        String values = ((CAttribute)cLdapEntry.Attributes["apatProps"]).Value;
                        CAttributeTokenizer tokenizer = new CAttributeTokenizer(values, "&");
                        // If http.port is absent, the port keeps its default, as do id, password
                        // and auth.
                        String sTmpSipHttpPort = tokenizer.GetKeyByValue("http.port", "=");
                        if (sTmpSipHttpPort.CompareTo(String.Empty) != 0) {
                            strSipHttpPort = sTmpSipHttpPort;
                        }
                        sTmpSipHttpId = tokenizer.GetKeyByValue("http.id", "=");
                        if (sTmpSipHttpId.CompareTo(String.Empty) != 0) {
                            strSipHttpId = sTmpSipHttpId;
                        }

                        sTmpSipHttpPassword = tokenizer.GetKeyByValue("http.pwd", "=");
                        if (sTmpSipHttpPassword.CompareTo(String.Empty) != 0) {
                            strSipHttpPassword = sTmpSipHttpPassword;
                        }

                        sTmpSipHttpAuth = tokenizer.GetKeyByValue("http.auth", "=");
                        if (sTmpSipHttpAuth.CompareTo(String.Empty) != 0) {
                            strSipHttpAuth = sTmpSipHttpAuth;
                        }
                    }

                    // Same address choice as in GetCmDefConnectInfo: the first ip or ip6 is
                    // provisional, and a domain flagged conn.def or conn6.def TRUE overrides it
                    // and ends the scan. With no net domains, the host part stays empty.
                    if (cLdapEntry.Attributes.ContainsKey("apatNetDomain")) {
                        ArrayList domains = ((CAttribute)cLdapEntry.Attributes["apatNetDomain"]).getValues();
                        for (int i = 0; i < domains.Count; i++) {
                            CAttributeToken getDomain = new CAttributeToken(domains[i].ToString());

                            if (getDomain.Name.ContainsKey("ip") && strIp.CompareTo("") == 0)
                                strIp = getDomain.Name["ip"].ToString();

                            if (getDomain.Name.ContainsKey("ip6") && strIp.CompareTo("") == 0)
                                strIp = getDomain.Name["ip6"].ToString();

                            if (getDomain.Name.ContainsKey("ip") && getDomain.Name.ContainsKey("conn.def")
                                && getDomain.Name["conn.def"].ToString().ToUpper().CompareTo("TRUE") == 0) {

                                strIp = getDomain.Name["ip"].ToString();
                                break;
                            }

                            if (getDomain.Name.ContainsKey("ip6") && getDomain.Name.ContainsKey("conn6.def")
                                && getDomain.Name["conn6.def"].ToString().ToUpper().CompareTo("TRUE") == 0) { 
                                
                                strIp = getDomain.Name["ip6"].ToString();
                                break;
                            }
                        }
                    }

                    // For example, a device with no apatProps and ip H gives "H&80&" followed by
                    // the default id, password and "TRUE". Values are joined as they are, so a
                    // value that itself holds '&' would shift the fields for any caller that
                    // splits on '&'.
                    String strServerInfo = strIp
                        + "&" + strSipHttpPort
                        + "&" + strSipHttpId
                        + "&" + strSipHttpPassword
                        + "&" + strSipHttpAuth;
                    AlCallManagerHost.Add(strServerInfo);
                }

                return AlCallManagerHost;
            } catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Resolves a call manager terminal by its cmatTag. It takes the host from the terminal's
        /// cmatIp and the HTTP settings from the cmatProps of the owner entry named in cmatOwner,
        /// returning at most one joined string.
        /// </summary>
        public static ArrayList GetCmTerminalHostAndPort(CManager oLdap, String sCmTerminalId) {
            ArrayList AlCallManagerHost = new ArrayList();
            try {
                String strFilter = "(&(cmatTag=" + EscapeLdapFilterValue(sCmTerminalId) + ")(objectClass=cmocTerminal))";
                ArrayList callManagerEntrys = oLdap.searchDirectory(strFilter, PATH_CM_TERMINAL);

                if (callManagerEntrys.Count > 0) {
                    String strServerInfo = "";
                    String strSipHttpPort = "80";
                    String strSipHttpId = "root";
                    String strSipHttpPassword = "router";
                    String strSipHttpAuth = "TRUE";

                    CLdapEntry cLdapEntry = (CLdapEntry)callManagerEntrys[0];

                    // Without an owner, or with an owner that lacks cmatProps, all HTTP settings
                    // keep their defaults.
                    if (cLdapEntry.Attributes.ContainsKey("cmatOwner")) {
                        String getCmDn = ((CAttribute)cLdapEntry.Attributes["cmatOwner"]).Value;

                        String strTempHttpId = "";
                        String strTempHttpPassword = "";
                        String strTempHttpAuth = "";

                        Hashtable hashCm = oLdap.getProperty(getCmDn);
                        if (hashCm.ContainsKey("cmatProps")) {

                            String values = ((CAttribute)hashCm["cmatProps"]).Value;
                            CAttributeTokenizer tokenizer = new CAttributeTokenizer(values, "&");
                            // As above, the port keeps its default of "80" when http.port is
                            // missing from cmatProps.
                            String strTempHttpPort = tokenizer.GetKeyByValue("http.port", "=");
                            if (strTempHttpPort.CompareTo(String.Empty) != 0) {
                                strSipHttpPort = strTempHttpPort;
                            }
                            strTempHttpId = tokenizer.GetKeyByValue("http.id", "=");
                            if (strTempHttpId.CompareTo(String.Empty) != 0) {
                                strSipHttpId = strTempHttpId;
                            }

                            strTempHttpPassword = tokenizer.GetKeyByValue("http.pwd", "=");
                            if (strTempHttpPassword.CompareTo(String.Empty) != 0) {
                                strSipHttpPassword = strTempHttpPassword;
                            }

                            strTempHttpAuth = tokenizer.GetKeyByValue("http.auth", "=");
                            if (strTempHttpAuth.CompareTo(String.Empty) != 0) {
                                strSipHttpAuth = strTempHttpAuth;
                            }
                        }
                    }

                    // A terminal without cmatIp yields an empty list, even when the owner's
                    // settings were read.
                    if (cLdapEntry.Attributes.ContainsKey("cmatIp")) {

                        strServerInfo = ((CAttribute)cLdapEntry.Attributes["cmatIp"]).Value
                            + "&" + strSipHttpPort
                            + "&" + strSipHttpId
                            + "&" + strSipHttpPassword
                            + "&" + strSipHttpAuth;

                        AlCallManagerHost.Add(strServerInfo);
                    }
                }

                return AlCallManagerHost;
            } catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Follows the device pool's cmatPrefProfileId to a preference profile, then that profile's
        /// cmatCmList to its first call manager tag, and resolves that tag with
        /// GetCmProfileHostAndPort. A break anywhere in the chain falls back to the server's own CM
        /// settings, so the returned list always holds one entry unless an exception is thrown.
        /// </summary>
        public static ArrayList GetPrefFirstCmHostAndPort(MenuNode oServerNode, String sDevicePoolId) {
            DServer ds = (DServer)oServerNode.DS;
            ArrayList AlCallMagagerHost = new ArrayList();

            try {
                // A pool of either object class matches, and only the first pool found is used.
                String strFilter = "(&(apatTag=" + EscapeLdapFilterValue(sDevicePoolId) + ")(|(objectClass=cmocDevicePool)(objectClass=apocDevicePool)))";
                ArrayList getDevicePoolEntrys = ds.Ldap.searchDirectory(strFilter, PATH_DEVICE_POOL);

                if (getDevicePoolEntrys.Count > 0) {
                    CLdapEntry getDevicePoolEntry = (CLdapEntry)getDevicePoolEntrys[0];

                    if (getDevicePoolEntry.Attributes.ContainsKey("cmatPrefProfileId")) {

                        String strPrefId = ((CAttribute)getDevicePoolEntry.Attributes["cmatPrefProfileId"]).Value;

                        strFilter = "(&(cmatTag=" + EscapeLdapFilterValue(strPrefId) + ")(objectClass=cmocPrefProfile))";
                        ArrayList getPrefProfileEntrys = ds.Ldap.searchDirectory(strFilter, PATH_PREFERENCE_PROFILES);

                        if (getPrefProfileEntrys.Count > 0) {
                            CLdapEntry getPrefProfileEntry = (CLdapEntry)getPrefProfileEntrys[0];

                            if (getPrefProfileEntry.Attributes.ContainsKey("cmatCmList")) {
                                String strCmList = ((CAttribute)getPrefProfileEntry.Attributes["cmatCmList"]).Value;

                                // String.Split always returns at least one element, so the first
                                // tag is taken even when the list has no '&'.
                                String[] strCmListGroup = strCmList.Split('&');

                                if (strCmListGroup.Length > 0) {
                                    // Can give an empty list when the first listed call manager
                                    // has no entry. In that case the CM fallback below is
                                    // used.
                                    AlCallMagagerHost = Common.GetCmProfileHostAndPort(oServerNode, strCmListGroup[0]);
                                }
                            }
                        }
                    }
                }

                // True at this point when the chain did not resolve to a call manager entry.
                if (AlCallMagagerHost.Count == 0) {
                    // The fallback writes auth as "TRUE" or "FALSE" and HttpPort as its decimal
                    // text. This keeps it in the same field order as the directory-based strings.
                    String sHttpAuth = "FALSE";
                    if (((DServer)oServerNode.DS).CM.HttpAuth)
                        sHttpAuth = "TRUE";
                    AlCallMagagerHost.Add(((DServer)oServerNode.DS).CM.Host + "&"
                        + ((DServer)oServerNode.DS).CM.HttpPort + "&"
                        + ((DServer)oServerNode.DS).CM.HttpId + "&"
                        + ((DServer)oServerNode.DS).CM.HttpPassword + "&"
                        + sHttpAuth);
                }

                return AlCallMagagerHost;
            } catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Reads LDAP_SERVERS_FILENAME and returns the ip attribute of the call-manager child whose
        /// id equals sCmProfileId, inside the first ldap-server element whose id equals sXmlDirId.
        /// It returns an empty string when the file, server or profile is missing.
        /// </summary>
        public static string GetCmDefaultHost(String sXmlDirId, String sCmProfileId) {
            String sDefCmHost = "";

            XmlDocument dom = new XmlDocument();
            if (File.Exists(LDAP_SERVERS_FILENAME)) {
                dom.Load(LDAP_SERVERS_FILENAME);
                XmlNodeList LdapServerNodes = dom.GetElementsByTagName("ldap-server");
                IEnumerator ldapServerEnu = LdapServerNodes.GetEnumerator();
                while (ldapServerEnu.MoveNext()) {
                    XmlNode ldapServerNode = (XmlNode)ldapServerEnu.Current;

                    XmlAttribute attrLdapId = (XmlAttribute)ldapServerNode.Attributes.GetNamedItem("id");

                    // An ldap-server element without an id attribute makes attrLdapId null, and
                    // reading its Value then throws. Nothing here catches that.
                    if (attrLdapId.Value.CompareTo(sXmlDirId) != 0) {
                        continue;
                    }

                    IEnumerator childNodeEnu = ldapServerNode.ChildNodes.GetEnumerator();
                    while (childNodeEnu.MoveNext()) {
                        XmlNode childNode = (XmlNode)childNodeEnu.Current;
                        switch (childNode.Name) {
                            case "call-manager":
                                XmlAttribute cmProId = (XmlAttribute)childNode.Attributes.GetNamedItem("id");
                                // The break below only leaves the switch, so when several
                                // call-manager children share the id, the last one wins.
                                if (cmProId.Value.CompareTo(sCmProfileId) == 0) {
                                    XmlAttribute cmIp = (XmlAttribute)childNode.Attributes.GetNamedItem("ip");
                                    sDefCmHost = cmIp.Value;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    // Only the first ldap-server with a matching id is examined, and later ones
                    // with the same id are ignored.
                    break;
                }

            }

            return sDefCmHost;
        }

        /// <summary>
        /// Reports a call manager as up unless its keepalive terminal's cmatTerminalState is 2. A
        /// missing keepalive terminal, a missing state and any error all count as up.
        /// </summary>
        public static bool GetCmTerminalState(CManager oLdap, String sCmProfileDn) {
            try {
                String sKeepaliveTerminalDn = GetCmKeepaliveTerminalDn(oLdap, sCmProfileDn);

                if (sKeepaliveTerminalDn.CompareTo("") != 0) {
                    Hashtable hashCmProfile = oLdap.getProperty(sKeepaliveTerminalDn);

                    if (hashCmProfile.ContainsKey("cmatTerminalState")) {
                        int nState = int.Parse(((CAttribute)hashCmProfile["cmatTerminalState"]).Value);
                        if (nState == 2) {
                            return false;
                        }
                    }
                }
            } catch (Exception e) {
                // The error is only logged, and the method falls through to return true.
                DebugView.Debug.println(e.ToString());
            }

            return true;
        }

        /// <summary>
        /// Searches only the direct children of oParentNode and returns the first whose name
        /// matches exactly, with case sensitivity. It returns null when there is none.
        /// </summary>
        public static XmlNode getXmlChildNode(XmlNode oParentNode, String sNodeName) {

            IEnumerator childEnum = oParentNode.ChildNodes.GetEnumerator();
            while (childEnum.MoveNext()) {
                XmlNode childNode = (XmlNode)childEnum.Current;
                if (childNode.Name.CompareTo(sNodeName) == 0) {
                    return childNode;
                }
            }

            return null;

        }

        /// <summary>
        /// http 통신시 필요한 date 정보를 구한다.
        /// </summary>
        public static String GetCurrentTimeToCli() {
            // In .NET format strings "/" stands for the culture's date separator, so a culture
            // that uses '-' would produce dashes. The Replace turns them back into '/'. The result
            // is year/month/day/hour/minute/second with a trailing '/'.
            return System.DateTime.Now.ToString("yyyy/MM/dd/HH/mm/ss/").Replace('-', '/');
        }

        public static String GetLocalHost() {
            try {
                IniReader ini = new IniReader(SMM_INI_FILENAME);
                String sLocalhost = ini.ReadString("Event", "Localhost");

                if (sLocalhost.CompareTo("") != 0) {
                    return sLocalhost;
                }

                IPHostEntry iphe = Dns.GetHostByName(Dns.GetHostName());

                for (int i = 0; i < iphe.AddressList.Length; i++) {
                    sLocalhost = iphe.AddressList[i].ToString();
                    // Loopback addresses are skipped, as are addresses whose text holds '%', which
                    // marks an IPv6 scope id as in link-local addresses.
                    if (sLocalhost.CompareTo("::1") != 0 &&
                        sLocalhost.CompareTo("127.0.0.1") != 0 &&
                        sLocalhost.IndexOf('%') == -1) {
                        return sLocalhost;
                    }
                }
            } catch (Exception e) {
                throw e;
            }
            return "127.0.0.1";
        }

        /// <summary>
        /// Converts RGB to YCbCr with BT.601 studio-range coefficients. Each result is truncated
        /// toward zero by the int cast. For example, white (255,255,255) gives y 235, and because
        /// each chroma row sums to zero, cr and cb are both 128. Note that the output order is y,
        /// cr, cb.
        /// </summary>
        public static void RgbToYCbCr(int r, int g, int b, ref int y, ref int cr, ref int cb) {
            y = (int)(0.257 * r + 0.504 * g + 0.098 * b + 16);
            cr = (int)(0.439 * r - 0.368 * g - 0.071 * b + 128);
            cb = (int)(-0.148 * r - 0.291 * g + 0.439 * b + 128);
        }

        /// <summary>
        /// Inverse of RgbToYCbCr with the same parameter order. Truncation means a round trip can
        /// lose one step. For example, y 235 with cr and cb at 128 gives 1.164 × 219 = 254.9, which
        /// becomes 254 for each channel.
        /// </summary>
        public static void YCrCbToRgb(int y, int cr, int cb, ref int r, ref int g, ref int b) {
            b = (int)(1.164 * (y - 16) + 2.018 * (cb - 128));
            g = (int)(1.164 * (y - 16) - 0.813 * (cr - 128) - 0.391 * (cb - 128));
            r = (int)(1.164 * (y - 16) + 1.596 * (cr - 128));

            // Only the lower bound is clamped, so inputs outside the studio range can give results
            // above 255.
            if (b < 0) b = 0;
            if (g < 0) g = 0;
            if (r < 0) r = 0;
        }

        /// <summary>
        /// Maps an entry's type to a display label: 2 is Group, 1 is Organization, and 5 is a
        /// terminal labeled by its apatModelT. Any other type gives "Error".
        /// </summary>
        public static string GetTerminalTypeName(CLdapEntry oEntry) {

            int entryType = oEntry.getEntryType();

            if (entryType == 2) {
                return "Group";
            } else if (entryType == 1) {
                return "Organization";
            } else if (entryType == 5) {

                // A terminal without apatModelT is treated as model 3 and so falls to the default
                // "IP-Phone" label. A non-numeric value makes Int32.Parse throw.
                int modelType = 3;
                if (oEntry.Attributes.ContainsKey("apatModelT")) { 
                    modelType = System.Int32.Parse(((CAttribute)oEntry.Attributes["apatModelT"]).Value);
                }

                switch (modelType) {
                    case 4:
                        return "Gateway";
                    case 8:
                        return "General Gateway";
                    case 7:
                        return "General IP-Phone";
                    default:
                        return "IP-Phone";
                }
            } else {
                return "Error";
            }

        }

        /// <summary>
        /// Returns true when any entry under sDn, searched with searchAllDirectory, has
        /// sAttributeName equal to sNameValue.
        /// </summary>
        public static bool IsDuplicateName(CManager oLdap, String sDn, String sAttributeName, String sNameValue) {

            try {
                // Only the value is escaped. The attribute name is placed in the filter exactly as
                // passed.
                String sFilter = "(" + sAttributeName + "=" + EscapeLdapFilterValue(sNameValue) + ")";

                ArrayList foundEntries = oLdap.searchAllDirectory(sFilter, sDn);
                if (foundEntries.Count > 0) {
                    return true;
                }
            } catch (Exception e) {
                // A failed search is logged and reported as false, that is, as no duplicate.
                DebugView.Debug.println(e.ToString());
            }

            return false;
        }


        /// <summary>
        /// Sends the call manager's LDAP enable or disable command over a CSocketMgr connection to
        /// sHost:nPort. Connection and send errors are logged, not thrown, so callers cannot tell
        /// whether the command took effect.
        /// </summary>
        public static void CallManagerLock(String sHost, Int32 nPort, bool bAuthentication, String sHttpId, String sHttpPwd, bool bEnable) {
            http.CSocketMgr socketMgr = null;

            try {
                socketMgr = new http.CSocketMgr(sHost, nPort, 4096, 5000, bAuthentication, sHttpId, sHttpPwd);

                if (bEnable) {
                    socketMgr.SendTcpCli("/configure/call-manager/ldap/enable");
                } else {
                    socketMgr.SendTcpCli("/configure/call-manager/ldap/disable");
                }

            } catch (Exception e) {
                DebugView.Debug.println(e.ToString());
            } finally {
                // The manager is disposed on every path, including when the send throws.
                if (socketMgr != null) {
                    socketMgr.Dispose();
                    socketMgr = null;
                }
            }
        }

        /// <summary>
        /// Builds the phone number entry DN by prefixing cmatTag=sTag to PATH_PHONE_NUM. sTag is
        /// inserted without escaping.
        /// </summary>
        public static string GetPhoneEntryDn(String sTag) {
            return "cmatTag=" + sTag + "," + PATH_PHONE_NUM;
        }

        /// <summary>
        /// Reads apatTotalCount from the PATH_USERS container entry. It returns 0 when the
        /// attribute is missing, not numeric, or the read fails.
        /// </summary>
        public static int GetUserTotalCount(CManager oLdap) {
            try {

                Hashtable hashUsers = oLdap.getProperty(PATH_USERS);
                if (hashUsers.ContainsKey("apatTotalCount")) {
                    String strTount = ((CAttribute)hashUsers["apatTotalCount"]).Value;
                    return Int32.Parse(strTount);
                }
            } catch (Exception e) {
                DebugView.Debug.println(e.ToString());
            }

            return 0;
        }

        /// <summary>
        /// Same count lookup on the PATH_DEVICES container.
        /// </summary>
        public static int GetTerminalTotalCount(CManager oLdap) {
            try {

                Hashtable hashUsers = oLdap.getProperty(PATH_DEVICES);
                if (hashUsers.ContainsKey("apatTotalCount")) {
                    String strTount = ((CAttribute)hashUsers["apatTotalCount"]).Value;
                    return Int32.Parse(strTount);
                }
            } catch (Exception e) {
                DebugView.Debug.println(e.ToString());
            }

            return 0;
        }

        /// <summary>
        /// Same count lookup on the PATH_ADDRESSES container.
        /// </summary>
        public static int GetPhoneNumberTotalCount(CManager oLdap) {
            try {

                Hashtable hashUsers = oLdap.getProperty(PATH_ADDRESSES);
                if (hashUsers.ContainsKey("apatTotalCount")) {
                    String strTount = ((CAttribute)hashUsers["apatTotalCount"]).Value;
                    return Int32.Parse(strTount);
                }
            } catch (Exception e) {
                DebugView.Debug.println(e.ToString());
            }

            return 0;
        }

        /// <summary>
        /// Joins the values of the middle DN components with '&gt;', dropping the first component
        /// and the last three. For example, "cn=u,ou=b,ou=a,ou=users,dc=x,dc=y" gives "b&gt;a". A
        /// DN with four components or fewer gives an empty string.
        /// </summary>
        public static string GetOrganizationPathText(string sDn) {

            StringBuilder sbName = new StringBuilder();
            string[] parsingDns = sDn.Split(',');
            for (int i = 0; i < parsingDns.Length; i++) {
                // Splitting on ',' does not honour escaped commas inside a value.
                if (i == 0 || i >= parsingDns.Length - 3) {
                    continue;
                }
                string sParsingDn = parsingDns[i];
                if (sbName.Length > 0) {
                    sbName.Append(">");
                }
                sbName.Append(sParsingDn.Substring(sParsingDn.IndexOf('=') + 1));
            }

            return sbName.ToString();
        }

        /// <summary>
        /// Returns the value of the first "ou" component, assuming a three-character "ou=" prefix.
        /// For example, "cn=x,ou=sales,dc=a" gives "sales". There must be a comma after that
        /// component, otherwise Substring throws.
        /// </summary>
        public static string GetOuNameForDn(String sDn) {
            int nIndex = sDn.IndexOf("ou");
            String strOuInfo = sDn.Substring(nIndex);
            int nComaIndex = strOuInfo.IndexOf(",");

            return strOuInfo.Substring(3, nComaIndex - 3);
        }

        /// <summary>
        /// Builds a "/"-separated path of component values from the first one up to, but not
        /// including, the component whose value is "users". For example, "ou=b,ou=a,ou=users,dc=x"
        /// gives "b/a/". Each component is assumed to start with a three-character type such as
        /// "ou=".
        /// </summary>
        public static String GetOuPathParsingDn(String sDn) {
            StringBuilder sbName = new StringBuilder();
            int nIndex = sDn.IndexOf(",");
            String strOuInfo = sDn.Substring(3, nIndex - 3);
            sbName.Append(strOuInfo + "/");

            String strNewLdapDn = sDn.Substring(nIndex + 1);
            String sourceString = recursiveOuPath(strNewLdapDn, sbName);

            return sourceString;
        }

        /// <summary>
        /// Appends one component per call to oSb until the value "users" is reached. If no such
        /// component appears before the last comma, IndexOf returns -1 and Substring throws.
        /// </summary>
        private static String recursiveOuPath(String sDn, StringBuilder oSb) {
            int nIndex = sDn.IndexOf(",");
            String strOuInfo = sDn.Substring(3, nIndex - 3);

            if (strOuInfo.CompareTo("users") == 0)
                return oSb.ToString();

            oSb.Append(strOuInfo + "/");

            String strNewLdapDn = sDn.Substring(nIndex + 1);

            // The recursive result is ignored because every level appends to the same
            // StringBuilder, and the returned text is read from it afterwards.
            recursiveOuPath(strNewLdapDn, oSb);

            return oSb.ToString();
        }

        /// <summary>
        /// Drops the user's own RDN and converts the parent organization DN to a path.
        /// </summary>
        public static string getUserDnToOrgPath(string sUserDn) {
            string orgDn = sUserDn.Substring(sUserDn.IndexOf(',') + 1);

            return getOrgDnToPath(orgDn);
        }

        /// <summary>
        /// Builds a terminal DN by prefixing cmatTag=sTerminalId to PATH_TERMINAL, without
        /// escaping.
        /// </summary>
        public static string getTerminalDn(string sTerminalId) {
            return "cmatTag=" + sTerminalId + "," + PATH_TERMINAL;
        }

        /// <summary>
        /// Builds a root-first path by walking the DN components from last to first. It skips any
        /// that contain "dc=", RDN_DEVICES or RDN_USERS. For example, with the dc and users parts
        /// skipped, "ou=b,ou=a,ou=users,dc=x" gives "/a/b".
        /// </summary>
        public static string getOrgDnToPath(string sDn) {
            StringBuilder sbPath = new StringBuilder();

            string[] parsingDns = sDn.Split(',');
            for (int i = parsingDns.Length - 1; i >= 0; i--) {
                string sParsingDn = parsingDns[i];
                if (sParsingDn.IndexOf("dc=") != -1
                    || sParsingDn.IndexOf(RDN_DEVICES) != -1
                    || sParsingDn.IndexOf(RDN_USERS) != -1) {
                    continue;
                }

                sbPath.Append("/");
                // Substring(3) assumes a three-character type such as "ou=", and SPACE in the
                // value is turned back into a real space for display.
                sbPath.Append(sParsingDn.Trim().Substring(3).Replace(SPACE," "));
            }

            // When every component was skipped, the path is the root "/" rather than an empty
            // string.
            if (sbPath.Length == 0) {
                sbPath.Append("/");
            }

            return sbPath.ToString();
        }

        /// <summary>
        /// Returns the msatTag of the first presence group whose msatMonitoringOrgRef occurs within
        /// sOrgDn. Because the test is a substring match, an organization below the monitored one
        /// matches too. The result is an empty string when no group matches.
        /// </summary>
        public static string GetPresenceGroupId(MenuNode oServerNode, string sOrgDn) {

            try {
                ArrayList alPresGroup = ((DServer)oServerNode.DS).Ldap.searchDirectory("(objectClass=msocPresGroup)", PATH_PRESENCE_GROUPS);

                for (int i = 0; i < alPresGroup.Count; i++) {
                    CLdapEntry clePresGroup = (CLdapEntry)alPresGroup[i];

                    if (clePresGroup.Attributes.ContainsKey("msatMonitoringOrgRef")) {

                        // A group that has the org reference but no msatTag throws here. The catch
                        // below then ends the search and the method returns an empty string.
                        string msatTagValue = ((CAttribute)clePresGroup.Attributes["msatTag"]).Value;

                        string orgDnValue = ((CAttribute)clePresGroup.Attributes["msatMonitoringOrgRef"]).Value;

                        if (sOrgDn.IndexOf(orgDnValue) > -1) {
                            return msatTagValue;
                        }
                    }
                }
            } catch (Exception e) {
                Trace.WriteLine(e.ToString());
            }

            return "";
        }
    }
}
