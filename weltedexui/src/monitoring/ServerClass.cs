/*
 * Plain holder for a server's cn, IP address and port, each readable and writable through its
 * property.
 */
using System.Net.Sockets;
using System.Windows.Forms;
using static weltedex.debug.DebugView;
namespace weltedex.ui.monitoring
{
	/// <summary>
	/// Holds a server's cn, IP address and port.
	/// </summary>
	public class ServerClass
	{
		string m_sCn;
		string m_sIpAddress;
		int m_nPort;

		/// <summary>
		/// Stores the values as given, without checking them.
		/// </summary>
		public ServerClass(string sCn, string sIpAddress, int nPort)
		{
			m_sCn = sCn;
			m_sIpAddress = sIpAddress;
			m_nPort = nPort;
		}

		public string Cn
		{
			get
			{
				return m_sCn;
			}
			set
			{
				m_sCn = value;
			}
		}
		
		public string IpAddress
		{
			get
			{
				return m_sIpAddress;
			}
			set
			{
				m_sIpAddress = value;
			}
		}
		
		public int Port
		{
			get
			{
				return m_nPort;
			}
			set
			{
				m_nPort = value;
			}
		}
	}
}
