/*
 * Shows a Windows Forms dialog that adds or edits an end-user terminal kept in an LDAP directory
 * as four linked entries: a device, a terminal, an address holding the phone number, and a user.
 * The two-argument constructor fills the model, device pool, location, presentation and priority
 * lists. The three-argument constructor runs that first, reads the device at the given DN, and
 * follows cmatTerminalRef to the terminal, cmatAddressId to the address and cmatuid to the user,
 * filling the controls and keeping the loaded values in the m_sOld fields. Leaving the user id
 * field looks up an existing user, and that result later decides whether the save updates the user
 * or creates one. On Ok, IsValidate checks the fields, then btnOk_Click builds one attribute table
 * per entry, writes them, updates the row in the parent list view and advances the id counters.
 */
#region Using

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using weltedex.ui.search;
using static weltedex.debug.DebugView;

using weltedex.ui.component;

#endregion

namespace weltedex.ui.device.prop
{
	/// <summary>
	/// One instance handles one terminal. m_oContentType, set by the constructor that was used,
	/// decides in IsValidate and btnOk_Click whether entries are created or updated.
	/// </summary>
	public class TerminalPropertiesFrm : System.Windows.Forms.Form
	{
		#region Declare

		/// <summary>
		/// The list window that opened this dialog. The save adds a row to its list view in add
		/// mode, or rewrites the selected row in edit mode.
		/// </summary>
		TerminalListFrm m_oFrame;

		//--------------------------------------------------------------------
		// Member Variables
		string m_sOldUserId            = "";
		/// <summary>
		/// The number loaded in edit mode. Comparing it with tbPhoneNumber decides whether the
		/// duplicate lookup runs, whether the newly reserved address id is used, and whether the
		/// old address entry is deleted.
		/// </summary>
		string m_sOldPhoneNumber       = "";
		/// <summary>
		/// The cmatAddressId read from the terminal. It is kept as the address id when the number
		/// is unchanged, and removed from the user's id list when the number changes.
		/// </summary>
		string m_sOldAddressId         = "";

		/// <summary>
		/// The last user id seen by tbUserId_Leave, so the lookup runs only after the text really
		/// changes. Edit mode seeds it with the loaded id.
		/// </summary>
		string m_sBeforeChangedUserId      = "";
		string m_sBeforeChangedPhoneNumber = "";
		/// <summary>
		/// The pool id read in edit mode, stored as a string. The save compares it with the
		/// selected pool's id to decide whether to send the device-pool update notice, and it stays
		/// empty if the device had no pool.
		/// </summary>
		string m_sOldDevicePoolId          = "";
		/// <summary>
		/// The terminal's cmatRegCM value. When the number changes, it chooses which call servers
		/// receive the reset request.
		/// </summary>
		string m_sOldCmTerminalId          = "";

		#endregion

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label m_lbCalling;
		private System.Windows.Forms.Label m_lbCalled;
		private weltedex.share.control.CCheckBox ckForwardTypeNoAnswer;
		private weltedex.share.control.CCheckBox ckForwardTypeBusy;
		private weltedex.share.control.CCheckBox ckForwardTypeAll;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private weltedex.share.control.CTextBox tbMacAddress;
		private System.Windows.Forms.Label lbMacAddress;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label m_lbModel;

		/// <summary>
		/// Server node whose DS is cast to DServer for every directory call in this form.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;


		/// <summary>
		/// Set by tbUserId_Leave when a user with the typed id already exists. In add mode the save
		/// then updates m_sSearchUserDn instead of creating a user entry.
		/// </summary>
		private bool  m_bIsUserDefine        = false;
		private string m_sSearchUserDn       = "";
		/// <summary>
		/// The address ids the user already owns, taken from the edit-mode load or from the user
		/// lookup. The save appends to this list or swaps an entry in it, then writes the whole
		/// list back to the user.
		/// </summary>
		private ArrayList m_oSearchUpAddrId     = new ArrayList();
		/// <summary>
		/// Kept alongside m_oSearchUpAddrId by the save: a number is added or removed together with
		/// its id, but each list is searched on its own.
		/// </summary>
		private ArrayList m_oSearchUpAddrString = new ArrayList();
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Panel pnlCenter;
		private System.Windows.Forms.TabControl tcSplit;
		private weltedex.share.control.CCheckBox ckUseCallWaiting;
		private System.Windows.Forms.GroupBox gbCallForwarding;
		private weltedex.share.control.CCheckBox ckUnconditionalVoiceMail;
		private weltedex.share.control.CTextBox tbNoAnswer;
		private weltedex.share.control.CTextBox tbBusy;
		private weltedex.share.control.CTextBox tbUnconditional;
		private weltedex.share.control.CTextBox tbPhoneNumber;
		private System.Windows.Forms.GroupBox gbUserInformation;
		private weltedex.share.control.CTextBox tbUserName;
		private weltedex.share.control.CTextBox tbUserPassword;
		private weltedex.share.control.CTextBox tbUserId;
		private weltedex.share.control.CTextBox tbVoiceMailPassword;
        private System.Windows.Forms.GroupBox gbDeviceInformation;
		private weltedex.share.control.CComboBox cbModelName;
		private weltedex.share.control.CTextBox tbDeviceName;
		private weltedex.share.control.CComboBox cbCallingNumber;
		private weltedex.share.control.CComboBox cbCalledNumber;
        private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox gbNumberInformation;
		private weltedex.share.control.CCheckBox ckRtpProxyRequired;
		private weltedex.ui.component.SetAutoRegistration m_oAutoRegistration;
        private weltedex.ui.component.SetDistinctiveRing m_oDistinctiveRing;
        private weltedex.share.control.CTextBox tbCID;
        private System.Windows.Forms.Label lbCID;
        private weltedex.share.control.CComboBox cbPresentation;
        private System.Windows.Forms.Label lbPresentation;
        private weltedex.share.control.CComboBox cbDevicePool;
        private System.Windows.Forms.Label lbDevicePool;
        private weltedex.share.control.CComboBox cbLocation;
        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CComboBox cbCallPriority;
        private System.Windows.Forms.Label label11;
        private weltedex.share.control.CCheckBox ckEmergency;
        /// <summary>
        /// Stays ctAdd until the edit constructor sets ctModify. It is also passed to every
        /// Common.isUpdateAttribute call in the save.
        /// </summary>
        private ContentType   m_oContentType                 = ContentType.ctAdd;

		/// <summary>
		/// These DNs are filled only by the edit constructor. m_sDeviceDn, m_sTerminalDn,
		/// m_sAddressDn and m_sUserDn are the targets of the modify-mode update calls in the save.
		/// </summary>
		private string m_sDeviceDn       = "";
		private string m_sTerminalDn     = "";
		private string m_sAddressDn      = "";
		private string m_sUserDn         = "";
		private string m_sUserProfileId  = "";
		private string m_sSipPort        = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Add mode: fills every list from the directory before any values are selected. The edit
		/// constructor depends on this order to find stored items in the lists.
		/// </summary>
		public TerminalPropertiesFrm(TerminalListFrm oFrame, MenuNode oServerNode)
		{
			try
			{
				// Must run before anything touches the controls, because every control field is
				// null until it returns.
				InitializeComponent();

				m_oFrame            = oFrame;
				m_oServerNode         = oServerNode;

				// Starts collapsed. This must match the width set on the next line and the Tag
				// test in btnOptions_Click.
				btnOptions.Tag   = 1;
				this.Width       = 352;

				// LoadModelInfoList passes its failures up, so a directory error while filling any
				// list reaches the catch below and the constructor throws.
				LoadModelInfoList();

                InitCIDShowType();
                // DeviceFactory fills the pool list. The save reads GetId from the selected item,
                // and the edit load matches the stored apatDevicePoolId against these same ids.
                DeviceFactory.loadDevicePoolCombo(((DServer)m_oServerNode.DS).Ldap, ref cbDevicePool);
                LoadLocation();
                InitCallPriority();

                // The auto-registration control fills its own network domain choices from the
                // server node. In edit mode the stored cmatNetDomainName is assigned to it
                // afterwards.
                m_oAutoRegistration.InitNetworkDomain(m_oServerNode);
                // The bell choices are loaded from the directory before edit mode assigns
                // BellString from the terminal's cmatBellSet.
                m_oDistinctiveRing.LoadBellList(((DServer)m_oServerNode.DS).Ldap);

				this.Text            = "Add a New Enduser Terminal";
			}
			catch(Exception ex)
			{
				// The error is logged and thrown again, so the caller gets no form at all when one
				// of the lists fails to load.
				Debug.println(ex.ToString());
				throw ex;
			}
		}

		/// <summary>
		/// Edit mode: loads the device at sPath, its terminal, its address and its user. The user
		/// id stays read-only, so edits cannot move the terminal to another user.
		/// </summary>
		public TerminalPropertiesFrm(TerminalListFrm oFrame, MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{

			// Set before the load starts, so even if the load fails partway, the form stays in
			// modify mode and the device DN is known.
			m_sDeviceDn       = sPath;
			m_oContentType   = ContentType.ctModify;
			tbUserId.Enabled = false;

			try
			{
				Hashtable htResult;

				// getProperty returns a table of attribute names to CAttribute objects. Attributes
				// read without a ContainsKey guard, such as cn, apatModel and cmatTerminalRef,
				// must exist, or the cast and the Value access throw into the catch.
				htResult = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

				//
				// Get device name
				tbDeviceName.Text  = ((CAttribute)htResult["cn"]).Value;

				//
				// Get model name
				int      nCnt;
				ListObject oListObject;

				for(nCnt=0; nCnt<cbModelName.Items.Count; nCnt++)
				{
					oListObject = (ListObject)cbModelName.Items[nCnt];

					// Matches the stored apatModel DN against each model entry's DN. If none
					// matches, nothing is selected and validation will stop the save.
					if(((CAttribute)htResult["apatModel"]).Value.CompareTo(oListObject.Entry.getDn()) == 0)
					{
						cbModelName.SelectedIndex = nCnt;
						break;
					}
				}

                int nTemp;

                //
                // Get device pool Id
                if(htResult.ContainsKey("apatDevicePoolId"))
                {
                    // A stored pool id that is not in the list leaves the default selection, but
                    // m_sOldDevicePoolId still records the stored id.
                    nTemp = int.Parse(((CAttribute)htResult["apatDevicePoolId"]).Value);
                    m_sOldDevicePoolId = nTemp.ToString();
                    // The first pool item whose id equals the stored value is selected, for
                    // example id 3 selects the item built with GetId() 3.
                    for(nCnt=0; nCnt<cbDevicePool.Items.Count; nCnt++)
                    {
                        oListObject = (ListObject)cbDevicePool.Items[nCnt];
                        if(oListObject.GetId() == nTemp)
                        {
                            cbDevicePool.SelectedIndex = nCnt;
                            break;
                        }
                    }
                }

                //
                // Get location Id
                if(htResult.ContainsKey("apatLocationId"))
                {
                    // Location ids are the apatTag values loaded by LoadLocation. A stored id of
                    // 0, or an id not in the list, leaves the N/A entry selected.
                    nTemp = int.Parse(((CAttribute)htResult["apatLocationId"]).Value);
                    for(nCnt=0; nCnt<cbLocation.Items.Count; nCnt++)
                    {
                        oListObject = (ListObject)cbLocation.Items[nCnt];
                        if(oListObject.GetId() == nTemp)
                        {
                            cbLocation.SelectedIndex = nCnt;
                            break;
                        }
                    }                    
                }

				//
				// Get auto registration
				if(htResult.ContainsKey("apatRegT"))
				{
					nTemp = int.Parse(((CAttribute)htResult["apatRegT"]).Value);
					// In apatRegT, 2 means auto registration and 1 means manual. These are the
					// values written by the save at alRegistrationType. Any other value keeps the
					// default, which is auto.
					if(nTemp == 2)
					{
						m_oAutoRegistration.AutoRegistration = true;
					}
					else if(nTemp == 1)
					{
						m_oAutoRegistration.AutoRegistration = false;
					}
				}				

				//
				// Get Terminal Information
				m_sTerminalDn   = ((CAttribute)htResult["cmatTerminalRef"]).Value;				
				// Every terminal attribute below is guarded by ContainsKey. An absent attribute
				// leaves the default from InitializeComponent, such as IPv4, auto registration,
				// and an empty host and port.
				Hashtable htTermInfo = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sTerminalDn);
				
				// Mac Address
				if(htTermInfo.ContainsKey("cmatMac"))
					tbMacAddress.Text = ((CAttribute)htTermInfo["cmatMac"]).Value;			

				// Protocol Type
                if (htTermInfo.ContainsKey("cmatNetProtocolT"))
                    m_oAutoRegistration.IPVersion = int.Parse(((CAttribute)htTermInfo["cmatNetProtocolT"]).Value);

                // Signaling IP
                if (htTermInfo.ContainsKey("cmatUserInputIp"))
                    m_oAutoRegistration.Host = ((CAttribute)htTermInfo["cmatUserInputIp"]).Value;
				
				// Signaling Port
				if(htTermInfo.ContainsKey("cmatSipPort"))
				{
					m_oAutoRegistration.SignalingPort = ((CAttribute)htTermInfo["cmatSipPort"]).Value;					
					m_sSipPort   = ((CAttribute)htTermInfo["cmatSipPort"]).Value;
				}				
					

				// RTP Proxy
				string   sAttribute;
				if(htTermInfo.ContainsKey("cmatIsUseRtpProxy"))
				{
					sAttribute = ((CAttribute)htTermInfo["cmatIsUseRtpProxy"]).Value;
					// After trimming and upper-casing, only TRUE checks the box. For example, "
					// true " checks it, while "false" or "yes" unchecks it.
					if(sAttribute.Trim().ToUpper().CompareTo("TRUE") == 0)
					{
						ckRtpProxyRequired.Checked = true;
					}
					else
					{
						ckRtpProxyRequired.Checked = false;
					}
				}
								
				// Network Domain
				if(htTermInfo.ContainsKey("cmatNetDomainName"))
				{
					sAttribute = ((CAttribute)htTermInfo["cmatNetDomainName"]).Value;
					m_oAutoRegistration.NetworkDomain = sAttribute;
				}
				
				// Bell Set
				string sBellString;
				if(htTermInfo.ContainsKey("cmatBellSet"))
				{
					sBellString = ((CAttribute)htTermInfo["cmatBellSet"]).Value;
					m_oDistinctiveRing.BellString = sBellString;
                }

                // Get CmTerminalId
                if (htTermInfo.ContainsKey("cmatRegCM"))
                {
                    m_sOldCmTerminalId = ((CAttribute)htTermInfo["cmatRegCM"]).Value;
                }

				//
				// Get Address Information
				string  sUid = "";

                // Without cmatAddressId, the address and user sections are skipped and sUid stays
                // empty. The user fields then stay blank, so validation will ask for them.
                if(htTermInfo.ContainsKey("cmatAddressId"))
				{
					string  sAddressId = ((CAttribute)htTermInfo["cmatAddressId"]).Value;
					m_sOldAddressId  = sAddressId;
					// The address DN is rebuilt from cmatAddressId, so it must match the cmatTag
					// of the address entry.
					m_sAddressDn     = "cmatTag=" + sAddressId + "," + Common.PATH_PHONE_NUM;

					// Address
					Hashtable htAddressInfo = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sAddressDn);
                    // cmatAddressString is read unguarded here. The number shown is also stored as
                    // m_sOldPhoneNumber, which the save uses to detect a change.
                    tbPhoneNumber.Text = ((CAttribute)htAddressInfo["cmatAddressString"]).Value;
					
					m_sOldPhoneNumber           = tbPhoneNumber.Text;
					m_sBeforeChangedPhoneNumber = tbPhoneNumber.Text;

					// Call Forward
					if(htAddressInfo.ContainsKey("cmatForwards"))
					{
						string      sForwards       = ((CAttribute)htAddressInfo["cmatForwards"]).Value;
						// The tokenizer gets the '&' separator, and the four lookups below use the
						// keys all, busy, noanswer and vmail, which GetForwardsAttributeString
						// writes.
						CAttributeTokenizer attTokenizer   = new CAttributeTokenizer(sForwards, "&");
						string      sAllString      = attTokenizer.GetKeyByValue("all", "=");
						string      sBusyString     = attTokenizer.GetKeyByValue("busy", "=");
						string      sNoAnswerString = attTokenizer.GetKeyByValue("noanswer", "=");
						string      sUnconditional  = attTokenizer.GetKeyByValue("vmail", "=");
						// Each forward value splits on '/': element 0 is the TRUE/FALSE flag and
						// element 1 is the target number. Extra elements are ignored.
						string[]    saAll           = attTokenizer.GetValueByList(sAllString, "/");
						string[]    saBusy          = attTokenizer.GetValueByList(sBusyString, "/");
						string[]    saNoAnswer      = attTokenizer.GetValueByList(sNoAnswerString, "/");

						// For "TRUE/1234", index 0 "TRUE" checks the box and index 1 "1234" fills
						// the text box. A value with no '/' sets only the check box.
						for(nCnt=0; nCnt<saAll.Length; nCnt++)
						{
							string sTemp = saAll[nCnt];
							if(nCnt == 0)
							{
								// The comparison is exact and case-sensitive, so a lower-case
								// "true" leaves the box unchecked.
								if(sTemp.CompareTo("TRUE".ToUpper()) == 0)
									ckForwardTypeAll.Checked = true;
								else
									ckForwardTypeAll.Checked = false;
							}
							else if(nCnt == 1)
							{
								tbUnconditional.Text = sTemp;
							}
						}

						for(nCnt=0; nCnt<saBusy.Length; nCnt++)
						{
							string sTemp = saBusy[nCnt];
							if(nCnt == 0)
							{
								if(sTemp.CompareTo("TRUE".ToUpper()) == 0)
									ckForwardTypeBusy.Checked = true;
								else
									ckForwardTypeBusy.Checked = false;
							}
							else if(nCnt == 1)
							{
								tbBusy.Text = sTemp;
							}
						}

						for(nCnt=0; nCnt<saNoAnswer.Length; nCnt++)
						{
							string sTemp = saNoAnswer[nCnt];
							if(nCnt == 0)
							{
								if(sTemp.CompareTo("TRUE".ToUpper()) == 0)
									ckForwardTypeNoAnswer.Checked = true;
								else
									ckForwardTypeNoAnswer.Checked = false;
							}
							else if(nCnt == 1)
							{
								tbNoAnswer.Text = sTemp;
							}
						}
						
						// vmail holds only a flag, so its value is compared whole, without
						// splitting on '/'.
						if(sUnconditional.CompareTo("TRUE".ToUpper()) == 0)
							ckUnconditionalVoiceMail.Checked = true;
						else
							ckUnconditionalVoiceMail.Checked = false;
					}

					// Call Waiting
					string sWaitingInfo = ((CAttribute)htAddressInfo["cmatIsUseCallWaiting"]).Value;
					// Call waiting is only switched on here, never off, because the check box
					// starts unchecked.
					if(sWaitingInfo.ToUpper().CompareTo("TRUE") == 0)
					{
						ckUseCallWaiting.Checked = true;
					}

					// CID Presentation
					if(htAddressInfo.ContainsKey("cmatCIDShowT"))
					{
						string sCidShowType = ((CAttribute)htAddressInfo["cmatCIDShowT"]).Value;
						// Items are matched on their list key, which InitCIDShowType builds from
						// the AccessType value. An unknown stored value keeps Default selected.
						for(nCnt=0; nCnt<cbPresentation.Items.Count; nCnt++)
						{
							oListObject = (ListObject)cbPresentation.Items[nCnt];
							if(oListObject.GetKey().CompareTo(sCidShowType) == 0)
							{
								cbPresentation.SelectedIndex = nCnt;
								break;
							}
						}						
					}	
					
					// Caller ID DN
					if(htAddressInfo.ContainsKey("cmatMyCID"))
						tbCID.Text = ((CAttribute)htAddressInfo["cmatMyCID"]).Value;
					
					// Call Priority					
					if(htAddressInfo.ContainsKey("cmatCallPriority"))
						cbCallPriority.SelectedIndex = int.Parse(((CAttribute)htAddressInfo["cmatCallPriority"]).Value);
					
					// Emergency
					if(htAddressInfo.ContainsKey("cmatIsEmergency"))
					{
						string sEmergency = ((CAttribute)htAddressInfo["cmatIsEmergency"]).Value;
						// Unlike call waiting, emergency is set in both directions whenever the
						// attribute exists.
						if(sEmergency.ToUpper().CompareTo("TRUE") == 0)
						{
							ckEmergency.Checked = true;
						}
						else
						{
							ckEmergency.Checked = false;
						}
					}

					// Uid
					if(htAddressInfo.ContainsKey("cmatuid"))
					{
						// cmatuid is the only link from the address to its user in this load.
						// Without it, no user entry is read.
						sUid = ((CAttribute)htAddressInfo["cmatuid"]).Value;
					}
				}

				//
				// Get User Information
				if(sUid.CompareTo("") != 0)
				{
					// The user DN is built as cn=<uid> under PATH_USERS. For example, uid u100
					// gives "cn=u100," followed by PATH_USERS. It is not read from apatUserRef.
					m_sUserDn      = "cn=" + sUid + "," + Common.PATH_USERS;
					Hashtable htUserProfile   = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sUserDn);					

					// cn, userPassword and sn are read without a ContainsKey guard, so a user
					// entry that lacks any of them throws into the catch.
					tbUserId.Text             = ((CAttribute)htUserProfile["cn"]).Value;
					tbUserPassword.Text       = ((CAttribute)htUserProfile["userPassword"]).Value;
					tbUserName.Text           = ((CAttribute)htUserProfile["sn"]).Value;
					if(htUserProfile.ContainsKey("description"))
					{
						tbDescription.Text = ((CAttribute)htUserProfile["description"]).Value;
					}

					m_sOldUserId              = tbUserId.Text;
					m_sBeforeChangedUserId    = tbUserId.Text;

					if(htUserProfile.ContainsKey("cmatPin"))
					{
						tbVoiceMailPassword.Text  = ((CAttribute)htUserProfile["cmatPin"]).Value;
					}

					// The user's full address id and number lists are kept. The save edits them
					// when the number changes.
					m_oSearchUpAddrId.Clear();
					// Clearing first means a user without cmatAddressId or cmatAddressString ends
					// up with an empty list instead of values left over from before.
					m_oSearchUpAddrString.Clear();
					if(htUserProfile.ContainsKey("cmatAddressId"))
					{
						m_oSearchUpAddrId         = ((CAttribute)htUserProfile["cmatAddressId"]).getValues();
					}
					if(htUserProfile.ContainsKey("cmatAddressString"))
					{
						m_oSearchUpAddrString     = ((CAttribute)htUserProfile["cmatAddressString"]).getValues();
					}
				}
			}
			catch(Exception ex)
			{
				// Any load failure is logged and passed to TimeoutRestart. The form is still
				// returned, holding whatever was filled in before the failure.
				Debug.println(ex.ToString());
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
				
		/// <summary>
		/// Builds every control and places it for the full 896-pixel client width. It wires btnOk,
		/// btnOptions and the two Leave handlers. The constructor then shrinks the form to its
		/// collapsed width.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.tbCID = new weltedex.share.control.CTextBox();
            this.lbCID = new System.Windows.Forms.Label();
            this.cbPresentation = new weltedex.share.control.CComboBox();
            this.lbPresentation = new System.Windows.Forms.Label();
            this.m_oDistinctiveRing = new weltedex.ui.component.SetDistinctiveRing();
            this.m_oAutoRegistration = new weltedex.ui.component.SetAutoRegistration();
            this.ckRtpProxyRequired = new weltedex.share.control.CCheckBox();
            this.tcSplit = new System.Windows.Forms.TabControl();
            this.gbNumberInformation = new System.Windows.Forms.GroupBox();
            this.tbPhoneNumber = new weltedex.share.control.CTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btnOptions = new System.Windows.Forms.Button();
            this.gbUserInformation = new System.Windows.Forms.GroupBox();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbUserName = new weltedex.share.control.CTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbUserPassword = new weltedex.share.control.CTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbUserId = new weltedex.share.control.CTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbVoiceMailPassword = new weltedex.share.control.CTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.gbDeviceInformation = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbModelName = new weltedex.share.control.CComboBox();
            this.m_lbModel = new System.Windows.Forms.Label();
            this.tbDeviceName = new weltedex.share.control.CTextBox();
            this.lbDevicePool = new System.Windows.Forms.Label();
            this.cbDevicePool = new weltedex.share.control.CComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbMacAddress = new weltedex.share.control.CTextBox();
            this.lbMacAddress = new System.Windows.Forms.Label();
            this.gbCallForwarding = new System.Windows.Forms.GroupBox();
            this.ckForwardTypeNoAnswer = new weltedex.share.control.CCheckBox();
            this.ckForwardTypeBusy = new weltedex.share.control.CCheckBox();
            this.ckForwardTypeAll = new weltedex.share.control.CCheckBox();
            this.ckUnconditionalVoiceMail = new weltedex.share.control.CCheckBox();
            this.tbNoAnswer = new weltedex.share.control.CTextBox();
            this.tbBusy = new weltedex.share.control.CTextBox();
            this.tbUnconditional = new weltedex.share.control.CTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ckUseCallWaiting = new weltedex.share.control.CCheckBox();
            this.m_lbCalling = new System.Windows.Forms.Label();
            this.m_lbCalled = new System.Windows.Forms.Label();
            this.cbCallingNumber = new weltedex.share.control.CComboBox();
            this.cbCalledNumber = new weltedex.share.control.CComboBox();
            this.cbLocation = new weltedex.share.control.CComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbCallPriority = new weltedex.share.control.CComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.ckEmergency = new weltedex.share.control.CCheckBox();
            this.pnlBottom.SuspendLayout();
            this.pnlCenter.SuspendLayout();
            this.gbNumberInformation.SuspendLayout();
            this.gbUserInformation.SuspendLayout();
            this.gbDeviceInformation.SuspendLayout();
            this.gbCallForwarding.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(92, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(172, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 453);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(896, 40);
            this.pnlBottom.TabIndex = 3;
            // 
            // pnlCenter
            // 
            this.pnlCenter.Controls.Add(this.ckEmergency);
            this.pnlCenter.Controls.Add(this.cbCallPriority);
            this.pnlCenter.Controls.Add(this.label11);
            this.pnlCenter.Controls.Add(this.cbLocation);
            this.pnlCenter.Controls.Add(this.label3);
            this.pnlCenter.Controls.Add(this.tbCID);
            this.pnlCenter.Controls.Add(this.lbCID);
            this.pnlCenter.Controls.Add(this.cbPresentation);
            this.pnlCenter.Controls.Add(this.lbPresentation);
            this.pnlCenter.Controls.Add(this.m_oDistinctiveRing);
            this.pnlCenter.Controls.Add(this.m_oAutoRegistration);
            this.pnlCenter.Controls.Add(this.ckRtpProxyRequired);
            this.pnlCenter.Controls.Add(this.tcSplit);
            this.pnlCenter.Controls.Add(this.gbNumberInformation);
            this.pnlCenter.Controls.Add(this.btnOptions);
            this.pnlCenter.Controls.Add(this.gbUserInformation);
            this.pnlCenter.Controls.Add(this.gbDeviceInformation);
            this.pnlCenter.Controls.Add(this.label4);
            this.pnlCenter.Controls.Add(this.tbMacAddress);
            this.pnlCenter.Controls.Add(this.lbMacAddress);
            this.pnlCenter.Controls.Add(this.gbCallForwarding);
            this.pnlCenter.Controls.Add(this.ckUseCallWaiting);
            this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenter.Location = new System.Drawing.Point(0, 0);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(896, 453);
            this.pnlCenter.TabIndex = 2;
            // 
            // tbCID
            // 
            this.tbCID.Location = new System.Drawing.Point(792, 280);
            this.tbCID.Name = "tbCID";
            this.tbCID.Size = new System.Drawing.Size(88, 21);
            this.tbCID.TabIndex = 21;
            this.tbCID.Text = "";
            // 
            // lbCID
            // 
            this.lbCID.AutoSize = true;
            this.lbCID.Location = new System.Drawing.Point(640, 283);
            this.lbCID.Name = "lbCID";
            this.lbCID.Size = new System.Drawing.Size(75, 17);
            this.lbCID.TabIndex = 76;
            this.lbCID.Text = "Caller ID DN";
            // 
            // cbPresentation
            // 
            this.cbPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPresentation.Location = new System.Drawing.Point(792, 256);
            this.cbPresentation.Name = "cbPresentation";
            this.cbPresentation.Size = new System.Drawing.Size(88, 20);
            this.cbPresentation.TabIndex = 20;
            // 
            // lbPresentation
            // 
            this.lbPresentation.AutoSize = true;
            this.lbPresentation.Location = new System.Drawing.Point(640, 259);
            this.lbPresentation.Name = "lbPresentation";
            this.lbPresentation.Size = new System.Drawing.Size(153, 17);
            this.lbPresentation.TabIndex = 75;
            this.lbPresentation.Text = "Calling Party Presentation";
            // 
            // m_oDistinctiveRing
            // 
            this.m_oDistinctiveRing.BellString = "internal.forwarded=0&external.forwarded=0&internal=0&external=0";
            this.m_oDistinctiveRing.ExternalForwardRingId = "0";
            this.m_oDistinctiveRing.ExternalRingId = "0";
            this.m_oDistinctiveRing.InternalForwardedRingId = "0";
            this.m_oDistinctiveRing.InternalRingId = "0";
            this.m_oDistinctiveRing.Location = new System.Drawing.Point(640, 104);
            this.m_oDistinctiveRing.Name = "m_oDistinctiveRing";
            this.m_oDistinctiveRing.Size = new System.Drawing.Size(240, 133);
            this.m_oDistinctiveRing.TabIndex = 16;
            // 
            // m_oAutoRegistration
            // 
            this.m_oAutoRegistration.AutoRegistration = true;
            this.m_oAutoRegistration.Host = "";
            this.m_oAutoRegistration.IPVersion = 4;
            this.m_oAutoRegistration.Location = new System.Drawing.Point(368, 88);
            this.m_oAutoRegistration.Name = "m_oAutoRegistration";
            this.m_oAutoRegistration.NetworkDomain = "";
            this.m_oAutoRegistration.SignalingPort = "";
            this.m_oAutoRegistration.SignalingProtocolType = 4;
            this.m_oAutoRegistration.Size = new System.Drawing.Size(256, 152);
            this.m_oAutoRegistration.TabIndex = 15;
            // 
            // ckRtpProxyRequired
            // 
            this.ckRtpProxyRequired.Location = new System.Drawing.Point(640, 392);
            this.ckRtpProxyRequired.Name = "ckRtpProxyRequired";
            this.ckRtpProxyRequired.Size = new System.Drawing.Size(152, 24);
            this.ckRtpProxyRequired.TabIndex = 32;
            this.ckRtpProxyRequired.Text = "RTP Proxy Required";
            // 
            // tcSplit
            // 
            this.tcSplit.Location = new System.Drawing.Point(344, 16);
            this.tcSplit.Name = "tcSplit";
            this.tcSplit.SelectedIndex = 0;
            this.tcSplit.Size = new System.Drawing.Size(3, 424);
            this.tcSplit.TabIndex = 68;
            // 
            // gbNumberInformation
            // 
            this.gbNumberInformation.Controls.Add(this.tbPhoneNumber);
            this.gbNumberInformation.Controls.Add(this.label10);
            this.gbNumberInformation.Location = new System.Drawing.Point(16, 336);
            this.gbNumberInformation.Name = "gbNumberInformation";
            this.gbNumberInformation.Size = new System.Drawing.Size(312, 72);
            this.gbNumberInformation.TabIndex = 2;
            this.gbNumberInformation.TabStop = false;
            this.gbNumberInformation.Text = "Number Information";
            // 
            // tbPhoneNumber
            // 
            this.tbPhoneNumber.Location = new System.Drawing.Point(152, 24);
            this.tbPhoneNumber.Name = "tbPhoneNumber";
            this.tbPhoneNumber.Size = new System.Drawing.Size(104, 21);
            this.tbPhoneNumber.TabIndex = 0;
            this.tbPhoneNumber.Text = "";
            this.tbPhoneNumber.Leave += new System.EventHandler(this.tbPhoneNumber_Leave);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 32);
            this.label10.Name = "label10";
            this.label10.TabIndex = 58;
            this.label10.Text = "Phone Number";
            // 
            // btnOptions
            // 
            this.btnOptions.Location = new System.Drawing.Point(248, 416);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(80, 23);
            this.btnOptions.TabIndex = 3;
            this.btnOptions.Text = "Options >>";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // gbUserInformation
            // 
            this.gbUserInformation.Controls.Add(this.tbDescription);
            this.gbUserInformation.Controls.Add(this.label2);
            this.gbUserInformation.Controls.Add(this.tbUserName);
            this.gbUserInformation.Controls.Add(this.label5);
            this.gbUserInformation.Controls.Add(this.tbUserPassword);
            this.gbUserInformation.Controls.Add(this.label7);
            this.gbUserInformation.Controls.Add(this.label6);
            this.gbUserInformation.Controls.Add(this.tbUserId);
            this.gbUserInformation.Controls.Add(this.label9);
            this.gbUserInformation.Controls.Add(this.tbVoiceMailPassword);
            this.gbUserInformation.Controls.Add(this.label8);
            this.gbUserInformation.Location = new System.Drawing.Point(16, 144);
            this.gbUserInformation.Name = "gbUserInformation";
            this.gbUserInformation.Size = new System.Drawing.Size(312, 184);
            this.gbUserInformation.TabIndex = 1;
            this.gbUserInformation.TabStop = false;
            this.gbUserInformation.Text = "User Information";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(152, 96);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(136, 21);
            this.tbDescription.TabIndex = 3;
            this.tbDescription.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 63;
            this.label2.Text = "Description";
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(152, 72);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(136, 21);
            this.tbUserName.TabIndex = 2;
            this.tbUserName.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 16);
            this.label5.TabIndex = 61;
            this.label5.Text = "User Name";
            // 
            // tbUserPassword
            // 
            this.tbUserPassword.Location = new System.Drawing.Point(152, 48);
            this.tbUserPassword.Name = "tbUserPassword";
            this.tbUserPassword.PasswordChar = '*';
            this.tbUserPassword.Size = new System.Drawing.Size(104, 21);
            this.tbUserPassword.TabIndex = 1;
            this.tbUserPassword.Text = "";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 16);
            this.label7.TabIndex = 51;
            this.label7.Text = "User Password";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 16);
            this.label6.TabIndex = 49;
            this.label6.Text = "User ID";
            // 
            // tbUserId
            // 
            this.tbUserId.Location = new System.Drawing.Point(152, 24);
            this.tbUserId.Name = "tbUserId";
            this.tbUserId.Size = new System.Drawing.Size(104, 21);
            this.tbUserId.TabIndex = 0;
            this.tbUserId.Text = "";
            this.tbUserId.Leave += new System.EventHandler(this.tbUserId_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(152, 152);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(107, 17);
            this.label9.TabIndex = 55;
            this.label9.Text = "(4 Digits Number)";
            // 
            // tbVoiceMailPassword
            // 
            this.tbVoiceMailPassword.Location = new System.Drawing.Point(152, 128);
            this.tbVoiceMailPassword.MaxLength = 4;
            this.tbVoiceMailPassword.Name = "tbVoiceMailPassword";
            this.tbVoiceMailPassword.PasswordChar = '*';
            this.tbVoiceMailPassword.Size = new System.Drawing.Size(104, 21);
            this.tbVoiceMailPassword.TabIndex = 4;
            this.tbVoiceMailPassword.Text = "";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 136);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 16);
            this.label8.TabIndex = 53;
            this.label8.Text = "Unified Message Password";
            // 
            // gbDeviceInformation
            // 
            this.gbDeviceInformation.Controls.Add(this.label1);
            this.gbDeviceInformation.Controls.Add(this.cbModelName);
            this.gbDeviceInformation.Controls.Add(this.m_lbModel);
            this.gbDeviceInformation.Controls.Add(this.tbDeviceName);
            this.gbDeviceInformation.Controls.Add(this.lbDevicePool);
            this.gbDeviceInformation.Controls.Add(this.cbDevicePool);
            this.gbDeviceInformation.Location = new System.Drawing.Point(16, 16);
            this.gbDeviceInformation.Name = "gbDeviceInformation";
            this.gbDeviceInformation.Size = new System.Drawing.Size(312, 120);
            this.gbDeviceInformation.TabIndex = 0;
            this.gbDeviceInformation.TabStop = false;
            this.gbDeviceInformation.Text = "Device Information";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "Device Name";
            // 
            // cbModelName
            // 
            this.cbModelName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModelName.Location = new System.Drawing.Point(152, 80);
            this.cbModelName.Name = "cbModelName";
            this.cbModelName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbModelName.Size = new System.Drawing.Size(136, 20);
            this.cbModelName.TabIndex = 2;
            // 
            // m_lbModel
            // 
            this.m_lbModel.Location = new System.Drawing.Point(16, 88);
            this.m_lbModel.Name = "m_lbModel";
            this.m_lbModel.Size = new System.Drawing.Size(80, 24);
            this.m_lbModel.TabIndex = 36;
            this.m_lbModel.Text = "Model Name";
            // 
            // tbDeviceName
            // 
            this.tbDeviceName.Location = new System.Drawing.Point(152, 32);
            this.tbDeviceName.Name = "tbDeviceName";
            this.tbDeviceName.Size = new System.Drawing.Size(136, 21);
            this.tbDeviceName.TabIndex = 0;
            this.tbDeviceName.Text = "";
            // 
            // lbDevicePool
            // 
            this.lbDevicePool.AutoSize = true;
            this.lbDevicePool.Location = new System.Drawing.Point(16, 64);
            this.lbDevicePool.Name = "lbDevicePool";
            this.lbDevicePool.Size = new System.Drawing.Size(73, 17);
            this.lbDevicePool.TabIndex = 78;
            this.lbDevicePool.Text = "Device Pool";
            // 
            // cbDevicePool
            // 
            this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevicePool.Location = new System.Drawing.Point(152, 56);
            this.cbDevicePool.Name = "cbDevicePool";
            this.cbDevicePool.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDevicePool.Size = new System.Drawing.Size(136, 20);
            this.cbDevicePool.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(632, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 17);
            this.label4.TabIndex = 44;
            this.label4.Text = "ex) 0002.a4ff.feff";
            // 
            // tbMacAddress
            // 
            this.tbMacAddress.Location = new System.Drawing.Point(496, 16);
            this.tbMacAddress.MaxLength = 14;
            this.tbMacAddress.Name = "tbMacAddress";
            this.tbMacAddress.Size = new System.Drawing.Size(128, 21);
            this.tbMacAddress.TabIndex = 10;
            this.tbMacAddress.Text = "";
            // 
            // lbMacAddress
            // 
            this.lbMacAddress.Location = new System.Drawing.Point(376, 22);
            this.lbMacAddress.Name = "lbMacAddress";
            this.lbMacAddress.Size = new System.Drawing.Size(128, 24);
            this.lbMacAddress.TabIndex = 43;
            this.lbMacAddress.Text = "MAC Address";
            // 
            // gbCallForwarding
            // 
            this.gbCallForwarding.Controls.Add(this.ckForwardTypeNoAnswer);
            this.gbCallForwarding.Controls.Add(this.ckForwardTypeBusy);
            this.gbCallForwarding.Controls.Add(this.ckForwardTypeAll);
            this.gbCallForwarding.Controls.Add(this.ckUnconditionalVoiceMail);
            this.gbCallForwarding.Controls.Add(this.tbNoAnswer);
            this.gbCallForwarding.Controls.Add(this.tbBusy);
            this.gbCallForwarding.Controls.Add(this.tbUnconditional);
            this.gbCallForwarding.Controls.Add(this.label12);
            this.gbCallForwarding.Location = new System.Drawing.Point(368, 248);
            this.gbCallForwarding.Name = "gbCallForwarding";
            this.gbCallForwarding.Size = new System.Drawing.Size(256, 136);
            this.gbCallForwarding.TabIndex = 17;
            this.gbCallForwarding.TabStop = false;
            this.gbCallForwarding.Text = "Call Forwarding";
            // 
            // ckForwardTypeNoAnswer
            // 
            this.ckForwardTypeNoAnswer.Location = new System.Drawing.Point(24, 80);
            this.ckForwardTypeNoAnswer.Name = "ckForwardTypeNoAnswer";
            this.ckForwardTypeNoAnswer.TabIndex = 5;
            this.ckForwardTypeNoAnswer.Text = "No Answer";
            // 
            // ckForwardTypeBusy
            // 
            this.ckForwardTypeBusy.Location = new System.Drawing.Point(24, 56);
            this.ckForwardTypeBusy.Name = "ckForwardTypeBusy";
            this.ckForwardTypeBusy.TabIndex = 3;
            this.ckForwardTypeBusy.Text = "Busy";
            // 
            // ckForwardTypeAll
            // 
            this.ckForwardTypeAll.Location = new System.Drawing.Point(24, 32);
            this.ckForwardTypeAll.Name = "ckForwardTypeAll";
            this.ckForwardTypeAll.TabIndex = 1;
            this.ckForwardTypeAll.Text = "Unconditional";
            // 
            // ckUnconditionalVoiceMail
            // 
            this.ckUnconditionalVoiceMail.Location = new System.Drawing.Point(24, 104);
            this.ckUnconditionalVoiceMail.Name = "ckUnconditionalVoiceMail";
            this.ckUnconditionalVoiceMail.Size = new System.Drawing.Size(192, 24);
            this.ckUnconditionalVoiceMail.TabIndex = 7;
            this.ckUnconditionalVoiceMail.Text = "Unconditional to Unified Message";
            // 
            // tbNoAnswer
            // 
            this.tbNoAnswer.Location = new System.Drawing.Point(144, 80);
            this.tbNoAnswer.Name = "tbNoAnswer";
            this.tbNoAnswer.Size = new System.Drawing.Size(88, 21);
            this.tbNoAnswer.TabIndex = 6;
            this.tbNoAnswer.Text = "";
            // 
            // tbBusy
            // 
            this.tbBusy.Location = new System.Drawing.Point(144, 56);
            this.tbBusy.Name = "tbBusy";
            this.tbBusy.Size = new System.Drawing.Size(88, 21);
            this.tbBusy.TabIndex = 4;
            this.tbBusy.Text = "";
            // 
            // tbUnconditional
            // 
            this.tbUnconditional.Location = new System.Drawing.Point(144, 32);
            this.tbUnconditional.Name = "tbUnconditional";
            this.tbUnconditional.Size = new System.Drawing.Size(88, 21);
            this.tbUnconditional.TabIndex = 2;
            this.tbUnconditional.Text = "";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(130, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(116, 17);
            this.label12.TabIndex = 10;
            this.label12.Text = "Forward to Number";
            // 
            // ckUseCallWaiting
            // 
            this.ckUseCallWaiting.Location = new System.Drawing.Point(640, 368);
            this.ckUseCallWaiting.Name = "ckUseCallWaiting";
            this.ckUseCallWaiting.Size = new System.Drawing.Size(128, 24);
            this.ckUseCallWaiting.TabIndex = 31;
            this.ckUseCallWaiting.Text = "Use Call Waiting";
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
            // cbCallingNumber
            // 
            this.cbCallingNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallingNumber.Location = new System.Drawing.Point(128, 48);
            this.cbCallingNumber.Name = "cbCallingNumber";
            this.cbCallingNumber.Size = new System.Drawing.Size(168, 20);
            this.cbCallingNumber.TabIndex = 17;
            // 
            // cbCalledNumber
            // 
            this.cbCalledNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCalledNumber.Location = new System.Drawing.Point(128, 24);
            this.cbCalledNumber.Name = "cbCalledNumber";
            this.cbCalledNumber.Size = new System.Drawing.Size(168, 20);
            this.cbCalledNumber.TabIndex = 16;
            // 
            // cbLocation
            // 
            this.cbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLocation.Location = new System.Drawing.Point(496, 40);
            this.cbLocation.Name = "cbLocation";
            this.cbLocation.Size = new System.Drawing.Size(128, 20);
            this.cbLocation.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(376, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 17);
            this.label3.TabIndex = 78;
            this.label3.Text = "Location";
            // 
            // cbCallPriority
            // 
            this.cbCallPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallPriority.Location = new System.Drawing.Point(792, 304);
            this.cbCallPriority.Name = "cbCallPriority";
            this.cbCallPriority.Size = new System.Drawing.Size(88, 20);
            this.cbCallPriority.TabIndex = 22;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(640, 307);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(70, 17);
            this.label11.TabIndex = 80;
            this.label11.Text = "Call Priority";
            // 
            // ckEmergency
            // 
            this.ckEmergency.Location = new System.Drawing.Point(640, 344);
            this.ckEmergency.Name = "ckEmergency";
            this.ckEmergency.Size = new System.Drawing.Size(96, 24);
            this.ckEmergency.TabIndex = 30;
            this.ckEmergency.Text = "Emergency";
            // 
            // TerminalPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(896, 493);
            this.Controls.Add(this.pnlCenter);
            this.Controls.Add(this.pnlBottom);
            this.Name = "TerminalPropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enduser Terminal Properties";
            this.pnlBottom.ResumeLayout(false);
            this.pnlCenter.ResumeLayout(false);
            this.gbNumberInformation.ResumeLayout(false);
            this.gbUserInformation.ResumeLayout(false);
            this.gbDeviceInformation.ResumeLayout(false);
            this.gbCallForwarding.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #region location
        /// <summary>
        /// Fills cbLocation with N/A followed by every apocLocation entry under PATH_LOCATIONS,
        /// using apatTag as the id and cn as the text.
        /// </summary>
        private void LoadLocation()
        {
            cbLocation.Items.Clear();
            // Entry 0, "N/A" with id 0, means no location. On save, id 0 leaves apatLocationId out
            // when adding and deletes it when modifying.
            cbLocation.Items.Add(new ListObject(0, "N/A"));

            ArrayList results = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocLocation)", Common.PATH_LOCATIONS);
            for (int i = 0; i < results.Count; i++)
            {
                CLdapEntry entry = (CLdapEntry)results[i];
                string id = ((CAttribute)entry.Attributes["apatTag"]).Value;
                string name = ((CAttribute)entry.Attributes["cn"]).Value;
                // apatTag must parse as an int. A non-numeric tag throws and stops the dialog from
                // loading.
                ListObject lo = new ListObject(int.Parse(id), name, entry);
                cbLocation.Items.Add(lo);
            }
            // With N/A selected first, an add with no choice writes no location, and an edit whose
            // stored id is not found also shows N/A.
            cbLocation.SelectedIndex = 0;

        }
        #endregion

        #region call priority
        /// <summary>
        /// Called once from the add constructor. Edit mode then replaces the default index with
        /// cmatCallPriority parsed as an int, which must lie between 0 and 7, or setting
        /// SelectedIndex throws.
        /// </summary>
        private void InitCallPriority()
        {
            cbCallPriority.Items.Clear();
            // Priorities 0 to 7 are added in order, so the selected index is the priority itself.
            // It is saved and read back as the index, and the default is 4.
            for (int i = 0; i < 8; i++)
            {
                cbCallPriority.Items.Add(i.ToString());
            }
            cbCallPriority.SelectedIndex = 4;
        }
        #endregion

        #region CID Show type
        /// <summary>
        /// Three fixed entries in the order Default, Allowed, Restricted. Default at index 0 is
        /// what a new terminal gets, and it is what an edited terminal keeps when its stored value
        /// matches none of them.
        /// </summary>
        private void InitCIDShowType()
        {
            cbPresentation.Items.Clear();
            // The list key is the AccessType value as a string. It is written to cmatCIDShowT and
            // matched against it on load.
            cbPresentation.Items.Add(new ListObject(((int)AccessType.Default).ToString(), "Default"));
            cbPresentation.Items.Add(new ListObject(((int)AccessType.Display).ToString(), "Allowed"));
            cbPresentation.Items.Add(new ListObject(((int)AccessType.Restriction).ToString(), "Restricted"));
            cbPresentation.SelectedIndex = 0;
        }
        #endregion

        /// <summary>
        /// Both queries search PATH_DEVICE_MODEL. Each item keeps its CLdapEntry, so the save can
        /// read apatModelT from the chosen item and write its DN as apatModel.
        /// </summary>
        private void LoadModelInfoList()
		{
			try
			{
				cbModelName.Items.Clear();

				// Models are loaded in two queries: types 3 and 4 first, then 7 and 8. The
				// ListObject id is the index within its own query, so ids repeat across the
				// groups. Saved models are matched by DN, not by id.
				string   sQuery = "(&(objectClass=apocModel)(|(apatModelT=3)(apatModelT=4)))";
				ArrayList arModels = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sQuery, Common.PATH_DEVICE_MODEL);
				for(int i=0; i<arModels.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry) arModels[i];
					string sModelName = ((CAttribute)entry.Attributes["cn"]).Value;
					// cn becomes the item's display name. The entry goes with it, so the edit load
					// can compare the stored apatModel against entry.getDn().
					ListObject lo    = new ListObject((int)i, sModelName, entry);
					cbModelName.Items.Add(lo);
				}

				sQuery = "(&(objectClass=apocModel)(|(apatModelT=7)(apatModelT=8)))";
				arModels = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sQuery, Common.PATH_DEVICE_MODEL);
				for(int i=0; i<arModels.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry) arModels[i];
					string sModelName = ((CAttribute)entry.Attributes["cn"]).Value;
					ListObject lo    = new ListObject((int)i, sModelName, entry);
					cbModelName.Items.Add(lo);
				}
			}
			catch(Exception ex)
			{
				// Failures pass up to the add constructor, which logs them and throws again.
				throw ex;
			}
		}

		/// <summary>
		/// Switches between showing only the left-hand column and showing the full layout. Controls
		/// placed at x 368 and beyond, such as the auto-registration panel, fall outside the
		/// collapsed width of 352.
		/// </summary>
		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			// The Tag holds the dialog state: 1 is collapsed at width 352 and 2 is expanded at
			// width 904. The constructor starts it at 1.
			if(btnOptions.Tag.Equals(1))
			{
				btnOptions.Tag = 2;
				btnOptions.Text = "Options <<";
				// At 904, the rightmost controls fit: tbCID starts at x 792 and is 88 wide, so it
				// ends at 880.
				this.Width = 904;
			}
			else
			{
				btnOptions.Tag = 1;
				btnOptions.Text = "Options >>";
				this.Width = 352;
			}
		}

		/// <summary>
		/// Escapes the characters that have meaning in an LDAP search filter as \ followed by two
		/// hex digits. For example, "a*b(" becomes "a\2ab\28". This stops a typed id from changing
		/// the filter.
		/// </summary>
		private static string EscapeLdapFilterValue(string sValue)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(char c in sValue)
			{
				switch(c)
				{
					case '\\': sb.Append("\\5c"); break;
					case '*':  sb.Append("\\2a"); break;
					case '(':  sb.Append("\\28"); break;
					case ')':  sb.Append("\\29"); break;
					// NUL is escaped as \00 like the other filter metacharacters. Every other
					// character, including non-ASCII ones, is copied as it is.
					case '\0': sb.Append("\\00"); break;
					default:   sb.Append(c);      break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// The directory is searched only when the id differs from the last id looked up, so
		/// leaving the field again without editing it does nothing.
		/// </summary>
		private void tbUserId_Leave(object sender, System.EventArgs e)
		{
			// Edit mode disables tbUserId, so the field cannot take focus there, and this lookup
			// happens while adding.
			if(m_sBeforeChangedUserId.CompareTo(tbUserId.Text) != 0)
			{
				// Updated before the search runs, so a failed search is not retried when the field
				// is left again without another edit.
				m_sBeforeChangedUserId = tbUserId.Text;
				try
				{
					// The trimmed id is used for the search, but the untrimmed text is what gets
					// saved.
					string sQuery = "(&(objectClass=cmocUser)(cn=" + EscapeLdapFilterValue(tbUserId.Text.Trim()) + "))";
					ArrayList arResult = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sQuery, Common.PATH_USERS);
					// Only the first match is used. If an existing user is found, m_bIsUserDefine
					// makes the add path update that user instead of creating a new one.
					if(arResult.Count > 0)
					{
						CLdapEntry result   = (CLdapEntry) arResult[0];

						// The found user's password and name overwrite what was typed. Description
						// and PIN are replaced only when the entry has them, so otherwise the
						// typed values remain.
						tbUserPassword.Text       = ((CAttribute)result.Attributes["userPassword"]).Value;
						tbUserName.Text           = ((CAttribute)result.Attributes["sn"]).Value;
						if(result.Attributes.ContainsKey("description"))
						{
							tbDescription.Text = ((CAttribute)result.Attributes["description"]).Value;
						}
						if(result.Attributes.ContainsKey("cmatPin"))
						{
							tbVoiceMailPassword.Text  = ((CAttribute)result.Attributes["cmatPin"]).Value;
						}

						m_oSearchUpAddrId.Clear();
						m_oSearchUpAddrString.Clear();
						if(result.Attributes.ContainsKey("cmatAddressId"))
						{
							m_oSearchUpAddrId         = ((CAttribute)result.Attributes["cmatAddressId"]).getValues();
						}
						if(result.Attributes.ContainsKey("cmatAddressString"))
						{
							m_oSearchUpAddrString     = ((CAttribute)result.Attributes["cmatAddressString"]).getValues();
						}

						tbPhoneNumber.Focus();

						m_bIsUserDefine           = true;
						m_sSearchUserDn               = result.getDn();
					}
					else
					{
						// With no match, a new user entry will be created on save, and any address
						// lists from a previous lookup are dropped.
						m_bIsUserDefine           = false;
						m_sSearchUserDn               = "";
						m_oSearchUpAddrId.Clear();
						m_oSearchUpAddrString.Clear();
					}
				}
				catch(Exception ex)
				{
					Debug.println(ex.ToString());
					// On a directory error, m_bIsUserDefine, m_sSearchUserDn and the address lists
					// keep their values from the previous lookup, and focus goes to the password
					// field.
					tbUserPassword.Focus();
				}
			}
		}

		private void tbPhoneNumber_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Checks run in a fixed order: the first failing field gets the message and the focus, and
		/// the method returns false. The rest are not checked.
		/// </summary>
		private bool IsValidate()
		{
			AddressResult arResult = AddressResult.arNotDuplicate;
			// The duplicate lookup runs only for a new terminal or a changed number. Otherwise
			// arResult stays arNotDuplicate and none of the duplicate checks below can fire.
			if(m_oContentType == ContentType.ctAdd || (m_oContentType == ContentType.ctModify && m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0))
			{
				// The lookup runs before any field check, so the directory is queried even when
				// the number or the device name is still empty.
				arResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbPhoneNumber.Text, "");
			}

			if(tbDeviceName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to device name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbDeviceName.Focus();
				return false;
			}
			else if(cbModelName.SelectedIndex == -1)
			{
				MessageBox.Show(this, "Please select to model name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cbModelName.Focus();
				return false;
			}
			else if(tbUserName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to user name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbUserName.Focus();
				return false;
			}
			else if(tbUserId.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to user id.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbUserId.Focus();
				return false;
			}
			else if(tbUserPassword.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to user password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbUserPassword.Focus();
				return false;
			}
			else if(tbVoiceMailPassword.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to unified message password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbVoiceMailPassword.Focus();
				return false;
			}
			else if(tbPhoneNumber.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to phone number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbPhoneNumber.Focus();
				return false;
			}
			else if(!Regex.IsMatch(tbVoiceMailPassword.Text, @"^\d{4}$"))
			{
				MessageBox.Show(this, "Please enter to unified message password.(4 digits number)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbVoiceMailPassword.Focus();
				return false;
			}
			else if(Common.IsSpecificChar(tbUserId.Text))
			{
				MessageBox.Show(this, "User Id can't contain specific character.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbUserId.Focus();
				return false;
			}
			else if(Common.IsSpecificChar(tbUserName.Text))
			{
				MessageBox.Show(this, "User name can't contain specific character.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbUserName.Focus();
				return false;
			}
			else if(!Common.IsPatternChar(1, tbPhoneNumber.Text))
			{
				tbPhoneNumber.Focus();
				MessageBox.Show(this, "Pattern Format Error! (" + tbPhoneNumber.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(!m_oAutoRegistration.AutoRegistration && Common.IsValidIPAddress(m_oAutoRegistration.Host) == 0)
			{
				// Manual registration needs a host for which Common.IsValidIPAddress returns
				// nonzero. The save then uses its result of 4 or 6 to choose how cmatIp is
				// written. Focus is not moved for this message or the port message.
				MessageBox.Show(this, "Invalid IP address.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(!Common.IsNumeric(tbVoiceMailPassword.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a unified message password!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbVoiceMailPassword.Focus();
				return false;
			}
			else if(!m_oAutoRegistration.AutoRegistration && !Common.IsNumeric(m_oAutoRegistration.SignalingPort))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(m_oContentType == ContentType.ctAdd && arResult == AddressResult.arDuplicateInPartition)
			{
				tbPhoneNumber.Focus();
				// In add mode, a number that is already used inside the partition stops the save
				// outright.
				MessageBox.Show(this, "Already registered phone number (" + tbPhoneNumber.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else
			{
				// A number used only in another partition is accepted after a Yes, or without
				// asking when Common.DISPLAY_WARNING_ADDRESS_DUPLICATE is false.
				if(m_oContentType == ContentType.ctAdd && arResult == AddressResult.arDuplicate)
				{
					if(Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
					{
						tbPhoneNumber.Focus();
						if(MessageBox.Show(this, "Already registered phone number (" + tbPhoneNumber.Text + ") in other partition.\r\nDo you want to add phone number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							return false;
						}
					}
				}
				// Modify mode applies the same two rules, but only to a changed number. Keeping
				// the loaded number never reaches either duplicate message.
				if(m_oContentType == ContentType.ctModify && m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0 && arResult == AddressResult.arDuplicateInPartition)
				{
					tbPhoneNumber.Focus();
					MessageBox.Show(this, "Already registered phone number (" + tbPhoneNumber.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				if(m_oContentType == ContentType.ctModify && m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0 && arResult == AddressResult.arDuplicate)
				{
					if(Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
					{
						if(MessageBox.Show(this, "Already registered phone number (" + tbPhoneNumber.Text + ") in other partition.\r\nDo you want to add phone number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							tbPhoneNumber.Focus();
							return false;
						}
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Validates first, then builds the terminal, device, address and user tables and writes
		/// them in add or modify order. It updates the list row, and finally updates the counters
		/// and the address branch's last-modified mark. Any exception shows an error, calls
		/// TimeoutRestart and leaves the dialog open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(IsValidate())
			{
				try
				{
					// When no control changed, the dialog closes without touching the directory or
					// the counters.
					if(!Common.isChangedControl(this))
					{
						Close();
						return;
					}

					// Numbers reserved for new entries. Those a mode does not need stay empty; for
					// example, the device and terminal numbers stay empty in modify mode.
					string sArgDeviceNum     = "";
					string sArgTerminalNum   = "";
					string sArgAddressNum    = "";
                    OrganizationEntryCounter oTerminalCounter = null;
                    OrganizationEntryCounter oAddressCounter  = null;


					if(m_oContentType == ContentType.ctAdd)
					{
						oTerminalCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES);
						// New ids are the counters' current maximum plus one. With MaxId 41 and
						// TerminalMaxId 17, the device gets apatTag 42 and the terminal gets
						// cmatTag 18.
						sArgDeviceNum   = (oTerminalCounter.MaxId + 1).ToString();
						sArgTerminalNum = (oTerminalCounter.TerminalMaxId + 1).ToString();
						// Writes the reserved terminal id back into the counter object.
						// oTerminalCounter.UpdateCountInfo() after the entries are created depends
						// on this value.
						oTerminalCounter.TerminalMaxId  = System.Convert.ToInt32(sArgTerminalNum);
					}

					oAddressCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES);
					// An address id is reserved even when modifying. It is used only if the phone
					// number changed, because in that case a new address entry replaces the old
					// one.
					sArgAddressNum  = (oAddressCounter.MaxId + 1).ToString();

					// The user counter is created in both modes and updated at the end, even when
					// no user entry was created.
					OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fUser, OperationMode.omAdd, Common.PATH_USERS);

					// One attribute table per directory entry: htTerminal, htDevice, htPhoneNumber
					// and htUser are filled below. They are then either used to create entries or
					// passed to setPropertyMultiValue.
					Hashtable htTerminal			= new Hashtable();
					Hashtable htDevice				= new Hashtable();
					Hashtable htPhoneNumber			= new Hashtable();
					Hashtable htUser				= new Hashtable();
					ArrayList alCmTerminalType     = new ArrayList();
					ArrayList alAddressId          = new ArrayList();
					ArrayList alAddrString         = new ArrayList();
					ArrayList alTerminalOwnerName  = new ArrayList();
					ArrayList alRegistrationType   = new ArrayList();
					ArrayList alProtocolType       = new ArrayList();
					ArrayList alCmHost             = new ArrayList();
					ArrayList alCmPort             = new ArrayList();
					ArrayList alSignalingProtocol  = new ArrayList();
					ArrayList alUserId             = new ArrayList();
					ArrayList alPassword           = new ArrayList();
					ArrayList alMacAddress         = new ArrayList();

					//---------------------------------------------------
					// Get Model Name info.
					ListObject oListObject = (ListObject) cbModelName.SelectedItem;
					// The chosen model entry must carry a numeric apatModelT, or the save throws
					// into the catch below.
					int nModelId = int.Parse(((CAttribute)oListObject.Entry.Attributes["apatModelT"]).Value);

					// Maps the model type to the terminal type stored in cmatTerminalT: 4 becomes
					// 5, 8 becomes 12, 7 becomes 11, and everything else becomes 3.
					if(nModelId == 4)
					{
						alCmTerminalType.Add(5);
					}
					else if(nModelId == 8)
					{
						alCmTerminalType.Add(12);
					}
					else if(nModelId == 7)
					{
						alCmTerminalType.Add(11);
					}
					else
					{
						// Any model type other than 4, 8 or 7 is treated as type 3. The device's
						// apatModelT and the list icon are then written from 3, not from the
						// model's own value.
						nModelId = 3;
						alCmTerminalType.Add(3);
					}

					//---------------------------------------------------
					// 1. Address
					alAddrString.Add(tbPhoneNumber.Text);
					
					// In add mode, the address always takes the newly reserved id. For example, an
					// address counter MaxId of 99 gives id 100.
					if(m_oContentType == ContentType.ctAdd)
					{
						alAddressId.Add(sArgAddressNum);
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						// An unchanged number keeps the existing address entry's id. A changed
						// number takes the newly reserved id, and the old entry is deleted further
						// down.
						if(m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0)
						{
							alAddressId.Add(sArgAddressNum);
						}
						else
						{
							alAddressId.Add(m_sOldAddressId);
						}
					}
					
					//---------------------------------------------------
					// 2. Terminal
					alTerminalOwnerName.Add(tbDeviceName.Text);

					// Manual registration (1) records the protocol, host and port. Auto
					// registration (2) records only the type, so host and port attributes are left
					// as they are on the terminal.
					if(!m_oAutoRegistration.AutoRegistration)
					{
						alRegistrationType.Add(1);
						alProtocolType.Add(m_oAutoRegistration.IPVersion.ToString());
						alCmHost.Add(m_oAutoRegistration.Host);
						alCmPort.Add(m_oAutoRegistration.SignalingPort);
					}
					else
					{
						alRegistrationType.Add(2);
					}

					// The signaling protocol type is written as 1 on every save.
					alSignalingProtocol.Add(1);

					// uid and password go to the terminal only when isUpdateAttribute allows. The
					// same alUserId and alPassword lists are reused later for the address's
					// cmatuid and the user's cn and userPassword.
					if(Common.isUpdateAttribute(m_oContentType, tbUserId))
					{
						alUserId.Add(tbUserId.Text);
					}
					if(Common.isUpdateAttribute(m_oContentType, tbUserPassword))
					{
						alPassword.Add(tbUserPassword.Text);
					}
					if(tbMacAddress.Text.Length > 0)
						alMacAddress.Add(tbMacAddress.Text);

					
					//---------------------------------------------------
					htTerminal.Add("apatModelName", new CAttribute("apatModelName", cbModelName.Text, false));
					htTerminal.Add("cmatTerminalT", new CAttribute("cmatTerminalT", alCmTerminalType, true));

					if(alAddrString.Count > 0)
						htTerminal.Add("cmatAddressString", new CAttribute("cmatAddressString", alAddrString, false));

					if(alAddressId.Count > 0)
						htTerminal.Add("cmatAddressId", new CAttribute("cmatAddressId", alAddressId, false));

					htTerminal.Add("cmatOwnerName", new CAttribute("cmatOwnerName", alTerminalOwnerName, false));
					htTerminal.Add("cmatRegT", new CAttribute("cmatRegT", alRegistrationType, false));
					if(!m_oAutoRegistration.AutoRegistration)
					{
						htTerminal.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", alProtocolType, false));
						
						// IsValidate checked only that this result is nonzero. Here, 4 stores the
						// host as typed, 6 stores the expanded IPv6 form, and any other value
						// writes no cmatIp.
						int nIpVersion = Common.IsValidIPAddress(m_oAutoRegistration.Host);
						if(nIpVersion == 4)
						{
							htTerminal.Add("cmatIp", new CAttribute("cmatIp", m_oAutoRegistration.Host, false));
						}
						else if(nIpVersion == 6)
						{
							htTerminal.Add("cmatIp", new CAttribute("cmatIp", Common.expandIpv6Addr(m_oAutoRegistration.Host), false));
						}

						htTerminal.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", alCmHost, false));
						htTerminal.Add("cmatSipPort", new CAttribute("cmatSipPort", alCmPort, false));
					}
					htTerminal.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", alSignalingProtocol, false));
					if(alUserId.Count > 0)
						htTerminal.Add("uid", new CAttribute("uid", alUserId, false));
					if(alPassword.Count > 0)
						htTerminal.Add("userPassword", new CAttribute("userPassword", alPassword, false));
					// An empty MAC deletes cmatMac when editing, and is simply left out when
					// adding.
					if(alMacAddress.Count > 0)
					{
						htTerminal.Add("cmatMac", new CAttribute("cmatMac", alMacAddress, false));
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						htTerminal.Add("cmatMac", new CAttribute("cmatMac", LdapModificationType.amtDelete));
					}

					if(m_oContentType == ContentType.ctAdd)
					{
						ArrayList alTerminalTag = new ArrayList();
						alTerminalTag.Add(sArgTerminalNum);
						htTerminal.Add("cmatTag", new CAttribute("cmatTag", alTerminalTag, true));
					}

					// "N/A" and empty both mean no network domain, and the attribute is left out.
					if(m_oAutoRegistration.NetworkDomain.CompareTo("N/A") != 0 && m_oAutoRegistration.NetworkDomain.Length > 0)
					{
						htTerminal.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", m_oAutoRegistration.NetworkDomain, false));
					}

					// Written as TRUE or FALSE on every save. The load treats anything other than
					// TRUE, ignoring case and spaces, as off.
					string sIsUseRtpProxy = "";					
					if(ckRtpProxyRequired.Checked)
					{
						sIsUseRtpProxy = "TRUE";
					}
					else
					{
						sIsUseRtpProxy = "FALSE";
					}
					htTerminal.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", sIsUseRtpProxy, false));
					htTerminal.Add("cmatBellSet", new CAttribute("cmatBellSet", m_oDistinctiveRing.BellString, false));

                    // Device Pool Id
                    ListObject loDevicePool = (ListObject)cbDevicePool.SelectedItem;
                    // The pool id is written to the terminal on every save when a pool is
                    // selected. It is also written to the device below when isUpdateAttribute
                    // allows.
                    if(loDevicePool != null)
                    {
                        htTerminal.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", loDevicePool.GetId().ToString(), false));
                    }

                    // Location Id
                    ListObject loLocation = (ListObject)cbLocation.SelectedItem;
                    if (loLocation != null)
                    {
                        // Id 0 is the "N/A" entry.
                        if (loLocation.GetId() > 0)
                        {
                            htTerminal.Add("apatLocationId", new CAttribute("apatLocationId", loLocation.GetId().ToString(), false));
                        }
                        else if (m_oContentType == ContentType.ctModify)
                        {
                            htTerminal.Add("apatLocationId", new CAttribute("apatLocationId", LdapModificationType.amtDelete));
                        }
                    }
				
					if(m_oContentType == ContentType.ctAdd)
					{
						// In add mode the owner DN is built ahead of time from the reserved device
						// number, matching the apatTag the device entry is created with.
						htTerminal.Add("cmatOwner", new CAttribute("cmatOwner", "apatTag=" + sArgDeviceNum + "," + Common.PATH_DEVICES, false));
					}

					//-------------------------------------------------------------------------
					ArrayList alDeviceType			= new ArrayList();
					ArrayList alDeviceModelName		= new ArrayList();
					ArrayList alDeviceName			= new ArrayList();
					ArrayList alTerminalRef			= new ArrayList();

					alDeviceType.Add(nModelId.ToString());
					// apatModel holds the model's DN, which the edit constructor later compares
					// against each model entry to reselect it.
					alDeviceModelName.Add(oListObject.Entry.getDn());
					alDeviceName.Add(tbDeviceName.Text);
					if(m_oContentType == ContentType.ctAdd)
					{
						// In add mode the terminal DN is built from the reserved terminal number,
						// for example cmatTag=18 followed by PATH_TERMINAL, which matches the
						// entry created later.
						alTerminalRef.Add("cmatTag=" + sArgTerminalNum + "," + Common.PATH_TERMINAL);
					}
					else
					{
						alTerminalRef.Add(m_sTerminalDn);
					}

					//----------------------------------------
					if(Common.isUpdateAttribute(m_oContentType, m_oAutoRegistration.m_tbSigPort))
					{
						if(!m_oAutoRegistration.AutoRegistration)
						{
							// apatSigPort reuses alCmPort, which holds a value only in manual
							// mode, so the registration test is repeated here.
							htDevice.Add("apatSigPort", new CAttribute("apatSigPort", alCmPort, false));
						}
					}
					if(Common.isUpdateAttribute(m_oContentType, cbModelName))
					{
						htDevice.Add("apatModelT",    new CAttribute("apatModelT", alDeviceType, false));
						htDevice.Add("apatModel",     new CAttribute("apatModel", alDeviceModelName, false));
					}
					if(Common.isUpdateAttribute(m_oContentType, m_oAutoRegistration.ckAutoRegistration))
					{
						htDevice.Add("apatRegT",      new CAttribute("apatRegT", alRegistrationType, false));
					}
					if(Common.isUpdateAttribute(m_oContentType, tbDeviceName))
					{
						htDevice.Add("cn", new CAttribute("cn", alDeviceName, false));
					}
					if(alTerminalRef.Count > 0)
					{
						htDevice.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", alTerminalRef, false));
					}
					if(Common.isUpdateAttribute(m_oContentType, cbDevicePool))
					{
                        if (loDevicePool != null)
                            htDevice.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", loDevicePool.GetId().ToString(), false));
                    }
                    if (Common.isUpdateAttribute(m_oContentType, cbLocation))
                    {
                        if (loLocation != null)
                        {
                            if (loLocation.GetId() > 0)
                            {
                                htDevice.Add("apatLocationId", new CAttribute("apatLocationId", loLocation.GetId().ToString(), false));
                            }
                            else if (m_oContentType == ContentType.ctModify)
                            {
                                htDevice.Add("apatLocationId", new CAttribute("apatLocationId", LdapModificationType.amtDelete));
                            }
                        }
                    }
                    if (Common.isUpdateAttribute(m_oContentType, m_oAutoRegistration.m_tbAddress))
					{
						// The host is trimmed for the device's apatIpAddress but written untrimmed
						// to the terminal's cmatUserInputIp.
						if(m_oAutoRegistration.Host.Length > 0)
						{
							htDevice.Add("apatIpAddress", new CAttribute("apatIpAddress", m_oAutoRegistration.Host.Trim(), false));
						}
					}

					if(Common.isUpdateAttribute(m_oContentType, tbPhoneNumber))
					{
						if(tbPhoneNumber.Text.Length > 0)
						{
							htDevice.Add("cmatAddressString", new CAttribute("cmatAddressString", tbPhoneNumber.Text, false));
						}
						if(alAddressId.Count > 0)
						{
							htDevice.Add("cmatAddressId", new CAttribute("cmatAddressId", alAddressId, false));
						}
					}
					
					if(m_oContentType == ContentType.ctAdd)
					{
						htDevice.Add("apatTag", new CAttribute("apatTag", sArgDeviceNum, true));
					}

					//-------------------------------------------------------------------------
					ArrayList alAddressType          = new ArrayList();
					ArrayList alForwards             = new ArrayList();
					ArrayList alSupportCallWaiting   = new ArrayList();
					ArrayList alTerminalId           = new ArrayList();

					// Every address created here has cmatAddressT 5. It is written only when an
					// address entry is created.
					alAddressType.Add(5);
					// The forwards string is rebuilt from the controls on every save, for example
					// "all=FALSE/&busy=TRUE/5000&noanswer=FALSE/&vmail=FALSE".
					alForwards.Add(GetForwardsAttributeString());
					if(ckUseCallWaiting.Checked)
					{
						alSupportCallWaiting.Add("TRUE");
					}
					else
					{
						alSupportCallWaiting.Add("FALSE");
					}

					if(m_oContentType == ContentType.ctAdd)
					{
						alTerminalId.Add(sArgTerminalNum);
					}

					// Read outside the isUpdateAttribute check because the changed-number path in
					// modify mode also uses it.
					ListObject loSelected = (ListObject)cbPresentation.SelectedItem;
					if(Common.isUpdateAttribute(m_oContentType, cbPresentation))
					{	
						if(loSelected != null)
						{
							htPhoneNumber.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", loSelected.GetKey(), false));
						}
					}
					if(Common.isUpdateAttribute(m_oContentType, tbCID))
					{
						// An empty caller ID removes the attribute when modifying. When adding, it
						// is simply not set.
						if(tbCID.Text.Length > 0)
						{
							htPhoneNumber.Add("cmatMyCID", new CAttribute("cmatMyCID", tbCID.Text, false));
						}
						else if(m_oContentType == ContentType.ctModify)
						{
							htPhoneNumber.Add("cmatMyCID", new CAttribute("cmatMyCID", LdapModificationType.amtDelete));
						}
					}
				
					if(m_oContentType == ContentType.ctAdd)
					{
						htPhoneNumber.Add("cmatAddressT", new CAttribute("cmatAddressT", alAddressType, true));
					}
					if(Common.isUpdateAttribute(m_oContentType, tbPhoneNumber))
					{
						htPhoneNumber.Add("cmatAddressString", new CAttribute("cmatAddressString", alAddrString, false));
					}

					// cmatForwards is not gated by isUpdateAttribute, so it is rewritten on every
					// save.
					htPhoneNumber.Add("cmatForwards", new CAttribute("cmatForwards", alForwards, false));
					if(Common.isUpdateAttribute(m_oContentType, tbUserId))
					{
						htPhoneNumber.Add("cmatuid", new CAttribute("cmatuid", alUserId, false));
					}
					if(Common.isUpdateAttribute(m_oContentType, ckUseCallWaiting))
					{
						htPhoneNumber.Add("cmatIsUseCallWaiting", new CAttribute("cmatIsUseCallWaiting", alSupportCallWaiting, false));
					}

					// Filled only in add mode. In modify mode with a changed number,
					// cmatTerminalId is set later from the terminal's parsed RDN.
					if(alTerminalId.Count
						> 0)
					{
						htPhoneNumber.Add("cmatTerminalId", new CAttribute("cmatTerminalId", alTerminalId, false));
					}

					if(m_oContentType == ContentType.ctAdd)
					{
						htPhoneNumber.Add("cmatTag", new CAttribute("cmatTag", sArgAddressNum, true));
						// A new address always points at the user DN built from the typed id. This
						// DN is the same whether the user already existed or is created here.
						htPhoneNumber.Add("apatUserRef", new CAttribute("apatUserRef", "cn=" + tbUserId.Text + "," + Common.PATH_USERS, false));
					}


					if(Common.isUpdateAttribute(m_oContentType, cbCallPriority))
					{
						// The index is saved as the priority because the list holds 0 to 7 in
						// order.
						htPhoneNumber.Add("cmatCallPriority", new CAttribute("cmatCallPriority", cbCallPriority.SelectedIndex.ToString(), false));
					}

					if(Common.isUpdateAttribute(m_oContentType, ckEmergency))
					{
						if(ckEmergency.Checked)
						{
							htPhoneNumber.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "TRUE", false));
						}
						else
						{
							htPhoneNumber.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "FALSE", false));
						}
					}					

					//-------------------------------------------------------------------------
					if(Common.isUpdateAttribute(m_oContentType, tbUserName))
						htUser.Add("sn",                new CAttribute("sn", tbUserName.Text, false));
					if(Common.isUpdateAttribute(m_oContentType, tbUserId))
						htUser.Add("cn",                new CAttribute("cn", alUserId, false));
					if(Common.isUpdateAttribute(m_oContentType, tbUserPassword))
						htUser.Add("userPassword",      new CAttribute("userPassword", alPassword, false));
					if(Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						if(tbDescription.Text.Length > 0)
						{
							htUser.Add("description",      new CAttribute("description", tbDescription.Text, false));
						}
						else if(m_oContentType == ContentType.ctModify)
						{
							htUser.Add("description",      new CAttribute("description", LdapModificationType.amtDelete));
						}
					}
					// The PIN has already passed the four-digit check in IsValidate before it is
					// written here.
					if(Common.isUpdateAttribute(m_oContentType, tbVoiceMailPassword))
						htUser.Add("cmatPin",           new CAttribute("cmatPin", tbVoiceMailPassword.Text, false));

					if(m_oContentType == ContentType.ctAdd)
					{
						htUser.Add("msatStatus",    new CAttribute("msatStatus", "0", true));
					}

					// A user found by tbUserId_Leave already owns addresses. The new address is
					// appended to those lists so the user's existing numbers are kept.
					if(m_oContentType == ContentType.ctAdd && m_bIsUserDefine)
					{
						if(alAddressId.Count > 0)
						{
							// Appends to the list loaded by the lookup. For example, a user owning
							// ids 7 and 9 who gets new id 12 is written back with 7, 9 and 12.
							m_oSearchUpAddrId.Add((string)alAddressId[0]);
							htUser.Add("cmatAddressId",     new CAttribute("cmatAddressId", m_oSearchUpAddrId, false));	
						}
						if(alAddrString.Count > 0)
						{
							m_oSearchUpAddrString.Add((string)alAddrString[0]);
							htUser.Add("cmatAddressString", new CAttribute("cmatAddressString", m_oSearchUpAddrString, false));
						}
					}
					else if(m_oContentType == ContentType.ctAdd)
					{
						// A brand-new user starts with only the new id and the new number.
						if(alAddressId.Count > 0)
							htUser.Add("cmatAddressId",     new CAttribute("cmatAddressId", alAddressId, false));
						if(alAddrString.Count > 0)
							htUser.Add("cmatAddressString", new CAttribute("cmatAddressString", alAddrString, false));
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						// On modify with a new number, the user's address lists swap the old id
						// and string for the new ones. Only the first matching entry of each is
						// removed, so other numbers owned by the same user stay.
						if(m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0)
						{
							// For example, ids 7, 9 and 12 with old id 9 and new id 15 become 7,
							// 12 and 15. The same swap is done on the number list.
							for(int nCnt=0; nCnt<m_oSearchUpAddrId.Count; nCnt++)
							{
								if(m_oSearchUpAddrId[nCnt].ToString().CompareTo(m_sOldAddressId) == 0)
								{
									m_oSearchUpAddrId.RemoveAt(nCnt);
									break;
								}
							}
							for(int nCnt=0; nCnt<m_oSearchUpAddrString.Count; nCnt++)
							{
								if(m_oSearchUpAddrString[nCnt].ToString().CompareTo(m_sOldPhoneNumber) == 0)
								{
									m_oSearchUpAddrString.RemoveAt(nCnt);
									break;
								}
							}


							if(alAddressId.Count > 0)
							{
								m_oSearchUpAddrId.Add((string)alAddressId[0]);
								htUser.Add("cmatAddressId",     new CAttribute("cmatAddressId", m_oSearchUpAddrId, false));	
							}
							if(alAddrString.Count > 0)
							{
								m_oSearchUpAddrString.Add((string)alAddrString[0]);
								htUser.Add("cmatAddressString", new CAttribute("cmatAddressString", m_oSearchUpAddrString, false));
							}

							//
							// Delete old Phone Address
							try
							{
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(m_sAddressDn);
							}
							catch(Exception ex1)
							{
								// A failed delete is only logged. The save carries on, and the
								// user lists it writes still point at the new number.
								Debug.println(ex1.ToString());
							}
						}
					}

					//-------------------------------------------------------------------------
					if(m_oContentType == ContentType.ctAdd)
					{
						((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_TERMINAL, "cmatTag",  sArgTerminalNum, "cmocTerminal",
							htTerminal);

						// The device entry gets two object classes. The returned CLdapEntry
						// supplies the DN for cmatOwner and becomes the data of the new list row.
						string[] saDeviceClass = { "apocDevice", "cmocDevice" };
						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_DEVICES,  "apatTag",  sArgDeviceNum,   saDeviceClass,
							htDevice);			

						try
						{
							Hashtable htModifyPath = new Hashtable();
							// After the device entry exists, its DN is written as cmatOwner on
							// m_sTerminalDn. Any exception from this step is swallowed.
							htModifyPath.Add("cmatOwner", new CAttribute("cmatOwner", oEntry.getDn(), false));
							((DServer)m_oServerNode.DS).Ldap.addProperty(m_sTerminalDn, htModifyPath);
						}
						catch(Exception)
						{
						
						}

						((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PHONE_NUM, "cmatTag",  sArgAddressNum, "cmocAddress",
							htPhoneNumber);

						// An existing user is updated in place; otherwise a user entry is created
						// with the typed id as cn.
						if(m_bIsUserDefine)
						{
							((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sSearchUserDn, htUser);
						}
						else
						{
							string[] saUserClass = { "apocUser", "cmocUser", "msocUser" };
							((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_USERS, "cn", tbUserId.Text,       saUserClass, htUser);
							
						}
						// Called only after the terminal, device, address and user writes have
						// returned, so the reserved terminal number is stored only when creation
						// got this far.
						oTerminalCounter.UpdateCountInfo();

						// The column order must match the terminal list view: name, model, state,
						// host, user id, user name, number, description. The modify branch updates
						// the same eight sub-items by index.
						string[] sa = new string[8];
						sa[0] = tbDeviceName.Text;
						sa[1] = oListObject.ToString();
						sa[2] = Common.GetTerminalStateString(2);
						sa[3] = m_oAutoRegistration.Host;		
						sa[4] = tbUserId.Text;
						sa[5] = tbUserName.Text;
						sa[6] = tbPhoneNumber.Text;
						sa[7] = tbDescription.Text;
						MnmItem oItem = new MnmItem(sa, oEntry);
						// Model type 3 gets image 0. All other types, which after the mapping
						// above means 4, 7 or 8, get image 1.
						if(nModelId == 3)
						{
							oItem.ImageIndex = 0;
						}
						else
						{
							oItem.ImageIndex = 1;
						}				
						m_oFrame.GetLvControl().Items.Add(oItem);

					}
					else if(m_oContentType == ContentType.ctModify)
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sTerminalDn, htTerminal);
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sDeviceDn,   htDevice);
						// Parses the terminal's own tag from its DN, for example cmatTag=18
						// followed by the path gives 18. Both notify paths below use this tag.
						sArgTerminalNum = Common.GetParsedRdnValue(Common.GetRdnText(m_sTerminalDn));
                        // With a changed number, a new address entry is created under the new tag
                        // instead of updating m_sAddressDn. cmatTag and the values the branch above
                        // sets only when adding or when edited are added here, so the entry is whole.
                        if (m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0)
                        {
                            htPhoneNumber.Add("cmatTag", new CAttribute("cmatTag", sArgAddressNum, true));
                            // Indexer assignment replaces any value the gated steps above already
                            // put in the table. Using Add on a key that is already present would
                            // throw.
                            htPhoneNumber["cmatAddressT"] = new CAttribute("cmatAddressT", alAddressType, true);
                            htPhoneNumber["cmatuid"] = new CAttribute("cmatuid", tbUserId.Text, false);
                            htPhoneNumber["cmatTerminalId"] = new CAttribute("cmatTerminalId", sArgTerminalNum, false);
                            htPhoneNumber["apatUserRef"] = new CAttribute("apatUserRef", "cn=" + tbUserId.Text + "," + Common.PATH_USERS, false);
                            htPhoneNumber["cmatIsUseCallWaiting"] = new CAttribute("cmatIsUseCallWaiting", alSupportCallWaiting, false);
                            htPhoneNumber["cmatCallPriority"] = new CAttribute("cmatCallPriority", cbCallPriority.SelectedIndex.ToString(), false);
                            htPhoneNumber["cmatIsEmergency"] = new CAttribute("cmatIsEmergency", ckEmergency.Checked ? "TRUE" : "FALSE", false);
                            if (loSelected != null)
                                htPhoneNumber["cmatCIDShowT"] = new CAttribute("cmatCIDShowT", loSelected.GetKey(), false);
                            // An empty caller ID removes cmatMyCID from the table, so the new
                            // entry is created without it, even if the step above had added a
                            // delete marker.
                            if (tbCID.Text.Length > 0)
                                htPhoneNumber["cmatMyCID"] = new CAttribute("cmatMyCID", tbCID.Text, false);
                            else
                                htPhoneNumber.Remove("cmatMyCID");
                            ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PHONE_NUM, "cmatTag", sArgAddressNum, "cmocAddress", htPhoneNumber);

                            // Call servers are only told to reset the terminal when a host is set.
                            // The reset path uses the terminal's own tag, parsed from the RDN of
                            // m_sTerminalDn.
                            if (m_oAutoRegistration.Host.CompareTo("") != 0)
                            {

                                // Param
                                sArgTerminalNum = Common.GetParsedRdnValue(Common.GetRdnText(m_sTerminalDn));
                                // This value is used when the terminal entry had no stored
                                // cmatSipPort.
                                if (m_sSipPort.CompareTo("") == 0)
                                    m_sSipPort = "8855";

                                // Call Manager IP, Port
                                ArrayList oCmHostAndPorts = null;
                                // An empty or "0" cmatRegCM means the terminal is not tied to one
                                // call server. In that case the first preferred server of the
                                // selected device pool is asked instead.
                                if (m_sOldCmTerminalId.CompareTo("") == 0 || m_sOldCmTerminalId.CompareTo("0") == 0)
                                {
                                    // User's Change Device Pool
                                    ListObject loList = (ListObject)cbDevicePool.SelectedItem;
                                    if (loList != null)
                                        oCmHostAndPorts = Common.GetPrefFirstCmHostAndPort(m_oServerNode, loList.GetId().ToString());
                                }
                                else
                                {
                                    // Otherwise, the hosts and ports registered under the stored
                                    // cmatRegCM value are looked up.
                                    oCmHostAndPorts = Common.GetCmTerminalHostAndPort(((DServer)m_oServerNode.DS).Ldap, m_sOldCmTerminalId);
                                }
                                
                                bool bUseHttps = true;
                                // Each host entry gets its own CSocketMgr and one reset request.
                                // For example, "h&8080&x&y&FALSE" connects to h on port 8080
                                // without HTTPS.
                                for (int i = 0; i < oCmHostAndPorts.Count; i++)
                                {
                                    try
                                    {
                                        string sElements = oCmHostAndPorts[i].ToString();
                                        // Each host entry is '&'-separated. Element 0 is the host
                                        // and element 1 is the port, parsed as an int. Elements 2
                                        // and 3 are passed through to CSocketMgr. An optional
                                        // element 4 equal to "FALSE" turns off HTTPS.
                                        string[] saElements = sElements.Split('&');
                                        bUseHttps = true;
                                        if (saElements.Length > 4 && saElements[4].CompareTo("FALSE") == 0)
                                            bUseHttps = false;
                                        
                                        http.CSocketMgr soSocketMgr = new http.CSocketMgr(saElements[0], int.Parse(saElements[1]), bUseHttps, saElements[2], saElements[3]);
                                        // The request path ends with the terminal tag, for example
                                        // /configure/call-manager/sscp/notify/reset/18.
                                        soSocketMgr.SendHttpCli("/configure/call-manager/sscp/notify/reset/" + sArgTerminalNum);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure on one server is shown and the loop goes on to
                                        // the next, so one unreachable server does not stop the
                                        // others from being notified.
                                        MessageBox.Show(this, "[" + oCmHostAndPorts[i].ToString() + "]" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                        }
                        else
                        {
                            ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sAddressDn, htPhoneNumber);
                        }
						
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sUserDn, htUser);

						// Relies on the edited row still being the selected item of the parent
						// list. Its eight sub-items are overwritten in the same order the add
						// branch uses.
						MnmItem oItem = (MnmItem) m_oFrame.GetLvControl().SelectedItems[0];
						oItem.SubItems[0].Text  = tbDeviceName.Text;
						oItem.SubItems[1].Text  = oListObject.ToString();
						oItem.SubItems[2].Text  = Common.GetTerminalStateString(2);
						oItem.SubItems[3].Text  = m_oAutoRegistration.Host;
						oItem.SubItems[4].Text  = tbUserId.Text;
						oItem.SubItems[5].Text  = tbUserName.Text;
						oItem.SubItems[6].Text  = tbPhoneNumber.Text;
						oItem.SubItems[7].Text  = tbDescription.Text;

                        // The device-pool update notice is sent only when the pool id differs from
                        // the one loaded and the model type is 7 or 3. m_sOldDevicePoolId is empty
                        // when the entry had no pool, so any selected pool counts as a change.
                        if (loDevicePool.GetId().ToString().CompareTo(m_sOldDevicePoolId) != 0 && 
                            (nModelId == 7 || nModelId == 3))
                        {
                            try
                            {
                                // The path carries the new pool id and the terminal tag; for
                                // example, pool 3 with tag 18 gives
                                // /configure/call-manager/device-pool/update/phone/3/18. A failure
                                // is only shown as a warning, and the save still completes.
                                Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/device-pool/update/phone/" + loDevicePool.GetId().ToString() + "/" + sArgTerminalNum);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
					}

					// The counters are updated only after every entry was written. An exception
					// earlier in the save leaves them unchanged.
					oCounter.UpdateCountInfo();
					oAddressCounter.UpdateCountInfo();

					// Marks the address branch as modified after the save.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);

					// Reached only after every write has succeeded. On an exception, the catch
					// below keeps the dialog open with the user's input.
					Close();
				}
				catch(Exception ex)
				{
					Debug.println(ex.ToString());
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
				}
			}
		}

		/// <summary>
		/// Builds the cmatForwards value that the modify constructor parses back: four
		/// '&amp;'-separated key=value pairs. Each of all, busy and noanswer holds "FLAG/number",
		/// and vmail holds only a flag. For example, unconditional forwarding on to 1234 with the
		/// others off gives "all=TRUE/1234&amp;busy=FALSE/&amp;noanswer=FALSE/&amp;vmail=FALSE". An
		/// empty number still leaves the trailing '/'.
		/// </summary>
		private string GetForwardsAttributeString()
		{
			string sAll		= "all=";
			string sBusy	= "busy=";
			string sNoAnsw	= "noanswer=";
			string sVmail	= "vmail=";
			string s		= "&";

			if(ckForwardTypeAll.Checked)        sAll            += "TRUE/";     else sAll += "FALSE/";
			if(ckForwardTypeBusy.Checked)       sBusy           += "TRUE/";     else sBusy += "FALSE/";
			if(ckForwardTypeNoAnswer.Checked)   sNoAnsw         += "TRUE/";     else sNoAnsw += "FALSE/";
			// vmail gets neither a '/' nor a number, which is why the load compares its value
			// whole.
			if(ckUnconditionalVoiceMail.Checked)sVmail          += "TRUE";      else sVmail += "FALSE";

			sAll			+= tbUnconditional.Text;
			sBusy			+= tbBusy.Text;
			sNoAnsw			+= tbNoAnswer.Text;

			return sAll + s + sBusy + s + sNoAnsw + s + sVmail;
		}
		
	}
}
