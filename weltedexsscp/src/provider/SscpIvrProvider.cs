using System;
using System.Xml;

using weltedex.sscp.manager;

namespace weltedex.sscp.provider
{
  #region SscpIvrProvider definition

  /// <summary>
  /// SSCP 를 지원하는 장치 중 IVR 장치를 제어하기 위한 장치 프로바이더 객체입니다.
  /// </summary>
  /// <remarks>
  /// SscpProvider 에 대한 설명을 참조 하시기 바립니다.
  /// 또한 IVR 장치에 특화된 CLI 명령에 대한 처리 인터페이스를 아래의 소스코드로 구현합니다. 
  /// </remarks>
  public class SscpIvrProvider : SscpProvider
  {

    #region Constructor and Destructor

    /// <summary>
    /// IVR 장치를 제어하기 위한 장치 프로바이더 객체의 생성자 함수 입니다.
    /// </summary>
    /// <param name="sHost">Ivr Server IP</param>
    /// <param name="nPort">Ivr Server Port</param>
    public SscpIvrProvider(string sHost, int nPort)
      : base(sHost, nPort)
    { }

    #endregion

    #region CLI Custom Method

    /// <summary>
    /// 현재 장치의 미디어 세션 최대 수를 구합니다.
    /// </summary>
    /// <returns>현재 IVR 에서 시스템 운영 가능한 총 미디어 자원 수를 우선 반환합니다.</returns>
    public uint sendGetMediaSessionSize()
    {
      // No connection check here. connect() must have run, or the null session throws
      // NullReferenceException.
      uint nRequesterId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      const string CMD = "GetMediaSessionSize";
      const int CommandId = (int)Cmds.SSCP_GetMediaSessionSize;

      try
      {
        m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(CMD, nRequesterId, m_nRequestId++, null));

        XmlDocument oDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);
        XmlAttribute oAttr = null;

        XmlElement oNode = oDoc.CreateElement("Info");
        oAttr = oDoc.CreateAttribute("type");
        // Type 0, the same value sendGetMediaSessionInfo sends; only the command id 1207
        // distinguishes the two requests.
        oAttr.Value = "0";
        oNode.Attributes.Append(oAttr);

        oDoc.DocumentElement.FirstChild.AppendChild(oNode);

        // Asynchronous: the result arrives through OnSscpReceived, matched by the returned key.
        m_oAsyncSscpSession.RequestSend(CommandId, nRequesterId, 0, 0, oDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return nRequesterId;
    }

    /// <summary>
    /// 현재 장치의 미디어 세션 사용량을 구합니다.
    /// </summary>
    public uint sendGetMediaSessionInfo()
    {
      // 장치와 연결 여부를 체크한다.
      if (m_oAsyncSscpSession == null || m_oAsyncSscpSession.Connected == false)
      {
        // Thrown before any key is taken or registered, so a failed check leaves the requester
        // table untouched.
        throw new Exception("IVR server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
      }

      uint nRequesterId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      const string CMD = "GetMediaSessionInfo";
      const int CommandId = (int)Cmds.SSCP_GetMediaSessionInfo;

      try
      {
        // 수신된 메시지에 대한 처리를 위해 명령을 맵핑하는 테이블에 등록합니다.
        m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(CMD, nRequesterId, m_nRequestId++, null));

        XmlDocument oDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);
        XmlAttribute oAttr = null;

        // 시스템 정보를 위한 XML Node 를 구성한다.
        // 메시지 : <Info type="0" />
        XmlElement oNode = oDoc.CreateElement("Info");
        oAttr = oDoc.CreateAttribute("type");
        oAttr.Value = "0"; // 전체 정보 조회
        oNode.Attributes.Append(oAttr);

        oDoc.DocumentElement.FirstChild.AppendChild(oNode);
        
        // 비동기식 메시지 송신
        m_oAsyncSscpSession.RequestSend(CommandId, nRequesterId, 0, 0, oDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return nRequesterId;
    }
    #endregion

  }
  #endregion
}
