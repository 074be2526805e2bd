/*
 * Hosts a live event log view that receives syslog messages on the configured event port, with a
 * toolbar and context menu for clearing, filtering, searching, tagging and copying rows. initPanel
 * must run first: it loads the event-source XML document, builds the EventModel, and then starts a
 * CSyslogManager whose SyslogReceived event feeds that model. The XML document lists device
 * elements that updateEventSource, CreateXmlDeviceNode and RemoveXmlDevice keep in step with
 * server nodes. In event-manager mode GetEmSocket connects and copies the database settings it
 * returns into Common, while in CM mode the AppendCurrentCmLoggingHost and
 * removeCurrentAllCmLogging methods register and unregister this host as a logging target. A 500
 * ms timer blinks the fault icon and repeats an alarm while SetFaultTimerStatus has turned
 * animation on.
 */
namespace weltedex.ui.events
{
    using weltedex.comm;
    using weltedex.debug;
    using weltedex.share;
    using weltedex.share.control;
    using weltedex.ui.events.prop;
    using weltedex.syslog;
    using http;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    public class EventMonitoringPanel : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// Public flag set to true whenever GetEmSocket builds a new event-manager connection;
        /// nothing in this class resets it.
        /// </summary>
        public bool m_bIsEventConfigRun = false;
        /// <summary>
        /// Counts timer ticks between alarms while the fault animation runs; tFault_Tick resets it
        /// to zero whenever animation is off.
        /// </summary>
        private int m_nAlarmCount = 0;
        /// <summary>
        /// Row index kept by lvEvent_ItemSelectionChanged; the find routine deselects this row
        /// before searching, so it may point past the end after a clear, which that routine
        /// tolerates.
        /// </summary>
        private int m_nCurrentSelectedIndex = 0;
        /// <summary>
        /// Row of the tagged item last scrolled to by searchTagRows; the next search starts one row
        /// after it and wraps.
        /// </summary>
        private int m_nCurrentTagIndex = 0;
        /// <summary>
        /// Receives syslog messages through its ReceivedLogMessage handler; it must exist before
        /// createSyslogManager subscribes that handler.
        /// </summary>
        private EventModel m_oEventModel;
        private LogDeleteProc m_oEventLogDeleteProc = null;
        private LogFindDialog m_oFindDialog;
        public FaultMonitoringFrm m_oFaultMonitoringFrm;
        private CSocketMgr m_oEmSocket = null;
        /// <summary>
        /// Event-source document whose first node holds one device element per logging source, each
        /// with ip, port, http.* and checked attributes.
        /// </summary>
        private XmlDocument m_oEmDocument = null;
        private weltedex.syslog.CSyslogManager m_oSyslogMgr;
        private weltedex.share.control.CListView lvEvent;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Panel pnlEventMonitoring;
        private PictureBox btnClear;
        private PictureBox btnEventConfiguration;
        private PictureBox btnFilter;
        /// <summary>
        /// Public so other code can read the Pause state.
        /// </summary>
        public weltedex.share.control.CCheckBox ckPause;
        private PictureBox btnFaultOff;
        private PictureBox btnFaultOn;
        private System.Windows.Forms.Timer tFault;
        /// <summary>
        /// Toggled only through SetFaultTimerStatus and read on every tFault tick.
        /// </summary>
        private bool IsFaultAnimation = false;
        private ColumnHeader columnHeader6;
        private ImageList imageList1;
        private ContextMenuStrip cmsEvent;
        private ToolStripMenuItem miDisableAllTag;
        private ToolStripMenuItem miClear;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miEventConfiguration;
        private ToolStripMenuItem miFilter;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miFaultMonitoring;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripMenuItem focusNextTagToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        /// <summary>
        /// Main window that supplies server nodes, the CM server hash and InitDB; set by initPanel,
        /// and most handlers here dereference it.
        /// </summary>
        private MainFrm m_oParent = null;
        private ToolTip m_oToolTip = new ToolTip();
        /// <summary>
        /// Last text searched, kept so F3 can repeat the search; while it is empty, F3 does
        /// nothing.
        /// </summary>
        private string m_sFindString = "";

        public EventMonitoringPanel()
        {
            // Builds the controls only; the panel stays unusable until initPanel supplies the
            // parent window, event model and syslog listener.
            this.InitializeComponent();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Locks on the list view, the same monitor that the key handler and tag clearing
                // take, so that a clear does not overlap other locked changes to the rows.
                lock (this.lvEvent)
                {
                    if (this.lvEvent.Items.Count > 0)
                    {
                        this.lvEvent.Items.Clear();
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure while clearing is only written to the debug view and never reaches the
                // user.
                weltedex.debug.DebugView.Debug.println(exception.ToString());
            }
        }

        private void btnClear_MouseEnter(object sender, EventArgs e)
        {
            this.m_oToolTip.SetToolTip(this.btnClear, "Clear event monitoring screen.");
        }

        private void btnEventConfiguration_Click(object sender, EventArgs e)
        {
            // Nothing opens unless the main window has a server node selected, because the
            // configuration dialog is built for that node.
            if (this.m_oParent.getSelectedServerNode() != null)
            {
                EventConfigurationFrm owner = new EventConfigurationFrm(this.m_oParent, this.m_oParent.getSelectedServerNode());
                owner.ShowDialog();
            }
        }

        private void btnEventConfiguration_MouseEnter(object sender, EventArgs e)
        {
            this.m_oToolTip.SetToolTip(this.btnEventConfiguration, "Set event configuration..");
        }

        private void btnFaultOff_Click(object sender, EventArgs e)
        {
            // The form is created again on demand when RemoveFaultMonitoringFrm has cleared the
            // reference, so both fault buttons and the context-menu item always have a form to
            // show.
            if (this.m_oFaultMonitoringFrm == null)
            {
                this.m_oFaultMonitoringFrm = new FaultMonitoringFrm(this);
            }
            this.m_oFaultMonitoringFrm.Show();
            // Called after Show, so the hidden-fault list is loaded into a form that is already
            // visible.
            this.m_oFaultMonitoringFrm.LoadHiddenFaultList();
        }

        private void btnFaultOff_MouseEnter(object sender, EventArgs e)
        {
            this.m_oToolTip.SetToolTip(this.btnFaultOff, "Display fault monitoring.");
            // Both fault icons sit at the same spot and swap visibility, so the tooltip is set on
            // each to cover whichever one is showing.
            this.m_oToolTip.SetToolTip(this.btnFaultOn, "Display fault monitoring.");
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            FilterFrm owner = new FilterFrm(this.m_oParent, this.m_oEventModel);
            // Opened modally with this panel as owner; the dialog gets the shared EventModel so
            // its filter changes apply to the live model.
            owner.ShowDialog(this);
        }

        private void btnFilter_MouseEnter(object sender, EventArgs e)
        {
            this.m_oToolTip.SetToolTip(this.btnFilter, "Set event monitoring to client filter");
        }

        /// <summary>
        /// Builds tab-separated text from every selected row, starting at subitem 1 so the icon
        /// column is left out, with CRLF after each row. For example, a row with subitems "", "t",
        /// "h", "s", "m", "d" becomes "t\th\ts\tm\td\r\n".
        /// </summary>
        private void copy()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < this.lvEvent.SelectedItems.Count; i++)
            {
                ListViewItem item = this.lvEvent.SelectedItems[i];
                for (int j = 1; j < item.SubItems.Count; j++)
                {
                    if (j > 1)
                    {
                        builder.Append("\t");
                    }
                    // A subitem whose text is exactly this two-character literal is written as the
                    // word rtpproxy; every other subitem is copied as it is.
                    if (item.SubItems[j].Text.CompareTo("@\"") == 0)
                    {
                        builder.Append("rtpproxy");
                    }
                    else
                    {
                        builder.Append(item.SubItems[j].Text);
                    }
                }
                builder.Append("\r\n");
            }
            // The clipboard is left untouched when nothing is selected, since SetText is only
            // reached with a non-empty builder.
            if (builder.Length > 0)
            {
                Clipboard.SetText(builder.ToString());
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.copy();
        }

        /// <summary>
        /// Replaces any current listener: the old handler is detached and the old manager disposed
        /// before a new one is created on Common.SMM_EVENT_PORT, so this can be called again to
        /// rebind with the current settings.
        /// </summary>
        public void createSyslogManager()
        {
            try
            {
                if (this.m_oSyslogMgr != null)
                {
                    // Detaching the handler first stops the disposed manager from delivering
                    // further messages into the event model.
                    this.m_oSyslogMgr.SyslogReceived -= new SyslogEventHandler(this.m_oEventModel.ReceivedLogMessage);
                }
                if (this.m_oSyslogMgr != null)
                {
                    this.m_oSyslogMgr.Dispose();
                    this.m_oSyslogMgr = null;
                }
                this.m_oSyslogMgr = new CSyslogManager(Common.SMM_EVENT_PORT, Common.EVENT_IP_VERSION);
                // Requires m_oEventModel to be non-null, because a delegate cannot be created on a
                // null instance; initPanel therefore creates the model before calling this.
                this.m_oSyslogMgr.SyslogReceived += new SyslogEventHandler(this.m_oEventModel.ReceivedLogMessage);
                DebugView.Debug.println("[syslog] LOG listening (" + Common.SMM_EVENT_PORT + ") ..");
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
                // Rethrown so the caller can tell a bound-port failure apart; initPanel catches
                // SocketException separately for that case.
                throw exception;
            }
        }

        /// <summary>
        /// Adds a device element under the document's first child, or under a newly created smm
        /// root when the document is empty. The new device is enabled (checked="enable") and gets
        /// fixed eventprofile and eventloglevel children. The document is not saved here; that is
        /// left to the caller.
        /// </summary>
        public void CreateXmlDeviceNode(XmlDocument oDoc, string sHost, string sPort, string sHttpId, string sHttpPwd, string sHttpAuth)
        {
            try
            {
                XmlNode node;
                // An existing document's first child node is taken as the container for device
                // elements.
                if (oDoc.HasChildNodes)
                {
                    node = oDoc.ChildNodes.Item(0);
                }
                else
                {
                    node = oDoc.CreateElement("smm");
                    oDoc.AppendChild(node);
                }
                XmlNode deviceNode = oDoc.CreateElement("device");
                XmlAttribute ipAttribute = oDoc.CreateAttribute("ip");
                XmlAttribute portAttribute = oDoc.CreateAttribute("port");
                XmlAttribute httpIdAttribute = oDoc.CreateAttribute("http.id");
                XmlAttribute httpPwdAttribute = oDoc.CreateAttribute("http.pwd");
                XmlAttribute httpAuthAttribute = oDoc.CreateAttribute("http.auth");
                XmlAttribute checkedAttribute = oDoc.CreateAttribute("checked");
                ipAttribute.Value = sHost;
                portAttribute.Value = sPort;
                httpIdAttribute.Value = sHttpId;
                httpPwdAttribute.Value = sHttpPwd;
                httpAuthAttribute.Value = sHttpAuth;
                checkedAttribute.Value = "enable";
                deviceNode.Attributes.Append(ipAttribute);
                deviceNode.Attributes.Append(portAttribute);
                deviceNode.Attributes.Append(httpIdAttribute);
                deviceNode.Attributes.Append(httpPwdAttribute);
                deviceNode.Attributes.Append(httpAuthAttribute);
                deviceNode.Attributes.Append(checkedAttribute);
                // Both children are created through the device's owner document, which is oDoc, so
                // they can be appended to the device.
                XmlNode newChild = deviceNode.OwnerDocument.CreateElement("eventprofile");
                XmlNode logLevelNode = deviceNode.OwnerDocument.CreateElement("eventloglevel");
                logLevelNode.InnerText = "7";
                newChild.InnerText = "clog=142";
                deviceNode.AppendChild(newChild);
                deviceNode.AppendChild(logLevelNode);
                node.AppendChild(deviceNode);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Teardown order matters: the fault form is closed first, CM devices are told to stop
        /// logging while the parent window is still reachable, then the syslog handler is detached
        /// before the manager and the event-manager socket are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.m_oFaultMonitoringFrm != null)
            {
                this.m_oFaultMonitoringFrm.Close();
                this.m_oFaultMonitoringFrm = null;
            }
            // Unregistering runs only in CM mode, matching the mode in which this host was added
            // to the devices' logging targets.
            if (Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_T_CM)
            {
                this.removeCurrentAllCmLogging();
            }
            // The handler is detached only when both objects exist; the syslog manager is still
            // disposed below even when the model is already gone.
            if ((this.m_oSyslogMgr != null) && (this.m_oEventModel != null))
            {
                this.m_oSyslogMgr.SyslogReceived -= new SyslogEventHandler(this.m_oEventModel.ReceivedLogMessage);
                this.m_oEventModel = null;
            }
            if (this.m_oEventLogDeleteProc != null)
            {
                this.m_oEventLogDeleteProc = null;
            }
            if (this.m_oSyslogMgr != null)
            {
                this.m_oSyslogMgr.Dispose();
                this.m_oSyslogMgr = null;
            }
            if (this.m_oEmSocket != null)
            {
                this.m_oEmSocket.Dispose();
                this.m_oEmSocket = null;
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Drops the event-manager connection so that the next GetEmSocket(true) builds a fresh
        /// one.
        /// </summary>
        public void EmSocketClose()
        {
            if (this.m_oEmSocket != null)
            {
                this.m_oEmSocket.Dispose();
                this.m_oEmSocket = null;
            }
        }

        private void focusNextTagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.searchTagRows();
        }

        /// <summary>
        /// Returns the shared event-manager connection, opening a new one only when bAutoConfig is
        /// set and there is no active socket; with bAutoConfig false the current field is returned,
        /// possibly null.
        /// </summary>
        public http.CSocketMgr GetEmSocket(bool bAutoConfig)
        {
            if (bAutoConfig && ((this.m_oEmSocket == null) || !this.m_oEmSocket.IsActiveSocket()))
            {
                try
                {
                    this.m_oEmSocket = new http.CSocketMgr(Common.EM_HOST, Common.EM_CTRL_PORT, 0x400, 0x3a98, true, "root", "<device-password>");
                    this.m_bIsEventConfigRun = true;
                    // The reply list begins with a status string: "1" means success, with an
                    // optional Hashtable of database settings at index 1, while "0" means failure,
                    // with an optional message at index 1.
                    ArrayList list = this.m_oEmSocket.SendEmConnect(Common.SMM_EVENT_PORT.ToString());
                    if ((list.Count > 0) && (list[0].ToString().CompareTo("1") == 0))
                    {
                        if (list.Count > 1)
                        {
                            // Each key found overwrites the matching Common.DB_* value; missing
                            // keys keep their earlier values, and InitDB then runs with the merged
                            // settings.
                            Hashtable hashtable = (Hashtable)list[1];
                            if (hashtable.ContainsKey("ip"))
                            {
                                Common.DB_HOST = hashtable["ip"].ToString();
                            }
                            if (hashtable.ContainsKey("port"))
                            {
                                // A port value that is not an integer makes int.Parse throw, which
                                // lands in the catch below and discards the new socket.
                                Common.DB_PORT = int.Parse(hashtable["port"].ToString());
                            }
                            if (hashtable.ContainsKey("database"))
                            {
                                Common.DB_NAME = hashtable["database"].ToString();
                            }
                            if (hashtable.ContainsKey("login-id"))
                            {
                                Common.DB_ID = hashtable["login-id"].ToString();
                            }
                            if (hashtable.ContainsKey("password"))
                            {
                                Common.DB_PASSWORD = hashtable["password"].ToString();
                            }
                            this.m_oParent.InitDB();
                        }
                    }
                    else if ((list.Count > 0) && (list[0].ToString().CompareTo("0") == 0))
                    {
                        if (list.Count > 1)
                        {
                            throw new Exception(list[1].ToString());
                        }
                    }
                }
                catch (Exception exception)
                {
                    DebugView.Debug.println(exception.StackTrace.ToString());
                    // On any failure the half-set-up socket is disposed and cleared, so the next
                    // call tries a fresh connection rather than reusing a broken one.
                    if (this.m_oEmSocket != null)
                    {
                        this.m_oEmSocket.Dispose();
                        this.m_oEmSocket = null;
                    }
                    throw exception;
                }
            }
            return this.m_oEmSocket;
        }

        public XmlDocument GetEventDocument()
        {
            return this.m_oEmDocument;
        }

        public ListView GetLvEvent()
        {
            return this.lvEvent;
        }

        public CSyslogManager GetSyslogManager()
        {
            return this.m_oSyslogMgr;
        }

        /// <summary>
        /// Returns the first device element whose ip attribute equals sCmIp, or null when none
        /// does; a device element with no ip attribute causes an exception that is passed on to the
        /// caller.
        /// </summary>
        public XmlNode GetEventSourceXmlNode(string sCmIp)
        {
            try
            {
                XmlNodeList list = this.m_oEmDocument.GetElementsByTagName("device");
                if (list.Count > 0)
                {
                    foreach (XmlNode node in list)
                    {
                        if (((XmlAttribute)node.Attributes.GetNamedItem("ip")).Value.CompareTo(sCmIp) == 0)
                        {
                            return node;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            return null;
        }

        /// <summary>
        /// Collects every child of the document's first node, whatever its checked attribute holds,
        /// and returns an empty list when the document has no nodes.
        /// </summary>
        public ArrayList GetSelectedDeviceList()
        {
            ArrayList list = new ArrayList();
            try
            {
                if (this.m_oEmDocument.HasChildNodes)
                {
                    XmlNode node = this.m_oEmDocument.FirstChild;
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        XmlNode deviceNode = node.ChildNodes.Item(i);
                        list.Add(deviceNode);
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            return list;
        }

        /// <summary>
        /// Lays out the panel and wires its events. The context-menu items reuse the toolbar
        /// handlers, both fault icons share the same location and handlers so that only their
        /// visibility tells them apart, and tFault is enabled from the start with a 500 ms interval
        /// so its tick runs even while animation is off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventMonitoringPanel));
            this.lvEvent = new weltedex.share.control.CListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader(1);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.cmsEvent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.miEventConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.focusNextTagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miDisableAllTag = new System.Windows.Forms.ToolStripMenuItem();
            this.miClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miFaultMonitoring = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlEventMonitoring = new System.Windows.Forms.Panel();
            this.btnClear = new System.Windows.Forms.PictureBox();
            this.btnEventConfiguration = new System.Windows.Forms.PictureBox();
            this.btnFilter = new System.Windows.Forms.PictureBox();
            this.ckPause = new weltedex.share.control.CCheckBox();
            this.btnFaultOff = new System.Windows.Forms.PictureBox();
            this.btnFaultOn = new System.Windows.Forms.PictureBox();
            this.tFault = new System.Windows.Forms.Timer(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEvent.SuspendLayout();
            this.pnlEventMonitoring.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEventConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFaultOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFaultOn)).BeginInit();
            this.SuspendLayout();
            // 
            // lvEvent
            // 
            this.lvEvent.BackColor = System.Drawing.Color.Black;
            this.lvEvent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvEvent.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader1,
            this.columnHeader5,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvEvent.ContextMenuStrip = this.cmsEvent;
            this.lvEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEvent.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvEvent.ForeColor = System.Drawing.Color.White;
            this.lvEvent.FullRowSelect = true;
            this.lvEvent.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvEvent.IsSubItemNotChanged = false;
            this.lvEvent.Location = new System.Drawing.Point(0, 24);
            this.lvEvent.Name = "lvEvent";
            this.lvEvent.Size = new System.Drawing.Size(908, 252);
            this.lvEvent.SmallImageList = this.imageList1;
            this.lvEvent.TabIndex = 4;
            this.lvEvent.UseCompatibleStateImageBehavior = false;
            this.lvEvent.View = System.Windows.Forms.View.Details;
            this.lvEvent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvEvent_KeyDown);
            this.lvEvent.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvEvent_ItemSelectionChanged);
            this.lvEvent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvEvent_MouseDown);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "";
            this.columnHeader6.Width = 25;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Datetime";
            this.columnHeader1.Width = 121;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Host";
            this.columnHeader5.Width = 70;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Severity";
            this.columnHeader2.Width = 96;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Module";
            this.columnHeader3.Width = 77;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Description";
            this.columnHeader4.Width = 1400;
            // 
            // cmsEvent
            // 
            this.cmsEvent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFilter,
            this.miEventConfiguration,
            this.toolStripSeparator2,
            this.copyToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.focusNextTagToolStripMenuItem,
            this.miDisableAllTag,
            this.miClear,
            this.toolStripSeparator1,
            this.miFaultMonitoring});
            this.cmsEvent.Name = "cmsEvent";
            this.cmsEvent.Size = new System.Drawing.Size(227, 214);
            // 
            // miFilter
            // 
            this.miFilter.Name = "miFilter";
            this.miFilter.Size = new System.Drawing.Size(226, 22);
            this.miFilter.Text = "Event Filter..";
            this.miFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // miEventConfiguration
            // 
            this.miEventConfiguration.Name = "miEventConfiguration";
            this.miEventConfiguration.Size = new System.Drawing.Size(226, 22);
            this.miEventConfiguration.Text = "Event Configuration";
            this.miEventConfiguration.Click += new System.EventHandler(this.btnEventConfiguration_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(223, 6);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.searchToolStripMenuItem.Text = "Search";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // focusNextTagToolStripMenuItem
            // 
            this.focusNextTagToolStripMenuItem.Name = "focusNextTagToolStripMenuItem";
            this.focusNextTagToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
            this.focusNextTagToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.focusNextTagToolStripMenuItem.Text = "Focus Next Tag";
            this.focusNextTagToolStripMenuItem.Click += new System.EventHandler(this.focusNextTagToolStripMenuItem_Click);
            // 
            // miDisableAllTag
            // 
            this.miDisableAllTag.Name = "miDisableAllTag";
            this.miDisableAllTag.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.miDisableAllTag.Size = new System.Drawing.Size(226, 22);
            this.miDisableAllTag.Text = "Disable all tag";
            this.miDisableAllTag.Click += new System.EventHandler(this.miDisableAllTag_Click);
            // 
            // miClear
            // 
            this.miClear.Name = "miClear";
            this.miClear.Size = new System.Drawing.Size(226, 22);
            this.miClear.Text = "Clear";
            this.miClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(223, 6);
            // 
            // miFaultMonitoring
            // 
            this.miFaultMonitoring.Name = "miFaultMonitoring";
            this.miFaultMonitoring.Size = new System.Drawing.Size(226, 22);
            this.miFaultMonitoring.Text = "Fault Monitoring";
            this.miFaultMonitoring.Click += new System.EventHandler(this.btnFaultOff_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "leaf.gif");
            this.imageList1.Images.SetKeyName(1, "passed.gif");
            // 
            // pnlEventMonitoring
            // 
            this.pnlEventMonitoring.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.pnlEventMonitoring.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEventMonitoring.Controls.Add(this.btnClear);
            this.pnlEventMonitoring.Controls.Add(this.btnEventConfiguration);
            this.pnlEventMonitoring.Controls.Add(this.btnFilter);
            this.pnlEventMonitoring.Controls.Add(this.ckPause);
            this.pnlEventMonitoring.Controls.Add(this.btnFaultOff);
            this.pnlEventMonitoring.Controls.Add(this.btnFaultOn);
            this.pnlEventMonitoring.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlEventMonitoring.ForeColor = System.Drawing.Color.Transparent;
            this.pnlEventMonitoring.Location = new System.Drawing.Point(0, 0);
            this.pnlEventMonitoring.Name = "pnlEventMonitoring";
            this.pnlEventMonitoring.Size = new System.Drawing.Size(908, 24);
            this.pnlEventMonitoring.TabIndex = 3;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClear.ForeColor = System.Drawing.Color.Transparent;
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.Location = new System.Drawing.Point(79, 2);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(16, 16);
            this.btnClear.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnClear.TabIndex = 14;
            this.btnClear.TabStop = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnClear.MouseEnter += new System.EventHandler(this.btnClear_MouseEnter);
            // 
            // btnEventConfiguration
            // 
            this.btnEventConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEventConfiguration.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnEventConfiguration.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEventConfiguration.ForeColor = System.Drawing.Color.Transparent;
            this.btnEventConfiguration.Image = global::Properties.Resources.Event_config;
            this.btnEventConfiguration.Location = new System.Drawing.Point(8, 3);
            this.btnEventConfiguration.Name = "btnEventConfiguration";
            this.btnEventConfiguration.Size = new System.Drawing.Size(16, 16);
            this.btnEventConfiguration.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnEventConfiguration.TabIndex = 13;
            this.btnEventConfiguration.TabStop = false;
            this.btnEventConfiguration.Click += new System.EventHandler(this.btnEventConfiguration_Click);
            this.btnEventConfiguration.MouseEnter += new System.EventHandler(this.btnEventConfiguration_MouseEnter);
            // 
            // btnFilter
            // 
            this.btnFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFilter.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnFilter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFilter.ForeColor = System.Drawing.Color.Transparent;
            this.btnFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnFilter.Image")));
            this.btnFilter.Location = new System.Drawing.Point(31, 2);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(17, 17);
            this.btnFilter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnFilter.TabIndex = 13;
            this.btnFilter.TabStop = false;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            this.btnFilter.MouseEnter += new System.EventHandler(this.btnFilter_MouseEnter);
            // 
            // ckPause
            // 
            this.ckPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckPause.ForeColor = System.Drawing.Color.White;
            this.ckPause.Location = new System.Drawing.Point(826, -1);
            this.ckPause.Name = "ckPause";
            this.ckPause.Size = new System.Drawing.Size(81, 24);
            this.ckPause.TabIndex = 9;
            this.ckPause.Text = "Pause";
            // 
            // btnFaultOff
            // 
            this.btnFaultOff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFaultOff.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnFaultOff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFaultOff.ForeColor = System.Drawing.Color.Transparent;
            this.btnFaultOff.Image = ((System.Drawing.Image)(resources.GetObject("btnFaultOff.Image")));
            this.btnFaultOff.Location = new System.Drawing.Point(55, 2);
            this.btnFaultOff.Name = "btnFaultOff";
            this.btnFaultOff.Size = new System.Drawing.Size(16, 16);
            this.btnFaultOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnFaultOff.TabIndex = 15;
            this.btnFaultOff.TabStop = false;
            this.btnFaultOff.Tag = "0";
            this.btnFaultOff.Click += new System.EventHandler(this.btnFaultOff_Click);
            this.btnFaultOff.MouseEnter += new System.EventHandler(this.btnFaultOff_MouseEnter);
            // 
            // btnFaultOn
            // 
            this.btnFaultOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFaultOn.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnFaultOn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFaultOn.ForeColor = System.Drawing.Color.Transparent;
            this.btnFaultOn.Image = ((System.Drawing.Image)(resources.GetObject("btnFaultOn.Image")));
            this.btnFaultOn.Location = new System.Drawing.Point(55, 2);
            this.btnFaultOn.Name = "btnFaultOn";
            this.btnFaultOn.Size = new System.Drawing.Size(16, 16);
            this.btnFaultOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnFaultOn.TabIndex = 16;
            this.btnFaultOn.TabStop = false;
            this.btnFaultOn.Tag = "0";
            this.btnFaultOn.Click += new System.EventHandler(this.btnFaultOff_Click);
            this.btnFaultOn.MouseEnter += new System.EventHandler(this.btnFaultOff_MouseEnter);
            // 
            // tFault
            // 
            this.tFault.Enabled = true;
            this.tFault.Interval = 0x1f4;
            this.tFault.Tick += new System.EventHandler(this.tFault_Tick);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // EventMonitoringPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvEvent);
            this.Controls.Add(this.pnlEventMonitoring);
            this.Name = "EventMonitoringPanel";
            this.Size = new System.Drawing.Size(908, 276);
            this.cmsEvent.ResumeLayout(false);
            this.pnlEventMonitoring.ResumeLayout(false);
            this.pnlEventMonitoring.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEventConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFaultOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFaultOn)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Must be called once before the panel is used; the order matters because
        /// loadEventSourceFile needs the XmlDocument and createSyslogManager needs the EventModel.
        /// </summary>
        public void initPanel(MainFrm oParent)
        {
            this.m_oParent = oParent;
            this.m_oEmDocument = new XmlDocument();
            this.loadEventSourceFile();
            this.m_oEventModel = new EventModel(this);
            this.m_oEventLogDeleteProc = new LogDeleteProc();
            try
            {
                // A listener failure is reported but not fatal: the panel still finishes setting
                // up, though no syslog messages arrive until createSyslogManager succeeds.
                this.createSyslogManager();
            }
            catch (SocketException exception)
            {
                if (exception.ErrorCode == 0x2740) //WSAEADDRINUSE
                {
                    MessageBox.Show(this, "Event listen port(" + Common.SMM_EVENT_PORT + ") already in use!\r\n\r\n" + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                DebugView.Debug.println(exception.ToString());
            }
            catch (Exception exception2)
            {
                DebugView.Debug.println(exception2.ToString());
                MessageBox.Show(this, exception2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // In event-manager mode the connection is opened at once so that database settings can
            // be received; a failure only shows a message box.
            if (Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_T_EM)
            {
                try
                {
                    this.GetEmSocket(true);
                }
                catch (Exception exception3)
                {
                    MessageBox.Show(this, "Event manager(" + Common.EM_HOST + ") is not connected! : \r\n" + exception3.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            // The fault form and find dialog are created last, and the find dialog's OnFindClick
            // event is routed into this panel's search.
            this.m_oFaultMonitoringFrm = new FaultMonitoringFrm(this);
            this.m_oFindDialog = new LogFindDialog();
            this.m_oFindDialog.OnFindClick += new FindHander(this.m_oFindDialog_OnFindClick);
        }

        /// <summary>
        /// Clears the document before loading, so a missing file leaves an empty document rather
        /// than stale device entries.
        /// </summary>
        private void loadEventSourceFile()
        {
            this.m_oEmDocument.RemoveAll();
            if (File.Exists(Common.EVENT_SOURCE_FILENAME))
            {
                this.m_oEmDocument.Load(Common.EVENT_SOURCE_FILENAME);
            }
        }

        private void lvEvent_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            this.m_nCurrentSelectedIndex = e.ItemIndex;
        }

        private void lvEvent_KeyDown(object sender, KeyEventArgs e)
        {
            // The whole key handler runs under the list-view lock, including copy and search, and
            // any exception it raises is only logged.
            lock (this.lvEvent)
            {
                try
                {
                    if (e.KeyCode == Keys.Delete)
                    {
                        this.lvEvent.Items.Clear();
                    }
                    else if (e.KeyCode == Keys.N)
                    {
                        // N moves to the next row below the first selected one whose Tag holds the
                        // int 1; the search does not wrap, and a row whose Tag is not an int
                        // throws into the catch below.
                        if (this.lvEvent.SelectedItems.Count > 0)
                        {
                            ListViewItem item = this.lvEvent.SelectedItems[0];
                            int index = item.Index + 1;
                            while (index < this.lvEvent.Items.Count)
                            {
                                ListViewItem nextItem = this.lvEvent.Items[index];
                                if (((int)nextItem.Tag) == 1)
                                {
                                    nextItem.Selected = true;
                                    break;
                                }
                                index++;
                            }
                        }
                    }
                    else if (e.Control && (e.KeyCode == Keys.C))
                    {
                        this.copy();
                    }
                    else if (e.Control && (e.KeyCode == Keys.F))
                    {
                        this.m_oFindDialog.Show(this);
                    }
                    else if ((e.KeyCode == Keys.F3) && (this.m_sFindString.CompareTo("") != 0))
                    {
                        // F3 repeats the last search from the current selection, after Ctrl+F has
                        // stored a non-empty string.
                        this.m_oFindDialog_OnFindClick(this.m_sFindString);
                    }
                    else if (e.KeyCode == Keys.T)
                    {
                        this.searchTagRows();
                    }
                }
                catch (Exception exception)
                {
                    DebugView.Debug.println(exception.ToString());
                }
            }
        }

        private void lvEvent_MouseDown(object sender, MouseEventArgs e)
        {
            // Only left clicks inside the first (icon) column act; a click there toggles a row's
            // tag.
            if ((e.Button == MouseButtons.Left) && (this.lvEvent.Columns[0].Width > e.X))
            {
                ListViewItem itemAt = this.lvEvent.GetItemAt(e.X, e.Y);
                // Any row whose image is not 0 (none, or image 1) becomes tagged with image 0 and
                // a maroon background; clicking a tagged row clears it back to no image and black.
                if (((itemAt != null) && (itemAt.ImageIndex != 0)))
                {
                    itemAt.ImageIndex = 0;
                    itemAt.BackColor = Color.Maroon;
                }
                else if ((itemAt != null))
                {
                    itemAt.ImageIndex = -1;
                    ((ListViewItem)itemAt).BackColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Searches the Description subitem (index 5) for sText, starting one row after the first
        /// selected row and wrapping to the top. For example, with 10 rows and row 7 selected, rows
        /// 8 and 9 are checked, then rows 0 to 7.
        /// </summary>
        private void m_oFindDialog_OnFindClick(string sText)
        {
            this.m_sFindString = sText;
            lvEvent.Focus();

            int scol = 0;
            if (lvEvent.SelectedItems.Count > 0)
                scol = lvEvent.SelectedItems[0].Index + 1;

            try
            {
                // Deselects the tracked row; the empty catch covers an index that is no longer
                // valid after rows were cleared.
                lvEvent.Items[m_nCurrentSelectedIndex].Selected = false;
            }
            catch (Exception) { }

            bool found = false;
            try
            {
                for (int row = scol; row < lvEvent.Items.Count; row++)
                {
                    ListViewItem item = lvEvent.Items[row];
                    // IndexOf without a comparison argument is case-sensitive, so "Error" does not
                    // match "error".
                    if (item.SubItems[5].Text.IndexOf(sText) != -1)
                    {
                        this.m_nCurrentSelectedIndex = row;
                        item.Selected = true;
                        item.EnsureVisible();
                        found = true;
                        break;
                    }
                }

                // restard at the start.
                if (!found && scol != 0)
                {
                    // The wrap pass runs up to and including the row that was selected, so a
                    // single match elsewhere is still found, and the selected row itself is found
                    // when it is the only match.
                    for (int row = 0; row < scol; row++)
                    {
                        ListViewItem item = lvEvent.Items[row];
                        if (item.SubItems[5].Text.IndexOf(sText) != -1)
                        {
                            m_nCurrentSelectedIndex = row;
                            item.Selected = true;
                            item.EnsureVisible();
                            found = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
            }

            if (!found)
            {
                // The message box is owned by the find dialog so that it appears over that dialog.
                MessageBox.Show(m_oFindDialog, "Cannot find string \"" + sText + "\"", "Find", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }                 
        }

        private void miDisableAllTag_Click(object sender, EventArgs e)
        {
            // The lock is taken per row rather than around the loop, and each row's failure is
            // swallowed so that one bad row does not stop the rest.
            for (int i = 0; i < lvEvent.Items.Count; i++)
            {
                lock (lvEvent)
                {
                    try
                    {
                        ListViewItem item = (ListViewItem)lvEvent.Items[i];
                        item.ImageIndex = -1;
                        item.BackColor = Color.Black;
                    }
                    catch (Exception) { }
                }
            }

            lvEvent.Refresh();
        }

        public void RemoveFaultMonitoringFrm()
        {
            this.m_oFaultMonitoringFrm = null;
        }

        /// <summary>
        /// Removes the first device element whose ip matches and saves the document to
        /// Common.EVENT_SOURCE_FILENAME at once; when no device matches, nothing is saved.
        /// </summary>
        public void RemoveXmlDevice(string sCmIp)
        {
            try
            {
                XmlNodeList list = this.m_oEmDocument.GetElementsByTagName("device");
                if (list.Count > 0)
                {
                    foreach (XmlNode node in list)
                    {
                        if (((XmlAttribute)node.Attributes.GetNamedItem("ip")).Value.CompareTo(sCmIp) == 0)
                        {
                            // Clears the node's attributes and children before detaching it from
                            // its parent.
                            node.RemoveAll();
                            XmlNode parentNode = node.ParentNode;
                            if (parentNode != null)
                            {
                                parentNode.RemoveChild(node);
                            }
                            this.m_oEmDocument.Save(Common.EVENT_SOURCE_FILENAME);
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Sends a "no logging host" command to every device in the event-source document that
        /// appears in the parent's CM server hash and whose server reports connected, then sends a
        /// write command. Per-device errors are logged and the loop moves on; the wait cursor is
        /// restored in the finally block.
        /// </summary>
        private void removeCurrentAllCmLogging()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                Hashtable hashtable = this.m_oParent.getCmServerNodeHash();
                ArrayList selectedDeviceList = this.GetSelectedDeviceList();
                for (int i = 0; i < selectedDeviceList.Count; i++)
                {
                    XmlNode node = (XmlNode)selectedDeviceList[i];
                    if (node != null)
                    {
                        XmlAttribute ipAttribute = (XmlAttribute)node.Attributes.GetNamedItem("ip");
                        XmlAttribute portAttribute = (XmlAttribute)node.Attributes.GetNamedItem("port");
                        XmlAttribute httpIdAttribute = (XmlAttribute)node.Attributes.GetNamedItem("http.id");
                        XmlAttribute httpPwdAttribute = (XmlAttribute)node.Attributes.GetNamedItem("http.pwd");
                        XmlAttribute httpAuthAttribute = (XmlAttribute)node.Attributes.GetNamedItem("http.auth");
                        // Defaults apply when attributes are missing; authentication is turned off
                        // only when http.auth is exactly "FALSE".
                        bool authenticaion = true;
                        string httpd_id = "root";
                        string httpd_pwd = "<device-password>";
                        if ((httpAuthAttribute != null) && (httpAuthAttribute.Value.CompareTo("FALSE") == 0))
                        {
                            authenticaion = false;
                        }
                        if (httpIdAttribute != null)
                        {
                            httpd_id = httpIdAttribute.Value;
                        }
                        if (httpPwdAttribute != null)
                        {
                            httpd_pwd = httpPwdAttribute.Value;
                        }
                        CSocketMgr mgr = null;
                        try
                        {
                            // Devices that are not known to the parent or not connected are
                            // skipped, so no socket is opened for them.
                            if (hashtable.ContainsKey(ipAttribute.Value))
                            {
                                MenuNode serverNode = (MenuNode)hashtable[ipAttribute.Value];
                                if (((DServer)serverNode.DS).IsConnected())
                                {
                                    mgr = new CSocketMgr(ipAttribute.Value, int.Parse(portAttribute.Value), 0x400, 0xbb8, authenticaion, httpd_id, httpd_pwd);
                					string host = Common.GetLocalHost();

                        			// The local address type picks the command path: an IPv6
                        			// address uses the ipv6 form, and anything else uses the ip
                        			// form with the same host and event port.
                        			if(Common.IsValidIPAddress(host) == Common.IP_IPv6)
                        			{
                        				DebugView.Debug.println("logging remove => /configure/no/logging/host/server/ipv6/" + host + "/" + Common.SMM_EVENT_PORT);
                                        mgr.SendTcpCli("/configure/no/logging/host/server/ipv6/" + host + "/" + Common.SMM_EVENT_PORT);
                        			}
                        			else
                        			{
                        				DebugView.Debug.println("logging remove => /configure/no/logging/host/server/ip/" + host + "/" + Common.SMM_EVENT_PORT);
                                        mgr.SendTcpCli("/configure/no/logging/host/server/ip/" + host + "/" + Common.SMM_EVENT_PORT);
                        			}

                                }
                            }
                        }
                        catch (Exception e)
                        {
                            DebugView.Debug.println(e.ToString());
                        }
                        finally
                        {
                            if (mgr != null)
                            {
                                try
                                {
                                    // The write command is attempted whenever a connection was
                                    // made, even if the removal command failed, and its own
                                    // failure is ignored so that Dispose still runs.
                                    mgr.SendTcpCli("/configure/write/");
                                }
                                catch (Exception) { }
                                mgr.Dispose();
                                mgr = null;
                            }
                        }
                    }
                }
            }
            catch (Exception exception2)
            {
                DebugView.Debug.println(exception2.ToString());
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Scrolls to the next tagged row (image 0) after m_nCurrentTagIndex, wrapping to the top;
        /// it moves the view only and does not select. For example, with 5 rows and
        /// m_nCurrentTagIndex 4, the check 5 &gt; 5 fails, so the search restarts at row 0.
        /// </summary>
        private void searchTagRows()
        {
            try
            {
                int scol = 0;
                if (this.lvEvent.Items.Count > (m_nCurrentTagIndex + 1))
                {
                    scol = m_nCurrentTagIndex + 1;
                }

                bool found = false;
                for (int row = scol; row < lvEvent.Items.Count; row++)
                {
                    ListViewItem item = (ListViewItem)this.lvEvent.Items[row];
                    if (item.ImageIndex == 0)
                    {
                        m_nCurrentTagIndex = row;
                        item.EnsureVisible();
                        found = true;
                        break;
                    }
                }

                // The wrap pass includes the current tag row, so a single tagged row is found
                // again on each call.
                if (!found && scol != 0)
                {
                    for (int row = 0; row < scol; row++)
                    {
                        ListViewItem item = (ListViewItem)this.lvEvent.Items[row];
                        if (item.ImageIndex == 0)
                        {
                            m_nCurrentTagIndex = row;
                            item.EnsureVisible();
                            found = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
            }
        }

        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.m_oFindDialog.Show(this);
        }

        /// <summary>
        /// Starting only sets the flag and leaves the blinking to tFault_Tick; stopping also forces
        /// the off icon visible, so the blink never halts on the on icon.
        /// </summary>
        public void SetFaultTimerStatus(bool bRunning)
        {
            if (bRunning)
            {
                if (!this.IsFaultAnimation)
                {
                    this.IsFaultAnimation = true;
                }
            }
            else if (this.IsFaultAnimation)
            {
                this.IsFaultAnimation = false;
                this.btnFaultOff.Visible = true;
                this.btnFaultOn.Visible = false;
            }
        }


        /// <summary>
        /// Registers this host as a logging target on one CM device at the event port, picking the
        /// ipv6 or ip form from the local address; auth is off only for "FALSE". Errors are logged
        /// and not rethrown, the connection is always disposed, and unlike removal no write command
        /// follows.
        /// </summary>
        public void AppendCurrentCmLoggingHost(string sCmHost, int nCmPort, string sHttpId, string sHttpPwd, string sHttpAuth)
        {
            CSocketMgr mgr = null;
            try
            {
                bool authenticaion = true;
                if (sHttpAuth.CompareTo("FALSE") == 0)
                {
                    authenticaion = false;
                }
                mgr = new CSocketMgr(sCmHost, nCmPort, 0x400, 0xbb8, authenticaion, sHttpId, sHttpPwd);
                string host = Common.GetLocalHost();
                if (Common.IsValidIPAddress(host) == Common.IP_IPv6)
                {
                    mgr.SendTcpCli("/configure/logging/host/server/ipv6/" + host + "/" + Common.SMM_EVENT_PORT);
                }
                else
                {
                    mgr.SendTcpCli("/configure/logging/host/server/ip/" + host + "/" + Common.SMM_EVENT_PORT);
                }
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
            }
            finally
            {
                if (mgr != null)
                {
                    mgr.Dispose();
                    mgr = null;
                }
            }
        }

        /// <summary>
        /// Runs every 500 ms on the UI thread. While animating it swaps which fault icon is
        /// visible, and when Common.ALARM is set it constructs an AlarmPlay on the first tick and
        /// then whenever the counter passes 120. For example, it plays on tick 1, the counter
        /// climbs to 121 by tick 121, and it plays again on tick 122.
        /// </summary>
        private void tFault_Tick(object sender, EventArgs e)
        {
            if (this.IsFaultAnimation)
            {
                try
                {
                    lock (this)
                    {
                        if (this.btnFaultOff.Visible)
                        {
                            this.btnFaultOff.Visible = false;
                            this.btnFaultOn.Visible = true;
                        }
                        else
                        {
                            this.btnFaultOff.Visible = true;
                            this.btnFaultOn.Visible = false;
                        }
                    }
                    if (Common.ALARM)
                    {
                        if ((this.m_nAlarmCount == 0) || (this.m_nAlarmCount > 120))
                        {
                            AlarmPlay play = new AlarmPlay();
                            this.m_nAlarmCount = 0;
                        }
                        this.m_nAlarmCount++;
                    }
                }
                catch (Exception exception)
                {
                    DebugView.Debug.println(exception.ToString());
                }
            }
            else
            {
                // Resetting while idle makes the next animation start with an immediate alarm.
                this.m_nAlarmCount = 0;
            }
        }

        /// <summary>
        /// Brings the event-source document into line with a server node's default CM connections:
        /// for each connection, a device with the same ip gets its port updated, and one is added
        /// when none matches. The document is changed in memory only; saving is left to the caller.
        /// </summary>
        public void updateEventSource(MenuNode oServerNode)
        {
            try
            {
                ConnectInfo[] defCmConnectInfos = CmDataFactory.getDefCmConnectInfos(oServerNode);
                // The list returned by GetElementsByTagName is live, so devices added in earlier
                // iterations are seen by later ones and a repeated host does not create a second
                // device.
                XmlNodeList list = this.m_oEmDocument.GetElementsByTagName("device");
                for (int i = 0; i < defCmConnectInfos.Length; i++)
                {
                    ConnectInfo info = defCmConnectInfos[i];
                    bool found = false;
                    if (list.Count > 0)
                    {
                        IEnumerator enumerator = list.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            XmlNode current = (XmlNode)enumerator.Current;
                            XmlAttribute ipAttribute = (XmlAttribute)current.Attributes.GetNamedItem("ip");
                            if (ipAttribute.Value.CompareTo(info.Host) == 0)
                            {
                                XmlAttribute portAttribute = (XmlAttribute)current.Attributes.GetNamedItem("port");
                                XmlAttribute httpIdAttribute = (XmlAttribute)current.Attributes.GetNamedItem("http.id");
                                XmlAttribute httpPwdAttribute = (XmlAttribute)current.Attributes.GetNamedItem("http.pwd");
                                XmlAttribute httpAuthAttribute = (XmlAttribute)current.Attributes.GetNamedItem("http.auth");
                                portAttribute.Value = info.HttpPort.ToString();
                                // Credentials are overwritten only when all three http attributes
                                // already exist; otherwise the port alone is updated.
                                if (((httpIdAttribute != null) && (httpPwdAttribute != null)) && (httpAuthAttribute != null))
                                {
                                    httpIdAttribute.Value = info.HttpId;
                                    httpPwdAttribute.Value = info.HttpPassword;
                                    httpAuthAttribute.Value = info.HttpAuthString;
                                }
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found)
                    {
                        this.CreateXmlDeviceNode(this.m_oEmDocument, info.Host, info.HttpPort.ToString(), info.HttpId, info.HttpPassword, info.HttpAuthString);
                    }
                }
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
                // Logged and then rethrown, so the caller sees the failure after earlier
                // connections may already have changed the document.
                throw exception;
            }
        }
    }
}
