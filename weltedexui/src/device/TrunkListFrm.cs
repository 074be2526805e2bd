/*
 * Shows the trunk gateways, H.323 gatekeepers and SIP proxy servers of one server node in a list
 * view, and runs add, delete, reset, telnet, properties and call statistics actions on them from a
 * context menu. LoadTrunkList reads terminals and devices from the node's directory and joins them
 * through the terminal reference. It stores one MnmItem per device, and the menu handlers later
 * read back each item's Type and Entry. The server node is the shared state: its DServer gives the
 * user level to levelControl and the directory connection for every search and write here, and the
 * same node is passed to the property forms, the device factory and the statistics launcher. The
 * constructor does not fill the list, so LoadTrunkList must be called, from Refresh or by an
 * outside caller, before the menu has rows to act on. Directory failures while loading, deleting
 * or opening properties end in TimeoutRestart on the node, while errors during the row fill are
 * only logged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.share;

namespace weltedex.ui.device
{
    /// <summary>
    /// TrunkList 에 대한 요약 설명입니다.
    /// </summary>
    public class TrunkListFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
    {
        MainFrm m_oFrame;

        /// <summary>
        /// ServerNode
        /// </summary>
        weltedex.share.MenuNode m_oServerNode;

        /// <summary>
        /// Column that SortListByName sorts by in its first pass. It starts at 0, the Device Name
        /// column, and the column-click handler does not change it.
        /// </summary>
        int m_nSortColumn = 0;
        /// <summary>
        /// Sort direction last applied, shared by lvTrunk_ColumnClick and SortListByName. It starts
        /// as SortOrder.None, the enum's default value, which both methods handle in the same case
        /// as Ascending.
        /// </summary>
        SortOrder m_oSorting;

        /// <summary>
        /// These headers are declared in a different order from the one shown on screen. The
        /// AddRange call in InitializeComponent sets each column's position, and the row builder in
        /// LoadTrunkList relies on that order.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chDeviceName;
        private System.Windows.Forms.ColumnHeader chModelName;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chIPAddress;
        private System.Windows.Forms.ColumnHeader chDescription;
        /// <summary>
        /// The list view is the only child control. Every handler that casts a selected or
        /// hit-tested item to MnmItem depends on rows being added as MnmItem.
        /// </summary>
        private weltedex.share.control.CListView lvTrunk;

        /// <summary>
        /// Context menu attached to lvTrunk. levelControl hides some of its items once, and
        /// lvTrunk_MouseDown enables or disables items on each right-button press.
        /// </summary>
        private System.Windows.Forms.ContextMenu cmTrunk;
        private System.Windows.Forms.MenuItem miAddTrunk;
        private System.Windows.Forms.MenuItem miDelete;
        /// <summary>
        /// miSplit, menuItem2, menuItem5 and menuItem8 have "-" as their text, so they show as
        /// divider lines and carry no click handler.
        /// </summary>
        private System.Windows.Forms.MenuItem miSplit;
        private System.Windows.Forms.MenuItem miRefresh;
        private System.Windows.Forms.MenuItem miProperties;
        private System.Windows.Forms.MenuItem miAddGk;
        private System.Windows.Forms.MenuItem miAddPs;
        /// <summary>
        /// Holds the three row icons loaded from the form's resource stream. Their positions 0, 1
        /// and 2 are the image indexes that LoadTrunkList assigns.
        /// </summary>
        private System.Windows.Forms.ImageList imageListTrunk;
        private System.Windows.Forms.MenuItem miTelnet;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.ColumnHeader chDevicePool;
        private System.Windows.Forms.MenuItem miReset;
        private System.Windows.Forms.ColumnHeader chCallManager;
        /// <summary>
        /// Parent of the statistics submenu. It has no handler of its own, and disabling it in the
        /// empty-area branch of lvTrunk_MouseDown greys out all six entries beneath it at once.
        /// </summary>
        private MenuItem miCallStatistics;
        private MenuItem miCallUsageInbound;
        private MenuItem miCallUsageOutbound;
        private MenuItem menuItem5;
        private MenuItem miNumberOfCallInbound;
        private MenuItem miNumberOfCallOutbound;
        private MenuItem menuItem8;
        private MenuItem miInCompletionCallInbound;
        private MenuItem miInCompletionCallOutbound;
        /// <summary>
        /// Container created first in InitializeComponent. The image list is registered with it, so
        /// Dispose releases the image list through it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Both fields must be set before levelControl runs, because it reads m_oServerNode.DS.
        /// levelControl must also run after InitializeComponent, because the menu items it hides
        /// are created there. A null server node therefore throws during construction.
        /// </summary>
        public TrunkListFrm(MainFrm oFrame, weltedex.share.MenuNode oServerNode)
        {
            m_oFrame = oFrame;
            m_oServerNode = oServerNode;

            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

            initComponent();
            levelControl();
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call. When disposing is
            // false, only the base class cleanup below runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrunkListFrm));
            this.lvTrunk = new weltedex.share.control.CListView();
            this.chDeviceName = new System.Windows.Forms.ColumnHeader();
            this.chModelName = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chIPAddress = new System.Windows.Forms.ColumnHeader();
            this.chDevicePool = new System.Windows.Forms.ColumnHeader();
            this.chCallManager = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmTrunk = new System.Windows.Forms.ContextMenu();
            this.miAddTrunk = new System.Windows.Forms.MenuItem();
            this.miAddGk = new System.Windows.Forms.MenuItem();
            this.miAddPs = new System.Windows.Forms.MenuItem();
            this.miDelete = new System.Windows.Forms.MenuItem();
            this.miSplit = new System.Windows.Forms.MenuItem();
            this.miTelnet = new System.Windows.Forms.MenuItem();
            this.miReset = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.imageListTrunk = new System.Windows.Forms.ImageList(this.components);
            this.miCallStatistics = new System.Windows.Forms.MenuItem();
            this.miCallUsageInbound = new System.Windows.Forms.MenuItem();
            this.miCallUsageOutbound = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.miNumberOfCallInbound = new System.Windows.Forms.MenuItem();
            this.miNumberOfCallOutbound = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.miInCompletionCallInbound = new System.Windows.Forms.MenuItem();
            this.miInCompletionCallOutbound = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lvTrunk
            // 
            this.lvTrunk.AllowDrop = true;
            this.lvTrunk.BackColor = System.Drawing.SystemColors.Window;
            this.lvTrunk.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvTrunk.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDeviceName,
            this.chModelName,
            this.chStatus,
            this.chIPAddress,
            this.chDevicePool,
            this.chCallManager,
            this.chDescription});
            this.lvTrunk.ContextMenu = this.cmTrunk;
            this.lvTrunk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTrunk.FullRowSelect = true;
            this.lvTrunk.GridLines = true;
            this.lvTrunk.Location = new System.Drawing.Point(0, 0);
            this.lvTrunk.Name = "lvTrunk";
            this.lvTrunk.Size = new System.Drawing.Size(744, 429);
            this.lvTrunk.SmallImageList = this.imageListTrunk;
            this.lvTrunk.TabIndex = 4;
            this.lvTrunk.UseCompatibleStateImageBehavior = false;
            this.lvTrunk.View = System.Windows.Forms.View.Details;
            this.lvTrunk.DoubleClick += new System.EventHandler(this.miProperties_Click);
            this.lvTrunk.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTrunk_ColumnClick);
            this.lvTrunk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTrunk_MouseDown);
            // 
            // chDeviceName
            // 
            this.chDeviceName.Text = "Device Name";
            this.chDeviceName.Width = 110;
            // 
            // chModelName
            // 
            this.chModelName.Text = "Model";
            this.chModelName.Width = 86;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 85;
            // 
            // chIPAddress
            // 
            this.chIPAddress.Text = "IP Address";
            this.chIPAddress.Width = 100;
            // 
            // chDevicePool
            // 
            this.chDevicePool.Text = "Device Pool";
            this.chDevicePool.Width = 90;
            // 
            // chCallManager
            // 
            this.chCallManager.Text = "Call Manager";
            this.chCallManager.Width = 95;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 150;
            // 
            // cmTrunk
            // 
            this.cmTrunk.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddTrunk,
            this.miAddGk,
            this.miAddPs,
            this.miDelete,
            this.miSplit,
            this.miTelnet,
            this.miReset,
            this.miRefresh,
            this.menuItem2,
            this.miCallStatistics,
            this.miProperties});
            // 
            // miAddTrunk
            // 
            this.miAddTrunk.Index = 0;
            this.miAddTrunk.Text = "Add Trunk Gateway";
            this.miAddTrunk.Click += new System.EventHandler(this.miAddTrunk_Click);
            // 
            // miAddGk
            // 
            this.miAddGk.Index = 1;
            this.miAddGk.Text = "Add H.323 Gatekeeper";
            this.miAddGk.Click += new System.EventHandler(this.miAddGk_Click);
            // 
            // miAddPs
            // 
            this.miAddPs.Index = 2;
            this.miAddPs.Text = "Add SIP Proxy Server";
            this.miAddPs.Click += new System.EventHandler(this.miAddPs_Click);
            // 
            // miDelete
            // 
            this.miDelete.Index = 3;
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // miSplit
            // 
            this.miSplit.Index = 4;
            this.miSplit.Text = "-";
            // 
            // miTelnet
            // 
            this.miTelnet.Index = 5;
            this.miTelnet.Text = "Telnet";
            this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
            // 
            // miReset
            // 
            this.miReset.Index = 6;
            this.miReset.Text = "Reset";
            this.miReset.Click += new System.EventHandler(this.miReset_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 7;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 8;
            this.menuItem2.Text = "-";
            // 
            // miProperties
            // 
            this.miProperties.Index = 10;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // imageListTrunk
            // 
            this.imageListTrunk.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTrunk.ImageStream")));
            this.imageListTrunk.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTrunk.Images.SetKeyName(0, "");
            this.imageListTrunk.Images.SetKeyName(1, "");
            this.imageListTrunk.Images.SetKeyName(2, "");
            // 
            // miCallStatistics
            // 
            this.miCallStatistics.Index = 9;
            this.miCallStatistics.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miCallUsageInbound,
            this.miCallUsageOutbound,
            this.menuItem5,
            this.miNumberOfCallInbound,
            this.miNumberOfCallOutbound,
            this.menuItem8,
            this.miInCompletionCallInbound,
            this.miInCompletionCallOutbound});
            this.miCallStatistics.Text = "Call Statistics";
            // 
            // miCallUsageInbound
            // 
            this.miCallUsageInbound.Index = 0;
            this.miCallUsageInbound.Text = "Call Usage - Inbound";
            this.miCallUsageInbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
            // 
            // miCallUsageOutbound
            // 
            this.miCallUsageOutbound.Index = 1;
            this.miCallUsageOutbound.Text = "Call Usage - Outbound";
            this.miCallUsageOutbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 2;
            this.menuItem5.Text = "-";
            // 
            // miNumberOfCallInbound
            // 
            this.miNumberOfCallInbound.Index = 3;
            this.miNumberOfCallInbound.Text = "Number of Call - Inbound";
            this.miNumberOfCallInbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
            // 
            // miNumberOfCallOutbound
            // 
            this.miNumberOfCallOutbound.Index = 4;
            this.miNumberOfCallOutbound.Text = "Number of Call - Outbound";
            this.miNumberOfCallOutbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 5;
            this.menuItem8.Text = "-";
            // 
            // miInCompletionCallInbound
            // 
            this.miInCompletionCallInbound.Index = 6;
            this.miInCompletionCallInbound.Text = "InCompletion Call - Inbound";
            this.miInCompletionCallInbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
            // 
            // miInCompletionCallOutbound
            // 
            this.miInCompletionCallOutbound.Index = 7;
            this.miInCompletionCallOutbound.Text = "InCompletion Call - Ooutbound";
            this.miInCompletionCallOutbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
            // 
            // TrunkListFrm
            // 
            this.ClientSize = new System.Drawing.Size(744, 429);
            this.Controls.Add(this.lvTrunk);
            this.Controls.SetChildIndex(this.lvTrunk, 0);
            this.Name = "TrunkListFrm";
            this.Text = "Trunks";
            this.ResumeLayout(false);

        }
        #endregion
        #region User Method
        /// <summary>
        /// 초기화.
        /// </summary>
        private void initComponent()
        {
            // Title 정보 설정.
            this.Text = "Trunks";
        }

        /// <summary>
        /// Monitor-level users cannot add, delete or reset. Telnet, properties and statistics stay
        /// available to them.
        /// </summary>
        public void levelControl()
        {
            // The level is read from the node's DServer. Setting Visible rather than Enabled
            // matters here: lvTrunk_MouseDown sets Enabled to true on every item but never touches
            // Visible, so the hidden items stay gone for monitor users.
            if (((weltedex.comm.DServer)m_oServerNode.DS).Level == weltedex.comm.UserLevel.ulMonitor)
            {
                miAddGk.Visible = false;
                miAddPs.Visible = false;
                miAddTrunk.Visible = false;
                miDelete.Visible = false;
                miReset.Visible = false;
            }
        }

        /// <summary>
        /// 폼이 닫힐때, 호출됨.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrunkListFrm_Closed(object sender, System.EventArgs e)
        {
            // This unregisters the form from the server node, so the node does not keep handing
            // back a closed list.
            if (m_oServerNode != null)
            {
                ((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveTrunkListFrm() ;
            }
        }

        /// <summary>
        /// Gets trunk list .
        /// </summary>
        public void LoadTrunkList()
        {
            // The three directory lookups below run before the list is touched. If any of them
            // throws, the outer catch runs and the rows from the last load stay on screen.
            try
            {
                // Index of terminal entries keyed by DN. It is filled from the search below and
                // read once per device.
                Hashtable clsTableTrunk = new Hashtable();
                // Maps a device pool id to an object whose ToString is the pool name shown in the
                // Device Pool column.
                Hashtable oDpTable = weltedex.comm.Common.GetDevicePoolList(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);
                // Maps a call server id, as stored in a terminal's cmatRegCM, to the value shown
                // in the Call Manager column.
                Hashtable oTable = weltedex.comm.Common.GetAllCmTerminalList(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);

                // Terminal types 9, 1 and 10 are fetched once and indexed by DN. Each device is
                // then joined to its terminal through the terminal reference attribute, so there
                // is no query per device.
                string sCondition = "(&(objectClass=cmocTerminal)(|(cmatTerminalT="
                    + 9 + ")(cmatTerminalT="
                    + 1 + ")(cmatTerminalT="
                    + 10 + ")))";
                // The filter is an AND of the terminal object class with an OR of the three
                // terminal type values, searched under the trunk terminal path.
                ArrayList oTerminalList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(sCondition, weltedex.comm.Common.PATH_TRUNK_TERMINAL);

                int i = 0;
                for (i = 0; i < oTerminalList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)oTerminalList[i];
                    // Hashtable.Add throws on a duplicate DN. That would abort the whole load
                    // through the outer catch and trigger a restart of the server connection.
                    clsTableTrunk.Add(oEntry.getDn(), oEntry);
                }

                // The device filter has the same shape but uses the three model constants, so only
                // gatekeeper, proxy server and trunk devices become rows.
                sCondition = "(&(objectClass=cmocDevice)(|(apatModelT="
                    + weltedex.comm.Common.AP_MODEL_PROXY_SERVER + ")(apatModelT="
                    + weltedex.comm.Common.AP_MODEL_GATE_KEEPER + ")(apatModelT="
                    + weltedex.comm.Common.AP_MODEL_TRUNK + ")))";

                // searchAllDirectory runs under the devices path. Each entry it returns becomes
                // one row, in the order returned, unless the fill loop stops early.
                ArrayList oDeviceList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sCondition, weltedex.comm.Common.PATH_DEVICES);

                // Errors while filling the list are only logged, so the view may be left partly
                // filled. Errors in the directory queries above fall through to the outer catch,
                // which restarts the server connection.
                try
                {
                    // Clearing here, after every lookup has succeeded, makes Refresh replace the
                    // rows instead of appending to them. A throw later in the loop leaves only the
                    // rows added so far.
                    lvTrunk.Items.Clear();

                    string sIPAddress = "";
                    string sCmId = "";
                    string sDpId = "";
                    string sCmName = "";
                    for (i = 0; i < oDeviceList.Count; i++)
                    {
                        weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)oDeviceList[i];
                        // The status starts at 100 and stays there when the device has no terminal
                        // or no state attribute. 101 overrides everything when the terminal is
                        // disabled. Both values are turned into text by GetTerminalStateString.
                        int nStatus = 100;

                        // These strings are declared outside the loop, so they are reset for each
                        // device. Without this, a device with no terminal would show the previous
                        // device's IP and call server. sDpId needs no reset because it is assigned
                        // right before its only read.
                        sIPAddress = "";
                        sCmName = "";
                        sCmId = "";

                        // The model type is only read when a terminal is found. Devices without
                        // one keep type 0, get the default icon, and are ignored by the delete and
                        // properties handlers.
                        int nModelType = 0 ;

                        // clsTableTrunk is a Hashtable, so a reference to a DN that the terminal
                        // search did not return gives null instead of throwing. Such a device is
                        // shown with status 100 and empty IP and call server cells.
                        weltedex.ldap.CLdapEntry oChildEntry = (weltedex.ldap.CLdapEntry)clsTableTrunk[((weltedex.ldap.CAttribute)oEntry.Attributes[weltedex.comm.Common.ATTRIBUTE_TERMINAL_REF]).Value];
                        if (oChildEntry != null)
                        {
                            // The model type comes from the device entry, not the terminal.
                            // Int32.Parse throws on a non-numeric value, which ends the fill
                            // through the inner catch and leaves the remaining devices out of the
                            // list.
                            nModelType = Int32.Parse(((weltedex.ldap.CAttribute)oEntry.Attributes["apatModelT"]).Value);
                            if (oChildEntry.Attributes.ContainsKey("cmatRegT"))
                            {
                                // cmatRegT chooses between the two IP rules below. When the
                                // terminal has no cmatRegT, both rules are skipped and the IP
                                // stays empty, even for a trunk gateway.
                                int nRegister = Int32.Parse(((weltedex.ldap.CAttribute)oChildEntry.Attributes["cmatRegT"]).Value);

                                // For cmatRegT 2, an address is shown only when the state is 1. In
                                // the other branch a trunk gateway shows its user-entered IP
                                // whatever its state.
                                if (nRegister == 2)
                                {
                                    if (oChildEntry.Attributes.ContainsKey("cmatTerminalState"))
                                    {
                                        // For example, a terminal with cmatRegT 2, state 1 and a
                                        // cmatUserInputIp value shows that value. The same
                                        // terminal with state 3 keeps the empty IP set at the top
                                        // of the loop.
                                        nStatus = Int32.Parse(((weltedex.ldap.CAttribute)oChildEntry.Attributes["cmatTerminalState"]).Value);
                                        if (nStatus == 1)
                                        {
                                            if (oChildEntry.Attributes.ContainsKey("cmatUserInputIp"))
                                            {
                                                sIPAddress = ((weltedex.ldap.CAttribute)oChildEntry.Attributes["cmatUserInputIp"]).Value;
                                            }
                                        }
                                        else if (nStatus == 2)
                                        {
                                            sIPAddress = "";
                                        }
                                    }
                                    else
                                    {
                                        sIPAddress = "";
                                    }
                                }
                                else
                                {
                                    if (oChildEntry.Attributes.ContainsKey("cmatTerminalState") == true)
                                    {
                                        // Without a cmatTerminalState attribute, nStatus keeps
                                        // 100, so the state-1 test below fails and only the trunk
                                        // gateway rule can still fill the IP.
                                        nStatus = Int32.Parse(((weltedex.ldap.CAttribute)oChildEntry.Attributes["cmatTerminalState"]).Value);
                                    }

                                    if (nStatus == 1)
                                    {
                                        if (oChildEntry.Attributes.ContainsKey("cmatUserInputIp") == true )
                                        {
                                            sIPAddress = ((weltedex.ldap.CAttribute)oChildEntry.Attributes["cmatUserInputIp"]).Value;
                                        }
                                    }

                                    if (nModelType == weltedex.comm.Common.AP_MODEL_TRUNK)
                                    {
                                        if (oChildEntry.Attributes.ContainsKey("cmatUserInputIp") == true)
                                        {
                                            sIPAddress = ((weltedex.ldap.CAttribute)oChildEntry.Attributes["cmatUserInputIp"]).Value;

                                        }
                                    }
                                }

                            }

                            // CompareTo is case-sensitive, so only the exact text FALSE marks the
                            // terminal disabled. The 101 override is applied after the IP has been
                            // chosen, so a disabled terminal can still show an address.
                            if (oChildEntry.Attributes.ContainsKey("cmatIsEnable"))
                            {
                                if (((weltedex.ldap.CAttribute)oChildEntry.Attributes["cmatIsEnable"]).Value.CompareTo("FALSE") == 0)
                                    nStatus = 101;
                            }

                            // The call server is blank for state 2, and also when its id is not in
                            // the terminal table.
                            if (oChildEntry.Attributes.ContainsKey("cmatRegCM") && nStatus != 2)
                            {
                                // The disable override runs before this test. A disabled terminal
                                // whose state was 2 therefore has nStatus 101 by now and does show
                                // its call server.
                                sCmId = ((weltedex.ldap.CAttribute)oChildEntry.Attributes["cmatRegCM"]).Value;
                                if (oTable.ContainsKey(sCmId))
                                {
                                    sCmName = oTable[sCmId].ToString();
                                }
                            }
                        }

                        string sDescription = "" ;
                        // The description comes from the device entry and stays empty when the
                        // attribute is absent.
                        if (oEntry.Attributes.ContainsKey("description"))
                        {
                            sDescription = ((weltedex.ldap.CAttribute)oEntry.Attributes["description"]).Value;
                        }

                        string sType = "";
                        // Without an apatModel attribute the Model cell stays empty even for the
                        // three known types, because the fixed names are only chosen inside this
                        // test.
                        if (oEntry.Attributes.ContainsKey("apatModel"))
                        {

                            // sType is only set when the device has an apatModel attribute. The
                            // three known types use their fixed display name, and any other type
                            // falls back to the model entry's RDN value.
                            if (nModelType == weltedex.comm.Common.AP_MODEL_GATE_KEEPER || nModelType == weltedex.comm.Common.AP_MODEL_PROXY_SERVER || nModelType == weltedex.comm.Common.AP_MODEL_TRUNK )
                            {
                                sType = weltedex.comm.Common.GetModelTypeString ( nModelType );
                            }
                            else
                            {
                                string sModel = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatModel"]).Value;
                                sType = weltedex.comm.Common.GetParsedRdnValue(weltedex.comm.Common.GetRdnText(sModel));
                            }
                        }

                        string sDp = "";
                        if (oEntry.Attributes.ContainsKey("apatDevicePoolId"))
                        {
                            sDpId = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatDevicePoolId"]).Value;
                            if (oDpTable.ContainsKey(sDpId))
                            {
                                sDp = oDpTable[sDpId].ToString();
                            }
                            else
                            {
                                // A pool id that cannot be resolved is shown as "default". If the
                                // attribute is missing altogether, the cell stays empty.
                                sDp = "default";
                            }
                        }

                        // The column order must match the headers: name, model, status, IP, pool,
                        // call server, description. Telnet and the mouse handler read the IP from
                        // sub-item 3, and statistics read the name from sub-item 0.
                        MnmItem oItem = new MnmItem(new string[7] { ((weltedex.ldap.CAttribute)oEntry.Attributes["cn"]).Value,
                                                                                sType,
                                                                                weltedex.comm.Common.GetTerminalStateString ( nStatus ),
                                                                                sIPAddress,
                                                                                sDp,
                                                                                sCmName,
                                                                                sDescription
                        }, oEntry);
                        // Type is set after construction. miDelete_Click and miProperties_Click
                        // branch on it to pick a removal routine or a property form.
                        oItem.Type = nModelType;

                        // The image index follows imageListTrunk: 1 for a gatekeeper, 2 for a
                        // proxy server, and 0 for anything else, including trunk gateways.
                        if (oItem.Type == weltedex.comm.Common.AP_MODEL_GATE_KEEPER)
                            oItem.ImageIndex = 1 ;
                        else if (oItem.Type == weltedex.comm.Common.AP_MODEL_PROXY_SERVER)
                            oItem.ImageIndex = 2 ;
                        else
                            oItem.ImageIndex = 0 ;

                        lvTrunk.Items.Add(oItem);
                    }
                }
                catch (Exception e)
                {
                    // Only logged: errors raised while filling rows never reach the outer catch or
                    // its restart.
                    weltedex.debug.DebugView.Debug.println("Terminal Exception: " + e.ToString());
                }
            }
            catch (Exception e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
                // TimeoutRestart receives the node and the exception message after the full trace
                // has been logged.
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, e.Message);
            }
        }

        #endregion
        #region Event
        /// <summary>
        /// Each click flips the direction shared by all columns. Clicking a new column therefore
        /// continues the toggle rather than starting ascending. The first click sorts descending.
        /// </summary>
        private void lvTrunk_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Only this comparer receives the clicked column. m_nSortColumn is left unchanged, so
            // SortListByName keeps sorting by its own column while sharing the direction stored in
            // m_oSorting.
            weltedex.comm.ListViewItemComparer oComparer = new weltedex.comm.ListViewItemComparer(e.Column);
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    oComparer.SortingType = SortOrder.Descending;
                    this.lvTrunk.ListViewItemSorter = oComparer;
                    this.lvTrunk.Sort();
                    // The stored direction is the one now on screen, so the next click on any
                    // column reverses it. For example, clicking Status and then Model gives Status
                    // descending, then Model ascending.
                    m_oSorting = SortOrder.Descending;
                    break;

                case SortOrder.Descending:
                    oComparer.SortingType = SortOrder.Ascending;
                    this.lvTrunk.ListViewItemSorter = oComparer;
                    this.lvTrunk.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }

        }

        /// <summary>
        /// Adjusts the context menu for whatever is under the pointer when the right button is
        /// pressed. Other buttons leave the menu unchanged.
        /// </summary>
        private void lvTrunk_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //	오른쪽 마우스 버튼을 사용하여 메뉴 트립
            if (e.Button == MouseButtons.Right)
            {
                // GetItemAt returns null over empty space, and casting null to MnmItem is allowed,
                // so the null test below picks the branch.
                MnmItem lviItem = (MnmItem)lvTrunk.GetItemAt(e.X, e.Y);
                if (lviItem != null)
                {
                    // Every menu item is re-enabled first, because the empty-area branch below
                    // disables some of them and nothing else turns them back on.
                    for (int i = 0; i < cmTrunk.MenuItems.Count; i++)
                    {
                        cmTrunk.MenuItems[i].Enabled = true;
                    }

                    // Sub-item 3 is the IP column. An address made only of spaces counts as empty,
                    // so Telnet is disabled for it.
                    string sIpAddress = lviItem.SubItems[3].Text;
                    if (sIpAddress.Trim().Length > 0)
                    {
                        miTelnet.Enabled = true;
                    }
                    else
                    {
                        miTelnet.Enabled = false;
                    }

                    if (lviItem.Entry != null && lviItem.Entry.Attributes.ContainsKey("apatModelT"))
                    {
                        // apatModelT is read from the row's device entry, as in LoadTrunkList. For
                        // example, a row whose apatModelT is 7 gets Reset greyed out, while 5
                        // keeps it enabled.
                        int nModel = Int32.Parse(((weltedex.ldap.CAttribute)lviItem.Entry.Attributes["apatModelT"]).Value);
                        // Reset stays enabled only for model types 5 and 6. A device with no
                        // apatModelT keeps Reset enabled.
                        if (nModel != 5 && nModel != 6)
                        {
                            miReset.Enabled = false;
                        }
                    }
                }
                else
                {
                    // Over empty space, only the add items, Refresh and the dividers stay usable,
                    // because those need no selected row. levelControl may already have hidden
                    // some of them.
                    miDelete.Enabled = false;
                    miProperties.Enabled = false;
                    miTelnet.Enabled = false;
                    miReset.Enabled = false;
                    miCallStatistics.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens the trunk gateway form modally with no entry DN, unlike the three-argument call in
        /// miProperties_Click. This method does not reload the list after the dialog closes.
        /// </summary>
        public void AddTrunk()
        {
            try
            {
                // The finally block restores the default cursor whether the form opens, fails to
                // construct or throws while shown.
                this.Cursor = Cursors.WaitCursor;

                weltedex.ui.device.prop.TrunkGatewayPropertiesFrm oFrm = new weltedex.ui.device.prop.TrunkGatewayPropertiesFrm(null, m_oServerNode);
                oFrm.ShowDialog(this);
            }
            catch (Exception e)
            {
                // Errors are only shown to the user. Unlike the delete and properties handlers,
                // this does not restart the server connection.
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same pattern as AddTrunk, with the gatekeeper property form.
        /// </summary>
        public void AddGatekeeper()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                weltedex.ui.device.prop.GatekeeperPropertiesFrm oFrm = new weltedex.ui.device.prop.GatekeeperPropertiesFrm(null, m_oServerNode);
                oFrm.ShowDialog(this);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same pattern as AddTrunk, with the proxy server property form.
        /// </summary>
        public void AddProxyServer()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                weltedex.ui.device.prop.ProxyServerPropertiesFrm oFrm = new weltedex.ui.device.prop.ProxyServerPropertiesFrm(null, m_oServerNode);
                oFrm.ShowDialog(this);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The add handlers only forward to the public Add methods, so the same actions can also be
        /// called from outside the context menu.
        /// </summary>
        private void miAddTrunk_Click(object sender, EventArgs e)
        {
            AddTrunk();
        }

        private void miAddGk_Click(object sender, EventArgs e)
        {
            AddGatekeeper();
        }

        private void miAddPs_Click(object sender, EventArgs e)
        {
            AddProxyServer();
        }

        /// <summary>
        /// One confirmation covers every selected row.
        /// </summary>
        private void miDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to delete trunk?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Items are always taken from index 0, because removing an item from the list
                    // view also drops it from SelectedItems. If one removal throws, the loop
                    // stops, and the items still selected and not yet processed stay in the list
                    // and in the directory.
                    while( lvTrunk.SelectedItems.Count > 0)
                    {
                        MnmItem oItem = (MnmItem)(lvTrunk.SelectedItems[0]);

                        // Trunk gateways are removed by RemoveTrunk in this class. Gatekeepers and
                        // proxy servers go through DeviceFactory with the same node and device
                        // entry.
                        if (oItem.Type == weltedex.comm.Common.AP_MODEL_TRUNK)
                        {
                            RemoveTrunk(oItem.Entry);
                        }
                        else if (oItem.Type == weltedex.comm.Common.AP_MODEL_GATE_KEEPER)
                        {
                           weltedex.comm.DeviceFactory.RemoveGatekeeper(m_oServerNode, oItem.Entry);
                        }
                        else if (oItem.Type == weltedex.comm.Common.AP_MODEL_PROXY_SERVER)
                        {
                            weltedex.comm.DeviceFactory.RemoveProxyServer(m_oServerNode, oItem.Entry);
                        }
                        // An item whose type matches none of the three kinds is removed from the
                        // view only. Nothing is deleted from the directory for it.
                        lvTrunk.Items.Remove(oItem);
                    }
                }
                catch (Exception exc)
                {
                    weltedex.debug.DebugView.Debug.println(exc.ToString());
                    MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A failure on any row reports the message and then restarts the server
                    // connection. Rows removed before the failure are already gone from both the
                    // view and the directory.
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
                }
            }
        }

        /// <summary>
        /// Deletes a trunk gateway and cleans up every directory reference to its terminal tag
        /// before removing the terminal and the device entries themselves. Exceptions are rethrown,
        /// so a failure partway leaves the steps already done in place and the entries not yet
        /// deleted.
        /// </summary>
        private void RemoveTrunk(weltedex.ldap.CLdapEntry oEntry)
        {
            try
            {
                // Terminal (cmocTerminal) 삭제
                string sDn = ((weltedex.ldap.CAttribute)oEntry.Attributes[weltedex.comm.Common.ATTRIBUTE_TERMINAL_REF]).Value;

                // getProperty returns the terminal's attributes as a Hashtable keyed by attribute
                // name. A missing cmatTag gives null, so the next line throws and ends the delete
                // before anything is changed.
                Hashtable oTable = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.getProperty(sDn);
                // The terminal entry must carry cmatTag. Its value is the key that every later
                // step matches against route patterns and routing groups.
                string sTag = ((weltedex.ldap.CAttribute)oTable["cmatTag"]).Value;

                if (oTable.ContainsKey("cmatAddressId"))
                {
                    // cmatAddressId can hold several values. getValues returns all of them, and
                    // each one names a route pattern entry.
                    ArrayList oTerminalList = ((weltedex.ldap.CAttribute)oTable["cmatAddressId"]).getValues();
                    for (int i = 0; i < oTerminalList.Count; i++)
                    {
                        // Each address is handled in its own try, so a missing or unparsable route
                        // pattern entry is logged and the loop moves on to the next address id.
                        try
                        {
                            // The DN is built directly from the address id. For example, an id X
                            // gives cmatTag=X followed by a comma and PATH_ROUTE_PATTERN.
                            string tsDn = "cmatTag=" + oTerminalList[i] + "," + weltedex.comm.Common.PATH_ROUTE_PATTERN;
                            Hashtable trunkTable = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.getProperty(tsDn);

                            // Only addresses whose cmatAddressT is 1 are deleted. Any other type
                            // is left alone, because, as the comment below says, removing one
                            // still used by a distinctive annunciator terminal puts that processor
                            // into an error state.
                            int nType = 1;
                            // The initial 1 is always overwritten. A route entry without
                            // cmatAddressT gives null from the Hashtable, so this line throws and
                            // the catch below logs it, leaving that entry in place.
                            nType = Int32.Parse(((weltedex.ldap.CAttribute)trunkTable["cmatAddressT"]).Value);

                            if (nType == 1)
                            {
                                ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.deleteEntry(tsDn);
                            }
                            else  // Input or InputOutput
                            {
                                // distinctive annuciator terminal에 의해 사용된다면 삭제하지 않는다.
                                // 삭제시 distinctive annunciator processor 가 Error 상태가 된다.
                            }
                        }
                        catch (Exception exc)
                        {
                            weltedex.debug.DebugView.Debug.println(exc.ToString());
                        }
                    }
                }

                // cmocAddress 에서 삭제
                string sComp = "(&(cmatTrunkId="
                    + sTag + ")(cmatAddressT="
                    + 6 + ")(objectClass=cmocAddress))";

                // Every type-6 address whose cmatTrunkId equals the tag loses that attribute. The
                // address entries themselves are kept.
                ArrayList oGroupList = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.searchDirectory(sComp, weltedex.comm.Common.PATH_ROUTE_PATTERN);
                for (int i = 0; i < oGroupList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry oItem = (weltedex.ldap.CLdapEntry)oGroupList[i];
                    ArrayList oList = new ArrayList();
                    // removeProperties takes a list of attribute names, here a single one.
                    oList.Add("cmatTrunkId");
                    ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.removeProperties(oItem.getDn(), oList);
                }


                // cmocAddress 에서 해당 목록 제거
                sComp = "(&(cmatRouteTrunks=*)(cmatAddressT="
                    + 6 + ")(objectClass=cmocAddress))";

                // The =* presence filter returns every type-6 address that has cmatRouteTrunks at
                // all. The tag is matched in code below, because it sits inside the attribute
                // value.
                oGroupList = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.searchDirectory(sComp, weltedex.comm.Common.PATH_ROUTE_PATTERN);
                for (int i = 0; i < oGroupList.Count; i++)
                {
                    // ap.ldap.CLdapEntry 에서 소속 Trunk 목록에서 Tag 와 동일한 Trunk 제거
                    weltedex.ldap.CLdapEntry oItem = (weltedex.ldap.CLdapEntry)oGroupList[i];
                    if (oItem.Attributes.ContainsKey("cmatRouteTrunks"))
                    {
                        string sValue = ((weltedex.ldap.CAttribute)oItem.Attributes["cmatRouteTrunks"]).Value;
                        // cmatRouteTrunks holds '/'-separated segments, and each segment is an
                        // '&'-separated key=value list. Only the segment whose id equals the tag
                        // is dropped. For example, "id=A&p=1/id=B&p=2" with tag B becomes
                        // "id=A&p=1".
                        string[] tmpTrunk = sValue.Split('/');
                        string newValue = "";
                        bool isFind = false;
                        for (int j = 0; j < tmpTrunk.Length; j++)
                        {
                            weltedex.comm.CAttributeTokenizer oTokenizer = new weltedex.comm.CAttributeTokenizer(tmpTrunk[j], "&");
                            string sId = oTokenizer.GetKeyByValue("id", "=");
                            // Segments whose id differs are kept in their original order and
                            // joined back together with '/'.
                            if (sId.CompareTo(sTag) != 0)
                            {
                                if (newValue.Length > 0)
                                    newValue += "/";

                                newValue += tmpTrunk[j];
                            }
                            else
                            {
                                isFind = true;
                            }

                        }

                        // An entry is written back only when the tag was found, so addresses that
                        // never referenced this trunk are left untouched.
                        if (isFind)
                        {
                            // 해당되는 Properties 제거
                            if (newValue.CompareTo("") == 0)
                            {
                                // When the tag was the only segment, for example "id=B&p=2" with
                                // tag B, the result is empty and the attribute is removed instead
                                // of being set to an empty string.
                                ArrayList oList = new ArrayList();
                                oList.Add("cmatRouteTrunks");
                                ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.removeProperties(oItem.getDn(), oList);
                            }
                            // 새로운 Value 재설정
                            else
                            {
                                Hashtable oTable1 = new Hashtable();
                                // The surviving segments replace the stored value in one write.
                                oTable1.Add("cmatRouteTrunks", new weltedex.ldap.CAttribute("cmatRouteTrunks", newValue, false));
                                ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(oItem.getDn(), oTable1);
                            }
                        }
                    }

                }

                // cmocRoutingGroup 에서 삭제
                ArrayList oRoutingGroupList = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocRoutingGroup)", weltedex.comm.Common.PATH_ROUTING_GROUP);
                // Every routing group is fetched and then filtered in code, because the tag sits
                // inside the slash-separated cmatTrunkList value.
                for (int i = 0; i < oRoutingGroupList.Count; i++)
                {
                    // ap.ldap.CLdapEntry 에서 소속 Trunk 목록에서 Tag 와 동일한 Trunk 제거
                    weltedex.ldap.CLdapEntry oItem = (weltedex.ldap.CLdapEntry)oRoutingGroupList[i];
                    if (oItem.Attributes.ContainsKey("cmatTrunkList"))
                    {
                        string sValue = ((weltedex.ldap.CAttribute)oItem.Attributes["cmatTrunkList"]).Value;
                        // cmatTrunkList is a plain '/'-separated list of tags, so it is matched on
                        // the whole segment. For example, "A/B/C" with tag B becomes "A/C".
                        string[] tmpTrunk = sValue.Split('/');
                        string newValue = "";
                        bool isFind = false;
                        for (int j = 0; j < tmpTrunk.Length; j++)
                        {
                            // The comparison covers the whole segment, so a tag B does not match a
                            // segment AB.
                            if (tmpTrunk[j].CompareTo(sTag) != 0)
                            {
                                if (newValue.Length > 0)
                                    newValue += "/";

                                newValue += tmpTrunk[j];
                            }
                            else
                            {
                                isFind = true;
                            }

                        }

                        if (isFind)
                        {
                            // 해당되는 Properties 제거
                            if (newValue.CompareTo("") == 0)
                            {
                                // For example, "B" with tag B leaves nothing, so the attribute is
                                // removed instead of written empty.
                                ArrayList oList = new ArrayList();
                                oList.Add("cmatTrunkList");
                                ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.removeProperties(oItem.getDn(), oList);
                            }
                            // 새로운 Value 재설정
                            else
                            {
                                Hashtable oTable1 = new Hashtable();
                                oTable1.Add("cmatTrunkList", new weltedex.ldap.CAttribute("cmatTrunkList", newValue, false));
                                ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(oItem.getDn(), oTable1);
                            }
                        }
                    }
                }

                ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.deleteEntry(sDn);
                ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.deleteEntry(oEntry.getDn());
            }
            catch (Exception e)
            {
                // Rethrowing passes every failure to miDelete_Click, which logs it, shows it and
                // restarts the server connection.
                throw e;
            }
        }



        /// <summary>
        /// Also bound to F5 through the menu item's shortcut. It reloads the whole list from the
        /// directory.
        /// </summary>
        private void miRefresh_Click(object sender, EventArgs e)
        {
            LoadTrunkList();
        }

        /// <summary>
        /// Runs for the Properties item and for a double-click on the list. With no row selected,
        /// indexing SelectedItems throws, and the catch below handles it like any other error.
        /// </summary>
        private void miProperties_Click(object sender, EventArgs e)
        {

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // CMServer
                MnmItem oItem = (MnmItem)lvTrunk.SelectedItems[0];

                if (oItem.Type == weltedex.comm.Common.AP_MODEL_TRUNK)
                {
                    weltedex.ui.device.prop.TrunkGatewayPropertiesFrm oFrm = new weltedex.ui.device.prop.TrunkGatewayPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                    oFrm.ShowDialog(this);
                }
                else if (oItem.Type == weltedex.comm.Common.AP_MODEL_GATE_KEEPER)
                {
                    weltedex.ui.device.prop.GatekeeperPropertiesFrm oFrm = new weltedex.ui.device.prop.GatekeeperPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                    oFrm.ShowDialog(this);
                }
                else if (oItem.Type == weltedex.comm.Common.AP_MODEL_PROXY_SERVER)
                {
                    weltedex.ui.device.prop.ProxyServerPropertiesFrm oFrm = new weltedex.ui.device.prop.ProxyServerPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                    oFrm.ShowDialog(this);
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After the message, the server connection is restarted, the same recovery that
                // miDelete_Click uses.
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Returns the list view itself, so a caller can read or change its rows and sorting
        /// directly.
        /// </summary>
        public ListView GetLvControl()
        {
            return lvTrunk;
        }

        /// <summary>
        /// This sorts first by m_nSortColumn in the current order, then by column 0 in the opposite
        /// order. The second pass decides the final order, unless the comparer breaks ties.
        /// </summary>
        public void SortListByName()
        {
            // With the default column 0, both passes sort the device name column in turn. For
            // example, a Descending state sorts descending and then ascending, leaving the rows
            // ascending by name.
            weltedex.comm.ListViewItemComparer oComparer = new weltedex.comm.ListViewItemComparer(m_nSortColumn);
            weltedex.comm.ListViewItemComparer oComparer1 = new weltedex.comm.ListViewItemComparer(0);

            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    // The first comparer gets m_oSorting unchanged, which is SortOrder.None until
                    // the first column click.
                    oComparer.SortingType = m_oSorting;
                    oComparer1.SortingType = SortOrder.Descending;

                    this.lvTrunk.ListViewItemSorter = oComparer;
                    this.lvTrunk.Sort();
                    this.lvTrunk.ListViewItemSorter = oComparer1;
                    this.lvTrunk.Sort();

                    break;

                case SortOrder.Descending:
                    oComparer.SortingType = m_oSorting;
                    oComparer1.SortingType = SortOrder.Ascending;

                    this.lvTrunk.ListViewItemSorter = oComparer;
                    this.lvTrunk.Sort();
                    this.lvTrunk.ListViewItemSorter = oComparer1;
                    this.lvTrunk.Sort();

                    break;
            }
        }

        private void miTelnet_Click(object sender, EventArgs e)
        {
            // Reads the IP from sub-item 3 of the first selected row. lvTrunk_MouseDown disables
            // this item when that cell is blank.
            MnmItem oItem = (MnmItem)lvTrunk.SelectedItems[0];
            if (oItem != null)
            {
                string sIpAddress = oItem.SubItems[3].Text;
                try
                {
                    System.Diagnostics.ProcessStartInfo oProcessInfo = new System.Diagnostics.ProcessStartInfo("telnet.exe");
                    // If telnet.exe cannot be started, Process.Start throws and the catch below
                    // shows the message.
                    oProcessInfo.UseShellExecute = true;
                    // Embedded quotes are stripped and the address is wrapped in quotes, so the
                    // text is passed to telnet as a single argument.
                    oProcessInfo.Arguments = "\"" + sIpAddress.Replace("\"", "").Trim() + "\"";

                    System.Diagnostics.Process.Start(oProcessInfo);
                }
                catch (Exception exc)
                {

                    MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void miReset_Click(object sender, EventArgs e)
        {
            string sMessage = "Do you want to device Reset?";

            // Only OK continues. Cancel, or closing the box, does nothing.
            if (MessageBox.Show(this, sMessage, "Device Reset", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                MnmItem oItem = (MnmItem)lvTrunk.SelectedItems[0];
                if (oItem != null)
                {
                    // The tag sent to the call servers is the RDN value of the device's terminal
                    // reference DN.
                    string sDn = ((weltedex.ldap.CAttribute)oItem.Entry.Attributes[weltedex.comm.Common.ATTRIBUTE_TERMINAL_REF]).Value;
                    string sTag = weltedex.comm.Common.GetParsedRdnValue(weltedex.comm.Common.GetRdnText(sDn));
                    string sMessages = "";
                    try
                    {
                        // The host list is fetched through the node. If that call throws, the
                        // outer catch below reports the error and no host is contacted.
                        ArrayList oCallManagerList = weltedex.comm.Common.GetCallManagerAllHost(m_oServerNode);
                        bool isDigest = true;

                        for (int i = 0; i < oCallManagerList.Count; i++)
                        {
                            http.CSocketMgr oSocketMgr = null;
                            string sCallManagerIp = oCallManagerList[i].ToString();
                            // Each call server entry is split on '&'. Parts 0 to 3 are the host,
                            // port and the two credential fields, and an optional part 4 turns
                            // digest off. Fewer than four parts throws, and that is reported as a
                            // failure for that host.
                            string[] sSplit = sCallManagerIp.Split('&');

                            try
                            {
                                // isDigest is reset for each host, so a FALSE flag on one entry
                                // does not carry over to the next.
                                isDigest = true;
                                if (sSplit.Length > 4 && sSplit[4].CompareTo("FALSE") == 0)
                                    isDigest = false;

                                // Int32.Parse on the port and the indexing into sSplit both throw
                                // inside this try. A malformed entry is therefore reported for
                                // that host, and the loop goes on to the next one.
                                oSocketMgr = new http.CSocketMgr(sSplit[0], Int32.Parse(sSplit[1]), 1024, 5000,
                                         isDigest, sSplit[2], sSplit[3]);

                                // The remove is sent before the update, so each call server drops
                                // the entry and then reloads it by tag.
                                oSocketMgr.SendTcpCli("/configure/call-manager/gatekeeper/remove/" + sTag);
                                oSocketMgr.SendTcpCli("/configure/call-manager/gatekeeper/update/" + sTag);

                            }
                            catch (Exception exc)
                            {
                                // Only the last failing host's message is kept, because each
                                // failure overwrites sMessages rather than adding to it.
                                sMessages = "[" + sSplit[0] + "] "
                                    + exc.Message + "\r\n"
                                    + "Device Reset failed! please confirm call manager IP.\r\n";
                            }
                            finally
                            {
                                // The socket is disposed for every host, whether the calls
                                // succeeded or failed, before the next host is tried.
                                if (oSocketMgr != null)
                                {
                                    oSocketMgr.Dispose();
                                    oSocketMgr = null;
                                }

                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        weltedex.debug.DebugView.Debug.println(exc.ToString());
                        // This replaces any per-host message, because the host list itself could
                        // not be processed.
                        sMessages = exc.Message + "\r\n";
                    }

                    // An empty message means no host failed. With an empty host list, no call
                    // server is contacted and OK is still reported.
                    if (sMessages.CompareTo("") == 0)
                    {
                        MessageBox.Show(this, "Device reset OK!", "Reset", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this, sMessages, "Reset Fail", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// One handler serves all six statistics items. The sender picks the direction and the
        /// chart kind.
        /// </summary>
        private void miCallUsageInbound_Click(object sender, EventArgs e)
        {
            // Returns silently when nothing is selected, unlike Properties, Telnet and Reset,
            // which index the selection directly.
            if (lvTrunk.SelectedItems.Count == 0)
                return;

            MnmItem oItem = (MnmItem)lvTrunk.SelectedItems[0];
            if (oItem != null)
            {
                ArrayList oSources = new ArrayList();
                if (oItem.Entry.Attributes.ContainsKey(weltedex.comm.Common.ATTRIBUTE_TERMINAL_REF))
                {
                    ArrayList oValue = ((weltedex.ldap.CAttribute)oItem.Entry.Attributes[weltedex.comm.Common.ATTRIBUTE_TERMINAL_REF]).getValues();
                    for (int j = 0; j < oValue.Count; j++)
                    {
                        // Each terminal reference DN becomes its RDN value, which is the source id
                        // for the statistics query. Empty values are skipped, so oSources may be
                        // empty.
                        string sData = weltedex.comm.Common.GetParsedRdnValue(weltedex.comm.Common.GetRdnText(oValue[j].ToString()));
                        if (sData.CompareTo("") != 0)
                        {
                            oSources.Add(sData);
                        }
                    }
                }

                // A null node ends the handler here without opening any chart, after the sources
                // have been collected.
                if (m_oServerNode == null)
                    return;

                // The sender must be one of the six menu items. It is compared by reference
                // against the fields.
                MenuItem mi = (MenuItem)sender;
                cdr.ui.statistics.call.CallDirection direction = cdr.ui.statistics.call.CallDirection.cdInbound;
                // Inbound is the default, so any sender other than the three outbound items is
                // treated as inbound.
                if (mi == this.miCallUsageOutbound || mi == this.miNumberOfCallOutbound || mi == this.miInCompletionCallOutbound)
                    direction = cdr.ui.statistics.call.CallDirection.cdOutbound; 

            
                cdr.comm.DatabaseType dbType = cdr.comm.DatabaseType.dtPostgres;
                // EVENT_SOURCE_TYPE 1 selects SQLite. Any other value uses PostgreSQL.
                if (weltedex.comm.Common.EVENT_SOURCE_TYPE == weltedex.comm.Common.EVENT_SOURCE_T_EM)
                    dbType = cdr.comm.DatabaseType.dtSQLite;
                // The three branches differ only in the form type. Each passes the node, the
                // database settings, the direction, the device name from sub-item 0 as a terminal
                // item, and the collected sources.
                if (mi == this.miCallUsageInbound || mi == this.miCallUsageOutbound)
                {
                    weltedex.io.ExecuteCdr oExecute = new weltedex.io.ExecuteCdr(this.m_oServerNode,
                        cdr.comm.FormType.frmCallUsage, dbType,
                         weltedex.comm.Common.DB_HOST,
                         weltedex.comm.Common.DB_PORT.ToString(), weltedex.comm.Common.DB_ID, weltedex.comm.Common.DB_PASSWORD,
                         direction,
                         oItem.SubItems[0].Text, cdr.comm.ItemType.itTerminal, oSources
                        );

                    oExecute.execute();
                }
                else if(mi == this.miNumberOfCallInbound || mi == this.miNumberOfCallOutbound)
                {
                    weltedex.io.ExecuteCdr oExecute = new weltedex.io.ExecuteCdr(this.m_oServerNode,
                        cdr.comm.FormType.frmNumberOfCall, dbType,
                         weltedex.comm.Common.DB_HOST,
                         weltedex.comm.Common.DB_PORT.ToString(), weltedex.comm.Common.DB_ID, weltedex.comm.Common.DB_PASSWORD,
                         direction,
                         oItem.SubItems[0].Text, cdr.comm.ItemType.itTerminal, oSources
                        );

                    oExecute.execute();
                }
                else if (mi == this.miInCompletionCallInbound || mi == this.miInCompletionCallOutbound)
                {
                    weltedex.io.ExecuteCdr oExecute = new weltedex.io.ExecuteCdr(this.m_oServerNode,
                        cdr.comm.FormType.frmInCompletionCall, dbType,
                         weltedex.comm.Common.DB_HOST,
                         weltedex.comm.Common.DB_PORT.ToString(), weltedex.comm.Common.DB_ID, weltedex.comm.Common.DB_PASSWORD,
                         direction,
                         oItem.SubItems[0].Text, cdr.comm.ItemType.itTerminal, oSources
                        );

                    oExecute.execute();
                }

            }
        }

        #endregion
    }
}
