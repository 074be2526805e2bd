using System;
using System.Drawing.Imaging;
using Player.StreamHandler;
using System.IO;

/// <summary>
/// Holds one shared set of buffers per channel id; the id returned by the native Init calls indexes
/// every array here, so it must stay below CH_NUM.
/// </summary>
public class VideoDecoder
{
	// Channel 당 할당 크기(VGA)
	public static int CH_SIZE = 1036800;

	// 최대 채널 수
	public static int CH_NUM = 32;

	// 채널별 버퍼
	public static byte[][] result = new byte[CH_NUM][];
	/// <summary>
	/// Filled by the H.264 decoder; kept apart from result so both codecs can hold a channel with
	/// the same id at once.
	/// </summary>
	public static byte[][] result_H264 = new byte[CH_NUM][];

	// 채널별 모션 감지 맵
	public static int[][] MVInfomation = new int[CH_NUM][];
	/// <summary>
	/// Nine ints per channel that DecoreDataH264 fills and that are passed in order as the nine
	/// arguments of YV12toRGB24_mmx.
	/// </summary>
	public static int[][] param = new int[CH_NUM][];

	// 채널별 디코딩 플래그
	public static bool isDecoding = false;
	/// <summary>
	/// These flags reject a second concurrent init or delete with WAIT instead of blocking; they
	/// are plain bools, not locks.
	/// </summary>
	public static bool isDecodingH264 = false;

	// 채널별 오류 플래그(-2:대기중, -1:에러발생, 0:성공)
	public static int WAIT = -2;
	public static int FAIL = -1;
	public static int SUCCESS = 0;

	// The value CheckFrame returns for an I-frame (key frame).
	public static int KEYFRAME = 0;

	// 초기값 설정
	private static bool first = true;
	private static bool first_h264 = true;

	// H.264 NAL 시작 코드
	private static byte[] H264_Header = { 0, 0, 0, 1, 0x67, 0x42, 0x0, 0x1E, 0x8b, 0x68,
												 0x14, 0x1f, 0x10, 0, 0, 0, 1, 0x68, 0xce,
												 0x38, 0x80
											  };

	/// <summary>
	/// The header reader returns a negative coding type for a sequence header; in that case width
	/// and height are taken from it and the frame right after it is read, so the caller gets the
	/// picture type.
	/// </summary>
	public unsafe static int CheckFrame(Player.StreamHandler.StreamElement element, ref int width, ref int height)
	{
		fixed (byte* p = element.getData())
		{
			VideoNative.Picture_Info pi = new VideoNative.Picture_Info();

			int offset = VideoNative.HeaderReader(p, element.getLength(), ref pi);

			if (pi.coding_type == -2 || pi.coding_type == -3)
			{
				width = pi.width;
				height = pi.height;
				offset = VideoNative.HeaderReader(p + offset, element.getLength() - offset, ref pi);
				return pi.coding_type;
			}
			else
			{
				return pi.coding_type;
			}
		}
	}

	/// <summary>
	/// Same as the element overload, for a raw buffer of which only the first len bytes are read.
	/// </summary>
	public unsafe static int CheckFrame(byte[] data, int len, ref int width, ref int height)
	{
		fixed (byte* p = data)
		{
			VideoNative.Picture_Info pi = new VideoNative.Picture_Info();

			int offset = VideoNative.HeaderReader(p, len, ref pi);

			if (pi.coding_type == -2 || pi.coding_type == -3)
			{
				width = pi.width;
				height = pi.height;
				offset = VideoNative.HeaderReader(p + offset, len - offset, ref pi);
				return pi.coding_type;
			}
			else
			{
				return pi.coding_type;
			}
		}
	}

	public unsafe static int CheckFrame(Player.StreamHandler.StreamElement element)
	{
		fixed (byte* p = element.getData())
		{
			VideoNative.Picture_Info pi = new VideoNative.Picture_Info();

			int offset = VideoNative.HeaderReader(p, element.getLength(), ref pi);

			if (pi.coding_type == -2 || pi.coding_type == -3)
			{
				offset = VideoNative.HeaderReader(p + offset, element.getLength() - offset, ref pi);
				return pi.coding_type;
			}
			else
			{
				return pi.coding_type;
			}
		}
	}

	public unsafe static int CheckFrame(byte[] data, int len)
	{
		fixed (byte* p = data)
		{
			VideoNative.Picture_Info pi = new VideoNative.Picture_Info();

			int offset = VideoNative.HeaderReader(p, len, ref pi);

			if (pi.coding_type == -2 || pi.coding_type == -3)
			{
				offset = VideoNative.HeaderReader(p + offset, len - offset, ref pi);
				return pi.coding_type;
			}
			else
			{
				return pi.coding_type;
			}
		}
	}

	/// <summary>
	/// The caller must keep data pinned for the whole call.
	/// </summary>
	public unsafe static int CheckFrame(byte* data, int len)
	{
		VideoNative.Picture_Info pi = new VideoNative.Picture_Info();

		int offset = VideoNative.HeaderReader(data, len, ref pi);

		if (pi.coding_type == -2 || pi.coding_type == -3)
		{
			offset = VideoNative.HeaderReader(data + offset, len - offset, ref pi);
			return pi.coding_type;
		}
		else
		{
			return pi.coding_type;
		}
	}

	// 버퍼영역 확보
	public static void Init()
	{
		for (int i = 0; i < CH_NUM; i++)
			result[i] = new byte[CH_SIZE];
		for (int i = 0; i < CH_NUM; i++)
			MVInfomation[i] = new int[21600];
	}

	public static void Init_H264()
	{
		for (int i = 0; i < CH_NUM; i++)
			result_H264[i] = new byte[CH_SIZE];
		for (int i = 0; i < CH_NUM; i++)
			param[i] = new int[9];
	}

	// 디코딩 초기화
	public static int DecoderInit(int w, int h)
	{
		// 디코딩 전에 1번만 호출
		if (first)
		{
			// 코덱 핸들 할당
			VideoNative.InitHandle();

			// 모션 감지 핸들 할당
			VideoNative.detectMotionInit();

			// 버퍼 초기화
			Init();
			// Cleared only after the native handles and buffers exist, so a throw above makes the
			// next call retry the setup.
			first = false;
		}

		// 이미 다른 특정 채널이 사용중이면 대기 상태 -2를 리턴
		if (isDecoding)
		{
			return WAIT;
		}

		// Stays -1 when the native init reports failure, so a caller can tell a failed channel
		// from WAIT.
		int returnValue = -1;

		// 디코딩 시작
		isDecoding = true;
		try
		{
			// 초기화 실패 : 해상도 비정상
			if (w <= 0 || h <= 0 || (long)w * h * 3 > CH_SIZE)
			{
				isDecoding = false;
				return FAIL;
			}

			//*************
			//** 초기화  **
			//*************

			// 디코딩 핸들 할당(채널 번호가 리턴됨)
			returnValue = VideoNative.InitDecore(w, h);

			// Motion buffers are allocated only for a valid channel id.
			if (returnValue > -1)
			{
				// 모션 감지 버퍼 할당
				VideoNative.detectMotionChAlloc(w, h, returnValue);
			}

			// 처리 종료
			isDecoding = false;

			return returnValue;
		}
		catch (Exception e)
		{
			// 에러 발생

			// 일단 처리 종료
			isDecoding = false;
			return FAIL;
		}
	}

	// 디코딩 초기화
	public static int DecoderInit_H264(int w, int h)
	{
		// 디코딩 전에 1번만 호출
		if (first_h264)
		{
			// 코덱 핸들 할당
			try
			{
				// A failure here is ignored, so a missing handle shows up later as a failed
				// InitDecoreH264 instead.
				VideoNative.InitHandleH264();
			}
			catch (Exception)
			{
			}

			// 버퍼 초기화
			Init_H264();
			// Buffers are allocated even if the handle call threw.
			first_h264 = false;
		}

		// 이미 다른 특정 채널이 사용중이면 대기 상태 -2를 리턴
		if (isDecodingH264)
			return WAIT;

		int returnValue = -1;

		// 디코딩 시작
		isDecodingH264 = true;
		try
		{
			// 초기화 실패 : 해상도 비정상
			if (w <= 0 || h <= 0 || (long)w * h * 3 > CH_SIZE)
			{
				isDecodingH264 = false;
				return FAIL;
			}

			//*************
			//** 초기화  **
			//*************

			// 디코딩 핸들 할당(채널 번호가 리턴됨)
			returnValue = VideoNative.InitDecoreH264(w, h);

			// The fixed parameter set is fed once so the decoder can decode frames that carry no
			// parameter set of their own.
			if (returnValue > -1)
			{
				// SPS, PPS 매핑
				DecoderMain_H264(H264_Header, H264_Header.Length, returnValue, true);
			}

			// 처리 종료
			isDecodingH264 = false;

			return returnValue;
		}
		catch (Exception e)
		{
			// 에러 발생

			// 일단 처리 종료
			isDecodingH264 = false;
			return FAIL;
		}
	}

	// 디코딩 해제
	public static int DecoderDelete(int id)
	{
		// 이미 다른 특정 채널이 사용중이면 대기 상태 -2를 리턴
		if (isDecoding)
			return WAIT;

		// 디코딩 시작
		isDecoding = true;
		// isDecoding is already set, so every early return must clear it again.
		if (id < 0)
		{
			isDecoding = false;
			return FAIL;
		}

		try
		{
			// 핸들 유무 체크
			if (CheckID(id) == FAIL)
			{
				isDecoding = false;
				return FAIL;
			}

			//*************
			//** 해제 **
			//*************

			// 모션 핸들 해제
			VideoNative.detectMotionFree(id);

			// 디코딩 핸들 해제
			VideoNative.DeleteChannel(id);

			// 처리 종료
			isDecoding = false;
			return SUCCESS;
		}
		catch (Exception e)
		{
			isDecoding = false;

			return FAIL;
		}
	}

	public static int DecoderDelete_H264(int id)
	{
		// 이미 다른 특정 채널이 사용중이면 대기 상태 -2를 리턴
		if (isDecodingH264)
			return WAIT;

		// 디코딩 시작
		isDecodingH264 = true;
		if (id < 0)
		{
			isDecodingH264 = false;
			return FAIL;
		}

		try
		{
			//*************
			//** 해제 **
			//*************

			// 디코딩 핸들 해제
			VideoNative.DeleteChannelH264(id);

			// 처리 종료
			isDecodingH264 = false;
			return SUCCESS;
		}
		catch (Exception e)
		{
			isDecodingH264 = false;

			return FAIL;
		}
	}

	public static int CheckID(int id)
	{
		if (id < 0)
			return FAIL;

		return SUCCESS;
	}

	// 디코딩
	private static int errorIndex;
	/// <summary>
	/// flag is passed on as 1 or 0; the RGB frame lands in result[id] and the motion data in
	/// MVInfomation[id].
	/// </summary>
	public static int DecoderMain(byte[] source, int len, int id, bool flag)
	{
		/*  return -1   디코딩 에러
		    return 0    디코딩 성공
		*/
		if (source == null)
		{
			return FAIL;
		}

		if (id < 0)
		{
			return FAIL;
		}

		if (len < 0 || len > source.Length)
		{
			return FAIL;
		}


		try
		{
			//****************
			//** 디코딩 시작 **
			//****************
			Int32 flag_;

			flag_ = 1;

			if (flag == false)
				flag_ = 0;

			int iSkipDeblock = 0;

			// 디코딩
			VideoNative.DecoreData(source, result[id], len, id, flag_, MVInfomation[id], iSkipDeblock);

			return SUCCESS;
		}
		catch (Exception e)
		{
			// 에러 덤프
			errorIndex++;
			// On failure the frame is written to a numbered file in the working directory;
			// CreateNew throws if that file already exists.
			try
			{
				if (CheckFrame(source, len) == KEYFRAME)
				{
					FileStream fs = new FileStream("DecordingError_I_Frame_" + errorIndex + ".dat", FileMode.CreateNew);
					fs.Write(source, 0, len);
					fs.Close();
				}
				else
				{
					FileStream fs = new FileStream("DecordingError_P_Frame_" + errorIndex + ".dat", FileMode.CreateNew);
					fs.Write(source, 0, len);
					fs.Close();
				}
			}
			catch (IOException)
			{
			}

			return FAIL;
		}
	}

	public static int DecoderMain_H264(byte[] source, int len, int id, bool flag)
	{
		/*  return -1   디코딩 에러
		    return 0    디코딩 성공
		*/
		if (source == null)
		{
			return FAIL;
		}

		if (id < 0)
		{
			return FAIL;
		}

		if (len < 0 || len > source.Length)
		{
			return FAIL;
		}

		int returnValue = 0;
		try
		{
			//****************
			//** 디코딩 시작 **
			//****************

			Int32 flag_;

			flag_ = 1;

			if (flag == false)
				flag_ = 0;

			// 비디오 스트림 디코딩
			returnValue = VideoNative.DecoreDataH264(source, result_H264[id], len, id, flag_, param[id]);


			// Only 200 means a picture is ready; any other code, including 0, is a failure.
			if (returnValue == 200)
			{
				VideoNative.YV12toRGB24_mmx(param[id][0], param[id][1], param[id][2],
					param[id][3], param[id][4], param[id][5],
						  param[id][6], param[id][7], param[id][8]);

				return SUCCESS;
			}
			else
				return FAIL;
		}
		catch (Exception e)
		{
			return FAIL;
		}
	}

	// 모션 감지
	public static int TrackMotionDetection(int mode, int id, int sensitivity)
	{
		try
		{
			int returnValue;
			// Uses the last frame decoded by DecoderMain for this id, so it must follow a
			// successful decode.
			returnValue = VideoNative.detectMotion(result[id], MVInfomation[id], id, mode, sensitivity);
			return returnValue;
		}
		catch (Exception e)
		{
			return FAIL;
		}
	}
}
