/*
 * Listens for UDP datagrams on one port and raises SyslogReceived once for each datagram, passing
 * a CSyslog built from its bytes and sender address. The constructor binds an IPv6 socket when
 * nIpVersion is 6 and an IPv4 socket for any other value, then starts a background thread running
 * run. That loop blocks in ReceiveFrom and calls the handlers on that thread. Dispose, called
 * directly or from the finalizer, aborts the thread and closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;

namespace weltedex.syslog
{
    public delegate void SyslogEventHandler(CSyslog oSyslog);

    public class CSyslogManager : IDisposable
    {
        private const int IP_IPv4 = 4;
        private const int IP_IPv6 = 6;

        private int m_nPort = 31600;

        public event SyslogEventHandler SyslogReceived;

        private Socket m_oServer = null;
        private Thread m_oProcess = null;
        private IPEndPoint m_oIpEndPoint = null;

        /// <summary>
        /// Set first in Dispose so the finalizer skips a second Dispose after an explicit call.
        /// </summary>
        private bool isDispose = false;

        public CSyslogManager(int nPort, int nIpVersion)
        {
            m_nPort = nPort;

            try
            {
                if (nIpVersion == IP_IPv6)
                {
                    m_oServer = new Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);
                    m_oServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 10000000);
                    m_oIpEndPoint = new IPEndPoint(IPAddress.IPv6Any, m_nPort);
                }
                else
                {
                    m_oServer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    m_oServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 10000000);
                    m_oIpEndPoint = new IPEndPoint(IPAddress.Any, m_nPort);
                }
                // Binding to the any-address endpoint accepts datagrams sent to every local
                // address of the chosen family; a failure here is logged and rethrown, so no
                // thread starts.
                m_oServer.Bind(m_oIpEndPoint);

                Trace.WriteLine("CSyslogManager listen port=" + m_nPort);

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace.ToString());
                throw ex;
            }

            m_oProcess = new Thread(new ThreadStart(this.run));
            m_oProcess.IsBackground = true;
            m_oProcess.Name = "syslog";
            m_oProcess.Priority = ThreadPriority.Lowest;
            m_oProcess.Start();
        }

        ~CSyslogManager()
        {
            if (!isDispose)
            {
                this.Dispose();
            }
        }


        public void Dispose()
        {
            isDispose = true;

            if (m_oProcess != null)
            {
                if (m_oProcess.IsAlive)
                {
                    m_oProcess.Abort();
                }
            }

            if (m_oServer != null)
            {
                m_oServer.Close();
            }
        }

        public void run()
        {
            Trace.WriteLine("SysLog Thread started..");

            // This buffer is reused for every datagram; nLength tells how much of it the current
            // one filled.
            byte[] rBuf = new byte[4096];
            int nLength = 0;

            while (true)
            {
                CSyslog objSyslog = null;

                try
                {
                    Thread.Sleep(1);

                    // A local is passed by ref because ReceiveFrom replaces it with the sender's
                    // endpoint, leaving the field holding the bound endpoint.
                    EndPoint epTmp = m_oIpEndPoint;

                    nLength = m_oServer.ReceiveFrom(rBuf, 0, rBuf.Length, SocketFlags.None, ref epTmp);

                    objSyslog = new CSyslog(rBuf, nLength);
                    objSyslog.ReceiveHost = ((IPEndPoint)epTmp).Address.ToString();

                    // Handlers run on this receive thread, and any exception they throw is logged
                    // below without ending the loop.
                    SyslogEventHandler handler = SyslogReceived;
                    if (handler != null)
                    {
                        handler(objSyslog);
                    }

                }
                catch (ThreadAbortException tae)
                {
                    Trace.WriteLine(tae.Message);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
                finally
                {
                    objSyslog = null;
                }
            }
        }
    }
}
