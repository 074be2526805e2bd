using System;
using System.Data;
using System.Text;
using Npgsql;
using static weltedex.debug.DebugView;
using cdr.comm;
namespace cdr.db
{
	/// <summary>
	/// 데이터베이스 엑세스를 담당
	/// </summary>
	public class DBManager
	{
		/// <summary>
		/// db connection 객체 지정
		/// </summary>
        private NpgsqlConnection m_oConnection;

		/// <summary>
		/// 접속할 서버의 아이피.
		/// </summary>
		private string m_sIp = "";

		/// <summary>
		/// 접속할 서버의 포트.
		/// </summary>
		private int	m_nPort;

		/// <summary>
		/// 접속할 서버의 데이터베이스 이름.
		/// </summary>
		private string m_sDatabaseName = "";

		/// <summary>
		/// 접속할 서버의 아이디.
		/// </summary>
		private string m_sId = "";

		/// <summary>
		/// 접속할 서버의 비밀번호.
		/// </summary>
		private string m_sPwd = "";

		/// <summary>
		///  DBManager의 생성자로서 인자로는 위에 나온 데이터베이스 접속에 필요한 인자가 들어간다.
		/// </summary>
		/// <param name="sIp"></param>
		/// <param name="nPort"></param>
		/// <param name="sId"></param>
		/// <param name="sPwd"></param>
		/// <param name="sDatabaseName"></param>
		public DBManager(string sIp,int nPort, string sId, string sPwd, string sDatabaseName)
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
				throw(e);
			}
		}

		/// <summary>
		/// 초기화 메소드
		/// </summary>
		private void InitDBConnection()
		{
			try
			{
				string sConnect;
				// Values are joined in unquoted, so a ';' inside the password or database name
				// would split the connection string.
				sConnect = "DATABASE=" + m_sDatabaseName
					+ ";SERVER=" + m_sIp
					+ ";PORT=" + m_nPort
					+ ";UID=" + m_sId
					+ ";PWD=" + m_sPwd;
                // Replaces the old connection object without closing it; the reconnect paths below
                // rely on this to get a fresh open link.
                m_oConnection = new NpgsqlConnection(sConnect);
                m_oConnection.Open();
            }
            catch (NpgsqlException pge)
            {
                throw pge;
			}
			catch(Exception e)
			{
				throw(e);
			}
		}

        /// <summary>
        /// 데이터베이스 닫기
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (m_oConnection != null)
                {
                    m_oConnection.Close();
                    m_oConnection.Dispose();
				}
			}
			catch(Exception e)
			{
				Debug.println(e.ToString());
			}
		}
		
        /// <summary>
        /// DB connection 을 반환, Query 수행에 필요하면 사용한다.
        /// </summary>
        public NpgsqlConnection Connection
        {
            get
            {
                return m_oConnection;
            }
        }
		
		/// <summary>
		/// 데이터베이스 읽어오기
		/// </summary>
		/// <param name="sQuery"></param>
		public NpgsqlDataReader ExecuteReader(string sQuery)
		{
			NpgsqlCommand oCommand=null;
			try
			{
				lock(this)
				{
					oCommand = new NpgsqlCommand(sQuery,m_oConnection);
					// Zero removes the command timeout, so a long report query waits until the
					// server answers.
					oCommand.CommandTimeout = 0;
					return oCommand.ExecuteReader();
				}
			}
			catch(NpgsqlException pge)
			{
				// Only a broken link triggers a reconnect; any other Npgsql error is
				// rethrown unchanged.
				if(m_oConnection.FullState == ConnectionState.Broken)
				{
					try
					{
						InitDBConnection();
						// Retries once per broken link; if reconnecting fails, the exception from
						// InitDBConnection propagates. A retry that breaks again recurses once
						// more.
						return ExecuteReader(sQuery);
					}
					catch(Exception e)
					{
						throw(e);
					}
				}
				throw(pge);
			}
			catch(Exception e)
			{
				throw(e);
			}
			finally
			{
				// Runs after the reader is returned too, so the reader outlives its command and
				// the caller must close it before the connection runs another command.
				if(oCommand!=null)oCommand.Dispose();
			}
		}

		/// <summary>
		/// 쿼리 실행
		/// </summary>
		/// <param name="sQuery"></param>
		public int ExecuteNonQuery(string sQuery)
		{
			NpgsqlCommand oCommand=null;
			try
			{
				lock(this)
				{
					oCommand = new NpgsqlCommand(sQuery,m_oConnection);
					oCommand.CommandTimeout = 0;
					int i = oCommand.ExecuteNonQuery();
					return i;
				}
			}
			catch(NpgsqlException pge)
			{
				// Same reconnect rule as ExecuteReader: only a broken link reconnects and
				// retries the statement.
				if(m_oConnection.FullState == ConnectionState.Broken)
				{
					try
					{
						InitDBConnection();
						return ExecuteNonQuery(sQuery);
					}
					catch(Exception e)
					{
						throw(e);
					}
				}
				throw(pge);
			}
			catch(Exception e)
			{
				throw(e);
			}
			finally
			{
				if(oCommand!=null)oCommand.Dispose();
			}
		}

		public string TextDecoding(string sText)
		{
			Encoding enc = Encoding.UTF8;
			Encoding def = Encoding.Default;
			byte[]	 abText = null;

			// The text's UTF-8 bytes are reread in the system ANSI code page; for example, one
			// Korean character becomes three UTF-8 bytes and so reads back as several wrong
			// characters. TextEncoding performs the reverse step.
			abText = enc.GetBytes(sText);
			return def.GetString(abText);
		}

		public string TextEncoding(string sText)
		{
			Encoding enc = Encoding.UTF8;
			Encoding def = Encoding.Default;
			byte[]	 abText = null;

			abText = def.GetBytes(sText);
			return enc.GetString(abText);
		}

	}
}
