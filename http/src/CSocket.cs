/*
 * Extends TcpClient with a connect call that gives up after a set time. Connect starts an
 * asynchronous connect, and ConnectCallback ends it on completion and sets the m_bConnected flag
 * that Connect polls. ConnectTimeout must be set before Connect for it to apply.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;



namespace http
{
    public class CSocket : TcpClient
    {
        ManualResetEvent connectDone = new ManualResetEvent(false);
        private bool m_bConnected = false;

        private int m_nConnectTimeout = 3000; // 밀리초 단위
       

        public CSocket()
        {

        }

        public CSocket(String sHost, int nPort) : base(sHost, nPort)
        {
        }
        public CSocket(AddressFamily oAddressFamily) : base(oAddressFamily)
        {
        }
        /// <summary>
        /// Needs a bound or connected socket; before that LocalEndPoint is null and reading Port
        /// throws.
        /// </summary>
        public int GetLocalPort()
        {
            IPEndPoint oLocalIp = Client.LocalEndPoint as IPEndPoint;
            return oLocalIp.Port;
        }

        public bool Connected()
        {
            return Client.Connected;
        }

        

        /// <summary>
        /// Clears the flag first so that a success from an earlier attempt is not counted. It then
        /// polls every 10 ms for timeout/10 rounds: the default 3000 gives 300 rounds, about three
        /// seconds. A refused or failed connect leaves the flag false, so it also ends in
        /// TimeoutException after the full wait.
        /// </summary>
        public void Connect(IPAddress oIpAddr, int port)
        {
            m_bConnected = false;
           
            BeginConnect(oIpAddr, port, new AsyncCallback(ConnectCallback), this);

            for (int i = 0; i < m_nConnectTimeout /10 && !m_bConnected; i++)
            {
                Thread.Sleep(10);
            }

            if (!m_bConnected)
            {
                throw (new TimeoutException("'" + oIpAddr.ToString() + ":" + port.ToString() +
                        "' A connection attempt failed because the connected party did not properly respond after a period of time, or established connection failed because connected host has failed to respond."));
            }
        }

        /// <summary>
        /// Exceptions from EndConnect are logged and swallowed, which leaves m_bConnected false.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                CSocket oSocket = (CSocket)ar.AsyncState;

                oSocket.EndConnect(ar);
                m_bConnected = true;

                weltedex.debug.DebugView.Debug.println("Socket connected to " +
                    oSocket.Client.RemoteEndPoint.ToString());
               
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println("CSocket.ConnectCallback: " + ex.Message);
            }
           
        }

        /// <summary>
        /// Write-only. Values under 10 give zero polling rounds, so Connect throws unless the
        /// callback has already finished.
        /// </summary>
        public int ConnectTimeout
        {
            set
            {
                this.m_nConnectTimeout = value;
            }
        }
    }
}
