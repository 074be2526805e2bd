/*
 * Builds the dialog for editing a conference's properties on one server node. It stores the node
 * and the owning frame, creates the controls, and starts empty lists of added and deleted
 * addresses. It then caps the maximum party count by server model or directory profiles and loads
 * users, partitions, broadcasting servers, combo contents and media classes from the server's
 * Ldap. Finally it applies the filter, secret-room and conference-type state to the controls. Any
 * failure during that setup is logged and rethrown, so no form reaches the caller; only a
 * completed setup goes on to refresh the combos and both tables.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;
using weltedex.ui.services.conference;
using weltedex.comm;
using XPTable.Models;

namespace weltedex.ui.services.conference.prop
{
	public partial class ConferencePropertiesFrm : System.Windows.Forms.Form
	{
		public const string ADD_TYPE_SELECT = "Internal";
		public const string ADD_TYPE_KEYIN = "External";
		/// <summary>
		/// Owning conference frame, kept as passed to the constructor.
		/// </summary>
		private ConferenceFrm m_frame;
		/// <summary>
		/// Its DS is cast to DServer for every server lookup in the constructor, so DS must hold a
		/// DServer or setup throws.
		/// </summary>
		private MenuNode m_oServerNode;
		/// <summary>
		/// Created empty in the constructor right after InitializeComponent; with the list below it
		/// records address changes made in the dialog.
		/// </summary>
		private System.Collections.ArrayList m_oAddedAddress;
		private System.Collections.ArrayList m_oDeleteAddress;
		
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private weltedex.share.control.CDateTimePicker m_oStartTime;
		private System.Windows.Forms.TabPage tpSettings;
		private weltedex.share.control.CTextBox tbConferenceName;
		private System.Windows.Forms.TabPage tpParticipants;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label9;
		private weltedex.share.control.CTextBox tbConferenceAddress;
		private System.Windows.Forms.Label label13;
		private weltedex.share.control.CComboBox cbConferenceType;
		private System.Windows.Forms.GroupBox gbVideo;
		private weltedex.share.control.CListView m_lvUsers;
		private weltedex.share.control.CCheckBox ckClose;
		private weltedex.share.control.CComboBox cbPartition ;
		private System.Windows.Forms.Button m_btnAdd;
		private weltedex.share.control.CTextBox m_tbUserPhoneAddress;
		private System.Windows.Forms.Label m_KeyInDesc;
		private System.Windows.Forms.ColumnHeader chAddress;
		private System.Windows.Forms.Label lbRoomPassword;
		private weltedex.share.control.CTextBox tbRoomPassword;
		private weltedex.share.control.CCheckBox ckSecretRoom;
		private System.Windows.Forms.TabControl tcConference;
		private weltedex.share.control.CNumericUpDown udMaxParty;
		private System.Windows.Forms.Label lbPasswordDesc;
		private System.Windows.Forms.Label lbMaxParty;
		private System.Windows.Forms.ColumnHeader chUserName;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label lbPartition;
		private System.Windows.Forms.Label lbConferenceNumber;
		private System.Windows.Forms.LinkLabel llPartition;
		private System.Windows.Forms.ContextMenu cmPhoneNumber;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.GroupBox gbSecretRoom;
		private XPTable.Models.ColumnModel cmParticipant;
		private XPTable.Models.TextColumn tcNumber;
		private XPTable.Models.ImageColumn tcPosition;
		private XPTable.Models.TableModel tmParticipant;
		private XPTable.Models.TextColumn tcUserName;
		private XPTable.Models.TextColumn tcType;
		private XPTable.Models.ComboBoxColumn tcUserClass;
		private XPTable.Models.ComboBoxColumn tcMediaType;
		private XPTable.Models.TextColumn tcDisplayName;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu cmVideoLayout ;
		private System.Windows.Forms.MenuItem miVideoLayoutClear;
		private System.Windows.Forms.ColumnHeader chPartition;
		private XPTable.Models.TextColumn tcPartition;
		private System.Windows.Forms.Panel pnlLeft;

		private string m_sCurrentPath = "";
		private System.Windows.Forms.TabPage tpVirtual;
		private System.Windows.Forms.Panel panel2;
		private weltedex.share.control.CTable tAudiences;
		private System.Windows.Forms.Label lbSelectedBroadcastingServer;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label lbBroadcastingServer;
		private weltedex.share.control.CListView lvBroadcasting;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private XPTable.Models.ColumnModel cmAudience;
		private XPTable.Models.TableModel tmAudience;
		private XPTable.Models.TextColumn tcIpAddress;
		private XPTable.Models.ComboBoxColumn tcBcMediaType;
		private XPTable.Models.TextColumn tcAudioPort;
		private XPTable.Models.TextColumn tcVideoPort;
		private XPTable.Models.TextColumn tcName;
		private System.Windows.Forms.Panel pnlPartyTop;
		private System.Windows.Forms.Panel pnlPartyCenter;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlRight;
		private weltedex.share.control.CTable tParticipants;
		private System.Windows.Forms.Label label10;
		private FilterBox m_oFilterBox;
		private string m_sOldConfAddressString = "";
		private string m_sOldConfAddressId = "";
		private String m_sTag = "";
		/// <summary>
		/// The 128 here never survives construction, because every branch of the model check
		/// assigns a new value, which then becomes the upper bound of udMaxParty.
		/// </summary>
		private int m_nMaxPartyNumber = 128;
		private string m_sOldName = "";
		private ImageListPopup m_oVideoLayoutPopup = null;
		private ImageListPopup m_oPartyLayoutPosPopup = null;
		private VideoLayoutItem m_oSelectedVideoLayoutItem = null;
		/// <summary>
		/// Users read from the server directory during construction; null until then.
		/// </summary>
		private Hashtable m_oUserList = null;
		/// <summary>
		/// Partitions read from the server directory during construction; the partition combo is
		/// filled by a separate call.
		/// </summary>
		private Hashtable m_oPartitionHash = null;
		/// <summary>
		/// Created at field initialisation, so it is never null even when the constructor fails.
		/// </summary>
		private Hashtable m_oAddresListHash = new Hashtable();
		private ListViewItemComparer m_oComparer = new ListViewItemComparer();
        private System.Windows.Forms.MenuItem miClearAll;
        private weltedex.share.control.CNumericUpDown nudPriority;
        private System.Windows.Forms.LinkLabel llMediaClass;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private weltedex.share.control.CComboBox cbMediaClass;
        private System.Windows.Forms.TabControl tcVideo;
        private System.Windows.Forms.TabPage tpEndPoint;
        private System.Windows.Forms.GroupBox groupEndPoint;
        private weltedex.share.control.CComboBox cbDynamicControl;
        private System.Windows.Forms.Label label17;
        private weltedex.share.control.CComboBox m_cbEndFrameRate;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private weltedex.share.control.CComboBox cbEndPictureSize;
        private System.Windows.Forms.Label label14;
        private weltedex.share.control.CComboBox cbEndTargetRate;
        private weltedex.share.control.CCheckBox m_ckEndPoint;
        private System.Windows.Forms.TabPage tpLayout;
        private System.Windows.Forms.GroupBox gbFloorAssignMode;
        private weltedex.share.control.CRadioButton rbFloorRequest;
        private weltedex.share.control.CRadioButton rbFloorRelease;
        private System.Windows.Forms.GroupBox gbVideoLayout;
        private weltedex.share.control.CComboBox cbPartyNum;
        private System.Windows.Forms.Panel pnlLayout;
        private System.Windows.Forms.PictureBox pbVideoLayout;
        private System.Windows.Forms.GroupBox gbColor;
        private System.Windows.Forms.Panel pnlBackColor;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlEmptyColor;
        private weltedex.share.control.CCheckBox ckEmptyLineColor;
        private System.Windows.Forms.Panel pnlFloorColor;
        private weltedex.share.control.CCheckBox ckFloorLineColor;
        private System.Windows.Forms.Panel pnlBorderColor;
        private weltedex.share.control.CCheckBox ckBorderLineColor;
        private System.Windows.Forms.GroupBox gbDisplayPartyName;
        private weltedex.share.control.CComboBox cbDisplayNameSize;
        private System.Windows.Forms.Label label19;
        private weltedex.share.control.CComboBox cbDisplayNameLayout;
        private System.Windows.Forms.Label label11;
        private weltedex.share.control.CComboBox cbArrangeMode;
        private System.Windows.Forms.Label label12;
        private weltedex.share.control.CCheckBox ckMicOff;
        private weltedex.share.control.CComboBox cbLayoutMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbFloorFullScreen;
        private weltedex.share.control.CCheckBox ckAsymmetric;
        private weltedex.share.control.CCheckBox ckSymmetric;
        private weltedex.share.control.CCheckBox ckDisplayPartyName;
        private XPTable.Models.ComboBoxColumn tcMediaClass;
        private RibbonStyle.RibbonMenuButton btnAdd;
        private RibbonStyle.RibbonMenuButton btnDelete;
        private RibbonStyle.RibbonMenuButton btnAddAudience;
        private RibbonStyle.RibbonMenuButton btnDeleteAudience;
        private weltedex.share.control.CComboBox cbEncryptionMode;
        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CCheckBox ckAllowNoneSecCall;
        private System.Windows.Forms.LinkLabel llThirdMediaClass;
        private weltedex.share.control.CComboBox cbThirdMediaClass;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.LinkLabel llSecondMediaClass;
        private weltedex.share.control.CComboBox cbSecondMediaClass;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CComboBox cbMediaType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label22;
        private weltedex.share.control.CComboBox cbSpeakMode;
        private weltedex.share.control.CCheckBox ckVoiceSwitching;
        private System.Windows.Forms.Label label7;
        
		/// <summary>
		/// Both tables exist from field initialisation, before any loading runs.
		/// </summary>
		private Hashtable m_oBroadcastingHash = new Hashtable();
		private Hashtable m_oMediaClassHash = new Hashtable();
		/// <summary>
		/// New dialogs start in ctAdd mode.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// Takes the owning frame and the server node whose directory supplies every list shown in
		/// the dialog.
		/// </summary>
		public ConferencePropertiesFrm(ConferenceFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_oServerNode = oServerNode;
				m_frame = frame;

				// Must run first, since every control the later steps touch, such as udMaxParty
				// and cbPartition, is created here.
				InitializeComponent();

				m_oAddedAddress = new System.Collections.ArrayList();
				m_oDeleteAddress = new System.Collections.ArrayList();

				// Max Party Number를 제한한다. (latest MC5000 version : 128, MC3000 : 64)
				if((((weltedex.comm.DServer)m_oServerNode.DS).SystemModel.IndexOf("MC5000") != -1) || 
					(((weltedex.comm.DServer)m_oServerNode.DS).SystemModel.IndexOf("MC1500") != -1) || 
					(((weltedex.comm.DServer)m_oServerNode.DS).SystemModel.IndexOf("IPNEXT") != -1))
				{
					// A model string containing "MC5000", "MC1500" or "IPNEXT" gets 128. These are
					// tested before MC3000, so a string that also contains "MC3000" still gets
					// 128.
					m_nMaxPartyNumber = 128;
				}
				else if ((((weltedex.comm.DServer)m_oServerNode.DS).SystemModel.IndexOf("MC3000") != -1))
				{
					// Only reached when none of the larger models matched; e.g. a model string
					// containing "MC3000" gives 64.
					m_nMaxPartyNumber = 64;
				}
				else
				{
					// Any model not matched above takes its limit from the largest
					// apatPartyCapacity of the MCU profiles: getUid gives it plus one, which is
					// taken off, e.g. a capacity of 33 gives a maximum of 33. Profiles without the
					// attribute are skipped; a non-numeric value makes getUid throw, which
					// the catch below logs and rethrows, so the dialog is never built.
					m_nMaxPartyNumber = int.Parse(((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_CONFERENCE_RESOURCE, "(objectClass=confocMcuProfile)", "apatPartyCapacity"))-1;
					// No profile with a capacity leaves zero after the subtraction, so 32 is used
					// instead. Only exactly zero is replaced here.
					if(m_nMaxPartyNumber == 0) m_nMaxPartyNumber = 32;
				}
				// Setting the bound after the branches means the control always reflects the value
				// chosen above, including the 32 fallback.
				udMaxParty.Maximum = m_nMaxPartyNumber;

				// Loaded once per dialog from the server's Ldap.
				m_oUserList = weltedex.comm.Common.GetUserList(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);

				m_oPartitionHash = weltedex.comm.Common.GetPartitionList(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);
				
				// Partition 목록을 가져와서 ComboBox에 출력하도록 함.
				weltedex.comm.CmDataFactory.loadPartitionCombo(((weltedex.comm.DServer)m_oServerNode.DS).Ldap , ref cbPartition);

                // Fills the broadcasting server list before the combo data and media classes are
                // set up.
                LoadBroadcastingServerList();

				// combo box초기화
				InitializeComboboxData();

				// The media class list is loaded first so the handler call below sees the
				// populated combo.
				loadMediaClassList();
				// Calls the selection handler directly with null sender and arguments so that
				// controls depending on the media class match the initial selection; the handler
				// must therefore accept nulls.
				cbMediaClass_SelectedIndexChanged(null, null);

				// Points the filter box at the same server node, with the mode value 2.
				m_oFilterBox.InitFilter(m_oServerNode, 2);
				InitSecretRoom();
				// Runs after all combos are loaded so the type-dependent controls reflect the
				// initial conference type.
				ConferenceTypeChanged();

				// In easy mode the partition label and combo are hidden, although the combo was
				// still filled above.
				if (weltedex.comm.Common.SMM_CURRENT_MODE == weltedex.comm.Common.SMM_MODE_EASY)
				{
					// Only the two partition controls are hidden here; the partition link label's
					// visibility is left as it is.
					lbPartition.Visible = false;
					cbPartition.Visible = false;
				}
			}
			catch(Exception e)
			{	
				// Logs the full exception text before passing it on.
				weltedex.debug.DebugView.Debug.println(e.ToString());	
				// Rethrowing means a failed lookup, such as a bad capacity value, aborts
				// construction instead of leaving a half-filled dialog.
				throw e;
			}
			// Outside the try, so it only runs when every setup step succeeded.
			changedAllCombo();

			// Both tables are notified last, after all lists and combos have been filled.
			tParticipants.addedItems();
			tAudiences.addedItems();
		}
	}
}
