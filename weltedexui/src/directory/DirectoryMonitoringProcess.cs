/*
 * Polls one directory host forever and reports whether it is reachable to the parent form. Every
 * ten seconds it opens a TCP connection to the configured host and port. A successful connect
 * reports true and closes the socket at once, so each round starts with a fresh connection. A
 * failed connect or a bad port reports false. Execute loops with no exit, so calling it blocks the
 * calling thread.
 */
using System;
using System.Windows.Forms;

using System.Net.Sockets;
using System.Threading;

using XPTable.Models;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Sorting;

using weltedex.ldap;
using weltedex.sscp;

namespace weltedex.ui.directory
{
  public class DirectoryMonitoringProcess
  {
    private String m_sLdapHost;
    private String m_sLdapPort;
    private String m_sLdapUserDn;
    private String m_sLdapUserPassword;

    private SmartDirectoryClusterFrm m_oParent = null;
    private TcpClient m_oLdapManager = null;

    public DirectoryMonitoringProcess(SmartDirectoryClusterFrm oParent)
    { m_oParent = oParent; }

    public DirectoryMonitoringProcess(SmartDirectoryClusterFrm oParent,
      String sLdapHost, String sLdapPort, String sLdapUserDn, String sLdapUserPassword)
      : this(oParent)
    {
      m_sLdapHost = sLdapHost;
      m_sLdapPort = sLdapPort;
      m_sLdapUserDn = sLdapUserDn;
      m_sLdapUserPassword = sLdapUserPassword;
    }

    public void Execute()
    {
      while (true)
      {
        if (m_oLdapManager == null)
        {
          try
          {
            // int.Parse throws on a null or non-numeric port, which the catch below reports as the
            // host being unreachable.
            m_oLdapManager = new TcpClient(m_sLdapHost, int.Parse(m_sLdapPort));
            m_oLdapManager.ReceiveTimeout = 5000;
            m_oLdapManager.SendTimeout = 5000;
          }
          catch (Exception)
          {
            m_oParent.SetDirectoryStatus(m_sLdapHost, false);

            m_oLdapManager = null;
          }
        }

        if (m_oLdapManager != null)
        {
          try
          {
            // Errors from the status callback are swallowed, and the finally block still closes
            // the socket.
            m_oParent.SetDirectoryStatus(m_sLdapHost, true);
          }
          catch (Exception)
          {
          }
          finally
          {
            if (m_oLdapManager != null)
              m_oLdapManager.Close();

            m_oLdapManager = null;
          }
        }

        Thread.Sleep(10000);
      }
    }
  }
}
