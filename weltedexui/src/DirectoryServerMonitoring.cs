/*
 * Reconnects to every directory server listed by the parent form, over and over, on background
 * threads. The constructor starts a monitor thread running Execute. Each pass fetches the parent's
 * server node list and starts one background connector thread per node, 100 ms apart. It then
 * waits 30 seconds before the next pass. Close stops the loop.
 */
#region using 절
using System;
using System.Threading;
using weltedex.share;
using weltedex.comm;
#endregion

namespace weltedex.ui
{
    public class DirectoryServerMonitoring
    {
        private MainFrm m_oParent = null;
        private Thread oMonThread = null;

        private Boolean m_bRunning = true;

        public DirectoryServerMonitoring(MainFrm oParentFrm)
        {

            m_oParent = oParentFrm;
            oMonThread = new Thread(new ThreadStart(Execute));
            oMonThread.IsBackground = true;
            oMonThread.Name = "#Directory Server Monitoring..";
            oMonThread.Start();
        }

        public void Execute()
        {
            // The flag is read only once per pass, so clearing it takes effect only after the
            // current 30-second wait ends.
            while (m_bRunning == true)
            {
                System.Collections.ArrayList oList = m_oParent.GetServerNodeList();

                for (int i = 0; i < oList.Count; i++)
                {
                    MenuNode oServerNode = (MenuNode)oList[i];
                    // The connector is not kept; its constructor starts its own thread, so this
                    // loop never waits for a connection attempt to finish.
                    new LdapConnector(m_oParent, oServerNode);
                    Thread.Sleep(100);
                }
                Thread.Sleep(30 * 1000);
            }
        }

        public void Close()
        {
            try
            {
                m_bRunning = false;
                // Abort ends the loop at once, even mid-sleep; any exception it raises is
                // swallowed.
                oMonThread.Abort();
            }
            catch (Exception) { }
        }

        private class LdapConnector
        {
            private MenuNode m_oServerNode = null;
            private MainFrm m_oMainFrm = null;

            public LdapConnector(MainFrm oMainFrm, MenuNode oServerNode)
            {
                m_oMainFrm = oMainFrm;
                m_oServerNode = oServerNode;
                Thread oConnectThread = new Thread(new ThreadStart(executeConnector));
                oConnectThread.IsBackground = true;
                oConnectThread.Name = "#Ldap Connector (" + ((DServer)oServerNode.DS).Host + ")";
                oConnectThread.Start();
            }

            private void executeConnector()
            {
                m_oMainFrm.connectDS(m_oServerNode, false, true);
            }
        }
    }
}
