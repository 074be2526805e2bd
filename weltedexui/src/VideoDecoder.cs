/*
 * Manages native video decoder channels for three codec paths: a default one, H.264 and H.263.
 * Each path lazily creates its native handle and per-channel managed buffers on its first init
 * call, and gets a channel id from the native layer. Decode calls write into the buffer slot
 * indexed by that id, and delete calls release the channel. Each path has a static busy flag, so
 * an init or delete that starts while another is running on the same path returns WAIT. Decode
 * calls do not check these flags.
 */
extern alias player;
using VideoNative = player::VideoNative;
using System;
using System.Diagnostics;


public class VideoDecoder
{
	/// <summary>
	/// Size in bytes of each channel's output buffer, allocated once per channel by the matching
	/// Init method.
	/// </summary>
	public static int CH_SIZE = 1036800;	
	public static int CH_NUM = 32;				// channel 최대 32
	/// <summary>
	/// Output buffers indexed directly by channel id, so an id must be below CH_NUM to have a slot.
	/// </summary>
	public static byte[][] result = new byte [CH_NUM][];
	public static byte[][] result_H264 = new byte [CH_NUM][];
	public static byte[][] result_H263 = new byte [CH_NUM][];
		
	/// <summary>
	/// Per-channel int arrays of 21600 entries, allocated in Init and passed to DecoreData on every
	/// default-path decode.
	/// </summary>
	public static int[][] MVInfomation = new int [CH_NUM][];
	/// <summary>
	/// Nine ints per channel that DecoreDataH264 fills and DecoderMain_H264 passes, in index order
	/// 0 to 8, to YV12toRGB24_mmx.
	/// </summary>
	public static int[][] param = new int [CH_NUM][];
	public static int[][] param_h263 = new int [CH_NUM][];
	
	/// <summary>
	/// Busy flags for init and delete, one per path; a call that finds its flag set returns WAIT
	/// without touching the native layer.
	/// </summary>
	public static bool isDecoding = false;
	public static bool isDecodingH264 = false;
	public static bool isDecodingH263 = false;
	/// <summary>
	/// Status codes returned to callers; init methods also return a native channel id, which is 0
	/// or more on success.
	/// </summary>
	public static int WAIT = -2;  
	public static int FAIL = -1;
	public static int SUCCESS = 0;
	/// <summary>
	/// Set until the first init call of each path has created the native handle and buffers.
	/// </summary>
	private static bool first = true;
	private static bool first_h264 = true;
	private static bool first_h263 = true;
	
	
	//test rawdata
	
	private static byte[] H264_Header = {0x00,0x00,0x00,0x01,0x67,0x42,0x00,0x1e,0x8b,0x68,0x14,0x1f,0x10,0x00,0x00,0x00,0x01,0x68,0xce,0x38,0x80};	
	  //4byte Delimiter Code + SPS + 4byte Delimiter Code + PPS
	  //00 00 00 01 67 42 00 1E 8B 68 14 1F 10 00 00 00 01 68 CE 38 80
	  		  
	public static void Init()
	{
		// Allocates every channel up front: 32 × 1036800 = 33,177,600 bytes for one path's result
		// buffers.
		for (int i = 0; i < CH_NUM; i++ ) 
		{
			result[i] = new byte [CH_SIZE];
		}
		for (int i = 0; i < CH_NUM; i++ ) 
		{
			MVInfomation[i] = new int [21600];
		}
	}
	
	public static void Init_H264()
	{
		for (int i = 0; i < CH_NUM; i++ ) 
		{
			result_H264[i] = new byte [CH_SIZE];
		}
		for (int i = 0; i < CH_NUM; i++ ) 
		{
			param[i] = new int [9];
		}
	}
	
	public static void Init_H263()
	{
		for (int i = 0; i < CH_NUM; i++ ) 
		{
			result_H263[i] = new byte [CH_SIZE];
		}
		for (int i = 0; i < CH_NUM; i++ ) 
		{
			param_h263[i] = new int [9];
		}
	}
	
	public static int DecoderInit (int w, int h)
	{	
		// One-time setup runs before the busy check, so the native handle and buffers exist before
		// any channel is created.
		if (first)
		{
			VideoNative.InitHandle();
			Init();
			first = false;
		}		
		
		if (isDecoding) 
			return WAIT;

		int id = -1;
		isDecoding = true;
		try 
		{
		
			if (w <= 0 || h <= 0)
			{
				isDecoding = false;
				return FAIL;
			}
			

			// The native id is returned unchanged, so a negative value from InitDecore reaches the
			// caller as is.
			id = VideoNative.InitDecore(w, h);				
				
			// isDecoding is cleared whether or not the native id is valid.
			isDecoding = false;
			return id;
		}  
		catch (Exception ex) 
		{	
			// id is still -1 here if the exception came before InitDecore returned.
			Trace.WriteLine("[initDecore] " + id.ToString()); 			
			Trace.WriteLine(ex.ToString());
			isDecoding = false;
			return FAIL;

		}
	}
	
	public static int DecoderInit_H264 (int w, int h)
	{	
		if (first_h264)
		{
			// A failure here is only shown in a message box; Init_H264 still runs and first_h264
			// is still cleared, so the handle is not created again on later calls.
			try
			{
				VideoNative.InitHandleH264();
			}
			catch (Exception ex){
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			Init_H264();
			first_h264 = false;
		}		
		
		if (isDecodingH264) 
			return WAIT;

		int id = -1;
		isDecodingH264 = true;
		try 
		{
		
			// An early FAIL here clears isDecodingH264 before returning.
			if (w <= 0 || h <= 0)
			{
				isDecodingH264 = false;
				return FAIL;
			}
			
			id = VideoNative.InitDecoreH264(w, h); 
			Trace.WriteLine("[H264Decode] CreateDecoder : "+w+" : "+h+" #############  ID : "+ id.ToString());
				
			// The fixed header bytes are decoded once on a new channel; the result is ignored, so
			// the id is returned even if that decode fails.
			if(id>-1){
				int ret = DecoderMain_H264(H264_Header, H264_Header.Length, id, true); //test first H264_Header send ... 
			}
			isDecodingH264 = false;
			return id;
		}  
		catch (Exception ex) 
		{	
			Trace.WriteLine("[initDecore] " + id.ToString()); 			
			Trace.WriteLine(ex.ToString());
			isDecodingH264 = false;
			return FAIL;

		}
	}	
	
	public static int DecoderInit_H263 (int w, int h)
	{	
		if (first_h263)
		{
			try
			{
				VideoNative.InitHandleH263();
			}
			catch (Exception ex){
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			Init_H263();
			first_h263 = false;
		}		
		
		if (isDecodingH263) 
			return WAIT;

		int id = -1;
		isDecodingH263 = true;
		try 
		{
		
			// An early FAIL here clears isDecodingH263 before returning.
			if (w <= 0 || h <= 0)
			{
				isDecodingH263 = false;
				return FAIL;
			}
			
			id = VideoNative.InitDecoreH263(w, h);
			Trace.WriteLine("[H263Decode] CreateDecoder : "+w+" : "+h+" #############  ID : "+ id.ToString());			
				
			// H264_Header is fed through the H.263 decode path here, and its result is also
			// ignored.
			if(id>-1){
				int ret = DecoderMain_H263(H264_Header, H264_Header.Length, id, true);
			}
			isDecodingH263 = false;
			return id;
		}  
		catch (Exception ex) 
		{	
			Trace.WriteLine("[initDecore] " + id.ToString()); 			
			Trace.WriteLine(ex.ToString());
			isDecodingH263 = false;
			return FAIL;

		}	
	}	
	
	
	public static int DecoderDelete(int id)
	{	
		// The busy check comes before id validation, so a negative id gets WAIT rather than FAIL
		// while another call holds the flag.
		if (isDecoding) 
			return WAIT;
		isDecoding = true;
		
		if(id < 0 ) {
			Trace.WriteLine("[MPEG4Debug] ###### ID Error DecoderDelete: "+id);	
			isDecoding = false;
			return FAIL;
		}
		try 
		{
			// id is already known to be non-negative here, so this check passes.
			if (CheckID(id) == FAIL)
			{
				isDecoding = false;
				return FAIL; 
			}
			// A nonzero native result is only logged; the method still returns SUCCESS, and only
			// an exception yields FAIL.
			if (VideoNative.DeleteChannel(id)  == 0)
			{
				Trace.WriteLine("[Decoder Dispose : " + id.ToString() + "]");
			}
			else
			{				
				Trace.WriteLine("[Decoder Dispose False : " + id.ToString() + "]");
			}
			isDecoding = false;
			return SUCCESS;
		}  
		catch (Exception ex) 
		{
			Trace.WriteLine("[delete channels mpeg ] " + id + " = " + ex.ToString());				
			isDecoding = false;
			return FAIL;

		}	
	}
	
	public static int DecoderDelete_H264(int id)
	{	
		if (isDecodingH264) 
			return WAIT;
		
		// Validation happens before the flag is set, so a bad id never holds the busy flag.
		if(id < 0 ) {
			Trace.WriteLine("[H264Debug] ###### ID Error DecoderDelete_H264: "+id);	
			isDecodingH264 = false;
			return FAIL;
		}
		
		Trace.WriteLine("[H264Decode] DeleteDecoder  #############  ID : "+ id.ToString());
		isDecodingH264 = true;

		Trace.WriteLine("[H264Decode] DecoderDelete_H264 " + id);
		try 
		{
			if (VideoNative.DeleteChannelH264(id)  == 0)
			{
				Trace.WriteLine("[H264 Decoder Dispose : " + id.ToString() + "]");
			}
			else
			{				
				Trace.WriteLine("[H264 Decoder Dispose False : " + id.ToString() + "]");
			}
			isDecodingH264 = false;
			return SUCCESS;
		}  
		catch (Exception ex) 
		{
			Trace.WriteLine("[delete channels h264 ] " + id + " = " + ex.ToString());				
			isDecodingH264 = false;
			return FAIL;

		}		
	}
	
	public static int DecoderDelete_H263(int id)
	{	
		if (isDecodingH263) 
			return WAIT;
		
		if(id < 0 ) {
			Trace.WriteLine("[H263Debug] ###### ID Error DecoderDelete_H263: "+id);	
			isDecodingH263 = false;
			return FAIL;
		}
		
		Trace.WriteLine("[H263Decode] DeleteDecoder  #############  ID : "+ id.ToString());
		isDecodingH263 = true;
		
		Trace.WriteLine("[H263Decode] DecoderDelete_H263 " + id);
		try 
		{
			if (VideoNative.DeleteChannelH263(id)  == 0)
			{
				Trace.WriteLine("[H263 Decoder Dispose : " + id.ToString() + "]");
			}
			else
			{				
				Trace.WriteLine("[H263 Decoder Dispose False : " + id.ToString() + "]");
			}
			isDecodingH263 = false;
			return SUCCESS;
		}  
		catch (Exception ex) 
		{
			Trace.WriteLine("[delete channels h263 ] " + id + " = " + ex.ToString());				
			isDecodingH263 = false;
			return FAIL;

		}	
	}	

	/// <summary>
	/// Tests only the sign; an id of CH_NUM or more passes.
	/// </summary>
	public static int CheckID (int id)
	{
		if (id < 0 ) return FAIL;
		return SUCCESS;
	}

	/// <summary>
	/// Not gated by isDecoding, so it can run during an init or delete of the default path.
	/// </summary>
	public static int DecoderMain (byte[] source, int len, int id, bool flag)
	{
		if (source == null) 
			return FAIL;
		if(id < 0 ) {
			Trace.WriteLine("[H264Debug] ###### ID Error DecoderMain: "+id);	
			return FAIL;
		}

		try 
		{
			// The bool is passed to the native call as 1 for true and 0 for false.
			int f = 1;
			if (!flag) f = 0;
			// The native return value is not checked, so any completed call returns SUCCESS. An id
			// of 32 or more throws IndexOutOfRangeException here, which the catch turns into FAIL.
			VideoNative.DecoreData (source, result[id], len, id, f, MVInfomation[id]);
			return SUCCESS;
		}  
		catch (Exception ex) 
		{
			Trace.WriteLine("[Decoder] " + id.ToString());

			Trace.WriteLine(ex.ToString());
			return FAIL;

		}		
	
	}
	
	public static int DecoderMain_H264 (byte[] source, int len, int id, bool flag)
	{
		if (source == null) 
		{
			Trace.WriteLine("[H264Debug] DecoderMain_H264 error : source == null");
			return FAIL;
		}
		if(id < 0 ) {
			Trace.WriteLine("[H264Debug] ###### ID Error DecoderMain_H264: "+id);	
			return FAIL;
		}
		int ret = 0;
		try 
		{
			int f = 1;
			if (!flag) f = 0;
			ret = VideoNative.DecoreDataH264 (source, result_H264[id], len, id, f, param[id]);
			// Only a native result of 200 leads to colour conversion and SUCCESS; any other value
			// returns FAIL without converting.
			if(ret == 200)
			{
 				VideoNative.YV12toRGB24_mmx(param[id][0], param[id][1], param[id][2],param[id][3], param[id][4],param[id][5],param[id][6],param[id][7],param[id][8]);
				return SUCCESS;
			}
			else
			{
				return FAIL;
			}
			
		} 	
		catch (Exception ex) 
		{
			Trace.WriteLine("[Decoder] " + id.ToString());
			Trace.WriteLine(ex.ToString());
			return FAIL;

		}		
	}
		
	/// <summary>
	/// Mirrors DecoderMain_H264, using the H.263 buffers and parameter arrays.
	/// </summary>
	public static int DecoderMain_H263 (byte[] source, int len, int id, bool flag)
	{
		if (source == null) 
		{
			Trace.WriteLine("[H263Debug] DecoderMain_H263 error : source == null");
			return FAIL;
		}
		if(id < 0 ) {
			Trace.WriteLine("[H263Debug] ###### ID Error DecoderMain_H263: "+id);	
			return FAIL;
		}
		int ret = 0;
		try 
		{
			int f = 1;
			if (!flag) f = 0;
			ret = VideoNative.DecoreDataH263(source, result_H263[id], len, id, f, param_h263[id]);
			// As in the H.264 path, only 200 triggers YV12toRGB24_mmx using the nine values the
			// decode just wrote to param_h263[id].
			if(ret == 200)
			{
 				VideoNative.YV12toRGB24_mmx(param_h263[id][0], param_h263[id][1], param_h263[id][2],param_h263[id][3], param_h263[id][4],param_h263[id][5],param_h263[id][6],param_h263[id][7],param_h263[id][8]);
				return SUCCESS;
			}
			else
			{
				return FAIL;
			}
		} 	
		catch (Exception ex) 
		{
			Trace.WriteLine("[Decoder] " + id.ToString());
			Trace.WriteLine(ex.ToString());
			return FAIL;

		}		
	}
}
