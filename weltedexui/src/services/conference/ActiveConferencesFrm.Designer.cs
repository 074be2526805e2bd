using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using weltedex.share;
using weltedex.comm;
using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.ui.services.conference.process;

namespace weltedex.ui.services.conference
{
    /// <summary>
    /// Conference Management Form.
    /// </summary>
    public class ActiveConferencesFrm : ContentControl
    {
        private SessionProcess m_oSessionProcess = null;
        private PartyProcess oPartyProcess = null;
        private Thread m_oSessionThread = null;
        private Thread m_oPartyThread = null;
        private MenuNode m_oServerNode;
        private MnmItem m_oSelectedPartyItem = null;
        private int m_nPartyConferenceType;
        private string m_sSelectedSessionId;
        private string m_sSelectedConferenceAddress;

        private System.Resources.ResourceManager m_oResources = new System.Resources.ResourceManager(typeof(ActiveConferencesFrm));

        private System.Windows.Forms.ImageList m_ConferenceImageList;
        private System.Windows.Forms.StatusBarPanel disconnect;
        private System.Windows.Forms.StatusBarPanel connect;
        public System.Windows.Forms.StatusBar sbConference;
        private System.Windows.Forms.TabControl tcConference;
        private System.Windows.Forms.TabPage tpAll;
        private System.Windows.Forms.ColumnHeader chParticipantName;
        private System.Windows.Forms.ColumnHeader chAddress;
        private System.Windows.Forms.ColumnHeader chIP;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chReason;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader chAddressNumber;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbParty;
        private System.Windows.Forms.Panel panel3;
        private CListView m_lvSession;
        private CListView m_lvParty;
        private System.Windows.Forms.ImageList imgTab;
        private System.Windows.Forms.ContextMenu cmTab;
        private System.Windows.Forms.MenuItem miMcuClose;

        private Label label2;
        private ArrayList m_oMcuList = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public ActiveConferencesFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;

            // Required for Designer support
            InitializeComponent();

            initComponent();

            try
            {
                m_oMcuList = this.GetMcuList();
                InitMcuTabPanel();
                InitMcuStatusBar();
                tcConference.TabPages.Remove( this.tpAll );
                Width += 10;
            }
            catch (Exception oException)
            {
                MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveConferencesFrm));
            this.m_ConferenceImageList = new System.Windows.Forms.ImageList(this.components);
            this.sbConference = new System.Windows.Forms.StatusBar();
            this.disconnect = new System.Windows.Forms.StatusBarPanel();
            this.connect = new System.Windows.Forms.StatusBarPanel();
            this.tcConference = new System.Windows.Forms.TabControl();
            this.tpAll = new System.Windows.Forms.TabPage();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.m_lvSession = new weltedex.share.control.CListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.chAddressNumber = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_lvParty = new weltedex.share.control.CListView();
            this.chParticipantName = new System.Windows.Forms.ColumnHeader();
            this.chAddress = new System.Windows.Forms.ColumnHeader();
            this.chIP = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chReason = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbParty = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.imgTab = new System.Windows.Forms.ImageList(this.components);
            this.cmTab = new System.Windows.Forms.ContextMenu();
            this.miMcuClose = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.disconnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connect)).BeginInit();
            this.tcConference.SuspendLayout();
            this.tpAll.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ConferenceImageList
            // 
            this.m_ConferenceImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ConferenceImageList.ImageStream")));
            this.m_ConferenceImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ConferenceImageList.Images.SetKeyName(0, "");
            this.m_ConferenceImageList.Images.SetKeyName(1, "");
            this.m_ConferenceImageList.Images.SetKeyName(2, "");
            // 
            // sbConference
            // 
            this.sbConference.Location = new System.Drawing.Point(0, 453);
            this.sbConference.Name = "sbConference";
            this.sbConference.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.disconnect,
            this.connect});
            this.sbConference.ShowPanels = true;
            this.sbConference.Size = new System.Drawing.Size(752, 24);
            this.sbConference.TabIndex = 10;
            // 
            // disconnect
            // 
            this.disconnect.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.disconnect.Icon = ((System.Drawing.Icon)(resources.GetObject("disconnect.Icon")));
            this.disconnect.Name = "disconnect";
            this.disconnect.Text = "disconnect";
            this.disconnect.Width = 99;
            // 
            // connect
            // 
            this.connect.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.connect.Icon = ((System.Drawing.Icon)(resources.GetObject("connect.Icon")));
            this.connect.Name = "connect";
            this.connect.Text = "connect";
            this.connect.Width = 82;
            // 
            // tcConference
            // 
            this.tcConference.Controls.Add(this.tpAll);
            this.tcConference.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcConference.ImageList = this.imgTab;
            this.tcConference.Location = new System.Drawing.Point(0, 0);
            this.tcConference.Name = "tcConference";
            this.tcConference.SelectedIndex = 0;
            this.tcConference.Size = new System.Drawing.Size(752, 453);
            this.tcConference.TabIndex = 11;
            // 
            // tpAll
            // 
            this.tpAll.Controls.Add(this.pnlContent);
            this.tpAll.ImageIndex = 2;
            this.tpAll.Location = new System.Drawing.Point(4, 23);
            this.tpAll.Name = "tpAll";
            this.tpAll.Size = new System.Drawing.Size(744, 426);
            this.tpAll.TabIndex = 0;
            this.tpAll.Text = "All Active Conferences";
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.splitter1);
            this.pnlContent.Controls.Add(this.m_lvSession);
            this.pnlContent.Controls.Add(this.panel2);
            this.pnlContent.Controls.Add(this.panel3);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(744, 426);
            this.pnlContent.TabIndex = 10;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 215);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(744, 3);
            this.splitter1.TabIndex = 13;
            this.splitter1.TabStop = false;
            // 
            // m_lvSession
            // 
            this.m_lvSession.BackColor = System.Drawing.SystemColors.Window;
            this.m_lvSession.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_lvSession.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.chAddressNumber});
            this.m_lvSession.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvSession.FullRowSelect = true;
            this.m_lvSession.GridLines = true;
            this.m_lvSession.Location = new System.Drawing.Point(0, 20);
            this.m_lvSession.Name = "m_lvSession";
            this.m_lvSession.Size = new System.Drawing.Size(744, 198);
            this.m_lvSession.SmallImageList = this.m_ConferenceImageList;
            this.m_lvSession.TabIndex = 12;
            this.m_lvSession.UseCompatibleStateImageBehavior = false;
            this.m_lvSession.View = System.Windows.Forms.View.Details;
            this.m_lvSession.DoubleClick += new System.EventHandler(this.m_lvSession_DoubleClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Conference Name";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Status";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Conference Type";
            this.columnHeader4.Width = 110;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Start Time";
            this.columnHeader5.Width = 109;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Media Type";
            this.columnHeader6.Width = 96;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Participant Count";
            this.columnHeader7.Width = 108;
            // 
            // chAddressNumber
            // 
            this.chAddressNumber.Text = "Conference Address";
            this.chAddressNumber.Width = 135;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_lvParty);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 218);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(744, 208);
            this.panel2.TabIndex = 9;
            // 
            // m_lvParty
            // 
            this.m_lvParty.BackColor = System.Drawing.SystemColors.Window;
            this.m_lvParty.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_lvParty.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chParticipantName,
            this.chAddress,
            this.chIP,
            this.chStatus,
            this.chReason});
            this.m_lvParty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvParty.FullRowSelect = true;
            this.m_lvParty.GridLines = true;
            this.m_lvParty.Location = new System.Drawing.Point(0, 20);
            this.m_lvParty.Name = "m_lvParty";
            this.m_lvParty.Size = new System.Drawing.Size(744, 188);
            this.m_lvParty.SmallImageList = this.m_ConferenceImageList;
            this.m_lvParty.TabIndex = 6;
            this.m_lvParty.UseCompatibleStateImageBehavior = false;
            this.m_lvParty.View = System.Windows.Forms.View.Details;
            this.m_lvParty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvParty_MouseDown);
            // 
            // chParticipantName
            // 
            this.chParticipantName.Text = "Participant Name";
            this.chParticipantName.Width = 150;
            // 
            // chAddress
            // 
            this.chAddress.Text = "Address Number";
            this.chAddress.Width = 140;
            // 
            // chIP
            // 
            this.chIP.Text = "IP";
            this.chIP.Width = 100;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 100;
            // 
            // chReason
            // 
            this.chReason.Text = "Reason";
            this.chReason.Width = 150;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lbParty);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(744, 20);
            this.panel1.TabIndex = 5;
            // 
            // lbParty
            // 
            this.lbParty.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbParty.ForeColor = System.Drawing.Color.Black;
            this.lbParty.Location = new System.Drawing.Point(8, 4);
            this.lbParty.Name = "lbParty";
            this.lbParty.Size = new System.Drawing.Size(344, 23);
            this.lbParty.TabIndex = 0;
            this.lbParty.Text = "Participants";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.DarkGray;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(744, 20);
            this.panel3.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.DarkGray;
            this.label2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(8, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "Conference";
            // 
            // imgTab
            // 
            this.imgTab.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTab.ImageStream")));
            this.imgTab.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTab.Images.SetKeyName(0, "");
            this.imgTab.Images.SetKeyName(1, "");
            this.imgTab.Images.SetKeyName(2, "");
            // 
            // cmTab
            // 
            this.cmTab.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miMcuClose});
            // 
            // miMcuClose
            // 
            this.miMcuClose.Index = 0;
            this.miMcuClose.Text = "Close";
            this.miMcuClose.Click += new System.EventHandler(this.miMcuClose_Click);
            // 
            // ActiveConferencesFrm
            // 
            this.ClientSize = new System.Drawing.Size(752, 477);
            this.Controls.Add(this.tcConference);
            this.Controls.Add(this.sbConference);
            this.Name = "ActiveConferencesFrm";
            this.Text = "Active Conferences";
            this.Controls.SetChildIndex(this.tcConference, 0);
            ((System.ComponentModel.ISupportInitialize)(this.disconnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connect)).EndInit();
            this.tcConference.ResumeLayout(false);
            this.tpAll.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Initialize form.
        /// </summary>
        private void initComponent()
        {

            //set title
            this.Text = "Active Conferences";
        }

        #region User defined methods

        private ArrayList GetMcuList()
        {
            ArrayList oMcuList = new ArrayList();

            try
            {
                string sMcuProfileDn    = "";
                string sHostName        = "127.0.0.1";
                string sHostPort        = "80";
                string sHostId          = "root";
                string sHostPwd         = "router";
                string sHostAuth        = "TRUE";
                string sModel           = "";

                ArrayList oResults = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(
                    "(objectClass=confocMcuProfile)", 
                    Common.PATH_CONFERENCE_RESOURCE);

                for(int l_nIndex=0; l_nIndex<oResults.Count; l_nIndex++)
                {
                    ldap.CLdapEntry oLDE = (ldap.CLdapEntry)oResults[l_nIndex];
                    sHostName   = "127.0.0.1";
                    sHostPort   = "80";
                    sHostId     = "root";
                    sHostPwd    = "router";
                    sHostAuth   = "TRUE";
                    sModel      = "";
                    if( oLDE.Attributes.ContainsKey("apatOwner") )
                    {
                        sMcuProfileDn   = ((ldap.CAttribute)oLDE.Attributes["apatOwner"]).Value;
                        Hashtable oProps              = ((DServer)m_oServerNode.DS).Ldap.getProperty(sMcuProfileDn);
                        if( oProps.ContainsKey("cmatUserInputIp") )
                            { sHostName = ((ldap.CAttribute)oProps["cmatUserInputIp"]).Value; }
                        else if( oProps.ContainsKey("apatIpAddress") )
                            { sHostName = ((ldap.CAttribute)oProps["apatIpAddress"]).Value; }
                        else if( oProps.ContainsKey("apatIp6Address") )
                            { sHostName = ((ldap.CAttribute)oProps["apatIp6Address"]).Value; }

                        sModel = "";

                        if( oProps.ContainsKey("apatModel") )
                            { sModel = ((ldap.CAttribute)oProps["apatModel"]).Value; }

                        if( oProps.ContainsKey("apatProps") )
                        {
                            sHostPort   = "80";
                            sHostId     = "root";
                            sHostPwd    = "router";
                            sHostAuth   = "TRUE";

                            string l_sKeys = ((ldap.CAttribute)oProps["apatProps"]).Value;
                            CAttributeTokenizer tokenizer = new CAttributeTokenizer(l_sKeys, "&");

                            string l_v;
                            l_v = tokenizer.GetKeyByValue("http.port", "=");
                            if(l_v.CompareTo("") != 0 ) 
                            { sHostPort = l_v; }

                            l_v = tokenizer.GetKeyByValue("http.id", "=");
                            if(l_v.CompareTo("") != 0 ) 
                            { sHostId = l_v; }

                            l_v = tokenizer.GetKeyByValue("http.pwd", "=");
                            if(l_v.CompareTo("") != 0 ) 
                            { sHostPwd = l_v; }

                            l_v = tokenizer.GetKeyByValue("http.auth", "=");
                            if(l_v.CompareTo("") != 0 ) 
                            { sHostAuth = l_v; }
                        }
                    }

                    ListObject l_oListObj = new ListObject(sHostName, sHostPort);
                    l_oListObj.SetData(sHostId + "&" + sHostPwd + "&" + sHostAuth + "&" + sModel );
                        
                    oMcuList.Add(l_oListObj);
                }
            }
            catch(Exception oException)
            {
                debug.DebugView.Debug.println((oException).ToString());
                MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return oMcuList;
        }

        private void InitMcuTabPanel()
        {
            for (int index=0; index<m_oMcuList.Count; index++)
            {
                ListObject oMcuListObj = m_oMcuList[index] as ListObject;

                TabPage oTab    = new TabPage(oMcuListObj.GetKey());
                oTab.Location   = new Point(4, 21);
                oTab.Name       = "oTab"+ index;
                oTab.TabIndex   = index;
                oTab.ImageIndex = 0;

                string sId      = "root";
                string sPwd     = "router";
                bool   bAuth    = true;
                string sModel   = "";

                string l_data   = oMcuListObj.GetData();

                string[] arrData     = l_data.Split('&');

                if( arrData.Length > 2 )
                {
                    sId     = arrData[0];
                    sPwd    = arrData[1];
                    if( arrData[2].CompareTo("TRUE") == 0 )
                    {
                        bAuth   = true;
                    }
                    else
                    {
                        bAuth   = false;
                    }
                }
                if( arrData.Length > 3 )
                {
                    sModel  = arrData[3];
                }

                ActiveConferencePanel l_oPnl = new ActiveConferencePanel(this, m_oServerNode, 
                                oMcuListObj.GetKey(), int.Parse(oMcuListObj.ToString()), 
                                sId, sPwd, bAuth, sModel);
                l_oPnl.Dock      = DockStyle.Fill;
                l_oPnl.Location  = new Point(0, 0);
                l_oPnl.Name      = "oPanel"+ index;
                l_oPnl.Size      = new Size(848, 348);
                l_oPnl.TabIndex  = index + 20;

                oTab.Controls.Add(l_oPnl);
                tcConference.Controls.Add(oTab);
                oTab.ResumeLayout(false);
            }
        }

        private void InitMcuStatusBar()
        {
            this.sbConference.Panels.Clear();

            for (int index=0; index<m_oMcuList.Count; index++)
            {
                ListObject oMcuListObj = (ListObject)m_oMcuList[index];

                StatusBarPanel l_oStatPnl   = new StatusBarPanel();
                l_oStatPnl.AutoSize         = StatusBarPanelAutoSize.Contents;
                l_oStatPnl.Icon             = (System.Drawing.Icon)m_oResources.GetObject("connect.Icon");
                l_oStatPnl.Text             = oMcuListObj.GetKey() + " (Ok)";
                this.sbConference.Panels.Add(l_oStatPnl);
            }
        }

        /// <summary>
        /// Close event.
        /// </summary>
        private void OnGoingConferenceFrm_Closed(object sender, EventArgs e)
        {
            if ((m_oSessionThread != null) && (m_oSessionThread.IsAlive))
            {
                m_oSessionThread.Abort();
            }

            if ((m_oPartyThread != null) && (m_oPartyThread.IsAlive))
            {
                m_oPartyThread.Abort();
            }

            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveOnGoingConferenceFrm();
            }
        }

        public MnmItem GetSessionListItem(String sId)
        {
            for (int index=0; index<this.m_lvSession.Items.Count; index++)
            {
                MnmItem l_item = (MnmItem)this.m_lvSession.Items[index];
                if( sId.CompareTo(l_item.Id) == 0 )
                    return l_item;
            }

            return null;
        }

        public MnmItem GetPartyListItem(String sId)
        {
            for (int index=0; index<this.m_lvParty.Items.Count; index++)
            {
                MnmItem l_item = (MnmItem)this.m_lvParty.Items[index];
                if( sId.CompareTo(l_item.Id) == 0 )
                    return l_item;
            }

            return null;
        }

        public ListView GetSessionListControl()
        {
            return m_lvSession;
        }

        public ListView GetPartyListControl()
        {
            return m_lvParty;
        }

        private void m_lvSession_DoubleClick(object sender, EventArgs e)
        {
            if( this.m_lvSession.SelectedItems.Count > 0 )
            {
                MnmItem oItem = (MnmItem)this.m_lvSession.SelectedItems[0];
                if( oItem != null)
                {
                    if( m_oPartyThread != null) 
                    {
                        this.oPartyProcess.SetSessionId(oItem.Id);
                    }
                    else
                    {
                        m_oPartyThread = new Thread(new ThreadStart(oPartyProcess.Execute));
                        m_oPartyThread.IsBackground = true;
                        m_oPartyThread.Name = "Active Conferences - Party";
                        m_oPartyThread.Start();
                    }

                    lbParty.Text = "  Participants (" + oItem.SubItems[0].Text + ")";
                    this.m_lvParty.Items.Clear();
                    m_sSelectedSessionId = oItem.Id;
                    m_sSelectedConferenceAddress = oItem.SubItems[6].Text;
                    this.m_nPartyConferenceType = oItem.Type;
                }
            }

        }

        private void m_lvParty_MouseDown(object sender, MouseEventArgs e)
        {
        }

        public void SetStatusBarIcon(StatusBarPanel oPanel, bool bStatus)
        {
            try
            {
                if( bStatus )
                {
                    oPanel.Icon = (System.Drawing.Icon)m_oResources.GetObject("connect.Icon");
                }
                else
                {
                    oPanel.Icon = (System.Drawing.Icon)m_oResources.GetObject("disconnect.Icon");
                }
            }
            catch( Exception lException )
            {
                debug.DebugView.Debug.println((lException).ToString());
            }
        }

        #endregion

        private void miMcuClose_Click(object sender, System.EventArgs e)
        {
            if( this.tcConference.SelectedTab != null  )
            {
                tcConference.TabPages.Remove(this.tcConference.SelectedTab);
            }
        }

    }
}
