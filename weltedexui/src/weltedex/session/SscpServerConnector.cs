/*
 * Keeps signalling connections open to the device servers listed in the directory and lets other
 * code look them up by server kind and address. The constructor searches the directory for device
 * entries and picks an address for each. It then reads each profile the entry refers to for a
 * signalling port and registers one connect target per server kind. A background thread starts
 * once all targets are registered. Every ten seconds it disposes and drops providers that are no
 * longer connected, then builds a new Connector for each target that has no live entry. Targets
 * and live providers share the "<model type id>_<host>" key.
 */
using System;
using System.Collections;
using System.Threading;

namespace weltedex.session
{
	/// <summary>
	/// Owns two tables that use the same key. One holds the targets to connect to and the other
	/// holds the live providers, which the getters read and the background loop prunes. Dispose
	/// unbinds the connected providers and stops the loop.
	/// </summary>
	public class SscpServerConnector : IDisposable
	{
        // Hashtable -> value type : sscp.provider.SscpProvider
        // key -> model type id + "_" + ip
		private System.Collections.Hashtable m_oSscpConnectionHash;

        /// <summary>
        /// Every directory query, the CM host lookup and the live connection table are reached
        /// through this node's DS, which is cast to DServer.
        /// </summary>
        private share.MenuNode    m_oServerNode = null;

        /// <summary>
        /// connector 에 의해 생성된 Connection을 관리하기 위한 프로퍼티
        /// </summary>
        public System.Collections.Hashtable Connections
        {
            // The table is handed out directly, so callers that change or enumerate it while the
            // background loop runs should lock on it. The loop and Dispose both lock on the table
            // they use.
            get { return m_oSscpConnectionHash; }
        }

        /// <summary>
        /// mServer에 접속된 Connection은 각각의 Connection 별로
        /// Hashtable에 보관 하였지만 mServer의 경우에는 MenuNode.DS.CallManager와 같이
        /// 질의가 필요한 상황이다. 그래서 아래와 같이 2개의 질의를 파악할 수 있는 프로퍼티를
        /// 제공 한다.
        /// </summary>

        // cm의 경우에는  ldap의 접속지점이 바뀌면 해당값도 변경해 줘야 한다.
        public sscp.provider.SscpCmProvider  CmDefSscpConnection
        {
            // The result depends on the CM host that DServer holds when the getter runs. The key
            // is rebuilt on every call, so a changed host is picked up at once.
            get {
                if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtCallManager)+"_"+((comm.DServer)m_oServerNode.DS).CM.Host)) {
                    return (sscp.provider.SscpCmProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtCallManager)+"_"+((comm.DServer)m_oServerNode.DS).CM.Host];
                }
                else {
                    // If there is no provider for the configured host, the first SscpCmProvider
                    // found in the table is returned instead. Hashtable order is unspecified, so
                    // with several call managers the choice is not predictable.
                    if(m_oSscpConnectionHash.Count > 0) {
                        System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
                        while(ide.MoveNext()) {
                            if(ide.Value is sscp.provider.SscpCmProvider) return (sscp.provider.SscpCmProvider)ide.Value;
                        }
                    }
                    // The result is null when the table holds no call manager provider at all.
                    return null;
                }
            }
        }

        /// <summary>
        /// Only an exact match on the call manager key for this address is returned. A provider of
        /// another kind at the same address is never returned because its model id differs.
        /// </summary>
        public sscp.provider.SscpCmProvider  getCmSscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtCallManager)+"_"+sIpAddr)) {
                return (sscp.provider.SscpCmProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtCallManager)+"_"+sIpAddr];
            }
            else return null;
        }

        /// <summary>
        /// Makes a snapshot array of every call manager provider, matched by runtime type. The
        /// table is enumerated without a lock, so a change made at the same time can throw
        /// InvalidOperationException to the caller. The result is an empty array, not null, when
        /// nothing matches.
        /// </summary>
        public sscp.provider.SscpCmProvider[]  getCmSscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpCmProvider) {
                    sscp.provider.SscpCmProvider oEachSvr = (sscp.provider.SscpCmProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            // ToArray with the element type returns a typed array. Array covariance lets it pass
            // through object[] and be cast back to the provider array type.
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpCmProvider));
            return (sscp.provider.SscpCmProvider[])oOutArray;
        }

        /// <summary>
        /// Same typed snapshot as the call manager version, for MCU providers. The array is empty
        /// when none are connected.
        /// </summary>
        public sscp.provider.SscpMcuProvider[]  getMcuSscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpMcuProvider) {
                    sscp.provider.SscpMcuProvider oEachSvr = (sscp.provider.SscpMcuProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpMcuProvider));
            return (sscp.provider.SscpMcuProvider[])oOutArray;
        }
        /// <summary>
        /// Typed snapshot of presence providers, empty when none are present.
        /// </summary>
        public sscp.provider.SscpPresenceProvider[]  getPsSscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpPresenceProvider) {
                    sscp.provider.SscpPresenceProvider oEachSvr = (sscp.provider.SscpPresenceProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpPresenceProvider));
            return (sscp.provider.SscpPresenceProvider[])oOutArray;
        }
        /// <summary>
        /// Typed snapshot of UMS providers, empty when none are present.
        /// </summary>
        public sscp.provider.SscpUmsProvider[]  getUmsSscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpUmsProvider) {
                    sscp.provider.SscpUmsProvider oEachSvr = (sscp.provider.SscpUmsProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpUmsProvider));
            return (sscp.provider.SscpUmsProvider[])oOutArray;    
        }
        /// <summary>
        /// Collects SscpMediaProvider instances, which are registered under the media model type.
        /// </summary>
        public sscp.provider.SscpMediaProvider[]  getRbtSscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpMediaProvider) {
                    sscp.provider.SscpMediaProvider oEachSvr = (sscp.provider.SscpMediaProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpMediaProvider));
            return (sscp.provider.SscpMediaProvider[])oOutArray;
        }
        /// <summary>
        /// Typed snapshot of RTP proxy providers, empty when none are present.
        /// </summary>
        public sscp.provider.SscpRtpProxyProvider[]  getRtpProxySscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpRtpProxyProvider) {
                    sscp.provider.SscpRtpProxyProvider oEachSvr = (sscp.provider.SscpRtpProxyProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpRtpProxyProvider));
            return (sscp.provider.SscpRtpProxyProvider[])oOutArray;
        }
        /// <summary>
        /// Typed snapshot of recording providers, empty when none are present.
        /// </summary>
        public sscp.provider.SscpRecordingProvider[]  getRecSscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpRecordingProvider) {
                    sscp.provider.SscpRecordingProvider oEachSvr = (sscp.provider.SscpRecordingProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpRecordingProvider));
            return (sscp.provider.SscpRecordingProvider[])oOutArray;
        }
        /// <summary>
        /// Typed snapshot of IVR providers, empty when none are present.
        /// </summary>
        public sscp.provider.SscpIvrProvider[]  getIvrSscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpIvrProvider) {
                    sscp.provider.SscpIvrProvider oEachSvr = (sscp.provider.SscpIvrProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpIvrProvider));
            return (sscp.provider.SscpIvrProvider[])oOutArray;
        }
        /// <summary>
        /// Typed snapshot of transcoding providers, empty when none are present.
        /// </summary>
        public sscp.provider.SscpTranscodingProvider[]  getTranscodingSscpConnections()
        {
            System.Collections.ArrayList oSvrArray = new System.Collections.ArrayList();
            System.Collections.IDictionaryEnumerator ide = m_oSscpConnectionHash.GetEnumerator();
            while(ide.MoveNext()) {
                if(ide.Value is sscp.provider.SscpTranscodingProvider) {
                    sscp.provider.SscpTranscodingProvider oEachSvr = (sscp.provider.SscpTranscodingProvider)ide.Value;
                    oSvrArray.Add(oEachSvr);
                }
            }
            object[] oOutArray = (object[])oSvrArray.ToArray(typeof(sscp.provider.SscpTranscodingProvider));
            return (sscp.provider.SscpTranscodingProvider[])oOutArray;
        }

        /// <summary>
        /// Exact key lookup for the MCU model type. The result is null when that address has no
        /// live MCU provider.
        /// </summary>
        public sscp.provider.SscpMcuProvider  getMcuSscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtMcu)+"_"+sIpAddr)) {
                return (sscp.provider.SscpMcuProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtMcu)+"_"+sIpAddr];
            }
            else return null;
        }

        /// <summary>
        /// Exact key lookup under the presence model id. The result is null when nothing matches.
        /// </summary>
        public sscp.provider.SscpPresenceProvider  getPsSscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtPresence)+"_"+sIpAddr)) {
                return (sscp.provider.SscpPresenceProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtPresence)+"_"+sIpAddr];
            }
            else return null;
        }

        /// <summary>
        /// The lookup is keyed on the media model type, so an address registered only as another
        /// kind gives null.
        /// </summary>
        public sscp.provider.SscpMediaProvider  getRbtSscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtMedia)+"_"+sIpAddr)) {
                return (sscp.provider.SscpMediaProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtMedia)+"_"+sIpAddr];
            }
            else return null;
        }

        /// <summary>
        /// Exact key lookup under the UMS model id. The result is null when nothing matches.
        /// </summary>
        public sscp.provider.SscpUmsProvider  getUmsSscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtUms)+"_"+sIpAddr)) {
                return (sscp.provider.SscpUmsProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtUms)+"_"+sIpAddr];
            }
            else return null;
        }

        /// <summary>
        /// Exact key lookup under the RTP proxy model id. The result is null when nothing matches.
        /// </summary>
        public sscp.provider.SscpRtpProxyProvider  getRtpProxySscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtRtpProxy)+"_"+sIpAddr)) {
                return (sscp.provider.SscpRtpProxyProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtRtpProxy)+"_"+sIpAddr];
            }
            else return null;
        }

        /// <summary>
        /// Exact key lookup under the recording model id. The result is null when nothing matches.
        /// </summary>
        public sscp.provider.SscpRecordingProvider  getRecSscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtRecording)+"_"+sIpAddr)) {
                return (sscp.provider.SscpRecordingProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtRecording)+"_"+sIpAddr];
            }
            else return null;
        }

        /// <summary>
        /// Exact key lookup under the IVR model id. The result is null when nothing matches.
        /// </summary>
        public sscp.provider.SscpIvrProvider  getIvrSscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtIvr)+"_"+sIpAddr)) {
                return (sscp.provider.SscpIvrProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtIvr)+"_"+sIpAddr];
            }
            else return null;
        }

        /// <summary>
        /// Exact key lookup under the transcoding model id. The result is null when nothing
        /// matches.
        /// </summary>
        public sscp.provider.SscpTranscodingProvider  getTranscodingSscpConnection(string sIpAddr)
        {
            if(m_oSscpConnectionHash.ContainsKey(comm.DeviceFactory.getModelTypeId(comm.ModelType.mtTranscoding)+"_"+sIpAddr)) {
                return (sscp.provider.SscpTranscodingProvider)m_oSscpConnectionHash[comm.DeviceFactory.getModelTypeId(comm.ModelType.mtTranscoding)+"_"+sIpAddr];
            }
            else return null;
        }

		/// <summary>
		/// Performs directory reads synchronously. Each profile lookup that fails is logged and
		/// skipped. A failure outside those inner handlers, such as an unparsable apatModelT,
		/// abandons the remaining entries and the background thread is never started.
		/// </summary>
		public SscpServerConnector(share.MenuNode oServerNode)
		{
            // The node and both tables are set before the try block. If the directory search
            // fails, the getters and Dispose still find non-null tables.
            m_oServerNode = oServerNode;
            m_oServerConnHash = new System.Collections.Hashtable();
            m_oSscpConnectionHash = new System.Collections.Hashtable();

            try {
                /* make a connection to device servers */
                string SEARCH_SVR_DIRECTORY = "(&(objectClass=apocDevice)(|(apatModelT=1)(apatModelT=2)(apatModelT=11)(apatModelT=12)(apatModelT=13)(apatModelT=14)(apatModelT=15)(apatModelT=16)(apatModelT=17)))";

                // Every matching device entry under the devices path is returned. The filter
                // string is passed through as it is.
                ArrayList oResultArray = ((comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(SEARCH_SVR_DIRECTORY, comm.Common.PATH_DEVICES);
                for(int i=0; i<oResultArray.Count; i++) {
                    ldap.CLdapEntry oEntry = (ldap.CLdapEntry)oResultArray[i];
                    // The value is parsed but not otherwise used below. It can still throw on a
                    // non-numeric value, and that aborts the whole loop through the outer catch.
                    int nModelType = int.Parse(((ldap.CAttribute)oEntry.Attributes["apatModelT"]).Value);
                    string strIp = ""; int nPort = 5061;

                    // The IPv4 attribute is preferred. The IPv6 attribute is used only when no
                    // IPv4 attribute exists.
                    if(oEntry.Attributes.ContainsKey("apatIpAddress")) strIp = ((ldap.CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
                    else if(oEntry.Attributes.ContainsKey("apatIp6Address")) strIp = ((ldap.CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
                    // An entry with no usable address is skipped entirely, so none of its profiles
                    // are registered.
                    if(strIp.CompareTo("")==0) continue;

                    // A value here can override the address taken above. A token is read for its
                    // ip or ip6 name and its conn.def or conn6.def flag.
                    if(oEntry.Attributes.ContainsKey("apatNetDomain")) { // default network interface..
                        System.Collections.ArrayList oAttrList = ((ldap.CAttribute)oEntry.Attributes["apatNetDomain"]).getValues();
                        for(int j=0; j<oAttrList.Count; j++) {
                            comm.CAttributeToken oAttrToken = new comm.CAttributeToken(oAttrList[j].ToString());
                            // These two branches fill in an address only while strIp is still
                            // empty.
                            if(oAttrToken.Name.ContainsKey("ip") && strIp.CompareTo("")==0)
                                strIp = oAttrToken.Name["ip"].ToString();
                            if(oAttrToken.Name.ContainsKey("ip6") && strIp.CompareTo("")==0)
                                strIp = oAttrToken.Name["ip6"].ToString();
                            if(oAttrToken.Name.ContainsKey("ip") && oAttrToken.Name.ContainsKey("conn.def") &&
                                oAttrToken.Name["conn.def"].ToString().ToUpper().CompareTo("TRUE")==0) {
                                strIp = oAttrToken.Name["ip"].ToString();
                                break;
                            }
                            // The same override applies for IPv6 through ip6 and conn6.def.
                            // Whichever flagged token comes first in the list wins.
                            if(oAttrToken.Name.ContainsKey("ip6") && oAttrToken.Name.ContainsKey("conn6.def") &&
                                oAttrToken.Name["conn6.def"].ToString().ToUpper().CompareTo("TRUE")==0) {
                                strIp = oAttrToken.Name["ip6"].ToString();
                                break;
                            }
                        }
                    }

                    // Each profile reference below is handled on its own with the same address.
                    // One device entry can therefore register several server kinds. Their keys
                    // differ only by model id, so they do not collide.
                    if(oEntry.Attributes.ContainsKey("cmatCmProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["cmatCmProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            // A target is registered only when the profile has a signalling port.
                            // A profile without apatSigPort adds nothing for that kind.
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtCallManager,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            // A failed profile read or port parse is logged with the profile DN,
                            // and processing moves on to the next reference.
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }

                    // Conference profile references register an MCU target. They follow the same
                    // port rule as the call manager block.
                    if(oEntry.Attributes.ContainsKey("confatProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["confatProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtMcu,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }

                    // Presence profile references register a presence target.
                    if(oEntry.Attributes.ContainsKey("psatProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["psatProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtPresence,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }

                    // Media profile references register a media target, which getRbtSscpConnection
                    // and getRbtSscpConnections later read.
                    if(oEntry.Attributes.ContainsKey("mdatProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["mdatProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtMedia,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }

                    // UMS profile references register a UMS target.
                    if(oEntry.Attributes.ContainsKey("umatProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["umatProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtUms,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }

                    // RTP proxy profile references register an RTP proxy target.
                    if(oEntry.Attributes.ContainsKey("rpatProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["rpatProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtRtpProxy,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }

                    // Recording profile references register a recording target.
                    if(oEntry.Attributes.ContainsKey("recatProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["recatProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtRecording,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }

                    // IVR profile references register an IVR target.
                    if(oEntry.Attributes.ContainsKey("ivratProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["ivratProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtIvr,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }

                    // Transcoding profile references register a transcoding target.
                    if(oEntry.Attributes.ContainsKey("transatProfileRef")) {
                        string strProfileDn = ((ldap.CAttribute)oEntry.Attributes["transatProfileRef"]).Value;
                        try {
                            Hashtable oEachProfileHash = ((comm.DServer)m_oServerNode.DS).Ldap.getProperty(strProfileDn);
                            if(oEachProfileHash.ContainsKey("apatSigPort")) {
                                nPort = int.Parse(((ldap.CAttribute)oEachProfileHash["apatSigPort"]).Value);
                                addSvr(comm.ModelType.mtTranscoding,strIp,nPort);
                            }
                        }
                        catch(Exception pe) {
                            debug.DebugView.Debug.println("[sscp] dn: "+strProfileDn+" -> "+pe.Message);
                        }
                    }
                }

                // The thread starts only after every target is in m_oServerConnHash, so its first
                // pass sees the complete list. As a background thread it does not keep the process
                // alive.
                m_oSscpProcess = new Thread(new ThreadStart(execute));
                m_oSscpProcess.IsBackground = true;
                m_oSscpProcess.Name = "sscp session";
                m_oSscpProcess.Start();
            }
            catch(Exception ce) {
                // Any failure is only logged, so the constructor always returns an object even
                // when no thread was started.
                debug.DebugView.Debug.println(debug.DebugView.DEBUG,"[session] SscpServerConnector(): "+ce.ToString());
            }

		}

        /// <summary>
        /// Holds ConnectInfo values under the same "&lt;model id&gt;_&lt;host&gt;" key as the live
        /// table. It lists what should be connected, while the live table lists what is connected.
        /// The background loop reads it without a lock.
        /// </summary>
        private System.Collections.Hashtable m_oServerConnHash = null;
        private Thread m_oSscpProcess = null;

        /// <summary>
        /// Runs under the table's lock so the background loop cannot prune at the same time.
        /// </summary>
        public void Dispose()
        {
			debug.DebugView.Debug.println(debug.DebugView.DEBUG,"[session] SscpServerConnector.Close() called..");

			lock(m_oSscpConnectionHash) {
				var ie = m_oSscpConnectionHash.GetEnumerator();
				while(ie.MoveNext()) {
					try {
						sscp.provider.SscpProvider oProvider = (sscp.provider.SscpProvider)ie.Value;
                        // A null entry is skipped rather than cast and called.
                        if(oProvider==null) continue;
						// Only providers that are still connected are unbound and disposed. The
						// others are dropped from the table by Clear below without a Dispose call
						// here.
						if(oProvider.isConnected()) {
							debug.DebugView.Debug.println(debug.DebugView.DEBUG,"[session] SscpServerConnector.Close() ["+oProvider.Host+":"+oProvider.SscpPort+"]");
							// The provider's unbinding and beginUnbinding calls run in this order,
							// and then the provider is disposed.
							oProvider.unbinding(); oProvider.beginUnbinding();
                            oProvider.Dispose();
						}
					}
					catch(Exception ce) {
						// Each provider has its own catch, so one failing unbind does not stop the
						// rest from being closed.
						debug.DebugView.Debug.println(debug.DebugView.DEBUG,"SscpServerConnector.Close(): "+ce.ToString());
					}
				}

				// The table is cleared while the lock is still held, so a getter that waits on the
				// lock finds it empty afterwards.
				m_oSscpConnectionHash.Clear();
			}

            // The thread is stopped only after the table is emptied. It is null when the
            // constructor failed before starting it.
            if(m_oSscpProcess!=null) m_oSscpProcess.Abort();
            GC.SuppressFinalize(this);
        }

        public void addSvr(comm.ModelType oType, string sHost, int nPort)
        {
            int nModelId = comm.DeviceFactory.getModelTypeId(oType);
            if(!m_oServerConnHash.ContainsKey(nModelId+"_"+sHost)) {
                comm.ConnectInfo oCntInfo = new comm.ConnectInfo();
                oCntInfo.Host = sHost;
                oCntInfo.SscpPort = nPort;
                oCntInfo.Model = oType;
                m_oServerConnHash.Add(nModelId+"_"+sHost,oCntInfo);
            }
        }

        /// <summary>
        /// Removing a target stops future reconnects for it. A provider that is already connected
        /// stays in the live table.
        /// </summary>
        public void removeSvr(comm.ModelType oType, string sHost)
        {
            int nModelId = comm.DeviceFactory.getModelTypeId(oType);
            m_oServerConnHash.Remove(nModelId+"_"+sHost);
        }

        /// <summary>
        /// Runs for the life of the thread. Each pass prunes dead providers and then starts
        /// connections for targets that have no live entry. It waits ten seconds after a clean pass
        /// and 100 ms after a failed one.
        /// </summary>
        private void execute()
        {
            // uncheck exist connection hash..
            ArrayList oSvrArray = new ArrayList();
            while (true) {
                try {
                    // The lock is taken on the connection table exposed by DServer's
                    // SscpConnector, which is the same object that the later add and remove calls
                    // use.
                    lock(((comm.DServer)m_oServerNode.DS).SscpConnector.Connections) {
                        IDictionaryEnumerator oEachDed = ((comm.DServer)m_oServerNode.DS).SscpConnector.Connections.GetEnumerator();
                        oSvrArray.Clear();
                        while(oEachDed.MoveNext()) {
                            sscp.provider.SscpProvider oSscp = (sscp.provider.SscpProvider)oEachDed.Value;
                            try {
                                // A provider that reports it is disconnected is disposed right
                                // away. Its key is collected so it can be removed after
                                // enumeration, because removing from a Hashtable during
                                // enumeration invalidates the enumerator.
                                if (!oSscp.isConnected()) {
                                    oSscp.Dispose();
                                    oSvrArray.Add(oEachDed.Key);
                                }
                            }
                            catch(Exception e) {
                                // An exception from one provider is logged and its key is not
                                // collected, so the provider stays in the table until a later
                                // pass.
                                debug.DebugView.Debug.println(debug.DebugView.DEBUG,"[session] SscpServerConnector.remove(): "+e.Message);
                            }
                        }
                        // Removal happens after enumeration has finished, still inside the lock.
                        // The ContainsKey test makes a key that is already gone harmless.
                        for(int i=0; i<oSvrArray.Count; i++) {
                        if(((comm.DServer)m_oServerNode.DS).SscpConnector.Connections.ContainsKey(oSvrArray[i].ToString()))
                            ((comm.DServer)m_oServerNode.DS).SscpConnector.Connections.Remove(oSvrArray[i].ToString());
                        }
                    }

                    // This runs outside the lock. A target whose provider was pruned above has no
                    // live key, so a new Connector is built for it on this same pass.
                    IDictionaryEnumerator oSvrConnList = m_oServerConnHash.GetEnumerator();
                    while(oSvrConnList.MoveNext()) {
                        comm.ConnectInfo oCntInfo = (comm.ConnectInfo)oSvrConnList.Value;
                        int nModelId = comm.DeviceFactory.getModelTypeId(oCntInfo.Model);
                        if(!((comm.DServer)m_oServerNode.DS).SscpConnector.Connections.ContainsKey(nModelId+"_"+oCntInfo.Host)) {
                            // A Connector is built for every target that has no live entry and is
                            // not kept here. If a connection is still pending at the next pass,
                            // another Connector is built for the same target.
                            new Connector(this,m_oServerNode,oCntInfo);
                        }
                    }
                }
                catch(InvalidOperationException e) {
                    debug.DebugView.Debug.println(debug.DebugView.DEBUG,"[session] SscpServerConnector.execute(): "+e.ToString());
                    Thread.Sleep(100);
                    continue;
                }
                catch(Exception e) {
                    debug.DebugView.Debug.println(debug.DebugView.DEBUG,"[session] SscpServerConnector.execute(): "+e.ToString());
                    Thread.Sleep(100);
                    continue;
                }
                // After a clean pass the loop waits ten seconds before checking again.
                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Passes SSCP debug text to the debug view at the DEBUG_SSCP level without changing it.
        /// </summary>
        public void OnSscpDebugMessageReceived(string sMessage)
        {
            debug.DebugView.Debug.println(debug.DebugView.DEBUG_SSCP,sMessage);
        }
	}

}
