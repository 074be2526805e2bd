/*
 * Shows the live load of one server host for one monitoring category as gauges, history trackers
 * and labels on a WinForms user control. The constructor keeps the System tab plus the one tab for
 * the category. One of three init methods records the host, resets the CPU and memory figures and
 * starts a background worker. run polls over HTTP CLI through CSocketMgr, and for recording, IVR
 * and transcoding also through an SSCP provider. MediaServerRun and UMSRun send SSCP requests
 * through a provider taken from the server node, and the replies return as OnSscpReceived events
 * to SSCPSessionEvent, which drops other hosts and hands each command to an Event_ handler or
 * update method. stopProcess must run before a new worker starts and again on Dispose, because the
 * provider, socket and thread fields are shared between the UI thread and the worker.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using weltedex.comm;
using static weltedex.comm.Common;
using weltedex.share;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.ui.services.cm.monitoring;
using weltedex.ui.services.conference;
using weltedex.ui.services.messenger;
using weltedex.ui.media.session_monitoring;
using weltedex.ui.ums.session_monitoring;
using http;

namespace weltedex.ui.monitoring
{
	/// <summary>
	/// 시스템 모니터링 유저 인터페이스 패널 클래스입니다.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class SystemMonitoringPanel : UserControl
	{
		/// <summary>
		/// Delegate types used with BeginInvoke so an update method can post itself back to the UI
		/// thread with the same arguments. Each parameter list must match the method it wraps, or
		/// BeginInvoke fails at run time when the delegate is invoked.
		/// </summary>
		private delegate void CmUpdateHandler	(string sMaxCallCount, string sMaxTerminalCount, string sCallCount, string sTerminalCount);
		/// <summary>
		/// Wraps AddHddPanel so the first disk list from a system-info reply can be handed to the
		/// UI thread as one ArrayList argument.
		/// </summary>
		private delegate void EventAddHddHandeler	(ArrayList oList);
		private delegate void McuUpdateHandler	(string sMaxSessionCount, string sMaxPartyCount, string sSessionCount, string sPartyCount) ;
		/// <summary>
		/// Shared by updateMsSession and updateUMSSession, since both take a maximum string
		/// followed by a current-count string.
		/// </summary>
		private delegate void MsUpdateMediaSessionHandler	(string sMaxMediaSessionCount, string sMediaSessionCount);
		/// <summary>
		/// Wraps updateMsUploadSession, whose two strings are the upload maximum and then the
		/// summed upload count.
		/// </summary>
		private delegate void MsUpdateMediaUploadSessionHandler(string sMaxUploadMediaSessionCount, string sMediaUploadSessionCount);
		private delegate void PsUpdateHandler	(string sMaxMessengerCount, string sMaxAddrClientCount, string sMessengerCount, string sAddrClientCount);
		private delegate void SystemUpdateHandler	(string sCpu, string sTotalMem, string sUseMem, string sFreeMem);
		/// <summary>
		/// Arguments go through BeginInvoke by position, so updateTranscoding receives the count
		/// first and the maximum second, whatever the parameter names here say.
		/// </summary>
		private delegate void TranscodingSessionHandler (string sMaxTranscodingSessionCount, string TranscodingSessionCount);
		/// <summary>
		/// Parameterless delegate used by refreshMonitor to post itself to the UI thread.
		/// </summary>
		private delegate void UpdateHandler	();
		
		/// <summary>
		/// 시스템 메시지를 보여주는 상태표시줄입니다.
		/// </summary>
		private StatusStrip statusStrip;
		
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// 모니터링 할 항목을 포함합니다.
		/// </summary>
		private MonitoringCategory m_oCategory = MonitoringCategory.mcCallManager;

		/// <summary>
		/// Spinner item shown at the left of the status strip, before lbStatus; InitializeComponent
		/// sets it active.
		/// </summary>
		private MRG.Controls.UI.LoadingCircleToolStripMenuItem loadingCircleToolStripMenuItem1;
		/// <summary>
		/// 서버 노드
		/// </summary>
		private MenuNode m_oServerNode;
		/// <summary>
		/// SSCP 연결 객체
		/// </summary>
		public SscpProvider m_oProvider;
		/// <summary>
		/// HTTP user 연결을 담당하는 객체
		/// </summary>
		private CSocketMgr m_oSocket = null;
		/// <summary>
		/// 대상 호스트의 IP
		/// </summary>
		private string m_sHost = "";
		/// <summary>
		/// IP 포트
		/// </summary>
		private int m_nPort = 0;
		/// <summary>
		/// HTTP id
		/// </summary>
		private string m_sHttpId = "root";
		/// <summary>
		/// HTTP password
		/// </summary>
		private string m_sHttpPwd = "YOUR_HTTP_PASSWORD";
		/// <summary>
		/// Http port
		/// </summary>
		private int m_nHttpPort = 80;
		/// <summary>
		/// Sscp port
		/// </summary>
		private int m_nSscpPort = 5041;
		/// <summary>
		/// HTTP 인증 플래그
		/// </summary>
		private bool m_bAuth = true;
		/// <summary>
		/// 모니터링 스레드
		/// </summary>
		private Thread m_oProcess = null;
		/// <summary>
		/// 현재 시스템 여부
		/// </summary>
		private bool m_oCurrentSystem = false;
		/// <summary>
		/// Status Refresh 횟수
		/// </summary>
		private int m_nStatusRefreshCount = 0;
		/// <summary>
		/// CPU 사용율 최소값
		/// </summary>
		private int m_nCpuMin = 0;
		/// <summary>
		/// CPU 사용율 최대값
		/// </summary>
		private int m_nCpuMax = 0;
		/// <summary>
		/// HDD 패널 추가 여부
		/// </summary>
		private bool m_bIsAddHddPanel = false;
		/// <summary>
		/// HDD 패널 리스트
		/// </summary>
		private Hashtable m_oHddPanelList = new Hashtable();
		/// <summary>
		/// Written from the worker through runOnUi with either "(host:port) Connected ok!" after a
		/// good pass or the host and the exception message after a failure.
		/// </summary>
		private ToolStripStatusLabel lbStatus;
		/// <summary>
		/// The constructors remove pages from this control, and the worker loops check whether
		/// tpSystem is still in it to decide whether to request CPU, memory and network figures.
		/// </summary>
		private TabControl tabControl;
		private TabPage tpSystem;
		/// <summary>
		/// Hidden by the designer and made visible only for media and UMS panels; AddHddPanel uses
		/// its location and height as the anchor for the first disk panel.
		/// </summary>
		private TabControl tcInterface;
		private TabPage tpEther0;
		/// <summary>
		/// Receives the send and receive figures of the interface reported as "eth0"; eth1 gets
		/// every other interface name.
		/// </summary>
		private EthernetHistoryPanel eth0;
		private TabPage tpEther1;
		private EthernetHistoryPanel eth1;
		private GroupBox groupBox3;
		/// <summary>
		/// Its scale is replaced by the total memory on each non-zero reading, so the designer
		/// maximum of 1000 only applies until the first reply.
		/// </summary>
		private LevelChart lcMem;
		private GroupBox groupBox4;
		/// <summary>
		/// History trackers start with an upper range of 0; the update methods set Maximum from the
		/// reported capacity before pushing values.
		/// </summary>
		private WinControls.Tracker trMemHistory;
		private GroupBox groupBox2;
		private WinControls.Tracker trCpuHistory;

		private GroupBox groupBox6;
		private Label lbMemFree;
		private Label lbMemUsed;
		private Label lbMemTotal;
		private GroupBox groupBox5;
		private Label lbCpuMin;
		private Label lbCpuMax;
		private Label lbCpuCurrent;
		private GroupBox groupBox1;
		/// <summary>
		/// Kept at the designer range of 0 to 100, because updateSystem feeds it a CPU percentage
		/// without changing the scale.
		/// </summary>
		private LevelChart lcCpu;
		/// <summary>
		/// Category tabs are created by the designer but removed in the constructor; only the tab
		/// for the chosen category is added back.
		/// </summary>
		private TabPage tpCallInfo;
		private GroupBox groupBox13;
		private WinControls.Tracker trActiveCallHistory;
		private GroupBox groupBox12;
		private LevelChart lcActiveCall;
		private GroupBox groupBox10;
		private WinControls.Tracker trTerminalHistory;
		private GroupBox groupBox11;
		private LevelChart lcTerminal;
		private TabPage tpActiveConference;
		private GroupBox groupBox14;
		private WinControls.Tracker trActivePartyHistory;
		private GroupBox groupBox15;
		private LevelChart lcParticipant;
		private GroupBox groupBox16;
		private WinControls.Tracker trActiveConferenceHistory;
		private GroupBox groupBox17;
		private LevelChart lcConference;
		private TabPage tpActivePresenceSession;
		private GroupBox groupBox18;
		private WinControls.Tracker trIpPhoneHistory;
		private GroupBox groupBox19;
		private LevelChart lcIpPhone;
		private GroupBox groupBox20;
		private WinControls.Tracker trMessengerHistory;
		private GroupBox groupBox21;
		private LevelChart lcMessenger;
		/// <summary>
		/// Shown for the media category; its counts come from SSCP media and upload session
		/// replies, not from HTTP polling.
		/// </summary>
		private TabPage tpActiveMediaSession;
		/// <summary>
		/// Shown for the UMS category and filled from GetMediaSessionSize replies, which carry both
		/// the UMS count and the total size.
		/// </summary>
		private TabPage tpActiveUMSSession;
		private GroupBox groupBox22;
		private WinControls.Tracker trMediaSessionHistory;
		private GroupBox groupBox23;
		private LevelChart lcMediaUploadSession;
		private GroupBox groupBox24;
		private WinControls.Tracker trMediaUploadSessionHistory;
		private GroupBox groupBox25;
		private LevelChart lcMediasession;
		private GroupBox groupBox26;
		private WinControls.Tracker trActiveUMSHistory;
		private GroupBox groupBox27;
		private LevelChart lcUMSsession;
		private GroupBox groupBox7;
		/// <summary>
		/// Declared as a GroupBox and holds the five upload counters, including the package count
		/// that is only part of the upload total.
		/// </summary>
		private GroupBox pnlMediaUploadsessionCount;
		private Label lbCID;
		private Label label8;
		private Label lbAnno;
		private Label lbMoH;
		private Label lbRBT;
		private Label label6;
		private Label label5;
		private Label label4;
		private Label lbUploadCID;
		private Label label3;
		private Label lbUploadPackage;
		private Label label2;
		private Label lbUploadAnno;
		private Label lbUploadMoH;
		private Label lbUploadRBT;
		private Label label11;
		private Label label12;
		private Label label13;
		/// <summary>
		/// Count group on the transcoding tab; the current-system constructor hides it together
		/// with the chart and history groups.
		/// </summary>
		private GroupBox gbTranscodingCount;
		private Label label18;
		private GroupBox gbTranscodingHistory;
		/// <summary>
		/// History tracker for the transcoding category, fed only from the "show all-session
		/// transcoding count http" CLI reply.
		/// </summary>
		private WinControls.Tracker trTranscordingServerSess;
		private GroupBox gbTranscoding;
		private LevelChart lcTranscodingServerSess;
		/// <summary>
		/// Starts hidden and is made visible by updateTranscoding once a media panel receives a
		/// non-zero transcoding maximum.
		/// </summary>
		private Panel pnlMediaTranscoding;
		private GroupBox gbMediaTranscoding;
		private LevelChart lcMediaTranscoding;
		private GroupBox gbMediaTranscodingCount;
		private Label lbMediaUsedTranscoding;
		private Label lbMediaMaxTranscoding;
		private Label label9;
		private Label label10;
		private GroupBox gbMediaTranscodingHistory;
		private WinControls.Tracker trMediaTranscoding;
		/// <summary>
		/// Same rule as the media panel: hidden until a UMS panel receives a non-zero transcoding
		/// maximum.
		/// </summary>
		private Panel pnlUMSTranscoding;
		private GroupBox gbUMSTranscoding;
		private LevelChart lcUMSTranscoding;
		private GroupBox gbUMSTranscodingHistory;
		private WinControls.Tracker trUMSTranscoding;
		private GroupBox gbUMSTranscodingCount;
		private Label lbUMSUsedTranscoding;
		private Label lbUMSMaxTranscoding;
		private Label label19;
		private Label label20;
		/// <summary>
		/// Shown for the recording category, where session counts come from GetMediaSessionSize and
		/// stream counts from GetSystemInfo.
		/// </summary>
		private TabPage tpActiveRecording;
		/// <summary>
		/// Made visible by Event_SSCP_GetSystemInfo only when a recording host reports a non-zero
		/// maximum stream size.
		/// </summary>
		private Panel pnlRecordingTranscoding;
		private GroupBox groupBox29;
		private WinControls.Tracker trTranscordingSess;
		private GroupBox groupBox28;
		private LevelChart lcTranscordingSess;
		private GroupBox groupBox31;
		private Label lbRecordingSession;
		private Label label15;
		private GroupBox groupBox30;
		private Label lbUsedTranscording;
		private Label lbMaxTranscordingChannel;
		private Label label16;
		private Label label17;
		/// <summary>
		/// Shown for the IVR category; session figures come from GetMediaSessionSize and
		/// transcoding figures from the CLI reply.
		/// </summary>
		private TabPage tpIvrSession;
		private GroupBox groupBox8;
		private WinControls.Tracker trIvrSess;
		private GroupBox groupBox9;
		private LevelChart lcIvrSess;
		/// <summary>
		/// Shown for the transcoding category, which has no SSCP session-size request and relies
		/// only on the transcoding CLI reply.
		/// </summary>
		private TabPage tpTranscodingSession;
		/// <summary>
		/// Hidden until an IVR panel receives a non-zero transcoding maximum in updateTranscoding.
		/// </summary>
		private Panel pnlIVRTranscoding;
		private GroupBox gbIVRTranscoding;
		private LevelChart lcIVRTranscoding;
		private GroupBox gbIVRTranscodingHistory;
		private WinControls.Tracker trIVRTranscoding;
		private GroupBox gbIVRTranscodingCount;
		private Label lbIVRUsedTranscoding;
		private Label lbIVRMaxTranscoding;
		private Label label23;
		private Label label24;
		private GroupBox groupBox41;
		/// <summary>
		/// Shows the raw used count passed to updateUMSSession, even when that text is not a
		/// number.
		/// </summary>
		private Label lbUMSUsedSession;
		private Label lbUMSMaxSession;
		private Label label21;
		private Label label22;
		private GroupBox groupBox45;
		private Label lbIVRUsedSession;
		private Label lbIVRMaxSession;
		private Label label25;
		private Label label26;
		private Label lbUsedTranscordingServer;
		private Label lbMaxTranscordingServerChannel;
		private Label label14;
		private GroupBox groupBox32;
		/// <summary>
		/// Recording history tracker; its maximum follows the licence size whenever that size is
		/// non-zero.
		/// </summary>
		private WinControls.Tracker trRecordingSession;
		private GroupBox groupBox33;
		private LevelChart lcRecordingSession;
		/// <summary>
		/// Shows the reported licence size as text, including 0, while the gauge scale ignores a
		/// zero size.
		/// </summary>
		private Label lbRecordingMax;
		private Label label7;

		/// <summary>
		/// 생성자
		/// <param name="oServerNode">서버 노드</param>
		/// <param name="oCategory">모니터링 항목</param>
		/// <param name="CurrentSystem">현재 시스템 여부</param>
		/// </summary>
		public SystemMonitoringPanel(MenuNode oServerNode, MonitoringCategory oCategory, bool CurrentSystem)
			: this(oServerNode, oCategory)
		{
			// Runs after the two-argument constructor has already chosen the category tab, so the
			// System tab removal below applies on top of that choice.
			this.m_oCurrentSystem = CurrentSystem;
						
				// m_oCurrentSystem also controls every worker loop: when it is true, no
				// transcoding count CLI is sent, so the hidden groups below never receive data.
				if(CurrentSystem)
				{
					// For the current system, the System tab is dropped and the transcoding groups
					// of the matching category are hidden.
					this.tabControl.TabPages.Remove(this.tpSystem);
					// The group boxes inside each transcoding panel are hidden rather than the
					// panel, so they stay invisible even if updateTranscoding later sets the panel
					// visible.
					if (this.m_oCategory == MonitoringCategory.mcMedia )
					{
						this.gbMediaTranscoding.Visible = false;
						this.gbMediaTranscodingHistory.Visible = false;
						this.gbMediaTranscodingCount.Visible = false;
					}
					else if (this.m_oCategory == MonitoringCategory.mcUMS )
					{
						this.gbUMSTranscoding.Visible = false;
						this.gbUMSTranscodingHistory.Visible = false;
						this.gbUMSTranscodingCount.Visible = false;
					}
					else if (this.m_oCategory == MonitoringCategory.mcIvr )
					{
						this.gbIVRTranscoding.Visible = false;
						this.gbIVRTranscodingHistory.Visible = false;
						this.gbIVRTranscodingCount.Visible = false;
					}
					else if (this.m_oCategory == MonitoringCategory.mcTranscoding )
					{
						this.gbTranscoding.Visible = false;
						this.gbTranscodingHistory.Visible = false;
						this.gbTranscodingCount.Visible = false;
					}
				}
			
		}

		/// <summary>
		/// 생성자
		/// <param name="oServerNode">서버 노드</param>
		/// <param name="oCategory">모니터링 항목</param>
		/// </summary>
		public SystemMonitoringPanel(MenuNode oServerNode, MonitoringCategory oCategory)
		{
			// Must run first, because every tab page and control removed or added below is created
			// here.
			InitializeComponent();
			// The server node supplies the SSCP connector, the call manager settings and the forms
			// object used by the click handlers.
			m_oServerNode = oServerNode;
			// The category is fixed for the life of the panel; the worker loops, event handlers
			// and update methods all branch on it.
			this.m_oCategory = oCategory;

			// Every category tab is removed first and only the one matching the category is added
			// back, so each panel shows the System tab plus one category tab.
			tabControl.TabPages.Remove(this.tpCallInfo);
			tabControl.TabPages.Remove(this.tpActiveConference);
			tabControl.TabPages.Remove(this.tpActivePresenceSession);
			tabControl.TabPages.Remove(this.tpActiveMediaSession);
			tabControl.TabPages.Remove(this.tpActiveUMSSession);
			tabControl.TabPages.Remove(this.tpActiveRecording);
			tabControl.TabPages.Remove(this.tpIvrSession);
			tabControl.TabPages.Remove(this.tpTranscodingSession);

			// A category that matches none of these branches leaves only the System tab in place.
			if (this.m_oCategory == MonitoringCategory.mcCallManager)
			{
				tabControl.TabPages.Add(this.tpCallInfo);
			}
			else if (this.m_oCategory == MonitoringCategory.mcMCU)
			{
				tabControl.TabPages.Add(this.tpActiveConference);
			}
			else if (this.m_oCategory == MonitoringCategory.mcPresence)
			{
				tabControl.TabPages.Add(this.tpActivePresenceSession);
			}
			else if (this.m_oCategory == MonitoringCategory.mcMedia)
			{
				// The Ethernet interface tabs are shown only for media and UMS, the categories
				// whose loops request network info.
				this.tcInterface.Visible = true;
				tabControl.TabPages.Add(this.tpActiveMediaSession);
			}
			else if (this.m_oCategory == MonitoringCategory.mcUMS)
			{
				this.tcInterface.Visible = true;
				tabControl.TabPages.Add(this.tpActiveUMSSession);
			}
			else if (this.m_oCategory == MonitoringCategory.mcRecording)
			{
				tabControl.TabPages.Add(this.tpActiveRecording);
			}
			else if (this.m_oCategory == MonitoringCategory.mcIvr)
			{
				tabControl.TabPages.Add(this.tpIvrSession);
			}
			else if (this.m_oCategory == MonitoringCategory.mcTranscoding)
			{
				// Transcoding gets no Ethernet tabs, so tcInterface stays hidden as set in the
				// designer.
				tabControl.TabPages.Add(this.tpTranscodingSession);
			}

		}

		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The worker is stopped before the event is unhooked and the trackers are disposed, so
			// no poll touches disposed controls.
			stopProcess();
			

			if(m_oProvider != null)
			{
				m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
				m_oProvider.OnSscpReceived -= m_oProvider_OnSscpReceived;
			} 

			// The history trackers are disposed one by one before base.Dispose releases the
			// remaining child controls.
			this.trCpuHistory.Dispose();
			this.trMemHistory.Dispose();
			this.trIpPhoneHistory.Dispose();
			this.trActiveUMSHistory.Dispose();
			this.trMessengerHistory.Dispose();
			this.trTerminalHistory.Dispose();
			this.trActiveCallHistory.Dispose();
			this.trActiveConferenceHistory.Dispose();
			this.trActivePartyHistory.Dispose();
			this.trMediaSessionHistory.Dispose();
			this.trMediaUploadSessionHistory.Dispose();
			this.trActiveUMSHistory.Dispose();
			this.trTranscordingSess.Dispose();
			this.trIvrSess.Dispose();
			this.trTranscordingServerSess.Dispose();

			// Only a managed dispose releases the designer container; a finalizer-driven call
			// skips it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The UserControl base disposes the child controls that are still attached, such as
			// the tab control and status strip.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void InitializeComponent()
		{
			this.statusStrip = new StatusStrip();
			this.loadingCircleToolStripMenuItem1 = new MRG.Controls.UI.LoadingCircleToolStripMenuItem();
			this.lbStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpSystem = new System.Windows.Forms.TabPage();
			this.tcInterface = new System.Windows.Forms.TabControl();
			this.tpEther0 = new System.Windows.Forms.TabPage();
			this.eth0 = new weltedex.ui.monitoring.EthernetHistoryPanel();
			this.tpEther1 = new System.Windows.Forms.TabPage();
			this.eth1 = new weltedex.ui.monitoring.EthernetHistoryPanel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lcMem = new weltedex.share.LevelChart();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.trMemHistory = new WinControls.Tracker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.trCpuHistory = new WinControls.Tracker();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.lbMemFree = new System.Windows.Forms.Label();
			this.lbMemUsed = new System.Windows.Forms.Label();
			this.lbMemTotal = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.lbCpuMin = new System.Windows.Forms.Label();
			this.lbCpuMax = new System.Windows.Forms.Label();
			this.lbCpuCurrent = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lcCpu = new weltedex.share.LevelChart();
			this.tpCallInfo = new System.Windows.Forms.TabPage();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.trActiveCallHistory = new WinControls.Tracker();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.lcActiveCall = new weltedex.share.LevelChart();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.trTerminalHistory = new WinControls.Tracker();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.lcTerminal = new weltedex.share.LevelChart();
			this.tpActiveConference = new System.Windows.Forms.TabPage();
			this.groupBox14 = new System.Windows.Forms.GroupBox();
			this.trActivePartyHistory = new WinControls.Tracker();
			this.groupBox15 = new System.Windows.Forms.GroupBox();
			this.lcParticipant = new weltedex.share.LevelChart();
			this.groupBox16 = new System.Windows.Forms.GroupBox();
			this.trActiveConferenceHistory = new WinControls.Tracker();
			this.groupBox17 = new System.Windows.Forms.GroupBox();
			this.lcConference = new weltedex.share.LevelChart();
			this.tpActivePresenceSession = new System.Windows.Forms.TabPage();
			this.groupBox18 = new System.Windows.Forms.GroupBox();
			this.trIpPhoneHistory = new WinControls.Tracker();
			this.groupBox19 = new System.Windows.Forms.GroupBox();
			this.lcIpPhone = new weltedex.share.LevelChart();
			this.groupBox20 = new System.Windows.Forms.GroupBox();
			this.trMessengerHistory = new WinControls.Tracker();
			this.groupBox21 = new System.Windows.Forms.GroupBox();
			this.lcMessenger = new weltedex.share.LevelChart();
			this.tpActiveMediaSession = new System.Windows.Forms.TabPage();
			this.pnlMediaTranscoding = new System.Windows.Forms.Panel();
			this.gbMediaTranscoding = new System.Windows.Forms.GroupBox();
			this.lcMediaTranscoding = new weltedex.share.LevelChart();
			this.gbMediaTranscodingCount = new System.Windows.Forms.GroupBox();
			this.lbMediaUsedTranscoding = new System.Windows.Forms.Label();
			this.lbMediaMaxTranscoding = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.gbMediaTranscodingHistory = new System.Windows.Forms.GroupBox();
			this.trMediaTranscoding = new WinControls.Tracker();
			this.pnlMediaUploadsessionCount = new System.Windows.Forms.GroupBox();
			this.lbUploadCID = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lbUploadPackage = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lbUploadAnno = new System.Windows.Forms.Label();
			this.lbUploadMoH = new System.Windows.Forms.Label();
			this.lbUploadRBT = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.lbCID = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lbAnno = new System.Windows.Forms.Label();
			this.lbMoH = new System.Windows.Forms.Label();
			this.lbRBT = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox22 = new System.Windows.Forms.GroupBox();
			this.trMediaSessionHistory = new WinControls.Tracker();
			this.groupBox23 = new System.Windows.Forms.GroupBox();
			this.lcMediaUploadSession = new weltedex.share.LevelChart();
			this.groupBox24 = new System.Windows.Forms.GroupBox();
			this.trMediaUploadSessionHistory = new WinControls.Tracker();
			this.groupBox25 = new System.Windows.Forms.GroupBox();
			this.lcMediasession = new weltedex.share.LevelChart();
			this.tpActiveUMSSession = new System.Windows.Forms.TabPage();
			this.pnlUMSTranscoding = new System.Windows.Forms.Panel();
			this.gbUMSTranscoding = new System.Windows.Forms.GroupBox();
			this.lcUMSTranscoding = new weltedex.share.LevelChart();
			this.gbUMSTranscodingHistory = new System.Windows.Forms.GroupBox();
			this.trUMSTranscoding = new WinControls.Tracker();
			this.gbUMSTranscodingCount = new System.Windows.Forms.GroupBox();
			this.lbUMSUsedTranscoding = new System.Windows.Forms.Label();
			this.lbUMSMaxTranscoding = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.groupBox41 = new System.Windows.Forms.GroupBox();
			this.lbUMSUsedSession = new System.Windows.Forms.Label();
			this.lbUMSMaxSession = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.groupBox26 = new System.Windows.Forms.GroupBox();
			this.trActiveUMSHistory = new WinControls.Tracker();
			this.groupBox27 = new System.Windows.Forms.GroupBox();
			this.lcUMSsession = new weltedex.share.LevelChart();
			this.tpActiveRecording = new System.Windows.Forms.TabPage();
			this.pnlRecordingTranscoding = new System.Windows.Forms.Panel();
			this.groupBox28 = new System.Windows.Forms.GroupBox();
			this.lcTranscordingSess = new weltedex.share.LevelChart();
			this.groupBox29 = new System.Windows.Forms.GroupBox();
			this.trTranscordingSess = new WinControls.Tracker();
			this.groupBox30 = new System.Windows.Forms.GroupBox();
			this.lbUsedTranscording = new System.Windows.Forms.Label();
			this.lbMaxTranscordingChannel = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.groupBox32 = new System.Windows.Forms.GroupBox();
			this.trRecordingSession = new WinControls.Tracker();
			this.groupBox33 = new System.Windows.Forms.GroupBox();
			this.lcRecordingSession = new weltedex.share.LevelChart();
			this.groupBox31 = new System.Windows.Forms.GroupBox();
			this.lbRecordingMax = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lbRecordingSession = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.tpIvrSession = new System.Windows.Forms.TabPage();
			this.pnlIVRTranscoding = new System.Windows.Forms.Panel();
			this.gbIVRTranscoding = new System.Windows.Forms.GroupBox();
			this.lcIVRTranscoding = new weltedex.share.LevelChart();
			this.gbIVRTranscodingHistory = new System.Windows.Forms.GroupBox();
			this.trIVRTranscoding = new WinControls.Tracker();
			this.gbIVRTranscodingCount = new System.Windows.Forms.GroupBox();
			this.lbIVRUsedTranscoding = new System.Windows.Forms.Label();
			this.lbIVRMaxTranscoding = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.groupBox45 = new System.Windows.Forms.GroupBox();
			this.lbIVRUsedSession = new System.Windows.Forms.Label();
			this.lbIVRMaxSession = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.trIvrSess = new WinControls.Tracker();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.lcIvrSess = new weltedex.share.LevelChart();
			this.tpTranscodingSession = new System.Windows.Forms.TabPage();
			this.gbTranscodingCount = new System.Windows.Forms.GroupBox();
			this.lbUsedTranscordingServer = new System.Windows.Forms.Label();
			this.lbMaxTranscordingServerChannel = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.gbTranscodingHistory = new System.Windows.Forms.GroupBox();
			this.trTranscordingServerSess = new WinControls.Tracker();
			this.gbTranscoding = new System.Windows.Forms.GroupBox();
			this.lcTranscodingServerSess = new weltedex.share.LevelChart();
			this.statusStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tpSystem.SuspendLayout();
			this.tcInterface.SuspendLayout();
			this.tpEther0.SuspendLayout();
			this.tpEther1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpCallInfo.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.tpActiveConference.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.groupBox15.SuspendLayout();
			this.groupBox16.SuspendLayout();
			this.groupBox17.SuspendLayout();
			this.tpActivePresenceSession.SuspendLayout();
			this.groupBox18.SuspendLayout();
			this.groupBox19.SuspendLayout();
			this.groupBox20.SuspendLayout();
			this.groupBox21.SuspendLayout();
			this.tpActiveMediaSession.SuspendLayout();
			this.pnlMediaTranscoding.SuspendLayout();
			this.gbMediaTranscoding.SuspendLayout();
			this.gbMediaTranscodingCount.SuspendLayout();
			this.gbMediaTranscodingHistory.SuspendLayout();
			this.pnlMediaUploadsessionCount.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox22.SuspendLayout();
			this.groupBox23.SuspendLayout();
			this.groupBox24.SuspendLayout();
			this.groupBox25.SuspendLayout();
			this.tpActiveUMSSession.SuspendLayout();
			this.pnlUMSTranscoding.SuspendLayout();
			this.gbUMSTranscoding.SuspendLayout();
			this.gbUMSTranscodingHistory.SuspendLayout();
			this.gbUMSTranscodingCount.SuspendLayout();
			this.groupBox41.SuspendLayout();
			this.groupBox26.SuspendLayout();
			this.groupBox27.SuspendLayout();
			this.tpActiveRecording.SuspendLayout();
			this.pnlRecordingTranscoding.SuspendLayout();
			this.groupBox28.SuspendLayout();
			this.groupBox29.SuspendLayout();
			this.groupBox30.SuspendLayout();
			this.groupBox32.SuspendLayout();
			this.groupBox33.SuspendLayout();
			this.groupBox31.SuspendLayout();
			this.tpIvrSession.SuspendLayout();
			this.pnlIVRTranscoding.SuspendLayout();
			this.gbIVRTranscoding.SuspendLayout();
			this.gbIVRTranscodingHistory.SuspendLayout();
			this.gbIVRTranscodingCount.SuspendLayout();
			this.groupBox45.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.tpTranscodingSession.SuspendLayout();
			this.gbTranscodingCount.SuspendLayout();
			this.gbTranscodingHistory.SuspendLayout();
			this.gbTranscoding.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadingCircleToolStripMenuItem1,
            this.lbStatus});
			this.statusStrip.Location = new System.Drawing.Point(0, 509);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
			this.statusStrip.Size = new System.Drawing.Size(636, 25);
			this.statusStrip.TabIndex = 5;
			this.statusStrip.Text = "statusStrip1";
			// 
			// loadingCircleToolStripMenuItem1
			// 
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.AccessibleName = "loadingCircleToolStripMenuItem1";
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Active = true;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Color = System.Drawing.Color.DarkGray;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.InnerCircleRadius = 6;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Location = new System.Drawing.Point(1, 2);
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Name = "loadingCircleToolStripMenuItem1";
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.NumberSpoke = 9;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.OuterCircleRadius = 7;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.RotationSpeed = 100;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Size = new System.Drawing.Size(22, 23);
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.SpokeThickness = 4;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.Firefox;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.TabIndex = 1;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Text = "loadingCircleToolStripMenuItem1";
			this.loadingCircleToolStripMenuItem1.Name = "loadingCircleToolStripMenuItem1";
			this.loadingCircleToolStripMenuItem1.Size = new System.Drawing.Size(22, 23);
			this.loadingCircleToolStripMenuItem1.Text = "loadingCircleToolStripMenuItem1";
			// 
			// lbStatus
			// 
			this.lbStatus.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			this.lbStatus.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Padding = new System.Windows.Forms.Padding(2);
			this.lbStatus.Size = new System.Drawing.Size(130, 20);
			this.lbStatus.Text = "127.0.0.1 Connected.";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tpSystem);
			this.tabControl.Controls.Add(this.tpCallInfo);
			this.tabControl.Controls.Add(this.tpActiveConference);
			this.tabControl.Controls.Add(this.tpActivePresenceSession);
			this.tabControl.Controls.Add(this.tpActiveMediaSession);
			this.tabControl.Controls.Add(this.tpActiveUMSSession);
			this.tabControl.Controls.Add(this.tpActiveRecording);
			this.tabControl.Controls.Add(this.tpIvrSession);
			this.tabControl.Controls.Add(this.tpTranscodingSession);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(636, 509);
			this.tabControl.TabIndex = 6;
			// 
			// tpSystem
			// 
			this.tpSystem.Controls.Add(this.tcInterface);
			this.tpSystem.Controls.Add(this.groupBox3);
			this.tpSystem.Controls.Add(this.groupBox4);
			this.tpSystem.Controls.Add(this.groupBox2);
			this.tpSystem.Controls.Add(this.groupBox6);
			this.tpSystem.Controls.Add(this.groupBox5);
			this.tpSystem.Controls.Add(this.groupBox1);
			this.tpSystem.Location = new System.Drawing.Point(4, 22);
			this.tpSystem.Name = "tpSystem";
			this.tpSystem.Padding = new System.Windows.Forms.Padding(3);
			this.tpSystem.Size = new System.Drawing.Size(628, 483);
			this.tpSystem.TabIndex = 0;
			this.tpSystem.Text = "System";
			this.tpSystem.UseVisualStyleBackColor = true;
			// 
			// tcInterface
			// 
			this.tcInterface.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcInterface.Controls.Add(this.tpEther0);
			this.tcInterface.Controls.Add(this.tpEther1);
			this.tcInterface.Location = new System.Drawing.Point(12, 233);
			this.tcInterface.Name = "tcInterface";
			this.tcInterface.SelectedIndex = 0;
			this.tcInterface.Size = new System.Drawing.Size(605, 215);
			this.tcInterface.TabIndex = 1;
			this.tcInterface.Visible = false;
			// 
			// tpEther0
			// 
			this.tpEther0.Controls.Add(this.eth0);
			this.tpEther0.Location = new System.Drawing.Point(4, 22);
			this.tpEther0.Name = "tpEther0";
			this.tpEther0.Padding = new System.Windows.Forms.Padding(3);
			this.tpEther0.Size = new System.Drawing.Size(597, 189);
			this.tpEther0.TabIndex = 0;
			this.tpEther0.Text = "Ethernet 0/0";
			this.tpEther0.UseVisualStyleBackColor = true;
			// 
			// eth0
			// 
			this.eth0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eth0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eth0.Location = new System.Drawing.Point(5, 7);
			this.eth0.Name = "eth0";
			this.eth0.Size = new System.Drawing.Size(586, 176);
			this.eth0.TabIndex = 0;
			// 
			// tpEther1
			// 
			this.tpEther1.Controls.Add(this.eth1);
			this.tpEther1.Location = new System.Drawing.Point(4, 22);
			this.tpEther1.Name = "tpEther1";
			this.tpEther1.Padding = new System.Windows.Forms.Padding(3);
			this.tpEther1.Size = new System.Drawing.Size(597, 189);
			this.tpEther1.TabIndex = 1;
			this.tpEther1.Text = "Ethernet 0/1";
			this.tpEther1.UseVisualStyleBackColor = true;
			// 
			// eth1
			// 
			this.eth1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eth1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eth1.Location = new System.Drawing.Point(5, 7);
			this.eth1.Name = "eth1";
			this.eth1.Size = new System.Drawing.Size(586, 176);
			this.eth1.TabIndex = 1;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lcMem);
			this.groupBox3.Location = new System.Drawing.Point(12, 125);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(107, 102);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Memory Usage";
			// 
			// lcMem
			// 
			this.lcMem.BackColor = System.Drawing.Color.Black;
			this.lcMem.LevelMode = weltedex.share.LevelModes.Round;
			this.lcMem.Location = new System.Drawing.Point(15, 23);
			this.lcMem.Maximum = 1000;
			this.lcMem.Minimum = 0;
			this.lcMem.Name = "lcMem";
			this.lcMem.Size = new System.Drawing.Size(78, 65);
			this.lcMem.TabIndex = 0;
			this.lcMem.Value = 0;
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.trMemHistory);
			this.groupBox4.Location = new System.Drawing.Point(125, 125);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(378, 102);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Memory Usage History";
			// 
			// trMemHistory
			// 
			this.trMemHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trMemHistory.BackColor = SystemColors.WindowText;
			this.trMemHistory.Location = new System.Drawing.Point(13, 23);
			this.trMemHistory.LowerRange = 0;
			this.trMemHistory.Name = "trMemHistory";
			this.trMemHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trMemHistory.Size = new System.Drawing.Size(353, 65);
			this.trMemHistory.TabIndex = 2;
			this.trMemHistory.Text = "tracker1";
			this.trMemHistory.UpperRange = 0;
			this.trMemHistory.Value = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.trCpuHistory);
			this.groupBox2.Location = new System.Drawing.Point(125, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(378, 102);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "CPU Usage History";
			// 
			// trCpuHistory
			// 
			this.trCpuHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trCpuHistory.BackColor = SystemColors.WindowText;
			this.trCpuHistory.Location = new System.Drawing.Point(13, 23);
			this.trCpuHistory.LowerRange = 0;
			this.trCpuHistory.Name = "trCpuHistory";
			this.trCpuHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trCpuHistory.Size = new System.Drawing.Size(353, 65);
			this.trCpuHistory.TabIndex = 2;
			this.trCpuHistory.Text = "tracker1";
			this.trCpuHistory.UpperRange = 0;
			this.trCpuHistory.Value = 0;
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.lbMemFree);
			this.groupBox6.Controls.Add(this.lbMemUsed);
			this.groupBox6.Controls.Add(this.lbMemTotal);
			this.groupBox6.Location = new System.Drawing.Point(509, 125);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(108, 102);
			this.groupBox6.TabIndex = 0;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Memory (Kbyte)";
			// 
			// lbMemFree
			// 
			this.lbMemFree.AutoSize = true;
			this.lbMemFree.Location = new System.Drawing.Point(5, 49);
			this.lbMemFree.Name = "lbMemFree";
			this.lbMemFree.Size = new System.Drawing.Size(46, 13);
			this.lbMemFree.TabIndex = 0;
			this.lbMemFree.Text = "Free : 0 ";
			// 
			// lbMemUsed
			// 
			this.lbMemUsed.AutoSize = true;
			this.lbMemUsed.Location = new System.Drawing.Point(5, 35);
			this.lbMemUsed.Name = "lbMemUsed";
			this.lbMemUsed.Size = new System.Drawing.Size(50, 13);
			this.lbMemUsed.TabIndex = 0;
			this.lbMemUsed.Text = "Used : 0 ";
			// 
			// lbMemTotal
			// 
			this.lbMemTotal.AutoSize = true;
			this.lbMemTotal.Location = new System.Drawing.Point(5, 21);
			this.lbMemTotal.Name = "lbMemTotal";
			this.lbMemTotal.Size = new System.Drawing.Size(49, 13);
			this.lbMemTotal.TabIndex = 0;
			this.lbMemTotal.Text = "Total : 0 ";
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.lbCpuMin);
			this.groupBox5.Controls.Add(this.lbCpuMax);
			this.groupBox5.Controls.Add(this.lbCpuCurrent);
			this.groupBox5.Location = new System.Drawing.Point(509, 16);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(108, 102);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "CPU";
			// 
			// lbCpuMin
			// 
			this.lbCpuMin.AutoSize = true;
			this.lbCpuMin.Location = new System.Drawing.Point(5, 49);
			this.lbCpuMin.Name = "lbCpuMin";
			this.lbCpuMin.Size = new System.Drawing.Size(47, 13);
			this.lbCpuMin.TabIndex = 0;
			this.lbCpuMin.Text = "Min : 0%";
			// 
			// lbCpuMax
			// 
			this.lbCpuMax.AutoSize = true;
			this.lbCpuMax.Location = new System.Drawing.Point(5, 35);
			this.lbCpuMax.Name = "lbCpuMax";
			this.lbCpuMax.Size = new System.Drawing.Size(50, 13);
			this.lbCpuMax.TabIndex = 0;
			this.lbCpuMax.Text = "Max : 0%";
			// 
			// lbCpuCurrent
			// 
			this.lbCpuCurrent.AutoSize = true;
			this.lbCpuCurrent.Location = new System.Drawing.Point(5, 21);
			this.lbCpuCurrent.Name = "lbCpuCurrent";
			this.lbCpuCurrent.Size = new System.Drawing.Size(64, 13);
			this.lbCpuCurrent.TabIndex = 0;
			this.lbCpuCurrent.Text = "Current : 0%";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lcCpu);
			this.groupBox1.Location = new System.Drawing.Point(12, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(107, 102);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "CPU Usage";
			// 
			// lcCpu
			// 
			this.lcCpu.BackColor = System.Drawing.Color.Black;
			this.lcCpu.LevelMode = weltedex.share.LevelModes.Rect;
			this.lcCpu.Location = new System.Drawing.Point(15, 23);
			this.lcCpu.Maximum = 100;
			this.lcCpu.Minimum = 0;
			this.lcCpu.Name = "lcCpu";
			this.lcCpu.Size = new System.Drawing.Size(78, 65);
			this.lcCpu.TabIndex = 0;
			this.lcCpu.Value = 0;
			// 
			// tpCallInfo
			// 
			this.tpCallInfo.Controls.Add(this.groupBox13);
			this.tpCallInfo.Controls.Add(this.groupBox12);
			this.tpCallInfo.Controls.Add(this.groupBox10);
			this.tpCallInfo.Controls.Add(this.groupBox11);
			this.tpCallInfo.Location = new System.Drawing.Point(4, 22);
			this.tpCallInfo.Name = "tpCallInfo";
			this.tpCallInfo.Padding = new System.Windows.Forms.Padding(3);
			this.tpCallInfo.Size = new System.Drawing.Size(628, 483);
			this.tpCallInfo.TabIndex = 1;
			this.tpCallInfo.Text = "Call Information";
			this.tpCallInfo.UseVisualStyleBackColor = true;
			// 
			// groupBox13
			// 
			this.groupBox13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox13.Controls.Add(this.trActiveCallHistory);
			this.groupBox13.Location = new System.Drawing.Point(129, 126);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(480, 102);
			this.groupBox13.TabIndex = 2;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "Active Call History";
			// 
			// trActiveCallHistory
			// 
			this.trActiveCallHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trActiveCallHistory.BackColor = SystemColors.WindowText;
			this.trActiveCallHistory.Location = new System.Drawing.Point(13, 23);
			this.trActiveCallHistory.LowerRange = 0;
			this.trActiveCallHistory.Name = "trActiveCallHistory";
			this.trActiveCallHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trActiveCallHistory.Size = new System.Drawing.Size(454, 65);
			this.trActiveCallHistory.TabIndex = 2;
			this.trActiveCallHistory.Text = "tracker5";
			this.trActiveCallHistory.UpperRange = 0;
			this.trActiveCallHistory.Value = 0;
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.Add(this.lcActiveCall);
			this.groupBox12.Location = new System.Drawing.Point(15, 126);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(108, 102);
			this.groupBox12.TabIndex = 1;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "Active Call";
			// 
			// lcActiveCall
			// 
			this.lcActiveCall.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcActiveCall.BackColor = System.Drawing.Color.Black;
			this.lcActiveCall.LevelMode = weltedex.share.LevelModes.Present;
			this.lcActiveCall.Location = new System.Drawing.Point(15, 23);
			this.lcActiveCall.Maximum = 100;
			this.lcActiveCall.Minimum = 0;
			this.lcActiveCall.Name = "lcActiveCall";
			this.lcActiveCall.Size = new System.Drawing.Size(78, 65);
			this.lcActiveCall.TabIndex = 0;
			this.lcActiveCall.Value = 0;
			// 
			// groupBox10
			// 
			this.groupBox10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox10.Controls.Add(this.trTerminalHistory);
			this.groupBox10.Location = new System.Drawing.Point(129, 17);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(480, 102);
			this.groupBox10.TabIndex = 2;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Terminal Register History";
			// 
			// trTerminalHistory
			// 
			this.trTerminalHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trTerminalHistory.BackColor = SystemColors.WindowText;
			this.trTerminalHistory.Location = new System.Drawing.Point(13, 23);
			this.trTerminalHistory.LowerRange = 0;
			this.trTerminalHistory.Name = "trTerminalHistory";
			this.trTerminalHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trTerminalHistory.Size = new System.Drawing.Size(454, 65);
			this.trTerminalHistory.TabIndex = 2;
			this.trTerminalHistory.Text = "tracker5";
			this.trTerminalHistory.UpperRange = 0;
			this.trTerminalHistory.Value = 0;
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.lcTerminal);
			this.groupBox11.Location = new System.Drawing.Point(15, 17);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(108, 102);
			this.groupBox11.TabIndex = 1;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Terminal";
			// 
			// lcTerminal
			// 
			this.lcTerminal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcTerminal.BackColor = System.Drawing.Color.Black;
			this.lcTerminal.LevelMode = weltedex.share.LevelModes.Present;
			this.lcTerminal.Location = new System.Drawing.Point(15, 23);
			this.lcTerminal.Maximum = 100;
			this.lcTerminal.Minimum = 0;
			this.lcTerminal.Name = "lcTerminal";
			this.lcTerminal.Size = new System.Drawing.Size(78, 65);
			this.lcTerminal.TabIndex = 0;
			this.lcTerminal.Value = 0;
			// 
			// tpActiveConference
			// 
			this.tpActiveConference.Controls.Add(this.groupBox14);
			this.tpActiveConference.Controls.Add(this.groupBox15);
			this.tpActiveConference.Controls.Add(this.groupBox16);
			this.tpActiveConference.Controls.Add(this.groupBox17);
			this.tpActiveConference.Location = new System.Drawing.Point(4, 22);
			this.tpActiveConference.Name = "tpActiveConference";
			this.tpActiveConference.Padding = new System.Windows.Forms.Padding(3);
			this.tpActiveConference.Size = new System.Drawing.Size(628, 483);
			this.tpActiveConference.TabIndex = 2;
			this.tpActiveConference.Text = "Active Conference";
			this.tpActiveConference.UseVisualStyleBackColor = true;
			// 
			// groupBox14
			// 
			this.groupBox14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox14.Controls.Add(this.trActivePartyHistory);
			this.groupBox14.Location = new System.Drawing.Point(130, 125);
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.Size = new System.Drawing.Size(478, 102);
			this.groupBox14.TabIndex = 7;
			this.groupBox14.TabStop = false;
			this.groupBox14.Text = "Active Participant History";
			// 
			// trActivePartyHistory
			// 
			this.trActivePartyHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trActivePartyHistory.BackColor = SystemColors.WindowText;
			this.trActivePartyHistory.Location = new System.Drawing.Point(13, 23);
			this.trActivePartyHistory.LowerRange = 0;
			this.trActivePartyHistory.Name = "trActivePartyHistory";
			this.trActivePartyHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trActivePartyHistory.Size = new System.Drawing.Size(452, 65);
			this.trActivePartyHistory.TabIndex = 2;
			this.trActivePartyHistory.Text = "tracker5";
			this.trActivePartyHistory.UpperRange = 0;
			this.trActivePartyHistory.Value = 0;
			// 
			// groupBox15
			// 
			this.groupBox15.Controls.Add(this.lcParticipant);
			this.groupBox15.Location = new System.Drawing.Point(16, 125);
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.Size = new System.Drawing.Size(108, 102);
			this.groupBox15.TabIndex = 4;
			this.groupBox15.TabStop = false;
			this.groupBox15.Text = "Participant";
			// 
			// lcParticipant
			// 
			this.lcParticipant.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcParticipant.BackColor = System.Drawing.Color.Black;
			this.lcParticipant.LevelMode = weltedex.share.LevelModes.Present;
			this.lcParticipant.Location = new System.Drawing.Point(15, 23);
			this.lcParticipant.Maximum = 100;
			this.lcParticipant.Minimum = 0;
			this.lcParticipant.Name = "lcParticipant";
			this.lcParticipant.Size = new System.Drawing.Size(77, 65);
			this.lcParticipant.TabIndex = 0;
			this.lcParticipant.Value = 0;
			// 
			// groupBox16
			// 
			this.groupBox16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox16.Controls.Add(this.trActiveConferenceHistory);
			this.groupBox16.Location = new System.Drawing.Point(130, 16);
			this.groupBox16.Name = "groupBox16";
			this.groupBox16.Size = new System.Drawing.Size(478, 102);
			this.groupBox16.TabIndex = 6;
			this.groupBox16.TabStop = false;
			this.groupBox16.Text = "Active Conference History";
			// 
			// trActiveConferenceHistory
			// 
			this.trActiveConferenceHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trActiveConferenceHistory.BackColor = SystemColors.WindowText;
			this.trActiveConferenceHistory.Location = new System.Drawing.Point(13, 23);
			this.trActiveConferenceHistory.LowerRange = 0;
			this.trActiveConferenceHistory.Name = "trActiveConferenceHistory";
			this.trActiveConferenceHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trActiveConferenceHistory.Size = new System.Drawing.Size(452, 65);
			this.trActiveConferenceHistory.TabIndex = 2;
			this.trActiveConferenceHistory.Text = "tracker10";
			this.trActiveConferenceHistory.UpperRange = 0;
			this.trActiveConferenceHistory.Value = 0;
			// 
			// groupBox17
			// 
			this.groupBox17.Controls.Add(this.lcConference);
			this.groupBox17.Location = new System.Drawing.Point(16, 16);
			this.groupBox17.Name = "groupBox17";
			this.groupBox17.Size = new System.Drawing.Size(108, 102);
			this.groupBox17.TabIndex = 5;
			this.groupBox17.TabStop = false;
			this.groupBox17.Text = "Conference";
			// 
			// lcConference
			// 
			this.lcConference.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcConference.BackColor = System.Drawing.Color.Black;
			this.lcConference.LevelMode = weltedex.share.LevelModes.Present;
			this.lcConference.Location = new System.Drawing.Point(15, 23);
			this.lcConference.Maximum = 100;
			this.lcConference.Minimum = 0;
			this.lcConference.Name = "lcConference";
			this.lcConference.Size = new System.Drawing.Size(77, 65);
			this.lcConference.TabIndex = 0;
			this.lcConference.Value = 0;
			// 
			// tpActivePresenceSession
			// 
			this.tpActivePresenceSession.Controls.Add(this.groupBox18);
			this.tpActivePresenceSession.Controls.Add(this.groupBox19);
			this.tpActivePresenceSession.Controls.Add(this.groupBox20);
			this.tpActivePresenceSession.Controls.Add(this.groupBox21);
			this.tpActivePresenceSession.Location = new System.Drawing.Point(4, 22);
			this.tpActivePresenceSession.Name = "tpActivePresenceSession";
			this.tpActivePresenceSession.Padding = new System.Windows.Forms.Padding(3);
			this.tpActivePresenceSession.Size = new System.Drawing.Size(628, 483);
			this.tpActivePresenceSession.TabIndex = 3;
			this.tpActivePresenceSession.Text = "Active Presence Session";
			this.tpActivePresenceSession.UseVisualStyleBackColor = true;
			// 
			// groupBox18
			// 
			this.groupBox18.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox18.Controls.Add(this.trIpPhoneHistory);
			this.groupBox18.Location = new System.Drawing.Point(129, 125);
			this.groupBox18.Name = "groupBox18";
			this.groupBox18.Size = new System.Drawing.Size(477, 102);
			this.groupBox18.TabIndex = 7;
			this.groupBox18.TabStop = false;
			this.groupBox18.Text = "Phone Session History";
			// 
			// trIpPhoneHistory
			// 
			this.trIpPhoneHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trIpPhoneHistory.BackColor = SystemColors.WindowText;
			this.trIpPhoneHistory.Location = new System.Drawing.Point(15, 23);
			this.trIpPhoneHistory.LowerRange = 0;
			this.trIpPhoneHistory.Name = "trIpPhoneHistory";
			this.trIpPhoneHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trIpPhoneHistory.Size = new System.Drawing.Size(447, 65);
			this.trIpPhoneHistory.TabIndex = 3;
			this.trIpPhoneHistory.Text = "tracker10";
			this.trIpPhoneHistory.UpperRange = 0;
			this.trIpPhoneHistory.Value = 0;
			// 
			// groupBox19
			// 
			this.groupBox19.Controls.Add(this.lcIpPhone);
			this.groupBox19.Location = new System.Drawing.Point(15, 125);
			this.groupBox19.Name = "groupBox19";
			this.groupBox19.Size = new System.Drawing.Size(108, 102);
			this.groupBox19.TabIndex = 4;
			this.groupBox19.TabStop = false;
			this.groupBox19.Text = "Phone";
			// 
			// lcIpPhone
			// 
			this.lcIpPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcIpPhone.BackColor = System.Drawing.Color.Black;
			this.lcIpPhone.LevelMode = weltedex.share.LevelModes.Present;
			this.lcIpPhone.Location = new System.Drawing.Point(15, 23);
			this.lcIpPhone.Maximum = 100;
			this.lcIpPhone.Minimum = 0;
			this.lcIpPhone.Name = "lcIpPhone";
			this.lcIpPhone.Size = new System.Drawing.Size(78, 65);
			this.lcIpPhone.TabIndex = 0;
			this.lcIpPhone.Value = 0;
			// 
			// groupBox20
			// 
			this.groupBox20.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox20.Controls.Add(this.trMessengerHistory);
			this.groupBox20.Location = new System.Drawing.Point(129, 16);
			this.groupBox20.Name = "groupBox20";
			this.groupBox20.Size = new System.Drawing.Size(477, 102);
			this.groupBox20.TabIndex = 6;
			this.groupBox20.TabStop = false;
			this.groupBox20.Text = "Messenger Session History";
			// 
			// trMessengerHistory
			// 
			this.trMessengerHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trMessengerHistory.BackColor = SystemColors.WindowText;
			this.trMessengerHistory.Location = new System.Drawing.Point(15, 21);
			this.trMessengerHistory.LowerRange = 0;
			this.trMessengerHistory.Name = "trMessengerHistory";
			this.trMessengerHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trMessengerHistory.Size = new System.Drawing.Size(447, 65);
			this.trMessengerHistory.TabIndex = 3;
			this.trMessengerHistory.Text = "tracker10";
			this.trMessengerHistory.UpperRange = 0;
			this.trMessengerHistory.Value = 0;
			// 
			// groupBox21
			// 
			this.groupBox21.Controls.Add(this.lcMessenger);
			this.groupBox21.Location = new System.Drawing.Point(15, 16);
			this.groupBox21.Name = "groupBox21";
			this.groupBox21.Size = new System.Drawing.Size(108, 102);
			this.groupBox21.TabIndex = 5;
			this.groupBox21.TabStop = false;
			this.groupBox21.Text = "Messenger";
			// 
			// lcMessenger
			// 
			this.lcMessenger.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcMessenger.BackColor = System.Drawing.Color.Black;
			this.lcMessenger.LevelMode = weltedex.share.LevelModes.Present;
			this.lcMessenger.Location = new System.Drawing.Point(15, 23);
			this.lcMessenger.Maximum = 100;
			this.lcMessenger.Minimum = 0;
			this.lcMessenger.Name = "lcMessenger";
			this.lcMessenger.Size = new System.Drawing.Size(78, 65);
			this.lcMessenger.TabIndex = 0;
			this.lcMessenger.Value = 0;
			// 
			// tpActiveMediaSession
			// 
			this.tpActiveMediaSession.Controls.Add(this.pnlMediaTranscoding);
			this.tpActiveMediaSession.Controls.Add(this.pnlMediaUploadsessionCount);
			this.tpActiveMediaSession.Controls.Add(this.groupBox7);
			this.tpActiveMediaSession.Controls.Add(this.groupBox22);
			this.tpActiveMediaSession.Controls.Add(this.groupBox23);
			this.tpActiveMediaSession.Controls.Add(this.groupBox24);
			this.tpActiveMediaSession.Controls.Add(this.groupBox25);
			this.tpActiveMediaSession.Location = new System.Drawing.Point(4, 22);
			this.tpActiveMediaSession.Name = "tpActiveMediaSession";
			this.tpActiveMediaSession.Padding = new System.Windows.Forms.Padding(3);
			this.tpActiveMediaSession.Size = new System.Drawing.Size(628, 483);
			this.tpActiveMediaSession.TabIndex = 3;
			this.tpActiveMediaSession.Text = "Active Media Session";
			this.tpActiveMediaSession.UseVisualStyleBackColor = true;
			// 
			// pnlMediaTranscoding
			// 
			this.pnlMediaTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMediaTranscoding.Controls.Add(this.gbMediaTranscoding);
			this.pnlMediaTranscoding.Controls.Add(this.gbMediaTranscodingCount);
			this.pnlMediaTranscoding.Controls.Add(this.gbMediaTranscodingHistory);
			this.pnlMediaTranscoding.Location = new System.Drawing.Point(6, 233);
			this.pnlMediaTranscoding.Name = "pnlMediaTranscoding";
			this.pnlMediaTranscoding.Size = new System.Drawing.Size(616, 115);
			this.pnlMediaTranscoding.TabIndex = 19;
			this.pnlMediaTranscoding.Visible = false;
			// 
			// gbMediaTranscoding
			// 
			this.gbMediaTranscoding.Controls.Add(this.lcMediaTranscoding);
			this.gbMediaTranscoding.Location = new System.Drawing.Point(9, 3);
			this.gbMediaTranscoding.Name = "gbMediaTranscoding";
			this.gbMediaTranscoding.Size = new System.Drawing.Size(136, 102);
			this.gbMediaTranscoding.TabIndex = 16;
			this.gbMediaTranscoding.TabStop = false;
			this.gbMediaTranscoding.Text = "Transcording Session";
			// 
			// lcMediaTranscoding
			// 
			this.lcMediaTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcMediaTranscoding.BackColor = System.Drawing.Color.Black;
			this.lcMediaTranscoding.LevelMode = weltedex.share.LevelModes.Present;
			this.lcMediaTranscoding.Location = new System.Drawing.Point(16, 23);
			this.lcMediaTranscoding.Maximum = 100;
			this.lcMediaTranscoding.Minimum = 0;
			this.lcMediaTranscoding.Name = "lcMediaTranscoding";
			this.lcMediaTranscoding.Size = new System.Drawing.Size(103, 65);
			this.lcMediaTranscoding.TabIndex = 0;
			this.lcMediaTranscoding.Value = 0;
			// 
			// gbMediaTranscodingCount
			// 
			this.gbMediaTranscodingCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbMediaTranscodingCount.Controls.Add(this.lbMediaUsedTranscoding);
			this.gbMediaTranscodingCount.Controls.Add(this.lbMediaMaxTranscoding);
			this.gbMediaTranscodingCount.Controls.Add(this.label9);
			this.gbMediaTranscodingCount.Controls.Add(this.label10);
			this.gbMediaTranscodingCount.Location = new System.Drawing.Point(454, 3);
			this.gbMediaTranscodingCount.Name = "gbMediaTranscodingCount";
			this.gbMediaTranscodingCount.Size = new System.Drawing.Size(147, 102);
			this.gbMediaTranscodingCount.TabIndex = 18;
			this.gbMediaTranscodingCount.TabStop = false;
			this.gbMediaTranscodingCount.Text = "Transcording Channel";
			// 
			// lbMediaUsedTranscoding
			// 
			this.lbMediaUsedTranscoding.AutoSize = true;
			this.lbMediaUsedTranscoding.Location = new System.Drawing.Point(51, 40);
			this.lbMediaUsedTranscoding.Name = "lbMediaUsedTranscoding";
			this.lbMediaUsedTranscoding.Size = new System.Drawing.Size(13, 13);
			this.lbMediaUsedTranscoding.TabIndex = 4;
			this.lbMediaUsedTranscoding.Text = "0";
			this.lbMediaUsedTranscoding.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbMediaMaxTranscoding
			// 
			this.lbMediaMaxTranscoding.AutoSize = true;
			this.lbMediaMaxTranscoding.Location = new System.Drawing.Point(51, 22);
			this.lbMediaMaxTranscoding.Name = "lbMediaMaxTranscoding";
			this.lbMediaMaxTranscoding.Size = new System.Drawing.Size(13, 13);
			this.lbMediaMaxTranscoding.TabIndex = 3;
			this.lbMediaMaxTranscoding.Text = "0";
			this.lbMediaMaxTranscoding.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(12, 40);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(38, 13);
			this.label9.TabIndex = 1;
			this.label9.Text = "Used :";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(12, 22);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(33, 13);
			this.label10.TabIndex = 0;
			this.label10.Text = "Max :";
			// 
			// gbMediaTranscodingHistory
			// 
			this.gbMediaTranscodingHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbMediaTranscodingHistory.Controls.Add(this.trMediaTranscoding);
			this.gbMediaTranscodingHistory.Location = new System.Drawing.Point(151, 4);
			this.gbMediaTranscodingHistory.Name = "gbMediaTranscodingHistory";
			this.gbMediaTranscodingHistory.Size = new System.Drawing.Size(297, 102);
			this.gbMediaTranscodingHistory.TabIndex = 17;
			this.gbMediaTranscodingHistory.TabStop = false;
			this.gbMediaTranscodingHistory.Text = "Transcording Session History";
			// 
			// trMediaTranscoding
			// 
			this.trMediaTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trMediaTranscoding.BackColor = SystemColors.WindowText;
			this.trMediaTranscoding.Location = new System.Drawing.Point(13, 23);
			this.trMediaTranscoding.LowerRange = 0;
			this.trMediaTranscoding.Name = "trMediaTranscoding";
			this.trMediaTranscoding.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trMediaTranscoding.Size = new System.Drawing.Size(267, 67);
			this.trMediaTranscoding.TabIndex = 2;
			this.trMediaTranscoding.Text = "tracker12";
			this.trMediaTranscoding.UpperRange = 0;
			this.trMediaTranscoding.Value = 0;
			// 
			// pnlMediaUploadsessionCount
			// 
			this.pnlMediaUploadsessionCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMediaUploadsessionCount.Controls.Add(this.lbUploadCID);
			this.pnlMediaUploadsessionCount.Controls.Add(this.label3);
			this.pnlMediaUploadsessionCount.Controls.Add(this.lbUploadPackage);
			this.pnlMediaUploadsessionCount.Controls.Add(this.label2);
			this.pnlMediaUploadsessionCount.Controls.Add(this.lbUploadAnno);
			this.pnlMediaUploadsessionCount.Controls.Add(this.lbUploadMoH);
			this.pnlMediaUploadsessionCount.Controls.Add(this.lbUploadRBT);
			this.pnlMediaUploadsessionCount.Controls.Add(this.label11);
			this.pnlMediaUploadsessionCount.Controls.Add(this.label12);
			this.pnlMediaUploadsessionCount.Controls.Add(this.label13);
			this.pnlMediaUploadsessionCount.Location = new System.Drawing.Point(460, 125);
			this.pnlMediaUploadsessionCount.Name = "pnlMediaUploadsessionCount";
			this.pnlMediaUploadsessionCount.Size = new System.Drawing.Size(148, 102);
			this.pnlMediaUploadsessionCount.TabIndex = 10;
			this.pnlMediaUploadsessionCount.TabStop = false;
			this.pnlMediaUploadsessionCount.Text = "Media Upload Session";
			// 
			// lbUploadCID
			// 
			this.lbUploadCID.AutoSize = true;
			this.lbUploadCID.Location = new System.Drawing.Point(47, 51);
			this.lbUploadCID.Name = "lbUploadCID";
			this.lbUploadCID.Size = new System.Drawing.Size(13, 13);
			this.lbUploadCID.TabIndex = 9;
			this.lbUploadCID.Text = "0";
			this.lbUploadCID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 51);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(31, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "CID :";
			// 
			// lbUploadPackage
			// 
			this.lbUploadPackage.AutoSize = true;
			this.lbUploadPackage.Location = new System.Drawing.Point(67, 67);
			this.lbUploadPackage.Name = "lbUploadPackage";
			this.lbUploadPackage.Size = new System.Drawing.Size(13, 13);
			this.lbUploadPackage.TabIndex = 7;
			this.lbUploadPackage.Text = "0";
			this.lbUploadPackage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Package :";
			// 
			// lbUploadAnno
			// 
			this.lbUploadAnno.AutoSize = true;
			this.lbUploadAnno.Location = new System.Drawing.Point(98, 81);
			this.lbUploadAnno.Name = "lbUploadAnno";
			this.lbUploadAnno.Size = new System.Drawing.Size(13, 13);
			this.lbUploadAnno.TabIndex = 5;
			this.lbUploadAnno.Text = "0";
			this.lbUploadAnno.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbUploadMoH
			// 
			this.lbUploadMoH.AutoSize = true;
			this.lbUploadMoH.Location = new System.Drawing.Point(47, 35);
			this.lbUploadMoH.Name = "lbUploadMoH";
			this.lbUploadMoH.Size = new System.Drawing.Size(13, 13);
			this.lbUploadMoH.TabIndex = 4;
			this.lbUploadMoH.Text = "0";
			this.lbUploadMoH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbUploadRBT
			// 
			this.lbUploadRBT.AutoSize = true;
			this.lbUploadRBT.Location = new System.Drawing.Point(47, 19);
			this.lbUploadRBT.Name = "lbUploadRBT";
			this.lbUploadRBT.Size = new System.Drawing.Size(13, 13);
			this.lbUploadRBT.TabIndex = 3;
			this.lbUploadRBT.Text = "0";
			this.lbUploadRBT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(13, 81);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(85, 13);
			this.label11.TabIndex = 2;
			this.label11.Text = "Announcement :";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(12, 35);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(36, 13);
			this.label12.TabIndex = 1;
			this.label12.Text = "MoH :";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(12, 19);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(35, 13);
			this.label13.TabIndex = 0;
			this.label13.Text = "RBT :";
			// 
			// groupBox7
			// 
			this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox7.Controls.Add(this.lbCID);
			this.groupBox7.Controls.Add(this.label8);
			this.groupBox7.Controls.Add(this.lbAnno);
			this.groupBox7.Controls.Add(this.lbMoH);
			this.groupBox7.Controls.Add(this.lbRBT);
			this.groupBox7.Controls.Add(this.label6);
			this.groupBox7.Controls.Add(this.label5);
			this.groupBox7.Controls.Add(this.label4);
			this.groupBox7.Location = new System.Drawing.Point(460, 17);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(148, 102);
			this.groupBox7.TabIndex = 9;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Media Session";
			// 
			// lbCID
			// 
			this.lbCID.AutoSize = true;
			this.lbCID.Location = new System.Drawing.Point(47, 58);
			this.lbCID.Name = "lbCID";
			this.lbCID.Size = new System.Drawing.Size(13, 13);
			this.lbCID.TabIndex = 7;
			this.lbCID.Text = "0";
			this.lbCID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(13, 58);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(31, 13);
			this.label8.TabIndex = 6;
			this.label8.Text = "CID :";
			// 
			// lbAnno
			// 
			this.lbAnno.AutoSize = true;
			this.lbAnno.Location = new System.Drawing.Point(97, 77);
			this.lbAnno.Name = "lbAnno";
			this.lbAnno.Size = new System.Drawing.Size(13, 13);
			this.lbAnno.TabIndex = 5;
			this.lbAnno.Text = "0";
			this.lbAnno.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbMoH
			// 
			this.lbMoH.AutoSize = true;
			this.lbMoH.Location = new System.Drawing.Point(47, 40);
			this.lbMoH.Name = "lbMoH";
			this.lbMoH.Size = new System.Drawing.Size(13, 13);
			this.lbMoH.TabIndex = 4;
			this.lbMoH.Text = "0";
			this.lbMoH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbRBT
			// 
			this.lbRBT.AutoSize = true;
			this.lbRBT.Location = new System.Drawing.Point(47, 22);
			this.lbRBT.Name = "lbRBT";
			this.lbRBT.Size = new System.Drawing.Size(13, 13);
			this.lbRBT.TabIndex = 3;
			this.lbRBT.Text = "0";
			this.lbRBT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(13, 77);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(85, 13);
			this.label6.TabIndex = 2;
			this.label6.Text = "Announcement :";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 40);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(36, 13);
			this.label5.TabIndex = 1;
			this.label5.Text = "MoH :";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 22);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "RBT :";
			// 
			// groupBox22
			// 
			this.groupBox22.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox22.Controls.Add(this.trMediaSessionHistory);
			this.groupBox22.Location = new System.Drawing.Point(157, 17);
			this.groupBox22.Name = "groupBox22";
			this.groupBox22.Size = new System.Drawing.Size(297, 102);
			this.groupBox22.TabIndex = 7;
			this.groupBox22.TabStop = false;
			this.groupBox22.Text = "Media Session History";
			// 
			// trMediaSessionHistory
			// 
			this.trMediaSessionHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trMediaSessionHistory.BackColor = SystemColors.WindowText;
			this.trMediaSessionHistory.Location = new System.Drawing.Point(13, 23);
			this.trMediaSessionHistory.LowerRange = 0;
			this.trMediaSessionHistory.Name = "trMediaSessionHistory";
			this.trMediaSessionHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trMediaSessionHistory.Size = new System.Drawing.Size(267, 67);
			this.trMediaSessionHistory.TabIndex = 2;
			this.trMediaSessionHistory.Text = "tracker5";
			this.trMediaSessionHistory.UpperRange = 0;
			this.trMediaSessionHistory.Value = 0;
			// 
			// groupBox23
			// 
			this.groupBox23.Controls.Add(this.lcMediaUploadSession);
			this.groupBox23.Location = new System.Drawing.Point(15, 125);
			this.groupBox23.Name = "groupBox23";
			this.groupBox23.Size = new System.Drawing.Size(136, 102);
			this.groupBox23.TabIndex = 4;
			this.groupBox23.TabStop = false;
			this.groupBox23.Text = "Upload Session";
			// 
			// lcMediaUploadSession
			// 
			this.lcMediaUploadSession.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcMediaUploadSession.BackColor = System.Drawing.Color.Black;
			this.lcMediaUploadSession.LevelMode = weltedex.share.LevelModes.Present;
			this.lcMediaUploadSession.Location = new System.Drawing.Point(15, 23);
			this.lcMediaUploadSession.Maximum = 100;
			this.lcMediaUploadSession.Minimum = 0;
			this.lcMediaUploadSession.Name = "lcMediaUploadSession";
			this.lcMediaUploadSession.Size = new System.Drawing.Size(106, 65);
			this.lcMediaUploadSession.TabIndex = 0;
			this.lcMediaUploadSession.Value = 0;
			// 
			// groupBox24
			// 
			this.groupBox24.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox24.Controls.Add(this.trMediaUploadSessionHistory);
			this.groupBox24.Location = new System.Drawing.Point(157, 125);
			this.groupBox24.Name = "groupBox24";
			this.groupBox24.Size = new System.Drawing.Size(297, 102);
			this.groupBox24.TabIndex = 6;
			this.groupBox24.TabStop = false;
			this.groupBox24.Text = "Media Upload Session History";
			// 
			// trMediaUploadSessionHistory
			// 
			this.trMediaUploadSessionHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trMediaUploadSessionHistory.BackColor = SystemColors.WindowText;
			this.trMediaUploadSessionHistory.Location = new System.Drawing.Point(13, 23);
			this.trMediaUploadSessionHistory.LowerRange = 0;
			this.trMediaUploadSessionHistory.Name = "trMediaUploadSessionHistory";
			this.trMediaUploadSessionHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trMediaUploadSessionHistory.Size = new System.Drawing.Size(267, 67);
			this.trMediaUploadSessionHistory.TabIndex = 2;
			this.trMediaUploadSessionHistory.Text = "tracker12";
			this.trMediaUploadSessionHistory.UpperRange = 0;
			this.trMediaUploadSessionHistory.Value = 0;
			// 
			// groupBox25
			// 
			this.groupBox25.Controls.Add(this.lcMediasession);
			this.groupBox25.Location = new System.Drawing.Point(15, 17);
			this.groupBox25.Name = "groupBox25";
			this.groupBox25.Size = new System.Drawing.Size(136, 102);
			this.groupBox25.TabIndex = 5;
			this.groupBox25.TabStop = false;
			this.groupBox25.Text = "Media Session";
			// 
			// lcMediasession
			// 
			this.lcMediasession.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcMediasession.BackColor = System.Drawing.Color.Black;
			this.lcMediasession.LevelMode = weltedex.share.LevelModes.Present;
			this.lcMediasession.Location = new System.Drawing.Point(15, 23);
			this.lcMediasession.Maximum = 100;
			this.lcMediasession.Minimum = 0;
			this.lcMediasession.Name = "lcMediasession";
			this.lcMediasession.Size = new System.Drawing.Size(106, 65);
			this.lcMediasession.TabIndex = 0;
			this.lcMediasession.Value = 0;
			// 
			// tpActiveUMSSession
			// 
			this.tpActiveUMSSession.Controls.Add(this.pnlUMSTranscoding);
			this.tpActiveUMSSession.Controls.Add(this.groupBox41);
			this.tpActiveUMSSession.Controls.Add(this.groupBox26);
			this.tpActiveUMSSession.Controls.Add(this.groupBox27);
			this.tpActiveUMSSession.Location = new System.Drawing.Point(4, 22);
			this.tpActiveUMSSession.Name = "tpActiveUMSSession";
			this.tpActiveUMSSession.Padding = new System.Windows.Forms.Padding(3);
			this.tpActiveUMSSession.Size = new System.Drawing.Size(628, 483);
			this.tpActiveUMSSession.TabIndex = 3;
			this.tpActiveUMSSession.Text = "Active UMS Session";
			this.tpActiveUMSSession.UseVisualStyleBackColor = true;
			// 
			// pnlUMSTranscoding
			// 
			this.pnlUMSTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlUMSTranscoding.Controls.Add(this.gbUMSTranscoding);
			this.pnlUMSTranscoding.Controls.Add(this.gbUMSTranscodingHistory);
			this.pnlUMSTranscoding.Controls.Add(this.gbUMSTranscodingCount);
			this.pnlUMSTranscoding.Location = new System.Drawing.Point(9, 124);
			this.pnlUMSTranscoding.Name = "pnlUMSTranscoding";
			this.pnlUMSTranscoding.Size = new System.Drawing.Size(616, 115);
			this.pnlUMSTranscoding.TabIndex = 23;
			this.pnlUMSTranscoding.Visible = false;
			// 
			// gbUMSTranscoding
			// 
			this.gbUMSTranscoding.Controls.Add(this.lcUMSTranscoding);
			this.gbUMSTranscoding.Location = new System.Drawing.Point(6, 3);
			this.gbUMSTranscoding.Name = "gbUMSTranscoding";
			this.gbUMSTranscoding.Size = new System.Drawing.Size(136, 102);
			this.gbUMSTranscoding.TabIndex = 19;
			this.gbUMSTranscoding.TabStop = false;
			this.gbUMSTranscoding.Text = "Transcording Session";
			// 
			// lcUMSTranscoding
			// 
			this.lcUMSTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcUMSTranscoding.BackColor = System.Drawing.Color.Black;
			this.lcUMSTranscoding.LevelMode = weltedex.share.LevelModes.Present;
			this.lcUMSTranscoding.Location = new System.Drawing.Point(16, 23);
			this.lcUMSTranscoding.Maximum = 100;
			this.lcUMSTranscoding.Minimum = 0;
			this.lcUMSTranscoding.Name = "lcUMSTranscoding";
			this.lcUMSTranscoding.Size = new System.Drawing.Size(103, 65);
			this.lcUMSTranscoding.TabIndex = 0;
			this.lcUMSTranscoding.Value = 0;
			// 
			// gbUMSTranscodingHistory
			// 
			this.gbUMSTranscodingHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbUMSTranscodingHistory.Controls.Add(this.trUMSTranscoding);
			this.gbUMSTranscodingHistory.Location = new System.Drawing.Point(148, 3);
			this.gbUMSTranscodingHistory.Name = "gbUMSTranscodingHistory";
			this.gbUMSTranscodingHistory.Size = new System.Drawing.Size(284, 102);
			this.gbUMSTranscodingHistory.TabIndex = 20;
			this.gbUMSTranscodingHistory.TabStop = false;
			this.gbUMSTranscodingHistory.Text = "Transcording Session History";
			// 
			// trUMSTranscoding
			// 
			this.trUMSTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trUMSTranscoding.BackColor = SystemColors.WindowText;
			this.trUMSTranscoding.Location = new System.Drawing.Point(13, 23);
			this.trUMSTranscoding.LowerRange = 0;
			this.trUMSTranscoding.Name = "trUMSTranscoding";
			this.trUMSTranscoding.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trUMSTranscoding.Size = new System.Drawing.Size(254, 67);
			this.trUMSTranscoding.TabIndex = 2;
			this.trUMSTranscoding.Text = "tracker12";
			this.trUMSTranscoding.UpperRange = 0;
			this.trUMSTranscoding.Value = 0;
			// 
			// gbUMSTranscodingCount
			// 
			this.gbUMSTranscodingCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbUMSTranscodingCount.Controls.Add(this.lbUMSUsedTranscoding);
			this.gbUMSTranscodingCount.Controls.Add(this.lbUMSMaxTranscoding);
			this.gbUMSTranscodingCount.Controls.Add(this.label19);
			this.gbUMSTranscodingCount.Controls.Add(this.label20);
			this.gbUMSTranscodingCount.Location = new System.Drawing.Point(451, 3);
			this.gbUMSTranscodingCount.Name = "gbUMSTranscodingCount";
			this.gbUMSTranscodingCount.Size = new System.Drawing.Size(147, 102);
			this.gbUMSTranscodingCount.TabIndex = 21;
			this.gbUMSTranscodingCount.TabStop = false;
			this.gbUMSTranscodingCount.Text = "Transcording Channel";
			// 
			// lbUMSUsedTranscoding
			// 
			this.lbUMSUsedTranscoding.AutoSize = true;
			this.lbUMSUsedTranscoding.Location = new System.Drawing.Point(51, 40);
			this.lbUMSUsedTranscoding.Name = "lbUMSUsedTranscoding";
			this.lbUMSUsedTranscoding.Size = new System.Drawing.Size(13, 13);
			this.lbUMSUsedTranscoding.TabIndex = 4;
			this.lbUMSUsedTranscoding.Text = "0";
			this.lbUMSUsedTranscoding.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbUMSMaxTranscoding
			// 
			this.lbUMSMaxTranscoding.AutoSize = true;
			this.lbUMSMaxTranscoding.Location = new System.Drawing.Point(51, 22);
			this.lbUMSMaxTranscoding.Name = "lbUMSMaxTranscoding";
			this.lbUMSMaxTranscoding.Size = new System.Drawing.Size(13, 13);
			this.lbUMSMaxTranscoding.TabIndex = 3;
			this.lbUMSMaxTranscoding.Text = "0";
			this.lbUMSMaxTranscoding.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(12, 40);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(38, 13);
			this.label19.TabIndex = 1;
			this.label19.Text = "Used :";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(12, 22);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(33, 13);
			this.label20.TabIndex = 0;
			this.label20.Text = "Max :";
			// 
			// groupBox41
			// 
			this.groupBox41.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox41.Controls.Add(this.lbUMSUsedSession);
			this.groupBox41.Controls.Add(this.lbUMSMaxSession);
			this.groupBox41.Controls.Add(this.label21);
			this.groupBox41.Controls.Add(this.label22);
			this.groupBox41.Location = new System.Drawing.Point(460, 16);
			this.groupBox41.Name = "groupBox41";
			this.groupBox41.Size = new System.Drawing.Size(147, 102);
			this.groupBox41.TabIndex = 22;
			this.groupBox41.TabStop = false;
			this.groupBox41.Text = "UMS Session";
			// 
			// lbUMSUsedSession
			// 
			this.lbUMSUsedSession.AutoSize = true;
			this.lbUMSUsedSession.Location = new System.Drawing.Point(51, 40);
			this.lbUMSUsedSession.Name = "lbUMSUsedSession";
			this.lbUMSUsedSession.Size = new System.Drawing.Size(13, 13);
			this.lbUMSUsedSession.TabIndex = 4;
			this.lbUMSUsedSession.Text = "0";
			this.lbUMSUsedSession.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbUMSMaxSession
			// 
			this.lbUMSMaxSession.AutoSize = true;
			this.lbUMSMaxSession.Location = new System.Drawing.Point(51, 22);
			this.lbUMSMaxSession.Name = "lbUMSMaxSession";
			this.lbUMSMaxSession.Size = new System.Drawing.Size(13, 13);
			this.lbUMSMaxSession.TabIndex = 3;
			this.lbUMSMaxSession.Text = "0";
			this.lbUMSMaxSession.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(12, 40);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(38, 13);
			this.label21.TabIndex = 1;
			this.label21.Text = "Used :";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(12, 22);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(33, 13);
			this.label22.TabIndex = 0;
			this.label22.Text = "Max :";
			// 
			// groupBox26
			// 
			this.groupBox26.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox26.Controls.Add(this.trActiveUMSHistory);
			this.groupBox26.Location = new System.Drawing.Point(157, 16);
			this.groupBox26.Name = "groupBox26";
			this.groupBox26.Size = new System.Drawing.Size(284, 102);
			this.groupBox26.TabIndex = 6;
			this.groupBox26.TabStop = false;
			this.groupBox26.Text = "UMS Session History";
			// 
			// trActiveUMSHistory
			// 
			this.trActiveUMSHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trActiveUMSHistory.BackColor = SystemColors.WindowText;
			this.trActiveUMSHistory.Location = new System.Drawing.Point(13, 23);
			this.trActiveUMSHistory.LowerRange = 0;
			this.trActiveUMSHistory.Name = "trActiveUMSHistory";
			this.trActiveUMSHistory.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trActiveUMSHistory.Size = new System.Drawing.Size(254, 67);
			this.trActiveUMSHistory.TabIndex = 2;
			this.trActiveUMSHistory.Text = "tracker12";
			this.trActiveUMSHistory.UpperRange = 0;
			this.trActiveUMSHistory.Value = 0;
			// 
			// groupBox27
			// 
			this.groupBox27.Controls.Add(this.lcUMSsession);
			this.groupBox27.Location = new System.Drawing.Point(15, 16);
			this.groupBox27.Name = "groupBox27";
			this.groupBox27.Size = new System.Drawing.Size(136, 102);
			this.groupBox27.TabIndex = 5;
			this.groupBox27.TabStop = false;
			this.groupBox27.Text = "UMS Session";
			// 
			// lcUMSsession
			// 
			this.lcUMSsession.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcUMSsession.BackColor = System.Drawing.Color.Black;
			this.lcUMSsession.LevelMode = weltedex.share.LevelModes.Present;
			this.lcUMSsession.Location = new System.Drawing.Point(15, 23);
			this.lcUMSsession.Maximum = 100;
			this.lcUMSsession.Minimum = 0;
			this.lcUMSsession.Name = "lcUMSsession";
			this.lcUMSsession.Size = new System.Drawing.Size(106, 65);
			this.lcUMSsession.TabIndex = 0;
			this.lcUMSsession.Value = 0;
			// 
			// tpActiveRecording
			// 
			this.tpActiveRecording.Controls.Add(this.pnlRecordingTranscoding);
			this.tpActiveRecording.Controls.Add(this.groupBox32);
			this.tpActiveRecording.Controls.Add(this.groupBox33);
			this.tpActiveRecording.Controls.Add(this.groupBox31);
			this.tpActiveRecording.Location = new System.Drawing.Point(4, 22);
			this.tpActiveRecording.Name = "tpActiveRecording";
			this.tpActiveRecording.Padding = new System.Windows.Forms.Padding(3);
			this.tpActiveRecording.Size = new System.Drawing.Size(628, 483);
			this.tpActiveRecording.TabIndex = 4;
			this.tpActiveRecording.Text = "Active Recording Session";
			this.tpActiveRecording.UseVisualStyleBackColor = true;
			// 
			// pnlRecordingTranscoding
			// 
			this.pnlRecordingTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlRecordingTranscoding.Controls.Add(this.groupBox28);
			this.pnlRecordingTranscoding.Controls.Add(this.groupBox29);
			this.pnlRecordingTranscoding.Controls.Add(this.groupBox30);
			this.pnlRecordingTranscoding.Location = new System.Drawing.Point(13, 125);
			this.pnlRecordingTranscoding.Name = "pnlRecordingTranscoding";
			this.pnlRecordingTranscoding.Size = new System.Drawing.Size(616, 125);
			this.pnlRecordingTranscoding.TabIndex = 14;
			this.pnlRecordingTranscoding.Visible = false;
			// 
			// groupBox28
			// 
			this.groupBox28.Controls.Add(this.lcTranscordingSess);
			this.groupBox28.Location = new System.Drawing.Point(3, 3);
			this.groupBox28.Name = "groupBox28";
			this.groupBox28.Size = new System.Drawing.Size(136, 117);
			this.groupBox28.TabIndex = 9;
			this.groupBox28.TabStop = false;
			this.groupBox28.Text = "Transcording Session";
			// 
			// lcTranscordingSess
			// 
			this.lcTranscordingSess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcTranscordingSess.BackColor = System.Drawing.Color.Black;
			this.lcTranscordingSess.LevelMode = weltedex.share.LevelModes.Present;
			this.lcTranscordingSess.Location = new System.Drawing.Point(16, 22);
			this.lcTranscordingSess.Maximum = 100;
			this.lcTranscordingSess.Minimum = 0;
			this.lcTranscordingSess.Name = "lcTranscordingSess";
			this.lcTranscordingSess.Size = new System.Drawing.Size(106, 80);
			this.lcTranscordingSess.TabIndex = 0;
			this.lcTranscordingSess.Value = 0;
			// 
			// groupBox29
			// 
			this.groupBox29.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox29.Controls.Add(this.trTranscordingSess);
			this.groupBox29.Location = new System.Drawing.Point(145, 3);
			this.groupBox29.Name = "groupBox29";
			this.groupBox29.Size = new System.Drawing.Size(303, 117);
			this.groupBox29.TabIndex = 10;
			this.groupBox29.TabStop = false;
			this.groupBox29.Text = "Transcording Session History";
			// 
			// trTranscordingSess
			// 
			this.trTranscordingSess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trTranscordingSess.BackColor = SystemColors.WindowText;
			this.trTranscordingSess.Location = new System.Drawing.Point(13, 23);
			this.trTranscordingSess.LowerRange = 0;
			this.trTranscordingSess.Name = "trTranscordingSess";
			this.trTranscordingSess.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trTranscordingSess.Size = new System.Drawing.Size(277, 80);
			this.trTranscordingSess.TabIndex = 2;
			this.trTranscordingSess.Text = "tracker12";
			this.trTranscordingSess.UpperRange = 0;
			this.trTranscordingSess.Value = 0;
			// 
			// groupBox30
			// 
			this.groupBox30.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox30.Controls.Add(this.lbUsedTranscording);
			this.groupBox30.Controls.Add(this.lbMaxTranscordingChannel);
			this.groupBox30.Controls.Add(this.label16);
			this.groupBox30.Controls.Add(this.label17);
			this.groupBox30.Location = new System.Drawing.Point(454, 3);
			this.groupBox30.Name = "groupBox30";
			this.groupBox30.Size = new System.Drawing.Size(140, 117);
			this.groupBox30.TabIndex = 11;
			this.groupBox30.TabStop = false;
			this.groupBox30.Text = "Transcording Channel";
			// 
			// lbUsedTranscording
			// 
			this.lbUsedTranscording.AutoSize = true;
			this.lbUsedTranscording.Location = new System.Drawing.Point(51, 40);
			this.lbUsedTranscording.Name = "lbUsedTranscording";
			this.lbUsedTranscording.Size = new System.Drawing.Size(13, 13);
			this.lbUsedTranscording.TabIndex = 4;
			this.lbUsedTranscording.Text = "0";
			this.lbUsedTranscording.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbMaxTranscordingChannel
			// 
			this.lbMaxTranscordingChannel.AutoSize = true;
			this.lbMaxTranscordingChannel.Location = new System.Drawing.Point(51, 22);
			this.lbMaxTranscordingChannel.Name = "lbMaxTranscordingChannel";
			this.lbMaxTranscordingChannel.Size = new System.Drawing.Size(13, 13);
			this.lbMaxTranscordingChannel.TabIndex = 3;
			this.lbMaxTranscordingChannel.Text = "0";
			this.lbMaxTranscordingChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(12, 40);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(38, 13);
			this.label16.TabIndex = 1;
			this.label16.Text = "Used :";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(12, 22);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(33, 13);
			this.label17.TabIndex = 0;
			this.label17.Text = "Max :";
			// 
			// groupBox32
			// 
			this.groupBox32.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox32.Controls.Add(this.trRecordingSession);
			this.groupBox32.Location = new System.Drawing.Point(159, 17);
			this.groupBox32.Name = "groupBox32";
			this.groupBox32.Size = new System.Drawing.Size(303, 102);
			this.groupBox32.TabIndex = 13;
			this.groupBox32.TabStop = false;
			this.groupBox32.Text = "Recording Session History";
			// 
			// trRecordingSession
			// 
			this.trRecordingSession.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trRecordingSession.BackColor = SystemColors.WindowText;
			this.trRecordingSession.Location = new System.Drawing.Point(13, 23);
			this.trRecordingSession.LowerRange = 0;
			this.trRecordingSession.Name = "trRecordingSession";
			this.trRecordingSession.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trRecordingSession.Size = new System.Drawing.Size(273, 67);
			this.trRecordingSession.TabIndex = 2;
			this.trRecordingSession.Text = "tracker12";
			this.trRecordingSession.UpperRange = 0;
			this.trRecordingSession.Value = 0;
			// 
			// groupBox33
			// 
			this.groupBox33.Controls.Add(this.lcRecordingSession);
			this.groupBox33.Location = new System.Drawing.Point(17, 17);
			this.groupBox33.Name = "groupBox33";
			this.groupBox33.Size = new System.Drawing.Size(136, 102);
			this.groupBox33.TabIndex = 12;
			this.groupBox33.TabStop = false;
			this.groupBox33.Text = "Recording Session";
			// 
			// lcRecordingSession
			// 
			this.lcRecordingSession.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcRecordingSession.BackColor = System.Drawing.Color.Black;
			this.lcRecordingSession.LevelMode = weltedex.share.LevelModes.Present;
			this.lcRecordingSession.Location = new System.Drawing.Point(15, 23);
			this.lcRecordingSession.Maximum = 100;
			this.lcRecordingSession.Minimum = 0;
			this.lcRecordingSession.Name = "lcRecordingSession";
			this.lcRecordingSession.Size = new System.Drawing.Size(106, 65);
			this.lcRecordingSession.TabIndex = 0;
			this.lcRecordingSession.Value = 0;
			// 
			// groupBox31
			// 
			this.groupBox31.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox31.Controls.Add(this.lbRecordingMax);
			this.groupBox31.Controls.Add(this.label7);
			this.groupBox31.Controls.Add(this.lbRecordingSession);
			this.groupBox31.Controls.Add(this.label15);
			this.groupBox31.Location = new System.Drawing.Point(468, 17);
			this.groupBox31.Name = "groupBox31";
			this.groupBox31.Size = new System.Drawing.Size(140, 102);
			this.groupBox31.TabIndex = 11;
			this.groupBox31.TabStop = false;
			this.groupBox31.Text = "Recording Session";
			// 
			// lbRecordingMax
			// 
			this.lbRecordingMax.AutoSize = true;
			this.lbRecordingMax.Location = new System.Drawing.Point(51, 21);
			this.lbRecordingMax.Name = "lbRecordingMax";
			this.lbRecordingMax.Size = new System.Drawing.Size(13, 13);
			this.lbRecordingMax.TabIndex = 5;
			this.lbRecordingMax.Text = "0";
			this.lbRecordingMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(12, 21);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(33, 13);
			this.label7.TabIndex = 4;
			this.label7.Text = "Max :";
			// 
			// lbRecordingSession
			// 
			this.lbRecordingSession.AutoSize = true;
			this.lbRecordingSession.Location = new System.Drawing.Point(51, 39);
			this.lbRecordingSession.Name = "lbRecordingSession";
			this.lbRecordingSession.Size = new System.Drawing.Size(13, 13);
			this.lbRecordingSession.TabIndex = 3;
			this.lbRecordingSession.Text = "0";
			this.lbRecordingSession.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(12, 39);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(41, 13);
			this.label15.TabIndex = 0;
			this.label15.Text = "Count :";
			// 
			// tpIvrSession
			// 
			this.tpIvrSession.Controls.Add(this.pnlIVRTranscoding);
			this.tpIvrSession.Controls.Add(this.groupBox45);
			this.tpIvrSession.Controls.Add(this.groupBox8);
			this.tpIvrSession.Controls.Add(this.groupBox9);
			this.tpIvrSession.Location = new System.Drawing.Point(4, 22);
			this.tpIvrSession.Name = "tpIvrSession";
			this.tpIvrSession.Padding = new System.Windows.Forms.Padding(3);
			this.tpIvrSession.Size = new System.Drawing.Size(628, 483);
			this.tpIvrSession.TabIndex = 5;
			this.tpIvrSession.Text = "Active IVR Session";
			this.tpIvrSession.UseVisualStyleBackColor = true;
			// 
			// pnlIVRTranscoding
			// 
			this.pnlIVRTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlIVRTranscoding.Controls.Add(this.gbIVRTranscoding);
			this.pnlIVRTranscoding.Controls.Add(this.gbIVRTranscodingHistory);
			this.pnlIVRTranscoding.Controls.Add(this.gbIVRTranscodingCount);
			this.pnlIVRTranscoding.Location = new System.Drawing.Point(9, 125);
			this.pnlIVRTranscoding.Name = "pnlIVRTranscoding";
			this.pnlIVRTranscoding.Size = new System.Drawing.Size(616, 125);
			this.pnlIVRTranscoding.TabIndex = 26;
			this.pnlIVRTranscoding.Visible = false;
			// 
			// gbIVRTranscoding
			// 
			this.gbIVRTranscoding.Controls.Add(this.lcIVRTranscoding);
			this.gbIVRTranscoding.Location = new System.Drawing.Point(8, 3);
			this.gbIVRTranscoding.Name = "gbIVRTranscoding";
			this.gbIVRTranscoding.Size = new System.Drawing.Size(136, 102);
			this.gbIVRTranscoding.TabIndex = 22;
			this.gbIVRTranscoding.TabStop = false;
			this.gbIVRTranscoding.Text = "Transcording Session";
			// 
			// lcIVRTranscoding
			// 
			this.lcIVRTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcIVRTranscoding.BackColor = System.Drawing.Color.Black;
			this.lcIVRTranscoding.LevelMode = weltedex.share.LevelModes.Present;
			this.lcIVRTranscoding.Location = new System.Drawing.Point(16, 23);
			this.lcIVRTranscoding.Maximum = 100;
			this.lcIVRTranscoding.Minimum = 0;
			this.lcIVRTranscoding.Name = "lcIVRTranscoding";
			this.lcIVRTranscoding.Size = new System.Drawing.Size(103, 65);
			this.lcIVRTranscoding.TabIndex = 0;
			this.lcIVRTranscoding.Value = 0;
			// 
			// gbIVRTranscodingHistory
			// 
			this.gbIVRTranscodingHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbIVRTranscodingHistory.Controls.Add(this.trIVRTranscoding);
			this.gbIVRTranscodingHistory.Location = new System.Drawing.Point(150, 3);
			this.gbIVRTranscodingHistory.Name = "gbIVRTranscodingHistory";
			this.gbIVRTranscodingHistory.Size = new System.Drawing.Size(297, 102);
			this.gbIVRTranscodingHistory.TabIndex = 23;
			this.gbIVRTranscodingHistory.TabStop = false;
			this.gbIVRTranscodingHistory.Text = "Transcording Session History";
			// 
			// trIVRTranscoding
			// 
			this.trIVRTranscoding.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trIVRTranscoding.BackColor = SystemColors.WindowText;
			this.trIVRTranscoding.Location = new System.Drawing.Point(13, 23);
			this.trIVRTranscoding.LowerRange = 0;
			this.trIVRTranscoding.Name = "trIVRTranscoding";
			this.trIVRTranscoding.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trIVRTranscoding.Size = new System.Drawing.Size(267, 67);
			this.trIVRTranscoding.TabIndex = 2;
			this.trIVRTranscoding.Text = "tracker12";
			this.trIVRTranscoding.UpperRange = 0;
			this.trIVRTranscoding.Value = 0;
			// 
			// gbIVRTranscodingCount
			// 
			this.gbIVRTranscodingCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbIVRTranscodingCount.Controls.Add(this.lbIVRUsedTranscoding);
			this.gbIVRTranscodingCount.Controls.Add(this.lbIVRMaxTranscoding);
			this.gbIVRTranscodingCount.Controls.Add(this.label23);
			this.gbIVRTranscodingCount.Controls.Add(this.label24);
			this.gbIVRTranscodingCount.Location = new System.Drawing.Point(453, 3);
			this.gbIVRTranscodingCount.Name = "gbIVRTranscodingCount";
			this.gbIVRTranscodingCount.Size = new System.Drawing.Size(147, 102);
			this.gbIVRTranscodingCount.TabIndex = 24;
			this.gbIVRTranscodingCount.TabStop = false;
			this.gbIVRTranscodingCount.Text = "Transcording Channel";
			// 
			// lbIVRUsedTranscoding
			// 
			this.lbIVRUsedTranscoding.AutoSize = true;
			this.lbIVRUsedTranscoding.Location = new System.Drawing.Point(51, 40);
			this.lbIVRUsedTranscoding.Name = "lbIVRUsedTranscoding";
			this.lbIVRUsedTranscoding.Size = new System.Drawing.Size(13, 13);
			this.lbIVRUsedTranscoding.TabIndex = 4;
			this.lbIVRUsedTranscoding.Text = "0";
			this.lbIVRUsedTranscoding.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbIVRMaxTranscoding
			// 
			this.lbIVRMaxTranscoding.AutoSize = true;
			this.lbIVRMaxTranscoding.Location = new System.Drawing.Point(51, 22);
			this.lbIVRMaxTranscoding.Name = "lbIVRMaxTranscoding";
			this.lbIVRMaxTranscoding.Size = new System.Drawing.Size(13, 13);
			this.lbIVRMaxTranscoding.TabIndex = 3;
			this.lbIVRMaxTranscoding.Text = "0";
			this.lbIVRMaxTranscoding.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(12, 40);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(38, 13);
			this.label23.TabIndex = 1;
			this.label23.Text = "Used :";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(12, 22);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(33, 13);
			this.label24.TabIndex = 0;
			this.label24.Text = "Max :";
			// 
			// groupBox45
			// 
			this.groupBox45.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox45.Controls.Add(this.lbIVRUsedSession);
			this.groupBox45.Controls.Add(this.lbIVRMaxSession);
			this.groupBox45.Controls.Add(this.label25);
			this.groupBox45.Controls.Add(this.label26);
			this.groupBox45.Location = new System.Drawing.Point(462, 17);
			this.groupBox45.Name = "groupBox45";
			this.groupBox45.Size = new System.Drawing.Size(147, 102);
			this.groupBox45.TabIndex = 25;
			this.groupBox45.TabStop = false;
			this.groupBox45.Text = "IVR Session";
			// 
			// lbIVRUsedSession
			// 
			this.lbIVRUsedSession.AutoSize = true;
			this.lbIVRUsedSession.Location = new System.Drawing.Point(51, 40);
			this.lbIVRUsedSession.Name = "lbIVRUsedSession";
			this.lbIVRUsedSession.Size = new System.Drawing.Size(13, 13);
			this.lbIVRUsedSession.TabIndex = 4;
			this.lbIVRUsedSession.Text = "0";
			this.lbIVRUsedSession.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbIVRMaxSession
			// 
			this.lbIVRMaxSession.AutoSize = true;
			this.lbIVRMaxSession.Location = new System.Drawing.Point(51, 22);
			this.lbIVRMaxSession.Name = "lbIVRMaxSession";
			this.lbIVRMaxSession.Size = new System.Drawing.Size(13, 13);
			this.lbIVRMaxSession.TabIndex = 3;
			this.lbIVRMaxSession.Text = "0";
			this.lbIVRMaxSession.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(12, 40);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(38, 13);
			this.label25.TabIndex = 1;
			this.label25.Text = "Used :";
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(12, 22);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(33, 13);
			this.label26.TabIndex = 0;
			this.label26.Text = "Max :";
			// 
			// groupBox8
			// 
			this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox8.Controls.Add(this.trIvrSess);
			this.groupBox8.Location = new System.Drawing.Point(159, 17);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(297, 102);
			this.groupBox8.TabIndex = 10;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "IVR Session History";
			// 
			// trIvrSess
			// 
			this.trIvrSess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trIvrSess.BackColor = SystemColors.WindowText;
			this.trIvrSess.Location = new System.Drawing.Point(13, 23);
			this.trIvrSess.LowerRange = 0;
			this.trIvrSess.Name = "trIvrSess";
			this.trIvrSess.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trIvrSess.Size = new System.Drawing.Size(271, 65);
			this.trIvrSess.TabIndex = 2;
			this.trIvrSess.Text = "tracker12";
			this.trIvrSess.UpperRange = 0;
			this.trIvrSess.Value = 0;
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.lcIvrSess);
			this.groupBox9.Location = new System.Drawing.Point(17, 17);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(136, 102);
			this.groupBox9.TabIndex = 9;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "IVR Session";
			// 
			// lcIvrSess
			// 
			this.lcIvrSess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcIvrSess.BackColor = System.Drawing.Color.Black;
			this.lcIvrSess.LevelMode = weltedex.share.LevelModes.Present;
			this.lcIvrSess.Location = new System.Drawing.Point(15, 23);
			this.lcIvrSess.Maximum = 100;
			this.lcIvrSess.Minimum = 0;
			this.lcIvrSess.Name = "lcIvrSess";
			this.lcIvrSess.Size = new System.Drawing.Size(106, 65);
			this.lcIvrSess.TabIndex = 0;
			this.lcIvrSess.Value = 0;
			// 
			// tpTranscodingSession
			// 
			this.tpTranscodingSession.Controls.Add(this.gbTranscodingCount);
			this.tpTranscodingSession.Controls.Add(this.gbTranscodingHistory);
			this.tpTranscodingSession.Controls.Add(this.gbTranscoding);
			this.tpTranscodingSession.Location = new System.Drawing.Point(4, 22);
			this.tpTranscodingSession.Name = "tpTranscodingSession";
			this.tpTranscodingSession.Size = new System.Drawing.Size(628, 483);
			this.tpTranscodingSession.TabIndex = 6;
			this.tpTranscodingSession.Text = "Active Transcoding Session";
			this.tpTranscodingSession.UseVisualStyleBackColor = true;
			// 
			// gbTranscodingCount
			// 
			this.gbTranscodingCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbTranscodingCount.Controls.Add(this.lbUsedTranscordingServer);
			this.gbTranscodingCount.Controls.Add(this.lbMaxTranscordingServerChannel);
			this.gbTranscodingCount.Controls.Add(this.label14);
			this.gbTranscodingCount.Controls.Add(this.label18);
			this.gbTranscodingCount.Location = new System.Drawing.Point(467, 17);
			this.gbTranscodingCount.Name = "gbTranscodingCount";
			this.gbTranscodingCount.Size = new System.Drawing.Size(142, 119);
			this.gbTranscodingCount.TabIndex = 15;
			this.gbTranscodingCount.TabStop = false;
			this.gbTranscodingCount.Text = "Transcording Channel";
			// 
			// lbUsedTranscordingServer
			// 
			this.lbUsedTranscordingServer.AutoSize = true;
			this.lbUsedTranscordingServer.Location = new System.Drawing.Point(51, 40);
			this.lbUsedTranscordingServer.Name = "lbUsedTranscordingServer";
			this.lbUsedTranscordingServer.Size = new System.Drawing.Size(13, 13);
			this.lbUsedTranscordingServer.TabIndex = 4;
			this.lbUsedTranscordingServer.Text = "0";
			this.lbUsedTranscordingServer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbMaxTranscordingServerChannel
			// 
			this.lbMaxTranscordingServerChannel.AutoSize = true;
			this.lbMaxTranscordingServerChannel.Location = new System.Drawing.Point(51, 22);
			this.lbMaxTranscordingServerChannel.Name = "lbMaxTranscordingServerChannel";
			this.lbMaxTranscordingServerChannel.Size = new System.Drawing.Size(13, 13);
			this.lbMaxTranscordingServerChannel.TabIndex = 3;
			this.lbMaxTranscordingServerChannel.Text = "0";
			this.lbMaxTranscordingServerChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(12, 40);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(38, 13);
			this.label14.TabIndex = 1;
			this.label14.Text = "Used :";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(12, 22);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(33, 13);
			this.label18.TabIndex = 0;
			this.label18.Text = "Max :";
			// 
			// gbTranscodingHistory
			// 
			this.gbTranscodingHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbTranscodingHistory.Controls.Add(this.trTranscordingServerSess);
			this.gbTranscodingHistory.Location = new System.Drawing.Point(159, 17);
			this.gbTranscodingHistory.Name = "gbTranscodingHistory";
			this.gbTranscodingHistory.Size = new System.Drawing.Size(302, 117);
			this.gbTranscodingHistory.TabIndex = 13;
			this.gbTranscodingHistory.TabStop = false;
			this.gbTranscodingHistory.Text = "Transcording Session History";
			// 
			// trTranscordingServerSess
			// 
			this.trTranscordingServerSess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trTranscordingServerSess.BackColor = SystemColors.WindowText;
			this.trTranscordingServerSess.Location = new System.Drawing.Point(13, 23);
			this.trTranscordingServerSess.LowerRange = 0;
			this.trTranscordingServerSess.Name = "trTranscordingServerSess";
			this.trTranscordingServerSess.RefreshingTime = WinControls.Tracker.eRefresh.Mili;
			this.trTranscordingServerSess.Size = new System.Drawing.Size(276, 80);
			this.trTranscordingServerSess.TabIndex = 2;
			this.trTranscordingServerSess.Text = "tracker12";
			this.trTranscordingServerSess.UpperRange = 0;
			this.trTranscordingServerSess.Value = 0;
			// 
			// gbTranscoding
			// 
			this.gbTranscoding.Controls.Add(this.lcTranscodingServerSess);
			this.gbTranscoding.Location = new System.Drawing.Point(17, 17);
			this.gbTranscoding.Name = "gbTranscoding";
			this.gbTranscoding.Size = new System.Drawing.Size(136, 117);
			this.gbTranscoding.TabIndex = 12;
			this.gbTranscoding.TabStop = false;
			this.gbTranscoding.Text = "Transcording Session";
			// 
			// lcTranscodingServerSess
			// 
			this.lcTranscodingServerSess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcTranscodingServerSess.BackColor = System.Drawing.Color.Black;
			this.lcTranscodingServerSess.LevelMode = weltedex.share.LevelModes.Present;
			this.lcTranscodingServerSess.Location = new System.Drawing.Point(14, 23);
			this.lcTranscodingServerSess.Maximum = 100;
			this.lcTranscodingServerSess.Minimum = 0;
			this.lcTranscodingServerSess.Name = "lcTranscodingServerSess";
			this.lcTranscodingServerSess.Size = new System.Drawing.Size(110, 80);
			this.lcTranscodingServerSess.TabIndex = 0;
			this.lcTranscodingServerSess.Value = 0;
			// 
			// SystemMonitoringPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.statusStrip);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "SystemMonitoringPanel";
			this.Size = new System.Drawing.Size(636, 534);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tpSystem.ResumeLayout(false);
			this.tcInterface.ResumeLayout(false);
			this.tpEther0.ResumeLayout(false);
			this.tpEther1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tpCallInfo.ResumeLayout(false);
			this.groupBox13.ResumeLayout(false);
			this.groupBox12.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.tpActiveConference.ResumeLayout(false);
			this.groupBox14.ResumeLayout(false);
			this.groupBox15.ResumeLayout(false);
			this.groupBox16.ResumeLayout(false);
			this.groupBox17.ResumeLayout(false);
			this.tpActivePresenceSession.ResumeLayout(false);
			this.groupBox18.ResumeLayout(false);
			this.groupBox19.ResumeLayout(false);
			this.groupBox20.ResumeLayout(false);
			this.groupBox21.ResumeLayout(false);
			this.tpActiveMediaSession.ResumeLayout(false);
			this.pnlMediaTranscoding.ResumeLayout(false);
			this.gbMediaTranscoding.ResumeLayout(false);
			this.gbMediaTranscodingCount.ResumeLayout(false);
			this.gbMediaTranscodingCount.PerformLayout();
			this.gbMediaTranscodingHistory.ResumeLayout(false);
			this.pnlMediaUploadsessionCount.ResumeLayout(false);
			this.pnlMediaUploadsessionCount.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.groupBox22.ResumeLayout(false);
			this.groupBox23.ResumeLayout(false);
			this.groupBox24.ResumeLayout(false);
			this.groupBox25.ResumeLayout(false);
			this.tpActiveUMSSession.ResumeLayout(false);
			this.pnlUMSTranscoding.ResumeLayout(false);
			this.gbUMSTranscoding.ResumeLayout(false);
			this.gbUMSTranscodingHistory.ResumeLayout(false);
			this.gbUMSTranscodingCount.ResumeLayout(false);
			this.gbUMSTranscodingCount.PerformLayout();
			this.groupBox41.ResumeLayout(false);
			this.groupBox41.PerformLayout();
			this.groupBox26.ResumeLayout(false);
			this.groupBox27.ResumeLayout(false);
			this.tpActiveRecording.ResumeLayout(false);
			this.pnlRecordingTranscoding.ResumeLayout(false);
			this.groupBox28.ResumeLayout(false);
			this.groupBox29.ResumeLayout(false);
			this.groupBox30.ResumeLayout(false);
			this.groupBox30.PerformLayout();
			this.groupBox32.ResumeLayout(false);
			this.groupBox33.ResumeLayout(false);
			this.groupBox31.ResumeLayout(false);
			this.groupBox31.PerformLayout();
			this.tpIvrSession.ResumeLayout(false);
			this.pnlIVRTranscoding.ResumeLayout(false);
			this.gbIVRTranscoding.ResumeLayout(false);
			this.gbIVRTranscodingHistory.ResumeLayout(false);
			this.gbIVRTranscodingCount.ResumeLayout(false);
			this.gbIVRTranscodingCount.PerformLayout();
			this.groupBox45.ResumeLayout(false);
			this.groupBox45.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.tpTranscodingSession.ResumeLayout(false);
			this.gbTranscodingCount.ResumeLayout(false);
			this.gbTranscodingCount.PerformLayout();
			this.gbTranscodingHistory.ResumeLayout(false);
			this.gbTranscoding.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		/// <summary>
		/// 컨트롤 초기화 함수
		/// </summary>
		///
		public void initMediaServerPanel(string sHost, int nPort)
		{
			// SSCPSessionEvent compares each reply's session address with this host, so it must
			// equal the address the provider reports.
			m_sHost				= sHost;
			// For the media and UMS loops this port is used only in the status text; no connection
			// is opened with it here.
			m_nPort				= nPort;

			// Resets the CPU min/max and charts so figures from the previous host do not carry
			// over; stopProcess then guarantees only one worker runs.
			clear();
			// Failures creating or starting the thread are shown in the status label and in a
			// modal error box; the fields set above stay changed.
			try
			{
				// Clears the previous provider as well as the thread, so MediaServerRun fetches a
				// provider for the new host on its first pass.
				stopProcess();
				m_oProcess = new Thread(new ThreadStart(MediaServerRun));
				// A background thread does not keep the process alive when the main window closes.
				m_oProcess.IsBackground = true;
				// The name is printed by stopProcess when the thread is aborted, which helps match
				// log lines to a worker.
				m_oProcess.Name = "System Monitoring";
				m_oProcess.Start();
			}
			catch (System.Exception e)
			{
				lbStatus.Text = "(" + m_sHost + ":" + m_nPort.ToString() + ") " + e.Message;
				MessageBox.Show(this, lbStatus.Text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 컨트롤 초기화 함수
		/// </summary>
		///
		public void initUMSPanel(string sHost, int nPort)
		{
			// Same sequence as initMediaServerPanel, but the worker is UMSRun, which fetches a UMS
			// provider instead.
			m_sHost				= sHost;
			m_nPort				= nPort;

			clear();
			try
			{
				stopProcess();
				// UMSRun sets the session type on the fetched provider before subscribing, then
				// polls UMS session size each pass.
				m_oProcess = new Thread(new ThreadStart(UMSRun));
				m_oProcess.IsBackground = true;
				m_oProcess.Name = "System Monitoring";
				m_oProcess.Start();
			}
			catch (System.Exception e)
			{
				lbStatus.Text = "(" + m_sHost + ":" + m_nPort.ToString() + ") " + e.Message;
				MessageBox.Show(this, lbStatus.Text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 컨트롤 초기화 함수
		/// </summary>
		///
		public void initPanel(string sHost, string sHttpPort, string sHttpId, string sHttpPwd, string sHttpAuth)
		{
			// The host is also the key SSCPSessionEvent uses, and for the SSCP-based categories it
			// selects the provider from the server node.
			m_sHost				= sHost;
			// The port and auth flag are parsed before the try block, so malformed text throws to
			// the caller and no thread is started.
			m_nHttpPort			= int.Parse(sHttpPort);
			// The id, password and auth flag are read by initSocket each time it has to build a
			// new CSocketMgr.
			m_sHttpId			= sHttpId;
			m_sHttpPwd			= sHttpPwd;
			// bool.Parse accepts only "True" or "False" in any letter case; any other text throws
			// before clear or the worker runs.
			m_bAuth				= bool.Parse(sHttpAuth);
			
			clear();
			try
			{
				stopProcess();
				// run uses HTTP CLI for system and call-manager style figures and SSCP providers
				// for recording, IVR and transcoding.
				m_oProcess = new Thread(new ThreadStart(run));
				m_oProcess.IsBackground = true;
				m_oProcess.Name = "System Monitoring";
				m_oProcess.Start();
			}
			catch (System.Exception e)
			{
				// Only the host is shown here, without a port, unlike the media and UMS variants.
				lbStatus.Text = "(" + m_sHost + ") " + e.Message;
				MessageBox.Show(this, lbStatus.Text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 프로세스 종료 함수
		/// </summary>
		///
		public void stopProcess()
		{	
			// Called by each init method before starting a worker and by Dispose, so it must work
			// when nothing is running yet.
			weltedex.debug.DebugView.Debug.println("[monitoring] Panel stopProcess called..");
			if(m_oProcess != null)
			{
				// The name printed here is the one set by the init method, "System Monitoring".
				weltedex.debug.DebugView.Debug.println("[monitoring] '" + m_oProcess.Name + "' Process abort..");
				// Abort raises ThreadAbortException inside the worker loop. The reference is
				// cleared so a new worker can be started.
				m_oProcess.Abort();
				// Thread.Abort does not wait for the worker to finish, so the loop may still be
				// unwinding when the fields below are cleared.
				m_oProcess = null;
			}
			if(m_oProvider != null)
			{
				// The provider belongs to the current host, so it is unhooked and dropped; the
				// next worker fetches and subscribes to its own.
				m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
				// Both handlers are removed because the category decides which one was attached;
				// removing a delegate that was never added leaves the event unchanged.
				m_oProvider.OnSscpReceived -= m_oProvider_OnSscpReceived;
				m_oProvider = null;
			}
			if(m_oSocket != null)
			{
				// The HTTP socket is disposed after the worker is stopped, so the loop cannot use
				// it while it is being released.
				m_oSocket.Dispose();
				// Setting the field to null makes the next initSocket build a new connection.
				m_oSocket = null;
			}
		}

		/// <summary>
		/// Socket을 생성한다.
		/// </summary>
		private void initSocket ()
		{	try
			{
				// A socket is built only when none exists or the current one is no longer active,
				// so a working connection is reused across passes.
				if (m_oSocket == null || ! m_oSocket.IsActiveSocket())
				{
					// Built from the host, HTTP port and credentials stored by initPanel; the
					// other two arguments are fixed values passed to CSocketMgr.
					m_oSocket = new CSocketMgr(m_sHost, m_nHttpPort, 4096, 10000, m_bAuth, m_sHttpId, m_sHttpPwd);
				}
			}
			catch (System.Exception e)
			{
				// Rethrows so run's outer catch reports the connection failure in the status label
				// and marks the tab as failed.
				throw e;
			}
		}

		private void initCMSocket ()
		{	try
			{
				if (m_oSocket == null || ! m_oSocket.IsActiveSocket())
				{
					DServer oServer = (DServer)m_oServerNode.DS;
					// This variant connects with the call manager's own host, port and credentials
					// from the server node, not the values given to initPanel.
					m_oSocket = new CSocketMgr(oServer.CM.Host, oServer.CM.HttpPort, 4096, 10000, oServer.CM.HttpAuth, oServer.CM.HttpId, oServer.CM.HttpPassword);
				}
			}
			catch (System.Exception e)
			{
				throw e;
			}
		}

		private void OnSscpDebugMessageReceived(String sMessage)
		{
			weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG_SSCP, sMessage);
		}

		/// <summary>
		/// Runs an action on the UI thread: directly when already there, otherwise queued with
		/// BeginInvoke so the worker does not wait for it.
		/// </summary>
		private void runOnUi(MethodInvoker oAction)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke needs the control's window handle, so calling this before the handle
				// exists throws to the worker's catch.
				this.BeginInvoke(oAction);
			}
			else
			{
				oAction();
			}
		}

		/// <summary>
		/// Sets the parent tab's icon from the worker; the null check turns a panel not hosted in a
		/// tab into an error the loop reports.
		/// </summary>
		private void setTabImage(TabPage oPage, int nImageIndex)
		{
			if (oPage == null)
			{
				throw new ArgumentNullException("oPage");
			}
			// The page and index are captured by the anonymous method, so the UI thread applies
			// the values from this call even if it runs later.
			runOnUi(delegate { oPage.ImageIndex = nImageIndex; });
		}

		/// <summary>
		/// Polls one media server over SSCP; replies come back through SSCPSessionEvent, which this
		/// loop subscribed to the provider.
		/// </summary>
		private void MediaServerRun()
		{
			// The loop only ends when stopProcess aborts the thread; an abort is raised again at
			// the end of its catch block, so the empty handler still ends it.
			while(true)
			{	
				// The gauge is reset to 0 of 100 at the start of every pass, before new counts
				// arrive by event.
				runOnUi(delegate
				{
					lcMediasession.Maximum = 100;
					lcMediasession.Value = 0;
					lcMediasession.Invalidate();
				});

				try
				{
					// The inner catch passes failures of a poll on to the outer handler, which
					// resets the provider.
					try
					{
						// The parent is read on every pass; if it is not a TabPage the cast throws
						// and the pass is reported as an error.
						TabPage oPage	= (TabPage)this.Parent;

						// On the first pass the provider is only fetched and subscribed; session
						// sizes are requested from the second pass on.
						SscpMediaProvider oProvider	= null;
						if (m_oProvider == null)
						{
							// The connection comes from the server node's SSCP connector by host;
							// a null result means no media connection exists for that host.
							oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnection(m_sHost);
							if (oProvider != null)
							{
								// SSCPSessionEvent is attached directly, so it runs on the
								// provider's thread and relies on the update methods and runOnUi
								// to reach the UI thread.
								oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
								m_oProvider = (SscpProvider)oProvider;
							}
							else
							{
								// The message ends up in the status label through the outer catch,
								// and the tab image is set to 1.
								throw new System.Exception("Media session not found!");
							}
						}
						else
						{
							
							oProvider = (SscpMediaProvider)m_oProvider;

							// Image index 0 marks the parent tab as connected, and index 1 marks
							// it as failed.
							setTabImage(oPage, 0);
							// The upload size request follows immediately; each reply is handled
							// separately as SSCP_GetMediaSessionSize or
							// SSCP_GetUploadingSessionSize.
							oProvider.SscpReqGetMediaSessionSize(1,0);
							oProvider.SscpReqGetMediaUploadSessionSize(1, 0);
							// The transcoding count CLI is sent only when this is not the current
							// system, matching the transcoding groups that the constructor hides
							// in that case.
							if(!this.m_oCurrentSystem)
							{
								// The reply arrives as an SSCP_CLI event, where the command text
								// is matched and the XML session counts are passed to
								// updateTranscoding.
								oProvider.beginSendCli("show all-session transcoding count http");
							}

						}

						// Same rule as the HTTP loop: system and network info are requested only
						// when the System tab is shown. The 3-second pause separates the two
						// requests.
						if (tabControl.TabPages.Contains(tpSystem))
						{
							oProvider.SscpReqSystemInfo(1);
							Thread.Sleep(3000);
							oProvider.GetNetworkInfo();
						}

						// With the System tab present a pass takes about 3 + 3 + 1 = 7 seconds of
						// sleep; without it, about 3 + 1 = 4 seconds.
						Thread.Sleep(3000);
					}
					catch (System.Exception)
					{
						throw;
					}

					// Reached only when the pass threw nothing; replies may still be pending,
					// since the requests are answered by events.
					string sConnected = "(" + m_sHost + ":" + m_nPort.ToString() + ") Connected ok!";
					runOnUi(delegate { lbStatus.Text = sConnected; });
				}
				catch (System.Threading.ThreadAbortException)
				{
				}
				catch (System.Exception e)
				{
					// If the panel has no parent tab, the provider is kept and only the log entry
					// and the pause below happen.
					TabPage oPage = (TabPage) this.Parent;
					if (oPage != null)
					{
						// Clearing the provider makes the next pass fetch and subscribe to a fresh
						// connection.
						if (m_oProvider != null)
							m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
						m_oProvider = null;
						string sError = "(" + m_sHost + ":" + m_nPort.ToString() + ") " + e.Message;
						runOnUi(delegate
						{
							lbStatus.Text = sError;
							oPage.ImageIndex = 1;
						});
					}
					weltedex.debug.DebugView.Debug.println(e.ToString());

					// After a failure the next attempt starts after 5 + 1 = 6 seconds of sleep.
					Thread.Sleep(5000);
				}

				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// Polls one UMS server over SSCP in the same pattern as MediaServerRun, requesting UMS
		/// session size instead of media and upload sizes.
		/// </summary>
		private void UMSRun()
		{
			while(true)
			{	
				
				runOnUi(delegate
				{
					lcUMSsession.Maximum = 100;
					lcUMSsession.Value = 0;
					lcUMSsession.Invalidate();
				});

				try
				{
					try
					{
						TabPage oPage			= (TabPage)this.Parent;
						SscpUmsProvider oProvider	= null;
						if (m_oProvider == null)
						{
							// A null result means the server node has no UMS connection for this
							// host; the pass then fails and is retried.
							oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(m_sHost);
							if (oProvider != null)
							{
								// Both sync and async sessions are switched to type 1 before the
								// handler is attached, so replies use that session type.
								oProvider.m_oSyncSscpSession.m_nSSSCPSessionType = 1;
								oProvider.m_oAsyncSscpSession.m_nSSSCPSessionType = 1;
								oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
								m_oProvider = (SscpProvider)oProvider;
							}
							else
							{
								throw new System.Exception("UMS session not found!");
							}
						}
						else
						{
							oProvider = (SscpUmsProvider)m_oProvider;

							setTabImage(oPage, 0);
							// The reply arrives as SSCP_GetMediaSessionSize, which a UMS panel
							// passes to updateUMSSession with the total size as maximum.
							oProvider.SscpReqGetUMSSessionSize(13,0);
		
							if(!this.m_oCurrentSystem)
							{
								// Sent only for remote systems, matching the transcoding groups
								// that the current-system constructor hides.
								oProvider.beginSendCli("show all-session transcoding count http");
							}
						}

						if (tabControl.TabPages.Contains(tpSystem))
						{
							oProvider.SscpReqSystemInfo(1);
							Thread.Sleep(3000);
							oProvider.GetNetworkInfo();
		
						}
						// Pass timing is the same as the media loop: about 7 seconds with the
						// System tab and about 4 without.
						Thread.Sleep(3000);
					}
					catch (System.Exception)
					{
						throw;
					}

					// The status uses m_nPort, which initUMSPanel set; it is not used to connect.
					string sConnected = "(" + m_sHost + ":" + m_nPort.ToString() + ") Connected ok!";
					runOnUi(delegate { lbStatus.Text = sConnected; });
				}
				catch (System.Threading.ThreadAbortException)
				{
				}
				catch (System.Exception e)
				{
					TabPage oPage = (TabPage) this.Parent;
					if (oPage != null)
					{
						if (m_oProvider != null)
							m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
						// The next pass fetches the connection again and sets the session types
						// before subscribing.
						m_oProvider = null;
						string sError = "(" + m_sHost + ":" + m_nPort.ToString() + ") " + e.Message;
						runOnUi(delegate
						{
							lbStatus.Text = sError;
							oPage.ImageIndex = 1;
						});
					}
					weltedex.debug.DebugView.Debug.println(e.ToString());

					Thread.Sleep(5000);
				}

				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// 백그라운드에서 Call Processing Server 상태를 처리한다.
		/// </summary>
		private void run()
		{
			// Each pass first ensures the HTTP socket, then polls system and category figures; a
			// socket or system-info failure goes to the outer catch.
			while(true)
			{	
				try
				{
					// A failure here skips the whole pass and is reported as a connection error.
					initSocket();
					// An unhosted panel gives a null page; setTabImage then throws and the pass is
					// reported as failed.
					TabPage oPage = (TabPage) this.Parent; 
					// The tab is marked connected before any request, so a failing request changes
					// the icon to 1 in the catch below.
					setTabImage(oPage, 0);

					// System figures are polled only while the System tab exists; the
					// current-system constructor removes it.
					if(tabControl.TabPages.Contains(tpSystem))
					{
						//System Information
						CliResult oRes		= m_oSocket.SendCli("/exec/show/utilize/current/cpu-memory", false);
						// A reply with fewer than two body values throws when indexed and is
						// reported like a connection failure.
						string[] oValue		= oRes.BodyValues;
						// The second body value holds three space-separated memory figures. For
						// example, body {"12", "2048 1024 1024"} gives CPU 12, total 2048, used
						// 1024 and free 1024.
						string[] oResult	= oValue[1].Split(' ');
						// The body's first value is the CPU percentage; updateSystem posts itself
						// to the UI thread.
						updateSystem(oValue[0], oResult[0], oResult[1], oResult[2]);
						
					}

					// Category errors are only logged here, so the status still reads "Connected
					// ok!" when the HTTP socket itself worked.
					try
					{
						if (this.m_oCategory == MonitoringCategory.mcCallManager)
						{
							// Sent on every pass for a call-manager panel; a reply that is not
							// exactly four values leaves the charts unchanged.
							CliResult oRes = m_oSocket.SendCli("/exec/show/call-manager/call/count/http", false);
							string[] oValue = oRes.BodyValues;
							if (oValue != null && oValue.Length == 4)
							{
								// The reply order is call count, max calls, terminal count, max
								// terminals, so the arguments are reordered to match updateCm's
								// max-first signature.
								updateCm(oValue[1], oValue[3], oValue[0], oValue[2]);
							}
						}
						else if (this.m_oCategory == MonitoringCategory.mcMCU)
						{
							// The reply is expected as session count then party count; any other
							// length leaves the conference charts unchanged.
							CliResult oRes = m_oSocket.SendCli("/exec/show/call-manager/media-service/server/count/http", false);
							string[] oValue = oRes.BodyValues;
							if (oValue != null && oValue.Length == 2)
							{
								int nSesionCount	= 0;
								int nPartyCount		= 0;

								// int.Parse rejects non-numeric text, so updateMcu is skipped and
								// the error goes to the inner catch's log.
								nSesionCount		= int.Parse(oValue[0]);
								nPartyCount			= int.Parse(oValue[1]);

								// The conference and participant maxima are fixed at 32 and 128;
								// only the two counts come from the server.
								updateMcu("32", "128", oValue[0],oValue[1]);
							}
						}
						else if (this.m_oCategory == MonitoringCategory.mcPresence)
						{
							// Defaults used when a reply has the wrong shape, so the gauges show 0
							// of 1000 instead of keeping stale figures.
							string sMaxMessengerCnt		= "1000";
							string sMaxAddrClientCount	= "1000";
							string sMessengerCnt		= "0";
							string sAddrClientCount		= "0";

							CliResult oRes				= m_oSocket.SendCli("/exec/show/presence-server/all-session/messenger/count", false);
							string[] oValue = oRes.BodyValues;
							// The reply is current count first and maximum second; if the reply
							// has a different shape, the defaults of 0 current and 1000 max stay
							// in place.
							if (oValue != null && oValue.Length == 2)
							{
								sMessengerCnt		= oValue[0];
								sMaxMessengerCnt	= oValue[1];
							}

							// The address-client request runs even if the messenger reply was
							// unusable, and each pair keeps its own defaults.
							oRes						= m_oSocket.SendCli("/exec/show/presence-server/all-session/address-client/count", false);
							oValue = oRes.BodyValues;
							if (oValue != null && oValue.Length == 2)
							{
								sAddrClientCount		= oValue[0];
								sMaxAddrClientCount		= oValue[1];
							}
							
							// Both pairs are sent in one call with maxima first, which is the
							// order updatePs expects.
							updatePs(sMaxMessengerCnt, sMaxAddrClientCount, sMessengerCnt, sAddrClientCount);
						}
						else if (this.m_oCategory == MonitoringCategory.mcRecording)
						{
							// The provider is fetched once and then reused until stopProcess
							// clears it; this loop never clears it on error.
							if (m_oProvider == null)
							{
								m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRecSscpConnection(m_sHost);
								if (m_oProvider != null)
								{
									// Recording, IVR and transcoding providers subscribe through
									// m_oProvider_OnSscpReceived, which marshals to the UI thread;
									// media and UMS providers subscribe SSCPSessionEvent directly.
									m_oProvider.OnSscpReceived += m_oProvider_OnSscpReceived;
								}
								else
								{
									// Thrown inside the inner try, so a missing recording
									// connection is only logged and the status still reports the
									// HTTP connection as ok.
									throw new System.Exception("Recording session not found!");
								}
							}

							// Both requests are answered by events: the session size fills the
							// recording charts and the system info fills the transcoding stream
							// charts.
							setTabImage(oPage, 0);
							((weltedex.sscp.provider.SscpRecordingProvider )m_oProvider).sendGetMediaSessionSize();
							((weltedex.sscp.provider.SscpRecordingProvider )m_oProvider).SscpReqSystemInfo(1);
						}
						else if (this.m_oCategory == MonitoringCategory.mcIvr)
						{
							if (m_oProvider == null)
							{
								// Fetched by host from the server node; a null result is logged
								// and retried on the next pass.
								m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getIvrSscpConnection(m_sHost);
								if (m_oProvider != null)
								{
									m_oProvider.OnSscpReceived += m_oProvider_OnSscpReceived;
								}
								else
								{
									throw new System.Exception("IVR session not found!");
								}
							}

							// The IVR session size reply fills the IVR charts through
							// Event_SSCP_GetMediaSessionSize.
							setTabImage(oPage, 0);
							((weltedex.sscp.provider.SscpIvrProvider)m_oProvider).sendGetMediaSessionSize();
							if(!this.m_oCurrentSystem)
							{
								((weltedex.sscp.provider.SscpIvrProvider)m_oProvider).beginSendCli("show all-session transcoding count http");
							}
						}
						else if (this.m_oCategory == MonitoringCategory.mcTranscoding)
						{
							if (m_oProvider == null)
							{
								// Fetched by host from the server node; the transcoding category
								// sends no session-size request.
								m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getTranscodingSscpConnection(m_sHost);
								if (m_oProvider != null)
								{
									m_oProvider.OnSscpReceived += m_oProvider_OnSscpReceived;
								}
								else
								{
									throw new System.Exception("Transcoding session not found!");
								}
							}

							setTabImage(oPage, 0);
							// For the current system nothing is requested on this provider, so the
							// transcoding charts stay at their initial values.
							if(!this.m_oCurrentSystem)
							{
								((weltedex.sscp.provider.SscpTranscodingProvider)m_oProvider).beginSendCli("show all-session transcoding count http");
							}
						}

					}
					catch (System.Exception ex)
					{
						// The full exception text is logged with the prefix "Monitoring Error: ".
						weltedex.debug.DebugView.Debug.println("Monitoring Error: " + ex.ToString());
					}

					// Unlike the media and UMS loops, the status shows the HTTP port here.
					string sConnected = "(" + m_sHost + ":" + m_nHttpPort.ToString() + ") Connected ok!";
					runOnUi(delegate { lbStatus.Text = sConnected; });
				}
				catch (System.Threading.ThreadAbortException ex)
				{
					// Only the abort message is logged; returning here ends the worker without the
					// trailing sleep.
					weltedex.debug.DebugView.Debug.println(ex.Message);
					// stopProcess aborts this thread; catching the abort and returning ends the
					// loop cleanly.
					return;
				}
				catch (System.Exception e)
				{
					TabPage oPage = (TabPage) this.Parent; 
					// The error text is built on the worker, and the anonymous method posts it to
					// the UI thread together with the tab icon change.
					string sError = "(" + m_sHost + ":" + m_nHttpPort.ToString() + ") " + e.Message;
					runOnUi(delegate
					{
						if(oPage != null)
							oPage.ImageIndex = 1;
						lbStatus.Text = sError;
					});
					// The full exception, including stack trace, goes to the debug view.
					weltedex.debug.DebugView.Debug.println(e.ToString());

					// After a failure, the loop waits 5 seconds and tries to rebuild the socket;
					// errors there are ignored so the loop keeps retrying.
					Thread.Sleep(5000);

					try
					{
						// If this rebuild succeeds, initSocket at the start of the next pass
						// reuses the new socket.
						initSocket();
					}
					catch (System.Exception) {}
				}

				// A normal pass waits about 1 second plus the time the HTTP requests take.
				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// Attached by the recording, IVR and transcoding branches of run; it forwards all six
		/// arguments unchanged.
		/// </summary>
		void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, 
			object arg, string sSessionIp)
		{
			// Provider events arrive on a non-UI thread, so the call is marshalled with
			// BeginInvoke before SSCPSessionEvent updates controls; when already on the UI thread
			// it runs directly.
			if (this.InvokeRequired)
			{
				// The arguments are boxed into an object array, and BeginInvoke passes them to
				// SSCPSessionEvent by position.
				this.BeginInvoke(new SscpReceivedHandler(SSCPSessionEvent),
					new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp});
			}
			else
			{
				SSCPSessionEvent(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
			}

		}
		/// <summary>
		/// sscp 연결 세션의 이벤트를 수신한다. 
		/// 해당 이벤트에 대한 작업을 수행한다.
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="cmdType"></param>
		/// <param name="requestMsg"></param>
		/// <param name="arguments"></param>
		public void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
		{
			// Exceptions are written to Trace and rethrown, so they reach whoever raised the event
			// or, after BeginInvoke, the UI thread.
			try
			{
				weltedex.sscp.manager.Cmds sscpCmd = (weltedex.sscp.manager.Cmds)cmd;

				// A provider can report replies for several hosts, so events whose session address
				// is not this panel's host are dropped before any control is touched.
				if (sSessionIp.CompareTo(m_sHost) != 0)
				{
					return;
				}

				// Commands not listed below fall through the switch and are ignored.
				switch (cmd)
				{
					// System info fills CPU, memory and disk figures, or the transcoding stream
					// figures for a recording panel.
					case (int)Cmds.SSCP_GetSystemInfo:
						{
							Event_SSCP_GetSystemInfo(arg, sSessionIp);
							break;
						}
					case (int)Cmds.SSCP_GetMediaSessionSize:
						{
							Event_SSCP_GetMediaSessionSize(arg, sSessionIp);
							break;
						}
					// Upload replies use the same result type as media session size but fill the
					// upload labels and charts.
					case (int)Cmds.SSCP_GetUploadingSessionSize:
						{
							
							Event_SSCP_GetMediaUploadSessionSize(arg, sSessionIp);
							break;
						}
					case (int)Cmds.SSCP_GetNetworkInfo:
						{
							Event_SSCP_GetNetworkInfo(arg, sSessionIp);
							break;
						}
					case (int)Cmds.SSCP_CLI:
						{
							// A CLI event whose argument is another type throws here and is
							// rethrown by the catch.
							SscpCliResult oRes = (SscpCliResult)arg;

							// A non-zero result logs the server's error text and skips parsing.
							if (oRes.ResultId != 0)
							{
								weltedex.debug.DebugView.Debug.println("Monitoring Error: " + oRes.ResultName);
								break;
							}
							
							// All CLI replies share this command id, so the command text decides
							// whether the reply is a transcoding count.
							if (oRes.Cli.IndexOf("show all-session transcoding count http") != -1)
							{
								// XML parsing하여 결과값 update
								XmlDocument oDom = new XmlDocument();
								// No resolver is set, so the reply is parsed without fetching any
								// external resource it references.
								oDom.XmlResolver = null;
								// Malformed XML throws here, and the exception leaves the handler
								// through the catch.
								oDom.LoadXml(oRes.ResultText);

								// GetElementsByTagName finds session elements at any depth, in
								// document order.
								XmlNodeList oSessionElementList = oDom.GetElementsByTagName("session");
								
								// Each session element updates the same display, so with several
								// elements the last one's count and max remain shown.
								for(int j=0; j < oSessionElementList.Count; j++)
								{
									//현재 엘리먼트 얻어오기
									XmlNode oNodeSession = oSessionElementList.Item(j);

									// A session element without a count or max attribute throws
									// here, and the error is rethrown by the outer catch.
									XmlAttribute oAttr = (XmlAttribute)oNodeSession.Attributes.GetNamedItem("count");
									string sCount = oAttr.Value;

									oAttr = (XmlAttribute)oNodeSession.Attributes.GetNamedItem("max");
									string sMax = oAttr.Value;

									Trace.WriteLine("!!!!!! sSessionIp : " + sSessionIp + ", Count : " + sCount + ", Max : " + sMax);
									// Count is passed first and maximum second, the order
									// updateTranscoding takes.
									updateTranscoding(sCount,sMax);
								}

							}

							// A CLI reply with other command text is accepted but produces no
							// display change.
							break;
						}
				}
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.StackTrace);
				throw ex;
			}
		}
		
		private void parseSystemInfo(string sResult)
		{
			try
			{
				XmlDocument oDom = new XmlDocument();
				oDom.XmlResolver = null;
				oDom.LoadXml(sResult);

				// Every Info element is read in turn; a missing attribute throws, and the
				// exception is only logged.
				XmlNodeList oInfoList = oDom.GetElementsByTagName("Info");
				for (int i = 0; i < oInfoList.Count; ++i)
				{
					XmlNode oInfoNode = oInfoList.Item(i);
					string sCPU = "";
					string sTotalMemory = "";
					string sFreeMemory = "";
					string sUsedMemory = "";

					string sMediaSessionSize = "";
					string sConferenceSessionSize = "";
					XmlAttribute oAttr;

					oAttr = (XmlAttribute)oInfoNode.Attributes.GetNamedItem("cpu");
					sCPU = oAttr.Value.ToString();

					oAttr = (XmlAttribute)oInfoNode.Attributes.GetNamedItem("tmem");
					sTotalMemory = oAttr.Value.ToString();

					oAttr = (XmlAttribute)oInfoNode.Attributes.GetNamedItem("umem");
					sUsedMemory = oAttr.Value.ToString();

					oAttr = (XmlAttribute)oInfoNode.Attributes.GetNamedItem("fmem");
					sFreeMemory = oAttr.Value.ToString();

					updateSystem(sCPU, sTotalMemory, sUsedMemory, sFreeMemory);

					oAttr = (XmlAttribute)oInfoNode.Attributes.GetNamedItem("mss");
					sMediaSessionSize = oAttr.Value.ToString();

					oAttr = (XmlAttribute)oInfoNode.Attributes.GetNamedItem("css");
					sConferenceSessionSize = oAttr.Value.ToString();
				}
			}
			catch (System.Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
		}
		
		/// <summary>
		/// GetSystemInfo에 대한 이벤트 처리
		/// <param name="argument"></param>
		/// <param name="sSessionIp"></param>
		/// </summary>
		private void Event_SSCP_GetSystemInfo(object argument, string sSessionIp)
		{
			// event argument
			SSCPGetSystemInfo sscpRes = argument as SSCPGetSystemInfo;
			// An argument of another type gives null through the as-cast, and the event is
			// ignored.
			if (sscpRes == null)
			{
				System.Diagnostics.Trace.WriteLine("인자값없음! 이벤트 무시");
				return;
			}
			// Only result id 0 updates the display; any other id is only written to Trace.
			if (sscpRes.ResultId == 0)
			{
				// For a recording panel, system info carries stream counts, which fill the
				// transcoding group instead of the CPU and memory charts.
				if(m_oCategory == MonitoringCategory.mcRecording)
				{
					// A zero maximum keeps the transcoding panel hidden and leaves the previous
					// scale; the current value is still applied.
					if(sscpRes.MaxStreamSize != 0)
					{
						this.pnlRecordingTranscoding.Visible = true;
						this.lcTranscordingSess.Maximum = sscpRes.MaxStreamSize;
					}
						
					// These controls are set directly, which relies on recording replies arriving
					// through m_oProvider_OnSscpReceived on the UI thread.
					this.lcTranscordingSess.Value = sscpRes.CurrentStreamSize;
					if(sscpRes.MaxStreamSize != 0)
					{
						this.trTranscordingSess.Maximum = sscpRes.MaxStreamSize;
					}
					this.trTranscordingSess.Value = sscpRes.CurrentStreamSize;

					// The labels show the raw maximum, so a zero maximum reads "0" while the gauge
					// keeps its previous scale.
					this.lbMaxTranscordingChannel.Text = sscpRes.MaxStreamSize.ToString();
					this.lbUsedTranscording.Text = sscpRes.CurrentStreamSize.ToString();
				} 
				else 
				{
										
						// Disk panels are built from the first system-info reply for this panel
						// and only updated afterwards.
						if (m_bIsAddHddPanel == false)
						{
							m_bIsAddHddPanel = true;

							// The flag is set before the panels exist, because AddHddPanel runs
							// later on the UI thread; from the next reply on, UpdateHddPanel is
							// used instead, so panels are created only once per panel lifetime.
							this.BeginInvoke(new EventAddHddHandeler (AddHddPanel), 
									new object[] { sscpRes.HddList });
						}
						else
						{
							// Later replies only swap the Hdd data on the existing panels, keyed
							// by device name.
							UpdateHddPanel(sscpRes.HddList);	
						}
						refreshMonitor();

					// The values are converted to text here and parsed again in updateSystem,
					// which posts itself to the UI thread.
					updateSystem(sscpRes.CPU.ToString(), sscpRes.TotalMemory.ToString(),sscpRes.UsedMemory.ToString(),sscpRes.FreeMemory.ToString());

				}

				System.Diagnostics.Trace.WriteLine("SSCP GetSystemInfo 성공! " +
					"resultCode[" + sscpRes.ResultId + "]");
			}
			else
			{
				System.Diagnostics.Trace.WriteLine("SSCP GetSystemInfo 실패! " +
					"resultCode[" + sscpRes.ResultId + "]");
			}
		}

		/// <summary>
		/// refreshMonitor	
		/// </summary>
		private void refreshMonitor()
		{
			if (!this.InvokeRequired)
			{
				HddPanel oPanel;
				foreach (DictionaryEntry oDevice in m_oHddPanelList)
				{
					oPanel = (HddPanel) oDevice.Value;
				}
			}
			else
			{
				this.BeginInvoke(new UpdateHandler(refreshMonitor));
			}


		}

		/// <summary>
		/// AddHddPanel	
		/// </summary>
		/// <param name="oHddList"></param>
		private void AddHddPanel(ArrayList oHddList)
		{
			// Holds the panel added in the previous iteration, used to place the next one below
			// it.
			HddPanel oDomHdd = null;

			// An empty list creates no panels, and since the flag is already set, later replies go
			// to UpdateHddPanel.
			for (int i=0; i < oHddList.Count; i++)
			{

				HddClass oNode = (HddClass)oHddList[i];

				HddPanel oPanel = new HddPanel();
				// The device name is also the key stored in m_oHddPanelList and used by
				// UpdateHddPanel.
				oPanel.Device = oNode.Device;
				
				// The status area is repainted through the owning HddPanel, which draws from the
				// Hdd object last assigned to it.
				oPanel.GetStatusPanel().Paint	+= new PaintEventHandler(SystemMonitoringPanel_Paint);
				
				if(i == 0)
				{
					// The first disk panel sits 5 pixels below the interface tabs, and each later
					// one 5 pixels below the previous panel, so they stack down the System tab.
					oPanel.Location = new Point(tcInterface.Location.X, tcInterface.Location.Y + tcInterface.Size.Height + 5);
				}
				else
				{
					// With the designer layout, tcInterface is at Y 233 with height 215, so the
					// first disk panel lands at Y 453 and the next at 453 plus its height plus 5.
					oPanel.Location = new Point(oDomHdd.Location.X, oDomHdd.Location.Y + oDomHdd.Size.Height + 5);

				}
				
				// Added to the System tab, so disk panels appear only while that tab is present.
				this.tpSystem.Controls.Add(oPanel);
				// The Hdd data is assigned after the panel is added, and the Paint handler draws
				// from it.
				oPanel.Hdd = oNode;

				// Panels are keyed by device name; Hashtable.Add throws if the same device appears
				// twice in one list.
				m_oHddPanelList.Add(oNode.Device, oPanel);

				oDomHdd = oPanel;
			}
		}

		private void SystemMonitoringPanel_Paint(object sender, PaintEventArgs e)
		{
			// The sender is the status area returned by GetStatusPanel; its parent must be the
			// HddPanel, or the cast throws.
			Panel oDevice = (Panel) sender;
			HddPanel oParent = (HddPanel)oDevice.Parent;
			// The HddPanel redraws with its current Hdd data and the paint arguments of this
			// event.
			oParent.RefreshSystem(oParent.Hdd, e);
		}


		/// <summary>
		/// UpdateHddPanel
		/// </summary>
		/// <param name="oHddList"></param>
		private void UpdateHddPanel(ArrayList oHddList)
		{
			
			// Runs on whatever thread delivered the system-info reply; it only swaps the data
			// object on each panel.
			for (int i=0; i < oHddList.Count; i++)
			{
				HddClass oNode = (HddClass)oHddList[i];
				// Looks each device up by the key AddHddPanel stored, so the device list is
				// expected to match the one seen first.
				HddPanel oPanel = (HddPanel)m_oHddPanelList[oNode.Device];
				// A device not seen in the first list returns null from the lookup and this
				// assignment throws.
				oPanel.Hdd = oNode;
			}
		}
		/// <summary>
		/// GetMediaSessionSize에 대한 이벤트 처리
		/// <param name="argument"></param>
		/// <param name="sSessionIp"></param>
		/// </summary>
		private void Event_SSCP_GetMediaSessionSize(object argument, string sSessionIp)
		{
			// event argument
			SSCPGetMediaSessionSize sscpRes = argument as SSCPGetMediaSessionSize;
			// An argument of another type gives null through the as-cast, and the event is
			// ignored.
			if (sscpRes == null)
			{
				System.Diagnostics.Trace.WriteLine("인자값없음! 이벤트 무시");
				return;
			}
			if (sscpRes.ResultId == 0)
			{
				// For UMS, the total media session size is the maximum and the UMS count is the
				// current value.
				if(m_oCategory == MonitoringCategory.mcUMS)
				{
					updateUMSSession(sscpRes.TotalMediaSessionSize.ToString(),sscpRes.UMSCount.ToString());

				} 
				else if(m_oCategory == MonitoringCategory.mcMedia)
				{
					// Media replies come straight from the provider's thread, so the labels are
					// posted to the UI thread.
					runOnUi(delegate
					{
						lbRBT.Text = sscpRes.RBTCount.ToString();
						lbMoH.Text = sscpRes.MoHCount.ToString();
						lbCID.Text = sscpRes.CIDCount.ToString();
						lbAnno.Text = sscpRes.AnnoCount.ToString();
					});
					// The total is the sum of the four kinds. For example, RBT 2, MoH 3, CID 1 and
					// Anno 4 give 10 sessions.
					int nCount = sscpRes.RBTCount + sscpRes.MoHCount + sscpRes.CIDCount + sscpRes.AnnoCount;

					// The labels are always refreshed, but the gauge is updated only when the
					// server reports a non-zero capacity.
					if(sscpRes.TotalMediaSessionSize != 0)
					{
						updateMsSession(sscpRes.TotalMediaSessionSize.ToString(),nCount.ToString());
					}
				}
				else if(m_oCategory == MonitoringCategory.mcRecording)
				{
					// Recording and IVR replies arrive through m_oProvider_OnSscpReceived on the
					// UI thread, so these controls are set directly.
					this.lbRecordingSession.Text = sscpRes.CallCount.ToString();
					this.lbRecordingMax.Text = sscpRes.MaxLicenseSize.ToString();
					// A zero licence size leaves the previous scale, while the labels still show
					// the reported values.
					if(sscpRes.MaxLicenseSize != 0)
					{
						this.lcRecordingSession.Maximum = sscpRes.MaxLicenseSize;
					}
						
					// The value is applied even when the licence size is 0, against the scale set
					// by an earlier reply.
					this.lcRecordingSession.Value = sscpRes.CallCount;
					if(sscpRes.MaxLicenseSize != 0)
					{
						this.trRecordingSession.Maximum = sscpRes.MaxLicenseSize;
					}
					this.trRecordingSession.Value = sscpRes.CallCount;

				}
				else if(m_oCategory == MonitoringCategory.mcIvr)
				{
					// IVR uses the call count as the current value and the total media session
					// size as the maximum.
					try
					{	
						if(sscpRes.TotalMediaSessionSize != 0)
						{
							this.lcIvrSess.Maximum = sscpRes.TotalMediaSessionSize;
						}
						
						this.lcIvrSess.Value = sscpRes.CallCount;
						if(sscpRes.TotalMediaSessionSize != 0)
						{
							this.trIvrSess.Maximum = sscpRes.TotalMediaSessionSize;
						}
						this.trIvrSess.Value = sscpRes.CallCount;

						// The labels show the raw figures, including a maximum of 0.
						this.lbIVRMaxSession.Text = sscpRes.TotalMediaSessionSize.ToString();
						this.lbIVRUsedSession.Text = sscpRes.CallCount.ToString();
					}
					catch (System.Exception ex)
					{
						// Only logged, so a failed IVR update leaves whatever controls were
						// already set by this call.
						weltedex.debug.DebugView.Debug.println(ex.ToString());
					}

					
				}


				// Written for every successful reply, including categories that have no branch
				// above.
				System.Diagnostics.Trace.WriteLine("SSCP GetMediaSessionSize 성공! " +
					"resultCode[" + sscpRes.ResultId + "]");
			}
			else
			{
				System.Diagnostics.Trace.WriteLine("SSCP GetMediaSessionSize 실패! " +
					"resultCode[" + sscpRes.ResultId + "]");
			}
		}

		/// <summary>
		/// GetMediaUploadSessionSize에 대한 이벤트 처리
		/// <param name="argument"></param>
		/// <param name="sSessionIp"></param>
		/// </summary>
		private void Event_SSCP_GetMediaUploadSessionSize(object argument, string sSessionIp)
		{
			// event argument
			SSCPGetMediaSessionSize sscpRes = argument as SSCPGetMediaSessionSize;
			// Upload replies are parsed with the same result type as media session size.
			if (sscpRes == null)
			{
				System.Diagnostics.Trace.WriteLine("인자값없음! 이벤트 무시");
				return;
			}
			if (sscpRes.ResultId == 0)
			{
				// Labels are posted to the UI thread because media replies arrive on the
				// provider's thread.
				runOnUi(delegate
				{
					lbUploadRBT.Text = sscpRes.RBTCount.ToString();
					lbUploadMoH.Text = sscpRes.MoHCount.ToString();
					lbUploadCID.Text = sscpRes.CIDCount.ToString();
					lbUploadAnno.Text = sscpRes.AnnoCount.ToString();
					lbUploadPackage.Text = sscpRes.Anno_PackageCount.ToString();
				});
				// Upload totals also include package sessions. For example, 1+0+2+0 plus 3
				// packages gives 6.
				int nCount = sscpRes.RBTCount + sscpRes.MoHCount + sscpRes.CIDCount + sscpRes.AnnoCount + sscpRes.Anno_PackageCount;
				// A zero total leaves the upload gauge and history unchanged, while the labels
				// above are still refreshed.
				if(sscpRes.TotalMediaSessionSize != 0)
				{
					updateMsUploadSession(sscpRes.TotalMediaSessionSize.ToString(),nCount.ToString());
				}

				System.Diagnostics.Trace.WriteLine("SSCP GetMediaUploadSessionSize 성공! " +
					"resultCode[" + sscpRes.ResultId + "]");
			}
			else
			{
				System.Diagnostics.Trace.WriteLine("SSCP GetMediaUploadSessionSize 실패! " +
					"resultCode[" + sscpRes.ResultId + "]");
			}
		}

		/// <summary>
		/// GetNetworkInfo에 대한 이벤트 처리
		/// <param name="argument"></param>
		/// <param name="sSessionIp"></param>
		/// </summary>
		private void Event_SSCP_GetNetworkInfo(object argument, string sSessionIp)
		{
			// event argument
			SSCPNetworkInfo sscpRes = argument as SSCPNetworkInfo;
			// An argument of another type gives null through the as-cast, and the event is
			// ignored.
			if (sscpRes == null)
			{
				System.Diagnostics.Trace.WriteLine("인자값없음! 이벤트 무시");
				return;
			}
			if (sscpRes.ResultId == 0)
			{
				
				// Iterates the reply's interface table; the key is the interface name and the
				// value its send and receive figures.
				foreach (DictionaryEntry oEntry in sscpRes.NetworkList)
				{
					NetworkClass oNode = (NetworkClass) sscpRes.NetworkList[oEntry.Key];

					// Only an interface named exactly "eth0" goes to the first chart; every other
					// name is drawn on the second chart.
					if(oEntry.Key.ToString().CompareTo( "eth0")==0)
					{
						eth0.SetEthernetValue(oNode.Send, oNode.Receive);
					}
					else
					{
						// With three or more interfaces, each non-eth0 entry is sent to eth1 in
						// turn, so the last one enumerated is what it keeps.
						eth1.SetEthernetValue(oNode.Send, oNode.Receive);
					}
				}				
				
				System.Diagnostics.Trace.WriteLine("SSCP GetNetworkInfo 성공! " +
					"resultCode[" + sscpRes.ResultId + "]");
			}
			else
			{
				System.Diagnostics.Trace.WriteLine("SSCP GetNetworkInfo 실패! " +
					"resultCode[" + sscpRes.ResultId + "]");
			}
		}
		/// <summary>
		/// updateSystem
		/// <param name="sCpu"></param>
		/// <param name="sTotalMem"></param>
		/// <param name="sUseMem"></param>
		/// <param name="sFreeMem"></param>
		/// </summary>
		private void updateSystem (string sCpu, string sTotalMem, string sUseMem, string sFreeMem)
		{
			// Called from the HTTP worker and from SSCP handlers; off the UI thread it re-posts
			// itself with BeginInvoke.
			if (!this.InvokeRequired)
			{
				try
				{
					// A non-numeric CPU text throws here and is only logged, leaving all controls
					// of this call unchanged.
					lcCpu.Value = int.Parse(sCpu);
					trCpuHistory.Value = int.Parse(sCpu);

					// A stored value of 0 counts as "not set yet", so the first reading always
					// becomes both min and max. After a 0% reading, the next reading replaces the
					// minimum again.
					if (m_nCpuMin == 0 || m_nCpuMin > lcCpu.Value)
					{
						// Readings 20, 0, 15 give min 20 then 0 then 15, since a stored 0 counts
						// as unset; max stays 20.
						m_nCpuMin = lcCpu.Value;
					}
					if (m_nCpuMax == 0 || m_nCpuMax < lcCpu.Value)
					{
						m_nCpuMax = lcCpu.Value;
					}

					// The label shows the CPU text as received, while min and max show the values
					// read back from the gauge.
					lbCpuCurrent.Text = "Current : " + sCpu + " %";
					lbCpuMax.Text = "Max : " + m_nCpuMax.ToString() + " %";
					lbCpuMin.Text = "Min : " + m_nCpuMin.ToString() + " %";

					// A non-numeric total throws after the CPU labels are set, so the memory
					// charts keep their previous figures.
					int nTotal = int.Parse(sTotalMem);
					// The scale is changed only for a non-zero total, so a zero reply keeps the
					// previous range instead of collapsing it.
					if(nTotal != 0)
					{
						lcMem.Maximum = nTotal;
					}
					// The used figure becomes the gauge value, drawn against the total set above
					// or the previous scale.
					lcMem.Value = int.Parse(sUseMem);
					if(nTotal != 0)
					{
						trMemHistory.Maximum = nTotal;
					}
					trMemHistory.Value = int.Parse(sUseMem);
					
					// The three labels show the text as received, in Kbyte per the group caption.
					lbMemTotal.Text = "Total : " + sTotalMem;
					lbMemUsed.Text = "Used : " + sUseMem ;
					lbMemFree.Text = "Free : " + sFreeMem;	
				}
				catch (System.Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			else
			{
				this.BeginInvoke(new SystemUpdateHandler(updateSystem), 
					new object[] { sCpu, sTotalMem, sUseMem, sFreeMem});
			}
		}

		/// <summary>
		/// updateCm
		/// <param name="sMaxCallCount"></param>
		/// <param name="sMaxTerminalCount"></param>
		/// <param name="sCallCount"></param>
		/// <param name="sTerminalCount"></param>
		/// </summary>
		private void updateCm (string sMaxCallCount, string sMaxTerminalCount, string sCallCount, string sTerminalCount)
		{
			// Called from the HTTP worker, so it normally re-posts itself to the UI thread once.
			if (!this.InvokeRequired)
			{
				try
				{	
					// Only the exact text "0" leaves the scale unchanged; any other text is
					// parsed, and a parse failure is logged by the catch.
					if(sMaxCallCount.CompareTo("0") != 0)
					{
						// For example, max "100" and count "5" set the scale to 100 and the value
						// to 5.
						this.lcActiveCall.Maximum = int.Parse(sMaxCallCount);
					}
					// The count is applied even when the maximum was "0", against the scale set by
					// an earlier reply.
					this.lcActiveCall.Value = int.Parse(sCallCount);
					if(sMaxCallCount.CompareTo("0") != 0)
					{
						this.trActiveCallHistory.Maximum = int.Parse(sMaxCallCount);
					}

					this.trActiveCallHistory.Value = int.Parse(sCallCount);
					
					// The terminal pair is applied only after the call pair succeeded; a parse
					// error above skips it.
					if(sMaxTerminalCount.CompareTo("0") != 0)
					{
						this.lcTerminal.Maximum = int.Parse(sMaxTerminalCount);
					}
					this.lcTerminal.Value = int.Parse(sTerminalCount);
					if(sMaxTerminalCount.CompareTo("0") != 0)
					{
						this.trTerminalHistory.Maximum = int.Parse(sMaxTerminalCount);
					}
					this.trTerminalHistory.Value = int.Parse(sTerminalCount);
				}
				catch (System.Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			else
			{
				this.BeginInvoke(new CmUpdateHandler(updateCm), 
					new object[] { sMaxCallCount, sMaxTerminalCount, sCallCount, sTerminalCount});
			}
		}
		/// <summary>
		/// updateMcu
		/// <param name="sMaxSessionCount"></param>
		/// <param name="sMaxPartyCount"></param>
		/// <param name="sSessionCount"></param>
		/// <param name="sPartyCount"></param>
		/// </summary>
		private void updateMcu (string sMaxSessionCount, string sMaxPartyCount, string sSessionCount, string sPartyCount)
		{
			// Called by run with fixed maxima of "32" and "128", so the scales are always set.
			if (!this.InvokeRequired)
			{
				try
				{
					// The conference gauge and history use the session count, and the participant
					// pair uses the party count.
					if(sMaxSessionCount.CompareTo("0")!= 0)
					{
						this.lcConference.Maximum = int.Parse(sMaxSessionCount);
					}
					this.lcConference.Value = int.Parse(sSessionCount);
					if(sMaxSessionCount.CompareTo("0")!= 0)
					{
						this.trActiveConferenceHistory.Maximum = int.Parse(sMaxSessionCount);
					}
					this.trActiveConferenceHistory.Value = int.Parse(sSessionCount);
					if(sMaxPartyCount.CompareTo("0")!= 0)
					{
						this.lcParticipant.Maximum = int.Parse(sMaxPartyCount);
					}
					this.lcParticipant.Value = int.Parse(sPartyCount);
					if(sMaxPartyCount.CompareTo("0")!= 0)
					{
						this.trActivePartyHistory.Maximum = int.Parse(sMaxPartyCount);
					}
					this.trActivePartyHistory.Value = int.Parse(sPartyCount);

				}
				catch (System.Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			else
			{
				this.BeginInvoke(new McuUpdateHandler(updateMcu), 
					new object[] { sMaxSessionCount, sMaxPartyCount, sSessionCount, sPartyCount});
			}
		}
		/// <summary>
		/// updatePs
		/// <param name="sMaxMessengerCount">최대 메신져 수</param>
		/// <param name="sMaxAddrClientCount">최대 폰 수</param>
		/// <param name="sMessengerCount">메신저 수</param>
		/// <param name="sAddrClientCount">폰 수</param>
		/// </summary>
		private void updatePs (string sMaxMessengerCount, string sMaxAddrClientCount, string sMessengerCount, string sAddrClientCount)
		{
			// run passes maxima of "1000" when a reply is unusable, so the scale is reset to 1000
			// in that case.
			if (!this.InvokeRequired)
			{
				try
				{
					// Messenger figures fill the upper pair of controls and address-client figures
					// the lower pair.
					if(sMaxMessengerCount.CompareTo("0") != 0)
					{
						this.lcMessenger.Maximum = int.Parse(sMaxMessengerCount);
					}
					this.lcMessenger.Value = int.Parse(sMessengerCount);
					if(sMaxMessengerCount.CompareTo("0") != 0)
					{
						this.trMessengerHistory.Maximum = int.Parse(sMaxMessengerCount);
					}
					this.trMessengerHistory.Value = int.Parse(sMessengerCount);
				
					if(sMaxAddrClientCount.CompareTo("0") != 0)
					{
						this.lcIpPhone.Maximum = int.Parse(sMaxAddrClientCount);
					}
					this.lcIpPhone.Value = int.Parse(sAddrClientCount);
					if(sMaxAddrClientCount.CompareTo("0") != 0)
					{
						this.trIpPhoneHistory.Maximum = int.Parse(sMaxAddrClientCount);
					}
					this.trIpPhoneHistory.Value = int.Parse(sAddrClientCount);
				}
				catch (System.Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			else
			{
				this.BeginInvoke(new PsUpdateHandler(updatePs), 
					new object[] {sMaxMessengerCount, sMaxAddrClientCount, sMessengerCount, sAddrClientCount});
			}
		}

		/// <summary>
		/// updateTranscoding
		/// <param name="sTranscodingCount">사용 중인 트랜스코딩 수</param>
		/// <param name="sMaxTranscodingCount">최대 트랜스코딩 수</param>
		/// </summary>
		private void updateTranscoding (string sTranscodingCount, string sMaxTranscodingCount)
		{
			// Called from SSCPSessionEvent, directly on the UI thread for IVR and transcoding and
			// from the provider thread for media and UMS.
			if (!this.InvokeRequired)
			{
				try
				{	
					// A recording panel has no branch here; its transcoding figures come from
					// system info instead.
					if(m_oCategory ==  MonitoringCategory.mcTranscoding)
					{
						// Each category has its own gauge, history and labels; the category picks
						// which set receives the count.
						if(sMaxTranscodingCount.CompareTo("0") != 0)		
						{
							this.lcTranscodingServerSess.Maximum = int.Parse(sMaxTranscodingCount);
						}
						
						// A count of "3" with max "8" shows 3 of 8 on both the gauge and the
						// history.
						this.lcTranscodingServerSess.Value = int.Parse(sTranscodingCount);       

						if(sMaxTranscodingCount.CompareTo("0") != 0)
						{
							this.trTranscordingServerSess.Maximum = int.Parse(sMaxTranscodingCount);
						}
						this.trTranscordingServerSess.Value = int.Parse(sTranscodingCount); 
						// The labels take the raw strings, so a max of "0" is shown as 0 even
						// though the scale is unchanged.
						this.lbMaxTranscordingServerChannel.Text = sMaxTranscodingCount;        
						this.lbUsedTranscordingServer.Text = sTranscodingCount;     
					}
					else if (m_oCategory == MonitoringCategory.mcMedia)
					{
						if(sMaxTranscodingCount.CompareTo("0") != 0)
						{
							// The transcoding panel starts hidden and appears only once a non-zero
							// maximum has been reported.
							this.pnlMediaTranscoding.Visible = true;
							// The panel becomes visible before the scale is set, so a parse
							// failure on the maximum still leaves it visible.
							this.lcMediaTranscoding.Maximum = int.Parse(sMaxTranscodingCount);
						}
						
						this.lcMediaTranscoding.Value = int.Parse(sTranscodingCount);       

						if(sMaxTranscodingCount.CompareTo("0") != 0)
						{
							this.trMediaTranscoding.Maximum = int.Parse(sMaxTranscodingCount);
						}
						this.trMediaTranscoding.Value = int.Parse(sTranscodingCount); 
						this.lbMediaMaxTranscoding.Text = sMaxTranscodingCount;        
						this.lbMediaUsedTranscoding.Text = sTranscodingCount;     
					}
					else if (m_oCategory == MonitoringCategory.mcUMS)
					{
						if(sMaxTranscodingCount.CompareTo("0") != 0)
						{
							// A UMS panel shows its transcoding group only once a non-zero maximum
							// is reported.
							this.pnlUMSTranscoding.Visible = true;
							this.lcUMSTranscoding.Maximum = int.Parse(sMaxTranscodingCount);
						}
						
						this.lcUMSTranscoding.Value = int.Parse(sTranscodingCount);       

						if(sMaxTranscodingCount.CompareTo("0") != 0)
						{
							this.trUMSTranscoding.Maximum = int.Parse(sMaxTranscodingCount);
						}
						this.trUMSTranscoding.Value = int.Parse(sTranscodingCount); 
						this.lbUMSMaxTranscoding.Text = sMaxTranscodingCount;        
						this.lbUMSUsedTranscoding.Text = sTranscodingCount;     
					}
					else if (m_oCategory == MonitoringCategory.mcIvr)
					{
						if(sMaxTranscodingCount.CompareTo("0") != 0)
						{
							// An IVR panel shows its transcoding group only once a non-zero
							// maximum is reported.
							this.pnlIVRTranscoding.Visible = true;
							this.lcIVRTranscoding.Maximum = int.Parse(sMaxTranscodingCount);
						}
						
						this.lcIVRTranscoding.Value = int.Parse(sTranscodingCount);       

						if(sMaxTranscodingCount.CompareTo("0") != 0)
						{
							this.trIVRTranscoding.Maximum = int.Parse(sMaxTranscodingCount);
						}
						this.trIVRTranscoding.Value = int.Parse(sTranscodingCount); 
						this.lbIVRMaxTranscoding.Text = sMaxTranscodingCount;        
						this.lbIVRUsedTranscoding.Text = sTranscodingCount;     
					}

					
				}
				catch (System.Exception ex)
				{
					// Only logged; controls set before the failing parse keep their new values.
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			else
			{
				this.BeginInvoke(new TranscodingSessionHandler(updateTranscoding), 
					new object[] {sTranscodingCount, sMaxTranscodingCount});
			}
		}

		/// <summary>
		/// updateUMSSession
		/// <param name="sMaxUMSSessionCount">최대 UMS 세션 수</param>
		/// <param name="sUMSSessionCount">UMS 세션 수</param>
		/// </summary>
		private void updateUMSSession (string sMaxUMSSessionCount, string sUMSSessionCount)
		{
			// Called from event threads as well, so off the UI thread it re-posts itself with
			// BeginInvoke.
			if (!this.InvokeRequired)
			{
				// The maximum is the UMS total media session size and the count is the UMS count
				// from the same reply.
				try
				{	
					if(sMaxUMSSessionCount.CompareTo("0") != 0)		
					{
						this.lcUMSsession.Maximum = int.Parse(sMaxUMSSessionCount);
					}
					
					this.lcUMSsession.Value = int.Parse(sUMSSessionCount);       

					if(sMaxUMSSessionCount.CompareTo("0") != 0)
					{
						this.trActiveUMSHistory.Maximum = int.Parse(sMaxUMSSessionCount);
					}
					this.trActiveUMSHistory.Value = int.Parse(sUMSSessionCount); 

					// The labels show the raw strings, so they can read 0 while the gauge keeps an
					// earlier scale.
					this.lbUMSMaxSession.Text = sMaxUMSSessionCount;        
					this.lbUMSUsedSession.Text = sUMSSessionCount;     
				}
				catch (System.Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			else
			{
				this.BeginInvoke(new MsUpdateMediaSessionHandler(updateUMSSession), 
					new object[] {sMaxUMSSessionCount, sUMSSessionCount});
			}
		}

		/// <summary>
		/// updateMsSession
		/// <param name="sMaxMediaSessionCount">최대 미디어 세션 수</param>
		/// <param name="sMediaSessionCount">미디어 세션 수</param>
		/// </summary>
		private void updateMsSession (string sMaxMediaSessionCount, string sMediaSessionCount)
		{
			// Called only when the reply reported a non-zero total, so the scale is normally
			// replaced on each call.
			if (!this.InvokeRequired)
			{
				try
				{	
					if(sMaxMediaSessionCount.CompareTo("0") != 0)		
					{
						this.lcMediasession.Maximum = int.Parse(sMaxMediaSessionCount);
					}
					
					this.lcMediasession.Value = int.Parse(sMediaSessionCount);       

					if(sMaxMediaSessionCount.CompareTo("0") != 0)
					{
						this.trMediaSessionHistory.Maximum = int.Parse(sMaxMediaSessionCount);
					}
					// The history tracker receives the same summed count as the gauge, for example
					// 10 for RBT 2, MoH 3, CID 1 and Anno 4.
					this.trMediaSessionHistory.Value = int.Parse(sMediaSessionCount); 
				}
				catch (System.Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			else
			{
				this.BeginInvoke(new MsUpdateMediaSessionHandler(updateMsSession), 
					new object[] {sMaxMediaSessionCount, sMediaSessionCount});
			}
		}

		/// <summary>
		/// updateMsUploadSession
		/// <param name="sMaxUploadMediaSessionCount">최대 업로드 세션 수</param>
		/// <param name="sMediaUploadSessionCount">업로드 세션 수</param>
		/// </summary>
		private void updateMsUploadSession (string sMaxUploadMediaSessionCount, string sMediaUploadSessionCount)
		{
			// Called only when the upload reply reported a non-zero total; the count includes
			// package sessions.
			if (!this.InvokeRequired)
			{
				try
				{	
					if(sMaxUploadMediaSessionCount.CompareTo("0") != 0)		
					{
						this.lcMediaUploadSession.Maximum = int.Parse(sMaxUploadMediaSessionCount);
					}
					
					this.lcMediaUploadSession.Value = int.Parse(sMediaUploadSessionCount);       

					if(sMaxUploadMediaSessionCount.CompareTo("0") != 0)
					{
						this.trMediaUploadSessionHistory.Maximum = int.Parse(sMaxUploadMediaSessionCount);
					}
					// An upload count of 6 against a total of 20 shows 6 of 20 on both controls.
					this.trMediaUploadSessionHistory.Value = int.Parse(sMediaUploadSessionCount); 
				}
				catch (System.Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			else
			{
				this.BeginInvoke(new MsUpdateMediaUploadSessionHandler(updateMsUploadSession), 
					new object[] {sMaxUploadMediaSessionCount, sMediaUploadSessionCount});
			}
		}

		/// <summary>
		/// 컨트롤 상태 리셋 함수
		/// </summary>
		/// 
		private void clear()
		{
			// Called by each init method on the caller's thread before the worker starts, and it
			// sets controls directly, so it must run on the UI thread.
			m_nCpuMax			= 0;
			m_nCpuMin			= 0;
			// Only the System tab figures are reset; category gauges keep their values until new
			// replies arrive.
			lcCpu.Value			= 0;
			lcMem.Value			= 0;

			trCpuHistory.Value	= 0;
			// Each history chart is hidden, refreshed and shown again after its value is reset to
			// zero.
			trCpuHistory.Visible = false;
			// Refresh repaints the tracker at once while it is hidden, before it is shown again
			// with the zero value.
			trCpuHistory.Refresh();
			trCpuHistory.Visible = true;

			trMemHistory.Value	= 0;
			trMemHistory.Visible = false;
			trMemHistory.Refresh();
			trMemHistory.Visible = true;
		}
		/// <summary>
		/// Panel 클릭 이벤트 핸들러
		/// 활성화된 통화를 보여줍니다.
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// </summary>
		private void btnActiveCall_Click(object sender, EventArgs e)
		{
			((DsForm)m_oServerNode.Forms).m_oActiveCallFrm = new ActiveCallFrm(m_oServerNode);
			// Each click creates a new window and replaces the reference stored on the server's
			// form.
			Main.showContent(((DsForm)m_oServerNode.Forms).m_oActiveCallFrm);
		}
		/// <summary>
		/// Panel 클릭 이벤트 핸들러
		/// 활성화된 Conference를 보여줍니다.
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// </summary>
		private void btnActiveConference_Click(object sender, EventArgs e)
		{
			((DsForm)m_oServerNode.Forms).m_oOnGoingConferenceFrm = new ActiveConferencesFrm(m_oServerNode);
			// The conference window is created anew and stored on the server's form before it is
			// shown.
			Main.showContent(((DsForm)m_oServerNode.Forms).m_oOnGoingConferenceFrm);
		}
		/// <summary>
		/// Panel 클릭 이벤트 핸들러
		/// presence session 정보 수집 및 entity 상태를 모니터링합니다.
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// </summary>
		private void btnPresenceSession_Click(object sender, EventArgs e)
		{
			((DsForm)m_oServerNode.Forms).m_oPresenceSessionMonitoringFrm = new PresenceSessionMonitoringFrm(m_oServerNode);
			// The presence window is created anew and stored on the server's form before it is
			// shown.
			Main.showContent(((DsForm)m_oServerNode.Forms).m_oPresenceSessionMonitoringFrm);
		}
		/// <summary>
		/// Panel 클릭 이벤트 핸들러
		/// Media session 정보 수집 및 entity 상태를 모니터링합니다.
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// </summary>
		private void btnMediaSession_Click(object sender, EventArgs e)
		{
			((DsForm)m_oServerNode.Forms).m_oMediaSessionMonitoringFrm = new MediaSessionMonitoringFrm(m_oServerNode);
			// The media session window is created anew and stored on the server's form before it
			// is shown.
			Main.showContent(((DsForm)m_oServerNode.Forms).m_oMediaSessionMonitoringFrm);
		}
		/// <summary>
		/// Panel 클릭 이벤트 핸들러
		/// UMS session 정보 수집 및 entity 상태를 모니터링합니다.
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// </summary>
		private void btnUMSSession_Click(object sender, EventArgs e)
		{
			((DsForm)m_oServerNode.Forms).m_oUMSSessionMonitoringFrm = new UMSSessionMonitoringFrm(m_oServerNode);
			// The UMS session window is created anew and stored on the server's form, so the
			// stored field refers to the window shown last.
			Main.showContent(((DsForm)m_oServerNode.Forms).m_oUMSSessionMonitoringFrm);
		}
	}
}
