/*
 * Turns XML messages from the SSCP peer into result objects and hands them to the session's event
 * manager. XmlParsing walks each child of the document root: a Response child is routed by its
 * name attribute to a dedicated parser or to parseCommonContent, a Notify child goes to the notify
 * parsers, and each non-null result gets the port stamped on it and is queued through
 * PSEventManager.addSessionEvent. The per-message parsers share one pattern: read name and id,
 * create a typed result, scan child elements, and stop early when a Result id is neither 0 nor 7.
 * Each parser catches its own exceptions and returns null, which the caller skips. The TRACE and
 * DEBUG defines make every Trace and Debug write in this file compile in any build configuration.
 */
#define TRACE
#define DEBUG

using System;
using System.Collections;
using System.Diagnostics;
using System.Xml;

using weltedex.sscp.manager;

namespace weltedex.sscp.adaptor
{
	/// <summary>
	/// Stateless apart from the session reference, so one instance can parse any number of messages
	/// for that session; the parse methods write no instance fields of their own.
	/// </summary>
	public class XmlPSAdaptor
	{
		/// <summary>
		/// Session this adaptor reports to: its debug method receives logged exceptions, and its
		/// PSEventManager receives every parsed Response and Notify event from XmlParsing.
		/// </summary>
		private SSCPPSSession m_oSSCPPSSession; 

        #region Constructor Methods
        /// <summary>
        /// Stores the session without a null check; a null session only fails later, when
        /// XmlParsing dispatches an event or a catch block calls debug.
        /// </summary>
        public XmlPSAdaptor(SSCPPSSession oSSCPPSSession)
        {
            this.m_oSSCPPSSession = oSSCPPSSession;
        }

        #endregion

        #region Xml Parcing Methods
        /// <summary>
        /// Parses one XML message whose root may hold several Response or Notify children, and
        /// queues one event per child that yields a result. sSessionIp and nSscpPort are not read
        /// from the XML; they are passed through to every queued event, and the port is also copied
        /// into each result's BindPort. Because the try wraps the whole loop, an exception on any
        /// child ends processing of the remaining children and is only logged, never rethrown to
        /// the caller.
        /// </summary>
        public void XmlParsing(string sXml, string sSessionIp, int nSscpPort)
        {
            try
            {
                XmlDocument oXmlDocument = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the
                // message refers to, so parsing depends only on the string itself.
                oXmlDocument.XmlResolver = null;
                // Malformed XML throws here and goes straight to the catch below, so nothing is
                // queued for that message.
                oXmlDocument.LoadXml(sXml);

                XmlNode oXmlNode = null;
                XmlNodeList oXmlNodeList = oXmlDocument.DocumentElement.ChildNodes;

                // Children are visited in document order, so events are queued in the same order
                // as the elements appear in the message.
                for (int i = 0; i < oXmlNodeList.Count; ++i)
                {
                    oXmlNode = oXmlNodeList[i];

                    string sNodeName = oXmlNode.Name;

                    // These are reset for every child so one child's command, id or result cannot
                    // leak into the next iteration.
                    object oResult = null;
                    string sNotifyName = string.Empty;
                    // Stays 0 for Notify children, which carry no id; only the Response branch
                    // overwrites it from the id attribute.
                    uint nEventId = 0;
                    // Placeholder only; every path that reaches addSessionEvent assigns eCommand
                    // first.
                    Cmds eCommand = Cmds.SSCP_Login;

                    // CompareTo with 0 is an exact, case-sensitive match, so "response" in lower
                    // case falls through to the last else branch.
                    if (sNodeName.CompareTo("Response") == 0)
                    {
                        // Both attributes are required: a missing one yields a null attribute and
                        // a NullReferenceException, and an id that is negative or not an integer
                        // makes uint.Parse throw, ending the whole message.
                        sNotifyName = oXmlNode.Attributes["name"].Value;
                        nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

                        // Names with a dedicated parser are checked first; each parser re-reads
                        // name and id from the same node, so the values read above are used only
                        // for routing and for the event id.
                        if (sNotifyName.CompareTo("SSCPBinding") == 0)
                        {
                            eCommand = Cmds.SSCP_Binding;
                            oResult = SSCPBindingXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("SSCPUnBinding") == 0)
                        {
                            eCommand = Cmds.SSCP_UnBinding;
                            oResult = SSCPUnBindingXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("ReadySendFile") == 0)
                        {
                            eCommand = Cmds.SSCP_ReadySendFile;
                            oResult = ReadySendFileXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("CompleteSendFile") == 0)
                        {
                            eCommand = Cmds.SSCP_CompleteSendFile;
                            oResult = CompleteSendFileXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("DeleteMediaServiceFile") == 0)
                        {
                            eCommand = Cmds.SSCP_DeleteMediaServiceFile;
                            oResult = DeleteMSFileXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("GetUploadingSessionSize") == 0)
                        {
                            eCommand = Cmds.SSCP_GetUploadingSessionSize;
                            oResult = GetUploadSessionSizeXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("GetMediaSessionSize") == 0)
                        {
                            eCommand = Cmds.SSCP_GetMediaSessionSize;
                            oResult = GetMediaSessionSizeXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("GetSystemInfo") == 0)
                        {
                            eCommand = Cmds.SSCP_GetSystemInfo;
                            oResult = GetSystemInfoXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("GetNetworkInfo") == 0)
                        {
                            eCommand = Cmds.SSCP_GetNetworkInfo;
                            oResult = GetNetworkInfoXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("GetMediaSessionInfo") == 0)
                        {
                            eCommand = Cmds.SSCP_GetMediaSessionInfo;
                            oResult = GetMediaSessionInfoXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("SetSystemInfo") == 0)
                        {
                            eCommand = Cmds.SSCP_SetSystemInfo;
                            // SetSystemInfo carries only a Result, so its parser returns a plain
                            // SSCPResult.
                            oResult = GetSetSystemInfoXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("OperateMailBox") == 0)
                        {
                            eCommand = Cmds.SSCP_OperateMailBox;
                            oResult = GetOperatingMailBoxXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("OperateMail") == 0)
                        {
                            eCommand = Cmds.SSCP_OperateMail;
                            oResult = GetOperatingMailXmlParsing(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("CLI") == 0)
                        {
                            // CLI goes through parseCommonContent, which builds an SscpCliResult
                            // and copies the CLIResult text into it.
                            eCommand = Cmds.SSCP_CLI;
                            oResult = parseCommonContent(oXmlNode);
                        }
                        else if (sNotifyName.CompareTo("OperateFile") == 0)
                        {
                            eCommand = Cmds.SSCP_OperateFile;
                            oResult = GetOperatingFileXmlParsing(oXmlNode);
                        }
                        else
                        {
                            // Any other name is mapped by convention to the enum member "SSCP_" +
                            // name, e.g. name "Reboot" gives the member SSCP_Reboot. A name with
                            // no matching member makes Enum.Parse throw ArgumentException, which
                            // the outer catch logs, and the remaining children are then skipped.
                            eCommand = (Cmds)Enum.Parse(typeof(Cmds), "SSCP_" + sNotifyName);
                            oResult = parseCommonContent(oXmlNode);
                        }
                        // Parsers return null after their own caught failure; such a child is
                        // skipped silently and no event is queued for it.
                        if (oResult == null)
                            continue;
                        ((SSCPResult)oResult).BindPort = nSscpPort;
                        // Response events carry the id from the message, so the event manager
                        // receives the same id the peer put on the reply.
                        m_oSSCPPSSession.PSEventManager.addSessionEvent((int)eCommand, (int)CommandType.RESPONSE, nEventId, 0, oResult, sSessionIp, nSscpPort);
                    }
                    else if (sNodeName.CompareTo("Notify") == 0)
                    {
                        // Notify children need only a name; no id is read, so nEventId stays 0 for
                        // the event.
                        m_nTerget = 0;
                        sNotifyName = oXmlNode.Attributes["name"].Value;
                        // Only two notify names are handled. Any other name leaves oResult null,
                        // so the continue below drops it without an event.
                        switch (sNotifyName)
                        {
                            case "CompleteUploadNotify":
                                eCommand = Cmds.SSCP_CompleteUploadNotify;
                                oResult = CompleteUploadNotifyXmlParsing(oXmlNode);
                                break;
                            case "Alarm":
                                eCommand = Cmds.SSCP_ALARM;
                                // Alarm notifications are not parsed here; the whole node is
                                // handed to the AlarmResult constructor.
                                oResult = new AlarmResult(sNotifyName, oXmlNode);
                                break;
                        }
                        if (oResult == null)
                            continue;
                        ((SSCPResult)oResult).BindPort = nSscpPort;
                        // Queued as NOTIFY with event id 0, unlike Response events, which carry
                        // the id from the message.
                        m_oSSCPPSSession.PSEventManager.addSessionEvent((int)eCommand, (int)CommandType.NOTIFY, nEventId, 0, oResult, sSessionIp, nSscpPort);
                    }
                    else
                    {
                        // Any child that is neither Response nor Notify produces no event; only
                        // its name attribute is read.
                        m_nTerget = 0;
                        sNotifyName = oXmlNode.Attributes["name"].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, to the trace output and to the session's debug log;
                // the caller gets no signal that the message was not fully processed.
                Trace.WriteLine(ex.StackTrace);

                m_oSSCPPSSession.debug(ex.ToString());
            }
        }

        /// <summary>
        /// Synchronous alternative to XmlParsing: parses only the first child of the root, through
        /// parseCommonContent, and returns the result instead of queuing an event. Extra children
        /// after the first are ignored. The result can be null when parseCommonContent catches a
        /// failure of its own.
        /// </summary>
        public SSCPResult parseSscpContent(string sXml, string sSessionIp)
        {
            try
            {
                XmlDocument oXmlDocument = new XmlDocument();
                oXmlDocument.XmlResolver = null;
                oXmlDocument.LoadXml(sXml);

                //루트 하나만 가져 와서 공통 Parasing
                XmlNodeList list = oXmlDocument.DocumentElement.ChildNodes;

                // A root with no children means there is nothing to parse, so an exception
                // carrying the raw XML is thrown, logged below and passed on to the caller.
                if (list.Count > 0)
                {
                    XmlNode oChildNode = list[0];
                    return parseCommonContent(oChildNode);
                }

                throw new Exception("[sscp] xml content not found! : " + sXml);

            }
            catch (Exception e)
            {
                m_oSSCPPSSession.debug(e.ToString());

                // Unlike XmlParsing, this method reports failures to the caller after logging
                // them.
                throw e;
            }
        }

        /// <summary>
        /// Builds an SSCPBinding from Result, FTP and Info children. The FTP child supplies ip,
        /// port, id and pwd, and the Info child supplies ldapIp. A child with any other name is
        /// ignored.
        /// </summary>
        public object SSCPBindingXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPBinding oBind = new SSCPBinding(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						// Result ids 0 and 7 let the scan continue; any other id returns at once.
						// For example, with id 3 before the FTP child, the FTP fields are never
						// filled. A Result placed after the FTP child does not undo fields already
						// read.
						oBind.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oBind.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oBind.ResultId != 0 && oBind.ResultId != 7)
							return oBind;
					}
					else if(oXmlCNode.Name.CompareTo("FTP") == 0)
					{
						oBind.FTPIp = oXmlCNode.Attributes["ip"].Value;
						// A port value that is not an integer throws, and the catch below then
						// returns null, so the whole binding result is dropped.
						oBind.FTPPort = int.Parse(oXmlCNode.Attributes["port"].Value);
						oBind.FTPId = oXmlCNode.Attributes["id"].Value;
						oBind.FTPPwd = oXmlCNode.Attributes["pwd"].Value;
					}
					else if(oXmlCNode.Name.CompareTo("Info") == 0)
					{
						oBind.LdapIp = oXmlCNode.Attributes["ldapIp"].Value;
					}
				}
				
				return oBind;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				// Logs only the node name, not the full XML that the other parsers log.
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.Name);
				
				return null;
			}
		}

		/// <summary>
		/// Reads only the Result child; the returned SSCPResult carries the method name, event id,
		/// result id and result name.
		/// </summary>
		public object SSCPUnBindingXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPResult oResult = new SSCPResult(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}

		/// <summary>
		/// Builds an SSCPReadySendFile; the Session child supplies the session id, the upload path
		/// and the file identifier taken from the fileId attribute.
		/// </summary>
		public object ReadySendFileXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPReadySendFile oResult = new SSCPReadySendFile(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
					else if(oXmlCNode.Name.CompareTo("Session") == 0)
					{
						// All three Session attributes are required; one missing attribute makes
						// the method return null rather than a partly filled result.
						oResult.SessionID = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.UploadPath = oXmlCNode.Attributes["path"].Value;
						oResult.UUID = oXmlCNode.Attributes["fileId"].Value;
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}

		/// <summary>
		/// Like ReadySendFile, but only the session id is taken from the Session child.
		/// </summary>
		public object CompleteSendFileXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPCompleteSendFile oResult = new SSCPCompleteSendFile(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
					else if(oXmlCNode.Name.CompareTo("Session") == 0)
					{
						oResult.SessionID = int.Parse(oXmlCNode.Attributes["id"].Value);
					}
				}
				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);
				
				return null;
			}
		}

		/// <summary>
		/// Fills an SSCPGetMediaSessionSize from the Info child. Only type is required; each count
		/// attribute is optional.
		/// </summary>
		public object GetMediaSessionSizeXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPGetMediaSessionSize oResult = new SSCPGetMediaSessionSize(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
					else if(oXmlCNode.Name.CompareTo("Info") == 0)
					{
						// A missing type attribute throws and the method returns null, while the
						// optional attributes below cannot fail by being absent.
						oResult.MediaType = int.Parse(oXmlCNode.Attributes["type"].Value);
						XmlAttribute oAttr;
						
						oAttr = oXmlCNode.Attributes.GetNamedItem("rbt") as XmlAttribute;
						// An absent or empty attribute leaves the property at whatever value the
						// result class starts with, so rbt="" is treated as not sent instead of
						// failing in int.Parse.
						if(oAttr != null && oAttr.Value.Length > 0)
							oResult.RBTCount = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("moh") as XmlAttribute;
						if(oAttr != null && oAttr.Value.Length > 0)
							oResult.MoHCount = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("cid") as XmlAttribute;
						if(oAttr != null && oAttr.Value.Length > 0)
							oResult.CIDCount = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("announ") as XmlAttribute;
						if(oAttr != null && oAttr.Value.Length > 0)
							oResult.AnnoCount = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("ums") as XmlAttribute;
						if(oAttr != null && oAttr.Value.Length > 0)
							oResult.UMSCount = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("callc") as XmlAttribute;
						if(oAttr != null && oAttr.Value.Length > 0)
							oResult.CallCount = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("totalms") as XmlAttribute;
						if(oAttr != null && oAttr.Value.Length > 0)
							oResult.TotalMediaSessionSize = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("recMx") as XmlAttribute;
						if(oAttr != null && oAttr.Value.Length > 0)
							oResult.MaxLicenseSize = int.Parse(oAttr.Value);
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}

		/// <summary>
		/// Reuses SSCPGetMediaSessionSize as its result type, but every count attribute is
		/// mandatory here. A missing one makes the method return null.
		/// </summary>
		public object GetUploadSessionSizeXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPGetMediaSessionSize oResult = new SSCPGetMediaSessionSize(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
					else if(oXmlCNode.Name.CompareTo("Info") == 0)
					{
						oResult.MediaType = int.Parse(oXmlCNode.Attributes["type"].Value);
						oResult.RBTCount = int.Parse(oXmlCNode.Attributes["rbt"].Value);
						oResult.MoHCount = int.Parse(oXmlCNode.Attributes["moh"].Value);
						oResult.CIDCount = int.Parse(oXmlCNode.Attributes["cid"].Value);
						oResult.AnnoCount = int.Parse(oXmlCNode.Attributes["announ"].Value);
						// announP is read only for media types 1 and 5. For other types it may be
						// absent, and Anno_PackageCount stays unset.
						if(oResult.MediaType == 1 ||
							oResult.MediaType == 5)
						{
							oResult.Anno_PackageCount = int.Parse(oXmlCNode.Attributes["announP"].Value);
						}
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);
				
				return null;
			}
		}

		/// <summary>
		/// Builds an SSCPNetworkInfo: the Network child gives overall speed, receive and send
		/// values, and each Interface child adds one per-device entry.
		/// </summary>
		public object GetNetworkInfoXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPNetworkInfo oResult = new SSCPNetworkInfo(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
					else if(oXmlCNode.Name.CompareTo("Network") == 0)
					{
						oResult.Speed = int.Parse(oXmlCNode.Attributes["sp"].Value);
						oResult.Receive = int.Parse(oXmlCNode.Attributes["recv"].Value);
						oResult.Send = int.Parse(oXmlCNode.Attributes["send"].Value);
					}
					else if(oXmlCNode.Name.CompareTo("Interface") == 0)
					{
						// All five Interface attributes are required; one bad or missing value
						// discards the whole network result, not just that interface.
						NetworkClass oClass = new NetworkClass();
						oClass.Speed = int.Parse(oXmlCNode.Attributes["sp"].Value);
						oClass.Device = oXmlCNode.Attributes["dev"].Value;
						oClass.Total = int.Parse(oXmlCNode.Attributes["total"].Value);
						oClass.Receive = int.Parse(oXmlCNode.Attributes["recv"].Value);
						oClass.Send = int.Parse(oXmlCNode.Attributes["send"].Value);

						// Entries are keyed by the dev attribute, so each interface is looked up
						// by its device name.
						oResult.NetworkList.Add(oClass.Device, oClass);
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}

		/// <summary>
		/// Builds a paged SSCPGetMediaSessionInfo: each MS child becomes one SessionClass and is
		/// placed in a list chosen by its media type.
		/// </summary>
		public object GetMediaSessionInfoXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPGetMediaSessionInfo oResult = new SSCPGetMediaSessionInfo(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						// tp and cp are read before the result id is checked, so even a failure
						// Result must carry both paging attributes, or the method returns null.
						oResult.TotalPage = int.Parse(oXmlCNode.Attributes["tp"].Value);
						oResult.CurrentPage = int.Parse(oXmlCNode.Attributes["cp"].Value);
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
					else if(oXmlCNode.Name.CompareTo("MS") == 0)
					{
						// Every MS attribute is optional, so a session row with only some fields
						// present is still added. A present but non-numeric value for a numeric
						// field still throws and discards the whole result.
						XmlAttribute oAttr = null;
						SessionClass oClass = new SessionClass();
						oAttr = oXmlCNode.Attributes.GetNamedItem("t") as XmlAttribute;
						if(oAttr != null)
							oClass.MediaType = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("m") as XmlAttribute;
						if(oAttr != null)
							oClass.MacAddress = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("p") as XmlAttribute;
						if(oAttr != null)
							oClass.Partition = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("dIp") as XmlAttribute;
						if(oAttr != null)
							oClass.DestIpAddress = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("dap") as XmlAttribute;
						if(oAttr != null)
							oClass.DestAudioPort = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("dvp") as XmlAttribute;
						if(oAttr != null)
							oClass.DestVideoPort = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("ai") as XmlAttribute;
						if(oAttr != null)
							oClass.AnnoId = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("l") as XmlAttribute;
						if(oAttr != null)
							oClass.Language = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("fn") as XmlAttribute;
						if(oAttr != null)
							oClass.FileName = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("ss") as XmlAttribute;
						if(oAttr != null)
							oClass.StreamingStatus = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("startT") as XmlAttribute;
						if(oAttr != null)
							oClass.StartTime = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("ac") as XmlAttribute;
						if(oAttr != null)
							oClass.AudioCodec = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("vc") as XmlAttribute;
						if(oAttr != null)
							oClass.VideoCodec = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("sa") as XmlAttribute;
						if(oAttr != null)
							oClass.SrcAddress = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("da") as XmlAttribute;
						if(oAttr != null)
							oClass.DestAddress = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("su") as XmlAttribute;
						if(oAttr != null)
							oClass.SrcUser = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("du") as XmlAttribute;
						if(oAttr != null)
							oClass.DestUser = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("ip") as XmlAttribute;
						if(oAttr != null)
							oClass.IpAddress = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("lev") as XmlAttribute;
						if(oAttr != null)
							oClass.LeavingStatus = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("durT") as XmlAttribute;
						if(oAttr != null)
							oClass.Duration = int.Parse(oAttr.Value);
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("scen") as XmlAttribute;
						if(oAttr != null)
							oClass.ScenarioName = oAttr.Value;
						oAttr = null;
						oAttr = oXmlCNode.Attributes.GetNamedItem("id") as XmlAttribute;
                        if (oAttr != null)
                            oClass.Id = oAttr.Value;
						oAttr = null;

						//add Media Type
						if(oClass.MediaType == 3 ||
							oClass.MediaType == 6)
						{
							oResult.RBTList.Add(oClass);
						}
						else if(oClass.MediaType == 4 ||
							oClass.MediaType == 7)
						{
							oResult.MoHList.Add(oClass);
						}
						else if(oClass.MediaType == 8 ||
							oClass.MediaType == 9)
						{
							oResult.CIDList.Add(oClass);
						}
						else if(oClass.MediaType == 2 ||
							oClass.MediaType == 5)
						{
							oResult.AnnoList.Add(oClass);
						}
						else
						{
							oResult.UMSList.Add(oClass);
						}
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}

		/// <summary>
		/// Builds an SSCPGetSystemInfo from one Info child (CPU, memory, stream sizes and status)
		/// and any number of MHdd children, one disk entry each.
		/// </summary>
		public object GetSystemInfoXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPGetSystemInfo oResult = new SSCPGetSystemInfo(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
					else if(oXmlCNode.Name.CompareTo("Info") == 0)
					{
						// This inner try makes the CPU, memory and stream fields best effort. The
						// first failure silently skips the rest of this block; for example, a
						// missing umem leaves UsedMemory, FreeMemory and both stream sizes unset
						// while CPU and TotalMemory are kept.
						try
						{
							oResult.CPU = int.Parse(oXmlCNode.Attributes["cpu"].Value);
							oResult.TotalMemory = int.Parse(oXmlCNode.Attributes["tmem"].Value);
							oResult.UsedMemory = int.Parse(oXmlCNode.Attributes["umem"].Value);
							oResult.FreeMemory = int.Parse(oXmlCNode.Attributes["fmem"].Value);
							
							XmlAttribute oAttr;
							oAttr = oXmlCNode.Attributes.GetNamedItem("mss") as XmlAttribute;
							if(oAttr != null)
								oResult.MaxStreamSize = int.Parse(oAttr.Value);
							oAttr = null;
							oAttr = oXmlCNode.Attributes.GetNamedItem("css") as XmlAttribute;
							if(oAttr != null)
								oResult.CurrentStreamSize = int.Parse(oAttr.Value);
						}
						catch(Exception) {}
							
						// Status sits outside the inner try, so a missing or non-numeric s
						// attribute still makes the whole method return null.
						oResult.Status = int.Parse(oXmlCNode.Attributes["s"].Value);
					}
					else if(oXmlCNode.Name.CompareTo("MHdd") == 0)
					{
						// dev, mDir, t, u and f are all required; one bad disk entry discards the
						// entire system info result.
						HddClass oClass = new HddClass();
						oClass.Device = oXmlCNode.Attributes["dev"].Value;
						oClass.Dir = oXmlCNode.Attributes["mDir"].Value;
						oClass.TotalHdd = int.Parse(oXmlCNode.Attributes["t"].Value);
						oClass.UsedHdd = int.Parse(oXmlCNode.Attributes["u"].Value);
						oClass.FreeHdd = int.Parse(oXmlCNode.Attributes["f"].Value);

						oResult.HddList.Add(oClass);
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}

		/// <summary>
		/// Parses a paged mailbox reply. Unlike most parsers here, a non-success Result id does not
		/// stop the scan, so MailBox children are processed whatever the result id is.
		/// </summary>
		public object GetOperatingMailBoxXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPOperateMailBox oResult = new SSCPOperateMailBox(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				// nType starts at 0 and is set only by a Type child, so MailBox children that come
				// before the Type element match no branch below and are ignored.
				int nType = 0;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						oResult.TotalPage = int.Parse(oXmlCNode.Attributes["tp"].Value);
						oResult.CurrentPage = int.Parse(oXmlCNode.Attributes["cp"].Value);
					}
					else if(oXmlCNode.Name.CompareTo("Type") == 0)
					{
						nType = int.Parse(oXmlCNode.Attributes["v"].Value);
						oResult.MessageType = nType;
					}
					else if(oXmlCNode.Name.CompareTo("MailBox") == 0)
					{
						// For types 1, 7, 4 and 6 only the address id is kept, and each later
						// MailBox child overwrites it, so the last one wins.
						if(nType == 1 ||
							nType == 7 ||
							nType == 4 ||
							nType == 6)
						{
							oResult.AddressId = oXmlCNode.Attributes["ai"].Value;	
						}
						else if(nType == 3)
						{
							// Type 3 returns a list of full mailbox records; all twelve attributes
							// are required, and a missing one makes the method return null.
							MailBoxClass oClass = new MailBoxClass();
							oClass.AddressString = oXmlCNode.Attributes["a"].Value;
							oClass.AddressPoolId = oXmlCNode.Attributes["api"].Value;
							oClass.AddressId = oXmlCNode.Attributes["ai"].Value;
							oClass.PartitionId = oXmlCNode.Attributes["p"].Value;
							oClass.UserId = oXmlCNode.Attributes["u"].Value;
							oClass.InBox = int.Parse(oXmlCNode.Attributes["ic"].Value);
							oClass.OutBox = int.Parse(oXmlCNode.Attributes["oc"].Value);
							oClass.SaveBox = int.Parse(oXmlCNode.Attributes["sc"].Value);
							oClass.DeleteBox = int.Parse(oXmlCNode.Attributes["dc"].Value);
							oClass.Quota = int.Parse(oXmlCNode.Attributes["qt"].Value);
							oClass.UsedSpace = int.Parse(oXmlCNode.Attributes["us"].Value);
							oClass.Blocking = int.Parse(oXmlCNode.Attributes["b"].Value);

							oResult.MailBoxList.Add(oClass);
						}
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}

		/// <summary>
		/// Parses a paged mail reply; Mail children are turned into records only when the preceding
		/// Type element has the value 1.
		/// </summary>
		public object GetOperatingMailXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPOperateMail oResult = new SSCPOperateMail(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				int nType = 0;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						oResult.TotalPage = int.Parse(oXmlCNode.Attributes["tp"].Value);
						oResult.CurrentPage = int.Parse(oXmlCNode.Attributes["cp"].Value);
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
					else if(oXmlCNode.Name.CompareTo("Type") == 0)
					{
						nType = int.Parse(oXmlCNode.Attributes["v"].Value);
						oResult.MessageType = nType;
					}
					else if(oXmlCNode.Name.CompareTo("Mail") == 0)
					{
						// Any other type value, or a Mail child before the Type element while
						// nType is still 0, is skipped without error.
						if(nType == 1)
						{
							MailClass oClass = new MailClass();
							oClass.MailId = oXmlCNode.Attributes["mid"].Value;
							oClass.AddressString = oXmlCNode.Attributes["a"].Value;
							oClass.UserId = oXmlCNode.Attributes["u"].Value;
							// StartTime is parsed as an integer, so the t attribute must be
							// numeric rather than a formatted time.
							oClass.StartTime = int.Parse(oXmlCNode.Attributes["t"].Value);
							oClass.Duration = int.Parse(oXmlCNode.Attributes["d"].Value);
							oClass.Size = int.Parse(oXmlCNode.Attributes["s"].Value);
							oClass.Type = int.Parse(oXmlCNode.Attributes["mt"].Value);
							oClass.Read = int.Parse(oXmlCNode.Attributes["r"].Value);
							oClass.AudioCodec = int.Parse(oXmlCNode.Attributes["ac"].Value);
							oClass.VideoCodec = int.Parse(oXmlCNode.Attributes["vc"].Value);
							oClass.PartitionId = oXmlCNode.Attributes["p"].Value;

							oResult.MailList.Add(oClass);
						}
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}

		/// <summary>
		/// Parses a paged file-operation reply whose shape depends on the Type value: 2 gives
		/// address groups with nested files, 1 gives flat file records, and 3 gives a
		/// comma-separated id list.
		/// </summary>
		public object GetOperatingFileXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPOperateFile oResult = new SSCPOperateFile(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				int nType = 0;

				Trace.WriteLine("%%%%%%%%%%%%%%%%%%% oXmlNodeList.Count : " + oXmlCNodes.Count );
				
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					Trace.WriteLine("%%%%%%%%%%%%%%%%%%% oCurrXmlNode.Name : " + oXmlCNode.Name + ", i : " + i );
						
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						oResult.TotalPage = int.Parse(oXmlCNode.Attributes["tp"].Value);
						oResult.CurrentPage = int.Parse(oXmlCNode.Attributes["cp"].Value);
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
						{
							return oResult;
						}
					}
					else if(oXmlCNode.Name.CompareTo("Type") == 0)
					{
						nType = int.Parse(oXmlCNode.Attributes["v"].Value);
						oResult.MessageType = nType;
					}

					// The type branches run for every child, including the Result and Type
					// elements themselves, but those never match the Addr or File names, so only
					// later siblings of the Type element are collected.
					if(nType == 2)
					{
						if(oXmlCNode.Name.CompareTo("Addr") == 0)
						{
							string strAddrId = oXmlCNode.Attributes["id"].Value;
							XmlNodeList oFileList = oXmlCNode.ChildNodes;
							ArrayList oFileIDs = new ArrayList();
							// Only nested File elements are collected; other children of Addr are
							// skipped, and an Addr without File children still adds an address
							// entry with an empty id list.
							for(int j=0; j < oFileList.Count; ++j)
							{
								XmlNode oFileNode = oFileList[j];
								if(oFileNode.Name.CompareTo("File") == 0)
								{
									string strId = oFileNode.Attributes["id"].Value;
									string strAuth = oFileNode.Attributes["ac"].Value;
									// The ac attribute is split on commas into separate entries,
									// e.g. "r,w" gives two; an empty string gives one empty entry.
									string[] saAuth = strAuth.Split(',');
									
									MediaFileIdClass oFileId = new MediaFileIdClass(strId, saAuth);

									oFileIDs.Add(oFileId);
								}
							}

							MediaAddressClass oMediaAdd = new MediaAddressClass(strAddrId, oFileIDs);
							oResult.AddressList.Add(oMediaAdd);
						}
						// Under type 2, a File element directly below the reply is only traced and
						// not stored.
						if(oXmlCNode.Name.CompareTo("File") == 0)
						{
							Trace.WriteLine("D");
						}
					}
					else if(nType == 1)
					{
						if(oXmlCNode.Name.CompareTo("File") == 0)
						{
							string strId = oXmlCNode.Attributes["id"].Value;
							string strName = oXmlCNode.Attributes["n"].Value;
							string strPath = oXmlCNode.Attributes["p"].Value;

							MediaFileClass oMediaFile = new MediaFileClass(strId, strName, strPath);
							oResult.FileList.Add(oMediaFile);
						}
					}
					else if(nType == 3)
					{
						if(oXmlCNode.Name.CompareTo("File") == 0)
						{
							string strFileExst = oXmlCNode.Attributes["id"].Value;
							// Each comma-separated id becomes its own string entry in FileList,
							// e.g. "a,b,c" adds three. Under type 1 the same list receives
							// MediaFileClass objects instead of strings.
							string[] saFileExst = strFileExst.Split(',');

							for(int j = 0 ; j < saFileExst.Length ; j++)
							{
								oResult.FileList.Add(saFileExst[j].ToString());
							}
						}
					}
					
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}
		
		/// <summary>
		/// Result-only parser for the SetSystemInfo reply; it returns a plain SSCPResult with the
		/// result id and name.
		/// </summary>
		public object GetSetSystemInfoXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPResult oResult = new SSCPResult(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
				}

				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}
		
		/// <summary>
		/// Result-only parser for DeleteMediaServiceFile, the same as the unbinding and
		/// set-system-info parsers.
		/// </summary>
		public object DeleteMSFileXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

				SSCPResult oResult = new SSCPResult(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oResult.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oResult.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oResult.ResultId != 0 && oResult.ResultId != 7)
							return oResult;
					}
				}
				return oResult;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);

				return null;
			}
		}
		
		/// <summary>
		/// Parses the upload-complete notification: a Session child gives the session id, and a
		/// Package child gives the display text and path.
		/// </summary>
		public object CompleteUploadNotifyXmlParsing(XmlNode oXmlNode)
		{
			try
			{
				XmlNode oXmlCNode = null;
				XmlNodeList oXmlCNodes = null;

				string strMethodName = oXmlNode.Attributes["name"].Value;

				// Notify callback event number fixed set to 0
				uint nEventId = 0;
			
				SSCPCompleteUploadNotify oNotify = new SSCPCompleteUploadNotify(strMethodName, nEventId);
				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					oXmlCNode = oXmlCNodes[i];
					if(oXmlCNode.Name.CompareTo("Result") == 0)
					{
						oNotify.ResultId = int.Parse(oXmlCNode.Attributes["id"].Value);
						oNotify.ResultName = oXmlCNode.Attributes["name"].Value;
						if(oNotify.ResultId != 0 && oNotify.ResultId != 7)
							return oNotify;
					}
					else if(oXmlCNode.Name.CompareTo("Session") == 0)
					{
						oNotify.SessionID = int.Parse(oXmlCNode.Attributes["id"].Value);
					}
					else if(oXmlCNode.Name.CompareTo("Package") == 0)
					{
						// Both Package attributes are required; a missing one makes the method
						// return null, and XmlParsing then queues no notify event.
						oNotify.DisplayContent = oXmlCNode.Attributes["display"].Value;
						oNotify.AnnoPath = oXmlCNode.Attributes["path"].Value;
					}
				}

				return oNotify;
			}
			catch(Exception oException)
			{
				Debug.WriteLine(oException.StackTrace.ToString());
				Debug.WriteLine("====Xml Source===="+"\r\n"+oXmlNode.OuterXml);
				return null;
			}
		}	
		#endregion

		/// <summary>
		/// Generic parser used for CLI and for any Response name without a dedicated parser. It
		/// records the last Result element's id and name, and for CLI it also copies the text of a
		/// CLIResult element. On any failure it logs through the session and returns null.
		/// </summary>
		private SSCPResult parseCommonContent(XmlNode oXmlNode)
		{
			try
			{
				XmlElement oXmlCEle = null;
				XmlNodeList oXmlCNodes = null;

                string sMethodName = oXmlNode.Attributes["name"].Value;
				uint nEventId = uint.Parse(oXmlNode.Attributes["id"].Value);

                int nResultCode = 0;
                string sResultName = "";

				oXmlCNodes = oXmlNode.ChildNodes;
				for(int i=0; i < oXmlCNodes.Count; ++i)
				{
					// Every child is cast to XmlElement, so a comment or other non-element child
					// makes the cast throw, and the method returns null.
					oXmlCEle = (XmlElement)oXmlCNodes[i];
					// When several Result elements are present, the last one wins, because each
					// overwrites the values read before it.
					if(oXmlCEle.Name.CompareTo("Result") == 0)
					{
                        nResultCode = int.Parse(oXmlCEle.Attributes["id"].Value);
                        sResultName = oXmlCEle.Attributes["name"].Value;
					}
				}

                // After the loop oXmlCEle holds the last child. On success (code 0) with two or
                // more children, the second child is used instead. For example, [Result id=0,
                // CLIResult, Extra] picks CLIResult, while [Result id=5, CLIResult] keeps the last
                // child, which is also CLIResult.
                if (nResultCode == 0 && oXmlCNodes.Count > 1)
                {
                    oXmlCEle = (XmlElement)oXmlCNodes[1];
                }

				SSCPResult oResult = null;

				switch (sMethodName)
				{
					case "CLI":
						oResult = new SscpCliResult(sMethodName, nEventId);

                        // The text is copied only when the chosen element is named CLIResult;
                        // otherwise ResultText keeps its initial value. With no children, oXmlCEle
                        // is null and the null check skips the copy.
                        if (oXmlCEle != null && oXmlCEle.Name.CompareTo("CLIResult") == 0) 
                        {
                            ((SscpCliResult)oResult).ResultText = oXmlCEle.InnerText;
                        }

						break;
                    default:
						// Any name other than CLI gets a plain SSCPResult, which carries only the
						// method name, event id and result fields.
						oResult = new SSCPResult(sMethodName, nEventId);
						break;
				}

                // With no Result child, the result reports code 0 and an empty name, the same as a
                // success.
                oResult.ResultId = nResultCode;
                oResult.ResultName = sResultName;

				return oResult;
			}
			catch(Exception e)
			{
                m_oSSCPPSSession.debug(e.ToString());
			}

			return null;
		}

		private static int m_nTerget = 0;
	}
}
