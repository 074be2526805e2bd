/*
 * Declares P/Invoke entry points into native libraries for video decoding, YV12-to-RGB24
 * conversion, motion detection and header parsing. The xvidcore, H.264 and H.263 groups share one
 * shape: a handle setup call, an init taking width and height, a decode call taking source and
 * result buffers plus an int id, and a delete taking an int index.
 */
using System.Runtime.InteropServices;

// 비디오 코덱 관련 C함수를 정의한 클래스

public class VideoNative
{

	// 디코드
	[DllImport("xvidcore.dll")]
	public static extern void DecoreData(byte[] source, byte[] result, int length, int id, int flag, int[] mv_info, int deblock);

	/// <summary>
	/// Binds to the same exported DecoreData entry as the overload above, but passes no final
	/// deblock argument.
	/// </summary>
	[DllImport("xvidcore.dll")]
	public static extern void DecoreData(byte[] source, byte[] result, int length, int id, int flag, int[] mv_info);

	// 초기화
	[DllImport("xvidcore.dll")]
	public static extern int InitDecore(int x, int y);


	// 해제
	[DllImport("xvidcore.dll")]
	public static extern int DeleteChannel(int index);

	//핸들 할당
	[DllImport("xvidcore.dll")]
	public static extern void InitHandle();


	// 디코드
	[DllImport("avcodec.dll")]
	public static extern int DecoreDataH264(byte[] source, byte[] result, int length, int id, int flag, int[] param);

	// 초기화
	[DllImport("avcodec.dll")]
	public static extern int InitDecoreH264(int x, int y);


	// 해제
	[DllImport("avcodec.dll")]
	public static extern int DeleteChannelH264(int index);

	//핸들 할당
	[DllImport("avcodec.dll")]
	public static extern void InitHandleH264();

	/// <summary>
	/// Same signatures as the H.264 functions, in the same library.
	/// </summary>
	[DllImport("avcodec.dll")]
	public static extern int DecoreDataH263(byte[] source, byte[] result, int length, int id, int flag, int[] param);

	[DllImport("avcodec.dll")]
	public static extern int InitDecoreH263(int x, int y);

	[DllImport("avcodec.dll")]
	public static extern int DeleteChannelH263(int index);

	[DllImport("avcodec.dll")]
	public static extern void InitHandleH263();


	//YUV테 RGB 컬러 스페이스 변환
	[DllImport("h264dec.dll")]
	public static extern void YV12toRGB24_mmx
		(int puc_y, int stride_y, int puc_u, int puc_v
		, int stride_uv, int puc_out
		,int width_y, int height_y, int _stride_out);

	//모션 감지
	[DllImport("MotionDetectMV.dll")]
	public static extern int detectMotion(byte[] source, int[] MB_Info, int ChannelID, int mode, int sesitivity);

	/// <summary>
	/// Takes the same channel id that detectMotion and detectMotionFree use.
	/// </summary>
	[DllImport("MotionDetectMV.dll")]
	public static extern void detectMotionChAlloc(int Width, int Height, int ChannelID);

	[DllImport("MotionDetectMV.dll")]
	public static extern void detectMotionFree(int ChannelID);

	[DllImport("MotionDetectMV.dll")]
	public static extern void detectMotionInit();

	/// <summary>
	/// C# structs default to sequential layout, so these three ints marshal in declared order, and
	/// HeaderReader fills them through its ref parameter.
	/// </summary>
	public struct Picture_Info
	{
		public int coding_type;
		public int width;
		public int height;
	}

	// 비디오 파일 정보 읽어오기
	[DllImport("HeaderReader.dll")]
	public unsafe static extern int HeaderReader(byte* source, int length, ref Picture_Info info);
}
