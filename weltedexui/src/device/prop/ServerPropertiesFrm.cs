/*
 * Declares the controls and server-type codes of a Windows Forms dialog for editing a server's
 * properties, and releases the form's component container when the form is disposed. The fields
 * hold the form's tab controls and pages, labels, text boxes, check boxes, combo boxes, list views
 * with their column headers, buttons and a context menu, many of them from the
 * weltedex.share.control library. Seven integer constants give the server types the codes 0 to 6.
 * The only logic here is Dispose, which follows the usual two-stage pattern: owned components
 * first, then the Form base class.
 */
using System.ComponentModel;
using System.Net.Sockets;
using System.Windows.Forms;

using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.device.prop
{
    public partial class ServerPropertiesFrm : Form
    {
        /// <summary>
        /// The server type codes form a dense run from 0 to 6 with no gaps or duplicates, so a code
        /// can double as a zero-based index; for example, SERVER_TYPE_RECORDING is 4, the fifth
        /// slot. Being const, each value is compiled into every place that uses it, and renumbering
        /// one changes the meaning of any value already stored or compared against it.
        /// </summary>
        const int SERVER_TYPE_CM        = 0;
        const int SERVER_TYPE_MCU       = 1;
        const int SERVER_TYPE_RBT       = 2;
        const int SERVER_TYPE_UMS       = 3;
        const int SERVER_TYPE_RECORDING = 4;
        const int SERVER_TYPE_IVR       = 5;
        const int SERVER_TYPE_RTP_PROXY = 6;

        /// <summary>
        /// Field prefixes follow the declared types: tc marks a TabControl, tp a TabPage, tb a text
        /// box, ck a check box, cb a combo box, lv a list view, ch or columnHeader a ColumnHeader,
        /// and lb or label a Label.
        /// </summary>
        private TabControl tcServer;
        private TabPage tpGeneral;
        private TabPage tpCm;
        private Button btnOk;
        private Button btnCancel;
        private TabPage tpMcu;
        private TabPage tpPresence;
        private TabPage tpMedia;
        private TabPage tpUms;
        private TabPage tpRtpProxy;
        private Label label1;
        private TabControl tcGeneral;
        private TabPage tpNetworkDomain;
        private TabPage tpConnection;
        private TabPage tpLicense;
        private LinkLabel llDevicePool;
        /// <summary>
        /// CTextBox appears both with and without the weltedex.share.control prefix, as on this
        /// line and on tbMaxRecentCallCount further down. Both forms resolve to the same type
        /// through the using directive at the top.
        /// </summary>
        private weltedex.share.control.CComboBox cbDevicePool;
        private Label label4;
        private CTextBox tbVersion;
        private CTextBox tbMacAddress;
        private Label label6;
        private CTextBox tbDescription;
        private Label label5;
        private Label label3;
        private Label label2;
        private CTextBox tbServerName;
        /// <summary>
        /// Each column header is its own field. Which list view a column belongs to, and where it
        /// sits, is set when the column is added to that list view, not by the order of these
        /// declarations.
        /// </summary>
        private CListView lvInterface;
        private ColumnHeader chNetDomain;
        private ColumnHeader chIpAddress;
        private ColumnHeader columnHeader1;
        private ColumnHeader chCmDefault;
        private ColumnHeader columnHeader4;
        private GroupBox groupBox3;
        private CCheckBox ckFtpPassiveMode;
        private Label label10;
        private CTextBox tbFtpCtrlPort;
        private GroupBox groupBox2;
        private CCheckBox ckHttpAuth;
        private Label label9;
        private CTextBox tbHttpPort;
        private GroupBox groupBox1;
        private CTextBox tbUserPwd;
        private Label label7;
        private Label label8;
        private CTextBox tbUserId;
        private Button btnLicenseRefresh;
        private Button btnDownloadLicense;
        private Button btnUploadLicense;
        private CListView lvLicense;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader5;
        private TabControl tcCM;
        private TabPage tpOptions;
        private weltedex.share.control.CComboBox cbLanguage;
        private Label label42;
        private weltedex.share.control.CCheckBox ckJoinCmCluster;
        private weltedex.share.control.CCheckBox ckSaveRecentCall;
        /// <summary>
        /// This is the only field whose type comes from weltedex.ui.component, so it is written
        /// with its full namespace because no using directive covers it.
        /// </summary>
        private weltedex.ui.component.SetDistinctiveRing m_oDistinctiveRing;
        private weltedex.share.control.CCheckBox ckOffNetTransfer;
        private weltedex.share.control.CTextBox tbMaxRecentCallCount;
        private Label label30;
        private weltedex.share.control.CComboBox cbPresentation;
        private Label lbPresentation;
        private GroupBox gbTimer;
        private Label label52;
        private Label label51;
        private weltedex.share.control.CTextBox tbNumberOfDigit;
        private Label label11;
        private Label label12;
        private weltedex.share.control.CTextBox tbInitialDigitTimeout;
        private weltedex.share.control.CTextBox tbInterDigitTimout;
        private Label label13;
        private Label label14;
        private Label label49;
        private Label label50;
        private weltedex.share.control.CTextBox tbSecondInterDigitTimeout;
        private weltedex.share.control.CComboBox cbCacMode;
        private Label label17;
        private TabPage tpSscp;
        private Label label54;
        private Label label40;
        private weltedex.share.control.CTextBox tbSscpPort;
        private Label label53;
        private weltedex.share.control.CTextBox tbSscpPacketSize;
        private Label label41;
        private Label label38;
        private weltedex.share.control.CTextBox tbSscpRetryTimeout;
        private Label label39;
        private Label label36;
        private weltedex.share.control.CTextBox tbSscpRetryCount;
        private Label label37;
        private Label label34;
        private weltedex.share.control.CTextBox tbSscpKeepAliveTimeout;
        private Label label35;
        private TabPage tpSip;

        private GroupBox groupBox5;
        private Label label46;
        private weltedex.share.control.CComboBox cbSdpType;
        private weltedex.share.control.CComboBox cbResponseType;
        private Label label33;
        private weltedex.share.control.CCheckBox ckForceNatSupport;
        private Label label31;
        private weltedex.share.control.CTextBox tbRegisterExpireTimeout;
        private Label label32;
        private Label label19;
        private weltedex.share.control.CTextBox tbMinimumSessionExpire;
        private Label label20;
        private Label label23;
        private Label label24;
        private Label label25;
        private weltedex.share.control.CTextBox tbRetryTimeout;
        private weltedex.share.control.CTextBox tbInviteExpireTimeout;
        private Label label26;
        private Label label27;
        private weltedex.share.control.CTextBox tbRetryCount;
        private Label label29;

        /// <summary>
        /// Each service page repeats the same set of fields: an enable check box, a signaling-port
        /// text box and labels. The recording, IVR and transcoding pages further down follow the
        /// same layout. The ports are held in text boxes rather than numeric controls, so turning
        /// the text into a number has to happen outside these declarations.
        /// </summary>
        private weltedex.share.control.CCheckBox ckEnableMcuService;
        private weltedex.share.control.CTextBox tbMcuSignalingPort;
        private Label label18;
        private Label label15;
        private weltedex.share.control.CCheckBox ckEnablePsService;
        private weltedex.share.control.CTextBox tbPsSignalingPort;
        private Label label21;
        private Label label22;
        private weltedex.share.control.CCheckBox ckEnableMediaService;
        private weltedex.share.control.CTextBox tbMediaSignalingPort;
        private Label label43;
        private Label label44;
        private weltedex.share.control.CCheckBox ckEnableUmsService;
        private weltedex.share.control.CTextBox tbUmsSignalingPort;
        private Label label47;
        private Label label48;

        private GroupBox groupBox4;
        private weltedex.share.control.CTextBox tbSmtpEmail;
        private weltedex.share.control.CTextBox tbSmtpPort;
        private Label label58;
        private Label label56;
        private Label label59;
        private Label label57;
        private weltedex.share.control.CTextBox tbSmtpHost;
        private GroupBox groupBox6;

        /// <summary>
        /// The IPv4 and IPv6 pages are declared as matching sets, each with an add button, a delete
        /// button and a list view with two column headers. A change to one set has a counterpart in
        /// the other.
        /// </summary>
        private TabControl tcRtpProxy;
        private TabPage tpIpv4;
        private TabPage tpIpv6;
        private Label label62;
        private weltedex.share.control.CTextBox tbIdleTimeout;
        private Label label63;
        private weltedex.share.control.CCheckBox ckEnableRtpProxyService;
        private Button btnAddIpv4;
        private Button btnDeleteIpv4;
        private weltedex.share.control.CListView lvRtpProxyIPv4;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader8;
        private Button btnAddIpv6;
        private Button btnDeleteIpv6;
        private weltedex.share.control.CListView lvRtpProxyIPv6;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader11;
        
        /// <summary>
        /// A ContextMenuStrip is not part of the form's control tree. Unlike child controls, it is
        /// disposed only through a container such as components or by an explicit Dispose call.
        /// </summary>
        private ContextMenuStrip cmsInterface;
        private ToolStripMenuItem miInfProperties;
        private weltedex.share.control.CTextBox tbRtpProxySignalingPort;
        private Label label16;
        private Label label28;
        private weltedex.share.control.CTextBox tbModel;
        /// <summary>
        /// Status labels are declared one per service: MCU, media, UMS, CM, presence, recording,
        /// IVR, RTP proxy and transcoding.
        /// </summary>
        private System.Windows.Forms.Label lbMcuStatus;
        private System.Windows.Forms.Label lbMediaStatus;
        private System.Windows.Forms.Label lbUmsStatus;
        private System.Windows.Forms.Label lbCmStatus;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Label lbPresenceStatus;
        private System.Windows.Forms.TabPage tpRecording;
        private System.Windows.Forms.Label lbRecordingStatus;
        private weltedex.share.control.CCheckBox ckRecordingService;
        private weltedex.share.control.CTextBox tbRecordingSigPort;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label60;
        /// <summary>
        /// nudPktLossEventCnt is the only numeric up-down control on the form, so its value arrives
        /// as a number. The other numeric settings are entered as text.
        /// </summary>
        private weltedex.share.control.CNumericUpDown nudPktLossEventCnt;
        private System.Windows.Forms.Label label45;
        private Label label61;
        private TabPage tpIvr;
        private Label lbIvrStatus;
        private weltedex.share.control.CCheckBox ckIvrService;
        private weltedex.share.control.CTextBox tbIvrSigPort;
        private Label label65;
        private Label label66;
        private Label lbRTPProxyStatus;
        private TabPage tpTranscoding;
        private Label lbTransStatus;
        private weltedex.share.control.CCheckBox ckTranscodingService;
        private weltedex.share.control.CTextBox tbTransSigPort;
        private Label label67;
        private Label label68;
        /// <summary>
        /// The status page declares three list views, lvClients, lvServers and lvInternals, each
        /// followed by its own column header fields.
        /// </summary>
        private TabPage tpStatus;
        private Label label64;
        private weltedex.share.control.CListView lvClients;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private Label label70;
        private weltedex.share.control.CListView lvServers;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private Label label69;
        private weltedex.share.control.CListView lvInternals;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader20;
        private ColumnHeader columnHeader26;
        private ColumnHeader columnHeader27;
        private ColumnHeader columnHeader28;
        private ColumnHeader columnHeader29;
        private ColumnHeader columnHeader22;
        private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private ColumnHeader columnHeader21;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true when Dispose() is called directly and false when the call comes
            // from the finalizer. Managed components are only touched in the first case, because
            // during finalization they may already have been finalized. The null check covers a
            // form whose container was never created.
            if (disposing && components != null)
            {
                // Disposing the container in turn disposes each component registered in it.
                components.Dispose();
            }
            // The base call runs in both cases and comes last, so Form can release its child
            // controls and window handle after the owned components are gone. Leaving it out would
            // leave those resources unreleased.
            base.Dispose(disposing);
        }
    }
}
