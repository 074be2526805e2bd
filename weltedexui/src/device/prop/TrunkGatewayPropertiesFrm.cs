/*
 * Edits a trunk gateway stored as two linked directory entries: a device entry, and a terminal
 * entry that the device names through cmatTerminalRef. The two-argument constructor fills the
 * combos and sets defaults. The three-argument one chains to it, then overwrites the controls from
 * both stored entries and keeps what the save needs in fields. On Ok, IsValidate runs its checks
 * in order, then btnOk_Click fills one attribute table per entry and either creates both entries
 * or writes both back. The combo handlers enable an Edit link only for a real selection, and the
 * links open the matching dialogs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.share;
using weltedex.ui.search;

namespace weltedex.ui.device.prop
{
	/// <summary>
	/// Summary description for TrunkGatewayPropertiesFrm.
	/// </summary>
	public class TrunkGatewayPropertiesFrm : System.Windows.Forms.Form
	{
		#region 멤버 변수(member variable)
		/// <summary>
		/// Chooses between creating new entries and updating existing ones. It starts as ctAdd and
		/// only the three-argument constructor switches it to ctModify. IsValidate, every
		/// isUpdateAttribute call and the add and modify branches in btnOk_Click all read it.
		/// </summary>
		private weltedex.comm.ContentType      m_oContentType     = weltedex.comm.ContentType.ctAdd;

		/// <summary>
		/// Parent list window, which may be null. When set, its CurrentDn becomes the parent DN of
		/// a new device, and its list view 2 gets the new row or has its selected row updated. When
		/// null, both steps are skipped and PATH_DEVICES is used as the parent.
		/// </summary>
		private DeviceIntegratedListFrm  m_oFrame           = null		          ; 
		/// <summary>
		/// Server node whose DServer supplies the Ldap object for every read and write in this
		/// form. It is also handed to the routing pattern list, the translation control and the
		/// dialogs opened by the links.
		/// </summary>
		private weltedex.share.MenuNode        m_oServerNode      = null		          ; 

        /// <summary>
        /// DN of the device entry being edited. It is set only in modify mode and is the target of
        /// the device-side write.
        /// </summary>
        private string                   m_sDeviceDn        = ""                  ;
        /// <summary>
        /// Terminal DN read from the device's cmatTerminalRef at load. Modify mode writes the
        /// terminal attributes to this DN. Add mode leaves it empty and composes a new DN from the
        /// new terminal tag instead.
        /// </summary>
        private string                   m_sTerminalDn      = ""                  ;
        private string                   m_sOldTranslation  = ""                  ;
        /// <summary>
        /// The terminal's cmatTag value. It keys the routing pattern list and is passed to the
        /// modify-mode duplicate IP check. In add mode it stays empty.
        /// </summary>
        private string                   m_sTerminalId      = ""                  ;
        private int                      m_nOldRouteGroupsCount = 0               ;
        /// <summary>
        /// Device name as loaded; empty in add mode. IsValidate runs the duplicate-name lookup only
        /// when the current name differs from this value, so an unchanged name in modify mode is
        /// not reported as a duplicate of itself.
        /// </summary>
        private string                   m_sOldName         = ""                  ;
        /// <summary>
        /// The part of the stored cmatProps that this dialog does not own. The save puts it back in
        /// front of the rebuilt keys. It is empty in add mode or when the terminal has no
        /// cmatProps.
        /// </summary>
        private string                   m_sOtherPropsText  = ""                  ;

        private System.Collections.Hashtable m_oCurrentRoutingHash = new Hashtable();

        private System.Collections.ArrayList m_oUnknownAddressId = new ArrayList();

        /// <summary>
        /// Id of the chosen location, with "-1" meaning none. The Select link and the modify load
        /// set it. The save writes apatLocationId only when it is neither "-1" nor empty, and
        /// otherwise deletes it on modify.
        /// </summary>
        private string     m_sLocationId                     = "-1"               ;

        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label m_lbCalling;
        private System.Windows.Forms.Label m_lbCalled;
        private weltedex.share.control.CComboBox m_cbCalling;
        private weltedex.share.control.CComboBox m_cbCalled;
        /// <summary>
        /// Gets the server node in the add constructor. In modify mode it loads the list for
        /// m_sTerminalId after the terminal entry has been read.
        /// </summary>
        private weltedex.ui.component.SetRoutingPatternList m_oRoutingPatternList;
        private weltedex.share.control.CTextBox tbDeviceName;
        private weltedex.share.control.CComboBox cbSignalingProtocol;
        private weltedex.share.control.CTextBox tbDescription;
        private weltedex.share.control.CTextBox tbIpAddress;
        private weltedex.share.control.CTextBox tbSignalingPort;
        private weltedex.share.control.CComboBox cbIpVersion;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label label7;
        private weltedex.share.control.CComboBox cbNetworkDomain;
        private weltedex.share.control.CComboBox cbDevicePool;
        private System.Windows.Forms.Label lbDevicePool;
        private System.Windows.Forms.TabControl tcTrunk;
        private System.Windows.Forms.TabPage tpTrunk;
        private System.Windows.Forms.TabPage tpRoutingPattern;
        private System.Windows.Forms.TabPage tpOption;
        private weltedex.share.control.CCheckBox ckExternalDevice;
        private weltedex.share.control.CCheckBox ckMRBT;
        private System.Windows.Forms.Label label9;
        private weltedex.share.control.CComboBox cbCallPriority;
        private System.Windows.Forms.Label label10;
        private weltedex.share.control.CComboBox cbPartitionAccessList;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lbPresentation;
        private weltedex.share.control.CComboBox cbPresentation;
        private System.Windows.Forms.Label lbCID;
        private weltedex.share.control.CTextBox tbCID;
        private weltedex.share.control.CComboBox cbDtmfRelay;
        private System.Windows.Forms.Label label8;
        private weltedex.share.control.CCheckBox ckUseMusicOnHold;
        private weltedex.share.control.CCheckBox ckNotelHoldMethod;
        private weltedex.share.control.CCheckBox ckRtpProxyRequired;
        /// <summary>
        /// Holds the calling and called translation ids, with -1 in either meaning none. The modify
        /// load sets them from cmatTranslation, and btnOk_Click reads them back to rebuild that
        /// attribute.
        /// </summary>
        private weltedex.ui.component.SetTranslation m_oTranslation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.LinkLabel llLocation;
        private System.Windows.Forms.LinkLabel llPartitionAccessList;
        private System.Windows.Forms.LinkLabel llDevicePool;
        private weltedex.share.control.CComboBox cbAARPartitionAccessList;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.LinkLabel llAARPartitionAccessList;
        private weltedex.share.control.CCheckBox ckNoCDR;
        /// <summary>
        /// Read-only location name. Only the Select link changes it, and it sets m_sLocationId in
        /// the same step, so the shown text and the saved id stay paired.
        /// </summary>
        private weltedex.share.control.CTextBox tbLocation;
        private System.Windows.Forms.LinkLabel llInboundAccessRule;
        private weltedex.share.control.CComboBox cbInboundAccessRule;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TabPage tpFailCallRedirection;
        /// <summary>
        /// Receives the whole cmatProps string on load through setProperties, and its ToString()
        /// supplies the redirection part when cmatProps is rebuilt. Its check boxes and target
        /// fields also count in the change test for cmatProps. IsValidate requires a target IP and
        /// port while its main box is checked.
        /// </summary>
        private weltedex.ui.component.SetFailCallRedirection m_oSetFailCallRedirection;
        /// <summary>
        /// Range is 10 to 86400 seconds with a default of 60. Its Value is written into cmatProps
        /// as keepalive.expire.
        /// </summary>
        private weltedex.share.control.CNumericUpDown nudKeepaliveTimeout;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Keys "0" Disable, "1" Register and "2" Option. The key drives trunk.keep.alive,
        /// keepalive.method and the cmatRegT/apatRegT pair. On modify it also decides whether the
        /// list row's state text is reset.
        /// </summary>
        private weltedex.share.control.CComboBox cbKeepAliveMethod;
        private System.Windows.Forms.Label label14;
        private weltedex.share.control.CComboBox cbMaliciousCallFilter;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.LinkLabel llMaliciousCallFilter;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		
		#region 생성자(Constructor) & 소멸자(Destructor)
        /// <summary>
        /// Add mode: builds the controls, fills every combo and selects defaults, then passes the
        /// server node to the routing pattern and translation controls. The modify constructor
        /// chains to this one, so all of this also runs before a stored trunk is loaded over it.
        /// </summary>
        public TrunkGatewayPropertiesFrm(DeviceIntegratedListFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The server node is stored before InitCombo runs, because InitCombo reads it for the
            // network domain list and the directory-backed combos below use it as well.
            m_oServerNode      = oServerNode;
            m_oFrame           = oFrame;

            // InitCombo selects the first entry of each fixed list, so a new trunk starts as SIP
            // over IPv4, with Rtp-2833 DTMF relay and keep-alive disabled.
            this.InitCombo();

            // Fills the default port for the initially selected protocol (SIP, 5060) before the
            // edit constructor may load a stored port.
            SetProtocolTChanged();

            // Fills the device pool combo from the directory. Whatever the loader selects,
            // changedAllCombo at the end applies the Edit-link rule to this combo and the other
            // directory-backed combos.
            weltedex.comm.DeviceFactory.loadDevicePoolCombo(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, ref cbDevicePool);
            // Call priority and presentation use fixed lists built here, with defaults of "4" and
            // Default.
            InitCallPriority();
            InitCIDShowType();

            // One call fills both the partition access list combo and the AAR partition access
            // list combo.
            weltedex.comm.CmDataFactory.loadPartitionAccessListCombo(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, ref cbPartitionAccessList, ref cbAARPartitionAccessList);
            // The inbound access rule and malicious call filter combos are filled the same way. On
            // modify, their item ids are matched against cmatAccessRuleId and
            // cmatMaliciousCallFilterId.
            weltedex.comm.CmDataFactory.loadInboundAccessRuleCombo(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, ref cbInboundAccessRule);
            weltedex.comm.CmDataFactory.loadMaliciousCallFilterCombo(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, ref cbMaliciousCallFilter);

            // Both embedded controls get the server node before use. In modify mode,
            // LoadRoutingPatternList is called later with the terminal tag.
            m_oRoutingPatternList.SetServerNode(m_oServerNode);
            m_oTranslation.Init(m_oServerNode);

            // The modify constructor replaces this title after this constructor returns.
            this.Text = "Add a New Trunk Gateway";
            // Sets the Edit links for the defaults now. Modify mode calls it again once the stored
            // values are in the combos.
            changedAllCombo();
            tbLocation.disableFlag();
		}

        /// <summary>
        /// Modify mode: runs the add constructor first for combo setup and defaults, then
        /// overwrites the controls with values read from the device entry and its terminal entry
        /// (cmatTerminalRef).
        /// </summary>
        public TrunkGatewayPropertiesFrm(DeviceIntegratedListFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath)
            : this(oFrame, oServerNode)
        {
            // Any exception while reading ends the rest of the load. This includes a missing cn or
            // cmatTerminalRef, or a non-numeric id passed to Int32.Parse. The exception is logged,
            // its message goes to TimeoutRestart, and controls not yet loaded keep their add-mode
            // defaults. The code after the catch still refreshes the Edit links.
            try
            {
                // Set first, so validation and save both treat this dialog as an update of
                // existing entries.
                m_oContentType     = weltedex.comm.ContentType.ctModify;
                this.Text = "Trunk Gateway Properties";

                m_sDeviceDn = sPath;

                // The location box is enabled only while its text is loaded and disabled again at
                // the end. This presumably keeps the load from counting as a user change.
                tbLocation.enableFlag();

                // Reads the device entry into a table keyed by attribute name, with each value a
                // CAttribute read through Value. Optional attributes are tested with ContainsKey
                // first, while cn and cmatTerminalRef are read directly.
                Hashtable oResultHash = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
                tbDeviceName.Text = ((CAttribute)oResultHash["cn"]).Value;
                // Kept for IsValidate's duplicate-name check.
                m_sOldName = tbDeviceName.Text;

                if(oResultHash.ContainsKey("description"))
                {
				    tbDescription.Text = ((CAttribute)oResultHash["description"]).Value;
                }

                int i;
                // A stored id is matched against each item's GetId. If no item matches, the combo
                // keeps what the loader selected. The same search is used for the other id-based
                // combos below.
                if(oResultHash.ContainsKey("apatDevicePoolId"))
                {
                    int nDevicePoolId = Int32.Parse(((CAttribute)oResultHash["apatDevicePoolId"]).Value);
                    for(i=0; i<cbDevicePool.Items.Count; i++)
                    {
                        ListObject     oListItem = (ListObject)cbDevicePool.Items[i];
                        if(oListItem.GetId() == nDevicePoolId)
                        {
                            cbDevicePool.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // The device entry stores only the location id. The shown name comes from a
                // lookup, and the id is kept so the save can write it back.
                if(oResultHash.ContainsKey("apatLocationId"))
                {
                    string sLocationId = ((CAttribute)oResultHash["apatLocationId"]).Value;
                    tbLocation.Text = weltedex.comm.Common.getLocationName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, sLocationId);
                    m_sLocationId = sLocationId;
                }

                // This variable is reused further down as scratch for the AAR list, inbound access
                // rule and malicious call filter ids.
                int nPartitionAccessListId = 0;
                if(oResultHash.ContainsKey("cmatCallClassId"))
                {
                    nPartitionAccessListId = Int32.Parse(((CAttribute)oResultHash["cmatCallClassId"]).Value);
                    for(i=0; i<cbPartitionAccessList.Items.Count; i++)
                    {
                        ListObject     oListItem = (ListObject)cbPartitionAccessList.Items[i];
                        if(oListItem.GetId() == nPartitionAccessListId)
                        {
                            cbPartitionAccessList.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // The terminal DN comes from the device's cmatTerminalRef, and the terminal's own
                // attributes are read next.
                m_sTerminalDn = ((CAttribute)oResultHash["cmatTerminalRef"]).Value;
                
                Hashtable oTerminalHash = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(m_sTerminalDn);
                // The terminal's cmatTag is kept for the routing pattern list and the modify-mode
                // duplicate IP check.
                m_sTerminalId = ((CAttribute)oTerminalHash["cmatTag"]).Value;

                // If the stored protocol differs from the current selection, selecting it raises
                // the protocol change handler, which resets the port to that protocol's default.
                // The stored cmatSipPort read further down then replaces it.
                if(oTerminalHash.ContainsKey("cmatSigProtocolT"))
                {
                    int nSigProtocolT = Int32.Parse(((CAttribute)oTerminalHash["cmatSigProtocolT"]).Value);
                    for(i=0; i<cbSignalingProtocol.Items.Count; i++)
                    {
                        ListObject     oListItem = (ListObject)cbSignalingProtocol.Items[i];
                        if(oListItem.GetId() == nSigProtocolT)
                        {
                            cbSignalingProtocol.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // cmatNetProtocolT holds 4 or 6, the ids of the two IP version items.
                if(oTerminalHash.ContainsKey("cmatNetProtocolT"))
                {
                    int nNetProtocolT = Int32.Parse(((CAttribute)oTerminalHash["cmatNetProtocolT"]).Value);
                    for(i=0; i<cbIpVersion.Items.Count; i++)
                    {
                        ListObject     oListItem = (ListObject)cbIpVersion.Items[i];
                        if(oListItem.GetId() == nNetProtocolT)
                        {
                            cbIpVersion.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // The address shown is cmatUserInputIp, the text as typed, not the cmatIp form
                // written by the save.
                if(oTerminalHash.ContainsKey("cmatUserInputIp"))
                {
                    tbIpAddress.Text = ((CAttribute)oTerminalHash["cmatUserInputIp"]).Value;
                }
                if(oTerminalHash.ContainsKey("cmatSipPort"))
                {
                    tbSignalingPort.Text = ((CAttribute)oTerminalHash["cmatSipPort"]).Value;
                }

                if(oTerminalHash.ContainsKey("cmatTranslation"))
                {
                    string sTranslation = ((CAttribute)oTerminalHash["cmatTranslation"]).Value;
                    this.m_sOldTranslation = sTranslation;
                    // The translation string is parsed with the same "&" and "=" separators used
                    // when it is saved. A missing key stays at -1, which the translation control
                    // treats as unset.
                    weltedex.comm.CAttributeTokenizer     cAttTokenizer = new weltedex.comm.CAttributeTokenizer(sTranslation, "&");

                    string sCallingId = "";
                    string sCalledId = "";
                    int nCallingId = -1;
                    int nCalledId = -1;

                    // A stored "calling=3&called=5", in the form btnOk_Click builds, sets
                    // CallingId 3 and CalledId 5. If the called part is absent, CalledId stays -1.
                    sCallingId = cAttTokenizer.GetKeyByValue("calling", "=");
                    if(sCallingId.CompareTo("") != 0)
                    {
                        nCallingId = Int32.Parse(sCallingId);
                    }
                    sCalledId = cAttTokenizer.GetKeyByValue("called", "=");
                    if(sCalledId.CompareTo("") != 0)
                    {
                        nCalledId = Int32.Parse(sCalledId);
                    }

                    m_oTranslation.CalledId = nCalledId;
                    m_oTranslation.CallingId = nCallingId;
                }

                // Runs whether or not cmatTranslation exists. The list is keyed by the terminal
                // tag read above.
                m_oRoutingPatternList.LoadRoutingPatternList(m_sTerminalId);

                if(oTerminalHash.ContainsKey("cmatIsUseRtpProxy"))
                {
                    string sIsUseRtpProxy = ((CAttribute)oTerminalHash["cmatIsUseRtpProxy"]).Value;
                    // This flag is compared after trimming and upper-casing, so "true" or " TRUE "
                    // also checks the box. The Music On Hold, External Device and MRBT flags below
                    // compare case-sensitively against "TRUE" instead.
                    if(sIsUseRtpProxy.Trim().ToUpper().CompareTo("TRUE") == 0)
                    {
                        this.ckRtpProxyRequired.Checked = true;
                    }
                    else
                    {
                        this.ckRtpProxyRequired.Checked = false;
                    }
                }

                int nSelectedIndex;
                // Network domains are matched by GetKey as text rather than by id. A stored domain
                // that is no longer in the list leaves the first domain selected, as InitCombo set
                // it.
                if(oTerminalHash.ContainsKey("cmatNetDomainName"))
                {
                    string sDomainName = ((CAttribute)oTerminalHash["cmatNetDomainName"]).Value;
                    for(nSelectedIndex=0; nSelectedIndex<cbNetworkDomain.Items.Count; nSelectedIndex++)
                    {
                        ListObject  oGwNetworkDomain = (ListObject)cbNetworkDomain.Items[nSelectedIndex];
                        if(oGwNetworkDomain.GetKey().CompareTo(sDomainName) == 0)
                        {
                            cbNetworkDomain.SelectedIndex = nSelectedIndex;
                            break;
                        }
                    }
                }

                if(oTerminalHash.ContainsKey("apatModelName"))
                {
                    string sModelName = ((CAttribute)oTerminalHash["apatModelName"]).Value;
                    // Only the exact value "nortel" checks the box. Any other model name leaves it
                    // unchecked.
                    if(sModelName.CompareTo("nortel") == 0)
                    {
                        this.ckNotelHoldMethod.Checked = true;
                    }
                }

                // When cmatIsUseLocalMoh is missing, the box keeps its designer default of
                // checked. External Device below also defaults to checked, so a missing
                // cmatIsExtDev shows it checked.
                if(oTerminalHash.ContainsKey("cmatIsUseLocalMoh"))
                {
                    string sIsUseLocalMoh = ((CAttribute)oTerminalHash["cmatIsUseLocalMoh"]).Value;
                    if(sIsUseLocalMoh.CompareTo("TRUE") == 0)
                    {
                        this.ckUseMusicOnHold.Checked = true;
                    }
                    else
                    {
                        this.ckUseMusicOnHold.Checked = false;
                    }
                }
                
                // Each item's id is compared with the parsed value. A non-numeric cmatDtmfRelayT
                // throws on the first comparison and ends the load.
                if(oTerminalHash.ContainsKey("cmatDtmfRelayT"))
                {
                    string sDtmfRelayId = ((CAttribute)oTerminalHash["cmatDtmfRelayT"]).Value;
                    for(nSelectedIndex=0; nSelectedIndex<cbDtmfRelay.Items.Count; nSelectedIndex++)
                    {
                        ListObject     oListItem = (ListObject)cbDtmfRelay.Items[nSelectedIndex];
                        if(oListItem.GetId() == Int32.Parse(sDtmfRelayId))
                        {
                            cbDtmfRelay.SelectedIndex = nSelectedIndex;
                            break;
                        }
                    }
                }
                
                if(oTerminalHash.ContainsKey("cmatIsExtDev"))
                {
                    string sIsExtDev = ((CAttribute)oTerminalHash["cmatIsExtDev"]).Value;
                    if(sIsExtDev.CompareTo("TRUE") == 0)
                    {
                        ckExternalDevice.Checked = true;
                    }
                    else
                    {
                        ckExternalDevice.Checked = false;
                    }
                }

                if(oTerminalHash.ContainsKey("cmatIsMRBT"))
                {
                    string sIsMRBT = ((CAttribute)oTerminalHash["cmatIsMRBT"]).Value;
                    if(sIsMRBT.CompareTo("TRUE") == 0)
                    {
                        ckMRBT.Checked = true;
                    }
                    else
                    {
                        ckMRBT.Checked = false;
                    }
                }
                
                if(oTerminalHash.ContainsKey("cmatCallPriority"))
                {
                    string sCallPriority = ((CAttribute)oTerminalHash["cmatCallPriority"]).Value;
                    // Call priority is stored as the combo index itself. Entries are "0".."7", so
                    // index and value match; a stored value outside 0–7 throws here.
                    cbCallPriority.SelectedIndex = Int32.Parse(sCallPriority);
                }

                // Presentation keys "0", "1" and "2" are compared as text with the stored
                // cmatCIDShowT.
                if(oTerminalHash.ContainsKey("cmatCIDShowT"))
                {
                    string sCIDShowT = ((CAttribute)oTerminalHash["cmatCIDShowT"]).Value;
                    for(nSelectedIndex=0; nSelectedIndex<cbPresentation.Items.Count; nSelectedIndex++)
                    {
                        ListObject     oListItem = (ListObject)cbPresentation.Items[nSelectedIndex];
                        if(oListItem.GetKey().CompareTo(sCIDShowT) == 0)
                        {
                            cbPresentation.SelectedIndex = nSelectedIndex;
                            break;
                        }
                    }
                }
                
                if(oTerminalHash.ContainsKey("cmatMyCID"))
                {
                    // The caller ID text is shown as stored. On save, an empty box deletes
                    // cmatMyCID in modify mode.
                    tbCID.Text = ((CAttribute)oTerminalHash["cmatMyCID"]).Value;
                }

                // The AAR list id is read from the terminal entry only. The plain partition access
                // list id was read from the device entry above, although the save writes it to
                // both.
                if(oTerminalHash.ContainsKey("cmatAARPAId"))
                {
                    nPartitionAccessListId = Int32.Parse(((CAttribute)oTerminalHash["cmatAARPAId"]).Value);
                    for(nSelectedIndex=0; nSelectedIndex<cbAARPartitionAccessList.Items.Count; nSelectedIndex++)
                    {
                        ListObject     oListItem = (ListObject)cbAARPartitionAccessList.Items[nSelectedIndex];
                        if(oListItem.GetId() == nPartitionAccessListId)
                        {
                            cbAARPartitionAccessList.SelectedIndex = nSelectedIndex;
                            break;
                        }
                    }
                }

                // cmatAccessRuleId and cmatMaliciousCallFilterId are matched the same way. An
                // unmatched id leaves the combo at whatever the loader selected.
                if(oTerminalHash.ContainsKey("cmatAccessRuleId"))
                {
                    nPartitionAccessListId = Int32.Parse(((CAttribute)oTerminalHash["cmatAccessRuleId"]).Value);
                    for(nSelectedIndex=0; nSelectedIndex<cbInboundAccessRule.Items.Count; nSelectedIndex++)
                    {
                        ListObject     oListItem = (ListObject)cbInboundAccessRule.Items[nSelectedIndex];
                        if(oListItem.GetId() == nPartitionAccessListId)
                        {
                            cbInboundAccessRule.SelectedIndex = nSelectedIndex;
                            break;
                        }
                    }
                }

                if(oTerminalHash.ContainsKey("cmatMaliciousCallFilterId"))
                {
                    nPartitionAccessListId = Int32.Parse(((CAttribute)oTerminalHash["cmatMaliciousCallFilterId"]).Value);
                    for(nSelectedIndex=0; nSelectedIndex<cbMaliciousCallFilter.Items.Count; nSelectedIndex++)
                    {
                        ListObject     oListItem = (ListObject)cbMaliciousCallFilter.Items[nSelectedIndex];
                        if(oListItem.GetId() == nPartitionAccessListId)
                        {
                            cbMaliciousCallFilter.SelectedIndex = nSelectedIndex;
                            break;
                        }
                    }
                }

                if(oTerminalHash.ContainsKey("cmatProps"))
                {
                    // The whole cmatProps string is used three ways: its foreign part is kept, its
                    // keep-alive and CDR keys set controls here, and the full text goes to the
                    // redirection control.
                    string sProps = ((CAttribute)oTerminalHash["cmatProps"]).Value;
                    weltedex.comm.CAttributeToken   cAttToken = new weltedex.comm.CAttributeToken(sProps);
                    // These keys are written by this dialog when it saves cmatProps. Everything
                    // else is kept as m_sOtherPropsText so that saving preserves it unchanged. The
                    // list must match the keys appended when cmatProps is rebuilt in btnOk_Click.
                    string[] sarrExcludeProps = new string[]
                                                    {
                                                        "trunk.keep.alive",
                                                        "no.cdr",
                                                        "fail.call.redirect", 
                                                        "target.ip", 
                                                        "target.port", 
                                                        "fail.cause", 
                                                        "keepalive.method", 
                                                        "keepalive.expire" 
                                                    };
                    m_sOtherPropsText = cAttToken.GetExcludePropsText(sarrExcludeProps); 
                    // Keys in cAttToken.Name are property names. The method value is matched as
                    // text against the keep-alive keys "0" to "2".
                    if(cAttToken.Name.ContainsKey("keepalive.method"))
                    {
                        string sKeepAliveMethod = cAttToken.Name["keepalive.method"].ToString();
                        for(nSelectedIndex=0; nSelectedIndex<cbKeepAliveMethod.Items.Count; nSelectedIndex++)
                        {
                            ListObject  oListItem = (ListObject)cbKeepAliveMethod.Items[nSelectedIndex];
                            if(oListItem.GetKey().CompareTo(sKeepAliveMethod) == 0)
                            {
                                cbKeepAliveMethod.SelectedIndex = nSelectedIndex;
                                break;
                            }
                        }
                    }
                    if(cAttToken.Name.ContainsKey("keepalive.expire"))
                    {
                        string sExpireTimeout = cAttToken.Name["keepalive.expire"].ToString();
                        if(sExpireTimeout.Length > 0)
                        {
                            // The stored expire value must lie within the control's 10–86400
                            // range. A value outside it throws and ends the rest of the load.
                            this.nudKeepaliveTimeout.Value = Int32.Parse(sExpireTimeout);
                        }
                    }
                    // no.cdr is compared case-insensitively. When the key is absent, the box stays
                    // unchecked.
                    if(cAttToken.Name.ContainsKey("no.cdr"))
                    {
                        string sNoCDR = cAttToken.Name["no.cdr"].ToString();
                        if(sNoCDR.ToUpper().CompareTo("TRUE") == 0)
                            this.ckNoCDR.Checked = true;
                        else
                            this.ckNoCDR.Checked = false;
                    }
                    // The redirection control receives the full, unfiltered cmatProps string.
                    m_oSetFailCallRedirection.setProperties(sProps);
                }
            }
            catch(Exception exception)
            {
                weltedex.debug.DebugView.Debug.println(exception.ToString());
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exception.Message);
            }
            // Re-evaluates the Edit links after the combos were set from stored values. This is
            // needed because the links were last evaluated while the combos still held their
            // defaults.
            changedAllCombo();
            tbLocation.disableFlag();
        }
		#endregion
		
		#region 리소스 정리(Clean up Any Resources)
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only when called through Dispose(). The base call
			// then releases the form and its controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDeviceName = new weltedex.share.control.CTextBox();
            this.cbSignalingProtocol = new weltedex.share.control.CComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.tbIpAddress = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbSignalingPort = new weltedex.share.control.CTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbIpVersion = new weltedex.share.control.CComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbNetworkDomain = new weltedex.share.control.CComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbDevicePool = new weltedex.share.control.CComboBox();
            this.lbDevicePool = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.tcTrunk = new System.Windows.Forms.TabControl();
            this.tpTrunk = new System.Windows.Forms.TabPage();
            this.nudKeepaliveTimeout = new weltedex.share.control.CNumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cbKeepAliveMethod = new weltedex.share.control.CComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.llLocation = new System.Windows.Forms.LinkLabel();
            this.llDevicePool = new System.Windows.Forms.LinkLabel();
            this.tbLocation = new weltedex.share.control.CTextBox();
            this.cbDtmfRelay = new weltedex.share.control.CComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ckUseMusicOnHold = new weltedex.share.control.CCheckBox();
            this.ckNotelHoldMethod = new weltedex.share.control.CCheckBox();
            this.ckRtpProxyRequired = new weltedex.share.control.CCheckBox();
            this.tpRoutingPattern = new System.Windows.Forms.TabPage();
            this.m_oRoutingPatternList = new weltedex.ui.component.SetRoutingPatternList();
            this.tpOption = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ckNoCDR = new weltedex.share.control.CCheckBox();
            this.lbPresentation = new System.Windows.Forms.Label();
            this.cbPresentation = new weltedex.share.control.CComboBox();
            this.lbCID = new System.Windows.Forms.Label();
            this.tbCID = new weltedex.share.control.CTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.llMaliciousCallFilter = new System.Windows.Forms.LinkLabel();
            this.cbMaliciousCallFilter = new weltedex.share.control.CComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cbAARPartitionAccessList = new weltedex.share.control.CComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.llInboundAccessRule = new System.Windows.Forms.LinkLabel();
            this.llAARPartitionAccessList = new System.Windows.Forms.LinkLabel();
            this.cbPartitionAccessList = new weltedex.share.control.CComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbInboundAccessRule = new weltedex.share.control.CComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cbCallPriority = new weltedex.share.control.CComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.m_oTranslation = new weltedex.ui.component.SetTranslation();
            this.ckMRBT = new weltedex.share.control.CCheckBox();
            this.llPartitionAccessList = new System.Windows.Forms.LinkLabel();
            this.ckExternalDevice = new weltedex.share.control.CCheckBox();
            this.tpFailCallRedirection = new System.Windows.Forms.TabPage();
            this.m_oSetFailCallRedirection = new weltedex.ui.component.SetFailCallRedirection();
            this.m_lbCalling = new System.Windows.Forms.Label();
            this.m_lbCalled = new System.Windows.Forms.Label();
            this.m_cbCalling = new weltedex.share.control.CComboBox();
            this.m_cbCalled = new weltedex.share.control.CComboBox();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlContent.SuspendLayout();
            this.tcTrunk.SuspendLayout();
            this.tpTrunk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeepaliveTimeout)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tpRoutingPattern.SuspendLayout();
            this.tpOption.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tpFailCallRedirection.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Device Name";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "Description";
            // 
            // tbDeviceName
            // 
            this.tbDeviceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDeviceName.Location = new System.Drawing.Point(128, 16);
            this.tbDeviceName.Name = "tbDeviceName";
            this.tbDeviceName.Size = new System.Drawing.Size(224, 20);
            this.tbDeviceName.TabIndex = 0;
            // 
            // cbSignalingProtocol
            // 
            this.cbSignalingProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSignalingProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSignalingProtocol.Location = new System.Drawing.Point(144, 155);
            this.cbSignalingProtocol.Name = "cbSignalingProtocol";
            this.cbSignalingProtocol.Size = new System.Drawing.Size(152, 21);
            this.cbSignalingProtocol.TabIndex = 5;
            this.cbSignalingProtocol.SelectedIndexChanged += new System.EventHandler(this.cbSignalingProtocol_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 163);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Signaling Protocol";
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescription.Location = new System.Drawing.Point(128, 40);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(224, 20);
            this.tbDescription.TabIndex = 1;
            // 
            // tbIpAddress
            // 
            this.tbIpAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbIpAddress.Location = new System.Drawing.Point(144, 123);
            this.tbIpAddress.Name = "tbIpAddress";
            this.tbIpAddress.Size = new System.Drawing.Size(152, 20);
            this.tbIpAddress.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 107);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "IP Version";
            // 
            // tbSignalingPort
            // 
            this.tbSignalingPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSignalingPort.Location = new System.Drawing.Point(144, 179);
            this.tbSignalingPort.Name = "tbSignalingPort";
            this.tbSignalingPort.Size = new System.Drawing.Size(152, 20);
            this.tbSignalingPort.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 131);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "IP Address";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 187);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Signaling Port";
            // 
            // cbIpVersion
            // 
            this.cbIpVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbIpVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIpVersion.Location = new System.Drawing.Point(144, 99);
            this.cbIpVersion.Name = "cbIpVersion";
            this.cbIpVersion.Size = new System.Drawing.Size(152, 21);
            this.cbIpVersion.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 51);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 13);
            this.label9.TabIndex = 71;
            this.label9.Text = "Location";
            // 
            // cbNetworkDomain
            // 
            this.cbNetworkDomain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetworkDomain.ItemHeight = 13;
            this.cbNetworkDomain.Location = new System.Drawing.Point(144, 75);
            this.cbNetworkDomain.Name = "cbNetworkDomain";
            this.cbNetworkDomain.Size = new System.Drawing.Size(152, 21);
            this.cbNetworkDomain.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(24, 83);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(86, 13);
            this.label7.TabIndex = 37;
            this.label7.Text = "Network Domain";
            // 
            // cbDevicePool
            // 
            this.cbDevicePool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevicePool.Location = new System.Drawing.Point(144, 19);
            this.cbDevicePool.Name = "cbDevicePool";
            this.cbDevicePool.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDevicePool.Size = new System.Drawing.Size(130, 21);
            this.cbDevicePool.TabIndex = 0;
            this.cbDevicePool.SelectedIndexChanged += new System.EventHandler(this.cbDevicePool_SelectedIndexChanged);
            // 
            // lbDevicePool
            // 
            this.lbDevicePool.AutoSize = true;
            this.lbDevicePool.Location = new System.Drawing.Point(24, 27);
            this.lbDevicePool.Name = "lbDevicePool";
            this.lbDevicePool.Size = new System.Drawing.Size(65, 13);
            this.lbDevicePool.TabIndex = 69;
            this.lbDevicePool.Text = "Device Pool";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(232, 13);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 15;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(312, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.tcTrunk);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(402, 544);
            this.pnlContent.TabIndex = 17;
            // 
            // tcTrunk
            // 
            this.tcTrunk.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcTrunk.Controls.Add(this.tpTrunk);
            this.tcTrunk.Controls.Add(this.tpRoutingPattern);
            this.tcTrunk.Controls.Add(this.tpOption);
            this.tcTrunk.Controls.Add(this.tpFailCallRedirection);
            this.tcTrunk.Location = new System.Drawing.Point(8, 8);
            this.tcTrunk.Name = "tcTrunk";
            this.tcTrunk.SelectedIndex = 0;
            this.tcTrunk.Size = new System.Drawing.Size(384, 481);
            this.tcTrunk.TabIndex = 64;
            // 
            // tpTrunk
            // 
            this.tpTrunk.Controls.Add(this.nudKeepaliveTimeout);
            this.tpTrunk.Controls.Add(this.label16);
            this.tpTrunk.Controls.Add(this.label15);
            this.tpTrunk.Controls.Add(this.cbKeepAliveMethod);
            this.tpTrunk.Controls.Add(this.label14);
            this.tpTrunk.Controls.Add(this.groupBox1);
            this.tpTrunk.Controls.Add(this.ckUseMusicOnHold);
            this.tpTrunk.Controls.Add(this.ckNotelHoldMethod);
            this.tpTrunk.Controls.Add(this.ckRtpProxyRequired);
            this.tpTrunk.Controls.Add(this.tbDescription);
            this.tpTrunk.Controls.Add(this.tbDeviceName);
            this.tpTrunk.Controls.Add(this.label2);
            this.tpTrunk.Controls.Add(this.label1);
            this.tpTrunk.Location = new System.Drawing.Point(4, 22);
            this.tpTrunk.Name = "tpTrunk";
            this.tpTrunk.Size = new System.Drawing.Size(376, 455);
            this.tpTrunk.TabIndex = 0;
            this.tpTrunk.Text = "General";
            // 
            // nudKeepaliveTimeout
            // 
            this.nudKeepaliveTimeout.Location = new System.Drawing.Point(168, 352);
            this.nudKeepaliveTimeout.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.nudKeepaliveTimeout.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudKeepaliveTimeout.Name = "nudKeepaliveTimeout";
            this.nudKeepaliveTimeout.Size = new System.Drawing.Size(73, 20);
            this.nudKeepaliveTimeout.TabIndex = 4;
            this.nudKeepaliveTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(244, 356);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(84, 13);
            this.label16.TabIndex = 27;
            this.label16.Text = "<10-86400 sec>";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(24, 355);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(99, 13);
            this.label15.TabIndex = 28;
            this.label15.Text = "Keep Alive Timeout";
            // 
            // cbKeepAliveMethod
            // 
            this.cbKeepAliveMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbKeepAliveMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKeepAliveMethod.Location = new System.Drawing.Point(168, 328);
            this.cbKeepAliveMethod.Name = "cbKeepAliveMethod";
            this.cbKeepAliveMethod.Size = new System.Drawing.Size(152, 21);
            this.cbKeepAliveMethod.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(24, 332);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(97, 13);
            this.label14.TabIndex = 26;
            this.label14.Text = "Keep Alive Method";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.llLocation);
            this.groupBox1.Controls.Add(this.llDevicePool);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbSignalingPort);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cbIpVersion);
            this.groupBox1.Controls.Add(this.tbLocation);
            this.groupBox1.Controls.Add(this.tbIpAddress);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.cbNetworkDomain);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.cbSignalingProtocol);
            this.groupBox1.Controls.Add(this.lbDevicePool);
            this.groupBox1.Controls.Add(this.cbDtmfRelay);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbDevicePool);
            this.groupBox1.Location = new System.Drawing.Point(24, 69);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(328, 248);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // llLocation
            // 
            this.llLocation.AutoSize = true;
            this.llLocation.Location = new System.Drawing.Point(274, 49);
            this.llLocation.Name = "llLocation";
            this.llLocation.Size = new System.Drawing.Size(37, 13);
            this.llLocation.TabIndex = 73;
            this.llLocation.TabStop = true;
            this.llLocation.Text = "Select";
            this.llLocation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llLocation_LinkClicked);
            // 
            // llDevicePool
            // 
            this.llDevicePool.AutoSize = true;
            this.llDevicePool.Location = new System.Drawing.Point(275, 25);
            this.llDevicePool.Name = "llDevicePool";
            this.llDevicePool.Size = new System.Drawing.Size(25, 13);
            this.llDevicePool.TabIndex = 72;
            this.llDevicePool.TabStop = true;
            this.llDevicePool.Text = "Edit";
            this.llDevicePool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDevicePool_LinkClicked);
            // 
            // tbLocation
            // 
            this.tbLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLocation.Location = new System.Drawing.Point(144, 45);
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.ReadOnly = true;
            this.tbLocation.Size = new System.Drawing.Size(130, 20);
            this.tbLocation.TabIndex = 4;
            this.tbLocation.Text = "N/A";
            // 
            // cbDtmfRelay
            // 
            this.cbDtmfRelay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDtmfRelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDtmfRelay.Location = new System.Drawing.Point(144, 211);
            this.cbDtmfRelay.Name = "cbDtmfRelay";
            this.cbDtmfRelay.Size = new System.Drawing.Size(152, 21);
            this.cbDtmfRelay.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(24, 219);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "DTMF Relay";
            // 
            // ckUseMusicOnHold
            // 
            this.ckUseMusicOnHold.AutoSize = true;
            this.ckUseMusicOnHold.Checked = true;
            this.ckUseMusicOnHold.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckUseMusicOnHold.Location = new System.Drawing.Point(24, 386);
            this.ckUseMusicOnHold.Name = "ckUseMusicOnHold";
            this.ckUseMusicOnHold.Size = new System.Drawing.Size(118, 17);
            this.ckUseMusicOnHold.TabIndex = 21;
            this.ckUseMusicOnHold.Text = "Use Music On Hold";
            // 
            // ckNotelHoldMethod
            // 
            this.ckNotelHoldMethod.AutoSize = true;
            this.ckNotelHoldMethod.Location = new System.Drawing.Point(24, 408);
            this.ckNotelHoldMethod.Name = "ckNotelHoldMethod";
            this.ckNotelHoldMethod.Size = new System.Drawing.Size(118, 17);
            this.ckNotelHoldMethod.TabIndex = 22;
            this.ckNotelHoldMethod.Text = "Nortel Hold Method";
            // 
            // ckRtpProxyRequired
            // 
            this.ckRtpProxyRequired.AutoSize = true;
            this.ckRtpProxyRequired.Location = new System.Drawing.Point(24, 430);
            this.ckRtpProxyRequired.Name = "ckRtpProxyRequired";
            this.ckRtpProxyRequired.Size = new System.Drawing.Size(123, 17);
            this.ckRtpProxyRequired.TabIndex = 23;
            this.ckRtpProxyRequired.Text = "RTP Proxy Required";
            // 
            // tpRoutingPattern
            // 
            this.tpRoutingPattern.Controls.Add(this.m_oRoutingPatternList);
            this.tpRoutingPattern.Location = new System.Drawing.Point(4, 22);
            this.tpRoutingPattern.Name = "tpRoutingPattern";
            this.tpRoutingPattern.Size = new System.Drawing.Size(376, 455);
            this.tpRoutingPattern.TabIndex = 1;
            this.tpRoutingPattern.Text = "Routing Pattern";
            // 
            // m_oRoutingPatternList
            // 
            this.m_oRoutingPatternList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_oRoutingPatternList.Location = new System.Drawing.Point(16, 16);
            this.m_oRoutingPatternList.Name = "m_oRoutingPatternList";
            this.m_oRoutingPatternList.Size = new System.Drawing.Size(352, 427);
            this.m_oRoutingPatternList.TabIndex = 5;
            this.m_oRoutingPatternList.TabStop = false;
            // 
            // tpOption
            // 
            this.tpOption.Controls.Add(this.groupBox3);
            this.tpOption.Controls.Add(this.groupBox2);
            this.tpOption.Controls.Add(this.ckExternalDevice);
            this.tpOption.Location = new System.Drawing.Point(4, 22);
            this.tpOption.Name = "tpOption";
            this.tpOption.Size = new System.Drawing.Size(376, 455);
            this.tpOption.TabIndex = 2;
            this.tpOption.Text = "Call Control";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.ckNoCDR);
            this.groupBox3.Controls.Add(this.lbPresentation);
            this.groupBox3.Controls.Add(this.cbPresentation);
            this.groupBox3.Controls.Add(this.lbCID);
            this.groupBox3.Controls.Add(this.tbCID);
            this.groupBox3.Location = new System.Drawing.Point(16, 307);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(344, 106);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Outbound Call";
            // 
            // ckNoCDR
            // 
            this.ckNoCDR.Location = new System.Drawing.Point(18, 76);
            this.ckNoCDR.Name = "ckNoCDR";
            this.ckNoCDR.Size = new System.Drawing.Size(176, 24);
            this.ckNoCDR.TabIndex = 51;
            this.ckNoCDR.Text = "Do Not Generate CDR";
            // 
            // lbPresentation
            // 
            this.lbPresentation.AutoSize = true;
            this.lbPresentation.Location = new System.Drawing.Point(16, 32);
            this.lbPresentation.Name = "lbPresentation";
            this.lbPresentation.Size = new System.Drawing.Size(127, 13);
            this.lbPresentation.TabIndex = 49;
            this.lbPresentation.Text = "Calling Party Presentation";
            // 
            // cbPresentation
            // 
            this.cbPresentation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPresentation.Location = new System.Drawing.Point(176, 24);
            this.cbPresentation.Name = "cbPresentation";
            this.cbPresentation.Size = new System.Drawing.Size(144, 21);
            this.cbPresentation.TabIndex = 3;
            // 
            // lbCID
            // 
            this.lbCID.AutoSize = true;
            this.lbCID.Location = new System.Drawing.Point(16, 56);
            this.lbCID.Name = "lbCID";
            this.lbCID.Size = new System.Drawing.Size(66, 13);
            this.lbCID.TabIndex = 50;
            this.lbCID.Text = "Caller ID DN";
            // 
            // tbCID
            // 
            this.tbCID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCID.Location = new System.Drawing.Point(176, 48);
            this.tbCID.Name = "tbCID";
            this.tbCID.Size = new System.Drawing.Size(144, 20);
            this.tbCID.TabIndex = 4;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.llMaliciousCallFilter);
            this.groupBox2.Controls.Add(this.cbMaliciousCallFilter);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.cbAARPartitionAccessList);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.llInboundAccessRule);
            this.groupBox2.Controls.Add(this.llAARPartitionAccessList);
            this.groupBox2.Controls.Add(this.cbPartitionAccessList);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.cbInboundAccessRule);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.cbCallPriority);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.m_oTranslation);
            this.groupBox2.Controls.Add(this.ckMRBT);
            this.groupBox2.Controls.Add(this.llPartitionAccessList);
            this.groupBox2.Location = new System.Drawing.Point(16, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(344, 282);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Inbound Call";
            // 
            // llMaliciousCallFilter
            // 
            this.llMaliciousCallFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llMaliciousCallFilter.AutoSize = true;
            this.llMaliciousCallFilter.Location = new System.Drawing.Point(296, 126);
            this.llMaliciousCallFilter.Name = "llMaliciousCallFilter";
            this.llMaliciousCallFilter.Size = new System.Drawing.Size(25, 13);
            this.llMaliciousCallFilter.TabIndex = 80;
            this.llMaliciousCallFilter.TabStop = true;
            this.llMaliciousCallFilter.Text = "Edit";
            this.llMaliciousCallFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llMaliciousCallFilter_LinkClicked);
            // 
            // cbMaliciousCallFilter
            // 
            this.cbMaliciousCallFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMaliciousCallFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaliciousCallFilter.Location = new System.Drawing.Point(176, 122);
            this.cbMaliciousCallFilter.Name = "cbMaliciousCallFilter";
            this.cbMaliciousCallFilter.Size = new System.Drawing.Size(112, 21);
            this.cbMaliciousCallFilter.TabIndex = 78;
            this.cbMaliciousCallFilter.SelectedIndexChanged += new System.EventHandler(this.cbMaliciousCallFilter_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(16, 127);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(96, 13);
            this.label17.TabIndex = 79;
            this.label17.Text = "Malicious Call Filter";
            // 
            // cbAARPartitionAccessList
            // 
            this.cbAARPartitionAccessList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAARPartitionAccessList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAARPartitionAccessList.Location = new System.Drawing.Point(176, 48);
            this.cbAARPartitionAccessList.Name = "cbAARPartitionAccessList";
            this.cbAARPartitionAccessList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbAARPartitionAccessList.Size = new System.Drawing.Size(112, 21);
            this.cbAARPartitionAccessList.TabIndex = 1;
            this.cbAARPartitionAccessList.SelectedIndexChanged += new System.EventHandler(this.cbAARPartitionAccessList_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 54);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(127, 13);
            this.label12.TabIndex = 76;
            this.label12.Text = "AAR Partition Access List";
            // 
            // llInboundAccessRule
            // 
            this.llInboundAccessRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llInboundAccessRule.AutoSize = true;
            this.llInboundAccessRule.Location = new System.Drawing.Point(296, 102);
            this.llInboundAccessRule.Name = "llInboundAccessRule";
            this.llInboundAccessRule.Size = new System.Drawing.Size(25, 13);
            this.llInboundAccessRule.TabIndex = 77;
            this.llInboundAccessRule.TabStop = true;
            this.llInboundAccessRule.Text = "Edit";
            this.llInboundAccessRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llInboundAccessRule_LinkClicked);
            // 
            // llAARPartitionAccessList
            // 
            this.llAARPartitionAccessList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llAARPartitionAccessList.AutoSize = true;
            this.llAARPartitionAccessList.Location = new System.Drawing.Point(296, 53);
            this.llAARPartitionAccessList.Name = "llAARPartitionAccessList";
            this.llAARPartitionAccessList.Size = new System.Drawing.Size(25, 13);
            this.llAARPartitionAccessList.TabIndex = 77;
            this.llAARPartitionAccessList.TabStop = true;
            this.llAARPartitionAccessList.Text = "Edit";
            this.llAARPartitionAccessList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAARPartitionAccessList_LinkClicked);
            // 
            // cbPartitionAccessList
            // 
            this.cbPartitionAccessList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPartitionAccessList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartitionAccessList.Location = new System.Drawing.Point(176, 24);
            this.cbPartitionAccessList.Name = "cbPartitionAccessList";
            this.cbPartitionAccessList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbPartitionAccessList.Size = new System.Drawing.Size(112, 21);
            this.cbPartitionAccessList.TabIndex = 0;
            this.cbPartitionAccessList.SelectedIndexChanged += new System.EventHandler(this.cbPartitionAccessList_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 28);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(102, 13);
            this.label11.TabIndex = 46;
            this.label11.Text = "Partition Access List";
            // 
            // cbInboundAccessRule
            // 
            this.cbInboundAccessRule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbInboundAccessRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInboundAccessRule.Location = new System.Drawing.Point(176, 97);
            this.cbInboundAccessRule.Name = "cbInboundAccessRule";
            this.cbInboundAccessRule.Size = new System.Drawing.Size(112, 21);
            this.cbInboundAccessRule.TabIndex = 3;
            this.cbInboundAccessRule.SelectedIndexChanged += new System.EventHandler(this.cbInboundAccessRule_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 103);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(109, 13);
            this.label13.TabIndex = 16;
            this.label13.Text = "Inbound Access Rule";
            // 
            // cbCallPriority
            // 
            this.cbCallPriority.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCallPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallPriority.Location = new System.Drawing.Point(176, 72);
            this.cbCallPriority.Name = "cbCallPriority";
            this.cbCallPriority.Size = new System.Drawing.Size(144, 21);
            this.cbCallPriority.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 78);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Call Priority";
            // 
            // m_oTranslation
            // 
            this.m_oTranslation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_oTranslation.CalledId = -1;
            this.m_oTranslation.CallingId = -1;
            this.m_oTranslation.Location = new System.Drawing.Point(18, 154);
            this.m_oTranslation.Name = "m_oTranslation";
            this.m_oTranslation.Size = new System.Drawing.Size(302, 88);
            this.m_oTranslation.TabIndex = 5;
            // 
            // ckMRBT
            // 
            this.ckMRBT.Location = new System.Drawing.Point(18, 250);
            this.ckMRBT.Name = "ckMRBT";
            this.ckMRBT.Size = new System.Drawing.Size(160, 24);
            this.ckMRBT.TabIndex = 10;
            this.ckMRBT.Text = "MRBT on Incoming Call";
            // 
            // llPartitionAccessList
            // 
            this.llPartitionAccessList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llPartitionAccessList.AutoSize = true;
            this.llPartitionAccessList.Location = new System.Drawing.Point(296, 29);
            this.llPartitionAccessList.Name = "llPartitionAccessList";
            this.llPartitionAccessList.Size = new System.Drawing.Size(25, 13);
            this.llPartitionAccessList.TabIndex = 74;
            this.llPartitionAccessList.TabStop = true;
            this.llPartitionAccessList.Text = "Edit";
            this.llPartitionAccessList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartitionAccessList_LinkClicked);
            // 
            // ckExternalDevice
            // 
            this.ckExternalDevice.Checked = true;
            this.ckExternalDevice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckExternalDevice.Location = new System.Drawing.Point(16, 419);
            this.ckExternalDevice.Name = "ckExternalDevice";
            this.ckExternalDevice.Size = new System.Drawing.Size(144, 24);
            this.ckExternalDevice.TabIndex = 3;
            this.ckExternalDevice.Text = "External Device";
            // 
            // tpFailCallRedirection
            // 
            this.tpFailCallRedirection.Controls.Add(this.m_oSetFailCallRedirection);
            this.tpFailCallRedirection.Location = new System.Drawing.Point(4, 22);
            this.tpFailCallRedirection.Name = "tpFailCallRedirection";
            this.tpFailCallRedirection.Padding = new System.Windows.Forms.Padding(3);
            this.tpFailCallRedirection.Size = new System.Drawing.Size(376, 455);
            this.tpFailCallRedirection.TabIndex = 3;
            this.tpFailCallRedirection.Text = "Failed Call Redirection";
            this.tpFailCallRedirection.UseVisualStyleBackColor = true;
            // 
            // m_oSetFailCallRedirection
            // 
            this.m_oSetFailCallRedirection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_oSetFailCallRedirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_oSetFailCallRedirection.Location = new System.Drawing.Point(18, 17);
            this.m_oSetFailCallRedirection.Name = "m_oSetFailCallRedirection";
            this.m_oSetFailCallRedirection.Size = new System.Drawing.Size(334, 277);
            this.m_oSetFailCallRedirection.TabIndex = 1;
            // 
            // m_lbCalling
            // 
            this.m_lbCalling.Location = new System.Drawing.Point(16, 56);
            this.m_lbCalling.Name = "m_lbCalling";
            this.m_lbCalling.Size = new System.Drawing.Size(96, 24);
            this.m_lbCalling.TabIndex = 3;
            this.m_lbCalling.Text = "Calling Number";
            // 
            // m_lbCalled
            // 
            this.m_lbCalled.Location = new System.Drawing.Point(16, 30);
            this.m_lbCalled.Name = "m_lbCalled";
            this.m_lbCalled.Size = new System.Drawing.Size(96, 24);
            this.m_lbCalled.TabIndex = 2;
            this.m_lbCalled.Text = "Called Number";
            // 
            // m_cbCalling
            // 
            this.m_cbCalling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbCalling.Location = new System.Drawing.Point(136, 48);
            this.m_cbCalling.Name = "m_cbCalling";
            this.m_cbCalling.Size = new System.Drawing.Size(152, 20);
            this.m_cbCalling.TabIndex = 15;
            // 
            // m_cbCalled
            // 
            this.m_cbCalled.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbCalled.Location = new System.Drawing.Point(136, 24);
            this.m_cbCalled.Name = "m_cbCalled";
            this.m_cbCalled.Size = new System.Drawing.Size(152, 20);
            this.m_cbCalled.TabIndex = 14;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 496);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(402, 48);
            this.pnlBottom.TabIndex = 18;
            // 
            // TrunkGatewayPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(402, 544);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlContent);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TrunkGatewayPropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Trunk Gateway Properties";
            this.pnlContent.ResumeLayout(false);
            this.tcTrunk.ResumeLayout(false);
            this.tpTrunk.ResumeLayout(false);
            this.tpTrunk.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeepaliveTimeout)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tpRoutingPattern.ResumeLayout(false);
            this.tpOption.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tpFailCallRedirection.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		
		#region 멤버 함수(Member Function)
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Init Component 
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private void InitCallPriority()
        {
            // The items are plain strings, not ListObject items, so the index is the priority
            // itself: item "5" sits at index 5. Both the load and the save depend on this.
            cbCallPriority.Items.Clear();
            for (int i = 0; i < 8; ++i)
            {
                cbCallPriority.Items.Add(i.ToString());
            }
            // The default priority is index 4, i.e. "4".
            cbCallPriority.SelectedIndex = 4;
        }
        /// <summary>
        /// Presentation items use string keys. The key is stored as cmatCIDShowT and matched as
        /// text on load.
        /// </summary>
        private void InitCIDShowType()
        {
            cbPresentation.Items.Clear();
            cbPresentation.Items.Add(new weltedex.share.ListObject("0", "Default"));
            cbPresentation.Items.Add(new weltedex.share.ListObject("1", "Allowed"));
            cbPresentation.Items.Add(new weltedex.share.ListObject("2", "Restricted"));
            cbPresentation.SelectedIndex = 0;
        }
        /// <summary>
        /// Fills the fixed combos and the network domain list and selects the first item of each.
        /// The ids and keys chosen here are the values written to the directory, so changing them
        /// changes what is stored.
        /// </summary>
        private void InitCombo()
        {
            cbIpVersion.Items.Clear();
            // Ids 4 and 6 are stored as cmatNetProtocolT. Id 6 also makes the save expand the
            // address before writing cmatIp.
            cbIpVersion.Items.Add(new ListObject(4, "IPv4"));
            cbIpVersion.Items.Add(new ListObject(6, "IPv6"));
            cbIpVersion.SelectedIndex = 0;

            cbSignalingProtocol.Items.Clear();
            // Ids 1 and 2 are stored as cmatSigProtocolT. They are also the ids
            // SetProtocolTChanged maps to default ports.
            cbSignalingProtocol.Items.Add(new ListObject(1, "SIP"));
            cbSignalingProtocol.Items.Add(new ListObject(2, "H.323"));
            cbSignalingProtocol.SelectedIndex = 0;

            cbNetworkDomain.Items.Clear();
		    // Entries come from the directory for the server's Host. They are cast to ListObject
		    // later, and their key is saved as cmatNetDomainName.
		    ArrayList   oNetworkDomainList = weltedex.comm.DeviceFactory.GetNetworkDomainList((weltedex.comm.DServer)m_oServerNode.DS, ((weltedex.comm.DServer)m_oServerNode.DS).Host);
            for(int i=0; i<oNetworkDomainList.Count; i++)
			    cbNetworkDomain.Items.Add(oNetworkDomainList[i]);
            // The network domain list may be empty; the combo then has no selection, and no domain
            // is saved.
            if(cbNetworkDomain.Items.Count > 0)
                cbNetworkDomain.SelectedIndex = 0;

            cbDtmfRelay.Items.Clear();
            // Ids 1 to 3 are stored as cmatDtmfRelayT.
            cbDtmfRelay.Items.Add(new ListObject(1, "Rtp-2833"));
            cbDtmfRelay.Items.Add(new ListObject(2, "Inband"));
            cbDtmfRelay.Items.Add(new ListObject(3, "Out-of-band"));
            cbDtmfRelay.SelectedIndex = 0;

            cbKeepAliveMethod.Items.Clear();
            // These string keys go into cmatProps as keepalive.method. Key "0" also sets
            // trunk.keep.alive=FALSE, and key "1" selects registration type 2.
            cbKeepAliveMethod.Items.Add(new ListObject("0", "Disable"));
            cbKeepAliveMethod.Items.Add(new ListObject("1", "Register"));
            cbKeepAliveMethod.Items.Add(new ListObject("2", "Option"));
            cbKeepAliveMethod.SelectedIndex = 0;
        }
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Validation Check Method
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private bool IsValidate()
		{
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M : BC Button Click event 
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M0001 : Host name
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            if(tbDeviceName.Text.Length == 0)
            {
                // The checks run in a fixed order and stop at the first failure. A failure shows a
                // warning, focuses the field where it applies and returns false. btnOk_Click then
                // writes nothing and the dialog stays open.
                MessageBox.Show(this, "Please enter to device name.", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                tbDeviceName.Focus();
                return false;
            }
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M0002 : IP Address
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            else if(tbIpAddress.Text.Length == 0)
            {
                // Only an empty address is rejected at this step.
                MessageBox.Show(this, "Please enter to IP address.", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                tbIpAddress.Focus();
                return false;
            }
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M0003 : Signaling Port
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            else if(tbSignalingPort.Text.Length == 0)
            {
                // The port is checked in two steps: first for emptiness, then for being numeric
                // through IsNumeric.
                MessageBox.Show(this, "Please enter to Signaling port.", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                tbSignalingPort.Focus();
                return false;
            }
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M0004 : Numeti Value (Only Signaling Port)
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            else if(!weltedex.comm.Common.IsNumeric(tbSignalingPort.Text))
            {
				MessageBox.Show(this, "Only a numeric value permitted in a signaling port!", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                tbSignalingPort.Focus();
                return false;                
            }
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M0005 : Check duplicate IP Address
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            else if(m_oContentType == weltedex.comm.ContentType.ctAdd && weltedex.comm.Common.IsInUseTrunkHost(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, tbIpAddress.Text))
            {
                // Add mode passes only the address to IsInUseTrunkHost. Unlike the name and port
                // checks, this warning does not move focus.
                MessageBox.Show(this, "Already registered IP address(" + tbIpAddress.Text + ").", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                return false;
            }
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M0006 : Check duplicate IP Address
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            else if(m_oContentType == weltedex.comm.ContentType.ctModify && weltedex.comm.Common.IsInUseTrunkHost(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, tbIpAddress.Text, m_sTerminalId))
            {
                // Modify mode also passes the terminal's own cmatTag to the same check.
                MessageBox.Show(this, "Already registered IP address(" + tbIpAddress.Text + ").", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                return false;
            }
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M0007 : Check Duplication Object Name
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            else if(m_sOldName.CompareTo(tbDeviceName.Text) != 0 && weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_DEVICES, "cn", tbDeviceName.Text))
            {
                // Example: a trunk loaded as "GW1" and saved as "GW1" skips the lookup, while
                // renaming it to "GW2" searches PATH_DEVICES for cn "GW2". In add mode m_sOldName
                // is empty and an empty name was rejected above, so the lookup always runs.
                MessageBox.Show(this, "Already exist same name '" + tbDeviceName.Text + "'.", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                tbDeviceName.Focus();
                return false;                
            }
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // M0008 : Check special character
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            else if(weltedex.comm.Common.IsSpecificChar(tbDeviceName.Text))
            {
                // The special-character test comes after the duplicate test. A name that contains
                // such a character and also exists is therefore reported as a duplicate first.
                MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a device name!", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                tbDeviceName.Focus();
                return false;                
            }
            //////////////////////////////////////////////////////////////////////////////////////////////////
            // M0011 : Check Inputted Target Server Ip
            //////////////////////////////////////////////////////////////////////////////////////////////////
            else if(m_oSetFailCallRedirection.ckFailCallRedirection.Checked == true && m_oSetFailCallRedirection.tbTargetServerIp.Text.Length == 0)
            {
                // The last two checks apply only while failed call redirection is enabled. They
                // switch to that tab so the empty field is in view when the warning appears.
                m_oSetFailCallRedirection.tbTargetServerIp.Focus();
                tcTrunk.SelectedTab = tpFailCallRedirection;
                MessageBox.Show(this, "Please enter to target server ip address.", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                return false;                
            }
            //////////////////////////////////////////////////////////////////////////////////////////////////
            // M0012 : Check Inputted Target Server Port
            //////////////////////////////////////////////////////////////////////////////////////////////////
            else if(m_oSetFailCallRedirection.ckFailCallRedirection.Checked == true && m_oSetFailCallRedirection.tbTargetServerPort.Text.Length == 0)
            {
                m_oSetFailCallRedirection.tbTargetServerPort.Focus();
                tcTrunk.SelectedTab = tpFailCallRedirection;
                MessageBox.Show(this, "Please enter to target server port.", "Warning",  MessageBoxButtons.OK,  MessageBoxIcon.Exclamation);
                return false;                
            }
            // All checks passed, and btnOk_Click may now write.
            return true;
		}
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Button Click Event Method
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private void btnOk_Click(object sender, System.EventArgs e)
        {
 			// Saves only after IsValidate succeeds. Everything after that sits in one try. Any
 			// exception from the directory calls is logged, shown in an error box and passed to
 			// TimeoutRestart, and the dialog stays open because Close is not reached.
 			if(IsValidate())
            {
                try
                {
                    // If no tracked control changed, the dialog closes without any directory
                    // write. This happens even in add mode if the defaults were left untouched.
                    if(!weltedex.comm.Common.isChangedControl(this))
                    {
                        Close();
                        return;
                    }
                    // sAdminId becomes the device's apatTag and sTerminalId the terminal's
                    // cmatTag. Both stay empty in modify mode, where neither attribute is written.
                    string sAdminId = "";
                    string sTerminalId = "";

                    weltedex.ui.search.OrganizationEntryCounter oOrganizationEntryCounter = null;

                    string strClassPath = weltedex.comm.Common.PATH_DEVICES;
                    // With no parent frame, the device is created under PATH_DEVICES; otherwise it
                    // goes under the frame's current DN.
                    if(m_oFrame != null)
                    {
                        strClassPath = m_oFrame.CurrentDn;
                    }

                    // New ids come from the entry counter as max + 1. Example: MaxId 41 and
                    // TerminalMaxId 17 give apatTag "42" and cmatTag "18". TerminalMaxId is
                    // written back so the next add continues from 18.
                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        oOrganizationEntryCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, strClassPath);
                        sAdminId = (oOrganizationEntryCounter.MaxId + 1).ToString();
                        int     nTerminalMaxId = ( oOrganizationEntryCounter.TerminalMaxId + 1 );
                        sTerminalId = nTerminalMaxId.ToString();
                        oOrganizationEntryCounter.TerminalMaxId = nTerminalMaxId;
                    }

                    // oKeyValueHash collects device-entry attributes and oTerminalValueHash
                    // terminal-entry attributes. Hashtable.Add throws on a duplicate key, so each
                    // attribute may be added by only one branch per table.
                    Hashtable oKeyValueHash = new Hashtable();
                    Hashtable oTerminalValueHash = new Hashtable();

                    ArrayList oTranslationArray = new ArrayList();

                    // InitCombo gives both drop-down lists a selection, so these items are used
                    // below without a null check.
                    ListObject oIpVersionItem = (ListObject)cbIpVersion.SelectedItem;
                    ListObject oSignalingProtocolItem = (ListObject)cbSignalingProtocol.SelectedItem;

                    StringBuilder    oSbOtherTranslation = new StringBuilder();

                    // Builds cmatTranslation from the two ids and leaves out any id that is -1.
                    // Example: calling 3 and called 5 give "calling=3&called=5". Calling -1 and
                    // called 5 give "called=5", because the "&" is added only after an earlier
                    // part.
                    int nCallingId = m_oTranslation.CallingId;

                    int nCalledId = m_oTranslation.CalledId;

                    if(nCallingId != -1)
                        oSbOtherTranslation.Append("calling=" + nCallingId);

                    if(nCalledId != -1)
                    {
                        if(oSbOtherTranslation.Length != 0)
                            oSbOtherTranslation.Append("&");
                        oSbOtherTranslation.Append("called=" + nCalledId);
                    }

                    // A non-empty result is written as cmatTranslation. An empty one deletes the
                    // attribute in modify mode and writes nothing in add mode. No
                    // isUpdateAttribute gate applies, so on modify it is rewritten or deleted on
                    // every save that passes the change test.
                    if(oSbOtherTranslation.Length > 0)
                        oTranslationArray.Add(oSbOtherTranslation.ToString());

                    // cmatTerminalT, cmatTag and apatTag are set only when the entries are created
                    // and are never rewritten on modify.
                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                        oTerminalValueHash.Add("cmatTerminalT", new weltedex.ldap.CAttribute("cmatTerminalT", 1.ToString(), true));
                    // Each optional attribute is gated by isUpdateAttribute with the content type
                    // and the control concerned. When it returns false, the attribute is left out
                    // of the write. The device name goes to the terminal as cmatOwnerName and to
                    // the device as cn, under the same gate.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDeviceName))
                        oTerminalValueHash.Add("cmatOwnerName", new weltedex.ldap.CAttribute("cmatOwnerName", tbDeviceName.Text));
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType,cbIpVersion))
                        oTerminalValueHash.Add("cmatNetProtocolT", new weltedex.ldap.CAttribute("cmatNetProtocolT", oIpVersionItem.GetId().ToString()));
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType,tbIpAddress))
                    {
                        // For IPv6, cmatIp holds the expanded address form, while cmatUserInputIp
                        // keeps the text as typed. The dialog reloads from cmatUserInputIp, so the
                        // user sees their own input again.
                        if(oIpVersionItem.GetId() == 6)
                            oTerminalValueHash.Add("cmatIp", new weltedex.ldap.CAttribute("cmatIp", weltedex.comm.Common.expandIpv6Addr(tbIpAddress.Text)));
                        else
                            oTerminalValueHash.Add("cmatIp", new weltedex.ldap.CAttribute("cmatIp", tbIpAddress.Text));
                        oTerminalValueHash.Add("cmatUserInputIp", new weltedex.ldap.CAttribute("cmatUserInputIp", tbIpAddress.Text));
                    }
                    // The port is written to the terminal as cmatSipPort and to the device as
                    // apatSigPort, each under the same gate.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbSignalingPort))
                        oTerminalValueHash.Add("cmatSipPort", new weltedex.ldap.CAttribute("cmatSipPort", tbSignalingPort.Text));
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbSignalingProtocol))
                        oTerminalValueHash.Add("cmatSigProtocolT", new weltedex.ldap.CAttribute("cmatSigProtocolT", oSignalingProtocolItem.GetId().ToString()));
                    //	Translation
                    if(oTranslationArray.Count > 0)
                        oTerminalValueHash.Add("cmatTranslation", new weltedex.ldap.CAttribute("cmatTranslation", oTranslationArray, false));
                    else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                        oTerminalValueHash.Add("cmatTranslation", new weltedex.ldap.CAttribute("cmatTranslation", LdapModificationType.amtDelete));

                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                        oTerminalValueHash.Add("cmatTag", new weltedex.ldap.CAttribute("cmatTag", sTerminalId, true));
                    // No domain is written when the combo has no items, because SelectedIndex is
                    // then -1.
                    ListObject    oNetworkDomain=null;
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbNetworkDomain))
                    {
                        if(cbNetworkDomain.SelectedIndex >= 0)
                        {
                            oNetworkDomain = (ListObject)cbNetworkDomain.SelectedItem;
                            oTerminalValueHash.Add("cmatNetDomainName", new weltedex.ldap.CAttribute("cmatNetDomainName", oNetworkDomain.GetKey()));
                        }
                    }
                    // Boolean flags are stored as the strings "TRUE" and "FALSE", which the load
                    // reads back.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, ckRtpProxyRequired))
                    {
                        string  sIsUseRtpProxy = "";
                        if(ckRtpProxyRequired.Checked == true)
                        {
                            sIsUseRtpProxy = "TRUE";
                        }
                        else
                        {
                            sIsUseRtpProxy = "FALSE";
                        }
                        oTerminalValueHash.Add("cmatIsUseRtpProxy", new weltedex.ldap.CAttribute("cmatIsUseRtpProxy", sIsUseRtpProxy));
                    }
                    // Checked writes the fixed model name. Unchecked deletes apatModelName on
                    // modify and writes nothing on add. The load checks the box only for that
                    // exact value.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, ckNotelHoldMethod))
                    {
                        if(ckNotelHoldMethod.Checked == true)
                        {
                            oTerminalValueHash.Add("apatModelName", new weltedex.ldap.CAttribute("apatModelName", "nortel"));
                        }
                        else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oTerminalValueHash.Add("apatModelName", new weltedex.ldap.CAttribute("apatModelName", LdapModificationType.amtDelete));
                        }
                    }
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.ckUseMusicOnHold))
                    {
                        if(ckUseMusicOnHold.Checked == true)
                        {
                            oTerminalValueHash.Add("cmatIsUseLocalMoh", new weltedex.ldap.CAttribute("cmatIsUseLocalMoh", "TRUE"));
                        }
                        else
                        {
                            oTerminalValueHash.Add("cmatIsUseLocalMoh", new weltedex.ldap.CAttribute("cmatIsUseLocalMoh", "FALSE"));
                        }
                    }
                    // The device pool, location and partition access list are written to both the
                    // terminal and the device entry, so the two stay in step.
                    ListObject oDevicePool = (ListObject)this.cbDevicePool.SelectedItem;
                    // A null selection writes nothing here and in the device-side block below.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.cbDevicePool))
                    {
                        if(oDevicePool != null)
                        {
                            oTerminalValueHash.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", oDevicePool.GetId().ToString()));
                        }
                    }
                    ListObject     oDtmfRelayItem = (ListObject)cbDtmfRelay.SelectedItem;
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbDtmfRelay))
                    {
                        if(oDtmfRelayItem != null)
                        {
                            oTerminalValueHash.Add("cmatDtmfRelayT", new weltedex.ldap.CAttribute("cmatDtmfRelayT", oDtmfRelayItem.GetId().ToString()));
                        }
                    }
                    // External Device and MRBT are stored as "TRUE" or "FALSE". The load compares
                    // them case-sensitively with "TRUE".
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, ckExternalDevice))
                    {
                        string  sIsExtDev = "FALSE";
                        if(ckExternalDevice.Checked)
                            sIsExtDev = "TRUE";
                        oTerminalValueHash.Add("cmatIsExtDev", new weltedex.ldap.CAttribute("cmatIsExtDev", sIsExtDev));
                    }
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, ckMRBT))
                    {
                        string  sIsMRBT = "FALSE";
                        if(ckMRBT.Checked)
                            sIsMRBT = "TRUE";
                        oTerminalValueHash.Add("cmatIsMRBT", new weltedex.ldap.CAttribute("cmatIsMRBT", sIsMRBT));
                    }

                    // A location is written only when one has been chosen (id neither "" nor
                    // "-1"); otherwise it is deleted on modify. The same rule is applied to both
                    // the terminal entry and the device entry below.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbLocation))
                    {
                        if(tbLocation.Text.Length > 0 && m_sLocationId.CompareTo("") != 0 && m_sLocationId.CompareTo("-1") != 0)
                        {
                            oTerminalValueHash.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", m_sLocationId));
                        }
                        else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oTerminalValueHash.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", LdapModificationType.amtDelete));
                        }
                    }

                    // Stores the selected index; InitCallPriority makes index and priority equal.
                    // Example: selecting "6" stores "6".
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.cbCallPriority))
                    {
                        oTerminalValueHash.Add("cmatCallPriority", new weltedex.ldap.CAttribute("cmatCallPriority", cbCallPriority.SelectedIndex.ToString()));
                    }

                    ListObject oPartitionAccessListItem = (ListObject)this.cbPartitionAccessList.SelectedItem;
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.cbPartitionAccessList))
                    {
                        if(oPartitionAccessListItem != null)
                        {
                            // Ids of 0 or less are treated as "none": an existing value is removed
                            // on modify and nothing is written on add. The same applies to the AAR
                            // list, inbound access rule and malicious call filter.
                            if(oPartitionAccessListItem.GetId() > 0)
                            {
                                oTerminalValueHash.Add("cmatCallClassId", new weltedex.ldap.CAttribute("cmatCallClassId", oPartitionAccessListItem.GetId().ToString()));
                            }
                            else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                            {
                                oTerminalValueHash.Add("cmatCallClassId", new weltedex.ldap.CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
                            }
                        }
                    }

                    // The presentation key is stored. Example: Restricted stores "2".
                    ListObject oCIDShowItem = (ListObject)this.cbPresentation.SelectedItem;
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbPresentation))
                    {
                        if(oCIDShowItem != null)
                        {
                            oTerminalValueHash.Add("cmatCIDShowT", new weltedex.ldap.CAttribute("cmatCIDShowT", oCIDShowItem.GetKey()));
                        }
                    }

                    // An empty caller ID deletes cmatMyCID on modify rather than storing an empty
                    // string.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbCID))
                    {
                        if(tbCID.Text.Length > 0)
                        {
                            oTerminalValueHash.Add("cmatMyCID", new weltedex.ldap.CAttribute("cmatMyCID", tbCID.Text));
                        }
                        else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oTerminalValueHash.Add("cmatMyCID", new weltedex.ldap.CAttribute("cmatMyCID", LdapModificationType.amtDelete));
                        }
                    }

                    ListObject oAARPAItem = (ListObject)this.cbAARPartitionAccessList.SelectedItem;
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbAARPartitionAccessList))
                    {
                        if(oAARPAItem != null)
                        {
                            if(oAARPAItem.GetId() > 0)
                            {
                                oTerminalValueHash.Add("cmatAARPAId", new weltedex.ldap.CAttribute("cmatAARPAId", oAARPAItem.GetId().ToString()));
                            }
                            else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                            {
                                oTerminalValueHash.Add("cmatAARPAId", new weltedex.ldap.CAttribute("cmatAARPAId", LdapModificationType.amtDelete));
                            }
                        }
                    }

                    // Here a null selection also deletes the attribute on modify, because null and
                    // ids of 0 or less share the else branch. For the two partition access lists
                    // above, a null selection writes nothing.
                    ListObject oInboundAccessRule = (ListObject)this.cbInboundAccessRule.SelectedItem;
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbInboundAccessRule))
                    {
                        if(oInboundAccessRule != null && oInboundAccessRule.GetId() > 0)
                        {
                            oTerminalValueHash.Add("cmatAccessRuleId", new weltedex.ldap.CAttribute("cmatAccessRuleId", oInboundAccessRule.GetId().ToString()));
                        }
                        else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oTerminalValueHash.Add("cmatAccessRuleId", new weltedex.ldap.CAttribute("cmatAccessRuleId", LdapModificationType.amtDelete));
                        }
                    }

                    ListObject oMaliciousCallFilter = (ListObject)this.cbMaliciousCallFilter.SelectedItem;
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbMaliciousCallFilter))
                    {
                        if(oMaliciousCallFilter != null && oMaliciousCallFilter.GetId() > 0)
                        {
                            oTerminalValueHash.Add("cmatMaliciousCallFilterId", new weltedex.ldap.CAttribute("cmatMaliciousCallFilterId", oMaliciousCallFilter.GetId().ToString()));
                        }
                        else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oTerminalValueHash.Add("cmatMaliciousCallFilterId", new weltedex.ldap.CAttribute("cmatMaliciousCallFilterId", LdapModificationType.amtDelete));
                        }
                    }

                    // Read outside the gates because both the cmatProps rebuild and the
                    // registration-type pair below use it.
                    ListObject     oKeepAliveMethodItem = (ListObject)cbKeepAliveMethod.SelectedItem;
                    // cmatProps is rebuilt as one whole string when any of its member controls
                    // changed, so keep-alive, CDR and failed-call-redirection settings are always
                    // written together. Properties not owned by this dialog are carried over from
                    // m_sOtherPropsText ahead of them. Adding a new key written here means adding
                    // it to the exclude list in the modify constructor too, or it will appear
                    // twice.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, new weltedex.share.control.IDataModel[] { cbKeepAliveMethod, nudKeepaliveTimeout, ckNoCDR,
                        m_oSetFailCallRedirection.ckBusy, m_oSetFailCallRedirection.ckFailCallRedirection, m_oSetFailCallRedirection.ckForbidden, m_oSetFailCallRedirection.ckGlobalFail,
                        m_oSetFailCallRedirection.ckIncompleteAddress, m_oSetFailCallRedirection.ckNotFound, m_oSetFailCallRedirection.ckServerFail, m_oSetFailCallRedirection.ckTemporaryUnavailable,
                        m_oSetFailCallRedirection.tbTargetServerIp, m_oSetFailCallRedirection.tbTargetServerPort }))
                    {
                        // The rebuilt string has this order: foreign properties, trunk.keep.alive,
                        // keepalive.method, keepalive.expire, no.cdr, then the redirection text.
                        // Example with m_sOtherPropsText "a=1", Disable and 60 seconds:
                        // "a=1&trunk.keep.alive=FALSE&keepalive.method=0&keepalive.expire=60&no.cdr=FALSE&"
                        // followed by the redirection text.
                        StringBuilder    sbProps = new StringBuilder();
                        if(m_sOtherPropsText.Length > 0)
                        {
                            sbProps.Append(m_sOtherPropsText);
                            sbProps.Append("&");
                        }
                        // Key "0" (Disable) stores trunk.keep.alive=FALSE; any other method stores
                        // TRUE. Example result:
                        // "trunk.keep.alive=TRUE&keepalive.method=2&keepalive.expire=60&no.cdr=FALSE&"
                        // followed by the redirection text.
                        if(oKeepAliveMethodItem.GetKey().CompareTo("0") == 0)
                            sbProps.Append("trunk.keep.alive=FALSE");
                        else
                            sbProps.Append("trunk.keep.alive=TRUE");
                        sbProps.Append("&keepalive.method=").Append(oKeepAliveMethodItem.GetKey());
                        sbProps.Append("&keepalive.expire=").Append(this.nudKeepaliveTimeout.Value);
                        if(ckNoCDR.Checked == true)
                            sbProps.Append("&no.cdr=TRUE");
                        else
                            sbProps.Append("&no.cdr=FALSE");
                        sbProps.Append("&");
                        sbProps.Append(m_oSetFailCallRedirection.ToString());
                        oTerminalValueHash.Add("cmatProps", new weltedex.ldap.CAttribute("cmatProps", sbProps.ToString()));
                    }

                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbKeepAliveMethod))
                    {
                        // Only keep-alive method "1" (Register) stores registration type 2;
                        // Disable and Option store 1. The same value goes to the terminal entry
                        // (cmatRegT) and the device entry (apatRegT), so both must be changed
                        // together.
                        if(oKeepAliveMethodItem.GetKey().CompareTo("1") != 0)
                        {
                            oTerminalValueHash.Add("cmatRegT", new weltedex.ldap.CAttribute("cmatRegT", "1"));
                            oKeyValueHash.Add("apatRegT", new weltedex.ldap.CAttribute("apatRegT", "1"));
                        }
                        else
                        {
                            oTerminalValueHash.Add("cmatRegT", new weltedex.ldap.CAttribute("cmatRegT", "2"));
                            oKeyValueHash.Add("apatRegT", new weltedex.ldap.CAttribute("apatRegT", "2"));
                        }
                    }

                    // Holds the single DN written to the device's cmatTerminalRef. That attribute
                    // is added only on create.
                    ArrayList    oTerminalRefArray = new ArrayList();
                    // On add, the terminal DN is composed the same way createCommonEntry names it
                    // (cmatTag=<id>,PATH_TRUNK_TERMINAL). On modify, the DN read at load is
                    // reused.
                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                        oTerminalRefArray.Add("cmatTag=" + sTerminalId + "," + weltedex.comm.Common.PATH_TRUNK_TERMINAL);
                    else
                        oTerminalRefArray.Add(m_sTerminalDn);
                    
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbSignalingPort))
                        oKeyValueHash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", tbSignalingPort.Text));
                    // apatModelT and apatModel are fixed values written only when the device is
                    // created.
                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                        oKeyValueHash.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", 99.ToString(), false));
                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                        oKeyValueHash.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", "cn=Trunk,ou=devices,dc=minetor,dc=com"));
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDeviceName))
                        oKeyValueHash.Add("cn", new weltedex.ldap.CAttribute("cn", tbDeviceName.Text));
                    // The terminal reference is set only on add, so a device keeps the terminal it
                    // was created with.
                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                        oKeyValueHash.Add("cmatTerminalRef", new weltedex.ldap.CAttribute("cmatTerminalRef", oTerminalRefArray, false));
                    // The description lives only on the device entry. An empty description deletes
                    // it on modify.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription))
                    {
                        if(tbDescription.Text.Length > 0)
                        {
                            oKeyValueHash.Add("description", new weltedex.ldap.CAttribute("description", tbDescription.Text));
                        }
                        else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oKeyValueHash.Add("description", new weltedex.ldap.CAttribute("description", LdapModificationType.amtDelete));
                        }
                    }


                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                        oKeyValueHash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sAdminId, true));

                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.cbDevicePool))
                    {
                        if(oDevicePool != null)
                        {
                            oKeyValueHash.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", oDevicePool.GetId().ToString()));
                        }
                    }
                    // This uses the same condition as the terminal-side location block, so the two
                    // blocks must change together.
                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbLocation))
                    {
                        if(tbLocation.Text.Length > 0 && m_sLocationId.CompareTo("") != 0 && m_sLocationId.CompareTo("-1") != 0)
                        {
                            oKeyValueHash.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", m_sLocationId));
                        }
                        else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oKeyValueHash.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", LdapModificationType.amtDelete));
                        }
                    }

                    if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.cbPartitionAccessList))
                    {
                        if(oPartitionAccessListItem != null)
                        {
                            if(oPartitionAccessListItem.GetId() > 0)
                            {
                                oKeyValueHash.Add("cmatCallClassId", new weltedex.ldap.CAttribute("cmatCallClassId", oPartitionAccessListItem.GetId().ToString()));
                            }
                            else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                            {
                                oKeyValueHash.Add("cmatCallClassId", new weltedex.ldap.CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
                            }
                        }
                    }

                    // add new entry
                    CLdapEntry oTerminalEntry = null;
                    // The terminal entry is created before the device entry because the device's
                    // cmatTerminalRef names the terminal DN built from sTerminalId. The
                    // back-reference cmatOwner can only be added once the device DN exists.
                    if(m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        // The terminal is created first, under PATH_TRUNK_TERMINAL with cmatTag as
                        // the naming attribute and cmocTerminal as the class. The device follows
                        // under strClassPath, named by apatTag and given both device classes.
                        oTerminalEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_TRUNK_TERMINAL, "cmatTag", sTerminalId, "cmocTerminal", oTerminalValueHash);
                        string[]    sarrObjectClass = {"apocDevice", "cmocDevice"};
                        CLdapEntry   oGwDeviceEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(strClassPath, "apatTag", sAdminId, sarrObjectClass, oKeyValueHash);
                        // A failure to link the terminal back to its owner is only logged. The add
                        // still completes and the list row is still inserted.
                        try
                        {
                            Hashtable   oNickNameHash = new Hashtable();
                            // cmatOwner on the terminal holds the device DN, the reverse link of
                            // the device's cmatTerminalRef.
                            oNickNameHash.Add("cmatOwner", new weltedex.ldap.CAttribute("cmatOwner", oGwDeviceEntry.getDn()));
                            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.addProperty(oTerminalEntry.getDn(), oNickNameHash);
                        }
                        catch(Exception exception)
                        {
                            weltedex.debug.DebugView.Debug.println(exception.ToString());
                        }
                        // The counter is updated only after both entries are created. If creation
                        // throws, the ids are not consumed.
                        oOrganizationEntryCounter.UpdateCountInfo();
                        // Column values for the new list row, with each position given by the
                        // Column enum.
                        string[] item = new string[8];
                        item[(int)Column.coName]          = tbDeviceName.Text;
                        item[(int)Column.coModel]          = "Trunk Gateway";
                        item[(int)Column.coState]        = weltedex.comm.Common.GetTerminalStateString(100);
                        item[(int)Column.coIpAddress]      = tbIpAddress.Text;
                        item[(int)Column.coStatus]       = weltedex.comm.Common.GetTrunkStatusString(0);
                        item[(int)Column.coDevicePool] = cbDevicePool.Text;
                        item[(int)Column.coProtocolId]        = "";
                        item[(int)Column.coDescription]        = tbDescription.Text;

                        // Without a parent frame, the entries are still created but no row is
                        // added.
                        if(m_oFrame != null)
                        {
                            MnmItem listItem = new MnmItem(item, oGwDeviceEntry);
                            listItem.ImageIndex = 2;
                            listItem.Type       = 99;
                            m_oFrame.getListView(2).Items.Add(listItem);
                        }
                    }
                    // modify entry
                    else if(m_oContentType == weltedex.comm.ContentType.ctModify)
                    {

                        ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sTerminalDn, oTerminalValueHash);
                        ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sDeviceDn, oKeyValueHash);

                        // Refreshes the row from the dialog's values rather than rereading the
                        // directory.
                        if(m_oFrame != null)
                        {
                            // Assumes the edited device is still the selected row in list view 2,
                            // which is the row the dialog was opened from.
                            MnmItem selectItem = (MnmItem)m_oFrame.getListView(2).SelectedItems[0];
                            selectItem.SubItems[(int)Column.coName].Text = tbDeviceName.Text;
                            selectItem.SubItems[(int)Column.coModel].Text = "Trunk Gateway";
                            // The state column is reset only when the method is not Register. With
                            // Register, the existing state text is left as it is.
                            if(oKeepAliveMethodItem.GetKey().CompareTo("1") != 0)
                            {
                                selectItem.SubItems[(int)Column.coState].Text       = weltedex.comm.Common.GetTerminalStateString(100);
                            }
                            selectItem.SubItems[(int)Column.coIpAddress].Text     = tbIpAddress.Text;
                            selectItem.SubItems[(int)Column.coDevicePool].Text  = cbDevicePool.Text;
                            selectItem.SubItems[(int)Column.coDescription].Text = tbDescription.Text;
                        }
                    }
                    // Updates the last-modified marker under PATH_ADDRESSES after either an add or
                    // a modify.
                    weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_ADDRESSES);
                    // Reached only when every directory call above has returned without an
                    // exception.
                    Close();
                }
                catch (Exception exception)
                {
                    weltedex.debug.DebugView.Debug.println(exception.ToString());
                    MessageBox.Show(this, exception.Message, "Error",  MessageBoxButtons.OK,  MessageBoxIcon.Error);
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exception.Message);
                }
            }
        }
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Protocol Event Method
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private void cbSignalingProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every protocol change, including changes made by code during load. The port
            // therefore follows the protocol unless a stored value is set afterwards.
            SetProtocolTChanged();
        }
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Support Method
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private void SetProtocolTChanged()
        {
            // Selecting a protocol overwrites the port with its default: SIP gives 5060, H.323
            // gives 1720. Loading a stored port must therefore come after the protocol is
            // selected, as in the edit constructor.
            ListObject   oListItem = (ListObject)cbSignalingProtocol.SelectedItem;

            // Only ids 1 and 2 have a default port. Any other id leaves the port text unchanged.
            if(oListItem.GetId() == 1)
                tbSignalingPort.Text = "5060";
            else if(oListItem.GetId() == 2)
                tbSignalingPort.Text = "1720";
        }
		#endregion

        /// <summary>
        /// Replaces both the location name and the id only when the user confirms with OK.
        /// Cancelling leaves both as they were.
        /// </summary>
        private void llLocation_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            weltedex.ui.system.SelectLocationDlg oDlg = new weltedex.ui.system.SelectLocationDlg(this.m_oServerNode);
            if(oDlg.ShowDialog(this) == DialogResult.OK)
            {
                tbLocation.Text = oDlg.SelectItem.Text;
                m_sLocationId = oDlg.SelectItem.Id;
            }
        }

        /// <summary>
        /// Opens the call class properties dialog for the selected list's directory entry, modal
        /// over this form. The AAR link opens the same dialog for its own selection.
        /// </summary>
        private void llPartitionAccessList_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            weltedex.share.ListObject oListObject = (weltedex.share.ListObject)this.cbPartitionAccessList.SelectedItem;
            // The ids -1 and 0 mark "none" entries, which have no directory entry to open.
            if(oListObject != null && oListObject.GetId() != -1 && oListObject.GetId() != 0)
            {
                weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm  oFrm = new weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm(null, m_oServerNode, oListObject.Entry.getDn());
                oFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the device pool properties dialog for the selected pool's DN, under the same id
        /// rule as the other Edit links.
        /// </summary>
        private void llDevicePool_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            weltedex.share.ListObject oListObject = (weltedex.share.ListObject)this.cbDevicePool.SelectedItem;
            if(oListObject != null && oListObject.GetId() != -1 && oListObject.GetId() != 0)
            {
                weltedex.ui.system.prop.DevicePoolPropertiesFrm  oFrm = new weltedex.ui.system.prop.DevicePoolPropertiesFrm(null, m_oServerNode, oListObject.Entry.getDn());
                oFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// The Edit link is enabled only when the selection is a real directory entry, with an id
        /// that is neither -1 nor 0. Example: id 7 enables it, while id 0 or no selection disables
        /// it. The handlers below apply the same rule to their own combo and link.
        /// </summary>
        private void cbDevicePool_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            weltedex.share.ListObject item = (weltedex.share.ListObject)this.cbDevicePool.SelectedItem;
            if(item != null && item.GetId() != -1 && item.GetId() != 0)
            {
                llDevicePool.Enabled = true;
            }
            else
            {
                llDevicePool.Enabled = false;
            }
        }

        /// <summary>
        /// Same enable rule, applied to the partition access list link.
        /// </summary>
        private void cbPartitionAccessList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            weltedex.share.ListObject item = (weltedex.share.ListObject)this.cbPartitionAccessList.SelectedItem;
            if(item != null && item.GetId() != -1 && item.GetId() != 0)
            {
                llPartitionAccessList.Enabled = true;
            }
            else
            {
                llPartitionAccessList.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the Edit-link enable rule to all five combos without waiting for a change event.
        /// </summary>
        private void changedAllCombo()
        {
            // Called with a null sender and null event args; the handlers read neither.
            cbDevicePool_SelectedIndexChanged(null, null);
            cbPartitionAccessList_SelectedIndexChanged(null, null);
            cbAARPartitionAccessList_SelectedIndexChanged(null, null);
            cbInboundAccessRule_SelectedIndexChanged(null, null);
            cbMaliciousCallFilter_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Same enable rule, applied to the AAR partition access list link.
        /// </summary>
        private void cbAARPartitionAccessList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            weltedex.share.ListObject item = (weltedex.share.ListObject)this.cbAARPartitionAccessList.SelectedItem;
            if(item != null && item.GetId() != -1 && item.GetId() != 0)
            {
                llAARPartitionAccessList.Enabled = true;
            }
            else
            {
                llAARPartitionAccessList.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the same call class dialog as the plain partition access list link, for the AAR
        /// selection.
        /// </summary>
        private void llAARPartitionAccessList_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            weltedex.share.ListObject oListObject = (weltedex.share.ListObject)this.cbAARPartitionAccessList.SelectedItem;
            if(oListObject != null && oListObject.GetId() != -1 && oListObject.GetId() != 0)
            {
                weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm  oFrm = new weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm(null, m_oServerNode, oListObject.Entry.getDn());
                oFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the inbound access rule properties dialog for the selected rule's DN.
        /// </summary>
        private void llInboundAccessRule_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            weltedex.share.ListObject oListObject = (weltedex.share.ListObject)this.cbInboundAccessRule.SelectedItem;
            if(oListObject != null && oListObject.GetId() != -1 && oListObject.GetId() != 0)
            {
                weltedex.ui.services.cm.dialplan.prop.InboundAccessRulePropertiesFrm  oFrm = new weltedex.ui.services.cm.dialplan.prop.InboundAccessRulePropertiesFrm(null, m_oServerNode, oListObject.Entry.getDn());
                oFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same enable rule, applied to the inbound access rule link.
        /// </summary>
        private void cbInboundAccessRule_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            weltedex.share.ListObject item = (weltedex.share.ListObject)this.cbInboundAccessRule.SelectedItem;
            if(item != null && item.GetId() != -1 && item.GetId() != 0)
            {
                llInboundAccessRule.Enabled = true;
            }
            else
            {
                llInboundAccessRule.Enabled = false;
            }
        }
        /// <summary>
        /// Unlike the other Edit links, this dialog also receives ctModify explicitly as its
        /// content type.
        /// </summary>
        private void llMaliciousCallFilter_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            weltedex.share.ListObject oListObject = (weltedex.share.ListObject)this.cbMaliciousCallFilter.SelectedItem;
            if(oListObject != null && oListObject.GetId() != -1 && oListObject.GetId() != 0)
            {
                weltedex.ui.services.cm.feature.prop.MaliciousCallFilterPropertiesFrm  oFrm = new weltedex.ui.services.cm.feature.prop.MaliciousCallFilterPropertiesFrm(null, m_oServerNode, weltedex.comm.ContentType.ctModify, oListObject.Entry.getDn());
                oFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same enable rule, applied to the malicious call filter link.
        /// </summary>
        private void cbMaliciousCallFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            weltedex.share.ListObject item = (weltedex.share.ListObject)this.cbMaliciousCallFilter.SelectedItem;
            if(item != null && item.GetId() != -1 && item.GetId() != 0)
            {
                llMaliciousCallFilter.Enabled = true;
            }
            else
            {
                llMaliciousCallFilter.Enabled = false;
            }
        }
	}
}
