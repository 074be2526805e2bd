using System;
using System.Xml;
using System.Diagnostics;

using weltedex.sscp.manager;

namespace weltedex.sscp.provider
{

  #region SscpProvider definition

  /// <summary>
  /// SSCP 프로토콜을 컨트롤 하기 위한 장치 프로바이더 객체입니다.
  /// </summary>
  /// <remarks>
  /// SSCP 를 지원한는 장치를 제어하기 위한 기회의 메서드를 포함합니다.
  /// 기본적인 소켓 연결 처리는 이 객체에서 담당하며, SSCP 프로토콜 처리는 SSPC 세션 객체를 
  /// 전담하도록 설계 되었습니다. 즉 SscpProvider 를 이어받은 각각의 장치 별 프로바이더는
  /// 명명 규칙에 맞게 SSCP 메시지를 Request 하기 위한 interface 를 재 정의하면 됩니다.
  /// 이벤트는 SSCP Session 에서 운영체계로 전달 받은 메시지에 대한 오브젝트를 외부로 전송함으로써,
  /// 상위 프로그램에서 이벤트에 대한 처리를 정의할 수 있도록 합니다.
  /// 모든 명령에 대한 응답은 위의 이벤트를 통해서 응답을 돌려 받을 수 있습니다.
  /// 
  /// </remarks>
  public class SscpProvider
  {

    /// <summary>
    /// Raised for debug text from both the async and the sync session, because connect() attaches
    /// the same handler to both.
    /// </summary>
    public event SscpDebugHandler OnSscpDebugMessageReceived;
    /// <summary>
    /// Raised only for messages from the async session's receive queue. Synchronous calls return
    /// their SSCPResult directly instead.
    /// </summary>
    public event SscpReceivedHandler OnSscpReceived;

    /// <summary>
    /// Both session fields stay null until connect() runs, and every send method dereferences one
    /// of them.
    /// </summary>
    public SSCPPSSession m_oAsyncSscpSession;
    public SSCPPSSession m_oSyncSscpSession;

    /// <summary>
    /// The constructor always overwrites this, so 5061 is never the port actually used.
    /// </summary>
    protected int m_nSscpPort = 5061;
    /// <summary>
    /// Bumped with ++ on every registered request, in the default unchecked context wrapping from
    /// uint.MaxValue to 0. Sync and async requests draw from this one counter.
    /// </summary>
    protected uint m_nRequestId = 0; // 어플리케이션에서 관리하는 Request Queue ID 
    protected string m_sHost = "";

    /// <summary>
    /// SSCP 를 지원하는 장치 (IVR, Trancoding 등) 에 대한 프로바이더 생성자 함수 입니다.
    /// </summary>
    /// <param name="sHost">제어할 서버의 IP</param>
    /// <param name="nPort">제어할 서버의 SSCP Port</param>
    public SscpProvider(string sHost, int nPort)
      : base()
    {
      m_sHost = sHost;
      m_nSscpPort = nPort;
    }

    /// <summary>
    /// 메시지 수신을 위해 서버와 SSCP session 을 맺기 위한 함수입니다.
    /// </summary>
    public void connect()
    {
      // The async session is built first. If its InitializeSession throws, this call creates no
      // sync session.
      try
      {
        //외부로 부터 Call Back 된 메시지는 이 오브젝트를 사용하고,
        m_oAsyncSscpSession = new SSCPPSSession(SscpSessionType.stAsynchronous);
        // Handlers are attached before InitializeSession, so events the session raises once
        // started already have a listener.
        m_oAsyncSscpSession.SscpDebugMessageReceived += new SscpDebugHandler(m_oAsyncSscpSession_SscpDebugMessageReceived);
        m_oAsyncSscpSession.SscpReceiveQueueManager.SessionEvent += new SscpReceivedHandler(m_oAsyncSscpSession_SscpReceiveQueueManager_SessionEvent);

        m_oAsyncSscpSession.InitializeSession(m_sHost, m_nSscpPort);

        m_oSyncSscpSession = new SSCPPSSession(SscpSessionType.stSynchronous);
        // Only the debug event is wired for the sync session; its receive queue is not subscribed.
        m_oSyncSscpSession.SscpDebugMessageReceived += new SscpDebugHandler(m_oAsyncSscpSession_SscpDebugMessageReceived);
        m_oSyncSscpSession.InitializeSession(m_sHost, m_nSscpPort);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Runs on the finalizer thread during garbage collection, and closes whichever sessions exist.
    /// </summary>
    ~SscpProvider()
    {
      Dispose();
    }

    public void Dispose()
    {
      // Each session is closed only if connect() got far enough to create it.
      if (m_oAsyncSscpSession != null)
      {
        System.Diagnostics.Trace.WriteLine("SscpProvider().Dispose() async : " + m_sHost + " : " + m_nSscpPort);
        m_oAsyncSscpSession.CloseSession();
      }

      if (m_oSyncSscpSession != null)
      {
        System.Diagnostics.Trace.WriteLine("SscpProvider().Dispose() sync : " + m_sHost + " : " + m_nSscpPort);
        m_oSyncSscpSession.CloseSession();
      }
    }

    /// <summary>
    /// 장치의 SSCP IP 를 구합니다.
    /// </summary>
    /// <value>IP 를 나타내는 string 값</value>
    public string Host
    {
      get { return this.m_sHost; }
    }

    /// <summary>
    /// 장치의 SSCP Port 번호를 구합니다.
    /// </summary>
    /// <value>Ivr 포트를 나타내는 int 값</value>
    public int SscpPort
    {
      get { return this.m_nSscpPort; }
    }

    public int AsyncListenPort
    {
      get
      {
        // Returns 0 before connect() rather than throwing.
        if (m_oAsyncSscpSession != null)
        {
          return m_oAsyncSscpSession.getListenPort();
        }
        else
          return 0;
      }
    }

    public int ListenPort
    {
      get
      {
        // Same 0 fallback, for the sync session.
        if (m_oSyncSscpSession != null)
        {
          return m_oSyncSscpSession.getListenPort();
        }
        else
          return 0;
      }
    }

    private void m_oAsyncSscpSession_SscpReceiveQueueManager_SessionEvent(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
    {
      // Checked for null because raising an event with no subscribers throws
      // NullReferenceException.
      if (OnSscpReceived != null)
      {
        OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
      }
    }

    private void m_oAsyncSscpSession_SscpDebugMessageReceived(string sMessage)
    {
      if (OnSscpDebugMessageReceived != null)
      {
        OnSscpDebugMessageReceived(sMessage);
      }
    }

    /// <summary>
    /// Any value other than REQUEST or RESPONSE becomes "Notify", so the element name is always one
    /// of three.
    /// </summary>
    private string getCommandTypeText(CommandType oType)
    {
      switch (oType)
      {
        case CommandType.REQUEST: return "Request";
        case CommandType.RESPONSE: return "Response";
        default: return "Notify";
      }
    }

    /// <summary>
    /// Builds the common envelope, and callers append their payload to DocumentElement.FirstChild.
    /// Example: ("CLI", 7, REQUEST) gives &lt;?xml version="1.0" encoding="utf-8"
    /// standalone="yes"?&gt;&lt;SSCP&gt;&lt;Request name="CLI" id="7" /&gt;&lt;/SSCP&gt;.
    /// </summary>
    protected XmlDocument getSscpDocument(string sCommandName, uint nMsgId, CommandType oSscpCommandType)
    {
      XmlElement oElement = null;
      XmlAttribute oAttribute = null;
      XmlDocument oDocument = new XmlDocument();

      // XmlDocument accepts the declaration only as its first node, so it is appended before the
      // root.
      oDocument.AppendChild(oDocument.CreateXmlDeclaration("1.0", "utf-8", "yes"));
      oDocument.AppendChild(oDocument.CreateElement("SSCP"));

      oElement = oDocument.CreateElement(getCommandTypeText(oSscpCommandType));

      oAttribute = oDocument.CreateAttribute("name");
      oAttribute.Value = sCommandName;
      oElement.Attributes.Append(oAttribute);

      // Notify elements carry no id attribute; for NOTIFY, nMsgId is ignored.
      if (oSscpCommandType != CommandType.NOTIFY)
      {
        oAttribute = oDocument.CreateAttribute("id");
        oAttribute.Value = nMsgId.ToString();
        oElement.Attributes.Append(oAttribute);
      }

      // The command element is the root's only child, which the callers' FirstChild relies on.
      oDocument.DocumentElement.AppendChild(oElement);

      return oDocument;
    }

    /// <summary>
    /// 장치와 연결 여부를 체크합니다.
    /// </summary>
    public bool isConnected()
    {
      // Reports the async session only; isSyncConnected covers the sync session.
      if (m_oAsyncSscpSession != null)
      {
        return m_oAsyncSscpSession.Connected;
      }
      else
        return false;
    }

    /// <summary>
    /// 장치와 연결 여부를 체크합니다.
    /// </summary>
    public bool isSyncConnected()
    {
      if (m_oSyncSscpSession != null)
      {
        return m_oSyncSscpSession.Connected;
      }
      else
        return false;
    }

    /// <summary>
    /// 장치 바인딩 함수입니다.
    /// </summary>
    /// <remarks>
    /// SSCP 를 지원하는 장치 (IVR, Trancoding 등) 의 Listen Port 를 현재 Application 의 Port 로
    /// 변경합니다. 
    /// </remarks>
    /// <param name="sLocalHost">바인딩할 IP</param>
    /// <returns>처리 결과</returns>
    public uint beginBinding(string sLocalHost)
    {
      // Asynchronous: the reply is delivered through OnSscpReceived, not returned here.
      const string CMD = "SSCPBinding";
      string sCommandName = CMD;
      // Requires connect() first; while the session is null this line throws
      // NullReferenceException, as no connection check is made.
      uint nRequesterId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      try
      {
        // Registered before sending so the table already holds the entry when the reply arrives.
        // nRequesterId goes in as the message id and the shared counter as the requester.
        m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(sCommandName, nRequesterId, m_nRequestId++, null));

        XmlDocument oRequestDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        XmlElement oElemCallManager = null;
        XmlAttribute oAttr = null;

        oElemCallManager = oRequestDoc.CreateElement("CallManager");

        oAttr = oRequestDoc.CreateAttribute("ip");
        oAttr.Value = sLocalHost;
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("sscpport");
        oAttr.Value = m_nSscpPort.ToString();
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("type");
        // Binding and unbinding both send this same 8.
        oAttr.Value = Convert.ToString(8);
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("mode");
        // The asynchronous binding overloads send mode 0, and the synchronous ones send mode 1.
        oAttr.Value = "0";
        oElemCallManager.Attributes.Append(oAttr);

        // Lands inside <Request name="SSCPBinding" id="...">, not directly under <SSCP>.
        oRequestDoc.DocumentElement.FirstChild.AppendChild(oElemCallManager);

        // 600 is the binding command id, shared with binding(). Unbinding uses 601.
        m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_Binding, nRequesterId, 0, 0, oRequestDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }

      // The returned key is also the request's id attribute and its key in the requester table.
      return nRequesterId;
    }

    /// <summary>
    /// 장치 바인딩 해제 함수입니다.
    /// </summary>    
    public uint beginUnbinding()
    {
      const string CMD = "SSCPUnBinding";
      string sCommandName = CMD;
      uint nRequesterId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      try
      {
        m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(sCommandName, nRequesterId, m_nRequestId++, null));

        XmlDocument oRequestDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        XmlElement oElemCallManager = null;
        XmlAttribute oAttr = null;

        // Unbinding carries only <Type id="8"/>, with no host or port.
        oElemCallManager = oRequestDoc.CreateElement("Type");

        oAttr = oRequestDoc.CreateAttribute("id");
        oAttr.Value = Convert.ToString(8);
        oElemCallManager.Attributes.Append(oAttr);

        oRequestDoc.DocumentElement.FirstChild.AppendChild(oElemCallManager);

        m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_UnBinding, nRequesterId, 0, 0, oRequestDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return nRequesterId;
    }

    /// <summary>
    /// 장치 바인딩 함수입니다.
    /// </summary>
    /// <remarks>
    /// SSCP 를 지원하는 장치 (IVR, Trancoding 등) 의 Listen Port 를 현재 Application 의 Port 로
    /// 변경합니다. 
    /// </remarks>
    /// <param name="sLocalHost">바인딩할 IP</param>
    /// <returns>처리 결과</returns>
    public SSCPResult binding(string sLocalHost)
    {
      const string CMD = "SSCPBinding";
      string sCommandName = CMD;
      // Synchronous counterpart. It needs connect() first, and no connection check is made.
      uint nRequesterId = m_oSyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      try
      {
        m_oSyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(sCommandName, nRequesterId, m_nRequestId++, null));

        XmlDocument oRequestDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        XmlElement oElemCallManager = null;
        XmlAttribute oAttr = null;

        oElemCallManager = oRequestDoc.CreateElement("CallManager");

        oAttr = oRequestDoc.CreateAttribute("ip");
        oAttr.Value = sLocalHost;
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("sscpport");
        oAttr.Value = m_nSscpPort.ToString();
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("type");
        oAttr.Value = Convert.ToString(8);
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("mode");
        oAttr.Value = "1";
        oElemCallManager.Attributes.Append(oAttr);

        oRequestDoc.DocumentElement.FirstChild.AppendChild(oElemCallManager);

        // The SSCPResult from sendPacket is returned directly; nothing is raised through
        // OnSscpReceived for it.
        return m_oSyncSscpSession.sendPacket((int)Cmds.SSCP_Binding, nRequesterId, oRequestDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// 장치 바인딩 해제 함수입니다.
    /// </summary>    
    public SSCPResult unbinding()
    {
      const string CMD = "SSCPUnBinding";
      string sCommandName = CMD;
      uint nRequesterId = m_oSyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      try
      {
        m_oSyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(sCommandName, nRequesterId, m_nRequestId++, null));

        XmlDocument oRequestDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        XmlElement oElemCallManager = null;
        XmlAttribute oAttr = null;

        oElemCallManager = oRequestDoc.CreateElement("Type");

        oAttr = oRequestDoc.CreateAttribute("id");
        oAttr.Value = Convert.ToString(8);
        oElemCallManager.Attributes.Append(oAttr);

        oRequestDoc.DocumentElement.FirstChild.AppendChild(oElemCallManager);

        return m_oSyncSscpSession.sendPacket((int)Cmds.SSCP_UnBinding, nRequesterId, oRequestDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// 지능망 서버 바인딩 함수입니다.
    /// </summary>
    /// <remarks>
    /// SSCP 를 지원하는 장치 (IVR, Trancoding 등) 의 Listen Port 를 현재 Application 의 Port 로
    /// 변경합니다. 
    /// </remarks>
    /// <param name="sLocalHost">바인딩할 IP</param>
    /// <param name="sLdapIp">지능망 서버 ip</param>
    /// <param name="nLdapPort">지능망 서버 하단 port</param>
    /// <returns>처리 결과</returns>
    public uint beginBinding(string sLocalHost, string sLdapIp, int nLdapPort)
    {
      const string CMD = "SSCPBinding";
      string sCommandName = CMD;
      uint nRequesterId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      try
      {
        m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(sCommandName, nRequesterId, m_nRequestId++, null));

        XmlDocument oRequestDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        XmlElement oElemCallManager = null;
        XmlAttribute oAttr = null;

        oElemCallManager = oRequestDoc.CreateElement("CallManager");

        oAttr = oRequestDoc.CreateAttribute("ip");
        oAttr.Value = sLocalHost;
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("sscpport");
        oAttr.Value = m_nSscpPort.ToString();
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("type");
        oAttr.Value = Convert.ToString(8);
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("mac");
        oAttr.Value = "";
        oElemCallManager.Attributes.Append(oAttr);

        // The LDAP overloads add ldapIp and ldapPort to the same CallManager element; otherwise
        // the request matches the two-field binding.
        oAttr = oRequestDoc.CreateAttribute("ldapIp");
        oAttr.Value = sLdapIp;
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("ldapPort");
        oAttr.Value = nLdapPort.ToString();
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("mode");
        oAttr.Value = "0";
        oElemCallManager.Attributes.Append(oAttr);

        oRequestDoc.DocumentElement.FirstChild.AppendChild(oElemCallManager);

        m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_Binding, nRequesterId, 0, 0, oRequestDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return nRequesterId;
    }
    
    /// <summary>
    /// 지능망 서버 바인딩 함수입니다.
    /// </summary>
    /// <remarks>
    /// SSCP 를 지원하는 장치 (IVR, Trancoding 등) 의 Listen Port 를 현재 Application 의 Port 로
    /// 변경합니다. 
    /// </remarks>
    /// <param name="sLocalHost">바인딩할 IP</param>
    /// <param name="sLdapIp">지능망 서버 ip</param>
    /// <param name="nLdapPort">지능망 서버 하단 port</param>    
    /// <returns>처리 결과</returns>
    public SSCPResult binding(string sLocalHost, string sLdapIp, int nLdapPort)
    {
      const string CMD = "SSCPBinding";
      string sCommandName = CMD;
      uint nRequesterId = m_oSyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      try
      {
        m_oSyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(sCommandName, nRequesterId, m_nRequestId++, null));

        XmlDocument oRequestDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        XmlElement oElemCallManager = null;
        XmlAttribute oAttr = null;

        oElemCallManager = oRequestDoc.CreateElement("CallManager");

        oAttr = oRequestDoc.CreateAttribute("ip");
        oAttr.Value = sLocalHost;
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("sscpport");
        oAttr.Value = m_nSscpPort.ToString();
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("type");
        oAttr.Value = Convert.ToString(8);
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("mac");
        oAttr.Value = "";
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("ldapIp");
        oAttr.Value = sLdapIp;
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("ldapPort");
        oAttr.Value = nLdapPort.ToString();
        oElemCallManager.Attributes.Append(oAttr);

        oAttr = oRequestDoc.CreateAttribute("mode");
        // Mode 1, as in the other synchronous binding.
        oAttr.Value = "1";
        oElemCallManager.Attributes.Append(oAttr);

        oRequestDoc.DocumentElement.FirstChild.AppendChild(oElemCallManager);

        return m_oSyncSscpSession.sendPacket((int)Cmds.SSCP_Binding, nRequesterId, oRequestDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    

    /// <summary>
    /// SSCP 를 통해서 IVR 의 특정 명령을 요청합니다.
    /// </summary>
    /// <param name="nSystemInfoType">특정 명령 종류 입니다</param>
    /// <returns>요청에 대한 처리 결과를 응답 받기 위한 Id, MessageId 는 응답 메시지에서 전송된다.</returns>
    public uint SscpReqSystemInfo(int nSystemInfoType)
    {
      const string CMD = "GetSystemInfo";
      string sCommandName = CMD;

      if (m_oSyncSscpSession == null || m_oSyncSscpSession.Connected == false)
      {
        throw new Exception("Server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
      }

      // The key and the send both use the async session, so the reply arrives through
      // OnSscpReceived.
      uint nRequesterId = m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();

      try
      {
        // 어플리케이션 Request Queue ID
        m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(sCommandName, nRequesterId, m_nRequestId++, null));

        XmlDocument oRequestDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        XmlElement oElemCallManager = null;
        XmlAttribute oAttr = null;

        oElemCallManager = oRequestDoc.CreateElement("Info");

        oAttr = oRequestDoc.CreateAttribute("type");
        // nSystemInfoType is written as-is, with no range check.
        oAttr.Value = nSystemInfoType.ToString();
        oElemCallManager.Attributes.Append(oAttr);

        oRequestDoc.DocumentElement.FirstChild.AppendChild(oElemCallManager);

        m_oAsyncSscpSession.RequestSend((int)Cmds.SSCP_GetSystemInfo, nRequesterId, 0, 0, oRequestDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return nRequesterId;
    }

    public uint beginSendCli(string cli)
    {
      // A single line is wrapped in a one-element array so both overloads produce identical XML.
      string[] clis = { cli };
      return beginSendCli(clis);
    }

    /// <summary>
    /// SSCP 를 통해서 IVR 에 CLI 를 전송합니다.(비동기)
    /// </summary>
    /// <param name="cli">장치 종류에 따라서 cli 형식이 다름으로, 프로그램에서 처리 해야 한다.</param>
    /// <returns>요청에 대한 처리 결과를 응답 받기 위한 Id, MessageId 는 응답 메시지에서 전송된다.</returns>
    public uint beginSendCli(string[] cli)
    {
      // 장치와 연결 여부를 체크한다.
      if (m_oAsyncSscpSession == null || m_oAsyncSscpSession.Connected == false)
      {
        throw new Exception("Server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
      }

      uint nRequesterId = this.m_oAsyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
      const string CMD = "CLI";
      const int CommandId = (int)Cmds.SSCP_CLI;

      try
      {
        // 수신된 메시지에 대한 처리를 위해 명령을 맵핑하는 테이블에 등록합니다.
        m_oAsyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(CMD, nRequesterId, m_nRequestId++, cli));

        // 서버 명령 문서 를 구한다.
        XmlDocument oDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        // CLI 값을 구성하고 리퀘스트 메시지에 저장합니다.
        XmlElement oNode = null;
        XmlAttribute oAttr = null;
        // One <CLI v="..."/> per entry, in array order. An empty array still sends a CLI request
        // with no CLI elements, and a null array throws NullReferenceException here.
        for (int i = 0; i < cli.Length; i++)
        {
          oNode = oDoc.CreateElement("CLI");
          oAttr = oDoc.CreateAttribute("v");
          // XmlDocument escapes attribute values on serialization, so quotes or angle brackets in
          // a CLI line go out as entities.
          oAttr.Value = cli[i];
          oNode.Attributes.Append(oAttr);

          oDoc.DocumentElement.FirstChild.AppendChild(oNode);
        }

        // 비동기식 메시지 송신
        m_oAsyncSscpSession.RequestSend(CommandId, nRequesterId, 0, 0, oDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }

      // Also the id attribute of the sent request.
      return nRequesterId;
    }

    public SSCPResult sendCli(string cli)
    {
      string[] clis = { cli };
      return sendCli(clis);
    }

    /// <summary>
    /// SSCP 를 통해서 IVR 에 CLI 를 전송합니다.(동기)
    /// </summary>
    /// <param name="cli">장치 종류에 따라서 cli 형식이 다름으로, 프로그램에서 처리 해야 한다.</param>
    /// <returns>요청에 대한 처리 결과를 응답 받기 위한 Id, MessageId 는 응답 메시지에서 전송된다.</returns>
    public SSCPResult sendCli(string[] cli)
    {
      // 장치와 연결 여부를 체크한다.
      if (m_oSyncSscpSession == null || m_oSyncSscpSession.Connected == false)
      {
        throw new Exception("Server(" + m_sHost + ":" + m_nSscpPort.ToString() + ") is not connected!");
      }

      // Built exactly as in beginSendCli, but answered synchronously by sendPacket.
      uint nRequesterId = this.m_oSyncSscpSession.m_oPSMessageKeyManager.getMsgKey();
      const string CMD = "CLI";
      const int CommandId = (int)Cmds.SSCP_CLI;

      try
      {
        // 수신된 메시지에 대한 처리를 위해 명령을 맵핑하는 테이블에 등록합니다.
        m_oSyncSscpSession.m_oPSMessageKeyManager.addRequester(nRequesterId, new RequestMsg(CMD, nRequesterId, m_nRequestId++, cli));

        // 서버 명령 문서 를 구한다.
        XmlDocument oDoc = getSscpDocument(CMD, nRequesterId, CommandType.REQUEST);

        // CLI 값을 구성하고 리퀘스트 메시지에 저장합니다.
        XmlElement oNode = null;
        XmlAttribute oAttr = null;
        for (int i = 0; i < cli.Length; i++)
        {
          oNode = oDoc.CreateElement("CLI");
          oAttr = oDoc.CreateAttribute("v");
          oAttr.Value = cli[i];
          oNode.Attributes.Append(oAttr);

          oDoc.DocumentElement.FirstChild.AppendChild(oNode);
        }

        // 동기식 메시지 송신
        return m_oSyncSscpSession.sendPacket(CommandId, nRequesterId, oDoc.OuterXml);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

  }
  #endregion
}
