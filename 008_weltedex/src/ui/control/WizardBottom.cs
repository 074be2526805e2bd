using System.Windows.Forms;

namespace weltedex.ui.control
{
	/// <summary>
	/// 다음 버튼 클릭 이벤트 delegate
	/// </summary>
	public delegate void NextButtonEventHandler();

	/// <summary>
	/// 뒤로 버튼 클릭 이벤트 delegate
	/// </summary>
	public delegate void BackButtonEventHandler();
	/// <summary>
	/// 취소 버튼 클릭 이벤트 delegate
	/// </summary>
	public delegate void CancelButtonEventHandler();
}
