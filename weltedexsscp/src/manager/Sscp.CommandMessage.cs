namespace weltedex.sscp.manager
{
	/// <summary>
	/// <para>요청 메시지를 정의하는 클래스입니다.</para>
	/// <para>[호출자 -> 프로그램] 으로 SSCP 메시지 처리를 요청하는 메시지를 정의하고 있습니다.</para>
	/// <para> SSCP 프로그램은 반드시 요청자에게 Response 메시지를 송신 해야 합니다.</para>
	/// </summary>
	public class RequestMsg
	{
		/// <summary>
		/// 요청하고자 하는 명령에 대한 이름입니다.
		/// </summary>
		protected string m_sCmdName = string.Empty;

		/// <summary>
		/// 어플리케이션에서 관리하는 메시지 ID 입니다.
		/// </summary>
		protected uint m_nMsgId = 0;
    
		/// <summary>
		/// 어플리케이션에서 관리하는 요청자 Id
		/// </summary>
		protected uint m_nRequester = 0;

    /// <summary>
    /// 어플리케이션에서 처리하는 오브젝트
    /// </summary>
    protected object m_oRequestMsg = null;

		/// <summary>
		/// RequestMsg 생성자 입니다.
		/// </summary>
		/// <param name="sCmdName">명령어 이름</param>
		/// <param name="nMsgId">어플리케이션에서 관리하는 메시지 Id</param>
		/// <param name="nRequester">어플리케이션에서 관리하는 요청자 Id</param>
    /// <param name="oRequestMsg">요청 메시지에 대한 오브젝트</param>
    public RequestMsg(string sCmdName, uint nMsgId, uint nRequester, object oRequestMsg)
		{
			// SscpProvider passes its requester-table key as nMsgId, which is also the XML id
			// attribute.
			m_sCmdName = sCmdName;
			m_nMsgId = nMsgId;
			// SscpProvider passes its per-provider request counter here, not the table key.
			m_nRequester = nRequester;
      // May be null. The CLI methods store the sent string array here, so a reply handler can see
      // which lines were sent.
      m_oRequestMsg = oRequestMsg;
		}

		/// <summary>
		/// 명령어의 이름을 구합니다.
		/// </summary>
		/// <value>명령어 이름을 나타내는 string 값</value>
		public string CmdName
		{
			get { return m_sCmdName; }
		}

		/// <summary>
		/// 어플리케이션에서 관리하는 메시지 Id 를 구합니다.
		/// </summary>
		/// <value>메시지 Id 를 나타내는 uint 값</value>
		public uint MessageId
		{
			get { return m_nMsgId; }
		}

		/// <summary>
		/// 어플리케이션에서 관리하는 요청자 Id 를 구합니다.
		/// </summary>
		/// <value>요청자 Id 를 나타내는 uint 값</value>
		public uint Requester
		{
			get { return m_nRequester; }
		}
    
    /// <summary>
    /// 어플리케이션에서 관리하는 요청 메시지 Object 를 구합니다.
    /// </summary>
    /// <value>요청 메시지에 대한 Object 를 나타내는 object 값</value>
    public object Message
    {
      get { return m_oRequestMsg; }
    }
	}


}
