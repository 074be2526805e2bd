/*
 * A modal Windows Forms dialog that creates or edits an H.323 gatekeeper, stored as two linked
 * directory entries: a device entry, and a terminal entry under PATH_TRUNK_TERMINAL that the
 * device points to through cmatTerminalRef. The three-argument constructor first runs the
 * two-argument one, which builds the controls and fills every combo with defaults. It then
 * replaces those defaults with the stored values and saves the loaded values in fields used later
 * for comparison. While the dialog is open, the alias, tech prefix and server lists are edited in
 * memory only, and additions and removals are tracked both by the CListView controls and by four
 * ArrayList fields. Ok runs IsValidate and then AddGatekeeper, which writes the changed attributes
 * of both entries through the server node's Ldap connection and then sends a remove or update
 * command naming the terminal tag to each call manager host. m_oContentType, set during
 * construction, decides throughout whether entries are created or modified.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using weltedex.ldap;
using weltedex.ui.search;
using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;
using http;
using weltedex.ui.device;
using weltedex.comm;
namespace weltedex.ui.device.prop
{
	/// <summary>
	/// Summary description for GatekeeperPropertiesFrm.
	/// </summary>
	public class GatekeeperPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the model DN "cn=Gatekeeper," plus PATH_DEVICES. The add path writes that DN as
		/// apatModel on a new device entry.
		/// </summary>
		public const string NAME_GATE_KEEPER = "Gatekeeper";

		/// <summary>
		/// Parent list form. It may be null. In that case a new device is created under
		/// Common.PATH_DEVICES and no row in the parent list is added or updated.
		/// </summary>
		private DeviceIntegratedListFrm m_frame = null;
		/// <summary>
		/// Every directory call casts this node's DS to DServer and uses its Ldap object. The node
		/// must be set before prvLoadComboBoxData runs.
		/// </summary>
		private MenuNode m_oServerNode = null;
		/// <summary>
		/// Starts as ctAdd and is switched to ctModify only by the three-argument constructor.
		/// Validation, the choice of attributes, and create versus update all branch on this value.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;

		/// <summary>
		/// Tooltip whose text ckKeepGkOnRRJ_MouseEnter sets for the Keep GK on RRJ check box.
		/// </summary>
		private System.Windows.Forms.ToolTip m_oToolTip = new ToolTip();
		
		/// <summary>
		/// DN of the device entry being edited. It stays empty for a new gatekeeper. The modify
		/// save writes the device attributes to this path.
		/// </summary>
		private string m_sDevicePath;
		/// <summary>
		/// DN of the linked terminal entry. On modify it comes from cmatTerminalRef, and on add it
		/// comes from the entry just created. Its RDN value names the gatekeeper in the
		/// call-manager commands.
		/// </summary>
		private string m_sTerminalDn;
		/// <summary>
		/// Holds the same DN as m_sTerminalDn. The tech prefix and terminal modifications are
		/// written to this path.
		/// </summary>
		private string m_sTerminalPath;
		/// <summary>
		/// cmatTag of the terminal entry, read on modify only. It becomes sTag when saving, it lets
		/// IsInUseTrunkHost ignore this terminal's own addresses, and it loads the routing pattern
		/// list.
		/// </summary>
		private string m_sTerminalCmatTag;
		private string m_sPrevIPAddress;
		private string m_sPrevSigPort;
		/// <summary>
		/// The H.323 ID and password as loaded. IsChangeProperties compares them with the current
		/// text.
		/// </summary>
		private string m_sPrevID;
		private string m_sPrevPassword;
		/// <summary>
		/// Registration flag as loaded. It is true for a new gatekeeper, matching the designer's
		/// checked default.
		/// </summary>
		private bool m_bPrevEnable;

		/// <summary>
		/// Raw cmatTranslation text as loaded, such as "calling=3&amp;called=5". The save compares
		/// the rebuilt string with it to decide whether to delete the attribute.
		/// </summary>
		private string m_sOldTranslation = "";
		/// <summary>
		/// When this is above zero at save time and the routing pattern list is empty,
		/// cmatAddressId and cmatAddressString are marked for deletion on the terminal entry.
		/// </summary>
		private int m_nOldRouteGroupsCount = 0;
		private Hashtable m_oCurrentRoutingHash = new Hashtable();

		/// <summary>
		/// Address strings added in this session that were not already waiting for deletion.
		/// IsChangeProperties reads its count.
		/// </summary>
		private ArrayList m_oAddedAliases;
		/// <summary>
		/// Directory entries of aliases removed in this session that were not added in the same
		/// session. AddAlias removes an entry from here when the same number is added back.
		/// </summary>
		private ArrayList m_oDeleteAliases;		
		/// <summary>
		/// Tech prefix strings added in this session. On modify, AddGatekeeper adds them to the
		/// terminal entry in one operation.
		/// </summary>
		private ArrayList m_oAddedTechPrefix;
		/// <summary>
		/// Tech prefix strings removed in this session that were loaded from the directory. On
		/// modify, AddGatekeeper removes each one from the terminal entry.
		/// </summary>
		private ArrayList m_oDeleteTechPrefix;

		/// <summary>
		/// The loaded cmatRegCM value.
		/// </summary>
		private string m_sOldCmTerminalId = "";
		/// <summary>
		/// Current header-sort direction for each list. None means no header has been clicked yet,
		/// and the sort methods treat it as ascending.
		/// </summary>
		private SortOrder m_oAddressSorting;
		private SortOrder m_oAliasSorting;
        /// <summary>
        /// cn as loaded. It is empty on add, so IsValidate checks any new name for duplicates but
        /// skips the check when an existing name is unchanged.
        /// </summary>
        private string m_sOldName = "";

		/// <summary>
		/// Id of the chosen location. "-1" means none. It is set from apatLocationId on load or
		/// from the location dialog, and only ids other than "" and "-1" are written.
		/// </summary>
		private string m_sLocationId = "-1";
        private CRadioButton m_rbRange;
        private CRadioButton m_rbSingle;
        private CTextBox m_tbDeviceDesc;
        private CTextBox m_tbDeviceName;
        private Label m_lbDesc;
        private Label m_lbName;
        private TabPage m_tabAddress;
        private Button btnCancel;
        private Button btnOk;
        private Label m_lbTunneling;
        private Label m_lbCallStartMode;
        private Label m_lbID;
        private Label m_lbPassword;
        private Label label11;
        private Label label10;
        private CTextBox m_tbPrefix;
        private Button m_btnPrefixAdd;
        private Button m_btnPrefixDelete;
        private Label m_lbPrefix;
        private TabControl m_tabGateKeeperProperties;
        private TabPage m_tabGatekeeper;
        private CComboBox m_cbTunneling;
        private CComboBox m_cbCallStartMode;
        private GroupBox m_GroupTechPrefix;
        private CListView m_lvTechPrefix;
        private CTextBox m_tbID;
        private CTextBox m_tbPassword;
        private ColumnHeader m_ColTechPrefix;
        private CListView m_lvAliases;
        private ColumnHeader m_ColAddress;
        private ColumnHeader m_ColAddressT;
        private ColumnHeader m_ColAlias;
        private ColumnHeader m_ColAliasT;
        private CListView m_lvAddresses;
        private CCheckBox m_cbEnable;
        private GroupBox gbServerList;
        private ColumnHeader chNo;
        private ColumnHeader chGkPort;
        private ContextMenu cmServerList;
        private MenuItem miAddServer;
        private MenuItem miRemoveServer;
        private MenuItem menuItem3;
        private MenuItem miProperties;
        private CListView lvGkServerList;
        private Label label5;
        private Label label1;
        private ColumnHeader chAddress;
        private Label label2;
        private CComboBox cbNetworkDomain;
        private CComboBox cbDevicePool;
        private Label lbDevicePool;
        private Label lbLocation;
        private TabPage tpOptions;
        private CComboBox cbCallPriority;
        private Label label3;
        private CCheckBox ckExternalDevice;
        private Label lbPresentation;
        private CComboBox cbPresentation;
        private Label lbCID;
        private CTextBox tbCID;
        private CComboBox cbPartitionAccessList;
        private Label label4;
        private TabPage tpRoutingPattern;
        private weltedex.ui.component.SetRoutingPatternList m_oRoutingPatternList;
        private LinkLabel llDevicePool;
        private LinkLabel llLocation;
        private LinkLabel llPartitionAccessList;
        private CCheckBox ckMonitoringSystemFault;
        private CCheckBox ckRtpProxyRequired;
        private CCheckBox ckKeepGkOnRRJ;
        private System.Windows.Forms.GroupBox groupBox1;
        private weltedex.ui.component.SetTranslation m_oTranslation;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ContextMenu cmAddress;
		private System.Windows.Forms.MenuItem miAddressProperties;
        private Panel pnlPhoneNumberTop;
        private Panel pnlPhoneNumberCenter;
        private weltedex.ui.search.FilterBox m_oFilterBox;
        private RibbonStyle.RibbonMenuButton btnDown;
        private RibbonStyle.RibbonMenuButton btnUp;
        private RibbonStyle.RibbonMenuButton btnGkDelete;
        private RibbonStyle.RibbonMenuButton btnGkAdd;
        private RibbonStyle.RibbonMenuButton btnAdd;
        private RibbonStyle.RibbonMenuButton btnDelete;
        private CTextBox tbLocation;
        private LinkLabel llInboundAccessRule;
        private CComboBox cbInboundAccessRule;
        private Label label13;
        private LinkLabel llMaliciousCallFilter;
        private CComboBox cbMaliciousCallFilter;
        private Label label17;
        /// <summary>
        /// Designer container. Dispose releases it.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public GatekeeperPropertiesFrm(DeviceIntegratedListFrm frame, MenuNode oServerNode)
		{
			// Both fields are assigned before InitializeComponent and prvLoadComboBoxData, because
			// the combo loading reads m_oServerNode.DS.
			m_frame = frame;
			m_oServerNode = oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Fills the call start mode, tunneling and network domain combos. The loaders below
			// fill the combos that list directory entries.
			prvLoadComboBoxData();

			// Empty paths and previous values describe a new gatekeeper. The modify constructor
			// overwrites them after this body returns.
			m_sDevicePath = "";
			m_sTerminalDn = "";
			m_sTerminalPath = "";
			m_sPrevIPAddress = "";
			m_sPrevSigPort = "";
			m_sPrevID = "";
			m_sPrevPassword = "";
			m_bPrevEnable = true;
			m_oAddressSorting = SortOrder.None;
			m_oAliasSorting = SortOrder.None;
			// The four tracking lists start empty. On modify they are still empty after loading,
			// so they hold only the user's edits.
			m_oAddedAliases = new ArrayList();
			m_oDeleteAliases = new ArrayList();
			m_oAddedTechPrefix = new ArrayList();
			m_oDeleteTechPrefix = new ArrayList();

			// The device pool combo is passed by ref and filled from the directory.
			DeviceFactory.loadDevicePoolCombo(((DServer)m_oServerNode.DS).Ldap, ref this.cbDevicePool);

			// Call priority gets items 0 to 7 with 4 selected, and presentation gets its three
			// fixed entries with Default selected.
			InitCallPriority();
			InitCIDShowType();
			CmDataFactory.loadPartitionAccessListCombo(((DServer)m_oServerNode.DS).Ldap, ref this.cbPartitionAccessList);
			CmDataFactory.loadInboundAccessRuleCombo(((DServer)m_oServerNode.DS).Ldap, ref this.cbInboundAccessRule);
			CmDataFactory.loadMaliciousCallFilterCombo(((DServer)m_oServerNode.DS).Ldap, ref this.cbMaliciousCallFilter);

			// Sets up the search box for phone-number searches. Its results arrive in
			// m_oFilterBox_OnFilterEvent.
			m_oFilterBox.InitFilter(m_oServerNode, weltedex.ui.search.FilterBox.SEARCH_PHONE_NUMBER);
			// The routing pattern and translation controls get the server node here. The modify
			// constructor later loads their stored values.
			m_oRoutingPatternList.SetServerNode(m_oServerNode);
			m_oTranslation.Init(m_oServerNode);

			// Set after InitializeComponent, so it replaces the designer title "H.323 Gatekeeper
			// Properties".
			this.Text = "Add a New H.323 Gatekeeper";

			// Enables or disables each "Edit" link for the default selections, because filling a
			// combo may leave no selection event raised.
			changedAllCombo();

			// The lists are empty at this point on add. On modify the same calls are made again
			// after loading.
			m_lvAliases.addedItems();
			m_lvTechPrefix.addedItems();
            lvGkServerList.addedItems();
            this.tbLocation.disableFlag();
		}

		/// <summary>
		/// Opens the dialog for an existing gatekeeper. The base constructor runs first and fills
		/// every combo with its defaults. This body then overwrites those defaults with the stored
		/// values and switches the dialog to modify mode.
		/// </summary>
		public GatekeeperPropertiesFrm(DeviceIntegratedListFrm frame, MenuNode oServerNode, string sPropertyPath) : this(frame, oServerNode)
		{
			try
			{
				// Switched first, so every later step and the save path see modify mode.
				m_oContentType = ContentType.ctModify;
                this.tbLocation.enableFlag();

				m_sDevicePath = sPropertyPath;
				// Returns a table from attribute name to CAttribute. Each block below checks
				// ContainsKey first, so a missing attribute keeps the default from the base
				// constructor.
				Hashtable oGateKeeperProps = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sDevicePath);
				if (oGateKeeperProps.ContainsKey("cn"))
				{
                    // Only the first value of cn is used. Keeping it lets IsValidate skip the
                    // duplicate-name check when the name is not edited.
                    m_tbDeviceName.Text = (string)((CAttribute)oGateKeeperProps["cn"]).getValues()[0];
                    this.m_sOldName = m_tbDeviceName.Text;
                }
				if (oGateKeeperProps.ContainsKey("description"))
				{
					m_tbDeviceDesc.Text = (string)((CAttribute)oGateKeeperProps["description"]).getValues()[0];
				}
				if (oGateKeeperProps.ContainsKey("cmatTerminalRef"))
				{
					// The device entry points to its terminal entry. Both terminal fields take
					// this DN, and the whole terminal block below reads from it.
					m_sTerminalDn = (string)((CAttribute)oGateKeeperProps["cmatTerminalRef"]).getValues()[0];
					m_sTerminalPath = m_sTerminalDn;
				}
				if (oGateKeeperProps.ContainsKey("apatDevicePoolId"))
				{
					// The id must be numeric, or int.Parse throws. An id that matches no combo
					// item leaves the default pool selected.
					int nDevicePoolId = int.Parse(((CAttribute)oGateKeeperProps["apatDevicePoolId"]).Value);
					for(int i = 0; i < this.cbDevicePool.Items.Count; i++)
					{
						ListObject devicePool = (ListObject)this.cbDevicePool.Items[i];
						if(devicePool.GetId() == nDevicePoolId)
						{
							this.cbDevicePool.SelectedIndex = i;
							break;
						}
					}
				}
				if (oGateKeeperProps.ContainsKey("apatLocationId"))
				{
					// The id is kept for saving and the location's name is shown.
					// Common.getLocationName finds the name for the id.
					string sLocationId = ((CAttribute)oGateKeeperProps["apatLocationId"]).Value;
					this.tbLocation.Text = Common.getLocationName(((DServer)m_oServerNode.DS).Ldap, sLocationId);
					this.m_sLocationId = sLocationId;
				}

				if (oGateKeeperProps.ContainsKey("cmatCallClassId"))
				{
					// cmatCallClassId holds the id of the partition access list shown in this
					// combo.
					int nPartitionAccessListId = int.Parse(((CAttribute)oGateKeeperProps["cmatCallClassId"]).Value);
					for(int i = 0; i < this.cbPartitionAccessList.Items.Count; i++)
					{
						ListObject partitionAccessList = (ListObject)this.cbPartitionAccessList.Items[i];
						if(partitionAccessList.GetId() == nPartitionAccessListId)
						{
							this.cbPartitionAccessList.SelectedIndex = i;
							break;
						}
					}
				}

				// The terminal entry is read from the reference found on the device entry. With no
				// cmatTerminalRef, m_sTerminalDn stays empty.
				Hashtable oGateKeeperTerminalProps = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sTerminalDn);
				// The tag is needed later for validation, for saving and for loading the routing
				// patterns.
				if (oGateKeeperTerminalProps.ContainsKey("cmatTag"))
					m_sTerminalCmatTag = ((CAttribute)oGateKeeperTerminalProps["cmatTag"]).Value;
				if (oGateKeeperTerminalProps.ContainsKey("cmatServerList"))
				{
					// Read as one value. The save path writes it back as a one-element multi-value
					// list.
					string sServerList = ((CAttribute)oGateKeeperTerminalProps["cmatServerList"]).Value;
					// cmatServerList holds entries separated by ';'. Each entry is a set of
					// '&'-joined key=value pairs, and the list order is the numbering shown. The
					// address shown is "ip.input", the text the user entered, not the expanded
					// "ip" field.
					string[] sServerArray = sServerList.Split(';');

					string sGkAddress = "";
					string sGkPort = "";
					string sID = "";
					string[] sValue = new string[3];

					// The list is rebuilt from scratch, so the stored order gives the numbers 1,
					// 2, 3 in the first column.
					lvGkServerList.Items.Clear();
					for(int i=0 ; i < sServerArray.Length ; i++)
					{
						CAttributeTokenizer oCAToken = new CAttributeTokenizer(sServerArray[i], "&");
                        sGkAddress = oCAToken.GetKeyByValue("ip.input", "=");
						sGkPort = oCAToken.GetKeyByValue("port", "=");
						sID = oCAToken.GetKeyByValue("id", "=");

						// Row numbers start at 1, so the entry at array index 0 shows as "1".
						sValue[0] = (i+1) + "";
						sValue[1] = sGkAddress;
						sValue[2] = sGkPort;			
						// Each row keeps the optional "id" in the item's Id field, and the save
						// path writes it back as "&id=".
						MnmItem item = new MnmItem(sValue, 0, null);
						item.Id = sID;
						this.lvGkServerList.Items.Add(item);
					}
				}

				if (oGateKeeperTerminalProps.ContainsKey("cmatProps"))
				{
					// cmatProps is one '&'-joined string of key=value pairs, the same format the
					// save path builds.
					string sProps = (string)((CAttribute)oGateKeeperTerminalProps["cmatProps"]).getValues()[0];
					CAttributeTokenizer oCAToken = new CAttributeTokenizer(sProps, "&");
					string sH323Id = oCAToken.GetKeyByValue("h323.id", "=");
					string sPassword = oCAToken.GetKeyByValue("h323.pass", "=");
					string sCallStartMode = oCAToken.GetKeyByValue("h323.start", "=");
					string sTunneling = oCAToken.GetKeyByValue("h245.tunnel", "=");
					string sKeepGkOnRRJ = oCAToken.GetKeyByValue("gk.rrj", "=");

					this.m_tbID.Text = sH323Id;
					this.m_tbPassword.Text = sPassword;
					// These copies are the baseline that IsChangeProperties compares the text
					// boxes with.
					this.m_sPrevID = m_tbID.Text;
					this.m_sPrevPassword = m_tbPassword.Text;

					// Any stored value other than TRUE, in any letter case, selects Disable. A
					// missing key reads as empty, which also selects Disable.
					if(sTunneling.ToUpper().CompareTo("TRUE".ToUpper()) == 0) this.m_cbTunneling.SelectedIndex = 0;
					else this.m_cbTunneling.SelectedIndex = 1;

					// An empty call start mode keeps the SlowStart default from
					// prvLoadComboBoxData.
					if(sCallStartMode.CompareTo("") != 0)
					{
						for(int i=0 ; i < this.m_cbCallStartMode.Items.Count ; i++)
						{
							ListObject oLevel = (ListObject)this.m_cbCallStartMode.Items[i];
							// Call start mode is stored as the numeric enum id. A value that is
							// not a number makes int.Parse throw, and the constructor then fails.
							if( oLevel.GetId() == int.Parse(sCallStartMode) )
							{
								this.m_cbCallStartMode.SelectedIndex = i;
								break;
							}
						}
					}
					// Case is ignored here. With no match the box stays unchecked, because the
					// designer leaves it unchecked.
					if (sKeepGkOnRRJ.ToUpper().CompareTo("TRUE") == 0)
					{
						ckKeepGkOnRRJ.Checked = true;
					}
				}
				if (oGateKeeperTerminalProps.ContainsKey("cmatTranslation"))
				{
					// The raw string is kept for the delete check at save time before it is
					// parsed.
					string sTransformPattern = ((CAttribute)oGateKeeperTerminalProps["cmatTranslation"]).Value;
					this.m_sOldTranslation = sTransformPattern;
					
					CAttributeTokenizer oCAToken = new CAttributeTokenizer(sTransformPattern, "&");
					string sCalling = "";
					string sCalled = "";
					int nCalling = -1;
					int nCalled = -1;

					sCalling = oCAToken.GetKeyByValue("calling", "=");
					// For example, "calling=3" gives nCalling 3, and nCalled stays -1 because
					// "called" is absent. Both values must be numeric, or int.Parse throws.
					if(sCalling.CompareTo("") != 0 ) nCalling = int.Parse(sCalling);

					sCalled = oCAToken.GetKeyByValue("called", "=");
					if(sCalled.CompareTo("") != 0 ) nCalled = int.Parse(sCalled);

					// The translation control receives -1 for any side that is not set, which
					// matches the control's designer default.
					m_oTranslation.CalledId = nCalled;
					m_oTranslation.CallingId = nCalling; 
				}
				if (oGateKeeperTerminalProps.ContainsKey("cmatRegAddressRef"))
				{
					// Each value is the DN of one address entry. Every DN is read on its own, so
					// each row costs one directory lookup.
					ArrayList oRegAddressList = ((CAttribute)oGateKeeperTerminalProps["cmatRegAddressRef"]).getValues();
					m_lvAliases.Items.Clear();

					string sCmatAddressRef = "";
					string sAddress = "";
					int nAddressType = 0;
					string sIvrServiceType = "";
					MnmItem oItem = null;
					ldap.CLdapEntry entry = null;

					for(int i=0 ; i<oRegAddressList.Count ; i++)
					{
						sCmatAddressRef = (string)oRegAddressList[i];
						sAddress = "";
						nAddressType = 0;
						sIvrServiceType = "";

						Hashtable oProps = ((DServer)m_oServerNode.DS).Ldap.getProperty(sCmatAddressRef);
						// An address that cannot be read is traced and skipped. The rest of the
						// list still loads.
						try
						{
							string sAddressString = "";
							if(oProps.ContainsKey("cmatConferenceT"))
							{
								// The conference attribute is checked first, so an entry that
								// holds both attributes is shown as a conference.
								nAddressType = (int)AddressType.atConference;
								sAddress = "Conference";
							}
							else if(oProps.ContainsKey("cmatAddressT"))
							{
								// cmatAddressT holds the numeric address type.
								// Common.GetAddressTypeString turns it into the Type column text.
								nAddressType = int.Parse(((CAttribute)oProps["cmatAddressT"]).Value);
								sAddress = Common.GetAddressTypeString(nAddressType);
							}
							if(oProps.ContainsKey("cmatIvrServiceName"))
							{
								sIvrServiceType = ((CAttribute)oProps["cmatIvrServiceName"]).Value;
							}
							if(oProps.ContainsKey("cmatAddressString"))
							{
								sAddressString = ((CAttribute)oProps["cmatAddressString"]).Value;
							}

							// Column 0 is the number and column 1 is the type label, the same
							// layout the search results use, so AddAlias can copy rows between the
							// lists.
							string[] items = new string[2];
							items[0] = sAddressString;
							items[1] = sAddress;

							// The entry's attributes are set from the properties just read. This
							// lets the properties menu open the right editor without another
							// lookup.
							entry = new ldap.CLdapEntry("dc=minetor,dc=com", Common.GetRdnText(sCmatAddressRef), sCmatAddressRef, ((int)PATH_TYPE.PATH_ADDRESSES));
							entry.m_oAttributes = oProps;
							oItem = new MnmItem(items, entry);
							// Type and Id hold the address type and the IVR service name.
							// miAddressProperties_Click uses them to choose an editor.
							oItem.Type = nAddressType;
							oItem.Id = sIvrServiceType;
							m_lvAliases.Items.Add(oItem);
						}
						catch(Exception ex)
						{
							System.Diagnostics.Trace.WriteLine(ex.ToString());
						}
					}
				}
				if (oGateKeeperTerminalProps.ContainsKey("cmatH323TechPrefix"))
				{
					// Each value of the multi-value attribute becomes one row.
					m_lvTechPrefix.Items.Clear();
					ArrayList oH323TechPrefixList = ((CAttribute)oGateKeeperTerminalProps["cmatH323TechPrefix"]).getValues();
					for(int i=0 ; i<oH323TechPrefixList.Count ; i++)
					{
						ListViewItem oItem = new ListViewItem((string)oH323TechPrefixList[i]);
						m_lvTechPrefix.Items.Add(oItem);
					}
				}
				if (oGateKeeperTerminalProps.ContainsKey("cmatIsEnable"))
				{
					// A missing cmatIsEnable counts as registered. Only the exact text "TRUE"
					// counts as registered when the attribute is present.
					if(((CAttribute)oGateKeeperTerminalProps["cmatIsEnable"]).Value.CompareTo("TRUE") == 0)
						m_cbEnable.Checked = true;
					else
						m_cbEnable.Checked = false;
				}
				else
					m_cbEnable.Checked = true;
				// This saved value drives both the change check and the decision, at save time, to
				// send "remove" to the call managers.
				m_bPrevEnable = m_cbEnable.Checked;


				// The routing pattern control loads its own rows, keyed by the terminal tag.
				this.m_oRoutingPatternList.LoadRoutingPatternList(m_sTerminalCmatTag);

				if ( oGateKeeperTerminalProps.ContainsKey("cmatIsUseRtpProxy") )
				{
					string sIsUseRtpProxy = ((CAttribute)oGateKeeperTerminalProps["cmatIsUseRtpProxy"]).Value;
					// Spaces are trimmed and case is ignored. A missing attribute leaves the box
					// unchecked, as the designer sets it.
					if ( sIsUseRtpProxy.Trim().ToUpper().CompareTo("TRUE") == 0 )
					{
						ckRtpProxyRequired.Checked = true;
					}
					else
					{
						ckRtpProxyRequired.Checked = false;
					}
				}

				if(oGateKeeperTerminalProps.ContainsKey("cmatNetDomainName"))
				{
					string sNetDomainName = ((CAttribute)oGateKeeperTerminalProps["cmatNetDomainName"]).Value;
					// Matched on the key of each domain item. With no match, the first domain
					// chosen by prvLoadComboBoxData stays selected.
					for(int i=0 ; i < this.cbNetworkDomain.Items.Count ; i++)
					{
						ListObject oNetDomain = (ListObject)this.cbNetworkDomain.Items[i];
						if( oNetDomain.GetKey().CompareTo(sNetDomainName) == 0 )
						{
							this.cbNetworkDomain.SelectedIndex = i;
							break;
						}
					}
				}
				if(oGateKeeperTerminalProps.ContainsKey("cmatRegCM"))
				{
					// Kept as loaded.
					this.m_sOldCmTerminalId = ((CAttribute)oGateKeeperTerminalProps["cmatRegCM"]).Value;
				}

				// External Device Flag(Load) 
				if(oGateKeeperTerminalProps.ContainsKey("cmatIsExtDev"))
				{
					string sExternalDevice = ((CAttribute)oGateKeeperTerminalProps["cmatIsExtDev"]).Value;

					// Only the exact text "TRUE" checks the box. When the attribute is missing the
					// box stays checked, because the designer checks it by default.
					if(sExternalDevice.CompareTo("TRUE") == 0)
						ckExternalDevice.Checked = true;
					else
						ckExternalDevice.Checked = false;
				}
				
				// Call Priority(Load)  
				if(oGateKeeperTerminalProps.ContainsKey("cmatCallPriority"))
				{
					string sCallPriority = ((CAttribute)oGateKeeperTerminalProps["cmatCallPriority"]).Value;
					// The priority is stored as the combo index, from 0 to 7. A stored number
					// outside that range makes the assignment throw.
					this.cbCallPriority.SelectedIndex = int.Parse(sCallPriority);
				}
                
				// Caller Presentation(Load)  
				if(oGateKeeperTerminalProps.ContainsKey("cmatCIDShowT"))
				{
					// The key of each presentation item is the numeric CIDSHOWTYPE value as a
					// string, so the stored text is compared with those strings.
					string sCIDShowType = ((CAttribute)oGateKeeperTerminalProps["cmatCIDShowT"]).Value;
					for(int i=0 ; i < this.cbPresentation.Items.Count ; i++)
					{
						ListObject oShowType = (ListObject)this.cbPresentation.Items[i];
						if( oShowType.GetKey().CompareTo(sCIDShowType) == 0 )
						{
							this.cbPresentation.SelectedIndex = i;
							break;
						}
					}
				}
				if(oGateKeeperTerminalProps.ContainsKey("cmatMyCID"))
				{
					this.tbCID.Text = ((CAttribute)oGateKeeperTerminalProps["cmatMyCID"]).Value;
				}

				if(oGateKeeperTerminalProps.ContainsKey("cmatIsMonFault"))
				{
					// Only the exact text "TRUE" counts. A missing attribute leaves the box
					// unchecked.
					string sIsMonFault = ((CAttribute)oGateKeeperTerminalProps["cmatIsMonFault"]).Value;

					if(sIsMonFault.CompareTo("TRUE") == 0)
						ckMonitoringSystemFault.Checked = true;
					else
						ckMonitoringSystemFault.Checked = false;
				}

                if(oGateKeeperTerminalProps.ContainsKey("cmatAccessRuleId"))
                {
                    // Same pattern as device pool: a numeric id is matched against the combo
                    // items, and no match keeps the default.
                    int nAccessRuleId = int.Parse(((CAttribute)oGateKeeperTerminalProps["cmatAccessRuleId"]).Value);
                    for(int i = 0; i < this.cbInboundAccessRule.Items.Count; i++)
                    {
                        ListObject accessRule = (ListObject)this.cbInboundAccessRule.Items[i];
                        if(accessRule.GetId() == nAccessRuleId)
                        {
                            this.cbInboundAccessRule.SelectedIndex = i;
                            break;
                        }
                    }
                }

                if(oGateKeeperTerminalProps.ContainsKey("cmatMaliciousCallFilterId"))
                {
                    int nMaliciousCallFilterId = int.Parse(((CAttribute)oGateKeeperTerminalProps["cmatMaliciousCallFilterId"]).Value);
                    for(int i = 0; i < this.cbMaliciousCallFilter.Items.Count; i++)
                    {
                        ListObject maliciousCallFilter = (ListObject)this.cbMaliciousCallFilter.Items[i];
                        if(maliciousCallFilter.GetId() == nMaliciousCallFilterId)
                        {
                            this.cbMaliciousCallFilter.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // The lists are sorted only after every row is loaded, so the first view is in
                // ascending number order.
                SortAddressListByAddress();
                // Both use the current sort state, which is still None here, so the sort is
                // ascending on the number column.
                SortAliasListByAddress();
            }
			catch(Exception ex)
			{
				throw ex;
			}

			// The "Edit" links are enabled again here, because the selections loaded above may
			// have changed them.
			changedAllCombo();

			// addedItems() is called after loading. This makes the loaded rows the starting point
			// for tracking new and removed items.
			m_lvAliases.addedItems();
			// Tech prefixes and the server list get the same baseline as the aliases, so later
			// adds and removes are measured from the loaded rows.
			m_lvTechPrefix.addedItems();
            lvGkServerList.addedItems();
            this.tbLocation.disableFlag();
        }


		/// <summary>
		///Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the designer components. The base class is called in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

#region Windows Form Designer generated code
		/// <summary>
		/// Designer-generated layout. Besides sizes and positions, it wires every event handler
		/// used below, such as btnOk_Click, the list mouse and column handlers, and the combo
		/// selection handlers.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_rbRange = new weltedex.share.control.CRadioButton();
            this.m_rbSingle = new weltedex.share.control.CRadioButton();
            this.m_tabGateKeeperProperties = new System.Windows.Forms.TabControl();
            this.m_tabGatekeeper = new System.Windows.Forms.TabPage();
            this.ckMonitoringSystemFault = new weltedex.share.control.CCheckBox();
            this.ckRtpProxyRequired = new weltedex.share.control.CCheckBox();
            this.ckKeepGkOnRRJ = new weltedex.share.control.CCheckBox();
            this.llLocation = new System.Windows.Forms.LinkLabel();
            this.llDevicePool = new System.Windows.Forms.LinkLabel();
            this.lbLocation = new System.Windows.Forms.Label();
            this.cbDevicePool = new weltedex.share.control.CComboBox();
            this.lbDevicePool = new System.Windows.Forms.Label();
            this.cbNetworkDomain = new weltedex.share.control.CComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.gbServerList = new System.Windows.Forms.GroupBox();
            this.btnGkDelete = new RibbonStyle.RibbonMenuButton();
            this.btnGkAdd = new RibbonStyle.RibbonMenuButton();
            this.btnDown = new RibbonStyle.RibbonMenuButton();
            this.btnUp = new RibbonStyle.RibbonMenuButton();
            this.lvGkServerList = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chAddress = new System.Windows.Forms.ColumnHeader();
            this.chGkPort = new System.Windows.Forms.ColumnHeader();
            this.cmServerList = new System.Windows.Forms.ContextMenu();
            this.miAddServer = new System.Windows.Forms.MenuItem();
            this.miRemoveServer = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.m_cbEnable = new weltedex.share.control.CCheckBox();
            this.m_tbPassword = new weltedex.share.control.CTextBox();
            this.tbLocation = new weltedex.share.control.CTextBox();
            this.m_tbID = new weltedex.share.control.CTextBox();
            this.m_cbCallStartMode = new weltedex.share.control.CComboBox();
            this.m_cbTunneling = new weltedex.share.control.CComboBox();
            this.m_lbPassword = new System.Windows.Forms.Label();
            this.m_lbID = new System.Windows.Forms.Label();
            this.m_lbCallStartMode = new System.Windows.Forms.Label();
            this.m_lbTunneling = new System.Windows.Forms.Label();
            this.m_tbDeviceDesc = new weltedex.share.control.CTextBox();
            this.m_tbDeviceName = new weltedex.share.control.CTextBox();
            this.m_lbDesc = new System.Windows.Forms.Label();
            this.m_lbName = new System.Windows.Forms.Label();
            this.m_tabAddress = new System.Windows.Forms.TabPage();
            this.pnlPhoneNumberCenter = new System.Windows.Forms.Panel();
            this.btnAdd = new RibbonStyle.RibbonMenuButton();
            this.btnDelete = new RibbonStyle.RibbonMenuButton();
            this.label1 = new System.Windows.Forms.Label();
            this.m_lvAddresses = new weltedex.share.control.CListView();
            this.m_ColAddress = new System.Windows.Forms.ColumnHeader();
            this.m_ColAddressT = new System.Windows.Forms.ColumnHeader();
            this.cmAddress = new System.Windows.Forms.ContextMenu();
            this.miAddressProperties = new System.Windows.Forms.MenuItem();
            this.label5 = new System.Windows.Forms.Label();
            this.m_lvAliases = new weltedex.share.control.CListView();
            this.m_ColAlias = new System.Windows.Forms.ColumnHeader();
            this.m_ColAliasT = new System.Windows.Forms.ColumnHeader();
            this.m_GroupTechPrefix = new System.Windows.Forms.GroupBox();
            this.m_lbPrefix = new System.Windows.Forms.Label();
            this.m_btnPrefixDelete = new System.Windows.Forms.Button();
            this.m_btnPrefixAdd = new System.Windows.Forms.Button();
            this.m_tbPrefix = new weltedex.share.control.CTextBox();
            this.m_lvTechPrefix = new weltedex.share.control.CListView();
            this.m_ColTechPrefix = new System.Windows.Forms.ColumnHeader();
            this.pnlPhoneNumberTop = new System.Windows.Forms.Panel();
            this.m_oFilterBox = new weltedex.ui.search.FilterBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tpRoutingPattern = new System.Windows.Forms.TabPage();
            this.m_oRoutingPatternList = new weltedex.ui.component.SetRoutingPatternList();
            this.tpOptions = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbPresentation = new System.Windows.Forms.Label();
            this.cbPresentation = new weltedex.share.control.CComboBox();
            this.lbCID = new System.Windows.Forms.Label();
            this.tbCID = new weltedex.share.control.CTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.llInboundAccessRule = new System.Windows.Forms.LinkLabel();
            this.cbInboundAccessRule = new weltedex.share.control.CComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.m_oTranslation = new weltedex.ui.component.SetTranslation();
            this.llPartitionAccessList = new System.Windows.Forms.LinkLabel();
            this.cbPartitionAccessList = new weltedex.share.control.CComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbCallPriority = new weltedex.share.control.CComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ckExternalDevice = new weltedex.share.control.CCheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.llMaliciousCallFilter = new System.Windows.Forms.LinkLabel();
            this.cbMaliciousCallFilter = new weltedex.share.control.CComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.m_tabGateKeeperProperties.SuspendLayout();
            this.m_tabGatekeeper.SuspendLayout();
            this.gbServerList.SuspendLayout();
            this.m_tabAddress.SuspendLayout();
            this.pnlPhoneNumberCenter.SuspendLayout();
            this.m_GroupTechPrefix.SuspendLayout();
            this.pnlPhoneNumberTop.SuspendLayout();
            this.tpRoutingPattern.SuspendLayout();
            this.tpOptions.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_rbRange
            // 
            this.m_rbRange.Location = new System.Drawing.Point(120, 16);
            this.m_rbRange.Name = "m_rbRange";
            this.m_rbRange.Size = new System.Drawing.Size(80, 24);
            this.m_rbRange.TabIndex = 2;
            this.m_rbRange.Text = "Range";
            // 
            // m_rbSingle
            // 
            this.m_rbSingle.Checked = true;
            this.m_rbSingle.Location = new System.Drawing.Point(24, 16);
            this.m_rbSingle.Name = "m_rbSingle";
            this.m_rbSingle.Size = new System.Drawing.Size(96, 24);
            this.m_rbSingle.TabIndex = 1;
            this.m_rbSingle.TabStop = true;
            this.m_rbSingle.Text = "Single";
            // 
            // m_tabGateKeeperProperties
            // 
            this.m_tabGateKeeperProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tabGateKeeperProperties.Controls.Add(this.m_tabGatekeeper);
            this.m_tabGateKeeperProperties.Controls.Add(this.m_tabAddress);
            this.m_tabGateKeeperProperties.Controls.Add(this.tpRoutingPattern);
            this.m_tabGateKeeperProperties.Controls.Add(this.tpOptions);
            this.m_tabGateKeeperProperties.ItemSize = new System.Drawing.Size(200, 20);
            this.m_tabGateKeeperProperties.Location = new System.Drawing.Point(8, 8);
            this.m_tabGateKeeperProperties.Name = "m_tabGateKeeperProperties";
            this.m_tabGateKeeperProperties.SelectedIndex = 0;
            this.m_tabGateKeeperProperties.Size = new System.Drawing.Size(542, 448);
            this.m_tabGateKeeperProperties.TabIndex = 18;
            // 
            // m_tabGatekeeper
            // 
            this.m_tabGatekeeper.Controls.Add(this.ckMonitoringSystemFault);
            this.m_tabGatekeeper.Controls.Add(this.ckRtpProxyRequired);
            this.m_tabGatekeeper.Controls.Add(this.ckKeepGkOnRRJ);
            this.m_tabGatekeeper.Controls.Add(this.llLocation);
            this.m_tabGatekeeper.Controls.Add(this.llDevicePool);
            this.m_tabGatekeeper.Controls.Add(this.lbLocation);
            this.m_tabGatekeeper.Controls.Add(this.cbDevicePool);
            this.m_tabGatekeeper.Controls.Add(this.lbDevicePool);
            this.m_tabGatekeeper.Controls.Add(this.cbNetworkDomain);
            this.m_tabGatekeeper.Controls.Add(this.label2);
            this.m_tabGatekeeper.Controls.Add(this.gbServerList);
            this.m_tabGatekeeper.Controls.Add(this.m_cbEnable);
            this.m_tabGatekeeper.Controls.Add(this.m_tbPassword);
            this.m_tabGatekeeper.Controls.Add(this.tbLocation);
            this.m_tabGatekeeper.Controls.Add(this.m_tbID);
            this.m_tabGatekeeper.Controls.Add(this.m_cbCallStartMode);
            this.m_tabGatekeeper.Controls.Add(this.m_cbTunneling);
            this.m_tabGatekeeper.Controls.Add(this.m_lbPassword);
            this.m_tabGatekeeper.Controls.Add(this.m_lbID);
            this.m_tabGatekeeper.Controls.Add(this.m_lbCallStartMode);
            this.m_tabGatekeeper.Controls.Add(this.m_lbTunneling);
            this.m_tabGatekeeper.Controls.Add(this.m_tbDeviceDesc);
            this.m_tabGatekeeper.Controls.Add(this.m_tbDeviceName);
            this.m_tabGatekeeper.Controls.Add(this.m_lbDesc);
            this.m_tabGatekeeper.Controls.Add(this.m_lbName);
            this.m_tabGatekeeper.Location = new System.Drawing.Point(4, 24);
            this.m_tabGatekeeper.Name = "m_tabGatekeeper";
            this.m_tabGatekeeper.Size = new System.Drawing.Size(534, 401);
            this.m_tabGatekeeper.TabIndex = 0;
            this.m_tabGatekeeper.Text = "General";
            // 
            // ckMonitoringSystemFault
            // 
            this.ckMonitoringSystemFault.Location = new System.Drawing.Point(16, 328);
            this.ckMonitoringSystemFault.Name = "ckMonitoringSystemFault";
            this.ckMonitoringSystemFault.Size = new System.Drawing.Size(232, 24);
            this.ckMonitoringSystemFault.TabIndex = 23;
            this.ckMonitoringSystemFault.Text = "Set System Fault at Operation Fail";
            // 
            // ckRtpProxyRequired
            // 
            this.ckRtpProxyRequired.Location = new System.Drawing.Point(16, 304);
            this.ckRtpProxyRequired.Name = "ckRtpProxyRequired";
            this.ckRtpProxyRequired.Size = new System.Drawing.Size(152, 24);
            this.ckRtpProxyRequired.TabIndex = 22;
            this.ckRtpProxyRequired.Text = "RTP Proxy Required";
            // 
            // ckKeepGkOnRRJ
            // 
            this.ckKeepGkOnRRJ.Location = new System.Drawing.Point(16, 280);
            this.ckKeepGkOnRRJ.Name = "ckKeepGkOnRRJ";
            this.ckKeepGkOnRRJ.Size = new System.Drawing.Size(136, 24);
            this.ckKeepGkOnRRJ.TabIndex = 21;
            this.ckKeepGkOnRRJ.Text = "Keep GK on RRJ";
            // 
            // llLocation
            // 
            this.llLocation.AutoSize = true;
            this.llLocation.Location = new System.Drawing.Point(231, 108);
            this.llLocation.Name = "llLocation";
            this.llLocation.Size = new System.Drawing.Size(37, 13);
            this.llLocation.TabIndex = 52;
            this.llLocation.TabStop = true;
            this.llLocation.Text = "Select";
            this.llLocation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llLocation_LinkClicked);
            // 
            // llDevicePool
            // 
            this.llDevicePool.AutoSize = true;
            this.llDevicePool.Location = new System.Drawing.Point(232, 86);
            this.llDevicePool.Name = "llDevicePool";
            this.llDevicePool.Size = new System.Drawing.Size(25, 13);
            this.llDevicePool.TabIndex = 51;
            this.llDevicePool.TabStop = true;
            this.llDevicePool.Text = "Edit";
            this.llDevicePool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDevicePool_LinkClicked);
            // 
            // lbLocation
            // 
            this.lbLocation.AutoSize = true;
            this.lbLocation.Location = new System.Drawing.Point(16, 109);
            this.lbLocation.Name = "lbLocation";
            this.lbLocation.Size = new System.Drawing.Size(48, 13);
            this.lbLocation.TabIndex = 42;
            this.lbLocation.Text = "Location";
            // 
            // cbDevicePool
            // 
            this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevicePool.Location = new System.Drawing.Point(128, 80);
            this.cbDevicePool.Name = "cbDevicePool";
            this.cbDevicePool.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDevicePool.Size = new System.Drawing.Size(104, 21);
            this.cbDevicePool.TabIndex = 2;
            this.cbDevicePool.SelectedIndexChanged += new System.EventHandler(this.cbDevicePool_SelectedIndexChanged);
            // 
            // lbDevicePool
            // 
            this.lbDevicePool.AutoSize = true;
            this.lbDevicePool.Location = new System.Drawing.Point(16, 85);
            this.lbDevicePool.Name = "lbDevicePool";
            this.lbDevicePool.Size = new System.Drawing.Size(65, 13);
            this.lbDevicePool.TabIndex = 39;
            this.lbDevicePool.Text = "Device Pool";
            // 
            // cbNetworkDomain
            // 
            this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetworkDomain.ItemHeight = 13;
            this.cbNetworkDomain.Location = new System.Drawing.Point(128, 128);
            this.cbNetworkDomain.Name = "cbNetworkDomain";
            this.cbNetworkDomain.Size = new System.Drawing.Size(128, 21);
            this.cbNetworkDomain.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 133);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 14);
            this.label2.TabIndex = 35;
            this.label2.Text = "Network Domain";
            // 
            // gbServerList
            // 
            this.gbServerList.Controls.Add(this.btnGkDelete);
            this.gbServerList.Controls.Add(this.btnGkAdd);
            this.gbServerList.Controls.Add(this.btnDown);
            this.gbServerList.Controls.Add(this.btnUp);
            this.gbServerList.Controls.Add(this.lvGkServerList);
            this.gbServerList.Location = new System.Drawing.Point(272, 80);
            this.gbServerList.Name = "gbServerList";
            this.gbServerList.Size = new System.Drawing.Size(240, 184);
            this.gbServerList.TabIndex = 20;
            this.gbServerList.TabStop = false;
            this.gbServerList.Text = "H.323 Gatekeeper List";
            // 
            // btnGkDelete
            // 
            this.btnGkDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGkDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnGkDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnGkDelete.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
            this.btnGkDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
            this.btnGkDelete.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
            this.btnGkDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
            this.btnGkDelete.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
            this.btnGkDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
            this.btnGkDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGkDelete.FadingSpeed = 20;
            this.btnGkDelete.FlatAppearance.BorderSize = 0;
            this.btnGkDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGkDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGkDelete.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnGkDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnGkDelete.Image = Properties.Resources.gtk_remove;
            this.btnGkDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.btnGkDelete.ImageOffset = 2;
            this.btnGkDelete.IsPressed = false;
            this.btnGkDelete.KeepPress = false;
            this.btnGkDelete.Location = new System.Drawing.Point(202, 153);
            this.btnGkDelete.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnGkDelete.MenuPos = new System.Drawing.Point(0, 0);
            this.btnGkDelete.Name = "btnGkDelete";
            this.btnGkDelete.Radius = 8;
            this.btnGkDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnGkDelete.Size = new System.Drawing.Size(22, 22);
            this.btnGkDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnGkDelete.SplitDistance = 0;
            this.btnGkDelete.TabIndex = 38;
            this.btnGkDelete.Title = "";
            this.btnGkDelete.UseVisualStyleBackColor = true;
            this.btnGkDelete.Click += new System.EventHandler(this.miRemoveServer_Click);
            // 
            // btnGkAdd
            // 
            this.btnGkAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGkAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnGkAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnGkAdd.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
            this.btnGkAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
            this.btnGkAdd.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
            this.btnGkAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
            this.btnGkAdd.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
            this.btnGkAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
            this.btnGkAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGkAdd.FadingSpeed = 20;
            this.btnGkAdd.FlatAppearance.BorderSize = 0;
            this.btnGkAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGkAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGkAdd.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnGkAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnGkAdd.Image = Properties.Resources.add;
            this.btnGkAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.btnGkAdd.ImageOffset = 2;
            this.btnGkAdd.IsPressed = false;
            this.btnGkAdd.KeepPress = false;
            this.btnGkAdd.Location = new System.Drawing.Point(177, 153);
            this.btnGkAdd.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnGkAdd.MenuPos = new System.Drawing.Point(0, 0);
            this.btnGkAdd.Name = "btnGkAdd";
            this.btnGkAdd.Radius = 8;
            this.btnGkAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnGkAdd.Size = new System.Drawing.Size(22, 22);
            this.btnGkAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnGkAdd.SplitDistance = 0;
            this.btnGkAdd.TabIndex = 39;
            this.btnGkAdd.Title = "";
            this.btnGkAdd.UseVisualStyleBackColor = true;
            this.btnGkAdd.Click += new System.EventHandler(this.miAddServer_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
            this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
            this.btnDown.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
            this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
            this.btnDown.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
            this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
            this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDown.FadingSpeed = 20;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnDown.Image = Properties.Resources.down;
            this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.btnDown.ImageOffset = 2;
            this.btnDown.IsPressed = false;
            this.btnDown.KeepPress = false;
            this.btnDown.Location = new System.Drawing.Point(202, 13);
            this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
            this.btnDown.Name = "btnDown";
            this.btnDown.Radius = 8;
            this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnDown.Size = new System.Drawing.Size(22, 22);
            this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnDown.SplitDistance = 0;
            this.btnDown.TabIndex = 37;
            this.btnDown.Title = "";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
            this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
            this.btnUp.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
            this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
            this.btnUp.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
            this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
            this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUp.FadingSpeed = 20;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnUp.Image = Properties.Resources.go_up;
            this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.btnUp.ImageOffset = 2;
            this.btnUp.IsPressed = false;
            this.btnUp.KeepPress = false;
            this.btnUp.Location = new System.Drawing.Point(178, 13);
            this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Radius = 8;
            this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnUp.Size = new System.Drawing.Size(22, 22);
            this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnUp.SplitDistance = 0;
            this.btnUp.TabIndex = 36;
            this.btnUp.Title = "";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // lvGkServerList
            // 
            this.lvGkServerList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvGkServerList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chAddress,
            this.chGkPort});
            this.lvGkServerList.ContextMenu = this.cmServerList;
            this.lvGkServerList.FullRowSelect = true;
            this.lvGkServerList.GridLines = true;
            this.lvGkServerList.IsSubItemNotChanged = false;
            this.lvGkServerList.Location = new System.Drawing.Point(16, 38);
            this.lvGkServerList.Name = "lvGkServerList";
            this.lvGkServerList.Size = new System.Drawing.Size(208, 112);
            this.lvGkServerList.TabIndex = 0;
            this.lvGkServerList.UseCompatibleStateImageBehavior = false;
            this.lvGkServerList.View = System.Windows.Forms.View.Details;
            this.lvGkServerList.DoubleClick += new System.EventHandler(this.miProperties_Click);
            this.lvGkServerList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvGkServerList_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chAddress
            // 
            this.chAddress.Text = "Address";
            this.chAddress.Width = 95;
            // 
            // chGkPort
            // 
            this.chGkPort.Text = "Port";
            this.chGkPort.Width = 50;
            // 
            // cmServerList
            // 
            this.cmServerList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddServer,
            this.miRemoveServer,
            this.menuItem3,
            this.miProperties});
            // 
            // miAddServer
            // 
            this.miAddServer.Index = 0;
            this.miAddServer.Text = "Add Server";
            this.miAddServer.Click += new System.EventHandler(this.miAddServer_Click);
            // 
            // miRemoveServer
            // 
            this.miRemoveServer.Index = 1;
            this.miRemoveServer.Text = "Remove Server";
            this.miRemoveServer.Click += new System.EventHandler(this.miRemoveServer_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // miProperties
            // 
            this.miProperties.Index = 3;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // m_cbEnable
            // 
            this.m_cbEnable.Checked = true;
            this.m_cbEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbEnable.Location = new System.Drawing.Point(16, 352);
            this.m_cbEnable.Name = "m_cbEnable";
            this.m_cbEnable.Size = new System.Drawing.Size(112, 24);
            this.m_cbEnable.TabIndex = 24;
            this.m_cbEnable.Text = "Register";
            // 
            // m_tbPassword
            // 
            this.m_tbPassword.Location = new System.Drawing.Point(128, 240);
            this.m_tbPassword.Name = "m_tbPassword";
            this.m_tbPassword.PasswordChar = '*';
            this.m_tbPassword.Size = new System.Drawing.Size(128, 20);
            this.m_tbPassword.TabIndex = 8;
            // 
            // tbLocation
            // 
            this.tbLocation.Location = new System.Drawing.Point(128, 103);
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.ReadOnly = true;
            this.tbLocation.Size = new System.Drawing.Size(104, 20);
            this.tbLocation.TabIndex = 7;
            this.tbLocation.Text = "N/A";
            // 
            // m_tbID
            // 
            this.m_tbID.Location = new System.Drawing.Point(128, 216);
            this.m_tbID.Name = "m_tbID";
            this.m_tbID.Size = new System.Drawing.Size(128, 20);
            this.m_tbID.TabIndex = 7;
            // 
            // m_cbCallStartMode
            // 
            this.m_cbCallStartMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbCallStartMode.ItemHeight = 13;
            this.m_cbCallStartMode.Location = new System.Drawing.Point(128, 168);
            this.m_cbCallStartMode.Name = "m_cbCallStartMode";
            this.m_cbCallStartMode.Size = new System.Drawing.Size(128, 21);
            this.m_cbCallStartMode.TabIndex = 5;
            // 
            // m_cbTunneling
            // 
            this.m_cbTunneling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbTunneling.ItemHeight = 13;
            this.m_cbTunneling.Location = new System.Drawing.Point(128, 192);
            this.m_cbTunneling.Name = "m_cbTunneling";
            this.m_cbTunneling.Size = new System.Drawing.Size(128, 21);
            this.m_cbTunneling.TabIndex = 6;
            // 
            // m_lbPassword
            // 
            this.m_lbPassword.Location = new System.Drawing.Point(16, 248);
            this.m_lbPassword.Name = "m_lbPassword";
            this.m_lbPassword.Size = new System.Drawing.Size(104, 14);
            this.m_lbPassword.TabIndex = 22;
            this.m_lbPassword.Text = "H.323 Password";
            // 
            // m_lbID
            // 
            this.m_lbID.Location = new System.Drawing.Point(16, 224);
            this.m_lbID.Name = "m_lbID";
            this.m_lbID.Size = new System.Drawing.Size(64, 14);
            this.m_lbID.TabIndex = 21;
            this.m_lbID.Text = "H.323 ID";
            // 
            // m_lbCallStartMode
            // 
            this.m_lbCallStartMode.Location = new System.Drawing.Point(16, 173);
            this.m_lbCallStartMode.Name = "m_lbCallStartMode";
            this.m_lbCallStartMode.Size = new System.Drawing.Size(104, 14);
            this.m_lbCallStartMode.TabIndex = 20;
            this.m_lbCallStartMode.Text = "Call Start Mode";
            // 
            // m_lbTunneling
            // 
            this.m_lbTunneling.Location = new System.Drawing.Point(16, 197);
            this.m_lbTunneling.Name = "m_lbTunneling";
            this.m_lbTunneling.Size = new System.Drawing.Size(104, 14);
            this.m_lbTunneling.TabIndex = 19;
            this.m_lbTunneling.Text = "H.245 Tunneling";
            // 
            // m_tbDeviceDesc
            // 
            this.m_tbDeviceDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbDeviceDesc.Location = new System.Drawing.Point(128, 44);
            this.m_tbDeviceDesc.Name = "m_tbDeviceDesc";
            this.m_tbDeviceDesc.Size = new System.Drawing.Size(384, 20);
            this.m_tbDeviceDesc.TabIndex = 1;
            // 
            // m_tbDeviceName
            // 
            this.m_tbDeviceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbDeviceName.Location = new System.Drawing.Point(128, 20);
            this.m_tbDeviceName.Name = "m_tbDeviceName";
            this.m_tbDeviceName.Size = new System.Drawing.Size(384, 20);
            this.m_tbDeviceName.TabIndex = 0;
            // 
            // m_lbDesc
            // 
            this.m_lbDesc.Location = new System.Drawing.Point(16, 48);
            this.m_lbDesc.Name = "m_lbDesc";
            this.m_lbDesc.Size = new System.Drawing.Size(72, 24);
            this.m_lbDesc.TabIndex = 2;
            this.m_lbDesc.Text = "Description";
            // 
            // m_lbName
            // 
            this.m_lbName.Location = new System.Drawing.Point(16, 24);
            this.m_lbName.Name = "m_lbName";
            this.m_lbName.Size = new System.Drawing.Size(128, 24);
            this.m_lbName.TabIndex = 0;
            this.m_lbName.Text = "Gatekeeper Name";
            // 
            // m_tabAddress
            // 
            this.m_tabAddress.Controls.Add(this.pnlPhoneNumberCenter);
            this.m_tabAddress.Controls.Add(this.pnlPhoneNumberTop);
            this.m_tabAddress.Controls.Add(this.label11);
            this.m_tabAddress.Controls.Add(this.label10);
            this.m_tabAddress.Location = new System.Drawing.Point(4, 24);
            this.m_tabAddress.Name = "m_tabAddress";
            this.m_tabAddress.Size = new System.Drawing.Size(534, 401);
            this.m_tabAddress.TabIndex = 1;
            this.m_tabAddress.Text = "Phone Number";
            this.m_tabAddress.Visible = false;
            // 
            // pnlPhoneNumberCenter
            // 
            this.pnlPhoneNumberCenter.Controls.Add(this.btnAdd);
            this.pnlPhoneNumberCenter.Controls.Add(this.btnDelete);
            this.pnlPhoneNumberCenter.Controls.Add(this.label1);
            this.pnlPhoneNumberCenter.Controls.Add(this.m_lvAddresses);
            this.pnlPhoneNumberCenter.Controls.Add(this.label5);
            this.pnlPhoneNumberCenter.Controls.Add(this.m_lvAliases);
            this.pnlPhoneNumberCenter.Controls.Add(this.m_GroupTechPrefix);
            this.pnlPhoneNumberCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPhoneNumberCenter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pnlPhoneNumberCenter.Location = new System.Drawing.Point(0, 92);
            this.pnlPhoneNumberCenter.Name = "pnlPhoneNumberCenter";
            this.pnlPhoneNumberCenter.Size = new System.Drawing.Size(534, 309);
            this.pnlPhoneNumberCenter.TabIndex = 19;
            // 
            // btnAdd
            // 
            this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
            this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
            this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
            this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
            this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
            this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.FadingSpeed = 20;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnAdd.Image = Properties.Resources.forward;
            this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.btnAdd.ImageOffset = 2;
            this.btnAdd.IsPressed = false;
            this.btnAdd.KeepPress = false;
            this.btnAdd.Location = new System.Drawing.Point(239, 80);
            this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Radius = 8;
            this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnAdd.Size = new System.Drawing.Size(22, 22);
            this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnAdd.SplitDistance = 0;
            this.btnAdd.TabIndex = 35;
            this.btnAdd.Title = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
            this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
            this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
            this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
            this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
            this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
            this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete.FadingSpeed = 20;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnDelete.Image = Properties.Resources.back;
            this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.btnDelete.ImageOffset = 2;
            this.btnDelete.IsPressed = false;
            this.btnDelete.KeepPress = false;
            this.btnDelete.Location = new System.Drawing.Point(239, 103);
            this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Radius = 8;
            this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnDelete.Size = new System.Drawing.Size(22, 22);
            this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnDelete.SplitDistance = 0;
            this.btnDelete.TabIndex = 34;
            this.btnDelete.Title = "";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(264, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(256, 16);
            this.label1.TabIndex = 21;
            this.label1.Text = "Address List to Register";
            // 
            // m_lvAddresses
            // 
            this.m_lvAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lvAddresses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColAddress,
            this.m_ColAddressT});
            this.m_lvAddresses.ContextMenu = this.cmAddress;
            this.m_lvAddresses.FullRowSelect = true;
            this.m_lvAddresses.GridLines = true;
            this.m_lvAddresses.HideSelection = false;
            this.m_lvAddresses.IsSubItemNotChanged = false;
            this.m_lvAddresses.Location = new System.Drawing.Point(12, 36);
            this.m_lvAddresses.Name = "m_lvAddresses";
            this.m_lvAddresses.Size = new System.Drawing.Size(224, 139);
            this.m_lvAddresses.TabIndex = 14;
            this.m_lvAddresses.UseCompatibleStateImageBehavior = false;
            this.m_lvAddresses.View = System.Windows.Forms.View.Details;
            this.m_lvAddresses.DoubleClick += new System.EventHandler(this.m_lvAddresses_DoubleClick);
            this.m_lvAddresses.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvAddresses_ColumnClick);
            this.m_lvAddresses.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvAddresses_MouseDown);
            // 
            // m_ColAddress
            // 
            this.m_ColAddress.Text = "Number";
            this.m_ColAddress.Width = 80;
            // 
            // m_ColAddressT
            // 
            this.m_ColAddressT.Text = "Type";
            this.m_ColAddressT.Width = 100;
            // 
            // cmAddress
            // 
            this.cmAddress.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddressProperties});
            // 
            // miAddressProperties
            // 
            this.miAddressProperties.Index = 0;
            this.miAddressProperties.Text = "Properties";
            this.miAddressProperties.Click += new System.EventHandler(this.miAddressProperties_Click);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(12, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(224, 16);
            this.label5.TabIndex = 20;
            this.label5.Text = "Address List";
            // 
            // m_lvAliases
            // 
            this.m_lvAliases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvAliases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColAlias,
            this.m_ColAliasT});
            this.m_lvAliases.ContextMenu = this.cmAddress;
            this.m_lvAliases.FullRowSelect = true;
            this.m_lvAliases.GridLines = true;
            this.m_lvAliases.IsSubItemNotChanged = false;
            this.m_lvAliases.Location = new System.Drawing.Point(264, 36);
            this.m_lvAliases.Name = "m_lvAliases";
            this.m_lvAliases.Size = new System.Drawing.Size(256, 139);
            this.m_lvAliases.TabIndex = 15;
            this.m_lvAliases.UseCompatibleStateImageBehavior = false;
            this.m_lvAliases.View = System.Windows.Forms.View.Details;
            this.m_lvAliases.DoubleClick += new System.EventHandler(this.m_lvAliases_DoubleClick);
            this.m_lvAliases.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvAliases_ColumnClick);
            this.m_lvAliases.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvAddresses_MouseDown);
            // 
            // m_ColAlias
            // 
            this.m_ColAlias.Text = "Number";
            this.m_ColAlias.Width = 80;
            // 
            // m_ColAliasT
            // 
            this.m_ColAliasT.Text = "Type";
            this.m_ColAliasT.Width = 100;
            // 
            // m_GroupTechPrefix
            // 
            this.m_GroupTechPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_GroupTechPrefix.Controls.Add(this.m_lbPrefix);
            this.m_GroupTechPrefix.Controls.Add(this.m_btnPrefixDelete);
            this.m_GroupTechPrefix.Controls.Add(this.m_btnPrefixAdd);
            this.m_GroupTechPrefix.Controls.Add(this.m_tbPrefix);
            this.m_GroupTechPrefix.Controls.Add(this.m_lvTechPrefix);
            this.m_GroupTechPrefix.Location = new System.Drawing.Point(12, 191);
            this.m_GroupTechPrefix.Name = "m_GroupTechPrefix";
            this.m_GroupTechPrefix.Size = new System.Drawing.Size(508, 106);
            this.m_GroupTechPrefix.TabIndex = 17;
            this.m_GroupTechPrefix.TabStop = false;
            this.m_GroupTechPrefix.Text = "Tech Prefix";
            // 
            // m_lbPrefix
            // 
            this.m_lbPrefix.Location = new System.Drawing.Point(16, 32);
            this.m_lbPrefix.Name = "m_lbPrefix";
            this.m_lbPrefix.Size = new System.Drawing.Size(44, 20);
            this.m_lbPrefix.TabIndex = 4;
            this.m_lbPrefix.Text = "Prefix";
            // 
            // m_btnPrefixDelete
            // 
            this.m_btnPrefixDelete.Enabled = false;
            this.m_btnPrefixDelete.Location = new System.Drawing.Point(128, 64);
            this.m_btnPrefixDelete.Name = "m_btnPrefixDelete";
            this.m_btnPrefixDelete.Size = new System.Drawing.Size(68, 24);
            this.m_btnPrefixDelete.TabIndex = 3;
            this.m_btnPrefixDelete.Text = "Delete";
            this.m_btnPrefixDelete.Click += new System.EventHandler(this.m_btnPrefixDelete_Click);
            // 
            // m_btnPrefixAdd
            // 
            this.m_btnPrefixAdd.Location = new System.Drawing.Point(56, 64);
            this.m_btnPrefixAdd.Name = "m_btnPrefixAdd";
            this.m_btnPrefixAdd.Size = new System.Drawing.Size(68, 24);
            this.m_btnPrefixAdd.TabIndex = 2;
            this.m_btnPrefixAdd.Text = "Add";
            this.m_btnPrefixAdd.Click += new System.EventHandler(this.m_btnPrefixAdd_Click);
            // 
            // m_tbPrefix
            // 
            this.m_tbPrefix.Location = new System.Drawing.Point(64, 27);
            this.m_tbPrefix.Name = "m_tbPrefix";
            this.m_tbPrefix.Size = new System.Drawing.Size(160, 20);
            this.m_tbPrefix.TabIndex = 1;
            // 
            // m_lvTechPrefix
            // 
            this.m_lvTechPrefix.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColTechPrefix});
            this.m_lvTechPrefix.FullRowSelect = true;
            this.m_lvTechPrefix.GridLines = true;
            this.m_lvTechPrefix.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_lvTechPrefix.IsSubItemNotChanged = false;
            this.m_lvTechPrefix.Location = new System.Drawing.Point(264, 24);
            this.m_lvTechPrefix.Name = "m_lvTechPrefix";
            this.m_lvTechPrefix.Size = new System.Drawing.Size(208, 68);
            this.m_lvTechPrefix.TabIndex = 0;
            this.m_lvTechPrefix.UseCompatibleStateImageBehavior = false;
            this.m_lvTechPrefix.View = System.Windows.Forms.View.Details;
            this.m_lvTechPrefix.SelectedIndexChanged += new System.EventHandler(this.m_lvTechPrefix_SelectedIndexChanged);
            // 
            // m_ColTechPrefix
            // 
            this.m_ColTechPrefix.Text = "TechPrefix";
            this.m_ColTechPrefix.Width = 180;
            // 
            // pnlPhoneNumberTop
            // 
            this.pnlPhoneNumberTop.Controls.Add(this.m_oFilterBox);
            this.pnlPhoneNumberTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPhoneNumberTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pnlPhoneNumberTop.Location = new System.Drawing.Point(0, 0);
            this.pnlPhoneNumberTop.Name = "pnlPhoneNumberTop";
            this.pnlPhoneNumberTop.Size = new System.Drawing.Size(534, 92);
            this.pnlPhoneNumberTop.TabIndex = 18;
            // 
            // m_oFilterBox
            // 
            this.m_oFilterBox.Location = new System.Drawing.Point(12, 12);
            this.m_oFilterBox.Name = "m_oFilterBox";
            this.m_oFilterBox.Size = new System.Drawing.Size(508, 80);
            this.m_oFilterBox.TabIndex = 0;
            this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(288, -68);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(144, 61);
            this.label11.TabIndex = 11;
            this.label11.Text = "Conference Participants";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, -68);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 61);
            this.label10.TabIndex = 10;
            this.label10.Text = "Users";
            // 
            // tpRoutingPattern
            // 
            this.tpRoutingPattern.Controls.Add(this.m_oRoutingPatternList);
            this.tpRoutingPattern.Location = new System.Drawing.Point(4, 24);
            this.tpRoutingPattern.Name = "tpRoutingPattern";
            this.tpRoutingPattern.Size = new System.Drawing.Size(534, 401);
            this.tpRoutingPattern.TabIndex = 3;
            this.tpRoutingPattern.Text = "Routing Pattern";
            // 
            // m_oRoutingPatternList
            // 
            this.m_oRoutingPatternList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_oRoutingPatternList.Location = new System.Drawing.Point(20, 20);
            this.m_oRoutingPatternList.Name = "m_oRoutingPatternList";
            this.m_oRoutingPatternList.Size = new System.Drawing.Size(500, 363);
            this.m_oRoutingPatternList.TabIndex = 41;
            this.m_oRoutingPatternList.TabStop = false;
            // 
            // tpOptions
            // 
            this.tpOptions.Controls.Add(this.groupBox2);
            this.tpOptions.Controls.Add(this.groupBox1);
            this.tpOptions.Controls.Add(this.ckExternalDevice);
            this.tpOptions.Location = new System.Drawing.Point(4, 24);
            this.tpOptions.Name = "tpOptions";
            this.tpOptions.Size = new System.Drawing.Size(534, 420);
            this.tpOptions.TabIndex = 2;
            this.tpOptions.Text = "Call Control";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lbPresentation);
            this.groupBox2.Controls.Add(this.cbPresentation);
            this.groupBox2.Controls.Add(this.lbCID);
            this.groupBox2.Controls.Add(this.tbCID);
            this.groupBox2.Location = new System.Drawing.Point(20, 277);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(492, 92);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Outbound Call";
            // 
            // lbPresentation
            // 
            this.lbPresentation.AutoSize = true;
            this.lbPresentation.Location = new System.Drawing.Point(24, 32);
            this.lbPresentation.Name = "lbPresentation";
            this.lbPresentation.Size = new System.Drawing.Size(127, 13);
            this.lbPresentation.TabIndex = 55;
            this.lbPresentation.Text = "Calling Party Presentation";
            // 
            // cbPresentation
            // 
            this.cbPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPresentation.Location = new System.Drawing.Point(184, 24);
            this.cbPresentation.Name = "cbPresentation";
            this.cbPresentation.Size = new System.Drawing.Size(232, 21);
            this.cbPresentation.TabIndex = 2;
            // 
            // lbCID
            // 
            this.lbCID.AutoSize = true;
            this.lbCID.Location = new System.Drawing.Point(24, 56);
            this.lbCID.Name = "lbCID";
            this.lbCID.Size = new System.Drawing.Size(66, 13);
            this.lbCID.TabIndex = 56;
            this.lbCID.Text = "Caller ID DN";
            // 
            // tbCID
            // 
            this.tbCID.Location = new System.Drawing.Point(184, 52);
            this.tbCID.Name = "tbCID";
            this.tbCID.Size = new System.Drawing.Size(116, 20);
            this.tbCID.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.llMaliciousCallFilter);
            this.groupBox1.Controls.Add(this.cbMaliciousCallFilter);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.llInboundAccessRule);
            this.groupBox1.Controls.Add(this.cbInboundAccessRule);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.m_oTranslation);
            this.groupBox1.Controls.Add(this.llPartitionAccessList);
            this.groupBox1.Controls.Add(this.cbPartitionAccessList);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cbCallPriority);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(20, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(492, 244);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Inbound Call";
            // 
            // llInboundAccessRule
            // 
            this.llInboundAccessRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llInboundAccessRule.AutoSize = true;
            this.llInboundAccessRule.Location = new System.Drawing.Point(420, 77);
            this.llInboundAccessRule.Name = "llInboundAccessRule";
            this.llInboundAccessRule.Size = new System.Drawing.Size(25, 13);
            this.llInboundAccessRule.TabIndex = 80;
            this.llInboundAccessRule.TabStop = true;
            this.llInboundAccessRule.Text = "Edit";
            this.llInboundAccessRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llInboundAccessRule_LinkClicked);
            // 
            // cbInboundAccessRule
            // 
            this.cbInboundAccessRule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbInboundAccessRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInboundAccessRule.Location = new System.Drawing.Point(184, 74);
            this.cbInboundAccessRule.Name = "cbInboundAccessRule";
            this.cbInboundAccessRule.Size = new System.Drawing.Size(230, 21);
            this.cbInboundAccessRule.TabIndex = 3;
            this.cbInboundAccessRule.SelectedIndexChanged += new System.EventHandler(this.cbInboundAccessRule_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(29, 78);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(109, 13);
            this.label13.TabIndex = 79;
            this.label13.Text = "Inbound Access Rule";
            // 
            // m_oTranslation
            // 
            this.m_oTranslation.CalledId = -1;
            this.m_oTranslation.CallingId = -1;
            this.m_oTranslation.Location = new System.Drawing.Point(26, 138);
            this.m_oTranslation.Name = "m_oTranslation";
            this.m_oTranslation.Size = new System.Drawing.Size(416, 88);
            this.m_oTranslation.TabIndex = 5;
            this.m_oTranslation.TabStop = false;
            // 
            // llPartitionAccessList
            // 
            this.llPartitionAccessList.AutoSize = true;
            this.llPartitionAccessList.Location = new System.Drawing.Point(420, 28);
            this.llPartitionAccessList.Name = "llPartitionAccessList";
            this.llPartitionAccessList.Size = new System.Drawing.Size(25, 13);
            this.llPartitionAccessList.TabIndex = 58;
            this.llPartitionAccessList.TabStop = true;
            this.llPartitionAccessList.Text = "Edit";
            this.llPartitionAccessList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartitionAccessList_LinkClicked);
            // 
            // cbPartitionAccessList
            // 
            this.cbPartitionAccessList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartitionAccessList.Location = new System.Drawing.Point(184, 24);
            this.cbPartitionAccessList.Name = "cbPartitionAccessList";
            this.cbPartitionAccessList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbPartitionAccessList.Size = new System.Drawing.Size(232, 21);
            this.cbPartitionAccessList.TabIndex = 1;
            this.cbPartitionAccessList.SelectedIndexChanged += new System.EventHandler(this.cbPartitionAccessList_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(102, 13);
            this.label4.TabIndex = 54;
            this.label4.Text = "Partition Access List";
            // 
            // cbCallPriority
            // 
            this.cbCallPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallPriority.ItemHeight = 13;
            this.cbCallPriority.Location = new System.Drawing.Point(184, 49);
            this.cbCallPriority.Name = "cbCallPriority";
            this.cbCallPriority.Size = new System.Drawing.Size(232, 21);
            this.cbCallPriority.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 46;
            this.label3.Text = "Call Priority";
            // 
            // ckExternalDevice
            // 
            this.ckExternalDevice.Checked = true;
            this.ckExternalDevice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckExternalDevice.Location = new System.Drawing.Point(20, 375);
            this.ckExternalDevice.Name = "ckExternalDevice";
            this.ckExternalDevice.Size = new System.Drawing.Size(128, 24);
            this.ckExternalDevice.TabIndex = 3;
            this.ckExternalDevice.Text = "External Device";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(473, 468);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(393, 468);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 19;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // llMaliciousCallFilter
            // 
            this.llMaliciousCallFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llMaliciousCallFilter.AutoSize = true;
            this.llMaliciousCallFilter.Location = new System.Drawing.Point(420, 102);
            this.llMaliciousCallFilter.Name = "llMaliciousCallFilter";
            this.llMaliciousCallFilter.Size = new System.Drawing.Size(25, 13);
            this.llMaliciousCallFilter.TabIndex = 83;
            this.llMaliciousCallFilter.TabStop = true;
            this.llMaliciousCallFilter.Text = "Edit";
            this.llMaliciousCallFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llMaliciousCallFilter_LinkClicked);
            // 
            // cbMaliciousCallFilter
            // 
            this.cbMaliciousCallFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMaliciousCallFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaliciousCallFilter.Location = new System.Drawing.Point(184, 99);
            this.cbMaliciousCallFilter.Name = "cbMaliciousCallFilter";
            this.cbMaliciousCallFilter.Size = new System.Drawing.Size(232, 21);
            this.cbMaliciousCallFilter.TabIndex = 81;
            this.cbMaliciousCallFilter.SelectedIndexChanged += new System.EventHandler(this.cbMaliciousCallFilter_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(29, 103);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(96, 13);
            this.label17.TabIndex = 82;
            this.label17.Text = "Malicious Call Filter";
            // 
            // GatekeeperPropertiesFrm
            // 
            this.AcceptButton = ((System.Windows.Forms.IButtonControl)(this.btnOk));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = ((System.Windows.Forms.IButtonControl)(this.btnCancel));
            this.ClientSize = new System.Drawing.Size(560, 503);
            this.Controls.Add(this.m_tabGateKeeperProperties);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GatekeeperPropertiesFrm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "H.323 Gatekeeper Properties";
            this.m_tabGateKeeperProperties.ResumeLayout(false);
            this.m_tabGatekeeper.ResumeLayout(false);
            this.m_tabGatekeeper.PerformLayout();
            this.gbServerList.ResumeLayout(false);
            this.m_tabAddress.ResumeLayout(false);
            this.pnlPhoneNumberCenter.ResumeLayout(false);
            this.m_GroupTechPrefix.ResumeLayout(false);
            this.m_GroupTechPrefix.PerformLayout();
            this.pnlPhoneNumberTop.ResumeLayout(false);
            this.tpRoutingPattern.ResumeLayout(false);
            this.tpOptions.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
#endregion

		/// <summary>
		/// The items are the strings "0" to "7", so an item's index equals its value. The save
		/// writes SelectedIndex and the load sets SelectedIndex from the stored number.
		/// </summary>
		private void InitCallPriority()
		{
			this.cbCallPriority.Items.Clear();
			for (int i=0; i<8; i++)
			{
				this.cbCallPriority.Items.Add(i.ToString());
			}
			// The default priority is 4, the middle of the range 0 to 7.
			this.cbCallPriority.SelectedIndex = 4;
		}

		private void InitCIDShowType()
		{
			this.cbPresentation.Items.Clear();
			// Each item's key is the enum value as text. The save path stores GetKey() and the
			// load path matches on it.
			this.cbPresentation.Items.Add(new ListObject(((int)CIDSHOWTYPE.cstDefault).ToString(), "Default"));
			this.cbPresentation.Items.Add(new ListObject(((int)CIDSHOWTYPE.cstAllowed).ToString(), "Allowed"));
			this.cbPresentation.Items.Add(new ListObject(((int)CIDSHOWTYPE.cstRestricted).ToString(), "Restricted"));
			this.cbPresentation.SelectedIndex = 0;
		}

		/// <summary>
		/// Checks run in a fixed order, and the first failure shows a warning, focuses the field
		/// where it can, and returns false. The order is: name, H.323 ID, at least one server,
		/// duplicate name, special characters, then each server address. The password is optional.
		/// </summary>
		private bool IsValidate()
		{
			if(this.m_tbDeviceName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to gatekeeper name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_tbDeviceName.Focus();
				return false;
			}
			else if(this.m_tbID.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter H.323 ID", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_tbID.Focus();
				return false;
			}
			else if(this.lvGkServerList.Items.Count > 0 == false)
			{
				MessageBox.Show(this, "Please enter GK server list", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lvGkServerList.Focus();
				return false;
			}
			// check of duplicated device-name(devices)
            if ((m_sOldName.CompareTo(m_tbDeviceName.Text) != 0) && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_DEVICES, "cn", m_tbDeviceName.Text))
            {
				// Reached only for a new name, or a changed one, that another device under
				// PATH_DEVICES already uses as cn.
				MessageBox.Show(this, "Already exist same name '"+this.m_tbDeviceName.Text+"'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_tbDeviceName.Focus();
				return false;
			}
						
			// The special-character check runs after the duplicate check, so a name that is both a
			// duplicate and invalid reports only the duplicate.
			if ( Common.IsSpecificChar(m_tbDeviceName.Text) )
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a server name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_tbDeviceName.Focus();
				return false;
			}

			for ( int i = 0 ; i < this.lvGkServerList.Items.Count; i++ )
			{
				// Column 1 of each server row holds the address checked below. The loop stops at
				// the first address that is already in use.
				MnmItem item = (MnmItem)this.lvGkServerList.Items[i];
				if ( item != null )
				{
					// On add, any existing use of a server IP is rejected. On modify, uses by this
					// terminal's own tag are ignored, so its current addresses still pass.
					if ( m_oContentType == ContentType.ctAdd)
					{
						if ( Common.IsInUseTrunkHost(((DServer)m_oServerNode.DS).Ldap, item.SubItems[1].Text))
						{						
							MessageBox.Show(this, "Already registered IP address("+item.SubItems[1].Text+").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}
					}
					else if ( m_oContentType == ContentType.ctModify )
					{
						if ( Common.IsInUseTrunkHost(((DServer)m_oServerNode.DS).Ldap, item.SubItems[1].Text, m_sTerminalCmatTag) )
						{
							MessageBox.Show(this, "Already registered IP address("+item.SubItems[1].Text+").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Called before a prefix is added. It requires non-empty, numeric text that is not already
		/// in the list.
		/// </summary>
		private bool IsValidTechPrefix()
		{
			if(this.m_tbPrefix.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter prefix", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_tbPrefix.Focus();
				return false;
			}
			else if(Common.IsNumeric(m_tbPrefix.Text) == false)
			{
				MessageBox.Show(this, "Only a numeric value permitted in a tech prefix!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_tbPrefix.Focus();
				return false;
			}

			// The duplicate check is an exact string match, so "09" and "9" count as different
			// prefixes.
			for(int i=0 ; i < m_lvTechPrefix.Items.Count ; i++)
			{
				if(m_tbPrefix.Text.CompareTo(m_lvTechPrefix.Items[i].Text) == 0)
				{
					MessageBox.Show(this, "Already exist same tech prefix", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.m_tbPrefix.Focus();
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// This reports whether the H.323 ID, password, registration flag, aliases or tech prefixes
		/// differ from the values that were loaded.
		/// </summary>
		private bool IsChangeProperties()
		{
			// The checks stop at the first difference. The tracking-list counts are tested last.
			if(m_sPrevID.CompareTo(m_tbID.Text) != 0)
				return true;
			else if(m_sPrevPassword.CompareTo(m_tbPassword.Text) != 0)
				return true;
			else if(m_bPrevEnable != m_cbEnable.Checked)
				return true;
			else if(m_oAddedAliases.Count > 0 || m_oDeleteAliases.Count > 0 || m_oAddedTechPrefix.Count > 0 || m_oDeleteTechPrefix.Count > 0)
				return true;

			return false;
		}

		private void prvLoadComboBoxData()
		{
			try
			{
				// H.323 Call Start Mode
				this.m_cbCallStartMode.Items.Add(new ListObject((int)Gatekeeper.HURRY_UP, "FastStart"));
				this.m_cbCallStartMode.Items.Add(new ListObject((int)Gatekeeper.WAIT_FOR_ANSWER, "SlowStart"));
				this.m_cbCallStartMode.Items.Add(new ListObject((int)Gatekeeper.PREFERRED_SLOW, "PreferredSlow"));
				// The selected index is the enum value itself. This relies on the items being
				// added in enum order, so the value and the index match.
				this.m_cbCallStartMode.SelectedIndex = (int)Gatekeeper.WAIT_FOR_ANSWER;

				// H.245 Tunneling
				this.m_cbTunneling.Items.Add(new ListObject((int)Gatekeeper.ENABLE, "Enable"));
				this.m_cbTunneling.Items.Add(new ListObject((int)Gatekeeper.DISABLE, "Disable"));
				// Index 0 is Enable and index 1 is Disable. The load and save paths read tunneling
				// only through these two positions.
				this.m_cbTunneling.SelectedIndex = (int)Gatekeeper.DISABLE;

				// Network Domain
				this.cbNetworkDomain.Items.Clear();
				// Network domains are fetched for this server's host. With none returned, the
				// combo has no selection and the save writes no domain.
				ArrayList lstNetworkDomain = DeviceFactory.GetNetworkDomainList((DServer)m_oServerNode.DS, ((DServer)m_oServerNode.DS).Host);
				for ( int i = 0 ; i < lstNetworkDomain.Count ; i++ )
				{
					this.cbNetworkDomain.Items.Add(lstNetworkDomain[i]);	
				}
				if ( this.cbNetworkDomain.Items.Count > 0 )
				{
					this.cbNetworkDomain.SelectedIndex = 0;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// The search results are added to the address list and never cleared first, so running the
		/// same search again shows the same rows twice. Entries without cmatAddressString are
		/// skipped.
		/// </summary>
		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			try
			{
				string sAddress = "";
				string sAddressT = "";
				// The type starts as phone and the label starts empty. An entry that has neither
				// type attribute, when it comes first, shows as a phone with a blank Type column.
				int nAddressType = (int)AddressType.atPhone;
				string sIvrServiceType = "";

				// Searches under PATH_ADDRESSES with the filter the user built in the filter box.
				ArrayList oArray = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(e.Filter, Common.PATH_ADDRESSES);
				for(int i=0 ; i < oArray.Count ; i++)
				{
					CLdapEntry entry = (CLdapEntry)oArray[i];
					if(entry.Attributes.ContainsKey("cmatAddressString"))
					{
						// Only the IVR name is reset for each entry. The type and its label carry
						// over from the previous entry when neither type attribute is present.
						sIvrServiceType = "";

						sAddress = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;
						if(entry.Attributes.ContainsKey("cmatConferenceT"))
						{
							nAddressType = (int)AddressType.atConference;
							sAddressT = "Conference";
						}
						else if(entry.Attributes.ContainsKey("cmatAddressT"))
						{
							nAddressType = int.Parse(((CAttribute)entry.Attributes["cmatAddressT"]).Value);
							sAddressT = Common.GetAddressTypeString(nAddressType);
						}
						if(entry.Attributes.ContainsKey("cmatIvrServiceName"))
						{
							sIvrServiceType = ((CAttribute)entry.Attributes["cmatIvrServiceName"]).Value;
						}

						string[] items = new string[2];
						items[0] = sAddress;
						items[1] = sAddressT;

						// The entry itself is kept on the row. AddAlias copies it to the alias
						// list, and the save uses its DN and its cmatTerminalRef values.
						MnmItem oItem = new MnmItem(items, entry);
						oItem.Type = nAddressType;
						oItem.Id = sIvrServiceType;
						m_lvAddresses.Items.Add(oItem);
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure, including a type that is not a number, ends the search, and the
				// rows added so far stay in the list.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Saves in a fixed order. It stops early when nothing changed. On a modify that turns
		/// registration off, it sends "remove". It builds the terminal attributes, applies alias
		/// back-references and tech prefixes, and writes the terminal entry. It then builds and
		/// writes the device attributes, refreshes the address tree mark, and sends "update" when
		/// it applies. These writes are separate calls, so the alias and prefix changes are already
		/// applied when a later write throws.
		/// </summary>
		private void AddGatekeeper()
		{
			bool isDisableGk = false;
			bool isEnableGk = false;

			ArrayList mgrHostList = null;
			// Collects per-host failure messages. The remove phase and the update phase reuse it.
			string disableFail = "";

            //check changes################################################
            if (!Common.isChangedControl(this))
            {
                // Nothing was edited, so the dialog closes without writing to the directory and
                // without contacting the call managers.
                this.Close();
                return;
            }
            //#############################################################

			if ( m_oContentType == ContentType.ctModify && m_bPrevEnable != m_cbEnable.Checked)
			{
				if( !m_cbEnable.Checked ) // true to false change..
				{
					
					// The call-manager commands name the gatekeeper by the RDN value of its
					// terminal entry. That value is the cmatTag.
					string trunkHost = Common.GetParsedRdnValue(Common.GetRdnText(m_sTerminalDn));
					try
					{
						// Each host string holds the connection fields described below.
						mgrHostList = Common.GetCallManagerAllHost(m_oServerNode);
						bool m_bIsSecure = true;
								
						for ( int i = 0 ; i < mgrHostList.Count ; i++ )
						{
							CSocketMgr m_wSockGkCmd = null;
							string[] ArIp = mgrHostList[i].ToString().Split('&');
							try
							{
								m_bIsSecure = true;
								// Each host string is split on '&'. The fields are host, port,
								// then two values passed to the socket, and an optional fifth
								// field. Only a fifth field equal to "FALSE" turns off the secure
								// connection. Fewer than four fields make the indexing throw, and
								// the inner catch records that host as failed.
								if ( ArIp.Length > 4 && ArIp[4].CompareTo("FALSE") == 0 ) 
								{
									m_bIsSecure = false;
								} 
								// Buffer size 1024 and timeout 5000 are passed as they are. Fields
								// 2 and 3 of the host string go to the socket unchanged.
								m_wSockGkCmd = new CSocketMgr( ArIp[0], int.Parse(ArIp[1]), 1024, 5000, m_bIsSecure, ArIp[2], ArIp[3] );
								m_wSockGkCmd.SendTcpCli( "/configure/call-manager/gatekeeper/remove/" + trunkHost );
							}
							catch (Exception ex) 
							{
								// A failure on one call manager is collected and the loop moves on
								// to the next host. All failures are shown together in one
								// warning, and the directory save still goes ahead.
								disableFail += "[" + ArIp[0] + "] " + ex.Message + 
									"\r\nDisable gatekeeper failed! please confirm call manager IP.\r\n";

							}
							finally
							{
								// The socket is disposed even when sending fails, so one bad host
								// leaves no connection open.
								if (( null != m_wSockGkCmd )) {
									m_wSockGkCmd.Dispose ();
									m_wSockGkCmd = null;
								}
							}
						}
						// Set even when some hosts failed, because those failures were caught
						// inside the loop. "update" is then skipped at the end.
						isDisableGk = true;
					}
					catch(Exception ex)
					{
						// Reached when the host list itself cannot be fetched. isDisableGk then
						// stays false, so the save later sends "update" instead.
						weltedex.debug.DebugView.Debug.println(ex.ToString());
						disableFail = ex.Message + "\r\n";
					}
					// This message is a warning only. A disable that failed does not stop the
					// save.
					if ( disableFail.CompareTo("") != 0 )
						MessageBox.Show(this, disableFail, "Reset Fail", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			// When a modify turns registration off, the call managers are sent "remove" above and
			// no "update" is sent at the end. In every other case, including a new gatekeeper, the
			// "update" command is sent after the directory has been written.
			if(isDisableGk == false)
				isEnableGk = true;
			// The apatTag of a new device entry. It stays empty on modify, where no device entry
			// is created.
			string sCode = "";
			
			// Device Order
			OrganizationEntryCounter counter = null;
			// A new device entry is created under the parent's current DN when there is a parent,
			// and under PATH_DEVICES otherwise.
			string strHandler = Common.PATH_DEVICES;
			if(m_frame != null)
			{
				strHandler = m_frame.CurrentDn;
			}
			if (m_oContentType == ContentType.ctAdd)
			{				
				// The counter is read only for a new gatekeeper. Both new ids come from it.
				counter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, strHandler);
				// The new device's apatTag is one above the counter's current MaxId. The terminal
				// tag is taken separately from TerminalMaxId, so the two numbers can differ. For
				// example, with MaxId 12 and TerminalMaxId 40, sCode is "13" and sTag is "41".
				sCode = (counter.MaxId+1).ToString();
			}

			string cn = m_tbDeviceName.Text;
			string description = m_tbDeviceDesc.Text;
			// Written as cmatNetProtocolT on a new terminal entry.
			int nItemType = (int)TerminalStates.ts_H323_Endpoint;

			string sValueModel = NAME_GATE_KEEPER;
			string sDnModel = "cn="+sValueModel+","+Common.PATH_DEVICES;
			// Text form of the Register check box, as stored in cmatIsEnable.
			string sRegister = "TRUE";
			if(m_cbEnable.Checked == false)
				sRegister = "FALSE";

			//GateKeeper Terminal Entry Add			
			string sTag = "";
			int nNewTerminalId =0;
			if(m_oContentType == ContentType.ctAdd)
			{
				// For example, with TerminalMaxId 40 the new terminal gets cmatTag "41".
				nNewTerminalId = counter.TerminalMaxId + 1;
				sTag = nNewTerminalId.ToString();
				// The counter is advanced in memory here. It is only written back by
				// UpdateCountInfo after both entries have been created.
				counter.TerminalMaxId = nNewTerminalId;
			}
			else
			{
				// On modify the existing terminal tag is reused, so every reference built from
				// sTag keeps pointing at the same terminal entry.
				sTag = m_sTerminalCmatTag;
			}
			
			// Collects the terminal entry's attributes. On add it is the full attribute set for
			// createCommonEntry. On modify it is the change set, including the delete markers
			// added further down.
			Hashtable oMemberTer = new Hashtable();
			if(m_oContentType == ContentType.ctAdd)
			{
				// The terminal type is written only when the entry is created, and is never
				// changed on modify.
				oMemberTer.Add("cmatTerminalT",new CAttribute("cmatTerminalT", ((int)TERMINALTYPE.DT_H323_ENDPOINT).ToString(), true));
			}

            // Each Common.isUpdateAttribute check decides, from the content type and the control,
            // whether that control's value goes into the set.
            if (Common.isUpdateAttribute(m_oContentType, m_tbDeviceName))
            {
                oMemberTer.Add("cmatOwnerName", new CAttribute("cmatOwnerName", cn, false));
			}
			if(m_oContentType == ContentType.ctAdd)
			{
				// Registration type, network protocol and signalling protocol are fixed values
				// written only when the terminal entry is created.
				oMemberTer.Add("cmatRegT", new CAttribute("cmatRegT", ((int)TERMINALREGTTYPE.trHardware).ToString(), false));
				oMemberTer.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", nItemType.ToString(), false));
				oMemberTer.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", ((int)SIGNALPROTOCOL.H323).ToString(), false));
			}
            if (Common.isUpdateAttribute(m_oContentType, m_cbEnable))
            {
                oMemberTer.Add("cmatIsEnable", new CAttribute("cmatIsEnable", sRegister, false));                
			}
			// Network Domain
            if (Common.isUpdateAttribute(m_oContentType, cbNetworkDomain))
            {
                // With no domain selected, no domain attribute is written.
                if (this.cbNetworkDomain.SelectedIndex >= 0)
                {
                    ListObject oNetDomain = (ListObject)this.cbNetworkDomain.SelectedItem;
                    oMemberTer.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", oNetDomain.GetKey(), false));
                }
			}
			// The flag is always written as "TRUE" or "FALSE", never left out.
			if ( Common.isUpdateAttribute(this.m_oContentType, ckRtpProxyRequired) )
			{
				string rtpRequired = "";
				if( ckRtpProxyRequired.Checked ) rtpRequired = "TRUE";
				else rtpRequired = "FALSE";
				oMemberTer.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", rtpRequired, false));
			}

			// Device Pool
			ListObject devicePool = (ListObject)this.cbDevicePool.SelectedItem;
			// The selection is read once above and used both here and for the device entry, so
			// both entries get the same pool id.
			if (Common.isUpdateAttribute(m_oContentType, cbDevicePool))
			{
				if(devicePool != null)
				{
					oMemberTer.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", devicePool.GetId().ToString(), false));
				}
			}

			// External Device Flag
			if (Common.isUpdateAttribute(m_oContentType, ckExternalDevice))
            {
                string sExtDevice = "FALSE";
                if (this.ckExternalDevice.Checked)
                    sExtDevice = "TRUE";
                oMemberTer.Add("cmatIsExtDev", new CAttribute("cmatIsExtDev", sExtDevice, false));
			}

			// Location Id
			if (Common.isUpdateAttribute(m_oContentType, tbLocation))
            {
                // An id of "" or "-1" means no location is chosen, so the attribute is left out.
                // On modify, the delete branch further down removes it instead.
                if (this.tbLocation.Text.Length > 0 && m_sLocationId.CompareTo("") != 0 && m_sLocationId.CompareTo("-1") != 0)
                {
                    oMemberTer.Add("apatLocationId", new CAttribute("apatLocationId", m_sLocationId, false));
                }
			}

			// Call Priority
			if (Common.isUpdateAttribute(m_oContentType, cbCallPriority))
            {
                // The index is the priority, because item i holds the text i.
                oMemberTer.Add("cmatCallPriority", new CAttribute("cmatCallPriority", this.cbCallPriority.SelectedIndex.ToString(), false));
			}

			// PartitionAccessList Id
			ListObject partitionAccessList = (ListObject)this.cbPartitionAccessList.SelectedItem;
			// The selection read above is used again for the device entry and by the delete check
			// in the modify branch.
			if (Common.isUpdateAttribute(m_oContentType, cbPartitionAccessList))
			{
				if(partitionAccessList != null)
				{
					// Ids of 0 or below are the "none" entries in these combos and are never
					// written. On modify, clearing the choice is handled by the DELETE branch
					// below.
					if(partitionAccessList.GetId() > 0)
					{
						oMemberTer.Add("cmatCallClassId", new CAttribute("cmatCallClassId", partitionAccessList.GetId().ToString(), false));
					}
				}
			}

			// Caller Presentation
			ListObject oCIDShowType = (ListObject)this.cbPresentation.SelectedItem;
			if (Common.isUpdateAttribute(m_oContentType, cbPresentation))
            {
                if (oCIDShowType != null)
                    oMemberTer.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", oCIDShowType.GetKey(), false));
			}
			if (Common.isUpdateAttribute(m_oContentType, tbCID))
            {
                // An empty caller ID is not written. On modify, the tbCID branch below deletes it
                // instead.
                if (this.tbCID.Text.Length > 0)
                    oMemberTer.Add("cmatMyCID", new CAttribute("cmatMyCID", this.tbCID.Text, false));
			}

			// Monitoring System Fault
			if (Common.isUpdateAttribute(this.m_oContentType, this.ckMonitoringSystemFault))
			{
				// Written as "TRUE" or "FALSE".
				if (this.ckMonitoringSystemFault.Checked)
				{
					oMemberTer.Add("cmatIsMonFault", new CAttribute("cmatIsMonFault", "TRUE", false));
				}
				else
				{
					oMemberTer.Add("cmatIsMonFault", new CAttribute("cmatIsMonFault", "FALSE", false));
				}
			}

			// Inbound Access Rule
			ListObject inboundAccessRule = (ListObject)this.cbInboundAccessRule.SelectedItem;
			if (Common.isUpdateAttribute(m_oContentType, cbInboundAccessRule))
			{
				// Only a real rule with an id above 0 is written. On modify, a "none" choice is
				// turned into a delete further down.
				if(inboundAccessRule != null && inboundAccessRule.GetId() > 0)
				{
					oMemberTer.Add("cmatAccessRuleId", new CAttribute("cmatAccessRuleId", inboundAccessRule.GetId().ToString(), false));
				}
			}

			// Malicious Call Filter
			ListObject maliciousCallFilter = (ListObject)this.cbMaliciousCallFilter.SelectedItem;
			if (Common.isUpdateAttribute(m_oContentType, cbMaliciousCallFilter))
			{
				if(maliciousCallFilter != null && maliciousCallFilter.GetId() > 0)
				{
					oMemberTer.Add("cmatMaliciousCallFilterId", new CAttribute("cmatMaliciousCallFilterId", maliciousCallFilter.GetId().ToString(), false));
				}
			}

			// Holds the single joined server-list string, which is stored as a one-value
			// attribute.
			ArrayList member = new ArrayList();
			{
				StringBuilder strTemp = new StringBuilder ();
				if (Common.isUpdateAttribute(m_oContentType, lvGkServerList))
				{
					// For example, an address typed as "2001:db8::1" gets the expanded text in
					// "ip" and stays "2001:db8::1" in "ip.input".
					int ipValue = 0;
					for ( int i = 0 ; i < this.lvGkServerList.Items.Count ; i++ )
					{
						MnmItem item = (MnmItem)this.lvGkServerList.Items[i];
						ipValue = Common.IsValidIPAddress(item.SubItems[1].Text);
						// A value of 6 means the address was recognised as IPv6. The stored "ip"
						// field then holds the expanded form. "ip.input" always keeps the text
						// exactly as the user typed it, and that is what the load path shows in
						// the list again.
						if (ipValue == 6)
						{
							strTemp.Append ("ip=");
							strTemp.Append(Common.expandIpv6Addr(item.SubItems[1].Text));
							strTemp.Append ("&ip.input=");
							strTemp.Append(item.SubItems[1].Text);
						} else {
							strTemp.Append ("ip=");
							strTemp.Append (item.SubItems[1].Text);
							strTemp.Append ("&ip.input=");
							strTemp.Append (item.SubItems[1].Text);
						}
						// Port and id are added only when they are not blank. A row with neither
						// writes only the two ip fields.
						if ( item.SubItems[2].Text.Trim().CompareTo("") != 0 )
						{	
							strTemp.Append ("&port=");
							strTemp.Append (item.SubItems[2].Text);
						}
						if ( item.Id.CompareTo("") != 0 )
						{
							strTemp.Append ("&id=");
							strTemp.Append(item.Id);
						}
						
						strTemp.Append(";");
						// Only the first server in list order is copied into cmatUserInputIp.
						// Moving a server up or down therefore changes which address goes into
						// that attribute.
						if ( i == 0 && item.SubItems[1].Text.CompareTo("") != 0 ) {
							oMemberTer.Add ("cmatUserInputIp", new CAttribute ("cmatUserInputIp", item.SubItems[1].Text, false));
						}
					}
					// Each server entry ends with ';', so the last character is cut off here.
					// IsValidate has already required at least one server, so Length - 1 is never
					// negative. With two servers the result is
					// "ip=a&ip.input=a&port=1719;ip=b&ip.input=b", and the last ';' is gone.
					member.Add (strTemp.ToString ().Substring (0, strTemp.Length - 1));
					// Written only when the server-list control counts as changed. Otherwise the
					// stored list is left as it is.
					oMemberTer.Add("cmatServerList", new CAttribute("cmatServerList", member, false));
				}
			}

            // Turning registration off also writes the Restricted_Locked terminal state. Turning
            // it on again writes no state attribute here.
            if (Common.isUpdateAttribute(m_oContentType, m_cbEnable))
            {
                if (this.m_cbEnable.Checked == false)
                {
                    oMemberTer.Add("cmatTerminalState", new CAttribute("cmatTerminalState", ((int)TERMINALSTATE.Restricted_Locked).ToString(), false));
                }
			}
			// All of cmatProps is rebuilt whenever any one of these five controls changes. Any key
			// in the stored string that is not rebuilt here is dropped.
			if (Common.isUpdateAttribute(m_oContentType, m_cbCallStartMode, m_cbTunneling, m_tbID, m_tbPassword, ckKeepGkOnRRJ))
            {
                StringBuilder strTemp = new StringBuilder();
                strTemp.Append("h323.start=");
                // The stored start mode is the selected item's id, the same id the load loop
                // matches.
                strTemp.Append(((ListObject)this.m_cbCallStartMode.SelectedItem).GetId().ToString());
                if (this.m_cbTunneling.SelectedIndex == 0) strTemp.Append("&h245.tunnel=TRUE");
                else strTemp.Append("&h245.tunnel=FALSE");
                strTemp.Append("&h323.id=").Append(this.m_tbID.Text);
                // An empty password leaves "h323.pass" out of the string entirely. On load, a
                // missing key reads back as an empty password.
                if (m_tbPassword.Text.Length > 0) strTemp.Append("&h323.pass=").Append(this.m_tbPassword.Text);
                if (ckKeepGkOnRRJ.Checked) strTemp.Append("&gk.rrj=TRUE");
                else strTemp.Append("&gk.rrj=FALSE");
                oMemberTer.Add("cmatProps", new CAttribute("cmatProps", strTemp.ToString(), false));
            }

			ArrayList aliasList = new ArrayList();
			ArrayList aliasRefList = new ArrayList();
            if (Common.isUpdateAttribute(m_oContentType, m_lvAliases))
            {
                // The alias texts and their DNs are gathered in the same row order, so the two
                // attributes line up value for value.
                for (int i = 0; i < this.m_lvAliases.Items.Count; i++)
                {
                    MnmItem item = (MnmItem)this.m_lvAliases.Items[i];
                    aliasList.Add(item.SubItems[0].Text);
                    aliasRefList.Add(item.Entry.getDn());
                }
                // An empty list writes neither attribute. On modify, the alias delete branch below
                // marks both for deletion.
                if (aliasList.Count > 0)
                {
                    oMemberTer.Add("cmatH323Alias", new CAttribute("cmatH323Alias", aliasList, false));
                    oMemberTer.Add("cmatRegAddressRef", new CAttribute("cmatRegAddressRef", aliasRefList, false));
                }
			}

			// cmatRegAddressRef(Delete)
			for(int i=0 ; i < m_lvAliases.RemoveItems.Count ; i++)
			{
				// RemoveItems holds the rows removed from the alias list since addedItems. Each
				// address drops the back-reference to this terminal, and a failure is traced and
				// the loop continues.
				MnmItem item = (MnmItem)m_lvAliases.RemoveItems[i];
				CLdapEntry entry = item.Entry;
				try
				{
					((DServer)m_oServerNode.DS).Ldap.removeOneProperty(entry.getDn(), "cmatTerminalRef", "cmatTag="+sTag+","+Common.PATH_TRUNK_TERMINAL);
				}
				catch(Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.ToString());
				}
			}

			// cmatRegAddressRef(Add)
			for(int i=0 ; i < m_lvAliases.NewItems.Count ; i++)
			{
				// NewItems holds the rows added since addedItems. Each address gets a
				// back-reference to this terminal's tag, unless it already has that exact value.
				MnmItem item = (MnmItem)m_lvAliases.NewItems[i];

				try
				{
					bool bAddProperty = true;

					// This back-reference is built from sTag and PATH_TRUNK_TERMINAL. It is added
					// only when the address does not already hold exactly this value, so the same
					// reference is never added twice.
					string				strSp = "cmatTag="+sTag+","+Common.PATH_TRUNK_TERMINAL;
					if(item.Entry.Attributes.ContainsKey("cmatTerminalRef"))
					{
						ArrayList strOldSp = ((CAttribute)item.Entry.Attributes["cmatTerminalRef"]).getValues();
						
						for(int j = 0 ; j < strOldSp.Count ; j ++)
						{
							if(((string)strOldSp[j]).CompareTo(strSp) == 0)
								bAddProperty = false;
						}
					}

					if(bAddProperty)
					{
						Hashtable oProp = new Hashtable();
						oProp.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", strSp, false));
						((DServer)m_oServerNode.DS).Ldap.addProperty(item.Entry.getDn(), oProp);
					}
				}
				catch(Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.ToString());
				}
			}

			// TechPrefix
			if ( m_oContentType == ContentType.ctAdd )
			{
				// On add, every prefix row is written at once as one multi-value attribute of the
				// new terminal.
				ArrayList			LstWork = new ArrayList();
				for(int i=0 ; this.m_lvTechPrefix.Items.Count > i ; i++)
				{
					LstWork.Add(this.m_lvTechPrefix.Items[i].Text);
				}

				if(LstWork.Count > 0)
				{
					oMemberTer.Add("cmatH323TechPrefix", new CAttribute("cmatH323TechPrefix", LstWork, false));
				}
			}
			else // modify
			{
				// cmatH323TechPrefix(Add)
				if(m_oAddedTechPrefix.Count > 0)
				{
					// On modify, only the prefixes added in this session are sent, as one add
					// operation on the terminal entry.
					Hashtable oProp = new Hashtable();
					oProp.Add("cmatH323TechPrefix", new CAttribute("cmatH323TechPrefix", m_oAddedTechPrefix, false));
					((DServer)m_oServerNode.DS).Ldap.addProperty(m_sTerminalPath, oProp);
				}

				// cmatH323TechPrefix(Delete)
				for(int i=0 ; i < m_oDeleteTechPrefix.Count ; i++)
				{
					// While some prefixes remain, each deleted value is removed on its own. When
					// the list is now empty, the whole attribute is removed instead. This runs
					// once for every deleted value.
					if(m_lvTechPrefix.Items.Count > 0)
					{
						string sValue = (string)m_oDeleteTechPrefix[i];
						((DServer)m_oServerNode.DS).Ldap.removeOneProperty(m_sTerminalPath, "cmatH323TechPrefix", sValue);
					}
					else // Delete Multi Value
					{
						ArrayList oArray = new ArrayList();
						oArray.Add("cmatH323TechPrefix");
						((DServer)m_oServerNode.DS).Ldap.removeProperties(m_sTerminalPath, oArray);
					}
				}
			}

			ArrayList lstTrans = new ArrayList();
			StringBuilder strTemp2 = new StringBuilder ();
			
			// Read from the translation control. -1 means that side has no translation.
			int Calling = this.m_oTranslation.CallingId;
			int Called = this.m_oTranslation.CalledId;

			// -1 means no translation is chosen, the same value the load path uses when a key is
			// missing. For example, calling 3 with no called value stores "calling=3", and both
			// set stores "calling=3&called=5".
			if (Calling != -1)
			{
				strTemp2.Append("calling=");
				strTemp2.Append(Calling.ToString());
			}	
			if (Called != -1)
			{
				if(strTemp2.Length != 0)
					strTemp2.Append("&");
				strTemp2.Append("called=");
				strTemp2.Append(Called.ToString());
			}
			if (strTemp2.Length > 0)
			{
				lstTrans.Add(strTemp2.ToString());
				oMemberTer.Add("cmatTranslation", new CAttribute("cmatTranslation", lstTrans, false));
			}

			if(m_oContentType == ContentType.ctAdd)
			{
				// The tag becomes the RDN of the new terminal entry under PATH_TRUNK_TERMINAL.
				oMemberTer.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
				CLdapEntry terminalEntry  = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_TRUNK_TERMINAL, "cmatTag", sTag, "cmocTerminal", oMemberTer);
				// The new DN is needed for the device entry's cmatTerminalRef, for the cmatOwner
				// write and for the call-manager command.
				m_sTerminalDn = terminalEntry.getDn();
				m_sTerminalPath = m_sTerminalDn;
			}
			else
			{
				// The old stored translation is compared with the newly built string. An empty new
				// string that differs from the old one means the user cleared both choices, so the
				// attribute is deleted.
				if(m_sOldTranslation.CompareTo(strTemp2.ToString()) != 0 && lstTrans.Count == 0)
				{
					// Every delete marker is added only if the key is not already present, because
					// Hashtable.Add throws on a duplicate key.
					if(!oMemberTer.ContainsKey("cmatTranslation"))
						oMemberTer.Add("cmatTranslation", new CAttribute("cmatTranslation", LdapModificationType.amtDelete));
				}

				// garbage removed..
				if ( this.m_nOldRouteGroupsCount > 0 && this.m_oRoutingPatternList.RoutingPatternList.Items.Count == 0 )
				{
					// Clearing every routing pattern also removes the routing-related address
					// attributes from the terminal entry.
					if(!oMemberTer.ContainsKey("cmatAddressId"))
						oMemberTer.Add("cmatAddressId", new CAttribute("cmatAddressId", LdapModificationType.amtDelete));
					if(!oMemberTer.ContainsKey("cmatAddressString"))
						oMemberTer.Add("cmatAddressString", new CAttribute("cmatAddressString", LdapModificationType.amtDelete));
				}

				// A changed location whose id is "-1" removes the stored location id.
				if (   this.tbLocation.isChanged() && this.m_sLocationId.CompareTo("-1") == 0 )
				{
					if(!oMemberTer.ContainsKey("apatLocationId"))
						oMemberTer.Add("apatLocationId", new CAttribute("apatLocationId", LdapModificationType.amtDelete));
				}

				// This uses the combo's isChanged, so an id that was never touched is left as it
				// is. When the selection is a "none" entry (id 0 or below), the stored id is
				// deleted.
				if (   this.cbPartitionAccessList.isChanged() && partitionAccessList.GetId() <= 0 )
				{
					if(!oMemberTer.ContainsKey("cmatCallClassId"))
						oMemberTer.Add("cmatCallClassId", new CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
				}

				// A rule changed to a "none" item, one with an id of 0 or below, removes the
				// stored rule id.
				if (   this.cbInboundAccessRule.isChanged() && inboundAccessRule.GetId() <= 0 )
				{
					if(!oMemberTer.ContainsKey("cmatAccessRuleId"))
						oMemberTer.Add("cmatAccessRuleId", new CAttribute("cmatAccessRuleId", LdapModificationType.amtDelete));
				}

				// Same rule for the malicious call filter.
				if (   this.cbMaliciousCallFilter.isChanged() && maliciousCallFilter.GetId() <= 0 )
				{
					if(!oMemberTer.ContainsKey("cmatMaliciousCallFilterId"))
						oMemberTer.Add("cmatMaliciousCallFilterId", new CAttribute("cmatMaliciousCallFilterId", LdapModificationType.amtDelete));
				}

				// An alias list that was changed and is now empty removes both parallel alias
				// attributes together.
				if ( m_lvAliases.isChanged() && this.m_lvAliases.Items.Count <= 0 )
				{
					if(!oMemberTer.ContainsKey("cmatH323Alias"))
						oMemberTer.Add("cmatH323Alias", new CAttribute("cmatH323Alias", LdapModificationType.amtDelete));
					if(!oMemberTer.ContainsKey("cmatRegAddressRef"))
						oMemberTer.Add("cmatRegAddressRef", new CAttribute("cmatRegAddressRef", LdapModificationType.amtDelete));
				}

				// A caller ID that was changed to empty removes the attribute instead of storing
				// an empty value.
				if (   this.tbCID.isChanged() && this.tbCID.Text.Length == 0 )
				{
					if(!oMemberTer.ContainsKey("cmatMyCID"))
						oMemberTer.Add("cmatMyCID", new CAttribute("cmatMyCID", LdapModificationType.amtDelete));
				}

				// On modify, the terminal entry is written only when a terminal reference was
				// loaded.
				if(m_sTerminalDn.Length > 0)
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sTerminalPath, oMemberTer);
			}

			// Trunk IP Entry Modify
			Hashtable member2 = new Hashtable();
			// Collects the device entry's attributes, on the same terms as oMemberTer above.
			if (Common.isUpdateAttribute(m_oContentType, m_tbDeviceName))
            {
                // Name
                member2.Add("cn", new CAttribute("cn", cn, true));
			}
			// Model, model type, terminal reference and registration type are written only when
			// the device entry is created.
			if(m_oContentType == ContentType.ctAdd)
			{
				// Model
				member2.Add("apatModel", new CAttribute("apatModel", sDnModel, true));

				// Model Type
				member2.Add("apatModelT", new CAttribute("apatModelT", ((int)DEVICETYPE.GATEWAY).ToString(), false));

				// Terminal Ref
				member2.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", m_sTerminalDn, true));

				// Registration Type
				member2.Add("apatRegT", new CAttribute("apatRegT", ((int)TERMINALREGTTYPE.trHardware).ToString(), false));
			}

			// Device Pool
			if (Common.isUpdateAttribute(m_oContentType, cbDevicePool))
			{
				if(devicePool != null)
				{
					member2.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", devicePool.GetId().ToString(), false));
				}
			}

			// Location Id
			if (Common.isUpdateAttribute(m_oContentType, tbLocation))
            {
                // The same location rule as the terminal entry, so both entries hold the same
                // location id.
                if (this.tbLocation.Text.Length > 0 && m_sLocationId.CompareTo("") != 0 && m_sLocationId.CompareTo("-1") != 0)
                {
                    member2.Add("apatLocationId", new CAttribute("apatLocationId", m_sLocationId, false));
                }
			}

			// PartitionAccessList Id
			if (Common.isUpdateAttribute(m_oContentType, cbPartitionAccessList))
			{
				if(partitionAccessList != null)
				{
					if(partitionAccessList.GetId() > 0)
					{
						member2.Add("cmatCallClassId", new CAttribute("cmatCallClassId", partitionAccessList.GetId().ToString(), false));
					}
				}
			}

			// An empty description is not written. On modify it is deleted further down.
			if (Common.isUpdateAttribute( m_oContentType, m_tbDeviceDesc ))
			{
				if(m_tbDeviceDesc.Text.Length > 0)
					member2.Add("description", new CAttribute("description", m_tbDeviceDesc.Text, false));
			}

			CLdapEntry devIpEntry = null;
			if(m_oContentType == ContentType.ctAdd)
			{
				// gatekeeper order
				member2.Add("apatTag", new CAttribute("apatTag", sCode, true));

				// new trunk-ip create..
				string[] sObjectClassValues = {"apocDevice", "cmocDevice"};
				// Created under strHandler with the apatTag RDN and the two device object classes.
				devIpEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(strHandler, "apatTag", sCode, sObjectClassValues, member2);
				devIpEntry.m_nEntryType = ((int)PATH_TYPE.PATH_ENDPOINTS);
				// The new row goes into the parent's list view at index 2 with image index 1. Its
				// columns come from CreateGKTrunkColumn.
				if(m_frame != null)
				{
					MnmItem item;
					item = new MnmItem(CreateGKTrunkColumn(), devIpEntry);
					item.Type = (int)PATH_TYPE.PATH_ENDPOINTS;

					item.ImageIndex = 1;
					this.m_frame.getListView(2).Items.Add(item);
				}

				// call manager entry have device
				try
				{
					// The terminal gets cmatOwner pointing back to the new device entry. Any
					// failure here is ignored and the save continues.
					Hashtable oMemberGk = new Hashtable();
					oMemberGk.Add("cmatOwner", new CAttribute("cmatOwner", devIpEntry.getDn(), false));
					((DServer)m_oServerNode.DS).Ldap.addProperty(m_sTerminalDn, oMemberGk);
				}
				catch(Exception)
				{
				}

				// The counter is saved only after both entries exist. Because of this, a failed
				// create does not use up the ids.
				counter.UpdateCountInfo();
			}
			else
			{
				// Mirrors the location, partition and description delete markers for the device
				// entry.
				if (this.tbLocation.isChanged() && m_sLocationId.CompareTo("-1") == 0 )
				{
					if ( member2.ContainsKey("apatLocationId") == false )
						member2.Add("apatLocationId", new CAttribute("apatLocationId", LdapModificationType.amtDelete));
				}
				if (   this.cbPartitionAccessList.isChanged() && partitionAccessList.GetId() <= 0 )
				{
					if(!member2.ContainsKey("cmatCallClassId"))
						member2.Add("cmatCallClassId", new CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
				}
				// An empty description on modify removes the attribute instead of storing an empty
				// value.
				if ( this.m_tbDeviceDesc.Text.Length == 0 )
				{
					if(!member2.ContainsKey("description"))
						member2.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
				}
				((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sDevicePath, member2);

				// Only the name, the state (when disabled), the pool and the description columns
				// are refreshed. The other columns keep their values.
				if(m_frame != null)
				{
					// The parent's selected row is taken to be the row for this gatekeeper. Its
					// columns 0, 2, 5 and 7 line up with the columns built in CreateGKTrunkColumn.
					MnmItem item = (MnmItem)m_frame.getListView(2).SelectedItems[0];
					if(item != null)
					{
						item.SubItems[0].Text = this.m_tbDeviceName.Text;
						if(m_cbEnable.Checked == false)
							item.SubItems[2].Text = Common.GetTerminalStateString((int)TERMINALSTATE.Disable);
						item.SubItems[5].Text = this.cbDevicePool.Text;
						item.SubItems[7].Text = this.m_tbDeviceDesc.Text;
					}
				}
				devIpEntry = null;
			}

			// The last-modified mark on the address tree is refreshed, because alias
			// back-references may have changed above.
			Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
			if(isEnableGk)
			{
				// Uses the same RDN value and the same per-host connection rules as the remove
				// phase.
				string trunkHost = Common.GetParsedRdnValue(Common.GetRdnText(m_sTerminalDn));
				// Cleared so that messages already shown by the remove phase are not shown again.
				disableFail = "";
				try
				{
					mgrHostList = Common.GetCallManagerAllHost(m_oServerNode);
					bool m_bIsSecure = true;
								
					for ( int i = 0 ; i < mgrHostList.Count ; i++ )
					{
						CSocketMgr m_wSockGkCmd = null;
						string[] ArIp = mgrHostList[i].ToString().Split('&');
						try
						{
							m_bIsSecure = true;
							if ( ArIp.Length > 4 && ArIp[4].CompareTo("FALSE") == 0 ) 
							{
								m_bIsSecure = false;
							} 
							m_wSockGkCmd = new CSocketMgr( ArIp[0], int.Parse(ArIp[1]), 1024, 5000, m_bIsSecure, ArIp[2], ArIp[3] );
							// One "update" per host. A failure is added to the list and the loop
							// moves on.
							m_wSockGkCmd.SendTcpCli( "/configure/call-manager/gatekeeper/update/" + trunkHost );
						}
						catch (Exception ex) 
						{
							disableFail += "[" + ArIp[0] + "] " + ex.Message + 
								"\r\nFailed update service the Gatekeeper! please confirm call manager IP.\r\n";

						}
						finally
						{
							if (( null != m_wSockGkCmd )) {
								m_wSockGkCmd.Dispose ();
								m_wSockGkCmd = null;
							}
						}
					}
				}
				catch(Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
					disableFail = ex.Message + "\r\n";
				}
				if ( disableFail.CompareTo("") != 0 )
					MessageBox.Show(this, disableFail, "Update Fail", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// These are the eight columns of the parent device list, in the order the modify path
		/// updates them. Columns 3 and 6 start empty, and the status starts as unknown.
		/// </summary>
		private string[] CreateGKTrunkColumn()
		{
			// The columns are name, type label, state, an empty column, trunk status, device pool,
			// an empty column, and description.
			string[] sItems = new string[8];
			sItems[0] = this.m_tbDeviceName.Text;
			sItems[1] = "H.323 Gatekeeper";
			if(m_cbEnable.Checked == false)
				sItems[2] = Common.GetTerminalStateString((int)TERMINALSTATE.Disable);
			else
				sItems[2] = Common.GetTerminalStateString((int)TERMINALSTATE.Normal_Unlocked);
			sItems[3] = "";
			sItems[4] = Common.GetTrunkStatusString((int)TERMINALSTATUS.UNKNOWN);
			sItems[5] = this.cbDevicePool.Text;
			sItems[6] = "";
			sItems[7] = this.m_tbDeviceDesc.Text;
			return sItems;
		}


		/// <summary>
		/// A sort order of None is treated as ascending. Sorting is always on the first column.
		/// </summary>
		public void SortAliasListByAddress()
		{
			this.m_lvAliases.BeginUpdate();
			// A comparer on column 0, the number column.
			ListViewItemComparer oSorter = new ListViewItemComparer(0);
			switch(m_oAliasSorting)
			{
				case SortOrder.Ascending:
				case SortOrder.None:
					oSorter.SortingType = SortOrder.Ascending;
					this.m_lvAliases.ListViewItemSorter = oSorter;
					this.m_lvAliases.Sort();
					break;
				case SortOrder.Descending:
					oSorter.SortingType = SortOrder.Descending;
					this.m_lvAliases.ListViewItemSorter = oSorter;
					this.m_lvAliases.Sort();
					break;
			}
			this.m_lvAliases.EndUpdate();
		}

		/// <summary>
		/// Same rule as SortAliasListByAddress, applied to the search results list.
		/// </summary>
		private void SortAddressListByAddress()
		{
			this.m_lvAddresses.BeginUpdate();
			ListViewItemComparer oSorter = new ListViewItemComparer(0);
			switch(m_oAddressSorting)
			{
				case SortOrder.Ascending:
				case SortOrder.None:
					oSorter.SortingType = SortOrder.Ascending;
					this.m_lvAddresses.ListViewItemSorter = oSorter;
					this.m_lvAddresses.Sort();
					break;
				case SortOrder.Descending:
					oSorter.SortingType = SortOrder.Descending;
					this.m_lvAddresses.ListViewItemSorter = oSorter;
					this.m_lvAddresses.Sort();
					break;
			}
			this.m_lvAddresses.EndUpdate();
		}

		/// <summary>
		/// An exact match on the first column, the number text. It scans every alias row.
		/// </summary>
		private bool IsRegAddress(string sNumber)
		{
			for(int i=0 ; i < this.m_lvAliases.Items.Count ;i++)
			{
				MnmItem item = (MnmItem)this.m_lvAliases.Items[i];
				if(item.SubItems[0].Text.CompareTo(sNumber) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Copies each selected search row into the alias list, keeping its entry, type and IVR
		/// name. With no selection it only warns.
		/// </summary>
		private void AddAlias()
		{
			if (this.m_lvAddresses.SelectedItems.Count > 0)
			{
				for(int i=0 ; i < this.m_lvAddresses.SelectedItems.Count ; i++)
				{
					MnmItem selItem = (MnmItem)this.m_lvAddresses.SelectedItems[i];
					CLdapEntry entry = selItem.Entry;

					// A number that is already in the alias list is refused with a warning. The
					// other selected rows are still processed.
					if( IsRegAddress(selItem.Text) )
					{
						MessageBox.Show(this, "Already address number("+selItem.Text+") registered.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						string sAddress = "";
						string[] items = new string[2];

						// The number and type label are copied as they are. The number also
						// becomes the key in the tracking lists.
						items[0] = selItem.SubItems[0].Text;
						items[1] = selItem.SubItems[1].Text;
						sAddress = items[0];

						MnmItem oItem = new MnmItem(items, entry);
						oItem.Type = selItem.Type;
						oItem.Id = selItem.Id;
						this.m_lvAliases.Items.Add(oItem);

						int nIndex = -1;
						// When an address is added back after being deleted in this session, its
						// pending delete is cancelled instead of being recorded as a new addition.
						// The match is made on cmatAddressString.
						for(int j=0 ; j < m_oDeleteAliases.Count ; j++)
						{
							CLdapEntry compEntry = (CLdapEntry)m_oDeleteAliases[j];
							if(compEntry.Attributes.ContainsKey("cmatAddressString"))
							{
								string sComp = ((CAttribute)compEntry.Attributes["cmatAddressString"]).Value;
								if(sComp.CompareTo(sAddress) == 0)
								{
									nIndex = j;
									break;
								}
							}
						}
						if(nIndex != -1)
						{
							m_oDeleteAliases.RemoveAt(nIndex);
						}
						else
						{
							m_oAddedAliases.Add(sAddress);
						}
					}				
				}
			}
			else
			{
				MessageBox.Show(this, "Please select addresses.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Removes every selected alias row. The tracking lists record what this means for the
		/// directory.
		/// </summary>
		private void DeleteAlias()
		{
			if (this.m_lvAliases.SelectedItems.Count > 0)
			{
				// Each pass removes index 0 until no rows are selected. This avoids the shifting
				// indices that a for loop over SelectedItems would hit.
				while(this.m_lvAliases.SelectedItems.Count != 0)
				{
					MnmItem selItem = (MnmItem)this.m_lvAliases.SelectedItems[0];
					CLdapEntry entry = selItem.Entry;
					string sAddress = "";
					sAddress = selItem.SubItems[0].Text;
					selItem.Remove();

					int nIndex = -1;
					// Removing an alias that was added in this session only undoes that addition.
					// Otherwise the directory entry is recorded for deletion.
					nIndex = m_oAddedAliases.IndexOf(sAddress);
					if(nIndex != -1)
					{
						m_oAddedAliases.RemoveAt(nIndex);
					}
					else
					{
						// These tracking lists feed IsChangeProperties. The directory writes in
						// AddGatekeeper use the alias list's own NewItems and RemoveItems.
						m_oDeleteAliases.Add(entry);
					}
				}
			}
			else
			{
				MessageBox.Show(this, "Please select aliases.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Validation runs before any write. DialogResult is set to OK only after AddGatekeeper
		/// returns without throwing.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (IsValidate()) 
				{
					this.Cursor = Cursors.WaitCursor;
					// Any exception thrown while saving keeps the dialog open. The message is
					// shown and the server connection is restarted.
					AddGatekeeper();
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Passes the error text to Common.Main.TimeoutRestart with this server node.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// After a valid prefix is added to the list, the text box is cleared for the next entry.
		/// </summary>
		private void m_btnPrefixAdd_Click(object sender, System.EventArgs e)
		{
			if (this.IsValidTechPrefix())
			{
				string sValue = m_tbPrefix.Text;
				m_lvTechPrefix.Items.Add(new ListViewItem(this.m_tbPrefix.Text));
				m_tbPrefix.Text = "";

				// For Modify Mode
				int nIndex = -1;
				// Adding a prefix that is waiting to be deleted cancels that delete, so the
				// directory sees no change. For example, deleting "9" and then adding "9" again
				// leaves both lists empty.
				nIndex = m_oDeleteTechPrefix.IndexOf(sValue);
				if(nIndex != -1)
				{
					m_oDeleteTechPrefix.RemoveAt(nIndex);
				}
				else
				{
					m_oAddedTechPrefix.Add(sValue);
				}
			}
		}

		/// <summary>
		/// Removes every selected prefix row, always taking the first selected one, and updates the
		/// tracking lists for each.
		/// </summary>
		private void m_btnPrefixDelete_Click(object sender, System.EventArgs e)
		{
			if (this.m_lvTechPrefix.SelectedItems.Count > 0)
			{
				string sValue = "";
				while(this.m_lvTechPrefix.SelectedItems.Count != 0)
				{
					sValue = this.m_lvTechPrefix.SelectedItems[0].Text;
					this.m_lvTechPrefix.Items.Remove(this.m_lvTechPrefix.SelectedItems[0]);

					// For Modify Mode
					int nIndex = -1;
					// The same idea in reverse: deleting a prefix added in this session only drops
					// it from the added list.
					nIndex = m_oAddedTechPrefix.IndexOf(sValue);
					if(nIndex != -1)
					{
						m_oAddedTechPrefix.RemoveAt(nIndex);
					}
					else
					{
						m_oDeleteTechPrefix.Add(sValue);
					}
				}
			}
			else
			{
				MessageBox.Show(this, "Select the tech prefix.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Delete starts disabled in the designer and is enabled only while a prefix is selected.
		/// </summary>
		private void m_lvTechPrefix_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.m_lvTechPrefix.SelectedItems.Count > 0)
				this.m_btnPrefixDelete.Enabled = true;
			else
				this.m_btnPrefixDelete.Enabled = false;
		}

		/// <summary>
		/// The button and a double-click on a search row both call AddAlias.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			AddAlias();
		}

		/// <summary>
		/// The button and a double-click on an alias row both call DeleteAlias.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			DeleteAlias();
		}

		private void m_lvAddresses_DoubleClick(object sender, System.EventArgs e)
		{
			AddAlias();
		}

		private void m_lvAliases_DoubleClick(object sender, System.EventArgs e)
		{
			DeleteAlias();
		}
		
		/// <summary>
		/// Each header click flips the order, starting with descending, and sorts by the column
		/// that was clicked.
		/// </summary>
		private void m_lvAddresses_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Sorts by the clicked column. The shared state is also what SortAddressListByAddress
			// reads, though that method always sorts column 0.
			ListViewItemComparer oSorter = new ListViewItemComparer(e.Column);
			switch(m_oAddressSorting)
			{
				case SortOrder.Ascending:
				case SortOrder.None:
					oSorter.SortingType = SortOrder.Descending;
					m_lvAddresses.ListViewItemSorter = oSorter;
					m_lvAddresses.Sort();
					m_oAddressSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oSorter.SortingType = SortOrder.Ascending;
					m_lvAddresses.ListViewItemSorter = oSorter;
					m_lvAddresses.Sort();
					m_oAddressSorting = SortOrder.Ascending;
					break;
			}
		}

		/// <summary>
		/// Same toggle as the address list, using the alias sort state.
		/// </summary>
		private void m_lvAliases_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer oSorter = new ListViewItemComparer(e.Column);
			switch(m_oAliasSorting)
			{
				case SortOrder.Ascending:
				case SortOrder.None:
					oSorter.SortingType = SortOrder.Descending;
					m_lvAliases.ListViewItemSorter = oSorter;
					m_lvAliases.Sort();
					m_oAliasSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oSorter.SortingType = SortOrder.Ascending;
					m_lvAliases.ListViewItemSorter = oSorter;
					m_lvAliases.Sort();
					m_oAliasSorting = SortOrder.Ascending;
					break;
			}
		}

		private void miAddServer_Click(object sender, System.EventArgs e)
		{
			// The list view is passed to the dialog by ref. This method adds no row itself.
			ServerListPropertiesFrm frm = new ServerListPropertiesFrm(ref lvGkServerList);
			// New servers default to port 1719.
			frm.SetDefaultPort("1719");
			frm.ShowDialog(this);
		}

		/// <summary>
		/// Only the first selected row is removed, and only after the user confirms.
		/// </summary>
		private void miRemoveServer_Click(object sender, System.EventArgs e)
		{
			if (this.lvGkServerList.SelectedItems.Count > 0)
			{
				if (MessageBox.Show(this, "Do you want to delete this server list?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					MnmItem selItem = (MnmItem)this.lvGkServerList.SelectedItems[0];
					this.lvGkServerList.Items.Remove(selItem);
					// After a removal, the rows are numbered again from 1 in their current order.
					refreshServerListNumbers();
				}
			}			
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			if (this.lvGkServerList.SelectedItems.Count > 0)
			{
				MnmItem selItem = (MnmItem)this.lvGkServerList.SelectedItems[0];
				// Address, port and id of the first selected row are passed to the dialog together
				// with the list.
				ServerListPropertiesFrm frm = new ServerListPropertiesFrm(selItem.SubItems[1].Text, selItem.SubItems[2].Text, selItem.Id,
					ref lvGkServerList);
				frm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Only right-clicks change the context menu state. Other buttons leave it as it is.
		/// </summary>
		private void lvGkServerList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				MnmItem item = (MnmItem)this.lvGkServerList.GetItemAt(e.X, e.Y);
				if (item != null)
				{
					// Right-clicking on a row turns on every menu entry. Right-clicking on empty
					// space turns off only Remove and Properties, so Add stays available.
					for (int i = 0; i < this.cmServerList.MenuItems.Count; i++)
						this.cmServerList.MenuItems[i].Enabled = true;
				}
				else
				{
					this.miRemoveServer.Enabled = false;
					this.miProperties.Enabled = false;
				}
			}			
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.lvGkServerList.SelectedItems.Count == 0)
					return;
				
				// The first selected row is moved. The top row cannot move up.
				int index = this.lvGkServerList.SelectedItems[0].Index;
				if (this.lvGkServerList.SelectedItems.Count > 0 && index != 0)
				{				
					MnmItem selItem = (MnmItem)this.lvGkServerList.Items[index];					
					string[] sValue = new string[3];
					// Moving up swaps two rows by building new items with swapped numbers. For
					// example, with index 2, the selected row becomes "2" at index 1 and the row
					// above becomes "3" at index 2.
					sValue[0] = index +"";
					sValue[1] = selItem.SubItems[1].Text;
					sValue[2] = selItem.SubItems[2].Text;
					MnmItem newItem = new MnmItem(sValue, 0, null);
					newItem.Id = selItem.Id;

					MnmItem upItem = (MnmItem)this.lvGkServerList.Items[index - 1];
					sValue[0] = (index+1) +"";
					sValue[1] = upItem.SubItems[1].Text;
					sValue[2] = upItem.SubItems[2].Text;
					MnmItem upNewItem = new MnmItem(sValue, 0, null);
					upNewItem.Id = upItem.Id;

					// The rebuilt items replace the two rows, and the Id copies keep each row's
					// optional id.
					this.lvGkServerList.Items[index] = upNewItem;
					this.lvGkServerList.Items[index - 1] = newItem;
					this.lvGkServerList.Items[index - 1].Selected = true;
					this.lvGkServerList.Focus();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}			
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.lvGkServerList.SelectedItems.Count == 0)
					return;
				
				int index = this.lvGkServerList.SelectedItems[0].Index;
				// The last row cannot move down.
				if (this.lvGkServerList.SelectedItems.Count > 0 && this.lvGkServerList.Items.Count - 1 > index)
				{				
					MnmItem selItem = (MnmItem)this.lvGkServerList.Items[index];					
					string[] sValue = new string[3];
					// Moving down is the mirror case. With index 0, the selected row becomes "2"
					// at index 1 and the row below becomes "1" at index 0.
					sValue[0] = (index+2) +"";
					sValue[1] = selItem.SubItems[1].Text;
					sValue[2] = selItem.SubItems[2].Text;
					MnmItem newItem = new MnmItem(sValue, 0, null);
					newItem.Id = selItem.Id;

					MnmItem upItem = (MnmItem)this.lvGkServerList.Items[index + 1];
					sValue[0] = (index+1) +"";
					sValue[1] = upItem.SubItems[1].Text;
					sValue[2] = upItem.SubItems[2].Text;
					MnmItem upNewItem = new MnmItem(sValue, 0, null);
					upNewItem.Id = upItem.Id;

					// The swapped rows keep their ids, and the moved row stays selected.
					this.lvGkServerList.Items[index] = upNewItem;
					this.lvGkServerList.Items[index + 1] = newItem;
					this.lvGkServerList.Items[index + 1].Selected = true;
					this.lvGkServerList.Focus();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}			
		}

		private void ckKeepGkOnRRJ_MouseEnter(object sender, System.EventArgs e)
		{
			m_oToolTip.SetToolTip(this.ckKeepGkOnRRJ, "enable keep trying registration to a GK on receiving RRJ.");
		}

		private void llDevicePool_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the device pool editor for the DN of the selected pool's entry.
			ListObject devicePool = (ListObject)this.cbDevicePool.SelectedItem;
			// The ids -1 and 0 are the "none" entries, and they have no directory entry to open.
			if(devicePool != null && devicePool.GetId() != -1 && devicePool.GetId() != 0)
			{
				weltedex.ui.system.prop.DevicePoolPropertiesFrm frm = new weltedex.ui.system.prop.DevicePoolPropertiesFrm(null, m_oServerNode, devicePool.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		private void llLocation_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// When the dialog is cancelled, both the shown name and m_sLocationId are left
			// unchanged.
			weltedex.ui.system.SelectLocationDlg selDlg = new weltedex.ui.system.SelectLocationDlg(m_oServerNode);
			if(selDlg.ShowDialog(this) == DialogResult.OK)
			{
				this.tbLocation.Text = selDlg.SelectItem.Text;
				// The chosen location's id is kept for saving. The text box shows only its name.
				this.m_sLocationId = selDlg.SelectItem.Id;					
			}
		}

		private void llPartitionAccessList_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the call class editor for the DN of the selected list's entry. The "none" ids
			// -1 and 0 open nothing.
			ListObject partitionAccessList = (ListObject)this.cbPartitionAccessList.SelectedItem;
			if(partitionAccessList != null && partitionAccessList.GetId() != -1 && partitionAccessList.GetId() != 0)
			{
				weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm frm = new weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm(null, m_oServerNode, partitionAccessList.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		private void cbDevicePool_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The "Edit" link is enabled only for a real pool. A null selection or the ids -1 and
			// 0 disable it.
			ListObject devicePool = (ListObject)this.cbDevicePool.SelectedItem;
			if(devicePool != null && 
				devicePool.GetId() != -1 && 
				devicePool.GetId() != 0)
			{
				this.llDevicePool.Enabled = true;
			}
			else
			{
				this.llDevicePool.Enabled = false;
			}
		}

		private void cbPartitionAccessList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same rule as the device pool link.
			ListObject partitionAccessList = (ListObject)this.cbPartitionAccessList.SelectedItem;
			if(partitionAccessList != null && partitionAccessList.GetId() != -1 && partitionAccessList.GetId() != 0)
			{
				this.llPartitionAccessList.Enabled = true;
			}
			else
			{
				this.llPartitionAccessList.Enabled = false;
			}
		}

		/// <summary>
		/// The link handlers are called directly so that each "Edit" link matches the current
		/// selection even when no selection event has fired.
		/// </summary>
		private void changedAllCombo()
		{
			// Each handler ignores its arguments, so passing null is enough.
			this.cbDevicePool_SelectedIndexChanged(null, null);
			this.cbPartitionAccessList_SelectedIndexChanged(null, null);
			cbInboundAccessRule_SelectedIndexChanged(null, null);
			cbMaliciousCallFilter_SelectedIndexChanged(null, null);
		}

		private void miAddressProperties_Click(object sender, System.EventArgs e)
		{
			MnmItem selItem = null;
			// Both lists share this context menu. Focus decides which list's selection is used.
			if(m_lvAddresses.Focused)
			{
				selItem = (MnmItem)m_lvAddresses.SelectedItems[0];
			}
			else
			{
				selItem = (MnmItem)m_lvAliases.SelectedItems[0];
			}			

			// Rows without a directory entry open nothing.
			if(selItem.Entry == null)
			{
				return;
			}

			if(selItem != null)
			{
				// The editor is chosen by address type. Any type not listed here opens nothing.
				switch(selItem.Type)
				{
					case (int)AddressType.atHuntGroup:
						weltedex.ui.services.cm.feature.prop.HuntPropertiesFrm hFrm = new weltedex.ui.services.cm.feature.prop.HuntPropertiesFrm(null, m_oServerNode, selItem.Entry.getDn());
						hFrm.ShowDialog(this);
						break;
					case (int)AddressType.atIvrScript:
						// IVR addresses open a different service editor depending on the stored
						// IVR service name. Names that match none of these open nothing.
						if(selItem.Id.CompareTo("attendant") == 0)
						{
							weltedex.ui.services.cm.service.AutoAttendantServiceFrm aFrm = new weltedex.ui.services.cm.service.AutoAttendantServiceFrm(m_oServerNode);
							aFrm.ShowDialog(this);
						}
						else if(selItem.Id.CompareTo("dial") == 0)
						{
							weltedex.ui.services.cm.service.MusicAndAnnouncementServiceFrm mFrm = new weltedex.ui.services.cm.service.MusicAndAnnouncementServiceFrm(m_oServerNode);
							mFrm.ShowDialog(this);
						}
						else if(selItem.Id.CompareTo("interpreter") == 0)
						{
							weltedex.ui.services.ivr.prop.IvrServicePropertiesFrm iFrm = new weltedex.ui.services.ivr.prop.IvrServicePropertiesFrm(null, m_oServerNode, selItem.Entry.getDn());
							iFrm.ShowDialog(this);
						}
						else if(selItem.Id.CompareTo("vmail_rec") == 0 || selItem.Id.CompareTo("vmail") == 0)
						{
							weltedex.ui.services.cm.service.VoiceMailServiceFrm vFrm = new weltedex.ui.services.cm.service.VoiceMailServiceFrm(m_oServerNode);
							vFrm.ShowDialog(this);
						}
						break;
					case (int)AddressType.atPhone:
						weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm pFrm = new weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm(null, m_oServerNode, selItem.Entry.getDn());
						pFrm.ShowDialog(this);
						break;
					case (int)AddressType.atRoute:
						weltedex.ui.services.cm.dialplan.prop.RouteAddressPropertiesFrm rFrm = new weltedex.ui.services.cm.dialplan.prop.RouteAddressPropertiesFrm(null, m_oServerNode, selItem.Entry.getDn());
						rFrm.ShowDialog(this);
						break;
					case (int)AddressType.atParkingGroup:
						weltedex.ui.services.cm.feature.prop.ParkPropertiesFrm kFrm = new weltedex.ui.services.cm.feature.prop.ParkPropertiesFrm(null, m_oServerNode, selItem.Entry.getDn());
						kFrm.ShowDialog(this);
						break;
					case (int)AddressType.atTransformPattern:
						weltedex.ui.services.cm.dialplan.prop.TranslationPatternPropertiesFrm tFrm = new weltedex.ui.services.cm.dialplan.prop.TranslationPatternPropertiesFrm(null, m_oServerNode, selItem.Entry.getDn());
						tFrm.ShowDialog(this);
						break;
					case (int)AddressType.atConference:
						string sOwner = "";
						// A conference entry is edited through its owner. Without a cmatOwner,
						// nothing opens.
						if(selItem.Entry.Attributes.ContainsKey("cmatOwner"))
						{
							sOwner = ((CAttribute)selItem.Entry.Attributes["cmatOwner"]).Value;
						}
						if(sOwner.CompareTo("") != 0)
						{
							weltedex.ui.services.conference.prop.ConferencePropertiesFrm cFrm = new weltedex.ui.services.conference.prop.ConferencePropertiesFrm(null, m_oServerNode, sOwner);
							cFrm.ShowDialog(this);
						}
						break;
				}
			}
		}

		private void m_lvAddresses_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Both address lists use this handler, so the list is taken from sender.
				// Properties is enabled only when the click lands on a row, and any exception is
				// swallowed.
				CListView srcView = (CListView)sender;
				MnmItem item = (MnmItem)srcView.GetItemAt(e.X, e.Y);
				if (item != null)
				{
					miAddressProperties.Enabled = true;
				}
				else
				{
					this.miAddressProperties.Enabled = false;
				}
			}
			catch(Exception)
			{
			}
		}

		private void refreshServerListNumbers()
		{
			// Row i gets the number i + 1, so after removing row 2 of 3 the rows read 1 and 2.
			for (int i = 0; i < this.lvGkServerList.Items.Count; i++)
			{
				MnmItem item = (MnmItem)this.lvGkServerList.Items[i];	
				item.SubItems[0].Text = (i + 1) + "";
			}
		}

		private void cbInboundAccessRule_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The link is enabled only for a real access rule. A null selection or the ids -1 and
			// 0 disable it.
			ListObject inboundAccessRule = (ListObject)this.cbInboundAccessRule.SelectedItem;
			if(inboundAccessRule != null && inboundAccessRule.GetId() != -1 && inboundAccessRule.GetId() != 0)
			{
				this.llInboundAccessRule.Enabled = true;
			}
			else
			{
				this.llInboundAccessRule.Enabled = false;
			}
		}

		private void llInboundAccessRule_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject inboundAccessRule = (ListObject)this.cbInboundAccessRule.SelectedItem;
			// Opens the inbound access rule editor for the DN of the selected rule's entry.
			if(inboundAccessRule != null && inboundAccessRule.GetId() != -1 && inboundAccessRule.GetId() != 0)
			{
				weltedex.ui.services.cm.dialplan.prop.InboundAccessRulePropertiesFrm frm = new weltedex.ui.services.cm.dialplan.prop.InboundAccessRulePropertiesFrm(null, m_oServerNode, inboundAccessRule.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		private void cbMaliciousCallFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same rule for the malicious call filter link.
			ListObject maliciousCallFilter = (ListObject)this.cbMaliciousCallFilter.SelectedItem;
			if (maliciousCallFilter != null && maliciousCallFilter.GetId() != -1 && maliciousCallFilter.GetId() != 0)
			{
				this.llMaliciousCallFilter.Enabled = true;
			}
			else
			{
				this.llMaliciousCallFilter.Enabled = false;
			}
		}

		private void llMaliciousCallFilter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ListObject maliciousCallFilter = (ListObject)this.cbMaliciousCallFilter.SelectedItem;
			if (maliciousCallFilter != null && maliciousCallFilter.GetId() != -1 && maliciousCallFilter.GetId() != 0)
			{
                // Unlike the other editors, this one also receives ctModify as its mode.
                weltedex.ui.services.cm.feature.prop.MaliciousCallFilterPropertiesFrm frm = new weltedex.ui.services.cm.feature.prop.MaliciousCallFilterPropertiesFrm(null, m_oServerNode, ContentType.ctModify, maliciousCallFilter.Entry.getDn());
				frm.ShowDialog(this);
			}
		}
	}
}
