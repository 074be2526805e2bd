/*
 * Builds SSCP XML commands for a UMS server and sends them over the asynchronous session inherited
 * from SscpProvider. Each public method follows the same sequence. It checks that the session
 * exists and is connected, takes a fresh message key and registers a RequestMsg under that key
 * with the key manager. It then builds the document through getSscpDocument, appends any elements
 * under the root's first child, serializes with OuterXml and sends the result through RequestSend
 * with the matching Cmds code. The message key is returned. Requester ids come either from the
 * caller or from the shared m_nRequestId counter.
 */
using System;
using System.Collections;

using weltedex.sscp;
using weltedex.sscp.manager;
using System.Xml;

using System.Diagnostics;

namespace weltedex.sscp.provider
{
	/// <summary>
	/// Every method here sends one command and returns at once with its message key; nothing in
	/// this class waits for or reads a reply.
	/// </summary>
	public class SscpUmsProvider : SscpProvider
	{
		public SscpUmsProvider(string sHost, int nPort)
			: base(sHost, nPort)
		{
		}

		/// <summary>
		/// Sends SetSystemInfo with one Info element carrying sStatus, and one UMS element carrying
		/// the SMTP address, port and email account as attribute strings passed through unchanged.
		/// </summary>
		public uint sendSetSystemInfo(string  sStatus, string sSMTPIp, string sSMTPPort, string sEmailAccount)
		{
			string	sCommandCategory = "SetSystemInfo";

			// Refuses to send when there is no session or it is not connected. The exception is
			// thrown before a message key is taken, so no key is registered for a request that
			// never goes out.
			if ((this.m_oAsyncSscpSession == null) || !this.m_oAsyncSscpSession.Connected)
				throw new Exception("UMS server(" + this.m_sHost + ":" + this.m_nSscpPort.ToString() + ") is not connected!");
			else
			{
				uint nMessageKey = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
				try
				{
					// Uses and advances the shared m_nRequestId counter, unlike the Sscp-prefixed
					// methods, which register the caller's nRequesterId.
					RequestMsg oRequest = new RequestMsg(sCommandCategory, nMessageKey, this.m_nRequestId++, null);
					this.m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nMessageKey, oRequest);
					// getSscpDocument receives the same key that was passed to addRequester, so
					// the document and the registration carry one key value.
					XmlDocument oDocument = getSscpDocument(sCommandCategory, nMessageKey, CommandType.REQUEST);
					XmlElement oElement = null;
					XmlAttribute oAttribute = null;

					// INFO
					oElement = oDocument.CreateElement("Info");
					oAttribute = oDocument.CreateAttribute("s");
					oAttribute.Value = sStatus;
					oElement.Attributes.Append(oAttribute);
					// Each section is appended under the root's first child in turn, so Info
					// precedes UMS in the serialized body.
					oDocument.DocumentElement.FirstChild.AppendChild(oElement);

					//UMS
					oElement = oDocument.CreateElement("UMS");
					oAttribute = oDocument.CreateAttribute("smtpI");
					oAttribute.Value = sSMTPIp;
					oElement.Attributes.Append(oAttribute);
					oAttribute = oDocument.CreateAttribute("smtpP");
					oAttribute.Value = sSMTPPort;
					oElement.Attributes.Append(oAttribute);
					oAttribute = oDocument.CreateAttribute("ea");
					oAttribute.Value = sEmailAccount;
					oElement.Attributes.Append(oAttribute);
					oDocument.DocumentElement.FirstChild.AppendChild(oElement);

					string sMsgBody = oDocument.OuterXml;

					// The two zero arguments are passed the same way by every send in this class.
					this.m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_SetSystemInfo, nMessageKey, 0, 0, sMsgBody);
				}
				catch (Exception e)
				{
					throw e;
				}

				return nMessageKey;
			}
		}
		/// <summary>
		/// Sends OperateMailBox. The elements that follow Type depend on nMessageType, and oParams
		/// must hold enough entries for that type: one for types 1 to 4 and 6, two for type 5,
		/// three for type 7. Items become attribute text through ToString.
		/// </summary>
		public uint SscpReqOperateMailBox(int nMessageType, ArrayList oParams, uint nRequesterId)
		{
			string	sCommandCategory = "OperateMailBox";

			if ((this.m_oAsyncSscpSession == null) || !this.m_oAsyncSscpSession.Connected)
				throw new Exception("UMS server(" + this.m_sHost + ":" + this.m_nSscpPort.ToString() + ") is not connected!");
			else
			{
				uint nMessageKey = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
				try
				{
					// Registers the caller's nRequesterId rather than the internal counter, so
					// m_nRequestId is left unchanged.
					RequestMsg oRequest = new RequestMsg(sCommandCategory, nMessageKey, nRequesterId, null);
					this.m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nMessageKey, oRequest);
					XmlDocument oDocument = getSscpDocument(sCommandCategory, nMessageKey, CommandType.REQUEST);

					XmlElement oElement = null;
					XmlAttribute oAttribute = null;

					// Type
					oElement = oDocument.CreateElement("Type");
					oAttribute = oDocument.CreateAttribute("v");
					oAttribute.Value = nMessageType.ToString();
					oElement.Attributes.Append(oAttribute);
					oDocument.DocumentElement.FirstChild.AppendChild(oElement);

					// A type outside 1 to 7 matches no case, so the body carries only the Type
					// element.
					switch (nMessageType)
					{
						case 1:
						case 2:
						case 4:
						case 6:
							// MailBox
							oElement = oDocument.CreateElement("MailBox");
							oAttribute = oDocument.CreateAttribute("ai");
							// A short list or a null item makes this line throw
							// ArgumentOutOfRangeException or NullReferenceException, which is
							// rethrown from the catch. At that point the key is already registered
							// and nothing has been sent.
							oAttribute.Value = oParams[0].ToString(); // MailBox Address Index
							oElement.Attributes.Append(oAttribute);
							oDocument.DocumentElement.FirstChild.AppendChild(oElement);
							break;

						// Type 3 puts oParams[0] into a qu attribute instead of ai, still inside a
						// MailBox element.
						case 3:
							// MailBox
							oElement = oDocument.CreateElement("MailBox");
							oAttribute = oDocument.CreateAttribute("qu");
							oAttribute.Value = oParams[0].ToString(); // Query 
							oElement.Attributes.Append(oAttribute);
							oDocument.DocumentElement.FirstChild.AppendChild(oElement);
							break;

						// Type 5 emits two elements in order: MailBox from oParams[0], then Target
						// from oParams[1].
						case 5:
							// MailBox
							oElement = oDocument.CreateElement("MailBox");
							oAttribute = oDocument.CreateAttribute("ai");
							oAttribute.Value = oParams[0].ToString(); // MailBox Address Index
							oElement.Attributes.Append(oAttribute);
							oDocument.DocumentElement.FirstChild.AppendChild(oElement);

							// Target
							oElement = oDocument.CreateElement("Target");
							oAttribute = oDocument.CreateAttribute("ai");
							oAttribute.Value = oParams[1].ToString(); // Target Address Index
							oElement.Attributes.Append(oAttribute);
							oDocument.DocumentElement.FirstChild.AppendChild(oElement);
							break;

						// Type 7 reads three items: oParams[0] and oParams[1] become the Page
						// attributes tp and cp, and oParams[2] becomes the MailBox ai. For
						// example, {10, 2, 4} gives Page tp=10 cp=2 and MailBox ai=4.
						case 7:
							// Page
							oElement = oDocument.CreateElement("Page");
							oAttribute = oDocument.CreateAttribute("tp");
							oAttribute.Value = oParams[0].ToString(); // tp
							oElement.Attributes.Append(oAttribute);
							oAttribute = oDocument.CreateAttribute("cp");
							oAttribute.Value = oParams[1].ToString(); // cp
							oElement.Attributes.Append(oAttribute);
							oDocument.DocumentElement.FirstChild.AppendChild(oElement);

							// MailBox
							oElement = oDocument.CreateElement("MailBox");
							oAttribute = oDocument.CreateAttribute("ai");
							oAttribute.Value = oParams[2].ToString(); // MailBox Address Index
							oElement.Attributes.Append(oAttribute);
							oDocument.DocumentElement.FirstChild.AppendChild(oElement);
							break;
					}

					string sMsgBody = oDocument.OuterXml;
					// Debug.WriteLine output appears only in builds with DEBUG defined, so these
					// traces do not change release behavior.
					Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandCategory);
					Debug.WriteLine("\r\n====Generate Xml====\r\n" + sMsgBody);

					this.m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_OperateMailBox, nMessageKey, 0, 0, sMsgBody);
				}
				catch (Exception e)
				{
					throw e;
				}

				return nMessageKey;
			}
		}
		/// <summary>
		/// Sends OperateMail. As with OperateMailBox, nMessageType picks the elements after Type,
		/// and oParams needs two entries for type 1, four for type 2 and six for type 3. Any other
		/// type sends only the Type element.
		/// </summary>
		public uint SscpReqOperateMail(int nMessageType, ArrayList oParams, uint nRequesterId)
		{
			string	sCommandCategory = "OperateMail";

			if ((this.m_oAsyncSscpSession == null) || !this.m_oAsyncSscpSession.Connected)
				throw new Exception("UMS server(" + this.m_sHost + ":" + this.m_nSscpPort.ToString() + ") is not connected!");
			else
			{
				uint nMessageKey = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
				try
				{
					RequestMsg oRequest = new RequestMsg(sCommandCategory, nMessageKey, nRequesterId, null);
					this.m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nMessageKey, oRequest);
					XmlDocument oDocument = getSscpDocument(sCommandCategory, nMessageKey, CommandType.REQUEST);
					XmlElement oElement = null;
					XmlAttribute oAttribute = null;
					
					// Type
					oElement = oDocument.CreateElement("Type");
					oAttribute = oDocument.CreateAttribute("v");
					oAttribute.Value = nMessageType.ToString();
					oElement.Attributes.Append(oAttribute);
					oDocument.DocumentElement.FirstChild.AppendChild(oElement);

					// Type 1: Mail takes ai from oParams[0] and d from oParams[1].
					if (nMessageType == 1)
					{
						//Mail
						oElement = oDocument.CreateElement("Mail");
						oAttribute = oDocument.CreateAttribute("ai");
						oAttribute.Value = oParams[0].ToString(); // MailBox Address Index
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("d");
						oAttribute.Value = oParams[1].ToString(); // Date
						oElement.Attributes.Append(oAttribute);
						oDocument.DocumentElement.FirstChild.AppendChild(oElement);
					}
					else if (nMessageType == 2)
					{
						// Mail
						oElement = oDocument.CreateElement("Mail");
						// Type 2 reads its items out of list order. With oParams {A, B, C, D},
						// Mail gets ai=A, d=C and id=B, and Target gets ai=A again with d=D.
						oAttribute = oDocument.CreateAttribute("ai");
						oAttribute.Value = oParams[0].ToString(); // MailBox Address Index
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("d");
						oAttribute.Value = oParams[2].ToString(); // Date
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("id");
						oAttribute.Value = oParams[1].ToString(); // Id
						oElement.Attributes.Append(oAttribute);
						oDocument.DocumentElement.FirstChild.AppendChild(oElement);

						// Target
						oElement = oDocument.CreateElement("Target");
						// Target repeats the same address index as Mail; only its d attribute
						// differs.
						oAttribute = oDocument.CreateAttribute("ai");
						oAttribute.Value = oParams[0].ToString(); // MailBox Address Index
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("d");
						oAttribute.Value = oParams[3].ToString(); // Date
						oElement.Attributes.Append(oAttribute);
						oDocument.DocumentElement.FirstChild.AppendChild(oElement);
					}
					else if (nMessageType == 3)
					{
						//Mail
						oElement = oDocument.CreateElement("Mail");
						// Type 3 maps oParams[0] to o through oParams[5] to et in list order, so
						// all six entries are required.
						oAttribute = oDocument.CreateAttribute("o");
						oAttribute.Value = oParams[0].ToString(); // Order
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("ai");
						oAttribute.Value = oParams[1].ToString(); // MailBox Address Index
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("d");
						oAttribute.Value = oParams[2].ToString(); // Date
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("id");
						oAttribute.Value = oParams[3].ToString(); // Id
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("st");
						oAttribute.Value = oParams[4].ToString(); // StartTime
						oElement.Attributes.Append(oAttribute);
						oAttribute = oDocument.CreateAttribute("et");
						oAttribute.Value = oParams[5].ToString(); // EndTime
						oElement.Attributes.Append(oAttribute);
						oDocument.DocumentElement.FirstChild.AppendChild(oElement);
					}
					string sMsgBody = oDocument.OuterXml;
					Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandCategory);
					Debug.WriteLine("\r\n====Generate Xml====\r\n" + sMsgBody);

					this.m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_OperateMail, nMessageKey, 0, 0, sMsgBody);

				}
				catch (Exception e)
				{
					throw e;
				}

				return nMessageKey;
			}
		}
		/// <summary>
		/// Sends UpdateUMSNotify with no payload beyond what getSscpDocument builds. It is marked
		/// CommandType.NOTIFY instead of REQUEST, yet it still registers a RequestMsg and returns
		/// the key.
		/// </summary>
		public uint SscpReqUpdateUMSNotify(uint nRequesterId)
		{
			string	sCommandCategory = "UpdateUMSNotify";

			if ((this.m_oAsyncSscpSession == null) || !this.m_oAsyncSscpSession.Connected)
				throw new Exception("UMS server(" + this.m_sHost + ":" + this.m_nSscpPort.ToString() + ") is not connected!");
			else
			{
				uint nMessageKey = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
				try
				{
					RequestMsg oRequest = new RequestMsg(sCommandCategory, nMessageKey, nRequesterId, null);
					this.m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nMessageKey, oRequest);
					XmlDocument oDocument = getSscpDocument(sCommandCategory, nMessageKey, CommandType.NOTIFY);

					string sMsgBody = oDocument.OuterXml;
					Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandCategory);
					Debug.WriteLine("\r\n====Generate Xml====\r\n" + sMsgBody);

					this.m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_UpdateUMSNotify, nMessageKey, 0, 0, sMsgBody);
				}
				catch (Exception e)
				{
					throw e;
				}

				return nMessageKey;
			}
		}
		/// <summary>
		/// Sends the same GetMediaSessionSize command as the recording provider, but the Info type
		/// attribute comes from nMediaServiceType instead of a fixed 0.
		/// </summary>
		public uint SscpReqGetUMSSessionSize(int nMediaServiceType, uint nRequesterId)
		{
			string	sCommandCategory = "GetMediaSessionSize";

			if ((this.m_oAsyncSscpSession == null) || !this.m_oAsyncSscpSession.Connected)
				throw new Exception("UMS server(" + this.m_sHost + ":" + this.m_nSscpPort.ToString() + ") is not connected!");
			else
			{
				uint nMessageKey = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
				try
				{
					RequestMsg oRequest = new RequestMsg(sCommandCategory, nMessageKey, nRequesterId, null);
					this.m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nMessageKey, oRequest);
					XmlDocument oDocument = getSscpDocument(sCommandCategory, nMessageKey, CommandType.REQUEST);

					XmlElement oElement = null;
					XmlAttribute oAttribute = null;

					// INFO
					oElement = oDocument.CreateElement("Info");
					oAttribute = oDocument.CreateAttribute("type");
					oAttribute.Value = nMediaServiceType.ToString();
					oElement.Attributes.Append(oAttribute);
					oDocument.DocumentElement.FirstChild.AppendChild(oElement);

					string sMsgBody = oDocument.OuterXml;
					Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandCategory);
					Debug.WriteLine("\r\n====Generate Xml====\r\n" + sMsgBody);

					this.m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_GetMediaSessionSize, nMessageKey, 0, 0, sMsgBody);
				}
				catch (Exception e)
				{
					throw e;
				}

				return nMessageKey;
			}
		}
		/// <summary>
		/// Has the same body shape as SscpReqGetUMSSessionSize, a single Info element typed by
		/// nMediaServiceType, but is sent as GetMediaSessionInfo with SSCP_GetMediaSessionInfo.
		/// </summary>
		public uint SscpReqGetUMSSessionInfo(int nMediaServiceType, uint nRequesterId)
		{
			string	sCommandCategory = "GetMediaSessionInfo";

			if ((this.m_oAsyncSscpSession == null) || !this.m_oAsyncSscpSession.Connected)
				throw new Exception("UMS server(" + this.m_sHost + ":" + this.m_nSscpPort.ToString() + ") is not connected!");
			else
			{
				uint nMessageKey = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
				try
				{
					RequestMsg oRequest = new RequestMsg(sCommandCategory, nMessageKey, nRequesterId, null);
					this.m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nMessageKey, oRequest);
					XmlDocument oDocument = getSscpDocument(sCommandCategory, nMessageKey, CommandType.REQUEST);

					XmlElement oElement = null;
					XmlAttribute oAttribute = null;

					// INFO
					oElement = oDocument.CreateElement("Info");
					oAttribute = oDocument.CreateAttribute("type");
					oAttribute.Value = nMediaServiceType.ToString();
					oElement.Attributes.Append(oAttribute);
					oDocument.DocumentElement.FirstChild.AppendChild(oElement);

					string sMsgBody = oDocument.OuterXml;
					Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandCategory);
					Debug.WriteLine("\r\n====Generate Xml====\r\n" + sMsgBody);

					this.m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_GetMediaSessionInfo, nMessageKey, 0, 0, sMsgBody);
				}
				catch (Exception e)
				{
					throw e;
				}

				return nMessageKey;
			}
		}

		/// <summary>
		/// Sends GetNetworkInfo with only the document from getSscpDocument and takes its requester
		/// id from the m_nRequestId counter.
		/// </summary>
		public uint GetNetworkInfo()
		{
			string	sCommandCategory = "GetNetworkInfo";

			if ((this.m_oAsyncSscpSession == null) || !this.m_oAsyncSscpSession.Connected)
				throw new Exception("UMS server(" + this.m_sHost + ":" + this.m_nSscpPort.ToString() + ") is not connected!");
			else
			{
				uint nMessageKey = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
				try
				{
					RequestMsg oRequest = new RequestMsg(sCommandCategory, nMessageKey, this.m_nRequestId++, null);
					this.m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nMessageKey, oRequest);
					XmlDocument oDocument = getSscpDocument(sCommandCategory, nMessageKey, CommandType.REQUEST);

					string sMsgBody = oDocument.OuterXml;
					Debug.WriteLine("====SSCP Cmd====\r\n" + sCommandCategory);
					Debug.WriteLine("\r\n====Generate Xml====\r\n" + sMsgBody);

					this.m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_GetNetworkInfo, nMessageKey, 0, 0, sMsgBody);
				}
				catch (Exception e)
				{
					throw e;
				}

				// The key is returned only after RequestSend has returned without throwing.
				return nMessageKey;
			}
		}

	}
}
