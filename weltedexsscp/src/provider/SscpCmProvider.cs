using weltedex.sscp.manager;

namespace weltedex.sscp.provider
{
  #region SscpCmProvider definition

  /// <summary>
  /// SSCP 를 지원하는 장치 중 SSCP Call Manager 장치를 제어하기 위한 장치 프로바이더 객체입니다.
  /// </summary>
  /// <remarks>
  /// SscpProvider 에 대한 설명을 참조 하시기 바립니다.
  /// 또한 SSCP Call Manager 에 특화된 명령에 대한 처리 인터페이스를 아래의 소스코드로 구현합니다. 
  /// </remarks>
  public class SscpCmProvider : SscpProvider
  {
    /// <summary>
    /// SSCP Call Manager 객체를 제어하기 위한 장치 프로바이더 객체의 생성자 함수 입니다.
    /// </summary>
    /// <param name="sHost">Ivr Server IP</param>
    /// <param name="nPort">Ivr Server Port</param>
    public SscpCmProvider(string sHost, int nPort)
      : base(sHost, nPort)
    { }
  }

  #endregion

}
