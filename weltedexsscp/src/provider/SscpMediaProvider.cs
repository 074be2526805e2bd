/*
 * Builds XML request messages for media commands and sends them over the asynchronous SSCP session
 * inherited from SscpProvider. Each method follows the same sequence. Most first check that the
 * session exists and is connected. Each then takes a message key from the session's key manager,
 * registers a RequestMsg under that key, and asks getSscpDocument for a request document. It
 * appends command-specific elements under the root's first child and passes the serialized XML to
 * RequestSend with the matching Cmds code, then returns the key to the caller.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Xml;

using weltedex.sscp.manager;

namespace weltedex.sscp.provider
{
    /// <summary>
    /// Declares no fields of its own, so all session, host, port and counter state used below comes
    /// from SscpProvider.
    /// </summary>
    public class SscpMediaProvider : SscpProvider
    {
        /// <summary>
        /// Host and port go straight to the base constructor; the body adds nothing.
        /// </summary>
        public SscpMediaProvider(string sHost, int nPort)
            : base(sHost, nPort)
        {
        }

		//25.	(요구) 가입자 변경된 멀티미디어 서비스 설정을 SSCP에 통보
		public uint SscpReqChangeMediaServiceNotify(int nMediaServiceType, string sAddressString, uint nRequesterId)
		{
			// Sends a changed media service setting and returns the message key used for the
			// request. The same command name labels both the registered RequestMsg and the XML
			// header built by getSscpDocument.
			string sCommandName = "ChangeMediaServiceNotify";
			uint nRequestId;

			// Runs before any key is requested or any request is registered, so a missing or
			// disconnected session fails with nothing recorded in the key manager.
			if (m_oAsyncSscpSession == null || !m_oAsyncSscpSession.Connected)
			{
				throw new Exception("RBT server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
			}

			// Taken outside the try block. This one key is registered, written into the XML header
			// and passed to RequestSend, and it is also the return value.
			nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

			try
			{
				RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, nRequesterId,
				                                          null);

				// Registered before the XML is built or sent, so the key manager already holds the
				// request by the time RequestSend runs.
				m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId,
				                                                        oPSRequestMsg);

				XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

				XmlElement element = null;
				XmlAttribute att = null;

				// Every payload element is appended to doc.DocumentElement.FirstChild.
				// getSscpDocument must therefore return a root with at least one child, or
				// AppendChild is called on null and throws.
				element = doc.CreateElement("Info");
				att = doc.CreateAttribute("type");
				att.Value = nMediaServiceType.ToString();
				element.Attributes.Append(att);
				doc.DocumentElement.FirstChild.AppendChild(element);

				// Types 2 and 4 through 9 put sAddressString in an Addr v attribute, and type 1
				// puts it in Announ id. Any other value, such as 3 or 0, sends Info alone and
				// ignores sAddressString. Example: type 1 with "abc" appends Info type="1"
				// followed by Announ id="abc".
				if (nMediaServiceType == 2 ||
				    nMediaServiceType == 4 ||
				    nMediaServiceType == 5 ||
				    nMediaServiceType == 6 ||
				    nMediaServiceType == 7 ||
				    nMediaServiceType == 8 ||
				    nMediaServiceType == 9)
				{
					element = doc.CreateElement("Addr");
					att = doc.CreateAttribute("v");
					att.Value = sAddressString;
					element.Attributes.Append(att);
					doc.DocumentElement.FirstChild.AppendChild(element);
				}
				else if (nMediaServiceType == 1)
				{
					element = doc.CreateElement("Announ");
					att = doc.CreateAttribute("id");
					att.Value = sAddressString;
					element.Attributes.Append(att);
					doc.DocumentElement.FirstChild.AppendChild(element);
				}

				// Serialized once and reused for both the debug output and the send.
				// Debug.WriteLine only produces output in builds where DEBUG is defined.
				string sSscpXml = doc.OuterXml;

				System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
				System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" +
				                                   sSscpXml);

				// The two zero arguments are passed unchanged by every method in this class.
				m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_ChangeMediaServiceNotify,
												nRequestId,
				                                0,
				                                0,
				                                sSscpXml);
			}
			catch (Exception ex)
			{
				// Any failure while building or sending reaches the caller as the same exception
				// object. A request registered earlier stays registered under its key.
				throw ex;
			}

			return nRequestId;
		}
        
    //SSCP: media 업로드준비 요구
    public uint SscpReqReadySendFile(int nMediaServiceType, uint nRequesterId)
    {
        // Asks the server to prepare an upload for one media service type. The payload is a single
        // Upload element whose type attribute is nMediaServiceType.
        string sCommandName = "ReadySendFile";
        uint nRequestId;

        if (m_oAsyncSscpSession == null || !m_oAsyncSscpSession.Connected)
        {
            throw new Exception("RBT server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
        }

        nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();


        try
        {
            RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, nRequesterId, null);

            m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId, oPSRequestMsg);

            // getSscpDocument receives the same key and CommandType.REQUEST, so the XML header and
            // the registered RequestMsg describe the same request.
            XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

            XmlElement element = null;
            XmlAttribute att = null;

            element = doc.CreateElement("Upload");
            att = doc.CreateAttribute("type");
            att.Value = nMediaServiceType.ToString();
            element.Attributes.Append(att);
            doc.DocumentElement.FirstChild.AppendChild(element);

            string sSscpXml = doc.OuterXml;

            System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
            System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + sSscpXml);

            m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_ReadySendFile,
                                            nRequestId,											
                                            0,
                                            0,
                                            sSscpXml);
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return nRequestId;
    }   
    
    //SSCP: media 파일 제어
    public uint SscpReqOperateFile(int nMessageType, ArrayList oParams, uint nRequesterId)
    {
        // Sends a file operation whose payload depends on nMessageType. oParams is read by
        // position: index 0 becomes Page tp, index 1 becomes Page cp, and index 2 becomes the id
        // attribute.
        string sCommandName = "OperateFile";
        uint nRequestId;

        nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

        try
        {
            RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, nRequesterId, null);

            m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId, oPSRequestMsg);

            XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

            XmlElement element = null;
            XmlAttribute att = null;

            // Type is appended first, so it always precedes any Addr, File or Page element in the
            // output.
            XmlElement element_p = doc.CreateElement("Type");
            att = doc.CreateAttribute("v");
            att.Value = nMessageType.ToString();
            element_p.Attributes.Append(att);
            doc.DocumentElement.FirstChild.AppendChild(element_p);

            // Types 2 and 4 send Addr id plus Page, and type 3 sends File id plus Page. Any other
            // type sends Type alone and never reads oParams, which may then be empty or null. For
            // types 2, 3 and 4, oParams needs at least three entries, or the indexer throws
            // ArgumentOutOfRangeException, which is rethrown. Example: type 3 with {10, 1, "f"}
            // gives Type v="3", File id="f", Page tp="10" cp="1".
            if (nMessageType == 2 ||
                nMessageType == 4)
            {
                element = doc.CreateElement("Addr");
                att = doc.CreateAttribute("id");
                att.Value = oParams[2].ToString();
                element.Attributes.Append(att);
                doc.DocumentElement.FirstChild.AppendChild(element);

                element = doc.CreateElement("Page");
                att = doc.CreateAttribute("tp");
                att.Value = oParams[0].ToString();
                element.Attributes.Append(att);
                att = doc.CreateAttribute("cp");
                att.Value = oParams[1].ToString();
                element.Attributes.Append(att);
                doc.DocumentElement.FirstChild.AppendChild(element);
            }
            else if (nMessageType == 3)
            {
                // Same layout as the Addr branch, except that the identifying element is named
                // File.
                element = doc.CreateElement("File");
                att = doc.CreateAttribute("id");
                att.Value = oParams[2].ToString();
                element.Attributes.Append(att);
                doc.DocumentElement.FirstChild.AppendChild(element);

                element = doc.CreateElement("Page");
                att = doc.CreateAttribute("tp");
                att.Value = oParams[0].ToString();
                element.Attributes.Append(att);
                att = doc.CreateAttribute("cp");
                att.Value = oParams[1].ToString();
                element.Attributes.Append(att);
                doc.DocumentElement.FirstChild.AppendChild(element);
            }

            string sSscpXml = doc.OuterXml;

            System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
            System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + sSscpXml);

            m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_OperateFile,
                                            nRequestId,											
                                            0,
                                            0,
                                            sSscpXml);
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return nRequestId;
    }

    //10.	미디어 파일 삭제
    public uint SscpReqDeleteMediaFile(int nMediaServiceType, string sFileName, string sPath,
                                        string sVersion, string sLanguage, uint nRequesterId)
    {
        // Deletes a media file identified either by file name and path or by package version and
        // language, all inside one Info element.
        string sCommandName = "DeleteMediaServiceFile";
        uint nRequestId;

        if (m_oAsyncSscpSession == null || !m_oAsyncSscpSession.Connected)
        {
            throw new Exception("RBT server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
        }

        nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

        try
        {
            RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, nRequesterId, null);

            m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId, oPSRequestMsg);

            XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

            XmlAttribute att = null;

            // Built and filled before it is attached, so every chosen attribute lands on the one
            // Info element appended after the branches.
            XmlElement element_p = doc.CreateElement("Info");
            att = doc.CreateAttribute("type");
            att.Value = nMediaServiceType.ToString();
            element_p.Attributes.Append(att);

            // sFileName takes priority: a non-empty name sends fn and path and ignores sVersion
            // and sLanguage. Only when the name is empty does a non-empty version send pkver and
            // l. When both are empty, Info carries only type. A null sFileName is not equal to ""
            // and so takes the first branch.
            if (sFileName != "")
            {
                att = doc.CreateAttribute("fn");
                att.Value = sFileName;
                element_p.Attributes.Append(att);

                att = doc.CreateAttribute("path");
                att.Value = sPath;
                element_p.Attributes.Append(att);
            }
            else if(sVersion != "")
            {
                att = doc.CreateAttribute("pkver");
                att.Value = sVersion;
                element_p.Attributes.Append(att);

                att = doc.CreateAttribute("l");
                att.Value = sLanguage;
                element_p.Attributes.Append(att);
            }

            doc.DocumentElement.FirstChild.AppendChild(element_p);

            string sSscpXml = doc.OuterXml;

            System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
            System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + sSscpXml);

            m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_DeleteMediaServiceFile,
												nRequestId,											
				                                0,
				                                0,
				                                sSscpXml);
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return nRequestId;
    }

    //12.	미디어 파일 전송 완료 처리
    public uint SscpReqCompleteSendFile(string sSessionId, string sFullPath, string sFileSize, uint nRequesterId)
    {
        // Reports a finished upload with one Session element whose id, path and filesize
        // attributes are copied as given.
        string sCommandName = "CompleteSendFile";
        uint nRequestId;

        if (m_oAsyncSscpSession == null || !m_oAsyncSscpSession.Connected)
        {
            throw new Exception("RBT server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
        }

        nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

        try
        {
            RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, nRequesterId, null);

            m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId, oPSRequestMsg);

            XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

            XmlElement element = null;
            XmlAttribute att = null;

            element = doc.CreateElement("Session");
            att = doc.CreateAttribute("id");
            // ToString on a string returns the same text. A null sSessionId throws
            // NullReferenceException here, and the catch rethrows it.
            att.Value = sSessionId.ToString();
            element.Attributes.Append(att);
            att = doc.CreateAttribute("path");
            att.Value = sFullPath;
            element.Attributes.Append(att);
            att = doc.CreateAttribute("filesize");
            att.Value = sFileSize;
            element.Attributes.Append(att);
            doc.DocumentElement.FirstChild.AppendChild(element);

            string sSscpXml = doc.OuterXml;

            System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
            System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + sSscpXml);

            m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_CompleteSendFile,
												nRequestId,											
				                                0,
				                                0,
				                                sSscpXml);
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return nRequestId;
    }
    
    //13.	미디어 서비스 업로딩 세션 수 조회
    public uint SscpReqGetMediaUploadSessionSize(int nMediaServiceType, uint nRequesterId)
	{
		// Asks for the uploading session count of one media service type. The payload has the same
		// single Info type shape as SscpReqGetMediaSessionSize and SscpReqGetMediaSessionInfo;
		// only the command name and Cmds code differ.
		string sCommandName = "GetUploadingSessionSize";
		uint nRequestId;

		if (m_oAsyncSscpSession == null || !m_oAsyncSscpSession.Connected)
		{
			throw new Exception("RBT server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
		}

		nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

		try
		{
			RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, nRequesterId,
													  null);

			m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId, oPSRequestMsg);

			XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

			XmlElement element = null;
			XmlAttribute att = null;

			element = doc.CreateElement("Info");
			att = doc.CreateAttribute("type");
			att.Value = nMediaServiceType.ToString();
			element.Attributes.Append(att);
			doc.DocumentElement.FirstChild.AppendChild(element);

			string sSscpXml = doc.OuterXml;

			System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
			System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + sSscpXml);

			m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_GetUploadingSessionSize,
			                                nRequestId,
			                                0,
			                                0,
			                                sSscpXml);
		}
		catch (Exception ex)
		{
			throw ex;
		}

		return nRequestId;
    }

    /// <summary>
    /// Same single Info type payload as the uploading-session query, sent as GetMediaSessionSize
    /// with its own Cmds code.
    /// </summary>
    public uint SscpReqGetMediaSessionSize(int nMediaServiceType, uint nRequesterId)
    {
        string sCommandName = "GetMediaSessionSize";
        uint nRequestId;

        if (m_oAsyncSscpSession == null || !m_oAsyncSscpSession.Connected)
        {
			throw new Exception("RBT server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
        }

        nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

        try
        {
            RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, nRequesterId, null);

            m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId, oPSRequestMsg);

            XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

            XmlElement element = null;
            XmlAttribute att = null;

            element = doc.CreateElement("Info");
            att = doc.CreateAttribute("type");
            att.Value = nMediaServiceType.ToString();
            element.Attributes.Append(att);
            doc.DocumentElement.FirstChild.AppendChild(element);          

            string sSscpXml = doc.OuterXml;

            System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
            System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + sSscpXml);

            m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_GetMediaSessionSize,
                                            nRequestId,											
			                                0,
			                                0,
			                                sSscpXml);
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return nRequestId;
    }
    
	/// <summary>
	/// Same single Info type payload again, sent as GetMediaSessionInfo.
	/// </summary>
	public uint SscpReqGetMediaSessionInfo(int nMediaServiceType, uint nRequesterId)
	{
		string sCommandName = "GetMediaSessionInfo";
		uint nRequestId;

		if (m_oAsyncSscpSession == null || !m_oAsyncSscpSession.Connected)
		{
			throw new Exception("RBT server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
		}

		nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

		try
		{
			RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, nRequesterId,
													  null);

			m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId, oPSRequestMsg);

			XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

			XmlElement element = null;
			XmlAttribute att = null;

			element = doc.CreateElement("Info");
			att = doc.CreateAttribute("type");
			att.Value = nMediaServiceType.ToString();
			element.Attributes.Append(att);
			doc.DocumentElement.FirstChild.AppendChild(element);

			string sSscpXml = doc.OuterXml;

			System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
			System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + sSscpXml);

			m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_GetMediaSessionInfo,
			                                nRequestId,
			                                0,
			                                0,
			                                sSscpXml);
		}
		catch (Exception ex)
		{
			throw ex;
		}

		return nRequestId;
	}

	/// <summary>
	/// Takes no arguments and sends the document from getSscpDocument without adding any elements.
	/// </summary>
	public uint GetNetworkInfo()
	{
		string sCommandName = "GetNetworkInfo";
		uint nRequestId;

		if (m_oAsyncSscpSession == null || !m_oAsyncSscpSession.Connected)
		{
			throw new Exception("RBT server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
		}

		nRequestId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

		try
		{
			// The requester id comes from the inherited m_nRequestId counter rather than a
			// parameter. The postfix increment passes the current value and then advances the
			// counter by one, so consecutive calls register consecutive requester ids.
			RequestMsg oPSRequestMsg = new RequestMsg(sCommandName, nRequestId, m_nRequestId++,
													  null);

			m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequestId, oPSRequestMsg);

			XmlDocument doc = getSscpDocument(sCommandName, nRequestId, CommandType.REQUEST);

			string sSscpXml = doc.OuterXml;

			System.Diagnostics.Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandName);
			System.Diagnostics.Debug.WriteLine("\r\n====Generate Xml====\r\n" + sSscpXml);

			m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_GetNetworkInfo,
			                                nRequestId,
			                                0,
			                                0,
			                                sSscpXml);
		}
		catch (Exception ex)
		{
			throw ex;
		}

		// Like the other methods, returns the message key rather than the requester id, so callers
		// of GetNetworkInfo never see the counter value that was used.
		return nRequestId;
    }
}
}
