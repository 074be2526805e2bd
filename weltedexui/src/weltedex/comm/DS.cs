/*
 * Holds the settings and LDAP session state for one managed server. DServer is the central object:
 * callers fill in Host, Port, UserId, Password and Timeout, then call Connect. Connect reads the
 * domain DN from the server's root DSE and opens a CManager session, which later code reaches
 * through Ldap. ConnectInfo carries per-device HTTP, FTP and SSCP settings through the CM
 * property, and Preference carries startup polling options. DServer also exposes the shared
 * SscpServerConnector and RegServers objects, which it does not create and which stay null until
 * assigned.
 */
using System;
using System.Collections;
using weltedex.ldap;
using weltedex.debug;
using weltedex.sscp;
using weltedex.session;
using Microsoft.Win32;
namespace weltedex.comm
{
    /// <summary>
    /// 연속적으로 server ip를 설정하기 위한 필
    /// </summary>
    public class ConnectInfo
    {
        /// <summary>
        /// Every field has a default, so a new instance needs little more than Host set before it
        /// is handed to a Connector. Each property below is a plain read/write over one field.
        /// </summary>
        private string m_sHost = "";
        private int m_nHttpPort = 80;
        private string m_sHttpId = "root";
        private string m_sHttpPassword = "router";
        private bool m_bAuthentication = true;      // true: authentication on, false: authentication off
        
        private int m_nFtpPort = 21;
        private string m_sFtpId = "root";
        private string m_sFtpPassword = "router";
        private bool m_bFtpPassive = true;          // passive mode를 사용하지 않을 경우는 본 flag를 false로 설정한다.

        /// <summary>
        /// Base SSCP port. Connector uses it as given for most models but adds one for the call
        /// manager model, so the default 5061 becomes 5062 there.
        /// </summary>
        private int m_nSscpPort = 5061;

        /// <summary>
        /// Connector picks its provider class from this value, and the default is the call manager
        /// type.
        /// </summary>
        private ModelType m_oModelType = ModelType.mtCallManager;

        public ConnectInfo() { }

        /// <summary>
        /// Renders the authentication flag as the upper-case text "TRUE" or "FALSE". PassiveString
        /// below does the same for the FTP passive flag.
        /// </summary>
        public string HttpAuthString
        {
            get
            {
                if(m_bAuthentication)
                    return "TRUE";
                else
                    return "FALSE";
            }
        }

        public string PassiveString
        {
            get
            {
                if(m_bFtpPassive)
                    return "TRUE";
                else
                    return "FALSE";
            }
        }
    
        public string Host
        {
            get{ return m_sHost; }
            set{ m_sHost = value; }
        }

        public int HttpPort
        {
            get{ return m_nHttpPort; }
            set{ m_nHttpPort = value; }
        }

        public string HttpId
        {
            get{ return m_sHttpId; }
            set{ m_sHttpId = value; }
        }

        public string HttpPassword
        {
            get{ return m_sHttpPassword; }
            set{ m_sHttpPassword = value; }
        }

        public bool HttpAuth
        {
            get{ return m_bAuthentication; }
            set{ m_bAuthentication = value; }
        }

        public int FtpCtrlPort
        {
            get{ return m_nFtpPort; }
            set{ m_nFtpPort = value; }
        }

        public string FtpId
        {
            get{ return m_sFtpId; }
            set{ m_sFtpId = value; }
        }

        public string FtpPassword
        {
            get{ return m_sFtpPassword; }
            set{ m_sFtpPassword = value; }
        }

        public bool Passive
        {
            get{ return m_bFtpPassive; }
            set{ m_bFtpPassive = value; }
        }

        public int SscpPort
        {
            get{ return m_nSscpPort; }
            set{ m_nSscpPort = value; }
        }

        public ModelType Model
        {
            get{ return m_oModelType; }
            set{ m_oModelType = value; }
        }
    }

    /// <summary>
    /// Startup polling options: whether to poll automatically, which of the four categories to
    /// include, and the poll intervals and timeout.
    /// </summary>
    public class Preference
    {
		private bool m_bSTARTUP_AUTOMATIC_POLL				= true;
		private bool m_bSTARTUP_POLL_CATEGORY_CM			= true;
		private bool m_bSTARTUP_POLL_CATEGORY_SERVER		= true;
		private bool m_bSTARTUP_POLL_CATEGORY_TRUNK			= true;
		/// <summary>
		/// Only the terminal category is off by default; the other three start enabled.
		/// </summary>
		private bool m_bSTARTUP_POLL_CATEGORY_TERMINAL		= false;

		/// <summary>
		/// By default terminals are polled at an interval six times longer than servers (180
		/// against 30).
		/// </summary>
		private int m_nPOLL_SERVER_INTERVAL					= 30;
        private int m_nPOLL_TERMINAL_INTERVAL				= 180;
        private int m_nPOLL_TIMEOUT							= 3;

		public Preference() { }

		public bool StartupAutomaticPoll
		{
			get{ return m_bSTARTUP_AUTOMATIC_POLL; }
			set{ m_bSTARTUP_AUTOMATIC_POLL = value; }
		}

		public bool StartupPollCategoryCm
		{
			get{ return m_bSTARTUP_POLL_CATEGORY_CM; }
			set{ m_bSTARTUP_POLL_CATEGORY_CM = value; }
		}

		public bool StartupPollCategoryServer
		{
			get{ return m_bSTARTUP_POLL_CATEGORY_SERVER; }
			set{ m_bSTARTUP_POLL_CATEGORY_SERVER = value; }
		}

		public bool StartupPollCategoryTrunk
		{
			get{ return m_bSTARTUP_POLL_CATEGORY_TRUNK; }
			set{ m_bSTARTUP_POLL_CATEGORY_TRUNK = value; }
		}

		public bool StartupPollCategoryTerminal
		{
			get{ return m_bSTARTUP_POLL_CATEGORY_TERMINAL; }
			set{ m_bSTARTUP_POLL_CATEGORY_TERMINAL = value; }
		}

        public int PollServerInterval
        {
            get{ return m_nPOLL_SERVER_INTERVAL; }
            set{ m_nPOLL_SERVER_INTERVAL = value; }
        }

        public int PollTerminalInterval
        {
            get{ return m_nPOLL_TERMINAL_INTERVAL; }
            set{ m_nPOLL_TERMINAL_INTERVAL = value; }
        }


        public int PollTimeout
        {
            get{ return m_nPOLL_TIMEOUT; }
            set{ m_nPOLL_TIMEOUT = value; }
        }
    }

    public class DServer
    {
        /// <summary>
        /// Version codes compared against the result of Common.IsValidIPAddress and stored in
        /// IpVersion.
        /// </summary>
        public static int IP_IPv4       = 4;
        public static int IP_IPv6       = 6;

        private ConnectInfo m_oCmConnInfo;
        private Preference m_oPreference;
        private RegServers m_oRegServers;
        private SscpServerConnector m_oSscpConnector;

        /// <summary>
        /// Null until Connect succeeds, and Connect closes and replaces any earlier instance.
        /// </summary>
        private CManager m_oLdapManager = null;
        private Hashtable m_oOrgHash = null;

        private string m_sIp = "";
        
        private string m_sUserId = "";
        private string m_sUserName = "";
        private string m_sPassword = "";

        private UserLevel m_oUserLevel = UserLevel.ulMonitor;
        
        private int m_nPort = 389;
        /// <summary>
        /// Timeout in seconds. Connect multiplies it by 1000, so the default 30 reaches CManager as
        /// 30000.
        /// </summary>
        private int m_nTimeout = 30;
        /// <summary>
        /// Only the Host setter changes this, and it only ever switches it to IPv6.
        /// </summary>
        private int m_nIpVersion = IP_IPv4; // default

        private string m_sSystemModel = "";

        private bool m_bIsNHVersion = false;
        
        private int m_nUsbConnectCount = 0;

        private SystemStorageType m_oSystemStorageType = SystemStorageType.stHdd;

        /// <summary>
        /// Only the org table and the preferences are created here. CM, SscpConnector and
        /// RegServers stay null until a caller assigns them.
        /// </summary>
        public DServer()
        {
            m_oOrgHash = new Hashtable();
            m_oPreference = new Preference();
        }

        public void Connect()
        {
            try
            {
                if ( m_oLdapManager != null )
                {
                    m_oLdapManager.Disconnect();
                }
            
                // The field is cleared before the new session is built, so a failure further down
                // leaves Ldap null and IsConnected false instead of pointing at the old session.
                m_oLdapManager = null;
                
                // The login id "manager", matched without regard to case, binds as the fixed
                // manager entry. Any other id, for example "admin", becomes "cn=admin," followed
                // by Common.DN_BUILT_IN_USER.
                string sUserDn  = "cn=Manager,dc=minetor,dc=com";
                if( m_sUserId.ToLower().CompareTo("manager") != 0 )
                {
                    sUserDn = "cn="+m_sUserId+","+Common.DN_BUILT_IN_USER;
                }

                
                // The domain DN is fetched from the root DSE before CManager is built. If the host
                // cannot be reached, getDomainDn fails first and no CManager is created.
                m_oLdapManager = new CManager(m_sIp, m_nPort.ToString(), getDomainDn(m_sIp, m_nPort.ToString()), sUserDn, m_sPassword, m_nTimeout*1000);
                // Sends CManager's event log text to the debug view under the LDAP category.
                m_oLdapManager.OnEventLogReceived += new EventLogHandler(m_oLdapManager_OnEventLogReceived);
            }
            catch ( Exception e )
            {
                // The error is logged and then rethrown, so callers still see the failure.
                DebugView.Debug.println(e.ToString());
                throw e;
            }
        }

        private void m_oLdapManager_OnEventLogReceived(string sText)
        {
            DebugView.Debug.println(DebugView.DEBUG_LDAP, sText);
        }

        public void Disconnect()
        {
            try
            {
                if ( m_oLdapManager != null )
                {
                    m_oLdapManager.Disconnect();
                }
            }
            catch ( Exception e )
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns true only when a session object exists and CManager itself reports it connected.
        /// Disconnect keeps the object, so the second check is what reflects a closed session.
        /// </summary>
        public bool IsConnected()
        {
            if( m_oLdapManager != null && m_oLdapManager.IsConnected() == true )
                return true;
            else
                return false;
        }

        public Hashtable OrgHash { get{ return m_oOrgHash; } }

        private string getDomainDn(string sHost, string sPort)
        {
            try
            {
                return CLDIF.getRootDSE(sHost, sPort);
            }
            catch ( Exception e )
            {
                throw e;
            }
        }

		public CManager Ldap
		{
			get { return m_oLdapManager; }
			set { m_oLdapManager = value; }
		}

        public string Host
        {
            get{ return m_sIp; }
			set {
				m_sIp = value;
				// The address kind is checked on every assignment. An IPv6 address switches
				// IpVersion to 6, while an IPv4 address leaves the current value unchanged.
				if (comm.Common.IsValidIPAddress(m_sIp) == comm.DServer.IP_IPv6)
				{
					m_nIpVersion = comm.DServer.IP_IPv6;
				}
			}
        }

        public int Port
        {
            get{ return m_nPort; }
            set{ m_nPort = value; }
        }

        public string UserId
        {
            get{ return m_sUserId; }
            set{ m_sUserId = value; }
        }

        public string UserName
        {
            get{ return m_sUserName; }
            set{ m_sUserName = value; }
        }

        public string Password
        {
            get{ return m_sPassword; }
            set{ m_sPassword = value; }
        }

        public UserLevel Level 
        {
            get{ return m_oUserLevel; }
            set{ m_oUserLevel = value; }
        }

        public int Timeout
        {
            get{ return m_nTimeout; }
            set{ m_nTimeout = value; }
        }

        public int IpVersion
        {
            get{ return m_nIpVersion; }
        }

        public string SystemModel
        {
            get{ return m_sSystemModel; }
            set{ m_sSystemModel = value; }
        }

        public SystemStorageType SystemStorage
        {
            get{ return m_oSystemStorageType; }
            set{ m_oSystemStorageType = value; }
        }

        public int UsbConnectCount
        {
            get{ return m_nUsbConnectCount; }
            set{ m_nUsbConnectCount = value; }
        }

		#region ConnectInfo
        public ConnectInfo CM
        {
            get{ return m_oCmConnInfo; }
            set{ m_oCmConnInfo = value; }
        }
        #endregion

		#region Preference
        /// <summary>
        /// Has no setter, so the Preference created in the constructor is the only instance, and it
        /// is changed through its own properties.
        /// </summary>
        public Preference Prefer
        {
            get{ return m_oPreference; }
        }
        #endregion

		#region SscpServerConnector
        public SscpServerConnector SscpConnector
        {
            get{ return m_oSscpConnector; }
            set{ m_oSscpConnector = value; }
        }
        #endregion

        #region RegServers
        public RegServers RegServer
        {
            get{ return m_oRegServers; }
            set{ m_oRegServers = value; }
        }

        #endregion

        #region IsNHVersion
        public bool IsNHVersion
        {
            get { return m_bIsNHVersion; }
            set { m_bIsNHVersion = value; }
        }
        #endregion
    }
}
