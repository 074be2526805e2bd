/*
 * Sends a GetMediaSessionSize request with a fixed Info type of 0 over the inherited session. It
 * returns the message key under which its RequestMsg was registered with the key manager.
 */
using System;

using weltedex.sscp;
using weltedex.sscp.manager;
using System.Xml;


namespace weltedex.sscp.provider
{
	public class SscpRecordingProvider : SscpProvider
	{
		public SscpRecordingProvider(string sHost, int nPort)
			: base(sHost, nPort)
		{
		}

		public uint sendGetMediaSessionSize()
		{
			uint nMessageKey = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
			string	sCommandCategory = "GetMediaSessionSize";
			int nCommandId = (int)Cmds.SSCP_GetMediaSessionSize;
			try
			{
				// The post-increment gives this request the current m_nRequestId and advances the
				// shared counter: 5 is used and the field becomes 6.
				RequestMsg oRequest = new RequestMsg(sCommandCategory, nMessageKey, this.m_nRequestId++, null);
				this.m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nMessageKey, oRequest);
				XmlDocument oDocument = getSscpDocument(sCommandCategory, nMessageKey, CommandType.REQUEST);
				XmlAttribute oAttribute = null;
				XmlElement oElement = oDocument.CreateElement("Info");
				oAttribute = oDocument.CreateAttribute("type");
				oAttribute.Value = "0";
				oElement.Attributes.Append(oAttribute);
				// The Info element goes under the first child of the root built by
				// getSscpDocument, not under the root itself.
				oDocument.DocumentElement.FirstChild.AppendChild(oElement);

				this.m_oAsyncSscpSession.RequestSend(nCommandId, nMessageKey, 0, 0, oDocument.OuterXml);
			}
			catch (Exception e)
			{
				throw e;
			}

			return nMessageKey;
		}
	}
}
