/*
 * Adds or edits a terminal device stored in the LDAP directory reached through the server node.
 * The add constructor fills the combos. The modify constructor chains to it, then reads the device
 * entry and each terminal named in cmatTerminalRef into the controls and into one DevPortItem row
 * per model port, keeping load-time values in the m_sOld and m_oOld fields. The number-selection
 * dialog opened from a row writes back through AddAddressToPort. On OK, isValidate runs first;
 * btnOk_Click then writes one terminal entry per port with its number links, writes the device
 * entry, updates the parent list and counter, and sends call-manager notifications.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ldap;
using weltedex.ui.search;
using weltedex.ui.system;
using weltedex.debug;



namespace weltedex.ui.device.prop
{
	/// <summary>
	/// Summary description for Terminal.
	/// </summary>
	public class DevicePropertiesFrm : System.Windows.Forms.Form
	{
		//-------------------------------------------
		// member variable
		//-------------------------------------------
		private ContentType m_oContentType	= ContentType.ctAdd;
		/// <summary>
		/// Parent list form; may be null, in which case save falls back to Common.PATH_DEVICES for
		/// the counter and owner DN and skips every list-view update.
		/// </summary>
		private DeviceIntegratedListFrm	m_oParent = null;
		/// <summary>
		/// Its DS, cast to DServer, supplies the Ldap connection behind every directory read and
		/// write in this form.
		/// </summary>
		private MenuNode	m_oServerNode = null;

		// terminal ref(dn) list
		private ArrayList	m_oTerminalRefs		= new ArrayList();
		/// <summary>
		/// Maps each loaded terminal DN to the string ids of the numbers its port held at load.
		/// Only the modify constructor fills it, so in add mode every lookup misses and every
		/// number counts as new.
		/// </summary>
		private Hashtable	m_oOldPortAddressIdHash	= new Hashtable();
		private Hashtable   m_oRoutePattern			= new Hashtable();

		// variable for modify mode
		private string		m_sCurrentDn		= ""; // used by save
		/// <summary>
		/// DN of the device entry being edited; empty in add mode. Save writes it as cmatOwner on
		/// each terminal and sends the device attribute update to it.
		/// </summary>
		private string		m_sDevicePath		= "";
		private string		m_sOldMacAddress	= "";
		/// <summary>
		/// Compared with the selected pool at save to decide whether the device-pool update notify
		/// is sent.
		/// </summary>
		private string		m_sOldDevicePoolId	= "";
		private string      m_sOldCmTerminalId  = "";
        /// <summary>
        /// Device profile id as loaded, 0 when the entry has none. A different selected id at save
        /// leads to the device update question.
        /// </summary>
        private int         m_nOldDeviceProfileId = 0;
		/// <summary>
		/// Name as loaded. The duplicate-name lookup in isValidate runs only when the entered name
		/// differs from it; in add mode it stays "", so any non-empty name is looked up.
		/// </summary>
		private string		m_sOldName			= "";
		/// <summary>
		/// Location id used by save; "-1" or "" means none, and then apatLocationId is left out in
		/// add mode or deleted in modify mode. The Select link replaces it with the chosen id.
		/// </summary>
		private string		m_sLocationId		= "-1";
        /// <summary>
        /// DN of the last terminal created or updated by the save loop; the final owner-name write
        /// goes to this one entry.
        /// </summary>
        private string      m_sTerminal_Dn      = "";
        
		//-------------------------------------------

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TabControl m_tabDeviceProperties;
		private System.Windows.Forms.TabPage m_tabDevice;
		private System.Windows.Forms.Label m_lbName;
		private System.Windows.Forms.Label m_lbModel;
		private System.Windows.Forms.Label m_lbDesc;
		private weltedex.share.control.CListView m_lvAddressList;
		private System.Windows.Forms.ColumnHeader m_ColPort;
		private System.Windows.Forms.ColumnHeader m_ColAddress;
		private weltedex.share.control.CTextBox m_tbDeviceName;
		private weltedex.share.control.CTextBox m_tbDeviceDesc;
		private weltedex.share.control.CComboBox m_cbDeviceModel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSet;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CComboBox m_cbModelType;
		private System.Windows.Forms.Label m_lbSigProtocolT;
		private weltedex.share.control.CComboBox m_cbSigProtocol;
		private System.Windows.Forms.TabPage tpNumber;
		private System.Windows.Forms.Label lbMacAddress;
		private weltedex.share.control.CTextBox tbMacAddress;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CCheckBox ckRtpProxyRequired;
		private weltedex.ui.component.SetDistinctiveRing m_oDistinctiveRing;
		private System.Windows.Forms.TabPage tpRing;
		private System.Windows.Forms.Label lbDevicePool;
		private weltedex.share.control.CComboBox cbDevicePool;
        private weltedex.ui.component.SetAutoRegistration m_oAutoRegistration;
        private System.Windows.Forms.Label label6;
        private weltedex.share.control.CComboBox cbDeviceProfile;
        private weltedex.share.control.CComboBox cbPartitionAccessList;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbDeviceProfile;
        private LinkLabel llDevicePool;
        private LinkLabel llLocation;
        private LinkLabel llDeviceProfile;
        private LinkLabel llPartitionAccessList;
        private ContextMenu cmPhoneNumber;
        private MenuItem miProperties;
        private LinkLabel llAARPartitionAccessList;
        private weltedex.share.control.CComboBox cbAARPartitionAccessList;
        private Label label7;
		private weltedex.share.control.CTextBox tbLocation;
        private GroupBox gbRepresent;
        private Label lbRepresentPhoneNum;
        private weltedex.share.control.CComboBox cbRepresentPhoneNum;
        private weltedex.share.control.CCheckBox ckbUseRepresent;

		private System.ComponentModel.Container components = null;


		//-------------------------------------------
		// constructor & destructor
		//-------------------------------------------
		public DevicePropertiesFrm( DeviceIntegratedListFrm oParent, MenuNode oServerNode, string sCurrentOrgDn )
		{
			m_oServerNode	= oServerNode;
			// Set first because the modify constructor chains to this one: every step here,
			// including handlers fired while filling combos, runs in add mode.
			m_oContentType	= ContentType.ctAdd;
			m_sCurrentDn	= sCurrentOrgDn;

			#region ... init
			try
			{
				m_oParent	= oParent;

				// Must come first, since the loaders below fill controls that it creates.
				InitializeComponent();
				// Selecting the first signaling protocol there fires
				// m_cbSigProtocol_SelectedIndexChanged, which presets the signaling port to 5060.
				prvLoadComboBoxData();

				// The three loaders fill the pool, profile and both partition access list combos
				// by ref. The modify constructor later selects items in them by id, so they must
				// be filled before it runs.
				DeviceFactory.loadDevicePoolCombo( ((DServer)m_oServerNode.DS).Ldap, ref cbDevicePool);
                DeviceFactory.loadDeviceProfileCombo(((DServer)m_oServerNode.DS).Ldap, ref cbDeviceProfile);
                CmDataFactory.loadPartitionAccessListCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartitionAccessList, ref cbAARPartitionAccessList);

                m_tabDeviceProperties.SelectedIndex = 0;

                // Both components read from the same server: the network domain for auto
                // registration and the bell list for the Ring tab.
                m_oAutoRegistration.InitNetworkDomain(m_oServerNode);
                m_oDistinctiveRing.LoadBellList(((DServer)m_oServerNode.DS).Ldap);
			}
			catch( Exception e )
			{
				DebugView.Debug.println( e.ToString() );
				// Load failures are logged and rethrown, so an error here aborts construction in
				// both modes, unlike the modify body, which only shows a message.
				throw e;
			}
			#endregion

            // The Edit links are enabled only for a real selection with an id other than 0 or -1;
            // syncing them here covers selections made while loading.
            changedAllCombo();
			this.Text	= "Add a New Terminal";
			m_lvAddressList.addedItems();
			tbLocation.disableFlag();
		} 


		/// <summary>
		/// The chained add constructor runs first, so the combos are already filled; this body
		/// switches mode and title and then reads the stored device.
		/// </summary>
		public DevicePropertiesFrm(DeviceIntegratedListFrm oParent, MenuNode oServerNode, string sDevicePath, string sCurrentOrgDn) : this(oParent, oServerNode, sCurrentOrgDn)
		{
			#region ... init
			m_oContentType	= ContentType.ctModify;
			this.Text		= "Terminal Properties";			
			
			try
			{
				tbLocation.enableFlag();

				m_sDevicePath	= sDevicePath;
        
				// An existing device keeps its model type and model; modelTypeChanged re-enables
				// the model combo only in add mode, and the mode is already modify here.
				m_cbModelType.Enabled	= false;
				m_cbDeviceModel.Enabled	= false;
        
				// Reads all attributes of the device entry as a name-to-CAttribute map; each
				// optional attribute below is applied only when present.
				Hashtable oHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sDevicePath);
        
				if(oHash.ContainsKey("cn")){
					m_tbDeviceName.Text = ((CAttribute)oHash["cn"]).Value;
				    m_sOldName = m_tbDeviceName.Text;
                }
				if( oHash.ContainsKey("description") )
					m_tbDeviceDesc.Text = ((CAttribute)oHash["description"]).Value;
        
				if( oHash.ContainsKey("apatModelT") )
				{
        					// Stored model type 7 is shown as IP Phone (3), since the combo holds
        					// only codes 3 and 4.
        					int	i0 = int.Parse(((CAttribute)oHash["apatModelT"]).Value);
        					if( i0==7 ) i0 = 3;
        
        					// Selecting the matching item fires
        					// m_cbModelType_SelectedIndexChanged, which already runs
        					// modelTypeChanged, so it runs once more below. A stored code missing
        					// from the combo, such as 5 or 99, leaves no selection, and
        					// modelTypeChanged then returns at once.
        					for( int i=0; i<m_cbModelType.Items.Count; i++ )
						if( ((ListObject)m_cbModelType.Items[i]).GetId() == i0 )
						{
							m_cbModelType.SelectedIndex = i;
							break;
						}     
        					// Reloads the model list for the type and resets auto registration to
        					// true; the registration values read below override that reset.
        					modelTypeChanged();
				}
				if( oHash.ContainsKey("apatModel") )
				{
					string sModel = ((CAttribute)oHash["apatModel"]).Value;
					// Items are matched by display text against the RDN value of the stored model
					// DN. Selecting one fires m_cbDeviceModel_SelectedIndexChanged, whose
					// initTerminalList builds the port rows that the terminal loop below fills.
					for( int i=0; i<m_cbDeviceModel.Items.Count; i++ )
					{
						ListObject    ooModel	= (ListObject)m_cbDeviceModel.Items[i];
						if( ooModel.ToString().CompareTo(Common.GetRdnValue(sModel)) == 0 )
						{                
							m_cbDeviceModel.SelectedIndex = i;
							break;
						}
					}
					// The general IP phone model has no ring settings, so its tab is hidden.
					if( m_cbDeviceModel.Text.CompareTo(Common.MN_GENERAL_IP_PHONE) == 0)
					{
						m_tabDeviceProperties.TabPages.Remove(tpRing);
						m_tabDeviceProperties.SelectedIndex = 0 ;
					}
				}
				if( oHash.ContainsKey("apatRegT") )
				{
					// 2 turns auto registration on and 1 turns it off, the same codes save writes
					// as nAutoRegT; any other value keeps the true that modelTypeChanged set.
					int nRegistType = int.Parse(((CAttribute)oHash["apatRegT"]).Value);
					if(nRegistType == 2)
						m_oAutoRegistration.AutoRegistration = true;
					else if(nRegistType == 1)
						m_oAutoRegistration.AutoRegistration = false;
				}
				if( oHash.ContainsKey("cmatUserInputIp") )
				{
					m_oAutoRegistration.Host = ((CAttribute)oHash["cmatUserInputIp"]).Value;
				}
				// When both are present, apatIpAddress wins over cmatUserInputIp. The first
				// terminal's values read later override both.
				if( oHash.ContainsKey("apatIpAddress") )
				{
					m_oAutoRegistration.Host = ((CAttribute)oHash["apatIpAddress"]).Value;
				}
				if( oHash.ContainsKey("apatSigPort") )
				{
					m_oAutoRegistration.SignalingPort = ((CAttribute)oHash["apatSigPort"]).Value;
				}
				if( oHash.ContainsKey("cmatTerminalRef") )
					m_oTerminalRefs = ((CAttribute)oHash["cmatTerminalRef"]).getValues();

				if( oHash.ContainsKey("apatDevicePoolId") )
				{
					// The id is parsed and printed again, so a stored "007" is kept as "7", the
					// GetId().ToString() form it is compared with at save.
					int nTmp = int.Parse(((CAttribute)oHash["apatDevicePoolId"]).Value);
					m_sOldDevicePoolId = nTmp.ToString();
					

					for( int i=0; i<cbDevicePool.Items.Count; i++ )
					{
						ListObject	oTmpItem = (ListObject)cbDevicePool.Items[i];
						if( oTmpItem.GetId() == nTmp )
						{
							cbDevicePool.SelectedIndex = i;
							break;
						}
					}
				}
				if( oHash.ContainsKey("apatLocationId") )
				{
					string sTmp = ((CAttribute)oHash["apatLocationId"]).Value;
					// The text box shows the location name looked up from the id, while the id
					// itself goes to m_sLocationId for save.
					tbLocation.Text = Common.getLocationName(((DServer)m_oServerNode.DS).Ldap, sTmp);
					m_sLocationId = sTmp;
				}
                if (oHash.ContainsKey("apatDevProfileId"))
				{
					int nTmp = int.Parse(((CAttribute)oHash["apatDevProfileId"]).Value);
					m_nOldDeviceProfileId = nTmp;

					for( int i=0; i<cbDeviceProfile.Items.Count; i++ )
					{
						ListObject	oTmpItem = (ListObject)cbDeviceProfile.Items[i];
						if( oTmpItem.GetId() == nTmp )
						{
							cbDeviceProfile.SelectedIndex = i;
							break;
						}
					}
				}
                if (oHash.ContainsKey("cmatCallClassId"))
				{
					// cmatCallClassId holds the partition access list id; an id missing from the
					// combo leaves the selection unchanged.
					int nTmp = int.Parse(((CAttribute)oHash["cmatCallClassId"]).Value);
					
					for( int i=0; i<cbPartitionAccessList.Items.Count; i++ )
					{
						ListObject	oTmpItem = (ListObject)cbPartitionAccessList.Items[i];
						if( oTmpItem.GetId() == nTmp )
						{
							cbPartitionAccessList.SelectedIndex = i;
							break;
						}
					}
				}

                // Terminal refs are matched to list rows by index, so ports are assumed to be
                // stored in the same order as the rows built from the model's port capacity. Extra
                // refs raise the count-mismatch error.
                int nCount = 0;
				for ( ; nCount < m_oTerminalRefs.Count; ++nCount) 
				{
					String			sTermDn = (String)m_oTerminalRefs[nCount];
					// Each terminal is read separately; a read failure jumps to the outer catch
					// and leaves later ports unlinked.
					Hashtable		oTerminalHash = 	((DServer)m_oServerNode.DS).Ldap.getProperty(sTermDn);
					
					// Device-wide settings such as protocol, host, MAC and ring are read from the
					// first terminal only; all ports are saved with the same values.
					if(nCount == 0)					
					{
						if(oTerminalHash.ContainsKey("cmatSigProtocolT")) 
						{
							int nTmp = int.Parse(((CAttribute)oTerminalHash["cmatSigProtocolT"]).Value);
							// Protocol ids start at 1 and the combo is filled in id order, so id
							// minus one gives the index.
							m_cbSigProtocol.SelectedIndex = nTmp -1;
						}
						if(oTerminalHash.ContainsKey("cmatNetProtocolT")) 
						{
							int nTmp = int.Parse(((CAttribute)oTerminalHash["cmatNetProtocolT"]).Value);
							// The network protocol type is handed to the auto registration
							// component as a number.
							m_oAutoRegistration.SignalingProtocolType = nTmp;
						}
						if(oTerminalHash.ContainsKey("cmatUserInputIp"))
						{
							// The user-input address is preferred over cmatIp, which save writes
							// in expanded form for IPv6, so the host appears as it was typed.
							m_oAutoRegistration.Host = ((CAttribute)oTerminalHash["cmatUserInputIp"]).Value ;
						}
						else if(oTerminalHash.ContainsKey("cmatIp")) 
						{
							m_oAutoRegistration.Host = ((CAttribute)oTerminalHash["cmatIp"]).Value ;
						}
						if(oTerminalHash.ContainsKey("cmatSipPort")) 
						{
							m_oAutoRegistration.SignalingPort = ((CAttribute)oTerminalHash["cmatSipPort"]).Value;
						}
						if(oTerminalHash.ContainsKey("cmatIsUseRtpProxy")) 
						{
							string tmp = ((CAttribute)oTerminalHash["cmatIsUseRtpProxy"]).Value;
							// Any value other than TRUE after trimming and upper-casing unchecks
							// the box, so "true " checks it and "yes" does not.
							if(tmp.Trim().ToUpper().CompareTo("TRUE") == 0)
							{
								ckRtpProxyRequired.Checked = true;
							}
							else
							{
								ckRtpProxyRequired.Checked = false;
							}
						}
						if (oTerminalHash.ContainsKey ("cmatNetDomainName"))
						{
							string tmp = ((CAttribute)oTerminalHash["cmatNetDomainName"]).Value;
							m_oAutoRegistration.NetworkDomain = tmp ;
						}
						if(oTerminalHash.ContainsKey("cmatMac")) 
						{
							tbMacAddress.Text = ((CAttribute)oTerminalHash["cmatMac"]).Value;
							m_sOldMacAddress = tbMacAddress.Text;
						}
						if(oTerminalHash.ContainsKey("cmatBellSet"))
						{	
							string tmp = ((CAttribute)oTerminalHash["cmatBellSet"]).Value;
							m_oDistinctiveRing.BellString = tmp;
						}
						if(oTerminalHash.ContainsKey("cmatRegCM")) 
						{
                            m_sOldCmTerminalId = ((CAttribute)oTerminalHash["cmatRegCM"]).Value;
						}
						if(oTerminalHash.ContainsKey("cmatAARPAId")) 
						{
							int nTmp = int.Parse(((CAttribute)oTerminalHash["cmatAARPAId"]).Value);
							for( int i=0; i<cbAARPartitionAccessList.Items.Count; i++ )
							{
								ListObject	oTmpItem = (ListObject)cbAARPartitionAccessList.Items[i];
								if( oTmpItem.GetId() == nTmp )
								{
									cbAARPartitionAccessList.SelectedIndex = i;
									break;
								}
							}
						}
						
					}

					
					if(m_lvAddressList.Items.Count-1 < nCount)
					{
						// Caught by the outer catch below, which shows the message and leaves the
						// form open with the ports matched so far.
						throw new Exception("Terminal count is not match! (index: " + nCount + ")");
					}

					// Terminal
					DevPortItem itentry = (DevPortItem)m_lvAddressList.Items[nCount];
					// The row now carries its terminal DN, which decides at save whether the
					// port's terminal is updated, deleted or created.
					itentry.TerminalDn = sTermDn;

					// Address
					if(oTerminalHash.ContainsKey("cmatAddressString")) 
					{
						ArrayList addressStrings = ((CAttribute)oTerminalHash["cmatAddressString"]).getValues();
						// Numbers are joined with commas for the Phone Number column, so 100 and
						// 101 show as "100,101"; m_lvAddressList_MouseDown relies on that comma.
						StringBuilder addressString = new StringBuilder();
						for(int i = 0; i < addressStrings.Count; i++) 
						{
							if(i != 0) addressString.Append(",");
							addressString.Append(((string)addressStrings[i]));
						}
						if(oTerminalHash.ContainsKey("cmatAddressId")) 
						{
							// The row's lists are filled only when the id attribute is present
							// too; otherwise the column shows the numbers but the row keeps its
							// own lists.
							itentry.AddressStringList = addressStrings;
							itentry.AddressIdList = ((CAttribute)oTerminalHash["cmatAddressId"]).getValues();

							for(int i = 0; i < itentry.AddressStringList.Count; i++) 
							{
								// Each number becomes an item whose key and text are the number
								// itself; the key is what the stored represent.addr.name is
								// matched against. Items from all ports collect in one combo.
								ListObject	oRepresentPhoneNum = new ListObject(itentry.AddressStringList[i].ToString(), itentry.AddressStringList[i].ToString());
								cbRepresentPhoneNum.Items.Add(oRepresentPhoneNum);
							}
							// For gateways the first number is preselected as representative; IP
							// phones keep no default because their representative group is
							// disabled.
							if(ModelTypeCode != 3)
							{
								// Set for every port with numbers, but index 0 is always the first
								// item added, the first number of the first such port.
								cbRepresentPhoneNum.SelectedIndex = 0;
							}
						}
						if(oTerminalHash.ContainsKey("cmatDefAddressId")) 
						{
							// OldDefAddressId keeps the loaded default; save compares the two to
							// see whether the default number changed.
							itentry.DefAddressId = ((CAttribute)oTerminalHash["cmatDefAddressId"]).Value;
							itentry.OldDefAddressId = ((CAttribute)oTerminalHash["cmatDefAddressId"]).Value;
						}
						if(oTerminalHash.ContainsKey("cmatDefAddressString")) 
						{
							itentry.DefAddressString = ((CAttribute)oTerminalHash["cmatDefAddressString"]).Value;
						}
						// SubItems[1] is the Phone Number column; SubItems[0] holds the port
						// number set by initTerminalList.
						itentry.SubItems[1].Text = addressString.ToString();
					}
					if(oTerminalHash.ContainsKey("uid"))
					{
						itentry.UserId = ((CAttribute)oTerminalHash["uid"]).Value;
					}
					if(oTerminalHash.ContainsKey("userPassword"))
					{
						itentry.UserPassword = ((CAttribute)oTerminalHash["userPassword"]).Value;
					}
					if(oTerminalHash.ContainsKey("cmatIsUseAuthByTerm"))
					{
						itentry.IsUseAuth = ((CAttribute)oTerminalHash["cmatIsUseAuthByTerm"]).Value;
					}
						
					// A separate list is built, so later changes to the row's own list object do
					// not alter this snapshot.
					ArrayList oAddressIdList = new ArrayList();
					for(int i=0; i<itentry.AddressIdList.Count; i++) 
					{
						oAddressIdList.Add(itentry.AddressIdList[i].ToString());
					}
					// Keeps a copy of each port's number ids as loaded, used at save time to
					// detect added and removed numbers.
					m_oOldPortAddressIdHash.Add(sTermDn, oAddressIdList);
				}
                //Phone Numbers Represent
                if (oHash.ContainsKey("cmatProps"))
                {
                    // The value has the form save writes, for example
                    // "use.represent=TRUE&represent.addr.name=101": pairs are split on "&" and
                    // keys read with "=".
                    string sProps = ((CAttribute)oHash["cmatProps"]).Value;
                    CAttributeTokenizer oProps = new CAttributeTokenizer(sProps, "&");
                    string sValUseRepresent		= oProps.GetKeyByValue("use.represent", "=");
                    string sValRepresentAddr	= oProps.GetKeyByValue("represent.addr.name", "=");
                    // Only the exact upper-case TRUE checks the box, the form save produces with
                    // ToString().ToUpper().
                    if(sValUseRepresent.CompareTo("TRUE") == 0)
                    {
                        ckbUseRepresent.Checked = true;
                    }
                    else
                    {
                        ckbUseRepresent.Checked = false;
                    }
                    // A stored representative number that is no longer in the list leaves the
                    // selection unchanged.
                    for( int i=0; i<cbRepresentPhoneNum.Items.Count; i++ )
					{
						ListObject	oTmpItem = (ListObject)cbRepresentPhoneNum.Items[i];
						if( oTmpItem.GetKey().CompareTo(sValRepresentAddr) == 0 )
						{
                            // There is no break, so if the same number appears on two ports the
                            // last matching item ends up selected.
                            cbRepresentPhoneNum.SelectedItem = oTmpItem;
						}
					}
                }
			}
			catch( Exception e )
			{
				DebugView.Debug.println( e.ToString() );
                // Modify-mode load errors are shown but not rethrown, so the dialog still opens
                // with whatever was read before the failure.
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
                // Runs even after a load error, so the Edit links match whatever selection ended
                // up in the combos.
                changedAllCombo();
			}
			#endregion

			m_lvAddressList.addedItems();
			tbLocation.disableFlag();
		}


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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.m_tabDeviceProperties = new System.Windows.Forms.TabControl();
            this.m_tabDevice = new System.Windows.Forms.TabPage();
            this.llAARPartitionAccessList = new System.Windows.Forms.LinkLabel();
            this.cbAARPartitionAccessList = new weltedex.share.control.CComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.llPartitionAccessList = new System.Windows.Forms.LinkLabel();
            this.llDeviceProfile = new System.Windows.Forms.LinkLabel();
            this.llLocation = new System.Windows.Forms.LinkLabel();
            this.llDevicePool = new System.Windows.Forms.LinkLabel();
            this.cbPartitionAccessList = new weltedex.share.control.CComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbDeviceProfile = new weltedex.share.control.CComboBox();
            this.lbDeviceProfile = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.m_oAutoRegistration = new weltedex.ui.component.SetAutoRegistration();
            this.cbDevicePool = new weltedex.share.control.CComboBox();
            this.lbDevicePool = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbLocation = new weltedex.share.control.CTextBox();
            this.tbMacAddress = new weltedex.share.control.CTextBox();
            this.lbMacAddress = new System.Windows.Forms.Label();
            this.m_cbSigProtocol = new weltedex.share.control.CComboBox();
            this.m_lbSigProtocolT = new System.Windows.Forms.Label();
            this.m_cbModelType = new weltedex.share.control.CComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_cbDeviceModel = new weltedex.share.control.CComboBox();
            this.m_tbDeviceDesc = new weltedex.share.control.CTextBox();
            this.m_tbDeviceName = new weltedex.share.control.CTextBox();
            this.m_lbDesc = new System.Windows.Forms.Label();
            this.m_lbModel = new System.Windows.Forms.Label();
            this.m_lbName = new System.Windows.Forms.Label();
            this.ckRtpProxyRequired = new weltedex.share.control.CCheckBox();
            this.tpNumber = new System.Windows.Forms.TabPage();
            this.gbRepresent = new System.Windows.Forms.GroupBox();
            this.cbRepresentPhoneNum = new weltedex.share.control.CComboBox();
            this.ckbUseRepresent = new weltedex.share.control.CCheckBox();
            this.lbRepresentPhoneNum = new System.Windows.Forms.Label();
            this.btnSet = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_lvAddressList = new weltedex.share.control.CListView();
            this.m_ColPort = new System.Windows.Forms.ColumnHeader();
            this.m_ColAddress = new System.Windows.Forms.ColumnHeader();
            this.cmPhoneNumber = new System.Windows.Forms.ContextMenu();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.tpRing = new System.Windows.Forms.TabPage();
            this.m_oDistinctiveRing = new weltedex.ui.component.SetDistinctiveRing();
            this.m_tabDeviceProperties.SuspendLayout();
            this.m_tabDevice.SuspendLayout();
            this.tpNumber.SuspendLayout();
            this.gbRepresent.SuspendLayout();
            this.tpRing.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.None)));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(270, 566);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 16;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.None)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(350, 566);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // m_tabDeviceProperties
            // 
            this.m_tabDeviceProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.None)));
            this.m_tabDeviceProperties.Controls.Add(this.m_tabDevice);
            this.m_tabDeviceProperties.Controls.Add(this.tpNumber);
            this.m_tabDeviceProperties.Controls.Add(this.tpRing);
            this.m_tabDeviceProperties.ItemSize = new System.Drawing.Size(200, 20);
            this.m_tabDeviceProperties.Location = new System.Drawing.Point(8, 8);
            this.m_tabDeviceProperties.Name = "m_tabDeviceProperties";
            this.m_tabDeviceProperties.SelectedIndex = 0;
            this.m_tabDeviceProperties.Size = new System.Drawing.Size(419, 552);
            this.m_tabDeviceProperties.TabIndex = 0;
            this.m_tabDeviceProperties.SelectedIndexChanged += new System.EventHandler(this.m_tabDeviceProperties_SelectedIndexChanged);
            // 
            // m_tabDevice
            // 
            this.m_tabDevice.Controls.Add(this.llAARPartitionAccessList);
            this.m_tabDevice.Controls.Add(this.cbAARPartitionAccessList);
            this.m_tabDevice.Controls.Add(this.label7);
            this.m_tabDevice.Controls.Add(this.llPartitionAccessList);
            this.m_tabDevice.Controls.Add(this.llDeviceProfile);
            this.m_tabDevice.Controls.Add(this.llLocation);
            this.m_tabDevice.Controls.Add(this.llDevicePool);
            this.m_tabDevice.Controls.Add(this.cbPartitionAccessList);
            this.m_tabDevice.Controls.Add(this.label8);
            this.m_tabDevice.Controls.Add(this.cbDeviceProfile);
            this.m_tabDevice.Controls.Add(this.lbDeviceProfile);
            this.m_tabDevice.Controls.Add(this.label6);
            this.m_tabDevice.Controls.Add(this.m_oAutoRegistration);
            this.m_tabDevice.Controls.Add(this.cbDevicePool);
            this.m_tabDevice.Controls.Add(this.lbDevicePool);
            this.m_tabDevice.Controls.Add(this.label4);
            this.m_tabDevice.Controls.Add(this.tbLocation);
            this.m_tabDevice.Controls.Add(this.tbMacAddress);
            this.m_tabDevice.Controls.Add(this.lbMacAddress);
            this.m_tabDevice.Controls.Add(this.m_cbSigProtocol);
            this.m_tabDevice.Controls.Add(this.m_lbSigProtocolT);
            this.m_tabDevice.Controls.Add(this.m_cbModelType);
            this.m_tabDevice.Controls.Add(this.label2);
            this.m_tabDevice.Controls.Add(this.m_cbDeviceModel);
            this.m_tabDevice.Controls.Add(this.m_tbDeviceDesc);
            this.m_tabDevice.Controls.Add(this.m_tbDeviceName);
            this.m_tabDevice.Controls.Add(this.m_lbDesc);
            this.m_tabDevice.Controls.Add(this.m_lbModel);
            this.m_tabDevice.Controls.Add(this.m_lbName);
            this.m_tabDevice.Controls.Add(this.ckRtpProxyRequired);
            this.m_tabDevice.Location = new System.Drawing.Point(4, 24);
            this.m_tabDevice.Name = "m_tabDevice";
            this.m_tabDevice.Size = new System.Drawing.Size(411, 524);
            this.m_tabDevice.TabIndex = 0;
            this.m_tabDevice.Text = "General";
            // 
            // llAARPartitionAccessList
            // 
            this.llAARPartitionAccessList.AutoSize = true;
            this.llAARPartitionAccessList.Location = new System.Drawing.Point(360, 248);
            this.llAARPartitionAccessList.Name = "llAARPartitionAccessList";
            this.llAARPartitionAccessList.Size = new System.Drawing.Size(26, 12);
            this.llAARPartitionAccessList.TabIndex = 51;
            this.llAARPartitionAccessList.TabStop = true;
            this.llAARPartitionAccessList.Text = "Edit";
            this.llAARPartitionAccessList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAARPartitionAccessList_LinkClicked);
            // 
            // cbAARPartitionAccessList
            // 
            this.cbAARPartitionAccessList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAARPartitionAccessList.Location = new System.Drawing.Point(192, 240);
            this.cbAARPartitionAccessList.Name = "cbAARPartitionAccessList";
            this.cbAARPartitionAccessList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbAARPartitionAccessList.Size = new System.Drawing.Size(168, 20);
            this.cbAARPartitionAccessList.TabIndex = 49;
            this.cbAARPartitionAccessList.SelectedIndexChanged += new System.EventHandler(this.cbAARPartitionAccessList_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(23, 248);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(149, 12);
            this.label7.TabIndex = 50;
            this.label7.Text = "AAR Partition Access List";
            // 
            // llPartitionAccessList
            // 
            this.llPartitionAccessList.AutoSize = true;
            this.llPartitionAccessList.Location = new System.Drawing.Point(360, 224);
            this.llPartitionAccessList.Name = "llPartitionAccessList";
            this.llPartitionAccessList.Size = new System.Drawing.Size(26, 12);
            this.llPartitionAccessList.TabIndex = 48;
            this.llPartitionAccessList.TabStop = true;
            this.llPartitionAccessList.Text = "Edit";
            this.llPartitionAccessList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartitionAccessList_LinkClicked);
            // 
            // llDeviceProfile
            // 
            this.llDeviceProfile.AutoSize = true;
            this.llDeviceProfile.Location = new System.Drawing.Point(360, 200);
            this.llDeviceProfile.Name = "llDeviceProfile";
            this.llDeviceProfile.Size = new System.Drawing.Size(26, 12);
            this.llDeviceProfile.TabIndex = 47;
            this.llDeviceProfile.TabStop = true;
            this.llDeviceProfile.Text = "Edit";
            this.llDeviceProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDeviceProfile_LinkClicked);
            // 
            // llLocation
            // 
            this.llLocation.AutoSize = true;
            this.llLocation.Location = new System.Drawing.Point(360, 176);
            this.llLocation.Name = "llLocation";
            this.llLocation.Size = new System.Drawing.Size(40, 12);
            this.llLocation.TabIndex = 46;
            this.llLocation.TabStop = true;
            this.llLocation.Text = "Select";
            this.llLocation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llLocation_LinkClicked);
            // 
            // llDevicePool
            // 
            this.llDevicePool.AutoSize = true;
            this.llDevicePool.Location = new System.Drawing.Point(360, 152);
            this.llDevicePool.Name = "llDevicePool";
            this.llDevicePool.Size = new System.Drawing.Size(26, 12);
            this.llDevicePool.TabIndex = 45;
            this.llDevicePool.TabStop = true;
            this.llDevicePool.Text = "Edit";
            this.llDevicePool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDevicePool_LinkClicked);
            // 
            // cbPartitionAccessList
            // 
            this.cbPartitionAccessList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartitionAccessList.Location = new System.Drawing.Point(152, 216);
            this.cbPartitionAccessList.Name = "cbPartitionAccessList";
            this.cbPartitionAccessList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbPartitionAccessList.Size = new System.Drawing.Size(208, 20);
            this.cbPartitionAccessList.TabIndex = 13;
            this.cbPartitionAccessList.SelectedIndexChanged += new System.EventHandler(this.cbPartitionAccessList_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(24, 224);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(121, 12);
            this.label8.TabIndex = 44;
            this.label8.Text = "Partition Access List";
            // 
            // cbDeviceProfile
            // 
            this.cbDeviceProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeviceProfile.Location = new System.Drawing.Point(152, 192);
            this.cbDeviceProfile.Name = "cbDeviceProfile";
            this.cbDeviceProfile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDeviceProfile.Size = new System.Drawing.Size(208, 20);
            this.cbDeviceProfile.TabIndex = 12;
            this.cbDeviceProfile.SelectedIndexChanged += new System.EventHandler(this.cbDeviceProfile_SelectedIndexChanged);
            // 
            // lbDeviceProfile
            // 
            this.lbDeviceProfile.AutoSize = true;
            this.lbDeviceProfile.Location = new System.Drawing.Point(24, 200);
            this.lbDeviceProfile.Name = "lbDeviceProfile";
            this.lbDeviceProfile.Size = new System.Drawing.Size(82, 12);
            this.lbDeviceProfile.TabIndex = 42;
            this.lbDeviceProfile.Text = "Device Profile";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 176);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 40;
            this.label6.Text = "Location";
            // 
            // m_oAutoRegistration
            // 
            this.m_oAutoRegistration.AutoRegistration = true;
            this.m_oAutoRegistration.Host = "";
            this.m_oAutoRegistration.IPVersion = 4;
            this.m_oAutoRegistration.Location = new System.Drawing.Point(24, 344);
            this.m_oAutoRegistration.Name = "m_oAutoRegistration";
            this.m_oAutoRegistration.NetworkDomain = "";
            this.m_oAutoRegistration.SignalingPort = "";
            this.m_oAutoRegistration.SignalingProtocolType = 4;
            this.m_oAutoRegistration.Size = new System.Drawing.Size(360, 144);
            this.m_oAutoRegistration.TabIndex = 20;
            // 
            // cbDevicePool
            // 
            this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevicePool.Location = new System.Drawing.Point(152, 144);
            this.cbDevicePool.Name = "cbDevicePool";
            this.cbDevicePool.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDevicePool.Size = new System.Drawing.Size(208, 20);
            this.cbDevicePool.TabIndex = 10;
            this.cbDevicePool.SelectedIndexChanged += new System.EventHandler(this.cbDevicePool_SelectedIndexChanged);
            // 
            // lbDevicePool
            // 
            this.lbDevicePool.AutoSize = true;
            this.lbDevicePool.Location = new System.Drawing.Point(24, 152);
            this.lbDevicePool.Name = "lbDevicePool";
            this.lbDevicePool.Size = new System.Drawing.Size(72, 12);
            this.lbDevicePool.TabIndex = 37;
            this.lbDevicePool.Text = "Device Pool";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(152, 320);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 12);
            this.label4.TabIndex = 35;
            this.label4.Text = "ex) 0002.a4ff.feff";
            // 
            // tbLocation
            // 
            this.tbLocation.Location = new System.Drawing.Point(152, 167);
            this.tbLocation.MaxLength = 15;
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.ReadOnly = true;
            this.tbLocation.Size = new System.Drawing.Size(208, 21);
            this.tbLocation.TabIndex = 11;
            this.tbLocation.Text = "N/A";
            // 
            // tbMacAddress
            // 
            this.tbMacAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.tbMacAddress.Enabled = false;
            this.tbMacAddress.Location = new System.Drawing.Point(152, 296);
            this.tbMacAddress.MaxLength = 15;
            this.tbMacAddress.Name = "tbMacAddress";
            this.tbMacAddress.Size = new System.Drawing.Size(235, 21);
            this.tbMacAddress.TabIndex = 15;
            // 
            // lbMacAddress
            // 
            this.lbMacAddress.AutoSize = true;
            this.lbMacAddress.Enabled = false;
            this.lbMacAddress.Location = new System.Drawing.Point(24, 304);
            this.lbMacAddress.Name = "lbMacAddress";
            this.lbMacAddress.Size = new System.Drawing.Size(84, 12);
            this.lbMacAddress.TabIndex = 34;
            this.lbMacAddress.Text = "MAC Address";
            // 
            // m_cbSigProtocol
            // 
            this.m_cbSigProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbSigProtocol.Location = new System.Drawing.Point(152, 272);
            this.m_cbSigProtocol.Name = "m_cbSigProtocol";
            this.m_cbSigProtocol.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_cbSigProtocol.Size = new System.Drawing.Size(120, 20);
            this.m_cbSigProtocol.TabIndex = 14;
            this.m_cbSigProtocol.SelectedIndexChanged += new System.EventHandler(this.m_cbSigProtocol_SelectedIndexChanged);
            // 
            // m_lbSigProtocolT
            // 
            this.m_lbSigProtocolT.AutoSize = true;
            this.m_lbSigProtocolT.Location = new System.Drawing.Point(24, 280);
            this.m_lbSigProtocolT.Name = "m_lbSigProtocolT";
            this.m_lbSigProtocolT.Size = new System.Drawing.Size(107, 12);
            this.m_lbSigProtocolT.TabIndex = 30;
            this.m_lbSigProtocolT.Text = "Signaling Protocol";
            // 
            // m_cbModelType
            // 
            this.m_cbModelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbModelType.Location = new System.Drawing.Point(152, 88);
            this.m_cbModelType.Name = "m_cbModelType";
            this.m_cbModelType.Size = new System.Drawing.Size(120, 20);
            this.m_cbModelType.TabIndex = 7;
            this.m_cbModelType.SelectedIndexChanged += new System.EventHandler(this.m_cbModelType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "Model Type";
            // 
            // m_cbDeviceModel
            // 
            this.m_cbDeviceModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbDeviceModel.Location = new System.Drawing.Point(152, 112);
            this.m_cbDeviceModel.Name = "m_cbDeviceModel";
            this.m_cbDeviceModel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_cbDeviceModel.Size = new System.Drawing.Size(120, 20);
            this.m_cbDeviceModel.TabIndex = 8;
            this.m_cbDeviceModel.SelectedIndexChanged += new System.EventHandler(this.m_cbDeviceModel_SelectedIndexChanged);
            // 
            // m_tbDeviceDesc
            // 
            this.m_tbDeviceDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbDeviceDesc.Location = new System.Drawing.Point(152, 48);
            this.m_tbDeviceDesc.Name = "m_tbDeviceDesc";
            this.m_tbDeviceDesc.Size = new System.Drawing.Size(235, 21);
            this.m_tbDeviceDesc.TabIndex = 3;
            // 
            // m_tbDeviceName
            // 
            this.m_tbDeviceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbDeviceName.Location = new System.Drawing.Point(152, 24);
            this.m_tbDeviceName.Name = "m_tbDeviceName";
            this.m_tbDeviceName.Size = new System.Drawing.Size(235, 21);
            this.m_tbDeviceName.TabIndex = 0;
            // 
            // m_lbDesc
            // 
            this.m_lbDesc.AutoSize = true;
            this.m_lbDesc.Location = new System.Drawing.Point(24, 54);
            this.m_lbDesc.Name = "m_lbDesc";
            this.m_lbDesc.Size = new System.Drawing.Size(68, 12);
            this.m_lbDesc.TabIndex = 2;
            this.m_lbDesc.Text = "Description";
            // 
            // m_lbModel
            // 
            this.m_lbModel.AutoSize = true;
            this.m_lbModel.Location = new System.Drawing.Point(24, 115);
            this.m_lbModel.Name = "m_lbModel";
            this.m_lbModel.Size = new System.Drawing.Size(78, 12);
            this.m_lbModel.TabIndex = 3;
            this.m_lbModel.Text = "Model Name";
            // 
            // m_lbName
            // 
            this.m_lbName.AutoSize = true;
            this.m_lbName.Location = new System.Drawing.Point(24, 30);
            this.m_lbName.Name = "m_lbName";
            this.m_lbName.Size = new System.Drawing.Size(93, 12);
            this.m_lbName.TabIndex = 0;
            this.m_lbName.Text = "Terminal Name";
            // 
            // ckRtpProxyRequired
            // 
            this.ckRtpProxyRequired.Location = new System.Drawing.Point(24, 496);
            this.ckRtpProxyRequired.Name = "ckRtpProxyRequired";
            this.ckRtpProxyRequired.Size = new System.Drawing.Size(176, 24);
            this.ckRtpProxyRequired.TabIndex = 21;
            this.ckRtpProxyRequired.Text = "RTP Proxy Required";
            this.ckRtpProxyRequired.CheckedChanged += new System.EventHandler(this.ckRtpProxyRequired_CheckedChanged);
            // 
            // tpNumber
            // 
            this.tpNumber.Controls.Add(this.gbRepresent);
            this.tpNumber.Controls.Add(this.btnSet);
            this.tpNumber.Controls.Add(this.label1);
            this.tpNumber.Controls.Add(this.m_lvAddressList);
            this.tpNumber.Location = new System.Drawing.Point(4, 24);
            this.tpNumber.Name = "tpNumber";
            this.tpNumber.Size = new System.Drawing.Size(411, 524);
            this.tpNumber.TabIndex = 1;
            this.tpNumber.Text = "Phone Number";
            // 
            // gbRepresent
            // 
            this.gbRepresent.Controls.Add(this.cbRepresentPhoneNum);
            this.gbRepresent.Controls.Add(this.ckbUseRepresent);
            this.gbRepresent.Controls.Add(this.lbRepresentPhoneNum);
            this.gbRepresent.Location = new System.Drawing.Point(16, 466);
            this.gbRepresent.Name = "gbRepresent";
            this.gbRepresent.Size = new System.Drawing.Size(379, 48);
            this.gbRepresent.TabIndex = 3;
            this.gbRepresent.TabStop = false;
            // 
            // cbRepresentPhoneNum
            // 
            this.cbRepresentPhoneNum.Enabled = false;
            this.cbRepresentPhoneNum.FormattingEnabled = true;
            this.cbRepresentPhoneNum.Location = new System.Drawing.Point(211, 20);
            this.cbRepresentPhoneNum.Name = "cbRepresentPhoneNum";
            this.cbRepresentPhoneNum.Size = new System.Drawing.Size(155, 20);
            this.cbRepresentPhoneNum.TabIndex = 4;
            // 
            // ckbUseRepresent
            // 
            this.ckbUseRepresent.AutoSize = true;
            this.ckbUseRepresent.Location = new System.Drawing.Point(9, 1);
            this.ckbUseRepresent.Name = "ckbUseRepresent";
            this.ckbUseRepresent.Size = new System.Drawing.Size(348, 16);
            this.ckbUseRepresent.TabIndex = 4;
            this.ckbUseRepresent.Text = "Use representative phone number for terminal registration";
            this.ckbUseRepresent.UseVisualStyleBackColor = true;
            this.ckbUseRepresent.CheckedChanged += new System.EventHandler(this.ckbUseRepresent_CheckedChanged);
            // 
            // lbRepresentPhoneNum
            // 
            this.lbRepresentPhoneNum.AutoSize = true;
            this.lbRepresentPhoneNum.Enabled = false;
            this.lbRepresentPhoneNum.Location = new System.Drawing.Point(15, 25);
            this.lbRepresentPhoneNum.Name = "lbRepresentPhoneNum";
            this.lbRepresentPhoneNum.Size = new System.Drawing.Size(174, 12);
            this.lbRepresentPhoneNum.TabIndex = 4;
            this.lbRepresentPhoneNum.Text = "Representative phone number";
            // 
            // btnSet
            // 
            this.btnSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSet.Enabled = false;
            this.btnSet.Location = new System.Drawing.Point(305, 439);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(90, 24);
            this.btnSet.TabIndex = 2;
            this.btnSet.Text = "&Assignment";
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(368, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select port and click assignment button or double click.";
            // 
            // m_lvAddressList
            // 
            this.m_lvAddressList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvAddressList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColPort,
            this.m_ColAddress});
            this.m_lvAddressList.ContextMenu = this.cmPhoneNumber;
            this.m_lvAddressList.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.m_lvAddressList.FullRowSelect = true;
            this.m_lvAddressList.GridLines = true;
            this.m_lvAddressList.IsSubItemNotChanged = false;
            this.m_lvAddressList.Location = new System.Drawing.Point(16, 32);
            this.m_lvAddressList.MultiSelect = false;
            this.m_lvAddressList.Name = "m_lvAddressList";
            this.m_lvAddressList.Size = new System.Drawing.Size(379, 402);
            this.m_lvAddressList.TabIndex = 0;
            this.m_lvAddressList.UseCompatibleStateImageBehavior = false;
            this.m_lvAddressList.View = System.Windows.Forms.View.Details;
            this.m_lvAddressList.SelectedIndexChanged += new System.EventHandler(this.m_lvAddressList_SelectedIndexChanged);
            this.m_lvAddressList.DoubleClick += new System.EventHandler(this.btnSet_Click);
            this.m_lvAddressList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvAddressList_MouseDown);
            // 
            // m_ColPort
            // 
            this.m_ColPort.Text = "Port";
            this.m_ColPort.Width = 68;
            // 
            // m_ColAddress
            // 
            this.m_ColAddress.Text = "Phone Number";
            this.m_ColAddress.Width = 266;
            // 
            // cmPhoneNumber
            // 
            this.cmPhoneNumber.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miProperties});
            // 
            // miProperties
            // 
            this.miProperties.Index = 0;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // tpRing
            // 
            this.tpRing.Controls.Add(this.m_oDistinctiveRing);
            this.tpRing.Location = new System.Drawing.Point(4, 24);
            this.tpRing.Name = "tpRing";
            this.tpRing.Size = new System.Drawing.Size(411, 524);
            this.tpRing.TabIndex = 2;
            this.tpRing.Text = "Ring";
            // 
            // m_oDistinctiveRing
            // 
            this.m_oDistinctiveRing.BellString = "internal.forwarded=0&external.forwarded=0&internal=0&external=0";
            this.m_oDistinctiveRing.ExternalForwardRingId = "0";
            this.m_oDistinctiveRing.ExternalRingId = "0";
            this.m_oDistinctiveRing.InternalForwardedRingId = "0";
            this.m_oDistinctiveRing.InternalRingId = "0";
            this.m_oDistinctiveRing.Location = new System.Drawing.Point(16, 16);
            this.m_oDistinctiveRing.Name = "m_oDistinctiveRing";
            this.m_oDistinctiveRing.Size = new System.Drawing.Size(376, 144);
            this.m_oDistinctiveRing.TabIndex = 0;
            // 
            // DevicePropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(437, 599);
            this.Controls.Add(this.m_tabDeviceProperties);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DevicePropertiesFrm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Terminal Properties";
            this.m_tabDeviceProperties.ResumeLayout(false);
            this.m_tabDevice.ResumeLayout(false);
            this.m_tabDevice.PerformLayout();
            this.tpNumber.ResumeLayout(false);
            this.gbRepresent.ResumeLayout(false);
            this.gbRepresent.PerformLayout();
            this.tpRing.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        //-------------------------------------------
		// property
		//-------------------------------------------
        public CComboBox RepresentPhoneNumControl
        {
            // Lets other forms reach the representative-number combo; the setter replaces only
            // this field reference.
            set { this.cbRepresentPhoneNum = value; }
            get { return this.cbRepresentPhoneNum; }
        }
        
		public int ModelTypeCode
		{
			get 
			{
				// Requires a selected model type: with none, the cast yields null and GetId throws
				// a NullReferenceException. isValidate checks the combo text before its first use,
				// and modelTypeChanged checks SelectedItem.
				return ((ListObject)m_cbModelType.SelectedItem).GetId();
			}
		}

		#region DB Load
		private void prvLoadComboBoxData() 
		{
			//
			// Model Type
			//
			m_cbModelType.Items.Clear();
			m_cbModelType.Items.Add(new ListObject(3, "IP Phone"));
			m_cbModelType.Items.Add(new ListObject(4, "Gateway"));
		
			//
			// Sig Protocol
			//
			m_cbSigProtocol.Items.Clear();
			m_cbSigProtocol.Items.Add(new ListObject(1, "SIP"));
			m_cbSigProtocol.Items.Add(new ListObject(2, "H.323"));
			m_cbSigProtocol.SelectedIndex = 0;
		}
		#endregion

		/// <summary>
		/// Called back by the number-selection dialog with a one-based port number, so port 1 is
		/// row 0. Tag "1" marks the row as edited.
		/// </summary>
		public void AddAddressToPort( string sAddresses, string sUserName, string sPassword, int nPortNumber, bool bUseAuth, string sDefaultAddressId, string sDefaultAddressString ) 
		{
			// A port number outside 1 to the row count makes the index throw
			// ArgumentOutOfRangeException back to the caller.
			DevPortItem itemTemp = (DevPortItem)m_lvAddressList.Items[nPortNumber-1];
			itemTemp.SubItems[1].Text = sAddresses;
			itemTemp.UserId = sUserName;
			itemTemp.UserPassword = sPassword;
			if(bUseAuth){
				// The flag is kept as the strings TRUE or FALSE, the same values save writes to
				// cmatIsUseAuthByTerm.
				itemTemp.IsUseAuth = "TRUE";
			}else{
				itemTemp.IsUseAuth = "FALSE";
			}
			itemTemp.DefAddressId = sDefaultAddressId;
			itemTemp.DefAddressString = sDefaultAddressString;
			itemTemp.Tag = "1";
		}
        

		/// <summary>
		/// Checks run in order and stop at the first failure, focusing the field where there is one
		/// and showing a warning. Local text checks come first; the directory lookups for name,
		/// host and numbers run only once those pass.
		/// </summary>
		private bool isValidate() 
		{
			if( m_tbDeviceName.Text.Length == 0 ) {
				m_tbDeviceName.Focus();
				MessageBox.Show(this, "Please enter name value", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// With the DropDownList style the text is empty only when no type is selected, which
			// also guards ModelTypeCode below.
			if( m_cbModelType.Text.Length == 0 ) {
				m_cbModelType.Focus();
				MessageBox.Show(this, "Please select model type", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// Codes 99 and 5 may be saved without a model name; the combo itself offers only 3 and
			// 4.
			if( ModelTypeCode != 99 && ModelTypeCode != 5 && m_cbDeviceModel.Text.Length == 0 ) {
				m_cbDeviceModel.Focus();
				MessageBox.Show(this, "Please select model name", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (Common.IsSpecificChar(m_tbDeviceName.Text))
			{
				m_tbDeviceName.Focus();
				MessageBox.Show( this, "Device name can't contain specific character.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			// An empty port passes; a non-empty one must be numeric.
			if (m_oAutoRegistration.SignalingPort.Length > 0 && !Common.IsNumeric(m_oAutoRegistration.SignalingPort))
			{
				MessageBox.Show( this, "Invalid signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			// A zero from IsValidIPAddress means the text is neither IPv4 nor IPv6. An empty host
			// is allowed.
			if (m_oAutoRegistration.Host.Length > 0 && Common.IsValidIPAddress(m_oAutoRegistration.Host) == 0)
			{
				MessageBox.Show( this, "Invalid IP Address.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			
			// Check Device Name Duplicate
			if(((string)m_sOldName).CompareTo(m_tbDeviceName.Text) != 0 && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap,
				Common.PATH_DEVICES, "cn", m_tbDeviceName.Text))
			{
				m_tbDeviceName.Focus();
				MessageBox.Show(this, "Already exist same name '" + m_tbDeviceName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			// Check duplicate host ip
			if(m_oAutoRegistration.m_tbAddress.isChanged() && DeviceFactory.isInuseTerminal(m_oServerNode, m_oAutoRegistration.Host))
			{
				m_oAutoRegistration.m_tbAddress.Focus();
				MessageBox.Show(this, "Already exist terminal ip address '" + m_oAutoRegistration.Host + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			// Not use route partition
			if(isInuseAddressInTerminalInfo()) {
				MessageBox.Show(this, "Already registered this teminal in phone address.", "Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
            
            // Checking the box without choosing a number blocks the save; with the box unchecked
            // any selection is accepted.
            if (ckbUseRepresent.Checked && cbRepresentPhoneNum.SelectedItem == null)
            {
                MessageBox.Show(this, "Please select represent phone number.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

			return true;
		}

		#region Event - Ok
		/// <summary>
		/// Saves in a fixed order: terminals per port with their number links, then the device
		/// entry, then the parent list, counter and notifications. Writes are issued one by one, so
		/// an error midway leaves earlier writes in place and the dialog open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(!isValidate()) {
				return;
			}
			// When no control reports a change the form closes without writing; DialogResult is
			// left unset, so a modal caller sees Cancel.
			if(!Common.isChangedControl(this)) {
				Close();
				return;
			}
			OrganizationEntryCounter oCounter = null;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				bool	isMacChanged = false;

				int	nMaxId			= 0;
				int	nMaxTerminalId	= 0;
				int	nTerminalId		= 0;

				// sCurrentDN feeds the counter and the cmatOwner DN, while the device entry itself
				// is created under m_sCurrentDn from the constructor.
				string sCurrentDN = Common.PATH_DEVICES;
				if(m_oParent != null) {
					sCurrentDN = m_oParent.CurrentDn;
				}

				// Opened with omAdd in both modes; in modify mode its TerminalMaxId is still
				// needed for ports that get a new terminal.
				oCounter		= new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, sCurrentDN);
				// The device tag is one above the counter's maximum. It is used both for the
				// device RDN and for the cmatOwner DN written on each new terminal, so the two
				// must agree.
				nMaxId			= oCounter.MaxId + 1;
				nMaxTerminalId	= oCounter.TerminalMaxId;

				int nModelTypeId = ModelTypeCode;

				int nTerminalType  = 1;
				int	nAutoRegT  = 0;
				// 2 for auto registration and 1 for manual, the codes the modify constructor maps
				// back to the checkbox.
				if(m_oAutoRegistration.AutoRegistration) {
					nAutoRegT = 2;
				} else {
					nAutoRegT = 1;
				}

				int nSigProtocol = ((ListObject)m_cbSigProtocol.SelectedItem).GetId();
				int	nNetProtocol = m_oAutoRegistration.SignalingProtocolType;

				// select is null when no model is chosen; isValidate demands a model for types 3
				// and 4, whose cases below call GetKey on it.
				ListObject select = (ListObject)m_cbDeviceModel.SelectedItem;
				// Terminal type follows model type: a model key containing "General" gives 11,
				// otherwise 2 for a gateway and 3 for an IP phone. Any other model type code falls
				// back to 2.
				switch ( nModelTypeId ) {
					case 4:
						// Gateway
						if(select.GetKey().IndexOf("General") != -1){
							nTerminalType = 11;
						} else {
							nTerminalType = 2;
						}
						break;
					case 3:
						// IP Phone
						if(select.GetKey().IndexOf("General") != -1){
							nTerminalType = 11;
						} else {
							nTerminalType = 3;
						}
						break;
					case 99:
					default:
						nTerminalType = 2;
						break;
				}

                // The chosen representative number, or null; it is matched against each port's
                // numbers below.
                ListObject oTmpItem = (ListObject)cbRepresentPhoneNum.SelectedItem;

				ArrayList	oTerminalRefs = new ArrayList();
				Hashtable	oExAddressHash = new Hashtable();
				// Each list row is one port, and each saved port becomes one terminal entry under
				// PATH_TERMINAL. In add mode a port with no numbers is skipped, so no terminal id
				// is spent on it.
				for (int k = 0; k < m_lvAddressList.Items.Count; ++k) 
				{
					// One hash is reused for every port and cleared first, so no attribute carries
					// over from one port's terminal to the next.
					oExAddressHash.Clear();
					DevPortItem oPortItem = (DevPortItem)m_lvAddressList.Items[k];
					if (oPortItem == null)
						continue;
					if(m_oContentType == ContentType.ctAdd && oPortItem.AddressIdList.Count == 0) 
						continue ;

					// A new terminal id is taken for every added device and for any
					// existing-device port that has no terminal yet. Existing ports reuse the id
					// parsed from the RDN of their terminal DN, so the id written to phone entries
					// stays stable across edits.
					if(m_oContentType == ContentType.ctAdd || oPortItem.TerminalDn.Equals("")) {
						// Ids are handed out by incrementing the counter's last terminal id. For
						// example, TerminalMaxId 40 with two new ports yields terminals 41 and 42,
						// and oCounter.TerminalMaxId is set to the last one created.
						nMaxTerminalId++;
						oExAddressHash.Add("cmatTag", new CAttribute("cmatTag", nMaxTerminalId.ToString(), true));
						nTerminalId = nMaxTerminalId;
					}else{
						// The id is the RDN value of the terminal DN, which is created as
						// cmatTag=<id> under PATH_TERMINAL, so cmatTag=41 yields 41.
						nTerminalId = int.Parse(Common.GetRdnValue(oPortItem.TerminalDn));
					}

					// Address, default number, credentials and auth flag are written only when the
					// port list reports changes. In modify mode, empty values become explicit
					// deletes so stale values do not remain on the terminal.
					if(Common.isUpdateAttribute(m_oContentType, m_lvAddressList)) {
						if(oPortItem.AddressIdList.Count > 0) {
							oExAddressHash.Add("cmatAddressId", new CAttribute("cmatAddressId", oPortItem.AddressIdList, false));
							oExAddressHash.Add("cmatAddressString", new CAttribute("cmatAddressString", oPortItem.AddressStringList, false));
						}else if(m_oContentType == ContentType.ctModify) {
							oExAddressHash.Add("cmatAddressId", new CAttribute("cmatAddressId", LdapModificationType.amtDelete));
							oExAddressHash.Add("cmatAddressString", new CAttribute("cmatAddressString", LdapModificationType.amtDelete));
						}
						if(oPortItem.DefAddressId.CompareTo("") != 0) {
							oExAddressHash.Add("cmatDefAddressId", new CAttribute("cmatDefAddressId", oPortItem.DefAddressId, false));
							oExAddressHash.Add("cmatDefAddressString", new CAttribute("cmatDefAddressString", oPortItem.DefAddressString, false));
						}else if(m_oContentType == ContentType.ctModify) {
							oExAddressHash.Add("cmatDefAddressId", new CAttribute("cmatDefAddressId", LdapModificationType.amtDelete));
							oExAddressHash.Add("cmatDefAddressString", new CAttribute("cmatDefAddressString", LdapModificationType.amtDelete));
						}
						if(oPortItem.UserId.Length > 0) {
							oExAddressHash.Add("uid", new CAttribute("uid", oPortItem.UserId, false));
						}else if(m_oContentType == ContentType.ctModify) {
							oExAddressHash.Add("uid", new CAttribute("uid", LdapModificationType.amtDelete));
						}
						if(oPortItem.UserPassword.Length > 0) {
							oExAddressHash.Add("userPassword", new CAttribute("userPassword", oPortItem.UserPassword, false));
						}else if(m_oContentType == ContentType.ctModify) {
							oExAddressHash.Add("userPassword", new CAttribute("userPassword", LdapModificationType.amtDelete));
						}
						if(oPortItem.IsUseAuth.CompareTo("TRUE") == 0) {
							oExAddressHash.Add("cmatIsUseAuthByTerm", new CAttribute("cmatIsUseAuthByTerm", "TRUE", false));
						}else{
							oExAddressHash.Add("cmatIsUseAuthByTerm", new CAttribute("cmatIsUseAuthByTerm", "FALSE", false));
						}
					}
					
                    // phone number represent
                    StringBuilder sbValues = new StringBuilder();
                    // Only the port holding the selected representative number gets cmatProps.
                    // With number 101 on port 2 and the box checked, port 2 gets
                    // "use.represent=TRUE&represent.addr.name=101", while port 1 gets a delete in
                    // modify mode and nothing in add mode.
                    for (int i = 0; i < oPortItem.AddressStringList.Count; i++)
                    {
                        string sValPhoneNum = oPortItem.AddressStringList[i].ToString();
                        if (oTmpItem != null)
                        {
                            if (oTmpItem.GetKey().CompareTo("") != 0 && oTmpItem.GetKey().CompareTo(sValPhoneNum) == 0)
                            {
                                sbValues.Append("use.represent=" + ckbUseRepresent.Checked.ToString().ToUpper());
                                sbValues.Append("&represent.addr.name=" + oTmpItem.GetKey());
                                break;
                            }
                        }
                    }
                    if (sbValues.ToString().Length > 0)
                    {
                        oExAddressHash.Add("cmatProps", new CAttribute("cmatProps", sbValues.ToString(), false));
                    }
                    else if (m_oContentType == ContentType.ctModify)
                    {
                        oExAddressHash.Add("cmatProps", new CAttribute("cmatProps", LdapModificationType.amtDelete));
                    }

					// Model name, terminal type, owner name and owner DN are written on every
					// port's terminal, whether or not they changed.
					oExAddressHash.Add("apatModelName", new CAttribute("apatModelName", m_cbDeviceModel.Text, false));
					oExAddressHash.Add("cmatTerminalT", new CAttribute("cmatTerminalT", nTerminalType.ToString(), true));
					oExAddressHash.Add("cmatOwnerName", new CAttribute("cmatOwnerName", m_tbDeviceName.Text, false));
					string cmatOwner = "";
					if(m_oContentType == ContentType.ctAdd)	{
						cmatOwner =	"apatTag=" + nMaxId.ToString() + "," +	sCurrentDN;
					} else {
						cmatOwner = m_sDevicePath;
					}
					oExAddressHash.Add("cmatOwner", new CAttribute("cmatOwner", cmatOwner, false));
					oExAddressHash.Add("cmatRegT", new CAttribute("cmatRegT", nAutoRegT.ToString(), false));
					oExAddressHash.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", nNetProtocol.ToString(), false));
					oExAddressHash.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", nSigProtocol.ToString(), false));

					// The MAC is written only when its text box reports a change; an emptied box
					// deletes it in modify mode.
					if(Common.isUpdateAttribute(m_oContentType, tbMacAddress)) {
						if( tbMacAddress.Text.Length > 0 ) {
							oExAddressHash.Add("cmatMac", new CAttribute("cmatMac",  tbMacAddress.Text, false));
						} else if(m_oContentType == ContentType.ctModify) {
							oExAddressHash.Add("cmatMac", new CAttribute("cmatMac", LdapModificationType.amtDelete));
						}
					}

					// ipv4 / ipv6
					if( m_oAutoRegistration.Host.Length > 0 || m_oContentType == ContentType.ctModify ) {
						// IsValidIPAddress returns 4 or 6 for the address family. IPv4 text goes
						// to both attributes unchanged; for IPv6, cmatIp gets
						// Common.expandIpv6Addr of the typed text. An empty host deletes both in
						// modify mode; in add mode an empty host writes nothing.
						string	sValue = m_oAutoRegistration.Host.Trim();
						int		n = Common.IsValidIPAddress(sValue);
						if (n == 4)
						{
							oExAddressHash.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", sValue, false));
							oExAddressHash.Add("cmatIp", new CAttribute("cmatIp", sValue, false));
						}
						else if (n == 6)
						{
							oExAddressHash.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", sValue, false));
							oExAddressHash.Add("cmatIp", new CAttribute("cmatIp", Common.expandIpv6Addr(sValue), false));
						}
						if (sValue.CompareTo("") == 0)
						{
							oExAddressHash.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", LdapModificationType.amtDelete));
							oExAddressHash.Add("cmatIp", new CAttribute("cmatIp", LdapModificationType.amtDelete));
						}
					}
					// Port and network domain are written when non-empty but never deleted from
					// the terminal here.
					if(m_oAutoRegistration.SignalingPort.Length > 0) {
						oExAddressHash.Add("cmatSipPort", new CAttribute("cmatSipPort", m_oAutoRegistration.SignalingPort, false));
					}
					if( m_oAutoRegistration.NetworkDomain.Length > 0 ) 
					{
						oExAddressHash.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", m_oAutoRegistration.NetworkDomain, false));
					}
					// The RTP proxy flag is always written as TRUE or FALSE, the values the modify
					// constructor reads back.
					if(ckRtpProxyRequired.Checked){
						oExAddressHash.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", "TRUE", false));
					}else {
						oExAddressHash.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", "FALSE", false));
					}
                    
                    // Ring settings are stored only on IP phone terminals (type 3), which matches
                    // the Ring tab being shown only for those.
                    if (nTerminalType == 3)
                    {
                        oExAddressHash.Add("cmatBellSet", new CAttribute("cmatBellSet", m_oDistinctiveRing.BellString, false));
                    }

					// Pool, location, profile and both partition access lists are copied onto each
					// terminal from the device-level controls. Pool and profile are never deleted
					// here; location and the access lists are deleted in modify mode when unset or
					// when the id is not positive.
					ListObject oPortDevicePool = (ListObject)this.cbDevicePool.SelectedItem;
					if(oPortDevicePool != null) {
						oExAddressHash.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", oPortDevicePool.GetId().ToString(), false));
					}
					if(tbLocation.Text.Length > 0 && m_sLocationId.CompareTo("") != 0 && m_sLocationId.CompareTo("-1") != 0) {
						oExAddressHash.Add("apatLocationId", new CAttribute("apatLocationId", m_sLocationId, false));
					} else if(m_oContentType == ContentType.ctModify) {
						oExAddressHash.Add("apatLocationId", new CAttribute("apatLocationId", LdapModificationType.amtDelete));
					}
					ListObject oPortDeviceProfile = (ListObject)this.cbDeviceProfile.SelectedItem;
					if(oPortDeviceProfile != null) {
						if(oPortDeviceProfile.GetId() > 0) {
							oExAddressHash.Add("apatDevProfileId", new CAttribute("apatDevProfileId", oPortDeviceProfile.GetId().ToString(), false));
						}
					}
					ListObject oPortPartitionAccessList = (ListObject)this.cbPartitionAccessList.SelectedItem;
					if(oPortPartitionAccessList != null && oPortPartitionAccessList.GetId() > 0) {
						oExAddressHash.Add("cmatCallClassId", new CAttribute("cmatCallClassId", oPortPartitionAccessList.GetId().ToString(), false));
					} else if(m_oContentType == ContentType.ctModify) {
						oExAddressHash.Add("cmatCallClassId", new CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
					}
                    ListObject oAARPartitionAccessList = (ListObject)this.cbAARPartitionAccessList.SelectedItem;
					if(oAARPartitionAccessList != null && oAARPartitionAccessList.GetId() > 0) {
						oExAddressHash.Add("cmatAARPAId", new CAttribute("cmatAARPAId", oAARPartitionAccessList.GetId().ToString(), false));
					} else if(m_oContentType == ContentType.ctModify) {
						oExAddressHash.Add("cmatAARPAId", new CAttribute("cmatAARPAId", LdapModificationType.amtDelete));
					}
                    // For a port that already had a terminal, every number id dropped since load
                    // loses this terminal's id on its phone entry. If no remaining terminal on
                    // that entry has registration type 1, its cmatRegT 1 is removed too. Failures
                    // are only logged, so a stale number never blocks the save.
                    if (m_oContentType == ContentType.ctModify) {
						if(!oPortItem.TerminalDn.Equals("") && m_oOldPortAddressIdHash.ContainsKey(oPortItem.TerminalDn)) {
							ArrayList oOldAddressIdList = (ArrayList)m_oOldPortAddressIdHash[oPortItem.TerminalDn];
							for(int l = 0; l < oOldAddressIdList.Count; l++) {
								if(!oPortItem.AddressIdList.Contains(oOldAddressIdList[l])) {
									// Remove Old registerted ids
									string sOldDn = Common.GetPhoneEntryDn(oOldAddressIdList[l].ToString());
									try {
										((DServer)m_oServerNode.DS).Ldap.removeOneProperty(sOldDn, "cmatTerminalId", nTerminalId.ToString());
									} catch (Exception exc) {
										DebugView.Debug.println("Not Exist dn: " + sOldDn + ",  cmatTerminalId: " + nTerminalId.ToString());
									}

                                    //if cmatTerminalId has no other terminal id ==> remove it!!
                                    bool isOtherId = false;
                                    try
                                    {
									    // The terminal ids still left on the number entry after
									    // the removal are each turned into a terminal DN and
									    // checked for a first cmatRegT value of 1.
									    ArrayList oCmatTerminalIdList = ((DServer)m_oServerNode.DS).Ldap.getProperty(sOldDn, "cmatTerminalId");
                                        for (int m = 0; m < oCmatTerminalIdList.Count; m++)
                                        {
                                            string sTerminalDn = "cmatTag=" + oCmatTerminalIdList[m].ToString() + "," + Common.PATH_TERMINAL;
                                            ArrayList oRegTypeList = ((DServer)m_oServerNode.DS).Ldap.getProperty(sTerminalDn, "cmatRegT");
                                            if (oRegTypeList.Count > 0 && oRegTypeList[0].ToString().CompareTo(1.ToString()) == 0)
                                            {
                                                isOtherId = true;
                                                break;
                                            }
                                        }
                                        if (!isOtherId)
                                        {
                                            try
                                            {
                                                ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(sOldDn, "cmatRegT", 1.ToString());
                                            }
                                            catch (Exception exc)
                                            {
                                                DebugView.Debug.println("Not exist 'cmatRegT' to cmocAddress dn : " + sOldDn);
                                            }
                                        }
                                    }
                                    catch (Exception e4)
                                    {
                                        DebugView.Debug.println(e4.ToString());
                                    }
								}
							}
							// isMacChanged ends up true when the port's number set or its default
							// number differs from what was loaded. It only drives the IP phone
							// reset notify below.
							for(int l = 0; l < oOldAddressIdList.Count; l++) {
								if(!oPortItem.AddressIdList.Contains(oOldAddressIdList[l].ToString())) {
									isMacChanged = true;
									break;
								}
							}							
							// The membership check above misses added ids, so a difference in
							// count catches numbers that were only added.
							if(!isMacChanged && oOldAddressIdList.Count != oPortItem.AddressIdList.Count) {
								isMacChanged = true;	
							}
							if(!oPortItem.OldDefAddressId.Equals("") && !oPortItem.OldDefAddressId.Equals(oPortItem.DefAddressId)) {
								isMacChanged = true;
							}
						}
					}

					// Only number ids that are new for this port get the terminal id added. Ids
					// already present at load were linked earlier and are not written again.
					for(int l = 0; l < oPortItem.AddressIdList.Count; l++) {
						// The load-time snapshot is looked up per number; a port without a
						// terminal gets an empty list, so all its numbers count as new.
						ArrayList oOldAddressIdList = new ArrayList();
						if(!oPortItem.TerminalDn.Equals("") && m_oOldPortAddressIdHash.ContainsKey(oPortItem.TerminalDn)) {
							oOldAddressIdList = (ArrayList)m_oOldPortAddressIdHash[oPortItem.TerminalDn];
						}
						if(m_oContentType == ContentType.ctAdd || !oOldAddressIdList.Contains(oPortItem.AddressIdList[l])) {
							Hashtable oExAddressIdHash = new Hashtable();
							oExAddressIdHash.Add("cmatTerminalId", new CAttribute("cmatTerminalId", nTerminalId.ToString(), false));

							string sAddressDn = Common.GetPhoneEntryDn(oPortItem.AddressIdList[l].ToString());
							// Adds this terminal id as one more cmatTerminalId value on the number
							// entry; a failure is traced and the save goes on.
							try {
								((DServer)m_oServerNode.DS).Ldap.addProperty(sAddressDn, oExAddressIdHash);
							} catch (Exception e2) {
								System.Diagnostics.Trace.WriteLine(e2.Message);
							}
							
							oExAddressIdHash.Clear();
							// Registration type 1 is the non-auto case, as set by nAutoRegT above;
							// only then is the phone entry itself marked with cmatRegT.
							if( nAutoRegT == 1 ) {
								oExAddressIdHash.Add("cmatRegT", nAutoRegT.ToString());
								try {
									((DServer)m_oServerNode.DS).Ldap.setProperty(sAddressDn, oExAddressIdHash);
								} catch (Exception e3) {
									System.Diagnostics.Trace.WriteLine(e3.Message);
								}
							}
						}
					}
										
					// There are three outcomes per port: create a terminal for new ports that have
					// numbers, delete an existing terminal whose numbers were all removed under
					// manual registration, or update the existing terminal with the collected
					// attributes.
					if( (m_oContentType == ContentType.ctAdd || oPortItem.TerminalDn.CompareTo("") == 0) && oPortItem.AddressIdList.Count > 0) {	
						// a port of a modified device that had no terminal yet: the deletes gathered above have nothing to delete
						foreach(string sName in new ArrayList(oExAddressHash.Keys))
							if(((CAttribute)oExAddressHash[sName]).ModificationType == LdapModificationType.amtDelete)
								oExAddressHash.Remove(sName);
						// add terminal properties
						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry( Common.PATH_TERMINAL, "cmatTag", nTerminalId.ToString(), "cmocTerminal", oExAddressHash );

						// The counter is advanced only when an entry is really created, so a
						// skipped port does not consume an id.
						oCounter.TerminalMaxId = nTerminalId;
						// The new DN joins oTerminalRefs, which becomes the device's
						// cmatTerminalRef list in port order.
						oTerminalRefs.Add(oEntry.getDn());	
						m_sTerminal_Dn = oEntry.getDn();
					} else if(m_oContentType == ContentType.ctModify && !oPortItem.TerminalDn.Equals("") && oPortItem.AddressIdList.Count == 0 && nAutoRegT == 1) {
						// delete terminal
						try {
							((DServer)m_oServerNode.DS).Ldap.deleteEntry(oPortItem.TerminalDn);
						} catch(Exception e5) {
							DebugView.Debug.println(e5.ToString());
						}
					}
					else if(m_oContentType == ContentType.ctModify && !oPortItem.TerminalDn.Equals("")) {
						// modfiy terminal
						nTerminalId = int.Parse(Common.GetRdnValue(oPortItem.TerminalDn));
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oPortItem.TerminalDn, oExAddressHash);
						// Updated terminals stay in oTerminalRefs, while a deleted one is left out
						// of the device's new cmatTerminalRef. With auto registration an emptied
						// port reaches this update branch instead and keeps its terminal, updated
						// with the collected attributes.
						oTerminalRefs.Add(oPortItem.TerminalDn);
						m_sTerminal_Dn = oPortItem.TerminalDn;
					}
				} // End for Saving

				// Device attributes are gathered next, each guarded by Common.isUpdateAttribute on
				// its control, except apatTag, cmatTerminalRef, the number lists and cmatProps.
				Hashtable oExphoneHash = new Hashtable();
				if( m_oContentType == ContentType.ctAdd ) {
					oExphoneHash.Add("apatTag", new CAttribute("apatTag", nMaxId.ToString(), true));
				}
				if(Common.isUpdateAttribute(m_oContentType, m_tbDeviceName)) {
					oExphoneHash.Add("cn", new CAttribute("cn", m_tbDeviceName.Text, true));
				}
				if(Common.isUpdateAttribute(m_oContentType, m_cbDeviceModel)) {
					// apatModel holds the model entry's DN; the modify constructor matches its RDN
					// value against the model combo text.
					oExphoneHash.Add("apatModel", new CAttribute("apatModel", select.Entry.getDn(), true));
					oExphoneHash.Add("apatModelT", new CAttribute("apatModelT", nModelTypeId.ToString(), false));
				}
				if(Common.isUpdateAttribute(m_oContentType, m_oAutoRegistration.ckAutoRegistration)) {
					oExphoneHash.Add("apatRegT", new CAttribute("apatRegT", nAutoRegT.ToString(), false));
				}
				// The refs gathered in the loop replace the stored list; with none left it is
				// deleted in modify mode.
				if(oTerminalRefs.Count > 0) {
					oExphoneHash.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", oTerminalRefs, false));
				}else if( m_oContentType == ContentType.ctModify ) {
					oExphoneHash.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", LdapModificationType.amtDelete));
				}
				ListObject oDevicePool = (ListObject)this.cbDevicePool.SelectedItem;
				if(Common.isUpdateAttribute(m_oContentType, cbDevicePool)) {
					if(oDevicePool != null) {
						// The pool is written only when one is selected and is never deleted from
						// the device.
						oExphoneHash.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", oDevicePool.GetId().ToString(), false));
					}
				}
				if(Common.isUpdateAttribute(m_oContentType, tbLocation)) {
					if(tbLocation.Text.Length > 0 && m_sLocationId.CompareTo("") != 0 && m_sLocationId.CompareTo("-1") != 0) {
						oExphoneHash.Add("apatLocationId", new CAttribute("apatLocationId", m_sLocationId, false));
					} else if(m_oContentType == ContentType.ctModify) {
						oExphoneHash.Add("apatLocationId", new CAttribute("apatLocationId", LdapModificationType.amtDelete));
					}
				}
				ListObject oDeviceProfile = (ListObject)this.cbDeviceProfile.SelectedItem;
				if(Common.isUpdateAttribute(m_oContentType, cbDeviceProfile)) {
					if(oDeviceProfile != null) {
						if(oDeviceProfile.GetId() > 0) {
							oExphoneHash.Add("apatDevProfileId", new CAttribute("apatDevProfileId", oDeviceProfile.GetId().ToString(), false));
						}
					}
				}
				ListObject oPartitionAccessList = (ListObject)this.cbPartitionAccessList.SelectedItem;
				if(Common.isUpdateAttribute(m_oContentType, cbPartitionAccessList)) {
					if(oPartitionAccessList != null) {
						if(oPartitionAccessList.GetId() > 0) {
							// A selected item with an id of 0 or less deletes the link in modify
							// mode; with nothing selected the attribute is left alone.
							oExphoneHash.Add("cmatCallClassId", new CAttribute("cmatCallClassId", oPartitionAccessList.GetId().ToString(), false));
						} else if(m_oContentType == ContentType.ctModify) {
							oExphoneHash.Add("cmatCallClassId", new CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
						}
					}
				}
				if(Common.isUpdateAttribute(m_oContentType, m_oAutoRegistration.m_tbSigPort)) {
					if(m_oAutoRegistration.SignalingPort.Length > 0) {
						oExphoneHash.Add("apatSigPort", new CAttribute("apatSigPort", m_oAutoRegistration.SignalingPort, false));
					} else if(m_oContentType == ContentType.ctModify) {
						oExphoneHash.Add("apatSigPort", new CAttribute("apatSigPort", LdapModificationType.amtDelete));
					}
				}
				if(Common.isUpdateAttribute(m_oContentType, m_tbDeviceDesc)) {
					if(m_tbDeviceDesc.Text.Length > 0) {
						oExphoneHash.Add("description", new CAttribute("description", m_tbDeviceDesc.Text, false));
					} else if(m_oContentType == ContentType.ctModify) {
						oExphoneHash.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
					}
				}
				if(Common.isUpdateAttribute(m_oContentType, m_oAutoRegistration.m_tbAddress)) {
					if(m_oAutoRegistration.Host.Length > 0) {
						// Stored trimmed, while isValidate checked the untrimmed text.
						oExphoneHash.Add("apatIpAddress", new CAttribute("apatIpAddress", m_oAutoRegistration.Host.Trim(), false));
					} else if(m_oContentType == ContentType.ctModify) {
						oExphoneHash.Add("apatIpAddress", new CAttribute("apatIpAddress", LdapModificationType.amtDelete));
					}
				}

				// The device's own number lists are the concatenation of all ports, in port order.
				// Strings and ids are added in pairs, so both lists stay index-aligned.
				ArrayList oAddressStringList = new ArrayList();
				ArrayList oAddressIdList = new ArrayList();
				for(int i = 0; i < m_lvAddressList.Items.Count; i++) {
					DevPortItem itentry = (DevPortItem)m_lvAddressList.Items[i];
					for(int j = 0; j < itentry.AddressStringList.Count; j++) {
						oAddressStringList.Add(itentry.AddressStringList[j].ToString());
						oAddressIdList.Add(itentry.AddressIdList[j].ToString());
					}
				}
				if(oAddressStringList.Count > 0) {
					oExphoneHash.Add("cmatAddressId", new CAttribute("cmatAddressId", oAddressIdList, false));
					oExphoneHash.Add("cmatAddressString", new CAttribute("cmatAddressString", oAddressStringList , false));
				}else if( m_oContentType == ContentType.ctModify ) {
					oExphoneHash.Add("cmatAddressId", new CAttribute("cmatAddressId", LdapModificationType.amtDelete));
					oExphoneHash.Add("cmatAddressString", new CAttribute("cmatAddressString", LdapModificationType.amtDelete));
				}
                // Device-level props always start with use.represent, so the string is never empty
                // and the delete branch below is not reached.
                System.Text.StringBuilder sbProperties = new System.Text.StringBuilder();
                sbProperties.Append("use.represent=" + ckbUseRepresent.Checked.ToString().ToUpper());
                ListObject oSelectRepresent = (ListObject)cbRepresentPhoneNum.SelectedItem;
                if (oSelectRepresent != null)
                {
                    if (oSelectRepresent.GetKey().CompareTo("") != 0)
                    {
                        sbProperties.Append("&represent.addr.name=" + oSelectRepresent.GetKey());
                    }
                }
                if (sbProperties.Length > 0)
                {
                    oExphoneHash.Add("cmatProps", new CAttribute("cmatProps", sbProperties.ToString(), false));
                }
                else if (m_oContentType == ContentType.ctModify)
                {
                    oExphoneHash.Add("cmatProps", new CAttribute("cmatProps", LdapModificationType.amtDelete));
                }

				////////////////////////////////////////////////////
				////// Make entry(Update AttributeEntry list ///////
				////////////////////////////////////////////////////
				if(m_oContentType == ContentType.ctAdd) {
					string[] aoObjectClass = { "apocDevice", "cmocDevice" };
					CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry( m_sCurrentDn, "apatTag", nMaxId.ToString(), aoObjectClass, oExphoneHash );
					oEntry.m_nEntryType		= 5;

					if(m_oParent != null) {
						//
						// 1) make item and display
						//
						string[] asItems = new string[10];
						asItems[0] = m_tbDeviceName.Text;
						asItems[1] = m_cbModelType.Text;
						// An empty model name falls back to the model type text in the model
						// column.
						if(m_cbDeviceModel.Text.Length > 0) {
							asItems[2] = m_cbDeviceModel.Text;
						}else{
							asItems[2] = m_cbModelType.Text;
						}

						int	nState = 100;
						if(m_oAutoRegistration.AutoRegistration) {
							nState = 2;
						}
						asItems[4] = Common.GetTerminalStateString(nState);
						asItems[5] = m_oAutoRegistration.Host;
						// Port texts are joined with ", " here but with " / " in modify mode, so
						// ports "100,101" and "200" show as "100,101, 200" after add and "100,101
						// / 200" after an edit. A leading empty port adds no separator.
						if(m_lvAddressList.Items.Count > 0) {
							StringBuilder oBuffer = new StringBuilder();
							for(int i = 0; i < m_lvAddressList.Items.Count; i++) {
								if(oBuffer.Length > 0) {
									oBuffer.Append(", ");
								}
								oBuffer.Append(m_lvAddressList.Items[i].SubItems[1].Text);
							}
							asItems[6] = oBuffer.ToString();
						} else {
							asItems[6] = "";
						}
						asItems[8] = cbDevicePool.Text;
						asItems[9] = m_tbDeviceDesc.Text;

						MnmItem item = new MnmItem(asItems, oEntry);
						// The item type is the model type code; types 3 and 7 get image 1, all
						// others image 2.
						item.Type	 = ModelTypeCode;
						item.ImageIndex = 2;
						if(item.Type == 3 || item.Type == 7) {
							item.ImageIndex = 1;
						}
					
						m_oParent.getListView( 3 ).Items.Add( item );
					}
				}
				else {
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sDevicePath, oExphoneHash);

					if(m_oParent != null) {
						// Expects the edited device to be the first selected item of the parent
						// list; with no selection the index throws after all directory writes are
						// done, and the outer catch shows the error.
						MnmItem item = m_oParent.getListView( 3 ).SelectedItems[0] as MnmItem;
						if(item != null) {
							item.SubItems[0].Text = m_tbDeviceName.Text;
							if(m_cbDeviceModel.Text.Length > 0) {
								item.SubItems[2].Text = m_cbDeviceModel.Text;
							}else{
								item.SubItems[2].Text = m_cbModelType.Text;
							}
							int	nState = 100;
							if(m_oAutoRegistration.AutoRegistration) {
								nState = 2;
							}
							item.SubItems[4].Text = Common.GetTerminalStateString(nState);
							item.SubItems[5].Text = m_oAutoRegistration.Host;
							if(m_lvAddressList.Items.Count > 0) {
								StringBuilder oBuffer = new StringBuilder();
								for(int i = 0; i < m_lvAddressList.Items.Count; i++) {
									if(oBuffer.Length > 0) {
										oBuffer.Append(" / ");
									}
									oBuffer.Append(m_lvAddressList.Items[i].SubItems[1].Text);
								}
								item.SubItems[6].Text = oBuffer.ToString();
							}else{
								item.SubItems[6].Text = "";
							}
							item.SubItems[8].Text = cbDevicePool.Text;
							item.SubItems[9].Text = m_tbDeviceDesc.Text;
						}
					}
				}

				//
				// 2) Send Address Ip Cache refresh message
				//
				Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
				
				//
				// 3) Update Counter
				//
				if(oCounter != null && m_oContentType == ContentType.ctAdd) {
					// Add mode updates the full counts; modify mode only the terminal count, which
					// may have grown when ports got new terminals.
					oCounter.UpdateCountInfo();
				} else if(oCounter != null) {
					oCounter.UpdateTerminalOnlyCount();
				}
			

				//
				// 5) Send IpPhone Reset notify
				//	1. 파라메타에 해당 터미널 아이디를 설정 한다.
				//		/configure/call-manager/notify/phone/reset/{id}
				//
				if( m_oContentType == ContentType.ctModify && nModelTypeId == 3 && isMacChanged != false && m_oAutoRegistration.Host.Length > 0)
				{
					string sDevicePoolId = "0";
					oDevicePool = (ListObject)this.cbDevicePool.SelectedItem;
					if( oDevicePool != null )
					{
						sDevicePoolId = oDevicePool.GetId().ToString();
					}
					// nTerminalId holds what the last port processed in the save loop set, so for
					// a multi-port device only that terminal's id is sent.
					Common.IpPhoneResetNotify(m_oServerNode, nTerminalId.ToString());
				}
				// 3. IP Phone Update
				// 3.1 DB에 IP Phone의 Device Pool을 변경 했을 때
				// /configure/call-manager/device-pool/update/phone/{newDevicePoolId}/{phoneId}
				if( m_oContentType == ContentType.ctModify &&  nTerminalId != 0 )
				{
					// In modify mode this compares the selected pool id with the id read at load;
					// m_sOldDevicePoolId stays "" when the entry had no pool, so any selection
					// then counts as a change. oDevicePool was reassigned above only inside the
					// reset-notify branch, otherwise it still holds the selection read before the
					// attribute checks.
					if( oDevicePool.GetId().ToString().CompareTo(m_sOldDevicePoolId) != 0)
					{
						if( nModelTypeId == 7 || nModelTypeId == 3 )
						{
							try
							{
								Common.SendCallManagerNotify( m_oServerNode,
									"/configure/call-manager/device-pool/update/phone/" + oDevicePool.GetId().ToString() + "/" + nTerminalId.ToString() );
							}
							catch(Exception e1)
							{
								// A failed notify shows a warning but does not stop the save; the
								// dialog still closes with OK.
								MessageBox.Show(this, e1.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
				}

				// 3.2 DB에 IP Phone의 Device Profile을 변경했을 때
				// /configure/call-manager/notify/device/update/{id}/{newDeviceProfileId}
				if( m_oContentType == ContentType.ctModify && oDeviceProfile.GetId() != m_nOldDeviceProfileId && nTerminalId != 0 )
				{
					// For example, a device loaded with profile 0 that now has profile 3 selected
					// triggers this question; answering No skips the notify but keeps the saved
					// profile.
					if(MessageBox.Show(this, "Do you want to update device to apply the changes?", "Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
              == DialogResult.Yes) {
						try {
							Common.SendCallManagerNotify( m_oServerNode,
								"/configure/call-manager/notify/device/update/" + nTerminalId.ToString() + "/" + oDeviceProfile.GetId().ToString() );
						}
						catch(Exception e1) {
                MessageBox.Show(this, e1.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}

				// Writes the owner name again on the last terminal touched in the port loop;
				// m_sTerminal_Dn holds only that one DN.
				if(sbProperties.Length > 0 && m_sTerminal_Dn.Length != 0) {
					Hashtable oOwnerHash = new Hashtable();
					oOwnerHash.Add("cmatOwnerName", new CAttribute("cmatOwnerName", m_tbDeviceName.Text, false));
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sTerminal_Dn, oOwnerHash);
				}

				// Setting OK before Close tells the modal caller that the save went through.
				DialogResult = DialogResult.OK;
				Close();
			}
			catch(Exception exc)
			{
				// Every save failure lands here: writes already made stay in the directory, the
				// cursor is restored in finally, and the dialog stays open for another try.
				DebugView.Debug.println(exc.ToString());
				MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion

		#region Event - Cancel
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		/// <summary>
		/// Returns true when a newly linked number already belongs to a terminal with the same IP,
		/// either stored or user-input, and the same signaling port. Only ids not present at load
		/// are checked, and lookup errors are logged and treated as no match.
		/// </summary>
		private bool isInuseAddressInTerminalInfo() 
		{
			for(int i = 0; i < m_lvAddressList.Items.Count; i++) {
				DevPortItem oPortItem = (DevPortItem)m_lvAddressList.Items[i];
				for(int j = 0; j < oPortItem.AddressIdList.Count; j++) {
					ArrayList oOldAddressIdList = new ArrayList();
					if(!oPortItem.TerminalDn.Equals("") && m_oOldPortAddressIdHash.ContainsKey(oPortItem.TerminalDn)) {
						oOldAddressIdList = (ArrayList)m_oOldPortAddressIdHash[oPortItem.TerminalDn];
					}				
					if(m_oContentType == ContentType.ctAdd || !oOldAddressIdList.Contains(oPortItem.AddressIdList[j])) {
						// Each new number's entry is read for the terminal ids already linked to
						// it.
						string sDn = Common.GetPhoneEntryDn(oPortItem.AddressIdList[j].ToString());
						try {
							Hashtable oAddressHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
							if(oAddressHash.ContainsKey("cmatTerminalId")) {
								ArrayList oCmatTermIdList = ((CAttribute)oAddressHash["cmatTerminalId"]).getValues();
								for(int k = 0; k < oCmatTermIdList.Count; k++) {
									// getTerminalDn turns a stored id into the terminal entry's
									// DN.
									string sTermDn = Common.getTerminalDn(oCmatTermIdList[k].ToString());
									try {
										Hashtable oTerminalHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(sTermDn);
										string sPort = "";
										if(oTerminalHash.ContainsKey("cmatSipPort")) {
											sPort = ((CAttribute)oTerminalHash["cmatSipPort"]).Value;
										}
										if(oTerminalHash.ContainsKey("cmatIp")) {
											// Host and port are compared as exact strings; sPort
											// stays "" when the terminal has no cmatSipPort.
											if(((CAttribute)oTerminalHash["cmatIp"]).Value.CompareTo(m_oAutoRegistration.Host) == 0 
												&& sPort.CompareTo(m_oAutoRegistration.SignalingPort) == 0) {
												return true;
											}
										}
										// The user-input form is checked too, since for IPv6
										// cmatIp holds the expanded address and would not equal
										// the typed text.
										if(oTerminalHash.ContainsKey("cmatUserInputIp")) {
											if(((CAttribute)oTerminalHash["cmatUserInputIp"]).Value.CompareTo(m_oAutoRegistration.Host) == 0 
												&& sPort.CompareTo(m_oAutoRegistration.SignalingPort) == 0) {
												return true;
											}
										}
									} catch (Exception e) {
										DebugView.Debug.println("isInuseAddressInTerminalInfo(): get terminal(" + sTermDn + ") => " + e.Message);
									}
								}
							}
						} catch (Exception e) {
							DebugView.Debug.println("isInuseAddressInTerminalInfo(): get address(" + sDn + ") => " + e.Message);
						}
					}
				}
			}
			return false;
		}
		
		//----------------------
		// call add / modify DeviceAddressSelectFrm
		//----------------------
		private void btnSet_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Indexing SelectedItems throws when no row is selected, and the catch then shows
				// the error. The list's DoubleClick also runs this handler.
				DevPortItem it	= (DevPortItem)m_lvAddressList.SelectedItems[0];
				Cursor	= Cursors.WaitCursor;

				// The row is passed by ref along with this form; ShowDialog blocks until the
				// number dialog closes.
				DeviceAddressSelectFrm frm = new DeviceAddressSelectFrm(this, m_oServerNode, ref it );
				frm.ShowDialog(this);
			} 
			catch( Exception exc ) 
			{
				MessageBox.Show( exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Every error here is also passed with its message to Common.Main.TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
			} 
			finally 
			{ 
				Cursor = Cursors.Default; 
			}
		}
		
		#region Event - SelectedIndexChanged on MnmListView
		private void m_lvAddressList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_lvAddressList.SelectedItems.Count == 0) 
			{
				// Assignment is enabled only while a row is selected; the list allows one
				// selection at most.
				btnSet.Enabled = false;
			}else{
				btnSet.Enabled = true;
			}
		}
		#endregion

		#region Event - SelectedIndexChanged event cbModelType
		private void m_cbModelType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			modelTypeChanged();
		}

		/// <summary>
		/// Model type 3 is IP phone, anything else is treated as gateway. Gateways lose MAC,
		/// profile and Ring and gain the representative-number option.
		/// </summary>
		private void modelTypeChanged()
		{
			if( m_cbModelType.SelectedItem == null )
				return;

			int nModelTypeId = ModelTypeCode;
			if( nModelTypeId == 3)//IP Phone
			{
				lbMacAddress.Enabled	= true;
				tbMacAddress.Enabled	= true;
				cbDeviceProfile.Enabled	= true;
				lbDeviceProfile.Enabled	= true;

				if (!m_tabDeviceProperties.TabPages.Contains(tpRing))
				{
					m_tabDeviceProperties.TabPages.Add(tpRing);
				}
				// The model combo still holds the previous type's models at this point, because it
				// is reloaded only at the end of this method.
				if(m_cbDeviceModel.Text.CompareTo(Common.MN_GENERAL_IP_PHONE) == 0)
				{
					m_tabDeviceProperties.TabPages.Remove(tpRing);
					m_tabDeviceProperties.SelectedIndex = 0 ;
				} 

				// The representative-number group stays off for IP phones and is enabled for
				// gateways below.
				gbRepresent.Enabled = false;
			}
			else//Gateway
			{
				lbMacAddress.Enabled	= false;
				tbMacAddress.Enabled	= false;
				cbDeviceProfile.Enabled	= false;
				lbDeviceProfile.Enabled	= false;

				if( m_tabDeviceProperties.TabPages.Contains(tpRing) )
				{
					m_tabDeviceProperties.TabPages.Remove(tpRing);
				}

				gbRepresent.Enabled = true;
			}

			// Only the Any type (99) offers H.323; every other type is limited to SIP.
			if( nModelTypeId == 99)//Any
			{
				// Signaling Protocol
				m_cbSigProtocol.Items.Clear();
				// Clearing and reselecting index 0 fires m_cbSigProtocol_SelectedIndexChanged, so
				// every type change resets the signaling port to 5060. In the modify constructor
				// this runs before the stored ports are read.
				m_cbSigProtocol.Items.Add(new ListObject(1, "SIP"));
				m_cbSigProtocol.Items.Add(new ListObject(2, "H.323"));
				m_cbSigProtocol.SelectedIndex = 0;
			}else{
				m_cbSigProtocol.Items.Clear();
				m_cbSigProtocol.Items.Add(new ListObject(1, "SIP"));
				m_cbSigProtocol.SelectedIndex = 0;
			}

			if( m_oContentType == ContentType.ctAdd ) 
			{
				m_cbDeviceModel.Enabled	= true;
			}
			m_cbSigProtocol.Enabled	= true;
			m_cbSigProtocol.SelectedIndex = 0;

			m_oAutoRegistration.AutoRegistration = true;

			// The model list is refilled for the new type code passed in.
			DeviceFactory.loadDeviceModelCombo( ((DServer)m_oServerNode.DS).Ldap, ref m_cbDeviceModel, nModelTypeId );
		}
		#endregion

		/// <summary>
		/// Rebuilds one row per port, numbered from 1, from the model's apatPortCapacity. Without
		/// that attribute, or on any error, the list stays empty.
		/// </summary>
		private void initTerminalList()
		{
			try
			{
				// Clearing first discards every number already assigned to the old rows, so
				// changing the model resets all ports.
				m_lvAddressList.Items.Clear();
				// Without a selected model oModel is null and the access throws; the catch then
				// leaves the list empty.
				ListObject oModel = (ListObject)m_cbDeviceModel.SelectedItem;
				if( oModel.Entry.Attributes.ContainsKey("apatPortCapacity") )
				{
					int nPortCount = int.Parse(((CAttribute)oModel.Entry.Attributes["apatPortCapacity"]).Value);
					string[] asItems = new string[2];
					// Rows are numbered from 1, so a capacity of 4 gives rows 1 to 4, and
					// AddAddressToPort maps port 4 back to index 3.
					for( int nPort = 1; nPort < nPortCount + 1; nPort++ )
					{
						DevPortItem oPortItem = new DevPortItem(asItems, nPort.ToString());
						oPortItem.SubItems[0].Text = nPort.ToString();
						m_lvAddressList.Items.Add(oPortItem);
					}
				}
			}
			catch( Exception e )
			{
				DebugView.Debug.println( e.ToString() );
			}
		}

		#region Event - SelectedIndexChanged event cbDeviceModel
		private void m_cbDeviceModel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The general IP phone model hides the Ring tab; any other IP phone model brings it
			// back.
			if ( this.m_cbDeviceModel.Text.CompareTo(Common.MN_GENERAL_IP_PHONE) == 0)
			{
				this.m_tabDeviceProperties.TabPages.Remove(tpRing);
				m_tabDeviceProperties.SelectedIndex = 0 ;
			}
			else if( this.ModelTypeCode == 3 && !m_tabDeviceProperties.TabPages.Contains(tpRing) )//IP Phone
			{
				m_tabDeviceProperties.TabPages.Add(tpRing);
				m_tabDeviceProperties.SelectedIndex = 0 ;
			}

			// The port rows always follow the newly selected model.
			this.initTerminalList();
			
			// This model accepts a longer MAC address
			if (m_cbDeviceModel.Text.CompareTo("AP-SMP100") == 0)
			{
				tbMacAddress.MaxLength = 20;
			}
			else
			{
				tbMacAddress.MaxLength = 15;
			}
		}
		#endregion

		#region Event - SelectedIndexChanged event cbSigProtocol
		/// <summary>
		/// Choosing a protocol overwrites the port with its default: 5060 for SIP (id 1), 1720 for
		/// H.323.
		/// </summary>
		private void m_cbSigProtocol_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Id 1 is SIP; any other id, which in the filled combo can only be 2, gets the H.323
			// port.
			if (((ListObject)m_cbSigProtocol.SelectedItem).GetId().CompareTo(1) == 0)
			{
                m_oAutoRegistration.SignalingPort = "5060";
			}
			else
			{
                m_oAutoRegistration.SignalingPort = "1720";
			}
		}
		#endregion


		private void llDevicePool_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ListObject oSelected = (ListObject)this.cbDevicePool.SelectedItem;
			// The same id check as the enabling handler guards the click; the pool's own dialog
			// opens modally on its DN, with no parent list.
			if(oSelected != null && oSelected.GetId() != -1 && oSelected.GetId() != 0)
			{
                weltedex.ui.system.prop.DevicePoolPropertiesFrm frmReal = new weltedex.ui.system.prop.DevicePoolPropertiesFrm(null, m_oServerNode, oSelected.Entry.getDn());
				frmReal.ShowDialog(this);
			}
		}

		private void llLocation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			weltedex.ui.system.SelectLocationDlg frmSelect = new weltedex.ui.system.SelectLocationDlg(m_oServerNode);
			
			// Text and id change only when the dialog ends with OK; cancelling keeps the previous
			// location.
			if(frmSelect.ShowDialog(this) == DialogResult.OK)
			{
				tbLocation.Text = frmSelect.SelectItem.Text;
				m_sLocationId = frmSelect.SelectItem.Id;
			}
		}

		private void llDeviceProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ListObject oSelected = (ListObject)this.cbDeviceProfile.SelectedItem;
			if(oSelected != null && oSelected.GetId() != -1 && oSelected.GetId() != 0)
			{
                weltedex.ui.system.prop.DeviceProfilePropertiesFrm frmReal = new weltedex.ui.system.prop.DeviceProfilePropertiesFrm(null, m_oServerNode, oSelected.Entry.getDn());
				frmReal.ShowDialog(this);
			}
		}

		private void llPartitionAccessList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ListObject oSelected = (ListObject)this.cbPartitionAccessList.SelectedItem;
			if(oSelected != null && oSelected.GetId() != -1 && oSelected.GetId() != 0)
			{
                weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm frmReal = new weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm(null, m_oServerNode, oSelected.Entry.getDn());
				frmReal.ShowDialog(this);
			}
		}
		private void llAARPartitionAccessList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ListObject oSelected = (ListObject)this.cbAARPartitionAccessList.SelectedItem;
			if(oSelected != null && oSelected.GetId() != -1 && oSelected.GetId() != 0)
			{
                weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm frmReal = new weltedex.ui.services.cm.dialplan.prop.CallClassPropertiesFrm(null, m_oServerNode, oSelected.Entry.getDn());
				frmReal.ShowDialog(this);
			}
		}

		/// <summary>
		/// Runs the link-enabling handlers with null arguments, which they never read; each looks
		/// only at its combo's current selection.
		/// </summary>
		private void changedAllCombo()
		{
			cbDeviceProfile_SelectedIndexChanged(null, null);
			cbDeviceProfile_SelectedIndexChanged(null, null);
			cbPartitionAccessList_SelectedIndexChanged(null, null);
			cbAARPartitionAccessList_SelectedIndexChanged(null, null);
		}

		private void cbDevicePool_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oSelected = (ListObject)this.cbDevicePool.SelectedItem;
			if(oSelected != null && oSelected.GetId() != -1 && oSelected.GetId() != 0)
			{
				llDevicePool.Enabled = true;
			}else{
				llDevicePool.Enabled = false;
			}
		}

		private void cbDeviceProfile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oSelected = (ListObject)this.cbDeviceProfile.SelectedItem;
			if(oSelected != null && oSelected.GetId() != -1 && oSelected.GetId() != 0)
			{
				llDeviceProfile.Enabled = true;
			}else{
				llDeviceProfile.Enabled = false;
			}
		}

		private void cbPartitionAccessList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oSelected = (ListObject)this.cbPartitionAccessList.SelectedItem;
			if(oSelected != null && oSelected.GetId() != -1 && oSelected.GetId() != 0)
			{
				llPartitionAccessList.Enabled = true;
			}else{
				llPartitionAccessList.Enabled = false;
			}
		}

		private void cbAARPartitionAccessList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oSelected = (ListObject)this.cbAARPartitionAccessList.SelectedItem;
			if(oSelected != null && oSelected.GetId() != -1 && oSelected.GetId() != 0)
			{
				llAARPartitionAccessList.Enabled = true;
			}else{
				llAARPartitionAccessList.Enabled = false;
			}
		}

		/// <summary>
		/// Number properties can be opened only for a port holding exactly one number; a comma in
		/// the text means several.
		/// </summary>
		private void m_lvAddressList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// GetItemAt returns null when the press is not over a row, which disables Properties.
			DevPortItem item = (DevPortItem)m_lvAddressList.GetItemAt(e.X, e.Y);
			if(item != null) {
				if(item.SubItems[1].Text.IndexOf(",") != -1 || item.SubItems[1].Text.CompareTo("") ==0){
					miProperties.Enabled = false;
				}else{
					miProperties.Enabled = true;
				}
			}else{
				miProperties.Enabled = false;
			}
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			// Looks up the number entry by the first number's string under PATH_PHONE_NUM;
			// MouseDown leaves Properties enabled only for a single number.
			DevPortItem item = (DevPortItem)m_lvAddressList.SelectedItems[0];
			if(item != null && item.AddressStringList.Count > 0 ) {
				// The number is escaped before it goes into the filter.
				string sQBEstr = "(cmatAddressString=" + quoteFilterValue(item.AddressStringList[0].ToString()) +")";
				ArrayList oEntryList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sQBEstr, Common.PATH_PHONE_NUM);
				// With several matches the first is opened; with none nothing happens.
				if(oEntryList.Count > 0) {
					CLdapEntry entry = (CLdapEntry)oEntryList[0];

					weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm frm = new weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm( null, m_oServerNode, entry.getDn() );
					frm.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Escapes the LDAP filter special characters as hex pairs so a number string cannot change
		/// the search filter. For example "1*2" becomes "1\2a2".
		/// </summary>
		private static string quoteFilterValue(string sValue)
		{
			StringBuilder oBuffer = new StringBuilder();
			foreach(char c in sValue) {
				switch(c) {
					case '\\': oBuffer.Append("\\5c"); break;
					case '*': oBuffer.Append("\\2a"); break;
					case '(': oBuffer.Append("\\28"); break;
					case ')': oBuffer.Append("\\29"); break;
					case '\0': oBuffer.Append("\\00"); break;
					default: oBuffer.Append(c); break;
				}
			}
			return oBuffer.ToString();
		}

		private void ckRtpProxyRequired_CheckedChanged(object sender, System.EventArgs e)
		{
		}
        

        #region ... Phone Numbers Represent ...
        private void ckbUseRepresent_CheckedChanged(object sender, EventArgs e)
        {
            // The representative label and combo are usable only while the box is checked.
            if (ckbUseRepresent.Checked)
            {
                lbRepresentPhoneNum.Enabled = true;
                cbRepresentPhoneNum.Enabled = true;
            }
            else
            {
                lbRepresentPhoneNum.Enabled = false;
                cbRepresentPhoneNum.Enabled = false;
            }
        }
        #endregion

		
		#region Event - 'Selected Index Changed event of Tap' on Tap Control
		private void m_tabDeviceProperties_SelectedIndexChanged(object sender, EventArgs e)
		{
		}
		#endregion
		
	}
}
