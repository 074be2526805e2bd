/*
 * Edits phone-number entries in the directory through a tabbed dialog. The constructors fill the
 * combo boxes from the directory and, in modify mode, load the stored attributes into the
 * controls. btnOk_Click validates through IsValidateInputField, packs the controls back into
 * attributes, and creates or updates the entries; when the number differs from the loaded one,
 * ModifyBindedAddressString first carries it over to linked users, terminals, hunt groups and
 * conference rooms. After the directory write, SSCPCreateMessageBox may ask the mailbox servers
 * behind the chosen address pool to create or update a mailbox. Their replies arrive off the UI
 * thread, are marshalled over and counted in SscpReceived against shared form fields, and the
 * dialog closes once the reply count reaches the number of sessions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.ui.search;
using weltedex.ui.device;
using weltedex.ui.device.prop;
using weltedex.ui.user;
using weltedex.ui.ums.service;
using weltedex.ui.services.cm.feature;
using weltedex.ui.services.cm.feature.prop;
using weltedex.ui.services.recording;
using weltedex.ui.services.recording.prop;

namespace weltedex.ui.services.cm.dialplan.prop {
    /// <summary>
    /// Dialog that creates one phone number, a numeric range of them, or edits one existing number
    /// held in the directory. The two-argument constructor opens it in add mode and the
    /// three-argument one in modify mode.
    /// </summary>
    public class PhoneAddressPropertiesFrm : Form {
        /// <summary>
        /// Parent list window that receives new rows, has its selected row rewritten in modify
        /// mode, and is re-sorted after a save. Every use checks it for null, so the dialog also
        /// runs without a parent list.
        /// </summary>
        private PhoneAddressFrm m_frame;
        /// <summary>
        /// Tree node of the server being edited. Its DS object is cast to DServer for each
        /// directory call, for the registered-server cache, and for the storage and USB state that
        /// gates voicemail forwarding.
        /// </summary>
        private MenuNode m_oServerNode;
        private SSCPPSProvider m_oPSProvider;
        private FTPInfo m_oFTPInfo;
        /// <summary>
        /// Maps a mailbox-server session IP to the list of address ids whose mailbox request failed
        /// on that server. It is passed to the failure dialog once every server has replied.
        /// </summary>
        private Hashtable m_oMessageBoxHash = new Hashtable();
        /// <summary>
        /// Counts mailbox replies received in the current round. It is compared against the number
        /// of mailbox-server sessions to tell when the last reply has come in.
        /// </summary>
        private int m_nClusterSeq = 0;
        /// <summary>
        /// Number of directory entries written by this dialog. It is handed to the failure dialog
        /// as the operation count and reset after that dialog closes.
        /// </summary>
        private int m_nOperateCount = 0;
        /// <summary>
        /// Set once a mailbox request has been sent, so the OK handler leaves closing the dialog to
        /// the reply handler.
        /// </summary>
        private bool m_bSSCPSend = false;
        /// <summary>
        /// Starts as add, and only the three-argument constructor switches it to modify. It selects
        /// which validation branches run, whether emptied fields become attribute deletes, and
        /// whether btnOk_Click creates entries or updates m_sCurrentPath.
        /// </summary>
        private ContentType m_oContentType = ContentType.ctAdd;
        /// <summary>
        /// Directory path of the entry being edited, used as the target of the modify write. It
        /// stays empty in add mode.
        /// </summary>
        private string m_sCurrentPath = "";
        /// <summary>
        /// Tag sent with the mailbox request. Modify mode loads it from cmatTag. Add mode sets it
        /// to the new tag, or for a range to a comma-joined list such as "42,44,46".
        /// </summary>
        private string m_sTag;
        /// <summary>
        /// Stays null until the first mailbox request. SSCPCreateMessageBox then fills it with
        /// session entries whose values are SscpUmsProvider objects, SscpReceived compares the
        /// reply count against its size, and FormClosed walks it to detach the handlers.
        /// </summary>
        private Hashtable m_oUMSSessionHash = null;
        private Hashtable m_oAddressHash;
        /// <summary>
        /// Names of the address pools used by this save. These pick which mailbox-server sessions
        /// get the request, and the set is cleared once every server has reported success.
        /// </summary>
        private Hashtable m_oAddressPoolList = new Hashtable();
        /// <summary>
        /// Number as loaded in modify mode. A difference from the text box marks a renumbering,
        /// which triggers the duplicate checks and the update of linked entries.
        /// </summary>
        private string m_sPrevAddressString = "";
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// The three forward cases share one layout: a checkbox, a target number box, a partition
        /// access list combo and a voicemail checkbox. All twelve controls are packed together into
        /// the single cmatForwards attribute.
        /// </summary>
        private CCheckBox ckForwardTypeNoAnswer;
        private CCheckBox ckForwardTypeBusy;
        private CCheckBox ckForwardTypeAll;
        private CTextBox tbForwardTypeNoAnswer;
        private CTextBox tbForwardTypeBusy;
        private CTextBox tbForwardTypeAll;
        private CComboBox cbCallPickup;
        private CComboBox cbCallClass;
        private CComboBox cbPartition;
        private CTextBox tbAddressNumber;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox2;
        private CTextBox tbDescription;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbAddressNumber;
        private CRadioButton rbSingle;
        private CRadioButton rbRange;
        /// <summary>
        /// Start and end of a number range. They stay disabled until Range is chosen and are parsed
        /// as Int64, so leading zeros need the separate prefix handling in btnOk_Click.
        /// </summary>
        private CTextBox tbRange_1;
        private CTextBox tbRange_2;
        private System.Windows.Forms.Label lbRangeNumber;
        private System.Windows.Forms.Label lbDash;
        private CCheckBox m_ckCallWaiting;
        private CComboBox cbParkGroup;
        private System.Windows.Forms.Label label3;
        private CCheckBox ckViewParkGroupList;
        private System.Windows.Forms.Label lbIncrement;
        /// <summary>
        /// Step between range numbers, defaulting to "1". Validation requires a positive integer
        /// before IsOverMaxRange divides by it.
        /// </summary>
        private CTextBox tbIncrement;
        private CComboBox cbPresentation;
        private System.Windows.Forms.Label lbPresentation;
        private System.Windows.Forms.Label lbCID;
        private CTextBox tbCID;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Holds the eight priority strings. The selected index, not the item text, is what gets
        /// stored and loaded.
        /// </summary>
        private CComboBox cbCallPriority;
        private CCheckBox ckEmergency;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Like cbCallClass, these three combos list call classes by tag after an "N/A" entry at
        /// index 0.
        /// </summary>
        private CComboBox cbPalUnconditional;
        private CComboBox cbPalBusy;
        private CComboBox cbPalNoAnswer;
        private CCheckBox ckVmUnConditional;
        private CCheckBox ckVmBusy;
        private CCheckBox ckVmNoAnswer;
        private CCheckBox ckNoAnswerTimeout;
        private System.Windows.Forms.Label label7;
        private CTextBox tbNoAnswerTimeout;
        private System.Windows.Forms.LinkLabel llPartitionAccessList;
        private System.Windows.Forms.LinkLabel llPartition;
        private System.Windows.Forms.LinkLabel llCallPickupGroup;
        private System.Windows.Forms.LinkLabel llParkGroup;
        private CComboBox cbTransferFailedMode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// Limited by the designer to 1 through 3600 seconds with a default of 5. It is stored as
        /// trans.timer inside cmatProps.
        /// </summary>
        private CNumericUpDown udTransferCallbackTime;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.LinkLabel llAARGroup;
        private System.Windows.Forms.Label label14;
        private CComboBox cbAARGroup;
        private System.Windows.Forms.TabPage tpInbound;
        private System.Windows.Forms.TabPage tpOutbound;
        private System.Windows.Forms.TabPage tpCallForwarding;
        private CTextBox tbExternalPhoneNumber;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// The save code accepts any selected index here, including 0, as a real pool. The pool
        /// name also decides which mailbox servers get the request.
        /// </summary>
        private CComboBox cbAddressPool;
        private CCheckBox ckAllowSimulCall;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox gbMessageBox;
        private CCheckBox ckbUsePersonalConfiguration;
        /// <summary>
        /// Its Enabled state carries meaning. Checked and enabled asks for a new mailbox, while
        /// checked and disabled marks an existing one that should be updated.
        /// </summary>
        private CCheckBox ckbCreateMessageBox;
        private System.Windows.Forms.GroupBox gbEmailNotification;
        private CCheckBox ckbDeleteNotification;
        private CCheckBox ckbAttackMediaFile;
        private CCheckBox ckbEmailNotification;
        private System.Windows.Forms.GroupBox gbOverQuota;
        private CRadioButton rbBlockNewMail;
        private CRadioButton rbDeleteOldMail;
        /// <summary>
        /// Entered in MB. The save multiplies by 1024 and the load divides by 1024.
        /// </summary>
        private CTextBox tbHDDQuota;
        private System.Windows.Forms.Label lbHDDQuota;
        private CTextBox tbVideoLengthMax;
        private System.Windows.Forms.Label label18;
        private CTextBox tbVideoLengthMin;
        private System.Windows.Forms.Label lbVideoLength;
        private CTextBox tbAudioLengthMax;
        private System.Windows.Forms.Label label20;
        private CTextBox tbAudioLengthMin;
        private System.Windows.Forms.Label lbAudioLength;
        private CCheckBox ckbEnableMessageBox;
        private System.Windows.Forms.GroupBox gbMailMediaType;
        private CRadioButton rbVideo;
        private CRadioButton rbAudio;
        private CCheckBox ckAbsence;
        private TabControl tabControl;
        private TabPage tpGeneral;
        private TabPage tpRelational;
        /// <summary>
        /// Filled in modify mode from apatUserRef. Double-clicking a row opens that user's dialog.
        /// </summary>
        private CListView lvUsers;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private Label label17;
        /// <summary>
        /// Filled in modify mode from cmatTerminalId. Double-clicking a row opens the device
        /// dialog.
        /// </summary>
        private CListView lvTerminals;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Label label19;
        private Label label21;
        private CComboBox cbConnPartyPresentation;
        private CTextBox tbCallerIdName;
        private Label label22;
        private CCheckBox ckOnHoldCallback;
        private CCheckBox ckAutoPickup;
        private System.Windows.Forms.LinkLabel llRecordingGroup;
        private System.Windows.Forms.Label label23;
        /// <summary>
        /// Its Edit link is enabled only while the selected item id is neither -1 nor 0.
        /// </summary>
        private CComboBox cbRecordingGroup;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Add-mode setup. The call class list is loaded first because the three forward
        /// partition-access-list combos are filled in the same pass. The group combos are then
        /// loaded from the directory, each with a leading entry that means "none".
        /// </summary>
        public PhoneAddressPropertiesFrm(PhoneAddressFrm frame, MenuNode oServerNode) {
            // The parent list and server node are stored first, because every loader below reads
            // the directory through the server node.
            m_frame = frame;
            m_oServerNode = oServerNode;
            // Creates all controls. Every later call in both constructors touches them, so it has
            // to come first.
            InitializeComponent();
			
            // A directory failure inside is reported there and leaves only the "N/A" entries in
            // the four call-class combos.
            LoadCallClassList();
            
            // Each loader receives the combo by ref and fills it from this server's directory
            // handle.
            weltedex.comm.CmDataFactory.loadAARGroupCombo(((DServer)m_oServerNode.DS).Ldap, ref cbAARGroup);
            // The address pool list filled here also drives which mailbox servers a later request
            // goes to.
            weltedex.comm.CmDataFactory.loadAddressPoolCombo(((DServer)m_oServerNode.DS).Ldap, ref cbAddressPool);
            weltedex.comm.CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);
            weltedex.comm.CmDataFactory.loadPickupGroupCombo(((DServer)m_oServerNode.DS).Ldap, ref cbCallPickup);
            weltedex.comm.CmDataFactory.loadParkGroupCombo(((DServer)m_oServerNode.DS).Ldap, ref cbParkGroup);
            weltedex.comm.CmDataFactory.loadRecordingGroupCombo(((DServer)m_oServerNode.DS).Ldap, ref cbRecordingGroup);

            // Numbers already in the directory. Only the mailbox failure dialog uses this.
            m_oAddressHash = Common.GetPhoneNumberHash(((DServer)m_oServerNode.DS).Ldap);

            // Presentation items use string keys, so the modify path matches them by key rather
            // than by id.
            InitCIDShowType();
            // Priority defaults to index 4.
            InitCallPriority();
            // Fills the transfer-failed and connected-party presentation lists and selects
            // Callback and Allowed.
            InitCombo();
            // The enable state of the edit links and the voicemail boxes follows the default
            // selections here. The modify constructor runs these two calls again after loading the
            // stored values.
            changedAllCombo();
            // With every forward checkbox still unchecked at this point, the three voicemail
            // checkboxes start disabled.
            changedForwardEnable();

            // The registered-server list is fetched once and cached on the server object, so later
            // dialogs reuse it.
            if (((DServer)m_oServerNode.DS).RegServer == null) {
                ((DServer)m_oServerNode.DS).RegServer = DeviceFactory.getRegServers(m_oServerNode);
            }
            // The message-box checkboxes start out enabled only when a mailbox server is
            // registered. Modify mode then changes them again based on whether a mailbox path is
            // stored.
            if (((DServer)m_oServerNode.DS).RegServer.isRegServer(Common.AP_MODEL_UMS_SERVER)) {
                ckbCreateMessageBox.Enabled = true;
                ckbEnableMessageBox.Enabled = true;
            }
		}

        /// <summary>
        /// Modify-mode setup. It chains to the add-mode constructor first, so every combo is filled
        /// before the stored ids are matched against its items.
        /// </summary>
        public PhoneAddressPropertiesFrm(PhoneAddressFrm frame, MenuNode oServerNode, string sPath) : this(frame, oServerNode) {
            // The stored path is both the source read below and the write target used by
            // btnOk_Click.
            m_sCurrentPath = sPath;
            // Set before the try, so even if loading fails part way a later save updates this
            // entry instead of creating a new one.
            m_oContentType = ContentType.ctModify;

            try {
                // A stored entry is a single number. Range generation is blocked and the number
                // box is read-only, so m_sPrevAddressString stays equal to the text box and
                // ModifyBindedAddressString is not reached from this dialog.
                rbRange.Enabled = false;
                tbAddressNumber.ReadOnly = true;

                // A failure anywhere in this block stops loading the rest of the fields. The catch
                // then shows the message and restarts the server session, and the dialog keeps
                // whatever was loaded up to that point.
                Hashtable oHashtable = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
				// Loaded so that a mailbox request sent from this dialog names this entry's tag.
				if (oHashtable.ContainsKey("cmatTag")) m_sTag = ((CAttribute)oHashtable["cmatTag"]).Value;
                // cmatForwards is an '&'-separated list of key=value pairs. Each forward type
                // stores "TRUE" or "FALSE", a '/', and then the target number. Example:
                // "all=TRUE/2001&all.ccid=3&all.vmail=FALSE&busy=FALSE/&..." as built by
                // GetForwardsAttributeString.
                if (oHashtable.ContainsKey("cmatForwards")) {
                    string sForwards = ((CAttribute)oHashtable["cmatForwards"]).Value;
                    // Splits the stored string on '&' into key=value pairs that the lookups below
                    // query by key.
                    CAttributeTokenizer tokenizer = new CAttributeTokenizer(sForwards, "&");

                    // Each forward case comes back as its "flag/number" value, for example
                    // "TRUE/2001".
                    string sAll = tokenizer.GetKeyByValue("all", "=");
                    string sBusy = tokenizer.GetKeyByValue("busy", "=");
                    string sNoAnswer = tokenizer.GetKeyByValue("noanswer", "=");
                    // Splitting on '/' turns "TRUE/2001" into the flag followed by the number, and
                    // the loops below read them by position.
                    string[] sAllPropParams = tokenizer.GetValueByList(sAll, "/");
                    string[] sBusyPropParams = tokenizer.GetValueByList(sBusy, "/");
                    string[] sNoAnswerPropParams = tokenizer.GetValueByList(sNoAnswer, "/");
                    // Element 0 is the on/off flag and element 1 is the forward number. Any
                    // elements after that are ignored.
                    for (int i = 0; i < sAllPropParams.Length; ++i) {
                        string s = sAllPropParams[i];
                        if (i == 0) {
                            // The match is case-sensitive, because only the literal is upper-cased
                            // and the stored value is not.
                            if (s.CompareTo("TRUE".ToUpper()) == 0) {
                                ckForwardTypeAll.Checked = true;
                            } else {
                                ckForwardTypeAll.Checked = false;
                            }
                        } else if (i == 1) {
                            // The number is copied even when forwarding is off, so a disabled
                            // forward keeps its last target.
                            tbForwardTypeAll.Text = s;
                        }
                    }
                    // The ccid value is the call class tag written by GetForwardsAttributeString,
                    // and it is matched against the item ids filled by LoadCallClassList.
                    string sAllCcid = tokenizer.GetKeyByValue("all.ccid", "=");
                    // An empty ccid means no partition access list was saved, so the combo keeps
                    // its "N/A" entry. A non-numeric value makes int.Parse throw and aborts the
                    // whole load.
                    if (sAllCcid.CompareTo("") != 0) {
                        for (int i = 0; i < cbPalUnconditional.Items.Count; ++i) {
                            ListObject loPropItem = (ListObject)cbPalUnconditional.Items[i];
                            // The stored value is parsed again on each pass. With no match the
                            // loop ends and "N/A" stays selected.
                            if (loPropItem.GetId() == int.Parse(sAllCcid)) {
                                cbPalUnconditional.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    // Unlike the flag in "all", the voicemail flag is a bare TRUE or FALSE with no
                    // number after it.
                    string sAllVmail = tokenizer.GetKeyByValue("all.vmail", "=");
                    if (sAllVmail.CompareTo("TRUE") == 0) {
                        ckVmUnConditional.Checked = true;
                    } else {
                        ckVmUnConditional.Checked = false;
                    }

                    // Busy uses the same "flag/number" layout as the unconditional case.
                    for (int i = 0; i < sBusyPropParams.Length; ++i) {
                        string s = sBusyPropParams[i];
                        if (i == 0) {
                            if (s.CompareTo("TRUE".ToUpper()) == 0) {
                                ckForwardTypeBusy.Checked = true;
                            } else {
                                ckForwardTypeBusy.Checked = false;
                            }
                        } else if (i == 1) {
                            tbForwardTypeBusy.Text = s;
                        }
                    }
                    // Same tag matching as the unconditional partition access list.
                    string sBusyCcid = tokenizer.GetKeyByValue("busy.ccid", "=");
                    if (sBusyCcid.CompareTo("") != 0) {
                        for (int i = 0; i < cbPalBusy.Items.Count; ++i) {
                            ListObject loPropItem = (ListObject)cbPalBusy.Items[i];
                            if (loPropItem.GetId() == int.Parse(sBusyCcid)) {
                                cbPalBusy.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    string sBusyVmail = tokenizer.GetKeyByValue("busy.vmail", "=");
                    if (sBusyVmail.CompareTo("TRUE") == 0) {
                        ckVmBusy.Checked = true;
                    } else {
                        ckVmBusy.Checked = false;
                    }

                    // No-answer uses the same layout as the other two cases.
                    for (int i = 0; i < sNoAnswerPropParams.Length; ++i) {
                        string s = sNoAnswerPropParams[i];
                        if (i == 0) {
                            if (s.CompareTo("TRUE".ToUpper()) == 0) {
                                ckForwardTypeNoAnswer.Checked = true;
                            } else {
                                ckForwardTypeNoAnswer.Checked = false;
                            }
                        } else if (i == 1) {
                            tbForwardTypeNoAnswer.Text = s;
                        }
                    }
                    string sNoAnswerCcid = tokenizer.GetKeyByValue("noanswer.ccid", "=");
                    if (sNoAnswerCcid.CompareTo("") != 0) {
                        for (int i = 0; i < cbPalNoAnswer.Items.Count; ++i) {
                            ListObject loPropItem = (ListObject)cbPalNoAnswer.Items[i];
                            if (loPropItem.GetId() == int.Parse(sNoAnswerCcid)) {
                                cbPalNoAnswer.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    string sNoAnswerVmail = tokenizer.GetKeyByValue("noanswer.vmail", "=");
                    if (sNoAnswerVmail.CompareTo("TRUE") == 0) {
                        ckVmNoAnswer.Checked = true;
                    } else {
                        ckVmNoAnswer.Checked = false;
                    }
                    // The timeout box is enabled by hand here because the designer default leaves
                    // it disabled.
                    string sNoAnswerTimeoutEnable = tokenizer.GetKeyByValue("noanswer.timeout.enable", "=");
                    if (sNoAnswerTimeoutEnable.CompareTo("TRUE") == 0) {
                        ckNoAnswerTimeout.Checked = true;
                        tbNoAnswerTimeout.Enabled = true;
                    } else {
                        ckNoAnswerTimeout.Checked = false;
                        tbNoAnswerTimeout.Enabled = false;
                    }
                    string sNoAnswerTimeout = tokenizer.GetKeyByValue("noanswer.timeout", "=");
                    // An empty stored timeout keeps the designer default of 10 seconds.
                    if (sNoAnswerTimeout.CompareTo("") != 0) {
                        tbNoAnswerTimeout.Text = sNoAnswerTimeout;
                    }
                }
                // The same pattern applies to each group id below. If the stored id matches no
                // combo item, the selection stays on the default entry with no warning.
                if (oHashtable.ContainsKey("cmatPickupGroupId")) {
                    // A non-numeric stored id throws here and skips every field loaded after it.
                    int nPickupGroupId = int.Parse(((CAttribute)oHashtable["cmatPickupGroupId"]).Value);
                    for (int i = 0; i < cbCallPickup.Items.Count; ++i) {
                        ListObject loItem = (ListObject)cbCallPickup.Items[i];
                        if (loItem.GetId() == nPickupGroupId) {
                            cbCallPickup.SelectedIndex = i;
                            break;
                        }
                    }
                }
                // Call class is stored as its tag, the same value LoadCallClassList puts in the
                // item id.
                if (oHashtable.ContainsKey("cmatCallClassId")) {
                    int nCallClassId = int.Parse(((CAttribute)oHashtable["cmatCallClassId"]).Value);
                    for (int i = 0; i < cbCallClass.Items.Count; ++i) {
                        ListObject loItem = (ListObject)cbCallClass.Items[i];
                        if (loItem.GetId() == nCallClassId) {
                            cbCallClass.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (oHashtable.ContainsKey("cmatPartitionId")) {
                    int nPartitionId = int.Parse(((CAttribute)oHashtable["cmatPartitionId"]).Value);
                    for (int i = 0; i < cbPartition.Items.Count; ++i) {
                        ListObject loItem = (ListObject)cbPartition.Items[i];
                        if (loItem.GetId() == nPartitionId) {
                            cbPartition.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (oHashtable.ContainsKey("cmatParkGroupId")) {
                    int nParkGroupId = int.Parse(((CAttribute)oHashtable["cmatParkGroupId"]).Value);
                    for (int i = 0; i < cbParkGroup.Items.Count; ++i) {
                        ListObject loItem = (ListObject)cbParkGroup.Items[i];
                        if (loItem.GetId() == nParkGroupId) {
                            cbParkGroup.SelectedIndex = i;
                            break;
                        }
                    }
                }
				// Flag attributes like this one are compared after upper-casing, unlike the
				// forward flags above.
				if (oHashtable.ContainsKey("cmatIsViewPGList")) {
					string sData = ((CAttribute)oHashtable["cmatIsViewPGList"]).Value;
					if (sData.ToUpper().CompareTo("TRUE") == 0) {
						ckViewParkGroupList.Checked = true;
					} else {
						ckViewParkGroupList.Checked = false;
                    }
                }
                // Captured before any editing, so later comparisons with the text box can detect a
                // renumbering.
                if (oHashtable.ContainsKey("cmatAddressString")) {
                    tbAddressNumber.Text = ((CAttribute)oHashtable["cmatAddressString"]).Value;
                    m_sPrevAddressString = tbAddressNumber.Text;
                }
				// Only the first value of the description attribute is shown.
				if (oHashtable.ContainsKey("description")) tbDescription.Text = (string)((CAttribute)oHashtable["description"]).getValues()[0];
                if (oHashtable.ContainsKey("cmatIsUseCallWaiting")) {
                    // Case-sensitive like the forward flags, because only the literal is
                    // upper-cased.
                    if (((string)((CAttribute)oHashtable["cmatIsUseCallWaiting"]).getValues()[0]).CompareTo("TRUE".ToUpper()) == 0) {
                        m_ckCallWaiting.Checked = true;
                    } else m_ckCallWaiting.Checked = false;
                }
                // The presentation type is matched on the item key, a numeric string, and not on
                // the id.
                if (oHashtable.ContainsKey("cmatCIDShowT")) {
                    string sData = ((CAttribute)oHashtable["cmatCIDShowT"]).Value;
                    for (int i = 0; i < cbPresentation.Items.Count; ++i) {
                        ListObject loItem = (ListObject)cbPresentation.Items[i];
                        if (loItem.GetKey().CompareTo(sData) == 0) {
                            cbPresentation.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (oHashtable.ContainsKey("cmatMyCID")) {
                    tbCID.Text = ((CAttribute)oHashtable["cmatMyCID"]).Value;
                }
                // Priority is stored as the combo index itself, 0 through 7. A value outside that
                // range makes the setter throw and aborts the load.
                if (oHashtable.ContainsKey("cmatCallPriority")) {
                    cbCallPriority.SelectedIndex =
                        int.Parse(((CAttribute)oHashtable["cmatCallPriority"]).Value);
                }
                if (oHashtable.ContainsKey("cmatIsEmergency")) {
                    string sData = ((CAttribute)oHashtable["cmatIsEmergency"]).Value;
                    if (sData.ToUpper().CompareTo("TRUE") == 0) {
                        ckEmergency.Checked = true;
                    } else {
                        ckEmergency.Checked = false;
                    }
                }
                // cmatProps is an '&'-separated key=value list, written by btnOk_Click.
                if (oHashtable.ContainsKey("cmatProps")) {
                    string sCmatProps = ((CAttribute)oHashtable["cmatProps"]).Value;
                    // Parsed into the Name table, which is then queried key by key. Keys that are
                    // absent leave the matching controls at their defaults.
                    CAttributeToken cll = new CAttributeToken(sCmatProps);
                    if (cll.Name.ContainsKey("trans.fail.mode")) {
                        int nTransFailMode = int.Parse(cll.Name["trans.fail.mode"].ToString());
                        for (int i = 0; i < cbTransferFailedMode.Items.Count; ++i) {
                            ListObject loItem = (ListObject)cbTransferFailedMode.Items[i];
                            if (loItem.GetId() == nTransFailMode) {
                                cbTransferFailedMode.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    if (cll.Name.ContainsKey("trans.timer")) {
                        int nTransTimer = int.Parse(cll.Name["trans.timer"].ToString());
                        // NumericUpDown throws for a value outside its 1 to 3600 range, which
                        // aborts the rest of the load.
                        udTransferCallbackTime.Value = nTransTimer;
                    }
                    if (cll.Name.ContainsKey("allow.simul.call")) {
                        string sData = cll.Name["allow.simul.call"].ToString();
                        if (sData.ToUpper().CompareTo("TRUE") == 0) {
                            ckAllowSimulCall.Checked = true;
                        } else {
                            ckAllowSimulCall.Checked = false;
                        }
                    }
                    if (cll.Name.ContainsKey("conn.presen.type")) {
                        // Matched on the ids 1 and 2 set up by InitCombo.
                        int nConnPartyPresen = int.Parse(cll.Name["conn.presen.type"].ToString());
                        for (int i = 0; i < cbConnPartyPresentation.Items.Count; ++i) {
                            ListObject loItem = (ListObject)cbConnPartyPresentation.Items[i];
                            if (loItem.GetId() == nConnPartyPresen) {
                                cbConnPartyPresentation.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    // Auto pickup and on-hold callback are only ever set to checked here. Any
                    // other stored value leaves the designer default, which is unchecked.
                    if (cll.Name.ContainsKey("auto.pickup")) {
                        string sData = cll.Name["auto.pickup"].ToString();
                        if (sData.ToUpper().CompareTo("TRUE") == 0) {
                            ckAutoPickup.Checked = true;
                        }
                    }
                    if (cll.Name.ContainsKey("onhold.callback")) {
                        string sData = cll.Name["onhold.callback"].ToString();
                        if (sData.ToUpper().CompareTo("TRUE") == 0) {
                            ckOnHoldCallback.Checked = true;
                        }
                    }
                    // The caller-ID name is copied as stored. An absent key leaves the box empty.
                    if (cll.Name.ContainsKey("fixed.username")) {
                        tbCallerIdName.Text = cll.Name["fixed.username"].ToString();
                    }
                }
                if (oHashtable.ContainsKey("cmatAARId")) {
                    int nAARId = int.Parse(((CAttribute)oHashtable["cmatAARId"]).Value);
                    for (int i = 0; i < cbAARGroup.Items.Count; ++i) {
                        ListObject loItem = (ListObject)cbAARGroup.Items[i];
                        if (loItem.GetId() == nAARId) {
                            cbAARGroup.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (oHashtable.ContainsKey("cmatAddrPoolId")) {
                    int nAddrPoolId = int.Parse(((CAttribute)oHashtable["cmatAddrPoolId"]).Value);
                    for (int i = 0; i < cbAddressPool.Items.Count; ++i) {
                        ListObject loItem = (ListObject)cbAddressPool.Items[i];
                        if (loItem.GetId() == nAddrPoolId) {
                            cbAddressPool.SelectedIndex = i;
                            break;
                        }
                    }
                }
                // A stored mailbox path means the mailbox already exists. "Create" is then locked
                // on, and btnOk_Click treats checked-but-disabled as a mailbox update, sending
                // type 2.
                if (oHashtable.ContainsKey("umatMailPath")) {
                    ckbCreateMessageBox.Checked = true;
                    ckbCreateMessageBox.Enabled = false;
                    ckbEnableMessageBox.Enabled = true;
                } else {
                    ckbCreateMessageBox.Checked = false;
                    ckbCreateMessageBox.Enabled = true;
                    ckbEnableMessageBox.Enabled = false;
                }
                if (oHashtable.ContainsKey("umatUsePersonal")) {
                    // This flag is stored as 1 or 0 rather than TRUE or FALSE. Checking the box
                    // also fires its CheckedChanged handler, which enables the personal mailbox
                    // fields.
                    if (int.Parse(((CAttribute)oHashtable["umatUsePersonal"]).Value) == 1) {
                        ckbUsePersonalConfiguration.Checked = true;
                    } else {
                        ckbUsePersonalConfiguration.Checked = false;
                    }
                }
                if (oHashtable.ContainsKey("umatProps")) {
                    string sCmatProps = ((CAttribute)oHashtable["umatProps"]).Value;
                    CAttributeToken cll = new CAttributeToken(sCmatProps);
                    if (cll.Name.ContainsKey("audio_length_min")) {
                        tbAudioLengthMin.Text = cll.Name["audio_length_min"].ToString();
                    }
                    if (cll.Name.ContainsKey("audio_length_max")) {
                        tbAudioLengthMax.Text = cll.Name["audio_length_max"].ToString();
                    }
                    if (cll.Name.ContainsKey("video_length_min")) {
                        tbVideoLengthMin.Text = cll.Name["video_length_min"].ToString();
                    }
                    if (cll.Name.ContainsKey("video_length_max")) {
                        tbVideoLengthMax.Text = cll.Name["video_length_max"].ToString();
                    }
                    // Quota is stored in KB and shown in MB. Example: a stored 30720 shows as 30.
                    // Integer division drops any remainder.
                    if (cll.Name.ContainsKey("quota")) {
                        int iQuota = int.Parse(cll.Name["quota"].ToString()) / 1024;
                        tbHDDQuota.Text = iQuota.ToString();
                    }
                    // over_quota 0 selects delete-oldest. Any other value selects block-new.
                    if (cll.Name.ContainsKey("over_quota")) {
                        if (int.Parse(cll.Name["over_quota"].ToString()) == 0) {
                            rbDeleteOldMail.Checked = true;
                        } else {
                            rbBlockNewMail.Checked = true;
                        }
                    }
                    if (cll.Name.ContainsKey("is.notification")) {
                        if (int.Parse(cll.Name["is.notification"].ToString()) == 1) {
                            ckbEmailNotification.Checked = true;
                        } else {
                            ckbEmailNotification.Checked = false;
                        }
                    }
                    if (cll.Name.ContainsKey("is.attach")) {
                        if (int.Parse(cll.Name["is.attach"].ToString()) == 1) {
                            ckbAttackMediaFile.Checked = true;
                        } else {
                            ckbAttackMediaFile.Checked = false;
                        }
                    }
                    if (cll.Name.ContainsKey("is.delete")) {
                        if (int.Parse(cll.Name["is.delete"].ToString()) == 1) {
                            ckbDeleteNotification.Checked = true;
                        } else {
                            ckbDeleteNotification.Checked = false;
                        }
                    }
                    if (cll.Name.ContainsKey("is.mailbox_enable")) {
                        if (int.Parse(cll.Name["is.mailbox_enable"].ToString()) == 1) {
                            ckbEnableMessageBox.Checked = true;
                        } else {
                            ckbEnableMessageBox.Checked = false;
                        }
                    }
                    // Media type 1 means audio only. Any other value selects audio plus video.
                    if (cll.Name.ContainsKey("mail_media_type")) {
                        if (int.Parse(cll.Name["mail_media_type"].ToString()) == 1) {
                            rbAudio.Checked = true;
                        } else {
                            rbVideo.Checked = true;
                        }
                    }
                }
                if (oHashtable.ContainsKey("cmatExtPhoneNumber")) {
                    tbExternalPhoneNumber.Text = ((CAttribute)oHashtable["cmatExtPhoneNumber"]).Value;
                }
                // Only a TRUE value changes the checkbox. Anything else keeps the designer
                // default, unchecked.
                if (oHashtable.ContainsKey("cmatIsAbsence")) {
                    string sData = ((CAttribute)oHashtable["cmatIsAbsence"]).Value;
                    if (sData.ToUpper().CompareTo("TRUE") == 0) {
                        ckAbsence.Checked = true;
                    }
                }
                // Each terminal is read from the directory separately. A failed lookup is logged
                // and skipped, so one bad reference does not stop the list. A terminal with no
                // owner attribute is left out of the list.
                if (oHashtable.ContainsKey("cmatTerminalId")) {
                    // Cleared before filling, so the list holds only what this load finds.
                    lvTerminals.Items.Clear();

                    // Each value of the attribute is one terminal id.
                    ArrayList aTerminalIds = ((CAttribute)oHashtable["cmatTerminalId"]).getValues();
                    for (int i = 0; i < aTerminalIds.Count; i++) {
                        try {                            
                            // Common.getTerminalDn turns each stored id into the path that is then
                            // read.
                            Hashtable oTermHashtable = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.getTerminalDn(aTerminalIds[i].ToString()));
                            // Three columns in list order: owner name, model, and IP address.
                            string[] aTerminal = new string[3];

                            if (oTermHashtable.ContainsKey("cmatOwnerName"))
                                aTerminal[0] = ((CAttribute)oTermHashtable["cmatOwnerName"]).Value;

                            if (oTermHashtable.ContainsKey("apatModelName"))
                                aTerminal[1] = ((CAttribute)oTermHashtable["apatModelName"]).Value;

                            // The IP the user typed takes priority over the recorded one.
                            if (oTermHashtable.ContainsKey("cmatUserInputIp"))
                                aTerminal[2] = ((CAttribute)oTermHashtable["cmatUserInputIp"]).Value;
                            else if (oTermHashtable.ContainsKey("cmatIp"))
                                aTerminal[2] = ((CAttribute)oTermHashtable["cmatIp"]).Value;

                            if (oTermHashtable.ContainsKey("cmatOwner")) {
                                string sOwner = ((CAttribute)oTermHashtable["cmatOwner"]).Value;
                                // The row keeps a directory entry built from the owner value, and
                                // the double-click handler later opens that path as the device.
                                CLdapEntry oEntry = new CLdapEntry(Common.DN_BASE, Common.GetRdnText(sOwner), sOwner, CLdapEntry.TYPE_TERMINAL);
                                MnmItem mnItem = new MnmItem(aTerminal, oEntry);
                                lvTerminals.Items.Add(mnItem);
                            }
                        } catch (Exception ex) {
                            DebugView.Debug.println(ex.ToString());
                        }
                    }
                }
                if (oHashtable.ContainsKey("apatUserRef")) {
                    lvUsers.Items.Clear();

                    ArrayList aUserRef = ((CAttribute)oHashtable["apatUserRef"]).getValues();
                    // As with terminals, a user that cannot be read is logged and skipped.
                    for (int i = 0; i < aUserRef.Count; i++) {
                        try {
                            // Each user reference is itself a path, so it is read directly.
                            Hashtable oUserHashtable = ((DServer)m_oServerNode.DS).Ldap.getProperty(aUserRef[i].ToString());
                            // Two columns: the display name, and the cn value shown under "User
                            // ID".
                            string[] aUser = new string[2];

                            if (oUserHashtable.ContainsKey("sn"))
                                aUser[0] = ((CAttribute)oUserHashtable["sn"]).Value;

                            if (oUserHashtable.ContainsKey("givenName")) {
                                // The display name is the surname followed by the given name. If
                                // sn is absent, the null prefix concatenates as empty, leaving a
                                // leading space.
                                aUser[0] += " " + ((CAttribute)oUserHashtable["givenName"]).Value;
                            }
                            if (oUserHashtable.ContainsKey("cn")) {
                                aUser[1] = ((CAttribute)oUserHashtable["cn"]).Value;
                            }

                            // Unlike terminals, every user that could be read gets a row, even if
                            // some of its attributes are missing.
                            CLdapEntry oEntry = new CLdapEntry(Common.DN_BASE, Common.GetRdnText(aUserRef[i].ToString()), aUserRef[i].ToString(), CLdapEntry.TYPE_USER);
                            MnmItem mnItem = new MnmItem(aUser, oEntry);
                            lvUsers.Items.Add(mnItem);
                        } catch (Exception ex) {
                            DebugView.Debug.println(ex.ToString());
                        }
                    }
                }
                if (oHashtable.ContainsKey("recatRecordingGroupId")) {
					string sRecordingGroupId = ((CAttribute)oHashtable["recatRecordingGroupId"]).Value;
                    for (int i = 0; i < cbRecordingGroup.Items.Count; ++i) {
                        ListObject loItem = (ListObject)cbRecordingGroup.Items[i];
						// Parsed on each pass. A non-numeric value throws on the first pass and
						// aborts the rest of the load.
						if (loItem.GetId() == int.Parse(sRecordingGroupId)) {
                            cbRecordingGroup.SelectedIndex = i;
                            break;
                        }
                    }
                }
			} catch (Exception e) {
				DebugView.Debug.println(e.ToString());
                MessageBox.Show(e.Message);
				// Common.Main.TimeoutRestart is called with the server node and the message after
				// any load failure.
				Common.Main.TimeoutRestart(m_oServerNode, e.Message);
			}
            // These run after the try/catch, so the edit links and voicemail boxes match whatever
            // values ended up loaded, even after a partial failure.
            changedAllCombo();
            changedForwardEnable();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // components stays null in this form, so only the base disposal runs.
            if (disposing) {
                if (components != null) {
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
		private void InitializeComponent() {
            this.lbAddressNumber = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbNoAnswerTimeout = new weltedex.share.control.CTextBox();
            this.ckNoAnswerTimeout = new weltedex.share.control.CCheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ckVmNoAnswer = new weltedex.share.control.CCheckBox();
            this.ckVmBusy = new weltedex.share.control.CCheckBox();
            this.ckVmUnConditional = new weltedex.share.control.CCheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbPalNoAnswer = new weltedex.share.control.CComboBox();
            this.cbPalBusy = new weltedex.share.control.CComboBox();
            this.cbPalUnconditional = new weltedex.share.control.CComboBox();
            this.ckForwardTypeNoAnswer = new weltedex.share.control.CCheckBox();
            this.ckForwardTypeBusy = new weltedex.share.control.CCheckBox();
            this.ckForwardTypeAll = new weltedex.share.control.CCheckBox();
            this.tbForwardTypeNoAnswer = new weltedex.share.control.CTextBox();
            this.tbForwardTypeBusy = new weltedex.share.control.CTextBox();
            this.tbForwardTypeAll = new weltedex.share.control.CTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbCallPickup = new weltedex.share.control.CComboBox();
            this.cbCallClass = new weltedex.share.control.CComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbPartition = new weltedex.share.control.CComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbAddressNumber = new weltedex.share.control.CTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();            
            this.rbRange = new weltedex.share.control.CRadioButton();
            this.rbSingle = new weltedex.share.control.CRadioButton();
            this.tbRange_1 = new weltedex.share.control.CTextBox();
            this.tbRange_2 = new weltedex.share.control.CTextBox();
            this.lbRangeNumber = new System.Windows.Forms.Label();
            this.lbDash = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_ckCallWaiting = new weltedex.share.control.CCheckBox();
            this.cbParkGroup = new weltedex.share.control.CComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ckViewParkGroupList = new weltedex.share.control.CCheckBox();
            this.lbIncrement = new System.Windows.Forms.Label();
            this.tbIncrement = new weltedex.share.control.CTextBox();
            this.cbPresentation = new weltedex.share.control.CComboBox();
            this.lbPresentation = new System.Windows.Forms.Label();
            this.lbCID = new System.Windows.Forms.Label();
            this.tbCID = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCallPriority = new weltedex.share.control.CComboBox();
            this.ckEmergency = new weltedex.share.control.CCheckBox();
            this.llPartitionAccessList = new System.Windows.Forms.LinkLabel();
            this.label13 = new System.Windows.Forms.Label();
            this.udTransferCallbackTime = new weltedex.share.control.CNumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.cbTransferFailedMode = new weltedex.share.control.CComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.llParkGroup = new System.Windows.Forms.LinkLabel();
            this.llCallPickupGroup = new System.Windows.Forms.LinkLabel();
            this.llPartition = new System.Windows.Forms.LinkLabel();
            this.llAARGroup = new System.Windows.Forms.LinkLabel();
            this.label14 = new System.Windows.Forms.Label();
            this.cbAARGroup = new weltedex.share.control.CComboBox();
            this.tpInbound = new System.Windows.Forms.TabPage();
            this.tbCallerIdName = new weltedex.share.control.CTextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.ckOnHoldCallback = new weltedex.share.control.CCheckBox();
            this.ckAutoPickup = new weltedex.share.control.CCheckBox();
            this.tpOutbound = new System.Windows.Forms.TabPage();
            this.label21 = new System.Windows.Forms.Label();
            this.cbConnPartyPresentation = new weltedex.share.control.CComboBox();
            this.ckAllowSimulCall = new weltedex.share.control.CCheckBox();
            this.tpCallForwarding = new System.Windows.Forms.TabPage();
            this.ckAbsence = new weltedex.share.control.CCheckBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ckbEnableMessageBox = new weltedex.share.control.CCheckBox();
            this.ckbCreateMessageBox = new weltedex.share.control.CCheckBox();
            this.gbMessageBox = new System.Windows.Forms.GroupBox();
            this.gbMailMediaType = new System.Windows.Forms.GroupBox();
            this.rbVideo = new weltedex.share.control.CRadioButton();
            this.rbAudio = new weltedex.share.control.CRadioButton();
            this.gbEmailNotification = new System.Windows.Forms.GroupBox();
            this.ckbDeleteNotification = new weltedex.share.control.CCheckBox();
            this.ckbAttackMediaFile = new weltedex.share.control.CCheckBox();
            this.ckbEmailNotification = new weltedex.share.control.CCheckBox();
            this.gbOverQuota = new System.Windows.Forms.GroupBox();
            this.rbBlockNewMail = new weltedex.share.control.CRadioButton();
            this.rbDeleteOldMail = new weltedex.share.control.CRadioButton();
            this.tbHDDQuota = new weltedex.share.control.CTextBox();
            this.lbHDDQuota = new System.Windows.Forms.Label();
            this.tbVideoLengthMax = new weltedex.share.control.CTextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tbVideoLengthMin = new weltedex.share.control.CTextBox();
            this.lbVideoLength = new System.Windows.Forms.Label();
            this.tbAudioLengthMax = new weltedex.share.control.CTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tbAudioLengthMin = new weltedex.share.control.CTextBox();
            this.lbAudioLength = new System.Windows.Forms.Label();
            this.ckbUsePersonalConfiguration = new weltedex.share.control.CCheckBox();
            this.tbExternalPhoneNumber = new weltedex.share.control.CTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.cbAddressPool = new weltedex.share.control.CComboBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.llRecordingGroup = new System.Windows.Forms.LinkLabel();
            this.label23 = new System.Windows.Forms.Label();
            this.cbRecordingGroup = new weltedex.share.control.CComboBox();
            this.tpRelational = new System.Windows.Forms.TabPage();
            this.lvUsers = new weltedex.share.control.CListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.label17 = new System.Windows.Forms.Label();
            this.lvTerminals = new weltedex.share.control.CListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTransferCallbackTime)).BeginInit();
            this.tpInbound.SuspendLayout();
            this.tpOutbound.SuspendLayout();
            this.tpCallForwarding.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbMessageBox.SuspendLayout();
            this.gbMailMediaType.SuspendLayout();
            this.gbEmailNotification.SuspendLayout();
            this.gbOverQuota.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.tpRelational.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbAddressNumber
            // 
            this.lbAddressNumber.Location = new System.Drawing.Point(138, 30);
            this.lbAddressNumber.Name = "lbAddressNumber";
            this.lbAddressNumber.Size = new System.Drawing.Size(104, 23);
            this.lbAddressNumber.TabIndex = 2;
            this.lbAddressNumber.Text = "Phone Number";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(243, 119);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "sec";
            // 
            // tbNoAnswerTimeout
            // 
            this.tbNoAnswerTimeout.Enabled = false;
            this.tbNoAnswerTimeout.Location = new System.Drawing.Point(182, 113);
            this.tbNoAnswerTimeout.Name = "tbNoAnswerTimeout";
            this.tbNoAnswerTimeout.Size = new System.Drawing.Size(56, 20);
            this.tbNoAnswerTimeout.TabIndex = 20;
            this.tbNoAnswerTimeout.Text = "10";
            // 
            // ckNoAnswerTimeout
            // 
            this.ckNoAnswerTimeout.Location = new System.Drawing.Point(30, 113);
            this.ckNoAnswerTimeout.Name = "ckNoAnswerTimeout";
            this.ckNoAnswerTimeout.Size = new System.Drawing.Size(144, 24);
            this.ckNoAnswerTimeout.TabIndex = 19;
            this.ckNoAnswerTimeout.Text = "No Answer Timeout";
            this.ckNoAnswerTimeout.CheckedChanged += new System.EventHandler(this.ckNoAnswerTimeout_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(375, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "Unified Message";
            // 
            // ckVmNoAnswer
            // 
            this.ckVmNoAnswer.Location = new System.Drawing.Point(395, 87);
            this.ckVmNoAnswer.Name = "ckVmNoAnswer";
            this.ckVmNoAnswer.Size = new System.Drawing.Size(16, 24);
            this.ckVmNoAnswer.TabIndex = 17;
            this.ckVmNoAnswer.CheckedChanged += new System.EventHandler(this.ckVmNoAnswer_CheckedChanged);
            // 
            // ckVmBusy
            // 
            this.ckVmBusy.Location = new System.Drawing.Point(395, 63);
            this.ckVmBusy.Name = "ckVmBusy";
            this.ckVmBusy.Size = new System.Drawing.Size(16, 24);
            this.ckVmBusy.TabIndex = 16;
            this.ckVmBusy.CheckedChanged += new System.EventHandler(this.ckVmBusy_CheckedChanged);
            // 
            // ckVmUnConditional
            // 
            this.ckVmUnConditional.Location = new System.Drawing.Point(395, 39);
            this.ckVmUnConditional.Name = "ckVmUnConditional";
            this.ckVmUnConditional.Size = new System.Drawing.Size(16, 24);
            this.ckVmUnConditional.TabIndex = 15;
            this.ckVmUnConditional.CheckedChanged += new System.EventHandler(this.ckVmUnConditional_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(246, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Partition Access List";
            // 
            // cbPalNoAnswer
            // 
            this.cbPalNoAnswer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPalNoAnswer.Location = new System.Drawing.Point(246, 89);
            this.cbPalNoAnswer.Name = "cbPalNoAnswer";
            this.cbPalNoAnswer.Size = new System.Drawing.Size(123, 21);
            this.cbPalNoAnswer.TabIndex = 13;
            // 
            // cbPalBusy
            // 
            this.cbPalBusy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPalBusy.Location = new System.Drawing.Point(246, 65);
            this.cbPalBusy.Name = "cbPalBusy";
            this.cbPalBusy.Size = new System.Drawing.Size(123, 21);
            this.cbPalBusy.TabIndex = 12;
            // 
            // cbPalUnconditional
            // 
            this.cbPalUnconditional.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPalUnconditional.Location = new System.Drawing.Point(246, 41);
            this.cbPalUnconditional.Name = "cbPalUnconditional";
            this.cbPalUnconditional.Size = new System.Drawing.Size(123, 21);
            this.cbPalUnconditional.TabIndex = 11;
            // 
            // ckForwardTypeNoAnswer
            // 
            this.ckForwardTypeNoAnswer.Location = new System.Drawing.Point(30, 89);
            this.ckForwardTypeNoAnswer.Name = "ckForwardTypeNoAnswer";
            this.ckForwardTypeNoAnswer.Size = new System.Drawing.Size(104, 24);
            this.ckForwardTypeNoAnswer.TabIndex = 5;
            this.ckForwardTypeNoAnswer.Text = "No Answer";
            this.ckForwardTypeNoAnswer.CheckedChanged += new System.EventHandler(this.ckForwardTypeNoAnswer_CheckedChanged);
            // 
            // ckForwardTypeBusy
            // 
            this.ckForwardTypeBusy.Location = new System.Drawing.Point(30, 65);
            this.ckForwardTypeBusy.Name = "ckForwardTypeBusy";
            this.ckForwardTypeBusy.Size = new System.Drawing.Size(104, 24);
            this.ckForwardTypeBusy.TabIndex = 3;
            this.ckForwardTypeBusy.Text = "Busy";
            this.ckForwardTypeBusy.CheckedChanged += new System.EventHandler(this.ckForwardTypeBusy_CheckedChanged);
            // 
            // ckForwardTypeAll
            // 
            this.ckForwardTypeAll.Location = new System.Drawing.Point(30, 41);
            this.ckForwardTypeAll.Name = "ckForwardTypeAll";
            this.ckForwardTypeAll.Size = new System.Drawing.Size(104, 24);
            this.ckForwardTypeAll.TabIndex = 1;
            this.ckForwardTypeAll.Text = "Unconditional";
            this.ckForwardTypeAll.CheckedChanged += new System.EventHandler(this.ckForwardTypeAll_CheckedChanged);
            // 
            // tbForwardTypeNoAnswer
            // 
            this.tbForwardTypeNoAnswer.Location = new System.Drawing.Point(134, 89);
            this.tbForwardTypeNoAnswer.Name = "tbForwardTypeNoAnswer";
            this.tbForwardTypeNoAnswer.Size = new System.Drawing.Size(104, 20);
            this.tbForwardTypeNoAnswer.TabIndex = 6;
            // 
            // tbForwardTypeBusy
            // 
            this.tbForwardTypeBusy.Location = new System.Drawing.Point(134, 65);
            this.tbForwardTypeBusy.Name = "tbForwardTypeBusy";
            this.tbForwardTypeBusy.Size = new System.Drawing.Size(104, 20);
            this.tbForwardTypeBusy.TabIndex = 4;
            // 
            // tbForwardTypeAll
            // 
            this.tbForwardTypeAll.Location = new System.Drawing.Point(134, 41);
            this.tbForwardTypeAll.Name = "tbForwardTypeAll";
            this.tbForwardTypeAll.Size = new System.Drawing.Size(104, 20);
            this.tbForwardTypeAll.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(134, 25);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(97, 13);
            this.label10.TabIndex = 10;
            this.label10.Text = "Forward to Number";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(30, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(92, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Call Pickup Group";
            // 
            // cbCallPickup
            // 
            this.cbCallPickup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallPickup.Location = new System.Drawing.Point(198, 44);
            this.cbCallPickup.Name = "cbCallPickup";
            this.cbCallPickup.Size = new System.Drawing.Size(181, 21);
            this.cbCallPickup.TabIndex = 1;
            this.cbCallPickup.SelectedIndexChanged += new System.EventHandler(this.cbCallPickup_SelectedIndexChanged);
            // 
            // cbCallClass
            // 
            this.cbCallClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallClass.Location = new System.Drawing.Point(200, 22);
            this.cbCallClass.Name = "cbCallClass";
            this.cbCallClass.Size = new System.Drawing.Size(179, 21);
            this.cbCallClass.TabIndex = 0;
            this.cbCallClass.SelectedIndexChanged += new System.EventHandler(this.cbCallClass_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(32, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(102, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "Partition Access List";
            // 
            // cbPartition
            // 
            this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartition.Location = new System.Drawing.Point(198, 20);
            this.cbPartition.Name = "cbPartition";
            this.cbPartition.Size = new System.Drawing.Size(181, 21);
            this.cbPartition.TabIndex = 0;
            this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(30, 25);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(45, 13);
            this.label9.TabIndex = 10;
            this.label9.Text = "Partition";
            // 
            // tbAddressNumber
            // 
            this.tbAddressNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAddressNumber.Location = new System.Drawing.Point(250, 26);
            this.tbAddressNumber.Name = "tbAddressNumber";
            this.tbAddressNumber.Size = new System.Drawing.Size(187, 20);
            this.tbAddressNumber.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(324, 381);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 40;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(404, 381);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 41;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbRange);
            this.groupBox2.Controls.Add(this.rbSingle);
            this.groupBox2.Location = new System.Drawing.Point(18, 18);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(96, 80);
            this.groupBox2.TabIndex = 50;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Generation";
            // 
            // rbRange
            // 
            this.rbRange.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRange.Location = new System.Drawing.Point(17, 46);
            this.rbRange.Name = "rbRange";
            this.rbRange.Size = new System.Drawing.Size(72, 24);
            this.rbRange.TabIndex = 1;
            this.rbRange.Text = "Range";
            this.rbRange.CheckedChanged += new System.EventHandler(this.rbRange_CheckedChanged);
            // 
            // rbSingle
            // 
            this.rbSingle.Checked = true;
            this.rbSingle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbSingle.Location = new System.Drawing.Point(17, 22);
            this.rbSingle.Name = "rbSingle";
            this.rbSingle.Size = new System.Drawing.Size(72, 24);
            this.rbSingle.TabIndex = 0;
            this.rbSingle.TabStop = true;
            this.rbSingle.Text = "Single";
            this.rbSingle.CheckedChanged += new System.EventHandler(this.rbSingle_CheckedChanged);
            // 
            // tbRange_1
            // 
            this.tbRange_1.Enabled = false;
            this.tbRange_1.Location = new System.Drawing.Point(250, 50);
            this.tbRange_1.Name = "tbRange_1";
            this.tbRange_1.Size = new System.Drawing.Size(80, 20);
            this.tbRange_1.TabIndex = 1;
            // 
            // tbRange_2
            // 
            this.tbRange_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRange_2.Enabled = false;
            this.tbRange_2.Location = new System.Drawing.Point(346, 50);
            this.tbRange_2.Name = "tbRange_2";
            this.tbRange_2.Size = new System.Drawing.Size(91, 20);
            this.tbRange_2.TabIndex = 2;
            // 
            // lbRangeNumber
            // 
            this.lbRangeNumber.Enabled = false;
            this.lbRangeNumber.Location = new System.Drawing.Point(138, 54);
            this.lbRangeNumber.Name = "lbRangeNumber";
            this.lbRangeNumber.Size = new System.Drawing.Size(100, 23);
            this.lbRangeNumber.TabIndex = 25;
            this.lbRangeNumber.Text = "Range Number";
            // 
            // lbDash
            // 
            this.lbDash.Enabled = false;
            this.lbDash.Location = new System.Drawing.Point(332, 55);
            this.lbDash.Name = "lbDash";
            this.lbDash.Size = new System.Drawing.Size(16, 23);
            this.lbDash.TabIndex = 26;
            this.lbDash.Text = "~";
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescription.Location = new System.Drawing.Point(183, 108);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(254, 20);
            this.tbDescription.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 112);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 28;
            this.label4.Text = "Description";
            // 
            // m_ckCallWaiting
            // 
            this.m_ckCallWaiting.Location = new System.Drawing.Point(33, 179);
            this.m_ckCallWaiting.Name = "m_ckCallWaiting";
            this.m_ckCallWaiting.Size = new System.Drawing.Size(128, 24);
            this.m_ckCallWaiting.TabIndex = 10;
            this.m_ckCallWaiting.Text = "Use Call Waiting";
            // 
            // cbParkGroup
            // 
            this.cbParkGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbParkGroup.Location = new System.Drawing.Point(198, 68);
            this.cbParkGroup.Name = "cbParkGroup";
            this.cbParkGroup.Size = new System.Drawing.Size(181, 21);
            this.cbParkGroup.TabIndex = 2;
            this.cbParkGroup.SelectedIndexChanged += new System.EventHandler(this.cbParkGroup_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "Park Group";
            // 
            // ckViewParkGroupList
            // 
            this.ckViewParkGroupList.Location = new System.Drawing.Point(33, 227);
            this.ckViewParkGroupList.Name = "ckViewParkGroupList";
            this.ckViewParkGroupList.Size = new System.Drawing.Size(168, 24);
            this.ckViewParkGroupList.TabIndex = 12;
            this.ckViewParkGroupList.Text = "Multi Group Call Parking";
            // 
            // lbIncrement
            // 
            this.lbIncrement.Enabled = false;
            this.lbIncrement.Location = new System.Drawing.Point(139, 79);
            this.lbIncrement.Name = "lbIncrement";
            this.lbIncrement.Size = new System.Drawing.Size(111, 23);
            this.lbIncrement.TabIndex = 35;
            this.lbIncrement.Text = "Increment";
            // 
            // tbIncrement
            // 
            this.tbIncrement.Enabled = false;
            this.tbIncrement.Location = new System.Drawing.Point(250, 74);
            this.tbIncrement.Name = "tbIncrement";
            this.tbIncrement.Size = new System.Drawing.Size(80, 20);
            this.tbIncrement.TabIndex = 3;
            this.tbIncrement.Text = "1";
            // 
            // cbPresentation
            // 
            this.cbPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPresentation.Location = new System.Drawing.Point(200, 46);
            this.cbPresentation.Name = "cbPresentation";
            this.cbPresentation.Size = new System.Drawing.Size(179, 21);
            this.cbPresentation.TabIndex = 1;
            // 
            // lbPresentation
            // 
            this.lbPresentation.AutoSize = true;
            this.lbPresentation.Location = new System.Drawing.Point(32, 51);
            this.lbPresentation.Name = "lbPresentation";
            this.lbPresentation.Size = new System.Drawing.Size(127, 13);
            this.lbPresentation.TabIndex = 36;
            this.lbPresentation.Text = "Calling Party Presentation";
            // 
            // lbCID
            // 
            this.lbCID.AutoSize = true;
            this.lbCID.Location = new System.Drawing.Point(32, 75);
            this.lbCID.Name = "lbCID";
            this.lbCID.Size = new System.Drawing.Size(66, 13);
            this.lbCID.TabIndex = 38;
            this.lbCID.Text = "Caller ID DN";
            // 
            // tbCID
            // 
            this.tbCID.Location = new System.Drawing.Point(200, 70);
            this.tbCID.Name = "tbCID";
            this.tbCID.Size = new System.Drawing.Size(179, 20);
            this.tbCID.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 40;
            this.label1.Text = "Call Priority";
            // 
            // cbCallPriority
            // 
            this.cbCallPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallPriority.Location = new System.Drawing.Point(200, 120);
            this.cbCallPriority.Name = "cbCallPriority";
            this.cbCallPriority.Size = new System.Drawing.Size(179, 21);
            this.cbCallPriority.TabIndex = 4;
            // 
            // ckEmergency
            // 
            this.ckEmergency.Location = new System.Drawing.Point(33, 203);
            this.ckEmergency.Name = "ckEmergency";
            this.ckEmergency.Size = new System.Drawing.Size(96, 24);
            this.ckEmergency.TabIndex = 11;
            this.ckEmergency.Text = "Emergency";
            // 
            // llPartitionAccessList
            // 
            this.llPartitionAccessList.AutoSize = true;
            this.llPartitionAccessList.Location = new System.Drawing.Point(382, 27);
            this.llPartitionAccessList.Name = "llPartitionAccessList";
            this.llPartitionAccessList.Size = new System.Drawing.Size(25, 13);
            this.llPartitionAccessList.TabIndex = 52;
            this.llPartitionAccessList.TabStop = true;
            this.llPartitionAccessList.Text = "Edit";
            this.llPartitionAccessList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartitionAccessList_LinkClicked);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(270, 147);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(24, 13);
            this.label13.TabIndex = 59;
            this.label13.Text = "sec";
            // 
            // udTransferCallbackTime
            // 
            this.udTransferCallbackTime.Location = new System.Drawing.Point(198, 142);
            this.udTransferCallbackTime.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.udTransferCallbackTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udTransferCallbackTime.Name = "udTransferCallbackTime";
            this.udTransferCallbackTime.Size = new System.Drawing.Size(64, 20);
            this.udTransferCallbackTime.TabIndex = 4;
            this.udTransferCallbackTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(30, 147);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(116, 13);
            this.label12.TabIndex = 57;
            this.label12.Text = "Transfer Callback Time";
            // 
            // cbTransferFailedMode
            // 
            this.cbTransferFailedMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTransferFailedMode.Location = new System.Drawing.Point(198, 118);
            this.cbTransferFailedMode.Name = "cbTransferFailedMode";
            this.cbTransferFailedMode.Size = new System.Drawing.Size(181, 21);
            this.cbTransferFailedMode.TabIndex = 4;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(30, 123);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(107, 13);
            this.label11.TabIndex = 56;
            this.label11.Text = "Transfer Failed Mode";
            // 
            // llParkGroup
            // 
            this.llParkGroup.AutoSize = true;
            this.llParkGroup.Location = new System.Drawing.Point(382, 73);
            this.llParkGroup.Name = "llParkGroup";
            this.llParkGroup.Size = new System.Drawing.Size(25, 13);
            this.llParkGroup.TabIndex = 54;
            this.llParkGroup.TabStop = true;
            this.llParkGroup.Text = "Edit";
            this.llParkGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llParkGroup_LinkClicked);
            // 
            // llCallPickupGroup
            // 
            this.llCallPickupGroup.AutoSize = true;
            this.llCallPickupGroup.Location = new System.Drawing.Point(382, 49);
            this.llCallPickupGroup.Name = "llCallPickupGroup";
            this.llCallPickupGroup.Size = new System.Drawing.Size(25, 13);
            this.llCallPickupGroup.TabIndex = 53;
            this.llCallPickupGroup.TabStop = true;
            this.llCallPickupGroup.Text = "Edit";
            this.llCallPickupGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llCallPickupGroup_LinkClicked);
            // 
            // llPartition
            // 
            this.llPartition.AutoSize = true;
            this.llPartition.Location = new System.Drawing.Point(382, 25);
            this.llPartition.Name = "llPartition";
            this.llPartition.Size = new System.Drawing.Size(25, 13);
            this.llPartition.TabIndex = 52;
            this.llPartition.TabStop = true;
            this.llPartition.Text = "Edit";
            this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
            // 
            // llAARGroup
            // 
            this.llAARGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llAARGroup.AutoSize = true;
            this.llAARGroup.Location = new System.Drawing.Point(390, 162);
            this.llAARGroup.Name = "llAARGroup";
            this.llAARGroup.Size = new System.Drawing.Size(25, 13);
            this.llAARGroup.TabIndex = 7;
            this.llAARGroup.TabStop = true;
            this.llAARGroup.Text = "Edit";
            this.llAARGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAARGroup_LinkClicked);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(26, 159);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(61, 13);
            this.label14.TabIndex = 58;
            this.label14.Text = "AAR Group";
            // 
            // cbAARGroup
            // 
            this.cbAARGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAARGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAARGroup.Location = new System.Drawing.Point(183, 156);
            this.cbAARGroup.Name = "cbAARGroup";
            this.cbAARGroup.Size = new System.Drawing.Size(204, 21);
            this.cbAARGroup.TabIndex = 6;
            this.cbAARGroup.SelectedIndexChanged += new System.EventHandler(this.cbAARGroup_SelectedIndexChanged);
            // 
            // tpInbound
            // 
            this.tpInbound.Controls.Add(this.tbCallerIdName);
            this.tpInbound.Controls.Add(this.label22);
            this.tpInbound.Controls.Add(this.ckOnHoldCallback);
            this.tpInbound.Controls.Add(this.ckAutoPickup);
            this.tpInbound.Controls.Add(this.llPartitionAccessList);
            this.tpInbound.Controls.Add(this.label8);
            this.tpInbound.Controls.Add(this.cbCallClass);
            this.tpInbound.Controls.Add(this.cbCallPriority);
            this.tpInbound.Controls.Add(this.label1);
            this.tpInbound.Controls.Add(this.lbPresentation);
            this.tpInbound.Controls.Add(this.tbCID);
            this.tpInbound.Controls.Add(this.cbPresentation);
            this.tpInbound.Controls.Add(this.lbCID);
            this.tpInbound.Location = new System.Drawing.Point(4, 22);
            this.tpInbound.Name = "tpInbound";
            this.tpInbound.Padding = new System.Windows.Forms.Padding(3);
            this.tpInbound.Size = new System.Drawing.Size(459, 337);
            this.tpInbound.TabIndex = 0;
            this.tpInbound.Text = "Inbound";
            this.tpInbound.UseVisualStyleBackColor = true;
            // 
            // tbCallerIdName
            // 
            this.tbCallerIdName.Location = new System.Drawing.Point(200, 95);
            this.tbCallerIdName.Name = "tbCallerIdName";
            this.tbCallerIdName.Size = new System.Drawing.Size(179, 20);
            this.tbCallerIdName.TabIndex = 3;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(32, 100);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(78, 13);
            this.label22.TabIndex = 58;
            this.label22.Text = "Caller ID Name";
            // 
            // ckOnHoldCallback
            // 
            this.ckOnHoldCallback.Location = new System.Drawing.Point(35, 174);
            this.ckOnHoldCallback.Name = "ckOnHoldCallback";
            this.ckOnHoldCallback.Size = new System.Drawing.Size(128, 24);
            this.ckOnHoldCallback.TabIndex = 11;
            this.ckOnHoldCallback.Text = "On-Hold Call Back";
            // 
            // ckAutoPickup
            // 
            this.ckAutoPickup.Location = new System.Drawing.Point(35, 154);
            this.ckAutoPickup.Name = "ckAutoPickup";
            this.ckAutoPickup.Size = new System.Drawing.Size(128, 24);
            this.ckAutoPickup.TabIndex = 10;
            this.ckAutoPickup.Text = "Auto Pickup";
            // 
            // tpOutbound
            // 
            this.tpOutbound.Controls.Add(this.label21);
            this.tpOutbound.Controls.Add(this.cbConnPartyPresentation);
            this.tpOutbound.Controls.Add(this.ckAllowSimulCall);
            this.tpOutbound.Controls.Add(this.label13);
            this.tpOutbound.Controls.Add(this.label9);
            this.tpOutbound.Controls.Add(this.udTransferCallbackTime);
            this.tpOutbound.Controls.Add(this.ckViewParkGroupList);
            this.tpOutbound.Controls.Add(this.label12);
            this.tpOutbound.Controls.Add(this.ckEmergency);
            this.tpOutbound.Controls.Add(this.cbTransferFailedMode);
            this.tpOutbound.Controls.Add(this.m_ckCallWaiting);
            this.tpOutbound.Controls.Add(this.label11);
            this.tpOutbound.Controls.Add(this.label3);
            this.tpOutbound.Controls.Add(this.llParkGroup);
            this.tpOutbound.Controls.Add(this.cbParkGroup);
            this.tpOutbound.Controls.Add(this.llCallPickupGroup);
            this.tpOutbound.Controls.Add(this.cbCallPickup);
            this.tpOutbound.Controls.Add(this.llPartition);
            this.tpOutbound.Controls.Add(this.label6);
            this.tpOutbound.Controls.Add(this.cbPartition);
            this.tpOutbound.Location = new System.Drawing.Point(4, 22);
            this.tpOutbound.Name = "tpOutbound";
            this.tpOutbound.Padding = new System.Windows.Forms.Padding(3);
            this.tpOutbound.Size = new System.Drawing.Size(459, 337);
            this.tpOutbound.TabIndex = 1;
            this.tpOutbound.Text = "Outbound";
            this.tpOutbound.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(30, 98);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(148, 13);
            this.label21.TabIndex = 64;
            this.label21.Text = "Connected Party Presentation";
            // 
            // cbConnPartyPresentation
            // 
            this.cbConnPartyPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConnPartyPresentation.Location = new System.Drawing.Point(198, 93);
            this.cbConnPartyPresentation.Name = "cbConnPartyPresentation";
            this.cbConnPartyPresentation.Size = new System.Drawing.Size(181, 21);
            this.cbConnPartyPresentation.TabIndex = 3;
            // 
            // ckAllowSimulCall
            // 
            this.ckAllowSimulCall.Checked = true;
            this.ckAllowSimulCall.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAllowSimulCall.Location = new System.Drawing.Point(33, 250);
            this.ckAllowSimulCall.Name = "ckAllowSimulCall";
            this.ckAllowSimulCall.Size = new System.Drawing.Size(168, 24);
            this.ckAllowSimulCall.TabIndex = 60;
            this.ckAllowSimulCall.Text = "Allow Simultaneous Call";
            // 
            // tpCallForwarding
            // 
            this.tpCallForwarding.Controls.Add(this.ckAbsence);
            this.tpCallForwarding.Controls.Add(this.label7);
            this.tpCallForwarding.Controls.Add(this.ckForwardTypeAll);
            this.tpCallForwarding.Controls.Add(this.tbNoAnswerTimeout);
            this.tpCallForwarding.Controls.Add(this.ckNoAnswerTimeout);
            this.tpCallForwarding.Controls.Add(this.tbForwardTypeAll);
            this.tpCallForwarding.Controls.Add(this.tbForwardTypeBusy);
            this.tpCallForwarding.Controls.Add(this.ckVmNoAnswer);
            this.tpCallForwarding.Controls.Add(this.tbForwardTypeNoAnswer);
            this.tpCallForwarding.Controls.Add(this.ckVmBusy);
            this.tpCallForwarding.Controls.Add(this.ckForwardTypeBusy);
            this.tpCallForwarding.Controls.Add(this.ckVmUnConditional);
            this.tpCallForwarding.Controls.Add(this.ckForwardTypeNoAnswer);
            this.tpCallForwarding.Controls.Add(this.cbPalUnconditional);
            this.tpCallForwarding.Controls.Add(this.cbPalNoAnswer);
            this.tpCallForwarding.Controls.Add(this.cbPalBusy);
            this.tpCallForwarding.Controls.Add(this.label10);
            this.tpCallForwarding.Controls.Add(this.label5);
            this.tpCallForwarding.Controls.Add(this.label2);
            this.tpCallForwarding.Location = new System.Drawing.Point(4, 22);
            this.tpCallForwarding.Name = "tpCallForwarding";
            this.tpCallForwarding.Padding = new System.Windows.Forms.Padding(3);
            this.tpCallForwarding.Size = new System.Drawing.Size(459, 337);
            this.tpCallForwarding.TabIndex = 2;
            this.tpCallForwarding.Text = "Call Forwarding";
            this.tpCallForwarding.UseVisualStyleBackColor = true;
            // 
            // ckAbsence
            // 
            this.ckAbsence.AutoSize = true;
            this.ckAbsence.Location = new System.Drawing.Point(30, 143);
            this.ckAbsence.Name = "ckAbsence";
            this.ckAbsence.Size = new System.Drawing.Size(68, 17);
            this.ckAbsence.TabIndex = 22;
            this.ckAbsence.Text = "Absence";
            this.ckAbsence.UseVisualStyleBackColor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ckbEnableMessageBox);
            this.tabPage1.Controls.Add(this.ckbCreateMessageBox);
            this.tabPage1.Controls.Add(this.gbMessageBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(459, 337);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "Unified Message";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ckbEnableMessageBox
            // 
            this.ckbEnableMessageBox.AutoSize = true;
            this.ckbEnableMessageBox.Checked = true;
            this.ckbEnableMessageBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbEnableMessageBox.Location = new System.Drawing.Point(185, 293);
            this.ckbEnableMessageBox.Name = "ckbEnableMessageBox";
            this.ckbEnableMessageBox.Size = new System.Drawing.Size(126, 17);
            this.ckbEnableMessageBox.TabIndex = 27;
            this.ckbEnableMessageBox.Text = "Enable Message Box";
            this.ckbEnableMessageBox.UseVisualStyleBackColor = true;
            // 
            // ckbCreateMessageBox
            // 
            this.ckbCreateMessageBox.AutoSize = true;
            this.ckbCreateMessageBox.Location = new System.Drawing.Point(16, 293);
            this.ckbCreateMessageBox.Name = "ckbCreateMessageBox";
            this.ckbCreateMessageBox.Size = new System.Drawing.Size(124, 17);
            this.ckbCreateMessageBox.TabIndex = 26;
            this.ckbCreateMessageBox.Text = "Create Message Box";
            this.ckbCreateMessageBox.UseVisualStyleBackColor = true;
            this.ckbCreateMessageBox.CheckedChanged += new System.EventHandler(this.ckbCreateMessageBox_CheckedChanged);
            // 
            // gbMessageBox
            // 
            this.gbMessageBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMessageBox.Controls.Add(this.gbMailMediaType);
            this.gbMessageBox.Controls.Add(this.gbEmailNotification);
            this.gbMessageBox.Controls.Add(this.gbOverQuota);
            this.gbMessageBox.Controls.Add(this.tbHDDQuota);
            this.gbMessageBox.Controls.Add(this.lbHDDQuota);
            this.gbMessageBox.Controls.Add(this.tbVideoLengthMax);
            this.gbMessageBox.Controls.Add(this.label18);
            this.gbMessageBox.Controls.Add(this.tbVideoLengthMin);
            this.gbMessageBox.Controls.Add(this.lbVideoLength);
            this.gbMessageBox.Controls.Add(this.tbAudioLengthMax);
            this.gbMessageBox.Controls.Add(this.label20);
            this.gbMessageBox.Controls.Add(this.tbAudioLengthMin);
            this.gbMessageBox.Controls.Add(this.lbAudioLength);
            this.gbMessageBox.Controls.Add(this.ckbUsePersonalConfiguration);
            this.gbMessageBox.Location = new System.Drawing.Point(16, 16);
            this.gbMessageBox.Name = "gbMessageBox";
            this.gbMessageBox.Size = new System.Drawing.Size(422, 268);
            this.gbMessageBox.TabIndex = 24;
            this.gbMessageBox.TabStop = false;
            this.gbMessageBox.Text = "       Use Personal Configuration";
            // 
            // gbMailMediaType
            // 
            this.gbMailMediaType.Controls.Add(this.rbVideo);
            this.gbMailMediaType.Controls.Add(this.rbAudio);
            this.gbMailMediaType.Enabled = false;
            this.gbMailMediaType.Location = new System.Drawing.Point(18, 105);
            this.gbMailMediaType.Name = "gbMailMediaType";
            this.gbMailMediaType.Size = new System.Drawing.Size(179, 63);
            this.gbMailMediaType.TabIndex = 37;
            this.gbMailMediaType.TabStop = false;
            this.gbMailMediaType.Text = "Received Message Media Type";
            // 
            // rbVideo
            // 
            this.rbVideo.AutoSize = true;
            this.rbVideo.Enabled = false;
            this.rbVideo.Location = new System.Drawing.Point(18, 39);
            this.rbVideo.Name = "rbVideo";
            this.rbVideo.Size = new System.Drawing.Size(91, 17);
            this.rbVideo.TabIndex = 1;
            this.rbVideo.TabStop = true;
            this.rbVideo.Text = "Audio + Video";
            this.rbVideo.UseVisualStyleBackColor = true;
            // 
            // rbAudio
            // 
            this.rbAudio.AutoSize = true;
            this.rbAudio.Checked = true;
            this.rbAudio.Location = new System.Drawing.Point(18, 17);
            this.rbAudio.Name = "rbAudio";
            this.rbAudio.Size = new System.Drawing.Size(52, 17);
            this.rbAudio.TabIndex = 0;
            this.rbAudio.TabStop = true;
            this.rbAudio.Text = "Audio";
            this.rbAudio.UseVisualStyleBackColor = true;
            // 
            // gbEmailNotification
            // 
            this.gbEmailNotification.Controls.Add(this.ckbDeleteNotification);
            this.gbEmailNotification.Controls.Add(this.ckbAttackMediaFile);
            this.gbEmailNotification.Controls.Add(this.ckbEmailNotification);
            this.gbEmailNotification.Enabled = false;
            this.gbEmailNotification.Location = new System.Drawing.Point(18, 179);
            this.gbEmailNotification.Name = "gbEmailNotification";
            this.gbEmailNotification.Size = new System.Drawing.Size(385, 69);
            this.gbEmailNotification.TabIndex = 37;
            this.gbEmailNotification.TabStop = false;
            this.gbEmailNotification.Text = "     Enable Email Notification";
            // 
            // ckbDeleteNotification
            // 
            this.ckbDeleteNotification.AutoSize = true;
            this.ckbDeleteNotification.Location = new System.Drawing.Point(18, 43);
            this.ckbDeleteNotification.Name = "ckbDeleteNotification";
            this.ckbDeleteNotification.Size = new System.Drawing.Size(185, 17);
            this.ckbDeleteNotification.TabIndex = 2;
            this.ckbDeleteNotification.Text = "Delete File After Email Notification";
            this.ckbDeleteNotification.UseVisualStyleBackColor = true;
            // 
            // ckbAttackMediaFile
            // 
            this.ckbAttackMediaFile.AutoSize = true;
            this.ckbAttackMediaFile.Checked = true;
            this.ckbAttackMediaFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbAttackMediaFile.Location = new System.Drawing.Point(18, 21);
            this.ckbAttackMediaFile.Name = "ckbAttackMediaFile";
            this.ckbAttackMediaFile.Size = new System.Drawing.Size(120, 17);
            this.ckbAttackMediaFile.TabIndex = 1;
            this.ckbAttackMediaFile.Text = "Attach File To Email";
            this.ckbAttackMediaFile.UseVisualStyleBackColor = true;
            this.ckbAttackMediaFile.CheckedChanged += new System.EventHandler(this.ckbAttackMediaFile_CheckedChanged);
            // 
            // ckbEmailNotification
            // 
            this.ckbEmailNotification.AutoSize = true;
            this.ckbEmailNotification.Checked = true;
            this.ckbEmailNotification.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbEmailNotification.Location = new System.Drawing.Point(9, 0);
            this.ckbEmailNotification.Name = "ckbEmailNotification";
            this.ckbEmailNotification.Size = new System.Drawing.Size(15, 14);
            this.ckbEmailNotification.TabIndex = 0;
            this.ckbEmailNotification.UseVisualStyleBackColor = true;
            this.ckbEmailNotification.CheckedChanged += new System.EventHandler(this.ckbEmailNotification_CheckedChanged);
            // 
            // gbOverQuota
            // 
            this.gbOverQuota.Controls.Add(this.rbBlockNewMail);
            this.gbOverQuota.Controls.Add(this.rbDeleteOldMail);
            this.gbOverQuota.Enabled = false;
            this.gbOverQuota.Location = new System.Drawing.Point(217, 105);
            this.gbOverQuota.Name = "gbOverQuota";
            this.gbOverQuota.Size = new System.Drawing.Size(186, 63);
            this.gbOverQuota.TabIndex = 36;
            this.gbOverQuota.TabStop = false;
            this.gbOverQuota.Text = "Over HDD Quota";
            // 
            // rbBlockNewMail
            // 
            this.rbBlockNewMail.AutoSize = true;
            this.rbBlockNewMail.Location = new System.Drawing.Point(12, 39);
            this.rbBlockNewMail.Name = "rbBlockNewMail";
            this.rbBlockNewMail.Size = new System.Drawing.Size(123, 17);
            this.rbBlockNewMail.TabIndex = 1;
            this.rbBlockNewMail.TabStop = true;
            this.rbBlockNewMail.Text = "Block New Message";
            this.rbBlockNewMail.UseVisualStyleBackColor = true;
            // 
            // rbDeleteOldMail
            // 
            this.rbDeleteOldMail.AutoSize = true;
            this.rbDeleteOldMail.Checked = true;
            this.rbDeleteOldMail.Location = new System.Drawing.Point(12, 17);
            this.rbDeleteOldMail.Name = "rbDeleteOldMail";
            this.rbDeleteOldMail.Size = new System.Drawing.Size(121, 17);
            this.rbDeleteOldMail.TabIndex = 0;
            this.rbDeleteOldMail.TabStop = true;
            this.rbDeleteOldMail.Text = "Delete Old Message";
            this.rbDeleteOldMail.UseVisualStyleBackColor = true;
            // 
            // tbHDDQuota
            // 
            this.tbHDDQuota.Enabled = false;
            this.tbHDDQuota.Location = new System.Drawing.Point(217, 72);
            this.tbHDDQuota.Name = "tbHDDQuota";
            this.tbHDDQuota.Size = new System.Drawing.Size(186, 20);
            this.tbHDDQuota.TabIndex = 35;
            this.tbHDDQuota.Text = "30";
            // 
            // lbHDDQuota
            // 
            this.lbHDDQuota.AutoSize = true;
            this.lbHDDQuota.Enabled = false;
            this.lbHDDQuota.Location = new System.Drawing.Point(15, 77);
            this.lbHDDQuota.Name = "lbHDDQuota";
            this.lbHDDQuota.Size = new System.Drawing.Size(85, 13);
            this.lbHDDQuota.TabIndex = 34;
            this.lbHDDQuota.Text = "HDD Quota(MB)";
            // 
            // tbVideoLengthMax
            // 
            this.tbVideoLengthMax.Enabled = false;
            this.tbVideoLengthMax.Location = new System.Drawing.Point(322, 45);
            this.tbVideoLengthMax.Name = "tbVideoLengthMax";
            this.tbVideoLengthMax.Size = new System.Drawing.Size(81, 20);
            this.tbVideoLengthMax.TabIndex = 33;
            this.tbVideoLengthMax.Text = "60";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Enabled = false;
            this.label18.Location = new System.Drawing.Point(302, 51);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(14, 13);
            this.label18.TabIndex = 32;
            this.label18.Text = "~";
            // 
            // tbVideoLengthMin
            // 
            this.tbVideoLengthMin.Enabled = false;
            this.tbVideoLengthMin.Location = new System.Drawing.Point(217, 45);
            this.tbVideoLengthMin.Name = "tbVideoLengthMin";
            this.tbVideoLengthMin.Size = new System.Drawing.Size(78, 20);
            this.tbVideoLengthMin.TabIndex = 31;
            this.tbVideoLengthMin.Text = "3";
            // 
            // lbVideoLength
            // 
            this.lbVideoLength.AutoSize = true;
            this.lbVideoLength.Enabled = false;
            this.lbVideoLength.Location = new System.Drawing.Point(15, 50);
            this.lbVideoLength.Name = "lbVideoLength";
            this.lbVideoLength.Size = new System.Drawing.Size(162, 13);
            this.lbVideoLength.TabIndex = 30;
            this.lbVideoLength.Text = "Video Message Length(seconds)";
            // 
            // tbAudioLengthMax
            // 
            this.tbAudioLengthMax.Enabled = false;
            this.tbAudioLengthMax.Location = new System.Drawing.Point(322, 18);
            this.tbAudioLengthMax.Name = "tbAudioLengthMax";
            this.tbAudioLengthMax.Size = new System.Drawing.Size(81, 20);
            this.tbAudioLengthMax.TabIndex = 29;
            this.tbAudioLengthMax.Text = "60";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Enabled = false;
            this.label20.Location = new System.Drawing.Point(302, 24);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(14, 13);
            this.label20.TabIndex = 28;
            this.label20.Text = "~";
            // 
            // tbAudioLengthMin
            // 
            this.tbAudioLengthMin.Enabled = false;
            this.tbAudioLengthMin.Location = new System.Drawing.Point(217, 18);
            this.tbAudioLengthMin.Name = "tbAudioLengthMin";
            this.tbAudioLengthMin.Size = new System.Drawing.Size(78, 20);
            this.tbAudioLengthMin.TabIndex = 27;
            this.tbAudioLengthMin.Text = "3";
            // 
            // lbAudioLength
            // 
            this.lbAudioLength.AutoSize = true;
            this.lbAudioLength.Enabled = false;
            this.lbAudioLength.Location = new System.Drawing.Point(15, 24);
            this.lbAudioLength.Name = "lbAudioLength";
            this.lbAudioLength.Size = new System.Drawing.Size(162, 13);
            this.lbAudioLength.TabIndex = 26;
            this.lbAudioLength.Text = "Audio Message Length(seconds)";
            // 
            // ckbUsePersonalConfiguration
            // 
            this.ckbUsePersonalConfiguration.AutoSize = true;
            this.ckbUsePersonalConfiguration.Location = new System.Drawing.Point(12, 1);
            this.ckbUsePersonalConfiguration.Name = "ckbUsePersonalConfiguration";
            this.ckbUsePersonalConfiguration.Size = new System.Drawing.Size(15, 14);
            this.ckbUsePersonalConfiguration.TabIndex = 25;
            this.ckbUsePersonalConfiguration.UseVisualStyleBackColor = true;
            this.ckbUsePersonalConfiguration.CheckedChanged += new System.EventHandler(this.ckbUsePersonalConfiguration_CheckedChanged);
            // 
            // tbExternalPhoneNumber
            // 
            this.tbExternalPhoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbExternalPhoneNumber.Location = new System.Drawing.Point(183, 132);
            this.tbExternalPhoneNumber.Name = "tbExternalPhoneNumber";
            this.tbExternalPhoneNumber.Size = new System.Drawing.Size(254, 20);
            this.tbExternalPhoneNumber.TabIndex = 5;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(26, 135);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(119, 13);
            this.label15.TabIndex = 61;
            this.label15.Text = "External Phone Number";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(26, 207);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(69, 13);
            this.label16.TabIndex = 63;
            this.label16.Text = "Address Pool";
            // 
            // cbAddressPool
            // 
            this.cbAddressPool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAddressPool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAddressPool.Location = new System.Drawing.Point(183, 204);
            this.cbAddressPool.Name = "cbAddressPool";
            this.cbAddressPool.Size = new System.Drawing.Size(204, 21);
            this.cbAddressPool.TabIndex = 8;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tpGeneral);
            this.tabControl.Controls.Add(this.tpInbound);
            this.tabControl.Controls.Add(this.tpOutbound);
            this.tabControl.Controls.Add(this.tpCallForwarding);
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tpRelational);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(467, 363);
            this.tabControl.TabIndex = 64;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.groupBox2);
            this.tpGeneral.Controls.Add(this.label16);
            this.tpGeneral.Controls.Add(this.lbDash);
            this.tpGeneral.Controls.Add(this.cbAddressPool);
            this.tpGeneral.Controls.Add(this.lbAddressNumber);
            this.tpGeneral.Controls.Add(this.tbExternalPhoneNumber);
            this.tpGeneral.Controls.Add(this.lbRangeNumber);
            this.tpGeneral.Controls.Add(this.label15);
            this.tpGeneral.Controls.Add(this.label4);
            this.tpGeneral.Controls.Add(this.lbIncrement);
            this.tpGeneral.Controls.Add(this.llRecordingGroup);
            this.tpGeneral.Controls.Add(this.llAARGroup);
            this.tpGeneral.Controls.Add(this.tbAddressNumber);
            this.tpGeneral.Controls.Add(this.label23);
            this.tpGeneral.Controls.Add(this.label14);
            this.tpGeneral.Controls.Add(this.tbRange_1);
            this.tpGeneral.Controls.Add(this.cbRecordingGroup);
            this.tpGeneral.Controls.Add(this.cbAARGroup);
            this.tpGeneral.Controls.Add(this.tbRange_2);
            this.tpGeneral.Controls.Add(this.tbIncrement);
            this.tpGeneral.Controls.Add(this.tbDescription);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(459, 337);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // llRecordingGroup
            // 
            this.llRecordingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llRecordingGroup.AutoSize = true;
            this.llRecordingGroup.Location = new System.Drawing.Point(390, 186);
            this.llRecordingGroup.Name = "llRecordingGroup";
            this.llRecordingGroup.Size = new System.Drawing.Size(25, 13);
            this.llRecordingGroup.TabIndex = 7;
            this.llRecordingGroup.TabStop = true;
            this.llRecordingGroup.Text = "Edit";
            this.llRecordingGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llRecordingGroup_LinkClicked);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(26, 183);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(88, 13);
            this.label23.TabIndex = 58;
            this.label23.Text = "Recording Group";
            // 
            // cbRecordingGroup
            // 
            this.cbRecordingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRecordingGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRecordingGroup.Location = new System.Drawing.Point(183, 180);
            this.cbRecordingGroup.Name = "cbRecordingGroup";
            this.cbRecordingGroup.Size = new System.Drawing.Size(204, 21);
            this.cbRecordingGroup.TabIndex = 7;
            this.cbRecordingGroup.SelectedIndexChanged += new System.EventHandler(this.cbRecordingGroup_SelectedIndexChanged);
            // 
            // tpRelational
            // 
            this.tpRelational.Controls.Add(this.lvUsers);
            this.tpRelational.Controls.Add(this.label17);
            this.tpRelational.Controls.Add(this.lvTerminals);
            this.tpRelational.Controls.Add(this.label19);
            this.tpRelational.Location = new System.Drawing.Point(4, 22);
            this.tpRelational.Name = "tpRelational";
            this.tpRelational.Padding = new System.Windows.Forms.Padding(3);
            this.tpRelational.Size = new System.Drawing.Size(459, 337);
            this.tpRelational.TabIndex = 1;
            this.tpRelational.Text = "Relational Information";
            this.tpRelational.UseVisualStyleBackColor = true;
            // 
            // lvUsers
            // 
            this.lvUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5});
            this.lvUsers.FullRowSelect = true;
            this.lvUsers.GridLines = true;
            this.lvUsers.IsSubItemNotChanged = false;
            this.lvUsers.Location = new System.Drawing.Point(23, 175);
            this.lvUsers.MultiSelect = false;
            this.lvUsers.Name = "lvUsers";
            this.lvUsers.Size = new System.Drawing.Size(413, 144);
            this.lvUsers.TabIndex = 17;
            this.lvUsers.UseCompatibleStateImageBehavior = false;
            this.lvUsers.View = System.Windows.Forms.View.Details;
            this.lvUsers.DoubleClick += new System.EventHandler(this.lvUsers_DoubleClick);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 130;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "User ID";
            this.columnHeader5.Width = 250;
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(23, 157);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(413, 18);
            this.label17.TabIndex = 16;
            this.label17.Text = " Users";
            // 
            // lvTerminals
            // 
            this.lvTerminals.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvTerminals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvTerminals.FullRowSelect = true;
            this.lvTerminals.GridLines = true;
            this.lvTerminals.IsSubItemNotChanged = false;
            this.lvTerminals.Location = new System.Drawing.Point(23, 36);
            this.lvTerminals.MultiSelect = false;
            this.lvTerminals.Name = "lvTerminals";
            this.lvTerminals.Size = new System.Drawing.Size(413, 118);
            this.lvTerminals.TabIndex = 17;
            this.lvTerminals.UseCompatibleStateImageBehavior = false;
            this.lvTerminals.View = System.Windows.Forms.View.Details;
            this.lvTerminals.DoubleClick += new System.EventHandler(this.lvTerminals_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 130;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Model";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "IP Address";
            this.columnHeader3.Width = 150;
            // 
            // label19
            // 
            this.label19.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(23, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(413, 16);
            this.label19.TabIndex = 16;
            this.label19.Text = " Terminals";
            // 
            // PhoneAddressPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(493, 424);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PhoneAddressPropertiesFrm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Phone Number Properties";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PhoneAddressPropertiesFrm_FormClosed);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udTransferCallbackTime)).EndInit();
            this.tpInbound.ResumeLayout(false);
            this.tpInbound.PerformLayout();
            this.tpOutbound.ResumeLayout(false);
            this.tpOutbound.PerformLayout();
            this.tpCallForwarding.ResumeLayout(false);
            this.tpCallForwarding.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.gbMessageBox.ResumeLayout(false);
            this.gbMessageBox.PerformLayout();
            this.gbMailMediaType.ResumeLayout(false);
            this.gbMailMediaType.PerformLayout();
            this.gbEmailNotification.ResumeLayout(false);
            this.gbEmailNotification.PerformLayout();
            this.gbOverQuota.ResumeLayout(false);
            this.gbOverQuota.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            this.tpRelational.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		
        #region Event(SSCP) Section
        /// <summary>
        /// Reply callback from a mailbox-server session. Only replies with target 0 and a request
        /// object are handled, and only the mailbox-operation command is acted on.
        /// </summary>
        public void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp) {
            try {
                // The cast is used only to print the command name in the trace.
                Cmds tmpCmds = (Cmds)cmd;

                Trace.WriteLine("===========================================================================================");
                Trace.WriteLine("===== Session Event cmd[" + cmd + "][" + tmpCmds.ToString() + "] cmdType[" + cmdType + "] target[" + target + "]");
                Trace.WriteLine("===========================================================================================");

                // Replies addressed to a non-zero target are dropped after a trace line.
                if (target != 0) {
                    Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
                    return;
                }
                if (requestMsg == null)
                    return;

                // Other commands from the same session are ignored by this dialog.
                if (cmd == (int)Cmds.SSCP_OperateMailBox) {
                    Event_SSCP_OperateMailBox(arg, sSessionIp);
                }
            } catch (Exception e) {
                Trace.WriteLine(e.StackTrace);
                // The stack trace is written first, and then the exception goes back to the
                // session that raised the event.
                throw e;
            }

        }
        /// <summary>
        /// The callback arrives off the UI thread and is marshalled with BeginInvoke. If it is
        /// already on the UI thread, InvokeRequired is false and nothing is done.
        /// </summary>
        public void Event_SSCP_OperateMailBox(object argument, string sSessionIp) {
            if (this.InvokeRequired) {
                // Wraps SscpReceived, whose two parameters match the two values packed below.
                SscpReceivedInvokeHandler sirh = new SscpReceivedInvokeHandler(SscpReceived);
                object[] p1 = new object[] { argument, sSessionIp };
                // BeginInvoke queues the call on the UI thread and returns at once, so the session
                // thread is not held while dialogs open.
                this.BeginInvoke(sirh, p1);
            }
        }

        private void SscpReceived(object arg, string sSessionIp) {
            // The as cast yields null for any other payload type, which is traced and ignored.
            SSCPOperateMailBox m_oRetOperateMailBox = arg as SSCPOperateMailBox;
            if (m_oRetOperateMailBox == null) {
                Trace.WriteLine("인자값없음! 이벤트 무시");
                return;
            }

            // Set only when the reply just counted was the last one expected.
            bool bAllReplied = false;
            // A result id of 0 counts as success. When every session has replied, the counter and
            // the pool set are reset for the next save, and failures of other sessions are shown.
            if (m_oRetOperateMailBox.ResultId == 0) {
                // Example with two sessions: the first success makes the counter 1, and the second
                // makes it 2, which equals the session count and ends the round.
                m_nClusterSeq++;

                // The counter counts replies, not distinct sessions.
                if (m_nClusterSeq == m_oUMSSessionHash.Count) {
                    m_nClusterSeq = 0;
                    m_oAddressPoolList.Clear();
                    // Failures collected earlier in this round from other sessions still open the
                    // failure dialog here.
                    if (m_oMessageBoxHash.Count > 0) LoadFailMessageBox(m_oRetOperateMailBox);
                    bAllReplied = true;
                }
                Trace.WriteLine("SSCP Operate MessageBox 성공! resultCode[" + m_oRetOperateMailBox.ResultId + "]");
            } else {
                ArrayList aFailAddressId;

				// A failure is recorded under the session IP on every page. Only the last page
				// advances the server counter, and the failure dialog opens once all servers have
				// sent their final page.
				if (m_oRetOperateMailBox.CurrentPage == m_oRetOperateMailBox.TotalPage) {
					if (!m_oMessageBoxHash.ContainsKey(sSessionIp)) {
						aFailAddressId = new ArrayList();
						// The failing address id is stored as text under the session IP.
						aFailAddressId.Add(m_oRetOperateMailBox.AddressId.ToString());
						m_oMessageBoxHash.Add(sSessionIp, aFailAddressId);
					} else {
						aFailAddressId = (ArrayList)m_oMessageBoxHash[sSessionIp];
						aFailAddressId.Add(m_oRetOperateMailBox.AddressId.ToString());
                    }

                    // Only the final page of a failure counts as that server's reply.
                    m_nClusterSeq++;

                    if (m_nClusterSeq == m_oUMSSessionHash.Count) {
                        m_nClusterSeq = 0;
                        // A failure was just recorded, so the dialog opens without checking the
                        // table size.
                        LoadFailMessageBox(m_oRetOperateMailBox);
                        bAllReplied = true;
                    }
                } else {
                    // Earlier pages only add to the failure table and leave the counter alone.
                    if (!m_oMessageBoxHash.ContainsKey(sSessionIp)) {
                        aFailAddressId = new ArrayList();
                        aFailAddressId.Add(m_oRetOperateMailBox.AddressId.ToString());
                        m_oMessageBoxHash.Add(sSessionIp, aFailAddressId);
                    } else {
                        aFailAddressId = (ArrayList)m_oMessageBoxHash[sSessionIp];
                        aFailAddressId.Add(m_oRetOperateMailBox.AddressId.ToString());
                    }
                }
				

                Trace.WriteLine("SSCP Operate MessageBox 실패! resultCode[" + m_oRetOperateMailBox.ResultId + "]");
            }
            // The dialog closes only once every mailbox server has sent its final reply.
            if (bAllReplied) {
                // Restores the wait cursor that btnOk_Click left on while the reply was pending.
                this.Cursor = Cursors.Default;
                Close();
            }
        }

        private delegate void FailMessageBoxHandeler(ArrayList oFailMessageBox, SSCPOperateMailBox oSSCPOperateMailBox);

        /// <summary>
        /// The failure dialog is shown modally, and the operation count is reset only after it is
        /// dismissed.
        /// </summary>
        private void LoadFailMessageBox(SSCPOperateMailBox oSSCPOperateMailBox) {
            // Receives the failure table keyed by session IP, the number table from the
            // constructor, the last reply, and the count of written entries.
            FailMessageBoxFrm frmMessageBox = new FailMessageBoxFrm(m_oServerNode, m_oMessageBoxHash, m_oAddressHash, oSSCPOperateMailBox, m_nOperateCount);
            // ShowDialog blocks here, so the count reset below waits until the user dismisses the
            // dialog.
            frmMessageBox.ShowDialog();
            m_nOperateCount = 0;
        }

        #endregion

        /// <summary>
        /// The ids here are the values stored under trans.fail.mode and conn.presen.type. The
        /// defaults are Callback and Allowed.
        /// </summary>
        private void InitCombo() {
            // Clearing first lets a second call start from an empty list instead of adding
            // duplicates.
            cbTransferFailedMode.Items.Clear();
            cbTransferFailedMode.Items.Add(new ListObject(0, "Announcement"));
            cbTransferFailedMode.Items.Add(new ListObject(1, "Callback"));
            // Index 1, Callback, is the default.
            cbTransferFailedMode.SelectedIndex = 1;

            cbConnPartyPresentation.Items.Clear();
            cbConnPartyPresentation.Items.Add(new ListObject(1, "Allowed"));
            cbConnPartyPresentation.Items.Add(new ListObject(2, "Restricted"));
            cbConnPartyPresentation.SelectedIndex = 0;
        }

        private void InitCIDShowType() {
            cbPresentation.Items.Clear();
            // Each item's key is the string form of a Common constant, and that key is what
            // cmatCIDShowT stores.
            cbPresentation.Items.Add(new ListObject(Common.CMAT_CID_SHOWT_DEFAULT.ToString(), "Default"));
            cbPresentation.Items.Add(new ListObject(Common.CMAT_CID_SHOWT_ALLOWED.ToString(), "Allowed"));
            cbPresentation.Items.Add(new ListObject(Common.CMAT_CID_SHOWT_RESTRICTED.ToString(), "Restricted"));
            cbPresentation.SelectedIndex = 0;
        }

        /// <summary>
        /// Eight priority levels, 0 to 7, with 4 as the default. The index is what gets stored.
        /// </summary>
        private void InitCallPriority() {
            cbCallPriority.Items.Clear();
            for (int i = 0; i < 8; i++) {
                // The item text equals its index, so "4" is both shown and stored.
                cbCallPriority.Items.Add(i.ToString());
            }
            cbCallPriority.SelectedIndex = 4;
        }

        /// <summary>
        /// The "N/A" entry with id -1 always sits at index 0. The save code treats index 0 as "no
        /// value" and deletes the attribute in modify mode.
        /// </summary>
        private void LoadCallClassList() {
            try {
                // The four "N/A" entries are added before the search, so they exist even if the
                // search throws.
                cbCallClass.Items.Add(new ListObject(-1, "N/A"));
                cbPalUnconditional.Items.Add(new ListObject(-1, "N/A"));
                cbPalNoAnswer.Items.Add(new ListObject(-1, "N/A"));
                cbPalBusy.Items.Add(new ListObject(-1, "N/A"));

                // Searches only under Common.PATH_CALLCLASSES for call class objects.
                ArrayList oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCallClass)", Common.PATH_CALLCLASSES);
                for (int i = 0; i < oArrayList.Count; i++) {
                    CLdapEntry entry = (CLdapEntry)oArrayList[i];
                    Hashtable oAttributes = entry.Attributes as Hashtable;
                    // The call class tag, not its directory id, is the value stored on the phone
                    // number. A class with no cmatTag or a non-numeric one throws and ends the
                    // loop at that point.
                    int tag = Int32.Parse(((CAttribute)oAttributes["cmatTag"]).Value);
                    // The cn value is the name shown in all four combos.
                    String name = ((CAttribute)oAttributes["cn"]).Value;
                    // Each item keeps its directory entry, which the Edit link uses to open the
                    // call class dialog.
                    cbCallClass.Items.Add(new ListObject(tag, name, entry));
                    cbPalBusy.Items.Add(new ListObject(tag, name, entry));
                    cbPalNoAnswer.Items.Add(new ListObject(tag, name, entry));
                    cbPalUnconditional.Items.Add(new ListObject(tag, name, entry));
                }
            } catch (Exception e) {
                // The error is shown and TimeoutRestart is called. Call classes read before the
                // failure stay in the combos.
                MessageBox.Show(e.Message);
                Common.Main.TimeoutRestart(m_oServerNode, e.Message);
            }

            // The index is set after the catch, so it still works if the directory search failed.
            // The "N/A" entry is always present.
            cbCallClass.SelectedIndex = 0;
            cbPalBusy.SelectedIndex = 0;
            cbPalNoAnswer.SelectedIndex = 0;
            cbPalUnconditional.SelectedIndex = 0;
        }

        /// <summary>
        /// Caps a range at 200 steps, counted with integer division. Example: 1000 to 1400 with
        /// increment 2 gives 200, which is allowed. Increment 1 gives 400, which is refused.
        /// Callers must ensure the increment is positive.
        /// </summary>
        private bool IsOverMaxRange(long nStart, long nEnd, int nIncrement) {
            // If the end is below the start, the quotient is zero or negative, and the range
            // passes this check.
            if (((nEnd - nStart) / nIncrement) > 200) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false after telling the user what is wrong. The checks run in order, and the
        /// first one that fails stops the rest.
        /// </summary>
        private bool IsValidateInputField() {
            try {
                AddressResult eAddressResult = AddressResult.arNotDuplicate;
                // The value passed on is the selected partition id as text. It stays empty when
                // "N/A" at index 0 is selected.
                string sSearchPath = "";
                
                if (cbPartition.SelectedIndex > 0)
                    sSearchPath = ((ListObject)cbPartition.SelectedItem).GetId().ToString();

                // The directory lookup only happens for a new single number or a changed number
                // or partition. Otherwise eAddressResult stays arNotDuplicate and the duplicate
                // checks below pass.
                if ((rbSingle.Checked && m_oContentType == ContentType.ctAdd)
                    || (m_oContentType == ContentType.ctModify && (m_sPrevAddressString.CompareTo(tbAddressNumber.Text) != 0 || cbPartition.isChanged()))) {
                    
                    // Common.IsInUseAddress sorts the number into unused, used in this partition,
                    // or used in another partition.
                    eAddressResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbAddressNumber.Text, sSearchPath);
                } 
                if (rbSingle.Checked && tbAddressNumber.Text.Length == 0) {
                    MessageBox.Show(this, "Please enter to phone number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // The pattern check also runs in range mode, where the number box may be empty.
                if (!Common.IsPatternChar(1, tbAddressNumber.Text)) {
                    tbAddressNumber.Focus();
                    MessageBox.Show(this, "Pattern Format Error! (" + tbAddressNumber.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // A number already in the same partition always blocks an add.
                if (rbSingle.Checked && m_oContentType == ContentType.ctAdd && eAddressResult == AddressResult.arDuplicateInPartition) {
                    MessageBox.Show(this, "Already registered phone number (" + tbAddressNumber.Text + ").",
                       "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // A duplicate in another partition is only a warning, and only when the global
                // setting asks for one. Otherwise it passes silently.
                if (rbSingle.Checked && m_oContentType == ContentType.ctAdd && eAddressResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE) {
                    if (MessageBox.Show(this, "Already registered phone number (" + tbAddressNumber.Text + ") in other partition.\r\nDo you want to add phone number?", 
                        "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                        return false;
                    }
                }
                // In modify mode the same block applies when either the number or the partition
                // changed.
                if (m_oContentType == ContentType.ctModify && (m_sPrevAddressString.CompareTo(tbAddressNumber.Text) != 0 || cbPartition.isChanged()) &&
                    eAddressResult == AddressResult.arDuplicateInPartition) {
                    MessageBox.Show(this, "Already registered phone number (" + tbAddressNumber.Text + ").",
                       "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // This warning only considers a changed number, so a partition change alone never
                // asks about other partitions.
                if (m_oContentType == ContentType.ctModify && m_sPrevAddressString.CompareTo(tbAddressNumber.Text) != 0 &&
                    eAddressResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE) {
                    if (MessageBox.Show(this, "Already registered phone number (" + tbAddressNumber.Text + ") in other partition.\r\nDo you want to add phone number?",
                        "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                        return false;
                    }
                }
                // An empty forward number is allowed when that case forwards to voicemail.
                if (ckForwardTypeAll.Checked & ckVmUnConditional.Checked == false & tbForwardTypeAll.Text.Length == 0) {
                    tabControl.SelectedTab = tpCallForwarding;
                    tbForwardTypeAll.Focus();
                    MessageBox.Show(this, "Please enter to unconditional forward number!", 
                        "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);                    
                    return false;
                } else if (ckForwardTypeBusy.Checked & ckVmBusy.Checked == false & tbForwardTypeBusy.Text.Length == 0) {
                    tabControl.SelectedTab = tpCallForwarding;
                    tbForwardTypeBusy.Focus();
                    MessageBox.Show(this, "Please enter to busy forward number!", 
                        "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);                    
                    return false;
                } else if (ckForwardTypeNoAnswer.Checked & ckVmNoAnswer.Checked == false & tbForwardTypeNoAnswer.Text.Length == 0) {
                    tabControl.SelectedTab = tpCallForwarding;
                    tbForwardTypeNoAnswer.Focus();
                    MessageBox.Show(this, "Please enter to no answer forward number!",
                        "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);                    
                    return false;
                }
                // An empty CID is allowed. Any other value must pass Common.IsNumeric.
                if (tbCID.Text.CompareTo("") != 0 && Common.IsNumeric(tbCID.Text) == false) {
                    tabControl.SelectedTab = tpInbound;
                    tbCID.Focus();
                    MessageBox.Show(this, "Only a numeric value permitted in a caller ID dn(CID)!",
                        "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);                    
                    return false;
                }
                // The external number follows the same rule but does not switch tabs first.
                if (tbExternalPhoneNumber.Text.CompareTo("") != 0 && Common.IsNumeric(tbExternalPhoneNumber.Text) == false) {
                    tbExternalPhoneNumber.Focus();
                    MessageBox.Show(this, "Only a numeric value permitted in a external phone number!",
                        "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // Only the first number of a range is checked against the directory. The other
                // numbers are not checked.
                if (rbRange.Checked) {
                    if (tbRange_1.Text.Length == 0 || tbRange_2.Text.Length == 0) {
                        MessageBox.Show(this, "Please enter to range phone number.",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);                        
                        return false;
                    } else if (tbIncrement.Text.Length == 0) {
                        MessageBox.Show(this, "Please enter to increment value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tbIncrement.Focus();
                        return false;
                    } else if (Common.IsNumeric(tbIncrement.Text) == false) {
                        MessageBox.Show(this, "Only a numeric value permitted in a increment value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tbIncrement.Focus();
                        return false;
                    } else if (Int32.Parse(tbIncrement.Text) <= 0) {
                        MessageBox.Show(this, "Increment value must be greater than 0!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tbIncrement.Focus();
                        return false;
                    } else if (Common.IsNumeric(tbRange_1.Text) == false || Common.IsNumeric(tbRange_2.Text) == false) {
                        MessageBox.Show(this, "Only a numeric value permitted in a number value!", 
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);                        
                        return false;
                    }
                    // All three fields have passed their checks by now, so they are parsed here
                    // only to size the range.
                    if (IsOverMaxRange(Int64.Parse(tbRange_1.Text), Int64.Parse(tbRange_2.Text), Int32.Parse(tbIncrement.Text))) {
                        MessageBox.Show(this, "Range of phone number can not pass over 200.",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    // Uses the same partition filter as the single-number check.
                    AddressResult eResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbRange_1.Text, sSearchPath);
                    if (eResult == AddressResult.arDuplicateInPartition) {
                        MessageBox.Show(this, "Already registered phone number (" + tbRange_1.Text + ").", 
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);                        
                        return false;
                    } else if (eResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE) {
                        if (MessageBox.Show(this, "Already registered phone number (" + tbRange_1.Text + ") in other partition.\r\nDo you want to add phone number?",
                            "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                            return false;
                        }
                    }
                }
                return true;
            } catch (Exception e) {
                // Rethrown so that btnOk_Click reports it and restarts the session.
                throw e;
            }
        }

        /// <summary>
        /// Builds cmatForwards in the same format the modify constructor parses. An empty ccid
        /// means the "N/A" entry at index 0 was selected.
        /// </summary>
        private string GetForwardsAttributeString() {
            // Example with only busy forwarding to 2002 and defaults elsewhere:
            // "all=FALSE/&all.ccid=&all.vmail=FALSE&busy=TRUE/2002&busy.ccid=&busy.vmail=FALSE&noanswer=FALSE/&noanswer.ccid=&noanswer.vmail=FALSE&noanswer.timeout.enable=FALSE&noanswer.timeout=10".
            StringBuilder sb = new StringBuilder();
            sb.Append("all=");
            if (ckForwardTypeAll.Checked)
                sb.Append("TRUE/"); 
            else            
                sb.Append("FALSE/");
            // The number is written even when the case is off, so a disabled forward keeps its
            // target across a save and reload.
            sb.Append(tbForwardTypeAll.Text);
            sb.Append("&all.ccid=");
            // The id written is the call class tag held in the item.
            if (cbPalUnconditional.SelectedIndex > 0)
                sb.Append(((ListObject)cbPalUnconditional.SelectedItem).GetId().ToString());
            sb.Append("&all.vmail=");
            if (ckVmUnConditional.Checked)
                sb.Append("TRUE");
            else
                sb.Append("FALSE");
            sb.Append("&busy=");
            if (ckForwardTypeBusy.Checked)
                sb.Append("TRUE/");
            else
                sb.Append("FALSE/");
            sb.Append(tbForwardTypeBusy.Text);
            sb.Append("&busy.ccid=");
            if (cbPalBusy.SelectedIndex > 0) 
                sb.Append(((ListObject)cbPalBusy.SelectedItem).GetId().ToString());
            sb.Append("&busy.vmail=");
            if (ckVmBusy.Checked)
                sb.Append("TRUE");
            else
                sb.Append("FALSE");
            sb.Append("&noanswer=");
            if (ckForwardTypeNoAnswer.Checked)
                sb.Append("TRUE/");
            else
                sb.Append("FALSE/");
            sb.Append(tbForwardTypeNoAnswer.Text);
            sb.Append("&noanswer.ccid=");
            if (cbPalNoAnswer.SelectedIndex > 0)
                sb.Append(((ListObject)cbPalNoAnswer.SelectedItem).GetId().ToString());
            sb.Append("&noanswer.vmail=");
            if (ckVmNoAnswer.Checked)
                sb.Append("TRUE");
            else
                sb.Append("FALSE");
            if (ckNoAnswerTimeout.Checked) {
                sb.Append("&noanswer.timeout.enable=TRUE");
            } else {
                sb.Append("&noanswer.timeout.enable=FALSE");
            }
            // The timeout text is written whether or not the timeout is enabled, so the value
            // survives turning it off.
            sb.Append("&noanswer.timeout=").Append(tbNoAnswerTimeout.Text);

            return sb.ToString();
        }

        /// <summary>
        /// Escapes the characters that are special in an LDAP search filter value, following the
        /// usual filter encoding. A null input is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string sValue) {
            if (sValue == null) return sValue;
            StringBuilder sb = new StringBuilder();
            // Example: "12*" becomes "12\2a" and "a(b)" becomes "a\28b\29". Every other character
            // is copied unchanged.
            foreach (char ch in sValue) {
                switch (ch) {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Moves linked entries from the old number to the new one. Users, terminals and conference
        /// rooms are handled with add-then-remove, so a failure between the two steps leaves both
        /// values present. Hunt groups have their packed string rewritten.
        /// </summary>
        private void ModifyBindedAddressString(string sPrevAddressString, string sCurrAddressString) {
            Hashtable oSetHash = new Hashtable();
            // The same one-attribute table is reused for every user, terminal and conference room
            // below.
            oSetHash.Add("cmatAddressString", new CAttribute("cmatAddressString", sCurrAddressString, false));
            // The old number is escaped only for the search filters. The raw value is still used
            // to remove the old attribute value.
            string sPrevFilterValue = EscapeLdapFilterValue(sPrevAddressString);
            
            // The user search uses searchAllDirectory under Common.PATH_USERS.
            ArrayList oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(cmatAddressString=" + sPrevFilterValue + ")(objectClass=cmocUser))",
                Common.PATH_USERS);
            // Only the first matching user is updated.
            if (oArrayList.Count > 0) {
                CLdapEntry entry = (CLdapEntry)oArrayList[0];
                string sUserDn = entry.getDn();
                ((DServer)m_oServerNode.DS).Ldap.addProperty(sUserDn, oSetHash);                                
                ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(sUserDn, "cmatAddressString", sPrevAddressString);
            }
            
            // Every matching terminal is updated, unlike users.
            oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(cmatAddressString=" + sPrevFilterValue + ")(objectClass=cmocTerminal))",
                Common.PATH_TERMINAL);
            if (oArrayList.Count > 0) {                
                for (int i = 0; i < oArrayList.Count; i++) {
                    CLdapEntry entry = (CLdapEntry)oArrayList[i];
                    string sTerminalDn = entry.getDn();
                    ((DServer)m_oServerNode.DS).Ldap.addProperty(sTerminalDn, oSetHash);
                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(sTerminalDn, "cmatAddressString", sPrevAddressString);
                }
            }
			
			//Search for the Hunt Group assigned the phone number.
			oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(cmatAddressT=" + Convert.ToInt32(AddressType.atHuntGroup) + ")(objectClass=cmocAddress))",
                Common.PATH_HUNT_GROUP);
			// Every hunt group is read and scanned. Members are '&'-separated "number=value"
			// pairs, and only the first entry matching the old number is renamed.
			if (oArrayList.Count > 0) {                
				for (int i = 0; i < oArrayList.Count; i++) {
					bool bCorrection = false;
					CLdapEntry entry = (CLdapEntry)oArrayList[i];
					string sHuntGroupDn = entry.getDn();
					// The hunt group search does not filter by number, so each group is read to
					// look for it.
					Hashtable oHashtable = ((DServer)m_oServerNode.DS).Ldap.getProperty(sHuntGroupDn);

					if (oHashtable.ContainsKey("cmatHuntGroups")) {
						// Only the first value of cmatHuntGroups is used.
						string sHuntGroups = (string)((CAttribute)oHashtable["cmatHuntGroups"]).getValues()[0];
						string[] aHuntGroups = sHuntGroups.Split((char)'&');
						
						int nPhoneIndex = 0;
						string sPrevAddressInfo = "";
						for (int j = 0; j < aHuntGroups.Length; j++) {
							// Example: with old 2001 and new 3001, "2001=1&2002=2" becomes
							// "3001=1&2002=2".
							string[] aHuntGroupInfo = aHuntGroups[j].Split((char)'=');
							// Exact string match on the number part.
							if (aHuntGroupInfo[0] == sPrevAddressString) {
								bCorrection = true;
								nPhoneIndex = j;
								// The value after '=' is kept, and only the number changes.
								sPrevAddressInfo = sCurrAddressString + "=" + aHuntGroupInfo[1];
								break;
							}
						}

						if (bCorrection) {
							aHuntGroups[nPhoneIndex] = sPrevAddressInfo;
							// Rejoining with '&' rebuilds the string in its original order.
							StringBuilder sb = new StringBuilder();
							for (int j = 0; j < aHuntGroups.Length; j++) {
								if (sb.Length > 0) sb.Append("&");
								sb.Append(aHuntGroups[j]);
							}
							ArrayList oValues = new ArrayList();
							oValues.Add(sb.ToString());
							Hashtable oSetProperty = new Hashtable();
							oSetProperty.Add("cmatHuntGroups", new CAttribute("cmatHuntGroups", oValues, false));
							((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sHuntGroupDn, oSetProperty);
						}
					}
				}
                // The last-modified marker on addresses is bumped whenever any hunt group exists,
                // even if none changed.
                Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
            }
			// In case of Conference Room
			ArrayList oConfRooms = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(cmatAddressString=" + sPrevFilterValue + ")(objectClass=cmocConference))",
                Common.PATH_CONFERENCE_ROOMS);
            if (oConfRooms.Count > 0) {

                for (int i = 0; i < oConfRooms.Count; i++) {
                    CLdapEntry entry = (CLdapEntry)oConfRooms[i];
                    string sConfRoomDn = entry.getDn();
                    ((DServer)m_oServerNode.DS).Ldap.addProperty(sConfRoomDn, oSetHash);
                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(sConfRoomDn, "cmatAddressString", sPrevAddressString);
                }

                // Conference rooms are marked modified only when at least one was found.
                Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_CONFERENCE_ROOMS);
            }
        }

        /// <summary>
        /// Saves the dialog. Only the attributes whose controls changed are written in modify mode,
        /// and all of them are written in add mode. After the directory write, a mailbox create or
        /// update is requested.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e) {
            
            try {
                // A failed check has already shown its own message, so the click just returns with
                // the dialog open.
                if (IsValidateInputField()) {
                    // If nothing changed, the dialog closes without writing anything.
                    if (Common.isChangedControl(this) == false) {
                        Close();
                        return;
                    }

                    this.Cursor = Cursors.WaitCursor;
                    // Collects every attribute to write. In modify mode a value of
                    // LdapModificationType.amtDelete asks for removal.
                    Hashtable oSetHash = new Hashtable();

                    // The address type is set only on creation and is never changed afterwards.
                    if (m_oContentType == ContentType.ctAdd)
                        oSetHash.Add("cmatAddressT", new CAttribute("cmatAddressT", Convert.ToInt32(AddressType.atPhoneNumber).ToString(), true));
                    if (Common.isUpdateAttribute(m_oContentType, tbDescription)) {
                        // In add mode an empty description writes nothing. In modify mode it
                        // deletes the stored one.
                        if (tbDescription.Text.Length > 0) {
                            oSetHash.Add("description", new CAttribute("description", tbDescription.Text, false));
                        } else if (m_oContentType == ContentType.ctModify) {
                            oSetHash.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
                        }
                    }
                    // These fourteen controls feed one attribute, so a change to any of them
                    // rewrites the whole forward string.
                    IDataModel[] oControls = new IDataModel[] { ckForwardTypeAll, tbForwardTypeAll, cbPalUnconditional, ckVmUnConditional,
                         ckForwardTypeBusy, tbForwardTypeBusy, ckForwardTypeNoAnswer, tbForwardTypeNoAnswer, cbPalBusy, ckVmBusy,
                         cbPalNoAnswer, ckVmNoAnswer, ckNoAnswerTimeout, tbNoAnswerTimeout};
                    if (Common.isUpdateAttribute(m_oContentType, oControls))
                        oSetHash.Add("cmatForwards", new CAttribute("cmatForwards", GetForwardsAttributeString(), false));
                    if (Common.isUpdateAttribute(m_oContentType, cbCallPickup)) {
						// Index 0 is the "none" entry, so only later items write an id. Choosing
						// it in modify mode deletes the attribute.
						if (cbCallPickup.SelectedIndex > 0) {
							oSetHash.Add("cmatPickupGroupId", new CAttribute("cmatPickupGroupId", ((ListObject)cbCallPickup.SelectedItem).GetId().ToString(), false));
						} else if (m_oContentType == ContentType.ctModify) {
							oSetHash.Add("cmatPickupGroupId", new CAttribute("cmatPickupGroupId", LdapModificationType.amtDelete));
						}
                    }
                    // Stores the call class tag held as the item id.
                    if (Common.isUpdateAttribute(m_oContentType, cbCallClass)) {
						if (cbCallClass.SelectedIndex > 0) {
							oSetHash.Add("cmatCallClassId", new CAttribute("cmatCallClassId", ((ListObject)cbCallClass.SelectedItem).GetId().ToString(), false));
						} else if (m_oContentType == ContentType.ctModify) {
							oSetHash.Add("cmatCallClassId", new CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
						}
                    }
                    if (Common.isUpdateAttribute(m_oContentType, cbPartition)) {
						if (cbPartition.SelectedIndex > 0) {
							oSetHash.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), false));
						} else if (m_oContentType == ContentType.ctModify) {
							oSetHash.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
						}
                    }                    
                    if (Common.isUpdateAttribute(m_oContentType, cbParkGroup)) {
						if (cbParkGroup.SelectedIndex > 0) {
							oSetHash.Add("cmatParkGroupId", new CAttribute("cmatParkGroupId", ((ListObject)cbParkGroup.SelectedItem).GetId().ToString(), false));
						} else if (m_oContentType == ContentType.ctModify) {
							oSetHash.Add("cmatParkGroupId", new CAttribute("cmatParkGroupId", LdapModificationType.amtDelete));
						}
                    }
                    // Unlike the group combos, booleans are always written as TRUE or FALSE and
                    // never deleted.
                    if (Common.isUpdateAttribute(m_oContentType, ckViewParkGroupList)) {
                        if (ckViewParkGroupList.Checked == true) {
                            oSetHash.Add("cmatIsViewPGList", new CAttribute("cmatIsViewPGList", "TRUE", false));
                        } else {
                            oSetHash.Add("cmatIsViewPGList", new CAttribute("cmatIsViewPGList", "FALSE", false));
                        }
                    }
                    if (Common.isUpdateAttribute(m_oContentType, m_ckCallWaiting)) {
                        if (m_ckCallWaiting.Checked == true) {
                            oSetHash.Add("cmatIsUseCallWaiting", new CAttribute("cmatIsUseCallWaiting", "TRUE", false));
                        } else { 
                            oSetHash.Add("cmatIsUseCallWaiting", new CAttribute("cmatIsUseCallWaiting", "FALSE", false));
                        }
                    }
                    if (Common.isUpdateAttribute(m_oContentType, cbPresentation)) {
                        ListObject oSelectItem = (ListObject)cbPresentation.SelectedItem;
						if (oSelectItem != null) {
							oSetHash.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", oSelectItem.GetKey(), false));
						}
                    }
                    if (Common.isUpdateAttribute(m_oContentType, tbCID)) {
						if (tbCID.Text.Length > 0) {
							oSetHash.Add("cmatMyCID", new CAttribute("cmatMyCID", tbCID.Text, false));
						} else if (m_oContentType == ContentType.ctModify) {
							oSetHash.Add("cmatMyCID", new CAttribute("cmatMyCID", LdapModificationType.amtDelete));
						}
                    }
                    // The stored value is the index 0 to 7, matching the load path.
                    if (Common.isUpdateAttribute(m_oContentType, cbCallPriority)) {
                        oSetHash.Add("cmatCallPriority", new CAttribute("cmatCallPriority", cbCallPriority.SelectedIndex.ToString(), false));
                    }

                    if (Common.isUpdateAttribute(m_oContentType, ckEmergency)) {
                        if (ckEmergency.Checked == true) {
                            oSetHash.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "TRUE", false));
                        } else {
                            oSetHash.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "FALSE", false));
                        }
                    }
                    // cmatProps is always rebuilt in full from all its controls, but it is written
                    // only when one of those controls changed.
                    StringBuilder sbCmatProps = new StringBuilder();
                    ListObject oItem = (ListObject)cbTransferFailedMode.SelectedItem;
                    sbCmatProps.Append("trans.fail.mode=").Append(oItem.GetId());
                    // The decimal value is appended as is, for example "&trans.timer=5".
                    sbCmatProps.Append("&trans.timer=").Append(udTransferCallbackTime.Value);
                    if (ckAllowSimulCall.Checked) {
                        sbCmatProps.Append("&allow.simul.call=TRUE");
                    } else {
                        sbCmatProps.Append("&allow.simul.call=FALSE");
                    }

                    oItem = (ListObject)cbConnPartyPresentation.SelectedItem;
                    sbCmatProps.Append("&conn.presen.type=").Append(oItem.GetId());
                    if (ckAutoPickup.Checked) {
                        sbCmatProps.Append("&auto.pickup=TRUE");
                    } else {
                        sbCmatProps.Append("&auto.pickup=FALSE");
                    }
                    if (ckOnHoldCallback.Checked) {
                        sbCmatProps.Append("&onhold.callback=TRUE");
                    } else {
                        sbCmatProps.Append("&onhold.callback=FALSE");
                    }
                    // An empty caller-ID name leaves the key out entirely.
                    if (tbCallerIdName.Text.Length > 0) {
                        sbCmatProps.Append("&fixed.username=").Append(tbCallerIdName.Text);
                    }
                    IDataModel[] oIDModels = new IDataModel[] { cbTransferFailedMode, udTransferCallbackTime, cbConnPartyPresentation,
                        ckAutoPickup, ckOnHoldCallback, tbCallerIdName, ckAllowSimulCall};
                    if (Common.isUpdateAttribute(m_oContentType, oIDModels)) {
                        oSetHash.Add("cmatProps", new CAttribute("cmatProps", sbCmatProps.ToString(), false));
                    }

                    if (Common.isUpdateAttribute(m_oContentType, cbAARGroup)) {
						if (cbAARGroup.SelectedIndex > 0) {
							oSetHash.Add("cmatAARId", new CAttribute("cmatAARId", ((ListObject)cbAARGroup.SelectedItem).GetId().ToString(), false));
						} else if (m_oContentType == ContentType.ctModify) {
							oSetHash.Add("cmatAARId", new CAttribute("cmatAARId", LdapModificationType.amtDelete));
						}
                    }
                    if (Common.isUpdateAttribute(m_oContentType, cbAddressPool)) {
                        if (cbAddressPool.SelectedIndex >= 0) {
                            oSetHash.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", ((ListObject)cbAddressPool.SelectedItem).GetId().ToString(), false));
                        }
                    }
                    // The pool is recorded even when unchanged, because it selects which mailbox
                    // servers get the request.
                    if (cbAddressPool.SelectedIndex >= 0) {
                        // The pool's display text is used as the key. SSCPCreateMessageBox maps
                        // these names to mailbox sessions.
                        string sAddressPoolName = ((ListObject)cbAddressPool.SelectedItem).ToString();
                        // Duplicate names are skipped, so each pool appears once.
                        if (!m_oAddressPoolList.ContainsKey(sAddressPoolName)) {
                            m_oAddressPoolList.Add(sAddressPoolName, sAddressPoolName);
                        }
                    }
                    if (Common.isUpdateAttribute(m_oContentType, tbExternalPhoneNumber)) {
						if (tbExternalPhoneNumber.Text.Length > 0) {
							oSetHash.Add("cmatExtPhoneNumber", new CAttribute("cmatExtPhoneNumber", tbExternalPhoneNumber.Text, false));
						} else if (m_oContentType == ContentType.ctModify) {
							oSetHash.Add("cmatExtPhoneNumber", new CAttribute("cmatExtPhoneNumber", LdapModificationType.amtDelete));
						}
                    }

                    if (Common.isUpdateAttribute(m_oContentType, ckbUsePersonalConfiguration)) {
                        if (ckbUsePersonalConfiguration.Checked) {
                            oSetHash.Add("umatUsePersonal", new CAttribute("umatUsePersonal", "1", false));
                        } else {
                            oSetHash.Add("umatUsePersonal", new CAttribute("umatUsePersonal", "0", false));
                        }
                    }
                    // Built whether or not personal configuration is on, so the text boxes are
                    // read even while disabled.
                    StringBuilder sbCmatPropsForUMS = new StringBuilder();
                    sbCmatPropsForUMS.Append("audio_length_min=" + tbAudioLengthMin.Text);
                    sbCmatPropsForUMS.Append("&audio_length_max=" + tbAudioLengthMax.Text);
                    sbCmatPropsForUMS.Append("&video_length_min=" + tbVideoLengthMin.Text);
                    sbCmatPropsForUMS.Append("&video_length_max=" + tbVideoLengthMax.Text);

                    // The quota is entered in MB and stored in KB. Example: 30 becomes 30720.
                    // Non-numeric text throws here even when the mailbox settings are disabled.
                    int iHDDQuota = Int32.Parse(tbHDDQuota.Text) * 1024;
                    sbCmatPropsForUMS.Append("&quota=" + iHDDQuota.ToString());

                    // If neither radio is checked, the over_quota key is left out.
                    if (rbDeleteOldMail.Checked) {
                        sbCmatPropsForUMS.Append("&over_quota=0");
                    } else if (rbBlockNewMail.Checked) {
                        sbCmatPropsForUMS.Append("&over_quota=1");
                    }
                    if (ckbEmailNotification.Checked) {
                        sbCmatPropsForUMS.Append("&is.notification=1");
                    } else {
                        sbCmatPropsForUMS.Append("&is.notification=0");
                    }
                    if (ckbAttackMediaFile.Checked) {
                        sbCmatPropsForUMS.Append("&is.attach=1");
                    } else {
                        sbCmatPropsForUMS.Append("&is.attach=0");
                    }
                    if (ckbDeleteNotification.Checked) {
                        sbCmatPropsForUMS.Append("&is.delete=1");
                    } else {
                        sbCmatPropsForUMS.Append("&is.delete=0");
                    }
                    if (ckbEnableMessageBox.Checked) {
                        sbCmatPropsForUMS.Append("&is.mailbox_enable=1");
                    } else {
                        sbCmatPropsForUMS.Append("&is.mailbox_enable=0");
                    }
                    // Any state other than audio writes 2, which the load path shows as audio plus
                    // video.
                    if (rbAudio.Checked) {
                        sbCmatPropsForUMS.Append("&mail_media_type=1");
                    } else {
                        sbCmatPropsForUMS.Append("&mail_media_type=2");
                    }
                    // These twelve controls decide whether umatProps is written. rbVideo is not
                    // listed, but switching to it also unchecks rbAudio, which is.
                    oIDModels = new IDataModel[] { tbAudioLengthMin, tbAudioLengthMax, tbVideoLengthMax, tbVideoLengthMin, tbHDDQuota, rbDeleteOldMail, rbBlockNewMail, rbAudio,
                        ckbEmailNotification, ckbAttackMediaFile, ckbDeleteNotification, ckbEnableMessageBox};
                    if (Common.isUpdateAttribute(m_oContentType, oIDModels) && sbCmatPropsForUMS.Length > 0) {
                        oSetHash.Add("umatProps", new CAttribute("umatProps", sbCmatPropsForUMS.ToString(), false));
                    }
                    if (Common.isUpdateAttribute(m_oContentType, ckAbsence)) {
                        if (ckAbsence.Checked == true) {
                            oSetHash.Add("cmatIsAbsence", new CAttribute("cmatIsAbsence", "TRUE", false));
                        } else {
                            oSetHash.Add("cmatIsAbsence", new CAttribute("cmatIsAbsence", "FALSE", false));
                        }
                    }
					// Read before the change check so that its id can be compared below.
					ListObject oRecordingGroup = (ListObject)cbRecordingGroup.SelectedItem;
					if (Common.isUpdateAttribute(m_oContentType, cbRecordingGroup)) {
						// The recording combo is assumed to start with an id -1 entry that means
						// "none", like the other group combos.
						if (oRecordingGroup.GetId() != -1) {
							// This attribute is built with the two-argument CAttribute
							// constructor, unlike the others here.
							oSetHash.Add("recatRecordingGroupId", new CAttribute("recatRecordingGroupId", oRecordingGroup.GetId().ToString()));
						} else if (m_oContentType == ContentType.ctModify) {
							oSetHash.Add("recatRecordingGroupId", new CAttribute("recatRecordingGroupId", LdapModificationType.amtDelete));
						}
                    }

                    // Object classes used only when creating entries. The modify write does not
                    // use them.
                    string[] aObjectClass = new string[3];
                    aObjectClass[0] = "cmocAddress";
                    aObjectClass[1] = "mdocMediaAddr";
                    aObjectClass[2] = "umocMailAddr";

                    // Gathers the tags created by a range for m_sTag.
                    StringBuilder sbTag = new StringBuilder();

                    if (m_oContentType == ContentType.ctAdd) {

                        // The counter supplies the next free tag and the running total. The add
                        // loops below advance both, and both are written back after creation.
                        weltedex.ui.search.OrganizationEntryCounter c = new OrganizationEntryCounter(m_oServerNode, Function.fAddress,
                            OperationMode.omAdd, Common.PATH_ADDRESSES);
					    // Example: if the counter's MaxId is 41, the new single entry or the first
					    // range entry gets tag "42".
					    string sMaxId = (c.MaxId + 1).ToString();
                        int nTotalCount = c.TotalCount;

                        if (rbSingle.Checked == true) {

                            // The tag is also the attribute that names the new entry in
                            // createCommonEntry.
                            oSetHash.Add("cmatTag", new CAttribute("cmatTag", sMaxId, true));
                            oSetHash.Add("cmatAddressString", new CAttribute("cmatAddressString", tbAddressNumber.Text, false));
						    
						    // Creates the entry under Common.PATH_PHONE_NUM, named by cmatTag,
						    // with the three object classes and every attribute collected above.
						    CLdapEntry oCreatedEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PHONE_NUM, "cmatTag", sMaxId, aObjectClass, oSetHash);

                            nTotalCount++;

                            if (m_frame != null) {
                                string[] items = new String[8];
                                // The row number is one past the current row count of the parent
                                // list.
                                items[0] = (m_frame.GetListControl().Items.Count + 1).ToString();
                                items[1] = tbAddressNumber.Text;
                                // The single path copies the combo text even when "N/A" is
                                // selected, while the range path leaves such columns empty.
                                items[2] = cbPartition.Text;
                                items[3] = cbCallPickup.Text;
                                items[4] = cbCallClass.Text;
                                items[5] = cbParkGroup.Text;
                                // Column 6 is left empty by this dialog.
                                items[6] = "";
                                items[7] = tbDescription.Text;
                                m_frame.GetListControl().Items.Add(new MnmItem(items, oCreatedEntry));
                            }

                            m_nOperateCount++;
                            m_sTag = sMaxId;
                        } else if (rbRange.Checked == true) {
                            // Both ends have passed IsNumeric and the 200-step limit during
                            // validation.
                            Int64 nStart = Int64.Parse(tbRange_1.Text);
                            Int64 nEnd = Int64.Parse(tbRange_2.Text);
                            // Holds the leading-zero prefix of the start text.
                            string sCmatAddressString = "";
                            
                            // Leading zeros of the start number are kept as a prefix, because
                            // Int64 parsing drops them. Example: "0098" gives the prefix "00" and
                            // start 98.
                            for (int i = 0; i < tbRange_1.Text.Length; i++) {
                                if (tbRange_1.Text[i].CompareTo('0') == 0)
                                    sCmatAddressString += "0";
                                else
                                    break;
                            }
                            // Digit count of the start without its prefix: "0098" gives 98 and a
                            // length of 2.
                            int nPrevAddressLength = nStart.ToString().Length;
                            int nIncrement = Int32.Parse(tbIncrement.Text);                          
                            // The first tag stays fixed so that each tag can be computed from the
                            // offset to the start number.
                            string sCurrentMaxId = sMaxId;

                            // Example: start 1000, end 1004 and increment 2 create 1000, 1002 and
                            // 1004. If the end is below the start, the body never runs.
                            for (Int64 k = nStart; k <= nEnd; k += nIncrement) {

                                // When the number gains a digit, one prefix zero is dropped so the
                                // total width stays the same. Example: "0099" is followed by
                                // "0100".
                                if (k.ToString().Length > nPrevAddressLength && sCmatAddressString.Length > 0) {
                                    // Builds a prefix one zero shorter. Example: "0098" to "0101"
                                    // gives 0098 and 0099, then at 100 the prefix "00" becomes
                                    // "0", so 0100 and 0101 follow.
                                    string sTemp = "";
	                                for (int i = 0; i < sCmatAddressString.Length - 1; i++)
	                                {
		                                sTemp += "0";
	                                }                                    
                                    sCmatAddressString = sTemp; 
                                    nPrevAddressLength = k.ToString().Length;
                                }

                                // Hashtable.Add throws on an existing key, so the previous pass's
                                // tag and number are removed first.
                                if (oSetHash.ContainsKey("cmatTag")) 
                                    oSetHash.Remove("cmatTag");
                                if (oSetHash.ContainsKey("cmatAddressString")) 
                                    oSetHash.Remove("cmatAddressString");

                                ArrayList aValues = new ArrayList();
                                // Tags are the base tag plus the offset from the start. With an
                                // increment above 1, this leaves gaps between tags.
                                aValues.Add(int.Parse(sCurrentMaxId) + k - nStart);
                                oSetHash.Add("cmatTag", new CAttribute("cmatTag", aValues, true));
                                oSetHash.Add("cmatAddressString", new CAttribute("cmatAddressString", sCmatAddressString + k.ToString(), false));

                                aObjectClass[0] = "cmocAddress";
                                aObjectClass[1] = "mdocMediaAddr";
                                aObjectClass[2] = "umocMailAddr";
                                // Same value as the tag put in the table above, kept as text for
                                // the entry name, m_sTag and the counter update.
                                string sTag = (int.Parse(sCurrentMaxId) + k - nStart).ToString();
                                // After the loop this holds the last tag created, which the
                                // counter update reads.
                                sMaxId = sTag;

                                // Example: tags 42, 44 and 46 give "42,44,46".
                                if (sbTag.Length == 0) {
                                    sbTag.Append(sTag);
                                } else {
                                    sbTag.Append(",").Append(sTag);
                                }

                                // Each number becomes its own entry and shares every attribute
                                // except tag and number.
                                CLdapEntry oCreatedEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PHONE_NUM, "cmatTag", sTag, aObjectClass, oSetHash);
                                if (m_frame != null) {
                                    string[] items = new String[9];
                                    items[0] = (m_frame.GetListControl().Items.Count + 1).ToString();
                                    items[1] = sCmatAddressString + k.ToString();
                                    if (cbPartition.SelectedIndex > 0)
                                        items[2] = cbPartition.Text;
                                    if (cbCallPickup.SelectedIndex > 0)
                                        items[3] = cbCallPickup.Text;
                                    if (cbCallClass.SelectedIndex > 0)
                                        items[4] = cbCallClass.Text;
                                    if (cbParkGroup.SelectedIndex > 0)
                                        items[5] = cbParkGroup.Text;
                                    items[6] = "";
                                    items[7] = tbDescription.Text;
                                    
                                    m_frame.GetListControl().Items.Add(new MnmItem(items, oCreatedEntry));
                                }
                                nTotalCount++;
                                m_nOperateCount++;
                            }
                            // The whole comma-joined list becomes the single tag value sent in the
                            // mailbox request.
                            m_sTag = sbTag.ToString();
                        }
                        // 최대아이디 및 레코드수 갱신
                        c.MaxId = Int32.Parse(sMaxId) - 1;
                        // The running total from the loops is written back minus one, in the same
                        // way as the MaxId line above.
                        c.TotalCount = nTotalCount - 1;
                        // Writes the new MaxId and TotalCount back through the counter.
                        c.UpdateCountInfo();
                    } else if (m_oContentType == ContentType.ctModify) {
                        // A renumbered entry updates linked entries before it writes itself.
                        if (m_sPrevAddressString.CompareTo(tbAddressNumber.Text) != 0) {
                            // Linked entries are moved before this entry is written, so a failure
                            // there leaves this entry on its old number.
                            ModifyBindedAddressString(m_sPrevAddressString, tbAddressNumber.Text);
                            // The new number is added to the change set only when it differs.
                            oSetHash.Add("cmatAddressString", new CAttribute("cmatAddressString", tbAddressNumber.Text, false));
                        }
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oSetHash);

                        if (m_frame != null) {                            
                            // The list row being edited is assumed to be the parent list's current
                            // selection.
                            MnmItem mnItem = (MnmItem)m_frame.GetListControl().SelectedItems[0];
                            // Columns follow the same layout as the rows added in add mode.
                            mnItem.SubItems[1].Text = tbAddressNumber.Text;
                            if (cbPartition.SelectedIndex > 0)
                                mnItem.SubItems[2].Text = cbPartition.Text;
                            if (cbCallPickup.SelectedIndex > 0)
                                mnItem.SubItems[3].Text = cbCallPickup.Text;
                            if (cbCallClass.SelectedIndex > 0)
                                mnItem.SubItems[4].Text = cbCallClass.Text;
                            if (cbParkGroup.SelectedIndex > 0)
                                mnItem.SubItems[5].Text = cbParkGroup.Text;
                            mnItem.SubItems[7].Text = tbDescription.Text;
                        }
                        // A modify always counts as one operation.
                        m_nOperateCount++;
                    }

                    try {
                        // Type 1 creates a new mailbox. Type 2 is sent for an existing mailbox or
                        // when the partition changed. A failure here only warns, and the save
                        // itself stands.
                        if (ckbCreateMessageBox.Checked && ckbCreateMessageBox.Enabled) {
                            // m_sTag is the tag loaded from cmatTag in modify mode, or the tag or
                            // tags just created in add mode.
                            SSCPCreateMessageBox(m_sTag, 1);
                        } else if ((ckbCreateMessageBox.Checked && !ckbCreateMessageBox.Enabled) || cbPartition.isChanged()) {
                            // A partition change also sends type 2, even when the create checkbox
                            // is unchecked.
                            SSCPCreateMessageBox(m_sTag, 2);
                        }
                    } catch (Exception ex) {                        
                        MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The addresses' last-modified marker is bumped after every save that reaches
                    // this point.
                    Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
                    if (m_frame != null) {
                        // Re-sorts the parent list so added or edited rows take their place.
                        m_frame.SortDefault();
                    }
                    // When a mailbox request was sent, the reply handler closes the dialog.
                    if (m_bSSCPSend == false) {
                        Close();
                    }
                }
            } catch (Exception ex) {
                // Any directory error is shown and TimeoutRestart is called, and the dialog stays
                // open.
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                this.Cursor = Cursors.Default;
            } finally {
                // The wait cursor stays on while a mailbox reply is pending, and SscpReceived
                // resets it.
                if (!ckbCreateMessageBox.Checked) this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Sends the request to every mailbox session that serves the pools recorded for this save.
        /// With no sessions, nothing is sent and m_bSSCPSend stays false.
        /// </summary>
        private void SSCPCreateMessageBox(string sAddressTag, int nMsgType) {
            try {
                // Common.GetUMSSessionForAddressPoolName picks the sessions for the pool names
                // recorded in btnOk_Click. The result replaces any earlier table.
                m_oUMSSessionHash = Common.GetUMSSessionForAddressPoolName(m_oServerNode, m_oAddressPoolList);

                if (m_oUMSSessionHash.Count > 0) {
                    foreach (DictionaryEntry deClient in m_oUMSSessionHash) {
                        string sKey = deClient.Key.ToString();
                        SscpUmsProvider oSscpUmsProvider = (SscpUmsProvider)deClient.Value;
                        // A handler is added to every session on each call, and FormClosed removes
                        // it.
                        oSscpUmsProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);

                        // Each session gets a list with one element, which may be a comma-joined
                        // range of tags.
                        ArrayList sTagList = new ArrayList();
                        sTagList.Add(sAddressTag);
                        // Set before the request is sent, so btnOk_Click leaves the dialog open to
                        // wait for replies.
                        m_bSSCPSend = true;
                        // Only types 1 and 2 send anything, and both pass the tag list and 0.
                        if (nMsgType == 1) {
                            oSscpUmsProvider.SscpReqOperateMailBox(1, sTagList, 0);
                        } else if (nMsgType == 2) {
                            oSscpUmsProvider.SscpReqOperateMailBox(2, sTagList, 0);
                        }
                    }
                }
            } catch (Exception e) {
                // The exception goes back to btnOk_Click, which shows it as a warning and keeps
                // the save.
                throw e;
            }
        }

        /// <summary>
        /// btnCancel also carries DialogResult.Cancel, so a modal caller sees Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e) {
            Close();
        }

        /// <summary>
        /// nType 1 enables the single-number fields. Any other value enables the range fields.
        /// </summary>
        private void SetAddressEnable(int nType) {
            bool bType = false;
            if (nType == 1)
                bType = true;

            // The single-number label and box are on only for type 1, and the range, dash and
            // increment controls take the opposite state.
            lbAddressNumber.Enabled = bType;
            tbAddressNumber.Enabled = bType;

            lbRangeNumber.Enabled = !bType;
            tbRange_1.Enabled = !bType;
            tbRange_2.Enabled = !bType;
            lbDash.Enabled = !bType;

            lbIncrement.Enabled = !bType;
            tbIncrement.Enabled = !bType;
        }

        /// <summary>
        /// Ignores the sender's checked state and always applies the single-number mode.
        /// </summary>
        private void rbSingle_CheckedChanged(object sender, System.EventArgs e) {
            SetAddressEnable(1);
        }

        /// <summary>
        /// Ignores the sender's checked state and always applies the range mode.
        /// </summary>
        private void rbRange_CheckedChanged(object sender, System.EventArgs e) {
            SetAddressEnable(2);
        }

        private void ckNoAnswerTimeout_CheckedChanged(object sender, System.EventArgs e) {
            // Keeps the timeout box usable only while the timeout is on. The text itself is kept.
            tbNoAnswerTimeout.Enabled = ckNoAnswerTimeout.Checked;
        }

        private void ckVmUnConditional_CheckedChanged(object sender, System.EventArgs e) {
            // Forwarding to voicemail disables the number box, and validation allows an empty
            // number in that case.
            tbForwardTypeAll.Enabled = !ckVmUnConditional.Checked;
        }

        private void ckVmBusy_CheckedChanged(object sender, System.EventArgs e) {
            // Same rule for the busy case.
            tbForwardTypeBusy.Enabled = !ckVmBusy.Checked;
        }

        private void ckVmNoAnswer_CheckedChanged(object sender, System.EventArgs e) {
            // Same rule for the no-answer case.
            tbForwardTypeNoAnswer.Enabled = !ckVmNoAnswer.Checked;
        }

        private void llPartitionAccessList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ListObject oItem = (ListObject)cbCallClass.SelectedItem;
            // Ids -1 and 0 mean "none", so there is no entry to open.
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                // Opens the call class through the directory path the item has held since
                // LoadCallClassList.
                CallClassPropertiesFrm frm = new CallClassPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        private void llPartition_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ListObject oItem = (ListObject)cbPartition.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                // Opens the partition dialog for the path stored in the selected item.
                PartitionPropertiesFrm frm = new PartitionPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        private void llCallPickupGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ListObject oItem = (ListObject)cbCallPickup.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                weltedex.ui.services.cm.feature.prop.PickupGroupPropertiesFrm frm = new weltedex.ui.services.cm.feature.prop.PickupGroupPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        private void llParkGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ListObject oItem = (ListObject)cbParkGroup.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                weltedex.ui.services.cm.feature.prop.ParkGroupPropertiesFrm frm = new weltedex.ui.services.cm.feature.prop.ParkGroupPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        private void cbCallClass_SelectedIndexChanged(object sender, EventArgs e) {
            ListObject oItem = (ListObject)cbCallClass.SelectedItem;
            // The link stays disabled for the "none" ids, so a click never reaches an item without
            // an entry.
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                llPartitionAccessList.Enabled = true;
            } else {
                llPartitionAccessList.Enabled = false;
            }
        }

        private void cbPartition_SelectedIndexChanged(object sender, EventArgs e) {
            ListObject oItem = (ListObject)cbPartition.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                llPartition.Enabled = true;
            } else {
                llPartition.Enabled = false;
            }
        }

        private void cbCallPickup_SelectedIndexChanged(object sender, EventArgs e) {
            ListObject oItem = (ListObject)cbCallPickup.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                llCallPickupGroup.Enabled = true;
            } else {
                llCallPickupGroup.Enabled = false;
            }
        }

        private void cbParkGroup_SelectedIndexChanged(object sender, EventArgs e) {
            ListObject oItem = (ListObject)cbParkGroup.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                llParkGroup.Enabled = true;
            } else {
                llParkGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Calls the handlers directly to sync the edit links to the current selections without
        /// waiting for a change event.
        /// </summary>
        private void changedAllCombo() {
            // These handlers read only their own combo, so null arguments work.
            cbCallClass_SelectedIndexChanged(null, null);
            cbPartition_SelectedIndexChanged(null, null);
            cbCallPickup_SelectedIndexChanged(null, null);
            cbParkGroup_SelectedIndexChanged(null, null);
            cbAARGroup_SelectedIndexChanged(null, null);
            cbRecordingGroup_SelectedIndexChanged(null, null);
        }

        private void changedForwardEnable() {
            // Applies the forward-to-voicemail enable rules without waiting for a checkbox event.
            ckForwardTypeAll_CheckedChanged(null, null);
            ckForwardTypeBusy_CheckedChanged(null, null);
            ckForwardTypeNoAnswer_CheckedChanged(null, null);
        }

        private void ckForwardTypeAll_CheckedChanged(object sender, EventArgs e) {
            // Voicemail forwarding can only be turned on while the matching forward case is
            // checked.
            ckVmUnConditional.Enabled = ckForwardTypeAll.Checked;
            // On flash-and-USB storage with no USB device connected, voicemail forwarding is kept
            // disabled whatever the forward checkbox says.
            if (((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlashAndUsb) {
                if (((DServer)m_oServerNode.DS).UsbConnectCount == 0) {
                    ckVmUnConditional.Enabled = false;
                }
            }
        }

        private void ckForwardTypeBusy_CheckedChanged(object sender, EventArgs e) {
            // Same storage rule as the unconditional case.
            ckVmBusy.Enabled = ckForwardTypeBusy.Checked;
            if (((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlashAndUsb) {
                if (((DServer)m_oServerNode.DS).UsbConnectCount == 0) {
                    ckVmBusy.Enabled = false;
                }
            }
        }

        private void ckForwardTypeNoAnswer_CheckedChanged(object sender, EventArgs e) {
            // Same storage rule again for the no-answer case.
            ckVmNoAnswer.Enabled = ckForwardTypeNoAnswer.Checked;
            if (((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlashAndUsb) {
                if (((DServer)m_oServerNode.DS).UsbConnectCount == 0) {
                    ckVmNoAnswer.Enabled = false;
                }
            }
        }

        private void cbAARGroup_SelectedIndexChanged(object sender, EventArgs e) {
            ListObject oItem = (ListObject)cbAARGroup.SelectedItem;
            // Same id rule as the other group links.
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                llAARGroup.Enabled = true;
            } else {
                llAARGroup.Enabled = false;
            }
        }

        private void llAARGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ListObject oItem = (ListObject)cbAARGroup.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                // Opens the AAR group dialog for the path stored in the selected item.
                AARGroupPropertiesFrm frm = new AARGroupPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        private void cbRecordingGroup_SelectedIndexChanged(object sender, EventArgs e) {
            ListObject oItem = (ListObject)cbRecordingGroup.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                llRecordingGroup.Enabled = true;
            } else {
                llRecordingGroup.Enabled = false;
            }
        }

        private void llRecordingGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ListObject oItem = (ListObject)cbRecordingGroup.SelectedItem;
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0) {
                // Opens the recording group dialog for the path stored in the selected item.
                RecordingGroupPropertiesFrm frm = new RecordingGroupPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        private void ckbUsePersonalConfiguration_CheckedChanged(object sender, EventArgs e) {
            // Turns the personal mailbox fields on or off as one set, including the three group
            // boxes.
            if (ckbUsePersonalConfiguration.Checked) {
                lbAudioLength.Enabled = true;
                lbVideoLength.Enabled = true;
                lbHDDQuota.Enabled = true;
                tbAudioLengthMin.Enabled = true;
                tbAudioLengthMax.Enabled = true;
                tbVideoLengthMin.Enabled = true;
                tbVideoLengthMax.Enabled = true;
                tbHDDQuota.Enabled = true;
                gbOverQuota.Enabled = true;
                gbEmailNotification.Enabled = true;
                gbMailMediaType.Enabled = true;
            } else {
                lbAudioLength.Enabled = false;
                lbVideoLength.Enabled = false;
                lbHDDQuota.Enabled = false;
                tbAudioLengthMin.Enabled = false;
                tbAudioLengthMax.Enabled = false;
                tbVideoLengthMin.Enabled = false;
                tbVideoLengthMax.Enabled = false;
                tbHDDQuota.Enabled = false;
                gbOverQuota.Enabled = false;
                gbEmailNotification.Enabled = false;
                gbMailMediaType.Enabled = false;
            }
        }

        private void ckbEmailNotification_CheckedChanged(object sender, EventArgs e) {
            // The attach and delete options follow the notification checkbox. Turning notification
            // on enables delete even while attach is unchecked.
            if (ckbEmailNotification.Checked) {
                ckbAttackMediaFile.Enabled = true;
                ckbDeleteNotification.Enabled = true;
            } else {
                ckbAttackMediaFile.Enabled = false;
                ckbDeleteNotification.Enabled = false;
            }
        }

        private void ckbCreateMessageBox_CheckedChanged(object sender, EventArgs e) {
            // The enable checkbox is usable only while create is checked.
            if (ckbCreateMessageBox.Checked) {
                ckbEnableMessageBox.Enabled = true;
            } else {
                ckbEnableMessageBox.Enabled = false;
            }
        }

        private void ckbAttackMediaFile_CheckedChanged(object sender, EventArgs e) {
            // The delete option follows the attach option.
            if (ckbAttackMediaFile.Checked) {
                ckbDeleteNotification.Enabled = true;
            } else {
                ckbDeleteNotification.Enabled = false;
            }
        }

        /// <summary>
        /// Removes the reply handlers added in SSCPCreateMessageBox, so sessions stop calling back
        /// into a closed form.
        /// </summary>
        private void PhoneAddressPropertiesFrm_FormClosed(object sender, FormClosedEventArgs e) {
            // Null when no mailbox request was sent, so no handler was ever attached.
            if (m_oUMSSessionHash != null) {
                foreach (DictionaryEntry deClient in m_oUMSSessionHash) {
                    SscpUmsProvider oSscpUmsProvider = (SscpUmsProvider)deClient.Value;
                    // A new delegate for the same method and target compares equal, so each -=
                    // removes one of the subscriptions added by SSCPCreateMessageBox.
                    oSscpUmsProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
                }
            }
        }

        private void lvTerminals_DoubleClick(object sender, EventArgs e) {
            if (lvTerminals.SelectedItems.Count == 0) {
                return;
            }

            // The as cast gives null for rows that are not MnmItem, and those are ignored.
            MnmItem mnItem = lvTerminals.SelectedItems[0] as MnmItem;
            if (mnItem != null) {
                // The device dialog gets the terminal path and its parent path from
                // Common.GetParentsDnText.
                DevicePropertiesFrm frm = new DevicePropertiesFrm(null, m_oServerNode, mnItem.Entry.getDn(), Common.GetParentsDnText(mnItem.Entry.getDn()));
                frm.ShowDialog(this);
            }
        }

        private void lvUsers_DoubleClick(object sender, EventArgs e) {
            if (lvUsers.SelectedItems.Count == 0) {
                return;
            }

            MnmItem mnItem = lvUsers.SelectedItems[0] as MnmItem;
            if (mnItem != null) {
                // Opens the user dialog for the path kept on the row.
                UserPropertiesFrm frm = new UserPropertiesFrm(null, m_oServerNode, mnItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

	}
}
