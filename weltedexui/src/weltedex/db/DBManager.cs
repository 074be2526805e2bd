using System;
using System.Text;
using Npgsql;
using static weltedex.debug.DebugView;

namespace weltedex.db
{
	/// <summary>
	/// DBManager Class is the Database Control for AnyPoint FMS.
	/// </summary>
	public class DBManager
	{
		/// <summary>
		/// Single connection shared by every query; ExecuteReader and ExecuteNonQuery lock on this
		/// instance before using it.
		/// </summary>
		private NpgsqlConnection m_oConnection;	// DB의 Connection정보를 저장한다.
		private string m_sIp;
		private int m_nPort;
		private string m_sId;
		private string m_sPwd;
		private string m_sDatabaseName = "";  //AnyNode version 2.0 module 관련 속성 추가 (PostgreSQL7.x 버전에는 존재하지 않음)
		
		/// <summary>
		/// Constructor Function which is initialize member variable.
		/// </summary>
		public DBManager(string sIp, int nPort, string sId, string sPwd, string sDatabaseName)
		{
			m_sDatabaseName = sDatabaseName;
			m_sIp = sIp;
			m_nPort = nPort;
			m_sId = sId;
			m_sPwd = sPwd;

			try
			{
				InitDBConnection();
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// DBManager DB 초기화 Function
		/// </summary>
		private  void InitDBConnection()
		{
			try
			{
				// Values are concatenated as given, so a value containing ';' or '=' changes the
				// meaning of the connection string.
				string sConnectionStr = "DATABASE=" + m_sDatabaseName + ";SERVER=" + m_sIp + ";PORT="+ m_nPort + ";UID=" + m_sId + ";PWD=" + m_sPwd;
				m_oConnection = new NpgsqlConnection(sConnectionStr);

				// The constructor opens the connection immediately, so creating a DBManager throws
				// if the server cannot be reached.
				m_oConnection.Open();						// Connection 객체를 연다.
			}
            catch (NpgsqlException e) 
            {
                throw e;
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// DBManager Connection을 해제하는 함수.
		/// </summary>
		public  void Dispose()
		{
			try
			{
				if(m_oConnection != null)
				{
					m_oConnection.Close();			// Connection 종료.
					m_oConnection.Dispose();
				}
			}
			catch(Exception e)
			{
				debug.DebugView.Debug.println(e.ToString());
			}
		}

		/// <summary>
		/// Connection Function
		/// </summary>
		public NpgsqlConnection Connection
		{
			get
			{
				return m_oConnection;
			}
		}
		
		/// <summary>
		/// 파라미터에 넘어오는 Query 문을 수행하고 NpgsqlDataReader 객체를 반환한다.
		/// </summary>
		public NpgsqlDataReader ExecuteReader(string sQuery)
		{                         
			NpgsqlCommand oCommand = null;
			
			try
			{
                // Serializes command creation and execution on the one shared connection across
                // threads.
                lock (this)
                {
                    oCommand = new NpgsqlCommand(sQuery, m_oConnection);
                    // A CommandTimeout of 0 lets a command run without a time limit.
                    oCommand.CommandTimeout = 0;
                    return oCommand.ExecuteReader();
                }
			}
            catch (NpgsqlException e) 
            {
                //Connection Broken.. Retry
                if (m_oConnection.FullState == System.Data.ConnectionState.Broken)
                {
                    try
                    {
                        // Replaces m_oConnection with a newly opened connection before the query
                        // is run again.
                        InitDBConnection();
                        // The retry goes through the same method, so each further "Connection
                        // Broken" causes another reconnect and retry, with no limit on the count.
                        return ExecuteReader(sQuery);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    throw e;
                }
            }
			catch (Exception e) {
				throw e;
			}
			finally
			{
				// The command is disposed on every path, including after a reader has been
				// returned to the caller.
				if(oCommand != null)
				{
					oCommand.Dispose();
				}
			}
		}
	
		/// <summary>
		/// 반환값이 없는 Query문을 실행한다.
		/// @return  int Query의 실행에 성공한 레코드 수.
		/// </summary>
		public int ExecuteNonQuery(string sQuery)
		{                  
			NpgsqlCommand oCommand = null;

			try
			{
                lock (this)
                {
                    oCommand = new NpgsqlCommand(sQuery, m_oConnection);
                    oCommand.CommandTimeout = 0;
                    return oCommand.ExecuteNonQuery();
                }
			}
            catch (NpgsqlException e) 
            {
                //Connection Broken.. Retry
                if (m_oConnection.FullState == System.Data.ConnectionState.Broken)
                {
                    try
                    {
                        InitDBConnection();
                        // The statement is re-executed in full after the reconnect.
                        return ExecuteNonQuery(sQuery);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    throw e;
                }
			} 
			catch (Exception e) 
			{
				throw e;
			}
			finally
			{
				if(oCommand != null)
				{
					oCommand.Dispose();
				}
			}
		}
		/// <summary>
		/// Reads the UTF-8 bytes of the text as the system default code page. The result matches
		/// the input only when the text is plain ASCII.
		/// </summary>
		public string TextDecoding(string sText) //database 입력을 위한  한글 인코딩
		{
			return System.Text.Encoding.Default.GetString(System.Text.Encoding.UTF8.GetBytes(sText));
        }
        /// <summary>
        /// Reverse of TextDecoding: takes the default code page bytes and reads them as UTF-8.
        /// </summary>
        public string TextEncoding(string sText) //database 입력을 위한  한글 인코딩
        {
            return System.Text.Encoding.UTF8.GetString((System.Text.Encoding.Default.GetBytes(sText)));
        }
	}
}
