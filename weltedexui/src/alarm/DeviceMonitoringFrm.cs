/*
 * Shows a grid of status tiles for one server node. The constructor first builds tiles for the
 * call-manager profiles found in the node's directory, then tiles for its devices, then one trunk
 * tile and one phone tile. All of these go into m_oDevicePanelList, and m_oServerIpHash makes sure
 * each IP address gets only one server tile. A background thread calls request() on every tile
 * every ten seconds, and updatePanel places the tiles in rows that fit the current width. The
 * Refresh handler clears both collections, reloads, restarts the poller and lays the tiles out
 * again. Right-click menus on the tiles open alarm, configuration, property, telnet, ping and list
 * views for the tile that was clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using weltedex.debug;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using weltedex.ui.device;
using weltedex.ui.device.prop;
using weltedex.ui.alarm.component;

namespace weltedex.ui.alarm
{
	/// <summary>
	/// The tile list, the IP key table and the polling thread are rebuilt together by the
	/// constructor and by the Refresh handler. The tile list is also read by the polling thread.
	/// </summary>
	public class DeviceMonitoringFrm : ContentControl
	{
        /// <summary>
        /// Attached to every server tile. Each handler reads SourceControl to find out which tile
        /// was right-clicked.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsMonitoring;
        private System.Windows.Forms.ToolStripMenuItem miLatest1HourAlarm;
        private System.Windows.Forms.ToolStripMenuItem miLatest12HourAlarm;
        private System.Windows.Forms.ToolStripMenuItem miTodayAlarm;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem miTelnet;
        private System.Windows.Forms.ToolStripMenuItem miPing;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem miAlarmConfiguration;
        private System.Windows.Forms.ToolStripMenuItem miDeviceProperties;
        /// <summary>
        /// The designer sample tile. Its hard-coded name, address and model are for designer
        /// display only. It is never added to m_oDevicePanelList, so it is never polled.
        /// </summary>
        private ServerStatusPanel serverStatusPanel2;        
        private System.Windows.Forms.ToolStripMenuItem miRefresh;
        /// <summary>
        /// Attached to the trunk tile and the phone tile. Its Opened handler shows the list item
        /// that matches the clicked tile.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsTerm;
        private System.Windows.Forms.ToolStripMenuItem miTerminalRefresh;
        private System.Windows.Forms.ToolStripMenuItem miDeviceSummary;
        private System.Windows.Forms.ToolStripMenuItem miTrunkList;
        private System.Windows.Forms.ToolStripMenuItem miTerminalList;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem miServerToDeviceSummary;
        /// <summary>
        /// Supplies directory access through DS, the Id used to look up the default host, and the
        /// Forms owner that the summary and list handlers use. The loaders and most handlers
        /// dereference it.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Holds the one polling thread. initProcess replaces it, and Dispose aborts it.
        /// </summary>
        private Thread m_oProcess;

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceMonitoringFrm));
            this.cmsMonitoring = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miLatest1HourAlarm = new System.Windows.Forms.ToolStripMenuItem();
            this.miLatest12HourAlarm = new System.Windows.Forms.ToolStripMenuItem();
            this.miTodayAlarm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miTelnet = new System.Windows.Forms.ToolStripMenuItem();
            this.miPing = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.miAlarmConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.miServerToDeviceSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeviceProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.serverStatusPanel2 = new weltedex.ui.alarm.component.ServerStatusPanel();
            this.cmsTerm = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miTerminalRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.miDeviceSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.miTrunkList = new System.Windows.Forms.ToolStripMenuItem();
            this.miTerminalList = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMonitoring.SuspendLayout();
            this.cmsTerm.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsMonitoring
            // 
            this.cmsMonitoring.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miLatest1HourAlarm,
            this.miLatest12HourAlarm,
            this.miTodayAlarm,
            this.toolStripMenuItem1,
            this.miTelnet,
            this.miPing,
            this.miRefresh,
            this.toolStripMenuItem2,
            this.miAlarmConfiguration,
            this.miServerToDeviceSummary,
            this.miDeviceProperties});
            this.cmsMonitoring.Name = "cmsMonitoring";
            this.cmsMonitoring.Size = new System.Drawing.Size(191, 214);
            // 
            // miLatest1HourAlarm
            // 
            this.miLatest1HourAlarm.Name = "miLatest1HourAlarm";
            this.miLatest1HourAlarm.Size = new System.Drawing.Size(190, 22);
            this.miLatest1HourAlarm.Text = "Latest 1 Hour Alarm";
            this.miLatest1HourAlarm.Click += new System.EventHandler(this.miLatest1HourAlarm_Click);
            // 
            // miLatest12HourAlarm
            // 
            this.miLatest12HourAlarm.Name = "miLatest12HourAlarm";
            this.miLatest12HourAlarm.Size = new System.Drawing.Size(190, 22);
            this.miLatest12HourAlarm.Text = "Latest 12 Hour Alarm";
            this.miLatest12HourAlarm.Click += new System.EventHandler(this.miLatest12HourAlarm_Click);
            // 
            // miTodayAlarm
            // 
            this.miTodayAlarm.Name = "miTodayAlarm";
            this.miTodayAlarm.Size = new System.Drawing.Size(190, 22);
            this.miTodayAlarm.Text = "Today Alarm";
            this.miTodayAlarm.Click += new System.EventHandler(this.miTodayAlarm_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(187, 6);
            // 
            // miTelnet
            // 
            this.miTelnet.Name = "miTelnet";
            this.miTelnet.Size = new System.Drawing.Size(190, 22);
            this.miTelnet.Text = "Telnet";
            this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
            // 
            // miPing
            // 
            this.miPing.Name = "miPing";
            this.miPing.Size = new System.Drawing.Size(190, 22);
            this.miPing.Text = "Ping";
            this.miPing.Click += new System.EventHandler(this.miPing_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(190, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(187, 6);
            // 
            // miAlarmConfiguration
            // 
            this.miAlarmConfiguration.Name = "miAlarmConfiguration";
            this.miAlarmConfiguration.Size = new System.Drawing.Size(190, 22);
            this.miAlarmConfiguration.Text = "Alarm Configuration";
            this.miAlarmConfiguration.Click += new System.EventHandler(this.miAlarmConfiguration_Click);
            // 
            // miServerToDeviceSummary
            // 
            this.miServerToDeviceSummary.Name = "miServerToDeviceSummary";
            this.miServerToDeviceSummary.Size = new System.Drawing.Size(190, 22);
            this.miServerToDeviceSummary.Text = "Device Summary";
            this.miServerToDeviceSummary.Click += new System.EventHandler(this.miDeviceSummary_Click);
            // 
            // miDeviceProperties
            // 
            this.miDeviceProperties.Name = "miDeviceProperties";
            this.miDeviceProperties.Size = new System.Drawing.Size(190, 22);
            this.miDeviceProperties.Text = "Device Properties";
            this.miDeviceProperties.Click += new System.EventHandler(this.miDeviceProperties_Click);
            // 
            // serverStatusPanel2
            // 
            this.serverStatusPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.serverStatusPanel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("serverStatusPanel2.BackgroundImage")));
            this.serverStatusPanel2.Dn = "";
            this.serverStatusPanel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serverStatusPanel2.IpAddr = "(172.16.19.50)";
            this.serverStatusPanel2.Location = new System.Drawing.Point(12, 12);
            this.serverStatusPanel2.Model = "IPNext50";
            this.serverStatusPanel2.ModelType = 1;
            this.serverStatusPanel2.Name = "serverStatusPanel2";
            this.serverStatusPanel2.ServerName = "IPNext50_19.50";
            this.serverStatusPanel2.Size = new System.Drawing.Size(170, 100);
            this.serverStatusPanel2.Status = 2;
            this.serverStatusPanel2.TabIndex = 1;
            // 
            // cmsTerm
            // 
            this.cmsTerm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTerminalRefresh,
            this.toolStripMenuItem3,
            this.miDeviceSummary,
            this.miTrunkList,
            this.miTerminalList});
            this.cmsTerm.Name = "cmsTerm";
            this.cmsTerm.Size = new System.Drawing.Size(167, 120);
            this.cmsTerm.Opened += new System.EventHandler(this.cmsTerm_Opened);
            // 
            // miTerminalRefresh
            // 
            this.miTerminalRefresh.Name = "miTerminalRefresh";
            this.miTerminalRefresh.Size = new System.Drawing.Size(166, 22);
            this.miTerminalRefresh.Text = "Refresh";
            this.miTerminalRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(163, 6);
            // 
            // miDeviceSummary
            // 
            this.miDeviceSummary.Name = "miDeviceSummary";
            this.miDeviceSummary.Size = new System.Drawing.Size(166, 22);
            this.miDeviceSummary.Text = "Device Summary";
            this.miDeviceSummary.Click += new System.EventHandler(this.miDeviceSummary_Click);
            // 
            // miTrunkList
            // 
            this.miTrunkList.Name = "miTrunkList";
            this.miTrunkList.Size = new System.Drawing.Size(166, 22);
            this.miTrunkList.Text = "Trunk List";
            this.miTrunkList.Click += new System.EventHandler(this.miTrunkList_Click);
            // 
            // miTerminalList
            // 
            this.miTerminalList.Name = "miTerminalList";
            this.miTerminalList.Size = new System.Drawing.Size(166, 22);
            this.miTerminalList.Text = "Terminal List";
            this.miTerminalList.Click += new System.EventHandler(this.miTerminalList_Click);
            // 
            // DeviceMonitoringFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(720, 481);
            this.Controls.Add(this.serverStatusPanel2);
            this.Name = "DeviceMonitoringFrm";
            this.Text = "Device Monitoring";
            this.cmsMonitoring.ResumeLayout(false);
            this.cmsTerm.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Holds the IP addresses that already have a server tile; each key and its value are the
        /// same string. Both loaders check ContainsKey before Add, because Hashtable.Add throws on
        /// a duplicate key. Refresh clears it.
        /// </summary>
        private System.Collections.Hashtable m_oServerIpHash = new System.Collections.Hashtable();

        #endregion

        /**
         * The variable 'm_oDevicePanelList' is Containers of multiple ServerStatusPanel and TerminalStatusPanel.
         */
        private ArrayList m_oDevicePanelList = new ArrayList();

        /// <summary>
        /// The steps run in this order on purpose. Tiles are loaded before the polling thread
        /// starts so the first pass sees them, and the layout runs last so it places the loaded
        /// tiles.
        /// </summary>
        public DeviceMonitoringFrm(MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Sets the same title the designer already assigns.
            initComponent();


            // Must be assigned before the loaders run, because both of them read the node's
            // directory.
            m_oServerNode = oServerNode;

            this.loadCmPanel();
            this.loadServerPanel();

            this.initProcess();
            this.updatePanel();
		}

        protected override void Dispose( bool disposing )
        {
            // The polling thread is stopped before the components are disposed so it does not keep
            // requesting on tiles that are being torn down.
            if (m_oProcess != null)
                m_oProcess.Abort();

            // The designer container owns both context menus, because they were created with it.
            // It is released only when disposing is true.
            if( disposing )
            {
                if ( components != null ) 
                {
                    components.Dispose();
                }
            }

            // Runs in both cases, after the thread and the components are handled.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Created in InitializeComponent and passed to both ContextMenuStrip constructors.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Any running poller is aborted before a new one starts, so at most one polling thread
        /// exists per form. It is a background thread, so it does not keep the process alive.
        /// </summary>
        private void initProcess()
        {
            if ( m_oProcess != null ) m_oProcess.Abort();

            // Execute runs on this thread, not on the UI thread. It walks the same
            // m_oDevicePanelList that the loaders fill.
            m_oProcess = new Thread( new ThreadStart( Execute ) );
            m_oProcess.IsBackground = true;
            m_oProcess.Name = "Device Monitoring";
            // Name and IsBackground are set before Start, so the thread never runs unnamed or as a
            // foreground thread.
            m_oProcess.Start();
        }


        /// <summary>
        /// Polls every tile, then sleeps 10 seconds (1000 * 10 ms), forever. An exception from one
        /// tile ends that pass for the remaining tiles. It is logged, and the next pass starts
        /// after the sleep.
        /// </summary>
        private void Execute()
        {
            // The loop has no exit condition. Only Thread.Abort, from initProcess or Dispose, ends
            // it.
            while ( true )
            {
                try
                {
                    // Count is read again on every step, so the loop follows the list's current
                    // length.
                    for( int i = 0; i < m_oDevicePanelList.Count; i++ )
                    {
                        // Only the two tile types are polled. Any other object in the list is
                        // skipped.
                        if( m_oDevicePanelList[i] is ServerStatusPanel )
                        {
                            ((ServerStatusPanel)m_oDevicePanelList[i]).request();
                        }
                        else if( m_oDevicePanelList[i] is TerminalStatusPanel )
                        {
                            ((TerminalStatusPanel)m_oDevicePanelList[i]).request();
                        }   
                    }
                }
                catch ( Exception e )
                {
                    DebugView.Debug.println( "DeviceMonitoring.Execute(): " + e.Message );
                }

                // The sleep is outside the try, so a failed pass still waits the full ten seconds
                // before the next one.
                Thread.Sleep( 1000 * 10 );
            }
        }


        /// <summary>
        /// Builds one server tile per profile returned by the cmatMac filter under
        /// Common.PATH_CM_PROFILES. The address comes from a search of that profile's
        /// network-domain entries. Any exception ends the whole method and is only logged; tiles
        /// added before the failure remain.
        /// </summary>
        private void loadCmPanel()
        {

            try
            {
                //cm list search
                string q = "(&(cmatMac=*)(objectClass=cmocCmProfile))";

                // The node's DS is cast to DServer, and its Ldap object runs the search.
                ArrayList list = (m_oServerNode.DS as DServer).Ldap.searchDirectory(q, Common.PATH_CM_PROFILES);
                for( int i = 0; i < list.Count; i++ )
                {
                    CLdapEntry entry = (CLdapEntry)list[i];

                    // mac holds the cmatTag value. It is passed with the node Id to
                    // Common.GetCmDefaultHost, which gives the host address to prefer.
                    string mac = ((CAttribute)entry.Attributes["cmatTag"]).Value;
                    string cn = ((CAttribute)entry.Attributes["cn"]).Value;
                    string localHost = Common.GetCmDefaultHost( m_oServerNode.Id, mac );

                    bool hasLocalHost = false;
                    // Stays empty until the first domain is checked. Later domains never change
                    // it.
                    string firstHost = ""; 
                    string ip = "";

                    //cm default host search
                    ArrayList rlist = (m_oServerNode.DS as DServer).Ldap.searchDirectory("(objectClass=cmocNetworkDomain)", entry.getDn());
                    for( int j = 0; j < rlist.Count; j++ )
                    {
                        CLdapEntry rentry = (CLdapEntry)rlist[j];

                        // When a domain has both attributes, the IPv4 value is used and the IPv6
                        // value is ignored.
                        if( rentry.Attributes.ContainsKey("cmatIp") )
                        {
                            ip = ((CAttribute)rentry.Attributes["cmatIp"]).Value;
                        }
                        else if( rentry.Attributes.ContainsKey("cmatIp6") )
                        {
                            ip = ((CAttribute)rentry.Attributes["cmatIp6"]).Value;
                        }

                        // The domain whose address equals the profile's default host is preferred.
                        // When one matches, the search stops at that domain.
                        if( ip.CompareTo( localHost ) == 0 )
                        {
                            // Status is not set on profile tiles, unlike device tiles. The tile
                            // keeps whatever value ServerStatusPanel starts with.
                            ServerStatusPanel panel = new ServerStatusPanel();
                            panel.ServerName = cn; //profileName
                            panel.IpAddr = ip;
                            panel.Model = "IPNext PBX";
                            panel.ModelType = 1;
                            panel.Dn = entry.getDn(); //cm profile dn
                            panel.ContextMenuStrip = cmsMonitoring;
                            panel.ServerNode = m_oServerNode;

                            // Tiles are keyed by IP, and the first tile for an IP wins.
                            // loadCmPanel runs before loadServerPanel, so a device whose IP
                            // matches a profile host never gets a second tile.
                            if( !m_oServerIpHash.ContainsKey( ip ) )
                            {
                                m_oDevicePanelList.Add( panel );
                                m_oServerIpHash.Add( ip, ip );
                            }

                            // Marks that a matching domain was found, so the fallback tile below
                            // is not built.
                            hasLocalHost = true;
                            break;
                        }
                        else if( j == 0 )
                        {
                            firstHost = ip;
                        }
                    }

                    // With no matching domain, the tile uses the first domain's address. If the
                    // profile has no domains, firstHost stays empty, so at most one such profile
                    // gets a tile, because the empty string becomes its key.
                    if( !hasLocalHost )
                    {
                        // Built the same way as the tile for a matching domain, but with firstHost
                        // as the address.
                        ServerStatusPanel panel = new ServerStatusPanel();
                        panel.ServerName = cn; //profileName
                        panel.IpAddr = firstHost;
                        panel.Model = "IPNext PBX";
                        panel.ModelType = 1;
                        panel.Dn = entry.getDn(); //cm profile dn
                        panel.ContextMenuStrip = cmsMonitoring;
                        panel.ServerNode = m_oServerNode;

                        if( !m_oServerIpHash.ContainsKey( firstHost ) )
                        {
                            m_oDevicePanelList.Add( panel );
                            m_oServerIpHash.Add( firstHost, firstHost );
                        }
                    }
                }
            }
            catch ( Exception e )
            {
                // Failures are written to the debug log only; nothing is shown to the user.
                DebugView.Debug.println( e.ToString() );
            }
        }

        /// <summary>
        /// Builds one server tile per device entry under Common.PATH_DEVICES, and then the trunk
        /// tile and the phone tile. For each device it reads the address, name, model type and
        /// model, and takes its status from a referenced entry or a property.
        /// </summary>
        private void loadServerPanel()
        {
            // The directory search limit is turned off so the device search can return every
            // match. The finally block turns it back on, even when the search or the loop throws.
            try
            {
                ( ( DServer )m_oServerNode.DS ).Ldap.SearchLimitEnable( false );

                // These model types are excluded here, and the switch below skips the same values
                // again. An entry with one of these types is never shown, even if the directory
                // returns it.
                String query = "(&(objectClass=apocDevice)(!(apatModelT=3))(!(apatModelT=4))(!(apatModelT=8))(!(apatModelT=7))(!(apatModelT=5))(!(apatModelT=6))(!(apatModelT=99))(!(apatModelT=9))(!(apatModelT=10)))";
                DebugView.Debug.println("# device search start.. ");
                // Uses searchAllDirectory, where loadCmPanel uses searchDirectory.
                ArrayList list = (m_oServerNode.DS as DServer).Ldap.searchAllDirectory(query, Common.PATH_DEVICES);
                DebugView.Debug.println("# device count -> " + list.Count);

                for( int i = 0; i < list.Count; i++ )
                {
                    CLdapEntry entry = (CLdapEntry)list[i];

                    // Stays empty when the entry has neither address attribute. The terminal
                    // reference below may still fill it.
                    string ip = "";
                    // A status of 2 is kept when no referenced entry or property supplies one.
                    int modelType = 3;
                    // IPv4 is preferred over IPv6 when both are present.
                    if( entry.Attributes.ContainsKey( "apatIpAddress" ) )
                    {
                        ip = ( ( CAttribute )entry.Attributes[ "apatIpAddress" ] ).Value;
                    }
                    else if ( entry.Attributes.ContainsKey("apatIp6Address") )
                    {
                        ip = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                    }
                    string cn = ( ( CAttribute )entry.Attributes[ "cn" ] ).Value;
                    // int.Parse throws on a missing or non-numeric value. The outer catch then
                    // ends the whole loop: tiles added so far remain, and the trunk and phone
                    // tiles are not added.
                    modelType = int.Parse( ( ( CAttribute )entry.Attributes[ "apatModelT" ] ).Value );
                    // model holds Common.GetRdnValue applied to the apatModel value, or the fixed
                    // text "Unknown Model" when the attribute is absent.
                    string model = "";
                    if( entry.Attributes.ContainsKey( "apatModel" ) )
                    {
                        model = Common.GetRdnValue( ( ( CAttribute )entry.Attributes[ "apatModel" ] ).Value );
                    }
                    else
                    {
                        model = "Unknown Model";
                    }
                    // This is the status that remains when no branch below sets one, for example
                    // when the entry has none of the reference attributes.
                    int status = 2;

                    // The checks run in this order and only the first reference attribute present
                    // is used. A terminal reference also supplies an IP when the device entry had
                    // none.
                    if( entry.Attributes.ContainsKey( "cmatTerminalRef" ) )
                    {
                        string tdn = ( ( CAttribute )entry.Attributes[ "cmatTerminalRef" ] ).Value;
                        // getProperty reads the referenced terminal entry. A non-numeric
                        // cmatTerminalState makes int.Parse throw into the outer catch.
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "cmatTerminalState" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "cmatTerminalState" ] ).Value );
                        }

                        // The user-entered IP is used only when the device entry gave no address.
                        if ( ip.CompareTo("") == 0 && ht.ContainsKey("cmatUserInputIp"))
                        {
                            ip = ((CAttribute)ht["cmatUserInputIp"]).Value;
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "apatProps" ) )
                    {
                        string ap = ( ( CAttribute )entry.Attributes[ "apatProps" ] ).Value;
                        // apatProps is parsed into a CAttributeToken. Its Name table is searched
                        // for the inservice key.
                        CAttributeToken at = new CAttributeToken( ap );

                        if( at.Name.ContainsKey( "inservice" ) )
                        {
                            // The match is case-insensitive, so "true" and "True" both give status
                            // 1. Any other value gives 2.
                            if ( at.Name[ "inservice" ].ToString().ToUpper().CompareTo( "TRUE" ) == 0 )
                            {
                                status = 1;
                            }
                            else
                            {
                                status = 2;
                            }   
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "cmatCmProfileRef" ) )
                    {
                        // This branch and the ones after it differ only in the reference attribute
                        // they read. Each one takes apatSscpStatus from the referenced profile.
                        // When that attribute is missing, status stays 2.
                        string tdn = ( ( CAttribute )entry.Attributes[ "cmatCmProfileRef" ] ).Value;
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "apatSscpStatus" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "apatSscpStatus" ] ).Value );
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "confatProfileRef" ) )
                    {
                        string tdn = ( ( CAttribute )entry.Attributes[ "confatProfileRef" ] ).Value;
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "apatSscpStatus" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "apatSscpStatus" ] ).Value );
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "psatProfileRef" ) )
                    {
                        string tdn = ( ( CAttribute )entry.Attributes[ "psatProfileRef" ] ).Value;
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "apatSscpStatus" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "apatSscpStatus" ] ).Value );
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "mdatProfileRef" ) )
                    {
                        string tdn = ( ( CAttribute )entry.Attributes[ "mdatProfileRef" ] ).Value;
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "apatSscpStatus" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "apatSscpStatus" ] ).Value );
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "umatProfileRef" ) )
                    {
                        string tdn = ( ( CAttribute )entry.Attributes[ "umatProfileRef" ] ).Value;
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "apatSscpStatus" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "apatSscpStatus" ] ).Value );
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "rpatProfileRef" ) )
                    {
                        string tdn = ( ( CAttribute )entry.Attributes[ "rpatProfileRef" ] ).Value;
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "apatSscpStatus" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "apatSscpStatus" ] ).Value );
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "recatProfileRef" ) )
                    {
                        string tdn = ( ( CAttribute )entry.Attributes[ "recatProfileRef" ] ).Value;
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "apatSscpStatus" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "apatSscpStatus" ] ).Value );
                        }
                    }
                    else if( entry.Attributes.ContainsKey( "ivratProfileRef" ) )
                    {
                        string tdn = ( ( CAttribute )entry.Attributes[ "ivratProfileRef" ] ).Value;
                        Hashtable ht = ( m_oServerNode.DS as DServer ).Ldap.getProperty( tdn );

                        if( ht.ContainsKey( "apatSscpStatus" ) )
                        {
                            status = int.Parse( ( ( CAttribute )ht[ "apatSscpStatus" ] ).Value );
                        }
                    }

                    // Model types that are not in this list get a tile. Example: model type 1 gets
                    // a tile, and model type 9 gets nothing.
                    switch( modelType )
                    {
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 99:
                            break;
                            
                        default:
                            ServerStatusPanel panel = new ServerStatusPanel();
                            panel.ServerName = cn; //profileName
                            panel.IpAddr = ip;
                            panel.Model = model;
                            panel.ModelType = modelType;
                            panel.Status = status;
                            panel.Dn = entry.getDn();
                            panel.ContextMenuStrip = cmsMonitoring;
                            panel.ServerNode = m_oServerNode;

                            // A device whose IP is already a key gets no tile. This includes the
                            // empty string, so at most one device without an address is shown. If
                            // a profile tile has already taken the empty key, no such device is
                            // shown.
                            if( !m_oServerIpHash.ContainsKey( ip ) )
                            {
                                m_oDevicePanelList.Add( panel );
                                m_oServerIpHash.Add( ip, ip );
                            }
                            break;
                    }
                }

                //set trunks/phones panel
                TerminalStatusPanel panel1 = new TerminalStatusPanel();
                // The trunk and phone tiles are appended after every server tile, so they fill the
                // last grid positions. They are not entered in the IP table, so they are never
                // dropped as duplicates.
                panel1.Type = PanelType.ptTrunks;
                panel1.ServerNode = m_oServerNode;
                panel1.ContextMenuStrip = cmsTerm;

                TerminalStatusPanel panel2 = new TerminalStatusPanel();
                panel2.Type = PanelType.ptPhones;
                panel2.ServerNode = m_oServerNode;
                panel2.ContextMenuStrip = cmsTerm;

                m_oDevicePanelList.Add(panel1);
                m_oDevicePanelList.Add(panel2);
            }
            catch ( Exception e )
            {
                // An exception here also skips the trunk and phone tiles, because they are added
                // at the end of the try.
                DebugView.Debug.println( e.ToString() );
            }
            finally
            {
                ( ( DServer )m_oServerNode.DS ).Ldap.SearchLimitEnable( true );
            }

            // Logged even after a failure, because the catch does not rethrow.
            DebugView.Debug.println("# device search end.. \r\n");
        }

        /// <summary>
        /// Lays out the tiles in list order. It places existing tile objects and never creates new
        /// ones, so it can be called repeatedly.
        /// </summary>
        private void updatePanel()
        {
            // Clearing the controls also removes the sample tile placed by the designer, so only
            // tiles from m_oDevicePanelList appear. Tiles are re-added on every call, so a refresh
            // or resize never duplicates them.
            this.Controls.Clear();
            
            // The column count comes from the 170-pixel tile width. For example, the default width
            // of 720 gives 4 columns. It is clamped to at least 1 so a very narrow view still lays
            // out one column.
            int n = this.Width / 170;
            // The width is logged before the clamp, so the logged count can be 0.
            DebugView.Debug.println( "width: " + this.Width + ", count: " + n );
            if ( n < 1 ) n = 1;

            // The first tile in each row starts 5 pixels from the left, and the first row starts 5
            // pixels from the top.
            int x = 5;
            int y = 5;

            try
            {
                for( int i = 0; i < m_oDevicePanelList.Count; i++ )
                {
                    // Tiles fill rows left to right. Each column step is 175 (170 plus a 5-pixel
                    // gap) and each row step is 105 (100 plus 5). With 4 columns, tile 5 sits in
                    // row 1 at x=180, y=110.
                    if ( ( i % n ) == 0 ) 
                    {
                        x = 5;
                        // y moves down only when a new row starts after the first one, so row 0
                        // stays at y=5.
                        if( i > 0 ) y += 105;
                    }
                    else
                    {
                        x += 175;
                    }

                    // Any item that is not a server tile is handled as a terminal tile. Both
                    // branches force the size to 170 by 100 to match the column and row steps.
                    if( m_oDevicePanelList[i] is ServerStatusPanel )
                    {
                        ServerStatusPanel panel = (m_oDevicePanelList[i] as ServerStatusPanel);
                        panel.Top = y;
                        panel.Left = x;
                        panel.Width = 170;
                        panel.Height = 100;
                        this.Controls.Add( panel );
                    }
                    else
                    {
                        TerminalStatusPanel panel = (m_oDevicePanelList[i] as TerminalStatusPanel);
                        panel.Top = y;
                        panel.Left = x;
                        panel.Width = 170;
                        panel.Height = 100;
                        this.Controls.Add( panel );
                    }
                }
            }
            catch( Exception e )
            {
                DebugView.Debug.println( e.ToString() );
            }
        }

        /// <summary>
        /// The layout is rebuilt after resizing so the column count follows the new width.
        /// </summary>
        private void DeviceMonitoringFrm_ResizeEnd(object sender, EventArgs e)
        {
            this.updatePanel();
        }

        /// <summary>
        /// SourceControl is the tile that was right-clicked. Anything other than a server tile is
        /// ignored.
        /// </summary>
        private void miLatest1HourAlarm_Click(object sender, EventArgs e)
        {
            ServerStatusPanel panel = (cmsMonitoring.SourceControl as ServerStatusPanel);
            if( panel != null )
            {
                AlarmHistoryFrm frm = new AlarmHistoryFrm( m_oServerNode, panel.Dn, AlarmHistoryRange.alarm1Hour );
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same as the one-hour handler, but it asks AlarmHistoryFrm for the 12-hour range.
        /// </summary>
        private void miLatest12HourAlarm_Click(object sender, EventArgs e)
        {
            ServerStatusPanel panel = (cmsMonitoring.SourceControl as ServerStatusPanel);
            if( panel != null )
            {
                AlarmHistoryFrm frm = new AlarmHistoryFrm( m_oServerNode, panel.Dn, AlarmHistoryRange.alarm12Hour );
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same as the one-hour handler, but with the today range.
        /// </summary>
        private void miTodayAlarm_Click(object sender, EventArgs e)
        {
            ServerStatusPanel panel = (cmsMonitoring.SourceControl as ServerStatusPanel);
            if( panel != null )
            {
                AlarmHistoryFrm frm = new AlarmHistoryFrm( m_oServerNode, panel.Dn, AlarmHistoryRange.alarmToday );
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Embedded double quotes are removed so the value stays one quoted argument. A null value
        /// becomes an empty quoted argument.
        /// </summary>
        private static string quoteArgument( string value )
        {
            // Example: the value a"b becomes "ab" with surrounding quotes.
            return "\"" + ( value ?? "" ).Replace( "\"", "" ) + "\"";
        }

        private void miTelnet_Click(object sender, EventArgs e)
        {
            ServerStatusPanel panel = (cmsMonitoring.SourceControl as ServerStatusPanel);
            if( panel != null )
            {
                try
                {
                    // UseShellExecute is true, so the system shell locates telnet.exe. If it
                    // cannot be started, Process.Start throws, and the catch shows the message.
                    ProcessStartInfo processInfo = new ProcessStartInfo( "telnet.exe" );
                    processInfo.UseShellExecute = true;
                    processInfo.Arguments = quoteArgument( panel.IpAddr );

                    Process.Start( processInfo );
                }
                catch( Exception ex )
                {
                    MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }    
            }
        }

        private void miPing_Click(object sender, EventArgs e)
        {
            ServerStatusPanel panel = (cmsMonitoring.SourceControl as ServerStatusPanel);
            if( panel != null )
            {
                try
                {
                    ProcessStartInfo processInfo = new ProcessStartInfo( "ping.exe" );
                    processInfo.UseShellExecute = true;
                    // With -t, ping keeps running until its window is closed.
                    processInfo.Arguments = quoteArgument( panel.IpAddr ) + " -t";

                    Process.Start( processInfo );
                }
                catch( Exception ex )
                {
                    MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }    
            }
        }


        private void miAlarmConfiguration_Click(object sender, EventArgs e)
        {
            ServerStatusPanel panel = (cmsMonitoring.SourceControl as ServerStatusPanel);
            if( panel != null )
            {
                try
                {
                    // This form receives the tile's name, address and model type, not its DN. A
                    // failure while building or showing it is logged and shown in a message box.
                    AlarmConfigurationFrm frm = new AlarmConfigurationFrm( m_oServerNode, panel.ServerName, panel.IpAddr, panel.ModelType );
                    frm.ShowDialog(this);
                }
                catch( Exception ex )
                {
                    DebugView.Debug.println( ex.ToString() );
                    MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }    
            }
        }

        private void miDeviceProperties_Click(object sender, EventArgs e)
        {
            ServerStatusPanel panel = (cmsMonitoring.SourceControl as ServerStatusPanel);
            if( panel != null )
            {
                // Unlike the configuration form, the properties form is given the tile's DN.
                ServerPropertiesFrm frm = new weltedex.ui.device.prop.ServerPropertiesFrm( m_oServerNode, panel.Dn );
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Tells the owning form that this monitor has closed. The node can be null, so the call is
        /// skipped in that case.
        /// </summary>
        private void DeviceMonitoringFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if( m_oServerNode != null )
                ( m_oServerNode.Forms as DsForm ).RemoveDeviceMonitoringFrm();
        }

        /// <summary>
        /// This handler is shared by the Refresh items on both menus. The list and the IP keys are
        /// cleared together; otherwise stale keys would block the reloaded tiles.
        /// </summary>
        private void miRefresh_Click(object sender, EventArgs e)
        {
            m_oDevicePanelList.Clear();
            m_oServerIpHash.Clear();

            // The loaders run in the same order as in the constructor, so profile tiles claim
            // their IP keys first again.
            this.loadCmPanel();
            this.loadServerPanel();

            // initProcess aborts the old poller before the new one starts. The layout then places
            // the reloaded tiles.
            this.initProcess();
            this.updatePanel();
        }


        private void initComponent()
        {
            // Sets the same title the designer already assigns.
            this.Text = "Device Monitoring";
        }

        /// <summary>
        /// A new summary form is created and stored on the node's forms on every click; the one it
        /// replaces is disposed first, which stops its polling.
        /// </summary>
        private void miDeviceSummary_Click(object sender, EventArgs e)
        {
            if ((m_oServerNode.Forms as DsForm).m_oDeviceSummaryFrm != null)
                (m_oServerNode.Forms as DsForm).m_oDeviceSummaryFrm.Dispose();
            (m_oServerNode.Forms as DsForm).m_oDeviceSummaryFrm = new weltedex.ui.device.DeviceSummaryFrm(m_oServerNode);
            // Common.Main.showContent shows the newly stored form.
            Common.Main.showContent((m_oServerNode.Forms as DsForm).m_oDeviceSummaryFrm);
        }

        /// <summary>
        /// A new list form is created each time, and the tab index is selected after it is shown.
        /// </summary>
        private void miTrunkList_Click(object sender, EventArgs e)
        {
            (m_oServerNode.Forms as DsForm).m_oDeviceListFrm = new DeviceIntegratedListFrm(m_oServerNode);
            // The tab is selected only after the form has been passed to showContent. Tab 2 is
            // used for the trunk list.
            Common.Main.showContent((m_oServerNode.Forms as DsForm).m_oDeviceListFrm);

            (m_oServerNode.Forms as DsForm).m_oDeviceListFrm.selectedTab(2);
        }

        /// <summary>
        /// Same as the trunk list handler, but it selects tab 3.
        /// </summary>
        private void miTerminalList_Click(object sender, EventArgs e)
        {
            (m_oServerNode.Forms as DsForm).m_oDeviceListFrm = new DeviceIntegratedListFrm(m_oServerNode);
            Common.Main.showContent((m_oServerNode.Forms as DsForm).m_oDeviceListFrm);

            (m_oServerNode.Forms as DsForm).m_oDeviceListFrm.selectedTab(3);
        }

        /// <summary>
        /// Shows only the list item that matches the clicked tile: the trunk list for the trunk
        /// tile, the terminal list for the phone tile. Other source controls leave the items as
        /// they were.
        /// </summary>
        private void cmsTerm_Opened(object sender, EventArgs e)
        {
            if ((cmsTerm.SourceControl as TerminalStatusPanel) != null)
            {
                TerminalStatusPanel panel = (cmsTerm.SourceControl as TerminalStatusPanel);
                // A tile of any other PanelType leaves both items with the visibility they had the
                // last time the menu opened.
                if (panel != null && panel.Type == PanelType.ptTrunks)
                {
                    miTerminalList.Visible = false;
                    miTrunkList.Visible = true;
                }
                else if (panel != null && panel.Type == PanelType.ptPhones)
                {
                    miTerminalList.Visible = true;
                    miTrunkList.Visible = false;
                }
            }
        }
	}
}
