#pragma warning disable
namespace weltedex.ui.services.conference
{
	using System;

	/// <summary>
	/// Summary description for ActiveConferencePanel.
	/// </summary>
	public partial class ActiveConferencePanel : System.Windows.Forms.UserControl, weltedex.comm.IUserLevel
	{
		private weltedex.ui.services.conference.process.SessionProcess m_oSessionProcess = null;
		private weltedex.ui.services.conference.process.PartyProcess oPartyProcess = null;
		private weltedex.ui.services.conference.process.SnapshotProcess m_oSnapshotProcess = null;
		private System.Threading.Thread m_oSessionThread = null;
		private System.Threading.Thread m_oPartyThread = null;
		private System.Threading.Thread m_oSnapshotThread = null;

		private ParticipantInvokeHandler OnPartyInvokeReceived;
		private weltedex.ui.services.conference.process.SessionReceivedHandler OnSessionInvokeReceived;

		private string m_sSelectedSessionId = "";
		private Crownwood.Magic.Docking.DockingManager m_oDockingManager;
		private Crownwood.Magic.Common.VisualStyle m_oVisualStyle;
		private Crownwood.Magic.Docking.WindowContent wc;
		private Crownwood.Magic.Docking.Content m_oSnapshotContent;
		private Crownwood.Magic.Docking.Content m_oConferenceContent;
		private Crownwood.Magic.Docking.Content m_oParticipantContent;

		private int m_nPartyConferenceType;
        
		private weltedex.comm.RowItem m_oSelectedPartyItem = null;
		private weltedex.comm.RowItem m_oSelectedSessionItem = null;

		public ActiveConferencesFrm m_oFrame = null;
		private string m_sCurrentSnapshotSessId = "";
		private string m_sHost = "";
		private int m_nPort = 80;
		private string m_sHttpId = "root";
		private string m_sHttpPwd = "<http-password>";
		private bool m_bAuth = true;
		private string m_sModelDn = "";
		private weltedex.share.MenuNode m_oServerNode = null;
		private LayoutViewFrm m_oLayoutViewFrm = null;
		private weltedex.share.ImageListPopup m_oVideoLayoutPopup = null;
		private weltedex.share.ImageListPopup m_oPartyLayoutPosPopup = null;

        #region Panel
        private System.Windows.Forms.Label lbConference;
		private System.Windows.Forms.MenuItem miAddParty;
		private System.Windows.Forms.MenuItem miRemoveParty;
		private System.Windows.Forms.MenuItem menuItem4;
		private weltedex.share.control.CTable taSession;
		private XPTable.Models.ColumnModel cModelSession;
		private XPTable.Models.TableModel tModelSession;
		private XPTable.Models.TableModel tModelParty;
		private XPTable.Models.ColumnModel cModelParty;
		private XPTable.Models.ImageColumn icConferenceName;
		private XPTable.Models.TextColumn tcStatus;
		private XPTable.Models.TextColumn tcStartTime;
		private XPTable.Models.TextColumn tcParticipantCount;
		private XPTable.Models.ImageColumn icParticipantName;
		private XPTable.Models.TextColumn tcIp;
		private XPTable.Models.TextColumn tcPartyStatus;
		private XPTable.Models.TextColumn tcReason;
		private XPTable.Models.TextColumn tcDuration;
		private XPTable.Models.ImageColumn icConferenceT;
		private XPTable.Models.ImageColumn icMediaT;
		private XPTable.Models.TextColumn tcPhoneNumber;
		private XPTable.Models.TextColumn tcConferenceNumber;
		private XPTable.Models.TextColumn tcFloorFullScr;
		private XPTable.Models.TextColumn tcLayoutMode;
		private XPTable.Models.TextColumn tcArrangeMode;
		private XPTable.Models.ImageColumn tcVideoLayout;
		private System.Windows.Forms.ContextMenu cmParty;
		private System.Windows.Forms.ContextMenu cmConference;
		private System.Windows.Forms.MenuItem miArrangeMode;
		private System.Windows.Forms.MenuItem miLayoutMode;
		private System.Windows.Forms.MenuItem miFloorFullScr;
		private System.Windows.Forms.MenuItem miSymm;
		private System.Windows.Forms.MenuItem miAsymm;
		private System.Windows.Forms.MenuItem miManual;
		private System.Windows.Forms.MenuItem miDynamic;
		private System.Windows.Forms.MenuItem miFixed;
		private System.Windows.Forms.MenuItem miFixedCr;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem miMute;
		private System.Windows.Forms.MenuItem miAssignFloor;
		private System.Windows.Forms.MenuItem miUserClass;
		private System.Windows.Forms.MenuItem miChair;
		private System.Windows.Forms.MenuItem miOperator;
		private System.Windows.Forms.MenuItem miOperatorInv;
		private System.Windows.Forms.MenuItem miParty;
		private System.Windows.Forms.MenuItem miAudience;
		private System.Windows.Forms.MenuItem miAudioMute;
		private System.Windows.Forms.MenuItem miVideoMute;
		private System.Windows.Forms.MenuItem miReleaseFloor;
		private XPTable.Models.ImageColumn tcAudio;
		private XPTable.Models.ImageColumn tcFloor;
		private XPTable.Models.ImageColumn tcVideo;
		private XPTable.Models.ImageColumn tcPosition;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlParticipant;
        private System.Windows.Forms.Label lbParty;
        private System.Windows.Forms.MenuItem miSnaphot;
        public System.Windows.Forms.ImageList imgConferenceImageList;
        private System.Windows.Forms.MenuItem miSave;
        private System.Windows.Forms.Button btnRefresh;
        private weltedex.share.control.CCheckBox ckAutoRefresh;
        private System.Windows.Forms.Panel pnlRefresh;
        private System.Windows.Forms.Panel pnlSnapshot;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CTextBox tbSnapshotInterval;
        private weltedex.video.Screen scrSnapshot;
        private weltedex.share.control.CTable taParty;
        private weltedex.share.label.ShadowLabel lbParticipantTitle;
        private weltedex.share.label.ShadowLabel pnlSnapshotTop;
        private System.Windows.Forms.Panel pnlConference;
        private weltedex.share.label.ShadowLabel lbConferenceTitle;
        private System.Windows.Forms.MenuItem miAllMute;
        private System.Windows.Forms.MenuItem miLayoutView;
        private System.Windows.Forms.MenuItem miAllAudioMute;
        private System.Windows.Forms.MenuItem miAllVideoMute;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miAllAudioUnMute;
        private System.Windows.Forms.MenuItem miAllVideoUnMute;
        private XPTable.Models.NumberColumn numberColumn1;
        private XPTable.Models.NumberColumn numberColumn2;
		#endregion

		public ActiveConferencePanel(ActiveConferencesFrm oFrame, weltedex.share.MenuNode oServerNode, string sHost, int nPort, string sHttpId, string sHttpPwd, bool bAuth, string sModelDn)
		{
			m_oServerNode = oServerNode;
			m_oFrame = oFrame;
			m_sHost = sHost;
			m_nPort = nPort;
			m_sHttpId = sHttpId;
			m_sHttpPwd = sHttpPwd;
			m_bAuth = bAuth;
			m_sModelDn = sModelDn;

			InitializeComponent();

			OnPartyInvokeReceived += new ParticipantInvokeHandler(Party_OnPartyInvokeReceived);
			OnSessionInvokeReceived += new weltedex.ui.services.conference.process.SessionReceivedHandler(Session_OnSessionInvokeReceived);
                        
			XPTable.Renderers.GradientHeaderRenderer renderer = new XPTable.Renderers.GradientHeaderRenderer();
			this.taParty.HeaderRenderer = renderer;
			this.taSession.HeaderRenderer = renderer;
			System.Drawing.Font font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			renderer.Font = font;
			this.taParty.Font = font;
			this.taSession.Font = font;

			m_oVideoLayoutPopup = new weltedex.share.ImageListPopup();
			m_oVideoLayoutPopup.ItemClick += new weltedex.share.ImageListPopupEventHandler(OnItemClicked);
			m_oPartyLayoutPosPopup = new weltedex.share.ImageListPopup();
			m_oPartyLayoutPosPopup.ItemClick += new weltedex.share.ImageListPopupEventHandler(OnItemClicked);

			m_oVisualStyle = Crownwood.Magic.Common.VisualStyle.IDE;
            
			m_oDockingManager = new Crownwood.Magic.Docking.DockingManager(this, m_oVisualStyle);
			m_oDockingManager.ContentHidden += new Crownwood.Magic.Docking.DockingManager.ContentHandler(OnContentHidden);
			m_oDockingManager.ContentShown += new Crownwood.Magic.Docking.DockingManager.ContentHandler(OnContentShown);			
			m_oDockingManager.InsideFill = true;
			m_oDockingManager.AutoResize = false;
            
			m_oConferenceContent = m_oDockingManager.Contents.Add((System.Windows.Forms.Control)pnlConference, "Conference");
			m_oConferenceContent.CaptionBar = false;
			m_oDockingManager.AddContentWithState((Crownwood.Magic.Docking.Content)m_oConferenceContent, Crownwood.Magic.Docking.State.DockTop);

			m_oParticipantContent = m_oDockingManager.Contents.Add((System.Windows.Forms.Control)pnlParticipant, "Participants");
			m_oParticipantContent.CaptionBar = false;
			System.Drawing.Size contentsize = new System.Drawing.Size(800, 200);
			m_oParticipantContent.FloatingSize = contentsize;
			m_oParticipantContent.DisplaySize = contentsize;
			m_oParticipantContent.AutoHideSize = contentsize;
			wc = m_oDockingManager.AddContentWithState((Crownwood.Magic.Docking.Content)m_oParticipantContent, Crownwood.Magic.Docking.State.DockBottom);

			m_oSessionProcess = new weltedex.ui.services.conference.process.SessionProcess(this);
			m_oSessionProcess.OnSessionReceived += new weltedex.ui.services.conference.process.SessionReceivedHandler(m_oSessionProcess_OnSessionReceived);
			m_oSessionThread = new System.Threading.Thread(new System.Threading.ThreadStart(m_oSessionProcess.Execute));
			m_oSessionThread.IsBackground = true;
			m_oSessionThread.Priority = System.Threading.ThreadPriority.BelowNormal;
			m_oSessionThread.Name = "Active Conferences - Session";
			m_oSessionThread.Start();

			//for mcu1000
			if (m_sModelDn.IndexOf("MC1000") != -1)
			{
				this.miSnaphot.Visible = true;
			}
            else
            {
				this.miSnaphot.Visible = false;
			}

            initCombo();

			levelControl();
		}
        
		public void levelControl()
		{
			if (((weltedex.comm.DServer)m_oServerNode.DS).Level == weltedex.comm.UserLevel.ulMonitor)
			{
				//Add & Remove Participant
				this.miAddParty.Visible = false;
				this.miRemoveParty.Visible = false;

				//Mute
				this.miAllMute.Visible = false;

				//Arrange
				this.miArrangeMode.Visible = false;
				this.miAssignFloor.Visible = false;
				this.miReleaseFloor.Visible = false;
				this.miLayoutMode.Visible = false;
				this.miFloorFullScr.Visible = false;
				
				this.miMute.Visible = false;
				this.miUserClass.Visible = false;

				this.miSave.Visible = false;
			}
		}

		private void m_oSessionProcess_OnSessionReceived()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(
					this.OnSessionInvokeReceived);
			}
		}

		private void Session_OnSessionInvokeReceived()
		{
			this.taSession.Scrollable = true;
		}

		private void PartyProcess_OnParticipantsReceived()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(
					this.OnPartyInvokeReceived);
			}
		}

		private void Party_OnPartyInvokeReceived()
		{
			this.taParty.Scrollable = true;

			if (m_oLayoutViewFrm != null)
			{
				try
				{
					m_oLayoutViewFrm.DrawLayoutPanel(m_oSelectedSessionItem.VideoLayout, m_oSelectedSessionItem.CallId.ToString(), m_oSelectedSessionItem.ArrangeMode, m_nPartyConferenceType);
					if (m_oSelectedSessionItem != null)
					{
						m_oLayoutViewFrm.Text = "Layout View - " + m_oSelectedSessionItem.Cells[0].Text;
					}
				}
				catch (Exception e)
				{
					weltedex.debug.DebugView.Debug.println(e.ToString());
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_oSessionThread != null && m_oSessionThread.IsAlive)
			{
				m_oSessionThread.Abort();
			}
			if (m_oPartyThread != null && m_oPartyThread.IsAlive)
			{
				m_oPartyThread.Abort();
			}
			if (miSnaphot.Checked && m_sSelectedSessionId.CompareTo("") != 0 && m_sCurrentSnapshotSessId.CompareTo("") != 0)
			{
				StopSnapshot(m_sSelectedSessionId, m_sCurrentSnapshotSessId);
			}
			if (m_oSnapshotThread != null && m_oSnapshotThread.IsAlive)
			{
				m_oSnapshotThread.Abort();
			}

			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveConferencePanel));
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder2 = new XPTable.Models.DataSourceColumnBinder();
			this.pnlParticipant = new System.Windows.Forms.Panel();
			this.taParty = new weltedex.share.control.CTable();
			this.cModelParty = new XPTable.Models.ColumnModel();
			this.icParticipantName = new XPTable.Models.ImageColumn();
			this.tcPhoneNumber = new XPTable.Models.TextColumn();
			this.tcIp = new XPTable.Models.TextColumn();
			this.tcPartyStatus = new XPTable.Models.TextColumn();
			this.tcAudio = new XPTable.Models.ImageColumn();
			this.tcVideo = new XPTable.Models.ImageColumn();
			this.tcFloor = new XPTable.Models.ImageColumn();
			this.tcPosition = new XPTable.Models.ImageColumn();
			this.tcReason = new XPTable.Models.TextColumn();
			this.cmParty = new System.Windows.Forms.ContextMenu();
			this.miAssignFloor = new System.Windows.Forms.MenuItem();
			this.miReleaseFloor = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.miAddParty = new System.Windows.Forms.MenuItem();
			this.miRemoveParty = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miMute = new System.Windows.Forms.MenuItem();
			this.miAudioMute = new System.Windows.Forms.MenuItem();
			this.miVideoMute = new System.Windows.Forms.MenuItem();
			this.miUserClass = new System.Windows.Forms.MenuItem();
			this.miChair = new System.Windows.Forms.MenuItem();
			this.miOperator = new System.Windows.Forms.MenuItem();
			this.miOperatorInv = new System.Windows.Forms.MenuItem();
			this.miParty = new System.Windows.Forms.MenuItem();
			this.miAudience = new System.Windows.Forms.MenuItem();
			this.miSnaphot = new System.Windows.Forms.MenuItem();
			this.tModelParty = new XPTable.Models.TableModel();
			this.lbParticipantTitle = new weltedex.share.label.ShadowLabel(this.components);
			this.lbParty = new System.Windows.Forms.Label();
			this.pnlSnapshot = new System.Windows.Forms.Panel();
			this.ckAutoRefresh = new weltedex.share.control.CCheckBox();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.pnlRefresh = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.tbSnapshotInterval = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.pnlSnapshotTop = new weltedex.share.label.ShadowLabel(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.imgConferenceImageList = new System.Windows.Forms.ImageList(this.components);
			this.pnlConference = new System.Windows.Forms.Panel();
			this.taSession = new weltedex.share.control.CTable();
			this.cModelSession = new XPTable.Models.ColumnModel();
			this.icConferenceName = new XPTable.Models.ImageColumn();
			this.tcConferenceNumber = new XPTable.Models.TextColumn();
			this.tcStatus = new XPTable.Models.TextColumn();
			this.icConferenceT = new XPTable.Models.ImageColumn();
			this.tcStartTime = new XPTable.Models.TextColumn();
			this.tcDuration = new XPTable.Models.TextColumn();
			this.icMediaT = new XPTable.Models.ImageColumn();
			this.tcFloorFullScr = new XPTable.Models.TextColumn();
			this.tcLayoutMode = new XPTable.Models.TextColumn();
			this.tcArrangeMode = new XPTable.Models.TextColumn();
			this.tcVideoLayout = new XPTable.Models.ImageColumn();
			this.tcParticipantCount = new XPTable.Models.TextColumn();
			this.cmConference = new System.Windows.Forms.ContextMenu();
			this.miLayoutMode = new System.Windows.Forms.MenuItem();
			this.miSymm = new System.Windows.Forms.MenuItem();
			this.miAsymm = new System.Windows.Forms.MenuItem();
			this.miManual = new System.Windows.Forms.MenuItem();
			this.miArrangeMode = new System.Windows.Forms.MenuItem();
			this.miDynamic = new System.Windows.Forms.MenuItem();
			this.miFixed = new System.Windows.Forms.MenuItem();
			this.miFixedCr = new System.Windows.Forms.MenuItem();
			this.miAllMute = new System.Windows.Forms.MenuItem();
			this.miAllAudioMute = new System.Windows.Forms.MenuItem();
			this.miAllVideoMute = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miAllAudioUnMute = new System.Windows.Forms.MenuItem();
			this.miAllVideoUnMute = new System.Windows.Forms.MenuItem();
			this.miLayoutView = new System.Windows.Forms.MenuItem();
			this.miFloorFullScr = new System.Windows.Forms.MenuItem();
			this.miSave = new System.Windows.Forms.MenuItem();
			this.tModelSession = new XPTable.Models.TableModel();
			this.lbConferenceTitle = new weltedex.share.label.ShadowLabel(this.components);
			this.lbConference = new System.Windows.Forms.Label();
			this.numberColumn1 = new XPTable.Models.NumberColumn();
			this.numberColumn2 = new XPTable.Models.NumberColumn();
			this.scrSnapshot = new weltedex.video.Screen();
			this.pnlParticipant.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.taParty)).BeginInit();
			this.lbParticipantTitle.SuspendLayout();
			this.pnlSnapshot.SuspendLayout();
			this.pnlRefresh.SuspendLayout();
			this.pnlSnapshotTop.SuspendLayout();
			this.pnlConference.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.taSession)).BeginInit();
			this.lbConferenceTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlParticipant
			// 
			this.pnlParticipant.Controls.Add(this.taParty);
			this.pnlParticipant.Controls.Add(this.lbParticipantTitle);
			this.pnlParticipant.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlParticipant.Location = new System.Drawing.Point(0, 289);
			this.pnlParticipant.Name = "pnlParticipant";
			this.pnlParticipant.Size = new System.Drawing.Size(897, 200);
			this.pnlParticipant.TabIndex = 18;
			// 
			// taParty
			// 
			this.taParty.BorderColor = System.Drawing.Color.Black;
			this.taParty.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.taParty.ColumnModel = this.cModelParty;
			this.taParty.ContextMenu = this.cmParty;
			this.taParty.DataMember = null;
			this.taParty.DataSourceColumnBinder = dataSourceColumnBinder1;
			this.taParty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.taParty.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.taParty.FullRowSelect = true;
			this.taParty.GridLines = XPTable.Models.GridLines.Both;
			this.taParty.GridLineStyle = XPTable.Models.GridLineStyle.Dash;
			this.taParty.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.taParty.Location = new System.Drawing.Point(0, 24);
			this.taParty.Name = "taParty";
            this.taParty.NoItemsText = "";
			this.taParty.SelectionBackColor = System.Drawing.Color.LightBlue;
			this.taParty.SelectionForeColor = System.Drawing.Color.Black;
			this.taParty.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.taParty.Size = new System.Drawing.Size(897, 176);
			this.taParty.TabIndex = 16;
			this.taParty.TableModel = this.tModelParty;
			this.taParty.UnfocusedBorderColor = System.Drawing.Color.Black;
			this.taParty.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.taParty.CellMouseEnter += new XPTable.Events.CellMouseEventHandler(this.taParty_CellMouseEnter);
			this.taParty.MouseDown += new System.Windows.Forms.MouseEventHandler(this.taParty_MouseDown);
			this.taParty.CellPropertyChanged += new XPTable.Events.CellEventHandler(this.taParty_CellPropertyChanged);
			this.taParty.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.taParty_SelectionChanged);
			this.taParty.CellMouseDown += new XPTable.Events.CellMouseEventHandler(this.taParty_CellMouseDown);
			// 
			// cModelParty
			// 
			this.cModelParty.Columns.AddRange(new XPTable.Models.Column[] {
            this.icParticipantName,
            this.tcPhoneNumber,
            this.tcIp,
            this.tcPartyStatus,
            this.tcAudio,
            this.tcVideo,
            this.numberColumn1,
            this.numberColumn2,
            this.tcFloor,
            this.tcPosition,
            this.tcReason});
			this.cModelParty.HeaderHeight = 18;
			// 
			// icParticipantName
			// 
			this.icParticipantName.ContentWidth = 103;
            this.icParticipantName.Text = "Participant Name";
			this.icParticipantName.Width = 130;
			// 
			// tcPhoneNumber
			// 
			this.tcPhoneNumber.ContentWidth = 90;
			this.tcPhoneNumber.Editable = false;
            this.tcPhoneNumber.Text = "Phone Number";
			this.tcPhoneNumber.Width = 100;
			// 
			// tcIp
			// 
			this.tcIp.ContentWidth = 16;
			this.tcIp.Editable = false;
			this.tcIp.Text = "IP";
			this.tcIp.Width = 100;
			// 
			// tcPartyStatus
			// 
			this.tcPartyStatus.ContentWidth = 41;
			this.tcPartyStatus.Editable = false;
			this.tcPartyStatus.Text = "Status";
			this.tcPartyStatus.Width = 100;
			// 
			// tcAudio
			// 
			this.tcAudio.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcAudio.ContentWidth = 37;
			this.tcAudio.ImageOnRight = true;
			this.tcAudio.Text = "Audio";
			this.tcAudio.Width = 40;
			// 
			// tcVideo
			// 
			this.tcVideo.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcVideo.ContentWidth = 37;
			this.tcVideo.ImageOnRight = true;
			this.tcVideo.Text = "Video";
			this.tcVideo.Width = 40;
			// 
			// tcFloor
			// 
			this.tcFloor.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcFloor.ContentWidth = 34;
			this.tcFloor.ImageOnRight = true;
			this.tcFloor.Text = "Floor";
			this.tcFloor.Width = 40;
			// 
			// tcPosition
			// 
			this.tcPosition.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.tcPosition.ContentWidth = 59;
            this.tcPosition.Text = "In Picture";
			this.tcPosition.Width = 60;
			// 
			// tcReason
			// 
			this.tcReason.ContentWidth = 48;
			this.tcReason.Editable = false;
			this.tcReason.Text = "Reason";
			this.tcReason.Width = 100;
			// 
			// cmParty
			// 
			this.cmParty.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAssignFloor,
            this.miReleaseFloor,
            this.menuItem6,
            this.miAddParty,
            this.miRemoveParty,
            this.menuItem4,
            this.miMute,
            this.miUserClass,
            this.miSnaphot});
			// 
			// miAssignFloor
			// 
			this.miAssignFloor.Index = 0;
			this.miAssignFloor.Text = "Assign Floor";
			this.miAssignFloor.Click += new System.EventHandler(this.miAssignFloor_Click);
			// 
			// miReleaseFloor
			// 
			this.miReleaseFloor.Index = 1;
			this.miReleaseFloor.Text = "Release Floor";
			this.miReleaseFloor.Click += new System.EventHandler(this.miReleaseFloor_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 2;
			this.menuItem6.Text = "-";
			// 
			// miAddParty
			// 
			this.miAddParty.Index = 3;
			this.miAddParty.Text = "Add Participant";
			this.miAddParty.Click += new System.EventHandler(this.miAddParty_Click);
			// 
			// miRemoveParty
			// 
			this.miRemoveParty.Index = 4;
			this.miRemoveParty.Text = "Remove Participant";
			this.miRemoveParty.Click += new System.EventHandler(this.miRemoveParty_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 5;
			this.menuItem4.Text = "-";
			// 
			// miMute
			// 
			this.miMute.Index = 6;
			this.miMute.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAudioMute,
            this.miVideoMute});
			this.miMute.Text = "Mute";
			// 
			// miAudioMute
			// 
			this.miAudioMute.Index = 0;
			this.miAudioMute.Text = "Audio (Mute/Un-Mute)";
			this.miAudioMute.Click += new System.EventHandler(this.miAudioMute_Click);
			// 
			// miVideoMute
			// 
			this.miVideoMute.Index = 1;
			this.miVideoMute.Text = "Video (Mute/Un-Mute)";
			this.miVideoMute.Click += new System.EventHandler(this.miVideoMute_Click);
			// 
			// miUserClass
			// 
			this.miUserClass.Index = 7;
			this.miUserClass.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miChair,
            this.miOperator,
            this.miOperatorInv,
            this.miParty,
            this.miAudience});
			this.miUserClass.Text = "User Class";
			// 
			// miChair
			// 
			this.miChair.Index = 0;
			this.miChair.RadioCheck = true;
			this.miChair.Text = "Chair";
			this.miChair.Click += new System.EventHandler(this.miChair_Click);
			// 
			// miOperator
			// 
			this.miOperator.Index = 1;
			this.miOperator.RadioCheck = true;
			this.miOperator.Text = "Operator (Visible)";
			this.miOperator.Click += new System.EventHandler(this.miOperator_Click);
			// 
			// miOperatorInv
			// 
			this.miOperatorInv.Index = 2;
			this.miOperatorInv.RadioCheck = true;
			this.miOperatorInv.Text = "Operator (Invisible)";
			this.miOperatorInv.Click += new System.EventHandler(this.miOperatorInv_Click);
			// 
			// miParty
			// 
			this.miParty.Index = 3;
			this.miParty.RadioCheck = true;
			this.miParty.Text = "Paticipant";
			this.miParty.Click += new System.EventHandler(this.miParty_Click);
			// 
			// miAudience
			// 
			this.miAudience.Index = 4;
			this.miAudience.RadioCheck = true;
			this.miAudience.Text = "Audience";
			this.miAudience.Click += new System.EventHandler(this.miAudience_Click);
			// 
			// miSnaphot
			// 
			this.miSnaphot.Index = 8;
			this.miSnaphot.Text = "Snapshot";
			this.miSnaphot.Click += new System.EventHandler(this.miSnaphot_Click);
			// 
			// tModelParty
			// 
			this.tModelParty.RowHeight = 28;
			// 
			// lbParticipantTitle
			// 
			this.lbParticipantTitle.Angle = 0F;
			this.lbParticipantTitle.BackColor = System.Drawing.Color.Transparent;
			this.lbParticipantTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbParticipantTitle.Controls.Add(this.lbParty);
			this.lbParticipantTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbParticipantTitle.EndColor = System.Drawing.Color.Gainsboro;
			this.lbParticipantTitle.ForeColor = System.Drawing.Color.LightSkyBlue;
			this.lbParticipantTitle.Location = new System.Drawing.Point(0, 0);
			this.lbParticipantTitle.Name = "lbParticipantTitle";
			this.lbParticipantTitle.ShadowColor = System.Drawing.Color.Black;
			this.lbParticipantTitle.Size = new System.Drawing.Size(897, 24);
			this.lbParticipantTitle.StartColor = System.Drawing.Color.DarkGray;
			this.lbParticipantTitle.TabIndex = 5;
			this.lbParticipantTitle.XOffset = 1F;
			this.lbParticipantTitle.YOffset = 1F;
			this.lbParticipantTitle.Click += new System.EventHandler(this.lbParticipantTitle_Click);
			// 
			// lbParty
			// 
			this.lbParty.AutoSize = true;
			this.lbParty.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lbParty.ForeColor = System.Drawing.Color.Black;
			this.lbParty.Location = new System.Drawing.Point(8, 4);
			this.lbParty.Name = "lbParty";
			this.lbParty.Size = new System.Drawing.Size(71, 12);
			this.lbParty.TabIndex = 0;
			this.lbParty.Text = "Participants";
			// 
			// pnlSnapshot
			// 
			this.pnlSnapshot.BackColor = System.Drawing.SystemColors.Control;
			this.pnlSnapshot.Controls.Add(this.scrSnapshot);
			this.pnlSnapshot.Controls.Add(this.ckAutoRefresh);
			this.pnlSnapshot.Controls.Add(this.btnRefresh);
			this.pnlSnapshot.Controls.Add(this.pnlRefresh);
			this.pnlSnapshot.Controls.Add(this.pnlSnapshotTop);
			this.pnlSnapshot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pnlSnapshot.Location = new System.Drawing.Point(480, 56);
			this.pnlSnapshot.Name = "pnlSnapshot";
			this.pnlSnapshot.Size = new System.Drawing.Size(230, 230);
			this.pnlSnapshot.TabIndex = 15;
			this.pnlSnapshot.Visible = false;
			// 
			// ckAutoRefresh
			// 
			this.ckAutoRefresh.Checked = true;
			this.ckAutoRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckAutoRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ckAutoRefresh.Location = new System.Drawing.Point(7, 5);
			this.ckAutoRefresh.Name = "ckAutoRefresh";
			this.ckAutoRefresh.Size = new System.Drawing.Size(13, 13);
			this.ckAutoRefresh.TabIndex = 0;
			this.ckAutoRefresh.CheckedChanged += new System.EventHandler(this.ckAutoRefresh_CheckedChanged);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRefresh.Enabled = false;
			this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRefresh.Location = new System.Drawing.Point(163, 2);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(64, 19);
			this.btnRefresh.TabIndex = 1;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// pnlRefresh
			// 
			this.pnlRefresh.BackColor = System.Drawing.SystemColors.Control;
			this.pnlRefresh.Controls.Add(this.label3);
			this.pnlRefresh.Controls.Add(this.btnApply);
			this.pnlRefresh.Controls.Add(this.tbSnapshotInterval);
			this.pnlRefresh.Controls.Add(this.label2);
			this.pnlRefresh.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlRefresh.Location = new System.Drawing.Point(0, 193);
			this.pnlRefresh.Name = "pnlRefresh";
			this.pnlRefresh.Size = new System.Drawing.Size(230, 37);
			this.pnlRefresh.TabIndex = 24;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(144, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "sec";
			// 
			// btnApply
			// 
			this.btnApply.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnApply.Location = new System.Drawing.Point(176, 7);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(51, 23);
			this.btnApply.TabIndex = 2;
			this.btnApply.Text = "Apply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// tbSnapshotInterval
			// 
			this.tbSnapshotInterval.Location = new System.Drawing.Point(104, 8);
			this.tbSnapshotInterval.Name = "tbSnapshotInterval";
			this.tbSnapshotInterval.Size = new System.Drawing.Size(40, 20);
			this.tbSnapshotInterval.TabIndex = 1;
			this.tbSnapshotInterval.Text = "5";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(82, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Refresh Interval";
			// 
			// pnlSnapshotTop
			// 
			this.pnlSnapshotTop.Angle = 0F;
			this.pnlSnapshotTop.BackColor = System.Drawing.Color.Transparent;
			this.pnlSnapshotTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlSnapshotTop.Controls.Add(this.label1);
			this.pnlSnapshotTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSnapshotTop.EndColor = System.Drawing.Color.WhiteSmoke;
			this.pnlSnapshotTop.ForeColor = System.Drawing.Color.LightBlue;
			this.pnlSnapshotTop.Location = new System.Drawing.Point(0, 0);
			this.pnlSnapshotTop.Name = "pnlSnapshotTop";
			this.pnlSnapshotTop.ShadowColor = System.Drawing.Color.Black;
			this.pnlSnapshotTop.Size = new System.Drawing.Size(230, 23);
			this.pnlSnapshotTop.StartColor = System.Drawing.Color.DarkGray;
			this.pnlSnapshotTop.TabIndex = 6;
			this.pnlSnapshotTop.XOffset = 1F;
			this.pnlSnapshotTop.YOffset = 1F;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(8, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(93, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "    Auto Refresh";
			// 
			// imgConferenceImageList
			// 
			this.imgConferenceImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgConferenceImageList.ImageStream")));
			this.imgConferenceImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgConferenceImageList.Images.SetKeyName(0, "");
			this.imgConferenceImageList.Images.SetKeyName(1, "");
			this.imgConferenceImageList.Images.SetKeyName(2, "");
			this.imgConferenceImageList.Images.SetKeyName(3, "");
			this.imgConferenceImageList.Images.SetKeyName(4, "");
			this.imgConferenceImageList.Images.SetKeyName(5, "");
			this.imgConferenceImageList.Images.SetKeyName(6, "");
			this.imgConferenceImageList.Images.SetKeyName(7, "");
			this.imgConferenceImageList.Images.SetKeyName(8, "");
			this.imgConferenceImageList.Images.SetKeyName(9, "");
			this.imgConferenceImageList.Images.SetKeyName(10, "");
			this.imgConferenceImageList.Images.SetKeyName(11, "");
			this.imgConferenceImageList.Images.SetKeyName(12, "");
			this.imgConferenceImageList.Images.SetKeyName(13, "");
			this.imgConferenceImageList.Images.SetKeyName(14, "");
			this.imgConferenceImageList.Images.SetKeyName(15, "");
			this.imgConferenceImageList.Images.SetKeyName(16, "");
			// 
			// pnlConference
			// 
			this.pnlConference.Controls.Add(this.taSession);
			this.pnlConference.Controls.Add(this.lbConferenceTitle);
			this.pnlConference.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlConference.Location = new System.Drawing.Point(0, 0);
			this.pnlConference.Name = "pnlConference";
			this.pnlConference.Size = new System.Drawing.Size(897, 289);
			this.pnlConference.TabIndex = 11;
			// 
			// taSession
			// 
			this.taSession.BorderColor = System.Drawing.Color.Black;
			this.taSession.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.taSession.ColumnModel = this.cModelSession;
			this.taSession.ContextMenu = this.cmConference;
			this.taSession.DataMember = null;
			this.taSession.DataSourceColumnBinder = dataSourceColumnBinder2;
			this.taSession.Dock = System.Windows.Forms.DockStyle.Fill;
			this.taSession.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.taSession.FullRowSelect = true;
			this.taSession.GridLines = XPTable.Models.GridLines.Both;
			this.taSession.GridLineStyle = XPTable.Models.GridLineStyle.Dash;
			this.taSession.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.taSession.Location = new System.Drawing.Point(0, 24);
			this.taSession.Name = "taSession";
            this.taSession.NoItemsText = "";
			this.taSession.SelectionBackColor = System.Drawing.Color.LightBlue;
			this.taSession.SelectionForeColor = System.Drawing.Color.Black;
			this.taSession.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.taSession.Size = new System.Drawing.Size(897, 265);
			this.taSession.TabIndex = 13;
			this.taSession.TableModel = this.tModelSession;
			this.taSession.UnfocusedBorderColor = System.Drawing.Color.Black;
			this.taSession.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.taSession.CellMouseEnter += new XPTable.Events.CellMouseEventHandler(this.taSession_CellMouseEnter);
			this.taSession.MouseDown += new System.Windows.Forms.MouseEventHandler(this.taSession_MouseDown);
			this.taSession.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.taSession_SelectionChanged);
			this.taSession.DoubleClick += new System.EventHandler(this.taSession_DoubleClick);
			this.taSession.CellMouseDown += new XPTable.Events.CellMouseEventHandler(this.taSession_CellMouseDown);
			// 
			// cModelSession
			// 
			this.cModelSession.Columns.AddRange(new XPTable.Models.Column[] {
            this.icConferenceName,
            this.tcConferenceNumber,
            this.tcStatus,
            this.icConferenceT,
            this.tcStartTime,
            this.tcDuration,
            this.icMediaT,
            this.tcFloorFullScr,
            this.tcLayoutMode,
            this.tcArrangeMode,
            this.tcVideoLayout,
            this.tcParticipantCount});
			this.cModelSession.HeaderHeight = 18;
			// 
			// icConferenceName
			// 
			this.icConferenceName.ContentWidth = 109;
			this.icConferenceName.Text = "Conference Name";
			this.icConferenceName.Width = 100;
			// 
			// tcConferenceNumber
			// 
			this.tcConferenceNumber.ContentWidth = 121;
			this.tcConferenceNumber.Editable = false;
			this.tcConferenceNumber.Text = "Conference Number";
			this.tcConferenceNumber.Width = 110;
			// 
			// tcStatus
			// 
			this.tcStatus.ContentWidth = 41;
			this.tcStatus.Editable = false;
			this.tcStatus.Text = "Status";
			this.tcStatus.Width = 60;
			// 
			// icConferenceT
			// 
			this.icConferenceT.ContentWidth = 104;
            this.icConferenceT.Text = "Conference Type";
			this.icConferenceT.Width = 100;
			// 
			// tcStartTime
			// 
			this.tcStartTime.ContentWidth = 63;
			this.tcStartTime.Editable = false;
            this.tcStartTime.Text = "Start Time";
			this.tcStartTime.Width = 110;
			// 
			// tcDuration
			// 
			this.tcDuration.ContentWidth = 53;
			this.tcDuration.Text = "Duration";
			this.tcDuration.Width = 70;
			// 
			// icMediaT
			// 
			this.icMediaT.ContentWidth = 71;
            this.icMediaT.Text = "Media Type";
			this.icMediaT.Width = 80;
			// 
			// tcFloorFullScr
			// 
			this.tcFloorFullScr.ContentWidth = 118;
			this.tcFloorFullScr.Editable = false;
			this.tcFloorFullScr.Text = "Floor to Full Screen";
			this.tcFloorFullScr.Width = 80;
			// 
			// tcLayoutMode
			// 
			this.tcLayoutMode.ContentWidth = 79;
			this.tcLayoutMode.Editable = false;
			this.tcLayoutMode.Text = "Layout Mode";
			this.tcLayoutMode.Width = 80;
			// 
			// tcArrangeMode
			// 
			this.tcArrangeMode.ContentWidth = 85;
			this.tcArrangeMode.Editable = false;
			this.tcArrangeMode.Text = "Arrange Mode";
			this.tcArrangeMode.Width = 80;
			// 
			// tcVideoLayout
			// 
			this.tcVideoLayout.ContentWidth = 43;
			this.tcVideoLayout.ImageOnRight = true;
			this.tcVideoLayout.Text = "Layout";
			this.tcVideoLayout.Width = 50;
			// 
			// tcParticipantCount
			// 
			this.tcParticipantCount.ContentWidth = 0;
			this.tcParticipantCount.Editable = false;
			this.tcParticipantCount.Text = "No. of Participants";
			this.tcParticipantCount.Width = 60;
			// 
			// cmConference
			// 
			this.cmConference.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miLayoutMode,
            this.miArrangeMode,
            this.miAllMute,
            this.miLayoutView,
            this.miFloorFullScr,
            this.miSave});
			// 
			// miLayoutMode
			// 
			this.miLayoutMode.Index = 0;
			this.miLayoutMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSymm,
            this.miAsymm,
            this.miManual});
			this.miLayoutMode.Text = "Layout Mode";
			// 
			// miSymm
			// 
			this.miSymm.Index = 0;
			this.miSymm.RadioCheck = true;
			this.miSymm.Text = "Auto (Symmetric)";
			this.miSymm.Click += new System.EventHandler(this.miSymm_Click);
			// 
			// miAsymm
			// 
			this.miAsymm.Index = 1;
			this.miAsymm.RadioCheck = true;
			this.miAsymm.Text = "Auto (Asymmetric)";
			this.miAsymm.Click += new System.EventHandler(this.miAsymm_Click);
			// 
			// miManual
			// 
			this.miManual.Index = 2;
			this.miManual.RadioCheck = true;
			this.miManual.Text = "Manual";
			this.miManual.Click += new System.EventHandler(this.miManual_Click);
			// 
			// miArrangeMode
			// 
			this.miArrangeMode.Index = 1;
			this.miArrangeMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDynamic,
            this.miFixed,
            this.miFixedCr});
			this.miArrangeMode.Text = "Arrange Layout";
			// 
			// miDynamic
			// 
			this.miDynamic.Index = 0;
			this.miDynamic.RadioCheck = true;
			this.miDynamic.Text = "Dynamic";
			this.miDynamic.Click += new System.EventHandler(this.miDynamic_Click);
			// 
			// miFixed
			// 
			this.miFixed.Index = 1;
			this.miFixed.RadioCheck = true;
			this.miFixed.Text = "Fixed";
			this.miFixed.Click += new System.EventHandler(this.miFixed_Click);
			// 
			// miFixedCr
			// 
			this.miFixedCr.Index = 2;
			this.miFixedCr.RadioCheck = true;
			this.miFixedCr.Text = "Fixed (Center Reserved)";
			this.miFixedCr.Click += new System.EventHandler(this.miFixedCr_Click);
			// 
			// miAllMute
			// 
			this.miAllMute.Index = 2;
			this.miAllMute.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAllAudioMute,
            this.miAllVideoMute,
            this.menuItem1,
            this.miAllAudioUnMute,
            this.miAllVideoUnMute});
			this.miAllMute.Text = "Mute";
			// 
			// miAllAudioMute
			// 
			this.miAllAudioMute.Index = 0;
			this.miAllAudioMute.Text = "All Audio Mute";
			this.miAllAudioMute.Click += new System.EventHandler(this.miAllAudioMute_Click);
			// 
			// miAllVideoMute
			// 
			this.miAllVideoMute.Index = 1;
			this.miAllVideoMute.Text = "All Video Mute";
			this.miAllVideoMute.Click += new System.EventHandler(this.miAllVideoMute_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// miAllAudioUnMute
			// 
			this.miAllAudioUnMute.Index = 3;
			this.miAllAudioUnMute.Text = "All Audio Un-Mute";
			this.miAllAudioUnMute.Click += new System.EventHandler(this.miAllAudioUnMute_Click);
			// 
			// miAllVideoUnMute
			// 
			this.miAllVideoUnMute.Index = 4;
			this.miAllVideoUnMute.Text = "All Video Un-Mute";
			this.miAllVideoUnMute.Click += new System.EventHandler(this.miAllVideoUnMute_Click);
			// 
			// miLayoutView
			// 
			this.miLayoutView.Index = 3;
			this.miLayoutView.Text = "Layout View";
			this.miLayoutView.Click += new System.EventHandler(this.miLayoutView_Click);
			// 
			// miFloorFullScr
			// 
			this.miFloorFullScr.Index = 4;
			this.miFloorFullScr.Text = "Floor to Full Screen (On/Off)";
			this.miFloorFullScr.Click += new System.EventHandler(this.miFloorFullScr_Click);
			// 
			// miSave
			// 
			this.miSave.Index = 5;
			this.miSave.Text = "Save Video Conference Configuration";
			this.miSave.Click += new System.EventHandler(this.miSave_Click);
			// 
			// tModelSession
			// 
			this.tModelSession.RowHeight = 28;
			// 
			// lbConferenceTitle
			// 
			this.lbConferenceTitle.Angle = 0F;
			this.lbConferenceTitle.BackColor = System.Drawing.Color.Transparent;
			this.lbConferenceTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbConferenceTitle.Controls.Add(this.lbConference);
			this.lbConferenceTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbConferenceTitle.EndColor = System.Drawing.Color.Gainsboro;
			this.lbConferenceTitle.ForeColor = System.Drawing.Color.LightSkyBlue;
			this.lbConferenceTitle.Location = new System.Drawing.Point(0, 0);
			this.lbConferenceTitle.Name = "lbConferenceTitle";
			this.lbConferenceTitle.ShadowColor = System.Drawing.Color.Black;
			this.lbConferenceTitle.Size = new System.Drawing.Size(897, 24);
			this.lbConferenceTitle.StartColor = System.Drawing.Color.DarkGray;
			this.lbConferenceTitle.TabIndex = 11;
			this.lbConferenceTitle.XOffset = 1F;
			this.lbConferenceTitle.YOffset = 1F;
			// 
			// lbConference
			// 
			this.lbConference.AutoSize = true;
			this.lbConference.BackColor = System.Drawing.Color.Transparent;
			this.lbConference.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lbConference.ForeColor = System.Drawing.Color.Black;
			this.lbConference.Location = new System.Drawing.Point(8, 4);
			this.lbConference.Name = "lbConference";
			this.lbConference.Size = new System.Drawing.Size(70, 12);
			this.lbConference.TabIndex = 0;
			this.lbConference.Text = "Conference";
			// 
			// numberColumn1
			// 
			this.numberColumn1.ContentWidth = 0;
			this.numberColumn1.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numberColumn1.ShowUpDownButtons = true;
			this.numberColumn1.Text = "Mic.";
			this.numberColumn1.Width = 50;
			// 
			// numberColumn2
			// 
			this.numberColumn2.ContentWidth = 0;
			this.numberColumn2.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numberColumn2.ShowUpDownButtons = true;
			this.numberColumn2.Text = "Speaker";
			this.numberColumn2.Width = 50;
			// 
			// scrSnapshot
			// 
			this.scrSnapshot.BackColor = System.Drawing.Color.Gray;
			this.scrSnapshot.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.scrSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrSnapshot.Location = new System.Drawing.Point(0, 23);
			this.scrSnapshot.Name = "scrSnapshot";
			this.scrSnapshot.SCREEN_HEIGHT = 170;
			this.scrSnapshot.SCREEN_WIDTH = 230;
			this.scrSnapshot.SCREEN_X = 0;
			this.scrSnapshot.SCREEN_Y = 0;
			this.scrSnapshot.Size = new System.Drawing.Size(230, 170);
			this.scrSnapshot.TabIndex = 25;
			// 
			// ActiveConferencePanel
			// 
			this.Controls.Add(this.pnlSnapshot);
			this.Controls.Add(this.pnlConference);
			this.Controls.Add(this.pnlParticipant);
			this.Name = "ActiveConferencePanel";
			this.Size = new System.Drawing.Size(897, 489);
			this.pnlParticipant.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.taParty)).EndInit();
			this.lbParticipantTitle.ResumeLayout(false);
			this.lbParticipantTitle.PerformLayout();
			this.pnlSnapshot.ResumeLayout(false);
			this.pnlRefresh.ResumeLayout(false);
			this.pnlRefresh.PerformLayout();
			this.pnlSnapshotTop.ResumeLayout(false);
			this.pnlSnapshotTop.PerformLayout();
			this.pnlConference.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.taSession)).EndInit();
			this.lbConferenceTitle.ResumeLayout(false);
			this.lbConferenceTitle.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public string Host
		{
			get {return m_sHost;}
		}

		public int CtrlPort
		{
			get {return m_nPort;}
		}

		public string HttpId
		{
			get {return m_sHttpId;}
		}

		public string HttpPwd
		{
			get {return m_sHttpPwd;}
		}

		public bool HttpAuth
		{
			get {return m_bAuth;}
		}

		private void initCombo()
		{
		}

		public weltedex.comm.RowItem GetSessionListItem(string sId)
		{
			for (int i = 0; i < this.taSession.TableModel.Rows.Count; i++)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.TableModel.Rows[i];
				if (sId.CompareTo(item.Id) == 0)
				{
					return item;
				}
			}
			return null;
		}

		public weltedex.comm.RowItem GetPartyListItem(string sId)
		{
			for (int i = 0; i < this.taParty.TableModel.Rows.Count; i++)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[i];
				if (sId.CompareTo(item.Id) == 0)
				{
					return item;
				}
			}
			return null;
		}
        
		public void ClearUpdatedSession()
		{
			for (int i = 0; i < this.taSession.TableModel.Rows.Count; i++)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.TableModel.Rows[i];
				item.Updated = 0;
			}
		}

		public void RemoveNotUpdateSession()
		{
			for (int i = 0; i < this.taSession.TableModel.Rows.Count; i++)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.TableModel.Rows[i];
				if (item.Updated == 0)
				{
					this.taSession.TableModel.Rows.Remove(item);
					i--;
				}
			}
		}

		public weltedex.share.control.CTable GetSessionListControl()
		{
			return this.taSession;
		}

		public weltedex.share.control.CTable GetPartyListControl()
		{
			return this.taParty;
		}

		public void removeLayoutViewFrm()
		{
			this.m_oLayoutViewFrm = null;
		}

		public string GetSelectedVideoLayout()
		{
			try
			{
				weltedex.comm.RowItem selectedItem = m_oSelectedSessionItem;
				if (selectedItem != null)
				{
					return selectedItem.VideoLayout;
				}
			}
			catch (Exception) { }

			return "L1";
		}

		private void taSession_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.taSession.SelectedItems.Length > 0)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
				if (item != null)
				{
					try
					{
						lock (taParty)
						{
							this.lbParty.Text = "  Participants (" + item.Cells[0].Text + ")";
							this.taParty.TableModel.Rows.Clear();
							if (m_oPartyThread == null)
							{
								oPartyProcess = new weltedex.ui.services.conference.process.PartyProcess(this, item.Id);
								oPartyProcess.OnParticipantsReceived += new weltedex.ui.services.conference.process.ParticipantsReceivedHandler(PartyProcess_OnParticipantsReceived);
								m_oPartyThread = new System.Threading.Thread(new System.Threading.ThreadStart(oPartyProcess.Execute));
								m_oPartyThread.IsBackground = true;
								m_oPartyThread.Name = "Active Conferences - Party";
								m_oPartyThread.Start();
							}
							else
							{
								oPartyProcess.SetSessionId(item.Id);
							}

							if (m_sSelectedSessionId.CompareTo("") != 0 && m_sSelectedSessionId.CompareTo(item.Id) != 0 &&
								m_sCurrentSnapshotSessId.CompareTo("") != 0)
							{
								StopSnapshot(m_sSelectedSessionId, m_sCurrentSnapshotSessId);
							}

							m_oSelectedSessionItem = item;
							m_sSelectedSessionId = item.Id;
							m_nPartyConferenceType = item.Type;
						}
					}
					catch (Exception ex)
					{
						weltedex.debug.DebugView.Debug.println(ex.ToString());
					}
				}
			}
		}

		private void miAddParty_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to add this party?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/addparty/" + weltedex.comm.Common.GetMediaTypeString(m_oSelectedPartyItem.MediaType) + "/" +
						weltedex.comm.Common.GetUserClassString(m_oSelectedPartyItem.UserClass) + "/" + m_oSelectedSessionItem.CallId + "/" + m_oSelectedPartyItem.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						m_oSelectedPartyItem.Cells[10].Text = res.ReasonString;
						System.Windows.Forms.MessageBox.Show(this, "Add participant failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.Cells[3].Text = weltedex.comm.Common.GetPartyStateString(2); //connecting...
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miRemoveParty_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to remove this party?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/removeparty/" + m_oSelectedSessionItem.CallId + "/" + m_oSelectedPartyItem.Cells[1].Text);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						m_oSelectedPartyItem.Cells[10].Text = res.ReasonString;
						System.Windows.Forms.MessageBox.Show(this, "Remove participant failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.Cells[3].Text = weltedex.comm.Common.GetPartyStateString(3); //closing...
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miSymm_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set symmetric layout mode?", "Conference", 
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/layout/auto-symmetric/" + item.CallId);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set layout mode failed! : " + res.ReasonString, "Layout",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						item.LayoutMode = weltedex.comm.Common.CONFERENCE_LAYOUT_MODE_AUTO_SYMMETRIC;
						item.Cells[8].Text = weltedex.comm.Common.GetConferenceLayoutModeString(item.LayoutMode);
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miAsymm_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set asymmetric layout mode?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/layout/auto-asymmetric/" + item.CallId);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set layout mode failed! : " + res.ReasonString, "Layout",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						item.LayoutMode = weltedex.comm.Common.CONFERENCE_LAYOUT_MODE_AUTO_ASYMMETRIC;
						item.Cells[8].Text = weltedex.comm.Common.GetConferenceLayoutModeString(item.LayoutMode);
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miManual_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set manual layout mode?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/layout/manual/" + item.VideoLayout + "/" + item.CallId);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set layout mode failed! : " + res.ReasonString, "Layout",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						item.LayoutMode = weltedex.comm.Common.CONFERENCE_LAYOUT_MODE_MANUAL;
						item.Cells[8].Text = weltedex.comm.Common.GetConferenceLayoutModeString(item.LayoutMode);
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miDynamic_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set dynamic arrange mode?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/arrange/dynamic/" + item.CallId);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set arrange mode failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						item.ArrangeMode = weltedex.comm.Common.CONFERENCE_ARRANGE_MODE_DYNAMIC;
						item.Cells[9].Text = weltedex.comm.Common.GetConferenceArrangeModeString(item.ArrangeMode);
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miFixed_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set fixed arrange mode?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/arrange/fixed/" + item.CallId);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set arrange mode failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						item.ArrangeMode = weltedex.comm.Common.CONFERENCE_ARRANGE_MODE_FIXED_ORDER;
						item.Cells[9].Text = weltedex.comm.Common.GetConferenceArrangeModeString(item.ArrangeMode);
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miFixedCr_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set fixed(center-reserved) arrange mode?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/arrange/fixed-center-reserved/" + item.CallId);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set arrange mode failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						item.ArrangeMode = weltedex.comm.Common.CONFERENCE_ARRANGE_MODE_FIXED_CENTER_RESERVED;
						item.Cells[9].Text = weltedex.comm.Common.GetConferenceArrangeModeString(item.ArrangeMode);
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miFloorFullScr_Click(object sender, System.EventArgs e)
		{
			if (this.miFloorFullScr.Checked)
			{
				if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set disable floor to full-screen?", "Conference",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					try
					{
						http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
							((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

						weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
						http.CliResult res = mgr.SendCli("/configure/call-manager/conference/floor-full/disable/" + item.CallId);
						if (res.ResultCode == http.CliResult.FAIL)
						{
							System.Windows.Forms.MessageBox.Show(this, "Set disable floor to full-screen failed! : " + res.ReasonString, "Conference",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						}
						else
						{
							item.FloorToFullScreen = 2;
							item.Cells[7].Text = weltedex.comm.Common.GetConferenceFloorFullScrString(item.FloorToFullScreen);
						}
					}
					catch (Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set enable floor to full-screen?", "Conference",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					try
					{
						http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
							((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

						weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
						http.CliResult res = mgr.SendCli("/configure/call-manager/conference/floor-full/enable/" + item.CallId);
						if (res.ResultCode == http.CliResult.FAIL)
						{
							System.Windows.Forms.MessageBox.Show(this, "Set enable floor to full-screen failed! : " + res.ReasonString, "Conference",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						}
						else
						{
							item.FloorToFullScreen = weltedex.comm.Common.CONFERENCE_FLOOR_FULL_SCREEN_ENABLE;
							item.Cells[7].Text = weltedex.comm.Common.GetConferenceFloorFullScrString(item.FloorToFullScreen);
						}
					}
					catch (Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
		}

		private void miAssignFloor_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set assign floor?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/assign-floor/" + m_oSelectedSessionItem.CallId + "/" + m_oSelectedPartyItem.Cells[1].Text);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set assign floor failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.FloorToFullScreen = weltedex.comm.Common.CONFERENCE_FLOOR_FULL_SCREEN_ENABLE;
						m_oSelectedPartyItem.Cells[8].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_YELLOW_ARROW];
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}			
		}

		private void miReleaseFloor_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set release floor?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/release-floor/" + m_oSelectedSessionItem.CallId + "/" + m_oSelectedPartyItem.Cells[1].Text);
					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set release floor failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.FloorToFullScreen = 0;
						m_oSelectedPartyItem.Cells[8].Image = null;
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miAudioMute_Click(object sender, System.EventArgs e)
		{
			if (this.miAudioMute.Checked)
			{
				if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set audio un-mute?", "Conference",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					try
					{
						http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
							((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

						http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/unmute/audio/" + m_oSelectedSessionItem.CallId + "/" +
							m_oSelectedPartyItem.Cells[1].Text);

						if (res.ResultCode == http.CliResult.FAIL)
						{
							System.Windows.Forms.MessageBox.Show(this, "Set audio un-mute failed! : " + res.ReasonString, "Conference",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						}
						else
						{
							m_oSelectedPartyItem.AudioMute = weltedex.comm.Common.CONFERENCE_UNMUTE;
							m_oSelectedPartyItem.Cells[4].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_AUDIO];
						}
					}
					catch (Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set audio mute?", "Conference",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					try
					{
						http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
							((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

						http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/mute/audio/" + m_oSelectedSessionItem.CallId + "/" +
							m_oSelectedPartyItem.Cells[1].Text);

						if (res.ResultCode == http.CliResult.FAIL)
						{
							System.Windows.Forms.MessageBox.Show(this, "Set audio mute failed! : " + res.ReasonString, "Conference",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						}
						else
						{
							m_oSelectedPartyItem.AudioMute = weltedex.comm.Common.CONFERENCE_MUTE;
							m_oSelectedPartyItem.Cells[4].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_AUDIO_MUTE];
						}
					}
					catch (Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
		}

		private void miVideoMute_Click(object sender, System.EventArgs e)
		{
			if (this.miVideoMute.Checked)
			{
				if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set video un-mute?", "Conference",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					try
					{
						http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
							((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

						http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/unmute/video/" + m_oSelectedSessionItem.CallId + "/" +
							m_oSelectedPartyItem.Cells[1].Text);

						if (res.ResultCode == http.CliResult.FAIL)
						{
							System.Windows.Forms.MessageBox.Show(this, "Set video un-mute failed! : " + res.ReasonString, "Conference",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						}
						else
						{
							m_oSelectedPartyItem.VideoMute = weltedex.comm.Common.CONFERENCE_UNMUTE;
							m_oSelectedPartyItem.Cells[5].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_VIDEO];
						}
					}
					catch (Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set video mute?", "Conference",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					try
					{
						http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
							((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

						http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/mute/video/" + m_oSelectedSessionItem.CallId + "/" +
							m_oSelectedPartyItem.Cells[1].Text);

						if (res.ResultCode == http.CliResult.FAIL)
						{
							System.Windows.Forms.MessageBox.Show(this, "Set video mute failed! : " + res.ReasonString, "Conference",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						}
						else
						{
							m_oSelectedPartyItem.VideoMute = weltedex.comm.Common.CONFERENCE_MUTE;
							m_oSelectedPartyItem.Cells[5].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_VIDEO_MUTE];
						}
					}
					catch (Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
		}

		private void miChair_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set chair user-class?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/userclass/chair/" + m_oSelectedSessionItem.CallId + "/" +
						m_oSelectedPartyItem.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set chair user-class failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.UserClass = weltedex.comm.Common.CONFERENCE_CLASS_CHAIR;
						m_oSelectedPartyItem.Cells[0].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_USER_CHAIR];
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miOperator_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set operator user-class?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/userclass/operator/" + m_oSelectedSessionItem.CallId + "/" +
						m_oSelectedPartyItem.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set operator user-class failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.UserClass = weltedex.comm.Common.CONFERENCE_CLASS_OPERATOR;
						m_oSelectedPartyItem.Cells[0].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_USER_OPERATOR];
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miOperatorInv_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set invisible operator user-class?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/userclass/inv-operator/" + m_oSelectedSessionItem.CallId + "/" +
						m_oSelectedPartyItem.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set invisible operator user-class failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.UserClass = weltedex.comm.Common.CONFERENCE_CLASS_INV_OPERATOR;
						m_oSelectedPartyItem.Cells[0].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_USER_OPERATOR_INV];
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miParty_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set participant user-class?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/userclass/participant/" + m_oSelectedSessionItem.CallId + "/" +
						m_oSelectedPartyItem.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set participant user-class failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.UserClass = weltedex.comm.Common.CONFERENCE_CLASS_PARTICIPATE;
						m_oSelectedPartyItem.Cells[0].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_USER_PARTY];
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void miAudience_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want to set audience user-class?", "Conference",
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/userclass/audience/" + m_oSelectedSessionItem.CallId + "/" +
						m_oSelectedPartyItem.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set audience user-class failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						m_oSelectedPartyItem.UserClass = weltedex.comm.Common.CONFERENCE_CLASS_AUDIENCE;
						m_oSelectedPartyItem.Cells[0].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_USER_AUDIENCE];
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void OnItemClicked(object sender, weltedex.share.ImageListPopupEventArgs e)
		{
			try
			{
				if (sender.Equals(m_oVideoLayoutPopup))
				{
					weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
					if (item != null)
					{
						string sLayoutCode = weltedex.comm.Common.LayoutCode[e.SelectedItem];
						bool bFlag = ChangeVideoLayout(item.CallId.ToString(), sLayoutCode);
						if (bFlag)
						{
							item.VideoLayout = sLayoutCode;
							item.Cells[10].Image = weltedex.comm.Common.ImgResource.imgVideoLayout.Images[e.SelectedItem];
							
							for (int i = 0; i < this.taParty.TableModel.Rows.Count; i++)
							{
								weltedex.comm.RowItem partyItem = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[i];
								if (partyItem.Position != -1)
								{
									if (weltedex.comm.Common.LayoutHash.ContainsKey(sLayoutCode))
									{
										weltedex.comm.VideoLayoutItem videoLayoitem = (weltedex.comm.VideoLayoutItem)weltedex.comm.Common.LayoutHash[sLayoutCode];
										try
										{
											partyItem.Cells[9].Image = videoLayoitem.GetlayoutPosImageList().Images[partyItem.Position];
										}
										catch (Exception exc)
										{
											partyItem.Cells[9].Image = videoLayoitem.GetlayoutPosImageList().Images[0];
										}
									}
								}
							}
						}
					}
				}
				else
				{
					weltedex.comm.RowItem partyItem = (weltedex.comm.RowItem)this.taParty.SelectedItems[0];
					if (partyItem != null)
					{
						if (m_oSelectedSessionItem.ArrangeMode == weltedex.comm.Common.CONFERENCE_ARRANGE_MODE_FIXED_CENTER_RESERVED &&
							m_oSelectedSessionItem.VideoLayout.IndexOf('A') != -1 && e.SelectedItem == 0)
						{
							System.Windows.Forms.MessageBox.Show(this, "Arrage mode is Fixed(Center reserved), can not change layout position by Center.",
								"Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
							return; // A1 Layout일 때는 중간으로 이동 못함.
						}

						bool bFlag = ChangePartyLayoutPos(m_oSelectedSessionItem.CallId.ToString(), partyItem.Cells[1].Text, e.SelectedItem);
						if (bFlag)
						{
							partyItem.Position = e.SelectedItem;
							string sLayoutCode = GetSelectedVideoLayout();
							if (weltedex.comm.Common.LayoutHash.ContainsKey(sLayoutCode))
							{
								weltedex.comm.VideoLayoutItem item = (weltedex.comm.VideoLayoutItem)weltedex.comm.Common.LayoutHash[sLayoutCode];
								partyItem.Cells[9].Image = item.GetlayoutPosImageList().Images[e.SelectedItem];
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
		}

		private bool ChangeVideoLayout(string sConferenceNum, string sLayoutCode)
		{
			try
			{
				http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
					((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);
							
				http.CliResult res = mgr.SendCli("/configure/call-manager/conference/layout/manual/" + sLayoutCode + "/" + sConferenceNum);
				if (res.ResultCode == http.CliResult.FAIL)
				{
					System.Windows.Forms.MessageBox.Show(this, "Set video layout failed! : " + res.ReasonString, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				else
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			return false;
		}

		public bool ChangePartyLayoutPos(string sConferenceNum, string sPartyNum, int nPosition)
		{
			try
			{
				http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
					((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

				http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/move/" + nPosition.ToString() + "/" + sConferenceNum + "/" + sPartyNum);
				if (res.ResultCode == http.CliResult.FAIL)
				{
					System.Windows.Forms.MessageBox.Show(this, "Set participant layout position failed! : " + res.ReasonString, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				else
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			return false;
		}

		private void taSession_CellMouseDown(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Column == 10)
			{
				try
				{
					weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.TableModel.Rows[e.Row];
					if (item.LayoutMode == weltedex.comm.Common.CONFERENCE_LAYOUT_MODE_MANUAL)
					{
						System.Drawing.Point pt = this.PointToScreen(new System.Drawing.Point(e.CellRect.X, e.CellRect.Y));
						m_oVideoLayoutPopup.Init(weltedex.comm.Common.ImgResource.imgVideoLayout, 8, 8, 5, //width/height
							6); //rows
						m_oVideoLayoutPopup.Show(pt.X - 165, pt.Y + 50);
					}
				}
				catch (Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
		}

		private void taParty_CellMouseDown(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			weltedex.comm.RowItem partyItem = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[e.Row];
			if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Column == 9 && partyItem != null &&
				partyItem.MediaType == weltedex.comm.Common.CONFERENCE_VIDEO && partyItem.UserClass != weltedex.comm.Common.CONFERENCE_CLASS_AUDIENCE &&
				partyItem.UserClass != weltedex.comm.Common.CONFERENCE_CLASS_INV_OPERATOR)
			{
				try
				{
					System.Drawing.Point pt = this.PointToScreen(new System.Drawing.Point(e.CellRect.X, e.CellRect.Y));
					int nRows = 0;
					int nColumns = 0;

					string sLayoutCode = GetSelectedVideoLayout();
					if (weltedex.comm.Common.LayoutHash.ContainsKey(sLayoutCode))
					{
						weltedex.comm.VideoLayoutItem layItem = (weltedex.comm.VideoLayoutItem)weltedex.comm.Common.LayoutHash[sLayoutCode];
						int nImageCount = layItem.GetlayoutPosImageList().Images.Count;
						if (nImageCount <= 4)
						{
							nRows = 2; nColumns = 2;
						}
						else if (nImageCount <= 9)
						{
							nRows = 3; nColumns = 3;
						}
						else if (nImageCount <= 16)
						{
							nRows = 4; nColumns = 4;
						}
						else if (nImageCount <= 25)
						{
							nRows = 5; nColumns = 5;
						}
						else if (nImageCount <= 36)
						{
							nRows = 6; nColumns = 6;
						}
						else if (nImageCount <= 64)
						{
							nRows = 8; nColumns = 8;
						}
                
						m_oPartyLayoutPosPopup.Init(layItem.GetlayoutPosImageList(), 8, 8, //width
							nRows, nColumns); //rows
						m_oPartyLayoutPosPopup.Show(pt.X + 10, pt.Y + this.taSession.Height + 80);
					}
				}
				catch (Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
		}

		private void taSession_CellMouseEnter(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			this.taSession.Cursor = System.Windows.Forms.Cursors.Default;
			if (e.Column == 10)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.TableModel.Rows[e.Row];
				if (item.MediaType == weltedex.comm.Common.CONFERENCE_MEDIA_VIDEO)
				{
					this.taSession.Cursor = System.Windows.Forms.Cursors.Hand;
				}						
			}
		}

		private void taParty_CellMouseEnter(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			this.taParty.Cursor = System.Windows.Forms.Cursors.Default;
			if (e.Column == 9)
			{
				this.taParty.Cursor = System.Windows.Forms.Cursors.Hand;	
			}			
		}

		private static string EscapeLdapFilterValue(string sValue)
		{
			if (sValue == null)
			{
				return sValue;
			}
			System.Text.StringBuilder sbEscaped = new System.Text.StringBuilder();
			foreach (char c in sValue)
			{
				switch (c)
				{
					case '\\': sbEscaped.Append("\\5c"); break;
					case '*': sbEscaped.Append("\\2a"); break;
					case '(': sbEscaped.Append("\\28"); break;
					case ')': sbEscaped.Append("\\29"); break;
					case '\0': sbEscaped.Append("\\00"); break;
					default: sbEscaped.Append(c); break;
				}
			}
			return sbEscaped.ToString();
		}

		private void miSave_Click(object sender, System.EventArgs e)
		{
			weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taSession.SelectedItems[0];
			if (item == null)
			{
				System.Windows.Forms.MessageBox.Show(this, "Please select to active conference list.", "Warning", 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			else
			{
				if (item.Type != weltedex.comm.Common.CONFERENCE_TYPE_AD_HOC && item.Type != weltedex.comm.Common.CONFERENCE_TYPE_MEET_ME)
				{
					return;
				}

				//Directory search
				string sFilter = "(&(objectClass="+weltedex.comm.Common.STR_CONFERENCE_OBJ_CLASS+")("+weltedex.comm.Common.STR_CONFERENCE_ATTR_CONF_ADDR_STRING+"="+
					EscapeLdapFilterValue(item.Cells[1].Text)+"))";			
				System.Collections.ArrayList results = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, weltedex.comm.Common.PATH_CONFERENCE_ROOMS);
				if (results.Count > 0)
				{
					weltedex.ldap.CLdapEntry ld = (weltedex.ldap.CLdapEntry)results[0];

					System.Collections.Hashtable conftable = new System.Collections.Hashtable();
					System.Text.StringBuilder strSessionInfo = new System.Text.StringBuilder();
					System.Collections.ArrayList paticipants = new System.Collections.ArrayList();

					//Session setting.
					if (ld.Attributes.ContainsKey(weltedex.comm.Common.STR_CONFERENCE_ATTR_SESSION_INFO))
					{
						string strTemp = ((weltedex.ldap.CAttribute)ld.Attributes[weltedex.comm.Common.STR_CONFERENCE_ATTR_SESSION_INFO]).Value;
						string[] sessionInfo = strTemp.Split(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER);
						for (int i = 0; i < sessionInfo.Length; i++)
						{
							if (i != 0)
							{
								strSessionInfo.Append(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER);
							}
							if (sessionInfo[i].IndexOf(weltedex.comm.Common.STR_CONF_SESSION_ATTR_LAYOUT_MODE) != -1)
							{
								strSessionInfo.Append(weltedex.comm.Common.STR_CONF_SESSION_ATTR_LAYOUT_MODE).
									Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL).Append(item.LayoutMode); //update
							}
							else if (sessionInfo[i].IndexOf(weltedex.comm.Common.STR_CONF_SESSION_ATTR_ARRANGE_MODE) != -1)
							{
								strSessionInfo.Append(weltedex.comm.Common.STR_CONF_SESSION_ATTR_ARRANGE_MODE).
									Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL).Append(item.ArrangeMode); //update
							}	
							else if (sessionInfo[i].IndexOf(weltedex.comm.Common.STR_CONF_SESSION_ATTR_LAYOUT_TYPE) != -1)
							{
								strSessionInfo.Append(weltedex.comm.Common.STR_CONF_SESSION_ATTR_LAYOUT_TYPE).
									Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL).Append(item.VideoLayout); //update
							}	
							else
							{
								strSessionInfo.Append(sessionInfo[i]);
							}
						}
					}

					//Participant setting.
					if (ld.Attributes.ContainsKey(weltedex.comm.Common.STR_CONFERENCE_ATTR_PARTICIPANT_INFO))
					{
						for (int i = 0; i < this.taParty.TableModel.Rows.Count; i++)
						{
							weltedex.comm.RowItem item2 = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[i];
							item2.Tag = 0;
						}

						System.Collections.ArrayList arrValues = ((weltedex.ldap.CAttribute)ld.Attributes[weltedex.comm.Common.STR_CONFERENCE_ATTR_PARTICIPANT_INFO]).getValues();
						for (int j = 0; j < arrValues.Count; j++)
						{
							weltedex.comm.RowItem tmpPartyItem = null;
							for (int x = 0; x < this.taParty.TableModel.Rows.Count; x++)
							{
								tmpPartyItem = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[x];
								if (tmpPartyItem.Cells[1].Text.CompareTo("") == 0)
								{ //Empty.
									continue;
								}
								else if (System.Array.IndexOf(arrValues[j].ToString().Split(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER), weltedex.comm.Common.CONF_PARTY_ATTR_ADDR_NUM+"="+
									tmpPartyItem.Cells[1].Text) != -1)
								{ //Exist.
									tmpPartyItem.Tag = 1; //For skip.
									break;
								}
								tmpPartyItem = null;
							}

							System.Text.StringBuilder strTmpPartyInfo = new System.Text.StringBuilder();
							string[] arrTmp = arrValues[j].ToString().Split(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER);
							for (int y = 0; y < arrTmp.Length; y++)
							{
								if (y != 0)
								{
									strTmpPartyInfo.Append(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER);
								}
								if (tmpPartyItem != null && arrTmp[y].IndexOf(weltedex.comm.Common.CONF_PARTY_ATTR_USER_CLASS) != -1)
								{ //User class update.
									strTmpPartyInfo.Append(weltedex.comm.Common.CONF_PARTY_ATTR_USER_CLASS).Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL).Append(tmpPartyItem.UserClass);
								}
								else if (tmpPartyItem != null && arrTmp[y].IndexOf(weltedex.comm.Common.CONF_PARTY_ATTR_SEAT_POS) != -1)
								{ //Seat position update.
									strTmpPartyInfo.Append(weltedex.comm.Common.CONF_PARTY_ATTR_SEAT_POS).Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL);
									if (tmpPartyItem.UserClass == weltedex.comm.Common.CONFERENCE_CLASS_AUDIENCE || tmpPartyItem.UserClass == weltedex.comm.Common.CONFERENCE_CLASS_INV_OPERATOR)
									{
										strTmpPartyInfo.Append(weltedex.comm.Common.CONF_PARTY_POSITION_INVISIBLE); //Invisible.
									}
									else
									{
										strTmpPartyInfo.Append(tmpPartyItem.Position);
									}
								} 
								else
								{
									strTmpPartyInfo.Append(arrTmp[y]);
								}
							}
							paticipants.Add(strTmpPartyInfo.ToString());
						}

						//New Paticipants
						for (int i = 0; i < this.taParty.TableModel.Rows.Count; i++)
						{
							weltedex.comm.RowItem newPartyItem = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[i];
							System.Text.StringBuilder strTmpPartyInfo = new System.Text.StringBuilder();
							if ((int)newPartyItem.Tag == 0 && newPartyItem.Cells[1].Text.CompareTo("") != 0)
							{
								strTmpPartyInfo.Append(weltedex.comm.Common.CONF_PARTY_ATTR_ADDR_ID).Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL);
								strTmpPartyInfo.Append(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER).
									Append(weltedex.comm.Common.CONF_PARTY_ATTR_ADDR_NUM).Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL).Append(newPartyItem.Cells[1].Text); //Addr number
								strTmpPartyInfo.Append(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER).
									Append(weltedex.comm.Common.CONF_PARTY_ATTR_USER_CLASS).Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL).Append(newPartyItem.UserClass); //User class
								strTmpPartyInfo.Append(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER).
									Append(weltedex.comm.Common.CONF_PARTY_ATTR_MEDIA_TYPE).Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL).
									Append(weltedex.comm.Common.CONFERENCE_MEDIA_TYPE_VIDEO); //Video only.I can NOT know media type by GUI. 
								strTmpPartyInfo.Append(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER).
									Append(weltedex.comm.Common.CONF_PARTY_ATTR_SEAT_POS).Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL);
								if (newPartyItem.UserClass == weltedex.comm.Common.CONFERENCE_CLASS_AUDIENCE || newPartyItem.UserClass == weltedex.comm.Common.CONFERENCE_CLASS_INV_OPERATOR)
								{
									strTmpPartyInfo.Append(weltedex.comm.Common.CONF_PARTY_POSITION_INVISIBLE); //Invisible.
								}
								else
								{
									strTmpPartyInfo.Append(newPartyItem.Position);
								}
								strTmpPartyInfo.Append(weltedex.comm.Common.CONFERENCE_SSC_DELIMTER).
									Append(weltedex.comm.Common.CONF_PARTY_ATTR_DISPLAY_NAME).Append(weltedex.comm.Common.CONFERENCE_SSC_EQUAL); //empty
								paticipants.Add(strTmpPartyInfo.ToString());
							}
						}
					}

					if (strSessionInfo.Length > 0)
					{
						conftable.Add(weltedex.comm.Common.STR_CONFERENCE_ATTR_SESSION_INFO, 
							new weltedex.ldap.CAttribute(weltedex.comm.Common.STR_CONFERENCE_ATTR_SESSION_INFO, strSessionInfo.ToString(), false));
					}
					if (paticipants.Count > 0)
					{
						conftable.Add(weltedex.comm.Common.STR_CONFERENCE_ATTR_PARTICIPANT_INFO, 
							new weltedex.ldap.CAttribute(weltedex.comm.Common.STR_CONFERENCE_ATTR_PARTICIPANT_INFO, paticipants, false));
					}
					if (conftable.Count > 0)
					{
						try
						{
							((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(ld.getDn(), conftable);
							System.Windows.Forms.MessageBox.Show(this, "Conference information successfully saved.", "Saved",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						}
						catch (Exception ex)
						{
							System.Windows.Forms.MessageBox.Show(this, "Conference save is failed! \r\n" + ex.Message, "Warning", 
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			}
		}

        public void CreateSnapshotContent()
        {
            m_oSnapshotContent = m_oDockingManager.Contents.Add(pnlSnapshot, "Conference Snapshot");
            m_oSnapshotContent.HideButton = false;

            m_oSnapshotContent.FloatingSize = new System.Drawing.Size(350, 250);
            m_oSnapshotContent.DisplaySize = new System.Drawing.Size(350, 250);
            m_oSnapshotContent.AutoHideSize = new System.Drawing.Size(350, 250);

            m_oDockingManager.AddContentToZone(m_oSnapshotContent, ((Crownwood.Magic.Docking.Window)wc).ParentZone, 0);
            tbSnapshotInterval.Text = weltedex.comm.Common.CONFERENCE_SNAPSHOT_INTERVAL.ToString();
        }

		protected void OnContentShown(Crownwood.Magic.Docking.Content content, System.EventArgs e)
		{
			if (content.Equals(m_oSnapshotContent))
			{
				weltedex.debug.DebugView.Debug.println("snapshot shown...");
				if (m_sSelectedSessionId.CompareTo("") != 0)
				{
					StartSnapshot(m_sSelectedSessionId);
				}
			}
		}

		protected void OnContentHidden(Crownwood.Magic.Docking.Content content, System.EventArgs e)
		{
			if (content.Equals(m_oSnapshotContent))
			{
				weltedex.debug.DebugView.Debug.println("snapshot hidden...");
				if (m_sSelectedSessionId.CompareTo("") != 0 && m_sCurrentSnapshotSessId.CompareTo("") != 0)
				{
					StopSnapshot(m_sSelectedSessionId, m_sCurrentSnapshotSessId);
				}
			}
		}

		private void miSnaphot_Click(object sender, System.EventArgs e)
		{
			if (!miSnaphot.Checked)
			{
                if (m_oSnapshotContent == null)
                {
                    CreateSnapshotContent();
                    if (m_sSelectedSessionId.CompareTo("") != 0)
                    {
                        StartSnapshot(m_sSelectedSessionId);
                    }
                }
                else
                {
                    m_oDockingManager.ShowContent(m_oSnapshotContent);
                }
			}
			else
			{
                //참고 m_oDockingManager.HideContent로 작동하면 OnContentHidden이 자동 호출된다.
                m_oDockingManager.HideContent(m_oSnapshotContent);
			}
		}

		private void StartSnapshot(string sConferenceId)
		{
			http.CSocketMgr mgr = new http.CSocketMgr(this.Host, this.CtrlPort, this.HttpAuth, this.HttpId, this.HttpPwd);
			http.CliResult res = mgr.SendCli("/configure/conference/snapshot/start/iframe/freerun/" + sConferenceId + "/" + weltedex.comm.Common.CONFERENCE_SNAPSHOT_INTERVAL);
			if (res.ResultCode == http.CliResult.SUCCESS)
			{
				//response-header
				string[] responses = res.BodyValues;
				weltedex.debug.DebugView.Debug.println("snapshot start response length=" + responses.Length);
				//response-body + EOL + response-footer
				if (responses.Length > 8)
				{
					m_sCurrentSnapshotSessId = responses[2];
					int width = 640;
					int height = 480;
					try
					{
						width = (int)Int32.Parse(responses[5]);
						height = (int)Int32.Parse(responses[6]);
					}
					catch (Exception){}
					string sUrl = responses[7];
					int nIdx = sUrl.LastIndexOf('.') + 1;
					string sSuffix = sUrl.Substring(nIdx, sUrl.Length - nIdx); 

					if (m_oSnapshotThread == null)
					{
						m_oSnapshotProcess = new weltedex.ui.services.conference.process.SnapshotProcess(this, sUrl, sSuffix, width, height);
						m_oSnapshotThread = new System.Threading.Thread(new System.Threading.ThreadStart(m_oSnapshotProcess.Execute));
						m_oSnapshotThread.IsBackground = true;
						m_oSnapshotThread.Name = "Snapshot Process";
						m_oSnapshotThread.Start();
					}
				}
			}
			else
			{
				weltedex.debug.DebugView.Debug.println("Error: " + res.ReasonString);
			}
		}

		private void StopSnapshot(string sConferenceId, string sSnapshotSessId)
		{
			http.CSocketMgr mgr = new http.CSocketMgr(this.Host, this.CtrlPort, this.HttpAuth, this.HttpId, this.HttpPwd);
			http.CliResult res = mgr.SendCli("/configure/conference/snapshot/stop/" + sConferenceId + "/" + sSnapshotSessId);
			if (res.ResultCode == http.CliResult.FAIL)
			{
				weltedex.debug.DebugView.Debug.println("Error: " + res.ReasonString);
			}

			 m_sCurrentSnapshotSessId = "";
			if (m_oSnapshotThread != null)
			{
				m_oSnapshotThread.Abort();
				m_oSnapshotThread = null;
				m_oSnapshotProcess = null;
				this.scrSnapshot.Clear();
			}
		}

		public weltedex.video.Screen GetSnapshotScr()
		{
			return this.scrSnapshot;
		}

		public bool IsAutoRefresh()
		{
			return this.ckAutoRefresh.Checked;
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			if (m_oSnapshotProcess != null)
			{
				m_oSnapshotProcess.GetSnapshot();
			}
		}

		private void ckAutoRefresh_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btnRefresh.Enabled = !ckAutoRefresh.Checked;
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if (this.tbSnapshotInterval.Text.Length == 0 || !weltedex.comm.Common.IsNumeric(this.tbSnapshotInterval.Text))
			{
				System.Windows.Forms.MessageBox.Show(this, "Invalid snapshot interval", "Warning", 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				this.tbSnapshotInterval.Focus();
			}
			else
			{
				try
				{
					weltedex.io.IniReader ini = new weltedex.io.IniReader(weltedex.comm.Common.SMM_INI_FILENAME);
					ini.Write("MCU", "SnapshotRefreshInterval", Int32.Parse(this.tbSnapshotInterval.Text));
					weltedex.comm.Common.CONFERENCE_SNAPSHOT_INTERVAL = Int32.Parse(this.tbSnapshotInterval.Text);
					System.Windows.Forms.MessageBox.Show(this, "Set snapshot interval ok!", "Ok", 
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Fail", 
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void lbParticipantTitle_Click(object sender, System.EventArgs e)
		{
			this.taParty.Scrollable = !this.taParty.Scrollable;
			if (this.taParty.Scrollable)
			{
				weltedex.debug.DebugView.Debug.println("scroll: true");
			}
			else
			{
				weltedex.debug.DebugView.Debug.println("scroll: false");
			}
		}

		private void taParty_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			try
			{
				m_oSelectedPartyItem = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[e.NewSelectedIndicies[0]];
				weltedex.debug.DebugView.Debug.println("index=" + m_oSelectedPartyItem.Index + ", phone_num=" + m_oSelectedPartyItem.Cells[1].Text);
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}

			for (int i = 0; i < this.cmParty.MenuItems.Count; i++)
			{
				this.cmParty.MenuItems[i].Enabled = false;
			}
            
			if (m_oSelectedPartyItem != null && m_oSelectedPartyItem.Cells[1].Text.CompareTo("") != 0)
			{
				this.miMute.Enabled = true;
				this.miUserClass.Enabled = true;

				if (m_nPartyConferenceType == weltedex.comm.Common.CONFERENCE_TYPE_AD_HOC) //Ad-Hoc
				{
					if (m_oSelectedPartyItem.Status == weltedex.comm.Common.CONFERENCE_PARTY_CONNECTED) //Connected
					{
						this.miAddParty.Enabled = false;
						this.miRemoveParty.Enabled = true;
					}
					else if (m_oSelectedPartyItem.Status == weltedex.comm.Common.CONFERENCE_PARTY_NOT_CONNECTED) //NotConnected
					{
						this.miAddParty.Enabled = true;
						this.miRemoveParty.Enabled = false;
					}
				}
				else //Meet-Me
				{
					if (m_oSelectedPartyItem.Status == weltedex.comm.Common.CONFERENCE_PARTY_CONNECTED) //Connected
					{
						this.miAddParty.Enabled = false;
						this.miRemoveParty.Enabled = true;
					}
				}

				if (m_oSelectedPartyItem.FloorToFullScreen == 0)
				{
					this.miAssignFloor.Enabled = true;
					this.miReleaseFloor.Enabled = false;
				}
				else 
				{
					this.miAssignFloor.Enabled = false;
					this.miReleaseFloor.Enabled = true;
				}

				if (m_oSelectedPartyItem.AudioMute == weltedex.comm.Common.CONFERENCE_MUTE)
				{
					this.miAudioMute.Checked = true;
				}
				else
				{
					this.miAudioMute.Checked = false;
				}
				if (m_oSelectedPartyItem.VideoMute == weltedex.comm.Common.CONFERENCE_MUTE)
				{
					this.miVideoMute.Checked = true;
				}
				else
				{
					this.miVideoMute.Checked = false;
				}

				this.miChair.Checked = false;
				this.miOperator.Checked = false;
				this.miOperatorInv.Checked = false;
				this.miParty.Checked = false;
				this.miAudience.Checked = false;
				switch(m_oSelectedPartyItem.UserClass)
				{
					case weltedex.comm.Common.CONFERENCE_CLASS_CHAIR:
						this.miChair.Checked = true;
						break;
					case weltedex.comm.Common.CONFERENCE_CLASS_OPERATOR:
						this.miOperator.Checked = true;
						break;
					case weltedex.comm.Common.CONFERENCE_CLASS_INV_OPERATOR:
						this.miOperatorInv.Checked = true;
						break;
					case weltedex.comm.Common.CONFERENCE_CLASS_PARTICIPATE:
						this.miParty.Checked = true;
						break;
					case weltedex.comm.Common.CONFERENCE_CLASS_AUDIENCE:
						this.miAudience.Checked = true;
						break;
					default:
						this.miParty.Checked = true;
						break;
				}
			}

			this.miSnaphot.Enabled = true;
			if (m_oSnapshotContent != null && m_oSnapshotContent.Visible)
			{
				this.miSnaphot.Checked = true;
			}
			else
			{
				this.miSnaphot.Checked = false;
			}
		}

		private void taSession_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			weltedex.comm.RowItem sessionItem = null;
			try
			{
				sessionItem = (weltedex.comm.RowItem)this.taSession.TableModel.Rows[e.NewSelectedIndicies[0]];
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}

			for (int i = 0; i < this.cmConference.MenuItems.Count; i++)
			{
				this.cmConference.MenuItems[i].Enabled = false;
			}
			this.miAllMute.Enabled = true;

			if (sessionItem != null && sessionItem.MediaType == weltedex.comm.Common.CONFERENCE_MEDIA_VIDEO)
			{
				this.miLayoutMode.Enabled = true;
				this.miArrangeMode.Enabled = true;
				this.miFloorFullScr.Enabled = true;
				if (sessionItem.Type == weltedex.comm.Common.CONFERENCE_TYPE_AD_HOC || sessionItem.Type == weltedex.comm.Common.CONFERENCE_TYPE_MEET_ME)
				{
					this.miSave.Enabled = true;
				}

				this.miSymm.Checked = false;
				this.miAsymm.Checked = false;
				this.miManual.Checked = false;
				switch(sessionItem.LayoutMode)
				{
					case weltedex.comm.Common.CONFERENCE_LAYOUT_MODE_AUTO_SYMMETRIC:
						this.miSymm.Checked = true;
						break;
					case weltedex.comm.Common.CONFERENCE_LAYOUT_MODE_AUTO_ASYMMETRIC:
						this.miAsymm.Checked = true;
						break;
					case weltedex.comm.Common.CONFERENCE_LAYOUT_MODE_MANUAL:
						this.miManual.Checked = true;
						break;
					default:
						this.miAsymm.Checked = true;
						break;
				}

				this.miDynamic.Checked = false;
				this.miFixed.Checked = false;
				this.miFixedCr.Checked = false;
				switch(sessionItem.ArrangeMode)
				{
					case weltedex.comm.Common.CONFERENCE_ARRANGE_MODE_DYNAMIC:
						this.miDynamic.Checked = true;
						break;
					case weltedex.comm.Common.CONFERENCE_ARRANGE_MODE_FIXED_ORDER:
						this.miFixed.Checked = true;
						break;
					case weltedex.comm.Common.CONFERENCE_ARRANGE_MODE_FIXED_CENTER_RESERVED:
						this.miFixedCr.Checked = true;
						break;
					default:
						this.miDynamic.Checked = true;
						break;
				}
			
				if (sessionItem.FloorToFullScreen == weltedex.comm.Common.CONFERENCE_FLOOR_FULL_SCREEN_ENABLE)
				{
					this.miFloorFullScr.Checked = true;
				}
				else
				{
					this.miFloorFullScr.Checked = false;
				}	

				this.miAllAudioMute.Enabled = true;
				this.miAllVideoMute.Enabled = true;
				this.miAllAudioUnMute.Enabled = true;
				this.miAllVideoUnMute.Enabled = true;
				this.miLayoutView.Enabled = true;
			}
			else
			{
				this.miAllAudioMute.Enabled = true;
				this.miAllVideoMute.Enabled = false;
				this.miAllAudioUnMute.Enabled = true;
				this.miAllVideoUnMute.Enabled = false;
			}
		}

		private void taSession_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				if (this.taSession.SelectedItems.Length == 0)
				{
					for (int i = 0; i < this.cmConference.MenuItems.Count; i++)
					{
						this.cmConference.MenuItems[i].Enabled = false;
					}
				}
			}
		}

		private void taParty_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				if (this.taParty.SelectedItems.Length == 0)
				{
					for (int i = 0; i < this.cmParty.MenuItems.Count; i++)
					{
						this.cmParty.MenuItems[i].Enabled = false;
					}
				}
			}
		}

		private void miAllAudioMute_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want all audio mute? ", "Confirm", 
				System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
            
			System.Text.StringBuilder sbResult = new System.Text.StringBuilder();
			for (int i = 0; i < this.taParty.TableModel.Rows.Count; i++)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[i];
				try
				{
					if (item.Cells[1].Text.CompareTo("") == 0 || item.Status != weltedex.comm.Common.CONFERENCE_PARTY_CONNECTED)
					{
						continue;
					}
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/mute/audio/" + m_oSelectedSessionItem.CallId + "/" +
						item.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						sbResult.Append("'").Append(item.Cells[1].Text).Append("' : ");
						sbResult.Append(res.ReasonString).Append("\r\n");
					}
					else
					{
						item.AudioMute = weltedex.comm.Common.CONFERENCE_MUTE;
						item.Cells[4].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_AUDIO_MUTE];
					}
				}
				catch (Exception ex)
				{
					sbResult.Append("'").Append(item.Cells[1].Text).Append("' : ");
					sbResult.Append(ex.Message).Append("\r\n");
				}
			}

			if (sbResult.Length > 0)
			{
				System.Windows.Forms.MessageBox.Show(this, sbResult.ToString(), "Warning",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this, "Set all audio mute completed!", "Complete",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
		}

		private void miAllVideoMute_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want all video mute? ", "Confirm", 
				System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
            
			System.Text.StringBuilder sbResult = new System.Text.StringBuilder();
			for (int i = 0; i < this.taParty.TableModel.Rows.Count; i++)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[i];
				try
				{
					if (item.Cells[1].Text.CompareTo("") == 0 || item.Status != weltedex.comm.Common.CONFERENCE_PARTY_CONNECTED)
					{
						continue;
					}
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/mute/video/" + m_oSelectedSessionItem.CallId + "/" +
						item.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						sbResult.Append("'").Append(item.Cells[1].Text).Append("' : ");
						sbResult.Append(res.ReasonString).Append("\r\n");
					}
					else
					{
						item.VideoMute = weltedex.comm.Common.CONFERENCE_MUTE;
						item.Cells[5].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_VIDEO_MUTE];
					}
				}
				catch (Exception ex)
				{
					sbResult.Append("'").Append(item.Cells[1].Text).Append("' : ");
					sbResult.Append(ex.Message).Append("\r\n");
				}
			}

			if (sbResult.Length > 0)
			{
				System.Windows.Forms.MessageBox.Show(this, sbResult.ToString(), "Warning",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this, "Set all video mute completed!", "Complete",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
		}

		private void miAllAudioUnMute_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want all audio un-mute? ", "Confirm", 
				System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
            
			System.Text.StringBuilder sbResult = new System.Text.StringBuilder();
			for (int i = 0; i < this.taParty.TableModel.Rows.Count; i++)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[i];
				try
				{
					if (item.Cells[1].Text.CompareTo("") == 0 || item.Status != weltedex.comm.Common.CONFERENCE_PARTY_CONNECTED)
					{
						continue;
					}
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/unmute/audio/" + m_oSelectedSessionItem.CallId + "/" +
						item.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						sbResult.Append("'").Append(item.Cells[1].Text).Append("' : ");
						sbResult.Append(res.ReasonString).Append("\r\n");
					}
					else
					{
						item.AudioMute = weltedex.comm.Common.CONFERENCE_UNMUTE;
						item.Cells[4].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_AUDIO];
					}
				}
				catch (Exception ex)
				{
					sbResult.Append("'").Append(item.Cells[1].Text).Append("' : ");
					sbResult.Append(ex.Message).Append("\r\n");
				}
			}

			if (sbResult.Length > 0)
			{
				System.Windows.Forms.MessageBox.Show(this, sbResult.ToString(), "Warning",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this, "Set all audio un-mute completed!", "Complete",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
		}

		private void miAllVideoUnMute_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(this, "Do you want all video un-mute? ", "Confirm", 
				System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
            
			System.Text.StringBuilder sbResult = new System.Text.StringBuilder();
			for (int i = 0; i < this.taParty.TableModel.Rows.Count; i++)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[i];
				try
				{
					if (item.Cells[1].Text.CompareTo("") == 0 || item.Status != weltedex.comm.Common.CONFERENCE_PARTY_CONNECTED)
					{
						continue;
					}
					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/unmute/video/" + m_oSelectedSessionItem.CallId + "/" +
						item.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						sbResult.Append("'").Append(item.Cells[1].Text).Append("' : ");
						sbResult.Append(res.ReasonString).Append("\r\n");
					}
					else
					{
						item.VideoMute = weltedex.comm.Common.CONFERENCE_UNMUTE;
						item.Cells[5].Image = imgConferenceImageList.Images[weltedex.comm.Common.IMG_LIST_IDX_VIDEO];
					}
				}
				catch (Exception ex)
				{
					sbResult.Append("'").Append(item.Cells[1].Text).Append("' : ");
					sbResult.Append(ex.Message).Append("\r\n");
				}
			}

			if (sbResult.Length > 0)
			{
				System.Windows.Forms.MessageBox.Show(this, sbResult.ToString(), "Warning",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this, "Set all video un-mute completed!", "Complete",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
		}

		private void miLayoutView_Click(object sender, System.EventArgs e)
		{
			if (this.taSession.SelectedItems.Length > 0)
			{
				if (this.taParty.TableModel.Rows.Count == 0)
				{
					System.Windows.Forms.MessageBox.Show(this, "Not exist participants. please double-click conference session.", 
						"Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				else
				{
					weltedex.comm.RowItem item = m_oSelectedSessionItem;
					if (m_oLayoutViewFrm == null)
					{
						m_oLayoutViewFrm = new LayoutViewFrm(this, m_oServerNode);
						m_oLayoutViewFrm.DrawLayoutPanel(item.VideoLayout, item.CallId.ToString(), item.ArrangeMode, m_nPartyConferenceType);
						m_oLayoutViewFrm.Show(this);
					}
					m_oLayoutViewFrm.Activate();
					m_oLayoutViewFrm.Text = "Layout View - " + item.Cells[0].Text;
				}
			}
		}

		private void taParty_CellPropertyChanged(object sender, XPTable.Events.CellEventArgs e)
		{
			if (e.Column == 6)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[e.Row];
				try
				{
					if (item.Cells[1].Text.CompareTo("") == 0 || item.Status != weltedex.comm.Common.CONFERENCE_PARTY_CONNECTED)
					{
						return;
					}

					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/volume/mic/" + e.Cell.Data.ToString() + "/" + m_oSelectedSessionItem.CallId + "/" +
						item.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set mic volume failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			else if (e.Column == 7)
			{
				weltedex.comm.RowItem item = (weltedex.comm.RowItem)this.taParty.TableModel.Rows[e.Row];
				try
				{
					if (item.Cells[1].Text.CompareTo("") == 0 || item.Status != weltedex.comm.Common.CONFERENCE_PARTY_CONNECTED)
					{
						return;
					}

					http.CSocketMgr mgr = new http.CSocketMgr(((weltedex.comm.DServer)m_oServerNode.DS).CM.Host, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
						((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId, ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword);

					http.CliResult res = mgr.SendCli("/configure/call-manager/conference/party/volume/speaker/" + e.Cell.Data.ToString() + "/" + m_oSelectedSessionItem.CallId + "/" +
						item.Cells[1].Text);

					if (res.ResultCode == http.CliResult.FAIL)
					{
						System.Windows.Forms.MessageBox.Show(this, "Set speaker volume failed! : " + res.ReasonString, "Conference",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Conference",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}
	}
}
#pragma warning restore
