using System.Runtime.InteropServices;

internal partial class VideoNative
{

	// 디코드
	[DllImport("xvidcore.dll")]
	public static extern void DecoreData(byte[] source, byte[] result, int length, int id, int flag, int[] mv_info);

	// 디코드
	[DllImport("avcodec.dll")]
	public static extern int DecoreDataH263(byte[] source, byte[] result, int length, int id, int flag, int[] param);

	// 초기화
	[DllImport("avcodec.dll")]
	public static extern int InitDecoreH263(int x, int y);

	// 해제
	[DllImport("avcodec.dll")]
	public static extern int DeleteChannelH263(int index);

	//핸들 할당
	[DllImport("avcodec.dll")]
	public static extern void InitHandleH263();
}
