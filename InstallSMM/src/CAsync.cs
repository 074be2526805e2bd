/*
 * Holds the state of one web request (request, response, response stream and a 1024-byte read
 * buffer), and a separate 1,000,000-byte byte buffer with its own size value.
 */
using System.Net;
using System.IO;

namespace InstallSMM
{
	public class RequestState
	{
		// This class stores the State of the request.
		private const int BUFFER_SIZE = 1024;
		public byte[] bufferRead;
		public WebRequest request;
		public  WebResponse response;
		public Stream responseStream;
		public RequestState()
		{
			// Only the read buffer is allocated here; the request and stream start out null until
			// a caller assigns them.
			bufferRead = new byte[BUFFER_SIZE];
			request = null;
			responseStream = null;
		}
	}

    class AsyncGlobal
	{
		private int m_nTotalSize;
		public void	AsyncGlobalFile()	{
		}
		

		public byte [] BufferList	{
			get { return m_oBufferList; } 
			set { m_oBufferList = value; }
		}	
		
		public int TotalSize	{
			get { return m_nTotalSize;	} 
			set { m_nTotalSize = value; }
		}	

		/// <summary>
		/// TotalSize is stored separately and this class does not keep it in step with the array's
		/// length.
		/// </summary>
		private byte [] m_oBufferList = new byte [1000000];
	}
}
