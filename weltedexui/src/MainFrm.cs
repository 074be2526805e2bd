/*
 * Main window body of the console: it keeps one tree root per connected directory server, builds
 * each root's sections, and opens the screen a selected node names, either in the content panel or
 * as a separate window. A login calls connectDS to open the directory and set up the server's call
 * manager, connector and user level, then setDsMenuNode to put the root into the tree and start
 * the alarm list and the reconnect check. Screens live in the server's DsForm slots and are
 * reused; showContent swaps them in the content panel and disposes only those no slot keeps. Calls
 * from other threads are passed to the UI thread, and closeServers tears every server down on exit
 * or logout.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.session;
using weltedex.ui.alarm;
using weltedex.ui.events;
using weltedex.ui.login;
using weltedex.ui.monitoring;
using static weltedex.debug.DebugView;

namespace weltedex.ui
{
	/// <summary>
	/// The console's main window body: the tree of sections per directory server, the content
	/// area the screens are shown in, the menus and the alarm level. WebLoginFrm builds it, and
	/// every screen reaches it through Common.Main.
	/// </summary>
	public class MainFrm : UserControl
	{
		// Sections no MenuNode.NT_ value names (their screens are newer than the NT list); like
		// selmerex's WebMainPage, the tree keeps its own kinds for them.
		private const int NT_MALICIOUS_CALL_FILTER			= 1000;
		/// <summary>
		/// openNode switches on these values together with the MenuNode.NT_ values, and C# refuses
		/// duplicate case labels, so each one must differ from every MenuNode.NT_ constant used in
		/// that switch.
		/// </summary>
		private const int NT_ATTENDANT_QUEUE				= 1001;
		private const int NT_ATTENDANT_QUEUE_MONITORING		= 1002;
		private const int NT_IVR_SERVER						= 1003;
		private const int NT_IVR_CLUSTER					= 1004;
		private const int NT_IVR_SCENARIO					= 1005;
		private const int NT_IVR_SESSION_MONITORING			= 1006;
		private const int NT_IVR_SYSTEM_MONITORING			= 1007;
		private const int NT_RECORDING_SERVER				= 1008;
		private const int NT_RECORDING_CLUSTER				= 1009;
		private const int NT_RECORDING_GROUP				= 1010;
		private const int NT_RECORDING_SYSTEM_MONITORING	= 1011;
		private const int NT_TRANSCODING_SERVER				= 1012;
		private const int NT_TRANSCODING_CLUSTER			= 1013;
		private const int NT_TRANSCODING_SESSION_MONITORING	= 1014;
		private const int NT_TRANSCODING_SYSTEM_MONITORING	= 1015;
		private const int NT_RTP_PROXY_SERVER				= 1016;
		private const int NT_RTP_PROXY_CLUSTER				= 1017;

		// imageList1 indexes the screens use (UserModifyFrm, UserListFrm, WebLoginFrm)
		private const int IMG_USERS		= 0;
		/// <summary>
		/// addNode gives every screen node IMG_SCREEN and addSection every section IMG_SECTION;
		/// appendOrganizations marks organizations with IMG_OU, and the Users root gets IMG_USERS.
		/// </summary>
		private const int IMG_OU		= 3;
		private const int IMG_SECTION	= 3;
		private const int IMG_SCREEN	= 22;

		/// <summary>
		/// Public so the screens can take icons from it by the IMG_ indexes; the tree draws its
		/// nodes from it too.
		/// </summary>
		public System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Built once per window and shared by all servers: every server's Event Monitoring node
		/// shows this same panel, and trace screens are built on it.
		/// </summary>
		public EventMonitoringPanel m_oEventMonitoringPanel;
		/// <summary>
		/// Raised by setAlarmLevel with the level number, always on the UI thread, since calls from
		/// other threads are passed there first.
		/// </summary>
		public event AlarmLevelHandler OnAlarmLevelChanged;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuStrip msMain;
		private System.Windows.Forms.ToolStripMenuItem miFile;
		private System.Windows.Forms.ToolStripMenuItem miLogout;
		private System.Windows.Forms.ToolStripSeparator miLogoutSeparator;
		private System.Windows.Forms.ToolStripMenuItem miExit;
		private System.Windows.Forms.ToolStripMenuItem miView;
		private System.Windows.Forms.ToolStripMenuItem miCurrentAlarm;
		private System.Windows.Forms.ToolStripMenuItem miRemoteCm;
		private System.Windows.Forms.ToolStripMenuItem miGlobalRouteAddress;
		private System.Windows.Forms.ToolStripMenuItem miSystem;
		private System.Windows.Forms.ToolStripMenuItem miWebPassword;
		private System.Windows.Forms.ToolStripMenuItem miTimeZone;
		private System.Windows.Forms.ToolStripMenuItem miFlashSynchronize;
		private System.Windows.Forms.ToolStripMenuItem miModelType;
		private System.Windows.Forms.ToolStripMenuItem miBackup;
		private System.Windows.Forms.ToolStripMenuItem miRestore;
		private System.Windows.Forms.ToolStripMenuItem miTools;
		private System.Windows.Forms.ToolStripMenuItem miExcelExport;
		private System.Windows.Forms.ToolStripMenuItem miExcelImport;
		private System.Windows.Forms.ToolStripMenuItem miPcmConverter;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem miConfiguration;
		private System.Windows.Forms.ToolStripMenuItem miChangePassword;
		private System.Windows.Forms.ToolStripMenuItem miChangeLocalPassword;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem miDebug;
		private System.Windows.Forms.ToolStripMenuItem miDebugLog;
		private System.Windows.Forms.SplitContainer scMain;
		/// <summary>
		/// Its top nodes are the server roots; everything below them is built by the append
		/// methods.
		/// </summary>
		private System.Windows.Forms.TreeView tvMenu;
		/// <summary>
		/// Holds the one screen on show; in this window only showContent changes its children.
		/// </summary>
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.StatusStrip ssMain;
		/// <summary>
		/// Shows the last added server with its user id and level.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel slbServer;
		/// <summary>
		/// Alarm level text and colour set by setAlarmLevel; a click opens the selected server's
		/// alarm list.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel slbAlarm;
		/// <summary>
		/// Repeats the alarm sound; setAlarmLevel with bPlay enables it and stopAlarmPlaying turns
		/// it off.
		/// </summary>
		private System.Windows.Forms.Timer tmAlarmPlay;

		/// <summary>
		/// Server roots in the order they were added; getSelectedServerNode's fallback and the host
		/// the logout returns to both take the first one.
		/// </summary>
		private ArrayList m_oServerNodes = new ArrayList();
		// syslog source host (the call manager's address) -> its server node; EventModel reads it in its constructor
		private Hashtable m_oCmServerNodeHash = new Hashtable();
		/// <summary>
		/// One reconnect checker for all servers, made with the first server and closed in
		/// closeServers.
		/// </summary>
		private DirectoryServerMonitoring m_oDsMonitor = null;
		// the shown screen that no DsForm slot keeps; it is disposed when another one replaces it
		private Control m_oTransientContent = null;

		public MainFrm()
		{
			InitializeComponent();

			// EventModel, made inside initPanel, asks Common.Main for the call-manager hash.
			Common.Main = this;
			// the conference screens look video layouts up by code
			Common.InitVideoLayoutList();
			m_oEventMonitoringPanel = new EventMonitoringPanel();
			m_oEventMonitoringPanel.initPanel(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region login / server lifecycle
		/// <summary>
		/// Web mode: the console was opened for one PBX, and logging out goes back to its login.
		/// </summary>
		public void enableLogout()
		{
			miLogout.Visible = true;
			miLogoutSeparator.Visible = true;
		}

		/// <summary>
		/// Connection of a new login: a failure is thrown to the caller and success sets the server
		/// up in full.
		/// </summary>
		public void connectDS(MenuNode oServerNode)
		{
			connectDS(oServerNode, true, false);
		}

		/// <summary>
		/// bInit: the first connection of a login; its failure is thrown to the login, and on
		/// success the user level, the call manager, the SSCP connector and the statistics
		/// database are set up.
		/// bReconnect: only a lost connection is opened again (DirectoryServerMonitoring calls
		/// this every 30 s from its own thread, so nothing here touches a control).
		/// </summary>
		public void connectDS(MenuNode oServerNode, bool bInit, bool bReconnect)
		{
			DServer oDs = (DServer)oServerNode.DS;
			// A reconnect returns at once when the session is open, so a reconnect queued after
			// another one has succeeded does nothing.
			if (bReconnect && oDs.IsConnected())
				return;

			try
			{
				oDs.Connect();
			}
			catch (Exception e)
			{
				// Only the first connection reports a failure; a reconnect logs it and returns,
				// and the next periodic check tries again.
				if (bInit)
					throw;
				Debug.println(e.ToString());
				return;
			}
			// A reconnect stops once the session is open again: the level, call manager, connector
			// and hash entry set at login stay as they were.
			if (!bInit)
				return;

			// getUserLevel reads the directory, so it needs the connection made above; the level
			// is stored on the server and in Common.
			oDs.Level = getUserLevel(oServerNode);
			// Common.USER_LEVEL is one value for the whole console, so it holds the level of the
			// server that logged in last.
			Common.USER_LEVEL = oDs.Level;
			// the directory's port: a restore restarts slapd on it
			Common.LDAP_PORT = oDs.Port.ToString();
			// the appliance model (System > Model Type); the voice lines name the local device's model by it
			oDs.SystemModel = Common.SYSTEM_MODEL;
			// CM before the connector: CmDefSscpConnection reads CM.Host
			oDs.CM = Common.GetCmDefConnectInfo(oServerNode);
			// The connector is made per server and is disposed before the directory session in
			// closeServers.
			oDs.SscpConnector = new SscpServerConnector(oServerNode);
			// The key is the call manager's host, so each syslog message finds this server by its
			// source; a second server with the same host replaces the first one's entry.
			m_oCmServerNodeHash[oDs.CM.Host] = oServerNode;
			// the call statistics' database of smm.ini [Database], when enabled there
			if (Common.DB_ENABLE && Common.DM == null)
				InitDB();
			try
			{
				// A failure to point the event panel at this server is logged and does not undo
				// the connection.
				m_oEventMonitoringPanel.updateEventSource(oServerNode);
			}
			catch (Exception e)
			{
				Debug.println(e.ToString());
			}
		}

		/// <summary>
		/// apatUserLevel of the built-in user: 1 administrator, 2 operator, else monitor. The
		/// directory's root id "manager" has no such entry and is an administrator.
		/// </summary>
		private UserLevel getUserLevel(MenuNode oServerNode)
		{
			DServer oDs = (DServer)oServerNode.DS;
			// Compared after lowering the case, so MANAGER and Manager count as the root id too.
			if (oDs.UserId.ToLower().CompareTo("manager") == 0)
				return UserLevel.ulAdmin;

			// The user's entry is cn equal to the login id under Common.DN_BUILT_IN_USER; e.g. id
			// op1 reads cn=op1 under that DN. A missing attribute or an empty result gives an
			// empty level, which falls through to monitor.
			ArrayList oValues = oDs.Ldap.getProperty("cn=" + oDs.UserId + "," + Common.DN_BUILT_IN_USER, "apatUserLevel");
			string sLevel = (oValues != null && oValues.Count > 0) ? oValues[0].ToString() : "";
			// Only the exact strings 1 and 2 count; "01" or " 1" gives a monitor.
			if (sLevel.CompareTo("1") == 0)
				return UserLevel.ulAdmin;
			if (sLevel.CompareTo("2") == 0)
				return UserLevel.ulOperator;
			return UserLevel.ulMonitor;
		}

		/// <summary>
		/// Puts a connected server into the tree with its sections and starts what listens to it:
		/// the current-alarm list (after connectDS set the SSCP connector it reads) and the
		/// directory reconnect check.
		/// </summary>
		public void setDsMenuNode(MenuNode oServerNode)
		{
			// Kept in the list as well as the tree: closeServers, isKept and the logout host walk
			// the list, not the tree.
			m_oServerNodes.Add(oServerNode);
			tvMenu.Nodes.Add(oServerNode);

			// Easy mode builds the short tree; any other mode value builds the full one.
			if (Common.SMM_CURRENT_MODE == Common.SMM_MODE_EASY)
				appendEasyMenu(oServerNode);
			else
				appendManagementAdvancedMenu(oServerNode);

			DsForm oForms = (DsForm)oServerNode.Forms;
			// Created for each server, the alarm list lives in its DsForm slot, so closeServers
			// disposes it with the server's other screens.
			oForms.m_oCurrentAlarmListFrm = new CurrentAlarmListFrm(oServerNode);
			// The alarm list is a hidden form that hands provider events to the UI thread with
			// BeginInvoke, which needs its window handle.
			IntPtr hAlarm = oForms.m_oCurrentAlarmListFrm.Handle;

			oServerNode.Expand();
			// Selecting the root raises AfterSelect, which opens nothing, because openNode returns
			// for a server root.
			tvMenu.SelectedNode = oServerNode;
			// Node text, user id and level, with the first two characters of the level's name cut
			// off; e.g. ulAdmin shows as Admin.
			slbServer.Text = oServerNode.Text + "  " + ((DServer)oServerNode.DS).UserId + " (" + ((DServer)oServerNode.DS).Level.ToString().Substring(2) + ")";

			// Only the first server creates the checker; it is given this window rather than a
			// server.
			if (m_oDsMonitor == null)
				m_oDsMonitor = new DirectoryServerMonitoring(this);
		}

		public ArrayList GetServerNodeList()
		{
			// A shallow copy: callers can add or remove entries without changing this window's
			// list, but the nodes are the same objects.
			return (ArrayList)m_oServerNodes.Clone();
		}

		/// <summary>
		/// The server that owns the selected tree node, else the first server.
		/// </summary>
		public MenuNode getSelectedServerNode()
		{
			TreeNode oNode = tvMenu.SelectedNode;
			// Walks up to the top node, which is the server root setDsMenuNode added.
			while (oNode != null && oNode.Parent != null)
				oNode = oNode.Parent;
			if (oNode is MenuNode)
				return (MenuNode)oNode;
			// With nothing selected the first server answers; with no server at all the result is
			// null.
			return m_oServerNodes.Count > 0 ? (MenuNode)m_oServerNodes[0] : null;
		}

		public MenuNode GetSelectedNode()
		{
			// Null when nothing is selected or when the selected node is not a MenuNode.
			return tvMenu.SelectedNode as MenuNode;
		}

		public Hashtable getCmServerNodeHash()
		{
			return m_oCmServerNodeHash;
		}

		/// <summary>
		/// A screen's directory call failed: when the session is gone it is opened again in the
		/// background; any other error leaves the connection as it is.
		/// </summary>
		public void TimeoutRestart(MenuNode oServerNode, string sMessage)
		{
			// Also returns for a null node or one whose DS is not a DServer.
			if (oServerNode == null || !(oServerNode.DS is DServer) || ((DServer)oServerNode.DS).IsConnected())
				return;
			Debug.println("[" + oServerNode.Text + "] directory session lost (" + sMessage + "), reconnecting..");
			// The reconnect runs on a pool thread, so the calling screen does not wait for the
			// directory.
			ThreadPool.QueueUserWorkItem(new WaitCallback(reconnect), oServerNode);
		}

		private void reconnect(object oServerNode)
		{
			// Not a first connection, and only a closed session is opened again.
			connectDS((MenuNode)oServerNode, false, true);
		}

		public void Exit()
		{
			// Servers are torn down before Application.Exit, so their sessions and screens are
			// closed while the window still exists.
			closeServers();
			Application.Exit();
		}

		private void closeServers()
		{
			// The reconnect check stops first, so it does not open a server again while the loop
			// below disconnects it.
			if (m_oDsMonitor != null)
				m_oDsMonitor.Close();
			// Disposes the syslog manager of the shared event panel when it has one.
			if (m_oEventMonitoringPanel.GetSyslogManager() != null)
				m_oEventMonitoringPanel.GetSyslogManager().Dispose();
			foreach (MenuNode oServerNode in m_oServerNodes)
			{
				DServer oDs = (DServer)oServerNode.DS;
				try
				{
					// the server's windows and screens (the hidden alarm list too) go with it, their polling threads with them
					foreach (System.Reflection.FieldInfo oField in typeof(DsForm).GetFields())
					{
						// Every public DsForm field holding a control is disposed, found by
						// reflection, so a screen added to DsForm needs no change here; a null
						// slot fails the is test and is skipped.
						if (oField.GetValue(oServerNode.Forms) is Control)
							((Control)oField.GetValue(oServerNode.Forms)).Dispose();
					}
					// The connector goes before the directory session, and each server has its own
					// try, so one failing server does not stop the teardown of the others.
					if (oDs.SscpConnector != null)
						oDs.SscpConnector.Dispose();
					// Disconnect comes last, after the screens and the connector that use the
					// session are gone.
					oDs.Disconnect();
				}
				catch (Exception e)
				{
					Debug.println(e.ToString());
				}
			}
		}

		private void miLogout_Click(object sender, EventArgs e)
		{
			// Cancelling the question leaves the session as it is.
			if (MessageBox.Show(this, "Do you want to logout?", "Logout", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				return;

			string sHost = m_oServerNodes.Count > 0 ? ((DServer)((MenuNode)m_oServerNodes[0]).DS).Host : "127.0.0.1";
			// The parent is kept because removing this control from it below clears Parent.
			Control oParent = this.Parent;
			closeServers();

			// the login builds a new MainFrm into the same window, as at the start
			WebLoginFrm oLogin = new WebLoginFrm(oParent, sHost);
			// The login fills the parent as this window did, under the name webLogin.
			oLogin.Dock = DockStyle.Fill;
			oLogin.Name = "webLogin";
			oParent.Controls.Remove(this);
			oParent.Controls.Add(oLogin);
			// Disposed only after the new login has taken its place in the parent.
			Dispose();
		}

		private void miExit_Click(object sender, EventArgs e)
		{
			Exit();
		}
		#endregion

		#region tree
		private MenuNode addNode(TreeNodeCollection oNodes, string sText, int nNodeType)
		{
			// Screen node: IMG_SCREEN for both icons, and the node kind openNode switches on.
			MenuNode oNode = new MenuNode(sText, IMG_SCREEN, IMG_SCREEN);
			oNode.SetNodeType(nNodeType);
			oNodes.Add(oNode);
			return oNode;
		}

		private MenuNode addSection(TreeNodeCollection oNodes, string sText, int nNodeType)
		{
			// Section node: like addNode but with the section icon; a section whose kind is
			// NT_DEFAULT opens nothing, since openNode has no case for it.
			MenuNode oNode = new MenuNode(sText, IMG_SECTION, IMG_SECTION);
			oNode.SetNodeType(nNodeType);
			oNodes.Add(oNode);
			return oNode;
		}

		/// <summary>
		/// The full tree of a server. A flash-and-USB system without its USB disk leaves out the
		/// sections that keep their files on that disk (UMS mail boxes, recordings); EventModel
		/// calls this again when the disk comes or goes.
		/// </summary>
		public void appendManagementAdvancedMenu(MenuNode oServerNode)
		{
			// A call from a non-UI thread is queued on the UI thread with BeginInvoke and returns
			// at once; the tree is rebuilt there later.
			if (InvokeRequired)
			{
				BeginInvoke(new MenuHandler(appendManagementAdvancedMenu), new object[] { oServerNode });
				return;
			}
			DServer oDs = (DServer)oServerNode.DS;
			// bDisk is false only for a flash-and-USB system with no USB disk connected; e.g.
			// stFlashAndUsb with UsbConnectCount 0 leaves out the UMS and Recording sections, and
			// any other storage type keeps them.
			bool bDisk = !(oDs.SystemStorage == SystemStorageType.stFlashAndUsb && oDs.UsbConnectCount == 0);
			// The server's children are cleared first, so a second call rebuilds the tree rather
			// than adding a second copy; organization nodes and any selection below the root go
			// with them.
			oServerNode.Nodes.Clear();

			MenuNode oSection = addSection(oServerNode.Nodes, "User Management", MenuNode.NT_USER_MANAGEMENT);
			addNode(oSection.Nodes, "Users", MenuNode.NT_USERS);
			addNode(oSection.Nodes, "Administrators", MenuNode.NT_ADMINISTRATOR);

			oSection = addSection(oServerNode.Nodes, "Device Management", MenuNode.NT_DEVICE_MANAGEMENT);
			addNode(oSection.Nodes, "Devices", MenuNode.NT_DEVICES);
			// Terminals and Trunks are screen nodes with children; their Add nodes open the same
			// list and then call its add method.
			MenuNode oNode = addNode(oSection.Nodes, "Terminals", MenuNode.NT_TERMINAL);
			addNode(oNode.Nodes, "Add Terminal", MenuNode.NT_ADD_TERMINAL);
			oNode = addNode(oSection.Nodes, "Trunks", MenuNode.NT_TRUNK);
			addNode(oNode.Nodes, "Add Trunk Gateway", MenuNode.NT_ADD_TRUNK);
			addNode(oNode.Nodes, "Add Gatekeeper", MenuNode.NT_ADD_GATEKEEPER);
			addNode(oNode.Nodes, "Add Proxy Server", MenuNode.NT_ADD_PROXY);
			addNode(oSection.Nodes, "Servers", MenuNode.NT_SERVER);

			// Call Manager and its subsections are NT_DEFAULT sections, so clicking them opens
			// nothing; they only group screens.
			oSection = addSection(oServerNode.Nodes, "Call Manager", MenuNode.NT_DEFAULT);
			addNode(oSection.Nodes, "Call Managers", MenuNode.NT_CALLMANAGERS_LIST);
			addNode(oSection.Nodes, "Preference Profiles", MenuNode.NT_PREFERENCE_PROFILE);
			oNode = addSection(oSection.Nodes, "Dial Plan", MenuNode.NT_DEFAULT);
			addNode(oNode.Nodes, "Phone Numbers", MenuNode.NT_PHONE_ADDRESS);
			addNode(oNode.Nodes, "Route Patterns", MenuNode.NT_ROUTE_ADDRESS);
			addNode(oNode.Nodes, "Partitions", MenuNode.NT_PARTITION);
			addNode(oNode.Nodes, "Call Classes", MenuNode.NT_CALL_CLASS);
			addNode(oNode.Nodes, "Translation Rules", MenuNode.NT_TRANSLATION_RULE);
			addNode(oNode.Nodes, "Translation Patterns", MenuNode.NT_TRANSLATION_PATTERN);
			addNode(oNode.Nodes, "Routing Lists", MenuNode.NT_ROUTING_LIST);
			addNode(oNode.Nodes, "Routing Groups", MenuNode.NT_ROUTING_GROUP);
			addNode(oNode.Nodes, "AAR Groups", MenuNode.NT_AAR_GROUP);
			addNode(oNode.Nodes, "Phone Number Digit Maps", MenuNode.NT_PHONENUMBER_DIGITMAP);
			addNode(oNode.Nodes, "Inbound Access Rules", MenuNode.NT_INBOUND_ACCESS_RULE);
			oNode = addSection(oSection.Nodes, "Features", MenuNode.NT_DEFAULT);
			addNode(oNode.Nodes, "Hunt Groups", MenuNode.NT_HUNT);
			addNode(oNode.Nodes, "Pickup Groups", MenuNode.NT_PICKUP_GROUP);
			addNode(oNode.Nodes, "Park", MenuNode.NT_PARK);
			addNode(oNode.Nodes, "Park Groups", MenuNode.NT_PARK_GROUP);
			addNode(oNode.Nodes, "Malicious Call Filters", NT_MALICIOUS_CALL_FILTER);
			addNode(oNode.Nodes, "Attendant Queues", NT_ATTENDANT_QUEUE);
			oNode = addSection(oSection.Nodes, "Services", MenuNode.NT_DEFAULT);
			addNode(oNode.Nodes, "Music and Announcement", MenuNode.NT_MUSIC_N_ANNOUNCEMENT_SERVICE);
			addNode(oNode.Nodes, "Auto Attendant", MenuNode.NT_ATTENDANT_SERVICE);
			addNode(oNode.Nodes, "Voice Mail", MenuNode.NT_VOICE_MAIL_SERVICE);
			addNode(oNode.Nodes, "Service Codes", MenuNode.NT_SERVICE_CODE);
			// Each template becomes a child of this section, read from the directory while the
			// tree is built.
			appendTemplates(oServerNode, addSection(oNode.Nodes, "Schedule Templates", MenuNode.NT_SCHEDULE_TEMPLATE));
			oNode = addSection(oSection.Nodes, "Monitoring", MenuNode.NT_DEFAULT);
			addNode(oNode.Nodes, "Active Calls", MenuNode.NT_ACTIVE_CALL_MONITORING);
			addNode(oNode.Nodes, "Attendant Queue Monitoring", NT_ATTENDANT_QUEUE_MONITORING);
			addNode(oNode.Nodes, "Call Manager Monitoring", MenuNode.NT_CM_SYSTEM_MONITORING);

			// Conference, Presence, Media Server, UMS and System sections carry their own kinds,
			// but openNode has no case for them, so clicking them opens nothing either.
			oSection = addSection(oServerNode.Nodes, "Conference", MenuNode.NT_CONFERENCE_MANAGEMENT);
			addNode(oSection.Nodes, "Conference Rooms", MenuNode.NT_CONFERENCE_ROOMS);
			addNode(oSection.Nodes, "Active Conferences", MenuNode.NT_ACTIVE_CONFERENCES);
			addNode(oSection.Nodes, "MCUs", MenuNode.NT_MCUS);
			addNode(oSection.Nodes, "Conference Schedules", MenuNode.NT_CONFERENCE_SCHEDULE);
			addNode(oSection.Nodes, "Media Classes", MenuNode.NT_MEDIA_CLASS);
			addNode(oSection.Nodes, "MCU Monitoring", MenuNode.NT_MCU_SYSTEM_MONITORING);

			oSection = addSection(oServerNode.Nodes, "Presence", MenuNode.NT_PRESENCE_MANAGEMENT);
			addNode(oSection.Nodes, "Presence Servers", MenuNode.NT_PRESENCE_SERVER);
			addNode(oSection.Nodes, "Presence Groups", MenuNode.NT_PRESENCE_GROUP);
			addNode(oSection.Nodes, "Public Directory", MenuNode.NT_PUBLIC_COMMON_DIRECTORY);
			addNode(oSection.Nodes, "Preferences", MenuNode.NT_PS_PREFERENCE);
			addNode(oSection.Nodes, "Speed Button Profiles", MenuNode.NT_SPEEDBUTTON_PROFILE);
			addNode(oSection.Nodes, "Session Monitoring", MenuNode.NT_PRESENCE_SESSION_MONITORING);
			addNode(oSection.Nodes, "Presence Monitoring", MenuNode.NT_PRES_SYSTEM_MONITORING);

			oSection = addSection(oServerNode.Nodes, "Media Server", MenuNode.NT_MEDIA_MANAGEMENT);
			addNode(oSection.Nodes, "Media Servers", MenuNode.NT_MEDIA_SERVER);
			addNode(oSection.Nodes, "Preferences", MenuNode.NT_MS_PREFERENCE);
			addNode(oSection.Nodes, "Address Pools", MenuNode.NT_ADDRESS_POOL);
			addNode(oSection.Nodes, "Service Addresses", MenuNode.NT_MS_SERVICE_ADDRESS);
			addNode(oSection.Nodes, "Service Phone Users", MenuNode.NT_MS_PHONE_USERS);
			addNode(oSection.Nodes, "RBT / MOH Configuration", MenuNode.NT_RBTMOH_CONFIG);
			addNode(oSection.Nodes, "Color Ring Synchronize", MenuNode.NT_COLOR_RING);
			oNode = addSection(oSection.Nodes, "Announcements", MenuNode.NT_ANNOUNCEMENT_MANAGEMENT);
			addNode(oNode.Nodes, "Package Management", MenuNode.NT_PACKAGE_MANAGEMENT);
			addNode(oNode.Nodes, "Announcement Settings", MenuNode.NT_ANNOUNCEMENT_SETTING);
			addNode(oSection.Nodes, "Holiday Calendar", MenuNode.NT_HOLIDAY);
			addNode(oSection.Nodes, "Session Monitoring", MenuNode.NT_MS_SESSION_MONITORING);
			addNode(oSection.Nodes, "Media Server Monitoring", MenuNode.NT_MS_SYSTEM_MONITORING);

			if (bDisk)
			{
				oSection = addSection(oServerNode.Nodes, "UMS", MenuNode.NT_UMS_MANAGEMENT);
				addNode(oSection.Nodes, "UMS Servers", MenuNode.NT_UMS_SERVER);
				addNode(oSection.Nodes, "UMS Clusters", MenuNode.NT_UMS_CLUSTER);
				addNode(oSection.Nodes, "Global Configuration", MenuNode.NT_UMS_SERVICE_CONFIGURATION);
				addNode(oSection.Nodes, "Mail Boxes", MenuNode.NT_UMS_MAIL_BOXES);
				addNode(oSection.Nodes, "Create Mail Boxes", MenuNode.NT_UMS_CREATE_MAIL_BOXES);
				addNode(oSection.Nodes, "Synchronize Mail Boxes", MenuNode.NT_SYNCH_MESSAGEBOX);
				addNode(oSection.Nodes, "Session Monitoring", MenuNode.NT_UMS_SESSION_MONITORING);
				addNode(oSection.Nodes, "UMS Monitoring", MenuNode.NT_UMS_SYSTEM_MONITORING);
			}

			// IVR, Transcoding and RTP Proxy are always built; only UMS and Recording depend on
			// the disk.
			oSection = addSection(oServerNode.Nodes, "IVR", MenuNode.NT_DEFAULT);
			addNode(oSection.Nodes, "IVR Servers", NT_IVR_SERVER);
			addNode(oSection.Nodes, "IVR Clusters", NT_IVR_CLUSTER);
			addNode(oSection.Nodes, "Scenarios", NT_IVR_SCENARIO);
			addNode(oSection.Nodes, "IVR Services", MenuNode.NT_IVR_SERVICE);
			addNode(oSection.Nodes, "Session Monitoring", NT_IVR_SESSION_MONITORING);
			addNode(oSection.Nodes, "IVR Monitoring", NT_IVR_SYSTEM_MONITORING);

			if (bDisk)
			{
				oSection = addSection(oServerNode.Nodes, "Recording", MenuNode.NT_DEFAULT);
				addNode(oSection.Nodes, "Recording Servers", NT_RECORDING_SERVER);
				addNode(oSection.Nodes, "Recording Clusters", NT_RECORDING_CLUSTER);
				addNode(oSection.Nodes, "Recording Groups", NT_RECORDING_GROUP);
				addNode(oSection.Nodes, "Recording Monitoring", NT_RECORDING_SYSTEM_MONITORING);
			}

			oSection = addSection(oServerNode.Nodes, "Transcoding", MenuNode.NT_DEFAULT);
			addNode(oSection.Nodes, "Transcoding Servers", NT_TRANSCODING_SERVER);
			addNode(oSection.Nodes, "Transcoding Clusters", NT_TRANSCODING_CLUSTER);
			addNode(oSection.Nodes, "Session Monitoring", NT_TRANSCODING_SESSION_MONITORING);
			addNode(oSection.Nodes, "Transcoding Monitoring", NT_TRANSCODING_SYSTEM_MONITORING);

			oSection = addSection(oServerNode.Nodes, "RTP Proxy", MenuNode.NT_DEFAULT);
			addNode(oSection.Nodes, "RTP Proxy Servers", NT_RTP_PROXY_SERVER);
			addNode(oSection.Nodes, "RTP Proxy Clusters", NT_RTP_PROXY_CLUSTER);
			addNode(oSection.Nodes, "RTP Proxy List", MenuNode.NT_RTP_PROXYS);

			oSection = addSection(oServerNode.Nodes, "Smart Directory", MenuNode.NT_DEFAULT);
			addNode(oSection.Nodes, "Clusters", MenuNode.NT_SMART_DIRECTORY_CLUSTER);
			addNode(oSection.Nodes, "Preferences", MenuNode.NT_SMART_DIRECTORY_PREFERENCE);

			oSection = addSection(oServerNode.Nodes, "System", MenuNode.NT_SYSTEM_MANAGEMENT);
			addNode(oSection.Nodes, "Device Pools", MenuNode.NT_DEVICE_POOL);
			addNode(oSection.Nodes, "Regions", MenuNode.NT_REGION);
			addNode(oSection.Nodes, "Locations", MenuNode.NT_LOCATION);
			addNode(oSection.Nodes, "Location Groups", MenuNode.NT_LOCATION_GROUP);
			addNode(oSection.Nodes, "Device Profiles", MenuNode.NT_DEVICE_PROFILE);
			addNode(oSection.Nodes, "Audio Codec Classes", MenuNode.NT_AUDIO_CODEC_CLASS);
			addNode(oSection.Nodes, "Video Codec Classes", MenuNode.NT_VIDEO_CODEC_CLASS);
			addNode(oSection.Nodes, "Network", MenuNode.NT_SYSTEM_NETWORK);
			addNode(oSection.Nodes, "Services", MenuNode.NT_SYSTEM_SERVICE);
			addNode(oSection.Nodes, "Voice Lines", MenuNode.NT_SYSTEM_VOICE_LINE);

			// Monitoring follows System in both modes, built by the shared appendMonitoring.
			appendMonitoring(oServerNode);

			oSection = addSection(oServerNode.Nodes, "Statistics", MenuNode.NT_DEFAULT);
			addNode(oSection.Nodes, "Call Usage", MenuNode.NT_CALL_USAGE_STATISTICS);
			addNode(oSection.Nodes, "Number of Calls", MenuNode.NT_NUMBER_OF_CALL_STATISTICS);
			addNode(oSection.Nodes, "Incomplete Calls", MenuNode.NT_INCOMPLETION_CALL_STATISTICS);
			addNode(oSection.Nodes, "Ranking", MenuNode.NT_RANKING_STATISTICS);

			// The organization subtrees are filled last, once the Users and Devices nodes they
			// hang under exist.
			InitUserOrganizationTree(oServerNode);
			InitTerminalOrganizationTree(oServerNode);
		}

		/// <summary>
		/// The easy mode's tree: the day-to-day sections of a small system.
		/// </summary>
		public void appendEasyMenu(MenuNode oServerNode)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MenuHandler(appendEasyMenu), new object[] { oServerNode });
				return;
			}
			// Cleared first like the full tree, so switching modes or calling again leaves one
			// copy.
			oServerNode.Nodes.Clear();

			MenuNode oSection = addSection(oServerNode.Nodes, "User Management", MenuNode.NT_USER_MANAGEMENT);
			addNode(oSection.Nodes, "Users", MenuNode.NT_USERS);
			addNode(oSection.Nodes, "Administrators", MenuNode.NT_ADMINISTRATOR);
			oSection = addSection(oServerNode.Nodes, "Device Management", MenuNode.NT_DEVICE_MANAGEMENT);
			addNode(oSection.Nodes, "Devices", MenuNode.NT_DEVICES);
			// Terminals and Trunks have no Add children here; opening them shows the lists only.
			addNode(oSection.Nodes, "Terminals", MenuNode.NT_TERMINAL);
			addNode(oSection.Nodes, "Trunks", MenuNode.NT_TRUNK);
			oSection = addSection(oServerNode.Nodes, "Call Manager", MenuNode.NT_DEFAULT);
			addNode(oSection.Nodes, "Phone Numbers", MenuNode.NT_PHONE_ADDRESS);
			addNode(oSection.Nodes, "Route Patterns", MenuNode.NT_ROUTE_ADDRESS);
			addNode(oSection.Nodes, "Hunt Groups", MenuNode.NT_HUNT);
			addNode(oSection.Nodes, "Pickup Groups", MenuNode.NT_PICKUP_GROUP);
			addNode(oSection.Nodes, "Park", MenuNode.NT_PARK);
			addNode(oSection.Nodes, "Conference Rooms", MenuNode.NT_CONFERENCE_ROOMS);
			addNode(oSection.Nodes, "Active Calls", MenuNode.NT_ACTIVE_CALL_MONITORING);
			oSection = addSection(oServerNode.Nodes, "System", MenuNode.NT_SYSTEM_MANAGEMENT);
			addNode(oSection.Nodes, "Network", MenuNode.NT_SYSTEM_NETWORK);
			addNode(oSection.Nodes, "Services", MenuNode.NT_SYSTEM_SERVICE);
			addNode(oSection.Nodes, "Voice Lines", MenuNode.NT_SYSTEM_VOICE_LINE);
			appendMonitoring(oServerNode);

			InitUserOrganizationTree(oServerNode);
			InitTerminalOrganizationTree(oServerNode);
		}

		/// <summary>
		/// Signature of the tree builders, for BeginInvoke.
		/// </summary>
		private delegate void MenuHandler(MenuNode oServerNode);

		private void appendMonitoring(MenuNode oServerNode)
		{
			// Shared tail of both trees: the monitoring, event and history screens.
			MenuNode oSection = addSection(oServerNode.Nodes, "Monitoring", MenuNode.NT_DEFAULT);
			addNode(oSection.Nodes, "System Monitoring", MenuNode.NT_SYSTEM_MONITORING);
			addNode(oSection.Nodes, "Device Monitoring", MenuNode.NT_DEVICE_MONITORING);
			addNode(oSection.Nodes, "Event Monitoring", MenuNode.NT_EVENT_MONITORING);
			addNode(oSection.Nodes, "Event Configuration", MenuNode.NT_EVENT_CONFIGURATION);
			addNode(oSection.Nodes, "Trace Monitoring", MenuNode.NT_TRACE_MONITORING);
			addNode(oSection.Nodes, "Fault History", MenuNode.NT_FAULT_HISTORY);
			addNode(oSection.Nodes, "Call History", MenuNode.NT_CALL_HISTORY);
			addNode(oSection.Nodes, "Call Patterns", MenuNode.NT_CALL_PATTERN);
		}

		/// <summary>
		/// One node per schedule template (person entries under PATH_SCHEDULE_TEMPLATE); the
		/// template editor works on the node's entry.
		/// </summary>
		private void appendTemplates(MenuNode oServerNode, MenuNode oParent)
		{
			try
			{
				// Each person entry under PATH_SCHEDULE_TEMPLATE becomes a node that shows its RDN
				// value and carries its entry; ScheduleTemplateFrm receives that node when it is
				// opened.
				ArrayList oList = ((DServer)oServerNode.DS).Ldap.searchAllDirectory("(objectClass=person)", Common.PATH_SCHEDULE_TEMPLATE);
				for (int i = 0; i < oList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oList[i];
					MenuNode oNode = addNode(oParent.Nodes, Common.GetRdnValue(oEntry.getRdn()), MenuNode.NT_SCHEDULE);
					oNode.SetLdapEntry(oEntry);
				}
			}
			catch (Exception e)
			{
				// A failed search is logged and leaves the section empty; the rest of the tree is
				// still built.
				Debug.println(e.ToString());
			}
		}

		/// <summary>
		/// The organizations under the Users node of the selected server.
		/// </summary>
		public void InitUserOrganizationTree()
		{
			MenuNode oServerNode = getSelectedServerNode();
			if (oServerNode != null)
				InitUserOrganizationTree(oServerNode);
		}

		public void InitUserOrganizationTree(MenuNode oServerNode)
		{
			// Returns quietly when the tree has no Users node.
			MenuNode oRoot = findNode(oServerNode, MenuNode.NT_USERS);
			if (oRoot == null)
				return;
			// The root carries Common.DN_USERS as its entry, so opening it lists users from that
			// DN.
			oRoot.SetLdapEntry(new CLdapEntry(Common.DN_BASE, "ou=users", Common.DN_USERS, 1));
			oRoot.ImageIndex = oRoot.SelectedImageIndex = IMG_USERS;
			// The filter takes every cmocUnit below PATH_USERS except the builtinGroups and
			// _builtInUsers units.
			appendOrganizations(oServerNode, oRoot, "(&(objectClass=cmocUnit)(!(ou=builtinGroups))(!(ou=_builtInUsers)))", Common.PATH_USERS, MenuNode.NT_USERS_OU);
		}

		/// <summary>
		/// The organizations under the Devices node of a server.
		/// </summary>
		private void InitTerminalOrganizationTree(MenuNode oServerNode)
		{
			// Returns quietly when the tree has no Devices node.
			MenuNode oRoot = findNode(oServerNode, MenuNode.NT_DEVICES);
			if (oRoot == null)
				return;
			oRoot.SetLdapEntry(new CLdapEntry(Common.DN_BASE, "ou=devices", Common.DN_DEVICES, 1));
			// The filter leaves out the bell and devicepool units. The root's entry is set, but
			// openNode lists the Devices root from GetSearchBaseDnText; only organization nodes
			// pass their own DN.
			appendOrganizations(oServerNode, oRoot, "(&(objectClass=cmocUnit)(!(ou=bell))(!(ou=devicepool)))", Common.PATH_DEVICES, MenuNode.NT_DEVICES_OU);
		}

		/// <summary>
		/// Rebuilds the organization nodes under oRoot from the directory, each under its parent
		/// DN (as UserModifyFrm builds its tree), and returns them.
		/// </summary>
		private ArrayList appendOrganizations(MenuNode oServerNode, MenuNode oRoot, string sFilter, string sBaseDn, int nNodeType)
		{
			ArrayList oNodes = new ArrayList();
			Hashtable oOrgHash = new Hashtable();
			// Old organization nodes are cleared first, so each call builds the subtree afresh.
			oRoot.Nodes.Clear();
			// DNs are keyed in lower case so that lookups ignore case; the base DN maps to the
			// root, so units directly below the base find their parent.
			oOrgHash[sBaseDn.ToLower()] = oRoot;
			try
			{
				ArrayList oList = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(sFilter, sBaseDn);
				for (int i = 0; i < oList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oList[i];
					// The base entry, when the search returns it, is skipped; the root stands for
					// it.
					if (oEntry.getDn().ToLower().CompareTo(sBaseDn.ToLower()) == 0)
						continue;
					// The display name is the st attribute when present, else the RDN value.
					string sName = oEntry.Attributes.ContainsKey("st") ? ((CAttribute)oEntry.Attributes["st"]).Value : Common.GetRdnValue(oEntry.getRdn());
					// The node keeps the directory entry, so openNode and findNodeByDn can read
					// its DN.
					MenuNode oNode = new MenuNode(sName, oEntry);
					oNode.SetNodeType(nNodeType);
					// Node kind NT_USERS_OU or NT_DEVICES_OU from the caller, with the
					// organization icon.
					oNode.ImageIndex = oNode.SelectedImageIndex = IMG_OU;

					// The parent DN is everything after the first comma; e.g.
					// ou=sales,ou=users,o=x gives ou=users,o=x, which maps to the root when that
					// is the base.
					string sParentDn = oEntry.getDn().Substring(oEntry.getDn().IndexOf(',') + 1).ToLower();
					// A unit is placed only when its parent came earlier in the search result; one
					// returned before its parent is logged and left out, and so are its own
					// children.
					if (oOrgHash.ContainsKey(sParentDn))
					{
						((MenuNode)oOrgHash[sParentDn]).Nodes.Add(oNode);
						// The new node is registered under its own DN so units below it can
						// attach.
						oOrgHash[oEntry.getDn().ToLower()] = oNode;
						oNodes.Add(oNode);
					}
					else
					{
						Debug.println("parent org not found: " + oEntry.getDn());
					}
				}
			}
			catch (Exception e)
			{
				Debug.println(e.ToString());
			}
			// Returns only the placed nodes; on an exception those placed so far are returned.
			return oNodes;
		}

		/// <summary>
		/// Reloads the organizations of the subtree sDn lies in (users or devices) and returns
		/// the organization nodes.
		/// </summary>
		public ArrayList updateMenuNode(MenuNode oServerNode, string sDn)
		{
			// The subtree is chosen by DN suffix, ignoring case: a DN ending in PATH_DEVICES
			// reloads devices, and any other DN reloads users.
			if (sDn.ToLower().EndsWith(Common.PATH_DEVICES.ToLower()))
			{
				MenuNode oRoot = findNode(oServerNode, MenuNode.NT_DEVICES);
				if (oRoot != null)
					return appendOrganizations(oServerNode, oRoot, "(&(objectClass=cmocUnit)(!(ou=bell))(!(ou=devicepool)))", Common.PATH_DEVICES, MenuNode.NT_DEVICES_OU);
			}
			else
			{
				MenuNode oRoot = findNode(oServerNode, MenuNode.NT_USERS);
				if (oRoot != null)
					return appendOrganizations(oServerNode, oRoot, "(&(objectClass=cmocUnit)(!(ou=builtinGroups))(!(ou=_builtInUsers)))", Common.PATH_USERS, MenuNode.NT_USERS_OU);
			}
			// Empty when the chosen root is not in the tree.
			return new ArrayList();
		}

		/// <summary>
		/// An entry moved from sSrcDn to under sDstParentDn: an organization's node moves with it
		/// (users have no node).
		/// </summary>
		public void updateUserMenuAfterMove(MenuNode oServerNode, string sSrcDn, string sDstParentDn)
		{
			MenuNode oSrc = findNodeByDn(oServerNode, sSrcDn);
			MenuNode oDst = findNodeByDn(oServerNode, sDstParentDn);
			// A user, or any DN with no node, moves nothing, and neither does a destination
			// without a node.
			if (oSrc == null || oDst == null)
				return;
			// The node leaves its old parent before it is added under the new one.
			oSrc.Remove();
			// Only the moved node's entry is rebuilt, with the same RDN and the new parent; e.g.
			// ou=a moved under ou=b,ou=users,o=x gets the DN ou=a,ou=b,ou=users,o=x.
			oSrc.SetLdapEntry(new CLdapEntry(sDstParentDn, oSrc.getLdapEntry().getRdn(), oSrc.getLdapEntry().getRdn() + "," + sDstParentDn, 1));
			oDst.Nodes.Add(oSrc);
		}

		private MenuNode findNode(TreeNode oParent, int nNodeType)
		{
			// Depth-first in tree order; the first node of the kind wins, so with several servers
			// the search has to start at the right server root.
			foreach (TreeNode oChild in oParent.Nodes)
			{
				MenuNode oNode = oChild as MenuNode;
				if (oNode != null && oNode.GetNodeType() == nNodeType)
					return oNode;
				MenuNode oFound = findNode(oChild, nNodeType);
				if (oFound != null)
					return oFound;
			}
			return null;
		}

		private MenuNode findNodeByDn(TreeNode oParent, string sDn)
		{
			foreach (TreeNode oChild in oParent.Nodes)
			{
				MenuNode oNode = oChild as MenuNode;
				// DNs are compared without case; nodes with no entry, such as plain screen nodes,
				// are passed over.
				if (oNode != null && oNode.getLdapEntry() != null && oNode.getLdapEntry().getDn().ToLower().CompareTo(sDn.ToLower()) == 0)
					return oNode;
				// Searched depth-first like findNode; the first match wins.
				MenuNode oFound = findNodeByDn(oChild, sDn);
				if (oFound != null)
					return oFound;
			}
			return null;
		}

		private void tvMenu_AfterSelect(object sender, TreeViewEventArgs e)
		{
			MenuNode oNode = e.Node as MenuNode;
			if (oNode == null)
				return;
			// Wait cursor while the screen loads; the finally restores it even when opening fails.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				openNode(oNode);
			}
			catch (Exception ex)
			{
				// A failure is logged and shown to the user instead of escaping the event.
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// A click on a node that is selected already opens its screen again.
		/// </summary>
		private void tvMenu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// WinForms raises no AfterSelect for a node that is already selected, so a left click
			// on it calls the handler itself and the screen reloads.
			if (e.Button == MouseButtons.Left && e.Node == tvMenu.SelectedNode)
				tvMenu_AfterSelect(sender, new TreeViewEventArgs(e.Node));
		}
		#endregion

		#region screens
		/// <summary>
		/// Opens the screen of a node for the server that owns it: the instance in its DsForm slot
		/// (created once), its list loaded, ContentControls shown in the content area and Forms
		/// shown as windows.
		/// </summary>
		private void openNode(MenuNode oNode)
		{
			// The server comes from the tree's selection, which is this node whenever AfterSelect
			// opened it.
			MenuNode oServerNode = getSelectedServerNode();
			// A server root has no screen.
			if (oServerNode == null || oNode == oServerNode)
				return;
			// Slots are per server, so the same screen kind is a separate instance for each
			// server.
			DsForm oForms = (DsForm)oServerNode.Forms;

			switch (oNode.GetNodeType())
			{
				// Users and organizations
				case MenuNode.NT_USER_MANAGEMENT:
				case MenuNode.NT_USERS:
				case MenuNode.NT_USERS_OU:
				case MenuNode.NT_USERS_GROUP:
					// Every kind under User Management shares one list screen, which lists the
					// node's DN, or PATH_USERS when the node has no entry; e.g. an organization
					// node lists its own unit.
					if (oForms.m_oUserListFrm == null)
						oForms.m_oUserListFrm = new weltedex.ui.user.UserListFrm(this, oServerNode);
					oForms.m_oUserListFrm.updateUserList(oNode.getLdapEntry() != null ? oNode.getLdapEntry().getDn() : Common.PATH_USERS);
					showContent(oForms.m_oUserListFrm);
					break;
				case MenuNode.NT_ADMINISTRATOR:
					// openNode calls no load method for this screen, unlike the list screens
					// around it.
					if (oForms.m_oAdminFrm == null)
						oForms.m_oAdminFrm = new weltedex.ui.user.AdministratorFrm(oServerNode);
					showContent(oForms.m_oAdminFrm);
					break;

				// Devices
				case MenuNode.NT_DEVICE_MANAGEMENT:
				case MenuNode.NT_DEVICES:
				case MenuNode.NT_DEVICES_OU:
					if (oForms.m_oDeviceListFrm == null)
						oForms.m_oDeviceListFrm = new weltedex.ui.device.DeviceIntegratedListFrm(oServerNode);
					// Only organization nodes list their own DN; the section and the Devices root
					// list the whole device base.
					oForms.m_oDeviceListFrm.updateDeviceList(oNode.GetNodeType() == MenuNode.NT_DEVICES_OU ? oNode.getLdapEntry().getDn() : Common.GetSearchBaseDnText(Common.PATH_DEVICES));
					showContent(oForms.m_oDeviceListFrm);
					break;
				case MenuNode.NT_TERMINAL:
				case MenuNode.NT_ADD_TERMINAL:
					if (oForms.m_oTerminalListFrm == null)
						oForms.m_oTerminalListFrm = new weltedex.ui.device.TerminalListFrm(oServerNode);
					// The list loads before it is shown, and the add call comes after showContent,
					// so the list is in view when adding starts.
					oForms.m_oTerminalListFrm.LoadTerminalList();
					showContent(oForms.m_oTerminalListFrm);
					if (oNode.GetNodeType() == MenuNode.NT_ADD_TERMINAL)
						oForms.m_oTerminalListFrm.AddTerminal();
					break;
				case MenuNode.NT_TRUNK:
				case MenuNode.NT_ADD_TRUNK:
				case MenuNode.NT_ADD_GATEKEEPER:
				case MenuNode.NT_ADD_PROXY:
					if (oForms.m_oTrunkListFrm == null)
						oForms.m_oTrunkListFrm = new weltedex.ui.device.TrunkListFrm(this, oServerNode);
					oForms.m_oTrunkListFrm.LoadTrunkList();
					showContent(oForms.m_oTrunkListFrm);
					// Only the three Add kinds start an add step after the list; the Trunks node
					// itself just shows the list.
					if (oNode.GetNodeType() == MenuNode.NT_ADD_TRUNK)
						oForms.m_oTrunkListFrm.AddTrunk();
					else if (oNode.GetNodeType() == MenuNode.NT_ADD_GATEKEEPER)
						oForms.m_oTrunkListFrm.AddGatekeeper();
					else if (oNode.GetNodeType() == MenuNode.NT_ADD_PROXY)
						oForms.m_oTrunkListFrm.AddProxyServer();
					break;
				case MenuNode.NT_SERVER:
					// Screens shown as windows are checked for IsDisposed too: closing a shown
					// form disposes it, and a disposed form cannot be shown again, so a new one
					// replaces it.
					if (oForms.m_oServerListFrm == null || oForms.m_oServerListFrm.IsDisposed)
						oForms.m_oServerListFrm = new weltedex.ui.device.ServerListFrm(oServerNode);
					oForms.m_oServerListFrm.LoadServerList();
					showForm(oForms.m_oServerListFrm);
					break;

				// Call manager
				case MenuNode.NT_CALLMANAGERS_LIST:
					// Content screens are checked for null only: they stay in their slot, and
					// showContent never disposes a kept one.
					if (oForms.m_oCallManagerDevicesFrm == null)
						oForms.m_oCallManagerDevicesFrm = new weltedex.ui.services.cm.devices.CallManagerDevicesFrm(this, oServerNode);
					oForms.m_oCallManagerDevicesFrm.LoadCallManagerList();
					showContent(oForms.m_oCallManagerDevicesFrm);
					break;
				case MenuNode.NT_PREFERENCE_PROFILE:
					if (oForms.m_oPreferenceProfileFrm == null)
						oForms.m_oPreferenceProfileFrm = new weltedex.ui.services.cm.devices.CallManagerPreferenceFrm(oServerNode);
					oForms.m_oPreferenceProfileFrm.LoadCmPreferenceList();
					showContent(oForms.m_oPreferenceProfileFrm);
					break;
				case MenuNode.NT_PHONE_ADDRESS:
					if (oForms.m_oPhoneAddressFrm == null)
						oForms.m_oPhoneAddressFrm = new weltedex.ui.services.cm.dialplan.PhoneAddressFrm(oServerNode);
					oForms.m_oPhoneAddressFrm.LoadPhoneAddressList();
					showContent(oForms.m_oPhoneAddressFrm);
					break;
				case MenuNode.NT_ROUTE_ADDRESS:
					if (oForms.m_oRouteAddressFrm == null)
						oForms.m_oRouteAddressFrm = new weltedex.ui.services.cm.dialplan.RouteAddressFrm(oServerNode);
					oForms.m_oRouteAddressFrm.LoadRouteAddressList();
					showContent(oForms.m_oRouteAddressFrm);
					break;
				case MenuNode.NT_PARTITION:
					if (oForms.m_oPartitionFrm == null)
						oForms.m_oPartitionFrm = new weltedex.ui.services.cm.dialplan.PartitionFrm(oServerNode);
					oForms.m_oPartitionFrm.LoadPartitionList();
					showContent(oForms.m_oPartitionFrm);
					break;
				case MenuNode.NT_CALL_CLASS:
					if (oForms.m_oCallClassFrm == null)
						oForms.m_oCallClassFrm = new weltedex.ui.services.cm.dialplan.CallClassFrm(oServerNode);
					oForms.m_oCallClassFrm.LoadCallClassList();
					showContent(oForms.m_oCallClassFrm);
					break;
				case MenuNode.NT_TRANSLATION_RULE:
					if (oForms.m_oTranslationFrm == null)
						oForms.m_oTranslationFrm = new weltedex.ui.services.cm.dialplan.TranslationFrm(oServerNode);
					oForms.m_oTranslationFrm.LoadTranslationList();
					showContent(oForms.m_oTranslationFrm);
					break;
				case MenuNode.NT_TRANSLATION_PATTERN:
					if (oForms.m_oTranslationPatternFrm == null)
						oForms.m_oTranslationPatternFrm = new weltedex.ui.services.cm.dialplan.TranslationPatternFrm(oServerNode);
					oForms.m_oTranslationPatternFrm.LoadTranslationPatternList();
					showContent(oForms.m_oTranslationPatternFrm);
					break;
				case MenuNode.NT_ROUTING_LIST:
					if (oForms.m_oRoutingListFrm == null)
						oForms.m_oRoutingListFrm = new weltedex.ui.services.cm.dialplan.RoutingListFrm(oServerNode);
					oForms.m_oRoutingListFrm.LoadRoutingList();
					showContent(oForms.m_oRoutingListFrm);
					break;
				case MenuNode.NT_ROUTING_GROUP:
					if (oForms.m_oRoutingGroupFrm == null)
						oForms.m_oRoutingGroupFrm = new weltedex.ui.services.cm.dialplan.RoutingGroupFrm(oServerNode);
					oForms.m_oRoutingGroupFrm.LoadRoutingGroupList();
					showContent(oForms.m_oRoutingGroupFrm);
					break;
				case MenuNode.NT_AAR_GROUP:
					if (oForms.m_oAARGroupFrm == null)
						oForms.m_oAARGroupFrm = new weltedex.ui.services.cm.dialplan.AARGroupFrm(oServerNode);
					oForms.m_oAARGroupFrm.LoadAARGroupList();
					showContent(oForms.m_oAARGroupFrm);
					break;
				case MenuNode.NT_PHONENUMBER_DIGITMAP:
					if (oForms.m_oPhoneNumberDigitMapFrm == null)
						oForms.m_oPhoneNumberDigitMapFrm = new weltedex.ui.services.cm.dialplan.PhoneNumberDigitMapFrm(oServerNode);
					oForms.m_oPhoneNumberDigitMapFrm.LoadPhoneNumberDigitMapList();
					showContent(oForms.m_oPhoneNumberDigitMapFrm);
					break;
				case MenuNode.NT_INBOUND_ACCESS_RULE:
					if (oForms.m_oInboundAccessRuleFrm == null)
						oForms.m_oInboundAccessRuleFrm = new weltedex.ui.services.cm.dialplan.InboundAccessRuleFrm(oServerNode);
					showContent(oForms.m_oInboundAccessRuleFrm);
					break;
				case MenuNode.NT_HUNT:
					if (oForms.m_oHuntFrm == null)
						oForms.m_oHuntFrm = new weltedex.ui.services.cm.feature.HuntFrm(oServerNode);
					oForms.m_oHuntFrm.LoadHuntList();
					showContent(oForms.m_oHuntFrm);
					break;
				case MenuNode.NT_PICKUP_GROUP:
					if (oForms.m_oPickupGroupFrm == null)
						oForms.m_oPickupGroupFrm = new weltedex.ui.services.cm.feature.PickupGroupFrm(oServerNode);
					oForms.m_oPickupGroupFrm.LoadPickupGroupList();
					showContent(oForms.m_oPickupGroupFrm);
					break;
				case MenuNode.NT_PARK:
					if (oForms.m_oParkFrm == null)
						oForms.m_oParkFrm = new weltedex.ui.services.cm.feature.ParkFrm(oServerNode);
					oForms.m_oParkFrm.LoadParkList();
					showContent(oForms.m_oParkFrm);
					break;
				case MenuNode.NT_PARK_GROUP:
					if (oForms.m_oParkGroupFrm == null)
						oForms.m_oParkGroupFrm = new weltedex.ui.services.cm.feature.ParkGroupFrm(oServerNode);
					oForms.m_oParkGroupFrm.LoadParkGroupList();
					showContent(oForms.m_oParkGroupFrm);
					break;
				case NT_MALICIOUS_CALL_FILTER:
					if (oForms.m_oMaliciousCallFilterFrm == null)
						oForms.m_oMaliciousCallFilterFrm = new weltedex.ui.services.cm.feature.MaliciousCallFilterFrm(oServerNode);
					showContent(oForms.m_oMaliciousCallFilterFrm);
					break;
				case NT_ATTENDANT_QUEUE:
					if (oForms.m_oAttendantQueueFrm == null)
						oForms.m_oAttendantQueueFrm = new weltedex.ui.services.cm.feature.AttendantQueueFrm(oServerNode);
					showContent(oForms.m_oAttendantQueueFrm);
					break;
				case MenuNode.NT_MUSIC_N_ANNOUNCEMENT_SERVICE:
					if (oForms.m_oMusicAnnouncementServiceFrm == null || oForms.m_oMusicAnnouncementServiceFrm.IsDisposed)
						oForms.m_oMusicAnnouncementServiceFrm = new weltedex.ui.services.cm.service.MusicAndAnnouncementServiceFrm(oServerNode);
					showForm(oForms.m_oMusicAnnouncementServiceFrm);
					break;
				case MenuNode.NT_ATTENDANT_SERVICE:
					if (oForms.m_oAutoAttendantServiceFrm == null || oForms.m_oAutoAttendantServiceFrm.IsDisposed)
						oForms.m_oAutoAttendantServiceFrm = new weltedex.ui.services.cm.service.AutoAttendantServiceFrm(oServerNode);
					showForm(oForms.m_oAutoAttendantServiceFrm);
					break;
				case MenuNode.NT_VOICE_MAIL_SERVICE:
					if (oForms.m_oVoiceMailServiceFrm == null || oForms.m_oVoiceMailServiceFrm.IsDisposed)
						oForms.m_oVoiceMailServiceFrm = new weltedex.ui.services.cm.service.VoiceMailServiceFrm(oServerNode);
					showForm(oForms.m_oVoiceMailServiceFrm);
					break;
				case MenuNode.NT_SERVICE_CODE:
					if (oForms.m_oServiceCodeFrm == null || oForms.m_oServiceCodeFrm.IsDisposed)
						oForms.m_oServiceCodeFrm = new weltedex.ui.services.cm.service.ServiceCodeFrm(oServerNode);
					showForm(oForms.m_oServiceCodeFrm);
					break;
				case MenuNode.NT_SCHEDULE:
					// A template window is tied to one template node, so the old one is closed and
					// a new one built on every open, even for the same template.
					if (oForms.m_oScheduleTemplateFrm != null && !oForms.m_oScheduleTemplateFrm.IsDisposed)
						oForms.m_oScheduleTemplateFrm.Close();
					oForms.m_oScheduleTemplateFrm = new weltedex.ui.services.cm.service.template.ScheduleTemplateFrm(oServerNode, oNode);
					// Loads the node's schedules before the window is shown.
					oForms.m_oScheduleTemplateFrm.LoadScheduleList();
					showForm(oForms.m_oScheduleTemplateFrm);
					break;
				case MenuNode.NT_ACTIVE_CALL_MONITORING:
					if (oForms.m_oActiveCallFrm == null)
						oForms.m_oActiveCallFrm = new weltedex.ui.services.cm.monitoring.ActiveCallFrm(oServerNode);
					showContent(oForms.m_oActiveCallFrm);
					break;
				case NT_ATTENDANT_QUEUE_MONITORING:
					if (oForms.m_oAttendantQueueMonitoringFrm == null)
						oForms.m_oAttendantQueueMonitoringFrm = new weltedex.ui.services.cm.monitoring.AttendantQueueMonitoringFrm(oServerNode);
					showContent(oForms.m_oAttendantQueueMonitoringFrm);
					break;

				// Conference
				case MenuNode.NT_CONFERENCE_ROOMS:
					if (oForms.m_oConferenceFrm == null)
						oForms.m_oConferenceFrm = new weltedex.ui.services.conference.ConferenceFrm(oServerNode);
					oForms.m_oConferenceFrm.LoadConferenceList();
					showContent(oForms.m_oConferenceFrm);
					break;
				case MenuNode.NT_ACTIVE_CONFERENCES:
					if (oForms.m_oOnGoingConferenceFrm == null)
						oForms.m_oOnGoingConferenceFrm = new weltedex.ui.services.conference.ActiveConferencesFrm(oServerNode);
					showContent(oForms.m_oOnGoingConferenceFrm);
					break;
				case MenuNode.NT_MCUS:
					if (oForms.m_oConferenceMcuListFrm == null)
						oForms.m_oConferenceMcuListFrm = new weltedex.ui.services.conference.ConferenceMcuListFrm(oServerNode);
					oForms.m_oConferenceMcuListFrm.loadMcuProfileList();
					showContent(oForms.m_oConferenceMcuListFrm);
					break;
				case MenuNode.NT_CONFERENCE_SCHEDULE:
					if (oForms.m_oConferenceScheduleFrm == null)
						oForms.m_oConferenceScheduleFrm = new weltedex.ui.services.conference.ConferenceScheduleFrm(oServerNode);
					oForms.m_oConferenceScheduleFrm.LoadScheduleList();
					showContent(oForms.m_oConferenceScheduleFrm);
					break;
				case MenuNode.NT_MEDIA_CLASS:
					if (oForms.m_oMediaClassFrm == null)
						oForms.m_oMediaClassFrm = new weltedex.ui.services.conference.MediaClassFrm(oServerNode);
					oForms.m_oMediaClassFrm.LoadMediaClass();
					showContent(oForms.m_oMediaClassFrm);
					break;

				// Presence
				case MenuNode.NT_PRESENCE_SERVER:
					if (oForms.m_oPresenceServerFrm == null)
						oForms.m_oPresenceServerFrm = new weltedex.ui.services.messenger.PresenceServerFrm(oServerNode);
					oForms.m_oPresenceServerFrm.LoadPsServerList();
					showContent(oForms.m_oPresenceServerFrm);
					break;
				case MenuNode.NT_PRESENCE_GROUP:
					if (oForms.m_oPresenceGroupFrm == null)
						oForms.m_oPresenceGroupFrm = new weltedex.ui.services.messenger.PsGroupFrm(oServerNode);
					oForms.m_oPresenceGroupFrm.LoadPresenceGroupList();
					showContent(oForms.m_oPresenceGroupFrm);
					break;
				case MenuNode.NT_PUBLIC_COMMON_DIRECTORY:
					if (oForms.m_oPublicCommonDirectoryFrm == null)
						oForms.m_oPublicCommonDirectoryFrm = new weltedex.ui.services.messenger.PublicCommonDirectoryFrm(oServerNode);
					showContent(oForms.m_oPublicCommonDirectoryFrm);
					break;
				case MenuNode.NT_PS_PREFERENCE:
					if (oForms.m_oPsPreferenceFrm == null)
						oForms.m_oPsPreferenceFrm = new weltedex.ui.services.messenger.PsPreferenceFrm(oServerNode);
					oForms.m_oPsPreferenceFrm.LoadPresenceServerPreferenceList();
					showContent(oForms.m_oPsPreferenceFrm);
					break;
				case MenuNode.NT_SPEEDBUTTON_PROFILE:
					if (oForms.m_oSpeedButtonProfileFrm == null)
						oForms.m_oSpeedButtonProfileFrm = new weltedex.ui.services.messenger.SpeedButtonProfileFrm(oServerNode);
					showContent(oForms.m_oSpeedButtonProfileFrm);
					break;
				case MenuNode.NT_PRESENCE_SESSION_MONITORING:
					if (oForms.m_oPresenceSessionMonitoringFrm == null)
						oForms.m_oPresenceSessionMonitoringFrm = new weltedex.ui.services.messenger.PresenceSessionMonitoringFrm(oServerNode);
					showContent(oForms.m_oPresenceSessionMonitoringFrm);
					break;

				// Media server
				case MenuNode.NT_MEDIA_SERVER:
					if (oForms.m_oMediaServerListFrm == null)
						oForms.m_oMediaServerListFrm = new weltedex.ui.media.system.MediaServerListFrm(oServerNode);
					oForms.m_oMediaServerListFrm.loadMediaServerList();
					showContent(oForms.m_oMediaServerListFrm);
					break;
				case MenuNode.NT_MS_PREFERENCE:
					if (oForms.m_oMediaServerPreferenceFrm == null)
						oForms.m_oMediaServerPreferenceFrm = new weltedex.ui.media.system.MediaServerPreferenceFrm(oServerNode);
					oForms.m_oMediaServerPreferenceFrm.LoadMediaServerPreferenceList();
					showContent(oForms.m_oMediaServerPreferenceFrm);
					break;
				case MenuNode.NT_ADDRESS_POOL:
					if (oForms.m_oAddressPoolFrm == null)
						oForms.m_oAddressPoolFrm = new weltedex.ui.media.system.AddressPoolFrm(oServerNode);
					oForms.m_oAddressPoolFrm.LoadAddressPoolList();
					showContent(oForms.m_oAddressPoolFrm);
					break;
				case MenuNode.NT_MS_SERVICE_ADDRESS:
					if (oForms.m_oServiceAddressFrm == null)
						oForms.m_oServiceAddressFrm = new weltedex.ui.media.service_users.ServiceAddressFrm(oServerNode);
					showContent(oForms.m_oServiceAddressFrm);
					break;
				case MenuNode.NT_MS_PHONE_USERS:
					if (oForms.m_oServicePhoneUsersFrm == null)
						oForms.m_oServicePhoneUsersFrm = new weltedex.ui.media.service.ServicePhoneUsersFrm(oServerNode);
					showContent(oForms.m_oServicePhoneUsersFrm);
					break;
				case MenuNode.NT_RBTMOH_CONFIG:
					if (oForms.m_oServiceConfigurationFrm == null)
						oForms.m_oServiceConfigurationFrm = new weltedex.ui.media.service.ServiceConfigurationFrm(oServerNode);
					showContent(oForms.m_oServiceConfigurationFrm);
					break;
				case MenuNode.NT_COLOR_RING:
					if (oForms.m_oRBTSynchronizeFrm == null)
						oForms.m_oRBTSynchronizeFrm = new weltedex.ui.media.service.RBTSynchronizeFrm(oServerNode);
					showContent(oForms.m_oRBTSynchronizeFrm);
					break;
				case MenuNode.NT_PACKAGE_MANAGEMENT:
					if (oForms.m_oPackageManagementFrm == null)
						oForms.m_oPackageManagementFrm = new weltedex.ui.media.announcement.PackageManagementFrm(oServerNode);
					oForms.m_oPackageManagementFrm.LoadPrefList();
					showContent(oForms.m_oPackageManagementFrm);
					break;
				case MenuNode.NT_ANNOUNCEMENT_SETTING:
					if (oForms.m_oAnnouncementSettingFrm == null)
						oForms.m_oAnnouncementSettingFrm = new weltedex.ui.media.announcement.AnnouncementSettingFrm(oServerNode);
					oForms.m_oAnnouncementSettingFrm.LoadMsPrefList();
					showContent(oForms.m_oAnnouncementSettingFrm);
					break;
				case MenuNode.NT_HOLIDAY:
					if (oForms.m_oTemplateCalendarFrm == null)
						oForms.m_oTemplateCalendarFrm = new weltedex.ui.media.holiday.TemplateCalendarFrm(oServerNode);
					showContent(oForms.m_oTemplateCalendarFrm);
					break;
				case MenuNode.NT_MS_SESSION_MONITORING:
					if (oForms.m_oMediaSessionMonitoringFrm == null)
						oForms.m_oMediaSessionMonitoringFrm = new weltedex.ui.media.session_monitoring.MediaSessionMonitoringFrm(oServerNode);
					showContent(oForms.m_oMediaSessionMonitoringFrm);
					break;

				// UMS
				case MenuNode.NT_UMS_SERVER:
					if (oForms.m_oUMSListFrm == null)
						oForms.m_oUMSListFrm = new weltedex.ui.ums.system.UMSListFrm(oServerNode);
					oForms.m_oUMSListFrm.loadUMSServerList();
					showContent(oForms.m_oUMSListFrm);
					break;
				case MenuNode.NT_UMS_CLUSTER:
					if (oForms.m_oUMSClusterFrm == null)
						oForms.m_oUMSClusterFrm = new weltedex.ui.ums.system.UMSClusterFrm(oServerNode);
					oForms.m_oUMSClusterFrm.LoadUMSPreferenceList();
					showContent(oForms.m_oUMSClusterFrm);
					break;
				case MenuNode.NT_UMS_SERVICE_CONFIGURATION:
					if (oForms.m_oUMSGlobalConfigurationFrm == null || oForms.m_oUMSGlobalConfigurationFrm.IsDisposed)
						oForms.m_oUMSGlobalConfigurationFrm = new weltedex.ui.ums.system.UMSGlobalConfigurationFrm(oServerNode);
					oForms.m_oUMSGlobalConfigurationFrm.SetConfiguration();
					showForm(oForms.m_oUMSGlobalConfigurationFrm);
					break;
				case MenuNode.NT_UMS_MAIL_BOXES:
					if (oForms.m_oUnifiedMessageBoxFrm == null)
						oForms.m_oUnifiedMessageBoxFrm = new weltedex.ui.ums.service.UnifiedMessageBoxFrm(oServerNode);
					oForms.m_oUnifiedMessageBoxFrm.LoadMailBoxList();
					showContent(oForms.m_oUnifiedMessageBoxFrm);
					break;
				case MenuNode.NT_UMS_CREATE_MAIL_BOXES:
					if (oForms.m_oMessageBoxCreateFrm == null)
						oForms.m_oMessageBoxCreateFrm = new weltedex.ui.ums.service.MessageBoxCreateFrm(oServerNode);
					showContent(oForms.m_oMessageBoxCreateFrm);
					break;
				case MenuNode.NT_SYNCH_MESSAGEBOX:
					if (oForms.m_oSynchronizeMessageBoxFrm == null)
						oForms.m_oSynchronizeMessageBoxFrm = new weltedex.ui.ums.service.SynchronizeMessageBoxFrm(oServerNode);
					showContent(oForms.m_oSynchronizeMessageBoxFrm);
					break;
				case MenuNode.NT_UMS_SESSION_MONITORING:
					if (oForms.m_oUMSSessionMonitoringFrm == null)
						oForms.m_oUMSSessionMonitoringFrm = new weltedex.ui.ums.session_monitoring.UMSSessionMonitoringFrm(oServerNode);
					showContent(oForms.m_oUMSSessionMonitoringFrm);
					break;

				// IVR
				case NT_IVR_SERVER:
					if (oForms.m_oIvrServerFrm == null)
						oForms.m_oIvrServerFrm = new weltedex.ui.services.ivr.IvrServerFrm(oServerNode);
					showContent(oForms.m_oIvrServerFrm);
					break;
				case NT_IVR_CLUSTER:
					if (oForms.m_oIvrServerClusterFrm == null)
						oForms.m_oIvrServerClusterFrm = new weltedex.ui.services.ivr.IvrServerClusterFrm(oServerNode);
					showContent(oForms.m_oIvrServerClusterFrm);
					break;
				case NT_IVR_SCENARIO:
					if (oForms.m_oIvrScenarioListFrm == null)
						oForms.m_oIvrScenarioListFrm = new weltedex.ui.services.ivr.IvrScenarioListFrm(oServerNode);
					oForms.m_oIvrScenarioListFrm.loadIvrCluster();
					showContent(oForms.m_oIvrScenarioListFrm);
					break;
				case MenuNode.NT_IVR_SERVICE:
					if (oForms.m_oIvrServiceFrm == null)
						oForms.m_oIvrServiceFrm = new weltedex.ui.services.ivr.IvrServiceFrm(oServerNode);
					showContent(oForms.m_oIvrServiceFrm);
					break;
				case NT_IVR_SESSION_MONITORING:
					if (oForms.m_oIvrSessionMonitoringFrm == null)
						oForms.m_oIvrSessionMonitoringFrm = new weltedex.ui.services.ivr.monitoring.IvrSessionMonitoringFrm(oServerNode);
					showContent(oForms.m_oIvrSessionMonitoringFrm);
					break;

				// Recording
				case NT_RECORDING_SERVER:
					if (oForms.m_oRecordingServerFrm == null)
						oForms.m_oRecordingServerFrm = new weltedex.ui.services.recording.RecordingServerFrm(oServerNode);
					showContent(oForms.m_oRecordingServerFrm);
					break;
				case NT_RECORDING_CLUSTER:
					if (oForms.m_oRecordingClusterFrm == null)
						oForms.m_oRecordingClusterFrm = new weltedex.ui.services.recording.RecordingServerClusterFrm(oServerNode);
					showContent(oForms.m_oRecordingClusterFrm);
					break;
				case NT_RECORDING_GROUP:
					if (oForms.m_oRecordingGroupFrm == null)
						oForms.m_oRecordingGroupFrm = new weltedex.ui.services.recording.RecordingGroupFrm(oServerNode);
					showContent(oForms.m_oRecordingGroupFrm);
					break;

				// Transcoding
				case NT_TRANSCODING_SERVER:
					if (oForms.m_oTranscodingServerFrm == null)
						oForms.m_oTranscodingServerFrm = new weltedex.ui.services.transcoding.TranscodingServerFrm(oServerNode);
					showContent(oForms.m_oTranscodingServerFrm);
					break;
				case NT_TRANSCODING_CLUSTER:
					if (oForms.m_oTranscodingServerClusterFrm == null)
						oForms.m_oTranscodingServerClusterFrm = new weltedex.ui.services.transcoding.TranscodingServerClusterFrm(oServerNode);
					showContent(oForms.m_oTranscodingServerClusterFrm);
					break;
				case NT_TRANSCODING_SESSION_MONITORING:
					if (oForms.m_oTranscodingSessionMonitoringFrm == null)
						oForms.m_oTranscodingSessionMonitoringFrm = new weltedex.ui.services.transcoding.monitoring.TranscodingSessionMonitoringFrm(oServerNode);
					showContent(oForms.m_oTranscodingSessionMonitoringFrm);
					break;

				// RTP proxy
				case NT_RTP_PROXY_SERVER:
					if (oForms.m_oRTPProxyServerFrm == null)
						oForms.m_oRTPProxyServerFrm = new weltedex.ui.services.rtpproxy.RTPProxyServerFrm(oServerNode);
					showContent(oForms.m_oRTPProxyServerFrm);
					break;
				case NT_RTP_PROXY_CLUSTER:
					if (oForms.m_oRTPProxyServerClusterFrm == null)
						oForms.m_oRTPProxyServerClusterFrm = new weltedex.ui.services.rtpproxy.RTPProxyServerClusterFrm(oServerNode);
					showContent(oForms.m_oRTPProxyServerClusterFrm);
					break;
				case MenuNode.NT_RTP_PROXYS:
					if (oForms.m_oRtpProxyListFrm == null || oForms.m_oRtpProxyListFrm.IsDisposed)
						oForms.m_oRtpProxyListFrm = new weltedex.ui.services.rtpproxy.RtpProxyListFrm(oServerNode);
					oForms.m_oRtpProxyListFrm.LoadRtpProxyList();
					showForm(oForms.m_oRtpProxyListFrm);
					break;

				// Smart directory
				case MenuNode.NT_SMART_DIRECTORY_CLUSTER:
					if (oForms.m_oSmartDirectoryClusterFrm == null)
						oForms.m_oSmartDirectoryClusterFrm = new weltedex.ui.directory.SmartDirectoryClusterFrm(oServerNode);
					oForms.m_oSmartDirectoryClusterFrm.LoadSmartDirectoryList();
					showContent(oForms.m_oSmartDirectoryClusterFrm);
					break;
				case MenuNode.NT_SMART_DIRECTORY_PREFERENCE:
					if (oForms.m_oSmartDirectoryPreferenceFrm == null)
						oForms.m_oSmartDirectoryPreferenceFrm = new weltedex.ui.directory.SmartDirectoryPreferenceFrm(oServerNode);
					oForms.m_oSmartDirectoryPreferenceFrm.LoadSmartDirectoryPreferenceList();
					showContent(oForms.m_oSmartDirectoryPreferenceFrm);
					break;

				// System
				case MenuNode.NT_DEVICE_POOL:
					if (oForms.m_oDevicePoolFrm == null)
						oForms.m_oDevicePoolFrm = new weltedex.ui.system.DevicePoolFrm(oServerNode);
					oForms.m_oDevicePoolFrm.LoadDevicePoolList();
					showContent(oForms.m_oDevicePoolFrm);
					break;
				case MenuNode.NT_REGION:
					if (oForms.m_oRegionFrm == null)
						oForms.m_oRegionFrm = new weltedex.ui.system.RegionFrm(oServerNode);
					oForms.m_oRegionFrm.LoadRegionList();
					showContent(oForms.m_oRegionFrm);
					break;
				case MenuNode.NT_LOCATION:
					if (oForms.m_oLocationFrm == null)
						oForms.m_oLocationFrm = new weltedex.ui.system.LocationFrm(this, oServerNode);
					oForms.m_oLocationFrm.LoadLocationList();
					showContent(oForms.m_oLocationFrm);
					break;
				case MenuNode.NT_LOCATION_GROUP:
					if (oForms.m_oLocationGroupFrm == null)
						oForms.m_oLocationGroupFrm = new weltedex.ui.system.LocationGroupFrm(oServerNode);
					oForms.m_oLocationGroupFrm.LoadLocationGroupList();
					showContent(oForms.m_oLocationGroupFrm);
					break;
				case MenuNode.NT_DEVICE_PROFILE:
					if (oForms.m_oDeviceProfileFrm == null)
						oForms.m_oDeviceProfileFrm = new weltedex.ui.system.DeviceProfileFrm(oServerNode);
					oForms.m_oDeviceProfileFrm.LoadDeviceProfile();
					showContent(oForms.m_oDeviceProfileFrm);
					break;
				case MenuNode.NT_AUDIO_CODEC_CLASS:
					if (oForms.m_oAudioCodecClassFrm == null)
						oForms.m_oAudioCodecClassFrm = new weltedex.ui.system.cclass.AudioCodecClassFrm(oServerNode);
					oForms.m_oAudioCodecClassFrm.LoadAudioCodecClassList();
					showContent(oForms.m_oAudioCodecClassFrm);
					break;
				case MenuNode.NT_VIDEO_CODEC_CLASS:
					if (oForms.m_oVideoCodecClassFrm == null)
						oForms.m_oVideoCodecClassFrm = new weltedex.ui.system.cclass.VideoCodecClassFrm(oServerNode);
					oForms.m_oVideoCodecClassFrm.LoadVideoCodecClassList();
					showContent(oForms.m_oVideoCodecClassFrm);
					break;
				case MenuNode.NT_SYSTEM_NETWORK:
					// Network, Services and Voice Lines are built new on every open; no slot keeps
					// them, so showContent disposes each one when the next screen replaces it.
					showContent(new weltedex.ui.system.SystemNetworkFrm(oServerNode));
					break;
				case MenuNode.NT_SYSTEM_SERVICE:
					showContent(new weltedex.ui.system.SystemServiceFrm(oServerNode));
					break;
				case MenuNode.NT_SYSTEM_VOICE_LINE:
					showContent(new weltedex.ui.system.SystemVoiceLineFrm(oServerNode));
					break;

				// Monitoring, events and history
				case MenuNode.NT_SYSTEM_MONITORING:
					// Each service's monitoring screen is the same SystemMonitoringFrm class with
					// its own category and slot.
					if (oForms.m_oSystemMonitoringFrm == null)
						oForms.m_oSystemMonitoringFrm = new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcGlobal);
					showContent(oForms.m_oSystemMonitoringFrm);
					break;
				case MenuNode.NT_CM_SYSTEM_MONITORING:
					// the call-manager category has no slot of its own: it is the global one's
					showContent(new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcCallManager));
					break;
				case MenuNode.NT_MCU_SYSTEM_MONITORING:
					if (oForms.m_oMcuSystemMonitoringFrm == null)
						oForms.m_oMcuSystemMonitoringFrm = new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcMCU);
					showContent(oForms.m_oMcuSystemMonitoringFrm);
					break;
				case MenuNode.NT_PRES_SYSTEM_MONITORING:
					if (oForms.m_oPsSystemMonitoringFrm == null)
						oForms.m_oPsSystemMonitoringFrm = new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcPresence);
					showContent(oForms.m_oPsSystemMonitoringFrm);
					break;
				case MenuNode.NT_MS_SYSTEM_MONITORING:
					if (oForms.m_oMediaSystemMonitoringFrm == null)
						oForms.m_oMediaSystemMonitoringFrm = new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcMedia);
					showContent(oForms.m_oMediaSystemMonitoringFrm);
					break;
				case MenuNode.NT_UMS_SYSTEM_MONITORING:
					if (oForms.m_oUMSSystemMonitoringFrm == null)
						oForms.m_oUMSSystemMonitoringFrm = new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcUMS);
					showContent(oForms.m_oUMSSystemMonitoringFrm);
					break;
				case NT_RECORDING_SYSTEM_MONITORING:
					if (oForms.m_oRecordingMonitoringFrm == null)
						oForms.m_oRecordingMonitoringFrm = new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcRecording);
					showContent(oForms.m_oRecordingMonitoringFrm);
					break;
				case NT_IVR_SYSTEM_MONITORING:
					if (oForms.m_oIvrServiceMonitoringFrm == null)
						oForms.m_oIvrServiceMonitoringFrm = new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcIvr);
					showContent(oForms.m_oIvrServiceMonitoringFrm);
					break;
				case NT_TRANSCODING_SYSTEM_MONITORING:
					if (oForms.m_oTranscodingServiceMonitoringFrm == null)
						oForms.m_oTranscodingServiceMonitoringFrm = new SystemMonitoringFrm(oServerNode, MonitoringCategory.mcTranscoding);
					showContent(oForms.m_oTranscodingServiceMonitoringFrm);
					break;
				case MenuNode.NT_DEVICE_MONITORING:
					if (oForms.m_oDeviceMonitoringFrm == null)
						oForms.m_oDeviceMonitoringFrm = new DeviceMonitoringFrm(oServerNode);
					showContent(oForms.m_oDeviceMonitoringFrm);
					break;
				case MenuNode.NT_EVENT_MONITORING:
					// One panel for all servers, whichever server's node was clicked.
					showContent(m_oEventMonitoringPanel);
					break;
				case MenuNode.NT_EVENT_CONFIGURATION:
					// Modal: the tree waits until the configuration window closes.
					new EventConfigurationFrm(this, oServerNode).ShowDialog(this);
					break;
				case MenuNode.NT_TRACE_MONITORING:
					if (oForms.m_oTraceMonitoringFrm == null)
						oForms.m_oTraceMonitoringFrm = new TraceMonitoringFrm(m_oEventMonitoringPanel, oServerNode);
					showContent(oForms.m_oTraceMonitoringFrm);
					break;
				case MenuNode.NT_FAULT_HISTORY:
					if (oForms.m_oFaultHistoryFrm == null)
						oForms.m_oFaultHistoryFrm = new weltedex.ui.tools.FaultHistoryFrm(oServerNode);
					showContent(oForms.m_oFaultHistoryFrm);
					break;
				case MenuNode.NT_CALL_HISTORY:
					if (oForms.m_oCallHistoryFrm == null)
						oForms.m_oCallHistoryFrm = new weltedex.ui.tools.CallHistoryFrm(this, oServerNode);
					showContent(oForms.m_oCallHistoryFrm);
					break;
				case MenuNode.NT_CALL_PATTERN:
					if (oForms.m_oCallPatternFrm == null)
						oForms.m_oCallPatternFrm = new weltedex.ui.tools.CallPatternFrm(oServerNode);
					oForms.m_oCallPatternFrm.LoadCallPatternList();
					showContent(oForms.m_oCallPatternFrm);
					break;

				// Statistics: the console's own forms; the ranking report is cdr.exe's
				case MenuNode.NT_CALL_USAGE_STATISTICS:
					// Statistics windows are built new on every open and are not kept in a slot.
					showForm(new weltedex.ui.statistics.call.CallUsageStatisticsFrm(this, oServerNode));
					break;
				case MenuNode.NT_NUMBER_OF_CALL_STATISTICS:
					showForm(new weltedex.ui.statistics.call.NumberOfCallStatisticsFrm(this, oServerNode));
					break;
				case MenuNode.NT_INCOMPLETION_CALL_STATISTICS:
					showForm(new weltedex.ui.statistics.call.InCompletionCallStatisticsFrm(this, oServerNode));
					break;
				case MenuNode.NT_RANKING_STATISTICS:
					// Runs the ranking report with the database settings from Common; nothing is
					// shown in this window.
					new weltedex.io.ExecuteCdr(oServerNode, cdr.comm.FormType.frmRanking, cdr.comm.DatabaseType.dtPostgres,
						Common.DB_HOST, Common.DB_PORT.ToString(), Common.DB_ID, Common.DB_PASSWORD).execute();
					break;
			}
		}

		private void showForm(Form oForm)
		{
			// Activate brings a window that is already open to the front.
			oForm.Show();
			oForm.Activate();
		}

		/// <summary>
		/// Shows a screen alone in the content area. The screens kept in DsForm slots stay alive
		/// for the next time; one that no slot keeps is disposed when it is replaced.
		/// </summary>
		public void showContent(Control oControl)
		{
			// A call from another thread runs on the UI thread with Invoke, which waits, so the
			// caller returns only after the screen is shown.
			if (InvokeRequired)
			{
				Invoke(new ContentHandler(showContent), new object[] { oControl });
				return;
			}
			// Layout is suspended while the panel's children are swapped, so the panel is laid out
			// once at the end.
			pnlContent.SuspendLayout();
			// Runs backwards because removing a child shifts the later indexes.
			for (int i = pnlContent.Controls.Count - 1; i >= 0; i--)
			{
				Control oShown = pnlContent.Controls[i];
				// The screen being shown is left in place rather than removed and added again.
				if (oShown == oControl)
					continue;
				oShown.Visible = false;
				pnlContent.Controls.Remove(oShown);
				// Only the one transient screen is disposed; kept screens are just hidden and
				// removed, ready for the next open. E.g. Network then Users: the Network screen is
				// disposed, and since a slot keeps the user list, nothing is transient afterwards.
				if (oShown == m_oTransientContent)
					oShown.Dispose();
			}
			// Set after the loop, because the loop compares against the previous transient screen.
			m_oTransientContent = isKept(oControl) ? null : oControl;

			oControl.Dock = DockStyle.Fill;
			oControl.Visible = true;
			// Added only when not yet a child, so showing the current screen again leaves a single
			// copy.
			if (!pnlContent.Controls.Contains(oControl))
				pnlContent.Controls.Add(oControl);
			pnlContent.ResumeLayout();
		}

		private delegate void ContentHandler(Control oControl);

		/// <summary>
		/// Whether a DsForm slot of some server (or this window) keeps the control.
		/// </summary>
		private bool isKept(Control oControl)
		{
			// The shared event panel belongs to the window, not to a slot, and is never disposed
			// here.
			if (oControl == m_oEventMonitoringPanel)
				return true;
			foreach (MenuNode oServerNode in m_oServerNodes)
			{
				// Checks every public DsForm field of every server by reflection; a screen kept by
				// any server counts as kept.
				foreach (System.Reflection.FieldInfo oField in typeof(DsForm).GetFields())
				{
					if (oField.GetValue(oServerNode.Forms) == oControl)
						return true;
				}
			}
			return false;
		}
		#endregion

		#region event panel
		public EventMonitoringPanel getEventPanel()
		{
			return m_oEventMonitoringPanel;
		}

		/// <summary>
		/// The call-record database of smm.ini [Database]; a failure is shown and leaves Common.DM
		/// unset.
		/// </summary>
		public void InitDB()
		{
			try
			{
				// Connects with the host, port, account and database name kept in Common.
				Common.DM = new weltedex.db.DBManager(Common.DB_HOST, Common.DB_PORT, Common.DB_ID, Common.DB_PASSWORD, Common.DB_NAME);
			}
			catch (Exception e)
			{
				Debug.println(e.ToString());
				// The warning names the host and port and adds the error text; the console keeps
				// running without the database.
				MessageBox.Show(this, "Database(" + Common.DB_HOST + ":" + Common.DB_PORT + ") is not connected! : \r\n" + e.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region alarm level
		/// <summary>
		/// 0 normal, 1 critical, 2 major, 3 minor (LogItem.Level), shown in the status bar and
		/// passed to the status panels.
		/// </summary>
		public void setAlarmLevel(int nAlarmLevel)
		{
			if (InvokeRequired)
			{
				// From another thread the call is queued with BeginInvoke and returns without
				// waiting.
				BeginInvoke(new AlarmLevelHandler(setAlarmLevel), new object[] { nAlarmLevel });
				return;
			}
			// E.g. 2 shows Alarm : Major on orange; any value outside 1 to 3 shows Normal.
			switch (nAlarmLevel)
			{
				case 1:
					slbAlarm.Text = "Alarm : Critical";
					slbAlarm.BackColor = Color.Red;
					break;
				case 2:
					slbAlarm.Text = "Alarm : Major";
					slbAlarm.BackColor = Color.Orange;
					break;
				case 3:
					slbAlarm.Text = "Alarm : Minor";
					slbAlarm.BackColor = Color.Yellow;
					break;
				default:
					slbAlarm.Text = "Alarm : Normal";
					slbAlarm.BackColor = SystemColors.Control;
					break;
			}
			// With no subscriber the event is null, and the test skips the call.
			if (OnAlarmLevelChanged != null)
				OnAlarmLevelChanged(nAlarmLevel);
		}

		/// <summary>
		/// A new alarm: in the repeating play mode (smm.ini [Event] AlarmType other than 0) it
		/// sounds every minute until the alarm list is looked at; play-once is the alarm list's.
		/// </summary>
		public void setAlarmLevel(int nAlarmLevel, bool bPlay)
		{
			setAlarmLevel(nAlarmLevel);
			// Plays at once and starts the one-minute timer only when a sound is asked for, alarms
			// are on and the mode is not play-once; otherwise only the level changes.
			if (bPlay && Common.ALARM && Common.ALARM_PLAY_MODE != Common.ALARM_MODE_ONLY_ONCE)
			{
				AlarmPlay();
				tmAlarmPlay.Enabled = true;
			}
		}

		public void AlarmPlay()
		{
			// Checked again here, so timer ticks stay silent once alarms are turned off; the
			// instance is dropped, so all of its work is done in its constructor.
			if (Common.ALARM)
				new weltedex.ui.events.AlarmPlay();
		}

		public void stopAlarmPlaying()
		{
			// Stops the repeat only; the level shown stays as it is.
			tmAlarmPlay.Enabled = false;
		}

		private void tmAlarmPlay_Tick(object sender, EventArgs e)
		{
			// Fires every 60000 ms, one minute, while the timer is enabled.
			AlarmPlay();
		}

		private void slbAlarm_Click(object sender, EventArgs e)
		{
			// A click on the alarm level opens the selected server's alarm list.
			miCurrentAlarm_Click(sender, e);
		}
		#endregion

		#region menu
		private void miCurrentAlarm_Click(object sender, EventArgs e)
		{
			MenuNode oServerNode = getSelectedServerNode();
			// The alarm list is a hidden form made in setDsMenuNode; Show and Activate bring it up
			// for the selected server.
			if (oServerNode != null && ((DsForm)oServerNode.Forms).m_oCurrentAlarmListFrm != null)
			{
				((DsForm)oServerNode.Forms).m_oCurrentAlarmListFrm.Show();
				((DsForm)oServerNode.Forms).m_oCurrentAlarmListFrm.Activate();
			}
		}

		private void miRemoteCm_Click(object sender, EventArgs e)
		{
			MenuNode oServerNode = getSelectedServerNode();
			if (oServerNode == null)
				return;
			DsForm oForms = (DsForm)oServerNode.Forms;
			// Rebuilt after its window was closed and disposed, and its list is reloaded on every
			// open.
			if (oForms.m_oRemoteCmFrm == null || oForms.m_oRemoteCmFrm.IsDisposed)
				oForms.m_oRemoteCmFrm = new weltedex.ui.device.RemoteCmFrm(oServerNode);
			oForms.m_oRemoteCmFrm.LoadRemoteCmList();
			showForm(oForms.m_oRemoteCmFrm);
		}

		private void miGlobalRouteAddress_Click(object sender, EventArgs e)
		{
			MenuNode oServerNode = getSelectedServerNode();
			if (oServerNode == null)
				return;
			DsForm oForms = (DsForm)oServerNode.Forms;
			// Same reuse rule as the remote call managers window.
			if (oForms.m_oGlobalRouteAddressFrm == null || oForms.m_oGlobalRouteAddressFrm.IsDisposed)
				oForms.m_oGlobalRouteAddressFrm = new weltedex.ui.services.cm.dialplan.GlobalRouteAddressFrm(oServerNode);
			oForms.m_oGlobalRouteAddressFrm.LoadGlobalRouteAddressList();
			showForm(oForms.m_oGlobalRouteAddressFrm);
		}

		private void miWebPassword_Click(object sender, EventArgs e)
		{
			// These system dialogs are modal and need a selected server.
			if (getSelectedServerNode() != null)
				new weltedex.ui.system.prop.SystemPasswordChangeFrm(getSelectedServerNode()).ShowDialog(this);
		}

		private void miTimeZone_Click(object sender, EventArgs e)
		{
			if (getSelectedServerNode() != null)
				new weltedex.ui.system.prop.SystemTimeZoneChangeFrm(getSelectedServerNode()).ShowDialog(this);
		}

		private void miFlashSynchronize_Click(object sender, EventArgs e)
		{
			if (getSelectedServerNode() != null)
				new weltedex.ui.util.FlashSynchronizeFrm(getSelectedServerNode()).ShowDialog(this);
		}

		private void miModelType_Click(object sender, EventArgs e)
		{
			// The model type is chosen without a server.
			new weltedex.ui.util.ModelTypeSelectFrm().ShowDialog(this);
		}

		/// <summary>
		/// Backs the selected system's data up into a chosen folder (every kind of data the
		/// backup knows), or uploads such a folder back.
		/// </summary>
		private void miBackup_Click(object sender, EventArgs e)
		{
			// Does nothing without a server or when the folder choice is cancelled.
			FolderBrowserDialog oDialog = new FolderBrowserDialog();
			if (getSelectedServerNode() == null || oDialog.ShowDialog(this) != DialogResult.OK)
				return;
			// Every RECOVERY_CUSTOM_ flag is set so the backup covers all kinds of data; these are
			// shared Common values, so they stay true after the backup.
			Common.RECOVERY_CUSTOM_SMART_DIRECTORY_DATA = Common.RECOVERY_CUSTOM_SMM = Common.RECOVERY_CUSTOM_CALL_MANAGER_RESOURCE =
				Common.RECOVERY_CUSTOM_RBT_FILES = Common.RECOVERY_CUSTOM_UMS_FILES = Common.RECOVERY_CUSTOM_IVR_FILES =
				Common.RECOVERY_CUSTOM_MENT_FILES = Common.RECOVERY_CUSTOM_CDR_FILES = Common.RECOVERY_CUSTOM_UPGRADE_FILES = true;
			weltedex.ui.util.ProgressFrm oProgress = new weltedex.ui.util.ProgressFrm(0, oDialog.SelectedPath, 0);
			// Marked as a backup before showProgress starts it.
			oProgress.SetBackupType();
			showProgress(oProgress);
		}

		// the progress window works once startProgress hands it the system's FTP, directory and HTTP-CLI accounts
		private void showProgress(weltedex.ui.util.ProgressFrm oProgress)
		{
			DServer oDs = (DServer)getSelectedServerNode().DS;
			// The work starts when the window is first shown, so it is on screen before the
			// transfer begins; the call manager's FTP and HTTP settings and the directory login
			// are passed.
			oProgress.Shown += delegate { oProgress.startProgress(oDs.CM.Host, oDs.CM.FtpCtrlPort, oDs.CM.FtpId, oDs.CM.FtpPassword, oDs.UserId, oDs.Password, oDs.CM.Passive, oDs.CM.HttpPort); };
			// Modal: the menu returns only after the progress window closes.
			oProgress.ShowDialog(this);
		}

		private void miRestore_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog oDialog = new FolderBrowserDialog();
			if (getSelectedServerNode() == null || oDialog.ShowDialog(this) != DialogResult.OK)
				return;
			// Restore goes through the same progress window and accounts.
			showProgress(new weltedex.ui.util.ProgressFrm(1, oDialog.SelectedPath, 0, 0, 0, 0));
		}

		private void miExcelExport_Click(object sender, EventArgs e)
		{
			openExcel(weltedex.ui.util.ExcelExportImport.PT_EXCEL_EXPORT);
		}

		private void miExcelImport_Click(object sender, EventArgs e)
		{
			openExcel(weltedex.ui.util.ExcelExportImport.PT_EXCEL_IMPORT);
		}

		private void openExcel(int nType)
		{
			// With no server there is nothing to export or import.
			MenuNode oServerNode = getSelectedServerNode();
			if (oServerNode == null)
				return;
			DServer oDs = (DServer)oServerNode.DS;
			// Both directions use the directory host, port and login of the selected server.
			weltedex.ui.util.ExcelExportImport oExcel = new weltedex.ui.util.ExcelExportImport(oDs.Host, oDs.Port.ToString(), oDs.UserId, oDs.Password, this, oServerNode, nType);
			// Export is given the server node; import works on the node given at construction.
			if (nType == weltedex.ui.util.ExcelExportImport.PT_EXCEL_EXPORT)
				oExcel.ldapExportToExcel(oServerNode);
			else
				oExcel.ldapImportFromExcel();
		}

		private void miPcmConverter_Click(object sender, EventArgs e)
		{
			// the converter shows itself from its constructor, once its FTP settings are given
			new weltedex.ui.util.PCMConverter(this, getSelectedServerNode());
		}

		private void miConfiguration_Click(object sender, EventArgs e)
		{
			// Local configuration; needs no server.
			new weltedex.ui.config.ConfigurationFrm(this).ShowDialog(this);
		}

		private void miChangePassword_Click(object sender, EventArgs e)
		{
			if (getSelectedServerNode() != null)
				new ChangePasswordFrm(getSelectedServerNode(), ChangePasswordType.ptLdap).ShowDialog(this);
		}

		private void miChangeLocalPassword_Click(object sender, EventArgs e)
		{
			// The local variant takes no server.
			new ChangePasswordFrm(ChangePasswordType.ptLocal).ShowDialog(this);
		}

		private void miDebug_Click(object sender, EventArgs e)
		{
			new weltedex.ui.util.DebugFrm(this, getSelectedServerNode()).ShowDialog(this);
		}

		private void miDebugLog_Click(object sender, EventArgs e)
		{
			weltedex.debug.DebugView.showDebug();
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Designer layout: the tree and the content panel sit in scMain's two halves, the alarm
		/// timer repeats every 60000 ms, HideSelection false keeps the selected node highlighted
		/// while another control has focus, and Logout with its separator start hidden until
		/// enableLogout.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.msMain = new System.Windows.Forms.MenuStrip();
			this.miFile = new System.Windows.Forms.ToolStripMenuItem();
			this.miLogout = new System.Windows.Forms.ToolStripMenuItem();
			this.miLogoutSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.miExit = new System.Windows.Forms.ToolStripMenuItem();
			this.miView = new System.Windows.Forms.ToolStripMenuItem();
			this.miCurrentAlarm = new System.Windows.Forms.ToolStripMenuItem();
			this.miRemoteCm = new System.Windows.Forms.ToolStripMenuItem();
			this.miGlobalRouteAddress = new System.Windows.Forms.ToolStripMenuItem();
			this.miSystem = new System.Windows.Forms.ToolStripMenuItem();
			this.miWebPassword = new System.Windows.Forms.ToolStripMenuItem();
			this.miTimeZone = new System.Windows.Forms.ToolStripMenuItem();
			this.miFlashSynchronize = new System.Windows.Forms.ToolStripMenuItem();
			this.miModelType = new System.Windows.Forms.ToolStripMenuItem();
			this.miBackup = new System.Windows.Forms.ToolStripMenuItem();
			this.miRestore = new System.Windows.Forms.ToolStripMenuItem();
			this.miTools = new System.Windows.Forms.ToolStripMenuItem();
			this.miExcelExport = new System.Windows.Forms.ToolStripMenuItem();
			this.miExcelImport = new System.Windows.Forms.ToolStripMenuItem();
			this.miPcmConverter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miConfiguration = new System.Windows.Forms.ToolStripMenuItem();
			this.miChangePassword = new System.Windows.Forms.ToolStripMenuItem();
			this.miChangeLocalPassword = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.miDebug = new System.Windows.Forms.ToolStripMenuItem();
			this.miDebugLog = new System.Windows.Forms.ToolStripMenuItem();
			this.scMain = new System.Windows.Forms.SplitContainer();
			this.tvMenu = new System.Windows.Forms.TreeView();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.ssMain = new System.Windows.Forms.StatusStrip();
			this.slbServer = new System.Windows.Forms.ToolStripStatusLabel();
			this.slbAlarm = new System.Windows.Forms.ToolStripStatusLabel();
			this.tmAlarmPlay = new System.Windows.Forms.Timer(this.components);
			this.msMain.SuspendLayout();
			this.scMain.Panel1.SuspendLayout();
			this.scMain.Panel2.SuspendLayout();
			this.scMain.SuspendLayout();
			this.ssMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// msMain
			// 
			this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFile,
			this.miView,
			this.miSystem,
			this.miTools});
			this.msMain.Location = new System.Drawing.Point(0, 0);
			this.msMain.Name = "msMain";
			this.msMain.Size = new System.Drawing.Size(868, 24);
			this.msMain.TabIndex = 0;
			// 
			// miFile
			// 
			this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miLogout,
			this.miLogoutSeparator,
			this.miExit});
			this.miFile.Name = "miFile";
			this.miFile.Text = "&File";
			// 
			// miLogout
			// 
			this.miLogout.Name = "miLogout";
			this.miLogout.Text = "&Logout";
			this.miLogout.Visible = false;
			this.miLogout.Click += new System.EventHandler(this.miLogout_Click);
			// 
			// miLogoutSeparator
			// 
			this.miLogoutSeparator.Name = "miLogoutSeparator";
			this.miLogoutSeparator.Visible = false;
			// 
			// miExit
			// 
			this.miExit.Name = "miExit";
			this.miExit.Text = "E&xit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miView
			// 
			this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miCurrentAlarm,
			this.miRemoteCm,
			this.miGlobalRouteAddress});
			this.miView.Name = "miView";
			this.miView.Text = "&View";
			// 
			// miCurrentAlarm
			// 
			this.miCurrentAlarm.Name = "miCurrentAlarm";
			this.miCurrentAlarm.Text = "Current &Alarms";
			this.miCurrentAlarm.Click += new System.EventHandler(this.miCurrentAlarm_Click);
			// 
			// miRemoteCm
			// 
			this.miRemoteCm.Name = "miRemoteCm";
			this.miRemoteCm.Text = "&Remote Call Managers";
			this.miRemoteCm.Click += new System.EventHandler(this.miRemoteCm_Click);
			// 
			// miGlobalRouteAddress
			// 
			this.miGlobalRouteAddress.Name = "miGlobalRouteAddress";
			this.miGlobalRouteAddress.Text = "&Global Route Patterns";
			this.miGlobalRouteAddress.Click += new System.EventHandler(this.miGlobalRouteAddress_Click);
			// 
			// miSystem
			// 
			this.miSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miWebPassword,
			this.miTimeZone,
			this.miFlashSynchronize,
			this.miModelType,
			this.miBackup,
			this.miRestore});
			this.miSystem.Name = "miSystem";
			this.miSystem.Text = "&System";
			// 
			// miWebPassword
			// 
			this.miWebPassword.Name = "miWebPassword";
			this.miWebPassword.Text = "&Web Password...";
			this.miWebPassword.Click += new System.EventHandler(this.miWebPassword_Click);
			// 
			// miTimeZone
			// 
			this.miTimeZone.Name = "miTimeZone";
			this.miTimeZone.Text = "&Time Zone...";
			this.miTimeZone.Click += new System.EventHandler(this.miTimeZone_Click);
			// 
			// miFlashSynchronize
			// 
			this.miFlashSynchronize.Name = "miFlashSynchronize";
			this.miFlashSynchronize.Text = "&Flash Synchronize...";
			this.miFlashSynchronize.Click += new System.EventHandler(this.miFlashSynchronize_Click);
			// 
			// miModelType
			// 
			this.miModelType.Name = "miModelType";
			this.miModelType.Text = "&Model Type...";
			this.miModelType.Click += new System.EventHandler(this.miModelType_Click);
			// 
			// miBackup
			// 
			this.miBackup.Name = "miBackup";
			this.miBackup.Text = "&Backup...";
			this.miBackup.Click += new System.EventHandler(this.miBackup_Click);
			// 
			// miRestore
			// 
			this.miRestore.Name = "miRestore";
			this.miRestore.Text = "&Restore...";
			this.miRestore.Click += new System.EventHandler(this.miRestore_Click);
			// 
			// miTools
			// 
			this.miTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miExcelExport,
			this.miExcelImport,
			this.miPcmConverter,
			this.toolStripSeparator1,
			this.miConfiguration,
			this.miChangePassword,
			this.miChangeLocalPassword,
			this.toolStripSeparator2,
			this.miDebug,
			this.miDebugLog});
			this.miTools.Name = "miTools";
			this.miTools.Text = "&Tools";
			// 
			// miExcelExport
			// 
			this.miExcelExport.Name = "miExcelExport";
			this.miExcelExport.Text = "Excel &Export...";
			this.miExcelExport.Click += new System.EventHandler(this.miExcelExport_Click);
			// 
			// miExcelImport
			// 
			this.miExcelImport.Name = "miExcelImport";
			this.miExcelImport.Text = "Excel &Import...";
			this.miExcelImport.Click += new System.EventHandler(this.miExcelImport_Click);
			// 
			// miPcmConverter
			// 
			this.miPcmConverter.Name = "miPcmConverter";
			this.miPcmConverter.Text = "&PCM Converter...";
			this.miPcmConverter.Click += new System.EventHandler(this.miPcmConverter_Click);
			// 
			// miConfiguration
			// 
			this.miConfiguration.Name = "miConfiguration";
			this.miConfiguration.Text = "&Configuration...";
			this.miConfiguration.Click += new System.EventHandler(this.miConfiguration_Click);
			// 
			// miChangePassword
			// 
			this.miChangePassword.Name = "miChangePassword";
			this.miChangePassword.Text = "Change Pass&word...";
			this.miChangePassword.Click += new System.EventHandler(this.miChangePassword_Click);
			// 
			// miChangeLocalPassword
			// 
			this.miChangeLocalPassword.Name = "miChangeLocalPassword";
			this.miChangeLocalPassword.Text = "Change &Local Password...";
			this.miChangeLocalPassword.Click += new System.EventHandler(this.miChangeLocalPassword_Click);
			// 
			// miDebug
			// 
			this.miDebug.Name = "miDebug";
			this.miDebug.Text = "&Debug Options...";
			this.miDebug.Click += new System.EventHandler(this.miDebug_Click);
			// 
			// miDebugLog
			// 
			this.miDebugLog.Name = "miDebugLog";
			this.miDebugLog.Text = "Debug &Log";
			this.miDebugLog.Click += new System.EventHandler(this.miDebugLog_Click);
			// 
			// scMain
			// 
			this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scMain.Location = new System.Drawing.Point(0, 24);
			this.scMain.Name = "scMain";
			// 
			// scMain.Panel1
			// 
			this.scMain.Panel1.Controls.Add(this.tvMenu);
			// 
			// scMain.Panel2
			// 
			this.scMain.Panel2.Controls.Add(this.pnlContent);
			this.scMain.Size = new System.Drawing.Size(868, 501);
			this.scMain.SplitterDistance = 220;
			this.scMain.TabIndex = 1;
			// 
			// tvMenu
			// 
			this.tvMenu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvMenu.HideSelection = false;
			this.tvMenu.ImageList = this.imageList1;
			this.tvMenu.Location = new System.Drawing.Point(0, 0);
			this.tvMenu.Name = "tvMenu";
			this.tvMenu.Size = new System.Drawing.Size(220, 501);
			this.tvMenu.TabIndex = 0;
			this.tvMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMenu_AfterSelect);
			this.tvMenu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvMenu_NodeMouseClick);
			// 
			// pnlContent
			// 
			this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContent.Location = new System.Drawing.Point(0, 0);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new System.Drawing.Size(644, 501);
			this.pnlContent.TabIndex = 0;
			// 
			// ssMain
			// 
			this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.slbServer,
			this.slbAlarm});
			this.ssMain.Location = new System.Drawing.Point(0, 525);
			this.ssMain.Name = "ssMain";
			this.ssMain.Size = new System.Drawing.Size(868, 22);
			this.ssMain.TabIndex = 2;
			// 
			// slbServer
			// 
			this.slbServer.Name = "slbServer";
			this.slbServer.Spring = true;
			this.slbServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// slbAlarm
			// 
			this.slbAlarm.Name = "slbAlarm";
			this.slbAlarm.Text = "Alarm : Normal";
			this.slbAlarm.Click += new System.EventHandler(this.slbAlarm_Click);
			// 
			// tmAlarmPlay
			// 
			this.tmAlarmPlay.Interval = 60000;
			this.tmAlarmPlay.Tick += new System.EventHandler(this.tmAlarmPlay_Tick);
			// 
			// MainFrm
			// 
			this.Controls.Add(this.scMain);
			this.Controls.Add(this.ssMain);
			this.Controls.Add(this.msMain);
			this.Name = "MainFrm";
			this.Size = new System.Drawing.Size(868, 547);
			this.msMain.ResumeLayout(false);
			this.msMain.PerformLayout();
			this.scMain.Panel1.ResumeLayout(false);
			this.scMain.Panel2.ResumeLayout(false);
			this.scMain.ResumeLayout(false);
			this.ssMain.ResumeLayout(false);
			this.ssMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
