namespace weltedex.ui.conf
{
	/// <summary>
	/// 압축풀기 완료 이벤트 delegate
	/// </summary>
	public delegate void UnZipCompleteHandeler();

}
