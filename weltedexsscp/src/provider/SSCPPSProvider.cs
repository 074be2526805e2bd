/*
 * Builds SSCP XML messages and hands them to one SSCPPSSession for sending. The constructor
 * creates that session as stAsynchronous, forwards its debug strings through
 * SscpDebugMessageReceived, and initializes it with the given address and port. Every public
 * request method follows the same order: take a new id from the session's m_oPSMessageKeyManager,
 * record a RequestMsg under that id, build the skeleton with GetDefaultSSCPXmlDoc, and append
 * command-specific elements under the single Request or Notify child. It then serializes the
 * document with OuterXml, writes it to debug output, passes it to RequestSend and returns the id.
 * The TYP_ enums supply the numeric codes that several of these methods write or switch on, and
 * FTPInfo is a plain settings holder exposed by the provider.
 */
using System;
using System.Collections;
using System.Xml;

using weltedex.sscp.manager;

namespace weltedex.sscp.provider
{
    public class SSCPPSProvider
    {
        /// <summary>
        /// These port values are public and writable. The constructor connects to the nPort it is
        /// given, not to any of these fields.
        /// </summary>
        public static int SSCP_MEDIA_PORT = 5041;
        public static int SSCP_UMS_PORT = 5101;
        public static int SSCP_V6_PORT = 5042;
		
        //Debug Message
        public event SscpDebugHandler SscpDebugMessageReceived;

        /// <summary>
        /// The constructor replaces this with sIp, so the loopback value is only the field
        /// initializer.
        /// </summary>
        public string m_sServerIp = "127.0.0.1";
        /// <summary>
        /// The initial value equals SSCP_MEDIA_PORT. The constructor overwrites it with nPort.
        /// </summary>
        public int m_nPort = 5041;
        /// <summary>
        /// The constructor does not set this public field. SscpBinding takes its LDAP address from
        /// the sLdapIp argument instead of reading it.
        /// </summary>
        public string m_sLdapServerIp = "127.0.0.1";

        /// <summary>
        /// Returns the same instance held in m_oSSCPSession. Some request methods call RequestSend
        /// through this property and others through the field, and both reach one object.
        /// </summary>
        public SSCPPSSession SSCPPSSession
        {
            get { return m_oSSCPSession; }
        }

        /// <summary>
        /// Created once in the constructor and never reassigned in this class. Every request method
        /// dereferences it without a null check.
        /// </summary>
        private weltedex.sscp.manager.SSCPPSSession m_oSSCPSession;

        /// <summary>
        /// Stays null until the owner assigns it through the FTPInfo property. The provider only
        /// stores and returns it.
        /// </summary>
        private FTPInfo m_oFTPInfo;
        public FTPInfo FTPInfo
        {
            get { return m_oFTPInfo; }
            set { m_oFTPInfo = value; }
        }

        /// <summary>
        /// Builds the provider around a freshly created session bound to the caller's address and
        /// port.
        /// </summary>
        public SSCPPSProvider(string sIp, int nPort)
        {
            try
            {
                // The session is created first, so if its constructor throws, the assignments and
                // the handler hookup below never run.
                m_oSSCPSession = new weltedex.sscp.manager.SSCPPSSession(SscpSessionType.stAsynchronous);
                m_sServerIp = sIp;
                m_nPort = nPort;
                // The handler is attached before InitializeSession, so debug messages the session
                // raises during initialization already reach this provider's subscribers.
                m_oSSCPSession.SscpDebugMessageReceived += new SscpDebugHandler(m_oSSCPSession_SscpDebugMessageReceived);
                // Initializes with the sIp and nPort arguments directly, not with the fields that
                // were just assigned.
                bool bInitSSCP = m_oSSCPSession.InitializeSession(sIp, nPort);
            }
            catch (Exception e)
            {
                // Any exception from creating or initializing the session leaves the constructor,
                // so the caller receives no provider object.
                throw e;
            }
        }

        /// <summary>
        /// Relays each session debug string unchanged to this provider's subscribers. When no one
        /// has subscribed, the message is dropped.
        /// </summary>
        private void m_oSSCPSession_SscpDebugMessageReceived(string sMessage)
        {
            if (this.SscpDebugMessageReceived != null)
            {
                SscpDebugMessageReceived(sMessage);
            }
        }

        //////////////////////////////////////////////////////////////
        //get default sscp xml doc
        //	SSCP>
        //			<Request name="UpdateMediaNotify" id="1">
        //		    </Request>
        //	</SSCP>V
        public XmlDocument GetDefaultSSCPXmlDoc(string sCmdName, uint nMsgId)
        {
            // Shortcut for the Request form, so the resulting element always carries both name and
            // id.
            return GetDefaultSSCPXmlDoc(sCmdName, nMsgId, CommandType.REQUEST);
        }

        /// <summary>
        /// Returns a new document that holds an XML declaration, the SSCP root, and exactly one
        /// child element. Callers rely on this by appending their payload to
        /// DocumentElement.FirstChild. Example: ("GetNetworkInfo", 7, REQUEST) serializes to
        /// &lt;?xml version="1.0" encoding="utf-8" standalone="yes"?&gt;&lt;SSCP&gt;&lt;Request
        /// name="GetNetworkInfo" id="7" /&gt;&lt;/SSCP&gt;.
        /// </summary>
        public XmlDocument GetDefaultSSCPXmlDoc(string sCmdName, uint nMsgId, CommandType enSSCPType)
        {

            XmlElement oTypeElem = null;
            XmlAttribute oAttr = null;

            string strType = string.Empty;

            // REQUEST and RESPONSE are matched explicitly. Every other value, NOTIFY included,
            // takes the final branch and becomes Notify.
            if (enSSCPType == CommandType.REQUEST)
            {
                strType = "Request";
            }
            else if (enSSCPType == CommandType.RESPONSE)
            {
                strType = "Response";
            }
            else
            {
                strType = "Notify";
            }

            XmlDocument oResultDoc = new System.Xml.XmlDocument();
            // The declaration is a node but not an element, so DocumentElement still resolves to
            // the SSCP root appended on the next line.
            oResultDoc.AppendChild(oResultDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            oResultDoc.AppendChild(oResultDoc.CreateElement("SSCP"));

            //request elem (if mo is caller)
            oTypeElem = oResultDoc.CreateElement(strType);
            // The name attribute is written for all three element kinds and carries the command
            // string unchanged.
            oAttr = oResultDoc.CreateAttribute("name");
            oAttr.Value = sCmdName;
            oTypeElem.Attributes.Append(oAttr);

            // Only NOTIFY skips the id attribute. The uint id is written in decimal, so 42 becomes
            // id="42".
            if (enSSCPType != CommandType.NOTIFY)//request, response
            {
                oAttr = oResultDoc.CreateAttribute("id");
                oAttr.Value = nMsgId.ToString();
                oTypeElem.Attributes.Append(oAttr);
            }

            //add request to sscp element
            oResultDoc.DocumentElement.AppendChild(oTypeElem);

            // Each call produces an independent document, and this class keeps no reference to it
            // after returning.
            return oResultDoc;
        }

        //////////////////////////////////////////////////////////////////
        //Media Server: Register
        //    <SSCP>
        //    	<Request name="SSCPBinding" id=”1”>
        //    		<CallManager	ip=”127.0.0.1” 
        //    						sscpport=""  type = “8”   
        //    						mac= "" 
        //                            ldapIp = ""
        //                            ldapPort = "389">
        //    		</CallManager>
        //    	</Request>
        //    </SSCP>

        public uint SscpBinding(string sLocalHost, string sLdapIp, string sLdapPort, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "SSCPBinding";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();
            // Sends one SSCPBinding request that carries a single CallManager element. The
            // returned id is the same value stored with the requester and written into the id
            // attribute.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                // Pairs nRequesterId with this command name and id before any XML is built. If a
                // later step throws, this entry stays recorded and the exception propagates
                // without an id being returned.
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId);

                //for sscpBinding need Call Manager element, but General Command elements in default document are child.
                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("CallManager");

                // Attributes serialize in append order: ip, sscpport, type, mac, ldapIp, ldapPort.
                oAttr = oResultDoc.CreateAttribute("ip");
                oAttr.Value = sLocalHost;
                oElement.Attributes.Append(oAttr);

                oAttr = oResultDoc.CreateAttribute("sscpport");
                oAttr.Value = ""; //no longer used
                oElement.Attributes.Append(oAttr);

                oAttr = oResultDoc.CreateAttribute("type");
                // The enum is cast to int before conversion, so the attribute holds the digits "8"
                // rather than the member name.
                oAttr.Value = Convert.ToString((int)TYP_INIT_TYPE.INIT_CM_RCM_MGW_RM);
                oElement.Attributes.Append(oAttr);

                oAttr = oResultDoc.CreateAttribute("mac");
                oAttr.Value = ""; //no longer used
                oElement.Attributes.Append(oAttr);

                oAttr = oResultDoc.CreateAttribute("ldapIp");
                oAttr.Value = sLdapIp;
                oElement.Attributes.Append(oAttr);

                // sLdapPort is copied as text without a numeric check, so a value such as "389"
                // appears verbatim in ldapPort.
                oAttr = oResultDoc.CreateAttribute("ldapPort");
                oAttr.Value = sLdapPort;
                oElement.Attributes.Append(oAttr);

                //add CM element to request element
                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                // OuterXml includes the declaration, so the string sent starts with the <?xml
                // ...?> header followed by <SSCP>.
                string strXml = oResultDoc.OuterXml;

                #region debug
                // System.Diagnostics.Debug.WriteLine emits output only in builds that define
                // DEBUG, and it has no effect on what is sent.
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // The two zero arguments are identical in every method of this class. Only the
                // Cmds code, the id and the XML change from one command to the next.
                m_oSSCPSession.RequestSend((int)Cmds.SSCP_Binding, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            // Reached only when RequestSend returned without throwing.
            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //Media Server: Un-Register
        //    <SSCP>
        //    	<Request name="SSCPUnBinding" id=”1”>
        //    		<Type id="8">
        //    		</Type>
        //    	</Request>
        //    </SSCP>

        public uint SscpUnBinding(uint nRequesterId)
        {
            //cmd name
            string strCmdName = "SSCPUnBinding";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();
			
            // Unregisters using the same code 8 that SscpBinding sends. Here the code sits in a
            // Type element's id attribute rather than in a CallManager type attribute.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;

                oElement = oResultDoc.CreateElement("Type");
                oAttr = oResultDoc.CreateAttribute("id");
                oAttr.Value = Convert.ToString((int)TYP_INIT_TYPE.INIT_CM_RCM_MGW_RM);
                oElement.Attributes.Append(oAttr);
                // If the key manager returned 5, the body becomes <Request name="SSCPUnBinding"
                // id="5"><Type id="8" /></Request>.
                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;
                #region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // The Cmds code here differs from SscpBinding's, while the session, key manager
                // and XML skeleton are shared.
                m_oSSCPSession.RequestSend((int)Cmds.SSCP_UnBinding, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //report ready send file event
        //    <SSCP>
        //    	<Request name="ReadySendFile" id="1">
        //    		<Upload type = “8”>
        //    		</Upload>
        //    	</Request>
        //    </SSCP>
        public uint SscpReqReadySendFile(int nMediaServiceType, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "ReadySendFile";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Announces a pending upload for one media type. nMediaServiceType is written as given
            // and is not checked against TYP_MEDIA_TYPE.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId);
                //for ReadySendFile need Upload element, but General Command elements in default document are child.
                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Upload");

                oAttr = oResultDoc.CreateAttribute("type");
                // With nMediaServiceType 8, the request body is <Upload type="8" />.
                oAttr.Value = nMediaServiceType.ToString();
                oElement.Attributes.Append(oAttr);

                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;
                #region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // Sends through the SSCPPSSession property, which returns m_oSSCPSession, so this
                // is the same session the key came from.
                SSCPPSSession.RequestSend((int)Cmds.SSCP_ReadySendFile, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //complete send file event 
        //    <SSCP>
        //    	<Request name="CompleteSendFile" id="2">	
        //    			<Session id="910101E2C097D34302E458380100101" path="vod/UMS/3=1/announcement/217af9ab-64f26587-c1cda19f-1f0efb75.Default.8k.wav" filesize = "0"></Session>
        //    	</Request>
        //    </SSCP>

        public uint SscpReqCompleteSendFile(string sSessionId, string sFullPath, string sFileSize, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "CompleteSendFile";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Reports a finished upload. The Session element carries the session id, the full path
            // and the file size, all taken as caller-supplied strings.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId);
                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Session");

                oAttr = oResultDoc.CreateAttribute("id");
                // Because ToString is called on the argument, a null sSessionId throws
                // NullReferenceException here, after the requester entry has already been
                // recorded; the catch rethrows it.
                oAttr.Value = sSessionId.ToString();
                oElement.Attributes.Append(oAttr);

                oAttr = oResultDoc.CreateAttribute("path");
                // The path is written verbatim, including any directory separators, with no
                // normalization.
                oAttr.Value = sFullPath;
                oElement.Attributes.Append(oAttr);

                oAttr = oResultDoc.CreateAttribute("filesize");
                // sFileSize is copied as text and is not parsed or validated.
                oAttr.Value = sFileSize;
                oElement.Attributes.Append(oAttr);

                // Session is the request's only child, and its attributes serialize as id, path,
                // filesize.
                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;
                #region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                m_oSSCPSession.RequestSend((int)Cmds.SSCP_CompleteSendFile, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //change media server notify 
        //<SSCP>
        //	<Notify name="ChangeMediaServiceNotify">
        //		<Info type="8">	
        //		</Info>
        //      <Addr v ="" />
        //      or <Announ id=""/>            
        //	</Notify>
        //</SSCP>
        public uint SscpReqChangeMediaServiceNotify(int nMediaServiceType, string sAddressString, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "ChangeMediaServiceNotify";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Builds a Notify rather than a Request, so the XML has no id attribute. A key is
            // still taken, a requester is still recorded under it, and RequestSend still receives
            // it.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.NOTIFY);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Info");

                oAttr = oResultDoc.CreateAttribute("type");
                oAttr.Value = nMediaServiceType.ToString();
                oElement.Attributes.Append(oAttr);

                // Info is always appended first, so for matched types the address element becomes
                // the second child.
                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                // Picks the second element by media type. Types 2, 4, 5, 6, 7, 8 and 9 add Addr
                // with v, and type 1 adds Announ with id. Any other value, such as 3 or 0, sends
                // Info alone and sAddressString is ignored.
                switch (nMediaServiceType)
                {
                    case (int)TYP_MEDIA_TYPE.MEDIA_AnnIvrMoh:
                    case (int)TYP_MEDIA_TYPE.MEDIA_MOH:
                    case (int)TYP_MEDIA_TYPE.MEDIA_DEFAULT_ANNOUN:
                    case (int)TYP_MEDIA_TYPE.MEDIA_MOH_LOGO:
                    case (int)TYP_MEDIA_TYPE.MEDIA_BUSY_TONE:
                    case (int)TYP_MEDIA_TYPE.MEDIA_RBT:
                    case (int)TYP_MEDIA_TYPE.MEDIA_AnnIvr:
                        oElement = oResultDoc.CreateElement("Addr");

                        oAttr = oResultDoc.CreateAttribute("v");
                        oAttr.Value = sAddressString;
                        oElement.Attributes.Append(oAttr);
                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                    // The same input string lands in a different element. Type 1 with "42" gives
                    // <Info type="1" /><Announ id="42" />, while type 8 with "42" gives <Info
                    // type="8" /><Addr v="42" />.
                    case (int)TYP_MEDIA_TYPE.MEDIA_IVR:
                        oElement = oResultDoc.CreateElement("Announ");

                        oAttr = oResultDoc.CreateAttribute("id");
                        oAttr.Value = sAddressString;
                        oElement.Attributes.Append(oAttr);
                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                }

                string strXml = oResultDoc.OuterXml;
				
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // The Notify id is still passed here even though the XML itself carries no id.
                SSCPPSSession.RequestSend((int)Cmds.SSCP_ChangeMediaServiceNotify, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //delete media server file 
        //    <SSCP>
        //    	<Request name="DeleteMediaServiceFile" id="1">
        //    		<Info  type="8" fn="d1133d24-fb675b40-c1cda19f-044aa125.Default.8k.wav" path = "" pkver="" l = "">
        //    		</Info>
        //    	</Request>
        //    </SSCP>
        public uint SscpReqDeleteMediaFile(int nMediaServiceType, string sFileName, string sPath, string sVersion, string sLanguage, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "DeleteMediaServiceFile";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Requests removal of media either by file or by package. The attributes written
            // depend on which arguments are non-empty.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Info");

                oAttr = oResultDoc.CreateAttribute("type");
                oAttr.Value = nMediaServiceType.ToString();
                oElement.Attributes.Append(oAttr);
                // A non-empty file name takes precedence: fn and path are written and the version
                // arguments are ignored. A null sFileName compares unequal to "" and also takes
                // this branch; only an exact "" falls through.
                if (sFileName != "")
                {
                    oAttr = oResultDoc.CreateAttribute("fn");
                    oAttr.Value = sFileName;
                    oElement.Attributes.Append(oAttr);

                    oAttr = oResultDoc.CreateAttribute("path");
                    oAttr.Value = sPath;
                    oElement.Attributes.Append(oAttr);
                }
                else if (sVersion != "")
                {
                    // Reached only with sFileName "" and a non-empty sVersion. pkver and l are
                    // written, and sPath is ignored.
                    oAttr = oResultDoc.CreateAttribute("pkver");
                    oAttr.Value = sVersion;
                    oElement.Attributes.Append(oAttr);

                    oAttr = oResultDoc.CreateAttribute("l");
                    oAttr.Value = sLanguage;
                    oElement.Attributes.Append(oAttr);
                }

                // When both sFileName and sVersion are "", Info carries type alone.
                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;
				
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                SSCPPSSession.RequestSend((int)Cmds.SSCP_DeleteMediaServiceFile, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //get server system 
        //    <SSCP>
        //	    <Request name="GetSystemInfo" id="1">
        //		    <Info type="0"/>
        //	    </Request>
        //    </SSCP>
        public uint SscpReqSystemInfo(int nSystemInfoType, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "GetSystemInfo";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Queries system information by a numeric kind. The Info type comes from
            // nSystemInfoType rather than a media type, so 0 gives <Info type="0" />.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Info");

                oAttr = oResultDoc.CreateAttribute("type");
                oAttr.Value = nSystemInfoType.ToString();
                oElement.Attributes.Append(oAttr);

                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // The Cmds code matches the GetSystemInfo name written into the XML. Changing one
                // without the other would make the code and the name disagree.
                SSCPPSSession.RequestSend((int)Cmds.SSCP_GetSystemInfo, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //get session size 
        //    <SSCP>
        //	    <Request name="GetMediaSessionSize" id="1">
        //		    <Info type="8"/>
        //	    </Request>
        //    </SSCP>
        public uint SscpReqGetMediaSessionSize(int nMediaServiceType, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "GetMediaSessionSize";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Same shape as the upload-size and session-info queries: one Info element holding the
            // media type. The three differ only in the command name and the Cmds code.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Info");

                oAttr = oResultDoc.CreateAttribute("type");
                oAttr.Value = nMediaServiceType.ToString();
                oElement.Attributes.Append(oAttr);

                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // SSCP_GetMediaSessionSize pairs with the GetMediaSessionSize name above.
                SSCPPSSession.RequestSend((int)Cmds.SSCP_GetMediaSessionSize, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //get uploading size 
        //    <SSCP>
        //	    <Request name="GetUploadingSessionSize" id="1">
        //		    <Info type="8"/>
        //	    </Request>
        //    </SSCP>
        public uint SscpReqGetMediaUploadSessionSize(int nMediaServiceType, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "GetUploadingSessionSize";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Asks for the number of uploading sessions. With media type 8 the body is <Info
            // type="8" />.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Info");

                oAttr = oResultDoc.CreateAttribute("type");
                oAttr.Value = nMediaServiceType.ToString();
                oElement.Attributes.Append(oAttr);

                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;
				
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // SSCP_GetUploadingSessionSize pairs with the GetUploadingSessionSize name above.
                SSCPPSSession.RequestSend((int)Cmds.SSCP_GetUploadingSessionSize, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //get media session info 
        //    <SSCP>
        //	    <Request name="GetMediaSessionInfo" id="1">
        //		    <Info type="8"/>
        //	    </Request>
        //    </SSCP>
        public uint SscpReqGetMediaSessionInfo(int nMediaServiceType, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "GetMediaSessionInfo";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Asks for media session details. The payload is identical to the size queries, so
            // only the name and code tell them apart.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Info");

                oAttr = oResultDoc.CreateAttribute("type");
                oAttr.Value = nMediaServiceType.ToString();
                oElement.Attributes.Append(oAttr);

                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;

				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                SSCPPSSession.RequestSend((int)Cmds.SSCP_GetMediaSessionInfo, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //get network info 
        //    <SSCP>
        //	    <Request name="GetNetworkInfo" id="1">
        //	    </Request>
        //    </SSCP>
        public uint SscpReqGetNetworkInfo(uint nRequesterId)
        {
            //cmd name
            string strCmdName = "GetNetworkInfo";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Carries no payload. The element from GetDefaultSSCPXmlDoc is sent as is, for example
            // <Request name="GetNetworkInfo" id="3" />.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                string strXml = oResultDoc.OuterXml;
				
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion
                

                SSCPPSSession.RequestSend((int)Cmds.SSCP_GetNetworkInfo, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //set system info 
        //	<SSCP>
        //      <Request name="SetSystemInfo" id="1">
        //         <Info s =”on”/> 
        //         <UMS smtpI = "" smtpP = "25" ea = ""/>
        //      </Request>
        //    </SSCP>
        public uint SscpReqSetSystemInfo(string sStatus, string sSMTPIp, int nSMTPPort, string sEmailAccount, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "SetSystemInfo";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Writes two sibling elements under the request in a fixed order: Info, then UMS.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Info");

                // sStatus is written verbatim into s, and no set of allowed values is checked.
                oAttr = oResultDoc.CreateAttribute("s");
                oAttr.Value = sStatus;
                oElement.Attributes.Append(oAttr);


                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                oElement = oResultDoc.CreateElement("UMS");

                oAttr = oResultDoc.CreateAttribute("smtpI");
                oAttr.Value = sSMTPIp;
                oElement.Attributes.Append(oAttr);

                oAttr = oResultDoc.CreateAttribute("smtpP");
                // The int port is formatted in decimal, so 25 becomes smtpP="25".
                oAttr.Value = nSMTPPort.ToString();
                oElement.Attributes.Append(oAttr);

                oAttr = oResultDoc.CreateAttribute("ea");
                oAttr.Value = sEmailAccount;
                oElement.Attributes.Append(oAttr);

                // Appended after Info, so UMS is the request's second child.
                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                string strXml = oResultDoc.OuterXml;
				
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                SSCPPSSession.RequestSend((int)Cmds.SSCP_SetSystemInfo, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //
        //    <SSCP>
        //    	<Request name="OperateMailBox" id="1">
        //		    <Type v="">
        //            </Type>
        //            <MailBox ai="">
        //            </MailBox>
        //            <Target ai="">
        //            </Target>
        //            <Page tp="" cp="" />
        //	    </Request>
        //    </SSCP>
        public uint SscpReqOperateMailBox(int nMessageType, ArrayList oParams, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "OperateMailBox";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Encodes a mailbox operation whose payload depends on nMessageType. oParams is read
            // only by position, so the caller must supply enough entries for the chosen type.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Type");

                oAttr = oResultDoc.CreateAttribute("v");
                oAttr.Value = nMessageType.ToString();
                oElement.Attributes.Append(oAttr);

                // Type is always the first child. Codes the switch does not handle send Type
                // alone.
                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                // Entries needed per type: 1, 2, 4 and 6 use [0]; 3 uses [0]; 5 uses [0] and [1];
                // 7 uses [0], [1] and [2]. A shorter list throws ArgumentOutOfRangeException and a
                // null entry throws NullReferenceException, and the catch rethrows both.
                switch (nMessageType)
                {
                    case (int)TYP_OPERATE_MAILBOX_TYPE.CREATE_MAILBOX:
                    case (int)TYP_OPERATE_MAILBOX_TYPE.DELETE_MAILBOX:
                    case (int)TYP_OPERATE_MAILBOX_TYPE.GET_MAILBOX:
                    case (int)TYP_OPERATE_MAILBOX_TYPE.CHECK_MAILBOX:
                        oElement = oResultDoc.CreateElement("MailBox");

                        oAttr = oResultDoc.CreateAttribute("ai");
                        oAttr.Value = oParams[0].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                    // Search writes qu in place of ai on the same MailBox element.
                    case (int)TYP_OPERATE_MAILBOX_TYPE.SEARCH_MAILBOX:
                        oElement = oResultDoc.CreateElement("MailBox");

                        oAttr = oResultDoc.CreateAttribute("qu");
                        oAttr.Value = oParams[0].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                    // Writes MailBox and then Target, each with ai. Params {"a", "b"} give
                    // <MailBox ai="a" /><Target ai="b" />.
                    case (int)TYP_OPERATE_MAILBOX_TYPE.MODIFY_MAILBOX:
                        oElement = oResultDoc.CreateElement("MailBox");

                        oAttr = oResultDoc.CreateAttribute("ai");
                        oAttr.Value = oParams[0].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                        oElement = oResultDoc.CreateElement("Target");

                        oAttr = oResultDoc.CreateAttribute("ai");
                        oAttr.Value = oParams[1].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                    // Page is built and appended before MailBox. Params {10, 2, "a"} give <Page
                    // tp="10" cp="2" /><MailBox ai="a" />.
                    case (int)TYP_OPERATE_MAILBOX_TYPE.GET_MAILBOX_LIST:
                        oElement = oResultDoc.CreateElement("Page");

                        oAttr = oResultDoc.CreateAttribute("tp");
                        oAttr.Value = oParams[0].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("cp");
                        oAttr.Value = oParams[1].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                        oElement = oResultDoc.CreateElement("MailBox");

                        oAttr = oResultDoc.CreateAttribute("ai");
                        oAttr.Value = oParams[2].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                }

                string strXml = oResultDoc.OuterXml;
				
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // Sent the same way whether or not the switch added anything after Type.
                SSCPPSSession.RequestSend((int)Cmds.SSCP_OperateMailBox, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //
        // <SSCP>
        //    <Request name="OperateMail" id="1">
        //        <Type v="1"/>
        //        <Mail ai="" d="default" />
        //    </Request>
        //  </SSCP>

        // <SSCP> 
        //<Request name="OperateMail" id="40">
        //  <Type v="2">
        //  </Type> 
        //  <Mail ai="" d="default" id="1120060505T131037">
        //   </Mail>
        //   <Target ai="" d="default">
        //   </Target>
        //  </Request>
        // </SSCP>

        //<SSCP>
        //	    <Request name="OperateMail" id="34">
        //		    <Type v="3">
        //            </Type>
        //            <Mail o="mailboxOwner" ai="" d="default" id="1120045241T153328" st="testsubject" et="testbody">
        //            </Mail>
        //	    </Request>
        //    </SSCP>
        public uint SscpReqOperateMail(int nMessageType, ArrayList oParams, uint nRequesterId)
        {
            //cmd name
            string strCmdName = "OperateMail";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Encodes a mail operation. Like SscpReqOperateMailBox, it reads oParams by position
            // and sends only Type for codes outside the switch.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.REQUEST);

                XmlElement oElement = null;
                XmlAttribute oAttr = null;
                //add child elements to request elem
                oElement = oResultDoc.CreateElement("Type");

                oAttr = oResultDoc.CreateAttribute("v");
                oAttr.Value = nMessageType.ToString();
                oElement.Attributes.Append(oAttr);

                oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                switch (nMessageType)
                {
                    // Create reads two entries, [0] into ai and [1] into d. {"100", "default"}
                    // gives <Mail ai="100" d="default" />.
                    case (int)TYP_OPERATE_MAIL_TYPE.CREATE_MAIL:
                        oElement = oResultDoc.CreateElement("Mail");

                        oAttr = oResultDoc.CreateAttribute("ai");
                        oAttr.Value = oParams[0].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("d");
                        oAttr.Value = oParams[1].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                    // Forward reads four entries out of sequence. Mail gets ai from [0], d from
                    // [2] and id from [1], serialized in that order. Target takes ai from [0]
                    // again and d from [3], so both elements always share the same ai.
                    case (int)TYP_OPERATE_MAIL_TYPE.FORWARD_MAIL:
                        oElement = oResultDoc.CreateElement("Mail");

                        oAttr = oResultDoc.CreateAttribute("ai");
                        oAttr.Value = oParams[0].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("d");
                        oAttr.Value = oParams[2].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("id");
                        oAttr.Value = oParams[1].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);

                        oElement = oResultDoc.CreateElement("Target");

                        oAttr = oResultDoc.CreateAttribute("ai");
                        oAttr.Value = oParams[0].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("d");
                        oAttr.Value = oParams[3].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                    // Modify reads six entries in sequence: o [0], ai [1], d [2], id [3], st [4],
                    // et [5]. A list shorter than six throws before anything is sent.
                    case (int)TYP_OPERATE_MAIL_TYPE.MODIFY_MAIL:
                        oElement = oResultDoc.CreateElement("Mail");

                        oAttr = oResultDoc.CreateAttribute("o");
                        oAttr.Value = oParams[0].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("ai");
                        oAttr.Value = oParams[1].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("d");
                        oAttr.Value = oParams[2].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("id");
                        oAttr.Value = oParams[3].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("st");
                        oAttr.Value = oParams[4].ToString();
                        oElement.Attributes.Append(oAttr);

                        oAttr = oResultDoc.CreateAttribute("et");
                        oAttr.Value = oParams[5].ToString();
                        oElement.Attributes.Append(oAttr);

                        oResultDoc.DocumentElement.FirstChild.AppendChild(oElement);
                        break;
                }

                string strXml = oResultDoc.OuterXml;
				
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                // This is reached only after every required oParams entry has been read
                // successfully.
                SSCPPSSession.RequestSend((int)Cmds.SSCP_OperateMail, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }

        //////////////////////////////////////////////////////////////////
        //  UMS notify 
        //
        //    <SSCP>
        //        <Notify name="UpdateUMSNotify">
        //        </Notify>
        //    </SSCP>
        public uint SscpReqUpdateUMSNotify(uint nRequesterId)
        {
            //cmd name
            string strCmdName = "UpdateUMSNotify";

            //create msg key
            uint nMsgId = m_oSSCPSession.m_oPSMessageKeyManager.getMsgKey();

            // Sends a bare <Notify name="UpdateUMSNotify" /> with no id and no children. It still
            // records the requester under the new key and passes that key to RequestSend.
            try
            {
                //add Requester
                weltedex.sscp.manager.RequestMsg oRequester = new weltedex.sscp.manager.RequestMsg(strCmdName, nMsgId, nRequesterId, null);
                m_oSSCPSession.m_oPSMessageKeyManager.addRequester(nMsgId, oRequester);

                //create request doc
                XmlDocument oResultDoc = GetDefaultSSCPXmlDoc(strCmdName, nMsgId, CommandType.NOTIFY);

                string strXml = oResultDoc.OuterXml;
				
				#region debug
                System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + strCmdName);
                System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + strXml);
                #endregion

                SSCPPSSession.RequestSend((int)Cmds.SSCP_UpdateUMSNotify, nMsgId, 0, 0, strXml);
            }
            catch (Exception e)
            {
                throw e;
            }

            return nMsgId;
        }
    }

    /// <summary>
    /// Mutable holder for FTP connection settings. The constructor sets all five values, and each
    /// property reads or replaces one of them without validation.
    /// </summary>
    public class FTPInfo
    {
        private string m_sFTPIp;
        private int m_nFTPPort;
        private string m_sId;
        private string m_sPwd;
        /// <summary>
        /// Stored as given, since this class opens no connection itself.
        /// </summary>
        private bool m_bPassive;

        public FTPInfo(string sFTPIp, int nFTPPort, string sFTPId, string sFTPPwd, bool bPassive)
        {
            m_sFTPIp = sFTPIp;
            m_nFTPPort = nFTPPort;
            m_sId = sFTPId;
            m_sPwd = sFTPPwd;
            m_bPassive = bPassive;
        }

        public string FTPIp
        {
            get { return m_sFTPIp; }
            set { m_sFTPIp = value; }
        }

        public int FTPPort
        {
            get { return m_nFTPPort; }
            set { m_nFTPPort = value; }
        }

        public string FTPId
        {
            get { return m_sId; }
            set { m_sId = value; }
        }

        public string FTPPwd
        {
            get { return m_sPwd; }
            set { m_sPwd = value; }
        }

        public bool FTPPassive
        {
            get { return m_bPassive; }
            set { m_bPassive = value; }
        }
    }
    // Type codes of the requests above, as SscpProvider, SscpMediaProvider and SscpUmsProvider send them.
    public enum TYP_INIT_TYPE
    {
        /// <summary>
        /// The only member. Both SSCPBinding and SSCPUnBinding send its value, 8.
        /// </summary>
        INIT_CM_RCM_MGW_RM = 8
    }

    /// <summary>
    /// Values are tested in SscpReqChangeMediaServiceNotify. No member has the value 3, so a type
    /// of 3 gets no address element there.
    /// </summary>
    public enum TYP_MEDIA_TYPE
    {
        MEDIA_IVR = 1,
        MEDIA_AnnIvrMoh = 2,
        MEDIA_MOH = 4,
        MEDIA_DEFAULT_ANNOUN = 5,
        MEDIA_MOH_LOGO = 6,
        MEDIA_BUSY_TONE = 7,
        MEDIA_RBT = 8,
        MEDIA_AnnIvr = 9
    }

    /// <summary>
    /// These codes are written to Type v and switched on in SscpReqOperateMailBox, where each of
    /// the seven members has a case.
    /// </summary>
    public enum TYP_OPERATE_MAILBOX_TYPE
    {
        CREATE_MAILBOX = 1,
        DELETE_MAILBOX = 2,
        SEARCH_MAILBOX = 3,
        GET_MAILBOX = 4,
        MODIFY_MAILBOX = 5,
        CHECK_MAILBOX = 6,
        GET_MAILBOX_LIST = 7
    }

    /// <summary>
    /// These codes are switched on in SscpReqOperateMail. Any other integer produces a message
    /// containing only the Type element.
    /// </summary>
    public enum TYP_OPERATE_MAIL_TYPE
    {
        CREATE_MAIL = 1,
        FORWARD_MAIL = 2,
        MODIFY_MAIL = 3
    }
}
